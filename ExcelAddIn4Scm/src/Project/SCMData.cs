/*
 * Builds and caches an in-memory model of one workbook's project data from its workbook-level
 * names. GetSCMDATA returns a cached SCMData keyed by the workbook's FullName, or else builds one
 * through CheckData and caches it only when building succeeds. CheckData groups names by prefix,
 * takes the first sheet with a project id as the project sheet, then turns every sheet with a
 * folder id into a Folder with its Cabinets. Any missing name, broken reference or bad row layout
 * makes the whole result null.
 */
using ExcelAddIn4Scm.Common;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using static ExcelAddIn4Scm.Common.CommonClass;
using Application = Microsoft.Office.Interop.Excel.Application;
using Microsoft.CSharp.RuntimeBinder;
using log4net.Repository.Hierarchy;
using System.Windows.Forms;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// Holds the project sheet, the named ranges for its data and reserve blocks, and the folders
    /// found in the same workbook.
    /// </summary>
    public class SCMData
    {
        public Workbook _workbook;
        public Worksheet _worksheet;
        public string F_Project_ID = "";

        private Name _dataName;
        private Name _reserveName;
        /// <summary>
        /// Looks the name up on first read and swallows lookup errors, so it stays null and is
        /// looked up again on the next read.
        /// </summary>
        public Name DataName
        {
            get
            {
                if (_dataName == null)
                {
                    try
                    {
                        _dataName = _workbook.Names.Item(RangeNameType.projectData.ToString());
                    }
                    catch { }
                }
                return _dataName;
            }
            set { _dataName = value; }
        }
        public Name ReserveName
        {
            get
            {
                if (_reserveName == null)
                {
                    try
                    {
                        _reserveName = _workbook.Names.Item(RangeNameType.projectReserve.ToString());
                    }
                    catch { }
                }
                return _reserveName;
            }
            set { _reserveName = value; }
        }

        /// <summary>
        /// Both bounds leave out the range's first and last rows: a range at row 10 with 6 rows
        /// gives Data_Start 11 and Data_End 10+6-2=14.
        /// </summary>
        public int Data_Start { get { return DataName.RefersToRange.Row + 1; } }
        public int Data_End { get { return DataName.RefersToRange.Row + DataName.RefersToRange.Rows.Count - 2; } }
        /// <summary>
        /// Throws if ReserveName could not be resolved, because it dereferences the name directly.
        /// </summary>
        public int Reserve_Start { get { return ReserveName.RefersToRange.Row + 1; } }
        public int Reserve_End { get { return ReserveName.RefersToRange.Row + ReserveName.RefersToRange.Rows.Count - 2; } }

        /// <summary>
        /// Keyed by Folder.F_ProjectTree_ID through AddFolder.
        /// </summary>
        private Dictionary<string, Folder> _folders = new Dictionary<string, Folder>();
        public Dictionary<string, Cabinet> _cabinetsDic = new Dictionary<string, Cabinet>();

        public SCMData(Worksheet sheet)
        {
            _worksheet = sheet;
            // The worksheet's Parent is late-bound and is assigned here as the owning Workbook.
            _workbook = _worksheet.Parent;
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SCMData));
        /// <summary>
        /// Cache keyed by Workbook.FullName; entries for closed workbooks stay until
        /// SCMDATADicClean runs.
        /// </summary>
        public static Dictionary<string, SCMData> SCMDATADic = new Dictionary<string, SCMData>();

        /// <summary>
        /// Drops cache entries whose key matches no FullName among the open workbooks.
        /// </summary>
        public static void SCMDATADicClean()
        {
            List<string> workbooksName = new List<string>();
            foreach (Workbook workbook in Globals.ThisAddIn.Application.Workbooks)
            {
                workbooksName.Add(workbook.FullName);
            }
            // The keys are copied first because removing from a Dictionary while enumerating it
            // throws.
            List<string> keys = new List<string>(SCMDATADic.Keys);
            foreach (string key in keys)
            {
                //如果文件名在枚举中不存在
                if (!workbooksName.Contains(key))
                {
                    //从集合中删除
                    SCMDATADic.Remove(key);
                }
            }
        }
        /// <summary>
        /// Uses the active workbook, which is null when none is open, so the overload then returns
        /// null.
        /// </summary>
        public static SCMData GetSCMDATA()
        {
            return GetSCMDATA(Globals.ThisAddIn.Application.ActiveWorkbook);
        }
        public static SCMData GetSCMDATA(Workbook Wb)
        {
            if (Wb == null)
            {
                return null;
            }
            // The cache is consulted only after this check passes, so a null here wins even over a
            // cached entry.
            if (GetSCMDATA2(Wb) == null)
            {
                return null;
            }
            // A cached entry is returned without checking the names again.
            if (SCMDATADic.ContainsKey(Wb.FullName))
            {
                return SCMDATADic[Wb.FullName];
            }
            // Stale entries are pruned only on a cache miss.
            SCMData.SCMDATADicClean();
            // A failed build is not cached, so the next call tries again; showError is false, so
            // no dialog appears on this path.
            SCMData scmData = CheckData(Wb, false);
            if (scmData != null)
            {
                SCMData.SCMDATADic.Add(Wb.FullName, scmData);
            }
            return scmData;
        }

        /// <summary>
        /// Returns a fully built SCMData or null. With showError set, a failure also asks the user
        /// whether to repair.
        /// </summary>
        public static SCMData CheckData(Workbook Wb, bool showError)
        {
            SCMData scmData = null;
            try
            {
                Dictionary<string, Name> projectNames = new Dictionary<string, Name>();
                Dictionary<string, Name> folderNames = new Dictionary<string, Name>();
                Dictionary<Worksheet, HashSet<string>> sheetCabinetIds = new Dictionary<Worksheet, HashSet<string>>();
                Dictionary<Worksheet, HashSet<string>> sheetCabinetNames = new Dictionary<Worksheet, HashSet<string>>();
                Dictionary<string, Name> cabinetNames = new Dictionary<string, Name>();

                // First pass over the names. Every cabinet* name is kept in cabinetNames, but only
                // names without a broken reference are also recorded per worksheet.
                foreach (Name name in Wb.Names)
                {
                    if (name.Name.StartsWith("project"))
                    {
                        projectNames.Add(name.Name, name);
                    }
                    else if (name.Name.StartsWith("folder"))
                    {
                        folderNames.Add(name.Name, name);
                    }
                    else if (name.Name.StartsWith("cabinet"))
                    {
                        cabinetNames.Add(name.Name, name);
                        // A name whose target was deleted shows "#REF!" and has no worksheet to
                        // resolve, so it is skipped here. Its cabinet then fails the per-sheet
                        // check further down.
                        if (!name.RefersToLocal.Contains("#REF!"))
                        {
                            if (!sheetCabinetNames.ContainsKey(name.RefersToRange.Worksheet))
                            {
                                sheetCabinetNames.Add(name.RefersToRange.Worksheet, new HashSet<string>());
                            }
                            sheetCabinetNames[name.RefersToRange.Worksheet].Add(name.Name);
                            // Only cabinetTable names contribute a cabinet id, which comes from
                            // GetGUIDFromName. The matching data and reserve names are looked up
                            // later by that id.
                            if (name.Name.StartsWith(RangeNameType.cabinetTable.ToString()))
                            {
                                if (!sheetCabinetIds.ContainsKey(name.RefersToRange.Worksheet))
                                {
                                    sheetCabinetIds.Add(name.RefersToRange.Worksheet, new HashSet<string>());
                                }
                                if (!sheetCabinetIds[name.RefersToRange.Worksheet].Contains(GetGUIDFromName(name, RangeNameType.cabinetTable)))
                                {
                                    sheetCabinetIds[name.RefersToRange.Worksheet].Add(GetGUIDFromName(name, RangeNameType.cabinetTable));
                                }
                            }
                        }
                    }
                }

                // The first sheet with a project id becomes the project sheet, and the loop stops
                // there. The projectData and projectReserve names must both exist and resolve.
                foreach (Worksheet sheet in Wb.Worksheets)
                {
                    string projectId = GetSCMPROJECTID(sheet);
                    if (!string.IsNullOrEmpty(projectId))
                    {
                        if (!projectNames.ContainsKey(RangeNameType.projectData.ToString())
                            || !projectNames.ContainsKey(RangeNameType.projectReserve.ToString())
                            || projectNames[RangeNameType.projectData.ToString()].RefersToLocal.Contains("#REF!")
                            || projectNames[RangeNameType.projectReserve.ToString()].RefersToLocal.Contains("#REF!"))
                        {
                            throw new Exception(sheet.Name + "表命名空间已损坏！");
                        }
                        scmData = new SCMData(sheet);
                        break;
                    }
                }
                if (scmData == null)
                {
                    throw new Exception("项目信息页已损坏！");
                }

                // Second pass over every sheet, the project sheet included. A sheet with a folder
                // id needs intact folderTable, folderData and folderReserve names.
                foreach (Worksheet sheet in Wb.Worksheets)
                {
                    string folderId = GetSCMID(sheet);
                    if (!string.IsNullOrEmpty(folderId))
                    {
                        if (!folderNames.ContainsKey(GetRangeName(folderId, RangeNameType.folderTable))
                            || !folderNames.ContainsKey(GetRangeName(folderId, RangeNameType.folderData))
                            || !folderNames.ContainsKey(GetRangeName(folderId, RangeNameType.folderReserve))
                            || folderNames[GetRangeName(folderId, RangeNameType.folderTable)].RefersToLocal.Contains("#REF!")
                            || folderNames[GetRangeName(folderId, RangeNameType.folderData)].RefersToLocal.Contains("#REF!")
                            || folderNames[GetRangeName(folderId, RangeNameType.folderReserve)].RefersToLocal.Contains("#REF!"))
                        {
                            throw new Exception(sheet.Name + "表命名空间已损坏！");
                        }
                        Folder folder = new Folder(sheet, folderId, scmData);
                        // Each cabinet belongs to the sheet its cabinetTable name points at. A
                        // sheet with no cabinets yields an empty set.
                        foreach (string cabinetId in sheetCabinetIds.ContainsKey(sheet) ? sheetCabinetIds[sheet] : new HashSet<string>())
                        {
                            // sheetCabinetNames[sheet] always exists here, because an id is
                            // recorded for a sheet only after the sheet's name set has been
                            // created.
                            if (!sheetCabinetNames[sheet].Contains(GetRangeName(cabinetId, RangeNameType.cabinetTable))
                                || !sheetCabinetNames[sheet].Contains(GetRangeName(cabinetId, RangeNameType.cabinetData))
                                || !sheetCabinetNames[sheet].Contains(GetRangeName(cabinetId, RangeNameType.cabinetReserve)))
                            {
                                throw new Exception(sheet.Name + "表命名空间已损坏！");
                            }
                            Cabinet cabinet = new Cabinet(folder, cabinetId);
                            cabinet.TableName = cabinetNames[GetRangeName(cabinetId, RangeNameType.cabinetTable)];
                            cabinet.DataName = cabinetNames[GetRangeName(cabinetId, RangeNameType.cabinetData)];
                            cabinet.ReserveName = cabinetNames[GetRangeName(cabinetId, RangeNameType.cabinetReserve)];
                            // The reserve block must start on the row right after the data block
                            // ends.
                            if (cabinet.Data_End + 1 != cabinet.Reserve_Start)
                            {
                                throw new Exception(sheet.Name + "表元件小记行被删除了！");
                            }
                            // At least one header row must sit between the table start and the
                            // data start.
                            if (cabinet.Data_Start - cabinet.Table_Start < 2)
                            {
                                throw new Exception(sheet.Name + "表屏柜明细表最少要有1行表头！");
                            }
                            // At least three reserve rows are needed, counting both ends:
                            // Reserve_Start 20 and Reserve_End 22 passes with a difference of 2.
                            if (cabinet.Reserve_End - cabinet.Reserve_Start < 2)
                            {
                                throw new Exception(sheet.Name + "表元件小记(含)到总计(含)之行数和最少是3行！");
                            }
                            folder.AddCabinet(cabinet);
                        }
                        // Cabinets are sorted only after all of the sheet's cabinets have been
                        // added.
                        folder.SortCabinet();
                        scmData.AddFolder(folder);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the build and is logged. Objects built so far are discarded,
                // and the method returns null.
                log.Error(ex);
                scmData = null;
                if (showError && MessageBox.Show("文件中的数据已损坏！是否修复？" + ex.Message, "错误", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // Repair runs on the active workbook, not on Wb.
                    using (Repair repair = new Repair())
                    {
                        repair.DoRepair(Globals.ThisAddIn.Application.ActiveWorkbook);
                    }
                }
            }
            return scmData;
        }

        public Dictionary<string, Folder> Folders { get { return _folders; } }
        public Dictionary<string, Cabinet> CabinetsDic { get { return _cabinetsDic; } }

        /// <summary>
        /// Dictionary.Add throws if a folder with the same F_ProjectTree_ID was already added, so
        /// in CheckData a duplicate id fails the whole build.
        /// </summary>
        public void AddFolder(Folder folder)
        {
            _folders.Add(folder.F_ProjectTree_ID, folder);
        }

        /// <summary>
        /// Walks the cabinets from the last index down, so indexes stay valid if DeleteCabinet
        /// removes entries from Cabinets. An unknown id throws KeyNotFoundException.
        /// </summary>
        public void DeleteFolder(string F_ProjectTree_ID)
        {
            for (int i = _folders[F_ProjectTree_ID].Cabinets.Count - 1; i >= 0; i--)
            {
                _folders[F_ProjectTree_ID].DeleteCabinet(_folders[F_ProjectTree_ID].Cabinets[i]);
            }
            _folders.Remove(F_ProjectTree_ID);
        }
    }
}
