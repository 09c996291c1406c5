namespace ExcelAddIn4Scm
{
    partial class TemplateControl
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
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtQuery = new System.Windows.Forms.TextBox();
            this.datePickerControl1 = new Velnera.Utils.Components.DatePickerControl();
            this.buttonItem4 = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnDownLoad = new System.Windows.Forms.Button();
            this.buttonItem1 = new System.Windows.Forms.Button();
            this.superGridControl1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.F_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.F_QuotationNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.F_Factory_Bidder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.superGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.datePickerControl1);
            this.panel2.Controls.Add(this.buttonItem4);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Controls.Add(this.btnDownLoad);
            this.panel2.Controls.Add(this.buttonItem1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.panel2.Size = new System.Drawing.Size(996, 28);
            this.panel2.TabIndex = 20;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtQuery);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(320, 1);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(3);
            this.panel3.Size = new System.Drawing.Size(206, 27);
            this.panel3.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(6, 3);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.label1.Size = new System.Drawing.Size(59, 19);
            this.label1.TabIndex = 6;
            this.label1.Text = "项目名称";
            // 
            // txtQuery
            // 
            this.txtQuery.Dock = System.Windows.Forms.DockStyle.Right;
            this.txtQuery.Location = new System.Drawing.Point(65, 3);
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(138, 21);
            this.txtQuery.TabIndex = 4;
            this.txtQuery.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQuery_KeyDown);
            // 
            // datePickerControl1
            // 
            this.datePickerControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.datePickerControl1.DtEndValue = new System.DateTime(2016, 9, 9, 0, 0, 0, 0);
            this.datePickerControl1.DtStartValue = new System.DateTime(2010, 9, 9, 0, 0, 0, 0);
            this.datePickerControl1.Location = new System.Drawing.Point(526, 1);
            this.datePickerControl1.Name = "datePickerControl1";
            this.datePickerControl1.Size = new System.Drawing.Size(470, 27);
            this.datePickerControl1.TabIndex = 14;
            this.datePickerControl1.DateTimeChanged += new System.EventHandler(this.datePickerControl1_DateTimeChanged);
            // 
            // buttonItem4
            // 
            this.buttonItem4.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonItem4.Image = global::ExcelAddIn4Scm.Properties.Resources.refresh_16;
            this.buttonItem4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonItem4.Location = new System.Drawing.Point(240, 1);
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Size = new System.Drawing.Size(74, 27);
            this.buttonItem4.TabIndex = 3;
            this.buttonItem4.Text = "刷新";
            this.buttonItem4.UseVisualStyleBackColor = true;
            this.buttonItem4.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDelete.Image = global::ExcelAddIn4Scm.Properties.Resources.delete_16;
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelete.Location = new System.Drawing.Point(170, 1);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(70, 27);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDownLoad.Image = global::ExcelAddIn4Scm.Properties.Resources.download_16;
            this.btnDownLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDownLoad.Location = new System.Drawing.Point(66, 1);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(104, 27);
            this.btnDownLoad.TabIndex = 1;
            this.btnDownLoad.Text = "下载并打开";
            this.btnDownLoad.UseVisualStyleBackColor = true;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // buttonItem1
            // 
            this.buttonItem1.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonItem1.Image = global::ExcelAddIn4Scm.Properties.Resources.upload_16;
            this.buttonItem1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonItem1.Location = new System.Drawing.Point(0, 1);
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Size = new System.Drawing.Size(66, 27);
            this.buttonItem1.TabIndex = 0;
            this.buttonItem1.Text = "上传";
            this.buttonItem1.UseVisualStyleBackColor = true;
            this.buttonItem1.Visible = false;
            this.buttonItem1.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // superGridControl1
            // 
            this.superGridControl1.AllowUserToAddRows = false;
            this.superGridControl1.AllowUserToDeleteRows = false;
            this.superGridControl1.AllowUserToResizeColumns = false;
            this.superGridControl1.AllowUserToResizeRows = false;
            this.superGridControl1.BackgroundColor = System.Drawing.Color.White;
            this.superGridControl1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.superGridControl1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.superGridControl1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.F_Name,
            this.F_QuotationNumber,
            this.Column4,
            this.F_Factory_Bidder});
            this.superGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superGridControl1.GridColor = System.Drawing.Color.LightGray;
            this.superGridControl1.Location = new System.Drawing.Point(0, 28);
            this.superGridControl1.Name = "superGridControl1";
            this.superGridControl1.ReadOnly = true;
            this.superGridControl1.RowHeadersVisible = false;
            this.superGridControl1.RowTemplate.Height = 23;
            this.superGridControl1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.superGridControl1.Size = new System.Drawing.Size(996, 429);
            this.superGridControl1.TabIndex = 21;
            this.superGridControl1.DoubleClick += new System.EventHandler(this.superGridControl1_DoubleClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "序号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 40;
            // 
            // F_Name
            // 
            this.F_Name.HeaderText = "文件名称";
            this.F_Name.Name = "F_Name";
            this.F_Name.ReadOnly = true;
            this.F_Name.Width = 380;
            // 
            // F_QuotationNumber
            // 
            this.F_QuotationNumber.HeaderText = "上传时间";
            this.F_QuotationNumber.Name = "F_QuotationNumber";
            this.F_QuotationNumber.ReadOnly = true;
            this.F_QuotationNumber.Width = 251;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "类型";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 160;
            // 
            // F_Factory_Bidder
            // 
            this.F_Factory_Bidder.HeaderText = "文件大小";
            this.F_Factory_Bidder.Name = "F_Factory_Bidder";
            this.F_Factory_Bidder.ReadOnly = true;
            this.F_Factory_Bidder.Width = 160;
            // 
            // TemplateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.superGridControl1);
            this.Controls.Add(this.panel2);
            this.Name = "TemplateControl";
            this.Size = new System.Drawing.Size(996, 457);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.superGridControl1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtQuery;
        private Velnera.Utils.Components.DatePickerControl datePickerControl1;
        private System.Windows.Forms.Button buttonItem4;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnDownLoad;
        private System.Windows.Forms.Button buttonItem1;
        public System.Windows.Forms.DataGridView superGridControl1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn F_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn F_QuotationNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn F_Factory_Bidder;
        private System.Windows.Forms.Label label1;
    }
}
