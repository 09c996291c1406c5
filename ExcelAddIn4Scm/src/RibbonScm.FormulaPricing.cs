/*
 * Adjusts the prices in a quote workbook. Before any write it copies the saved workbook into the
 * user's documents folder. The fee dialog's confirm handler stores the fee settings as XML in the
 * project data set and rewrites the fee-column formula of every cabinet data row. The fee is
 * either a fixed value or a nested IF over price tiers built by GetFormula. The ribbon handler
 * checks that Excel is not in cell-edit mode and that the file is saved, then opens or reuses the
 * formula form. That form's callback applies a formula table to the cabinet under the active cell.
 * IsUpdataBackground is raised during each bulk write and cleared in finally blocks.
 */
namespace ExcelAddIn4Scm
{
    #region

    using System;

    using System.Collections.Generic;

    using System.Data;


    using System.Diagnostics.CodeAnalysis;


    using System.IO;



    using System.Reflection;

    using System.Runtime.InteropServices;

    using System.Text;


    using System.Windows.Forms;
    using AdjustPriceControl;

    using ExcelAddIn4Scm.Adjust;


    using ExcelAddIn4Scm.Common;





    using ExcelAddIn4Scm.Project;

    using ExcelDna.Integration.CustomUI;

    using Velnera.Common;


    using log4net;

    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Win32;

    using NetServ.Net.Json;

    using NDde.Client;


    using ExcelApplication = Microsoft.Office.Interop.Excel.Application;
    using Utils;

    using Velnera.Utils;
    using System.Xml.Serialization;
    using Application = Microsoft.Office.Interop.Excel.Application;
    using Microsoft.Office.Interop.Excel;

    #endregion

