/*
 * A console tool that walks one folder tree depth first and handles each workbook file in one of
 * two ways. If the data layer already reports a matching project, the file is deleted. Otherwise
 * the file is opened in Excel, its project DataSet is read through CommonClass.GetSCMDATA and
 * passed to InsertFactoryProducts3 with the customer and factory folder names and the file's last
 * write time, and then the file is deleted. Errors are logged through log4net.
 */
using System;
using System.Runtime.InteropServices;
using ExcelAddIn4Scm.Project;
using Excel = Microsoft.Office.Interop.Excel;
using ImportExWinnerProducts.Common;
using System.IO;
using Velnera.Common;
using Velnera.Utils;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace ImportExWinnerProducts
{
    class Program
    {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);



        /// <summary>
        /// Walks the tree once and exits; nothing is retried.
        /// </summary>
        static void Main(string[] args)
        {
            
            Console.WriteLine("开始修复云端项目数据...");

            string path = @"D:\scm\proddata\exWinnerFiles";

            FindFile(path);

            Console.Write("修复完毕。");
            
        }

        #region 文件获取
        /// <summary>
        /// Subfolders are handled before the files of the current folder. Each call gets its data
        /// layer from DataLayer2.getInstance.
        /// </summary>
        public static void FindFile(string dir)
        {
            DirectoryInfo di = new DirectoryInfo(dir);
            DataLayer2 dataLayer = DataLayer2.getInstance(true, "", GlobalDefines.SoftwareSubmitFrom.ImportExWinnerProducts, "");

            // One try covers the whole folder, so an exception on one file skips the rest of that
            // folder's files. Failures inside a subfolder are caught by that subfolder's own call.
            try
            {
                #region 查找同一文件夹子目录
                foreach (DirectoryInfo d in di.GetDirectories())
                {
                    if (dir.EndsWith("\\"))
                    {
                        FindFile(di + d.Name + "\\");
                    }
                    else
                    {
                        FindFile(di + "\\" + d.Name + "\\");
                    }
                }
                #endregion

                #region 查找本文件夹
                string strSingleFileFullName = "";
                foreach (FileInfo fi in di.GetFiles("*.*"))
                {
                    // Names that start with "~$", Excel's lock files, are skipped.
                    if (fi.Name.StartsWith("~$"))
                    {
                        continue;
                    }
                    // Name, not ToString(): under Mono ToString() of a listed file or folder is
                    // its full path, not its name as on Windows.
                    strSingleFileFullName = di + fi.Name;

                    //判断上传文件是否已存在
                    // The file itself (fi), not its built path: under Mono File.Exists, File.Delete
                    // and FileInfo take a backslash path as one name and find nothing.
                    bool b = fi.Exists;
                    if (b)
                    {
                        // Splits the full path on backslashes. The root gives four segments (the
                        // drive and three folders), so index 4 is the customer folder and index 5
                        // the factory folder below it. A file with fewer levels makes this
                        // indexing throw, and the outer handler catches it.
                        string[] arr = strSingleFileFullName.Split('\\');

                        Console.WriteLine(fi.ToString() + "开始修复...");

                        string strCustomName = arr[4].ToString();
                        string strFactoryName = arr[5].ToString();
                        string strDQSCode = "";
                        string strYear = "";
                        string strPeriod = "";

                        // Takes the text before the first dot and splits it on '-'. "A-B-C.xls"
                        // gives code A, year B and period C; any other number of dashes leaves all
                        // three empty.
                        string[] arr1 = fi.Name.Split('.');
                        string[] arr2 = arr1[0].Split('-');
                        if (arr2.Length == 3)
                        {
                            strDQSCode = arr2[0];
                            strYear = arr2[1];
                            strPeriod = arr2[2];
                        }

                        // A positive count means the file is deleted without being opened.
                        if (dataLayer.ExistWinnerProjects(strCustomName, strDQSCode, strYear, strPeriod, strFactoryName) > 0)
                        {
                            try
                            {
                                fi.Delete();
                                Console.WriteLine(fi.ToString() + "已存在，结束修复");
                            }
                            catch (Exception ee)
                            {
                                log.Error(ee);
                            }
                            continue;
                        }

                        // A new Excel instance is started for each file and quit after the
                        // workbook closes.
                        Excel.ApplicationClass excelApp = new Excel.ApplicationClass();

                        //打开数据文件
                        Excel.Workbook Wb = excelApp.Workbooks.Open(strSingleFileFullName,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        System.IO.FileInfo fileinfo = fi;
                        DateTime ts = fileinfo.LastWriteTime;
                        DataSet ds = CommonClass.GetSCMDATA(Wb);

                        dataLayer.InsertFactoryProducts3(ds, strCustomName, strFactoryName, ts);
                        // Marking the workbook as saved lets Close, called without a SaveChanges
                        // value, close it without a save prompt.
                        Wb.Saved = true;

                        Wb.Close(Missing.Value, Missing.Value, Missing.Value);
                        excelApp.Quit();

                        //删除该文件                            
                        try
                        {
                            // The source file is deleted after the insert; a failed delete is only
                            // logged.
                            fi.Delete();
                        }
                        catch (Exception ee)
                        {
                            log.Error(ee);
                        }

                        Console.WriteLine(fi.ToString() + "结束修复");
                    }
                }
                #endregion
            }
            catch (Exception fe)
            {
                log.Error(null, fe);
            }

        }

        #endregion



        /// <summary>
        /// GetCurrentMethod runs inside the static initializer, so the logger is named after the
        /// declaring type, Program.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    }
}
