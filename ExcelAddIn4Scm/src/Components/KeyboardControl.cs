/*
 * Decides how Ctrl+C and Ctrl+V are handled in the quote workbook, using a keyboard hook that is
 * installed only on some Excel versions. Ctrl+C records the current selection in CopiedRange and
 * lets Excel copy as usual. Ctrl+V is left to Excel for auto-complete, the product tab, cell
 * editing or a BOM paste. Otherwise the top row of the selection must lie inside the data rows of
 * the sheet's cabinet or project record. In that case a values-only paste replaces Excel's paste.
 * RollbackData and IsPasteSpecial are set only while that paste runs.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using log4net;
using Velnera.Utils;
using Velnera.Common.DTO;
using System.Data;
namespace ExcelAddIn4Scm.Components
{
    public class KeyboardControl
    {
        /// <summary>
        /// True only while this class is running a values-only paste. It is reset once the paste
        /// is handled or skipped.
        /// </summary>
        public bool IsPasteSpecial = false;

        /// <summary>
        /// Shared logger for every hook callback. Errors are logged here and swallowed, so a
        /// failure never reaches Excel's key processing.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ExcelHelper));
        /// <summary>
        /// Stays null when the version check fails or construction throws, and then no key handling
        /// happens at all.
        /// </summary>
        private KeyboardHookListener k_keyListener;
        private RibbonScm _ribbonScm;

        /// <summary>
        /// The selection at the last Ctrl+C, or null when no sheet was active or reading it failed;
        /// it is used to copy the source again after a paste.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range CopiedRange = null;

        /// <summary>
        /// Snapshot of the sheet's used range taken just before a values-only paste.
        /// </summary>
        public class RollbackDataClass
        {
            /// <summary>
            /// Row and column counts of the used range when the snapshot was taken; they give the
            /// size of Data.
            /// </summary>
            public int RowsCount;
            public int ColumnsCount;
            /// <summary>
            /// The used range's Formula array as Excel returns it, cloned so later changes to the
            /// sheet do not alter it.
            /// </summary>
            public object[,] Data;
        }

        /// <summary>
        /// Not null only while a paste is in progress; it is cleared once the paste is done.
        /// </summary>
        public RollbackDataClass RollbackData = null;

        public KeyboardControl(RibbonScm ribbonScm)
        {
            _ribbonScm = ribbonScm;
            try
            {


                // The hook is installed only when Application.Version starts with "12.", "14." or
                // "15."; any other version leaves the shortcuts entirely to Excel.
                if (Globals.ThisAddIn.Application.Version.StartsWith("12.") || Globals.ThisAddIn.Application.Version.StartsWith("14.") || Globals.ThisAddIn.Application.Version.StartsWith("15."))
                {
                    k_keyListener = new KeyboardHookListener(new AppHooker());
                    k_keyListener.Enabled = true;
                    // Subscribed after Enabled is set, so key presses reach k_keyListener_KeyDown
                    // from this point on.
                    k_keyListener.KeyDown += new KeyEventHandler(k_keyListener_KeyDown);
                }

            }
            catch (System.Exception ex)
            {
                log.Error(ex);
            }
        }

        private void k_keyListener_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                // Equality means Ctrl must be the only modifier held, so Ctrl+Shift+V or
                // Ctrl+Alt+C skip all of this handling.
                if (Control.ModifierKeys == Keys.Control)
                {
                    if (e.KeyCode == Keys.C)//ctrl+c
                    {
                        try
                        {
                            #region ctrl+C保存选取区域（主程序里禁止了选择范围外的操作,配置文件里，dq123界面的复制粘贴也不在此方法中。）
                            // Cleared first so a failed read below cannot leave an older range
                            // behind.
                            this.CopiedRange = null;
                            Worksheet sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                            if (sheet != null)
                            {
                                CopiedRange = (Microsoft.Office.Interop.Excel.Range)sheet.Application.Selection;
                            }
                            #endregion
                        }
                        catch (System.Exception error)
                        {
                            log.Error(error);
                        }
                        // e.Handled stays false, so Excel still performs its own copy.
                        return;
                    }

                    if (e.KeyCode == Keys.V)
                    {
                        //ctrl v 的几个条件：非自动完成，非dq123树粘贴，非编辑，非复制粘贴

                        #region ctrl+V粘贴
                        if (AutoCompleteHelper.IsInAutoCompleteMode)
                        {
                            return;
                        }
                        if (_ribbonScm._toggleDq123ProductControl.UserTabContol != null && _ribbonScm._toggleDq123ProductControl.UserTabContol.ContainsFocus)
                        {
                            return;
                        }
                        if (ConfigCache._ExcelHelper.IsEdit())
                        {
                            return;
                        }
                        if (_ribbonScm.PasteBOMOpration)
                        {
                            return;
                        }

                        Worksheet sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                        Microsoft.Office.Interop.Excel.Range selection = (Microsoft.Office.Interop.Excel.Range)sheet.Application.Selection;
                        if (sheet == null || selection == null)
                        {
                            return;
                        }

                        // A cabinet sheet carries an SCM id and a project sheet carries a project
                        // id; a sheet with neither gets Excel's plain paste.
                        string selfSCMID = _ribbonScm.GetSCMID(sheet);
                        string selfSCMPROJECTID = _ribbonScm.GetSCMPROJECTID(sheet);
                        bool select = false;//记录是否为数据区的操作
                        if (!string.IsNullOrEmpty(selfSCMID))
                        {
                            DataSet ds = _ribbonScm.GetSCMDATA();
                            // selection.Row is the top row of the selection. For example, a
                            // cabinet with data rows 10–40 and a selection starting at row 12 sets
                            // select.
                            ProjectTreeExDTO cabDTOEx = ProjectTreeExSrv.GetByRowIndex(selection.Row, ds, selfSCMID);//找到当前选中单元格所在的柜体
                            if (cabDTOEx != null)
                            {
                                if (selection.Row >= cabDTOEx.F_Data_Start && selection.Row <= cabDTOEx.F_Data_End)
                                {
                                    select = true;//可以粘贴
                                }
                            }
                            else
                            {
                                // Falls back to the sheet's own cabinet record when the row
                                // belongs to no cabinet in the lookup.
                                var dr = ProjectTreeExSrv.GetOne(selfSCMID, ds);
                                ProjectTreeExDTO cabDTOEx2 = new ProjectTreeExDTO(dr);//选中当前柜体的操作
                                if (selection.Row >= cabDTOEx2.F_Data_Start && selection.Row <= cabDTOEx2.F_Data_End)
                                {
                                    select = true;//可以粘贴
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(selfSCMPROJECTID))
                        {
                            DataSet ds = _ribbonScm.GetSCMDATA();
                            // Uses the first T_ProjectEx row as the project record. On a project
                            // sheet, pasting is allowed only in the name column within the data
                            // rows.
                            var dr = ds.Tables["T_ProjectEx"].Rows[0];
                            ProjectExDTO pro = new ProjectExDTO(dr);
                            if (pro != null)
                            {
                                if (selection.Row >= pro.F_Data_Start && selection.Row <= pro.F_Data_End)
                                {
                                    if (selection.Column == pro.ProjectColumn.nameColumn)
                                    {
                                        select = true;//可以粘贴
                                    }
                                }
                            }

                        }
                        else
                        {
                            return;
                        }


                        // When select stays false, nothing is pasted here and e.Handled stays
                        // false, so Excel pastes normally.
                        if (select)//在数据区时允许粘贴
                        {
                            // Set before the paste and cleared at both exits below, so it is true
                            // only while this handler is pasting.
                            IsPasteSpecial = true;
                            // Only content copied or cut inside Excel is pasted here; any other
                            // clipboard state clears the flag and leaves the key to Excel.
                            if (Globals.ThisAddIn.Application.CutCopyMode == XlCutCopyMode.xlCopy
                                || Globals.ThisAddIn.Application.CutCopyMode == XlCutCopyMode.xlCut)
                            {
                                try
                                {
                                    #region 粘贴值部分
                                    try
                                    {
                                        // The mode is captured before PasteSpecial, because
                                        // pasting can change CutCopyMode.
                                        bool copymodel = false;
                                        if (Globals.ThisAddIn.Application.CutCopyMode == XlCutCopyMode.xlCopy)
                                        {
                                            copymodel = true;
                                        }

                                        RollbackData = new RollbackDataClass();
                                        RollbackData.RowsCount = sheet.UsedRange.Rows.Count;
                                        RollbackData.ColumnsCount = sheet.UsedRange.Columns.Count;
                                        RollbackData.Data = (object[,])((object[,])sheet.UsedRange.Formula).Clone();

                                        // Pastes values only, with skip-blanks and transpose off,
                                        // so the target cells keep their own formats and formulas.
                                        selection.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                                        // If copy mode was active but has ended after the paste,
                                        // copying CopiedRange again restores the marching border
                                        // so the same source can be pasted again.
                                        if (Globals.ThisAddIn.Application.CutCopyMode != XlCutCopyMode.xlCopy)//复制的场合则暂不清除
                                        {
                                            if (copymodel && CopiedRange != null)
                                            {
                                                CopiedRange.Copy();
                                            }
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        log.Error(ex);
                                    }
                                    #endregion

                                }
                                finally
                                {
                                    // Runs even if the paste threw, so Excel never performs a
                                    // second, full paste over the values-only one.
                                    e.Handled = true;
                                }

                            }
                            else
                            {
                                IsPasteSpecial = false;
                                return;
                            }
                            IsPasteSpecial = false;
                            // The snapshot is dropped once the paste finishes, so RollbackData
                            // exists only for the duration of one paste.
                            RollbackData = null;
                        }

                        #endregion

                    }
                    return;
                }



            }
            catch (System.Exception ex)
            {
                // Any failure in the checks above is logged, and the key press continues with
                // whatever e.Handled already holds.
                log.Error(ex);
            }

        }
    }
}
