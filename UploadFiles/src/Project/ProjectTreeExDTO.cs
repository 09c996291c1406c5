/*
 * Holds one T_ProjectTreeEx row as typed fields, either assigned one by one or read from a
 * DataRow. The DataRow constructor takes the ID, six integer columns and F_Number_Cell by name and
 * forwards them to the field constructor in the same order.
 */
using System.Data;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// 项目树节点实体
    /// </summary>
    public class ProjectTreeExDTO
    {
        /// <summary>
        /// String fields start as "", and the integers default to 0 when the parameterless
        /// constructor is used.
        /// </summary>
        public string F_ProjectTree_ID = "";
        public int F_Table_Start;
        public int F_Data_Start;
        public int F_Data_End;
        public int F_Table_End;
        public int F_Reserve_Start;
        public int F_Reserve_End;
        public string F_Number_Cell = "";
        public ProjectTreeExDTO()
        {
        }

        /// <summary>
        /// 用字段初始化
        /// </summary>
        public ProjectTreeExDTO(string projectTree_ID, int table_Start, int data_Start, int data_End, int table_End, int reserve_Start, int reserve_End, string Number_Cell)
        {
            // The DataRow path parses each integer with int.Parse on its text, so a DBNull value,
            // which prints as "", throws FormatException before this body runs.
            F_ProjectTree_ID = projectTree_ID;
            F_Table_Start = table_Start;
            F_Data_Start = data_Start;
            F_Data_End = data_End;
            F_Table_End = table_End;
            F_Reserve_Start = reserve_Start;
            F_Reserve_End = reserve_End;
            F_Number_Cell = Number_Cell;
        }

        /// <summary>
        /// 用数据行初始化
        /// </summary>
        public ProjectTreeExDTO(DataRow dr)
            : this(dr["F_ProjectTree_ID"].ToString(),
            int.Parse(dr["F_Table_Start"].ToString()),
            int.Parse(dr["F_Data_Start"].ToString()),
            int.Parse(dr["F_Data_End"].ToString()),
            int.Parse(dr["F_Table_End"].ToString()),
            int.Parse(dr["F_Reserve_Start"].ToString()),
            int.Parse(dr["F_Reserve_End"].ToString()),
            dr["F_Number_Cell"].ToString()
          )
        {
        }

    }
}
