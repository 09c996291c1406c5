/*
 * Part of the ribbon class: it reads cell values with a zero default, saves a quotation-template
 * DataSet through the shared m_DataLayer while reporting progress on the shared _bw background
 * worker, and moves the active sheet's selection to a row worked out from SCMData. Errors in the
 * two action methods are logged through log rather than thrown.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;

using System.Web;
using Microsoft.Win32;

using NetServ.Net.Json;
using NDde;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using Microsoft.CSharp;
using Microsoft.Office.Tools.Ribbon;

using l = Velnera.Utils;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Properties;
using Velnera.Common;
using AdjustPriceControl;
using Excel = Microsoft.Office.Interop.Excel;

using ScmClient.Components;
using Xilium.CefGlue.WindowsForms;
using System.Net.NetworkInformation;
using ResultStatus = ScmClient.Components.ResultStatus;


namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {

        public object GetRangeValue(Excel.Range rangePrice)
        {
            // An empty-string cell value becomes 0, and so does a null range; any other value,
            // including null, is returned as it is.
            return ((null == rangePrice) || (string.Empty == rangePrice.Value as string)) ? 0 : rangePrice.Value;
        }

        #region 更新报价模板
        private void Submit(DataSet ds)
        {
            try
            {
                DataLayerResult result = m_DataLayer.UpdateProjectTemplateBomDataSet(ds);
                // A non-successful result only shows a warning; progress 85 is still reported
                // afterwards.
                if (ScmClient.Components.GlobalDefine.CheckResult(result) != ScmClient.Components.ResultStatus.Successful)
                {
                    l.MyMessageBox.MessageBoxShowWarning("报错模板失败！");
                }
                // This needs _bw to allow progress reports, so Submit is expected to run from that
                // worker's work.
                _bw.ReportProgress(85);
            }
            catch (Exception ex)
            {
                // An exception skips the progress report and is only logged, so the caller gets no
                // signal of failure.
                log.Error(null, ex);
            }
        }
        #endregion

        public void SelectLastCabinet()
        {
            try
            {
                if (Globals.ThisAddIn.Application.ActiveWorkbook == null) return;
                string scmid = CommonClass.GetSCMID(Globals.ThisAddIn.Application.ActiveSheet);
                // Each early return leaves the current selection unchanged.
                if (string.IsNullOrEmpty(scmid)) return;

                SCMData scmdata = SCMData.GetSCMDATA();
                if (scmdata == null) return;

                if (!scmdata.Folders.ContainsKey(scmid)) return;
                // The row is Data_Start plus the cabinet count: with Data_Start 5 and three
                // cabinets, row 8, column B is selected.
                int row = scmdata.Folders[scmid].Data_Start + scmdata.Folders[scmid].Cabinets.Count;
                Globals.ThisAddIn.Application.ActiveSheet.Range[Globals.ThisAddIn.Application.ActiveSheet.Cells[row, 2], Globals.ThisAddIn.Application.ActiveSheet.Cells[row, 2]].Select();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
