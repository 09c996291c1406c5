using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region 加载与关闭

        /// <summary>
        /// 功能区加载（ExcelAddIn4Scm.dna的onLoad）：按钮状态、Excel事件和右键菜单，未登录状态
        /// </summary>
        public void onLoad(IRibbonUI ribbonUI)
        {
            // Created first: the ribbon callbacks at the end of this class read their state from
            // ExWinnerLoader, and BeforeLogin runs only after the Excel events are in place.
            ExWinnerLoader = new ExWinnerLoader(ribbonUI);
            MyInitExcelEvent();
            BeforeLogin(false);
        }

        /// <summary>
        /// Excel帮助类、右键菜单、按钮状态控制，订阅Excel事件（只做一次）
        /// </summary>
        private void MyInitExcelEvent()
        {
            // A second call returns here, so each Excel event keeps one handler; subscribing again
            // would run every handler twice per event.
            if (HaveLoadMyInitExcelEvent)
            {
                return;
            }
            // Set before the work below, so a later call does not retry a start that failed
            // partway.
            HaveLoadMyInitExcelEvent = true;
            ConfigCache._ExcelHelper = new ExcelHelper();
            _buttonControl = new ButtonControl();
            _buttonControl2 = new ButtonControl2();
            _buttonControl2.SetButtonEnabled(null, null);

            Application application = Globals.ThisAddIn.Application;
            application.WorkbookActivate += Application_WorkbookActivate;
            application.WorkbookBeforeSave += Application_WorkbookBeforeSave;
            application.WorkbookBeforeClose += Application_WorkbookBeforeClose;
            application.SheetActivate += Application_SheetActivate;
            application.SheetDeactivate += Application_SheetDeactivate;
            application.SheetSelectionChange += Application_SheetSelectionChange;
            application.SheetBeforeDoubleClick += Application_SheetBeforeDoubleClick;
            application.SheetBeforeRightClick += _buttonControl.Application_SheetBeforeRightClick;
            application.SheetChange += SheetChangeHelper.Application_SheetChange;
        }

        /// <summary>
        /// 工作簿关闭时：上传工程（UploadWorkbook），删除其工程数据缓存（同一文件再打开时重新读取），下次激活时释放窗体
        /// </summary>
        private void Application_WorkbookBeforeClose(Workbook Wb, ref bool Cancel)
        {
            isClosing = true;
            UploadWorkbook(Wb);
            // Both caches are keyed by full path, and dropping the entries makes a reopened file
            // read its data afresh. The upload runs first, while the entries still exist.
            _SCMDATADic.Remove(Wb.FullName);
            ExcelAddIn4Scm.Project.SCMData.SCMDATADic.Remove(Wb.FullName);
        }

        /// <summary>
        /// The UploadFiles program this add-in started. It waits on its console for a line: its input is a pipe of its
        /// own, held open here (inherited, a host's closed input would end it at once under Mono).
        /// </summary>
        private static Process uploadFiles;

        /// <summary>
        /// 登录后关闭工程时（设置了上传项目文件或我的产品；撤销调价关闭时两者都关掉）：工作簿副本和工程数据（dsOut.dat）
        /// 写到一个自己的文件夹，请求交给UploadFiles：未运行时带着请求启动它，否则经Remoting.UploadFile
        /// </summary>
        private void UploadWorkbook(Workbook Wb)
        {
            // Null when offline, when neither option is set, or when GetSCMDATA2 finds no data. In
            // those cases nothing is written and UploadFiles is not started.
            DataSet SCMDATA = IsOnline && (MyConfigCache.SaveWinnerFile || MyConfigCache.UploadMyProduct) ? CommonClass.GetSCMDATA2(Wb) : null;
            if (SCMDATA == null)
            {
                return;
            }
            try
            {
                // Each close gets a new folder, and "N" gives 32 hex digits with no spaces or
                // dashes, so two closes never share a copy or a dsOut.dat.
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                string copy = Path.Combine(folder, Wb.Name);
                Directory.CreateDirectory(folder);
                CommonClass.OtherSaveWinnerFile(Wb, copy, true);
                // UploadFiles fills T_BOM from the copy's cabinets; the project data since 1.6.0 keeps none.
                DataSet dsOut = SCMDATA.Copy();
                // The tables are added to a copy, so the project data itself stays as it was. An
                // existing T_BOM is kept, and a missing one becomes an empty one.
                if (!dsOut.Tables.Contains("T_BOM"))
                {
                    DataTable bom = DataSetHelper.InitT_BOM();
                    bom.TableName = "T_BOM";
                    dsOut.Tables.Add(bom);
                }
                // UploadFiles reads the price from the row below the fee rows (F_OtherFee_End, 0-based) and the parts
                // through the cabinets' tree rows: the project data since 1.6.0 keeps that layout in the workbook only.
                SCMData layout = SCMData.GetSCMDATA(Wb);
                // Stored one lower than the layout's Reserve_End: 12 becomes 11. T_ProjectEx must
                // have a row, or the upload ends in the catch below.
                dsOut.Tables["T_ProjectEx"].Rows[0]["F_OtherFee_End"] = layout.Reserve_End - 1;
                // Tables.Add throws when a table of that name exists, so the project data must
                // hold no T_ProjectTree or T_ProjectTreeEx. Otherwise the whole upload is only
                // logged.
                DataTable tree = dsOut.Tables.Add("T_ProjectTree");
                ProjectTreeDTO.IntDataTableColumns(tree);
                // Retyped while the table is still empty, since a DataTable allows that only
                // before it holds data.
                tree.Columns["F_Style"].DataType = typeof(int);
                DataTable treeEx = dsOut.Tables.Add("T_ProjectTreeEx");
                // Untyped (string) columns, in the order ProjectTreeExDTO takes its values.
                foreach (string column in new[] { "F_ProjectTree_ID", "F_Table_Start", "F_Data_Start", "F_Data_End", "F_Table_End", "F_Reserve_Start", "F_Reserve_End", "F_Number_Cell" })
                {
                    treeEx.Columns.Add(column);
                }
                foreach (ProjectTreeDTO folderDTO in ProjectTreeExSrv.GetFolderAndCabinetDTO(Wb))
                {
                    foreach (ProjectTreeDTO cabinetDTO in folderDTO.subTreeNodeList)
                    {
                        DataRow row = tree.NewRow();
                        ProjectTreeDTO.DTO2DataRow(cabinetDTO, row);
                        tree.Rows.Add(row);
                        // F_OrderID counts from 1, so order 1 is Cabinets[0]. A cabinet that is in
                        // the tree but not in the layout throws and drops the upload.
                        Cabinet cabinet = layout.Folders[folderDTO.F_ProjectTree_ID].Cabinets[cabinetDTO.F_OrderID - 1];
                        ProjectTreeExSrv.Insert(new ProjectTreeExDTO(cabinetDTO.F_ProjectTree_ID, cabinet.Table_Start, cabinet.Data_Start, cabinet.Data_End,
                            cabinet.Table_End, cabinet.Reserve_Start, cabinet.Reserve_End, ""), dsOut);
                    }
                }
                // Written only after every table is complete; UploadFiles finds this file in the
                // folder named in the request.
                File.WriteAllBytes(Path.Combine(folder, "dsOut.dat"), ZipUtils.Zipbuffer(dsOut));
                // tenant login password workbook folder workbook-name SaveWinnerFile, '*' for a space.
                BaseUserDTO user = m_DataLayer.CurrentBaseUserDTO;
                // Seven fields separated by spaces, so spaces inside paths and names become '*':
                // "My Book.xlsx" is sent as "My*Book.xlsx". The last field is "True" or "False".
                string request = string.Join(" ", user.LoginId, user.SubLoginId, user.Passwords, copy.Replace(' ', '*'),
                    folder.Replace(' ', '*'), Wb.Name.Replace(' ', '*'), MyConfigCache.SaveWinnerFile);
                if (uploadFiles == null || uploadFiles.HasExited)
                {
                    // Redirecting input needs UseShellExecute false. The input pipe stays open in
                    // this process, and closing it ends UploadFiles.
                    uploadFiles = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadFiles.exe"), request)
                    {
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                    });
                }
                else
                {
                    // A running UploadFiles takes the request over Remoting instead of a second
                    // process being started.
                    _Remoting.UploadFile(request);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the workbook still closes.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Excel关闭插件时
        /// </summary>
        public override void OnBeginShutdown(ref Array custom)
        {
            OnBeginShutdown();
            // UploadFiles ends with its input, as it does when Excel's process ends (a host may outlive the add-in).
            if (uploadFiles != null && !uploadFiles.HasExited)
            {
                // Closing the input lets UploadFiles finish and end. WaitForExit has no timeout,
                // so shutdown waits until it does.
                uploadFiles.StandardInput.Close();
                uploadFiles.WaitForExit();
            }
        }

        #endregion

        #region 功能区回调（状态见ExWinnerLoader）

        public bool getEnabled(IRibbonControl control)
        {
            return GetButton_Enabled(control.Id);
        }

        public bool getVisible(IRibbonControl control)
        {
            return ExWinnerLoader.GetButton_Visible(control.Id);
        }

        public string getLabel(IRibbonControl control)
        {
            return GetButton_Label(control.Id);
        }

        public System.Drawing.Image getImage(IRibbonControl control)
        {
            return ExWinnerLoader.GetButton_Image(control.Id);
        }

        public string getSupertip(IRibbonControl control)
        {
            return ExWinnerLoader.GetButton_SuperTip(control.Id);
        }

        #endregion
    }
}
