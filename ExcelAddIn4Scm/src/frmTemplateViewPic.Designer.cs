namespace ExcelAddIn4Scm
{
    partial class frmTemplateViewPic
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 480);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmTemplateViewPic";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "系统图查看";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTemplateViewPic_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
