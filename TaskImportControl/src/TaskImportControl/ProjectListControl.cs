using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using Velnera.Common;
using Velnera.Utils;

namespace TaskImportControl
{
    /// <summary>
    /// 项目列表：当前成员的任务（项目），分页显示
    /// </summary>
    public partial class ProjectListControl : UserControl
    {
        private DataLayer m_DataLayer;
        private DataSet _dsMember;
        private Control _owner;
        private int _pageSize = 20; //每页数量
        private int _pageIndex = 1; //页码
        private int _dataCount = 0;

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public bool IsInit;

        /// <summary>
        /// 选中了项目
        /// </summary>
        public event EventHandler SetButtonEnabled;

        /// <summary>
        /// 没有选中项目
        /// </summary>
        public event EventHandler SetButtonDisabled;

        public ProjectListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// dataLayer must be signed in; dsMember gives the creators' names; owner shows the
        /// messages.
        /// </summary>
        public void Init(DataLayer dataLayer, DataSet dsMember, Control owner)
        {
            m_DataLayer = dataLayer;
            _dsMember = dsMember;
            _owner = owner;
            // Each Init starts over on the first page.
            _pageIndex = 1;
            IsInit = true;
        }

        /// <summary>
        /// Loads the current page of the member's task list (GetTaskList: rows of F_Project_ID, F_Name, F_State, F_QuotationNumber, F_Custom_Name, F_Submit) into the grid. Column 1
        /// shows "(锁定)" for projects whose F_State is 3 or more, which may not be imported.
        /// </summary>
        public void ShowTaskList4Page()
        {
            // Rows are cleared before the query, so a failed load leaves an empty grid under the
            // error header.
            superGridControl1.PrimaryGrid.Rows.Clear();
            if (m_DataLayer.GetTaskList(new Velnera.Common.SCDataWS.QueryTaskDTO(), _pageSize, _pageIndex) != DataLayerResult.Success)
            {
                superGridControl1.PrimaryGrid.Header.Text = "<b>获取" + CommonDefine.project_Title + "列表失败！</b>";
                superGridControl1.PrimaryGrid.Header.Visible = true;
                MyMessageBox.ShowToastNotificationAddIcon(_owner, "获取" + CommonDefine.project_Title + "列表失败！");
                return;
            }
            superGridControl1.PrimaryGrid.Header.Visible = false;
            // Used only for the page count, so it is updated only after a successful load.
            _dataCount = m_DataLayer.IntTaskCount;
            if (m_DataLayer.DsTask4Page.Tables.Count > 0)
            {
                foreach (DataRow dr in m_DataLayer.DsTask4Page.Tables[0].Rows)
                {
                    int state = 0;
                    // An empty or non-numeric F_State parses as 0 and shows as "正常".
                    int.TryParse(dr["F_State"].ToString(), out state);
                    GridRow row = new GridRow(
                        dr["F_Name"].ToString(),
                        state >= 3 ? "(锁定)" : "正常",
                        dr["F_QuotationNumber"].ToString(),
                        dr["F_Custom_Name"].ToString(),
                        GetNickNameByMemberID(dr["F_Submit"].ToString()),
                        dr["F_Project_ID"].ToString());
                    superGridControl1.PrimaryGrid.Rows.Add(row);
                }
            }
            ShowPageInfo();
            // A reload clears the rows and so the selection, so the owner is told nothing is
            // picked.
            if (SetButtonDisabled != null)
            {
                SetButtonDisabled(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 设置列表是否可用
        /// </summary>
        public void SetControlEnabled(bool enabled)
        {
            superGridControl1.Enabled = enabled;
            // On re-enable, the paging buttons follow the page bounds rather than all turning on.
            if (enabled)
            {
                ShowPageInfo();
            }
            else
            {
                buttonXPrev.Enabled = false;
                buttonXNext.Enabled = false;
            }
        }

        private void ShowPageInfo()
        {
            int maxPageCount = GetMaxPageCount();
            labelXPage.Text = string.Format("第{0}页/共{1}页", _pageIndex, maxPageCount);
            // These two bounds are the only thing keeping _pageIndex within 1..max, because the
            // click handlers step without checking.
            buttonXPrev.Enabled = _pageIndex > 1;
            buttonXNext.Enabled = _pageIndex < maxPageCount;
        }

        private int GetMaxPageCount()
        {
            // Rounds up, with at least one page: 45 rows at 20 a page gives 3 pages, 40 gives 2,
            // and 0 gives 1 ("第1页/共1页" with both buttons off).
            if (_dataCount % _pageSize == 0)
            {
                return Math.Max(1, _dataCount / _pageSize);
            }
            return _dataCount / _pageSize + 1;
        }

        private string GetNickNameByMemberID(string F_Member_ID)
        {
            if (_dsMember != null && _dsMember.Tables.Count > 0)
            {
                // Quotes are doubled so that an ID containing ' cannot break the Select filter
                // expression.
                DataRow[] drs = _dsMember.Tables[0].Select("F_Member_ID='" + F_Member_ID.Replace("'", "''") + "'");
                if (drs.Length > 0 && drs[0]["F_NickName"].ToString() != "")
                {
                    return drs[0]["F_NickName"].ToString();
                }
            }
            // Falls back to the raw ID when there is no member table, no match or an empty
            // nickname.
            return F_Member_ID;
        }

        private void superGridControl1_SelectionChanged(object sender, GridEventArgs e)
        {
            // MultiSelect is off, so a count above 0 means exactly one project row.
            EventHandler handler = superGridControl1.PrimaryGrid.SelectedRowCount > 0 ? SetButtonEnabled : SetButtonDisabled;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void buttonXPrev_Click(object sender, EventArgs e)
        {
            --_pageIndex;
            ShowTaskList4Page();
        }

        private void buttonXNext_Click(object sender, EventArgs e)
        {
            ++_pageIndex;
            ShowTaskList4Page();
        }
    }
}
