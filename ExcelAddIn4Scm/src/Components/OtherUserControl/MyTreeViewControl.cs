using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Velnera.Common;
using Velnera.Utils;

namespace ExcelAddIn4Scm.Components.OtherUserControl
{
    /// <summary>
    /// The template tree of frmMyTemplate: a root node ("我的模板" or "天下模板") holding the template
    /// tree read in the background, with a menu to delete or share the selected node (the form does both).
    /// </summary>
    public class MyTreeViewControl : UserControl
    {
        public AdvTree treeView;
        public MyAdvTreeNode rootNode;
        public BackgroundWorker myBbackgroundWorker;
        private DataLayer2 m_DataLayer;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem btnItemDelete;
        private ToolStripMenuItem btnItemShare;

        public event AdvTreeNodeCancelEventHandler TreeViewBeforeNodeSelect;
        /// <summary>Raised with the selected node as sender.</summary>
        public event EventHandler BtnItemDeleteClick;
        /// <summary>Raised with the selected node as sender.</summary>
        public event EventHandler btnItemShareClick;

        public MyTreeViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads the tree: the member's own templates (isMyTemplate) or the public ones (isPublic).
        /// </summary>
        public void Refresh(DataLayer2 dataLayer, RibbonScm ribbonScm, bool isMyTemplate, bool isPublic)
        {
            m_DataLayer = dataLayer;
            // Delete and share are offered only for the member's own templates.
            btnItemDelete.Visible = isMyTemplate;
            btnItemShare.Visible = isMyTemplate;
            treeView.Nodes.Clear();
            rootNode = new MyAdvTreeNode(new TreeNodeDto { F_Name = isMyTemplate ? "我的模板" : "天下模板", F_Style = 300 });
            treeView.Nodes.Add(rootNode);
            // While a load is running, no second one starts. The running load then fills the new
            // rootNode set above with its own result.
            if (!myBbackgroundWorker.IsBusy)
            {
                myBbackgroundWorker.RunWorkerAsync(isPublic);
            }
        }

        private void myBbackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only success is passed on; the rows stay in m_DataLayer.DsProjectTemplateTreeList,
            // which RunWorkerCompleted reads on the UI thread.
            e.Result = m_DataLayer.GetProjectTemplateTreeList((bool)e.Argument) == DataLayerResult.Success;
        }

        /// <summary>
        /// Nodes are made first and then hung under their parent (by F_ParentID), in F_OrderID order;
        /// a node whose parent is not in the list goes under the root.
        /// </summary>
        private void myBbackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool)e.Result || m_DataLayer.DsProjectTemplateTreeList.Tables.Count == 0)
            {
                MyMessageBox.MessageBoxShowWarning("获得模版数据时出错。");
                return;
            }
            // Sorted by F_OrderID, and children are added in this order, so siblings keep
            // F_OrderID order.
            DataRow[] rows = m_DataLayer.DsProjectTemplateTreeList.Tables[0].Select("", "F_OrderID");
            Dictionary<string, MyAdvTreeNode> nodes = new Dictionary<string, MyAdvTreeNode>();
            // All nodes are made before any is attached, so a child sorted before its parent still
            // finds it.
            foreach (DataRow row in rows)
            {
                nodes[row["F_ProjectTemplateTree_ID"].ToString()] = new MyAdvTreeNode(MyAdvTreeNode.GetTreeNodeDto(row));
            }
            treeView.BeginUpdate();
            foreach (DataRow row in rows)
            {
                string parentId = row["F_ParentID"].ToString();
                // A parent id missing from the list hangs the node under the root.
                MyAdvTreeNode parent = nodes.ContainsKey(parentId) ? nodes[parentId] : rootNode;
                parent.Nodes.Add(nodes[row["F_ProjectTemplateTree_ID"].ToString()]);
            }
            rootNode.Expand();
            treeView.EndUpdate();
        }

        private void treeView_BeforeNodeSelect(object sender, AdvTreeNodeCancelEventArgs e)
        {
            if (TreeViewBeforeNodeSelect != null)
            {
                TreeViewBeforeNodeSelect(sender, e);
            }
        }

        private void btnItemDelete_Click(object sender, EventArgs e)
        {
            // The root can never be deleted or shared. The sender passed on is the selected node,
            // not the menu item.
            if (BtnItemDeleteClick != null && treeView.SelectedNode != null && treeView.SelectedNode != rootNode)
            {
                BtnItemDeleteClick(treeView.SelectedNode, e);
            }
        }

        private void btnItemShare_Click(object sender, EventArgs e)
        {
            if (btnItemShareClick != null && treeView.SelectedNode != null && treeView.SelectedNode != rootNode)
            {
                btnItemShareClick(treeView.SelectedNode, e);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            myBbackgroundWorker = new BackgroundWorker();
            myBbackgroundWorker.DoWork += new DoWorkEventHandler(myBbackgroundWorker_DoWork);
            myBbackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(myBbackgroundWorker_RunWorkerCompleted);
            btnItemDelete = new ToolStripMenuItem("删除");
            btnItemDelete.Click += new EventHandler(btnItemDelete_Click);
            btnItemShare = new ToolStripMenuItem("共享");
            btnItemShare.Click += new EventHandler(btnItemShare_Click);
            contextMenuStrip1 = new ContextMenuStrip();
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { btnItemDelete, btnItemShare });
            treeView = new AdvTree();
            treeView.Dock = DockStyle.Fill;
            treeView.DragDropEnabled = false;
            treeView.ContextMenuStrip = contextMenuStrip1;
            treeView.BeforeNodeSelect += new AdvTreeNodeCancelEventHandler(treeView_BeforeNodeSelect);
            this.Controls.Add(treeView);
            this.Name = "MyTreeViewControl";
            this.Size = new System.Drawing.Size(257, 580);
            this.ResumeLayout(false);
        }
    }
}
