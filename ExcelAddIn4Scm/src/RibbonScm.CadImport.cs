/*
 * Imports drawing data exported by the CAD tool into the active Excel quotation sheet, creating
 * one cabinet per project-tree row and a BOM line per matching part row. The parameterless entry
 * point reads a temporary XML file into a DataSet, passes it to the overload, and deletes the file
 * afterwards. The overload first checks that project data exists and that the active sheet belongs
 * to a category folder. It then opens a template workbook and adds cabinets and BOM rows through
 * AddCabinet and AddBOM. ConfigCache.IsFromCAD and IsUpdataBackground are set for the length of
 * the import and cleared in finally blocks.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Utils;
using System.Web.UI;
using Microsoft.Win32;
using System.Windows.Forms;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using Velnera.Common.DTO;
using Excel = Microsoft.Office.Interop.Excel;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Web;
using System.Security.Policy;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using System.Xml.XPath;
using log4net;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// Reads the drop file written by the CAD tool's submit step and imports it. Read or import
        /// errors are swallowed, so the user sees only the warnings raised inside the overload.
        /// </summary>
        public void Batu2ExWinner()
        {
            // The file sits in a temp folder under the add-in's base directory, not the user's
            // temp path.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp\\tmpBatu.xml");
            if (!File.Exists(file))
            {
                MessageBox.Show("CAD扒图里的提交按钮点击后，不能导入数据时再来点这里吧！", "利驰CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(file);
                Batu2ExWinner(ds);
            }
            catch {}
            finally
            {
                // The file is deleted whether or not the import succeeded, so each exported file
                // can be imported only once.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
        }


        /// <summary>
        /// Expects a T_ProjectTree table, one row per cabinet, and a T_BOM table whose
        /// F_ProjectTree_ID links each part to its cabinet row. A null set or a set with no tables
        /// does nothing.
        /// </summary>
        public void Batu2ExWinner(DataSet spData)
        {
            if (spData == null || spData.Tables.Count == 0)
            {
                return;
            }
            try
            {
                // Stays true while the import runs and is cleared in the outer finally, even on
                // early returns.
                ConfigCache.IsFromCAD = true;

                EscByDDE();
                Worksheet sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                if (sheet != null)
                {

                    Workbook ThisWorkBook = Globals.ThisAddIn.Application.ActiveWorkbook;

                    #region 合法性判定

                    //检测有没有登陆eWinner
                    DataSet tmpData = CommonClass.GetSCMDATA2();
                    // A null result from GetSCMDATA2 is treated as not being logged in or having
                    // no open quotation project.
                    if (tmpData == null)
                    {
                        MessageBox.Show("亲，别着急！登陆ExWinner打开报价工程后再来导吧！", "利驰CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    //检查活动单元格是否在报价工程的某个分类Sheet中
                    String SCMID = CommonClass.GetSCMID(sheet);
                    // SCMID is the category folder's ID. It is later parsed as a Guid to become
                    // each new cabinet's parent.
                    if (string.IsNullOrEmpty(SCMID))
                    {
                        MessageBox.Show("Excel活动单元格不在ExWinner工程的分类Sheet页中，无法导入！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    #endregion

                    ConfigCache._ExcelHelper.ResetEntryMode();
 


                    System.Windows.Forms.Application.DoEvents();
                    // Cleared in the inner finally after the template is closed.
                    IsUpdataBackground = true;
                    Workbook tempWb = null;
                    try
                    {
                        // The template workbook is opened before the loop and closed in finally.
                        // Every AddCabinet call receives it.
                        tempWb = OpenTemplate(true);
                        // Opening the template can change the active workbook, so the user's
                        // workbook is made active again before its data is read.
                        ThisWorkBook.Activate();
                        // Only set from the first row that adds a cabinet, so it holds the first
                        // imported cabinet, not the last.
                        Cabinet lastCabinet = null;//活动柜
                        // Read once for the whole import. Cabinets added in the loop are then
                        // looked up in it by their Guid.
                        SCMData data = SCMData.GetSCMDATA(ThisWorkBook);
                        foreach (DataRow l_ProjectRow in spData.Tables["T_ProjectTree"].Rows)
                        {
                            #region 新建箱柜

                            // The order number follows the folder's current cabinet count. For
                            // example, 3 existing cabinets give order number 4.
                            int index = data.Folders[SCMID].Cabinets.Count;
                            int LastOrderNo = index + 1;
                            Guid LastGuid = Guid.NewGuid();
                            string LastTPJ = "";
                            Guid LastParentID = new Guid(SCMID);
                            bool LastCheck = true;
                            string LastDescription = "";
                            double LastQty = 0;
                            string LastFeeType = "";
                            CabinetStyle LastType = CabinetStyle.undefine;
                            // The trimmed F_Name2 value serves as both the tree label and the
                            // cabinet name.
                            string LastName = l_ProjectRow["F_Name2"].ToString().Trim();
                            LastTPJ = LastName;
                            string LastModel = "";
                            string LastUnit = "台";


                            ProjectTreeDTO cabinet = new ProjectTreeDTO(LastGuid, LastTPJ, LastParentID, LastCheck, LastDescription, LastOrderNo, LastQty, LastFeeType, "1", "", "", LastType, LastName, LastModel, LastUnit, 0);
                            // A non-empty name goes through GetSameName, and an empty one gets a
                            // generated name from GetNewName.
                            if (!String.IsNullOrEmpty(LastTPJ))
                            {
                                cabinet.F_Name = ProjectTreeSrv.GetSameName(sheet, LastTPJ);
                            }
                            else
                            {
                                cabinet.F_Name = ProjectTreeSrv.GetNewName(sheet);
                            }

                            try
                            {
                                // Fee type and fee formula come from the first T_ProjectEx row of
                                // the project data. A failure is logged and the loop continues to
                                // the BOM lookup.
                                ProjectExDTO projectEx = new ProjectExDTO(tmpData.Tables["T_ProjectEx"].Rows[0]);
                                AddCabinet(cabinet, sheet, tempWb, projectEx.F_FeeType, projectEx.F_FeeFormula, true);
                            }
                            catch (Exception ex)
                            {
                                log.Error("CAD扒图新建箱柜：" + ex.Message);
                            }
                            Cabinet aiu = data.CabinetsDic[LastGuid.ToString()];
                            if (lastCabinet == null)
                            {
                                lastCabinet = aiu;
                            }
                            #endregion

                            #region 新建BOM
                            int lOrderNo = 1;

                            // The filter text is built by quoting the cabinet row's
                            // F_ProjectTree_ID.
                            foreach (var rBomRow in spData.Tables["T_BOM"].Select("F_ProjectTree_ID='" + l_ProjectRow["F_ProjectTree_ID"].ToString() + "'"))
                            {
                                try
                                {

                                    Guid LastGuid2 = Guid.NewGuid();
                                    Guid LastParentID2 = LastGuid;
                                    int LastOrderNo2 = lOrderNo;
                                    int? LastForOrderNo = null;
                                    string LastMaterial = "";
                                    string LastModel2 = rBomRow["F_Model"].ToString();
                                    string LastUnit2 = "台";
                                    // A non-numeric F_Numbers value throws before lOrderNo is
                                    // incremented. The outer catch logs it and the row is skipped
                                    // without using up an order number.
                                    double LastNumber = double.Parse(rBomRow["F_Numbers"].ToString());
                                    string LastManufacer = "";
                                    string LastDescription2 = "";
                                    double LastL = 0;
                                    double LastW = 0;
                                    double LastH = 0;
                                    double LastLNumber = 1;
                                    double LastWNumber = 1;
                                    double LastHNumber = 1;
                                    string LastAttribue = "";
                                    DataType LastDataType = DataType.Number;
                                    DataSourcesType LastDSType = DataSourcesType.Number;
                                    string LastFormula = "";
                                    string LastImage = "";
                                    Guid LastInteriorID = Guid.Empty;
                                    IsSecondary LastIsSecondary = IsSecondary.False;
                                    string LastSecondaryAttribute = "";
                                    Guid LastHelpID = Guid.Empty;
                                    Guid LastPreSetID = Guid.Empty;
                                    string LastRemark2 = "";
                                    string BOM = "";


                                    BomDTO bom = new BomDTO(LastGuid2, LastParentID2, Guid.Empty, LastOrderNo2, "",
                                        LastModel2, LastUnit2, LastNumber, LastManufacer, LastDescription2,
                                        LastL, LastLNumber, LastW, LastWNumber, LastH, LastHNumber,
                                        LastAttribue, LastDataType, LastDSType, LastFormula, LastImage, Guid.Empty,
                                        LastIsSecondary, LastSecondaryAttribute, LastHelpID, LastPreSetID, LastRemark2,
                                        BOM);
                                    // Incremented before AddBOM, so the last argument lOrderNo - 2
                                    // is zero-based. The first part gets order number 1 and
                                    // position 0, the second gets 2 and 1.
                                    lOrderNo++;

                                    try
                                    {
                                        // Failures here are logged per part, so one bad part does
                                        // not stop the rest of the cabinet.
                                        AddBOM(bom, aiu, sheet, 1, null, lOrderNo - 2);
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error("CAD扒图插入元件：" + ex.Message);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error("CAD扒图循环插入元件：" + ex.Message);
                                }
                            }

                            // Pumps the Windows message queue after each cabinet so Excel stays
                            // responsive during long imports.
                            System.Windows.Forms.Application.DoEvents();

                            #endregion
                        }
                        // Only for Office versions before 2013, the sheet is activated and
                        // scrolled to show the first imported cabinet.
                        if ((int)Globals.ThisAddIn.OfficeVersion < (int)OfficeVersion.Office2013)
                        {
                            if (lastCabinet != null)
                            {
                                sheet.Activate();
                                ((Range)sheet.Cells[lastCabinet.Table_Start + 5, 3]).Select();
                                Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = lastCabinet.Table_Start;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors outside the per-item catches stop the remaining rows and are
                        // shown to the user. The template is still closed.
                        MessageBox.Show(ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    finally
                    {
                        CloseTemplate(tempWb);
                        if (IsUpdataBackground)
                        {
                            IsUpdataBackground = false;
                        }
                    }

                }
                else
                {
                    // A missing active sheet gets the same not-logged-in warning as missing
                    // project data.
                    MessageBox.Show("亲，别着急！登陆ExWinner打开报价工程后再来导吧！", "利驰CAD扒图", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the checks or setup are only logged, never shown.
                log.Error(ex);
            }
            finally
            {
                ConfigCache.IsFromCAD = false;
            }
        }
    }
}
