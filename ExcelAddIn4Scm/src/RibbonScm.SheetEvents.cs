/*
 * Handles worksheet events for the ribbon and provides the commands that open local files and
 * bundled templates. Sheet activation and selection handlers return early while IsUpdataBackground
 * is set. Otherwise they refresh button state, menu visibility and the auto-complete and discount
 * helpers, and they start _Remoting when the sheet carries an SCM id or a project id. Opening a
 * file sends Ctrl+O before Office 2013; on later versions it shows a dialog and launches the file
 * in a new process. Each template opener gets a path from PrivUtilTools.GetManifestResourceStream,
 * throws if no file exists there, and opens it as a workbook.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Aga.Controls.Tree;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using Application = Microsoft.Office.Interop.Excel.Application;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DataTable = System.Data.DataTable;
using Exception = System.Exception;
using ExcelAddIn4Scm;
using ExcelDna.Integration;
using Velnera.Common;
namespace ExcelAddIn4Scm

{
    public partial class RibbonScm
    {
        #region 处理事件方法
        private void Application_SheetActivate(object Sh)
        {
            // Chart sheets and any other non-worksheet sheets end the handler here, so the helpers
            // below only ever receive worksheets.
            if (!(Sh is Worksheet))
            {
                return;
            }
            // While a background update runs, activation skips the display setting, the remoting
            // start and the button refresh.
            if (this.IsUpdataBackground) return;
            ConfigCache._ExcelHelper.DisplayZeros = MyConfigCache.DisplayZeros;
            string sScmId = CommonClass.GetSCMID(Sh);
            string sProjectId = CommonClass.GetSCMPROJECTID(Sh);
            // Either id being non-empty is enough to start remoting. A failure is only logged at
            // Debug level, so the button and menu refresh below still run.
            if (!string.IsNullOrEmpty(sScmId) || !string.IsNullOrEmpty(sProjectId))
            {
                try
                {
                    _Remoting.Start();
                }
                catch (Exception ex)
                {
                    log.Debug(ex);
                }

            }

            // Application.Selection is used when it is a cell range; when a shape, chart or picture
            // is selected, the active cell is used instead.
            _buttonControl2.SetButtonEnabled(Sh, Globals.ThisAddIn.Application.Selection as Range ?? Globals.ThisAddIn.Application.ActiveCell);
            CommonClass.SetMenuVisible();
            // The active cell is passed as the target, so the auto-complete helper sees the same
            // state as a selection change to that cell.
            AutoCompleteHelper.Application_SheetSelectionChange(Sh, Globals.ThisAddIn.Application.ActiveCell);
        }

        private void Application_SheetSelectionChange(object Sh, Range Target)
        {
            if (IsUpdataBackground) return;
            AutoCompleteHelper.Application_SheetSelectionChange(Sh, Target);

            // The helper requires a ref flag; its value after the call is not read here, and false
            // is passed as the third argument.
            bool res = false;
            AppendixDiscountSetting.Application_SheetSelectionChange(Sh, Target, false, ref res);
        }

        private void Application_SheetBeforeDoubleClick(object Sh, Range Target, ref bool Cancel)
        {
            // Cancel is passed by reference, so the helper can stop Excel's own double-click
            // handling.
            AutoCompleteHelper.Application_SheetBeforeDoubleClick(Sh, Target, ref Cancel);

        }



        /// <summary>
        /// Passes the string straight to Velnera.Utils.ZipUtils.DeCompress and adds no handling of
        /// its own.
        /// </summary>
        public string DeCompress(string compressedString)
        {
            return Velnera.Utils.ZipUtils.DeCompress(compressedString);
        }


        public DataSet GetSCMDATA_Sync()
        {
            return GetSCMDATA_Sync(Globals.ThisAddIn.Application.ActiveWorkbook);
        }

        public DataSet GetSCMDATA_Sync(Workbook Wb)
        {
            // A null result means the workbook has no data, so no sync runs. The same DataSet,
            // possibly null, is returned to the caller.
            DataSet SCMDATA = CommonClass.GetSCMDATA2(Wb);
            if (SCMDATA != null)
            {
                CommonClass.SyncSCMDATA(Wb, SCMDATA);

            }
            return SCMDATA;
        }


        #endregion

        public void buttonOpenFile_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            try
            {
                // Entry mode is reset before either branch opens anything.
                ConfigCache._ExcelHelper.ResetEntryMode();
                // The enum values are cast to int to compare Office versions by their order.
                if ((int)Globals.ThisAddIn.OfficeVersion < (int)OfficeVersion.Office2013)
                {
                    if (Directory.Exists(MyConfigCache.LastRecFilePath))
                    {
                        // The last folder becomes the process's current directory before Ctrl+O is
                        // sent and SendWait waits for the keystroke to be processed.
                        Environment.CurrentDirectory = MyConfigCache.LastRecFilePath;
                    }
                    SendKeys.SendWait("^o");
                }
                else
                {
                    OpenFileDialog openFileDialog1 = new OpenFileDialog
                    {
                        Title = "请选择要打开的本地报价项目",
                        Multiselect = false,
                        Filter = "Excle文件|*.xlsx; *.xls",
                        RestoreDirectory = true,
                        FilterIndex = 1,
                        AutoUpgradeEnabled = false,
                    };
                    //之前有选中文件，弹出选中当时文件
                    if (Directory.Exists(MyConfigCache.LastRecFilePath))
                    {
                        // The dialog starts in the remembered folder only when that folder still
                        // exists.
                        openFileDialog1.InitialDirectory = MyConfigCache.LastRecFilePath;
                    }
                    else
                    {
                        openFileDialog1.RestoreDirectory = true;
                    }

                    // The file is checked for existence after OK, so a path that vanished in the
                    // meantime is ignored.
                    if (openFileDialog1.ShowDialog() == DialogResult.OK && System.IO.File.Exists(openFileDialog1.FileName))
                    {
                        try
                        {
                            ConfigCache._ExcelHelper.ResetEntryMode();
                            // The chosen path is recorded as the last opened file.
                            PrivUtilTools.SetLastOpenFile(openFileDialog1.FileName);

                            // The path is wrapped in quotes, so a path with spaces reaches the new
                            // process as one argument. For example, C:\a b.xlsx becomes "C:\a
                            // b.xlsx".
                            string s = "\"" + openFileDialog1.FileName + "\"";
                            // The file opens in a new process of the host executable, not in the
                            // current Excel instance.
                            Process.Start(System.Windows.Forms.Application.ExecutablePath, s);
                        }
                        catch (Exception ex)
                        {
                            ExcelAddIn4Scm.RibbonScm.log.Error(null, ex);
                        }
                    }
                }
                // The action is logged for both branches, including when the dialog was cancelled.
                UserActionLog.InsertUserActionLog("本地项目", 1);
            }
            catch (Exception oex)
            {
                ExcelAddIn4Scm.RibbonScm.log.Error(oex);
            }
        }

        /// <summary>
        /// 报价模板
        /// </summary>
        /// <param name="IsExcelAdd"></param>
        /// <returns></returns>
        public Workbook OpenTemplate(bool IsExcelAdd)
        {
            // The active workbook is captured first because opening the template makes the
            // template active.
            Workbook currentWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            string templateFile = PrivUtilTools.GetManifestResourceStream("报价模板.xlsx");
            if (!System.IO.File.Exists(templateFile))
            {
                throw new Exception("模板文件:" + templateFile + "不存在！");
            }
            // The opened template is kept in the globaltemplate field as well as returned.
            globaltemplate = Globals.ThisAddIn.Application.Workbooks.Open(templateFile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            if (!IsExcelAdd)
            {
                // When IsExcelAdd is false, focus goes back to the workbook that was active
                // before.
                currentWorkbook.Activate();
            }
            return globaltemplate;
        }

        #region 关闭模板
        static public void CloseTemplate(Workbook template)
        {
            try
            {
                if (template != null)
                {
                    // The template is closed without saving changes, and any exception from
                    // closing is swallowed.
                    template.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    template = null;
                }
            }
            catch
            {
            }
        }
        #endregion


        /// <summary>
        /// 元件汇总模板
        /// </summary>
        public Workbook OpenBomSummaryTemplate()
        {
            string templateFile = PrivUtilTools.GetManifestResourceStream("元件汇总模板.xlsx");
            if (!System.IO.File.Exists(templateFile))
            {
                throw new Exception("模板文件:" + templateFile + "不存在！");
            }
            // The oMissing field fills every optional Open parameter, the same role Missing.Value
            // plays in the other openers.
            return Globals.ThisAddIn.Application.Workbooks.Open(templateFile, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
        }

        /// <summary>
        /// 元件汇总分布表
        /// </summary>
        public Workbook OpenBomDistributionReportTemplate()
        {
            string templateFile = PrivUtilTools.GetManifestResourceStream("元件汇总分布表.xlsx");
            if (!System.IO.File.Exists(templateFile))
            {
                throw new Exception("模板文件:" + templateFile + "不存在！");
            }
            // Like the other openers, this one throws if the file is missing and otherwise opens
            // the workbook as it is, without reactivating the previous workbook.
            return Globals.ThisAddIn.Application.Workbooks.Open(templateFile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }
        /// <summary>
        /// 配置清单模板
        /// </summary>
        public Workbook OpenCabinetConfigListTemplate()
        {
            string templateFile = PrivUtilTools.GetManifestResourceStream("配置清单.xlsx");
            if (!System.IO.File.Exists(templateFile))
            {
                throw new Exception("模板文件:" + templateFile + "不存在！");
            }
            return Globals.ThisAddIn.Application.Workbooks.Open(templateFile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }

    }
}
