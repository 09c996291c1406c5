/*
 * Handles the ribbon's cut-cabinet button: once a workbook is open and, for ribbon clicks, the
 * selection holds cabinets, it switches off AutoFilter, sets IsCut, stores the ranges to cut in
 * CopiedCabinets, marks them through SetAreasCppied and refreshes the button states.
 */
using System;
using System.Windows.Forms;

using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using Velnera.Utils;
using Velnera;
using ExcelDna.Integration.CustomUI;
using Excel = Microsoft.Office.Interop.Excel;
using System.Media;
using ExcelAddIn4Scm;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region -    Button   -
        public void buttonCutCabinet_Click(IRibbonControl ribbonControl)
        {
            
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            // A null ribbonControl skips the cabinet-selection check, so a direct call can reach
            // the cut without one.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledCabinet(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonCutCabinet"))
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请先选择一个或多个箱柜！");
                return;
            }
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                IsCut = true;
                Excel.Worksheet activeSheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                if (activeSheet.AutoFilterMode)
                {
                    activeSheet.AutoFilterMode = false;
                }

                // IsCut is already true here even when GetSCMDATA returns null and nothing is
                // stored.
                if (ExcelAddIn4Scm.Project.SCMData.GetSCMDATA() != null)
                {
                   int row = GetActiveCabinetRow();
                   // A matching row keeps every area of the selection; otherwise only that one
                   // sheet row is taken, e.g. active cell on row 12 with cabinet row 10 stores row
                   // 10.
                   if (row == Globals.ThisAddIn.Application.ActiveCell.Row )
                   {
                       CopiedCabinets = ((Excel.Range)Globals.ThisAddIn.Application.Selection).Areas;
                       SetAreasCppied(((Excel.Range)Globals.ThisAddIn.Application.Selection).Areas);
                   }
                   else
                   {
                       CopiedCabinets = ((Excel.Range)activeSheet.Rows[row]).Areas;
                       SetAreasCppied(((Excel.Range)activeSheet.Rows[row]).Areas);
                   }

                   
                    // Button states are recomputed after the cut range is stored.
                    _buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Excel.Range)Globals.ThisAddIn.Application.Selection);
                }

            }

        }
        #endregion
    }
}
