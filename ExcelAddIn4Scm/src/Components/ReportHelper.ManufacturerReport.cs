/*
 * Handles the report ribbon buttons, choosing the work by the control Id: one button builds a
 * per-manufacturer component summary workbook inline, and the other three hand off to report
 * builders elsewhere. The manufacturer path reads the project's SCM data and BOM from the active
 * workbook, multiplies component quantities by cabinet counts, and groups rows by trimmed
 * manufacturer name, merging rows that share name and model. It then opens a new workbook and
 * copies a report template into it. It fills a 2D array with manufacturer, header, item and
 * subtotal rows and writes the array in one range assignment, then copies row formats from
 * template rows 7 to 9 and deletes template rows 4 to 9 before saving. It shares the _cabinetList
 * and _manufacturerDict fields with other members of the class and resets them at the start of
 * each run.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;

using System.Reflection;
using ExcelAddIn4Scm.Adjust;
using System.Data;
using Velnera.Common;
using System.Windows.Forms;
using ExcelDna;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Components;
using NDde.Client;
using AdjustPriceControl;
using log4net;
using System.Collections.Concurrent;


using ExcelDna.Integration.CustomUI;
using System.Windows.Forms.Integration;
using System.Drawing.Drawing2D;
#endregion

namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {
        /// <summary>
        /// Each button writes a user action log entry before its work; an Id other than the four
        /// handled here does nothing except reach the menu-visibility refresh at the end.
        /// </summary>
        public void btnManufacturerReport_Click(IRibbonControl ribbonControl)
        {
            if (ribbonControl.Id == "SummaryBomByManufacturer")//厂家汇总表
            {
                UserActionLog.InsertUserActionLog("厂家汇总表",
                            1);
                // These are declared outside the try so the finally block can still reach the
                // template workbook; wb stays null if a failure comes before the template is
                // opened.
                Workbook wb = null;
                Workbook targetWorkbook = null;
                Worksheet newTargetWorksheet = null;
                try
                {
                    Workbook curWorbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                    string fileName = curWorbook.FullName;
                    // The data set is fetched first; if it comes back null the whole report is
                    // skipped without a message, though the finally block still runs.
                    DataSet scmDataSet = RibbonScm.mInstance.GetSCMDATA_Sync(); //取值
                    ProjectExSrv.GetAdditionInfo(curWorbook); //合并

                    // Maps cabinet tree IDs to their nodes using only the second level of the
                    // tree, the children of each folder; a duplicated ID keeps the first node
                    // found. The map is used below to scale component quantities by cabinet count.
                    List<ProjectTreeDTO> treeNodeDtoList = ProjectTreeExSrv.GetFolderAndCabinetDTO(curWorbook);
                    Dictionary<string, ProjectTreeDTO> cabinetDic = new Dictionary<string, ProjectTreeDTO>();
                    foreach (ProjectTreeDTO folderDto in treeNodeDtoList)
                    {
                        foreach (ProjectTreeDTO cabinetDto in folderDto.subTreeNodeList)
                        {
                            if (!cabinetDic.ContainsKey(cabinetDto.F_ProjectTree_ID))
                            {
                                cabinetDic.Add(cabinetDto.F_ProjectTree_ID, cabinetDto);
                            }
                        }
                    }

                    if (scmDataSet != null)
                    {
                        // Only the first row of T_ProjectInfo is read, for the factory names and
                        // the save file name; an empty table throws and lands in the catch block.
                        ProjectInfoDTO projectInfoDto = new ProjectInfoDTO(scmDataSet.Tables["T_ProjectInfo"].Rows[0]);
                        DataTable bomTable = DataSetHelper.InitT_BOM(); //获取元件
                        CommonClass.GetT_BOM(SCMData.GetSCMDATA(curWorbook),
                                            bomTable);
                        // _cabinetList is a shared field filled by GetFolderAndCabinetDB, so it is
                        // cleared first to keep cabinets from an earlier run out of the emptiness
                        // check below.
                        _cabinetList.Clear();
                        GetFolderAndCabinetDB(curWorbook, bomTable);

                        // Both checks return from inside the try, so the status bar reset and
                        // template close in finally still run.
                        if (_cabinetList.Count < 1)
                        {
                            PrivUtilTools.MessageBoxShowWarning(
                                RibbonScm.mInstance,
                                "还未添加任何箱柜,无法生成报表！");
                            return;
                        }
                        if (bomTable.Rows.Count < 1)
                        {
                            PrivUtilTools.MessageBoxShowWarning(
                                RibbonScm.mInstance,
                                "还未添加任何元件,无法生成报表！");
                            return;
                        }



                        // These fields are replaced with empty instances on every run; this path
                        // fills only _manufacturerDict.
                        _manufacturerDict =
                            new Dictionary<string, List<BomDTO>>();
                        _supplierDict = new Dictionary<string, List<BomDTO>>();
                        _busList = new List<BomDTO>();
                        _accessoriesProduct = new List<BomDTO>();
                        _cabinetDict =
                            new Dictionary<string, List<BomDTO>>();
                        int n = 0;
                        // Rows are sorted by manufacturer, name and model, so each manufacturer's
                        // items go into its list, and so into the report, in that order.
                        DataRow[] bomRows = bomTable.Select(
                            "1=1",
                            " F_Manufacturer,F_Name,F_Model");
                        foreach (DataRow bomRow in bomRows)
                        {
                            BomDTO itemBomDto = null;
                            n += 1;
                            // Progress for this phase runs from 0 to 20 with integer division,
                            // e.g. row 7 of 50 gives 7*20/50 = 2.
                            ConfigCache._ExcelHelper.SetStatusProgress(n*20/bomTable.Rows.Count);
                            BomDTO bomDto = new BomDTO(bomRow);
                            // A missing or DBNull quote discount defaults to 1, so it has no
                            // effect on the later market/(marked*quote) discount formula.
                            bomDto.F_QuoteDiscount = bomRow["F_QuoteDiscount"] == null || Convert.IsDBNull(bomRow["F_QuoteDiscount"]) ? 1 : Convert.ToDouble(bomRow["F_QuoteDiscount"].ToString());
                            // Quantities are scaled by the count of the owning cabinet: a
                            // component with quantity 2 in a cabinet whose F_Number is 3 counts as
                            // 6. Components whose tree ID is not a cabinet keep their own
                            // quantity.
                            if (cabinetDic.ContainsKey(bomDto.F_ProjectTree_ID))
                            {
                                bomDto.F_Numbers = Convert.ToDouble(cabinetDic[bomDto.F_ProjectTree_ID].F_Number) * bomDto.F_Numbers;
                            }
                            // Grouping uses the trimmed manufacturer name, so names that differ
                            // only by surrounding spaces share a group, and a blank or all-space
                            // name falls into the empty key that is written last as the
                            // unknown-manufacturer group.
                            if (_manufacturerDict.ContainsKey(
                                bomDto.F_Manufacturer.Trim()))
                            {
                                List<BomDTO> manufacturerList =
                                    _manufacturerDict[
                                        bomDto.F_Manufacturer.Trim()];
                                // Within one manufacturer, rows with the same name and model are
                                // merged into the first one seen; that first DTO is changed in
                                // place and carries the summed values.
                                itemBomDto =
                                    manufacturerList.Find(
                                        delegate(BomDTO bomDTO)
                                        {
                                            return bomDTO.F_Name ==
                                                   bomDto.F_Name &&
                                                   bomDTO.F_Model ==
                                                   bomDto.F_Model;
                                        });
                                if (itemBomDto != null)
                                {
                                    //累加数量
                                    itemBomDto.F_Numbers +=
                                        bomDto.F_Numbers;
                                    // Only model-less items carry their own totals, so only they
                                    // add total and cost price; items with a model get their
                                    // totals recomputed later from unit price times the merged
                                    // quantity. A different marked price among merged model-less
                                    // rows sets compareTag on the kept item.
                                    if (string.IsNullOrEmpty(bomDto.F_Model))
                                    {
                                        //总市场价        
                                        itemBomDto.F_TotalPrice +=
                                            bomDto.F_TotalPrice;
                                        itemBomDto.CostPrice +=
                                            bomDto.CostPrice;
                                        if (bomDto.F_Marked_Price !=
                                            itemBomDto.F_Marked_Price)
                                        {
                                            //有不一样的标记价格
                                            itemBomDto.compareTag = true;
                                        }
                                    }
                                    // When merged rows carry different remarks, the remark becomes
                                    // a slash instead of keeping either text.
                                    if (!bomDto.F_Remark.Equals(
                                                    itemBomDto.F_Remark))
                                    {
                                        itemBomDto.F_Remark = "/";
                                    }
                                }
                                else
                                {
                                    _manufacturerDict[
                                        bomDto.F_Manufacturer.Trim()].Add(
                                            bomDto);
                                }
                            }
                            else
                            {
                                List<BomDTO> manufacturerList =
                                    new List<BomDTO>();
                                manufacturerList.Add(bomDto);
                                _manufacturerDict.Add(
                                    bomDto.F_Manufacturer.Trim(),
                                    manufacturerList);
                            }
                        }

                        // Adding a workbook makes it the active one, so the sheet loop and the
                        // ActiveSheet reads below work on the new report workbook, not the project
                        // workbook.
                        targetWorkbook = Globals.ThisAddIn.Application.Workbooks.Add(Type.Missing); //创建一个报表
                        // Every sheet but the active one is deleted, leaving a single anchor sheet
                        // after which the template sheets are copied.
                        foreach (Worksheet tmp in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                        {
                            if (tmp != Globals.ThisAddIn.Application.ActiveSheet)
                            {
                                tmp.Delete(); //排除当前工作表

                            }
                        }


                        newTargetWorksheet = Globals.ThisAddIn.Application.ActiveSheet; //当前工作表
                        if (newTargetWorksheet.UsedRange.get_Value(Type.Missing) == null)
                        {
                            newTargetWorksheet.Cells[1, 1] = ""; //判断为空，则清空单元格数据
                        }
                        wb = OpenManufacturerReportTemplate(); //打开“厂家汇总表”模板
                        // Each template sheet is copied directly after the anchor; walking from
                        // the last sheet to the first puts the copies in the template's order. The
                        // anchor is then deleted, so the template's first sheet becomes sheet 1.
                        for (int k = wb.Worksheets.Count; k > 0; k--) //拷贝模板到新建表
                        {
                            Microsoft.Office.Interop.Excel.Worksheet myTempWorksheet = wb.Worksheets[k] as Microsoft.Office.Interop.Excel.Worksheet;
                            myTempWorksheet.Copy(Type.Missing, newTargetWorksheet);
                        }


                        newTargetWorksheet.Delete();

                        // From here on the report is written into the first template sheet, whose
                        // rows 7, 8 and 9 serve as format sources and whose rows from 10 on form
                        // the formatted body.
                        newTargetWorksheet = targetWorkbook.Worksheets[1] as Worksheet; //当前工作表

                        newTargetWorksheet.Name = "元件汇总表"; //重命名
                        newTargetWorksheet.Cells[1, 1].Value = projectInfoDto.F_Factory_Name; //工厂名称
                        newTargetWorksheet.Cells[2, 1].Value = projectInfoDto.F_Factory_EnglishName;  //工厂英文名称
                        List<int> manufacturerRowIndex = new List<int>(); //索引集合
                        List<int> headerRowIndex = new List<int>();
                        List<int> totalRowIndex = new List<int>();
                        List<KeyValuePair<string, List<BomDTO>>> tmpManufacturerList =
                            _manufacturerDict.ToList();
                        // allCount is the exact number of array rows: each group needs its items
                        // plus a manufacturer row, a header row and a subtotal row. Two
                        // manufacturers with 4 and 2 items give (4+3)+(2+3) = 12. The empty-key
                        // group is counted too, which is what lets the unknown-manufacturer block
                        // below detect it.
                        int allCount = 0;
                        foreach (KeyValuePair<string, List<BomDTO>> tmpValue in tmpManufacturerList)
                        {
                            allCount += tmpValue.Value.Count; //bomdto所有数据即value集合
                            allCount += 3; //循环变动，导出关键字(“厂家”) ，二级抬头，小计
                        }
                        // For larger reports, the 100-row block at rows 10 to 109 is copied
                        // further down, once for each 100 rows from 200 up to allCount. With
                        // allCount 350 the loop runs for i = 200 and 300 and pastes at rows 210
                        // and 310; at 200 rows or fewer nothing is copied.
                        for (int i = 200; allCount > i; i += 100)
                        {
                            newTargetWorksheet.get_Range(newTargetWorksheet.Cells[10, 1], newTargetWorksheet.Cells[109, newTargetWorksheet.UsedRange.Columns.Count]).Select();
                            newTargetWorksheet.get_Range(newTargetWorksheet.Cells[10, 1], newTargetWorksheet.Cells[109, newTargetWorksheet.UsedRange.Columns.Count]).Copy();
                            newTargetWorksheet.Rows[i + 10].Select();
                            newTargetWorksheet.Paste(Type.Missing, Type.Missing); //将模板的10-109行粘贴到第i+10行
                        }

                        //分析所有数据

                        int headerLeg = 13; //报表列数
                        // These 13 labels fill the header row of every group, and their positions
                        // fix the column layout that the item and subtotal rows below follow.
                        object[] headers = new object[13];
                        headers[0] = "序号";
                        headers[1] = "名称";
                        headers[2] = "型号";
                        headers[3] = "单位";
                        headers[4] = "数量";
                        headers[5] = "单价(元)";
                        headers[6] = "总价(元)";
                        headers[7] = "备注";
                        headers[8] = "成本单价";
                        headers[9] = "成本总价";
                        headers[10] = "折扣系数";
                        headers[11] = "表价(元)";
                        headers[12] = "报出系数";

                        //创建汇总数组
                        object[,] bomArray = new object[allCount, headerLeg];



                        // l is the next free array row; array row l lands on sheet row 10 + l,
                        // which is why the row index lists record l + 10.
                        int l = 0;
                        int n1 = 0;
                        foreach (
                            KeyValuePair<string, List<BomDTO>> tmpValue in
                                tmpManufacturerList)
                        {
                            n1 += 1;
                            ConfigCache._ExcelHelper.SetStatusProgress(n1*20/tmpManufacturerList.Count);
                            // The empty-key group is skipped here so that it can be written after
                            // every named manufacturer.
                            if (tmpValue.Key == "")
                            {
                                continue;
                            }
                            // For the first group, the manufacturer name goes to sheet row 10, the
                            // header labels to row 11 and the items from row 12 on; these row
                            // numbers are used before rows 4 to 9 are deleted.
                            manufacturerRowIndex.Add(l + 10);
                            //二级关键字
                            bomArray[l, 0] = tmpValue.Key;
                            l += 1;
                            headerRowIndex.Add(l + 10);
                            for (int m = 0; m < headerLeg; m++)
                            {
                                bomArray[l, m] = headers[m];
                            }
                            l += 1;
                            int k = 1;
                            double totalPrice = 0;
                            double totalAmount = 0; //总数
                            double totalCostPrice = 0; //新增成本总价
                            double totalPrice2 = 0; //总价
                            foreach (BomDTO item in tmpValue.Value)
                            {
                                int m = 0;
                                bomArray[l, m++] = k++;
                                bomArray[l, m++] = item.F_Name; //名称
                                bomArray[l, m++] = item.F_Model; //型号
                                bomArray[l, m++] = item.F_Unit; //单位
                                bomArray[l, m++] = item.F_Numbers; //数量
                                // With a model, the total is market price times the merged
                                // quantity, e.g. 2.5 × 6 = 15; without one, the unit price shows a
                                // slash and the summed F_TotalPrice becomes the total.
                                if (!string.IsNullOrEmpty(item.F_Model))
                                {
                                    bomArray[l, m++] = item.F_Market_Price;//单价
                                    bomArray[l, m++] = item.F_Market_Price*
                                                           item.F_Numbers;//总价
                                    totalPrice += item.F_Market_Price* //价格总和
                                                   item.F_Numbers;
                                }
                                else //无型号，单价为/，总价为市场总价，在pdmBom写入时的总价
                                {
                                    bomArray[l, m++] = "/";
                                    bomArray[l, m++] = item.F_TotalPrice;
                                    totalPrice += item.F_TotalPrice;

                                }
                                totalAmount += item.F_Numbers;

                                bomArray[l, m++] = item.F_Remark;

                                // The pricing mode decides which ratio is derived from the market
                                // and marked prices. In mode "2" the quote factor is
                                // market/marked, so 80/100 gives 0.8; otherwise the discount is
                                // market/(marked × quote), so 80/(100 × 1) gives 0.8. When either
                                // price is 0, neither ratio is recalculated, which avoids a
                                // division by zero and keeps the DTO's existing value.
                                if (MyConfigCache.MarkedFormulaType == "2")
                                {
                                    if (item.F_Market_Price != 0 && item.F_Marked_Price != 0)
                                    {
                                        item.F_QuoteDiscount = item.F_Market_Price/ item.F_Marked_Price;
                                    }
                                }
                                else
                                {
                                    if (item.F_Market_Price != 0 && item.F_Marked_Price != 0)
                                    {
                                        item.F_Discount = item.F_Market_Price / (item.F_Marked_Price * item.F_QuoteDiscount);
                                    }
                                }



                                // For items with a model, the cost unit price is the marked price
                                // times the discount, 100 × 0.8 = 80 in the example, and the cost
                                // total is that times the quantity. In mode "2" this uses whatever
                                // F_Discount the DTO already held.
                                if (!string.IsNullOrEmpty(item.F_Model))
                                {
                                    ////成本单价  项目计算得到的成本单价

                                    item.F_Cost_Price = item.F_Marked_Price * item.F_Discount;
                                    bomArray[l, m++] = item.F_Cost_Price;
                                    totalCostPrice += item.F_Cost_Price;
                                    ////成本总价
                                    bomArray[l, m++] = item.F_Cost_Price * item.F_Numbers;
                                    totalPrice2 += item.F_Cost_Price * item.F_Numbers;
                                    //折扣系数
                                    bomArray[l, m++] = item.F_Discount;
                                    bomArray[l, m++] = item.F_Marked_Price;
                                    bomArray[l, m++] = item.F_QuoteDiscount;
                                }
                                else
                                {
                                    ////成本单价 导入文件的成本单价 
                                    bomArray[l, m++] = "/";
                                    // Model-less items show slashes for the cost unit price and
                                    // both factors, and their CostPrice, summed during merging,
                                    // goes into the cost total column and the group's cost sum.
                                    bomArray[l, m++] = item.CostPrice;
                                    totalPrice2 += item.CostPrice;
                                    //折扣系数
                                    bomArray[l, m++] = "/";
                                    bomArray[l, m++] = item.F_Marked_Price;
                                    bomArray[l, m++] = "/";
                                }
                                l += 1;
                            }
                            // The subtotal row fills only the name, quantity, total and cost-total
                            // columns (indices 1, 4, 6 and 9); its other cells stay null and are
                            // written as empty.
                            totalRowIndex.Add(l + 10);
                            bomArray[l, 1] = "小计";
                            bomArray[l, 4] = totalAmount;
                            bomArray[l, 6] = totalPrice;
                            bomArray[l, 9] = totalPrice2;
                            l += 1;
                        }
                        //最后填充“厂家不详”数据
                        if(l < allCount)
                        {
                            // This block runs only when an empty-key group exists, because each
                            // named group has already used exactly its counted rows; the Find
                            // below therefore always finds that group when the block runs.
                            manufacturerRowIndex.Add(l + 10);
                            bomArray[l, 0] = "厂家不详";
                            l += 1;
                            headerRowIndex.Add(l + 10);
                            for (int m = 0; m < headerLeg; m++)
                            {
                                bomArray[l, m] = headers[m];
                            }
                            l += 1;
                            int k = 1;
                            double totalPrice = 0;
                            double totalAmount = 0; //总数
                            double totalCostPrice = 0; //新增成本总价
                            double totalPrice2 = 0; //总价
                            KeyValuePair<string, List<BomDTO>> tmpValue = tmpManufacturerList.Find(delegate(KeyValuePair<string, List<BomDTO>> x)
                            {
                                return x.Key == "";
                            });
                            foreach (BomDTO item in tmpValue.Value)
                            {
                                int m = 0;
                                bomArray[l, m++] = k++;
                                bomArray[l, m++] = item.F_Name; //名称
                                bomArray[l, m++] = item.F_Model; //型号
                                bomArray[l, m++] = item.F_Unit; //单位
                                bomArray[l, m++] = item.F_Numbers; //数量
                                // Unlike in the named-manufacturer loop, the price ratios are
                                // derived before the market price columns are written; the written
                                // values are the same, since those columns don't read the ratios.
                                if (MyConfigCache.MarkedFormulaType == "2")
                                {
                                    if (item.F_Market_Price != 0 && item.F_Marked_Price != 0)
                                    {
                                        item.F_QuoteDiscount = item.F_Market_Price / item.F_Marked_Price;
                                    }
                                }
                                else
                                {
                                    if (item.F_Market_Price != 0 && item.F_Marked_Price != 0)
                                    {
                                        item.F_Discount = item.F_Market_Price / (item.F_Marked_Price * item.F_QuoteDiscount);
                                    }
                                }
                                if (!string.IsNullOrEmpty(item.F_Model))
                                {
                                    bomArray[l, m++] = item.F_Market_Price;//单价
                                    bomArray[l, m++] = item.F_Market_Price *
                                                           item.F_Numbers;//总价
                                    totalPrice += item.F_Market_Price * //价格总和
                                                   item.F_Numbers;
                                }
                                else //无型号，单价为/，总价为市场总价，在pdmBom写入时的总价
                                {
                                    bomArray[l, m++] = "/";
                                    bomArray[l, m++] = item.F_TotalPrice;
                                    totalPrice += item.F_TotalPrice;

                                }
                                totalAmount += item.F_Numbers;

                                bomArray[l, m++] = item.F_Remark;
                                if (!string.IsNullOrEmpty(item.F_Model))
                                {
                                    ////成本单价  项目计算得到的成本单价
                                    
                                    item.F_Cost_Price = item.F_Marked_Price * item.F_Discount;
                                    bomArray[l, m++] = item.F_Cost_Price;
                                    totalCostPrice += item.F_Cost_Price;
                                    ////成本总价
                                    bomArray[l, m++] = item.F_Cost_Price*item.F_Numbers;
                                    totalPrice2 += item.F_Cost_Price * item.F_Numbers;
                                    //折扣系数
                                    bomArray[l, m++] = item.F_Discount;
                                    bomArray[l, m++] = item.F_Marked_Price;
                                    bomArray[l, m++] = item.F_QuoteDiscount;
                                }
                                else
                                {
                                    ////成本单价 导入文件的成本单价 
                                    bomArray[l, m++] = "/";
                                    bomArray[l, m++] = item.CostPrice;
                                    totalPrice2 += item.CostPrice;
                                    //折扣系数
                                    bomArray[l, m++] = "/";
                                    bomArray[l, m++] = item.F_Marked_Price;
                                    bomArray[l, m++] = "/";
                                }
                                l += 1;
                            }
                            totalRowIndex.Add(l + 10);
                            bomArray[l, 1] = "小计";
                            bomArray[l, 4] = totalAmount;
                            bomArray[l, 6] = totalPrice;
                            bomArray[l, 9] = totalPrice2;
                            l += 1;
                        }

                        //批量插入
                        newTargetWorksheet.get_Range(newTargetWorksheet.Cells[10, 1], newTargetWorksheet.Cells[10 + l - 1, 13]).Value2 = bomArray;

                        // The array went to rows 10 through 10 + l - 1, e.g. rows 10 to 21 for l =
                        // 12. Any rows the used range holds past that, including copied template
                        // blocks the data didn't reach, are deleted from row 22 down.
                        if (newTargetWorksheet.UsedRange.Rows.Count > 10 + l - 1)
                        {
                            newTargetWorksheet.get_Range(newTargetWorksheet.Cells[10 + l, 1], newTargetWorksheet.Cells[newTargetWorksheet.UsedRange.Rows.Count, newTargetWorksheet.UsedRange.Columns.Count]).EntireRow.Delete(); //删除剩余空行
                        }

                        newTargetWorksheet.Cells[10 + l, 1].Value = "";

                        // Copy mode is cleared before each format pass. Manufacturer rows take the
                        // formats of template row 8, header rows those of row 9 and subtotal rows
                        // those of row 7; only formats are pasted, so the written values stay.
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        foreach (int index in manufacturerRowIndex) //关键字行复制
                        {
                            newTargetWorksheet.Rows[8].Select();
                            Globals.ThisAddIn.Application.Selection.Copy();
                            newTargetWorksheet.Rows[index].Select();
                            Globals.ThisAddIn.Application.Selection.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        foreach (int index in headerRowIndex)
                        {
                            newTargetWorksheet.Rows[9].Select();
                            Globals.ThisAddIn.Application.Selection.Copy();
                            newTargetWorksheet.Rows[index].Select();
                            Globals.ThisAddIn.Application.Selection.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }
                        Globals.ThisAddIn.Application.CutCopyMode = 0;
                        foreach (int index in totalRowIndex)
                        {
                            newTargetWorksheet.Rows[7].Select();
                            Globals.ThisAddIn.Application.Selection.Copy();
                            newTargetWorksheet.Rows[index].Select();
                            Globals.ThisAddIn.Application.Selection.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                        }

                        // The format source rows are removed only after all the pastes, since the
                        // recorded indices assume the original layout; deleting rows 4 to 9 moves
                        // the body up six rows, so sheet row 10 becomes row 4.
                        newTargetWorksheet.get_Range(newTargetWorksheet.Cells[4, 1], newTargetWorksheet.Cells[9, newTargetWorksheet.UsedRange.Columns.Count]).EntireRow.Delete();//删除模板第4-9行的格式行

                        // A1 is selected before and after the first sheet is activated, so the
                        // report is saved with its first sheet active and A1 selected.
                        newTargetWorksheet.Cells[1, 1].Select();
                        targetWorkbook.Worksheets[1].Select(Type.Missing);
                        newTargetWorksheet.Cells[1, 1].Select();

                        // The report is saved under a name that reNameExcel builds from the
                        // project workbook's full path and project info, with the
                        // manufacturer-summary suffix.
                        targetWorkbook.SaveAs(
                            reNameExcel(fileName, projectInfoDto, false,
                                0, "(厂家汇总表)"), Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, XlSaveAsAccessMode.xlNoChange,
                            Type.Missing, Type.Missing, Type.Missing,
                            Type.Missing, Type.Missing);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    // The error text is compared exactly with a localized DateTime parse message;
                    // only that case adds a hint to set the system date format to yyyy/MM/dd, and
                    // any other error shows its own message. All errors are logged first.
                    if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                    {
                        string tishi = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                        PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, tishi);
                    }
                    else
                    {
                        PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
                    }
                }
                finally
                {
                    //解决内存异常的问题
                    RibbonScm.CloseTemplate(wb);
                    // This runs on every exit from the try, including the early returns, so the
                    // status bar text set by the progress updates is always reset.
                    RibbonScm.mInstance.SetExcelStatusBarText();
                }
            }
            else if (ribbonControl.Id == "SummaryBomByName") //元器件汇总表
            {
                UserActionLog.InsertUserActionLog("元器件汇总表",1);
                // The form is created only to run its summary method and is disposed by the using
                // block once that returns; it works on the workbook that is active at the click.
                using (frmAdjustBomProjectClass frm = new frmAdjustBomProjectClass())
                {
                    frm._projectWorkbook=Globals.ThisAddIn.Application.ActiveWorkbook;
                    frm.CreateBomSummaryMethod(true, true, null, null);
                }
            }
            else if (ribbonControl.Id == "SummaryBomByNumber") //元件分布汇总表
            {
                UserActionLog.InsertUserActionLog("元件分布汇总表", 1);
                // This branch and the configuration list branch hand the whole report off to other
                // builders, writing only the action log here.
                frmAdjustBomByDistr.CreateBomDistribution(true);
            }
            else if (ribbonControl.Id == "CabinetConfigList") //配置清单
            {
                UserActionLog.InsertUserActionLog("配置清单", 1);
                CreateCabinetConfigList();
            }
            // This runs after every branch, including an unrecognised control Id and a
            // manufacturer report that returned early or failed.
            CommonClass.SetMenuVisible();
        }
    }
}
