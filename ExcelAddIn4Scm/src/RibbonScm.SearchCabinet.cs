/*
 * Finds where the component in the selected worksheet row is used in the quoted project, and
 * restores Excel's state after an undo-formula command bar click. The ribbon handler reads the
 * name, model and manufacturer from columns 17 to 19 of the selected row and matches them against
 * the BOM table built from SCMData. If the matches span several project tree IDs,
 * frmProjectCabinet lists them. If they all share one ID, that node is opened directly. The
 * handler shares _frmProjectCabinet, projectCabinetWorkbook and isPasteBOM with the rest of
 * RibbonScm.
 */
namespace ExcelAddIn4Scm
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using ExcelAddIn4Scm.Common;
    using ExcelAddIn4Scm.Components;
    using ExcelAddIn4Scm.Project;
    using ExcelDna.Integration.CustomUI;
    using Velnera.Utils;
    using Microsoft.Office.Interop.Excel;

    public partial class RibbonScm
    {
        private void ButtonSearchCabinet(IRibbonControl ribbonControl)
        {
            // A null ribbonControl skips the selection check, so programmatic calls go straight to
            // the edit-mode and workbook checks.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledFolder(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonEditFolder"))
            {
                MyMessageBox.MessageBoxShowWarning("请先选择一个元件！");
            }
            else
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                if (ConfigCache._ExcelHelper.IsEdit())
                {
                    MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                }
                else if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
                {
                    MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                }
                else if (CancelESC())
                {
                    try
                    {
                        // On Office 2013 and later, the form reference is dropped when the active
                        // workbook differs from the one recorded on the last multi-match search.
                        if ((Globals.ThisAddIn.Application.ActiveWorkbook != projectCabinetWorkbook) && (Globals.ThisAddIn.OfficeVersion >= OfficeVersion.Office2013) && (_frmProjectCabinet != null))
                        {
                            _frmProjectCabinet = null;
                        }
                        PrivUtilTools.SetApplicationCursorWait(true);
                        _frmProjectCabinet = new frmProjectCabinet();
                        _frmProjectCabinet.StartPosition = FormStartPosition.CenterScreen;
                        isPasteBOM = true;
                        Range range = Globals.ThisAddIn.Application.Selection;
                        Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet;
                        // Range.Row is the first row of the selection, and 0x11, 0x12 and 0x13 are
                        // columns 17, 18 and 19. So with rows 5 to 7 selected, cells Q5, R5 and S5
                        // are read.
                        Range range2 = worksheet.Cells[range.Row, 0x11];
                        Range range3 = worksheet.Cells[range.Row, 0x12];
                        Range range4 = worksheet.Cells[range.Row, 0x13];
                        // An empty cell becomes "", so it only matches BOM rows whose field is
                        // also empty after trimming.
                        _frmProjectCabinet.name = (range2.Value2 != null) ? range2.Value2.ToString().Trim() : "";
                        _frmProjectCabinet.Mode = (range3.Value2 != null) ? range3.Value2.ToString().Trim() : "";
                        _frmProjectCabinet.ManuFacturer = (range4.Value2 != null)
                            ? range4.Value2.ToString().Trim()
                            : "";
                        SCMData scmData = SCMData.GetSCMDATA();
                        if (scmData != null)
                        {
                            System.Data.DataTable bomTable = DataSetHelper.InitT_BOM();
                            CommonClass.GetT_BOM(scmData, bomTable);
                            List<DataRow> matchedRows = new List<DataRow>();
                            foreach (DataRow row in bomTable.Rows)
                            {
                                // Matching is exact and case-sensitive on all three trimmed
                                // fields; a difference in any one field excludes the row.
                                if (row["F_Name"].ToString().Trim() == _frmProjectCabinet.name
                                    && row["F_Model"].ToString().Trim() == _frmProjectCabinet.Mode
                                    && row["F_ManuFacturer"].ToString().Trim() == _frmProjectCabinet.ManuFacturer)
                                {
                                    matchedRows.Add(row);
                                }
                            }
                            if (matchedRows.Count > 0)
                            {
                                List<string> projectTreeIds = new List<string>();
                                foreach (DataRow matchedRow in matchedRows)
                                {
                                    // Deduplicates in first-seen order. For example, matches with
                                    // IDs A, A, B give [A, B], a count of 2, and the list form is
                                    // shown.
                                    if (!projectTreeIds.Contains(matchedRow["F_ProjectTree_ID"].ToString()))
                                    {
                                        projectTreeIds.Add(matchedRow["F_ProjectTree_ID"].ToString());
                                    }
                                }
                                if (projectTreeIds.Count > 1)
                                {
                                    _frmProjectCabinet.SetData(matchedRows.ToArray(), Globals.ThisAddIn.Application.ActiveWorkbook);
                                    // The form is shown modeless, with Excel's main window as
                                    // owner, so it stays above Excel while the user keeps working.
                                    _frmProjectCabinet.Show(( NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd))) as IWin32Window);
                                    // isPasteBOM is set back to false here, in the multi-match
                                    // branch.
                                    isPasteBOM = false;
                                    if ((Globals.ThisAddIn.Application.ActiveWorkbook != projectCabinetWorkbook) && (Globals.ThisAddIn.OfficeVersion >= OfficeVersion.Office2013))
                                    {
                                        // Records the workbook that the comparison before creating
                                        // the form uses on the next click.
                                        projectCabinetWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                                    }
                                }
                                else
                                {
                                    // With a single distinct project tree ID, the form's row
                                    // handler is called for that ID without showing the form.
                                    _frmProjectCabinet.onClickRow(projectTreeIds[0]);
                                }
                            }
                        }
                        PrivUtilTools.SetApplicationCursorWait(false);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        // Besides logging, the exception text is stored through the data layer
                        // under code 15.
                        m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
                    }
                }
            }
        }
        #region CommandBar按钮事件响应
        /// <summary>
        /// Runs the undo-formula ribbon action with no ribbon control and discards any exception it
        /// throws.
        /// </summary>
        public void commandBarbtnUndoFormula_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                this.buttonUndoFormula_Click(null);
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // The finally block runs on success and on failure, so the wait cursor is cleared
                // and screen updating is turned back on either way.
                PrivUtilTools.SetApplicationCursorWait(false);
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }
        }
        #endregion
    }
}
