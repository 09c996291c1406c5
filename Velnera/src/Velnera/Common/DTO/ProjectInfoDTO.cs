/*
 * Holds one quotation project's header (customer and factory contacts, quotation date, total
 * price, counts and ERP-only fields) plus a list of project tree nodes. IntDataTableColumns sets
 * up a DataTable schema for projects, and the DataRow constructor reads a row back by converting
 * each column and passing the results through the full constructor. The two do not share one
 * column set: the row reader needs columns such as F_Factory_Name, F_Winner_ProjectID and F_GSDM
 * that IntDataTableColumns never adds, and the schema holds columns such as F_Tenant_ID and
 * F_Supervisor that no field receives.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Management;
using System.Windows.Forms;
using Velnera.Utils;
using System.Data;

namespace Velnera.Common.DTO
{
    public class ProjectInfoDTO
    {
        /// <summary>
        /// Adds the project columns to a table. DataColumnCollection.Add throws
        /// DuplicateNameException when a name already exists, so call this once per fresh table.
        /// Every column is text except F_QuotationTime (DateTime) and F_Submit_From (Int32), so
        /// prices and flags are kept as strings here.
        /// </summary>
        public static void IntDataTableColumns(DataTable dtProject)
        {
            // The row reader turns F_Project_ID back into a Guid, so whatever fills this column
            // must be valid Guid text.
            dtProject.Columns.Add("F_Project_ID", typeof(String));        
            dtProject.Columns.Add("F_Tenant_ID", typeof(String));
            dtProject.Columns.Add("F_Submit", typeof(String)); 
            dtProject.Columns.Add("F_Name", typeof(String));
            dtProject.Columns.Add("F_Description", typeof(String));
            dtProject.Columns.Add("F_Homepage", typeof(String));
            dtProject.Columns.Add("F_Is_Public", typeof(String));
            dtProject.Columns.Add("F_Identifier", typeof(String));
            dtProject.Columns.Add("F_Status", typeof(String));
            dtProject.Columns.Add("F_Create_User_Account", typeof(String));
            dtProject.Columns.Add("F_Create_Time", typeof(String));
            dtProject.Columns.Add("F_Last_Modify_User_Account", typeof(String));
            dtProject.Columns.Add("F_Last_Modify_Time", typeof(String));
            dtProject.Columns.Add("F_Priority", typeof(String));
            //报价单号
            dtProject.Columns.Add("F_QuotationNumber", typeof(String));
            //报价日期
            dtProject.Columns.Add("F_QuotationTime", typeof(DateTime));
            //客户名称
            dtProject.Columns.Add("F_Custom_Name", typeof(String));

            dtProject.Columns.Add("F_Custom_Contact", typeof(String));
            dtProject.Columns.Add("F_Custom_SellArea", typeof(String));
            dtProject.Columns.Add("F_Custom_Fax", typeof(String));
            // 厂商投标人
            dtProject.Columns.Add("F_Factory_Bidder", typeof(String));

            // 报价审核人员
            dtProject.Columns.Add("F_Quotation_Auditor", typeof(String));

            dtProject.Columns.Add("F_Factory_Contact", typeof(String));
            dtProject.Columns.Add("F_Factory_Fax", typeof(String));
            dtProject.Columns.Add("F_Factory_Tel", typeof(String));
          
            dtProject.Columns.Add("F_Submit_From", typeof(Int32)); 
            dtProject.Columns.Add("F_Custom_Address", typeof(String));
            dtProject.Columns.Add("F_Custom_ZipCode", typeof(String));
            dtProject.Columns.Add("F_Custom_URL", typeof(String));
            dtProject.Columns.Add("F_Custom_Email", typeof(String));
            dtProject.Columns.Add("F_Project_Type", typeof(String));
            dtProject.Columns.Add("F_Other_XML", typeof(String));
            //总价
            dtProject.Columns.Add("F_Price", typeof(String));
            //总价2
            dtProject.Columns.Add("F_Price2", typeof(String));
            //督导人
            dtProject.Columns.Add("F_Supervisor", typeof(String));

                                            

        }
        #region 属性

        /// <summary>
        /// 方案ID
        /// </summary>
        public string F_Project_ID = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string F_Name = "";
        /// <summary> 
        /// 报价日期
        /// </summary>
        public DateTime F_QuotationTime = DateTime.Now;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string F_Custom_Name = "";        
        /// <summary>
        /// 联系人
        /// </summary>
        public string F_Custom_Contact = "";
        /// <summary>
        /// 办事处/市
        /// </summary>
        public string F_Custom_SellArea = "";
        /// <summary>
        /// 手机/传真
        /// </summary>
        public string F_Custom_Fax = "";

        /// <summary>
        /// 厂商名称
        /// </summary>
        public string F_Factory_Name = "";        
        /// <summary>
        /// 经办人
        /// </summary>
        public string F_Factory_Bidder = "";
        /// <summary>
        /// 英文名称
        /// </summary>
        public string F_Factory_EnglishName = "";
        /// <summary>
        /// 联系人
        /// </summary>
        public string F_Factory_Contact = "";
        /// <summary>
        /// 邮编/传真
        /// </summary>
        public string F_Factory_Zip = "";
        /// <summary>
        /// 手机/传真
        /// </summary>
        public string F_Factory_Fax = "";

        /// <summary>
        /// 总价
        /// </summary>
        public double F_Price = 0.0;
        /// <summary>
        /// 中标方案ID
        /// </summary>
        public int F_Winner_ProjectID = 0;

        /// <summary>
        /// 仅ERP使用的字段,记录制作者
        /// </summary>
        public string F_Erp_Username = "";

        /// <summary>
        /// 仅ERP使用的字段
        /// </summary>
        public string F_GSDM = "";

        /// <summary>
        /// 仅ERP使用的字段
        /// </summary>
        public string F_DJH = "";

        /// <summary>
        /// 方案来源
        /// </summary>
        public int F_From = 0;

        /// <summary>
        /// 项目描述
        /// </summary>
        public string F_Project_Remark = "";

        /// <summary>
        /// 抽屉件数
        /// </summary>
        public int F_DrawerCount = 0;

        /// <summary>
        /// 产品件数
        /// </summary>
        public int F_ProductCount = 0;
        /// <summary>
        /// A second product count with no doc comment; it is filled only from the optional
        /// F_ProductCount2 column and stays 0 when that column is absent or empty.
        /// </summary>
        public int F_ProductCount2 = 0;
        /// <summary>
        /// 文件名称
        /// </summary>
        public string F_FileName = "";

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath = "";

        /// <summary>
        /// 方案树节点
        /// </summary>
        public List<ProjectTreeDTO> ProjectTreeDTOList = new List<ProjectTreeDTO>();

        /// <summary>
        /// Leaves every field at its declared default: empty strings, zero numbers, F_QuotationTime
        /// at the moment of construction and an empty ProjectTreeDTOList.
        /// </summary>
        public ProjectInfoDTO()
        {
        }

        /// <summary>
        /// Copies each argument into its field without checks, so a null string argument stays
        /// null. The Guid is stored as its standard hyphenated text. FilePath and
        /// ProjectTreeDTOList are not parameters and keep their defaults. The last four parameters
        /// (drawer count, product count, file name, second product count) are positional, so
        /// callers must keep that order.
        /// </summary>
        public ProjectInfoDTO(Guid project_ID, string name, DateTime quotationTime, string custom_Name, string custom_Contact, string custom_SellArea, string custom_Fax,
            string factory_Name, string factory_Bidder, string factory_EnglishName, string factory_Contact, string factory_Zip, string factory_Fax, double price,
            int winner_ProjectID, string erp_Username, string GSDM, string DJH, int from, string project_Remark,int drawerCount,int productCount,string fileName,int productCount2)
        {
            this.F_Project_ID = project_ID.ToString();
            this.F_Name = name;
            this.F_QuotationTime = quotationTime;
            this.F_Custom_Name = custom_Name;
            this.F_Custom_Contact = custom_Contact;
            this.F_Custom_SellArea = custom_SellArea;
            this.F_Custom_Fax = custom_Fax;
            this.F_Factory_Name = factory_Name;
            this.F_Factory_Bidder = factory_Bidder;
            this.F_Factory_EnglishName = factory_EnglishName;
            this.F_Factory_Contact = factory_Contact;
            this.F_Factory_Zip = factory_Zip;
            this.F_Factory_Fax = factory_Fax;
            // F_Price is a double here although the table schema stores F_Price as text; the row
            // reader parses it, so a row value of "12.5" becomes 12.5 and an empty one 0.0.
            this.F_Price = price;
            this.F_Winner_ProjectID = winner_ProjectID;
            this.F_Erp_Username = erp_Username;
            this.F_GSDM = GSDM;
            this.F_DJH = DJH;
            this.F_From = from;
            this.F_Project_Remark = project_Remark;

            // The row reader checks these four columns with Columns.Contains, so rows from tables
            // without them still load, giving 0 or an empty file name. Because || binds tighter
            // than ?:, a missing column short-circuits before the indexer is touched; for example,
            // a table with no F_DrawerCount column yields 0 instead of an ArgumentException.
            this.F_DrawerCount = drawerCount;
            this.F_ProductCount = productCount;
     
            this.F_FileName = fileName;
            this.F_ProductCount2 = productCount2;
        }

        /// <summary>
        /// F_Project_ID must hold Guid text, or the Guid constructor throws FormatException.
        /// F_QuotationTime must hold a DateTime, because a DBNull fails the cast. Rebuilding the
        /// date from its Ticks keeps the value but leaves DateTimeKind as Unspecified. Numeric
        /// columns whose text is empty, which is what DBNull.ToString gives, become 0. Any other
        /// text goes through int.Parse or double.Parse under the current culture and throws if it
        /// is not a number.
        /// </summary>
        public ProjectInfoDTO(DataRow dr):this(new Guid(dr["F_Project_ID"].ToString()), 
            dr["F_Name"].ToString(), new DateTime(((DateTime)dr["F_QuotationTime"]).Ticks),
            dr["F_Custom_Name"].ToString(), dr["F_Custom_Contact"].ToString(),dr["F_Custom_SellArea"].ToString(),
            dr["F_Custom_Fax"].ToString(),dr["F_Factory_Name"].ToString(),dr["F_Factory_Bidder"].ToString(),
            dr["F_Factory_EnglishName"].ToString(),dr["F_Factory_Contact"].ToString(),dr["F_Factory_Zip"].ToString(),
            dr["F_Factory_Fax"].ToString(), dr["F_Price"].ToString()==""?0.0:double.Parse(dr["F_Price"].ToString()),
            dr["F_Winner_ProjectID"].ToString()==""?0:int.Parse(dr["F_Winner_ProjectID"].ToString()),
            dr["F_Erp_Username"].ToString(),dr["F_GSDM"].ToString(),dr["F_DJH"].ToString(),
            dr["F_From"].ToString()==""?0:int.Parse(dr["F_From"].ToString()),dr["F_Project_Remark"].ToString(),
            !dr.Table.Columns.Contains("F_DrawerCount") || dr["F_DrawerCount"].ToString() == "" ? 0 : int.Parse(dr["F_DrawerCount"].ToString()),
            !dr.Table.Columns.Contains("F_ProductCount") || dr["F_ProductCount"].ToString() == "" ? 0 : int.Parse(dr["F_ProductCount"].ToString()),
            !dr.Table.Columns.Contains("F_FileName") ? "" : dr["F_FileName"].ToString(),
            !dr.Table.Columns.Contains("F_ProductCount2") || dr["F_ProductCount2"].ToString() == "" ? 0 : int.Parse(dr["F_ProductCount2"].ToString()))
        {
        }

        #endregion
    }
}
