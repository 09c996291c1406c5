namespace ExcelAddIn4Scm.Components.OtherUserControl
{
    partial class MySuperGridControl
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
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn4 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn5 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn6 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn7 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn8 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn9 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn10 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn11 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumn12 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.formulaTextBox1 = new FarPoint.Win.Spread.FormulaTextBox();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
            this.bProductPopup = new DevComponents.DotNetBar.ButtonItem();
            this.bProductNew = new DevComponents.DotNetBar.ButtonItem();
            this.btnProduct = new DevComponents.DotNetBar.ButtonItem();
            this.btnBus = new DevComponents.DotNetBar.ButtonItem();
            this.btnBusCu = new DevComponents.DotNetBar.ButtonItem();
            this.btnBusAl = new DevComponents.DotNetBar.ButtonItem();
            this.btnAccessoriesProduct = new DevComponents.DotNetBar.ButtonItem();
            this.btnCabinet = new DevComponents.DotNetBar.ButtonItem();
            this.btnDrawer = new DevComponents.DotNetBar.ButtonItem();
            this.bProductCut = new DevComponents.DotNetBar.ButtonItem();
            this.bProductCopy = new DevComponents.DotNetBar.ButtonItem();
            this.bProductPraste = new DevComponents.DotNetBar.ButtonItem();
            this.bProductDelete = new DevComponents.DotNetBar.ButtonItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonItemSubmit = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemImport = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItemExport = new DevComponents.DotNetBar.ButtonItem();
            this.textBoxItemQuery = new DevComponents.DotNetBar.TextBoxItem();
            this.superGridControl1 = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.bar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // formulaTextBox1
            // 
            this.formulaTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.formulaTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.formulaTextBox1.Location = new System.Drawing.Point(608, 1);
            this.formulaTextBox1.Multiline = false;
            this.formulaTextBox1.Name = "formulaTextBox1";
            this.formulaTextBox1.Size = new System.Drawing.Size(0, 21);
            this.formulaTextBox1.TabIndex = 0;
            this.formulaTextBox1.Visible = false;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.formulaTextBox1);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Location = new System.Drawing.Point(20, 79);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(550, 261);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 5;
            this.panelEx1.Text = "panelEx1";
            this.panelEx1.Visible = false;
            // 
            // contextMenuBar1
            // 
            this.contextMenuBar1.AntiAlias = true;
            this.contextMenuBar1.Font = new System.Drawing.Font("宋体", 9.75F);
            this.contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bProductPopup});
            this.contextMenuBar1.Location = new System.Drawing.Point(277, 219);
            this.contextMenuBar1.Name = "contextMenuBar1";
            this.contextMenuBar1.Size = new System.Drawing.Size(122, 25);
            this.contextMenuBar1.Stretch = true;
            this.contextMenuBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar1.TabIndex = 6;
            this.contextMenuBar1.TabStop = false;
            this.contextMenuBar1.Text = "contextMenuBar1";
            // 
            // bProductPopup
            // 
            this.bProductPopup.AutoExpandOnClick = true;
            this.bProductPopup.Name = "bProductPopup";
            this.bProductPopup.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bProductNew,
            this.bProductCut,
            this.bProductCopy,
            this.bProductPraste,
            this.bProductDelete});
            this.bProductPopup.Text = "bProductPopup";
            // 
            // bProductNew
            // 
            this.bProductNew.Image = global::ExcelAddIn4Scm.Properties.Resources._new;
            this.bProductNew.Name = "bProductNew";
            this.bProductNew.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnProduct,
            this.btnBus,
            this.btnAccessoriesProduct,
            this.btnCabinet,
            this.btnDrawer});
            this.bProductNew.Text = "插入";
            // 
            // btnProduct
            // 
            this.btnProduct.Name = "btnProduct";
            this.btnProduct.Text = "元件";
            this.btnProduct.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnBus
            // 
            this.btnBus.Name = "btnBus";
            this.btnBus.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnBusCu,
            this.btnBusAl});
            this.btnBus.Text = "母排";
            // 
            // btnBusCu
            // 
            this.btnBusCu.Name = "btnBusCu";
            this.btnBusCu.Text = "铜排";
            this.btnBusCu.Click += new System.EventHandler(this.btnBusCu_Click);
            // 
            // btnBusAl
            // 
            this.btnBusAl.Name = "btnBusAl";
            this.btnBusAl.Text = "铝排";
            this.btnBusAl.Click += new System.EventHandler(this.btnBusAl_Click);
            // 
            // btnAccessoriesProduct
            // 
            this.btnAccessoriesProduct.Name = "btnAccessoriesProduct";
            this.btnAccessoriesProduct.Text = "辅料";
            this.btnAccessoriesProduct.Click += new System.EventHandler(this.btnAccessoriesProduct_Click);
            // 
            // btnCabinet
            // 
            this.btnCabinet.Name = "btnCabinet";
            this.btnCabinet.Text = "柜体";
            this.btnCabinet.Click += new System.EventHandler(this.btnCabinet_Click);
            // 
            // btnDrawer
            // 
            this.btnDrawer.Name = "btnDrawer";
            this.btnDrawer.Text = "抽屉";
            this.btnDrawer.Click += new System.EventHandler(this.btnDrawer_Click);
            // 
            // bProductCut
            // 
            this.bProductCut.BeginGroup = true;
            this.bProductCut.Image = global::ExcelAddIn4Scm.Properties.Resources.cut_16;
            this.bProductCut.Name = "bProductCut";
            this.bProductCut.Text = "剪切";
            this.bProductCut.Visible = false;
            // 
            // bProductCopy
            // 
            this.bProductCopy.Image = global::ExcelAddIn4Scm.Properties.Resources.copy_16;
            this.bProductCopy.Name = "bProductCopy";
            this.bProductCopy.Text = "复制";
            this.bProductCopy.Visible = false;
            // 
            // bProductPraste
            // 
            this.bProductPraste.Image = global::ExcelAddIn4Scm.Properties.Resources.paste_16;
            this.bProductPraste.Name = "bProductPraste";
            this.bProductPraste.Text = "粘贴";
            this.bProductPraste.Visible = false;
            // 
            // bProductDelete
            // 
            this.bProductDelete.Image = global::ExcelAddIn4Scm.Properties.Resources.delete_16;
            this.bProductDelete.Name = "bProductDelete";
            this.bProductDelete.Text = "删除";
            this.bProductDelete.Click += new System.EventHandler(this.bProductDelete_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "*.xls";
            this.openFileDialog1.FileName = "*.xls";
            this.openFileDialog1.Filter = "Excel(*.xls)|*.xls";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "*.xls";
            this.saveFileDialog1.FileName = "*.xls";
            this.saveFileDialog1.Filter = "Excel(*.xls)|*.xls";
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Controls.Add(this.label1);
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("宋体", 9.75F);
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItemSubmit,
            this.buttonItemRefresh,
            this.buttonItemImport,
            this.buttonItemExport,
            this.textBoxItemQuery});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(677, 26);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 7;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(60, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(332, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "（从以往【报价工程】中选择常用柜型存为模板更方便）";
            // 
            // buttonItemSubmit
            // 
            this.buttonItemSubmit.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemSubmit.Enabled = false;
            this.buttonItemSubmit.Image = global::ExcelAddIn4Scm.Properties.Resources.submit_16;
            this.buttonItemSubmit.Name = "buttonItemSubmit";
            this.buttonItemSubmit.Text = "保存";
            this.buttonItemSubmit.Tooltip = "从报价工程中选择常用柜型存为模板更方便";
            this.buttonItemSubmit.Click += new System.EventHandler(this.buttonItemSubmit_Click);
            // 
            // buttonItemRefresh
            // 
            this.buttonItemRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemRefresh.Image = global::ExcelAddIn4Scm.Properties.Resources.refresh_16;
            this.buttonItemRefresh.Name = "buttonItemRefresh";
            this.buttonItemRefresh.Text = "刷新";
            this.buttonItemRefresh.Tooltip = "刷新";
            this.buttonItemRefresh.Visible = false;
            this.buttonItemRefresh.Click += new System.EventHandler(this.buttonItemRefresh_Click);
            // 
            // buttonItemImport
            // 
            this.buttonItemImport.BeginGroup = true;
            this.buttonItemImport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemImport.Image = global::ExcelAddIn4Scm.Properties.Resources.ImportExcel_16;
            this.buttonItemImport.Name = "buttonItemImport";
            this.buttonItemImport.Text = "导入";
            this.buttonItemImport.Tooltip = "导入";
            this.buttonItemImport.Visible = false;
            this.buttonItemImport.Click += new System.EventHandler(this.buttonItemImport_Click);
            // 
            // buttonItemExport
            // 
            this.buttonItemExport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItemExport.Image = global::ExcelAddIn4Scm.Properties.Resources.ExportExcel_16;
            this.buttonItemExport.Name = "buttonItemExport";
            this.buttonItemExport.Text = "导出";
            this.buttonItemExport.Tooltip = "导出";
            this.buttonItemExport.Visible = false;
            this.buttonItemExport.Click += new System.EventHandler(this.buttonItemExport_Click);
            // 
            // textBoxItemQuery
            // 
            this.textBoxItemQuery.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.textBoxItemQuery.Name = "textBoxItemQuery";
            this.textBoxItemQuery.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxItemQuery.TextBoxWidth = 150;
            this.textBoxItemQuery.Visible = false;
            this.textBoxItemQuery.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.textBoxItemQuery.WatermarkImage = global::ExcelAddIn4Scm.Properties.Resources.search_16;
            this.textBoxItemQuery.WatermarkImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.textBoxItemQuery.WatermarkText = "请输入<b>检索条件</b>";
            // 
            // superGridControl1
            // 
            this.superGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superGridControl1.FilterExprColors.SysFunction = System.Drawing.Color.DarkRed;
            this.superGridControl1.Location = new System.Drawing.Point(0, 26);
            this.superGridControl1.Name = "superGridControl1";
            this.superGridControl1.PrimaryGrid.ColumnHeader.SortImageAlignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            gridColumn1.AllowEdit = false;
            gridColumn1.AutoSizeMode = (DevComponents.DotNetBar.SuperGrid.ColumnAutoSizeMode)7;
            gridColumn1.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            gridColumn1.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn1.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridTextBoxXEditControl);
            gridColumn1.HeaderText = "序号";
            gridColumn1.Name = "";
            gridColumn2.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn2.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridTextBoxXEditControl);
            gridColumn2.HeaderText = "元件名称";
            gridColumn2.Name = "";
            gridColumn3.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn3.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridTextBoxXEditControl);
            gridColumn3.HeaderText = "型号规格";
            gridColumn3.Name = "";
            gridColumn3.Width = 200;
            gridColumn4.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn4.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridTextBoxXEditControl);
            gridColumn4.HeaderText = "生产厂家";
            gridColumn4.Name = "";
            gridColumn5.AutoSizeMode = (DevComponents.DotNetBar.SuperGrid.ColumnAutoSizeMode)7;
            gridColumn5.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            gridColumn5.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn5.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridTextBoxXEditControl);
            gridColumn5.HeaderText = "单位";
            gridColumn5.Name = "";
            gridColumn6.AutoSizeMode = (DevComponents.DotNetBar.SuperGrid.ColumnAutoSizeMode)7;
            gridColumn6.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            gridColumn6.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn6.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridDoubleInputEditControl);
            gridColumn6.HeaderText = "数量";
            gridColumn6.Name = "";
            gridColumn7.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            gridColumn7.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn7.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridDoubleInputEditControl);
            gridColumn7.HeaderText = "表价";
            gridColumn7.Name = "F_Marked_Price";
            gridColumn8.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            gridColumn8.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn8.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridDoubleInputEditControl);
            gridColumn8.HeaderText = "折扣系数";
            gridColumn8.Name = "F_Discount";
            gridColumn9.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            gridColumn9.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn9.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridDoubleInputEditControl);
            gridColumn9.HeaderText = "报出系数";
            gridColumn9.Name = "F_Quotation_Factor";
            gridColumn10.AllowEdit = false;
            gridColumn10.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            gridColumn10.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn10.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridDoubleInputEditControl);
            gridColumn10.HeaderText = "单价";
            gridColumn10.Name = "F_Cost_Price";
            gridColumn11.AllowEdit = false;
            gridColumn11.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            gridColumn11.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn11.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridDoubleInputEditControl);
            gridColumn11.HeaderText = "总价";
            gridColumn11.Name = "F_TotalPrice";
            gridColumn12.ColumnSortMode = DevComponents.DotNetBar.SuperGrid.ColumnSortMode.None;
            gridColumn12.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridTextBoxXEditControl);
            gridColumn12.HeaderText = "订货号";
            gridColumn12.Name = "F_OrderNO";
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
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn11);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumn12);
            this.superGridControl1.PrimaryGrid.MultiSelect = false;
            this.superGridControl1.PrimaryGrid.ShowRowHeaders = false;
            this.superGridControl1.Size = new System.Drawing.Size(677, 437);
            this.superGridControl1.TabIndex = 8;
            this.superGridControl1.Text = "superGridControl1";
            this.superGridControl1.CellValueChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellValueChangedEventArgs>(this.superGridControl1_CellValueChanged);
            // 
            // MySuperGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.superGridControl1);
            this.Controls.Add(this.contextMenuBar1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.panelEx1);
            this.Name = "MySuperGridControl";
            this.Size = new System.Drawing.Size(677, 463);
            this.Load += new System.EventHandler(this.MySpreadControl_Load);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.bar1.ResumeLayout(false);
            this.bar1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        public FarPoint.Win.Spread.FormulaTextBox formulaTextBox1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonItem bProductNew;
        private DevComponents.DotNetBar.ButtonItem btnProduct;
        private DevComponents.DotNetBar.ButtonItem btnBus;
        private DevComponents.DotNetBar.ButtonItem btnAccessoriesProduct;
        private DevComponents.DotNetBar.ButtonItem btnCabinet;
        private DevComponents.DotNetBar.ButtonItem btnDrawer;
        private DevComponents.DotNetBar.ButtonItem bProductCut;
        private DevComponents.DotNetBar.ButtonItem bProductCopy;
        private DevComponents.DotNetBar.ButtonItem bProductPraste;
        public DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
        public DevComponents.DotNetBar.ButtonItem bProductPopup;
        public DevComponents.DotNetBar.ButtonItem bProductDelete;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private DevComponents.DotNetBar.ButtonItem btnBusCu;
        private DevComponents.DotNetBar.ButtonItem btnBusAl;
        private DevComponents.DotNetBar.Bar bar1;
        public DevComponents.DotNetBar.ButtonItem buttonItemSubmit;
        public DevComponents.DotNetBar.ButtonItem buttonItemRefresh;
        private DevComponents.DotNetBar.ButtonItem buttonItemImport;
        private DevComponents.DotNetBar.ButtonItem buttonItemExport;
        public DevComponents.DotNetBar.TextBoxItem textBoxItemQuery;
        public DevComponents.DotNetBar.SuperGrid.SuperGridControl superGridControl1;
        private System.Windows.Forms.Label label1;
    }
}
