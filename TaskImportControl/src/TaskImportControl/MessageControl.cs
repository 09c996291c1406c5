/*
 * Hosts the member tree in the drop-down of a split button and mirrors the checked members into a
 * read-only recipient box. After the tree loads, the member ids stored in a settings row are
 * pre-checked, and only then is the handler that refreshes the box attached to the tree's
 * AfterCheck. The box shows display names joined by ";", and its Tag holds the member ids joined
 * by "|".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TaskImportControl
{
    /// <summary>
    /// 即时消息-消息窗口控件
    /// </summary>
    public partial class MessageControl : UserControl
    {
        Velnera.Common.DataLayer m_DataLayer;
        int _tpye;
        /// <summary>
        /// 即时消息-消息发送窗口
        /// </summary>
        public MessageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化联系人
        /// </summary>
        /// <param name="dataLayer"></param>
        /// <param name="tpye">0:superBom 1:superWorks</param>
        public void Initialize(Velnera.Common.DataLayer dataLayer, int tpye)
        {
            m_DataLayer = dataLayer;
            // A value of 0 selects the SuperBOM settings key, and any other value selects the
            // SuperWORKS key.
            _tpye = tpye;
            memberTreeControl1.EndInitialize += new EventHandler(memberTreeControl1_EndInitialize);
            memberTreeControl1.Initialize(m_DataLayer);
        }

        private void memberTreeControl1_AfterCheck(object sender, EventArgs e)
        {

            // Rebuilds from scratch each time. For example, checked members A (id 7) and B (id 9)
            // give Text "A;B;" and Tag "7|9", because only the Tag has its trailing separator
            // trimmed.
            textBoxXSendTo.Text = "";
            textBoxXSendTo.Tag = "";
            List<DevComponents.AdvTree.Node> checkedNodes = new List<DevComponents.AdvTree.Node>();
            GetSubNodes(memberTreeControl1.rootNode, checkedNodes);
            foreach (DevComponents.AdvTree.Node node in checkedNodes)
            {
                textBoxXSendTo.Text += node.Text + ";";
                textBoxXSendTo.Tag += node.DataKeyString + "|";
            }
            textBoxXSendTo.Tag = textBoxXSendTo.Tag.ToString().TrimEnd('|');
        }

        /// <summary>
        /// Collects checked leaf nodes tagged "member" in tree order. Departments with no children
        /// are leaves too, but their tag excludes them.
        /// </summary>
        public void GetSubNodes(DevComponents.AdvTree.Node node, List<DevComponents.AdvTree.Node> checkedNodes)
        {            
            foreach (DevComponents.AdvTree.Node subnode in node.Nodes)
            {
                if (!subnode.HasChildNodes)
                {
                    if (subnode.TagString == "member")
                    {
                        if (subnode.Checked)
                        {
                            checkedNodes.Add(subnode);
                        }
                    }
                }
                GetSubNodes(subnode, checkedNodes);
            }
        }
        private void memberTreeControl1_EndInitialize(object sender, EventArgs e)
        {
            try
            {
                if (m_DataLayer.GetSettingList(true) != Velnera.Utils.DataLayerResult.Success)
                {
                    return;
                }
                if (m_DataLayer.DsSettings == null || m_DataLayer.DsSettings.Tables.Count == 0 || m_DataLayer.DsSettings.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                string users = "";

                foreach (DataRow dr in m_DataLayer.DsSettings.Tables[0].Rows)
                {
                    string key = "";
                    if (_tpye == 0)
                    {
                        key = "SuperBOM_Center_MsgUsers";
                    }
                    else
                    {
                        key = "SuperWORKS_Center_MsgUsers";
                    }
                    // The first row whose F_Keyword equals the key supplies the value, which holds
                    // member ids separated by "|".
                    if (dr["F_Keyword"].ToString() == key)
                    {
                        users = dr["F_Value"].ToString();
                        break;
                    }
                }
                {
                    List<string> userList = new List<string>();
                    if (users != "")
                    {
                        // Empty pieces are dropped, so "7||9|" gives ["7", "9"].
                        userList.AddRange(users.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                        CheckNodes(memberTreeControl1.rootNode, userList);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Removing the handler before adding it keeps exactly one subscription when
                // EndInitialize fires again. The direct call then fills the box once, even when
                // the settings lookup returned early or threw.
                memberTreeControl1.AfterCheck -= new EventHandler(memberTreeControl1_AfterCheck);
                memberTreeControl1.AfterCheck += new EventHandler(memberTreeControl1_AfterCheck);
                memberTreeControl1_AfterCheck(null, null);
            }

        }

        /// <summary>
        /// Checks member leaves whose DataKeyString exactly equals one of the ids. On the first
        /// load the box handler is not yet attached, because the finally block attaches it after
        /// these checks.
        /// </summary>
        private void CheckNodes(DevComponents.AdvTree.Node parent, List<string> userList)
        {
            foreach (DevComponents.AdvTree.Node node in parent.Nodes)
            {
                if (!node.HasChildNodes)
                {
                    if (node.TagString == "member"
                        && userList.Contains(node.DataKeyString))
                    {
                        node.Checked = true;
                    }
                }
                CheckNodes(node, userList);
            }
        }

    }
}
