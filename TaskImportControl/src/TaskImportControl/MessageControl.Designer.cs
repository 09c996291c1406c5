namespace TaskImportControl
{
    partial class MessageControl
    {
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
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.controlContainerItem4 = new DevComponents.DotNetBar.ControlContainerItem();
            this.memberTreeControl1 = new TaskImportControl.MemberTreeControl();
            this.textBoxXSendTo = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX1.AutoExpandOnClick = true;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX1.FocusCuesEnabled = false;
            this.buttonX1.Location = new System.Drawing.Point(346, 4);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(51, 23);
            this.buttonX1.SplitButton = true;
            this.buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.buttonX1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem4});
            this.buttonX1.Symbol = "\uF067";
            this.buttonX1.TabIndex = 13;
            // 
            // controlContainerItem4
            // 
            // 
            // 
            // 
            this.controlContainerItem4.AllowItemResize = false;
            this.controlContainerItem4.Control = this.memberTreeControl1;
            this.controlContainerItem4.GlobalItem = false;
            this.controlContainerItem4.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem4.Name = "controlContainerItem4";
            // 
            // memberTreeControl1
            // 
            this.memberTreeControl1.Location = new System.Drawing.Point(6, -305);
            this.memberTreeControl1.Name = "memberTreeControl1";
            this.memberTreeControl1.Size = new System.Drawing.Size(321, 418);
            this.memberTreeControl1.TabIndex = 14;
            // 
            // textBoxXSendTo
            // 
            this.textBoxXSendTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxXSendTo.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.textBoxXSendTo.Border.Class = "TextBoxBorder";
            this.textBoxXSendTo.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxXSendTo.ForeColor = System.Drawing.Color.Black;
            this.textBoxXSendTo.Location = new System.Drawing.Point(57, 5);
            this.textBoxXSendTo.Name = "textBoxXSendTo";
            this.textBoxXSendTo.ReadOnly = true;
            this.textBoxXSendTo.Size = new System.Drawing.Size(283, 21);
            this.textBoxXSendTo.TabIndex = 10;
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(6, 6);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(50, 18);
            this.labelX1.TabIndex = 7;
            this.labelX1.Text = "接收人:";
            // 
            // MessageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.textBoxXSendTo);
            this.Controls.Add(this.labelX1);
            this.Name = "MessageControl";
            this.Size = new System.Drawing.Size(404, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem4;
        private DevComponents.DotNetBar.LabelX labelX1;
        private MemberTreeControl memberTreeControl1;
        public DevComponents.DotNetBar.Controls.TextBoxX textBoxXSendTo;
    }
}
