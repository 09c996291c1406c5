/*
 * Hosts a borderless CEF browser that shows the cabinets of given data rows grouped under their
 * parent folders, and moves the Excel selection when one is clicked. The constructor registers
 * this form and its page URL on the shared JsEvent under the key frmProjectCabinet. The LoadEnd
 * handler then points MainFrame.html at that bridge and calls navigate(). The caller fills _data
 * through SetData and sets name, Mode and ManuFacturer, which the page reads through the JsEvent
 * getters. A click calls onClickRow, which selects either the cabinet's folder row or its matching
 * rows and stores the selection in frmAdjustBomProjectClass._lastRange.
 */
using ExcelAddIn4Scm.Adjust;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Project;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Windows.Forms;
using Utils.cef;
using Xilium.CefGlue;

namespace ExcelAddIn4Scm
{
    public class frmProjectCabinet : BaseForm
    {
        /// <summary>
        /// Handed to the JsEvent as its Url; resolved against the application base directory.
        /// </summary>
        string _url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmProjectCabinet.html");

        private Xilium.CefGlue.WindowsForms.CefWebBrowser webBrowser;

        private System.ComponentModel.IContainer components;

        public frmProjectCabinet()
        {
            InitializeComponent();

            string frameUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "Common/MainFrame.html");
            if (webBrowser == null)
            {
                webBrowser = new Xilium.CefGlue.WindowsForms.CefWebBrowser();
                webBrowser.StartUrl = frameUrl;
                webBrowser.Dock = DockStyle.Fill;
                this.Controls.Add(webBrowser);

                ((JsEvent)CefHelper.JsEventDic["frmProjectCabinet"]).frmProjectCabinet = this;
                ((JsEvent)CefHelper.JsEventDic["frmProjectCabinet"]).form = this;
                ((JsEvent)CefHelper.JsEventDic["frmProjectCabinet"]).Url = _url;

                // The assignments above repoint the shared bridge at this instance, replacing any
                // form registered earlier under the same key. The handler attached here injects
                // the connecting script once the main frame has loaded.
                webBrowser.LoadEnd += new System.EventHandler<Xilium.CefGlue.WindowsForms.LoadEndEventArgs>(webBrowser_LoadEnd);
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(frameUrl);
            }
        }

