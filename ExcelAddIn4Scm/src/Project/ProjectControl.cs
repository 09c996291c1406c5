namespace ExcelAddIn4Scm.Project
{
    #region 文件夹视图控件相关常量
    /// <summary>
    /// 文件夹视图控件表格列
    /// 修改EXCEL时  如果有插入删除列的操作  相关的属性列修改一下
    /// </summary>
    public class FolderColumn
    {
        /// <summary>
        /// 计算产品列数
        /// </summary>
        public static int ColumnsCount
        {
            // Returns sizeColumn, so the folder grid's width is whatever that field holds (13 by
            // default); changing sizeColumn changes the column count too.
            get { return sizeColumn; }
        }
        //序号列
        public static int indexColumn = 1;
        //卡片名称列
        public static int nameColumn = 2;
        //卡片型号列
        public static int name2Column = 3;
        //厂家列
        public static int modelColumn = 4;
        //单位列
        public static int unitColumn = 5;
        //数量列
        public static int numColumn = 6;
        //计符列
        public static int priceColumn = 7;
        //备注列
        public static int remarkColumn = 9;
        //报价折扣系数
        public static int price2Column = 10;
        //列宽
        public static int sizeColumn = 13;
    }
    #endregion

    #region 机柜控件表格列定义
    /// <summary>
    /// Positions are 1-based spreadsheet column numbers. The fields are public, static and
    /// writable, so any code can move a column at run time, and every grid that reads them follows.
    /// </summary>
    public class CabinetColumn
    {
        /// <summary>
        /// 计算产品列数
        /// </summary>
        public static int ColumnsCount
        {
            // The cabinet grid's count is taken from typeColumn, the last column (17), so columns
            // 1 through 17 are counted.
            get { return typeColumn; }
        }
        /// <summary>
        /// 序号
        /// </summary>
        public static int indexColumn = 1;
        /// <summary>
        /// 产品名称
        /// </summary>
        public static int nameColumn = 2;
        /// <summary>
        /// 型号
        /// </summary>
        public static int modelColumn = 3;
        /// <summary>
        /// 生产商
        /// </summary>
        public static int manufacturerColumn = 4;
        /// <summary>
        /// 单位
        /// </summary>
        public static int unitColumn = 5;
        /// <summary>
        /// 数量
        /// </summary>
        public static int numbersColumn = 6;
        /// <summary>
        /// 市场售价
        /// </summary>
        public static int market_PriceColumn = 7;
        /// <summary>
        /// 售价合计
        /// </summary>
        public static int totalPriceColumn = 8;
        /// <summary>
        /// 备注
        /// </summary>
        public static int remarkColumn = 9;
        /// <summary>
        /// 结算/进口价
        /// </summary>
        public static int costPriceColumn = 10;
        /// <summary>
        /// 结算/进口合计
        /// </summary>
        public static int totalCostPriceColumn = 11;
        public static int quotingDiscountColumn = 12;//报价折扣
        public static int marked_PriceColumn = 13;//标书价
        public static int discountColumn = 14;//标书价折扣
        public static int feeColumn = 15;//服务费率
        public static int feePriceColumn = 16;//费用单价
        /// <summary>
        /// Kept as the highest index, because ColumnsCount returns it; a column added after this
        /// one is not counted unless it takes over that role.
        /// </summary>
        public static int typeColumn = 17;//备注
    }
    #endregion
}
