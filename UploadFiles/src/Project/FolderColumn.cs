namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// Fixed column numbers, counted from 1, for folder rows on the sheet. Column 8 and columns 11
    /// and 12 are not assigned here.
    /// </summary>
    public class FolderColumn
    {
        #region 文件夹列
        /// <summary>
        /// 文件夹-序号列
        /// </summary>
        public static int indexColumn = 1;
        /// <summary>
        /// 文件夹-名称列
        /// </summary>
        public static int nameColumn = 2;
        /// <summary>
        /// 文件夹-名称2列
        /// </summary>
        public static int name2Column = 3;
        /// <summary>
        /// 文件夹-规格型号列
        /// </summary>
        public static int modelColumn = 4;
        /// <summary>
        /// 文件夹-单位列
        /// </summary>
        public static int unitColumn = 5;
        /// <summary>
        /// 文件夹-数量列
        /// </summary>
        public static int numColumn = 6;
        /// <summary>
        /// 文件夹-单价列
        /// </summary>
        public static int priceColumn = 7;
        /// <summary>
        /// 文件夹-备注列
        /// </summary>
        public static int remarkColumn = 9;
        /// <summary>
        /// 文件夹-单价X列
        /// </summary>
        public static int price2Column = 10;

        #endregion
        /// <summary>
        /// Returns the highest column in use, not the number of fields. It is sizeColumn, 13, so
        /// changing sizeColumn also changes the width.
        /// </summary>
        public static int ColumnsCount
        {
            get
            {
                return sizeColumn;
            }
        }

        public FolderColumn()
        {
        }
        /// <summary>
        /// 文件夹-尺寸列
        /// </summary>
        public static int sizeColumn = 13;


    }
}
