/*
 * Copies the project stored in the active Excel workbook under fresh IDs, lets the user choose
 * which folders, cabinets and extra entries to include, submits them as project, tree and BOM
 * tables, and writes a new workbook next to the original. The constructor reads the workbook's
 * embedded DataSet and starts backgroundWorker1, which logs in. Its completion handler builds the
 * tree from _SCMDATA, clones the data into _SCMDATA2, and gives the project and the tree rows it
 * walks new GUIDs, recording old-to-new and new-to-old maps. The Finish button starts
 * backgroundWorker2, which creates the new workbook, copies each sheet with custom properties
 * pointing at the new IDs, builds the submission DataSet through CheckTreeNode and GetFee, and
 * calls ImportBoms2. Tree nodes are shared state: UpdateGUID rewrites their Name and Tag, and
 * their check marks decide what is submitted, so the tree must exist before IDs are regenerated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Velnera.Common;
using Microsoft.Office.Interop.Excel;
using Velnera.Utils;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// A wizard with a single page, wizardPage2, whose Finish button is the only way to submit;
    /// Back, Next and Help are hidden on that page.
    /// </summary>
    public class frmCreateSuperCenterProject : Office2007Form
    {
        private BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label4;
        private IContainer components = new Container();
        private ElementStyle elementStyle1;
        /// <summary>
        /// The project's top node. It is hidden until login succeeds. Its Text is the project name
        /// that gets submitted, and once IDs are regenerated its Name holds the new project ID.
        /// </summary>
        private Node rootNode;
        /// <summary>
        /// Placeholder row hosting label4, which shows the loading image and text while
        /// backgroundWorker1 runs; it is hidden only when login succeeds.
        /// </summary>
        private Node node1;
        private NodeConnector nodeConnector1;
        private BackgroundWorker backgroundWorker2;
        private CircularProgress circularProgress1;
        private DevComponents.AdvTree.ColumnHeader columnHeader6;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private AdvTree advTree1;
        private Cell cell1;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;
        private System.Windows.Forms.Panel panel1;
        private CheckBoxX checkBoxX1;
        /// <summary>
        /// Obtained in the constructor and used for login, for the current member written into BOM
        /// audit columns, for the submit call, and for StrError after a failed submit.
        /// </summary>
        private Velnera.Common.DataLayer m_DataLayer;
        /// <summary>
        /// Assigned only in the submit failure path, and only when the SaveWinnerFile setting is
        /// on.
        /// </summary>
        private Velnera.Common.DataLayer2 m_DataLayer2;
        /// <summary>
        /// Credentials stored by the constructor and passed unchanged to GetTicket on the worker
        /// thread.
        /// </summary>
        private string _F_Tenant_Login_ID;
        private string _F_Login_ID;
        private string _F_Password;
        /// <summary>
        /// Built from the first T_ProjectInfo row. Its F_Project_ID is switched to the new ID after
        /// regeneration, and its F_Name is overwritten with the root node text at submit time.
        /// </summary>
        private ProjectInfoDTO _projectInfo;
        private ProjectExDTO _projectExDTO;
        private RibbonScm _ribbonScm;
        /// <summary>
        /// The workbook's original data. The tree is built from it using the original IDs, and its
        /// project ID is read again in GetFee to match extra entries, so it is never rewritten.
        /// </summary>
        private DataSet _SCMDATA;
        /// <summary>
        /// Deep copy of _SCMDATA that carries the new project and tree IDs. It is the source for
        /// submitted rows and is written as XML onto the new project sheet.
        /// </summary>
        private DataSet _SCMDATA2;
        /// <summary>
        /// Optional extra entries read from the workbook; may be null. Its T_ProjectTree rows still
        /// reference original IDs in F_ParentID, which is why GetFee maps new IDs back through
        /// _F_ProjectTree_IDDic2.
        /// </summary>
        private DataSet _AdditionDATA;
        /// <summary>
        /// Original tree ID to new tree ID, filled by UpdateGUID; used to stamp the SCMID custom
        /// property on copied sheets.
        /// </summary>
        private Dictionary<string, string> _F_ProjectTree_IDDic = new Dictionary<string, string>();
        /// <summary>
        /// New tree ID to original tree ID, filled by UpdateGUID; GetFee uses it to find
        /// _AdditionDATA children of a regenerated folder.
        /// </summary>
        private Dictionary<string, string> _F_ProjectTree_IDDic2 = new Dictionary<string, string>();
        private Workbook _newWorkbook;
        private TaskImportControl.MessageControl messageControl1;
        private DevComponents.DotNetBar.Wizard wizard1;
        private DevComponents.DotNetBar.WizardPage wizardPage2;
        /// <summary>
        /// Empty until the first submit attempt. It keeps its value after a failure, so a retry
        /// targets the same file and prompts again if that file exists.
        /// </summary>
        private string _newpath = "";
        private DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem btnItemRemane;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        /// <summary>
        /// Root text captured when a rename starts; textBoxX1_Leave restores it if the editor is
        /// left empty.
        /// </summary>
        private string str = "";
        /// <summary>
        /// Reads the workbook data on the UI thread and starts login in the background only when
        /// that data exists. Otherwise the Load handler warns and closes the form.
        /// </summary>
        public frmCreateSuperCenterProject(string F_Tenant_Login_ID, string F_Login_ID, string F_Password, RibbonScm frmMain)
        {
            this._ribbonScm = frmMain;
            this.InitializeComponent();
            // Set after InitializeComponent because rootNode is created there; the resource image
            // is scaled to 16x16 to match the other node icons.
            this.rootNode.Image = global::ExcelAddIn4Scm.Properties.Resources.Document.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            //初始化Worker
            if (backgroundWorker1.IsBusy != true)
            {
                this._F_Tenant_Login_ID = F_Tenant_Login_ID;
                this._F_Login_ID = F_Login_ID;
                this._F_Password = F_Password;
                // The data layer is fetched before the workbook is read, so it is available to
                // backgroundWorker1 as soon as that worker starts.
                this.m_DataLayer = Velnera.Common.DataLayer.getInstance("", GlobalDefines.SoftwareSubmitFrom.EXWINNER, "");
                // GetSCMDATA can return null for a workbook without project data; in that case no
                // DTOs are built and no worker starts.
                this._SCMDATA = _ribbonScm.GetSCMDATA(Globals.ThisAddIn.Application.ActiveWorkbook);
                this._AdditionDATA = ProjectExSrv.GetAdditionInfo(Globals.ThisAddIn.Application.ActiveWorkbook);
                if (_SCMDATA != null)
                {
                    // Assumes T_ProjectInfo and T_ProjectEx each have at least a first row; only
                    // row 0 is used.
                    _projectInfo = new ProjectInfoDTO(_SCMDATA.Tables["T_ProjectInfo"].Rows[0]);
                    _projectExDTO = new ProjectExDTO(_SCMDATA.Tables["T_ProjectEx"].Rows[0]);
                    //取出项目Sheet中的内容
                    ProjectExSrv.UpdateFromWorksheet(_projectInfo, this._projectExDTO, _ribbonScm.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook));
                    // Finish stays disabled until backgroundWorker1_RunWorkerCompleted has built
                    // the tree and regenerated IDs.
                    this.wizardPage2.FinishButtonEnabled = eWizardButtonState.False;
                    backgroundWorker1.RunWorkerAsync();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires the events the rest of the class relies on: both workers,
        /// AfterCheck and BeforeCollapse on advTree1, mouse and double-click on rootNode, key and
        /// leave on the rename box, the rename menu item, the tooltip timer and Finish. The tree
        /// has three columns, so each node built later adds two extra Cells for the second and
        /// third.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.rootNode = new DevComponents.AdvTree.Node();
            this.cell1 = new DevComponents.AdvTree.Cell();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.node1 = new DevComponents.AdvTree.Node();
            this.label4 = new System.Windows.Forms.Label();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.circularProgress1 = new DevComponents.DotNetBar.Controls.CircularProgress();
            this.columnHeader6 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            this.advTree1 = new DevComponents.AdvTree.AdvTree();
            this.columnHeader2 = new DevComponents.AdvTree.ColumnHeader();
            this.textBoxX1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxX1 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.messageControl1 = new TaskImportControl.MessageControl();
            this.wizard1 = new DevComponents.DotNetBar.Wizard();
            this.wizardPage2 = new DevComponents.DotNetBar.WizardPage();
            this.contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemRemane = new DevComponents.DotNetBar.ButtonItem();
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.tooltipDisplayDelay = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).BeginInit();
            this.advTree1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.wizard1.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // rootNode
            // 
            this.rootNode.Cells.Add(this.cell1);
            this.rootNode.CheckBoxVisible = true;
            this.rootNode.Name = "rootNode";
            this.rootNode.Text = "node1";
            this.rootNode.Visible = false;
            this.rootNode.NodeMouseMove += new System.Windows.Forms.MouseEventHandler(this.rootNode_NodeMouseMove);
            this.rootNode.NodeMouseLeave += new System.EventHandler(this.rootNode_NodeMouseLeave);
            this.rootNode.NodeDoubleClick += new System.EventHandler(this.rootNode_NodeDoubleClick);
            // 
            // cell1
            // 
            this.cell1.Name = "cell1";
            this.cell1.StyleMouseOver = null;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // node1
            // 
            this.node1.HostedControl = this.label4;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // 
            // label4
            // 
            this.label4.Image = global::ExcelAddIn4Scm.Properties.Resources.loading21;
            this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Location = new System.Drawing.Point(28, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 14);
            this.label4.TabIndex = 5;
            this.label4.Text = "载入中...";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // circularProgress1
            // 
            this.circularProgress1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.circularProgress1.Location = new System.Drawing.Point(3, 3);
            this.circularProgress1.Name = "circularProgress1";
            this.circularProgress1.Size = new System.Drawing.Size(26, 23);
            this.circularProgress1.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.circularProgress1.TabIndex = 9;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Name = "columnHeader6";
            this.columnHeader6.Text = "说明";
            this.columnHeader6.Width.Absolute = 150;
            this.columnHeader6.Width.AutoSize = true;
            this.columnHeader6.Width.AutoSizeMinHeader = true;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "工程结构";
            this.columnHeader1.Width.Absolute = 190;
            // 
            // advTree1
            // 
            this.advTree1.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advTree1.AllowDrop = true;
            this.advTree1.BackColor = System.Drawing.SystemColors.Window;
            this.advTree1.BackgroundStyle.Class = "TreeBorderKey";
            this.advTree1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.advTree1.Columns.Add(this.columnHeader1);
            this.advTree1.Columns.Add(this.columnHeader2);
            this.advTree1.Columns.Add(this.columnHeader6);
            this.advTree1.Controls.Add(this.label4);
            this.advTree1.Controls.Add(this.textBoxX1);
            this.advTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advTree1.DragDropEnabled = false;
            this.advTree1.DragDropNodeCopyEnabled = false;
            this.advTree1.Location = new System.Drawing.Point(0, 0);
            this.advTree1.Name = "advTree1";
            this.advTree1.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1,
            this.rootNode});
            this.advTree1.NodesConnector = this.nodeConnector1;
            this.advTree1.NodeStyle = this.elementStyle1;
            this.advTree1.PathSeparator = ";";
            this.advTree1.Size = new System.Drawing.Size(650, 500);
            this.advTree1.Styles.Add(this.elementStyle1);
            this.advTree1.TabIndex = 8;
            this.advTree1.Text = "advTree1";
            this.advTree1.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.advTree1_AfterCheck);
            this.advTree1.BeforeCollapse += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.advTree1_BeforeCollapse);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "屏柜名称";
            this.columnHeader2.Width.Absolute = 80;
            // 
            // textBoxX1
            // 
            this.textBoxX1.Border.Class = "TextBoxBorder";
            this.textBoxX1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxX1.Location = new System.Drawing.Point(146, 161);
            this.textBoxX1.Name = "textBoxX1";
            this.textBoxX1.Size = new System.Drawing.Size(150, 21);
            this.textBoxX1.TabIndex = 7;
            this.textBoxX1.Visible = false;
            this.textBoxX1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxX1_KeyPress);
            this.textBoxX1.Leave += new System.EventHandler(this.textBoxX1_Leave);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxX1);
            this.panel1.Controls.Add(this.messageControl1);
            this.panel1.Controls.Add(this.circularProgress1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 507);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(813, 39);
            this.panel1.TabIndex = 10;
            // 
            // checkBoxX1
            // 
            this.checkBoxX1.AutoSize = true;
            this.checkBoxX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxX1.Checked = true;
            this.checkBoxX1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxX1.CheckValue = "Y";
            this.checkBoxX1.Location = new System.Drawing.Point(35, 10);
            this.checkBoxX1.Name = "checkBoxX1";
            this.checkBoxX1.Size = new System.Drawing.Size(51, 18);
            this.checkBoxX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.checkBoxX1.TabIndex = 10;
            this.checkBoxX1.Text = "通知";
            this.checkBoxX1.CheckedChanged += new System.EventHandler(this.checkBoxX1_CheckedChanged);
            // 
            // messageControl1
            // 
            this.messageControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageControl1.Location = new System.Drawing.Point(92, 4);
            this.messageControl1.Name = "messageControl1";
            this.messageControl1.Size = new System.Drawing.Size(718, 32);
            this.messageControl1.TabIndex = 11;
            // 
            // wizard1
            // 
            this.wizard1.BackButtonText = "< 上一步";
            this.wizard1.CancelButtonText = "取消";
            this.wizard1.Cursor = System.Windows.Forms.Cursors.Default;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.FinishButtonTabIndex = 3;
            this.wizard1.FinishButtonText = "确定";
            this.wizard1.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BackColorGradientAngle = 90;
            this.wizard1.FooterStyle.BorderBottomWidth = 1;
            this.wizard1.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderLeftWidth = 1;
            this.wizard1.FooterStyle.BorderRightWidth = 1;
            this.wizard1.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.wizard1.FooterStyle.BorderTopWidth = 1;
            this.wizard1.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizard1.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard1.HeaderDescriptionFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.wizard1.HeaderDescriptionIndent = 16;
            this.wizard1.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.wizard1.HeaderStyle.BackColorGradientAngle = 90;
            this.wizard1.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.wizard1.HeaderStyle.BorderBottomWidth = 1;
            this.wizard1.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.wizard1.HeaderStyle.BorderLeftWidth = 1;
            this.wizard1.HeaderStyle.BorderRightWidth = 1;
            this.wizard1.HeaderStyle.BorderTopWidth = 1;
            this.wizard1.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizard1.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.wizard1.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.NextButtonText = "下一步 >";
            this.wizard1.Size = new System.Drawing.Size(813, 592);
            this.wizard1.TabIndex = 12;
            this.wizard1.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.wizardPage2});
            this.wizard1.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizard1_FinishButtonClick);
            // 
            // wizardPage2
            // 
            this.wizardPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardPage2.AntiAlias = false;
            this.wizardPage2.BackButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.Controls.Add(this.advTree1);
            this.wizardPage2.Controls.Add(this.panel1);
            this.wizardPage2.HelpButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.InteriorPage = false;
            this.wizardPage2.Location = new System.Drawing.Point(0, 0);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.NextButtonVisible = DevComponents.DotNetBar.eWizardButtonState.False;
            this.wizardPage2.Size = new System.Drawing.Size(813, 546);
            this.wizardPage2.Style.BackColor = System.Drawing.Color.White;
            this.wizardPage2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.wizardPage2.TabIndex = 8;
            // 
            // contextMenuBar1
            // 
            this.contextMenuBar1.AntiAlias = true;
            this.contextMenuBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1});
            this.contextMenuBar1.Location = new System.Drawing.Point(328, 364);
            this.contextMenuBar1.Name = "contextMenuBar1";
            this.contextMenuBar1.Size = new System.Drawing.Size(75, 25);
            this.contextMenuBar1.Stretch = true;
            this.contextMenuBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar1.TabIndex = 13;
            this.contextMenuBar1.TabStop = false;
            this.contextMenuBar1.Text = "contextMenuBar1";
            // 
            // buttonItem1
            // 
            this.buttonItem1.AutoExpandOnClick = true;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnItemRemane});
            this.buttonItem1.Text = "buttonItem1";
            // 
            // btnItemRemane
            // 
            this.btnItemRemane.Name = "btnItemRemane";
            this.btnItemRemane.Text = "重命名";
            this.btnItemRemane.Click += new System.EventHandler(this.btnItemRemane_Click);
            // 
            // tooltipDisplayDelay
            // 
            this.tooltipDisplayDelay.Interval = 1000;
            this.tooltipDisplayDelay.Tick += new System.EventHandler(this.tooltipDisplayDelay_Tick);
            // 
            // frmCreateSuperCenterProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 500);
            this.Controls.Add(this.contextMenuBar1);
            this.Controls.Add(this.wizard1);
            this.Name = "frmCreateSuperCenterProject";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建共享中心工程";
            this.Load += new System.EventHandler(this.frmCreateSuperCenterProject_Load);
            ((System.ComponentModel.ISupportInitialize)(this.advTree1)).EndInit();
            this.advTree1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.wizard1.ResumeLayout(false);
            this.wizardPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs after the constructor. With no workbook data the constructor started nothing, so
        /// closing here is the only outcome.
        /// </summary>
        private void frmCreateSuperCenterProject_Load(object sender, EventArgs e)
        {
            if (this._SCMDATA == null)
            {
                PrivUtilTools.MessageBoxShowWarning(_ribbonScm, "无法提交空项目！");
                this.Close();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It requests a login ticket and reports success as a bool in
        /// e.Result for the completion handler.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            DataLayerResult dataLayerResult = m_DataLayer.GetTicket(_F_Tenant_Login_ID, _F_Login_ID, _F_Password, m_DataLayer._EncryptString, false, true);
            if (dataLayerResult != DataLayerResult.SUCCESS)
            {
                // Each known failure code maps to its own warning. Any other code shows a generic
                // error or a not-connected message, depending on API.IsConnected.
                switch (dataLayerResult)
                {
                    case DataLayerResult.ACCOUNT_IS_LOCKED:
                        PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.UserLocked);
                        break;
                    case DataLayerResult.ERROR_PASSWORD_NUMBER_COMPLE:
                        PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.MaxLgoinNumberFailure);
                        break;
                    case DataLayerResult.ERROR_CORPORATION_EXPIRY_DATE:
                        PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.ExpiryDateFailure);
                        break;
                    case DataLayerResult.ERROR_LOGIN_AUTHORITY:
                        PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.AuthenticationFailure);
                        break;
                    case DataLayerResult.ONLY_USE_SOFT:
                        PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.OnlyUseSoft);
                        break;
                    default:
                        if (API.IsConnected())
                        {
                            PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.DefaultError);
                        }
                        else
                        {
                            PrivUtilTools.MessageBoxShowWarning(_ribbonScm, CommonDefine.IsNotConnected);
                        }
                        break;
                }
                // A false result makes the completion handler skip all setup, so the loading row
                // stays visible and Finish stays disabled.
                e.Result = false;
                return;
            }
            e.Result = true;
        }

        /// <summary>
        /// After a successful login this builds the tree from the original IDs and then regenerates
        /// every ID. The order matters because UpdateGUID locates nodes by their original names.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.wizardPage2.FinishButtonEnabled = eWizardButtonState.False;
            if ((bool)e.Result)
            {
                // Recalculates tree node prices from every worksheet before any DTO is read for
                // the tree.
                foreach (Worksheet sheet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
                {
                    ProjectTreeExSrv.UpdateTreeNodePrice(_ribbonScm, sheet);
                }
                this.rootNode.Text = _projectInfo.F_Name;
                // Holds the original project ID only until the new ID is assigned further down.
                rootNode.Name = _projectInfo.F_Project_ID;
                // Top-level rows of the original project. AddFolderNode recurses into folders and
                // hands cabinets to AddCabinetNode.
                foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(_projectInfo.F_Project_ID, _SCMDATA))
                {
                    AddFolderNode(rootNode, dr);
                }
                // Project-level extra entries whose parent is the original project ID are added,
                // in F_OrderID order, as "otherfee" nodes. These are the nodes the last block of
                // GetFee submits when checked.
                if (_AdditionDATA != null)
                foreach (DataRow dr in _AdditionDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + _projectInfo.F_Project_ID +
                                                             "'", "F_OrderID"))
                {
                    Node node = new Node();
                    node.Name = dr["F_ProjectTree_ID"].ToString();
                    node.Tag = new ProjectTreeDTO(dr);
                    node.DataKeyString = "otherfee";
                    node.Text = dr["F_Name"].ToString();
                    node.CheckBoxVisible = true;
                    node.Cells.Add(new Cell());
                    node.Cells.Add(new Cell());
                    this.rootNode.Nodes.Add(node);
                }
                //设置新工程ID并保存数据
                string F_Project_ID = System.Guid.NewGuid().ToString();
                // Must be set before UpdateGUID runs, because UpdateGUID copies each node's parent
                // Name into F_ParentID; top-level nodes therefore receive the new project ID.
                this.rootNode.Name = F_Project_ID;
                // DataSet.Copy copies schema and data, so later ID rewrites on _SCMDATA2 leave
                // _SCMDATA intact for tree walking and lookups.
                this._SCMDATA2 = this._SCMDATA.Copy();
                // Records of deleted BOM rows are not carried into the new project.
                this._SCMDATA2.Tables["T_BOM_Del"].Rows.Clear();
                this._SCMDATA2.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"] = F_Project_ID;
                // Re-points top-level tree rows from the original project ID to the new one, so
                // GetProjectTree on the next line finds them under the new ID.
                ProjectTreeSrv.UpdateF_ParentID(_projectInfo.F_Project_ID, F_Project_ID, this._SCMDATA2);
                //更新ID
                DataRow[] drs = ProjectTreeSrv.GetProjectTree(F_Project_ID, this._SCMDATA2);
                // Both maps are filled with Dictionary.Add, which throws on a repeated key, so
                // they are emptied before regeneration.
                this._F_ProjectTree_IDDic.Clear();
                this._F_ProjectTree_IDDic2.Clear();
                // Only top-level rows are passed in; UpdateGUID recurses into folder children
                // itself.
                foreach (DataRow dr in drs)
                {
                    UpdateGUID(dr, this._SCMDATA2);
                }
                // The flag is set on both the DTO and the copied row, so later reads from either
                // source agree.
                this._projectInfo.F_From = 1;
                this._SCMDATA2.Tables["T_ProjectInfo"].Rows[0]["F_From"] = 1;
                // Every BOM row in the copy gets a fresh MD5, computed from the row after its tree
                // ID was rewritten and before the audit columns below change, plus the current
                // member and local time.
                foreach (DataRow dr in this._SCMDATA2.Tables["T_BOM"].Rows)
                {
                    dr["F_MD5"] = BomDTO.GetMD5(dr);
                    dr["F_Last_Modify_User_Account"] = this.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
                    dr["F_Last_Modify_Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // From here on, SetDtProjects and the parent check in AddDtProjectTreeNode see the
                // new project ID.
                _projectInfo.F_Project_ID = F_Project_ID;

                this.node1.Visible = false;
                this.rootNode.ExpandAll();
                this.columnHeader1.Width.AutoSizeMinHeader = false;
                this.columnHeader1.Width.AutoSize = false;
                rootNode.Visible = true;
                // Starts with the whole project selected.
                rootNode.Checked = true;
                // The only place Finish is enabled after construction; submission is impossible
                // until login and regeneration have both succeeded.
                this.wizardPage2.FinishButtonEnabled = eWizardButtonState.Auto;

                //增加留言功能
                this.messageControl1.Initialize(this.m_DataLayer, 0);
            }
        }

        /// <summary>
        /// Adds a folder node with its subtree, or delegates non-folder rows to AddCabinetNode.
        /// Children come from _SCMDATA, so node Names are original IDs at this point.
        /// </summary>
        private void AddFolderNode(Node parent, DataRow drFolder)
        {
            // F_Style is parsed with int.Parse, which throws on a non-numeric value.
            if (int.Parse(drFolder["F_Style"].ToString()) == (int)CabinetStyle.folder)
            {
                Node node = new Node();
                node.Name = drFolder["F_ProjectTree_ID"].ToString();
                node.Tag = new ProjectTreeDTO(drFolder);
                node.DataKeyString = "folder";
                node.Text = drFolder["F_Name"].ToString();
                node.Image = global::ExcelAddIn4Scm.Properties.Resources.FolderClosed_16.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                node.ImageExpanded = global::ExcelAddIn4Scm.Properties.Resources.FolderOpen_16.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                node.CheckBoxVisible = true;
                node.Cells.Add(new Cell());
                node.Cells.Add(new Cell());

                parent.Nodes.Add(node);
                // GetProjectTree can evidently return the folder's own row, and the ID comparison
                // skips it; without that check the recursion would never end.
                foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(drFolder["F_ProjectTree_ID"].ToString(), this._SCMDATA))
                {
                    if (dr["F_ProjectTree_ID"].ToString()!=drFolder["F_ProjectTree_ID"].ToString())
                        AddFolderNode(node, dr);
                }
                //添加增量功能
                if (_AdditionDATA != null)
                {
                    // Extra entries parented to this folder become "reserve" nodes. Their second
                    // column shows F_Name2, and their Name keeps the extra-data ID, which
                    // UpdateGUID never rewrites.
                    foreach (DataRow dr in _AdditionDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + drFolder["F_ProjectTree_ID"].ToString() +
                                                                 "'", "F_OrderID"))
                    {
                        Node reserveNode = new Node();
                        reserveNode.Text = dr["F_Name"].ToString();
                        reserveNode.Name = dr["F_ProjectTree_ID"].ToString();
                        reserveNode.Tag = new ProjectTreeDTO(dr);
                        reserveNode.DataKeyString = "reserve";
                        reserveNode.CheckBoxVisible = true;
                        reserveNode.Cells.Add(new Cell(dr["F_Name2"].ToString()));
                        reserveNode.Cells.Add(new Cell());
                        node.Nodes.Add(reserveNode);
                    }
                }
            }
            else
            {
                AddCabinetNode(parent, drFolder);
            }

        }
        /// <summary>
        /// A cabinet node shows F_Name2 in the cabinet-name column. Every child row is shown as a
        /// drawer, styled red with a notice in the description column.
        /// </summary>
        private void AddCabinetNode(Node parent, DataRow drCabinet)
        {
            Node node = new Node();
            node.Text = drCabinet["F_Name"].ToString();
            node.Image = global::ExcelAddIn4Scm.Properties.Resources.drawer.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            node.Name = drCabinet["F_ProjectTree_ID"].ToString();
            node.Tag = new ProjectTreeDTO(drCabinet);
            node.DataKeyString = "cabinet";
            node.CheckBoxVisible = true;
            node.Cells.Add(new Cell(drCabinet["F_Name2"].ToString()));
            node.Cells.Add(new Cell());
            parent.Nodes.Add(node);

            // Drawer nodes never set CheckBoxVisible. The check cascades therefore skip them, and
            // CheckTreeNode adds no rows for them because their DataKeyString is neither folder
            // nor cabinet.
            foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(drCabinet["F_ProjectTree_ID"].ToString(), this._SCMDATA))
            {
                Node drawerNode = new Node();
                drawerNode.Text = dr["F_Name"].ToString();
                drawerNode.Image = global::ExcelAddIn4Scm.Properties.Resources.drawer2.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                drawerNode.Name = dr["F_ProjectTree_ID"].ToString();
                drawerNode.Tag = new ProjectTreeDTO(dr);
                drawerNode.DataKeyString = "drawer";
                drawerNode.Cells.Add(new Cell());
                drawerNode.Cells.Add(new Cell("共享中心不支持抽屉，请将抽屉中的元件合并至柜体"));
                drawerNode.Style = new ElementStyle(Color.Red);
                node.Nodes.Add(drawerNode);
            }
        }

        /// <summary>
        /// 级联选中父/子节点
        /// </summary>
        private void SetNodeChecked(Node node)
        {
            // Pushes the node's checked state down to every descendant that has a visible
            // checkbox. Nodes without a checkbox are skipped along with their whole subtree.
            foreach (Node SubNode in node.Nodes)
            {
                if (SubNode.CheckBoxVisible)
                {
                    SubNode.Checked = node.Checked;
                    SetNodeChecked(SubNode);
                }
            }
        }
        /// <summary>
        /// Walks upward. A parent is checked when any checkbox-visible child is checked, and
        /// unchecked otherwise. Example: unchecking one of two checked cabinets leaves the folder
        /// checked; unchecking both unchecks the folder and re-evaluates its parent.
        /// </summary>
        private void SetParentNodeChecked(Node node)
        {
            // rootNode is a top-level tree node, so the walk stops there.
            if (node.Parent == null)
            {
                return;
            }
            foreach (Node SubNode in node.Parent.Nodes)
            {
                if (SubNode.CheckBoxVisible && SubNode.Checked)
                {
                    node.Parent.Checked = true;
                    SetParentNodeChecked(node.Parent);
                    return;
                }
            }
            node.Parent.Checked = false;
            SetParentNodeChecked(node.Parent);
        }

        /// <summary>
        /// Setting Checked inside the cascades would raise AfterCheck again. The handler detaches
        /// itself for the duration and reattaches afterwards, so each user click runs one cascade.
        /// </summary>
        private void advTree1_AfterCheck(object sender, AdvTreeCellEventArgs e)
        {
            advTree1.AfterCheck -= advTree1_AfterCheck;
            //计算父/子节点选择情况
            SetNodeChecked(e.Cell.Parent);
            SetParentNodeChecked(e.Cell.Parent);
            advTree1.AfterCheck += advTree1_AfterCheck;
        }

        /// <summary>
        /// Submits only when no rename is pending and at least one cabinet is checked. All input is
        /// then locked while backgroundWorker2 runs.
        /// </summary>
        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // A visible rename box means the root name is not committed yet. Cancelling keeps the
            // wizard open and returns focus to the editor.
            if (this.textBoxX1.Visible)
            {
                this.textBoxX1.Focus();
                e.Cancel = true;
                return;
            }

            // Folders or extra entries alone are not enough; at least one checked cabinet anywhere
            // under the root is required.
            if (!HasCabinetNodeChecked(this.rootNode))
            {
                PrivUtilTools.MessageBoxShowWarning(_ribbonScm, "请选择屏柜！");
                return;
            }


            //初始化Worker
            if (backgroundWorker2.IsBusy != true)
            {
                // Finish, the tree and the progress spinner are restored only in
                // backgroundWorker2_RunWorkerCompleted, on failure.
                this.wizardPage2.FinishButtonEnabled = eWizardButtonState.False;
                this.advTree1.Enabled = false;
                this.circularProgress1.Visible = true;
                this.circularProgress1.IsRunning = true;
                this.backgroundWorker2.RunWorkerAsync(); 
            }
        }

        /// <summary>
        /// 检查所有柜体，是否有一个柜体被选中
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private bool HasCabinetNodeChecked(Node parent)
        {
            // Depth-first search that stops at the first checked cabinet. A checked cabinet inside
            // an unchecked folder still counts.
            if (parent.DataKeyString == "cabinet"&&parent.Checked)
            {
                return true;
            }
            foreach (Node node in parent.Nodes)
            {
                if (HasCabinetNodeChecked(node))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 后台运行提交命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set to _newpath only when the user agrees to overwrite an existing file; the failure
            // path compares against it before deleting.
            string fileBack = "";
            Workbook wk = Globals.ThisAddIn.Application.ActiveWorkbook;
            // The target is the active workbook's folder and base name with a fixed suffix before
            // the original extension; for example, Quote.xlsx in a folder becomes Quote plus that
            // suffix plus .xlsx in the same folder.
            if (_newpath == "")
            {
                _newpath = System.IO.Path.GetFileNameWithoutExtension(wk.FullName) +
                                          "(共享中心版)" + System.IO.Path.GetExtension(wk.FullName);
                _newpath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(wk.FullName), _newpath);
            }
            if (System.IO.File.Exists(_newpath))
            {

                // Declining the overwrite ends the attempt with a false result, which re-enables
                // the form.
                if (MyMessageBox.MessageBoxShowQuestion(_newpath + " 文件已存在，是否覆盖?") == DialogResult.Yes)
                {
                    try
                    {
                        fileBack = _newpath;
                        // A failed delete, for example because the file is open, is reported and
                        // also ends the attempt with a false result.
                        System.IO.File.Delete(_newpath);
                    }
                    catch (Exception Ex)
                    {
                        PrivUtilTools.MessageBoxShowError(Ex.Message);
                        e.Result = false;
                        return;
                    }
                }
                else
                {
                    e.Result=false;
                    return;
                }
            }
            //先增加工作簿
            _newWorkbook = Globals.ThisAddIn.Application.Workbooks.Add(Missing.Value);
            // Saved so that any alert suppression below is restored only when alerts were on to
            // begin with.
            var appDisplayAlerts = Globals.ThisAddIn.Application.DisplayAlerts;
            //只保留一张工作表
            try
            {
                if (appDisplayAlerts)
                {
                    Globals.ThisAddIn.Application.DisplayAlerts = false;
                }
                // Deletes sheets from the end until one remains. That blank sheet anchors the
                // copies appended after it and is removed once copying is done.
                while (this._newWorkbook.Sheets.Count > 1)
                {
                    ((Worksheet)this._newWorkbook.Sheets[this._newWorkbook.Sheets.Count]).Delete();
                }
                bool hided = false;
                RibbonScm.mInstance.Application_WorkbookBeforeSave(Globals.ThisAddIn.Application.ActiveWorkbook, false, ref hided, _newpath);
                if (appDisplayAlerts)
                {
                    Globals.ThisAddIn.Application.DisplayAlerts = true;
                }
            }
            catch (Exception Ex)
            {
                // On failure, alerts are restored before the error is shown and the attempt ends.
                if (appDisplayAlerts)
                {
                    Globals.ThisAddIn.Application.DisplayAlerts = true;
                }
                PrivUtilTools.MessageBoxShowError(Ex.Message);
                e.Result = false;
                return;
            }
            // The root text is the name chosen in the rename editor; it becomes the project name
            // on the DTO, in _SCMDATA2 and on the new project sheet.
            _projectInfo.F_Name = this.rootNode.Text.Trim();
            //增加外挂表合并
            string sSCMID;
            Worksheet ws;
            this._SCMDATA2.Tables["T_ProjectInfo"].Rows[0]["F_Name"] = this._projectInfo.F_Name;

            // Each source sheet is copied with Copy(Before, After) using After = the current last
            // sheet, so the copies keep the source order behind the blank starter sheet.
            foreach (Worksheet s in wk.Sheets)
            {
                s.Copy(Missing.Value, (Worksheet)this._newWorkbook.Sheets[this._newWorkbook.Sheets.Count]);
                ws = (Worksheet)_newWorkbook.Sheets[this._newWorkbook.Sheets.Count];
                int count = ws.CustomProperties.Count;

                sSCMID = _ribbonScm.GetSCMID(s);
                // The project sheet gets the new project ID and the whole of _SCMDATA2 as XML. A
                // sheet tied to a tree node gets its new ID. The dictionary indexer throws
                // KeyNotFoundException if that sheet's ID was never regenerated.
                if (!string.IsNullOrEmpty(_ribbonScm.GetSCMPROJECTID(s)))
                {
                    ws.CustomProperties.Add("SCMPROJECTID", this._projectInfo.F_Project_ID);
                    ws.CustomProperties.Add("SCMDATA", this._SCMDATA2.GetXml());
                }
                else if (!string.IsNullOrEmpty(sSCMID))
                {
                    ws.CustomProperties.Add("SCMID", this._F_ProjectTree_IDDic[sSCMID]);
                }
            }
            if (appDisplayAlerts)
            {
                Globals.ThisAddIn.Application.DisplayAlerts = false;
            }
            ((Worksheet)this._newWorkbook.Sheets[1]).Delete();
            if (appDisplayAlerts)
            {
                Globals.ThisAddIn.Application.DisplayAlerts = true;
            }
            //项目名称
            Worksheet projsheet = Common.CommonClass.GetProjectSheet(this._newWorkbook);

            //使用配置的共享中心名称单元格位置写入项目名称
            projsheet.Range[_SCMDATA2.Tables["T_ProjectEx"].Rows[0]["F_Name_Cell"].ToString(), Missing.Value].Value = _projectInfo.F_Name;

            #region 组合待提交给listPriceCenter的dataSet
            // Builds empty T_Projects, T_ProjectTree and T_BOM tables whose columns come from the
            // DTO classes.
            DataSet ds = this.InitDataSet();

            this.SetDtProjects(this._projectInfo, this._projectExDTO, ds.Tables["T_Projects"]);
            // rootNode itself has no tree row; only its children are walked. CheckTreeNode adds
            // folder and cabinet rows together with their BOM rows.
            foreach (Node node in this.rootNode.Nodes)
            {
                CheckTreeNode(node, ds, this._SCMDATA2);
            }
            // Must run after CheckTreeNode, because GetFee reads the tree and BOM rows already in
            // ds to compute prices and add extra BOM lines.
            GetFee(ds);
            #endregion
            //提交
            #region 增加提交方式
            if (m_DataLayer.ImportBoms2(ds, messageControl1.textBoxXSendTo.Tag.ToString()) == DataLayerResult.SUCCESS)
            {
                // On success the new workbook stays open and _newpath is shown to the user by the
                // completion handler.
                e.Result = true;
            }
            else
            {
                // StrError is read again in the completion handler to spot a duplicate project
                // name.
                PrivUtilTools.MessageBoxShowWarning(_ribbonScm, "提交失败！" + this.m_DataLayer.StrError);
                e.Result = false;

                //存在错误清空报价场景
                _newWorkbook.Close(true, Missing.Value, Missing.Value);
                // Clearing the reference means a retry always creates a new workbook.
                _newWorkbook = null;

                try
                {
                    // The new file is removed unless it is the same file the user chose to
                    // overwrite, in which case fileBack equals _newpath and the file is left in
                    // place.
                    if (System.IO.File.Exists(_newpath) && !fileBack.Equals(_newpath))
                    {
                        System.IO.File.Delete(_newpath);     
                    }
                    // When the setting is on, the file name is derived by stripping the configured
                    // folder plus a backslash from _newpath. If the file lies in another folder,
                    // Replace changes nothing and the full path is passed.
                    if (MyConfigCache.SaveWinnerFile)
                    { 
                        FrmMySet frmMySet = new FrmMySet(_ribbonScm);
                        //路径
                        string filePath = frmMySet.txtFilePath.Text;
                        //文件名（带后缀）
                        string fileName = _newpath.Replace(filePath + @"\", "");
                        //获取选择excel的路径
                        string LastRecFilePath = PrivUtilTools.getConfigFileValue("MySection", "LastRecFilePath");
                        m_DataLayer2 = Velnera.Common.DataLayer2.getInstance(true, "", GlobalDefines.SoftwareSubmitFrom.EXWINNER, "");
                        m_DataLayer2.DeleteWinnerFile(fileName);
                    }
                }
                catch (Exception ex)
                {
                    PrivUtilTools.MessageBoxShowError(ex.Message);
                }
            }
            #endregion

        }

        /// <summary>
        /// Closes the form only when the worker ended without an exception and reported true; every
        /// other outcome returns the form to an editable state.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                PrivUtilTools.MessageBoxShowError(e.Error.Message);
            }
            // Result is read only when Error is null, because RunWorkerCompletedEventArgs.Result
            // throws when the worker raised an exception.
            if (e.Error == null && (bool)e.Result)
            {
                PrivUtilTools.MessageBoxShowInformation(_ribbonScm, "提交成功！系统生成了关联共享中心的" + CommonDefine.project_Title + "文件:" + _newpath + "\n此后请使用此文件继续工作。");
                this.Close();
            }
            else
            {
                // Undoes the locking done in wizard1_FinishButtonClick, so the user can adjust the
                // selection and submit again.
                this.wizardPage2.FinishButtonEnabled = eWizardButtonState.Auto;
                this.advTree1.Enabled = true;
                this.circularProgress1.Visible = false;
                this.circularProgress1.IsRunning = false;
                // When the server error contains the duplicate-project text checked here, the
                // rename editor opens over the root node so a new name can be entered before
                // retrying.
                if (m_DataLayer.StrError.IndexOf("该工程已存在，请查看") > -1)
                {
                    advTree1.Focus();
                    advTree1.SelectedNode = rootNode;
                    // The editor is widened to the node's width when the node is wider than the
                    // editor's current width.
                    if (rootNode.Bounds.Width > this.textBoxX1.Width)
                    {
                        textBoxX1.Width = rootNode.Bounds.Width;
                        textBoxX1.Text = "";
                    }
                    textBoxX1.Visible = true;
                    wizardPage2.NextButtonEnabled = eWizardButtonState.False;
                    textBoxX1.Location = new System.Drawing.Point(rootNode.Bounds.X + 35, rootNode.Bounds.Y - 2);
                    textBoxX1.Text = rootNode.Text;
                    textBoxX1.Focus();
                    rootNode.IsSelectionVisible = false;
                }
            }
        }

        /// <summary>
        /// Column layouts come from each DTO's IntDataTableColumns, so the submitted schema follows
        /// those classes.
        /// </summary>
        private DataSet InitDataSet()
        {
            DataSet ds = new DataSet();
            System.Data.DataTable dataTable;

            dataTable = new System.Data.DataTable("T_Projects");
            ProjectInfoDTO.IntDataTableColumns(dataTable);
            ds.Tables.Add(dataTable);

            dataTable = new System.Data.DataTable("T_ProjectTree");
            ProjectTreeDTO.IntDataTableColumns(dataTable);
            ds.Tables.Add(dataTable);

            dataTable = new System.Data.DataTable("T_BOM");
            BomDTO.IntDataTableColumns(dataTable);
            ds.Tables.Add(dataTable);

            return ds;
        }

        /// <summary>
        /// Adds the single project row. F_Submit_From is fixed at 1, and the quotation time is
        /// written as yyyy-MM-dd text.
        /// </summary>
        private void SetDtProjects(ProjectInfoDTO projectInfo, ProjectExDTO projectExDTO, System.Data.DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr["F_Project_ID"] = projectInfo.F_Project_ID;
            dr["F_Name"] = projectInfo.F_Name;
            dr["F_Custom_Name"] = projectInfo.F_Custom_Name;
            dr["F_Custom_Contact"] = projectInfo.F_Custom_Contact;
            dr["F_Custom_SellArea"] = projectInfo.F_Custom_SellArea;
            dr["F_Custom_Fax"] = projectInfo.F_Custom_Fax;
            dr["F_Factory_Bidder"] = projectInfo.F_Factory_Bidder;
            dr["F_Factory_Contact"] = projectInfo.F_Factory_Contact;
            dr["F_Factory_Tel"] = projectInfo.F_Factory_Fax;
            dr["F_Submit_From"] = 1;
            dr["F_Custom_Address"] = projectExDTO.F_Custom_Address;
            dr["F_Custom_Email"] = projectExDTO.F_Custom_Email;
            dr["F_Custom_URL"] = projectExDTO.F_Custom_URL;
            dr["F_Custom_ZipCode"] = projectExDTO.F_Custom_ZipCode;
            dr["F_Description"] = projectExDTO.F_Description;
            dr["F_Quotation_Auditor"] = projectExDTO.F_Quotation_Auditor;
            dr["F_QuotationNumber"] = projectExDTO.F_QuotationNumber;
            dr["F_Supervisor"] = projectExDTO.F_Supervisor;
            dr["F_QuotationTime"] = projectInfo.F_QuotationTime.ToString("yyyy-MM-dd");
            dt.Rows.Add(dr);

        }

        /// <summary>
        /// Adds one tree row. dtoEx may be null for extra entries, in which case both CAD numbers
        /// are written as empty strings.
        /// </summary>
        private void AddDtProjectTreeNode(ProjectTreeDTO dto, ProjectTreeExDTO dtoEx, System.Data.DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr["F_ProjectTree_ID"] = dto.F_ProjectTree_ID;
            // Rows whose parent is the new project ID keep a null F_ParentID. That null is how the
            // top level is marked, and GetFee's maxOrder count relies on it.
            if (dto.F_ParentID != this._projectInfo.F_Project_ID)
            {
                dr["F_ParentID"] = dto.F_ParentID;
            }
            dr["F_Name"] = dto.F_Name;
            dr["F_Model"] = dto.F_Model;
            dr["F_Number"] = dto.F_Number;
            // Folders keep the folder style; cabinets and extra entries are all submitted with the
            // undefine style.
            if (dto.F_Style == CabinetStyle.folder)
            {
                dr["F_Style"] = ((int)CabinetStyle.folder).ToString();
            }
            else
            {
                dr["F_Style"] = ((int)CabinetStyle.undefine).ToString();
            }
            dr["F_OrderID"] = dto.F_OrderID;
            dr["F_Unit"] = dto.F_Unit;
            dr["F_Name2"] = dto.F_Name2;
            dr["F_Size"] = dto.F_Size;
            dr["F_CAD_No_1"] = dtoEx == null ? "" : dtoEx.F_CAD_No_1;
            dr["F_CAD_No_2"] = dtoEx == null ? "" : dtoEx.F_CAD_No_2;
            dr["F_Price"] = dto.F_Price;
            dr["F_Price2"] = dto.F_Price2;
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Copies the BOM rows of one tree node, plus rows one level below them through
        /// F_Parent_BOM_ID. Deeper nesting is not followed.
        /// </summary>
        private void AddDtBOM(string F_ProjectTree_ID, System.Data.DataTable dt, DataSet dsSource)
        {
            DataRow[] drs = dsSource.Tables["T_BOM"].Select("F_ProjectTree_ID='" + F_ProjectTree_ID + "'");
            DataSet ds = new DataSet();
            // Merging rows into an empty DataSet creates a table named after the source; with no
            // rows at all, no table may be created, hence the count check.
            ds.Merge(drs);
            foreach (DataRow dr in drs)
            {
                ds.Merge(dsSource.Tables["T_BOM"].Select("F_Parent_BOM_ID='" + dr["F_BOM_ID"].ToString() + "'"));
            }
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    DataRow dr2 = dt.NewRow();
                    BomDTO.SetDataRow(dr, dr2);
                    dt.Rows.Add(dr2);
                }
            }
        }

        /// <summary>
        /// 检查树节点，将需要提交的节点添加到Dataset中
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ds"></param>
        /// <param name="dsSource"></param>
        /// <returns></returns>
        private bool CheckTreeNode(Node node, DataSet ds, DataSet dsSource)
        {
            // Post-order walk: children are evaluated first. A node is included when it is checked
            // or any descendant was included, so a folder holding one checked cabinet is submitted
            // even if the folder itself is unchecked.
            bool bResult = false;
            foreach (Node subNode in node.Nodes)
            {
                if (CheckTreeNode(subNode, ds, dsSource))
                {
                    bResult = true;
                }
            }
            if (node.Checked || bResult)
            {
                // Only folder and cabinet nodes add rows here. Checked reserve or otherfee nodes
                // only mark their parent as included; GetFee adds their rows.
                if (node.DataKeyString == "folder" || node.DataKeyString == "cabinet")
                {
                    ProjectTreeDTO tmpDto = (ProjectTreeDTO)node.Tag;
                    // Extended tree data is optional; a default DTO is used when no row exists,
                    // and it still supplies CAD numbers.
                    DataRow[] drs = dsSource.Tables["T_ProjectTreeEx"].Select("F_ProjectTree_ID='" + tmpDto.F_ProjectTree_ID + "'");
                    ProjectTreeExDTO tmpDtoEx = (drs.Length == 0) ? new ProjectTreeExDTO() : new ProjectTreeExDTO(drs[0]);

                    AddDtProjectTreeNode(tmpDto, tmpDtoEx, ds.Tables["T_ProjectTree"]);

                    AddDtBOM(tmpDto.F_ProjectTree_ID, ds.Tables["T_BOM"], dsSource);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// An empty string gives 0; any other text goes through double.Parse, which throws on
        /// non-numeric input.
        /// </summary>
        private double GetDouble(string str)
        {
            double tmp = 0;
            if (str.ToString() != "")
            {
                tmp = double.Parse(str);
            }
            return tmp;
        }

        /// <summary>
        /// 递归更新树节点ID,重建父子关系
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="ds"></param>
        private void UpdateGUID(DataRow dr, DataSet ds)
        {
            // Gives one tree row a new GUID and updates every place that refers to it: the tree
            // and extended tables in ds, the matching tree nodes, child rows' parent IDs, and
            // either folder children recursively or cabinet BOM rows.
            string F_ProjectTree_ID = dr["F_ProjectTree_ID"].ToString();
            string F_ProjectTree_ID_new = System.Guid.NewGuid().ToString();
            // Dictionary.Add throws if an original ID is regenerated twice in one run.
            this._F_ProjectTree_IDDic.Add(F_ProjectTree_ID, F_ProjectTree_ID_new);
            this._F_ProjectTree_IDDic2.Add(F_ProjectTree_ID_new, F_ProjectTree_ID);
            ProjectTreeSrv.UpdateF_ProjectTree_ID(F_ProjectTree_ID, F_ProjectTree_ID_new, ds);
            ProjectTreeExSrv.UpdateF_ProjectTree_ID(F_ProjectTree_ID, F_ProjectTree_ID_new, ds);
            // Searches the whole subtree under rootNode for nodes whose Name is still the original
            // ID.
            Node[] nodes = rootNode.Nodes.Find(F_ProjectTree_ID, true);
            foreach (Node node in nodes)
            {
                ProjectTreeDTO dto = (ProjectTreeDTO)node.Tag;
                node.Name = F_ProjectTree_ID_new;
                dto.F_ProjectTree_ID = F_ProjectTree_ID_new;
                // Parents are renamed before their children, and rootNode.Name already holds the
                // new project ID, so node.Parent.Name is always a new ID here.
                dto.F_ParentID = node.Parent.Name;
            }
            // Children are re-pointed before the recursion below, so GetProjectTree can find them
            // under the new ID.
            ProjectTreeSrv.UpdateF_ParentID(F_ProjectTree_ID, F_ProjectTree_ID_new, ds);
            //递归更新
            if (int.Parse(dr["F_Style"].ToString()) == (int)CabinetStyle.folder)
            {
                DataRow[] drs = ProjectTreeSrv.GetProjectTree(F_ProjectTree_ID_new, ds);
                foreach (DataRow drSub in drs)
                {
                    // As in AddFolderNode, the folder's own row can come back from GetProjectTree
                    // and is skipped.
                    if (drSub["F_ProjectTree_ID"].ToString() != F_ProjectTree_ID_new)
                        UpdateGUID(drSub, ds);
                }
            }
            else
            {
                // Non-folder rows are treated as cabinets, and their BOM rows move to the new tree
                // ID.
                BomSrv.UpdateF_ProjectTree_ID2(F_ProjectTree_ID, F_ProjectTree_ID_new, ds);
            }
        }

        /// <summary>
        /// 重新计算树节点中的成本
        /// </summary>
        private void GetFee(DataSet ds)
        {
            //提交的excel文件
            Workbook wk = Globals.ThisAddIn.Application.ActiveWorkbook;
            // Project totals: the sum of each node-sheet's recomputed F_Price and F_Price2, plus
            // checked project-level extra entries.
            double sumPrice = 0;
            double sumPrice2 = 0;
            //取出每个传过来的sheet
            foreach (Worksheet w in wk.Sheets)
            {
                //读取元件汇总节点数据到 ds的prodjecttree表中和bom表中
                string SCMID = _ribbonScm.GetSCMID(w);
                // Only sheets carrying an SCMID, meaning sheets tied to a tree node, contribute.
                if (!string.IsNullOrEmpty(SCMID))
                {
                    //根据ID得到项目的数据库项目数据
                    ProjectTreeDTO dto = ProjectTreeSrv.GetOneDTO(SCMID, this._SCMDATA2);
                    // The extended data of the sheet's node supplies the first data row and the
                    // price column used to locate each cabinet's row.
                    ProjectTreeExDTO dtoEx = new ProjectTreeExDTO(ProjectTreeExSrv.GetOne(dto.F_ProjectTree_ID, this._SCMDATA2));
                    // The node's totals are rebuilt from scratch from its submitted children and
                    // checked extra entries.
                    dto.F_Price = 0;
                    dto.F_Price2 = 0;
                    // Child order numbers for extra entries continue after the cabinets, so with
                    // two cabinets the first extra entry gets order 4.
                    int orderID = 1;
                    // Only children already in ds are visited, which means only those
                    // CheckTreeNode submitted.
                    foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(SCMID, ds))
                    {
                        orderID++;
                        ProjectTreeDTO dtoCabinet = ProjectTreeSrv.GetOneDTO(dr["F_ProjectTree_ID"].ToString(), this._SCMDATA2);
                        ProjectTreeExDTO dtoExCabinet = new ProjectTreeExDTO(ProjectTreeExSrv.GetOne(dtoCabinet.F_ProjectTree_ID, this._SCMDATA2));
                        // The cabinet's row on this sheet is the data start row plus its order
                        // minus one; for example, start 5 and order 3 give row 7.
                        Range r = (Range)w.Rows[dtoEx.F_Data_Start + dtoCabinet.F_OrderID - 1];
                        if (((Range)r.Cells[1, dtoEx.FolderColumn.priceColumn]).Formula != null)
                        {
                            #region 为元件列添加公式(只影响该工程)，这样可以重新计算成本

                            // A formula price means the cabinet is itemised, so BOM sums are
                            // compared with the sheet price and the gap is filled. Any other value
                            // means a single whole-price line is submitted instead.
                            if (((Range)r.Cells[1, dtoEx.FolderColumn.priceColumn]).Formula.ToString().StartsWith("="))
                            {
                                double marketPriceSum = 0, costPriceSum = 0;
                                foreach (DataRow dr2 in ds.Tables["T_BOM"].Select("F_ProjectTree_ID = '" + dtoCabinet.F_ProjectTree_ID + "'"))
                                {
                                    double marketPrice = 0, numbers = 0, costPrice = 0;
                                    // TryParse leaves 0 on unparsable text, so a bad cell
                                    // contributes nothing to the sums.
                                    double.TryParse(dr2["F_Market_Price"].ToString(), out marketPrice);
                                    double.TryParse(dr2["F_Numbers"].ToString(), out numbers);
                                    double.TryParse(dr2["F_Cost_Price"].ToString(), out costPrice);
                                    marketPriceSum += marketPrice * numbers;
                                    costPriceSum += costPrice * numbers;
                                }
                                // The fee returned for this cabinet from the sheet is handled
                                // separately, as its own BOM line further down.
                                double agio = ProjectTreeExSrv.GetFee(w, dtoExCabinet);

                                // The gap is the sheet price minus item market sums minus that
                                // fee. For example, price 1000, items 800 and fee 50 leave 150 to
                                // explain; an exact match adds no balancing lines.
                                if (dtoCabinet.F_Price - marketPriceSum - agio != 0)
                                {
                                    // When the cabinet has a reserve row range on the sheet, the
                                    // gap is filled from those rows; otherwise a single balancing
                                    // line is added.
                                    if (dtoExCabinet.F_Reserve_Start > 0 && dtoExCabinet.F_Reserve_End > 0)
                                    {
                                        //取excel表的元件数据
                                        for (int j = dtoExCabinet.F_Reserve_Start; j <= dtoExCabinet.F_Reserve_End; j++)
                                        {
                                            object texttmp = ((Range)w.Cells[j, dtoExCabinet.CabinetColumn.nameColumn]).Value;
                                            object numbertmp = ((Range)w.Cells[j, dtoExCabinet.CabinetColumn.numbersColumn]).Value;
                                            int number = 1;
                                            // An empty quantity cell counts as 1.
                                            int.TryParse(numbertmp == null ? "1" : numbertmp.ToString(), out number);
                                            object priceStrTmp = ((Range)w.Cells[j, dtoExCabinet.CabinetColumn.totalPriceColumn]).Value;
                                            double price = 0;
                                            double.TryParse(priceStrTmp == null ? "0" : priceStrTmp.ToString(), out price);
                                            object unitStrTmp = ((Range)w.Cells[j, dtoExCabinet.CabinetColumn.unitColumn]).Value;
                                            object costPriceStrTmp = ((Range)w.Cells[j, dtoExCabinet.CabinetColumn.totalCostPriceColumn]).Value;
                                            //取excel表的成本
                                            double costPrice = 0;
                                            double.TryParse(costPriceStrTmp == null ? "0" : costPriceStrTmp.ToString(), out costPrice);
                                            #region 插入数据库元件数据excel表的
                                            // Reserve rows with a total of zero or less are
                                            // skipped.
                                            if (price > 0)
                                            {
                                                Guid F_BOM_ID = System.Guid.NewGuid();
                                                Guid F_ProjectTree_ID = new Guid(dtoCabinet.F_ProjectTree_ID);
                                                Guid F_Parent_BOM_ID = System.Guid.Empty;
                                                // Each added line is ordered after the cabinet's
                                                // existing top-level BOM lines; three existing lines
                                                // give order 4.
                                                int F_OrderID = 1 + ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + dtoCabinet.F_ProjectTree_ID +
                                                           "' and (F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL )").Length;
                                                string F_Name = texttmp == null ? "" : texttmp.ToString();
                                                // Per-unit values come from the row totals. For
                                                // example, cost 300 and quantity 3 give F_Price 100,
                                                // and total 450 gives F_Total 150.
                                                double F_Price = costPrice / number;
                                                string F_Model = "";
                                                string F_Unit = unitStrTmp == null ? "" : unitStrTmp.ToString();
                                                int F_BOM_Number = number;
                                                string F_Reserve_2 = "";
                                                string F_Reserve_3 = "";
                                                double F_Numbers = 1;
                                                double F_Agio = 0;
                                                double F_Total = price / F_BOM_Number;
                                                double F_Total_Std = 0;
                                                string F_Reserve_8 = "";
                                                string F_Reserve_9 = "";
                                                string F_Reserve_10 = "";
                                                DataSourcesType F_Data_Sources = DataSourcesType.EXWINNER_CUSTOM;
                                                Guid F_PROD_STD_GRP = System.Guid.Empty;
                                                IsSecondary F_Is_Secondary = IsSecondary.FALSE;
                                                DataType F_Type = DataType.Normal;
                                                // Quantities other than 1 mark the line as VARIETY;
                                                // a name containing the tested text overrides this
                                                // with MATERIALNO.
                                                if (F_BOM_Number != 1)
                                                {
                                                    F_Type = DataType.VARIETY;
                                                }
                                                if (F_Name.IndexOf("母排") > -1)
                                                {
                                                    F_Type = DataType.MATERIALNO;
                                                }
                                                string F_MD5 = "";
                                                Guid F_Uncertain_Group = System.Guid.Empty;
                                                Guid F_Parent_BOM_ID_List = System.Guid.Empty;
                                                string F_List_Price_Status = "";
                                                // Positional arguments: F_Price, then F_Price times
                                                // F_Numbers, then F_Total. Cost-side figures go into
                                                // F_Price and sale-side figures into F_Total.
                                                BomDTO newDTO = new BomDTO(F_BOM_ID, F_ProjectTree_ID, F_Parent_BOM_ID, F_OrderID, F_Name, F_Model, F_Unit,
                                                    F_BOM_Number, F_Reserve_2, F_Reserve_3, F_Price, F_Numbers, F_Price * F_Numbers, F_Agio, F_Total,
                                                    F_Total_Std, F_Reserve_8, F_Type, F_Data_Sources, F_Reserve_9, F_Reserve_10, F_PROD_STD_GRP,
                                                    F_Is_Secondary, F_MD5, F_Uncertain_Group, F_Parent_BOM_ID_List, F_List_Price_Status, "");
                                                DataRow row = ds.Tables["T_BOM"].NewRow();
                                                BomDTO.DTO2DataRow(newDTO, row);
                                                ds.Tables["T_BOM"].Rows.Add(row);
                                            }
                                            #endregion
                                        }
                                    }
                                    else
                                    {
                                        // Without a reserve range, one line absorbs the whole gap.
                                        Guid F_BOM_ID = System.Guid.NewGuid();
                                        Guid F_ProjectTree_ID = new Guid(dtoCabinet.F_ProjectTree_ID);
                                        Guid F_Parent_BOM_ID = System.Guid.Empty;
                                        int F_OrderID = 1 + ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + dtoCabinet.F_ProjectTree_ID +
                                                           "' and (F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL )").Length;
                                        string F_Name = "其他费用";
                                        // Cost side: cabinet F_Price2 minus the item cost sum; for
                                        // example, 700 minus 600 gives 100, while the sale side
                                        // becomes the 150 gap.
                                        double F_Price = dtoCabinet.F_Price2 - costPriceSum;
                                        string F_Model = "";
                                        string F_Unit = "";
                                        int F_BOM_Number = 1;
                                        string F_Reserve_2 = "";
                                        string F_Reserve_3 = "";
                                        double F_Numbers = 1;
                                        double F_Agio = 0;
                                        double F_Total = dtoCabinet.F_Price - marketPriceSum - agio;
                                        double F_Total_Std = 0;
                                        string F_Reserve_8 = "";
                                        string F_Reserve_9 = "";
                                        string F_Reserve_10 = "";
                                        DataSourcesType F_Data_Sources = DataSourcesType.EXWINNER_CUSTOM;
                                        Guid F_PROD_STD_GRP = System.Guid.Empty;
                                        IsSecondary F_Is_Secondary = IsSecondary.FALSE;
                                        DataType F_Type = DataType.Normal;
                                        string F_MD5 = "";
                                        Guid F_Uncertain_Group = System.Guid.Empty;
                                        Guid F_Parent_BOM_ID_List = System.Guid.Empty;
                                        string F_List_Price_Status = "";
                                        BomDTO newDTO = new BomDTO(F_BOM_ID, F_ProjectTree_ID, F_Parent_BOM_ID, F_OrderID, F_Name, F_Model, F_Unit,
                                            F_BOM_Number, F_Reserve_2, F_Reserve_3, F_Price, F_Numbers, F_Price * F_Numbers, F_Agio, F_Total,
                                            F_Total_Std, F_Reserve_8, F_Type, F_Data_Sources, F_Reserve_9, F_Reserve_10, F_PROD_STD_GRP,
                                            F_Is_Secondary, F_MD5, F_Uncertain_Group, F_Parent_BOM_ID_List, F_List_Price_Status, "");
                                        DataRow row = ds.Tables["T_BOM"].NewRow();
                                        BomDTO.DTO2DataRow(newDTO, row);
                                        ds.Tables["T_BOM"].Rows.Add(row);
                                    }
                                }
                                // A non-zero fee is always added as its own line at both cost and
                                // sale value, whether or not a gap line was added.
                                if (agio != 0)
                                {
                                    Guid F_BOM_ID = System.Guid.NewGuid();
                                    Guid F_ProjectTree_ID = new Guid(dtoCabinet.F_ProjectTree_ID);
                                    Guid F_Parent_BOM_ID = System.Guid.Empty;
                                    int F_OrderID = 1 + ds.Tables["T_BOM"].Select("F_ProjectTree_ID='" + dtoCabinet.F_ProjectTree_ID +
                                                       "' and (F_Parent_BOM_ID='' or F_Parent_BOM_ID is NULL )").Length;
                                    string F_Name = "成套费";
                                    double F_Price = agio;
                                    string F_Model = "";
                                    string F_Unit = "";
                                    int F_BOM_Number = 1;
                                    string F_Reserve_2 = "";
                                    string F_Reserve_3 = "";
                                    double F_Numbers = 1;
                                    double F_Agio = 0;
                                    double F_Total = agio;
                                    double F_Total_Std = 0;
                                    string F_Reserve_8 = "";
                                    string F_Reserve_9 = "";
                                    string F_Reserve_10 = "";
                                    DataSourcesType F_Data_Sources = DataSourcesType.EXWINNER_CUSTOM;
                                    Guid F_PROD_STD_GRP = System.Guid.Empty;
                                    IsSecondary F_Is_Secondary = IsSecondary.FALSE;
                                    DataType F_Type = DataType.Normal;
                                    string F_MD5 = "";
                                    Guid F_Uncertain_Group = System.Guid.Empty;
                                    Guid F_Parent_BOM_ID_List = System.Guid.Empty;
                                    string F_List_Price_Status = "";
                                    BomDTO newDTO = new BomDTO(F_BOM_ID, F_ProjectTree_ID, F_Parent_BOM_ID, F_OrderID, F_Name, F_Model, F_Unit,
                                        F_BOM_Number, F_Reserve_2, F_Reserve_3, F_Price, F_Numbers, F_Price * F_Numbers, F_Agio, F_Total,
                                        F_Total_Std, F_Reserve_8, F_Type, F_Data_Sources, F_Reserve_9, F_Reserve_10, F_PROD_STD_GRP,
                                        F_Is_Secondary, F_MD5, F_Uncertain_Group, F_Parent_BOM_ID_List, F_List_Price_Status, "");
                                    DataRow row = ds.Tables["T_BOM"].NewRow();
                                    BomDTO.DTO2DataRow(newDTO, row);
                                    ds.Tables["T_BOM"].Rows.Add(row);
                                }
                            }
                            else
                            {
                                // A non-formula price is submitted as one line at order 1, using
                                // the cabinet's F_Price2 as cost and F_Price as total, alongside
                                // any BOM rows AddDtBOM already copied.
                                Guid F_BOM_ID = System.Guid.NewGuid();
                                Guid F_ProjectTree_ID = new Guid(dtoCabinet.F_ProjectTree_ID);
                                Guid F_Parent_BOM_ID = System.Guid.Empty;
                                int F_OrderID = 1;
                                string F_Name = "整体报价";
                                double F_Price = dtoCabinet.F_Price2;
                                string F_Model = "";
                                string F_Unit = "";
                                int F_BOM_Number = 1;
                                string F_Reserve_2 = "";
                                string F_Reserve_3 = "";
                                double F_Numbers = 1;
                                double F_Agio = 0;
                                double F_Total = dtoCabinet.F_Price;
                                double F_Total_Std = 0;
                                string F_Reserve_8 = "";
                                string F_Reserve_9 = "";
                                string F_Reserve_10 = "";
                                DataSourcesType F_Data_Sources = DataSourcesType.EXWINNER_CUSTOM;
                                Guid F_PROD_STD_GRP = System.Guid.Empty;
                                IsSecondary F_Is_Secondary = IsSecondary.FALSE;
                                DataType F_Type = DataType.Normal;
                                string F_MD5 = "";
                                Guid F_Uncertain_Group = System.Guid.Empty;
                                Guid F_Parent_BOM_ID_List = System.Guid.Empty;
                                string F_List_Price_Status = "";
                                BomDTO newDTO = new BomDTO(F_BOM_ID, F_ProjectTree_ID, F_Parent_BOM_ID, F_OrderID, F_Name, F_Model, F_Unit,
                                    F_BOM_Number, F_Reserve_2, F_Reserve_3, F_Price, F_Numbers, F_Price * F_Numbers, F_Agio, F_Total,
                                    F_Total_Std, F_Reserve_8, F_Type, F_Data_Sources, F_Reserve_9, F_Reserve_10, F_PROD_STD_GRP,
                                    F_Is_Secondary, F_MD5, F_Uncertain_Group, F_Parent_BOM_ID_List, F_List_Price_Status, "");
                                DataRow row = ds.Tables["T_BOM"].NewRow();
                                BomDTO.DTO2DataRow(newDTO, row);
                                ds.Tables["T_BOM"].Rows.Add(row);
                            }

                            #endregion
                        }
                        // Cabinet prices are multiplied by the cabinet count F_Number into the
                        // node's totals, whatever branch ran above.
                        dto.F_Price += dtoCabinet.F_Price * Convert.ToDouble(dtoCabinet.F_Number);
                        dto.F_Price2 += dtoCabinet.F_Price2 * Convert.ToDouble(dtoCabinet.F_Number);

                    }
                    //添加增量功能
                    if (_AdditionDATA != null)
                    {
                        // The node's new ID is mapped back to its original ID, because
                        // _AdditionDATA still uses original parent IDs. A missing mapping throws
                        // KeyNotFoundException.
                        if (_AdditionDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + _F_ProjectTree_IDDic2[dto.F_ProjectTree_ID] +
                                                                  "'").Length > 0)
                        {
                            foreach (DataRow dr in _AdditionDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + _F_ProjectTree_IDDic2[dto.F_ProjectTree_ID]
                                                             + "'", "F_OrderID"))
                            {
                                // An extra entry is submitted only if its node exists in the tree
                                // and is checked.
                                Node extraNode = advTree1.FindNodeByName(dr["F_ProjectTree_ID"].ToString());
                                if (extraNode != null && extraNode.Checked)
                                {
                                    ProjectTreeDTO child = new ProjectTreeDTO(dr);
                                    // The entry is re-parented under the node's new ID, and its
                                    // order continues the running count.
                                    child.F_ParentID = dto.F_ProjectTree_ID;
                                    child.F_OrderID = orderID;
                                    orderID++;
                                    //插入prodjecttree表
                                    AddDtProjectTreeNode(child, null, ds.Tables["T_ProjectTree"]);
                                    //构建一个BOM
                                    Guid F_BOM_ID = System.Guid.NewGuid();
                                    Guid F_ProjectTree_ID = new Guid(child.F_ProjectTree_ID);
                                    Guid F_Parent_BOM_ID = System.Guid.Empty;
                                    int F_OrderID = 1;
                                    string F_Name = child.F_Name;
                                    double F_Price = child.F_Price2;
                                    string F_Model = child.F_Model;
                                    string F_Unit = child.F_Unit;
                                    int F_BOM_Number = 1;
                                    string F_Reserve_2 = "";
                                    string F_Reserve_3 = "";
                                    double F_Numbers = 1;
                                    double F_Agio = 0;
                                    double F_Total = child.F_Price;
                                    double F_Total_Std = 0;
                                    string F_Reserve_8 = "";
                                    string F_Reserve_9 = "";
                                    string F_Reserve_10 = "";
                                    DataSourcesType F_Data_Sources = DataSourcesType.EXWINNER_CUSTOM;
                                    Guid F_PROD_STD_GRP = System.Guid.Empty;
                                    IsSecondary F_Is_Secondary = IsSecondary.FALSE;
                                    DataType F_Type = DataType.Normal;
                                    string F_MD5 = "";
                                    Guid F_Uncertain_Group = System.Guid.Empty;
                                    Guid F_Parent_BOM_ID_List = System.Guid.Empty;
                                    string F_List_Price_Status = "";
                                    BomDTO newDTO = new BomDTO(F_BOM_ID, F_ProjectTree_ID, F_Parent_BOM_ID, F_OrderID, F_Name, F_Model, F_Unit,
                                        F_BOM_Number, F_Reserve_2, F_Reserve_3, F_Price, F_Numbers, F_Price * F_Numbers, F_Agio, F_Total,
                                        F_Total_Std, F_Reserve_8, F_Type, F_Data_Sources, F_Reserve_9, F_Reserve_10, F_PROD_STD_GRP,
                                        F_Is_Secondary, F_MD5, F_Uncertain_Group, F_Parent_BOM_ID_List, F_List_Price_Status, "");
                                    DataRow row = ds.Tables["T_BOM"].NewRow();
                                    BomDTO.DTO2DataRow(newDTO, row);
                                    ds.Tables["T_BOM"].Rows.Add(row);
                                    // Extra entries add price times count to the node totals, like
                                    // cabinets do.
                                    dto.F_Price += child.F_Price * Convert.ToDouble(child.F_Number);
                                    dto.F_Price2 += child.F_Price2 * Convert.ToDouble(child.F_Number);
                                }
                            }
                        }
                    }
                    // The recomputed totals are written only if this node's row was submitted.
                    DataRow[] rows = ds.Tables["T_ProjectTree"].Select("F_ProjectTree_ID='" + dto.F_ProjectTree_ID + "'");
                    if (rows.Length > 0)
                    {
                        rows[0]["F_Price"] = dto.F_Price;
                        rows[0]["F_Price2"] = dto.F_Price2;
                    }
                    // Each node-sheet's totals add into the project sums.
                    sumPrice += dto.F_Price;
                    sumPrice2 += dto.F_Price2;
                }
            }
            #region 增量单元添加(包括项目级)
            {
                //计算项目级的总金额
                int maxOrder = ds.Tables["T_ProjectTree"].Select("F_ParentID='' or F_ParentID is NULL").Length + 1;
                // Project-level extra entries are matched by the original project ID, read from
                // the untouched _SCMDATA.
                if (_AdditionDATA != null)
                {
                    if (_AdditionDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + _SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"].ToString() +
                                                           "'").Length > 0)
                    {
                        foreach (DataRow dr in _AdditionDATA.Tables["T_ProjectTree"].Select("F_ParentID='" + _SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"].ToString()
                                                + "'", "F_OrderID"))
                        {
                            // As with folder-level entries, only checked nodes found in the tree
                            // are submitted.
                            Node extraNode = advTree1.FindNodeByName(dr["F_ProjectTree_ID"].ToString());
                            if (extraNode != null && extraNode.Checked)
                            {
                                ProjectTreeDTO child = new ProjectTreeDTO(dr);
                                // The parent is set to the new project ID, which
                                // AddDtProjectTreeNode turns into a null parent, so these become
                                // top-level rows ordered after the existing ones.
                                child.F_ParentID = ds.Tables["T_Projects"].Rows[0]["F_Project_ID"].ToString();
                                // maxOrder started at the count of top-level rows plus one, so
                                // with four top-level rows the first extra entry gets order 5.
                                child.F_OrderID = maxOrder;
                                maxOrder++;
                                //插入prodjecttree表
                                AddDtProjectTreeNode(child, null, ds.Tables["T_ProjectTree"]);
                                //构建一个BOM
                                Guid F_BOM_ID = System.Guid.NewGuid();
                                Guid F_ProjectTree_ID = new Guid(child.F_ProjectTree_ID);
                                Guid F_Parent_BOM_ID = System.Guid.Empty;
                                int F_OrderID = 1;
                                string F_Name = child.F_Name;
                                double F_Price = child.F_Price2;
                                string F_Model = child.F_Model;
                                string F_Unit = child.F_Unit;
                                int F_BOM_Number = 1;
                                string F_Reserve_2 = "";
                                string F_Reserve_3 = "";
                                double F_Numbers = 1;
                                double F_Agio = 0;
                                double F_Total = child.F_Price;
                                double F_Total_Std = 0;
                                string F_Reserve_8 = "";
                                string F_Reserve_9 = "";
                                string F_Reserve_10 = "";
                                DataSourcesType F_Data_Sources = DataSourcesType.EXWINNER_CUSTOM;
                                Guid F_PROD_STD_GRP = System.Guid.Empty;
                                IsSecondary F_Is_Secondary = IsSecondary.FALSE;
                                DataType F_Type = DataType.Normal;
                                string F_MD5 = "";
                                Guid F_Uncertain_Group = System.Guid.Empty;
                                Guid F_Parent_BOM_ID_List = System.Guid.Empty;
                                string F_List_Price_Status = "";
                                BomDTO newDTO = new BomDTO(F_BOM_ID, F_ProjectTree_ID, F_Parent_BOM_ID, F_OrderID, F_Name, F_Model, F_Unit,
                                    F_BOM_Number, F_Reserve_2, F_Reserve_3, F_Price, F_Numbers, F_Price * F_Numbers, F_Agio, F_Total,
                                    F_Total_Std, F_Reserve_8, F_Type, F_Data_Sources, F_Reserve_9, F_Reserve_10, F_PROD_STD_GRP,
                                    F_Is_Secondary, F_MD5, F_Uncertain_Group, F_Parent_BOM_ID_List, F_List_Price_Status, "");
                                DataRow row = ds.Tables["T_BOM"].NewRow();
                                BomDTO.DTO2DataRow(newDTO, row);
                                ds.Tables["T_BOM"].Rows.Add(row);
                                // Project-level entries add their single price to the project
                                // sums, without a count multiplier.
                                sumPrice += child.F_Price;
                                sumPrice2 += child.F_Price2;
                            }
                        }
                    }

                }

            }
            #endregion
            // Project totals are written last, after every node and extra entry has been added.
            ds.Tables["T_Projects"].Rows[0]["F_Price"] = sumPrice;
            ds.Tables["T_Projects"].Rows[0]["F_Price2"] = sumPrice2;
        }

        private void checkBoxX1_CheckedChanged(object sender, EventArgs e)
        {
            // The message control is shown only while the notify box is checked; the box starts
            // checked.
            this.messageControl1.Visible = this.checkBoxX1.Checked;
        }

        /// <summary>
        /// Commits any pending rename before handling the click. A right-click on the root node
        /// opens the rename menu at the cursor.
        /// </summary>
        private void advTree1_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.textBoxX1.Visible)
            {
                this.textBoxX1.Visible = false;
                wizardPage2.NextButtonEnabled = eWizardButtonState.Auto;
                // Same commit sequence as Enter in textBoxX1_KeyPress; the editor width returns to
                // its default of 150.
                rootNode.Text = this.textBoxX1.Text.Trim();
                rootNode.IsSelectionVisible = true;
                advTree1.SelectedNode = this.rootNode;
                this.textBoxX1.Width = 150;
            }
            if (e.Button == MouseButtons.Right)
            {
                System.Drawing.Point point = new System.Drawing.Point(e.X, e.Y);
                Node node = advTree1.GetNodeAt(point);
                if (node != null && node == rootNode)
                {
                    this.buttonItem1.PopupMenu(Control.MousePosition);
                }
            }
        }

        /// <summary>
        /// Opens the rename editor over the root node, but only when the root is the selected node.
        /// </summary>
        private void btnItemRemane_Click(object sender, EventArgs e)
        {

            if (rootNode == advTree1.SelectedNode)
            {
                // Saves the current name so an empty edit can be undone in textBoxX1_Leave.
                str = rootNode.Text;
                // The box grows to the node's width when the node is wider, and its text is then
                // refilled from the node below.
                if (rootNode.Bounds.Width > this.textBoxX1.Width)
                {
                    textBoxX1.Width = rootNode.Bounds.Width;
                    textBoxX1.Text = "";
                }
                textBoxX1.Visible = true;
                wizardPage2.NextButtonEnabled = eWizardButtonState.False;
                textBoxX1.Text = rootNode.Text;
                textBoxX1.Focus();
                // Placed 35 pixels right of and 2 above the node's bounds, so it sits over the
                // node text.
                textBoxX1.Location = new System.Drawing.Point(rootNode.Bounds.X + 35, rootNode.Bounds.Y - 2);
            }
            rootNode.IsSelectionVisible = false;
        }

        /// <summary>
        /// Same as the rename menu item, triggered by double-clicking the selected root node.
        /// </summary>
        private void rootNode_NodeDoubleClick(object sender, EventArgs e)
        {
            if (rootNode == advTree1.SelectedNode)
            {
                str = rootNode.Text;
                if (rootNode.Bounds.Width > this.textBoxX1.Width)
                {
                    textBoxX1.Width = rootNode.Bounds.Width;
                    textBoxX1.Text = "";
                }
                textBoxX1.Visible = true;
                wizardPage2.NextButtonEnabled = eWizardButtonState.False;
                textBoxX1.Location = new System.Drawing.Point(rootNode.Bounds.X+35, rootNode.Bounds.Y-2);
                textBoxX1.Text = rootNode.Text;
                textBoxX1.Focus();
                rootNode.IsSelectionVisible = false;
            }
        }

        //拦截回车键，以便修改节点名称
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Returning false for Enter keeps the form from treating it as a dialog key, so the
            // key reaches the rename box and textBoxX1_KeyPress can commit on '\r'.
            if (keyData == Keys.Enter)
            {
                return false;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Collapsing while renaming would move the node away from the overlaid editor, so the
        /// collapse is cancelled and focus returns to the box.
        /// </summary>
        private void advTree1_BeforeCollapse(object sender, AdvTreeNodeCancelEventArgs e)
        {
            if (this.textBoxX1.Visible)
            {
                this.textBoxX1.Focus();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Blocks characters that are invalid in Windows file names, and commits the new name on
        /// Enter.
        /// </summary>
        private void textBoxX1_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            { 
                case '\\':
                case '/':
                case ':':
                case '*':
                case '?':
                case '”':
                case '<':
                case '>':
                case '|':
                    // Marking the key as handled stops the character from reaching the text box.
                    e.Handled = true;
                    PrivUtilTools.MessageBoxShowInformation("名称不能包括下列任何字符:\n\\ / : * ? ” < > |");
                    break;
                // Enter hides the editor, writes the trimmed text to the root node, and reselects
                // it.
                case '\r':
                    this.textBoxX1.Visible = false;
                    wizardPage2.NextButtonEnabled = eWizardButtonState.Auto;
                    rootNode.Text = this.textBoxX1.Text.Trim() ;
                    rootNode.IsSelectionVisible = true;
                    advTree1.SelectedNode = this.rootNode;
                    this.textBoxX1.Width = 150;
                    break;
            }

        }

        /// <summary>
        /// Leaving the box empty restores the saved name and keeps the editor open. Any other text
        /// is committed like Enter.
        /// </summary>
        private void textBoxX1_Leave(object sender, EventArgs e)
        {
            if (this.textBoxX1.Text == "")
            {
                this.textBoxX1.Text = str;
                return;
            }
            else
            {
                this.textBoxX1.Visible = false;
                wizardPage2.NextButtonEnabled = eWizardButtonState.Auto;
                rootNode.Text = this.textBoxX1.Text.Trim();
                rootNode.IsSelectionVisible = true;
                advTree1.SelectedNode = this.rootNode;
                this.textBoxX1.Width = 150;
            }
        }

        #region treeNode提示
        /// <summary>
        /// Tooltip shown for the root node after the mouse rests on it.
        /// </summary>
        DevComponents.DotNetBar.SuperTooltip superTooltip1;
        /// <summary>
        /// Interval of 1000 ms set in InitializeComponent; each tick shows the pending tooltip once
        /// and stops the timer.
        /// </summary>
        private Timer tooltipDisplayDelay;
        /// <summary>
        /// Node whose tooltip is pending or showing; null when none.
        /// </summary>
        private DevComponents.AdvTree.Node m_LastMouseOverNode = null;

        /// <summary>
        /// Active only while the root is selected. It rebuilds the tooltip provider with the
        /// current root text each time, then restarts the delay whenever the node under the mouse
        /// changes.
        /// </summary>
        private void rootNode_NodeMouseMove(object sender, MouseEventArgs e)
        {
            if (rootNode == advTree1.SelectedNode)
            {
                SuperTooltip.NodeSuperTooltipProvider provider = new SuperTooltip.NodeSuperTooltipProvider(rootNode);
                // The provider replaces rootNode.Tag; ShowNodeTooltip and HideNodeTooltip read it
                // back from there.
                rootNode.Tag = provider;
                superTooltip1.SetSuperTooltip(provider, new SuperTooltipInfo(rootNode.Text,
                    "", "", null, null, eTooltipColor.Yellow));
                Node node = this.advTree1.GetNodeAt(e.X, e.Y);
                // Moving within the same node does not restart the delay; moving to another node
                // hides the current tooltip first.
                if (node != m_LastMouseOverNode)
                {
                    HideNodeTooltip();

                    if (node != null)
                    {
                        m_LastMouseOverNode = node;
                        tooltipDisplayDelay.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the tooltip through the provider stored in the node's Tag.
        /// </summary>
        private void ShowNodeTooltip(Node node)
        {
            if (node == null)
                return;

            SuperTooltip.NodeSuperTooltipProvider provider = node.Tag as SuperTooltip.NodeSuperTooltipProvider;
            provider.Show();

            m_LastMouseOverNode = node;
        }

        /// <summary>
        /// Leaving the selected root hides any tooltip and cancels a pending show.
        /// </summary>
        private void rootNode_NodeMouseLeave(object sender, EventArgs e)
        {
            if (rootNode == advTree1.SelectedNode)
            {
                HideNodeTooltip();
                tooltipDisplayDelay.Stop();
            }
        }

        /// <summary>
        /// Hides the tooltip of the last hovered node and forgets that node, so the next hover
        /// starts a fresh delay.
        /// </summary>
        private void HideNodeTooltip()
        {
            if (m_LastMouseOverNode != null)
            {
                SuperTooltip.NodeSuperTooltipProvider provider = m_LastMouseOverNode.Tag as SuperTooltip.NodeSuperTooltipProvider;
                provider.Hide();
                m_LastMouseOverNode = null;
            }
        }

        /// <summary>
        /// The timer is stopped first so the tooltip is shown once per hover, not again every
        /// second.
        /// </summary>
        private void tooltipDisplayDelay_Tick(object sender, EventArgs e)
        {
            tooltipDisplayDelay.Stop();
            if (m_LastMouseOverNode != null)
            {
                this.ShowNodeTooltip(m_LastMouseOverNode);
            }
        }
        #endregion
    }
}
