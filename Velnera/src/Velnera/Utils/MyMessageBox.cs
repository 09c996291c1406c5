using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnera.Utils
{
    /// <summary>
    /// The programs' message boxes (with the program's caption) and short toast notices shown
    /// over a control.
    /// </summary>
    public class MyMessageBox
    {
        /// <summary>
        /// Every box below reads this field when shown, so assigning it changes the caption of all
        /// later boxes.
        /// </summary>
        public static string Caption = "提示";

        public static void MessageBoxShowError(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void MessageBoxShowError(IWin32Window owner, string text)
        {
            MessageBox.Show(owner, text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void MessageBoxShowWarning(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void MessageBoxShowInformation(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Asks a yes/no question.</summary>
        public static DialogResult MessageBoxShowQuestion(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>Asks a yes/no question; with topMost the box stays above other windows.</summary>
        public static DialogResult MessageBoxShowQuestion(bool topMost, string text)
        {
            if (!topMost) return MessageBoxShowQuestion(text);
            // This hidden form only serves as a top-most owner for the box. It is disposed as soon
            // as the modal box returns.
            using (Form owner = new Form { TopMost = true, ShowInTaskbar = false })
            {
                return MessageBox.Show(owner, text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        /// <summary>Shows text over the middle of the control for a few seconds.</summary>
        public static void ShowToastNotification(Control control, string text)
        {
            ShowToast(control, text, null);
        }

        /// <summary>Same as ShowToastNotification, with an information icon before the text.</summary>
        public static void ShowToastNotificationAddIcon(Control control, string text)
        {
            ShowToast(control, text, SystemIcons.Information);
        }

        private static void ShowToast(Control control, string text, Icon icon)
        {
            // A left padding of 30 instead of 10 leaves room for the icon drawn at the left.
            Label label = new Label
            {
                AutoSize = true,
                Text = text,
                BackColor = Color.FromArgb(64, 64, 64),
                ForeColor = Color.White,
                Padding = new Padding(icon == null ? 10 : 30, 8, 10, 8),
            };
            if (icon != null)
            {
                label.Image = icon.ToBitmap();
                label.ImageAlign = ContentAlignment.MiddleLeft;
            }
            // Added before measuring so the label takes its font from the control and
            // PreferredWidth matches what is drawn.
            control.Controls.Add(label);
            // Centred in the client area; for example, 400 wide with a 120-wide label gives x =
            // 140. Max clamps to the top-left when the label is larger.
            label.Location = new Point(Math.Max(0, (control.ClientSize.Width - label.PreferredWidth) / 2),
                Math.Max(0, (control.ClientSize.Height - label.PreferredHeight) / 2));
            label.BringToFront();
            // A Windows Forms timer ticks on the UI thread, so the label can be removed there.
            // Each call makes its own label and timer.
            Timer timer = new Timer { Interval = 3000 };
            timer.Tick += delegate
            {
                // Disposed first so the handler runs only once.
                timer.Dispose();
                control.Controls.Remove(label);
                label.Dispose();
            };
            timer.Start();
        }
    }
}
