/*
 * Copies a ProjectInfoDTO into the T_ProjectInfo table of a project DataSet, which the code treats
 * as holding a single project record. Insert appends a new row. Update overwrites every listed
 * column of the first row, including F_Project_ID, and does nothing when the table is empty.
 */
using System.Data;
using Velnera.Common.DTO;
namespace ExcelAddIn4Scm.Project
{
    public class ProjectInfoSrv
    {
        /// <summary>
        /// 添加项目
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="ds">项目DataSet</param>
        public static void Insert(ProjectInfoDTO dto, DataSet ds)
        {
            // Requires a table named T_ProjectInfo in the DataSet.
            DataTable dtProject = ds.Tables["T_ProjectInfo"];

            // The row stays detached until Rows.Add at the end, so an exception on any assignment
            // leaves the table unchanged.
            DataRow dr = dtProject.NewRow();
            //项目标识
            dr["F_Project_ID"] = dto.F_Project_ID;
            dr["F_Name"] = dto.F_Name;
            dr["F_QuotationTime"] = dto.F_QuotationTime;
            dr["F_Custom_Name"] = dto.F_Custom_Name;
            dr["F_Custom_Contact"] = dto.F_Custom_Contact;
            dr["F_Custom_SellArea"] = dto.F_Custom_SellArea;
            dr["F_Custom_Fax"] = dto.F_Custom_Fax;
            dr["F_Factory_Name"] = dto.F_Factory_Name;
            dr["F_Factory_Bidder"] = dto.F_Factory_Bidder;
            dr["F_Factory_EnglishName"] = dto.F_Factory_EnglishName;
            dr["F_Factory_Contact"] = dto.F_Factory_Contact;
            dr["F_Factory_Zip"] = dto.F_Factory_Zip;
            dr["F_Factory_Fax"] = dto.F_Factory_Fax;
            dr["F_Price"] = dto.F_Price;
            dr["F_Winner_ProjectID"] = dto.F_Winner_ProjectID;
            dr["F_Erp_Username"] = dto.F_Erp_Username;
            dr["F_GSDM"] = dto.F_GSDM;
            dr["F_DJH"] = dto.F_DJH;
            dr["F_From"] = dto.F_From;
            dr["F_Project_Remark"] = dto.F_Project_Remark;
            dr["F_Price"] = dto.F_Price;
            dr["F_DrawerCount"] = dto.F_DrawerCount;
            dr["F_ProductCount"] = dto.F_ProductCount;
            dr["F_FileName"] = dto.F_FileName;
            // Nothing stops a second row being added, and Update only ever sees the first one.
            dtProject.Rows.Add(dr);
        }

        /// <summary>
        /// 更新项目
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="ds">项目DataSet</param>
        public static void Update(ProjectInfoDTO dto, DataSet ds)
        {
            // With no rows the method returns without writing anything; it does not fall back to
            // Insert.
            if (ds.Tables["T_ProjectInfo"].Rows.Count > 0)
            {

                // The row is found by position, not by id, so this line can replace the project id
                // of the stored record with whatever the dto carries.
                ds.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"] = dto.F_Project_ID;
                // Each line looks the table up again by name; all of them resolve to the same
                // table and the same first row.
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
                // The column set here must be kept in step with Insert's so both paths write the
                // same fields.
                ds.Tables["T_ProjectInfo"].Rows[0]["F_FileName"] = dto.F_FileName;
            }
        }
    }
}
