/*
 * Builds the BOM dataset for a project template tree node when a scheme is saved, and accumulates
 * the priced total of its items. Item rows come from one of two sources. When isInCabinetRow is
 * set, they are copied from rows of scmdata that share the given F_ProjectTree_ID. Otherwise they
 * are read cell by cell from the selected rows of the active worksheet, inside the cabinet found
 * at the active cell's row. Both paths price each row with the same formula chosen by
 * MyConfigCache.MarkedFormulaType and report progress through the BackgroundWorker.
 */
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using SCM.Core.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// Builds a dataset holding one T_ProjectTemplate_Tree row and a T_ProjectTemplate_BOM
        /// table of item rows, and adds every row's computed price to totalPrice. totalPrice is
        /// only added to, never reset, so the caller must start it at the value it wants to
        /// accumulate from. Any exception is logged and passed on, so the caller saves no scheme;
        /// bomds is then left as the caller passed it, because it is only assigned after all rows
        /// are built.
        /// </summary>
        private void CreateBomds(DataTable scmdata, string F_ProjectTree_ID, BackgroundWorker _bw, ProjectTemplateTreeDTO proTreeDto, ref DataSet bomds, ref double totalPrice, string sender, bool isInCabinetRow)
        {
            try
            {
                // The dataset is built locally and handed to bomds only after every row succeeds,
                // so a failure part way leaves the caller's dataset untouched.
                DataSet ds = new DataSet();
                DataTable dt = new DataTable("T_ProjectTemplate_Tree");
                dt.Columns.Add("F_ProjectTemplateTree_ID", typeof(string));
                DataRow dr = dt.NewRow();
                // The tree table holds a single row identifying the template tree node that every
                // BOM row below points back to.
                dr["F_ProjectTemplateTree_ID"] = proTreeDto.F_ProjectTemplateTree_ID;
                dt.Rows.Add(dr);
                ds.Tables.Add(dt);
                DataTable bomdt = new DataTable("T_ProjectTemplate_BOM");
                ds.Tables.Add(bomdt);
                // The column names and types here fix the shape of the T_ProjectTemplate_BOM
                // table; values assigned later must convert to these types or the assignment
                // throws.
                bomdt.Columns.Add("F_BOM_ID", typeof(Guid));
                bomdt.Columns.Add("F_ProjectTemplateTree_ID", typeof(Guid));
                bomdt.Columns.Add("F_Parent_BOM_ID", typeof(Guid));
                bomdt.Columns.Add("F_Name", typeof(string));
                bomdt.Columns.Add("F_Model", typeof(string));
                bomdt.Columns.Add("F_Unit", typeof(string));
                bomdt.Columns.Add("F_Numbers", typeof(double));
                bomdt.Columns.Add("F_Marked_Price", typeof(double));
                bomdt.Columns.Add("F_Marked_Price_Formula", typeof(string));
                bomdt.Columns.Add("F_TotalPrice", typeof(double));
                bomdt.Columns.Add("F_TotalPrice_Formula", typeof(string));
                bomdt.Columns.Add("F_Manufacturer", typeof(string));
                bomdt.Columns.Add("F_Series", typeof(string));
                bomdt.Columns.Add("F_Discount", typeof(double));
                bomdt.Columns.Add("F_Cost_Price", typeof(double));
                bomdt.Columns.Add("F_Quotation_Factor", typeof(double));
                bomdt.Columns.Add("F_Market_Price", typeof(double));
                bomdt.Columns.Add("T_Supplier_Discount", typeof(double));
                bomdt.Columns.Add("T_Supplier", typeof(string));
                bomdt.Columns.Add("F_OrderID", typeof(Int32));
                bomdt.Columns.Add("F_Product_ID", typeof(Guid));
                bomdt.Columns.Add("T_DataType", typeof(int));
                bomdt.Columns.Add("T_DataSourcesType", typeof(int));
                bomdt.Columns.Add("T_DqShopping_GoodsId", typeof(int));
                bomdt.Columns.Add("F_OrderNO", typeof(string));
                bomdt.Columns.Add("F_IsLoopNum", typeof(int));
                // The BOM build is reported as the span from 65 to 70 percent of the background
                // work.
                _bw.ReportProgress(65);
                #region 放大版本明细
                if (isInCabinetRow)
                {
                    // Only scmdata rows whose F_ProjectTree_ID equals the given id are taken; if
                    // none match, the BOM table stays empty and totalPrice is unchanged.
                    DataRow[] drs = scmdata.Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
                    foreach (var row in drs)
                    {
                        dr = bomdt.NewRow();
                        dr["F_BOM_ID"] = Guid.NewGuid();//行明细ID
                        // new Guid throws FormatException if the tree id is not a GUID string,
                        // which sends the whole build to the catch block.
                        dr["F_ProjectTemplateTree_ID"] = new Guid(proTreeDto.F_ProjectTemplateTree_ID); //树ID
                        dr["F_Parent_BOM_ID"] = DBNull.Value;//父行明细ID
                        dr["T_DataType"] = row["T_DataType"];
                        dr["F_Name"] = row["F_Name"];//名称
                        dr["F_Model"] = row["F_Model"];//规格型号
                        dr["F_Unit"] = row["F_Unit"];//单位
                        dr["F_Numbers"] = row["F_Numbers"];
                        // An empty quantity counts as 0, so such a row adds nothing to totalPrice,
                        // while an empty discount or quote discount counts as 1 and leaves the
                        // price unscaled.
                        double numbers = 0.0;
                        if (!string.IsNullOrEmpty(row["F_Numbers"].ToString()))
                        {
                            numbers = double.Parse(row["F_Numbers"].ToString());
                        }
                        dr["F_Marked_Price"] = row["F_Marked_Price"];//目录单价
                        double markedPrice = 0.0;
                        if (!string.IsNullOrEmpty(row["F_Marked_Price"].ToString()))
                        {
                            markedPrice = double.Parse(row["F_Marked_Price"].ToString());
                        }
                        // F_TotalPrice is copied as stored in the source row; the price computed
                        // below only feeds totalPrice and is not written back.
                        dr["F_TotalPrice"] = row["F_TotalPrice"];
                        dr["F_Manufacturer"] = row["F_Manufacturer"];//厂商
                        dr["F_Series"] = row["F_Series"];//系列
                        dr["F_Discount"] = row["F_Discount"];
                        double discount = 1;
                        if (!string.IsNullOrEmpty(row["F_Discount"].ToString()))
                        {
                            discount = double.Parse(row["F_Discount"].ToString());//目录折扣
                        }
                        dr["F_Cost_Price"] = row["F_Cost_Price"];//成本单价
                        // The source column F_QuoteDiscount is stored under F_Quotation_Factor in
                        // the BOM table.
                        dr["F_Quotation_Factor"] = row["F_QuoteDiscount"];//报价折扣
                        double quoteDiscount = 1.0;
                        if (!string.IsNullOrEmpty(row["F_QuoteDiscount"].ToString()))
                        {
                            quoteDiscount = double.Parse(row["F_QuoteDiscount"].ToString());
                        }
                        dr["T_Supplier_Discount"] = row["T_Supplier_Discount"];
                        dr["T_Supplier"] = row["T_Supplier"];
                        dr["F_OrderID"] = row["F_OrderID"];
                        dr["F_Market_Price"] = row["F_Market_Price"];
                        // F_Product_ID is set only when the source has a value; otherwise the new
                        // row leaves that Guid column null.
                        if (!string.IsNullOrEmpty(row["F_Product_ID"].ToString()))
                        {
                            dr["F_Product_ID"] = row["F_Product_ID"];
                        }
                        dr["F_OrderNO"] = row["F_OrderNO"];
                        dr["F_IsLoopNum"] = 1;
                        double bomTotalPrice = 0.0;
                        // Example: marked price 100, discount 0.8, quote discount 0.9 and quantity
                        // 2 give 100 × 0.9 × 2 = 180 when the type is "2", and 100 × 0.8 × 0.9 × 2
                        // = 144 otherwise.
                        if (MyConfigCache.MarkedFormulaType == "2") //成本价x手工调整折扣x数量
                        {
                            bomTotalPrice = markedPrice * quoteDiscount * numbers;
                        }
                        else //目录价x目录折扣x手工调整折扣x数量
                        {
                            bomTotalPrice = markedPrice * discount * quoteDiscount * numbers;
                        }
                        // The running total is added to row by row, so rows added before an
                        // exception are already counted in the caller's totalPrice.
                        totalPrice += bomTotalPrice;
                        bomdt.Rows.Add(dr);
                    }
                }
                else
                {
                    var range = (Range)Globals.ThisAddIn.Application.Selection;
                    var worksheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    // The cabinet is located from the active cell's row, not from the selection.
                    // If no cabinet is found there, no rows are read, but bomds still receives a
                    // dataset with an empty BOM table.
                    var _cabinet = Cabinet.GetByRowIndex(worksheet, Globals.ThisAddIn.Application.ActiveCell.Row);
                    if (_cabinet != null)
                    {
                        // Row numbers are gathered from every area of a possibly multi-area
                        // selection without duplicates, so a row selected twice yields only one
                        // BOM row.
                        List<int> rowIndexArr = new List<int>();
                        //拿到所有选择行的行索引
                        foreach (Range areaRange in range.Areas)
                        {
                            foreach (Range row in areaRange.Rows)
                            {
                                if (!rowIndexArr.Contains(row.Row))
                                {
                                    rowIndexArr.Add(row.Row);
                                }
                            }
                        }
                        // Sorting makes the BOM follow sheet order whatever order the areas were
                        // selected in. The selection always has at least one row, so index 0
                        // exists.
                        rowIndexArr.Sort();
                        int startRowIndex = rowIndexArr[0];
                        int endRowIndex = rowIndexArr[rowIndexArr.Count - 1];
                        int orderid = 1;
                        // The loop walks the whole span from the first to the last selected row
                        // but skips rows outside the selection, such as gaps between areas.
                        for (int i = startRowIndex; i <= endRowIndex; i++)
                        {
                            if (rowIndexArr.Contains(i))
                            {
                                Range name = worksheet.Cells[i, CabinetColumn.nameColumn];
                                Range model = worksheet.Cells[i, CabinetColumn.modelColumn];
                                // A selected row whose name and model cells both show empty text
                                // is skipped and consumes no order number.
                                if (!string.IsNullOrEmpty(name.Text) || !string.IsNullOrEmpty(model.Text))
                                {
                                    dr = bomdt.NewRow();
                                    dr["F_BOM_ID"] = Guid.NewGuid();//行明细ID
                                    dr["F_ProjectTemplateTree_ID"] = new Guid(proTreeDto.F_ProjectTemplateTree_ID); //树ID
                                    dr["F_Parent_BOM_ID"] = DBNull.Value;//父行明细ID
                                    // Name and model use the cell's displayed Text, while the
                                    // other fields use the underlying Value.
                                    dr["F_Name"] = name.Text;//名称
                                    dr["F_Model"] = model.Text;//规格型号
                                    Range manufacturer = worksheet.Cells[i, CabinetColumn.manufacturerColumn];
                                    dr["F_Manufacturer"] = manufacturer.Value;//厂商
                                    Range unit = worksheet.Cells[i, CabinetColumn.unitColumn];
                                    dr["F_Unit"] = unit.Value;//单位
                                    Range markedPrice = worksheet.Cells[i, CabinetColumn.market_PriceColumn];
                                    // Empty cells get defaults before parsing. Market and marked
                                    // price become 0, discount and quote discount become 1, and
                                    // quantity becomes 1. Unlike the scmdata path, an empty
                                    // quantity here prices the item once rather than zeroing it.
                                    dr["F_Market_Price"] = markedPrice.Value == null ? 0 : markedPrice.Value;
                                    Range marked = worksheet.Cells[i, CabinetColumn.marked_PriceColumn];
                                    dr["F_Marked_Price"] = marked.Value == null ? 0 : marked.Value;//目录单价
                                    double markedPrice_ = 0.0;
                                    // The price values are parsed back from the row's string form,
                                    // so the defaults written above feed the calculation as well.
                                    if (!string.IsNullOrEmpty(dr["F_Marked_Price"].ToString()))
                                    {
                                        markedPrice_ = double.Parse(dr["F_Marked_Price"].ToString());
                                    }
                                    Range discoutRange = worksheet.Cells[i, CabinetColumn.discountColumn];
                                    dr["F_Discount"] = discoutRange.Value == null ? 1 : discoutRange.Value;
                                    double discount = 1;
                                    if (!string.IsNullOrEmpty(dr["F_Discount"].ToString()))
                                    {
                                        discount = double.Parse(dr["F_Discount"].ToString());//目录折扣
                                    }
                                    Range quoteDiscountRange = worksheet.Cells[i, CabinetColumn.quotingDiscountColumn];//报价折扣
                                    dr["F_Quotation_Factor"] = quoteDiscountRange.Value == null ? 1 : quoteDiscountRange.Value;//报价折扣
                                    double quoteDiscount = 1.0;
                                    if (!string.IsNullOrEmpty(dr["F_Quotation_Factor"].ToString()))
                                    {
                                        quoteDiscount = double.Parse(dr["F_Quotation_Factor"].ToString());
                                    }
                                    Range numbersRange = worksheet.Cells[i, CabinetColumn.numbersColumn];
                                    dr["F_Numbers"] = numbersRange.Value == null ? 1 : numbersRange.Value;
                                    double numbers = 0.0;
                                    if (!string.IsNullOrEmpty(dr["F_Numbers"].ToString()))
                                    {
                                        numbers = double.Parse(dr["F_Numbers"].ToString());
                                    }
                                    Range totalPriceRange = worksheet.Cells[i, CabinetColumn.totalPriceColumn];
                                    // Empty total and cost cells store 0; otherwise the value
                                    // comes from GetRangeValue rather than the raw cell Value.
                                    dr["F_TotalPrice"] = totalPriceRange.Value == null ? 0 : GetRangeValue(totalPriceRange);
                                    Range costRange = worksheet.Cells[i, CabinetColumn.costPriceColumn];
                                    dr["F_Cost_Price"] = costRange.Value == null ? 0 : GetRangeValue(costRange);//成本单价
                                    Range typeRange = worksheet.Cells[i, CabinetColumn.typeColumn];
                                    // An empty type cell defaults the row to DataType.Part.
                                    if (!string.IsNullOrEmpty(typeRange.Value))
                                    {
                                        dr["T_DataType"] = BomDTO.GetDataType(typeRange.Value);
                                    }
                                    else
                                    {
                                        dr["T_DataType"] = DataType.Part;
                                    }
                                    // orderid increases only for rows actually added, so order
                                    // numbers run 1, 2, 3 without gaps even when blank rows are
                                    // skipped.
                                    dr["F_OrderID"] = orderid;
                                    // F_OrderNO takes the raw value of the same discount cell, not
                                    // the defaulted F_Discount.
                                    dr["F_OrderNO"] = discoutRange.Value;//目录下浮
                                    dr["F_IsLoopNum"] = 1;
                                    double bomTotalPrice = 0.0;
                                    // The same pricing rule as the scmdata path applies. For
                                    // example, a row with marked price 50, no discount cells and
                                    // quantity 3 adds 50 × 1 × 1 × 3 = 150 under either formula.
                                    if (MyConfigCache.MarkedFormulaType == "2") //成本价x手工调整折扣x数量
                                    {
                                        bomTotalPrice = markedPrice_ * quoteDiscount * numbers;
                                    }
                                    else //目录价x目录折扣x手工调整折扣x数量
                                    {
                                        bomTotalPrice = markedPrice_ * discount * quoteDiscount * numbers;
                                    }
                                    totalPrice += bomTotalPrice;
                                    bomdt.Rows.Add(dr);
                                    orderid++;
                                }
                            }
                        }
                    }
                }
                #endregion
                // This is the only write to bomds, reached only when every row above was built
                // without error.
                bomds = ds;
                _bw.ReportProgress(70);
            }
            catch (Exception ex)
            {
                // Errors are passed on to NewNode, which then inserts and submits nothing, so the
                // save ends with "方案保存失败！" instead of a scheme with an empty BOM.
                log.Error(null, ex);
                // The bare throw rethrows the original exception with its stack trace after it is
                // logged.
                throw;
            }
        }
    }
}
