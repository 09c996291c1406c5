namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// 柜体列与文件夹列通用
    /// </summary>
    public class CabinetColumn
    {
        #region 工程树中的内容列
        /// <summary>
        /// 柜体-序号列
        /// </summary>
        public static int indexColumn = 1;
        /// <summary>
        /// 柜体-名称列
        /// </summary>
        public static int nameColumn = 2;
        /// <summary>
        /// 柜体-型号列
        /// </summary>
        public static int modelColumn = 3;
        /// <summary>
        /// 柜体-产地列
        /// </summary>
        public static int manufacturerColumn = 4;
        /// <summary>
        /// 柜体-单位列
        /// </summary>
        public static int unitColumn = 5;
        /// <summary>
        /// 柜体-数量列
        /// </summary>
        public static int numbersColumn = 6;
        /// <summary>
        /// 柜体-市场单价列
        /// </summary>
        public static int market_PriceColumn = 7;
        /// <summary>
        /// 柜体-总价列
        /// </summary>
        public static int totalPriceColumn = 8;
        /// <summary>
        /// 柜体-备注列
        /// </summary>
        public static int remarkColumn = 9;
        /// <summary>
        /// 柜体-成本价列
        /// </summary>
        public static int costPriceColumn = 10;
        /// <summary>
        /// 柜体-总成本价列
        /// </summary>
        public static int totalCostPriceColumn = 11;
        /// <summary>
        /// 柜体-报价折扣列
        /// </summary>
        public static int quotingDiscountColumn = 12;
        /// <summary>
        /// 柜体-标牌价
        /// </summary>
        public static int marked_PriceColumn = 13;
        /// <summary>
        /// 柜体-厂家折扣
        /// </summary>
        public static int discountColumn = 14;
        /// <summary>
        /// 柜体-费用系数
        /// </summary>
        public static int feeColumn = 15;
        /// <summary>
        /// 柜体-费用单价
        /// </summary>
        public static int feePriceColumn = 16;
        /// <summary>
        /// 柜体-类型
        /// </summary>
        public static int typeColumn = 17;
        #endregion
        /// <summary>
        /// Returns the last column number, typeColumn, which is 17. Columns run from 1 to 17 with
        /// no gaps, so adding a column after typeColumn also means updating this property.
        /// </summary>
        public static int ColumnsCount
        {
            get
            {
                return typeColumn;
            }
        }

        public CabinetColumn()
        {
        }
    }
}
