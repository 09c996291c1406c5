/*
 * Runs the new-project wizard as a borderless form that hosts a CEF browser showing an HTML page,
 * and builds the project workbook from what the user enters there. The page talks to the form
 * through the nested JsEvent object: SetProjectInfo gives it default values as JSON,
 * btnBrowse_Click picks a folder, and ButOK_Click hands the entered JSON back. FinishButtonClick
 * checks the target folder and file, then stores the full .xlsx path and closes the dialog with
 * OK. CreateFile then takes that JSON and path and builds the workbook from a template with one
 * folder and one cabinet. It also closes a previously active workbook that holds no data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ScmClient.Components;
using ExcelAddIn4Scm.Project;
using Velnera.Common;
using Velnera.Utils;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Wizard;
using System.Runtime.InteropServices;
using log4net;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using ExcelAddIn4Scm.Components;
using Utils.cef;
using AdjustPriceControl;
using NetServ.Net.Json;

namespace ExcelAddIn4Scm.Wizard
{
    public class frmNewWizard2 : BaseForm
    {
        /// <summary>
        /// Static, so it is shared by every instance and by the nested JsEvent class; each
        /// constructor call overwrites it with the ribbon's current data layer before
        /// SetProjectInfo or CreateFile read it.
        /// </summary>
        private static DataLayer2 m_DataLayer;
        /// <summary>
        /// 日志记录
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(frmNewWizard2));

        /// <summary>
        /// Created in the constructor and added to Controls, so the form's own disposal covers it.
        /// </summary>
        private Xilium.CefGlue.WindowsForms.CefWebBrowser webBrowser;
        /// <summary>
        /// Full path of the inner wizard page; it is handed to the shared JsEvent as its Url, while
        /// the browser itself starts at MainFrame.html.
        /// </summary>
        private string _url;
        private System.ComponentModel.IContainer components = null;

        #region 普通元素初始化
        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER that GetLastRecFilePath reads the last chosen
        /// folder from.
        /// </summary>
        String c_RegistryKey = GlobalDefines.c_WinnerRegistryKey;
        /// <summary>
        /// 报价文件名
        /// </summary>
        public string _fileName = "";
        #endregion

        /// <summary>
        /// Builds the form, loads the outer frame page and wires this instance into the script
        /// bridge so page calls reach this form.
        /// </summary>
        public frmNewWizard2()
        {
            InitializeComponent();
            // Must run before any bridge call, because SetProjectInfo reads the static
            // m_DataLayer.
            m_DataLayer = RibbonScm.mInstance.m_DataLayer;
            this._url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmNewWizard.html");

            string tpath_html = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html");
            // The field is still null at this point in a fresh instance, so the browser is created
            // and docked to fill the borderless form.
            if (this.webBrowser == null)
            {
                this.webBrowser = new Xilium.CefGlue.WindowsForms.CefWebBrowser();
                this.webBrowser.StartUrl = tpath_html;
                this.webBrowser.Dock = DockStyle.Fill;
                this.Controls.Add(webBrowser);
                ((JsEvent)CefHelper.JsEventDic["frmNewWizard"]).frmNewWizard = this;
                ((JsEvent)CefHelper.JsEventDic["frmNewWizard"]).form = this;
                ((JsEvent)CefHelper.JsEventDic["frmNewWizard"]).Url = this._url;
                // Navigation into the page only starts after the outer frame reports that loading
                // has finished.
                this.webBrowser.LoadEnd += new EventHandler<Xilium.CefGlue.WindowsForms.LoadEndEventArgs>(webBrowser_LoadEnd);
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(tpath_html);
            }
        }

        public string _ProjectInfoJson;
        #region --加载事件--
        /// <summary>
        /// Fires for every frame load; only the outer MainFrame.html load, compared
        /// case-insensitively by file name, runs the start-up script.
        /// </summary>
        private void webBrowser_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                // Sets the page global MainFrameEvent to the frmNewWizard object and calls the
                // page's navigate function.
                string script = "MainFrameEvent = frmNewWizard;";
                script += "navigate();";
                this.ExecuteJavascript(script);
            }
        }

        private void ExecuteJavascript(string script)
        {
            // Scripts always run in the main frame; callers that target the inner page go through
            // frame1.contentWindow themselves.
            Xilium.CefGlue.CefFrame frame = webBrowser.Browser.GetMainFrame();
            frame.ExecuteJavaScript(script, frame.Url, 0);
        }

        /// <summary>
        /// Exposed to the page script as the bridge; it holds a back-reference to the form and
        /// forwards page events to it. Its methods use the form's static logger and data layer.
        /// </summary>
        [ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            public frmNewWizard2 frmNewWizard;

            public System.Windows.Forms.Control GetControl()
            {
                return this.frmNewWizard;
            }

            /// <summary>
            /// Builds {"KEY_ProjectInfo":[{...}]} with the default name, the factory fields from
            /// MyConfigCache, a quotation number, a suggested file name and a folder. If any step
            /// throws, the exception is swallowed and an empty string is returned.
            /// </summary>
            public string SetProjectInfo()
            {
                string json = "";
                try
                {
                    JsonObject obj = new JsonObject();
                    JsonArray array = new JsonArray();
                    JsonObject o = new JsonObject();
                    string name = "新建项目";
                    o.Add("Name", name);
                    // Resets the user settings path and resolves it again, falling back to
                    // settingFile, so the config read below uses the current user's settings file.
                    PrivUtilTools.userFilePath = "";
                    PrivUtilTools.GetWinnerFileAndType(m_DataLayer, "MySetting.ini", "MySetting");
                    if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                        PrivUtilTools.userFilePath = PrivUtilTools.settingFile;
                    string dir = PrivUtilTools.getConfigFileValue("MySection", "LastRecFilePath");
                    var dd = DateTime.Now;
                    String sss = dd.ToString("yyyyMMdd");
                    // Quotation number is the yyyyMMdd day stamp followed by BaseNumber padded to
                    // four digits; a stored SerialNumber of 41 gives a suffix of 0042.
                    String filenum = sss + BaseNumber.ToString().PadLeft(4, '0');
                    // Without a remembered folder the default is ExWinnerData at the drive root of
                    // the add-in directory, e.g. D:\ExWinnerData when the add-in runs from drive
                    // D.
                    if (String.IsNullOrEmpty(dir))
                        dir = Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "ExWinnerData");
                    o.Add("FactoryName", MyConfigCache.FactoryName);
                    o.Add("FactoryEnglishName", MyConfigCache.FactoryEnglishName);
                    o.Add("FactoryContact", MyConfigCache.FactoryContact);
                    o.Add("FactoryFax", MyConfigCache.FactoryFax);
                    o.Add("FactoryAddress", MyConfigCache.FactoryAddress);
                    // Suggested file name is number-name-bidder, without the .xlsx extension;
                    // FinishButtonClick appends it later.
                    var ss = filenum + "-" + name + "-" + MyConfigCache.FactoryBidder;
                    o.Add("QuotationNumber", filenum);
                    o.Add("Filename", ss);
                    o.Add("Filepath", dir);
                    o.Add("FactoryBidder", MyConfigCache.FactoryBidder);

                    array.Add(o);
                    obj.Add("KEY_ProjectInfo", array);
                    json = frmNewWizard2.Common.PraseJsonWriter(obj);
                    return json;
                }
                catch
                {
                }
                return json;
            }


            /// <summary>
            /// Keeps the JSON on the form so it is still available after the dialog closes, then
            /// runs validation; any exception is only logged and the dialog stays open.
            /// </summary>
            public void ButOK_Click(string ProjectInfoJson)
            {
                try
                {
                    frmNewWizard._ProjectInfoJson = ProjectInfoJson;
                    this.frmNewWizard.FinishButtonClick(ProjectInfoJson);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }

            /// <summary>
            /// Forwards the page's browse request to the form, which runs the folder dialog on its
            /// own side.
            /// </summary>
            public void btnBrowse_Click()
            {
                frmNewWizard.btnBrowse_Click();
            }
        }
        /// <summary>
        /// The next serial number to use: 1 when MySection/SerialNumber is empty, otherwise the
        /// stored value plus one. CreateFile writes this value back, so the number just used
        /// becomes the stored one.
        /// </summary>
        public static int BaseNumber
        {
            get
            {
                if (PrivUtilTools.getConfigFileValue("MySection", "SerialNumber") == "")//没有
                    return 1;
                else
                    return Convert.ToInt32(PrivUtilTools.getConfigFileValue("MySection", "SerialNumber")) + 1;

            }
        }

        /// <summary>
        ///点击“浏览”按钮
        /// </summary>
        public void btnBrowse_Click()
        {
            // Opens at the last remembered folder only when GetLastRecFilePath returns a directory
            // that still exists.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            string currentPath = GetLastRecFilePath();
            if (!string.IsNullOrEmpty(currentPath))
            {
                dlg.SelectedPath = currentPath;
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Backslashes are doubled and single quotes escaped so the path survives as a
                // JavaScript string literal: C:\Data becomes C:\\Data in the script and reads as
                // C:\Data in the page.
                var lastFilePath = dlg.SelectedPath.Replace("\\", "\\\\");

                this.ExecuteJavascript("frame1.contentWindow.SetPath('" + lastFilePath.Replace("'", "\\'") + "');");
                // Gets the escaped string; Setdefault undoes the doubling before saving.
                Setdefault(lastFilePath);
            }
        }
        /// <summary>
        ///设置为默认
        /// </summary>
        /// <param name="selectedPath"></param>
        private void Setdefault(string selectedPath)
        {
            try
            {
                // Turns the doubled backslashes from btnBrowse_Click back into single ones so the
                // config file stores a normal path.
                selectedPath = selectedPath.Replace("\\\\", "\\");
                // Stores the folder under MySection/LastRecFilePath, the same key SetProjectInfo
                // reads as the default folder; any failure is only logged.
                PrivUtilTools.WritePerConfigure("MySection", "LastRecFilePath", selectedPath);
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "设置成功！");
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
        }
        /// <summary>
        /// 获取上一次文件的路径
        /// </summary>
        /// <returns></returns>
        private String GetLastRecFilePath()
        {
            String retStr = "";
            // Reads the last folder from the registry rather than from the config file that
            // Setdefault writes; a missing key or value leaves the result empty.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(c_RegistryKey);
            if (key != null)
            {
                if (key.GetValue("LastRecFilePath") != null)
                {
                    retStr = (String)key.GetValue("LastRecFilePath");
                }
                key.Close();
            }
            // A stored folder that no longer exists is dropped, so callers get either an existing
            // directory or "".
            if (!Directory.Exists(retStr))
            {
                retStr = "";
            }
            return retStr;
        }
        //点击“保存”按钮的方法
        public void FinishButtonClick(string ProjectInfoJson)
        {
            // Checks the entered data, resolves the target path and ends the dialog with OK. Every
            // failure or refusal returns early and leaves the form open.
            ProjectInfoDTO ProjectInfoDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<ProjectInfoDTO>(ProjectInfoJson);
            #region --验证--
            try
            {
                // The target folder is created when missing; if that throws, an error is shown and
                // the dialog stays open.
                if (!Directory.Exists(ProjectInfoDTO.FilePath))
                {
                    Directory.CreateDirectory(ProjectInfoDTO.FilePath);
                }
            }
            catch
            {
                PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, String.Format("无法新建目录“{0}”", ProjectInfoDTO.FilePath));
                return;
            }
            // Full target path is folder plus F_FileName plus .xlsx, e.g. D:\ExWinnerData and
            // 00420001-name-bidder give D:\ExWinnerData\00420001-name-bidder.xlsx.
            string filename = Path.Combine(ProjectInfoDTO.FilePath, ProjectInfoDTO.F_FileName);
            filename += ".xlsx";
            if (File.Exists(filename))
            {
                // On Yes, cached workbook data keyed by this full path is dropped from both
                // dictionaries before the file is deleted. On No, the method returns without
                // closing.
                if (MessageBox.Show("在当前位置发现已经存在名为\"" + filename + "\"的文件。您希望将该文件替换掉吗?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (RibbonScm.mInstance.SCMDATADic.ContainsKey(filename))
                    {
                        RibbonScm.mInstance.SCMDATADic.Remove(filename);
                    }
                    if (SCMData.SCMDATADic.ContainsKey(filename))
                    {
                        SCMData.SCMDATADic.Remove(filename);
                    }
                    try
                    {
                        // If the existing file cannot be deleted, for example because it is open,
                        // the error is logged and shown and the dialog stays open.
                        File.Delete(filename);
                    }
                    catch (Exception ex)
                    {
                        log.Error(null, ex);
                        PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, String.Format("无法覆盖“{0}”", filename));
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // _fileName and the OK result are how the caller learns the chosen path; the file
            // itself is created later by CreateFile.
            this._fileName = filename;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
            #endregion
        }

        /// <summary>
        /// Builds the project workbook at fileName from the wizard JSON. The workbook that was
        /// active beforehand is captured first so the finally block can close it if it turns out to
        /// be empty.
        /// </summary>
        public void CreateFile(string ProjectInfoJson, string fileName)
        {
            Workbook newTemplateWb = null;
            Workbook projectWB = null;
            Workbook activeWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            // The same JSON is read twice, once as project info and once for the extra fields, the
            // quotation number and customer address.
            ProjectInfoDTO ProjectInfoDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<ProjectInfoDTO>(ProjectInfoJson);
            ProjectExDTO m_mProjectEx = Newtonsoft.Json.JsonConvert.DeserializeObject<ProjectExDTO>(ProjectInfoJson);
            try
            {
                // Excel events and alerts are switched off and the background-update flag is set
                // for the whole build; the finally block restores all three whatever happens.
                ConfigCache._ExcelHelper.ResetEntryMode();
                System.Windows.Forms.Application.DoEvents();
                Globals.ThisAddIn.Application.EnableEvents = false;
                Globals.ThisAddIn.Application.DisplayAlerts = false;
                RibbonScm.mInstance.IsUpdataBackground = true;
                #region 创建报价文件
                string TemplateFile = PrivUtilTools.GetManifestResourceStream("空文档模板07.xlsx");
                // When the template resource is found it is copied over fileName, overwriting any
                // file there, and its attributes are cleared so it opens writable. Otherwise a
                // blank unsaved workbook is used, which the save at the end skips because its
                // FullName is not an existing file.
                if (File.Exists(TemplateFile))
                {
                    File.Copy(TemplateFile, fileName, true);
                    File.SetAttributes(fileName, FileAttributes.Normal);
                    projectWB = Globals.ThisAddIn.Application.Workbooks.Open(fileName);
                }
                else
                {
                    projectWB = Globals.ThisAddIn.Application.Workbooks.Add();
                }
                PrivUtilTools.SetLastOpenFile(fileName);
                #endregion

                #region 添加和填充信息头
                // Resolves the settings file again before recording the serial number, so it goes
                // to the same file SetProjectInfo read it from.
                PrivUtilTools.userFilePath = "";
                PrivUtilTools.GetWinnerFileAndType(m_DataLayer, "MySetting.ini", "MySetting");
                if (String.IsNullOrEmpty(PrivUtilTools.userFilePath))
                    PrivUtilTools.userFilePath = PrivUtilTools.settingFile;
                // Persists BaseNumber, i.e. stored value plus one, as the new SerialNumber; the
                // next wizard then suggests the following number.
                PrivUtilTools.WritePerConfigure("MySection", "SerialNumber", BaseNumber.ToString());

                Guid _F_Guid = Guid.NewGuid();
                string _F_Name = ProjectInfoDTO.F_Name;
                DateTime _F_QuotationTime = ProjectInfoDTO.F_QuotationTime;
                string _F_Custom_Name = ProjectInfoDTO.F_Custom_Name;
                string _F_Custom_Contact = ProjectInfoDTO.F_Custom_Contact;
                string _F_Custom_SellArea = ProjectInfoDTO.F_Custom_SellArea;
                string _F_Custom_Fax = ProjectInfoDTO.F_Custom_Fax;

                // Individual users start with empty factory fields; otherwise they come from the
                // current factory and member records. Any non-empty value entered in the wizard
                // replaces these defaults below.
                string _F_Factory_Name = ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual ? "" : ScmClient.Components.GlobalDefine.m_DataLayer.CurrentFactoryDTO.UserName;
                string _F_Factory_Bidder = ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual ? "" : ScmClient.Components.GlobalDefine.m_DataLayer.CurrentMemberDTO.F_NickName;
                string _F_Factory_EnglishName = ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual ? "" : ScmClient.Components.GlobalDefine.m_DataLayer.CurrentFactoryDTO.EnglishShortName;
                string _F_Factory_Contact = ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual ? "" : ScmClient.Components.GlobalDefine.m_DataLayer.CurrentFactoryDTO.Contact;
                string _F_Factory_Address = ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual ? "" : MyConfigCache.FactoryAddress;
                string _F_Factory_Fax = ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual ? "" : ScmClient.Components.GlobalDefine.m_DataLayer.CurrentFactoryDTO.Fax;

                double _F_ExchangeRate = 0;
                int _F_Parity = 0;
                string _F_Manager = "";
                string _F_UpdateTime = "";
                string _F_Version = "";
                int _F_Type = 0;

                if (!string.IsNullOrEmpty(ProjectInfoDTO.F_Factory_Name))
                {
                    _F_Factory_Name = ProjectInfoDTO.F_Factory_Name;
                }
                if (!string.IsNullOrEmpty(ProjectInfoDTO.F_Factory_Bidder))
                {
                    _F_Factory_Bidder = ProjectInfoDTO.F_Factory_Bidder;
                }
                if (!string.IsNullOrEmpty(ProjectInfoDTO.F_Factory_EnglishName))
                {
                    _F_Factory_EnglishName = ProjectInfoDTO.F_Factory_EnglishName;
                }
                if (!string.IsNullOrEmpty(ProjectInfoDTO.F_Factory_Contact))
                {
                    _F_Factory_Contact = ProjectInfoDTO.F_Factory_Contact;
                }
                if (!string.IsNullOrEmpty(ProjectInfoDTO.F_Factory_Fax))
                {
                    _F_Factory_Fax = ProjectInfoDTO.F_Factory_Fax;
                }
                // The address slot takes the wizard's F_Factory_Zip value whenever that is
                // non-empty.
                if (!string.IsNullOrEmpty(ProjectInfoDTO.F_Factory_Zip))
                {
                    _F_Factory_Address = ProjectInfoDTO.F_Factory_Zip;
                }

                // Exchange rate, parity, type and counts start at zero and the remaining strings
                // start empty for a new project.
                ProjectInfoDTO mProject = new ProjectInfoDTO(_F_Guid, _F_Name, _F_QuotationTime, _F_Custom_Name, _F_Custom_Contact, _F_Custom_SellArea, _F_Custom_Fax, _F_Factory_Name, _F_Factory_Bidder, _F_Factory_EnglishName, _F_Factory_Contact, _F_Factory_Address, _F_Factory_Fax, _F_ExchangeRate, _F_Parity, _F_Manager, _F_UpdateTime, _F_Version, _F_Type, "", 0, 0, "", 0);
                mProject.F_Project_Remark = ProjectInfoDTO.F_Project_Remark;
                mProject.F_DrawerCount = 0;
                mProject.F_ProductCount = 0;
                // Adds the same .xlsx extension that FinishButtonClick used, so the stored name
                // matches the file on disk.
                mProject.F_FileName = ProjectInfoDTO.F_FileName + ".xlsx";

                var m_mProjectEx2 = new ProjectExDTO();
                m_mProjectEx2.F_QuotationNumber = m_mProjectEx.F_QuotationNumber;
                m_mProjectEx2.F_Custom_Address = m_mProjectEx.F_Custom_Address;
                m_mProjectEx2.F_Supervisor = "";
                #endregion
                #region 工程信息补充
                // The template workbook is opened once for all the project, folder and cabinet
                // steps and is closed in the finally block.
                newTemplateWb = RibbonScm.mInstance.OpenTemplate(true);
                string t = MyConfigCache.ProjectContent;
                if (t != null)
                {
                    // Row height scales with the number of pieces the text splits into at '<':
                    // "a<br>b<br>c" gives 3 pieces and a height of 45.
                    var maxRow = t.Split('<').Length;

                    var ws = (Worksheet)newTemplateWb.Worksheets[1];
                    ws.Cells[57, 2].WrapText = true;
                    ws.Cells[57, 2].RowHeight = 15 * maxRow;
                    // The <br> markers become real line breaks inside the wrapped cell.
                    ws.Cells[57, 2].Value2 = t.Replace("<br>", Environment.NewLine);
                }
                #endregion

                RibbonScm.mInstance.AddProject(mProject, m_mProjectEx2, projectWB, newTemplateWb);
                // The project's data start row, taken from the data registered for this workbook,
                // decides where the first folder entry goes.
                int dataStart = SCMData.GetSCMDATA(projectWB).Data_Start;
                #region 创建外部标题
                Worksheet projectSheet = CommonClass.GetProjectSheet(projectWB);
                Worksheet sheetOpenThis = null;
                Cabinet cstyle = null;
                #endregion

                #region 创建一级分类
                // The anchor cell is taken from whichever sheet is active at this moment, at the
                // data start row, column 2.
                Range range = (Range)((Worksheet)Globals.ThisAddIn.Application.ActiveSheet).Cells[dataStart, 2];
                string sTitle1 = "分类1";

                if (sTitle1 == "")
                    sTitle1 = " ";
                // Creates the first folder sheet; its id is needed as the parent of the first
                // cabinet.
                Worksheet folder1 = RibbonScm.mInstance.AddFolder(sTitle1, projectWB, projectSheet, range, newTemplateWb);
                string sid = CommonClass.GetSCMID(folder1);
                #endregion

                #region 创建箱柜(第一个五金箱柜)
                // An empty folder id skips the cabinet, which also leaves sheetOpenThis null and
                // skips the scroll step below.
                if (!String.IsNullOrEmpty(sid))
                {
                    var num = 1;//列数
                    Guid tbguid = System.Guid.NewGuid();
                    string cname = "箱柜1";
                    // new Guid throws FormatException for a non-Guid id; that is caught by the
                    // general handler below, which closes the workbook.
                    Guid parant = new Guid(sid);
                    bool sfjsj__dell = true;
                    string _ShapeName = "";
                    double _ShapeDepth = 0;
                    string _sCode = "";
                    string _sRoomCode = "1";
                    string _mAttribute = "";
                    string _httpPic = "";

                    CabinetStyle _cabinetStyle = CabinetStyle.undefine;
                    string _CabinetName = "";
                    string _sRemark = "";
                    string _F_Unit = "台";
                    // Tree entry for one cabinet: one column, room code "1", undefined style and a
                    // fixed unit.
                    ProjectTreeDTO T_CabinetInfoDTO = new ProjectTreeDTO(tbguid, cname, parant, sfjsj__dell, _ShapeName, num, _ShapeDepth, _sCode, _sRoomCode, _mAttribute, _httpPic, _cabinetStyle, _CabinetName, _sRemark, _F_Unit, 0);

                    RibbonScm.mInstance.AddCabinet(T_CabinetInfoDTO, folder1, newTemplateWb, m_mProjectEx2.F_FeeType, m_mProjectEx2.F_FeeFormula, true);
                    if (sheetOpenThis == null)
                    {
                        sheetOpenThis = folder1;
                        // The cabinet's layout is looked up by its Guid string in the project's
                        // cabinet dictionary, filled by AddCabinet; its Table_Start drives the
                        // scroll below.
                        cstyle = SCMData.GetSCMDATA(projectWB).CabinetsDic[tbguid.ToString()];
                    }
                }
                #endregion

                #region 套用默认变式公式到新工程
                // When a formula group is marked default with IsDefault "1", its formulas decide
                // which fee columns are visible in the new project.
                var defaultGroup = ProjectFeeHelper.GetFormulaGroupList().Find(x => x.IsDefault == "1");
                if (defaultGroup != null)
                {
                    var dic = ExcelAddIn4Scm.Components.UpdateFormulaTable.GetFormula(defaultGroup.Guid);
                    RibbonScm.mInstance.SetFeeColumnVisible(projectWB, null, dic);
                }
                #endregion
                // Only for Office versions below 15, the cabinet sheet is selected and scrolled so
                // its table start is at the top, with the cursor five rows into it in column 3.
                if ((int)Globals.ThisAddIn.OfficeVersion < 15 && sheetOpenThis != null)
                {
                    sheetOpenThis.Select(Type.Missing);
                    range = (Range)sheetOpenThis.Cells[(cstyle.Table_Start + 5), 3];
                    range.Select();
                    Globals.ThisAddIn.Application.ActiveWindow.ScrollRow = cstyle.Table_Start;
                }
            }
            catch (COMException cex)
            {
                log.Error(null, cex);
                String exMessage = cex.Message;
                if ((int)Globals.ThisAddIn.OfficeVersion >= 15)
                {
                    exMessage = "名为“报价模板.xlsx”的文档已经打开，不能同时打开同名文件。\n请关闭已经打开的文档，或者重新命名其中的一个文档。";
                }
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, exMessage);
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
                // A DateTime parse failure is detected by its exact message text and shown with a
                // hint to change the system date format; other errors show their own message.
                if (ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {
                    string exMessage = ex.Message + "请将系统时间修改为“yyyy/MM/dd”格式,再进行新建工程操作！";
                    PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, exMessage);
                }
                else
                {
                    PrivUtilTools.MessageBoxShowError(RibbonScm.mInstance, ex.Message);
                }
                // Non-COM failures close the half-built project workbook without saving.
                if (projectWB != null)
                {
                    projectWB.Close(false);
                }
            }
            finally
            {
                // The template is closed on every path, including after errors.
                RibbonScm.CloseTemplate(newTemplateWb);
                #region 如果自动打开的工程，没有任何数据，则自动关闭
                // Closes the previously active workbook without saving when none of its sheets
                // holds a non-empty value, so an empty start-up workbook does not linger.
                if (activeWorkbook != null)
                {
                    Boolean activeWorkbookHasNoData = true;
                    foreach (Worksheet worksheet in activeWorkbook.Worksheets)
                    {
                        if (worksheet.UsedRange != null)
                        {
                            // A multi-cell used range yields a 1-based object[,]; both bounds are
                            // walked until a non-empty value is found.
                            if (worksheet.UsedRange.Rows.Count > 1 || worksheet.UsedRange.Columns.Count > 1)
                            {
                                object[,] values = worksheet.UsedRange.Value2 as object[,];
                                if (values != null)
                                {
                                    for (int rowIndex = 1; rowIndex <= values.GetUpperBound(0); rowIndex++)
                                    {
                                        for (int columnIndex = 1; columnIndex <= values.GetUpperBound(1); columnIndex++)
                                        {
                                            if (values[rowIndex, columnIndex] != null && values[rowIndex, columnIndex].ToString() != "")
                                            {
                                                activeWorkbookHasNoData = false;
                                                break;
                                            }
                                        }
                                        if (!activeWorkbookHasNoData)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A single-cell used range returns a scalar Value2 rather than an
                                // array, so it is checked directly.
                                object cellValue = worksheet.UsedRange.Value2;
                                if (cellValue != null && cellValue.ToString() != "")
                                {
                                    activeWorkbookHasNoData = false;
                                    break;
                                }
                            }
                        }
                        if (!activeWorkbookHasNoData)
                        {
                            break;
                        }
                    }
                    if (activeWorkbookHasNoData)
                    {
                        activeWorkbook.Close(false);
                    }
                }    
                #endregion
                if (RibbonScm.mInstance.IsUpdataBackground)
                {
                    RibbonScm.mInstance.IsUpdataBackground = false;
                }
                // Restores the alert and event settings switched off at the start.
                Globals.ThisAddIn.Application.DisplayAlerts = true;
                Globals.ThisAddIn.Application.EnableEvents = true;              
            }
            Worksheet worksheets = null;
            // Only runs when the template was opened; removes the first sheet named sheet1,
            // compared case-insensitively, and shows any failure as a warning.
            if (newTemplateWb != null)
            {
                try
                {
                    for (int i = 1; i <= projectWB.Worksheets.Count; i++)
                    {
                        worksheets = (Worksheet)projectWB.Worksheets[i];
                        if (worksheets.Name.ToLower() == "sheet1")
                        {
                            worksheets.Delete();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error(null, ex);
                    PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, ex.Message);
                }
                try
                {
                    // Saves through the project save routine only when the workbook has a real
                    // file behind it; save errors are swallowed.
                    if (projectWB != null && File.Exists(projectWB.FullName))
                    {
                        CommonClass.OtherSaveWinnerFile(projectWB, null, false);
                    }
                }
                catch
                { }
            }
            // Forces a full recalculation so formulas in the new project show current values.
            Globals.ThisAddIn.Application.Calculate();
        }

        /// <summary>
        /// Turns NetServ JSON objects and arrays into text by writing them through a JsonWriter;
        /// SetProjectInfo uses the object form for its reply to the page.
        /// </summary>
        public class Common
        {
            public static string PraseJsonWriter(JsonObject json)
            {
                JsonWriter result = new JsonWriter();
                json.Write(result);
                return result.ToString();
            }

            public static string PraseJsonWriter(JsonArray json)
            {
                JsonWriter result = new JsonWriter();
                json.Write(result);
                return result.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container when present, then lets the base form dispose the
        /// browser along with its other controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Borderless 528×340 form with manual start position, so the caller sets where it appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 340);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmNewWizard2";
            this.ShowIcon = false;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "新建项目";
            this.ResumeLayout(false);
        }
    }
}
