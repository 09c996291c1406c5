using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;

namespace ExcelAddIn4Scm.Components
{
    public partial class ButtonControl
    {
        private readonly List<CommandBarControl> _folderMenu = new List<CommandBarControl>();
        private readonly List<CommandBarControl> _cabinetMenu = new List<CommandBarControl>();
        private readonly List<CommandBarControl> _bomMenu = new List<CommandBarControl>();
        private readonly List<CommandBarControl> _moveMenu = new List<CommandBarControl>();
        private readonly List<CommandBarControl> _distrMenu = new List<CommandBarControl>();
        private readonly List<CommandBarControl> _summaryMenu = new List<CommandBarControl>();

        /// <summary>
        /// 在单元格（Cell，按钮名后缀1）和行（Row，后缀2）右键菜单中加入插件的菜单项
        /// </summary>
        public ButtonControl()
        {
            // CurMenuType 1 means the add-in's menu is shown; ShowMenu treats only the value 2 as
            // the plain Excel menu.
            RibbonScm r = RibbonScm.mInstance;
            CurMenuType = 1;
            // Every entry is added twice, once here (name suffix 1) and once in the Row bar
            // (suffix 2), and both get the same visibility and enabled state.
            CommandBar cell = Globals.ThisAddIn.Application.CommandBars["Cell"];
            CommandBar row = Globals.ThisAddIn.Application.CommandBars["Row"];
            // 分类（工程表）
            AddPair(ref commandBarbtnAddFolder1, ref commandBarbtnAddFolder2, cell, row, r.commandBarbtnAddFolder_Click, "", "", "新建分类", true, _folderMenu);
            AddPair(ref commandBarbtnEditFolder1, ref commandBarbtnEditFolder2, cell, row, r.commandBarbtnEditFolder_Click, "", "", "编辑分类", false, _folderMenu);
            AddPair(ref commandBarBtnCopyFolder1, ref commandBarBtnCopyFolder2, cell, row, r.commandBarbtnCopyFolder_Click, "", "", "复制分类", false, _folderMenu);
            AddPair(ref commandBarBtnPasteFolder1, ref commandBarBtnPasteFolder2, cell, row, r.commandBarbtnPasteFolder_Click, "", "", "粘贴分类", false, _folderMenu);
            AddPair(ref commandBarbtnDeleteFolder1, ref commandBarbtnDeleteFolder2, cell, row, r.commandBarbtnDeleteFolder_Click, "", "", "删除分类", false, _folderMenu);
            // 箱柜（分类表的箱柜列表）
            AddPair(ref commandBarbtnAddCabinet1, ref commandBarbtnAddCabinet2, cell, row, r.commandBarbtnAdd_Click, "AddCabinet1", "AddCabinet2", "新建箱柜", true, _cabinetMenu);
            AddPair(ref commandBarbtnInsertCabinet1, ref commandBarbtnInsertCabinet2, cell, row, r.commandBarbtnAdd_Click, "InsertCabinet1", "InsertCabinet2", "插入箱柜", false, _cabinetMenu);
            AddPair(ref commandBarbtnEditCabinet1, ref commandBarbtnEditCabinet2, cell, row, r.commandBarbtnAdd_Click, "EditCabinet1", "EditCabinet2", "编辑箱柜", false, _cabinetMenu);
            AddPair(ref commandBarBtnCutCabinet1, ref commandBarBtnCutCabinet2, cell, row, r.commandBarbtnAdd_Click, "CutCabinet1", "CutCabinet2", "剪切箱柜", false, _cabinetMenu);
            AddPair(ref commandBarBtnCopyCabinet1, ref commandBarBtnCopyCabinet2, cell, row, r.commandBarbtnAdd_Click, "CopyCabinet1", "CopyCabinet2", "复制箱柜", false, _cabinetMenu);
            AddPair(ref commandBarBtnPasteCabinet1, ref commandBarBtnPasteCabinet2, cell, row, r.commandBarbtnAdd_Click, "PasteCabinet1", "PasteCabinet2", "粘贴箱柜", false, _cabinetMenu);
            AddPair(ref commandBarbtnDeleteCabinet1, ref commandBarbtnDeleteCabinet2, cell, row, r.commandBarbtnAdd_Click, "DeleteCabinet1", "DeleteCabinet2", "删除箱柜", false, _cabinetMenu);
            AddPair(ref commandBarBtnSaveExWinnerTemplate1, ref commandBarBtnSaveExWinnerTemplate2, cell, row, r.commandBarbtnAdd_Click, "SaveExWinnerTemplate1", "SaveExWinnerTemplate2", "保存为方案", false, _cabinetMenu);
            AddPair(ref commandBarbtnLinkToFolderList1, ref commandBarbtnLinkToFolderList2, cell, row, r.commandBarbtnLinkToFolderList1_Click, "", "", "返回分类列表", false, _cabinetMenu);
            // 元件（箱柜表）
            commandBarPopupExWinnerBOM1 = AddCommandBarbtn(cell, cell.Controls.Count + 1, "", "ExWinner元件", true);
            commandBarPopupExWinnerBOM2 = AddCommandBarbtn(row, row.Controls.Count + 1, "", "ExWinner元件", true);
            _bomMenu.Add(commandBarPopupExWinnerBOM1);
            _bomMenu.Add(commandBarPopupExWinnerBOM2);
            AddPair(ref commandBarbtnIntellectInput1, ref commandBarbtnIntellectInput2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnIntellectInput_Click, "", "", "智能输入", false, null);
            AddPair(ref commandBarbtnInsertBOM1, ref commandBarbtnInsertBOM2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnInsertBOM_Click, "", "", "插入元件", false, null);
            AddPair(ref commandBarbtnCutBOM1, ref commandBarbtnCutBOM2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnCutBOM_Click, "", "", "剪切元件", false, null);
            AddPair(ref commandBarbtnCopyBOM1, ref commandBarbtnCopyBOM2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnCopyBOM_Click, "", "", "复制元件", false, null);
            AddPair(ref commandBarbtnPasteBOM1, ref commandBarbtnPasteBOM2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnPasteBOM_Click, "", "", "插入复制的元件", false, null);
            AddPair(ref commandBarbtnDeleteBOM1, ref commandBarbtnDeleteBOM2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnDeleteBOM_Click, "", "", "删除元件", false, null);
            AddPair(ref commandBarbtnSearch1, ref commandBarbtnSearch2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnSearch_Click, "", "", "云端查找", true, null);
            AddPair(ref commandBarbtnSearch_w1, ref commandBarbtnSearch_w2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnSearch_W_Click, "", "", "我的产品中查找", false, null);
            AddPair(ref commandBarbtnAddToMyProducts1, ref commandBarbtnAddToMyProducts2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnAddToMyProducts_Click, "", "", "加入我的产品", false, null);
            AddPair(ref commandBarUpdateSelect2MyProduct1, ref commandBarUpdateSelect2MyProduct2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarUpdateSelect2MyProduct_Click, "", "", "按我的产品更新价格", false, null);
            AddPair(ref commandBarbtnAppendixDiscount1, ref commandBarbtnAppendixDiscount2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnAppendixDiscount_Click, "", "", "附件折扣", true, null);
            AddPair(ref commandBarbtnUndoFormula1, ref commandBarbtnUndoFormula2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnUndoFormula_Click, "", "", "恢复公式", false, null);
            AddPair(ref commandBarBtnSaveLoopExWinnerTemplate1, ref commandBarBtnSaveLoopExWinnerTemplate2, commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2, r.commandBarbtnAdd_Click, "SaveLoopExWinnerTemplate1", "SaveLoopExWinnerTemplate2", "保存为回路方案", true, null);
            AddPair(ref commandBarbtnLinkToCabinetList1, ref commandBarbtnLinkToCabinetList2, cell, row, r.commandBarbtnLinkToCabinetList1_Click, "", "", "返回箱柜列表", false, _bomMenu);
            // 上下移动（分类行、箱柜行、元件行），按钮的Tag即按钮名（见MoveRow）
            AddPair(ref commandBarbtnMoveTop1, ref commandBarbtnMoveTop2, cell, row, MoveRow, "commandBarbtnMoveTop1", "commandBarbtnMoveTop2", "移到顶部", true, _moveMenu);
            AddPair(ref commandBarbtnMoveUp1, ref commandBarbtnMoveUp2, cell, row, MoveRow, "commandBarbtnMoveUp1", "commandBarbtnMoveUp2", "上移", false, _moveMenu);
            AddPair(ref commandBarbtnMoveDown1, ref commandBarbtnMoveDown2, cell, row, MoveRow, "commandBarbtnMoveDown1", "commandBarbtnMoveDown2", "下移", false, _moveMenu);
            AddPair(ref commandBarbtnMoveBottom1, ref commandBarbtnMoveBottom2, cell, row, MoveRow, "commandBarbtnMoveBottom1", "commandBarbtnMoveBottom2", "移到底部", false, _moveMenu);
            // 元件汇总分布表
            AddPair(ref commandBarbtnDeleteElement1, ref commandBarbtnDeleteElement2, cell, row, r.commandBarbtnDeleteElement_Click, "", "", "删除元件", true, _distrMenu);
            AddPair(ref commandBarbtnHideNoCabinet1, ref commandBarbtnHideNoCabinet2, cell, row, r.commandBarbtnHideNoCabinet_Click, "", "", "隐藏无箱柜元件", false, _distrMenu);
            AddPair(ref commandBarbtnCancelHide1, ref commandBarbtnCancelHide2, cell, row, r.commandBarbtnCancelHide_Click, "", "", "取消隐藏", false, _distrMenu);
            // 元件汇总表（元件汇总调价）：其第3、11、12列为型号、标书价、折扣，第17-19列为原名称、原型号、原生产商
            AddPair(ref commandBarbtnFitt1, ref commandBarbtnFitt2, cell, row, r.commandBarbtnAppendixFitt_Click, "", "", "同元件不同价格", true, _summaryMenu);
            AddPair(ref commandBarbtnCabinet1, ref commandBarbtnCabinet2, cell, row, r.commandBarbtnCabinet_Click, "", "", "所在箱柜", false, _summaryMenu);
            // 在插件菜单和Excel菜单之间切换
            AddPair(ref commandBarButtonResetExcel, ref commandBarButtonResetExcel2, cell, row, r.commandBarbtnReset_Click, "ResetExcel", "ResetExcel", "Excel菜单", true, null);
            AddPair(ref commandBarButtonResetExWinner, ref commandBarButtonResetExWinner2, cell, row, r.commandBarbtnReset_Click, "ResetExWinner", "ResetExWinner", "ExWinner菜单", true, null);
            // With no sheet, every group and both switch entries are hidden and both paste entries
            // are disabled. The move buttons are left as they are, because there is no target.
            ShowMenu(null, null);
        }

