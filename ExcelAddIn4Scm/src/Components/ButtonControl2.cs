/*
 * Works out which folder and cabinet buttons should be enabled, from the active sheet and the
 * selected range. SetButtonEnabled looks for a project ID or a folder ID on the active sheet. It
 * then switches the whole folder or cabinet button group on or off through SetFolderMenuVisible
 * and SetCabinetMenuVisible, and afterwards turns paste off when there is nothing copied. The
 * static SetButtonEnabledFolder and SetButtonEnabledCabinet answer for one named button at a time,
 * comparing each selected area with the data row bounds from SCMData. The static InFolderDataRow
 * flag is written by both SetFolderMenuVisible and SetButtonEnabledFolder, and every path relies
 * on RibbonScm.mInstance already being set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace ExcelAddIn4Scm.Components
{
    public class ButtonControl2
    {
        /// <summary>
        /// Exceptions caught in this class are logged here and swallowed rather than rethrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ButtonControl2));

        public ButtonControl2()
        {
        }

        //设置按钮禁用启用
        public void SetButtonEnabled(object Sh, Microsoft.Office.Interop.Excel.Range Target)
        {
            // While IsUpdataBackground is set nothing is touched, so the buttons keep whatever
            // state they had before.
            if (RibbonScm.mInstance.IsUpdataBackground) //如果表示正在执行后台更新数据，则直接不继续执行以下的操作；
                return;

            try
            {
                // With no active sheet, the else branch disables both the folder and the cabinet
                // groups.
                if (Globals.ThisAddIn.Application.ActiveSheet != null)
                {
                    //设置文件夹按钮是否禁用
                    if (!String.IsNullOrEmpty(ExcelAddIn4Scm.Common.CommonClass.GetSCMPROJECTID(Globals.ThisAddIn.Application.ActiveSheet)))
                    {
                        // A sheet with a project ID counts as a folder sheet, and this test runs
                        // before the folder ID test, so a sheet carrying both IDs is treated as a
                        // folder sheet.
                        SetFolderMenuVisible(true);
                        SetCabinetMenuVisible(false);
                        // SetFolderMenuVisible(true) has just enabled paste, so this check must
                        // run after it to turn paste off again. Paste stays on only in cut or copy
                        // mode with a selection and with both copy lists non-empty.
                        if (Globals.ThisAddIn.Application.CutCopyMode == 0
                            || Globals.ThisAddIn.Application.Selection == null
                            || RibbonScm.mInstance.CopiedFolders == null
                            || RibbonScm.mInstance.CopiedFolders.Count == 0
                            || RibbonScm.mInstance.CopyFolderList.Count == 0)
                        {
                            RibbonScm.mInstance.SetButton_Enabled("buttonPasteFolder", false);
                        }
                    }
                    //设置文件柜按钮禁用启用
                    else if (!String.IsNullOrEmpty(ExcelAddIn4Scm.Common.CommonClass.GetSCMID(Globals.ThisAddIn.Application.ActiveSheet)))
                    {
                        // The sheet has no project ID but does have a folder ID, so it is treated
                        // as a cabinet sheet.
                        SetFolderMenuVisible(false);
                        SetCabinetMenuVisible(true);
                        // Only CopiedCabinets is checked here, not a second list as on the folder
                        // side.
                        if (Globals.ThisAddIn.Application.CutCopyMode == 0 ||
                            RibbonScm.mInstance.CopiedCabinets == null || RibbonScm.mInstance.CopiedCabinets.Count == 0)
                        {
                            RibbonScm.mInstance.SetButton_Enabled("buttonPasteCabinet", false);
                        }
                    }
                    //设置数据表按钮禁用启用
                    else
                    {
                        // A sheet with neither ID disables every folder and cabinet button.
                        SetFolderMenuVisible(false);
                        SetCabinetMenuVisible(false);
                    }
                }
                else
                {
                    SetFolderMenuVisible(false);
                    SetCabinetMenuVisible(false);
                }
            }
            catch (Exception e)
            {
                // Groups are set one button at a time, so an exception part-way can leave the
                // buttons partly updated.
                log.Error(e);
            }
        }

       
        //判断是否禁用文件按钮文件夹
        public static bool SetButtonEnabledFolder(object Sh, Microsoft.Office.Interop.Excel.Range Target, string btn)
        {
         
            // A null sheet or range falls through to the end, which returns false and clears
            // InFolderDataRow.
            if (Sh != null && Target != null)
            {
                string fId = ExcelAddIn4Scm.Common.CommonClass.GetSCMPROJECTID(Sh);
                ExcelAddIn4Scm.Project.SCMData data = ExcelAddIn4Scm.Project.SCMData.GetSCMDATA();
                // Without SCMData every folder button is reported disabled.
                if (data == null)
                {
                    InFolderDataRow = false;
                    return false;
                }
                if (!String.IsNullOrEmpty(fId))
                {
                    InFolderDataRow = true;
                    // Folder rows are taken as Data_Start to Data_Start + end - 1, one row per
                    // folder.
                    int end = data.Folders.Count;
                    bool isFolderArea = true;
                    bool isInDataArea = true;
                    // An area stays inside the folder rows only if its bottom edge fits. With
                    // Data_Start 5 and 3 folders, rows 5 to 7 qualify: Row 6 with 2 rows gives 8,
                    // which is not over 8, while Row 7 with 2 rows gives 9 and fails. isInDataArea
                    // checks only each area's top row against Data_Start..Data_End.
                    foreach (Microsoft.Office.Interop.Excel.Range area in Target.Areas)
                    {
                        if (area.Row < data.Data_Start || (area.Row + area.Rows.Count) > (data.Data_Start + end))
                        {
                            isFolderArea = false;
                        }
                        if (area.Row < data.Data_Start || area.Row > data.Data_End)
                        {
                            isInDataArea = false;
                        }
                    }
                    if (isFolderArea)
                    {
                        // Editing a folder needs exactly one area of one row.
                        if ((Target.Areas.Count > 1 || Target.Rows.Count > 1) && btn == "buttonEditFolder")
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // If any area leaves the folder rows, edit, delete and copy are disabled.
                        if (btn == "buttonEditFolder")
                        {
                            return false;
                        }
                        if (btn == "buttonDelFolder")
                        {
                            return false;
                        }
                        if (btn == "buttonCopyFolder")
                        {
                            return false;
                        }
                    }

                    // Paste needs every area's top row inside the data range, plus the same
                    // clipboard conditions that SetButtonEnabled applies.
                    if (!isInDataArea
                        || Globals.ThisAddIn.Application.CutCopyMode == 0
                        || Globals.ThisAddIn.Application.Selection == null
                        || RibbonScm.mInstance.CopiedFolders == null
                        || RibbonScm.mInstance.CopiedFolders.Count == 0
                        || RibbonScm.mInstance.CopyFolderList.Count == 0)
                    {
                        if (btn == "buttonPasteFolder")
                        {
                            return false;
                        }
                    }
                    // This overwrites the true set above, so the flag ends true only for a single
                    // one-row selection inside Data_Start..Data_End.
                    if (Target.Areas.Count == 1 && Target.Rows.Count == 1 && Target.Row >= data.Data_Start && Target.Row <= data.Data_End)
                    {
                        InFolderDataRow = true;
                    }
                    else
                    {
                        InFolderDataRow = false;
                    }
                    // Any button name not rejected above, including names this method does not
                    // test, is reported enabled.
                    return true;
                }
            }
            // Reached when an argument is null or the sheet has no project ID.
            InFolderDataRow = false;
            return false;
        }

        //区分俩按钮的状态
        static public bool InFolderDataRow = false;

        //判断文件按钮是否禁用
        public static bool SetButtonEnabledCabinet(object Sh, Microsoft.Office.Interop.Excel.Range Target, string btn)
        {
            // Failures such as the folder lookup below throwing are logged, and the method then
            // returns false.
            try
            {
                if (Sh != null && Target != null)
                {
                    ExcelAddIn4Scm.Project.SCMData data = ExcelAddIn4Scm.Project.SCMData.GetSCMDATA();
                    if (data == null)
                    {
                        return false;
                    }
                    string SCMID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(Sh);
                    if (!String.IsNullOrEmpty(SCMID))
                    {
                        // The cabinet row bounds come from this folder's Data_Start and Data_End,
                        // not from the SCMData ones.
                        ExcelAddIn4Scm.Project.Folder folder = data.Folders[SCMID];
                        int end = folder.Cabinets.Count;
                        bool isCabinetArea = true;
                        bool isInDataArea = true;
                        foreach (Microsoft.Office.Interop.Excel.Range area in Target.Areas)
                        {
                            // This is the same bottom-edge test as the folder version, against the
                            // folder's cabinet count.
                            if (area.Row < folder.Data_Start || (area.Row + area.Rows.Count) > (folder.Data_Start + end))
                            {
                                isCabinetArea = false;
                            }
                            if (area.Row < folder.Data_Start || area.Row > folder.Data_End)
                            {
                                isInDataArea = false;
                            }
                        }

                        // The paste check does not depend on where the selection is.
                        if (Globals.ThisAddIn.Application.CutCopyMode == 0 ||
                            RibbonScm.mInstance.CopiedCabinets == null || RibbonScm.mInstance.CopiedCabinets.Count == 0)
                        {
                            if (btn == "buttonPasteCabinet")
                            {
                                return false;
                            }
                        }
                        // Inside the data range, editing needs a single one-row area, and any area
                        // outside the cabinet rows disables edit, delete, copy and cut.
                        if (isInDataArea)
                        {
                            if (isCabinetArea)
                            {
                                if ((Target.Areas.Count != 1 || Target.Rows.Count != 1) && btn == "buttonEditCabinet")
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (btn == "buttonEditCabinet")
                                {
                                    return false;
                                }
                                if (btn == "buttonDelCabinet")
                                {
                                    return false;
                                }
                                if (btn == "buttonCopyCabinet")
                                {
                                    return false;
                                }
                                if (btn == "buttonCutCabinet")
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            //判断选区的范围，是否在同一个项目下面，如果不是，则不允许复制、剪切、编辑和删除。
                            Microsoft.Office.Interop.Excel.Range min = null;
                            // At least one area's top row is outside the folder's data range.
                            // These track the area with the smallest top row and the area with the
                            // lowest bottom edge.
                            Microsoft.Office.Interop.Excel.Range max = null;
                            foreach (Microsoft.Office.Interop.Excel.Range area in Target.Areas)
                            {
                                if (min == null)
                                {
                                    // The first area seeds both min and max.
                                    min = max = area;
                                    continue;
                                }
                                if (area.Row < min.Row)
                                {
                                    min = area;
                                }
                                // Bottom edges are compared one past the last row: Row 10 with 3
                                // rows gives 13.
                                if ((area.Row + area.Rows.Count) > (max.Row + max.Rows.Count))
                                {
                                    max = area;
                                }
                            }
                            // max.Row + max.Rows.Count - 1 is the last selected row, so cMin and
                            // cMax are the cabinets at the first and last selected rows.
                            ExcelAddIn4Scm.Project.Cabinet cMin = ExcelAddIn4Scm.Project.Cabinet.GetByRowIndex((Microsoft.Office.Interop.Excel.Worksheet)Sh, min.Row);
                            ExcelAddIn4Scm.Project.Cabinet cMax = ExcelAddIn4Scm.Project.Cabinet.GetByRowIndex((Microsoft.Office.Interop.Excel.Worksheet)Sh, max.Row + max.Rows.Count - 1);
                            // If either row has no cabinet, or the two belong to different
                            // F_ProjectTree_ID values, then copy, cut, edit and delete are
                            // disabled, while paste and other buttons are left as they are.
                            if (cMin == null || cMax == null || cMin.F_ProjectTree_ID != cMax.F_ProjectTree_ID)
                            {
                                if (btn == "buttonCopyCabinet")
                                {
                                    return false;
                                }
                                if (btn == "buttonCutCabinet")
                                {
                                    return false;
                                }
                                if (btn == "buttonEditCabinet")
                                {
                                    return false;
                                }
                                if (btn == "buttonDelCabinet")
                                {
                                    return false;
                                }
                            }
                        }
                        // Every button not rejected above is enabled.
                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                log.Error(e);
            }
            // Reached after a logged exception, a null argument, missing SCMData or a sheet
            // without a folder ID.
            return false;
        }

        //显示文件夹菜单
        public void SetFolderMenuVisible(bool visible)
        {
            // Enabling the folder group also sets InFolderDataRow to true, replacing any value
            // SetButtonEnabledFolder left.
            InFolderDataRow = visible;
            // Every folder button, paste included, gets the same state; callers narrow paste
            // afterwards.
            RibbonScm.mInstance.SetButton_Enabled("buttonMenuFolder", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonAddFolder", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonEditFolder", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonDelFolder", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonPasteFolder", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonCopyFolder", visible);
        }

        //显示文件柜菜单
        public void SetCabinetMenuVisible(bool visible)
        {
            // All seven cabinet buttons get the same state; SetButtonEnabled turns paste off again
            // afterwards when nothing is copied.
            RibbonScm.mInstance.SetButton_Enabled("buttonPasteCabinet", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonCopyCabinet", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonCutCabinet", visible);

            RibbonScm.mInstance.SetButton_Enabled("buttonMenuCabinet", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonAddCabinet", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonEditCabinet", visible);
            RibbonScm.mInstance.SetButton_Enabled("buttonDelCabinet", visible);
        }


        /// <summary>
        /// Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture; the
        /// constructor passes null as the control identifier.
        /// </summary>
        public class ConvertImage : AxHost
        {
            public ConvertImage()
                : base(null)
            {
            }

            public static stdole.IPictureDisp Convert(Image img)
            {
                // The `as` cast yields null if the returned object is not an IPictureDisp.
                return GetIPictureDispFromPicture(img) as stdole.IPictureDisp;
            }
        }
    }
}
