using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using log4net;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.Utils;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 我的云端文件: the member's project files kept on the server, a page at a time; the chosen one
    /// is downloaded to downfilepath and the window is closed, the caller opens it.
    /// </summary>
    public class MyFilesControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MyFilesControl));
        public DataLayer2 m_DataLayer;
        /// <summary>The file downloaded last ("" until one is).</summary>
        public string downfilepath = "";
        /// <summary>
        /// Twenty rows a page; the page count is derived from _dataCount in GetMaxPageCount.
        /// </summary>
        private int _pageSize = 20;
        private int _pageIndex = 1;
        private int _dataCount;
        private BackgroundWorker bgWorker;

        public MyFilesControl(DataLayer2 m_DataLayer)
        {
            InitializeComponent();
            this.m_DataLayer = m_DataLayer;
            this.datePickerControl1.lb_DateTime.Text = "上传时间";
            this.datePickerControl1.lb_DateTime.Width = 58;
            // Members with F_Role 1 cannot delete, as in the file list of the cloud files window.
            this.btnDelete.Visible = m_DataLayer.CurrentMemberDTO.F_Role != 1;
        }

        /// <summary>
        /// The first list: the quick range "最近一周" and page 1; the date filter then refreshes the list.
        /// </summary>
        public void ShowListFirstTime()
        {
            // The quick range is set before the handler is attached, so this first load is not
            // followed by a second one from DateTimeChanged.
            this.datePickerControl1.SetQuickSelectIndex(0);
            _pageIndex = 1;
            GetFileList();
            // Removing the handler before adding it keeps a single subscription when
            // ShowListFirstTime runs more than once.
            this.datePickerControl1.DateTimeChanged -= new EventHandler(datePickerControl1_DateTimeChanged);
            this.datePickerControl1.DateTimeChanged += new EventHandler(datePickerControl1_DateTimeChanged);
        }

        /// <summary>
        /// Loads the current page in the background; the grid and page buttons are refreshed when
        /// the load completes.
        /// </summary>
        public void GetFileList()
        {
            // The worker and its two handlers are created once, on the first load.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            }
            // A request made while a load is running is dropped, not queued, so the list keeps the
            // earlier query's result.
            if (!bgWorker.IsBusy)
            {
                lbPageInfo.Text = "载入中...";
                // The filter is built here on the UI thread and passed as the argument, so DoWork
                // reads no text box or date control.
                bgWorker.RunWorkerAsync(GetQueryWinnerFileDTO());
            }
        }

        /// <summary>
        /// An empty or blank name yields "" after Trim.
        /// </summary>
        public QueryWinnerFileDTO GetQueryWinnerFileDTO()
        {
            QueryWinnerFileDTO filter = new QueryWinnerFileDTO();
            filter.FileName = txtQuery.Text.Trim();
            // Year 1 marks an unset bound, which is left out of the filter.
            if (datePickerControl1.DtStartValue.Year != 1)
            {
                filter.CreateTimeFrom = datePickerControl1.DtStartValue;
            }
            if (datePickerControl1.DtEndValue.Year != 1)
            {
                filter.CreateTimeTo = datePickerControl1.DtEndValue;
            }
            return filter;
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only a success flag crosses threads; the rows and the total are read from
            // m_DataLayer in RunWorkerCompleted.
            e.Result = m_DataLayer.GetPageProducts((QueryWinnerFileDTO)e.Argument, _pageSize, _pageIndex, "", true) == DataLayerResult.Success;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The grid is emptied on failure too, so rows of an earlier page never sit under the
            // new page text.
            gridFiles.Rows.Clear();
            _dataCount = m_DataLayer.IntFactoryProductCount;
            if ((bool)e.Result)
            {
                WriteGrid(m_DataLayer.dsWinnerFileList);
            }
            else if (API.IsConnected())
            {
                MyMessageBox.ShowToastNotificationAddIcon(this, CommonDefine.DefaultError);
            }
            else
            {
                MyMessageBox.ShowToastNotificationAddIcon(this, CommonDefine.IsNotConnected);
            }
            // This also replaces the "载入中..." text set when the load started.
            SetBtnEnable();
        }

        /// <summary>
        /// The values go in the order of the columns added in InitializeComponent; the last one,
        /// F_Project_ID, is the hidden column btnDelete_Click reads.
        /// </summary>
        private void WriteGrid(DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                gridFiles.Rows.Add(new object[] { row["RowNumber"].ToString(), row["F_Name"].ToString(), row["F_QuotationNumber"].ToString(),
                    row["F_Price"].ToString(), row["F_Factory_Bidder"].ToString(), row["F_QuotationTime"].ToString(), row["F_Project_ID"].ToString() });
            }
        }

        /// <summary>
        /// A project's file on the server is named "quotation number-name-bidder.xlsx".
        /// </summary>
        private static string GetFileName(DataGridViewRow row)
        {
            // The same cells give the download name and, without ".xlsx", the names passed to
            // DeleteWinnerFile. For example, number "Q1", name "Main" and bidder "B" give
            // "Q1-Main-B.xlsx".
            return row.Cells["F_QuotationNumber"].Value + "-" + row.Cells["F_Name"].Value + "-" + row.Cells["F_Factory_Bidder"].Value + ".xlsx";
        }

        /// <summary>
        /// The server file is always fetched by the row's name; the dialog only picks where the
        /// bytes are written. Exceptions are logged and the window stays open.
        /// </summary>
        private void DownLoadCommand()
        {
            try
            {
                // MultiSelect is off, so at most one row is selected.
                if (gridFiles.SelectedRows.Count == 0)
                {
                    MyMessageBox.ShowToastNotificationAddIcon(this, "请选择一个文件");
                    return;
                }
                string fileName = GetFileName(gridFiles.SelectedRows[0]);
                saveFileDialog1.FileName = fileName;
                // The last folder is offered only while it still exists.
                if (Directory.Exists(MyConfigCache.LastRecFilePath))
                {
                    saveFileDialog1.InitialDirectory = MyConfigCache.LastRecFilePath;
                }
                saveFileDialog1.Filter = "Excel文档(*.xlsx)|*.xlsx|Excel文档(*.xls)|*.xls|所有文件(*.*)|*.*";
                if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
                // The old file is removed before downloading, so a file held open elsewhere is
                // reported and nothing is fetched.
                if (File.Exists(saveFileDialog1.FileName))
                {
                    try
                    {
                        File.Delete(saveFileDialog1.FileName);
                    }
                    catch
                    {
                        PrivUtilTools.MessageBoxShowError(fileName + "使用中，无法覆盖!");
                        return;
                    }
                }
                if (m_DataLayer.DownloadWinnerFile(fileName, false) == DataLayerResult.Success)
                {
                    File.WriteAllBytes(saveFileDialog1.FileName, m_DataLayer.winnerFileBuffer);
                    downfilepath = saveFileDialog1.FileName;
                    // The container closes with OK and the caller opens downfilepath.
                    Form form = this.FindForm();
                    if (form != null) form.Close();
                }
                else
                {
                    PrivUtilTools.MessageBoxShowInformation("该文件不存在，无法下载!");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridFiles.SelectedRows.Count == 0) return;
            if (MyMessageBox.MessageBoxShowQuestion("删除后不可恢复，您确定删除该文件吗?") != DialogResult.Yes) return;
            // Each ID is wrapped in single quotes, so an ID abc is passed as 'abc'.
            string[] projectIDs = new string[gridFiles.SelectedRows.Count];
            string projectNames = "";
            for (int i = 0; i < gridFiles.SelectedRows.Count; i++)
            {
                projectIDs[i] = "'" + gridFiles.SelectedRows[i].Cells["F_Project_ID"].Value + "'";
                // The names are comma-joined and the trailing comma is trimmed, giving "Q1-Main-B"
                // for one row.
                projectNames += Path.GetFileNameWithoutExtension(GetFileName(gridFiles.SelectedRows[i])) + ",";
            }
            // Files are deleted only after the projects are deleted; a failure in either step
            // shows the same message.
            if (m_DataLayer.DeleteProjects(projectIDs) == DataLayerResult.Success
                && m_DataLayer.DeleteWinnerFile(projectNames.TrimEnd(',')) == DataLayerResult.Success)
            {
                // The list goes back to page 1, since the current page may now be empty.
                _pageIndex = 1;
                GetFileList();
            }
            else
            {
                MyMessageBox.ShowToastNotificationAddIcon(this, "删除文件失败");
            }
        }

        /// <summary>
        /// A changed filter always restarts at page 1.
        /// </summary>
        private void datePickerControl1_DateTimeChanged(object sender, EventArgs e)
        {
            _pageIndex = 1;
            GetFileList();
        }

        private void txtQuery_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                _pageIndex = 1;
                GetFileList();
            }
        }

        /// <summary>
        /// Refresh also lands here and falls to the last branch, page 1. Previous and Next rely on
        /// SetBtnEnable disabling them at either end. With no records the last page is 0, but Last
        /// is disabled then.
        /// </summary>
        private void btnPage_Click(object sender, EventArgs e)
        {
            if (sender == btnFirst) _pageIndex = 1;
            else if (sender == btnPrevious) _pageIndex--;
            else if (sender == btnNext) _pageIndex++;
            else if (sender == btnLast) _pageIndex = GetMaxPageCount();
            else _pageIndex = 1;
            GetFileList();
        }

        private int GetMaxPageCount()
        {
            // Ceiling division: 41 records give (41 + 19) / 20 = 3 pages, 40 give 2, and 0 give 0.
            return (_dataCount + _pageSize - 1) / _pageSize;
        }

        private void SetBtnEnable()
        {
            int pageCount = GetMaxPageCount();
            lbPageInfo.Text = string.Format("共{0}条数据，第{1}页/共{2}页", _dataCount, _pageIndex, pageCount);
            btnNext.Enabled = btnLast.Enabled = _pageIndex < pageCount;
            btnPrevious.Enabled = btnFirst.Enabled = _pageIndex > 1;
            // Download depends on rows being listed; Delete is not toggled here.
            btnDownLoad.Enabled = gridFiles.Rows.Count > 0;
        }

        private SaveFileDialog saveFileDialog1;
        private TextBox txtQuery;
        private Velnera.Utils.Components.DatePickerControl datePickerControl1;
        private Button btnDownLoad;
        private Button btnDelete;
        private Button btnRefresh;
        private Button btnFirst;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnLast;
        private Label lbPageInfo;
        public DataGridView gridFiles;

        private Button AddButton(Control parent, string text, DockStyle dock, int width, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Dock = dock;
            button.Width = width;
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// The column names added here are the keys used by WriteGrid, GetFileName and
        /// btnDelete_Click. A double-click downloads just as the button does.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            saveFileDialog1 = new SaveFileDialog();

            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 28;
            datePickerControl1 = new Velnera.Utils.Components.DatePickerControl();
            datePickerControl1.Dock = DockStyle.Right;
            datePickerControl1.Width = 470;
            top.Controls.Add(datePickerControl1);
            txtQuery = new TextBox();
            txtQuery.Dock = DockStyle.Right;
            txtQuery.Width = 140;
            txtQuery.KeyDown += new KeyEventHandler(txtQuery_KeyDown);
            top.Controls.Add(txtQuery);
            Label lbQuery = new Label();
            lbQuery.Text = "项目名称";
            lbQuery.AutoSize = true;
            lbQuery.Dock = DockStyle.Right;
            lbQuery.Padding = new Padding(3, 6, 3, 3);
            top.Controls.Add(lbQuery);
            btnRefresh = AddButton(top, "刷新", DockStyle.Left, 70, new EventHandler(btnPage_Click));
            btnDelete = AddButton(top, "删除", DockStyle.Left, 70, new EventHandler(btnDelete_Click));
            btnDownLoad = AddButton(top, "下载并打开", DockStyle.Left, 100, delegate { DownLoadCommand(); });

            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 26;
            lbPageInfo = new Label();
            lbPageInfo.Dock = DockStyle.Fill;
            lbPageInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            bottom.Controls.Add(lbPageInfo);
            btnLast = AddButton(bottom, "末页", DockStyle.Right, 60, new EventHandler(btnPage_Click));
            btnNext = AddButton(bottom, "下一页", DockStyle.Right, 60, new EventHandler(btnPage_Click));
            btnPrevious = AddButton(bottom, "上一页", DockStyle.Right, 60, new EventHandler(btnPage_Click));
            btnFirst = AddButton(bottom, "首页", DockStyle.Right, 60, new EventHandler(btnPage_Click));

            gridFiles = new DataGridView();
            gridFiles.AllowUserToAddRows = false;
            gridFiles.AllowUserToDeleteRows = false;
            gridFiles.ReadOnly = true;
            gridFiles.RowHeadersVisible = false;
            gridFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridFiles.MultiSelect = false;
            gridFiles.BackgroundColor = System.Drawing.Color.White;
            gridFiles.Dock = DockStyle.Fill;
            gridFiles.Columns.Add("RowNumber", "序号");
            gridFiles.Columns.Add("F_Name", "项目名称");
            gridFiles.Columns.Add("F_QuotationNumber", "报价编号");
            gridFiles.Columns.Add("F_Price", "报价");
            gridFiles.Columns.Add("F_Factory_Bidder", "投标人");
            gridFiles.Columns.Add("F_QuotationTime", "报价时间");
            gridFiles.Columns.Add("F_Project_ID", "");
            gridFiles.Columns["RowNumber"].Width = 40;
            gridFiles.Columns["F_Name"].Width = 300;
            gridFiles.Columns["F_QuotationNumber"].Width = 140;
            gridFiles.Columns["F_Factory_Bidder"].Width = 140;
            gridFiles.Columns["F_QuotationTime"].Width = 140;
            gridFiles.Columns["F_Project_ID"].Visible = false;
            gridFiles.DoubleClick += delegate { DownLoadCommand(); };

            this.Controls.Add(gridFiles);
            this.Controls.Add(bottom);
            this.Controls.Add(top);
            this.Name = "MyFilesControl";
            this.Size = new System.Drawing.Size(996, 457);
            this.ResumeLayout(false);
        }
    }
}
