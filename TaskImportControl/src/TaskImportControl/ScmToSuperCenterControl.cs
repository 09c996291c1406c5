/*
 * Lets a user pick cabinets of one project and submit their local bill-of-materials rows to a
 * remote shared center, after a three-way comparison with the latest version already submitted
 * there. Init stores the sign-in data and starts backgroundWorker1, which signs in and keeps
 * copies of the project, tree, assignment, latest-version and member data sets. Its completion
 * handler builds advTree1 from folder and cabinet rows, and SetupVersionNode hangs diff child
 * nodes under each cabinet. Checking nodes keeps _checkedNodeList in step, and btnOK starts
 * backgroundWorker2, which turns each checked cabinet's diff nodes into one XML row, uploads them
 * and raises UpdateBoms for changed cabinets. Selecting a tree node sums the rows of every cabinet
 * under it into _CabinetDict and fills superGridControl1, filtered by the search box, the
 * material-type combo and chkShowPrice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.Utils;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.SuperGrid;

namespace TaskImportControl
{
    public partial class ScmToSuperCenterControl : UserControl
    {
        /// <summary>
        /// Comes from DataLayer.getInstance in Init and serves the whole control: sign-in, each
        /// remote fetch, the current member used to stamp rows, and the final upload.
        /// </summary>
        private DataLayer m_DataLayer;
        /// <summary>
        /// The tenant, login and password are kept only so backgroundWorker1_DoWork can pass them
        /// to GetTicket on its worker thread.
        /// </summary>
        private string _F_Tenant_Login_ID;
        private string _F_Login_ID;
        private string _F_Password;
        /// <summary>
        /// Member rows (F_Member_ID, F_NickName) used by GetNodeMemberText and
        /// GetNickNameByMemberID to turn stored member ids into display names.
        /// </summary>
        private DataSet _dsMember;
        /// <summary>
        /// Snapshot of the remote project; DoWork only checks that its first table has at least one
        /// row before going on.
        /// </summary>
        private DataSet _dsOneProject;
        /// <summary>
        /// Remote tree rows keyed by F_ProjectTree_ID. AddCabinetNode, backgroundWorker2 and
        /// LoadModelSummarizeDB read cabinet number, approval flag, parent link and F_Price2 from
        /// it.
        /// </summary>
        private DataSet _dsProjectTree;
        /// <summary>
        /// Remote assignment rows, one looked up per tree id. Their '|'-separated F_Executor lists
        /// and the cabinet's own plan date and remark fill the executor, date and remark cells.
        /// </summary>
        private DataSet _dsProjectTreeAssign;
        /// <summary>
        /// The latest submitted version per cabinet. Its F_BOM_XML is parsed by GetdtBOMNet as the
        /// remote side of the comparison, and its submitter fields fill the submit-info cell.
        /// </summary>
        private DataSet _dsBomListLatestVersion;
        /// <summary>
        /// Result of GetAllCabinetList taken during loading. It stays null when that event has no
        /// subscriber, and only cabinets found in both this set and the remote tree are asked for
        /// in the latest-version request.
        /// </summary>
        private DataSet _dsAllLocalCabinets;
        /// <summary>
        /// Used as a filter value and passed to GetProjectTree. In backgroundWorker2 it goes
        /// through new Guid(...), so it has to be a Guid string or the upload step throws.
        /// </summary>
        private string _F_Project_ID;
        private string _F_Name;
        /// <summary>
        /// When true, the completion handler checks rootNode once the tree is built.
        /// </summary>
        private bool _isCheckAll;
        /// <summary>
        /// Selects the F_Submit_From value written for every cabinet in backgroundWorker2. With 0
        /// it is 2 or 3 depending on GlobalDefines.IsShowPrice2, with 1 it is 3, and with any other
        /// value it is 0.
        /// </summary>
        private int _tpye;
        /// <summary>
        /// The cabinet nodes currently checked, kept without duplicates by SetNodeChecked.
        /// backgroundWorker2 uploads exactly these nodes, so a cabinet checked some other way than
        /// through SetNodeChecked is not sent.
        /// </summary>
        private List<Node> _checkedNodeList = new List<Node>();
        /// <summary>
        /// Set from Init. It decides whether the F_Marked_Price grid column and the marked-price
        /// column in diff and conflict headers are visible.
        /// </summary>
        private bool _IsShowMarkedPrice = false;
        /// <summary>
        /// Only builds the designer controls; nothing loads until Init is called.
        /// </summary>
        public ScmToSuperCenterControl()
        {
            InitializeComponent();
            // Turns off dropping onto the tree, which InitializeComponent had set to true.
            this.advTree1.AllowDrop = false;
        }

        /// <summary>
        /// Entry point for the host. A call made while backgroundWorker1 is still running is
        /// ignored completely, so none of its arguments take effect. Every field is assigned before
        /// RunWorkerAsync, because DoWork reads them from its own thread.
        /// </summary>
        public void Init(string F_Tenant_Login_ID, string F_Login_ID, string F_Password
            , int tpye, string F_Project_ID, string F_Name, string ServerURL, bool isCheckAll,bool IsShowMarkedPrice,
            GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom,string F_DogID)
        {
            if (!backgroundWorker1.IsBusy)
            {
                _IsShowMarkedPrice = IsShowMarkedPrice;
                _F_Tenant_Login_ID = F_Tenant_Login_ID;
                _F_Login_ID = F_Login_ID;
                _F_Password = F_Password;
                _tpye = tpye;
                // The data layer instance is built from the server URL, submit source and F_DogID
                // given here. Each later remote call goes through it.
                m_DataLayer = DataLayer.getInstance(ServerURL, SoftwareSubmitFrom, F_DogID);
                _F_Project_ID = F_Project_ID;
                _F_Name = F_Name;
                _isCheckAll = isCheckAll;
                // OK stays disabled until the completion handler has built the tree successfully.
                btnOK.Enabled = false;

                //共享中心物料类型控件
                LoadMaterialTypeData();
                // Shows the grid header markup set in the designer, as a loading notice.
                // DataTypeFillSuperGridControl hides it on the first fill.
                superGridControl1.PrimaryGrid.Header.Visible = true;
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 获得删除的元件与附件
        /// </summary>
        [Browsable(true), Category("其他"), Description("获得删除的元件与附件")]
        public event MyGetDataSetEventHandler GetDelBoms;

        /// <summary>
        /// Starts as a DataSet with no tables, and SetupVersionNode and SetConflictNode check
        /// Tables.Count before using it. If GetDelBoms has a subscriber, the completion handler
        /// replaces it before any cabinet is compared.
        /// </summary>
        private DataSet _dsDelBoms = new DataSet();

        /// <summary>
        /// 获得所有屏柜
        /// </summary>
        [Browsable(true), Category("其他"), Description("获得所有屏柜")]
        public event MyGetDataSetEventHandler GetAllCabinetList;

        /// <summary>
        /// 更新元件
        /// </summary>
        [Browsable(true), Category("其他"), Description("更新元件")]
        public event MySetDataSetEventHandler UpdateBoms;

        /// <summary>
        /// Runs on the BackgroundWorker thread and performs the remote loads in a fixed order:
        /// sign-in, project, tree, assignments, latest versions, members. Each later request
        /// depends on the earlier ones succeeding. On the first failure it shows a message and sets
        /// Result to false, and the completion handler then raises Close instead of building the
        /// tree.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Signs in with the stored credentials and the data layer's own _EncryptString. Any
            // result other than success is mapped to a message below, and loading stops.
            DataLayerResult result = m_DataLayer.GetTicket(_F_Tenant_Login_ID, _F_Login_ID, _F_Password, m_DataLayer._EncryptString, false, true);
            if (result != DataLayerResult.success)
            {
                // Each known failure code has its own message; every other non-success code falls
                // through to the generic connection-failure message.
                switch (result)
                {
                    case DataLayerResult.AccountDisabled:
                        MyMessageBox1.MessageBoxShowError("该用户已经锁定！");
                        break;
                    case DataLayerResult.OutOfLicense:
                        MyMessageBox1.MessageBoxShowError("超出授权人数！");
                        break;
                    case DataLayerResult.OutOfValidPeriod:
                        MyMessageBox1.MessageBoxShowError("超出授权日期！");
                        break;
                    case DataLayerResult.UserNotExistOrPasswordIncorrect:
                        MyMessageBox1.MessageBoxShowError("用户名或密码不正确。");
                        break;
                    case DataLayerResult.MemberAuthorityNotenough:
                        MyMessageBox.MessageBoxShowError("没有权限使用该软件！");
                        break;
                    case DataLayerResult.LoadCryptKITError:
                        MyMessageBox1.MessageBoxShowError("加密狗ID不正确！");
                        break;
                    case DataLayerResult.DogDataError:
                        MyMessageBox1.MessageBoxShowError("软件未授权使用！");
                        break;
                    case DataLayerResult.DogHasNotBeenExisted:
                        MyMessageBox1.MessageBoxShowError("请插入加密狗！");
                        break;
                    default:
                        MyMessageBox1.MessageBoxShowError("连接共享中心服务器失败！");
                        break;
                }
                e.Result = false;
                return;
            }
            // The project must be fetched before the tree calls below, which use the same
            // _F_Project_ID.
            if (m_DataLayer.GetOneProject(_F_Project_ID) != DataLayerResult.success)
            {
                MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "失败！");
                e.Result = false;
                return;
            }
            // The data layer's property is copied right away, so later fetches through the same
            // instance cannot change what this control reads.
            _dsOneProject = m_DataLayer.DsOneProject.Copy();
            // A successful fetch with no rows is handled as a failure: the project is not known to
            // the shared center, so there is nothing to compare or submit against.
            if (_dsOneProject.Tables[0].Rows.Count == 0)
            {
                MyMessageBox1.MessageBoxShowError("该" + CommonDefine.project_Title + "不是通过共享中心导出的"
                    + CommonDefine.project_Title + "或者该" + CommonDefine.project_Title + "已从共享中心删除，无法导入共享中心，请查看！");
                e.Result = false;
                return;
            }

            // Gets the remote tree, which AddCabinetNode uses to find each cabinet's number,
            // approval state and parent chain.
            if (m_DataLayer.GetProjectTreeList(_F_Project_ID) != DataLayerResult.success)
            {
                MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "的树列表失败！");
                e.Result = false;
                return;
            }
            _dsProjectTree = m_DataLayer.DsProjectTree.Copy();
            // Gets the assignment rows. Without them the executor, plan date and remark cells
            // cannot be filled, so loading stops on failure.
            if (m_DataLayer.GetProjectTreeAssignList(_F_Project_ID) != DataLayerResult.success)
            {
                MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "指定列表失败！");
                e.Result = false;
                return;
            }
            _dsProjectTreeAssign = m_DataLayer.DsProjectTreeAssign.Copy();

            // Collects the ids of local cabinets that also exist in the remote tree, so only those
            // cabinets' latest versions are requested. With no GetAllCabinetList subscriber the
            // list stays empty and the request below is still made.
            List<string> FProjectTreeIDs = new List<string>();
            if (GetAllCabinetList != null)
            {
                // The event is raised from the worker thread, so the subscriber runs there as
                // well.
                _dsAllLocalCabinets = GetAllCabinetList(null);
                foreach (DataRow dr in _dsAllLocalCabinets.Tables[0].Rows)
                {
                    // The filter string is built by quoting the id. An id that contains a single
                    // quote would break the expression.
                    if (_dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + dr["F_ProjectTree_ID"].ToString() + "'").Length > 0)
                    {
                        FProjectTreeIDs.Add(dr["F_ProjectTree_ID"].ToString());
                    }
                }
            }

            // Gets one latest-version row per requested cabinet. A cabinet with no row here is
            // shown as submittable and gets no diff children.
            if (m_DataLayer.GetProjectTreeBomListLatestVersion(_F_Project_ID, FProjectTreeIDs.ToArray()) != DataLayerResult.success)
            {
                MyMessageBox1.MessageBoxShowError("获取已提交的BOM信息失败！");
                e.Result = false;
                return;
            }
            _dsBomListLatestVersion = m_DataLayer.DsBomListLatestVersion.Copy();
            // Members are loaded last. Every display-name lookup done while building the tree
            // needs _dsMember.
            if (m_DataLayer.GetMemberList() != DataLayerResult.success)
            {
                MyMessageBox1.MessageBoxShowError("获取用户数据失败！");
                e.Result = false;
                return;
            }
            _dsMember = m_DataLayer.DsMember.Copy();
            e.Result = true;
        }

        /// <summary>
        /// Runs after DoWork finishes, back on the thread that started the worker. Column
        /// visibility is set first, on both success and failure, from the global price flags and
        /// _IsShowMarkedPrice.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            chkShowPrice.Visible = GlobalDefines.IsShowCompleteFee;
            superGridControl1.PrimaryGrid.Columns["F_Marked_Price"].Visible = _IsShowMarkedPrice;
            // The amount column is hidden in every case here; the same value is still computed for
            // each grid row.
            superGridControl1.PrimaryGrid.Columns["F_TotalPrice"].Visible = false;
            superGridControl1.PrimaryGrid.Columns["F_Discount"].Visible = GlobalDefines.IsShowPrice2;
            superGridControl1.PrimaryGrid.Columns["F_Market_Price"].Visible = GlobalDefines.IsShowPrice;
            superGridControl1.PrimaryGrid.Columns["F_Cost_Price"].Visible = GlobalDefines.IsShowPrice2;
            // Both difference columns need market price and cost price, so they are shown only
            // when both price flags are on.
            if (GlobalDefines.IsShowPrice && GlobalDefines.IsShowPrice2)
            {
                superGridControl1.PrimaryGrid.Columns["F_difference_Price"].Visible = true;
                superGridControl1.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = true;
            }
            else
            {
                superGridControl1.PrimaryGrid.Columns["F_difference_Price"].Visible = false;
                superGridControl1.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = false;
            }
            superGridControl1.PrimaryGrid.Columns["T_Supplier"].Visible = GlobalDefines.IsShowPrice2;

            // Result is true only if every step in DoWork succeeded.
            if ((bool)e.Result)
            {
                btnOK.Enabled = false;
                rootNode.Text = _F_Name;
                rootNode.Expanded = true;
                rootNode.Image = Resource.Document.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                // Deleted local rows must be in place before the tree is built, because
                // SetupVersionNode reads _dsDelBoms to tell local deletions from remote additions.
                if (GetDelBoms != null)
                {
                    _dsDelBoms = GetDelBoms(null);
                }
                DataSet dsSub;
                // The host's GetProjectTree gets the project id and returns the top-level tree
                // rows; AddFolderNode then calls it again with each folder's own id.
                if (GetProjectTree != null)
                {
                    dsSub = GetProjectTree(_F_Project_ID);
                }
                else
                {
                    dsSub = new DataSet();
                }
                // Any exception while the tree is built, such as an unparsable F_Style or approval
                // flag, is shown and Close is raised. The statements after the catch still run.
                try
                {
                    foreach (DataRow dr in dsSub.Tables[0].Rows)
                    {
                        AddFolderNode(rootNode, dr);
                    }
                }
                catch (Exception ex)
                {
                    MyMessageBox1.MessageBoxShowError(ex.Message);
                    if (Close != null)
                    {
                        Close(null, null);
                    }
                }
                // The placeholder node hosts the loading label from the designer. It is hidden
                // once the real nodes exist, and rootNode, hidden in the designer, is shown.
                node1.Visible = false;
                // Column auto-size is enabled only after all cabinet cells have been added.
                columnHeader1.Width.AutoSizeMinHeader = true;
                columnHeader1.Width.AutoSize = true;
                rootNode.Visible = true;
                btnOK.Enabled = true;
                // Selects rootNode so the handlers that read advTree1.SelectedNode, such as the
                // filter and combo handlers, have a node to work from.
                advTree1.SelectedNode = rootNode;

                // Passes the data layer and _tpye to the notification panel. backgroundWorker2
                // later reads the recipient from its textBoxXSendTo.Tag.
                messageControl1.Initialize(m_DataLayer, _tpye);
                // When the host asks for everything to be checked, the root starts checked.
                if (_isCheckAll)
                {
                    rootNode.Checked = true;
                }
            }
            else
            {
                // On failure the host is told to close this control; the tree stays in its loading
                // state.
                if (Close != null)
                {
                    Close(null, null);
                }
            }
        }

        /// <summary>
        /// Recursive builder. A row whose F_Style equals the folder style becomes an expandable
        /// folder node, and its children are loaded through GetProjectTree with this row's
        /// F_ProjectTree_ID. The folder is attached to its parent only after its whole subtree is
        /// built. Rows of other styles are handed to AddCabinetNode.
        /// </summary>
        private void AddFolderNode(Node parent, DataRow drTree)
        {
            // F_Style has to hold an integer; int.Parse throws on empty or non-numeric text, and
            // the completion handler's catch reports that.
            int intStyle = int.Parse(drTree["F_Style"].ToString());
            if (intStyle == (int)CabinetStyle.folder)
            {

                Node node = new Node();
                node.Text = drTree["F_Name"].ToString();
                node.Expanded = true;
                // The "folder" and "cabinet" keys let SetNodeChecked, HasCabinetNodeChecked and
                // GetSubCabinetNode tell tree levels apart from the diff child nodes, which carry
                // other keys.
                node.DataKeyString = "folder";
                if (intStyle == (int)CabinetStyle.folder)
                {
                    node.Image = Resource.folder.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                }

                node.CheckBoxVisible = true;

                // Children are fetched by this folder's id, so the recursion follows the host's
                // tree one level at a time.
                DataSet dsSub = GetProjectTree(drTree["F_ProjectTree_ID"].ToString());
                foreach (DataRow dr in dsSub.Tables[0].Rows)
                {
                    AddFolderNode(node, dr);
                }

                // The folder is added after its children, so it appears under its parent with its
                // subtree already complete.
                parent.Nodes.Add(node);
            }
            else if (intStyle >= 0 || intStyle <= 8)
            {
                // Non-folder rows become cabinet leaves of the tree.
                AddCabinetNode(parent, drTree);
            }
            else
            {
                throw new Exception("发现其他类型的屏柜，请修改程序。");
            }
        }

        /// <summary>
        /// Builds one cabinet node with one cell for each advTree1 column, in the order the
        /// designer added them: second name, number, executors, plan date, submit info, remark and
        /// status. Cabinets found in the remote tree get a diff against their latest submitted
        /// version unless approved. Cabinets missing remotely are disabled and greyed.
        /// </summary>
        private void AddCabinetNode(Node parent, DataRow drCabinet)
        {
            Node node = new Node();
            node.Text = drCabinet["F_Name"].ToString();
            node.Expanded = true;
            node.Image = Resource.drawer.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            // The local cabinet row is kept in Tag. backgroundWorker2 and GetSubCabinetNode read
            // F_ProjectTree_ID from it.
            node.Tag = drCabinet;
            node.DataKeyString = "cabinet";
            node.CheckBoxVisible = true;
            // The node text fills the first column; this cell goes into the second.
            node.Cells.Add(new Cell(drCabinet["F_Name2"].ToString()));
            // Looks the cabinet up in the remote tree by id. No match sends it to the disabled
            // branch at the end.
            DataRow[] drTree = _dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + drCabinet["F_ProjectTree_ID"].ToString() + "'");
            if (drTree.Length > 0)
            {
                //数量
                Cell cell = new Cell(drTree[0]["F_Number"].ToString());
                cell.Name = "F_Number";
                node.Cells.Add(cell);
                //审批情况
                bool F_Is_Approved = bool.Parse(drTree[0]["F_Is_Approved"].ToString());
                if (F_Is_Approved)
                {
                    // A disabled node is skipped by SetNodeChecked's cascade and cannot be checked
                    // by the user, so approved cabinets never reach _checkedNodeList.
                    node.Enabled = false;
                }
                //指派给
                List<string> executors = new List<string>();
                // Walks from the cabinet up through each F_ParentID to the top of the remote tree.
                // At each level the ids in the first assignment row are merged into one list
                // without duplicates. Example: cabinet "a|b" under a folder with "b|c" gives a, b,
                // c. The loop ends at the row whose F_ParentID is empty.
                while (true)
                {
                    DataRow[] drsAssign = _dsProjectTreeAssign.Tables[0].Select("F_ProjectTree_ID='" + drTree[0]["F_ProjectTree_ID"].ToString() + "'");
                    if (drsAssign.Length > 0)
                    {
                        // An empty executor field adds nothing but does not stop the walk upward.
                        if (drsAssign[0]["F_Executor"].ToString() != "")
                        {
                            string[] arrExecutors = drsAssign[0]["F_Executor"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string F_Member_ID in arrExecutors)
                            {
                                if (!executors.Contains(F_Member_ID))
                                {
                                    executors.Add(F_Member_ID);
                                }
                            }
                        }
                    }
                    if (drTree[0]["F_ParentID"].ToString() == "")
                    {
                        break;
                    }
                    // Moves one level up; the next pass looks up that level's assignment.
                    drTree = _dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + drTree[0]["F_ParentID"].ToString() + "'");
                }
                // Joins the ids with '|' and trims the trailing one; "a", "b" gives "a|b", and an
                // empty list gives "".
                string strExecutors = "";
                foreach (string memberID in executors)
                {
                    strExecutors = strExecutors + memberID + "|";
                }
                strExecutors = strExecutors.Trim(new char[] { '|' });
                string NodeMemberText = GetNodeMemberText(strExecutors);
                node.Cells.Add(new Cell(NodeMemberText));
                //计划完成日期、备注
                string F_Remark = "";
                // Plan date and remark come only from the cabinet's own assignment row, not from
                // ancestors as the executors do.
                DataRow[] drsOwnAssign = _dsProjectTreeAssign.Tables[0].Select("F_ProjectTree_ID='" + drCabinet["F_ProjectTree_ID"].ToString() + "'");
                if (drsOwnAssign.Length > 0)
                {
                    if (drsOwnAssign[0]["F_Plan_Finish_Time"].ToString() != "")
                    {
                        // The stored date is parsed with the current culture and shown as
                        // yyyy-MM-dd.
                        DateTime PlanFinishTime = DateTime.Parse(drsOwnAssign[0]["F_Plan_Finish_Time"].ToString());
                        node.Cells.Add(new Cell(PlanFinishTime.ToString("yyyy-MM-dd")));
                    }
                    else //让无计划完成日期的 右边部分背景色一样
                        node.Cells.Add(new Cell());
                    F_Remark = drsOwnAssign[0]["F_Remark"].ToString();
                }
                else //让无计划完成日期的 右边部分背景色一样
                    node.Cells.Add(new Cell());
                //比较
                bool needAlert = false, needWarning = false;
                // The diff is built only when a latest version exists and the cabinet is not
                // approved. needAlert and needWarning come back from SetupVersionNode and decide
                // the status below.
                DataRow[] drsLatest = _dsBomListLatestVersion.Tables[0].Select("F_ProjectTree_ID='" + drCabinet["F_ProjectTree_ID"].ToString() + "'");
                if (drsLatest.Length > 0)
                {
                    if (!F_Is_Approved)
                    {
                        SetupVersionNode(node, drCabinet["F_ProjectTree_ID"].ToString(), drsLatest[0], ref needAlert, ref needWarning);
                    }
                    // The submitter is shown by nickname, or by raw member id if no nickname is
                    // found, followed by the stored submit time.
                    string submitInfo = GetNickNameByMemberID(drsLatest[0]["F_Submit"].ToString());
                    submitInfo = submitInfo + " " + drsLatest[0]["F_Submit_Time"].ToString();
                    // F_Submit_From codes 1, 2 and 3 each add a fixed label, and any other value,
                    // empty included, adds the unknown-method label.
                    switch (drsLatest[0]["F_Submit_From"].ToString())
                    {
                        case "1":
                            submitInfo += " 用报价";
                            break;
                        case "2":
                            submitInfo += " 用料单";
                            break;
                        case "3":
                            submitInfo += " 用图纸";
                            break;
                        default:
                            submitInfo += " 用未知方式";
                            break;
                    }
                    submitInfo += "提交";
                    node.Cells.Add(new Cell(submitInfo));
                }
                else //让上一个版本右部分背景色一样
                {
                    node.Cells.Add(new Cell());
                }
                //备注
                node.Cells.Add(new Cell(F_Remark));

                // The status cell is chosen by priority: approved, then conflict alert in red,
                // then warning in brown, then submittable. Example: a cabinet with one conflict
                // and one remote addition has both flags set, and the red alert wins.
                if (F_Is_Approved)
                {
                    node.Cells.Add(new Cell("已审批"));
                    node.Style = new DevComponents.DotNetBar.ElementStyle(Color.Gray);
                }
                else if (needAlert)
                {
                    node.Style = new DevComponents.DotNetBar.ElementStyle(Color.Red);
                    node.Tooltip = "注意！该屏柜已更新，直接提交将导致冲突，请选择正确的结果后再提交！";
                    node.Cells.Add(new Cell(node.Tooltip));
                }
                else if (needWarning)
                {
                    node.Style = new DevComponents.DotNetBar.ElementStyle(Color.Brown);
                    node.Tooltip = "注意！该屏柜已更新，提交后将更新本地文件！";
                    node.Cells.Add(new Cell(node.Tooltip));
                }
                else
                {
                    // A cabinet with neither flag shows no expand button. Its diff children stay
                    // attached for GetDSBomsAll to read.
                    node.ExpandVisibility = eNodeExpandVisibility.Hidden;
                    node.Cells.Add(new Cell("可以提交"));
                }

            }
            else
            {
                // This cabinet has no row in the remote tree, so it is disabled and its number
                // comes from the local row. Four empty cells keep the status in the last column.
                node.Enabled = false;
                Cell cell = new Cell(drCabinet["F_Number"].ToString());
                cell.Name = "F_Number";
                node.Cells.Add(cell);
                node.Cells.Add(new Cell());
                node.Cells.Add(new Cell());
                node.Cells.Add(new Cell());
                node.Cells.Add(new Cell());
                node.Cells.Add(new Cell(CommonDefine.project_Title + "中不存在"));
                node.Style = new DevComponents.DotNetBar.ElementStyle(Color.Gray);
            }
            // Each cabinet is attached to its parent folder or to rootNode only after all its
            // cells and diff children are in place.
            parent.Nodes.Add(node);
        }

        /// <summary>
        /// Turns a '|'-separated id list into space-separated nicknames wrapped in blue underline
        /// markup for the node cell. Ids with no member row are dropped, so "a|x" with only a known
        /// gives one entry, and "" gives "".
        /// </summary>
        private string GetNodeMemberText(string ids)
        {
            string MemberText = "";
            string[] MemberIDs = ids.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string ID in MemberIDs)
            {
                DataRow[] rows = _dsMember.Tables[0].Select("F_Member_ID='" + ID + "'");
                if (rows.Length > 0)
                {
                    DataRow dr = rows[0];
                    MemberText = MemberText + "<font color=\"blue\"><u>" + dr["F_NickName"].ToString() + "</u></font> ";
                }
            }
            MemberText = MemberText.Trim();
            return MemberText;
        }

        /// <summary>
        /// Returns the member's nickname. When there is no matching member or the nickname is
        /// empty, the id itself comes back, so an empty id yields "".
        /// </summary>
        private string GetNickNameByMemberID(string F_Member_ID)
        {
            string FNickName = "";
            DataRow[] rows = _dsMember.Tables[0].Select("F_Member_ID = '" + F_Member_ID + "'");
            if (rows.Length > 0)
            {
                FNickName = rows[0]["F_NickName"].ToString();
            }
            if (FNickName != "")
            {
                return FNickName;
            }
            else
            {
                return F_Member_ID;
            }
        }

        /// <summary>
        /// Keeps check states and _checkedNodeList consistent after a check change, in three steps.
        /// A cabinet with a visible checkbox is added to or removed from the list. The state is
        /// pushed down to enabled children that have checkboxes, recursing with isFeedback2Parent
        /// false so only the first call walks upward. Then each ancestor is recomputed from its
        /// children.
        /// </summary>
        private void SetNodeChecked(Node node, bool isFeedback2Parent)
        {
            if (node.DataKeyString != null && node.DataKeyString == "cabinet" && node.CheckBoxVisible)
            {
                // The list is a set in effect: Contains guards against adding the same cabinet
                // twice or removing one that is absent.
                if (node.Checked)
                {
                    if (!_checkedNodeList.Contains(node))
                    {
                        _checkedNodeList.Add(node);
                    }
                }
                else
                {
                    if (_checkedNodeList.Contains(node))
                    {
                        _checkedNodeList.Remove(node);
                    }
                }
            }
            foreach (Node sn in node.Nodes)
            {
                // Disabled nodes (approved or missing cabinets) and nodes without checkboxes, such
                // as the diff carriers and conflict groups, are left as they are. The radio
                // choices inside conflict groups therefore keep their state when a cabinet is
                // toggled.
                if (sn.CheckBoxVisible && sn.Enabled)
                {
                    sn.Checked = node.Checked;
                    SetNodeChecked(sn, false);
                }
            }
            if (isFeedback2Parent)
            {
                // Each ancestor becomes checked only when every child is checked. Example: a
                // folder with cabinets A, B and an approved C that stays unchecked never becomes
                // checked, even with A and B checked.
                for (Node p = node.Parent; p != null; p = p.Parent)
                {
                    // The walk stops at the first ancestor without a checkbox. For a conflict
                    // radio choice that is its group node, so choosing one option never changes
                    // the cabinet's check.
                    if (!p.CheckBoxVisible)
                    {
                        break;
                    }
                    bool hasUnChecked = false;
                    foreach (Node pn in p.Nodes)
                    {
                        if (!pn.Checked)
                        {
                            hasUnChecked = true;
                        }
                    }
                    p.Checked = !hasUnChecked;
                }
            }
        }

        /// <summary>
        /// Detaches itself while SetNodeChecked changes Checked on other nodes, so those changes do
        /// not re-enter this handler, and reattaches afterwards. The node passed in is the one that
        /// owns the clicked checkbox cell.
        /// </summary>
        private void advTree1_AfterCheck(object sender, AdvTreeCellEventArgs e)
        {
            advTree1.AfterCheck -= new AdvTreeCellEventHandler(advTree1_AfterCheck);
            SetNodeChecked(e.Cell.Parent, true);

            advTree1.AfterCheck += new AdvTreeCellEventHandler(advTree1_AfterCheck);
        }

        /// <summary>
        /// 获得树
        /// </summary>
        [Browsable(true), Category("其他"), Description("获得树")]
        public event MyGetDataSetEventHandler GetProjectTree;

        /// <summary>
        /// 关闭事件
        /// </summary>
        [Browsable(true), Category("其他"), Description("关闭事件")]
        public event EventHandler Close;

        /// <summary>
        /// Requires at least one checked cabinet in the tree. The tree and the button are then
        /// disabled for the whole upload, so the checked nodes backgroundWorker2 reads cannot
        /// change while it runs.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!HasCabinetNodeChecked(rootNode))
            {
                MyMessageBox1.MessageBoxShowWarning("请选择屏柜！");
                return;
            }
            // A click while an upload is still running does nothing.
            if (!backgroundWorker2.IsBusy)
            {
                btnOK.Enabled = false;
                advTree1.Enabled = false;
                circularProgress1.Visible = true;
                circularProgress1.IsRunning = true;
                backgroundWorker2.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Depth-first search that returns true at the first checked cabinet node. Folders and the
        /// root count only through their descendants.
        /// </summary>
        private bool HasCabinetNodeChecked(Node parent)
        {
            if (parent.DataKeyString == "cabinet" && parent.Checked)
            {
                return true;
            }
            foreach (Node son in parent.Nodes)
            {
                if (HasCabinetNodeChecked(son))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cached result of GetAllBoms, filled on first use by GetBomFunction or GetBomsFunction
        /// when the per-cabinet events have no subscriber, and reused after that.
        /// </summary>
        private DataSet _allLocalBom = null;
        /// <summary>
        /// Runs on the worker thread. It builds one submission row per cabinet in _checkedNodeList
        /// and sends them all in a single InsertBomsDataSet2 call. The combined rows of changed
        /// cabinets go to the host through UpdateBoms. The remark text and the notification
        /// recipient are read here, as they stand when the upload runs.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string> FProjectTreeIDs = new List<string>();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            // Submission columns: tree and project ids as Guid, the submit source code, the row
            // set serialized as XML, the shared remark, and a total price stored as text.
            dt.Columns.Add("F_ProjectTree_ID", typeof(Guid));
            dt.Columns.Add("F_Project_ID", typeof(Guid));
            dt.Columns.Add("F_Submit_From", typeof(int));
            dt.Columns.Add("F_BOM_XML", typeof(string));
            dt.Columns.Add("F_Remark", typeof(string));
            dt.Columns.Add("F_Price2", typeof(string));
            ds.Tables.Add(dt);
            // Gathers the rows of every cabinet whose content changed, in one table with the BOM
            // columns, for UpdateBoms.
            DataSet newBoms = new DataSet();
            newBoms.Tables.Add(new DataTable());
            BomDTO.IntDataTableColumns(newBoms.Tables[0]);
            foreach (Node node in _checkedNodeList)
            {
                DataRow drCabinet = (DataRow)node.Tag;
                bool needUpload;
                bool isChanged;
                // Builds the row set that will be submitted for this cabinet and reports through
                // isChanged whether it differs from the local copy.
                DataSet dsBom = GetDSBomsAll(node, drCabinet["F_ProjectTree_ID"].ToString(), out needUpload, out isChanged);
                // The remote tree row is needed only for the F_Price2 fallback below.
                DataRow[] drProjectTree = _dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + drCabinet["F_ProjectTree_ID"].ToString() + "'");
                DataRow dr = dt.NewRow();
                dr["F_ProjectTree_ID"] = new Guid(drCabinet["F_ProjectTree_ID"].ToString());
                dr["F_Project_ID"] = new Guid(_F_Project_ID);

                //提交方式这里应该考虑到pageside的bom表,所以g改为三种
                if (_tpye == 0)
                {
                    // For type 0 the source code depends on whether cost prices are visible.
                    if (GlobalDefines.IsShowPrice2)
                    {
                        dr["F_Submit_From"] = 2;
                    }
                    else
                    {
                        dr["F_Submit_From"] = 3;
                    }
                }
                else if (_tpye == 1)
                {
                    dr["F_Submit_From"] = 3;
                }
                else
                {
                    dr["F_Submit_From"] = 0;
                }
                // The same remark text is written for every cabinet in this submission.
                dr["F_Remark"] = textBoxX1.Text;
                // The whole row set, top-level rows and accessories together, is serialized into
                // one XML string per cabinet.
                dr["F_BOM_XML"] = BomDTO.DataTable2Xml(dsBom.Tables[0]);
                // Sums cost price × quantity over every row. Example: rows 10 × 3 and 2.5 × 4 give
                // 40. Empty fields count as 0, but non-numeric text makes double.Parse throw.
                double price = 0;
                foreach (DataRow drbom in dsBom.Tables[0].Rows)
                {
                    // Rows are copied for the host only when the submitted set differs from the
                    // local one, so the host can bring its local data into line.
                    if (isChanged)
                    {
                        DataRow drnewBom = newBoms.Tables[0].NewRow();
                        BomDTO.SetDataRow(drbom, drnewBom);
                        newBoms.Tables[0].Rows.Add(drnewBom);
                    }
                    if (GlobalDefines.IsShowPrice2)
                    {
                        double F_Cost_Price = 0;

                        if (!string.IsNullOrEmpty(drbom["F_Cost_Price"].ToString()))
                            F_Cost_Price = double.Parse(drbom["F_Cost_Price"].ToString());
                        double F_Numbers = 0;
                        if (!string.IsNullOrEmpty(drbom["F_Numbers"].ToString()))
                            F_Numbers = double.Parse(drbom["F_Numbers"].ToString());
                        price += F_Cost_Price * F_Numbers;
                    }
                }
                // With cost prices visible, the total computed above is stored as text.
                if (GlobalDefines.IsShowPrice2)
                {
                    dr["F_Price2"] = price.ToString();
                }
                else
                {
                    //不包含采购价，则不用自己来算采购总价，如果得不到共享中心的算得的采购总价，那就为0
                    if (!string.IsNullOrEmpty(drProjectTree[0]["F_Price2"].ToString()))
                    {
                        dr["F_Price2"] = drProjectTree[0]["F_Price2"].ToString();
                    }
                    else
                    {
                        dr["F_Price2"] = "0";
                    }
                }

                // The row is added for every checked cabinet, changed or not; isChanged only
                // controls the host update.
                ds.Tables[0].Rows.Add(dr);
                if (isChanged)
                {
                    FProjectTreeIDs.Add(drCabinet["F_ProjectTree_ID"].ToString());
                }
            }
            // Nothing is sent when no cabinet was collected.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The recipient comes from the notification panel's Tag, so the Tag must be set
                // before OK is pressed.
                if (m_DataLayer.InsertBomsDataSet2(ds, messageControl1.textBoxXSendTo.Tag.ToString()) != DataLayerResult.success)
                {
                    MyMessageBox1.MessageBoxShowError("提交失败！");
                    e.Result = false;
                    return;
                }
            }
            // The host gets the ids of the changed cabinets and all their new rows in one table.
            // This happens only after the upload has succeeded.
            if (FProjectTreeIDs.Count > 0 && UpdateBoms != null)
            {
                UpdateBoms(FProjectTreeIDs, newBoms);
            }
            e.Result = true;
        }
        /// <summary>
        /// Rebuilds the row set to submit for one cabinet from its diff children, matched by
        /// DataKeyString rather than position. Local additions and edits, unchanged rows, remote
        /// additions and edits, and the chosen side of each conflict are included. Remote deletions
        /// and local deletions are left out. Example: three unchanged rows plus one remote edit
        /// give four rows with isChanged true.
        /// </summary>
        private DataSet GetDSBomsAll(Node node, string F_ProjectTree_ID, out bool needUpload, out bool isChanged)
        {
            needUpload = false;
            isChanged = false;
            // A cabinet with no diff children, meaning no latest version existed, submits its full
            // local content, and both flags are set.
            if (node.Nodes.Count == 0)
            {
                needUpload = true;
                isChanged = true;
                return GetDSBomsAll(F_ProjectTree_ID);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(new DataTable());
            BomDTO.IntDataTableColumns(ds.Tables[0]);
            foreach (Node d in node.Nodes)
            {
                switch (d.DataKeyString)
                {
                    // Local additions and edits are submitted and also count as a change to the
                    // local data, since their rows were restamped with a new MD5.
                    case "localAdd":
                    case "localModify":
                        if (((Dictionary<string, DataRow>)d.Tag).Count > 0)
                        {
                            needUpload = true;
                            isChanged = true;
                        }
                        GetDSBomsAll_AddRow((Dictionary<string, DataRow>)d.Tag, ds.Tables[0]);
                        break;
                    // Rows deleted locally stay out of the set. They mark only that an upload is
                    // needed.
                    case "localDelete":
                        if (((Dictionary<string, DataRow>)d.Tag).Count > 0)
                        {
                            needUpload = true;
                        }
                        break;
                    // Remote additions and edits are taken into the submitted set, so the local
                    // copy must be updated afterwards.
                    case "netAdd":
                        if (((Dictionary<string, DataRow>)d.Tag).Count > 0)
                        {
                            isChanged = true;
                        }
                        GetDSBomsAll_AddRow((Dictionary<string, DataRow>)d.Tag, ds.Tables[0]);
                        break;
                    case "netModify":
                        if (((Dictionary<string, DataRow>)d.Tag).Count > 0)
                        {
                            isChanged = true;
                        }
                        GetDSBomsAll_AddRow((Dictionary<string, DataRow>)d.Tag, ds.Tables[0]);
                        break;
                    case "noChange":
                        GetDSBomsAll_AddRow((Dictionary<string, DataRow>)d.Tag, ds.Tables[0]);
                        break;
                    // Rows deleted remotely are left out, so the remote deletion is adopted; the
                    // local copy changes.
                    case "netDelete":
                        if (((Dictionary<string, DataRow>)d.Tag).Count > 0)
                        {
                            isChanged = true;
                        }
                        break;
                    // Each group under the conflict node holds two radio children: local first,
                    // previous version second. The first checked one supplies its stored row list.
                    // Choosing the local side (index 0) also marks that an upload is needed.
                    case "conflict":
                        if (d.Nodes.Count > 0)
                        {
                            isChanged = true;
                        }
                        foreach (Node n in d.Nodes)
                        {
                            for (int i = 0; i < n.Nodes.Count; i++)
                            {
                                if (n.Nodes[i].Checked)
                                {
                                    if (i == 0)
                                    {
                                        needUpload = true;
                                    }
                                    // This list is the Tag set in SetConflictNode: the conflicting
                                    // local rows for the local option, or the remote rows for the
                                    // previous-version option.
                                    List<DataRow> list = (List<DataRow>)n.Nodes[i].Tag;
                                    foreach (DataRow dr2 in list)
                                    {
                                        DataRow dr = ds.Tables[0].NewRow();
                                        BomDTO.SetDataRow(dr2, dr);
                                        ds.Tables[0].Rows.Add(dr);
                                    }
                                    // Only one option per group is used, even if both were somehow
                                    // checked.
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            return ds;
        }
        /// <summary>
        /// Copies each dictionary row into the target table with BomDTO.SetDataRow, so the
        /// submitted rows belong to the new table.
        /// </summary>
        private void GetDSBomsAll_AddRow(Dictionary<string, DataRow> dic, DataTable dt)
        {
            foreach (KeyValuePair<string, DataRow> pair in dic)
            {
                DataRow dr = dt.NewRow();
                BomDTO.SetDataRow(pair.Value, dr);
                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Loads a cabinet's top-level rows and then each one's accessory rows into one DataSet.
        /// Every row is then restamped with a freshly computed MD5, the current member as modifier
        /// and the current time, so the whole cabinet is submitted as new content.
        /// </summary>
        private DataSet GetDSBomsAll(string F_ProjectTree_ID)
        {
            DataSet ds = new DataSet();
            DataSet ds2 = new DataSet();
            ds2 = GetBomFunction(F_ProjectTree_ID);
            ds.Merge(ds2);
            foreach (DataRow dr in ds2.Tables[0].Rows)
            {
                ds.Merge(GetBomsFunction(dr["F_BOM_ID"].ToString()));
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                dr["F_MD5"] = BomDTO.GetMD5(dr);
                dr["F_Last_Modify_User_Account"] = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
                // Times are stored as "yyyy-MM-dd HH:mm:ss" text, the same format SetupVersionNode
                // writes.
                dr["F_Last_Modify_Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return ds;
        }

        /// <summary>
        /// On success the user is told and Close is raised. On failure the tree, OK and progress
        /// indicator are restored so the user can change the choice and try again.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((bool)e.Result)
            {
                MyMessageBox1.MessageBoxShowInformation("提交成功！");
                if (Close != null)
                {
                    Close(null, null);
                }
            }
            else
            {
                btnOK.Enabled = true;
                advTree1.Enabled = true;
                circularProgress1.Visible = false;
                circularProgress1.IsRunning = false;
            }
        }

        /// <summary>
        /// Three-way compare per row id. Each local row carries F_MD5, the hash it had when last
        /// synced, and its current hash is recomputed; the remote row carries its own F_MD5. If the
        /// stored hash is empty the row is a local add. If stored equals remote, the row is
        /// unchanged or a local edit, depending on the current hash. If they differ, it is a remote
        /// edit or a conflict, and a remote miss is a remote delete or a conflict. Example: stored
        /// h1, current h1, remote h2 gives a remote edit and sets needWarning.
        /// </summary>
        private void SetupVersionNode(Node node, string F_ProjectTree_ID, DataRow drBomListLatestVersion, ref bool needAlert, ref bool needWarning)
        {
            Dictionary<string, DataRow> localAdd = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> localModify = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> localDelete = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> netAdd = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> netModify = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> netDelete = new Dictionary<string, DataRow>();
            Dictionary<string, DataRow> noChange = new Dictionary<string, DataRow>();
            Dictionary<string, List<DataRow>> conflict = new Dictionary<string, List<DataRow>>();

            // The remote side is parsed from the latest version's XML; the local side comes from
            // the host events.
            DataTable dtBOMNet = GetdtBOMNet(F_ProjectTree_ID, drBomListLatestVersion);
            DataTable dtBomLocal = GetdtBomLocal(F_ProjectTree_ID);


            for (int i = 0; i < dtBomLocal.Rows.Count; i++)
            {
                // A row without a stored hash was never synced. It gets stamped now and counts as
                // a local addition without raising either flag.
                if (dtBomLocal.Rows[i]["F_MD5"].ToString() == "")
                {
                    dtBomLocal.Rows[i]["F_MD5"] = BomDTO.GetMD5(dtBomLocal.Rows[i]);
                    dtBomLocal.Rows[i]["F_Last_Modify_User_Account"] = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
                    dtBomLocal.Rows[i]["F_Last_Modify_Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // The dictionaries are keyed by F_BOM_ID, so a duplicate id in the local table
                    // makes Add throw. The completion handler's catch then reports it.
                    localAdd.Add(dtBomLocal.Rows[i]["F_BOM_ID"].ToString(), dtBomLocal.Rows[i]);
                }
                else
                {
                    string md5 = BomDTO.GetMD5(dtBomLocal.Rows[i]);
                    DataRow[] drNetBom = dtBOMNet.Select("F_BOM_ID='" + dtBomLocal.Rows[i]["F_BOM_ID"].ToString() + "'");
                    if (drNetBom.Length > 0)
                    {
                        if (drNetBom[0]["F_MD5"].ToString() == dtBomLocal.Rows[i]["F_MD5"].ToString())
                        {
                            // The remote row still matches the last sync, so only the current hash
                            // decides between unchanged and locally edited.
                            if (md5 == dtBomLocal.Rows[i]["F_MD5"].ToString())
                            {
                                noChange.Add(dtBomLocal.Rows[i]["F_BOM_ID"].ToString(), dtBomLocal.Rows[i]);
                            }
                            else
                            {
                                dtBomLocal.Rows[i]["F_MD5"] = md5;
                                dtBomLocal.Rows[i]["F_Last_Modify_User_Account"] = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
                                dtBomLocal.Rows[i]["F_Last_Modify_Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                localModify.Add(dtBomLocal.Rows[i]["F_BOM_ID"].ToString(), dtBomLocal.Rows[i]);
                            }
                        }
                        else
                        {
                            // Remote changed but local did not, so the remote row is stored and
                            // only a warning is raised.
                            if (md5 == dtBomLocal.Rows[i]["F_MD5"].ToString())
                            {
                                needWarning = true;
                                netModify.Add(drNetBom[0]["F_BOM_ID"].ToString(), drNetBom[0]);
                            }
                            else
                            {
                                // Both sides changed. The local row is restamped and kept together
                                // with the remote row as a conflict pair, which raises the alert.
                                needAlert = true;
                                dtBomLocal.Rows[i]["F_MD5"] = md5;
                                dtBomLocal.Rows[i]["F_Last_Modify_User_Account"] = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
                                dtBomLocal.Rows[i]["F_Last_Modify_Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                conflict.Add(dtBomLocal.Rows[i]["F_BOM_ID"].ToString(), new List<DataRow> { dtBomLocal.Rows[i], drNetBom[0] });
                            }
                        }
                    }
                    else
                    {
                        // The row is gone remotely. If local is unchanged the remote deletion is
                        // accepted with a warning. Otherwise it is a conflict pair whose remote
                        // side is null.
                        if (md5 == dtBomLocal.Rows[i]["F_MD5"].ToString())
                        {
                            needWarning = true;
                            netDelete.Add(dtBomLocal.Rows[i]["F_BOM_ID"].ToString(), dtBomLocal.Rows[i]);
                        }
                        else
                        {
                            needAlert = true;
                            dtBomLocal.Rows[i]["F_MD5"] = md5;
                            dtBomLocal.Rows[i]["F_Last_Modify_User_Account"] = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
                            dtBomLocal.Rows[i]["F_Last_Modify_Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            conflict.Add(dtBomLocal.Rows[i]["F_BOM_ID"].ToString(), new List<DataRow> { dtBomLocal.Rows[i], null });
                        }
                    }
                }
            }
            // Second pass over remote rows with no local counterpart, so remote additions are
            // found and told apart from local deletions.
            for (int i = 0; i < dtBOMNet.Rows.Count; i++)
            {
                if (dtBomLocal.Select("F_BOM_ID='" + dtBOMNet.Rows[i]["F_BOM_ID"].ToString() + "'").Length <= 0)
                {
                    // Without a deleted-row table, every remote-only row is taken as a remote
                    // addition.
                    if (_dsDelBoms != null && _dsDelBoms.Tables.Count > 0)
                    {
                        DataRow[] drsDeleted = _dsDelBoms.Tables[0].Select("F_BOM_ID='" + dtBOMNet.Rows[i]["F_BOM_ID"].ToString() + "'");
                        if (drsDeleted.Length > 0)
                        {
                            // The row was deleted locally. If the remote row still has the hash it
                            // had when deleted, it is a plain local deletion; if it changed
                            // remotely since, it is a conflict whose local side is null.
                            if (drsDeleted[0]["F_MD5"].ToString() == dtBOMNet.Rows[i]["F_MD5"].ToString())
                            {
                                localDelete.Add(drsDeleted[0]["F_BOM_ID"].ToString(), dtBOMNet.Rows[i]);
                            }
                            else
                            {
                                conflict.Add(dtBOMNet.Rows[i]["F_BOM_ID"].ToString(), new List<DataRow> { null, dtBOMNet.Rows[i] });
                            }
                        }
                        else
                        {
                            needWarning = true;
                            netAdd.Add(dtBOMNet.Rows[i]["F_BOM_ID"].ToString(), dtBOMNet.Rows[i]);
                        }
                    }
                    else
                    {
                        needWarning = true;
                        netAdd.Add(dtBOMNet.Rows[i]["F_BOM_ID"].ToString(), dtBOMNet.Rows[i]);
                    }
                }
            }
            // The child nodes are always added in this order and each is added even when empty.
            // Empty or local-only ones are invisible and just carry their dictionaries for
            // GetDSBomsAll.
            SetLocalAddNode(node, localAdd);
            SetLocalModifyNode(node, localModify);
            SetLocalDeleteNode(node, localDelete);
            SetNetAddNode(node, netAdd, dtBOMNet);
            SetNetModifyNode(node, netModify, dtBOMNet);
            SetNetDeleteNode(node, netDelete, dtBomLocal);
            SetNoChangeNode(node, noChange);
            SetConflictNode(node, conflict, dtBOMNet, dtBomLocal);
        }

        /// <summary>
        /// Builds the local table for one cabinet: top-level rows first, then each one's
        /// accessories merged in. Returns an empty DataTable if no table came back.
        /// </summary>
        private DataTable GetdtBomLocal(string F_ProjectTree_ID)
        {
            DataSet ds = new DataSet();
            ds = GetBomFunction(F_ProjectTree_ID);
            DataSet ds2 = new DataSet();
            ds2.Merge(ds);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ds2.Merge(GetBomsFunction(dr["F_BOM_ID"].ToString()));
            }
            if (ds2.Tables.Count > 0)
            {
                return ds2.Tables[0];
            }
            return new DataTable();
        }

        /// <summary>
        /// Parses the stored XML into a table with the BOM columns. An empty XML string gives an
        /// empty table. A parse error is shown in a message box, and whatever the table holds at
        /// that point is returned.
        /// </summary>
        private DataTable GetdtBOMNet(string F_ProjectTree_ID, DataRow drBomListLatestVersion)
        {
            DataTable dtBOMNet = new DataTable();
            BomDTO.IntDataTableColumns(dtBOMNet);
            string xml = drBomListLatestVersion["F_BOM_XML"].ToString();
            if (xml != "")
            {
                try
                {
                    BomDTO.Xml2DataTable(xml, F_ProjectTree_ID, dtBOMNet);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return dtBOMNet;
        }

        /// <summary>
        /// Local additions are not drawn in the tree; the invisible node only carries the
        /// dictionary.
        /// </summary>
        private void SetLocalAddNode(Node node, Dictionary<string, DataRow> localAdd)
        {
            Node localAddNode = new Node();
            localAddNode.DataKeyString = "localAdd";
            localAddNode.Tag = localAdd;
            localAddNode.Visible = false;
            node.Nodes.Add(localAddNode);
        }
        private void SetLocalModifyNode(Node node, Dictionary<string, DataRow> localModify)
        {
            Node localModifyNode = new Node();
            localModifyNode.DataKeyString = "localModify";
            localModifyNode.Tag = localModify;
            localModifyNode.Visible = false;
            node.Nodes.Add(localModifyNode);
        }
        private void SetLocalDeleteNode(Node node, Dictionary<string, DataRow> localDelete)
        {
            Node localDeleteNode = new Node();
            localDeleteNode.DataKeyString = "localDelete";
            localDeleteNode.Tag = localDelete;
            localDeleteNode.Visible = false;
            node.Nodes.Add(localDeleteNode);
        }

        /// <summary>
        /// A visible remote-additions node, with column headers and one row per changed item, is
        /// built only when there is something to show. It is added to the cabinet in either case so
        /// GetDSBomsAll finds it.
        /// </summary>
        private void SetNetAddNode(Node node, Dictionary<string, DataRow> netAdd, DataTable dtBOMNet)
        {
            Node netAddNode = new Node("上一版增加的元件");
            netAddNode.DataKeyString = "netAdd";
            netAddNode.Tag = netAdd;
            if (netAdd.Count > 0)
            {
                AddNodesColumns(netAddNode, false, false);
                AddInfoNodes(netAddNode, netAdd, dtBOMNet, false);
            }
            else
            {
                netAddNode.Visible = false;
            }
            node.Nodes.Add(netAddNode);
        }
        /// <summary>
        /// Same as the additions node, but for rows changed remotely, drawn from the remote table.
        /// </summary>
        private void SetNetModifyNode(Node node, Dictionary<string, DataRow> netModify, DataTable dtBOMNet)
        {
            Node netModifyNode = new Node("上一版变更的元件");
            netModifyNode.DataKeyString = "netModify";
            netModifyNode.Tag = netModify;
            if (netModify.Count > 0)
            {
                AddNodesColumns(netModifyNode, false, false);
                AddInfoNodes(netModifyNode, netModify, dtBOMNet, false);
            }
            else
            {
                netModifyNode.Visible = false;
            }
            node.Nodes.Add(netModifyNode);
        }
        /// <summary>
        /// Rows deleted remotely are drawn from the local table, because they no longer exist in
        /// the remote one, and shown struck through.
        /// </summary>
        private void SetNetDeleteNode(Node node, Dictionary<string, DataRow> netDelete, DataTable dtBomLocal)
        {
            Node netDeleteNode = new Node("上一版删除的元件");
            netDeleteNode.DataKeyString = "netDelete";
            netDeleteNode.Tag = netDelete;
            if (netDelete.Count > 0)
            {
                AddNodesColumns(netDeleteNode, false, false);
                AddInfoNodes(netDeleteNode, netDelete, dtBomLocal, true);
            }
            else
            {
                netDeleteNode.Visible = false;
            }
            node.Nodes.Add(netDeleteNode);
        }

        /// <summary>
        /// Unchanged rows are carried invisibly so they are still included in the submitted set.
        /// </summary>
        private void SetNoChangeNode(Node node, Dictionary<string, DataRow> noChange)
        {
            Node noChangeNode = new Node();
            noChangeNode.DataKeyString = "noChange";
            noChangeNode.Tag = noChange;
            noChangeNode.Visible = false;
            node.Nodes.Add(noChangeNode);
        }

        /// <summary>
        /// Groups conflicts per top-level row. For each local top-level row whose own id or any
        /// accessory id is in conflict, one numbered group is added with a local option, checked by
        /// default, and a previous-version option as radio buttons. A second pass covers remote
        /// top-level rows involved in local deletions. The numbering continues across both passes,
        /// so two groups from the first pass and one from the second are labelled 1, 2 and 3.
        /// </summary>
        private void SetConflictNode(Node node, Dictionary<string, List<DataRow>> conflict, DataTable dtBOMNet, DataTable dtBomLocal)
        {
            Node conflictNode = new Node("编辑冲突");
            conflictNode.Expanded = true;
            conflictNode.DataKeyString = "conflict";
            if (conflict.Count > 0)
            {
                int index = 1;
                // Top-level rows are those whose F_Parent_BOM_ID is empty or null.
                foreach (DataRow dr in dtBomLocal.Select("F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL"))
                {
                    bool appConflict = false;
                    bool isDeleteSub = false;
                    List<DataRow> drsLocal2 = new List<DataRow>();
                    List<DataRow> drsNet2 = new List<DataRow>();
                    // Conflicting accessories are gathered into the group's per-side row lists. A
                    // null side, meaning that side deleted the row, adds nothing to its list.
                    foreach (DataRow drSub in dtBomLocal.Select("F_Parent_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'"))
                    {
                        if (conflict.ContainsKey(drSub["F_BOM_ID"].ToString()))
                        {
                            appConflict = true;
                            if (conflict[drSub["F_BOM_ID"].ToString()][0] != null)
                            {
                                drsLocal2.Add(conflict[drSub["F_BOM_ID"].ToString()][0]);
                            }
                            if (conflict[drSub["F_BOM_ID"].ToString()][1] != null)
                            {
                                drsNet2.Add(conflict[drSub["F_BOM_ID"].ToString()][1]);
                            }
                        }
                    }
                    if (conflict.ContainsKey(dr["F_BOM_ID"].ToString()) || appConflict)
                    {
                        if (conflict.ContainsKey(dr["F_BOM_ID"].ToString()))
                        {
                            if (conflict[dr["F_BOM_ID"].ToString()][0] != null)
                            {
                                drsLocal2.Add(conflict[dr["F_BOM_ID"].ToString()][0]);
                            }
                            if (conflict[dr["F_BOM_ID"].ToString()][1] != null)
                            {
                                drsNet2.Add(conflict[dr["F_BOM_ID"].ToString()][1]);
                            }
                            else
                            {
                                // The top-level row has no remote side, so it was deleted
                                // remotely, and the previous-version option is struck through.
                                isDeleteSub = true;
                            }
                        }
                        Node groupNode = new Node("冲突" + index);
                        groupNode.Expanded = true;
                        AddNodesColumns(groupNode, true, false);
                        index++;

                        Node mineNode = new Node("我的");
                        mineNode.Tag = drsLocal2;
                        mineNode.CheckBoxVisible = true;
                        mineNode.Checked = true;
                        mineNode.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                        DataRow[] drsNetParent = dtBOMNet.Select("F_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'");
                        // The local row is compared against its remote counterpart, or against
                        // itself when the remote row is deleted or missing, so no field is marked
                        // red in that case.
                        DataRow drNetParent = (isDeleteSub || drsNetParent.Length == 0) ? dr : drsNetParent[0];
                        SetConflictNode(mineNode, dr, drNetParent, false, appConflict);
                        groupNode.Nodes.Add(mineNode);

                        Node previousNode = new Node("上一版");
                        if (isDeleteSub)
                        {
                            previousNode.Text = "<s>" + previousNode.Text + "</s>";
                        }
                        previousNode.Tag = drsNet2;
                        previousNode.CheckBoxVisible = true;
                        previousNode.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                        SetConflictNode(previousNode, drNetParent, dr, isDeleteSub, appConflict);
                        groupNode.Nodes.Add(previousNode);
                        conflictNode.Nodes.Add(groupNode);
                    }
                }
                // This pass runs only when a deleted-row table exists, since it handles conflicts
                // caused by local deletions.
                if (_dsDelBoms != null && _dsDelBoms.Tables.Count > 0)
                {
                    foreach (DataRow dr in dtBOMNet.Select("F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL"))
                    {
                        bool appConflict = false;
                        List<DataRow> drsLocal2 = new List<DataRow>();
                        List<DataRow> drsNet2 = new List<DataRow>();
                        foreach (DataRow drSub in dtBOMNet.Select("F_Parent_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'"))
                        {
                            // An accessory counts only when it was deleted locally and is also in
                            // the conflict dictionary.
                            if (_dsDelBoms.Tables[0].Select("F_BOM_ID='" + drSub["F_BOM_ID"].ToString() + "'").Length > 0 && conflict.ContainsKey(drSub["F_BOM_ID"].ToString()))
                            {
                                appConflict = true;
                                if (conflict[drSub["F_BOM_ID"].ToString()][0] != null)
                                {
                                    drsLocal2.Add(conflict[drSub["F_BOM_ID"].ToString()][0]);
                                }
                                if (conflict[drSub["F_BOM_ID"].ToString()][1] != null)
                                {
                                    drsNet2.Add(conflict[drSub["F_BOM_ID"].ToString()][1]);
                                }
                            }
                        }
                        // The remote parent counts as a conflict only when it was deleted locally
                        // and is also in the conflict dictionary.
                        bool DeleteParent = _dsDelBoms.Tables[0].Select("F_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'").Length > 0 && conflict.ContainsKey(dr["F_BOM_ID"].ToString());
                        if (DeleteParent || appConflict)
                        {
                            if (DeleteParent)
                            {
                                if (conflict[dr["F_BOM_ID"].ToString()][0] != null)
                                {
                                    drsLocal2.Add(conflict[dr["F_BOM_ID"].ToString()][0]);
                                }
                                if (conflict[dr["F_BOM_ID"].ToString()][1] != null)
                                {
                                    drsNet2.Add(conflict[dr["F_BOM_ID"].ToString()][1]);
                                }
                            }
                            Node groupNode = new Node("冲突" + index);
                            groupNode.Expanded = true;
                            AddNodesColumns(groupNode, true, false);
                            index++;
                            // The local option is shown struck through, because locally these rows
                            // were deleted.
                            Node mineNode = new Node("<s>我的</s>");
                            mineNode.Tag = drsLocal2;
                            mineNode.CheckBoxVisible = true;
                            mineNode.Checked = true;
                            mineNode.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                            SetConflictNode(mineNode, dr, dr, true, appConflict);
                            groupNode.Nodes.Add(mineNode);

                            Node previousNode = new Node("上一版");
                            previousNode.Tag = drsNet2;
                            previousNode.CheckBoxVisible = true;
                            previousNode.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                            SetConflictNode(previousNode, dr, dr, false, appConflict);
                            groupNode.Nodes.Add(previousNode);
                            conflictNode.Nodes.Add(groupNode);
                        }
                    }
                }
            }
            else
            {
                // The conflict node is hidden when there are no conflicts but is still added.
                // GetDSBomsAll only treats it as a change when it has children.
                conflictNode.Visible = false;
            }
            node.Nodes.Add(conflictNode);
        }

        /// <summary>
        /// Adds one cell for each conflict column in the order AddNodesColumns creates them with
        /// isConflict set; the node text fills the selection column. A value is wrapped in red when
        /// it differs from the comparison row, and struck through when isDelete is set.
        /// </summary>
        private void SetConflictNode(Node node, DataRow dr, DataRow comparison, bool isDelete, bool appConflict)
        {
            bool b = Compare(dr["F_Name"].ToString(), comparison["F_Name"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Name"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Model"].ToString(), comparison["F_Model"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Model"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Unit"].ToString(), comparison["F_Unit"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Unit"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Numbers"].ToString(), comparison["F_Numbers"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Numbers"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Marked_Price"].ToString(), comparison["F_Marked_Price"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Marked_Price"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_TotalPrice"].ToString(), comparison["F_TotalPrice"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_TotalPrice"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Manufacturer"].ToString(), comparison["F_Manufacturer"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Manufacturer"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Series"].ToString(), comparison["F_Series"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Series"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Discount"].ToString(), comparison["F_Discount"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Discount"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Cost_Price"].ToString(), comparison["F_Cost_Price"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Cost_Price"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["T_Supplier"].ToString(), comparison["T_Supplier"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["T_Supplier"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_OrderNO"].ToString(), comparison["F_OrderNO"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_OrderNO"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(GetDataType(dr), GetDataType(comparison));
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + GetDataType(dr) + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Remark"].ToString(), comparison["F_Remark"].ToString());
            node.Cells.Add(new Cell((b ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + dr["F_Remark"].ToString() + (isDelete ? "</s>" : "") + (b ? "</font>" : "")));

            b = Compare(dr["F_Unit"].ToString(), comparison["F_Unit"].ToString());
            // The accessory-conflict cell shows a marker only when an accessory of this row is in
            // conflict.
            node.Cells.Add(new Cell((appConflict ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + (appConflict ? "有" : "") + (isDelete ? "</s>" : "") + (appConflict ? "</font>" : "")));

            bool hasOtherConflict = false;
            // These fields have no column of their own. A difference in any of them is summed up
            // by one marker in the other-conflict cell.
            if (dr["F_Quotation_Factor"].ToString() != comparison["F_Quotation_Factor"].ToString() ||
                dr["F_Market_Price"].ToString() != comparison["F_Market_Price"].ToString() ||
                dr["T_DataSourcesType"].ToString() != comparison["T_DataSourcesType"].ToString() ||
                dr["T_DqShopping_GoodsId"].ToString() != comparison["T_DqShopping_GoodsId"].ToString() ||
                dr["F_Other_ID"].ToString() != comparison["F_Other_ID"].ToString() ||
                dr["F_Product_ID"].ToString() != comparison["F_Product_ID"].ToString() ||
                dr["F_Manufacturer_ID"].ToString() != comparison["F_Manufacturer_ID"].ToString() ||
                dr["F_Category_ID"].ToString() != comparison["F_Category_ID"].ToString())
            {
                hasOtherConflict = true;
            }
            node.Cells.Add(new Cell((hasOtherConflict ? "<font color='red'>" : "") + (isDelete ? "<s>" : "") + (hasOtherConflict ? "有" : "") + (isDelete ? "</s>" : "") + (hasOtherConflict ? "</font>" : "")));

            // The modifier is shown by nickname, falling back to the raw id.
            node.Cells.Add(new Cell((isDelete ? "<s>" : "") + GetNickNameByMemberID(dr["F_Last_Modify_User_Account"].ToString()) + (isDelete ? "</s>" : "")));

            node.Cells.Add(new Cell((isDelete ? "<s>" : "") + dr["F_Last_Modify_Time"].ToString() + (isDelete ? "</s>" : "")));
        }

        /// <summary>
        /// Returns true when the strings differ, which is what the callers use as the highlight
        /// flag: Compare("2", "3") is true and Compare("2", "2") is false.
        /// </summary>
        private bool Compare(string str1, string str2)
        {
            if (str1 == str2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the column headers for a node's children, in the same order GetInfoNode and the
        /// conflict row builder fill cells. isConflict adds the leading selection column and the
        /// remark and two conflict-marker columns. isApp stops the name column from auto-sizing.
        /// The marked-price column follows _IsShowMarkedPrice, and the discount, discount-price and
        /// supplier columns follow GlobalDefines.IsShowPrice2.
        /// </summary>
        private void AddNodesColumns(Node node, bool isConflict, bool isApp)
        {
            if (isConflict)
            {
                AddColumnHeader(node, "选择", 60, true, true, true);
            }
            AddColumnHeader(node, "名称", 60, !isApp, !isApp, true);
            AddColumnHeader(node, "规格", 60, true, true, true);
            AddColumnHeader(node, "单位", 60, true, true, true);
            AddColumnHeader(node, "数量", 60, true, true, true);
            AddColumnHeader(node, "表价", 60, true, true, _IsShowMarkedPrice);
            AddColumnHeader(node, "金额", 60, true, true, true);
            AddColumnHeader(node, "制造商", 60, true, true, true);
            AddColumnHeader(node, "系列", 60, true, true, true);
            AddColumnHeader(node, "折扣系数", 60, true, true, GlobalDefines.IsShowPrice2);
            AddColumnHeader(node, "折扣价格", 60, true, true, GlobalDefines.IsShowPrice2);
            AddColumnHeader(node, "供应商", 60, true, true, GlobalDefines.IsShowPrice2);
            AddColumnHeader(node, "订货号", 60, true, true, true);
            AddColumnHeader(node, "物料类型", 60, true, true, true);
            if (isConflict)
            {
                AddColumnHeader(node, "备注", 60, true, true, true);
                AddColumnHeader(node, "附件冲突", 60, true, true, true);
                AddColumnHeader(node, "其他冲突", 60, true, true, true);
            }
            AddColumnHeader(node, "修订人", 60, true, true, true);
            AddColumnHeader(node, "修订时间", 60, true, true, true);
        }

        /// <summary>
        /// 添加列
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name">名称</param>
        /// <param name="absolute">绝对宽度</param>
        /// <param name="autoSize">autoSize</param>
        /// <param name="autoSizeMinHeader">autoSizeMinHeader</param>
        /// <param name="visible">visible</param>
        private void AddColumnHeader(Node node, string name, int absolute, bool autoSize, bool autoSizeMinHeader, bool visible)
        {
            // Headers are attached to the node's NodesColumns, so each diff level in advTree1 can
            // have its own column set apart from the tree's main columns.
            DevComponents.AdvTree.ColumnHeader columnHeader = new DevComponents.AdvTree.ColumnHeader(name);
            columnHeader.Width.Absolute = absolute;
            columnHeader.Width.AutoSize = autoSize;
            columnHeader.Width.AutoSizeMinHeader = autoSizeMinHeader;
            columnHeader.Visible = visible;
            node.NodesColumns.Add(columnHeader);
        }

        /// <summary>
        /// Draws the rows of one diff category as a two-level tree. A top-level row of dt is shown
        /// if it is in the dictionary itself or has an accessory there, and only the accessories
        /// that are in it go under it. Example: if only accessory X of parent P was deleted
        /// remotely, P is shown plain with X struck through under it.
        /// </summary>
        private void AddInfoNodes(Node node, Dictionary<string, DataRow> data, DataTable dt, bool isDelete)
        {
            foreach (DataRow dr in dt.Select("F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL"))
            {
                List<Node> nodesSub = new List<Node>();
                foreach (DataRow drSub in dt.Select("F_Parent_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'"))
                {
                    if (data.ContainsKey(drSub["F_BOM_ID"].ToString()))
                    {
                        nodesSub.Add(GetInfoNode(drSub, isDelete));
                    }
                }
                if (data.ContainsKey(dr["F_BOM_ID"].ToString()) || nodesSub.Count > 0)
                {
                    // The parent is struck through only when the parent itself is in the category,
                    // not when it merely holds changed accessories.
                    Node n = GetInfoNode(dr, isDelete && data.ContainsKey(dr["F_BOM_ID"].ToString()));
                    if (nodesSub.Count > 0)
                    {
                        // A parent with accessories gets its own headers for the accessory level,
                        // with the name column not auto-sized.
                        AddNodesColumns(n, false, true);
                    }
                    foreach (Node subNode in nodesSub)
                    {
                        n.Nodes.Add(subNode);
                    }
                    node.Nodes.Add(n);
                }
            }
        }

        /// <summary>
        /// The node text is the name, followed by fourteen cells in AddNodesColumns order without
        /// the conflict columns, each struck through when isDelete is set.
        /// </summary>
        private Node GetInfoNode(DataRow dr, bool isDelete)
        {

            Node node = new Node((isDelete ? "<s>" : "") + dr["F_Name"].ToString() + (isDelete ? "</s>" : ""))
            {
                Cells =
                {
                    new Cell((isDelete?"<s>":"")+dr["F_Model"].ToString()+(isDelete?"</s>":"")), 
                    new Cell((isDelete?"<s>":"")+dr["F_Unit"].ToString()+(isDelete?"</s>":"")), 
                    new Cell((isDelete?"<s>":"")+dr["F_Numbers"].ToString()+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_Marked_Price"].ToString()+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_TotalPrice"].ToString()+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_Manufacturer"].ToString()+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_Series"].ToString()+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_Discount"].ToString()+(isDelete?"</s>":"")), 
                    new Cell((isDelete?"<s>":"")+dr["F_Cost_Price"].ToString()+(isDelete?"</s>":"")) ,
                    new Cell((isDelete?"<s>":"")+dr["T_Supplier"].ToString()+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_OrderNO"].ToString()+(isDelete?"</s>":"")), 
                    new Cell((isDelete?"<s>":"")+GetDataType(dr)+(isDelete?"</s>":"")), 
                    new Cell((isDelete?"<s>":"")+GetNickNameByMemberID(dr["F_Last_Modify_User_Account"].ToString())+(isDelete?"</s>":"")),
                    new Cell((isDelete?"<s>":"")+dr["F_Last_Modify_Time"].ToString()+(isDelete?"</s>":""))
                }
            };
            return node;
        }

        /// <summary>
        /// Turns the stored type codes into a display label. A blank T_DataType counts as 1 and a
        /// blank F_IsSecondary as 0. Type 1 with a secondary flag above 0 gets the
        /// secondary-component label. Codes 21, 22, 3, 31, 4, 5 and 6 have fixed labels, and every
        /// other code falls back to the plain component label. Non-numeric text makes int.Parse
        /// throw.
        /// </summary>
        private string GetDataType(DataRow dr)
        {
            int I_type = 1;
            if (dr["T_DataType"].ToString().Trim() != "")
            {
                I_type = int.Parse(dr["T_DataType"].ToString().Trim());
            }
            int IsSecondary = 0;
            if (dr["F_IsSecondary"].ToString().Trim() != "")
            {
                IsSecondary = int.Parse(dr["F_IsSecondary"].ToString().Trim());
            }
            switch (I_type)
            {
                case 1:
                    if (IsSecondary > 0)
                    {
                        return "二次元件";
                    }
                    else
                    {
                        return "元件";
                    }
                case 21:
                    return "铜排";
                case 22:
                    return "铝排";
                case 3:
                    return "辅料";
                case 31:
                    return "辅料元件";
                case 4:
                    return "柜体";
                case 5:
                    return "抽屉";
                case 6:
                    return "费用";
                default:
                    return "元件";
            }
        }


        /// <summary>
        /// Fills the material-type combo with an all entry (DataKey "all"), selected by default,
        /// and one entry per DataType value except the four skipped below. Product gets children
        /// keyed "primary" and "secondary". The filter reads DataKey.ToString(), so an enum key
        /// becomes its member name for the switch in GetQueryPurchasePlanBomDTO. Nodes are appended
        /// on each call, not replaced.
        /// </summary>
        public void LoadMaterialTypeData()
        {
            // This local rootNode hides the field of the same name; the tree's rootNode is not
            // touched here.
            Node rootNode = new Node();
            comboBoxMaterialType.Nodes.AddRange(new Node[] { rootNode });
            rootNode.Expanded = true;
            rootNode.Text = "全部";
            rootNode.DataKey = "all";
            comboBoxMaterialType.SelectedNode = rootNode;
            foreach (DataType dataType in Enum.GetValues(typeof(DataType)))
            {
                if (dataType == DataType.AccessoriesProduct || dataType == DataType.Price || dataType == DataType.AluminumBus || dataType == DataType.CopperBus)
                {
                    continue;
                }
                rootNode = new Node();
                comboBoxMaterialType.Nodes.AddRange(new Node[] { rootNode });
                rootNode.Expanded = true;
                rootNode.Text = BomDTO.GetDataTypeName(dataType);
                rootNode.DataKey = dataType;
                if (dataType == DataType.Product)
                {
                    Node childdren;
                    childdren = new Node("一次元件");
                    childdren.Expanded = true;
                    childdren.DataKey = "primary";
                    rootNode.Nodes.Add(childdren);
                    childdren = new Node("二次元件");
                    childdren.Expanded = true;
                    childdren.DataKey = "secondary";
                    rootNode.Nodes.Add(childdren);
                }
            }
        }


        #region 采购计划明细表--物料清单

        /// <summary>
        /// Summary of the last selected tree node, keyed by model text. Each list holds items that
        /// share a model but could not be merged into one line.
        /// </summary>
        private Dictionary<string, List<BomDTO>> _CabinetDict;

        /// <summary>
        /// 获得所有元件,SuperBOM用SuperWORKS不用实现
        /// </summary>
        [Browsable(true), Category("其他"), Description("获得所有元件,SuperBOM用SuperWORKS不用实现")]
        public event MyGetAllDataSetEventHandler GetAllBoms;


        /// <summary>
        /// 获得元件,为了提高性能SuperBOM不实现
        /// </summary>
        [Browsable(true), Category("其他"), Description("获得元件,为了提高性能SuperBOM不实现")]
        public event MyGetDataSetEventHandler GetBom;

        /// <summary>
        /// Returns a cabinet's top-level rows. A GetBom subscriber is used when present. Otherwise
        /// the cached GetAllBoms result is filtered by tree id and an empty or null parent and
        /// sorted by F_OrderID. The rows go into a clone through ItemArray, so changes to them do
        /// not reach the cache.
        /// </summary>
        DataSet GetBomFunction(string F_ProjectTree_ID)
        {
            if (GetBom != null)
            {
                return GetBom(F_ProjectTree_ID);
            }
            if (_allLocalBom == null)
            {
                _allLocalBom = GetAllBoms();
            }
            DataSet ds = _allLocalBom.Clone();
            //元件
            foreach (DataRow dr in _allLocalBom.Tables[0].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "' and (F_Parent_BOM_ID is null or F_Parent_BOM_ID='')", "F_OrderID"))
            {
                ds.Tables[0].Rows.Add(dr.ItemArray);
            }
            return ds;
        }
        /// <summary>
        /// 获得附件,为了提高性能SuperBOM不实现
        /// </summary>
        [Browsable(true), Category("其他"), Description("获得附件,为了提高性能SuperBOM不实现")]
        public event MyGetDataSetEventHandler GetBoms;

        /// <summary>
        /// Returns the accessory rows of one item, from GetBoms if subscribed or else from the same
        /// cache filtered by F_Parent_BOM_ID, copied the same way.
        /// </summary>
        private DataSet GetBomsFunction(string F_BOM_ID)
        {
            if (GetBoms != null)
            {
                return GetBoms(F_BOM_ID);
            }
            if (_allLocalBom == null)
            {
                _allLocalBom = GetAllBoms();
            }
            DataSet ds = _allLocalBom.Clone();

            //附件
            foreach (DataRow dr in _allLocalBom.Tables[0].Select("F_Parent_BOM_ID='" + F_BOM_ID + "'"))
            {
                ds.Tables[0].Rows.Add(dr.ItemArray);
            }
            return ds;
        }

        /// <summary>
        /// 汇总所选节点下所有屏柜的元件
        /// </summary>
        /// <param name="curNode"></param>
        public void LoadModelSummarizeDB(Node curNode)
        {
            _CabinetDict = new Dictionary<string, List<BomDTO>>();
            List<string> cabinetIDs = new List<string>();
            DataSet dsAllCabinets = GetAllCabinetList(null);
            GetSubCabinetNode(curNode, cabinetIDs);
            for (int i = 0; i < cabinetIDs.Count; i++)
            {
                DataSet dsBom = GetBomFunction(cabinetIDs[i].ToString());
                double cabinetNumber = 0;
                DataRow[] drCabinet = _dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + cabinetIDs[i].ToString() + "'");
                if (drCabinet.Length == 0)
                {
                    drCabinet = dsAllCabinets.Tables[0].Select("F_ProjectTree_ID='" + cabinetIDs[i].ToString() + "'");
                }
                if (drCabinet.Length > 0)
                {
                    // An empty F_Number counts as 0, so every multiplied total for that cabinet
                    // becomes 0.
                    cabinetNumber = drCabinet[0]["F_Number"].ToString() == "" ? 0 : double.Parse(drCabinet[0]["F_Number"].ToString());
                }
                if (dsBom.Tables.Count == 0)
                {
                    return;
                }
                foreach (DataRow dr in dsBom.Tables[0].Rows)
                {
                    BomDTO dto = new BomDTO(dr);
                    dto.BomIds = dto.F_BOM_ID;
                    dto.TotalNumbers = dto.F_Numbers;
                    dto.TotalNumbers2 = dto.F_Numbers * cabinetNumber;
                    // When F_Remark contains '≌', the text after it is the quantity shown for
                    // items with accessories, otherwise F_Numbers. That text must parse as a
                    // number.
                    double remarkNumbers = dto.F_Numbers;
                    if (!string.IsNullOrEmpty(dto.F_Remark))
                    {
                        string[] arr = dto.F_Remark.Split('≌');
                        if (arr.Length > 1)
                        {
                            remarkNumbers = double.Parse(arr[1]);
                        }
                    }
                    dto.TotalRemarkNumbers = remarkNumbers;
                    dto.TotalRemarkNumbers2 = remarkNumbers * cabinetNumber;
                    // The price totals start from the item's unit price times its quantity; the
                    // accessory loop then adds each accessory's share. Example: 2 × 100 marked
                    // plus one accessory 1 × 10 gives MarkedPrice 210.
                    dto.MarkedPrice = dto.F_Marked_Price * dto.F_Numbers;
                    dto.CostPrice = dto.F_Cost_Price * dto.F_Numbers;
                    dto.Price = dto.F_Market_Price * dto.F_Numbers;
                    foreach (DataRow drSub in GetBomsFunction(dto.F_BOM_ID).Tables[0].Rows)
                    {
                        BomDTO subDto = new BomDTO(drSub);
                        subDto.ParentBOM = dto;
                        dto.MarkedPrice += subDto.F_Marked_Price * subDto.F_Numbers;
                        dto.CostPrice += subDto.F_Cost_Price * subDto.F_Numbers;
                        dto.Price += subDto.F_Market_Price * subDto.F_Numbers;
                        subDto.TotalNumbers = subDto.F_Numbers;
                        subDto.TotalNumbers2 = subDto.F_Numbers * cabinetNumber;
                        dto.SubBomList.Add(subDto);
                    }
                    // Grouping by model narrows the search; the full match is done below.
                    string key = dto.F_Model.ToString();
                    if (_CabinetDict.ContainsKey(key))
                    {
                        // Two items are candidates only if name, model, unit, manufacturer,
                        // series, all three prices, source type, supplier, secondary flag and data
                        // type are all equal.
                        List<BomDTO> sameList = _CabinetDict[key].FindAll(bomDto =>
                            bomDto.F_Name == dto.F_Name && bomDto.F_Model == dto.F_Model && bomDto.F_Unit == dto.F_Unit &&
                            bomDto.F_Manufacturer == dto.F_Manufacturer && bomDto.F_Series == dto.F_Series &&
                            bomDto.F_Marked_Price == dto.F_Marked_Price && bomDto.F_Market_Price == dto.F_Market_Price &&
                            bomDto.F_Cost_Price == dto.F_Cost_Price && bomDto.T_DataSourcesType == dto.T_DataSourcesType &&
                            bomDto.T_Supplier == dto.T_Supplier && bomDto.F_IsSecondary == dto.F_IsSecondary &&
                            bomDto.T_DataType == dto.T_DataType);
                        if (sameList.Count > 0)
                        {
                            bool merged = false;
                            foreach (BomDTO same in sameList)
                            {
                                // Accessory sets must match as multisets, and items with
                                // accessories must also have the same quantity and the same remark
                                // text before '≌'. An item merges into the first candidate that
                                // passes; otherwise it becomes a new entry.
                                if (!IsSubBomsEqual(same, dto))
                                {
                                    continue;
                                }
                                if (same.SubBomList.Count > 0)
                                {
                                    string remark1 = "";
                                    string remark2 = "";
                                    if (!string.IsNullOrEmpty(same.F_Remark))
                                    {
                                        remark1 = same.F_Remark.Split('≌')[0].ToString();
                                    }
                                    if (!string.IsNullOrEmpty(dto.F_Remark))
                                    {
                                        remark2 = dto.F_Remark.Split('≌')[0].ToString();
                                    }
                                    if (same.F_Numbers != dto.F_Numbers || remark1 != remark2)
                                    {
                                        continue;
                                    }
                                }
                                same.TotalNumbers += dto.TotalNumbers;
                                same.TotalNumbers2 += dto.TotalNumbers2;
                                same.TotalRemarkNumbers += dto.TotalRemarkNumbers;
                                same.TotalRemarkNumbers2 += dto.TotalRemarkNumbers2;
                                // BomIds collects every merged F_BOM_ID separated by commas and
                                // ends up in the hidden grid column.
                                same.BomIds = same.BomIds + "," + dto.F_BOM_ID;
                                UpdateAppDict(same, dto);
                                merged = true;
                                break;
                            }
                            if (!merged)
                            {
                                _CabinetDict[key].Add(dto);
                            }
                        }
                        else
                        {
                            _CabinetDict[key].Add(dto);
                        }
                    }
                    else
                    {
                        List<BomDTO> list = new List<BomDTO>();
                        list.Add(dto);
                        _CabinetDict.Add(key, list);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first, and the order of the result follows the tree. The F_ProjectTree_ID of
        /// parent and of every cabinet below it is collected. Diff child nodes carry other keys and
        /// are skipped.
        /// </summary>
        private void GetSubCabinetNode(Node parent, List<string> ids)
        {
            if (parent.DataKeyString == "cabinet")
            {
                ids.Add(((DataRow)parent.Tag)["F_ProjectTree_ID"].ToString());
            }
            foreach (Node son in parent.Nodes)
            {
                GetSubCabinetNode(son, ids);
            }
        }

        /// <summary>
        /// Compares two accessory lists regardless of order. Each accessory becomes a key of name,
        /// model, quantity, marked price, market price and discount joined by '≌', and the sorted
        /// key lists are compared. Example: [A×1, B×2] equals [B×2, A×1].
        /// </summary>
        private bool IsSubBomsEqual(BomDTO dto1, BomDTO dto2)
        {
            if (dto1.SubBomList.Count != dto2.SubBomList.Count)
            {
                return false;
            }
            List<string> keys1 = new List<string>();
            List<string> keys2 = new List<string>();
            foreach (BomDTO sub in dto1.SubBomList)
            {
                keys1.Add(sub.F_Name + "≌" + sub.F_Model + "≌" + sub.F_Numbers + "≌" + sub.F_Marked_Price + "≌" + sub.F_Market_Price + "≌" + sub.F_Discount);
            }
            foreach (BomDTO sub in dto2.SubBomList)
            {
                keys2.Add(sub.F_Name + "≌" + sub.F_Model + "≌" + sub.F_Numbers + "≌" + sub.F_Marked_Price + "≌" + sub.F_Market_Price + "≌" + sub.F_Discount);
            }
            keys1.Sort();
            keys2.Sort();
            for (int i = 0; i < keys1.Count; i++)
            {
                if (keys1[i] != keys2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For each accessory of the merged item, the first accessory of the kept item that matches
        /// on the listed fields gets its TotalNumbers added. Accessories without a match are
        /// ignored.
        /// </summary>
        private void UpdateAppDict(BomDTO dto1, BomDTO dto2)
        {
            foreach (BomDTO bom2 in dto2.SubBomList)
            {
                BomDTO same = dto1.SubBomList.Find(bomDto =>
                    bomDto.F_Name == bom2.F_Name && bomDto.F_Model == bom2.F_Model && bomDto.F_Unit == bom2.F_Unit &&
                    bomDto.F_Manufacturer == bom2.F_Manufacturer && bomDto.F_Series == bom2.F_Series &&
                    bomDto.F_Marked_Price == bom2.F_Marked_Price && bomDto.F_Discount == bom2.F_Discount);
                if (same != null)
                {
                    same.TotalNumbers += bom2.TotalNumbers;
                }
            }
        }

        /// <summary>
        /// Each selection rebuilds the summary for the new node before the grid is refilled from
        /// it.
        /// </summary>
        private void advTree1_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (advTree1.SelectedNode == null)
            {
                return;
            }
            LoadModelSummarizeDB(advTree1.SelectedNode);
            DataTypeFillSuperGridControl(advTree1.SelectedNode);
        }
        /// <summary>
        /// Clears the grid and adds a row for each summarized item that passes the current filters,
        /// numbered from 1 in dictionary order. The tag passed on is "root" for the root node and
        /// the node's key otherwise. The final sort by the type column may renumber the rows
        /// through superGridControl1_RowsSorted.
        /// </summary>
        public void DataTypeFillSuperGridControl(Node node)
        {
            superGridControl1.PrimaryGrid.Header.Visible = false;

            superGridControl1.PrimaryGrid.Rows.Clear();

            int index = 1;
            List<BomDTO> listBomDto = new List<BomDTO>();
            foreach (KeyValuePair<string, List<BomDTO>> pair in _CabinetDict)
            {
                listBomDto = pair.Value.FindAll(GetQueryPurchasePlanBomDTO);
                if (listBomDto.Count > 0)
                {
                    foreach (BomDTO dto in listBomDto)
                    {
                        if (node == rootNode)
                        {
                            FillBomsSuperGridControl(dto, index, "root");
                        }
                        else
                        {
                            FillBomsSuperGridControl(dto, index, node.DataKeyString);
                        }
                        index++;
                    }
                }
            }
            superGridControl1.PrimaryGrid.SetSort(superGridControl1.PrimaryGrid.Columns["DataType"], DevComponents.DotNetBar.SuperGrid.SortDirection.Descending);
        }


        /// <summary>
        /// Filter used for each summarized item. The search text must match name or model,
        /// case-insensitively, and the item must fit the selected material type. With chkShowPrice
        /// checked, Price-type items pass next to any chosen type; unchecked, the all setting drops
        /// them. keep is only ever cleared, so both tests have to pass.
        /// </summary>
        private bool GetQueryPurchasePlanBomDTO(BomDTO bomDto)
        {
            bool keep = true;
            if (!string.IsNullOrEmpty(tbConditionQ.Text))
            {
                if (!bomDto.F_Name.ToLower().Contains(tbConditionQ.Text.ToLower()) &&
                    !bomDto.F_Model.ToLower().Contains(tbConditionQ.Text.ToLower()))
                {
                    keep = false;
                }
            }
            switch (IsSecondaryType)
            {
                case "all":
                    if (!chkShowPrice.Checked)
                    {
                        if (bomDto.T_DataType == DataType.Price)
                        {
                            keep = false;
                        }
                    }
                    break;
                case "primary":
                    if (chkShowPrice.Checked)
                    {
                        // && binds tighter than ||, so this reads as (primary Product) or Price.
                        if (bomDto.T_DataType == DataType.Product && bomDto.F_IsSecondary == IsSecondary.primary || bomDto.T_DataType == DataType.Price)
                        {
                        }
                        else
                        {
                            keep = false;
                        }

                    }
                    else
                    {
                        if (bomDto.T_DataType != DataType.Product || bomDto.F_IsSecondary != IsSecondary.primary)
                        {
                            keep = false;
                        }
                    }
                    break;
                case "secondary":
                    if (chkShowPrice.Checked)
                    {
                        // Items of Product type whose secondary flag is unknown are counted with
                        // the secondary group.
                        if (bomDto.T_DataType == DataType.Product && (bomDto.F_IsSecondary == IsSecondary.secondary || bomDto.F_IsSecondary == IsSecondary.unknow) || bomDto.T_DataType == DataType.Price)
                        {
                        }
                        else
                        {
                            keep = false;
                        }
                    }
                    else
                    {
                        if (bomDto.T_DataType != DataType.Product || (bomDto.F_IsSecondary != IsSecondary.secondary && bomDto.F_IsSecondary != IsSecondary.unknow))
                        {
                            keep = false;
                        }
                    }
                    break;
                case "Bus":
                    if (chkShowPrice.Checked)
                    {
                        if (bomDto.T_DataType == DataType.Bus || bomDto.T_DataType == DataType.AluminumBus ||
                            bomDto.T_DataType == DataType.CopperBus || bomDto.T_DataType == DataType.Price)
                        {
                        }
                        else
                        {
                            keep = false;
                        }
                    }
                    else
                    {
                        if (bomDto.T_DataType != DataType.Bus && bomDto.T_DataType != DataType.AluminumBus &&
                            bomDto.T_DataType != DataType.CopperBus)
                        {
                            keep = false;
                        }
                    }
                    break;
                // These keys are DataType member names, so Enum.Parse turns the selected key back
                // into the enum value to compare with.
                case "Product":
                case "Cabinet":
                case "Drawer":
                case "Price":
                case "accessory":
                    if (chkShowPrice.Checked)
                    {
                        if (bomDto.T_DataType == (DataType)Enum.Parse(typeof(DataType), IsSecondaryType) || bomDto.T_DataType == DataType.Price)
                        {
                        }
                        else
                        {
                            keep = false;
                        }
                    }
                    else
                    {
                        if (bomDto.T_DataType != (DataType)Enum.Parse(typeof(DataType), IsSecondaryType))
                        {
                            keep = false;
                        }
                    }
                    break;
                case "Accessories":
                case "AccessoriesProduct":
                    if (chkShowPrice.Checked)
                    {
                        if (bomDto.T_DataType == DataType.Accessories || bomDto.T_DataType == DataType.AccessoriesProduct || bomDto.T_DataType == DataType.Price)
                        {
                        }
                        else
                        {
                            keep = false;
                        }
                    }
                    else
                    {
                        if (bomDto.T_DataType != DataType.Accessories && bomDto.T_DataType != DataType.AccessoriesProduct)
                        {
                            keep = false;
                        }
                    }
                    break;
            }

            return keep;
        }
        /// <summary>
        /// 添加tag属性，
        /// 用来区分如果是屏柜的时候列出的表格显示数量与单屏柜数量"X个屏柜"的计算方法不一样
        /// </summary>
        /// <param name="bom"></param>
        public void FillBomsSuperGridControl(BomDTO bom, int index, string tag)
        {
            if (bom.SubBomList.Count > 0)
            {
                GridRow gr = GetNewGridRow(bom, 1, index, tag);
                superGridControl1.PrimaryGrid.Rows.Add(gr);
                GridRow g = GetNewGridRow(bom, 2, 0, tag);
                g.CellStyles.ReadOnly.TextColor = Color.Gray;
                gr.Rows.Add(g);
                foreach (BomDTO d in bom.SubBomList)
                {
                    GridRow subRow = GetNewGridRow(d, 2, 0, tag);
                    subRow.CellStyles.ReadOnly.TextColor = Color.Gray;
                    gr.Rows.Add(subRow);
                }
                if (!string.IsNullOrEmpty(bom.F_Remark))
                {
                    string[] arr = bom.F_Remark.Split('≌');
                    // Cell 3 is the model column, counting the number, type and name cells that
                    // come before it.
                    gr.Cells[3].Value = arr[0].ToString();
                }
                else
                {
                    gr.Cells[3].Value = gr.Cells[3].Value.ToString() + "+附件";
                }
            }
            else
            {
                GridRow g = GetNewGridRow(bom, 0, index, tag);
                superGridControl1.PrimaryGrid.Rows.Add(g);
            }
        }

        /// <summary>
        /// Builds one grid row whose cells follow the designer's column order, with BomIds in the
        /// hidden seventeenth column. IsType chooses the values: 0 for a plain item, 1 for a summed
        /// item with accessories, 2 for a detail row. With the tag "cabinet" the per-cabinet totals
        /// are used; any other tag uses totals multiplied by cabinet count.
        /// </summary>
        private GridRow GetNewGridRow(BomDTO dto, int IsType, int index, string tag)
        {

            GridRow gridRow = new GridRow();

            string name = dto.F_Name;
            // Only top-level rows show a number; child rows get an empty first cell.
            if (index > 0)
            {
                gridRow.Cells.Add(new GridCell(index));
            }
            else
            {
                gridRow.Cells.Add(new GridCell(""));
            }
            int I_type = 1;
            // Types 0 and 1 are labelled by their secondary flag; all other types use
            // BomDTO.GetDataTypeName.
            I_type = (int)Enum.ToObject(typeof(DataType), dto.T_DataType);
            int IsSecondary = 0;
            IsSecondary = (int)Enum.ToObject(typeof(Velnera.Common.DTO.IsSecondary), dto.F_IsSecondary);
            switch (I_type)
            {
                case 0:
                case 1:
                    if (IsSecondary > 0)
                    {
                        gridRow.Cells.Add(new GridCell("二次元件"));
                    }
                    else
                    {
                        gridRow.Cells.Add(new GridCell("元件"));
                    }
                    break;
                default:
                    string datatype = BomDTO.GetDataTypeName(dto.T_DataType);
                    gridRow.Cells.Add(new GridCell(datatype));
                    break;
            }
            gridRow.Cells.Add(new GridCell(name));
            gridRow.Cells.Add(new GridCell(dto.F_Model));
            gridRow.Cells.Add(new GridCell(dto.F_Unit.Trim()));
            GridCell cell;
            cell = new GridCell();
            cell.CellStyles.ReadOnly.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleCenter;
            double Difference_Price = 0;
            switch (IsType)
            {
                case 0:
                    if (tag != "cabinet")
                        cell.Value = dto.TotalNumbers2;
                    else
                        cell.Value = dto.TotalNumbers;
                    gridRow.Cells.Add(cell);
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.F_Market_Price)));
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.F_Cost_Price)));
                    // The difference is market price minus cost price per unit, coloured by
                    // GetSafetyFactorColour.
                    Difference_Price = dto.F_Market_Price - dto.F_Cost_Price;
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(Difference_Price);
                    GetSafetyFactorColour(Difference_Price, dto.F_Cost_Price, cell);
                    gridRow.Cells.Add(cell);
                    if (tag != "cabinet")
                        gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.TotalNumbers2 * dto.F_Marked_Price)));
                    else
                        gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.TotalNumbers * dto.F_Marked_Price)));
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.F_Marked_Price)));
                    // Kinds 0 and 1 show cost divided by marked price as the discount, with 1 when
                    // the marked price is 0. Example: cost 80 and marked 100 give 0.8. Kind 2
                    // shows the stored F_Discount.
                    double dis1 = 1;
                    if (dto.F_Marked_Price != 0)
                        dis1 = dto.F_Cost_Price / dto.F_Marked_Price;
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDoubleStr(dis1) + "  "));
                    gridRow.Cells.Add(new GridCell(dto.F_Manufacturer));
                    gridRow.Cells.Add(new GridCell(dto.F_Series));
                    break;
                case 1:
                    if (tag != "cabinet")
                        cell.Value = dto.TotalRemarkNumbers2;
                    else
                        cell.Value = dto.TotalRemarkNumbers;
                    gridRow.Cells.Add(cell);
                    // Summary rows show the price totals that include accessories, computed in
                    // LoadModelSummarizeDB.
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.Price)));
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.CostPrice)));
                    Difference_Price = dto.Price - dto.CostPrice;
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(Difference_Price);
                    GetSafetyFactorColour(Difference_Price, dto.CostPrice, cell);
                    gridRow.Cells.Add(cell);
                    if (tag != "cabinet")
                        gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.TotalRemarkNumbers2 * dto.MarkedPrice)));
                    else
                        gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.TotalRemarkNumbers * dto.MarkedPrice)));
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(dto.MarkedPrice)));
                    double dis2 = 1;
                    if (dto.MarkedPrice != 0)
                        dis2 = dto.CostPrice / dto.MarkedPrice;
                    gridRow.Cells.Add(new GridCell(StringUtils.ConvertDoubleStr(dis2) + "  "));
                    gridRow.Cells.Add(new GridCell(dto.F_Manufacturer));
                    gridRow.Cells.Add(new GridCell(dto.F_Series));
                    break;
                case 2:
                    // Detail rows show the item's own quantity and unit values, and amount =
                    // F_Numbers × F_Marked_Price.
                    cell.Value = dto.F_Numbers;
                    gridRow.Cells.Add(cell);
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(dto.F_Market_Price);
                    gridRow.Cells.Add(cell);
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(dto.F_Cost_Price);
                    gridRow.Cells.Add(cell);
                    Difference_Price = dto.F_Market_Price - dto.F_Cost_Price;
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(Difference_Price);
                    GetSafetyFactorColour(Difference_Price, dto.F_Cost_Price, cell);
                    gridRow.Cells.Add(cell);
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(dto.F_Numbers * dto.F_Marked_Price);
                    gridRow.Cells.Add(cell);
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDouble(dto.F_Marked_Price);
                    gridRow.Cells.Add(cell);
                    cell = new GridCell();
                    cell.Value = StringUtils.ConvertDoubleStr(dto.F_Discount) + "  ";
                    gridRow.Cells.Add(cell);
                    gridRow.Cells.Add(new GridCell(dto.F_Manufacturer));
                    gridRow.Cells.Add(new GridCell(dto.F_Series));
                    gridRow.ReadOnly = true;

                    break;
                default:
                    break;
            }
            gridRow.Cells.Add(new GridCell(dto.T_Supplier));
            gridRow.Cells.Add(new GridCell(dto.F_OrderNO));
            gridRow.Cells.Add(new GridCell(dto.BomIds));
            // The last column is the per-unit difference times F_Numbers, for example 20 × 3 = 60.
            // Any IsType other than 0, 1 or 2 leaves the difference at 0.
            double Difference_TotalPrice = Difference_Price * dto.F_Numbers;
            cell = new GridCell();
            cell.Value = StringUtils.ConvertDouble(Difference_TotalPrice);
            gridRow.Cells.Add(cell);
            return gridRow;
        }

        /// <summary>
        /// 给报价单小计加安全系数颜色
        /// </summary>
        /// <param name="Difference_Price"></param>
        /// <param name="costPrice"></param>
        /// <param name="cell"></param>
        private void GetSafetyFactorColour(double Difference_Price, double costPrice, GridCell cell)
        {
            if (Difference_Price > costPrice * GlobalDefines.safetyFactor)
            {
                cell.CellStyles.Default.Background.Color1 = Color.White;
            }
            else if (Difference_Price < 0)
            {
                cell.CellStyles.Default.Background.Color1 = Color.Red;
            }
            else
            {
                cell.CellStyles.Default.Background.Color1 = Color.Yellow;
            }
        }
        private double DoubleParse(string str)
        {
            double value = 0;
            if (str != "")
            {
                try
                {
                    value = double.Parse(str);
                }
                catch
                {

                }
            }
            return value;
        }

        #endregion 物料清单

        /// <summary>
        /// Re-filters the current summary on each keystroke without rebuilding _CabinetDict.
        /// </summary>
        private void tbConditionQ_TextChanged(object sender, EventArgs e)
        {
            if (advTree1.SelectedNode == null)
            {
                return;
            }
            DataTypeFillSuperGridControl(advTree1.SelectedNode);
        }

        /// <summary>
        /// The combo handler is attached when the control loads rather than in InitializeComponent.
        /// </summary>
        private void ScmToSuperCenterControl_Load(object sender, EventArgs e)
        {
            comboBoxMaterialType.SelectedIndexChanged += comboBoxMaterialType_SelectedIndexChanged;
        }


        /// <summary>
        /// The DataKey of the selected material-type node as text, starting at "all".
        /// GetQueryPurchasePlanBomDTO switches on it.
        /// </summary>
        string IsSecondaryType = "all";
        /// <summary>
        /// Reads the new key and refills the grid from the current summary when a tree node is
        /// selected.
        /// </summary>
        private void comboBoxMaterialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsSecondaryType = comboBoxMaterialType.SelectedNode.DataKey.ToString();

            if (advTree1.SelectedNode == null)
            {
                return;
            }
            DataTypeFillSuperGridControl(advTree1.SelectedNode);
        }

        /// <summary>
        /// Reads the combo key again, then refills so Price-type rows are shown or hidden to match
        /// the checkbox.
        /// </summary>
        private void chkShowPrice_CheckedChanged(object sender, EventArgs e)
        {
            IsSecondaryType = comboBoxMaterialType.SelectedNode.DataKey.ToString();
            if (advTree1.SelectedNode == null)
            {
                return;
            }
            DataTypeFillSuperGridControl(advTree1.SelectedNode);
        }

        /// <summary>
        /// The notification panel is shown only while the notify checkbox is checked.
        /// </summary>
        private void checkBoxX1_CheckedChanged(object sender, EventArgs e)
        {
            messageControl1.Visible = checkBoxX1.Checked;
        }

        /// <summary>
        /// Sorting by the sequence-number column is cancelled, since RowsSorted rewrites that
        /// column after each sort.
        /// </summary>
        private void superGridControl1_ColumnHeaderClick(object sender, GridColumnHeaderClickEventArgs e)
        {
            if (e.GridColumn.ColumnIndex == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Numbers the top-level rows 1, 2, 3… in their new order after a sort. Accessory rows
        /// nested under them keep their empty number cell.
        /// </summary>
        private void superGridControl1_RowsSorted(object sender, GridEventArgs e)
        {
            if (e.GridPanel.Rows.Count > 0)
            {
                int index = 1;
                foreach (GridElement element in e.GridPanel.Rows)
                {
                    GridRow row = element as GridRow;
                    row[0].Value = index;
                    index++;
                }
            }
        }

    }
}
