/*
 * Handlers in the Excel ribbon class that reformat price cells, remove a summary sheet, and manage
 * the lifetime of the component-filter price adjustment form. The number-format pass walks every
 * worksheet of the active workbook and picks a layout by sheet kind: a project sheet gets one
 * block, and an SCM sheet gets its folder block and each cabinet block. The ribbon button creates
 * or reuses the single form held in _frmAdjustBomOption and remembers its workbook in
 * AdjustBombook. The form's close event and the workbook's BeforeClose event dispose or close that
 * form.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Velnera.Utils;
using Velnera.Common;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Adjust;
using log4net;
using Newtonsoft.Json;
using NDde;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// Applies the number format from PrivUtilTools.GetNumberFormatLocal to price columns in
        /// every sheet that carries a project or SCM id. IsUpdataBackground stays true for the
        /// whole pass and is cleared in finally, even when a sheet throws.
        /// </summary>
        private void frm_SetPriceNumberFormatEvent(object sender, EventArgs e)
        {
            try
            {
                IsUpdataBackground = true;
                if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
                {
                    PrivUtilTools.GetNumberFormatLocal();
                    SCMData scmData = SCMData.GetSCMDATA();
                    foreach (Excel.Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                    {
                        if (CommonClass.GetSCMPROJECTID(sheet) != null)
                        {
                            // Project sheets get one rectangle: rows Data_Start to Data_End + 3,
                            // from two columns past the used range's first column up to one less
                            // than its column count.
                            sheet.Range[sheet.Cells[scmData.Data_Start, sheet.UsedRange.Column + 2], sheet.Cells[scmData.Data_End + 3, sheet.UsedRange.Columns.Count - 1]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                            continue;
                        }
                        string scmid = CommonClass.GetSCMID(sheet);
                        if (scmid != null)
                        {
                            // Folders[scmid] is an indexer lookup, so an id with no folder throws;
                            // the catch below logs it and the remaining sheets are left
                            // unformatted.
                            Folder folder = scmData.Folders[scmid];
                            for (int column = 1; column <= sheet.UsedRange.Columns.Count; column++)
                            {
                                string t = "";
                                // UsedRange indexing is relative to its top-left cell, so
                                // subtracting UsedRange.Row and adding 1 reads the absolute row
                                // folder.Data_Start.
                                var fc = (Excel.Range)sheet.UsedRange[folder.Data_Start - sheet.UsedRange.Row + 1, column];
                                var formula = fc.Formula;
                                if (formula != null)
                                {
                                    t = formula.ToString();
                                }
                                // The loop counter is relative to the used range but is compared
                                // with UsedRange.Column + offsets. With a used range starting at
                                // column A, the matches are 7, 8, 10 and 11, which the formatting
                                // step then maps to columns G, H, J and K.
                                if (column == sheet.UsedRange.Column + 6 || column == sheet.UsedRange.Column + 7 || column == sheet.UsedRange.Column + 9 || column == sheet.UsedRange.Column + 10)
                                {
                                    // Columns whose first data cell holds a row-number formula
                                    // containing "ROW()-ROW(" keep their format.
                                    if (t.IndexOf("ROW()-ROW(") < 0)
                                    {
                                        // Formats from the first data row down to the row just
                                        // above folder.Table_End.
                                        sheet.Range[sheet.Cells[folder.Data_Start, sheet.UsedRange.Column + column - 1], sheet.Cells[folder.Table_End - 1, sheet.UsedRange.Column + column - 1]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                                    }
                                }
                            }
                            // Cabinet blocks use the same column test plus offset 12, and they
                            // stop two rows above Table_End, not one.
                            foreach (Cabinet cabinet in scmData.Folders[scmid].Cabinets)
                            {
                                for (int column = 1; column <= sheet.UsedRange.Columns.Count; column++)
                                {
                                    string t = "";
                                    var fc = (Excel.Range)sheet.UsedRange[cabinet.Data_Start - sheet.UsedRange.Row + 1, column];
                                    var formula = fc.Formula;
                                    if (formula != null)
                                    {
                                        t = formula.ToString();
                                    }
                                    if (column == sheet.UsedRange.Column + 6 || column == sheet.UsedRange.Column + 7 || column == sheet.UsedRange.Column + 9 || column == sheet.UsedRange.Column + 10 || column == sheet.UsedRange.Column + 12)
                                    {
                                        if (t.IndexOf("ROW()-ROW(") < 0)
                                        {
                                            sheet.Range[sheet.Cells[cabinet.Data_Start, sheet.UsedRange.Column + column - 1], sheet.Cells[cabinet.Table_End - 2, sheet.UsedRange.Column + column - 1]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass; cells already formatted keep their new
                // format.
                log.Error(null, ex);
            }
            finally
            {
                IsUpdataBackground = false;
            }
        }


        /// <summary>
        /// 删除Sheet(价格汇总表)
        /// </summary>
        private void DeleteSheetPrice()
        {
            // Errors are swallowed, including the case where no workbook is active.
            try
            {

         

                foreach (Excel.Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    if (sheet.Name == "逆调价汇总表")
                    {
                        sheet.Delete();
                        // The break stops after the first sheet with a matching name, so the loop
                        // never goes on enumerating Worksheets after that sheet is deleted.
                        break;
                    }
                }

            }
            catch(Exception)
            { 
            }
        }


        private void _projectWorkbook_BeforeClose(ref bool Cancel)
        {

            // Closes the adjustment project form when the workbook closes, but only if the form
            // exists and is still shown.
            if (_frmAdjustBomProjectClass != null && _frmAdjustBomProjectClass.Visible)
            {
                _frmAdjustBomProjectClass.Close();
            }
        }


        /// <summary>
        /// 元件筛选
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void button3_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            //保存日志
            UserActionLog.InsertUserActionLog("元件筛选调价", 1);

            // A usage log entry is written even when no workbook is open and the method returns
            // here.
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            // Entry mode is reset before anything touches the sheet. A COMException here is met
            // with a message asking the user to leave cell editing and try again.
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                PrivUtilTools.SetApplicationDisplayAlerts(false);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowWarning(this, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                return;
            }


            // From Excel 2013 on, a different active workbook gets a fresh form, so any old form
            // is closed first. On older versions this branch never runs, and one form is reused
            // whatever workbook is active.
            if (Globals.ThisAddIn.Application.ActiveWorkbook != AdjustBombook && (int)Globals.ThisAddIn.OfficeVersion >= (int)ExcelAddIn4Scm.Common.OfficeVersion.O2013)
            {
                if (_frmAdjustBomOption != null)
                {
                    _frmAdjustBomOption.Close();
                }

                PrivUtilTools.SetApplicationCursorWait(true);
                _frmAdjustBomOption = frmAdjustBomOption.CreateForm();
                // Removing each handler before adding it keeps the form at one subscription per
                // event. On a freshly created form the removal does nothing.
                _frmAdjustBomOption.GetBomClick -= new EventHandler(frm_GetBomClick);
                _frmAdjustBomOption.GetBomClick += new EventHandler(frm_GetBomClick);
                _frmAdjustBomOption.PickupAjustClick -= new EventHandler(frm_PickupAjustClick);
                _frmAdjustBomOption.PickupAjustClick += new EventHandler(frm_PickupAjustClick);
                _frmAdjustBomOption.ClosePickupAdjust -= new EventHandler(frm_ClosePickupAdjustClick);
                _frmAdjustBomOption.ClosePickupAdjust += new EventHandler(frm_ClosePickupAdjustClick);
                _frmAdjustBomOption.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // Wrapping Excel's window handle makes Excel the owner, so the form stays above
                // the Excel window.
                _frmAdjustBomOption.Show(System.Windows.Forms.NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                // AdjustBombook is updated only here, so forms rebuilt in the else branch stay
                // tied to the previously recorded workbook.
                AdjustBombook = Globals.ThisAddIn.Application.ActiveWorkbook;
                PrivUtilTools.SetApplicationCursorWait(false);
            }
            else
            {
                // A form that is still visible is restored from minimized and brought to the front
                // instead of being rebuilt.
                if (_frmAdjustBomOption != null && _frmAdjustBomOption.Visible)
                {
                    _frmAdjustBomOption.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    _frmAdjustBomOption.Activate();
                }
                else
                {
                    PrivUtilTools.SetApplicationCursorWait(true);
                    _frmAdjustBomOption = frmAdjustBomOption.CreateForm();
                    _frmAdjustBomOption.GetBomClick -= new EventHandler(frm_GetBomClick);
                    _frmAdjustBomOption.GetBomClick += new EventHandler(frm_GetBomClick);
                    _frmAdjustBomOption.PickupAjustClick -= new EventHandler(frm_PickupAjustClick);
                    _frmAdjustBomOption.PickupAjustClick += new EventHandler(frm_PickupAjustClick);
                    _frmAdjustBomOption.ClosePickupAdjust -= new EventHandler(frm_ClosePickupAdjustClick);
                    _frmAdjustBomOption.ClosePickupAdjust += new EventHandler(frm_ClosePickupAdjustClick);
                    _frmAdjustBomOption.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    _frmAdjustBomOption.Show(System.Windows.Forms.NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    PrivUtilTools.SetApplicationCursorWait(false);
                }
            }
            // Alerts are turned back on only on paths that reach the end; the COMException return
            // above skips this.
            PrivUtilTools.SetApplicationDisplayAlerts(true);
        }

        private void frm_ClosePickupAdjustClick(object sender, EventArgs e)
        {
            // The field is not cleared after disposal, so the IsDisposed check stops a repeated
            // close event from disposing the form twice.
            if (_frmAdjustBomOption != null && !_frmAdjustBomOption.IsDisposed)
            {
                _frmAdjustBomOption.Dispose();
            }
        }
    }
}
