/*
 * Two Excel ribbon and toolbar handlers. The first reads the model value from the active row on a
 * sheet that either has an SCM ID or is named "元件汇总表". It makes sure the product task pane is
 * showing with its second tab selected, then searches the user's products for that model. The
 * second finds the "元件汇总分布表" sheet and selects whole rows there matching the row spans of the
 * current selection. It then deletes those rows by sending Excel's edit.delete command over a DDE
 * connection.
 */
using System;

using Excel = Microsoft.Office.Interop.Excel;

using Velnera.Common;

using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using System.Drawing.Imaging;
using Microsoft.Office.Interop.Excel;
using System.Web.UI.WebControls;

using System.Windows.Forms;
using DataGridView = System.Windows.Forms.DataGridView;
using FarPoint.Win.Spread;
using System.Web.Security;
using System.Web;
using Aga.Controls.Tree;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Threading;
using NDde.Client;
using AdjustPriceControl;
using System.ServiceModel.Channels;
using SmartHotKey;
using ICSharpCode.SharpZipLib.BZip2;
using System.Collections.Concurrent;
using System.Windows.Forms.VisualStyles;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Core;
using ExcelAddIn4Scm.Components;

namespace ExcelAddIn4Scm
{
    #region RibbonScm 类型
    /// <summary>
    /// RibbonScm 类型
    /// </summary>
    public partial class RibbonScm
    {
        #region SCM按钮
        /// <summary>
        /// SCM按钮事件
        /// </summary>
        /// <param name="ribbonControl">按钮</param>
        public void buttonSearch_W_Click(IRibbonControl ribbonControl)
        {
            string PN = "";
            // With no active cell the handler does nothing, not even showing the message below.
            if (Globals.ThisAddIn.Application.ActiveCell != null)
            {
                Excel.Range firstCell = Globals.ThisAddIn.Application.ActiveCell;
                Excel.Worksheet sheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                // A non-empty SCM ID marks an SCM sheet, and both it and the summary sheet read
                // the model from the same CabinetColumn.modelColumn of the active row; any other
                // sheet leaves PN empty.
                string mode = CommonClass.GetSCMID(sheet);
                if (!string.IsNullOrEmpty(mode))
                {
                    Microsoft.Office.Interop.Excel.Range tmp = sheet.Cells[firstCell.Row, CabinetColumn.modelColumn];
                    // A blank or whitespace-only cell counts as empty, so the value is trimmed
                    // before both the test and the assignment.
                    if (tmp.Value != null && tmp.Value.ToString().Trim() != "")
                    {
                        PN = tmp.Value.ToString().Trim();
                    }
                }
                else if (sheet.Name == "元件汇总表")
                {
                    Excel.Range tmp = sheet.Cells[firstCell.Row, CabinetColumn.modelColumn];
                    if (tmp.Value != null && tmp.Value.ToString().Trim() != "")
                    {
                        PN = tmp.Value.ToString().Trim();
                    }
                }
                if (!string.IsNullOrEmpty(PN))
                {
                    // Calling the toggle handler with a null control is meant to open the pane
                    // when it was never created or is hidden; an already visible pane is left
                    // alone.
                    if (Globals.ThisAddIn._MyCustomTaskPane==null || Globals.ThisAddIn._MyCustomTaskPane.Visible == false)
                    {
                        toggleDq123Product_Click(null);
                    }
                    // Index 1 is the second tab of the pane, which holds myProductControl1 used
                    // for the search.
                    if (_toggleDq123ProductControl.UserTabContol.superTabControl1.SelectedIndex != 1)
                    {
                        _toggleDq123ProductControl.UserTabContol.superTabControl1.SelectedIndex = 1;
                    }
                    _toggleDq123ProductControl.UserTabContol.myProductControl1.SelectMyProducts(PN);
                }
                else
                {
                    // Reached both for an empty model cell and for a sheet that is neither an SCM
                    // sheet nor the summary sheet.
                    PrivUtilTools.MessageBoxShowInformation(this, "请选取型号不为空的元件");
                }
            }

        }

        #endregion

        #region  工具栏事件

        /// <summary>
        /// 恢复按钮（删除）
        /// </summary>
        public void commandBarbtnDeleteElement_Click(
            Microsoft.Office.Core.CommandBarButton Ctrl,
            ref bool CancelDefault)
        {
            try
            {

                Excel.Worksheet adtbySheet = null;//工作表
                // Only the first worksheet whose name matches exactly is used; without one the
                // handler returns before any change.
                foreach (Excel.Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    if (ws.Name == "元件汇总分布表")
                    {
                        adtbySheet = ws;
                        break;
                    }
                }

                if (adtbySheet == null)
                    return;

                Excel.Range selectRange = (Excel.Range)Globals.ThisAddIn.Application.Selection;
                // The flag is set before the deletion is attempted, so it stays set even if the
                // DDE call later fails.
                mInstance._frmAdjustBomByDistr.IsEdited = true;
                Excel._Worksheet _workSheet = adtbySheet as Excel._Worksheet;
                string address = "";
                foreach (Excel.Range area in selectRange.Areas)
                {
                    // Each area adds its first-to-last row span, so areas covering rows 5–7 and
                    // row 10 give "5:7,10:10", which selects entire rows.
                    address += (address == "" ? "" : ",") + area.Row + ":" + (area.Row + area.Rows.Count - 1);
                }
                Globals.ThisAddIn.Application.ScreenUpdating = false;
                // The rows are taken from the active selection but selected on the distribution
                // sheet, so the delete acts on that sheet's rows with the same numbers.
                _workSheet[address].Select();
                {

                    DdeClient newClient2 = new DdeClient("EXCEL", "System");
                    ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                    newClient2.Connect();
                    // Edit.delete works on the current selection, which is why the rows are
                    // selected first; the call passes a timeout argument of 5.
                    newClient2.TryExecute("[edit.delete()]", 5);
                    newClient2.Disconnect();
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and recorded with code 15 and never shown to the user.
                // ScreenUpdating is turned back on in the finally block.
                log.Error(e);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, e.ToString());
            }
            finally
            {
                Globals.ThisAddIn.Application.ScreenUpdating = true;
            }
        }

       
        #endregion


    }
    #endregion
}
