/*
 * Launches external targets from a Windows desktop process through Win32 and shell calls. URLs are
 * handed to ShellExecute, and web pages open in Internet Explorer with the registry's default
 * browser as the fallback. Windows of a named process are minimized by posting a system command to
 * them. OpenDalritec reads its address from GlobalDefines and goes through OpenWebSite, which uses
 * the two browser-path helpers.
 */
using System;
using System.Text;
using System.Web;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace Velnera.Utils
{
    /// <summary>
    /// 通用类
    /// </summary>
    public class OtherCommonUtils
    {
        #region API

         /// <summary>
         /// Standard Win32 values: posting WM_SYSCOMMAND with SC_MINIMIZE or SC_MAXIMIZE as wParam
         /// asks a window to minimize or maximize.
         /// </summary>
         public const Int32 WM_SYSCOMMAND = 0x0112;
         public const Int32 SC_MINIMIZE = 0xF020;
         public const Int32 SC_MAXIMIZE = 0xF030;

        /// <summary>
        /// ShellExecute's return value above 32 means success, but the callers here ignore it.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int ShellExecute(IntPtr hwnd, StringBuilder lpszOp, StringBuilder lpszFile, StringBuilder lpszParams, StringBuilder lpszDir, int FsShowCmd);

        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        [DllImport("User32.dll ")]

        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern Int32 SendMessage(IntPtr HWnd, UInt32 Msg, Int32 WParam, Int32 LParam);


        #endregion

        #region 功能

        /// <summary>
        /// 打开QQ
        /// </summary>
        public static void QQ(string qqNumber)
        {
            // A zero hwnd launches without an owner window, and show command 1 displays it
            // normally. The number goes into the custom-scheme URI unchanged, for whatever handler
            // the shell has registered for that scheme.
            ShellExecute(IntPtr.Zero, new StringBuilder("open"), new StringBuilder("tencent://message/?uin=" + qqNumber), new StringBuilder(""), new StringBuilder(""), 1);
        }

        /// <summary>
        /// 打开QQ群
        /// </summary>
        public static void QQGroup(string qqGroupNumber)
        {
            ShellExecute(IntPtr.Zero, new StringBuilder("open"), new StringBuilder("http://qun.qq.com/#jointhegroup/gid/" + qqGroupNumber), new StringBuilder(""), new StringBuilder(""), 1);
        }
        /// <summary>
        /// 打开QQ群
        /// </summary>
        public static void QQGroup()
        {
            // Fixed invite link; this overload takes no number.
            string url = "http://jq.qq.com/?_wv=1027&k=2D39Qd8";
            ShellExecute(IntPtr.Zero, new StringBuilder("open"), new StringBuilder(url), new StringBuilder(""), new StringBuilder(""), 1);
        }

        /// <summary>
        /// 打开dq123网站
        /// </summary>
        public static void OpenDalritec()
        {
            string url = GlobalDefines.Dq123WebUrl;
            OpenWebSite(url);
        }

        public static void OpenWebSite(string url)
        {
            // If iexplore.exe cannot start, the default browser is started and the original
            // exception is rethrown. The caller therefore sees an exception even when the fallback
            // opened the page.
            try
            {
                //打开ie浏览器
                Process.Start(GetIEFilePath(), url);
            }
            catch (Exception ex)
            {
                //打开默认浏览器
                Process.Start(GetDefaultWebBrowserFilePath(), url);
                throw ex;
            }
        }

        public static string GetDefaultWebBrowserFilePath()
        {
            // A missing key throws. A quoted command yields only the text inside the first pair of
            // quotes; an unquoted command is returned whole, arguments included.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command", false);
            string path = key.GetValue("").ToString();
            if (path.Contains("\""))
            {
                path = path.TrimStart('\"');
                path = path.Substring(0, path.IndexOf('\"'));
            }
            key.Close();
            return path;
        }

        /// <summary>
        /// SpecialFolder.ProgramFiles follows the process bitness, so a 32-bit process on 64-bit
        /// Windows gets the x86 Program Files folder.
        /// </summary>
        public static string GetIEFilePath()
        {
            //C:\Program Files\Internet Explorer\iexplore.exe
            return  System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\iexplore.exe");
        }
        
        /// <summary>
        /// 最小化程序
        /// </summary>
        /// <param name="processName">进程名</param>
        public static void MiniMizeAppication(string processName)
        {
            // processName is given without ".exe"; when no process matches, the loop simply does
            // nothing.
            System.Diagnostics.Process[] blackboard = System.Diagnostics.Process.GetProcessesByName(processName);

            if (blackboard != null)
            {
                IntPtr w;
                foreach (Process p in blackboard)
                {
                    // FindWindow matches by title alone, so the handle may belong to another
                    // window with the same title. PostMessage returns without waiting for the
                    // window to act.
                    w = FindWindow(null, p.MainWindowTitle);
                    PostMessage(w, WM_SYSCOMMAND, SC_MINIMIZE, 0);

                }
            }
        }
        #endregion

    }

}
