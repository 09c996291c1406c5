/*
 * Hosts a borderless CEF browser that loads a shared main-frame page and lets that page read and
 * submit one cabinet record through the nested JsEvent bridge. The constructor registers this form
 * and the page URL on the JsEvent stored in CefHelper.JsEventDic under the key frmCabinetInfo.
 * Once MainFrame.html finishes loading, a script points the page at that bridge and calls
 * navigate(). The page can then fetch the initial cabinet JSON and three option lists read from
 * dictionary files. Submitting calls btnOK_Click, which copies the values into cabinet, raises
 * AddCabinet and closes the form.
 */
using ExcelAddIn4Scm.Common;
using Velnera.Common.DTO;
using log4net;
using NetServ.Net.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using Utils.cef;
using Utils;
using Xilium.CefGlue;
using static ExcelAddIn4Scm.RibbonScm;

namespace ExcelAddIn4Scm
{
    public class frmCabinetInfo2 : BaseForm
    {
        /// <summary>
        /// Filled by btnOK_Click with the submitted values and handed to AddCabinet subscribers as
        /// CabinetInfoArgs.cabinet, so they receive this same object.
        /// </summary>
        public ProjectTreeDTO cabinet = new ProjectTreeDTO();


        private Xilium.CefGlue.WindowsForms.CefWebBrowser webBrowser;
        private string _url;
        private bool _isAdd;

        /// <summary>
        /// isAdd is only stored; cabinetInfoJson is kept so the page can read it back unchanged
        /// through JsEvent.SetCabinetInfo.
        /// </summary>
        public frmCabinetInfo2(bool isAdd, string cabinetInfoJson)
        {

            InitializeComponent();

            _isAdd = isAdd;
            _CabinetInfoJson = cabinetInfoJson;

            // Resolved against the application base directory, so the Pages folder is looked up
            // beside the running add-in rather than in the current directory.
            _url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Pages/frmBaseInfo.html");

            string frameUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "Common/MainFrame.html");
            
            if (webBrowser == null)
            {
                webBrowser = new Xilium.CefGlue.WindowsForms.CefWebBrowser();
                webBrowser.StartUrl = frameUrl;
                webBrowser.Dock = DockStyle.Fill;
                this.Controls.Add(webBrowser);

                ((JsEvent)CefHelper.JsEventDic["frmCabinetInfo"]).frmCabinetInfo = this;
                ((JsEvent)CefHelper.JsEventDic["frmCabinetInfo"]).form = this;
                ((JsEvent)CefHelper.JsEventDic["frmCabinetInfo"]).Url = _url;

                // The JsEvent under the key frmCabinetInfo is shared, so the assignments above
                // repoint it at this form on every construction; the cast requires that entry to
                // be this form's JsEvent type. The handler attached here injects the script that
                // connects the page to it.
                webBrowser.LoadEnd += webBrowser_LoadEnd;
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(frameUrl);
            }
        }

        /// <summary>
        /// The page calls the methods of this nested class; each forwards to the form held in
        /// frmCabinetInfo, which the constructor sets.
        /// </summary>
        [ComVisible(true)]
        public class JsEvent : Utils.cef.MainFrameEvent
        {
            public frmCabinetInfo2 frmCabinetInfo;
            public Control GetControl()
            {
                return frmCabinetInfo;
            }

            public string InitalizeModelComBox()
            {
                return frmCabinetInfo.InitalizeModelComBox();
            }
            public string InitalizeNameComBox()
            {
                return frmCabinetInfo.InitalizeNameComBox();
            }
            public string InitalizeSizecomboBox()
            {
                return frmCabinetInfo.InitalizeSizecomboBox();
            }

            /// <summary>
            /// Returns the JSON passed to the constructor as it is, without parsing it.
            /// </summary>
            public string SetCabinetInfo()
            {
                return frmCabinetInfo._CabinetInfoJson;
            }
            public void btnOK_Click(string cabinetInfo, bool IncludeBom)
            {
                frmCabinetInfo.btnOK_Click(cabinetInfo, IncludeBom);
            }
        }

