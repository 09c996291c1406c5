/*
 * Shows a project's prices as a tree of folders, cabinets, BOM items and added items, and lets the
 * user change how the package fee (成套费) is charged while new fees, new totals and differences are
 * recalculated. Initi (either overload) loads the project rows, parses the fee type and section
 * list into old and new copies, builds the tree with fees from the old settings, then selects the
 * matching tab and fills the section grid; InitiFee loads only the settings and hides the tree.
 * Every node keeps its quantity in the name cell's TagString and each price at full precision in
 * its column cell's TagString, with a rounded copy in Text; ColumnIndexDic maps each column to its
 * cell index. The coefficient input, the knob, the section grid and its buttons all edit
 * _feeTypeNew or _feeSectionListNew and then call UpdatePrice, which recomputes BOM leaves first
 * and sums upward. The OK button only raises AdjustPriceSubmitClick, leaving the host to read the
 * public new settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.SuperGrid.Style;
using DevComponents.DotNetBar.SuperGrid;
using ColumnHeader = DevComponents.AdvTree.ColumnHeader;
using Velnera.Common.DTO;



namespace AdjustPriceControl
{
    public partial class AdjustPriceUserControl : UserControl
    {
        #region 初始化

        /// <summary>
        /// F_Project_ID
        /// </summary>
        public string _F_ProjectID = "";
        /// <summary>
        /// 工程名称
        /// </summary>
        public string _F_Name = "";

        /// <summary>
        /// 旧成套费
        /// </summary>
        private FeeTypeRoot _feeTypeOld;
        /// <summary>
        /// 新成套费
        /// </summary>
        public FeeTypeRoot _feeTypeNew;
        /// <summary>
        /// 旧成套费价格段
        /// </summary>
        private List<FeeSection> _feeSectionListOld;
        /// <summary>
        /// 新成套费价格段
        /// </summary>
        public List<FeeSection> _feeSectionListNew;
        /// <summary>
        /// 列索引
        /// </summary>
        public Dictionary<ColumnHeader, int> ColumnIndexDic;
        /// <summary>
        /// 保存的schema
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// 附加文件
        /// </summary>
        private DataSet _AdditionInfoDATA;
        /// <summary>
        /// Decimal places for every displayed price; Initi replaces it, while InitiFee keeps the
        /// default of 3.
        /// </summary>
        private int _numberdecimal = 3;

        /// <summary>
        /// 成本、原材料、成套费、调价后成套费列（精简模式下隐藏）
        /// </summary>
        public ColumnHeader colCostPrice { get { return costPriceColumn; } }
        public ColumnHeader colMarketPrice { get { return marketPriceColumn; } }
        public ColumnHeader colFeeOld { get { return feeOldColumn; } }
        public ColumnHeader colFeeNew { get { return feeNewColumn; } }

        public AdjustPriceUserControl()
        {
            InitializeComponent();

            // Maps each tree column to its cell index in the order InitializeComponent adds them:
            // name 0, cost 1, market 2, old fee 3, new fee 4, old price 5, new price 6, difference
            // 7. AddPriceCells appends cells in this same order, so changing the column order
            // breaks every lookup.
            ColumnIndexDic = new Dictionary<ColumnHeader, int>();
            for (int i = 0; i < rootNode1.Columns.Count; i++)
            {
                ColumnIndexDic.Add(rootNode1.Columns[i], i);
            }
        }

        #endregion

        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="ds">数据项</param>
        public void Initi(DataSet ds, DataSet additionInfoDATA, int numberdecimal)
        {
            _numberdecimal = numberdecimal;
            // A null DataSet leaves the tree empty and disables OK, so nothing can be submitted.
            if (ds != null)
            {
                this._ds = ds;
                this._AdditionInfoDATA = additionInfoDATA;
                // Only the first row of T_ProjectInfo and T_ProjectEx is read; an empty table
                // throws here.
                DataTable projectInfoDataRow = ds.Tables["T_ProjectInfo"];
                this._F_ProjectID = projectInfoDataRow.Rows[0]["F_Project_ID"].ToString();
                this._F_Name = projectInfoDataRow.Rows[0]["F_Name"].ToString();

                // Old and new settings are parsed separately from the same strings, so they start
                // equal but are distinct objects: edits to the new copy leave the old settings,
                // which BuildTreeBOM uses for the original fees, unchanged.
                this._feeTypeOld = ProjectFeeHelper.GetSystemFeeTypeByString(
                    ds.Tables["T_ProjectEx"].Rows[0]["F_FeeType"].ToString());
                this._feeSectionListOld = ProjectFeeHelper.GetSystemFeeSectionListByString(
                    ds.Tables["T_ProjectEx"].Rows[0]["F_FeeFormula"].ToString());
                // Ascending order by lower limit is needed by SelectFeePricet, which scans from
                // the end, and by the grid, whose upper bound is the next section's lower limit.
                this._feeSectionListOld.Sort(Compare);

                this._feeTypeNew = ProjectFeeHelper.GetSystemFeeTypeByString(
                    ds.Tables["T_ProjectEx"].Rows[0]["F_FeeType"].ToString());

                this._feeSectionListNew = ProjectFeeHelper.GetSystemFeeSectionListByString(
                    ds.Tables["T_ProjectEx"].Rows[0]["F_FeeFormula"].ToString());
                this._feeSectionListNew.Sort(Compare);

                // FeeValue must parse as a number or this throws. It is set before the
                // ValueChanged handler is attached below, so it does not trigger a recalculation.
                doubleInputScale_D.Value = double.Parse(_feeTypeOld.FeeType.FeeValue);
                set_knobControl_Value();

                // The tree must exist before SelectProjectFeeType, whose tab handler runs
                // UpdatePrice over it.
                BuildTree(); //工程较大，加载较慢
                SelectProjectFeeType();//加载分段系数值
                SelectDataGridView();
                // Run after the grid is filled, this puts the section inputs into add mode with
                // both bounds at the last lower limit and the scale at 0.
                BtnIniti();
                // Handlers are attached only now, so the initial tab choice and coefficient set
                // above do not fire them; SelectProjectFeeType calls the tab handler directly
                // instead.
                superTabControl1.SelectedTabChanged += new EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(superTabControl1_SelectedTabChanged);
                doubleInputScale_D.ValueChanged += new EventHandler(doubleInputScale_D_ValueChanged);
            }
            else {
                BtnOk.Enabled = false;
            }
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="T_ProjectInfoRow">工程信息</param>
        /// <param name="T_ProjectExRow">工程扩展信息（取费）</param>
        /// <param name="dtBom">BOM</param>
        /// <param name="additionInfoDATA">附加文件</param>
        /// <param name="numberdecimal">小数位数</param>
        /// <param name="folderAndCabinetDTO">文件夹及其箱柜</param>
        public void Initi(DataRow T_ProjectInfoRow, DataRow T_ProjectExRow, DataTable dtBom, DataSet additionInfoDATA, int numberdecimal, List<ProjectTreeDTO> folderAndCabinetDTO)
        {
            // The rows, the BOM and the folder and cabinet list are put into the tables that the
            // DataSet form reads, so both forms build the same tree.
            DataTable projectInfo = T_ProjectInfoRow.Table.Clone();
            // Clone copies only the schema and keeps the source table name, so these rows must
            // come from tables named T_ProjectInfo and T_ProjectEx for the lookups in the DataSet
            // overload.
            projectInfo.ImportRow(T_ProjectInfoRow);
            DataTable projectEx = T_ProjectExRow.Table.Clone();
            projectEx.ImportRow(T_ProjectExRow);
            DataTable projectTree = new DataTable("T_ProjectTree");
            ProjectTreeDTO.IntDataTableColumns(projectTree);
            // Top-level folders get the project ID as parent, which is the first key BuildTree
            // queries.
            AddProjectTreeRows(projectTree, folderAndCabinetDTO, projectInfo.Rows[0]["F_Project_ID"].ToString());
            // The copy leaves the caller's table untouched; the rename lets BuildTreeBOM find it
            // as T_BOM.
            DataTable bom = dtBom.Copy();
            bom.TableName = "T_BOM";
            DataSet ds = new DataSet();
            ds.Tables.AddRange(new DataTable[] { projectInfo, projectEx, projectTree, bom });
            Initi(ds, additionInfoDATA, numberdecimal);
        }

        /// <summary>
        /// 文件夹及箱柜写入工程树表
        /// </summary>
        private static void AddProjectTreeRows(DataTable dtProjectTree, List<ProjectTreeDTO> treeList, string F_ParentID)
        {
            // Depth first: each DTO's row is added, then its children with its F_ProjectTree_ID as
            // their parent. BuildTree orders siblings by F_OrderID, so the order rows are added
            // here does not matter.
            foreach (ProjectTreeDTO dto in treeList)
            {
                DataRow dr = dtProjectTree.NewRow();
                ProjectTreeDTO.DTO2DataRow(dto, dr);
                // Folders carry no parent of their own; they hang under the project.
                dr["F_ParentID"] = F_ParentID;
                // Written after DTO2DataRow, so these two columns hold the DTO's prices whatever
                // the generic copy set.
                dr["F_Price"] = dto.F_Price;
                dr["F_Price2"] = dto.F_Price2;
                dtProjectTree.Rows.Add(dr);
                AddProjectTreeRows(dtProjectTree, dto.subTreeNodeList, dto.F_ProjectTree_ID);
            }
        }

        /// <summary>
        /// 只加载取费设置，不建工程树（系统取费设置）
        /// </summary>
        protected void InitiFee(FeeTypeRoot feeType, List<FeeSection> feeSectionList)
        {
            // Old and new settings are the caller's objects, so the tabs and inputs change them
            // in place.
            this._feeTypeOld = feeType;
            this._feeTypeNew = feeType;
            this._feeSectionListOld = feeSectionList;
            this._feeSectionListNew = feeSectionList;
            // Sorting the shared list also reorders the caller's list.
            this._feeSectionListNew.Sort(Compare);
            doubleInputScale_D.Value = double.Parse(_feeTypeOld.FeeType.FeeValue);
            set_knobControl_Value();
            // With no tree built, UpdatePrice returns at once, so selecting the tab here only sets
            // the fee type.
            SelectProjectFeeType();
            SelectDataGridView();
            BtnIniti();
            superTabControl1.SelectedTabChanged += new EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(superTabControl1_SelectedTabChanged);
            doubleInputScale_D.ValueChanged += new EventHandler(doubleInputScale_D_ValueChanged);
            // There is no project to show or submit; the holding form saves on close.
            splitContainer1.Panel1Collapsed = true;
            panel1.Visible = false;
        }



        /// <summary>
        /// Orders sections by numeric lower limit, nulls first. A limit that fails to parse
        /// compares equal to anything, so its place is not defined. Example: limits "10000", "0",
        /// "5000" sort to 0, 5000, 10000.
        /// </summary>
        private static int Compare(FeeSection x, FeeSection y)
        {
            if (x == null) {
                if (y == null){
                    // 如果x和y都为null，认为它们是相等的。
                    return 0;
                }else{
                    // 如果x为null y不为null，认为x小
                    return -1;
                }
            }else{
                if (y == null){
                    // 如果y为null x不为null，认为y小
                    return 1;
                }else{
                    try{
                        if (double.Parse(x.DownLimitPrice) == double.Parse(y.DownLimitPrice)){
                            return 0;
                        }else{
                            if (double.Parse(x.DownLimitPrice) > double.Parse(y.DownLimitPrice)){
                                return 1;
                            }
                            else{
                                return -1;
                            }
                        }
                    }
                    catch{
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// 构建树结构
        /// </summary>
        private void BuildTree()
        {
            //清空信息
            this.rootNode1.Nodes.Clear();
            // BeginUpdate and EndUpdate batch the redraw of the whole build.
            this.rootNode1.BeginUpdate();
            Node rootNod = new Node(_F_Name);
            rootNod.Image=Properties.Resources.Document.GetThumbnailImage(16,16,null,System.IntPtr.Zero);     //节点的图片显示在了名称的左侧
            // Folders and cabinets whose parent is the project are added first, then added items
            // from _AdditionInfoDATA at the project level.
            BuildTree(rootNod, _F_ProjectID);
            if (_AdditionInfoDATA != null) {
                DataRow[] fl = _AdditionInfoDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + _F_ProjectID + "'", "F_OrderID");
                foreach (DataRow d in fl){
                    Node newnod = new Node(d["F_Name"].ToString());
                    double Price2 = 0; double.TryParse(d["F_Price2"].ToString(), out Price2);
                    double Price = 0; double.TryParse(d["F_Price"].ToString(), out Price);
                    // Top-level added items take cost from F_Price2 and market, old and new price
                    // from F_Price, with no fee and quantity 1; unlike added items inside folders,
                    // their prices are not multiplied by F_Number.
                    AddPriceCells(newnod, Price2, Price, Price, Price, 0, 0, 0, 1);
                    rootNod.Nodes.Add(newnod);
                }
            }
            // The root sums cost, market, old fee and old price of its direct children from the
            // full-precision TagStrings; its new price and new fee start equal to the old ones and
            // the difference at 0 until UpdatePrice runs.
            double costPrice = 0, marketPrice = 0, priceOld = 0, priceNew = 0, feeOld = 0, feeNew = 0, dif = 0;

            foreach (Node node in rootNod.Nodes)
            {
                double price = 0;
                double.TryParse(node.Cells[ColumnIndexDic[this.costPriceColumn]].TagString, out price);
                costPrice += price;
                double.TryParse(node.Cells[ColumnIndexDic[this.marketPriceColumn]].TagString, out price);
                marketPrice += price;
                double.TryParse(node.Cells[ColumnIndexDic[this.feeOldColumn]].TagString, out price);
                feeOld += price;
                double.TryParse(node.Cells[ColumnIndexDic[this.priceOldColumn]].TagString, out price);
                priceOld += price;
            }
            priceNew = priceOld;
            feeNew = feeOld;
            AddPriceCells(rootNod, costPrice, marketPrice, priceOld, priceNew, feeOld, feeNew, dif, 1);
            rootNod.Expanded = true;
            this.rootNode1.Nodes.Add(rootNod);

            this.rootNode1.EndUpdate();
        }

        /// <summary>
        /// 加载系统树
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="F_ProjectTree_ID"></param>
        private void BuildTree(Node parent, string F_ProjectTree_ID)
        {
            //加载系统
            foreach (DataRow dr in _ds.Tables["T_ProjectTree"].Select("F_ParentID='" + F_ProjectTree_ID + "'", "F_OrderID"))
            {
                Node system = new Node(dr["F_Name"].ToString());

                double costPrice2 = 0;
                double costPrice0 = 0;
                double F_Numbers = 1;
                // Style "100" marks a folder: it recurses for nested folders and cabinets, then
                // appends added items whose parent is this folder, summing their cost and price
                // times quantity into costPrice2 and costPrice0. Any other style is a cabinet
                // whose children are BOM rows and whose quantity scales all its cells.
                if (dr["F_Style"].ToString() == "100")
                {
                    system.Image =global::AdjustPriceControl.Properties.Resources.folder_Close.GetThumbnailImage(16,16,null,System.IntPtr.Zero);
                    system.ImageExpanded = global::AdjustPriceControl.Properties.Resources.folder_Open.GetThumbnailImage(16, 16, null, System.IntPtr.Zero);
                    BuildTree(system, dr["F_ProjectTree_ID"].ToString());
                    if (this._AdditionInfoDATA != null)
                    {
                        DataRow[] fl = _AdditionInfoDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + dr["F_ProjectTree_ID"].ToString() + "'", "F_OrderID");
                        foreach (DataRow d in fl)
                        {
                            // Added item label: name, model, quantity and unit.
                            Node newnod = new Node(d["F_Name"].ToString() + " " + d["F_Model"].ToString() + " " + d["F_Number"].ToString() + d["F_Unit"].ToString());
                            double Number = 0; double.TryParse(d["F_Number"].ToString(), out Number);
                            double Price2 = 0; double.TryParse(d["F_Price2"].ToString(), out Price2);
                            double Price = 0; double.TryParse(d["F_Price"].ToString(), out Price);
                            AddPriceCells(newnod, Price2 * Number, Price * Number, Price * Number, Price * Number, 0, 0, 0, Number);
                            system.Nodes.Add(newnod);
                            costPrice2 += (Price2 * Number);
                            costPrice0 += (Price * Number);
                        }
                    }
                    system.Expanded = true;
                }
                else
                {
                    // An empty unit is shown as 台. F_Number must parse as a number, otherwise the
                    // next line throws.
                    system.Text += " " + dr["F_Number"].ToString() + (dr["F_Unit"].ToString().Trim() == "" ? "台" : dr["F_Unit"].ToString().Trim());
                    F_Numbers = double.Parse(dr["F_Number"].ToString());
                    system.Image = global::AdjustPriceControl.Properties.Resources.drawer.GetThumbnailImage(16,16,null,System.IntPtr.Zero);
                    BuildTreeBOM(system, dr["F_ProjectTree_ID"].ToString());
                    system.Expanded =false;
                }


                double costPrice = 0, marketPrice = 0;
                double priceOld = 0, priceNew = 0, feeOld = 0, feeNew = 0, dif = 0;

                // Cost and market price of the tree row itself, per unit of this row; TryParse
                // leaves 0 when a value does not parse.
                double.TryParse(dr["F_Price2"].ToString(), out costPrice);

                double.TryParse(dr["F_Price"].ToString(), out marketPrice);

                priceOld = marketPrice;

                // A cabinet with no BOM rows keeps its price with no fee. Otherwise the fee is the
                // sum of the children's new-fee cells, which at build time equal their old fees,
                // and priceNew becomes F_Price less that fee, the price without package fee.
                if (dr["F_Style"].ToString() != "100" && system.Nodes.Count == 0)
                {
                    priceNew = marketPrice;
                }
                else
                {
                    double price = 0;
                    foreach (Node node in system.Nodes)
                    {
                        double.TryParse(node.Cells[ColumnIndexDic[this.feeNewColumn]].TagString, out price);
                        feeNew += price;
                    }
                    feeOld = feeNew;
                    priceNew = marketPrice - feeOld;
                }

                // Cells are filled in column order, so the market column receives (F_Price − child
                // fees) × quantity plus added items, while both the old and new price columns
                // receive F_Price × quantity plus added items. Example: cabinet F_Price 1000,
                // quantity 2, child fees 50 gives market 1900, old and new price 2000, fees 100.
                AddPriceCells(system, costPrice * F_Numbers + costPrice2, priceNew * F_Numbers + costPrice0, marketPrice * F_Numbers + costPrice0, priceOld * F_Numbers + costPrice0, feeOld * F_Numbers, feeNew * F_Numbers, dif * F_Numbers, F_Numbers);

                parent.Nodes.Add(system);

            }
        }

        /// <summary>
        /// 加载BOM树
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="F_ProjectTree_ID"></param>
        private void BuildTreeBOM(Node parent, string F_ProjectTree_ID)
        {
            // BOM rows of this cabinet in F_OrderID order; each leaf is tagged "BOM" so
            // UpdatePrice recomputes its fee.
            DataRow[] ProjectBOMRows = _ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'", "F_OrderID");
            for (int i = 0; i < ProjectBOMRows.Length; i++)
            {
                DataRow bomRow = ProjectBOMRows[i];
                Node bom = new Node(bomRow["F_Name"].ToString() + " " + bomRow["F_Model"].ToString() + " " + bomRow["F_Numbers"].ToString() + bomRow["F_Unit"].ToString());
                bom.DataKeyString = "BOM";
                // Quantity and both prices must parse as numbers or this throws.
                double F_Numbers = double.Parse(bomRow["F_Numbers"].ToString());
                double costPrice2 = double.Parse(bomRow["F_Cost_Price"].ToString()) * F_Numbers;  //原始成本价
                double mPrice = double.Parse(bomRow["F_Market_Price"].ToString()) * F_Numbers; //市场原价
                // The old fee is computed on the unit market price, then scaled by quantity.
                // Example: unit price 100, quantity 3, ratio 0.05 gives fee 15, market 300, old
                // and new price 315.
                double feeOld = SelectFeePricet(double.Parse(bomRow["F_Market_Price"].ToString()), _feeTypeOld, _feeSectionListOld) * F_Numbers;//成套费
                double feeNew = feeOld; //新套费

                double priceNew = mPrice + feeOld; //调整后金额
                double priceOld = priceNew;  //调整前金额
                double dif = 0; //差额


                AddPriceCells(bom, costPrice2, mPrice, priceNew, priceOld, feeOld, feeNew, dif, F_Numbers);
                parent.Nodes.Add(bom);
            }

        }

        /// <summary>
        /// 添加值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="costPrice"></param>
        /// <param name="marketPrice"></param>
        /// <param name="priceOld"></param>
        /// <param name="priceNew"></param>
        /// <param name="feeOld"></param>
        /// <param name="feeNew"></param>
        /// <param name="dif"></param>
        private void AddPriceCells(Node node, double costPrice, double marketPrice, double priceOld, double priceNew, double feeOld, double feeNew, double dif, double F_Numbers)
        {
            // The name cell's TagString holds the quantity that UpdatePrice divides by to get unit
            // prices; the other seven cells are appended in column order, which differs from the
            // parameter order.
            node.Cells[ColumnIndexDic[this.nameColumn]].TagString = F_Numbers.ToString();
            AddPriceCells(node, costPrice);
            AddPriceCells(node, marketPrice);
            AddPriceCells(node, feeOld);
            AddPriceCells(node, feeNew);
            AddPriceCells(node, priceOld);
            AddPriceCells(node, priceNew);
            AddPriceCells(node, dif);
        }

        private void AddPriceCells(Node node, double price)
        {
            // Text shows the rounded value while TagString keeps full precision, and all sums read
            // TagString, so rounding does not accumulate up the tree.
            Cell cell = new Cell(this.ConvertDouble(price));
            cell.TagString = price.ToString();
            node.Cells.Add(cell);
        }


        /// <summary>
        /// 更新价格
        /// </summary>
        private void UpdatePrice() {
            // Nothing to do when no tree was built, as after InitiFee.
            if (this.rootNode1.Nodes.Count == 0) {
                return;
            }
            this.rootNode1.BeginUpdate();
            // Children are recomputed first; the root then takes the sums of its direct children's
            // new fee, new price and difference. The root's old values are left as built.
            UpdatePrice(rootNode1.Nodes[0]);
            double priceNew = 0, feeNew = 0, dif = 0;

            foreach (Node node in rootNode1.Nodes[0].Nodes) {
                double price = 0;
                double.TryParse(node.Cells[ColumnIndexDic[this.feeNewColumn]].TagString, out price);
                feeNew += price;
                double.TryParse(node.Cells[ColumnIndexDic[this.priceNewColumn]].TagString, out price);
                priceNew += price;
                double.TryParse(node.Cells[ColumnIndexDic[this.difColumn]].TagString, out price);
                dif += price;
            }
            UpdatePriceCells(rootNode1.Nodes[0], feeNew, priceNew, dif);

            this.rootNode1.EndUpdate();
        }
        /// <summary>
        /// 更新价格
        /// </summary>
        /// <param name="parent">根节点</param>
        private void UpdatePrice(Node parent) {
            foreach (Node node in parent.Nodes)
            {
                // BOM leaf: fee under the new settings on the unit price (0 when quantity is 0),
                // scaled by quantity, with the old price cell as the baseline. Example: market
                // 300, quantity 3, new ratio 0.06 gives fee 18, new price 318, old price 315,
                // difference 3.
                if (node.DataKeyString == "BOM")
                {
                    double F_Numbers = double.Parse(node.Cells[ColumnIndexDic[this.nameColumn]].TagString);
                    double marketPrice = double.Parse(node.Cells[ColumnIndexDic[this.marketPriceColumn]].TagString);
                    double feeOld = SelectFeePricet(F_Numbers == 0 ? 0 : marketPrice / F_Numbers, _feeTypeNew, _feeSectionListNew) * F_Numbers;//成套费
                    double priceOld = double.Parse(node.Cells[ColumnIndexDic[this.priceOldColumn]].TagString);
                    double priceNew = marketPrice + feeOld;
                    double dif = priceNew - priceOld;

                    UpdatePriceCells(node, feeOld, priceNew, dif);
                }
                else
                {
                    // Recursing before summing is needed so the children's cells are already
                    // current.
                    UpdatePrice(node);
                    // Nodes without children, such as added items and cabinets with no BOM rows,
                    // keep their built values.
                    if (node.Nodes.Count > 0)
                    {
                        double F_Numbers = double.Parse(node.Cells[ColumnIndexDic[this.nameColumn]].TagString);
                        double marketPrice = 0; double.TryParse(node.Cells[ColumnIndexDic[this.marketPriceColumn]].TagString, out marketPrice);
                        double priceNew = 0, feeNew = 0, dif = 0;
                        foreach (Node childNode in node.Nodes)
                        {
                            double price = 0;
                            double.TryParse(childNode.Cells[ColumnIndexDic[this.feeNewColumn]].TagString, out price);
                            feeNew += price;
                            double.TryParse(childNode.Cells[ColumnIndexDic[this.difColumn]].TagString, out price);
                            dif += price;
                        }
                        // Child sums are per one unit of this node, so the unit price is market ÷
                        // quantity plus the new fees, and all three results are scaled by
                        // quantity. Continuing the cabinet example with child fees now 60: (950 +
                        // 60) × 2 gives new price 2020 and fee 120.
                        priceNew = marketPrice / F_Numbers + feeNew;
                        UpdatePriceCells(node, feeNew * F_Numbers, priceNew * F_Numbers, dif * F_Numbers);
                    }
                }
            }
        }


        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="node"></param>
        /// <param name="feeNew"></param>
        /// <param name="priceNew"></param>
        /// <param name="dif"></param>
        private void UpdatePriceCells(Node node, double feeNew, double priceNew, double dif)
        {
            node.Cells[ColumnIndexDic[this.feeNewColumn]].TagString = feeNew.ToString();
            node.Cells[ColumnIndexDic[this.feeNewColumn]].Text = ConvertDouble(feeNew).ToString();
            node.Cells[ColumnIndexDic[this.priceNewColumn]].TagString = priceNew.ToString();
            node.Cells[ColumnIndexDic[this.priceNewColumn]].Text = ConvertDouble(priceNew).ToString();
            node.Cells[ColumnIndexDic[this.difColumn]].TagString = dif.ToString();
            node.Cells[ColumnIndexDic[this.difColumn]].Text = ConvertDouble(dif).ToString();
            // Colour follows the rounded difference: negative is green, positive red, and a value
            // such as −0.0004 with 3 decimals rounds to zero and stays uncoloured.
            if (double.Parse(ConvertDouble(dif)) < 0)
            {
                node.Cells[ColumnIndexDic[this.difColumn]].Text = "<font color=\"green\">" + node.Cells[ColumnIndexDic[this.difColumn]].Text + "</font>";
            }
            else if (double.Parse(ConvertDouble(dif)) > 0)
            {
                node.Cells[ColumnIndexDic[this.difColumn]].Text = "<font color=\"red\">" + node.Cells[ColumnIndexDic[this.difColumn]].Text + "</font>";
            }
        }


        /// <summary>
        /// 按价格分段法计算成套费
        /// </summary>
        /// <param name="Price"></param>
        /// <returns></returns>
        private double SelectFeePricet(double Price, FeeTypeRoot feeType, List<FeeSection> feeSectionList)
        {

            // Type "1" multiplies the whole price by FeeValue. Type "2" takes the section with the
            // highest lower limit not above the price and multiplies the whole price by its scale,
            // so sections choose one rate rather than stacking. Other types, a price below every
            // lower limit, or a value that fails to parse give 0. Example: sections 0→0.05 and
            // 10000→0.03 give 450 for 15000 and 250 for 5000.
            double Fee = 0;
            if (feeType.FeeType.SuitFeeType == "1")  //按比例计算
            {
                try
                {
                    Fee = Price * double.Parse(feeType.FeeType.FeeValue);
                }
                catch
                {
                }
            }
            else if (feeType.FeeType.SuitFeeType == "2")  //按段计算
            {
                try
                {
                    // Scanning from the end finds the highest matching limit only because the list
                    // is sorted ascending.
                    for (int i = feeSectionList.Count - 1; i >= 0; i--)
                    {
                        if (double.Parse(feeSectionList[i].DownLimitPrice) <= Price)
                        {

                            Fee = Price * double.Parse(feeSectionList[i].CalculateScale);
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            return Fee;
        }


        /// <summary>
        /// 赋值
        /// </summary>
        private void SelectDataGridView()
        {
            // Each grid row shows a section's lower limit, the next section's lower limit as its
            // upper bound, and its scale; the last section is open-ended with a blank upper bound.
            if (_feeSectionListNew.Count > 0)
            {
                this.superGridControl1.PrimaryGrid.Rows.Clear();

                for (int i = 0; i < _feeSectionListNew.Count; i++)
                {
                    GridRow gridRow = new GridRow();
                    gridRow.Cells.Add(new GridCell(_feeSectionListNew[i].DownLimitPrice));

                    if (i < _feeSectionListNew.Count - 1)
                    {
                        gridRow.Cells.Add(new GridCell(_feeSectionListNew[i + 1].DownLimitPrice));

                    }
                    else
                    {
                        gridRow.Cells.Add(new GridCell(""));
                    }
                    gridRow.Cells.Add(new GridCell(_feeSectionListNew[i].CalculateScale));
                    this.superGridControl1.PrimaryGrid.Rows.Add(gridRow);

                    if (i == _feeSectionListNew.Count - 1)
                    {
                        // Prepares the inputs for the next section to start at the last lower
                        // limit.
                        doubleInputMin.Value = double.Parse(_feeSectionListNew[i].DownLimitPrice); //自动添加下一个段价格
                        doubleInputMax.Value = double.Parse(_feeSectionListNew[i].DownLimitPrice); //自动添加下一个段价格
                        doubleInputMax.MinValue = double.Parse(_feeSectionListNew[i].DownLimitPrice);
                    }
                }
            }
            else
            {
                this.superGridControl1.PrimaryGrid.Rows.Clear();
            }
        }


        private void BtnSave_Click(object sender, EventArgs e)
        {
            // The button text selects the mode: 添加 adds a section, 修改 (set by SelectionChanged)
            // changes the selected row's scale.
            if (BtnSave.Text == "添加")
            {
                // The lower bound input cannot be edited and is set by code to the last lower
                // limit, so this requires a new upper bound above it.
                if (doubleInputMin.Value >= doubleInputMax.Value)
                {
                    MessageBox.Show("价格上限必须大于价格下限!");
                }
                else
                {
                    // First section: two are created, the entered range and an open-ended one from
                    // the upper bound, both with the entered scale. Example: 0, 10000, 0.05 gives
                    // rows "0 | 10000 | 0.05" and "10000 | | 0.05".
                    if (_feeSectionListNew.Count == 0)
                    {
                        SaveProjectFee(doubleInputMin.Value.ToString());

                        this.superGridControl1.PrimaryGrid.Rows.Add(new GridRow(doubleInputMin.Value.ToString(), doubleInputMax.Value.ToString(), doubleInputScale.Value.ToString()));

                        SaveProjectFee(doubleInputMax.Value.ToString());

                        this.superGridControl1.PrimaryGrid.Rows.Add(new GridRow(doubleInputMax.Value.ToString(), "", doubleInputScale.Value.ToString()));

                    }
                    else
                    {
                        // Otherwise the open-ended last section is closed: the section whose lower
                        // limit text equals the input's ToString gets the entered scale, its grid
                        // row gets the upper bound, and a new open-ended section starts at the
                        // upper bound. Continuing the example, 50000 and 0.03 sets the 10000
                        // section to 0.03 and adds "50000 | | 0.03".
                        foreach (FeeSection feeSection in _feeSectionListNew)
                        {
                            if (feeSection.DownLimitPrice == doubleInputMin.Value.ToString())
                            {
                                feeSection.CalculateScale = doubleInputScale.Value.ToString();
                                break;
                            }
                        }

                        ((GridRow)this.superGridControl1.PrimaryGrid.Rows[this.superGridControl1.PrimaryGrid.Rows.Count - 1]).Cells[1].Value = doubleInputMax.Value.ToString();
                        ((GridRow)this.superGridControl1.PrimaryGrid.Rows[this.superGridControl1.PrimaryGrid.Rows.Count - 1]).Cells[2].Value = doubleInputScale.Value.ToString();

                        SaveProjectFee(doubleInputMax.Value.ToString());

                        this.superGridControl1.PrimaryGrid.Rows.Add(new GridRow(doubleInputMax.Value.ToString(), "", doubleInputScale.Value.ToString()));

                    }

                    // Recalculate the tree, then return the inputs to add mode for the next
                    // section.
                    UpdatePrice();

                    BtnIniti();
                }
            }
            else
            {
                UpdateProjectFee();
            }


        }

        private void UpdateProjectFee()
        {

            // Reached only in edit mode, which SelectionChanged sets when exactly one row is
            // selected. Only the scale changes; the bounds stay as they are.
            string SelectString = ((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[0].Value.ToString();
            if (_feeSectionListNew.Count > 0)
            {
                foreach (FeeSection feeSection in _feeSectionListNew)
                {
                    if (feeSection.DownLimitPrice == SelectString)
                    {
                        feeSection.CalculateScale = doubleInputScale.Value.ToString();
                        ((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[2].Value = feeSection.CalculateScale;
                        break;
                    }
                }

                UpdatePrice();
            }
        }
        /// <summary>
        /// The new section takes the current scale; re-sorting keeps the order that SelectFeePricet
        /// and DeleteFee_Click rely on.
        /// </summary>
        private void SaveProjectFee(string DownLimitPrice)
        {
            FeeSection fs = new FeeSection();
            fs.DownLimitPrice = DownLimitPrice;
            fs.CalculateScale = doubleInputScale.Value.ToString();
            this._feeSectionListNew.Add(fs);
            this._feeSectionListNew.Sort(Compare);
        }
        private void superGridControl1_SelectionChanged(object sender, GridEventArgs e)
        {

            // Exactly one selected row switches to edit mode and loads its values into the inputs;
            // any other selection count returns to add mode.
            if (this.superGridControl1.PrimaryGrid.GetSelectedRows().Count == 1)
            {
                BtnSave.Text = "修改";

                doubleInputMax.AllowEmptyState = true;

                doubleInputMax.Enabled = false;

                // Lowered to 0 so an earlier row's upper bound, which is below the last lower
                // limit, can be shown.
                doubleInputMax.MinValue = 0;

                if (((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[1].Value.ToString() == "")
                {
                    doubleInputMax.ValueObject = null;
                }
                else
                {
                    doubleInputMax.Value = double.Parse(((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[1].Value.ToString());

                }

                doubleInputMin.Value = double.Parse(((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[0].Value.ToString());

                doubleInputScale.Value = double.Parse(((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[2].Value.ToString());


                // Only the last row can be deleted.
                if (((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).RowIndex == this.superGridControl1.PrimaryGrid.Rows.Count - 1)
                {
                    BtnDelete.Enabled = true;
                }
                else
                {
                    BtnDelete.Enabled = false;
                }
            }
            else
            {
                BtnDelete.Enabled = false;
                BtnIniti();
            }
        }


        private void DeleteFee_Click(object sender, EventArgs e)
        {
            if (this.superGridControl1.PrimaryGrid.GetSelectedRows().Count > 0)
            {
                // Only the open-ended row (blank upper bound) may be removed, so sections are
                // deleted from the end.
                string F_FeeValue = ((GridRow)this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]).Cells[1].Value.ToString();

                if (F_FeeValue == "")
                {
                    this.superGridControl1.PrimaryGrid.Rows.Remove(this.superGridControl1.PrimaryGrid.GetSelectedRows()[0]);
                    // The previous row becomes open-ended and is selected, which fires
                    // SelectionChanged and loads that row for editing.
                    if (this.superGridControl1.PrimaryGrid.Rows.Count > 0)
                    {
                        ((GridRow)this.superGridControl1.PrimaryGrid.Rows[this.superGridControl1.PrimaryGrid.Rows.Count - 1]).Cells[1].Value = "";
                        this.superGridControl1.PrimaryGrid.Select((GridRow)this.superGridControl1.PrimaryGrid.Rows[this.superGridControl1.PrimaryGrid.Rows.Count - 1]);
                    }

                    // Grid rows and list share the same ascending order, so removing the last item
                    // drops the section of the removed row. Example: rows 0–10000, 10000–50000,
                    // 50000– become 0–10000, 10000–.
                    _feeSectionListNew.RemoveAt(_feeSectionListNew.Count - 1);

                    UpdatePrice();
                }
                else
                {
                    MessageBox.Show("删除需从最后一行删除!");
                }
            }
        }

        private void BtnIniti()
        {
            // Add mode: bounds start at the last lower limit and the upper bound cannot go below
            // it; the scale resets to 0. With no sections both start at 0.
            BtnSave.Text = "添加";
            doubleInputMax.AllowEmptyState = false;
            doubleInputMax.Enabled = true;
            doubleInputScale.Value = 0;

            if (_feeSectionListNew.Count > 0)
            {
                doubleInputMin.Value = double.Parse(_feeSectionListNew[_feeSectionListNew.Count - 1].DownLimitPrice);
                doubleInputMax.Value = double.Parse(_feeSectionListNew[_feeSectionListNew.Count - 1].DownLimitPrice);
                doubleInputMax.MinValue = double.Parse(_feeSectionListNew[_feeSectionListNew.Count - 1].DownLimitPrice);
            }
            else
            {
                doubleInputMin.Value = 0;
                doubleInputMax.Value = 0;
                doubleInputMax.MinValue = 0;
            }
        }



        /// <summary>
        /// Raised by OK with the button as sender; the control itself saves nothing.
        /// </summary>
        [Category("操作"), Browsable(true), Description("调价确定按钮事件")]
        public event System.EventHandler AdjustPriceSubmitClick;
        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (AdjustPriceSubmitClick != null) {
                AdjustPriceSubmitClick(sender, e);
            }
        }

        private void superTabControl1_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {
            // The chosen tab sets the new fee type and recalculates; the formula tab, hidden in
            // InitializeComponent, only sets type "3", for which SelectFeePricet returns 0.
            if (this.superTabControl1.SelectedTab == this.superTabItem1)
            {
                _feeTypeNew.FeeType.SuitFeeType = "1";
                UpdatePrice();
            }
            else if (this.superTabControl1.SelectedTab == this.superTabItem2)
            {
                _feeTypeNew.FeeType.SuitFeeType = "2";
                UpdatePrice();
            }
            else if (this.superTabControl1.SelectedTab == this.superTabItem3)
            {
                _feeTypeNew.FeeType.SuitFeeType = "3";
            }
        }

        private void SelectProjectFeeType()
        {
            // Picks the tab matching the old fee type and calls the handler directly, since Initi
            // and InitiFee attach the event only afterwards; the handler ignores its arguments.
            // For type "3" or any other value the tab set in InitializeComponent stays selected
            // and the new type is unchanged.
            if (_feeTypeOld.FeeType.SuitFeeType == "1")//分比例计费
            {
                this.superTabControl1.SelectedTab = this.superTabItem1;
                superTabControl1_SelectedTabChanged(null, null);
            }
            else if (_feeTypeOld.FeeType.SuitFeeType == "2") //分段计费
            {
                this.superTabControl1.SelectedTab = this.superTabItem2;
                superTabControl1_SelectedTabChanged(null, null);
            }
            else if (_feeTypeOld.FeeType.SuitFeeType == "3") //公式计费
            {
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the form that hosts this control.
            this.ParentForm.Close();
        }

        private void doubleInputScale_D_ValueChanged(object sender, EventArgs e)
        {
            // The entered coefficient becomes the new FeeValue and all prices are recalculated; it
            // changes fees only while type "1" is selected.
            _feeTypeNew.FeeType.FeeValue = doubleInputScale_D.Value.ToString();
            UpdatePrice();
        }
        private void set_knobControl_Value() {
            // Moves the knob to the coefficient with the knob handler detached, so it does not
            // write back. Values outside the knob's MinValue–MaxValue clamp the knob only; the
            // input keeps its own value.
            if (doubleInputScale_D.Value != (double)knobControl1.Value) {
                knobControl1.ValueChanged -= new EventHandler<DevComponents.Instrumentation.ValueChangedEventArgs>(knobControl1_ValueChanged);
                if (doubleInputScale_D.Value < (double)knobControl1.MinValue ) {
                    knobControl1.Value = knobControl1.MinValue;
                } else if(doubleInputScale_D.Value > (double)knobControl1.MaxValue){
                    knobControl1.Value = knobControl1.MaxValue;
                }else{
                    knobControl1.Value = (decimal)doubleInputScale_D.Value;
                }
                knobControl1.ValueChanged += new EventHandler<DevComponents.Instrumentation.ValueChangedEventArgs>(knobControl1_ValueChanged);
            }
        }

        private void knobControl1_ValueChanged(object sender, DevComponents.Instrumentation.ValueChangedEventArgs e)
        {
            // Sets the coefficient input, whose ValueChanged handler then stores FeeValue and
            // recalculates.
            doubleInputScale_D.Value = (double)knobControl1.Value;
        }

        private string ConvertDouble(double? dVal) {
            if (dVal != null) {
                // "N" adds group separators: 1234.5 with 3 decimals gives 1,234.500 where the
                // comma is the group separator; UpdatePriceCells parses this back with
                // double.Parse, which accepts separators.
                return string.Format("{0:N" + _numberdecimal + "}", dVal);
            } else {
                return string.Empty;
            }
        }

        private void superTabControlPanel1_Click(object sender, EventArgs e)
        {
            // Clicking an empty area of the panel moves keyboard focus to it.
            this.superTabControlPanel1.Focus();
        }

        private void knobControl1_Click(object sender, EventArgs e)
        {
            // Clicking the knob gives it keyboard focus.
            this.knobControl1.Focus();
        }

        private void superTabControlPanel2_Click(object sender, EventArgs e)
        {
            this.superTabControlPanel2.Focus();
        }
    }
}
