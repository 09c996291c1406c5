/*
 * Borderless, always-on-top, slightly translucent window centred on screen. Its only content is a
 * progress bar that fills the whole client area. Callers drive it through the public progressBarX1
 * field.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Components.OtherUserControl
{
    /// <summary>
    /// 弹出阻塞进度框
    /// </summary>
    public class progressBarForm : Form
    {
        private IContainer components;

        /// <summary>
        /// Public so callers can set Value and Maximum directly. Dock Fill keeps it matching the
        /// form's 616x25 client area.
        /// </summary>
        public ProgressBar progressBarX1;

        /// <summary>
        /// 初始化表单
        /// </summary>
        public progressBarForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.progressBarX1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBarX1
            // 
            this.progressBarX1.Dock = DockStyle.Fill;
            this.progressBarX1.Location = new Point(0, 0);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new Size(616, 25);
            this.progressBarX1.TabIndex = 5;
            // 
            // progressBarForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(616, 25);
            this.Controls.Add(this.progressBarX1);
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "progressBarForm";
            this.Opacity = 0.95D;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "进度";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
