/*
 * Turns a worksheet column number into its A1-style column letters by reading the address of that
 * column's row-1 cell.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using MyXl = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp;

namespace ExcelAddIn4Scm.Common
{
    public partial class Repair : IDisposable
    {
        private string GetColumnName(Worksheet sheet, int column)
        {
            string adress = "";
            string oa = ((Range)sheet.Cells[1, column]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
            // With the dollar signs removed, column 28 gives "AB1".
            oa = oa.Replace("$", "");
            for (int i = 0; i < oa.Length; i++)
            {
                // The first digit starts the row number, so only the letters before it are kept,
                // giving "AB" in that example.
                if (char.IsNumber(oa[i]))
                {
                    break;
                }
                else
                {
                    adress += oa[i];
                }
            }
            return adress;
        }
    }
}
