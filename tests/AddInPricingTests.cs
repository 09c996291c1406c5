using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Tests
{
    public class AddInPricingTests
    {
        /// <summary>
        /// Formula-method pricing (the formula table applied to a cabinet): the reserve rows are
        /// rebuilt from the table, the subtotal placeholder becomes the sum of the cabinet's part
        /// totals, and an amount typed on a reserve row of the same item outlives the rebuild.
        /// </summary>
        [Fact]
        public void FormulaTableSumsThePartsAndKeepsTypedAmounts()
        {
            Application app = new ApplicationClass();
            ExcelDnaUtil.Application = app;
            Workbook workbook = app.Workbooks.Add();
            Worksheet sheet = (Worksheet)workbook.Worksheets[1];
            sheet.Name = "Sheet1";
            // Cabinet C1: table rows 1-10, data block rows 2-6 (parts on rows 3-5), reserve rows 7-10.
            workbook.Names.Add(CommonClass.GetRangeName("C1", CommonClass.RangeNameType.cabinetTable), "=Sheet1!$A$1:$Q$10");
            workbook.Names.Add(CommonClass.GetRangeName("C1", CommonClass.RangeNameType.cabinetData), "=Sheet1!$A$2:$Q$6");
            workbook.Names.Add(CommonClass.GetRangeName("C1", CommonClass.RangeNameType.cabinetReserve), "=Sheet1!$A$7:$Q$10");
            sheet.Range[sheet.Cells[3, 2], sheet.Cells[4, 8]].Formula = new object[,]
            {
                { "断路器", "NM1-63", "", "个", 2, 100, "=F3*G3" },
                { "接触器", "CJX2", "", "个", 3, 50, "=F4*G4" },
            };
            sheet.Cells[7, 2].Value2 = "小计";
            sheet.Cells[8, 2].Value2 = "运费";
            sheet.Cells[8, 8].Value2 = 300;
            sheet.Cells[9, 2].Value2 = "柜体";
            sheet.Cells[10, 2].Value2 = "合计";
            Cabinet cabinet = new Cabinet(new Folder(sheet, "F1", null), "C1");

            object[,] table = new object[4, 17];
            table[0, 1] = "小计";
            table[0, 7] = "[总价小计]";
            table[1, 1] = "运费";
            table[2, 1] = "柜体";
            table[3, 1] = "合计";
            UpdateFormulaTable.Update(table, sheet, 1, cabinet, true);

            Assert.Equal("=SUM(H2:INDEX(H:H,ROW()-1))", (string)sheet.Cells[7, 8].Formula);
            Assert.Equal(350.0, (double)sheet.Cells[7, 8].Value2);
            Assert.Equal("运费", (string)sheet.Cells[8, 2].Value2);
            Assert.Equal(300.0, (double)sheet.Cells[8, 8].Value2);
        }
    }
}
