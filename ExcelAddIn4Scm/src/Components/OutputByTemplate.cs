/*
 * Builds a copy of the active quote workbook under a path with "_新" added before the extension. It
 * clears the way first by closing any open book at that path or at the template path, and by
 * deleting the existing file. It then calls the ribbon's save handler, opens the template and
 * rebuilds the project into a newly added workbook. The rebuild walks the source DataSet tree
 * (project, then structure sections, then cabinets, then BOM rows), calling the ribbon's Add
 * methods at each level. The template and the wait alert are closed whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Project;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;
using System.Data;
using System.IO;
using log4net;

namespace ExcelAddIn4Scm.Components
{
    public class OutputByTemplate
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(OutputByTemplate));
        private RibbonScm _ribbonScm;
        /// <summary>
        /// Holds the source data of the last export; it is replaced on each click, and the nested
        /// loops read from it.
        /// </summary>
        private DataSet ds = new DataSet();
        public OutputByTemplate(RibbonScm ribbonScm)
        {
            _ribbonScm = ribbonScm;
        }
        //用模板生成新文档
        public void btnOutputByTemplate_Click(object sender, RibbonControlEventArgs e)
        {
            Workbook projectBook = null;
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();
                // Processes pending messages before the alert is shown, as the inline note
                // explains.
                System.Windows.Forms.Application.DoEvents();//让udpateBackground中的停止进度条执行
                PrivUtilTools.ShowLoadAlert("提示", "正在调用，请稍等...", 30);
                DataSet data = _ribbonScm.GetSCMDATA();
                if (data == null)
                {
                    _ribbonScm.IsUpdataBackground = false;//关闭进度条
                    MyMessageBox.MessageBoxShowWarning("当前文件不是报价工程文件!");
                    return;
                }
                ds = data;

                #region 构造新文档名

                // Holds the current workbook's full path; the target path is derived from it
                // below.
                string newFileName = Globals.ThisAddIn.Application.ActiveWorkbook.FullName;

                #endregion



                // The new book becomes the destination for everything added below.
                Workbook workbook = Globals.ThisAddIn.Application.Workbooks.Add();



                #region 如果该文件打开，就关闭

                System.IO.FileInfo newfi = new System.IO.FileInfo(newFileName);

                // Strips the extension and appends "_新" plus the same extension. For example,
                // C:\q\A.xlsx becomes C:\q\A_新.xlsx.
                string newFullFileName = newfi.FullName.Substring(0, newfi.FullName.LastIndexOf('.'));



                newFullFileName += "_新" + newfi.Extension;



                // Closes without saving any book open at the target path or at the template path.
                // The cached data for the target path is removed as well.
                foreach (Workbook wkb in Globals.ThisAddIn.Application.Workbooks)
                {
                    if (wkb.FullName == newFullFileName || wkb.FullName == ConfigCache.TemplatePath)
                    {
                        wkb.Close(false);
                        if (_ribbonScm.SCMDATADic.ContainsKey(newFullFileName))
                        {
                            _ribbonScm.SCMDATADic.Remove(newFullFileName);
                        }
                    }
                }



                #endregion





                #region 删除

                try
                {
                    // A failed delete shows an error but does not stop the export.
                    File.Delete(newFullFileName);
                }
                catch (System.Exception deleteException)
                {

                    PrivUtilTools.MessageBoxShowError(_ribbonScm, string.Format("无法覆盖“{0}”", newFullFileName));
                    log.Error(deleteException);
                }

                #endregion






                #region 生成excel


                bool cancel = false;
                // Calls the ribbon's save handler with whichever workbook is active at this point
                // and the derived target path; the cancel flag is not read afterwards.
                RibbonScm.mInstance.Application_WorkbookBeforeSave(Globals.ThisAddIn.Application.ActiveWorkbook, false, ref cancel, newFullFileName);

                projectBook = _ribbonScm.OpenTemplate();

                // Project info and project extension data come from the first row of their tables.
                ProjectInfoDTO pinfoDTO = new ProjectInfoDTO(ds.Tables["T_ProjectInfo"].Rows[0]);

                ProjectExDTO pe = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);
                _ribbonScm.AddProject(pinfoDTO, pe, workbook, projectBook);

                DataSet dsO = new DataSet();

                ProjectTreeExDTO preCabinetDTO = null;
                Worksheet projectSheet = null;

                //循环柜体段
                foreach (DataRow r in ProjectTreeSrv.GetProjectTree(pinfoDTO.F_Project_ID, ds))
                {
                    // The output data is re-read before each Add call, while ds keeps the source
                    // data unchanged.
                    dsO = _ribbonScm.GetSCMDATA();
                    ProjectTreeDTO treeDTO = new ProjectTreeDTO(r);
                    pe = new ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);
                    _ribbonScm.AddStructure(pe, treeDTO, workbook, projectBook, dsO);
                    // The sheet is taken from ActiveSheet right after AddStructure, so it is the
                    // sheet that call leaves active.
                    Worksheet wsheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;

                    //循环柜体
                    foreach (DataRow r2 in ProjectTreeSrv.GetProjectTree(treeDTO.F_ProjectTree_ID, ds))
                    {
                        dsO = _ribbonScm.GetSCMDATA();
                        ProjectTreeDTO treeDTO2 = new ProjectTreeDTO(r2);
                        var tableDRO2 = ProjectTreeExSrv.GetOne(treeDTO2.F_ProjectTree_ID, ds);
                        ProjectTreeExDTO cabinetEx2 = new ProjectTreeExDTO(tableDRO2);

                        string cabinetParentID = _ribbonScm.GetSCMID(wsheet);
                        List<ProjectTreeExDTO> cabPNoList = new List<ProjectTreeExDTO>();
                        // Collects the extension records of the cabinets currently listed under
                        // this sheet's id in the output data; rows without a record are skipped.
                        foreach (DataRow rp2 in ProjectTreeSrv.GetProjectTree(cabinetParentID, dsO))
                        {
                            DataRow r1 = ProjectTreeExSrv.GetOne(rp2["F_ProjectTree_ID"].ToString(), dsO);
                            if (r1 != null)
                            {
                                cabPNoList.Add(new ProjectTreeExDTO(r1));
                            }
                        }

                        // preCabinetDTO and projectSheet are passed by ref, so their values carry
                        // over from one cabinet to the next, across sections.
                        _ribbonScm.AddCabinet(treeDTO2, cabinetEx2, workbook, wsheet, projectBook, dsO, treeDTO2.F_isShow == 1 ? true : false, ref preCabinetDTO, ref projectSheet);

                        if (treeDTO2.F_isShow == 0)
                        {
                            // A cabinet with F_isShow 0 has its whole table rows hidden, from
                            // F_Table_Start to F_Table_End.
                            wsheet.Range[wsheet.Cells[cabinetEx2.F_Table_Start, wsheet.UsedRange.Column], wsheet.Cells[cabinetEx2.F_Table_End, wsheet.Columns.Count]].EntireRow.Hidden = true;//隐藏
                        }

                        // Rebuilt from the same source row, so the BOM loop uses the source values
                        // rather than the object passed to AddCabinet.
                        cabinetEx2 = new ProjectTreeExDTO(tableDRO2);

                        //循环bom
                        foreach (DataRow bomRow in ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + cabinetEx2.F_ProjectTree_ID + "'", "F_OrderID asc"))
                        {
                            dsO = _ribbonScm.GetSCMDATA();
                            BomDTO dto = new BomDTO(bomRow);
                            // A null or DBNull discount becomes 1; a stored "0.85" becomes 0.85.
                            dto.F_QuoteDiscount = bomRow["F_QuoteDiscount"] == null || bomRow["F_QuoteDiscount"] == DBNull.Value ? 1 : Convert.ToDouble(bomRow["F_QuoteDiscount"].ToString());
                            _ribbonScm.AddBOM(dsO, dto, treeDTO2, cabinetEx2, cabPNoList, workbook, wsheet, false, RibbonScm.AddType.Add, dto.F_QuoteDiscount, true, null);
                        }

                    }


                }

                #endregion
            }
            catch (System.Exception error)
            {
                // Any failure stops the export where it is, leaving the partly built workbook
                // open, and shows the message.
                _ribbonScm.IsUpdataBackground = false;//关闭进度条
                MyMessageBox.MessageBoxShowWarning(error.Message);
            }

            finally
            {
                // Also runs after the early return for non-quote files.
                _ribbonScm.CloseTemplate(projectBook);
                PrivUtilTools.CloseAlert();
            }



        }
    }
}
