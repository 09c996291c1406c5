/*
 * Runs the ribbon's copy-cabinet command. It checks that a workbook is open and, for ribbon
 * clicks, that the selection qualifies. It then clears the sheet's autofilter, clears the cut
 * flag, stores the rows to copy in CopiedCabinets, marks them with SetAreasCppied, and refreshes
 * the button states.
 */
using System;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using System.Windows.Forms;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Utils;
using log4net;
namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void buttonCopyCabinet_Click(IRibbonControl ribbonControl)
        {
           
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            // A null ribbonControl skips this selection check, so calls made from code go straight
            // to copying.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledCabinet(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonCopyCabinet"))
            {
                MyMessageBox.MessageBoxShowWarning("请先选择一个或多个箱柜！");
                return;
            }
           
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                
                IsCut = false;
                    Excel.Worksheet worksheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    if (worksheet.AutoFilterMode == true)
                    {
                        // This removes filtering from the whole worksheet, not just the selected
                        // rows.
                        worksheet.AutoFilterMode = false;
                    }

                if (SCMData.GetSCMDATA() != null)
                {
                    int rowindex = this.GetActiveCabinetRow();
                    // If the active cell is on the row GetActiveCabinetRow returns, every area of
                    // the selection is copied; otherwise only that single cabinet row is.
                    if (rowindex == Globals.ThisAddIn.Application.ActiveCell.Row)
                    {
                        this.CopiedCabinets = ((Excel.Range)Globals.ThisAddIn.Application.Selection).Areas;
                        this.SetAreasCppied(((Excel.Range)Globals.ThisAddIn.Application.Selection).Areas);
                    }
                    else
                    {
                        this.CopiedCabinets = ((Excel.Range)worksheet.Rows[rowindex, Type.Missing]).Areas;
                        this.SetAreasCppied(((Excel.Range)worksheet.Rows[rowindex, Type.Missing]).Areas);
                    }
                    // Button states are recomputed only after the copied areas have been recorded.
                    this._buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Excel.Range)Globals.ThisAddIn.Application.Selection);
                }
            }
        }
    }
}
