/*
 * Three ribbon button handlers for the worksheet named 元件汇总分布表 in the active workbook. The hide
 * and cancel handlers find that sheet by name and return quietly if it is missing. They then work
 * on the column block that starts at column 7 and is sized by frmAdjustBomByDistr.arrCabinetId, so
 * that static data must be filled before either runs. The hide handler hides the block and
 * re-shows cabinet columns that have values in the selected rows. The cancel handler unhides the
 * block, and both record the result in IsHideNoCabinet.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Adjust;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void commandBarbtnHideNoCabinet_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {

                Worksheet wsTotalDistr = null;
                foreach (Worksheet item in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    if (item.Name == "元件汇总分布表")
                    {
                        wsTotalDistr = item;
                        break;
                    }
                }
                if (wsTotalDistr == null)
                {
                    return;
                }

                // If the selection is not a Range, such as a shape, this cast throws and the catch
                // below logs it.
                Range rangeCur = (Range)Globals.ThisAddIn.Application.Selection;
                int beginRow;
                int endRow;
                List<int> rangeRows = new List<int>();
                {
                    // Rows from every area of a multi-area selection are gathered without
                    // duplicates. Only the lowest and highest are kept, so gaps between areas are
                    // scanned too.
                    foreach (Range item in rangeCur.Areas)
                    {
                        foreach (Range item1 in item.Rows)
                        {
                            if (!rangeRows.Contains(item1.Row))
                            {
                                rangeRows.Add(item1.Row);
                            }
                        }
                    }
                    rangeRows.Sort();
                    // Areas always holds at least one area, so the list is never empty here.
                    beginRow = rangeRows[0];
                    endRow = rangeRows[rangeRows.Count - 1];
                }

                // For example, with 3 cabinets the range runs from column 7 to column 10.
                // EntireColumn hides those whole columns, whatever the row bounds are.
                int cabinetCount = frmAdjustBomByDistr.arrCabinetId.Length;
                Range rangeHide = wsTotalDistr.Range[wsTotalDistr.Cells[7, 7],
                    wsTotalDistr.Cells[frmAdjustBomByDistr.bomCount + 7, cabinetCount + 7]];
                rangeHide.EntireColumn.Hidden = true;

                //隐藏全部未使用的柜子列
                for (int i = 0; i < cabinetCount; i++)
                {
                    object rangeOne = null;
                    for (int j = beginRow; j <= endRow; j++)
                    {
                        object a1 = (wsTotalDistr.Cells[j, 2] as Range).Value2;
                        object a2 = (wsTotalDistr.Cells[j, 3] as Range).Value2;
                        object a3 = (wsTotalDistr.Cells[j, 4] as Range).Value2;

                        // A row is checked only when at least one of columns 2 to 4 has a value.
                        // Blank rows inside the span cannot keep a column visible.
                        if (a1 != null || a2 != null || a3 != null)
                        {
                            rangeOne = (wsTotalDistr.Cells[j, 7 + i] as Range).Value2;
                            if (rangeOne != null)
                            {
                                (wsTotalDistr.Columns[7 + i, Type.Missing] as Range).Hidden = false;
                                // One non-empty cell is enough to show the column, so the search
                                // moves on to the next cabinet.
                                break;
                            }

                        }
                    }
                }

                IsHideNoCabinet = true;
            }
            catch (Exception ex)
            {
                // Failures are logged and also sent to the data layer under code 15.
                log.Error(ex);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }

        }

        public void commandBarbtnCancelHide_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {

                Worksheet wsTotalDistr = null;
                foreach (Worksheet item in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    if (item.Name == "元件汇总分布表")
                    {
                        wsTotalDistr = item;
                        break;
                    }
                }
                if (wsTotalDistr == null)
                {
                    return;
                }

                Range rangeCur = (Range)Globals.ThisAddIn.Application.Selection;
                // Row gives the first row of the first area, so only that row decides whether
                // unhiding happens.
                int beginRow = rangeCur.Row;

                object rangeOne = (wsTotalDistr.Cells[beginRow, 2] as Range).Value2;
                object rangeOne1 = (wsTotalDistr.Cells[beginRow, 3] as Range).Value2;
                object rangeOne2 = (wsTotalDistr.Cells[beginRow, 4] as Range).Value2;
                // When columns 2 to 4 of that row are all empty, nothing is unhidden and
                // IsHideNoCabinet keeps its value.
                if (rangeOne != null || rangeOne1 != null || rangeOne2 != null)
                {
                    int cabinetCount = frmAdjustBomByDistr.arrCabinetId.Length;
                    Range rangeHide = wsTotalDistr.Range[wsTotalDistr.Cells[7, 7],
                    wsTotalDistr.Cells[frmAdjustBomByDistr.bomCount + 7, cabinetCount + 7]];
                    rangeHide.EntireColumn.Hidden = false;


                    IsHideNoCabinet = false;
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }

        public void commandBarbtnCabinet_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {

            try
            {
                // Any exception from the search is swallowed without logging.
                this.ButtonSearchCabinet(null);
            }
            catch (Exception)
            {

            }
            finally
            {
                // The finally block always restores the normal cursor and screen updating, even
                // when the search fails.
                PrivUtilTools.SetApplicationCursorWait(false);
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }
        }
    }
}
