/*
 * Gives the add-in static access to the running Excel application and keeps two registries of task
 * panes, one for custom panes and one for project-tree panes. Application reads the Excel-DNA host
 * object and returns null if that fails. On Office 15 or later, each pane is stored under the
 * handle of the window that was active when it was set. On older versions, or when there is no
 * active window, everything shares the key -1. OfficeVersion parses the major version once and
 * caches it, and the pane keys depend on it. HiddenPane hides panes chosen by a string code.
 */
using System;
using System.Windows.Forms;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Velnera.Common;
using Velnera.Utils;
using log4net;
using ExcelAddIn4Scm;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Common.DTO;
using Application = Microsoft.Office.Interop.Excel.Application;
using ExcelAddIn4Scm.Properties;

namespace Globals
{
    public class ThisAddIn
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ThisAddIn));
        /// <summary>
        /// Maps a window handle, or -1, to the custom task pane registered for it; it is filled
        /// only through the _MyCustomTaskPane setter.
        /// </summary>
        public static Dictionary<int, CustomTaskPane> _MyCustomTaskPaneDic = new Dictionary<int, CustomTaskPane>();
        public static Dictionary<int, CustomTaskPane> _MyProjectTreePaneDic = new Dictionary<int, CustomTaskPane>();
        /// <summary>
        /// The enum values equal Office major version numbers, so OfficeVersion can cast a parsed
        /// major number directly to this type.
        /// </summary>
        public enum OfficeVer { unknown = 0x0, v2007 = 12, v2010 = 14, v2013 = 15, v2016 = 16, other = 0xffff }
        /// <summary>
        /// Starts as unknown (0), which makes the first OfficeVersion read parse
        /// Application.Version; later reads return the cached value.
        /// </summary>
        private static OfficeVer _officeVersion = 0;
        public static Application Application
        {
            get
            {
                Application app;
                try
                {
                    // Any failure to obtain or cast the host object falls into the catch, and the
                    // caller gets null instead of an exception.
                    app = (Application)ExcelDnaUtil.Application;
                }
                catch (Exception)
                {
                    // The warning is suppressed when ConfigCache.IsFromCAD is set, but null is
                    // returned either way.
                    if (!ConfigCache.IsFromCAD)
                    {
                        MyMessageBox.MessageBoxShowWarning("操作失败，您的微软Office程序可能是精简版或安装不完整，请重新安装后再试！");
                    }
                    return null;
                }
                return app;
            }
        }

        /// <summary>
        /// Gets the _ my custom task pane.
        /// </summary>
        /// <value>The _ my custom task pane.</value>
        public static CustomTaskPane _MyCustomTaskPane
        {
            get
            {
                int key = -1;
                // Key selection example: in Excel 2013 with an active window whose Hwnd is 5000,
                // the key is 5000; in Excel 2010, or with no window open, the key is -1, so one
                // pane serves all windows.
                if ((int)OfficeVersion >= 15 && Application.ActiveWindow != null)
                {
                    key = Application.ActiveWindow.Hwnd;
                }
                if (_MyCustomTaskPaneDic.ContainsKey(key))
                {
                    return _MyCustomTaskPaneDic[key];
                }
                return null;
            }
            set
            {
                int key = -1;
                if ((int)OfficeVersion >= 15 && Application.ActiveWindow != null)
                {
                    key = Application.ActiveWindow.Hwnd;
                }
                // Only the first pane set for a key is kept; assigning again for the same window
                // is silently ignored and does not replace it.
                if (!_MyCustomTaskPaneDic.ContainsKey(key))
                {
                    _MyCustomTaskPaneDic.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Gets the project tree pane.
        /// </summary>
        /// <value>The project tree pane.</value>
        public static CustomTaskPane _MyProjectTreePane
        {
            get
            {
                int key = -1;
                // Uses the same key rule as _MyCustomTaskPane, so each window can also have its
                // own project-tree pane.
                if ((int)OfficeVersion >= 15 && Application.ActiveWindow != null)
                {
                    key = Application.ActiveWindow.Hwnd;
                }
                if (_MyProjectTreePaneDic.ContainsKey(key))
                {
                    return _MyProjectTreePaneDic[key];
                }
                return null;
            }
            set
            {
                int key = -1;
                if ((int)OfficeVersion >= 15 && Application.ActiveWindow != null)
                {
                    key = Application.ActiveWindow.Hwnd;
                }
                if (!_MyProjectTreePaneDic.ContainsKey(key))
                {
                    _MyProjectTreePaneDic.Add(key, value);
                }
            }
        }

        /// <summary>
        /// 隐藏窗体
        /// </summary>
        /// <param name="paneType">表示一种PaneType</param>
        /// 0：默认 1：项目树 2：其他
        public static void HiddenPane(string paneType)
        {
            try
            {
                // Trim lets " 1 " match "1"; a null paneType throws here, and the empty catch
                // swallows it.
                switch (paneType.Trim())
                {
                    case "1":
                        // Each property read recomputes the key from the currently active window,
                        // so this hides the pane belonging to that window only.
                        if (ThisAddIn._MyProjectTreePane != null && ThisAddIn._MyProjectTreePane.Visible)
                        {
                            ThisAddIn._MyProjectTreePane.Visible = false;
                        }
                        break;
                    case "2":
                        if (ThisAddIn._MyCustomTaskPane != null && ThisAddIn._MyCustomTaskPane.Visible)
                        {
                            ThisAddIn._MyCustomTaskPane.Visible = false;
                        }
                        if (ThisAddIn._MyProjectTreePane != null && ThisAddIn._MyProjectTreePane.Visible)
                        {
                            ThisAddIn._MyProjectTreePane.Visible = false;
                        }
                        break;
                    // "0" and any unrecognised code hide only the custom task pane; "2" hides both
                    // panes; "1" hides only the project tree.
                    case "0":
                    default:
                        if (ThisAddIn._MyCustomTaskPane != null && ThisAddIn._MyCustomTaskPane.Visible)
                        {
                            ThisAddIn._MyCustomTaskPane.Visible = false;
                        }
                        break;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Gets the office version.
        /// </summary>
        /// <value>The office version.</value>
        public static OfficeVer OfficeVersion
        {
            get
            {
                if (_officeVersion == OfficeVer.unknown)
                {
                    // Takes the text before the first dot, for example "16.0" gives 16.
                    int ver = int.Parse(Application.Version.Substring(0, Application.Version.IndexOf('.')));
                    switch (ver)
                    {
                        case 12:
                        case 14:
                        case 15:
                        case 16:
                            // Known majors map to their enum value; anything else, such as 11 or
                            // 17, becomes other (0xffff), which still counts as >= 15 for the
                            // pane-key checks.
                            _officeVersion = (OfficeVer)ver;
                            break;
                        default:
                            _officeVersion = OfficeVer.other;
                            break;
                    }

                }
                return _officeVersion;
            }
        }
    }
}
