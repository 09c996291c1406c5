/*
 * Builds a copy of the active saved workbook in which every sheet holds only static values. It
 * loads project data, syncs the project sheet, and saves the workbook under a name from
 * reNameExcel marked with a "no cost columns" suffix. It then opens that file and, for each
 * worksheet, unlocks cells, replaces formulas with values, whitens the used range, deletes column
 * blocks on sheets carrying SCM IDs, and clears sheet properties. Finally it drops the cached data
 * for the new name, selects A1 on the first sheet, saves, and restores menus and the status bar.
 */
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;
using Excel2 = Microsoft.Office.Interop.Excel;


using System;
using System.IO;
using Velnera.Common.DTO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ExcelAddIn4Scm.Project;
using System.Windows.Forms;
using ExcelAddIn4Scm.Components;

namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {
        #region 隐藏单价生成报表
        /// <summary>
        /// 隐藏单价生成报表
        /// </summary>
        public void buttonReportHidePrice_Click()
        {

            try
            {
                Workbook ActiveWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                // The new file name is built from FullName, so a workbook that has never been
                // saved to disk is refused.
                if (!File.Exists(ActiveWorkbook.FullName))
                {
                    PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行操作！");
                    return;
                }
                System.Data.DataSet dsData = CommonClass.GetSCMDATA2();
                // Requires at least one row in T_ProjectInfo; an empty table throws, and the catch
                // below only logs it.
                ProjectInfoDTO projectMainDTO = new ProjectInfoDTO(dsData.Tables["T_ProjectInfo"].Rows[0]);
                CommonClass.SyncProjectSheet(CommonClass.GetProjectSheet(ActiveWorkbook), dsData);//设置页签
                string Desc = "(无成本列报表)";
                string excelname = reNameExcel(ActiveWorkbook.FullName, projectMainDTO, false, 0, Desc);
                CommonClass.OtherSaveWinnerFile(ActiveWorkbook, excelname, true);

                // All edits below and the final Save apply to this workbook, opened from the new
                // name.
                Workbook wk = Globals.ThisAddIn.Application.Workbooks.Open(excelname);
                foreach (Worksheet ws in wk.Worksheets)
                {
                    ws.Cells.Locked = false;
                    // Reading Value2 and writing it back as Value replaces formulas with their
                    // current results.
                    object[,] values = ws.UsedRange.Value2;
                    ws.UsedRange.Value = values;
                    // 16777215 is 0xFFFFFF, white, so every fill colour in the used range is
                    // overwritten.
                    ws.UsedRange.Interior.Color = 16777215;

                    if (CommonClass.GetSCMPROJECTID(ws) != null)
                    {
                        //删除SCMPROJECTID相关列
                        (ws as Excel2.Worksheet).Range[ws.Cells[1, 4], ws.Cells[ws.Rows.Count, 6]].Delete(XlDeleteShiftDirection.xlShiftToLeft);
                    }

                    // This runs after the D–F deletion, so when both apply, column 10 here is the
                    // column shifted into that position.
                    if (CommonClass.GetSCMID(ws) != null)
                    {
                        //删除SCMID相关列
                        (ws as Excel2.Worksheet).Range[ws.Cells[1, 10], ws.Cells[ws.Rows.Count, CabinetColumn.ColumnsCount]].Delete(XlDeleteShiftDirection.xlShiftToLeft);
                    }

                    (ws as Excel2.Worksheet).Select();
                    // The Select above is needed because these window settings affect only the
                    // active sheet.
                    Globals.ThisAddIn.Application.ActiveWindow.View = XlWindowView.xlPageBreakPreview;
                    Globals.ThisAddIn.Application.ActiveWindow.Zoom = 100;
                    DelSheetProp(ws);
                }


                //从缓存中移除该文件的数据
                if (RibbonScm.mInstance.SCMDATADic.ContainsKey(excelname))
                {
                    RibbonScm.mInstance.SCMDATADic.Remove(excelname);
                }

                (wk.Worksheets[1] as Excel2.Worksheet).Select();
                ((wk.Worksheets[1] as Excel2.Worksheet).Cells[1, 1] as Excel2.Range).Select();
                Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = 1;
                //保存
                if (wk != null) { wk.Save(); }

                //编辑单元格时，按enter箭头往下
                ConfigCache._ExcelHelper.ResetEntryMode();
            }
            catch (Exception e)
            {
                // Failures are only logged, and a partly processed copy is left as it is.
                log.Error(e);
            }
            finally
            {
                //处理设置报表的时候显示菜单，没有处理设置报表的时候活动单元格窗体显示时不是真正的活动单元格问题
                CommonClass.SetMenuVisible();
                RibbonScm.mInstance.SetExcelStatusBarText();
            }

        }
        #endregion
    }
}
