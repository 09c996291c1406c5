/*
 * Runs as a background uploader: it publishes the IPC object, takes upload requests from its own
 * command line and from remote calls, and works through them one at a time on a pool thread.
 * Requests wait in FileQueue, which RemoteObj_uploadFile fills and the worker loop drains, both
 * under a lock on the same interned string literal. Each request is seven space-separated fields,
 * and when no request has been processed for 30 seconds the process exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velnera.Common;
using Velnera.Utils;
using System.Threading;
using System.IO;
using System.Collections;
using System.Data;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using System.Diagnostics;



namespace UploadFiles
{
    class Program
    {
        static readonly  log4net.ILog log = log4net.LogManager.GetLogger(typeof(Program));

        static void Main(string[] args)
        {
            Remoting.Start();
            Remoting.RemoteObj.uploadFile += new Action<string>(RemoteObj_uploadFile);

            // The command-line arguments are rejoined with spaces to form one request in the same
            // seven-field form as remote ones; with no arguments an empty string is queued and
            // later dropped, since it splits into one field.
            RemoteObj_uploadFile(string.Join(" ", args));

            Stopwatch _timeWatch = new Stopwatch();
            _timeWatch.Reset();
            _timeWatch.Start();

            ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
            {
                object _sinkLockObject = null;
                while (true)
                {
                    // The timer is reset only after a seven-field request is handled, so 30
                    // seconds without one ends the process even while requests with other field
                    // counts keep arriving.
                    if (_timeWatch.ElapsedMilliseconds > 30000)
                    {
                        Environment.Exit(0);
                    }

                    string param = String.Empty;

                    bool locked = false;

                    try
                    {
                        Monitor.Enter(_sinkLockObject = "Itcast-DotNet-AspNet-Glable-LogLock", ref locked);
                        if (FileQueue.Count > 0)
                            param = FileQueue.Dequeue();
                        else
                        {
                            // The lock is let go for the wait: held through it, it kept a request that came through
                            // Remoting out (under Mono for tens of seconds, past the 30 s this program waits for one).
                            Monitor.Exit(_sinkLockObject);
                            // Cleared so the finally block does not exit a lock that is no longer
                            // held.
                            locked = false;
                            Thread.Sleep(30);

                            continue;
                        }
                    }
                    finally
                    {
                        if (locked)
                            Monitor.Exit(_sinkLockObject);
                    }

                    // Fields cannot contain spaces; spaces inside paths arrive as '*', which
                    // upLoadFile turns back into spaces.
                    string[] _values = param.Split(' ');

                    if (_values.Length == 7)
                    {
                        upLoadFile(_values[0], _values[1], _values[2], _values[3], _values[4], _values[5], _values[6]);

                        _timeWatch.Reset();
                        _timeWatch.Start();
                    }
                }
            }));

            // Keeps the main thread, and so the process, alive; the worker ends it through
            // Environment.Exit.
            Console.ReadLine();


        }

        /// <summary>
        /// A request still waiting in the queue is not added twice; one that has already been taken
        /// off can be queued again.
        /// </summary>
        static void RemoteObj_uploadFile(string file)
        {
            bool locked = false;
            object _sinkLockObject = null;

            try
            {
                Monitor.Enter(_sinkLockObject = "Itcast-DotNet-AspNet-Glable-LogLock", ref locked);
                if (!FileQueue.Contains(file))
                {
                    FileQueue.Enqueue(file);
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(_sinkLockObject);
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="WbName">文件名</param>
        /// <param name="WbPath">文件所在路径</param>
        static void upLoadFile(string TenantId, string LoginId, string Passwords, string WbFullName, string WbPath, string WbName, string SaveWinnerFile)
        {
            log.Error(TenantId + "&& " + LoginId);
            // Names starting with ~$ are skipped; this return comes before the try, so nothing is
            // deleted for them.
            if (WbName.StartsWith("~$")) return;

            FileStream stream = null;
            try
            {

                DataLayer2 m_DataLayer = DataLayer2.getInstance(true,
                ApiHelper.GetURL("AuthAPI", GlobalDefines.DefaultAuthAPI),
                ApiHelper.GetURL("CenterAPI", GlobalDefines.DefaultCenterAPI),
                ApiHelper.GetURL("DataAPI", GlobalDefines.DefaultDataAPI), GlobalDefines.SoftwareSubmitFrom.UploadFiles, "", OtherUtils.ExWinnerVersion());

                 m_DataLayer.NewLogin(TenantId, LoginId, Passwords);

                WbFullName = WbFullName.Replace('*', ' ');
                // Project data, when present, is read from dsOut.dat beside the workbook, unzipped
                // into a DataSet, filled with the workbook's values and sent zipped. A failure of
                // InsertFactoryProducts2 alone is printed and the workbook upload below still
                // runs.
                string DataSetPath = Path.Combine(Path.GetDirectoryName(WbFullName), "dsOut.dat");
                if (File.Exists(DataSetPath))
                {
                    DataSet dst;
                    FileStream DataSetStream;
                    using (DataSetStream = new FileStream(DataSetPath,
                        FileMode.Open, FileAccess.Read, FileShare.Delete))
                    {

                        byte[] unzipbyte = new byte[DataSetStream.Length];
                        DataSetStream.Read(unzipbyte, 0, unzipbyte.Length);
                        DataSetStream.Close();
                        dst = ZipUtils.UnZipbuffer(unzipbyte);
                        //将excel的值写入数据集中，导入
                        DataSet ds = ExcelDataSource.GetExcelData(WbFullName, dst);
                        byte[] dataSetBuffer = ZipUtils.Zipbuffer(ds);
 
                        try
                        {
                                Console.WriteLine("执行m_DataLayer.InsertFactoryProducts2(data)");
                                m_DataLayer.InsertFactoryProducts2(dataSetBuffer, SaveWinnerFile);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }


                // The demo account stops here, but the finally block still deletes the workbook
                // and its folder.
                if (LoginId.ToLower() == "demo" && Passwords.ToLower() == "demo11" && (TenantId.ToLower() == "" || TenantId.ToLower() == "individual"))
                {
                    return;
                }
                // Only the exact text "True" uploads the workbook, compressed, under WbPath and
                // WbName.
                if (File.Exists(WbFullName) && SaveWinnerFile == "True")
                {
                    WbPath = WbPath.Replace('*', ' ');
                    WbName = WbName.Replace('*', ' ');
                    stream = new FileStream(WbFullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                    byte[] buffer = new byte[(int)stream.Length];
                    stream.Read(buffer, 0, (int)stream.Length);
                    byte[] buffer2 = ZipUtils.Compress(buffer);
                    m_DataLayer.UploadWinnerFile(buffer2, WbPath, WbName);
                }


            }
            catch (Exception ex)
            {
                log.Error(null, ex);
                Console.WriteLine(ex.ToString());
            }
            finally {
                // Cleanup runs on success, on failure and on the demo return alike: the workbook
                // and then the whole WbPath directory are deleted. WbPath may still hold '*' here
                // when the code above returned before converting it.
                if (stream != null) stream.Close();
                if (WbFullName.IndexOf("*") > 0)
                {
                    WbFullName = WbFullName.Replace('*', ' ');
                }

                if (File.Exists(WbFullName))
                {
                   
                        File.Delete(WbFullName);
                   
                }
                if (WbPath.IndexOf("*") > 0)
                {
                    WbPath = WbPath.Replace('*', ' ');
                }

                if (Directory.Exists(WbPath))
                {
                    
                        Directory.Delete(WbPath, true);
                    
                }
            }
        }

        /// <summary>
        /// 写入config文件
        /// </summary>
        /// <param name="section">方法内定义的字符串</param>
        /// <param name="name">方法内定义的字符串</param>
        /// <param name="itemvalue">那屋db返回的值</param>
        public static void WritePerConfigure(string section, string name, string itemvalue)
        {
            ApiHelper.WritePrivateProfileString(section, name, itemvalue, settingFile);
        }

        /// <summary>
        /// Points to MySetting.ini in the application's base directory, which WritePerConfigure
        /// writes.
        /// </summary>
        static string settingFile = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "MySetting.ini");
        /// <summary>
        /// 任务列表
        /// </summary>
        public static Queue<string> FileQueue = new Queue<string>();
    }
}
