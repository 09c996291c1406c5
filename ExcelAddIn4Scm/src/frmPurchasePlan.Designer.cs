using System.Windows.Forms;
namespace ExcelAddIn4Scm
{
    partial class frmPurchasePlan
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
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
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.comboBoxCommis = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboBoxScope = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.dtiStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.dtiEnd = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.tbName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.comboBoxExQuickSelect = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.superGridControl1 = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.lbPageTotalInfo = new DevComponents.DotNetBar.LabelItem();
            this.cbPageSize = new DevComponents.DotNetBar.ComboBoxItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.btnFirst = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrevious = new DevComponents.DotNetBar.ButtonItem();
            this.lbPageIndexInfo = new DevComponents.DotNetBar.LabelItem();
            this.btnNext = new DevComponents.DotNetBar.ButtonItem();
            this.btnLast = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.circularProgress1 = new DevComponents.DotNetBar.Controls.CircularProgress();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker4 = new System.ComponentModel.BackgroundWorker();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtiStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtiEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.comboBoxCommis);
            this.panelEx1.Controls.Add(this.comboBoxScope);
            this.panelEx1.Controls.Add(this.labelX2);
            this.panelEx1.Controls.Add(this.dtiStart);
            this.panelEx1.Controls.Add(this.labelX3);
            this.panelEx1.Controls.Add(this.dtiEnd);
            this.panelEx1.Controls.Add(this.tbName);
            this.panelEx1.Controls.Add(this.labelX4);
            this.panelEx1.Controls.Add(this.comboBoxExQuickSelect);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(10, 10);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Padding = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.panelEx1.Size = new System.Drawing.Size(813, 23);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 9;
            // 
            // comboBoxCommis
            // 
            this.comboBoxCommis.DisplayMember = "Text";
            this.comboBoxCommis.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxCommis.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCommis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCommis.FormattingEnabled = true;
            this.comboBoxCommis.ItemHeight = 15;
            this.comboBoxCommis.Location = new System.Drawing.Point(299, 1);
            this.comboBoxCommis.Name = "comboBoxCommis";
            this.comboBoxCommis.Size = new System.Drawing.Size(79, 21);
            this.comboBoxCommis.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBoxCommis.TabIndex = 14;
            // 
            // comboBoxScope
            // 
            this.comboBoxScope.DisplayMember = "Text";
            this.comboBoxScope.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxScope.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxScope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScope.FormattingEnabled = true;
            this.comboBoxScope.ItemHeight = 15;
            this.comboBoxScope.Location = new System.Drawing.Point(235, 1);
            this.comboBoxScope.Name = "comboBoxScope";
            this.comboBoxScope.Size = new System.Drawing.Size(64, 21);
            this.comboBoxScope.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBoxScope.TabIndex = 11;
            // 
            // labelX2
            // 
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelX2.Location = new System.Drawing.Point(393, 1);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(72, 21);
            this.labelX2.TabIndex = 9;
            this.labelX2.Text = "提交时间 从";
            // 
            // dtiStart
            // 
            // 
            // 
            // 
            this.dtiStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dtiStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dtiStart.ButtonDropDown.Visible = true;
            this.dtiStart.Dock = System.Windows.Forms.DockStyle.Right;
            this.dtiStart.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.dtiStart.IsPopupCalendarOpen = false;
            this.dtiStart.Location = new System.Drawing.Point(465, 1);
            // 
            // 
            // 
            this.dtiStart.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.dtiStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiStart.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            // 
            // 
            // 
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dtiStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiStart.MonthCalendar.DisplayMonth = new System.DateTime(2012, 11, 1, 0, 0, 0, 0);
            this.dtiStart.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.dtiStart.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.dtiStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dtiStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dtiStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dtiStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiStart.MonthCalendar.TodayButtonVisible = true;
            this.dtiStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.dtiStart.MonthCalendar.MonthChanged += new System.EventHandler(this.MonthCalendar_MonthChanged);
            this.dtiStart.Name = "dtiStart";
            this.dtiStart.Size = new System.Drawing.Size(119, 21);
            this.dtiStart.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dtiStart.TabIndex = 8;
            // 
            // labelX3
            // 
            // 
            // 
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelX3.Location = new System.Drawing.Point(584, 1);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(17, 21);
            this.labelX3.TabIndex = 5;
            this.labelX3.Text = "到";
            // 
            // dtiEnd
            // 
            // 
            // 
            // 
            this.dtiEnd.BackgroundStyle.Class = "DateTimeInputBackground";
            this.dtiEnd.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiEnd.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.dtiEnd.ButtonDropDown.Visible = true;
            this.dtiEnd.Dock = System.Windows.Forms.DockStyle.Right;
            this.dtiEnd.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.dtiEnd.IsPopupCalendarOpen = false;
            this.dtiEnd.Location = new System.Drawing.Point(601, 1);
            // 
            // 
            // 
            this.dtiEnd.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.dtiEnd.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiEnd.MonthCalendar.CalendarDimensions = new System.Drawing.Size(1, 1);
            // 
            // 
            // 
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.dtiEnd.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiEnd.MonthCalendar.DisplayMonth = new System.DateTime(2012, 11, 1, 0, 0, 0, 0);
            this.dtiEnd.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.dtiEnd.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            // 
            // 
            // 
            this.dtiEnd.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.dtiEnd.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.dtiEnd.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.dtiEnd.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtiEnd.MonthCalendar.TodayButtonVisible = true;
            this.dtiEnd.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.dtiEnd.MonthCalendar.MonthChanged += new System.EventHandler(this.MonthCalendar_MonthChanged);
            this.dtiEnd.Name = "dtiEnd";
            this.dtiEnd.Size = new System.Drawing.Size(119, 21);
            this.dtiEnd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.dtiEnd.TabIndex = 3;
            // 
            // tbName
            // 
            // 
            // 
            // 
            this.tbName.Border.Class = "TextBoxBorder";
            this.tbName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbName.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbName.ForeColor = System.Drawing.Color.Black;
            this.tbName.Location = new System.Drawing.Point(53, 1);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(182, 21);
            this.tbName.TabIndex = 1;
            this.tbName.WatermarkText = "请输入名称(或拼音)、合同编号";
            this.tbName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbName_KeyDown);
            // 
            // labelX4
            // 
            // 
            // 
            // 
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelX4.Location = new System.Drawing.Point(3, 1);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(50, 21);
            this.labelX4.TabIndex = 0;
            this.labelX4.Text = "关键字";
            // 
            // comboBoxExQuickSelect
            // 
            this.comboBoxExQuickSelect.DisplayMember = "Text";
            this.comboBoxExQuickSelect.Dock = System.Windows.Forms.DockStyle.Right;
            this.comboBoxExQuickSelect.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxExQuickSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExQuickSelect.FormattingEnabled = true;
            this.comboBoxExQuickSelect.ItemHeight = 15;
            this.comboBoxExQuickSelect.Location = new System.Drawing.Point(720, 1);
            this.comboBoxExQuickSelect.Name = "comboBoxExQuickSelect";
            this.comboBoxExQuickSelect.Size = new System.Drawing.Size(90, 21);
            this.comboBoxExQuickSelect.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBoxExQuickSelect.TabIndex = 12;
            // 
            // superGridControl1
            // 
            this.superGridControl1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.superGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superGridControl1.FilterExprColors.SysFunction = System.Drawing.Color.DarkRed;
            this.superGridControl1.Location = new System.Drawing.Point(10, 33);
            this.superGridControl1.Name = "superGridControl1";
            // 
            // 
            // 
            this.superGridControl1.PrimaryGrid.CheckBoxes = true;
            this.superGridControl1.PrimaryGrid.ColumnDragBehavior = DevComponents.DotNetBar.SuperGrid.ColumnDragBehavior.CopyColumns;
            this.superGridControl1.PrimaryGrid.ColumnHeader.SortImageAlignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            // 
            // 
            // 
            gridColumn1.AllowEdit = false;
            gridColumn1.HeaderText = "序号";
            gridColumn1.MinimumWidth = 75;
            gridColumn1.Name = "";
            gridColumn1.Width = 75;
            // 
            // 
            // 
            gridColumn2.AllowEdit = false;
            gridColumn2.HeaderText = "工程名称";
            gridColumn2.Name = "";
            gridColumn2.Width = 280;
            // 
            // 
            // 
            gridColumn3.AllowEdit = false;
            gridColumn3.HeaderText = "合同编号";
            gridColumn3.Name = "";
            // 
            // 
            // 
            gridColumn4.AllowEdit = false;
            // 
            // 
            // 
            gridColumn4.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            gridColumn4.HeaderText = "提交人";
            gridColumn4.Name = "";
            // 
            // 
            // 
            gridColumn5.AllowEdit = false;
            // 
            // 
            // 
            gridColumn5.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            gridColumn5.HeaderText = "提交时间";
            gridColumn5.Name = "";
            gridColumn5.SortIndicator = DevComponents.DotNetBar.SuperGrid.SortIndicator.Descending;
            gridColumn5.Width = 150;
            // 
            // 
            // 
            gridColumn6.HeaderText = "接受人";
            gridColumn6.Name = "F_Commis";
            // 
            // 
            // 
            gridColumn7.HeaderText = "最迟办理时间";
            gridColumn7.Name = "F_Commis_DateTime";
            // 
            // 
            // 
            gridColumn8.AllowEdit = false;
            gridColumn8.HeaderText = "备注";
            gridColumn8.Name = "";
            // 
            // 
            // 
            gridColumn9.AllowEdit = false;
            gridColumn9.HeaderText = "ID";
            gridColumn9.Name = "F_Purchase_Plan_ID";
            gridColumn9.Visible = false;
            // 
            // 
            // 
            gridColumn10.Name = "F_Project_ID";
            gridColumn10.Visible = false;
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn1);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn2);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn3);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn4);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn5);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn6);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn7);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn8);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn9);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn10);
            this.superGridControl1.PrimaryGrid.FocusCuesEnabled = false;
            // 
            // 
            // 
            this.superGridControl1.PrimaryGrid.Header.Text = "<b> 载入中...</b>";
            this.superGridControl1.PrimaryGrid.Header.Visible = false;
            this.superGridControl1.PrimaryGrid.InitialSelection = DevComponents.DotNetBar.SuperGrid.RelativeSelection.Cell;
            this.superGridControl1.PrimaryGrid.MultiSelect = false;
            this.superGridControl1.PrimaryGrid.RowWhitespaceClickBehavior = DevComponents.DotNetBar.SuperGrid.RowWhitespaceClickBehavior.Default;
            this.superGridControl1.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this.superGridControl1.PrimaryGrid.ShowRowHeaders = false;
            this.superGridControl1.PrimaryGrid.ShowTreeButtons = true;
            this.superGridControl1.PrimaryGrid.ShowTreeLines = true;
            this.superGridControl1.PrimaryGrid.Title.RowHeaderVisibility = DevComponents.DotNetBar.SuperGrid.RowHeaderVisibility.EmptySpace;
            this.superGridControl1.PrimaryGrid.WhitespaceClickBehavior = DevComponents.DotNetBar.SuperGrid.WhitespaceClickBehavior.Mark;
            this.superGridControl1.Size = new System.Drawing.Size(813, 435);
            this.superGridControl1.TabIndex = 11;
            this.superGridControl1.Text = "superGridControl1";
            this.superGridControl1.CellMouseUp += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellMouseEventArgs>(this.superGridControl1_CellMouseUp);
            this.superGridControl1.ColumnHeaderClick += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridColumnHeaderClickEventArgs>(this.superGridControl1_ColumnHeaderClick);
            this.superGridControl1.AfterExpand += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridAfterExpandEventArgs>(this.superGridControl1_AfterExpand);
            this.superGridControl1.SelectionChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridEventArgs>(this.superGridControl1_SelectionChanged);
            this.superGridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.superGridControl1_KeyDown);
            this.superGridControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.superGridControl1_KeyUp);
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.Font = new System.Drawing.Font("宋体", 9F);
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lbPageTotalInfo,
            this.cbPageSize,
            this.labelItem1,
            this.btnFirst,
            this.btnPrevious,
            this.lbPageIndexInfo,
            this.btnNext,
            this.btnLast});
            this.bar1.Location = new System.Drawing.Point(10, 468);
            this.bar1.Name = "bar1";
            this.bar1.SingleLineColor = System.Drawing.Color.Transparent;
            this.bar1.Size = new System.Drawing.Size(813, 25);
            this.bar1.Stretch = true;
            this.bar1.TabIndex = 12;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // lbPageTotalInfo
            // 
            this.lbPageTotalInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbPageTotalInfo.Name = "lbPageTotalInfo";
            this.lbPageTotalInfo.Text = "共{0}条数据，每页";
            // 
            // cbPageSize
            // 
            this.cbPageSize.ComboWidth = 50;
            this.cbPageSize.DropDownHeight = 106;
            this.cbPageSize.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.cbPageSize.Name = "cbPageSize";
            this.cbPageSize.Text = "10";
            // 
            // labelItem1
            // 
            this.labelItem1.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "条";
            // 
            // btnFirst
            // 
            this.btnFirst.Image = global::ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMoveFirstItem_16;
            this.btnFirst.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Text = "buttonItem1";
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Image = global::ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMovePreviousItem_16;
            this.btnPrevious.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Text = "buttonItem2";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // lbPageIndexInfo
            // 
            this.lbPageIndexInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbPageIndexInfo.Name = "lbPageIndexInfo";
            this.lbPageIndexInfo.Text = "第0页/共0页";
            // 
            // btnNext
            // 
            this.btnNext.Image = global::ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMoveNextItem_16;
            this.btnNext.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = "buttonItem3";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Image = global::ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMoveLastItem_16;
            this.btnLast.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnLast.Name = "btnLast";
            this.btnLast.Text = "buttonItem4";
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.circularProgress1);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(10, 493);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(813, 29);
            this.panel1.TabIndex = 13;
            // 
            // circularProgress1
            // 
            this.circularProgress1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // 
            // 
            this.circularProgress1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.circularProgress1.FocusCuesEnabled = false;
            this.circularProgress1.Location = new System.Drawing.Point(3, 6);
            this.circularProgress1.Name = "circularProgress1";
            this.circularProgress1.Size = new System.Drawing.Size(26, 23);
            this.circularProgress1.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.circularProgress1.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnOK.Location = new System.Drawing.Point(654, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(735, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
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
            // backgroundWorker4
            // 
            this.backgroundWorker4.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker4_DoWork);
            this.backgroundWorker4.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker4_RunWorkerCompleted);
            // 
            // frmPurchasePlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(833, 532);
            this.Controls.Add(this.superGridControl1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.panel1);
            this.Name = "frmPurchasePlan";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导入物料需求单";
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtiStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtiEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxScope;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dtiStart;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dtiEnd;
        private DevComponents.DotNetBar.Controls.TextBoxX tbName;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxExQuickSelect;
        private DevComponents.DotNetBar.SuperGrid.SuperGridControl superGridControl1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.LabelItem lbPageTotalInfo;
        private DevComponents.DotNetBar.ComboBoxItem cbPageSize;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ButtonItem btnFirst;
        private DevComponents.DotNetBar.ButtonItem btnPrevious;
        private DevComponents.DotNetBar.LabelItem lbPageIndexInfo;
        private DevComponents.DotNetBar.ButtonItem btnNext;
        private DevComponents.DotNetBar.ButtonItem btnLast;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.CircularProgress circularProgress1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.ComponentModel.BackgroundWorker backgroundWorker4;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxCommis;
    }
}