        /// <summary>
        /// Each entry is appended at Controls.Count + 1, so the call order is the menu order. A
        /// null group means ShowMenu does not toggle the entry through a list.
        /// </summary>
        private void AddPair(ref CommandBarButton btn1, ref CommandBarButton btn2, object menu1, object menu2, _CommandBarButtonEvents_ClickEventHandler Evt, string tag1, string tag2, string caption, bool beginGroup, List<CommandBarControl> group)
        {
            // Only menu1's type is checked, so menu2 must be the same kind of bar as menu1.
            if (menu1 is CommandBarPopup)
            {
                AddCommandBarbtn(ref btn1, (CommandBarPopup)menu1, Evt, ((CommandBarPopup)menu1).Controls.Count + 1, tag1, caption, "", beginGroup);
                AddCommandBarbtn(ref btn2, (CommandBarPopup)menu2, Evt, ((CommandBarPopup)menu2).Controls.Count + 1, tag2, caption, "", beginGroup);
            }
            else
            {
                AddCommandBarbtn(ref btn1, (CommandBar)menu1, Evt, ((CommandBar)menu1).Controls.Count + 1, tag1, caption, "", beginGroup);
                AddCommandBarbtn(ref btn2, (CommandBar)menu2, Evt, ((CommandBar)menu2).Controls.Count + 1, tag2, caption, "", beginGroup);
            }
            if (group != null)
            {
                group.Add(btn1);
                group.Add(btn2);
            }
        }

