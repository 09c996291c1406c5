/*
 * Shows a paged list of the current member's files from a `DataLayer2`, lets the user download one
 * and open it in Excel, and lets permitted members delete the selected file. Every query goes
 * through `GetFileList`, which starts a `BackgroundWorker`. The worker asks the data layer for one
 * page using the filter built by `GetQueryWinnerFileDTO`. Its completion handler reads the total
 * count and the result set back from the data layer and fills the grid with `WriteSuperGrid`,
 * which then refreshes the pager through `SetBtnEnable`. The fields `_pageIndex`, `_pageSize`,
 * `_dataCount` and `ds` are shared by the query, grid and pager code. A switch and a bottom tab
 * strip mirror one another, decide whether rows are written at all, and are stored in the current
 * user's registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Common;
using Velnera.Common.DataWS;
using Velnera.Common.DTO;
using Velnera.Utils;

using ScmClient.Components;
using Microsoft.Win32;
using ExcelAddIn4Scm.Common;
using ScmClient.Components;
using Velnera.Utils.Components;
using DevComponents.DotNetBar.SuperGrid;
using System.Reflection;
namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 负责处理文件下载相关的功能
    /// </summary>
    public class frmMyFiles : DevComponents.DotNetBar.OfficeForm
    {
        /// <summary>
        /// Rows per page, sent to `GetPageProducts` and used as the divisor in `GetMaxPageCount`.
        /// It starts at 10, the same value as the first page-size item, so the initial selection
        /// changes nothing.
        /// </summary>
        private int _pageSize = 10;
        /// <summary>
        /// One-based page number sent with each query. Refresh, First, a page-size change and a
        /// successful delete set it back to 1; Previous and Next move it by one.
        /// </summary>
        private int _pageIndex = 1;
        /// <summary>
        /// Comma-joined display names of the selected rows. `GetCheckedProjectIDs` fills it, and
        /// `btnDelete_Click` reads it both as the "anything selected" test and as the argument to
        /// `DeleteWinnerFile`.
        /// </summary>
        private string projectNames = "";
      
        /// <summary>
        /// 数据访问对象。
        /// </summary>
        public DataLayer2 m_DataLayer;
        /// <summary>
        /// Total row count the data layer reported for the last query. It drives the pager labels,
        /// the page count and the Next/Last enablement.
        /// </summary>
        private int _dataCount;
        /// <summary>
        /// Created on the first `GetFileList` call and reused for every later query.
        /// </summary>
        private BackgroundWorker bgWorker;
        /// <summary>
        /// Result set from the last successful query. `WriteSuperGrid` reads its first table, so
        /// toggling the switch or tab redraws from it without querying again.
        /// </summary>
        private DataSet ds;

        private IContainer components;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private Bar bar1;
        private ProgressBarItem progressBarItem1;
        private Bar bar2;
        private ButtonItem buttonItem1;
        private ButtonItem btnDownLoad;
        private ButtonItem btnDelete;
        private ButtonItem btnRefresh;
        private TextBoxItem txtQuery;
        private DatePickerControl datePickerControl1;
        private ControlContainerItem controlContainerItem1;
        private SwitchButtonItem switchBtnIsTemplate;
        private ButtonItem buttonItem4;
        private SuperTabStrip superTabStripSwitch;
        private SuperTabItem superTabItem2;
        private SuperTabItem superTabItem1;
        public SuperGridControl superGridControl1;
        private Bar bar3;
        private LabelItem lbPageTotalInfo;
        private ComboBoxItem cbPageSize;
        private LabelItem labelItem1;
        private ButtonItem btnFirst;
        private ButtonItem btnPrevious;
        private LabelItem lbPageIndexInfo;
        private ButtonItem btnNext;
        private ButtonItem btnLast;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmMyFiles));

        /// <summary>
        /// 初始化控件界面，设置可用性
        /// </summary>
        public frmMyFiles( DataLayer2 m_DataLayer)
        {
            // Must run first: every control touched below is created there.
            InitializeComponent();
            switchBtnIsTemplate.Visible = false;
            // The items are ints. `cbPageSize_SelectedIndexChanged` turns the selected item back
            // into a number through `ToString` and `int.Parse`.
            cbPageSize.Items.Add(10);
            cbPageSize.Items.Add(20);
            cbPageSize.Items.Add(30 );
            cbPageSize.Items.Add(50 );
            cbPageSize.Items.Add(100 );
          
            // The handler is detached while the default page size is picked, so setting
            // SelectedIndex here does not start a query before the form has loaded.
            cbPageSize.SelectedIndexChanged -= new EventHandler(cbPageSize_SelectedIndexChanged);
            cbPageSize.SelectedIndex = 0;
            cbPageSize.SelectedIndexChanged += new EventHandler(cbPageSize_SelectedIndexChanged);
            // This is a static setting, so it turns off cross-thread checks for every control in
            // the process, not just this form.
            Control .CheckForIllegalCrossThreadCalls  = false;
            // Stored before the role check at the end of the constructor and before `Load` starts
            // the first query, both of which use it.
            this.m_DataLayer = m_DataLayer;
            // Relabels the picker's caption and widens it so the caption fits.
            this.datePickerControl1.lb_DateTime.Text = "上传时间";
            this.datePickerControl1.lb_DateTime.Width = 58;
           

            // With no saved value, or if the registry read fails, the form opens on tab 1
            // ("我的云端文件") with the switch on.
            bool bIsTemplate = true;
            try
            {
               
                // OpenSubKey returns null when the key has never been written; CreateSubKey in the
                // switch handlers creates it on first save.
                RegistryKey root = Registry.CurrentUser.OpenSubKey(GlobalDefine.c_RegistryKey);
                if (root != null && root.GetValue("bShowTemplate") != null)
                {
                    // The handlers store the choice as the int 1 or 0, so the value is unboxed as
                    // int and compared with 1. A stored value of another type makes the cast
                    // throw; the catch below logs it and the default stays in force.
                    bIsTemplate = (int)root.GetValue("bShowTemplate") == 1;
                    root.Close();
                }
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
            finally
            {
                // Runs in finally so the switch and tab always get a state, even when the registry
                // read throws.
                switchBtnIsTemplate.Value = bIsTemplate  ;
                if (bIsTemplate)
                {
                    // Tab index 1 corresponds to the switch being on, the same mapping the tab
                    // handlers use.
                    this.superTabStripSwitch.SelectedTabIndex=1;
                }
                else
                {
                    this.superTabStripSwitch.SelectedTabIndex = 0;
                }

              

            }
            switchBtnIsTemplate.Tooltip = "请点击进行我的文件和模板库间的切换。";
            // Hooked only after the initial tab is chosen, so that choice does not fire this
            // handler. SelectedTabChanged is wired in InitializeComponent and can still fire.
            this.superTabStripSwitch.TabIndexChanged += new EventHandler(superTabStripSwitch_TabIndexChanged);
            // Members with F_Role 1 never see the delete button.
            if (m_DataLayer.CurrentMemberDTO.F_Role == 1)
            {

                this.btnDelete.Visible = false;
            }
            else
            {
                this.btnDelete.Visible = true;
            }
        }
        /// <summary>
        /// 开始执行查询方法
        /// </summary>
        public void GetFileList()
        {

            // The worker is created once and reused, so its handlers are attached only once.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            }

            // A request that arrives while a query is running is dropped, not queued. The grid
            // then shows the older query's result until the next request.
            if (!bgWorker.IsBusy)
            {

                // Old rows are removed at once, so the grid shows only the loading header while
                // the worker runs.
                superGridControl1.PrimaryGrid.Rows.Clear();
                superGridControl1.PrimaryGrid.Header.Text = "<b> 载入中...</b>";
                superGridControl1.PrimaryGrid.Header.Visible = true;
                // Starts `bgWorker_DoWork` on a thread-pool thread; completion comes back through
                // `bgWorker_RunWorkerCompleted`.
                bgWorker.RunWorkerAsync();
            }

        }
        /// <summary>
        /// 获取查询条件
        /// </summary>
        /// <returns></returns>
        public QueryWinnerFileDTO GetQueryWinnerFileDTO()
        {
            // A fresh filter is built for each query. It is called from `bgWorker_DoWork`, so the
            // text box and picker are read from the worker thread.
            QueryWinnerFileDTO filter = new QueryWinnerFileDTO();
            // 文件名
            filter.FileName = txtQuery.Text.Trim();
            // Year 1 marks an unset date. The designer sets both picker values to DateTime ticks
            // 0, which is year 1, so such a bound is left out of the filter.
            if (datePickerControl1.DtStartValue.Year != 1)
            {
                // Only a set bound is copied, so an empty picker means no lower limit on upload
                // time.
                filter.CreateTimeFrom = datePickerControl1.DtStartValue;
            }
            if (datePickerControl1.DtEndValue.Year != 1)
            {
                filter.CreateTimeTo = datePickerControl1.DtEndValue;
            }

            // The file name is trimmed, so a box holding only spaces sends an empty name.
            return filter;
        }



        /// <summary>
        /// 按上传时间查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datePickerControl1_DateTimeChanged(object sender, EventArgs e)
        {
            // Re-queries with the current page index; unlike Refresh, it does not return to page
            // 1.
            GetFileList();
        }

        
        /// <summary>
        /// Passes the filter, the page size and the page index. A success result becomes `true` in
        /// `e.Result`, and anything else becomes `false`.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
          
            // Runs on the worker thread. The results are left in the data layer and read back in
            // RunWorkerCompleted.
            if (m_DataLayer.GetPageProducts(GetQueryWinnerFileDTO(),_pageSize,_pageIndex,"",true) == DataLayerResult.Success)
            {
                e.Result = true;
            }
            else
            {
                e.Result = false;
            }



        }

        /// <summary>
        /// Raised on the thread that started the worker, here the UI thread, so the grid and pager
        /// can be updated directly.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender,RunWorkerCompletedEventArgs e)
        {
            // Hides the "载入中..." header that `GetFileList` showed.
            superGridControl1.PrimaryGrid.Header.Visible = false;
            // The count is read even when the query failed, so the pager reflects whatever the
            // data layer last held.
            _dataCount = m_DataLayer.IntFactoryProductCount;
            // e.Result is always a bool set in DoWork. If DoWork throws, reading Result here
            // raises the stored exception.
            if ((bool)e.Result)
            {
                // `ds` is replaced only on success. On failure the grid stays empty from the clear
                // in `GetFileList`, and the pager is not refreshed.
                ds = m_DataLayer.dsWinnerFileList;
                WriteSuperGrid();
            }
            else
            {
                // Checks the connection to choose between a general error and a not-connected
                // message.
                if(API.IsConnected())
                {
                    MyMessageBox.ShowToastNotificationAddIcon(this, CommonDefine.DefaultError);
                }
                else
                {
                    MyMessageBox.ShowToastNotificationAddIcon(this, CommonDefine.IsNotConnected);
                }
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        private void DownLoadCommand()
        {
            // Any exception from the selection, dialog, download or Excel open ends here and is
            // only logged.
            try
            {
                string savefileName = "";
                string fileName = "";
                // MultiSelect is off, so at most one row is selected. Rows with an empty
                // F_Project_ID are skipped.
                foreach (GridRow row in superGridControl1.PrimaryGrid.Rows)
                {
                    // A selected row whose hidden project ID cell is empty is treated as not
                    // selected.
                    if (row.IsSelected && row["F_Project_ID"].Value.ToString()!="") 
                    {
                       // The suggested name is "QuotationNumber-Name-Bidder.xlsx", for example
                       // "Q01-Tower-Acme.xlsx". The same composed name is the key sent to
                       // DownloadWinnerFile.
                       savefileName = row["F_QuotationNumber"].Value.ToString() + "-" + row["F_Name"].Value.ToString()+"-"+row["F_Factory_Bidder"].Value.ToString();
                       savefileName += ".xlsx";
                        break;

                    }



                }
                
                // An empty name means no usable row was selected; the toast below asks the user to
                // pick one.
                if (savefileName != "")
                {
                    saveFileDialog1.FileName = savefileName;
                    saveFileDialog1.Filter =  "Excel文档(*.xls)|*.xls|Excel文档(*.xlsx)|*.xlsx|所有文件(*.*)|*.*";
                    // Nothing is downloaded if the user cancels the dialog.
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        PrivUtilTools.SetApplicationCursorWait(false);

                        // 覆盖已经存在的文件
                        if (File.Exists(saveFileDialog1.FileName))
                        {
                            try
                            {
                                // The later `FileStream` opens with `OpenOrCreate`, which does not
                                // truncate, so deleting first keeps a longer old file from leaving
                                // trailing bytes after the new content.
                                File.Delete(saveFileDialog1.FileName);
                            }
                            catch
                            {
                                // A file that cannot be deleted is usually open elsewhere. The
                                // user is told, and the whole download stops before any request is
                                // sent.
                                PrivUtilTools.MessageBoxShowError(savefileName + "使用中，无法覆盖!");
                                return;
                            }
                        }

                        if (!string.IsNullOrEmpty(fileName))
                            savefileName = fileName.Replace("\\","\\") + savefileName;

                   
                        // The flag passed is the inverse of the switch value.
                        if (m_DataLayer.DownloadWinnerFile(savefileName,!switchBtnIsTemplate.Value) == DataLayerResult.Success)
                        {
                            // The data layer places the downloaded bytes here when
                            // `DownloadWinnerFile` succeeds.
                            byte[] buffer = m_DataLayer.winnerFileBuffer;

                            FileStream fs = null;
                            try
                            {
                                // Writes the whole buffer to the path the user chose.
                                fs = new FileStream(saveFileDialog1.FileName, FileMode.OpenOrCreate);
                                fs.Write(buffer, 0, buffer.Length);                          
                            }
                            catch (Exception ex)
                            {
                                // A write failure is sent to the data layer's bug collector and
                                // logged. The finally block still runs and opens the path in
                                // Excel.
                                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
                                log.Error(null, ex);
                            }
                            finally
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                }

                                // The Esc key and DoEvents come before Workbooks.Open, so Excel
                                // and the message loop are ready to take the open call.
                                ConfigCache._ExcelHelper.SendEscKey();
                                Application.DoEvents();
                                // Records the saved path as the last opened file before Excel
                                // opens it.
                                PrivUtilTools.SetLastOpenFile(saveFileDialog1.FileName);
                                // `Missing.Value` fills each optional parameter of
                                // `Workbooks.Open`, so Excel's defaults apply to everything except
                                // the path.
                                Excel.Workbook book = Globals.ThisAddIn.Application.Workbooks.Open(saveFileDialog1.FileName,
                                        Missing.Value, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                                // The form is closed before the workbook is activated, so the new
                                // book ends up in front.
                                this.Close();
                                PrivUtilTools.SetApplicationCursorWait(false);
                                // Brings the opened workbook to the front after the form has gone.
                                book.Activate();
                            }
                        }
                        else
                        {
                            // Shown when `DownloadWinnerFile` reports anything other than success.
                            PrivUtilTools.MessageBoxShowInformation("该文件不存在，无法下载!");
                        }
                    }
                  }
                else
                {
                    // Reached when no selected row has a project ID.
                    MyMessageBox.ShowToastNotificationAddIcon(this, "请选择一个文件");
                }
            }
            catch(Exception err)
            {
                // Errors are logged with no message to the user.
                log.Error(err);
            }
          
        }

        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            DownLoadCommand();
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpload_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Collects the IDs of the selected rows that have a project ID, each wrapped in single
        /// quotes, for `DeleteProjects`.
        /// </summary>
        private string[] GetCheckedProjectIDs()
        {
            List<string> projectIDs = new List<string>();
            // Refilled on every call as a side effect. btnDelete_Click uses it to decide whether
            // anything is selected and which files to delete.
            projectNames = "";

            foreach (GridRow row in superGridControl1.PrimaryGrid.Rows)
            {
                if (row.IsSelected && row["F_Project_ID"].Value.ToString() != "") 
                {
                    // Each ID is wrapped in single quotes, for example 'abc'.
                    projectIDs.Add("'"+row["F_Project_ID"].Value.ToString()+"'");

                    // Each name uses the same "QuotationNumber-Name-Bidder" form as the download
                    // file name, without the ".xlsx" extension.
                    projectNames += row["F_QuotationNumber"].Value.ToString() + "-" + row["F_Name"].Value.ToString() + "-" + row["F_Factory_Bidder"].Value.ToString() + ",";

                }
                
            }
            // Names are joined by commas. The trailing comma is trimmed, for example
            // "Q01-A-B,Q02-C-D".
            projectNames = projectNames.TrimEnd(',');
            // An empty array is returned when no row qualifies; `projectNames` is then empty too.
            return projectIDs.ToArray();
        }
        /// <summary>
        /// 删除相关文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {

           string [] projectIDs = GetCheckedProjectIDs();
           // `projectNames` and the ID array are filled together, so testing the string is the
           // same as testing for at least one ID.
           if (projectNames != "")
           {
               // Nothing is deleted unless the user answers Yes.
               if (Velnera.Utils.MyMessageBox.MessageBoxShowQuestion("删除后不可恢复，您确定删除该文件吗?") == DialogResult.Yes)
               {

                   // 删除工程
                   if (this.m_DataLayer.DeleteProjects(projectIDs)
                       == DataLayerResult.Success)
                   {
                       // 删除工程成功

                       // 删除工程文件
                       if (this.m_DataLayer.DeleteWinnerFile(projectNames)
                           == DataLayerResult.Success)
                       {
                           // 删除文件成功
                           _pageIndex = 1;
                           // Back to page 1, since the current page may now be past the end.
                           this.GetFileList();
                           // The query started above is still running, so this pass uses the old
                           // count. `WriteSuperGrid` calls `SetBtnEnable` again once the new
                           // results arrive.
                           SetBtnEnable();
                       }
                       else
                       {
                           // Reached when the project records were deleted but the file deletion
                           // did not succeed. When `DeleteProjects` itself does not succeed, no
                           // file deletion is tried and no message is shown.
                           MyMessageBox.ShowToastNotificationAddIcon(this, "删除文件失败");
                       }
                   }
               
               }
           }
         
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh returns to page 1 and keeps the current name and date filters.
            _pageIndex = 1;
            GetFileList();
        }

        private void txtQuery_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a search, and it keeps the current page index.
            if (e.KeyCode == Keys.Return)
            {
                GetFileList();
            }
        }
        private void superGridControl1_RowDoubleClick(object sender, GridRowDoubleClickEventArgs e)
        {
            // Double-clicking a row works like the download button, using the selected row.
            DownLoadCommand();
        }

        private void frmMyFiles_Load(object sender, EventArgs e)
        {

            // Set before DateTimeChanged is attached, so the initial quick-select does not start a
            // second query next to the one below.
            this.datePickerControl1.SetQuickSelectIndex(0);
            // The first query runs when the form loads, not in the constructor.
            GetFileList();

            this.datePickerControl1.DateTimeChanged += new EventHandler(datePickerControl1_DateTimeChanged);
        }
        /// <summary>
        /// 往Grid写入数据并绑定文件类型
        /// </summary>
        private void WriteSuperGrid()
        {
            // The form is disabled while the grid is refilled so clicks cannot hit half-built
            // rows.
            this.Enabled = false;
             // Rows are cleared before the switch check, so with the switch off the grid ends up
             // empty even when `ds` holds rows.
             superGridControl1.PrimaryGrid.Rows.Clear();
            
            try
            {
                // `ds` is null until the first successful query; switch changes before then just
                // leave the grid empty.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Rows are added only when the switch is on. When it is off, the grid is left
                    // empty.
                    if (switchBtnIsTemplate.Value)
                    {
                         // Each data row becomes one grid row, in the order the data layer
                         // returned them.
                         foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            GridRow gr = new GridRow();
                            // Cells are added in the designer's column order: number, name,
                            // quotation number, price, bidder, size, upload time, project ID.
                            // Cells are looked up by column name elsewhere, so this order has to
                            // match.
                            gr.Cells.Add(new GridCell(row["RowNumber"].ToString()));
                            string f_Name = row["F_Name"].ToString();

                            gr.Cells.Add(new GridCell(f_Name));
                            gr.Cells.Add(new GridCell(row["F_QuotationNumber"].ToString()));
                            gr.Cells.Add(new GridCell(row["F_Price"].ToString()));
                            gr.Cells.Add(new GridCell(row["F_Factory_Bidder"].ToString()));
                            string sFileLength = "";
                            // The size cell stays empty; the column is hidden in the designer.
                            gr.Cells.Add(new GridCell(sFileLength));
                            gr.Cells.Add(new GridCell(row["F_QuotationTime"].ToString()));
                            // The hidden project ID column is what download and delete check to
                            // decide whether a selected row counts.
                            gr.Cells.Add(new GridCell(row["F_Project_ID"].ToString()));
                           

                            superGridControl1.PrimaryGrid.Rows.Add(gr);
                        }
                    }

                   
                }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
          
            // The pager is refreshed from `_pageIndex` and `_dataCount` after every fill,
            // including a fill that leaves the grid empty.
            SetBtnEnable();
            // Re-enabled after the try/catch, so an exception while building rows does not leave
            // the form disabled.
            this.Enabled = true;

        

        }

        private void switchBtnIsTemplate_ValueChanged(object sender, EventArgs e)
        {
            // Redraws from the cached `ds` only; no new query is started.
            WriteSuperGrid();
            try
            {
                // CreateSubKey opens the key, or creates it if missing, so the choice persists
                // between sessions.
                RegistryKey root = Registry.CurrentUser.CreateSubKey(GlobalDefine.c_RegistryKey);
                // Stored as the int 1 or 0, the form the constructor reads back on the next open.
                root.SetValue("bShowTemplate", switchBtnIsTemplate.Value ? 1 : 0);
                root.Close();
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
        }

        /// <summary>
        /// Keeps the switch in step with the tab, redraws the grid and saves the choice, in that
        /// order.
        /// </summary>
        private void superTabStripSwitch_TabIndexChanged(object sender, EventArgs e)
        {
            // Tab 0 is "模版库" and tab 1 is "我的云端文件". The switch on means tab 1.
            if (superTabStripSwitch.SelectedTabIndex == 0)
            {
                // Tab 0 turns the switch off, and `WriteSuperGrid` then leaves the grid empty.
                switchBtnIsTemplate.Value = false;
                
            }
            else
            {
                switchBtnIsTemplate.Value = true;
              
            }

            // Redraws from the cached `ds` without querying.
            WriteSuperGrid();

            try
            {
                // `CreateSubKey` opens the key or creates it, so the first save also works.
                RegistryKey root = Registry.CurrentUser.CreateSubKey(GlobalDefine.c_RegistryKey);
                root.SetValue("bShowTemplate", switchBtnIsTemplate.Value ? 1 : 0);
                root.Close();
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
        }
        private void superTabStripSwitch_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {
            // Same mapping as the TabIndexChanged handler: tab 0 turns the switch off. Setting the
            // switch also raises ValueChanged, which refills the grid and saves the choice again.
            if (superTabStripSwitch.SelectedTabIndex == 0)
            {
                switchBtnIsTemplate.Value = false;

            }
            else
            {
                switchBtnIsTemplate.Value = true;

            }

            // The grid is refilled again here, after any refill that setting the switch may have
            // caused.
            WriteSuperGrid();

            try
            {
                RegistryKey root = Registry.CurrentUser.CreateSubKey(GlobalDefine.c_RegistryKey);
                root.SetValue("bShowTemplate", switchBtnIsTemplate.Value ? 1 : 0);
                root.Close();
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
        }

        private void superGridControl1_ColumnHeaderClick(object sender, GridColumnHeaderClickEventArgs e)
        {
          
           
        }
        /// <summary>
        /// Sorts the rows in memory and re-adds them, renumbering the first cell from 1. Rows with
        /// no cells are dropped.
        /// </summary>
        private void SuperGridRowsSort(SuperGridControl superGridControl,string columnName,string sortType)
        {
            // Copies the rows out first, because the grid's row collection is cleared before they
            // are added back.
            List<GridRow> rowList = new List<GridRow>();
            GridRow newRow = new GridRow();
            if (superGridControl.PrimaryGrid.Rows.Count > 0)
            {
                for (int i = 0; i < superGridControl.PrimaryGrid.Rows.Count; i++)
                {
                    GridElement gridElement = superGridControl.PrimaryGrid.Rows[i];
                    // Each element is cast to `GridRow`; the grid here holds only `GridRow`
                    // instances.
                    rowList.Add((GridRow)gridElement);
                }
            }

            //按照某列进行排序
            if (columnName == "Column4")
            {
                // "Column4" is compared as numbers after removing "KB", so "100KB" sorts after
                // "20KB". Any other column is compared as text.
                rowList.Sort((x, y) =>
                {
                    // This default is returned only when either row has no cells.
                    int result = 1;
                    if (x.Cells.Count > 0 && y.Cells.Count > 0)
                    {
                        // Any sort type other than "asc" sorts descending, by swapping the two
                        // operands.
                        if (sortType != "asc")
                        {
                            double c1 = Convert.ToDouble(y.Cells[columnName].Value.ToString().Replace("KB", ""));
                            double c2 = Convert.ToDouble(x.Cells[columnName].Value.ToString().Replace("KB", ""));
                            return c1.CompareTo(c2);
                        }
                        else
                        {
                            double c1 = Convert.ToDouble(x.Cells[columnName].Value.ToString().Replace("KB", ""));
                            double c2 = Convert.ToDouble(y.Cells[columnName].Value.ToString().Replace("KB", ""));
                            return c1.CompareTo(c2);
                        }
                    }
                    return result;
                });

            }
            else
            {
                rowList.Sort((x, y) =>
                {
                    if (x.Cells.Count > 0 && y.Cells.Count > 0)
                    {
                        // 升序
                        if (sortType.Equals("asc"))
                        {
                            // Text comparison follows the current culture, so "100" sorts before
                            // "20" in this branch.
                            return x.Cells[columnName].Value.ToString().Replace("KB", "").CompareTo(y.Cells[columnName].Value.ToString().Replace("KB", ""));
                        }
                        // 降序
                        else
                        {
                            return y.Cells[columnName].Value.ToString().Replace("KB", "").CompareTo(x.Cells[columnName].Value.ToString().Replace("KB", ""));
                        }
                    }

                    // Returns 1 when either row has no cells; those rows are dropped when the grid
                    // is rebuilt.
                    return 1;
                });
            }

            // The rows are re-added in sorted order. A row with no cells is not added back.
            superGridControl.PrimaryGrid.Rows.Clear();
            int index = 1;
            for (int i = 0; i < rowList.Count; i++)
            {
                GridRow gridRow = rowList[i];
                if (gridRow.Cells.Count > 0)
                {
                    // Row numbers are rewritten in sorted order. For example, three kept rows get
                    // 1, 2 and 3 in the first cell.
                    gridRow.Cells[0].Value = index++;
                    superGridControl.PrimaryGrid.Rows.Add(gridRow);
                }
               
            }
        }
        private void superGridControl1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void listViewEx1_DoubleClick(object sender, EventArgs e)
        {
            // Another path into the same download logic as the button and a row double-click.
            DownLoadCommand();
        }

        #region 转页功能相关
        
        private void btnFirst_Click(object sender, EventArgs e)
        {
            // Jumps to page 1 and re-queries with the current filter.
            _pageIndex = 1;
            GetFileList();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // There is no lower bound here. The pager relies on SetBtnEnable disabling this button
            // on page 1.
            _pageIndex = _pageIndex-1;
            GetFileList();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // There is no upper bound here. `SetBtnEnable` disables Next once the index reaches
            // the page count.
            _pageIndex = _pageIndex+1;
            GetFileList();
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            // Jumps to the last page as computed from the count of the previous query.
            _pageIndex = GetMaxPageCount();
            // With a count of 0 this sets the index to 0; `SetBtnEnable` then disables First and
            // Previous.
            GetFileList();
        }

        private void cbPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are ints, so `ToString` gives text such as "20", and `int.Parse` reads it
            // back.
            string selValue = cbPageSize.SelectedItem.ToString();
            if (string.IsNullOrEmpty(selValue))
            {
                return;
            }

            // Only the fixed sizes added in the constructor are offered, so _pageSize is never
            // zero in GetMaxPageCount.
            _pageSize = int.Parse(selValue);
            // A new page size can make the old page number invalid, so the list goes back to page
            // 1.
            _pageIndex = 1;
            GetFileList();
        }

        /// <summary>
        /// Number of pages for `_dataCount` rows at `_pageSize` per page.
        /// </summary>
        private int GetMaxPageCount()
        {
            // Ceiling division. For example, 25 rows at 10 per page give 3 pages, 30 give 3, and 0
            // give 0.
            if (_dataCount % _pageSize == 0)
            {
                // Exact division, for example 30 rows at 10 per page gives 3.
                return _dataCount / _pageSize;
            }
            else
            {
                // A partial last page counts as one more, for example 25 / 10 = 2, plus 1 gives 3.
                return _dataCount / _pageSize + 1;
            }
        }

        private void SetBtnEnable()
        {
            // Computed from the count of the last completed query.
            int pageCount= GetMaxPageCount();
            // For example, page 2 of 3 shows "第2页/共3页".
            lbPageIndexInfo.Text = string.Format("第{0}页/共{1}页", _pageIndex,pageCount);
            // Shows the total row count before the page-size box, for example "共25条数据，每页".
            lbPageTotalInfo.Text = string.Format("共{0}条数据，每页", _dataCount);
            // With no data the page count is 0 while the page index is 1, so Next and Last are
            // disabled.
            if (_pageIndex >= pageCount)
            {
                // Next and Last are disabled on the last page or beyond it.
                btnNext.Enabled = false;
                btnLast.Enabled = false;
            }
            else
            {
                btnNext.Enabled = true;
                btnLast.Enabled = true;
            }

            // First and Previous are disabled on page 1, and at 0 after Last with no data.
            if (_pageIndex <= 1)
            {
                btnPrevious.Enabled = false;
                btnFirst.Enabled = false;
            }
            else
            {
                btnPrevious.Enabled = true;
                btnFirst.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container when called from `Dispose()` with `disposing` true, then
        /// lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the events for the switch, tab
        /// `SelectedTabChanged`, grid double-click, buttons, text box and form `Load`. The picker,
        /// page-size box and tab `TabIndexChanged` handlers are wired in code instead. Column
        /// `Name` values matter: rows are looked up by "F_Name", "F_QuotationNumber",
        /// "F_Factory_Bidder" and "F_Project_ID", and both picker dates start at `DateTime` ticks
        /// 0, which the filter treats as unset.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMyFiles));
            GridColumn colRowNumber = new GridColumn();
            GridColumn colName = new GridColumn();
            GridColumn colQuotationNumber = new GridColumn();
            GridColumn colPrice = new GridColumn();
            GridColumn colBidder = new GridColumn();
            GridColumn colFileSize = new GridColumn();
            GridColumn colUploadTime = new GridColumn();
            GridColumn colProjectID = new GridColumn();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.bar1 = new Bar();
            this.progressBarItem1 = new ProgressBarItem();
            this.bar2 = new Bar();
            this.datePickerControl1 = new DatePickerControl();
            this.buttonItem1 = new ButtonItem();
            this.btnDownLoad = new ButtonItem();
            this.btnDelete = new ButtonItem();
            this.buttonItem4 = new ButtonItem();
            this.txtQuery = new TextBoxItem();
            this.controlContainerItem1 = new ControlContainerItem();
            this.switchBtnIsTemplate = new SwitchButtonItem();
            this.superTabStripSwitch = new SuperTabStrip();
            this.superTabItem1 = new SuperTabItem();
            this.superTabItem2 = new SuperTabItem();
            this.superGridControl1 = new SuperGridControl();
            this.bar3 = new Bar();
            this.lbPageTotalInfo = new LabelItem();
            this.cbPageSize = new ComboBoxItem();
            this.labelItem1 = new LabelItem();
            this.btnFirst = new ButtonItem();
            this.btnPrevious = new ButtonItem();
            this.lbPageIndexInfo = new LabelItem();
            this.btnNext = new ButtonItem();
            this.btnLast = new ButtonItem();
            ((ISupportInitialize)(this.bar1)).BeginInit();
            ((ISupportInitialize)(this.bar2)).BeginInit();
            this.bar2.SuspendLayout();
            ((ISupportInitialize)(this.superTabStripSwitch)).BeginInit();
            ((ISupportInitialize)(this.bar3)).BeginInit();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = AccessibleRole.StatusBar;
            this.bar1.AntiAlias = true;
            this.bar1.BarType = eBarType.StatusBar;
            this.bar1.Dock = DockStyle.Bottom;
            this.bar1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bar1.GrabHandleStyle = eGrabHandleStyle.ResizeHandle;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.progressBarItem1});
            this.bar1.ItemSpacing = 2;
            this.bar1.Location = new Point(0, 489);
            this.bar1.Name = "bar1";
            this.bar1.PaddingBottom = 0;
            this.bar1.PaddingTop = 0;
            this.bar1.Size = new Size(925, 18);
            this.bar1.Stretch = true;
            this.bar1.Style = eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 10;
            this.bar1.TabStop = false;
            this.bar1.Text = "barStatus";
            this.bar1.Visible = false;
            // 
            // progressBarItem1
            // 
            this.progressBarItem1.BackStyle.CornerType = eCornerType.Square;
            this.progressBarItem1.ChunkGradientAngle = 0F;
            this.progressBarItem1.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.progressBarItem1.Name = "progressBarItem1";
            this.progressBarItem1.RecentlyUsed = false;
            // 
            // bar2
            // 
            this.bar2.AntiAlias = true;
            this.bar2.Controls.Add(this.datePickerControl1);
            this.bar2.Dock = DockStyle.Top;
            this.bar2.Font = new Font("宋体", 9F);
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1,
            this.btnDownLoad,
            this.btnDelete,
            this.buttonItem4,
            this.txtQuery,
            this.controlContainerItem1,
            this.switchBtnIsTemplate});
            this.bar2.Location = new Point(0, 0);
            this.bar2.Name = "bar2";
            this.bar2.Size = new Size(925, 28);
            this.bar2.Stretch = true;
            this.bar2.Style = eDotNetBarStyle.StyleManagerControlled;
            this.bar2.TabIndex = 12;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // 
            // datePickerControl1
            // 
            this.datePickerControl1.DtEndValue = new DateTime(((long)(0)));
            this.datePickerControl1.DtStartValue = new DateTime(((long)(0)));
            this.datePickerControl1.Location = new Point(400, 2);
            this.datePickerControl1.Name = "datePickerControl1";
            this.datePickerControl1.Size = new Size(452, 23);
            this.datePickerControl1.TabIndex = 14;
            // 
            // buttonItem1
            // 
            this.buttonItem1.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonItem1.Image = ((Image)(resources.GetObject("buttonItem1.Image")));
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "上传";
            this.buttonItem1.Visible = false;
            this.buttonItem1.Click += new EventHandler(this.btnUpload_Click);
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnDownLoad.Image = ((Image)(resources.GetObject("btnDownLoad.Image")));
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Text = "下载并打开";
            this.btnDownLoad.Click += new EventHandler(this.btnDownLoad_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnDelete.Image = ((Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // buttonItem4
            // 
            this.buttonItem4.BeginGroup = true;
            this.buttonItem4.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonItem4.Image = ((Image)(resources.GetObject("buttonItem4.Image")));
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "刷新";
            this.buttonItem4.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // txtQuery
            // 
            this.txtQuery.ItemAlignment = eItemAlignment.Far;
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.TextBoxWidth = 120;
            this.txtQuery.WatermarkColor = SystemColors.GrayText;
            this.txtQuery.WatermarkText = "请输入文件名";
            this.txtQuery.KeyDown += new KeyEventHandler(this.txtQuery_KeyDown);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.Control = this.datePickerControl1;
            this.controlContainerItem1.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // switchBtnIsTemplate
            // 
            this.switchBtnIsTemplate.ButtonWidth = 70;
            this.switchBtnIsTemplate.Name = "switchBtnIsTemplate";
            this.switchBtnIsTemplate.OffText = "模板库";
            this.switchBtnIsTemplate.OnText = "我的文件";
            this.switchBtnIsTemplate.SwitchWidth = 15;
            this.switchBtnIsTemplate.ValueChanged += new EventHandler(this.switchBtnIsTemplate_ValueChanged);
            // 
            // superTabStripSwitch
            // 
            this.superTabStripSwitch.AutoSelectAttachedControl = false;
            this.superTabStripSwitch.BackgroundStyle.CornerType = eCornerType.Square;
            this.superTabStripSwitch.ContainerControlProcessDialogKey = true;
            this.superTabStripSwitch.ControlBox.CloseBox.Name = "";
            this.superTabStripSwitch.ControlBox.MenuBox.Name = "";
            this.superTabStripSwitch.ControlBox.Name = "";
            this.superTabStripSwitch.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabStripSwitch.ControlBox.MenuBox,
            this.superTabStripSwitch.ControlBox.CloseBox});
            this.superTabStripSwitch.ControlBox.Visible = false;
            this.superTabStripSwitch.Dock = DockStyle.Bottom;
            this.superTabStripSwitch.Location = new Point(0, 461);
            this.superTabStripSwitch.Name = "superTabStripSwitch";
            this.superTabStripSwitch.ReorderTabsEnabled = true;
            this.superTabStripSwitch.SelectedTabFont = new Font("宋体", 9F, FontStyle.Bold);
            this.superTabStripSwitch.SelectedTabIndex = 0;
            this.superTabStripSwitch.Size = new Size(925, 28);
            this.superTabStripSwitch.TabAlignment = eTabStripAlignment.Bottom;
            this.superTabStripSwitch.TabCloseButtonHot = null;
            this.superTabStripSwitch.TabFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.superTabStripSwitch.TabIndex = 14;
            this.superTabStripSwitch.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem1,
            this.superTabItem2});
            this.superTabStripSwitch.Text = "ddj";
            this.superTabStripSwitch.SelectedTabChanged += new EventHandler<SuperTabStripSelectedTabChangedEventArgs>(this.superTabStripSwitch_SelectedTabChanged);
            // 
            // superTabItem1
            // 
            this.superTabItem1.GlobalItem = false;
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Text = "模版库";
            // 
            // superTabItem2
            // 
            this.superTabItem2.GlobalItem = false;
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "我的云端文件";
            // 
            // superGridControl1
            // 
            this.superGridControl1.BackColor = Color.White;
            this.superGridControl1.Dock = DockStyle.Fill;
            this.superGridControl1.FilterExprColors.SysFunction = Color.DarkRed;
            this.superGridControl1.ForeColor = Color.Black;
            this.superGridControl1.Location = new Point(0, 28);
            this.superGridControl1.Name = "superGridControl1";
            this.superGridControl1.PrimaryGrid.ColumnDragBehavior = ColumnDragBehavior.None;
            this.superGridControl1.PrimaryGrid.ColumnHeader.SortImageAlignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleRight;
            colRowNumber.HeaderText = "序号";
            colRowNumber.Name = "";
            colRowNumber.Width = 40;
            colName.HeaderText = "文件名称";
            colName.Name = "F_Name";
            colName.Width = 280;
            colQuotationNumber.HeaderText = "报价单号";
            colQuotationNumber.Name = "F_QuotationNumber";
            colPrice.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            colPrice.HeaderText = "工程总价";
            colPrice.Name = "";
            colPrice.Width = 160;
            colBidder.AutoSizeMode = ColumnAutoSizeMode.Fill;
            colBidder.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            colBidder.HeaderText = "报价人";
            colBidder.Name = "F_Factory_Bidder";
            colBidder.Width = 160;
            colFileSize.HeaderText = "文件大小";
            colFileSize.Name = "";
            colFileSize.Visible = false;
            colUploadTime.HeaderText = "上传时间";
            colUploadTime.Name = "";
            colUploadTime.Width = 150;
            colProjectID.HeaderText = "ID";
            colProjectID.Name = "F_Project_ID";
            colProjectID.Visible = false;
            this.superGridControl1.PrimaryGrid.Columns.Add(colRowNumber);
            this.superGridControl1.PrimaryGrid.Columns.Add(colName);
            this.superGridControl1.PrimaryGrid.Columns.Add(colQuotationNumber);
            this.superGridControl1.PrimaryGrid.Columns.Add(colPrice);
            this.superGridControl1.PrimaryGrid.Columns.Add(colBidder);
            this.superGridControl1.PrimaryGrid.Columns.Add(colFileSize);
            this.superGridControl1.PrimaryGrid.Columns.Add(colUploadTime);
            this.superGridControl1.PrimaryGrid.Columns.Add(colProjectID);
            this.superGridControl1.PrimaryGrid.FocusCuesEnabled = false;
            this.superGridControl1.PrimaryGrid.Header.Text = "<b> 载入中...</b>";
            this.superGridControl1.PrimaryGrid.Header.Visible = false;
            this.superGridControl1.PrimaryGrid.InitialSelection = RelativeSelection.Row;
            this.superGridControl1.PrimaryGrid.MultiSelect = false;
            this.superGridControl1.PrimaryGrid.ReadOnly = true;
            this.superGridControl1.PrimaryGrid.RowWhitespaceClickBehavior = RowWhitespaceClickBehavior.None;
            this.superGridControl1.PrimaryGrid.SelectionGranularity = SelectionGranularity.Row;
            this.superGridControl1.PrimaryGrid.ShowRowHeaders = false;
            this.superGridControl1.PrimaryGrid.Title.RowHeaderVisibility = RowHeaderVisibility.Never;
            this.superGridControl1.PrimaryGrid.WhitespaceClickBehavior = WhitespaceClickBehavior.None;
            this.superGridControl1.Size = new Size(925, 408);
            this.superGridControl1.TabIndex = 15;
            this.superGridControl1.Text = "superGridControl1";
            this.superGridControl1.RowDoubleClick += new EventHandler<GridRowDoubleClickEventArgs>(this.superGridControl1_RowDoubleClick);
            // 
            // bar3
            // 
            this.bar3.AntiAlias = true;
            this.bar3.Dock = DockStyle.Bottom;
            this.bar3.Font = new Font("宋体", 9F);
            this.bar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lbPageTotalInfo,
            this.cbPageSize,
            this.labelItem1,
            this.btnFirst,
            this.btnPrevious,
            this.lbPageIndexInfo,
            this.btnNext,
            this.btnLast});
            this.bar3.Location = new Point(0, 436);
            this.bar3.Name = "bar3";
            this.bar3.SingleLineColor = Color.Transparent;
            this.bar3.Size = new Size(925, 25);
            this.bar3.Stretch = true;
            this.bar3.TabIndex = 16;
            this.bar3.TabStop = false;
            this.bar3.Text = "bar3";
            // 
            // lbPageTotalInfo
            // 
            this.lbPageTotalInfo.ItemAlignment = eItemAlignment.Far;
            this.lbPageTotalInfo.Name = "lbPageTotalInfo";
            this.lbPageTotalInfo.Text = "共{0}条数据，每页";
            // 
            // cbPageSize
            // 
            this.cbPageSize.ComboWidth = 50;
            this.cbPageSize.DropDownHeight = 106;
            this.cbPageSize.ItemAlignment = eItemAlignment.Far;
            this.cbPageSize.Name = "cbPageSize";
            this.cbPageSize.Text = "10";
            // 
            // labelItem1
            // 
            this.labelItem1.ItemAlignment = eItemAlignment.Far;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "条";
            // 
            // btnFirst
            // 
            this.btnFirst.Image = ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMoveFirstItem_16;
            this.btnFirst.ItemAlignment = eItemAlignment.Far;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Text = "buttonItem1";
            this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Image = ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMovePreviousItem_16;
            this.btnPrevious.ItemAlignment = eItemAlignment.Far;
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Text = "buttonItem2";
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // lbPageIndexInfo
            // 
            this.lbPageIndexInfo.ItemAlignment = eItemAlignment.Far;
            this.lbPageIndexInfo.Name = "lbPageIndexInfo";
            this.lbPageIndexInfo.Text = "第0页/共0页";
            // 
            // btnNext
            // 
            this.btnNext.Image = ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMoveNextItem_16;
            this.btnNext.ItemAlignment = eItemAlignment.Far;
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = "buttonItem3";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Image = ExcelAddIn4Scm.Properties.Resources.bindingNavigatorMoveLastItem_16;
            this.btnLast.ItemAlignment = eItemAlignment.Far;
            this.btnLast.Name = "btnLast";
            this.btnLast.Text = "buttonItem4";
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            // 
            // frmMyFiles
            // 
            this.ClientSize = new Size(925, 507);
            this.Controls.Add(this.superGridControl1);
            this.Controls.Add(this.bar3);
            this.Controls.Add(this.bar2);
            this.Controls.Add(this.superTabStripSwitch);
            this.Controls.Add(this.bar1);
            this.DoubleBuffered = true;
            this.Name = "frmMyFiles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "我的云端文件";
            this.Load += new EventHandler(this.frmMyFiles_Load);
            ((ISupportInitialize)(this.bar1)).EndInit();
            ((ISupportInitialize)(this.bar2)).EndInit();
            this.bar2.ResumeLayout(false);
            ((ISupportInitialize)(this.superTabStripSwitch)).EndInit();
            ((ISupportInitialize)(this.bar3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
