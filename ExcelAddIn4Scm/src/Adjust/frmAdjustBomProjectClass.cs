/*
 * Builds a merged component summary sheet from a project workbook's folder and cabinet BOM rows,
 * driven from an HTML page hosted in an embedded CEF browser. The constructor loads a main frame
 * page and wires a nested, script-callable bridge object whose methods forward to the form's
 * private handlers; those handlers call back into the page's frame1 iframe when they finish.
 * CreateBomSummaryMethod gathers the rows, merges matching components into the shared
 * bomSummaryList on RibbonScm.mInstance, records conflicting prices, and writes one bulk array
 * plus formulas, cell comments and hyperlinks into a copied template sheet. Closing the form
 * deletes sheets with the summary name again, while the Activated handler brings that sheet back
 * to the front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;
using ExcelAddIn4Scm.Components;
using Velnera.Common.DTO;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Utils;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using log4net;
using Utils.cef;

namespace ExcelAddIn4Scm.Adjust
{
    /// <summary>
    /// 元件价格调整
    /// </summary>
    public partial class frmAdjustBomProjectClass : BaseForm
    {
        /// <summary>
        /// Shared logger for this form type; every catch block in the file writes its exception
        /// here before any message box is shown.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmAdjustBomProjectClass));
        /// <summary>
        /// 上次选中的单元格
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Range _lastRange = null;
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// CEF控件，用于加载页面
        /// </summary>
        private CefWebBrowser webBrowser;
        /// <summary>
        /// Page path handed to the script bridge object in the constructor. The browser itself
        /// starts on Common/MainFrame.html, and the bridge receives this path as its Url.
        /// </summary>
        private string _url = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmAdjustBomProjectClass.html");
        /// <summary>
        /// 工程是否编辑过
        /// </summary>
        public bool IsEdited = false;
        /// <summary>
        /// 工程对应Excel工作表
        /// </summary>
        public Microsoft.Office.Interop.Excel.Workbook _projectWorkbook;
        /// <summary>
        /// 选中机柜ids
        /// </summary>
        private HashSet<string> _selectCabinetID;
        /// <summary>
        /// 选中文件夹ids
        /// </summary>
        private HashSet<string> _selectFolderID;
        /// <summary>
        /// Reset to false at the start of every summary build. Per-row price substitution is
        /// flagged on each BomDTO rather than on this field.
        /// </summary>
        private bool hasPriceModify = false;
        /// <summary>
        /// 当前所有节点，用于前端生成checkbox
        /// </summary>
        public string CurrentNodes;
        /// <summary>
        /// Guard for the Activated handler. It starts true and is cleared once the constructor has
        /// built the node list, so activations raised before that point are ignored.
        /// </summary>
        private bool IsFirst = true;
        /// <summary>
        /// Performs no setup: no designer initialization, no browser and no node list. Handlers
        /// that use webBrowser rely on the other constructor having run.
        /// </summary>
        public frmAdjustBomProjectClass()
        {
        }

        /// <summary>
        /// frmAdjustBomProjectClass构造函数
        /// </summary>
        public frmAdjustBomProjectClass(bool show)
        {
            // 引用cell释放
            _lastRange = null;
            // InitializeComponent must run first because it subscribes the Activated and
            // FormClosed handlers. GetNodes then reads the active workbook, and only after that is
            // IsFirst cleared, so the Activated handler starts reacting.
            InitializeComponent();
            this.CurrentNodes = GetNodes();
            this.IsFirst = false;
            var url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html");
            // In a freshly constructed instance the field is still unset, so the first branch
            // creates the browser. The else branch would reload the main frame in an existing
            // browser instead.
            if (webBrowser == null)
            {
                webBrowser = new CefWebBrowser
                {
                    StartUrl = url
                };

                this.webBrowser.Dock = DockStyle.Fill;
                this.Controls.Add(webBrowser);

                // The bridge is fetched from CefHelper's dictionary under this form's name rather
                // than created here. Its back-references and target Url are overwritten so that
                // later script calls reach this form instance.
                var _event = ((JsEvent)CefHelper.JsEventDic["frmAdjustBomProjectClass"]);
                _event._frmAdjustBomProjectClass = this;
                _event.form = this;
                _event.Url = _url;
                // LoadEnd fires for every frame that finishes loading, including child frames, so
                // the handler filters by file name.
                webBrowser.LoadEnd += new EventHandler<LoadEndEventArgs>(webBrowser_LoadEnd);
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(url);
            }
        }

        private void webBrowser_LoadEnd(object sender, LoadEndEventArgs e)
        {
            // Only the lowercased file name of the finished frame's URL is compared, so the
            // bootstrap script runs when MainFrame.html loads and not when another page finishes.
            // The script assigns the page-side MainFrameEvent variable to the object exposed as
            // frmAdjustBomProjectClass before calling the page's navigate function; that order
            // matters because navigate runs immediately after.
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                string script = "MainFrameEvent = frmAdjustBomProjectClass;";
                script += "navigate();";
                ExecuteJavascript(script);
            }
        }

        /// <summary>
        /// Runs the script in the main frame only, passing that frame's URL as the script origin
        /// and 0 as the start line. The completion callbacks used below reach the iframe named
        /// frame1 through its contentWindow from here.
        /// </summary>
        private void ExecuteJavascript(string script)
        {
            CefFrame frame = webBrowser.Browser.GetMainFrame();
            frame.ExecuteJavaScript(script, frame.Url, 0);
        }

        /// <summary>
        /// JS接口类
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            /// <summary>
            /// frmAdjustBomProjectClass对象
            /// </summary>
            public frmAdjustBomProjectClass _frmAdjustBomProjectClass;

            /// <summary>
            /// 返回frmAdjustBomProjectClass对象
            /// </summary>
            /// <returns></returns>
            public Control GetControl()
            {
                // Returns the form set as the back-reference in the constructor. The value is null
                // if the bridge was never wired to a form.
                return this._frmAdjustBomProjectClass;
            }

            /// <summary>
            /// 获取当前节点
            /// </summary>
            /// <returns></returns>
            public string GetNodes()
            {
                // Hands the page the HTML table rows that GetNodes built at construction time. The
                // string is not rebuilt if worksheets change while the form is open.
                return this._frmAdjustBomProjectClass.CurrentNodes;
            }

            /// <summary>
            /// 完成按钮js调用接口
            /// </summary>
            /// <param name="IsProjectClass">是否生成工程清单</param>
            /// <param name="ids"></param>
            public void ButOk_Click(int IsProjectClass, string ids)
            {
                // JsEvent is nested inside the form, so it can call the form's private handlers
                // directly. ButOk_Click treats IsProjectClass 1 as a restriction to the listed
                // folders and splits ids on '|'.
                this._frmAdjustBomProjectClass.ButOk_Click(IsProjectClass,ids);
            }

            public void frm_CreateBomSummaryClick()
            {
                // Regenerates the summary using whichever folder and cabinet selections the last
                // ButOk_Click stored in the form's fields.
                this._frmAdjustBomProjectClass.frm_CreateBomSummaryClick();
            }

            public void frm_UpdateBomClick()
            {
                // Forwards to the update handler. That handler closes the form when there are
                // edits to apply and otherwise only notifies the page.
                this._frmAdjustBomProjectClass.frm_UpdateBomClick();
            }
        }
        /// <summary>
        /// Stores the page's folder selection in the form fields and then builds the summary in
        /// place in the project workbook. Example: ids "A|B|X", where A and B are folder keys and X
        /// is not, gives the folder set {A, B} and a cabinet set holding every cabinet under A and
        /// B; X is dropped without notice.
        /// </summary>
        private void ButOk_Click(int IsProjectClass, string ids)
        {
            #region 生成工程清单

            if (IsProjectClass == 1)
            {
                // Fresh sets are created on every call, so an earlier selection never leaks into
                // this one. An empty or unmatched ids string leaves both sets empty, which builds
                // a summary with no component rows rather than an all-folder one.
                _selectFolderID = new HashSet<string>();
                _selectCabinetID = new HashSet<string>();

                // Only ids that are keys of SCMData's Folders dictionary count. Each matching
                // folder's cabinets add their F_ProjectTree_ID values, and duplicates are kept
                // out.
                var manager = SCMData.GetSCMDATA();
                foreach (var id in ids.Split('|'))
                {
                    if (manager.Folders.ContainsKey(id))
                    {
                        if (!_selectFolderID.Contains(id))
                        {
                            _selectFolderID.Add(id);
                        }
                        foreach (var item in manager.Folders[id].Cabinets)
                        {
                            if (!_selectCabinetID.Contains(item.F_ProjectTree_ID))
                            {
                                _selectCabinetID.Add(item.F_ProjectTree_ID);
                            }
                        }
                    }
                }
            }
            else
            {
                // Null is the all-folders signal for the builder. Any mode other than 1 therefore
                // summarizes every folder.
                _selectFolderID = null;
                _selectCabinetID = null;
            }
            #endregion
            // IsEdited is cleared before the build, so a later update requires fresh edits.
            IsEdited = false;
            Globals.ThisAddIn.Application.StatusBar = "正在准备生成...";
            // The first false builds into the existing project workbook; the second keeps
            // empty-model components separate per cabinet. The fields are passed by value, so when
            // they are null the builder fills only its own parameters and the fields stay null.
            CreateBomSummaryMethod(false, false, _selectFolderID, _selectCabinetID);
            RibbonScm.mInstance.SetExcelStatusBarText();
            // Only this selection-driven path sets the flag; frm_CreateBomSummaryClick does not
            // touch it.
            RibbonScm.mInstance.ismodelSum = true;
            // Tells the page that the build finished. This also happens after a COM error or the
            // date-format error, which the builder reports itself without throwing; any other
            // exception propagates and skips this callback.
            ExecuteJavascript("frame1.contentWindow.ButOK_Click_End();");
        }

        // 当客户的成本计算方式为市场价=原价*折扣率 的时候需要在表格中放折扣率，
        //需要放置的单元格位于 价格表-》产品型号列下的 名称。
        private void frm_CreateBomSummaryClick()
        {
            // Clears IsEdited before regenerating, so the update handler refuses to run until
            // something is edited again after this build.
            IsEdited = false;
            Globals.ThisAddIn.Application.StatusBar = "正在准备生成...";
            // Detaching the Activated handler during the build stops it from re-activating an old
            // summary sheet while sheets are being deleted and copied.
            this.Activated -= frmAdjustBomProjectClass_Activated;
            CreateBomSummaryMethod(false, false, _selectFolderID, _selectCabinetID);
            // Removing once more and then adding leaves exactly one subscription afterwards,
            // because removing a handler that is not attached does nothing.
            this.Activated -= frmAdjustBomProjectClass_Activated;
            this.Activated += frmAdjustBomProjectClass_Activated;
            RibbonScm.mInstance.SetExcelStatusBarText();
            // Signals the page's iframe that regeneration is done. This callback is reached only
            // when the builder returned without rethrowing.
            ExecuteJavascript("frame1.contentWindow.frm_CreateBomSummaryClick_End();");
        }

        #region 一些计算公式的处理
        /// <summary>
        /// 获取一些计算公式
        /// </summary>
        /// <param name="dto">元器件DTO</param>
        /// <returns></returns>
        public string GetBomDiscountString(BomDTO dto)
        {//市场倍数，返回字符串=折扣率；如果是普通的工程计价返回折扣率
            // Returns the linked price formula for a component, or null. It only looks when the
            // model contains '+' after its first character: "M0+E0" qualifies, while "+M0" (index
            // 0) and "M0" do not. Callers store the result in OrderNO behind a '$' prefix, and the
            // sheet writer later strips the '$' out again when it fills column L.
            string str = null;
            if (dto.F_Model != null && dto.F_Model.IndexOf("+") > 0)
            {
                //当+时说明折扣取的是关联价格，返回关联价格的折扣，如以+：M0+E0为例
                //当前元器件获取关联的价格表的折扣单元格是根据公式的字母来寻找对应的列获取折扣率路径
                SCMData scmData = SCMData.GetSCMDATA(_projectWorkbook);

                // A component whose cabinet id is not in CabinetsDic gets null, the same as any
                // other case that does not match.
                if (scmData.CabinetsDic.ContainsKey(dto.F_ProjectTree_ID))
                {
                    Cabinet md = scmData.CabinetsDic[dto.F_ProjectTree_ID];

                    // The row offset of one means an F_OrderID of 1 reads range row 2, in column
                    // 14. Formula returns the cell's formula text, and only text that, once
                    // trimmed, starts with "=(" is returned; the untrimmed text is what comes
                    // back.
                    object r = md.DataName.RefersToRange.Cells[dto.F_OrderID + 1, 14].Formula;
                    if (r != null && r.ToString().Trim().StartsWith("=("))
                    {
                        str = r.ToString();
                    }
                }
            }
            return str;
        }
        #endregion
        #region 窗体事件处理
        /// <summary>
        /// Removes every sheet named "元件汇总表" from the project workbook with display alerts off, so
        /// Excel does not ask for confirmation on each delete. A COMException shows a warning
        /// asking the user to commit a cell edit and retry, and other exceptions show an error box;
        /// neither is rethrown. Afterwards the recorded _lastRange, if there is one, is reselected.
        /// </summary>
        private void frmAdjustBomSummary_FormClosed(object sender, FormClosedEventArgs e)
        {
            //关闭窗体删除刚才生成的sheet页
            try
            {
                // Entry mode is reset before any sheet is touched. The COMException branch below
                // is the path taken when Excel still refuses the deletion.
                ConfigCache._ExcelHelper.ResetEntryMode();
                PrivUtilTools.SetApplicationDisplayAlerts(false);
                // When no project workbook was assigned, nothing is deleted, but the alert setting
                // is still restored.
                if (_projectWorkbook != null)
                {
                    foreach (Microsoft.Office.Interop.Excel.Worksheet ws in _projectWorkbook.Worksheets)
                    {
                        if (ws.Name == "元件汇总表")
                        {
                            ws.Delete();
                        }
                    }
                }
                PrivUtilTools.SetApplicationDisplayAlerts(true);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
            }
            catch (Exception ex)
            {
                log.Error(ex);
                PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
            }
            if (_lastRange != null)
            {
                // The worksheet is selected before the range because Range.Select fails when its
                // sheet is not the active one.
                _lastRange.Worksheet.Select(Type.Missing);
                _lastRange.Select();
            }
        }
        #endregion

        /// <summary>
        /// 更新事件
        /// </summary>
        private void frm_UpdateBomClick()
        {
            // Without edits, the handler shows a notice, signals the page through ButOK_Click2_End
            // and returns with the form still open.
            if (!IsEdited)
            {
                PrivUtilTools.MessageBoxShowInformation(RibbonScm.mInstance, "亲，还没有元件被修改过，编辑元件后再来点吧");
                ExecuteJavascript("frame1.contentWindow.ButOK_Click2_End();");
                return;
            }
            ConfigCache._ExcelHelper.ResetEntryMode();
            Globals.ThisAddIn.Application.StatusBar = "正在更新...";
            // The Activated handler is detached before updating, so that closing the form and
            // changing the selection do not bring the summary sheet back to the front.
            this.Activated -= frmAdjustBomProjectClass_Activated;
            UpdateBomMethod(false);
            RibbonScm.mInstance.SetExcelStatusBarText();
            // Close raises FormClosed, which deletes the summary sheet. Only afterwards is A1 of
            // whichever sheet is now active selected and the ribbon buttons refreshed for that
            // selection.
            this.Hide();
            this.Close();
            Globals.ThisAddIn.Application.ActiveSheet.Cells[1, 1].Select();
            RibbonScm.mInstance._buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Microsoft.Office.Interop.Excel.Range)Globals.ThisAddIn.Application.Selection);
        }

        #region 获取元素清单，并生成Excel元素清单sheet页方法
        /// <summary>
        /// 生成元件清单方法
        /// </summary>
        /// <param name="isCreateWorkbook">是否生成新的工作簿</param>
        /// <param name="includeEmptyModelBom">是否包含序号为空的元器件</param>
        /// <param name="selectFolderID">选中的文件夹id集合</param>
        /// <param name="selectCabinetID">选中的机柜id集合</param>
        public void CreateBomSummaryMethod(bool isCreateWorkbook, bool includeEmptyModelBom, HashSet<string> selectFolderID, HashSet<string> selectCabinetID)
        {
            // Builds the summary in five stages: delete any old summary sheet, collect BOM rows
            // for the selected folders, merge matching components into
            // RibbonScm.mInstance.bomSummaryList while logging price conflicts, copy the template
            // sheet, and write the rows as one 2D array followed by formatting, locking and
            // hyperlinks. The ribbon's background flag stays raised throughout; the finally block
            // closes the template and lowers that flag on every path.
            hasPriceModify = false;
            Microsoft.Office.Interop.Excel.Workbook titleWorkbook = null;
            Microsoft.Office.Interop.Excel.Worksheet newShtSumary = null;
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                RibbonScm.mInstance.IsUpdataBackground = true;
                //删除摘要页
                PrivUtilTools.SetApplicationDisplayAlerts(false);       //2015/8/18主要是解决删除元件汇总sheet页弹出确认删除问题
                // Alerts are off so that Excel does not prompt for each deletion. This loop runs
                // before any data is read, so a stale summary sheet never coexists with the new
                // copy.
                foreach (Microsoft.Office.Interop.Excel.Worksheet ws in _projectWorkbook.Worksheets)
                {
                    if (ws.Name == "元件汇总表")
                    {
                        ws.Delete();
                    }
                }

                PrivUtilTools.SetApplicationDisplayAlerts(true);
                // A null data set ends the build with an information box and no sheet. Otherwise
                // T_ProjectInfo must hold at least one row, because row 0 is read unconditionally.
                DataSet dsProject = RibbonScm.mInstance.GetSCMDATA_Sync(_projectWorkbook);
                //取Project.SYS里的工程名 
                if (dsProject != null)
                {
                    List<ProjectTreeDTO> mlist = ProjectTreeExSrv.GetFolderAndCabinetDTO(_projectWorkbook);

                    // Maps every cabinet node under each folder to its DTO by id, and a repeated
                    // id keeps the first node. Rows whose cabinet id is missing from this map are
                    // dropped from the summary entirely, because every merge step below sits
                    // inside that ContainsKey check.
                    Dictionary<string, ProjectTreeDTO> cabinetdic = new Dictionary<string, ProjectTreeDTO>();
                    foreach (ProjectTreeDTO m in mlist)
                    {
                        foreach (ProjectTreeDTO ptdto in m.subTreeNodeList)
                        {
                            if (!cabinetdic.ContainsKey(ptdto.F_ProjectTree_ID))
                            {
                                cabinetdic.Add(ptdto.F_ProjectTree_ID, ptdto);
                            }
                        }
                    }
                    // Only row 0 of T_ProjectInfo is used. Its factory names head the sheet, and
                    // it feeds the file name in new-workbook mode.
                    ProjectInfoDTO projectDTO = new ProjectInfoDTO(dsProject.Tables["T_ProjectInfo"].Rows[0]);

                    List<BOMData> bomdTailList = new List<BOMData>();
                    SCMData scm = SCMData.GetSCMDATA(_projectWorkbook);
                    // A null folder set means all folders: rows come from the whole SCMData, and
                    // both sets are rebuilt from every folder and its cabinets. These are the
                    // method's own parameters, so the caller's variables stay null. When a set is
                    // supplied, only folders whose key is in it contribute rows.
                    if (selectFolderID == null)
                    {
                        CommonClass.GetT_BOM(scm, bomdTailList, false);
                        selectFolderID = new HashSet<string>();
                        selectCabinetID = new HashSet<string>();
                        foreach (var item in scm.Folders)
                        {
                            if (!selectFolderID.Contains(item.Key))
                            {
                                selectFolderID.Add(item.Key);
                            }
                            foreach (var cab in scm.Folders[item.Key].Cabinets)
                            {
                                if (!selectCabinetID.Contains(cab.F_ProjectTree_ID))
                                {
                                    selectCabinetID.Add(cab.F_ProjectTree_ID);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in scm.Folders)
                        {
                            if (selectFolderID.Contains(item.Key))
                            {
                                CommonClass.GetT_BOM(item.Value, bomdTailList, false);
                            }
                        }
                    }

                    // Name, model and manufacturer are trimmed because the sort and the merge
                    // lookups compare these strings exactly; "ABC " and "ABC" would otherwise stay
                    // separate rows.
                    if (bomdTailList.Count > 0)
                    {
                        foreach (var bomdTail in bomdTailList)
                        {
                            bomdTail.F_Name = bomdTail.F_Name.Trim();
                            bomdTail.F_Model = bomdTail.F_Model.Trim();
                            bomdTail.F_Manufacturer = bomdTail.F_Manufacturer.Trim();
                        }
                    }

                    // Price type drives the later formulas. With type 1, column F becomes =J*K*L
                    // and L is derived from the market price. Type 2 stores the market/marked
                    // ratio in column J, and any other type uses =J*K with the stored discounts.
                    int priceType = Cabinet.GetPriceType(_projectWorkbook);

                    // The list lives on the ribbon instance rather than the form, so it is cleared
                    // before rebuilding. After the build it holds only this run's merged rows.
                    RibbonScm.mInstance.bomSummaryList.Clear();

                    //存在同名多价格的元件
                    List<BomDTO> ExistSameNameDifPrice = new List<BomDTO>();
                    // tag counts processed rows for the progress call below.
                    // ExistSameNameDifPrice, declared above, collects later rows whose prices
                    // differ from the entry they were merged into, each linked back through F_MD5.
                    int tag = 0;

                    // Orders rows by manufacturer, then name, then model, using culture-aware
                    // string comparison. The first row of each matching group becomes the kept
                    // summary entry and keeps its own prices; summary rows come out in this order.
                    bomdTailList.Sort((BOMData x, BOMData y) => { return x.F_Manufacturer.CompareTo(y.F_Manufacturer) == 0 ? (x.F_Name.CompareTo(y.F_Name) == 0 ? x.F_Model.CompareTo(y.F_Model) : x.F_Name.CompareTo(y.F_Name)) : x.F_Manufacturer.CompareTo(y.F_Manufacturer); });
                    foreach (BOMData bomdTail in bomdTailList)
                    {
                        tag++;
                        // Progress runs from 0 to 20 with integer division. With 50 rows, row 1
                        // reports 0, row 3 reports 1 and row 50 reports 20. The loop body only
                        // runs when the list is non-empty, so Count is never zero here.
                        ConfigCache._ExcelHelper.SetStatusProgress(tag * 20 / bomdTailList.Count);
                        BomDTO dto = new BomDTO(
                            bomdTail.F_BOM_ID,
                            bomdTail.F_ProjectTree_ID,    //就是Project.sys里的SysIDKey
                            Guid.Empty,             //GxBomDTO.F_ProductInfo_ID
                            bomdTail.F_OrderID,      //GxBomDTO.F_OrderID
                            bomdTail.F_Name,
                            bomdTail.F_Model,
                            bomdTail.F_Unit,
                            bomdTail.F_Numbers,
                            bomdTail.F_Manufacturer,    //厂家
                            "",
                            bomdTail.F_Marked_Price,
                            bomdTail.F_Discount,
                            bomdTail.F_Cost_Price,
                            (double)(0),    //报价金额=备注价×折扣率×报价折扣×数量                        
                            bomdTail.F_Market_Price,    //市场总价=市场单价×数量                        
                            (double)(0),    //成本金额=成本价×折扣×报价折扣×数量                                       
                            "",     //器件类型
                            DataType.QuoteData,
                            DataSourcesType.Txt,    //数据源Txt是old的
                            "", //WeiboUserName
                            "", //GxUserInfoDTOComment
                            Guid.Empty, //CreationOfUserID
                            IsSecondary.NotCategory,
                            bomdTail.F_OrderNO,     //报价折扣
                                        Guid.Empty, //TemplateID
                            Guid.Empty, //TempBomID
                            bomdTail.F_Remark,
                            bomdTail.F_Type
                            );

                        // The original model is copied only when non-empty. Merging compares it
                        // later to decide whether a group shares one.
                        if (!string.IsNullOrEmpty(bomdTail.OrinignalModel))
                        {
                            dto.F_OrinignalModel = bomdTail.OrinignalModel;
                        }
                        // F_Numbers from the BOM is per cabinet and is scaled by the cabinet
                        // node's F_Number: 3 per cabinet with a node number of 4 gives 12.
                        if (cabinetdic.ContainsKey(dto.F_ProjectTree_ID))
                        {
                            //因为上面同名拼接或者同名同型号拼接计算的是总数，而不是单台机柜的数量，所以下面要这样计算
                            dto.F_Numbers = Convert.ToDouble(cabinetdic[dto.F_ProjectTree_ID].F_Number) * dto.F_Numbers;
                            //增加报价折扣
                            dto.F_QuoteDiscount = bomdTail.F_QuoteDiscount;

                            // A zero marked price with a non-zero market price falls back to the
                            // market price, and the row is flagged on the DTO itself.
                            if (dto.F_Marked_Price == 0 && dto.F_Market_Price != 0)
                            {
                                dto.F_Marked_Price = dto.F_Market_Price;
                                dto.hasPriceModify = true;
                            }

                            // Stored totals are computed only for empty-model rows, and the writer
                            // uses them only in new-workbook mode; elsewhere column F is a
                            // formula. Example with marked 100, quote discount 0.9, discount 0.8
                            // and 12 units: formula type "2" gives 100×0.9×12 = 1080, any other
                            // type gives 100×0.9×0.8×12 = 864. Cost price follows the same
                            // pattern.
                            if (string.IsNullOrEmpty(dto.F_Model))
                            {//目前元器件汇总，空型号计算方法
                                if (MyConfigCache.MarkedFormulaType == "2")
                                {//与价格有关的功能，计算元器件汇总表的总价时，
                                 //以备注价×折扣率×折扣系数×数量计算
                                    dto.F_TotalPrice = dto.F_Marked_Price * dto.F_QuoteDiscount * dto.F_Numbers;
                                    dto.CostPrice = dto.F_Cost_Price * dto.F_QuoteDiscount * dto.F_Numbers;
                                }
                                else
                                {
                                    dto.F_TotalPrice = dto.F_Marked_Price * dto.F_QuoteDiscount * dto.F_Discount * dto.F_Numbers;
                                    dto.CostPrice = dto.F_Cost_Price * dto.F_QuoteDiscount * dto.F_Discount * dto.F_Numbers;
                                }
                            }
                            dto.F_Type = bomdTail.F_Type;
                            #region 合并元器件
                            // Merge key: a row with a model matches an entry with the same
                            // manufacturer, model and name in any cabinet. An empty-model row
                            // matches on manufacturer and name, and also on cabinet id unless
                            // includeEmptyModelBom is true. By default, therefore, the same
                            // unnamed part stays one row per cabinet.
                            BomDTO findBomDTO = RibbonScm.mInstance.bomSummaryList.Find(delegate (BomDTO bomDTO)
                            {
                                if (dto.F_Model == "")
                                {
                                    if (!includeEmptyModelBom)
                                    {
                                        //型号为空时，不包含型号为空的元器件
                                        if (bomDTO.F_Manufacturer == dto.F_Manufacturer && bomDTO.F_ProjectTree_ID == dto.F_ProjectTree_ID && bomDTO.F_Name == dto.F_Name)
                                        {
                                            return true;
                                        }
                                        else return false;
                                    }
                                    else
                                    {
                                        //合并同名且同厂家的元器件                                            
                                        if (bomDTO.F_Manufacturer == dto.F_Manufacturer && bomDTO.F_Name == dto.F_Name)
                                        {
                                            return true;
                                        }
                                        else return false;
                                    }
                                }
                                else
                                {
                                    if (bomDTO.F_Manufacturer == dto.F_Manufacturer && bomDTO.F_Model == dto.F_Model && bomDTO.F_Name == dto.F_Name)
                                    {
                                        return true;
                                    }
                                    else return false;
                                }
                            });
                            #endregion
                            if (findBomDTO != null)
                            {
                                #region 合并元器件
                                string promptStr = "";
                                // Marked and market prices are compared after rounding to two
                                // decimals, so 12.341 and 12.344 count as equal, while discounts
                                // are compared exactly. A market price difference only counts when
                                // OrderNO is empty or does not start with "=(".
                                double dtoPrice = Math.Round(dto.F_Marked_Price, 2);
                                double dtoMPrice = Math.Round(dto.F_Market_Price, 2);
                                double findBomDtoPrice = Math.Round(findBomDTO.F_Marked_Price, 2);
                                double findBomDtoPriceM = Math.Round(findBomDTO.F_Market_Price, 2);

                                #region 保存出现不同价格的两条记录
                                if (dtoPrice != findBomDtoPrice || dto.F_Discount != findBomDTO.F_Discount || dto.F_QuoteDiscount != findBomDTO.F_QuoteDiscount||(dtoMPrice !=findBomDtoPriceM &&(string.IsNullOrEmpty(dto.F_OrderNO)||(!string.IsNullOrEmpty(dto.F_OrderNO)&&!dto.F_OrderNO.Trim().StartsWith("=("))))
                                    )
                                {//不同价格的元件合并后以后面一个的价格为准
                                    // A conflict is recorded at most once per distinct unrounded
                                    // price combination for the same key. The row's F_MD5 is set
                                    // to the kept entry's F_BOM_ID, which the writer uses to
                                    // gather all alternatives of that row. OrderNO receives the
                                    // '$'-prefixed linked formula when GetBomDiscountString finds
                                    // one.
                                    promptStr = "存在同名多价格";
                                    #region MyRegion
                                    if (dto.F_Model == "")
                                    {
                                        if (ExistSameNameDifPrice.Find(delegate (BomDTO bomDTO)
                                        {
                                            if (bomDTO.F_Manufacturer == dto.F_Manufacturer && bomDTO.F_ProjectTree_ID == dto.F_ProjectTree_ID && bomDTO.F_Name == dto.F_Name
                                                && bomDTO.F_Marked_Price == dto.F_Marked_Price && bomDTO.F_Discount == dto.F_Discount
                                                && bomDTO.F_QuoteDiscount == dto.F_QuoteDiscount && bomDTO.F_Market_Price == dto.F_Market_Price)
                                            {
                                                return true;
                                            }
                                            else return false;
                                        }) == null)
                                        {//重复的不保存
                                            dto.F_MD5 = findBomDTO.F_BOM_ID;
                                            string findStr = GetBomDiscountString(dto);
                                            if (findStr != null)
                                            {
                                                dto.OrderNO = "$" + findStr;
                                            }
                                            ExistSameNameDifPrice.Add(dto);
                                        }
                                    }
                                    else
                                    {
                                        if (ExistSameNameDifPrice.Find(delegate (BomDTO bomDTO)
                                        {
                                            if (bomDTO.F_Manufacturer == dto.F_Manufacturer && bomDTO.F_Model == dto.F_Model && bomDTO.F_Name == dto.F_Name
                                                && bomDTO.F_Marked_Price == dto.F_Marked_Price && bomDTO.F_Discount == dto.F_Discount
                                                && bomDTO.F_QuoteDiscount == dto.F_QuoteDiscount && bomDTO.F_Market_Price == dto.F_Market_Price)
                                            {
                                                return true;
                                            }
                                            else return false;
                                        }) == null)
                                        {//重复的不保存
                                            dto.F_MD5 = findBomDTO.F_BOM_ID;
                                            string order = GetBomDiscountString(dto);
                                            if (order != null)
                                            {
                                                dto.OrderNO = "$" + order;
                                            }
                                            ExistSameNameDifPrice.Add(dto);
                                        }
                                    }
                                    #endregion
                                }
                                #endregion
                                // Empty-model rows accumulate stored total and cost because, in
                                // new-workbook mode, they have no per-row formula to recompute
                                // them.
                                if (string.IsNullOrEmpty(dto.F_Model))
                                {
                                    findBomDTO.F_TotalPrice += dto.F_TotalPrice;
                                    findBomDTO.CostPrice += dto.CostPrice;
                                }
                                // The conflict marker is written into the kept entry's remark; the
                                // writer detects conflicting rows solely by this marker and strips
                                // it before output. When the two remarks differ, the kept remark
                                // is replaced by '/' plus the marker instead of being appended to.
                                if (promptStr != "")
                                {
                                    //如果是重名
                                    if (!dto.F_Remark.Equals(findBomDTO.F_Remark))
                                    {
                                        findBomDTO.F_Remark = "/" + promptStr;
                                    }
                                    else
                                    {
                                        findBomDTO.F_Remark += promptStr;
                                    }
                                }
                                // A differing category turns the kept type into a marker, which
                                // the writer shows as a red cell comment in column T. A shared
                                // original model is kept, and any mismatch blanks it for the rest
                                // of the group.
                                if (findBomDTO.F_Type != dto.F_Type)
                                {
                                    findBomDTO.F_Type = "同元件不同类别";
                                }

                                if (findBomDTO.F_OrinignalModel.Equals(dto.F_OrinignalModel))
                                {
                                    findBomDTO.F_OrinignalModel = dto.F_OrinignalModel;
                                }
                                else
                                {
                                    findBomDTO.F_OrinignalModel = "";
                                }

                                // Quantities, already scaled by cabinet count, are summed: 12 and
                                // 8 merge to 20.
                                findBomDTO.F_Numbers += dto.F_Numbers;
                                #endregion
                            }
                            else
                            {
                                // A new entry takes its cabinet node's name as product name, which
                                // later fills the hyperlink cell of empty-model rows. It also gets
                                // any linked formula in OrderNO before joining the list.
                                dto.F_ProductName = cabinetdic[dto.F_ProjectTree_ID].F_Name;

                                //增加计算公式，绑定元器件对应单价的单价计算方式
                                string index = GetBomDiscountString(dto);
                                if (index != null)
                                {
                                    dto.OrderNO = "$" + index;
                                }
                                RibbonScm.mInstance.bomSummaryList.Add(dto);
                            }
                        }
                    }

                    Microsoft.Office.Interop.Excel.Worksheet firstSheet;
                    Microsoft.Office.Interop.Excel.Workbook newwb = null;
                    if (isCreateWorkbook)
                    {
                        //生成默认工作簿生成07版的
                        //文件打开方式为只读，注意权限
                        string templatePath = PrivUtilTools.GetManifestResourceStream("空文档模板07.xlsx");
                        // The embedded template is copied to a name derived from the active
                        // workbook's path and the project info, overwriting any existing file, and
                        // its attributes are reset to Normal before opening. When the template
                        // path does not exist, a blank workbook is added instead.
                        if (File.Exists(templatePath))
                        {
                            string fullName = Globals.ThisAddIn.Application.ActiveWorkbook.FullName;    //获得当前活动工作簿的路径
                            string newName = ReportHelper.reNameExcel(fullName, projectDTO, false, 0, "(元器件汇总表)");   //生成文件名规则
                            File.Copy(templatePath, newName, true);
                            File.SetAttributes(newName, FileAttributes.Normal);
                            newwb = Globals.ThisAddIn.Application.Workbooks.Open(newName);
                        }
                        else
                        {
                            newwb = Globals.ThisAddIn.Application.Workbooks.Add();
                        }

                        // All sheets except the first are removed. The template sheet is then
                        // copied after the first one, and the first sheet is deleted, so the copy
                        // ends up as the only sheet.
                        firstSheet = (Microsoft.Office.Interop.Excel.Worksheet)newwb.Worksheets[1];

                        foreach (Microsoft.Office.Interop.Excel.Worksheet ws in newwb.Worksheets)
                        {
                            if (ws != firstSheet)
                            {
                                ws.Delete();
                            }
                        }

                        // The template workbook is opened on every build and closed in the finally
                        // block, including after failures.
                        titleWorkbook = RibbonScm.mInstance.OpenBomSummaryTemplate();
                        ((Microsoft.Office.Interop.Excel._Worksheet)titleWorkbook.Worksheets[1]).Copy(Type.Missing, firstSheet);
                        //将sheet页改为和原文件的名称一样“元件汇总表”
                        newShtSumary = (Microsoft.Office.Interop.Excel.Worksheet)firstSheet.Next;
                        ((Microsoft.Office.Interop.Excel.Worksheet)newShtSumary.Previous).Delete();
                    }
                    else
                    {
                        //为原文件添加sheet页
                        Microsoft.Office.Interop.Excel.Worksheet activeSheet = CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook);

                        // In-place mode copies the template sheet directly after the project sheet
                        // of the active workbook. Copy with an After argument places the copy
                        // immediately after that sheet, which is why Next finds it.
                        titleWorkbook = RibbonScm.mInstance.OpenBomSummaryTemplate();
                        ((Microsoft.Office.Interop.Excel._Worksheet)titleWorkbook.Worksheets[1]).Copy(Type.Missing, activeSheet);
                        //将sheet页改为和原文件的名称一样“元件汇总表”
                        newShtSumary = (Microsoft.Office.Interop.Excel.Worksheet)activeSheet.Next;
                    }

                    // Shapes are deleted from the highest index down, because each deletion
                    // renumbers the shapes after it; walking upward would skip every other shape.
                    if (newShtSumary.Shapes.Count > 0)
                    {
                        for (int i = newShtSumary.Shapes.Count; i >= 1; i--)       //删除原来的图片
                        {
                            newShtSumary.Shapes.Item(i).Delete();
                        }
                    }

                    // userFilePath is cleared first so that an earlier path cannot be reused; it
                    // is checked after GetWinnerFileAndType runs. An empty result falls back to
                    // excelLogo.jpg beside the add-in, and a picture is inserted over A1:B2 only
                    // if the file exists.
                    PrivUtilTools.userFilePath = "";
                    PrivUtilTools.GetWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, null, "logo");
                    if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                    {
                        PrivUtilTools.userFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
                    }
                    if (!string.IsNullOrEmpty(PrivUtilTools.userFilePath) && File.Exists(PrivUtilTools.userFilePath))
                    {
                        string imageTitleFileName = PrivUtilTools.userFilePath; //第一个样式
                        RibbonScm.mInstance.InsertPicture(newShtSumary.Range[newShtSumary.Cells[1, 1], newShtSumary.Cells[2, 2]], newShtSumary, imageTitleFileName);
                    }

                    // New workbooks get an empty I1, while in-place sheets get the editing
                    // instructions there.
                    if (isCreateWorkbook)   //生成新工作簿时不要备注
                    {
                        newShtSumary.Cells[1, 9].value = "";
                    }
                    else
                    {
                        newShtSumary.Cells[1, 9].value = "*注：元件行[白色背景]列内容可编辑、[蓝色背景]列不可编辑\n\n红色字体表示该元件价格不统一，可点击价格单元格在弹出窗口中调整统一";
                    }

                    newShtSumary.Cells[1, 1].value = projectDTO.F_Factory_Name;
                    newShtSumary.Cells[2, 1].value = projectDTO.F_Factory_EnglishName;
                    //生成材料汇总表
                    int BeginRows = 5;
                    // Data starts at sheet row 5, and index i lands on sheet row i + 5, which the
                    // formula strings rely on. VesioncurColumns is the number of summary rows; the
                    // array has one extra row for the total line and 21 columns (A to U). Example:
                    // i = 0 writes row 5, so F becomes "=J5*K5*L5" for price type 1 and G becomes
                    // "=E5*F5".
                    int VesioncurColumns = RibbonScm.mInstance.bomSummaryList.Count;
                    int alloldColumns = 21;
                    //以覆盖值的方式生成excel表格，剔除原有单元格选中方式
                    object[,] allobjs = new object[VesioncurColumns + 1, alloldColumns];
                    // Collects the cells that get a hyperlink in in-place mode. Row is the 0-based
                    // summary index and Column a 1-based sheet column.
                    List<LinkObj> lst_links = new List<LinkObj>();
                    for (int i = 0; i < VesioncurColumns; i++)
                    {
                        int columns = 0;
                        BomDTO bom = RibbonScm.mInstance.bomSummaryList[i];
                        allobjs[i, columns++] = i + 1;
                        allobjs[i, columns++] = bom.F_Name;
                        allobjs[i, columns++] = bom.F_Model;
                        allobjs[i, columns++] = bom.F_Unit;
                        allobjs[i, columns++] = bom.F_Numbers;
                        if (isCreateWorkbook && string.IsNullOrEmpty(bom.F_Model))
                        {
                            //当生成新工作簿并且F_Model为空的时候 后8列不要输出
                            allobjs[i, columns] = "/";
                            columns++;
                            allobjs[i, columns] = bom.F_TotalPrice;
                            columns++;
                            allobjs[i, columns++] = bom.F_Manufacturer;

                            allobjs[i, columns] = "/";
                            columns++;
                            allobjs[i, columns++] = "/";
                            allobjs[i, columns++] = "/";
                            allobjs[i, columns++] = "/";
                        }
                        else
                        {
                            //小计=备注价*折扣=J*折扣率
                            //市场倍数的时候小计=市场价=例如：F9*K9,
                            //公式需要样本表的 報価用考慮有無折扣，沒有折扣也就相當于100%折扣
                            //与债券折扣有关,取该行前面单元格累加计算！      
                            if (priceType == 1)
                            {//市场乘数                    
                                //添加折扣率//市场总价（J*K*L）
                                allobjs[i, columns] = string.Format("=J{0}*K{0}*L{0}", (i + BeginRows));
                            }
                            else
                            {//与债券折扣有关,取该行前面单元格累加计算！
                                // Column layout for formula rows: F unit price, G = E×F market
                                // total, H manufacturer, I = K×L, J quote discount or ratio, K
                                // marked price, L discount or linked formula. Price type 1
                                // multiplies three factors into F, while the other types multiply
                                // two.
                                allobjs[i, columns] = string.Format("=J{0}*K{0}", (i + BeginRows));
                            }
                            //市场总价=市场单价×数，不管什么情况都要有这个列
                            allobjs[i, columns + 1] = string.Format("=E{0}*F{0}", (i + BeginRows));
                            columns += 2;
                            allobjs[i, columns++] = bom.F_Manufacturer;
                            allobjs[i, columns] = string.Format("=K{0}*L{0}", (i + BeginRows));
                            columns++;

                            //单价计算方式   市场倍数不需要导出，根据公式进行计算出来的      
                            if (priceType == 2)
                            {//市场乘数
                                // Price type 2 stores the market/marked ratio in J, so market 90
                                // over marked 100 gives 0.9. When both prices are zero, the quote
                                // discount is used.
                                if (bom.F_Market_Price != 0 || bom.F_Marked_Price != 0)
                                {
                                    allobjs[i, columns++] = bom.F_Market_Price / bom.F_Marked_Price;
                                }
                                else
                                {
                                    allobjs[i, columns++] = bom.F_QuoteDiscount;
                                }
                            }
                            else
                            {
                                allobjs[i, columns++] = bom.F_QuoteDiscount;
                            }

                            allobjs[i, columns++] = bom.F_Marked_Price;

                            // A '$'-prefixed OrderNO puts the linked formula into L with the '$'
                            // removed. Otherwise price type 1 derives L as market ÷ (marked ×
                            // quote discount), for example 90 ÷ (100 × 0.9) = 1, so that F = J×K×L
                            // reproduces the market price because J holds the quote discount. When
                            // both prices are zero, or for other types, the stored discount is
                            // used.
                            if (!string.IsNullOrEmpty(bom.OrderNO) && bom.OrderNO.StartsWith("$"))
                            {
                                allobjs[i, columns++] = bom.OrderNO.Replace("$", "");
                            }
                            else if (priceType == 1)
                            {
                                if (bom.F_Market_Price != 0 || bom.F_Marked_Price != 0)
                                {
                                    allobjs[i, columns++] = bom.F_Market_Price / (bom.F_Marked_Price * bom.F_QuoteDiscount);
                                }
                                else
                                {
                                    allobjs[i, columns++] = bom.F_Discount;
                                }
                            }
                            else
                            {
                                allobjs[i, columns++] = bom.F_Discount;
                            }
                        }
                        // Rows whose remark carries the conflict marker get the alternative-price
                        // layout: M holds the remark, N an encoded list of all prices, and a cell
                        // comment lists the market prices with red text. Alternatives are found by
                        // matching F_MD5 against this row's F_BOM_ID.
                        if (!string.IsNullOrEmpty(bom.F_Remark) && bom.F_Remark.Contains("存在同名多价格"))
                        {
                            #region 存在同名多价格
                            List<string> lst_Marked_Price = new List<string>();
                            List<string> lst_Discount = new List<string>();
                            List<string> lst_QuoteDiscount = new List<string>();
                            // The encoded list joins price records with '∨' and fields with '≌'.
                            // Each record has three fixed leading fields, then the marked price,
                            // the column L value or linked formula, the quote discount, a flag of
                            // 1 for this kept entry or 0 for an alternative, and the market price.
                            string lstID = "N≌M≌F≌" + bom.F_Marked_Price + "≌" + allobjs[i, columns - 1] + "≌" + bom.F_QuoteDiscount + "≌1";
                            lstID += "≌" + bom.F_Market_Price;
                            #region MyRegion
                            string marketPrice = "";
                            lst_Marked_Price.Add(bom.F_Marked_Price.ToString());
                            lst_Discount.Add(allobjs[i, columns - 1].ToString());
                            lst_QuoteDiscount.Add(bom.F_QuoteDiscount.ToString());
                            int mcount = 1;
                            foreach (BomDTO item in ExistSameNameDifPrice.FindAll(delegate (BomDTO bomDTO)
                            {
                                return bomDTO.F_MD5 == bom.F_BOM_ID;
                            }))
                            {
                                // On Office 2007 the loop stops before the tenth alternative, so
                                // at most nine alternatives are encoded and listed in the comment.
                                if (Globals.ThisAddIn.OfficeVersion == Globals.ThisAddIn.OfficeVer.v2007 && mcount == 10)
                                {//如果是2003及2007excel生成要限制，因为批注只能为10个。

                                    break;
                                }
                                // The first alternative also adds the kept entry's own market
                                // price as 单价1, so two alternatives produce the lines 单价1 to 单价3.
                                if (mcount == 1)
                                {
                                    marketPrice = "单价" + mcount + "：" + bom.F_Market_Price.ToString() + "\n";
                                }
                                marketPrice = marketPrice + "单价" + (mcount + 1) + "：" + item.F_Market_Price.ToString() + "\n";
                                lstID += "∨N≌M≌F≌" + item.F_Marked_Price;
                                if (!string.IsNullOrEmpty(item.OrderNO) && item.OrderNO.StartsWith("$"))
                                {
                                    lstID += "≌" + item.OrderNO.Replace("$", "");
                                }
                                else
                                {
                                    lstID += "≌" + item.F_Discount;
                                }
                                lstID += "≌" + item.F_QuoteDiscount + "≌0";
                                lstID += "≌" + item.F_Market_Price;
                                mcount++;
                            }
                            #endregion

                            // The marker is removed before the remark is written, so it never
                            // appears on the sheet. This also changes the remark on the entry held
                            // in the shared list.
                            if (bom.F_Remark.Contains("存在同名多价格"))
                            {//移除价格相同的部分
                                bom.F_Remark = bom.F_Remark.Replace("存在同名多价格", "");
                            }

                            allobjs[i, columns++] = bom.F_Remark;
                            allobjs[i, columns++] = lstID;

                            // Empty-model rows put the product name in O and register a link
                            // there: after the increment, columns is 15, which as a 1-based sheet
                            // column is O, the cell just written. The tree id goes into the hidden
                            // column P.
                            if (bom.F_Model == "")
                            {
                                allobjs[i, columns++] = bom.F_ProductName;                                                               
                                lst_links.Add(new LinkObj() { F_ProjectTree_ID = bom.F_ProjectTree_ID, Name = bom.F_Name, Row = i, Column = columns });
                                allobjs[i, columns++] = bom.F_ProjectTree_ID;
                            }
                            else
                            {
                                allobjs[i, columns++] = "";
                                allobjs[i, columns++] = "";
                            }
                            allobjs[i, columns++] = bom.F_Name;
                            allobjs[i, columns++] = bom.F_Model;
                            allobjs[i, columns++] = bom.F_Manufacturer;
                            // A type marker from merging leaves T empty and instead attaches a
                            // red-font comment to column 20, which is T; other rows show their
                            // type there. U gets a value only when an original model exists.
                            if (!string.IsNullOrEmpty(bom.F_Type) && bom.F_Type.Contains("同元件不同类别"))
                            {
                                allobjs[i, columns++] = "";//剩余标注信息
                                string message = "同元件不同类别";
                                newShtSumary.Cells[i + BeginRows, 20].AddComment(message);
                                newShtSumary.Cells[i + BeginRows, 20].Comment.Shape.Width = 170;
                                newShtSumary.Cells[i + BeginRows, 20].Comment.Shape.Height = 100;
                                newShtSumary.Cells[i + BeginRows, 20].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            else
                            {
                                allobjs[i, columns++] = bom.F_Type;
                            }
                            if (!string.IsNullOrEmpty(bom.F_OrinignalModel))
                            {
                                allobjs[i, columns++] = bom.F_OrinignalModel;
                            }
                            // A non-empty price text means at least one alternative was found. The
                            // comment goes on column A, and the text from B to the last written
                            // column turns red.
                            if (marketPrice != "")
                            {
                                marketPrice = "该元件价格不统一，有以下几种价格：\n" + StringUtils.ConvertShortStr(marketPrice, 40);

                                newShtSumary.Cells[i + BeginRows, 1].AddComment(marketPrice);
                                newShtSumary.Cells[i + BeginRows, 1].Comment.Shape.Width = 170;
                                newShtSumary.Cells[i + BeginRows, 1].Comment.Shape.Height = 100;
                                newShtSumary.Range[newShtSumary.Cells[i + BeginRows, 2], newShtSumary.Cells[i + BeginRows, columns]].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }                            
                            #endregion
                        }
                        else
                        {
                            //备注
                            allobjs[i, columns++] = bom.F_Remark;

                            // Plain rows use the same columns with N left empty, so both branches
                            // put name, model and manufacturer in Q to S and the type in T.
                            if (bom.F_Model == "")
                            {
                                allobjs[i, columns++] = "";
                                allobjs[i, columns++] = bom.F_ProductName;//剩余标注信息
                                lst_links.Add(new LinkObj() { F_ProjectTree_ID = bom.F_ProjectTree_ID, Name = bom.F_Name, Row = i, Column = columns });
                                allobjs[i, columns++] = bom.F_ProjectTree_ID;
                            }
                            else
                            {
                                allobjs[i, columns++] = "";
                                allobjs[i, columns++] = "";
                                allobjs[i, columns++] = "";
                            }
                            allobjs[i, columns++] = bom.F_Name;
                            allobjs[i, columns++] = bom.F_Model;
                            allobjs[i, columns++] = bom.F_Manufacturer;
                            if (!string.IsNullOrEmpty(bom.F_Type) && bom.F_Type.Contains("同元件不同类别"))
                            {
                                allobjs[i, columns++] = "";//剩余标注信息
                                string message = "同元件不同类别";
                                newShtSumary.Cells[i + BeginRows, 20].AddComment(message);
                                newShtSumary.Cells[i + BeginRows, 20].Comment.Shape.Width = 170;
                                newShtSumary.Cells[i + BeginRows, 20].Comment.Shape.Height = 100;
                                newShtSumary.Cells[i + BeginRows, 20].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
                            }
                            else
                            {
                                allobjs[i, columns++] = bom.F_Type;
                            }
                            if (!string.IsNullOrEmpty(bom.F_OrinignalModel))
                            {
                                allobjs[i, columns++] = bom.F_OrinignalModel;
                            }
                        }
                    }
                    //合计
                    if (VesioncurColumns > 0)
                    {
                        // The total row sits right after the data. With 3 rows, data fills rows 5
                        // to 7, and row 8 holds "合计" with =SUM(E5:E7) and =SUM(G5:G7). With no
                        // rows, the sums are written as literal zeros instead of formulas.
                        allobjs[VesioncurColumns, 0] = "合计";
                        allobjs[VesioncurColumns, 4] = string.Format("=SUM(E{0}:E{1})", BeginRows, VesioncurColumns + BeginRows - 1);
                        allobjs[VesioncurColumns, 6] = string.Format("=SUM(G{0}:G{1})", BeginRows, VesioncurColumns + BeginRows - 1);
                    }
                    else
                    {
                        allobjs[VesioncurColumns, 0] = "合计";
                        allobjs[VesioncurColumns, 4] = 0;
                        allobjs[VesioncurColumns, 6] = 0;
                    }
                    #region 默认隐藏列
                    //成本价格
                    //插入列宽需要重新调整
                    Microsoft.Office.Interop.Excel.Range rAllInsert = (Microsoft.Office.Interop.Excel.Range)newShtSumary.Cells[BeginRows, 1];
                    // The target range spans rows 5 to count+5 and columns 1 to 21, exactly the
                    // shape of the array, so a single Value2 assignment writes every value and
                    // formula in one COM call. Null array slots leave their cells empty.
                    Microsoft.Office.Interop.Excel.Range rAllInsert2 = newShtSumary.Cells[VesioncurColumns + BeginRows, alloldColumns];
                    Microsoft.Office.Interop.Excel.Range rAllInsert3 = newShtSumary.Range[rAllInsert, rAllInsert2];
                    rAllInsert3.Value2 = allobjs;
                    //市场价格
                    //插入一定要强制设定格式
                    newShtSumary.Range[newShtSumary.Cells[1, 6], newShtSumary.Cells[newShtSumary.Rows.Count, 6]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                    //总价格
                    //插入一定要强制设定格式
                    newShtSumary.Range[newShtSumary.Cells[1, 7], newShtSumary.Cells[newShtSumary.Rows.Count, 7]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                    //报价
                    //插入一定要强制设定格式
                    newShtSumary.Range[newShtSumary.Cells[1, 9], newShtSumary.Cells[newShtSumary.Rows.Count, 9]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();
                    //成本价
                    //插入一定要强制设定格式
                    newShtSumary.Range[newShtSumary.Cells[1, 11], newShtSumary.Cells[newShtSumary.Rows.Count, 11]].NumberFormatLocal = PrivUtilTools.GetNumberFormatLocal();

                    //合计行加粗
                    newShtSumary.Range[newShtSumary.Cells[VesioncurColumns + BeginRows, 1], newShtSumary.Cells[VesioncurColumns + BeginRows, 11]].Font.Bold = true;
                    //合计行以下去掉边框
                    newShtSumary.Range[newShtSumary.Cells[VesioncurColumns + BeginRows + 1, 1], newShtSumary.Cells[newShtSumary.Rows.Count, newShtSumary.Columns.Count]].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                    //删除合计行以下多余的行
                    if (newShtSumary.UsedRange.Rows.Count > VesioncurColumns + BeginRows)
                    {
                        // Template rows left below the total are deleted and the rest shifted up
                        // whenever the used range reaches past the total row. Borders in that area
                        // were cleared just above.
                        newShtSumary.Range[newShtSumary.Cells[VesioncurColumns + BeginRows + 1, 1], newShtSumary.Cells[newShtSumary.UsedRange.Rows.Count, newShtSumary.Columns.Count]].Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
                    }
                    //公式单元格锁定
                    if (VesioncurColumns > 0)
                    {
                        // All used cells are unlocked and then only formula cells are locked, so
                        // under sheet protection the typed values stay editable. This runs only
                        // when rows exist; with zero rows the total line holds zeros rather than
                        // formulas, and the formula lookup could find nothing.
                        newShtSumary.UsedRange.Locked = false;
                        newShtSumary.UsedRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeFormulas, 23).Locked = true;
                    }

                    //一体化压接 序号 金额 元件编码 元件名称 型号 厂家 型号规格
                    newShtSumary.Range[newShtSumary.Cells[1, 14], newShtSumary.Cells[1, 14]].EntireColumn.Hidden = true;
                    // Column 14 (N) holds the encoded price list, 16 (P) the tree id, and 17 to 19
                    // (Q to S) copies of name, model and manufacturer; all of these are hidden.
                    newShtSumary.Range[newShtSumary.Cells[1, 16], newShtSumary.Cells[1, 16]].EntireColumn.Hidden = true;
                    newShtSumary.Range[newShtSumary.Cells[1, 17], newShtSumary.Cells[1, 17]].EntireColumn.Hidden = true;
                    newShtSumary.Range[newShtSumary.Cells[1, 18], newShtSumary.Cells[1, 18]].EntireColumn.Hidden = true;
                    newShtSumary.Range[newShtSumary.Cells[1, 19], newShtSumary.Cells[1, 19]].EntireColumn.Hidden = true;
                    //导出的标注信息如果为空那么就将他们隐藏在导出的excell表中
                    if (includeEmptyModelBom)
                    {
                        // Column O, the product name, is hidden only when includeEmptyModelBom is
                        // true, the mode that merges empty-model rows across cabinets.
                        newShtSumary.Range[newShtSumary.Cells[1, 15], newShtSumary.Cells[1, 15]].EntireColumn.Hidden = true;
                    }
                    #endregion

                    // Hyperlinks are built only in place, because their targets are sheets of the
                    // project workbook.
                    if (!isCreateWorkbook)
                    {
                        #region 构建链接 2015-08-18需要清空原有列
                        if (_projectWorkbook != null)
                        {
                            foreach (var item in lst_links)
                            {
                                if (scm.CabinetsDic.ContainsKey(item.F_ProjectTree_ID))
                                {
                                    Cabinet cabinet = scm.CabinetsDic[item.F_ProjectTree_ID];
                                    object[,] objs = cabinet.DataName.RefersToRange.Value2;
                                    // Scans value-array rows starting at 2 for a row whose trimmed
                                    // name matches case-insensitively and whose model is empty.
                                    // Array row 2 maps to sheet row Data_Start, and row 3 to
                                    // Data_Start + 1.
                                    for (int i = 2; i < objs.GetUpperBound(0); i++)
                                    {
                                        string cabName = objs[i, CabinetColumn.nameColumn] == null ? "" : objs[i, CabinetColumn.nameColumn].ToString().Trim();
                                        string cabModel = objs[i, CabinetColumn.modelColumn] == null ? "" : objs[i, CabinetColumn.modelColumn].ToString().Trim();
                                        if (item.Name.Trim().ToLower() == cabName.ToLower() && cabModel == "")
                                        {
                                            string cabAddress = (cabinet.folder._worksheet.Cells[cabinet.Data_Start + i - 2, CabinetColumn.nameColumn] as Microsoft.Office.Interop.Excel.Range).get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                                            Microsoft.Office.Interop.Excel.Range range = newShtSumary.Cells[BeginRows + item.Row, item.Column] as Microsoft.Office.Interop.Excel.Range;
                                            // The target is the A1 address on the folder sheet,
                                            // with the sheet name quoted so names containing
                                            // spaces resolve. The scan breaks on the first match,
                                            // so each link is made at most once, and names with no
                                            // empty-model match get no link.
                                            newShtSumary.Hyperlinks.Add(range, "", "'" + cabinet.folder._worksheet.Name + "'!" + cabAddress);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    // Selection failures are only logged, so the PriceType custom property below
                    // is still written on the new sheet.
                    try
                    {

                        newShtSumary.Select(Type.Missing);
                        (newShtSumary.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range).Select();
                    }
                    catch (Exception ex) { log.Error(ex); }                    
                    //放置价格类别
                    newShtSumary.CustomProperties.Add("PriceType", priceType);
                }
                else
                {
                    PrivUtilTools.MessageBoxShowInformation(RibbonScm.mInstance, "工程的数据信息为空!");
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM errors are shown as warnings and are not rethrown.
                log.Error(ex);
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, ex.Message);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // One specific date-parse message gets extra guidance about the system date format
                // and is swallowed. Every other exception is shown and then rethrown to the
                // caller.
                if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {
                    var strMessage = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                    PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, strMessage);
                }
                else
                {
                    PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
                    throw ex;
                }
            }
            finally
            {
                // Runs on every path, including the rethrow, so the template workbook is closed
                // and the ribbon state restored even after a failure.
                RibbonScm.CloseTemplate(titleWorkbook);
                RibbonScm.mInstance.IsUpdataBackground = false;
                RibbonScm.mInstance.SetExcelStatusBarText();
                RibbonScm.mInstance._buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Microsoft.Office.Interop.Excel.Range)Globals.ThisAddIn.Application.Selection);
            }
        }
        /// <summary>
        /// Hyperlink request. F_ProjectTree_ID picks the cabinet to search and Name the component
        /// name to find there. Row is the 0-based summary index (sheet row Row + 5), and Column is
        /// the 1-based sheet column of the link cell.
        /// </summary>
        public class LinkObj
        {
            public string F_ProjectTree_ID;
            public int Row;
            public int Column;
            public string Name;
        }
        #endregion
        #region 获取节点及节点对应Excel地址

        /// <summary>
        /// 获取工程树节点
        /// </summary>
        /// <returns></returns>
        public string GetNodes()
        {
            // Builds the checkbox table rows for the page: one row for each worksheet of the
            // active workbook that carries an SCM id, with that id as the checkbox id and the
            // sheet name as the label. Returns an empty string when no workbook is active or no
            // sheet carries an id.
            string nodes = "";
            if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
            {
                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    string folderID = CommonClass.GetSCMID(sheet);
                    if (!string.IsNullOrEmpty(folderID))
                    {
                        // The id must be a key in SCMData's Folders. The count sums numeric cells
                        // in the folder's number column for array rows from 2 up to, but not
                        // including, the upper bound. Example: cells 2, "x" and 3 give 5, because
                        // text fails TryParse and is skipped.
                        Folder folder = SCMData.GetSCMDATA().Folders[folderID];
                        object[,] objs = folder.DataName.RefersToRange.Value2;
                        double num = 0;
                        for (int i = 2; i < objs.GetUpperBound(0); i++)
                        {
                            double tnum = 0;
                            if (objs[i, FolderColumn.numColumn] != null && double.TryParse(objs[i, FolderColumn.numColumn].ToString(), out tnum))
                            {
                                num += tnum;
                            }
                        }
                        nodes += "<tr><td width='350'>";
                        nodes += "<input type='checkbox' class='cat' id='" + folderID + "' onchange='onChange()' />";
                        nodes += "<label for='" + folderID + "'>" + sheet.Name + "</label></td>";
                        // The total is shown with the 台 suffix, and a total of 0 still yields a
                        // row.
                        nodes += "<td width='50'>" + num + "台</td></tr>";
                    }
                }
            }
            return nodes;
        }
        #endregion
        /// <summary>
        /// 可见性修改时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAdjustBomProjectClass_Activated(object sender, EventArgs e)
        {
            // Ignored until construction finishes. Afterwards each activation brings the first
            // sheet named "元件汇总表" in the project workbook to the front, and the form closes itself
            // if no project workbook was assigned.
            if (this.IsFirst) { return; }
            if (_projectWorkbook != null)
            {
                foreach (Microsoft.Office.Interop.Excel.Worksheet ws in _projectWorkbook.Worksheets)
                {
                    if (ws.Name == "元件汇总表")
                    {
                        ws.Activate();
                        break;
                    }
                }
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, after which the base
            // form disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器方法，默认值
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmAdjustBomProjectClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 439);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "frmAdjustBomProjectClass";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "元件汇总选择";
            this.Activated += new System.EventHandler(this.frmAdjustBomProjectClass_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAdjustBomSummary_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
