/*
 * Receives data from another process through .NET remoting and writes it into the workbook that is
 * open in Excel. RemoteObject derives from MarshalByRefObject, so callers use it through a proxy
 * while its methods run inside the add-in. InsertExWinner2 checks that a project is open and a
 * category sheet is active, then opens the template workbook once. For each row in T_ProjectTree
 * it adds a cabinet, and it adds that row's T_BOM rows as components of the cabinet. If anything
 * fails outside the per-item handlers, BatuData2Xml saves the dataset as XML so the user can
 * import it later.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;

using Velnera.Common.DTO;
using Velnera.Utils;
using ExcelAddIn4Scm;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Microsoft.Win32;

namespace RemoteObj
{
    /// <summary>
    /// Remote entry point; because it is a MarshalByRefObject, every call runs on this instance in
    /// the add-in's process rather than on a copy.
    /// </summary>
    public class RemoteObject : MarshalByRefObject, IRemoteObject
    {
        /// <summary>
        /// Shared logger; most failures below are only logged so that the remaining rows are still
        /// processed.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RemoteObject));

        /// <summary>
        /// 判断是不是报价工程
        /// </summary>
        /// <returns></returns>
        public bool IsExcelActiveSheet()
        {
            // Returns true unconditionally; it does not inspect the active sheet.
            return true;
        }

        /// <summary>
        /// 接收扒图软件的数据
        /// </summary>
        /// <param name="spData"></param>
        public void InsertExWinner2(DataSet spData)
        {
            try
            {
                #region
                // Stays true for the whole call, and the outer finally resets it even when an
                // exception escapes.
                ConfigCache.IsFromCAD = true;
                // Without the ribbon instance none of the insert helpers can run, so the call only
                // logs and returns.
                if (RibbonScm.mInstance == null)
                {
                    log.Error("Globals.Ribbons.RibbonScm == null");
                    return;
                }
                RibbonScm.mInstance.EscByDDE(); //强行数据更改状态

                // The remote call acts on whatever sheet has focus in Excel, not on a sheet the
                // caller names.
                Excel.Worksheet activeWorksheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;  //Excel当前焦点所在Sheet（假设它们一样）
                if (activeWorksheet != null)
                {
                    Excel.Workbook activeWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;   //活动的工作薄
                    #region 当前工程数据
                    // A null result means no project data is loaded, so the user is warned and
                    // nothing is imported.
                    DataSet dataSetProject = CommonClass.GetSCMDATA2();
                    if (dataSetProject == null)
                    {
                        //DwgGrillTool
                        OtherCommonUtils.MiniMizeAppication("DwgGrillTool");
                        MessageBox.Show("亲，别着急！登陆ExWinner打开报价工程后再来导吧！", "利驰CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    #endregion 当前工程数据
                    //当前激活分类的SCMID
                    string SCMID = CommonClass.GetSCMID(activeWorksheet);
                    // An empty SCMID means the active sheet is not a category sheet of the
                    // project, so there is no folder to add cabinets to.
                    if (string.IsNullOrEmpty(SCMID))
                    {
                        //DwgGrillTool
                        OtherCommonUtils.MiniMizeAppication("DwgGrillTool");

                        MessageBox.Show("Excel活动单元格不在ExWinner工程的分类Sheet页中，无法导入！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    ConfigCache._ExcelHelper.ResetEntryMode();
                    Application.DoEvents();

                    // This flag is set before any insertion, and the finally block below clears it
                    // on every exit path.
                    RibbonScm.mInstance.IsUpdataBackground = true;  //翻译开始
                    Excel.Workbook templateWorkbook = null;
                    try
                    {
                        // Opening a workbook in Excel makes it active, so the project workbook is
                        // activated again right after the template opens. The template is reused
                        // for all cabinets.
                        templateWorkbook = RibbonScm.mInstance.OpenTemplate(true); //先打开SCM模板
                        activeWorkbook.Activate();   //激活工程

                        //在报价工程中，插入箱柜
                        #region 
                        Cabinet cab1 = null;
                        SCMData scmdata = SCMData.GetSCMDATA(activeWorkbook);
                        // Cabinets are added to the folder that matches the active sheet's SCMID.
                        Folder folder = scmdata.Folders[SCMID];

                        foreach (DataRow dataRow in spData.Tables["T_ProjectTree"].Rows)
                        {
                            int maxId = folder.Cabinets.Count;
                            int curId = maxId + 1;
                            Guid F_ProjectTreeID = Guid.NewGuid();
                            string F_Description = "";
                            // A SCMID that is not a valid GUID throws here, and the inner catch
                            // shows the message in a box.
                            Guid F_FolderID = new System.Guid(SCMID);
                            bool F_IsCabinetTitle = true;
                            string F_LineColor = "";
                            int F_LineNo = curId;
                            double F_LineWidth = 0;
                            string F_Memo = "";
                            string F_Number = "1";
                            string F_OldProductCode = "";
                            string F_OldProductName = "";
                            CabinetStyle F_ProductStyle = 0;
                            // The source row's F_Name2, trimmed, serves as both the product code
                            // and the description.
                            string F_ProductCode = dataRow["F_Name2"].ToString().Trim();
                            F_Description = F_ProductCode;

                            string F_WipCode = "";
                            string F_Unit = "台";
                            Velnera.Common.DTO.ProjectTreeDTO newCabinetDTO = new ProjectTreeDTO(F_ProjectTreeID, F_Description, F_FolderID, F_IsCabinetTitle, F_LineColor, F_LineNo, F_LineWidth, F_Memo, F_Number, F_OldProductCode, F_OldProductName, F_ProductStyle, F_ProductCode, F_WipCode, F_Unit, 0);

                            // A non-empty description is passed to GetSameName; an empty one gets
                            // a name from GetNewName instead.
                            if (!string.IsNullOrEmpty(F_Description))
                            {
                                newCabinetDTO.F_Name = ProjectTreeSrv.GetSameName(activeWorksheet, F_Description);
                            }
                            else
                            {
                                newCabinetDTO.F_Name = ProjectTreeSrv.GetNewName(activeWorksheet);
                            }
                            try
                            {
                                //1.获取溢价
                                ProjectExDTO pdto = new ProjectExDTO(dataSetProject.Tables["T_ProjectEx"].Rows[0]);
                                //2.根据类型得到溢价金额后，新增柜子
                                RibbonScm.mInstance.AddCabinet(newCabinetDTO, activeWorksheet, templateWorkbook, pdto.F_FeeType, pdto.F_FeeFormula, true);
                            }
                            catch (Exception ex)
                            {
                                log.Error("CAD扒图新建箱柜：" + ex.Message);
                            }

                            // The new cabinet is looked up by the GUID created above. If it was
                            // never registered, the lookup can throw, which leaves the row loop.
                            Cabinet cab = scmdata.CabinetsDic[F_ProjectTreeID.ToString()];

                            // The first cabinet added is remembered so focus can be moved to it at
                            // the end.
                            if (cab1 == null)
                            {
                                cab1 = cab;
                            }

                            activeWorkbook.Activate();

                            //在箱柜中循环插入元件
                            Int32 curLineNo = 1;
                            // Only the BOM rows whose F_ProjectTree_ID matches this tree row are
                            // selected. Single quotes are doubled so the filter string stays
                            // valid; an id of a'b becomes 'a''b'.
                            foreach (var objBom in spData.Tables["T_BOM"].Select("F_ProjectTree_ID='" + dataRow["F_ProjectTree_ID"].ToString().Replace("'", "''") + "'"))   //Bom单条件查询
                            {
                                try
                                {
                                    string F_ProductCode2 = "";
                                    // F_Numbers must parse as a double. If it does not, the outer
                                    // catch skips this component and curLineNo is not advanced, so
                                    // the next component takes the same line number.
                                    Velnera.Common.DTO.BomDTO newBomDTO = new BomDTO(Guid.NewGuid(), F_ProjectTreeID, Guid.Empty, curLineNo, "", objBom["F_Model"].ToString()
                                                                    , "台", double.Parse(objBom["F_Numbers"].ToString()), "", "", 0, 1, 0, 1, 0, 1, "", DataType.XMLValue, DataSourcesType.ErpXH, ""
                                                                    , "", Guid.Empty, IsSecondary.Zero, "", Guid.Empty, Guid.Empty, "", F_ProductCode2);
                                    try
                                    {
                                        // Components are numbered 1, 2, 3…, and AddBOM receives
                                        // that number minus one, so the first component is passed
                                        // 0.
                                        RibbonScm.mInstance.AddBOM(newBomDTO, cab, activeWorksheet, 1, null, curLineNo - 1);
                                    }
                                    catch (Exception exBom)
                                    {
                                        log.Error("CAD扒图插入元件：" + exBom.Message);
                                    }
                                    curLineNo++;
                                }
                                catch (Exception exBom1)
                                {
                                    log.Error("CAD扒图循环插入元件：" + exBom1.Message);
                                }
                            }
                            Application.DoEvents();
                        }// dr

                        #endregion

                        // Focus moves to the first cabinet only when OfficeVersion is below 15.
                        if ((int)Globals.ThisAddIn.OfficeVersion < 15)
                        {
                            if (cab1 != null)
                            {
                                RibbonScm.CloseTemplate(templateWorkbook);
                                templateWorkbook = null;

                                // Selects the cell five rows below the first cabinet's Table_Start
                                // in the model column, then scrolls the window so that Table_Start
                                // is the top row.
                                Excel.Range targetFocusCell = (Excel.Range)activeWorksheet.Cells[cab1.Table_Start + 5, CabinetColumn.modelColumn];
                                targetFocusCell.Select();
                                Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = cab1.Table_Start;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors that escape the per-item handlers end the import and are shown to
                        // the user instead of being rethrown.
                        MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    finally
                    {
                        // The template is closed here on every path, including after an exception.
                        RibbonScm.CloseTemplate(templateWorkbook);//关闭模版
                        templateWorkbook = null;
                        if (RibbonScm.mInstance.IsUpdataBackground)
                        {
                            RibbonScm.mInstance.IsUpdataBackground = false;//翻译结束
                        }

                        //DwgGrillTool
                        OtherCommonUtils.MiniMizeAppication("DwgGrillTool");

                    }
                    // Returns before the warning below, which is shown only when there was no
                    // active sheet.
                    return;   //翻译结束
                }
                //DwgGrillTool
                OtherCommonUtils.MiniMizeAppication("DwgGrillTool");

                MessageBox.Show("亲，别着急！登陆ExWinner打开报价工程后再来导吧！", "利驰CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception that reaches here, including one from the checks before the
                // import, falls back to saving the received data as XML.
                log.Error(ex);

                // The manual-import hint is shown only if the XML file was written.
                if (this.BatuData2Xml(spData))
                {
                    //DwgGrillTool
                    OtherCommonUtils.MiniMizeAppication("DwgGrillTool");

                    MessageBox.Show("请点击ExWinner里“CAD扒图”下方的“导入扒图数据”按钮尝试导入！", "利驰CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            finally
            {
                // Cleared in the finally so the flag never stays set after this call.
                ConfigCache.IsFromCAD = false;
            }
        }

        /// <summary>
        /// Writes the dataset to a fixed file and returns false, after logging, if any step throws.
        /// </summary>
        public bool BatuData2Xml(DataSet ds)
        {
            try
            {
                #region
                string appPath = AppDomain.CurrentDomain.BaseDirectory;
                if (appPath.EndsWith("DwgGrillTool"))
                {
                    appPath = appPath.Substring(0, appPath.IndexOf(@"\DwgGrillTool"));
                }
                // The final directory is "temp" under the application base directory, and it is
                // created if it is missing.
                appPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp");
                if (!Directory.Exists(appPath))
                {
                    Directory.CreateDirectory(appPath);
                }
                appPath = Path.Combine(appPath, "tmpBatu.xml");
                // An existing file is deleted first, so the file holds only the latest dataset.
                if (File.Exists(appPath))
                {
                    File.Delete(appPath);
                }
                ds.WriteXml(appPath);
                #endregion
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
            return true;
        }

        public void UploadWinnerFile(string file)
        {
        }
    }
}
