/*
 * Runs ribbon commands for formula-driven price adjustment and related actions. The two adjustment
 * handlers run the same pipeline: they take a backup, fetch a formula table by guid and stop on a
 * formula error. They then apply the table to every cabinet of each SCM folder sheet, write each
 * cabinet's figures back into its own range and update fee column visibility. The undo handler
 * closes the workbook, copies a saved pre-adjustment file from the user's Personal folder over it
 * and reopens it. IsUpdataBackground is raised while any of this work runs and lowered afterwards.
 * The last two handlers open the cloud file dialog and the settings dialog.
 */
using System;
using System.IO;
using ExcelDna.Integration;
using System.Windows.Forms;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;
using Velnera.Common;
using ExcelDna.Integration.CustomUI;
using NetServ.Net.Json;
using System.Web;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Components;
using Microsoft.CSharp.RuntimeBinder;
using log4net;
using System.Reflection;


namespace ExcelAddIn4Scm
{
    public partial class RibbonScm : ExcelRibbon
    {
        /// <summary>
        /// 根据公式批量走均价
        /// </summary>
        private void _frmAdjustBomByFormula_UpdateCurrentSheetFormulaClick(string guid, bool isReplaceWithOldValue)
        {
            try
            {
                if (Globals.ThisAddIn.Application.ActiveSheet != null)
                {
                    Worksheet wsActive = Globals.ThisAddIn.Application.ActiveSheet;
                    // Only a sheet that carries an SCM ID is processed, because that ID is the key
                    // into SCMData's folders; other sheets are silently ignored.
                    string scmidKey = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(wsActive);
                    if (!string.IsNullOrEmpty(scmidKey))
                    {
                        Globals.ThisAddIn.Application.StatusBar = string.Format("{0}", "调价前备份当前文件...");
                        // The backup is taken before the formula is read, so it happens even when
                        // the formula then turns out to be wrong or empty.
                        this.BackupBeforeAdjust(Globals.ThisAddIn.Application.ActiveWorkbook);
                        object[,] formulaTable = UpdateFormulaTable.GetFormula(guid);
                        // Checked before formulaTable, because a formula error is reported even
                        // when formulaTable is null.
                        if (UpdateFormulaTable.isMistaken)
                        {
                            PrivUtilTools.MessageBoxShowWarning("公式中有错误，请检查！");
                            return;
                        }
                        if (formulaTable != null)
                        {
                            // The early return for a bad formula happens before this flag is
                            // raised, but the finally block lowers it on every path.
                            this.IsUpdataBackground = true;
                            ExcelAddIn4Scm.Project.Folder f = SCMData.GetSCMDATA().Folders[scmidKey];
                            int i = 0;
                            // The folder's data range is read once, as values and as formulas, and
                            // both arrays are reused for every cabinet's DTO lookup instead of
                            // being read from Excel per cabinet.
                            object[,] from = f.DataName.RefersToRange.Value2;
                            object[,] formulas = f.DataName.RefersToRange.Formula;
                            foreach (var cabinetItem in f.Cabinets)
                            {
                                // Integer progress runs up to 20: with 4 cabinets it reports 5,
                                // 10, 15, 20. With no cabinets the body never runs, so there is no
                                // division by zero.
                                ConfigCache._ExcelHelper.SetStatusProgress((i + 1) * 20 / f.Cabinets.Count);
                                // Each cabinet gets a shallow copy of the formula table, so slot
                                // writes made while updating one cabinet do not carry into the
                                // next. The visibility flag comes from the DTO at the cabinet's
                                // index in CabinetsIDList.
                                UpdateFormulaTable.Update((Object[,])formulaTable.Clone(),
                                                          wsActive,
                                                          ProjectTreeExSrv.GetCabinetDTO(f.CabinetsIDList.IndexOf(cabinetItem.F_ProjectTree_ID), f, from, formulas).F_isShow,
                                                          cabinetItem,
                                                          isReplaceWithOldValue);
                                i++;
                            }
                            // The folder table is read only after every cabinet has been updated,
                            // so this second pass sees the updated figures.
                            object[,] folderValues = f.TableName.RefersToRange.Value2;
                            foreach (var cabinetItem in f.Cabinets)
                            {
                                object[,] cabinetTableTo = cabinetItem.TableName.RefersToRange.Formula;
                                // Offsets are relative to table starts. Example: folder
                                // Table_Start 1, Data_Start 5, cabinet index 2 gives 7. A cabinet
                                // with Table_Start 10, Data_Start 13 and Reserve_End 30 gives 2
                                // and 21.
                                ProjectTreeExSrv.Update2Worksheet(f.Data_Start - f.Table_Start + f.CabinetsIDList.IndexOf(cabinetItem.F_ProjectTree_ID)+ 1, cabinetItem.Data_Start - cabinetItem.Table_Start - 1, cabinetItem.Reserve_End - cabinetItem.Table_Start + 1, cabinetTableTo, folderValues);
                                // The cabinet range was read as formulas, so writing it back keeps
                                // every formula Update2Worksheet did not replace.
                                cabinetItem.TableName.RefersToRange.Formula = cabinetTableTo;
                            }
                            // A null workbook plus the active sheet limits the fee column change
                            // to this sheet; the all-sheets handler passes the workbook and a null
                            // sheet instead.
                            SetFeeColumnVisible(null, wsActive, formulaTable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and shown but not rethrown, so cabinets finished before
                // the failure keep their changes.
                log.Error(null, ex);
                PrivUtilTools.MessageBoxShowError(this, ex.Message);
            }
            finally
            {
                this.IsUpdataBackground = false;
                SetExcelStatusBarText();
            }
        }

        /// <summary>
        /// 根据公式批量走均价
        /// </summary>
        private void _frmAdjustBomByFormula_UpdateAllSheetsFormulaClick(string guid, bool isReplaceWithOldValue)
        {
            try
            {
                if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
                {
                    Globals.ThisAddIn.Application.StatusBar = string.Format("{0}", "调价前备份当前文件...");
                    this.BackupBeforeAdjust(Globals.ThisAddIn.Application.ActiveWorkbook);
                    object[,] formulaTable = UpdateFormulaTable.GetFormula(guid);
                    if (UpdateFormulaTable.isMistaken)
                    {
                        PrivUtilTools.MessageBoxShowWarning("公式中有错误，请检查！");
                        return;
                    }
                    if (formulaTable != null)
                    {
                        this.IsUpdataBackground = true;
                        // Sheets without an SCM ID are skipped; each SCM sheet is processed
                        // exactly like the single-sheet handler.
                        foreach (Worksheet wsTemp in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                        {
                            string scmidKey = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(wsTemp);
                            if (!string.IsNullOrEmpty(scmidKey))
                            {
                                ExcelAddIn4Scm.Project.Folder f = SCMData.GetSCMDATA().Folders[scmidKey];
                                object[,] from = f.DataName.RefersToRange.Value2;
                                object[,] formulas = f.DataName.RefersToRange.Formula;
                                // The counter restarts for each sheet, so the progress figure
                                // climbs to 20 again on every SCM sheet.
                                int i = 0;
                                foreach (var cabinetItem in f.Cabinets)
                                {
                                    ConfigCache._ExcelHelper.SetStatusProgress((i + 1) * 20 / f.Cabinets.Count);
                                    UpdateFormulaTable.Update((Object[,])formulaTable.Clone(),
                                                              wsTemp,
                                                              ProjectTreeExSrv.GetCabinetDTO(f.CabinetsIDList.IndexOf(cabinetItem.F_ProjectTree_ID), f, from, formulas).F_isShow,
                                                              cabinetItem,
                                                              isReplaceWithOldValue);
                                    i++;
                                }
                                object[,] folderValues = f.TableName.RefersToRange.Value2;
                                foreach (var cabinetItem in f.Cabinets)
                                {
                                    object[,] cabinetTableTo = cabinetItem.TableName.RefersToRange.Formula;
                                    ProjectTreeExSrv.Update2Worksheet(f.Data_Start - f.Table_Start + f.CabinetsIDList.IndexOf(cabinetItem.F_ProjectTree_ID) + 1, cabinetItem.Data_Start - cabinetItem.Table_Start - 1, cabinetItem.Reserve_End - cabinetItem.Table_Start + 1, cabinetTableTo, folderValues);
                                    cabinetItem.TableName.RefersToRange.Formula = cabinetTableTo;
                                }
                            }
                        }
                        // Fee columns are handled once for the whole workbook, after all sheets
                        // are done.
                        SetFeeColumnVisible(Globals.ThisAddIn.Application.ActiveWorkbook, null, formulaTable);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
                PrivUtilTools.MessageBoxShowError(this, ex.Message);
            }
            finally
            {
                this.IsUpdataBackground = false;
                // Unlike the single-sheet handler, this one also clears the batch-execution flag.
                ConfigCache.IsBatExecute = false;
                SetExcelStatusBarText();
            }
        }
        //撤销调价
        public void buttonUndoAdjustFee_Click(IRibbonControl ribbonControl)
        { 
            //中断备份处理
            IsUpdataBackground = false;
            // The flag was cleared before asking; if the user answers No it stays false and
            // nothing else changes.
            if (System.Windows.Forms.MessageBox.Show("您确定撤销至本次调价前吗?\n注意：撤销后会丢失本次调价数据！",
            "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                IsUpdataBackground = true;
                Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                var fileInfo = new System.IO.FileInfo(workbook.FullName);
                // The project ID is read from the first worksheet; COM worksheet indexes start at
                // 1.
                if (workbook.Worksheets.Count > 0)
                {
                    string scmidKey = CommonClass.GetSCMPROJECTID(workbook.Worksheets[1]);
                    if (!string.IsNullOrEmpty(scmidKey))
                    {
                        // Example: project ID "P01" in an .xlsx workbook looks for "P01_调价前.xlsx"
                        // in the Personal folder.
                        string targetFileName = scmidKey + "_调价前" + fileInfo.Extension;
                        string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        string sourceFileName = System.IO.Path.Combine(specialFolder, targetFileName);
                        if (!File.Exists(sourceFileName))
                        {
                            PrivUtilTools.MessageBoxShowInformation(this, "该工程还未进行过调价,不用恢复!");
                            return;
                        }
                        //避免还原的文件被重新上传或者保存
                        bool isSaveWinnerFile = MyConfigCache.SaveWinnerFile;
                        // Both settings are switched off only for the close and restored right
                        // after, so closing the workbook that is about to be replaced neither
                        // saves nor uploads it.
                        if (isSaveWinnerFile) MyConfigCache.SaveWinnerFile = !isSaveWinnerFile;
                        bool isUploadMyProduct = MyConfigCache.UploadMyProduct;
                        if (isUploadMyProduct) MyConfigCache.UploadMyProduct = !isUploadMyProduct;
                        // Close(false) discards unsaved edits; fileInfo was captured earlier
                        // because the workbook object cannot be used after closing.
                        workbook.Close(false, Missing.Value, Missing.Value);
                        MyConfigCache.SaveWinnerFile = isSaveWinnerFile;
                        MyConfigCache.UploadMyProduct = isUploadMyProduct;

                        // The backup overwrites the workbook's own path, so the reopened file
                        // keeps the original name and location.
                        System.IO.File.Copy(sourceFileName, fileInfo.FullName, true);
                        Workbook workbookSelected = Globals.ThisAddIn.Application.Workbooks.Open(fileInfo.FullName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        // Alerts are turned off so deleting the summary sheet does not raise
                        // Excel's confirmation prompt, and are turned back on afterwards.
                        PrivUtilTools.SetApplicationDisplayAlerts(false);
                        foreach (Worksheet item in workbookSelected.Worksheets)
                        {
                            if (item.Name == "元件汇总分布表")
                            {
                                item.Delete();
                            }
                        }
                        PrivUtilTools.SetApplicationDisplayAlerts(true);
                        // Undo is disabled after a successful restore.
                        SetButton_Enabled("buttonUndoAdjustFee", false);
                        PrivUtilTools.MessageBoxShowInformation(this, "撤销成功!");
                    }
                }
                IsUpdataBackground = false;
            }
        }

        public void buttonMyFiles_Click(IRibbonControl ribbonControl)
        {
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                // A dialog that is still visible is restored and brought forward instead of a
                // second one being created.
                if (_frmMyFilesContainer != null && _frmMyFilesContainer.Visible)
                {
                    _frmMyFilesContainer.WindowState = FormWindowState.Normal;
                    _frmMyFilesContainer.Activate();
                }
                else
                {
                    _frmMyFilesContainer = new frmMyFilesContainer(m_DataLayer);
                    _frmMyFilesContainer.StartPosition = FormStartPosition.CenterScreen;//居中显示对话框
                    // The new dialog is modal and owned by the Excel main window through its
                    // handle.
                    _frmMyFilesContainer.ShowDialog(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                }

                // The result is read from the form in both branches; only OK with a non-empty
                // download path opens a file.
                if (_frmMyFilesContainer.DialogResult == DialogResult.OK)
                {
                    string strFile = _frmMyFilesContainer._MyFilesControl.downfilepath;
                    if (!string.IsNullOrEmpty(strFile))
                    {
                        // The path is recorded as the last opened file before Excel opens it.
                        PrivUtilTools.SetLastOpenFile(strFile);
                        Globals.ThisAddIn.Application.Workbooks.Open(strFile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        PrivUtilTools.SetApplicationCursorWait(false);
                    }
                }
                // The ribbon tab reset and the usage log run whether or not a file was opened.
                SetRibbonActiveTab();
                UserActionLog.InsertUserActionLog("云端项目", 1);
            }
            catch (Exception ex)
            {
                // Errors here are only logged; the user sees no message.
                log.Error(ex);
            }

        }

        public void buttonMySet_Click(IRibbonControl ribbonControl)
        {
            // The action is logged before any check, so it is counted even when the command
            // aborts.
            UserActionLog.InsertUserActionLog("设置", 1);
            try
            {
                Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet;
                // Without an active sheet the settings dialog is not shown.
                if (worksheet == null)
                {
                    PrivUtilTools.MessageBoxShowWarning(mInstance, "请打开正确的报价工程！");
                    return;
                }

                ConfigCache._ExcelHelper.ResetEntryMode();
                // The command is refused while a cell is in edit mode, and the user is told to
                // press ESC first.
                if (ConfigCache._ExcelHelper.IsEdit())
                {
                    MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                    return;
                }

                FrmMySet frm = new FrmMySet();
                // Removing before adding leaves exactly one subscription of the handler on this
                // form.
                frm.SetPriceNumberFormatEvent -= frm_SetPriceNumberFormatEvent;
                frm.SetPriceNumberFormatEvent += frm_SetPriceNumberFormatEvent;
                // A new settings form is created on every click and shown modally without an owner
                // window.
                frm.ShowDialog();
               
            }
            catch (Exception ex) { log.Error(ex); }
        }

    }
}
