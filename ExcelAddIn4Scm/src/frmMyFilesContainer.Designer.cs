using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;
namespace ExcelAddIn4Scm
{
    partial class frmMyFilesContainer
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SaveFileDialog saveFileDialog1;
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
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.superTabStripSwitch = new System.Windows.Forms.TabControl();
            this.superTabItem1 = new System.Windows.Forms.TabPage();
            this.superTabItem2 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.superTabStripSwitch.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 408);
            this.panel1.TabIndex = 15;
            // 
            // superTabStripSwitch
            // 
            this.superTabStripSwitch.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.superTabStripSwitch.Controls.Add(this.superTabItem1);
            this.superTabStripSwitch.Controls.Add(this.superTabItem2);
            this.superTabStripSwitch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.superTabStripSwitch.Location = new System.Drawing.Point(0, -1);
            this.superTabStripSwitch.Name = "superTabStripSwitch";
            this.superTabStripSwitch.SelectedIndex = 0;
            this.superTabStripSwitch.Size = new System.Drawing.Size(984, 30);
            this.superTabStripSwitch.TabIndex = 16;
            this.superTabStripSwitch.SelectedIndexChanged += new System.EventHandler(this.superTabStripSwitch_SelectedIndexChanged);
            // 
            // superTabItem1
            // 
            this.superTabItem1.Font = new System.Drawing.Font("宋体", 9F);
            this.superTabItem1.Location = new System.Drawing.Point(4, 4);
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Padding = new System.Windows.Forms.Padding(6);
            this.superTabItem1.Size = new System.Drawing.Size(976, 4);
            this.superTabItem1.TabIndex = 0;
            this.superTabItem1.Text = "示例项目文件";
            this.superTabItem1.UseVisualStyleBackColor = true;
            // 
            // superTabItem2
            // 
            this.superTabItem2.Location = new System.Drawing.Point(4, 4);
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Padding = new System.Windows.Forms.Padding(3);
            this.superTabItem2.Size = new System.Drawing.Size(976, 0);
            this.superTabItem2.TabIndex = 1;
            this.superTabItem2.Text = "我的云端文件";
            this.superTabItem2.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.superTabStripSwitch);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 408);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(984, 29);
            this.panel3.TabIndex = 17;
            // 
            // frmMyFilesContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(984, 437);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.MinimizeBox = false;
            this.Name = "frmMyFilesContainer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "我的云端文件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMyFilesContainer_FormClosed);
            this.superTabStripSwitch.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panel1;
        private TabControl superTabStripSwitch;
        private TabPage superTabItem1;
        private TabPage superTabItem2;
        private Panel panel3;

    }
}
