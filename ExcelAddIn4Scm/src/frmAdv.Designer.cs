namespace ExcelAddIn4Scm
{
    partial class frmAdv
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.webBrowserAdv = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowserAdv
            // 
            this.webBrowserAdv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserAdv.Location = new System.Drawing.Point(0, 0);
            this.webBrowserAdv.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserAdv.Name = "webBrowserAdv";
            this.webBrowserAdv.ScrollBarsEnabled = false;
            this.webBrowserAdv.Size = new System.Drawing.Size(292, 79);
            this.webBrowserAdv.TabIndex = 0;
            // 
            // frmAdv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 79);
            this.Controls.Add(this.webBrowserAdv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmAdv";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "frmAdv";
            this.Load += new System.EventHandler(this.frmAdv_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.WebBrowser webBrowserAdv;
    }
}
