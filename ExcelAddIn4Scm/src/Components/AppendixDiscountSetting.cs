/*
 * Opens a discount-editing dialog for one row of a specific named worksheet when a single cell
 * there is selected, and writes the dialog's accepted values back into that row. The selection
 * handler first runs a chain of guards, then picks one of two modes. If the row's column 14 string
 * holds several records, it opens the multi-record dialog through Init2. Otherwise, if column 12
 * holds a formula and the selection is in column 6, 11 or 12, it opens the single-discount dialog
 * through Init. The dialog is shown modeless, so the write-back runs later in its FormClosed
 * handler, using the row and sheet captured at selection time.
 */
using ExcelAddIn4Scm.Common;
using Microsoft.Office.Interop.Excel;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Components
{
    public class AppendixDiscountSetting
    {
        /// <summary>
        /// Holds the one dialog currently in use; each new selection that opens a dialog replaces
        /// it.
        /// </summary>
        private static frmAppendixDiscount _frm;
        public static string discountRange_Formula = "";
        #region ピン表附加优惠设置相关
        /// <summary>
        /// Returns without action unless the sheet is a Worksheet, the workbook is flagged as the
        /// expected file type, no background update is running, and exactly one cell is selected.
        /// That cell must also be non-empty, unless the call comes from the right-click menu.
        /// </summary>
        public static void Application_SheetSelectionChange(object Sh, Range Target, bool isRightMenu, ref bool DoubleClickCancel)
        {
            if (!(Sh is Worksheet))
            {
                return;
            }

            if (!RibbonScm.mInstance.IsExWinnerFile)
            {
                return;
            }

            if (RibbonScm.mInstance.IsUpdataBackground)
            {
                return;
            }
            if (Target == null || Target.Rows.Count != 1 || Target.Columns.Count != 1)
            {
                return;
            }
            if (!isRightMenu && Target.get_Value() == null)
            {
                return;
            }
            var thisWorksheet = (Worksheet)Sh;
            // Only sheets for which GetSCMID returns null go on to the dialog logic.
            var key = CommonClass.GetSCMID(Sh);
            if (key != null)
            {
                return;
            }

            // The dialogs open only while the adjust-BOM form exists and is visible.
            if (thisWorksheet.Name == "元件汇总表" && RibbonScm.mInstance._frmAdjustBomProjectClass != null && RibbonScm.mInstance._frmAdjustBomProjectClass.Visible)
            {
                var P_COLUMN = 6;
                var marked_PriceColumn = 11;
                var discountColumn = 12;
                var bomStringColumn = 14;
                var modelColumn = 3;

                var bomStringRange = (Range)thisWorksheet.Cells[Target.Row, bomStringColumn];
                // A single record splits into 10 fields, so more than 10 parts means at least two
                // records joined by '∨'. For example, two records give 10 + 10 - 1 = 19 parts.
                if (bomStringRange.get_Value() != null && bomStringRange.get_Value().ToString().Split(new char[] { '≌' }).Length > 10)
                {
                    var firstInfoColumn = 2;
                    var firstInfoRange = (Range)thisWorksheet.Cells[Target.Row, firstInfoColumn];
                    var secondInfoColumn = 3;
                    var secondInfoRange = (Range)thisWorksheet.Cells[Target.Row, secondInfoColumn];
                    var thirdInfoColumn = 8;
                    var thirdInfoRange = (Range)thisWorksheet.Cells[Target.Row, thirdInfoColumn];
                    string bomStringResult = "";
                    // A visible earlier dialog is closed before a new one is assigned to the
                    // shared field, so only one is open at a time.
                    if (_frm != null && _frm.Visible)
                    {
                        _frm.Close();
                    }
                    _frm = new frmAppendixDiscount();
                    var firstInfo = "";
                    var secondInfo = "";
                    var thirdInfo = "";
                    if (firstInfoRange.get_Value() != null)
                    {
                        firstInfo = firstInfoRange.get_Value().ToString();
                    }
                    if (secondInfoRange.get_Value() != null)
                    {
                        secondInfo = secondInfoRange.get_Value().ToString();
                    }
                    if (thirdInfoRange.get_Value() != null)
                    {
                        thirdInfo = thirdInfoRange.get_Value().ToString();
                    }
                    _frm.Init2(bomStringRange.get_Value().ToString(), firstInfo, secondInfo, thirdInfo);
                    // Runs after the modeless dialog closes, so the worksheet is written only
                    // then, and only when the result is OK and non-empty.
                    _frm.FormClosed += (s, e) =>
                    {
                        if (_frm.DialogResult == DialogResult.OK)
                        {
                            bomStringResult = _frm._bomString;
                        }
                        Thread.Sleep(100);
                        if (!String.IsNullOrEmpty(bomStringResult))
                        {
                            var appendixDiscountString = bomStringResult;
                            // Records are separated by '∨' and their fields by '≌'.
                            var appendixDiscountStringList = appendixDiscountString.Split('∨');
                            foreach (var item in appendixDiscountStringList)
                            {
                                var itemList = item.Split('≌');
                                // Only the first record with exactly 10 fields whose last field is
                                // "1" is considered. The loop stops there whether or not its model
                                // matches the row.
                                if (itemList.Length == 10 && itemList[9] == "1")
                                {
                                    // Field 1 is checked against the model in column 3. On a
                                    // match, fields 6, 7 and 8 go to columns 10, 11 (as a formula)
                                    // and 12, and the whole result string is stored back in column
                                    // 14.
                                    if (((Range)thisWorksheet.Cells[Target.Row, modelColumn]).get_Value() == itemList[1])
                                    {
                                        ((Range)thisWorksheet.Cells[Target.Row, 10]).set_Value(Type.Missing, itemList[6]);
                                        ((Range)thisWorksheet.Cells[Target.Row, 11]).Formula = itemList[7];
                                        ((Range)thisWorksheet.Cells[Target.Row, 12]).set_Value(Type.Missing, itemList[8]);
                                        ((Range)thisWorksheet.Cells[Target.Row, bomStringColumn]).set_Value(Type.Missing, bomStringResult);
                                        // The comment on column 1 of the row is removed once the
                                        // row has been updated.
                                        if (((Range)thisWorksheet.Cells[Target.Row, 1]).Comment != null)
                                        {
                                            ((Range)thisWorksheet.Cells[Target.Row, 1]).Comment.Delete();
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    };
                    // Shows the dialog modeless, owned by Excel's main window. The return keeps
                    // the single-discount branch from also running.
                    _frm.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                    return;
                }

                var discountRange = (Range)thisWorksheet.Cells[Target.Row, discountColumn];
                // The formula must start with "=" after trimming, so a plain value in column 12
                // does not open the dialog.
                if (discountRange.Formula != null && discountRange.Formula.ToString().Trim().StartsWith("=") && (Target.Column == discountColumn || Target.Column == P_COLUMN || Target.Column == marked_PriceColumn))
                {
                    if (_frm != null && _frm.Visible)
                    {
                        _frm.Close();
                    }
                    _frm = new frmAppendixDiscount();
                    var modelRange = (Range)thisWorksheet.Cells[Target.Row, modelColumn];
                    var marked_PriceRange = (Range)thisWorksheet.Cells[Target.Row, marked_PriceColumn];
                    _frm.appendixDiscountControl.SetDeleteBtn();
                    double marked_Price = 0;
                    if (marked_PriceRange.get_Value() != null)
                    {
                        // If parsing fails, TryParse leaves marked_Price at 0, and that 0 is
                        // passed to Init.
                        Double.TryParse(
                            marked_PriceRange.get_Value().ToString(), out marked_Price
                        );
                    }
                    _frm.Init(modelRange.get_Value() == null ? "" : modelRange.get_Value().ToString(), marked_Price, discountRange.Formula.ToString());
                    _frm.FormClosed += (s, e) =>
                    {
                        if (_frm.DialogResult == DialogResult.OK)
                        {
                            // Each field is written back only when the dialog's value differs from
                            // the value read when the dialog opened. Comparing the marked price
                            // with the starting value avoids rewriting an unchanged cell.
                            if (marked_Price != _frm._marked_Price)
                            {
                                ((Range)thisWorksheet.Cells[Target.Row, marked_PriceColumn]).set_Value(Type.Missing, _frm._marked_Price);
                            }
                            if (discountRange.Formula.ToString() != _frm._discountString)
                            {
                                ((Range)thisWorksheet.Cells[Target.Row, discountColumn]).set_Value(Type.Missing, _frm._discountString);
                            }
                            if (modelRange.get_Value() != _frm._model)
                            {
                                ((Range)thisWorksheet.Cells[Target.Row, modelColumn]).set_Value(Type.Missing, _frm._model);
                            }
                        }
                    };
                    _frm.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                }
            }
        }

        #endregion
    }
}
