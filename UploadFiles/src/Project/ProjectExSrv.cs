/*
 * Copies a ProjectExDTO into the T_ProjectEx table of a project DataSet, which the code treats as
 * holding one record per project. Insert always appends a new row, while Update writes into the
 * first row only and does nothing when the table is empty, so a record has to be inserted before
 * it can be updated. Both methods assign the same set of columns, most of them in pairs of a value
 * column and a matching _Cell column. A column added to one method needs the same line in the
 * other.
 */
using System.Data;

namespace ExcelAddIn4Scm.Project
{
    public class ProjectExSrv
    {
        /// <summary>
        /// 添加项目扩展数据
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="ds">项目DataSet</param>
        public static void Insert(ProjectExDTO dto, DataSet ds)
        {
            // Requires a table named T_ProjectEx in the DataSet.
            DataTable dtProject = ds.Tables["T_ProjectEx"];

            // NewRow gives a row with the table's columns, but the row is detached until Rows.Add.
            // If any assignment below throws, for a missing column or a value that cannot be
            // converted, no row is added.
            DataRow dr = dtProject.NewRow();
            // Start and end values are copied as given; nothing here checks the order between
            // them.
            dr["F_Data_Start"] = dto.F_Data_Start;
            dr["F_Data_End"] = dto.F_Data_End;
            dr["F_OtherFee_Start"] = dto.F_OtherFee_Start;
            dr["F_OtherFee_End"] = dto.F_OtherFee_End;
            dr["F_Description"] = dto.F_Description;
            dr["F_QuotationNumber"] = dto.F_QuotationNumber;
            dr["F_Custom_Address"] = dto.F_Custom_Address;
            dr["F_Custom_ZipCode"] = dto.F_Custom_ZipCode;
            dr["F_Custom_URL"] = dto.F_Custom_URL;
            dr["F_Custom_Email"] = dto.F_Custom_Email;
            dr["F_Quotation_Auditor"] = dto.F_Quotation_Auditor;
            dr["F_Supervisor"] = dto.F_Supervisor;
            dr["F_Project_Type"] = dto.F_Project_Type;
            dr["F_Name_Cell"] = dto.F_Name_Cell;
            dr["F_QuotationTime_Cell"] = dto.F_QuotationTime_Cell;
            dr["F_Custom_Name_Cell"] = dto.F_Custom_Name_Cell;
            dr["F_Custom_Contact_Cell"] = dto.F_Custom_Contact_Cell;
            dr["F_Custom_SellArea_Cell"] = dto.F_Custom_SellArea_Cell;
            dr["F_Custom_Fax_Cell"] = dto.F_Custom_Fax_Cell;
            dr["F_Factory_Name_Cell"] = dto.F_Factory_Name_Cell;
            dr["F_Factory_Bidder_Cell"] = dto.F_Factory_Bidder_Cell;
            dr["F_Factory_EnglishName_Cell"] = dto.F_Factory_EnglishName_Cell;
            dr["F_Factory_Contact_Cell"] = dto.F_Factory_Contact_Cell;
            dr["F_Factory_Zip_Cell"] = dto.F_Factory_Zip_Cell;
            dr["F_Factory_Fax_Cell"] = dto.F_Factory_Fax_Cell;
            dr["F_Description_Cell"] = dto.F_Description_Cell;
            dr["F_QuotationNumber_Cell"] = dto.F_QuotationNumber_Cell;
            dr["F_Custom_Address_Cell"] = dto.F_Custom_Address_Cell;
            dr["F_Custom_ZipCode_Cell"] = dto.F_Custom_ZipCode_Cell;
            dr["F_Custom_URL_Cell"] = dto.F_Custom_URL_Cell;
            dr["F_Custom_Email_Cell"] = dto.F_Custom_Email_Cell;
            dr["F_Quotation_Auditor_Cell"] = dto.F_Quotation_Auditor_Cell;
            dr["F_Supervisor_Cell"] = dto.F_Supervisor_Cell;
            dr["F_Project_Type_Cell"] = dto.F_Project_Type_Cell;
            dr["F_FormulaTemplate"] = dto.F_FormulaTemplate;
            dr["F_FeeType"] = dto.F_FeeType;
            dr["F_FeeFormula"] = dto.F_FeeFormula;
            // No check for an existing row is made, so a second Insert leaves two rows and Update
            // will only ever reach the first.
            dtProject.Rows.Add(dr);
        }

