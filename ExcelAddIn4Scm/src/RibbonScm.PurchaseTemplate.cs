using System.Reflection;
using Microsoft.Office.Interop.Excel;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// 采购模板: a new workbook whose first sheet has the purchase list layout frmPurchasePlan
        /// fills (title, header on row 3, one component a row from row 4 in columns B to H); the
        /// caller copies that sheet and closes the workbook with CloseTemplate.
        /// </summary>
        public Workbook OpenPurchaseTemplate()
        {
            Workbook currentWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Workbook template = Globals.ThisAddIn.Application.Workbooks.Add(Missing.Value);
            Worksheet sheet = (Worksheet)template.Worksheets[1];
            sheet.Cells[1, 2].Value = "采购清单";
            string[] headers = { "名称", "型号", "单位", "数量", "单价", "金额", "厂家" };
            for (int i = 0; i < headers.Length; i++)
            {
                sheet.Cells[3, i + 2].Value = headers[i];
            }
            currentWorkbook.Activate();
            return template;
        }
    }
}