        /// <summary>
        /// Getters the page calls for the tree JSON and the match criteria; each returns the form
        /// field as it is set at call time.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            public frmProjectCabinet frmProjectCabinet;
            public Control GetControl()
            {
                return frmProjectCabinet;
            }
            public string GetName()
            {
                return frmProjectCabinet.name;
            }
            public string GetMode()
            {
                return frmProjectCabinet.Mode;
            }
            public string GetManuFacturer()
            {
                return frmProjectCabinet.ManuFacturer;
            }
            public string GetData()
            {
                return frmProjectCabinet._data;
            }
            public void onClickRow(string id)
            {
                frmProjectCabinet.onClickRow(id);
            }
        }

        private void webBrowser_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            // Only a finished load of MainFrame.html, compared case-insensitively, injects the
            // bridge script.
            if (System.IO.Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                var script = "MainFrameEvent = frmProjectCabinet;";
                script += "navigate();";
                ExecuteJavascript(script);
            }
        }

        private void ExecuteJavascript(string script)
        {
            CefFrame cefFrame = webBrowser.Browser.GetMainFrame();
            cefFrame.ExecuteJavaScript(script, cefFrame.Url, 0);
        }

        /// <summary>
        /// dr supplies cabinet IDs in F_ProjectTree_ID and wb supplies the folder and cabinet tree.
        /// The result is stored in _data rather than returned.
        /// </summary>
        public void SetData(DataRow[] dr, Workbook wb)
        {
            string Data = @"[";

            List<ProjectTreeDTO> tmp = ProjectTreeExSrv.GetFolderAndCabinetDTO(wb);
            //设备树父节点

            Dictionary<string, ProjectTreeDTO> treeFdic = new Dictionary<string, ProjectTreeDTO>();

            Dictionary<string, ProjectTreeDTO> treeCdic = new Dictionary<string, ProjectTreeDTO>();

            // treeFdic maps each top-level node ID to its DTO and treeCdic maps each child ID; on
            // a repeated ID the first one seen is kept.
            foreach (ProjectTreeDTO PTdr in tmp)
            {
                if (!treeFdic.ContainsKey(PTdr.F_ProjectTree_ID))
                    treeFdic.Add(PTdr.F_ProjectTree_ID, PTdr);
                foreach (ProjectTreeDTO PTchdr in PTdr.subTreeNodeList)
                {
                    if (!treeCdic.ContainsKey(PTchdr.F_ProjectTree_ID))
                        treeCdic.Add(PTchdr.F_ProjectTree_ID, PTchdr);
                }
            }

            Dictionary<string, List<ProjectTreeDTO>> di = new Dictionary<string, List<ProjectTreeDTO>>();

            List<string> keyParentIdList = new List<string>();

            // Each distinct row ID is grouped once under its parent's F_ParentID, and IDs that are
            // not children in the tree are skipped.
            for (int i = 0; i < dr.Length; i++)
            {
                string ckey = dr[i]["F_ProjectTree_ID"].ToString();
                if (!keyParentIdList.Contains(ckey))
                {
                    keyParentIdList.Add(ckey);

                    if (treeCdic.ContainsKey(ckey))
                    {
                        string fkey = treeCdic[ckey].F_ParentID;
                        if (!di.ContainsKey(fkey))
                        {
                            di.Add(fkey, new List<ProjectTreeDTO>());
                        }
                        di[fkey].Add(treeCdic[ckey]);
                    }

                }
            }

            foreach (KeyValuePair<string, List<ProjectTreeDTO>> kvp_fkey_cabs in di)
            {
                Data += "{";
                Data += "\"id\": \"" + kvp_fkey_cabs.Key + "\",";
                // Every group key must be a top-level ID in treeFdic, otherwise this indexer
                // throws KeyNotFoundException. Names are HTML-encoded, while IDs are written as
                // they are.
                Data += "\"name\": \"" + HttpUtility.HtmlEncode(treeFdic[kvp_fkey_cabs.Key].F_Name) + "\",";
                Data += "\"children\": [";
                foreach (ProjectTreeDTO ckey in kvp_fkey_cabs.Value)
                {

                    Data += "{";
                    Data += "\"id\": \"" + ckey.F_ProjectTree_ID + "\",";
                    Data += "\"name\": \"" + HttpUtility.HtmlEncode(ckey.F_Name) + "\",";
                    Data += "\"name2\": \"" + HttpUtility.HtmlEncode(ckey.F_Name2) + "\",";
                    Data += "\"model\": \"" + HttpUtility.HtmlEncode(ckey.F_Model) + "\",";
                    // Each child object ends with a comma, and the TrimEnd below removes the last
                    // one before the closing bracket.
                    Data += "\"iconCls\": \"" + "icon-cabinet" + "\"},";
                }

                Data = Data.TrimEnd(new char[] { ',' }) + "]},";
            }
            // Example: folder F1 with cabinets C1 and C2 gives [{"id": "F1",...,"children":
            // [{C1...},{C2...}]}]. With no groups only "[" remains, so the result is [].
            Data = Data.TrimEnd(new char[] { ',' }) + "]";
            _data = Data;
        }

        /// <summary>
        /// An ID missing from the SCMData CabinetsDic does nothing. The cabinet's position in its
        /// folder's CabinetsIDList decides which visibility flag is checked and which folder row is
        /// used.
        /// </summary>
        public void onClickRow(string id)
        {
            SCMData dataInstance = SCMData.GetSCMDATA();
            if (dataInstance.CabinetsDic.ContainsKey(id))
            {
                Cabinet cabinet = dataInstance.CabinetsDic[id];

                cabinet.folder._worksheet.Select(System.Reflection.Missing.Value);

                // A cabinet whose flag is false is shown by selecting its row on the folder sheet,
                // Data_Start plus list position, in the name column; Data_Start 5 and position 2
                // give row 7.
                if (!cabinet.folder.GetCabinetIsShow(cabinet.folder.CabinetsIDList.IndexOf(id)))
                {
                    cabinet.folder._worksheet.Cells[cabinet.folder.Data_Start + cabinet.folder.CabinetsIDList.IndexOf(id), FolderColumn.nameColumn].Select();


                    frmAdjustBomProjectClass._lastRange = cabinet.folder._worksheet.Cells[cabinet.folder.Data_Start + cabinet.folder.CabinetsIDList.IndexOf(id), FolderColumn.nameColumn];
                }
                else
                {
                    string range = "";

                    // Value2 of the named range is a 1-based array, and index i maps to sheet row
                    // cabinet.Data_Start + i - 2, so i = 2 is Data_Start. The loop stops before
                    // the array's upper bound.
                    object[,] temp = cabinet.DataName.RefersToRange.Value2;
                    for (int i = 2; i < temp.GetUpperBound(0); i++)
                    {
                        string _name = temp[i, CabinetColumn.nameColumn] == null ? "" : temp[i, CabinetColumn.nameColumn].ToString().Trim();
                        string _model = temp[i, CabinetColumn.modelColumn] == null ? "" : temp[i, CabinetColumn.modelColumn].ToString().Trim();
                        string _manufacturer = temp[i, CabinetColumn.manufacturerColumn] == null ? "" : temp[i, CabinetColumn.manufacturerColumn].ToString().Trim();

                        // Null cells become empty, cells are trimmed, and name, model and
                        // manufacturer must all match case-insensitively. The form fields are
                        // trimmed here too, so they need values before a row is clicked.
                        if (this.name.Trim().ToLower() == _name.ToLower() && this.Mode.Trim().ToLower() == _model.ToLower() && this.ManuFacturer.Trim().ToLower() == _manufacturer.ToLower())
                        {
                            // Matching addresses are joined with commas into one multi-area
                            // reference, for example $B$7,$B$9, so all matches are selected
                            // together.
                            range = range + ((Range)cabinet.folder._worksheet.Cells[cabinet.Data_Start + i - 2, CabinetColumn.nameColumn]).Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing] + ",";
                        }
                    }

                    // If no row matches, range is empty and nothing is selected.
                    if (range.Length == 0)
                        return;
                    cabinet.folder._worksheet[range.TrimEnd(new char[] { ',' }), System.Reflection.Missing.Value].EntireRow.Select();


                    // Kept for frmAdjustBomProjectClass and matches the rows just selected.
                    frmAdjustBomProjectClass._lastRange = cabinet.folder._worksheet[range.TrimEnd(new char[] { ',' }), System.Reflection.Missing.Value].EntireRow;

                }

            }
        }

        /// <summary>
        /// Match criteria used by onClickRow, also returned to the page by the getters.
        /// </summary>
        public string name;
        public string Mode;
        public string ManuFacturer;

        /// <summary>
        /// Tree JSON built by SetData and read by the page through GetData.
        /// </summary>
        public string _data;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmProjectCabinet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 340);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmProjectCabinet";
            this.ShowIcon = false;
            this.Text = "所属箱柜";
            this.ResumeLayout(false);

        }
    }
}
