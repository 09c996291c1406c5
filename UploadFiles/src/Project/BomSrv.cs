/*
 * Writes BOM rows from BomDTO objects into the T_BOM table of a project DataSet, working on the
 * in-memory table only. The single-row Insert overloads all end in the DataTable overload, and
 * needResetOrderID defaults to true when it is not given. That overload can first raise F_OrderID
 * by one for rows of the same F_ProjectTree_ID at or after the new position, so the new row takes
 * that slot. The array Insert adds rows with no shifting, and UpdateF_ProjectTree_ID2 moves all
 * rows from one tree id to another.
 */
using System.Data;
using Velnera.Common.DTO;

namespace ExcelAddIn4Scm.Project
{
    public class BomSrv
    {
        /// <summary>
        /// 插入一条数据
        /// 此插入默认OrderID插入的这一行,与排在后面的行的OrderID+1
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        public static void Insert(BomDTO dto, DataSet ds)
        {
            Insert(dto, ds, true);
        }

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="needResetOrderID">是否需要重置后面的OrderID</param>
        public static void Insert(BomDTO dto, DataSet ds, bool needResetOrderID)
        {
            // The DataSet must hold a table named exactly T_BOM.
            Insert(dto, ds.Tables["T_BOM"], needResetOrderID);
        }

        /// <summary>
        /// 插入一条数据到T_BOM表，与排在后面的行的OrderID+1
        /// </summary>
        public static void Insert(BomDTO dto, DataTable dtBom)
        {
            Insert(dto, dtBom, true);
        }

        /// <summary>
        /// 插入一条数据到T_BOM表（DataSetHelper.InitT_BOM()）
        /// </summary>
        /// <param name="dto">数据传输对象</param>
        /// <param name="dtBom">T_BOM表</param>
        /// <param name="needResetOrderID">是否需要重置后面的OrderID</param>
        public static void Insert(BomDTO dto, DataTable dtBom, bool needResetOrderID)
        {

            //需要更正后面的顺序号
            if (needResetOrderID)
            {
                // Picks the rows under the same tree node whose order is at or after the new row's
                // order. The tree id is compared as quoted text and F_OrderID is compared as a
                // number. Example: rows ordered 1, 2, 3 and a dto with F_OrderID 2 select the rows
                // at 2 and 3, which become 3 and 4, leaving 2 free.
                DataRow[] drs = dtBom.Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID + "' and F_OrderID>=" + dto.F_OrderID);
                for (int i = 0; i < drs.Length; i++)
                {
                    DataRow item = drs[i];
                    // The value is read back through its text, so a DBNull or non-numeric
                    // F_OrderID makes int.Parse throw, and rows handled earlier in the loop stay
                    // incremented.
                    item["F_OrderID"] = int.Parse(item["F_OrderID"].ToString()) + 1;
                }
            }

            // The row is created and added only after the shift, so the Select above cannot match
            // the new row and bump it.
            DataRow dr = dtBom.NewRow();
            dr["F_BOM_ID"] = dto.F_BOM_ID;
            dr["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
            dr["F_Parent_BOM_ID"] = dto.F_Parent_BOM_ID;
            dr["F_OrderID"] = dto.F_OrderID;
            dr["F_Name"] = dto.F_Name;
            dr["F_Model"] = dto.F_Model;
            dr["F_Unit"] = dto.F_Unit;
            dr["F_Numbers"] = dto.F_Numbers;
            dr["F_TotalPrice"] = dto.F_TotalPrice;
            dr["F_Manufacturer"] = dto.F_Manufacturer;            
            dr["F_Series"] = dto.F_Series;
            dr["F_Marked_Price"] =dto.F_Marked_Price;
            dr["F_Discount"] =dto.F_Discount;
            dr["F_Cost_Price"] =dto.F_Cost_Price;
            dr["F_Quotation_Factor"] =dto.F_Quotation_Factor;
            dr["F_Market_Price"] = dto.F_Market_Price;
            dr["T_Supplier_Discount"] = dto.T_Supplier_Discount;//供应商折扣(成本折扣)
            dr["T_Supplier"]=dto.T_Supplier;//供应商
            // Enum values are stored as their int codes, here and for the other cast fields.
            dr["T_DataType"]=(int)dto.T_DataType;//数据类型
            dr["T_DataSourcesType"] = (int)dto.T_DataSourcesType;//数据来源
            dr["T_DqShopping_GoodsId"] = dto.T_DqShopping_GoodsId;//商城物品ID
            dr["F_OrderNO"] = dto.F_OrderNO;
            dr["F_IsSecondary"] = (int)dto.F_IsSecondary;
            dr["F_Other_ID"] = dto.F_Other_ID;
            dr["F_Product_ID"] = dto.F_Product_ID;
            dr["F_Manufacturer_ID"] = dto.F_Manufacturer_ID;
            dr["F_Category_ID"] = dto.F_Category_ID;
            dr["F_Remark"] = dto.F_Remark;
            dr["F_MD5"] = dto.F_MD5;
            dr["F_Last_Modify_User_Account"] = dto.F_Last_Modify_User_Account;
            // Stored as the text from ToString() rather than as the value itself.
            dr["F_Last_Modify_Time"] = dto.F_Last_Modify_Time.ToString();
            dr["F_QuoteDiscount"] = dto.F_QuoteDiscount;
            dr["F_Type"] = dto.F_Type;//非主体描述
            // Adding places the row at the end of the row collection; its place among rows of the
            // same node comes from F_OrderID alone.
            dtBom.Rows.Add(dr);
        }
        
