/*
 * Lists purchase plans from the server page by page, lets the user tick some, and writes the
 * merged items of the ticked plans into an Excel sheet built from a purchase template. Login
 * starts backgroundWorker1 for the ticket and member list. Its completion either loads a page
 * through ShowTaskList4Page and backgroundWorker2 or, in background mode, calls btnOK_Click
 * directly. Import runs in backgroundWorker3, where GetBomDtos merges items from each plan's BOM
 * XML and InsertPurchaseBoms fills the sheet. Expanding a row parses the XML kept in its Tag and
 * groups the items by manufacturer for display. Login must come first, because the workers call
 * m_DataLayer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar;

namespace ExcelAddIn4Scm
{
    public partial class frmPurchasePlan : DevComponents.DotNetBar.OfficeForm
    {
        #region 类成员

        /// <summary>
        /// Written to only when the import in backgroundWorker3_DoWork throws, before the warning
        /// box is shown and the exception is passed on.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmPurchasePlan));
        /// <summary>
        /// Created in Login through getInstance. Workers 1 to 3 call it and then read the results
        /// it exposes, such as DsPurchasePlan4Page, IntPurchasePlanCount and
        /// DsPurchasePlanF_BOM_XML, so it is null and unusable until Login has run.
        /// </summary>
        private Velnera.Common.DataLayer m_DataLayer;
        /// <summary>
        /// Member table copied in backgroundWorker1_DoWork for the normal window only; it stays
        /// null in background mode. GetNickNameByCommis returns an empty string while it is null,
        /// but GetNickNameByMemberID needs it filled before it is called.
        /// </summary>
        private DataSet _dsMember;
        /// <summary>
        /// Set by GetFilePath to the name chosen in the save dialog; it stays null until that
        /// dialog is accepted.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Owning ribbon, used to open and close the purchase template, to find sheets that carry
        /// an SCM ID, and as owner of error boxes raised during import.
        /// </summary>
        private RibbonScm _ribbonScm;
        /// <summary>
        /// Decides whether the marked-price column of each row's detail panel is visible; this
        /// class sets it only here.
        /// </summary>
        private bool _IsShowMarkedPrice = true;
        /// <summary>
        /// True for an unattended import: backgroundWorker1 skips the member list, btnOK_Click
        /// skips the ticked-row test, backgroundWorker3 takes its IDs from the two fields below,
        /// and a failed import closes the form instead of unlocking it.
        /// </summary>
        private bool _isLoginBackground;
        /// <summary>
        /// Plan IDs for background mode, passed unchanged to GetPurchasePlanF_BOM_XML. The grid
        /// path builds the same argument with each ID in single quotes, joined by commas, for
        /// example 'a','b'.
        /// </summary>
        private string _F_Purchase_Plan_IDs;
        /// <summary>
        /// Project IDs for background mode, copied into the local F_Project_IDs in
        /// backgroundWorker3_DoWork alongside the plan IDs.
        /// </summary>
        private string _F_Project_IDs; //选择物料需求绑定导入时需要导入的项目ID集

        /// <summary>
        /// Modifier keys as last reported by the grid's KeyDown; KeyUp clears both.
        /// SelectionChanged and CellMouseUp use them to choose between single ticking, toggling and
        /// range ticking.
        /// </summary>
        private bool _shiftDown = false;
        private bool _ctrlDown = false;
        /// <summary>
        /// _priorRow is the anchor of a Shift range and _priorShiftRow is the far end of the last
        /// range, -1 when there is none. Both are row indexes on the current page and are reset
        /// whenever a page is reloaded.
        /// </summary>
        private int _priorRow = 0;
        private int _priorShiftRow = -1;

        /// <summary>
        /// Page size, 1-based page index and total row count for paging. _pageSize starts at 10 to
        /// match the first cbPageSize entry, and _dataCount is replaced after each load with the
        /// server's total, which GetMaxPageCount divides by _pageSize.
        /// </summary>
        private int _pageSize = 10; //每页数量
        private int _pageIndex = 1; //页码
        private int _dataCount = 0; //数据
        /// <summary>
        /// Sort column and direction sent with every query. The initial descending order agrees
        /// with the descending indicator preset on the submit-time column in InitializeComponent,
        /// and a header click replaces the column with that column's Tag.
        /// </summary>
        private string _sortColumn = "F_Submit_Time";//排序列
        private bool _sortType = true;//排序类型 // true - 降序，false - 升序

        /// <summary>
        /// Last chosen indexes of the scope and receiver filters. GetQueryPurchasePlanDTO, which
        /// runs on backgroundWorker2, reads these fields rather than the combo boxes.
        /// </summary>
        private int comboBoxScopeSelectIndex = 0;
        private int comboBoxCommisSelectIndex = 0;

        /// <summary>
        /// Credentials stored by Login so that backgroundWorker1_DoWork can pass them to GetTicket.
        /// </summary>
        string F_Tenant_Login_ID;
        string F_Login_ID;
        string F_Password;

        #endregion

        /// <summary>
        /// 窗体载入前的准备
        /// </summary>
        /// <param name="frmMain"></param>
        public frmPurchasePlan(RibbonScm frmMain)
            : this(frmMain, false, "", "")
        {
        }

        /// <summary>
        /// BOM XML of the row most recently expanded. superGridControl1_AfterExpand writes it and
        /// backgroundWorker4_RunWorkerCompleted reads it. Only one expansion is processed at a
        /// time, because a busy backgroundWorker4 is not restarted.
        /// </summary>
        string xml;
        /// <summary>
        /// Flat table of every product node in that XML, rebuilt on each expansion. All its columns
        /// are strings, which GetBomDTO parses.
        /// </summary>
        DataTable dsPurchasePlanAll;
        /// <summary>
        /// Top-level items of the expanded plan, keyed by trimmed manufacturer name. Each list
        /// holds the items that could not be merged with one another, and the whole dictionary is
        /// rebuilt on each expansion.
        /// </summary>
        Dictionary<string, List<Velnera.Common.DTO.BomDTO>> _ManufacturerDict;

        /// <summary>
        /// Stores the mode and IDs, builds the controls, then fills the filter and paging lists
        /// while their change handlers are detached. None of the initial selections starts a load,
        /// which matters because a load calls m_DataLayer and that is created later, in Login. The
        /// form shows no plans until Login is called.
        /// </summary>
        public frmPurchasePlan(RibbonScm frmMain, bool isLoginBackground, string F_Purchase_Plan_IDs, string F_Project_IDs)
        {
            _ribbonScm = frmMain;
            _isLoginBackground = isLoginBackground;
            
            _F_Purchase_Plan_IDs = F_Purchase_Plan_IDs;
            _F_Project_IDs = F_Project_IDs;

            InitializeComponent();

            // Removing before adding keeps exactly one subscription of each date handler, so a
            // value change starts one reload, not several.
            dtiStart.ValueChanged -= new EventHandler(dtiStart_ValueChanged);
            dtiStart.ValueChanged += new EventHandler(dtiStart_ValueChanged);


            dtiEnd.ValueChanged -= new EventHandler(dtiEnd_ValueChanged);
            dtiEnd.ValueChanged += new EventHandler(dtiEnd_ValueChanged);

            // 初始化页面选择项
            cbPageSize.Items.Add(10);
            // The items are integers. cbPageSize_SelectedIndexChanged turns the selected item back
            // into _pageSize through its text, so any new entry must be a positive whole number.
            cbPageSize.Items.Add(20);
            cbPageSize.Items.Add(30);
            cbPageSize.Items.Add(50);
            cbPageSize.Items.Add(100);
            // Selecting index 0 with the handler detached matches the initial _pageSize of 10
            // without reloading.
            cbPageSize.SelectedIndexChanged -= new EventHandler(cbPageSize_SelectedIndexChanged);
            cbPageSize.SelectedIndex = 0;
            cbPageSize.SelectedIndexChanged += new EventHandler(cbPageSize_SelectedIndexChanged);

            // 初始化时间段选项
            comboBoxExQuickSelect.Items.Clear();
            // Index order matters: comboBoxExQuickSelect_SelectedIndexChanged maps 0, 1 and 2 to
            // the last 7, 90 and 365 days, and any other index to no date limit.
            comboBoxExQuickSelect.Items.Add("最近一周");
            comboBoxExQuickSelect.Items.Add("最近三个月");
            comboBoxExQuickSelect.Items.Add("最近一年");
            comboBoxExQuickSelect.Items.Add("全部");
            // Index 3 is chosen while the handler is detached, so the date pickers are neither
            // cleared nor reloaded here.
            comboBoxExQuickSelect.SelectedIndexChanged -= new EventHandler(comboBoxExQuickSelect_SelectedIndexChanged);
            comboBoxExQuickSelect.SelectedIndex = 3;
            comboBoxExQuickSelect.SelectedIndexChanged += new EventHandler(comboBoxExQuickSelect_SelectedIndexChanged);


            // 设置排序列
            superGridControl1.PrimaryGrid.Columns[1].Tag = "pr.F_Name";
            // Each Tag is the server-side column name sent as OrderName when its header is
            // clicked. Columns 0 and 6 to 9 get no Tag, and superGridControl1_ColumnHeaderClick
            // ignores clicks on them.
            superGridControl1.PrimaryGrid.Columns[2].Tag = "pr.F_Identifier";
            superGridControl1.PrimaryGrid.Columns[3].Tag = "pl.F_Submit";
            superGridControl1.PrimaryGrid.Columns[4].Tag = "pl.F_Submit_Time";
            superGridControl1.PrimaryGrid.Columns[5].Tag = "pl.F_Remark";

            // 初始化接受状态
            comboBoxScope.Items.Add("未接收的");
            // GetQueryPurchasePlanDTO turns index 0 into F_Status 0 and index 1 into F_Status 1.
            // Index 2 sets no status, so plans in every status are listed.
            comboBoxScope.Items.Add("已接收的");
            comboBoxScope.Items.Add("全部");
            // Set before the handler is attached, so this default does not trigger a load;
            // comboBoxScopeSelectIndex already holds 0.
            comboBoxScope.SelectedIndex = 0;
            comboBoxScope.SelectedIndexChanged += new EventHandler(comboBoxScope_SelectedIndexChanged);

            // 初始化接收人
            comboBoxCommis.Items.Add("我的工作");
            // The index is sent unchanged as F_CommisGroup, so reordering these entries changes
            // the filter that is sent.
            comboBoxCommis.Items.Add("其他人");
            comboBoxCommis.Items.Add("全部");
            comboBoxCommis.SelectedIndex = 0;
            comboBoxCommis.SelectedIndexChanged += new EventHandler(comboBoxCommis_SelectedIndexChanged);

            // Stays null until a normal-mode login copies the member table.
            _dsMember = null;
        }

        /// <summary>
        /// Does nothing while a login is already running. The credentials are stored before the
        /// worker starts because its DoWork reads them. The filters, pager and OK button stay
        /// disabled until the first page loads or the import ends.
        /// </summary>
        public void Login(string F_Tenant_Login_ID, string F_Login_ID, string F_Password)
        {
            if (backgroundWorker1.IsBusy)
                return;

            this.F_Tenant_Login_ID=F_Tenant_Login_ID;
            this.F_Login_ID=F_Login_ID;
            this.F_Password=F_Password;

            bar1.Enabled = false;
            panelEx1.Enabled = false;
            btnOK.Enabled = false;
            superGridControl1.PrimaryGrid.Header.Text = "<b> 登录中...</b>";
            superGridControl1.PrimaryGrid.Header.Visible = true;

            // The same instance serves the ticket, member, list and BOM requests made by the
            // workers that follow.
            m_DataLayer = Velnera.Common.DataLayer.getInstance("", Velnera.Utils.GlobalDefines.SoftwareSubmitFrom.EXCEL, "");
            backgroundWorker1.RunWorkerAsync();
        }

        #region 登陆访问共享中心

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // On a failed ticket the worker shows a warning and returns false. The completion
            // handler then returns at once, so the form keeps its disabled controls and the
            // logging-in header.
            if (m_DataLayer.GetTicket(F_Tenant_Login_ID, F_Login_ID, F_Password, m_DataLayer._EncryptString, false, true) != Velnera.Utils.DataLayerResult.SUCCESS)
            {
                ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning("连接共享中心服务器失败！");
                e.Result = false;
                return;
            }

            // Background mode skips the member list, so _dsMember stays null and member names are
            // not resolved.
            if(!_isLoginBackground)
            {
                if (m_DataLayer.GetMemberList() != Velnera.Utils.DataLayerResult.SUCCESS)
                {
                    ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowError("获取用户数据失败！");
                    e.Result = false;
                    return;
                }
                // Copy gives the form its own DataSet, unaffected by later changes to the data
                // layer's DsMember.
                _dsMember = m_DataLayer.DsMember.Copy();
            }
            e.Result = true;
        }

        /// <summary>
        /// Runs on the UI thread after the login work; a false result ends here with nothing
        /// loaded.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender,RunWorkerCompletedEventArgs e)
        {
            if(!(bool)e.Result)
                return;

            if (!_isLoginBackground)//普通界面加载需求单
            {
                ShowTaskList4Page();
            }
            else//后台导入
            {
                superGridControl1.PrimaryGrid.Header.Text = "<b> 正在导入...</b>";
                // Passing nulls is enough because btnOK_Click reads neither argument. In
                // background mode it also skips the check for ticked rows.
                btnOK_Click(null, null);
            }
        }

        #endregion

        #region 加载物料单列表

        /// <summary>
        /// Builds the server query from the current filters and sort state. A date picker still at
        /// DateTime.MinValue leaves that bound unset, which is how the 'all' quick choice removes
        /// the date range.
        /// </summary>
        private Velnera.Common.SCDataWS.QueryPurchasePlanDTO GetQueryPurchasePlanDTO()
        {
            Velnera.Common.SCDataWS.QueryPurchasePlanDTO queryDTO = new Velnera.Common.SCDataWS.QueryPurchasePlanDTO();
            // The keyword is trimmed; an empty string is sent as it is.
            queryDTO.Name = tbName.Text.Trim();
            queryDTO.OrderName = this._sortColumn;
            queryDTO.SortType = this._sortType;

            if (dtiStart.Value != DateTime.MinValue)
                queryDTO.StartTime = dtiStart.Value;
            if (dtiEnd.Value != DateTime.MinValue)
                queryDTO.EndTime = dtiEnd.Value;
            // 未接收0 已接收1 全部2
            switch (comboBoxScopeSelectIndex)
            {
                // Index 2 falls through to default and leaves F_Status unset.
                case 0:
                    queryDTO.F_Status = 0;
                    break;
                case 1:
                    queryDTO.F_Status = 1;
                    break;
                default:
                    break;
            }

            //我的工作0 其他人1 全部2
            queryDTO.F_CommisGroup = comboBoxCommisSelectIndex;
            // The current member comes from the global data layer in
            // ScmClient.Components.GlobalDefine, not from this form's m_DataLayer.
            queryDTO.F_Member_ID = ScmClient.Components.GlobalDefine.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();

            return queryDTO;
        }

        /// <summary>
        /// Starts a background load of the current page. The Shift anchors are reset first, because
        /// row indexes from the old page would point at the wrong rows on the new one. If a load is
        /// already running, the call returns without queuing another.
        /// </summary>
        private void ShowTaskList4Page()
        {
            _priorRow = 0;
            _priorShiftRow = -1;

            if (backgroundWorker2.IsBusy)
                return;

            // 清空表格数据
            superGridControl1.PrimaryGrid.Rows.Clear();

            // The header acts as a loading banner until backgroundWorker2_RunWorkerCompleted hides
            // it.
            superGridControl1.PrimaryGrid.Header.Text = "<b> 载入中...</b>";
            superGridControl1.PrimaryGrid.Header.Visible = true;
            backgroundWorker2.RunWorkerAsync();
            // 初始化按钮操作
            bar1.Enabled = false;
            // The controls stay disabled until the load finishes, so paging or filters cannot
            // start a second request meanwhile.
            panelEx1.Enabled = false;
            btnOK.Enabled = false;
        }

        /// <summary>
        /// Runs off the UI thread. The query DTO is built here, so it uses the filters in place
        /// when the worker starts.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            if (m_DataLayer.GetPurchasePlanList(GetQueryPurchasePlanDTO(), _pageSize, _pageIndex) != Velnera.Utils.DataLayerResult.SUCCESS)
            {
                ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowError("获取物料需求数据失败！");
                e.Result = false;
                return;
            }
            e.Result = true;
        }

        /// <summary>
        /// Back on the UI thread, turns the page of plans into grid rows. On failure the controls
        /// are re-enabled and the grid stays empty.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 系统处理完毕后，关闭内部表格的载入数据功能
            superGridControl1.PrimaryGrid.Header.Visible = false;

            if (!(bool)e.Result)
            {
                bar1.Enabled = true;
                panelEx1.Enabled = true;
                btnOK.Enabled = true;
                return;
            }

            // Total number of matching plans across all pages, used for the page count and the
            // total label.
            _dataCount = m_DataLayer.IntPurchasePlanCount;

            DataSet ds = m_DataLayer.DsPurchasePlan4Page;

            List<GridRow> gridRows = new List<GridRow>();
            #region 添加列表
            // Each row gets ten cells in the order of the ten columns set up in
            // InitializeComponent. The hidden last two carry the plan and project IDs, which
            // backgroundWorker3_DoWork reads by column name.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                GridRow row = new GridRow();
                row.Cells.Add(new GridCell(dr["RowNumber"].ToString()));
                row.Cells.Add(new GridCell(dr["F_Name"].ToString()));
                row.Cells.Add(new GridCell(dr["F_Identifier"].ToString()));
                row.Cells.Add(new GridCell(dr["F_NickName"].ToString()));
                row.Cells.Add(new GridCell(dr["F_Submit_Time"].ToString()));
                // F_Commis holds comma-separated member IDs, shown here as nicknames.
                row.Cells.Add(new GridCell(GetNickNameByCommis(dr["F_Commis"].ToString())));
                // An empty deadline gives an empty cell. Otherwise the value is cast to DateTime
                // and shown as year-month-day, dropping the time.
                if(!string.IsNullOrEmpty(dr["F_Commis_DateTime"].ToString()))
                    row.Cells.Add(new GridCell((new DateTime(((DateTime)dr["F_Commis_DateTime"]).Ticks)).ToString("yyyy-MM-dd")));
                else
                    row.Cells.Add(new GridCell(""));
                // ReadRemark rewrites the receipt remarks into readable text.
                row.Cells.Add(new GridCell(ReadRemark(dr["F_Remark"].ToString())));
                row.Cells.Add(new GridCell(dr["F_Purchase_Plan_ID"].ToString()));
                row.Cells.Add(new GridCell(dr["F_Project_ID"].ToString()));

                // The plan's BOM XML is kept on the row, so superGridControl1_AfterExpand can hand
                // it to BuildGridPanel without another server call.
                row.Tag = dr["F_BOM_XML"].ToString();

                #region 添加Panel

                //添加panel
                GridPanel gridPanel = new GridPanel();
                gridPanel.CheckBoxes = false;
                gridPanel.ReadOnly = true;
                gridPanel.ShowTreeLines = true;
                gridPanel.ShowTreeButtons = true;
                gridPanel.ShowRowHeaders = false;
                gridPanel.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
                gridPanel.DefaultVisualStyles.CellStyles.ReadOnly.TextColor = System.Drawing.Color.Black;
                gridPanel.DefaultVisualStyles.HeaderStyles.Default.Image = ExcelAddIn4Scm.Properties.Resources.loading21;
                gridPanel.Header.Text = "<b> 载入中...</b>";
                gridPanel.Header.Visible = false;
                gridPanel.ColumnHeader.SortImageAlignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
                gridPanel.FocusCuesEnabled = false;
                gridPanel.InitialActiveRow = DevComponents.DotNetBar.SuperGrid.RelativeRow.None;
                gridPanel.InitialSelection = DevComponents.DotNetBar.SuperGrid.RelativeSelection.None;

                DevComponents.DotNetBar.SuperGrid.GridColumn gc1 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc1.HeaderText = "名称";
                gc1.Width = 200;
                gridPanel.Columns.Add(gc1);
                DevComponents.DotNetBar.SuperGrid.GridColumn gc2 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc2.HeaderText = "规格";
                gc2.Width = 200;
                gridPanel.Columns.Add(gc2);
                DevComponents.DotNetBar.SuperGrid.GridColumn gc3 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc3.HeaderText = "单位";
                gc3.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gc3.Width = 60;
                gridPanel.Columns.Add(gc3);
                DevComponents.DotNetBar.SuperGrid.GridColumn gc4 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc4.HeaderText = "数量";
                gc4.Width = 60;
                gc4.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gridPanel.Columns.Add(gc4);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc5 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc5.HeaderText = "物料类型";
                gc5.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gridPanel.Columns.Add(gc5);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc6 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc6.HeaderText = "表价";
                gc6.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                // The marked-price column follows _IsShowMarkedPrice and the cost, discount and
                // supplier columns follow the global display flags. The amount column is hidden in
                // every case.
                gc6.Visible = _IsShowMarkedPrice;
                gridPanel.Columns.Add(gc6);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc7 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc7.HeaderText = "金额";
                gc7.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gc7.Visible = false;
                gridPanel.Columns.Add(gc7);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc8 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc8.HeaderText = "制造商";
                gc8.Width = 180;
                gridPanel.Columns.Add(gc8);
                DevComponents.DotNetBar.SuperGrid.GridColumn gc9 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc9.Width = 180;
                gc9.HeaderText = "系列";
                gridPanel.Columns.Add(gc9);
                DevComponents.DotNetBar.SuperGrid.GridColumn gc10 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc10.HeaderText = "折扣系数";
                gc10.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gc10.Visible = Velnera.Utils.GlobalDefines.IsShowCostPrice;
                gridPanel.Columns.Add(gc10);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc11 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc11.HeaderText = "成本单价";
                gc11.Visible = Velnera.Utils.GlobalDefines.IsShowCostPrice;
                gc11.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gridPanel.Columns.Add(gc11);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc12 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc12.HeaderText = "供应商";
                gc12.Visible = Velnera.Utils.GlobalDefines.IsShowPrice2;
                gridPanel.Columns.Add(gc12);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc13 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc13.HeaderText = "订货号";
                gridPanel.Columns.Add(gc13);


                DevComponents.DotNetBar.SuperGrid.GridColumn gc14 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc14.HeaderText = "修订人";
                gc14.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                gridPanel.Columns.Add(gc14);

                DevComponents.DotNetBar.SuperGrid.GridColumn gc15 = new DevComponents.DotNetBar.SuperGrid.GridColumn();
                gc15.HeaderText = "修订时间";
                gridPanel.Columns.Add(gc15);

                row.Rows.Add(gridPanel);
                #endregion

                gridRows.Add(row);
            }
            #endregion
            // Rows are added to the grid only after all of them are built.
            foreach (GridRow row in gridRows)
            {
                superGridControl1.PrimaryGrid.Rows.Add(row);
            }
            #region 修改按钮使用状态
            // 修改按钮使用状态
            this.SetBtnEnable();

            // 修改按钮操作
            bar1.Enabled = true;
            panelEx1.Enabled = true;
            btnOK.Enabled = true;
            // When this selection raises SelectionChanged with Ctrl not held, that handler ticks
            // the first row and unticks the rest, so one plan is ticked by default.
            if (superGridControl1.PrimaryGrid.Rows.Count > 0)
            {
                superGridControl1.PrimaryGrid.Select(superGridControl1.PrimaryGrid.Rows[0] as GridContainer);
            }
            #endregion
        }

        /// <summary>
        /// Turns a remark made of '|'-separated entries into one line. An entry of the form ID#text
        /// becomes the member's nickname, a space, the text and 接收, followed by a comma; an entry
        /// without a second part is copied as it is. Trailing commas are trimmed, so with
        /// placeholders 'm1#t1|m2#t2' gives 'nick1 t1接收,nick2 t2接收'. It needs _dsMember filled.
        /// </summary>
        private string ReadRemark(string F_Remark)
        {
            string showText = "";
            
            foreach (string text in F_Remark.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string ss = text;
                string[] textSplit = ss.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                if (textSplit.Length > 1)
                {
                    showText += GetNickNameByMemberID(textSplit[0]) + " " + textSplit[1] + "接收,";
                }
                else
                    showText += text;
            }
            return showText.TrimEnd(',');
        }

        /// <summary>
        /// Resolves a comma-separated list of member IDs to nicknames, each followed by a space.
        /// Empty entries and IDs already resolved are skipped, and unknown IDs are dropped, so
        /// 'a,,a,x' with only a known gives 'nickA '. Returns an empty string while _dsMember is
        /// null.
        /// </summary>
        private string GetNickNameByCommis(string commis)
        {
            string commisName = "";
            List<string> checkList = new List<string>();
            if (_dsMember != null)
            {
                foreach (string s in commis.Split(','))
                {
                    if (s == "" || checkList.Contains(s))
                        continue;

                    // The ID is placed inside single quotes in a DataTable filter expression.
                    DataRow[] drArray = _dsMember.Tables[0].Select("F_Member_ID = '" + s + "'");
                    if (drArray.Length > 0)
                    {
                        commisName = commisName + drArray[0]["F_NickName"].ToString() + " ";
                        checkList.Add(s);
                    }
                }
            }
            return commisName;
        }

        /// <summary>
        /// Looks up one member's nickname. When no member matches, or the nickname is empty, the ID
        /// itself is returned, so the caller still gets text to show.
        /// </summary>
        private string GetNickNameByMemberID(string F_Member_ID)
        {
            string memberName = "";
            DataRow[] drArray = _dsMember.Tables[0].Select("F_Member_ID = '" + F_Member_ID + "'");
            if (drArray.Length > 0)
            {
                memberName = drArray[0]["F_NickName"].ToString();
            }

            if(memberName=="")
                return F_Member_ID;

            return memberName;
        }
        #endregion

        #region 事件
        /// <summary>
        /// Sets both date pickers for the chosen range and then reloads once. Both ValueChanged
        /// handlers are detached meanwhile; otherwise each assignment would start its own reload
        /// and reset MinDate or MaxDate partway through.
        /// </summary>
        private void comboBoxExQuickSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            dtiStart.ValueChanged -= new EventHandler(dtiStart_ValueChanged);
            dtiEnd.ValueChanged -= new EventHandler(dtiEnd_ValueChanged);
            switch (comboBoxExQuickSelect.SelectedIndex)
            {
                case 0:
                    // Each fixed range ends now and starts 7, 90 or 365 days earlier. The end
                    // picker's MinDate and the start picker's MaxDate are then pinned to the new
                    // values, so neither picker can cross the other.
                    dtiStart.Value = dt.AddDays(-7);
                    dtiEnd.Value = dt;
                    dtiEnd.MinDate = dtiStart.Value;
                    dtiStart.MaxDate = dtiEnd.Value;
                    break;
                case 1:
                    dtiStart.Value = dt.AddDays(-90);
                    dtiEnd.Value = dt;
                    dtiEnd.MinDate = dtiStart.Value;
                    dtiStart.MaxDate = dtiEnd.Value;
                    break;
                case 2:
                    dtiStart.Value = dt.AddDays(-365);
                    dtiEnd.Value = dt;
                    dtiEnd.MinDate = dtiStart.Value;
                    dtiStart.MaxDate = dtiEnd.Value;
                    break;
                default:
                    // 'All' clears both values to DateTime.MinValue, which GetQueryPurchasePlanDTO
                    // treats as no date bound, and widens the limits to the full range.
                    dtiStart.Value = DateTime.MinValue;
                    dtiEnd.Value = DateTime.MinValue;
                    dtiEnd.MinDate = DateTime.MinValue;
                    dtiStart.MaxDate = DateTime.MaxValue;
                    break;
            }
            dtiStart.ValueChanged += new EventHandler(dtiStart_ValueChanged);
            dtiEnd.ValueChanged += new EventHandler(dtiEnd_ValueChanged);
            // Called after the handlers are re-attached, so this is the only reload for the
            // change.
            ShowTaskList4Page();
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            // SetBtnEnable keeps this button disabled while the grid is already on page 1.
            this._pageIndex = 1;
            ShowTaskList4Page();
        }

        /// <summary>
        /// 尾页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLast_Click(object sender, EventArgs e)
        {
            // GetMaxPageCount uses the total from the last load, so the target is the last page
            // known at that time.
            this._pageIndex = this.GetMaxPageCount();
            ShowTaskList4Page();
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // The index stays in range because SetBtnEnable disables Next and Last on the final
            // page.
            ++this._pageIndex;
            ShowTaskList4Page();
        }

        /// <summary>
        /// 前一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // SetBtnEnable disables Previous and First on page 1, so the index does not drop below
            // 1.
            --this._pageIndex;
            ShowTaskList4Page();
        }

        /// <summary>
        /// 改变每页大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item's text is parsed back into _pageSize. The list holds only the five positive
            // sizes added in the constructor, so GetMaxPageCount never divides by zero. Changing
            // the size returns to page 1, because the old index may lie past the new last page.
            string _pageSizeStr = this.cbPageSize.SelectedItem.ToString();
            if (string.IsNullOrEmpty(_pageSizeStr))
            {
                return;
            }

            this._pageSize = int.Parse(_pageSizeStr);
            this._pageIndex = 1;
            ShowTaskList4Page();
        }

        /// <summary>
        /// 获得总页数
        /// </summary>
        /// <returns></returns>
        private int GetMaxPageCount()
        {
            // Rounds the total up to whole pages. With 10 per page, 25 rows leave a remainder and
            // give 2 + 1 = 3 pages, 30 rows give exactly 3, and 0 rows give 0.
            if (this._dataCount % this._pageSize == 0)
            {
                return this._dataCount / this._pageSize;
            }
            else
            {
                return this._dataCount / this._pageSize + 1;
            }
        }

        /// <summary>
        /// 修改按钮使用状态
        /// </summary>
        private void SetBtnEnable()
        {
            // Updates the pager labels and enables each pair of buttons from the current index. On
            // page 2 of 3 all four buttons are enabled. With no data the label reads page 1 of 0
            // and all four are disabled, since 1 is both at least 0 and at most 1.
            int _maxPageCount = this.GetMaxPageCount();
            this.lbPageIndexInfo.Text = string.Format("第{0}页/共{1}页", this._pageIndex, _maxPageCount);
            this.lbPageTotalInfo.Text = string.Format("共{0}条数据，每页", this._dataCount);

            if (this._pageIndex >= _maxPageCount) // 已到最后页
            {
                this.btnNext.Enabled = false;
                this.btnLast.Enabled = false;
            }
            else // 未到尾页
            {
                this.btnNext.Enabled = true;
                this.btnLast.Enabled = true;
            }

            if (this._pageIndex <= 1) // 已经为第一页
            {
                this.btnPrevious.Enabled = false;
                this.btnFirst.Enabled = false;
            }
            else
            {
                this.btnPrevious.Enabled = true;
                this.btnFirst.Enabled = true;
            }
        }

        /// <summary>
        /// 设置排序列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void superGridControl1_ColumnHeaderClick(object sender, GridColumnHeaderClickEventArgs e)
        {
            // Cancelling stops the grid from sorting the loaded rows itself, so the order comes
            // from the server. This applies to every header click, including clicks in the detail
            // panels, which stay unsorted.
            e.Cancel = true;

            if (e.GridColumn.GridPanel == superGridControl1.PrimaryGrid)
            {
                // Columns without a Tag have no server-side name and cannot be sorted.
                if (e.GridColumn.Tag == null)
                {
                    return;
                }

                SortIndicator _sortIndicator = e.GridColumn.SortIndicator;
                // A descending column turns ascending. Any other state, including an unsorted
                // column, turns descending, so the first click on a new column sorts in descending
                // order.
                if (_sortIndicator == SortIndicator.Descending)
                {
                    e.GridColumn.SortIndicator = SortIndicator.Ascending;
                    this._sortType = false;
                }
                else
                {
                    e.GridColumn.SortIndicator = SortIndicator.Descending;
                    this._sortType = true;
                }

                // 去除其余列的标识
                foreach (GridColumn gridColumn in e.GridColumn.GridPanel.Columns)
                {
                    if (gridColumn != e.GridColumn)
                    {
                        gridColumn.SortIndicator = SortIndicator.None;
                    }
                }

                // The Tag becomes the sort column, and paging restarts at 1 because the old page
                // number referred to the old order.
                this._sortColumn = e.GridColumn.Tag.ToString();
                this._pageIndex = 1;
                ShowTaskList4Page();
            }
        }

        /// <summary>
        /// 关键字 - [回车检索]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbName_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a search; typing alone does not reload.
            if (e.KeyCode == Keys.Return)
            {
                this._pageIndex = 1;
                ShowTaskList4Page();
            }
        }

        /// <summary>
        /// 时间段选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtiStart_ValueChanged(object sender, EventArgs e)
        {
            // The end picker cannot go before the new start, and any change reloads from page 1.
            this.dtiEnd.MinDate = this.dtiStart.Value;
            this._pageIndex = 1;
            ShowTaskList4Page();
        }

        /// <summary>
        /// 时间段选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtiEnd_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the start handler: the start picker cannot go past the new end.
            this.dtiStart.MaxDate = this.dtiEnd.Value;
            this._pageIndex = 1;
            ShowTaskList4Page();
        }

        /// <summary>
        /// 单据查看范围选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxScope_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is cached for GetQueryPurchasePlanDTO before the reload starts.
            this._pageIndex = 1;
            this.comboBoxScopeSelectIndex = comboBoxScope.SelectedIndex;
            ShowTaskList4Page();
        }

        /// <summary>
        /// Receiver filter: the index 0, 1 or 2 is cached and later sent as F_CommisGroup, and
        /// paging restarts at 1.
        /// </summary>
        private void comboBoxCommis_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._pageIndex = 1;
            this.comboBoxCommisSelectIndex = comboBoxCommis.SelectedIndex;
            ShowTaskList4Page();
        }

        /// <summary>
        /// Both pickers share this handler. It resets the Today button caption on both calendars
        /// whenever either one changes month.
        /// </summary>
        private void MonthCalendar_MonthChanged(object sender, EventArgs e)
        {
            dtiStart.MonthCalendar.TodayButton.Text = "今天";
            dtiEnd.MonthCalendar.TodayButton.Text = "今天";
        }
        #endregion

        #region 导入
        /// <summary>
        /// Starts the import and is ignored while an import runs. In the normal window at least one
        /// row must be ticked; otherwise a two-second toast asks for one and nothing else happens.
        /// The target sheet is chosen here: a new workbook is added when none is open, when any
        /// sheet of the active workbook has an SCM ID from GetSCMID, or when the active sheet
        /// already has content. Otherwise the active, empty sheet is reused.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (backgroundWorker3.IsBusy)
                return;

            if (!_isLoginBackground)
            {
                bool ischeck = false;
                foreach (GridRow row in superGridControl1.PrimaryGrid.Rows)
                {
                    if (row.Checked)
                        ischeck = true;

                }
                if (!ischeck)
                {
                    DevComponents.DotNetBar.ToastNotification.Show(this, "请先勾选" + Velnera.Utils.CommonDefine.project_Title, null, 2000, DevComponents.DotNetBar.eToastGlowColor.Blue, DevComponents.DotNetBar.eToastPosition.MiddleCenter);
                    return;
                }
            }
            // Content means a used range taller or wider than one cell, or a value in it. An
            // untouched sheet has a one-cell used range with no value, so it is reused.
            bool canSave = false;
            //判断添加workbook
            if (Globals.ThisAddIn.Application.Workbooks.Count == 0)
            {
                canSave = true;
            }
            else
            {

                foreach (Microsoft.Office.Interop.Excel.Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Sheets)
                {
                    if (!string.IsNullOrEmpty(_ribbonScm.GetSCMID(ws)))
                    {
                        canSave = true;
                        break;
                    }
                    if (Globals.ThisAddIn.Application.ActiveSheet.UsedRange.Rows.Count > 1 ||
                    Globals.ThisAddIn.Application.ActiveSheet.UsedRange.Columns.Count > 1 ||
                    Globals.ThisAddIn.Application.ActiveSheet.UsedRange.Value != null)
                    {
                        canSave = true;
                        break;
                    }

                }
            }
            // Excel makes the added workbook active, and backgroundWorker3_DoWork writes into
            // whichever workbook and sheet are active when it runs.
            if (canSave)
                Globals.ThisAddIn.Application.Workbooks.Add(System.Reflection.Missing.Value);

            // The form is locked and the spinner shown until backgroundWorker3_RunWorkerCompleted
            // either closes the form or unlocks it.
            btnOK.Enabled = false;
            this.circularProgress1.IsRunning = true;
            this.circularProgress1.Visible = true;
            bar1.Enabled = false;
            panelEx1.Enabled = false;
            superGridControl1.Enabled = false;

            backgroundWorker3.RunWorkerAsync();

        }

        /// <summary>
        /// Gathers the plan IDs, downloads their BOM XML, merges the items and writes them into the
        /// active sheet.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            #region 读取ID
            // In the normal window the ticked rows give a quoted list of plan IDs such as 'a','b'
            // and a plain list of project IDs such as p1,p2, with trailing commas trimmed.
            // btnOK_Click makes sure at least one row is ticked.
            string F_Purchase_Plan_IDs = "";
            string F_Project_IDs = "";
            if (!_isLoginBackground) //自动修改显示界面绑定
            {
                foreach (GridRow row in superGridControl1.PrimaryGrid.Rows)
                {
                    if (row.Checked)
                    {
                        F_Purchase_Plan_IDs = F_Purchase_Plan_IDs + "'" + row["F_Purchase_Plan_ID"].Value.ToString() + "',";
                        F_Project_IDs = F_Project_IDs + row["F_Project_ID"].Value.ToString() + ",";
                    }
                }
                F_Purchase_Plan_IDs = F_Purchase_Plan_IDs.TrimEnd(',');
                F_Project_IDs = F_Project_IDs.TrimEnd(',');
            }
            else//自动后台绑定
            {
                F_Purchase_Plan_IDs = _F_Purchase_Plan_IDs;
                F_Project_IDs = _F_Project_IDs;
            }
            #endregion

            // A failed download shows an error and ends with false, so nothing is written.
            if (m_DataLayer.GetPurchasePlanF_BOM_XML(F_Purchase_Plan_IDs) != Velnera.Utils.DataLayerResult.SUCCESS)
            {
                ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowError(_ribbonScm, "获取物料需求数据失败！");
                e.Result = false;
                return;
            }

            //重构数据table
            Velnera.Common.DTO.BomDTO[] bomDtos = GetBomDtos();

            try
            {
                // The inner catch logs and shows the error, then rethrows so the outer catch
                // reports false. The finally closes the template whether or not writing succeeded.
                Microsoft.Office.Interop.Excel.Workbook thisWorkbook = null;
                Microsoft.Office.Interop.Excel.Workbook currentWorkbook = null;
                Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
                try
                {
                    // The workbook and sheet are whatever Excel has active at this moment,
                    // normally the workbook that btnOK_Click just added.
                    currentWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    if (worksheet.UsedRange.Value == null)
                    {
                        worksheet.Cells[1, 1].Value = "";
                    }

                    // A new template workbook is opened for each import and closed in the finally
                    // below.
                    thisWorkbook = _ribbonScm.OpenPurchaseTemplate();

                    //插入数据
                    InsertPurchaseBoms(bomDtos, currentWorkbook, worksheet, thisWorkbook);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning(_ribbonScm, ex.Message);
                    throw ex;
                }
                finally
                {
                    RibbonScm.CloseTemplate(thisWorkbook);
                }

                e.Result = true;
            }
            catch (Exception ex)
            {
                backgroundWorker3.ReportProgress(-1, ex);
                e.Result = false;
                return;
            }
            e.Result = true;
        }

        /// <summary>
        /// Replaces the target sheet with a copy of the template's first sheet and writes one row
        /// per item. The copy is placed right after the target, the target is deleted and its name
        /// is given to the copy, so the sheet keeps its position and name. The name is read before
        /// the delete, and the rename waits until the old sheet is gone, because sheet names within
        /// a workbook must be unique.
        /// </summary>
        private void InsertPurchaseBoms(
            Velnera.Common.DTO.BomDTO[] bomDtos,
            Microsoft.Office.Interop.Excel.Workbook thisWorkbook,
            Microsoft.Office.Interop.Excel.Worksheet sheet,
            Microsoft.Office.Interop.Excel.Workbook template)
        {
            Microsoft.Office.Interop.Excel.Worksheet standardSheet = template.Sheets[1] as Microsoft.Office.Interop.Excel.Worksheet;
            standardSheet.Copy(System.Type.Missing, sheet);

            //删除规格标准sheet
            Microsoft.Office.Interop.Excel.Worksheet currentSheet = sheet;
            sheet = sheet.Next as Microsoft.Office.Interop.Excel.Worksheet;
            string sheetName = currentSheet.Name;
            currentSheet.Delete();

            sheet.Name = sheetName;
            // Items start on row 4 and fill columns B to H in the order name, model, unit,
            // quantity, marked price, amount and manufacturer. The rows above keep what the
            // template holds.
            int rowIndex = 4; //行索引

            // Every DTO from GetBomDtos gets its own row, child items included, in the order of
            // the merged table.
            foreach (Velnera.Common.DTO.BomDTO bomDto in bomDtos)
            {
                int j = 2; //列索引
                Microsoft.Office.Interop.Excel.Range range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                range.Value = bomDto.F_Name;
                range.WrapText = false;
                range.ShrinkToFit = true;

                range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                range.Value = bomDto.F_Model;
                range.WrapText = false;
                range.ShrinkToFit = true;

                range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                range.Value = bomDto.F_Unit;
                range.WrapText = false;
                range.ShrinkToFit = true;

                range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                range.Value = bomDto.F_Numbers;
                range.WrapText = false;
                range.ShrinkToFit = true;

                range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                range.Value = bomDto.F_Marked_Price;
                range.WrapText = false;
                range.ShrinkToFit = true;

                range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                // The amount is computed here as quantity times marked price, so 3 at 12.5 writes
                // 37.5.
                range.Value = bomDto.F_Numbers * bomDto.F_Marked_Price;
                range.WrapText = false;
                range.ShrinkToFit = true;

                range = sheet.Cells[rowIndex, j++] as Microsoft.Office.Interop.Excel.Range;
                range.Value = bomDto.F_Manufacturer;
                range.WrapText = false;
                range.ShrinkToFit = true;

                rowIndex++;
            }
        }

       

        /// <summary>
        /// UI-thread end of the import. Success sets DialogResult to OK and closes the form. On
        /// failure the normal window is unlocked so the user can try again, while background mode
        /// closes without setting an OK result.
        /// </summary>
        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(bool)e.Result)
            {
                if (!_isLoginBackground)
                {
                    btnOK.Enabled = true;
                    this.circularProgress1.IsRunning = false;
                    this.circularProgress1.Visible = false;
                    bar1.Enabled = true;
                    panelEx1.Enabled = true;
                    superGridControl1.Enabled = true;
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// 导出BOM清单
        /// </summary>
        /// <returns></returns>
        private bool GetFilePath()
        {
            // Asks for a save location, suggesting a name built from the current date with the
            // .scm extension. Cancel returns false and leaves _filePath unchanged; any other
            // result stores the chosen name and returns true.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "物料需求 " + DateTime.Now.ToString("yyyy-MM-dd") + ".scm";
            dialog.DefaultExt = "*.scm";
            dialog.Filter = ScmClient.Components.GlobalDefine.Application_Name + "文件|*.scm";

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }
            _filePath = dialog.FileName;
            return true;
        }

        #endregion

        #region xml2BomDTO
        /// <summary>
        /// Builds one list of items from all downloaded plans and merges repeats. Each plan's XML
        /// becomes a temporary table. Every top-level item is compared with the items already
        /// collected that share its model and manufacturer, and it merges into the first one whose
        /// fields and children match. Items with no match are copied in with new IDs. Finally the
        /// top-level items are numbered by manufacturer and model, and every row, parent or child,
        /// becomes a BomDTO.
        /// </summary>
        private Velnera.Common.DTO.BomDTO[] GetBomDtos()
        {
            List<Velnera.Common.DTO.BomDTO> bomDtos = new List<Velnera.Common.DTO.BomDTO>();

            DataTable dt = new DataTable();
            Velnera.Common.DTO.BomDTO.IntDataTableColumns(dt);
            // One row per downloaded plan, each carrying that plan's F_BOM_XML.
            foreach (DataRow dr in m_DataLayer.DsPurchasePlanF_BOM_XML.Tables[0].Rows)
            {
                //拿XML生成dt
                DataTable TempDt = new DataTable();
                Velnera.Common.DTO.BomDTO.IntDataTableColumns(TempDt);
                string xml = dr["F_BOM_XML"].ToString();
                Guid Project_ID = Guid.Empty;
                Velnera.Common.DTO.BomDTO.Xml2DataTable(xml, Project_ID.ToString(), TempDt);

                // Top-level items have a null parent ID; their children are found by parent ID.
                foreach (DataRow tempDr in TempDt.Select("F_Parent_BOM_ID is NULL"))//第一层
                {
                    DataRow[] childrows = TempDt.Select("F_Parent_BOM_ID ='" + tempDr["F_BOM_ID"].ToString() + "'");

                    bool isExist = false;
                    // Single quotes are doubled so that a model or manufacturer containing a quote
                    // does not break the filter expression.
                    DataRow[] sameinfo = dt.Select("F_Model='" + tempDr["F_Model"].ToString().Replace("'", "''") + "' and F_Manufacturer='" + tempDr["F_Manufacturer"].ToString().Replace("'", "''") + "'");
                    foreach (DataRow drSameInfo in sameinfo)
                    {
                        // Created fresh for each candidate, so it holds at most the one parent
                        // pair; child rows are not added to it.
                        List<List<DataRow>> pairs = new List<List<DataRow>>();
                        if (Velnera.Common.DTO.BomDTO.IsBOMEqual(tempDr, drSameInfo))
                        {
                            pairs.Add(new List<DataRow>() { drSameInfo, tempDr });//Add父层

                            DataRow[] currentDr = dt.Select("F_Parent_BOM_ID='" + drSameInfo["F_BOM_ID"].ToString() + "'");
                            // A candidate qualifies only when it has the same number of children,
                            // and each incoming child finds a child of the candidate with the same
                            // model that IsBOMEqual accepts.
                            if (currentDr.Length == childrows.Length)
                            {
                                bool isChildrowsSame = true;
                                foreach (DataRow drChild in childrows)
                                {
                                    currentDr = dt.Select("F_Parent_BOM_ID='" + drSameInfo["F_BOM_ID"].ToString() + "' and F_Model='" + drChild["F_Model"].ToString().Replace("'", "''") + "'");
                                    if (currentDr.Length == 0 || !Velnera.Common.DTO.BomDTO.IsBOMEqual(drChild, currentDr[0]))
                                    {
                                        isChildrowsSame = false;
                                        break;
                                    }
                                }

                                // Here currentDr holds the last child lookup. With children it is
                                // non-empty, so Merge1 sums the counts kept in F_Remark. With no
                                // children it is still the empty result of the count check, so
                                // Merge sums F_Numbers and recomputes F_TotalPrice.
                                if (isChildrowsSame)
                                {
                                    if (currentDr.Length > 0)
                                    {
                                        Merge1(pairs);
                                    }
                                    else
                                    {
                                        Merge(pairs);
                                    }
                                    // The break stops at the first matching candidate, so an item
                                    // merges into at most one earlier item.
                                    isExist = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!isExist)
                    {
                        // New GUIDs replace the XML IDs before copying, and each child is relinked
                        // to its parent's new ID, so items from different plans cannot share an ID
                        // inside dt. ItemArray copies the values, which lets rows of the temporary
                        // table be added to another table.
                        tempDr["F_BOM_ID"] = Guid.NewGuid();
                        dt.Rows.Add(tempDr.ItemArray);

                        foreach (DataRow drChild in childrows)
                        {
                            drChild["F_BOM_ID"] = Guid.NewGuid();
                            drChild["F_Parent_BOM_ID"] = tempDr["F_BOM_ID"];
                            dt.Rows.Add(drChild.ItemArray);
                        }
                    }
                }
            }

            //dt生成DTO
            int orderID = 1;
            // F_OrderID numbers only the top-level rows, 1, 2, 3 and so on, in manufacturer then
            // model order; child rows are not renumbered here.
            foreach (DataRow dr in dt.Select("F_Parent_BOM_ID is NULL", "F_Manufacturer,F_Model"))
            {
                dr["F_OrderID"] = orderID;
                orderID++;
            }
            // DTOs are built in the table's insertion order, not in F_OrderID order.
            foreach (DataRow dr in dt.Rows)
            {
                bomDtos.Add(new Velnera.Common.DTO.BomDTO(dr));
            }
            return bomDtos.ToArray();
        }

        /// <summary>
        /// Adds the second row's quantity to the first and recomputes the first row's total from
        /// its marked price, so 2 plus 3 at 10 gives F_Numbers 5 and F_TotalPrice 50. Blank or
        /// unparsable numbers count as 0 through String2Double.
        /// </summary>
        private void Merge(List<List<DataRow>> pairs)
        {
            foreach (List<DataRow> pair in pairs)
            {
                double F_Numbers1 = String2Double(pair[0]["F_Numbers"].ToString());
                double F_Numbers2 = String2Double(pair[1]["F_Numbers"].ToString());

                double F_Marked_Price = String2Double(pair[0]["F_Marked_Price"].ToString());

                pair[0]["F_Numbers"] = F_Numbers1 + F_Numbers2;
                pair[0]["F_TotalPrice"] = (F_Numbers1 + F_Numbers2) * F_Marked_Price;
            }
        }

        /// <summary>
        /// Used when the merged items have children. It adds the counts kept in F_Remark as
        /// name≌count, falling back to F_Numbers when a remark has no ≌ part, and writes the first
        /// row's name with the sum back. 'X≌2' plus a second row with F_Numbers 3 and no remark
        /// gives 'X≌5'. F_Numbers itself is left unchanged, and double.Parse throws on text that is
        /// not a number.
        /// </summary>
        private void Merge1(List<List<DataRow>> pairs)
        {
            foreach (List<DataRow> pair in pairs)
            {
                string name = "";
                double F_Numbers1 = double.Parse(pair[0]["F_Numbers"].ToString());

                if (!string.IsNullOrEmpty(pair[0]["F_Remark"].ToString()))
                {
                    string[] textSplit = pair[0]["F_Remark"].ToString().Split('≌');
                    if (textSplit.Length > 1)
                    {
                        name = textSplit[0].ToString();
                        F_Numbers1 = double.Parse(textSplit[1]);
                    }
                }

                double F_Numbers2 = double.Parse(pair[1]["F_Numbers"].ToString());

                if (!string.IsNullOrEmpty(pair[1]["F_Remark"].ToString()))
                {
                    string[] textSplit = pair[1]["F_Remark"].ToString().Split('≌');
                    if (textSplit.Length > 1)
                    {
                        F_Numbers2 = double.Parse(textSplit[1]);
                    }
                }

                double num = F_Numbers1 + F_Numbers2;
                pair[0]["F_Remark"] = name + "≌" + num;
            }
        }

        /// <summary>
        /// Parses a number, treating an empty string and any unparsable text as 0, so '' gives 0
        /// and '2.5' gives 2.5.
        /// </summary>
        private double String2Double(string str)
        {
            double dou = 0;
            try
            {
                if (str == "")
                    str = "0";
                dou = double.Parse(str.ToString());

            }
            catch
            {
            }
            return dou;
        }

        /// <summary>
        /// Fills the constructor arguments of a ProjectTreeDTO for a new folder: a new folder ID,
        /// the folder name from CommonDefine, the given project ID, the expanded state, the default
        /// level and order, and empty texts. new Guid throws FormatException when F_Project_ID is
        /// not a GUID string.
        /// </summary>
        private void InsertDataTree(string F_Project_ID, Velnera.Common.DTO.BomDTO[] bomDtos)
        {
            Guid F_Project_BOM_Folder_ID = Guid.NewGuid();
            string F_Project_BOM_Name = Velnera.Utils.CommonDefine.folder_Name;
            Guid F_Project_ID_Guid = new Guid(F_Project_ID);
            // 是否再添加时默认展开节点。false-收缩 true-伸展

            bool isExpand = true;
            string F_Shipping_Mark = "";
            int F_Project_BOM_Is_Show_Level = 1;
            double F_Project_BOM_Sort = 0;
            string F_Project_BOM_Remark = "";
            int F_Project_BOM_Order = 1;
            string F_Project_BOM_Material_No = "";
            string F_Project_BOM_Contract_No = "";
            Velnera.Common.DTO.CabinetStyle F_Project_BOM_Depth = Velnera.Common.DTO.CabinetStyle.Project;
            string F_Project_BOM_Specification = "";
            string F_Project_BOM_Price = "";
            string F_Project_BOM_Numbers = "";
            new Velnera.Common.DTO.ProjectTreeDTO(F_Project_BOM_Folder_ID, F_Project_BOM_Name, F_Project_ID_Guid, isExpand,
                F_Shipping_Mark, F_Project_BOM_Is_Show_Level, F_Project_BOM_Sort, F_Project_BOM_Remark, F_Project_BOM_Order.ToString(),
                F_Project_BOM_Material_No, F_Project_BOM_Contract_No, F_Project_BOM_Depth, F_Project_BOM_Specification,
                F_Project_BOM_Price, F_Project_BOM_Numbers, 0);
        }

        #endregion

        #region SuperGridControl1
        /// <summary>
        /// Without Ctrl, selecting a plan row makes it the only ticked row, and selecting a detail
        /// panel is ignored. With Ctrl held, selecting a row flips its tick, so rows can be added
        /// or removed one at a time.
        /// </summary>
        private void superGridControl1_SelectionChanged(object sender, GridEventArgs e)
        {
            if (!_ctrlDown)
            {
                if (superGridControl1.PrimaryGrid.SelectedRowCount > 0)
                {
                    // A selected detail panel is not a plan row, so the ticks are left alone.
                    if (superGridControl1.PrimaryGrid.GetSelectedRows()[0].GetType() == typeof(GridPanel))
                        return;

                    if (superGridControl1.PrimaryGrid.Rows.Count > 0)
                    {
                        foreach (GridRow dr in superGridControl1.PrimaryGrid.Rows)
                        {
                            if (dr.Checked)
                            {
                                dr.Checked = false;
                            }
                        }
                    }
                    ((GridRow)superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Checked = true;
                }
            }
            else
            {
                if (e.GridPanel.SelectedRowCount > 0)
                {
                    ((GridRow)superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Checked = !((GridRow)superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Checked;
                }
            }
        }

        /// <summary>
        /// Records Shift and Ctrl as reported with each key press on the grid.
        /// </summary>
        private void superGridControl1_KeyDown(object sender, KeyEventArgs e)
        {
            _shiftDown = e.Shift;
            _ctrlDown = e.Control;
        }

        /// <summary>
        /// Any key release clears both flags, whichever key it was.
        /// </summary>
        private void superGridControl1_KeyUp(object sender, KeyEventArgs e)
        {
            _shiftDown = false;
            _ctrlDown = false;
        }

        /// <summary>
        /// After a click, extends the ticks for a Shift range, then moves the anchors. A Shift
        /// click records the range's far end; any other click makes the clicked row the new anchor
        /// and forgets the old range.
        /// </summary>
        private void superGridControl1_CellMouseUp(object sender, GridCellMouseEventArgs e)
        {

            SelectRows(e.GridCell.GridRow.Index);

            if (_shiftDown)
            {
                _priorShiftRow = e.GridCell.GridRow.Index;
            }
            else
            {
                _priorRow = e.GridCell.GridRow.Index;
                _priorShiftRow = -1;
            }
        }

        /// <summary>
        /// Ticks a Shift range of primary rows from the anchor to endRowIndex, first unticking the
        /// previous range so that the new one replaces it. With anchor 2 and a previous end of 6, a
        /// Shift click on row 4 unticks rows 2 to 6, then ticks rows 2 to 4. Without Shift, or for
        /// a negative index, nothing changes.
        /// </summary>
        private void SelectRows(int endRowIndex)
        {
            if (endRowIndex < 0)
            {
                return;
            }

            if (_shiftDown && _priorRow >= 0)
            {
                int minRow = 0;
                int maxRow = 0;

                if (_priorShiftRow >= 0)
                {
                    minRow = (_priorRow < _priorShiftRow) ? _priorRow : _priorShiftRow;
                    maxRow = (_priorRow > _priorShiftRow) ? _priorRow : _priorShiftRow;

                    for (int iSelect = minRow; iSelect <= maxRow; iSelect++)
                    {
                        superGridControl1.PrimaryGrid.Rows[iSelect].Checked = false;
                    }
                }

                minRow = (_priorRow < endRowIndex) ? _priorRow : endRowIndex;
                maxRow = (_priorRow > endRowIndex) ? _priorRow : endRowIndex;

                for (int iSelect = minRow; iSelect <= maxRow; iSelect++)
                {
                    superGridControl1.PrimaryGrid.Rows[iSelect].Checked = true;
                }
            }
        }

        /// <summary>
        /// When a plan row expands, its child panel is cleared and shows the loading header, and
        /// the row's XML reaches backgroundWorker4 through the xml field. The grid stays disabled
        /// with the wait cursor until backgroundWorker4_RunWorkerCompleted restores both.
        /// </summary>
        private void superGridControl1_AfterExpand(object sender, GridAfterExpandEventArgs e)
        {
            if (e.GridPanel == superGridControl1.PrimaryGrid)
            {
                // Rows[0] is the panel added in backgroundWorker2_RunWorkerCompleted. Its Parent
                // is the plan row whose Tag holds the BOM XML.
                xml = e.GridContainer.Rows[0].Parent.Tag.ToString();

                superGridControl1.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                if (!backgroundWorker4.IsBusy)
                {
                    ((GridPanel)e.GridContainer.Rows[0]).Rows.Clear();
                    ((GridPanel)e.GridContainer.Rows[0]).Header.Visible = true;
                    backgroundWorker4.RunWorkerAsync(e);
                }
            }
        }

        /// <summary>
        /// Only passes the event arguments through; all building happens in the completed handler,
        /// on the UI thread.
        /// </summary>
        private void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument;
        }

        private void backgroundWorker4_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            ((GridContainer)((GridAfterExpandEventArgs)e.Result).GridContainer.Rows[0]).ShowCheckBox = false;
            ((GridPanel)((GridAfterExpandEventArgs)e.Result).GridContainer.Rows[0]).Header.Visible = false;

            // Fills the panel from the shared xml field and collapses the nested rows. When
            // nothing was produced, for example because the XML is empty, a single '无' row is
            // added.
            BuildGridPanel((GridContainer)((GridAfterExpandEventArgs)e.Result).GridContainer.Rows[0], xml);
            ((GridContainer)((GridAfterExpandEventArgs)e.Result).GridContainer.Rows[0]).CollapseAll();
            if (((GridContainer)((GridAfterExpandEventArgs)e.Result).GridContainer.Rows[0]).Rows.Count == 0)
            {
                GridRow gridRow1 = new GridRow("无");
                ((GridContainer)((GridAfterExpandEventArgs)e.Result).GridContainer.Rows[0]).Rows.Add(gridRow1);
            }
            superGridControl1.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Parses a plan's BOM XML and adds its items to the expanded panel. Product nodes under
        /// the cabinet root become rows of dsPurchasePlanAll, _CreateManufacturerDict groups and
        /// merges them, and FillBomsSuperGridControl adds the rows for each dictionary entry,
        /// manufacturer by manufacturer. Any failure shows its message and stops, keeping the rows
        /// added so far; an empty xml adds nothing.
        /// </summary>
        private void BuildGridPanel(GridContainer parent, string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                try
                {
                    // 初始化XML文档
                    System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                    // With no resolver, external references in the XML are not fetched while
                    // loading.
                    xDoc.XmlResolver = null;
                    xDoc.LoadXml(xml);

                    // 基础资料
                    System.Xml.XmlNode root = xDoc.SelectSingleNode("cabinet");
                    // Rebuilt on every expansion, so it holds only the current plan's items.
                    dsPurchasePlanAll = new DataTable();
                    dsPurchasePlanAll.Columns.Add("F_BOM_ID", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Parent_BOM_ID", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Name", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Model", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Unit", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Numbers", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Marked_Price", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_TotalPrice", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Manufacturer", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Series", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Discount", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Cost_Price", typeof(string));
                    dsPurchasePlanAll.Columns.Add("T_Supplier", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_OrderNO", typeof(string));
                    dsPurchasePlanAll.Columns.Add("T_DataType", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_IsSecondary", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Last_Modify_User_Account", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Last_Modify_Time", typeof(string));
                    dsPurchasePlanAll.Columns.Add("F_Remark", typeof(string));
                    foreach (System.Xml.XmlNode productNode in root.SelectNodes("product"))
                    {
                        AddBomDataRow(dsPurchasePlanAll, productNode);
                    }
                    _CreateManufacturerDict();

                    // 生成节点

                    foreach (var v in _ManufacturerDict)
                    {
                        if (v.Value.Count > 0)
                        {
                            foreach (Velnera.Common.DTO.BomDTO dto in v.Value)
                            {
                                FillBomsSuperGridControl(dto, parent);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowError(_ribbonScm, ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// Groups the top-level items by manufacturer and merges repeats. Each top-level DTO gets
        /// its own ID in BomIds, F_Numbers as TotalNumbers, and as TotalRemarkNumbers the count
        /// from its F_Remark (name≌count) or else F_Numbers. The value of the item and of each
        /// child, price times quantity, is added to MarkedPrice and CostPrice, so a parent of 2 at
        /// 10 with one child of 1 at 5 adds 20 and then 5. Errors show a message and leave the
        /// dictionary partly filled.
        /// </summary>
        private void _CreateManufacturerDict()
        {
            _ManufacturerDict = new Dictionary<string, List<Velnera.Common.DTO.BomDTO>>();
            try
            {
                // Top-level rows are those whose parent ID is empty, which is what AddBomDataRow
                // stores for an empty F_Parent_BOM_ID attribute.
                foreach (DataRow dr in dsPurchasePlanAll.Select("F_Parent_BOM_ID=null or F_Parent_BOM_ID=''"))
                {
                    #region 将第一层物料加入Dict
                    Velnera.Common.DTO.BomDTO dto = new Velnera.Common.DTO.BomDTO();
                    dto = GetBomDTO(dto, dr);
                    dto.BomIds = dto.F_BOM_ID;
                    dto.MarkedPrice += dto.F_Marked_Price * dto.F_Numbers;
                    dto.CostPrice += dto.F_Cost_Price * dto.F_Numbers;
                    dto.TotalNumbers = dto.F_Numbers;
                    
                    double num = dto.F_Numbers;
                    if (!string.IsNullOrEmpty(dto.F_Remark))
                    {
                        string[] textSplit = dto.F_Remark.Split('≌');
                        if (textSplit.Length > 1)
                        {
                            num = double.Parse(textSplit[1]);
                        }
                    }
                    dto.TotalRemarkNumbers = num;
                    // Children are found by this item's XML ID and linked back to it through
                    // ParentBOM.
                    var drs = dsPurchasePlanAll.Select("F_Parent_BOM_ID='" + dto.F_BOM_ID + "'");
                    foreach (DataRow childDr in drs)
                    {
                        Velnera.Common.DTO.BomDTO subDto = new Velnera.Common.DTO.BomDTO();
                        subDto = GetBomDTO(subDto, childDr);
                        subDto.ParentBOM = dto;
                        subDto.TotalNumbers = subDto.F_Numbers;
                        dto.MarkedPrice += subDto.F_Marked_Price * subDto.F_Numbers;
                        dto.CostPrice += subDto.F_Cost_Price * subDto.F_Numbers;
                        dto.SubBomList.Add(subDto);
                    }

                    // Keys are trimmed manufacturer names, because GetBomDTO trims F_Manufacturer.
                    if (_ManufacturerDict.ContainsKey(dto.F_Manufacturer.ToString()))
                    {
                        var appList = _ManufacturerDict[dto.F_Manufacturer.ToString()];
                        // Candidates must match on name, model, unit, manufacturer, series, marked
                        // price, discount, data source type, supplier, secondary flag and data
                        // type.
                        var sameList = appList.FindAll(bomDto =>
                        {
                            return bomDto.F_Name == dto.F_Name &&
                                   bomDto.F_Model == dto.F_Model &&
                                   bomDto.F_Unit == dto.F_Unit &&
                                   bomDto.F_Manufacturer == dto.F_Manufacturer &&
                                   bomDto.F_Series == dto.F_Series &&
                                   bomDto.F_Marked_Price == dto.F_Marked_Price &&
                                   bomDto.F_Discount == dto.F_Discount &&
                                   bomDto.T_DataSourcesType == dto.T_DataSourcesType &&
                                   bomDto.T_Supplier == dto.T_Supplier &&
                                   bomDto.F_IsSecondary == dto.F_IsSecondary &&
                                   bomDto.T_DataType == dto.T_DataType;
                        }
                        );
                        if (sameList.Count > 0)
                        {
                            bool isOk = false;
                            foreach (Velnera.Common.DTO.BomDTO bomDto in sameList)
                            {
                                // Merging also needs equal child lists according to
                                // IsSubBomsEqual. For items with children, the quantities and the
                                // name before ≌ in F_Remark must match as well; otherwise the next
                                // candidate is tried.
                                if (IsSubBomsEqual(bomDto, dto))
                                {
                                    if (bomDto.SubBomList.Count > 0)
                                    {
                                        var name = "";
                                        var name1 = "";
                                        if (!string.IsNullOrEmpty(bomDto.F_Remark))
                                        {
                                            string[] textSplit = bomDto.F_Remark.Split('≌');
                                            name = textSplit[0].ToString();
                                        }
                                        if (!string.IsNullOrEmpty(dto.F_Remark))
                                        {
                                            string[] textSplit = dto.F_Remark.Split('≌');
                                            name1 = textSplit[0].ToString();
                                        }

                                        if (bomDto.F_Numbers != dto.F_Numbers || name != name1)
                                        {
                                            continue;
                                        }
                                        // Merging adds the totals, appends the ID so that BomIds
                                        // reads id1,id2, adds the child totals through
                                        // UpdateAppDict and keeps the merged DTO in BomList.
                                        bomDto.TotalNumbers += dto.TotalNumbers;
                                        bomDto.TotalRemarkNumbers += dto.TotalRemarkNumbers;
                                        bomDto.BomIds = bomDto.BomIds + "," + dto.F_BOM_ID;
                                        UpdateAppDict(bomDto, dto);
                                        bomDto.BomList.Add(dto);
                                        isOk = true;
                                        break;
                                    }
                                    else
                                    {
                                        bomDto.TotalNumbers += dto.TotalNumbers;
                                        bomDto.TotalRemarkNumbers += dto.TotalRemarkNumbers;
                                        bomDto.BomIds = bomDto.BomIds + "," + dto.F_BOM_ID;
                                        UpdateAppDict(bomDto, dto);
                                        bomDto.BomList.Add(dto);
                                        isOk = true;
                                        break;
                                    }
                                }
                            }
                            // No candidate accepted the item, so it is kept as a separate entry
                            // under the same manufacturer.
                            if (!isOk)
                            {
                                _ManufacturerDict[dto.F_Manufacturer.ToString()].Add(dto);
                            }
                        }
                        else
                        {
                            _ManufacturerDict[dto.F_Manufacturer.ToString()].Add(dto);
                        }
                    }
                    else
                    {
                        List<Velnera.Common.DTO.BomDTO> bomDtoList = new List<Velnera.Common.DTO.BomDTO>();
                        bomDtoList.Add(dto);
                        _ManufacturerDict.Add(dto.F_Manufacturer.ToString(), bomDtoList);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowError(_ribbonScm, ex.Message);
                return;
            }
        }

        /// <summary>
        /// For each child of dto2, finds the first child of dto1 with the same name, model, unit,
        /// manufacturer, series, marked price and discount and adds its TotalNumbers; children
        /// without a match are skipped.
        /// </summary>
        private void UpdateAppDict(Velnera.Common.DTO.BomDTO dto1, Velnera.Common.DTO.BomDTO dto2)
        {
            foreach (Velnera.Common.DTO.BomDTO bom2 in dto2.SubBomList)
            {
                Velnera.Common.DTO.BomDTO bom1 = dto1.SubBomList.Find(bomDto => bomDto.F_Name == bom2.F_Name &&
                    bomDto.F_Model == bom2.F_Model &&
                    bomDto.F_Unit == bom2.F_Unit &&
                    bomDto.F_Manufacturer == bom2.F_Manufacturer &&
                    bomDto.F_Series == bom2.F_Series &&
                    bomDto.F_Marked_Price == bom2.F_Marked_Price &&
                    bomDto.F_Discount == bom2.F_Discount
                    );
                if (bom1 != null)
                {
                    bom1.TotalNumbers += bom2.TotalNumbers;
                }
            }
        }

        /// <summary>
        /// Compares two child lists regardless of order. Two nulls count as equal, one null as
        /// different, and lists of different lengths as different. Otherwise each child becomes a
        /// name≌model≌quantity≌marked price≌market price≌discount string, both lists are sorted and
        /// compared pair by pair, so children A,B and B,A are equal.
        /// </summary>
        private bool IsSubBomsEqual(Velnera.Common.DTO.BomDTO dto1, Velnera.Common.DTO.BomDTO dto2)
        {
            if (dto1.SubBomList == null && dto2.SubBomList == null)
            {
                return true;
            }
            else if (dto1.SubBomList == null || dto2.SubBomList == null)
            {
                return false;
            }
            else
            {
                if (dto1.SubBomList.Count != dto2.SubBomList.Count)
                {
                    return false;
                }
                else
                {
                    List<string> subStr1 = new List<string>();
                    List<string> subStr2 = new List<string>();
                    foreach (Velnera.Common.DTO.BomDTO bom in dto1.SubBomList)
                    {
                        subStr1.Add(bom.F_Name + "≌" + bom.F_Model + "≌" + bom.F_Numbers + "≌" + bom.F_Marked_Price + "≌"  + bom.F_Market_Price + "≌" + bom.F_Discount);
                    }
                    foreach (Velnera.Common.DTO.BomDTO bom in dto2.SubBomList)
                    {
                        subStr2.Add(bom.F_Name + "≌" + bom.F_Model + "≌" + bom.F_Numbers + "≌" + bom.F_Marked_Price + "≌" + bom.F_Market_Price + "≌" + bom.F_Discount);
                    }
                    subStr1.Sort();
                    subStr2.Sort();

                    for (int i = 0; i < subStr1.Count; i++)
                    {
                        if (subStr1[i] != subStr2[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Adds the rows for one grouped item. An item with children gets a type 1 summary row,
        /// then nested gray rows: first the item itself with its own numbers, then each child. An
        /// item without children gets one type 0 row.
        /// </summary>
        public void FillBomsSuperGridControl(Velnera.Common.DTO.BomDTO bom, GridContainer parent)
        {
            if (bom.SubBomList.Count > 0)
            {
                GridRow gridRow1 = GetNewGridRow(bom, 1);
                parent.Rows.Add(gridRow1);


                GridRow gridRow3 = GetNewGridRow(bom, 2);
                gridRow3.CellStyles.ReadOnly.TextColor = Color.Gray;
                gridRow1.Rows.Add(gridRow3);
                foreach (Velnera.Common.DTO.BomDTO bom1 in bom.SubBomList)
                {
                    GridRow gridRow2 = GetNewGridRow(bom1, 2);
                    gridRow2.CellStyles.ReadOnly.TextColor = Color.Gray;
                    gridRow1.Rows.Add(gridRow2);
                }

                // The summary row's second cell, the model column, shows the name before ≌ in
                // F_Remark, or the whole remark when it has no ≌. Without a remark it shows the
                // model followed by '+附件'.
                if (!string.IsNullOrEmpty(bom.F_Remark))
                {
                    string[] textSplit = bom.F_Remark.Split('≌');
                    gridRow1.Cells[1].Value = textSplit[0].ToString();
                }
                else
                {
                    gridRow1.Cells[1].Value = gridRow1.Cells[1].Value.ToString() + "+附件";
                }
            }
            else
            {
                GridRow gridRow = GetNewGridRow(bom, 0);
                parent.Rows.Add(gridRow);
            }
        }

        /// <summary>
        /// Copies one string row of dsPurchasePlanAll into the DTO. Blank numeric fields leave the
        /// DTO's value as it was, and other numeric text goes through double.Parse, which throws on
        /// bad input. Data type and secondary flag are read as integers and cast to their enums,
        /// and a modify time that does not parse leaves DateTime.MinValue. The manufacturer is
        /// trimmed because it serves as the grouping key.
        /// </summary>
        public Velnera.Common.DTO.BomDTO GetBomDTO(Velnera.Common.DTO.BomDTO dto, DataRow dr)
        {
            dto.F_BOM_ID = dr["F_BOM_ID"].ToString();
            dto.F_Parent_BOM_ID = dr["F_Parent_BOM_ID"].ToString();
            dto.F_Name = dr["F_Name"].ToString();
            dto.F_Model = dr["F_Model"].ToString();
            dto.F_Unit = dr["F_Unit"].ToString();
            if (dr["F_Numbers"].ToString().Trim() != "")
                dto.F_Numbers = double.Parse(dr["F_Numbers"].ToString());
            if (dr["F_TotalPrice"].ToString().Trim() != "")
                dto.F_TotalPrice = double.Parse(dr["F_TotalPrice"].ToString());
            dto.F_Manufacturer = dr["F_Manufacturer"].ToString().Trim();
            dto.F_Series = dr["F_Series"].ToString();
            if (dr["F_Marked_Price"].ToString().Trim() != "")
                dto.F_Marked_Price = double.Parse(dr["F_Marked_Price"].ToString());
            if (dr["F_Discount"].ToString().Trim() != "")
                dto.F_Discount = double.Parse(dr["F_Discount"].ToString());
            if (dr["F_Cost_Price"].ToString().Trim() != "")
                dto.F_Cost_Price = double.Parse(dr["F_Cost_Price"].ToString());

            if (!string.IsNullOrEmpty(dr["T_DataType"].ToString()))
            {
                dto.T_DataType = (Velnera.Common.DTO.DataType)int.Parse(dr["T_DataType"].ToString());
            }
            dto.T_Supplier = dr["T_Supplier"].ToString();
            dto.F_OrderNO = dr["F_OrderNO"].ToString();
            if (!string.IsNullOrEmpty(dr["F_IsSecondary"].ToString()))
            {
                dto.F_IsSecondary = (Velnera.Common.DTO.IsSecondary)int.Parse(dr["F_IsSecondary"].ToString());
            }
            DateTime.TryParse(dr["F_Last_Modify_Time"].ToString(), out dto.F_Last_Modify_Time);
            dto.F_Last_Modify_User_Account = dr["F_Last_Modify_User_Account"].ToString();
            
            dto.F_Remark = dr["F_Remark"].ToString();

            return dto;
        }

        /// <summary>
        /// Copies the attributes of one product node into a new row. Every listed attribute must be
        /// present: a missing one yields a null attribute and a NullReferenceException, which
        /// BuildGridPanel catches and shows.
        /// </summary>
        private void AddBomDataRow(DataTable dt, System.Xml.XmlNode productNode)
        {
            DataRow row = dt.NewRow();
            row["F_BOM_ID"] = productNode.Attributes["F_BOM_ID"].InnerText;
            row["F_Parent_BOM_ID"] = productNode.Attributes["F_Parent_BOM_ID"].InnerText;
            row["F_Name"] = productNode.Attributes["F_Name"].InnerText;
            row["F_Model"] = productNode.Attributes["F_Model"].InnerText;
            row["F_Unit"] = productNode.Attributes["F_Unit"].InnerText;
            row["F_Numbers"] = productNode.Attributes["F_Numbers"].InnerText;
            row["F_Marked_Price"] = productNode.Attributes["F_Marked_Price"].InnerText;
            row["F_TotalPrice"] = productNode.Attributes["F_TotalPrice"].InnerText;
            row["F_Manufacturer"] = productNode.Attributes["F_Manufacturer"].InnerText;
            row["F_Series"] = productNode.Attributes["F_Series"].InnerText;
            row["F_Discount"] = productNode.Attributes["F_Discount"].InnerText;
            row["F_Cost_Price"] = productNode.Attributes["F_Cost_Price"].InnerText;
            row["T_Supplier"] = productNode.Attributes["T_Supplier"].InnerText;
            row["F_OrderNO"] = productNode.Attributes["F_OrderNO"].InnerText;
            row["T_DataType"] = productNode.Attributes["T_DataType"].InnerText;
            row["F_IsSecondary"] = productNode.Attributes["F_IsSecondary"].InnerText;
            row["F_Last_Modify_User_Account"] = productNode.Attributes["F_Last_Modify_User_Account"].InnerText;
            row["F_Last_Modify_Time"] = productNode.Attributes["F_Last_Modify_Time"].InnerText;
            row["F_Remark"] = productNode.Attributes["F_Remark"].InnerText;
            dt.Rows.Add(row);
        }

        /// <summary>
        /// Builds a detail-panel row, with IsType choosing the figures. Type 0, a single item,
        /// shows the merged TotalNumbers, its marked price, TotalNumbers times that price, and cost
        /// over marked price as the discount. Type 1, a summary, uses TotalRemarkNumbers with the
        /// summed MarkedPrice and CostPrice. Type 2, a nested line, shows its own F_Numbers, price
        /// and stored discount and is read-only. All types end with supplier, order number,
        /// modifier nickname, modify time and BomIds.
        /// </summary>
        private GridRow GetNewGridRow(Velnera.Common.DTO.BomDTO dto, int IsType)
        {
            GridRow gridRow = new GridRow();
            string name = dto.F_Name;
            gridRow.Cells.Add(new GridCell(name));
            gridRow.Cells.Add(new GridCell(dto.F_Model));
            gridRow.Cells.Add(new GridCell(dto.F_Unit));

            GridCell cell = new GridCell();
            cell.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            switch (IsType)
            {
                case 0:
                    cell.Value = dto.TotalNumbers;
                    gridRow.Cells.Add(cell);


                    #region 填充物料类型
                    // The data type defaults to 1 when the conversion fails. Type 1 shows 二次元件
                    // when the secondary flag is above 0 and 元件 otherwise; other types take their
                    // name from GetDataTypeName.
                    int dataType = 1;
                    try
                    {
                        dataType = (int)Enum.ToObject(typeof(Velnera.Common.DTO.DataType), dto.T_DataType);
                    }
                    catch { }

                    int isSecondary = 0;
                    try
                    {
                        isSecondary = (int)Enum.ToObject(typeof(Velnera.Common.DTO.IsSecondary), dto.F_IsSecondary);
                    }
                    catch { }
                    switch (dataType)
                    {
                        case 1://元件类型
                            if (isSecondary > 0)
                                gridRow.Cells.Add(new GridCell("二次元件"));
                            else
                                gridRow.Cells.Add(new GridCell("元件"));
                            break;
                        default:
                            string dataTypeName = Velnera.Common.DTO.BomDTO.GetDataTypeName(dto.T_DataType);
                            gridRow.Cells.Add(new GridCell(dataTypeName));
                            break;
                    }
                    #endregion

                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDouble(dto.F_Marked_Price)));
                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDouble(dto.TotalNumbers * dto.F_Marked_Price)));
                    gridRow.Cells.Add(new GridCell(dto.F_Manufacturer));
                    gridRow.Cells.Add(new GridCell(dto.F_Series));
                    // The discount is derived as cost over marked price, so 8 over 10 gives 0.8.
                    // It stays 1 when the marked price is 0, which avoids dividing by zero.
                    double costdoublediccount = 1;
                    if (dto.F_Marked_Price != 0)
                    {
                        costdoublediccount = dto.F_Cost_Price / dto.F_Marked_Price;
                    }
                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDoubleStr(costdoublediccount)));
              
                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDouble(dto.F_Cost_Price)));
                    break;
                case 1://数字
                    // The summary quantity is the remark count, and the amount is that count times
                    // the summed MarkedPrice of the item and its children.
                    cell.Value = dto.TotalRemarkNumbers;
                    gridRow.Cells.Add(cell);


                    #region 填充物料类型
                    dataType = 1;
                    try
                    {
                        dataType = (int)Enum.ToObject(typeof(Velnera.Common.DTO.DataType), dto.T_DataType);
                    }
                    catch { }

                    isSecondary = 0;
                    try
                    {
                        isSecondary = (int)Enum.ToObject(typeof(Velnera.Common.DTO.IsSecondary), dto.F_IsSecondary);
                    }
                    catch { }
                    switch (dataType)
                    {
                        case 1://元件类型
                            if (isSecondary > 0)
                                gridRow.Cells.Add(new GridCell("二次元件"));
                            else
                                gridRow.Cells.Add(new GridCell("元件"));
                            break;
                        default:
                            string dataTypeName = Velnera.Common.DTO.BomDTO.GetDataTypeName(dto.T_DataType);
                            gridRow.Cells.Add(new GridCell(dataTypeName));
                            break;
                    }
                    #endregion
                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDouble(dto.MarkedPrice)));
                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDouble(dto.TotalRemarkNumbers * dto.MarkedPrice)));
                    gridRow.Cells.Add(new GridCell(dto.F_Manufacturer));
                    gridRow.Cells.Add(new GridCell(dto.F_Series));

                    // Same ratio, taken from the summed cost and marked values, and again 1 when
                    // MarkedPrice is 0.
                    double doublediccount = 1;
                    if (dto.MarkedPrice != 0)
                    {
                        doublediccount = dto.CostPrice / dto.MarkedPrice;
                    }
                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDoubleStr(doublediccount)));

                    gridRow.Cells.Add(new GridCell(Velnera.Utils.StringUtils.ConvertDouble(dto.CostPrice)));
                    break;
                case 2://数字
                    // Nested lines show the DTO's own quantity and stored discount, not the merged
                    // totals.
                    cell.Value = dto.F_Numbers;
                    gridRow.Cells.Add(cell);

                    #region 填充物料类型
                    dataType = 1;
                    try
                    {
                        dataType = (int)Enum.ToObject(typeof(Velnera.Common.DTO.DataType), dto.T_DataType);
                    }
                    catch { }

                    isSecondary = 0;
                    try
                    {
                        isSecondary = (int)Enum.ToObject(typeof(Velnera.Common.DTO.IsSecondary), dto.F_IsSecondary);
                    }
                    catch { }
                    switch (dataType)
                    {
                        case 1://元件类型
                            if (isSecondary > 0)
                                gridRow.Cells.Add(new GridCell("二次元件"));
                            else
                                gridRow.Cells.Add(new GridCell("元件"));
                            break;
                        default:
                            string dataTypeName = Velnera.Common.DTO.BomDTO.GetDataTypeName(dto.T_DataType);
                            gridRow.Cells.Add(new GridCell(dataTypeName));
                            break;
                    }

                    cell = new GridCell();
                    cell.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                    cell.Value = Velnera.Utils.StringUtils.ConvertDouble(dto.F_Marked_Price);
                    gridRow.Cells.Add(cell);
                    cell = new GridCell();
                    cell.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                    cell.Value = Velnera.Utils.StringUtils.ConvertDouble(dto.F_Numbers * dto.F_Marked_Price);
                    gridRow.Cells.Add(cell);
                    gridRow.Cells.Add(new GridCell(dto.F_Manufacturer));
                    gridRow.Cells.Add(new GridCell(dto.F_Series));
                    cell = new GridCell();
                    cell.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                    cell.Value = Velnera.Utils.StringUtils.ConvertDoubleStr(dto.F_Discount);
                    gridRow.Cells.Add(cell);

                    cell = new GridCell();
                    cell.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
                    cell.Value = Velnera.Utils.StringUtils.ConvertDouble(dto.F_Cost_Price);
                    gridRow.Cells.Add(cell);
                    #endregion

                    // Only type 2 rows are marked read-only here.
                    gridRow.ReadOnly = true;
                    break;
            }
            gridRow.Cells.Add(new GridCell(dto.T_Supplier));
            gridRow.Cells.Add(new GridCell(dto.F_OrderNO));//订货号
            // Shows the modifier's nickname from the member table, falling back to the stored
            // account text.
            gridRow.Cells.Add(new GridCell(GetNickNameByMemberID(dto.F_Last_Modify_User_Account)));//修订人
            gridRow.Cells.Add(new GridCell(dto.F_Last_Modify_Time));//修订时间
            gridRow.Cells.Add(new GridCell(dto.BomIds));//物料ID

            return gridRow;
        }

        /// <summary>
        /// Parses a number, returning 0 for an empty string or for text that does not parse.
        /// </summary>
        private double DoubleParse(string str)
        {
            double dou = 0;
            if (str != "")
            {
                try
                {
                    dou = double.Parse(str);

                }
                catch
                {
                }
            }
            return dou;
        }

        #endregion
    }
}
