using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {
        /// <summary>
        /// Entry point for the report. A null dataset shows a warning and returns. Errors inside
        /// the work are logged and most are shown to the user, then rethrown to the outer catch,
        /// which logs them again and swallows them, so the caller never receives an exception.
        /// </summary>
        public void buttonReport_Click(DataSet SCMDATA)
        {
            // Null means no project data was passed; only the warning is shown and no state is
            // changed.
            if (SCMDATA == null)
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请在工程所在的Excel中生成报表!");
                return;
            }

            // Both flags are captured from the helper before being switched off, so the finally
            // block can put back the user's own settings.
            bool screenUpdating = true;
            bool displayAlerts = true;
            try
            {
                // When there is no helper, the flags are neither changed here nor restored later.
                if (ConfigCache._ExcelHelper != null)
                {
                    displayAlerts = ConfigCache._ExcelHelper.DisplayAlerts;
                    ConfigCache._ExcelHelper.DisplayAlerts = false;

                    screenUpdating = ConfigCache._ExcelHelper.ScreenUpdating;
                    ConfigCache._ExcelHelper.ScreenUpdating = false;

                    ConfigCache._ExcelHelper.ResetEntryMode();
                }
                // Lets pending window messages run before the long, screen-frozen run begins.
                System.Windows.Forms.Application.DoEvents();

                // 生成报表需禁止复制和粘贴
                RibbonScm.mInstance.CopiedCabinets = null;
                RibbonScm.mInstance.CopiedFolders = null;
                RibbonScm.mInstance.CopiedBOMs = null;
                // Cleared first so that an empty value afterwards means GetWinnerFileAndType found
                // no logo; in that case excelLogo.jpg in the add-in's base directory is used.
                PrivUtilTools.userFilePath = "";
                PrivUtilTools.GetWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, null, "logo");
                if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                {
                    PrivUtilTools.userFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
                }

                // Despite its name, this is keyed by sheet name with the SCMID as value. The first
                // pass fills it, the second pass uses it to pick sheets, and the third uses it to
                // decide which sheets survive.
                Dictionary<string, string> SCMID2SheetName = new Dictionary<string, string>();

                // When true, the summary and statement sheets get live formulas that point at
                // other sheets. When false, cells are frozen to values and columns L:M of the
                // first sheet are cleared.
                bool hasHideProp = MyConfigCache.ReportDisplayFormula;
                Excel.Workbook workbook = null;
                Excel.Workbook userWorkbook = null;
                Excel.Worksheet userSheet = null;
                try
                {
                    // Prepares the cabinet record that the AddCabinet*, UpdateCabinetRecord and
                    // MerageCabinetTotal calls below write to and _dsCabinetRecord is read from.
                    // It is paired with ClsCabinetRecord in the finally block.
                    InitCabinetRecord();
                    Excel.Workbook packWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                    CommonClass.SyncProjectSheet(CommonClass.GetProjectSheet(packWorkbook), SCMDATA);
                    // This value is replaced before userSheet is used again.
                    userSheet = packWorkbook.Worksheets[1];

                    string packbookName = packWorkbook.FullName;
                    // Both DTOs read row 0 of their tables, so an empty T_ProjectInfo or
                    // T_ProjectEx throws here and lands in the inner catch.
                    ProjectInfoDTO pi = new ProjectInfoDTO(SCMDATA.Tables["T_ProjectInfo"].Rows[0]);
                    ProjectExDTO pd = new ProjectExDTO(SCMDATA.Tables["T_ProjectEx"].Rows[0]);
                    DataSet SetProject = ProjectExSrv.GetAdditionInfo(packWorkbook);
                    Dictionary<string, int> folderCabinetCounts = ProjectExSrv.GetAdditionSumInfo(packWorkbook);
                    Dictionary<string, double[]> SumPrice = ProjectTreeExSrv.GetFolderCabinetPrice(packWorkbook);
                    SCMData SysSCMDATA = SCMData.GetSCMDATA(packWorkbook);
                    List<ProjectTreeDTO> ProjectList = ProjectTreeExSrv.GetFolderAndCabinetDTO(packWorkbook);

                    // The output name is derived from the project workbook's full name with a
                    // suffix. The copy is saved, then opened, so packWorkbook stays the unmodified
                    // source for the reads below.
                    string outbookName = reNameExcel(packbookName, pi, false, 0, "(内部审核报表)");

                    CommonClass.OtherSaveWinnerFile(packWorkbook, outbookName, true);

                    userWorkbook = Globals.ThisAddIn.Application.Workbooks.Open(outbookName);

                    // The template's fifth sheet supplies the header rows for the detail sheet.
                    // The template is closed without saving in the finally block.
                    workbook = OpenReportTemplate();

                    Excel.Worksheet secSheet = workbook.Worksheets[5];

                    // folderSheetCount counts the category sheets processed so far. Zero means the
                    // current sheet is the first one, and that sheet receives the template header.
                    // lastColumn is the last column read, Q.
                    int folderSheetCount = 0;
                    int lastColumn = 17;
                    // First pass. A sheet with an SCMID but no SCMPROJECTID counts as a category
                    // sheet. DelSheetProp runs on every sheet regardless.
                    foreach (Excel.Worksheet destSheet in userWorkbook.Worksheets)
                    {
                        string SCMPROJECTID = CommonClass.GetSCMPROJECTID(destSheet);
                        string SCMID = CommonClass.GetSCMID(destSheet);
                        DelSheetProp(destSheet);
                        if (string.IsNullOrEmpty(SCMPROJECTID) && !string.IsNullOrEmpty(SCMID))
                        {
                            // Sheet names are unique within a workbook, so this Add cannot
                            // collide.
                            SCMID2SheetName.Add(destSheet.Name, SCMID);
                            DeletePic(destSheet);

                            ProjectTreeDTO pDTO = ProjectList.Find(x => x.F_ProjectTree_ID == SCMID);
                            if (pDTO != null)
                            {
                                Folder folder = SysSCMDATA.Folders[SCMID];
                                // Formulas and values of columns A..Q, rows 1..UsedRange row
                                // count, are read once into 1-based arrays. They are edited in
                                // memory and written back with one assignment at the end.
                                object[,] cellFormulas = destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, lastColumn]].Formula;
                                object[,] cellValues = destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, lastColumn]].Value;
                                int cabinetProgress = 0;
                                // Cabinets are walked last to first. Progress is integer-scaled to
                                // 20; for example, with 5 cabinets it reports 4, 8, 12, 16, 20.
                                for (int j = folder.Cabinets.Count - 1; j >= 0; j--)
                                {
                                    cabinetProgress++;
                                    ConfigCache._ExcelHelper.SetStatusProgress(cabinetProgress * 20 / folder.Cabinets.Count);

                                    Cabinet cabinet = folder.Cabinets[j];
                                    // In each data row, columns B..Q except H (8) become their
                                    // current values, so those cells stop being formulas. Column A
                                    // is left as it is.
                                    for (int i = cabinet.Data_Start; i <= cabinet.Data_End; i++)
                                    {
                                        for (int intCol = 2; intCol <= lastColumn; intCol++)
                                        {
                                            if (intCol == 8)
                                            {
                                                continue;
                                            }

                                            cellFormulas[i, intCol] = cellValues[i, intCol];
                                        }
                                    }

                                    // 复位公式
                                    for (int i = cabinet.Reserve_Start; i < cabinet.Reserve_End; i++)
                                    {
                                        // Reserve rows run from Reserve_Start up to but not
                                        // including Reserve_End. Column H keeps its formula only
                                        // when IsRightFormula accepts it; otherwise it becomes the
                                        // value.
                                        if (!IsRightFormula(cellFormulas[i, 8]))
                                        {
                                            cellFormulas[i, 8] = cellValues[i, 8];
                                        }
                                    }
                                }

                                destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, lastColumn]].Formula = cellFormulas;
                            }
                        }
                    }

                    // Saved so the value-only state is on disk before the columns are moved.
                    userWorkbook.Save();

                    // Second pass, only over sheets recorded in the first pass.
                    foreach (Excel.Worksheet destSheet in userWorkbook.Worksheets)
                    {
                        string SCMID;
                        if (SCMID2SheetName.ContainsKey(destSheet.Name))
                        {
                            SCMID = SCMID2SheetName[destSheet.Name];
                            ProjectTreeDTO pDTO = ProjectList.Find(x => x.F_ProjectTree_ID == SCMID);
                            if (pDTO != null)
                            {
                                ((Excel.Range)destSheet.Columns["I:I"]).Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                                ((Excel.Range)destSheet.Columns["D:D"]).Copy(destSheet.Columns["I:I"]);
                                ((Excel.Range)destSheet.Columns["D:D"]).Delete();
                                ((Excel.Range)destSheet.Columns["I:I"]).Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                                ((Excel.Range)destSheet.Columns["O:O"]).Copy(destSheet.Columns["I:I"]);
                                ((Excel.Range)destSheet.Columns["O:O"]).Delete();
                                ((Excel.Range)destSheet.Columns["J:J"]).Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
                                ((Excel.Range)destSheet.Columns["L:L"]).Copy(destSheet.Columns["J:J"]);
                                ((Excel.Range)destSheet.Columns["L:L"]).Delete();

                                // Re-read after the moves, because every array index from here on
                                // uses the new column positions.
                                object[,] cellFormulas = destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, lastColumn]].Formula;
                                string sheetName = destSheet.Name;
                                Folder folder = SysSCMDATA.Folders[SCMID];
                                for (int j = folder.Cabinets.Count - 1; j >= 0; j--)
                                {
                                    var cabinet = folder.Cabinets[j];
                                    // Cabinet j's price is read from row j+2 of the folder's
                                    // DataName range; for example, cabinet 0 uses row 2.
                                    object priceFormula = folder.DataName.RefersToRange.Formula[j + 2, FolderColumn.priceColumn];
                                    // When the price cell is empty or not a formula, the cabinet's
                                    // whole table, Table_Start..Table_End, is logged for deletion,
                                    // and no header or total is written for it.
                                    if (priceFormula == null ||
                                        !priceFormula.ToString().Trim().StartsWith("="))
                                    {
                                        AddCabinetDelRow(sheetName, cabinet.F_ProjectTree_ID, cabinet.Table_Start, cabinet.Table_End);
                                        continue;
                                    }

                                    //统计项的处理
                                    AddCabinetTotal(sheetName, cabinet.F_ProjectTree_ID, cabinet.Reserve_End);
                                    // The total row is Reserve_End. For example, with Reserve_End
                                    // 40: F40 holding "=2" gives G40 "=E40*2", a constant 3 gives
                                    // "=E40*3", and an empty F40 gives "=E40*G39".
                                    int pointCount = cabinet.Reserve_End;

                                    // 统计项数量栏必须显示值
                                    string objNumber = ((Excel.Range)destSheet.Cells[pointCount, 6]).Formula;
                                    // A leading '=' is stripped from the formula. A plain
                                    // constant is used as it is.
                                    if (!string.IsNullOrEmpty(objNumber))
                                    {
                                        // The two-argument Substring here takes everything after
                                        // the first character.
                                        objNumber = objNumber.StartsWith("=") ? objNumber.Substring(1, objNumber.Length - 1) : objNumber;
                                        cellFormulas[pointCount, 7] = "=E" + pointCount + "*" + objNumber;
                                    }
                                    else
                                    {
                                        cellFormulas[pointCount, 7] = "=E" + pointCount + "*G" + (pointCount - 1);
                                    }
                                    // F is cleared after its content has gone into G's formula. A
                                    // is blanked and B gets the total label.
                                    cellFormulas[pointCount, 6] = "";
                                    cellFormulas[pointCount, 1] = "";
                                    cellFormulas[pointCount, 2] = "总计";

                                    // The last two rows of the block get format code 3, and the
                                    // data rows up to two rows before the total get code 4.
                                    AddCabinetFormatRow(sheetName, cabinet.F_ProjectTree_ID, pointCount - 1, pointCount, 3);
                                    AddCabinetFormatRow(sheetName, cabinet.F_ProjectTree_ID, cabinet.Data_Start, pointCount - 2, 4);

                                    //柜名
                                    ProjectTreeDTO cabinetDTO = pDTO.subTreeNodeList.Find(x => x.F_ProjectTree_ID == cabinet.F_ProjectTree_ID);
                                    // A cabinet missing from the category's subTreeNodeList gets
                                    // no label rows and no further row records.
                                    if (cabinetDTO != null)
                                    {
                                        // Only the first cabinet (j == 0) gets the category line,
                                        // three rows above its data, with a three-row format
                                        // block. Other cabinets format just the two rows above
                                        // their data.
                                        if (j == 0)
                                        {
                                            cellFormulas[cabinet.Data_Start - 3, 1] = "分类：" + pDTO.F_Name;
                                            AddCabinetFormatRow(sheetName, cabinet.F_ProjectTree_ID, cabinet.Data_Start - 3, cabinet.Data_Start - 1, 1);
                                        }
                                        else
                                        {
                                            AddCabinetFormatRow(sheetName, cabinet.F_ProjectTree_ID, cabinet.Data_Start - 2, cabinet.Data_Start - 1, 2);
                                        }
                                        // Labels and values alternate across columns A..F of the
                                        // row two above the data. A leading space is added to each
                                        // value.
                                        cellFormulas[cabinet.Data_Start - 2, 1] = "柜号：";
                                        cellFormulas[cabinet.Data_Start - 2, 2] = " " + cabinetDTO.F_Name;

                                        cellFormulas[cabinet.Data_Start - 2, 3] = "型号：";
                                        cellFormulas[cabinet.Data_Start - 2, 4] = " " + cabinetDTO.F_Model;

                                        cellFormulas[cabinet.Data_Start - 2, 5] = "名称：";
                                        cellFormulas[cabinet.Data_Start - 2, 6] = " " + cabinetDTO.F_Name2;

                                        // Logs the rows after the total row through the end of the
                                        // cabinet's table in the cabinet record.
                                        UpdateCabinetRecord(sheetName, cabinet.F_ProjectTree_ID, pointCount + 1, cabinet.Table_End);

                                        // Finds trailing blank data rows by scanning up from
                                        // Data_End, reading B (name) and C (model) from the sheet
                                        // itself. For example, with Data_End 20, rows 18 to 20
                                        // empty and row 17 named, end becomes 18. If no trailing
                                        // row is empty, end stays Data_End+1 and nothing is
                                        // logged.
                                        int end = cabinet.Data_End + 1;
                                        for (int i = cabinet.Data_End; i >= cabinet.Data_Start; i--)
                                        {
                                            object objName = destSheet.Cells[i, 2].Value;
                                            objName = objName == null ? "" : objName;

                                            object objModel = destSheet.Cells[i, 3].Value;
                                            objModel = objModel == null ? "" : objModel;

                                            if (objName.ToString() != "" || objModel.ToString() != "")
                                            {
                                                break;
                                            }

                                            end = i;
                                        }

                                        if (end <= cabinet.Data_End)
                                        {
                                            UpdateCabinetRecord(sheetName, cabinet.F_ProjectTree_ID, end, cabinet.Data_End);
                                        }

                                        // The rows logged at the top of the table are
                                        // Table_Start..Table_Start+1 for the first cabinet and
                                        // Table_Start..Table_Start+2 for the others.
                                        if (j == 0)
                                        {
                                            UpdateCabinetRecord(sheetName, cabinet.F_ProjectTree_ID, cabinet.Table_Start, cabinet.Table_Start + 1);
                                        }
                                        else
                                        {
                                            UpdateCabinetRecord(sheetName, cabinet.F_ProjectTree_ID, cabinet.Table_Start, cabinet.Table_Start + 2);
                                        }
                                    }
                                }

                                //复位公式
                                destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, lastColumn]].Formula = cellFormulas;
                                // 删除无用公式
                                destSheet.Columns["L:Q"].Delete();

                                // 删除空行
                                CleanCabinetRows(sheetName, destSheet, secSheet);

                                // Only the first category sheet receives the template header. Rows
                                // 1..Table_End-10 are deleted, and template rows 1..10 are pasted
                                // over the rows now at the top. For example, with Table_End 12,
                                // rows 1 and 2 go and the next ten rows are overwritten.
                                if (folderSheetCount == 0)
                                {
                                    int lastRow = folder.Table_End - 10;

                                    destSheet.Rows["1:" + lastRow].Delete();
                                    // The deleted top range is logged under cabinet id "0".
                                    UpdateCabinetRecord(sheetName, "0", 1, lastRow);

                                    Excel.Range copySheet = secSheet.Rows["1:10"];
                                    copySheet.Copy(destSheet.Rows["1:1"]);
                                    AddCabinetFormatRow(sheetName, "0", 1, 1, 0);

                                    // After the rename, the sheet's name no longer matches its key
                                    // in SCMID2SheetName, which is why the next pass checks this
                                    // name explicitly.
                                    destSheet.Name = "屏柜分项表";
                                    destSheet.Cells[3, 8].Value = "报价日期：" + pi.F_QuotationTime.ToString("yyyy-MM-dd");
                                    destSheet.Cells[4, 8].Value = "文件编号：" + pd.F_QuotationNumber.ToString();
                                    destSheet.Cells[6, 1].Value = pi.F_Factory_Name;
                                    destSheet.Cells[7, 1].Value = "成套设备报价(汇总)";
                                    destSheet.Cells[8, 1].Value = "项目单位：" + pi.F_Custom_Name;
                                    destSheet.Cells[9, 1].Value = "项目名称：" + pi.F_Name;
                                }
                                else
                                {
                                    // Sheets after the first have all rows up to Table_End removed
                                    // and get no template header.
                                    int lastRow = folder.Table_End;

                                    destSheet.Rows["1:" + lastRow].Delete();
                                    UpdateCabinetRecord(sheetName, "0", 1, lastRow);
                                }

                                // Counted only for sheets that passed the ProjectList check, so it
                                // decides both the header placement above and whether sheets are
                                // merged below.
                                folderSheetCount++;
                            }
                        }
                    }

                    // Saved after the restructuring, before sheets are deleted and merged.
                    userWorkbook.Save();

                    // Third pass. Every sheet that is neither the renamed sheet nor a recorded
                    // category sheet is deleted, including the project sheet.
                    foreach (Excel.Worksheet destSheet in userWorkbook.Worksheets)
                    {
                        if (destSheet.Name != "屏柜分项表" && !SCMID2SheetName.ContainsKey(destSheet.Name))
                        {
                            destSheet.Delete();
                        }
                        else
                        {
                            // Rewriting column A from Value2 replaces any formulas there with
                            // their results.
                            object[,] values = destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, 1]].Value2;
                            destSheet.Range[destSheet.Cells[1, 1], destSheet.Cells[destSheet.UsedRange.Rows.Count, 1]].Value = values;
                        }
                    }

                    // With more than one category sheet, each one is pasted below the first
                    // remaining sheet, which is the renamed sheet because the passes follow
                    // workbook order, and is then deleted.
                    if (folderSheetCount > 1)
                    {
                        Excel.Worksheet firstSheet = userWorkbook.Worksheets[1];
                        foreach (Excel.Worksheet destSheet in userWorkbook.Worksheets)
                        {
                            if (firstSheet != destSheet)
                            {
                                // Called before the paste with the first sheet's current row
                                // count. For example, with 50 rows, the pasted block starts at row
                                // 51 and the offset passed is 50.
                                MerageCabinetTotal(destSheet.Name, firstSheet.UsedRange.Rows.Count);
                                destSheet.UsedRange.Copy(firstSheet.Cells[firstSheet.UsedRange.Rows.Count + 1, 1]);
                                destSheet.Delete();
                            }
                        }
                    }

                    // In value mode the whole merged sheet is frozen and columns L:M are cleared.
                    userSheet = userWorkbook.Worksheets[1];
                    if (!hasHideProp)
                    {
                        object[,] userTemp = userSheet.UsedRange.Value2;
                        userSheet.UsedRange.Value = userTemp;
                        ((Excel.Range)userSheet.Columns["L:M"]).ClearContents();
                    }

                    // Each visible template sheet other than the detail sheet is copied in before
                    // the merged sheet, in template order. The fixed positions 1 to 5 used below
                    // depend on that order.
                    for (int i = 1; i <= workbook.Worksheets.Count; i++)
                    {
                        {
                            Excel.Worksheet sheet = workbook.Worksheets[i];

                            if (sheet.Visible == Excel.XlSheetVisibility.xlSheetVisible &&
                                sheet.Name != "屏柜分项表")
                            {
                                sheet.Copy(userSheet, System.Reflection.Missing.Value);
                            }
                        }
                    }

                    InsertPic(userWorkbook.Worksheets[5]);

                    // header tracks the row on the summary sheet that the next dataList entry will
                    // occupy. Data starts at row 16, because rows 11 to 15 hold template rows that
                    // are copied and then deleted.
                    int header = 16;

                    // Position 4 is filled as the summary sheet: header cells first, then one
                    // block per category.
                    userSheet = userWorkbook.Worksheets[4];
                    InsertPic(userSheet);
                    userSheet.Cells[3, 9].Value = "报价日期：" + pi.F_QuotationTime.ToString("yyyy-MM-dd");
                    userSheet.Cells[4, 9].Value = "文件编号：" + pd.F_QuotationNumber.ToString();
                    userSheet.Cells[6, 1].Value = pi.F_Factory_Name;
                    userSheet.Cells[7, 1].Value = "成套设备报价(汇总)";
                    userSheet.Cells[8, 1].Value = "项目单位：" + pi.F_Custom_Name;
                    userSheet.Cells[9, 1].Value = "项目名称：" + pi.F_Name;

                    int cabinetIndex = 0;
                    double totalPrice = 0;
                    List<object[,]> dataList = new List<object[,]>();
                    object[,] titleRow = null;
                    List<int> folderRows = new List<int>();
                    List<int> titleRows = new List<int>();
                    double cabinetCount = 0;
                    int startRow = 0;
                    int endRow = 0;
                    ArrayList sumPriceCells = new ArrayList();

                    // The categories and cabinets come from the original project workbook, not
                    // from the report copy.
                    foreach (Excel.Worksheet destSheet in packWorkbook.Worksheets)
                    {
                        string SCMID = CommonClass.GetSCMID(destSheet);
                        if (!string.IsNullOrEmpty(SCMID))
                        {
                            ProjectTreeDTO pDTO = ProjectList.Find(x => x.F_ProjectTree_ID == SCMID);
                            if (pDTO != null)
                            {
                                // Each category adds a name row (only the first cell set), a title
                                // row, its cabinet rows, and then its additional rows. Each entry
                                // advances header by one.
                                dataList.Add(new object[1, 11]);
                                dataList[dataList.Count - 1][0, 0] = destSheet.Name;
                                folderRows.Add(dataList.Count - 1);
                                header++;
                                if (titleRow == null)
                                {
                                    // The title row is read once from summary row 12 and cloned
                                    // for each category, so no two entries share an array.
                                    titleRow = (object[,])((object[,])userSheet.Range[userSheet.Cells[12, 1], userSheet.Cells[12, 11]].Value).Clone();
                                    dataList.Add(titleRow);
                                }
                                else
                                {
                                    dataList.Add((object[,])titleRow.Clone());
                                }
                                titleRows.Add(dataList.Count - 1);
                                header++;
                                // startRow is the first cabinet row of this category; endRow
                                // becomes its last after the loop.
                                startRow = header;
                                endRow = header;

                                int serial = 1;
                                double folderPrice = 0;
                                int count = pDTO.subTreeNodeList.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    cabinetIndex++;
                                    ConfigCache._ExcelHelper.SetStatusProgress(cabinetIndex * 20 / count);

                                    ProjectTreeDTO cabinetDTO = pDTO.subTreeNodeList[i];
                                    // folderPrice adds F_Price times F_Number for each cabinet.
                                    folderPrice += cabinetDTO.F_Price * Convert.ToDouble(cabinetDTO.F_Number);
                                    object number = cabinetDTO.F_Number;
                                    object price = cabinetDTO.F_Price;
                                    object sumPrice = cabinetDTO.F_Price * Convert.ToDouble(cabinetDTO.F_Number);
                                    // In formula mode, quantity and unit price point at the total
                                    // row recorded for the cabinet on 屏柜分项表. For example, total
                                    // row 45 gives "=屏柜分项表!E45" and "=屏柜分项表!G44". The amount
                                    // becomes F*G on this row; those references move when rows
                                    // 11:15 are deleted later.
                                    if (hasHideProp)
                                    {
                                        DataRow[] rows = _dsCabinetRecord.Tables["CabinetTotal"].Select("CabinetId = '" + cabinetDTO.F_ProjectTree_ID + "'");
                                        if (rows.Length > 0)
                                        {
                                            int cabinetTotalRow = Convert.ToInt32(rows[0]["CabinetTotalRow"]);
                                            number = "=屏柜分项表!E" + cabinetTotalRow;
                                            price = "=屏柜分项表!G" + (cabinetTotalRow - 1);
                                        }
                                        sumPrice = "=F" + header + "*G" + header;
                                    }

                                    // The eleven columns are: serial, name, name2, model, unit,
                                    // quantity, price, amount, remark, cost total (F_Price2 times
                                    // number) and margin (amount minus cost).
                                    dataList.Add(new object[1, 11]
                                    {
                                        {
                                            serial++,
                                            cabinetDTO.F_Name,
                                            cabinetDTO.F_Name2,
                                            cabinetDTO.F_Model,
                                            cabinetDTO.F_Unit,
                                            number,
                                            price,
                                            sumPrice,
                                            cabinetDTO.F_Remark,
                                            cabinetDTO.F_Price2 * Convert.ToDouble(cabinetDTO.F_Number),
                                            cabinetDTO.F_Price * Convert.ToDouble(cabinetDTO.F_Number) - cabinetDTO.F_Price2 * Convert.ToDouble(cabinetDTO.F_Number)
                                        }
                                    });
                                    header++;
                                }
                                endRow = header - 1;

                                // Additional rows are this category's child rows in SetProject
                                // with F_TotalPrice > 0, ordered by F_OrderID.
                                if (SetProject != null && SetProject.Tables["T_ProjectTree"].Select("F_ParentID='" + SCMID + "'").Length > 0)
                                {
                                    DataRow[] addRows = SetProject.Tables["T_ProjectTree"].Select("F_ParentID='" + SCMID + "' and F_TotalPrice > 0", "F_OrderID");
                                    if (addRows.Length > 0)
                                    {
                                        foreach (DataRow dr in addRows)
                                        {
                                            string price = dr["F_Price"].ToString();
                                            double total = 0;
                                            // A value that fails to parse stays 0.
                                            double.TryParse(dr["F_TotalPrice"].ToString(), out total);
                                            double cost = 0;
                                            double.TryParse(dr["F_Price2"].ToString(), out cost);
                                            // Ordinary rows get a serial number and add to
                                            // folderPrice. A row named 合计 is a subtotal: it has no
                                            // serial and adds nothing to folderPrice.
                                            if (!dr["F_Name"].ToString().Equals("合计"))
                                            {
                                                folderPrice += total;
                                                dataList.Add(new object[1, 11]
                                                {
                                                    {
                                                        serial++,
                                                        dr["F_Name"].ToString(),
                                                        dr["F_Name2"].ToString(),
                                                        dr["F_Model"].ToString(),
                                                        dr["F_Unit"].ToString(),
                                                        dr["F_Number"].ToString(),
                                                        price.Equals("0") ? "" : price,
                                                        total,
                                                        dr["F_Remark"].ToString(),
                                                        cost,
                                                        total - cost
                                                    }
                                                });
                                            }
                                            else
                                            {
                                                // A subtotal quantity of "0" becomes a SUM over the
                                                // cabinet rows. For example, with cabinets on rows
                                                // 18 to 20, it becomes "=SUM(F18:F20)".
                                                string sumNumber = dr["F_Number"].ToString();
                                                if (dr["F_Number"].ToString() == "0")
                                                {
                                                    sumNumber = "=SUM(F" + startRow + ":F" + endRow + ")";
                                                }

                                                string sumTotal;
                                                if (!hasHideProp)
                                                {
                                                    sumTotal = total.ToString();
                                                }
                                                else
                                                {
                                                    // The amount SUM runs from startRow to the row just
                                                    // before this one, so it also covers earlier
                                                    // additional rows. For example, with one extra item
                                                    // on row 21 and the subtotal on row 22, it is
                                                    // "=SUM(H18:H21)".
                                                    sumTotal = "=SUM(H" + startRow + ":H" + (header - 1) + ")";
                                                }

                                                dataList.Add(new object[1, 11]
                                                {
                                                    {
                                                        "",
                                                        dr["F_Name"].ToString(),
                                                        dr["F_Name2"].ToString(),
                                                        dr["F_Model"].ToString(),
                                                        dr["F_Unit"].ToString(),
                                                        sumNumber,
                                                        price.Equals("0") ? "" : price,
                                                        sumTotal,
                                                        dr["F_Remark"].ToString(),
                                                        cost,
                                                        total - cost
                                                    }
                                                });
                                                // The subtotal's amount cell is remembered for the
                                                // grand-total formula.
                                                sumPriceCells.Add("H" + header);
                                            }
                                            header++;
                                        }
                                    }
                                }
                                // totalPrice accumulates every category's folderPrice, with or
                                // without additional rows.
                                totalPrice += folderPrice;

                                // A category with no entry in folderCabinetCounts adds nothing to
                                // the cabinet count.
                                if (folderCabinetCounts.ContainsKey(SCMID))
                                {
                                    cabinetCount += folderCabinetCounts[SCMID];
                                }
                            }
                        }
                    }

                    // Project-level additional rows are those whose parent is the project ID, with
                    // a positive price. A null SetProject yields no rows.
                    DataRow[] projectRows = SetProject != null ? SetProject.Tables["T_ProjectTree"].Select("F_ParentID='" + pi.F_Project_ID + "' and F_Price >0", "F_OrderID") : new DataRow[0];
                    // Each project row contributes price times number, with unparsable fields read
                    // as 0. Its amount cell also joins the grand-total formula.
                    double projectPrice = 0;
                    if (projectRows.Length > 0)
                    {
                        foreach (DataRow dr in projectRows)
                        {
                            double number = 0;
                            double.TryParse(dr["F_Number"].ToString(), out number);
                            double price = 0;
                            double.TryParse(dr["F_Price"].ToString(), out price);
                            double cost = 0;
                            double.TryParse(dr["F_Price2"].ToString(), out cost);
                            double costTotal = cost * number;
                            dataList.Add(new object[1, 11]
                            {
                                {
                                    "",
                                    dr["F_Name"].ToString(),
                                    dr["F_Name2"].ToString(),
                                    dr["F_Model"].ToString(),
                                    dr["F_Unit"].ToString(),
                                    dr["F_Number"].ToString(),
                                    price,
                                    price * number,
                                    dr["F_Remark"].ToString(),
                                    costTotal,
                                    price * number - costTotal
                                }
                            });
                            projectPrice += price * number;
                            sumPriceCells.Add("H" + header);
                            header++;
                        }
                    }

                    ((Excel.Range)userSheet.Rows[13]).Copy(userSheet.Rows["16:" + (16 + dataList.Count - 1)]);
                    // Row 13's format is first copied across all data rows. Then the formats of
                    // rows 11 and 12 are applied to the category and title rows, whose positions
                    // are dataList indices offset from row 16.
                    PasteFormats((Excel.Range)userSheet.Rows[11], userSheet, 16, folderRows);
                    PasteFormats((Excel.Range)userSheet.Rows[12], userSheet, 16, titleRows);
                    // All entries are written in one call. CopyDataList receives the row list and
                    // the column count of 11.
                    userSheet.Range[userSheet.Cells[16, 1], userSheet.Cells[16 + dataList.Count - 1, 11]].Value2 = CopyDataList(dataList, 11);
                    ((Excel.Range)userSheet.Rows[15]).Copy(userSheet.Rows[16 + dataList.Count]);

                    // Builds a chain such as "H22+H30+". The trailing plus is trimmed before use.
                    string sumPriceFormula = "";
                    for (int k = 0; k < sumPriceCells.Count; k++)
                    {
                        sumPriceFormula = sumPriceFormula + sumPriceCells[k].ToString() + "+";
                    }

                    // The total row directly follows the data, so it equals the final value of
                    // header, 16 + dataList.Count.
                    int totalRow = 16 + dataList.Count;
                    // Value mode, or formula mode with no recorded cells, writes the rounded sum,
                    // for example 12345.5 becomes 12346. Otherwise C gets a formula such as
                    // "=ROUND((H22+H30),0)". In that case the formula covers only the subtotal and
                    // project-row cells that were recorded.
                    if (!hasHideProp || sumPriceFormula == "")
                    {
                        userSheet.Cells[totalRow, 3].Value = Math.Round(totalPrice + projectPrice, 0, MidpointRounding.AwayFromZero);
                        userSheet.Cells[totalRow, 6].Value = cabinetCount;
                    }
                    else
                    {
                        sumPriceFormula = sumPriceFormula.Trim('+');
                        sumPriceFormula = "=ROUND((" + sumPriceFormula + "),0)";
                        userSheet.Cells[totalRow, 3].Value = sumPriceFormula;
                        userSheet.Cells[totalRow, 3].NumberFormatLocal = "G/通用格式";
                        userSheet.Cells[totalRow, 6].Value = cabinetCount;
                    }

                    // The address without $ signs, for example "C36", feeds the ROUNDDOWN formula
                    // in H.
                    string totalAddress = ((Excel.Range)userSheet.Cells[totalRow, 3]).get_Address(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Excel.XlReferenceStyle.xlA1).Replace("$", "");
                    userSheet.Cells[totalRow, 5].Value = "台";
                    userSheet.Cells[totalRow, 8].Value = "=ROUNDDOWN(" + totalAddress + ",0)";
                    ((Excel.Range)userSheet.Rows["11:15"]).Delete();
                    // Deleting the five template rows moves the total row up by 5, so header now
                    // points at it again. For example, 20 entries give total row 36, which becomes
                    // row 31.
                    header -= 5;

                    // Position 1 gets the project name and factory details at fixed cells.
                    userSheet = userWorkbook.Worksheets[1];
                    InsertPic(userSheet);
                    userSheet.Cells[3, 11].Value = "报价日期：" + pi.F_QuotationTime.ToString("yyyy-MM-dd");
                    userSheet.Cells[4, 11].Value = "文件编号：" + pd.F_QuotationNumber.ToString();
                    userSheet.Cells[11, 1].Value = pi.F_Name;
                    userSheet.Cells[38, 1].Value = pi.F_Factory_Name;
                    userSheet.Cells[39, 1].Value = pi.F_Factory_EnglishName;
                    userSheet.Cells[43, 1].Value = "联系人：" + pi.F_Factory_Contact + "  电话：" + pi.F_Factory_Fax;

                    // Position 2 gets the statement lines. Formula mode links them to the summary
                    // total row through header.
                    userSheet = userWorkbook.Worksheets[2];
                    InsertPic(userSheet);
                    userSheet.Cells[3, 11].Value = "报价日期：" + pi.F_QuotationTime.ToString("yyyy-MM-dd");
                    userSheet.Cells[4, 11].Value = "文件编号：" + pd.F_QuotationNumber.ToString();

                    if (hasHideProp)
                    {
                        userSheet.Cells[7, 2].Value = "=\"本次报价共包含箱柜\"&屏柜汇总表!F" + header + "&\"台；\"";
                        string amountFormula = "=\"报价总金额为人民币：￥\"&屏柜汇总表!C" + header +
                                      "&\"元，计：\"&Text(屏柜汇总表!H" + header +
                                      ",\"[DBNum2][$-804]G/通用格式\")&\"元整。\"";

                        userSheet.Cells[8, 2].Value = amountFormula;
                    }
                    else
                    {
                        // Value mode recomputes the totals from the project workbook. They are the
                        // first SumPrice entry and the cabinet count of each category sheet, plus
                        // F_TotalPrice of every non-合计 row in T_ProjectTree, with no parent or
                        // sign filter.
                        double allPrice = 0;
                        double allCount = 0;
                        foreach (Excel.Worksheet destSheet in packWorkbook.Worksheets)
                        {
                            string SCMID = CommonClass.GetSCMID(destSheet);
                            if (!string.IsNullOrEmpty(SCMID))
                            {
                                if (SumPrice.ContainsKey(SCMID))
                                {
                                    allPrice += SumPrice[SCMID][0];
                                }

                                if (folderCabinetCounts.ContainsKey(SCMID))
                                {
                                    allCount += folderCabinetCounts[SCMID];
                                }
                            }
                        }

                        if (SetProject != null)
                        {
                            foreach (DataRow dr in SetProject.Tables["T_ProjectTree"].Rows)
                            {
                                if (!dr["F_Name"].ToString().Equals("合计"))
                                {
                                    // 导出成总价
                                    double price = 0;
                                    double.TryParse(dr["F_TotalPrice"].ToString(), out price);
                                    allPrice += price;
                                }
                            }
                        }

                        // Rounded half away from zero; for example, 1234.5 becomes 1235.
                        int sumHead = (int)Math.Round(allPrice, 0, MidpointRounding.AwayFromZero);

                        userSheet.Cells[7, 2].Value = "本次报价共包含箱柜" + allCount + "台；";
                        string amountText = "报价总金额为人民币：￥" + Velnera.Utils.StringUtils.ConvertInt4Fomat(sumHead)
                                      + "元，计：" + Velnera.Utils.StringUtils.CmycurD(sumHead.ToString()) + "。";
                        userSheet.Cells[8, 2].Value = amountText;
                    }

                    Excel.Worksheet projectSheet = CommonClass.GetProjectSheet(packWorkbook);

                    // The project note is read as displayed text from three rows below the
                    // project's reserve end.
                    string sheetLogoName = projectSheet.Cells[SysSCMDATA.Reserve_End + 3, ProjectColumn.nameColumn].Value != null
                        ? projectSheet.Cells[SysSCMDATA.Reserve_End + 3, ProjectColumn.nameColumn].Text.ToString()
                        : "";
                    if (string.IsNullOrEmpty(sheetLogoName))
                    {
                        userSheet.Cells[9, 1].Value = "";
                    }
                    else
                    {
                        // Multi-line text widens the row to 15 points per line plus one; for
                        // example, 3 lines give 60.
                        int lineCount = sheetLogoName.Split('\n').Length;
                        if (lineCount > 1)
                        {
                            userSheet.Cells[9, 2].RowHeight = 15 * (lineCount + 1);
                        }
                        userSheet.Cells[9, 2].Value = sheetLogoName;
                    }

                    // logoIndex is the offset of the next note row below row 9. Row 9 is taken by
                    // the project note when there is one.
                    int logoIndex;
                    if (!string.IsNullOrEmpty(sheetLogoName))
                    {
                        logoIndex = 1;
                    }
                    else
                    {
                        logoIndex = 0;
                    }

                    foreach (Excel.Worksheet destSheet in packWorkbook.Worksheets)
                    {
                        string SCMID = CommonClass.GetSCMID(destSheet);
                        if (!string.IsNullOrEmpty(SCMID))
                        {
                            Folder folder = SysSCMDATA.Folders[SCMID];
                            Regex regNum = new Regex(@"^\d+$");
                            string objLogoName = "";
                            // Scans upward from Table_End to just after Reserve_End for the last
                            // row whose column A text is all digits, then takes column B of the
                            // row below it. If no row matches, the category adds nothing.
                            for (int j = folder.Table_End; j > folder.Reserve_End; j--)
                            {
                                string serialText = destSheet.Cells[j, 1].Value != null ? destSheet.Cells[j, 1].Text.ToString() : "";

                                // 只处理序号栏为数字格式的特征说明
                                if (!regNum.IsMatch(serialText))
                                {
                                    continue;
                                }

                                objLogoName = destSheet.Cells[j + 1, 2].Value != null ? destSheet.Cells[j + 1, 2].Text.ToString() : "";
                                break;
                            }

                            if (objLogoName != "")
                            {
                                // Serials start at 3. For example, with no project note the first
                                // category note goes to row 9 with serial 3; with a note it goes
                                // to row 10 with serial 4.
                                int serialNo = 3 + logoIndex;
                                int remarkLineCount = objLogoName.Split('\n').Length;
                                if (remarkLineCount > 1)
                                {
                                    userSheet.Cells[9 + logoIndex, 2].RowHeight = 15 * (remarkLineCount + 1);
                                }
                                userSheet.Cells[9 + logoIndex, 2].Value = destSheet.Name + ":" + objLogoName;
                                userSheet.Cells[9 + logoIndex, 1].Value = serialNo;
                                // Each note row is merged across B..K after it is written.
                                userSheet.Range[userSheet.Cells[9 + logoIndex, 2], userSheet.Cells[9 + logoIndex, 11]].Merge();
                                logoIndex++;
                            }
                        }
                    }

                    // The BOM table is built from a fresh SCMDATA read of the project workbook.
                    // _cabinetList is cleared before GetFolderAndCabinetDB runs.
                    DataTable dtBom = DataSetHelper.InitT_BOM();
                    CommonClass.GetT_BOM(SCMData.GetSCMDATA(packWorkbook), dtBom);
                    _cabinetList.Clear();
                    GetFolderAndCabinetDB(packWorkbook, dtBom);
                    int conunt = 10;
                    userSheet = userWorkbook.Worksheets[3];
                    InsertPic(userSheet);

                    userSheet.Cells[3, 8].Value = "报价日期：" + pi.F_QuotationTime.ToString("yyyy-MM-dd");
                    userSheet.Cells[4, 8].Value = "文件编号：" + pd.F_QuotationNumber.ToString();

                    conunt = 11;
                    // Rows 11 to 13 hold the quote, materials and other lines, and the quote total
                    // is passed as ratio to every later row. For example, a quote of [1000, 700]
                    // and materials of [600, 450] give other = [400, 250].
                    double[] quotePrice = GetTotalAndCostPrice("报价", dtBom, SetProject, packWorkbook);
                    double ratio = quotePrice[0];
                    double ratioT = quotePrice[0];
                    double ratioC = quotePrice[1];
                    NewRow(userSheet, conunt++, new Price("报价", quotePrice), null);
                    double[] materialPrice = GetTotalAndCostPrice("材料", dtBom, SetProject, packWorkbook);
                    double sumT = materialPrice[0];
                    double sumC = materialPrice[1];
                    NewRow(userSheet, conunt++, new Price("材料(元件)", materialPrice), ratio);
                    // materialPrice is reused here, so the materials Price above must already hold
                    // its values, or this overwrites them.
                    materialPrice[0] = ratioT - sumT;
                    materialPrice[1] = ratioC - sumC;
                    NewRow(userSheet, conunt++, new Price("其他", materialPrice), ratio);

                    // Skipping two rows leaves conunt at 16 for the data-type section.
                    conunt++;
                    conunt++;
                    List<ProjectTreeDTO> projectListSCM = ProjectTreeExSrv.GetFolderAndCabinetDTO(packWorkbook);

                    // Cabinets are de-duplicated by id across categories, and the first occurrence
                    // wins.
                    Dictionary<string, ProjectTreeDTO> cabinets = new Dictionary<string, ProjectTreeDTO>();
                    foreach (ProjectTreeDTO ptdto in projectListSCM)
                    {
                        foreach (ProjectTreeDTO cdto in ptdto.subTreeNodeList)
                        {
                            if (!cabinets.ContainsKey(cdto.F_ProjectTree_ID))
                            {
                                cabinets.Add(cdto.F_ProjectTree_ID, cdto);
                            }
                        }
                    }

                    // Data-type rows start at conunt. From the second row on, a row is inserted
                    // below the one just written, so the later sections move down. After the loop
                    // x equals the row count; an empty result still advances one row.
                    DataSet ds1 = GetDatatypePrice(dtBom, cabinets);
                    if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
                    {
                        var x = 0;
                        for (x = 0; x < ds1.Tables[0].Rows.Count; x++)
                        {
                            var dr = ds1.Tables[0].Rows[x];

                            double[] price = new double[2];
                            // double.Parse throws on a null or non-numeric sum, which ends the run
                            // through the inner catch.
                            price[0] = double.Parse(dr["F_SumTotalPrice"].ToString());
                            price[1] = double.Parse(dr["F_SumCostPrice"].ToString());
                            string name = BomDTO.GetDataTypeName((DataType)(int.Parse(dr["T_DataType"].ToString())));
                            NewRow(userSheet, conunt + x, new Price(name, price), ratio);
                            if (x > 0)
                            {
                                // Cancels any pending copy mode before the row is inserted.
                                Globals.ThisAddIn.Application.CutCopyMode = 0;
                                //粘行后，行边框还是使用的原先的行边框
                                userSheet.Rows[conunt + x + 1].EntireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                            }
                        }

                        conunt += x;
                    }
                    else
                    {
                        conunt++;
                    }

                    conunt++;
                    conunt++;
                    // Style rows are written at consecutive rows without inserting. When there are
                    // none, the quote's columns D..F from row 11 are copied into the single row
                    // instead.
                    DataSet ds2 = GetStylePrice(dtBom);
                    if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
                    {
                        string cab = "";

                        int x;
                        for (x = 0; x < ds2.Tables[0].Rows.Count; x++)
                        {
                            var dr = ds2.Tables[0].Rows[x];
                            cab = ProjectTreeDTO.GetCabinetStyleName((CabinetStyle)(int.Parse(dr["Style"].ToString())));
                            double[] price = new double[2];
                            price[0] = double.Parse(dr["F_SumTotalPrice"].ToString());
                            price[1] = double.Parse(dr["F_SumCostPrice"].ToString());
                            NewRow(userSheet, conunt + x, new Price(cab, price), ratio);
                        }

                        conunt += x;
                    }
                    else
                    {
                        userSheet.Cells[conunt, 4].Value = userSheet.Cells[11, 4].Value;
                        userSheet.Cells[conunt, 5].Value = userSheet.Cells[11, 5].Value;
                        userSheet.Cells[conunt, 6].Value = userSheet.Cells[11, 6].Value;
                        conunt++;
                    }

                    conunt++;
                    conunt++;
                    // Only the five highest non-null totals are written, in descending order. If
                    // exactly one is written, the row after it is deleted.
                    DataSet ds3 = GetBomsNamePrice(dtBom, cabinets);
                    if (ds3 != null && ds3.Tables[0].Rows.Count > 0)
                    {
                        int x = 0;
                        DataRow[] drs = ds3.Tables[0].Select("F_SumTotalPrice is not null", "F_SumTotalPrice desc");
                        foreach (DataRow dr in drs)
                        {
                            double[] price = new double[2];
                            price[0] = double.Parse(dr["F_SumTotalPrice"].ToString());
                            price[1] = double.Parse(dr["F_SumCostPrice"].ToString());
                            NewRow(userSheet, conunt + x, new Price(dr["F_Series"].ToString(), price), ratio);
                            x++;

                            if (x > 4)
                            {
                                break;
                            }
                        }

                        if (x == 1)
                        {
                            userSheet.Rows[conunt + 1].Delete();
                        }
                    }

                    // Every report sheet is switched to page break preview at 100% and scrolled to
                    // A1. The first sheet is selected afterwards.
                    foreach (Excel.Worksheet destSheet in userWorkbook.Worksheets)
                    {
                        destSheet.Activate();
                        destSheet.Select();
                        destSheet.Cells[1, 1].Select();
                        Globals.ThisAddIn.Application.ActiveWindow.View = Excel.XlWindowView.xlPageBreakPreview;
                        Globals.ThisAddIn.Application.ActiveWindow.Zoom = 100;

                        Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = 1;
                        Globals.ThisAddIn.Application.ActiveWindow.ScrollColumn = 1;
                    }

                    // Any cached SCMDATA entry under the output path is dropped.
                    if (RibbonScm.mInstance.SCMDATADic.ContainsKey(outbookName))
                    {
                        RibbonScm.mInstance.SCMDATADic.Remove(outbookName);
                    }

                    ((Excel.Worksheet)userWorkbook.Worksheets[1]).Select(System.Reflection.Missing.Value);
                    userWorkbook.Worksheets[1].Cells[1, 1].Select();

                    // Final save of the finished report. The report workbook stays open.
                    userWorkbook.Save();
                }
                catch (Exception ex)
                {
                    // A date-parse failure gets a hint about the system date format. The exact
                    // HRESULT message text is logged but not shown. Every other message is shown,
                    // and all of them are rethrown.
                    log.Error(ex);
                    if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                    {
                        string message = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
                        PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, message);
                    }
                    else if (!ex.Message.Equals("异常来自 HRESULT:0x800A03EC"))
                    {
                        PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
                    }

                    throw ex;
                }
                finally
                {
                    // Runs after success or failure. The template is closed without saving, the
                    // Excel flags are restored when a helper exists, the cabinet record is
                    // released, and the status bar and menus are refreshed.
                    if (workbook != null)
                    {
                        workbook.Close(false, Type.Missing, Type.Missing);
                        workbook = null;
                    }

                    if (ConfigCache._ExcelHelper != null)
                    {
                        ConfigCache._ExcelHelper.DisplayAlerts = displayAlerts;
                        ConfigCache._ExcelHelper.ScreenUpdating = screenUpdating;
                    }

                    ClsCabinetRecord();
                    RibbonScm.mInstance.SetExcelStatusBarText();
                    CommonClass.SetMenuVisible();
                }
            }
            catch (Exception ex)
            {
                // Last stop for every error from the report, including rethrown ones. They are
                // logged here and go no further.
                log.Error(ex);
            }
        }
    }
}
