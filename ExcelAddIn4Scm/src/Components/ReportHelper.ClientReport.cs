/*
 * Builds a client quotation report by saving the active project workbook under a new name,
 * reopening that copy and rewriting it, while the original workbook `wk` stays open as the data
 * source. Each folder sheet is reshaped into cabinet blocks, each with a total row. The first
 * folder sheet becomes the summary sheet `屏柜分项表`, and the others are appended below it. Visible
 * template sheets are then copied in front, and the cover and summary sheets are filled either
 * with live formulas or with fixed values, as `ReportDisplayFormula` decides. Row edits are queued
 * per folder and cabinet between `InitCabinetRecord` and `ClsCabinetRecord`, and Excel alert and
 * screen settings are switched off for the run and restored in `finally`.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using stdole;
using Velnera.Common.DTO;
using Velnera.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;


namespace ExcelAddIn4Scm.Components
{
  public partial class ReportHelper
  {
    /// <summary>
    /// Entry point for the client report. An inner catch logs the error, may show it and rethrows.
    /// The outer catch logs again and swallows it, so no exception ever reaches the caller.
    /// </summary>
    public void btnCustomReport_Click(DataSet SCMDATA)
    {//甲方客户报表
      // A null data set returns here, before any Excel setting is changed, so nothing needs
      // restoring.
      if (SCMDATA == null)
      {
        PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请在工程所在的Excel中生成报表!");
        return;
      }

      // Both flags start as true. They get the live values only when the helper exists, and
      // `finally` writes them back under the same condition.
      bool displayAlerts = true;
      bool screenUpdating = true;
      try
      {
        if (ConfigCache._ExcelHelper != null)
        {
          // The current settings are captured before being switched off, so `finally` restores
          // what the user had rather than a fixed value.
          displayAlerts = ConfigCache._ExcelHelper.DisplayAlerts;
          ConfigCache._ExcelHelper.DisplayAlerts = false;
          screenUpdating = ConfigCache._ExcelHelper.ScreenUpdating;
          ConfigCache._ExcelHelper.ScreenUpdating = false;
          ConfigCache._ExcelHelper.ResetEntryMode();
        }

        // Lets pending UI messages be processed before the long run of Excel calls.
        System.Windows.Forms.Application.DoEvents();
        RibbonScm.mInstance.CopiedCabinets = null;
        RibbonScm.mInstance.CopiedFolders = null;
        RibbonScm.mInstance.CopiedBOMs = null;

        #region 获得单位logo文件

        // Reset to empty so the check below can tell whether `GetWinnerFileAndType` supplied a
        // logo path, instead of seeing a value left from an earlier run.
        PrivUtilTools.userFilePath = "";
        PrivUtilTools.GetWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, null, "logo");
        if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
        {
          // Falls back to `excelLogo.jpg` in the add-in's base directory.
          PrivUtilTools.userFilePath = Path.Combine(
              AppDomain.CurrentDomain.BaseDirectory, "excelLogo.jpg");
        }

        #endregion

        //记录原始的前后clone标记
        Dictionary<string, string> dicSheetOldName = new Dictionary<string, string>();

        // Read once. It decides for the whole run whether the report cells hold formulas or fixed
        // numbers.
        bool isDisplayFormula = MyConfigCache.ReportDisplayFormula;

        // Declared outside the inner try so `finally` can close the template without saving, even
        // when building fails.
        Workbook customReportTemplateWorkbook = null;//把源报表生成客户报表时的模板报表
        Worksheet reportSheet = null;
        try
        {
          try
          {
            // Starts the per-run cabinet record that the `Add*` and `UpdateCabinetRecord` calls
            // write to, that `_dsCabinetRecord` is queried from, and that `ClsCabinetRecord`
            // clears in `finally`.
            InitCabinetRecord();

            #region 加载原始数据
            // `wk` is only read from. The loops further down still take folder sheets, prices and
            // texts from it after the report copy has been rewritten.
            Workbook wk = Globals.ThisAddIn.Application.ActiveWorkbook;
            // The project sheet is synced with `SCMDATA` before any project, addition or tree data
            // is read from the workbook.
            CommonClass.SyncProjectSheet(CommonClass.GetProjectSheet(wk), SCMDATA);
            // This first value of `reportSheet` is replaced later by sheets of the report
            // workbook, at positions 3 and then 2.
            reportSheet = (Worksheet)wk.Worksheets[1];
            string currentFilePathName = wk.FullName;
            //项目信息，从工程总表里面获取
            ProjectInfoDTO projectInfo = new ProjectInfoDTO(SCMDATA.Tables["T_ProjectInfo"].Rows[0]);
            //工程量清单里面的额外
            ProjectExDTO projectEx = new ProjectExDTO(SCMDATA.Tables["T_ProjectEx"].Rows[0]);
            //清单里面的额外项
            DataSet dsAdditionInfo = ProjectExSrv.GetAdditionInfo(wk);
            //后柜柜内配件汇总信息
            Dictionary<string, int> dicFolderCabinetCount = ProjectExSrv.GetAdditionSumInfo(wk);
            // Keyed by folder id. Only element 0 of each array is used, when value-mode totals are
            // built.
            Dictionary<string, double[]> dicFolderCabinetPrice = ProjectTreeExSrv.GetFolderCabinetPrice(wk);
            //cabinet的原始数据
            SCMData scmDt = SCMData.GetSCMDATA(wk);
            //树形菜单所有节点（除了clone后的节点）
            List<ProjectTreeDTO> noCloneList = ProjectTreeExSrv.GetFolderAndCabinetDTO(wk);

            #endregion

            // From here on, `currentFilePathName` names the renamed copy. That path is saved,
            // reopened as `reportWorkbook`, and later used to drop its cached data.
            currentFilePathName = reNameExcel(currentFilePathName, projectInfo, false, 0, "(甲方客户报表)");
            CommonClass.OtherSaveWinnerFile(wk, currentFilePathName, true);
            Workbook reportWorkbook = Globals.ThisAddIn.Application.Workbooks.Open(currentFilePathName);

            #region 创建报告

            // Sheet 4 of the template supplies the ten header rows for the summary sheet and is
            // passed to `CleanCabinetRows`.
            customReportTemplateWorkbook = OpenCustomReportTemplate();
            // Sheet 4 of the template is kept as `dataSheet`, the source of the summary sheet's
            // ten header rows and the argument passed to `CleanCabinetRows`.
            Worksheet dataSheet = (Worksheet)customReportTemplateWorkbook.Worksheets[4];

            #region 从从报价中Project工作表取Folder和Cabinet信息

            // Counts the folder sheets processed. The first one is turned into the summary sheet,
            // and a count above one triggers the merge further down.
            int nCurrrentIndex = 0;

            #region 以“F_QUOTATIONIDENT”是否为空，判断为从报价还是从生产

            // A sheet counts as a folder sheet when it has an SCM id but no project id. Both ids
            // are read before `DelSheetProp` runs on that sheet.
            foreach (Worksheet sheetTmp in reportWorkbook.Worksheets)
            {
              string fQuotationIdent = CommonClass.GetSCMPROJECTID(sheetTmp);
              string ident = CommonClass.GetSCMID(sheetTmp);
              DelSheetProp(sheetTmp);
              // Sheet names are unique in a workbook, so the name-to-id `Add` can't meet a
              // duplicate key.
              if (string.IsNullOrEmpty(fQuotationIdent) && !string.IsNullOrEmpty(ident))
              {
                //存储前后标记
                dicSheetOldName.Add(sheetTmp.Name, ident);
                DeletePic(sheetTmp);
              }
            }
            reportWorkbook.Save();

            #endregion

            #region 删除clone对象和

            foreach (Worksheet st in reportWorkbook.Worksheets)
            {
              if (dicSheetOldName.ContainsKey(st.Name))
              {
                string folderId = dicSheetOldName[st.Name];

                // A folder sheet whose id is not in the tree list is left unchanged here, but its
                // name is still in the dictionary, so the cleanup pass keeps it.
                ProjectTreeDTO folderTreeDTO = noCloneList.Find(
                    x => x.F_ProjectTree_ID == folderId);
                if (folderTreeDTO != null)
                {
                  int rowCount = st.UsedRange.Rows.Count;

                  #region 插入需要的列

                  st.Columns["I:I", Type.Missing].Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
                  st.Columns["D:D", Type.Missing].Copy(st.Columns["I:I", Type.Missing]);
                  st.Columns["D:D", Type.Missing].Delete(Type.Missing);

                  #endregion

                  #region 获得cabinet内所有的数据
                  // Excel returns these arrays 1-based, so `cabinetValues[i, c]` is sheet row i,
                  // column c. The edits below only take effect when the array is written back over
                  // A:Q.
                  object[,] cabinetValues = st.Range[st.Cells[1, 1], st.Cells[st.UsedRange.Rows.Count, 17]].Formula;
                  // Displayed values, used to replace column G formulas that fail
                  // `IsRightFormula`.
                  object[,] cabinetPrice = st.Range[st.Cells[1, 1], st.Cells[st.UsedRange.Rows.Count, 17]].Value;
                  #endregion

                  #region 得到对应的数据信息

                  string folderName = st.Name;

                  Folder curFolder = scmDt.Folders[folderId];

                  int jProgress = 0;
                  // Cabinets are walked from last to first, so j == 0, the first cabinet, is
                  // handled last. Progress reaches 20 on the last one; with 4 cabinets it reports
                  // 5, 10, 15, 20.
                  for (int j = curFolder.Cabinets.Count - 1; j >= 0; j--)
                  {
                    jProgress++;
                    ConfigCache._ExcelHelper.SetStatusProgress(jProgress * 20 / curFolder.Cabinets.Count);

                    Cabinet tmpCabinet = curFolder.Cabinets[j];

                    // The unit price is read as a formula from the folder's named range, at row j
                    // + 2 in the price column.
                    object dPrice = curFolder.DataName.RefersToRange.Formula[j + 2, FolderColumn.priceColumn];//设备单价

                    // A missing price, or one that is a constant rather than a formula starting
                    // with "=", queues the cabinet's whole table, `Table_Start` to `Table_End`,
                    // for deletion.
                    if (dPrice == null || (dPrice != null && !dPrice.ToString().Trim().StartsWith("=")))
                    {
                      AddCabinetDelRow(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Table_Start, tmpCabinet.Table_End);
                    }
                    else
                    {
                      // A priced cabinet has its total row registered as `Reserve_End`.
                      AddCabinetTotal(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Reserve_End);

                      //只有后柜需要做如下特殊处理：为了兼容清单合计中的公式
                      for (int i = tmpCabinet.Reserve_Start; i < tmpCabinet.Reserve_End; i++)
                      {
                        // Reserve rows from `Reserve_Start` up to, but not including,
                        // `Reserve_End` keep their column G formula only if it passes
                        // `IsRightFormula`. Otherwise the cached value replaces it in the array.
                        if (!IsRightFormula(cabinetValues[i, 7]))
                        {
                          cabinetValues[i, 7] = cabinetPrice[i, 7];
                        }
                      }

                      #region 做合计行
                      // The total row is `Reserve_End`.
                      int total = tmpCabinet.Reserve_End;

                      // When column F of the total row holds something, the leading "=" is dropped
                      // and G is built as E times that text. With total = 30 and F30 "=G29", G30
                      // becomes "=E30*G29". When F is empty, G30 becomes "=E30*G29" directly, and
                      // it is set on both the cell and the array, since the array write-back
                      // overwrites the cell.
                      string number = ((Range)st.Cells[total, 6]).Formula;
                      if (!string.IsNullOrEmpty(number))
                      {
                        number = number.StartsWith("=") ? number.Substring(1, number.Length - 1) : number;
                        cabinetValues[total, 7] = "=E" + total + "*" + number;
                      }
                      else
                      {
                        ((Range)st.Cells[total, 7]).Formula = "=E" + total + "*G" + (total - 1);
                        cabinetValues[total, 7] = "=E" + total + "*G" + (total - 1);
                      }
                      // Columns F and A of the total row are cleared, and B becomes the "总计"
                      // label.
                      cabinetValues[total, 6] = "";
                      cabinetValues[total, 1] = "";
                      cabinetValues[total, 2] = "总计";

                      //增加特殊设置 原因 excel核算中对合计左对齐了
                      AddCabinetFormatRow(folderName, tmpCabinet.F_ProjectTree_ID, total - 1, total, 3);

                      #endregion

                      #region 数值合计
                      // Column F of every data row is replaced by its `Value2`, so those cells are
                      // written back as constants rather than formulas.
                      for (int i = tmpCabinet.Data_Start; i <= tmpCabinet.Data_End; i++)
                      {
                        cabinetValues[i, 6] = ((Range)st.Cells[i, 6]).Value2;
                      }

                      #endregion

                      #region 清单里的名称、型号等信息
                      // Format code 4 covers the data rows, from `Data_Start` to two rows above
                      // the total.
                      AddCabinetFormatRow(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Data_Start, total - 2, 4);

                      //允许从柜体里面找柜号
                      ProjectTreeDTO cabinetTreeDTO = folderTreeDTO.subTreeNodeList.Find(
                          x => x.F_ProjectTree_ID == tmpCabinet.F_ProjectTree_ID);
                      // If the cabinet isn't in the folder's subtree, no label row is written and
                      // no empty-row or header trimming is queued.
                      if (cabinetTreeDTO != null)
                      {

                        #region 如果是第一个箱柜，在前面显示所属分类名称

                        // Only the first cabinet puts the category label at `Data_Start - 3` and
                        // formats three rows with code 1. The others format two rows with code 2.
                        if (j == 0)
                        {
                          cabinetValues[tmpCabinet.Data_Start - 3, 1] = "分类：" + folderTreeDTO.F_Name;
                          AddCabinetFormatRow(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Data_Start - 3, tmpCabinet.Data_Start - 1, 1);
                        }
                        else
                        {
                          AddCabinetFormatRow(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Data_Start - 2, tmpCabinet.Data_Start - 1, 2);
                        }

                        #endregion

                        // Row `Data_Start - 2` becomes the label row: caption and value pairs for
                        // cabinet number, model and name in columns A to F.
                        cabinetValues[tmpCabinet.Data_Start - 2, 1] = "柜号：";
                        cabinetValues[tmpCabinet.Data_Start - 2, 2] = " " + cabinetTreeDTO.F_Name.ToString();
                        cabinetValues[tmpCabinet.Data_Start - 2, 3] = "型号：";
                        cabinetValues[tmpCabinet.Data_Start - 2, 4] = " " + cabinetTreeDTO.F_Model.ToString();
                        cabinetValues[tmpCabinet.Data_Start - 2, 5] = "名称：";
                        cabinetValues[tmpCabinet.Data_Start - 2, 6] = " " + cabinetTreeDTO.F_Name2.ToString();

                        // Queues the rows after the total row, up to `Table_End`.
                        UpdateCabinetRecord(folderName, tmpCabinet.F_ProjectTree_ID, total + 1, tmpCabinet.Table_End);
                        //处理掉空行
                        int firstEmptyRow = tmpCabinet.Data_End + 1;
                        // The scan goes upward from Data_End and stops at the first row that has
                        // something in column B or column C. Only the trailing empty rows are
                        // queued. firstEmptyRow stays at Data_End + 1 when there are none, and the
                        // check below then skips them.
                        for (int i = tmpCabinet.Data_End; i >= tmpCabinet.Data_Start; i--)
                        {
                          // Displayed values are checked, and null counts as an empty string, so a
                          // formula that yields "" also counts as empty.
                          object nameValue = ((Range)st.Cells[i, 2]).get_Value(Missing.Value);
                          nameValue = nameValue == null ? "" : nameValue;
                          object modelValue = ((Range)st.Cells[i, 3]).get_Value(Missing.Value);
                          modelValue = modelValue == null ? "" : modelValue;

                          if (nameValue.ToString() == "" && modelValue.ToString() == "")
                          {
                            firstEmptyRow = i;
                          }
                          else
                          {
                            break;
                          }
                        }

                        if (firstEmptyRow <= tmpCabinet.Data_End)
                        {
                          UpdateCabinetRecord(folderName, tmpCabinet.F_ProjectTree_ID, firstEmptyRow, tmpCabinet.Data_End);
                        }

                        //处理finder
                        if (j == 0)
                        {
                          // The leading rows queued at `Table_Start` are two for the first cabinet
                          // and three for the others.
                          UpdateCabinetRecord(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Table_Start, tmpCabinet.Table_Start + 1);
                        }
                        else
                        {
                          UpdateCabinetRecord(folderName, tmpCabinet.F_ProjectTree_ID, tmpCabinet.Table_Start, tmpCabinet.Table_Start + 2);
                        }
                      }
                      #endregion
                    }
                  }
                  #endregion

                  // A single write over A:Q puts every array edit, including the value
                  // replacements, onto the sheet.
                  st.Range[st.Cells[1, 1], st.Cells[st.UsedRange.Rows.Count, 17]].Formula = cabinetValues;

                  #region 删除clone对象

                  st.Columns["J:Q", Type.Missing].Delete(Type.Missing);

                  #endregion

                  #region 后续处理，页面位置调整

                  //修改汇总表格
                  CleanCabinetRows(folderName, st, dataSheet);

                  // For the first folder sheet, rows 1 to `Table_End - 10` are deleted (with
                  // `Table_End` 25, rows 1–15 go). The template's ten header rows are then pasted
                  // over the new rows 1–10, and the sheet is renamed.
                  if (nCurrrentIndex == 0)
                  {
                    int endRow = curFolder.Table_End - 10;
                    st.Rows["1:" + endRow].Delete(Type.Missing);

                    // Id "0" records a folder-level row range rather than one for a single
                    // cabinet.
                    UpdateCabinetRecord(folderName, "0", 1, endRow);

                    //添加屏柜分项表
                    dataSheet.Rows["1:10"].Copy(st.Rows["1:1"]);
                    AddCabinetFormatRow(folderName, "0", 1, 1, 0);

                    // The new name is no longer a dictionary key, so the cleanup pass and the
                    // formula references check for it by this exact name.
                    st.Name = "屏柜分项表";
                    // Fills the header: date and file number in H3 and H4, then factory, title,
                    // customer and project name in A6 to A9.
                    st.Cells[3, 8].Value = "报价日期：" + projectInfo.F_QuotationTime.ToString("yyyy-MM-dd");
                    st.Cells[4, 8].Value = "文件编号：" + projectEx.F_QuotationNumber.ToString();
                    st.Cells[6, 1].Value = projectInfo.F_Factory_Name;
                    st.Cells[7, 1].Value = "成套设备报价(汇总)";
                    st.Cells[8, 1].Value = "项目单位：" + projectInfo.F_Custom_Name;
                    st.Cells[9, 1].Value = "项目名称：" + projectInfo.F_Name;
                  }
                  else
                  {
                    // Later folder sheets lose every row up to `Table_End` and get no header.
                    int endRow = curFolder.Table_End;
                    st.Rows["1:" + endRow].Delete(Type.Missing);
                    UpdateCabinetRecord(folderName, "0", 1, endRow);
                  }
                  #endregion

                  nCurrrentIndex++;
                }
              }
            }

            #endregion

            #endregion

            reportWorkbook.Save();

            #region 处理稳原始报表销单的情况...
            // Deletes every sheet that is neither the summary nor a folder sheet. Each kept sheet
            // has column A rewritten with its own values, which turns formulas in that column into
            // constants.
            foreach (Worksheet ws in reportWorkbook.Worksheets)
            {
              if (ws.Name != "屏柜分项表" && !dicSheetOldName.ContainsKey(ws.Name))
              {
                ws.Delete();
              }
              else
              {
                object[,] firstColumnValues = ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Rows.Count, 1]].Value2;
                ws.Range[ws.Cells[1, 1], ws.Cells[ws.UsedRange.Rows.Count, 1]].Value = firstColumnValues;
              }
            }
            #endregion

            #region 新建索引表

            // With more than one folder sheet, each other sheet's used range is pasted below the
            // first sheet's, and that other sheet is then deleted.
            if (nCurrrentIndex > 1)
            {
              Worksheet st1 = reportWorkbook.Worksheets[1];

              foreach (Worksheet stTmp in reportWorkbook.Worksheets)
              {
                if (st1 != stTmp)
                {
                  // The offset is taken before the paste, so it equals the rows already on the
                  // first sheet, and the pasted block starts one row below that count.
                  MerageCabinetTotal(stTmp.Name, st1.UsedRange.Rows.Count);

                  //不同sheet需要粘贴转复制，剪切模式下此方式无效。
                  stTmp.UsedRange.Copy(st1.Cells[st1.UsedRange.Rows.Count + 1, 1]);
                  stTmp.Delete();
                }
              }
            }
            #endregion

            #region 添加索引的总价，填充数据
            Worksheet wsStart = reportWorkbook.Worksheets[1];

            //复制数据
            if (isDisplayFormula == false)
            {
              // In value mode the whole merged sheet is frozen to constants, and the leftover J:Q
              // columns are cleared.
              object[,] valueFinally = wsStart.UsedRange.Value2;
              wsStart.UsedRange.Value = valueFinally;
              wsStart.Columns["J:Q"].ClearContents();
            }

            // Each visible template sheet, except one named as the summary, is copied before
            // `wsStart`, which keeps the template order: T1, T2 gives T1, T2, wsStart. The later
            // steps reach sheets by position 1 to 4, so the number of visible template sheets
            // decides which sheet each one fills.
            for (int j = 1; j <= customReportTemplateWorkbook.Worksheets.Count; j++)
            {
              Worksheet worksheetExcel = (Worksheet)customReportTemplateWorkbook.Worksheets[j];
              if (worksheetExcel.Visible == XlSheetVisibility.xlSheetVisible && worksheetExcel.Name != "屏柜分项表")
              {
                worksheetExcel.Copy(wsStart, Type.Missing);
              }
            }

            #region 客户报表添加图片

            // Inserts a picture on the sheet at position 4.
            InsertPic((Worksheet)reportWorkbook.Worksheets[4]);
            #endregion

            // `pageIndex` tracks the sheet row of the entry being added to `mainContent`, which is
            // written starting at row 16. The folder label goes on row 16, the column header on
            // 17, and the first cabinet on 18.
            int pageIndex = 16;
            #region 供方比价的封面
            // The cover at position 3 is filled with the same header cells as the summary sheet.
            reportSheet = (Worksheet)reportWorkbook.Worksheets[3];
            InsertPic(reportSheet);
            reportSheet.Cells[3, 8].Value = "报价日期：" + projectInfo.F_QuotationTime.ToString("yyyy-MM-dd");
            reportSheet.Cells[4, 8].Value = "文件编号：" + projectEx.F_QuotationNumber.ToString();
            reportSheet.Cells[6, 1].Value = projectInfo.F_Factory_Name;
            reportSheet.Cells[7, 1].Value = "成套设备报价(汇总)";
            reportSheet.Cells[8, 1].Value = "项目单位：" + projectInfo.F_Custom_Name;
            reportSheet.Cells[9, 1].Value = "项目名称：" + projectInfo.F_Name;
            #endregion

            int cabinetProgress = 0;
            double currenttotalPrice = 0;
            // Each entry is one 1×9 row. `finders` and `cabinetIndexes` hold the list positions of
            // the folder label rows and the header rows, for `PasteFormats`.
            List<object[,]> mainContent = new List<object[,]>();
            object[,] sheetFirst = null;

            List<int> finders = new List<int>();
            List<int> cabinetIndexes = new List<int>();
            double calculatedTotal = 0;
            int adversionIndex = 0;
            // Collect the H and F cell addresses of each "合计" row, joined into the grand total
            // formula later.
            ArrayList adversionTotleCellList = new ArrayList();
            ArrayList totleCellList = new ArrayList();
            #region 填充数据

            #region 首先填充箱柜数据
            // Folders are taken from the source workbook `wk`, in its sheet order.
            foreach (Worksheet worksheetExcel in wk.Worksheets)
            {
              string ident = CommonClass.GetSCMID(worksheetExcel);
              if (!string.IsNullOrEmpty(ident))
              {
                ProjectTreeDTO folderTreeDTO = noCloneList.Find(x => x.F_ProjectTree_ID == ident);
                if (folderTreeDTO != null)
                {
                  mainContent.Add(new object[1, 9]);
                  mainContent[mainContent.Count - 1][0, 0] = worksheetExcel.Name;//分类行//以下为屏柜数据
                  //记录分类行的索引
                  finders.Add(mainContent.Count - 1);
                  pageIndex++;
                  if (sheetFirst == null)
                  {
                    // Row 12 of the cover is used as the column header row. It is cloned again for
                    // each later folder, so every list entry owns its own array.
                    sheetFirst = (object[,])((object[,])reportSheet.Range[reportSheet.Cells[12, 1], reportSheet.Cells[12, 9]].Value).Clone();
                    mainContent.Add(sheetFirst);
                  }
                  else
                  {
                    mainContent.Add((object[,])sheetFirst.Clone());
                  }
                  cabinetIndexes.Add(mainContent.Count - 1);
                  pageIndex++;
                  adversionIndex = pageIndex;
                  int index = 1;
                  double folderMember = 0;
                  for (int i = 0, len = folderTreeDTO.subTreeNodeList.Count; i < len; i++)
                  {
                    cabinetProgress++;
                    ConfigCache._ExcelHelper.SetStatusProgress(cabinetProgress * 20 / len);

                    ProjectTreeDTO cabinetTreeDTO = folderTreeDTO.subTreeNodeList[i];
                    // `folderMember` sums price times quantity over the folder's cabinets.
                    folderMember += cabinetTreeDTO.F_Price * Convert.ToDouble(cabinetTreeDTO.F_Number);
                    object number = cabinetTreeDTO.F_Number;
                    object price = cabinetTreeDTO.F_Price;
                    object currentPrice = cabinetTreeDTO.F_Price * Convert.ToDouble(cabinetTreeDTO.F_Number);
                    // In formula mode, quantity and price point at the summary sheet's E and G
                    // cells for the row recorded for this folder and cabinet; row 30 gives E30 and
                    // G29. The line total becomes F×G on the same row.
                    if (isDisplayFormula)
                    {
                      // Single quotes in the sheet name are doubled, which is how a
                      // `DataTable.Select` string literal escapes them.
                      DataRow[] folderRow = _dsCabinetRecord.Tables["CabinetTotal"].Select("FolderName = '" + worksheetExcel.Name.Replace("'", "''") + "' and CabinetId = '" + cabinetTreeDTO.F_ProjectTree_ID + "'");
                      if (folderRow.Length > 0)
                      {
                        int folderTotalIndex = Convert.ToInt32(folderRow[0]["CabinetTotalRow"]);
                        number = "=屏柜分项表!E" + folderTotalIndex;
                        price = "=屏柜分项表!G" + (folderTotalIndex - 1);
                      }
                      currentPrice = "=F" + pageIndex + "*G" + pageIndex;
                    }
                    mainContent.Add(new object[1, 9] { { index++, cabinetTreeDTO.F_Name, cabinetTreeDTO.F_Name2, 
                      cabinetTreeDTO.F_Model, cabinetTreeDTO.F_Unit, number, price, currentPrice, cabinetTreeDTO.F_Remark } });
                    pageIndex++;
                  }
                  #region 查看文件是否存在小计、调差和变更日志项
                  // Extra items for this folder are its child rows with `F_TotalPrice` > 0, in
                  // `F_OrderID` order.
                  if (dsAdditionInfo != null && dsAdditionInfo.Tables["T_ProjectTree"].Select("F_ParentID='" + ident + "'").Length > 0)
                  {
                    DataRow[] adversionIdents = dsAdditionInfo.Tables["T_ProjectTree"].Select("F_ParentID='" + ident + "' and F_TotalPrice > 0", "F_OrderID");
                    if (adversionIdents.Length > 0)
                    {
                      double rowTotal = 0;
                      foreach (DataRow row2 in adversionIdents)
                      {
                        double folderRowNumber = 0;
                        // A failed `TryParse` leaves 0.
                        double.TryParse(row2["F_Number"].ToString(), out folderRowNumber);
                        string adversionRowPrice = "";
                        adversionRowPrice = row2["F_Price"].ToString();
                        double row2TotalPrice = 0;
                        double.TryParse(row2["F_TotalPrice"].ToString(), out row2TotalPrice);
                        // An empty or non-numeric F_Price counts as zero here, like the TryParse
                        // calls around it.
                        double adversionRowPriceValue = 0;
                        double.TryParse(adversionRowPrice, out adversionRowPriceValue);
                        rowTotal += adversionRowPriceValue * folderRowNumber;
                        // Rows other than "合计" get a running number and add to the folder total. A
                        // price of "0" and a zero total are shown blank.
                        if (!row2["F_Name"].ToString().Equals("合计"))
                        {
                          folderMember += row2TotalPrice;

                          mainContent.Add(new object[1, 9] { { index++, row2["F_Name"].ToString(), row2["F_Name2"].ToString(), row2["F_Model"].ToString(),
                                                                       row2["F_Unit"].ToString(), row2["F_Number"].ToString(),
                                                                       adversionRowPrice.Equals("0")? "" :adversionRowPrice ,row2TotalPrice.Equals(0) ? "" : row2TotalPrice.ToString(),row2["F_Remark"].ToString()} });

                        }
                        else
                        {

                          // A "合计" row has no number. In formula mode it sums H from the first
                          // cabinet row to the row above; with `adversionIndex` 18 and `pageIndex`
                          // 25 that gives `=SUM(H18:H24)`, and H25 and F25 are recorded.
                          mainContent.Add(new object[1, 9] { { "", row2["F_Name"].ToString(), row2["F_Name2"].ToString(), row2["F_Model"].ToString(),
                                                                     row2["F_Unit"].ToString(), row2["F_Number"].ToString(),
                                                                     adversionRowPrice.Equals("0")? "" :adversionRowPrice ,isDisplayFormula == false ? row2TotalPrice.ToString() :"=SUM(H" + adversionIndex +":H"+(pageIndex-1) +")",row2["F_Remark"].ToString()} });
                          adversionTotleCellList.Add("H" + pageIndex);
                          totleCellList.Add("F" + pageIndex);
                        }
                        pageIndex++;
                      }
                    }
                  }
                  currenttotalPrice += folderMember;
                  #endregion
                  // `calculatedTotal` adds up the cabinet count of each folder present in the
                  // count dictionary.
                  if (dicFolderCabinetCount.ContainsKey(ident))
                  {
                    calculatedTotal += dicFolderCabinetCount[ident];
                  }
                }
              }
            }

            #endregion

            #region 把报价单中的数据添加到报告中
            // Project-level extras are rows whose parent is the project id and whose `F_Price` >
            // 0. With no addition data the array is empty.
            DataRow[] foldersRows = dsAdditionInfo != null ? dsAdditionInfo.Tables["T_ProjectTree"].Select("F_ParentID='" + projectInfo.F_Project_ID + "' and F_Price >0", "F_OrderID") : new DataRow[0];
            double otherTotalMember = 0;
            if (foldersRows.Length > 0)
            {
              foreach (DataRow row1 in foldersRows)
              {
                double rowNumber = 0;
                double.TryParse(row1["F_Number"].ToString(), out rowNumber);
                double row1Price = 0;
                double.TryParse(row1["F_Price"].ToString(), out row1Price);
                double row1Price2 = 0;
                double.TryParse(row1["F_Price2"].ToString(), out row1Price2);

                // These rows have no number, and their total is price times quantity, with
                // unparsable values counted as 0.
                mainContent.Add(new object[1, 9] { { "", row1["F_Name"].ToString(), row1["F_Name2"].ToString(), row1["F_Model"].ToString(),
                                                           row1["F_Unit"].ToString(), row1["F_Number"].ToString(),
                                                           row1Price, row1Price*rowNumber,row1["F_Remark"].ToString()} });
                otherTotalMember += row1Price * rowNumber;
                pageIndex++;
              }
            }
            #endregion

            //填充主体安内容
            reportSheet.Rows[13].Copy(reportSheet.Rows["16:" + (16 + mainContent.Count - 1)]);
            // Row 13's format has already been copied over the whole body. Rows 11 and 12 then
            // re-format the folder label and header rows, found by their list position offset from
            // row 16.
            PasteFormats(reportSheet.Rows[11], reportSheet, 16, finders);
            PasteFormats(reportSheet.Rows[12], reportSheet, 16, cabinetIndexes);
            // `CopyDataList` turns the list into one 9-column block, so the body is written in a
            // single call.
            reportSheet.Range[reportSheet.Cells[16, 1], reportSheet.Cells[16 + mainContent.Count - 1, 9]].Value2 = CopyDataList(mainContent, 9);
            #endregion

            #region 设置合计
            // The total row sits directly after the body, at row `16 + mainContent.Count`, and
            // takes its format from template row 15.
            reportSheet.Rows[15].Copy(reportSheet.Rows[16 + mainContent.Count]);
            string adversionCell = "";
            string totleCell = "";
            // Joins the addresses with "+"; the trailing "+" is trimmed, so H25 and H40 become
            // `=ROUND((H25+H40),0)`. Excel moves these references when rows 11–15 are deleted.
            for (int i = 0; i < adversionTotleCellList.Count; i++)
            {
              adversionCell += adversionTotleCellList[i].ToString() + "+";
              totleCell += totleCellList[i].ToString() + "+";
            }
            // The formula total is used only when at least one "合计" row exists. Otherwise C gets
            // the folder totals plus the project extras, rounded away from zero, so 1234.5 becomes
            // 1235.
            if (isDisplayFormula && adversionCell != "")
            {
              adversionCell = adversionCell.Trim('+');
              adversionCell = "=ROUND((" + adversionCell + "),0)";
              reportSheet.Cells[16 + mainContent.Count, 3].Value = adversionCell;
              reportSheet.Cells[16 + mainContent.Count, 3].NumberFormatLocal = "G/通用格式";
              reportSheet.Cells[16 + mainContent.Count, 6].Value = calculatedTotal;
            }
            else
            {
              reportSheet.Cells[16 + mainContent.Count, 3].Value = Math.Round((currenttotalPrice + otherTotalMember), 0, MidpointRounding.AwayFromZero);
              reportSheet.Cells[16 + mainContent.Count, 6].Value = calculatedTotal;
            }
            // The address without "$", such as "C40", feeds the rounded formula in column G.
            string totalAddress = ((Range)reportSheet.Cells[16 + mainContent.Count, 3]).get_Address(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
            reportSheet.Cells[16 + mainContent.Count, 5].Value = "台";
            reportSheet.Cells[16 + mainContent.Count, 7].Value = "=ROUND(" + totalAddress + ",0)";
            // Deleting the five template rows moves the total row up five, so `pageIndex`, which
            // ends equal to the total row, is reduced by five.
            reportSheet.Rows["11:15"].Delete(Missing.Value);
            pageIndex = pageIndex - 5;

            string totalpageRow = pageIndex.ToString();
            #endregion

            #region 填充报价表中的数据

            #region 采购报价封面

            // The cover at position 2 gets the date, file number, totals text and folder notes.
            reportSheet = (Worksheet)reportWorkbook.Worksheets[2];
            InsertPic(reportSheet);
            reportSheet.Cells[3, 11].Value = "报价日期：" + projectInfo.F_QuotationTime.ToString("yyyy-MM-dd");
            reportSheet.Cells[4, 11].Value = "文件编号：" + projectEx.F_QuotationNumber.ToString();

            if (isDisplayFormula)
            {
              // In formula mode the count and amount sentences are built from cells F, C and G of
              // the total row, `totalpageRow`, on the sheet named in the formula.
              reportSheet.Cells[7, 2].Value = "=\"本次报价共包含箱柜\"&屏柜汇总表!F" + totalpageRow + "&\"台；\"";
              string formula = "=\"报价总金额为人民币：￥\"&" +
                  "屏柜汇总表!C" + totalpageRow + "&" +
                  "\"元，计：\"&" +
                  "Text(屏柜汇总表!G" + totalpageRow + ",\"[DBNum2][$-804]G/通用格式\")" +
                  "&\"元整。\"";
              reportSheet.Cells[8, 2].Value = formula;
            }
            else
            {
              #region 报价总金额=安装等额外项的金额+设备金额
              // In value mode the amount is the first price element for each folder sheet plus the
              // `F_TotalPrice` of every addition row not named "合计". It is rounded away from zero
              // to an int.
              double adversionPrice = 0;
              double cabinetCount = 0;
              foreach (Worksheet worksheetExcel in wk.Worksheets)
              {
                string ident = CommonClass.GetSCMID(worksheetExcel);
                if (!string.IsNullOrEmpty(ident))
                {
                  if (dicFolderCabinetPrice.ContainsKey(ident))
                  {
                    adversionPrice += dicFolderCabinetPrice[ident][0];
                  }

                  if (dicFolderCabinetCount.ContainsKey(ident))
                  {
                    cabinetCount += dicFolderCabinetCount[ident];
                  }

                }
              }
              if (dsAdditionInfo != null)
              {
                double row1total = 0;
                double row1Number = 0;

                foreach (DataRow row in dsAdditionInfo.Tables["T_ProjectTree"].Rows)
                {
                  if (!row["F_Name"].ToString().Equals("合计")) //兼容上次的bug的记录
                  {
                    row1Number = 0;
                    double.TryParse(row["F_Number"].ToString(), out row1Number);
                    row1total = 0;
                    double.TryParse(row["F_TotalPrice"].ToString(), out row1total);
                    adversionPrice += row1total;
                  }
                }
              }
              int totalPrice = (int)Math.Round(adversionPrice, 0, MidpointRounding.AwayFromZero);
              reportSheet.Cells[7, 2].Value = "本次报价共包含箱柜" + cabinetCount + "台；";
              Range formulaRange = reportSheet.Cells[8, 2];
              formulaRange.Value = "报价总金额为人民币：￥" + StringUtils.ConvertInt4Fomat(totalPrice) +
                  "元，计：" + StringUtils.CmycurD(totalPrice.ToString()) + "。";
              #endregion
            }

            Worksheet sheetProj = CommonClass.GetProjectSheet(wk);
            string firstFolderInfo = string.Empty;

            #region 第一个文件夹信息

            // The first note is the displayed text three rows below the project sheet's reserve
            // end, in the name column.
            firstFolderInfo = sheetProj.Cells[scmDt.Reserve_End + 3, ProjectColumn.nameColumn].Value != null
                    ? sheetProj.Cells[scmDt.Reserve_End + 3, ProjectColumn.nameColumn].Text.ToString() : "";

            string firstFolderInput = firstFolderInfo;

            // With no note, A9 is cleared; otherwise the note goes in B9.
            if (string.IsNullOrEmpty(firstFolderInput))
            {
              reportSheet.Cells[9, 1].Value = "";
            }
            else
            {
              string[] firstfolderRows = firstFolderInput.Split('\n');
              if (firstfolderRows.Length > 1)
              {
                // Multi-line text gets a taller row: (lines + 1) × 15, so three lines give a
                // height of 60.
                reportSheet.Cells[9, 2].RowHeight = (firstfolderRows.Length + 1) * 15;
              }
              reportSheet.Cells[9, 2].Value = firstFolderInput;
            }
            #endregion

            // Offset of the next note row below row 9; it is 1 when the first note used row 9.
            int currrent = 0;
            if (!string.IsNullOrEmpty(firstFolderInput))
            {
              currrent = 1;
            }
            #region 第二个文件夹信息
            Dictionary<string, CabinetDTO> dicCabinetInfo = new Dictionary<string, CabinetDTO>();
            foreach (CabinetDTO ct in _cabinetList)
            {
              // `Add` throws if two cabinets share an id.
              dicCabinetInfo.Add(ct.F_ProjectTree_ID, ct);
            }

            foreach (Worksheet worksheetExcel in wk.Worksheets)
            {
              string ident = CommonClass.GetSCMID(worksheetExcel);
              if (!string.IsNullOrEmpty(ident))
              {
                Folder folder = scmDt.Folders[ident];
                var regex = new Regex(@"^\d+$");
                string secondfolder = "";
                // Scans column A from `Table_End` up to just after `Reserve_End`, and stops at the
                // first all-digit cell. The note is the text one row below it, in column B.
                for (int i = folder.Table_End; i > folder.Reserve_End; i--)
                {
                  string cellText = worksheetExcel.Cells[i, 1].Value != null ? worksheetExcel.Cells[i, 1].Text.ToString() : "";
                  if (regex.IsMatch(cellText))
                  {
                    secondfolder = worksheetExcel.Cells[i + 1, 2].Value != null ? worksheetExcel.Cells[i + 1, 2].Text.ToString() : "";
                    break;
                  }
                }
                if (secondfolder != "")
                {
                  // Each folder note is numbered 3 plus its offset. With a first note present, the
                  // first folder note goes to row 10, numbered 4, and B:K of that row is merged.
                  var linetotal = 3 + currrent;
                  string currentInput = secondfolder;
                  string[] secondfolderRows = secondfolder.Split('\n');
                  if (secondfolderRows.Length > 1)
                  {
                    reportSheet.Cells[9 + currrent, 2].RowHeight = (secondfolderRows.Length + 1) * 15;
                  }
                  reportSheet.Cells[9 + currrent, 2].Value = worksheetExcel.Name + ":" + currentInput;
                  reportSheet.Cells[9 + currrent, 1].Value = linetotal;
                  reportSheet.Range[reportSheet.Cells[9 + currrent, 2], reportSheet.Cells[9 + currrent, 11]].Merge();
                  currrent++;
                }
              }
            }
            #endregion

            #endregion
            #endregion

            #region 面价清单封面

            // The cover at position 1 gets the date, file number, project name, factory names and
            // contact line.
            Worksheet workSheetfirstWorkSheet = (Worksheet)reportWorkbook.Worksheets[1];
            InsertPic(workSheetfirstWorkSheet);
            workSheetfirstWorkSheet.Cells[3, 11].Value = "报价日期：" + projectInfo.F_QuotationTime.ToString("yyyy-MM-dd");
            workSheetfirstWorkSheet.Cells[4, 11].Value = "文件编号：" + projectEx.F_QuotationNumber.ToString();
            workSheetfirstWorkSheet.Cells[11, 1].Value = projectInfo.F_Name;
            workSheetfirstWorkSheet.Cells[37, 1].Value = projectInfo.F_Factory_Name;
            workSheetfirstWorkSheet.Cells[39, 1].Value = projectInfo.F_Factory_EnglishName;
            workSheetfirstWorkSheet.Cells[43, 1].Value = "联系人：" + projectInfo.F_Factory_Contact + "  电话：" + projectInfo.F_Factory_Fax;

            #endregion
            #endregion

            // Each sheet is activated first because the view, zoom and scroll settings apply to
            // the active window; the result is page break preview at 100%, scrolled to A1.
            foreach (Worksheet worksheetExcel in reportWorkbook.Worksheets)
            {
              worksheetExcel.Activate();
              worksheetExcel.Select(Missing.Value);
              worksheetExcel.Cells[1, 1].Select();
              Globals.ThisAddIn.Application.ActiveWindow.View = XlWindowView.xlPageBreakPreview;
              Globals.ThisAddIn.Application.ActiveWindow.Zoom = 100;
              Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = 1;
              Globals.ThisAddIn.Application.ActiveWindow.ScrollColumn = 1;
            }

            //清除缓存数据，在删除清单的时候使用，不会再有提示进行前后缀消除
            if (RibbonScm.mInstance.SCMDATADic.ContainsKey(currentFilePathName))
            {
              RibbonScm.mInstance.SCMDATADic.Remove(currentFilePathName);
            }

            // Reselects the first sheet, so the saved workbook opens on it.
            Worksheet wkFengmian = (Worksheet)reportWorkbook.Worksheets[1];
            wkFengmian.Select(Missing.Value);
            wkFengmian.Cells[1, 1].Select();

            reportWorkbook.Save();

            #endregion
          }
          catch (Exception ex)
          {
            // Every error is logged and rethrown. A date-parse message gets a hint about the
            // system date format, and a message equal to the HRESULT text is logged and rethrown
            // with no message box.
            log.Error(ex);
            if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
            {
              string msg = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式！";
              PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, msg);
            }
            else if (!ex.Message.Equals("异常来自 HRESULT:0x800A03EC"))
            {//南非时钟的时候会提示：异常来自 HRESULT:0x800A03EC
              PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
            }

            throw ex;
          }
        }
        finally
        {
          // The template is closed without saving, whether or not building succeeded.
          if (customReportTemplateWorkbook != null)
          {
            customReportTemplateWorkbook.Close(false, Type.Missing, Type.Missing);
            customReportTemplateWorkbook = null;
          }
          // Restore Excel settings.
          if (ConfigCache._ExcelHelper != null)
          {
            ConfigCache._ExcelHelper.DisplayAlerts = displayAlerts;
            ConfigCache._ExcelHelper.ScreenUpdating = screenUpdating;
          }
          // Clears the cabinet record and restores the menu and status bar, on success or failure.
          ClsCabinetRecord();
          CommonClass.SetMenuVisible();
          RibbonScm.mInstance.SetExcelStatusBarText();
        }
      }
      catch (Exception ex)
      {
        // Catches the inner rethrow too, so inner errors are logged twice and never propagate.
        log.Error(ex);
      }
    }
  }
}
