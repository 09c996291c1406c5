/*
 * Launches Excel for the ExWinner add-in after an optional update check. Main first tests
 * connectivity. When offline it goes straight to RunExe. When online it reads the update address
 * from ExWinner.dll.config, wires the FSLib updater events, reports the installed ExWinner.dll
 * file version, starts the check and parks the main thread. Every updater outcome except the start
 * of an external updater funnels into RunExe, which repairs the Excel add-in and VSTO registry
 * entries, starts Excel.exe and then ends the process with Environment.Exit.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Management;
using Microsoft.Win32;
using Velnera.Utils;

using FSLib.App.SimpleUpdater;
using System.Net.NetworkInformation;
using System.Threading;

namespace Velnera.AppUpdater
{
    /// <summary>
    /// Static Win32 wrappers and helpers for keyboard, input-method and connectivity state; of
    /// these, AppStart calls only IsConnected.
    /// </summary>
    public class API
    {
        #region
        /// <summary>
        /// 设置cookie值，同一域名共享同一cookie，当值为null或""的时候，设置为清除用户cookie
        /// </summary>
        /// <param name="lpszUrlName">网页</param>
        /// <param name="lbszCookieName">cookie名字</param>
        /// <param name="lpszCookieData">cookie信息</param>
        /// <returns></returns>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);
        #endregion
        /// <summary>
        /// 键盘按键状态
        /// </summary>
        /// <param name="keyCode"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern short GetKeyState(int keyCode);
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
        private const int KEYEVENTF_EXTENDEDKEY = 0x1;
        private const int KEYEVENTF_KEYUP = 0x2;
        private const int VK_NUMLOCK = 144;//小键盘锁定键
        private const int VK_CAPITAL = 20;//大写键锁定键
        private const int VK_SCROLL = 145;//滚动锁定键

        #region
        [DllImport("imm32.dll")]//点击控件的句柄得到输入法的状态
        internal static extern System.IntPtr ImmGetContext(System.IntPtr hwnd);
        [DllImport("imm32.dll")]//得到输入法的状态
        internal static extern bool ImmGetOpenStatus(System.IntPtr himc);
        [DllImport("imm32.dll")]//设置输入法的状态
        internal static extern bool ImmSetOpenStatus(System.IntPtr himc, bool b);
        [DllImport("imm32.dll")]//得到输入法的信息
        internal static extern bool ImmGetConversionStatus(System.IntPtr himc, ref int lpdw, ref int lpdw2);
        [DllImport("imm32.dll")]//模拟输入法热键处理
        internal static extern int ImmSimulateHotKey(System.IntPtr hwnd, int lngHotkey);

        /// <summary>
        /// FULLSHAPE and CHINESE are bit masks tested against the conversion mode read by
        /// ImmGetConversionStatus; the two TOGGLE values are hotkey IDs passed to
        /// ImmSimulateHotKey.
        /// </summary>
        private const int IME_CMODE_FULLSHAPE = 0X8;
        private const int IME_CHOTKEY_SHAPE_TOGGLE = 0X11;
        private const int IME_CHINESE = 0X400;
        private const int IME_CHINESE_TOGGLE = 0X12;
        #endregion


        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int description, int reservedValue);

        /// <summary>  
        /// 判断小键盘灯是否开启
        /// </summary>  
        /// <returns>小键盘灯开关true false</returns>  
        public static bool KeyStateNumLock_IsOpen()
        {
            // GetKeyState returns a short whose high bit means the key is down and whose low bit
            // means it is toggled; masking with 0xffff and testing for non-zero makes this true
            // when Num Lock is toggled on or is being held.
            return (GetKeyState(VK_NUMLOCK) & 0xffff) != 0;
        }

        public static void SetImm4ModelInput(IntPtr hwnd)
        {
            IntPtr ct = API.ImmGetContext(hwnd);//得到输入法上下文句柄
            // Nothing changes when the IME is closed or its conversion status cannot be read; each
            // toggle is simulated only when its mode bit is set, so a window already in half-width
            // English mode is left alone.
            if (API.ImmGetOpenStatus(ct))//判断输入法的打开状态
            {
                int conv = 0, sent = 0;
                var b = API.ImmGetConversionStatus(ct, ref conv, ref sent);
                if (b)
                {
                    // Example: conv = 0x408 has both bits set, so both hotkeys are sent, first the
                    // shape toggle and then the language toggle.
                    if ((conv & API.IME_CMODE_FULLSHAPE) > 0)//全角时
                    {
                        API.ImmSimulateHotKey(hwnd, API.IME_CHOTKEY_SHAPE_TOGGLE);//转半角

                    }
                    if ((conv & API.IME_CHINESE) > 0)//中文时
                    {
                        API.ImmSimulateHotKey(hwnd, API.IME_CHINESE_TOGGLE);//转英文

                    }
                }
            }
        }


        public static void SetEnglishInput()
        {
            // SendWait returns only after the keystrokes have been processed, and they go to
            // whichever window has focus rather than to a specific handle.
            SendKeys.SendWait("^ +");//^设置Ctrl，+设置Shift，%设置Alt   设置ctrl+shift
        }



        #region 判断上网状态
        /// <summary>
        /// 判断上网状态
        /// </summary>
        /// <returns></returns>
        public static bool IsConnected2()
        {
            int i = 0;
            // The connection-flags output is discarded; only the Boolean return value decides the
            // result.
            if (InternetGetConnectedState(out i, 0))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取IE代理服务器
        /// </summary>
        /// <returns></returns>
        public static string GetIEProxy()
        {
            string ieProxy = "";
            try
            {
                // Any failure lands in the empty catch and callers simply get "": a missing key, a
                // missing ProxyEnable or ProxyServer value, or refused write access (the key is
                // opened writable).
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings", true);
                // ProxyEnable is compared as text, so any value other than "0" counts as enabled.
                if (reg.GetValue("ProxyEnable").ToString() != "0")
                {
                    ieProxy = reg.GetValue("ProxyServer").ToString();
                }
            }
            catch
            {
            }
            return ieProxy;
        }

        /// <summary>
        /// 设置了代理时视为已连接，否则通过Ping判断
        /// </summary>
        /// <returns></returns>
        public static bool IsConnected()
        {
            try
            {
                // A configured IE proxy is taken as proof of connectivity without any probe; only
                // when no proxy is set does the method ping a fixed public host.
                string ieProxy = GetIEProxy();
                if (string.IsNullOrEmpty(ieProxy))
                {
                    Ping pingSender = new Ping();
                    // Ping.Send blocks for up to its default timeout, so startup can pause here
                    // when the network is down; any exception it throws is mapped to false by the
                    // catch below.
                    PingReply reply = pingSender.Send("114.114.114.114");
                    if (reply.Status != IPStatus.Success)
                    {
                        return false;
                    }
                    return true;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

    }
}

namespace Velnera.AppUpdater
{
    /// <summary>
    /// Main drives the update check, and the updater event handlers together with RunExe are what
    /// end the process.
    /// </summary>
    public class AppStart
    {
        /// <summary>
        /// Add-in assembly in the startup folder whose file version is reported to the updater as
        /// the current version.
        /// </summary>
        private static string AppExeName = "ExWinner.dll";
        /// <summary>
        /// Default update manifest address; Main replaces it with the UpdateUrl entry from
        /// ExWinner.dll.config when one exists.
        /// </summary>
        private static string updateUrl = "http://203.0.113.10:8585/Updates/ExWinner/update.xml";
        private const string RegKey = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths";
        /// <summary>
        /// Assigned by Main just before it blocks and aborted by updater_ExternalUpdateStarted; it
        /// is null until Main reaches that point.
        /// </summary>
        private static Thread mainThread = null;

        /// <summary>未发现更新时启动Excel</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void updater_NoUpdatesFound(object sender, EventArgs e)
        {
            // Every outcome handler except ExternalUpdateStarted calls RunExe, so Excel is opened
            // whether an update was applied, cancelled, absent or failed.
            RunExe();
        }
        /// <summary>外部更新程序启动后，结束本启动程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void updater_ExternalUpdateStarted(object sender, EventArgs e)
        {
            try
            {
                // If this event fires before Main stores mainThread, the field is still null; the
                // resulting exception is caught here and the finally block still ends the process.
                mainThread.Abort();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // This path exits without calling RunExe, so it does not start Excel.
                Environment.Exit(0);
            }
        }

        /// <summary>点击不更新时</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void updater_UpdateCancelled(object sender, EventArgs e)
        {
            RunExe();
        }

        /// <summary>更新成功完成后启动Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void updater_UpdateFinished(object sender, EventArgs e)
        {
            RunExe();
        }

        /// <summary>
        /// Shared exit path: it opens Excel through OpenInExcel, shows an error box if that throws,
        /// and always terminates the process, so callers never get control back.
        /// </summary>
        private static void RunExe()
        {
            // OpenInExcel logs its own start failures and shows its own warning when no install is
            // found, so this catch sees only exceptions that escape it, such as a null InstallRoot
            // value or a failed registry read.
            try
            {
                // The empty file name makes Excel start without a document argument.
                OpenInExcel("");
            }
            catch
            {
                MessageBox.Show("无法启动Excel，请重新安装MS Office软件！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 启动检查自动更新程序
        /// </summary>
        /// <param name="args"></param>
        private static void Main(string[] args)
        {
            // The whole flow sits in one try. An exception anywhere, such as a missing config
            // file, a malformed entry or an unreadable version, is only logged, and the finally
            // block then exits without opening Excel.
            try
            {
                // Offline path: no update check is made. The warning appears only when the user
                // has not configured a network type, and Excel is launched either way.
                if (API.IsConnected() == false)
                {
                    if (!HasNetSet())
                        MessageBox.Show("网络连接失败，请检查网络或设置代理上网！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // RunExe exits the process, so control never reaches the update branch below.
                    RunExe();
                }
                else
                {
                    string fileName = Application.StartupPath + "\\" + "ExWinner.dll.config";
                    XmlDocument doc = new XmlDocument();
                    doc.Load(fileName);
                    // Every add element anywhere in the document is scanned; the first one whose
                    // key attribute is UpdateUrl wins and the loop stops.
                    XmlNodeList nodeList = doc.SelectNodes("//add");
                    foreach (XmlNode node in nodeList)
                    {
                        if (node.SelectSingleNode("@key") != null)
                        {


                            string key = node.SelectSingleNode("@key").Value;


                            if (key == "UpdateUrl")
                            {
                                // An UpdateUrl element without a value attribute throws here and
                                // ends the run through the catch below.
                                updateUrl = node.SelectSingleNode("@value").Value;
                                break;
                            }

                        }
                    }
                    // All handlers must be attached before CheckUpdateSimple runs, because the
                    // outcome of the check is reported only through these events.
                    var updater = Updater.Instance;
                    updater.Error += new EventHandler(updater_Error);
                    updater.NoUpdatesFound += new EventHandler(updater_NoUpdatesFound);
                    updater.UpdateFinished += new EventHandler(updater_UpdateFinished);
                    updater.UpdateCancelled += new EventHandler(updater_UpdateCancelled);
                    updater.ExternalUpdateStarted += new EventHandler(updater_ExternalUpdateStarted);
                    updater.Context.AutoKillProcesses = true;//自动关闭所有目标程序路径下的进程，如：Excel进程
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, AppExeName));
                    updater.Context.CurrentVersion = new Version(versionInfo.FileVersion);//获取ExWinner版本号
                    Updater.CheckUpdateSimple(updateUrl);
                    // Joining the current thread never completes, so the main thread stays parked
                    // here while the updater works. The process ends only when a handler calls
                    // Environment.Exit or aborts this thread.
                    mainThread = Thread.CurrentThread;//Updater线程继续运行
                    mainThread.Name = "ExWinner";
                    mainThread.Join();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // These lines run whenever the try block ends, including through the abort raised
                // by updater_ExternalUpdateStarted; two rounds of collection and finalizer waits
                // happen before the process exits.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Update errors are not shown to the user; Excel is started with the add-in version
        /// already installed.
        /// </summary>
        private static void updater_Error(object sender, EventArgs e)
        {
            RunExe();
        }

        #region 关闭进程


        #region 判断操作系统是32位还是64位
        /// <summary>
        /// 判断操作系统是32位还是64位
        /// </summary>
        /// <returns></returns>
        private static string Distinguish64or32System()
        {
            // Queries WMI Win32_Processor for AddressWidth and returns "32" or "64" as text, or ""
            // when the query fails.
            try
            {
                string addressWidth = string.Empty;
                ConnectionOptions conn = new ConnectionOptions();
                //连接本机的 root\CIMV2 WMI 命名空间 
                ManagementScope scope = new ManagementScope(@"\\localhost", conn);
                ObjectQuery query = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection collection = searcher.Get();
                // With several processor instances, each one overwrites addressWidth, so the last
                // one reported wins; an empty collection leaves "".
                foreach (ManagementObject mo in collection)
                {
                    addressWidth = mo["AddressWidth"].ToString();
                }
                return addressWidth;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // Callers test only for "32". In OpenInExcel and CheckExWinnerReg, "" is handled
                // like a 64-bit system, while GetOfficeBit returns "32" for it.
                return string.Empty;
            }
        }
        #endregion


        #endregion

        #region 在excelc程序中打开ExWinner
        /// <summary>
        /// 在excel中用指定的程序打开特定的文件
        /// </summary>
        /// <param name="filename">文件名</param>
        private static void OpenInExcel(string filename)
        {
            // Finds the Excel install folder from the HKLM Office version keys, refreshes the
            // add-in registration, then starts Excel.exe with an optional quoted file argument.
            string defaultProgram = "";

            RegistryKey defaultHK = null;
            // On a 32-bit system the native Office key is read; on any other result, including "",
            // the WOW6432Node key is tried first.
            if (Distinguish64or32System() == "32")
            {
                RegistryKey civilExcelDefaultHK = Registry.LocalMachine;
                defaultHK = civilExcelDefaultHK.OpenSubKey(@"SOFTWARE\MicroSoft\Office");
            }
            else
            {
                RegistryKey civil64ExcelDefaultHK = Registry.LocalMachine;
                defaultHK = civil64ExcelDefaultHK.OpenSubKey(@"SOFTWARE\Wow6432Node\MicroSoft\Office");
            }

            if (defaultHK != null)
            {
                defaultProgram = GetExcelDir(defaultHK);
                // The fallback rereads the native key; on a 32-bit system that is the same key
                // again. If the first OpenSubKey returned null, no fallback happens and
                // defaultProgram stays "".
                if (defaultProgram == "")
                {
                    //未找到Excel时再查找默认Office路径
                    RegistryKey civilExcelDefaultHK = Registry.LocalMachine;
                    defaultHK = civilExcelDefaultHK.OpenSubKey(@"SOFTWARE\MicroSoft\Office");
                    defaultProgram = GetExcelDir(defaultHK);
                }

            }
            if (defaultProgram != "")
            {
                //设置自动加载
                ResetExWinnerRegWhenStart();
                // Registry repair runs only when an Excel folder was found, and it runs before
                // Excel starts, so the add-in settings are in place when Excel reads them.
                SetAutoLoad();

                // Set up start information
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // The InstallRoot value is concatenated without a separator, so it must end with a
                // backslash; GetExcelDir checks that Excel.exe exists using the same
                // concatenation.
                startInfo.FileName = defaultProgram + "Excel.exe"; ;
                if (!String.IsNullOrEmpty(filename))
                {
                    startInfo.Arguments = "\"" + filename + "\"";//将要打开的文件名传入进去
                }
                // UseShellExecute false starts the file directly as an executable rather than
                // through shell associations.
                startInfo.UseShellExecute = false;

                // start the process
                using (Process openProcess = new Process())
                {
                    // Disposing the Process object only releases its handle; the started Excel
                    // keeps running.
                    openProcess.StartInfo = startInfo;
                    try
                    {
                        openProcess.Start();
                    }
                    catch (Exception e)
                    {
                        // A start failure is only logged, and RunExe then exits without showing
                        // its error box.
                        Console.WriteLine("\n\nCould not start Excel process.");
                        Console.WriteLine(e);
                    }
                }
            }
            else
            {
                // Shown when no qualifying Excel folder was found; RunExe exits afterwards.
                MessageBox.Show("无法启动ExWinner，请重新安装MS Office2007、2010版本！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true only when the NetType value under the path from OtherUtils.GetProxyRegPath
        /// exists and is a non-empty string other than "0"; a missing key or value gives false.
        /// </summary>
        private static bool HasNetSet()
        {
            string RegPath = OtherUtils.GetProxyRegPath();

            var reg = Registry.CurrentUser.OpenSubKey(RegPath);
            if (reg != null)
            {
                string NetType = "";
                if (reg.GetValue("NetType") != null)
                {
                    // The cast needs a string-typed value; any other type throws, and the
                    // exception ends Main through its catch.
                    NetType = (string)reg.GetValue("NetType");
                }

                reg.Close();

                if (!string.IsNullOrEmpty(NetType) && NetType != "0")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the subkeys of an Office key, keeps only names that parse as numbers above 11, and
        /// reads the first value under &lt;n&gt;.0\Excel\InstallRoot.
        /// </summary>
        private static string GetExcelDir(RegistryKey excelKey)
        {
            string excelDir = "";
            if (excelKey != null)
            {
                string[] excelName = excelKey.GetSubKeyNames();
                foreach (var eName in excelName)
                {
                    int eNum = 11;
                    double num = 0;
                    // Example: subkey "14.0" parses to 14, which is above 11, so "14" + ".0" +
                    // "\Excel\InstallRoot" is opened; "11.0" and non-numeric names such as
                    // "Common" are skipped.
                    if (Double.TryParse(eName, out num) && num > eNum)
                    {
                        var excelDir2 = excelKey.OpenSubKey(num + ".0" + @"\Excel\InstallRoot");
                        if (excelDir2 != null && excelDir2.GetValueNames().Length > 0)
                        {
                            // Takes whichever value is listed first rather than a named one; a
                            // null value would throw here.
                            excelDir = excelDir2.GetValue(excelDir2.GetValueNames()[0]).ToString();
                            // The loop stops at the first version whose folder holds Excel.exe. If
                            // none does, the last InstallRoot read is still returned, and "" is
                            // returned only when no version key had values.
                            if (File.Exists(excelDir + "Excel.exe"))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return excelDir;
        }

        /// <summary>
        /// Works on three locations: HKCU, native HKLM and HKLM WOW6432Node. Only where the
        /// ExWinner add-in key already exists does it set ExWinner to LoadBehavior 3 and
        /// ExWinnerLoader to 0.
        /// </summary>
        private static void SetAutoLoad()
        {
            try
            {

                RegistryKey currentuserProgram = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\AddIns\ExWinner", true);
                if (currentuserProgram != null)
                {
                    // CreateSubKey opens the existing key for writing or creates it, so
                    // ExWinnerLoader is created if it is absent.
                    currentuserProgram = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Excel\AddIns\ExWinner");
                    currentuserProgram.SetValue("LoadBehavior", 3);
                    currentuserProgram = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Excel\AddIns\ExWinnerLoader");
                    currentuserProgram.SetValue("LoadBehavior", 0);
                }
                // All three blocks share one try, so an access error on HKLM, for example without
                // administrator rights, silently skips the remaining blocks.
                RegistryKey civilProgram = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\Excel\AddIns\ExWinner", true);
                if (civilProgram != null)
                {
                    civilProgram = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\Excel\AddIns\ExWinner");
                    civilProgram.SetValue("LoadBehavior", 3);
                    civilProgram = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\Excel\AddIns\ExWinnerLoader");
                    civilProgram.SetValue("LoadBehavior", 0);
                }
                RegistryKey civil64Program = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Office\Excel\AddIns\ExWinner", true);
                if (civil64Program != null)
                {
                    civil64Program = Registry.LocalMachine.CreateSubKey(@"Software\Wow6432Node\Microsoft\Office\Excel\AddIns\ExWinner");
                    civil64Program.SetValue("LoadBehavior", 3);
                    civil64Program = Registry.LocalMachine.CreateSubKey(@"Software\Wow6432Node\Microsoft\Office\Excel\AddIns\ExWinnerLoader");
                    civil64Program.SetValue("LoadBehavior", 0);
                }
            }
            catch
            {
            }


        }
        #endregion

        /// <summary>
        /// 启动ExWinner时还原或检查系统注册表
        /// </summary>
        private static void ResetExWinnerRegWhenStart()
        {
            // Order matters: Excel's disabled list is cleared first, then the add-in keys and the
            // VSTO trust and metadata are rewritten only when their checks fail, so a correct
            // registry is left untouched.
            EnabledDisabledItems();
            if (!CheckExWinnerReg())
                ResetExWinnerRegistry();
            if (!CheckVstoReg())
                ResetVstoRegistry();
        }

        /// <summary>
        /// 恢复Excel Disable的插件
        /// </summary>
        private static void EnabledDisabledItems()
        {
            // Scans the HKCU Office version keys above 11 and deletes every value under
            // Excel\Resiliency\DisabledItems except one literally named "(默认)".
            try
            {
                RegistryKey root = Registry.CurrentUser;
                RegistryKey versionKey = root.OpenSubKey(@"SOFTWARE\MicroSoft\Office");
                // A missing Office key leaves versionKey null and the exception is caught below;
                // any error stops processing of later versions.
                string[] versionNames = versionKey.GetSubKeyNames();
                foreach (var version in versionNames)
                {
                    int compareVersionNum = 11;
                    double num = 0;
                    if (Double.TryParse(version, out num) && num > compareVersionNum)
                    {
                        RegistryKey excelKey = versionKey.OpenSubKey(num + ".0" + @"\Excel\Resiliency\DisabledItems", true);
                        if (excelKey != null)
                        {
                            string[] subNames = excelKey.GetValueNames();
                            foreach (string subName in subNames)
                            {
                                if (subName != "(默认)")
                                    excelKey.DeleteValue(subName);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// 检查ExWinner AddIns注册表
        /// </summary>
        /// <param name="regOffice">office注册表路径</param>
        /// <param name="root">注册驳节点</param>
        /// <returns></returns>
        private static bool CheckExWinnerReg(string regOffice, RegistryKey root)
        {
            //指向AddIns
            regOffice += @"\AddIns";
            // Expects ExWinner with LoadBehavior 0 and ExWinnerLoader with LoadBehavior 3, the
            // pair WriteReg writes; a missing key, or a missing value read as "-1", fails the
            // check.
            RegistryKey addinsKey = root.OpenSubKey(regOffice + @"\ExWinner");
            if (addinsKey == null) return false;
            // Values are compared as text, so both DWORD 0 and the string "0" pass.
            string value = addinsKey.GetValue("LoadBehavior", "-1").ToString();
            if (value != "0") return false;
            addinsKey = root.OpenSubKey(regOffice + @"\ExWinnerLoader");
            if (addinsKey == null) return false;
            value = addinsKey.GetValue("LoadBehavior", "-1").ToString();
            if (value != "3") return false;
            return true;
        }

        private static bool CheckExWinnerReg()
        {
            // Chooses where the add-in keys live. It uses HKCU when Office 2007 is installed,
            // otherwise HKLM: the native view on 32-bit Windows or when Office 2010/2013 is
            // 64-bit, and WOW6432Node in other cases. ResetExWinnerRegistry repeats this choice,
            // and the two must stay in step.
            RegistryKey root;
            bool result = false;
            try
            {

                if (IsOfficeInstalled("2007"))
                {
                    root = Registry.CurrentUser;
                    result = CheckExWinnerReg(@"Software\Microsoft\Office", root);
                }
                else
                {
                    root = Registry.LocalMachine;
                    if (Distinguish64or32System() == "32")
                    {
                        result = CheckExWinnerReg(@"Software\Microsoft\Office", root);
                    }
                    else
                    {
                        // The comparison ignores case; either version being 64-bit selects the
                        // native view.
                        if (string.Compare(GetOfficeBit("2010"), "64", true) == 0 || string.Compare(GetOfficeBit("2013"), "64", true) == 0)
                        {
                            result = CheckExWinnerReg(@"Software\Microsoft\Office", root);
                        }
                        else
                        {
                            result = CheckExWinnerReg(@"Software\Wow6432Node\Microsoft\Office", root);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception counts as a failed check, which triggers ResetExWinnerRegistry.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Checks the InstallRoot Path of the mapped version in both the native and WOW6432Node
        /// HKLM views, and reports true if EXCEL.EXE exists in either.
        /// </summary>
        private static bool IsOfficeInstalled(string version)
        {

            string versionReg = GetMappedOfficeVersion(version);
            // Version names that GetMappedOfficeVersion does not know map to "" and count as not
            // installed.
            if (versionReg == "") return false;

            string excelPath = "", InstallRoot = "";
            RegistryKey root = null;
            RegistryKey versionKey = null;
            root = Registry.LocalMachine;
            versionKey = root.OpenSubKey(@"SOFTWARE\Microsoft\Office\" + versionReg + @"\Common\InstallRoot");
            if (versionKey != null)
            {
                // A key without a Path value throws here, and the exception reaches the caller's
                // catch.
                InstallRoot = versionKey.GetValue("Path").ToString();
                excelPath = Path.Combine(InstallRoot, "EXCEL.EXE");
                if (File.Exists(excelPath))
                {
                    return true;
                }
            }

            versionKey = root.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Office\" + versionReg + @"\Common\InstallRoot");
            if (versionKey != null)
            {
                InstallRoot = versionKey.GetValue("Path").ToString();
                excelPath = Path.Combine(InstallRoot, "EXCEL.EXE");
                if (File.Exists(excelPath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps "2007", "2010" and "2013" to the registry version keys 12.0, 14.0 and 15.0; any
        /// other input gives "".
        /// </summary>
        private static string GetMappedOfficeVersion(string version)
        {
            string versionReg = "";
            switch (version)
            {
                case "2007":
                    versionReg = "12.0";
                    break;
                case "2010":
                    versionReg = "14.0";
                    break;
                case "2013":
                    versionReg = "15.0";
                    break;
                default:
                    versionReg = "";
                    break;
            }
            return versionReg;
        }

        /// <summary>
        /// Returns "64" only on a 64-bit system where the native, non-WOW InstallRoot of that
        /// version holds EXCEL.EXE; every other case, including a failed WMI query, gives "32".
        /// </summary>
        private static string GetOfficeBit(string version)
        {
            RegistryKey excelKey = null;
            RegistryKey versionKey = null;
            string versionReg = GetMappedOfficeVersion(version);
            string SoftwareType = Distinguish64or32System();
            if (SoftwareType == "32")
            {
                return "32";
            }
            else if (SoftwareType == "64")
            {
                string excelPath = "", InstallRoot = "";
                excelKey = Registry.LocalMachine;
                versionKey = excelKey.OpenSubKey(@"SOFTWARE\Microsoft\Office\" + versionReg + @"\Common\InstallRoot");
                if (versionKey != null && versionKey.GetValue("Path") != null)
                {
                    InstallRoot = versionKey.GetValue("Path").ToString();
                    excelPath = Path.Combine(InstallRoot, "EXCEL.EXE");
                    if (File.Exists(excelPath))
                    {
                        return "64";
                    }
                }

                return "32";
            }
            else
            {
                return "32";
            }
        }

        /// <summary>
        /// 重置ExWinner ExWinner.vsto路径
        /// </summary>
        private static void ResetExWinnerRegistry()
        {
            // Writes the add-in keys into the same location CheckExWinnerReg inspects; any error
            // is logged and nothing further is attempted.
            try
            {
                RegistryKey root;
                //注册为当前用户 2007
                if (IsOfficeInstalled("2007"))
                {
                    root = Registry.CurrentUser;
                    root = root.CreateSubKey(@"Software\Microsoft\Office");//当key不存在时即创建该key
                    WriteReg(root);
                }
                else
                {
                    root = Registry.LocalMachine;
                    if (Distinguish64or32System() == "32")
                    {
                        root = root.CreateSubKey(@"Software\Microsoft\Office");//当key不存在时即创建该key
                        WriteReg(root);
                    }
                    else
                    {
                        if (string.Compare(GetOfficeBit("2010"), "64", true) == 0 || string.Compare(GetOfficeBit("2013"), "64", true) == 0)
                        {
                            root = root.CreateSubKey(@"Software\Microsoft\Office");//当key不存在时即创建该key
                            WriteReg(root);
                        }
                        else
                        {
                            root = root.CreateSubKey(@"Software\Wow6432Node\Microsoft\Office");//当key不存在时即创建该key
                            WriteReg(root);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Creates Excel\AddIns under the given Office key and writes ExWinnerLoader with
        /// LoadBehavior 3 and ExWinner with LoadBehavior 0, each with a vstolocal manifest path.
        /// </summary>
        private static void WriteReg(RegistryKey excelHK)
        {
            string addInRegPath = GetExWinnerDir();
            string addInsPath = addInRegPath + "ExWinnerLoader.vsto|vstolocal";
            string addInsPath2 = addInRegPath + "ExWinner.vsto|vstolocal";
            addInRegPath = addInRegPath.Replace("file:///", "");
            if (excelHK != null)
            {


                excelHK = excelHK.CreateSubKey("Excel");
                excelHK = excelHK.CreateSubKey("AddIns");

                RegistryKey addInKey = excelHK.CreateSubKey("ExWinnerLoader");
                if (addInKey != null)
                {
                    addInKey.SetValue("InstallPath", addInRegPath);
                    addInKey.SetValue("Description", "博远报价ExWinnerLoader");
                    addInKey.SetValue("FriendlyName", "博远报价ExWinnerLoader");
                    // Office treats LoadBehavior 3 as load at startup and 0 as not loaded, so
                    // Excel loads the loader directly and not ExWinner.
                    addInKey.SetValue("LoadBehavior", 3);
                    addInKey.SetValue("Manifest", addInsPath);
                }
                addInKey = excelHK.CreateSubKey("ExWinner");
                if (addInKey != null)
                {
                    addInKey.SetValue("InstallPath", addInRegPath);
                    addInKey.SetValue("Description", "博远报价ExWinner");
                    addInKey.SetValue("FriendlyName", "博远报价ExWinner");
                    addInKey.SetValue("LoadBehavior", 0);
                    addInKey.SetValue("Manifest", addInsPath2);
                }

            }
        }

        /// <summary>
        /// Turns the AppDomain base directory into a file URL with forward slashes and exactly one
        /// trailing slash.
        /// </summary>
        private static string GetExWinnerDir()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            path = path.Replace("\\", "/");

            // Trimming removes the trailing separator that BaseDirectory ends with, so the "/"
            // appended next is not doubled.
            path = path.Trim('/').Trim('\\');
            path = "file:///" + path + "/";
            return path;
        }

        #region vsto注册模拟受信
        /// <summary>
        /// 检查ExWinnerLoader.vsto注册表
        /// </summary>
        /// <returns></returns>
        private static bool CheckVstoReg()
        {
            // Returns true only when three things hold: the Inclusion entry under the fixed ID
            // holds the loader manifest URL, the loader's metadata has loadBehavior 3, and the
            // ExWinner metadata has 0. Any mismatch or exception returns false, and
            // ResetVstoRegistry then rewrites everything.
            try
            {
                string exWinnerPath = GetExWinnerDir();
                if (string.IsNullOrEmpty(exWinnerPath))
                {
                    return false;
                }
                string loaderVstoPath = exWinnerPath + "ExWinnerLoader.vsto";
                RegistryKey root = Registry.CurrentUser;
                RegistryKey vstoKey = root.OpenSubKey(@"Software\Microsoft\VSTO\Security\Inclusion");
                if (vstoKey == null)
                    return false;
                RegistryKey vstoKeyChild = vstoKey.OpenSubKey(@"509fbc82-dfe6-448d-b297-8bd691cfb6d9");
                if (vstoKeyChild == null)
                    return false;
                string value = vstoKeyChild.GetValue("Url", "").ToString();
                if (value != loaderVstoPath)
                    return false;
                // CreateSubKey opens or creates the key, so a missing metadata key reads as empty
                // and fails through the "-1" default.
                vstoKey = root.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata\{554E4F70-A9D8-4654-ADC1-D06355358360}");
                // Registry value names are case-insensitive, so this reads the "loadBehavior"
                // value that ResetVstoRegistry writes as the string "3".
                value = vstoKey.GetValue("LoadBehavior", "-1").ToString();
                if (value != "3")
                    return false;
                vstoKey = root.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata\{DE7CD91C-A3BC-4954-AC42-48169388085D}");
                value = vstoKey.GetValue("LoadBehavior", "-1").ToString();
                if (value != "0")
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 重置ExWinner注册信息中的ExWinnerLoader.vsto路径
        /// </summary>
        private static void ResetVstoRegistry()
        {
            // Rebuilds, under HKCU, the VSTO inclusion entries and solution metadata for both the
            // loader and the main manifest.
            try
            {
                string exWinnerPath = GetExWinnerDir();
                if (string.IsNullOrEmpty(exWinnerPath))
                {
                    return;
                }
                string loaderVstoPath = exWinnerPath + "ExWinnerLoader.vsto";
                string vstoPath = exWinnerPath + "ExWinner.vsto";
                RegistryKey root = Registry.CurrentUser;
                RegistryKey vstoParent = root.CreateSubKey(@"Software\Microsoft\VSTO\Security\Inclusion");
                if (vstoParent == null)
                {
                    vstoParent = root.OpenSubKey(@"Software\Microsoft", true).CreateSubKey("VSTO").CreateSubKey("Security").CreateSubKey("Inclusion");
                }
                vstoParent = root.CreateSubKey(@"Software\Microsoft\VSTO\Security\Inclusion");
                // Each Inclusion subkey pairs a manifest URL with the RSA public key stored for
                // it, one under a fixed ID for the loader and one for the main add-in.
                RegistryKey vstoKey = vstoParent.CreateSubKey(@"509fbc82-dfe6-448d-b297-8bd691cfb6d9");
                vstoKey.SetValue("PublicKey", "<RSAKeyValue><Modulus>sjlfWqZobLttfy7WtuziUI44h7K8YhyyJlJ68yVsUt/GdjBS8mdvOoabpqo/tc1r0apeI2BrfY6iCGH42NO4+Pq4GFK/AdAjVxDMhhuOi1XC7rZTwKfsC0w31SGFUPqvHkCNR5LX6sf2J6gQBnlGtL3qqFsBlYOrzLxJdAy+mWs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                vstoKey.SetValue("Url", loaderVstoPath);
                vstoKey = vstoParent.CreateSubKey(@"c66898da-80ba-42c6-af68-2935751cc913");
                vstoKey.SetValue("PublicKey", "<RSAKeyValue><Modulus>l8vAu/lC3+fmpLsRLwbqa3jmtnHc06rAJejlMPaY0hYNn81y2E3qTdKw1Tb+UqYJkdy1PzYMoKevAzr0x7AXrN2/BXYYduqNqVcBtrUcV8FjQkLWdtYkypbDXJ+QI/tmsktookD49vvHi5OhAJBdOSOY31fWk2kJSiH3N6EFWc0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                vstoKey.SetValue("Url", vstoPath);
                // The whole SolutionMetadata tree is deleted first, which removes this user's
                // metadata for every VSTO solution, and is then rebuilt with only these two
                // entries.
                if (root.OpenSubKey(@"Software\Microsoft\VSTO\SolutionMetadata") != null)
                {
                    vstoParent = root.CreateSubKey(@"Software\Microsoft\VSTO");
                    vstoParent.DeleteSubKeyTree("SolutionMetadata");
                }
                vstoParent = root.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata");
                // The manifest URL is stored as a value name on SolutionMetadata pointing to the
                // GUID subkey that holds that solution's settings.
                vstoParent.SetValue(loaderVstoPath, "{554E4F70-A9D8-4654-ADC1-D06355358360}");
                RegistryKey enableKey = vstoParent.CreateSubKey("{554E4F70-A9D8-4654-ADC1-D06355358360}");
                enableKey.SetValue("addInName", "ExWinnerLoader");
                enableKey.SetValue("compatibleFrameworks", "<compatibleFrameworks xmlns=\"urn:schemas-microsoft-com:clickonce.v2\"> <framework targetVersion=\"3.5\" profile=\"Client\" supportedRuntime=\"2.0.50727\" /> </compatibleFrameworks>");
                // loadBehavior is stored as a string, which matches the text comparison in
                // CheckVstoReg.
                enableKey.SetValue("loadBehavior", "3");
                enableKey.SetValue("officeApplication", "Excel");
                enableKey.SetValue("PreferredClr", "v2.0.50727");

                vstoParent.SetValue(vstoPath, "{DE7CD91C-A3BC-4954-AC42-48169388085D}");
                enableKey = vstoParent.CreateSubKey("{DE7CD91C-A3BC-4954-AC42-48169388085D}");
                enableKey.SetValue("addInName", "ExWinner");
                enableKey.SetValue("compatibleFrameworks", "<compatibleFrameworks xmlns=\"urn:schemas-microsoft-com:clickonce.v2\"> <framework targetVersion=\"3.5\" profile=\"Client\" supportedRuntime=\"2.0.50727\" /> </compatibleFrameworks>");
                enableKey.SetValue("loadBehavior", "0");
                enableKey.SetValue("officeApplication", "Excel");
                enableKey.SetValue("PreferredClr", "v2.0.50727");
            }
            catch (Exception e)
            {
                // Failures are only logged; CheckVstoReg then fails again on the next start, so
                // the reset is retried.
                Console.WriteLine(e.Message);
            }

        }
        #endregion
    }
}
