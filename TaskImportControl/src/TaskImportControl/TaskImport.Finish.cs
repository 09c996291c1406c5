using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace TaskImportControl
{
    public partial class TaskImport
    {
        /// <summary>
        /// The host's handlers of FinishButtonClick. The auto mode calls them directly once the
        /// data is ready.
        /// </summary>
        private CancelEventHandler f;

        /// <summary>
        /// 完成：宿主在此读取结果（所选屏柜 rootNode2、项目信息各文本框、SuperWORKS 的 ResultForSuperWOKRS）。
        /// Setting e.Cancel keeps the wizard open; otherwise the form holding it closes.
        /// </summary>
        public event CancelEventHandler FinishButtonClick
        {
            add { f += value; }
            remove { f -= value; }
        }

        /// <summary>
        /// The wizard's Finish (page 5), or page 4's "完成" when page 5 is left out (type 1 and
        /// updates). Type 1 first gathers ResultForSuperWOKRS.
        /// </summary>
        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (this._tpye == 1)
            {
                this.GetResultForSuperWOKRS();
            }
            if (f != null)
            {
                f(sender, e);
            }
            if (!e.Cancel)
            {
                Form form = this.FindForm();
                if (form != null)
                {
                    form.DialogResult = DialogResult.OK;
                    if (!form.Modal)
                    {
                        form.Close();
                    }
                }
            }
        }

        private void wizard1_CancelButtonClick(object sender, CancelEventArgs e)
        {
            Form form = this.FindForm();
            if (form != null)
            {
                form.Close();
            }
        }

        /// <summary>
        /// Page 4's "完成" for a new import (type 0): goes on to page 5, which takes the project's
        /// header fields, and finishes with them at once.
        /// </summary>
        private void wizardPage4_HelpButtonClick(object sender, CancelEventArgs e)
        {
            this.wizard1.NavigateNext();
            this.wizard1_FinishButtonClick(sender, e);
        }

        /// <summary>
        /// Once the automatic run has stopped (finished or failed), the buttons of the page shown
        /// are enabled again so that the user can go on or leave by hand.
        /// </summary>
        private void SetButtonEnable4HelpButton()
        {
            WizardPage page = this.wizard1.SelectedPage;
            if (page == null)
            {
                return;
            }
            page.NextButtonEnabled = eWizardButtonState.True;
            page.HelpButtonEnabled = eWizardButtonState.True;
            page.CancelButtonEnabled = eWizardButtonState.True;
        }

        /// <summary>
        /// SuperWORKS (type 1) result: the project tree rows of the chosen folders and cabinets, in
        /// tree order; each cabinet row carries the BOM version chosen for it in F_BOM_XML.
        /// </summary>
        private void GetResultForSuperWOKRS()
        {
            DataTable dt = this._dsProjectTree.Tables[0].Clone();
            this.GetResultForSuperWOKRS(this.rootNode2, dt);
            this.ResultForSuperWOKRS = new DataSet();
            this.ResultForSuperWOKRS.Tables.Add(dt);
        }

        private void GetResultForSuperWOKRS(Node parent, DataTable dt)
        {
            foreach (Node node in parent.Nodes)
            {
                if (node.Tag is DataRow)
                {
                    dt.ImportRow((DataRow)node.Tag);
                }
                this.GetResultForSuperWOKRS(node, dt);
            }
        }
    }
}
