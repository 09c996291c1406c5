/*
 * Reacts to cell edits in the add-in's workbooks by turning typed rows into structural changes.
 * Application_SheetChange routes each change by sheet type. On a project summary sheet,
 * ProjectSheetChangeMutiRow rejects edits that span different areas, creates categories from new
 * rows, renames worksheets when category names change, or refreshes the project tree. On a
 * category sheet, AddCabinetFromRowData turns new rows below the cabinet list into cabinets. Each
 * structural path reads the typed values, then calls Undo so the raw edit is gone before the
 * add-in writes the real content. RibbonScm.mInstance.IsUpdataBackground is shared state: the
 * rename and new-category paths set it while they write, and the handler returns at once while it
 * is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;
using log4net;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Properties;
using System.Windows.Forms;
using AdjustPriceControl;

namespace ExcelAddIn4Scm.Components
{
    /// <summary>
    /// 当单元格发生变化时的表格信息更新类
    /// </summary>
    public class SheetChangeHelper
    {
        /// <summary>
        /// Shared logger; the handler and AddCabinetFromRowData write caught exceptions here
        /// instead of letting them reach Excel.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(SheetChangeHelper));

        /// <summary>
        /// 定位行
        /// </summary>
        private static int preRowIndex = 0;
        /// <summary>
        /// 定位列
        /// </summary>
        private static int preColumnIndex = 0;

        #region 方法

        /// <summary>
        /// 单元格修改（Application.SheetChange）：工程表的分类行新增或改名，分类表箱柜列表下新填的行新增柜体；
        /// 插件自己在后台写表时不处理
        /// </summary>
        public static void Application_SheetChange(object Sh, Range Target)
        {
            // The add-in's own writes, and its Undo calls made while this flag is set, fire
            // SheetChange again. Returning here stops those changes from being handled as user
            // edits and re-entering the same path.
            if (RibbonScm.mInstance.IsUpdataBackground)
            {
                return;
            }
            try
            {
                // Sh arrives as object. The as-cast yields null for anything that is not a
                // Worksheet, and later checks rely on that null.
                Worksheet sheet = Sh as Worksheet;
                // A cell typed on the sheet of an open 元件分布调价 / 元件汇总调价 window: that window's 更新 has edits to write back.
                RibbonScm ribbon = RibbonScm.mInstance;
                // Only flags the window as edited and does not return, so the same change still
                // goes through the routing below. A window that is closed or disposed is skipped.
                if (sheet != null && sheet.Name == "元件汇总分布表" && ribbon._frmAdjustBomByDistr != null && !ribbon._frmAdjustBomByDistr.IsDisposed)
                {
                    ribbon._frmAdjustBomByDistr.IsEdited = true;
                }
                if (sheet != null && sheet.Name == "元件汇总表" && ribbon._frmAdjustBomProjectClass != null && !ribbon._frmAdjustBomProjectClass.IsDisposed)
                {
                    ribbon._frmAdjustBomProjectClass.IsEdited = true;
                }
                SCMData data = SCMData.GetSCMDATA();
                // No structural handling without both a worksheet and loaded SCM data. The edited
                // flags above are still set in that case.
                if (sheet == null || data == null)
                {
                    return;
                }
                string scmId = CommonClass.GetSCMID(sheet);
                // A non-empty project id marks the project summary sheet. It is tested first, so a
                // sheet carrying both ids is treated as a project sheet.
                if (!string.IsNullOrEmpty(CommonClass.GetSCMPROJECTID(sheet)))
                {
                    ProjectSheetChangeMutiRow(sheet, Target);
                }
                else if (!string.IsNullOrEmpty(scmId) && data.Folders.ContainsKey(scmId))
                {
                    Folder folder = data.Folders[scmId];
                    // Accepts only ranges lying wholly below the existing cabinets and not past
                    // Data_End. Example: Data_Start 10, 4 cabinets, Data_End 50 accepts rows 14 to
                    // 50. An edit touching row 13, an existing cabinet, is ignored.
                    if (Target.Row >= folder.Data_Start + folder.Cabinets.Count && Target.Row + Target.Rows.Count - 1 <= folder.Data_End)
                    {
                        // Fee type and formula come from the first T_ProjectEx row and are passed
                        // to every cabinet created from this edit.
                        ProjectExDTO projectExDTO = new ProjectExDTO(CommonClass.GetSCMDATA2().Tables["T_ProjectEx"].Rows[0]);
                        AddCabinetFromRowData(sheet, Target, projectExDTO.F_FeeType, projectExDTO.F_FeeFormula);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. That includes exceptions from the new-category path,
                // which has no catch of its own.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 新增行新增柜体-信息同步修改
        /// </summary>
        /// <param name="Sh">当前工作表</param>
        /// <param name="Target">被修改的范围</param>
        private static void AddCabinetFromRowData(Worksheet Sh, Range Target, string F_FeeType, string F_FeeFormula)
        {
            // Rows are read before the Undo below, because after it the cells no longer hold the
            // typed values.
            List<RibbonScm.CabinetInfoArgs> listCabinet = new List<RibbonScm.CabinetInfoArgs>();
            RibbonScm.CabinetInfoArgs cabinetInfo;
            foreach (Range row in Target.Rows)
            {
                cabinetInfo = new RibbonScm.CabinetInfoArgs();
                // Blank rows are skipped, so listCabinet can hold fewer entries than Target has
                // rows.
                if (GetNewCabinetData(row, cabinetInfo))
                {
                    listCabinet.Add(cabinetInfo);
                }
            }
            // Removes the raw typed rows so frm_AddCabinet can write each cabinet in the add-in's
            // own layout. Calculate refreshes formulas after the undo.
            Globals.ThisAddIn.Application.Undo();
            Globals.ThisAddIn.Application.Calculate();

            Workbook tempWorkbook = null;
            try
            {
                // One template workbook is opened for the whole batch and shared by every
                // frm_AddCabinet call. The finally block closes it even when a call fails.
                tempWorkbook = RibbonScm.mInstance.OpenTemplate(true);

                for (int i = 0; i < listCabinet.Count; i++)
                {
                    // Progress is scaled to 20. With 4 cabinets the steps are 5, 10, 15, 20, and
                    // with 3 they are 6, 13, 20 (integer division).
                    ConfigCache._ExcelHelper.SetStatusProgress((i + 1) * 20 / listCabinet.Count);//进度条
                    // The i-th collected cabinet is placed at Target.Row + i. Its position in the
                    // list decides the row, not the row it was typed on.
                    RibbonScm.mInstance.frm_AddCabinet(listCabinet[i], Target.Row + i, (Workbook)Sh.Parent, Sh, tempWorkbook, F_FeeType, F_FeeFormula);
                }
            }
            catch (Exception ex)
            {
                // A failing cabinet stops the rest of the batch. The user sees the message and the
                // exception is logged.
                ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, ex.Message);
                log.Error(ex);
            }
            finally
            {
                //恢复Workbook窗体的初始状态
                RibbonScm.CloseTemplate(tempWorkbook);
                // Runs whether the batch succeeded or not, so the status bar leaves the progress
                // state.
                RibbonScm.mInstance.SetExcelStatusBarText();
            }
        }

        /// <summary>
        /// 根据单元格信息获得柜体信息（用于新增）
        /// </summary>
        /// <param name="range">被修改的单元格</param>
        /// <returns></returns>
        private static bool GetNewCabinetData(Range range, RibbonScm.CabinetInfoArgs arg)
        {
            //检查该行所有值是否为空
            bool isNull = true;
            // Scans only the cells of the changed row segment. An edit anywhere else in the entire
            // row does not count.
            foreach (Range item in range.Cells)
            {
                // Cells in column 1 are not counted when deciding whether the row is empty.
                if (item.Column != FolderColumn.indexColumn && item.Value != null && item.Value.ToString().Trim() != "")
                {
                    isNull = false;
                    break;
                }
            }
            if (isNull)
            {
                // False tells the caller to skip this row. arg is left unfilled.
                return false;
            }

            // Fields are read from fixed FolderColumn positions on the whole row, not from the
            // edited segment. A row edited in only one column still yields a full cabinet record.
            Range entireRow = range.EntireRow;

            // Single quotes in the code are replaced with double quotes before the value is
            // stored.
            if (((Range)entireRow.Cells[1, FolderColumn.nameColumn]).Value2 != null)
                arg.Code = ((Range)entireRow.Cells[1, FolderColumn.nameColumn]).Value2.ToString().Replace("'", "\"");
            else
                arg.Code = "";

            if (((Range)entireRow.Cells[1, FolderColumn.modelColumn]).Value2 != null)
                arg.Model = ((Range)entireRow.Cells[1, FolderColumn.modelColumn]).Value2.ToString();
            else
                arg.Model = "";

            if (((Range)entireRow.Cells[1, FolderColumn.name2Column]).Value2 != null)
                arg.Name = ((Range)entireRow.Cells[1, FolderColumn.name2Column]).Value2.ToString();
            else
                arg.Name = "";

            if (((Range)entireRow.Cells[1, FolderColumn.sizeColumn]).Value2 != null)
                arg.Size = ((Range)entireRow.Cells[1, FolderColumn.sizeColumn]).Value2.ToString();
            else
                arg.Size = "";

            // Blank unit defaults to "台" and blank quantity defaults to "1". Other blank fields
            // become empty strings.
            if (((Range)entireRow.Cells[1, FolderColumn.unitColumn]).Value2 != null)
                arg.Unit = ((Range)entireRow.Cells[1, FolderColumn.unitColumn]).Value2.ToString();
            else
                arg.Unit = "台";

            if (((Range)entireRow.Cells[1, FolderColumn.numColumn]).Value2 != null)
                arg.Number = ((Range)entireRow.Cells[1, FolderColumn.numColumn]).Value2.ToString();
            else
                arg.Number = "1";

            if (((Range)entireRow.Cells[1, FolderColumn.remarkColumn]).Value2 != null)
                arg.Remark = ((Range)entireRow.Cells[1, FolderColumn.remarkColumn]).Value2.ToString();
            else
                arg.Remark = "";

            // True means at least one non-index cell of the segment held non-blank text.
            return true;
        }

        /// <summary>
        /// 根据单元格信息获得项目汇总表信息（用于修改）
        /// </summary>
        /// <param name="Sh">工作表</param>
        /// <param name="Target">被修改的单元格</param>
        private static void ProjectSheetChangeMutiRow(Worksheet Sh, Range Target)
        {
            //更新当前对象
            DataSet ds = CommonClass.GetSCMDATA2();
            // Data_Start, Data_End and Folders.Count define the category area. Existing categories
            // fill the first Folders.Count rows from Data_Start, and rows after them up to
            // Data_End are free for new categories.
            SCMData sCMData = SCMData.GetSCMDATA();

            // Both DTOs are built from row 0 of their tables, so each table must hold at least one
            // row when this runs.
            ProjectInfoDTO projectDTO = new ProjectInfoDTO(ds.Tables["T_ProjectInfo"].Rows[0]);
            projectDTO.F_FileName = ds.Tables["T_ProjectInfo"].Rows[0]["F_FileName"].ToString();
            ProjectExDTO projectExDTO = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);
            if (projectExDTO != null)
            {
                // Rejects a range that starts above Data_Start and reaches into the data area.
                // Undo removes the whole edit.
                if (Target.Row < sCMData.Data_Start && Target.Row + Target.Rows.Count - 1 >= sCMData.Data_Start)
                {
                    MessageBox.Show("不可以同时修改汇总表信息与汇总表明细！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Globals.ThisAddIn.Application.Undo();
                    Globals.ThisAddIn.Application.Calculate();
                }
                else if (Target.Row <= sCMData.Data_End && Target.Row + Target.Rows.Count - 1 > sCMData.Data_End)
                {
                    MessageBox.Show("不可以同时修改汇总表信息与汇总表明细！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Globals.ThisAddIn.Application.Undo();
                    Globals.ThisAddIn.Application.Calculate();
                }
                else if (Target.Row < sCMData.Data_Start + sCMData.Folders.Count && Target.Row + Target.Rows.Count - 1 >= sCMData.Data_Start + sCMData.Folders.Count)
                {
                    MessageBox.Show("不可以同时修改并新增分类！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Globals.ThisAddIn.Application.Undo();
                    Globals.ThisAddIn.Application.Calculate();
                }
                else if (Target.Row >= sCMData.Data_Start && Target.Row + Target.Rows.Count - 1 <= sCMData.Data_End)
                {
                    //新增分类
                    if (Target.Row - sCMData.Data_Start + 1 > sCMData.Folders.Count)
                    {
                        #region 批量粘贴时，不进行任何更新
                        //批量粘贴时，不进行任何更新
                        if (Target.Count % 16384 == 0)
                        {
                            return;
                        }
                        #endregion
                        #region 单个单元格被清空时，不进行任何更新
                        if (Target.Rows.Count == 1 && Target.Columns.Count == 1 && (Target.Value == null || Target.Value.ToString() == ""))
                        {
                            return;
                        }
                        #endregion
                        #region 修改

                        #region 检查分类隔离符是否合法
                        //获取所有分类名称表
                        List<string> lstAllFolderName = new List<string>();
                        // Names of every sheet in the active workbook, lower-cased and trimmed,
                        // for a case-insensitive duplicate check.
                        foreach (Worksheet item in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                        {
                            lstAllFolderName.Add(item.Name.ToLower().Trim());
                        }

                        //有效分类编号
                        List<int> lstRightFolderIndex = new List<int>();
                        //有效分类名称
                        List<string> lstRightFolderName = new List<string>();
                        //行号
                        int rowIndex = 1;
                        // rowIndex is the 1-based position of each row within Target. It advances
                        // for blank rows too, so it stays usable with Target.Rows[...] later.
                        foreach (Range rg in Target.Rows)
                        {
                            //根据数据校验是否为空
                            string F_Name = "";
                            if (GetNewFolderData(rg, ref F_Name))
                            {
                                // A name reduced to nothing by FilterSpecial is refused. Any
                                // failing row undoes the whole edit and stops, so no category from
                                // this paste is created.
                                if (PrivUtilTools.FilterSpecial(F_Name) == string.Empty)
                                {
                                    Globals.ThisAddIn.Application.Undo();
                                    Globals.ThisAddIn.Application.Calculate();
                                    PrivUtilTools.MessageBoxShowInformation("名称输入格式有误，必须包含至少一个字母或数字");
                                    return;
                                }
                                else if (lstAllFolderName.Contains(PrivUtilTools.FilterSpecial(F_Name).ToLower().Trim()))
                                {
                                    Globals.ThisAddIn.Application.Undo();
                                    Globals.ThisAddIn.Application.Calculate();
                                    // The list grows with each accepted name below, so two
                                    // identical names in one paste are also caught.
                                    PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "存在同名工作表！");
                                    return;
                                }
                                else if (F_Name.Contains("\\") || F_Name.Contains("/") || F_Name.Contains(":") || F_Name.Contains("*") || F_Name.Contains("?") || F_Name.Contains("<") || F_Name.Contains(">") || F_Name.Contains("|") || F_Name.Length > 31)
                                {
                                    Globals.ThisAddIn.Application.Undo();
                                    Globals.ThisAddIn.Application.Calculate();
                                    PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "分类名最多31个字符，且不能包含\\ / : * ? < > | 中的任意字符");
                                    return;
                                }
                                else
                                {
                                    lstAllFolderName.Add(F_Name.ToLower().Trim());
                                    lstRightFolderName.Add(F_Name.Trim());
                                    lstRightFolderIndex.Add(rowIndex);
                                }
                            }
                            rowIndex++;
                        }

                        #endregion


                        Workbook tempWorkbook = null;
                        try
                        {
                            //通知SCM函数状态为批量操作中
                            RibbonScm.mInstance.IsUpdataBackground = true;

                            //UnDo批量更新
                            Globals.ThisAddIn.Application.Undo();
                            Globals.ThisAddIn.Application.Calculate();
                            //后台批量创建文件
                            Workbook home = Globals.ThisAddIn.Application.ActiveWorkbook;
                            Worksheet homeSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                            tempWorkbook = RibbonScm.mInstance.OpenTemplate(true);
                            for (int i = 0; i < lstRightFolderIndex.Count; i++)
                            {
                                ConfigCache._ExcelHelper.SetStatusProgress((i + 1) * 20 / lstRightFolderIndex.Count);//进度条
                                // Each accepted name is paired with its original row in Target
                                // through lstRightFolderIndex.
                                RibbonScm.mInstance.AddFolder(lstRightFolderName[i], home, homeSheet, (Range)Target.Rows[lstRightFolderIndex[i]], tempWorkbook);
                                // Brings the project workbook back to the front before the cabinet
                                // step.
                                home.Activate();//隐藏时的处理
                                RibbonScm.mInstance.frm_AddCabinet(tempWorkbook, false, projectExDTO.F_FeeType, projectExDTO.F_FeeFormula);
                            }
                        }
                        finally
                        {
                            //恢复Workbook窗体的初始状态
                            RibbonScm.CloseTemplate(tempWorkbook);
                            //更新单价栏目状态
                            FormulaGroup defaultFormulaGroup = ProjectFeeHelper.GetFormulaGroupList().Find(x => x.IsDefault == "1");
                            if (defaultFormulaGroup != null)
                            {
                                string scmGuid = CommonClass.GetSCMID(Globals.ThisAddIn.Application.ActiveSheet);
                                if (scmGuid != null)
                                {
                                    object[,] Formula = UpdateFormulaTable.GetFormula(defaultFormulaGroup.Guid);
                                    RibbonScm.mInstance.SetFeeColumnVisible(null, Globals.ThisAddIn.Application.ActiveSheet, Formula);
                                }
                            }
                            RibbonScm.mInstance.IsUpdataBackground = false;
                            RibbonScm.mInstance.SetExcelStatusBarText();
                            // Recomputes button states from the current sheet and selection, after
                            // the background flag is cleared.
                            RibbonScm.mInstance._buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Range)Globals.ThisAddIn.Application.Selection);
                        }
                        #endregion
                    }
                    else if (Target.Row + Target.Rows.Count - 1 - sCMData.Data_Start + 1 <= sCMData.Folders.Count)//修改分类
                    {
                        #region 检查分类隔离符是否合法
                        // Column 2 holds the category name, which is also the worksheet name. This
                        // reads the new value before the undo. If that cell is empty, the edit is
                        // undone.
                        object nameValue = ((Range)Sh.Cells[Target.Row, ProjectColumn.nameColumn]).Value2;
                        if (nameValue == null)
                        {
                            Globals.ThisAddIn.Application.Undo();
                            Globals.ThisAddIn.Application.Calculate();
                            return;
                        }
                        string sheetName = nameValue.ToString();
                        // Only the name in the first row of Target is checked here.
                        if (sheetName.Contains("\\") || sheetName.Contains("/") || sheetName.Contains(":") || sheetName.Contains("*") || sheetName.Contains("?") || sheetName.Contains("<") || sheetName.Contains(">") || sheetName.Contains("|") || sheetName.Length > 31)
                        {
                            Globals.ThisAddIn.Application.Undo();
                            Globals.ThisAddIn.Application.Calculate();
                            ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "分类名最多31个字符，且不能包含\\ / : * ? < > | 中的任意字符");
                            return;
                        }
                        #endregion


                        //重命名工作表
                        Dictionary<int, string> nameList = new Dictionary<int, string>();
                        //一次只改一行
                        if (Target.Rows.Count == 1)
                        {
                            // Target.Column is the first column of the range, so names are
                            // collected only when the edit starts in column 1 or 2. An edit
                            // further right renames nothing.
                            if (Target.Column <= 2 && ((Range)Sh.Cells[Target.Row, ProjectColumn.nameColumn]).Value2 != null)
                                nameList.Add(Target.Row, ((Range)Sh.Cells[Target.Row, ProjectColumn.nameColumn]).Value2.ToString());
                        }
                        else
                        {
                            if (Target.Column <= 2)
                            {
                                for (int i = Target.Row; i < Target.Row + Target.Rows.Count; i++)
                                {
                                    if (((Range)Sh.Cells[i, ProjectColumn.nameColumn]).Value2 != null)
                                        nameList.Add(i, ((Range)Sh.Cells[i, ProjectColumn.nameColumn]).Value2.ToString());
                                }
                            }
                        }
                        //通知SCM函数状态为批量操作中
                        Range tar = (Range)Globals.ThisAddIn.Application.Selection;
                        // The selection position is kept in the static fields so it can be
                        // restored after Undo moves it. 0 means nothing to restore.
                        if (tar != null)
                        {
                            preRowIndex = tar.Row;
                            preColumnIndex = tar.Column;
                        }
                        else
                        {
                            preRowIndex = 0;
                            preColumnIndex = 0;
                        }
                        RibbonScm.mInstance.IsUpdataBackground = true;

                        // After Undo the name cells show the old names again. The rename loop
                        // below depends on that to find which sheet each row refers to.
                        Globals.ThisAddIn.Application.Undo();
                        Globals.ThisAddIn.Application.Calculate();

                        try
                        {
                            //不进行移动的工作表重命名
                            foreach (Worksheet sht in ((Workbook)Sh.Parent).Worksheets)
                            {
                                foreach (KeyValuePair<int, string> kv in nameList)
                                {
                                    // Compares each sheet name with the old name now in the cell.
                                    // On a match the sheet gets the new name, and the inner loop
                                    // stops for that sheet.
                                    if (sht.Name == ((Range)Sh.Cells[kv.Key, ProjectColumn.nameColumn]).Value2)
                                    {
                                        sht.Name = kv.Value;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed rename, such as one Excel refuses, is only shown to the
                            // user. Sheets renamed before the failure keep their new names.
                            ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, ex.Message);
                        }


                        if (preRowIndex != 0 && preColumnIndex != 0)
                            ((Range)Sh.Cells[preRowIndex, preColumnIndex]).Select();
                        RibbonScm.mInstance.IsUpdataBackground = false;
                        return;
                    }
                }
                else
                {
                    // Edits above the data area touch project information. Edits below Data_End
                    // are not handled.
                    if (Target.Row < sCMData.Data_Start)//修改项目信息
                    {
                        // F_Name_Cell holds the address of the project-name cell on this sheet.
                        // The tree is refreshed only when the edited rows include that cell's row.
                        Range tarRng = ((_Worksheet)Sh).get_Range(ds.Tables["T_ProjectEx"].Rows[0]["F_Name_Cell"]);

                        if (Target.Row <= tarRng.Row && Target.Row + Target.Rows.Count - 1 >= tarRng.Row)
                        {
                            RibbonScm.mInstance.ReflushTreeProject();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据单元格信息获得分类信息（用于新增）
        /// </summary>
        /// <param name="range">被修改的单元格</param>
        /// <param name="F_Name">分类名称</param>
        /// <returns></returns>
        private static bool GetNewFolderData(Range range, ref string F_Name)
        {
            //检查该行所有值是否为空
            bool isNull = true;
            // Unlike the cabinet check, every cell of the segment counts, column 1 included.
            foreach (Range item in range.Cells)
            {
                if (item.Value != null && item.Value.ToString().Trim() != "")
                {
                    isNull = false;
                    break;
                }
            }
            if (isNull)
            {
                return false;
            }

            // The category name always comes from column 2 of the entire row. The result can be
            // empty when only other cells were filled, and the method still returns true.
            F_Name = (((Range)range.EntireRow.Cells[1, 2]).Value2 != null ? ((Range)range.EntireRow.Cells[1, 2]).Value2.ToString() : "");
            // With the month-day format, Excel has stored a date, so Value2 is a serial number.
            // The displayed text is used instead: "3月5日" becomes "3-5".
            if (F_Name != "" && ((Range)range.EntireRow.Cells[1, 2]).NumberFormat == "m\"月\"d\"日\"")
            {
                F_Name = ((Range)range.EntireRow.Cells[1, 2]).Text.ToString().Replace("月", "-").Replace("日", "");
            }

            return true;
        }

        /// <summary>
        /// 检查一个字符是否为数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool IsNumber(string str)
        {
            // Matches digits, an optional dot, then optional digits. "12", "12." and "12.5" pass,
            // while ".5", "-1" and "" fail.
            System.Text.RegularExpressions.Regex regx = new System.Text.RegularExpressions.Regex("^\\d+[.]?\\d*$");
            System.Text.RegularExpressions.Match mth = regx.Match(str);
            return mth.Success;
        }
        #endregion
    }
}
