/*
 * Turns a selection into pairs of a worksheet and the selected row that names it. Each selected
 * row holds a sheet name in its second column. That name is matched against worksheets with a
 * non-empty SCM ID from CommonClass.GetSCMID, and the row is stored under that ID. A second pass
 * over the workbook then emits one pair per matched sheet, in worksheet order instead of selection
 * order.
 */
using ExcelAddIn4Scm.Common;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace ExcelAddIn4Scm.Components
{
    public class CopyFolderClass
    {
        /// <summary>
        /// The matched worksheet; range holds the entire row of the selection that named it.
        /// </summary>
        public Worksheet sheet;
        public Microsoft.Office.Interop.Excel.Range range;
        public static List<CopyFolderClass> GetSelectPairList(Workbook workbook, object target)
        {
            List<CopyFolderClass> data = new List<CopyFolderClass>();
            Dictionary<string, Microsoft.Office.Interop.Excel.Range> keys = new Dictionary<string, Microsoft.Office.Interop.Excel.Range>();
            List<Microsoft.Office.Interop.Excel.Range> selectEntireRow = new List<Microsoft.Office.Interop.Excel.Range>();

            // A multi-area selection arrives as Areas and a single block as a Range; any other
            // target type leaves the row list, and so the result, empty.
            if (target is Areas)
            {
                foreach (Microsoft.Office.Interop.Excel.Range rg in (Areas)target)
                {
                    foreach (Microsoft.Office.Interop.Excel.Range row in rg.Rows)
                    {
                        selectEntireRow.Add(row);
                    }
                }
            }
            else if (target is Microsoft.Office.Interop.Excel.Range)
            {
                foreach (Microsoft.Office.Interop.Excel.Range row in (target as Microsoft.Office.Interop.Excel.Range).Rows)
                {
                    selectEntireRow.Add(row);
                }
            }

            foreach (var rg in selectEntireRow)
            {
                // Cells[1, 2] of the entire row is column B. Rows whose column B is empty are
                // skipped, and the name must equal the sheet name exactly, including case.
                var sheetname = rg.EntireRow.Cells[1, 2].Value2;
                if (sheetname != null)
                {
                    foreach (Worksheet sheet in workbook.Worksheets)
                    {
                        string sheetId = Common.CommonClass.GetSCMID(sheet);
                        if (!string.IsNullOrEmpty(sheetId))
                        {
                            if (sheet.Name == sheetname.ToString())
                            {
                                // If two selected rows name the same sheet, the later row
                                // is kept.
                                keys[sheetId] = rg.EntireRow;
                                break;
                            }
                        }
                    }
                }
            }

            // This pass sets the output order, one entry per worksheet that had a matching row.
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                string sheetId = CommonClass.GetSCMID(sheet);
                if (!string.IsNullOrEmpty(sheetId))
                {
                    if (keys.ContainsKey(sheetId))
                    {
                        CopyFolderClass temp = new CopyFolderClass();
                        temp.range = keys[sheetId];
                        temp.sheet = sheet;
                        data.Add(temp);
                    }
                }
            }


            return data;
        }
    }
}
