namespace AdjustPriceControl
{
    partial class AdjustPriceUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn1 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn2 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn3 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.rootNode1 = new DevComponents.AdvTree.AdvTree();
            this.nameColumn = new DevComponents.AdvTree.ColumnHeader();
            this.costPriceColumn = new DevComponents.AdvTree.ColumnHeader();
            this.marketPriceColumn = new DevComponents.AdvTree.ColumnHeader();
            this.feeOldColumn = new DevComponents.AdvTree.ColumnHeader();
            this.feeNewColumn = new DevComponents.AdvTree.ColumnHeader();
            this.priceOldColumn = new DevComponents.AdvTree.ColumnHeader();
            this.priceNewColumn = new DevComponents.AdvTree.ColumnHeader();
            this.difColumn = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.superTabControl1 = new DevComponents.DotNetBar.SuperTabControl();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.doubleInputScale_D = new DevComponents.Editors.DoubleInput();
            this.knobControl1 = new DevComponents.Instrumentation.KnobControl();
            this.LabScale_D = new DevComponents.DotNetBar.LabelX();
            this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.doubleInputScale = new DevComponents.Editors.DoubleInput();
            this.doubleInputMax = new DevComponents.Editors.DoubleInput();
            this.doubleInputMin = new DevComponents.Editors.DoubleInput();
            this.BtnDelete = new DevComponents.DotNetBar.ButtonX();
            this.superGridControl1 = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.BtnSave = new DevComponents.DotNetBar.ButtonX();
            this.LabScale = new DevComponents.DotNetBar.LabelX();
            this.LabMax = new DevComponents.DotNetBar.LabelX();
            this.LabMin = new DevComponents.DotNetBar.LabelX();
            this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel3 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.superTabItem3 = new DevComponents.DotNetBar.SuperTabItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.BtnOk = new DevComponents.DotNetBar.ButtonX();
            this.rootNode2 = new DevComponents.AdvTree.Node();
            this.node1 = new DevComponents.AdvTree.Node();
            this.node2 = new DevComponents.AdvTree.Node();
            this.node3 = new DevComponents.AdvTree.Node();
            this.node4 = new DevComponents.AdvTree.Node();
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.rootNode1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.superTabControl1)).BeginInit();
            this.superTabControl1.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputScale_D)).BeginInit();
            this.superTabControlPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputMin)).BeginInit();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootNode1
            // 
            this.rootNode1.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.rootNode1.AllowDrop = true;
            this.rootNode1.BackColor = System.Drawing.SystemColors.Window;
            this.rootNode1.BackgroundStyle.Class = "TreeBorderKey";
            this.rootNode1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rootNode1.Columns.Add(this.nameColumn);
            this.rootNode1.Columns.Add(this.costPriceColumn);
            this.rootNode1.Columns.Add(this.marketPriceColumn);
            this.rootNode1.Columns.Add(this.feeOldColumn);
            this.rootNode1.Columns.Add(this.feeNewColumn);
            this.rootNode1.Columns.Add(this.priceOldColumn);
            this.rootNode1.Columns.Add(this.priceNewColumn);
            this.rootNode1.Columns.Add(this.difColumn);
            this.rootNode1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootNode1.DragDropEnabled = false;
            this.rootNode1.DragDropNodeCopyEnabled = false;
            this.rootNode1.Location = new System.Drawing.Point(0, 0);
            this.rootNode1.Name = "rootNode1";
            this.rootNode1.NodesConnector = this.nodeConnector1;
            this.rootNode1.NodeStyle = this.elementStyle1;
            this.rootNode1.PathSeparator = ";";
            this.rootNode1.Size = new System.Drawing.Size(742, 650);
            this.rootNode1.Styles.Add(this.elementStyle1);
            this.rootNode1.TabIndex = 0;
            this.rootNode1.Text = "advTree1";
            // 
            // nameColumn
            // 
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.Text = "工程名称";
            this.nameColumn.Width.Absolute = 150;
            // 
            // costPriceColumn
            // 
            this.costPriceColumn.ColumnName = "costPrice";
            this.costPriceColumn.Name = "costPriceColumn";
            this.costPriceColumn.Text = "成本总价";
            this.costPriceColumn.Width.Absolute = 80;
            this.costPriceColumn.Width.AutoSize = true;
            this.costPriceColumn.Width.AutoSizeMinHeader = true;
            // 
            // marketPriceColumn
            // 
            this.marketPriceColumn.ColumnName = "marketPrice";
            this.marketPriceColumn.Name = "marketPriceColumn";
            this.marketPriceColumn.Text = "原材料总计";
            this.marketPriceColumn.Width.Absolute = 80;
            this.marketPriceColumn.Width.AutoSize = true;
            this.marketPriceColumn.Width.AutoSizeMinHeader = true;
            // 
            // feeOldColumn
            // 
            this.feeOldColumn.ColumnName = "feeOld";
            this.feeOldColumn.Name = "feeOldColumn";
            this.feeOldColumn.Text = "成套费";
            this.feeOldColumn.Width.Absolute = 80;
            this.feeOldColumn.Width.AutoSize = true;
            this.feeOldColumn.Width.AutoSizeMinHeader = true;
            // 
            // feeNewColumn
            // 
            this.feeNewColumn.ColumnName = "feeNew";
            this.feeNewColumn.DataFieldName = "feeNew";
            this.feeNewColumn.Name = "feeNewColumn";
            this.feeNewColumn.Text = "调价后成套费";
            this.feeNewColumn.Width.Absolute = 120;
            this.feeNewColumn.Width.AutoSize = true;
            this.feeNewColumn.Width.AutoSizeMinHeader = true;
            // 
            // priceOldColumn
            // 
            this.priceOldColumn.ColumnName = "priceOld";
            this.priceOldColumn.Name = "priceOldColumn";
            this.priceOldColumn.Text = "原工程总价";
            this.priceOldColumn.Width.Absolute = 150;
            this.priceOldColumn.Width.AutoSize = true;
            this.priceOldColumn.Width.AutoSizeMinHeader = true;
            // 
            // priceNewColumn
            // 
            this.priceNewColumn.ColumnName = "priceNew";
            this.priceNewColumn.Name = "priceNewColumn";
            this.priceNewColumn.Text = "调价后工程总价";
            this.priceNewColumn.Width.Absolute = 150;
            this.priceNewColumn.Width.AutoSize = true;
            this.priceNewColumn.Width.AutoSizeMinHeader = true;
            // 
            // difColumn
            // 
            this.difColumn.ColumnName = "dif";
            this.difColumn.Name = "difColumn";
            this.difColumn.Text = "差额";
            this.difColumn.Width.Absolute = 150;
            this.difColumn.Width.AutoSize = true;
            this.difColumn.Width.AutoSizeMinHeader = true;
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
            // superTabControl1
            // 
            this.superTabControl1.BackColor = System.Drawing.Color.White;
            this.superTabControl1.ControlBox.CloseBox.Name = "";
            this.superTabControl1.ControlBox.MenuBox.Name = "";
            this.superTabControl1.ControlBox.Name = "";
            this.superTabControl1.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabControl1.ControlBox.MenuBox,
            this.superTabControl1.ControlBox.CloseBox});
            this.superTabControl1.ControlBox.Visible = false;
            this.superTabControl1.Controls.Add(this.superTabControlPanel2);
            this.superTabControl1.Controls.Add(this.superTabControlPanel1);
            this.superTabControl1.Controls.Add(this.superTabControlPanel3);
            this.superTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControl1.ForeColor = System.Drawing.Color.Black;
            this.superTabControl1.Location = new System.Drawing.Point(0, 0);
            this.superTabControl1.Name = "superTabControl1";
            this.superTabControl1.ReorderTabsEnabled = false;
            this.superTabControl1.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.superTabControl1.SelectedTabIndex = 1;
            this.superTabControl1.Size = new System.Drawing.Size(285, 650);
            this.superTabControl1.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.superTabControl1.TabIndex = 39;
            this.superTabControl1.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem1,
            this.superTabItem2,
            this.superTabItem3});
            this.superTabControl1.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.VisualStudio2008Dock;
            this.superTabControl1.Text = "superTabControl1";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Controls.Add(this.pictureBox1);
            this.superTabControlPanel1.Controls.Add(this.doubleInputScale_D);
            this.superTabControlPanel1.Controls.Add(this.knobControl1);
            this.superTabControlPanel1.Controls.Add(this.LabScale_D);
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(285, 624);
            this.superTabControlPanel1.TabIndex = 1;
            this.superTabControlPanel1.TabItem = this.superTabItem1;
            this.superTabControlPanel1.Click += new System.EventHandler(this.superTabControlPanel1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::AdjustPriceControl.Properties.Resources.excel_96;
            this.pictureBox1.InitialImage = global::AdjustPriceControl.Properties.Resources.excel_96;
            this.pictureBox1.Location = new System.Drawing.Point(106, 138);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(79, 62);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // doubleInputScale_D
            // 
            this.doubleInputScale_D.AllowEmptyState = false;
            this.doubleInputScale_D.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInputScale_D.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInputScale_D.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInputScale_D.DisplayFormat = "0.000";
            this.doubleInputScale_D.Increment = 0.01D;
            this.doubleInputScale_D.Location = new System.Drawing.Point(77, 5);
            this.doubleInputScale_D.Name = "doubleInputScale_D";
            this.doubleInputScale_D.ShowUpDown = true;
            this.doubleInputScale_D.Size = new System.Drawing.Size(87, 21);
            this.doubleInputScale_D.TabIndex = 30;
            // 
            // knobControl1
            // 
            this.knobControl1.BackColor = System.Drawing.Color.Transparent;
            this.knobControl1.FocusCuesEnabled = false;
            this.knobControl1.KnobStyle = DevComponents.Instrumentation.eKnobStyle.Style2;
            this.knobControl1.Location = new System.Drawing.Point(6, 32);
            this.knobControl1.MajorTickAmount = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.knobControl1.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.knobControl1.MinorTickAmount = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.knobControl1.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.knobControl1.Name = "knobControl1";
            this.knobControl1.Size = new System.Drawing.Size(276, 305);
            this.knobControl1.TabIndex = 26;
            this.knobControl1.Text = "knobControl1";
            this.knobControl1.ValueChanged += new System.EventHandler<DevComponents.Instrumentation.ValueChangedEventArgs>(this.knobControl1_ValueChanged);
            this.knobControl1.Click += new System.EventHandler(this.knobControl1_Click);
            // 
            // LabScale_D
            // 
            this.LabScale_D.BackColor = System.Drawing.Color.Transparent;
            this.LabScale_D.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabScale_D.Location = new System.Drawing.Point(6, 3);
            this.LabScale_D.Name = "LabScale_D";
            this.LabScale_D.Size = new System.Drawing.Size(65, 23);
            this.LabScale_D.TabIndex = 24;
            this.LabScale_D.Text = "系数值：";
            // 
            // superTabItem1
            // 
            this.superTabItem1.AttachedControl = this.superTabControlPanel1;
            this.superTabItem1.GlobalItem = false;
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Text = "单一系数法";
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.Controls.Add(this.doubleInputScale);
            this.superTabControlPanel2.Controls.Add(this.doubleInputMax);
            this.superTabControlPanel2.Controls.Add(this.doubleInputMin);
            this.superTabControlPanel2.Controls.Add(this.BtnDelete);
            this.superTabControlPanel2.Controls.Add(this.superGridControl1);
            this.superTabControlPanel2.Controls.Add(this.BtnSave);
            this.superTabControlPanel2.Controls.Add(this.LabScale);
            this.superTabControlPanel2.Controls.Add(this.LabMax);
            this.superTabControlPanel2.Controls.Add(this.LabMin);
            this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.Size = new System.Drawing.Size(285, 624);
            this.superTabControlPanel2.TabIndex = 0;
            this.superTabControlPanel2.TabItem = this.superTabItem2;
            this.superTabControlPanel2.Click += new System.EventHandler(this.superTabControlPanel2_Click);
            // 
            // doubleInputScale
            // 
            this.doubleInputScale.AllowEmptyState = false;
            this.doubleInputScale.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInputScale.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInputScale.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInputScale.DisplayFormat = "0.000";
            this.doubleInputScale.Increment = 0.01D;
            this.doubleInputScale.Location = new System.Drawing.Point(75, 302);
            this.doubleInputScale.Name = "doubleInputScale";
            this.doubleInputScale.ShowUpDown = true;
            this.doubleInputScale.Size = new System.Drawing.Size(129, 21);
            this.doubleInputScale.TabIndex = 26;
            // 
            // doubleInputMax
            // 
            this.doubleInputMax.AllowEmptyState = false;
            this.doubleInputMax.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInputMax.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInputMax.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInputMax.DisplayFormat = "0";
            this.doubleInputMax.Increment = 1000D;
            this.doubleInputMax.Location = new System.Drawing.Point(75, 266);
            this.doubleInputMax.MinValue = 0D;
            this.doubleInputMax.Name = "doubleInputMax";
            this.doubleInputMax.ShowUpDown = true;
            this.doubleInputMax.Size = new System.Drawing.Size(129, 21);
            this.doubleInputMax.TabIndex = 25;
            // 
            // doubleInputMin
            // 
            this.doubleInputMin.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInputMin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInputMin.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInputMin.DisplayFormat = "0";
            this.doubleInputMin.Enabled = false;
            this.doubleInputMin.Increment = 1000D;
            this.doubleInputMin.Location = new System.Drawing.Point(75, 230);
            this.doubleInputMin.MinValue = 0D;
            this.doubleInputMin.Name = "doubleInputMin";
            this.doubleInputMin.Size = new System.Drawing.Size(129, 21);
            this.doubleInputMin.TabIndex = 24;
            // 
            // BtnDelete
            // 
            this.BtnDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDelete.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnDelete.Enabled = false;
            this.BtnDelete.Location = new System.Drawing.Point(207, 203);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(72, 23);
            this.BtnDelete.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDelete.TabIndex = 22;
            this.BtnDelete.Text = "删除";
            this.BtnDelete.Click += new System.EventHandler(this.DeleteFee_Click);
            // 
            // superGridControl1
            // 
            this.superGridControl1.BackColor = System.Drawing.Color.White;
            this.superGridControl1.FilterExprColors.SysFunction = System.Drawing.Color.DarkRed;
            this.superGridControl1.ForeColor = System.Drawing.Color.Black;
            this.superGridControl1.Location = new System.Drawing.Point(3, 3);
            this.superGridControl1.Name = "superGridControl1";
            this.superGridControl1.PrimaryGrid.ColumnHeader.SortImageAlignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            gridColumn1.AllowEdit = false;
            gridColumn1.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleLeft;
            gridColumn1.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn1.HeaderText = "大于等于";
            gridColumn1.Name = "MinValue";
            gridColumn1.SortIndicator = DevComponents.DotNetBar.SuperGrid.SortIndicator.None;
            gridColumn1.Width = 80;
            gridColumn2.AllowEdit = false;
            gridColumn2.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleLeft;
            gridColumn2.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn2.HeaderText = "小于";
            gridColumn2.Name = "MaxValue";
            gridColumn2.SortIndicator = DevComponents.DotNetBar.SuperGrid.SortIndicator.None;
            gridColumn2.Width = 60;
            gridColumn3.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleLeft;
            gridColumn3.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn3.HeaderText = "系数值";
            gridColumn3.Name = "ScaleValue";
            gridColumn3.SortIndicator = DevComponents.DotNetBar.SuperGrid.SortIndicator.None;
            gridColumn3.Width = 60;
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn1);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn2);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn3);
            this.superGridControl1.PrimaryGrid.DefaultVisualStyles.CellStyles.ReadOnly.TextColor = System.Drawing.Color.Black;
            this.superGridControl1.PrimaryGrid.FocusCuesEnabled = false;
            this.superGridControl1.PrimaryGrid.InitialActiveRow = DevComponents.DotNetBar.SuperGrid.RelativeRow.None;
            this.superGridControl1.PrimaryGrid.InitialSelection = DevComponents.DotNetBar.SuperGrid.RelativeSelection.None;
            this.superGridControl1.PrimaryGrid.MultiSelect = false;
            this.superGridControl1.PrimaryGrid.ReadOnly = true;
            this.superGridControl1.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this.superGridControl1.PrimaryGrid.ShowRowHeaders = false;
            this.superGridControl1.PrimaryGrid.ShowTreeButtons = true;
            this.superGridControl1.PrimaryGrid.Title.RowHeaderVisibility = DevComponents.DotNetBar.SuperGrid.RowHeaderVisibility.Never;
            this.superGridControl1.PrimaryGrid.Title.Visible = false;
            this.superGridControl1.Size = new System.Drawing.Size(201, 223);
            this.superGridControl1.TabIndex = 21;
            this.superGridControl1.Text = "superGridControl1";
            this.superGridControl1.SelectionChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridEventArgs>(this.superGridControl1_SelectionChanged);
            // 
            // BtnSave
            // 
            this.BtnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnSave.Location = new System.Drawing.Point(207, 302);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(72, 23);
            this.BtnSave.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnSave.TabIndex = 23;
            this.BtnSave.Text = "添加";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // LabScale
            // 
            this.LabScale.BackColor = System.Drawing.Color.Transparent;
            this.LabScale.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabScale.Location = new System.Drawing.Point(3, 301);
            this.LabScale.Name = "LabScale";
            this.LabScale.Size = new System.Drawing.Size(65, 23);
            this.LabScale.TabIndex = 5;
            this.LabScale.Text = "系数值：";
            // 
            // LabMax
            // 
            this.LabMax.BackColor = System.Drawing.Color.Transparent;
            this.LabMax.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabMax.Location = new System.Drawing.Point(3, 265);
            this.LabMax.Name = "LabMax";
            this.LabMax.Size = new System.Drawing.Size(47, 23);
            this.LabMax.TabIndex = 4;
            this.LabMax.Text = "小于：";
            // 
            // LabMin
            // 
            this.LabMin.BackColor = System.Drawing.Color.Transparent;
            this.LabMin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabMin.Location = new System.Drawing.Point(3, 229);
            this.LabMin.Name = "LabMin";
            this.LabMin.Size = new System.Drawing.Size(71, 23);
            this.LabMin.TabIndex = 3;
            this.LabMin.Text = "大于等于：";
            // 
            // superTabItem2
            // 
            this.superTabItem2.AttachedControl = this.superTabControlPanel2;
            this.superTabItem2.GlobalItem = false;
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "分段系数法";
            // 
            // superTabControlPanel3
            // 
            this.superTabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel3.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel3.Name = "superTabControlPanel3";
            this.superTabControlPanel3.Size = new System.Drawing.Size(285, 650);
            this.superTabControlPanel3.TabIndex = 0;
            this.superTabControlPanel3.TabItem = this.superTabItem3;
            // 
            // superTabItem3
            // 
            this.superTabItem3.AttachedControl = this.superTabControlPanel3;
            this.superTabItem3.GlobalItem = false;
            this.superTabItem3.Name = "superTabItem3";
            this.superTabItem3.Text = "公式法";
            this.superTabItem3.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.BtnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 650);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1031, 37);
            this.panel1.TabIndex = 40;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(950, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnOk.Location = new System.Drawing.Point(869, 6);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnOk.TabIndex = 24;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // rootNode2
            // 
            this.rootNode2.DataKeyString = "root";
            this.rootNode2.Expanded = true;
            this.rootNode2.Name = "rootNode2";
            this.rootNode2.Text = "node2";
            this.rootNode2.Visible = false;
            // 
            // node1
            // 
            this.node1.DataKeyString = "root";
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node2";
            this.node1.Visible = false;
            // 
            // node2
            // 
            this.node2.DataKeyString = "root";
            this.node2.Expanded = true;
            this.node2.Name = "node2";
            this.node2.Text = "node2";
            this.node2.Visible = false;
            // 
            // node3
            // 
            this.node3.DataKeyString = "root";
            this.node3.Expanded = true;
            this.node3.Name = "node3";
            this.node3.Text = "node2";
            this.node3.Visible = false;
            // 
            // node4
            // 
            this.node4.DataKeyString = "root";
            this.node4.Expanded = true;
            this.node4.Name = "node4";
            this.node4.Text = "node2";
            this.node4.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.rootNode1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.superTabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1031, 650);
            this.splitContainer1.SplitterDistance = 742;
            this.splitContainer1.TabIndex = 2;
            // 
            // AdjustPriceUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "AdjustPriceUserControl";
            this.Size = new System.Drawing.Size(1031, 687);
            ((System.ComponentModel.ISupportInitialize)(this.rootNode1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.superTabControl1)).EndInit();
            this.superTabControl1.ResumeLayout(false);
            this.superTabControlPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputScale_D)).EndInit();
            this.superTabControlPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInputMin)).EndInit();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.AdvTree.ColumnHeader nameColumn;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.LabelX LabScale;
        private DevComponents.DotNetBar.LabelX LabMax;
        private DevComponents.DotNetBar.LabelX LabMin;
        private DevComponents.DotNetBar.ButtonX BtnOk;
        private DevComponents.DotNetBar.ButtonX BtnSave;
        private DevComponents.DotNetBar.ButtonX BtnDelete;
        private DevComponents.DotNetBar.SuperGrid.SuperGridControl superGridControl1;
        public DevComponents.AdvTree.Node rootNode2;
        public DevComponents.AdvTree.Node node1;
        public DevComponents.AdvTree.Node node2;
        public DevComponents.AdvTree.Node node3;
        public DevComponents.AdvTree.Node node4;
        private DevComponents.DotNetBar.LabelX LabScale_D;
        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel3;
        private DevComponents.DotNetBar.SuperTabItem superTabItem3;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.Instrumentation.KnobControl knobControl1;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.Editors.DoubleInput doubleInputScale_D;
        private DevComponents.Editors.DoubleInput doubleInputScale;
        private DevComponents.Editors.DoubleInput doubleInputMax;
        private DevComponents.Editors.DoubleInput doubleInputMin;
        private System.Windows.Forms.PictureBox pictureBox1;
        public DevComponents.AdvTree.AdvTree rootNode1;
        public DevComponents.AdvTree.ColumnHeader costPriceColumn;
        public DevComponents.AdvTree.ColumnHeader marketPriceColumn;
        public DevComponents.AdvTree.ColumnHeader feeOldColumn;
        public DevComponents.AdvTree.ColumnHeader priceNewColumn;
        public DevComponents.AdvTree.ColumnHeader feeNewColumn;
        public DevComponents.AdvTree.ColumnHeader difColumn;
        public DevComponents.AdvTree.ColumnHeader priceOldColumn;
    }
}
