using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Components.OtherUserControl;
using ExcelAddIn4Scm.Project;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using NetServ.Net.Json;
using Newtonsoft.Json.Linq;
using Velnera.Utils;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// 插件自己粘贴元件期间为true（KeyboardControl此时不处理Ctrl+V）
        /// </summary>
        public bool PasteBOMOpration;

        /// <summary>
        /// 插入箱柜时为true：新箱柜放在选中箱柜之前，而不是之后
        /// </summary>
        private bool _insertCabinetBefore;

        #region 箱柜

        /// <summary>
        /// 在选中的箱柜之前插入箱柜
        /// </summary>
        public void buttonInsertCabinet_Click(IRibbonControl ribbonControl)
        {
            // The flag is only set for this one call. The finally keeps an exception in the add
            // from making later plain adds insert before the selection.
            _insertCabinetBefore = true;
            try
            {
                buttonAddCabinet_Click(ribbonControl);
            }
            finally
            {
                _insertCabinetBefore = false;
            }
        }

        /// <summary>
        /// 箱柜表增删移动后，重建分类表中各箱柜行（从第startIndex个箱柜起）到其箱柜表的超链接；
        /// onlyShown时只给显示元件明细（单价为公式）的箱柜加链接
        /// </summary>
        public void ResetCabinetHyperlinks(Worksheet sheet, Folder folder, int startIndex, bool onlyShown)
        {
            for (int i = startIndex; i < folder.Cabinets.Count; i++)
            {
                // Cabinet i is listed in row Data_Start + i. With Data_Start 5 and startIndex 2,
                // the loop starts at row 7.
                Range cell = (Range)sheet.Cells[folder.Data_Start + i, FolderColumn.indexColumn];
                // The old link is removed for every row, so a hidden cabinet under onlyShown ends
                // up without a link.
                cell.Hyperlinks.Delete();
                if (!onlyShown || folder.GetCabinetIsShow(i))
                {
                    sheet.Hyperlinks.Add(cell, "", CommonClass.GetRangeName(folder.Cabinets[i].F_ProjectTree_ID, CommonClass.RangeNameType.cabinetTable), Type.Missing, Type.Missing);
                }
            }
        }

        /// <summary>
        /// 新建箱柜表的各元件行按工程的计费方式（F_FeeType、F_FeeFormula）设置价格、成本和费率公式
        /// </summary>
        public void SetRangeFormula(Cabinet cabinet, Worksheet sheet, string F_FeeType, string F_FeeFormula)
        {
            ProjectExDTO projectExDTO = new ProjectExDTO();
            projectExDTO.F_FeeType = F_FeeType;
            projectExDTO.F_FeeFormula = F_FeeFormula;
            // Data_End is inclusive.
            for (int row = cabinet.Data_Start; row <= cabinet.Data_End; row++)
            {
                AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projectExDTO, row);
            }
        }

        #endregion

        #region 元件行

        /// <summary>
        /// 选中单元格所在的箱柜；不在箱柜的元件行内时提示并返回null
        /// </summary>
        private Cabinet GetSelectedBOMCabinet(Worksheet sheet, Range selection)
        {
            // Only the top row of the selection is checked here. Callers that walk all rows skip
            // rows outside a cabinet themselves.
            Cabinet cabinet = (sheet == null || selection == null) ? null : Cabinet.GetByRowIndex(sheet, selection.Row);
            if (cabinet == null || selection.Row < cabinet.Data_Start || selection.Row > cabinet.Data_End)
            {
                MyMessageBox.MessageBoxShowWarning("请先选择箱柜中的元件行！");
                return null;
            }
            return cabinet;
        }

        private ProjectExDTO GetProjectExDTO()
        {
            // Expects T_ProjectEx to hold at least one row, and reads only the first.
            return new ProjectExDTO(CommonClass.GetSCMDATA2().Tables["T_ProjectEx"].Rows[0]);
        }

        /// <summary>
        /// 在选中的元件行前插入同样行数的空元件行
        /// </summary>
        public void buttonInsertBOM_Click(IRibbonControl ribbonControl)
        {
            Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            Range selection = Globals.ThisAddIn.Application.Selection as Range;
            Cabinet cabinet = GetSelectedBOMCabinet(sheet, selection);
            if (cabinet == null)
            {
                return;
            }
            ConfigCache._ExcelHelper.ResetEntryMode();
            // Held for the whole change and cleared in finally, even when the insert fails.
            IsUpdataBackground = true;
            try
            {
                int row = selection.Row;
                // Only the first area counts, and the insert stops at the cabinet's last component
                // row. With Data_End 20, selection at row 18 and 5 rows selected, count is 3.
                int count = Math.Min(selection.Areas[1].Rows.Count, cabinet.Data_End - row + 1);
                // Clears the copy marquee first. While cells are copied or cut, Excel's Insert
                // puts those cells in instead of blank rows.
                Globals.ThisAddIn.Application.CutCopyMode = 0;
                ((Range)sheet.Rows[row + ":" + (row + count - 1)]).Insert(XlInsertShiftDirection.xlShiftDown);
                ProjectExDTO projectExDTO = GetProjectExDTO();
                for (int i = row; i < row + count; i++)
                {
                    AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projectExDTO, i);
                }
                // The new rows are the ones an add-in undo removes again.
                undoType = 3;
                ExUndoSelectRange = (Range)sheet.Rows[row + ":" + (row + count - 1)];
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                IsUpdataBackground = false;
            }
        }

        /// <summary>
        /// 删除选中的元件行；箱柜只剩一行元件时清空该行而不删除
        /// </summary>
        public void buttonDeleteBOM_Click(IRibbonControl ribbonControl)
        {
            Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            Range selection = Globals.ThisAddIn.Application.Selection as Range;
            if (GetSelectedBOMCabinet(sheet, selection) == null)
            {
                return;
            }
            // No is the default button, so Enter does not delete.
            if (MessageBox.Show("是否删除元件？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            ConfigCache._ExcelHelper.ResetEntryMode();
            List<int> rows = new List<int>();
            // Areas may overlap, so rows are deduplicated before the bottom-up delete.
            foreach (Range area in selection.Areas)
            {
                foreach (Range row in area.Rows)
                {
                    if (!rows.Contains(row.Row))
                    {
                        rows.Add(row.Row);
                    }
                }
            }
            rows.Sort();
            IsUpdataBackground = true;
            try
            {
                ProjectExDTO projectExDTO = GetProjectExDTO();
                // Bottom-up, so the rows still to delete keep their numbers.
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    // The cabinet is looked up again for each row, because every delete below
                    // shifts the cabinet's bounds.
                    Cabinet cabinet = Cabinet.GetByRowIndex(sheet, rows[i]);
                    if (cabinet == null || rows[i] < cabinet.Data_Start || rows[i] > cabinet.Data_End)
                    {
                        continue;
                    }
                    // A cabinet keeps at least one component row. Its last row is emptied across
                    // all cabinet columns and its formulas are set again.
                    if (cabinet.Data_Start == cabinet.Data_End)
                    {
                        sheet.Range[sheet.Cells[rows[i], 1], sheet.Cells[rows[i], CabinetColumn.ColumnsCount]].ClearContents();
                        AutoCompleteHelper.SetRangeFormula(sheet, cabinet, projectExDTO, rows[i]);
                    }
                    else
                    {
                        ((Range)sheet.Rows[rows[i]]).Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                IsUpdataBackground = false;
            }
        }

        /// <summary>
        /// 把复制或剪切的元件行插入到选中的元件行之前
        /// </summary>
        public void buttonPasteBOM_Click(IRibbonControl ribbonControl)
        {
            try
            {
                Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
                Range selection = Globals.ThisAddIn.Application.Selection as Range;
                // CutCopyMode 0 means the Excel clipboard was cleared, and the stored rows would
                // no longer paste.
                if (CopiedBOMs == null || Globals.ThisAddIn.Application.CutCopyMode == 0)
                {
                    MyMessageBox.MessageBoxShowWarning("请先复制或剪切元件！");
                    return;
                }
                Cabinet cabinet = GetSelectedBOMCabinet(sheet, selection);
                if (cabinet == null)
                {
                    return;
                }
                ConfigCache._ExcelHelper.ResetEntryMode();
                // Both flags are cleared in finally, together with isPasteBOM.
                PasteBOMOpration = true;
                IsUpdataBackground = true;
                // Only the first area of the copied range is pasted.
                Range source = CopiedBOMs[1];
                int count = source.Rows.Count;
                int row = selection.Row;
                // Cut rows taken from above the target on the same sheet leave their place, so
                // they end up count rows higher.
                if (IsBomCut && source.Worksheet.Name == sheet.Name && source.Worksheet.Parent == sheet.Parent && source.Row < row)
                {
                    row -= count;
                }
                if (!IsBomCut)
                {
                    // Whole rows on the clipboard, so the insert pastes them as new rows.
                    SetAreasCppied(CopiedBOMs);
                }
                ((Range)sheet.Rows[selection.Row]).Insert(XlInsertShiftDirection.xlShiftDown);
                // The item numbers count from the header row of the cabinet the rows are now in.
                cabinet = Cabinet.GetByRowIndex(sheet, row);
                for (int i = row; i < row + count; i++)
                {
                    ((Range)sheet.Cells[i, CabinetColumn.indexColumn]).Formula = "=ROW()-ROW(A$" + (cabinet.Data_Start - 1) + ")";
                }
                // A cut source is gone after one paste, so it can't be pasted twice. Copied rows
                // stay available for further pastes.
                if (IsBomCut)
                {
                    IsBomCut = false;
                    CopiedBOMs = null;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                PasteBOMOpration = false;
                isPasteBOM = false;
                IsUpdataBackground = false;
            }
        }

        /// <summary>
        /// 把选中的元件行加入我的产品（智能输入中随即可选）
        /// </summary>
        public void buttonAddToMyProducts_Click(IRibbonControl ribbonControl)
        {
            Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            Range selection = Globals.ThisAddIn.Application.Selection as Range;
            if (GetSelectedBOMCabinet(sheet, selection) == null)
            {
                return;
            }
            int added = 0;
            foreach (Range area in selection.Areas)
            {
                foreach (Range row in area.Rows)
                {
                    Cabinet cabinet = Cabinet.GetByRowIndex(sheet, row.Row);
                    if (cabinet == null || row.Row < cabinet.Data_Start || row.Row > cabinet.Data_End)
                    {
                        continue;
                    }
                    // The range starts at column 1, so Value2 gives a 1-based [1, column] array
                    // whose column indexes match the sheet's. CellText relies on this.
                    object[,] values = sheet.Range[sheet.Cells[row.Row, 1], sheet.Cells[row.Row, CabinetColumn.ColumnsCount]].Value2;
                    SCM.Core.DTO.FactoryProductDTO dto = new SCM.Core.DTO.FactoryProductDTO();
                    dto.F_Model = CellText(values, CabinetColumn.modelColumn);
                    // Rows without a model are skipped and not counted.
                    if (dto.F_Model == "")
                    {
                        continue;
                    }
                    dto.F_Product_ID = Guid.NewGuid();
                    dto.F_Factory_ID = m_DataLayer.CurrentFactoryDTO.guid;
                    dto.F_Member_ID4Factory = m_DataLayer.CurrentMemberDTO.F_Member_ID;
                    dto.F_Name = CellText(values, CabinetColumn.nameColumn);
                    dto.F_Manufacturer_Name = CellText(values, CabinetColumn.manufacturerColumn);
                    dto.F_Unit = CellText(values, CabinetColumn.unitColumn);
                    dto.F_Price = CellNumber(values, CabinetColumn.marked_PriceColumn, 0);
                    // Empty discounts default to 1, meaning full price. The purchase price below
                    // is then price times discount: 100 × 0.8 = 80.
                    dto.F_Purchase_Discount = CellNumber(values, CabinetColumn.discountColumn, 1);
                    dto.F_Quoting_Discount = CellNumber(values, CabinetColumn.quotingDiscountColumn, 1);
                    dto.F_Purchase_Price = dto.F_Price * dto.F_Purchase_Discount;
                    dto.F_PriceDetail = "";
                    dto.F_isShow = true;
                    if (m_DataLayer.InsertFactoryProduct(dto) == DataLayerResult.Success)
                    {
                        added++;
                        // The in-memory product list is only extended when the model data was
                        // already loaded.
                        if (m_DataLayer.DsFactoryProductAllModel != null && m_DataLayer.DsFactoryProductAllModel.Tables.Count > 0)
                        {
                            myProductControl_NewMethod(string.Join("|", dto.F_Model, dto.F_Name, dto.F_Manufacturer_Name, dto.F_Unit, dto.F_Price.ToString(), dto.F_Purchase_Discount.ToString(), dto.F_Quoting_Discount.ToString()));
                        }
                    }
                }
            }
            MyMessageBox.MessageBoxShowInformation(added > 0 ? "已加入我的产品：" + added + "个元件" : "没有加入任何元件（型号为空或保存失败）！");
        }

        private static string CellText(object[,] values, int column)
        {
            object value = values[1, column];
            return value == null ? "" : value.ToString().Trim();
        }

        /// <summary>
        /// 单元格的数值；为空或不是数值时取defaultValue
        /// </summary>
        private static double CellNumber(object[,] values, int column, double defaultValue)
        {
            double number;
            // Non-numeric text and empty cells both fall back to the default.
            return double.TryParse(CellText(values, column), out number) ? number : defaultValue;
        }

        #endregion

        #region 方案另存

        /// <summary>
        /// 把选中的箱柜（分类表中的箱柜行或箱柜表的元件行）保存到我的方案：sender为"loop"时
        /// 把选中的元件行存为回路方案，否则存为箱柜方案。方案名称和所在分类在frmAddPlanSet中选定，
        /// 该窗体返回的JSON为 {"PlanName":"名称","ParentId":"分类ID(空为根)"}
        /// </summary>
        private void buttonSaveTemplateNew_Click(string sender)
        {
            Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            string scmId = CommonClass.GetSCMID(sheet);
            SCMData data = SCMData.GetSCMDATA();
            if (string.IsNullOrEmpty(scmId) || data == null || !data.Folders.ContainsKey(scmId))
            {
                MyMessageBox.MessageBoxShowWarning("请先选择要保存为方案的箱柜！");
                return;
            }
            Folder folder = data.Folders[scmId];
            int row = Globals.ThisAddIn.Application.ActiveCell.Row;
            // Cabinet rows in the category sheet run from Data_Start to Data_Start +
            // Cabinets.Count - 1, in the order of folder.Cabinets. A "loop" save never looks here.
            bool isInCabinetRow = sender != "loop" && row >= folder.Data_Start && row < folder.Data_Start + folder.Cabinets.Count;
            Cabinet cabinet = isInCabinetRow ? folder.Cabinets[row - folder.Data_Start] : Cabinet.GetByRowIndex(sheet, row);
            if (cabinet == null)
            {
                MyMessageBox.MessageBoxShowWarning("请先选择要保存为方案的箱柜！");
                return;
            }
            // Any save other than "loop" takes the whole cabinet's BOM into dt. For "loop" this
            // stays false, so dt is left empty and NewNode gets only the cabinet id.
            isInCabinetRow = isInCabinetRow || sender != "loop";
            string templateTypeName = sender == "loop" ? "回路方案" : "箱柜方案";
            if (m_DataLayer.GetProjectTemplateTreeList(false) != DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowWarning("获取我的方案失败！");
                return;
            }
            // The cabinet name sits two rows above the first component row.
            object name = ((Range)sheet.Cells[cabinet.Data_Start - 2, CabinetColumn.nameColumn]).Value2;
            string planSetInfo = GetPlanSetInfo(name == null ? "" : name.ToString(), templateTypeName, GetTemplateTreeJson(), "");
            string savePlanSetJson;
            using (frmAddPlanSet frm = new frmAddPlanSet(planSetInfo))
            {
                // Owned by Excel's window, so the dialog stays modal over the workbook.
                frm.ShowDialog(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                savePlanSetJson = frm.SavePlanSetJson;
            }
            // An empty result means the dialog was cancelled, and nothing is saved.
            if (string.IsNullOrEmpty(savePlanSetJson))
            {
                return;
            }
            JObject plan = JObject.Parse(savePlanSetJson);
            TreeNodeDto dto = new TreeNodeDto();
            dto.F_Name = (string)plan["PlanName"];
            dto.F_Style = 2;
            // Sort order is ten times the current node count plus one: with 7 nodes it is 80.
            dto.F_OrderID = (m_DataLayer.DsProjectTemplateTreeList.Tables.Count > 0 ? m_DataLayer.DsProjectTemplateTreeList.Tables[0].Rows.Count + 1 : 1) * 10;
            string parentId = (string)plan["ParentId"];
            DataTable dt = DataSetHelper.InitT_BOM();
            if (isInCabinetRow)
            {
                CommonClass.GetT_BOM(cabinet, dt);
            }
            _bw = new BackgroundWorker();
            _bw.WorkerReportsProgress = true;
            _bw.DoWork += delegate
            {
                // An empty ParentId saves the plan at the root.
                NewNode(string.IsNullOrEmpty(parentId) ? null : parentId, dto, dt, cabinet.F_ProjectTree_ID, _bw, sender, isInCabinetRow);
            };
            _bw.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs e)
            {
                PrivUtilTools.SetApplicationCursorWait(false);
                // Success is judged only by _proTmpTreeDto carrying this dto's id. Any other state
                // reports failure.
                MyMessageBox.MessageBoxShowInformation(_proTmpTreeDto != null && _proTmpTreeDto.F_ProjectTemplateTree_ID == dto.F_ProjectTemplateTree_ID ? "方案“" + dto.F_Name + "”已保存到我的方案！" : "方案保存失败！");
            };
            // The wait cursor is reset in RunWorkerCompleted, not here.
            PrivUtilTools.SetApplicationCursorWait(true);
            _bw.RunWorkerAsync();
        }

        /// <summary>
        /// 我的方案树（GetProjectTemplateTreeList取得的）转为GetPlanSetInfo用的节点JSON
        /// </summary>
        private string GetTemplateTreeJson()
        {
            JsonArray nodes = new JsonArray();
            if (m_DataLayer.DsProjectTemplateTreeList.Tables.Count > 0)
            {
                DataTable dt = m_DataLayer.DsProjectTemplateTreeList.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    JsonObject node = new JsonObject();
                    node.Add("projectTemplateTreeID", ColumnText(dr, "F_ProjectTemplateTree_ID"));
                    node.Add("name", ColumnText(dr, "F_Name"));
                    node.Add("parentID", ColumnText(dr, "F_ParentID"));
                    node.Add("style", ColumnText(dr, "F_Style"));
                    node.Add("namePinYin", ColumnText(dr, "F_Name_PinYin"));
                    node.Add("price", ColumnText(dr, "F_Price"));
                    node.Add("memberID", ColumnText(dr, "F_Member_ID"));
                    node.Add("templateTypeID", ColumnText(dr, "F_TemplateType_ID"));
                    node.Add("factoryID", ColumnText(dr, "F_Factory_ID"));
                    node.Add("model", ColumnText(dr, "F_Model"));
                    node.Add("remark", ColumnText(dr, "F_Remark"));
                    node.Add("number", ColumnText(dr, "F_Number"));
                    node.Add("nickName", ColumnText(dr, "F_NickName"));
                    nodes.Add(node);
                }
            }
            JsonObject root = new JsonObject();
            root.Add("KEY_ProjectTemplate_Tree", nodes);
            return Common1.PraseJsonWriter(root);
        }

        private static string ColumnText(DataRow dr, string column)
        {
            // A missing column gives "", so every node carries all keys. DBNull values also give
            // "".
            return dr.Table.Columns.Contains(column) ? dr[column].ToString() : "";
        }

        #endregion
    }
}
