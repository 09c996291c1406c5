using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using log4net;
using Microsoft.Office.Interop.Excel;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 项目导航 (task pane): the project, its folders and their cabinets as read by NodeModel; a click
    /// goes to the row in Excel, a cabinet dragged within its folder is moved there, typing in the
    /// box highlights the matching nodes.
    /// </summary>
    public class TreeProjectControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TreeProjectControl));
        private TreeView treeProject;
        private TextBox txtProjectSearch;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem btnNewCabinet;

        public TreeProjectControl()
        {
            InitializeComponent();
            // Created on the first press: shows the active project at once.
            Reflush();
        }

        #region 刷新
        public void Reflush()
        {
            // Painting is held until EndUpdate, which sits in finally so a failed read never
            // leaves the tree frozen.
            treeProject.BeginUpdate();
            try
            {
                // Cleared first, so when the model is not valid the tree stays empty instead of
                // showing the last project.
                treeProject.Nodes.Clear();
                NodeModel model = new NodeModel();
                if (model.IsValidateModel())
                {
                    AddNodes(model, TreePath.Empty, treeProject.Nodes);
                    treeProject.ExpandAll();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the nodes added before the failure stay in the tree.
                log.Error(ex);
            }
            finally
            {
                treeProject.EndUpdate();
            }
        }

        public void Clear()
        {
            treeProject.Nodes.Clear();
        }

        private void AddNodes(NodeModel model, TreePath path, TreeNodeCollection nodes)
        {
            foreach (BaseItem item in model.GetChildren(path))
            {
                // A cabinet shows its name, cabinet name and number joined by two spaces, so the
                // search also matches on the last two.
                string text = item.NodeType == "cabinet" ? item.Name + "  " + item.CabinetName + "  " + item.Number : item.Name;
                TreeNode node = new TreeNode(text);
                node.Tag = item;
                nodes.Add(node);
                // Each child gets a fresh path array holding its parent's items plus itself, so
                // siblings never share one.
                object[] childPath = new object[path.FullPath.Length + 1];
                path.FullPath.CopyTo(childPath, 0);
                childPath[path.FullPath.Length] = item;
                if (!model.IsLeaf(new TreePath(childPath)))
                {
                    AddNodes(model, new TreePath(childPath), node.Nodes);
                }
            }
        }
        #endregion

        #region 定位
        private void treeProject_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // NodeMouseClick fires for every button, so a right click also moves the selection to
            // the node the menu opens over.
            treeProject.SelectedNode = e.Node;
            BaseItem item = e.Node.Tag as BaseItem;
            if (item == null) return;
            // The new-cabinet item is offered only on folders. It is set before the data check so
            // it follows every click.
            btnNewCabinet.Visible = item.NodeType == "folder";
            try
            {
                SCMData data = SCMData.GetSCMDATA();
                if (data == null) return;
                if (item.NodeType == "root")
                {
                    Worksheet sheet = CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook);
                    sheet.Activate();
                    // The project name's cell, as the root's name was read.
                    sheet.Range[CommonClass.GetSCMDATA2().Tables["T_ProjectEx"].Rows[0]["F_Name_Cell"].ToString(), Type.Missing].Select();
                }
                else if (item.NodeType == "folder" && data.Folders.ContainsKey(item.Id))
                {
                    Folder folder = data.Folders[item.Id];
                    folder._worksheet.Activate();
                    // A cursor inside the folder's data is left where it is.
                    if (Globals.ThisAddIn.Application.ActiveCell.Row < folder.Data_Start)
                    {
                        ((Range)folder._worksheet.Cells[folder.Data_Start, 2]).Select();
                    }
                }
                else if (item.NodeType == "cabinet" && data.CabinetsDic.ContainsKey(item.Id))
                {
                    Cabinet cabinet = data.CabinetsDic[item.Id];
                    Folder folder = cabinet.folder;
                    // This index is also the offset of the cabinet's row in the folder's list. For
                    // example, the third cabinet sits at Data_Start + 2.
                    int index = folder.CabinetsIDList.IndexOf(item.Id);
                    folder._worksheet.Activate();
                    // A cabinet whose table is hidden is shown by its row in the folder's list.
                    if (folder.GetCabinetIsShow(index))
                    {
                        ((Range)folder._worksheet.Cells[cabinet.Data_Start, 2]).Select();
                        // Scrolls so the cabinet's table starts at the top of the window.
                        Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = cabinet.Table_Start;
                    }
                    else
                    {
                        ((Range)folder._worksheet.Cells[folder.Data_Start + index, 2]).Select();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void btnNewCabinet_Click(object sender, EventArgs e)
        {
            RibbonScm.mInstance.SelectLastCabinet();
            RibbonScm.mInstance.buttonAddCabinet_Click(null);
            Reflush();
        }
        #endregion

        #region 拖拽排序
        private void treeProject_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            // Only cabinets can be dragged; folders and the root keep their places.
            if (((BaseItem)node.Tag).NodeType == "cabinet")
            {
                DoDragDrop(node, DragDropEffects.Move);
            }
        }

        /// <summary>A cabinet may only be dropped on another cabinet of its own folder.</summary>
        private TreeNode GetDropTarget(DragEventArgs e, out TreeNode dragNode)
        {
            dragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            TreeNode target = treeProject.GetNodeAt(treeProject.PointToClient(new Point(e.X, e.Y)));
            // Same parent means same folder, so a drop on itself or into another folder is
            // refused.
            if (dragNode == null || target == null || target == dragNode || target.Parent != dragNode.Parent) return null;
            return target;
        }

        private void treeProject_DragOver(object sender, DragEventArgs e)
        {
            TreeNode dragNode;
            e.Effect = GetDropTarget(e, out dragNode) == null ? DragDropEffects.None : DragDropEffects.Move;
        }

        private void treeProject_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode dragNode;
            TreeNode target = GetDropTarget(e, out dragNode);
            if (target == null) return;
            try
            {
                this.Enabled = false;
                // dragNode.Parent is the folder node, as only cabinets can be dragged.
                SCMData.GetSCMDATA().Folders[((BaseItem)dragNode.Parent.Tag).Id]._worksheet.Activate();
                // The indexes are positions among the folder's cabinets in the tree. Dropping the
                // first on the third passes 0 and 2.
                RibbonScm.mInstance.MoveCabinetByTree(((BaseItem)dragNode.Tag).Id, dragNode.Index, target.Index);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                // This also runs after a failure: the control is enabled again and the tree is
                // rebuilt from the workbook, whatever the move left.
                this.Enabled = true;
                Reflush();
            }
        }
        #endregion

        #region 搜索
        /// <summary>
        /// Highlights every node whose text holds the key (ignoring case) and selects the first one.
        /// </summary>
        private void txtProjectSearch_TextChanged(object sender, EventArgs e)
        {
            TreeNode first = null;
            // An empty or blank key matches nothing: all highlighting is cleared and the selection
            // removed.
            string key = txtProjectSearch.Text.Trim().ToLower();
            foreach (TreeNode node in treeProject.Nodes)
            {
                FindTreeViewNode(node, key, ref first);
            }
            treeProject.SelectedNode = first;
        }

        private void FindTreeViewNode(TreeNode node, string key, ref TreeNode first)
        {
            // Without the empty check, IndexOf("") returns 0 and every node would match.
            bool found = key != "" && node.Text.ToLower().IndexOf(key) >= 0;
            node.BackColor = found ? Color.YellowGreen : Color.Empty;
            if (found)
            {
                node.EnsureVisible();
                if (first == null) first = node;
            }
            foreach (TreeNode child in node.Nodes)
            {
                FindTreeViewNode(child, key, ref first);
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            btnNewCabinet = new ToolStripMenuItem("新建箱柜");
            btnNewCabinet.Visible = false;
            btnNewCabinet.Click += new EventHandler(btnNewCabinet_Click);
            contextMenuStrip1 = new ContextMenuStrip();
            contextMenuStrip1.Items.Add(btnNewCabinet);

            treeProject = new TreeView();
            treeProject.Dock = DockStyle.Fill;
            treeProject.AllowDrop = true;
            treeProject.HideSelection = false;
            treeProject.ContextMenuStrip = contextMenuStrip1;
            treeProject.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeProject_NodeMouseClick);
            treeProject.ItemDrag += new ItemDragEventHandler(treeProject_ItemDrag);
            treeProject.DragOver += new DragEventHandler(treeProject_DragOver);
            treeProject.DragDrop += new DragEventHandler(treeProject_DragDrop);

            txtProjectSearch = new TextBox();
            txtProjectSearch.Dock = DockStyle.Top;
            txtProjectSearch.TextChanged += new EventHandler(txtProjectSearch_TextChanged);

            this.Controls.Add(treeProject);
            this.Controls.Add(txtProjectSearch);
            this.Name = "TreeProjectControl";
            this.Size = new Size(279, 482);
            this.ResumeLayout(false);
        }
    }
}
