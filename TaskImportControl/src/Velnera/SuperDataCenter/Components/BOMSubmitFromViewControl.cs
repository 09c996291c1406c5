/*
 * Shows, for one project tree node, the BOM versions submitted from three sources in read-only
 * grids on three tabs, and keeps the selected tree node in step with the tab being viewed. Refresh
 * stores the version and member datasets and the tree, clears the grids, and picks at most one
 * version row per source: the current one, else the sub-current one, else the latest by submit
 * time. The tab-change handler parses that row's BOM XML into the tab's grid and writes the XML
 * and the tab's Tag text back onto the selected tree node. On the next Refresh, that text is read
 * back to reselect the same tab. The source-to-tab mapping is crossed: source 1 is
 * superTabItem2/superGridControl2, source 2 is superTabItem1/superGridControl1, and source 3 is
 * superTabItem3/superGridControl3.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Velnera.Common.DTO;
using TaskImportControl;
using Velnera.Utils;
using System.Data;
using DevComponents.AdvTree;
using System.Drawing;

namespace Velnera.SuperDataCenter.Components
{
    public partial class BOMSubmitFromViewControl : UserControl
    {
        /// <summary>
        /// Every version row of the node's BOMs, read from table 0. The filters below use its
        /// columns F_ProjectTree_ID, F_Submit_From, F_Is_Current, F_Is_SubCurrent and
        /// F_Submit_Time, and the rows supply F_BOM_XML and F_Submit.
        /// </summary>
        DataSet _dsBomOneAllVersion;
        /// <summary>
        /// Member table used to map account IDs to nicknames. If it has no tables, raw IDs are
        /// shown instead.
        /// </summary>
        DataSet _dsMember;
        string _F_ProjectTree_ID;
        /// <summary>
        /// Its SelectedNode must be set whenever a tab is filled or changed. The node's Tag must be
        /// a DataRow with an F_BOM_XML column, and the node must have a cell named F_Submit_From.
        /// </summary>
        AdvTree _advTreeBom;

        /// <summary>
        /// Each list holds zero or one row, because FillSuperGridControl2_GetDataRowList returns at
        /// most one version per source.
        /// </summary>
        public List<DataRow> dataRowList1;//报价BOM
        public List<DataRow> dataRowList2;//料单BOM
        public List<DataRow> dataRowList3;//图纸BOM

        /// <summary>
        /// Empties all three grids and removes the tab icons. Tooltips and Tags are left as they
        /// are and are overwritten on the next fill.
        /// </summary>
        public void Clear()
        {
            ((DevComponents.DotNetBar.SuperGrid.GridPanel)this.superGridControl1.PrimaryGrid).Rows.Clear();
            ((DevComponents.DotNetBar.SuperGrid.GridPanel)this.superGridControl2.PrimaryGrid).Rows.Clear();
            ((DevComponents.DotNetBar.SuperGrid.GridPanel)this.superGridControl3.PrimaryGrid).Rows.Clear();
            //清空图标
            for (int i = 0; i < superTabControl1.Tabs.Count - 1; i++)
            {
                // The loop stops at Count - 1 because the last entry in Tabs is the chkShowPrice
                // check box, not a SuperTabItem, so the cast would fail on it.
                DevComponents.DotNetBar.SuperTabItem superTabItem = (DevComponents.DotNetBar.SuperTabItem)superTabControl1.Tabs[i];
                superTabItem.Image = null;
            }
        }

        /// <summary>
        /// Entry point for showing a node. Grids are cleared first, then the fields are set,
        /// because FillSuperGridControl2 and the tab handler read all four fields.
        /// </summary>
        public void Refresh(DataSet dsDsBomListAllVersion, DataSet dsMember, string F_ProjectTree_ID, AdvTree advTreeBom)
        {
            Clear();
            this._advTreeBom = advTreeBom;
            this._F_ProjectTree_ID = F_ProjectTree_ID;
            this._dsBomOneAllVersion = dsDsBomListAllVersion;
            this._dsMember = dsMember;

            // Despite its name, this fills whichever tab it selects, not only superGridControl2.
            FillSuperGridControl2();

          
        }

        public BOMSubmitFromViewControl()
        {
            InitializeComponent();
            // These style settings must come after InitializeComponent, because the grids are
            // created there. They give a blue background and white text to a selected row under
            // the mouse.
            superGridControl1.DefaultVisualStyles.RowStyles.SelectedMouseOver.Background.Color1 = Color.FromArgb(78, 166, 234);
            superGridControl1.DefaultVisualStyles.CellStyles.SelectedMouseOver.Background.Color1 = Color.FromArgb(78, 166, 234);
            superGridControl1.DefaultVisualStyles.CellStyles.ReadOnlySelectedMouseOver.TextColor = Color.White;
            superGridControl2.DefaultVisualStyles.RowStyles.SelectedMouseOver.Background.Color1 = Color.FromArgb(78, 166, 234);
            superGridControl2.DefaultVisualStyles.CellStyles.SelectedMouseOver.Background.Color1 = Color.FromArgb(78, 166, 234);
            superGridControl2.DefaultVisualStyles.CellStyles.ReadOnlySelectedMouseOver.TextColor = Color.White;
            superGridControl3.DefaultVisualStyles.RowStyles.SelectedMouseOver.Background.Color1 = Color.FromArgb(78, 166, 234);
            superGridControl3.DefaultVisualStyles.CellStyles.SelectedMouseOver.Background.Color1 = Color.FromArgb(78, 166, 234);
            superGridControl3.DefaultVisualStyles.CellStyles.ReadOnlySelectedMouseOver.TextColor = Color.White;
        }

        /// <summary>
        /// Cost columns are gated differently per grid. Grid 1 (料单) shows difference columns only
        /// when IsShowPrice and IsShowPrice2 are both set, and its cost, discount and supplier
        /// columns follow IsShowPrice2 alone. Grid 2 (报价) uses IsShowCostPrice in the same two
        /// roles. Grid 3 (图纸) only ever shows the marked price. F_TotalPrice is hidden in every
        /// grid.
        /// </summary>
        public void SetPriceColumnsVisible(bool IsShowMarkedPrice)
        {
            chkShowPrice.Visible = GlobalDefines.IsShowCompleteFee;//只有全量时才用chkShowPrice

            bool IsShowCostPrice = false;
            if (GlobalDefines.IsShowPrice && GlobalDefines.IsShowPrice2)
            {
                IsShowCostPrice = true;
            }
            this.superGridControl1.PrimaryGrid.Columns["F_Marked_Price"].Visible = IsShowMarkedPrice;
            this.superGridControl1.PrimaryGrid.Columns["F_Market_Price"].Visible = GlobalDefines.IsShowPrice;
            this.superGridControl1.PrimaryGrid.Columns["F_difference_Price"].Visible = IsShowCostPrice;
            this.superGridControl1.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = IsShowCostPrice;
            this.superGridControl1.PrimaryGrid.Columns["F_TotalPrice"].Visible = false;
            this.superGridControl1.PrimaryGrid.Columns["F_Discount"].Visible = GlobalDefines.IsShowPrice2;
            this.superGridControl1.PrimaryGrid.Columns["F_Cost_Price"].Visible = GlobalDefines.IsShowPrice2;
            this.superGridControl1.PrimaryGrid.Columns["T_Supplier"].Visible = GlobalDefines.IsShowPrice2;

            // The local flag is reused and recomputed from IsShowCostPrice for the second grid, so
            // grid 1's result does not carry over.
            IsShowCostPrice = false;
            if (GlobalDefines.IsShowPrice && GlobalDefines.IsShowCostPrice)
            {
                IsShowCostPrice = true;
            }
            this.superGridControl2.PrimaryGrid.Columns["F_Marked_Price"].Visible = IsShowMarkedPrice;
            this.superGridControl2.PrimaryGrid.Columns["F_Market_Price"].Visible = GlobalDefines.IsShowPrice;
            this.superGridControl2.PrimaryGrid.Columns["F_difference_Price"].Visible = IsShowCostPrice;
            this.superGridControl2.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = IsShowCostPrice;
            this.superGridControl2.PrimaryGrid.Columns["F_TotalPrice"].Visible = false;
            this.superGridControl2.PrimaryGrid.Columns["F_Discount"].Visible = GlobalDefines.IsShowCostPrice;
            this.superGridControl2.PrimaryGrid.Columns["F_Cost_Price"].Visible = GlobalDefines.IsShowCostPrice;
            this.superGridControl2.PrimaryGrid.Columns["T_Supplier"].Visible = GlobalDefines.IsShowCostPrice;

            this.superGridControl3.PrimaryGrid.Columns["F_Marked_Price"].Visible = IsShowMarkedPrice;
            this.superGridControl3.PrimaryGrid.Columns["F_difference_Price"].Visible = false;
            this.superGridControl3.PrimaryGrid.Columns["F_difference_TotalPrice"].Visible = false;
            this.superGridControl3.PrimaryGrid.Columns["F_Market_Price"].Visible = false;
            this.superGridControl3.PrimaryGrid.Columns["F_TotalPrice"].Visible = false;
            this.superGridControl3.PrimaryGrid.Columns["F_Discount"].Visible = false;
            this.superGridControl3.PrimaryGrid.Columns["F_Cost_Price"].Visible = false;
            this.superGridControl3.PrimaryGrid.Columns["T_Supplier"].Visible = false;
        }






        /// <summary>
        /// Order matters: all three lists and Tags are built before a tab is chosen, because the
        /// selection logic compares the tree node's stored text against every Tag and checks every
        /// tab's tooltip and image.
        /// </summary>
        private void FillSuperGridControl2()
        {
            dataRowList1 = new List<DataRow>();
            dataRowList2 = new List<DataRow>();
            dataRowList3 = new List<DataRow>();
            dataRowList1.AddRange(FillSuperGridControl2_GetDataRowList(1, superTabItem2));
            if (dataRowList1.Count > 0)
            {
                // Tag becomes the text produced by GetSubmitInfo, naming who submitted, when and
                // from which source. When no version exists, a fixed text is used instead. Either
                // way, the tab handler copies this text into the tree node's F_Submit_From cell.
                superTabItem2.Tag = this.GetSubmitInfo(dataRowList1[0]["F_Submit"].ToString(), dataRowList1[0]["F_Submit_Time"].ToString(), dataRowList1[0]["F_Submit_From"].ToString());
            }
            else
            {
                superTabItem2.Tag = "报价BOM,未提交数据";
            }

            dataRowList2.AddRange(FillSuperGridControl2_GetDataRowList(2, superTabItem1));
            if (dataRowList2.Count > 0)
            {
                superTabItem1.Tag = this.GetSubmitInfo(dataRowList2[0]["F_Submit"].ToString(), dataRowList2[0]["F_Submit_Time"].ToString(), dataRowList2[0]["F_Submit_From"].ToString());
            }
            else
            {
                superTabItem1.Tag = "料单BOM,未提交数据";
            }

            dataRowList3.AddRange(FillSuperGridControl2_GetDataRowList(3, superTabItem3));
            if (dataRowList3.Count > 0)
            {
                superTabItem3.Tag = this.GetSubmitInfo(dataRowList3[0]["F_Submit"].ToString(), dataRowList3[0]["F_Submit_Time"].ToString(), dataRowList3[0]["F_Submit_From"].ToString());
            }
            else
            {
                superTabItem3.Tag = "图纸BOM,未提交数据";
            }
            // The handler is detached while the tab is set in code, so that setting SelectedTab
            // does not load a grid mid-way. It is then called once by hand and reattached. Pairing
            // -= with += keeps exactly one subscription across repeated Refresh calls.
            superTabControl1.SelectedTabChanged-=new EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(superTabControl1_SelectedTabChanged);
            bool IsSelect = false;

            // The node's F_Submit_From cell holds the Tag text written by an earlier tab change. A
            // match reopens the tab that was last shown for this node.
            if (!string.IsNullOrEmpty(_advTreeBom.SelectedNode.Cells["F_Submit_From"].Text))
            {
                for (int i = 0; i < superTabControl1.Tabs.Count - 1; i++)
                {
                    DevComponents.DotNetBar.SuperTabItem superTabItem = (DevComponents.DotNetBar.SuperTabItem)superTabControl1.Tabs[i];
                    if (_advTreeBom.SelectedNode.Cells["F_Submit_From"].Text == superTabItem.Tag.ToString())
                    {
                        superTabControl1.SelectedTab = superTabItem;
                        IsSelect = true;
                        break;
                    }
                }
            }
            // Fallback: choose the first tab, in tab order, whose tooltip reads 当前版本 or that has
            // an icon. If none qualifies, choose superTabItem1.
            if (!IsSelect)
            {
                bool isHasVersion = false;
                for (int i = 0; i < superTabControl1.Tabs.Count - 1; i++)
                {
                    DevComponents.DotNetBar.SuperTabItem superTabItem = (DevComponents.DotNetBar.SuperTabItem)superTabControl1.Tabs[i];
                    if (superTabItem.Tooltip == "当前版本" || superTabItem.Image!=null)
                    {
                        superTabControl1.SelectedTab = superTabItem;
                        isHasVersion = true;
                        break;
                    }
                }
                if (!isHasVersion)
                {
                    superTabControl1.SelectedTab = superTabItem1;
                }
            }
            // Passing null arguments works because the handler reads only the control's
            // SelectedTab and never uses sender or e.
            superTabControl1_SelectedTabChanged(null, null);
            superTabControl1.SelectedTabChanged+=new EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(superTabControl1_SelectedTabChanged);
        }

        /// <summary>
        /// Looks up versions of one source for the current node in three passes. The first pass
        /// takes F_Is_Current=1, sets the tooltip 当前版本 and shows a check icon. The second takes
        /// F_Is_SubCurrent=1 with tooltip 有效版本. The third takes the newest by F_Submit_Time with
        /// tooltip 最新版本. Only the first match of the pass that hits is returned. If nothing
        /// matches, the list is empty and the tab's tooltip and image are left as they were.
        /// </summary>
        private List<DataRow> FillSuperGridControl2_GetDataRowList(int F_Submit_From, DevComponents.DotNetBar.SuperTabItem superTabItem)
        {
            List<DataRow> dataRowList = new List<DataRow>();
            DataRow[] drArr = _dsBomOneAllVersion.Tables[0].Select("F_ProjectTree_ID = '" + _F_ProjectTree_ID
              + "' and F_Submit_From=" + F_Submit_From + " and F_Is_Current=1");
            if (drArr.Length > 0)
            {
                dataRowList.Add(drArr[0]);
                superTabItem.Tooltip = "当前版本";
                superTabItem.Image = TaskImportControl.Resource.check_16;
            }
            else
            {
                drArr = _dsBomOneAllVersion.Tables[0].Select("F_ProjectTree_ID = '" + _F_ProjectTree_ID
              + "' and F_Submit_From=" + F_Submit_From + " and F_Is_SubCurrent=1");
                if (drArr.Length > 0)
                {
                    dataRowList.Add(drArr[0]);
                    superTabItem.Tooltip = "有效版本";
                    superTabItem.Image = null;
                }
                else
                {
                    drArr = _dsBomOneAllVersion.Tables[0].Select("F_ProjectTree_ID = '" + _F_ProjectTree_ID
                   + "' and F_Submit_From=" + F_Submit_From, " F_Submit_Time desc");
                    if (drArr.Length > 0)
                    {
                        dataRowList.Add(drArr[0]);
                        superTabItem.Tooltip = "最新版本";
                        superTabItem.Image = null;
                    }
                }
            }
            return dataRowList;
        }

        /// <summary>
        /// 获取姓名
        /// </summary>
        /// <param name="F_Member_ID"></param>
        /// <returns></returns>
        private String GetNickNameByMemberID(string F_Member_ID)
        {
            string retName = "";
            if (_dsMember.Tables.Count > 0)
            {
                // Single quotes in the ID are doubled so the DataTable.Select expression stays
                // well formed.
                DataRow[] drArrownner = _dsMember.Tables[0].Select("F_Member_ID = '" + F_Member_ID.Replace("'", "''") + "'");
                if (drArrownner.Length > 0)
                {
                    retName = drArrownner[0]["F_NickName"].ToString();
                }
            }
            // If there is no matching member or the nickname is empty, the raw account ID is
            // shown.
            if (retName == "")
            {
                return F_Member_ID;
            }
            return retName;
        }

        /// <summary>
        /// Reloads the current tab, because SetSuperGridControl reads chkShowPrice.Checked to
        /// decide whether rows with T_DataType 6 are listed.
        /// </summary>
        private void chkShowPrice_CheckedChanged(object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
        {
            superTabControl1_SelectedTabChanged(null, null);
        }
     
        /// <summary>
        /// Rebuilds a grid from BOM XML of the form cabinet/product, where each product's
        /// attributes become a row of an all-string DataTable. Top-level rows are those with an
        /// empty F_Parent_BOM_ID. A product with direct children becomes an expandable summary row;
        /// only one level of children is looked up.
        /// </summary>
        public void SetSuperGridControl(String xml, DevComponents.DotNetBar.SuperGrid.SuperGridControl superGridControl)
        {
            superGridControl.PrimaryGrid.Rows.Clear();
            if (!String.IsNullOrEmpty(xml))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // A null resolver stops LoadXml from resolving external DTDs or entities
                    // referenced by the document.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(xml);
                    XmlNode xn = xmlDoc.SelectSingleNode("cabinet");
                    DataTable dt = new DataTable();
                    dt.Columns.Add("F_BOM_ID", typeof(string));
                    dt.Columns.Add("F_Parent_BOM_ID", typeof(string));
                    dt.Columns.Add("F_Name", typeof(string));
                    dt.Columns.Add("F_Model", typeof(string));
                    dt.Columns.Add("F_Unit", typeof(string));
                    dt.Columns.Add("F_Numbers", typeof(string));
                    dt.Columns.Add("T_DataType", typeof(string));
                    dt.Columns.Add("F_Marked_Price", typeof(string));
                    dt.Columns.Add("F_TotalPrice", typeof(string));
                    dt.Columns.Add("F_Manufacturer", typeof(string));
                    dt.Columns.Add("F_Series", typeof(string));
                    dt.Columns.Add("F_Discount", typeof(string));
                    dt.Columns.Add("F_Cost_Price", typeof(string));
                    dt.Columns.Add("T_Supplier", typeof(string));
                    dt.Columns.Add("F_OrderNO", typeof(string));
                    dt.Columns.Add("F_IsSecondary", typeof(string));
                    dt.Columns.Add("F_Last_Modify_User_Account", typeof(string));
                    dt.Columns.Add("F_Last_Modify_Time", typeof(string));
                    dt.Columns.Add("F_Remark", typeof(string));
                    dt.Columns.Add("F_Market_Price", typeof(string));
                    // AddBomDataRow reads every attribute by name. A product lacking any of them
                    // throws, which lands in the catch below after the rows added so far stay in
                    // the grid.
                    foreach (XmlNode productNode in xn.SelectNodes("product"))
                    {
                        AddBomDataRow(dt, productNode);
                    }
                    string filter = "";
                    if (!chkShowPrice.Checked)
                    {
                        // The type-6 exclusion applies only to top-level rows. Children found
                        // below are added whatever their T_DataType.
                        filter = " and T_DataType<>'6'";
                    }
                    // Sort keys are string columns, so they compare as text: a T_DataType of 10
                    // sorts before 2.
                    DataRow[] drArrBom = dt.Select("F_Parent_BOM_ID=''" + filter, "T_DataType,F_IsSecondary,F_Model");
                    int index = 1;
                    foreach (DataRow drItem in drArrBom)
                    {
                        DataRow[] drArrSun = dt.Select("F_Parent_BOM_ID='" + drItem["F_BOM_ID"].ToString().Replace("'", "''") + "'");
                        if (drArrSun.Length == 0)
                        {
                            DevComponents.DotNetBar.SuperGrid.GridRow itemRow = GetNewGridRow(drItem, index);
                            superGridControl.PrimaryGrid.Rows.Add(itemRow);
                        }
                        else
                        {
                            DevComponents.DotNetBar.SuperGrid.GridRow mainRow = GetNewGridRow(drItem, index);
                            // Totals start with the parent's own unit prices times its F_Numbers,
                            // then add each child's price times the child's quantity. For example,
                            // a parent with quantity 2, market price 100 and cost 80, plus a child
                            // with quantity 3, market 10 and cost 6, gives market 230 and cost
                            // 178.
                            double F_Numbers = 0, F_Marked_Price = 0, F_Cost_Price = 0, F_Market_Price = 0;
                            superGridControl.PrimaryGrid.Rows.Add(mainRow);
                            F_Numbers = DoubleParse(drItem["F_Numbers"].ToString());
                            F_Marked_Price = F_Marked_Price + DoubleParse(drItem["F_Marked_Price"].ToString()) * F_Numbers;
                            F_Cost_Price = F_Cost_Price + DoubleParse(drItem["F_Cost_Price"].ToString()) * F_Numbers;
                            F_Market_Price = F_Market_Price + DoubleParse(drItem["F_Market_Price"].ToString()) * F_Numbers;
                            // The first nested row repeats the parent product itself, with a blank
                            // index and name. The summed values then live only on the expandable
                            // main row.
                            DevComponents.DotNetBar.SuperGrid.GridRow ownRow = GetNewGridRow(drItem, 0);
                            ownRow.CellStyles.ReadOnly.TextColor = System.Drawing.Color.Gray;
                            mainRow.Rows.Add(ownRow);
                            foreach (DataRow drSub in drArrSun)
                            {
                                F_Marked_Price = F_Marked_Price + DoubleParse(drSub["F_Marked_Price"].ToString()) * DoubleParse(drSub["F_Numbers"].ToString());
                                F_Cost_Price = F_Cost_Price + DoubleParse(drSub["F_Cost_Price"].ToString()) * DoubleParse(drSub["F_Numbers"].ToString());
                                F_Market_Price = F_Market_Price + DoubleParse(drSub["F_Market_Price"].ToString()) * DoubleParse(drSub["F_Numbers"].ToString());
                                DevComponents.DotNetBar.SuperGrid.GridRow sunRow = GetNewGridRow(drSub, 0);
                                sunRow.CellStyles.ReadOnly.TextColor = System.Drawing.Color.Gray;
                                mainRow.Rows.Add(sunRow);
                            }
                            // Column 3 is the 规格型号 column. If a remark exists, its text before the
                            // first ≌ replaces the model. Otherwise +附件 is appended to the model.
                            if (!string.IsNullOrEmpty(drItem["F_Remark"].ToString()))
                            {
                                string[] fj = drItem["F_Remark"].ToString().Split('≌');
                                mainRow.Cells[3].Value = fj[0].ToString();
                            }
                            else
                            {
                                mainRow.Cells[3].Value = mainRow.Cells[3].Value.ToString() + "+附件";
                            }
                            mainRow.Cells["F_Market_Price"].Value = StringUtils.ConvertDouble(F_Market_Price);
                            mainRow.Cells["F_Cost_Price"].Value = StringUtils.ConvertDouble(F_Cost_Price);
                            // Continuing the example: the difference is 230 - 178 = 52, and the
                            // difference total is 52 × 2 = 104, using the parent's F_Numbers from
                            // the data row.
                            double difference_Price = F_Market_Price - F_Cost_Price;
                            this.GetSafetyFactorColour(difference_Price, F_Cost_Price, mainRow.Cells["F_difference_Price"]);
                            mainRow.Cells["F_difference_Price"].Value = StringUtils.ConvertDouble(difference_Price);
                            double difference_TotalPrice = difference_Price * F_Numbers;
                            mainRow.Cells["F_difference_TotalPrice"].Value = StringUtils.ConvertDouble(difference_TotalPrice);
                            // This uses the quantity shown in the row's cell, which GetNewGridRow
                            // may have taken from the remark's second ≌ field rather than from
                            // F_Numbers.
                            mainRow.Cells["F_TotalPrice"].Value = StringUtils.ConvertDouble(F_Market_Price * double.Parse(mainRow.Cells["F_Numbers"].Value.ToString()));
                            mainRow.Cells["F_Marked_Price"].Value = StringUtils.ConvertDouble(F_Marked_Price);
                            // The discount is cost divided by marked price. It falls back to 1
                            // when the summed marked price is 0, to avoid dividing by zero. For
                            // example, cost 178 against marked 276 gives about 0.645.
                            double disC = 1;
                            if (F_Marked_Price != 0)
                            {
                                disC = F_Cost_Price / F_Marked_Price;
                            }
                            mainRow.Cells["F_Discount"].Value = StringUtils.ConvertDoubleStr(disC);
                        }
                        index++;
                    }
                }
                catch (Exception ex)
                {
                    // Any parse or lookup failure shows only the exception message. Rows already
                    // added are kept, so the grid may be partly filled.
                    TaskImportControl.MyMessageBox1.MessageBoxShowError(ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// 检查报价偏离情况：差价高于安全系数时正常显示;若为负数则红色显示:设计时费用高于报价费用;否则黄色提示:设计时费用接近报价费用
        /// </summary>
        /// <param name="difference_Price"></param>
        private void GetSafetyFactorColour(double difference_Price, double costPrice, DevComponents.DotNetBar.SuperGrid.GridCell cell)
        {
            // The cell is white when the margin exceeds cost times GlobalDefines.safetyFactor, red
            // when the margin is negative, and yellow otherwise. The checks run in this order.
            // With a cost of 0, a difference of 0 is yellow and any negative difference is red.
            if (difference_Price > costPrice * GlobalDefines.safetyFactor)
            {
                cell.CellStyles.Default.Background.Color1 = Color.White;
            }
            else if (difference_Price < 0)
            {
                cell.CellStyles.Default.Background.Color1 = Color.Red;
            }
            else
            {
                cell.CellStyles.Default.Background.Color1 = Color.Yellow;
            }
        }

        /// <summary>
        /// Empty or unparsable text yields 0 instead of throwing. Parsing uses the current
        /// culture's number format.
        /// </summary>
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
       
        private void AddBomDataRow(DataTable dt, XmlNode productNode)
        {
            DataRow dataRow = dt.NewRow();
            dataRow["F_BOM_ID"] = productNode.Attributes["F_BOM_ID"].InnerText;
            dataRow["F_Parent_BOM_ID"] = productNode.Attributes["F_Parent_BOM_ID"].InnerText;
            dataRow["F_Name"] = productNode.Attributes["F_Name"].InnerText;
            dataRow["F_Model"] = productNode.Attributes["F_Model"].InnerText;
            dataRow["F_Unit"] = productNode.Attributes["F_Unit"].InnerText;
            dataRow["F_Numbers"] = productNode.Attributes["F_Numbers"].InnerText;
            dataRow["T_DataType"] = productNode.Attributes["T_DataType"].InnerText;
            dataRow["F_Marked_Price"] = productNode.Attributes["F_Marked_Price"].InnerText;
            dataRow["F_TotalPrice"] = productNode.Attributes["F_TotalPrice"].InnerText;
            dataRow["F_Manufacturer"] = productNode.Attributes["F_Manufacturer"].InnerText;
            dataRow["F_Series"] = productNode.Attributes["F_Series"].InnerText;

            // An empty discount attribute means 1. A non-numeric one throws from double.Parse and
            // aborts the whole grid load.
            double F_Discount = 1;
            if (!string.IsNullOrEmpty(productNode.Attributes["F_Discount"].InnerText))
            {
                F_Discount = double.Parse(productNode.Attributes["F_Discount"].InnerText);
            }
            dataRow["F_Discount"] = StringUtils.ConvertDoubleStr(F_Discount);

            dataRow["F_Cost_Price"] = productNode.Attributes["F_Cost_Price"].InnerText;
            dataRow["T_Supplier"] = productNode.Attributes["T_Supplier"].InnerText;
            dataRow["F_OrderNO"] = productNode.Attributes["F_OrderNO"].InnerText;
            dataRow["F_IsSecondary"] = productNode.Attributes["F_IsSecondary"].InnerText;
            dataRow["F_Last_Modify_User_Account"] = productNode.Attributes["F_Last_Modify_User_Account"].InnerText;
            dataRow["F_Last_Modify_Time"] = productNode.Attributes["F_Last_Modify_Time"].InnerText;
            dataRow["F_Remark"] = productNode.Attributes["F_Remark"].InnerText;
            dataRow["F_Market_Price"] = productNode.Attributes["F_Market_Price"].InnerText;
            dt.Rows.Add(dataRow);
        }

        /// <summary>
        /// 获取一行数据
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="rowIndex">0为子节点行</param>
        /// <returns></returns>
        private DevComponents.DotNetBar.SuperGrid.GridRow GetNewGridRow(DataRow dr, int rowIndex)
        {
            DevComponents.DotNetBar.SuperGrid.GridRow row = new DevComponents.DotNetBar.SuperGrid.GridRow();
            if (rowIndex > 0)
            {
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(rowIndex));
            }
            else
            {
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(""));
            }
            // An empty T_DataType counts as 1, and an empty F_IsSecondary counts as 0. Non-integer
            // text makes int.Parse throw.
            int F_DataType = 1;
            if (dr["T_DataType"].ToString().Trim() != "")
            {
                F_DataType = int.Parse(dr["T_DataType"].ToString().Trim());
            }
            int F_IsSecondary = 0;
            if (dr["F_IsSecondary"].ToString().Trim() != "")
            {
                F_IsSecondary = int.Parse(dr["F_IsSecondary"].ToString().Trim());
            }
            switch (F_DataType)
            {
                // Type 1 is labelled 元件, or 二次元件 when F_IsSecondary is positive. Every other value
                // is labelled by BomDTO.GetDataTypeName.
                case 1:
                    if (F_IsSecondary > 0)
                    {
                        row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell("二次元件"));
                    }
                    else
                    {
                        row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell("元件"));
                    }
                    break;
                default:
                    string species = Velnera.Common.DTO.BomDTO.GetDataTypeName((DataType)F_DataType);//物料类型
                    row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(species));
                    break;
            }

            // Nested rows (rowIndex 0) leave the name blank, so the expandable parent row carries
            // the name.
            if (rowIndex > 0)
            {
                string F_Name = dr["F_Name"].ToString();
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(F_Name));
            }
            else
            {
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(""));
            }

            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Model"].ToString()));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Unit"].ToString()));
            // Unlike DoubleParse, this throws on an empty or non-numeric quantity.
            double numb = double.Parse(dr["F_Numbers"].ToString());
            // Only top-level rows may take their displayed quantity from the second ≌ field of
            // F_Remark. That quantity also drives the difference total below.
            if (rowIndex > 0 && !string.IsNullOrEmpty(dr["F_Remark"].ToString()))
            {
                string[] fj = dr["F_Remark"].ToString().Split('≌');
                if (fj.Length > 1)
                {
                    numb = double.Parse(fj[1]);
                }
            }
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(numb));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Market_Price"].ToString()))));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Cost_Price"].ToString()))));
            double difference_Price = DoubleParse(dr["F_Market_Price"].ToString()) - DoubleParse(dr["F_Cost_Price"].ToString());
            DevComponents.DotNetBar.SuperGrid.GridCell cell=new DevComponents.DotNetBar.SuperGrid.GridCell();
            cell.Value=StringUtils.ConvertDouble(difference_Price);
            // The margin cell is colored per unit: market price minus cost, judged against the
            // row's own cost.
            this.GetSafetyFactorColour(difference_Price, DoubleParse(dr["F_Cost_Price"].ToString()), cell);
            row.Cells.Add(cell);

            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_TotalPrice"].ToString()))));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(StringUtils.ConvertDouble(DoubleParse(dr["F_Marked_Price"].ToString()))));

            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Discount"].ToString()+"  "));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Manufacturer"].ToString()));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Series"].ToString()));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["T_Supplier"].ToString()));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_OrderNO"].ToString()));
            // The modifier is shown by nickname when the member table has one.
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(GetNickNameByMemberID(dr["F_Last_Modify_User_Account"].ToString())));
            row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Last_Modify_Time"].ToString()));

            // Per-unit difference times the displayed quantity. For example, a margin of 4 on a
            // quantity of 5 gives 20.
            double difference_TotalPrice = difference_Price * numb;
            DevComponents.DotNetBar.SuperGrid.GridCell differenceTotalCell = new DevComponents.DotNetBar.SuperGrid.GridCell();
            differenceTotalCell.Value=StringUtils.ConvertDouble(difference_TotalPrice);
            row.Cells.Add(differenceTotalCell);
            return row;
        }

        /// <summary>
        /// 生成行
        /// </summary>
        /// <param name="listRows"></param>
        /// <param name="dataRowList"></param>
        public void CreateRow(List<DevComponents.DotNetBar.SuperGrid.GridRow> listRows, List<DataRow> dataRowList)
        {
            foreach (DataRow dr in dataRowList)
            {
                DevComponents.DotNetBar.SuperGrid.GridRow row = new DevComponents.DotNetBar.SuperGrid.GridRow();
                string submitFrom = "未知";
                // Submit source codes 1, 2 and 3 map to 报价, 料单 and 设计. Any other value shows 未知.
                switch (dr["F_Submit_From"].ToString())
                {
                    case "1":
                        submitFrom = "报价";
                        break;
                    case "2":
                        submitFrom = "料单";
                        break;
                    case "3":
                        submitFrom = "设计";
                        break;
                }
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(submitFrom));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(false));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Is_Current"].ToString()));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Is_SubCurrent"].ToString()));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(false));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(GetNickNameByMemberID(dr["F_Submit"].ToString())));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Submit_Time"].ToString()));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(""));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(""));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Remark"].ToString()));
                row.Cells.Add(new DevComponents.DotNetBar.SuperGrid.GridCell(dr["F_Project_Tree_BOMs_ID"].ToString()));
                row.Tag = dr["F_BOM_XML"].ToString();
                listRows.Add(row);
            }
        }

        /// <summary>
        /// Loads the selected tab's version into its grid, then mirrors it onto the selected tree
        /// node. The node's DataRow gets that version's F_BOM_XML, or null when the source has
        /// none, and the node's F_Submit_From cell gets the tab's Tag. The tab name decides the
        /// case, so renaming a tab item silently skips it.
        /// </summary>
        private void superTabControl1_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {
            try
            {
                string tabItemName = superTabControl1.SelectedTab.Name.ToString();
                DataRow drAdv = (System.Data.DataRow)_advTreeBom.SelectedNode.Tag;
                switch (tabItemName)
                {
                    case "superTabItem1":
                        // superTabItem1 is the 料单 tab, so it reads dataRowList2 (source 2), not
                        // dataRowList1.
                        if (dataRowList2.Count > 0)
                        {
                            this.SetSuperGridControl(dataRowList2[0]["F_BOM_XML"].ToString(), superGridControl1);
                            drAdv["F_BOM_XML"] = dataRowList2[0]["F_BOM_XML"].ToString();
                            // When a version exists, the cell is written only if the node has more
                            // than six cells.
                            if (_advTreeBom.SelectedNode.Cells.Count > 6)
                            {
                                _advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = superTabItem1.Tag.ToString();
                            }
                        }
                        else
                        {
                            drAdv["F_BOM_XML"] = null;
                            _advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = superTabItem1.Tag.ToString();
                        }
                        break;
                    case "superTabItem2":
                        // superTabItem2 is the 报价 tab and reads dataRowList1 (source 1).
                        if (dataRowList1.Count > 0)
                        {
                            this.SetSuperGridControl(dataRowList1[0]["F_BOM_XML"].ToString(), superGridControl2);
                            drAdv["F_BOM_XML"] = dataRowList1[0]["F_BOM_XML"].ToString();
                            if (_advTreeBom.SelectedNode.Cells.Count > 6)
                            {
                                _advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = superTabItem2.Tag.ToString();
                            }
                        }
                        else
                        {
                            drAdv["F_BOM_XML"] = null;
                            _advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = superTabItem2.Tag.ToString();
                        }
                        break;
                    case "superTabItem3":
                        if (dataRowList3.Count > 0)
                        {
                            this.SetSuperGridControl(dataRowList3[0]["F_BOM_XML"].ToString(), superGridControl3);
                            drAdv["F_BOM_XML"] = dataRowList3[0]["F_BOM_XML"].ToString();
                            if (_advTreeBom.SelectedNode.Cells.Count > 6)
                            {
                                _advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = superTabItem3.Tag.ToString();
                            }
                        }
                        else
                        {
                            drAdv["F_BOM_XML"] = null;
                            _advTreeBom.SelectedNode.Cells["F_Submit_From"].Text = superTabItem3.Tag.ToString();
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
 
        }

        /// <summary>
        /// Builds the text stored in each tab's Tag. For example, an account with no nickname,
        /// submitted from source 2, gives the account ID, a space, the submit time and then 用料单提交.
        /// </summary>
        private string GetSubmitInfo(string F_Submit, string F_Submit_Time, string F_Submit_From)
        {
            string info = this.GetNickNameByMemberID(F_Submit);
            info = info + " " + F_Submit_Time;
            switch (F_Submit_From)
            {
                case "1":
                    info = info + " 用报价";
                    break;
                case "2":
                    info = info + " 用料单";
                    break;
                case "3":
                    info = info + " 用图纸";
                    break;
                default:
                    info = info + " 用未知方式";
                    break;
            }
            info = info + "提交";
            return info;
        }

        /// <summary>
        /// Cancelling the click on column 0 keeps the sequence column from being used as a sort
        /// key.
        /// </summary>
        private void superGridControl_ColumnHeaderClick(object sender, DevComponents.DotNetBar.SuperGrid.GridColumnHeaderClickEventArgs e)
        {
            if (e.GridColumn.ColumnIndex == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After a sort, column 0 of the sorted panel's rows is renumbered 1, 2, 3 and so on, so
        /// the sequence stays in display order instead of keeping the numbers assigned at load.
        /// </summary>
        private void superGridControl_RowsSorted(object sender, DevComponents.DotNetBar.SuperGrid.GridEventArgs e)
        {
            if (e.GridPanel.Rows.Count > 0)
            {
                int index = 1;
                foreach (DevComponents.DotNetBar.SuperGrid.GridElement item in e.GridPanel.Rows)
                {
                    DevComponents.DotNetBar.SuperGrid.GridRow row = item as DevComponents.DotNetBar.SuperGrid.GridRow;
                    row.Cells[0].Value = index;
                    index++;
                }
            }
        }







    }
}
