namespace TaskImportControl
{
    partial class ProjectListControl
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
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumnName = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumnState = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumnNumber = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumnCustom = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumnCreator = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            DevComponents.DotNetBar.SuperGrid.GridColumn gridColumnProjectID = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.superGridControl1 = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.panelPage = new System.Windows.Forms.Panel();
            this.buttonXNext = new DevComponents.DotNetBar.ButtonX();
            this.labelXPage = new DevComponents.DotNetBar.LabelX();
            this.buttonXPrev = new DevComponents.DotNetBar.ButtonX();
            this.panelPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // superGridControl1
            // 
            this.superGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superGridControl1.Name = "superGridControl1";
            gridColumnName.Name = "F_Name";
            gridColumnName.HeaderText = "名称";
            gridColumnName.Width = 220;
            gridColumnState.Name = "F_State";
            gridColumnState.HeaderText = "状态";
            gridColumnState.Width = 70;
            gridColumnNumber.Name = "F_QuotationNumber";
            gridColumnNumber.HeaderText = "报价单号";
            gridColumnNumber.Width = 120;
            gridColumnCustom.Name = "F_Custom_Name";
            gridColumnCustom.HeaderText = "客户";
            gridColumnCustom.Width = 180;
            gridColumnCreator.Name = "F_Submit";
            gridColumnCreator.HeaderText = "创建人";
            gridColumnCreator.Width = 90;
            gridColumnProjectID.Name = "F_Project_ID";
            gridColumnProjectID.Visible = false;
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumnName);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumnState);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumnNumber);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumnCustom);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumnCreator);
            this.superGridControl1.PrimaryGrid.Columns.Add(gridColumnProjectID);
            this.superGridControl1.PrimaryGrid.MultiSelect = false;
            this.superGridControl1.PrimaryGrid.ReadOnly = true;
            this.superGridControl1.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this.superGridControl1.PrimaryGrid.ShowRowHeaders = false;
            this.superGridControl1.SelectionChanged += new System.EventHandler<DevComponents.DotNetBar.SuperGrid.GridEventArgs>(this.superGridControl1_SelectionChanged);
            // 
            // panelPage
            // 
            this.panelPage.Controls.Add(this.labelXPage);
            this.panelPage.Controls.Add(this.buttonXNext);
            this.panelPage.Controls.Add(this.buttonXPrev);
            this.panelPage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPage.Height = 30;
            this.panelPage.Name = "panelPage";
            // 
            // buttonXPrev
            // 
            this.buttonXPrev.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonXPrev.Name = "buttonXPrev";
            this.buttonXPrev.Size = new System.Drawing.Size(75, 30);
            this.buttonXPrev.Text = "上一页";
            this.buttonXPrev.Click += new System.EventHandler(this.buttonXPrev_Click);
            // 
            // buttonXNext
            // 
            this.buttonXNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonXNext.Name = "buttonXNext";
            this.buttonXNext.Size = new System.Drawing.Size(75, 30);
            this.buttonXNext.Text = "下一页";
            this.buttonXNext.Click += new System.EventHandler(this.buttonXNext_Click);
            // 
            // labelXPage
            // 
            this.labelXPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelXPage.Name = "labelXPage";
            this.labelXPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProjectListControl
            // 
            this.Controls.Add(this.superGridControl1);
            this.Controls.Add(this.panelPage);
            this.Name = "ProjectListControl";
            this.Size = new System.Drawing.Size(747, 454);
            this.panelPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public DevComponents.DotNetBar.SuperGrid.SuperGridControl superGridControl1;
        private System.Windows.Forms.Panel panelPage;
        private DevComponents.DotNetBar.ButtonX buttonXPrev;
        private DevComponents.DotNetBar.LabelX labelXPage;
        private DevComponents.DotNetBar.ButtonX buttonXNext;
    }
}
