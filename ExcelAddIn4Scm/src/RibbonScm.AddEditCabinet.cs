/*
 * Adds and edits cabinet rows on the active worksheet from ribbon buttons. GetActiveCabinetRow
 * turns the active cell into a row inside or just after the sheet folder's cabinet block. The add
 * handler uses that row as the insert point, and the edit handler uses it to read the cabinet's
 * data back from the sheet. Adding fills default inputs, opens a template workbook and hands
 * everything to frm_AddCabinet, closing the template afterwards. Editing serializes the cabinet
 * with SetCabinetInfo and shows a modal dialog whose AddCabinet event goes to frm_EditCabinetThis.
 */
using System;
using Microsoft.Win32;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration;
using Velnera.Utils;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using Velnera.Common;
using Velnera.Common.DTO;
using System.Windows.Threading;
using System.Windows.Forms;
using NetServ.Net.Json;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// Keeps the active row when it falls in the half-open block [Data_Start, Data_Start +
        /// count). Otherwise it finds the cabinet at that row and maps its ID to its position in
        /// the list. If there is no cabinet there, it returns the first row after the block.
        /// Example: with Data_Start 5 and 3 cabinets, row 6 returns 6, and a row with no cabinet
        /// returns 8.
        /// </summary>
        public int GetActiveCabinetRow()
        {
            string SCMID = Common.CommonClass.GetSCMID(Globals.ThisAddIn.Application.ActiveSheet);
            SCMData scmDATA = SCMData.GetSCMDATA();
            Folder folder = scmDATA.Folders[SCMID];
            int count = folder.Cabinets.Count;
            int Row = Globals.ThisAddIn.Application.ActiveCell.Row;
            if (Row >= folder.Data_Start && Row < folder.Data_Start + count)
            {
            	return Row;
            }
            Cabinet cabinet = Cabinet.GetByRowIndex(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.ActiveCell.Row);
            if(cabinet != null)
            {
            	// If the cabinet's ID is absent from CabinetsIDList, IndexOf yields -1 and the
            	// result is Data_Start - 1.
            	return folder.Data_Start + folder.CabinetsIDList.IndexOf(cabinet.F_ProjectTree_ID);
            }
            else
            {
            	return folder.Data_Start + count;
            }
        }

        public void buttonAddCabinet_Click(IRibbonControl ribbonControl)
        {
            // The action is logged before any precondition check, so refused attempts are logged
            // too.
            UserActionLog.InsertUserActionLog("新建箱柜", 1);
			
            if(Globals.ThisAddIn.Application.ActiveWorkbook == null)
        	{
        		Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
        		return;
        	}
            ConfigCache._ExcelHelper.ResetEntryMode();
			if (GetButton_Enabled("buttonAddCabinet") == false)
			{
				return;
			}

            ConfigCache._ExcelHelper.ResetEntryMode();
            // Pending window messages are processed before IsEdit checks whether a cell is still
            // being edited.
            System.Windows.Forms.Application.DoEvents();
            if (ConfigCache._ExcelHelper.IsEdit())
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                
                return;
            }
            Workbook myWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet activeWorksheet = Globals.ThisAddIn.Application.ActiveSheet;
            // AutoFilter is switched off before the target row is computed and the cabinet
            // inserted.
            if (activeWorksheet.AutoFilterMode)
            {
                activeWorksheet.AutoFilterMode = false;
            }
            // When _insertCabinetBefore is set, the target moves up one row. Example: a resolved
            // row of 8 becomes 7.
            int row = GetActiveCabinetRow() - (_insertCabinetBefore ? 1 : 0);
            ConfigCache._ExcelHelper.ResetEntryMode();
            CabinetInfoArgs frmInput = new CabinetInfoArgs();

            ProjectTreeDTO ptDTO = new ProjectTreeDTO();
            // Each chained assignment gives the DTO and the form input the same default value. The
            // unit defaults to the one shown and the quantity to "1".
            ptDTO.F_Name = frmInput.Code = "";
            ptDTO.F_Name2 = frmInput.Name = "";
            ptDTO.F_Model = frmInput.Model = "";
            ptDTO.F_Unit = frmInput.Unit = "台";
            ptDTO.F_Size = frmInput.Size = "";
            ptDTO.F_Remark = frmInput.Remark = "";
            ptDTO.F_Number = frmInput.Number = "1";
            frmInput.IncludeBom = true;
            frmInput.cabinet = ptDTO;
            // The empty code is replaced with a generated name, which is also kept in addName.
            frmInput.Code = ProjectTreeSrv.GetNewName(activeWorksheet);
            addName = frmInput.Code;
            IsUpdataBackground = true;
            Workbook templateWorkbook = null;
            try
            {
                templateWorkbook = OpenTemplate(true);
                // Fee type and formula come from the first row of T_ProjectEx. If that table or
                // row is missing, the exception is reported by the catch below.
                ProjectExDTO eDTO = new ProjectExDTO(CommonClass.GetSCMDATA2(myWorkbook).Tables["T_ProjectEx"].Rows[0]);
                frm_AddCabinet(frmInput, row, myWorkbook, activeWorksheet, templateWorkbook, eDTO.F_FeeType, eDTO.F_FeeFormula);
            }
            catch (Exception ex)
            {
                PrivUtilTools.MessageBoxShowWarning(this, ex.Message);
                log.Error(ex);
            }
            finally
            {
                // Runs even when adding fails; templateWorkbook is still null if OpenTemplate
                // threw.
                CloseTemplate(templateWorkbook);
            }
            // Reached after a failure as well, because the catch above swallows the exception.
            IsUpdataBackground = false;
        }

        /// <summary>
        /// Builds {"KEY_CabinetInfo":[{...}]} with the DTO's fields and IsHaveBOM set to 1 or 0.
        /// Any exception yields an empty string.
        /// </summary>
        public string SetCabinetInfo(ProjectTreeDTO cabinetDTO,Cabinet cabinet)
        {
            try
            {
                JsonObject root = new JsonObject();
                JsonArray cabinetArray = new JsonArray();
                JsonObject cabinetObj = new JsonObject();
                cabinetObj.Add("F_Name", cabinetDTO.F_Name);
                cabinetObj.Add("F_Unit", cabinetDTO.F_Unit);
                cabinetObj.Add("F_Remark", cabinetDTO.F_Remark);
                cabinetObj.Add("F_Number", cabinetDTO.F_Number);
                cabinetObj.Add("F_Name2", cabinetDTO.F_Name2);
                cabinetObj.Add("F_Model", cabinetDTO.F_Model);
                cabinetObj.Add("F_Size", cabinetDTO.F_Size);
                if (ProjectTreeSrv.HaveBOM(cabinet))
                {
                    cabinetObj.Add("IsHaveBOM", 1);
                }
                else
                {
                    cabinetObj.Add("IsHaveBOM", 0);
                }
                cabinetObj.Add("F_isShow", cabinetDTO.F_isShow);
                cabinetArray.Add(cabinetObj);
                root.Add("KEY_CabinetInfo", cabinetArray);
                string jsonResult = Common1.PraseJsonWriter(root);
                return jsonResult;
            }
            catch
            {
                return "";
            }
        }

        public void buttonEditCabinet_Click(IRibbonControl ribbonControl)
        {
            if(Globals.ThisAddIn.Application.ActiveWorkbook == null)
        	{
        		Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
        		return;
        	}
            ConfigCache._ExcelHelper.ResetEntryMode();
            if (ConfigCache._ExcelHelper.IsEdit())
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("文档处于单元格编辑状态，不能进行其他操作，请先按{ESC}退出编辑状态");
                return;
            }
            Worksheet activeWorksheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            // The selection check is skipped when ribbonControl is null, so code can call this
            // handler directly.
            if (ribbonControl != null && !ButtonControl2.SetButtonEnabledCabinet(activeWorksheet, Globals.ThisAddIn.Application.Selection, "buttonEditCabinet"))
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请先选择一个箱柜！");
                return;
            }
            string SCMID = Common.CommonClass.GetSCMID(activeWorksheet); 
            if (string.IsNullOrEmpty(SCMID))
		    {
			    return;
		    }
            int row = GetActiveCabinetRow();
            SCMData scmDATA = SCMData.GetSCMDATA();
            Folder folder = scmDATA.Folders[SCMID];
            // Value2 and Formula read the whole folder range as two-dimensional arrays for
            // GetCabinetDTO.
            object[,] oRanges = folder.DataName.RefersToRange.Value2;
            object[,] oRanges2 = folder.DataName.RefersToRange.Formula;
            // The sheet row becomes a zero-based cabinet index. Example: row 7 with Data_Start 5
            // gives 2.
            ProjectTreeDTO cabinetDTO = ProjectTreeExSrv.GetCabinetDTO(row - folder.Data_Start, folder, oRanges, oRanges2);
            if (cabinetDTO == null)
            {
                return;
            }
            string info = SetCabinetInfo(cabinetDTO, scmDATA.CabinetsDic[cabinetDTO.F_ProjectTree_ID]);
            frmCabinetInfo2 frmCabinetInfo2 = new frmCabinetInfo2(false,info);
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                frmCabinetInfo2.cabinet = cabinetDTO;
                // The handler is attached before ShowDialog blocks, and the dialog is disposed in
                // finally even if showing it throws.
                frmCabinetInfo2.AddCabinet += this.frm_EditCabinetThis;
                frmCabinetInfo2.ShowDialog();
            }
            finally
            {
                frmCabinetInfo2.Dispose();
            }
        }
    }
}
