/*
 * Loads member and department lists from a data layer on a background worker, then builds a
 * checkable tree under rootNode: nested departments, with the valid members of each department
 * under it. Initialize must be called to start a load, and it raises BeginInitialize; the
 * completion handler builds the tree and raises EndInitialize. Checking a node pushes its state
 * down to every descendant and back up through its ancestors, then raises AfterCheck. Typing in
 * the search box highlights matching node texts and expands their ancestors.
 */
using System;
using System.Data;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Velnera.Utils;

namespace TaskImportControl
{
    /// <summary>
    /// 联系人树型控件
    /// </summary>
    public partial class MemberTreeControl : UserControl
    {
        #region Velnera Method
        /// <summary>
        /// 初始化开始
        /// </summary>

        [Category("行为"), Browsable(true)]
        [Description("初始化开始。")]
        public event EventHandler BeginInitialize;
        /// <summary>
        /// 初始化结束
        /// </summary>
        [Browsable(true)]
        [Category("行为")]
        [Description("初始化结束。")]
        public event EventHandler EndInitialize;
        /// <summary>
        /// 选择
        /// </summary>
        [Category("行为"), Description("勾选"), Browsable(true)] 
        public event EventHandler AfterCheck;
        #endregion 
        /// <summary>
        /// Set by Initialize and read by the worker thread in backgroundWorker1_DoWork.
        /// </summary>
        Velnera.Common.DataLayer _dataLayer;          
        /// <summary>
        /// Private copies of the member and department data that the tree is built from. They stay
        /// null until a load succeeds.
        /// </summary>
        DataSet _dsMember;
        DataSet _dsDepartment;
        /// <summary>
        /// 联系人树型控件
        /// </summary>
        public MemberTreeControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 根据条件初始化联系人 
        /// </summary>
        /// <param name="dataLayer">服务接口</param>
        public void Initialize(Velnera.Common.DataLayer dataLayer)
        {
            // A call made while a load is still running is ignored, so the tree is never built
            // twice at once.
            if(dataLayer==null){return;}
            if (!backgroundWorker1.IsBusy)
            //载入数据
            {

                if (BeginInitialize != null)
                {
                    BeginInitialize(null, null);
                }
                //得到更新数据
                _dataLayer = dataLayer;
                // Shows the loading node in place of the tree and disables search until the
                // completion handler reverses both.
                node1.Visible = true;                
                rootNode.Visible = false;
                textBoxX1.Enabled = false;
                backgroundWorker1.RunWorkerAsync();
            }              
        }
       
        /// <summary>
        /// 构造部门树
        /// </summary>
        /// <param name="parent"></param>
        private void BuildAdvTree1(DevComponents.AdvTree.Node parent)
        {
            string sqlWhere = "";
            // An empty key marks the top of the tree, which takes the departments whose parent is
            // empty or NULL. Single quotes are doubled so that a key such as O'Neil becomes
            // 'O''Neil' in the DataTable.Select filter.
            if (parent.DataKeyString== "")
            {
                sqlWhere = "F_ParentID='' or F_ParentID is NULL";
            }
            else
            {
                sqlWhere = "F_ParentID='" + parent.DataKeyString.Replace("'", "''") + "'";
            }
            foreach (DataRow drDept in _dsDepartment.Tables[0].Select(sqlWhere))
            {
                DevComponents.AdvTree.Node deptNode = new DevComponents.AdvTree.Node(drDept["F_Name"].ToString());
                deptNode.DataKeyString = drDept["F_Department_ID"].ToString();
                deptNode.TagString = "department";
                deptNode.CheckBoxVisible = true;
                deptNode.Image = Resource.folder_Close;
                deptNode.ImageExpanded = Resource.folder_Open;
                parent.Nodes.Add(deptNode);
                // Recursion finishes each department's whole subtree before the next one is added.
                // Within any node, its sub-departments therefore come before its members.
                BuildAdvTree1(deptNode);
            }
            //获得本节点下联系人 active=1
            if (parent.DataKeyString== "")
            {
                // Only rows with F_IsValid=1 become member nodes. Members without a department go
                // directly under the root.
                sqlWhere = "(F_Department_ID='' or F_Department_ID is NULL) and F_IsValid=1 ";
            }
            else
            {
                sqlWhere = "F_Department_ID='" + parent.DataKeyString.Replace("'", "''") + "' and F_IsValid=1 ";
            }
            foreach (DataRow drMember in _dsMember.Tables[0].Select(sqlWhere))
            {
                DevComponents.AdvTree.Node memberNode = new DevComponents.AdvTree.Node(drMember["F_NickName"].ToString());
                memberNode.DataKeyString= drMember["F_Member_ID"].ToString();
                memberNode.TagString = "member";
                // The member icon is scaled down to a 16x16 thumbnail.
                memberNode.Image=Resource.User3.GetThumbnailImage(16,16,null,IntPtr.Zero);
                memberNode.CheckBoxVisible = true;
                parent.Nodes.Add(memberNode);
            }
        }

