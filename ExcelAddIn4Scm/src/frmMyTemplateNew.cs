using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using log4net;
using Microsoft.Office.Interop.Excel;
using NetServ.Net.Json;
using SCM.Core.DTO;
using Utils.cef;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.Utils;
using Xilium.CefGlue.WindowsForms;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 云方案: the member's saved schemes (cabinet and loop templates) in the page
    /// Pages/frmMyTemplateNew.html; the page reads the tree and a scheme's components through
    /// JsEvent, which also inserts a scheme into the active folder sheet as a new cabinet.
    /// </summary>
    public partial class frmMyTemplateNew : BaseForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(frmMyTemplateNew));

        private DataLayer2 m_DataLayer;
        private RibbonScm m_ribbonScm;
        /// <summary>The member's own schemes, or the public ones.</summary>
        private bool m_IsMyTemplate;
        /// <summary>The scheme the page selects first (null: none).</summary>
        private ProjectTemplateTreeDTO m_SelectedDto;
        private CefWebBrowser webBrowser;
        private string _url;

        /// <summary>Number of top-level nodes of the tree last sent to the page.</summary>
        public string _Nodecount = "0";

        /// <summary>Tree JSON columns (T_ProjectTemplate_Tree) under the keys the page and GetPlanSetInfo read.</summary>
        private static readonly string[,] TreeKeys = {
            { "projectTemplateTreeID", "F_ProjectTemplateTree_ID" }, { "name", "F_Name" }, { "style", "F_Style" },
            { "typeName", "F_TemplateTypeName" }, { "parentID", "F_ParentID" }, { "namePinYin", "F_Name_PinYin" },
            { "price", "F_Price" }, { "orderID", "F_OrderID" }, { "memberID", "F_Member_ID" },
            { "templateTypeID", "F_TemplateType_ID" }, { "factoryID", "F_Factory_ID" }, { "model", "F_Model" },
            { "remark", "F_Remark" }, { "number", "F_Number" }, { "nickName", "F_NickName" } };

        /// <summary>Component JSON columns (T_ProjectTemplate_BOM).</summary>
        private static readonly string[,] BomKeys = {
            { "bomID", "F_BOM_ID" }, { "name", "F_Name" }, { "model", "F_Model" }, { "manufacturer", "F_Manufacturer" },
            { "unit", "F_Unit" }, { "numbers", "F_Numbers" }, { "markedPrice", "F_Marked_Price" }, { "discount", "F_Discount" },
            { "quotationFactor", "F_Quotation_Factor" }, { "totalPrice", "F_TotalPrice" }, { "orderNO", "F_OrderNO" } };

        [ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            /// <summary>
            /// The JsEvent kept in CefHelper.JsEventDic under "frmMyTemplateNew" is one shared
            /// object. Each new form writes itself here, so page calls reach the form built last.
            /// </summary>
            public frmMyTemplateNew frmMyTemplateNew;

            public Control GetControl()
            {
                return frmMyTemplateNew;
            }

            public string GetTreeNodes()
            {
                return frmMyTemplateNew.GetTreeNodes();
            }

            public string GetSelectNodeId()
            {
                // "" when no scheme is to be selected first.
                return frmMyTemplateNew.m_SelectedDto == null ? "" : frmMyTemplateNew.m_SelectedDto.F_ProjectTemplateTree_ID;
            }

            public string GetBomList(string projectTemplateTreeId)
            {
                return frmMyTemplateNew.GetBomList(projectTemplateTreeId);
            }

            public bool InsertTemplate(string projectTemplateTreeId)
            {
                return frmMyTemplateNew.InsertTemplate(projectTemplateTreeId);
            }

            public bool DeleteNode(string projectTemplateTreeId)
            {
                return frmMyTemplateNew.DeleteNode(projectTemplateTreeId);
            }

            public void ViewPic(string picUrl)
            {
                new frmTemplateViewPic(picUrl).Show(frmMyTemplateNew);
            }
        }

        public frmMyTemplateNew(DataLayer2 _DataLayer, RibbonScm _ribbonScm, bool isMyTemplate, ProjectTemplateTreeDTO selectedDto)
        {
            m_DataLayer = _DataLayer;
            m_ribbonScm = _ribbonScm;
            m_IsMyTemplate = isMyTemplate;
            m_SelectedDto = selectedDto;
            InitializeComponent();
            // The page shown inside Common/MainFrame.html, handed over through JsEvent.Url.
            _url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmMyTemplateNew.html");

            string mainFrameUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html");
            webBrowser = new CefWebBrowser();
            webBrowser.StartUrl = mainFrameUrl;
            webBrowser.Dock = DockStyle.Fill;
            this.Controls.Add(webBrowser);
            ((JsEvent)CefHelper.JsEventDic["frmMyTemplateNew"]).frmMyTemplateNew = this;
            ((JsEvent)CefHelper.JsEventDic["frmMyTemplateNew"]).form = this;
            ((JsEvent)CefHelper.JsEventDic["frmMyTemplateNew"]).Url = _url;
            webBrowser.LoadEnd += webBrowser_LoadEnd;
        }

        void webBrowser_LoadEnd(object sender, LoadEndEventArgs e)
        {
            // LoadEnd fires for every frame that finishes loading. Only the frame page's own load
            // runs the script, not the loads of pages inside it.
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                ExecuteJavascript("MainFrameEvent = frmMyTemplateNew;navigate();");
            }
        }

        private void ExecuteJavascript(string script)
        {
            var frame = webBrowser.Browser.GetMainFrame();
            frame.ExecuteJavaScript(script, frame.Url, 0);
        }

        /// <summary>
        /// Adds nodes (JSON {"KEY_ProjectTemplate_Tree":[...]}, as GetTreeNodes gives them) to the page's tree.
        /// </summary>
        public void ExAddNode(string node)
        {
            // The JSON is escaped to sit inside a single-quoted script literal. Otherwise a quote
            // or backslash in a name would break the call.
            ExecuteJavascript("frame1.contentWindow.ExAddNode('" + HttpUtility.JavaScriptStringEncode(node) + "');");
        }

        private static JsonObject RowToJson(DataRow row, string[,] keys)
        {
            JsonObject jsonobject = new JsonObject();
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                // A missing column gives "", so the page always receives every key. A DBNull value
                // also becomes "".
                jsonobject.Add(keys[i, 0], row.Table.Columns.Contains(keys[i, 1]) ? row[keys[i, 1]].ToString() : "");
            }
            return jsonobject;
        }

        /// <summary>
        /// The scheme tree, ordered by F_OrderID; "" when it cannot be read.
        /// </summary>
        public string GetTreeNodes()
        {
            try
            {
                if (m_DataLayer.GetProjectTemplateTreeList(!m_IsMyTemplate) != DataLayerResult.Success
                    || m_DataLayer.DsProjectTemplateTreeList.Tables.Count == 0)
                {
                    return "";
                }
                JsonArray jsonArray = new JsonArray();
                int count = 0;
                foreach (DataRow row in m_DataLayer.DsProjectTemplateTreeList.Tables[0].Select("", "F_OrderID"))
                {
                    jsonArray.Add(RowToJson(row, TreeKeys));
                    // A top-level node has an empty F_ParentID, DBNull included. On failure
                    // _Nodecount keeps its last value.
                    if (row["F_ParentID"].ToString() == "") count++;
                }
                _Nodecount = count.ToString();
                JsonObject jsonData = new JsonObject();
                jsonData.Add("KEY_ProjectTemplate_Tree", jsonArray);
                return RibbonScm.Common1.PraseJsonWriter(jsonData);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return "";
            }
        }

        /// <summary>
        /// The components of one scheme as a JSON array ordered by F_OrderID; "" when they cannot be read.
        /// </summary>
        public string GetBomList(string projectTemplateTreeId)
        {
            try
            {
                // DsProjectTemplateBOMList is refilled by each call here and in InsertTemplate, so
                // it holds the last scheme asked for.
                if (m_DataLayer.GetProjectTemplateBomList(projectTemplateTreeId) != DataLayerResult.Success
                    || m_DataLayer.DsProjectTemplateBOMList.Tables.Count == 0)
                {
                    return "";
                }
                JsonArray jsonArray = new JsonArray();
                foreach (DataRow row in m_DataLayer.DsProjectTemplateBOMList.Tables[0].Select("", "F_OrderID"))
                {
                    jsonArray.Add(RowToJson(row, BomKeys));
                }
                return RibbonScm.Common1.PraseJsonWriter(jsonArray);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return "";
            }
        }

        /// <summary>
        /// Adds the scheme to the active folder sheet: a new cabinet named after it (made unique in the
        /// sheet) holding its components with their prices, discounts and quotation factors.
        /// </summary>
        public bool InsertTemplate(string projectTemplateTreeId)
        {
            Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet sheet = workbook == null ? null : (Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            string SCMID = sheet == null ? null : CommonClass.GetSCMID(sheet);
            // An empty SCMID means no workbook is open or the active sheet is no folder sheet of a
            // quote project.
            if (string.IsNullOrEmpty(SCMID))
            {
                MyMessageBox.MessageBoxShowWarning("请在报价工程的分类中插入方案");
                return false;
            }
            DataRow[] treeRows = m_DataLayer.DsProjectTemplateTreeList.Tables.Count == 0 ? new DataRow[0]
                : m_DataLayer.DsProjectTemplateTreeList.Tables[0].Select("F_ProjectTemplateTree_ID = '" + projectTemplateTreeId.Replace("'", "''") + "'");
            if (treeRows.Length == 0 || m_DataLayer.GetProjectTemplateBomList(projectTemplateTreeId) != DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowWarning("获得方案数据时出错。");
                return false;
            }
            DataTable bomTable = m_DataLayer.DsProjectTemplateBOMList.Tables[0];

            ConfigCache._ExcelHelper.ResetEntryMode();
            Workbook tempWb = null;
            // Set for the whole insertion and cleared in finally, also after a failure.
            m_ribbonScm.IsUpdataBackground = true;
            try
            {
                tempWb = m_ribbonScm.OpenTemplate(true);
                // The target workbook is activated again after the template has been opened.
                workbook.Activate();
                SCMData data = SCMData.GetSCMDATA(workbook);
                ProjectExDTO projectEx = new ProjectExDTO(CommonClass.GetSCMDATA2(workbook).Tables["T_ProjectEx"].Rows[0]);
                string name = treeRows[0]["F_Name"].ToString();
                Guid cabinetId = Guid.NewGuid();
                double price;
                // A price that does not parse leaves 0.
                double.TryParse(treeRows[0]["F_Price"].ToString(), out price);
                // The order is the folder's cabinet count plus one, so the new cabinet comes last.
                // SCMID must be a GUID, or the constructor throws into the catch below.
                ProjectTreeDTO cabinet = new ProjectTreeDTO(cabinetId, name, new Guid(SCMID), true, "", data.Folders[SCMID].Cabinets.Count + 1, price,
                    "", "1", "", "", CabinetStyle.undefine, name, "", "台", 0);
                // The name may be changed to stay unique in the sheet, so the cabinet is found
                // again by its id, not its name.
                cabinet.F_Name = ProjectTreeSrv.GetSameName(sheet, name);
                m_ribbonScm.AddCabinet(cabinet, sheet, tempWb, projectEx.F_FeeType, projectEx.F_FeeFormula, true);
                Cabinet target = data.CabinetsDic[cabinetId.ToString()];
                int orderNo = 1;
                // Components are renumbered from 1 in F_OrderID order, and each also passes its
                // zero-based position. Three components get 1, 2, 3 and positions 0, 1, 2.
                foreach (DataRow row in bomTable.Select("", "F_OrderID"))
                {
                    BomDTO bom = new BomDTO(row);
                    bom.F_ProjectTree_ID = cabinetId.ToString();
                    bom.F_OrderID = orderNo;
                    // Each component keeps the quotation factor it was saved with.
                    m_ribbonScm.AddBOM(bom, target, sheet, bom.F_Quotation_Factor, null, orderNo - 1);
                    orderNo++;
                }
                ((Range)sheet.Cells[target.Table_Start, 2]).Select();
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                MyMessageBox.MessageBoxShowWarning(ex.Message);
                return false;
            }
            finally
            {
                RibbonScm.CloseTemplate(tempWb);
                m_ribbonScm.IsUpdataBackground = false;
            }
        }

        public bool DeleteNode(string projectTemplateTreeId)
        {
            if (MyMessageBox.MessageBoxShowQuestion("是否要删除该方案？") != DialogResult.Yes)
            {
                return false;
            }
            // The page gets true only when the server deletion succeeded. A declined question or a
            // failure gives false.
            if (m_DataLayer.DeleteProjectTemplateTree(projectTemplateTreeId) != DataLayerResult.Success)
            {
                MyMessageBox.MessageBoxShowWarning("删除节点失败");
                return false;
            }
            return true;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 700);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "frmMyTemplateNew";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "云方案";
            this.ResumeLayout(false);
        }
    }
}
