/*
 * Adds context-menu buttons and submenus to Excel command bars, hides chosen built-in entries of
 * the Cell and Row menus by control id, and carries out the commands that move a row to the top,
 * up, down or to the bottom. MoveRow is the click handler: from the active sheet's ids and the
 * selected row it hands off to MoveBOMRow for a part row in a cabinet, MoveCabinetRow for a
 * cabinet in a folder's list, or MoveFolderRow for a folder on the project sheet. All three
 * rearrange rows through the shared MoveRowTop, MoveRowUp, MoveRowDown and MoveRowBottom helpers
 * and then reselect the moved row. The two list movers also rewrite price formulas with
 * ResetFormula in most directions and rebuild hyperlinks; MoveCabinetRow moves each cabinet's
 * table, and MoveFolderRow reorders the folder sheets to match. Each move sets
 * RibbonScm.mInstance.IsUpdataBackground while it runs, clears it in finally, and shows errors as
 * warnings rather than throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.Windows.Forms;
using Velnera.Utils;
using EW = ExcelAddIn4Scm.Project;
using System.IO;
using ExcelAddIn4Scm.Project;
using System.Data;
using log4net;
using ExcelAddIn4Scm.Common;
using Utils;
using Newtonsoft.Json;

namespace ExcelAddIn4Scm.Components
{
    /// <summary>
    /// Excel添加按钮类
    /// </summary>
    public partial class ButtonControl
    {
        /// <summary>
        /// Shared logger; the menu helpers log Office interop failures here instead of rethrowing
        /// them.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ButtonControl));

        /// <summary>
        /// Each command is held as a pair of buttons with the suffixes 1 and 2, and the two buttons
        /// of a pair are configured together.
        /// </summary>
        CommandBarButton commandBarbtnAddFolder1, commandBarbtnAddFolder2;
        CommandBarButton commandBarbtnEditFolder1, commandBarbtnEditFolder2;
        CommandBarButton commandBarbtnDeleteFolder1, commandBarbtnDeleteFolder2;
        CommandBarButton commandBarBtnCopyFolder1, commandBarBtnCopyFolder2;
        CommandBarButton commandBarBtnPasteFolder1, commandBarBtnPasteFolder2;

        CommandBarButton commandBarbtnAddCabinet1, commandBarbtnAddCabinet2;
        CommandBarButton commandBarbtnInsertCabinet1, commandBarbtnInsertCabinet2;
        CommandBarButton commandBarbtnEditCabinet1, commandBarbtnEditCabinet2;
        CommandBarButton commandBarbtnDeleteCabinet1, commandBarbtnDeleteCabinet2;
        CommandBarButton commandBarBtnCutCabinet1, commandBarBtnCutCabinet2;
        CommandBarButton commandBarBtnCopyCabinet1, commandBarBtnCopyCabinet2;
        CommandBarButton commandBarBtnPasteCabinet1, commandBarBtnPasteCabinet2;
        CommandBarButton commandBarbtnLinkToFolderList1, commandBarbtnLinkToFolderList2;
        CommandBarPopup commandBarPopupExWinnerBOM1, commandBarPopupExWinnerBOM2;
        public CommandBarButton commandBarbtnIntellectInput1, commandBarbtnIntellectInput2;
        CommandBarButton commandBarbtnInsertBOM1, commandBarbtnInsertBOM2;
        CommandBarButton commandBarbtnCutBOM1, commandBarbtnCutBOM2;
        CommandBarButton commandBarbtnCopyBOM1, commandBarbtnCopyBOM2;
        CommandBarButton commandBarbtnPasteBOM1, commandBarbtnPasteBOM2;
        CommandBarButton commandBarbtnDeleteBOM1, commandBarbtnDeleteBOM2;
        CommandBarButton commandBarBtnSaveLoopExWinnerTemplate1, commandBarBtnSaveLoopExWinnerTemplate2;
        CommandBarButton commandBarbtnAppendixDiscount1, commandBarbtnAppendixDiscount2;
        CommandBarButton commandBarbtnAddToMyProducts1, commandBarbtnAddToMyProducts2;
        CommandBarButton commandBarbtnSearch1, commandBarbtnSearch2;
        CommandBarButton commandBarbtnSearch_w1, commandBarbtnSearch_w2;
        CommandBarButton commandBarbtnCabinet1, commandBarbtnCabinet2;
        CommandBarButton commandBarbtnFitt1, commandBarbtnFitt2;
        CommandBarButton commandBarbtnHideNoCabinet1, commandBarbtnHideNoCabinet2;
        CommandBarButton commandBarbtnCancelHide1, commandBarbtnCancelHide2;
        CommandBarButton commandBarbtnDeleteElement1, commandBarbtnDeleteElement2;
        CommandBarButton commandBarbtnUndoFormula1, commandBarbtnUndoFormula2;
        CommandBarButton commandBarbtnLinkToCabinetList1, commandBarbtnLinkToCabinetList2;
        CommandBarButton commandBarUpdateSelect2MyProduct1, commandBarUpdateSelect2MyProduct2;

        /// <summary>
        /// The move handlers compare the clicked button's Tag with these field names as strings,
        /// accepting both the 1 and 2 forms, so both buttons of a pair run the same move.
        /// </summary>
        CommandBarButton commandBarbtnMoveTop1, commandBarbtnMoveTop2;
        CommandBarButton commandBarbtnMoveUp1, commandBarbtnMoveUp2;
        CommandBarButton commandBarbtnMoveDown1, commandBarbtnMoveDown2;
        CommandBarButton commandBarbtnMoveBottom1, commandBarbtnMoveBottom2;

        public CommandBarButton commandBarButtonResetExcel;
        public CommandBarButton commandBarButtonResetExWinner;
        public CommandBarButton commandBarButtonResetExcel2;
        public CommandBarButton commandBarButtonResetExWinner2;
        CommandBarButton commandBarBtnSaveExWinnerTemplate1, commandBarBtnSaveExWinnerTemplate2;
        private int _selectRow;
        private int _selectColumn;
        public int CurMenuType { get; set; }
        public int CurMenuType_E { get; set; }

        /// <summary>
        /// 上下移动按钮是否显示
        /// </summary>
        /// <param name="moveTop"></param>
        /// <param name="moveUp"></param>
        /// <param name="moveDown"></param>
        /// <param name="moveBottom"></param>
        private void SetMoveBtnEnabled(bool moveTop, bool moveUp, bool moveDown, bool moveBottom)
        {
            // Each pair is set together, so both copies of a move button show the same state. If a
            // button has not been created yet, its assignment throws, the remaining ones are
            // skipped, and the error is only logged.
            try
            {
                this.commandBarbtnMoveTop1.Enabled = moveTop;
                this.commandBarbtnMoveTop2.Enabled = moveTop;
                this.commandBarbtnMoveUp1.Enabled = moveUp;
                this.commandBarbtnMoveUp2.Enabled = moveUp;
                this.commandBarbtnMoveDown1.Enabled = moveDown;
                this.commandBarbtnMoveDown2.Enabled = moveDown;
                this.commandBarbtnMoveBottom1.Enabled = moveBottom;
                this.commandBarbtnMoveBottom2.Enabled = moveBottom;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="contextMenu"></param>
        /// <param name="Evt"></param>
        /// <param name="before"></param>
        /// <param name="tag"></param>
        /// <param name="caption"></param>
        /// <param name="pictureName"></param>
        /// <param name="beginGroup"></param>
        private void AddCommandBarbtn(ref CommandBarButton btn, CommandBarPopup contextMenu, _CommandBarButtonEvents_ClickEventHandler Evt, int before, string tag, string caption, string pictureName, bool beginGroup)
        {
            // Builds a fresh button under a popup menu and stores it through the ref parameter, so
            // the caller's field points at the newest control. Failures are logged and not
            // rethrown, which can leave the field null or only partly set up.
            try
            {
                if (btn != null)
                {
                    // Detaching Evt from the previous control means only the new control runs it;
                    // the old control itself is not removed here.
                    btn.Click -= Evt;
                }
                // Controls.Add takes (type, id, parameter, before, temporary). Missing keeps id
                // and parameter at their defaults, before sets the position, and true makes the
                // control temporary, so Office drops it when the application closes.
                btn = (CommandBarButton)contextMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, Missing.Value, Missing.Value, before, true);
                // Only a non-empty tag is written; otherwise the control keeps its default Tag.
                if (!string.IsNullOrEmpty(tag))
                {
                    btn.Tag = tag;
                }
                btn.Caption = caption;
                btn.Click += Evt;
                if (!string.IsNullOrEmpty(pictureName))
                {
                    pictureName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources" + Path.DirectorySeparatorChar + pictureName);
                    if (File.Exists(pictureName))
                    {
                        stdole.IPictureDisp picture = ConvertImage.Convert(Image.FromFile(pictureName));
                        // The icon-and-caption style is switched on only once a picture exists, so
                        // a failed conversion keeps the default style.
                        if (picture != null)
                        {
                            btn.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
                            btn.Picture = picture;
                        }
                    }
                }
                // BeginGroup draws a separator line above this button in the menu.
                btn.BeginGroup = beginGroup;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Same steps as the overload above, but the target is a whole command bar rather than a
        /// popup.
        /// </summary>
        private void AddCommandBarbtn(ref CommandBarButton btn, CommandBar contextMenu, _CommandBarButtonEvents_ClickEventHandler Evt, int before, string tag, string caption, string pictureName, bool beginGroup)
        {
            try
            {
                if (btn != null)
                {
                    btn.Click -= Evt;
                }
                btn = (CommandBarButton)contextMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, Missing.Value, Missing.Value, before, true);
                if (!string.IsNullOrEmpty(tag))
                {
                    btn.Tag = tag;
                }
                btn.Caption = caption;
                btn.Click += Evt;
                if (!string.IsNullOrEmpty(pictureName))
                {
                    pictureName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources" + Path.DirectorySeparatorChar + pictureName);
                    if (File.Exists(pictureName))
                    {
                        btn.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
                        btn.Picture = ConvertImage.Convert(Image.FromFile(pictureName));

                    }
                }
                btn.BeginGroup = beginGroup;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Adds a submenu (a popup control) to a command bar and returns it, so buttons can be
        /// added under it. If Controls.Add throws, the error is logged and null is returned; if a
        /// later property set throws, the popup is returned only partly set up.
        /// </summary>
        private CommandBarPopup AddCommandBarbtn(CommandBar contextMenu, int before, string tag, string caption, bool beginGroup)
        {
            CommandBarPopup commandBarPopupExWinnerBOM = null;
            try
            {
                commandBarPopupExWinnerBOM = (CommandBarPopup)contextMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup, Missing.Value, Missing.Value, before, true);
                if (!string.IsNullOrEmpty(tag))
                {
                    commandBarPopupExWinnerBOM.Tag = tag;
                }
                commandBarPopupExWinnerBOM.Caption = caption;
                commandBarPopupExWinnerBOM.BeginGroup = beginGroup;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return commandBarPopupExWinnerBOM;
        }
        /// <summary>
        /// Derives from AxHost so it can call AxHost's protected static GetIPictureDispFromPicture,
        /// which turns a System.Drawing.Image into the OLE picture type that
        /// CommandBarButton.Picture expects.
        /// </summary>
        public class ConvertImage : System.Windows.Forms.AxHost
        {
            /// <summary>
            /// The null class id means no ActiveX control is bound to the instance; in this code
            /// the type is used only through its static Convert.
            /// </summary>
            public ConvertImage()
                : base(null)
            {

            }
            public static stdole.IPictureDisp Convert(Image img)
            {
                // The 'as' cast yields null instead of throwing when the returned object is not an
                // IPictureDisp, which is why the popup overload checks the result for null.
                return AxHost.GetIPictureDispFromPicture(img) as stdole.IPictureDisp;
            }
        }

        /// <summary>
        /// In both the Cell and Row context menus, hides every built-in control that comes after
        /// the first control with id 755 or 3624 and before the first control with id 3125; the
        /// marker controls themselves stay visible.
        /// </summary>
        private static void NewHideInsertAndDelete()
        {
            bool bl = false;
            // Controls are 1-based, and the count is read again on each pass. Example: ids [755,
            // A, B, 3125, C] hide A and B. If 3125 comes before any marker, nothing is hidden, and
            // if 3125 is absent, everything after the marker is hidden.
            for (int i = 1; i <= Globals.ThisAddIn.Application.CommandBars["Cell"].Controls.Count; i++)
            {
                Microsoft.Office.Core.CommandBarControl commandBarControl = Globals.ThisAddIn.Application.CommandBars["Cell"].Controls[i];
                // A later marker is also caught here and passed over by the continue, so it is
                // never hidden.
                if (commandBarControl.Id == 755 || commandBarControl.Id == 3624)
                {
                    bl = true;
                    continue;
                }
                if (commandBarControl.Id == 3125)
                {
                    break;
                }
                if (bl)
                {
                    commandBarControl.Visible = false;
                }
            }

            //行区菜单
            bl = false;
            // Same scan on the Row menu; the flag is reset first so that a marker seen in the Cell
            // menu does not carry over.
            for (int i = 1; i <= Globals.ThisAddIn.Application.CommandBars["Row"].Controls.Count; i++)
            {
                Microsoft.Office.Core.CommandBarControl commandBarControl = Globals.ThisAddIn.Application.CommandBars["Row"].Controls[i];
                if (commandBarControl.Id == 755 || commandBarControl.Id == 3624)
                {
                    bl = true;
                    continue;
                }
                if (commandBarControl.Id == 3125)
                {
                    break;
                }
                if (bl)
                {
                    commandBarControl.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hides a single control in each menu: the one right after the first control with id 755
        /// or 3624. With ids [755, 3624, X], the 3624 entry is passed over as a marker too, so X is
        /// the one hidden.
        /// </summary>
        private static void HideInsert()
        {
            //单元格菜单
            bool bl = false;
            for (int i = 1; i <= Globals.ThisAddIn.Application.CommandBars["Cell"].Controls.Count; i++)
            {
                Microsoft.Office.Core.CommandBarControl commandBarControl = Globals.ThisAddIn.Application.CommandBars["Cell"].Controls[i];
                if (commandBarControl.Id == 755 || commandBarControl.Id == 3624) //插入和插入选项
                {
                    bl = true;
                    continue;
                }
                if (bl)
                {
                    commandBarControl.Visible = false;
                    break;
                }
            }

            //行区菜单
            bl = false;
            for (int i = 1; i <= Globals.ThisAddIn.Application.CommandBars["Row"].Controls.Count; i++)
            {
                Microsoft.Office.Core.CommandBarControl commandBarControl = Globals.ThisAddIn.Application.CommandBars["Row"].Controls[i];
                if (commandBarControl.Id == 755 || commandBarControl.Id == 3624) //插入和插入选项
                {
                    bl = true;
                    continue;
                }
                if (bl)
                {
                    commandBarControl.Visible = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Hides the first control with id 292 in the Cell menu and the first with id 293 in the
        /// Row menu. Each loop stops at its first match, so a second control with the same id stays
        /// visible.
        /// </summary>
        private static void HideDelete()
        {
            //单元格菜单
            for (int i = 1; i <= Globals.ThisAddIn.Application.CommandBars["Cell"].Controls.Count; i++)
            {
                Microsoft.Office.Core.CommandBarControl commandBarControl = Globals.ThisAddIn.Application.CommandBars["Cell"].Controls[i];
                if (commandBarControl.Id == 292)
                {
                    commandBarControl.Visible = false;
                    break;
                }
            }
            for (int i = 1; i <= Globals.ThisAddIn.Application.CommandBars["Row"].Controls.Count; i++)
            {
                Microsoft.Office.Core.CommandBarControl commandBarControl = Globals.ThisAddIn.Application.CommandBars["Row"].Controls[i];
                if (commandBarControl.Id == 293)
                {
                    commandBarControl.Visible = false;
                    break;
                }
            }
        }

        #region 上下移动

        /// <summary>
        /// Click handler shared by the move buttons. It chooses what to move from the active
        /// sheet's ids and the selected row: a part row inside a cabinet, a cabinet row in a
        /// folder's list, or a folder row on the project sheet. Only the top row of the selection
        /// (Range.Row) is used.
        /// </summary>
        private void MoveRow(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            dynamic thisWorksheet = Globals.ThisAddIn.Application.ActiveSheet;
            string SCMID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(thisWorksheet);
            string SCMPROJECTID = ExcelAddIn4Scm.Common.CommonClass.GetSCMPROJECTID(thisWorksheet);
            // When the sheet has neither id, the click does nothing.
            if (string.IsNullOrEmpty(SCMID) && string.IsNullOrEmpty(SCMPROJECTID))
            {
                return;
            }
            Range target = (Range)Globals.ThisAddIn.Application.Selection;
            // The tag selects the direction; MoveBOMRow reads it again from Ctrl, while the other
            // two movers take the string.
            string tag = Ctrl.Tag.ToString();
            if (!string.IsNullOrEmpty(SCMID))
            {
                // A row inside a cabinet's block is moved among that cabinet's parts; any other
                // row may still be in the folder's cabinet list.
                Cabinet cabinet = Cabinet.GetByRowIndex(thisWorksheet, target.Row);
                if (cabinet != null)
                {
                    MoveBOMRow(Ctrl, thisWorksheet, target, cabinet);
                }
                else
                {
                    // The folder is looked up by the sheet's SCMID in the data of the sheet's
                    // workbook (its Parent).
                    SCMData scmData = SCMData.GetSCMDATA(thisWorksheet.Parent);
                    if (scmData != null && scmData.Folders.ContainsKey(SCMID))
                    {
                        Folder folder = scmData.Folders[SCMID];
                        // The folder's list takes one row per cabinet starting at Data_Start. For
                        // example, Data_Start 5 with 4 cabinets accepts rows 5 to 8, and any other
                        // row is ignored.
                        if (target.Row >= folder.Data_Start && target.Row <= folder.Data_Start + folder.Cabinets.Count - 1)
                        {
                            MoveCabinetRow(tag, thisWorksheet, target, folder);
                        }
                    }
                }
            }
            // This check is separate from the SCMID branch, so a sheet carrying both ids runs both
            // moves.
            if (!string.IsNullOrEmpty(SCMPROJECTID))
            {
                MoveFolderRow(tag, thisWorksheet, target, SCMPROJECTID);
            }
        }

        /// <summary>
        /// Moves a part row inside its cabinet's data block, among the rows up to the last one
        /// holding a part; rows below that, and moves past either end, do nothing. The row
        /// formulas are relative, so they follow the rows.
        /// </summary>
        public void MoveBOMRow(CommandBarButton Ctrl, Excel.Worksheet thisWorksheet, Range target, Cabinet cabinet)
        {
            // Set while rows are rewritten and cleared in finally, so it is false again on every
            // exit, including the early returns.
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                string tag = Ctrl.Tag.ToString();
                int columnStart = target.Column;
                int columnEnd = target.Column + target.Columns.Count - 1;
                int rowIndex = target.Row;
                int start = cabinet.Data_Start;
                // count is the number of part rows, not the whole block, so rows between the last
                // part and Data_End can neither be moved nor swapped into.
                int count = PartRowCount(thisWorksheet, cabinet);
                // For example, start 20 with count 5 accepts rows 20 to 24 only; a count of 0
                // accepts no row.
                if (rowIndex < start || rowIndex > start + count - 1)
                {
                    return;
                }
                int newRow;
                // Each branch also checks that the move is possible: Top and Up need the row to be
                // below start, and Down and Bottom need it above the last part row. Otherwise the
                // final else returns with no change.
                if ((tag == "commandBarbtnMoveTop1" || tag == "commandBarbtnMoveTop2") && rowIndex > start)
                {
                    // MoveRowTop inserts a copy of row end so the block keeps its size once a row
                    // is deleted. It then copies rows start to start+count-1 down by one with a
                    // paste that leaves borders in place, cuts the moving row (now at rowIndex+1)
                    // onto start, and deletes the emptied row. With A, B, C in rows 10 to 12 and
                    // row 12 moved, the rows become C, A, B.
                    MoveRowTop(rowIndex, thisWorksheet, start, cabinet.Data_End, count);
                    newRow = start;
                }
                else if ((tag == "commandBarbtnMoveUp1" || tag == "commandBarbtnMoveUp2") && rowIndex > start)
                {
                    // MoveRowUp inserts the same extra row, copies rows rowIndex-1 through the
                    // last part row down by one, cuts the moving row from rowIndex+1 to
                    // rowIndex-1, and deletes the gap. A, B, C in rows 10 to 12 with row 12 moved
                    // become A, C, B.
                    MoveRowUp(rowIndex, thisWorksheet, start, cabinet.Data_End, count);
                    newRow = rowIndex - 1;
                }
                else if ((tag == "commandBarbtnMoveDown1" || tag == "commandBarbtnMoveDown2") && rowIndex < start + count - 1)
                {
                    // MoveRowDown copies rowIndex onward down by one, cuts the row that was below
                    // it (now at rowIndex+2) back to rowIndex, and deletes the gap. A, B, C in
                    // rows 10 to 12 with row 10 moved become B, A, C.
                    MoveRowDown(rowIndex, thisWorksheet, start, cabinet.Data_End, count);
                    newRow = rowIndex + 1;
                }
                else if ((tag == "commandBarbtnMoveBottom1" || tag == "commandBarbtnMoveBottom2") && rowIndex < start + count - 1)
                {
                    // MoveRowBottom does no shifting: after inserting the extra row at end, it
                    // cuts the moving row onto row start+count, just below the last part row, and
                    // deletes the old row so the others close up. A, B, C in rows 10 to 12 with
                    // row 10 moved become B, C, A.
                    MoveRowBottom(rowIndex, thisWorksheet, start, cabinet.Data_End, count);
                    newRow = start + count - 1;
                }
                else
                {
                    return;
                }
                // The selection follows the row to its new place over the same columns, so
                // repeated clicks keep moving the same item.
                thisWorksheet.Range[thisWorksheet.Cells[newRow, columnStart], thisWorksheet.Cells[newRow, columnEnd]].Select();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user as a warning rather than thrown back into Office's
                // click event.
                RibbonScm.mInstance.IsUpdataBackground = false;
                MyMessageBox.MessageBoxShowWarning(ex.Message);
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }

        /// <summary>
        /// The number of a cabinet's part rows: from its first data row to the last one holding a
        /// name or a model.
        /// </summary>
        private static int PartRowCount(Excel.Worksheet thisWorksheet, Cabinet cabinet)
        {
            // Value2 of a multi-cell range is a 1-based object[,] indexed by row and column, here
            // spanning the name column through the model column.
            object[,] names = thisWorksheet.Range[thisWorksheet.Cells[cabinet.Data_Start, CabinetColumn.nameColumn], thisWorksheet.Cells[cabinet.Data_End, CabinetColumn.modelColumn]].Value2;
            int count = 0;
            // count ends as the highest row index holding any non-blank cell, so blank rows in
            // between still count: with non-blank rows 1 and 3 out of 6, the result is 3. A block
            // with no name or model gives 0, and MoveBOMRow then moves nothing.
            for (int i = 1; i <= names.GetUpperBound(0); i++)
            {
                for (int j = 1; j <= names.GetUpperBound(1); j++)
                {
                    if (names[i, j] != null && names[i, j].ToString().Trim() != "")
                    {
                        count = i;
                    }
                }
            }
            return count;
        }

        //BOM行移动
        public void MoveCabinetRow(string tag, Excel.Worksheet thisWorksheet, Range target, Folder folder)
        {
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                int columnStart = target.Column;
                int columnEnd = target.Column + target.Columns.Count - 1;
                int rowIndex = target.Row;
                // The 0-based index of the selected cabinet in folder.Cabinets; Data_Start 5 and
                // row 7 give index 2.
                int fd_RowIndex = rowIndex - folder.Data_Start;
                //移动到顶部
                if (tag == "commandBarbtnMoveTop1" || tag == "commandBarbtnMoveTop2")
                {
                    // The list row is moved first. Then the cabinet's own table, found through its
                    // TableName, is cut as whole rows and inserted at the first row below the
                    // folder's own named table.
                    MoveRowTop(rowIndex, thisWorksheet, folder.Data_Start, folder.Data_End, folder.Cabinets.Count);
                    // Cut followed by Insert with xlShiftDown moves the cut rows to the insert
                    // point and closes the gap they leave behind.
                    folder.Cabinets[fd_RowIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((thisWorksheet.Rows[folder.Table_Start + folder.TableName.RefersToRange.Rows.Count]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
                    // SortCabinet is called once the rows are in place; the later steps index
                    // folder.Cabinets again.
                    folder.SortCabinet();
                    // Top affects every list row, so all Cabinets.Count rows from Data_Start have
                    // their price formulas rewritten.
                    ResetFormula(folder.Data_Start, folder.Cabinets.Count, thisWorksheet);
                    thisWorksheet.Range[thisWorksheet.Cells[folder.Data_Start, columnStart], thisWorksheet.Cells[folder.Data_Start, columnEnd]].Select();
                    // If the new row is above the window, the view scrolls to leave one row of
                    // context above it.
                    if (folder.Data_Start < Globals.ThisAddIn.Application.ActiveWindow.ScrollRow)
                    {
                        Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = folder.Data_Start - 1;
                    }
                }
                //上移
                else if (tag == "commandBarbtnMoveUp1" || tag == "commandBarbtnMoveUp2")
                {
                    MoveRowUp(rowIndex, thisWorksheet, folder.Data_Start, folder.Data_End, folder.Cabinets.Count);
                    // fd_RowIndex still names the moved cabinet because SortCabinet has not run
                    // yet; its table is placed in front of the table of the cabinet above it.
                    folder.Cabinets[fd_RowIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((thisWorksheet.Rows[folder.Cabinets[fd_RowIndex - 1].Table_Start]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
                    folder.SortCabinet();
                    // Rewrites from the new row to the end of the list: Data_Start 5, 4 cabinets
                    // and row 7 (index 2) give ResetFormula(6, 3), covering rows 6 to 8.
                    ResetFormula(rowIndex - 1, folder.Cabinets.Count - fd_RowIndex + 1, thisWorksheet);
                    thisWorksheet.Range[thisWorksheet.Cells[rowIndex - 1, columnStart], thisWorksheet.Cells[rowIndex - 1, columnEnd]].Select();
                    if (rowIndex - 1 < Globals.ThisAddIn.Application.ActiveWindow.ScrollRow)
                    {
                        Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = rowIndex - 2;
                    }
                }
                //下移
                else if (tag == "commandBarbtnMoveDown1" || tag == "commandBarbtnMoveDown2")
                {
                    MoveRowDown(rowIndex, thisWorksheet, folder.Data_Start, folder.Data_End, folder.Cabinets.Count);
                    // The table is placed after the table of the cabinet below, at that table's
                    // Table_End plus one.
                    folder.Cabinets[fd_RowIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((thisWorksheet.Rows[folder.Cabinets[fd_RowIndex + 1].Table_End + 1]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
                    folder.SortCabinet();
                    // Rewrites from the old row to the end of the list; with the same example,
                    // moving row 7 down gives ResetFormula(7, 2), covering rows 7 and 8.
                    ResetFormula(rowIndex, folder.Cabinets.Count - fd_RowIndex, thisWorksheet);
                    thisWorksheet.Range[thisWorksheet.Cells[rowIndex + 1, columnStart], thisWorksheet.Cells[rowIndex + 1, columnEnd]].Select();
                    // If the new row falls below the last visible row, the window scrolls down two
                    // rows.
                    if (Globals.ThisAddIn.Application.ActiveWindow.ScrollRow + Globals.ThisAddIn.Application.ActiveWindow.VisibleRange.Rows.Count - 1 < rowIndex + 1)
                    {
                        Globals.ThisAddIn.Application.ActiveWindow.ScrollRow += 2;
                    }
                }
                //移动到底部
                else if (tag == "commandBarbtnMoveBottom1" || tag == "commandBarbtnMoveBottom2")
                {
                    MoveRowBottom(rowIndex, thisWorksheet, folder.Data_Start, folder.Data_End, folder.Cabinets.Count);
                    // The table is placed after the last cabinet's table.
                    folder.Cabinets[fd_RowIndex].TableName.RefersToRange.EntireRow.Cut();
                    ((thisWorksheet.Rows[folder.Cabinets[folder.Cabinets.Count - 1].Table_End + 1]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
                    // Unlike the other three directions, Bottom rewrites no formulas here.
                    folder.SortCabinet();
                    thisWorksheet.Range[thisWorksheet.Cells[folder.Data_Start + folder.Cabinets.Count - 1, columnStart], thisWorksheet.Cells[folder.Data_Start + folder.Cabinets.Count - 1, columnEnd]].Select();
                    if (Globals.ThisAddIn.Application.ActiveWindow.ScrollRow + Globals.ThisAddIn.Application.ActiveWindow.VisibleRange.Rows.Count - 1 < folder.Data_Start + folder.Cabinets.Count - 1)
                    {
                        // Scrolls so the last list row comes into view at the bottom. With
                        // Data_Start 40, 10 cabinets and 20 visible rows, the top becomes row 31,
                        // so row 49 is shown.
                        Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = folder.Data_Start + folder.Cabinets.Count - Globals.ThisAddIn.Application.ActiveWindow.VisibleRange.Rows.Count + 1;
                    }
                }
                else
                {
                    // Any other tag leaves the sheet unchanged; finally still clears the flag.
                    return;
                }
                // The values and formulas of the whole list are read once and passed to
                // GetCabinetDTO for each cabinet index.
                object[,] datanames = folder.DataName.RefersToRange.Value2;
                object[,] dataformulas = folder.DataName.RefersToRange.Formula;
                for (int i = 0; i < folder.Cabinets.Count; i++)
                {
                    if (ExcelAddIn4Scm.Project.ProjectTreeExSrv.GetCabinetDTO(i, folder, datanames, dataformulas).F_isShow == 1)
                    {
                        // Links are added again for cabinets whose F_isShow is 1. An empty address
                        // with the table's name as SubAddress makes a link to that named range
                        // inside the workbook.
                        thisWorksheet.Hyperlinks.Add(thisWorksheet.Cells[folder.Data_Start + i, 1], "", SubAddress: folder.Cabinets[i].TableName.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
                MyMessageBox.MessageBoxShowWarning(ex.Message);
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }
        //BOM移动
        public void MoveFolderRow(string tag, Excel.Worksheet thisWorksheet, Range target, string SCMPROJECTID)
        {
            RibbonScm.mInstance.IsUpdataBackground = true;
            try
            {
                // Uses the no-argument form of GetSCMDATA; if it returns no data, nothing moves.
                SCMData scmData = EW.SCMData.GetSCMDATA();
                if (scmData == null)
                {
                    return;
                }
                int columnStart = target.Column;
                int columnEnd = target.Column + target.Columns.Count - 1;
                int rowIndex = target.Row;
                // The 0-based place of the selected folder in the project list; Data_Start 8 and
                // row 10 give 2.
                int fd_RowIndex = rowIndex - scmData.Data_Start;
                int count = scmData.Folders.Count;
                //移动到顶部
                if (tag == "commandBarbtnMoveTop1" || tag == "commandBarbtnMoveTop2")
                {
                    MoveRowTop(rowIndex, thisWorksheet, scmData.Data_Start, scmData.Data_End, count);
                    // As with cabinets, Top rewrites every row, Up and Down rewrite from the new
                    // or old row to the end, and Bottom rewrites none.
                    ResetFormula(scmData.Data_Start, count, thisWorksheet);
                    thisWorksheet.Range[thisWorksheet.Cells[scmData.Data_Start, columnStart], thisWorksheet.Cells[scmData.Data_Start, columnEnd]].Select();
                }
                //上移
                else if (tag == "commandBarbtnMoveUp1" || tag == "commandBarbtnMoveUp2")
                {
                    MoveRowUp(rowIndex, thisWorksheet, scmData.Data_Start, scmData.Data_End, count);
                    ResetFormula(rowIndex - 1, count - fd_RowIndex + 1, thisWorksheet);
                    thisWorksheet.Range[thisWorksheet.Cells[rowIndex - 1, columnStart], thisWorksheet.Cells[rowIndex - 1, columnEnd]].Select();
                }
                //下移
                else if (tag == "commandBarbtnMoveDown1" || tag == "commandBarbtnMoveDown2")
                {
                    MoveRowDown(rowIndex, thisWorksheet, scmData.Data_Start, scmData.Data_End, count);
                    ResetFormula(rowIndex, count - fd_RowIndex, thisWorksheet);
                    thisWorksheet.Range[thisWorksheet.Cells[rowIndex + 1, columnStart], thisWorksheet.Cells[rowIndex + 1, columnEnd]].Select();
                }
                //移动到底部
                else if (tag == "commandBarbtnMoveBottom1" || tag == "commandBarbtnMoveBottom2")
                {
                    MoveRowBottom(rowIndex, thisWorksheet, scmData.Data_Start, scmData.Data_End, count);
                    thisWorksheet.Range[thisWorksheet.Cells[scmData.Data_Start + count - 1, columnStart], thisWorksheet.Cells[scmData.Data_Start + count - 1, columnEnd]].Select();
                }
                else
                {
                    return;
                }

                // Two lookups over the workbook's folder sheets: sheet name to id, and id back to
                // sheet. Add throws on a repeated id, and the outer catch then reports a warning
                // after the rows have already moved.
                Dictionary<string, string> SCMDicID = new Dictionary<string, string>();
                Dictionary<string, Worksheet> SCMSheet = new Dictionary<string, Worksheet>();
                foreach (Excel.Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    string id = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(sheet);
                    if (!string.IsNullOrEmpty(id))
                    {
                        SCMDicID.Add(sheet.Name, id);
                        SCMSheet.Add(id, sheet);
                    }
                }
                List<string> SheetIds = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    // A row that fails is skipped silently so the remaining rows still get their
                    // links.
                    try
                    {
                        // Column 2 normally names the folder's sheet. Column 3 may hold a formula
                        // pointing into a sheet, and that sheet's name is used instead when it is
                        // a known folder sheet.
                        dynamic value2 = ((Excel.Range)thisWorksheet.Cells[scmData.Data_Start + i, 2]).Value2;
                        dynamic formula = ((Excel.Range)thisWorksheet.Cells[scmData.Data_Start + i, 3]).Formula;
                        if (formula != null)
                        {
                            // The sheet name is the text between '=' and the first '!', with
                            // quotes trimmed, so "='Cab A'!B2" yields Cab A. A name that matches
                            // no folder sheet leaves column 2's value in use.
                            if (formula.ToString().Trim().StartsWith("=") && formula.ToString().IndexOf('!') > 0)
                            {
                                string sheetName = formula.ToString().Trim();
                                sheetName = sheetName.Substring(1, sheetName.IndexOf('!') - 1);
                                sheetName = sheetName.Trim('\'');
                                if (SCMDicID.ContainsKey(sheetName))
                                {
                                    value2 = sheetName;
                                }
                            }
                        }
                        // Each matched row gets its hyperlink rebuilt and its sheet id queued, so
                        // SheetIds ends up in the list's new order.
                        if (value2 != null && SCMDicID.ContainsKey(value2.ToString()))
                        {
                            thisWorksheet.Hyperlinks.Add(thisWorksheet.Cells[scmData.Data_Start + i, 1], "", SubAddress: ExcelAddIn4Scm.Common.CommonClass.GetRangeName(SCMDicID[value2.ToString()], CommonClass.RangeNameType.folderTable));
                            SheetIds.Add(SCMDicID[value2.ToString()]);
                        }
                    }
                    catch { }
                }
                //OA\DQL表对应sheet同步上移
                ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook).Move(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[1]);
                // By this point the project sheet has been moved to the front. Each folder sheet
                // is then placed after position i+1, so the first goes to position 2, the next to
                // position 3, and so on, following the list.
                for (int i = 0; i < SheetIds.Count; i++)
                {
                    if (SCMSheet.ContainsKey(SheetIds[i]))
                    {
                        SCMSheet[SheetIds[i]].Move(After: Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets[i + 1]);
                    }
                }
                ((Excel._Worksheet)ExcelAddIn4Scm.Common.CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook)).Select(Missing.Value);
            }
            catch (Exception ex)
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
                MyMessageBox.MessageBoxShowWarning(ex.Message);
            }
            finally
            {
                RibbonScm.mInstance.IsUpdataBackground = false;
            }
        }
        /// <summary>
        /// 移到顶部1
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="thisWorksheet"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="count"></param>
        private void MoveRowTop(int rowIndex, Worksheet thisWorksheet, int start, int end, int count)
        {
            //拷贝
            thisWorksheet.Rows[end].Copy();
            //插入行
            ((thisWorksheet.Rows[end]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
            //复制
            thisWorksheet.Rows[start + ":" + (start + count - 1)].Copy();
            //普通粘贴
            thisWorksheet.Cells[start + 1, 1].PasteSpecial(XlPasteType.xlPasteAllExceptBorders, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
            //剪切
            ((Excel.Range)thisWorksheet.Rows[rowIndex + 1]).Cut(((Excel.Range)thisWorksheet.Rows[start]));
            //删除行
            ((thisWorksheet.Rows[rowIndex + 1]) as Excel.Range).Delete();
        }
        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="thisWorksheet"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="count"></param>
        private void MoveRowUp(int rowIndex, Worksheet thisWorksheet, int start, int end, int count)
        {
            //拷贝
            thisWorksheet.Rows[end].Copy();
            //插入行
            ((thisWorksheet.Rows[end]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
            //复制数据到指定行
            ((Excel.Range)thisWorksheet.Rows[(rowIndex - 1) + ":" + (start + count - 1)]).Copy(thisWorksheet.Cells[rowIndex, 1]);
            //剪切
            ((Excel.Range)thisWorksheet.Rows[rowIndex + 1]).Cut(((Excel.Range)thisWorksheet.Rows[rowIndex - 1]));
            //删除行
            ((thisWorksheet.Rows[rowIndex + 1]) as Excel.Range).Delete();
        }
        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="thisWorksheet"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="count"></param>
        private void MoveRowDown(int rowIndex, Worksheet thisWorksheet, int start, int end, int count)
        {
            //拷贝
            thisWorksheet.Rows[end].Copy();
            //插入行
            ((thisWorksheet.Rows[end]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
            //复制数据到指定行
            ((Excel.Range)thisWorksheet.Rows[rowIndex + ":" + (start + count - 1)]).Copy(thisWorksheet.Cells[rowIndex + 1, 1]);
            //剪切
            ((Excel.Range)thisWorksheet.Rows[rowIndex + 2]).Cut(((Excel.Range)thisWorksheet.Rows[rowIndex]));
            //删除行
            ((thisWorksheet.Rows[rowIndex + 2]) as Excel.Range).Delete();
        }
        /// <summary>
        /// 下移到底部
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="thisWorksheet"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="count"></param>
        private void MoveRowBottom(int rowIndex, Worksheet thisWorksheet, int start, int end, int count)
        {
            //拷贝
            thisWorksheet.Rows[end].Copy();
            //插入行
            ((thisWorksheet.Rows[end]) as Excel.Range).Insert(XlInsertShiftDirection.xlShiftDown);
            //剪切
            ((Excel.Range)thisWorksheet.Rows[rowIndex]).Cut(((Excel.Range)thisWorksheet.Rows[start + count]));
            //删除行
            ((thisWorksheet.Rows[rowIndex]) as Excel.Range).Delete();
        }
        /// <summary>
        /// 重置报价公式
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="thisWorksheet"></param>
        public static void ResetFormula(int start, int count, Worksheet thisWorksheet)
        {
            // Which two columns are rewritten depends on the sheet: a sheet with an SCMID uses the
            // folder price columns, and any other sheet uses the project price columns. Only null
            // counts as a missing id here, so an empty id still selects the folder columns.
            HashSet<int> columns = new HashSet<int>(); //报价列
            if (ExcelAddIn4Scm.Common.CommonClass.GetSCMID(thisWorksheet) != null)
            {
                columns.Add(ExcelAddIn4Scm.Project.FolderColumn.priceColumn);//厂商报价
                columns.Add(ExcelAddIn4Scm.Project.FolderColumn.price2Column);//含工程费
            }
            else
            {
                columns.Add(ExcelAddIn4Scm.Project.ProjectColumn.totalpriceColumn);
                columns.Add(ExcelAddIn4Scm.Project.ProjectColumn.costpriceColumn);
            }
            for (int i = 0; i < count; i++)
            {
                // j runs over every column up to the right edge of the used range, but only the
                // chosen columns are read, so a price column beyond the used range is left alone.
                for (int j = 0; j <= thisWorksheet.UsedRange.Columns.Count + thisWorksheet.UsedRange.Column - 1; j++)
                {
                    if (columns.Contains(j))
                    {
                        object formula = ((Excel.Range)thisWorksheet.Cells[start + i, j]).Formula;
                        // Only real formulas are rewritten; any formula containing "=#RE", such as
                        // "=#REF!", is skipped.
                        if (formula != null && formula.ToString() != "" && formula.ToString().Trim().StartsWith("=") && formula.ToString().Trim().IndexOf("=#RE") == -1)
                        {
                            // Without a '!', the whole formula goes to
                            // CommonHelper.FormulaIndexing with -1. With one, the text up to the
                            // last '!' is kept unchanged and only what follows is passed, so a
                            // sheet prefix such as ='Cab A'! is not altered.
                            string f = formula.ToString();
                            ((Excel.Range)thisWorksheet.Cells[start + i, j]).Formula = f.IndexOf("!") < 0 ? CommonHelper.FormulaIndexing(f, -1) : f.Substring(0, f.LastIndexOf('!') + 1) + CommonHelper.FormulaIndexing(f.Substring(f.LastIndexOf('!') + 1), -1);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
