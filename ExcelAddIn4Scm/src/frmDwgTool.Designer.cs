namespace ExcelAddIn4Scm
{
    partial class frmDwgTool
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

        private void InitializeComponent(string[] args)
        {
            this.SuspendLayout();
            // 
            // frmDwgTool
            // 
            this.ClientSize = new System.Drawing.Size(1170, 650);
            this.Name = "frmDwgTool";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
