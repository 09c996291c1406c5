/*
 * Holds one T_ProjectEx row as typed fields and derives sheet positions from its formula template.
 * The DataRow constructor reads every column it needs by name and hands the values to the field
 * constructor, which also splits F_FormulaTemplate into formulaList. ProjectColumn and ProjectRow
 * are built on first access from formulaList and formulaList2. Each scans its list for bracketed
 * tags, records where each tag appears, and is then cached. Anything that fills those lists must
 * do so before either property is first read.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelAddIn4Scm.Project
{
    public class ProjectExDTO
    {
        /// <summary>
        /// Four integer settings copied from the Int32 columns of T_ProjectEx; the default
        /// constructor leaves them at 0.
        /// </summary>
        public int F_Data_Start;
        public int F_Data_End;
        public int F_OtherFee_Start;
        public int F_OtherFee_End;

        /// <summary>
        /// Caches for the two position maps; each stays null until its property is first read.
        /// </summary>
        private ProjectColumnClass _projectColumn;
        private ProjectRowClass _projectRow;
        /// <summary>
        /// Built from formulaList on the first read and reused afterwards, so entries added to or
        /// removed from formulaList later are not reflected.
        /// </summary>
        public ProjectColumnClass ProjectColumn
        {
            get
            {
                if (_projectColumn == null)
                {
                    _projectColumn = new ProjectColumnClass(formulaList);
                }
                return _projectColumn;
            }
        }

        /// <summary>
        /// Same lazy pattern over formulaList2. The shown constructors never add to formulaList2,
        /// so it holds only what callers put in before the first read.
        /// </summary>
        public ProjectRowClass ProjectRow
        {
            get
            {
                if (_projectRow == null)
                {
                    _projectRow = new ProjectRowClass(formulaList2);
                }
                return _projectRow;
            }
        }
        

        /// <summary>
        /// String fields start as "", so an instance made by the default constructor holds no null
        /// strings. The field constructor assigns every one of them except F_Project_Remark_Cell,
        /// which stays "".
        /// </summary>
        public string F_Description = "";
        public string F_QuotationNumber = "";
        public string F_Custom_Address = "";
        public string F_Custom_ZipCode = "";
        public string F_Custom_URL = "";
        public string F_Custom_Email = "";
        public string F_Quotation_Auditor = "";
        public string F_Supervisor = "";
        public string F_Project_Type = "";
        /// <summary>
        /// The *_Cell strings are copied from T_ProjectEx as text and are not interpreted here.
        /// </summary>
        public string F_Name_Cell = "";
        public string F_QuotationTime_Cell = "";
        public string F_Custom_Name_Cell = "";
        public string F_Custom_Contact_Cell = "";
        public string F_Custom_SellArea_Cell = "";
        public string F_Custom_Fax_Cell = "";
        public string F_Factory_Name_Cell = "";
        public string F_Factory_Bidder_Cell = "";
        public string F_Factory_EnglishName_Cell = "";
        public string F_Factory_Contact_Cell = "";
        public string F_Factory_Zip_Cell = "";
        public string F_Factory_Fax_Cell = "";
        public string F_Description_Cell = "";
        public string F_QuotationNumber_Cell = "";
        public string F_Custom_Address_Cell = "";
        public string F_Custom_ZipCode_Cell = "";
        public string F_Custom_URL_Cell = "";
        public string F_Custom_Email_Cell = "";
        public string F_Quotation_Auditor_Cell = "";
        public string F_Supervisor_Cell = "";
        public string F_Project_Type_Cell = "";
        public string F_Project_Remark_Cell = "";
        public string F_FormulaTemplate = "";
        public string F_FeeType = "";
        public string F_FeeFormula = "";

        /// <summary>
        /// formulaList holds the template's segments in order, and each segment's index fixes a
        /// column number in ProjectColumnClass. formulaList2 plays the same part for row numbers in
        /// ProjectRowClass.
        /// </summary>
        public List<string> formulaList = new List<string>();
        public List<string> formulaList2 = new List<string>();
        /// <summary>
        /// Leaves both lists empty, so ProjectColumn and ProjectRow report 0 for every position
        /// unless callers fill the lists first.
        /// </summary>
        public ProjectExDTO()
        {
        }

        /// <summary>
        /// Assigns the fields in parameter order, then fills formulaList from the template.
        /// </summary>
        public ProjectExDTO(int data_Start, int data_End, int otherFee_Start, int otherFee_End, string description, string quotationNumber, string custom_Address, string custom_ZipCode, string custom_URL, string custom_Email, string quotation_Auditor, string supervisor, string project_Type, string name_Cell, string quotationTime_Cell, string custom_Name_Cell, string custom_Contact_Cell, string custom_SellArea_Cell, string custom_Fax_Cell, string factory_Name_Cell, string factory_Bidder_Cell, string factory_EnglishName_Cell, string factory_Contact_Cell, string factory_Zip_Cell, string factory_Fax_Cell, string description_Cell, string quotationNumber_Cell, string custom_Address_Cell, string custom_ZipCode_Cell, string custom_URL_Cell, string custom_Email_Cell, string quotation_Auditor_Cell, string supervisor_Cell, string project_Type_Cell, string formulaTemplate, string feeType, string feeFormula)
        {
            F_Data_Start = data_Start;
            F_Data_End = data_End;
            F_OtherFee_Start = otherFee_Start;
            F_OtherFee_End = otherFee_End;
            F_Description = description;
            F_QuotationNumber = quotationNumber;
            F_Custom_Address = custom_Address;
            F_Custom_ZipCode = custom_ZipCode;
            F_Custom_URL = custom_URL;
            F_Custom_Email = custom_Email;
            F_Quotation_Auditor = quotation_Auditor;
            F_Supervisor = supervisor;
            F_Project_Type = project_Type;
            F_Name_Cell = name_Cell;
            F_QuotationTime_Cell = quotationTime_Cell;
            F_Custom_Name_Cell = custom_Name_Cell;
            F_Custom_Contact_Cell = custom_Contact_Cell;
            F_Custom_SellArea_Cell = custom_SellArea_Cell;
            F_Custom_Fax_Cell = custom_Fax_Cell;
            F_Factory_Name_Cell = factory_Name_Cell;
            F_Factory_Bidder_Cell = factory_Bidder_Cell;
            F_Factory_EnglishName_Cell = factory_EnglishName_Cell;
            F_Factory_Contact_Cell = factory_Contact_Cell;
            F_Factory_Zip_Cell = factory_Zip_Cell;
            F_Factory_Fax_Cell = factory_Fax_Cell;
            F_Description_Cell = description_Cell;
            F_QuotationNumber_Cell = quotationNumber_Cell;
            F_Custom_Address_Cell = custom_Address_Cell;
            F_Custom_ZipCode_Cell = custom_ZipCode_Cell;
            F_Custom_URL_Cell = custom_URL_Cell;
            F_Custom_Email_Cell = custom_Email_Cell;
            F_Quotation_Auditor_Cell = quotation_Auditor_Cell;
            F_Supervisor_Cell = supervisor_Cell;
            F_Project_Type_Cell = project_Type_Cell;
            F_FormulaTemplate = formulaTemplate;
            // Guards the split: "".Split would yield one empty segment and put an entry in
            // formulaList.
            if (F_FormulaTemplate != "")
            {
                // Splits on the ≌ character and appends the parts; for example, "序号≌[类别]≌[总   价]"
                // gives three entries, with the tags at indexes 1 and 2. The list is still empty
                // here in a new instance.
                formulaList.AddRange(F_FormulaTemplate.Split('≌'));
            }
            // The fee fields are stored as given; unlike the template, they are not split or
            // parsed here.
            F_FeeType = feeType;
            F_FeeFormula = feeFormula;
        }

        /// <summary>
        /// Reads each column by name, so the row must come from a table that has all of them, such
        /// as one made by DataSetHelper's InitT_ProjectEx. A missing column throws
        /// ArgumentException. A DBNull or blank integer column prints as "" and makes int.Parse
        /// throw FormatException.
        /// </summary>
        public ProjectExDTO(DataRow dr)
            : this(int.Parse(dr["F_Data_Start"].ToString())
            , int.Parse(dr["F_Data_End"].ToString())
            , int.Parse(dr["F_OtherFee_Start"].ToString())
            , int.Parse(dr["F_OtherFee_End"].ToString())
            , dr["F_Description"].ToString()
            , dr["F_QuotationNumber"].ToString()
            , dr["F_Custom_Address"].ToString()
            , dr["F_Custom_ZipCode"].ToString()
            , dr["F_Custom_URL"].ToString()
            , dr["F_Custom_Email"].ToString()
            , dr["F_Quotation_Auditor"].ToString()
            , dr["F_Supervisor"].ToString()
            , dr["F_Project_Type"].ToString()
            , dr["F_Name_Cell"].ToString()
            , dr["F_QuotationTime_Cell"].ToString()
            , dr["F_Custom_Name_Cell"].ToString()
            , dr["F_Custom_Contact_Cell"].ToString()
            , dr["F_Custom_SellArea_Cell"].ToString()
            , dr["F_Custom_Fax_Cell"].ToString()
            , dr["F_Factory_Name_Cell"].ToString()
            , dr["F_Factory_Bidder_Cell"].ToString()
            , dr["F_Factory_EnglishName_Cell"].ToString()
            , dr["F_Factory_Contact_Cell"].ToString()
            , dr["F_Factory_Zip_Cell"].ToString()
            , dr["F_Factory_Fax_Cell"].ToString()
            , dr["F_Description_Cell"].ToString()
            , dr["F_QuotationNumber_Cell"].ToString()
            , dr["F_Custom_Address_Cell"].ToString()
            , dr["F_Custom_ZipCode_Cell"].ToString()
            , dr["F_Custom_URL_Cell"].ToString()
            , dr["F_Custom_Email_Cell"].ToString()
            , dr["F_Quotation_Auditor_Cell"].ToString()
            , dr["F_Supervisor_Cell"].ToString()
            , dr["F_Project_Type_Cell"].ToString()
            , dr["F_FormulaTemplate"].ToString()
            , dr["F_FeeType"].ToString()
            , dr["F_FeeFormula"].ToString()
          )
        {
        }

        /// <summary>
        /// Column numbers of tagged entries in formulaList; a tag that is not present leaves its
        /// field at 0.
        /// </summary>
        public class ProjectColumnClass
        {
            #region 数据列
            /// <summary>
            /// 数据-商品名称列
            /// </summary>
            public int nameColumn;
            /// <summary>
            /// 数据-总价列
            /// </summary>
            public int totalpriceColumn;
            /// <summary>
            /// 数据-成本列
            /// </summary>
            public int costpriceColumn;
            /// <summary>
            /// 数据-毛利列
            /// </summary>
            public int grossProfitColumn;

            /// <summary>
            /// 数据-毛利率列
            /// </summary>
            public int grossMarginColumn;
            #endregion

            /// <summary>
            /// Reads the list only during construction. The fields are plain public ints, so later
            /// edits to the list and to the fields are independent of each other.
            /// </summary>
            public ProjectColumnClass(List<string> formulaList)
            {
                // Each entry is tested against the tags in order, and only the first match counts
                // because the tests form an else-if chain: an entry containing both [成本] and [毛利]
                // sets only costpriceColumn. If a tag appears in several entries, the later index
                // wins.
                for (int i = 0; i < formulaList.Count; i++)
                {
                    if (formulaList[i].Contains("[类别]"))
                    {
                        // Index i becomes column i + 1, so with the constructor example
                        // "序号≌[类别]≌[总   价]", nameColumn is 2 and totalpriceColumn is 3.
                        nameColumn = i + 1;
                    }
                    else if (formulaList[i].Contains("[总   价]"))
                    {
                        // The tag must match exactly, including the three spaces inside it.
                        totalpriceColumn = i + 1;
                    }
                    else if (formulaList[i].Contains("[成本]"))
                    {
                        costpriceColumn = i + 1;
                    }
                    else if (formulaList[i].Contains("[毛利]"))
                    {
                        grossProfitColumn = i + 1;
                    }
                    else if (formulaList[i].Contains("[毛利率]"))
                    {
                        // A value of 0 means the tag was absent, since a match always gives at
                        // least 1.
                        grossMarginColumn = i + 1;
                    }
                }

            }
        }

        /// <summary>
        /// Row counterpart of ProjectColumnClass: twenty public int fields, one for each tag the
        /// constructor looks for.
        /// </summary>
        public class ProjectRowClass
        {
            #region 项目行
            /// <summary>
            /// 项目-工程名称行
            /// </summary>
            public int projectNameRow;
            /// <summary>
            /// 项目-描述行
            /// </summary>
            public int descriptionRow;
            /// <summary>
            /// 项目-报价单号行
            /// </summary>
            public int quotationNumbeRow;
            /// <summary>
            /// 项目-报价人行
            /// </summary>
            public int factoryBidderRow;
            /// <summary>
            /// 项目-报价日期行
            /// </summary>
            public int quotationTimeRow;
            /// <summary>
            /// 项目-报价审核人行
            /// </summary>
            public int quotationAuditorRow;
            /// <summary>
            /// 项目-工程负责人行
            /// </summary>
            public int supervisorRow;
            /// <summary>
            /// 项目-工程备注行
            /// </summary>
            public int remarkRow;
            /// <summary>
            /// 项目-客户名称行
            /// </summary>
            public int customNameRow;
            /// <summary>
            /// 项目-客户联系人行
            /// </summary>
            public int customContactRow;
            /// <summary>
            /// 项目-客户电话传真行
            /// </summary>
            public int customFaxRow;
            /// <summary>
            /// 项目-客户地址行
            /// </summary>
            public int customAddressRow;
            /// <summary>
            /// 项目-客户邮编行
            /// </summary>
            public int customZipCodeRow;
            /// <summary>
            /// 项目-客户网址行
            /// </summary>
            public int customURLRow;
            /// <summary>
            /// 项目-客户email行
            /// </summary>
            public int customEmailRow;
            /// <summary>
            /// 项目-成套厂家名称行
            /// </summary>
            public int factoryNameRow;
            /// <summary>
            /// 项目-成套厂家英文名称行
            /// </summary>
            public int factoryEnglishNameRow;
            /// <summary>
            /// 项目-成套厂家联系人行
            /// </summary>
            public int factoryContactRow;
            /// <summary>
            /// 项目-成套厂家联系电话行
            /// </summary>
            public int factoryFaxRow;
            /// <summary>
            /// 项目-销售地区
            /// </summary>
            public int customSellAreaRow;
            #endregion

            /// <summary>
            /// Row numbers of tagged entries in formulaList2; a tag that is not present leaves its
            /// field at 0.
            /// </summary>
            public ProjectRowClass(List<string> formulaList2)
            {
                // Same first-match, last-wins scan as ProjectColumnClass, but with an offset of 4
                // instead of 1.
                for (int i = 0; i < formulaList2.Count; i++)
                {
                    if (formulaList2[i].Contains("[工程名称]"))
                    {
                        // Index i maps to row i + 4: the first entry gives row 4 and the third
                        // gives row 6.
                        projectNameRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[描述]"))
                    {
                        descriptionRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[报价单号]"))
                    {
                        quotationNumbeRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[报价人]"))
                    {
                        factoryBidderRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[报价日期]"))
                    {
                        quotationTimeRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[报价审核人]"))
                    {
                        quotationAuditorRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[工程负责人]"))
                    {
                        supervisorRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[工程备注]"))
                    {
                        remarkRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户名称]"))
                    {
                        customNameRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户联系人]"))
                    {
                        customContactRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户电话传真]"))
                    {
                        customFaxRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户地址]"))
                    {
                        customAddressRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户邮编]"))
                    {
                        customZipCodeRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户网址]"))
                    {
                        customURLRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[客户email]"))
                    {
                        // Contains is case-sensitive, so an entry holding [客户Email] sets nothing.
                        customEmailRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[成套厂家名称]"))
                    {
                        factoryNameRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[成套厂家英文名称]"))
                    {
                        factoryEnglishNameRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[成套厂家联系人]"))
                    {
                        factoryContactRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[成套厂家联系电话]"))
                    {
                        factoryFaxRow = i + 4;
                    }
                    else if (formulaList2[i].Contains("[销售地区]"))
                    {
                        // A field left at 0 means its tag was absent, since every real match gives
                        // at least 4.
                        customSellAreaRow = i + 4;
                    }
                }
            }
        }
    }
}
