/*
 * Ribbon and command-bar handlers for editing and copying folder rows on the active project sheet.
 * Editing checks the selection, stops if a cell is still being edited, loads the data set and
 * syncs it into the sheet, moves the selection to the name column of the chosen row, and then
 * calls the sheet's double-click routine on that cell. Copying stores the selected areas and the
 * pairs derived from them in shared fields, then recomputes button states. Command-bar clicks pass
 * a null control, which skips the ribbon selection check.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Velnera.Utils;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Components;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using System.Web.Script.Serialization;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void buttonEditFolder_Click(IRibbonControl ribbonControl)
        {
            // A null control means the call came from a command bar, so the folder-selection check
            // is skipped; a ribbon call that fails the check gets a warning and stops.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledFolder(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonEditFolder"))
            {
                MyMessageBox.MessageBoxShowWarning("请先选择一个分类！");
                return;
            }
            // Entry mode is reset first; if the sheet is still in cell-edit mode afterwards, the
            // user is warned to press Esc and nothing else runs.
            ConfigCache._ExcelHelper.ResetEntryMode();
            if (ConfigCache._ExcelHelper.IsEdit() == true)
            {
                MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                return;
            }
            Excel.Range selectRange = (Excel.Range)Globals.ThisAddIn.Application.Selection;
            Excel.Worksheet projectSheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            // An empty project ID means the active sheet is not a project sheet, and the handler
            // does nothing.
            string projectID = CommonClass.GetSCMPROJECTID(projectSheet);
            if (!string.IsNullOrEmpty(projectID))
            {
                if (null != Globals.ThisAddIn.Application.ActiveWorkbook)
                {
                    Excel.Worksheet projectSysSheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    if (null != Globals.ThisAddIn.Application.Selection)
                    {
                        selectRange = (Excel.Range)Globals.ThisAddIn.Application.Selection;
                        // The data set is loaded and synced into the active sheet before the edit
                        // starts.
                        DataSet dataSet = CommonClass.GetSCMDATA2();
                        CommonClass.SyncProjectSheet(Globals.ThisAddIn.Application.ActiveSheet, dataSet);
                        ProjectExDTO projectExDto = new ProjectExDTO(dataSet.Tables["T_ProjectEx"].Rows[0]);
                        // If the user selected, say, a cell to the right of the name column, the
                        // selection moves to the name cell on the same row, so the edit always
                        // targets that cell.
                        if (selectRange.Column != ProjectColumn.nameColumn)
                        {
                            selectRange = ((Excel.Range)(projectSysSheet.Cells[selectRange.Row, ProjectColumn.nameColumn]));
                            ((Excel.Range)projectSysSheet.Cells[selectRange.Row, ProjectColumn.nameColumn]).Select();
                        }
                        bool shouldExit = false;
                        // Hands the name cell to the double-click routine, with shouldExit
                        // starting false and passed by reference.
                        AutoCompleteHelper.Application_SheetBeforeDoubleClick(Globals.ThisAddIn.Application.ActiveSheet, selectRange, ref shouldExit);
                    }
                }
            }
        }

        public void commandBarbtnCopyFolder_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Passes null so the ribbon selection check is skipped.
            this.buttonCopyFolder_Click(null);
        }

        public void buttonCopyFolder_Click(IRibbonControl ribbonControl)
        {
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledFolder(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonCopyFolder"))
            {
                MyMessageBox.MessageBoxShowWarning("请先选择一个或多个分类！");
                return;
            }
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                // Keeps every area of a multi-area selection; for example, two separately selected
                // row blocks stay as two areas.
                CopiedFolders = ((Excel.Range)Globals.ThisAddIn.Application.Selection).Areas;
                SetAreasCppied(((Excel.Range)Globals.ThisAddIn.Application.Selection).Areas);
                CopyFolderList = CopyFolderClass.GetSelectPairList(Globals.ThisAddIn.Application.ActiveWorkbook, CopiedFolders);
                // Button states are recomputed from the sheet and selection after the copied state
                // is stored.
                _buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Excel.Range)Globals.ThisAddIn.Application.Selection);
            }
        }

        public void commandBarbtnPasteFolder_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            this.buttonPasteFolder_Click(null);
        }
    }
}
