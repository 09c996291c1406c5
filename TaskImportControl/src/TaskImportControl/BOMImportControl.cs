/*
 * Lets a user pick a project, browse its tree of folders and cabinets, and then either choose one
 * cabinet or check BOM rows, which are copied into ResultTable before Close is raised. Init stores
 * the login data, sets the mode and the data layer, and starts backgroundWorker1. That worker logs
 * in, loads members, the project and its tree, and its completion builds advTreeBom. In BOM mode,
 * selecting a tree node or a tab starts backgroundWorker2. It fetches each cabinet's BOM for one
 * submit source, using a per-control cache and a list of known-empty cabinets, and merges the BOMs
 * of cabinets under a folder. Its completion fills superGridControl2, and search() then filters
 * that grid. Init must run before either worker, because m_DataLayer is set only there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using Velnera.Utils;
using Velnera.Common;
using Velnera.Common.DTO;

namespace TaskImportControl
{
    public partial class BOMImportControl : UserControl
    {
        /// <summary>
        /// Controls stay disabled until the first load completes. _dtBom gets the BOM columns once
        /// and is refilled by each grid load.
        /// </summary>
        public BOMImportControl()
        {
            InitializeComponent();

            // buttonXHome also ends up disabled here, because its Tag is still null.
            SetControlsEnable(false);

            this.advTreeBom.AllowDrop = false;

            _dtBom = new DataTable();
            BomDTO.IntDataTableColumns(_dtBom);

            // The index is set before the handler is attached, so the initial selection does not
            // run search on the empty grid.
            comboBoxEx1.SelectedIndex = 0;
            this.comboBoxEx1.SelectedIndexChanged += new EventHandler(comboBoxEx1_SelectedIndexChanged);

            //list control row click
            this.projectListControl1.superGridControl1.RowClick += new EventHandler<GridRowClickEventArgs>(superGridControl1_RowClick);
        }

        /// <summary>
        /// Handles a project picked in the project list, and does nothing while backgroundWorker1
        /// is busy or no row is selected. It takes F_Project_ID from the first selected row and
        /// clears the tree id, so the whole tree of that project is loaded. If the list was shown
        /// full-size, it puts the list back into the dropdown, closes the dropdown and reloads.
        /// </summary>
        void superGridControl1_RowClick(object sender, GridRowClickEventArgs e)
        {
            if (!backgroundWorker1.IsBusy)
            {
                if (this.projectListControl1.superGridControl1.PrimaryGrid.SelectedRowCount == 0)
                    return;

                _F_Project_ID = ((GridRow)this.projectListControl1.superGridControl1.PrimaryGrid.GetSelectedRows()[0])["F_Project_ID"].Value.ToString();
                // An empty tree id makes DoWork skip pruning, and makes the completion select no
                // node.
                _F_ProjectTree_ID = "";

                this.node2.Visible = true;
                this.rootNode2.Visible = false;
                this.SetControlsEnable(false);

                // The list is a direct child only when Init had no project id and docked the list
                // over the whole control.
                if (projectListControl1.Parent == this)
                {
                    this.Controls.Remove(this.projectListControl1);
                    foreach (Control ctr in this.Controls)
                    {
                        // Tag holds the visibility that Init saved before hiding each child. Only
                        // children that were visible are shown again.
                        if ((ctr.Tag != null) && ((bool)ctr.Tag))
                        {
                            ctr.Visible = true;
                        }
                    }
                    // Reassigning the hosted control returns the list into
                    // buttonXProjectSelector's popup after it was shown directly.
                    this.controlContainerItem1.Control = this.projectListControl1;
                }

                if (this.buttonXProjectSelector.Expanded)
                    this.buttonXProjectSelector.Expanded = false;

                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Keys are cabinet id plus submit-source code, for example "A2" for cabinet "A" with
        /// source 2. They mark cabinets the server returned no BOM for, so backgroundWorker2 does
        /// not request them again.
        /// </summary>
        List<string> _NullF_ProjectTreeList = new List<string>();

        private string _F_Tenant_Login_ID;
        private string _F_Login_ID;
        private string _F_Password;
        private int _tpye;
        private bool _isSelectCabinet;
        private string _F_Project_ID;
        private string _F_ProjectTree_ID;
        /// <summary>
        /// The tree id passed to Init, which buttonXHome restores.
        /// </summary>
        private string _F_ProjectTree_IDHome;
        private DataLayer m_DataLayer;
        private DataSet _dsMember;
        private DataSet _dsOneProject;
        private DataSet _dsProjectTree;
        private DataTable _dtBom;
        /// <summary>
        /// Holds the single row whose F_BOM_XML the grid currently shows.
        /// </summary>
        private DataSet _DsBomListCurrentBySource;
        /// <summary>
        /// Accumulates every BOM row fetched by backgroundWorker2 across selections. It is checked
        /// before asking the server again.
        /// </summary>
        private DataSet _DsBomListCurrentBySourceCache;
        /// <summary>
        /// Output read by the host after Close. In BOM mode, Init creates it with BOM columns and
        /// rows are appended to it. In cabinet mode it is replaced by a one-row clone of the tree
        /// table.
        /// </summary>
        public DataTable ResultTable;

        /// <summary>
        /// Same as the full overload, with cabinet selection turned off.
        /// </summary>
        public void Init(string F_Tenant_Login_ID, string F_Login_ID, string F_Password, int tpye, string F_Project_ID, string F_ProjectTree_ID, string ServerURL, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            Init(F_Tenant_Login_ID, F_Login_ID, F_Password, tpye, F_Project_ID, F_ProjectTree_ID, ServerURL, false, SoftwareSubmitFrom, F_DogID);
        }

        /// <summary>
        /// Ignored while backgroundWorker1 is busy. Otherwise it stores the credentials and mode,
        /// wires the tree events for the mode, keeps the home ids, and starts backgroundWorker1.
        /// </summary>
        public void Init(string F_Tenant_Login_ID, string F_Login_ID, string F_Password, int tpye, string F_Project_ID, string F_ProjectTree_ID, string ServerURL, bool isSelectCabinet, GlobalDefines.SoftwareSubmitFrom SoftwareSubmitFrom, string F_DogID)
        {
            if (!backgroundWorker1.IsBusy)
            {
                _F_Tenant_Login_ID = F_Tenant_Login_ID;
                _F_Login_ID = F_Login_ID;
                _F_Password = F_Password;
                _tpye = tpye;
                _isSelectCabinet = isSelectCabinet;

                // When _tpye is 1, it copies DataSetSurrogate.dll from this assembly's folder to
                // the application base folder, then loads it by full name. This happens only if
                // the target is missing and the source exists.
                if (_tpye == 1)
                {
                    string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    string sourceDllFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "DataSetSurrogate.dll");
                    string targetDllFileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataSetSurrogate.dll");
                    if (!System.IO.File.Exists(targetDllFileName) && System.IO.File.Exists(sourceDllFileName))
                    {
                        System.IO.File.Copy(sourceDllFileName, targetDllFileName);
                        AppDomain.CurrentDomain.Load("DataSetSurrogate, Version=1.0.1.0, Culture=neutral, PublicKeyToken=4fbddf16e3a769ae");
                    }
                }

                // Cabinet mode hides the BOM grid half and makes the root unselectable, so a
                // cabinet is picked by double-click or by OK. Removing each handler before adding
                // it keeps repeated Init calls from attaching it twice.
                if (_isSelectCabinet)
                {
                    this.splitContainer1.Panel2Collapsed = true;
                    this.rootNode2.Selectable = false;

                    advTreeBom.NodeDoubleClick -= new TreeNodeMouseEventHandler(advTreeBom_NodeDoubleClick);
                    advTreeBom.NodeDoubleClick += new TreeNodeMouseEventHandler(advTreeBom_NodeDoubleClick);
                }
                else
                {
                    // ResultTable is recreated on every Init, so rows from an earlier use are
                    // dropped.
                    ResultTable = new DataTable();
                    BomDTO.IntDataTableColumns(ResultTable);

                    advTreeBom.AfterNodeSelect -= new AdvTreeNodeEventHandler(advTreeBom_AfterNodeSelect);
                    advTreeBom.AfterNodeSelect += new AdvTreeNodeEventHandler(advTreeBom_AfterNodeSelect);
                }

                _F_Project_ID = F_Project_ID;

                // The original project id is kept in the Tag. SetControlsEnable enables the home
                // button only when this value is not empty.
                this.buttonXHome.Tag = F_Project_ID;

                _F_ProjectTree_IDHome = F_ProjectTree_ID;
                _F_ProjectTree_ID = F_ProjectTree_ID;

                m_DataLayer = DataLayer.getInstance(ServerURL, SoftwareSubmitFrom, F_DogID);

                this.node2.Visible = true;
                this.rootNode2.Visible = false;

                // With no project, each child's Visible is saved into its Tag, every child is
                // hidden, and the project list fills the control. A later row click restores the
                // saved visibility.
                if (string.IsNullOrEmpty(F_Project_ID))
                {
                    foreach (Control ctr in this.Controls)
                    {
                        ctr.Tag = ctr.Visible;
                        ctr.Visible = false;
                    }

                    this.projectListControl1.Visible = true;
                    this.projectListControl1.Dock = DockStyle.Fill;
                    this.Controls.Add(this.projectListControl1);
                }

                // The worker runs even without a project. DoWork then only logs in and loads
                // members, and it returns 1.
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// e.Result codes: -1 means login or the member load did not finish; 1 means members are
        /// loaded but no project tree was loaded; 2 means the project and its tree are ready. Login
        /// happens only when the data layer has no tenant id yet. Exceptions are caught and leave
        /// the last assigned code.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = -1;
            try
            {
                if (m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID == null || m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID == "")
                {
                    if (m_DataLayer.GetTicket(_F_Tenant_Login_ID, _F_Login_ID, _F_Password, m_DataLayer._EncryptString, false, true) != (DataLayerResult.Success))
                    {
                        MyMessageBox1.MessageBoxShowError("连接共享中心服务器失败！");
                        return;
                    }
                }

                // The member list is fetched once per control and copied, so later data-layer
                // calls do not change it.
                if (_dsMember == null)
                {
                    if (m_DataLayer.GetMemberList() != (DataLayerResult.Success))
                    {
                        MyMessageBox1.MessageBoxShowError("获取用户数据失败！");
                        return;
                    }
                    _dsMember = m_DataLayer.DsMember.Copy();
                }

                e.Result = 1;
                if (_F_Project_ID != "")
                {
                    // A failure here leaves the result at 1, so the completion takes the
                    // project-list path.
                    if ((m_DataLayer.GetOneProject(_F_Project_ID) != DataLayerResult.Success) || (m_DataLayer.DsOneProject.Tables[0].Rows.Count == 0))
                    {
                        MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "失败！");
                        return;
                    }
                    // Copies keep this project's tables stable while m_DataLayer is reused for
                    // other requests.
                    _dsOneProject = m_DataLayer.DsOneProject.Copy();

                    if (m_DataLayer.GetProjectTreeList(_F_Project_ID) != DataLayerResult.Success)
                    {
                        MyMessageBox1.MessageBoxShowError("获取" + CommonDefine.project_Title + "的树列表失败！");
                        return;
                    }
                    _dsProjectTree = m_DataLayer.DsProjectTree.Copy();
                    // With a target tree id, the tree is pruned to that node, its ancestors and
                    // its descendants before the tree is built.
                    if (!string.IsNullOrEmpty(_F_ProjectTree_ID))
                    {
                        RemoveNoNeedNodes();
                    }

                    e.Result = 2;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the loading node. For code 1, it initializes the full-size project list once. For
        /// code 2, it rebuilds the tree under rootNode2. In every case the tab check images are
        /// cleared and the controls are enabled again.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.node2.Visible = false;
                switch ((int)e.Result)
                {
                    case 1:
                        if (this.projectListControl1.Parent == this && !this.projectListControl1.IsInit)
                        {
                            this.projectListControl1.Init(m_DataLayer, _dsMember, this);
                            this.projectListControl1.ShowTaskList4Page();
                        }
                        break;
                    case 2:
                        // The project name comes from the first project row, and also labels the
                        // project selector button.
                        this.rootNode2.Text = _dsOneProject.Tables[0].Rows[0]["F_Name"].ToString();
                        this.buttonXProjectSelector.Text = rootNode2.Text;
                        this.rootNode2.Image = Resource.Document.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                        this.rootNode2.Nodes.Clear();
                        // A null id starts from the rows with an empty or NULL parent, which are
                        // the top level of the tree.
                        AdvTreeBomAddNode(this.rootNode2, null);
                        this.rootNode2.Visible = true;
                        this.advTreeBom.ExpandAll();
                        this.SetControlsEnable(true);

                        if (!string.IsNullOrEmpty(_F_ProjectTree_ID))
                        {
                            // Find matches node Name, which AdvTreeBomAddNode sets to
                            // F_ProjectTree_ID. In BOM mode, selecting the node fires
                            // AfterNodeSelect and starts the BOM load.
                            DevComponents.AdvTree.Node[] nodes = this.rootNode2.Nodes.Find(_F_ProjectTree_ID, true);
                            if (nodes.Length > 0)
                            {
                                this.advTreeBom.SelectedNode = nodes[0];
                            }
                        }
                        break;
                    case 0:
                        break;
                    case -1:
                        break;
                    default:
                        break;
                }

                this.superTabItem1.Image = null;
                this.superTabItem2.Image = null;
                this.superTabItem3.Image = null;

                this.SetControlsEnable(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the target row, its ancestors and its whole subtree, and deletes every other row.
        /// If the target id is not in the table, needNodes stays empty and all rows are removed.
        /// Example: with R→F→{C1,C2} and R→G and target F, the rows kept are F, R, C1 and C2; G is
        /// dropped.
        /// </summary>
        private void RemoveNoNeedNodes()
        {
            List<string> needNodes = new List<string>();
            DataRow[] drs = _dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + _F_ProjectTree_ID + "'");
            if (drs.Length > 0)
            {
                needNodes.Add(drs[0]["F_ProjectTree_ID"].ToString());
                GetUpTreeNode(_F_ProjectTree_ID, needNodes);
                GetSubTreeNode(_F_ProjectTree_ID, needNodes);
            }

            for (int i = 0; i < _dsProjectTree.Tables[0].Rows.Count; i++)
            {
                if (!needNodes.Contains(this._dsProjectTree.Tables[0].Rows[i]["F_ProjectTree_ID"].ToString()))
                {
                    this._dsProjectTree.Tables[0].Rows.RemoveAt(i);
                    // RemoveAt shifts later rows down, so the index steps back to re-check the row
                    // that moved into this position.
                    i--;
                }
            }
        }

        /// <summary>
        /// Walks F_ParentID links upward and adds each ancestor, but not the start row. It stops at
        /// an empty parent or at a parent id with no row.
        /// </summary>
        private void GetUpTreeNode(string F_ProjectTree_ID, List<string> needNodes)
        {
            DataRow[] drs = this._dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            if (drs.Length > 0)
            {
                while (!string.IsNullOrEmpty(drs[0]["F_ParentID"].ToString()))
                {
                    drs = this._dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + drs[0]["F_ParentID"].ToString() + "'");
                    if (drs.Length <= 0)
                    {
                        break;
                    }
                    needNodes.Add(drs[0]["F_ProjectTree_ID"].ToString());
                }
            }
        }

        /// <summary>
        /// Adds the whole subtree below the given id depth-first. The given id itself is not added.
        /// </summary>
        private void GetSubTreeNode(string F_ProjectTree_ID, List<string> needNodes)
        {
            DataRow[] drs = _dsProjectTree.Tables[0].Select("F_ParentID='" + F_ProjectTree_ID + "'");
            if (drs.Length > 0)
            {
                foreach (DataRow dr in drs)
                {
                    needNodes.Add(dr["F_ProjectTree_ID"].ToString());
                    GetSubTreeNode(dr["F_ProjectTree_ID"].ToString(), needNodes);
                }
            }
        }

        /// <summary>
        /// Adds the children of the given id, sorted by F_OrderID. Rows with F_Style "100" become
        /// folder nodes and are recursed into. Every other row becomes a cabinet leaf with four
        /// extra cells that fill header columns two to five. Name holds the id for Find, and Tag
        /// holds the DataRow that later handlers read.
        /// </summary>
        private void AdvTreeBomAddNode(Node parent, string F_ProjectTree_ID)
        {
            DataRow[] drs = new DataRow[0];
            if (string.IsNullOrEmpty(F_ProjectTree_ID))
            {
                drs = _dsProjectTree.Tables[0].Select("F_ParentID='' or F_ParentID is NULL", "F_OrderID");
            }
            else
            {
                drs = _dsProjectTree.Tables[0].Select("F_ParentID='" + F_ProjectTree_ID + "'", "F_OrderID");
            }

            foreach (DataRow dr in drs)
            {
                Node node = new Node(dr["F_Name"].ToString());
                node.Name = dr["F_ProjectTree_ID"].ToString();
                node.Tag = dr;

                if (dr["F_Style"].ToString() == "100")
                {
                    node.Image = Resource.folder_Close.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                    node.ImageExpanded = Resource.folder_Open.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                    AdvTreeBomAddNode(node, dr["F_ProjectTree_ID"].ToString());
                    node.DataKeyString = "folder";
                    // In cabinet mode folders cannot be selected, so only cabinets can be picked.
                    node.Selectable = !_isSelectCabinet;
                }
                else
                {
                    node.Image = Resource.drawer.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                    node.Cells.Add(new Cell(dr["F_Name2"].ToString()));
                    node.Cells.Add(new Cell(dr["F_Number"].ToString()));
                    node.Cells.Add(new Cell(dr["F_Model"].ToString()));
                    node.Cells.Add(new Cell(dr["F_Size"].ToString()));
                    node.DataKeyString = "cabinet";
                }

                parent.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Builds text of the form "nickname time how-submitted". Codes 1, 2 and 3 map to quote,
        /// material list and drawing, and any other code gives the unknown wording. Example:
        /// ("m1","t","2") gives the member's nickname followed by " t 用料单提交".
        /// </summary>
        private string GetSubmitInfo(string F_Submit, string F_Submit_Time, string F_Submit_From)
        {
            string result = GetNickNameByMemberID(F_Submit);
            result += " " + F_Submit_Time;
            switch (F_Submit_From)
            {
                case "1":
                    result += " 用报价";
                    break;
                case "2":
                    result += " 用料单";
                    break;
                case "3":
                    result += " 用图纸";
                    break;
                default:
                    result += " 用未知方式";
                    break;
            }
            result += "提交";
            return result;
        }

        /// <summary>
        /// Returns the member id when no member row matches or the nickname is empty.
        /// </summary>
        private string GetNickNameByMemberID(string F_Member_ID)
        {
            string NickName = "";
            DataRow[] drs = _dsMember.Tables[0].Select("F_Member_ID = '" + F_Member_ID + "'");
            if (drs.Length > 0)
            {
                NickName = drs[0]["F_NickName"].ToString();
            }

            if (NickName == "")//若昵称为空，则显示用户名
                return F_Member_ID;
            else
                return NickName;
        }

        /// <summary>
        /// A null node clears the grid, unchecks select-all and disables the toolbar. Otherwise the
        /// tab-changing handler is detached, so the tab switch made by backgroundWorker2's
        /// completion does not start a second load; that completion re-attaches it.
        /// </summary>
        private void advTreeBom_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (e.Node == null)
            {
                this.superGridControl2.PrimaryGrid.Rows.Clear();
                this.checkBoxX1.Checked = false;
                this.panelEx1.Enabled = false;
                return;
            }

            this.superTabStrip1.SelectedTabChanging -= new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(superTabStrip1_SelectedTabChanging);
            // The tree control is passed as the worker argument, which makes DoWork pick the
            // source from the selected node.
            SetSuperGridControl2(sender);

            this.panelEx1.Enabled = true;
        }

        private void superTabStrip1_SelectedTabChanging(object sender, SuperTabStripSelectedTabChangingEventArgs e)
        {
            // The new tab is passed, so DoWork loads that tab's submit source.
            SetSuperGridControl2(e.NewValue);
        }

        /// <summary>
        /// Requests arriving while backgroundWorker2 runs are dropped. With no selected node
        /// nothing happens.
        /// </summary>
        private void SetSuperGridControl2(object sender)
        {
            if (this.advTreeBom.SelectedNode == null)
            {
                return;
            }

            if (!backgroundWorker2.IsBusy)
            {
                this.Cursor = Cursors.WaitCursor;

                SetControlsEnable(false);
                this.superGridControl2.PrimaryGrid.Rows.Clear();
                backgroundWorker2.RunWorkerAsync(sender);
            }
        }

        /// <summary>
        /// Builds reList: [0] success flag, [1] whether the completion should clear the tab check
        /// images, [2] an optional tab to select. It chooses the submit source, finds the cabinets
        /// under the selected node, fetches or reuses their BOMs, and leaves the rows to show in
        /// _DsBomListCurrentBySource.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            //true为有效数据
            ArrayList reList = new ArrayList();
            reList.Add(false);

            e.Result = reList;

            bool updateBySuperTabItem = false;
            bool isFromPreData = false;

            //false为其他树节点为判断依据
            bool useSuperTabItem = false;
            // Source codes: 2 is the first tab, 1 the second, 3 the third. The default 2 remains
            // for a cabinet node, where the latest version is fetched.
            int F_Submit_From = 2;

            // The argument is either the tree control or a SuperTabItem, depending on whether a
            // node or a tab triggered the load.
            if (e.Argument.GetType() == typeof(SuperTabItem))
            {
                updateBySuperTabItem = true;
                SuperTabItem superTabItem = (SuperTabItem)e.Argument;
                if (superTabItem == superTabItem1)
                {
                    F_Submit_From = 2;
                }
                else if (superTabItem == superTabItem2)
                {
                    F_Submit_From = 1;
                }
                else if (superTabItem == superTabItem3)
                {
                    F_Submit_From = 3;
                }
            }
            else if (advTreeBom.SelectedNode.DataKeyString != "cabinet")
            {
                useSuperTabItem = true;
                string F_ParentID = "";
                // The root node has no DataRow in its Tag, so an empty parent id stands for the
                // whole project.
                if (advTreeBom.SelectedNode != rootNode2)
                {
                    F_ParentID = ((DataRow)advTreeBom.SelectedNode.Tag)["F_ProjectTree_ID"].ToString();
                }

                string F_Submit_From_Str;
                if (this.m_DataLayer.GetProjectTreeLatestVersionSubmitFrom(_F_Project_ID, F_ParentID, out F_Submit_From_Str) != DataLayerResult.Success)
                {
                    MyMessageBox1.MessageBoxShowError("获取最新版本的提交方式失败！");
                    return;
                }
                // A non-empty source from the folder's latest version overrides the tab. An empty
                // one falls back to the currently selected tab.
                if (F_Submit_From_Str != "")
                {
                    //目录指向的数据有效就以最新的为准 否则  还是按页签指向的数据来获取
                    isFromPreData = true;
                    F_Submit_From = int.Parse(F_Submit_From_Str);
                }
                else
                {
                    updateBySuperTabItem = true;
                    SuperTabItem superTabItem = superTabStrip1.SelectedTab;
                    if (superTabItem == superTabItem1)
                    {
                        F_Submit_From = 2;
                    }
                    else if (superTabItem == superTabItem2)
                    {
                        F_Submit_From = 1;
                    }
                    else if (superTabItem == superTabItem3)
                    {
                        F_Submit_From = 3;
                    }
                }
            }
            else
            {
                useSuperTabItem = true;
            }

            reList.Add(useSuperTabItem);

            List<string> F_ProjectTreeIDList = new List<string>();
            // Collects the selected node itself if it is a cabinet, plus every cabinet below it.
            // With none, the worker returns with reList[0] false.
            GetSubCabinetNode(advTreeBom.SelectedNode, F_ProjectTreeIDList);
            if (F_ProjectTreeIDList.Count == 0)
            {
                return;
            }

            List<string> NeedUpdateIDList = new List<string>();

            DataSet dsPre = null;
            DataSet ds = null;
            // Which data-layer dataset is read depends on the mode. Source-based requests use the
            // current-by-source list; a cabinet node uses the latest version.
            if (updateBySuperTabItem || isFromPreData)
            {
                ds = m_DataLayer.DsBomListCurrentBySource;
            }
            else
            {
                ds = m_DataLayer.DsBomListLatestVersion;
            }

            // From the cache, the newest row per cabinet (F_Submit_Time desc) that matches the
            // mode's flags goes into dsPre. Only cabinets missing from the cache and not known to
            // be empty go into NeedUpdateIDList. Clone gives dsPre the structure without rows.
            if (_DsBomListCurrentBySourceCache != null)
            {
                dsPre = _DsBomListCurrentBySourceCache.Clone();
                foreach (string id in F_ProjectTreeIDList)
                {
                    string filterStr = "";
                    if (updateBySuperTabItem || isFromPreData)
                    {
                        filterStr = "F_ProjectTree_ID='" + id + "' and F_Submit_From=" + F_Submit_From + " and F_Is_SubCurrent = 1";
                    }
                    else
                    {
                        filterStr = "F_ProjectTree_ID='" + id + "' and F_Is_Current = 1";
                    }
                    DataRow[] drs = this._DsBomListCurrentBySourceCache.Tables[0].Select(filterStr, "F_Submit_Time desc");
                    if (drs.Length > 0)
                    {
                        dsPre.Tables[0].Rows.Add(drs[0].ItemArray);
                    }
                    else if (!_NullF_ProjectTreeList.Contains(id + F_Submit_From))
                    {
                        NeedUpdateIDList.Add(id);
                    }
                }
            }
            else
            {
                // Without a cache, every cabinet is requested.
                NeedUpdateIDList = F_ProjectTreeIDList;
            }

            if (NeedUpdateIDList.Count > 0)
            {
                if (updateBySuperTabItem || isFromPreData)
                {
                    if (m_DataLayer.GetProjectTreeBomListCurrentBySource(_F_Project_ID, F_Submit_From, NeedUpdateIDList.ToArray()) != DataLayerResult.Success)
                    {
                        MyMessageBox1.MessageBoxShowError("获取BOM数据失败！");
                        return;
                    }
                    ds = m_DataLayer.DsBomListCurrentBySource;
                }
                else
                {
                    if (m_DataLayer.GetProjectTreeBomListLatestVersion(_F_Project_ID, NeedUpdateIDList.ToArray()) != DataLayerResult.Success)
                    {
                        MyMessageBox1.MessageBoxShowError("获取BOM数据失败！");
                        return;
                    }
                    ds = m_DataLayer.DsBomListLatestVersion;
                }

                // Cabinets absent from the response are recorded as empty. A latest-version miss
                // is recorded under all three source codes, so later requests from any tab skip
                // that cabinet.
                foreach (string id in NeedUpdateIDList)
                {
                    if (ds.Tables[0].Select("F_ProjectTree_ID='" + id + "'").Length == 0)
                    {
                        if (updateBySuperTabItem || isFromPreData)
                        {
                            _NullF_ProjectTreeList.Add(id + F_Submit_From);
                        }
                        else
                        {
                            _NullF_ProjectTreeList.Add(id + "1");
                            _NullF_ProjectTreeList.Add(id + "2");
                            _NullF_ProjectTreeList.Add(id + "3");
                        }
                    }
                }

                // The first fetch seeds the cache with a copy. Later fetches are merged into it.
                if (_DsBomListCurrentBySourceCache == null)
                {
                    _DsBomListCurrentBySourceCache = ds.Copy();
                }
                else
                {
                    _DsBomListCurrentBySourceCache.Merge(ds);
                }
            }
            else
            {
                // When nothing was fetched, the data layer's dataset is emptied in place, so only
                // the cached rows in dsPre remain after the merge below.
                if (ds != null && ds.Tables.Count > 0)
                {
                    ds.Tables[0].Rows.Clear();
                }
            }

            if (dsPre != null)
            {
                // ds now holds the fetched rows plus the rows reused from the cache.
                ds.Merge(dsPre);
            }

            SuperTabItem newSelectTabItem = null;
            // For a node-driven request, or when the source came from the folder's latest version,
            // the tab matching the first row's source is chosen. For example, source "2" selects
            // superTabItem1.
            if (!updateBySuperTabItem || isFromPreData)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    switch (ds.Tables[0].Rows[0]["F_Submit_From"].ToString())
                    {
                        case "1":
                            newSelectTabItem = this.superTabItem2;
                            reList.Add(newSelectTabItem);
                            break;
                        case "2":
                            newSelectTabItem = this.superTabItem1;
                            reList.Add(newSelectTabItem);
                            break;
                        case "3":
                            newSelectTabItem = this.superTabItem3;
                            reList.Add(newSelectTabItem);
                            break;
                    }
                }
            }

            // For a cabinet, all of its rows are kept, and the completion shows row 0. For a
            // folder with rows, each cabinet's BOM is scaled by that cabinet's F_Number (default
            // 1) and merged into one table, which is stored as XML in a single row.
            if (this.advTreeBom.SelectedNode.DataKeyString == "cabinet")
            {
                this._DsBomListCurrentBySource = ds.Copy();
            }
            else if (ds.Tables[0].Rows.Count > 0)
            {
                this._DsBomListCurrentBySource = ds.Clone();

                DataTable dtBOMOut = new DataTable();
                BomDTO.IntDataTableColumns(dtBOMOut);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string F_ProjectTree_ID = dr["F_ProjectTree_ID"].ToString();
                    int cabinetNumber = 1;

                    DataRow[] drsCab = this._dsProjectTree.Tables[0].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
                    if (drsCab.Length > 0 && drsCab[0]["F_Number"].ToString() != "")
                    {
                        // Example: a cabinet with F_Number "3" turns an item quantity of 2 into 6
                        // in the merged BOM.
                        cabinetNumber = int.Parse(drsCab[0]["F_Number"].ToString());
                    }

                    MergeCabinetBOMs(dr, F_ProjectTree_ID, cabinetNumber, dtBOMOut);
                }
                // The first fetched row carries the other fields, and its XML is replaced by the
                // merged BOM.
                _DsBomListCurrentBySource.Tables[0].Rows.Add(ds.Tables[0].Rows[0].ItemArray);
                _DsBomListCurrentBySource.Tables[0].Rows[0]["F_BOM_XML"] = BomDTO.DataTable2Xml(dtBOMOut);
            }
            else if (ds.Tables[0].Rows.Count == 0)
            {
                this._DsBomListCurrentBySource = ds.Copy();
            }

            // Reached only when no step above returned early, so the completion fills the grid
            // only after a full run.
            reList[0] = true;
        }

        /// <summary>
        /// Reads reList from DoWork, applies the tab changes, and rebuilds the grid from row 0 of
        /// _DsBomListCurrentBySource.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With no data, it only re-enables the controls and re-attaches the tab handler. The
            // grid stays as SetSuperGridControl2 cleared it.
            if (!(bool)((ArrayList)e.Result)[0])//无数据
            {
                this.SetControlsEnable(true);
                this.Cursor = Cursors.Arrow;

                this.superTabStrip1.SelectedTabChanging -= new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(superTabStrip1_SelectedTabChanging);
                this.superTabStrip1.SelectedTabChanging += new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(superTabStrip1_SelectedTabChanging);

                return;
            }

            if (((ArrayList)e.Result).Count > 1 && (bool)((ArrayList)e.Result)[1])//目录树里的节点
            {
                this.superTabItem1.Image = null;
                this.superTabItem2.Image = null;
                this.superTabItem3.Image = null;
            }

            // The tab is switched while the handler is detached, so no reload starts. The check
            // image marks the tab whose data is shown.
            if (((ArrayList)e.Result).Count > 2)//切换页签
            {
                this.superTabStrip1.SelectedTab = (SuperTabItem)((ArrayList)e.Result)[2];

                this.superTabStrip1.SelectedTab.Image = Resource.check_16;
            }

            // Removing before adding keeps exactly one subscription.
            this.superTabStrip1.SelectedTabChanging -= new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(superTabStrip1_SelectedTabChanging);
            this.superTabStrip1.SelectedTabChanging += new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(superTabStrip1_SelectedTabChanging);

            this.superGridControl2.PrimaryGrid.Rows.Clear();
            this.checkBoxX1.Checked = false;
            if (_DsBomListCurrentBySource.Tables[0].Rows.Count > 0 && _DsBomListCurrentBySource.Tables[0].Rows[0]["F_BOM_XML"].ToString() != "")
            {
                DataRow dr = _DsBomListCurrentBySource.Tables[0].Rows[0];
                try
                {
                    _dtBom.Clear();
                    BomDTO.Xml2DataTable(dr["F_BOM_XML"].ToString(), dr["F_ProjectTree_ID"].ToString(), _dtBom);

                    int bomIndex = 1;

                    // Top-level BOM rows, excluding the Description type, are sorted by type, then
                    // secondary flag, then order. Each one gets the sequence number bomIndex.
                    foreach (DataRow dr2 in _dtBom.Select("(F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL) and T_DataType<>" + (int)DataType.Description, "T_DataType,F_IsSecondary,F_OrderID"))
                    {
                        DataRow[] subRows = _dtBom.Select("F_Parent_BOM_ID='" + dr2["F_BOM_ID"].ToString() + "'");
                        // An item without children becomes a single row. Its Tag list holds just
                        // its DataRow, which OK or double-click export.
                        if (subRows.Length == 0)
                        {
                            GridRow gridRow = GetNewGridRow(dr2, bomIndex);
                            gridRow.Tag = new List<DataRow>();
                            ((List<DataRow>)gridRow.Tag).Add(dr2);
                            this.superGridControl2.PrimaryGrid.Rows.Add(gridRow);
                        }
                        else
                        {
                            // An item with children becomes a parent row. Its first child repeats
                            // the item, and each accessory follows as another child. The parent's
                            // Tag holds the item and all accessories, so exporting it copies every
                            // one of them.
                            GridRow mainRow = GetNewGridRow(dr2, bomIndex);
                            mainRow.Tag = new List<DataRow>();
                            ((List<DataRow>)mainRow.Tag).Add(dr2);

                            // Marked and cost totals add unit price × quantity for the item and
                            // each accessory, while TotalPrice adds the F_TotalPrice values.
                            // Example: item price 10 qty 2 and one accessory price 5 qty 2 give
                            // Marked_Price 20 + 10 = 30.
                            double Marked_Price = 0;//标准价 原来是表价
                            double Cost_Price = 0;//折扣单价 原来是折后价
                            double TotalPrice = 0;
                            double addNumber = 0;

                            this.superGridControl2.PrimaryGrid.Rows.Add(mainRow);
                            addNumber = DoubleParse(dr2["F_Numbers"].ToString());
                            Marked_Price += DoubleParse(dr2["F_Marked_Price"].ToString()) * addNumber;
                            Cost_Price += DoubleParse(dr2["F_Cost_Price"].ToString()) * addNumber;
                            TotalPrice += DoubleParse(dr2["F_TotalPrice"].ToString());


                            GridRow pRow = GetNewGridRow(dr2, null);
                            pRow.ShowCheckBox = false;
                            mainRow.Rows.Add(pRow);

                            foreach (DataRow subRow in subRows)
                            {
                                Marked_Price += DoubleParse(subRow["F_Marked_Price"].ToString()) * DoubleParse(subRow["F_Numbers"].ToString());
                                Cost_Price += DoubleParse(subRow["F_Cost_Price"].ToString()) * DoubleParse(subRow["F_Numbers"].ToString());
                                TotalPrice += DoubleParse(subRow["F_TotalPrice"].ToString());
                                GridRow gridRow = GetNewGridRow(subRow, null);
                                gridRow.ShowCheckBox = false;
                                mainRow.Rows.Add(gridRow);
                                ((List<DataRow>)mainRow.Tag).Add(subRow);
                            }
                            // Cells[1] is the model column. An empty remark appends the accessory
                            // suffix to it; otherwise the text before '≌' replaces the model.
                            if (string.IsNullOrEmpty(dr2["F_Remark"].ToString()))
                            {
                                mainRow.Cells[1].Value = mainRow.Cells[1].Value.ToString() + "+附件";
                            }
                            else
                            {
                                string[] strs = dr2["F_Remark"].ToString().Split(new char[] { '≌' });
                                mainRow.Cells[1].Value = strs[0].ToString();
                            }
                            mainRow.Cells["F_Marked_Price"].Value = StringUtils.ConvertDouble(Marked_Price);
                            // The summed total is multiplied by the quantity shown on the parent
                            // row. The discount shown is cost total divided by marked total.
                            mainRow.Cells["F_TotalPrice"].Value = StringUtils.ConvertDouble(TotalPrice * double.Parse(mainRow.Cells["F_Numbers"].Value.ToString()));
                            mainRow.Cells["F_Discount"].Value = StringUtils.ConvertDouble2((Cost_Price / Marked_Price));
                            mainRow.Cells["F_Cost_Price"].Value = StringUtils.ConvertDouble(Cost_Price);
                        }
                        bomIndex++;
                    }
                    superGridControl2.PrimaryGrid.ExpandAll();

                }
                catch (Exception ex)
                {
                    MyMessageBox1.MessageBoxShowError(ex.Message);
                }
            }

            // Reapplies the current type and text filter to the new rows.
            this.search();

            SetControlsEnable(true);
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Depth-first walk that adds the node itself when it is a cabinet, then adds every cabinet
        /// below it.
        /// </summary>
        private void GetSubCabinetNode(Node parent, List<string> ids)
        {
            if (parent.DataKeyString == "cabinet")
            {
                ids.Add(((DataRow)parent.Tag)["F_ProjectTree_ID"].ToString());
            }

            foreach (Node node in parent.Nodes)
            {
                GetSubCabinetNode(node, ids);
            }
        }

        /// <summary>
        /// Merges one cabinet's top-level items into dtBOMOut. An item matches an existing one when
        /// model, name and manufacturer are equal and the sets of accessories match. On a match,
        /// cabinetNumber × quantity is added to the existing quantity, the total is recomputed as
        /// marked price × quantity, and each existing accessory takes the parent's new quantity.
        /// Otherwise the item and its accessories are scaled and appended. Example: existing qty 4,
        /// plus 2 cabinets × qty 3, gives 10.
        /// </summary>
        private void MergeCabinetBOMs(DataRow drIn, string F_ProjectTree_ID, int cabinetNumber, DataTable dtBOMOut)
        {
            if (drIn["F_BOM_XML"].ToString() != "")
            {
                DataTable dt = new DataTable();
                BomDTO.IntDataTableColumns(dt);
                BomDTO.Xml2DataTable(drIn["F_BOM_XML"].ToString(), F_ProjectTree_ID, dt);

                foreach (DataRow dr in dt.Select("F_Parent_BOM_ID is NULL or F_Parent_BOM_ID=''"))
                {
                    bool find = false;
                    foreach (DataRow _dr in dtBOMOut.Select("F_Model='" + dr["F_Model"].ToString() + "'"))
                    {
                        if (_dr["F_Name"].ToString() == dr["F_Name"].ToString() && _dr["F_Manufacturer"].ToString() == dr["F_Manufacturer"].ToString() && IsSubBOMEqual(dr, _dr, dt, dtBOMOut))
                        {
                            // Empty quantities count as 0. A non-empty value that is not numeric
                            // makes double.Parse throw.
                            _dr["F_Numbers"] = (_dr["F_Numbers"].ToString()=="" ? 0 : double.Parse(_dr["F_Numbers"].ToString())) + cabinetNumber * (dr["F_Numbers"].ToString()=="" ? 0 : double.Parse(dr["F_Numbers"].ToString()));
                            _dr["F_TotalPrice"] = (_dr["F_Marked_Price"].ToString()=="" ? 0 : double.Parse(_dr["F_Marked_Price"].ToString())) * double.Parse(_dr["F_Numbers"].ToString());
                            foreach (DataRow subDr in dtBOMOut.Select("F_Parent_BOM_ID='" + _dr["F_BOM_ID"].ToString() + "'"))
                            {
                                subDr["F_Numbers"] = double.Parse(_dr["F_Numbers"].ToString());
                                subDr["F_TotalPrice"] = (subDr["F_Marked_Price"].ToString()=="" ? 0 :double.Parse(subDr["F_Marked_Price"].ToString())) * double.Parse(subDr["F_Numbers"].ToString());
                            }
                            find = true;
                            break;
                        }
                    }

                    if (!find)
                    {
                        // With one cabinet the item's values are left as they are, but its
                        // accessories are still recomputed below.
                        if (cabinetNumber > 1)
                        {
                            dr["F_Numbers"] = cabinetNumber * (dr["F_Numbers"].ToString()=="" ? 0 : double.Parse(dr["F_Numbers"].ToString()));
                            dr["F_TotalPrice"] = (dr["F_Marked_Price"].ToString()=="" ? 0 : double.Parse(dr["F_Marked_Price"].ToString())) * double.Parse(dr["F_Numbers"].ToString());
                        }
                        dtBOMOut.Rows.Add(dr.ItemArray);
                        foreach (DataRow subDr in dt.Select("F_Parent_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'"))
                        {
                            subDr["F_Numbers"] = cabinetNumber * (subDr["F_Numbers"].ToString() == "" ? 0 : double.Parse(subDr["F_Numbers"].ToString()));
                            subDr["F_TotalPrice"] = (subDr["F_Marked_Price"].ToString() == "" ? 0 : double.Parse(subDr["F_Marked_Price"].ToString())) * double.Parse(subDr["F_Numbers"].ToString());
                            dtBOMOut.Rows.Add(subDr.ItemArray);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when both rows have the same number of accessories and each accessory of dr1 has
        /// one in dr2 with equal model, name and manufacturer. Matching is by existence, so one
        /// accessory of dr2 may serve several of dr1.
        /// </summary>
        private bool IsSubBOMEqual(DataRow dr1, DataRow dr2, DataTable dt1, DataTable dt2)
        {
            DataRow[] drs1 = dt1.Select("F_Parent_BOM_ID='" + dr1["F_BOM_ID"].ToString() + "'");
            DataRow[] drs2 = dt2.Select("F_Parent_BOM_ID='" + dr2["F_BOM_ID"].ToString() + "'");
            if (drs1.Length != drs2.Length)
            {
                return false;
            }

            bool success = true;
            foreach (DataRow drTem1 in drs1)
            {
                bool find = false;
                foreach (DataRow drTem2 in drs2)
                {
                    if (drTem1["F_Model"].ToString() == drTem2["F_Model"].ToString() && drTem1["F_Name"].ToString() == drTem2["F_Name"].ToString() && drTem1["F_Manufacturer"].ToString() == drTem2["F_Manufacturer"].ToString())
                    {
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    success = false;
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// Cells are added in the grid's column order: name, model, unit, quantity, marked price,
        /// total, manufacturer, series, discount, cost, supplier, order number and type. A sequence
        /// cell follows only when num is given, so child rows have no index value.
        /// </summary>
        private GridRow GetNewGridRow(DataRow dr, int? num)
        {
            GridRow gridRow = new GridRow();

            string F_Name = dr["F_Name"].ToString();

            gridRow.Cells.Add(new GridCell(F_Name));
            gridRow.Cells.Add(new GridCell(dr["F_Model"].ToString()));
            gridRow.Cells.Add(new GridCell(dr["F_Unit"].ToString()));

            // An empty or non-numeric F_Numbers throws here, and the caller's catch shows the
            // message.
            double count = double.Parse(dr["F_Numbers"].ToString());
            // Only numbered top-level rows take their quantity from the text after '≌' in the
            // remark, when that part exists.
            if (num != null && !string.IsNullOrEmpty(dr["F_Remark"].ToString()))
            {
                string[] strs = dr["F_Remark"].ToString().Split(new char[] { '≌' });
                if (strs.Length > 1)
                {
                    count = double.Parse(strs[1]);
                }
            }
            gridRow.Cells.Add(new GridCell(count));


            gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Marked_Price"].ToString()))));
            gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_TotalPrice"].ToString()))));

            gridRow.Cells.Add(new GridCell(dr["F_Manufacturer"].ToString()));
            gridRow.Cells.Add(new GridCell(dr["F_Series"].ToString()));
            gridRow.Cells.Add(new GridCell(dr["F_Discount"].ToString()));
            gridRow.Cells.Add(new GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Cost_Price"].ToString()))));
            gridRow.Cells.Add(new GridCell(dr["T_Supplier"].ToString()));
            gridRow.Cells.Add(new GridCell(dr["F_OrderNO"].ToString()));

            // An empty type is treated as 1. Part rows are labelled by their secondary flag. These
            // labels equal the type combo texts, which is what lets search filter by them.
            int dataType = 1;
            if (dr["T_DataType"].ToString().Trim() != "")
            {
                dataType = int.Parse(dr["T_DataType"].ToString().Trim());
            }
            int F_IsSecondary = 0;
            if (dr["F_IsSecondary"].ToString().Trim() != "")
            {
                F_IsSecondary = int.Parse(dr["F_IsSecondary"].ToString().Trim());
            }
            if (dataType == (int)DataType.Part)
            {
                if (F_IsSecondary > 0)
                {
                    gridRow.Cells.Add(new GridCell("二次元件"));
                }
                else
                {
                    gridRow.Cells.Add(new GridCell("元件"));
                }
            }
            else
            {
                string dataTypeName = BomDTO.GetDataTypeName((DataType)dataType);
                gridRow.Cells.Add(new GridCell(dataTypeName));
            }

            if (num != null)
            {
                gridRow.Cells.Add(new GridCell((int)num));
            }

            return gridRow;
        }

        /// <summary>
        /// Returns 0 for an empty string or for text that does not parse.
        /// </summary>
        private double DoubleParse(string str)
        {
            double temp = 0;
            if (str != "")
            {
                try
                {
                    temp = double.Parse(str);
                }
                catch
                {

                }
            }
            return temp;
        }

        /// <summary>
        /// Raised with null sender and arguments on OK, cancel or a double-click pick. The host
        /// then reads ResultTable.
        /// </summary>
        [Category("其他"), Description("关闭事件"), Browsable(true)]
        public event EventHandler Close;
        /// <summary>
        /// Appends every DataRow in the clicked row's Tag to ResultTable and raises Close. Child
        /// rows have no Tag and are ignored.
        /// </summary>
        private void superGridControl2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GridElement element = this.superGridControl2.PrimaryGrid.GetElementAt(e);
            if (element is GridRow && ((GridRow)element).Tag != null)
            {
                foreach (DataRow dr in ((List<DataRow>)((GridRow)element).Tag))
                {
                    ResultTable.Rows.Add(dr.ItemArray);
                }
                if (Close != null) Close.Invoke(null, null);
            }
        }

        /// <summary>
        /// In cabinet mode, double-clicking a cabinet sets ResultTable to a clone of the tree table
        /// holding that cabinet's row, then closes.
        /// </summary>
        private void advTreeBom_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            if (e.Node == null || e.Node.DataKeyString != "cabinet")
            {
                return;
            }
            ResultTable = _dsProjectTree.Tables[0].Clone();
            ResultTable.Rows.Add(((DataRow)e.Node.Tag).ItemArray);
            if (Close != null) Close.Invoke(null, null);
        }

        /// <summary>
        /// Cabinet mode needs a selected node, and since folders and the root cannot be selected,
        /// that node is a cabinet; otherwise a toast is shown for 2000 ms. BOM mode appends the
        /// rows of every checked top-level grid row; if none is checked, a toast is shown and Close
        /// is not raised.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_isSelectCabinet)
            {
                if (advTreeBom.SelectedNode == null)
                {
                    ToastNotification.Show(advTreeBom, "请选择屏柜", null, 2000, eToastGlowColor.Red, eToastPosition.BottomCenter);
                    return;
                }
                ResultTable = _dsProjectTree.Tables[0].Clone();
                ResultTable.Rows.Add(((DataRow)advTreeBom.SelectedNode.Tag).ItemArray);
            }
            else
            {
                bool isBOMChecked = false;
                foreach (GridRow gr in this.superGridControl2.PrimaryGrid.Rows)
                {
                    if (gr.Checked)
                    {
                        isBOMChecked = true;
                        foreach (DataRow dr in ((List<DataRow>)gr.Tag))
                        {
                            ResultTable.Rows.Add(dr.ItemArray);
                        }
                    }
                }
                if (!isBOMChecked)
                {
                    ToastNotification.Show(superGridControl2, "请勾选BOM", null, 2000, eToastGlowColor.Red, eToastPosition.MiddleCenter);
                    return;
                }
            }
            if (Close != null) Close.Invoke(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (Close != null) Close.Invoke(null, null);
        }

        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            search();
        }

        /// <summary>
        /// The home button follows enable only when Init supplied a project id. Otherwise it stays
        /// disabled.
        /// </summary>
        private void SetControlsEnable(bool enable)
        {
            this.splitContainer1.Enabled = enable;
            this.btnOK.Enabled = enable;
            this.buttonXProjectSelector.Enabled = enable;
            if (this.buttonXHome.Tag != null && this.buttonXHome.Tag.ToString() != "")
            {
                this.buttonXHome.Enabled = enable;
            }
            else
            {
                this.buttonXHome.Enabled = false;
            }
        }

        /// <summary>
        /// Only visible top-level rows follow the select-all box. Hidden rows are always unchecked,
        /// so OK ignores them.
        /// </summary>
        private void checkBoxX1_CheckedChanged(object sender, EventArgs e)
        {
            foreach (GridRow gr in this.superGridControl2.PrimaryGrid.Rows)
            {
                if (gr.Visible)
                {
                    gr.Checked = this.checkBoxX1.Checked;
                }
                else
                {
                    gr.Checked = false;
                }
            }
        }

        /// <summary>
        /// Reloads the project and tree node given to Init, unless backgroundWorker1 is already
        /// running.
        /// </summary>
        private void buttonXHome_Click(object sender, EventArgs e)
        {
            if (!backgroundWorker1.IsBusy)
            {
                try
                {
                    if (this.buttonXHome.Tag != null && this.buttonXHome.Tag.ToString() != null)
                    {
                        _F_Project_ID = this.buttonXHome.Tag.ToString();
                        _F_ProjectTree_ID = _F_ProjectTree_IDHome;

                        this.node2.Visible = true;
                        this.rootNode2.Visible = false;
                        this.SetControlsEnable(false);
                        backgroundWorker1.RunWorkerAsync();
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// The project list is initialized the first time the dropdown opens.
        /// </summary>
        private void buttonXProjectSelector_PopupOpen(object sender, EventArgs e)
        {
            if (!this.projectListControl1.IsInit)
            {
                try
                {
                    this.projectListControl1.Init(m_DataLayer, _dsMember, this);
                    this.projectListControl1.ShowTaskList4Page();
                }
                catch
                {
                }
            }
        }

        private void textBoxX1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                search();
            }
        }

        /// <summary>
        /// Filters top-level rows in two passes. First it matches the T_DataType cell text against
        /// the chosen combo text, where index 0 shows all. Then it keeps rows whose name, model,
        /// manufacturer or series starts with the search text, ignoring case; for example "ab"
        /// keeps model "ABC-1". Rows that are hidden are unchecked, so OK ignores them.
        /// </summary>
        private void search()
        {
            foreach (GridRow gr in this.superGridControl2.PrimaryGrid.Rows)
            {
                if (comboBoxEx1.SelectedIndex == 0)
                {
                    gr.Visible = true;
                }
                else
                {
                    if (gr["T_DataType"].Value.ToString() == comboBoxEx1.SelectedItem.ToString())
                    {
                        gr.Visible = true;
                    }
                    else
                    {
                        gr.Visible = false;
                        gr.Checked = false;
                    }
                }
            }

            if (this.textBoxX1.Text.Trim() != "")
            {
                foreach (GridRow gr in this.superGridControl2.PrimaryGrid.Rows)
                {
                    if (gr.Visible)
                    {
                        if (!gr["F_Name"].Value.ToString().ToLower().StartsWith(this.textBoxX1.Text.Trim().ToLower())
                            && !gr["F_Model"].Value.ToString().ToLower().StartsWith(this.textBoxX1.Text.Trim().ToLower())
                            && !gr["F_Manufacturer"].Value.ToString().ToLower().StartsWith(this.textBoxX1.Text.Trim().ToLower())
                            && !gr["F_Series"].Value.ToString().ToLower().StartsWith(this.textBoxX1.Text.Trim().ToLower()))
                        {
                            gr.Visible = false;
                            gr.Checked = false;
                        }
                    }
                }
            }
            this.superGridControl2.Focus();
        }

        private void superGridControl2_ColumnHeaderClick(object sender, GridColumnHeaderClickEventArgs e)
        {
            // Cancelling the click keeps the sequence column from being sorted.
            if (e.GridColumn.Name == "index")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After any sort, top-level rows are renumbered 1, 2, 3… in their new order.
        /// </summary>
        private void superGridControl2_RowsSorted(object sender, GridEventArgs e)
        {
            if (e.GridPanel.Rows.Count > 0)
            {
                int index = 1;
                foreach (GridElement ge in e.GridPanel.Rows)
                {
                    GridRow gRow = ge as GridRow;
                    gRow["index"].Value = index;
                    index++;
                }
            }
        }
    }
}
