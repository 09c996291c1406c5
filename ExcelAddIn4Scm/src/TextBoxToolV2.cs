/*
 * Extension methods that set or clear a text box's cue banner, the grey hint Windows shows while
 * the box is empty, by sending EM_SETCUEBANNER to its window handle.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace ExcelAddIn4Scm
{
    public static class TextBoxToolV2
    {
        #region Windows API

        const int EM_SETCUEBANNER = 0x1501;

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);

        #endregion
        /// <summary>
        /// Passing wParam 0 hides the hint while the box has focus.
        /// </summary>
        public static void SetWatermark(this TextBox textBox, string watermark)
        {
            SendMessage(textBox.Handle, EM_SETCUEBANNER, 0, watermark);
        }
        public static void ClearWatermark(this TextBox textBox)
        {
            SendMessage(textBox.Handle, EM_SETCUEBANNER, 0, string.Empty);
        }
    }
}
