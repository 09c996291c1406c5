/*
 * Tiny borderless 100x10 progress window, hidden from the taskbar and without an icon. With
 * StartPosition Manual, callers place it themselves and drive it through the public progressBar1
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
    public class progressBarForm2 : Form
    {
        private IContainer components;

        public ProgressBar progressBar1;
        /// <summary>
        /// Every repaint resets the client area to 100x10 to match the undocked bar's fixed size.
        /// For example, a resize to 120x30 reverts at the next paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //resize 
            if (ClientSize.Width != 100 || ClientSize.Height != 10)
            {
                ClientSize = new Size(100, 10);
            }
            base.OnPaint(e);
        }
        public progressBarForm2()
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
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(0, 0);
            this.progressBar1.Margin = new Padding(0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(100, 10);
            this.progressBar1.Step = 5;
            this.progressBar1.TabIndex = 0;
            // 
            // progressBarForm2
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(100, 10);
            this.Controls.Add(this.progressBar1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "progressBarForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "progressBarForm2";
            this.ResumeLayout(false);

        }
    }
}
