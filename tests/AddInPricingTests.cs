using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using AdjustPriceControl;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Interop.Excel;
using ScmClient.Components.ProductSelect;
using Velnera.Common.DTO;
using Xunit;

namespace Tests
{
    /// <summary>Pricing rules of the add-in on the Excel stand-in.</summary>
    [Collection("AddIn")]
    public class AddInPricingTests
    {
        private static Application excel;

        public AddInPricingTests(AddIn addIn)
        {
            excel = addIn.Host.Application;
        }

        /// <summary>
        /// A project workbook with folder sheet "分类1" holding one cabinet: table rows 11-19, part rows
        /// 13-15 (two parts: 2 × 100 and 3 × 50), reserve rows 16-19 (小计, 运费 with 300 typed, 柜体, 合计).
        /// </summary>
        private static Cabinet Project()
        {
            string projectId = Guid.NewGuid().ToString(), folderId = Guid.NewGuid().ToString(), cabinetId = Guid.NewGuid().ToString();
            Workbook workbook = excel.Workbooks.Add();
            Worksheet projectSheet = (Worksheet)workbook.Worksheets[1];
            Worksheet sheet = (Worksheet)workbook.Worksheets.Add(After: projectSheet);
            sheet.Name = "分类1";
            DataSet project = new DataSet();
            project.Tables.Add("T_ProjectInfo").Columns.AddRange(new[] { new DataColumn("F_Project_ID"), new DataColumn("F_Name"), new DataColumn("F_QuotationTime", typeof(DateTime)) });
            project.Tables["T_ProjectInfo"].Rows.Add(projectId, "配电工程", new DateTime(2024, 3, 5));
            // T_ProjectEx in the add-in's column order, a fee rate of 0.1 for every row.
            DataTable ex = project.Tables.Add("T_ProjectEx");
            foreach (string column in ("F_Description F_QuotationNumber F_Custom_Address F_Custom_ZipCode F_Custom_URL F_Custom_Email F_Quotation_Auditor "
                + "F_Supervisor F_Project_Type F_Name_Cell F_QuotationTime_Cell F_Custom_Name_Cell F_Custom_Contact_Cell F_Custom_SellArea_Cell "
                + "F_Custom_Fax_Cell F_Factory_Name_Cell F_Factory_Bidder_Cell F_Factory_EnglishName_Cell F_Factory_Contact_Cell F_Factory_Zip_Cell "
                + "F_Factory_Fax_Cell F_Description_Cell F_QuotationNumber_Cell F_Custom_Address_Cell F_Custom_ZipCode_Cell F_Custom_URL_Cell "
                + "F_Custom_Email_Cell F_Quotation_Auditor_Cell F_Supervisor_Cell F_Project_Type_Cell F_FeeType F_FeeFormula").Split(' '))
            {
                ex.Columns.Add(column).DefaultValue = "";
            }
            DataRow exRow = ex.NewRow();
            exRow["F_FeeType"] = XmlHelper.XmlSerialize(new FeeTypeRoot { FeeType = new FeeType { SuitFeeType = "1", FeeValue = "0.1" } }, Encoding.UTF8);
            exRow["F_FeeFormula"] = XmlHelper.XmlSerialize(new FeeSectionList(), Encoding.UTF8);
            ex.Rows.Add(exRow);
            project.Tables.Add("T_SysSet").Columns.AddRange(new[] { new DataColumn("F_Keyword"), new DataColumn("F_Value") });
            project.Tables["T_SysSet"].Rows.Add("F_Version", "1.6.1");
            projectSheet.CustomProperties.Add("SCMPROJECTID", projectId);
            projectSheet.CustomProperties.Add("SCMDATA", project.GetXml());
            sheet.CustomProperties.Add("SCMID", folderId);
            CommonClass.NameProject(projectSheet, 20, 49, 54);
            Folder folder = CommonClass.NameFolder(sheet, folderId, null, 1, 10, 3, 6, 8);
            Cabinet cabinet = CommonClass.NameCabinet(folder, cabinetId, 11, 19, 13, 15, 19);
            sheet.Range[sheet.Cells[13, 2], sheet.Cells[14, 8]].Formula = new object[,]
            {
                { "断路器", "NM1-63", "", "个", 2, 100, "=F13*G13" },
                { "接触器", "CJX2", "", "个", 3, 50, "=F14*G14" },
            };
            sheet.Range[sheet.Cells[16, 2], sheet.Cells[19, 2]].Value2 = new object[,] { { "小计" }, { "运费" }, { "柜体" }, { "合计" } };
            sheet.Cells[17, 8].Value2 = 300;
            return cabinet;
        }