        /// <summary>
        /// 更新项目扩展数据
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="ds">项目DataSet</param>
        public static void Update(ProjectExDTO dto, DataSet ds)
        {
            DataTable dtProject = ds.Tables["T_ProjectEx"];
            // An empty table makes Update a silent no-op; it never creates the row.
            if (dtProject.Rows.Count > 0)
            {
                // Only row 0 is written; any rows after it keep their old values.
                DataRow dr = dtProject.Rows[0];
                // The assignments follow the same column order as Insert, which makes the two
                // lists easy to compare when a column is added.
                dr["F_Data_Start"] = dto.F_Data_Start;
                dr["F_Data_End"] = dto.F_Data_End;
                dr["F_OtherFee_Start"] = dto.F_OtherFee_Start;
                dr["F_OtherFee_End"] = dto.F_OtherFee_End;
                dr["F_Description"] = dto.F_Description;
                dr["F_QuotationNumber"] = dto.F_QuotationNumber;
                dr["F_Custom_Address"] = dto.F_Custom_Address;
                dr["F_Custom_ZipCode"] = dto.F_Custom_ZipCode;
                dr["F_Custom_URL"] = dto.F_Custom_URL;
                dr["F_Custom_Email"] = dto.F_Custom_Email;
                dr["F_Quotation_Auditor"] = dto.F_Quotation_Auditor;
                dr["F_Supervisor"] = dto.F_Supervisor;
                dr["F_Project_Type"] = dto.F_Project_Type;
                dr["F_Name_Cell"] = dto.F_Name_Cell;
                dr["F_QuotationTime_Cell"] = dto.F_QuotationTime_Cell;
                dr["F_Custom_Name_Cell"] = dto.F_Custom_Name_Cell;
                dr["F_Custom_Contact_Cell"] = dto.F_Custom_Contact_Cell;
                dr["F_Custom_SellArea_Cell"] = dto.F_Custom_SellArea_Cell;
                dr["F_Custom_Fax_Cell"] = dto.F_Custom_Fax_Cell;
                dr["F_Factory_Name_Cell"] = dto.F_Factory_Name_Cell;
                dr["F_Factory_Bidder_Cell"] = dto.F_Factory_Bidder_Cell;
                dr["F_Factory_EnglishName_Cell"] = dto.F_Factory_EnglishName_Cell;
                dr["F_Factory_Contact_Cell"] = dto.F_Factory_Contact_Cell;
                dr["F_Factory_Zip_Cell"] = dto.F_Factory_Zip_Cell;
                dr["F_Factory_Fax_Cell"] = dto.F_Factory_Fax_Cell;
                dr["F_Description_Cell"] = dto.F_Description_Cell;
                dr["F_QuotationNumber_Cell"] = dto.F_QuotationNumber_Cell;
                dr["F_Custom_Address_Cell"] = dto.F_Custom_Address_Cell;
                dr["F_Custom_ZipCode_Cell"] = dto.F_Custom_ZipCode_Cell;
                dr["F_Custom_URL_Cell"] = dto.F_Custom_URL_Cell;
                dr["F_Custom_Email_Cell"] = dto.F_Custom_Email_Cell;
                dr["F_Quotation_Auditor_Cell"] = dto.F_Quotation_Auditor_Cell;
                dr["F_Supervisor_Cell"] = dto.F_Supervisor_Cell;
                dr["F_Project_Type_Cell"] = dto.F_Project_Type_Cell;
                // Every column is overwritten from the dto, so a dto with fields left unset
                // replaces the stored values with those unset values rather than keeping them.
                dr["F_FormulaTemplate"] = dto.F_FormulaTemplate;
                dr["F_FeeType"] = dto.F_FeeType;
                dr["F_FeeFormula"] = dto.F_FeeFormula;
            }
        }
    }
}
