/*
 * Builds the default content of one quote row: it sets number formats on the row's cells, writes
 * Excel formulas that refer to those cells, and returns them with the row's current values as one
 * tab-separated string. Each formula built from the row's cells is wrapped in a test that gives an
 * empty string while both the name and the model cell are empty, so rows without an item show
 * nothing. The price formulas follow MyConfigCache.MarkedFormulaType, and the fee formula follows
 * the fee type and fee sections held in the ProjectExDTO. When isBlank is true, the text fields
 * are cleared, the quantity and factor fields fall back to their default formulas, and the price
 * value is left empty.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using log4net;
using System.Reflection;
using Aga.Controls.Tree;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using Office = Microsoft.Office.Core;
using NetServ.Net.Json;
using AdjustPriceControl;
using Application = Microsoft.Office.Interop.Excel.Application;
using System.Web.Script.Serialization;
using Exception = System.Exception;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm

    {
     

        #region Excel右键菜单建立修改项目

        /// <summary>
        /// 获取默认行公式
        /// </summary>
        /// <param name="range">所选中的Excel行</param>
        /// <param name="projectExDTO">对应的项目附加信息</param>
        /// <param name="isBlank">是否为空数据的行，空数据的要清空</param>
        /// <returns></returns>
        public string GetDefaultRowFormula(Microsoft.Office.Interop.Excel.Range range, ProjectExDTO projectExDTO, bool isBlank)
        {
            // Each formula stays empty unless a branch below fills it, and an empty string is then
            // what its field holds in the returned row.
            string marketPriceFormula = "";
            string costPriceFormula = "";
            string feeFormula = "";
            string totalFeeFormula = "";
            string quotedPriceFactorFormula = "";
            string numberFormula = "";
            string unitPriceFormula = "";
            string multiplyPriceFormula = "";
            string useFormula = "";
            string feeTypeFormula = "";
            // Cells[1, n] is relative to the top-left cell of range, so only its first row is
            // used, and the column constants match sheet columns only when range starts in column
            // A, as a whole row does.
            Microsoft.Office.Interop.Excel.Range _indexRange = range.Cells[1, CabinetColumn.indexColumn];
            _indexRange.NumberFormatLocal = "0";
            Microsoft.Office.Interop.Excel.Range _itemNoRange = range.Cells[1, CabinetColumn.nameColumn];
            Microsoft.Office.Interop.Excel.Range _modelRange = range.Cells[1, CabinetColumn.modelColumn];
            Microsoft.Office.Interop.Excel.Range _manufacturerRange = range.Cells[1, CabinetColumn.manufacturerColumn];
            Microsoft.Office.Interop.Excel.Range _unitRange = range.Cells[1, CabinetColumn.unitColumn];
            Microsoft.Office.Interop.Excel.Range _remarkRange = range.Cells[1, CabinetColumn.remarkColumn];
            Microsoft.Office.Interop.Excel.Range _marketPriceRange = range.Cells[1, CabinetColumn.market_PriceColumn];
            _marketPriceRange.NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            Microsoft.Office.Interop.Excel.Range _costPriceRange = range.Cells[1, CabinetColumn.marked_PriceColumn];
            _costPriceRange.NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            Microsoft.Office.Interop.Excel.Range _numberRange = range.Cells[1, CabinetColumn.numbersColumn];
            // The formats matter for the reads further down, because Text returns the displayed
            // value; under "0" a stored quantity of 2.6 is read back as "3".
            _numberRange.NumberFormatLocal = "0";
            Microsoft.Office.Interop.Excel.Range _quotedPriceFactorRange = range.Cells[1, CabinetColumn.discountColumn];
            _quotedPriceFactorRange.NumberFormatLocal = "0.000_ ";
            Microsoft.Office.Interop.Excel.Range _totalPriceRange = range.Cells[1, CabinetColumn.quotingDiscountColumn];
            _totalPriceRange.NumberFormatLocal = "0.000_ ";
            Microsoft.Office.Interop.Excel.Range _feePriceRange = range.Cells[1, CabinetColumn.feeColumn];
            _feePriceRange.NumberFormatLocal = "0.000_ ";
            Microsoft.Office.Interop.Excel.Range _totalPriceCostRange = range.Cells[1, CabinetColumn.totalPriceColumn];
            _totalPriceCostRange.NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            Microsoft.Office.Interop.Excel.Range _unitPriceRange = range.Cells[1, CabinetColumn.costPriceColumn];
            _unitPriceRange.NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            Microsoft.Office.Interop.Excel.Range _multiplyPriceRange = range.Cells[1, CabinetColumn.totalCostPriceColumn];
            _multiplyPriceRange.NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            Microsoft.Office.Interop.Excel.Range _feeAmountRange = range.Cells[1, CabinetColumn.feePriceColumn];
            _feeAmountRange.NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
            Microsoft.Office.Interop.Excel.Range _feeTypeRange = range.Cells[1, CabinetColumn.typeColumn];
            _feeTypeRange.NumberFormatLocal = "0";

            string tmpF = "";
            // Addresses are taken in A1 style with every "$" removed, so they become relative
            // references such as "B5" to this row's own cells.
            string refTmpItemNo = _itemNoRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
            string refTmpModel = _modelRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
            if (_marketPriceRange != null && _costPriceRange!=null && _quotedPriceFactorRange!=null && _totalPriceRange!=null && _numberRange!=null)
            {
                // Type "1" multiplies the marked_PriceColumn, quotingDiscountColumn and
                // discountColumn cells, for example 100 * 1.2 * 0.9 = 108. Any other type leaves
                // out the discountColumn cell and gives 100 * 1.2 = 120.
                if (MyConfigCache.MarkedFormulaType == "1")
                {
                    tmpF = _costPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _totalPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _quotedPriceFactorRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                }
                else
                {
                    tmpF = _costPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _totalPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                }
                // With the name cell in B5 and the model cell in C5, this yields
                // =IF(AND(B5="",C5=""),"",<product>).
                marketPriceFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\"," + tmpF + ")";
                if (_totalPriceCostRange != null)
                {
                    // Quantity from the numbersColumn cell times the price formula placed in the
                    // market_PriceColumn cell just above.
                    tmpF = _numberRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _marketPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                }
                costPriceFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\"," + tmpF + ")";
                if (_unitPriceRange != null)
                {
                    // The costPriceColumn gets the marked_PriceColumn cell times the
                    // discountColumn cell. The totalCostPriceColumn then gets that result times
                    // the quantity: a price of 100, a factor of 0.9 and a quantity of 3 give 90
                    // and 270.
                    tmpF = _costPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _quotedPriceFactorRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    unitPriceFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\"," + tmpF + ")";
                    if (_multiplyPriceRange != null)
                    {
                        tmpF = _unitPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _numberRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                        multiplyPriceFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\"," + tmpF + ")";
                    }
                }
                // For a row that has an item, the discountColumn, quotingDiscountColumn and
                // quantity default to 1, and the use column defaults to the text 元件.
                quotedPriceFactorFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\",1)";
                totalFeeFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\",1)";
                numberFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\",1)";
                useFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\",\"元件\")";
                if (_feePriceRange != null)
                {
                    // SuitFeeType "1" inserts the fee type's FeeValue as it is, without the
                    // empty-row test. Type "2" builds a formula from the fee sections. Any other
                    // type leaves feeFormula empty.
                    var type = ProjectFeeHelper.GetSystemFeeTypeByString(projectExDTO.F_FeeType);

                    var suitT = type.FeeType.SuitFeeType;
                    if (suitT == "1")
                    {
                        feeFormula = type.FeeType.FeeValue;
                    }
                    else if (suitT == "2")
                    {
                        var sectionList = ProjectFeeHelper.GetSystemFeeSectionListByString(projectExDTO.F_FeeFormula);

                        // GetFormula is given the market_PriceColumn address. Its leading "=" is
                        // trimmed so the result can sit inside the IF as an expression.
                        tmpF = GetFormula(sectionList, _marketPriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", ""));
                        tmpF = tmpF.TrimStart('=');
                        feeFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\"," + tmpF + ")";
                    }
                    if (_feeAmountRange != null)
                    {
                        // The fee amount is the totalPriceColumn cell times the feeColumn cell.
                        tmpF = _totalPriceCostRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + _feePriceRange.get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                        feeTypeFormula = "=IF(AND(" + refTmpItemNo + "=\"\"," + refTmpModel + "=\"\"),\"\"," + tmpF + ")";
                    }
                }
            }
            // With isBlank set, these text fields become empty strings, so the row is cleared when
            // it is written back.
            string tmpNo = (isBlank) ? "" : _itemNoRange.Text; //删除，即清空式样
            string tmpModel = (isBlank) ? "" : _modelRange.Text; 
            string tmpManufacture = (isBlank) ? "" : _manufacturerRange.Text; 
            // An empty quantity, or any quantity when isBlank is set, is replaced by the default
            // formula of 1.
            string tmpNumber = _numberRange.Text;  //数量空时用1替代
            if (string.IsNullOrEmpty(tmpNumber) || isBlank)
            {
                tmpNumber = numberFormula;
            }
            else
            {
                double x = 0;
                // TryParse leaves x at 0 when the text is not a number, so such a quantity is
                // written back as "0".
                Double.TryParse(_numberRange.Text, out x);
                tmpNumber = x.ToString();
            }
            string tmpRemark = (isBlank) ? "" : _remarkRange.Text; 
            string tmpUnit = (isBlank) ? "" : _unitRange.Text; 
            string tmpMarketPriceString = "";
            double tmpMarketPriceDouble = 0;
            // The price value is read from the marked_PriceColumn cell. It stays empty when that
            // cell is empty or isBlank is set, and a division factor formula further down can
            // replace it.
            if (!string.IsNullOrEmpty(_costPriceRange.Text) && !isBlank)
            {
                Double.TryParse(_costPriceRange.Text, out tmpMarketPriceDouble);
                tmpMarketPriceString = tmpMarketPriceDouble.ToString();
            }

            // Under the "0.000_ " format, 1.25 displays as "1.250 ". That text parses back to 1.25
            // and is written as "1.25".
            string tmpQuotedPriceFactor = _totalPriceRange.Text;
            if (string.IsNullOrEmpty(tmpQuotedPriceFactor) || isBlank)
            {
                tmpQuotedPriceFactor = totalFeeFormula;
            }
            else
            {
                double totalFactor = 0;
                Double.TryParse(_totalPriceRange.Text, out totalFactor);
                tmpQuotedPriceFactor = totalFactor.ToString();
            }

            // Formula is read here, not Text, so that an existing division formula in the
            // discountColumn can be passed on unchanged in the "=(" case.
            string tmpfFormula = _quotedPriceFactorRange.Formula;

            if (isBlank)
            {
                // A cleared row always gets the default factor formula, whatever the cell held
                // before.
                tmpfFormula = quotedPriceFactorFormula;
            }
            else if (!string.IsNullOrEmpty(tmpfFormula) && tmpfFormula.StartsWith("=("))
            {
                // A factor formula that starts with "=(" is taken to be a division. The text after
                // its first '/' is parsed as the price. For example, "=(A5*B5)/120" gives "120",
                // and that value replaces the price read from the cost-price column above.
                // If that text is not a plain number, the price read above is kept.
                double divisorPrice = 0;
                if (double.TryParse(tmpfFormula.Trim().Substring(tmpfFormula.Trim().IndexOf('/') + 1).Trim(), out divisorPrice))
                {
                    tmpMarketPriceString = divisorPrice.ToString();
                }
            }
            else
            {
                // A factor that is not a division formula is replaced by its parsed value, which
                // is 0 when the text is not numeric. An empty cell gets the default formula of 1.
                if (!string.IsNullOrEmpty(_quotedPriceFactorRange.Text))
                {
                    double quotedPriceFactor = 0;
                    Double.TryParse(_quotedPriceFactorRange.Text, out quotedPriceFactor);
                    tmpfFormula = quotedPriceFactor.ToString();
                }
                else
                {
                    tmpfFormula = quotedPriceFactorFormula;
                }
            }
            // The sixteen fields are joined by tabs in this fixed order, which differs from the
            // order the cells were read in. The position of each field is all that identifies it,
            // so adding or moving one shifts every field after it.
            string rows = tmpNo + "\t" + tmpModel + "\t" + tmpManufacture + "\t" + tmpUnit + "\t" + tmpNumber + "\t" + marketPriceFormula + "\t" + costPriceFormula + "\t" + tmpRemark + "\t" + unitPriceFormula + "\t" + multiplyPriceFormula + "\t" + tmpQuotedPriceFactor + "\t" + tmpMarketPriceString + "\t" + tmpfFormula + "\t" + feeFormula + "\t" + feeTypeFormula + "\t" + useFormula;
            return rows;
        }

        #endregion
    }
}
