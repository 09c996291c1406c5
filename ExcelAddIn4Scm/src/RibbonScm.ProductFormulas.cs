/*
 * Builds the Excel formula text for one product row and handles the commands that copy, cut and
 * add products from the BOM sheet. GetProductFormulas turns each CabinetColumn cell of the row
 * into a relative A1 address and chains them. Market price feeds total price, cost price feeds
 * total cost, and total cost feeds the range-based fee and the fee amount. Every formula it
 * writes, except a fixed fee value, is wrapped so the cell shows blank while both name and model
 * are empty. The copy and cut handlers record the selection's areas in CopiedBOMs and set
 * IsBomCut, state shared with the rest of RibbonScm.
 */
using ExcelAddIn4Scm.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using ExcelApp = Microsoft.Office.Interop.Excel.Application;
using ExcelAddIn4Scm.Components;
using Microsoft.Office.Core;
using ExcelDna.Integration;
using Newtonsoft.Json;
using Utils;
using System.Timers;
using AdjustPriceControl;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        // The formula helpers of this part pass it for Excel's optional arguments, as RibbonScm.cs does oMissing.
        private object missing = Type.Missing;
        /// <summary>
        /// 取得公式字符串
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex">行号</param>
        /// <param name="projectExDTO"></param>
        /// <param name="marketPrice_Formula"></param>
        /// <param name="totalPrice_Formula"></param>
        /// <param name="costPrice_Formula"></param>
        /// <param name="totalcostPrice_Formula"></param>
        /// <param name="fee_Formula"></param>
        /// <param name="feePrice_Formula"></param>
        public void GetProductFormulas(Microsoft.Office.Interop.Excel.Worksheet sheet, int rowIndex, ExcelAddIn4Scm.Project.ProjectExDTO projectExDTO, 
            ref string marketPrice_Formula,
            ref string totalPrice_Formula,
            ref string costPrice_Formula,
            ref string totalcostPrice_Formula,
            ref string fee_Formula,
            ref string feePrice_Formula)
        {
            // Each Range is the single cell at the given row and the column index held by
            // CabinetColumn, so the formulas always refer to cells on the same row.
            Microsoft.Office.Interop.Excel.Range range_name = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.nameColumn];
            Microsoft.Office.Interop.Excel.Range range_model = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.modelColumn];

            Microsoft.Office.Interop.Excel.Range range_manufacturer = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.manufacturerColumn];
            Microsoft.Office.Interop.Excel.Range range_unit = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.unitColumn];
            Microsoft.Office.Interop.Excel.Range range_remark = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.remarkColumn];

            Microsoft.Office.Interop.Excel.Range range_Market_Price = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.market_PriceColumn];
            Microsoft.Office.Interop.Excel.Range range_Marked_Price = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.marked_PriceColumn];
            Microsoft.Office.Interop.Excel.Range range_Discount = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.discountColumn];
            Microsoft.Office.Interop.Excel.Range range_QuotingDiscount = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.quotingDiscountColumn];
            Microsoft.Office.Interop.Excel.Range range_Numbers = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.numbersColumn];
            Microsoft.Office.Interop.Excel.Range range_Fee = (Microsoft.Office.Interop.Excel.Range) sheet.Cells[rowIndex, CabinetColumn.feeColumn];
            Microsoft.Office.Interop.Excel.Range range_TotalPrice = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.totalPriceColumn];
            Microsoft.Office.Interop.Excel.Range range_CostPrice = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.costPriceColumn];
            Microsoft.Office.Interop.Excel.Range range_TotalCostPrice = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.totalCostPriceColumn];
            Microsoft.Office.Interop.Excel.Range range_FeePrice = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowIndex, CabinetColumn.feePriceColumn];


            // Scratch text reused for each formula body in turn, so every branch below overwrites
            // it before wrapping it.
            string formula = "";

            // Stripping "$" turns an absolute address such as $B$5 into B5, so the formula stays
            // relative if Excel later copies or moves it.
            string range_name_txt = range_name.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "");
            string range_model_txt = range_model.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "");

            // No formula is produced unless all five price inputs resolve; the ref outputs then
            // keep whatever values the caller passed in.
            if (range_Market_Price!=null && range_Marked_Price!=null && range_Discount!=null && 
                range_Numbers != null && range_QuotingDiscount != null)
            {
                // With type "1" the market price also applies the discount column, for example
                // 100*0.9*0.8 = 72; otherwise it is 100*0.9 = 90.
                if (MyConfigCache.MarkedFormulaType == "1")
                {
                    formula = range_Marked_Price.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                        +"*"+ range_QuotingDiscount.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                      + "*" + range_Discount.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "") ;
                }
                else
                {
                    formula = range_Marked_Price.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                        + "*" + range_QuotingDiscount.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "") ;
                }

                // For example, with name and model in B5 and C5 the result reads
                // =IF(AND(B5="",C5=""),"",H5*J5*I5), so an empty row displays blank instead of 0.
                marketPrice_Formula = "=IF(AND(" + range_name_txt + "=\"\"," + range_model_txt + "=\"\"),\"\"," + formula + ")";



                // Total price is quantity times the market price cell, so it follows the market
                // price formula rather than repeating it.
                if (range_TotalPrice != null)
                {
                    formula = range_Numbers.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                        + "*" + range_Market_Price.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "") ;
                }
                totalPrice_Formula = "=IF(AND(" + range_name_txt + "=\"\"," + range_model_txt + "=\"\"),\"\"," + formula + ")";

                // Cost price is marked price times the discount column without the quoting
                // discount, for example 100*0.8 = 80.
                if (range_CostPrice != null && range_TotalCostPrice!=null)
                {
                    formula = range_Marked_Price.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                      + "*" + range_Discount.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "");
                    costPrice_Formula = "=IF(AND(" + range_name_txt + "=\"\"," + range_model_txt + "=\"\"),\"\"," + formula + ")";
                    // Total cost is cost price times quantity, for example 80*3 = 240.
                    if (range_Fee != null && range_TotalPrice != null)
                    {
                        formula = range_CostPrice.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                            + "*" + range_Numbers.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "");
                        totalcostPrice_Formula = "=IF(AND(" + range_name_txt + "=\"\"," + range_model_txt + "=\"\"),\"\"," + formula + ")";
                    }
                }

                // The fee column takes either a fixed value or a tiered formula, chosen by the
                // project's fee type settings in projectExDTO.
                if (range_Fee != null)
                {
                    FeeTypeRoot feeTypeRoot = ProjectFeeHelper.GetSystemFeeTypeByString(projectExDTO.F_FeeType);
                    string suitFeeType = feeTypeRoot.FeeType.SuitFeeType;
                    // Any fee type other than these two leaves fee_Formula as the caller passed
                    // it.
                    if (suitFeeType == EnumSuitFeeType.CountDigitalOnly)
                    {
                        // A count-only fee is written as the bare configured value, without the
                        // blank-row wrapper.
                        fee_Formula = feeTypeRoot.FeeType.FeeValue;
                    }
                    else if (suitFeeType == EnumSuitFeeType.SalesUnitPriceRange)
                    {
                        // The fee sections come from the project's F_FeeFormula text, and
                        // GetFormula builds a formula that looks up the fee band from the total
                        // cost cell.
                        List<FeeSection> listFeeSection = ProjectFeeHelper.GetSystemFeeSectionListByString(projectExDTO.F_FeeFormula);
                        formula = GetFormula(listFeeSection, range_TotalCostPrice.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", ""));
                        // GetFormula's result may begin with "=", which must be removed so it can
                        // sit inside the IF wrapper as an ordinary argument.
                        formula = formula.TrimStart(new[] { '=' });
                        fee_Formula = "=IF(AND(" + range_name_txt + "=\"\"," + range_model_txt + "=\"\"),\"\"," + formula + ")";
                    }

                    // The fee amount is total cost times the fee cell, for example 240*0.05 = 12.
                    if (range_FeePrice != null)
                    {
                        formula = range_TotalCostPrice.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "")
                         + "*" + range_Fee.get_AddressLocal(missing, missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, missing, missing).Replace("$", "");

                        feePrice_Formula = "=IF(AND(" + range_name_txt + "=\"\"," + range_model_txt + "=\"\"),\"\"," + formula + ")";
                    }
                }
            }
        }

        /// <summary>
        /// Context-menu button handler that reuses the ribbon handler; it passes null because no
        /// ribbon control is involved.
        /// </summary>
        public void commandBarbtnAddToMyProducts_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            buttonAddToMyProducts_Click(null);
        }

        public void buttonCopyBOM_Click(IRibbonControl ribbonControl)
        {
            // A copy resets IsBomCut so a later paste treats the stored areas as copied, not cut.
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                this.IsBomCut = false;
                // With several areas selected the stored BOM state is left unchanged and Excel's
                // own copy is triggered by sending Ctrl+C.
                if (Globals.ThisAddIn.Application.Selection.Areas.Count > 1)
                {
                    System.Windows.Forms.SendKeys.Send("^c");
                    return;
                }
                else
                {
                    // The selected areas are kept for a later paste, then marked as copied, and
                    // the ribbon buttons are refreshed to match the active sheet and selection.
                    this.CopiedBOMs = Globals.ThisAddIn.Application.Selection.Areas;

                    SetAreasCppied(Globals.ThisAddIn.Application.Selection.Areas);

                    _buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection);
                }

            }
        }

        public void buttonCutBOM_Click(IRibbonControl ribbonControl)
        {
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                // The cut flag and stored areas are set before the selection is changed below.
                this.IsBomCut = true;
                this.CopiedBOMs = Globals.ThisAddIn.Application.Selection.Areas;
                string areaaAddressTxt = "";
                // Each area becomes a whole-row span from its first to its last row,
                // comma-separated, for example an area at row 3 with 3 rows and one at row 8 with
                // 1 row give "3:5,8:8".
                foreach (Range area in this.CopiedBOMs)
                {
                    areaaAddressTxt += areaaAddressTxt == "" ? "" : ",";
                    areaaAddressTxt += area.Row + ":" + (area.Row + area.Rows.Count - 1);
                }

                Worksheet worksheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                // Selecting the full rows makes the Ctrl+X sent next cut entire rows rather than
                // only the selected cells.
                worksheet.Range[areaaAddressTxt].Select();
                System.Windows.Forms.SendKeys.Send("^x");
            }
        }
    }
}
