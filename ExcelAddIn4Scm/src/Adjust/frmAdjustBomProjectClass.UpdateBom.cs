using System;
using System.Collections.Generic;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddIn4Scm.Adjust
{
    public partial class frmAdjustBomProjectClass
    {
        /// <summary>
        /// Writes the edits made on the summary sheet "元件汇总表" back into the cabinets. A summary
        /// row (bomSummaryList[i] on row 5 + i) that differs from what CreateBomSummaryMethod wrote,
        /// or whose list price stood in for a missing one, gives its name, model, unit,
        /// manufacturer, quoting factor, list price, discount and remark to every BOM row it merged:
        /// same name, model and manufacturer, or for a part without model the same name and
        /// manufacturer (in its own cabinet unless includeEmptyModelBom). A remark that merged
        /// different remarks ("/") leaves each row's own. Rows that were not edited keep their
        /// prices, even where the summary shows one of several.
        /// </summary>
        private void UpdateBomMethod(bool includeEmptyModelBom)
        {
            Excel.Worksheet summary = null;
            foreach (Excel.Worksheet ws in _projectWorkbook.Worksheets)
            {
                if (ws.Name == "元件汇总表")
                {
                    summary = ws;
                }
            }
            List<BomDTO> bomList = RibbonScm.mInstance.bomSummaryList;
            if (summary == null || bomList.Count == 0)
            {
                return;
            }
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                object[,] values = summary.Range[summary.Cells[5, 1], summary.Cells[4 + bomList.Count, 21]].Value2;
                object[,] formulas = summary.Range[summary.Cells[5, 1], summary.Cells[4 + bomList.Count, 21]].Formula;
                int priceType = Cabinet.GetPriceType(_projectWorkbook);
                List<int> editedRows = new List<int>();
                for (int i = 1; i <= bomList.Count; i++)
                {
                    BomDTO bom = bomList[i - 1];
                    // The factor and discount as the summary wrote them (price type 2 shows the
                    // market/list ratio as factor, type 1 the discount derived from the market
                    // price; a "$" order number carries the discount formula).
                    bool derived = bom.F_Market_Price != 0 || bom.F_Marked_Price != 0;
                    double factor = priceType == 2 && derived ? bom.F_Market_Price / bom.F_Marked_Price : bom.F_QuoteDiscount;
                    object discount = !string.IsNullOrEmpty(bom.OrderNO) && bom.OrderNO.StartsWith("$") ? (object)bom.OrderNO.Replace("$", "")
                        : priceType == 1 && derived ? bom.F_Market_Price / (bom.F_Marked_Price * bom.F_QuoteDiscount) : bom.F_Discount;
                    if (bom.hasPriceModify || CellText(values[i, 2]) != bom.F_Name || CellText(values[i, 3]) != bom.F_Model || CellText(values[i, 4]) != bom.F_Unit
                        || CellText(values[i, 8]) != bom.F_Manufacturer || CellText(values[i, 13]) != bom.F_Remark || CellText(values[i, 10]) != factor.ToString()
                        || CellText(values[i, 11]) != bom.F_Marked_Price.ToString() || CellText(DiscountCell(values, formulas, i)) != discount.ToString())
                    {
                        editedRows.Add(i);
                    }
                }
                if (editedRows.Count == 0)
                {
                    return;
                }
                SCMData scm = SCMData.GetSCMDATA(_projectWorkbook);
                foreach (Cabinet cabinet in scm.CabinetsDic.Values)
                {
                    if (_selectCabinetID != null && !_selectCabinetID.Contains(cabinet.F_ProjectTree_ID))
                    {
                        continue;
                    }
                    Excel.Worksheet sheet = cabinet.folder._worksheet;
                    Excel.Range block = sheet.Range[sheet.Cells[cabinet.Data_Start, 1], sheet.Cells[cabinet.Data_End, CabinetColumn.ColumnsCount]];
                    object[,] rows = block.Formula;
                    bool changed = false;
                    for (int r = 1; r <= rows.GetUpperBound(0); r++)
                    {
                        string name = CellText(rows[r, CabinetColumn.nameColumn]);
                        string model = CellText(rows[r, CabinetColumn.modelColumn]);
                        string manufacturer = CellText(rows[r, CabinetColumn.manufacturerColumn]);
                        foreach (int i in editedRows)
                        {
                            BomDTO bom = bomList[i - 1];
                            if (name != bom.F_Name || model != bom.F_Model || manufacturer != bom.F_Manufacturer
                                || (model == "" && !includeEmptyModelBom && cabinet.F_ProjectTree_ID != bom.F_ProjectTree_ID))
                            {
                                continue;
                            }
                            rows[r, CabinetColumn.nameColumn] = values[i, 2];
                            rows[r, CabinetColumn.modelColumn] = values[i, 3];
                            rows[r, CabinetColumn.unitColumn] = values[i, 4];
                            rows[r, CabinetColumn.manufacturerColumn] = values[i, 8];
                            rows[r, CabinetColumn.quotingDiscountColumn] = values[i, 10];
                            rows[r, CabinetColumn.marked_PriceColumn] = values[i, 11];
                            rows[r, CabinetColumn.discountColumn] = DiscountCell(values, formulas, i);
                            if (CellText(values[i, 13]) != "/")
                            {
                                rows[r, CabinetColumn.remarkColumn] = values[i, 13];
                            }
                            changed = true;
                            break;
                        }
                    }
                    if (changed)
                    {
                        block.Formula = rows;
                    }
                }
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }

        /// <summary>The summary's discount: its formula when it has one, else its value.</summary>
        private static object DiscountCell(object[,] values, object[,] formulas, int i)
        {
            return formulas[i, 12] != null && formulas[i, 12].ToString().StartsWith("=") ? formulas[i, 12] : values[i, 12];
        }

        private static string CellText(object value)
        {
            return value == null ? "" : value.ToString().Trim();
        }
    }
}