    public partial class RibbonScm
    {
        /// <summary>
        /// 调价前备份当前文件
        /// </summary>
        public void BackupBeforeAdjust(Workbook workbook)
        {
            // The backup copies the file on disk, so an unsaved workbook has nothing to copy; the
            // method then just returns, and callers carry on with the adjustment.
            if (!File.Exists(workbook.FullName))
            {
                PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行调价操作！");
                return;
            }
            CommonClass.OtherSaveWinnerFile(workbook, null, false);
            if (workbook.Worksheets.Count > 0)
            {
                // Worksheets is 1-based, so index 1 is the first sheet; with no project id on it,
                // no copy is made.
                string schemeName = CommonClass.GetSCMPROJECTID(workbook.Worksheets[1]);
                if (!string.IsNullOrEmpty(schemeName))
                {
                    FileInfo file = new FileInfo(workbook.FullName);
                    // The copy is named by project id, so each adjustment overwrites the previous
                    // backup of the same project.
                    string copyName = schemeName + "_调价前" + file.Extension;

                    string sourceFileName = workbook.FullName;
                    string copyFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    string copyFileFullName = Path.Combine(copyFilePath, copyName);

                    FileStream fileStream = null;
                    FileStream copyfileStream = null;
                    try
                    {
                        // FileShare.ReadWrite lets the file be opened while Excel already holds it
                        // open.
                        fileStream = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        BinaryReader binRead2 = new BinaryReader(fileStream);
                        binRead2.BaseStream.Seek(0, SeekOrigin.Begin);
                        // The whole file is read into memory at once; the cast to int limits this
                        // to files under 2 GB.
                        byte[] array = binRead2.ReadBytes((int)binRead2.BaseStream.Length);
                        copyfileStream = new FileStream(copyFileFullName, FileMode.Create);
                        copyfileStream.Write(array, 0, array.Length);
                        // The undo button is enabled only after the copy was written without an
                        // exception.
                        SetButton_Enabled("buttonUndoAdjustFee", true);
                    }
                    catch (Exception ex)
                    {
                        // A failed copy is only logged, so the caller still goes on to change the
                        // workbook.
                        log.Error(null, ex);
                        return;
                    }
                    finally
                    {
                        if (fileStream != null) fileStream.Close();
                        if (copyfileStream != null) copyfileStream.Close();
                    }
                }
            }

        }
        /// <summary>
        /// 调价确定按钮
        /// </summary>
        private void frm_AdjustPriceSubmitClick(object sender, EventArgs e)
        {
            try
            {
                // The button sits inside nested controls, so the loop climbs to the top-level
                // parent, which is expected to be the fee form.
                Control sbtn = (sender as System.Windows.Forms.Button).Parent;
                while (sbtn.Parent != null)
                {
                    sbtn = sbtn.Parent;
                }
                frmProjectFee frmProjectFeeUI = sbtn as frmProjectFee;
                //备份当前文件
                BackupBeforeAdjust(Globals.ThisAddIn.Application.ActiveWorkbook);
                IsUpdataBackground = true;
                FeeTypeRoot feeTypeNew = frmProjectFeeUI.adjustPriceUserControl1._feeTypeNew;
                string feeType = feeTypeNew.FeeType.SuitFeeType;
                string feeValue = feeTypeNew.FeeType.FeeValue;
                List<FeeSection> feeSectionListNew = frmProjectFeeUI.adjustPriceUserControl1._feeSectionListNew;
                Globals.ThisAddIn.Application.StatusBar = "正在更新...";
                //保存到序列化
                DataSet scmData = CommonClass.GetSCMDATA2();
                // Row 0 of T_ProjectEx holds the project-level settings; the fee type and the tier
                // list are stored there as UTF-8 XML.
                scmData.Tables["T_ProjectEx"].Rows[0]["F_FeeType"] = XmlHelper.XmlSerialize(feeTypeNew, Encoding.UTF8);
                scmData.Tables["T_ProjectEx"].Rows[0]["F_FeeFormula"] = XmlHelper.XmlSerialize(feeSectionListNew, Encoding.UTF8);
                SCMData treeData = SCMData.GetSCMDATA();
                foreach (Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    // Sheets without a project id are skipped; each other id must be a key in
                    // treeData.Folders.
                    var sheetID = CommonClass.GetSCMID(sheet);
                    if (!string.IsNullOrEmpty(sheetID))
                    {
                        Folder folder = treeData.Folders[sheetID];
                        foreach (Cabinet cabinet in folder.Cabinets)
                        {
                            // The whole formula block is read once, changed in memory and written
                            // back in one assignment per cabinet; cells outside the fee column
                            // keep their current formulas.
                            object[,] arr = cabinet.DataName.RefersToRange.Formula;
                            for (int rowIndex = cabinet.Data_Start; rowIndex <= cabinet.Data_End; rowIndex++)
                            {
                                Range dicname = sheet.Cells[rowIndex, CabinetColumn.nameColumn];
                                Range dicprice = sheet.Cells[rowIndex, CabinetColumn.modelColumn];
                                // The "$" signs are removed so the addresses become relative
                                // references, such as B12.
                                string dic = dicname.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing].Replace("$", "");
                                string price = dicprice.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing].Replace("$", "");
                                if (feeType == "1")
                                {
                                    // The array offset +2 shows the block starts one row above
                                    // Data_Start (Excel arrays are 1-based). With Data_Start 10,
                                    // row 10 maps to index 2. The fee stays blank when both the
                                    // name and model cells are empty.
                                    arr[rowIndex - cabinet.Data_Start + 2, CabinetColumn.feeColumn] = "=IF(AND(" + dic + "=\"\"," + price + "=\"\"),\"\"," + feeValue + ")";
                                }
                                else if (feeType == "2")
                                {
                                    List<FeeSection> list = feeSectionListNew;
                                    // Tier mode builds the nested IF against this row's market
                                    // price cell.
                                    string priceFormula = GetFormula(list, ((Range)sheet.Cells[rowIndex, CabinetColumn.market_PriceColumn]).Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing].Replace("$", ""));
                                    // The leading "=" is removed because the tier formula is
                                    // embedded inside the outer IF.
                                    priceFormula = priceFormula.TrimStart('=');
                                    arr[rowIndex - cabinet.Data_Start + 2, CabinetColumn.feeColumn] = "=IF(AND(" + dic + "=\"\"," + price + "=\"\"),\"\"," + priceFormula + ")";
                                }
                            }
                            // Fee types other than "1" and "2" leave the array unchanged, so it is
                            // written back as it was read.
                            cabinet.DataName.RefersToRange.Formula = arr;
                        }
                    }
                }
                IsUpdataBackground = false;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowError(this, ex.Message);
                return;
            }
            finally
            {
                // Clearing the flag again here covers the path where an exception skipped the
                // assignment in the try block.
                IsUpdataBackground = false;
                SetExcelStatusBarText();
            }

        }
        /// <summary>
        /// Each pass wraps the text built so far into the {0} slot of a new IF, walking from the
        /// last section to the first. The last section therefore ends up as the outermost test. For
        /// sections [{0, 1.2}, {1000, 1.1}] and price cell H5, the result begins
        /// "=IF(H5&gt;=1000,1.1,IF(H5&gt;=0,1.2,". The list must be in ascending order of
        /// DownLimitPrice so that the highest threshold is checked first.
        /// </summary>
        public static string GetFormula(List<FeeSection> list, string price)
        {
            string FormulaTemp = "={0}";
            for (int i = list.Count - 1; i >= 0; i--)
            {
                FormulaTemp = GetFormulaSection(list[i], FormulaTemp, price);
            }
            return FormulaTemp;
        }
        public static string GetFormulaSection(FeeSection feeSection, string formula, string price)
        {
            // string.Format replaces {0} with a new IF whose else branch is again {0}, which keeps
            // a slot open for the next, lower section.
            formula = string.Format(formula, "IF(" + price+ ">=" + feeSection.DownLimitPrice + "," + feeSection.CalculateScale + ",{0})");
            return formula;
        }

        /// <summary>
        /// 公式调价
        /// </summary>
        public void btnFormula_Click(IRibbonControl ribbonControl)
        {
            UserActionLog.InsertUserActionLog("公式法调价", 1);
            // The handler needs an open workbook, no cell being edited (CancelESC) and a file that
            // exists on disk, in that order, before any form is shown.
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            if (!CancelESC())
            {
                return;
            }
            try
            {
                Workbook book = Globals.ThisAddIn.Application.ActiveWorkbook;
                if (!File.Exists(book.FullName))
                {
                    PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行调价操作！");
                    return;
                }
                // On Office version 15 or later, switching to another workbook always builds a
                // fresh form bound to that workbook, and formulaWorkbook records which workbook it
                // belongs to.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != formulaWorkbook && (int)Globals.ThisAddIn.OfficeVersion >= 15)
                {
                    if (_frmAdjustBomByFormula != null)
                    {
                        // Only the reference is dropped here; the old form is not closed by this
                        // code.
                        _frmAdjustBomByFormula = null;
                    }
                    PrivUtilTools.SetApplicationCursorWait(true);
                    _frmAdjustBomByFormula = new frmAdjustBomByFormula("0");
                    _frmAdjustBomByFormula.SetCurrentFormulaForm(ribbonControl.Id);
                    _frmAdjustBomByFormula.UpdateCurrentCabinetFormulaClick += new Action<string, bool>(_frmAdjustBomByFormula_UpdateCurrentCabinetFormulaClick);
                    _frmAdjustBomByFormula.UpdateCurrentSheetFormulaClick += new Action<string, bool>(_frmAdjustBomByFormula_UpdateCurrentSheetFormulaClick);
                    _frmAdjustBomByFormula.UpdateAllSheetsFormulaClick += new Action<string, bool>(_frmAdjustBomByFormula_UpdateAllSheetsFormulaClick);
                    _frmAdjustBomByFormula.StartPosition = FormStartPosition.CenterScreen;
                    isPasteBOM = true;
                    // Passing Excel's main window handle as the owner keeps the modeless form on
                    // top of Excel. isPasteBOM is set only for the duration of Show.
                    _frmAdjustBomByFormula.Show(NativeWindow.FromHandle(new System.IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    isPasteBOM = false;
                    PrivUtilTools.SetApplicationCursorWait(false);
                    formulaWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                }
                else if (_frmAdjustBomByFormula != null && _frmAdjustBomByFormula.Visible)
                {
                    _frmAdjustBomByFormula.WindowState = FormWindowState.Normal;
                    _frmAdjustBomByFormula.Activate();
                }
                else
                {
                    // This branch does not update formulaWorkbook.
                    PrivUtilTools.SetApplicationCursorWait(true);
                    _frmAdjustBomByFormula = new frmAdjustBomByFormula("0");
                    _frmAdjustBomByFormula.SetCurrentFormulaForm(ribbonControl.Id);
                    _frmAdjustBomByFormula.UpdateCurrentCabinetFormulaClick += new Action<string, bool>(_frmAdjustBomByFormula_UpdateCurrentCabinetFormulaClick);
                    _frmAdjustBomByFormula.UpdateCurrentSheetFormulaClick += new Action<string, bool>(_frmAdjustBomByFormula_UpdateCurrentSheetFormulaClick);
                    _frmAdjustBomByFormula.UpdateAllSheetsFormulaClick += new Action<string, bool>(_frmAdjustBomByFormula_UpdateAllSheetsFormulaClick);
                    _frmAdjustBomByFormula.StartPosition = FormStartPosition.CenterScreen;
                    isPasteBOM = true;
                    _frmAdjustBomByFormula.Show(NativeWindow.FromHandle(new System.IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    isPasteBOM = false;
                    PrivUtilTools.SetApplicationCursorWait(false);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // The failure is also recorded with category 15 in the bug-collection table.
                this.m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }
        /// <summary>
        /// Returns true only when Excel is not in cell-entry mode, so the workbook can be written.
        /// Both failure paths show the same instruction asking the user to confirm the pending cell
        /// edit first.
        /// </summary>
        private bool CancelESC()
        {
            try
            {
                // A COMException from the reset means Excel refused the call, which is treated the
                // same as still being in edit mode.
                ConfigCache._ExcelHelper.ResetEntryMode();
            }
            catch (COMException ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowWarning(this, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                return false;
            }
            if (ConfigCache._ExcelHelper.IsEdit())
            {
                PrivUtilTools.MessageBoxShowWarning(this, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends the DDE command [Esc] to Excel's System topic to leave cell-edit mode. The timeout
        /// is 5 milliseconds and the result is ignored.
        /// </summary>
        public void EscByDDE()
        {
            try
            {
                DdeClient ddeClient = new DdeClient("EXCEL", "System");
                ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                ddeClient.Connect();
                ddeClient.TryExecute("[Esc]", 5);
                ddeClient.Disconnect();
            }
            catch (COMException)
            {
            }
        }
        void _frmAdjustBomByFormula_UpdateCurrentCabinetFormulaClick(string guid, bool isReplaceWithOldValue)
        {
            try
            {
                // The update runs only when the active sheet carries a project id; other sheets
                // are ignored without a message.
                if (Globals.ThisAddIn.Application.ActiveSheet != null)
                {
                    Worksheet sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    string schemeName = CommonClass.GetSCMID(sheet);
                    if (!string.IsNullOrEmpty(schemeName))
                    {
                        Globals.ThisAddIn.Application.StatusBar = string.Format("{0}", "调价前备份当前文件...");
                        BackupBeforeAdjust(Globals.ThisAddIn.Application.ActiveWorkbook);

                        // The cabinet is found from the active cell's row, so the user must place
                        // the cursor inside a cabinet first.
                        Cabinet cabinet = Cabinet.GetByRowIndex(sheet, Globals.ThisAddIn.Application.ActiveCell.Row);
                        if (cabinet == null)
                        {
                            PrivUtilTools.MessageBoxShowInformation(this, "当前单元格不在箱柜中!");
                            return;
                        }
                        object[,] plFormula = Components.UpdateFormulaTable.GetFormula(guid);
                        // isMistaken is shared state set by GetFormula, so it must be read right
                        // after that call.
                        if (Components.UpdateFormulaTable.isMistaken)
                        {
                            PrivUtilTools.MessageBoxShowWarning(this, "公式中有错误，请检查！");
                            return;
                        }
                        if (plFormula != null)
                        {
                            IsUpdataBackground = true;
                            SetFeeColumnVisible(null, sheet, plFormula);
                            Folder folder = SCMData.GetSCMDATA().Folders[schemeName];
                            object[,] F_TREEValue2 = folder.DataName.RefersToRange.Value2;
                            object[,] F_TREEFormula = folder.DataName.RefersToRange.Formula;
                            // F_isShow comes from the cabinet's entry in the folder tree, found by
                            // the cabinet id's position in CabinetsIDList.
                            Components.UpdateFormulaTable.Update(plFormula, sheet, ProjectTreeExSrv.GetCabinetDTO(folder.CabinetsIDList.IndexOf(cabinet.F_ProjectTree_ID), folder, F_TREEValue2, F_TREEFormula).F_isShow, cabinet, isReplaceWithOldValue);
                            object[,] tablFormula = cabinet.TableName.RefersToRange.Formula;
                            object[,] tablVlalue = folder.TableName.RefersToRange.Value2;
                            // The first argument is the cabinet's 1-based row in the folder table:
                            // with Table_Start 5, Data_Start 8 and cabinet index 2, it gives 8 - 5
                            // + 2 + 1 = 6. The other two arguments are offsets within the
                            // cabinet's own table, from one row above its data to one row past its
                            // reserve area.
                            ProjectTreeExSrv.Update2Worksheet(folder.Data_Start - folder.Table_Start + folder.CabinetsIDList.IndexOf(cabinet.F_ProjectTree_ID) + 1, cabinet.Data_Start - cabinet.Table_Start - 1, cabinet.Reserve_End - cabinet.Table_Start + 1, tablFormula, tablVlalue);
                            // The cabinet table is written back in one assignment after
                            // Update2Worksheet has changed the array in memory.
                            cabinet.TableName.RefersToRange.Formula = tablFormula;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
                PrivUtilTools.MessageBoxShowError(this, ex.Message);
                return;
            }
            finally
            {
                IsUpdataBackground = false;
                SetExcelStatusBarText();
            }

        }
    }
}
