/*
 * These are the ribbon handlers for price adjustment in a quotation workbook, plus the callback
 * that writes an edited cabinet back into its folder sheet. frm_EditCabinet rewrites the cabinet's
 * row in the folder table and hides or reveals the cabinet's BOM table, along with its link and
 * linking formulas. It then passes folder values into the cabinet table through ProjectTreeExSrv
 * and writes the table back. Each of the three click handlers checks that a saved workbook is open
 * and that CancelESC passes, then either builds a new modeless form owned by the Excel window or
 * restores the visible one. A field per form remembers the workbook it was last built for, so on
 * Office version 15 or later, switching workbooks forces a rebuild. The coefficient form's
 * ButUpdateFormula event opens the fee form, and that form's submit goes to
 * frm_AdjustPriceSubmitClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Velnera.Utils;
using System.IO;
using ExcelAddIn4Scm.Common;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Project;
using System.Linq;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region 函数
        /// <summary>
        /// Handles a cabinet edit on the active sheet, where e.cabinet carries the edited values
        /// and e.IncludeBom says whether the cabinet's BOM is linked into the folder row. The
        /// sheet's SCM ID selects the folder in SCMData, and the cabinet ID selects the cached
        /// Cabinet whose named table is rewritten at the end. Any exception is shown as a warning,
        /// logged, and recorded with code 15.
        /// </summary>
        public void frm_EditCabinet(object sender, CabinetInfoArgs e)
        {
            
            try
            {
                var worksheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                string sheetSCMID = CommonClass.GetSCMID(worksheet);
                SCMData scmDataAll = SCMData.GetSCMDATA();
                var findFolder = scmDataAll.Folders[sheetSCMID];
                // The row comes from the cabinet's position in the folder's CabinetsIDList,
                // counted from Data_Start. Position 0 is Data_Start itself, and an ID absent from
                // the list gives IndexOf -1, which is the row above Data_Start.
                Microsoft.Office.Interop.Excel.Range rangeFirst = worksheet.Rows[findFolder.Data_Start + findFolder.CabinetsIDList.IndexOf(e.cabinet.F_ProjectTree_ID)];
                
                // Writes the edited fields into that row before any show or hide handling below.
                ProjectTreeExSrv.Update2WorksheetTopTable(e.cabinet, rangeFirst, true);
                Cabinet cabinet = scmDataAll.CabinetsDic[e.cabinet.F_ProjectTree_ID];
                // idx is the same row worked out from the order number instead: with Data_Start 5
                // and F_OrderID 3 it is row 7. The formulas and Update2Worksheet use idx, while
                // the price fills and the new hyperlink use rangeFirst.
                int idx = findFolder.Data_Start + e.cabinet.F_OrderID - 1;

                // When the BOM is excluded, only a cabinet currently shown is switched to Hide.
                // The link removal below runs whether or not it was shown.
                if (!e.IncludeBom)
                {
                    if (e.cabinet.F_isShow == BomShowTypeEnum.Show)
                    {
                        e.cabinet.F_isShow = BomShowTypeEnum.Hide;
                        // HiddenCabinetInfo gets both the edited DTO and the cached Cabinet, and
                        // then the fill is cleared from the folder row's two price cells.
                        HiddenCabinetInfo(e.cabinet, cabinet);
                        ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[rangeFirst.Row, FolderColumn.priceColumn]).Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
                        ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[rangeFirst.Row, FolderColumn.price2Column]).Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
                    }

                    // UsedRange.Cells is relative to the used range, so the sheet row is shifted
                    // by UsedRange.Row - 1. For example, if the used range starts at row 2 and the
                    // cabinet row is 7, this is Cells[6,1], which is sheet row 7 in the first used
                    // column.
                    Microsoft.Office.Interop.Excel.Range linkCell = (Microsoft.Office.Interop.Excel.Range)worksheet.UsedRange.Cells[findFolder.Data_Start + (e.cabinet.F_OrderID - 1) - worksheet.UsedRange.Row + 1, 1];
                    // After the link is deleted, the formats of the first used cell in the
                    // folder's Data_End row are copied and pasted as formats only. The cell then
                    // takes that row's look rather than the hyperlink style.
                    linkCell.Hyperlinks.Delete();
                    ((Microsoft.Office.Interop.Excel.Range)worksheet.UsedRange.Cells[findFolder.Data_End - worksheet.UsedRange.Row + 1, 1]).Copy(System.Reflection.Missing.Value);
                    linkCell.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                }
                else if (e.cabinet.F_isShow == BomShowTypeEnum.Hide)
                {
                    // When a hidden cabinet's BOM is included again, the cabinet is marked Show
                    // and every row of its named table is unhidden.
                    e.cabinet.F_isShow = BomShowTypeEnum.Show;
                    // The folder row is then tied to the cabinet table by formulas: G reads H of
                    // row Table_End-4, H is F*G, J reads K of row Table_End-3, and K is H-J. With
                    // idx 7 and Table_End 40 this gives G7 =H36, H7 =F7*G7, J7 =K37 and K7 =H7-J7.
                    cabinet.TableName.RefersToRange.EntireRow.Hidden = false;

                    ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[idx, 7]).Value = "=H" + (cabinet.Table_End - 4);
                    ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[idx, 8]).Value = "=F" + idx + "*" + "G" + idx;
                    ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[idx, 10]).Value = "=K" + (cabinet.Table_End - 3);
                    ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[idx, 11]).Value = "=H" + idx + "-J" + idx;

                    //添加超链接
                    Microsoft.Office.Interop.Excel.Range rang = (Microsoft.Office.Interop.Excel.Range)worksheet.UsedRange.Cells[rangeFirst.Row - worksheet.UsedRange.Row + 1, 1];
                    // The address is empty and the sub-address is the cabinet table's name, so the
                    // link jumps to that table inside the workbook.
                    worksheet.Hyperlinks.Add(rang, "", cabinet.TableName.Name, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                }

                // Both arrays come from Excel and are one-based. cabinetFormulas holds formulas so
                // they survive being written back. folderValues holds the folder table's values.
                System.Object[,] cabinetFormulas = cabinet.TableName.RefersToRange.Formula;
                System.Object[,] folderValues = findFolder.TableName.RefersToRange.Value2;

                // The indexes are one-based positions inside the arrays. With folder Table_Start
                // 3, the cabinet row at idx 7 is row 5 of folderValues. With cabinet Table_Start
                // 10, Data_Start 14 and Reserve_End 30, the next two arguments are 3 (sheet row
                // 12) and 21 (sheet row 30).
                ProjectTreeExSrv.Update2Worksheet(idx - findFolder.Table_Start + 1, cabinet.Data_Start - cabinet.Table_Start - 1, cabinet.Reserve_End - cabinet.Table_Start + 1, cabinetFormulas, folderValues);

                try
                {
                    // This read only checks whether folderValues has a sizeColumn cell for the
                    // cabinet's row; the value is not used.
                    var listTemp = folderValues[idx - findFolder.Table_Start + 1, FolderColumn.sizeColumn];
                }
                catch (Exception)
                {
                    // When that index is out of range, the edited size goes straight into column
                    // 11 of the cabinet array's row Data_Start - Table_Start - 1.
                    cabinetFormulas[cabinet.Data_Start - cabinet.Table_Start - 1, 11] = e.cabinet.F_Size;
                }

                // Assigning the whole Formula array back is what puts every change made to
                // cabinetFormulas onto the sheet.
                cabinet.TableName.RefersToRange.Formula = cabinetFormulas;
            }
            catch (Exception ex)
            {
                PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
                this.m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
           
        }


        #endregion
        #region 按钮
       
        /// <summary>
        /// 逆调价
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void ButFeeFormula_Click(IRibbonControl ribbonControl)
        {
            // The action is logged before any check, so it is recorded even when no workbook is
            // open or the file is unsaved.
            Velnera.Common.UserActionLog.InsertUserActionLog("逆调价", 1);
            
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
                Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                // A workbook never saved to disk has no file at FullName, so the user is told to
                // save before adjusting prices.
                if (!File.Exists(workbook.FullName))
                {
                    PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行调价操作！");
                    return;
                }
                // The form is rebuilt when the active workbook is not the one it was last built
                // for. Below Office version 15 this branch is never taken, and a visible form is
                // reused whatever workbook is active.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != this.projectFeeFormulaWorkbook && (int)Globals.ThisAddIn.OfficeVersion >= 15)
                {
                    if (this._frmProjectFeeFormula != null)
                    {
                        // Only the reference is dropped; the previous form is not closed here.
                        this._frmProjectFeeFormula = null;
                    }
                    PrivUtilTools.SetApplicationCursorWait(true);
                    // Show is modeless, so isPasteBOM is true only while totals are gathered and
                    // the form is created, not while the user works in it.
                    this.isPasteBOM = true;
                    double dp = 0.0;
                    double cp = 0.0;
                    // If ds is null, both totals stay 0 and Lab_ProjectName keeps whatever it was
                    // last given, yet the form is still shown.
                    var ds = GetSCMDATA_Sync();
                    if (ds != null)
                    {
                        DataTable dataTablePT = ds.Tables["T_ProjectInfo"];
                        frmProjectFeeFormula.Lab_ProjectName = dataTablePT.Rows[0]["F_Name"].ToString();
                        DataSet dsAddition = ProjectExSrv.GetAdditionInfo(workbook);
                        //获取工程节点Price2
                        var rowsP = dsAddition.Tables[0].Select("F_ParentID='" + dataTablePT.Rows[0]["F_Project_ID"].ToString() + "'");
                        // dp first adds up F_TotalPrice for every addition row whose parent is the
                        // project ID. An empty or non-numeric value throws, and the catch below
                        // handles it.
                        for (int i = 0; i < rowsP.Length; i++)
                        {
                            dp += System.Convert.ToDouble(rowsP[i]["F_TotalPrice"].ToString());
                        }

                        // Each sheet that has an SCM ID adds only its last matching addition row.
                        // For example, project rows 100 and 50 plus sheets with last rows (300,
                        // 200) and (400, 250) give dp 850 and cp 450.
                        foreach (Microsoft.Office.Interop.Excel.Worksheet result in workbook.Worksheets)
                        {
                            string sheetSCMID = CommonClass.GetSCMID(result);
                            if (String.IsNullOrEmpty(sheetSCMID))
                            {
                                continue;
                            }
                            var rows = dsAddition.Tables[0].Select("F_ParentID='" + sheetSCMID + "'");
                            if (rows.Length > 0)
                            {
                                dp += System.Convert.ToDouble(rows[rows.Length - 1]["F_TotalPrice"].ToString());
                                cp += System.Convert.ToDouble(rows[rows.Length - 1]["F_Price2"].ToString());
                            }
                        }
                    }
                    // The totals are set through the class, not the instance, before the new form
                    // is constructed and shown.
                    frmProjectFeeFormula.Lab_CostPrice = cp;
                    frmProjectFeeFormula.LabPrice2 = dp;
                    this._frmProjectFeeFormula = new frmProjectFeeFormula();
                    this._frmProjectFeeFormula.StartPosition = FormStartPosition.CenterScreen;
                    // Passing Excel's main window handle makes Excel the owner, so the form stays
                    // attached to it.
                    this._frmProjectFeeFormula.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    this.isPasteBOM = false;
                    PrivUtilTools.SetApplicationCursorWait(false);
                    // The workbook is remembered only in this branch, so a rebuild in the final
                    // branch does not update it.
                    this.projectFeeFormulaWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                }
                else if (this._frmProjectFeeFormula != null && this._frmProjectFeeFormula.Visible)
                {
                    // A visible form is restored and focused without recalculating its totals.
                    this._frmProjectFeeFormula.WindowState = FormWindowState.Normal;
                    this._frmProjectFeeFormula.Activate();
                }
                else
                {
                    // This branch is reached below version 15, or for the same workbook when the
                    // form is closed or was never created.
                    PrivUtilTools.SetApplicationCursorWait(true);
                    this.isPasteBOM = true;
                    double dp = 0.0;
                    double cp = 0.0;
                    var ds = GetSCMDATA_Sync();
                    if (ds != null)
                    {
                        DataTable dataTablePT = ds.Tables["T_ProjectInfo"];
                        frmProjectFeeFormula.Lab_ProjectName = dataTablePT.Rows[0]["F_Name"].ToString();
                        DataSet dsAddition = ProjectExSrv.GetAdditionInfo(workbook);
                        //获取工程节点Price2
                        var rowsP = dsAddition.Tables[0].Select("F_ParentID='" + dataTablePT.Rows[0]["F_Project_ID"].ToString() + "'");
                        for (int i = 0; i < rowsP.Length; i++)
                        {
                            dp += System.Convert.ToDouble(rowsP[i]["F_TotalPrice"].ToString());
                        }

                        foreach (Microsoft.Office.Interop.Excel.Worksheet result in workbook.Worksheets)
                        {
                            string sheetSCMID = CommonClass.GetSCMID(result);
                            if (String.IsNullOrEmpty(sheetSCMID))
                            {
                                continue;
                            }
                            var rows = dsAddition.Tables[0].Select("F_ParentID='" + sheetSCMID + "'");
                            if (rows.Length > 0)
                            {
                                //获取柜体Price2
                                dp += System.Convert.ToDouble(rows[rows.Length - 1]["F_TotalPrice"].ToString());
                                cp += System.Convert.ToDouble(rows[rows.Length - 1]["F_Price2"].ToString());
                            }
                        }
                    }
                    frmProjectFeeFormula.Lab_CostPrice = cp;
                    frmProjectFeeFormula.LabPrice2 = dp;
                    this._frmProjectFeeFormula = new frmProjectFeeFormula();
                    this._frmProjectFeeFormula.StartPosition = FormStartPosition.CenterScreen;
                    this._frmProjectFeeFormula.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    this.isPasteBOM = false;
                    PrivUtilTools.SetApplicationCursorWait(false);
                }
            }
            catch (Exception ex)
            {
                // The catch resets isPasteBOM and the wait cursor, because the exception can come
                // after they were set.
                this.isPasteBOM = false;
                PrivUtilTools.SetApplicationCursorWait(false);
                PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
                this.m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }

        /// <summary>
        /// 系数法调价
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void BtnAddProjectFee_Click(IRibbonControl ribbonControl)
        {
            // The same checks come first as in the reverse adjustment; on failure the catch only
            // logs and records, and shows no message.
            Velnera.Common.UserActionLog.InsertUserActionLog("系数法调价", 1);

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
                Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                if (!File.Exists(workbook.FullName))
                {
                    PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行调价操作！");
                    return;
                }
               
                // The same per-workbook rebuild rule as ButFeeFormula_Click applies, using
                // formulaWorkbook as the remembered workbook.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != this.formulaWorkbook && (int)Globals.ThisAddIn.OfficeVersion >= 15)
                {
                    if (this._frmAdjustBomByFormula != null)
                    {
                        this._frmAdjustBomByFormula = null;
                    }
                    PrivUtilTools.SetApplicationCursorWait(true);

                    // The form is built with "1" and told the ribbon control's Id, so it knows
                    // which button opened it.
                    this._frmAdjustBomByFormula = new Adjust.frmAdjustBomByFormula("1");
                    _frmAdjustBomByFormula.SetCurrentFormulaForm(ribbonControl.Id);
                    // Each new instance gets its own four handlers. A dropped old instance keeps
                    // the handlers it was given.
                    this._frmAdjustBomByFormula.UpdateCurrentCabinetFormulaClick += _frmAdjustBomByFormula_UpdateCurrentCabinetFormulaClick;
                    this._frmAdjustBomByFormula.UpdateCurrentSheetFormulaClick += _frmAdjustBomByFormula_UpdateCurrentSheetFormulaClick;
                    this._frmAdjustBomByFormula.UpdateAllSheetsFormulaClick += _frmAdjustBomByFormula_UpdateAllSheetsFormulaClick;
                    this._frmAdjustBomByFormula.ButUpdateFormulaClick += _frmAdjustBomByFormula_ButUpdateFormulaClick;
                    this._frmAdjustBomByFormula.StartPosition = FormStartPosition.CenterScreen;
                    // ButUpdateFormula and label3 are made visible on this form, and its
                    // ButUpdateFormulaClick opens the fee form below.
                    this._frmAdjustBomByFormula.ButUpdateFormula.Visible = true;
                    this._frmAdjustBomByFormula.label3.Visible = true;
                    this._frmAdjustBomByFormula.Text = "系数法调价";
                    this.isPasteBOM = true;
                    this._frmAdjustBomByFormula.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    this.isPasteBOM = false;
                    PrivUtilTools.SetApplicationCursorWait(false);
                    // formulaWorkbook is updated only here, matching the other handler.
                    this.formulaWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                }
                else if (this._frmAdjustBomByFormula != null && this._frmAdjustBomByFormula.Visible)
                {
                    this._frmAdjustBomByFormula.WindowState = FormWindowState.Normal;
                    this._frmAdjustBomByFormula.Activate();
                }
                else
                {
                    PrivUtilTools.SetApplicationCursorWait(true);
                    this._frmAdjustBomByFormula = new Adjust.frmAdjustBomByFormula("1");
                    _frmAdjustBomByFormula.SetCurrentFormulaForm(ribbonControl.Id);

                    this._frmAdjustBomByFormula.UpdateCurrentCabinetFormulaClick += _frmAdjustBomByFormula_UpdateCurrentCabinetFormulaClick;
                    this._frmAdjustBomByFormula.UpdateCurrentSheetFormulaClick += _frmAdjustBomByFormula_UpdateCurrentSheetFormulaClick;
                    this._frmAdjustBomByFormula.UpdateAllSheetsFormulaClick += _frmAdjustBomByFormula_UpdateAllSheetsFormulaClick;
                    this._frmAdjustBomByFormula.ButUpdateFormulaClick += _frmAdjustBomByFormula_ButUpdateFormulaClick;
                    this._frmAdjustBomByFormula.StartPosition = FormStartPosition.CenterScreen;
                    this._frmAdjustBomByFormula.ButUpdateFormula.Visible = true;
                    this._frmAdjustBomByFormula.label3.Visible = true;
                    this._frmAdjustBomByFormula.Text = "系数法调价";
                    this.isPasteBOM = true;
                    this._frmAdjustBomByFormula.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    this.isPasteBOM = false;
                    PrivUtilTools.SetApplicationCursorWait(false);
                }
            }
            catch (Exception ex)
            {
                // Unlike ButFeeFormula_Click, the catch does not reset isPasteBOM or the cursor.
                log.Error(ex);
                this.m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }

        /// <summary>
        /// Runs when the coefficient form's ButUpdateFormula is clicked. It gathers project data,
        /// the BOM table, the folder and cabinet DTOs and the addition info, then opens or
        /// refreshes the fee form. The finally block always restores the status bar and cursor,
        /// including after the early returns.
        /// </summary>
        private void _frmAdjustBomByFormula_ButUpdateFormulaClick(object sender, EventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
                {
                    MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                    return;
                }
                if (!CancelESC())
                {
                    return;
                }
                Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                if (!File.Exists(workbook.FullName))
                {
                    PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行调价操作！");
                    return;
                }
                PrivUtilTools.SetApplicationCursorWait(true);

                // Excel's entry mode is reset before the workbook is read, and the status bar
                // shows progress while data is gathered.
                ConfigCache._ExcelHelper.ResetEntryMode();
                Globals.ThisAddIn.Application.StatusBar = "正在准备数据...";
                var ds = GetSCMDATA_Sync();
                // The BOM table starts empty and is filled from the current SCMData by
                // CommonClass.GetT_BOM.
                var table = DataSetHelper.InitT_BOM();
                CommonClass.GetT_BOM(SCMData.GetSCMDATA(), table);
                List<ProjectTreeDTO> listProjectTreeDTO = ProjectTreeExSrv.GetFolderAndCabinetDTO(workbook);
                var mProject = ProjectExSrv.GetAdditionInfo(workbook);
                // Here projectFeeWorkbook decides whether to rebuild. The form needs the first
                // rows of T_ProjectInfo and T_ProjectEx.
                if (Globals.ThisAddIn.Application.ActiveWorkbook != this.projectFeeWorkbook && (int)Globals.ThisAddIn.OfficeVersion >= 15)
                {
                    if (this._frmProjectFee != null)
                    {
                        this._frmProjectFee = null;
                    }

                    // A new fee form has its submit routed to frm_AdjustPriceSubmitClick.
                    this._frmProjectFee = new frmProjectFee(ds.Tables["T_ProjectInfo"].Rows[0], ds.Tables["T_ProjectEx"].Rows[0], table, mProject, MyConfigCache.NumberDecimal, listProjectTreeDTO);
                    this._frmProjectFee.AdjustPriceSubmitClick += frm_AdjustPriceSubmitClick;
                    this._frmProjectFee.StartPosition = FormStartPosition.CenterScreen;
                    this._frmProjectFee.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    this.projectFeeWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                }
                else if (this._frmProjectFee != null && this._frmProjectFee.Visible)
                {
                    // A visible form is not rebuilt; its user control is re-initialised with the
                    // freshly gathered data and then brought forward.
                    this._frmProjectFee.adjustPriceUserControl1.Initi(ds.Tables["T_ProjectInfo"].Rows[0], ds.Tables["T_ProjectEx"].Rows[0], table, mProject, MyConfigCache.NumberDecimal, listProjectTreeDTO);
                    this._frmProjectFee.WindowState = FormWindowState.Normal;
                    this._frmProjectFee.Activate();
                }
                else
                {
                    // This rebuild does not update projectFeeWorkbook.
                    this._frmProjectFee = new frmProjectFee(ds.Tables["T_ProjectInfo"].Rows[0], ds.Tables["T_ProjectEx"].Rows[0], table, mProject, MyConfigCache.NumberDecimal, listProjectTreeDTO);
                    this._frmProjectFee.AdjustPriceSubmitClick += frm_AdjustPriceSubmitClick;
                    this._frmProjectFee.StartPosition = FormStartPosition.CenterScreen;
                    this._frmProjectFee.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // The localized date-parse failure gets its own error message asking for the
                // yyyy/MM/dd system date format. Only other exceptions are recorded with code 15.
                if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {
                    string error = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                    PrivUtilTools.MessageBoxShowError(error);
                }
                else
                {
                    this.m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
                }
            }
            finally
            {
                // SetExcelStatusBarText replaces the progress text set above.
                SetExcelStatusBarText();
                PrivUtilTools.SetApplicationCursorWait(false);
            }
        }
        #endregion
    }
}
