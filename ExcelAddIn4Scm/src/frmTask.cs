/*
 * Runs a task-import wizard inside Excel and copies the chosen cabinets and their bills of
 * materials into a new workbook. The constructor fills in the current factory's details and logs
 * the user into the wizard control. A Finish click on a non-update run with chxxNew checked adds a
 * blank workbook, builds a ProjectInfoDTO from the wizard fields, stops the wizard from closing
 * and starts the BackgroundWorker. The worker counts the cabinet nodes, writes the project from
 * the template, then walks the tree through RibbonScm, adding folders, cabinets and BOM rows and
 * logging each cabinet in a table sent as journals. Progress drives the bar, and completion closes
 * the form with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ExcelAddIn4Scm;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Velnera.Common.DTO;
using Velnera.Utils;
using Microsoft.Office.Interop.Excel;
using ScmClient.Components;
using TaskImportControl;
using ExcelAddIn4Scm.Project;

using Velnera.Common.AuthWS;
using Excel = Microsoft.Office.Interop.Excel;
using BLL = ExcelAddIn4Scm.Project;
using DataTable = System.Data.DataTable;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// Wizard dialog whose fields carry the constructor arguments and the per-run state from the
    /// Finish handler into the worker.
    /// </summary>
    public class frmTask : Office2007Form
    {
        /// <summary>
        /// Logs errors from the Finish handler and from the worker; neither handler lets an
        /// exception escape.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmTask));
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The wizard control; this form reads its rootNode2 tree, its _F_Project_ID string and its
        /// input boxes.
        /// </summary>
        private TaskImportControl.TaskImport taskImportControl1;
        /// <summary>
        /// Runs the import off the UI thread and reports progress so ProgressChanged can move the
        /// bar.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        //主页面
        private RibbonScm _frmMain = null;
        
        //是否为登陆后台
        private bool _isLoginBackground = false;
        //获取或设置项目ID
        string _F_Project_ID = "";
        //是否为更新
        bool _isUpdate = false;

        //已下载柜体
        List<string> _downloadedCabinets;

        //项目固定信息
        ProjectInfoDTO _projectInfoDTO = null;

        //是否为合并
        bool _isMerge;

        /// <summary>
        /// Standard dispose pattern: managed components are released only when disposing is true.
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
        /// Creates the wizard control and the worker and wires FinishButtonClick plus the three
        /// worker events; everything else in the form relies on these handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.taskImportControl1 = new TaskImportControl.TaskImport();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // taskImportControl1
            // 
            this.taskImportControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskImportControl1.Location = new System.Drawing.Point(0, 0);
            this.taskImportControl1.Name = "taskImportControl1";
            this.taskImportControl1.Size = new System.Drawing.Size(823, 582);
            this.taskImportControl1.TabIndex = 0;
            this.taskImportControl1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.taskImportControl1_FinishButtonClick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // frmTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 582);
            this.Controls.Add(this.taskImportControl1);
            this.DoubleBuffered = true;
            this.Name = "frmTask";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "任务导入向导";
            this.ResumeLayout(false);
        }

        //自行写代码添加构造函数
        public frmTask(RibbonScm frmMain, bool isLoginBackground, string F_Project_ID, bool isUpdate, List<string> downloadedCabinets)
        {
            // Must run first, because the lines below use taskImportControl1.
            this.InitializeComponent();

            // The main ribbon object does all the workbook writing during the import.
            this._frmMain = frmMain;
            this._isLoginBackground = isLoginBackground;
            this._F_Project_ID = F_Project_ID;
            // Update mode turns off the import in the Finish handler and changes the window title.
            this._isUpdate = isUpdate;

            // Passed to Login unchanged.
            this._downloadedCabinets = downloadedCabinets;

            // Always false here; it is passed to Login as the open-web-Excel flag.
            bool isOpenWebExcel = false;

            //加载默认的生产厂家信息
            this.taskImportControl1.txtFactoryName.Text = GlobalDefine.m_DataLayer.CurrentFactoryDTO.UserName;
            // The factory boxes are prefilled from the current factory record, and the Finish
            // handler later reads them back into the project info.
            this.taskImportControl1.txtFactoryEnglishName.Text = GlobalDefine.m_DataLayer.CurrentFactoryDTO.EnglishShortName;
            this.taskImportControl1.txtFactoryContact.Text = GlobalDefine.m_DataLayer.CurrentFactoryDTO.Contact;
            this.taskImportControl1.txtFactoryZip.Text = GlobalDefine.m_DataLayer.CurrentFactoryDTO.ZipCode;
            // txtFactoryFax receives the factory Tel value, and the Finish handler reads that box
            // back as F_ContractTelePhone.
            this.taskImportControl1.txtFactoryFax.Text = GlobalDefine.m_DataLayer.CurrentFactoryDTO.Tel;

            // Hides the file-selection controls, including chxxNew and chxxMerge; the Finish
            // handler still reads chxxNew.Checked, and this form never sets it.
            this.taskImportControl1.lbCutline2.Visible = false;
            this.taskImportControl1.lblFilename.Visible = false;
            this.taskImportControl1.txtFileName.Visible = false;
            this.taskImportControl1.lblFilePath.Visible = false;
            this.taskImportControl1.txtFilePath.Visible = false;
            this.taskImportControl1.chxxNew.Visible = false;
            this.taskImportControl1.chxxMerge.Visible = false;
            this.taskImportControl1.btnBrowse.Visible = false;
            
            // Only a background, non-update run gets a taskbar button.
            if (isLoginBackground && !this._isUpdate)
            {
                this.ShowInTaskbar = true;
            }

            // An update run is retitled here, and the Finish handler never imports in this mode.
            if (this._isUpdate)
            {
                this.Text = "同步共享中心";
            }

            
            //登陆操作
            this.taskImportControl1.Login(
                frmMain.m_DataLayer.CurrentBaseUserDTO.LoginId,
                frmMain.m_DataLayer.CurrentBaseUserDTO.SubLoginId,
                frmMain.m_DataLayer.CurrentBaseUserDTO.Passwords,
                0,
                isOpenWebExcel,
                isLoginBackground,
                F_Project_ID,
                "", //F_Tasks_ID
                isUpdate,
                this._downloadedCabinets,
                true,
                GlobalDefines.SoftwareSubmitFrom.ExcelAddIn,
                ""
                );

        }
        //自行添加事件

        #region 完成按钮

        /// <summary>
        /// 完成按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void taskImportControl1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // Any failure here is only logged; the user sees no message.
            try
            {
                // Imports only when this is not an update and chxxNew is checked; otherwise
                // e.Cancel is left as it is and nothing below runs.
                if (!this._isUpdate && this.taskImportControl1.chxxNew.Checked)
                {
                    //新建

                    this._isMerge = false;
                    //添加空白Excel工作簿
                    Globals.ThisAddIn.Application.Workbooks.Add(System.Reflection.Missing.Value); 


                    // Keeps the Finish and Help buttons enabled on the last wizard page.
                    this.taskImportControl1.wizardPage5.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True; //向导下一步按钮为真
                    this.taskImportControl1.wizardPage5.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;

                    //获取项目固定信息
                    Guid F_Project_ID = new Guid(this.taskImportControl1._F_Project_ID);
                    // Project fields are taken from the wizard boxes and trimmed; the project ID
                    // comes from the control's _F_Project_ID, and a malformed value makes new Guid
                    // throw into the catch.
                    string F_Project_Number = this.taskImportControl1.txtName.Text.Trim();
                    DateTime F_QuotationTime = this.taskImportControl1.txtQuotationTime.Value;
                    string F_CustomName = this.taskImportControl1.txtCustomName.Text.Trim();
                    string F_Designer = this.taskImportControl1.txtCustomContact.Text.Trim();
                    string F_Area = this.taskImportControl1.txtCustomSellArea.Text.Trim();
                    string F_AreaPhone = this.taskImportControl1.txtCustomFax.Text.Trim();
                    string F_FactroyName = this.taskImportControl1.txtFactoryName.Text.Trim();
                    string F_Bidder = this.taskImportControl1.txtFactoryBidder.Text.Trim();
                    string F_EnglishName = this.taskImportControl1.txtFactoryEnglishName.Text.Trim();
                    string F_MaterialAdviser = this.taskImportControl1.txtFactoryContact.Text.Trim();
                    string F_ZipCode = this.taskImportControl1.txtFactoryZip.Text.Trim();
                    string F_ContractTelePhone = this.taskImportControl1.txtFactoryFax.Text.Trim();
                    // Rebate, exchange rate, bank details and remark get fixed defaults, and the
                    // sampled flag is always 1.
                    double F_Rebate = 0;
                    int F_ExchangeRate = 0;
                    string F_Bank = "";
                    string F_BankNumber = "";
                    string F_Remark = "";
                    int F_IsSampled = 1;

                    // Kept in a field because DoWork passes it to AddProject and InsertDataTree
                    // reads its F_Project_ID back.
                    this._projectInfoDTO = new ProjectInfoDTO(F_Project_ID,
                        F_Project_Number,
                        F_QuotationTime,
                        F_CustomName,
                        F_Designer,
                        F_Area,
                        F_AreaPhone,
                        F_FactroyName,
                        F_Bidder,
                        F_EnglishName,
                        F_MaterialAdviser,
                        F_ZipCode,
                        F_ContractTelePhone,
                        F_Rebate,
                        F_ExchangeRate,
                        F_Bank,
                        F_BankNumber,
                        F_Remark,
                        F_IsSampled,
                        "",
                        0,
                        0,
                        "",
                        0
                        );


                    //取消自动关闭
                    e.Cancel = true;

                    // A click while the worker is running only cancels the close and starts
                    // nothing new.
                    if (!this.backgroundWorker1.IsBusy)
                    {
                        // Disables the input panel and shows the progress bar for the background
                        // run.
                        this.taskImportControl1.panel1.Enabled = false;
                        this.taskImportControl1.progressBarX1.Visible = true;
                        this.taskImportControl1.wizardPage5.HelpButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                        this.taskImportControl1.wizardPage5.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                        this.taskImportControl1.wizardPage5.CancelButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                        this.taskImportControl1.wizardPage5.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;


                        // DoWork reads the DTO and _isMerge set above, so they must be assigned
                        // before this call.
                        this.backgroundWorker1.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged, so a failed Finish leaves the form open with no message.
                log.Error(ex);
            }
        }

        #endregion

        #region 导入数据

        /// <summary>
        /// _count is the cabinet total from CountDataTree and the divisor for progress,
        /// _cabinetIndex counts cabinets written so far, and _skip is read by RunWorkerCompleted.
        /// </summary>
        int _skip;
        int _count;
        int _cabinetIndex;
        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset on every run, because the fields outlive one import.
            this._skip = 0;
            this._count = 0;
            this._cabinetIndex = 0;
            try
            {
                //自动统计导入的柜体总数
                CountDataTree(this.taskImportControl1.rootNode2);

                //初始化数据源
                this.InitDataTable();

                // With no cabinets in the tree, nothing is written to Excel or journaled, but the
                // result is still true.
                if (this._count > 0)
                {
                    // Declared outside the inner try so the finally block can close the template
                    // even after a failure.
                    Workbook sourceWorkbook = null;
                    Workbook thisWorkbook = null;
                    Worksheet sheet = null;

                    //创建项目
                    ProjectExDTO projectExDTO = new ProjectExDTO();

                    try
                    {
                        //正在下载中
                        this._frmMain.IsUpdataBackground = true;
                        // The active workbook is normally the blank one the Finish handler just
                        // added, and the whole import writes into it.
                        thisWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;

                        //打开模板
                        sourceWorkbook = this._frmMain.OpenTemplate(true);

                        //导入项目信息
                        this._frmMain.AddProject(this._projectInfoDTO, projectExDTO, thisWorkbook, sourceWorkbook);

                        //模板服务器数据
                        DataSet SCMDATA = this._frmMain.GetSCMDATA(thisWorkbook);

                        //材料表模板信息
                        ProjectTreeExDTO templateCabinetExDTO = null;
                        // sheet starts null; the first root-level cabinet or the first folder
                        // creates a sheet and assigns it inside InsertDataTree.
                        Worksheet templateSheetNew = null;

                        //导入节点
                        this.InsertDataTree(this.taskImportControl1.rootNode2, "", thisWorkbook, sheet, sourceWorkbook, projectExDTO, SCMDATA, ref templateCabinetExDTO, ref templateSheetNew);

                    }
                    catch (Exception ex)
                    {
                        // Logs, warns the user, then rethrows so the outer catch reports -1 and
                        // sets the result to false; the finally block still runs first.
                        log.Error(ex);
                        MyMessageBox.MessageBoxShowWarning(ex.Message);
                        throw ex;
                    }
                    finally
                    {
                        //关闭模板
                        RibbonScm.CloseTemplate(sourceWorkbook);

                        //导入结束
                        this._frmMain.IsUpdataBackground = false;
                    }

                    // The cabinet rows gathered by InsertDataTree are wrapped in a DataSet and
                    // saved through the wizard control's data layer.
                    DataSet ds = new DataSet();
                    ds.Tables.Add(this.dtCabinets);
                    this.taskImportControl1.m_DataLayer.InsertJournalsDataSet(ds);
                }

                // True means success to RunWorkerCompleted, which casts e.Result to bool.
                e.Result = true;
            }
            catch (Exception ex)
            {

                // ReportProgress(-1, ex) makes ProgressChanged show the error box on the UI
                // thread.
                log.Error("ExcelAddIn4Scm获取任务时出错", ex);
                backgroundWorker1.ReportProgress(-1, ex);
                e.Result = false;
            }
        }

        /// <summary>
        /// Recursively counts cabinet nodes below parent, descending into folder nodes; nodes with
        /// any other key are ignored.
        /// </summary>
        void CountDataTree(Node parent)
        {
            foreach (Node node in parent.Nodes)
            {
                switch (node.DataKeyString)
                {
                    //子目录
                    case "folder":
                        this.CountDataTree(node);
                        break;
                    case "cabinet":
                        //导入
                        DataRow dr = (DataRow)node.Tag;

                        if (!this._isMerge)
                        {
                            this._count++;
                        }
                        else
                        {
                            this._count++;
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        void InitDataTable()
        {
            // These columns match the fields set for each cabinet at the end of InsertDataTree.
            this.dtCabinets = new DataTable();
            this.dtCabinets.Columns.Add("F_ProjectTree_ID", typeof(Guid));
            this.dtCabinets.Columns.Add("F_Project_ID", typeof(Guid));
            this.dtCabinets.Columns.Add("F_Submit_From", typeof(int));
            this.dtCabinets.Columns.Add("F_CabinetName", typeof(string));
            this.dtCabinets.Columns.Add("F_Remark", typeof(string));

        }

        /// <summary>
        /// Built by InitDataTable on each run and filled with one row per imported cabinet.
        /// </summary>
        DataTable dtCabinets;
        /// <summary>
        /// 导入数据行
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentName"></param>
        /// <param name="sheet"></param>
        void InsertDataTree(Node parent, string parentName, Workbook thisWorkbook, Worksheet sheet, Workbook template, ProjectExDTO projectExDTO, DataSet SCMDATA, ref ProjectTreeExDTO templateCabinetExDTO, ref Worksheet templateSheetNew)
        {
            // number is the 1-based order of cabinets at this level. Cabinets are written in a
            // first pass and subfolders in a second, so a level's cabinets always come before its
            // folders.
            int number = 1;
            //屏柜
            foreach (Node node in parent.Nodes)
            {
                if (node.DataKeyString == "cabinet")
                {
                    var cabinetName = node.Text.Trim(); //屏柜名称

                    //父层ID和编号
                    //父级ID
                    Guid F_Parent_ID = Guid.Empty; //父级
                    // A parent Tag that is null, empty or "root" marks the tree root, so the
                    // cabinet is attached directly to the project.
                    if (parent.Tag == null || parent.Tag.ToString() == "" || parent.Tag.ToString() == "root")
                    {
                        F_Parent_ID = new Guid(this.taskImportControl1._F_Project_ID);

                        // Only the first root-level cabinet creates the "未分类屏柜" folder; the sheet
                        // taken after it stays in the local sheet variable and all later root
                        // cabinets of this call go there.
                        if (number == 1)
                        {
                            //如果为空，则自定义目录为”未分类“
                            ProjectTreeDTO folderInfoDTO = new ProjectTreeDTO(F_Parent_ID, "未分类屏柜", new Guid(this._projectInfoDTO.F_Project_ID),
                                true, "", 0, 0, "", "1", "", "", CabinetStyle.folder, "", "", "", 0);

                            // AddStructure is expected to append the folder's sheet, so the last
                            // worksheet is taken as the target for the cabinets that follow.
                            this._frmMain.AddStructure(folderInfoDTO, thisWorkbook, template, false, out Range pasteStructureRow);

                            //打开最后一个纪录
                            sheet = (Worksheet)thisWorkbook.Worksheets[thisWorkbook.Worksheets.Count];

                        }
                    }
                    else
                    {
                        // For a nested cabinet, the parent folder's Tag holds the Guid assigned in
                        // the folder pass below, so its string parses back into the parent ID.
                        F_Parent_ID = new Guid(parent.Tag.ToString());
                    }

                    bool isParent = true;
                    string F_Decription = "";
                    // Gives the cabinet its order before number moves on; for example, the third
                    // cabinet here gets order 3.
                    int F_OrderID = number;
                    number++;
                    double F_Rebate = 0;
                    string F_Brand = "";
                    string F_Color = "";

                    // The wizard stores each cabinet node's source DataRow in its Tag.
                    DataRow row = (DataRow)node.Tag; //节点数据

                    Guid F_TreeInfo_ID = new Guid(row["F_ProjectTree_ID"].ToString());

                    // A non-numeric F_Number makes int.Parse throw, and the error ends the whole
                    // import through DoWork's catch.
                    int F_Parent_RowIndex = int.Parse(row["F_Number"].ToString());
                    string F_CabinetModel = row["F_Model"].ToString();
                    // Cabinets always get the CabinetStyle value 0, while folders use
                    // CabinetStyle.folder.
                    CabinetStyle F_CabType = (CabinetStyle)0;
                    string F_ConnectrType = row["F_Name2"].ToString();
                    string F_Size = row["F_Size"].ToString();
                    string F_Unit = row["F_Unit"].ToString();
                    double F_Price = 0;



                    // The parent ID goes in the third argument, which ties the cabinet to the
                    // project or to its folder.
                    ProjectTreeDTO projectTreeDTO = new ProjectTreeDTO(F_TreeInfo_ID, cabinetName,
                        F_Parent_ID, isParent, F_Decription, F_OrderID, F_Rebate, F_CabinetModel, F_Parent_RowIndex.ToString(), F_Brand, F_Color,
                        F_CabType, F_ConnectrType, F_Size, F_Unit, F_Price);

                    ProjectTreeExDTO projectTreeExDTO = new ProjectTreeExDTO(F_TreeInfo_ID.ToString(),
                        0, 0, 0, 0, 0, 0,
                        row["F_CAD_No_1"].ToString(), row["F_CAD_No_2"].ToString(), "", "", "", "", "", "", "", "", "", "", "", 1);
                    // Writes the cabinet into the current sheet using the project's fee type and
                    // fee formula.
                    this._frmMain.AddCabinet(projectTreeDTO, sheet, template, projectExDTO.F_FeeType, projectExDTO.F_FeeFormula, true);

                    // BOM rows are added only when the cabinet row carries non-empty BOM XML.
                    if (row["F_BOM_XML"].ToString() != "")
                    {
                        //导入材料表数据
                        DataTable sourceDataTable = new DataTable();
                        // The columns must be created before Xml2DataTree fills the table from the
                        // XML for this cabinet ID.
                        BomDTO.IntDataTableColumns(sourceDataTable);
                        BomDTO.Xml2DataTable(row["F_BOM_XML"].ToString(), row["F_ProjectTree_ID"].ToString(), sourceDataTable);

                        List<BomDTO> listBaseBomextDTO;

                        listBaseBomextDTO = new List<BomDTO>();
                        // With no SCM ID on the sheet, the BOM is parsed but none of it is
                        // written.
                        string projectCabinetCode = this._frmMain.GetSCMID(sheet);
                        if (!String.IsNullOrEmpty(projectCabinetCode))
                        {
                            List<ProjectTreeExDTO> listProjectTree = new List<ProjectTreeExDTO>();

                            // Collects extended tree entries for every SCMDATA row under this
                            // code; an ID that GetOne cannot find is skipped.
                            foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(projectCabinetCode, SCMDATA))
                            {
                                //根据ID查找具体某一项
                                DataRow dr2 = ProjectTreeExSrv.GetOne(dr["F_ProjectTree_ID"].ToString(), SCMDATA);
                                if (dr2 != null)
                                {
                                    listProjectTree.Add(new ProjectTreeExDTO(dr2));
                                }
                            }

                            //处理材料顺序
                            int bomOrderID = 1;
                            // Only top-level BOM rows are written; child rows are folded into
                            // their parent by the merge branch below.
                            foreach (DataRow dr in sourceDataTable.Select("F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL"))
                            {
                                // A "≌" in the remark marks a merged row whose remark holds the
                                // name and the quantity, separated by that sign.
                                if (dr["F_Remark"].ToString().IndexOf("≌") > -1)
                                {
                                    //重复材料合并标记
                                    double price = 0;
                                    double cost = 0;
                                    // Example: parent total 100 with cost 8×5, and one child total
                                    // 50 with cost 6×5, model "B". Price becomes 150 and cost 70,
                                    // so the discount is 70/150 ≈ 0.467 and the model "A" becomes
                                    // "A+B".
                                    foreach (DataRow dr2 in sourceDataTable.Select("F_Parent_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'"))
                                    {
                                        price = price + double.Parse(dr2["F_TotalPrice"].ToString());
                                        cost = cost + double.Parse(dr2["F_Cost_Price"].ToString()) * double.Parse(dr2["F_Numbers"].ToString());
                                        dr["F_Model"] = dr["F_Model"] + "+" + dr2["F_Model"];
                                    }

                                    price = price + double.Parse(dr["F_TotalPrice"].ToString());
                                    dr["F_Marked_Price"] = price;

                                    cost = cost + double.Parse(dr["F_Cost_Price"].ToString()) * double.Parse(dr["F_Numbers"].ToString());
                                    // If the summed price is 0, this double division gives NaN or
                                    // Infinity instead of throwing.
                                    dr["F_Discount"] = cost / price;

                                    // The remark needs a part after "≌", or values[1] throws; the
                                    // parsed quantity replaces F_Numbers after the cost was
                                    // already computed with the old one.
                                    string[] values = dr["F_Remark"].ToString().Split('≌');
                                    dr["F_Name"] = values[0];
                                    dr["F_Numbers"] = double.Parse(values[1]);
                                    dr["F_Remark"] = "";
                                }

                                //转型
                                BomDTO baseBomextDTO = new BomDTO(dr);

                                // Order IDs run 1, 2, 3 over top-level rows; after the increment,
                                // bomOrderID - 2 is this row's zero-based index, 0 for the first.
                                baseBomextDTO.F_OrderID = bomOrderID;
                                bomOrderID++;

                                // The cabinet is looked up by its tree ID in CabinetsDic, so
                                // AddCabinet must have registered it, or the dictionary indexer
                                // throws.
                                this._frmMain.AddBOM(baseBomextDTO, SCMData.GetSCMDATA(thisWorkbook).CabinetsDic[projectTreeDTO.F_ProjectTree_ID], sheet, 1, null, bomOrderID - 2);
                            }
                        }
                    }

                    this._cabinetIndex++;
                    // Integer percentage: the third of eight cabinets reports 300/8 = 37. _count
                    // is above zero whenever this runs, because DoWork only calls InsertDataTree
                    // in that case.
                    this.backgroundWorker1.ReportProgress(this._cabinetIndex * 100 / this._count);

                    #region 不同数据库这里应该做修改，如果任务

                    // The same ID as F_TreeInfo_ID, parsed again from the row.
                    Guid F_ProjectTree_ID = new Guid(row["F_ProjectTree_ID"].ToString());
                    //任务数据
                    //写入本地新任务提醒表（若无）

                    DataRow drRow = dtCabinets.NewRow();
                    drRow["F_ProjectTree_ID"] = F_ProjectTree_ID;
                    drRow["F_Project_ID"] = new Guid(this.taskImportControl1._F_Project_ID);
                    // Every cabinet is journaled with a fixed submit-from value of 2, the project
                    // ID from the wizard, its name, and the connector type from F_Name2 as the
                    // remark.
                    drRow["F_Submit_From"] = 2;
                    drRow["F_CabinetName"] = cabinetName;
                    drRow["F_Remark"] = F_ConnectrType;


                    dtCabinets.Rows.Add(drRow);

                    #endregion
                }
            }

            //子目录
            foreach (Node node in parent.Nodes)
            {
                // Second pass over the siblings: each folder gets a structure entry and its own
                // sheet, then its children are handled recursively.
                if (node.DataKeyString == "folder")
                {
                    string folderName = node.Text.Trim(); //目录名称

                    //父层ID和编号
                    Guid F_Project_ID = Guid.Empty; //父级
                    

                    // Every folder is attached to the project itself, however deep it sits;
                    // nesting is kept only in the joined name.
                    F_Project_ID = new Guid(this.taskImportControl1._F_Project_ID);
                    bool isParent = true;
                    string F_Decription = "";
                    // Order is the node's position among all siblings, cabinets included, plus
                    // one.
                    int F_OrderID = node.Index + 1;
                    double F_Rebate = 0;
                    string F_Brand = "";
                    string F_Color = "";

                    // A fresh Guid overwrites the Tag so this folder's cabinets can read it as
                    // their parent ID in the recursive call.
                    node.Tag = Guid.NewGuid();


                    Guid F_TreeInfo_ID = (Guid)node.Tag;
                    int F_Parent_RowIndex = 1;
                    string F_CabinetModel = "";
                    CabinetStyle F_CabType = CabinetStyle.folder;
                    string F_ConnectrType = "";
                    string F_Unit = "";
                    double F_Price = 0;


                    //当前名称
                    string fullFolderName = string.IsNullOrEmpty(parentName) ? folderName : parentName + "_" + folderName;
                    // The name joins the path with underscores: folder "B" under "A" becomes
                    // "A_B", while a top-level folder keeps its own name.
                    ProjectTreeDTO folderDTO = new ProjectTreeDTO(F_TreeInfo_ID, fullFolderName, F_Project_ID, isParent, F_Decription, F_OrderID, F_Rebate, F_CabinetModel, F_Parent_RowIndex.ToString(), F_Brand, F_Color, F_CabType, F_ConnectrType, F_Unit, "", F_Price);

                    // AddStructure is expected to append the folder's sheet, so the last worksheet
                    // becomes the sheet for this folder's cabinets.
                    this._frmMain.AddStructure(folderDTO, thisWorkbook, template, false, out Range pasteStructureRow);

                    //打开最后一个纪录
                    sheet = (Worksheet)thisWorkbook.Worksheets[thisWorkbook.Worksheets.Count];

                    // The recursion gets this folder's sheet and full name, so nested cabinets
                    // land on the nested folder's sheet.
                    this.InsertDataTree(node, fullFolderName, thisWorkbook, sheet, template, projectExDTO, SCMDATA, ref templateCabinetExDTO, ref templateSheetNew);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread; -1 is the error signal sent from DoWork.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
            {
                MyMessageBox.MessageBoxShowError("导入数据过程中出错！");
            }
            else
            {
                //完成百分比
                if (this.taskImportControl1.progressBarX1.Value < e.ProgressPercentage)
                {
                    // The bar only moves forward, so a lower or repeated percentage leaves it
                    // where it is.
                    this.taskImportControl1.progressBarX1.Value = e.ProgressPercentage;
                }

            }
        }

        /// <summary>
        /// Runs after DoWork returns; DoWork catches its own errors and always sets a bool result.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.taskImportControl1.progressBarX1.Value != 0)
            {
                // A run that moved the bar is snapped to 100; a run with no cabinets leaves it at
                // 0.
                this.taskImportControl1.progressBarX1.Value = 100;
            }
            if ((bool)e.Result == true)
            {
                // The count summary appears only for a merge that skipped cabinets; every other
                // successful run shows the plain success message.
                if (this._isMerge && this._skip > 0)
                {
                    MyMessageBox.MessageBoxShowInformation("导入结束，导入柜体" + this._count + "个，跳过已导入的柜体" + this._skip + "个。");
                }
                else
                {
                    MyMessageBox.MessageBoxShowInformation("导入成功！"); //异步任务完成提示
                }
            }

            // The form closes with OK whether the import succeeded or failed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        #endregion

    }
}
