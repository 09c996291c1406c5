namespace ExcelAddIn4Scm
{
    partial class frmLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.loginUserControl2 = new Velnera.Common.LoginUserControl2();
            this.SuspendLayout();
            // 
            // loginUserControl2
            // 
            this.loginUserControl2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.loginUserControl2, "loginUserControl2");
            this.loginUserControl2.Name = "loginUserControl2";
            // 
            // frmLogin
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loginUserControl2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmLogin";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.Shown += new System.EventHandler(this.frmLogin_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private Velnera.Common.LoginUserControl2 loginUserControl2;
    }
}
