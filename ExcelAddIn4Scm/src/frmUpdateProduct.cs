/*
 * Gathers the component rows that have a non-empty model, from the summary sheet named "元件汇总表" or
 * from cabinet sheets, for the whole workbook or only the selection. It looks up their prices in
 * one lookup and writes the prices back into the worksheets while a small borderless progress
 * dialog is shown. Init must run before the form is shown: it fills _DataList and, only when
 * worksheets may be used from another thread, creates the BackgroundWorker. Load then runs the
 * lookup and write either on that worker or inline on the UI thread. Completion closes the form
 * and, on the summary sheet, marks the adjust-BOM form as edited.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Velnera.Common.DTO;

using ExcelAddIn4Scm.Project;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;

using DataTable = System.Data.DataTable;

namespace ExcelAddIn4Scm
{
    public partial class frmUpdateProduct : System.Windows.Forms.Form
    {
        /// <summary>
        /// My queries GetMyProductAndAppendixs scoped to the current factory and is the only source
        /// whose discounts are written; Dq123 queries GetProductAndAppendixs with the keys alone.
        /// </summary>
        public enum UpdateFrom { My = 1, Dq123 = 2 };
        /// <summary>
        /// All collects every qualifying row; Select collects only rows inside the selectRange
        /// passed to Init.
        /// </summary>
        public enum UpdateArea { All = 1, Select = 2 };

        /// <summary>
        /// Created only in Init, when the list is non-empty and ConfigCache.CanWorksheetUseInThread
        /// holds; otherwise it stays null, which ReportProgress and the cancellation check in the
        /// write loop allow for.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        private UpdateFrom _updateFrom;
        private UpdateArea _updateArea;
        /// <summary>
        /// Filled once by Init and read by the write loop; several entries may share a model and
        /// manufacturer, since keys are deduplicated only when the lookup is built.
        /// </summary>
        private List<Data> _DataList = new List<Data>();
        /// <summary>
        /// An empty SCMID means the row lives on the summary sheet and only column 11 is written;
        /// otherwise SCMID names a folder in SCMData whose worksheet receives the values at
        /// RowIndex.
        /// </summary>
        public class Data
        {
            public DataRow DataRow;
            public string SCMID;
            public int RowIndex;
        }

        /// <summary>
        /// Taken from the first row of T_ProjectEx, so Init needs that table to hold at least one
        /// row.
        /// </summary>
        private Project.ProjectExDTO _projectExDTO;

        public frmUpdateProduct()
        {
            InitializeComponent();

            // Stays disabled until Load knows whether a worker will run.
            buttonXCancel.Enabled = false;
        }
        /// <summary>
        /// A false result means a message has already been shown and no worker was created.
        /// </summary>
        public bool Init(UpdateArea updateArea, UpdateFrom updateFrom, Microsoft.Office.Interop.Excel.Range selectRange)
        {
            _updateArea = updateArea;
            _updateFrom = updateFrom;

            RibbonScm.mInstance.TestWorksheetUseInThread();
            DataSet ds = RibbonScm.mInstance.GetSCMDATA_Sync();
            _projectExDTO = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);

            Microsoft.Office.Interop.Excel.Worksheet sheetActive = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            if (updateArea == UpdateArea.All)
            {
                // Entry iBom of bomSummaryList is paired with t_BOM.Rows[iBom] and Excel row 5 +
                // iBom, e.g. the third entry maps to row 7. This pairing relies on each Insert
                // appending exactly one row. Unlike the other branches, no model check is made
                // here.
                if (sheetActive.Name == "元件汇总表")
                {
                    DataTable t_BOM = DataSetHelper.InitT_BOM();
                    for (int iBom = 0; iBom < RibbonScm.mInstance.bomSummaryList.Count; iBom++)
                    {
                        BomSrv.Insert(RibbonScm.mInstance.bomSummaryList[iBom], t_BOM);
                        _DataList.Add(new Data() { DataRow = t_BOM.Rows[iBom], SCMID = "", RowIndex = 5 + iBom });
                    }
                }
                else
                {
                    // Every sheet with an SCM id is scanned, and each cabinet's BOM rows are taken
                    // in F_OrderID order. A row maps to Excel row Data_Start + F_OrderID - 1, e.g.
                    // Data_Start 10 and order 3 give row 12.
                    DataTable t_BOM = DataSetHelper.InitT_BOM();
                    CommonClass.GetT_BOM(SCMData.GetSCMDATA(), t_BOM);

                    foreach (Worksheet x in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                    {
                        string scmid = CommonClass.GetSCMID(x);
                        if (!string.IsNullOrEmpty(scmid))
                        {
                            foreach (Cabinet cabinet in SCMData.GetSCMDATA().Folders[scmid].Cabinets)
                            {
                                foreach (DataRow dr in t_BOM.Select("F_ProjectTree_ID='" + cabinet.F_ProjectTree_ID + "'", "F_OrderID"))
                                {
                                    if (dr["F_Model"].ToString().Trim() != "")
                                    {
                                        _DataList.Add(new Data() { DataRow = dr, SCMID = scmid, RowIndex = x.Rows[cabinet.Data_Start + int.Parse(dr["F_OrderID"].ToString()) - 1].Row });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For a selection on a cabinet sheet, the BOM table is built from that sheet's
                // folder only.
                string scmid = CommonClass.GetSCMID(sheetActive);
                if (!string.IsNullOrEmpty(scmid))
                {
                    DataTable t_BOM = DataSetHelper.InitT_BOM();
                    CommonClass.GetT_BOM(SCMData.GetSCMDATA().Folders[scmid], t_BOM);
                    foreach (Microsoft.Office.Interop.Excel.Range area in selectRange.Areas)
                    {
                        for (int row = 0; row < area.Rows.Count; row++)
                        {
                            // Each selected row is resolved to its cabinet, and rows outside any
                            // cabinet are skipped. The order id is the inverse of the mapping
                            // above: row 12 with Data_Start 10 gives F_OrderID 3.
                            Cabinet cabinet = Cabinet.GetByRowIndex(sheetActive, area.Row + row);

                            if (cabinet != null)
                            {
                                DataRow[] drs = t_BOM.Select("F_ProjectTree_ID='" + cabinet.F_ProjectTree_ID + "' and F_OrderID=" + (area.Row + row - cabinet.Data_Start + 1));
                                if (drs != null && drs.Length > 0 && drs[0]["F_Model"].ToString().Trim() != "")
                                {
                                    _DataList.Add(new Data() { DataRow = drs[0], SCMID = scmid, RowIndex = area.Row + row });
                                }
                            }
                        }
                    }
                }
                else if (sheetActive.Name == "元件汇总表")
                {
                    // Summary sheet rows are not backed by SCM data, so a BomDTO is built from the
                    // cells. Column 2 supplies the cabinet name, 3 the model, 4 the supplier, 8
                    // the version and 11 the unit price.
                    DataTable t_BOM = DataSetHelper.InitT_BOM();
                    string cabinetName = "";
                    string model = "";
                    string supplier = "";
                    string version = "";
                    double unitPrice = 0;
                    foreach (Microsoft.Office.Interop.Excel.Range area in selectRange.Areas)
                    {
                        for (int row = 0; row < area.Rows.Count; row++)
                        {
                            // A row whose cell in columns 2 to 4 is empty, or whose price is not
                            // numeric, throws here and is skipped by the outer catch.
                            try
                            {
                                cabinetName = sheetActive.Cells[area.Row + row, 2].Value.ToString();
                                model = sheetActive.Cells[area.Row + row, 3].Value.ToString();
                                supplier = sheetActive.Cells[area.Row + row, 4].Value.ToString();
                                // When the version cell has no value, its formula text is used
                                // instead.
                                try
                                {
                                    version = sheetActive.Cells[area.Row + row, 8].Value.ToString();
                                }
                                catch
                                {
                                    version = sheetActive.Cells[area.Row + row, 8].Formula;
                                }

                                // Reset for every row, so an empty price cell gives 0 rather than
                                // the previous row's price.
                                unitPrice = 0;
                                if (sheetActive.Cells[area.Row + row, 11].Value != null)
                                {
                                    unitPrice = double.Parse(sheetActive.Cells[area.Row + row, 11].Value.ToString());
                                }

                                if (model != "" && model != null)
                                {
                                    string F_BomDesc = "";
                                    Velnera.Common.DTO.BomDTO bomDTO = new Velnera.Common.DTO.BomDTO(Guid.Empty, Guid.Empty, Guid.Empty, 0, cabinetName, model, supplier, 0, version, "", unitPrice, 0, 0, 0, 0, 0, "", DataType.Normal, DataSourcesType.手工完成, "", "", Guid.Empty, IsSecondary.非常用料, "", Guid.Empty, Guid.Empty, "", F_BomDesc);

                                    BomSrv.Insert(bomDTO, t_BOM);
                                    // The row just inserted is the last one in t_BOM.
                                    _DataList.Add(new Data() { DataRow = t_BOM.Rows[t_BOM.Rows.Count - 1], SCMID = "", RowIndex = area.Row + row });
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
            }

            // When worksheets cannot be used from a thread, no worker is made and Load runs the
            // work inline.
            if (_DataList.Count > 0)
            {
                if (ConfigCache.CanWorksheetUseInThread)
                {
                    _backgroundWorker = new BackgroundWorker();
                    _backgroundWorker.WorkerReportsProgress = true;
                    _backgroundWorker.WorkerSupportsCancellation = true;
                    _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                    _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
                    _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
                }
            }
            else
            {
                if (updateArea == UpdateArea.All)
                {
                    PrivUtilTools.MessageBoxShowInformation(RibbonScm.mInstance, "没有添加任何型号不为空的元件！");
                }
                else
                {
                    PrivUtilTools.MessageBoxShowInformation(RibbonScm.mInstance, "请选取型号不为空的元件！");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// With thread support, the worker is started unless it is already running. Otherwise the
        /// lookup and write run on the UI thread and the form then closes; Cancel stays disabled
        /// because there is nothing to cancel.
        /// </summary>
        private void frmUpdateProduct_Load(object sender, EventArgs e)
        {
            if (ConfigCache.CanWorksheetUseInThread)
            {
                buttonXCancel.Enabled = true;
                if (!_backgroundWorker.IsBusy)
                {
                    _backgroundWorker.RunWorkerAsync();
                }
            }
            else
            {
                buttonXCancel.Enabled = false;
                _bgWorkerDoWork();
                _bgWorkerCompleted();
            }
        }

        /// <summary>
        /// Runs on the worker thread.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _bgWorkerDoWork();
        }

        /// <summary>
        /// Looks the listed rows up (model and manufacturer) in my products or in the online
        /// catalogue in one call, then writes the price found into each row (the unit price column of
        /// the component summary sheet); from my products the purchase and quoting discounts too. Rows
        /// whose model is not found keep their values.
        /// </summary>
        private void _bgWorkerDoWork()
        {
            // Each distinct model and manufacturer pair becomes one key, joined by "≌". For
            // example, three rows sharing a model and manufacturer send a single key.
            Velnera.Common.DataLayer2 dataLayer = RibbonScm.mInstance.m_DataLayer;
            List<string> keys = new List<string>();
            foreach (Data data in _DataList)
            {
                string key = data.DataRow["F_Model"].ToString().Trim() + "≌" + data.DataRow["F_Manufacturer"].ToString().Trim();
                if (!keys.Contains(key)) keys.Add(key);
            }
            // One round trip for all keys; the answer is read afterwards from
            // dataLayer.DsProductAndAppendix.
            Velnera.Utils.DataLayerResult result = _updateFrom == UpdateFrom.My
                ? dataLayer.GetMyProductAndAppendixs(keys, dataLayer.CurrentFactoryDTO.guid.ToString())
                : dataLayer.GetProductAndAppendixs(keys);
            // Set as soon as the call returns, whether or not it succeeded; Cancel uses it to
            // choose between disposing the worker and waiting for it.
            connectionFinish = true;
            // On failure nothing is written; the completion path still closes the form.
            if (result != Velnera.Utils.DataLayerResult.Success || dataLayer.DsProductAndAppendix == null || dataLayer.DsProductAndAppendix.Tables.Count == 0)
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "获取元件价格失败！");
                return;
            }
            // The label belongs to the UI thread, so it is marshalled through Invoke when this
            // runs on the worker.
            if (InvokeRequired) Invoke(new EventHandler(ShowUpdatingText), this, EventArgs.Empty);
            else ShowUpdatingText(this, EventArgs.Empty);

            DataTable products = dataLayer.DsProductAndAppendix.Tables[0];
            // Discounts are written only for the My source and only when both discount columns
            // came back.
            bool withDiscount = _updateFrom == UpdateFrom.My && products.Columns.Contains("F_Purchase_Discount") && products.Columns.Contains("F_Quoting_Discount");
            SCMData scmData = SCMData.GetSCMDATA();
            int progress = 0;
            // Kept true while cells are written and reset in finally, even if a cell write throws.
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                foreach (Data data in _DataList)
                {
                    // Checked before each row, so rows already written keep their new values after
                    // a cancel.
                    if (_backgroundWorker != null && _backgroundWorker.CancellationPending) break;
                    ReportProgress(ref progress);
                    string model = data.DataRow["F_Model"].ToString().Trim();
                    // The catalogue answers "model≌manufacturer" keys for my products, plain models otherwise.
                    DataRow[] found = products.Select("F_Model='" + (model + "≌" + data.DataRow["F_Manufacturer"].ToString().Trim()).Replace("'", "''") + "'");
                    if (found.Length == 0) found = products.Select("F_Model='" + model.Replace("'", "''") + "'");
                    // Only the first match is used, and a match with an empty price leaves the row
                    // untouched.
                    if (found.Length == 0 || found[0]["F_Price"].ToString() == "") continue;
                    double price = object2double(found[0]["F_Price"]);
                    // Rounds halves away from zero, e.g. 12.5 at 0 decimals becomes 13.
                    if (ConfigCache.IsRound)
                    {
                        price = Math.Round(price, MyConfigCache.NumberDecimal, MidpointRounding.AwayFromZero);
                    }
                    if (data.SCMID == "")
                    {
                        Worksheet summary = (Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["元件汇总表"];
                        summary.Cells[data.RowIndex, 11].Value = price;
                        continue;
                    }
                    Worksheet sheet = scmData.Folders[data.SCMID]._worksheet;
                    sheet.Cells[data.RowIndex, CabinetColumn.marked_PriceColumn].Value = price;
                    if (withDiscount)
                    {
                        sheet.Cells[data.RowIndex, CabinetColumn.discountColumn].Value = object2double(found[0]["F_Purchase_Discount"]);
                        sheet.Cells[data.RowIndex, CabinetColumn.quotingDiscountColumn].Value = object2double(found[0]["F_Quoting_Discount"]);
                    }
                }
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }

        /// <summary>
        /// Null or unparseable input gives 0, e.g. "abc" gives 0 and "12.5" gives 12.5. Parsing
        /// follows the current culture.
        /// </summary>
        private double object2double(object obj)
        {
            double tag = 0;
            if (obj != null)
            {
                double.TryParse(obj.ToString(), out tag);
            }
            return tag;
        }

        /// <summary>
        /// Counts processed rows and reports only when the percentage exceeds the bar's value by
        /// more than 1, which limits cross-thread updates. Without a worker nothing is reported.
        /// </summary>
        private void ReportProgress(ref int progress)
        {
            if (_backgroundWorker != null)
            {
                progress++;
                // Integer division: with 3 rows, progress 1, 2 and 3 give 33, 66 and 100.
                int pv = (int)(progress * 100 / _DataList.Count);
                if ((pv - progressBarX1.Value) > 1)
                {
                    _backgroundWorker.ReportProgress(pv);
                }
            }
        }

        /// <summary>
        /// Raised on the thread that started the worker, which is the UI thread in Load.
        /// </summary>
        private void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBarX1.Value = e.ProgressPercentage;
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _bgWorkerCompleted();
        }

        /// <summary>
        /// Shared by the worker's completion event and the inline path in Load.
        /// </summary>
        private void _bgWorkerCompleted()
        {
            Microsoft.Office.Interop.Excel.Worksheet sheetActive = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            if (sheetActive.Name == "元件汇总表")
            {
                RibbonScm.mInstance._frmAdjustBomProjectClass.IsEdited = true;
            }
            this.Close();
        }
        /// <summary>
        /// Requests cancellation first. If the lookup has already returned, the worker is disposed
        /// and the form closes at once. Otherwise messages are pumped with DoEvents until the
        /// worker finishes, since CancellationPending is only checked in the write loop.
        /// </summary>
        private void buttonXCancel_Click(object sender, EventArgs e)
        {
            buttonXCancel.Enabled = false;
            _backgroundWorker.CancelAsync();
            if (connectionFinish)
            {
                _backgroundWorker.Dispose();
            }
            else
            {
                while (_backgroundWorker.IsBusy)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            this.Close();
        }
        /// <summary>
        /// Written on the worker thread and read on the UI thread by Cancel.
        /// </summary>
        private bool connectionFinish = false;

        /// <summary>
        /// Has the EventHandler shape so it can be passed to Invoke; it is shown only after a
        /// successful lookup, replacing the connecting text.
        /// </summary>
        private void ShowUpdatingText(object sender, EventArgs e)
        {
            labelX1.Text = "表格更新中...";
        }
    }
}
