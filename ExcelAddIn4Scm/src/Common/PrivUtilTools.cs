using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using Velnera.Common;
using Velnera.Utils;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// The add-in's shared helpers: message boxes, Excel's cursor and alerts, the settings ini files
    /// (the one beside the add-in and each member's own copies), the price number format, the
    /// member's files kept on the server, and the Excel templates embedded in the add-in.
    /// </summary>
    public static class PrivUtilTools
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PrivUtilTools));
        private const string Caption = "提示";

        /// <summary>The settings file beside the add-in, also the seed of each member's copy.</summary>
        public static string settingFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MySetting.ini");

        /// <summary>Where each member's files are kept: userInfoPath\tenant id\member id\type\file.</summary>
        public static string userInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ExWinner", "UserInfo");

        /// <summary>The file in use: the settings read and written below, or a picture or logo just fetched.</summary>
        public static string userFilePath = "";

        #region 消息框
        public static void MessageBoxShowInformation(string text)
        {
            MessageBoxShowInformation(null, text);
        }

        public static void MessageBoxShowInformation(object owner, string text)
        {
            MessageBox.Show(owner as IWin32Window, text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void MessageBoxShowWarning(string text)
        {
            MessageBoxShowWarning(null, text);
        }

        public static void MessageBoxShowWarning(object owner, string text)
        {
            MessageBox.Show(owner as IWin32Window, text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void MessageBoxShowError(string text)
        {
            MessageBoxShowError(null, text);
        }

        public static void MessageBoxShowError(object owner, string text)
        {
            MessageBox.Show(owner as IWin32Window, text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static Form _alert;

        /// <summary>Shows a small "please wait" window that closes itself after the given seconds or at CloseAlert.</summary>
        public static void ShowLoadAlert(string title, string text, int seconds)
        {
            CloseAlert();
            Form alert = new Form();
            alert.Text = title;
            alert.Size = new Size(300, 100);
            alert.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            alert.StartPosition = FormStartPosition.CenterScreen;
            alert.TopMost = true;
            alert.ShowInTaskbar = false;
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Text = text;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            alert.Controls.Add(label);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = seconds * 1000;
            timer.Tick += delegate { timer.Stop(); alert.Close(); };
            alert.FormClosed += delegate { timer.Dispose(); };
            _alert = alert;
            timer.Start();
            alert.Show();
        }

        public static void CloseAlert()
        {
            if (_alert != null && !_alert.IsDisposed)
            {
                _alert.Close();
            }
            _alert = null;
        }
        #endregion

        #region Excel
        public static void SetApplicationCursorWait(bool wait = true)
        {
            Globals.ThisAddIn.Application.Cursor = wait ? Microsoft.Office.Interop.Excel.XlMousePointer.xlWait : Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
        }

        public static void SetApplicationDisplayAlerts(bool display)
        {
            Globals.ThisAddIn.Application.DisplayAlerts = display;
        }

        /// <summary>The price format for the number of decimals set by the user, e.g. 2 gives "0.00_ ".</summary>
        public static string GetNumberFormatLocal()
        {
            int decimals = MyConfigCache.NumberDecimal;
            return (decimals > 0 ? "0." + new string('0', decimals) : "0") + "_ ";
        }

        /// <summary>Drops the characters a sheet name may not hold (\ / ? * [ ] : ') and keeps at most 31;
        /// a name with no letter or digit left gives "".</summary>
        public static string FilterSpecial(string name)
        {
            string filtered = Regex.Replace(name ?? "", @"[\\/\?\*\[\]:']", "").Trim();
            if (filtered.Length > 31) filtered = filtered.Substring(0, 31).Trim();
            foreach (char c in filtered)
            {
                if (char.IsLetterOrDigit(c)) return filtered;
            }
            return string.Empty;
        }

        [DllImport("imm32.dll")]
        public static extern IntPtr ImmGetContext(IntPtr hWnd);

        [DllImport("imm32.dll")]
        public static extern bool ImmGetOpenStatus(IntPtr hIMC);

        [DllImport("imm32.dll")]
        public static extern bool ImmSetOpenStatus(IntPtr hIMC, bool fOpen);
        #endregion

        #region 配置文件
        /// <summary>
        /// The settings in use: userFilePath when it names a settings file (it also names the logo or picture the
        /// last logo lookup found), else the file beside the add-in.
        /// </summary>
        private static string SettingsInUse
        {
            get { return userFilePath != null && userFilePath.EndsWith(".ini", StringComparison.OrdinalIgnoreCase) ? userFilePath : settingFile; }
        }

        /// <summary>A value of the settings in use; "" when absent.</summary>
        public static string getConfigFileValue(string section, string key)
        {
            return ReadIni(SettingsInUse, section, key);
        }

        /// <summary>Writes a value into the settings in use.</summary>
        public static void WritePerConfigure(string section, string key, string value)
        {
            WriteIni(SettingsInUse, section, key, value);
        }

        public static void SetLastOpenFile(string fileName)
        {
            WritePerConfigure("MySection", "LastOpenFile", fileName);
        }

        /// <summary>The hotkeys to register, comma separated.</summary>
        public static string HotKeyList
        {
            get { return getConfigFileValue("MySection", "HotKey"); }
        }

        public static bool GetSaveWinnerFile()
        {
            string value = getConfigFileValue("MySection", "SaveWinnerFile");
            return value == "" || Convert.ToBoolean(value);
        }

        public static int GetNumberDecimal()
        {
            string value = getConfigFileValue("MySection", "NumberDecimal");
            return value == "" ? 2 : Convert.ToInt32(value);
        }

        public static bool GetAutoOpenLastFile()
        {
            string value = getConfigFileValue("MySection", "AutoOpenLastFile");
            return value != "" && Convert.ToBoolean(value);
        }

        public static string GetMarkedFormulaType()
        {
            string value = getConfigFileValue("MySection", "MarkedFormulaType");
            return value == "" ? MyConfigCache.MarkedFormulaType : value;
        }

        // The company details are kept in the member's MyFacSetting.ini (frmMyFactoryInfo).
        public static string GetFactoryName() { return GetFactoryInfo("FactoryName"); }
        public static string GetFactoryBidder() { return GetFactoryInfo("FactoryBidder"); }
        public static string GetFactoryEnglishName() { return GetFactoryInfo("FactoryEnglishName"); }
        public static string GetFactoryContact() { return GetFactoryInfo("FactoryContact"); }
        public static string GetFactoryAddress() { return GetFactoryInfo("FactoryAddress"); }
        public static string GetFactoryFax() { return GetFactoryInfo("FactoryFax"); }
        public static string GetProjectContent() { return GetFactoryInfo("ProjectContent"); }

        private static string GetFactoryInfo(string key)
        {
            string folder = MemberFolder(RibbonScm.mInstance.m_DataLayer, "MySetting");
            return folder == null ? "" : ReadIni(Path.Combine(folder, "MyFacSetting.ini"), "MyFactoryInfo", key);
        }

        private static string ReadIni(string file, string section, string key)
        {
            if (!File.Exists(file)) return "";
            string current = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }

        private static void WriteIni(string file, string section, string key, string value)
        {
            List<string> lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
            int sectionLine = -1;
            int end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (sectionLine >= 0)
                    {
                        end = i;
                        break;
                    }
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase)) sectionLine = i;
                }
                else if (sectionLine >= 0 && line.IndexOf('=') > 0
                    && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    end = -1;
                    lines[i] = key + "=" + value;
                    break;
                }
            }
            if (end >= 0)
            {
                if (sectionLine < 0)
                {
                    lines.Add("[" + section + "]");
                    end = lines.Count;
                }
                lines.Insert(end, key + "=" + value);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, lines.ToArray());
        }
        #endregion

        #region 云端文件
        /// <summary>The member's folder for files of one type ("MySetting", "logo", "picture"), or for
        /// "ProjectFeeXml" the fee formula folder; null before login.</summary>
        private static string MemberFolder(DataLayer2 dataLayer, string type)
        {
            if (type == "ProjectFeeXml") return AdjustPriceControl.ProjectFeeHelper.basePath;
            if (dataLayer == null || dataLayer.CurrentMemberDTO == null) return null;
            return Path.Combine(userInfoPath, dataLayer.CurrentMemberDTO.F_Tenant_ID.ToString(), dataLayer.CurrentMemberDTO.F_Member_ID.ToString(), type);
        }

        /// <summary>
        /// The member's file of this type (the named one, or for a null name the one file of that type, as
        /// the logo): the local copy when there is one, else the copy kept on the server. Sets userFilePath
        /// to it and returns its path; null (userFilePath untouched) when there is none.
        /// </summary>
        public static string GetWinnerFileAndType(DataLayer2 dataLayer, string fileName, string type)
        {
            string folder = MemberFolder(dataLayer, type);
            if (folder == null) return null;
            string path = null;
            if (fileName != null)
            {
                if (File.Exists(Path.Combine(folder, fileName))) path = Path.Combine(folder, fileName);
            }
            else if (Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0)
            {
                path = Directory.GetFiles(folder)[0];
            }
            if (path == null) return DownloadWinnerFileAndType(dataLayer, fileName, type);
            userFilePath = path;
            return path;
        }

        /// <summary>
        /// Fetches the member's file of this type from the server (uploaded zipped, handed back as sent) into the member's folder,
        /// sets userFilePath to it and returns its path; null when the server has none.
        /// </summary>
        public static string DownloadWinnerFileAndType(DataLayer2 dataLayer, string fileName, string type)
        {
            string folder = MemberFolder(dataLayer, type);
            if (folder == null) return null;
            if (dataLayer.DownloadWinnerFileAndType(fileName, type) != DataLayerResult.Succeed) return null;
            string name = string.IsNullOrEmpty(dataLayer.downFileName) ? fileName : Path.GetFileName(dataLayer.downFileName);
            // A removed file is kept on the server as one byte (frmMyFactoryInfo.bt_setupLogo).
            if (string.IsNullOrEmpty(name) || dataLayer.winnerFileBuffer == null || dataLayer.winnerFileBuffer.Length <= 1) return null;
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, ZipUtils.DeCompress(dataLayer.winnerFileBuffer));
            userFilePath = path;
            return path;
        }
        #endregion

        #region 模板
        /// <summary>
        /// Writes the Excel template embedded in the add-in under this name (e.g. "空文档模板07.xlsx") to the
        /// temp folder and returns that file's path; the callers check that the file exists.
        /// </summary>
        public static string GetManifestResourceStream(string fileName)
        {
            string path = Path.Combine(Path.GetTempPath(), "ExWinner", fileName);
            Assembly assembly = typeof(PrivUtilTools).Assembly;
            string resource = Array.Find(assembly.GetManifestResourceNames(), name => name.EndsWith(fileName));
            if (resource != null)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (Stream stream = assembly.GetManifestResourceStream(resource))
                    using (FileStream file = new FileStream(path, FileMode.Create))
                    {
                        stream.CopyTo(file);
                    }
                }
                catch (IOException ex)
                {
                    // The copy written before is still open; it is the same template.
                    log.Error(ex);
                }
            }
            return path;
        }
        #endregion
    }
}