        private void webBrowser_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            // The file name is compared case-insensitively, so the script runs only for a load of
            // MainFrame.html and not for other documents loaded in the browser.
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                // Sets the page variable MainFrameEvent to the page-side object named
                // frmCabinetInfo, then calls navigate().
                var script = "MainFrameEvent = frmCabinetInfo;";
                script += "navigate();";
                ExecuteJavascript(script);
            }
        }

        private void ExecuteJavascript(string script)
        {
            CefFrame cefFrame = webBrowser.Browser.GetMainFrame();
            // Runs in the current main frame; its URL is passed as the script source and 0 as the
            // start line for CEF's error reporting.
            cefFrame.ExecuteJavaScript(script, cefFrame.Url, 0);
        }

        /// <summary>
        /// Called from the page with the form's JSON. AddCabinet is raised with a null sender, and
        /// the form closes whether or not anything subscribed.
        /// </summary>
        private void btnOK_Click(string cabinetInfo, bool IncludeBom)
        {

            var ci = Newtonsoft.Json.JsonConvert.DeserializeObject<ProjectTreeDTO>(cabinetInfo);

            CabinetInfoArgs t = new CabinetInfoArgs();

            // Chained assignments put each value in both cabinet and the args; page F_Name becomes
            // args Code and F_Name2 becomes args Name, while the other fields keep their names.
            cabinet.F_Name = t.Code = ci.F_Name;
            cabinet.F_Name2 = t.Name = ci.F_Name2;
            cabinet.F_Model = t.Model = ci.F_Model;
            cabinet.F_Unit = t.Unit = ci.F_Unit;
            cabinet.F_Size = t.Size = ci.F_Size;
            cabinet.F_Remark = t.Remark = ci.F_Remark;
            cabinet.F_Number = t.Number = ci.F_Number;
            t.IncludeBom = IncludeBom;
            t.cabinet = cabinet;
            if (AddCabinet != null)
            {
                AddCabinet(null, t);
            }
            this.Close();
        }

        /// <summary>
        /// Reads Dic/model.dic line by line and builds an array literal of quoted lines, inserted
        /// verbatim; for lines A and B the result is ["A" ,"B" ]. If the file is empty or cannot be
        /// opened, the error is logged and only the closing bracket is returned. A failure midway
        /// returns the lines read so far, closed with the bracket.
        /// </summary>
        private string InitalizeModelComBox()
        {
            string tmp = "";
            string result = "";
            try
            {
                // Path.DirectorySeparatorChar builds the Dic subfolder path with the platform's
                // separator.
                string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("Dic{0}model.dic", Path.DirectorySeparatorChar));
                StreamReader reader = new StreamReader(text);
                while (tmp != null)
                {
                    tmp = reader.ReadLine();
                    if (tmp != null)
                    {
                        if (result == "")
                        {
                            result = "[\"" + tmp + "\" ";
                        }
                        else
                        {
                            result = result + ",\"" + tmp + "\" ";
                        }
                    }
                }
                reader.Close();
            }
            catch (System.Exception message)
            {
                log.Error(message);
            }
            return result + "]";
        }

        /// <summary>
        /// Same scheme as InitalizeModelComBox, reading Dic/name.dic.
        /// </summary>
        private string InitalizeNameComBox()
        {
            string tmp = "";
            string result = "";
            try
            {
                string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("Dic{0}name.dic", Path.DirectorySeparatorChar));
                StreamReader reader = new StreamReader(text);
                while (tmp != null)
                {
                    tmp = reader.ReadLine();
                    if (tmp != null)
                    {
                        if (result == "")
                        {
                            result = "[\"" + tmp + "\" ";
                        }
                        else
                        {
                            result = result + ",\"" + tmp + "\" ";
                        }
                    }
                }
                reader.Close();
            }
            catch (System.Exception message)
            {
                log.Error(message);
            }
            return result + "]";
        }

        /// <summary>
        /// Same scheme as InitalizeModelComBox, reading Dic/size.dic.
        /// </summary>
        private string InitalizeSizecomboBox()
        {
            string tmp = "";
            string result = "";
            try
            {
                string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("Dic{0}size.dic", Path.DirectorySeparatorChar));
                StreamReader reader = new StreamReader(text);
                while (tmp != null)
                {
                    tmp = reader.ReadLine();
                    if (tmp != null && tmp != null)
                    {
                        if (result == "")
                        {
                            result = "[\"" + tmp + "\" ";
                        }
                        else
                        {
                            result = result + ",\"" + tmp + "\" ";
                        }
                    }
                }
                reader.Close();
            }
            catch (System.Exception message)
            {
                log.Error(message);
            }
            return result + "]";
        }

        public string originalName;
        public string _CabinetInfoJson;

        /// <summary>
        /// Raised only by btnOK_Click, with the filled CabinetInfoArgs.
        /// </summary>
        [Description("添加箱柜事件"), Browsable(true), Category("操作")]
        public event EventHandler<CabinetInfoArgs> AddCabinet;

        public class Common
        {
            /// <summary>
            /// Serializes a NetServ JSON object to text via JsonWriter; the overload below does the
            /// same for arrays.
            /// </summary>
            public static string PraseJsonWriter(JsonObject qf)
            {
                JsonWriter writer = new JsonWriter();
                qf.Write(writer);
                return writer.ToString();
            }
            public static string PraseJsonWriter(JsonArray qf)
            {
                JsonWriter writer = new JsonWriter();
                qf.Write(writer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Used by the three dictionary readers to log read failures.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(frmCabinetInfo2));

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Borderless, centred form with a fixed client size; the browser added in the constructor
        /// docks to fill it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmCabinetInfo2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = null;
            this.ClientSize = new System.Drawing.Size(420, 383);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCabinetInfo2";
            this.ShowIcon = false;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新建项目";
            this.ResumeLayout(false);

        }

    }
}
