/*
 * Restores default formulas in the selected rows of an SCM-tagged worksheet by building every
 * row's formulas as tab-separated text, putting it on the clipboard and pasting it back through a
 * DDE command to Excel. The button handler gathers the selected rows, gives each one a row-number
 * formula followed by the text from GetDefaultRowFormula, and fills unselected rows in between
 * with their current formula text so one contiguous block can be pasted. It also stores the
 * selection in the shared curRange field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;

using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Excel = Microsoft.Office.Interop.Excel;
using NetServ.Net.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void buttonUndoFormula_Click(IRibbonControl ribbonControl)
        {
            if (Globals.ThisAddIn.Application.ActiveCell != null)
            {
                Range SelectRange = (Range)(Globals.ThisAddIn.Application.Selection);
                curRange = SelectRange;
                Worksheet tempSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                string tempOutSCMID = CommonClass.GetSCMID(tempSheet);
                // Sheets without an SCM id are left untouched.
                if (!string.IsNullOrEmpty(tempOutSCMID))
                {
                    string defaultFormula = "1";
                    DataSet tempds = CommonClass.GetSCMDATA2();
                    // Only the first T_ProjectEx row is used, and an empty table throws here.
                    ProjectExDTO tempPrDTO = new ProjectExDTO(tempds.Tables["T_ProjectEx"].Rows[0]);

                    // The cabinet is found from the active cell's row, not from the whole
                    // selection.
                    Cabinet cabObj = Cabinet.GetByRowIndex(tempSheet, Globals.ThisAddIn.Application.ActiveCell.Row);

                    if (cabObj != null)
                    {
                        string cpFormula = "";
                        List<int> rowList = new List<int>();
                        // Rows from all areas are merged without duplicates and sorted, so the
                        // first and last entries give the block's bounds.
                        foreach (Range areaRange in SelectRange.Areas)
                        {
                            foreach (Range rowRange in areaRange.Rows)
                            {
                                if (!rowList.Contains(rowRange.Row))
                                {
                                    rowList.Add(rowRange.Row);
                                }
                            }
                        }
                        rowList.Sort();
                        int startRow = rowList[0];
                        int endRow = rowList[rowList.Count - 1];
                        // With Data_Start 5 this gives "=ROW()-ROW(A$4)", so the first data row
                        // shows 1.
                        defaultFormula = "=ROW()-ROW(A$" + (cabObj.Data_Start - 1) + ")";

                        // Gap rows between separate areas are included, so the pasted text covers
                        // every row from startRow to endRow in order.
                        for (int i = startRow; i <= endRow; i++)
                        {
                            string rowFormula = "";
                            if (rowList.Contains(i))
                            {
                                rowFormula = defaultFormula + "\t" + GetDefaultRowFormula(tempSheet.Rows[i, System.Reflection.Missing.Value], tempPrDTO, false);
                            }
                            else
                            {
                                rowFormula = "";
                                // The column count comes from the number of rows in the range that
                                // cabObj.TableName refers to.
                                object[,] formulaArray = tempSheet.Range[tempSheet.Cells[i, 1], tempSheet.Cells[i, cabObj.TableName.RefersToRange.Rows.Count]].Formula;
                                for (int j = 1; j <= cabObj.TableName.RefersToRange.Rows.Count; j++)
                                {
                                    // Blank cells still add a tab, so later formulas stay in their
                                    // columns.
                                    if (formulaArray[1, j] == null || formulaArray[1, j].ToString().Trim() == "")
                                    {
                                        rowFormula += "\t";
                                    }
                                    else
                                    {
                                        rowFormula += formulaArray[1, j].ToString() + "\t";
                                    }
                                }
                                // Trailing tabs are trimmed, so blank cells at the end of the row
                                // produce no fields.
                                rowFormula = rowFormula.TrimEnd('\t');
                            }

                            // Rows are joined with newlines, giving one clipboard line per sheet
                            // row.
                            if (!string.IsNullOrEmpty(cpFormula))
                            {
                                cpFormula = cpFormula + "\n" + rowFormula;
                            }
                            else
                            {
                                cpFormula = rowFormula;
                            }
                        }

                        Globals.ThisAddIn.Application.ScreenUpdating = false;
                        // The paste starts at the active selection, so column A of startRow
                        // becomes the top-left cell of the block.
                        tempSheet.Range[tempSheet.Cells[startRow, 1], tempSheet.Cells[startRow, 17]].Select();
                        Clipboard.Clear();
                        Clipboard.SetText(cpFormula);

                        // The DDE "System" topic runs PASTE at the current selection and then
                        // reselects the first cell of the original selection.
                        NDde.Client.DdeClient dcl = new NDde.Client.DdeClient("EXCEL", "System");
                        ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                        dcl.Connect();
                        dcl.TryExecute("[PASTE][SELECT(\"R" + SelectRange.Row + "C" + SelectRange.Column + "\")]", 5);
                        dcl.Disconnect();
                    }
                }
            }
        }
    }
}
