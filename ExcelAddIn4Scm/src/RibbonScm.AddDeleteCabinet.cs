/*
 * Handlers on the partial RibbonScm class for deleting cabinets from the active quotation sheet
 * and for inserting new or pasted cabinets. Deletion checks for a workbook, a cabinet selection
 * and a confirmation. It then checks each chosen row's name against its cabinet's header cell,
 * collects the distinct rows and deletes them from the bottom up before rebuilding hyperlinks.
 * Adding goes from the template overload through the seven-argument overload into the full
 * overload, which computes the order position, builds or reuses a ProjectTreeDTO and calls
 * AddCabinet. While work runs, the shared flags IsUpdataBackground (and isPasteBOM for deletion)
 * are set.
 */
using ExcelDna.Integration.CustomUI;
using log4net;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Components;
using System.Runtime.InteropServices;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region 菜单事件

        #region 菜单-箱柜-删除箱柜
        /// <summary>
        /// 菜单-箱柜-删除箱柜
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void buttonDelCabinet_Click(IRibbonControl ribbonControl)
        {
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }

            //判断是否有选中
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledCabinet(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonDelCabinet"))
            {
                // This is reached only when called from the ribbon with a non-null control and the
                // selection check fails; a null control skips the check and goes straight to the
                // confirmation.
                MyMessageBox.MessageBoxShowWarning("请先选择一个或多个箱柜！");
                return;
            }
            {
                // Button2 is the default, so No is preselected, and any answer other than Yes
                // leaves the sheet unchanged.
                if (MessageBox.Show("是否删除箱柜？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    ConfigCache._ExcelHelper.ResetEntryMode();
                    // Both flags stay true for the whole deletion and are cleared in the finally
                    // block, whether the delete finishes, stops on a name mismatch or throws.
                    isPasteBOM = true;

                    IsUpdataBackground = true;
                    Microsoft.Office.Interop.Excel.Worksheet excelSheet = null;
                    Microsoft.Office.Interop.Excel.Range selectRange = null;
                    try
                    {
                        excelSheet = Globals.ThisAddIn.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                        // Switching AutoFilter off shows every filtered row again, so the row
                        // numbers read and deleted below match the cabinet list.
                        if (excelSheet.AutoFilterMode)
                        {
                            excelSheet.AutoFilterMode = false;
                        }

                        // A sheet without an SCM ID is left unchanged and no message is shown.
                        string scmID = CommonClass.GetSCMID(excelSheet);
                        if (!string.IsNullOrEmpty(scmID))
                        {
                            // When the active cell sits on the active cabinet row, the whole user
                            // selection is used; otherwise only that cabinet row is. For example,
                            // an active cabinet row of 10 and an active cell on row 12 gives row
                            // 10 alone.
                            var activeRow = GetActiveCabinetRow();
                            if (activeRow == Globals.ThisAddIn.Application.ActiveCell.Row)
                            {
                                selectRange = Globals.ThisAddIn.Application.Selection as Range;
                            }
                            else
                            {
                                selectRange = excelSheet.Rows[activeRow];
                            }
                            Folder folderDto = SCMData.GetSCMDATA().Folders[scmID];
                            //第一步判断箱柜的项目-型号-描述 和选择范围是否一致
                            foreach (Microsoft.Office.Interop.Excel.Range areaRange in selectRange.Areas)
                            {
                                foreach (Microsoft.Office.Interop.Excel.Range row in areaRange.Rows)
                                {
                                    object nameCell = row.EntireRow.Cells[1, FolderColumn.nameColumn].Value2;
                                    string nameCellValue = (nameCell == null ? "" : nameCell.ToString());
                                    // A cabinet's index is its sheet row minus the folder's
                                    // Data_Start; with Data_Start 5, row 7 maps to Cabinets[2].
                                    // Its header name is read from column 2, two rows above that
                                    // cabinet's own Data_Start.
                                    object nameCabinet = excelSheet.Cells[(folderDto.Cabinets[row.Row - folderDto.Data_Start].Data_Start - 2), 2].Value2;
                                    string nameCabinetValue = (nameCabinet == null ? "" : nameCabinet.ToString());
                                    // Any single mismatch aborts before anything is deleted, so a
                                    // partly inconsistent selection removes nothing.
                                    if (nameCellValue != nameCabinetValue)
                                    {
                                        MessageBox.Show("删除失败，文件中的数据已损坏！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                            }
                            //找出目标范围，准备倒序删除
                            List<int> cabinetRows = new List<int>();
                            foreach (Microsoft.Office.Interop.Excel.Range areaRange in selectRange.Areas)
                            {
                                foreach (Microsoft.Office.Interop.Excel.Range row in areaRange.Rows)
                                {
                                    // Overlapping areas can repeat a row, and this check keeps
                                    // each row only once.
                                    if (!cabinetRows.Contains(row.Row))
                                    {
                                        cabinetRows.Add(row.Row);
                                    }
                                }
                            }
                            // The rows are sorted ascending and the loop below walks them from the
                            // last to the first. Deleting a lower cabinet first leaves the rows of
                            // the cabinets above it unmoved. With Data_Start 5 and rows 6 and 8,
                            // row 8 (index 3) goes before row 6 (index 1).
                            cabinetRows.Sort();
                            //遍历倒序删除
                            for (var i = cabinetRows.Count - 1; i >= 0; i--)
                            {
                                var cabinetRow = cabinetRows[i];
                                var cabinet = folderDto.Cabinets[cabinetRow - folderDto.Data_Start];
                                DeleteCabinet(cabinet, folderDto, excelSheet, excelSheet.Rows[cabinetRow]);
                            }
                            // Hyperlinks are rebuilt once, after all deletions, rather than after
                            // each cabinet.
                            ResetCabinetHyperlinks(excelSheet, folderDto, 0, true);
                        }


                    }
                    catch (Exception ex)
                    {
                        // The error is shown, logged and recorded with code 15; cabinets already
                        // deleted before the exception stay deleted.
                        PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                        log.Error(ex);
                        m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
                    }
                    finally
                    {
                        IsUpdataBackground = false;
                        isPasteBOM = false;
                    }
                }

            }
        }
        #endregion

        #region 菜单-箱柜信息-隐藏箱柜信息 (废弃)
        private void HiddenCabinetInfo(ProjectTreeDTO cabinetDTO, Cabinet cabinet)
        {
            IsUpdataBackground = true;

            Microsoft.Office.Interop.Excel.Worksheet excelSheet = null;
            try
            {
                excelSheet = Globals.ThisAddIn.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                string scmID = CommonClass.GetSCMID(excelSheet);
                if (!string.IsNullOrEmpty(scmID))
                {
                    Folder folder = SCMData.GetSCMDATA().Folders[scmID];
                    // The absolute row Data_Start + F_OrderID - 1 is turned into an index relative
                    // to UsedRange. With Data_Start 5, order 3 and UsedRange starting at row 2,
                    // the index is 5 + 2 - 2 + 1 = 6, the sixth used row, which is sheet row 7.
                    Microsoft.Office.Interop.Excel.Range range = excelSheet.UsedRange.Cells[folder.Data_Start + (cabinetDTO.F_OrderID - 1) - excelSheet.UsedRange.Row + 1, 1] as Microsoft.Office.Interop.Excel.Range;
                    HiddenCabinetInforamtion(cabinetDTO, cabinet, excelSheet, range);
                }
            }
            catch (Exception ex)
            {
                PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
            finally
            {
                // Only the background flag is reset here; isPasteBOM is not touched by this
                // method.
                IsUpdataBackground = false;
            }
        }
        #endregion

        #endregion

        #region 菜单事件：添加箱柜
        /// <summary>
        /// This overload fills default values (code "箱柜1", unit "台", number "1", BOM included) into
        /// both the DTO and the args. It then inserts relative to the active cell's row.
        /// </summary>
        public void frm_AddCabinet(Microsoft.Office.Interop.Excel.Workbook template, bool closeTemplate, string F_FeeType, string F_FeeFormula)
        {
            ProjectTreeDTO cabinetDTO = new ProjectTreeDTO();
            CabinetInfoArgs e = new CabinetInfoArgs
            {
                cabinet = cabinetDTO,
                Code = cabinetDTO.F_Name = "箱柜1",
                Name = cabinetDTO.F_Name2 = "",
                Model = cabinetDTO.F_Model = "",
                Unit = cabinetDTO.F_Unit = "台",
                Size = cabinetDTO.F_Size = "",
                Remark = cabinetDTO.F_Remark = "",
                Number = cabinetDTO.F_Number = "1",
                IncludeBom = true,
            };

            IsUpdataBackground = true;

            Microsoft.Office.Interop.Excel.Workbook thisWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet excelSheet = Globals.ThisAddIn.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Range r;

            try
            {
                r = Globals.ThisAddIn.Application.ActiveCell;
                if (excelSheet != null)
                {
                    excelSheet.Select(System.Type.Missing);
                }

                frm_AddCabinet(e, r.Row, thisWorkbook, excelSheet, template, F_FeeType, F_FeeFormula);
            }
            catch (Exception ex)
            {
                PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
            }
            finally
            {
                // The template is closed and IsUpdataBackground cleared only when closeTemplate is
                // true; otherwise the flag stays set when this method returns.
                if (closeTemplate)
                {
                    CloseTemplate(template);
                    IsUpdataBackground = false;
                }
            }
        }

        /// <summary>
        /// 菜单事件：添加箱柜
        /// </summary>
        public void frm_AddCabinet(CabinetInfoArgs e, int insertRowIndex, Microsoft.Office.Interop.Excel.Workbook thisWorkbook, Microsoft.Office.Interop.Excel.Worksheet sheet, Microsoft.Office.Interop.Excel.Workbook template, string F_FeeType, string F_FeeFormula)
        {
            // This passes isCopyPaste false with null sources, so the full overload takes its
            // new-cabinet branch.
            frm_AddCabinet(e, insertRowIndex, thisWorkbook, sheet, template, F_FeeType, F_FeeFormula, false, null, null, null, null, false);
        }


        /// <summary>
        /// 菜单事件：添加箱柜
        /// </summary>
        public void frm_AddCabinet(CabinetInfoArgs e, int insertRowIndex, Microsoft.Office.Interop.Excel.Workbook thisWorkbook, Microsoft.Office.Interop.Excel.Worksheet sheet, Microsoft.Office.Interop.Excel.Workbook template, string F_FeeType, string F_FeeFormula, bool isCopyPaste, Microsoft.Office.Interop.Excel.Worksheet worksheetSource,
            Microsoft.Office.Interop.Excel.Range rangeSource, ProjectTreeDTO cabinetDTO, Cabinet cabinetSource, bool IsCut)
        {
            try
            {
                String scmID = CommonClass.GetSCMID(sheet);
                if (!string.IsNullOrEmpty(scmID))
                {
                    SCMData projectFile = SCMData.GetSCMDATA(thisWorkbook);
                    Folder folder = projectFile.Folders[scmID];
                    int cabinetCount = folder.Cabinets.Count;
                    int insertOrderId = 1;
                    if (cabinetCount > 0)
                    {
                        // In a non-empty folder, the cabinet at insertRowIndex has order (row -
                        // Data_Start) + 1, and the extra + 1 places the new one after it. With
                        // Data_Start 5, row 7 and 4 cabinets this gives 4, while row 20 gives 17,
                        // which is clamped to 5. An empty folder always gets 1.
                        insertOrderId = (insertRowIndex - folder.Data_Start) + 1 + 1;

                        if (insertOrderId > cabinetCount)
                        {
                            insertOrderId = cabinetCount + 1;
                        }
                    }
                    ConfigCache.NewCabinetSheetName = sheet.Name;
                    // The row stored is Data_Start + count + 1, taken from the count before
                    // insertion; Data_Start 5 with 4 cabinets gives 10.
                    ConfigCache.NewCabinetRow = folder.Data_Start + cabinetCount + 1;
                    Guid subScmID = Guid.NewGuid();
                    // The sheet's SCM ID must parse as a GUID; otherwise the constructor throws
                    // and the catch below reports it.
                    Guid parentID = new Guid(scmID);

                    if (!isCopyPaste)
                    {
                        String cabinetName = e.Code;
                        bool includeBom = e.IncludeBom;
                        String plate = "";
                        double cabinetPrice = 0;//箱体价格 后期修改为单台价格
                        // A zero UnitPrice leaves the cabinet price at 0.
                        if (e.UnitPrice != 0)
                        {
                            cabinetPrice = e.UnitPrice;
                        }
                        String model = e.Model;
                        String number = e.Number;
                        String remark = e.Remark;
                        String configure = "";
                        CabinetStyle cabinetStyle = CabinetStyle.undefine;
                        String modelDescName = e.Name;
                        String dimension = e.Size;
                        String unit = e.Unit;
                        double unitPrice = 0;

                        if (e.TotalPrice != 0)
                        {
                            unitPrice = number == "0" ? 0 : e.TotalPrice / Convert.ToDouble(number);
                        }


                        cabinetDTO = new ProjectTreeDTO(subScmID, cabinetName, parentID, includeBom, plate,
                        insertOrderId, cabinetPrice, model, number, remark, configure, cabinetStyle, modelDescName, dimension, unit, unitPrice);


                        // A non-empty code is passed through GetSameName for this sheet; an empty
                        // code takes its name from GetNewName.
                        if (!string.IsNullOrEmpty(cabinetName))
                        {
                            cabinetDTO.F_Name = ProjectTreeSrv.GetSameName(sheet, cabinetName);
                        }
                        else
                        {
                            cabinetDTO.F_Name = ProjectTreeSrv.GetNewName(sheet);
                        }

                        AddCabinet(cabinetDTO, sheet, template, F_FeeType, F_FeeFormula, e.IncludeBom);
                    }
                    else
                    {
                        // The copy/paste branch keeps the caller's DTO, so it must not be null,
                        // and replaces only its ID, parent and order position. A cut keeps its
                        // name, while a copy sends the name through GetSameName.
                        cabinetDTO.F_ProjectTree_ID = subScmID.ToString();
                        cabinetDTO.F_ParentID = parentID.ToString();
                        cabinetDTO.F_OrderID = insertOrderId;

                        if (!IsCut)
                        {
                            cabinetDTO.F_Name = ProjectTreeSrv.GetSameName(sheet, cabinetDTO.F_Name);
                        }
                        AddCabinet(cabinetDTO, sheet, template, F_FeeType, F_FeeFormula, e.IncludeBom, isCopyPaste, worksheetSource, rangeSource, cabinetSource, IsCut);

                    }

                    // The new ID and final name are kept in fields after either branch has added
                    // the cabinet.
                    addSCMIDTMP = subScmID.ToString();
                    addName = cabinetDTO.F_Name;
                    if (!e.IncludeBom)
                    {
                        // The lookup relies on AddCabinet having registered the new ID in
                        // CabinetsDic; the cabinet's Table_Start to Table_End rows are then
                        // hidden.
                        Cabinet newCabinet = projectFile.CabinetsDic[subScmID.ToString()];
                        sheet.Range[sheet.Cells[newCabinet.Table_Start, sheet.UsedRange.Column], sheet.Cells[newCabinet.Table_End, sheet.Columns.Count]].EntireRow.Hidden = true;
                        //删除已经插入的背景色表格
                        if (sheet.Shapes.Count > 0)
                        {
                            // Shapes are walked from the highest index down, so deleting one does
                            // not shift the indexes still to be visited.
                            for (int i = sheet.Shapes.Count; i >= 1; i--)
                            {
                                Microsoft.Office.Interop.Excel.Shape shape = sheet.Shapes.Item(i);
                                // Only shapes whose top-left cell lies inside the new cabinet's
                                // table rows are removed.
                                if (shape.TopLeftCell.Row >= newCabinet.Table_Start && shape.TopLeftCell.Row <= newCabinet.Table_End)
                                {
                                    shape.Delete();
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
            }
        }
        private void frm_EditCabinetThis(object sender, CabinetInfoArgs e)
        {
            // The flag is raised only around the edit call, with no try/finally, so it is reset
            // only when frm_EditCabinet returns normally.
            IsUpdataBackground = true;

            frm_EditCabinet(sender, e);

            IsUpdataBackground = false;
        }
        #endregion
    }
}
