/*
 * Hosts two views in one window: the tab strip at the bottom picks whether panel1 shows a
 * TemplateControl (tab index 0) or a MyFilesControl (index 1). The constructor reads the last
 * chosen index from a per-user registry value, forces tab 0 for the demo login, and then builds
 * the content by calling the tab handler directly. Each tab change discards panel1's child,
 * creates a new control from the shared m_DataLayer, loads its list and writes the index back to
 * the registry, so the next opening restores it.
 */
using Velnera.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using log4net;


namespace ExcelAddIn4Scm
{
    public partial class frmMyFilesContainer : ExcelAddIn4Scm.Common.BaseForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(frmMyFilesContainer));
        #region 设置窗体
        public Velnera.Common.DataLayer2 m_DataLayer;

        public MyFilesControl _MyFilesControl;
        public frmMyFilesContainer(DataLayer2 DataLayer)
        {
            m_DataLayer = DataLayer;
            InitializeComponent();
            // Fixed size mode with ItemSize gives every tab 120 by 25 pixels, whatever its
            // caption.
            superTabStripSwitch.SizeMode = TabSizeMode.Fixed;
            superTabStripSwitch.Multiline = true;
            superTabStripSwitch.ItemSize = new System.Drawing.Size(120, 25);
            if (m_DataLayer.CurrentMemberDTO.F_Login_ID == "demo" && m_DataLayer.CurrentMemberDTO.F_Tenant_Name == "个人用户专用")
            {
                superTabItem2.Visible = false;
            }
           
            // Starts as true, so if the registry key or value is missing, index 1 opens.
            bool bShowTemplate = true;
            try
            {

                Microsoft.Win32.RegistryKey tKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ScmClient.Components.GlobalDefine.c_RegistryKey);
                if (tKey != null && tKey.GetValue("bShowTemplate") != null)
                {
                    // The stored number is the tab index last written by the handler, so only 1
                    // selects index 1. A value that is not an int throws here and is logged, which
                    // keeps the default.
                    bShowTemplate = (int)tKey.GetValue("bShowTemplate") == 1 ? true : false;
                    tKey.Close();
                }

            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
            finally
            {
                // Runs even when the registry read failed: the demo login loses the second tab and
                // always lands on index 0.
                if (m_DataLayer.CurrentMemberDTO.F_Login_ID == "demo")
                {
                    superTabStripSwitch.Controls.Remove(superTabItem2);
                    bShowTemplate = false;
                }
                superTabStripSwitch.SelectedIndex = bShowTemplate ? 1 : 0;

            }
         

            // Fills panel1 even when setting SelectedIndex raised no change event, for example
            // when the index stays 0.
            superTabStripSwitch_SelectedIndexChanged(null, null);
        }
        #endregion

        private void superTabStripSwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the template tab; any other index shows the cloud file list.
            if (superTabStripSwitch.SelectedIndex == 0)
            {
                // Clearing first keeps a single view docked in the panel.
                panel1.Controls.Clear();

                var ctrl = new TemplateControl(m_DataLayer);
                ctrl.Dock = DockStyle.Fill;
                panel1.Controls.Add(ctrl);
                ctrl.GetFileList();
            }
            else
            {
                panel1.Controls.Clear();
                // Stored in a public field so the current file-list control can be reached from
                // outside the form.
                _MyFilesControl = new MyFilesControl(m_DataLayer);
                _MyFilesControl.Dock = DockStyle.Fill;
                panel1.Controls.Add(_MyFilesControl);
                _MyFilesControl.ShowListFirstTime();
            }

            try
            {
                // CreateSubKey opens the key or creates it, so the write also works on first run.
                // A failure here is only logged and does not undo the view switch.
                Microsoft.Win32.RegistryKey tKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ScmClient.Components.GlobalDefine.c_RegistryKey);
                tKey.SetValue("bShowTemplate", superTabStripSwitch.SelectedIndex);
                tKey.Close();
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
        }

        private void superTabItem1_Click(object sender, EventArgs e)
        {
            panel1.Controls.Clear();

            var ctrl = new TemplateControl(m_DataLayer);
            ctrl.Dock = DockStyle.Fill;
            panel1.Controls.Add(ctrl);
        }

        /// <summary>
        /// Repeats the non-template branch of the tab handler but does not save the choice to the
        /// registry.
        /// </summary>
        public void superTabItem2_Click(object sender, EventArgs e)
        {
            panel1.Controls.Clear();
            _MyFilesControl = new MyFilesControl(m_DataLayer);
            _MyFilesControl.Dock = DockStyle.Fill;
            panel1.Controls.Add(_MyFilesControl);

            _MyFilesControl.ShowListFirstTime();
        }

        private void frmMyFilesContainer_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }


    }
}
