/*
 * Drives a multi-page wizard that signs a member in to a shared data layer, picks a project from a
 * list or takes one passed in by the caller, and shows that project's tree as a checkable tree
 * with columns for assignees, dates and remarks. Login stores the credentials, removes wizard
 * pages according to the mode, and starts backgroundWorker0, which fetches a ticket and, on the
 * first run only, the member table. When that worker completes, it either fills the project list
 * or goes straight to loading the project. Choosing a project by Next or by double-click starts
 * backgroundWorker2, which copies the project, tree, assignment and setting data. Its completion
 * builds the tree with BuildAdvTreeProject, settles parent check states with InitNodeChecked, and
 * then re-attaches the AfterCheck handler. After that, check changes spread through
 * SetNodeChecked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.SuperGrid;
using Velnera.Utils;
namespace TaskImportControl
{        /// <summary>
        /// 任务下达控件类
        /// </summary>
    public partial class TaskImport : UserControl
    {
        /// <summary>
        /// 公共数据层对象
        /// </summary>
        public Velnera.Common.DataLayer m_DataLayer;
        /// <summary>
        /// Member table copied on the first successful login and reused by later logins;
        /// GetNodeMemberText looks nicknames up in it by F_Member_ID, so the tree can only be built
        /// after it is set.
        /// </summary>
        private DataSet _dsMember;
        /// <summary>
        /// Copy of the selected project; the F_Name of its first row becomes the root node's text.
        /// </summary>
        public DataSet _dsOneProject;
        /// <summary>
        /// Tree rows linked by F_ParentID to F_ProjectTree_ID; BuildAdvTreeProject selects the
        /// children of each node from this table.
        /// </summary>
        private DataSet _dsProjectTree;
        /// <summary>
        /// Assignment rows keyed by F_ProjectTree_ID; for each tree row only the first matching row
        /// is read for executor, finish date, description and remark.
        /// </summary>
        private DataSet _dsProjectTreeAssign;
        private DataSet _dsDsBomListAllVersion;
        /// <summary>
        /// 是否显示标价
        /// </summary>
        private bool _IsShowMarkedPrice;
        /// <summary>
        /// Project to load; given by the caller on background login, otherwise read from the
        /// selected or double-clicked grid row.
        /// </summary>
        public string _F_Project_ID;
        /// <summary>
        /// 是否自动处理  若为自动处理 则不进行消息提示（BOM下达专用）
        /// </summary>
        public bool IsAuto;
        //用于在DB外部登录
        //指定参数   true才执行相应操作
        //默认为false  完整操作流程(使用DB外部登录)
        private bool _isLoginBackground;
        /// <summary>
        /// Set only on background login; when true, nodes whose IDs are in _downloadedCabinets are
        /// built disabled and checked.
        /// </summary>
        private bool _isUpdate;
        private List<string> _downloadedCabinets;

        //输入区
        private string _F_Tenant_Login_ID;//租户登录账号
        private string _F_Login_ID;//成员登录账号
        private string _F_Password;//成员登录口令
        //外部调用参数
        private int _tpye;
        /// <summary>
        /// 该工具是否有权限 合并计算项(默认无)
        /// 是否显示merge chexkbox
        /// </summary>
        private bool _canMerge;
        /// <summary>
        /// 表示是否是单选框被选择(区分为单选按钮选择还是单纯节点checkbox选择)
        /// </summary>
        private bool IsCheck = false;

        private List<Node> _checkedNodeList;
        public System.Data.DataSet ResultForSuperWOKRS;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage wizardPage2;
        private DevComponents.DotNetBar.WizardPage wizardPage3;
        private DevComponents.DotNetBar.WizardPage wizardPage4;
        private DevComponents.DotNetBar.Validator.Highlighter highlighter1;
        public DevComponents.AdvTree.AdvTree advTreeProject;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker0;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;
        private DevComponents.AdvTree.ColumnHeader columnHeader3;
        private DevComponents.AdvTree.ColumnHeader columnHeader4;
        private DevComponents.AdvTree.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label label4;
        private DevComponents.AdvTree.Node node1;
        /// <summary>
        /// Root of the project tree; BuildAdvTreeProject treats its key as top level and selects
        /// rows with no parent.
        /// </summary>
        private DevComponents.AdvTree.Node rootNode1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        public System.Windows.Forms.DateTimePicker txtQuotationTime;
        private DevComponents.DotNetBar.LabelX lblfactory;
        private System.Windows.Forms.Label lblCutline4;
        private DevComponents.DotNetBar.LabelX lblcustom;
        private System.Windows.Forms.Label lblCutline3;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.Label lbCutline1;
        public System.Windows.Forms.Label lbCutline2;
        public DevComponents.DotNetBar.ButtonX btnBrowse;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFilePath;
        public DevComponents.DotNetBar.LabelX lblFilePath;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFileName;
        public DevComponents.DotNetBar.LabelX lblFilename;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryBidder;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryFax;
        private DevComponents.DotNetBar.LabelX lblFactoryFax;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryZip;
        private DevComponents.DotNetBar.LabelX lblFactoryZip;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryContact;
        private DevComponents.DotNetBar.LabelX lblFactoryContact;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryEnglishName;
        private DevComponents.DotNetBar.LabelX lblFactoryName;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomFax;
        private DevComponents.DotNetBar.LabelX lblCustomFax;
        private DevComponents.DotNetBar.LabelX lblFactoryBidder;
        private DevComponents.DotNetBar.LabelX lblFactoryEnglishName;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFactoryName;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomSellArea;
        private DevComponents.DotNetBar.LabelX lblCustomSellArea;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomContact;
        private DevComponents.DotNetBar.LabelX lblCustomContact;
        public DevComponents.DotNetBar.Controls.TextBoxX txtCustomName;
        private DevComponents.DotNetBar.LabelX lblCustomName;
        private DevComponents.DotNetBar.LabelX lblQuotationTime;
        public DevComponents.DotNetBar.Controls.TextBoxX txtName;
        private DevComponents.DotNetBar.LabelX lblName;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.AdvTree.NodeConnector nodeConnector2;
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        public DevComponents.DotNetBar.Controls.CheckBoxX chxxMerge;
        public DevComponents.DotNetBar.Controls.CheckBoxX chxxNew;
        private DevComponents.AdvTree.ColumnHeader columnHeader6;
        private DevComponents.AdvTree.ColumnHeader columnHeader7;
        private DevComponents.AdvTree.ColumnHeader columnHeader8;
        public DevComponents.DotNetBar.WizardPage wizardPage5;
        public DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        public System.Windows.Forms.Panel panel1;
        public DevComponents.AdvTree.Node rootNode2;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.Windows.Forms.Label label5;
        private DevComponents.AdvTree.Node node2;
        private ProjectListControl projectListControl1;
        private DevComponents.AdvTree.ColumnHeader columnHeader10;
        private DevComponents.AdvTree.ColumnHeader columnHeader11;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.SuperGrid.SuperGridControl superGridControl2;
        public DevComponents.AdvTree.AdvTree advTreeBom;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.AdvTree.ColumnHeader columnHeader12;
        private DevComponents.AdvTree.ColumnHeader columnHeader13;
        private DevComponents.AdvTree.ColumnHeader columnHeaderSelectedVersion;
        private Velnera.SuperDataCenter.Components.BOMSubmitFromViewControl bomSubmitFromViewControl2;
        private DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
        private DevComponents.DotNetBar.ButtonItem bProjectPopup;
        private DevComponents.DotNetBar.Command commandBomSelect;
        private DevComponents.DotNetBar.ButtonItem buttonItemBom;
        private DevComponents.DotNetBar.ButtonItem buttonItemWinner;
        private DevComponents.DotNetBar.ButtonItem buttonItemSuperWorks;
        private DevComponents.AdvTree.Cell cell1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TaskImport()
        {
            // Designer setup must run first, because the lines below touch the controls it
            // creates.
            InitializeComponent();
            advTreeProject.AllowDrop = false; //禁止树拖拽操作
            advTreeBom.AllowDrop = false;
            _dsMember = null;//创建时还未登录，这时使用登录界面的时候，属性名会变化
            // The project list raises these events to switch the first page's Next and Help
            // buttons on and off.
            projectListControl1.SetButtonEnabled += new EventHandler(projectListControl1_SetButtonEnabled);
            projectListControl1.SetButtonDisabled += new EventHandler(projectListControl1_SetButtonDisabled);
            //给列表加双击事件
            projectListControl1.superGridControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.superGridControl1_DoubleClick);
            // Shrinks the resource image to a 16x16 thumbnail for the node icon; the tree nodes
            // use the same size.
            rootNode2.Image = Resource.Document.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
            // The root's empty key makes BuildAdvTreeProject select rows whose F_ParentID is empty
            // or null.
            rootNode1.DataKeyString = "";
            rootNode1.TagString = "root";


            //系统维护工程师方案计算按钮相关处理
            buttonItemBom.Command = commandBomSelect;
            // All three menu items share one command, so any of them runs the same command
            // handler.
            buttonItemWinner.Command = commandBomSelect;
            buttonItemSuperWorks.Command = commandBomSelect;

        }
        /// <summary>
        /// 获取列表框是否可点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void projectListControl1_SetButtonEnabled(object sender, EventArgs e)
        {
            // The project list reports that a row can be chosen, so the page may move on.
            this.wizardPage2.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.wizardPage2.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
        }
        void projectListControl1_SetButtonDisabled(object sender, EventArgs e)
        {
            this.wizardPage2.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
        }

        #region 登录
        /// <summary>
        /// 登录无参调用
        /// </summary>
        /// <param name="F_Tenant_Login_ID"></param>
        /// <param name="F_Login_ID"></param>
        /// <param name="F_Password"></param>
        /// <param name="tpye"></param>
        /// <param name="canMerge"></param>
        /// <param name="isLoginBackground"></param>
        /// <param name="F_Project_ID"></param>
        /// <param name="ServerURL"></param>
        public void Login(string F_Tenant_Login_ID, string F_Login_ID, string F_Password, int tpye, bool canMerge, bool isLoginBackground,
            string F_Project_ID, string ServerURL, bool IsShowMarkedPrice, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            // Forwards with isUpdate false and no downloaded list, so the update-mode disabling in
            // BuildAdvTreeProject never applies through this overload.
            this.Login(F_Tenant_Login_ID, F_Login_ID, F_Password, tpye, canMerge, isLoginBackground, F_Project_ID, ServerURL, false, null, IsShowMarkedPrice, SoftwareSubmitFrom, F_DogID);
        }
        /// <summary>
        /// push界面跳转的登录方法 唯一的入口
        /// 单独登录
        /// 从设计（result==2 || result==3）和订单跳转过来时 push界面要调用此方法
        /// </summary>
        /// <param name="F_Tenant_Login_ID"></param>
        /// <param name="F_Login_ID"></param>
        /// <param name="F_Password"></param>
        /// <param name="tpye"></param>
        /// <param name="canMerge"></param>
        /// <param name="isLoginBackground"></param>
        /// <param name="F_Project_ID"></param>
        /// <param name="ServerURL"></param>
        public void Login(string F_Tenant_Login_ID, string F_Login_ID, string F_Password, int tpye, bool canMerge, bool isLoginBackground,
            string F_Project_ID, string ServerURL, bool isUpdate, List<string> downloadedCabinets, bool IsShowMarkedPrice, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            //线程繁忙，将跳出初始化过程
            if (backgroundWorker0.IsBusy)
                return;

            // Parameters are kept in fields because backgroundWorker0_DoWork reads them on the
            // worker thread.
            this._IsShowMarkedPrice = IsShowMarkedPrice;
            //将参数赋给全局变量
            this._F_Tenant_Login_ID = F_Tenant_Login_ID;
            this._F_Login_ID = F_Login_ID;
            this._F_Password = F_Password;
            this._tpye = tpye;

            // Both possible page-4 Help handlers are detached first, so calling Login again never
            // stacks a second subscription before one is re-attached below.
            wizardPage4.HelpButtonClick -= new CancelEventHandler(wizard1_FinishButtonClick);
            wizardPage4.HelpButtonClick -= new CancelEventHandler(this.wizardPage4_HelpButtonClick);
            //外部任务  可以下达工艺资源数据到MES //生产任务
            if (_tpye == 1)
            {
                //调用DB外界Login 移除“3.选择”页
                wizard1.WizardPages.Remove(wizardPage5);
                //绑定完成按钮事件（完成按钮是“帮助”按钮）
                wizardPage4.HelpButtonClick += new CancelEventHandler(wizard1_FinishButtonClick);

                //运行目录缺少DataSetSurrogate.dll时，从本程序集目录复制并加载
                string currectassemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // The DLL is looked for next to this assembly and copied to the application base
                // directory only when it is missing there and present at the source; it is then
                // loaded by its full display name.
                string from33_dataSetSurrogateFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(currectassemblyPath), "DataSetSurrogate.dll");
                string to33_dataSetSurrogateFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataSetSurrogate.dll");
                if (!System.IO.File.Exists(to33_dataSetSurrogateFilePath) && System.IO.File.Exists(from33_dataSetSurrogateFilePath))
                {
                    System.IO.File.Copy(from33_dataSetSurrogateFilePath, to33_dataSetSurrogateFilePath);
                    AppDomain.CurrentDomain.Load("DataSetSurrogate, Version=1.0.1.0, Culture=neutral, PublicKeyToken=4fbddf16e3a769ae");

                }
            }
            //推送	  //任务下达
            else if (_tpye == 0)
            {
                //修改型方案？
                if (isUpdate)
                {
                    wizard1.WizardPages.Remove(wizardPage5);
                    wizardPage4.HelpButtonClick += new CancelEventHandler(wizard1_FinishButtonClick);
                }
                else
                {
                    //绑定后退按钮事件
                    wizardPage4.HelpButtonClick += new CancelEventHandler(this.wizardPage4_HelpButtonClick);
                }

            }
            this._canMerge = canMerge;
            // Background login removes the project-choice page and locks every page-3 button;
            // Cancel comes back when login completes, and Next/Help come back when the project has
            // loaded.
            this._isLoginBackground = isLoginBackground;
            //外部登录时特殊处理
            if (_isLoginBackground)
            {
                //跳过“选择项目”页
                wizard1.WizardPages.Remove(wizardPage2);
                this._F_Project_ID = F_Project_ID;
                this._isUpdate = isUpdate;
                this._downloadedCabinets = downloadedCabinets;
                wizardPage3.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage3.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage3.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage3.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage3.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            }
            else
            {
                // Manual login keeps the project page locked, with a "logging in" header, until
                // backgroundWorker0 finishes.
                wizardPage2.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage2.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage2.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                projectListControl1.SetControlEnabled(false);
                projectListControl1.superGridControl1.PrimaryGrid.Header.Text = "<b> 登录中...</b>";
                projectListControl1.superGridControl1.PrimaryGrid.Header.Visible = true;
            }
            //静态对象建议放在初始化
            m_DataLayer = Velnera.Common.DataLayer.getInstance(ServerURL, SoftwareSubmitFrom, F_DogID);
            //登录，加载数据异步操作
            this.backgroundWorker0.RunWorkerAsync();
        }
        /// <summary>
        /// （非UI线程）登录数据层工作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker0_DoWork(object sender, DoWorkEventArgs e)
        {
            // An empty result means success; any other text is the error that the completion
            // handler shows as a toast.
            e.Result = "";
            //连接服务端
            if (m_DataLayer.GetTicket(this._F_Tenant_Login_ID, this._F_Login_ID, this._F_Password, m_DataLayer._EncryptString, false, true) != DataLayerResult.OK)
            {
                e.Result = "连接共享中心服务器失败！";
                return;
            }
            // The member list is fetched only while _dsMember is still null, so a repeated login
            // keeps the first copy.
            if (_dsMember == null)
            {//首次拖入数据，往后重新登录数据不重新加载
                //加载用户表数据
                if (m_DataLayer.GetMemberList() != DataLayerResult.OK)
                {
                    e.Result = "获取用户数据失败！";
                    return;
                }
                // Copy keeps these rows as they are now, apart from later changes to the data
                // layer's own set.
                _dsMember = m_DataLayer.DsMember.Copy();
            }

        }
        /// <summary>
        /// 登录操作完成后的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker0_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result.ToString() == "")
            {
                // Calling the Next handler with null arguments is possible here only because its
                // branch that reads the grid and sets e.Cancel is skipped when _isLoginBackground
                // is true.
                if (_isLoginBackground)//向DB外部登录
                {
                    this.wizardPage3.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                    //登录并拿所有当前项目的树数据
                    this.wizardPage2_NextButtonClick(null, null);
                }
                else//手动登录
                {
                    // Init receives the data layer and member table before the list is shown, so
                    // the list can match rows to members.
                    projectListControl1.SetControlEnabled(true);
                    this.wizardPage2.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                    //调用Init完后，所有数据源应该都已经查到。匹配用户控制显示
                    projectListControl1.Init(m_DataLayer, _dsMember, this);
                    projectListControl1.ShowTaskList4Page();

                }
            }
            else
            {
                MyMessageBox.ShowToastNotificationAddIcon(this, e.Result.ToString());
            }

        }

        #endregion

        #region 从服务端加载项目树

        private void wizardPage2_NextButtonClick(object sender, CancelEventArgs e)
        {
            if (!_isLoginBackground)
            {
                // Without a selected row, Cancel keeps the wizard on this page.
                if (projectListControl1.superGridControl1.PrimaryGrid.SelectedRowCount == 0)
                {
                    e.Cancel = true;
                    MyMessageBox.ShowToastNotificationAddIcon(this, "请先选择一个" + CommonDefine.project_Title + "！");
                    return;
                }
                // Only the first selected row is used, and its F_Project_ID cell becomes the
                // project to load.
                _F_Project_ID = ((DevComponents.DotNetBar.SuperGrid.GridRow)projectListControl1.superGridControl1.PrimaryGrid.GetSelectedRows()[0])["F_Project_ID"].Value.ToString();

                // Column 1 carries the state text; a row whose text contains the lock marker is
                // refused and the page stays.
                string LockState = ((DevComponents.DotNetBar.SuperGrid.GridRow)projectListControl1.superGridControl1.PrimaryGrid.GetSelectedRows()[0])[1].Value.ToString();
                //TB_Project表中 F_State>=3（undo状态)
                if (LockState.IndexOf("(锁定)") > -1)
                {
                    e.Cancel = true;
                    MyMessageBox.ShowToastNotificationAddIcon(this, "已锁定" + CommonDefine.project_Title + "不能导入！");
                    return;
                }
            }
            //读取项目树和项目指定前先清空
            this.wizardPage2_GoNext();
        }
        /// <summary>
        /// 到了导入wizardpage3页（后退和前进按钮事件均可能调用到此进程）
        /// 需要对此作区分（是否为后退）
        /// </summary>
        private void wizardPage2_GoNext()
        {
            // If a previous load is still running the call does nothing, but navigation itself is
            // not cancelled here.
            if (!backgroundWorker2.IsBusy)
            {
                //让列不能自动加长，此处查询从服务端获取项目树和指定 （filename列加宽),
                columnHeader1.Width.AutoSize = false;
                columnHeader1.Width.AutoSizeMinHeader = false;

                //显示正在查询节点
                node1.Visible = true;
                //树重新加载
                rootNode1.Visible = false;
                // Clearing the old children stops a previously loaded project's nodes from mixing
                // with the new one.
                rootNode1.Nodes.Clear();

                //往后移动不能取消和禁用
                wizardPage3.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;

                wizardPage3.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                wizardPage3.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;

                this.backgroundWorker2.RunWorkerAsync();

            }
        }
        private void superGridControl1_DoubleClick(object sender, MouseEventArgs e)
        {
            // Hit-tests the mouse position; clicks on headers or empty space give no GridRow and
            // are ignored.
            DevComponents.DotNetBar.SuperGrid.GridElement element = projectListControl1.superGridControl1.PrimaryGrid.GetElementAt(e);
            DevComponents.DotNetBar.SuperGrid.GridRow gridRow = element as DevComponents.DotNetBar.SuperGrid.GridRow;
            if (gridRow != null)
            {
                // A double-click skips the selection check that wizardPage2_NextButtonClick
                // performs, but a locked project is still refused.
                if (gridRow[1].Value.ToString().IndexOf("(锁定)") > -1)
                {
                    MyMessageBox.ShowToastNotificationAddIcon(this, "已锁定" + CommonDefine.project_Title + "不能导入！");
                    return;
                }
                _F_Project_ID = gridRow["F_Project_ID"].Value.ToString();
                // The load is started before navigating so that page 3 opens with the loading node
                // already shown.
                wizardPage2_GoNext();
                wizard1.NavigateNext();
            }
        }

        #endregion
        /// <summary>
        /// 服务端加载项目数据
        /// 不用主动呈现树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Four requests run in order: project, tree, assignments, settings. The first failure
            // ends the work with a false result, and the first three also show an error box.
            if (m_DataLayer.GetOneProject(_F_Project_ID) != DataLayerResult.OK)
            {
                MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "失败！");
                e.Result = false;
                return;
            }
            // Each result is copied out of the data layer so the fields keep this project's rows
            // after it is called again.
            _dsOneProject = m_DataLayer.DsOneProject.Copy();

            //获取项目树
            if (m_DataLayer.GetProjectTreeList(_F_Project_ID) != DataLayerResult.OK)
            {
                MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "的树列表失败！");
                e.Result = false;
                return;
            }
            _dsProjectTree = m_DataLayer.DsProjectTree.Copy();

            //获取项目树指定
            if (m_DataLayer.GetProjectTreeAssignList(_F_Project_ID) != DataLayerResult.OK)
            {
                MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "指定列表失败！");
                e.Result = false;
                return;
            }
            _dsProjectTreeAssign = m_DataLayer.DsProjectTreeAssign.Copy();

            // A settings failure yields false with no message, unlike the three requests above.
            if (m_DataLayer.GetSettingList(GlobalDefines.B_UserDataLayerCache) != DataLayerResult.OK)
            {
                e.Result = false;
                return;
            }


            e.Result = true;
        }
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //隐藏正在查询节点
            node1.Visible = false;

            // The result is a bool set on every path of DoWork.
            if ((bool)e.Result)
            {
                // Only the first row matching Member_safetyFactor is looked at, because both
                // branches break. A value "0.1" sets 0.1, an empty value sets 0.06, and no
                // matching row leaves the current factor unchanged.
                if (m_DataLayer.DsSettings != null && m_DataLayer.DsSettings.Tables.Count > 0 && m_DataLayer.DsSettings.Tables[0].Rows.Count > 0)
                {
                    DataRow[] odrs = m_DataLayer.DsSettings.Tables[0].Select("F_Keyword='Member_safetyFactor'");
                    for (int i = 0; i < odrs.Length; i++)
                    {
                        DataRow odr = odrs[i];
                        if (!string.IsNullOrEmpty(odr["F_Value"].ToString()))
                        {
                            GlobalDefines.safetyFactor = double.Parse(odr["F_Value"].ToString());
                            break;
                        }
                        else
                        {
                            GlobalDefines.safetyFactor = 0.06;
                            break;
                        }
                    }
                }

                //呈现树
                rootNode1.Text = _dsOneProject.Tables[0].Rows[0]["F_Name"].ToString();
                rootNode1.Visible = true;

                //先把rootNode设为不勾选（没有这一步之前的项目数选择也会带到此项目数）
                rootNode1.Checked = false;
                // The handler is detached while nodes are built and initialized, so the check
                // states set there do not start the propagation in SetNodeChecked.
                advTreeProject.AfterCheck -= new AdvTreeCellEventHandler(advTreeProject_AfterCheck);

                this.BuildAdvTreeProject(rootNode1, false);
                //【赋值Tag】
                this.InitNodeChecked(rootNode1);
                advTreeProject.AfterCheck += new AdvTreeCellEventHandler(advTreeProject_AfterCheck);

                //展开（过度展开可能查不到用户或者分派属性了）
                rootNode1.ExpandAll();

                // Back stays off on background login because the project page was removed.
                if (!_isLoginBackground)
                {
                    wizardPage3.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                }
                wizardPage3.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                wizardPage3.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;

                //加回列的自适应宽度
                columnHeader1.Width.AutoSize = true;
                columnHeader1.Width.AutoSizeMinHeader = true;

                //自动装载
                if (IsAuto)
                {
                    this.wizardPage3_NextButtonClick(null, null);
                }
            }
            else
            {
                // On failure, automatic mode hands over to SetButtonEnable4HelpButton; manual mode
                // only re-enables Back; background non-automatic mode leaves page 3 locked except
                // Cancel.
                if (IsAuto)
                {
                    this.SetButtonEnable4HelpButton();
                }
                else if (!_isLoginBackground)
                {
                    wizardPage3.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                }
            }
        }

        /// <summary>
        /// Shared between BuildAdvTreeProject and getchild: it is reset to true for each row, may
        /// be set false by the restriction check, and may be set back to true by getchild.
        /// </summary>
        private bool IsVisible = true;
        /// <summary>
        /// 获取所有子节点
        /// </summary>
        /// <param name="odr">父节点</param>
        /// <param name="dt">子节点</param>
        /// <param name="memberId">当前登录用户Id</param>
        private void getchild(DataRow odr, DataTable dt, string memberId)
        {
            DataRow[] list = dt.Select("F_ParentID='" + odr["F_ProjectTree_ID"].ToString() + "'");
            foreach (DataRow odr2 in list)
            {
                DataRow[] odrs = _dsProjectTreeAssign.Tables[0].Select("F_ProjectTree_ID='" + odr2["F_ProjectTree_ID"].ToString() + "'");
                // The match is a substring test on the '|'-joined executor IDs.
                if (odrs.Length > 0 && odrs[0]["F_Executor"].ToString().IndexOf(memberId) > -1)
                {
                    IsVisible = true;
                }
                if (!IsVisible)
                {
                    getchild(odr2, dt, memberId);
                }
            }

        }

        /// <summary>
        /// 该函数是非常的核心，请谨慎修改
        /// </summary>
        /// <param name="parent"></param>
        private void BuildAdvTreeProject(Node parent, bool isChecked)
        {
            string selectStr = "";
            string memberId = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
            // An empty key means the root, so parentless rows are selected.
            if (parent.DataKeyString == "")
            {
                selectStr = "F_ParentID='' or F_ParentID is NULL";
            }
            else
            {
                selectStr = "F_ParentID='" + parent.DataKeyString + "'";
            }

            foreach (DataRow odr in _dsProjectTree.Tables[0].Select(selectStr))
            {
                IsVisible = true;
                DataRow[] odrs = _dsProjectTreeAssign.Tables[0].Select("F_ProjectTree_ID='" + odr["F_ProjectTree_ID"].ToString() + "'");
                //经理级没有指定属性
                if (m_DataLayer.CurrentMemberDTO.F_Role > 2 && !isChecked && odr["F_Restriction"].ToString() == "1")
                {
                    if (odrs.Length > 0)
                    {
                        //判断指定工程师里有没有当前用户的ID
                        if (odrs[0]["F_Executor"].ToString().IndexOf(memberId) < 0)
                        {
                            // A hidden row's subtree is never built; for style-100 rows getchild
                            // may make the row visible again.
                            IsVisible = false;
                            if (odr["F_Style"].ToString() == 100.ToString())
                            {
                                getchild(odr, _dsProjectTree.Tables[0], memberId);
                            }
                        }
                    }
                    else
                    {
                        IsVisible = false;
                        if (odr["F_Style"].ToString() == 100.ToString())
                        {
                            getchild(odr, _dsProjectTree.Tables[0], memberId);
                        }
                    }
                }
                if (IsVisible)
                {
                    // Whether this node is checked; it becomes the isChecked argument of the
                    // recursive call for its children.
                    bool isChecked2 = false;
                    Node node = new Node(odr["F_Name"].ToString());
                    node.CheckBoxVisible = true;
                    // The key is the tree ID that the recursive call uses to select this node's
                    // children, and Tag keeps the whole source row.
                    node.DataKeyString = odr["F_ProjectTree_ID"].ToString();
                    //设置文件夹图片
                    node.Tag = odr;
                    // Style 100 rows get open and closed folder icons; every other style gets the
                    // drawer icon.
                    if (odr["F_Style"].ToString() == 100.ToString())
                    {
                        node.Image = Resource.folder_Close.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
                        node.ImageExpanded = Resource.folder_Open.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
                    }
                    else
                    {
                        node.Image = Resource.drawer.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
                    }

                    //文件名
                    Cell c = new Cell();
                    c.Text = odr["F_Name2"].ToString();
                    node.Cells.Add(c);

                    //【赋值指定属性】
                    if (odrs.Length > 0)
                    {
                        //工程师
                        c = new Cell();

                        // Executor IDs are stored '|'-separated, as GetNodeMemberText and
                        // GetParentsNodeMember split and join them.
                        c.TagString = odrs[0]["F_Executor"].ToString(); //存ID

                        #region 是否默认选中（work_station）

                        // A node is checked when it is assigned to the current member, otherwise
                        // it inherits the parent's check; in update mode a downloaded node is
                        // forced checked and disabled.
                        if (c.TagString.Contains(m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString()))
                        {
                            node.Checked = true;
                            isChecked2 = true;
                        }

                        if (!node.Checked)
                        {
                            if (isChecked)
                            {
                                node.Checked = true;
                                isChecked2 = true;
                            }
                        }

                        // _downloadedCabinets is read only when _isUpdate is true, because of the
                        // short-circuit &&.
                        if (this._isUpdate && this._downloadedCabinets.Contains(odr["F_ProjectTree_ID"].ToString()))
                        {
                            node.Enabled = false;
                            node.Checked = true;
                            isChecked2 = true;
                        }
                        #endregion

                        // Shows the ancestors' executors in gray and this node's own executors in
                        // blue.
                        c.Text = GetNodeMemberText(GetParentsNodeMember(parent), c.TagString);

                        node.Cells.Add(c);

                        //完成日期
                        string dateStr = odrs[0]["F_Plan_Finish_Time"].ToString();
                        // A non-empty date is reformatted to yyyy-MM-dd; an empty one stays empty.
                        if (dateStr != "")
                        {
                            dateStr = DateTime.Parse(dateStr).ToString("yyyy-MM-dd");
                        }
                        c = new Cell(dateStr);
                        c.TagString = "F_Plan_Finish_Time";
                        node.Cells.Add(c);

                        //依赖文件
                        string memberStr = odrs[0]["F_Execute_Desc"].ToString();
                        // When the description is longer than 36 characters, its first 36
                        // characters are taken as a member ID and replaced by that member's
                        // nickname; Replace swaps every occurrence of that substring.
                        if (memberStr.Length > 36)
                        {
                            memberStr = memberStr.Replace(memberStr.Substring(0, 36), GetNickNameByMemberID(memberStr.Substring(0, 36)));
                        }
                        node.Cells.Add(new Cell(memberStr));

                        //备注
                        c = new Cell(odrs[0]["F_Remark"].ToString());
                        c.TagString = "F_Remark";
                        node.Cells.Add(c);
                    }
                    else
                    {
                        //【默认选择顶层节点】
                        if (isChecked)
                        {
                            node.Checked = true;
                            isChecked2 = true;
                        }

                        //没有指派的节点工程师和检查者设为上级用户的
                        //工程师
                        c = new Cell();
                        c.TagString = "";
                        c.Text = GetNodeMemberText(GetParentsNodeMember(parent), c.TagString);

                        node.Cells.Add(c);

                        //完成日期
                        c = new Cell();
                        c.TagString = "F_Plan_Finish_Time";
                        node.Cells.Add(c);

                        //依赖文件
                        node.Cells.Add(new Cell());

                        //备注
                        c = new Cell();
                        c.TagString = "F_Remark";
                        node.Cells.Add(c);
                    }

                    // The node is attached before recursing, so GetParentsNodeMember can walk up
                    // through it when its children are built.
                    parent.Nodes.Add(node);


                    //递归
                    this.BuildAdvTreeProject(node, isChecked2);
                }
            }
        }

        /// <summary>
        /// Builds markup for the executor cell in two passes. Ancestor IDs not found in ids (by
        /// substring test) are added in gray, then the node's own IDs in blue; IDs missing from the
        /// member table are skipped. Example: ancestors "A|B" and ids "B" give gray A then blue B.
        /// Duplicate ancestor IDs appear once for each time they occur.
        /// </summary>
        private string GetNodeMemberText(string idsParents, string ids)
        {
            string menberText = "";

            // RemoveEmptyEntries drops the blanks left by unassigned ancestors, whose TagString is
            // empty.
            string[] idParentArry = idsParents.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            DataRow[] odrParents;
            //先查未执行成员的
            foreach (string idParent in idParentArry)
            {
                if (ids.IndexOf(idParent) < 0)
                {
                    odrParents = _dsMember.Tables[0].Select("F_Member_ID='" + idParent + "'");
                    if (odrParents.Length > 0)
                    {
                        menberText += "<font color=\"gray\"><u>" + odrParents[0]["F_NickName"].ToString() + "</u></font> ";
                    }
                }
            }
            //再查执行成员的
            idParentArry = ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            DataRow[] odrs;
            foreach (string id in idParentArry)
            {
                odrs = _dsMember.Tables[0].Select("F_Member_ID='" + id + "'");
                if (odrs.Length > 0)
                {
                    menberText += "<font color=\"blue\"><u>" + odrs[0]["F_NickName"].ToString() + "</u></font> ";
                }
            }
            return menberText.Trim();// 去掉前后空格
        }

        /// <summary>
        /// 获取父节点工程师列表
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private string GetParentsNodeMember(Node parent)
        {

            string ids = "";

            // Walks from the given node up to, but not including, level 0, so the root adds
            // nothing. Only nodes with more than three cells have an executor cell at index 2.
            // Example: parent "B|C" under grandparent "A" gives "B|C|A", nearest first.
            while (parent != null && parent.Level > 0)
            {
                if (parent.Cells.Count > 3)
                {
                    ids += parent.Cells[2].TagString + "|";
                }
                //返回上一级节点
                parent = parent.Parent;
            }
            ids = ids.TrimEnd(new char[] { '|' });

            return ids;
        }

        /// <summary>
        /// 设置节点选择状态，并向上反馈选择
        /// </summary>
        private void SetNodeChecked(Node node, bool isFeedback2Parent)
        {
            //向下设置Node
            foreach (Node n in node.Nodes)
            {
                //可见不为必需条件，放松修改为可用项才为必需
                if (n.Visible && n.Enabled)
                {
                    n.Checked = node.Checked;
                    this.SetNodeChecked(n, false);
                }
            }

            if (isFeedback2Parent)
            {
                //兄归为父，反馈向上
                for (Node n = node.Parent; n != null; n = n.Parent)
                {
                    // An ancestor becomes checked only when all of its children are checked,
                    // hidden and disabled ones included; otherwise it is unchecked.
                    bool hasNotChecked = false;
                    foreach (Node nn in n.Nodes)
                    {
                        if (!nn.Checked)
                            hasNotChecked = true;
                    }

                    n.Checked = !hasNotChecked;
                }
            }

        }

        /// <summary>
        /// 初始化标记父与子状态一致性
        /// 后续按此条件向上设置，向下选择节点
        /// </summary>
        /// <param name="node"></param>
        private void InitNodeChecked(Node node)
        {
            if (node.Nodes.Count > 0)
            {
                //兄弟节点默认值个性化处理
                bool isSomeOrAllChecked = false;
                bool isSomeEnabled = false;
                foreach (Node n in node.Nodes)
                {
                    //需要继续向下处理
                    if (n.Nodes.Count > 0)
                        this.InitNodeChecked(n);

                    // The flag with this name is set when any child is unchecked.
                    if (!n.Checked)
                    {
                        isSomeOrAllChecked = true;
                    }

                    if (n.Enabled)
                    {
                        isSomeEnabled = true;
                    }
                }

                if (!isSomeOrAllChecked)
                    node.Checked = true;

                if (!isSomeEnabled)
                {
                    node.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Marks that the checkbox itself changed, so the NodeClick that follows the same click
        /// does not toggle the node again.
        /// </summary>
        private void advTreeProject_AfterCheck(object sender, AdvTreeCellEventArgs e)
        {
            //有checkbox选中事件
            IsCheck = true;
            // Detaching during propagation stops the check changes made by SetNodeChecked from
            // re-entering this handler.
            advTreeProject.AfterCheck -= new AdvTreeCellEventHandler(this.advTreeProject_AfterCheck);
            // The changed cell's parent is the node whose checkbox was clicked.
            this.SetNodeChecked(e.Cell.Parent, true);
            advTreeProject.AfterCheck += new AdvTreeCellEventHandler(this.advTreeProject_AfterCheck);
        }

        /// <summary>
        /// A click on the row outside the checkbox toggles the check. An unchecked node becomes
        /// checked; a checked enabled node becomes unchecked; a checked disabled node stays
        /// checked.
        /// </summary>
        private void advTreeProject_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            //没有checkbox选中事件
            if (!this.IsCheck)
            {
                if (!advTreeProject.SelectedNode.Checked)
                {
                    advTreeProject.SelectedNode.Checked = true;
                }
                else
                {
                    if (!advTreeProject.SelectedNode.Enabled)
                    {
                        advTreeProject.SelectedNode.Checked = true;
                    }
                    else
                    {
                        advTreeProject.SelectedNode.Checked = false;
                    }
                }
            }

            // Reset for every click, so the next plain row click toggles again.
            this.IsCheck = false;
        }
    }
}
