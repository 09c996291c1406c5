namespace TaskImportControl
{
    partial class TaskImport
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The wizard: page 2 the project list, page 3 the project tree with its assignments, page 4
        /// the BOM versions of the checked cabinets, page 5 the project header and output folder.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizardPage2 = new DevComponents.DotNetBar.WizardPage();
            this.projectListControl1 = new ProjectListControl();
            this.wizardPage3 = new DevComponents.DotNetBar.WizardPage();
            this.advTreeProject = new DevComponents.AdvTree.AdvTree();
            this.columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader2 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader3 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader4 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader5 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader6 = new DevComponents.AdvTree.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.node1 = new DevComponents.AdvTree.Node();
            this.rootNode1 = new DevComponents.AdvTree.Node();
            this.cell1 = new DevComponents.AdvTree.Cell();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.wizardPage4 = new DevComponents.DotNetBar.WizardPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.advTreeBom = new DevComponents.AdvTree.AdvTree();
            this.columnHeader7 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader8 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader10 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader11 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader12 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader13 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeaderSelectedVersion = new DevComponents.AdvTree.ColumnHeader();
            this.label5 = new System.Windows.Forms.Label();
            this.node2 = new DevComponents.AdvTree.Node();
            this.rootNode2 = new DevComponents.AdvTree.Node();
            this.nodeConnector2 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.superGridControl2 = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.bomSubmitFromViewControl2 = new Velnera.SuperDataCenter.Components.BOMSubmitFromViewControl();
            this.comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
            this.bProjectPopup = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemBom = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemWinner = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemSuperWorks = new DevComponents.DotNetBar.ButtonItem();
            this.commandBomSelect = new DevComponents.DotNetBar.Command();
            this.wizardPage5 = new DevComponents.DotNetBar.WizardPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.lbCutline1 = new System.Windows.Forms.Label();
            this.lblName = new DevComponents.DotNetBar.LabelX();
            this.txtName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblQuotationTime = new DevComponents.DotNetBar.LabelX();
            this.txtQuotationTime = new System.Windows.Forms.DateTimePicker();
            this.lblcustom = new DevComponents.DotNetBar.LabelX();
            this.lblCutline3 = new System.Windows.Forms.Label();
            this.lblCustomName = new DevComponents.DotNetBar.LabelX();
            this.txtCustomName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomContact = new DevComponents.DotNetBar.LabelX();
            this.txtCustomContact = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomSellArea = new DevComponents.DotNetBar.LabelX();
            this.txtCustomSellArea = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCustomFax = new DevComponents.DotNetBar.LabelX();
            this.txtCustomFax = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblfactory = new DevComponents.DotNetBar.LabelX();
            this.lblCutline4 = new System.Windows.Forms.Label();
            this.lblFactoryName = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryEnglishName = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryEnglishName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryContact = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryContact = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryZip = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryZip = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryFax = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryFax = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFactoryBidder = new DevComponents.DotNetBar.LabelX();
            this.txtFactoryBidder = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lbCutline2 = new System.Windows.Forms.Label();
            this.chxxNew = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chxxMerge = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblFilename = new DevComponents.DotNetBar.LabelX();
            this.txtFileName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFilePath = new DevComponents.DotNetBar.LabelX();
            this.txtFilePath = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.highlighter1 = new DevComponents.DotNetBar.Validator.Highlighter();
            this.backgroundWorker0 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn1 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn2 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn3 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn4 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn5 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn6 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn7 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn8 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn9 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn10 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn11 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn12 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn13 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn14 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn15 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn16 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn17 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn18 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn19 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.wizard1.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            this.wizardPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeProject)).BeginInit();
            this.wizardPage4.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advTreeBom)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
            this.wizardPage5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.BackButtonText = "< 上一步";
            this.wizard1.NextButtonText = "下一步 >";
            this.wizard1.FinishButtonText = "完成";
            this.wizard1.CancelButtonText = "取消";
            this.wizard1.HelpButtonText = "完成";
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.Size = new System.Drawing.Size(823, 582);
            this.wizard1.TabIndex = 0;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage2,
            this.wizardPage3,
            this.wizardPage4,
            this.wizardPage5});
            this.wizard1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_FinishButtonClick);
            this.wizard1.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_CancelButtonClick);
            // 
            // wizardPage2
            // 
            this.wizardPage2.Controls.Add(this.projectListControl1);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Text = "选择" + Velnera.Utils.CommonDefine.project_Title;
            this.wizardPage2.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage2_NextButtonClick);
            // 
            // projectListControl1
            // 
            this.projectListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectListControl1.Name = "projectListControl1";
            this.projectListControl1.TabIndex = 0;
            // 
            // wizardPage3
            // 
            this.wizardPage3.Controls.Add(this.advTreeProject);
            this.wizardPage3.Name = "wizardPage3";
            this.wizardPage3.Text = "选择屏柜";
            this.wizardPage3.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage3.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage3.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage3_NextButtonClick);
            // 
            // advTreeProject
            // 
            this.advTreeProject.Columns.Add(this.columnHeader1);
            this.advTreeProject.Columns.Add(this.columnHeader2);
            this.advTreeProject.Columns.Add(this.columnHeader3);
            this.advTreeProject.Columns.Add(this.columnHeader4);
            this.advTreeProject.Columns.Add(this.columnHeader5);
            this.advTreeProject.Columns.Add(this.columnHeader6);
            this.advTreeProject.Controls.Add(this.label4);
            this.advTreeProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTreeProject.DragDropEnabled = false;
            this.advTreeProject.Name = "advTreeProject";
            this.advTreeProject.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1,
            this.rootNode1});
            this.advTreeProject.NodesConnector = this.nodeConnector1;
            this.advTreeProject.NodeStyle = this.elementStyle1;
            this.advTreeProject.PathSeparator = ";";
            this.advTreeProject.Styles.Add(this.elementStyle1);
            this.advTreeProject.TabIndex = 0;
            this.advTreeProject.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.advTreeProject_AfterCheck);
            this.advTreeProject.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advTreeProject_NodeClick);
            // 
            // columnHeader1..6
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "屏柜编号";
            this.columnHeader1.Width.Absolute = 200;
            this.columnHeader1.Width.AutoSize = true;
            this.columnHeader1.Width.AutoSizeMinHeader = true;
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "屏柜名称";
            this.columnHeader2.Width.Absolute = 120;
            this.columnHeader3.Name = "columnHeader3";
            this.columnHeader3.Text = "工程师";
            this.columnHeader3.Width.Absolute = 150;
            this.columnHeader4.Name = "columnHeader4";
            this.columnHeader4.Text = "计划完成日期";
            this.columnHeader4.Width.Absolute = 90;
            this.columnHeader5.Name = "columnHeader5";
            this.columnHeader5.Text = "依赖文件";
            this.columnHeader5.Width.Absolute = 120;
            this.columnHeader6.Name = "columnHeader6";
            this.columnHeader6.Text = "备注";
            this.columnHeader6.Width.Absolute = 120;
            // 
            // label4
            // 
            this.label4.Image = global::TaskImportControl.Resource.loading;
            this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Location = new System.Drawing.Point(28, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.Text = "载入中...";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // node1
            // 
            this.node1.HostedControl = this.label4;
            this.node1.Name = "node1";
            this.node1.Visible = false;
            // 
            // rootNode1
            // 
            this.rootNode1.Cells.Add(this.cell1);
            this.rootNode1.CheckBoxVisible = true;
            this.rootNode1.Expanded = true;
            this.rootNode1.Name = "rootNode1";
            this.rootNode1.Visible = false;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // wizardPage4
            // 
            this.wizardPage4.Controls.Add(this.splitContainer1);
            this.wizardPage4.Name = "wizardPage4";
            this.wizardPage4.Text = "选择BOM版本";
            this.wizardPage4.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage4.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPage4_NextButtonClick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.advTreeBom);
            this.splitContainer1.Panel1.Controls.Add(this.panelEx1);
            this.splitContainer1.Panel2.Controls.Add(this.groupPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(823, 500);
            this.splitContainer1.SplitterDistance = 300;
            // 
            // advTreeBom
            // 
            this.advTreeBom.Columns.Add(this.columnHeader7);
            this.advTreeBom.Columns.Add(this.columnHeader8);
            this.advTreeBom.Columns.Add(this.columnHeader10);
            this.advTreeBom.Columns.Add(this.columnHeader11);
            this.advTreeBom.Columns.Add(this.columnHeader12);
            this.advTreeBom.Columns.Add(this.columnHeader13);
            this.advTreeBom.Columns.Add(this.columnHeaderSelectedVersion);
            this.advTreeBom.Controls.Add(this.label5);
            this.advTreeBom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTreeBom.DragDropEnabled = false;
            this.advTreeBom.Name = "advTreeBom";
            this.advTreeBom.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node2,
            this.rootNode2});
            this.advTreeBom.NodesConnector = this.nodeConnector2;
            this.advTreeBom.NodeStyle = this.elementStyle2;
            this.advTreeBom.PathSeparator = ";";
            this.advTreeBom.Styles.Add(this.elementStyle2);
            this.advTreeBom.TabIndex = 0;
            this.advTreeBom.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTreeBom_AfterNodeSelect);
            // 
            // columnHeader7..13, columnHeaderSelectedVersion
            // 
            this.columnHeader7.Name = "columnHeader7";
            this.columnHeader7.Text = "屏柜编号";
            this.columnHeader7.Width.Absolute = 150;
            this.columnHeader8.Name = "columnHeader8";
            this.columnHeader8.Text = "屏柜名称";
            this.columnHeader8.Width.Absolute = 100;
            this.columnHeader10.Name = "columnHeader10";
            this.columnHeader10.Text = "台数";
            this.columnHeader10.Width.Absolute = 40;
            this.columnHeader11.Name = "columnHeader11";
            this.columnHeader11.Text = "屏柜型号";
            this.columnHeader11.Width.Absolute = 80;
            this.columnHeader12.Name = "columnHeader12";
            this.columnHeader12.Text = "屏柜尺寸";
            this.columnHeader12.Width.Absolute = 80;
            this.columnHeader13.Name = "columnHeader13";
            this.columnHeader13.Text = "版本数";
            this.columnHeader13.Width.Absolute = 50;
            this.columnHeaderSelectedVersion.Name = "columnHeaderSelectedVersion";
            this.columnHeaderSelectedVersion.Text = "选用版本";
            this.columnHeaderSelectedVersion.Width.Absolute = 200;
            // 
            // label5
            // 
            this.label5.Image = global::TaskImportControl.Resource.loading;
            this.label5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.Location = new System.Drawing.Point(28, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 16);
            this.label5.Text = "载入中...";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // node2
            // 
            this.node2.HostedControl = this.label5;
            this.node2.Name = "node2";
            this.node2.Visible = false;
            // 
            // rootNode2
            // 
            this.rootNode2.DataKeyString = "root";
            this.rootNode2.Expanded = true;
            this.rootNode2.Name = "rootNode2";
            this.rootNode2.Visible = false;
            // 
            // elementStyle2
            // 
            this.elementStyle2.Name = "elementStyle2";
            this.elementStyle2.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.buttonX1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(300, 28);
            // 
            // buttonX1
            // 
            this.buttonX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonX1.Enabled = false;
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Tag = "senior";
            this.buttonX1.Text = "切换到高级显示";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // groupPanel1
            // 
            this.groupPanel1.Controls.Add(this.superGridControl2);
            this.groupPanel1.Controls.Add(this.bomSubmitFromViewControl2);
            this.groupPanel1.Controls.Add(this.comboBoxEx1);
            this.groupPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxEx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx1.Enabled = false;
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Visible = false;
            this.comboBoxEx1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx1_SelectedIndexChanged);
            // 
            // bomSubmitFromViewControl2
            // 
            this.bomSubmitFromViewControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bomSubmitFromViewControl2.Enabled = false;
            this.bomSubmitFromViewControl2.Name = "bomSubmitFromViewControl2";
            // 
            // superGridControl2
            // 
            this.superGridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superGridControl2.Name = "superGridControl2";
            this.superGridControl2.Visible = false;
            gridColumn1.HeaderText = "序号";
            gridColumn1.Name = "index";
            gridColumn2.HeaderText = "物料类型";
            gridColumn2.Name = "T_DataType";
            gridColumn3.HeaderText = "名称";
            gridColumn3.Name = "F_Name";
            gridColumn4.HeaderText = "规格型号";
            gridColumn4.Name = "F_Model";
            gridColumn5.HeaderText = "单位";
            gridColumn5.Name = "F_Unit";
            gridColumn6.HeaderText = "数量";
            gridColumn6.Name = "F_Numbers";
            gridColumn7.HeaderText = "市场价";
            gridColumn7.Name = "F_Market_Price";
            gridColumn8.HeaderText = "成本价格";
            gridColumn8.Name = "F_Cost_Price";
            gridColumn9.HeaderText = "差价";
            gridColumn9.Name = "F_difference_Price";
            gridColumn10.HeaderText = "成本总价";
            gridColumn10.Name = "F_TotalPrice";
            gridColumn11.HeaderText = "标价";
            gridColumn11.Name = "F_Marked_Price";
            gridColumn12.HeaderText = "折扣";
            gridColumn12.Name = "F_Discount";
            gridColumn13.HeaderText = "厂商";
            gridColumn13.Name = "F_Manufacturer";
            gridColumn14.HeaderText = "系列/品牌";
            gridColumn14.Name = "F_Series";
            gridColumn15.HeaderText = "供应商";
            gridColumn15.Name = "T_Supplier";
            gridColumn16.HeaderText = "订货号";
            gridColumn16.Name = "F_OrderNO";
            gridColumn17.HeaderText = "最后修改人";
            gridColumn17.Name = "F_Last_Modify_User_Account";
            gridColumn18.HeaderText = "最后修改时间";
            gridColumn18.Name = "F_Last_Modify_Time";
            gridColumn19.HeaderText = "差价合计";
            gridColumn19.Name = "F_difference_TotalPrice";
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn1);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn2);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn3);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn4);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn5);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn6);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn7);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn8);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn9);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn10);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn11);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn12);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn13);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn14);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn15);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn16);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn17);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn18);
            this.superGridControl2.PrimaryGrid.Columns.Add(gridColumn19);
            this.superGridControl2.PrimaryGrid.MultiSelect = false;
            this.superGridControl2.PrimaryGrid.ReadOnly = true;
            this.superGridControl2.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this.superGridControl2.PrimaryGrid.ShowRowHeaders = false;
            this.superGridControl2.PrimaryGrid.ShowTreeButtons = true;
            // 
            // contextMenuBar1
            // 
            this.contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bProjectPopup});
            this.contextMenuBar1.Name = "contextMenuBar1";
            // 
            // bProjectPopup
            // 
            this.bProjectPopup.AutoExpandOnClick = true;
            this.bProjectPopup.Name = "bProjectPopup";
            this.bProjectPopup.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemBom,
            this.buttonItemWinner,
            this.buttonItemSuperWorks});
            this.bProjectPopup.Text = "bProjectPopup";
            this.buttonItemBom.Name = "buttonItemBom";
            this.buttonItemBom.Text = "选用料单BOM";
            this.buttonItemWinner.Name = "buttonItemWinner";
            this.buttonItemWinner.Text = "选用报价BOM";
            this.buttonItemSuperWorks.Name = "buttonItemSuperWorks";
            this.buttonItemSuperWorks.Text = "选用图纸BOM";
            // 
            // wizardPage5
            // 
            this.wizardPage5.Controls.Add(this.panel1);
            this.wizardPage5.Controls.Add(this.progressBarX1);
            this.wizardPage5.Name = "wizardPage5";
            this.wizardPage5.Text = CommonTitle("信息");
            this.wizardPage5.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.labelX1);
            this.panel1.Controls.Add(this.lbCutline1);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.lblQuotationTime);
            this.panel1.Controls.Add(this.txtQuotationTime);
            this.panel1.Controls.Add(this.lblcustom);
            this.panel1.Controls.Add(this.lblCutline3);
            this.panel1.Controls.Add(this.lblCustomName);
            this.panel1.Controls.Add(this.txtCustomName);
            this.panel1.Controls.Add(this.lblCustomContact);
            this.panel1.Controls.Add(this.txtCustomContact);
            this.panel1.Controls.Add(this.lblCustomSellArea);
            this.panel1.Controls.Add(this.txtCustomSellArea);
            this.panel1.Controls.Add(this.lblCustomFax);
            this.panel1.Controls.Add(this.txtCustomFax);
            this.panel1.Controls.Add(this.lblfactory);
            this.panel1.Controls.Add(this.lblCutline4);
            this.panel1.Controls.Add(this.lblFactoryName);
            this.panel1.Controls.Add(this.txtFactoryName);
            this.panel1.Controls.Add(this.lblFactoryEnglishName);
            this.panel1.Controls.Add(this.txtFactoryEnglishName);
            this.panel1.Controls.Add(this.lblFactoryContact);
            this.panel1.Controls.Add(this.txtFactoryContact);
            this.panel1.Controls.Add(this.lblFactoryZip);
            this.panel1.Controls.Add(this.txtFactoryZip);
            this.panel1.Controls.Add(this.lblFactoryFax);
            this.panel1.Controls.Add(this.txtFactoryFax);
            this.panel1.Controls.Add(this.lblFactoryBidder);
            this.panel1.Controls.Add(this.txtFactoryBidder);
            this.panel1.Controls.Add(this.lbCutline2);
            this.panel1.Controls.Add(this.chxxNew);
            this.panel1.Controls.Add(this.chxxMerge);
            this.panel1.Controls.Add(this.lblFilename);
            this.panel1.Controls.Add(this.txtFileName);
            this.panel1.Controls.Add(this.lblFilePath);
            this.panel1.Controls.Add(this.txtFilePath);
            this.panel1.Controls.Add(this.btnBrowse);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // page 5 fields: section titles with a line, then label and box pairs in two columns
            // 
            this.SetSection(this.labelX1, this.lbCutline1, CommonTitle("信息"), 8);
            this.SetField(this.lblName, "名称", this.txtName, 0, 36);
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            this.SetField(this.lblQuotationTime, "报价日期", this.txtQuotationTime, 1, 36);
            this.SetSection(this.lblcustom, this.lblCutline3, "客户信息", 70);
            this.SetField(this.lblCustomName, "客户名称", this.txtCustomName, 0, 98);
            this.SetField(this.lblCustomContact, "联系人", this.txtCustomContact, 1, 98);
            this.SetField(this.lblCustomSellArea, "销售区域", this.txtCustomSellArea, 0, 126);
            this.SetField(this.lblCustomFax, "传真", this.txtCustomFax, 1, 126);
            this.SetSection(this.lblfactory, this.lblCutline4, "厂家信息", 160);
            this.SetField(this.lblFactoryName, "厂家名称", this.txtFactoryName, 0, 188);
            this.SetField(this.lblFactoryEnglishName, "英文简称", this.txtFactoryEnglishName, 1, 188);
            this.SetField(this.lblFactoryContact, "联系人", this.txtFactoryContact, 0, 216);
            this.SetField(this.lblFactoryZip, "邮编", this.txtFactoryZip, 1, 216);
            this.SetField(this.lblFactoryFax, "电话", this.txtFactoryFax, 0, 244);
            this.SetField(this.lblFactoryBidder, "投标人", this.txtFactoryBidder, 1, 244);
            // 
            // lbCutline2
            // 
            this.lbCutline2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCutline2.Location = new System.Drawing.Point(12, 282);
            this.lbCutline2.Name = "lbCutline2";
            this.lbCutline2.Size = new System.Drawing.Size(760, 2);
            // 
            // chxxNew
            // 
            this.chxxNew.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chxxNew.Checked = true;
            this.chxxNew.Location = new System.Drawing.Point(12, 292);
            this.chxxNew.Name = "chxxNew";
            this.chxxNew.Size = new System.Drawing.Size(120, 22);
            this.chxxNew.Text = "新建";
            this.chxxNew.CheckedChanged += new System.EventHandler(this.chxxNew_CheckedChanged);
            // 
            // chxxMerge
            // 
            this.chxxMerge.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chxxMerge.Location = new System.Drawing.Point(140, 292);
            this.chxxMerge.Name = "chxxMerge";
            this.chxxMerge.Size = new System.Drawing.Size(160, 22);
            this.chxxMerge.Text = "合并到当前文件";
            this.chxxMerge.CheckedChanged += new System.EventHandler(this.chxxMerge_CheckedChanged);
            this.SetField(this.lblFilename, "文件名", this.txtFileName, 0, 322);
            this.SetField(this.lblFilePath, "保存位置", this.txtFilePath, 1, 322);
            this.txtFilePath.Width = 240;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(740, 322);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // progressBarX1
            // 
            this.progressBarX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(823, 20);
            this.progressBarX1.Visible = false;
            // 
            // highlighter1
            // 
            this.highlighter1.ContainerControl = this;
            // 
            // backgroundWorker0
            // 
            this.backgroundWorker0.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker0_DoWork);
            this.backgroundWorker0.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker0_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);
            // 
            // TaskImport
            // 
            this.Controls.Add(this.wizard1);
            this.Controls.Add(this.contextMenuBar1);
            this.Name = "TaskImport";
            this.Size = new System.Drawing.Size(823, 582);
            this.wizard1.ResumeLayout(false);
            this.wizardPage2.ResumeLayout(false);
            this.wizardPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advTreeProject)).EndInit();
            this.wizardPage4.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advTreeBom)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
            this.wizardPage5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static string CommonTitle(string suffix)
        {
            return Velnera.Utils.CommonDefine.project_Title + suffix;
        }

        /// <summary>A section title with a line under it, at y.</summary>
        private void SetSection(DevComponents.DotNetBar.LabelX title, System.Windows.Forms.Label line, string text, int y)
        {
            title.Location = new System.Drawing.Point(12, y);
            title.Size = new System.Drawing.Size(100, 20);
            title.Text = text;
            line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            line.Location = new System.Drawing.Point(112, y + 10);
            line.Size = new System.Drawing.Size(660, 2);
        }

        /// <summary>A label and its box in the left (column 0) or right (column 1) half, at y.</summary>
        private void SetField(DevComponents.DotNetBar.LabelX label, string text, System.Windows.Forms.Control box, int column, int y)
        {
            int x = 12 + column * 390;
            label.Location = new System.Drawing.Point(x, y);
            label.Size = new System.Drawing.Size(80, 22);
            label.Text = text;
            box.Location = new System.Drawing.Point(x + 84, y);
            box.Size = new System.Drawing.Size(276, 22);
            this.highlighter1.SetHighlightOnFocus(box, true);
        }
    }
}
