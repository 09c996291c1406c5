/*
 * Adds a named cabinet to the project worksheet. It creates a summary row in the folder's data
 * area, then inserts the cabinet's table after the previous cabinet, taken either from the third
 * sheet of the template workbook or from another cabinet's rows in a source sheet. It registers
 * the new Cabinet in the Folder's list and repoints the copied formulas at this workbook and the
 * new row positions. It then links the summary row to the cabinet's totals, handles hyperlinks and
 * hidden state, applies the default fee formula, and passes the cabinet's formulas through the
 * mapping update. Any exception is logged and swallowed, so a failure partway leaves the edits
 * made up to that point on the sheet.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using AdjustPriceControl;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ExcelAddIn4Scm.Components;


namespace ExcelAddIn4Scm
{
    // 获取功能区的程序
    public partial class RibbonScm 
    {
        #region 生成名柜
        /// <summary>
        /// 生成名柜
        /// </summary>
        public void AddCabinet(
            ProjectTreeDTO cabinetDTO, 
            Worksheet sheet, 
            Workbook template, 
            string F_FeeType, 
            string F_FeeFormula, 
            bool includeBom,
            bool isCopyPaste,
            Worksheet worksheetSource,
            Range rangeSource,
            Cabinet cabinetSource,
            bool IsCut)
        {
            // Every exception ends up in the outer catch, where it is only logged; the caller gets
            // no failure signal.
            try
            {
                // Pumps the Windows message queue once, so the UI can repaint before the long
                // series of COM calls that follows.
                System.Windows.Forms.Application.DoEvents();

                // Nothing happens when the sheet carries no SCM id. The id also keys the Folder
                // looked up below.
                string scmId = CommonClass.GetSCMID(sheet);
                if (!string.IsNullOrEmpty(scmId))
                {
                    // The SCM data is read from the workbook that owns the sheet, because a
                    // Worksheet's Parent is its Workbook.
                    SCMData scmData = SCMData.GetSCMDATA(sheet.Parent);

                    Folder folder = scmData.Folders[scmId];        // 当前项目
                    int orderId = 0;      
                    Range targetRange = null;
                    bool isEmptyFolder = false;
                    // AddDataRow hands back the new summary row through targetRange, along with
                    // orderId and isEmptyFolder. The next lines dereference targetRange, so it
                    // must be non-null when this call returns.
                    AddDataRow(sheet, ref targetRange, ref orderId, folder.Data_Start, folder.Data_End, cabinetDTO.F_OrderID, folder.Cabinets.Count, ref isEmptyFolder);

                    // Column 8 becomes quantity times unit price. For example, F=2 and G=150 give
                    // H=300.
                    targetRange.Cells[1, 8].Formula = "=F" + targetRange.Row + "*G" + targetRange.Row;
                    // Column 11 is the margin H−J. With H=300 and J=200, K is 100.
                    targetRange.Cells[1, 11].Formula = "=H" + targetRange.Row + "-J" + targetRange.Row;
                    // Column 12 is the margin ratio K/H, guarded so that H=0 yields 0 instead of a
                    // #DIV/0! error. With the numbers above, L is about 0.333.
                    targetRange.Cells[1, 12].Formula = "=IF(H" + targetRange.Row + "=0,0,K" + targetRange.Row + "/H" + targetRange.Row + ")";

                    // 找到需要插入所有表格的位置
                    int iInsertAllTableRow = folder.Table_End + 1;
                    // A cabinet that is not first goes right after the table of the cabinet before
                    // it. For F_OrderID 3, index 1 (the second cabinet) is used, and insertion
                    // starts at its Table_End+1. The list is read before the new cabinet is added,
                    // so F_OrderID−2 must be a valid index.
                    if (cabinetDTO.F_OrderID > 1 && folder.Cabinets.Count > 0)
                    {
                        iInsertAllTableRow = folder.Cabinets[cabinetDTO.F_OrderID - 2].Table_End + 1;
                    }

                    // 找到名柜表范围
                    int tableEndRow = 0;        // 表格最后一行
                    // These three values become the cabinet's Data_Start, Data_End and
                    // Reserve_End. The copy branch derives them from exactly those source fields.
                    int tableRowNum = 0;        // BOM表序号行
                    int dataFirstRow = 0;       // 第一行数据
                    int dataLastRow = 0;        // 最后一行数据

                    // Template branch. The copy-paste branch below clones an existing cabinet's
                    // rows instead.
                    if (!isCopyPaste)
                    {
                        // 复制名柜表（包含公式）
                        template.Worksheets[3].UsedRange.Copy();
                        // Inserting at a cell while the clipboard holds copied cells inserts those
                        // cells and shifts the sheet down. The Copy call must immediately precede
                        // this line.
                        sheet.Cells[iInsertAllTableRow, 1].Insert(XlInsertShiftDirection.xlShiftDown);

                        // 修改样式高宽
                        Range xphighRow = sheet.Rows[iInsertAllTableRow];
                        // The five top rows of the inserted block are given the template's row
                        // heights explicitly, one by one.
                        xphighRow.RowHeight = template.Worksheets[3].Rows[1].RowHeight;

                        Range withRow1 = sheet.Rows[iInsertAllTableRow + 1];
                        withRow1.RowHeight = template.Worksheets[3].Rows[2].RowHeight;

                        Range withRow2 = sheet.Rows[iInsertAllTableRow + 2];
                        withRow2.RowHeight = template.Worksheets[3].Rows[3].RowHeight;

                        Range withRow3 = sheet.Rows[iInsertAllTableRow + 3];
                        withRow3.RowHeight = template.Worksheets[3].Rows[4].RowHeight;

                        Range withRow4 = sheet.Rows[iInsertAllTableRow + 4];
                        withRow4.RowHeight = template.Worksheets[3].Rows[5].RowHeight;


                        // 插入名柜logo
                        Microsoft.Office.Interop.Excel.Shape sLogo = null;
                        // The second shape on the sheet is used as the logo source, and only when
                        // at least two shapes exist.
                        if (sheet.Shapes.Count >= 2)
                        {
                            sLogo = sheet.Shapes.Item(2);

                            // On Office versions before 2013 the logo is put on the clipboard. The
                            // table has already been inserted, so replacing the clipboard content
                            // here is harmless.
                            if (Globals.ThisAddIn.OfficeVersion < OfficeVersion.Office2013)
                            {
                                try
                                {
                                    sLogo.Copy();
                                }
                                catch (Exception ex1)
                                {
                                    log.Debug(ex1);
                                }                               
                            }
                            bool isCopy = false;
                            // Looks for a shape anchored in the first inserted row. If one is
                            // found on older Office, it is deleted and the logo is pasted at
                            // column A of that row. The loop stops at the first match either way.
                            foreach (Microsoft.Office.Interop.Excel.Shape t in sheet.Shapes)
                            {
                                // Shapes whose TopLeftCell cannot be read throw and are skipped
                                // silently by the empty catch.
                                try
                                {
                                    if (t.TopLeftCell.Row == iInsertAllTableRow)
                                    {
                                        try
                                        {
                                            if (Globals.ThisAddIn.OfficeVersion < OfficeVersion.Office2013)
                                            {
                                                sheet.Parent.Activate();
                                                sheet.Activate();
                                                t.Delete();
                                                sheet.Cells[iInsertAllTableRow, 1].Select();
                                                sheet.Calculate();
                                                sheet.Paste();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            log.Debug(ex);
                                        }


                                        isCopy = true;
                                        break;
                                    }
                                }
                                catch { }
                               
                            }

                            // When no shape sits in that row, the logo is pasted there without
                            // deleting anything first.
                            if (!isCopy)
                            {
                                try
                                {
                                    if (Globals.ThisAddIn.OfficeVersion < OfficeVersion.Office2013)
                                    {
                                        sheet.Parent.Activate();
                                        sheet.Activate();
                                        sheet.Cells[iInsertAllTableRow, 1].Select();
                                        sheet.Paste();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Debug(ex);
                                }
                            }
                        }

                        // The last table row is the start row plus the template's used row count,
                        // minus one. A 20-row template inserted at row 100 ends at row 119.
                        tableEndRow = iInsertAllTableRow + template.Worksheets[3].UsedRange.Rows.Count - 1;

                        // 找到 序号行 总计行 数据的开始结束行
                        Object[,] dataCabinets = template.Worksheets[3].Range[
                            template.Worksheets[3].Cells[1, 1],
                            template.Worksheets[3].Cells[template.Worksheets[3].UsedRange.Rows.Count + template.Worksheets[3].UsedRange.Row - 1, 2]].Value2;

                        // Template row i lands on sheet row iInsertAllTableRow+i−1. Inserted at
                        // row 100, a "序号" header in template row 5 gives 105, the row below the
                        // header. "小计" in column 2 of row 12 gives 110, the row above it. "总计" in
                        // row 14 gives 113, the total row itself. A label that is missing leaves
                        // its value at 0.
                        for (int i = 1; i <= dataCabinets.GetUpperBound(0); i++)
                        {
                            if (dataCabinets[i, 1] != null)
                            {
                                // A row that matches "序号" or "总计" in column 1 skips the column-2
                                // "小计" check through continue.
                                if (dataCabinets[i, 1].ToString().Trim() == "序号")
                                {
                                    tableRowNum = iInsertAllTableRow + i;
                                    continue;
                                }
                                else if (dataCabinets[i, 1].ToString().Trim() == "总计")
                                {
                                    dataLastRow = iInsertAllTableRow + i - 1;
                                    continue;
                                }
                            }

                            if (dataCabinets[i, 2] != null)
                            {
                                if (dataCabinets[i, 2].ToString().Trim() == "小计")
                                {
                                    dataFirstRow = iInsertAllTableRow + i - 2;
                                  
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        // Entire rows of the source cabinet are copied, so the offsets inside the
                        // table stay the same in the new copy.
                        worksheetSource.Rows[cabinetSource.Table_Start + ":" + cabinetSource.Table_End].Copy();

                        // 插入名柜表
                        sheet.Cells[iInsertAllTableRow, 1].Insert(XlInsertShiftDirection.xlShiftDown);

                        // 修改样式高宽
                        Range RowP = sheet.Rows[iInsertAllTableRow];
                        RowP.RowHeight = worksheetSource.Rows[cabinetSource.Table_Start].RowHeight;

                        Range withRow11 = sheet.Rows[iInsertAllTableRow + 1];
                        withRow11.RowHeight = worksheetSource.Rows[cabinetSource.Table_Start + 1].RowHeight;

                        Range withRow12 = sheet.Rows[iInsertAllTableRow + 2];
                        withRow12.RowHeight = worksheetSource.Rows[cabinetSource.Table_Start + 2].RowHeight;

                        Range withRow13 = sheet.Rows[iInsertAllTableRow + 3];
                        withRow13.RowHeight = worksheetSource.Rows[cabinetSource.Table_Start + 3].RowHeight;

                        Range withRow14 = sheet.Rows[iInsertAllTableRow + 4];
                        withRow14.RowHeight = worksheetSource.Rows[cabinetSource.Table_Start + 4].RowHeight;

                        // Positions are the source offsets moved to the new start. For example, a
                        // source with Table_Start 50 and Data_Start 55, inserted at 100, gives
                        // 105.
                        tableEndRow = iInsertAllTableRow + cabinetSource.Table_End - cabinetSource.Table_Start;
                        tableRowNum = iInsertAllTableRow + cabinetSource.Data_Start - cabinetSource.Table_Start;
                        dataFirstRow = iInsertAllTableRow + cabinetSource.Data_End - cabinetSource.Table_Start;
                        dataLastRow = iInsertAllTableRow + cabinetSource.Reserve_End - cabinetSource.Table_Start;                       
                    }

                    // 添加橱柜表 table
                    Cabinet cabinet = CommonClass.NameCabinet(folder, cabinetDTO.F_ProjectTree_ID, iInsertAllTableRow, tableEndRow, tableRowNum, dataFirstRow, dataLastRow);
                    // The cabinet is inserted at index F_OrderID−1, so list order matches sheet
                    // order. The Table_End lookup for the next cabinet relies on that order.
                    folder.InsertCabinet(cabinetDTO.F_OrderID - 1, cabinet);

                    // Number formats and the main-material formulas are set only for template
                    // tables. Copied rows already carry them from the source.
                    if (!isCopyPaste)
                    {
                        // 修改表样式
                        // 市场
                        sheet.Range[sheet.Cells[cabinet.Data_Start, (int)CabinetColumn.market_PriceColumn],
                            sheet.Cells[cabinet.Reserve_End, (int)CabinetColumn.market_PriceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                        // 合计
                        sheet.Range[sheet.Cells[cabinet.Data_Start, (int)CabinetColumn.totalPriceColumn],
                            sheet.Cells[cabinet.Reserve_End, (int)CabinetColumn.totalPriceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                        // 成本
                        sheet.Range[sheet.Cells[cabinet.Data_Start, (int)CabinetColumn.costPriceColumn],
                            sheet.Cells[cabinet.Reserve_End, (int)CabinetColumn.costPriceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                        // 小计成本
                        sheet.Range[sheet.Cells[cabinet.Data_Start, (int)CabinetColumn.totalCostPriceColumn],
                            sheet.Cells[cabinet.Reserve_End, (int)CabinetColumn.totalCostPriceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                        // 标牌
                        sheet.Range[sheet.Cells[cabinet.Data_Start, (int)CabinetColumn.marked_PriceColumn],
                            sheet.Cells[cabinet.Reserve_End, (int)CabinetColumn.marked_PriceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                        // 收费价格
                        sheet.Range[sheet.Cells[cabinet.Data_Start, (int)CabinetColumn.feePriceColumn],
                            sheet.Cells[cabinet.Reserve_End, (int)CabinetColumn.feePriceColumn]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();

                        // 填充主材至项目表
                        SetRangeFormula(cabinet, sheet, F_FeeType, F_FeeFormula);
                    }

                    #region 填充橱柜表数据至project表

                    // Searches the cabinet range's formulas for the row-number formula; Find
                    // returns null when nothing matches. Its anchor is reset to the row above
                    // Data_Start. With Data_Start 105 the formula becomes "=ROW()-ROW(A$104)",
                    // which yields 1 on the first data row.
                    Range tableStart = cabinet.TableName.RefersToRange.Find(
                        "=ROW()-ROW(",
                        Type.Missing,
                        XlFindLookIn.xlFormulas,
                        Type.Missing,
                        XlSearchOrder.xlByRows,
                        XlSearchDirection.xlNext, Type.Missing, Type.Missing, Type.Missing);

                    if (tableStart == null)
                    {
                        // No match was found, so the template's literal A$5 form is replaced
                        // directly.
                        string oldStr = "=ROW()-ROW(A$5)";
                        string newStr = "=ROW()-ROW(A$" + (cabinet.Data_Start - 1) + ")";
                        cabinet.TableName.RefersToRange.Replace(oldStr, newStr, Type.Missing, XlSearchOrder.xlByRows);
                    }
                    else
                    {
                        // The matched cell's complete formula text becomes the search string. This
                        // catches anchors left over from a source cabinet at any row.
                        string oldStr2 = tableStart.Formula.ToString();
                        string newStr2 = "=ROW()-ROW(A$" + (cabinet.Data_Start - 1) + ")";
                        cabinet.TableName.RefersToRange.Replace(oldStr2, newStr2, Type.Missing, XlSearchOrder.xlByRows);
                    }

                    // The summary price cell points at the cabinet total in the row above
                    // Reserve_End. Stripping "$" makes the reference relative, so an address like
                    // $X$112 becomes =X112.
                    Range cellHeight = sheet.Cells[targetRange.Row, (int) FolderColumn.priceColumn];
                    cellHeight.Formula = "=" + sheet.Cells[cabinet.Reserve_End - 1, (int) CabinetColumn.totalPriceColumn]
                        .Address.Replace("$", "");

                    Range cellHeight2 = sheet.Cells[targetRange.Row, (int) FolderColumn.price2Column];
                    // The cost column of the summary row points at the cabinet's Reserve_End row.
                    cellHeight2.Formula = "=" + sheet.Cells[cabinet.Reserve_End, (int) CabinetColumn.totalCostPriceColumn]
                        .Address.Replace("$", "");

                    // 修改项目表的报价数据
                    if (isCopyPaste)
                    {
                        // In copy mode, a plain value (not a formula) in the source summary row is
                        // carried into the DTO. double.TryParse assigns 0 when the text is not
                        // numeric.
                        object priceFormula = rangeSource.EntireRow.Cells[1, (int)FolderColumn.priceColumn].Formula;
                        if (priceFormula != null && !priceFormula.ToString().Trim().StartsWith("="))
                        {
                            double.TryParse(priceFormula.ToString(), out cabinetDTO.F_Price);
                        }

                        priceFormula = rangeSource.EntireRow.Cells[1, (int)FolderColumn.price2Column].Formula;
                        // F_Price2 is parsed only when it is a plain value, and a failed parse
                        // leaves it at 0. When it parses, it is divided by the source quantity:
                        // 600 with quantity 3 gives 200.
                        if (priceFormula != null && !priceFormula.ToString().Trim().StartsWith("=") && double.TryParse(priceFormula.ToString(), out cabinetDTO.F_Price2))
                        {
                            priceFormula = rangeSource.EntireRow.Cells[1, (int)FolderColumn.numColumn].Formula;
                            double fNum = 0;
                            if(double.TryParse(priceFormula.ToString(), out fNum))
                            {
                                cabinetDTO.F_Price2 = cabinetDTO.F_Price2 / fNum;
                            }
                        }
                    }

                    // Writes the DTO fields into the new summary row, with BOM columns included
                    // according to includeBom.
                    ProjectTreeExSrv.Update2WorksheetTopTable(cabinetDTO, targetRange, includeBom);

                    // 更新内部超链接地址
                    #region 更新内部超链接地址

                    string strFrom = "";
                    string strTo = "";
                    Worksheet myProjectSheet = null;

                    // Template formulas refer to the template's "项目信息" sheet as an external
                    // "[file]sheet" reference. Replacing that prefix with the local project sheet
                    // name makes them point inside this workbook.
                    if (!isCopyPaste)
                    {
                        // 拷贝模式
                        myProjectSheet = CommonClass.GetProjectSheet(sheet.Parent);
                        strFrom = "[" + Path.GetFileName(template.FullName) + "]项目信息";
                        strTo = myProjectSheet.Name;
                    }
                    else
                    {
                        // 剪切模式                    
                        myProjectSheet = CommonClass.GetProjectSheet(sheet.Parent);

                        // In copy mode, the prefix to replace names the source workbook and its
                        // project sheet instead.
                        Workbook srcWorkbook = worksheetSource.Parent;

                        Worksheet worksheetSourceProject = CommonClass.GetProjectSheet(srcWorkbook);

                        strFrom = "[" + Path.GetFileName(srcWorkbook.FullName) + "]" +
                            worksheetSourceProject.Name;

                        strTo = myProjectSheet.Name;
                    }

                    // 修改项目名柜列的目标
                    #region 修改项目名柜列的目标

                    Object[,] dataFormula =
                        cabinet.TableName.RefersToRange.Formula;

                    // Formula on a multi-cell range returns a 1-based 2D array. Only entries
                    // beginning with "=" are rewritten, so constants are left untouched.
                    for (int r = 1; r <= dataFormula.GetUpperBound(0); r++)
                    {
                        for (int c = 1; c <= dataFormula.GetUpperBound(1); c++)
                        {
                            if (dataFormula[r, c] != null
                                && dataFormula[r, c].ToString().Trim() != ""
                                && dataFormula[r, c].ToString().Trim().StartsWith("="))
                            {
                                dataFormula[r, c] = dataFormula[r, c].ToString().Replace(strFrom, strTo);
                            }
                        }
                    }

                    // The whole array is written back in one COM call rather than cell by cell.
                    cabinet.TableName.RefersToRange.Formula = dataFormula;

                    #endregion

                    // 修改隐藏行
                    #region 修改隐藏行
                    // 获取项目表的位置
                    Range selectCabinetRange = sheet.UsedRange.Cells[((folder.Data_Start + (cabinetDTO.F_OrderID - 1))
                        - sheet.UsedRange.Row + 1), 1];
                    // The summary cell is sheet row folder.Data_Start+F_OrderID−1 converted to a
                    // UsedRange-relative index: sheet row 10 is index 8 when UsedRange starts at
                    // row 3. The range name serves as the hyperlink target.
                    string getCabinetRange = CommonClass.GetRangeName(cabinet.F_ProjectTree_ID,
                        CommonClass.RangeNameType.cabinetTable);
                    // When F_isShow is 1, the summary cell links to the cabinet table and the
                    // table rows are unhidden.
                    if (cabinetDTO.F_isShow == 1)
                    {
                        // 隐藏,添加超链接
                        sheet.Hyperlinks.Add(selectCabinetRange, "", getCabinetRange);
                        cabinet.TableName.RefersToRange.EntireRow.Hidden = false;
                    }
                    else
                    {
                        // 取消隐藏，更新表格式
                        selectCabinetRange.Hyperlinks.Delete();
                        // Otherwise the link is removed, and the column-1 cell of the folder's
                        // Data_End row supplies the formatting pasted over the summary cell.
                        sheet.UsedRange.Cells[(folder.Data_End - sheet.UsedRange.Row + 1), 1].Copy();
                        selectCabinetRange.PasteSpecial(XlPasteType.xlPasteFormats);
                    }
                    #endregion

                    #endregion
                    #endregion

                    #region 根据变化修改项目部名柜的相关数据
                    // The column-F total is rewritten only when Reserve_Start−2 exceeds 30.
                    // Reserve_Start 40 puts =SUM(F7:F38) in UsedRange row 39, which is sheet row
                    // 39 when UsedRange begins at row 1.
                    if (folder.Reserve_Start - 2 > 30)
                    {
                        Range selectTotalRange = sheet.UsedRange.Cells[folder.Reserve_Start - 1, 6];
                        selectTotalRange.Formula = "=SUM(F7:F" + (folder.Reserve_Start - 2) + ")";
                    }

                    // The inserts above shifted rows, so the folder's cabinet hyperlinks are
                    // rebuilt afterwards.
                    ResetCabinetHyperlinks(sheet, folder, 0, true);

                    #endregion


                    // 插入公式
                    if (!isCopyPaste)
                    {
                        // Only template tables get the fee formula group flagged IsDefault "1".
                        // When there is no such group, or it has no formula list, this step is
                        // skipped.
                        FormulaGroup defaultFormula = ProjectFeeHelper.GetFormulaGroupList().Find(x => x.IsDefault == "1");
                        if (defaultFormula != null)
                        {
                            object[,] formulalist = UpdateFormulaTable.GetFormula(defaultFormula.Guid);

                            if (formulalist != null)
                            {
                                // IsUpdataBackground is set before the update and is not cleared
                                // in this method.
                                IsUpdataBackground = true;
                                try
                                {
                                    UpdateFormulaTable.Update(formulalist, sheet, cabinetDTO.F_isShow, cabinet, true);
                                }
                                catch (Exception ex)
                                {
                                    log.Error(null, ex);
                                    // A bad default formula is logged and reported to the user,
                                    // and the remaining steps still run.
                                    PrivUtilTools.MessageBoxShowError(this, "默认公式中有错误，请检查!");
                                }
                            }
                        }
                    }

                    // 20150407 处理映射表数据过程
                    object[,] data = cabinet.TableName.RefersToRange.Formula;
                    // The folder table's values are the lookup source for the mapping update.
                    object[,] newData = folder.TableName.RefersToRange.Value2;
                    // Arguments, by example: summary row 12 with folder Table_Start 5 gives folder
                    // row 8. Data_Start 105 with Table_Start 100 gives a header offset of 4.
                    // Reserve_End 113 gives a cabinet row count of 14.
                    ProjectTreeExSrv.Update2Worksheet(targetRange.Row - folder.Table_Start + 1, cabinet.Data_Start - cabinet.Table_Start - 1,
                        cabinet.Reserve_End - cabinet.Table_Start + 1, data, newData);

                    // Arrays are passed by reference, so element changes Update2Worksheet makes to
                    // data reach the sheet through this write.
                    cabinet.TableName.RefersToRange.Formula = data;
                }
            }
            catch (Exception ex)
            {
                // Logged only; nothing is rolled back, so rows and the cabinet registration done
                // before the failure remain.
                log.Error(ex);
            }
        }

        #endregion
    }
}
