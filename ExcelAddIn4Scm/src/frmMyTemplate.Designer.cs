namespace ExcelAddIn4Scm
{
	partial class frmMyTemplate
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

		private void InitializeComponent()
		{
			this.superTabStripSwitch = new DevComponents.DotNetBar.SuperTabStrip();
			this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
			this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
			this.myTreeViewControl1 = new ExcelAddIn4Scm.Components.OtherUserControl.MyTreeViewControl();
			this.mySuperGridControl1 = new ExcelAddIn4Scm.Components.OtherUserControl.MySuperGridControl();
			this.panel3 = new System.Windows.Forms.Panel();
			this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.panelEx_Right = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.superTabStripSwitch)).BeginInit();
			this.panel3.SuspendLayout();
			this.panelEx_Right.SuspendLayout();
			this.SuspendLayout();
			// 
			// superTabStripSwitch
			// 
			this.superTabStripSwitch.AutoSelectAttachedControl = false;
			this.superTabStripSwitch.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.superTabStripSwitch.ContainerControlProcessDialogKey = true;
			this.superTabStripSwitch.ControlBox.CloseBox.Name = "";
			this.superTabStripSwitch.ControlBox.MenuBox.Name = "";
			this.superTabStripSwitch.ControlBox.Name = "";
			this.superTabStripSwitch.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabStripSwitch.ControlBox.MenuBox,
            this.superTabStripSwitch.ControlBox.CloseBox});
			this.superTabStripSwitch.ControlBox.Visible = false;
			this.superTabStripSwitch.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.superTabStripSwitch.Location = new System.Drawing.Point(0, 580);
			this.superTabStripSwitch.Name = "superTabStripSwitch";
			this.superTabStripSwitch.ReorderTabsEnabled = true;
			this.superTabStripSwitch.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
			this.superTabStripSwitch.SelectedTabIndex = 0;
			this.superTabStripSwitch.Size = new System.Drawing.Size(714, 28);
			this.superTabStripSwitch.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
			this.superTabStripSwitch.TabCloseButtonHot = null;
			this.superTabStripSwitch.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.superTabStripSwitch.TabIndex = 15;
			this.superTabStripSwitch.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem2,
            this.superTabItem1});
			this.superTabStripSwitch.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.VisualStudio2008Document;
			this.superTabStripSwitch.Text = "ddj";
			this.superTabStripSwitch.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.superTabStripSwitch_SelectedTabChanged);
			// 
			// superTabItem2
			// 
			this.superTabItem2.GlobalItem = false;
			this.superTabItem2.Name = "superTabItem2";
			this.superTabItem2.Text = "天下模板";
			this.superTabItem2.Visible = false;
			// 
			// superTabItem1
			// 
			this.superTabItem1.GlobalItem = false;
			this.superTabItem1.Name = "superTabItem1";
			this.superTabItem1.Text = "我的模板";
			// 
			// myTreeViewControl1
			// 
			this.myTreeViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTreeViewControl1.Location = new System.Drawing.Point(0, 0);
			this.myTreeViewControl1.Name = "myTreeViewControl1";
			this.myTreeViewControl1.Size = new System.Drawing.Size(257, 580);
			this.myTreeViewControl1.TabIndex = 0;
			this.myTreeViewControl1.TreeViewBeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.myTreeViewControl1_TreeViewBeforeNodeSelect);
			this.myTreeViewControl1.BtnItemDeleteClick += new System.EventHandler(this.myTreeViewControl1_BtnItemDeleteClick);
			this.myTreeViewControl1.btnItemShareClick += new System.EventHandler(this.myTreeViewControl1_btnItemShareClick);
			// 
			// mySuperGridControl1
			// 
			this.mySuperGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mySuperGridControl1.isEdited = false;
			this.mySuperGridControl1.Location = new System.Drawing.Point(0, 0);
			this.mySuperGridControl1.Name = "mySuperGridControl1";
			this.mySuperGridControl1.Size = new System.Drawing.Size(451, 580);
			this.mySuperGridControl1.TabIndex = 0;
			this.mySuperGridControl1.SubmitClick += new System.EventHandler(this.mySuperGridControl1_SubmitClick);
			this.mySuperGridControl1.cellValueChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridCellValueChangedEventArgs>(this.superGridControl1_CellValueChanged);
			this.mySuperGridControl1.ProductClick += new System.EventHandler(this.mySuperGridControl1_ProductClick);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.myTreeViewControl1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(257, 580);
			this.panel3.TabIndex = 16;
			// 
			// expandableSplitter1
			// 
			this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandableSplitter1.ExpandableControl = this.panelEx_Right;
			this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
			this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
			this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.Location = new System.Drawing.Point(257, 0);
			this.expandableSplitter1.Name = "expandableSplitter1";
			this.expandableSplitter1.Size = new System.Drawing.Size(6, 580);
			this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
			this.expandableSplitter1.TabIndex = 17;
			this.expandableSplitter1.TabStop = false;
			this.expandableSplitter1.LocationChanged += new System.EventHandler(this.expandableSplitter1_LocationChanged);
			this.expandableSplitter1.Click += new System.EventHandler(this.expandableSplitter1_Click);
			// 
			// panelEx_Right
			// 
			this.panelEx_Right.Controls.Add(this.mySuperGridControl1);
			this.panelEx_Right.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx_Right.Location = new System.Drawing.Point(263, 0);
			this.panelEx_Right.Name = "panelEx_Right";
			this.panelEx_Right.Size = new System.Drawing.Size(451, 580);
			this.panelEx_Right.TabIndex = 18;
			// 
			// frmMyTemplate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(714, 608);
			this.Controls.Add(this.panelEx_Right);
			this.Controls.Add(this.expandableSplitter1);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.superTabStripSwitch);
			this.DoubleBuffered = true;
			this.MinimizeBox = false;
			this.Name = "frmMyTemplate";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "柜型模板库";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMyTemplate_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.superTabStripSwitch)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panelEx_Right.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private DevComponents.DotNetBar.SuperTabStrip superTabStripSwitch;
		private DevComponents.DotNetBar.SuperTabItem superTabItem1;
		private DevComponents.DotNetBar.SuperTabItem superTabItem2;
		public ExcelAddIn4Scm.Components.OtherUserControl.MyTreeViewControl myTreeViewControl1;
		private ExcelAddIn4Scm.Components.OtherUserControl.MySuperGridControl mySuperGridControl1;
		private System.Windows.Forms.Panel panel3;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		private System.Windows.Forms.Panel panelEx_Right;
	}
}
