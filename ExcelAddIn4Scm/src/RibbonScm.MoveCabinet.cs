/*
 * Moves a cabinet within its folder on the active worksheet after a tree drag, then brings the
 * folder model, formulas, selection and hyperlinks back in line with the sheet. The old and new
 * indices give a direction and a step count. A matching MoveRow helper runs first. Then the
 * cabinet's named-range rows are cut and inserted at a target row. folder.SortCabinet then
 * reorders the model to match the sheet. mInstance.IsUpdataBackground stays set for the whole call
 * and is cleared in finally, even on the early returns.
 */
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using Velnera.Utils;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonClass = ExcelAddIn4Scm.Common.CommonClass;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void MoveCabinetByTree(string cabinetId, int oldIndex, int newIndex)
        {
            mInstance.IsUpdataBackground = true;
            try
            {
                string moveType = "MoveTop";
                int moveNumber = 0;
                // Returning here still runs the finally block, so the background flag is cleared.
                if (oldIndex == newIndex)//位置未改变
                {
                    return;
                }
                else if (newIndex == 0)//上移TOP
                {
                    moveType = "MoveTop";
                    // Moving to the top takes as many steps as the old index, e.g. oldIndex 4
                    // gives 4 steps.
                    moveNumber = oldIndex;
                }
                else if (oldIndex > newIndex)//上移
                {
                    moveType = "MoveUp";
                    moveNumber = oldIndex - newIndex;
                }
                else
                {
                    moveType = "MoveDown";
                    // Here newIndex is greater than oldIndex, e.g. old 2 and new 5 give MoveDown
                    // by 3.
                    moveNumber = newIndex - oldIndex;
                }
                #region
                Worksheet wk = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                string floor = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(wk);
                ExcelAddIn4Scm.Common.CommonClass.GetSCMPROJECTID(wk);
                if (String.IsNullOrEmpty(floor)) { return; }
                SCMData scm = ExcelAddIn4Scm.Project.SCMData.GetSCMDATA(wk.Parent);
                // Each guard returns quietly when the sheet has no SCM id or data, or the folder
                // or cabinet is not found.
                if (scm == null) { return; } if (!scm.Folders.ContainsKey(floor)) { return; }
                Folder folder = scm.Folders[floor];
                if (folder == null) { return; } if (!folder.CabinetsIDHash.Contains(cabinetId)) { return; }
                Cabinet cab = scm.CabinetsDic[cabinetId];

                // Both values are 2, so each later selection covers one cell in column 2 of the
                // target data row.
                int hlsTable_StartW = 2; 
                int hlsTable_StartH = 2;

                // The cabinet's data row is its index past Data_Start, e.g. Data_Start 10 and
                // oldIndex 3 give row 13.
                int row = folder.Data_Start + oldIndex;
                int cIndex = oldIndex;

                if (moveType == "MoveTop")
                {
                    MoveRowTop(row, wk, folder.Data_Start, folder.Data_End, folder.Cabinets.Count);
                    folder.Cabinets[cIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((Range)wk.Rows[folder.Table_Start + folder.TableName.RefersToRange.Rows.Count]).Insert(XlInsertShiftDirection.xlShiftDown);
                    // Sorting runs only after the insert, so the index lookups above still use the
                    // pre-move order.
                    folder.SortCabinet();
                    ButtonControl.ResetFormula(folder.Data_Start, folder.Cabinets.Count, wk);
                    wk.Range[wk.Cells[folder.Data_Start, hlsTable_StartW], wk.Cells[folder.Data_Start, hlsTable_StartH]].Select();
                    Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = folder.Data_Start - 1;
                }
                else if (moveType == "MoveUp")
                {
                    MoveRowUp(row, wk, folder.Data_Start, folder.Data_End, folder.Cabinets.Count, moveNumber);
                    folder.Cabinets[cIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((Range)wk.Rows[folder.Cabinets[cIndex - moveNumber].Table_Start]).Insert(XlInsertShiftDirection.xlShiftDown);
                    folder.SortCabinet();
                    // Formulas are reset from the new data row through the last cabinet.
                    ButtonControl.ResetFormula(row - moveNumber, folder.Cabinets.Count - newIndex, wk);
                    wk.Range[wk.Cells[row - moveNumber, hlsTable_StartW], wk.Cells[row - moveNumber, hlsTable_StartH]].Select();
                    Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = row - moveNumber - 1;
                }
                else if (moveType == "MoveDown")
                {
                    MoveRowDown(row, wk, folder.Data_Start, folder.Data_End, folder.Cabinets.Count, moveNumber);
                    folder.Cabinets[cIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((Range)wk.Rows[(folder.Cabinets[cIndex + moveNumber].Table_End + 1)]).Insert(XlInsertShiftDirection.xlShiftDown);
                    folder.SortCabinet();
                    // Formulas are reset from the old row through the last cabinet, which covers
                    // every row the move shifted.
                    ButtonControl.ResetFormula(row, folder.Cabinets.Count - cIndex, wk);
                    wk.Range[wk.Cells[row + moveNumber, hlsTable_StartW], wk.Cells[row + moveNumber, hlsTable_StartH]].Select();
                    // The sheet scrolls to one row above the selection, so the selected row is
                    // shown just below the top.
                    Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = row + moveNumber - 1;
                }
                else
                {
                    return;
                }

                // Values and formulas are read once as 2D arrays after the move, so GetCabinetDTO
                // sees the new order.
                object[,] values = folder.DataName.RefersToRange.Value2;
                object[,] formulas = folder.DataName.RefersToRange.Formula;
                for (int i = 0; i < folder.Cabinets.Count; i++)
                {
                    if (ExcelAddIn4Scm.Project.ProjectTreeExSrv.GetCabinetDTO(i, folder, values, formulas).F_isShow == 1)
                    {
                        // Each shown cabinet's column-1 cell gets an in-workbook link to its
                        // table's named range.
                        wk.Hyperlinks.Add(wk.Cells[folder.Data_Start + i, 1], "", SubAddress: folder.Cabinets[i].TableName.Name);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                mInstance.IsUpdataBackground = false;
                MyMessageBox.MessageBoxShowWarning(ex.Message);
            }
            finally
            {
                mInstance.IsUpdataBackground = false;
            }
        }
    }
}
