/*
 * Wraps the Excel application that hosts the add-in, taken from Globals.ThisAddIn.Application,
 * behind pass-through properties and helpers for creating or opening a workbook, reading and
 * writing cells, saving, printing, running macros and showing progress. Open stores the workbook
 * it creates in _xlWorkbook, and the no-argument overload also stores its sheets in _workSheets.
 * Dispose releases those COM objects. The helpers that take an address or row and column indices
 * go through GetRange, which works on the application's ActiveSheet rather than on the stored
 * workbook. Close quits the host application and sets _xlApp to null, after which members that
 * call into it fail. IsEdit drives ResetEntryMode and SendEscKey, and progress is shown either as
 * a text bar in the status bar or as a small form placed over the bottom-left of the Excel window.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Components.OtherUserControl;
using System.Runtime.InteropServices;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// 此类的功能。
    /// 提供操作Excel的对象
    /// 注：1.调用此类时，假如Excel已经打开，则调用的方法如果有调整列宽，行高时这些变更是不会反应出来的。
    ///     2.此类是提供给导入时用的，在导完后，假如不调用Dispose方法释放，下次用时会重复上次文件的值
    /// </summary>
    public partial class ExcelHelper : IDisposable
    {

        /// <summary>
        /// One logger shared by all instances; the methods that catch exceptions log them here and
        /// do not rethrow, so callers see no failure.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ExcelHelper));  

        #region eg内置Excel对象

        /// <summary>
        /// 工作簿
        /// </summary>
        private Workbook _xlWorkbook;

        /// <summary>
        /// 工作表
        /// </summary>
        private Worksheets _workSheets;

        /// <summary>
        /// Excel主窗口
        /// </summary>
        private System.Windows.Forms.NativeWindow xlMain;

        /// <summary>
        /// 进度条窗体
        /// </summary>
        public progressBarForm2 _progressBarForm2;

        /// <summary>
        /// The add-in's own host application, not a separately started Excel process, so every
        /// member acts on the Excel the user is working in, and Close quits that same instance.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application _xlApp =
            Globals.ThisAddIn.Application;

        /// <summary>
        /// Passed wherever an optional COM parameter is to keep Excel's default.
        /// </summary>
        private object oMissing = System.Reflection.Missing.Value;
        #endregion

        #region 公开的属性
        /// <summary>
        /// 返回此实例
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application Application
        {
            get { return this._xlApp; }
        }

        /// <summary>
        /// 工作簿
        /// </summary>
        public Workbook Workbook
        {
            get { return this._xlWorkbook; }
        }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible
        {
            get
            {
                return _xlApp.Visible;
            }
            set
            {
                _xlApp.Visible = value;
            }
        }

        /// <summary>
        /// 得到Excel
        /// </summary>
        public System.Windows.Forms.NativeWindow ExcelWindowHwnd
        {
            get
            {
                // The wrapper is created once and reused; Dispose calls ReleaseHandle on it, which
                // detaches the wrapper without closing Excel's window.
                if (xlMain == null)
                {
                    xlMain = new System.Windows.Forms.NativeWindow();
                    // Application.Hwnd is an int, so it is widened to IntPtr before being
                    // attached.
                    xlMain.AssignHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd));
                }
                return xlMain;
            }
        }

        /// <summary>
        ///  得到Excel句柄
        /// </summary>
        public IntPtr ExcelHandle
        {
            // Unlike ExcelWindowHwnd, this builds a fresh IntPtr on each read and keeps no wrapper
            // to release.
            get { return new IntPtr(Globals.ThisAddIn.Application.Hwnd); }
        }

        /// <summary>
        /// 程序标题
        /// </summary>
        public string Caption
        {
            get
            {
                return _xlApp.Caption;
            }
            set
            {
                _xlApp.Caption = value;
            }
        }

        /// <summary>
        /// 是否显示系统弹出对话框，显示的话请设置成True,反之亦然
        /// </summary>
        public bool DisplayAlerts
        {
            get
            {
                return _xlApp.DisplayAlerts;
            }
            set
            {
                _xlApp.DisplayAlerts = value;
            }
        }

        /// <summary>
        /// DDE
        /// </summary>
        public void SetIgnoreRemoteRequests()
        {
            try
            {
                // Turns remote (DDE) requests back on if they were being ignored, then forces A1
                // reference style; a failure in either step is only logged.
                if (_xlApp.IgnoreRemoteRequests)
                {
                    _xlApp.IgnoreRemoteRequests = false;
                }
                if (_xlApp.ReferenceStyle != XlReferenceStyle.xlA1)
                {
                    _xlApp.ReferenceStyle = XlReferenceStyle.xlA1;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 设置计算属性,如果为true则自动计算
        /// </summary>
        public void SetAutoCalculation(bool autoCalculation)
        {
            if (autoCalculation)
                _xlApp.Calculation = XlCalculation.xlCalculationAutomatic;
            else
                _xlApp.Calculation = XlCalculation.xlCalculationManual;
        }

        /// <summary>
        /// 是否显示更新屏幕显示
        /// </summary>
        public bool ScreenUpdating
        {
            get { return _xlApp.ScreenUpdating; }
            set
            {
                // Writes to Excel only when the value differs, which avoids a COM call that would
                // change nothing.
                if (_xlApp.ScreenUpdating != value)
                {
                    _xlApp.ScreenUpdating = value;
                }
            }
        }

        /// <summary>
        /// 是否允许在单元格内编辑， 且当为true时， 公式菜单等项目将不再可用 false可用
        /// </summary>
        public bool EditDirectlyInCell
        {
            get
            {
                return _xlApp.EditDirectlyInCell;
            }
            set
            {
                _xlApp.EditDirectlyInCell = value;
            }
        }

        /// <summary>
        /// 是否处于编辑状态
        /// </summary>
        /// <returns></returns>
        public bool IsEdit()
        {
            // Edit mode is detected indirectly: the Format Painter button on the Standard command
            // bar is found by caption, and its being disabled is taken to mean a cell is being
            // edited.
            if (Globals.ThisAddIn.OfficeVersion == Globals.ThisAddIn.OfficeVer.v2007)
            {
                foreach (Microsoft.Office.Core.CommandBarControl btn in _xlApp.CommandBars["Standard"].Controls)
                {
                    if (btn.Caption.Equals("&Format Painter") || btn.Caption.Equals("格式刷(&F)"))
                    {
                        return !btn.Enabled;

                    }
                }
            }
            else
            {
                // This branch uses a different caption for the localized button than the 2007
                // branch, so both string literals must match exactly what the installed Excel
                // shows.
                foreach (Microsoft.Office.Core.CommandBarControl btn in _xlApp.CommandBars["Standard"].Controls)
                {
                    if (btn.Caption == "&Format Painter" || btn.Caption == "格式刷\u200B\u200B(&F)")
                    {
                        return !btn.Enabled;
                    }
                }
            }
            // False is also returned when no button with a matching caption exists, for example
            // under another UI language.
            return false;
        }

        public void ResetEntryMode()
        {
            try
            {
                if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
                {
                    // Only acts when a workbook is open and a cell is being edited; Escape cancels
                    // the edit before the entry mode is checked.
                    if (this.IsEdit())
                    {
                        SendKeys.SendWait("{ESC}");

                        // With no active window there is no worksheet to reset, so the method
                        // stops after sending Escape.
                        if (_xlApp.ActiveWindow == null) // Is displaying the Visual Basic Editor ?
                        {
                            return;
                        }
                        // DisplayAlerts is switched off here and is not restored by this method.
                        _xlApp.DisplayAlerts = false;


                        // The Application property returns _xlApp, so both tests read the same
                        // object; DataEntryMode is set to -4146 only when it reads 1 or 2.
                        if (_xlApp.DataEntryMode == 1 || Application.DataEntryMode == 2)
                            _xlApp.DataEntryMode = -4146;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Cancels an in-progress cell edit, such as one left behind after a data validation error
        /// message, and then pumps pending window messages so Excel processes the key before the
        /// caller continues.
        /// </summary>
        public void SendEscKey()
        {
            try
            {
                //用来判断数据有效性验证 出现错误提示后，在单元格输入 重新输入别的内容拒绝
                if (this.IsEdit())
                {
                    SendKeys.SendWait("{ESC}");
                }
                // DoEvents runs even when no key was sent, so queued messages are handled on every
                // call.
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }
        }
        #region private

        /// <summary>
        /// 新建工作簿的数量
        /// </summary>
        public int SheetsInNewWorkbook
        {
            get
            {
                return _xlApp.SheetsInNewWorkbook;
            }
            set
            {
                // Like ScreenUpdating, this writes to Excel only when the count actually changes;
                // the same pattern is used for StandardFont and StandardFontSize.
                if (_xlApp.SheetsInNewWorkbook != value)
                {
                    _xlApp.SheetsInNewWorkbook = value;
                }
            }
        }

        public string StandardFont
        {
            get
            {
                return _xlApp.StandardFont;
            }
            set
            {
                if (_xlApp.StandardFont != value)
                {
                    _xlApp.StandardFont = value;
                }
            }
        }

        public double StandardFontSize
        {
            get
            {
                return _xlApp.StandardFontSize;
            }
            set
            {
                if (_xlApp.StandardFontSize != value)
                {
                    _xlApp.StandardFontSize = value;
                }
            }
        }


        /// <summary>
        /// Reads and writes the setting of the application's ActiveWindow, so it needs a window to
        /// be active; with none, the property access fails.
        /// </summary>
        public bool DisplayZeros
        {
            get { return _xlApp.ActiveWindow.DisplayZeros; }
            set
            {
                if (_xlApp.ActiveWindow.DisplayZeros != value)
                {
                    _xlApp.ActiveWindow.DisplayZeros = value;
                }
            }
        }

        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// create a new ExcelHelper object
        /// </summary>
        public ExcelHelper()
        {
            try
            {
                // DefaultSaveFormat is an application-wide setting, so creating any helper makes
                // the .xlsx Open XML format the default for every later save in the host Excel,
                // not only for this helper's workbooks; a failure is logged.
                if (_xlApp.DefaultSaveFormat != XlFileFormat.xlOpenXMLWorkbook)
                {
                    _xlApp.DefaultSaveFormat = XlFileFormat.xlOpenXMLWorkbook;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// The finalizer runs the same Dispose as explicit callers, including its forced garbage
        /// collections and COM releases.
        /// </summary>
        ~ExcelHelper()
        {
            // 基础释放
            Dispose();
        }

        #endregion

        #region 公开的方法

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (xlMain != null)
                {
                    xlMain.ReleaseHandle();
                }

                // Two collect-and-wait rounds let finalizers of runtime callable wrappers that are
                // no longer referenced run before the remaining COM references are released.
                GC.Collect();  // 强制进行垃圾回收
                GC.WaitForPendingFinalizers();
                GC.Collect();  // 强制进行垃圾回收
                GC.WaitForPendingFinalizers();
                // FinalReleaseComObject drops every runtime reference to the object at once, so
                // any other variable that still holds these sheets or this workbook can no longer
                // be used through them.
                if (_workSheets != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_workSheets);
                }
                if (_xlWorkbook != null)
                {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_xlWorkbook);
                }
                // _xlApp is always the add-in's host application (see its field), which this
                // helper does not own, so it is not released here.
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void Show()
        {
            // Show and Hide set the same application-wide flag as the Visible property.
            _xlApp.Visible = true;
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void Hide()
        {
            _xlApp.Visible = false;
        }


        /// <summary>
        /// 创建一个新的Excel
        /// </summary>
        public void Open()
        {
            try
            {
                // Add returns the new workbook, so it is used whatever other workbooks are open.
                _xlWorkbook = _xlApp.Application.Workbooks.Add(oMissing);
                // The Worksheets collection of the new workbook is kept so Dispose can release it.
                _workSheets = (Microsoft.Office.Interop.Excel.Worksheets)_xlWorkbook.Worksheets;
            }
            catch (Exception ex)
            {
                // On failure the error is logged, and _xlWorkbook and _workSheets keep whatever
                // they held before.
                log.Error(ex);
            }

        }

        /// <summary>
        /// 打开指定文件
        /// </summary>
        /// <param name="templateFileName"></param>
        public void Open(string templateFileName)
        {
            // A path that does not exist is not an error: the method falls back to creating a
            // blank workbook.
            if (File.Exists(templateFileName))
            {
                try
                {
                    // OfficeVersion is converted to a number; at 15 or above, Workbooks.Add uses
                    // the file as a template, creating a new unsaved workbook and leaving the file
                    // untouched, while older versions open the file itself for editing.
                    if (Convert.ToInt16(Globals.ThisAddIn.OfficeVersion) >= 15)
                    {
                        _xlWorkbook = _xlApp.Workbooks.Add(templateFileName);
                        
                    }
                    else
                    {
                        // Every optional argument of Workbooks.Open is passed as Type.Missing, so
                        // Excel's defaults apply; this overload sets only _xlWorkbook and leaves
                        // _workSheets as it was.
                        _xlWorkbook =
                       _xlApp.Workbooks.Open(templateFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    }
                }
                catch (Exception ex)
                {
                    // A failure to open is only logged, so callers cannot tell from this method
                    // whether _xlWorkbook changed.
                    log.Error(ex);
                }
            }
            else
            {
                // The no-argument Open also fills _workSheets, which the template path does not.
                this.Open();
            }
        }
        /// <summary>
        /// 关闭Excel
        /// </summary>
        public void Close()
        {
            //执行Close()后也只是关闭了xls, _xlApp存在,所以还要执行_xlApp.Quit()[实例要比xls先关闭]

            if (_xlApp != null)
            {
                // QuitExcel returns the garbage-collection generation of the released application
                // wrapper, and only that generation is then collected.
                int generation = this.QuitExcel();
                GC.Collect(generation);
            }

            // oMissing is no longer Missing.Value after this, so later calls that pass it hand
            // Excel a null argument instead of an omitted one.
            oMissing = null;
        }

        /// <summary>
        /// 退出此实例
        /// </summary>
        private int QuitExcel()
        {
            if (_xlApp != null)
            {
                int generation = 0;
                // Setting UserControl to false hands control of the instance back to the
                // automation client, so Excel is not kept open on the user's behalf.
                _xlApp.UserControl = false;

                // _xlApp was already checked just above, so this block always runs when the method
                // gets here.
                if (_xlApp != null)
                {
                    _xlApp.Quit();
                    Marshal.ReleaseComObject(_xlApp);
                    // The generation is read after ReleaseComObject because the managed wrapper
                    // object itself still exists; only its COM reference has been dropped.
                    generation = GC.GetGeneration(_xlApp);
                    _xlApp = null;
                }
                return generation;
            }
            else
            {
                // Returns generation 0 when Excel has already been quit, so Close then collects
                // only the youngest generation.
                return 0;
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        public void PrintPreview()
        {
            //记录当前状态
            bool isShow = _xlApp.Visible;

            // Preview needs a visible application, so visibility is forced on and then set back to
            // its earlier value even when the preview throws.
            _xlApp.Visible = true;

            try
            {
                // Previews the active workbook, which may not be the one stored by Open.
                _xlApp.ActiveWorkbook.PrintPreview(oMissing);
            }
            catch
            {
            }
            //恢复状态
            _xlApp.Visible = isShow;
        }

        /// <summary>
        /// 打印所有工作簿
        /// </summary>
        public void Print()
        {
            try
            {
                // Prints the active workbook with every print option left at its default; any
                // failure is silently ignored.
                _xlApp.ActiveWorkbook.PrintOut(oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 把excel另存为 文件名
        /// </summary>
        /// <param name="p_fileName"></param>
        /// <returns></returns>
        public bool SaveAs(string p_fileName, bool p_ReplaceExistsFileName)
        {
            // An existing file is kept and false is returned when replacing is not requested or
            // the file cannot be deleted. Otherwise the result reflects SaveCopyAs.
            bool isSuccess = false;

            //如果文件存在删除
            if (File.Exists(p_fileName))
            {
                // Example: the file exists and replacing is requested, so it is deleted; if
                // SaveCopyAs then throws, false is returned and the old file is gone.
                if (p_ReplaceExistsFileName)
                {
                    try
                    {
                        File.Delete(p_fileName);
                        isSuccess = true;
                    }
                    catch (Exception)
                    { return false; }
                }
                else
                {
                    return false;
                }
            }

            //另存
            try
            {
                // SaveCopyAs writes a copy of the active workbook to the path; the workbook's own
                // name and location stay as they were.
                _xlApp.ActiveWorkbook.SaveCopyAs(p_fileName);
                isSuccess = true;
            }
            catch (Exception)
            {
                isSuccess = false;
            }


            return isSuccess;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            try
            {
                // This is the application-level Save with its argument omitted, not a save of
                // _xlWorkbook.
                _xlApp.Save(oMissing);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 运行宏
        /// </summary>
        /// <param name="macroName"></param>
        /// <returns></returns>
        public bool RunMacro(string macroName)
        {
            try
            {
                // The macro name is followed by 30 omitted arguments, filling every optional
                // argument slot of Application.Run; the macro's return value is discarded.
                _xlApp.Run(macroName, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing,
                           oMissing, oMissing, oMissing, oMissing, oMissing);

                // True only means Run did not throw; false covers any failure, such as a macro
                // name that cannot be found.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 撤消用户最后输入
        /// 本方法不保证一定成功
        /// 调用此方法如果改动较小如小于20行，最后JBXX-没有性能损失
        /// 如果改动较大，如大于500行，见到式后要排除并不能撤消操作的可能性。
        /// 出现非法操作就会终断宏操作有可能造成excel崩掉需要重新操作.
        /// </summary>
        /// <returns></returns>
        public void UndoUserLastInput()
        {
            try
            {
                // Errors, such as having nothing to undo, are swallowed, so the caller is never
                // told whether the undo happened.
                _xlApp.Undo();
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// 活动单元格
        /// 假如没有时返回null
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range ActiveCell
        {
            get
            {
                // Reads straight from the application, so the cell belongs to whichever sheet is
                // active, not necessarily one in _xlWorkbook.
                return _xlApp.ActiveCell;
            }
        }

        /// <summary>
        /// 已使用过的单元格总行数
        /// </summary>
        public int GetUsedRangeRows
        {
            get
            {
                // UsedRange need not start at row 1, so this is a row count, not the last row
                // number: data in rows 3 to 5 gives 3.
                return ((Worksheet)(_xlApp.ActiveSheet)).UsedRange.Rows.Count;
            }
        }

        /// <summary>
        /// 已使用过的单元格总列数
        /// </summary>
        public int GetUsedRangeCols
        {
            get
            {
                // As with rows, this counts columns of the used block; data only in columns C to E
                // gives 3.
                return ((Worksheet)(_xlApp.ActiveSheet)).UsedRange.Columns.Count;
            }
        }

        /// <summary>
        /// 得到单元格
        /// </summary>
        /// <returns></returns>
        public Range GetRange(string p_colIndex, int p_rowIndex)
        {

            // The column letters and row are joined into an A1 address: ("B", 5) becomes "B5". The
            // (int, string) overload below builds the same address.
            return GetRange(p_colIndex + p_rowIndex.ToString());
        }



        /// <summary>
        /// 得到单元格
        /// </summary>
        /// <returns></returns>
        public Range GetRange(int p_rowIndex, string p_colIndex)
        {

            return GetRange(p_colIndex + p_rowIndex.ToString());
        }


        /// <summary>
        /// 得到单元格
        /// </summary>
        /// <returns></returns>
        public Range GetRange(int p_rowIndex, int p_colIndex)
        {
            // A single cell is expressed as a one-by-one range through the four-index overload, so
            // both the row and the column are 1-based.
            return GetRange(p_rowIndex, p_colIndex, p_rowIndex, p_colIndex);
        }

        /// <summary>
        /// 得到单元格
        /// </summary>
        /// <param name="cell">单元格比如:A1,D1..或区域A1:D5</param>
        public Range GetRange(string cell)
        {
            // Every address-based overload ends here, so all of them resolve against the sheet
            // that is active at the time of the call.
            return ((Worksheet)_xlApp.ActiveSheet).Range[cell];
        }

        /// <summary>
        /// 得到区域
        /// </summary>
        public Range GetRange(int p_startRowIndex, int p_startColIndex, int p_endRowIndex, int p_endColIndex)
        {
            Worksheet sheet = (Worksheet)_xlApp.ActiveSheet;
            // Cells indices are 1-based; the two corner cells bound a rectangle, so (1, 1, 3, 2)
            // selects A1:B3.
            return sheet.Range[sheet.Cells[p_startRowIndex, p_startColIndex], sheet.Cells[p_endRowIndex, p_endColIndex]];
        }

        /// <summary>
        /// 得到区域
        /// </summary>
        public Range GetRange(int p_startRowIndex, string p_startColIndex, int p_endRowIndex, string p_endColIndex)
        {
            // Builds an address such as (2, "A", 10, "C") giving "A2:C10" and resolves it with the
            // string overload.
            return GetRange(p_startColIndex + p_startRowIndex.ToString() + ":" + p_endColIndex + p_endRowIndex.ToString());
        }




        /// <summary>
        /// 设置某一个单元格的值
        /// </summary>
        /// <param name="cell">单元格比如:A1,D1..</param>
        /// <param name="p_text">要设置的文本</param>
        public void SetCellText(string cell, string p_text)
        {
            Microsoft.Office.Interop.Excel.Range range = GetRange(cell);
            // The text goes through FormulaR1C1, so Excel parses it as input: a leading "=" makes
            // an R1C1-style formula and numeric text becomes a number.
            range.Cells.FormulaR1C1 = p_text;//设置其值
            // Setting the local to null only drops this method's reference; the COM object is left
            // for the garbage collector.
            range = null;
        }

        /// <summary>
        /// 设置某一个单元格的值
        /// </summary>
        /// <param name="p_text">要设置的文本</param>
        public void SetCellText(int p_rowIndex, int p_colIndex, string p_text)
        {
            Microsoft.Office.Interop.Excel.Range range = GetRange(p_rowIndex, p_colIndex);
            range.Cells.FormulaR1C1 = p_text;//设置其值
            range = null;
        }

        /// <summary>
        /// 设置某一个单元格的值
        /// </summary>
        /// <param name="p_text">要设置的文本</param>
        public void SetCellText(int p_rowIndex, string p_colIndex, string p_text)
        {
            Microsoft.Office.Interop.Excel.Range range = GetRange(p_rowIndex, p_colIndex);
            range.Cells.FormulaR1C1 = p_text;//设置其值
            range = null;
        }


        /// <summary>
        /// 设置某一个单元格的值
        /// </summary>
        /// <param name="p_text">要设置的文本</param>
        public void SetCellText(int p_startRowIndex, int p_startColIndex, int p_endRowIndex, int p_endColIndex, string p_text)
        {
            Microsoft.Office.Interop.Excel.Range range = GetRange(p_startRowIndex, p_startColIndex, p_endRowIndex, p_endColIndex);
            // On a multi-cell range the same text is written into every cell of the rectangle.
            range.Cells.FormulaR1C1 = p_text;//设置其值
            range = null;
        }


        /// <summary>
        /// 设置某一个单元格的值
        /// </summary>
        /// <param name="p_text">要设置的文本</param>
        public void SetCellText(int p_startRowIndex, string p_startColIndex, int p_endRowIndex, string p_endColIndex, string p_text)
        {
            Microsoft.Office.Interop.Excel.Range range = GetRange(p_startRowIndex, p_startColIndex, p_endRowIndex, p_endColIndex);
            range.Cells.FormulaR1C1 = p_text;//设置其值
            range = null;
        }


        /// <summary>
        /// 设置某一个单元格的值
        /// </summary>
        /// <param name="p_Range"></param>
        /// <param name="p_text">要设置的文本</param>
        public void SetCellText(Range p_Range, string p_text)
        {
            // Writes into the range the caller passes, so unlike the other overloads it does not
            // depend on the active sheet.
            p_Range.Cells.FormulaR1C1 = p_text;//设置其值
        }
        /// <summary>
        /// 得到一个单元格的值
        /// </summary>
        /// <param name="p_Range"></param>
        /// <returns></returns>
        public string GetCellText(Range p_Range)
        {
            string str = "";

            // Range.Text is the displayed, formatted text rather than the underlying value, so a
            // date or number comes back as it appears in the cell.
            str = p_Range.Text.ToString();

            return str;
        }


        /// <summary>
        /// 得到一个单元格的值
        /// 若为空则返回""
        /// </summary>
        /// <param name="cell">单元格比如A1,B2...</param>
        /// <returns></returns>
        public string GetCellText(string cell)
        {
            string str = "";

            Microsoft.Office.Interop.Excel.Range range = GetRange(cell);

            // The cell's text is read as an object and converted to a string; an empty cell yields
            // an empty string.
            object temp = range.Text;
            str = temp.ToString();

            range = null;

            return str;
        }

        /// <summary>
        /// 得到一个单元格的值
        /// 若为空则返回""
        /// </summary>
        /// <returns></returns>
        public string GetCellText(int p_rowIndex, int p_colIndex)
        {
            string str = "";

            Microsoft.Office.Interop.Excel.Range range = GetRange(p_rowIndex, p_colIndex);

            object temp = range.Text;
            str = temp.ToString();

            range = null;

            return str;
        }

        /// <summary>
        /// 得到一个单元格的值
        /// 若为空则返回""
        /// </summary>
        /// <returns></returns>
        public string GetCellText(int p_rowIndex, string p_colIndex)
        {
            string str = "";

            Microsoft.Office.Interop.Excel.Range range = GetRange(p_rowIndex, p_colIndex);

            object temp = range.Text;
            str = temp.ToString();

            range = null;

            return str;
        }

        #endregion

        #region 来自web

        /// <summary>
        /// 写内容到excel的单元格中 startIndex是从第1行开始算起的
        /// 导出后先释放
        /// </summary>
        public void SetCellText(System.Data.DataTable dataSourct, int startExcelRowIndex, int startExcelColIndex)
        {
            // The current ScreenUpdating state is saved so it can be restored after the bulk
            // write.
            bool isUpdate = _xlApp.ScreenUpdating;

            // Start indices below 1 are raised to 1, the first Excel row and column.
            if (startExcelRowIndex < 1)
            {
                startExcelRowIndex = 1;
            }

            if (startExcelColIndex < 1)
            {
                startExcelColIndex = 1;
            }

            _xlApp.ScreenUpdating = false;

            // Example: a 2-by-2 table with a start of (0, 3) is clamped to (1, 3) and fills rows 1
            // to 2, columns 3 to 4, one COM call per cell.
            for (int i = 0; i < dataSourct.Rows.Count; i++)
            {
                for (int j = 0; j < dataSourct.Columns.Count; j++)
                {
                    // Each value goes through SetCellText and thus FormulaR1C1, so a text
                    // beginning with "=" becomes a formula, and DBNull values become empty text.
                    SetCellText(startExcelRowIndex + i, startExcelColIndex + j, dataSourct.Rows[i][j].ToString());
                }
            }

            // Updating is switched on briefly and then set back to the saved state, so a caller
            // that had it off keeps it off.
            _xlApp.ScreenUpdating = true;
            _xlApp.ScreenUpdating = isUpdate;
        }

        /// <summary>
        /// Exports to excel.
        /// </summary>
        /// <param name="ds">The ds.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="caption">The caption.</param>
        public static void Export(System.Data.DataSet ds, string fileName, string caption)
        {
        }

        /// <summary>
        /// Copies a table into a rows-by-columns string array; DBNull values become empty strings.
        /// </summary>
        private static string[,] GetArrFromTable(System.Data.DataTable dt)
        {
            string[,] s = new string[dt.Rows.Count, dt.Columns.Count];


            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    s[i, j] = dt.Rows[i][j].ToString();
                }
            }

            return s;
        }








        /// <summary>
        /// Fills an in-memory array and assigns it to the block starting at A1 in one Value2 write,
        /// instead of one COM call per cell as in WriteCellByCell.
        /// </summary>
        private static void WriteArray(int rows, int columns, Worksheet worksheet)
        {
            object[,] values = new object[rows, columns];
            for (int row = 1; row <= rows; row++)
            {
                for (int column = 1; column <= columns; column++)
                {
                    values[row - 1, column - 1] = "Test";
                }
            }

            // The block spans A1 to (rows, columns), which matches the array's dimensions exactly.
            Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[rows, columns]);
            range.Value2 = values;
        }

        /// <summary>
        /// Writes the same placeholder text cell by cell, one COM round trip for each cell.
        /// </summary>
        private static void WriteCellByCell(int rows, int columns, Worksheet worksheet)
        {
            for (int row = 1; row <= rows; row++)
            {
                for (int column = 1; column <= columns; column++)
                {
                    Microsoft.Office.Interop.Excel.Range cell = worksheet.get_Range(worksheet.Cells[row, column]);
                    cell.Value2 = "Test";
                }
            }
        }

        /// <summary>
        /// Assigns an array of identical format strings to the block's NumberFormat in a single
        /// call.
        /// </summary>
        private static void WriteNumberFormatArray(int rows, int columns, Worksheet worksheet)
        {
            object[,] values = new object[rows, columns];
            for (int row = 1; row <= rows; row++)
            {
                for (int column = 1; column <= columns; column++)
                {
                    values[row - 1, column - 1] = "0.000%";
                }
            }

            Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[rows, columns]);
            range.NumberFormat = values;
        }

        /// <summary>
        /// Sets the percentage format on each cell separately, one COM call per cell.
        /// </summary>
        private static void WriteNumberFormatCellByCell(int rows, int columns, Worksheet worksheet)
        {
            for (int row = 1; row <= rows; row++)
            {
                for (int column = 1; column <= columns; column++)
                {
                    Microsoft.Office.Interop.Excel.Range cell = worksheet.get_Range(worksheet.Cells[row, column]);
                    cell.NumberFormat = "0.000%";
                }
            }
        }
        /// <summary>
        /// One call per column: x runs from 1 while below columns, so with columns = 3 only columns
        /// 1 and 2 are formatted.
        /// </summary>
        private static void WriteNumberFormatByColumn(int rows, int columns, Worksheet worksheet)
        {
            for (int x = 1; x < columns; x++)
            {
                Microsoft.Office.Interop.Excel.Range range1 = worksheet.get_Range(worksheet.Cells[1, x]);
                Microsoft.Office.Interop.Excel.Range range2 = worksheet.get_Range(worksheet.Cells[rows, x]);

                Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(range1, range2);
                range.NumberFormat = "0.000%";
            }
        }

        /// <summary>
        /// Draws a 20-step text bar in the status bar; a maxValue below 20 gives a step of 0 and
        /// returns without changing anything.
        /// </summary>
        public void SetStatusProgress2(int curValue, int maxValue)
        {
            if (maxValue / 20 == 0) return;

            string Progress = "";
            // Example: maxValue 100 and curValue 50 give a step of 5 and an Index of 10, so 9
            // filled and 9 empty marks are drawn.
            int i = maxValue / 20;
            int Index = curValue / i;
            for (int k = 1; k < Index; k++)
                Progress += "■";
            for (int k = 1; k < 20 - Index; k++)
                Progress += "□";
            // The status bar is rewritten only when the text changes.
            if (!_xlApp.StatusBar.Equals(Progress))
            {
                _xlApp.StatusBar = Progress;
            }
        }

        /// <summary>
        /// Shows progress on a separate form placed just above the bottom-left corner of the Excel
        /// window; curValue is scaled by 5 into a 0 to 100 bar, so 20 means complete.
        /// </summary>
        public void SetStatusProgress(int curValue)
        {
            // The form is created on first use and then reused by later calls on this instance.
            if (_progressBarForm2 == null)
            {
                _progressBarForm2 = new progressBarForm2();
            }

            // Positioning happens only while the form is hidden, so a form already showing keeps
            // its place even if Excel moves.
            if (!_progressBarForm2.Visible)
            {
                _xlApp.StatusBar = " ";
                // Excel reports Left, Top and Height in points; dividing by 72/dpi converts them
                // to pixels, so at 96 dpi a Left of 90 points becomes 120 pixels.
                double dpi_scaling_x = (double)72 / AutoCompleteHelper._dpi_x;
                double dpi_scaling_y = (double)72 / (double)AutoCompleteHelper._dpi_y;
                int X_pos = (int)(_xlApp.Left / dpi_scaling_x);
                int Y_pos = (int)((_xlApp.Top + _xlApp.Height) / dpi_scaling_y);
                // The form is moved 16 pixels up and 6 pixels right of Excel's bottom-left corner.
                Y_pos -= 16;
                X_pos += 6;
                // Before version 15, half the difference between a blank form's outer and client
                // width, one border's thickness, is taken off the height and added to the left.
                if ((int)Globals.ThisAddIn.OfficeVersion < 15)
                {
                    using (Form dummyForm = new Form())
                    {
                        var width = (dummyForm.Size.Width - dummyForm.ClientSize.Width) / 2;
                        Y_pos -= width;
                        X_pos += width;
                    }
                }
                _progressBarForm2.Location = new System.Drawing.Point(X_pos, Y_pos);
                _progressBarForm2.Show();
            }

            // The bar is updated through Invoke so the change runs on the thread that owns the
            // form.
            _progressBarForm2.Invoke(new EventHandler((param0, param1) =>
            {
                // Example: curValue 7 sets the bar to 35; a value equal to the current one changes
                // nothing.
                if (_progressBarForm2.progressBar1.Value != curValue * 5 && curValue * 5 <= 100 )
                {
                       _xlApp.StatusBar = " ";
                       _progressBarForm2.progressBar1.Value = (curValue * 5);
                  }
                else
                {
                    // Values above 20 would exceed the bar's range, so they are clamped to 100.
                    if (curValue * 5 > 100)
                    {
                        _xlApp.StatusBar = " ";
                        _progressBarForm2.progressBar1.Value = 100;
                    }
                   
                }
               
            }));
        }

        #endregion
    }
}