        private void advTree1_AfterCheck(object sender, DevComponents.AdvTree.AdvTreeCellEventArgs e)
        {
            // The handler is detached while SetNodeChecked changes Checked on other nodes and
            // attached again afterwards, so those changes cannot re-enter it.
            advTree1.AfterCheck -= new DevComponents.AdvTree.AdvTreeCellEventHandler(advTree1_AfterCheck);
            SetNodeChecked(e.Cell.Parent, true);

            if (AfterCheck != null)
            {
                AfterCheck(null, null);
            }
            advTree1.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(advTree1_AfterCheck);
        }

        /// <summary>
        /// Sets every descendant to the node's own state, passing false to each so that only the
        /// outer call walks up the tree. Each ancestor then becomes checked only if all of its
        /// children are checked. The walk stops at the first ancestor with a hidden checkbox. For
        /// example, checking one of two members leaves their department unchecked; checking the
        /// second checks the department, and rootNode is then re-evaluated the same way.
        /// </summary>
        private void SetNodeChecked(DevComponents.AdvTree.Node node, bool isFeedback2Parent)
        {
            // feedback
            foreach (DevComponents.AdvTree.Node subnode in node.Nodes)
            {
                subnode.Checked = node.Checked;
                SetNodeChecked(subnode, false);
            }


            // feed back to parent
            if (isFeedback2Parent)
            {
                for (DevComponents.AdvTree.Node root = node.Parent; root != null; root = root.Parent)
                {
                    if (!root.CheckBoxVisible)
                    {
                        return;
                    }
                    bool anyUnchecked = false;
                    foreach (DevComponents.AdvTree.Node n in root.Nodes)
                    {
                        if (!n.Checked)
                        {
                            anyUnchecked = true;
                        }
                    }

                    if (anyUnchecked)
                    {
                        root.Checked = false;
                    }
                    else
                    {
                        root.Checked = true;
                    }
                }

            }
        }

        private void textBoxX1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Each keystroke first clears the previous search state, so only the current
                // matches stay expanded and highlighted.
                advTree1.CollapseAll();
                rootNode.Expand();
                foreach (DevComponents.AdvTree.Node subNode in advTree1.Nodes)
                {
                    ResetTreeViewNodeColor(subNode);
                }
                // The text is trimmed and lowercased, so "SAL " matches "Sales". Empty text only
                // resets the tree.
                string key = textBoxX1.Text.Trim();
                if (key != "")
                {
                    foreach (DevComponents.AdvTree.Node subNode in advTree1.Nodes)
                    {
                        FindTreeViewNode(subNode, key.ToLower());
                    }
                }
            }
            catch
            {
            }
        }

        private void ResetTreeViewNodeColor(DevComponents.AdvTree.Node node)
        {
            node.Style = new DevComponents.DotNetBar.ElementStyle();
            foreach (DevComponents.AdvTree.Node subnode in node.Nodes)
            {
                ResetTreeViewNodeColor(subnode);
            }
        }

        private void FindTreeViewNode(DevComponents.AdvTree.Node node, string key)
        {

            // Matching is a case-insensitive substring test. Every ancestor of a match is
            // expanded, and the search still descends below a matching node.
            if (node.Text.ToLower().IndexOf(key) >= 0)
            {
                for (DevComponents.AdvTree.Node root = node.Parent; root != null; root = root.Parent)
                {
                    root.Expand();
                }
                node.Style = new DevComponents.DotNetBar.ElementStyle(Color.Black, Color.YellowGreen);
            }
            foreach (DevComponents.AdvTree.Node subNode in node.Nodes)
            {
                FindTreeViewNode(subNode, key);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            
            // If either fetch fails, the method stops and the snapshot fields keep their earlier
            // values. The completion handler builds the tree only when both are non-null.
            if( _dataLayer.GetMemberList()!=Velnera.Utils.DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowError("获取用户数据失败！");
                return;
            }
            if (_dataLayer.GetDepartmentList() != Velnera.Utils.DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowError("获取部门数据失败！"); 
                return;
            }
            // DataSet.Copy gives the tree its own copy of the structure and data held by the data
            // layer.
            _dsMember = _dataLayer.DsMember.Copy();
            _dsDepartment = _dataLayer.DsDepartment.Copy();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            //BuildAdvTree1
            rootNode.DataKeyString = "";
            rootNode.TagString = "root";
            // Rebuilds from an empty root on each load, so a repeated Initialize replaces the old
            // nodes. BeginUpdate and EndUpdate batch the redraw.
            rootNode.Nodes.Clear();
            advTree1.BeginUpdate();
            if (_dsMember != null && _dsDepartment != null)
            {
                BuildAdvTree1(rootNode);
            }
            advTree1.EndUpdate();
            // Swaps the loading node for the tree and enables search again. This happens even when
            // no data was loaded.
            node1.Visible = false;           
            rootNode.Visible = true;
            textBoxX1.Enabled = true;
            rootNode.Expand();
            if (EndInitialize != null)
            {
                EndInitialize(null, null);
            }

        }

    }
}
