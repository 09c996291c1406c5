/*
 * Holds one project tree entry's ID, six integer layout positions and a few cell strings. It can
 * be filled from explicit values or from a DataRow whose numeric columns are parsed from text. The
 * wider constructor chains to the eight-value one and then adds the two CAD numbers. The nested
 * column classes copy static column positions from Project.CabinetColumn and Project.FolderColumn,
 * and a new copy is made on each property read.
 */
using System;
using System.Data;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// ProjectTreeEx实体类
    /// </summary>
    public class ProjectTreeExDTO
    {
        #region 构造函数

        public ProjectTreeExDTO() { }

        /// <summary>
        /// Assigns all eight values; the CAD fields keep their empty-string defaults.
        /// </summary>
        public ProjectTreeExDTO(string projectTree_ID, int table_Start , int data_Start, int data_End , int table_End , int reserve_Start , int reserve_End , string Number_Cell )
        {
                this.F_ProjectTree_ID = projectTree_ID;
                this.F_Table_Start = table_Start;
                this.F_Data_Start = data_Start;
                this.F_Data_End = data_End;
                this.F_Table_End = table_End;
                this.F_Reserve_Start = reserve_Start;
                this.F_Reserve_End = reserve_End;
                this.F_Number_Cell = Number_Cell;
        }


        /// <summary>
        /// 带CAD图号等的扩展信息；版面行号以外只保存CAD图号和数量单元格
        /// </summary>
        public ProjectTreeExDTO(string projectTree_ID, int table_Start, int data_Start, int data_End, int table_End, int reserve_Start, int reserve_End,
            string CAD_No_1, string CAD_No_2, string formulaTemplate, string formulaTemplate2, string name_Cell, string model_Cell, string Number_Cell,
            string name2_Cell, string size_Cell, string unit_Cell, string CAD_No_1_Cell, string CAD_No_2_Cell, string remark_Cell, int priceType)
            : this(projectTree_ID, table_Start, data_Start, data_End, table_End, reserve_Start, reserve_End, Number_Cell)
        {
            // The chained eight-value constructor runs before this body, so these assignments come
            // after the base values are set.
            this.F_CAD_No_1 = CAD_No_1;
            this.F_CAD_No_2 = CAD_No_2;
        }
        #endregion
        #region  构建实体
        /// <summary>
        /// Each integer column goes through ToString and then Int32.Parse. A stored 12 becomes "12"
        /// and then 12. A DBNull becomes "" and throws FormatException, and a value beyond the
        /// Int32 range throws OverflowException. The CAD fields stay "".
        /// </summary>
        public ProjectTreeExDTO(DataRow dr)
            :this(
            dr["F_ProjectTree_ID"].ToString(),
            Int32.Parse(dr["F_Table_Start"].ToString()),
            Int32.Parse(dr["F_Data_Start"].ToString()),
            Int32.Parse(dr["F_Data_End"].ToString()),
            Int32.Parse(dr["F_Table_End"].ToString()),
            Int32.Parse(dr["F_Reserve_Start"].ToString()),
            Int32.Parse(dr["F_Reserve_End"].ToString()),
            dr["F_Number_Cell"].ToString()
            )
        {
        }
        #endregion
        #region Public Fields
        /// <summary>
        /// Defaults to "" so the parameterless constructor leaves the strings non-null.
        /// </summary>
        public string F_ProjectTree_ID = "";
        public int F_Table_Start;
        public int F_Data_Start;
        public int F_Data_End;
        public int F_Table_End;
        public int F_Reserve_Start;
        public int F_Reserve_End;
        public string F_Number_Cell = "";
        public string F_CAD_No_1 = "";
        public string F_CAD_No_2 = "";
        #endregion

        #region 表格列
        /// <summary>
        /// 箱柜表的列（各工程的箱柜表列位置相同，见Project.CabinetColumn）
        /// </summary>
        public class CabinetColumnClass
        {
            /// <summary>
            /// Copied from the static values when the instance is created, so later changes to
            /// those statics do not reach an existing instance.
            /// </summary>
            public int nameColumn = ExcelAddIn4Scm.Project.CabinetColumn.nameColumn;
            public int unitColumn = ExcelAddIn4Scm.Project.CabinetColumn.unitColumn;
            public int numbersColumn = ExcelAddIn4Scm.Project.CabinetColumn.numbersColumn;
            public int totalPriceColumn = ExcelAddIn4Scm.Project.CabinetColumn.totalPriceColumn;
            public int totalCostPriceColumn = ExcelAddIn4Scm.Project.CabinetColumn.totalCostPriceColumn;
        }

        /// <summary>
        /// 分类表的列（见Project.FolderColumn）
        /// </summary>
        public class FolderColumnClass
        {
            public int priceColumn = ExcelAddIn4Scm.Project.FolderColumn.priceColumn;
        }

        public CabinetColumnClass CabinetColumn
        {
            // Returns a new instance on every read, so changes made to the returned object are not
            // kept between calls.
            get { return new CabinetColumnClass(); }
        }

        public FolderColumnClass FolderColumn
        {
            get { return new FolderColumnClass(); }
        }
        #endregion

    }
}
