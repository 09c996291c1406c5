/*
 * Rewrites text inside the formulas of an Excel range, and adds a short AddCabinet overload that
 * forwards to the full one with no extra worksheet, range or Cabinet.
 */
using System;
using System.Web;
using System.Runtime.Remoting;
using ExcelAddIn4Scm;
using log4net;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using System.Windows.Forms;
using Aga.Controls.Tree;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Newtonsoft.Json;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {


        /// <summary>
        /// 根据给出的查找关键字和要替换的关键字，替换Excel sheet页中所有符合该关键字的单元格的字符串
        /// </summary>
        /// <param name="key">查找关键字</param>
        /// <param name="value">要替换的关键字</param>
        public static void ReplaceTemplateFileNameFromFormula(Microsoft.Office.Interop.Excel.Range range, string key, string value)
        {
            // Searches cell formulas rather than shown values and matches the key anywhere inside
            // a cell, so the key "abc" finds a formula containing "xabcx".
            Microsoft.Office.Interop.Excel.Range cell = range.Find(key, System.Type.Missing,
                   Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlPart,
                  Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows,
                   Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, System.Reflection.Missing.Value
                  , System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            if (cell != null)
            {
                // Runs only after Find reports a match, and replaces across the whole range, not
                // just the found cell; the LookAt argument is left missing, so Excel uses its
                // saved setting, which the Find above just set to xlPart.
                range.Replace(key, value, System.Type.Missing, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows,
                    System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }

        }

        public void AddCabinet(ProjectTreeDTO cabinetDTO, Excel.Worksheet sheet, Excel.Workbook template, string F_FeeType, string F_FeeFormula, bool includeBom)
        {
            // Passes false for both extra flags and null for the extra worksheet, range and
            // Cabinet.
            AddCabinet(cabinetDTO, sheet, template, F_FeeType, F_FeeFormula, includeBom, false, (Excel.Worksheet)null, (Excel.Range)null, (Cabinet)null, false);
        }
    }
}
