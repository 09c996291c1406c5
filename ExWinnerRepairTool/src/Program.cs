/*
 * Repairs the registry setup that lets Excel load the ExWinner and ExWinnerLoader VSTO add-ins. It
 * clears Excel's per-version Resiliency DisabledItems values, rewrites both add-ins under an
 * Office AddIns key, and rebuilds their VSTO inclusion-list and SolutionMetadata entries. The
 * target hive is chosen by probing: if Office 2007's Excel is found it uses HKEY_CURRENT_USER,
 * otherwise HKEY_LOCAL_MACHINE, under Wow6432Node on 64-bit Windows unless a 64-bit Excel 2010 or
 * 2013 is found. Every manifest path comes from GetExWinnerDir, so the .vsto files are expected
 * beside this executable. The Check methods follow the same branching and let
 * ResetExWinnerRegWhenStart reset only what fails its check.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Management;
namespace ExWinnerRepairTool
{
    class Program
    {
        /// <summary>
        /// Runs the three repairs in a fixed order and then waits, so the console window stays open
        /// until the user presses a key.
        /// </summary>
        static void Main(string[] args)
        {
            Console.WriteLine("正在修复......");
            // Each repair step catches and prints its own exceptions, so a failure in one step
            // does not stop the ones after it.
            EnabledDisabledItems();
            ResetExWinnerRegistry();
            ResetVstoRegistry();
            Console.WriteLine("修复完成，请重新打开Excel启动ExWinner！");
            // Passing true keeps the pressed key from being echoed to the console.
            Console.ReadKey(true);

        }

        /// <summary>
        /// 删除各Office版本Excel的DisabledItems里的值
        /// </summary>
        private static void EnabledDisabledItems()
        {
            try
            {
                // Walks the version subkeys under HKEY_CURRENT_USER\SOFTWARE\MicroSoft\Office and
                // clears Excel's disabled add-in list for each one.
                RegistryKey currentUser = Registry.CurrentUser;
                // If this key does not exist, OpenSubKey returns null and the GetSubKeyNames call
                // throws; the catch below prints that message and the method returns.
                RegistryKey officeHK = currentUser.OpenSubKey(@"SOFTWARE\MicroSoft\Office");
                foreach (string sKey in officeHK.GetSubKeyNames())
                {
                    int min = 11;
                    double val = 0;
                    // Only numeric subkey names above 11 are kept: "14.0" parses to 14 and passes,
                    // while "11.0" or a name such as "Common" is skipped.
                    if (double.TryParse(sKey, out val) && val > min)
                    {
                        // The key is rebuilt from the parsed number, so 14 becomes "14" + ".0" =
                        // "14.0". It is opened writable because its values are deleted below; a
                        // version without this key gives null and is skipped.
                        RegistryKey DisableItemsHK = officeHK.OpenSubKey(val + ".0" + @"\Excel\Resiliency\DisabledItems", true);
                        if (DisableItemsHK != null)
                        {
                            foreach (string sName in DisableItemsHK.GetValueNames())
                            {
                                // Every value is deleted except one named "(默认)".
                                if (sName != "(默认)")
                                {
                                    DisableItemsHK.DeleteValue(sName);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Only the message is printed; any values deleted before the exception stay
                // deleted.
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Maps an Office release year to its registry version key: "2007" gives "12.0", "2010"
        /// gives "14.0", "2013" gives "15.0", and any other input gives "".
        /// </summary>
        private static string GetMappedOfficeVersion(string version)
        {
            string mappedVersion = "";
            switch (version)
            {
                case "2007":
                    mappedVersion = "12.0";
                    break;
                case "2010":
                    mappedVersion = "14.0";
                    break;
                case "2013":
                    mappedVersion = "15.0";
                    break;
                default:
                    mappedVersion = "";
                    break;
            }
            return mappedVersion;
        }

        /// <summary>
        /// Asks WMI for the AddressWidth of the Win32_Processor instances and returns it as text,
        /// such as "32" or "64".
        /// </summary>
        private static string Distinguish64or32System()
        {
            try
            {
                string addressWidth = string.Empty;
                ConnectionOptions connection = new ConnectionOptions();
                ManagementScope scope = new ManagementScope(@"\\localhost", connection);
                ObjectQuery query = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection browserObjects = searcher.Get();
                foreach (ManagementObject browserObject in browserObjects)
                {
                    // With several processors the loop keeps the last one's value. With no
                    // instances it returns the initial empty string.
                    addressWidth = browserObject["AddressWidth"].ToString();
                }
                return addressWidth;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Callers compare the result to "32" and "64", so an empty string takes neither
                // branch.
                return string.Empty;
            }
        }

        /// <summary>
        /// 获得Office版本为32位还是64位
        /// </summary>
        /// <returns></returns>
        private static string GetOfficeBit(string version)
        {
            RegistryKey localmachine = null;
            RegistryKey office = null;
            // A release year not known to GetMappedOfficeVersion maps to "", and that empty text
            // is still put into the registry path below.
            string mappedVersion = GetMappedOfficeVersion(version);
            string systembit = Distinguish64or32System();
            //32位系统
            if (systembit == "32")
            {
                return "32";
            }
            else if (systembit == "64")
            {
                // On 64-bit Windows, Excel counts as 64-bit only if the InstallRoot key outside
                // Wow6432Node holds a Path and EXCEL.EXE exists in that folder. In every other
                // case, including an empty WMI result, the method returns "32".
                localmachine = Registry.LocalMachine;
                office = localmachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\" + mappedVersion + "\\Common\\InstallRoot");
                if (office != null && office.GetValue("Path") != null)
                {
                    string strpath = office.GetValue("Path").ToString();
                    strpath = Path.Combine(strpath, "EXCEL.EXE");
                    if (File.Exists(strpath))
                    {
                        return "64";
                    }
                }
                //默认返回32位
                return "32";
            }

            //默认返回32位
            return "32";
        }
        /// <summary>
        /// 获取office32位还是64位
        /// http://support.microsoft.com/kb/978238（判断Office为32位还是64位）
        /// </summary>
        /// <returns></returns>
        private static string GetOfficeBit()
        {
            //先判断2007
            string retStr;
            // Office 2007 is probed first, and "64" is returned as soon as it is found.
            retStr = GetOfficeBit("2007");
            if (retStr == "64")
            {
                return retStr;
            }
            //在判断2010
            retStr = GetOfficeBit("2010");
            // The 2010 result is returned whether it is "64" or "32"; 2013 is not probed here.
            return retStr;
        }

        private static bool IsOfficeInstalled(string version)
        {
            // Excel counts as installed if EXCEL.EXE exists in the InstallRoot Path, first under
            // the native Office key and then under Wow6432Node; an unknown year returns false at
            // once.
            string mappedVersion = GetMappedOfficeVersion(version);
            if (mappedVersion == "")
            {
                return false;
            }
            string strpath = "";
            RegistryKey localmachine = null;
            RegistryKey office = null;
            localmachine = Registry.LocalMachine;
            office = localmachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\" + mappedVersion + "\\Common\\InstallRoot");
            if (office != null)
            {
                strpath = office.GetValue("Path").ToString();
                strpath = Path.Combine(strpath, "EXCEL.EXE");
                if (File.Exists(strpath))
                {
                    return true;
                }
            }
            office = localmachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Office\\" + mappedVersion + "\\Common\\InstallRoot");
            if (office != null)
            {
                strpath = office.GetValue("Path").ToString();
                strpath = Path.Combine(strpath, "EXCEL.EXE");
                if (File.Exists(strpath))
                {
                    return true;
                }
            }
            return false;
        }

        private static void WriteReg(RegistryKey excelHK)
        {
            string dir = GetExWinnerDir();
            string loaderManifest = dir + "ExWinnerLoader.vsto|vstolocal";
            string manifest = dir + "ExWinner.vsto|vstolocal";
            dir = dir.Replace("file:///", "");
            if (excelHK != null)
            {
                // The passed key is the Office root. It is replaced by its Excel\AddIns child,
                // which CreateSubKey opens writable and creates if it is missing.
                excelHK = excelHK.CreateSubKey("Excel");
                excelHK = excelHK.CreateSubKey("AddIns");
                RegistryKey HK;
                HK = excelHK.CreateSubKey("ExWinnerLoader");
                if (HK != null)
                {
                    HK.SetValue("InstallPath", dir);  //加载路径
                    HK.SetValue("Description", "示例报价ExWinnerLoader");
                    HK.SetValue("FriendlyName", "示例报价ExWinnerLoader");
                    // 3 makes Excel load the loader add-in at startup.
                    HK.SetValue("LoadBehavior", 3);
                    HK.SetValue("Manifest", loaderManifest);
                }
                HK = excelHK.CreateSubKey("ExWinner");
                if (HK != null)
                {
                    HK.SetValue("InstallPath", dir);
                    HK.SetValue("Description", "示例报价ExWinner");
                    HK.SetValue("FriendlyName", "示例报价ExWinner");
                    // 0 leaves ExWinner unloaded at startup.
                    HK.SetValue("LoadBehavior", 0);
                    HK.SetValue("Manifest", manifest);
                }
            }
        }

        /// <summary>
        /// 检查ExWinner,ExWinnerLoader注册表信息是否正常！
        /// </summary>
        /// <param name="regOffice">注程序配置路径类似于：Software\\Microsoft\\Office </param>
        /// <param name="root">HKey_Local注册表或HKey_Current注册表</param>
        /// <returns></returns>
        private static bool CheckExWinnerReg(string regOffice, RegistryKey root)
        {
            // With regOffice "Software\Microsoft\Office" this opens
            // "Software\Microsoft\Office\AddIns\ExWinner" and then "…\AddIns\ExWinnerLoader" under
            // the given root.
            regOffice = regOffice + "\\AddIns";
            RegistryKey HK;
            HK = root.OpenSubKey(regOffice + "\\ExWinner");
            if (HK == null)
            {
                return false;
            }
            // A missing LoadBehavior value defaults to "-1", so it fails the check. The value is
            // compared as text, so a DWORD 0 passes as "0".
            string loadBehavior = HK.GetValue("LoadBehavior", "-1").ToString();
            if (loadBehavior != "0")
            {
                return false;
            }
            HK = root.OpenSubKey(regOffice + "\\ExWinnerLoader");
            if (HK == null)
            {
                return false;
            }
            loadBehavior = HK.GetValue("LoadBehavior", "-1").ToString();
            if (loadBehavior != "3")
            {
                return false;
            }
            return true;
        }

        private static bool CheckExWinnerReg()
        {
            // Picks the same hive and path that ResetExWinnerRegistry writes to, and checks there.
            // Any exception, such as a missing Path value, returns false.
            bool result = false;
            try
            {
                if (IsOfficeInstalled("2007"))
                {
                    RegistryKey currentUser = Registry.CurrentUser;
                    result = CheckExWinnerReg("Software\\Microsoft\\Office", currentUser);
                    return result;
                }
                //Office2010 与Office2013
                else
                {
                    // Despite its name, this variable holds HKEY_LOCAL_MACHINE.
                    RegistryKey currentUser = Registry.LocalMachine;
                    //32位系统
                    if (Distinguish64or32System() == "32")
                    {
                        result = CheckExWinnerReg("Software\\Microsoft\\Office", currentUser);
                        return result;
                    }
                    //64位系统
                    else
                    {
                        // Because of the ||, the 2013 key is probed only if the 2010 probe did not
                        // return "64". Each probe runs its own WMI query.
                        if (GetOfficeBit("2010") == "64" || GetOfficeBit("2013") == "64")
                        {
                            result = CheckExWinnerReg("Software\\Microsoft\\Office", currentUser);
                            return result;
                        }
                        else
                        {
                            result = CheckExWinnerReg("Software\\Wow6432Node\\Microsoft\\Office", currentUser);
                            return result;
                        }

                    }
                }
            }
            catch (Exception)
            {
                // An exception gives false, so ResetExWinnerRegWhenStart rewrites the
                // registration.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 重置ExWinner,ExWinnerLoader注册表    
        /// </summary>
        private static void ResetExWinnerRegistry()
        {
            try
            {
                //如果Iffice2007存在
                if (IsOfficeInstalled("2007"))
                {
                    RegistryKey currentUser = Registry.CurrentUser;
                    // CreateSubKey opens the key writable and creates it if it is missing, which
                    // WriteReg needs to add its subkeys.
                    currentUser = currentUser.CreateSubKey("Software\\Microsoft\\Office");
                    WriteReg(currentUser);
                }
                //Office2010 与Office2013
                else
                {
                    RegistryKey localMachine = Registry.LocalMachine;
                    //32位系统
                    if (Distinguish64or32System() == "32")
                    {
                        // On 32-bit Windows there is no Wow6432Node split, so the plain Office key
                        // under HKEY_LOCAL_MACHINE is used.
                        RegistryKey currentUser = localMachine.CreateSubKey("Software\\Microsoft\\Office");
                        WriteReg(currentUser);
                    }
                    //64位系统
                    else
                    {
                        // Both the 2010 and the 2013 keys are probed for bitness.
                        if (GetOfficeBit("2010") == "64" || GetOfficeBit("2013") == "64")
                        {
                            RegistryKey localmachine = localMachine.CreateSubKey("Software\\Microsoft\\Office");
                            WriteReg(localmachine);
                        }
                        else
                        {
                            // With no 64-bit Excel found on 64-bit Windows, the registration goes
                            // under Wow6432Node.
                            RegistryKey localmachine = localMachine.CreateSubKey("Software\\Wow6432Node\\Microsoft\\Office");
                            WriteReg(localmachine);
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
        /// 清除与ExWinner相关的vsto信息
        /// </summary>
        private static void ResetVstoRegistry()
        {
            try
            {
                // Unlike WriteReg, these manifest URLs carry no "|vstolocal" suffix.
                string dir = GetExWinnerDir();
                if (string.IsNullOrEmpty(dir))
                {
                    return;
                }
                string loaderManifest = dir + "ExWinnerLoader.vsto";
                string manifest = dir + "ExWinner.vsto";
                RegistryKey currentUser = Registry.CurrentUser;

                // CreateSubKey makes any missing parent keys in one call. The step-by-step
                // fallback runs only if that call returns null.
                RegistryKey HK = currentUser.CreateSubKey(@"Software\Microsoft\VSTO\Security\Inclusion");
                if (HK == null)
                {
                    HK = currentUser.OpenSubKey(@"Software\Microsoft", true);
                    HK = HK.CreateSubKey("VSTO");
                    HK = HK.CreateSubKey("Security");
                    HK = HK.CreateSubKey("Inclusion");
                }
                // Reopened from the root here, so HK points at Inclusion whichever path the lines
                // above took.
                HK = currentUser.CreateSubKey(@"Software\Microsoft\VSTO\Security\Inclusion");
                // Each inclusion entry has a fixed GUID subkey holding a public key and the
                // manifest URL it belongs to: the first for the loader, the second for ExWinner.
                RegistryKey HKWinner = HK.CreateSubKey("509fbc82-dfe6-448d-b297-8bd691cfb6d9");
                HKWinner.SetValue("PublicKey", "<RSAKeyValue><Modulus>sjlfWqZobLttfy7WtuziUI44h7K8YhyyJlJ68yVsUt/GdjBS8mdvOoabpqo/tc1r0apeI2BrfY6iCGH42NO4+Pq4GFK/AdAjVxDMhhuOi1XC7rZTwKfsC0w31SGFUPqvHkCNR5LX6sf2J6gQBnlGtL3qqFsBlYOrzLxJdAy+mWs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                HKWinner.SetValue("Url", loaderManifest);
                HKWinner = HK.CreateSubKey("c66898da-80ba-42c6-af68-2935751cc913");
                HKWinner.SetValue("PublicKey", "<RSAKeyValue><Modulus>l8vAu/lC3+fmpLsRLwbqa3jmtnHc06rAJejlMPaY0hYNn81y2E3qTdKw1Tb+UqYJkdy1PzYMoKevAzr0x7AXrN2/BXYYduqNqVcBtrUcV8FjQkLWdtYkypbDXJ+QI/tmsktookD49vvHi5OhAJBdOSOY31fWk2kJSiH3N6EFWc0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                HKWinner.SetValue("Url", manifest);

                // If SolutionMetadata exists, its whole tree is deleted before it is rebuilt. This
                // removes the metadata of every VSTO solution under this user, not only
                // ExWinner's.
                if (currentUser.OpenSubKey(@"Software\Microsoft\VSTO\SolutionMetadata") != null)
                {
                    HK = currentUser.CreateSubKey(@"Software\Microsoft\VSTO");
                    HK.DeleteSubKeyTree("SolutionMetadata");
                }
                HK = currentUser.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata");
                // Each solution gets a value whose name is its manifest URL and whose data is a
                // GUID, plus a subkey named by that GUID that holds the details.
                HK.SetValue(loaderManifest, "{554E4F70-A9D8-4654-ADC1-D06355358360}");
                RegistryKey HKLoader = HK.CreateSubKey("{554E4F70-A9D8-4654-ADC1-D06355358360}");
                HKLoader.SetValue("addInName", "ExWinnerLoader");
                // Records .NET Framework 3.5 Client profile on CLR 2.0.50727, the same runtime as
                // PreferredClr below.
                HKLoader.SetValue("compatibleFrameworks", "<compatibleFrameworks xmlns=\"urn:schemas-microsoft-com:clickonce.v2\"> <framework targetVersion=\"3.5\" profile=\"Client\" supportedRuntime=\"2.0.50727\" /> </compatibleFrameworks>");
                // Stored as the string "3", unlike the DWORD in WriteReg; CheckVstoReg compares it
                // as text.
                HKLoader.SetValue("loadBehavior", "3");
                HKLoader.SetValue("officeApplication", "Excel");
                HKLoader.SetValue("PreferredClr", "v2.0.50727");

                HK.SetValue(manifest, "{DE7CD91C-A3BC-4954-AC42-48169388085D}");
                HKLoader = HK.CreateSubKey("{DE7CD91C-A3BC-4954-AC42-48169388085D}");
                HKLoader.SetValue("addInName", "ExWinner");
                HKLoader.SetValue("compatibleFrameworks", "<compatibleFrameworks xmlns=\"urn:schemas-microsoft-com:clickonce.v2\"> <framework targetVersion=\"3.5\" profile=\"Client\" supportedRuntime=\"2.0.50727\" /> </compatibleFrameworks>");
                // "0" matches the ExWinner LoadBehavior that WriteReg writes under AddIns.
                HKLoader.SetValue("loadBehavior", "0");
                HKLoader.SetValue("officeApplication", "Excel");
                HKLoader.SetValue("PreferredClr", "v2.0.50727");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private static bool CheckVstoReg()
        {
            try
            {
                string dir = GetExWinnerDir();
                if (string.IsNullOrEmpty(dir))
                {
                    return false;
                }
                // Only the loader's inclusion entry is compared with the expected URL; the
                // ExWinner entry is not read.
                string loaderManifest = dir + "ExWinnerLoader.vsto";

                RegistryKey currentUser = Registry.CurrentUser;
                RegistryKey HK;
                HK = currentUser.OpenSubKey(@"Software\Microsoft\VSTO\Security\Inclusion");
                if (HK == null)
                {
                    return false;
                }
                RegistryKey HKExWinner = HK.OpenSubKey("509fbc82-dfe6-448d-b297-8bd691cfb6d9");
                if (HKExWinner == null)
                {
                    return false;
                }
                // A missing Url reads as "" and differs from any manifest path, so the check
                // fails.
                string manifest = HKExWinner.GetValue("Url", "").ToString();
                if (manifest != loaderManifest)
                {
                    return false;
                }
                // CreateSubKey creates an empty key if it is missing. Its LoadBehavior then
                // defaults to "-1" and fails. Registry value names are case-insensitive, so this
                // reads the "loadBehavior" value written by ResetVstoRegistry.
                HK = currentUser.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata\{554E4F70-A9D8-4654-ADC1-D06355358360}");
                string loadBehavior = HK.GetValue("LoadBehavior", "-1").ToString();
                if (loadBehavior != "3")
                {
                    return false;
                }
                HK = currentUser.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata\{DE7CD91C-A3BC-4954-AC42-48169388085D}");
                loadBehavior = HK.GetValue("LoadBehavior", "-1").ToString();
                if (loadBehavior != "0")
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static string GetExWinnerDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            dir = dir.Replace(@"\", "/");
            // The trailing slash is trimmed so that exactly one "/" is added back below.
            dir = dir.Trim('/');
            dir = dir.Trim('\\');
            dir = "file:///" + dir + "/";
            return dir;
        }

        /// <summary>
        /// Startup variant of Main: it always clears DisabledItems, but rewrites the add-in
        /// registration and the VSTO entries only when their own check fails.
        /// </summary>
        private static void ResetExWinnerRegWhenStart()
        {
            EnabledDisabledItems();
            if (!CheckExWinnerReg())
            {
                ResetExWinnerRegistry();
            }
            if (!CheckVstoReg())
            {
                ResetVstoRegistry();
            }
        }
    }
}
