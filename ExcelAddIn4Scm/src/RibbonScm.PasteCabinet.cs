/*
 * Pastes cabinets that were earlier copied or cut from a worksheet into the active sheet, starting
 * at the active cabinet row. Each copied row is turned back into a cabinet record from its source
 * folder's data range and handed to frm_AddCabinet, one target row at a time. For a cut, the
 * source rows are then removed from the bottom up and the source sheet's cabinet hyperlinks are
 * rebuilt. The shared flags PasteCabinetOpration, IsUpdataBackground and isPasteBOM are raised for
 * the whole paste; the finally block lowers the last two and isPasteBOM.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Transactions;
using System.Windows.Forms;
using Aga.Controls.Tree;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using log4net;
using Velnera.Common.DTO;
using Velnera.Utils;
using System.Windows.Documents;
using NetServ.Net.Json;
using Utils;
using System.Linq.Expressions;
using FarPoint.Win.Spread;
using System.Management;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Components;
using System.Web;


namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        public void buttonPasteCabinet_Click(IRibbonControl ribbonControl)
        {
            // The enabled-state check only runs for a real ribbon click; a call with a null
            // control skips it and goes straight to the paste.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledCabinet(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonPasteCabinet"))
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请先复制或剪切箱柜！");
                return;
            }
            // Lets pending Windows messages run before the long paste starts.
            System.Windows.Forms.Application.DoEvents();
            if (Globals.ThisAddIn.Application.Selection != null && CopiedCabinets != null && CopiedCabinets.Count > 0)
            {
                int pasteRow = ((Microsoft.Office.Interop.Excel.Range)Globals.ThisAddIn.Application.Selection).Row;
                // The first copied area decides the source sheet and workbook for the whole paste.
                Worksheet pasteSht = (Worksheet)CopiedCabinets[1].Parent; //复制的sheet
                Workbook pasteWbk = pasteSht.Parent; //复制的workbook
                DataSet ds = ExcelAddIn4Scm.Common.CommonClass.GetSCMDATA2();
                if (ds != null)
                {
                    pasteRow = GetActiveCabinetRow();
                }
                var scmdataPaste = SCMData.GetSCMDATA(pasteWbk);
                var folderPaste = scmdataPaste.Folders[ExcelAddIn4Scm.Common.CommonClass.GetSCMID(pasteSht)];
                Workbook wbk = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet sht = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;

                int currentPasteRow = 0; //开始粘贴的行
                int pastedRows = 0; //粘贴的总行数
                PasteCabinetOpration = true;
                IsUpdataBackground = true;//贴箱柜时候置为true
                isPasteBOM = true;
                try
                {
                    // After this loop currentPasteRow holds the first row of the last copied area,
                    // and pastedRows holds the row count of all areas together.
                    foreach (Microsoft.Office.Interop.Excel.Range selectdRange in CopiedCabinets) //获取复制或剪切的总行数，当微剪切的时候不能和本表内容一样
                    {
                        currentPasteRow = selectdRange.Row;
                        pastedRows += selectdRange.Rows.Count;
                    }
                    // A paste target inside the copied block moves to its last row. Example: last
                    // area starts at row 10 and 3 rows are copied; a paste at row 11 gives 11 >=
                    // 10 and 11 < 12, so pasting starts at row 12. A paste at row 12 fails the
                    // second test and also starts at 12.
                    if (pasteRow >= currentPasteRow && pasteRow < currentPasteRow + pastedRows - 1)
                    {
                        currentPasteRow = currentPasteRow + pastedRows - 1;
                    }
                    else
                    {
                        currentPasteRow = pasteRow;  //当前Sheet粘贴
                    }
                    // Both the values and the formulas of the source folder's data range are read
                    // as 2-D arrays, so that GetCabinetDTO can work from arrays instead of single
                    // cells.
                    object[,] pasteValues = folderPaste.DataName.RefersToRange.Value2; //解决某些版本的excel，无法获取复制数据的问题
                    object[,] pasteFormulaValues = folderPaste.DataName.RefersToRange.Formula; //解决某些版本的excel，无法获取复制数据的问题
                    if (!IsCut) //复制
                    {
                        foreach (Microsoft.Office.Interop.Excel.Range selectdRange in CopiedCabinets)
                        {
                            int j = 0;
                            foreach (Microsoft.Office.Interop.Excel.Range selectdOneRange in selectdRange.Rows)
                            {
                                // Progress is scaled to 0–20 with integer division. Example: with
                                // 5 rows it shows 4, 8, 12, 16, 20.
                                ConfigCache._ExcelHelper.SetStatusProgress((j + 1) * 20 / selectdRange.Rows.Count);
                                // The source sheet, folder and arrays are read again for every
                                // row, so each lookup sees the current range and not the snapshot
                                // taken before the loop.
                                pasteSht = (Worksheet)CopiedCabinets[1].Parent; //复制的sheet
                                pasteWbk = pasteSht.Parent; //复制的workbook
                                scmdataPaste = SCMData.GetSCMDATA(pasteWbk);
                                folderPaste = scmdataPaste.Folders[ExcelAddIn4Scm.Common.CommonClass.GetSCMID(pasteSht)];
                                pasteValues = folderPaste.DataName.RefersToRange.Value2; //解决某些版本的excel，无法获取复制数据的问题
                                pasteFormulaValues = folderPaste.DataName.RefersToRange.Formula; //解决某些版本的excel，无法获取复制数据的问题
                                // The row's offset from the folder's Data_Start is the index into
                                // the data arrays.
                                var cabdata = ProjectTreeExSrv.GetCabinetDTO((selectdOneRange.Row - folderPaste.Data_Start), folderPaste, pasteValues, pasteFormulaValues); //获取对应名字的数据
                                if (cabdata != null) //符合条件
                                {
                                    // The existing source cabinet is looked up by the record's
                                    // project tree ID and passed to frm_AddCabinet along with the
                                    // new data.
                                    Cabinet oldCab = scmdataPaste.CabinetsDic[cabdata.F_ProjectTree_ID];
                                    bool includeBom = Convert.ToBoolean(cabdata.F_isShow);
                                    // Fee type and fee formula come from the first row of the
                                    // project table and are the same for every cabinet.
                                    ProjectExDTO prodata = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);
                                    frm_AddCabinet(new CabinetInfoArgs() { IncludeBom = includeBom }, currentPasteRow, wbk, sht, null, prodata.F_FeeType, prodata.F_FeeFormula, true, pasteSht, selectdOneRange, cabdata, oldCab, IsCut);
                                }
                                // The target row moves forward even when a source row gives no
                                // cabinet, so skipped rows still take up a place.
                                currentPasteRow++;
                                j++;
                            }

                        }
                    }
                    else//剪切
                    {
                        Worksheet pasterWst = pasteSht;
                        string sheetID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(pasterWst);
                        string cutSheetID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(Globals.ThisAddIn.Application.ActiveSheet);
                        // Tells whether the cut comes from the sheet being pasted into. The result
                        // goes to frm_AddCabinet in the argument where the copy branch passes
                        // IsCut.
                        bool isCutSameSheet = sheetID == cutSheetID;
                        var rowsList = new List<int>();
                        foreach (Microsoft.Office.Interop.Excel.Range selectdRange in CopiedCabinets)
                        {
                            int j = 0;
                            foreach (Microsoft.Office.Interop.Excel.Range selectdOneRange in selectdRange.Rows)
                            {
                                j++;
                                // j is counted up before use, so the progress matches the copy
                                // branch.
                                ConfigCache._ExcelHelper.SetStatusProgress(j * 20 / selectdRange.Rows.Count);
                                pasteSht = (Worksheet)CopiedCabinets[1].Parent; //复制的sheet
                                pasteWbk = pasteSht.Parent; //复制的workbook
                                scmdataPaste = SCMData.GetSCMDATA(pasteWbk);
                                folderPaste = scmdataPaste.Folders[ExcelAddIn4Scm.Common.CommonClass.GetSCMID(pasteSht)];
                                pasteValues = folderPaste.DataName.RefersToRange.Value2; //解决某些版本的excel，无法获取复制数据的问题
                                pasteFormulaValues = folderPaste.DataName.RefersToRange.Formula; //解决某些版本的excel，无法获取复制数据的问题
                                var cabdata = ProjectTreeExSrv.GetCabinetDTO((selectdOneRange.Row - folderPaste.Data_Start), folderPaste, pasteValues, pasteFormulaValues); //获取对应名字的数据
                                if (cabdata != null) //符合条件
                                {
                                    Cabinet oldCab = scmdataPaste.CabinetsDic[cabdata.F_ProjectTree_ID];
                                    bool includeBom = Convert.ToBoolean(cabdata.F_isShow);
                                    ProjectExDTO prodata = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);
                                    frm_AddCabinet(new CabinetInfoArgs() { IncludeBom = includeBom }, currentPasteRow, wbk, sht, null, prodata.F_FeeType, prodata.F_FeeFormula, true, pasteSht, selectdOneRange, cabdata, oldCab, isCutSameSheet);
                                }
                                currentPasteRow++;
                            }
                        }

                        //剪切删除原有内容
                        foreach (Microsoft.Office.Interop.Excel.Range selectdRange in CopiedCabinets)
                        {
                            foreach (Microsoft.Office.Interop.Excel.Range selectdOneRange in selectdRange.Rows)
                            {
                                if (!rowsList.Contains(selectdOneRange.Row))
                                {
                                    rowsList.Add(selectdOneRange.Row);
                                }
                            }
                        }

                        // Source rows are only deleted when the source sheet has an SCM ID.
                        if (!string.IsNullOrEmpty(sheetID))
                        {
                            rowsList.Sort();
                            // Rows are handled from highest to lowest. If DeleteCabinet removes a
                            // sheet row, the smaller row numbers still waiting stay correct.
                            // Example: for rows 5 and 7, row 7 goes first; if row 5 went first,
                            // row 7 would slide up to 6.
                            for (int i = rowsList.Count - 1; i >= 0; i--)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                int row = rowsList[i];
                                // folderPaste is the folder from the last row read above, and
                                // Cabinets is indexed by the row's offset from Data_Start.
                                DeleteCabinet(folderPaste.Cabinets[row - folderPaste.Data_Start], folderPaste, pasterWst, (Microsoft.Office.Interop.Excel.Range)pasterWst.Rows[row]);
                            }
                            ResetCabinetHyperlinks(pasterWst, folderPaste, 0, true);
                            CopiedCabinets = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and not thrown again, so the finally block still resets
                    // the flags and the status bar.
                    log.Error(e);
                }
                finally
                {
                    isPasteBOM = false; //设置为false，复制的时候应该不禁止公式
                    SetExcelStatusBarText();
                    IsUpdataBackground = false;
                }
            }
        }

    }

}
