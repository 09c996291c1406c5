namespace ExcelAddIn4Scm
{
    partial class frmProjectFee
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AdjustPriceControl.SetProjectFee setProjectFee1;
        private System.Windows.Forms.TabControl superTabControl1;
        private System.Windows.Forms.TabPage superTabItem1;
        private System.Windows.Forms.TabPage superTabItem2;
        private System.Windows.Forms.ComboBox comboBoxItem1;
        public AdjustPriceControl.AdjustPriceUserControl adjustPriceUserControl1;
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.setProjectFee1 = new AdjustPriceControl.SetProjectFee();
            this.superTabControl1 = new System.Windows.Forms.TabControl();
            this.superTabItem1 = new System.Windows.Forms.TabPage();
            this.adjustPriceUserControl1 = new AdjustPriceControl.AdjustPriceUserControl();
            this.superTabItem2 = new System.Windows.Forms.TabPage();
            this.comboBoxItem1 = new System.Windows.Forms.ComboBox();
            this.superTabControl1.SuspendLayout();
            this.superTabItem1.SuspendLayout();
            this.superTabItem2.SuspendLayout();
            this.SuspendLayout();
            // 
            // setProjectFee1
            // 
            this.setProjectFee1.BackColor = System.Drawing.SystemColors.Control;
            this.setProjectFee1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setProjectFee1.Location = new System.Drawing.Point(3, 3);
            this.setProjectFee1.Name = "setProjectFee1";
            this.setProjectFee1.Size = new System.Drawing.Size(1020, 628);
            this.setProjectFee1.TabIndex = 0;
            // 
            // superTabControl1
            // 
            this.superTabControl1.Controls.Add(this.superTabItem1);
            this.superTabControl1.Controls.Add(this.superTabItem2);
            this.superTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControl1.Location = new System.Drawing.Point(0, 0);
            this.superTabControl1.Name = "superTabControl1";
            this.superTabControl1.SelectedIndex = 0;
            this.superTabControl1.Size = new System.Drawing.Size(1034, 660);
            this.superTabControl1.TabIndex = 2;
            this.superTabControl1.SelectedIndexChanged += new System.EventHandler(this.superTabControl1_SelectedIndexChanged);
            // 
            // superTabItem1
            // 
            this.superTabItem1.Controls.Add(this.adjustPriceUserControl1);
            this.superTabItem1.Location = new System.Drawing.Point(4, 22);
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Padding = new System.Windows.Forms.Padding(3);
            this.superTabItem1.Size = new System.Drawing.Size(1026, 634);
            this.superTabItem1.TabIndex = 0;
            this.superTabItem1.Text = "工程取费系数设置";
            this.superTabItem1.UseVisualStyleBackColor = true;
            // 
            // adjustPriceUserControl1
            // 
            this.adjustPriceUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustPriceUserControl1.Location = new System.Drawing.Point(3, 3);
            this.adjustPriceUserControl1.Name = "adjustPriceUserControl1";
            this.adjustPriceUserControl1.Size = new System.Drawing.Size(1020, 628);
            this.adjustPriceUserControl1.TabIndex = 1;
            // 
            // superTabItem2
            // 
            this.superTabItem2.Controls.Add(this.setProjectFee1);
            this.superTabItem2.Location = new System.Drawing.Point(4, 22);
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Padding = new System.Windows.Forms.Padding(3);
            this.superTabItem2.Size = new System.Drawing.Size(1026, 634);
            this.superTabItem2.TabIndex = 1;
            this.superTabItem2.Text = "系统取费系数设置";
            this.superTabItem2.UseVisualStyleBackColor = true;
            // 
            // comboBoxItem1
            // 
            this.comboBoxItem1.FormattingEnabled = true;
            this.comboBoxItem1.Items.AddRange(new object[] {
            "精简",
            "详细"});
            this.comboBoxItem1.Location = new System.Drawing.Point(228, 1);
            this.comboBoxItem1.Name = "comboBoxItem1";
            this.comboBoxItem1.Size = new System.Drawing.Size(74, 20);
            this.comboBoxItem1.TabIndex = 3;
            // 
            // frmProjectFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1034, 660);
            this.Controls.Add(this.comboBoxItem1);
            this.Controls.Add(this.superTabControl1);
            this.DoubleBuffered = true;
            this.Name = "frmProjectFee";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "取费系数调整";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmProjectFee_FormClosed);
            this.superTabControl1.ResumeLayout(false);
            this.superTabItem1.ResumeLayout(false);
            this.superTabItem2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
