using System;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Interop.Excel;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ExcelAddIn4Scm.Components
{
    public partial class toggleDq123ProductControl
    {
        /// <summary>The first data row of the summary sheet "元件汇总表".</summary>
        private const int SummaryFirstRow = 5;

        /// <summary>
        /// Writes the part as a new BOM row of the cabinet at the given row (null: the active cell's
        /// row). An empty row of the data block is filled; otherwise a row is inserted there and the
        /// rows below move down. A row above the block inserts at its first row, a row below it after
        /// its last row. The row gets the standard row formulas before the part's values.
        /// </summary>
        public void insert2ExcelNew(BomDTO bomDTO, string discountString, Cabinet cabinet, Range range)
        {
            Worksheet sheet = cabinet.folder._worksheet;
            int row = range == null ? Globals.ThisAddIn.Application.ActiveCell.Row : range.Row;
            row = Math.Max(cabinet.Data_Start, Math.Min(row, cabinet.Data_End + 1));
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                if (row > cabinet.Data_End || !IsEmptyBomRow(sheet, row))
                {
                    Globals.ThisAddIn.Application.CutCopyMode = 0;
                    ((Range)sheet.Rows[row]).Insert(XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                    RibbonScm.mInstance.undoType = 3;
                    RibbonScm.mInstance.ExUndoSelectRange = (Range)sheet.Rows[row];
                }
                else
                {
                    KeepRowForUndo(sheet, row);
                }
                WriteBomRow(sheet, row, bomDTO, discountString, cabinet);
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }

        /// <summary>
        /// Writes the part over the BOM row at the given row (null: the active cell's row), with the
        /// standard row formulas; the row's earlier content is kept for the add-in's undo. codename is
        /// the model the row held. With selectRow the row's cell is selected again afterwards (the
        /// smart-input box had the focus).
        /// </summary>
        public void replace2ExcelNew(BomDTO bomDTO, string codename, string discountString, Cabinet cabinet, Range range, bool selectRow)
        {
            Worksheet sheet = cabinet.folder._worksheet;
            int row = range == null ? Globals.ThisAddIn.Application.ActiveCell.Row : range.Row;
            if (row < cabinet.Data_Start || row > cabinet.Data_End)
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "插入位置不在元件明细表里！");
                return;
            }
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                KeepRowForUndo(sheet, row);
                WriteBomRow(sheet, row, bomDTO, discountString, cabinet);
                if (selectRow && range != null)
                {
                    range.Select();
                }
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }

        private static bool IsEmptyBomRow(Worksheet sheet, int row)
        {
            object name = ((Range)sheet.Cells[row, CabinetColumn.nameColumn]).Value2;
            object model = ((Range)sheet.Cells[row, CabinetColumn.modelColumn]).Value2;
            return (name == null || name.ToString().Trim() == "") && (model == null || model.ToString().Trim() == "");
        }

        /// <summary>Keeps the row's 21 columns (and a price-list comment) for ExUndo.</summary>
        private void KeepRowForUndo(Worksheet sheet, int row)
        {
            curBomformula = sheet.Range[sheet.Cells[row, 1], sheet.Cells[row, 21]].Formula;
            curBomRowIndex = row;
            Comment comment = ((Range)sheet.Cells[row, 1]).Comment;
            curBomRowcomment = comment == null ? "" : comment.Text().Replace("该元件价格不统一，有以下几种价格：\n", "");
            RibbonScm.mInstance.undoType = 1;
        }

        /// <summary>
        /// The row formulas (AutoCompleteHelper.SetRangeFormula), then the part: quantity, quoting
        /// discount (when one is set), list price (rounded as the settings say), discount (the given
        /// text, a number or a "=(...)/price" formula, else the part's own), name, model,
        /// manufacturer, unit, remark and type ("元件" unless the part has one).
        /// </summary>
        private void WriteBomRow(Worksheet sheet, int row, BomDTO bomDTO, string discountString, Cabinet cabinet)
        {
            ProjectExDTO projEx = new ProjectExDTO(CommonClass.GetSCMDATA2(((Workbook)sheet.Parent)).Tables["T_ProjectEx"].Rows[0]);
            AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projEx, row);
            Range range = (Range)sheet.Rows[row];
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.numbersColumn, bomDTO.F_Numbers.ToString());
            if (bomDTO.F_QuoteDiscount > 0)
            {
                RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.quotingDiscountColumn, bomDTO.F_QuoteDiscount.ToString());
            }
            double markedPrice = ConfigCache.IsRound ? Math.Round(bomDTO.F_Marked_Price, MyConfigCache.NumberDecimal, MidpointRounding.AwayFromZero) : bomDTO.F_Marked_Price;
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.marked_PriceColumn, markedPrice.ToString());
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.discountColumn, string.IsNullOrEmpty(discountString) ? bomDTO.F_Discount.ToString() : discountString);
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.nameColumn, bomDTO.F_Name);
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.modelColumn, bomDTO.F_Model);
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.manufacturerColumn, bomDTO.F_Manufacturer);
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.unitColumn, bomDTO.F_Unit);
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.remarkColumn, bomDTO.F_Remark);
            RibbonScm.mInstance.BOMReplaceString(range, CabinetColumn.typeColumn, !string.IsNullOrEmpty(bomDTO.F_Type) ? bomDTO.F_Type
                : string.Format("=IF(AND(B{0}=\"\",C{0}=\"\"),\"\",\"元件\")", row));
        }

        /// <summary>
        /// A pick on one of the cabinet's total rows (after the reserve block's first row, before
        /// its two sum rows) fills that row: name, model, unit, manufacturer, quantity and price,
        /// except cells holding a formula. The reserve block's first row and sum rows take no part.
        /// Returns true when the row lies in the reserve block, so no BOM row is written.
        /// </summary>
        private bool SetTotalRowColumnValue(Worksheet worksheet, int rowIndex, Cabinet cabinet, string unit, string name, string model, decimal price, string manufacturer, double numbers, RibbonScm.AddType addType)
        {
            if (rowIndex < cabinet.Reserve_Start || rowIndex > cabinet.Reserve_End)
            {
                return false;
            }
            if (rowIndex == cabinet.Reserve_Start || rowIndex >= cabinet.Reserve_End - 1)
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "插入位置不在元件明细表里！");
                return true;
            }
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.nameColumn, name);
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.modelColumn, model);
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.unitColumn, unit);
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.manufacturerColumn, manufacturer);
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.numbersColumn, numbers);
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.marked_PriceColumn, (double)price);
            SetTotalRowColumnValue(worksheet, rowIndex, CabinetColumn.market_PriceColumn, (double)price);
            return true;
        }

        /// <summary>
        /// On the summary sheet "元件汇总表" the part's values go into every selected summary row (or
        /// the given row): name, model, unit, manufacturer, quoting factor, list price, discount and
        /// remark; the quantities stay the cabinets' sums. The summary form then counts as edited,
        /// so its update writes the rows back into the cabinets. Other sheets take no part.
        /// </summary>
        private void SetSummarySheetColumnValue(Worksheet worksheet, int rowIndex, string name, string model, string unit, string manufacturer,
            double quotingDiscount, double price, string discountString, string remark, RibbonScm.AddType addType, string codename, Areas areas)
        {
            int lastRow = SummaryFirstRow + RibbonScm.mInstance.bomSummaryList.Count - 1;
            if (worksheet.Name != "元件汇总表" || rowIndex < SummaryFirstRow || rowIndex > lastRow)
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请选择有效区域插入元件");
                return;
            }
            if (addType == RibbonScm.AddType.Replace && MyMessageBox.MessageBoxShowQuestion("是否替换当前行数据？") != DialogResult.Yes)
            {
                return;
            }
            KeepRowForUndo(worksheet, rowIndex);
            foreach (Range area in areas)
            {
                for (int row = Math.Max(area.Row, SummaryFirstRow); row <= Math.Min(area.Row + area.Rows.Count - 1, lastRow); row++)
                {
                    worksheet.Cells[row, 2].Value = name;
                    worksheet.Cells[row, 3].Value = model;
                    worksheet.Cells[row, 4].Value = unit;
                    worksheet.Cells[row, 8].Value = manufacturer;
                    worksheet.Cells[row, 10].Value = quotingDiscount;
                    worksheet.Cells[row, 11].Value = price;
                    worksheet.Cells[row, 12].Value = discountString;
                    worksheet.Cells[row, 13].Value = remark;
                }
            }
            if (RibbonScm.mInstance._frmAdjustBomProjectClass != null)
            {
                RibbonScm.mInstance._frmAdjustBomProjectClass.IsEdited = true;
            }
        }
    }
}
