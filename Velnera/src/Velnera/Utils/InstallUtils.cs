/*
 * Registers, repairs and removes the per-user Office registry entries through which Excel loads
 * the .xll add-in files kept in the application's base directory. GetExcelMapped finds the numeric
 * Office version keys, and GetOfficeBit fills the shared static _officeBitness map so later steps
 * pick the 32-bit or 64-bit .xll for each version. The write and cleanup methods then walk those
 * versions from highest to lowest. For each version they give the base directory a Trusted
 * Locations entry and add an OPEN value under Excel\Options that loads the matching .xll with /R.
 * A bitness-filling call must come before the write and delete calls, because a version missing
 * from the map falls back to the 32-bit file, and many registry failures are caught so processing
 * continues after a partial failure.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Management;

namespace Velnera.Utils
{
    /// <summary>
    /// Holds only static members; the public constructor sets nothing and no member reads instance
    /// state.
    /// </summary>
    public class InstallUtils
    {
        /// <summary>
        /// Maps an Office version key such as "16.0" to "32" or "64". GetOfficeBit and
        /// GetOfficeBitByExe clear and refill it. WriteXllReg, DeletAllXllReg and DeleteOtherXllReg
        /// read it to choose between the two .xll files and treat a missing version as 32-bit.
        /// </summary>
        private static Dictionary<string, string> _officeBitness = new Dictionary<string, string>();

        public InstallUtils() { }

        /// <summary>
        /// 写入注册表
        /// </summary>
        /// <returns></returns>
        public static bool WriteExWinnerReg()
        {
            bool isWrite = false;

            // Must run first because it rebuilds _officeBitness, which the delete and write steps
            // below read to choose the 32-bit or 64-bit .xll per version; without it they use
            // whatever the map last held or fall back to 32-bit.
            GetOfficeBit();

            // Deletes the values under each version's Excel\Resiliency\DisabledItems in
            // CurrentUser before anything is registered.
            EnabledDisabledItems();

            // Removes the two named subkeys under Office\Excel\AddIns in CurrentUser and
            // LocalMachine; missing keys are ignored.
            DelOldExWinnerReg();

            //删除其他路径或其他文件名称的exwinner.xll
            DeleteOtherXllReg();

            //写入exwinner.xll的正确路径
            isWrite = WriteXllReg();

            // Resets RequireAddinSig and DisableAllAddins from 1 to 0 for each version; its result
            // does not affect the value returned here.
            EnableAllAddins();

            // Writes "0" under et\LoadMacros for each numbered version in the CurrentUser tree
            // that DisableWpsReg opens, keyed by the full paths of both .xll files.
            DisableWpsReg();
            // True only when WriteXllReg added a Trusted Locations entry or an OPEN value. False
            // when both already existed for every version, or when the CurrentUser Office key is
            // missing.
            return isWrite;
        }


        /// <summary>
        /// Deletes start.txt and start.bat from the base directory. Each file has its own try
        /// block, so a failure on the first still lets the second be attempted, and every error is
        /// ignored.
        /// </summary>
        public static void DelStartInfo()
        {
            try
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "start.txt");
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch { }
            try
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "start.bat");
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes the IsFirst marker file from the base directory if it is present; any I/O error
        /// is ignored.
        /// </summary>
        public static void DelFirstFlag()
        {
            try
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IsFirst");
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Deletes a shortcut at a fixed absolute all-users Start Menu path that does not depend on
        /// the base directory; errors such as missing rights are ignored.
        /// </summary>
        public static void DelStartLnk()
        {
            try
            {
                string lnkfile = @"C:\ProgramData\Microsoft\Windows\Start Menu\Programs\示例公司\ExWinner成套报价软件\修复工具.lnk";
                if (File.Exists(lnkfile))
                {
                    File.Delete(lnkfile);
                }
            }
            catch { }
        }

        /// <summary>
        /// Repair entry point. It maps a version label to its Office key, records the given
        /// executable as that version's InstallRoot Path in LocalMachine, then runs the full
        /// registration. Example: ("C:\Office\EXCEL.EXE", "Excel 2016") writes Path under
        /// Office\16.0\Excel\InstallRoot.
        /// </summary>
        public static bool WriteExWinnerReg(string excelExePath, string excelVersion)
        {
            // A label without a known year passes through unchanged, so "16.0" stays "16.0".
            excelVersion = GetExcelMappedByStr(excelVersion);
            // Must precede the registration because GetOfficeBit, called inside it, reads
            // InstallRoot's first value as an executable path; the value written here can
            // therefore let that version's bitness be read from the given executable.
            RepairExcelReg(excelExePath, excelVersion);

            return WriteExWinnerReg();
        }

        /// <summary>
        /// Assigns the bitness read from one executable to every discovered version, replacing
        /// whatever the map held. If the file does not exist the map is left empty, so every
        /// version later falls back to the 32-bit .xll.
        /// </summary>
        public static void GetOfficeBitByExe(string excelExePath)
        {
            _officeBitness.Clear();
            if (File.Exists(excelExePath))
            {
                string bit = GetExcelBitByExe(excelExePath);
                List<string> lsExcelMapped = GetExcelMapped();
                foreach (string excelVersion in lsExcelMapped)
                {
                    if (!_officeBitness.ContainsKey(excelVersion))
                    {
                        _officeBitness.Add(excelVersion, bit);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Path value of Office\&lt;version&gt;\Excel\InstallRoot under LocalMachine to
        /// the executable path, creating any missing keys. Any failure, including lacking write
        /// access to LocalMachine, is swallowed and nothing is reported back.
        /// </summary>
        public static void RepairExcelReg(string excelExePath, string excelVersion)
        {
            try
            {
                // The Office key is opened with ExecuteKey rights only; the child keys below are
                // reopened writable or created. A missing Office key ends the method without
                // writing.
                RegistryKey officeKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                if (officeKey == null)
                {
                    Registry.LocalMachine.Close();
                    return;
                }

                // Each level is opened writable or created when absent, so even an empty version
                // key ends up with the full Excel\InstallRoot chain.
                RegistryKey versionKey = officeKey.OpenSubKey(excelVersion, true);
                if (versionKey == null)
                {
                    versionKey = officeKey.CreateSubKey(excelVersion);
                }
                RegistryKey excelKey = versionKey.OpenSubKey("Excel", true);
                if (excelKey == null)
                {
                    excelKey = versionKey.CreateSubKey("Excel");
                }
                RegistryKey instRootKey = excelKey.OpenSubKey("InstallRoot", true);
                if (instRootKey == null)
                {
                    instRootKey = excelKey.CreateSubKey("InstallRoot");
                }
                instRootKey.SetValue("Path", excelExePath);

                versionKey.Close();
                versionKey.Dispose();
                excelKey.Close();
                excelKey.Dispose();
                instRootKey.Close();
                instRootKey.Dispose();

                officeKey.Close();
                officeKey.Dispose();

                Registry.LocalMachine.Close();
            }
            catch { }

        }

        /// <summary>
        /// Maps a label containing a release year to an Office version key by substring, testing in
        /// the order 2007, 2010, 2013, 2016. Example: "Excel 2013" gives "15.0", and "2016 2010"
        /// gives "14.0" because 2010 is tested first. A null label throws.
        /// </summary>
        public static string GetExcelMappedByStr(string excelVersion)
        {
            if (excelVersion.IndexOf("2007") > -1)
            {
                return "12.0";
            }
            else if (excelVersion.IndexOf("2010") > -1)
            {
                return "14.0";
            }
            else if (excelVersion.IndexOf("2013") > -1)
            {
                return "15.0";
            }
            else if (excelVersion.IndexOf("2016") > -1)
            {
                return "16.0";
            }
            // Anything without those years, such as an already numeric "16.0", is returned as
            // given.
            return excelVersion;
        }

        /// <summary>
        /// 删除注册表
        /// </summary>
        /// <returns></returns>
        public static bool DeleteExWinnerReg()
        {
            // Unregistration path: it refreshes bitness and clears DisabledItems as the install
            // path does, then removes every Trusted Locations entry and OPEN value pointing at the
            // .xll files. Returns true if at least one was deleted.
            bool isWrite = false;

            GetOfficeBit();

            EnabledDisabledItems();

            // Unlike the install path, DeleteOtherXllReg and DisableWpsReg are not called here,
            // and InstallRoot values are left in place.
            isWrite = DeletAllXllReg();
            return isWrite;
        }

        /// <summary>
        /// Asks WMI for Win32_Processor.AddressWidth on the local machine and returns it as text.
        /// With several processor objects the last one enumerated wins. With none, or on any
        /// exception (written to the console), an empty string is returned.
        /// </summary>
        public static string Distinguish64or32System()
        {
            try
            {
                string addWidth = string.Empty;
                ConnectionOptions coOptions = new ConnectionOptions();
                ManagementScope mgmtScope = new ManagementScope(@"\\localhost", coOptions);

                ObjectQuery query = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(mgmtScope, query);
                ManagementObjectCollection queryCollection = searcher.Get();
                foreach (ManagementObject m in queryCollection)
                {
                    addWidth = m["AddressWidth"].ToString();
                }
                return addWidth;
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Fills _officeBitness with "32" or "64" for each discovered version and skips versions
        /// already resolved. Sources are tried in this order: InstallRoot under LocalMachine, the
        /// same under Wow6432Node, then the Outlook Bitness value under each. Versions that no
        /// source resolves stay absent.
        /// </summary>
        public static void GetOfficeBit()
        {
            _officeBitness.Clear();
            List<string> lsExcelMapped = GetExcelMapped();
            // A 32-bit process marks every version "32" and reads no registry keys at all.
            if (IntPtr.Size == 4)
            {
                foreach (string excelVersion in lsExcelMapped)
                {
                    if (!_officeBitness.ContainsKey(excelVersion))
                    {
                        _officeBitness.Add(excelVersion, "32");
                    }
                }
                return;
            }
            RegistryKey LocalMachine = Registry.LocalMachine;
            RegistryKey officeKey = LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);

            if (officeKey != null)
            {
                // Walks from the last (highest) version to the first, since GetExcelMapped returns
                // versions sorted ascending.
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelVersion = lsExcelMapped[i];
                    if (!_officeBitness.ContainsKey(excelVersion))
                    {
                        RegistryKey excelKey = officeKey.OpenSubKey(excelVersion + "\\Excel\\InstallRoot", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);

                        if (excelKey != null)
                        {
                            string[] valueNames = excelKey.GetValueNames();
                            // Takes the first value under InstallRoot, whatever its name; with no
                            // values the path is empty and the existence check fails. If the value
                            // is not an existing file it is treated as a folder and Excel.exe is
                            // appended, so "C:\Office\root\Office16" becomes
                            // "C:\Office\root\Office16\Excel.exe".
                            string excelPath = valueNames.Length > 0 ? excelKey.GetValue(valueNames[0]).ToString() : "";
                            if (valueNames.Length > 0 && !File.Exists(excelPath))
                            {
                                excelPath = Path.Combine(excelKey.GetValue(valueNames[0]).ToString(), "Excel.exe");
                            }
                            // Only an existing executable yields an entry; otherwise the version
                            // is left for the later passes.
                            if (File.Exists(excelPath))
                            {
                                string bit = GetExcelBitByExe(excelPath);
                                _officeBitness.Add(excelVersion, bit);
                            }
                            excelKey.Close();
                            excelKey.Dispose();
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }

            // Same pass against the Wow6432Node path, reached for each version the native path did
            // not resolve.
            officeKey = LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {

                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelVersion = lsExcelMapped[i];
                    if (!_officeBitness.ContainsKey(excelVersion))
                    {
                        RegistryKey excelKey = officeKey.OpenSubKey(excelVersion + "\\Excel\\InstallRoot", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);

                        if (excelKey != null)
                        {
                            string[] valueNames = excelKey.GetValueNames();
                            string excelPath = valueNames.Length > 0 ? excelKey.GetValue(valueNames[0]).ToString() : "";
                            if (valueNames.Length > 0 && !File.Exists(excelPath))
                            {
                                excelPath = Path.Combine(excelKey.GetValue(valueNames[0]).ToString(), "Excel.exe");
                            }
                            if (File.Exists(excelPath))
                            {
                                string bit = GetExcelBitByExe(excelPath);
                                _officeBitness.Add(excelVersion, bit);
                            }
                            excelKey.Close();
                            excelKey.Dispose();
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }

            //如果无法通过InstallRoot判断，可以用Bitness判断
            {
                RegistryKey excelKey;
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelVersion = lsExcelMapped[i];
                    if (!_officeBitness.ContainsKey(excelVersion))
                    {
                        // Reads Bitness from the version's Outlook key: "x86" in any case gives
                        // "32", "x64" gives "64", and any other value leaves the version
                        // unresolved.
                        string path = @"Software\Microsoft\Office\" + excelVersion + @"\Outlook";
                        excelKey = LocalMachine.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                        if (excelKey != null && excelKey.GetValue("Bitness") != null)
                        {
                            if (excelKey.GetValue("Bitness").ToString().ToLower() == "x86")
                            {
                                _officeBitness.Add(excelVersion, "32");
                            }
                            else if (excelKey.GetValue("Bitness").ToString().ToLower() == "x64")
                            {
                                _officeBitness.Add(excelVersion, "64");
                            }
                            excelKey.Close();
                            excelKey.Dispose();
                        }
                    }
                }
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelVersion = lsExcelMapped[i];
                    if (!_officeBitness.ContainsKey(excelVersion))
                    {
                        // Last fallback, the Wow6432Node copy of the same Outlook key.
                        string path = @"Software\Wow6432Node\Microsoft\Office\" + excelVersion + @"\Outlook";
                        excelKey = LocalMachine.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                        if (excelKey != null && excelKey.GetValue("Bitness") != null)
                        {
                            if (excelKey.GetValue("Bitness").ToString().ToLower() == "x86")
                            {
                                _officeBitness.Add(excelVersion, "32");
                            }
                            else if (excelKey.GetValue("Bitness").ToString().ToLower() == "x64")
                            {
                                _officeBitness.Add(excelVersion, "64");
                            }
                            excelKey.Close();
                            excelKey.Dispose();
                        }
                    }
                }
                LocalMachine.Close();
            }
        }

        /// <summary>
        /// Reads at most the first 1024 bytes of the file, decodes them as UTF-8 text and looks for
        /// the PE signature. A read error, or a file with no match, returns "32", so the result is
        /// never empty.
        /// </summary>
        public static string GetExcelBitByExe(string excelExePath)
        {
            string bit = "";
            try
            {
                using (FileStream fs = new FileStream(excelExePath, FileMode.Open, FileAccess.Read))
                {
                    string str = "";
                    using (BinaryReader fileStream = new BinaryReader(fs, UTF8Encoding.UTF8))
                    {
                        // A file shorter than 1024 bytes is read whole; a longer one is cut at
                        // 1024.
                        int n = (int)fs.Length;

                        if (n > 1024)
                        {
                            n = 1024;
                        }

                        byte[] bytes = fileStream.ReadBytes(n);
                        // UTF-8 decoding keeps ASCII letters and null characters as they are, so
                        // the marker strings below can be searched for in the text.
                        str = UTF8Encoding.UTF8.GetString(bytes);

                        fileStream.Close();
                    }
                    if (str.IndexOf("PE") >= 0)
                    {
                        string zero = "\0";
                        string Lver = "";
                        string dver = "";
                        // Tries the pattern "\0PE" followed by k null characters and a marker, for
                        // k from 1 to 10. At each k, 'L' gives "32" and is tested before 'd',
                        // which gives "64". Example: with k = 2 the 32-bit pattern is "\0PE\0\0L".
                        for (int i = 0; i < 10; i++)
                        {
                            Lver = "\0PE" + zero + "L";
                            dver = "\0PE" + zero + "d";
                            if (str.IndexOf(Lver) >= 0)
                            {
                                bit = "32";
                                break;
                            }
                            else if (str.IndexOf(dver) >= 0)
                            {
                                bit = "64";
                                break;
                            }
                            zero = zero + "\0";
                        }
                    }
                    fs.Close();
                }
            }
            catch { }
            // Default used when the header could not be read or neither marker appeared.
            if (string.IsNullOrEmpty(bit))
            {
                bit = "32";
            }
            return bit;
        }

        /// <summary>
        /// Collects Office version key names from CurrentUser, LocalMachine and
        /// LocalMachine\Wow6432Node. It keeps names that parse as a number above 11, drops
        /// duplicates and sorts them ascending by value. Example: "16.0", "Common", "11.0", "12.0"
        /// give ["12.0", "16.0"]. Missing roots are skipped, and an empty list results when none
        /// exist.
        /// </summary>
        public static List<string> GetExcelMapped()
        {
            List<string> mappedNames = new List<string>();
            RegistryKey officeKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                foreach (var keyName in officeKey.GetSubKeyNames())
                {
                    double d = 0;
                    if (double.TryParse(keyName, out d) && d > 11)
                    {
                        // Duplicates are detected by exact string, so a "16.0" listed under more
                        // than one root is kept once.
                        if (mappedNames.IndexOf(keyName) < 0)
                        {
                            mappedNames.Add(keyName);
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }

            // LocalMachine and then its Wow6432Node path are scanned with the same filter.
            officeKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                foreach (var keyName in officeKey.GetSubKeyNames())
                {
                    double d = 0;
                    if (double.TryParse(keyName, out d) && d > 11)
                    {
                        if (mappedNames.IndexOf(keyName) < 0)
                        {
                            mappedNames.Add(keyName);
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }

            officeKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                foreach (var keyName in officeKey.GetSubKeyNames())
                {
                    double d = 0;
                    if (double.TryParse(keyName, out d) && d > 11)
                    {
                        if (mappedNames.IndexOf(keyName) < 0)
                        {
                            mappedNames.Add(keyName);
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }

            Registry.CurrentUser.Close();

            // Sorts numerically through Compare, so callers walking the list from the end visit
            // the highest version first.
            mappedNames.Sort(new Comparison<string>(Compare));

            return mappedNames;
        }

        /// <summary>
        /// Returns the first name in "Location0", "Location1", ... that is not in the list.
        /// Example: ["Location0", "Location1", "Location3"] gives "Location2". A null list, which
        /// WriteXllReg passes after creating Trusted Locations, gives "Location0". Matching is
        /// case-sensitive.
        /// </summary>
        public static string GetLocationName(List<string> lsNames)
        {
            if (lsNames == null)
            {
                return "Location0";
            }
            string name = "Location";
            string nameStart = "Location";
            int i = 0;
            while (true)
            {
                name = nameStart + i.ToString();
                if (!lsNames.Contains(name))
                {
                    break;
                }
                i++;
            }
            return name;
        }

        /// <summary>
        /// Returns "OPEN" if unused, otherwise the first of "OPEN1", "OPEN2", ... that is not in
        /// the list; there is no "OPEN0". Example: ["OPEN", "OPEN1"] gives "OPEN2". A null list
        /// gives "OPEN".
        /// </summary>
        public static string GetOpenName(List<string> lsNames)
        {
            if (lsNames == null)
            {
                return "OPEN";
            }
            string name = "OPEN";
            string nameStart = "OPEN";
            int i = 0;
            while (true)
            {
                if (i > 0)
                {
                    name = nameStart + i.ToString();
                }
                if (!lsNames.Contains(name))
                {
                    break;
                }
                i++;
            }
            return name;
        }

        /// <summary>
        /// For each discovered version, highest first, makes sure CurrentUser holds a Trusted
        /// Locations entry for the base directory and an OPEN value loading the .xll that matches
        /// that version's bitness. Existing matches are reused, so a second call adds nothing.
        /// Errors are shown in a message box and processing moves on.
        /// </summary>
        public static bool WriteXllReg()
        {
            bool isWriteXll = false;

            // Only CurrentUser is written; if its Office key is missing nothing happens and false
            // is returned.
            RegistryKey officeKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                List<string> lsExcelMapped = GetExcelMapped();
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelMapped = lsExcelMapped[i];
                    bool isExist = false;
                    List<string> lsValNames = null;
                    string baseDir = "";
                    RegistryKey excelKey;
                    try
                    {
                        isExist = false;
                        lsValNames = null;

                        baseDir = AppDomain.CurrentDomain.BaseDirectory;
                        // Opened writable because a new LocationN subkey may be created under it.
                        excelKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Security\\Trusted Locations", true);
                        if (excelKey != null)
                        {
                            lsValNames = new List<string>(excelKey.GetSubKeyNames());
                            foreach (string name in lsValNames)
                            {
                                // Only subkeys named "Location" plus an integer are compared; a
                                // bare "Location" fails the parse and is ignored.
                                if (name.ToLower().StartsWith("location"))
                                {
                                    int no = 0;
                                    if (int.TryParse(name.ToLower().Replace("location", ""), out no))
                                    {
                                        RegistryKey pathKey = excelKey.OpenSubKey(name, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                                        var oldVal = pathKey.GetValue("Path");
                                        if (oldVal != null)
                                        {
                                            // Both sides are lower-cased, forward slashes become
                                            // backslashes and trailing separators are dropped.
                                            // Example: "C:\App\" and a stored "c:/app" both
                                            // compare as "c:\app".
                                            string hasPath = baseDir.ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                                            string findPath = oldVal.ToString().Trim().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                                            if (hasPath == findPath)
                                            {
                                                isExist = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no Trusted Locations key yet, this builds Excel, Security and
                            // Trusted Locations as needed. A version with no key at all under
                            // CurrentUser is skipped through continue, which also skips its OPEN
                            // value step.
                            excelKey = officeKey.OpenSubKey(excelMapped + "\\Excel", true);
                            if (excelKey == null)
                            {
                                excelKey = officeKey.OpenSubKey(excelMapped, true);
                                if (excelKey == null)
                                {
                                    continue;
                                }
                                excelKey = excelKey.CreateSubKey("Excel");
                            }
                            RegistryKey securityKey = excelKey.OpenSubKey("Security", true);
                            if (securityKey == null)
                            {
                                securityKey = excelKey.CreateSubKey("Security");
                            }
                            excelKey = securityKey.OpenSubKey("Trusted Locations", true);
                            if (excelKey == null)
                            {
                                excelKey = securityKey.CreateSubKey("Trusted Locations");
                            }
                        }
                        // Adds a new LocationN with AllowSubfolders as DWORD 1 and Path set to the
                        // base directory string unchanged.
                        if (excelKey != null && !isExist)
                        {
                            string name = GetLocationName(lsValNames);
                            RegistryKey pathKey = excelKey.CreateSubKey(name);
                            pathKey.SetValue("AllowSubfolders", 1, RegistryValueKind.DWord);
                            pathKey.SetValue("Path", baseDir);
                            pathKey.Close();
                            pathKey.Dispose();
                            excelKey.Close();
                            excelKey.Dispose();
                            isWriteXll = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                    {
                        RegistryKey optionKey;
                        try
                        {
                            // Both are reset so the OPEN check does not reuse the Trusted
                            // Locations results.
                            isExist = false;
                            lsValNames = null;

                            // A version absent from the map, or marked "32", gets the 32-bit file;
                            // only "64" selects the 64-bit file.
                            if (!_officeBitness.ContainsKey(excelMapped) || _officeBitness[excelMapped] == "32")
                            {
                                baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner.xll");
                            }
                            else
                            {
                                baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner64.xll");
                            }
                            optionKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Options", true);
                            if (optionKey != null)
                            {
                                lsValNames = new List<string>(optionKey.GetValueNames());
                                foreach (string name in lsValNames)
                                {
                                    // Values named "OPEN" or "OPEN<n>" are checked. The bare name
                                    // needs its own test because removing "open" leaves an empty
                                    // string, which int.TryParse rejects.
                                    if (name.ToLower().StartsWith("open"))
                                    {
                                        int no = 0;
                                        if (name.ToLower() == "open" || int.TryParse(name.ToLower().Replace("open", ""), out no))
                                        {
                                            var oldVal = optionKey.GetValue(name);
                                            // Only values starting with "/R " count. The prefix
                                            // and quotes are stripped and the path lower-cased
                                            // before comparing with the chosen file, so "/R
                                            // "C:\App\a.xll"" becomes "c:\app\a.xll".
                                            if (oldVal != null && oldVal.ToString().Trim().ToLower().StartsWith("/r "))
                                            {
                                                oldVal = oldVal.ToString().Trim().Substring(3).Replace("\"", "").Trim();
                                                oldVal = oldVal.ToString().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                                                if (baseDir.ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar) == oldVal.ToString())
                                                {
                                                    isExist = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Creates Options when it is absent; lsValNames stays null here,
                                // so the new value is named "OPEN".
                                optionKey = officeKey.OpenSubKey(excelMapped + "\\Excel", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                                if (optionKey != null)
                                {
                                    optionKey = optionKey.CreateSubKey("Options");
                                }
                            }

                            if (optionKey != null && !isExist)
                            {
                                string name = GetOpenName(lsValNames);
                                // The value is "/R " followed by the quoted full path of the .xll.
                                optionKey.SetValue(name, "/R \"" + baseDir + "\"");
                                optionKey.Close();
                                optionKey.Dispose();
                                isWriteXll = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }
            // Close the key
            Registry.CurrentUser.Close();

            return isWriteXll;
        }

        /// <summary>
        /// For each version's Excel\Security key under CurrentUser, changes RequireAddinSig and
        /// DisableAllAddins from "1" to 0 and leaves other or missing values alone. Returns true if
        /// either value changed for any version. Errors are shown in a message box per version.
        /// </summary>
        public static bool EnableAllAddins()
        {
            bool isReg = false;

            // Open the key
            RegistryKey officeKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                List<string> lsExcelMapped = GetExcelMapped();
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelMapped = lsExcelMapped[i];
                    try
                    {
                        RegistryKey settingKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Security", true);
                        if (settingKey != null)
                        {
                            object obj = settingKey.GetValue("RequireAddinSig");
                            if (obj != null && obj.ToString() == "1")
                            {
                                // The int argument is stored as a DWORD.
                                settingKey.SetValue("RequireAddinSig", 0);
                                isReg = true;
                            }
                            obj = settingKey.GetValue("DisableAllAddins");
                            if (obj != null && obj.ToString() == "1")
                            {
                                settingKey.SetValue("DisableAllAddins", 0);
                                isReg = true;
                            }

                            settingKey.Close();
                            settingKey.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }
            // Close the key
            Registry.CurrentUser.Close();

            return isReg;
        }

        /// <summary>
        /// For each version, removes every numbered Trusted Locations entry whose folder holds
        /// either .xll file name. It also removes every OPEN value whose path ends in one of those
        /// names, with or without the /R prefix. Folders other than the base directory match too.
        /// All errors are ignored, and it returns true if anything was deleted.
        /// </summary>
        public static bool DeletAllXllReg()
        {
            bool isWriteXll = false;

            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            RegistryKey officeKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                List<string> lsExcelMapped = GetExcelMapped();
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelMapped = lsExcelMapped[i];
                    List<string> lsValNames = null;
                    RegistryKey excelKey;
                    try
                    {
                        lsValNames = null;
                        baseDir = AppDomain.CurrentDomain.BaseDirectory;
                        excelKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Security\\Trusted Locations", true);
                        if (excelKey != null)
                        {
                            // Names are copied into a list first, so deleting subkeys inside the
                            // loop does not disturb the enumeration.
                            lsValNames = new List<string>(excelKey.GetSubKeyNames());
                            foreach (string name in lsValNames)
                            {
                                if (name.ToLower().StartsWith("location"))
                                {
                                    int no = 0;
                                    if (int.TryParse(name.ToLower().Replace("location", ""), out no))
                                    {
                                        RegistryKey pathKey = excelKey.OpenSubKey(name, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                                        if (pathKey != null)
                                        {
                                            var oldVal = pathKey.GetValue("Path");
                                            if (oldVal != null)
                                            {
                                                oldVal = oldVal.ToString().Trim().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                                                // A location is removed only when an .xll file
                                                // exists on disk in it, so an entry whose folder is
                                                // already gone stays in place.
                                                if (File.Exists(Path.Combine(oldVal.ToString(), "exwinner.xll")) || File.Exists(Path.Combine(oldVal.ToString(), "exwinner64.xll")))
                                                {
                                                    excelKey.DeleteSubKey(name, false);
                                                    isWriteXll = true;
                                                }
                                            }
                                            pathKey.Close();
                                            pathKey.Dispose();
                                        }
                                    }
                                }
                            }
                            excelKey.Close();
                            excelKey.Dispose();
                        }
                    }
                    catch { }

                    {
                        RegistryKey optionKey;
                        try
                        {
                            lsValNames = null;

                            if (!_officeBitness.ContainsKey(excelMapped) || _officeBitness[excelMapped] == "32")
                            {
                                baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner.xll");
                            }
                            else
                            {
                                baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner64.xll");
                            }

                            baseDir = baseDir.ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);

                            optionKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Options", true);
                            if (optionKey != null)
                            {
                                lsValNames = new List<string>(optionKey.GetValueNames());
                                foreach (string name in lsValNames)
                                {
                                    if (name.ToLower().StartsWith("open"))
                                    {
                                        int no = 0;
                                        if (name.ToLower() == "open" || int.TryParse(name.ToLower().Replace("open", ""), out no))
                                        {
                                            var oldVal = optionKey.GetValue(name);
                                            if (oldVal != null)
                                            {
                                                // With "/R " the prefix is cut off before the end of
                                                // the path is tested; without it the whole value,
                                                // with quotes removed, is tested the same way.
                                                if (oldVal.ToString().Trim().ToLower().StartsWith("/r "))
                                                {
                                                    oldVal = oldVal.ToString().Trim().Substring(3).Replace("\"", "").Trim();
                                                    oldVal = oldVal.ToString().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                                                    if (oldVal.ToString().EndsWith("exwinner.xll") || oldVal.ToString().EndsWith("exwinner64.xll"))
                                                    {
                                                        optionKey.DeleteValue(name);
                                                        isWriteXll = true;
                                                    }
                                                }
                                                else
                                                {
                                                    oldVal = oldVal.ToString().Trim().Replace("\"", "").Trim();
                                                    oldVal = oldVal.ToString().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                                                    if (oldVal.ToString().EndsWith("exwinner.xll") || oldVal.ToString().EndsWith("exwinner64.xll"))
                                                    {
                                                        optionKey.DeleteValue(name);
                                                        isWriteXll = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                optionKey.Close();
                                optionKey.Dispose();
                            }
                        }
                        catch { }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }
            // Close the key
            Registry.CurrentUser.Close();

            return isWriteXll;
        }

        /// <summary>
        /// Runs before WriteXllReg and keeps at most one matching registration per version for the
        /// current location, removing the rest. Trusted Locations entries whose folder contains
        /// either .xll file are deleted unless they point at the base directory; for OPEN values
        /// the chosen .xll path plays that role. Returns true only when an entry for another
        /// location, or an OPEN value without /R, was deleted.
        /// </summary>
        public static bool DeleteOtherXllReg()
        {
            bool isWriteXll = false;

            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            RegistryKey officeKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
            if (officeKey != null)
            {
                // no counts the numbered entries seen so far, and isWrited records that a matching
                // entry was already met; both are reset per version and again before the OPEN
                // pass.
                int no = 0;
                bool isWrited = false;
                List<string> lsExcelMapped = GetExcelMapped();
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelMapped = lsExcelMapped[i];
                    List<string> lsValNames = null;
                    no = 0;
                    isWrited = false;
                    RegistryKey excelKey;
                    try
                    {
                        lsValNames = null;
                        baseDir = AppDomain.CurrentDomain.BaseDirectory.ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                        excelKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Security\\Trusted Locations", true);
                        if (excelKey != null)
                        {
                            lsValNames = new List<string>(excelKey.GetSubKeyNames());
                            foreach (string name in lsValNames)
                            {
                                if (name.ToLower().StartsWith("location"))
                                {
                                    int no1 = 0;
                                    if (int.TryParse(name.ToLower().Replace("location", ""), out no1))
                                    {
                                        RegistryKey pathKey = excelKey.OpenSubKey(name, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                                        if (pathKey != null)
                                        {
                                            var oldVal = pathKey.GetValue("Path");
                                            if (oldVal != null)
                                            {
                                                oldVal = oldVal.ToString().Trim().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                                                if (File.Exists(Path.Combine(oldVal.ToString(), "exwinner.xll")) || File.Exists(Path.Combine(oldVal.ToString(), "exwinner64.xll")))
                                                {
                                                    // A matching base-directory entry survives only if
                                                    // no matching entry came before it and its number
                                                    // equals its position among the numbered Location
                                                    // subkeys in enumeration order. Example: with
                                                    // Location0 pointing elsewhere and Location1 at the
                                                    // base directory, the first is deleted and sets
                                                    // isWrited, so the second is deleted too and
                                                    // WriteXllReg recreates it.
                                                    if (baseDir != oldVal.ToString())
                                                    {
                                                        excelKey.DeleteSubKey(name, false);
                                                        isWriteXll = true;
                                                    }
                                                    else if (isWrited)
                                                    {
                                                        excelKey.DeleteSubKey(name, false);
                                                    }
                                                    else
                                                    {
                                                        // Example: with Location0 and Location1 unrelated
                                                        // and the base directory at Location2, position 2
                                                        // equals number 2 and the entry is kept. At
                                                        // Location3 with only two numbered keys before it,
                                                        // position 2 differs from 3 and the entry is
                                                        // deleted.
                                                        if (no != no1)
                                                        {
                                                            excelKey.DeleteSubKey(name, false);
                                                        }
                                                    }
                                                    isWrited = true;
                                                }
                                            }
                                            pathKey.Close();
                                        }
                                        // Counts every numbered Location subkey, matching or not,
                                        // so no holds the position that the number is compared
                                        // with.
                                        no++;
                                    }
                                }
                            }
                            excelKey.Close();
                            excelKey.Dispose();
                        }
                    }
                    catch { }

                    no = 0;
                    isWrited = false;
                    {
                        RegistryKey optionKey;
                        try
                        {
                            lsValNames = null;

                            // Picks this version's .xll path the same way WriteXllReg does, then
                            // normalizes it for comparison.
                            if (!_officeBitness.ContainsKey(excelMapped) || _officeBitness[excelMapped] == "32")
                            {
                                baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner.xll");
                            }
                            else
                            {
                                baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner64.xll");
                            }
                            baseDir = baseDir.ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                            optionKey = officeKey.OpenSubKey(excelMapped + "\\Excel\\Options", true);
                            if (optionKey != null)
                            {
                                lsValNames = new List<string>(optionKey.GetValueNames());
                                foreach (string name in lsValNames)
                                {
                                    if (name.ToLower().StartsWith("open"))
                                    {
                                        int no1 = 0;
                                        // The bare "OPEN" name skips TryParse and keeps no1 at 0,
                                        // so it counts as position 0.
                                        if (name.ToLower() == "open" || int.TryParse(name.ToLower().Replace("open", ""), out no1))
                                        {
                                            var oldVal = optionKey.GetValue(name);
                                            if (oldVal != null)
                                            {
                                                if (oldVal.ToString().Trim().ToLower().StartsWith("/r "))
                                                {
                                                    oldVal = oldVal.ToString().Trim().Substring(3).Replace("\"", "").Trim();
                                                    oldVal = oldVal.ToString().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                                                    if (oldVal.ToString().EndsWith("exwinner.xll") || oldVal.ToString().EndsWith("exwinner64.xll"))
                                                    {
                                                        if (baseDir != oldVal.ToString())
                                                        {
                                                            optionKey.DeleteValue(name);
                                                            isWriteXll = true;
                                                        }
                                                        else if (isWrited)
                                                        {
                                                            optionKey.DeleteValue(name);
                                                        }
                                                        else
                                                        {
                                                            if (no != no1)
                                                            {
                                                                optionKey.DeleteValue(name);
                                                            }
                                                        }
                                                        isWrited = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Values without /R that end in either .xll name are
                                                    // always deleted, and they mark the version as
                                                    // already having a match.
                                                    oldVal = oldVal.ToString().Trim().Replace("\"", "").Trim();
                                                    oldVal = oldVal.ToString().ToLower().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                                                    if (oldVal.ToString().EndsWith("exwinner.xll") || oldVal.ToString().EndsWith("exwinner64.xll"))
                                                    {
                                                        optionKey.DeleteValue(name);
                                                        isWriteXll = true;
                                                        isWrited = true;
                                                    }
                                                }
                                            }
                                            no++;
                                        }
                                    }
                                }
                                optionKey.Close();
                                optionKey.Dispose();
                            }
                        }
                        catch { }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
            }
            // Close the key
            Registry.CurrentUser.Close();

            return isWriteXll;
        }

        /// <summary>
        /// Numeric comparison used to sort version names; text that does not parse counts as 0.
        /// Example: Compare("9.0", "16.0") returns -1, whereas ordinal string order would put
        /// "16.0" first.
        /// </summary>
        public static int Compare(string x, string y)
        {
            double d1, d2;
            double.TryParse(x, out d1);
            double.TryParse(y, out d2);
            if (d1 == d2)
            {
                return 0;
            }
            else if (d1 > d2)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Deletes every value under each version's Excel\Resiliency\DisabledItems in CurrentUser
        /// except one named literally "(默认)". If the Office key is missing, the null reference
        /// throws and the catch swallows it, so nothing is deleted.
        /// </summary>
        public static void EnabledDisabledItems()
        {
            try
            {
                RegistryKey officeKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\MicroSoft\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                List<string> lsExcelMapped = GetExcelMapped();
                for (int i = lsExcelMapped.ToArray().Length - 1; i >= 0 && i < lsExcelMapped.ToArray().Length; i--)
                {
                    string excelMapped = lsExcelMapped[i];
                    RegistryKey key = officeKey.OpenSubKey(excelMapped + "\\Excel\\Resiliency\\DisabledItems", true);
                    if (key != null)
                    {
                        // GetValueNames returns an array snapshot, so values can be deleted while
                        // looping over it.
                        foreach (var valName in key.GetValueNames())
                        {
                            if (valName != "(默认)")
                            {
                                key.DeleteValue(valName);
                            }
                        }
                        key.Close();
                        key.Dispose();
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
                Registry.CurrentUser.Close();
            }
            catch { }
        }

        /// <summary>
        /// Deletes the two named subkeys under Office\Excel\AddIns, first in CurrentUser and then
        /// in LocalMachine. The false argument makes a missing subkey no error, while a missing
        /// AddIns key throws on the null reference and is caught. The separate blocks keep a
        /// CurrentUser failure from stopping the LocalMachine attempt.
        /// </summary>
        public static void DelOldExWinnerReg()
        {
            try
            {
                RegistryKey excelKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\AddIns", true);
                excelKey.DeleteSubKey("ExWinnerLoader", false);
                excelKey.DeleteSubKey("ExWinner", false);
                excelKey.Close();
                excelKey.Dispose();
                Registry.CurrentUser.Close();
            }
            catch { }

            try
            {
                RegistryKey excelKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\Excel\AddIns", true);
                excelKey.DeleteSubKey("ExWinnerLoader", false);
                excelKey.DeleteSubKey("ExWinner", false);
                excelKey.Close();
                excelKey.Dispose();
                Registry.LocalMachine.Close();
            }
            catch { }
        }

        /// <summary>
        /// Removes version subkeys under two ClassesRoot keys. Under the TypeLib key it removes
        /// subkeys whose name parses as 1.6 or higher. Under the Wow6432Node InprocServer32 key it
        /// removes subkeys whose first two characters parse as 12 or higher. Names that do not
        /// parse read as 0 and stay.
        /// </summary>
        public static void DeleteWpsReg()
        {
            //删除对应的WPS注册表
            {
                RegistryKey key;
                try
                {
                    key = Registry.ClassesRoot.OpenSubKey(@"TypeLib\{00020813-0000-0000-C000-000000000046}", true);
                    if (key == null)
                    {
                        Registry.ClassesRoot.Close();
                        // Returning here ends the whole method, so the InprocServer32 cleanup
                        // below is skipped as well.
                        return;
                    }

                    double exVer = 0;
                    List<string> lsSubKeyNames = new List<string>(key.GetSubKeyNames());
                    foreach (string item in lsSubKeyNames)
                    {
                        exVer = 0;
                        double.TryParse(item, out exVer);
                        if (exVer >= 1.6)
                        {
                            key.DeleteSubKeyTree(item, false);
                        }
                    }
                    key.Close();
                    key.Dispose();

                    Registry.ClassesRoot.Close();
                }
                catch { }

                //删除对应的的 FOR /F "delims=" %%i IN ('reg query HKEY_CLASSES_ROOT\Wow6432Node\CLSID\{00020812-0000-0000-C000-000000000046}\InprocServer32') DO reg delete "%%i" /f
                RegistryKey key1;
                double exVer1;
                List<string> lsSubKeyNames1;
                string preKeyName1;

                try
                {
                    key1 = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\{00020812-0000-0000-C000-000000000046}\InprocServer32", true);
                    if (key1 == null)
                    {
                        Registry.ClassesRoot.Close();
                        return;
                    }

                    exVer1 = 0;
                    lsSubKeyNames1 = new List<string>(key1.GetSubKeyNames());
                    foreach (string item in lsSubKeyNames1)
                    {
                        exVer1 = 0;
                        // Only the first two characters are parsed, so "16.0" is read as 16. A
                        // name shorter than two characters throws, and the catch then ends the
                        // loop with the remaining subkeys untouched.
                        preKeyName1 = item.Substring(0, 2);
                        double.TryParse(preKeyName1, out exVer1);
                        if (exVer1 >= 12)
                        {
                            key1.DeleteSubKeyTree(item, false);
                        }
                    }
                    key1.Close();
                    key1.Dispose();

                    Registry.ClassesRoot.Close();
                }
                catch { }
            }

        }

        /// <summary>
        /// For each numeric version subkey under the CurrentUser tree opened here, sets values
        /// named by the full 32-bit and 64-bit .xll paths to "0" in et\LoadMacros and adds them
        /// when missing. Versions without that key are skipped, and any error silently abandons the
        /// rest.
        /// </summary>
        public static void DisableWpsReg()
        {
            try
            {
                string xllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner.xll");
                string xllPath64 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExWinner64.xll");
                RegistryKey officeKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Kingsoft\\Office", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey);
                if (officeKey == null)
                {
                    return;
                }

                double wpsVersion;
                RegistryKey loadMacroKey;
                bool isWrite, isWrite64;
                object objVal, objVal64;

                foreach (string wpsMapped in officeKey.GetSubKeyNames())
                {
                    wpsVersion = 0; ;
                    if (double.TryParse(wpsMapped, out wpsVersion))
                    {
                        loadMacroKey = officeKey.OpenSubKey(wpsMapped + "\\et\\LoadMacros", true);
                        if (loadMacroKey != null)
                        {
                            isWrite = false;
                            isWrite64 = false;
                            foreach (string valName in loadMacroKey.GetValueNames())
                            {
                                // Existing names are matched case-insensitively, and an entry
                                // already holding "0" is not rewritten.
                                if (valName.ToLower() == xllPath.ToLower())
                                {
                                    objVal = loadMacroKey.GetValue(valName);
                                    if (objVal == null || objVal.ToString() != "0")
                                    {
                                        loadMacroKey.SetValue(valName, "0");
                                    }
                                    isWrite = true;
                                }
                                if (valName.ToLower() == xllPath64.ToLower())
                                {
                                    objVal64 = loadMacroKey.GetValue(valName);
                                    if (objVal64 == null || objVal64.ToString() != "0")
                                    {
                                        loadMacroKey.SetValue(valName, "0");
                                    }
                                    isWrite64 = true;
                                }
                            }
                            // A path not found among the existing names is added with "0".
                            if (!isWrite)
                            {
                                loadMacroKey.SetValue(xllPath, "0");
                            }
                            if (!isWrite64)
                            {
                                loadMacroKey.SetValue(xllPath64, "0");
                            }
                            loadMacroKey.Close();
                            loadMacroKey.Dispose();
                        }
                    }
                }
                officeKey.Close();
                officeKey.Dispose();
                Registry.CurrentUser.Close();
            }
            catch { }
        }
    }
}
