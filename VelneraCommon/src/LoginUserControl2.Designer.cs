namespace Velnera.Common
{
    partial class LoginUserControl2
    {
        public UniformLoginUserControl uniformLoginUserControl1;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.uniformLoginUserControl1 = new Velnera.Common.UniformLoginUserControl();
            this.SuspendLayout();
            // 
            // uniformLoginUserControl1
            // 
            this.uniformLoginUserControl1.BackColor = System.Drawing.Color.White;
            this.uniformLoginUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uniformLoginUserControl1.Font = new System.Drawing.Font("宋体", 9F);
            this.uniformLoginUserControl1.Location = new System.Drawing.Point(0, 0);
            this.uniformLoginUserControl1.Margin = new System.Windows.Forms.Padding(4);
            this.uniformLoginUserControl1.Name = "uniformLoginUserControl1";
            this.uniformLoginUserControl1.Padding = new System.Windows.Forms.Padding(3);
            this.uniformLoginUserControl1.Size = new System.Drawing.Size(600, 450);
            this.uniformLoginUserControl1.TabIndex = 0;
            // 
            // LoginUserControl2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.uniformLoginUserControl1);
            this.Name = "LoginUserControl2";
            this.Size = new System.Drawing.Size(600, 450);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
