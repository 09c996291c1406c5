/*
 * Adds a BOM line to a cabinet block on a worksheet and deletes a cabinet from a folder sheet.
 * AddBOM first calls AddDataRow, which inserts rows as needed and writes ROW()-based sequence
 * formulas. It then re-applies the block's auto-complete formulas to the end rows and fills the
 * target row through the BOMReplaceString overloads. DeleteCabinet removes the cabinet's shapes
 * and table rows, then clears or deletes the folder's summary row before updating the Folder
 * object.
 */
#pragma warning disable 105
using System;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Components;
using Utils;
using log4net;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SmartHotKey;
using System.Reflection;
using System.Runtime.Remoting;
using ExcelAddIn4Scm;
using System.Xml.Serialization;
using System.Dynamic;
using System.Web;
using Point = System.Drawing.Point;
using Range = Microsoft.Office.Interop.Excel.Range;
using System.Diagnostics.Eventing.Reader;


namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// 判断是否需要添加行以及使用添加BOM的偏移
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="pasteRow"></param>
        /// <param name="offset">该字段用引用的方式传回偏移</param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="newRowIndex"></param>
        /// <param name="existCount"></param>
        /// <param name="increseOne"></param>
        private void AddDataRow(Excel.Worksheet sheet, ref Range pasteRow, ref int offset, int start, int end, int newRowIndex, int existCount, ref bool increseOne)
        {
            try
            {
                // The first entry (newRowIndex 1) reuses the block's first data row, so no row is
                // inserted for it.
                if (newRowIndex > 1)//第一行不用添加行
                {
                    //序号添加
                    if (existCount >= end - start + 1)//如果设置了序号
                    {
                        //如果在本框内即序号存在且添加的行在序号设置范围内
                        //新添加的序号在原框内 +2（1.载入新序号行 2.余一个为0的末尾在原位置保存，向下移动）
                        offset += 2;
                        increseOne = false;
                        // Clearing CutCopyMode makes the following Insert add blank rows instead
                        // of pasting whatever is on the clipboard.
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        sheet.Rows[end + 1].Insert(XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                        // The sequence number is this row's distance from the row above the block.
                        // For example, with start 10 the formula is =ROW()-ROW(A$9), which shows 3
                        // on row 12.
                        sheet.Cells[end + 1, 1].Formula = "=ROW()-ROW(A$" + (start - 1) + ")";
                        sheet.Rows[start + newRowIndex - 1].Insert(XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                        sheet.Cells[start + newRowIndex - 1, 1].Formula = "=ROW()-ROW(A$" + (start - 1) + ")";
                    }
                    else if (newRowIndex <= existCount)
                    {//增加的行数大于已添加的数目且不在本框内的序号+1（载入行）
                        // The target row lies inside the rows already used, so one row is inserted
                        // at the target position and everything below it shifts down.
                        offset += 1;
                        increseOne = true;
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        sheet.Rows[start + newRowIndex - 1].Insert(XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                        sheet.Cells[start + newRowIndex - 1, 1].Formula = "=ROW()-ROW(A$" + (start - 1) + ")";
                    }
                    else if (existCount + 1 == end - start + 1)
                    {//即增加的行数大于已添加数目+1时，余出的末尾空行+1,载入行
                        // Exactly one unused row is left in the block, so a spare row is added
                        // after end and the target row itself is not inserted.
                        offset += 1;
                        increseOne = true;
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        sheet.Rows[end + 1].Insert(XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                        sheet.Cells[end + 1, 1].Formula = "=ROW()-ROW(A$" + (start - 1) + ")";
                    }
                }
                // The target row is read after any insertions, so it points at the row that now
                // sits at that position.
                pasteRow = sheet.Rows[start + newRowIndex - 1];
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. The caller then goes on with whatever offset
                // and flag were set before the failure.
                log.Error(ex);
            }
        }
        /// <summary>
        /// 添加BOM
        /// </summary>
        /// <param name="bomDTO"></param>
        /// <param name="cabinet"></param>
        /// <param name="sheet"></param>
        /// <param name="quotingDiscount"></param>
        /// <param name="discountString"></param>
        /// <param name="existCount"></param>
        public void AddBOM(BomDTO bomDTO, Cabinet cabinet,
            Excel.Worksheet sheet, double quotingDiscount, string discountString, int existCount)
        {
            int offset = 0;
            Range range = null;
            bool increseOne = false;
            // range is passed in, but it is overwritten below and is not used in between.
            AddDataRow(sheet, ref range, ref offset, cabinet.Data_Start, cabinet.Data_End, bomDTO.F_OrderID, existCount, ref increseOne);
            // An offset of 2 means two rows were inserted, so the formulas are reapplied to both
            // Data_End - 1 and Data_End. The project settings come from the first row of
            // T_ProjectEx.
            if (offset == 2)
            {
                ProjectExDTO projEx = new ProjectExDTO(CommonClass.GetSCMDATA2().Tables["T_ProjectEx"].Rows[0]);
                AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projEx, cabinet.Data_End - 1);
                AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projEx, cabinet.Data_End);
            }
            // When a single row was inserted, only the Data_End row has its formulas reapplied.
            if (increseOne)
            {
                ProjectExDTO projEx = new ProjectExDTO(CommonClass.GetSCMDATA2().Tables["T_ProjectEx"].Rows[0]);
                AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projEx, cabinet.Data_End);
            }
            // The target row is found again from Data_Start and F_OrderID, so F_OrderID 1 writes
            // to Data_Start itself.
            range = sheet.Rows[cabinet.Data_Start + bomDTO.F_OrderID - 1];
            BOMReplaceString(range, bomDTO, quotingDiscount, discountString);
        }
        /// <summary>
        /// 执行替换
        /// </summary>
        /// <param name="range"></param>
        /// <param name="bomDTO"></param>
        /// <param name="quotingDiscount"></param>
        /// <param name="discountString"></param>
        private void BOMReplaceString(Range range, BomDTO bomDTO, double quotingDiscount, string discountString)
        {
            //排序号
            BOMReplaceString(range, CabinetColumn.numbersColumn, bomDTO.F_Numbers.ToString());
            //报价系数
            BOMReplaceString(range, CabinetColumn.quotingDiscountColumn, quotingDiscount.ToString());
            // Rounding changes bomDTO itself, so the caller sees the rounded price afterwards.
            // MidpointRounding.AwayFromZero sends exact halves away from zero; for example, 12.5
            // at zero decimals becomes 13.
            if (ConfigCache.IsRound)
            {
                bomDTO.F_Marked_Price = Math.Round(bomDTO.F_Marked_Price, MyConfigCache.NumberDecimal, MidpointRounding.AwayFromZero);
            }
            // Numbers are written as text produced by ToString, so their format follows the
            // current culture.
            BOMReplaceString(range, CabinetColumn.marked_PriceColumn, bomDTO.F_Marked_Price.ToString());
            // A non-empty discountString replaces the BOM's own F_Discount in the discount column.
            if (string.IsNullOrEmpty(discountString))
            {
                BOMReplaceString(range, CabinetColumn.discountColumn, bomDTO.F_Discount.ToString());
            }
            else
            {
                BOMReplaceString(range, CabinetColumn.discountColumn, discountString);
            }
            //名称
            BOMReplaceString(range, CabinetColumn.nameColumn, bomDTO.F_Name);
            //型号
            BOMReplaceString(range, CabinetColumn.modelColumn, bomDTO.F_Model);
            //厂家
            BOMReplaceString(range, CabinetColumn.manufacturerColumn, bomDTO.F_Manufacturer);
            //单位
            BOMReplaceString(range, CabinetColumn.unitColumn, bomDTO.F_Unit);
            //备注
            BOMReplaceString(range, CabinetColumn.remarkColumn, bomDTO.F_Remark);
            //类
            BOMReplaceString(range, CabinetColumn.typeColumn, bomDTO.F_Type);
        }
        /// <summary>
        /// 添加BOM时，修改每一列，如果列不大于0的话直接不进行修改，一般情况下不用修改
        /// 有些模版的名称字段可能需要修改格式等
        /// </summary>
        /// <param name="range"></param>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public void BOMReplaceString(Range range, int column, string value)
        {
            //如果大于0
            if (column > 0)
            {
                // Cells[1, column] is relative to range, so the value goes into the given row at
                // that column.
                range.Cells[1, column].Value = value;
            }
        }
        /// <summary>
        /// 删除低压柜
        /// </summary>
        /// <param name="cabinet"></param>
        /// <param name="folder"></param>
        /// <param name="sheet"></param>
        /// <param name="range"></param>
        public void DeleteCabinet(Cabinet cabinet, Folder folder, Excel.Worksheet sheet, Excel.Range range)
        {
            //如果该Sheet有图片对象，查看图片是否属于该低压柜，属于的话，删除
            if (sheet.Shapes.Count > 0)
            {
                // The loop runs from the last index down to the first, because deleting a shape
                // shifts the indexes of the shapes after it.
                for (int i = sheet.Shapes.Count; i >= 1; i--)
                {
                    // A shape belongs to the cabinet when its top-left cell falls on a row from
                    // Table_Start to Table_End, inclusive.
                    Microsoft.Office.Interop.Excel.Shape shape = sheet.Shapes.Item(i);

                    // A failure on one shape is logged and the loop moves on to the remaining
                    // shapes.
                    try
                    {
                        if (shape.TopLeftCell.Row >= cabinet.Table_Start && shape.TopLeftCell.Row <= cabinet.Table_End)
                        {
                            shape.Delete();
                        }

                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                }
            }
            // The last column is the used range's start column plus its width minus 1. For
            // example, a used range starting at column 2 and 10 columns wide ends at column 11.
            Excel.Range range2 = sheet.Range[sheet.Cells[cabinet.Table_Start, 1], sheet.Cells[cabinet.Table_End, sheet.UsedRange.Columns.Count + sheet.UsedRange.Column - 1]];
            // Whole rows are deleted, so everything below the cabinet's table moves up.
            range2.EntireRow.Delete();
            // For the folder's only cabinet, the summary row is emptied rather than deleted, so
            // the folder keeps its row.
            if (folder.Cabinets.Count == 1)
            {
                sheet.Cells[range.Row, FolderColumn.nameColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.name2Column].Formula = "";
                sheet.Cells[range.Row, FolderColumn.modelColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.unitColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.numColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.priceColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.price2Column].Formula = "";
                sheet.Cells[range.Row, FolderColumn.remarkColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.sizeColumn].Formula = "";
                sheet.Cells[range.Row, FolderColumn.priceColumn + 1].Formula = "";
                // Columns 11 and 12 are cleared by fixed number, separately from the FolderColumn
                // positions.
                sheet.Cells[range.Row, 11].Formula = "";
                sheet.Cells[range.Row, 12].Formula = "";
            }
            else
            {
                // With other cabinets left, the cabinet's summary row is removed entirely.
                range.Delete();
                if (folder.Data_End - folder.Data_Start < 20)
                {
                    // 数据行少于20行时，复制末行并在原位置插入一行，保证以后可以继续添加
                    sheet.Rows[folder.Data_End].Copy();
                    // Because the copy is still on the clipboard, Insert pastes a duplicate of the
                    // last data row at that position.
                    sheet.Rows[folder.Data_End].Insert(XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                }
            }
            // The Folder object is updated only after the sheet has been edited.
            folder.DeleteCabinet(cabinet);
        }
    }
}
