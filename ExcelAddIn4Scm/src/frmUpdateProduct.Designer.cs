namespace ExcelAddIn4Scm
{
    partial class frmUpdateProduct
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelX1 = new System.Windows.Forms.Label();
            this.buttonXCancel = new System.Windows.Forms.Button();
            this.progressBarX1 = new System.Windows.Forms.ProgressBar();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.panel1.Controls.Add(this.progressBarX1);
            this.panel1.Controls.Add(this.buttonXCancel);
            this.panel1.Controls.Add(this.labelX1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(295, 89);
            this.panel1.TabIndex = 5;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(15, 24);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(100, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "网络通信中...";
            this.labelX1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonXCancel
            // 
            this.buttonXCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXCancel.Location = new System.Drawing.Point(208, 22);
            this.buttonXCancel.Name = "buttonXCancel";
            this.buttonXCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonXCancel.TabIndex = 1;
            this.buttonXCancel.Text = "中止";
            this.buttonXCancel.UseVisualStyleBackColor = true;
            this.buttonXCancel.Click += new System.EventHandler(this.buttonXCancel_Click);
            // 
            // progressBarX1
            // 
            this.progressBarX1.Location = new System.Drawing.Point(12, 61);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(271, 10);
            this.progressBarX1.TabIndex = 2;
            // 
            // frmUpdateProduct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(295, 89);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateProduct";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "元件同步中...";
            this.Load += new System.EventHandler(this.frmUpdateProduct_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelX1;
        private System.Windows.Forms.ProgressBar progressBarX1;
        private System.Windows.Forms.Button buttonXCancel;
    }
}
