/*
 * Static helpers for an Excel add-in that cache the screen DPI, build an autocomplete list from a
 * product DataSet, and react when the user selects a cell. Screen DPI is read once through
 * System.Drawing and kept for both axes. Setting DsFactoryProduct rebuilds the suggestion strings
 * from the first table, running on the form's thread when one is needed. The selection handler
 * works only on single-cell selections. On sheets with an SCM ID, inside a cabinet's data rows, it
 * replaces single quotes in columns 2 to 4 and switches the input method per column; on the
 * summary sheet it stores the range of the cabinet under the selected heading.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using log4net;
using System.Data;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Adjust;
using System.Runtime.InteropServices;

namespace ExcelAddIn4Scm.Components
{
    public partial class AutoCompleteHelper
    {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hWnd, short cmdShow);
        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr ptr);
        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);
        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        /// <summary>
        /// SW_SHOWNOACTIVATE is the Win32 ShowWindow value that shows a window without giving it
        /// focus; LOGPIXELSX and LOGPIXELSY are the GetDeviceCaps indices for logical pixels per
        /// inch across and down.
        /// </summary>
        private const int SW_SHOWNOACTIVATE = 4;
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        public static int _dpi_x
        {
            get
            {
                // One reading of the screen fills both DPI values. -1 means not yet read, so
                // whichever getter runs first sets both. The screen's resolution is read through
                // GDI+, which has it on every platform (user32's GetDC exists only on Windows).
                if (__dpi_x == -1)
                {
                    ReadScreenDpi();
                }
                return __dpi_x;
            }
        }
        /// <summary>
        /// Works the same way as _dpi_x and shares ReadScreenDpi, so after either getter runs, both
        /// values are filled.
        /// </summary>
        public static int _dpi_y
        {
            get
            {
                if (__dpi_y == -1)
                {
                    ReadScreenDpi();
                }
                return __dpi_y;
            }
        }

        /// <summary>
        /// Graphics.FromHwnd(IntPtr.Zero) gives a Graphics for the whole screen. The float DPI is
        /// truncated to an int, so 144.0 becomes 144, and the using block disposes the Graphics
        /// right after the read.
        /// </summary>
        private static void ReadScreenDpi()
        {
            using (System.Drawing.Graphics screen = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                __dpi_x = (int)screen.DpiX;
                __dpi_y = (int)screen.DpiY;
            }
        }

        /// <summary>
        /// Setting this replaces the list directly without using the DataSet, unlike the
        /// DsFactoryProduct setter, which rebuilds it.
        /// </summary>
        public static AutoCompleteStringCollection AutoCompleteStringCollection
        {
            get { return _AutoCompleteStringCollection; }
            set { _AutoCompleteStringCollection = value; }
        }
        private static DataSet _DsFactoryProduct;

        public static DataSet DsFactoryProduct
        {
            get { return _DsFactoryProduct; }
            set
            {
                _DsFactoryProduct = value;
                // A null DataSet or an empty first table still leaves an empty collection rather
                // than null, so readers of the collection need no null check.
                if (_DsFactoryProduct == null || _DsFactoryProduct.Tables[0].Rows.Count == 0)
                {
                    _AutoCompleteStringCollection = new AutoCompleteStringCollection();
                    return;
                }
                try
                {
                    // When the form was created on another thread, Invoke runs the rebuild
                    // synchronously on that thread. Otherwise, including when no form exists yet,
                    // it runs on the caller's thread.
                    if (_autoCompleteForm != null && _autoCompleteForm.InvokeRequired)
                    {
                        _autoCompleteForm.Invoke(new EventHandler(
                           delegate
                           {
                               CollectionAdd();
                           }
                           ));
                    }
                    else
                    {
                        CollectionAdd();
                    }
                }
                catch (Exception ex)
                {
                    // A failure partway through is only logged, so the collection keeps whatever
                    // rows were added before the error.
                    log.Error(ex);
                }
            }
        }
        /// <summary>
        /// Each row becomes one suggestion: the model, then the manufacturer in 【】 brackets, then
        /// the price after ￥. For example, model X-100, manufacturer Mfr and price 12.5 give "X-100
        /// 【Mfr】 ￥12.5".
        /// </summary>
        private static void CollectionAdd()
        {
            _AutoCompleteStringCollection = new AutoCompleteStringCollection();
            foreach (DataRow dr in _DsFactoryProduct.Tables[0].Rows)
            {
                string str = dr["F_Model"].ToString();
                string ExtralStr;//添加其他描述
                ExtralStr = "";
                // The Columns.Contains check lets tables without this column work. A DBNull value
                // turns into "" through ToString, so the trim test skips blank or missing values.
                if (_DsFactoryProduct.Tables[0].Columns.Contains("F_Manufacturer_Name")
                    && dr["F_Manufacturer_Name"] != null
                    && dr["F_Manufacturer_Name"].ToString().Trim() != "")
                {
                    ExtralStr = " 【" + dr["F_Manufacturer_Name"].ToString().Trim() + "】";
                    str = str + ExtralStr;
                }
                if (_DsFactoryProduct.Tables[0].Columns.Contains("F_Price")
                    && dr["F_Price"] != null
                    && dr["F_Price"].ToString().Trim() != "")
                {
                    ExtralStr = " ￥" + dr["F_Price"].ToString().Trim();
                    str = str + ExtralStr;
                }
                _AutoCompleteStringCollection.Add(str);
            }
        }
        private static Microsoft.Office.Interop.Excel.Range _lastRange;
        /// <summary>
        /// The form whose thread the DsFactoryProduct setter uses for the rebuild; while null, the
        /// rebuild runs directly.
        /// </summary>
        private static AutoCompleteForm _autoCompleteForm;

        private static Cabinet _cabinet;
        private static EventHandler testEvent = new EventHandler(CheckResult);
        private static KeyEventHandler keyDownEvent;
        public static void Application_SheetSelectionChange(object Sh, Microsoft.Office.Interop.Excel.Range Target)
        {
            if (!RibbonScm.mInstance.IsExWinnerFile)
            {
                return;
            }
            if (RibbonScm.mInstance.IsUpdataBackground)
            {
                return;//元件支持库后台更新没完成时
            }
            try
            {
                // Only a single-cell selection is handled; dragging over a range does nothing.
                if (Target != null && Target.Rows.Count == 1 && Target.Columns.Count == 1)
                {
                    #region 进入单元格

                    //进入单元格
                    string str = CommonClass.GetSCMID(Sh);
                    // A non-empty SCM ID marks a component sheet. Any other sheet falls through to
                    // the summary-sheet check below.
                    if (!string.IsNullOrEmpty(str))
                    {
                        //元件组合
                        Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)Sh;

                        //柜型数据行
                        Cabinet cabinet = Cabinet.GetByRowIndex((Microsoft.Office.Interop.Excel.Worksheet)Sh, Target.Row);
                        if (cabinet != null)
                        {

                            // Both bounds are inclusive, so heading rows outside
                            // Data_Start..Data_End are never changed.
                            if (Target.Row >= cabinet.Data_Start && Target.Row <= cabinet.Data_End)
                            {
                                // The cell is written back only when it holds a single quote, for
                                // example 5'6 becomes 5"6, so plain cells are left untouched.
                                string descValue = ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 2]).Value == null ? "" : ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 2]).Value.ToString();
                                if (descValue.Contains("'"))
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 2]).Value = descValue.Replace("'", "\"");
                                }
                                string modelValue = ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 3]).Value == null ? "" : ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 3]).Value.ToString();
                                if (modelValue.Contains("'"))
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 3]).Value = modelValue.Replace("'", "\"");
                                }
                                string poleValue = ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 4]).Value == null ? "" : ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 4]).Value.ToString();
                                if (poleValue.Contains("'"))
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)ws.Cells[Target.Row, 4]).Value = poleValue.Replace("'", "\"");
                                }
                                // Column 3 holds the model, so the input method is closed to type
                                // plain characters. Column 2 (description) opens it, and other
                                // columns leave it as it is.
                                if (Target.Column == 3) // 型号变化
                                {
                                    //初始化操作，将输入法设置为禁用
                                    IntPtr HIMC = PrivUtilTools.ImmGetContext(new IntPtr(Globals.ThisAddIn.Application.Hwnd));
                                    if (PrivUtilTools.ImmGetOpenStatus(HIMC))
                                    {
                                        PrivUtilTools.ImmSetOpenStatus(HIMC, false);
                                    }

                                }
                                if (Target.Column == 2) // 机柜描述变化
                                {
                                    IntPtr HIMC = PrivUtilTools.ImmGetContext(new IntPtr(Globals.ThisAddIn.Application.Hwnd));
                                    if (!PrivUtilTools.ImmGetOpenStatus(HIMC))
                                    {
                                        PrivUtilTools.ImmSetOpenStatus(HIMC, true);
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Sh;
                        // Heading row 4 maps columns from 7 onward to the cabinet ID array, so
                        // column 7 reads arr[0] and column 9 reads arr[2].
                        if (worksheet.Name == "元件汇总分布表" && Target.Row == 4 && Target.Column >= 7)
                        {
                            string[] arr = frmAdjustBomByDistr.arrCabinetId;
                            SCMData data = SCMData.GetSCMDATA();

                            if (data.CabinetsDic.ContainsKey(arr[Target.Column - 7]))
                            {
                                // The cabinet's named range is stored in frmAdjustBomByDistr's
                                // static _lastRange for that form to use.
                                frmAdjustBomByDistr._lastRange = (Microsoft.Office.Interop.Excel.Range)data.CabinetsDic[arr[Target.Column - 7]].TableName.RefersToRange;
                            }
                        }
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // Errors from the COM calls are logged and not rethrown, so the selection still
                // completes in Excel.
                log.Error(ex);
            }
        }
    }
}
