/*
 * Deletes the category (folder) rows selected on the active summary sheet, and routes right-click
 * menu buttons to cabinet handlers or to coefficient menu-type settings. The delete handler
 * confirms with the user, clears the copy state and raises IsUpdataBackground. It then works
 * through the selected rows from the bottom up, deleting each matching worksheet and its SCMData
 * folder before clearing or removing the summary row. Display alerts stay off during the loop and,
 * together with IsUpdataBackground, are restored in the finally block even when an error is
 * caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Velnera.Utils;
using System.Data.SqlClient;
using System.Reflection;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration;
using log4net;
using ExcelAddIn4Scm.Properties;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region "文件夹"

        public void buttonDelFolder_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // A null ribbonControl means the call came from a context menu, so the selection check
            // is skipped and the method goes straight to the confirmation prompt.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledFolder(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonDelFolder"))
            {
                MyMessageBox.MessageBoxShowWarning("请先选择一个或多个分类！");
                return;
            }

            if (MyMessageBox.MessageBoxShowQuestion("是否删除分类？") == DialogResult.Yes)
            {
                ConfigCache._ExcelHelper.ResetEntryMode();  //重置进入编辑模式
                // Dropping the copy buffers keeps a folder that is about to be deleted from being
                // pasted later.
                CopiedFolders = null;
                CopyFolderList.Clear();
                this.IsUpdataBackground = true;

                Worksheet activeSheet = null;
                Range selection = null;
                try
                {
                    //获取活动WorkSheet和WorkSheet
                    activeSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                    selection = (Range)Globals.ThisAddIn.Application.Selection;

                    // After the scan this holds the 1-based block index of the last row with text
                    // in column 2 or 3, or stays 1 if no row below the first has any. It falls by
                    // one per processed row, and the row that meets 1 is cleared instead of
                    // deleted. For example, a value of 3 with three rows selected deletes two rows
                    // and clears the last one.
                    int IsNotEmptyFolder = 1;
                    SCMData SCMDATA = SCMData.GetSCMDATA();

                    object[,] objData = activeSheet.Range[activeSheet.Cells[SCMDATA.Data_Start, 1], activeSheet.Cells[SCMDATA.Data_End, ProjectColumn.ColumnsCount]].Value2;
                    // Value2 of a multi-cell range is a 1-based two-dimensional array, so both the
                    // row loop and the column indexes start at 1.
                    for (int i = 1; i <= objData.GetUpperBound(0); i++)
                    {
                        if ((objData[i, 2] != null && objData[i, 2].ToString().Trim() != "")
                            || (objData[i, 3] != null && objData[i, 3].ToString().Trim() != ""))
                        {
                            IsNotEmptyFolder = i ;
                        }
                    }

                    //获得栏目行数
                    List<int> rowList = new List<int>();
                    // A selection can hold several areas that overlap in rows, so each row number
                    // is added only once.
                    foreach (Range area in selection.Areas)
                    {
                        foreach (Range rowArea in area.Rows)
                        {
                            if (!rowList.Contains(rowArea.Row))
                            {
                                rowList.Add(rowArea.Row);
                            }
                        }
                    }
                    rowList.Sort();
                    PrivUtilTools.SetApplicationDisplayAlerts(false);  //"是否保存更改"不显示
                    // Sorting ascending and walking backwards deletes the lower rows first, so row
                    // numbers still waiting in the list do not shift.
                    for (int x = rowList.Count - 1; x >= 0; x--)
                    {
                        int rowIndex = rowList[x] ;
                        String folderDesc = activeSheet.Cells[rowIndex, ProjectColumn.nameColumn].Value.ToString();  //栏目名
                        //删除文件夹
                        Worksheet FolderSheet = null;

                        //得到根据名字搜寻到sheet的数据
                        foreach (Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                        {
                            // The sheet name is compared case-insensitively, both with the raw
                            // category name and with its FilterSpecial form, because the sheet may
                            // have been named from the filtered text.
                            if (sheet.Name.ToLower() == folderDesc.ToLower() ||
                                sheet.Name.ToLower() == PrivUtilTools.FilterSpecial(folderDesc).ToLower())
                            {
                                FolderSheet = sheet;
                                break;
                            }
                        }

                        // With no sheet found, the first folder whose defined name now refers to
                        // #REF is treated as this row's folder. Its sheet is already gone, so only
                        // its cabinets and its SCMData entry are removed.
                        if (FolderSheet == null)
                        {
                            String redefinedFolderId = "";
                            foreach (KeyValuePair<String, Folder> entry in SCMDATA.Folders)
                            {
                                Folder tmp = entry.Value;
                                String formula = tmp.DataName.RefersToLocal;
                                if (formula.Contains("=#REF"))
                                {
                                    redefinedFolderId = entry.Key;
                                    break;
                                }
                            }
                            if (redefinedFolderId != "")
                            {
                                // Walking from the last index to the first keeps the loop valid if
                                // each DeleteCabinet call shrinks the Cabinets list.
                                for (int i = SCMDATA.Folders[redefinedFolderId].Cabinets.Count - 1; i >= 0; i--)
                                {
                                    SCMDATA.Folders[redefinedFolderId].DeleteCabinet(SCMDATA.Folders[redefinedFolderId].Cabinets[i]);
                                }
                                SCMDATA.Folders.Remove(redefinedFolderId);
                            }
                        }
                        // The row Range is taken before any deletion, while rowIndex still points
                        // at this category.
                        Range folderRow = activeSheet.Rows[rowIndex, Type.Missing] as Range;

                        //获取页签对应的folderid
                        String folderId = null;

                        //如果该页签存在
                        if (FolderSheet != null)
                        {
                            //获取该内容框的id
                            folderId = CommonClass.GetSCMID(FolderSheet);

                            //删除文件夹
                            FolderSheet.Delete();

                            //从scmdata里删除该内容框
                            SCMDATA.DeleteFolder(folderId);
                        }


                        if (IsNotEmptyFolder == 1)
                        {
                            //只清空，不删除
                            activeSheet.Cells[rowIndex, ProjectColumn.nameColumn].Formula = ""; //名称
                            activeSheet.Cells[rowIndex, ProjectColumn.totalpriceColumn].Formula = ""; //总价
                            activeSheet.Cells[rowIndex, ProjectColumn.costpriceColumn].Formula = "";  //成本
                            activeSheet.Cells[rowIndex, ProjectColumn.grossProfitColumn].Formula = "";//馆额利润
                            activeSheet.Cells[rowIndex, ProjectColumn.grossMarginColumn].Formula = ""; //毛利率
                        }
                        else
                        {
                            //删除对应行
                            folderRow.Delete(System.Reflection.Missing.Value);
                            //数据行数少于默认行数时，复制末行补足
                            if (SCMDATA.Data_End - SCMDATA.Data_Start < 23)
                            {
                                activeSheet.Rows[SCMDATA.Data_End, Type.Missing].Copy(Type.Missing);
                                activeSheet.Rows[SCMDATA.Data_End, Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);
                            }
                        }
                        // The counter is decremented after both branches, so each selected row
                        // moves it one step closer to the clear-instead-of-delete case.
                        IsNotEmptyFolder--;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is shown to the user, logged and recorded through
                    // InsertBugInfoCollect with code 15; rows already processed stay deleted.
                    PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                    log.Error(ex);
                    m_DataLayer.m_DataLayer.InsertBugInfoCollect(15,ex.ToString());
                }
                finally
                {
                    // Restored in finally so a failed deletion does not leave Excel silently
                    // accepting prompts or the background flag raised.
                    PrivUtilTools.SetApplicationDisplayAlerts(true); //"是否保存更改"显示
                    this.IsUpdataBackground = false;
                }
            }
        }
        #endregion

    #region "机柜"

        #region "机柜设置"
        /// <summary>
        /// 右键菜单加机柜
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnAdd_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Each action has two tags, one ending in 1 and one in 2, that call the same handler.
            // Passing null makes a handler skip its ribbon enabled check, as buttonDelFolder_Click
            // does. CancelDefault is left untouched here.
            if (Ctrl.Tag == "AddCabinet1" || Ctrl.Tag == "AddCabinet2")
            {
                buttonAddCabinet_Click(null);
            }
            if (Ctrl.Tag == "InsertCabinet1" || Ctrl.Tag == "InsertCabinet2")
            {
                buttonInsertCabinet_Click(null);
            }
            if (Ctrl.Tag == "EditCabinet1" || Ctrl.Tag == "EditCabinet2")
            {
                buttonEditCabinet_Click(null);
            }
            if (Ctrl.Tag == "DeleteCabinet1" || Ctrl.Tag == "DeleteCabinet2")
            {
                buttonDelCabinet_Click(null);
            }
            if (Ctrl.Tag == "PasteCabinet1" || Ctrl.Tag == "PasteCabinet2")
            {
                buttonPasteCabinet_Click(null);
            }
            if (Ctrl.Tag == "CopyCabinet1" || Ctrl.Tag == "CopyCabinet2")
            {
                buttonCopyCabinet_Click(null);
            }
            if (Ctrl.Tag == "CutCabinet1" || Ctrl.Tag == "CutCabinet2")
            {
                buttonCutCabinet_Click(null);
            }
            if (Ctrl.Tag == "SaveExWinnerTemplate1" || Ctrl.Tag == "SaveExWinnerTemplate2")
            {
                buttonSaveExWinnerTemplate_Click("cabinet", null);
            }
            if (Ctrl.Tag == "SaveLoopExWinnerTemplate1" || Ctrl.Tag == "SaveLoopExWinnerTemplate2")
            {
                buttonSaveExWinnerTemplate_Click("loop", null);
            }
        }
        /// <summary>
        /// 右键菜单修改系数
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnReset_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // ResetExcel sets CurMenuType to 2 and ResetExWinner sets it to 1; both cancel Excel's
            // default action, while any other tag changes nothing.
            if (Ctrl.Tag == "ResetExcel")
            {
                this._buttonControl.CurMenuType = 2;
                CancelDefault = true;
            }
            else if (Ctrl.Tag == "ResetExWinner")
            {
                this._buttonControl.CurMenuType = 1;
                CancelDefault = true;
            }
        }
        /// <summary>
        /// 右键菜单修改短系数
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnReset_E_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Mirrors commandBarbtnReset_Click but writes CurMenuType_E, keeping the
            // short-coefficient menu type separate from the long one.
            if (Ctrl.Tag == "ResetExcel")
            {
                this._buttonControl.CurMenuType_E = 2;
                CancelDefault = true;
            }
            else if (Ctrl.Tag == "ResetExWinner")
            {
                this._buttonControl.CurMenuType_E = 1;
                CancelDefault = true;
            }
        }
        #endregion

        #endregion
    }
}
