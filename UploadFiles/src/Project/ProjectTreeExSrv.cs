/*
 * Maintains the T_ProjectTreeEx table, whose rows are found by F_ProjectTree_ID through
 * DataTable.Select filters that compare the id as quoted text. Insert adds a row without checking
 * for an existing one, so an id can appear more than once. Update and GetOne act on the first
 * match only, while UpdateF_ProjectTree_ID and Delete act on every match.
 */
using System.Collections.Generic;
using System.Data;

namespace ExcelAddIn4Scm.Project
{
    public partial class ProjectTreeExSrv
    {
        /// <summary>
        /// 添加项目树单元行扩展信息
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="ds">项目DataSet</param>
        public static void Insert(ProjectTreeExDTO dto, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTreeEx"];
            DataRow dr = dt.NewRow();
            dr["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
            dr["F_Table_Start"] = dto.F_Table_Start;
            dr["F_Data_Start"] = dto.F_Data_Start;
            dr["F_Data_End"] = dto.F_Data_End;
            dr["F_Table_End"] = dto.F_Table_End;
            dr["F_Reserve_Start"] = dto.F_Reserve_Start;
            dr["F_Reserve_End"] = dto.F_Reserve_End;
            dr["F_Number_Cell"] = dto.F_Number_Cell;
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// 更新项目树单元行扩展信息
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="ds">项目DataSet</param>
        public static void Update(ProjectTreeExDTO dto, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTreeEx"];
            // The id is used only to find the row and is never rewritten; no match means no change
            // and no new row.
            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID + "'");
            if (drs.Length > 0)
            {
                drs[0]["F_Table_Start"] = dto.F_Table_Start;
                drs[0]["F_Data_Start"] = dto.F_Data_Start;
                drs[0]["F_Data_End"] = dto.F_Data_End;
                drs[0]["F_Table_End"] = dto.F_Table_End;
                drs[0]["F_Reserve_Start"] = dto.F_Reserve_Start;
                drs[0]["F_Reserve_End"] = dto.F_Reserve_End;
                drs[0]["F_Number_Cell"] = dto.F_Number_Cell;
            }
        }

        /// <summary>
        /// 根据ID获取项目树单元行扩展信息
        /// </summary>
        /// <param name="Id">项目树标识</param>
        /// <param name="ds">项目树单元行扩展信息DataSet</param>
        /// <returns>成功时返回项目树单元行扩展信息,否则返回null</returns>
        public static DataRow GetOne(string Id, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTreeEx"];
            // Returns the row held in the table, so writes to it change the DataSet directly.
            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + Id + "'");
            if (drs.Length > 0)
            {
                return drs[0];
            }
            return null;
        }

        /// <summary>
        /// 更新项目树单元行扩展信息的项目树标识
        /// </summary>
        public static void UpdateF_ProjectTree_ID(string oldF_ProjectTree_ID, string newF_ProjectTree_ID, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTreeEx"];
            // All matches are renamed; the T_BOM rows for the same id are renamed separately by
            // BomSrv.UpdateF_ProjectTree_ID2.
            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + oldF_ProjectTree_ID + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                drs[i]["F_ProjectTree_ID"] = newF_ProjectTree_ID;
            }
        }

        /// <summary>
        /// 根据ID删除项目树单元行扩展信息
        /// </summary>
        /// <param name="F_ProjectTree_ID">项目树标识</param>
        /// <param name="ds">项目树单元行扩展信息DataSet</param>
        public static void Delete(string F_ProjectTree_ID, DataSet ds)
        {
            DataTable dt = ds.Tables["T_ProjectTreeEx"];
            // Select returns its own array, so removing rows inside the loop does not disturb the
            // iteration. Rows.Remove drops each row outright instead of marking it Deleted, so no
            // deleted-row state is kept for later change tracking.
            DataRow[] drs = dt.Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                dt.Rows.Remove(drs[i]);
            }
        }
    }
}
