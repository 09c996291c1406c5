/*
 * Builds an editable parts-by-cabinet summary sheet from the project's BOM data and writes the
 * user's quantity edits back into the cabinet worksheets. The form hosts a CEF browser whose page
 * calls into C# through JsEvent, which forwards to btnRedistr_Click and btnAdjustBom_Click.
 * CreateBomDistribution fills the summary sheet and the static caches _dtBom, _dtDistr and
 * _lsCabinet. AdjustBom, through GetBomDistrData, compares the sheet against the cached baseline
 * and rewrites, blanks, deletes or adds BOM rows on each folder sheet. The caches are shared
 * static state, so CreateBomDistribution must run before AdjustBom; they are cleared after a
 * successful update and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Components;
using System.Data;
using System.IO;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Properties;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Velnera.Common.DTO;
using Utils.cef;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace ExcelAddIn4Scm.Adjust
{
    /// <summary>
    /// Borderless host form for the quantity-adjustment page. Most of its state is static, so the
    /// cached data outlives a single call and is shared by every instance.
    /// </summary>
    public class frmAdjustBomByDistr : ExcelAddIn4Scm.Common.BaseForm
    {
        /// <summary>
        /// Cleared by btnRedistr_Click. While it is false, btnAdjustBom_Click shows a message and
        /// does nothing else.
        /// </summary>
        public bool IsEdited = false;
        /// <summary>
        /// Cleared in the constructor. When it is set at close time, its worksheet and the range
        /// are selected again.
        /// </summary>
        public static Range _lastRange = null;
        private CefWebBrowser webBrowser;
        /// <summary>
        /// Ids of visible cabinets in summary-sheet column order: entry j belongs to sheet column 7
        /// + j, so the first cabinet is in column G.
        /// </summary>
        public static string[] arrCabinetId = null;
        private readonly static log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmAdjustBomByDistr));
        /// <summary>
        /// Number of distinct parts, which is also the number of data rows below the six header
        /// rows.
        /// </summary>
        public static int bomCount = 0;
        /// <summary>
        /// Baseline quantity for every part and cabinet pair when the sheet was built, including
        /// zero quantities. Every entry has Status 0 until GetBomDistrData compares it with the
        /// edited sheet.
        /// </summary>
        private static List<BomDistr> _dtDistr;
        private class BomDistr
        {
            public string CabinetId;
            public string FolderId;
            public string BomName;
            public string BomModel;
            public string BomManufacturer;
            public double Number;
            /// <summary>
            /// CreateBomDistribution sets 0 as the value for an unchanged baseline entry. AdjustBom
            /// acts only on 1, 2 and 3.
            /// </summary>
            public int Status;//1-------是新增，原来没有     2-------是修改    3-------是删除，原来有
        }
        /// <summary>
        /// Back-end BOM rows sorted by manufacturer, then name, then model. AdjustBom finds row
        /// positions on the sheet through each row's F_OrderID.
        /// </summary>
        private static List<BOMData> _dtBom;
        /// <summary>
        /// Holds the same ids as arrCabinetId, in the same order. GetBomDistrData relies on this
        /// order to read cabinet j from column 7 + j.
        /// </summary>
        private static List<string> _lsCabinet;
        /// <summary>
        /// LoadEnd compares only the file name of this path, ignoring case, to recognise when the
        /// inner page has loaded.
        /// </summary>
        string _url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmAdjustBomByDistr.html");

        /// <summary>
        /// 初始化 
        /// </summary>
        public frmAdjustBomByDistr()
        {
            // Resets statics left over from an earlier form so that closing this one does not
            // reselect a stale range.
            _lastRange = null;
            arrCabinetId = null;
            InitializeComponent();

            if (this.webBrowser == null)
            {
                // The browser always starts on the shared outer page. LoadEnd then loads the
                // form-specific page into it.
                webBrowser = new CefWebBrowser();
                webBrowser.StartUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html");
                webBrowser.Dock = DockStyle.Fill;
                this.Controls.Add(webBrowser);

                ((JsEvent)CefHelper.JsEventDic["frmAdjustBomByDistr"]).frmAdjustBomByDistr = this;
                ((JsEvent)CefHelper.JsEventDic["frmAdjustBomByDistr"]).form = this;
                ((JsEvent)CefHelper.JsEventDic["frmAdjustBomByDistr"]).Url = _url;
                // The entries above register this instance in the shared JsEvent entry, so calls
                // from the page reach this form. The LoadEnd handler runs the two-step load
                // sequence.
                webBrowser.LoadEnd += webBrowser_LoadEnd;
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html"));
            }
        }

        /// <summary>
        /// Runs after each frame finishes loading. When the outer page finishes, the handler binds
        /// the page's event object and calls navigate(). When a frame whose file name matches _url
        /// finishes, it calls the inner frame's btnRedistr_Click so the summary is generated as the
        /// page opens.
        /// </summary>
        void webBrowser_LoadEnd(object sender, LoadEndEventArgs e)
        {
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                string script = "MainFrameEvent = frmAdjustBomByDistr;";
                script += "navigate();";
                ExecuteJavascript(script);
            }
            if (Path.GetFileName(e.Frame.Url).ToLower() == Path.GetFileName(_url).ToLower())
            {
                try
                {
                    // A script failure here is ignored so that the load handler never throws into
                    // the browser's event.
                    this.ExecuteJavascript("frame1.contentWindow.btnRedistr_Click();");
                }
                catch (Exception)
                { 
                }
            }
        }

        /// <summary>
        /// 执行JS
        /// </summary>
        /// <param name="script"></param>
        private void ExecuteJavascript(string script)
        {
            // Scripts always run in the main frame. The inner page is reached through
            // frame1.contentWindow inside the script text.
            CefFrame frame = this.webBrowser.Browser.GetMainFrame();
            frame.ExecuteJavaScript(script, frame.Url, 0);
        }

        /// <summary>
        /// BOM表数量调整
        /// </summary>
        public void btnAdjustBom_Click()
        {
            // Each early exit calls btnAdjustBom_Click_End so the page can restore its button
            // state.
            if (!IsEdited)
            {
                PrivUtilTools.MessageBoxShowInformation("您还没有调整元件数量，请先调整后更新!");
                this.ExecuteJavascript("frame1.contentWindow.btnAdjustBom_Click_End();");
                return;
            }
            if (SCMData.GetSCMDATA() == null)//判断地址栏不是记录单，则提示。
            {
                PrivUtilTools.MessageBoxShowInformation("请在工程所在的Excel中调整元件数量!");
                this.ExecuteJavascript("frame1.contentWindow.btnAdjustBom_Click_End();");
                return;
            }
            // The background flag and batch flag are set only for the length of the update.
            // SetExcelStatusBarText then replaces the temporary status text.
            RibbonScm.mInstance.IsUpdataBackground = true;
            Globals.ThisAddIn.Application.StatusBar = "正在更新...";
            // Detaching Activated keeps the handler from reactivating the summary sheet while the
            // update changes sheets. AdjustBom attaches it again only when it fails.
            this.Activated -= new EventHandler(frmAdjustBomByDistr_Activated);
            ConfigCache.IsBatExecute = false;
            // AdjustBom catches its own exceptions, so the restore steps below always run.
            AdjustBom(null);
            RibbonScm.mInstance.IsUpdataBackground = false;
            RibbonScm.mInstance.SetExcelStatusBarText();
            ConfigCache.IsBatExecute = false;
            RibbonScm.mInstance._buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Range)Globals.ThisAddIn.Application.Selection);
            // The cached data is kept only when the update failed, so the form stays open for a retry.
            if (_dtDistr != null) return;

            // Closing raises FormClosed, which clears the caches and reselects _lastRange.
            this.Close();            
        }

        /// <summary>
        /// Applies the summary-sheet edits to the project. For each folder sheet it makes three
        /// passes over one Formula array (changed quantities, then rows to delete, then blanking
        /// removed rows), writes the array back, deletes rows, and finally appends parts that are
        /// new to a cabinet. On success it deletes the summary sheet and nulls the caches. On
        /// failure it logs the error, shows it, reattaches Activated and keeps the caches.
        /// </summary>
        private void AdjustBom(DoWorkEventArgs e1)
        {
            try
            {

                #region 编辑后的bom统计
                // Returns copies of the baseline with Status and Number updated from the sheet.
                List<BomDistr> editList = GetBomDistrData();
                // The price type only decides which price formula goes into blanked rows.
                int PriceType = Cabinet.GetPriceType(Globals.ThisAddIn.Application.ActiveWorkbook);//计价方式：1-抵扣率计价，2-单价计价
                //将后台数据放到集合中
                Dictionary<string, List<BOMData>> dicBom = new Dictionary<string, List<BOMData>>();
                // Holds the first BOM row of each part across all cabinets and serves as the
                // template when that part is added to a cabinet that did not have it. dicBom
                // groups every row of a part within one cabinet, in sorted order.
                Dictionary<string, BOMData> bomTypeDic = new Dictionary<string, BOMData>();
                foreach (BOMData bom in _dtBom)
                {
                    // Trimmed name|model|manufacturer. dicBom prefixes the cabinet id, for example
                    // "C1|Relay|R2|Maker", which is the same key format GetBomDistrData builds.
                    string id = bom.F_Name.Trim() + "|" + bom.F_Model.Trim() + "|" + bom.F_Manufacturer.Trim();
                    if (!bomTypeDic.ContainsKey(id)) bomTypeDic.Add(id, bom);
                    id = bom.F_ProjectTree_ID.ToString() + "|" + id;
                    if (!dicBom.ContainsKey(id)) dicBom.Add(id, new List<BOMData>());
                    dicBom[id].Add(bom);
                }
                // Edits grouped by folder drive the per-sheet passes. Edits grouped by cabinet
                // drive the adding of new parts.
                Dictionary<string, List<BomDistr>> dicFolderBomDistr = new Dictionary<string, List<BomDistr>>();
                Dictionary<string, List<BomDistr>> dicCabinetBomDistr = new Dictionary<string, List<BomDistr>>();

                foreach (BomDistr item in editList)
                {
                    if (!dicFolderBomDistr.ContainsKey(item.FolderId))
                    {
                        dicFolderBomDistr.Add(item.FolderId, new List<BomDistr>());
                    }
                    dicFolderBomDistr[item.FolderId].Add(item);

                    if (!dicCabinetBomDistr.ContainsKey(item.CabinetId))
                    {
                        dicCabinetBomDistr.Add(item.CabinetId, new List<BomDistr>());
                    }
                    dicCabinetBomDistr[item.CabinetId].Add(item);
                }
                SCMData scmdata = SCMData.GetSCMDATA();
                foreach (Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    // Sheets that are not project sheets return null and are skipped.
                    string folderId = CommonClass.GetSCMID(ws);
                    if (folderId == null) continue;

                    // The Formula array is 1-based, and startIndex turns its row numbers into
                    // sheet rows. For a used range that starts at row 3, startIndex is 2, so array
                    // row 5 is sheet row 7.
                    object[,] formulaArray = ws.UsedRange.Formula as Object[,];
                    int startIndex = ws.UsedRange.Row - 1;
                    // Only sheets whose folder has edits are read and written back.
                    if (dicFolderBomDistr.ContainsKey(folderId))
                    {
                        #region 先将编辑后的数量放到C列
                        foreach (BomDistr item in dicFolderBomDistr[folderId])
                        {
                            if (item.Status == 2)
                            {
                                string id = item.CabinetId.Trim() + "|" + item.BomName.Trim() + "|" + item.BomModel.Trim() + "|" + item.BomManufacturer.Trim();
                                if (dicBom.ContainsKey(id))
                                {
                                    // Only the first row of this part in the cabinet takes the
                                    // edited quantity. Other rows of the same part in that cabinet
                                    // are set to 0, so the cabinet total equals the edited value.
                                    // F_OrderID indexes the 1-based used-range array directly.
                                    for (int k = 0; k < dicBom[id].Count; k++)
                                    {
                                        formulaArray[dicBom[id][k].F_OrderID, CabinetColumn.numbersColumn] = k == 0 ? item.Number : 0;
                                    }
                                }
                            }
                        }
                        #endregion

                        #region 删除标注行
                        // Sheet row numbers of removed parts that can be deleted outright.
                        List<int> rowIndexList = new List<int>();
                        foreach (BomDistr item in dicFolderBomDistr[folderId])
                        {
                            // A removed row is queued for deletion only when the array rows at
                            // F_OrderID - 1 and F_OrderID + 1 both hold a name, model or
                            // manufacturer. In other words, it is deleted only when filled part
                            // rows sit on both sides. A removed row at the edge of the block is
                            // kept and only blanked by the next pass.
                            if (item.Status == 3)
                            {
                                string id = item.CabinetId.Trim() + "|" + item.BomName.Trim() + "|" + item.BomModel.Trim() + "|" + item.BomManufacturer.Trim();
                                if (dicBom.ContainsKey(id))
                                {
                                    foreach (BOMData bom in dicBom[id])
                                    {
                                        object temp = formulaArray[bom.F_OrderID - 1, CabinetColumn.nameColumn];
                                        object temp1 = formulaArray[bom.F_OrderID - 1, CabinetColumn.modelColumn];
                                        object temp2 = formulaArray[bom.F_OrderID - 1, CabinetColumn.manufacturerColumn];
                                        object temp3 = formulaArray[bom.F_OrderID + 1, CabinetColumn.nameColumn];
                                        object temp4 = formulaArray[bom.F_OrderID + 1, CabinetColumn.modelColumn];
                                        object temp5 = formulaArray[bom.F_OrderID + 1, CabinetColumn.manufacturerColumn];
                                        if ((temp != null && temp.ToString().Trim() != "") || (temp1 != null && temp1.ToString().Trim() != "") || (temp2 != null && temp2.ToString().Trim() != ""))
                                        {
                                            if ((temp3 != null && temp3.ToString().Trim() != "") || (temp4 != null && temp4.ToString().Trim() != "") || (temp5 != null && temp5.ToString().Trim() != ""))
                                            {
                                                rowIndexList.Add(bom.F_OrderID + startIndex);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region 统计数量=0和修改的BOM，插入一行，输入物料信息
                        // Blanks every removed row, including those queued for deletion, clearing
                        // the text columns and writing formulas that show nothing while columns B
                        // and C are empty.
                        foreach (BomDistr item in dicFolderBomDistr[folderId])
                        {
                            if (item.Status == 3)
                            {
                                string id = item.CabinetId.Trim() + "|" + item.BomName.Trim() + "|" + item.BomModel.Trim() + "|" + item.BomManufacturer.Trim();
                                if (dicBom.ContainsKey(id))
                                {
                                    foreach (BOMData bom in dicBom[id])
                                    {
                                        int indexN = bom.F_OrderID + startIndex;
                                        string indexStr = indexN.ToString();

                                        // For a sheet row of 12 this gives
                                        // =IF(AND(B12="",C12=""),"",1). It shows 1 once the row
                                        // gets a name or model.
                                        string numbers = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",1)", indexStr, indexStr);
                                        string price = "";
                                        // With price type 1 the market price is M*L*N; with any
                                        // other type it is M*L.
                                        if (PriceType == 1)
                                        {
                                            price = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",M{2}*L{3}*N{4})",
                                                indexStr, indexStr, indexStr, indexStr, indexStr);
                                        }
                                        else
                                        {
                                            price = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",M{2}*L{3})",
                                                indexStr, indexStr, indexStr, indexStr);
                                        }
                                        string totalPrice = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",F{2}*G{3})",
                                            indexStr, indexStr, indexStr, indexStr);
                                        string costPrice = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",M{2}*N{3})",
                                            indexStr, indexStr, indexStr, indexStr);
                                        string totalCostPrice = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",J{2}*F{3})",
                                            indexStr, indexStr, indexStr, indexStr);
                                        string type = string.Format("=IF(AND(B{0}=\"\",C{1}=\"\"),\"\",\"元件\")", indexStr, indexStr);
                                        formulaArray[bom.F_OrderID, CabinetColumn.nameColumn] = "";
                                        formulaArray[bom.F_OrderID, CabinetColumn.modelColumn] = "";
                                        formulaArray[bom.F_OrderID, CabinetColumn.manufacturerColumn] = "";
                                        formulaArray[bom.F_OrderID, CabinetColumn.unitColumn] = "";
                                        formulaArray[bom.F_OrderID, CabinetColumn.numbersColumn] = numbers;
                                        formulaArray[bom.F_OrderID, CabinetColumn.market_PriceColumn] = price;
                                        formulaArray[bom.F_OrderID, CabinetColumn.remarkColumn] = "";
                                        // The same show-1-when-filled formula goes into both
                                        // discount columns.
                                        formulaArray[bom.F_OrderID, CabinetColumn.quotingDiscountColumn] = numbers;
                                        formulaArray[bom.F_OrderID, CabinetColumn.marked_PriceColumn] = "";
                                        formulaArray[bom.F_OrderID, CabinetColumn.discountColumn] = numbers;
                                        formulaArray[bom.F_OrderID, CabinetColumn.totalPriceColumn] = totalPrice;
                                        formulaArray[bom.F_OrderID, CabinetColumn.costPriceColumn] = costPrice;
                                        formulaArray[bom.F_OrderID, CabinetColumn.totalCostPriceColumn] = totalCostPrice;
                                        formulaArray[bom.F_OrderID, CabinetColumn.typeColumn] = type;
                                    }
                                }
                            }
                        }
                        #endregion

                        // The whole array is written back before any row is deleted, because
                        // deleting shifts the rows below it.
                        ws.UsedRange.Formula = formulaArray;
                        // Rows are sorted ascending and deleted from the last one back. For rows 8
                        // and 12, row 12 goes first, so row 8 still points at the right row.
                        rowIndexList.Sort();
                        for (int i = rowIndexList.Count - 1; i > -1; i--)
                        {
                            ws.Rows[rowIndexList[i], Type.Missing].Delete();
                        }

                        #region 统计新增加BOM，添加
                        // Additions are handled per cabinet. An added part is applied only if it
                        // exists somewhere in the back-end BOM, because the new row copies its
                        // fields from bomTypeDic.
                        foreach (Cabinet cabinet in scmdata.Folders[folderId].Cabinets)
                        {
                            int orderId = -1;
                            if (dicCabinetBomDistr.ContainsKey(cabinet.F_ProjectTree_ID))
                            {
                                foreach (BomDistr item in dicCabinetBomDistr[cabinet.F_ProjectTree_ID])
                                {
                                    if (item.Status == 1)
                                    {
                                        string id = item.BomName.Trim() + "|" + item.BomModel.Trim() + "|" + item.BomManufacturer.Trim();
                                        if (bomTypeDic.ContainsKey(id))
                                        {
                                            // The insert position is computed once per cabinet, at
                                            // its first addition. The scan finds the last row of
                                            // the cabinet's named range, from array row 2 onward,
                                            // that holds any part text; orderId becomes that row
                                            // minus one. For example, a last filled row of 9 gives
                                            // orderId 8.
                                            if (orderId == -1)
                                            {
                                                orderId = 0;
                                                // Reusing formulaArray is harmless here because the
                                                // sheet's array has already been written back.
                                                formulaArray = cabinet.DataName.RefersToRange.Value2;
                                                for (int i = 2; i < formulaArray.GetUpperBound(0); i++)
                                                {
                                                    object temp = formulaArray[i, CabinetColumn.nameColumn];
                                                    object temp1 = formulaArray[i, CabinetColumn.modelColumn];
                                                    object temp2 = formulaArray[i, CabinetColumn.manufacturerColumn];
                                                    if ((temp != null && temp.ToString().Trim() != "") || (temp1 != null && temp1.ToString().Trim() != "") || (temp2 != null && temp2.ToString().Trim() != ""))
                                                    {
                                                        orderId = i - 1;
                                                    }
                                                }
                                            }
                                            // The new row takes names, prices and discounts from
                                            // the template row, the quantity from the edit, and
                                            // orderId + 1 as its order. After each AddBOM the
                                            // position moves down by one, so several additions
                                            // stack in sequence.
                                            BomDTO bomd = new BomDTO(
                                                bomTypeDic[id].F_BOM_ID, bomTypeDic[id].F_ProjectTree_ID, Guid.Empty, orderId + 1, bomTypeDic[id].F_Name, bomTypeDic[id].F_Model, bomTypeDic[id].F_Unit,
                                            item.Number, bomTypeDic[id].F_Manufacturer, "", bomTypeDic[id].F_Marked_Price, bomTypeDic[id].F_Discount, bomTypeDic[id].F_Cost_Price, 0, bomTypeDic[id].F_Market_Price, 0,
                                            "", DataType.BOM, DataSourcesType.Manual, "", "", Guid.Empty, IsSecondary.Main, bomTypeDic[id].F_OrderNO, Guid.Empty, Guid.Empty, bomTypeDic[id].F_Remark, bomTypeDic[id].F_Type);
                                            bomd.F_QuoteDiscount = bomTypeDic[id].F_QuoteDiscount;
                                            RibbonScm.mInstance.AddBOM(
                                                bomd, cabinet, ws, bomd.F_QuoteDiscount, bomd.F_OrderNO, orderId);
                                            orderId++;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                #endregion

                // Alerts are turned off so that deleting the summary sheet does not ask for
                // confirmation. Nulling the caches afterwards tells btnAdjustBom_Click that the
                // update succeeded.
                PrivUtilTools.SetApplicationDisplayAlerts(false);
                foreach (Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    if (ws.Name == "元件汇总分布表")
                    {
                        ws.Delete();
                    }
                }
                PrivUtilTools.SetApplicationDisplayAlerts(true);
                _dtDistr = null;
                _dtBom = null;
                _lsCabinet = null;
            }
            catch (Exception ex1)
            {
                // The caches stay filled, so the form stays open and a retry can reuse them.
                log.Error(null, ex1);
                PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex1.Message);
                this.Activated -= new EventHandler(frmAdjustBomByDistr_Activated);
                this.Activated += new EventHandler(frmAdjustBomByDistr_Activated);
                this.ExecuteJavascript("frame1.contentWindow.btnAdjustBom_Click_End();");
            }
        }

        /// <summary>
        /// 获取编辑后的BOM汇总分布表中的数据
        /// </summary>
        /// <returns></returns>
        private List<BomDistr> GetBomDistrData()
        {
            // Copies are built so that marking statuses never changes the cached baseline. A null
            // _dtDistr makes the foreach throw, so CreateBomDistribution must have run first.
            List<BomDistr> bomList = new List<BomDistr>();
            foreach (BomDistr bomDistr1 in _dtDistr)
            {
                BomDistr bomDistr2 = new BomDistr();
                bomDistr2.CabinetId = bomDistr1.CabinetId;
                bomDistr2.FolderId = bomDistr1.FolderId;
                bomDistr2.BomName = bomDistr1.BomName;
                bomDistr2.BomModel = bomDistr1.BomModel;
                bomDistr2.BomManufacturer = bomDistr1.BomManufacturer;
                bomDistr2.Number = bomDistr1.Number;
                bomDistr2.Status = bomDistr1.Status;
                bomList.Add(bomDistr2);
            }

            //从活动表中获取，不一定当前活动表就是生成表格
            Worksheet distrWs = null;
            foreach (Worksheet item in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (item.Name == "元件汇总分布表")
                {
                    distrWs = item;
                    break;
                }
            }
            // Without a summary sheet every copy keeps Status 0, and AdjustBom then changes
            // nothing.
            if (distrWs == null) return bomList;
            Dictionary<string, double> dicNew = new Dictionary<string, double>();
            object[,] values = distrWs.UsedRange.Value2 as object[,];
            // Data starts at sheet row 7, with the part in columns 2 to 4 and cabinet j in column
            // 7 + j. Array rows match sheet rows while the used range begins at row 1, and the
            // header is written there.
            for (int i = 7; i <= values.GetUpperBound(0); i++)
            {
                string bomName = values[i, 2] == null ? "" : values[i, 2].ToString().Trim();
                string bomModel = values[i, 3] == null ? "" : values[i, 3].ToString().Trim();
                string bomManufacturer = values[i, 4] == null ? "" : values[i, 4].ToString().Trim();
                if (!(bomName == "" && bomModel == "" && bomManufacturer == ""))
                {
                    for (int j = 0; j < _lsCabinet.Count; j++)
                    {
                        string key = _lsCabinet[j].Trim() + "|" + bomName.Trim() + "|" + bomModel.Trim() + "|" + bomManufacturer.Trim();
                        double n = 0;
                        // Blank cells count as 0, text that TryParse rejects leaves n at 0, and
                        // negative numbers are clamped to 0.
                        if (values[i, 7 + j] != null && values[i, 7 + j].ToString().Trim() != "")
                        {
                            double.TryParse(values[i, 7 + j].ToString().Trim(), out n);
                            if (n < 0) n = 0;
                        }
                        
                        // If a part appears on two rows, the first row's quantities are used.
                        if (!dicNew.ContainsKey(key))
                        {
                            dicNew.Add(key, n);
                        }
                    }
                }
            }

            // Gives each pair its status by comparing the sheet value with the baseline. Baseline
            // 0 to 3 gives Status 1. Baseline 2 to 5 or 4 to 1 gives Status 2. Baseline 4 to 0
            // gives Status 3. Equal values keep Status 0. A pair whose part row is gone from the
            // sheet gets Status 3 and keeps its old number.
            foreach (BomDistr item in bomList)
            {
                double num = item.Number;
                string key = item.CabinetId.Trim() + "|" + item.BomName.Trim() + "|" + item.BomModel.Trim() + "|" + item.BomManufacturer.Trim();
                if (dicNew.ContainsKey(key))
                {
                    if (dicNew[key] > num)//修改
                    {
                        if (num == 0)//新数量>0，原来数量=0
                        {
                            item.Status = 1;
                        }
                        else//新数量>0，原来数量>0
                        {
                            item.Status = 2;
                        }
                        item.Number = dicNew[key];

                    }
                    else if (dicNew[key] < num)
                    {
                        if (dicNew[key] == 0)
                        {
                            item.Status = 3;
                        }
                        else
                        {
                            item.Status = 2;
                        }
                        item.Number = dicNew[key];
                    }
                }
                else
                {
                    item.Status = 3;
                }
            }
            return bomList;
        }

        /// <summary>
        /// 重新分布BOM 按当前所选中的列
        /// </summary> 
        public void btnRedistr_Click()
        {
            try
            {
                // A COMException here ends the regeneration with a warning and tells the page the
                // action has finished.
                IsEdited = false;
                ConfigCache._ExcelHelper.ResetEntryMode();
                PrivUtilTools.SetApplicationDisplayAlerts(false);
            }
            catch (System.Runtime.InteropServices.COMException ex1)
            {
                log.Error(ex1);
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                this.ExecuteJavascript("frame1.contentWindow.btnRedistr_Click_End();");
                return;
            }
            ConfigCache.IsBatExecute = false;
            Globals.ThisAddIn.Application.StatusBar = string.Format("{0}", "正在准备生成...");
            this.Activated -= new EventHandler(frmAdjustBomByDistr_Activated);
            // Rebuilds the summary inside the active workbook. Activated is removed before it is
            // added so the handler is never attached twice.
            CreateBomDistribution(false);
            this.Activated -= new EventHandler(frmAdjustBomByDistr_Activated);
            this.Activated += new EventHandler(frmAdjustBomByDistr_Activated);
            this.ExecuteJavascript("frame1.contentWindow.btnRedistr_Click_End();");
        }

        #region 生成元件分布汇总表
        /// <summary>
        /// Builds the summary sheet from the report template, either in a new saved workbook (true)
        /// or appended after the last sheet of the active workbook (false). Only the in-workbook
        /// mode keeps the caches for AdjustBom and adds cabinet hyperlinks. The finally block
        /// always closes the template and restores the ribbon state, even after an early return.
        /// </summary>
        public static void CreateBomDistribution(bool isCreateWorkbook)
        {
            Workbook originalWb = null;
            Workbook distrWb = null;
            Worksheet distrWs = null;
            Workbook wbTemp = null;
            try
            {
                RibbonScm.mInstance.IsUpdataBackground = true;
                #region 初始化数据
                //查找记录，如果报错则返回
                DataSet ds = RibbonScm.mInstance.GetSCMDATA_Sync();

                // No project data means the method stops here; the finally block still runs.
                if (ds == null)
                {
                    PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请在工程所在的Excel中生成报表!");
                    return;
                }
                //获取上一级目录的ID
                ProjectInfoDTO projectInfo = new ProjectInfoDTO(ds.Tables["T_ProjectInfo"].Rows[0]);
                PrivUtilTools.SetApplicationDisplayAlerts(false);
                #region 删除本页所有重复报表内容
                // Any earlier summary sheet is deleted first, so the workbook holds at most one.
                foreach (Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    if (ws.Name == "元件汇总分布表")
                    {
                        ws.Delete();
                    }
                }
                #endregion
                PrivUtilTools.SetApplicationDisplayAlerts(true);
                originalWb = Globals.ThisAddIn.Application.ActiveWorkbook;
                if (isCreateWorkbook)
                {
                    #region 在新的工作簿中查询
                    string name = Globals.ThisAddIn.Application.ActiveWorkbook.FullName;
                    // The new workbook keeps only its first sheet. The template sheet is copied
                    // after it, and that first sheet is then deleted.
                    distrWb = Globals.ThisAddIn.Application.Workbooks.Add();
                    distrWs = distrWb.Worksheets[1] as Worksheet;
                    foreach (Worksheet worksheet in distrWb.Worksheets)
                    {
                        if (worksheet != distrWs)
                            worksheet.Delete();
                    }

                    wbTemp = RibbonScm.mInstance.OpenBomDistributionReportTemplate();
                    (wbTemp.Worksheets[1] as Worksheet).Copy(Type.Missing, distrWs);
                    distrWs = distrWs.Next as Worksheet;
                    distrWs.Previous.Delete();
                    distrWb.SaveAs(
                        ReportHelper.reNameExcel(name, projectInfo, false, 0, "(元件汇总分布表)")
                        , Type.Missing
                        , Type.Missing
                        , Type.Missing
                        , Type.Missing
                        , Type.Missing
                        , XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    #endregion
                }
                else
                {
                    #region 在当前本工作簿中生成
                    int wsCount = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets.Count;
                    Worksheet wsFirst = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[wsCount] as Worksheet;
                    // The template sheet is copied after the last sheet of the active workbook.
                    wbTemp = RibbonScm.mInstance.OpenBomDistributionReportTemplate();
                    (wbTemp.Worksheets[1] as Worksheet).Copy(Type.Missing, wsFirst);
                    distrWs = wsFirst.Next as Worksheet;
                    #endregion
                }
                // The copy is unprotected and its template shapes are removed before the logo goes
                // into cells A1:B2.
                distrWs.Unprotect();
                if (distrWs.Shapes.Count > 0)
                {
                    for (int i = distrWs.Shapes.Count; i >= 1; i--)
                    {
                        distrWs.Shapes.Item(i).Delete();
                    }
                }
                PrivUtilTools.userFilePath = "";
                // userFilePath is cleared first, so an empty value after this call means no logo
                // was found and the bundled image is used instead.
                PrivUtilTools.GetWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, null, "logo");
                if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                {
                    PrivUtilTools.userFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
                }
                if (!string.IsNullOrEmpty(PrivUtilTools.userFilePath) && File.Exists(PrivUtilTools.userFilePath))
                {
                    string newPath = PrivUtilTools.userFilePath;
                    RibbonScm.mInstance.InsertPicture(distrWs.Range[distrWs.Cells[1, 1], distrWs.Cells[2, 2]], distrWs, newPath);                       
                }
                // The factory names are written into the logo cells A1 and A2.
                distrWs.Cells[1, 1].Value2 = projectInfo.F_Factory_Name;
                distrWs.Cells[2, 1].Value2 = projectInfo.F_Factory_EnglishName;
                #endregion
                #region 获取后台记录
                _dtBom = new List<BOMData>();
                SCMData scmdata = SCMData.GetSCMDATA(originalWb);
                CommonClass.GetT_BOM(scmdata, _dtBom,true);
                // Sorting puts all rows of the same part next to each other, which the grouping
                // loop below depends on.
                _dtBom.Sort((BOMData x, BOMData y) => x.F_Manufacturer.CompareTo(y.F_Manufacturer) == 0 ? x.F_Name.CompareTo(y.F_Name) == 0 ? x.F_Model.CompareTo(y.F_Model) : x.F_Name.CompareTo(y.F_Name) : x.F_Manufacturer.CompareTo(y.F_Manufacturer));
                #endregion
                #region 把数据汇总到集合中
                // index ends as the sheet row of the last part. For sorted rows P, P, Q, the parts
                // land on rows 7 and 8, index is 8, and the sequence numbers are 1 and 2. The
                // first row does not increment because all three trackers are still empty.
                int index = 7;//去重后的值
                List<object[]> dataContainer = new List<object[]>();
                int number = 1;
                string name1 = "";
                string model = "";
                string manufacturer = "";
                object[] objArr = new object[5];
                Dictionary<string, double> dicBomCabinetValue = new Dictionary<string, double>();
                foreach (BOMData item in _dtBom)
                {
                    if ((manufacturer.Trim()!=item.F_Manufacturer.Trim()) || (model.Trim() != item.F_Model.Trim() || name1.Trim() != item.F_Name.Trim()))
                    {
                        if (!string.IsNullOrEmpty(manufacturer) || !string.IsNullOrEmpty(model) || !string.IsNullOrEmpty(name1))
                        {
                            index++;
                            number++;
                        }
                        objArr = new object[5];
                        int i = 0;
                        objArr[i++] = number;
                        objArr[i++] = item.F_Name;
                        objArr[i++] = item.F_Model;
                        objArr[i++] = item.F_Manufacturer;
                        // The quantity of the group's first row goes into column 5 only for now; a
                        // SUMPRODUCT formula later replaces it.
                        objArr[i++] = item.F_Numbers;
                        dataContainer.Add(objArr);
                    }
                    name1 = item.F_Name;
                    model = item.F_Model;
                    manufacturer = item.F_Manufacturer;
                    // Sums quantities per cabinet and part. Rows with 2 and 3 of one part in
                    // cabinet C give C's key a total of 5.
                    string bomCabinetKey = item.F_ProjectTree_ID.ToString().Trim() + "|" + name1.Trim()+ "|" + model.Trim()  + "|"+ manufacturer.Trim();
                    if (!dicBomCabinetValue.ContainsKey(bomCabinetKey))
                    {
                        dicBomCabinetValue.Add(bomCabinetKey, 0);
                    }
                    dicBomCabinetValue[bomCabinetKey] += item.F_Numbers;
                }
                object[,] contentArr = new object[dataContainer.Count, 5];
                for (int i0 = 0; i0 < dataContainer.Count; i0++)
                {
                    int i00 = 0;
                    foreach (object a in dataContainer[i0])
                    {
                        contentArr[i0, i00] = a;
                        i00++;
                    }
                }

                distrWs.Range[distrWs.Cells[7, 1], distrWs.Cells[7 + dataContainer.Count - 1, 5]].Value2 = contentArr;
                #endregion
                #region 遍历机柜及BOM，求数量
                //写入机柜信息
                int nameIndex = 7;
                bomCount = dataContainer.Count;
                _dtDistr = new List<BomDistr>();
                List<ProjectTreeDTO> subSheetList = ProjectTreeExSrv.GetFolderAndCabinetDTO(originalWb);
                // Only cabinets with F_isShow equal to 1 get a column.
                int folderCabinetCount = 0;
                foreach (ProjectTreeDTO folder in subSheetList)
                {
                    foreach (ProjectTreeDTO cabinet in folder.subTreeNodeList)
                    {
                        if (cabinet.F_isShow == 1)
                        {
                            folderCabinetCount++;
                        }
                    }
                }
                arrCabinetId = new string[folderCabinetCount];
                string[] folderIdArr = new string[folderCabinetCount];
                _lsCabinet = new List<string>();
                // Array rows 0 to 5 are header rows 1 to 6, and array row 6 + k is part row 7 + k.
                // Each array column is one cabinet, starting at sheet column G.
                object[,] bomDistributionData = new object[6 + bomCount, folderCabinetCount];
                foreach (ProjectTreeDTO item1 in subSheetList)
                {
                    foreach (ProjectTreeDTO cabinet in item1.subTreeNodeList)
                    {
                        if (cabinet.F_isShow == 1)
                        {
                            int j = 0;
                            // Header rows in order: sequence number, F_Name2, model, name,
                            // F_Number (the multiplier used in row 5 of the totals), and a fixed
                            // label.
                            bomDistributionData[j++, nameIndex - 7] = (nameIndex - 6).ToString();
                            bomDistributionData[j++, nameIndex - 7] = cabinet.F_Name2;

                            string code = "所属分类：\n";
                            code += item1.F_Name;
                            // The cell comment on each cabinet's row-2 header shows the folder the
                            // cabinet belongs to.
                            distrWs.Cells[2, nameIndex].AddComment(code);
                            distrWs.Cells[2, nameIndex].Comment.Shape.Width = 130;
                            distrWs.Cells[2, nameIndex].Comment.Shape.Width = 100;

                            bomDistributionData[j++, nameIndex - 7] = cabinet.F_Model;
                            bomDistributionData[j++, nameIndex - 7] = cabinet.F_Name;
                            bomDistributionData[j++, nameIndex - 7] = cabinet.F_Number;
                            bomDistributionData[j++, nameIndex - 7] = "数量";

                            arrCabinetId[nameIndex - 7] = cabinet.F_ProjectTree_ID;
                            folderIdArr[nameIndex - 7] = cabinet.F_ParentID;
                            _lsCabinet.Add(cabinet.F_ProjectTree_ID);
                            nameIndex++;
                        }
                    }
                }
                // The part columns are read back from the sheet. This 1-based array puts sheet row
                // i at i - 6.
                object[,] bomNameModelArr = distrWs.Range[distrWs.Cells[7, 2], distrWs.Cells[index, 4]].Value2;
                for (int i = 7; i <= index; i++)
                {
                    string bomName = bomNameModelArr[i - 6, 1] == null ? "" : bomNameModelArr[i - 6, 1].ToString();
                    string bomModel = bomNameModelArr[i - 6, 2] == null ? "" : bomNameModelArr[i - 6, 2].ToString();
                    string bomManufacturer = bomNameModelArr[i - 6, 3] == null ? "" : bomNameModelArr[i - 6, 3].ToString();
                    for (int j = 0; j < arrCabinetId.Length; j++)
                    {
                        string bomCabinetKey = arrCabinetId[j].Trim() + "|" + bomName.Trim() + "|" + bomModel.Trim() + "|" + bomManufacturer.Trim();
                        double value = 0;
                        if (dicBomCabinetValue.ContainsKey(bomCabinetKey))
                        {
                            value = dicBomCabinetValue[bomCabinetKey];
                        }
                        BomDistr bomDistr = new BomDistr();
                        // Only positive totals are written, so zero cells stay blank. A baseline
                        // entry is recorded for every pair, zeros included, so that added parts
                        // can be detected later.
                        if (value > 0)
                        {
                            bomDistributionData[i - 1, j] = value;  
                            bomDistr.Number = value;
                        }
                        else
                        {
                            bomDistr.Number = 0;  
                        }

                        bomDistr.CabinetId = arrCabinetId[j];
                        bomDistr.FolderId = folderIdArr[j];
                        bomDistr.BomName = bomName;
                        bomDistr.BomModel = bomModel;
                        bomDistr.BomManufacturer = bomManufacturer;
                        bomDistr.Status = 0;
                        _dtDistr.Add(bomDistr); 

                    }
                }
                // Fills rows 1 through 6 + bomCount of columns G through G + cabinets - 1.
                distrWs.Range[distrWs.Cells[1, 7], distrWs.Cells[6 + bomCount, 6 + arrCabinetId.Length]].Value2 = bomDistributionData;
                // Hyperlinks go only into the in-workbook sheet, linking each cabinet's row-4
                // header to that cabinet's table range name.
                if (!isCreateWorkbook)
                {
                    for (int i = 0; i < arrCabinetId.Length; i++)
                    {
                        Range range = distrWs.UsedRange.Cells[4, 7 + i]as Range;
                        distrWs.Hyperlinks.Add(range, "",
                                                    CommonClass.GetRangeName(arrCabinetId[i], CommonClass.RangeNameType.cabinetTable), Type.Missing, Type.Missing);
                    }
                }
                Range lastColumn = distrWs.Columns[nameIndex, Type.Missing] as Range;
                string lastRangeName = lastColumn.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) as string;
                string lastRangeColumn = lastRangeName.Substring(0, lastRangeName.IndexOf(':')).Replace("$", "");
                object[,] sumValues = distrWs.Range[distrWs.Cells[7, 1], distrWs.Cells[index, 5]].Formula;
                for (int i = 1; i <= sumValues.GetUpperBound(0); i++)
                {
                    // Sheet row i + 6 totals each cabinet's quantity times the row-5 multiplier,
                    // for example =SUMPRODUCT(G$5:J$5,G7:J7).
                    sumValues[i, 5] = "=SUMPRODUCT(G$5:" + lastRangeColumn + "$5,G" + (i + 6) + ":" + lastRangeColumn + (i + 6) + ")";
                }                 
                distrWs.Range[distrWs.Cells[7, 1], distrWs.Cells[index, 5]].Formula = sumValues;
                // Adds an AutoFilter on the row-6 header row.
                distrWs.Cells[6, 1].EntireRow.AutoFilter(1, Type.Missing, XlAutoFilterOperator.xlAnd, Type.Missing, true);
                #endregion
            }
            catch (System.Runtime.InteropServices.COMException cox)
            {
                log.Error(cox);
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, cox.Message);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // This one message gets extra advice and the exception is not thrown on. Any other
                // exception is shown and then thrown again to the caller.
                if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {
                    string strTemp1 = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                    PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, strTemp1);
                }
                else
                {
                    PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
                    throw ex;
                }
            }
            finally
            {
                // A new-workbook summary is never adjusted, so its caches are dropped here.
                if (isCreateWorkbook)
                {
                    _dtDistr = null;
                    _dtBom = null;
                    _lsCabinet = null;
                }
                RibbonScm.CloseTemplate(wbTemp);
                RibbonScm.mInstance.IsUpdataBackground = false;
                RibbonScm.mInstance.SetExcelStatusBarText();
                ConfigCache.IsBatExecute = false;
                RibbonScm.mInstance._buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection as Range);
            }
        }
        #endregion

        /// <summary>
        /// Deletes the summary sheet only from the workbook stored in Tag, then clears the caches.
        /// Selecting _lastRange again runs outside the try, so it happens even when the cleanup
        /// fails.
        /// </summary>
        private void frmAdjustBomByDistr_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                PrivUtilTools.SetApplicationDisplayAlerts(false);
                if (sender != null && sender is Form)
                {
                    frmAdjustBomByDistr form = (frmAdjustBomByDistr)sender;
                    if (form.Tag != null && form.Tag is Workbook)
                    {
                        foreach (Worksheet ws in (form.Tag as Workbook).Worksheets)
                        {
                            if (ws.Name == "元件汇总分布表")
                            {
                                ws.Delete();
                            }
                        }
                    }
                }
                PrivUtilTools.SetApplicationDisplayAlerts(true);

                _dtDistr = null;
                _dtBom = null;
                _lsCabinet = null;
                GC.Collect();
            }
            catch (System.Runtime.InteropServices.COMException cox)
            {
                log.Error(cox);
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
            }
            catch (Exception ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
            }
            if (_lastRange != null)
            {
                Worksheet sheet = _lastRange.Worksheet as Worksheet;
                sheet.Select(Type.Missing);
                _lastRange.Select();
            }
        }

        /// <summary>
        /// Whenever the form gains focus, the summary sheet of the active workbook is brought
        /// forward.
        /// </summary>
        private void frmAdjustBomByDistr_Activated(object sender, EventArgs e)
        {
            //从活动表中获取，不一定当前活动表就是生成表格
            foreach (Worksheet item in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (item.Name == "元件汇总分布表")
                {
                    item.Activate();
                    break;
                }
            }
        }

        /// <summary>
        /// Made COM-visible so the page can call these methods. Each method forwards to the form
        /// registered in the constructor.
        /// </summary>
        [ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            public frmAdjustBomByDistr frmAdjustBomByDistr;
            public System.Windows.Forms.Control GetControl()
            {
                return frmAdjustBomByDistr;
            }
            #region JS和C#方法映射
            /// <summary>
            /// BOM表数量调整
            /// </summary>
            public void btnAdjustBom_Click()
            {
                frmAdjustBomByDistr.btnAdjustBom_Click();
            }
            /// <summary>
            /// 重新分布BOM 按当前所选中的列
            /// </summary>
            public void btnRedistr_Click()
            {
                frmAdjustBomByDistr.btnRedistr_Click();
            }
             #endregion
        }

        /// <summary>
        /// Holds designer components. Dispose releases them only when it is called with disposing
        /// set to true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
         
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 104);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmAdjustBomByDistr";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "元件汇总分布数量调整";
            this.Activated += new System.EventHandler(this.frmAdjustBomByDistr_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAdjustBomByDistr_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion   
    }
}
