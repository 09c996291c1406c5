/*
 * Rebuilds one row of a cabinet worksheet's formulas in a single read-modify-write pass.
 * SetRangeFormula reads the row's formulas into a 1-based array, writes formulas for several
 * columns and writes the array back in one assignment. Each generated formula is wrapped in
 * IF(AND(name="",model=""),"",…) so the row stays blank until a name or model is entered. The
 * pricing chain runs from marked price and discounts to market price, then to total price, and
 * finally to fee price. The fee column depends on the project's configured fee type.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Reflection;
using ExcelAddIn4Scm.Project;
using Aga.Controls.Tree;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Components
{
    public partial class AutoCompleteHelper
    {
        /// <summary>
        /// 设置行公式
        /// </summary>
        public static void SetRangeFormula(Worksheet sheet, Cabinet cabinet, ProjectExDTO projectExDTO, int rowIndex)
        {
            // Reading Formula over a multi-cell range gives a 2-D array with 1-based bounds. Index
            // [1, column] is therefore the cell in that column of this row. Cells not changed
            // below are written back with the formulas they had.
            object[,] formulaArray = sheet.Range[sheet.Cells[rowIndex, 1], sheet.Cells[rowIndex, CabinetColumn.ColumnsCount]].Formula;
            Range numbersRange = (Range)sheet.Cells[rowIndex, CabinetColumn.nameColumn];
            Range qtyRange = (Range)sheet.Cells[rowIndex, CabinetColumn.modelColumn];
            Range priceRange = (Range)sheet.Cells[rowIndex, CabinetColumn.market_PriceColumn];
            Range markedPriceRange = (Range)sheet.Cells[rowIndex, CabinetColumn.marked_PriceColumn];
            Range discountRange = (Range)sheet.Cells[rowIndex, CabinetColumn.discountColumn];
            Range quotingDiscountRange = (Range)sheet.Cells[rowIndex, CabinetColumn.quotingDiscountColumn];
            Range totalRange = (Range)sheet.Cells[rowIndex, CabinetColumn.numbersColumn];
            Range feeRange = (Range)sheet.Cells[rowIndex, CabinetColumn.feeColumn];
            Range totalPriceRange = (Range)sheet.Cells[rowIndex, CabinetColumn.totalPriceColumn];
            Range costRange = (Range)sheet.Cells[rowIndex, CabinetColumn.costPriceColumn];
            Range totalCostRange = (Range)sheet.Cells[rowIndex, CabinetColumn.totalCostPriceColumn];
            Range feePriceRange = (Range)sheet.Cells[rowIndex, CabinetColumn.feePriceColumn];

            string formulaStr = "";
            // Stripping "$" from the A1 address turns an absolute reference into a relative one,
            // for example "$C$5" into "C5". This keeps the formulas valid if the row is copied or
            // filled.
            string nameStr = numbersRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");
            string modelStr = qtyRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");

            int realIndex = 1;
            if (priceRange != null && markedPriceRange != null && discountRange != null && quotingDiscountRange != null && totalRange != null)
            {
                //序号公式
                var data = formulaArray[realIndex, CabinetColumn.numbersColumn];
                // The sequence formula is only written when the cell is empty or whitespace, so a
                // value already there is kept.
                if (data == null || data.ToString().Trim() == "")
                    formulaArray[realIndex, CabinetColumn.numbersColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\",1)";//序号公式

                // This yields a running item number counted from the data start row. For example,
                // with Data_Start 4 the reference is A$3, and row 4 gives 4-3=1.
                formulaArray[realIndex, CabinetColumn.indexColumn] = "=ROW()-ROW(A$" + (cabinet.Data_Start - 1) + ")";//item公式

                //定价公式
                if (MyConfigCache.MarkedFormulaType == "1")
                {
                    // When MarkedFormulaType is "1", the market price is marked price × quoting
                    // discount × discount. Otherwise the discount factor is left out.
                    formulaStr = markedPriceRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                                    + "*" + quotingDiscountRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                                    + "*" + discountRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");
                }
                else
                {
                    formulaStr = markedPriceRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                        + "*" + quotingDiscountRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");
                }
                formulaArray[realIndex, CabinetColumn.market_PriceColumn] = "=IF(AND(" + nameStr + "=\"\","
                                            + modelStr + "=\"\"),\"\"," + formulaStr + ")";
                //总价公式
                if (totalPriceRange != null)
                {
                    // Total price is the quantity in the numbers column multiplied by the market
                    // price cell.
                    formulaStr = totalRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                    + "*" + priceRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");
                }
                formulaArray[realIndex, CabinetColumn.totalPriceColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\"," + formulaStr + ")";
                //成本公式
                if (costRange != null)
                {
                    // Cost is the marked price multiplied by the discount, without the quoting
                    // discount. Total cost then multiplies this cost by the same quantity cell.
                    formulaStr = markedPriceRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                   + "*" + discountRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");
                    formulaArray[realIndex, CabinetColumn.costPriceColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\"," + formulaStr + ")";
                    //总价公式
                    if (totalCostRange != null)
                    {
                        formulaStr = costRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                        + "*" + totalRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");

                        formulaArray[realIndex, CabinetColumn.totalCostPriceColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\"," + formulaStr + ")";//总价公式
                    }
                }

                //折扣设置为1
                formulaArray[realIndex, CabinetColumn.discountColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\",1)";//折扣公式
                //默认折扣率 
                formulaArray[realIndex, CabinetColumn.quotingDiscountColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\",1)";//折扣公式

                //费率 
                if (feeRange != null)
                {
                    // The fee type is parsed from the project's F_FeeType string. It decides
                    // whether the fee is a fixed value or a tiered formula. For any SuitFeeType
                    // other than "1" or "2", the fee cell keeps its existing formula.
                    var type = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeTypeByString(projectExDTO.F_FeeType);

                    if (type.FeeType.SuitFeeType == "1")
                    {
                        // Type "1" embeds FeeValue directly as a constant in the formula.
                        formulaArray[realIndex, CabinetColumn.feeColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\"," + type.FeeType.FeeValue + ")";
                    }
                    else if (type.FeeType.SuitFeeType == "2")
                    {
                        var quotedItems = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeSectionListByString(projectExDTO.F_FeeFormula);
                        // Type "2" builds a formula from the fee sections parsed from
                        // F_FeeFormula, keyed on this row's market price cell.
                        formulaStr = RibbonScm.GetFormula(quotedItems, priceRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", ""));
                        // The leading "=" is removed so the generated expression can be nested as
                        // the third argument of the IF wrapper.
                        formulaStr = formulaStr.TrimStart('=');
                        formulaArray[realIndex, CabinetColumn.feeColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\"," + formulaStr + ")";
                    }

                    if (feePriceRange != null)
                    {
                        // Fee price is the total price multiplied by the fee rate.
                        formulaStr = totalPriceRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "")
                                    + "*" + feeRange.Address[Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value].Replace("$", "");
                        formulaArray[realIndex, CabinetColumn.feePriceColumn] = "=IF(AND(" + nameStr + "=\"\"," + modelStr + "=\"\"),\"\"," + formulaStr + ")";
                    }
                }
            }

            // One bulk assignment writes the whole row back in a single interop call, instead of
            // one call per cell.
            sheet.Range[sheet.Cells[rowIndex, 1], sheet.Cells[rowIndex, CabinetColumn.ColumnsCount]].Formula = formulaArray;
        }

        public static void DisposedAutoCompleteForm()
        {}

    }
}
