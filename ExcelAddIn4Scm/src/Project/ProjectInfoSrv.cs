/*
 * Maps a ProjectInfoDTO onto the project-info table of a DataSet, either as a newly appended row
 * or by overwriting the existing first row. Both methods write the same fixed set of column names,
 * so the DataSet must hold a table named T_ProjectInfo that contains every one of those columns.
 * No validation or conversion happens here: each DTO value is assigned straight into its column.
 */
using System.Data;
using Velnera.Common.DTO;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// 项目辅助服务类
    /// </summary>
    public class ProjectInfoSrv
    {
        /// <summary>
        /// 添加
        /// </summary>
        public static void Insert(ProjectInfoDTO dto, System.Data.DataSet ds)
        {
            // The table is looked up by name, and DataTableCollection returns null for a name it
            // does not hold, so a DataSet without T_ProjectInfo fails with a null reference on the
            // next line.
            System.Data.DataTable projectTable = ds.Tables["T_ProjectInfo"];
            // NewRow gives a row with the table's schema but not yet in the table; the column
            // values set below only reach the table when Rows.Add runs at the end.
            DataRow row = projectTable.NewRow();
            row["F_Project_ID"] = dto.F_Project_ID;
            row["F_Name"] = dto.F_Name;
            row["F_QuotationTime"] = dto.F_QuotationTime;
            row["F_Custom_Name"] = dto.F_Custom_Name;
            row["F_Custom_Contact"] = dto.F_Custom_Contact;
            row["F_Custom_SellArea"] = dto.F_Custom_SellArea;
            row["F_Custom_Fax"] = dto.F_Custom_Fax;
            row["F_Factory_Name"] = dto.F_Factory_Name;
            row["F_Factory_Bidder"] = dto.F_Factory_Bidder;
            row["F_Factory_EnglishName"] = dto.F_Factory_EnglishName;
            row["F_Factory_Contact"] = dto.F_Factory_Contact;
            row["F_Factory_Zip"] = dto.F_Factory_Zip;
            row["F_Factory_Fax"] = dto.F_Factory_Fax;
            row["F_Price"] = dto.F_Price;
            row["F_Winner_ProjectID"] = dto.F_Winner_ProjectID;
            row["F_Erp_Username"] = dto.F_Erp_Username;
            row["F_GSDM"] = dto.F_GSDM;
            row["F_DJH"] = dto.F_DJH;
            row["F_From"] = dto.F_From;
            row["F_Project_Remark"] = dto.F_Project_Remark;
            row["F_Price"] = dto.F_Price;
            row["F_DrawerCount"] = dto.F_DrawerCount;
            row["F_ProductCount"] = dto.F_ProductCount;
            row["F_FileName"] = dto.F_FileName;
            // Appending does not look for an existing project row, so calling Insert on a table
            // that already has one leaves two rows, and Update afterwards touches only the first.
            projectTable.Rows.Add(row);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static void Update(ProjectInfoDTO dto, System.Data.DataSet ds)
        {
            // An empty table is left unchanged and no row is created, so Insert must have run
            // first for an update to have any effect.
            if (ds.Tables["T_ProjectInfo"].Rows.Count > 0)
            {
                // Only row 0 is written; the project info is handled as a single-row table and any
                // further rows are left as they are.
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"] = dto.F_Project_ID;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Name"] = dto.F_Name;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_QuotationTime"] = dto.F_QuotationTime;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Custom_Name"] = dto.F_Custom_Name;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Custom_Contact"] = dto.F_Custom_Contact;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Custom_SellArea"] = dto.F_Custom_SellArea;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Custom_Fax"] = dto.F_Custom_Fax;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Factory_Name"] = dto.F_Factory_Name;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Factory_Bidder"] = dto.F_Factory_Bidder;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Factory_EnglishName"] = dto.F_Factory_EnglishName;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Factory_Contact"] = dto.F_Factory_Contact;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Factory_Zip"] = dto.F_Factory_Zip;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Factory_Fax"] = dto.F_Factory_Fax;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Price"] = dto.F_Price;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Winner_ProjectID"] = dto.F_Winner_ProjectID;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Erp_Username"] = dto.F_Erp_Username;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_GSDM"] = dto.F_GSDM;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_DJH"] = dto.F_DJH;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_From"] = dto.F_From;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Project_Remark"] = dto.F_Project_Remark;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Price"] = dto.F_Price;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_DrawerCount"] = dto.F_DrawerCount;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_ProductCount"] = dto.F_ProductCount;
                ds.Tables["T_ProjectInfo"].Rows[0]["F_FileName"] = dto.F_FileName;
            }
        }
    }
}
