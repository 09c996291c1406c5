/*
 * Loads the BOM data for the cabinets checked in one wizard step and shows it in a second tree,
 * where each cabinet's BOM can be viewed in one of two modes. wizardPage3_NextButtonClick gathers
 * the checked nodes into _checkedNodeList and starts backgroundWorker3. Its DoWork fetches every
 * BOM version into _dsDsBomListAllVersion, and RunWorkerCompleted rebuilds the folder path of each
 * cabinet under rootNode2 through AdvTreeBomAddNode and AdvTreeBomNodeSetBom. Selecting a cabinet
 * then shows either bomSubmitFromViewControl2 or a version combo box plus a grid that BomView and
 * SetSuperGridControl2 build from the chosen BOM XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Velnera.Common;
using Velnera.Utils;
using DevComponents.DotNetBar.SuperGrid;
using System.Xml;
using System.Data.SqlClient;
using System.Drawing;
using Velnera.SuperDataCenter.Components;
using ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel;

namespace TaskImportControl
{
    public partial class TaskImport : UserControl
    {
        /// <summary>
        /// Runs only while backgroundWorker3 is idle; a click during loading changes nothing and
        /// does not set e.Cancel.
        /// </summary>
        private void wizardPage3_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (!backgroundWorker3.IsBusy)
            {
                // Clears the version combo box and the second tree first, so that nodes and
                // versions from an earlier pass never mix with the new load.
                comboBoxEx1.DataSource = null;
                comboBoxEx1.Enabled = false;
                rootNode2.Nodes.Clear();
                // The list is replaced here because GetCheckedNodeList only appends to it.
                _checkedNodeList = new List<Node>();
                GetCheckedNodeList(rootNode1);
                if (_checkedNodeList.Count == 0)
                {
                    MyMessageBox.ShowToastNotificationAddIcon(this, "请选择屏柜！");
                    // In auto mode an empty selection does not block the wizard: if wizardPage2 is
                    // still showing, the code detaches wizardPage2's handler for the duration of
                    // NavigateNext so that its own next-click logic does not run, then attaches it
                    // again.
                    if (IsAuto)
                    {
                        SetButtonEnable4HelpButton();
                        if (wizardPage2.IsSelected)
                        {
                            wizardPage2.NextButtonClick -= new CancelEventHandler(wizardPage2_NextButtonClick);
                            wizard1.NavigateNext();
                            wizardPage2.NextButtonClick += new CancelEventHandler(wizardPage2_NextButtonClick);
                        }
                        return;
                    }
                    else
                        e.Cancel = true;
                    return;
                }
                else
                {
                    // Requires _dsOneProject to hold at least one row in its first table, because
                    // the root caption is read from row 0.
                    rootNode2.Text = _dsOneProject.Tables[0].Rows[0]["F_Name"].ToString();
                    rootNode2.DataKeyString = "root";
                    // The tree stays hidden and node2 stays shown until RunWorkerCompleted swaps
                    // them back after a successful load.
                    rootNode2.Visible = false;
                    node2.Visible = true;
                    // Page 4 navigation is locked while the worker runs, and only a successful
                    // load unlocks it again.
                    wizardPage4.BackButtonEnabled = eWizardButtonState.False;
                    wizardPage4.NextButtonEnabled = eWizardButtonState.False;
                    wizardPage4.HelpButtonEnabled = eWizardButtonState.False;
                    bomSubmitFromViewControl2.SetPriceColumnsVisible(_IsShowMarkedPrice);
                    buttonX1.Enabled = false;
                    bomSubmitFromViewControl2.Enabled = false;
                    comboBoxEx1.Enabled = false;
                    backgroundWorker3.RunWorkerAsync();
                }
            }
        }

        private void backgroundWorker3_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The checked nodes' DataKeyString values become the id array, in the same order as
            // _checkedNodeList.
            string[] F_Node_IDs = new string[_checkedNodeList.Count];
            for (int i = 0; i < F_Node_IDs.Length; i++)
            {
                F_Node_IDs[i] = _checkedNodeList[i].DataKeyString;
            }
            // On a non-success result the error is shown from the worker and e.Result is false,
            // which makes RunWorkerCompleted skip building the tree.
            if (m_DataLayer.GetProjectTreeBomListAllVersion(_F_Project_ID, F_Node_IDs) != Velnera.Utils.DataLayerResult.Success)
            {
                MyMessageBox1.MessageBoxShowError("获取BOM信息失败！");
                e.Result = false;
                return;
            }
            // Keeps a DataSet.Copy, so that later reloads of m_DataLayer.DsBomListAllVersion do
            // not change the versions this control has shown.
            _dsDsBomListAllVersion = m_DataLayer.DsBomListAllVersion.Copy();
            e.Result = true;
        }

        private void backgroundWorker3_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if ((bool)e.Result)
            {
                // Runs on the UI thread after DoWork; each checked cabinet is added in list order,
                // and any folder along its path is created the first time it is needed.
                foreach (Node node in _checkedNodeList)
                {
                    AdvTreeBomAddNode(node);
                }
                rootNode2.ExpandAll();
                rootNode2.Visible = true;
                node2.Visible = false;
             
                wizardPage4.BackButtonEnabled = eWizardButtonState.True;
                wizardPage4.NextButtonEnabled = eWizardButtonState.True;
                wizardPage4.HelpButtonEnabled = eWizardButtonState.True;
                // Auto mode continues on its own: _tpye 0 runs the page 4 next-click handler
                // directly, and _tpye 1 runs GetResultForSuperWOKRS and then calls f when it is
                // set; any other _tpye stops here with the page enabled.
                if (IsAuto)
                {                  
                    if (this._tpye == 0)//for BOM1.0
                    {
                        wizardPage4_NextButtonClick(null, null);
                        return;
                    }
                    else if (this._tpye == 1)//for SuperWORKS
                    {
                        this.GetResultForSuperWOKRS();
                        if (f != null)
                        {
                            f(null, null);
                            return;
                        }
                    }

                }
            }
            else
            {
                // After a failed load the page 4 buttons stay disabled; auto mode only restores
                // the help button state through SetButtonEnable4HelpButton.
                if (IsAuto)
                {
                    SetButtonEnable4HelpButton();

                }
            }
        }

        /// <summary>
        /// 获取一个项目所有被导入BOM节点
        /// </summary>
        private void GetCheckedNodeList(Node parent)
        {
            DataRow dr;
            foreach (Node node in parent.Nodes)
            {
                // A node with no Tag is skipped together with all of its children.
                if (node.Tag != null)
                {
                    dr = (DataRow)node.Tag;
                    // Folder-style rows are always searched, whatever their check state.
                    // Non-folder rows are collected only when checked, and their children are
                    // never visited, so the list follows the depth-first order of the tree.
                    if (dr["F_Style"].ToString() == ((int)Velnera.Common.DTO.CabinetStyle.folder).ToString()) //组织结构
                    {
                        GetCheckedNodeList(node);
                    }
                    else
                    {
                        if (node.Checked)
                        {
                            _checkedNodeList.Add(node);
                        }
                    }
                }
            }
        }


        private void AdvTreeBomAddNode(Node node)
        {
            Node parentNode = rootNode2;
            // FullPath is split on ';'. Element 0, the source root, and the last element, the
            // cabinet itself, are skipped. For example, "P;A;B;Cab" finds or creates folder A
            // under rootNode2, then folder B under A, and adds Cab to B.
            string[] nodeTexts = node.FullPath.Split(';');
            for (int i = 1; i < nodeTexts.Length - 1; i++)				//找文件夹节点，如果不存在就先创建
            {
                // The lookup is non-recursive, so folders with the same name at different depths
                // stay separate nodes.
                Node[] JieDian = parentNode.Nodes.Find(nodeTexts[i], false);
                if (JieDian == null || JieDian.Length == 0)		//没有文件夹节点，需要创建
                {
                    Node folderNode = new Node(nodeTexts[i]);
                    // Name is set to the folder text because Nodes.Find matches on Name; without
                    // it, later cabinets on the same path would create duplicate folders.
                    folderNode.Name = nodeTexts[i];
                    folderNode.DataKeyString = "folder";
                    folderNode.Image = Resource.folder_Close.GetThumbnailImage(16, 16, null, new IntPtr());
                    folderNode.ImageExpanded = Resource.folder_Open.GetThumbnailImage(16, 16, null, new IntPtr());
                    folderNode.Cells.Add(new Cell());
                    folderNode.Cells.Add(new Cell());
                    folderNode.Tooltip = folderNode.Text;
                    parentNode.Nodes.Add(folderNode);
                    parentNode = folderNode;
                }
                else
                    parentNode = JieDian[0];
            }

            Node jieDian = new Node(node.Text);
            // The new node holds the same DataRow object as the source node, so the F_BOM_XML
            // value that AdvTreeBomNodeSetBom writes is also seen through the source tree.
            jieDian.Tag = node.Tag;
            jieDian.Cells.Add(new Cell(((DataRow)node.Tag)["F_Name2"].ToString()));
            jieDian.Cells.Add(new Cell(((DataRow)node.Tag)["F_Number"].ToString()));
            jieDian.Cells.Add(new Cell(((DataRow)node.Tag)["F_Model"].ToString()));
            jieDian.Cells.Add(new Cell(((DataRow)node.Tag)["F_Size"].ToString()));
            jieDian.DataKeyString = "cabinet";
            jieDian.Image = Resource.drawer.GetThumbnailImage(16, 16, null, new IntPtr());
            // This call appends the version-count cell and the named F_Submit_From cell after the
            // four data cells above; the tooltip is built afterwards.
            AdvTreeBomNodeSetBom(jieDian);
            jieDian.Tooltip = jieDian.Tooltip + "屏柜编号：" + ((DataRow)node.Tag)["F_Name"].ToString() + "\n";
            jieDian.Tooltip = jieDian.Tooltip + "屏柜名称：" + ((DataRow)node.Tag)["F_Name2"].ToString() + "\n";
            jieDian.Tooltip = jieDian.Tooltip + "台数：" + ((DataRow)node.Tag)["F_Number"].ToString() + "\n";
            jieDian.Tooltip = jieDian.Tooltip + "屏柜型号：" + ((DataRow)node.Tag)["F_Model"].ToString() + "\n";
            jieDian.Tooltip = jieDian.Tooltip + "屏柜尺寸：" + ((DataRow)node.Tag)["F_Size"].ToString();
            parentNode.Nodes.Add(jieDian);
            // For _tpye 1 the source ancestors' Tags are copied onto the new ancestors level by
            // level, working up from the cabinet. This matches because the folders were built from
            // the same FullPath. The walk stops as soon as either chain reaches its top.
            if (this._tpye == 1)
            {
                Node sourParentNode = node.Parent;
                Node tempParentNode = jieDian.Parent;
                while (sourParentNode != null && tempParentNode != null)
                {
                    tempParentNode.Tag = sourParentNode.Tag;
                    sourParentNode = sourParentNode.Parent;
                    tempParentNode = tempParentNode.Parent;
                }
            }
        }

        private void AdvTreeBomNodeSetBom(Node node)
        {
            DataRow dr = (DataRow)node.Tag;
            // Matches versions on F_ProjectTree_ID and sorts by F_Is_Current in descending order,
            // so element 0 is the version flagged as current when there is one.
            DataRow[] drsBom = this._dsDsBomListAllVersion.Tables[0].Select("F_ProjectTree_ID = '" + dr["F_ProjectTree_ID"].ToString() + "'", "F_Is_Current desc");
            string bomSubmitInfo = "";

            if (drsBom.Length > 0)
            {
                // The chosen version's XML is stored on the cabinet's own row;
                // SetSuperGridControl2 later reads it from there.
                dr["F_BOM_XML"] = drsBom[0]["F_BOM_XML"].ToString();
                bomSubmitInfo = this.GetSubmitInfo(drsBom[0]["F_Submit"].ToString(), drsBom[0]["F_Submit_Time"].ToString(), drsBom[0]["F_Submit_From"].ToString());
            }
            else
                dr["F_BOM_XML"] = "";

            // This cell shows how many versions exist for the cabinet.
            node.Cells.Add(new Cell(drsBom.Length.ToString()));
            Cell cell = new Cell(bomSubmitInfo);
            // The cell is named so that BomView can find it, and its text is compared with the
            // combo box display text to select that same version again.
            cell.Name = "F_Submit_From";
            cell.Tag = 0;
            node.Cells.Add(cell);
        }

        private void advTreeBom_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            // Folder and root nodes carry no BOM, so the detail panel is disabled and cleared;
            // cabinet nodes have the key "cabinet" and go on to the mode branch.
            if (e.Node != null && (e.Node.DataKey.ToString() == "folder" || e.Node.DataKey.ToString() == "root"))
            {
                splitContainer1.Panel2.Enabled = false;
                bomSubmitFromViewControl2.Clear();
                this.superGridControl2.PrimaryGrid.Rows.Clear();
                this.comboBoxEx1.DataSource = null;
                return;
            }
            splitContainer1.Panel2.Enabled = true;
            #region 切换模式
            // The current display mode is kept in buttonX1.Tag; "senior" means the submission-view
            // control, and any other value means the combo box and grid.
            if (this.buttonX1.Tag.ToString() == "senior")
            {
                if (e.Node == null)
                {
                    bomSubmitFromViewControl2.Clear();
                    this.buttonX1.Enabled = false;
                    bomSubmitFromViewControl2.Enabled = false;
                    return;
                }
                else
                {
                    this.bomSubmitFromViewControl2.Refresh(this._dsDsBomListAllVersion, this._dsMember, ((DataRow)e.Node.Tag)["F_ProjectTree_ID"].ToString(), this.advTreeBom);
                    this.buttonX1.Enabled = true;
                    bomSubmitFromViewControl2.Enabled = true;
                }
            }
            else
            {
                if (e.Node == null)
                {
                    this.superGridControl2.PrimaryGrid.Rows.Clear();
                    // The handler is detached while DataSource is cleared, so that
                    // comboBoxEx1_SelectedIndexChanged does not fire for the reset.
                    this.comboBoxEx1.SelectedIndexChanged -= new EventHandler(this.comboBoxEx1_SelectedIndexChanged);
                    this.comboBoxEx1.DataSource = null;
                    this.comboBoxEx1.SelectedIndexChanged += new EventHandler(this.comboBoxEx1_SelectedIndexChanged);
                    this.buttonX1.Enabled = false;
                    comboBoxEx1.Enabled = false;
                    return;
                }
                else
                {
                    this.buttonX1.Enabled = true;
                    BomView(e.Node);
                }
            }
            #endregion
        }

        /// <summary>
        /// 切换模式
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            Node node = this.advTreeBom.SelectedNode;
            if (node == null) return;
            // Toggles the mode and shows the matching controls; the button caption and Tag always
            // change together, so the Tag always names the mode now on screen.
            if (this.buttonX1.Tag.ToString() == "senior")
            {
                this.bomSubmitFromViewControl2.Visible = false;
                this.comboBoxEx1.Visible = true;
                this.superGridControl2.Visible = true;
                BomView(node);
                this.buttonX1.Text = "切换到精简显示";
                this.buttonX1.Tag = "simplie";
                return;
            }
            else
            {
                this.comboBoxEx1.Visible = false;
                this.superGridControl2.Visible = false;
                bomSubmitFromViewControl2.Visible = true;
                bomSubmitFromViewControl2.Enabled = true;
                this.bomSubmitFromViewControl2.Refresh(this._dsDsBomListAllVersion, this._dsMember, ((DataRow)node.Tag)["F_ProjectTree_ID"].ToString(), this.advTreeBom);
                this.buttonX1.Text = "切换到高级显示";
                this.buttonX1.Tag = "senior";
            }
        }

        public void BomView(Node curNode)
        {
            // The grid is first filled from the XML already stored on the node's row, before the
            // combo box is rebuilt.
            SetSuperGridControl2(curNode);
            this.comboBoxEx1.SelectedIndexChanged -= new EventHandler(comboBoxEx1_SelectedIndexChanged);
            this.comboBoxEx1.DataSource = null;
            this.comboBoxEx1.SelectedIndexChanged += new EventHandler(comboBoxEx1_SelectedIndexChanged);
            // Versions are ordered current first, then by newest submit time, so index 0 is the
            // default choice.
            DataRow[] drs = this._dsDsBomListAllVersion.Tables[0].Select("F_ProjectTree_ID = '" + ((DataRow)curNode.Tag)["F_ProjectTree_ID"].ToString() + "'", "F_Is_Current desc, F_Submit_Time desc");
            if (drs.Length > 0)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ValueMember", typeof(string));
                dt.Columns.Add("DisplayMember", typeof(string));
                DataRow dr;
                foreach (DataRow dr0 in drs)
                {
                    dr = dt.NewRow();
                    dr["DisplayMember"] = this.GetSubmitInfo(dr0["F_Submit"].ToString(), dr0["F_Submit_Time"].ToString(), dr0["F_Submit_From"].ToString());
                    // Each entry shows the submit summary and uses the raw BOM XML as its value.
                    dr["ValueMember"] = dr0["F_BOM_XML"].ToString();
                    dt.Rows.Add(dr);
                }
                this.comboBoxEx1.SelectedIndexChanged -= new EventHandler(comboBoxEx1_SelectedIndexChanged);
                this.comboBoxEx1.DataSource = dt;
                comboBoxEx1.ValueMember = "ValueMember";
                comboBoxEx1.DisplayMember = "DisplayMember";
                // The index is reset to -1 while the handler is detached. Any later assignment,
                // even to index 0, is then a real change and raises SelectedIndexChanged once for
                // the chosen version.
                comboBoxEx1.SelectedIndex = -1;
                this.comboBoxEx1.SelectedIndexChanged += new EventHandler(comboBoxEx1_SelectedIndexChanged);
                bool isComboBoxExSelected = false;
                // The count check guards the by-name lookup of the F_Submit_From cell, which only
                // AdvTreeBomNodeSetBom adds. The first entry whose display text matches that cell
                // is selected.
                if (curNode.Cells.Count > 6 && !string.IsNullOrEmpty(curNode.Cells["F_Submit_From"].Text))
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (curNode.Cells["F_Submit_From"].Text == dt.Rows[i]["DisplayMember"].ToString())
                        {
                            this.comboBoxEx1.SelectedIndex = i;
                            isComboBoxExSelected = true;
                            break;
                        }
                    }
                }
                // With no match, the first, current or newest, version is selected.
                if (!isComboBoxExSelected)
                    this.comboBoxEx1.SelectedIndex = 0;
                this.comboBoxEx1.Enabled = true;
            }
            else
                this.comboBoxEx1.Enabled = false;
        }

        /// <summary>
        /// 改成		"3月26日 13：20 用报价提交"
        /// </summary>
        private string GetSubmitInfo(string F_Submit, string F_Submit_Time, string F_Submit_From)
        {
            // The result is built as nickname, a space, the submit time, then a source phrase,
            // then a fixed suffix. For example, the inputs (id, "<time>", "2") give "<nickname>
            // <time> 用料单提交".
            string bomSubmitInfo = GetNickNameByMemberID(F_Submit);
            bomSubmitInfo = bomSubmitInfo + " " + F_Submit_Time;
            // Only the codes "1", "2" and "3" have their own phrase; any other value, including an
            // empty one, falls back to the default phrase.
            switch (F_Submit_From)
            {
                case "1":
                    bomSubmitInfo += " 用报价";
                    break;
                case "2":
                    bomSubmitInfo += " 用料单";
                    break;
                case "3":
                    bomSubmitInfo += " 用图纸";
                    break;
                default:
                    bomSubmitInfo += " 用未知方式";
                    break;
            }
            bomSubmitInfo += "提交";
            return bomSubmitInfo;
        }

        /// <summary>
        /// 设置BOM信息表格block
        /// </summary>
        private void SetSuperGridControl2(Node node)
        {
            DataRow dr = (DataRow)node.Tag;
            // The grid is always cleared first, so a cabinet with empty XML shows no rows.
            this.superGridControl2.PrimaryGrid.Rows.Clear();
            if (dr["F_BOM_XML"].ToString() != "")
            {
                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    // The document root must be a "cabinet" element; its "product" children become
                    // rows through AddBomDataRow.
                    xDoc.LoadXml(dr["F_BOM_XML"].ToString());
                    XmlNode xCabinet = xDoc.SelectSingleNode("cabinet");
                    DataTable dtBom = new DataTable();
                    #region 构建空表
                    // Every column is a string, so quantities and prices are turned into numbers
                    // where they are used.
                    dtBom.Columns.Add("F_BOM_ID", typeof(string));                     // BOM_ID
                    dtBom.Columns.Add("F_Parent_BOM_ID", typeof(string));              // BOM_ID
                    dtBom.Columns.Add("F_Name", typeof(string));                       // 系统名称 
                    dtBom.Columns.Add("F_Model", typeof(string));                      // 型号
                    dtBom.Columns.Add("F_Unit", typeof(string));                       // 单位
                    dtBom.Columns.Add("F_Numbers", typeof(string));                    // 数量
                    dtBom.Columns.Add("F_Marked_Price", typeof(string));               // 标价
                    dtBom.Columns.Add("F_TotalPrice", typeof(string));                 // 总标价
                    dtBom.Columns.Add("F_Manufacturer", typeof(string));               // 制造商
                    dtBom.Columns.Add("F_Series", typeof(string));                     // 系列
                    dtBom.Columns.Add("F_Discount", typeof(string));                   // 折扣
                    dtBom.Columns.Add("F_Cost_Price", typeof(string));                 // 成本价
                    dtBom.Columns.Add("T_Supplier", typeof(string));                   // 供应商
                    dtBom.Columns.Add("F_OrderNO", typeof(string));                    // 订单号
                    dtBom.Columns.Add("T_DataType", typeof(string));                   // 数据类型
                    dtBom.Columns.Add("F_IsSecondary", typeof(string));                // 是否补单
                    dtBom.Columns.Add("F_Last_Modify_User_Account", typeof(string));   // 最后修改人
                    dtBom.Columns.Add("F_Last_Modify_Time", typeof(string));           // 修改时间
                    dtBom.Columns.Add("F_Remark", typeof(string));                     // 备注
                    dtBom.Columns.Add("F_Market_Price", typeof(string));               // 市场价
                    #endregion
                    #region 大项构建表行
                    // Parent and child items end up in the same table and are linked by
                    // F_Parent_BOM_ID.
                    foreach (XmlNode xPrt in xCabinet.SelectNodes("product"))
                    {
                        AddBomDataRow(dtBom, xPrt);
                    }
                    #endregion
                    // 大项
                    DataRow[] drsFirst;
                    GridRow parentGridRow;
                    GridRow grow; double totalNumber;
                    double totalXiaoJiPrice; double totalcostPrice; double totalMarketPrice;
                    GridRow gridRow; 
                    string[] Remarks;
                    double differencePrice; double discount;
                    #region 大项赋值
                    // xu_hao numbers the top-level rows from 1 and goes up for each one, whether
                    // or not it has children; child rows are given 0.
                    int xu_hao = 1;
                    string cond = "";
                    // When the price checkbox is off, top-level rows of the price data type are
                    // filtered out; their children are only reached through a parent that passes
                    // the filter.
                    if (!this.bomSubmitFromViewControl2.chkShowPrice.Checked)
                        cond = " and T_DataType<>'" + (int)Velnera.Common.DTO.DataType.Price + "'";
                    // Top-level rows are those with an empty parent id, sorted as strings by data
                    // type, then F_IsSecondary, then model.
                    foreach (DataRow dr0 in dtBom.Select("F_Parent_BOM_ID=''" + cond, "T_DataType,F_IsSecondary,F_Model"))
                    {
                        #region 无子项
                        drsFirst = dtBom.Select("F_Parent_BOM_ID='" + dr0["F_BOM_ID"].ToString() + "'");
                        // An item without children becomes one plain row with no totals.
                        if (drsFirst.Length == 0)
                        {
                            parentGridRow = GetNewGridRow(dr0, xu_hao);
                            this.superGridControl2.PrimaryGrid.Rows.Add(parentGridRow);
                        }
                        #endregion
                        else
                        {
                            #region 有子项
                            parentGridRow = GetNewGridRow(dr0, xu_hao);
                            totalNumber = 0;
                            totalXiaoJiPrice = 0;
                            totalcostPrice = 0;
                            totalMarketPrice = 0;
                            {
                                this.superGridControl2.PrimaryGrid.Rows.Add(parentGridRow);
                                // The group totals start with the parent's own price times its own
                                // quantity; every child then adds its price times its quantity.
                                totalNumber = DoubleParse(dr0["F_Numbers"].ToString());														//数量赋值
                                totalXiaoJiPrice += DoubleParse(dr0["F_Marked_Price"].ToString()) * totalNumber; 							//标价
                                totalcostPrice += DoubleParse(dr0["F_Cost_Price"].ToString()) * totalNumber; 							//制造价
                                totalMarketPrice += DoubleParse(dr0["F_Market_Price"].ToString()) * totalNumber; 							//市场价

                                // The parent item is also added again as the first child row, so
                                // its own line shows inside the expanded group.
                                grow = GetNewGridRow(dr0, 0);
                                parentGridRow.Rows.Add(grow);
                                foreach (DataRow dr1 in drsFirst)
                                {
                                    // Example: a parent with marked price 100 and quantity 2 and
                                    // one child with 30 and quantity 1 give totalXiaoJiPrice 230.
                                    totalXiaoJiPrice += DoubleParse(dr1["F_Marked_Price"].ToString()) * DoubleParse(dr1["F_Numbers"].ToString()); //标价
                                    totalcostPrice += DoubleParse(dr1["F_Cost_Price"].ToString()) * DoubleParse(dr1["F_Numbers"].ToString()); //制造价
                                    totalMarketPrice += DoubleParse(dr1["F_Market_Price"].ToString()) * DoubleParse(dr1["F_Numbers"].ToString()); //市场价
                                    gridRow = GetNewGridRow(dr1, 0);
                                    parentGridRow.Rows.Add(gridRow);
                                }
                                #region 其它
                                if (!string.IsNullOrEmpty(dr0["F_Remark"].ToString()))
                                {
                                    // Only the text before the first '≌' in the remark goes into
                                    // cell 3. Without a remark, the "+附件" suffix is added to the
                                    // existing cell 3 text instead.
                                    Remarks = dr0["F_Remark"].ToString().Split(new char[] { '≌' });
                                    parentGridRow.Cells[3].Value = Remarks[0].ToString();
                                }
                                else
                                {
                                    parentGridRow.Cells[3].Value = parentGridRow.Cells[3].Value.ToString() + "+附件";
                                }
                                #endregion 
                                parentGridRow.Cells["F_Market_Price"].Value = StringUtils.ConvertDouble(totalMarketPrice);										//市场价
                                parentGridRow.Cells["F_Cost_Price"].Value = StringUtils.ConvertDouble(totalcostPrice);												//小计															
                                // The difference is market minus cost for one unit of the whole
                                // group; GetSafetyFactorColour is given that difference, the cost
                                // and the cell.
                                differencePrice = totalMarketPrice - totalcostPrice;
                                GetSafetyFactorColour(differencePrice, totalcostPrice, parentGridRow.Cells["F_difference_Price"]);
                                parentGridRow.Cells["F_difference_Price"].Value = StringUtils.ConvertDouble(differencePrice);										//差价
                                // The totals multiply the per-group values by the quantity in the
                                // parent row's F_Numbers cell; for example, market 230 and
                                // quantity 3 give a total price of 690.
                                parentGridRow.Cells["F_difference_TotalPrice"].Value = StringUtils.ConvertDouble(differencePrice * double.Parse(parentGridRow.Cells["F_Numbers"].Value.ToString()));										//差价					
                                parentGridRow.Cells["F_TotalPrice"].Value = StringUtils.ConvertDouble(totalMarketPrice * double.Parse(parentGridRow.Cells["F_Numbers"].Value.ToString()));						    //总价
                                parentGridRow.Cells["F_Marked_Price"].Value = StringUtils.ConvertDouble(totalXiaoJiPrice);														//标价
                                // The discount is cost divided by marked price and defaults to 1
                                // when the marked total is zero, which avoids a division by zero.
                                discount = 1;
                                if (totalXiaoJiPrice != 0)
                                    discount = totalcostPrice / totalXiaoJiPrice;
                                parentGridRow.Cells["F_Discount"].Value = StringUtils.ConvertDoubleStr(discount) + "  ";                 //折扣
                            }
                            #endregion
                        }
                        xu_hao = xu_hao + 1;
                    }
                    this.superGridControl2.PrimaryGrid.ExpandAll();
                    #endregion
                }
                catch (Exception innerEx)
                {
                    // Any XML or parse exception ends the build here and shows its message; rows
                    // added before the exception stay in the grid.
                    MyMessageBox1.MessageBoxShowError(innerEx.Message);
                }
            }
        }
    }
}