        /// <summary>
        /// Formula-method pricing (the formula table applied to a cabinet): the reserve rows are
        /// rebuilt from the table, the subtotal placeholder becomes the sum of the cabinet's part
        /// totals, and an amount typed on a reserve row of the same item outlives the rebuild.
        /// </summary>
        [Fact]
        public void FormulaTableSumsThePartsAndKeepsTypedAmounts()
        {
            Cabinet cabinet = Project();
            Worksheet sheet = cabinet.folder._worksheet;

            object[,] table = new object[4, 17];
            table[0, 1] = "小计";
            table[0, 7] = "[总价小计]";
            table[1, 1] = "运费";
            table[2, 1] = "柜体";
            table[3, 1] = "合计";
            UpdateFormulaTable.Update(table, sheet, 1, cabinet, true);

            Assert.Equal("=SUM(H12:INDEX(H:H,ROW()-1))", (string)sheet.Cells[16, 8].Formula);
            Assert.Equal(350.0, (double)sheet.Cells[16, 8].Value2);
            Assert.Equal("运费", (string)sheet.Cells[17, 2].Value2);
            Assert.Equal(300.0, (double)sheet.Cells[17, 8].Value2);
        }

        /// <summary>
        /// A part picked in the product pane with an accessory (list 100 at discount 0.8, accessory 20
        /// at 0.9, two of them) goes in above the selected part as "model+accessory" at list price 120
        /// with the discount formula (100*1*0.8+20*1*0.9)/120, so a unit price of 98.
        /// </summary>
        [Fact]
        public void PickedPartWithAccessoryIsPricedByItsDiscountFormula()
        {
            Cabinet cabinet = Project();
            Worksheet sheet = cabinet.folder._worksheet;
            sheet.Activate();
            sheet.Cells[13, 2].Select();
            T_Product product = new T_Product { F_Name = "断路器", F_Model = "NM1-63C", F_Unit = "个", F_Price = 100, F_Product_ID = "", F_OrderNO = "", F_Manufacturer_ID = "", F_Category_ID = "" };
            T_Class productClass = new T_Class { F_Name = "", _manufacturerName = "正泰" };
            Dictionary<string, T_ProductAppendix> appendices = new Dictionary<string, T_ProductAppendix> { { "1", new T_ProductAppendix { F_Model = "辅助触头", F_Price = 20 } } };

            RibbonScm.mInstance._toggleDq123ProductControl.AddOrReplaceDq123ProductToExcel2(sheet, (Range)sheet.Cells[13, 2], product, productClass, appendices, "",
                0.8, 0.9, 1, 2, "", DataType.PumpType, DataSourcesType.Purchase, "", RibbonScm.AddType.Add, "", ((Range)sheet.Cells[13, 2]).Areas);

            Assert.Equal("NM1-63C+辅助触头", (string)sheet.Cells[13, CabinetColumn.modelColumn].Value2);
            Assert.Equal(2.0, (double)sheet.Cells[13, CabinetColumn.numbersColumn].Value2);
            Assert.Equal(120.0, (double)sheet.Cells[13, CabinetColumn.marked_PriceColumn].Value2);
            Assert.Equal("=(100*1*0.8+20*1*0.9)/120", (string)sheet.Cells[13, CabinetColumn.discountColumn].Formula);
            Assert.Equal(98.0, Math.Round((double)sheet.Cells[13, CabinetColumn.market_PriceColumn].Value2, 6));
            Assert.Equal("NM1-63", (string)sheet.Cells[14, CabinetColumn.modelColumn].Value2);
        }
    }
}