        /// <summary>
        /// 更新物资BOM的项目树标识
        /// </summary>
        public static void UpdateF_ProjectTree_ID2(string oldF_ProjectTree_ID, string newF_ProjectTree_ID, DataSet ds)
        {
            // Renames the tree id on all matching rows and leaves F_OrderID and F_Parent_BOM_ID
            // untouched.
            DataRow[] drs = ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + oldF_ProjectTree_ID + "'");
            for (int i = 0; i < drs.Length; i++)
            {
                drs[i]["F_ProjectTree_ID"] = newF_ProjectTree_ID;
            }
        }

        /// <summary>
        /// 提供插入多行数据的方法，为了解决批量导入时的速度问题。
        /// </summary>
        /// <param name="dtos">BomDTO数组</param>
        /// <param name="ds">项目DataSet</param>
        public static void Insert(BomDTO[] dtos, DataSet ds)
        {
            // Unlike the single-row path, no F_OrderID is shifted here, so each dto must already
            // carry its final order value.
            DataTable dtBom = ds.Tables["T_BOM"];

            for (int i = 0; i < dtos.Length; i++)
            {
                BomDTO dto = dtos[i];
                // Null entries are skipped silently, so the array may contain gaps.
                if (dto != null)
                {
                    DataRow dr = dtBom.NewRow();
                    dr["F_BOM_ID"] = dto.F_BOM_ID;
                    dr["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
                    dr["F_Parent_BOM_ID"] = dto.F_Parent_BOM_ID;
                    dr["F_OrderID"] = dto.F_OrderID;
                    dr["F_Name"] = dto.F_Name;
                    dr["F_Model"] = dto.F_Model;
                    dr["F_Unit"] = dto.F_Unit;
                    dr["F_Numbers"] = dto.F_Numbers;
                    dr["F_TotalPrice"] = dto.F_TotalPrice;
                    dr["F_Manufacturer"] = dto.F_Manufacturer;
                    dr["F_Series"] = dto.F_Series;
                    dr["F_Marked_Price"] = dto.F_Marked_Price;
                    dr["F_Discount"] = dto.F_Discount;
                    dr["F_Cost_Price"] = dto.F_Cost_Price;
                    dr["F_Quotation_Factor"] = dto.F_Quotation_Factor;
                    dr["F_Market_Price"] = dto.F_Market_Price;
                    dr["T_Supplier_Discount"] = dto.T_Supplier_Discount;//供应商折扣(成本折扣)
                    dr["T_Supplier"] = dto.T_Supplier;//供应商
                    dr["T_DataType"] = (int)dto.T_DataType;//数据类型
                    dr["T_DataSourcesType"] = (int)dto.T_DataSourcesType;//数据来源
                    dr["T_DqShopping_GoodsId"] = dto.T_DqShopping_GoodsId;//商城物品ID
                    dr["F_PriceDetail"] = dto.F_OrderNO;
                    dr["F_IsSecondary"] = (int)dto.F_IsSecondary;
                    dr["F_Other_ID"] = dto.F_Other_ID;
                    dr["F_Product_ID"] = dto.F_Product_ID;
                    dr["F_Manufacturer_ID"] = dto.F_Manufacturer_ID;
                    dr["F_Category_ID"] = dto.F_Category_ID;
                    dr["F_Remark"] = dto.F_Remark;
                    dr["F_MD5"] = dto.F_MD5;
                    dr["F_Last_Modify_User_Account"] = dto.F_Last_Modify_User_Account;
                    dr["F_Last_Modify_Time"] = dto.F_Last_Modify_Time.ToString();
                    dr["F_QuoteDiscount"] = dto.F_QuoteDiscount;
                    dtBom.Rows.Add(dr);
                }
            }
        }
    }
}
