/*
 * Makes a configuration-list copy of the active saved workbook and rewrites that copy sheet by
 * sheet. The project sheet is synced, and the workbook is saved under a new name and reopened. The
 * SCMData read from the copy supplies the row bounds for every later edit. Project sheets lose
 * columns D–F and get B:C merged over their data rows. Folder sheets are reshaped into a
 * six-column list (name, model, unit, quantity, remark or manufacturer) by editing a Value2
 * snapshot row by row and writing it back, and each sheet then goes through DelSheetProp.
 * CabinetDTO and Price are plain value holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using ExcelDna.Integration;
using ExcelAddIn4Scm.Properties;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using Office = Microsoft.Office.Interop.Excel;
using System.Data;
using System.Reflection;
using Velnera.Common.DTO;
using log4net;

namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {
       
        /// <summary>
        /// Used by the catch block below, which records failures here instead of showing them to
        /// the user.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ReportHelper));

        #region 生成箱柜配置清单
        public void CreateCabinetConfigList()
        {
            try
            {
                Office.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                // The copy's path is derived from workbook.FullName, so an unsaved workbook with
                // no file on disk stops here; the finally block still runs.
                if (!File.Exists(workbook.FullName))
                {
                    PrivUtilTools.MessageBoxShowInformation("请先保存该文件，然后进行操作！");
                    return;
                }
                DataSet dataSet = CommonClass.GetSCMDATA2();
                // Only the first row of T_ProjectInfo is read; an empty table throws, and the
                // catch only logs it.
                ProjectInfoDTO projectInfoDTO = new ProjectInfoDTO(dataSet.Tables["T_ProjectInfo"].Rows[0]);
                CommonClass.SyncProjectSheet(CommonClass.GetProjectSheet(workbook), dataSet);
                string addtitle = "(配置清单)";
                // The new path is built from the original path and project info with the "(配置清单)"
                // suffix, and the copy saved there is the workbook that gets edited.
                string newpath =  reNameExcel(workbook.FullName, projectInfoDTO, false, 0, addtitle);
                CommonClass.OtherSaveWinnerFile(workbook, newpath, true);
                Office.Workbook workbook2 = Globals.ThisAddIn.Application.Workbooks.Open(newpath);
                // The row bounds read below (Data_Start, Reserve_End, folder and cabinet ranges)
                // are row numbers. The column deletions that follow don't move rows, so the bounds
                // stay valid.
                SCMData sCMDATA = SCMData.GetSCMDATA(workbook2);
                foreach (Office.Worksheet worksheet in workbook2.Worksheets)
                {
                    worksheet.Cells.Locked = false;
                    
                    if (CommonClass.GetSCMPROJECTID(worksheet) != null)
                    {
                        // Reading Value2 and writing it straight back turns formulas into their
                        // current values, so the column deletions that follow don't leave formulas
                        // pointing at removed cells.
                        object[,] usedRange = worksheet.UsedRange.Value2;
                        worksheet.UsedRange.set_Value(Type.Missing, usedRange);
                        worksheet.Range[worksheet.Cells[1, 4], worksheet.Cells[worksheet.Rows.Count, 6]].Delete(Office.XlDeleteShiftDirection.xlShiftToLeft);
                        worksheet.Range["C" + (sCMDATA.Data_Start - 1) + ":C" + (sCMDATA.Reserve_End + 2), Type.Missing].ClearContents();
                        // The bound is r < Data_End, so the merge runs from the header row
                        // Data_Start - 1 up to Data_End - 1. With Data_Start 5 and Data_End 9,
                        // rows 4 to 8 are merged.
                        for (int r = sCMDATA.Data_Start - 1; r < sCMDATA.Data_End; r++)
                        {
                            worksheet.Range[worksheet.Cells[r, 2], worksheet.Cells[r, 3]].Merge();
                        }
                    }
                    string SCMID = CommonClass.GetSCMID(worksheet);
                    if (SCMID != null)
                    {
                        object[,] usedRange = worksheet.UsedRange.Value2;
                        worksheet.UsedRange.set_Value(Type.Missing, usedRange);
                        // Columns 10 through CabinetColumn.ColumnsCount are deleted first, and
                        // usedRange2 is read afterwards, so the snapshot matches the trimmed
                        // sheet.
                        worksheet.Range[worksheet.Cells[1, 10], worksheet.Cells[worksheet.Rows.Count, CabinetColumn.ColumnsCount]].Delete(Office.XlDeleteShiftDirection.xlShiftToLeft);
                        object[,] usedRange2 = worksheet.UsedRange.Value2;
                        // RowOffset is 2 minus the sheet row where the used range starts. Adding
                        // RowOffset - 1 turns a folder row number into an index in usedRange2, which
                        // is 1-based from that first used row. For example, if the range starts at
                        // row 3, then folder row 10 becomes index 8.
                        int RowOffset = 2 - worksheet.UsedRange.Row;
                        // A sheet column c sits at array column c - ColumnStart + 1. With
                        // ColumnStart 2, sheet column 5 is array column 4.
                        int ColumnStart = worksheet.UsedRange.Column;
                        Folder folder = sCMDATA.Folders[SCMID];
                        // Each folder table row is classified by comparing its index with the
                        // folder bounds shifted by the same offset. The branches are tested in
                        // order, so the header row is handled before the range checks.
                        for (int r = folder.Table_Start + RowOffset - 1; r <= folder.Table_End + RowOffset - 1; r++)
                        {
                            // The row just above Data_Start becomes the header. It is wiped from
                            // column 2 onward and given five titles.
                            if(r == folder.Data_Start - 1 + RowOffset - 1)
                            {
                                for(int c = 2;c <= usedRange2.GetUpperBound(1); c++)
                                {
                                    usedRange2[r, c] = null;
                                }
                                usedRange2[r, 2] = "箱柜名称";
                                usedRange2[r, 3] = "箱柜型号";
                                usedRange2[r, 4] = "单位";
                                usedRange2[r, 5] = "数量";
                                usedRange2[r, 6] = "柜号/备注";
                            }
                            else if ((r >= folder.Data_Start + RowOffset - 1)
                                     && (r <= folder.Data_End + RowOffset - 1))
                            {
                                // Every source value is captured before the clearing loop. That
                                // loop nulls column 2 onward, which would erase the source cells
                                // before they are copied into their new columns.
                                object name = usedRange2[r, FolderColumn.nameColumn - ColumnStart + 1];
                                object name2 = usedRange2[r, FolderColumn.name2Column - ColumnStart + 1];
                                object model = usedRange2[r, FolderColumn.modelColumn - ColumnStart + 1];
                                object unit = usedRange2[r, FolderColumn.unitColumn - ColumnStart + 1];
                                object numbers = usedRange2[r, FolderColumn.numColumn - ColumnStart + 1];
                                object remark = usedRange2[r, FolderColumn.remarkColumn - ColumnStart + 1];
                                for (int c = 2; c <= usedRange2.GetUpperBound(1); c++)
                                {
                                    usedRange2[r, c] = null;
                                }
                                usedRange2[r, 2] = name2;
                                usedRange2[r, 3] = model;
                                usedRange2[r, 4] = unit;
                                usedRange2[r, 5] = numbers;
                                // Joins name and remark with a slash and trims trailing slashes.
                                // Name "K1" with a null remark gives "K1", name "K1" with remark
                                // "spare" gives "K1/spare", and both null gives "".
                                usedRange2[r, 6] = ((name == null ? "" : name.ToString() + "/") +
                                    (remark == null ? "" : remark.ToString())).TrimEnd('/');
                            }
                            else if ((r >= folder.Reserve_Start -1 + RowOffset - 1)
                                && (r <= folder.Reserve_End + RowOffset - 1))
                            {
                                // Reserve rows start one row above Reserve_Start. Unlike data
                                // rows, they put name, not name2, in column 2 and copy the remark
                                // unchanged.
                                object name = usedRange2[r, FolderColumn.nameColumn - ColumnStart + 1];
                                object model = usedRange2[r, FolderColumn.modelColumn - ColumnStart + 1];

                                object unit = usedRange2[r, FolderColumn.unitColumn - ColumnStart + 1];
                                object numbers = usedRange2[r, FolderColumn.numColumn - ColumnStart + 1];                        
                                object remark = usedRange2[r, FolderColumn.remarkColumn - ColumnStart + 1];
                                for (int c = 2; c <= usedRange2.GetUpperBound(1); c++)
                                {
                                    usedRange2[r, c] = null;
                                }
                                usedRange2[r, 2] = name;
                                usedRange2[r, 3] = model;
                                usedRange2[r, 4] = unit;
                                usedRange2[r, 5] = numbers;
                                usedRange2[r, 6] = remark;
                            }
                            else if (r == folder.Reserve_End + 1 + RowOffset - 1)
                            {
                                // The row right after Reserve_End keeps columns 2 and 3 and loses
                                // everything from column 4 on.
                                for (int c = 4; c <= usedRange2.GetUpperBound(1); c++)
                                {
                                    usedRange2[r, c] = null;
                                }
                            }
                            else
                            {
                                // Any other row in the folder table keeps columns 2 to 6.
                                for (int c = 7; c <= usedRange2.GetUpperBound(1); c++)
                                {
                                    usedRange2[r, c] = null;
                                }
                            }
                        }
                        // Cabinet rows are offset by the same RowOffset. A row that falls inside
                        // both a folder range and a cabinet range is rewritten again here, and
                        // this pass wins.
                        foreach (Cabinet cabinet in folder.Cabinets)
                        {
                            // Cabinet rows use the same offset. A row that falls in both a folder
                            // range and a cabinet range is rewritten again here.
                            for (int r2 = cabinet.Table_Start + RowOffset - 1; r2 <= cabinet.Table_End + RowOffset - 1; r2++)
                            {
                                if (r2 == cabinet.Data_Start - 2 + RowOffset - 1)
                                {
                                    // r2 - RowOffset + 1 converts the array index back to a sheet
                                    // row. D:E is unmerged on the sheet itself, while the values
                                    // in columns 6 and 7 move one column left in the array.
                                    worksheet.Range[worksheet.Cells[r2 - RowOffset + 1, 4], worksheet.Cells[r2 - RowOffset + 1, 5]].UnMerge();
                                    usedRange2[r2, 5] = usedRange2[r2, 6];
                                    usedRange2[r2, 6] = usedRange2[r2, 7];
                                    for (int c2 = 7; c2 <= usedRange2.GetUpperBound(1); c2++)
                                    {
                                        usedRange2[r2, c2] = null;
                                    }
                                }
                                else if (r2 == cabinet.Data_Start - 1 + RowOffset - 1)
                                {
                                    // The row above the cabinet's Data_Start keeps columns 2 and 3
                                    // and gets new titles in 4 to 6.
                                    for (int c2 = 4; c2 <= usedRange2.GetUpperBound(1); c2++)
                                    {
                                        usedRange2[r2, c2] = null;
                                    }
                                    usedRange2[r2, 4] = "单位";
                                    usedRange2[r2, 5] = "数量";
                                    usedRange2[r2, 6] = "生产厂家";
                                }
                                else if ((r2 >= cabinet.Data_Start + RowOffset - 1)
                                    && (r2 <= cabinet.Reserve_End + RowOffset - 1))
                                {
                                    // Data rows and reserve rows of a cabinet, from Data_Start
                                    // through Reserve_End, are treated alike. The values are
                                    // captured before columns 4 onward are cleared.
                                    object manufacturer = usedRange2[r2, CabinetColumn.manufacturerColumn - ColumnStart + 1];
                                    object unit = usedRange2[r2, CabinetColumn.unitColumn - ColumnStart + 1];
                                    object numbers = usedRange2[r2, CabinetColumn.numbersColumn - ColumnStart + 1];
                                    for (int c2 = 4; c2 <= usedRange2.GetUpperBound(1); c2++)
                                    {
                                        usedRange2[r2, c2] = null;
                                    }
                                    usedRange2[r2, 4] = unit;
                                    usedRange2[r2, 5] = numbers;
                                    usedRange2[r2, 6] = manufacturer;
                                }
                                else
                                {
                                    for (int c2 = 7; c2 <= usedRange2.GetUpperBound(1); c2++)
                                    {
                                        usedRange2[r2, c2] = null;
                                    }
                                }
                            }
                        }
                        // This runs before the write-back, so it reshapes the sheet's formats and
                        // merges. The cell values still come from usedRange2, whose columns follow
                        // the layout read before this deletion.
                        worksheet.Range[worksheet.Cells[1, 6], worksheet.Cells[worksheet.Rows.Count, 8]].Delete(Office.XlDeleteShiftDirection.xlShiftToLeft);

                        // The edited snapshot is written over whatever range UsedRange reports at
                        // this point.
                        worksheet.UsedRange.set_Value(Type.Missing, usedRange2);
                    }
                    worksheet.Select();
                    Globals.ThisAddIn.Application.ActiveWindow.View = Office.XlWindowView.xlPageBreakPreview;
                    Globals.ThisAddIn.Application.ActiveWindow.Zoom = 100;

                    // Runs for every sheet, including sheets that match neither the project nor
                    // the folder test.
                    DelSheetProp(worksheet);
                }
                // Drops any SCMData cached under the copy's path from the ribbon's dictionary.
                if (RibbonScm.mInstance.SCMDATADic.ContainsKey(newpath))
                {
                    RibbonScm.mInstance.SCMDATADic.Remove(newpath);
                }
                ((Office.Worksheet)workbook2.Worksheets[1]).Select();
                ((Office.Range)((Office.Worksheet)workbook2.Worksheets[1]).Cells[1, 1]).Select();
                // The first sheet, cell A1 and the top scroll position are set before saving, so
                // the saved copy opens at its start.
                Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = 1;
                if (workbook2 != null)
                {
                    workbook2.Save();
                }
                ConfigCache._ExcelHelper.ResetEntryMode();
            }
            catch (Exception ex)
            {
                // Failures are only logged. The copy may then be left partly rewritten and
                // unsaved.
                log.Error(ex);
            }
            finally
            {
                // Runs on every path, including the early return for an unsaved workbook.
                CommonClass.SetMenuVisible();
                RibbonScm.mInstance.SetExcelStatusBarText();
            }
        }
        /// <summary>
        /// Strings default to empty and F_Number to "1", so an instance filled with nothing still
        /// counts one unit. BomList starts empty, not null.
        /// </summary>
        public class CabinetDTO
        {
            public string F_ProjectTree_ID = "";
            public string F_Name = "";
            public string F_Model = "";
            public string F_Name2 = "";
            public string F_Unit = "";
            public string F_Remark = "";
            public string F_Number = "1";
            public double F_Price;
            public double F_Price2;
            public double CostPrice;
            public double Price;
            public List<BomDTO> BomList = new List<BomDTO>();
        }

        public class Price
        {
            public string Name;
            public double TotalPrice;
            public double CostPrice;
            /// <summary>
            /// d needs at least two elements, with d[0] as the total and d[1] as the cost; a
            /// shorter array throws IndexOutOfRangeException. For example, {120.5, 80} gives
            /// TotalPrice 120.5 and CostPrice 80.
            /// </summary>
            public Price(string name, double[] d)
            {
                Name = name;
                TotalPrice = d[0];
                CostPrice = d[1];
            }
        }
        #endregion
    }
}