        /// <summary>
        /// 右键前（Application.SheetBeforeRightClick）：按工作表和选中行显示插件的菜单项
        /// </summary>
        public void Application_SheetBeforeRightClick(object Sh, Range Target, ref bool Cancel)
        {
            // A chart sheet gives null here and hides everything. Cancel is never set, so Excel
            // still opens the menu.
            ShowMenu(Sh as Worksheet, Target);
        }

        private void ShowMenu(Worksheet sheet, Range target)
        {
            bool project = sheet != null && !string.IsNullOrEmpty(CommonClass.GetSCMPROJECTID(sheet));
            bool cabinetList = false, bom = false;
            // The first and last row of the list the selected row moves in (folders, cabinets or a cabinet's parts).
            int first = 0, last = -1;
            string scmId = sheet == null ? null : CommonClass.GetSCMID(sheet);
            if (!string.IsNullOrEmpty(scmId))
            {
                SCMData data = SCMData.GetSCMDATA((Workbook)sheet.Parent);
                if (data != null && data.Folders.ContainsKey(scmId))
                {
                    Folder folder = data.Folders[scmId];
                    // A row inside the folder's Data_Start..Data_End is a cabinet row; any other
                    // row is looked up as a row of a cabinet's parts.
                    cabinetList = target.Row >= folder.Data_Start && target.Row <= folder.Data_End;
                    Cabinet cabinet = cabinetList ? null : Cabinet.GetByRowIndex(sheet, target.Row);
                    bom = cabinet != null;
                    if (cabinetList)
                    {
                        first = folder.Data_Start;
                        // e.g. Data_Start 5 with 3 cabinets gives rows 5–7. With no cabinets last
                        // = first - 1, so neither up nor down is enabled.
                        last = first + folder.Cabinets.Count - 1;
                    }
                    else if (bom)
                    {
                        first = cabinet.Data_Start;
                        last = first + PartRowCount(sheet, cabinet) - 1;
                    }
                }
            }
            // Runs after the folder lookup, so on a project sheet the range is always the folder
            // list.
            if (project && SCMData.GetSCMDATA((Workbook)sheet.Parent) is SCMData projectData)
            {
                first = projectData.Data_Start;
                last = first + projectData.Folders.Count - 1;
            }
            // A null target (the first call) leaves the move buttons' enabled state unchanged.
            if (target != null)
            {
                // With first 5 and last 7: row 5 can only move down, row 7 only up, row 6 both
                // ways, and row 8 neither. The defaults 0 and -1 disable all four outside a list.
                bool up = target.Row > first && target.Row <= last, down = target.Row >= first && target.Row < last;
                SetMoveBtnEnabled(up, up, down, down);
            }
            // The sheet names are compared literally; a renamed sheet loses its menu.
            bool distr = sheet != null && sheet.Name == "元件汇总分布表";
            bool summary = sheet != null && sheet.Name == "元件汇总表";
            bool exWinnerSheet = project || cabinetList || bom || distr || summary;
            // In Excel-menu mode (2) every add-in group is hidden, and on add-in sheets only the
            // entry that switches back is shown.
            bool exWinner = CurMenuType != 2;
            _folderMenu.ForEach(c => c.Visible = exWinner && project);
            _cabinetMenu.ForEach(c => c.Visible = exWinner && cabinetList);
            _bomMenu.ForEach(c => c.Visible = exWinner && bom);
            _moveMenu.ForEach(c => c.Visible = exWinner && (project || cabinetList || bom));
            _distrMenu.ForEach(c => c.Visible = exWinner && distr);
            _summaryMenu.ForEach(c => c.Visible = exWinner && summary);
            // The paste entries as the ribbon's paste buttons: only with folders or cabinets copied.
            commandBarBtnPasteFolder1.Enabled = commandBarBtnPasteFolder2.Enabled = project && ButtonControl2.SetButtonEnabledFolder(sheet, target, "buttonPasteFolder");
            commandBarBtnPasteCabinet1.Enabled = commandBarBtnPasteCabinet2.Enabled = cabinetList && ButtonControl2.SetButtonEnabledCabinet(sheet, target, "buttonPasteCabinet");
            // On an add-in sheet exactly one of the two switch entries is visible; elsewhere
            // neither is.
            commandBarButtonResetExcel.Visible = commandBarButtonResetExcel2.Visible = exWinner && exWinnerSheet;
            commandBarButtonResetExWinner.Visible = commandBarButtonResetExWinner2.Visible = !exWinner && exWinnerSheet;
        }
    }
}
