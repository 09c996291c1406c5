/*
 * Reads the model value from the active row and runs a product search for it in a task pane. The
 * ribbon handler takes the cell in the model column of the active row, but only on sheets that
 * carry an SCM id or on the one named summary sheet. It then trims the value, opens the task pane
 * if it is missing or hidden, selects the first tab and runs the query. The command-bar handlers
 * forward to the ribbon handlers with a null control, log any exception and then restore the wait
 * cursor and screen updating.
 */
using ExcelAddIn4Scm.Components;
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.CompilerServices;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using ExcelDna.Integration.CustomUI;
using Utils;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// 搜索型号
        /// </summary>
        public void buttonSearch_Click(IRibbonControl ribbonControl)
        {
            string searchText = "";
            // Without an active cell nothing happens and no message is shown.
            if (Globals.ThisAddIn.Application.ActiveCell != null)
            {
                Excel.Range actCell = Globals.ThisAddIn.Application.ActiveCell;
                Excel.Worksheet workSheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;

                string scmid = CommonClass.GetSCMID(workSheet);
                if (!string.IsNullOrEmpty(scmid))
                {
                    dynamic rngScmModel = workSheet.Cells[actCell.Row, CabinetColumn.modelColumn];
                    // Appending "" turns a numeric or other non-string value into text, and a null
                    // or blank cell leaves searchText empty, which leads to the message below.
                    if (rngScmModel.Value != null && (rngScmModel.Value + "") != "")
                    {
                        searchText = (rngScmModel.Value + "").Trim();
                    }
                }
                else if (workSheet.Name == "元件汇总表")
                {
                    dynamic rngScmModel = workSheet.Cells[actCell.Row, CabinetColumn.modelColumn];
                    if (rngScmModel.Value != null && (rngScmModel.Value + "") != "")
                    {
                        searchText = (rngScmModel.Value + "").Trim();
                    }
                }

                if (!string.IsNullOrEmpty(searchText))
                {
                    // The toggle handler is called only when the pane is missing or hidden, so a
                    // visible pane is left as it is.
                    if (Globals.ThisAddIn._MyCustomTaskPane == null || !Globals.ThisAddIn._MyCustomTaskPane.Visible)
                    {
                        toggleDq123Product_Click(null);
                    }
                    // The query runs on the control in the first tab, so that tab is selected
                    // first to show the results.
                    if (_toggleDq123ProductControl.UserTabContol.superTabControl1.SelectedIndex != 0)
                    {

                        _toggleDq123ProductControl.UserTabContol.superTabControl1.SelectedIndex = 0;
                    }

                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.QueryDx2ByExWinner(searchText);
                }
                else
                {
                    PrivUtilTools.MessageBoxShowInformation(this, "请选取型号不为空的元件");
                }

            }
        }


        /// <summary>
        /// 搜索型号
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnSearch_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Exceptions are logged and not rethrown, and the finally block resets the cursor and
            // ScreenUpdating whether or not the search failed.
            try
            {
                buttonSearch_Click(null);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                PrivUtilTools.SetApplicationCursorWait(false);
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }
        }


        /// <summary>
        /// This uses the same wrapper pattern and forwards to buttonSearch_W_Click.
        /// </summary>
        public void commandBarbtnSearch_W_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                buttonSearch_W_Click(null);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                PrivUtilTools.SetApplicationCursorWait(false);
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }
        }
    }
}
