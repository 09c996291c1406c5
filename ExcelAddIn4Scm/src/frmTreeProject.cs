/*
 * Shows the active Excel workbook as a navigation tree: a project root, one folder node per
 * worksheet that has an SCM ID, and cabinet nodes built from project tree rows whose text is read
 * from the folder's named data range. Reflush rebuilds the whole tree: it loads the workbook and
 * dataset, adds the root, and CreateFolder walks the sheets, calling CreateTree for each one. A
 * mouse-down goes through SelectNodeClick, which activates the matching sheet, selects a row and
 * stores the node's index in _nodeOldIndex; AfterNodeDrop needs that index to move a cabinet.
 * Typing in the search box highlights matching nodes, and drag feedback lets a cabinet move only
 * inside its own folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using ExcelAddIn4Scm.Common;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Project;
using log4net;
using ExcelAddIn4Scm.Components.OtherUserControl;

namespace ExcelAddIn4Scm
{
    public class frmTreeProject : Office2007Form
    {
        #region 变量

        /// <summary>
        /// Right-aligned style made in the constructor and set as StyleNormal on the extra cells of
        /// folder and cabinet nodes, so that quantity text lines up on the far side.
        /// </summary>
        ElementStyle _RightAlignFileSizeStyle;
        public ProjectTreeDTO cabinet = new ProjectTreeDTO();
        private static readonly ILog log = LogManager.GetLogger(typeof(frmTreeProject));
        /// <summary>
        /// Set only by Reflush; SelectNodeClick and CreateTree read it, so Reflush must run before
        /// any click or tree build.
        /// </summary>
        private Workbook thisWorkbook;
        /// <summary>
        /// Dataset loaded in Reflush; the cabinet branch of SelectNodeClick and node_NodeClick read
        /// it, so it is null until Reflush finds SCM data.
        /// </summary>
        private DataSet SCMDATA;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        /// <summary>
        /// First node matched by the current search, cleared on every text change and then given to
        /// the tree as its selection.
        /// </summary>
        private Node _selectedNode;
        #endregion

        //隐藏右键菜单
        private void HiddenPopupMenu()
        {
            // Hides the item before each right-click so that only a folder node can show it again.
            btnNewCabinet.Visible = false;
        }

        //选中节点
        private void SelectNodeClick(Node node)
        {
            try
            {
                if (node == null) return;
                // Tags are "root", "folder" or "cabinet"; root matches no case and only has its
                // index recorded, and any exception here, such as a node with no Tag, is logged by
                // the catch.
                switch (node.Tag.ToString())
                {
                    //SCMDATA 物料清单
                    case "folder":
                        {
                            // A folder node's DataKey holds the SCM ID that CreateFolder read from
                            // its sheet, so the sheet is found by comparing IDs, not names.
                            foreach (Worksheet workSheet in thisWorkbook.Worksheets)
                            {
                                string SCMID = CommonClass.GetSCMID(workSheet);
                                if (!String.IsNullOrEmpty(SCMID) && SCMID == node.DataKey.ToString())
                                {
                                    Folder Folder = new Folder(workSheet, SCMID, SCMData.GetSCMDATA(thisWorkbook));
                                    //如果当前sheet不是写入环境,选择之前可以强制到对应sheet
                                    if (Globals.ThisAddIn.Application.ActiveSheet != workSheet)
                                    {
                                        workSheet.Select(Type.Missing);
                                        // When the active cell on the newly selected sheet is at
                                        // or above Data_Start, the cursor moves to column 2 of
                                        // that row so it lands in the data area; a cursor further
                                        // down is left where it is.
                                        if (Globals.ThisAddIn.Application.ActiveCell.Row <= Folder.Data_Start)
                                        {
                                            workSheet.Cells[Folder.Data_Start, 2].Select();
                                        }
                                    }
                                    // Renames the node if the sheet was renamed since the last
                                    // Reflush.
                                    if (workSheet.Name.Equals(node.Text)) break;
                                    node.Text = workSheet.Name;
                                    break;
                                }
                            }
                            break;
                        }
                    //SCMDATA 物料清单+配置清单-> 对象
                    case "cabinet":
                        {
                            foreach (Worksheet workSheet in thisWorkbook.Worksheets)
                            {
                                string SCMID = CommonClass.GetSCMID(workSheet);
                                // A cabinet's sheet is found through its parent folder's DataKey.
                                if (!String.IsNullOrEmpty(SCMID) && SCMID == node.Parent.DataKey.ToString())
                                {
                                    Folder Folder = new Folder(workSheet, SCMID, SCMData.GetSCMDATA(thisWorkbook));
                                    var proj = ProjectTreeSrv.GetOneDTO(node.DataKey.ToString(), SCMDATA);

                                    // With F_isShow equal to 1 the cabinet's row is Data_Start +
                                    // F_OrderID - 1, e.g. Data_Start 5 and F_OrderID 3 give row 7;
                                    // it jumps there when the sheet is inactive or the cursor is
                                    // at or above that row. In every other case, including
                                    // F_isShow 1 with the cursor below the row, the else branch
                                    // runs.
                                    if (proj.F_isShow == 1 && (Globals.ThisAddIn.Application.ActiveSheet != workSheet  ||
                                        (Globals.ThisAddIn.Application.ActiveSheet == workSheet && Globals.ThisAddIn.Application.ActiveCell.Row <= Folder.Data_Start + proj.F_OrderID - 1)))
                                    {
                                        //跟踪箱柜或者需要选中活动单元格
                                        workSheet.Select(Type.Missing);
                                        workSheet.Cells[Folder.Data_Start + proj.F_OrderID - 1, 2].Select();
                                    }
                                    else
                                    {
                                        //不跟踪箱柜时使用
                                        Cabinet Cabint = new Cabinet(Folder, node.DataKey.ToString());
                                        // Selects only when the cursor is not already on the
                                        // cabinet's start row.
                                        if (Globals.ThisAddIn.Application.ActiveSheet != workSheet || (Globals.ThisAddIn.Application.ActiveSheet == workSheet && Globals.ThisAddIn.Application.ActiveCell.Row != Cabint.Data_Start))
                                        {
                                            workSheet.Select(Type.Missing);

                                            workSheet.Cells[Cabint.Data_Start, 2].Select();
                                        }
                                    }
                                    // Keeps the parent folder's text in step with the sheet name.
                                    if (workSheet.Name.Equals(node.Parent.Text)) break;

                                    node.Parent.Text = workSheet.Name;
                                    break;
                                }
                            }
                            break;
                        }
                }
                //记录当前位置
                _nodeOldIndex = node.Index;
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees nothing.
                log.Error(ex);
            }
        }

        private void advTreeProject_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button selects the node, so a right-click also moves the Excel cursor
            // before the menu is set up.
            System.Drawing.Point clickPoint = new System.Drawing.Point(e.X, e.Y);

            //根据鼠标点击点获取单击的节点
            Node curNode = advTreeProject.GetNodeAt(clickPoint);

            //单击节点
            SelectNodeClick(curNode);

            //右键菜单
            if (e.Button == MouseButtons.Right)
            {
                // With no node under the cursor the menu item stays hidden.
                HiddenPopupMenu();

                if (curNode != null)
                {
                    switch (curNode.Tag.ToString())
                    {
                        case "folder":
                            // Only a folder node offers creating a new cabinet.
                            btnNewCabinet.Visible = true;
                            break;
                        case "cabinet":
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //创建箱柜
        private void btnNewCabinet_Click(object sender, EventArgs e)
        {
            // The last cabinet is selected first, and then the ribbon's add-cabinet handler runs.
            RibbonScm.mInstance.SelectLastCabinet();
            RibbonScm.mInstance.buttonAddCabinet_Click(null);
        }

        public frmTreeProject()
        {
            InitializeComponent();
            // Must follow InitializeComponent; the style is needed before any tree build.
            _RightAlignFileSizeStyle = new ElementStyle();
            _RightAlignFileSizeStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Far;
        }

        #region 刷新

        /// <summary>
        /// Clears and rebuilds the tree inside BeginUpdate/EndUpdate so it repaints once. With no
        /// active workbook or no SCM data the tree is left empty.
        /// </summary>
        public void Reflush()
        {
            advTreeProject.BeginUpdate();
            advTreeProject.Nodes.Clear();
            thisWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            if (thisWorkbook != null)
            {
                SCMDATA = CommonClass.GetSCMDATA2();
                if (SCMDATA != null)
                {
                    //项目概要中的项目名称
                    var sheet = CommonClass.GetProjectSheet(thisWorkbook);

                    // The address of the project name cell is read from row 0 of T_ProjectEx, so
                    // that table must have a row; an empty cell gives an empty root text.
                    var cell = ((Worksheet)sheet).get_Range(SCMDATA.Tables["T_ProjectEx"].Rows[0]["F_Name_Cell"].ToString(), Type.Missing);
                    string projectName = (cell == null || (cell != null && cell.Value2 == null) )? "" : cell.Value2.ToString();

                    //项目ID
                    string projectID = SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"].ToString();

                    //创建临时节点对象
                    Node temp = null;

                    //创建根节点
                    temp = new Node(projectName) { Text = projectName, Style = elementStyle1 };
                    // "root" matches no case in SelectNodeClick; its click is handled by the
                    // node_NodeClick handler attached below.
                    temp.Tag = "root";
                    // Each icon is scaled to a 16x16 thumbnail.
                    temp.Image = ExcelAddIn4Scm.Properties.Resources.Document.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
                    advTreeProject.Nodes.Add(temp);
                    temp.Expand();
                    temp.NodeClick += new EventHandler(node_NodeClick);

                    //创建树
                    CreateFolder(projectID, advTreeProject.Nodes[0], SCMDATA);
                }
            }
            // Runs even when nothing was added, which closes the BeginUpdate above.
            advTreeProject.EndUpdate();
        }

        //创建文件夹
        public void CreateFolder(string curProjectID, Node curNode, DataSet SCMDATA)
        {
            //循环所有sheet
            foreach (Worksheet objWorksheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                // Sheets with no SCM ID get no folder node.
                string SCMID = CommonClass.GetSCMID(objWorksheet);
                if (!string.IsNullOrEmpty(SCMID))
                {
                    // Folder nodes show the sheet name and receive empty extra cells, so they fill
                    // the same columns as cabinet rows.
                    var tempNode = new Node(objWorksheet.Name);
                    tempNode.Style = elementStyle1;
                    Cell cell = null;
                    Cell cell2 = null;
                    cell = new Cell("");
                    tempNode.Cells.Add(cell);
                    cell2 = new Cell();
                    cell2.Text = "";
                    cell2.StyleNormal = _RightAlignFileSizeStyle;
                    tempNode.Cells.Add(cell2);

                    cell2 = new Cell();
                    cell2.Text = "";
                    cell2.StyleNormal = _RightAlignFileSizeStyle;
                    tempNode.Cells.Add(cell2);

                    // The enum must render as "folder" for the switch in SelectNodeClick to match
                    // it.
                    tempNode.Tag = Velnera.Common.DTO.CabinetStyle.folder.ToString();

                    tempNode.Image = ExcelAddIn4Scm.Properties.Resources.FolderClosed_16.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
                    tempNode.ImageExpanded = ExcelAddIn4Scm.Properties.Resources.FolderOpen_16.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);

                    // SelectNodeClick, and CreateTree through the call below, depend on this key.
                    tempNode.DataKey = SCMID;
                    tempNode.Expand();

                    //添加子元素
                    if (curNode != null) curNode.Nodes.Add(tempNode);

                    //遍历树
                    CreateTree(tempNode.DataKey.ToString(), tempNode, objWorksheet, SCMDATA);
                }
            }
        }

        //刷新树
        public void CreateTree(string SCMID, Node curNode, Worksheet sheet, DataSet SCMDATA)
        {
            // Cabinet text comes from the values of the folder's named range, not from the
            // dataset.
            Folder Folder = new Folder(sheet, SCMID, SCMData.GetSCMDATA(thisWorkbook));
            // Value2 returns a 1-based 2D array, and each cabinet's row is indexed as F_OrderID +
            // 1, so F_OrderID 1 reads array row 2.
            object[,] cellNameValues = Folder.DataName.RefersToRange.Value2;
            foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(SCMID, SCMDATA))
            {
                ProjectTreeDTO pt = new ProjectTreeDTO(dr);
                // Null cells become empty strings, so a blank name gives an empty node instead of
                // an exception.
                Node tempNode = new Node(cellNameValues[pt.F_OrderID + 1, FolderColumn.nameColumn] == null ? "" : cellNameValues[pt.F_OrderID + 1, FolderColumn.nameColumn].ToString());
                tempNode.Style = elementStyle1;
                Cell cell2 = new Cell(cellNameValues[pt.F_OrderID + 1, FolderColumn.name2Column] == null ? "" : cellNameValues[pt.F_OrderID + 1, FolderColumn.name2Column].ToString());
                tempNode.Cells.Add(cell2);
                // Quantity and unit are joined with no separator, e.g. 3 and "m" give "3m"; either
                // may be missing.
                cell2 = new Cell((cellNameValues[pt.F_OrderID + 1, FolderColumn.numColumn] == null ? "" : cellNameValues[pt.F_OrderID + 1, FolderColumn.numColumn].ToString())
                    + (cellNameValues[pt.F_OrderID + 1, FolderColumn.unitColumn] == null ? "" : cellNameValues[pt.F_OrderID + 1, FolderColumn.unitColumn].ToString()));
                cell2.StyleNormal = _RightAlignFileSizeStyle;
                tempNode.Cells.Add(cell2);
                // This tag lets SelectNodeClick and the drag checks recognise a cabinet.
                tempNode.Tag = "cabinet";
                tempNode.Image = ExcelAddIn4Scm.Properties.Resources.drawer.GetThumbnailImage(16, 16, null, System.IntPtr.Zero); ;
                // The project tree ID used later by GetOneDTO, the Cabinet constructor and
                // MoveCabinetByTree.
                tempNode.DataKey = pt.F_ProjectTree_ID;
                tempNode.Expand();
                //添加子元素
                if (curNode != null) curNode.Nodes.Add(tempNode);
            }
        }
        #endregion

        /// <summary>
        /// Index of the node from the last mouse-down, taken as the drag source; -1 means none, and
        /// each drop resets it.
        /// </summary>
        private Int32 _nodeOldIndex = -1;


        #region 搜索

        /// <summary>
        /// Every text change clears all highlights first; an empty key then leaves the tree
        /// unhighlighted with no selection. Matching is case-insensitive because both sides are
        /// lower-cased, and exceptions are swallowed.
        /// </summary>
        private void txtProjectSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                _selectedNode = null;
                foreach (Node node in advTreeProject.Nodes)
                {
                    ResetTreeViewNodeColor(node);
                }
                string key = txtProjectSearch.Text.Trim();
                if (key != "")
                {
                    foreach (Node node in advTreeProject.Nodes)
                    {
                        FindTreeViewNode(node, key.ToLower());
                    }
                }            
                advTreeProject.SelectedNode = _selectedNode;
            }
            catch(Exception ex)
            { }
        }

        private void ResetTreeViewNodeColor(Node node)
        {
            // Gives the node a fresh default style in place of elementStyle1, which removes any
            // search highlight.
            node.Style = new DevComponents.DotNetBar.ElementStyle();
            for (int iLoop = 0; iLoop < node.Nodes.Count; iLoop++)
            {
                ResetTreeViewNodeColor(node.Nodes[iLoop]);
            }
        }

        private void FindTreeViewNode(Node node, string key)
        {
            // A match is made on the node text or on its second cell (the second name column for
            // cabinets); all ancestors are expanded so the hit is visible, and the first hit in
            // depth-first order becomes the selection.
            if (node.Text.ToLower().IndexOf(key) >= 0 || (node.Cells.Count > 1 && node.Cells[1].Text.ToLower().IndexOf(key) >= 0))
            {
                for (var pNode = node.Parent; pNode != null; pNode = pNode.Parent)
                {
                    pNode.Expand();
                }

                node.Style = new DevComponents.DotNetBar.ElementStyle(System.Drawing.Color.Black, System.Drawing.Color.YellowGreen);
                if (_selectedNode == null) _selectedNode = node;
            }
            // Recursion carries on past a match, so every matching descendant is highlighted too.
            for (int iLoop = 0; iLoop < node.Nodes.Count; iLoop++)
            {
                FindTreeViewNode(node.Nodes[iLoop], key);
            }
        }

        #endregion

        //项目
        private void node_NodeClick(object sender, EventArgs e)
        {
            // Clicking the root selects the project name cell on the project sheet; this reads
            // SCMDATA, so it needs a successful Reflush.
            ProjectExDTO proj = new ProjectExDTO(SCMDATA.Tables["T_ProjectEx"].Rows[0]);
            var sheet = CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook);

            ((Worksheet)sheet).Select(Type.Missing);
            ((Worksheet)sheet).get_Range(proj.F_Name_Cell, Type.Missing).Select();
        }

        private void advTreeProject_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {

        }

        //拖拽经过
        private void advTreeProject_NodeDragFeedback(object sender, TreeDragFeedbackEventArgs e)
        {
            // Three checks run in order: the dragged node must be a cabinet, it must stay under
            // the same parent, and that parent must be a folder.
            var type = e.DragNode.Tag.ToString();
            //只允许箱柜拖拽
            if (type != TreeNodeStyle.Cabinet)
            {
                e.AllowDrop = false;
                return;
            }
            //不允许拖拽到不同的文件夹中
            if (e.DragNode.Parent != e.ParentNode)
            {
                e.AllowDrop = false;
                return;
            }
            // A null target parent gives a null type and falls through to refusing the drop.
            var parentType = e.ParentNode == null ? null : e.ParentNode.Tag.ToString();
            //只允许箱柜拖拽到文件夹内部
            if (parentType == TreeNodeStyle.Folder)
            {
                e.AllowDrop = true;
                return;
            }
            e.AllowDrop = false;
        }

        //拖拽后进行排序
        private void advTreeProject_AfterNodeDrop(object sender, TreeDragDropEventArgs e)
        {
            // Without an index recorded on mouse-down there is no old position, so the drop does
            // nothing.
            if (_nodeOldIndex == -1) return;
            try
            {
                // The form is disabled during the move so no further clicks or drags arrive while
                // the ribbon reorders.
                this.Enabled = false;
                string cabProjID = e.Node.DataKey.ToString();

                // Sends the cabinet's ID with its index before and after the drop.
                RibbonScm.mInstance.MoveCabinetByTree(cabProjID, _nodeOldIndex, e.Node.Index);
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
            finally
            {
                // Re-enabling and clearing the index in finally means the next drop needs a new
                // mouse-down even after a failure.
                this.Enabled = true;
                _nodeOldIndex = -1;
            }
        }

        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        public DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        public DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        public DevComponents.AdvTree.AdvTree advTreeProject;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private DevComponents.AdvTree.ColumnHeader columnHeader5;
        private DevComponents.AdvTree.ColumnHeader columnHeader3;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtProjectSearch;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem btnNewCabinet;

        /// <summary>
        /// Builds the controls and wires the tree, menu and search events; it also creates
        /// elementStyle1, which the tree builders assign to nodes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.advTreeProject = new DevComponents.AdvTree.AdvTree();
            this.columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader5 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader3 = new DevComponents.AdvTree.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnNewCabinet = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.txtProjectSearch = new DevComponents.DotNetBar.Controls.TextBoxX();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeProject)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "低压";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "高压";
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(223, 237, 254);
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(254, 142, 75);
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 207, 139);
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(223, 237, 254);
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(0, 0);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(3, 3);
            this.expandableSplitter1.TabIndex = 0;
            this.expandableSplitter1.TabStop = false;
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(121, 20);
            this.comboBoxEx1.TabIndex = 0;
            // 
            // advTreeProject
            // 
            this.advTreeProject.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTreeProject.AllowDrop = true;
            this.advTreeProject.BackColor = System.Drawing.SystemColors.Window;
            this.advTreeProject.BackgroundStyle.Class = "TreeBorderKey";
            this.advTreeProject.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTreeProject.Columns.Add(this.columnHeader1);
            this.advTreeProject.Columns.Add(this.columnHeader5);
            this.advTreeProject.Columns.Add(this.columnHeader3);
            this.advTreeProject.ContextMenuStrip = this.contextMenuStrip1;
            this.advTreeProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTreeProject.Location = new System.Drawing.Point(0, 21);
            this.advTreeProject.Name = "advTreeProject";
            this.advTreeProject.NodesConnector = this.nodeConnector1;
            this.advTreeProject.NodeStyle = this.elementStyle1;
            this.advTreeProject.PathSeparator = ";";
            this.advTreeProject.Size = new System.Drawing.Size(279, 461);
            this.advTreeProject.Styles.Add(this.elementStyle1);
            this.advTreeProject.TabIndex = 2;
            this.advTreeProject.NodeDragFeedback += new DevComponents.AdvTree.TreeDragFeedbackEventHander(this.advTreeProject_NodeDragFeedback);
            this.advTreeProject.AfterNodeDrop += new DevComponents.AdvTree.TreeDragDropEventHandler(this.advTreeProject_AfterNodeDrop);
            this.advTreeProject.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTreeProject_NodeClick);
            this.advTreeProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.advTreeProject_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Width.Absolute = 140;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Name = "columnHeader5";
            this.columnHeader5.Text = "箱柜名称";
            this.columnHeader5.Width.Absolute = 70;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Name = "columnHeader3";
            this.columnHeader3.Text = "数量";
            this.columnHeader3.Width.Absolute = 40;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewCabinet});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 26);
            // 
            // btnNewCabinet
            // 
            this.btnNewCabinet.Image = ExcelAddIn4Scm.Properties.Resources.drawer_16;
            this.btnNewCabinet.Name = "btnNewCabinet";
            this.btnNewCabinet.Size = new System.Drawing.Size(124, 22);
            this.btnNewCabinet.Text = "新建箱柜";
            this.btnNewCabinet.Click += new System.EventHandler(this.btnNewCabinet_Click);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // txtProjectSearch
            // 
            this.txtProjectSearch.BackColor = System.Drawing.Color.White;
            this.txtProjectSearch.Border.Class = "TextBoxBorder";
            this.txtProjectSearch.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtProjectSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtProjectSearch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtProjectSearch.Location = new System.Drawing.Point(0, 0);
            this.txtProjectSearch.Name = "txtProjectSearch";
            this.txtProjectSearch.Size = new System.Drawing.Size(279, 21);
            this.txtProjectSearch.TabIndex = 3;
            this.txtProjectSearch.WatermarkText = "请输入检索条件";
            this.txtProjectSearch.TextChanged += new System.EventHandler(this.txtProjectSearch_TextChanged);
            // 
            // frmTreeProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 482);
            this.Controls.Add(this.advTreeProject);
            this.Controls.Add(this.txtProjectSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTreeProject";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "项目导航";
            ((System.ComponentModel.ISupportInitialize)(this.advTreeProject)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
