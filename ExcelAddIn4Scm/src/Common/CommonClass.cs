/*
 * Connects Excel workbooks to the add-in's project data model. The ribbon helpers enable, disable,
 * show or hide buttons according to the login toggle's label. GetSCMDATA2 parses the XML kept in a
 * worksheet custom property into a DataSet and caches it per workbook path in
 * RibbonScm.mInstance.SCMDATADic. SyncProjectSheet then passes sheet edits on to the project
 * services together with that DataSet. Project, folder and cabinet regions of a sheet are tracked
 * through hidden workbook names: GetRangeName builds them, the Name* methods create them, and
 * DoSyncSCMDATA checks them while recording the broken regions it has already reported. The
 * GetT_BOM overloads walk project, then folder, then cabinet, turning each non-empty row of a
 * cabinet's data range into a BOMData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using Utils;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using ExcelDna.Integration;
using FarPoint.Win.Spread;
using AdjustPriceControl;
using System.Runtime.InteropServices;
using System.Resources;
using ExcelAddIn4Scm.Components;
using log4net;
using DataTable = System.Data.DataTable;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// Holds only static members. Its one piece of mutable state of its own is _errorDic, which is
    /// shared by every workbook and every call.
    /// </summary>
    public class CommonClass
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CommonClass));

        /// <summary>
        /// Used as a set of project tree IDs whose named ranges were last found broken; the values
        /// are always "". Because it is static, an ID reported once stays recorded across workbooks
        /// until a later check finds that region valid.
        /// </summary>
        private static Dictionary<string, string> _errorDic = new Dictionary<string, string>();

        /// <summary>
        /// Returns the ribbon to its logged-out state. The login label must be set before
        /// SetMenuVisible runs, because that method reads the label; once it is "登录\n" with no
        /// "退出", the menu groups get hidden.
        /// </summary>
        public static void SetTabButtonsDisabled()
        {
            RibbonScm.mInstance.SetButton_Enabled("buttonNewWizard", false);
            RibbonScm.mInstance.SetButton_Enabled("buttonOpenFile", false);
            RibbonScm.mInstance.SetButton_Enabled("buttonReportHidePrice", false);
            RibbonScm.mInstance.SetButton_Enabled("buttonReport", false);
            RibbonScm.mInstance.SetButton_Enabled("btnCustomReport", false);
            RibbonScm.mInstance.SetButton_Enabled("splitButton1", false);
            RibbonScm.mInstance.SetButton_Enabled("buttonMyFiles", false);
            RibbonScm.mInstance.SetButton_Enabled("buttonUndoAdjustFee", false);
            RibbonScm.mInstance.SetButton_Label("toggleButtonLogin", "登录\n");
            RibbonScm.mInstance.SetButton_SuperTip("toggleButtonLogin", "");
            SetMenuVisible();
            RibbonScm.mInstance.SetButton_Enabled("buttonMySet", false);
        }

        /// <summary>
        /// Shows the five menu items only when the login toggle's label contains "退出" and
        /// SCMData.GetSCMDATA() returns a project. Otherwise all five are hidden, so with no data
        /// loaded they stay hidden even while logged in.
        /// </summary>
        public static void SetMenuVisible()
        {
            if (RibbonScm.mInstance.GetButton_Label("toggleButtonLogin").Contains("退出") && SCMData.GetSCMDATA() != null)
            {
                RibbonScm.mInstance.SetButton_Visible("btnBomDistribution", true);
                RibbonScm.mInstance.SetButton_Visible("buttonTreeProject", true);
                RibbonScm.mInstance.SetButton_Visible("buttonRepair", true);
                RibbonScm.mInstance.SetButton_Visible("groupAdjustFee", true);
                RibbonScm.mInstance.SetButton_Visible("groupReport", true);
            }
            else
            {
                RibbonScm.mInstance.SetButton_Visible("btnBomDistribution", false);
                RibbonScm.mInstance.SetButton_Visible("buttonTreeProject", false);
                RibbonScm.mInstance.SetButton_Visible("buttonRepair", false);
                RibbonScm.mInstance.SetButton_Visible("groupAdjustFee", false);
                RibbonScm.mInstance.SetButton_Visible("groupReport", false);
            }
        }

        /// <summary>
        /// Saves a workbook with Excel's prompts suppressed. The MyConfigCache.OtherSaveWinnerFile
        /// flag is false for the duration of the save and true afterwards, so other code can tell
        /// that this save is in progress.
        /// </summary>
        public static void OtherSaveWinnerFile(Microsoft.Office.Interop.Excel.Workbook wb, string filename, bool SaveCopyAs)
        {
            // Cleared before any save call so that code reacting to the save sees the flag as
            // false.
            MyConfigCache.OtherSaveWinnerFile = false;
            // The previous DisplayAlerts value is kept so it can be restored after the save,
            // rather than forcing alerts back on.
            bool flag = Globals.ThisAddIn.Application.DisplayAlerts;
            Globals.ThisAddIn.Application.DisplayAlerts = false;
            // Three modes. An empty or null filename saves in place. SaveCopyAs writes a copy
            // while the open workbook keeps its current path. SaveAs moves the open workbook to
            // the new path.
            if (string.IsNullOrEmpty(filename))
            {
                wb.Save();
            }
            else if (SaveCopyAs)
            {
                wb.SaveCopyAs(filename);
            }
            else
            {
                wb.SaveAs(filename);
            }
            Globals.ThisAddIn.Application.DisplayAlerts = flag;
            MyConfigCache.OtherSaveWinnerFile = true;
        }

        /// <summary>
        /// Uses the active workbook; when no workbook is open, that is null and the overload below
        /// returns null.
        /// </summary>
        public static DataSet GetSCMDATA2() {
            return GetSCMDATA2(Globals.ThisAddIn.Application.ActiveWorkbook);
        }

        /// <summary>
        /// Returns the project DataSet stored in the workbook, or null when no sheet carries an
        /// "SCMDATA" custom property or when reading fails. The first sheet found with that
        /// property is used, and a successful result is cached under Wb.FullName, so later calls
        /// return the same instance without parsing again.
        /// </summary>
        public static DataSet GetSCMDATA2(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            if (Wb == null)
            {
                return null;
            }
            // A cache hit returns the stored object as is. Edits made to the returned DataSet are
            // therefore visible to every later caller for the same path.
            if (RibbonScm.mInstance.SCMDATADic.ContainsKey(Wb.FullName))
            {
                return (DataSet)RibbonScm.mInstance.SCMDATADic[Wb.FullName];
            }

            // Runs only on a cache miss, before the workbook is scanned.
            RibbonScm.mInstance.SCMDATADicClean();
            DataSet result = null;
            try
            {
                // Worksheet custom property indexes are 1-based, which is why the inner loop runs
                // from 1 through Count.
                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in Wb.Worksheets)
                {
                    if (sheet.CustomProperties.Count == 0)
                    {
                        continue;
                    }
                    for (int i = 1; i <= sheet.CustomProperties.Count; i++)
                    {
                        if (sheet.CustomProperties[i].Name != "SCMDATA")
                        {
                            continue;
                        }
                        // The presence of an "SCMZIP" property anywhere on the same sheet marks
                        // the SCMDATA value as compressed. Its own value is never read.
                        bool b = false;
                        foreach (CustomProperty p in sheet.CustomProperties)
                        {
                            if (p.Name == "SCMZIP")
                            {
                                b = true;
                                break;
                            }
                        }
                        string xml = sheet.CustomProperties[i].Value.ToString();
                        // If decompression yields null or "", an empty DataSet is returned at
                        // once. Neither the cache nor IsExWinnerFile is touched, so the next call
                        // tries again.
                        if (b)
                        {
                            string tempRetStr = RibbonScm.mInstance.DeCompress(xml);
                            if (string.IsNullOrEmpty(tempRetStr))
                            {
                                return new DataSet();
                            }
                            xml = tempRetStr;
                        }
                        StringReader source = new StringReader(xml);
                        DataSet dstemp = new DataSet();
                        // dstemp holds the stored data with whatever schema the XML carries. It is
                        // only a source for the copy into the current schema below.
                        dstemp.ReadXml(source);

                        // Events are switched off while DataSetHelper.DataSetUpgrade runs against
                        // the workbook, then set back to the saved value. If the upgrade throws,
                        // the catch below turns events on again, whatever they were before.
                        bool ee = Globals.ThisAddIn.Application.EnableEvents;
                        Globals.ThisAddIn.Application.EnableEvents = false;
                        DataSetHelper.DataSetUpgrade(dstemp,Wb);
                        Globals.ThisAddIn.Application.EnableEvents = ee;

                        DataSetHelper.Replenish(dstemp);

                        // DataSetHelper.Init supplies the current table and column layout. Tables
                        // or columns found only in the stored XML are dropped, and columns missing
                        // from the XML keep the new row's defaults.
                        result = DataSetHelper.Init();
                        foreach (DataTable dt in result.Tables)
                        {
                            if (dstemp.Tables.Contains(dt.TableName))
                            {
                                foreach (DataRow dr in dstemp.Tables[dt.TableName].Rows)
                                {
                                    // Columns are matched by name: the stored XML holds only the
                                    // columns that had values, in its own order.
                                    Func<DataRow, DataRow> byName = delegate (DataRow src)
                                    {
                                        DataRow row = dt.NewRow();
                                        foreach (DataColumn c in src.Table.Columns)
                                        {
                                            // A value is copied only if the target has a column of
                                            // that name and the value is not DBNull. An empty
                                            // string is also skipped when the target column is not
                                            // a string column. For example, "" bound for a double
                                            // column is left at the row default instead of failing
                                            // conversion.
                                            if (dt.Columns.Contains(c.ColumnName) && src[c] != DBNull.Value && !(src[c] is string && (string)src[c] == "" && dt.Columns[c.ColumnName].DataType != typeof(string)))
                                            {
                                                row[c.ColumnName] = src[c];
                                            }
                                        }
                                        return row;
                                    };
                                    // Adding can raise ArgumentException for a value the target
                                    // column cannot take. The handler then turns every cell whose
                                    // text is "NaN" into 0 in the source row and copies the row
                                    // again. Any other bad value makes the second Add throw into
                                    // the outer catch.
                                    try
                                    {
                                        dt.Rows.Add(byName(dr));
                                    }
                                    catch (ArgumentException)
                                    {
                                        for (int j = 0; j < dr.ItemArray.Length; j++)
                                        {
                                            if (dr[j].ToString() == "NaN")
                                            {
                                                dr[j] = 0;
                                            }
                                        }
                                        dt.Rows.Add(byName(dr));
                                    }
                                }
                            }
                        }
                        // Only a fully rebuilt DataSet is cached. Add would throw if the path were
                        // already a key, but the cache check above returned in that case.
                        RibbonScm.mInstance.SCMDATADic.Add(Wb.FullName, result);
                        RibbonScm.mInstance.IsExWinnerFile = true;
                        return result;
                    }
                }
            }
            catch (Exception tempe)
            {
                // Any failure while reading, upgrading or copying is logged, and the method
                // returns null without caching anything.
                result = null;
                log.Error(tempe);
                Globals.ThisAddIn.Application.EnableEvents = true;
            }
            return result;
        }

        /// <summary>
        /// Returns the value of the worksheet's "SCMID" custom property. The result is null when
        /// the argument is null, is not a Worksheet (for example a chart sheet), or has no such
        /// property. The loop does not stop at a match, so with duplicate properties the last one
        /// wins.
        /// </summary>
        public static string GetSCMID(object Sh)
        {
            string result = null;
            if (Sh == null)
            {
                return result;
            }
            if (Sh is Microsoft.Office.Interop.Excel.Worksheet)
            {
                Microsoft.Office.Interop.Excel.Worksheet worksheet = Sh as Microsoft.Office.Interop.Excel.Worksheet;
                if (worksheet.CustomProperties.Count == 0)
                {
                    return result;
                }
                for (int i = 1; i <= worksheet.CustomProperties.Count; i++)
                {
                    if (worksheet.CustomProperties[i].Name == "SCMID")
                    {
                        result = worksheet.CustomProperties[i].Value.ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same lookup as GetSCMID, but for the "SCMPROJECTID" property. A non-empty value is what
        /// marks a sheet as the project sheet.
        /// </summary>
        public static string GetSCMPROJECTID(object Sh)
        {
            string result = null;
            if (Sh == null)
            {
                return result;
            }
            if (Sh is Microsoft.Office.Interop.Excel.Worksheet)
            {
                Microsoft.Office.Interop.Excel.Worksheet worksheet = Sh as Microsoft.Office.Interop.Excel.Worksheet;
                if (worksheet.CustomProperties.Count == 0)
                {
                    return result;
                }
                for (int i = 1; i <= worksheet.CustomProperties.Count; i++)
                {
                    if (worksheet.CustomProperties[i].Name == "SCMPROJECTID")
                    {
                        result = worksheet.CustomProperties[i].Value.ToString();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first worksheet, in workbook order, whose SCMPROJECTID is non-empty, or null
        /// when there is none.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Worksheet GetProjectSheet(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in Wb.Worksheets)
            {
                string scmproject = GetSCMPROJECTID(sheet);
                if (!string.IsNullOrEmpty(scmproject))
                {
                    return sheet;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for help\help.chm under the add-in's base directory. If found, Process.Start hands
        /// it to the program associated with .chm files; otherwise a warning box is shown.
        /// </summary>
        public static void OpenHelp()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "help" + Path.DirectorySeparatorChar + "help.chm");
            if (File.Exists(path))
            {
                Process.Start(path);
            }
            else
            {
                MessageBox.Show("没有帮助文件！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Only the first sheet with a project ID is synchronised. The loop returns right after it,
        /// so any later project sheets are ignored.
        /// </summary>
        public static void SyncSCMDATA(Microsoft.Office.Interop.Excel.Workbook  Wb, DataSet SCMDATA)
        {
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in Wb.Worksheets)
            {
                string scmproject = GetSCMPROJECTID(sheet);
                if (!string.IsNullOrEmpty(scmproject))
                {
                    SyncProjectSheet(sheet, SCMDATA);
                    return;
                }
            }
        }

        /// <summary>
        /// Refreshes the project DTOs from the sheet and writes them back through ProjectInfoSrv
        /// and ProjectExSrv. It assumes T_ProjectInfo and T_ProjectEx each have at least one row
        /// and reads only row 0. A null DataSet makes it do nothing.
        /// </summary>
        public static void SyncProjectSheet(Microsoft.Office.Interop.Excel.Worksheet sheet, DataSet SCMDATA)
        {
            if (SCMDATA == null)
            {
                return;
            }
            ProjectInfoDTO projectInfo = new ProjectInfoDTO(SCMDATA.Tables["T_ProjectInfo"].Rows[0]);
            // F_FileName is copied from the row explicitly. The comparison below can then find a
            // different file name only if UpdateFromWorksheet changed it.
            projectInfo.F_FileName = SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_FileName"].ToString();
            ProjectExDTO projectEx = new ProjectExDTO(SCMDATA.Tables["T_ProjectEx"].Rows[0]);
            // Overwrites the DTO fields with what the worksheet currently shows. The stored rows
            // are not modified until the two Update calls at the end, so the comparison below
            // still sees the old values.
            ProjectExSrv.UpdateFromWorksheet(projectInfo, projectEx, sheet);

            // A change to any of four fields gives the project a new identity: name, bidder,
            // quotation number or file name. For example, editing only the quotation number on the
            // sheet is enough to trigger a new GUID.
            if (SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_Name"].ToString() != projectInfo.F_Name || SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_Factory_Bidder"].ToString() != projectInfo.F_Factory_Bidder ||
                SCMDATA.Tables["T_ProjectEx"].Rows[0]["F_QuotationNumber"].ToString() != projectEx.F_QuotationNumber || SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_FileName"].ToString() != projectInfo.F_FileName)
            {
                // The new GUID is written both to the sheet's SCMPROJECTID property and to the
                // DTO, so the workbook and the data agree. Every matching property gets it if
                // there are duplicates.
                string projectid = Guid.NewGuid().ToString();
                //修改ID
                for (int i = 1; i <= sheet.CustomProperties.Count; i++)
                {
                    if (sheet.CustomProperties[i].Name == "SCMPROJECTID")
                    {
                        sheet.CustomProperties[i].Value = projectid;
                    }
                }
                projectInfo.F_Project_ID = projectid;
            }
            // These run whether or not the ID changed, so other edited fields are always stored.
            ProjectInfoSrv.Update(projectInfo, SCMDATA);
            ProjectExSrv.Update(projectEx, SCMDATA);
        }

        /// <summary>
        /// Checks that the folder identified by SCMID, and each of its cabinets, still has all
        /// three named ranges intact and a consistent row layout. It returns true only when at
        /// least one problem was found that _errorDic did not already hold. With bySheetChange
        /// true, new problems are reported but not recorded, so the same problem is reported again
        /// on the next call. An empty SCMID returns false.
        /// </summary>
        public static bool DoSyncSCMDATA(Microsoft.Office.Interop.Excel.Workbook Wb, Microsoft.Office.Interop.Excel.Worksheet sheet, DataSet SCMDATA, string SCMID, bool bySheetChange)
        {
            
            if (string.IsNullOrEmpty(SCMID))
            {
                return false;
            }
            bool needColor = false;
            try
            {
                {
                    // A name-to-Name map of the workbook, so each existence check is a dictionary
                    // lookup instead of a COM call.
                    Dictionary<string, Microsoft.Office.Interop.Excel.Name> dic = new Dictionary<string, Microsoft.Office.Interop.Excel.Name>();
                    foreach (Microsoft.Office.Interop.Excel.Name n in Wb.Names)
                    {
                        dic.Add(n.Name, n);
                    }
                    // A range counts as broken when its name is missing or its RefersToLocal
                    // contains "#REF!", which Excel puts there after the referenced cells have
                    // been deleted. If the folder's own ranges are broken, its cabinets are not
                    // checked at all.
                    if (!dic.ContainsKey(GetRangeName(SCMID, RangeNameType.folderTable)) ||
                        !dic.ContainsKey(GetRangeName(SCMID, RangeNameType.folderData)) ||
                        !dic.ContainsKey(GetRangeName(SCMID, RangeNameType.folderReserve)) ||
                        dic[GetRangeName(SCMID, RangeNameType.folderTable)].RefersToLocal.Contains("#REF!") || dic[GetRangeName(SCMID, RangeNameType.folderData)].RefersToLocal.Contains("#REF!") || dic[GetRangeName(SCMID, RangeNameType.folderReserve)].RefersToLocal.Contains("#REF!"))
                    {
                        if (!_errorDic.ContainsKey(SCMID))
                        {
                            if (!bySheetChange)
                            {
                                _errorDic.Add(SCMID, "");
                            }
                            needColor = true;
                        }
                    }
                    else
                    {
                        // The returned Name objects are not used. Each key is known to be in dic
                        // at this point.
                        GetExcelName(Wb, dic, GetRangeName(SCMID, RangeNameType.folderTable));
                        GetExcelName(Wb, dic, GetRangeName(SCMID, RangeNameType.folderData));
                        GetExcelName(Wb, dic, GetRangeName(SCMID, RangeNameType.folderReserve));
                        // The cabinets come from SCMData.GetSCMDATA(Wb).Folders[SCMID]. Each
                        // cabinet has its own try, so one failing cabinet is logged and flagged
                        // without stopping the check of the others.
                        foreach (Cabinet tempC in SCMData.GetSCMDATA(Wb).Folders[SCMID].Cabinets)
                        {
                            try
                            {
                                if (!dic.ContainsKey(GetRangeName(tempC.F_ProjectTree_ID, RangeNameType.cabinetTable)) ||
                                    !dic.ContainsKey(GetRangeName(tempC.F_ProjectTree_ID, RangeNameType.cabinetData)) ||
                                    !dic.ContainsKey(GetRangeName(tempC.F_ProjectTree_ID, RangeNameType.cabinetReserve)))
                                {
                                    if (!_errorDic.ContainsKey(tempC.F_ProjectTree_ID))
                                    {
                                        if (!bySheetChange)
                                        {
                                            _errorDic.Add(tempC.F_ProjectTree_ID, "");
                                        }
                                        needColor = true;
                                    }
                                }
                                else if (dic[GetRangeName(tempC.F_ProjectTree_ID, RangeNameType.cabinetTable)].RefersToLocal.Contains("#REF!") ||
                                    dic[GetRangeName(tempC.F_ProjectTree_ID, RangeNameType.cabinetData)].RefersToLocal.Contains("#REF!") ||
                                    dic[GetRangeName(tempC.F_ProjectTree_ID, RangeNameType.cabinetReserve)].RefersToLocal.Contains("#REF!")
                                   )
                                {
                                    if (!_errorDic.ContainsKey(tempC.F_ProjectTree_ID))
                                    {
                                        if (!bySheetChange)
                                        {
                                            _errorDic.Add(tempC.F_ProjectTree_ID, "");
                                        }
                                        needColor = true;
                                    }
                                }
                                else if (tempC.Data_End + 1 != tempC.Reserve_Start)
                                {
                                    if (!_errorDic.ContainsKey(tempC.F_ProjectTree_ID))
                                    {
                                        if (!bySheetChange)
                                        {
                                            _errorDic.Add(tempC.F_ProjectTree_ID, "");
                                        }
                                        needColor = true;
                                    }
                                }
                                else if (tempC.Data_Start - tempC.Table_Start < 2 || tempC.Reserve_End - tempC.Reserve_Start < 2)
                                {
                                    if (!_errorDic.ContainsKey(tempC.F_ProjectTree_ID))
                                    {
                                        if (!bySheetChange)
                                        {
                                            _errorDic.Add(tempC.F_ProjectTree_ID, "");
                                        }
                                        needColor = true;
                                    }
                                }
                                else
                                {
                                    // A cabinet that now passes every check leaves _errorDic, so a
                                    // later break is reported again.
                                    if (_errorDic.ContainsKey(tempC.F_ProjectTree_ID))
                                    {
                                        _errorDic.Remove(tempC.F_ProjectTree_ID);
                                    }
                                }

                            }
                            catch (Exception tem)
                            {
                                if (!_errorDic.ContainsKey(tempC.F_ProjectTree_ID))
                                {
                                    if (!bySheetChange)
                                    {
                                        _errorDic.Add(tempC.F_ProjectTree_ID, "");
                                    }
                                    needColor = true;
                                }
                                log.Error(tem);
                            }
                        }
                        // The folder is cleared from _errorDic once its own ranges are valid, even
                        // if some of its cabinets were flagged.
                        if (_errorDic.ContainsKey(SCMID))
                        {
                            _errorDic.Remove(SCMID);
                        }
                    }
                }
            }
            catch (Exception tem)
            {
                // Any exception outside the per-cabinet checks marks the folder itself as having a
                // problem.
                if (!_errorDic.ContainsKey(SCMID))
                {
                    if (!bySheetChange)
                    {
                        _errorDic.Add(SCMID, "");
                    }
                    needColor = true;
                }
                log.Error(tem);
            }

            return needColor;
        }

        /// <summary>
        /// Appends BOM rows for every cabinet of every folder to dt. Errors are logged and
        /// swallowed at each level, so a failure stops only the folder or cabinet in which it
        /// occurred.
        /// </summary>
        public static void GetT_BOM(SCMData data, DataTable dt)
        {
            try
            {
                foreach (KeyValuePair<string, Folder> keyValuePair in data.Folders)
                {
                    GetT_BOM(keyValuePair.Value, dt);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public static void GetT_BOM(Folder folder, DataTable dt)
        {
            try
            {
                foreach (Cabinet cabinet in folder.Cabinets)
                {
                    GetT_BOM(cabinet, dt);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Reads the cabinet's data range in one COM call per array. Value2 gives raw values and
        /// Formula gives each cell's formula text. Both arrays are 1-based and cover the same
        /// cells, so an index into one matches the other.
        /// </summary>
        public static void GetT_BOM(Cabinet cabinet, DataTable dt)
        {
            try
            {
                object[,] value = cabinet.DataName.RefersToRange.Value2;
                object[,] formulas = cabinet.DataName.RefersToRange.Formula;
                // The column just right of modelColumn over the same rows. Read into
                // OrinignalModel as originalModels[row, 1].
                object[,] originalModels = cabinet.folder._worksheet.Range[cabinet.folder._worksheet.Cells[cabinet.DataName.RefersToRange.Row, CabinetColumn.modelColumn + 1], cabinet.folder._worksheet.Cells[cabinet.DataName.RefersToRange.Rows.Count + cabinet.DataName.RefersToRange.Row - 1, CabinetColumn.modelColumn + 1]].Value2;
                List<BOMData> tempDatas = new List<BOMData>();
                // Row 1 and the last row of the range are the boundary rows around the data, so
                // only rows 2 through upper bound − 1 are read. For a range of 12 rows, that is
                // rows 2 to 11.
                for (int i = 2; i < value.GetUpperBound(0); i++)
                {
                    GetNewBOM(value, formulas, originalModels, i, tempDatas, cabinet,false);
                }
                // Every row is collected first and inserted afterwards. Rows skipped by GetNewBOM
                // never reach dt.
                foreach (BOMData data in tempDatas)
                {
                    AddOrReplaceDq123ProductToExcel2(data, dt);
                    // OrinignalModel is written to the last row of dt. This relies on the insert
                    // just above having appended that row at the end.
                    if (dt.Columns.Contains("OrinignalModel")) {
                        dt.Rows[dt.Rows.Count - 1]["OrinignalModel"] = data.OrinignalModel;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Same traversal as the DataTable overloads, but collects BOMData objects into dataList
        /// without inserting them anywhere.
        /// </summary>
        public static void GetT_BOM(SCMData data, List<BOMData> dataList,bool needTotalIndex)
        {
            try
            {
                foreach (KeyValuePair<string, Folder> keyValuePair in data.Folders)
                {
                    GetT_BOM(keyValuePair.Value, dataList, needTotalIndex);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public static void GetT_BOM(Folder folder, List<BOMData> dataList, bool needTotalIndex)
        {
            try
            {
                foreach (Cabinet cabinet in folder.Cabinets)
                {
                    GetT_BOM(cabinet, dataList, needTotalIndex);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        
        /// <summary>
        /// Identical reading of the cabinet range to the DataTable overload. needTotalIndex is
        /// passed through to decide how F_OrderID is numbered.
        /// </summary>
        public static void GetT_BOM(Cabinet cabinet, List<BOMData> dataList,bool needTotalIndex)
        {
            try
            {
                object[,] value = cabinet.DataName.RefersToRange.Value2;
                object[,] formulas = cabinet.DataName.RefersToRange.Formula;
                object[,] originalModels = cabinet.folder._worksheet.Range[cabinet.folder._worksheet.Cells[cabinet.DataName.RefersToRange.Row, CabinetColumn.modelColumn + 1], cabinet.folder._worksheet.Cells[cabinet.DataName.RefersToRange.Rows.Count + cabinet.DataName.RefersToRange.Row - 1, CabinetColumn.modelColumn + 1]].Value2;
                for (int i = 2; i < value.GetUpperBound(0); i++)
                {
                    GetNewBOM(value, formulas, originalModels, i, dataList, cabinet, needTotalIndex);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Builds one BOMData from row `row` of the arrays and appends it to dataList. The
        /// CabinetColumn indexes work as array columns because cabinet ranges start at sheet column
        /// 1. A row whose model, name and manufacturer are all blank or whitespace is skipped.
        /// </summary>
        private static void GetNewBOM(object[,] value, object[,] formulas, object[,] originalModels, int row, List<BOMData> dataList, Cabinet cabinet, bool needTotalIndex)
        {
            BOMData data = new BOMData();
            data.F_Model = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.modelColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.modelColumn].ToString() : "");
            data.F_Name = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.nameColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.nameColumn].ToString() : "");
            data.F_Manufacturer = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.manufacturerColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.manufacturerColumn].ToString() : "");
            if (string.IsNullOrEmpty(data.F_Model.Trim()) && string.IsNullOrEmpty(data.F_Name.Trim()) && string.IsNullOrEmpty(data.F_Manufacturer.Trim()))
            {
                return;
            }
            data.F_BOM_ID = Guid.NewGuid();
            data.F_ProjectTree_ID = new Guid(cabinet.F_ProjectTree_ID);
            // Row 2, the first data row, gets order 1. With needTotalIndex, Data_Start − 1 is
            // added; for example, Data_Start 10 and row 2 give 1 + 9 = 10.
            data.F_OrderID = row - 1;
            if (needTotalIndex) {
                data.F_OrderID += (cabinet.Data_Start - 1);
            }
            data.F_Marked_Price = 0.0;
            double markedPrice = 0.0;
            string valuestr = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.marked_PriceColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.marked_PriceColumn].ToString() : "");
            if (double.TryParse(valuestr, out markedPrice))
            {
                data.F_Marked_Price = markedPrice;
            }
            // An empty cell reads as null in Value2, so a blank unit becomes "只". Each numeric
            // field falls back to its default when the text does not parse: price 0, discount 1,
            // quantity 1.
            data.F_Unit = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.unitColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.unitColumn].ToString() : "只");
            data.F_Discount = 1.0;
            double discount = 1.0;
            valuestr = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.discountColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.discountColumn].ToString() : "");
            if (double.TryParse(valuestr, out discount))
            {
                data.F_Discount = discount;
            }
            data.F_OrderNO = "";
            // Formula returns a constant's text for a non-formula cell and "" for an empty one.
            // F_OrderNO therefore gets any non-empty discount formula or constant that does not
            // begin with "=IF(", and stays "" otherwise.
            string discountFormula = (formulas[row, ExcelAddIn4Scm.Project.CabinetColumn.discountColumn] != null) ? formulas[row, ExcelAddIn4Scm.Project.CabinetColumn.discountColumn].ToString() : "";
            if (!(discountFormula == "") && !discountFormula.Trim().StartsWith("=IF("))
            {
                data.F_OrderNO = discountFormula;
            }
            data.F_QuoteDiscount = 1.0;
            double quoteDiscount = 1.0;
            valuestr = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.quotingDiscountColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.quotingDiscountColumn].ToString() : "");
            if (double.TryParse(valuestr, out quoteDiscount))
            {
                data.F_QuoteDiscount = quoteDiscount;
            }
            data.F_Market_Price = 0.0;
            double marketPrice = 0.0;
            valuestr = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.market_PriceColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.market_PriceColumn].ToString() : "");
            if (double.TryParse(valuestr, out marketPrice))
            {
                data.F_Market_Price = marketPrice;
            }
            data.F_Cost_Price = 0.0;
            double costPrice = 0.0;
            valuestr = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.costPriceColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.costPriceColumn].ToString() : "");
            if (double.TryParse(valuestr, out costPrice))
            {
                data.F_Cost_Price = costPrice;
            }
            data.F_Numbers = 1.0;
            double quantity = 1.0;
            valuestr = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.numbersColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.numbersColumn].ToString() : "");
            if (double.TryParse(valuestr, out quantity))
            {
                data.F_Numbers = quantity;
            }
            data.F_Remark = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.remarkColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.remarkColumn].ToString() : "");
            try {
                // The type column may lie beyond the right edge of the range read. In that case
                // F_Type is left unset instead of indexing out of range, and any other error here
                // is ignored as well.
                if (ExcelAddIn4Scm.Project.CabinetColumn.typeColumn <= value.GetUpperBound(1)) {
                    data.F_Type = ((value[row, ExcelAddIn4Scm.Project.CabinetColumn.typeColumn] != null) ? value[row, ExcelAddIn4Scm.Project.CabinetColumn.typeColumn].ToString() : "");
                }
            } catch {
                
            }
            // Column 1 of originalModels is the cell just right of the model column in the same
            // sheet row, because that array starts at the data range's first row.
            data.OrinignalModel = ((originalModels[row, 1] != null) ? originalModels[row, 1].ToString() : "");
            dataList.Add(data);
        }

        /// <summary>
        /// Converts a BOMData into a BomDTO and inserts it into dt through BomSrv.Insert with false
        /// as the last argument. The parent IDs are Guid.Empty, the row is a Part with Manual
        /// source and IsSecondary.否, and several text and price fields are fixed to "" or 0.0. Any
        /// exception is swallowed, so a failed insert adds nothing and reports nothing.
        /// </summary>
        public static void AddOrReplaceDq123ProductToExcel2(BOMData data, DataTable dt)
        {
            try
            {
                BomSrv.Insert(new BomDTO(data.F_BOM_ID, data.F_ProjectTree_ID, Guid.Empty, data.F_OrderID, data.F_Name, data.F_Model, data.F_Unit, data.F_Numbers, data.F_Manufacturer, "", data.F_Marked_Price, data.F_Discount, data.F_Cost_Price, 0.0, data.F_Market_Price, 0.0, "", DataType.Part, DataSourcesType.Manual, "", "", Guid.Empty, Velnera.Common.DTO.IsSecondary.否, data.F_OrderNO, Guid.Empty, Guid.Empty, data.F_Remark, data.F_Type)
                {
                    F_QuoteDiscount = data.F_QuoteDiscount,
                    F_Type = data.F_Type
                }, dt, false);
            }
            catch { 
            }
        }

        /// <summary>
        /// Name format is the enum member's text followed by the ID with every hyphen removed. For
        /// example, ID "ab-cd" with cabinetData gives "cabinetDataabcd".
        /// </summary>
        public static string GetRangeName(string id, RangeNameType type)
        {
            return type.ToString()+ id.Replace("-", "");
        }

        /// <summary>
        /// Reverses GetRangeName: it removes the type text from the name. If 32 characters remain,
        /// as for a GUID with its hyphens stripped, the GUID is returned in hyphenated form. Any
        /// other remainder is returned unchanged.
        /// </summary>
        public static string GetGUIDFromName(Microsoft.Office.Interop.Excel.Name name, RangeNameType type)
        {
            string tempS = name.Name.Replace(type.ToString(), "");
            if (tempS.Length == 32)
            {
                return (new Guid(tempS)).ToString();
            }
            else
            {
                return tempS;
            }
        }

        /// <summary>
        /// Looks the name up through Wb.Names.Item first. If that throws, it returns the Name from
        /// dic; if dic lacks the key too, it calls Item again and lets that exception escape to the
        /// caller.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.Name GetExcelName(Microsoft.Office.Interop.Excel.Workbook Wb, Dictionary<string, Microsoft.Office.Interop.Excel.Name> dic, string key)
        {
            try
            {
                return Wb.Names.Item(key);
            }
            catch {
                if (dic.ContainsKey(key)) {
                    return dic[key];
                } else {
                    return Wb.Names.Item(key); 
                }
            }
        }

        /// <summary>
        /// Creates the hidden project-level names on the sheet's workbook and returns a new SCMData
        /// for the sheet. projectData spans one row above Data_Start through one row below
        /// Data_End. projectReserve starts on that same row below Data_End.
        /// </summary>
        public static SCMData NameProject(Microsoft.Office.Interop.Excel.Worksheet sheet, int F_Data_Start, int F_Data_End, int F_Reserve_End)
        {
            sheet.Parent.Names.Add(Name: RangeNameType.projectData.ToString(), RefersToR1C1: sheet.Range[sheet.Cells[F_Data_Start - 1, 1], sheet.Cells[F_Data_End + 1, FolderColumn.ColumnsCount]], Visible: false);
            // With F_Reserve_End 0, the reserve range ends at F_Data_End + 2. For example,
            // Data_End 20 gives rows 21–22; otherwise it ends one row below F_Reserve_End.
            sheet.Parent.Names.Add(Name: RangeNameType.projectReserve.ToString(), RefersToR1C1: sheet.Range[sheet.Cells[F_Data_End + 1, 1], sheet.Cells[F_Reserve_End == 0 ? F_Data_End+2 : F_Reserve_End + 1, FolderColumn.ColumnsCount]], Visible: false);
            return new SCMData(sheet);
        }

        /// <summary>
        /// Same layout as NameProject, plus a table range from F_Table_Start to F_Table_End. All
        /// three names get the folder's ID appended, so several folders can share one workbook.
        /// </summary>
        public static Folder NameFolder(Microsoft.Office.Interop.Excel.Worksheet sheet, string F_ProjectTree_ID, SCMData data, int F_Table_Start, int F_Table_End, int F_Data_Start, int F_Data_End, int F_Reserve_End)
        {
            sheet.Parent.Names.Add(Name: GetRangeName(F_ProjectTree_ID, RangeNameType.folderTable), RefersToR1C1: sheet.Range[sheet.Cells[F_Table_Start, 1], sheet.Cells[F_Table_End, FolderColumn.ColumnsCount]], Visible: false);
            sheet.Parent.Names.Add(Name: GetRangeName(F_ProjectTree_ID, RangeNameType.folderData), RefersToR1C1: sheet.Range[sheet.Cells[F_Data_Start - 1, 1], sheet.Cells[F_Data_End + 1, FolderColumn.ColumnsCount]], Visible: false);
            sheet.Parent.Names.Add(Name: GetRangeName(F_ProjectTree_ID, RangeNameType.folderReserve), RefersToR1C1: sheet.Range[sheet.Cells[F_Data_End + 1, 1], sheet.Cells[F_Reserve_End == 0 ? F_Data_End + 2 : F_Reserve_End + 1, FolderColumn.ColumnsCount]], Visible: false);
            return new Folder(sheet, F_ProjectTree_ID, data);
        }

        /// <summary>
        /// Cabinet names are created on the folder's workbook over the folder's worksheet and are
        /// sized to CabinetColumn.ColumnsCount. The data range carries one boundary row above and
        /// below, which GetT_BOM skips when reading.
        /// </summary>
        public static Cabinet NameCabinet(Folder folder, string F_ProjectTree_ID, int F_Table_Start, int F_Table_End, int F_Data_Start, int F_Data_End, int F_Reserve_End)
        {
            folder._workbook.Names.Add(Name: GetRangeName(F_ProjectTree_ID, RangeNameType.cabinetTable), RefersToR1C1: folder._worksheet.Range[folder._worksheet.Cells[F_Table_Start, 1], folder._worksheet.Cells[F_Table_End, CabinetColumn.ColumnsCount]], Visible: false);
            folder._workbook.Names.Add(Name: GetRangeName(F_ProjectTree_ID, RangeNameType.cabinetData), RefersToR1C1: folder._worksheet.Range[folder._worksheet.Cells[F_Data_Start - 1, 1], folder._worksheet.Cells[F_Data_End + 1, CabinetColumn.ColumnsCount]], Visible: false);
            // Unlike folders and the project, the cabinet reserve range ends exactly at
            // F_Reserve_End, and a zero end is not given special treatment.
            folder._workbook.Names.Add(Name: GetRangeName(F_ProjectTree_ID, RangeNameType.cabinetReserve), RefersToR1C1: folder._worksheet.Range[folder._worksheet.Cells[F_Data_End + 1, 1], folder._worksheet.Cells[F_Reserve_End, CabinetColumn.ColumnsCount]], Visible: false);
            return new Cabinet(folder, F_ProjectTree_ID);
        }

        /// <summary>
        /// The member names are part of every stored range name, through GetRangeName and
        /// GetGUIDFromName. Renaming a member would stop names already saved in workbooks from
        /// being found.
        /// </summary>
        public enum RangeNameType
        {
            folderTable,
            folderData,
            folderReserve,
            cabinetTable,
            cabinetData,
            cabinetReserve,
            projectData,
            projectReserve
        }
    }
}
