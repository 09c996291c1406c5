/*
 * Lists stored files in a grid and downloads the selected one to disk, then opens it as an Excel
 * workbook. GetFileList starts a BackgroundWorker whose DoWork builds a filter from the name box
 * and date range and calls m_DataLayer.GetWinnerFileList. The completion handler then copies
 * m_DataLayer.dsWinnerFileList into ds and fills the grid through WriteSuperGrid. Results pass
 * through fields of the data layer instead of return values, so a result field may only be read
 * after the call that fills it has succeeded. Download and delete identify files by the F_Name
 * cell of the selected rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velnera.Common;
using Velnera.Utils;
using System.IO;
using Velnera.Common.DTO;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using log4net;
using ExcelAddIn4Scm.Common;
using System.Data;
using System.Data.SqlClient;

namespace ExcelAddIn4Scm
{
    public partial class TemplateControl : UserControl 
    {
        /// <summary>
        /// Besides making calls, the control reads this object's result fields, dsWinnerFileList
        /// and winnerFileBuffer, after the matching call reports Success.
        /// </summary>
        public DataLayer2 m_DataLayer;
        private static readonly ILog log = LogManager.GetLogger(typeof(TemplateControl));
        /// <summary>
        /// Created on the first GetFileList call and reused afterwards.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorker;
        /// <summary>
        /// Holds the most recently fetched list; it is set only on a successful query and read by
        /// WriteSuperGrid.
        /// </summary>
        DataSet ds = null;
        public TemplateControl(DataLayer2 m_DataLayer)
        {
            InitializeComponent();
            // Turns off WinForms cross-thread checks for the whole process; DoWork reads txtQuery
            // and datePickerControl1 from the worker thread through GetQueryWinnerFileDTO.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            this.m_DataLayer = m_DataLayer;

            this.datePickerControl1.lb_DateTime.Text = "上传时间";
            this.datePickerControl1.lb_DateTime.Width = 58;
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        public void GetFileList()
        {
            // The handlers are attached only when the worker is created, so repeated calls do not
            // subscribe them again.
            if (bgWorker == null)
            {
                bgWorker = new System.ComponentModel.BackgroundWorker();
                bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            }
            // A request made while a query is running is dropped, not queued, so a filter change
            // made during a load takes effect only on the next trigger.
            if (!bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 获取查询Dto
        /// </summary>
        /// <returns></returns>
        public QueryWinnerFileDTO GetQueryWinnerFileDTO()
        {
            QueryWinnerFileDTO dto = new QueryWinnerFileDTO();
            dto.FileName = txtQuery.Text.Trim();
            // A year of 1 is the default DateTime, treated as an unset start; CreateTimeFrom is
            // then left at whatever the DTO defaults to.
            if (datePickerControl1.DtStartValue.Year != 1)
            {
                dto.CreateTimeFrom = datePickerControl1.DtStartValue;
            }
            if (datePickerControl1.DtEndValue.Year != 1)
            {
                dto.CreateTimeTo = datePickerControl1.DtEndValue;
            }
            return dto;
        }

        /// <summary>
        /// 时间改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datePickerControl1_DateTimeChanged(object sender, EventArgs e)
        {
            GetFileList();
        }

        /// <summary>
        /// 获取列表DoWork
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread; only a success flag goes back through e.Result, and the
            // data itself stays on m_DataLayer.
            DataLayerResult result = m_DataLayer.GetWinnerFileList(GetQueryWinnerFileDTO());

            if (result == DataLayerResult.Success)
            {
                e.Result = true;
            }
            else
            {
                e.Result = false;
            }
        }

        /// <summary>
        /// 获取列表Complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The grid is cleared before the result is checked, so a failed query leaves it empty.
            superGridControl1.Rows.Clear();
            if ((bool)e.Result == true)
            {
                ds = m_DataLayer.dsWinnerFileList;
                WriteSuperGrid();
            }
            else
            {
                // The toast tells the user apart a server-side failure and a lost connection.
                if (API.IsConnected())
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
        /// 下载
        /// </summary>
        private void DownLoadCommand()
        {
            try
            {
                string FileName = "";
                string FilePath = "";

                // With several rows selected, only the first selected row is downloaded.
                if (this.superGridControl1.SelectedRows.Count > 0)
                {
                    DataGridViewRow ViewRow = this.superGridControl1.SelectedRows[0];
                    // F_Name holds the file name that WriteSuperGrid copies from column 2 of the
                    // data row.
                    FileName = ViewRow.Cells["F_Name"].Value.ToString();
                }
                if (FileName != "")
                {
                    saveFileDialog1.FileName = FileName;
                    saveFileDialog1.Filter = "Excel文档(*.xlsx)|*.xlsx|Excel文档(*.xls)|*.xls|所有文件(*.*)|*.*";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        PrivUtilTools.SetApplicationCursorWait();
                        // An existing target is deleted first; if it is locked, an error is shown
                        // and nothing is downloaded.
                        if (File.Exists(saveFileDialog1.FileName) == true)
                        {
                            try
                            {
                                File.Delete(saveFileDialog1.FileName);
                            }
                            catch
                            {
                                PrivUtilTools.MessageBoxShowError(FileName + "使用中，无法覆盖!");
                                return;
                            }
                        }
                       
                        if (!string.IsNullOrEmpty(FilePath))
                        {
                            FileName = FilePath.Replace("\\", "\\") + FileName;
                        }

                        // On Success the file bytes are read from m_DataLayer.winnerFileBuffer,
                        // not from a return value.
                        DataLayerResult result = m_DataLayer.DownloadWinnerFile(FileName, true);
                        if (result == DataLayerResult.Success)
                        {
                            byte[] buffer = m_DataLayer.winnerFileBuffer;
                            FileStream fso = null;
                            try
                            {
                                // The target was removed above, so OpenOrCreate produces a new
                                // file, and the whole buffer is written from offset 0.
                                fso = new FileStream(saveFileDialog1.FileName, FileMode.OpenOrCreate);
                                fso.Write(buffer, 0, buffer.Length);
                            }
                            catch (Exception ex)
                            {
                                // A write failure is recorded with code 15 and logged; the finally
                                // block still runs.
                                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString()); log.Error(null, ex);
                            }
                            finally
                            {
                                if (fso != null)
                                {
                                    fso.Close();
                                }
                                // The finally block runs whether or not the write succeeded: it
                                // resets entry mode, pumps pending messages, records the path as
                                // the last opened file, opens it in Excel and activates it.
                                ConfigCache._ExcelHelper.ResetEntryMode();
                                Application.DoEvents();
                                //打开下载的文件
                                PrivUtilTools.SetLastOpenFile(saveFileDialog1.FileName);
                                Excel.Workbook book = Globals.ThisAddIn.Application.Workbooks.Open(saveFileDialog1.FileName, Type.Missing,Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                PrivUtilTools.SetApplicationCursorWait();
                                book.Activate();
                            }
                        }
                    }
                }
                else
                {
                    // Reached when no row is selected or the selected name is empty.
                    MyMessageBox.ShowToastNotificationAddIcon((Control)this, "请选择一个文件");
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as an F_Name cell with no value, is logged here and does
                // not reach the user.
                log.Error(ex);
            }
        }

        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            this.DownLoadCommand();
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
        }

        private void btnDelete_Click(object sender, EventArgs e)
        { 
            // Builds a list separated by "||". Example: selecting a.xlsx and b.xls gives
            // "a.xlsx||b.xls||", and TrimEnd strips the trailing pipes to give "a.xlsx||b.xls".
            string fileCanDelete = "";
            foreach (DataGridViewRow ViewRow in superGridControl1.SelectedRows)
            {
                fileCanDelete += ViewRow.Cells["F_Name"].Value.ToString() + "||";
            }
            fileCanDelete = fileCanDelete.TrimEnd('|', '|');

            // With no selection the string is empty and nothing is asked or deleted.
            if (fileCanDelete != "")
            {
                if (MessageBox.Show("删除后不可恢复，您确定删除该文件吗?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (m_DataLayer.DeleteWinnerFile(fileCanDelete) == DataLayerResult.Success)
                    {
                        // GetFileList only starts the worker, so SetBtnEnabled sees the grid from
                        // before the refresh; WriteSuperGrid calls SetBtnEnabled again once the
                        // new list arrives.
                        GetFileList();
                        SetBtnEnabled();
                    }
                    else
                    {
                        MyMessageBox.ShowToastNotificationAddIcon((Control)this, "删除文件失败");
                    }
                }
            }
        }

        /// <summary>
        /// 设置按钮样式
        /// </summary>
        private void SetBtnEnabled()
        {
            // Enables the name filter and the date picker. The grid row count alone decides
            // whether download is allowed.
            txtQuery.Enabled = true;
            datePickerControl1.Enabled = true;
            if (superGridControl1.Rows.Count == 0)
            {
                btnDownLoad.Enabled = false;
            }
            else
            {
                // Focus goes to the grid so the first row can be acted on straight from the
                // keyboard.
                superGridControl1.Focus();
                btnDownLoad.Enabled = true;
            }
        }

        /// <summary>
        /// 点击刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            GetFileList();
        }

        /// <summary>
        /// 搜索框Enter键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQuery_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter re-runs the query using the current text, trimmed in GetQueryWinnerFileDTO.
            if (e.KeyCode == Keys.Enter)
            {
                 GetFileList();
            }
        }

        /// <summary>
        /// 双击下载文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void superGridControl1_RowDoubleClick(object sender, EventArgs e)
        {
            // Runs the same download path as the button, acting on the selected row.
            DownLoadCommand();
        }

        private void frmMyFiles_Load(object sender, EventArgs e)
        {
            // Selects quick-select entry 0 and loads the list at once; since GetFileList ignores
            // calls while busy, a date-change event during this load does not start a second
            // query.
            datePickerControl1.SetQuickSelectIndex(0);
            GetFileList();
            this.datePickerControl1.DateTimeChanged += new EventHandler(this.datePickerControl1_DateTimeChanged);
        }

        /// <summary>
        /// 绑定SuperGrdi
        /// </summary>
        private void WriteSuperGrid()
        {
            // The whole control is disabled while rows are added, so buttons cannot act on a
            // partly filled grid.
            this.Enabled = false;
            superGridControl1.Rows.Clear();
            try
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable dtFile = ds.Tables[0];
                    // Above 1000 rows, a toast with the count is shown before the slow fill
                    // starts.
                    if (dtFile.Rows.Count > 1000)
                    {
                        MyMessageBox.ShowToastNotificationAddIcon((Control)this,string.Format("报价文件，共计{0}个，请稍候！", dtFile.Rows.Count));
                    }
                    for (int i = 0; i < dtFile.Rows.Count; i++)
                    {
                        DataRow dr = dtFile.Rows[i];
                        // Maps data columns to grid columns: 2 to name, 1 to upload time, 0 to
                        // type, 3 to size. The size is integer-divided by 1024, so 2500 bytes
                        // shows as "2". A non-numeric size throws, and the rows added so far stay
                        // in the grid.
                        superGridControl1.Rows.Add(new object[] { (i+1).ToString(), dr[2].ToString(),dr[1].ToString(),dr[0].ToString(), (Convert.ToInt32(dr[3].ToString()) / 1024).ToString()});
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                // Runs even after an exception, so button states follow the final row count and
                // the control is always re-enabled.
                SetBtnEnabled();
                this.Enabled = true;
            }
        }

        private void superGridControl1_DoubleClick(object sender, EventArgs e)
        {
            // This is the handler the designer wires to the grid; a double-click downloads the
            // selected row.
            this.DownLoadCommand();
        }
    }
}
