/*
 * Dialog that hosts a CefGlue browser to let an HTML page edit plan-set JSON. The constructor
 * loads a shared MainFrame.html and hands this form and the target page path to the
 * "frmAddPlanSet" JsEvent registered in CefHelper.JsEventDic. When the main frame finishes
 * loading, injected script selects that JsEvent and calls navigate(). The page pulls its input
 * through GetAddPlanSetJson and returns its result through SavePlan, which stores the JSON and
 * closes the form. Callers read SavePlanSetJson after closing, and it stays empty if the page
 * never saved.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ExcelAddIn4Scm.Common;
using Utils.cef;
using System.IO;
using Xilium.CefGlue.WindowsForms;
using Xilium.CefGlue;

namespace ExcelAddIn4Scm
{
    public partial class frmAddPlanSet : BaseForm
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmAddPlanSet));

        private CefWebBrowser webBrowser;
        /// <summary>
        /// JSON supplied by the caller, which the page fetches through JsEvent.GetAddPlanSetJson.
        /// </summary>
        private string _addPlanSetJson = "";
        private string _savePlanSetJson = "";
        public string SavePlanSetJson
        {
            get
            {
                return _savePlanSetJson;
            }
        }
        private string _url = "";

        #region CEFCSharp.WinForms通讯类

        [ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            /// <summary>
            /// Must point at the live form before script calls GetAddPlanSetJson or SavePlan; the
            /// constructor assigns it.
            /// </summary>
            public frmAddPlanSet frmAddPlanSet;
            public Control GetControl()
            {
                return frmAddPlanSet;
            }
            public string GetAddPlanSetJson()
            {
                return frmAddPlanSet._addPlanSetJson;
            }
            public void SavePlan(string savePlanSetJson)
            {
                frmAddPlanSet.SavePlan(savePlanSetJson);
            }
        }

        public frmAddPlanSet(string addPlanSetJson)
        {
            InitializeComponent();
            _addPlanSetJson = addPlanSetJson;
            // Passed to the JsEvent as Url rather than loaded directly; the browser starts on
            // MainFrame.html.
            _url = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmAddPlanSet.html");

            //将javascript 事件加载到js代码中 JsEvent方法了
            string mainFrameUrl = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html");
            if (webBrowser == null)
            {
                webBrowser = new CefWebBrowser();
                webBrowser.StartUrl = mainFrameUrl;
                webBrowser.Dock = DockStyle.Fill;
                this.Controls.Add(webBrowser);
                ((JsEvent)CefHelper.JsEventDic["frmAddPlanSet"]).frmAddPlanSet = this;//增加了types,否则 javascript 调用不到
                ((JsEvent)CefHelper.JsEventDic["frmAddPlanSet"]).form = this;//增加了types,否则 javascript 调用不到
                ((JsEvent)CefHelper.JsEventDic["frmAddPlanSet"]).Url = _url;
                // LoadEnd fires for every frame load, so the handler filters on the page name.
                webBrowser.LoadEnd += webBrowser_LoadEnd;
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(mainFrameUrl);
            }
        }

        void webBrowser_LoadEnd(object sender, LoadEndEventArgs e)
        {
            // Compares the lower-cased file name so the script runs only when MainFrame.html
            // loads, not when later pages load.
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                string strJS = @"MainFrameEvent = frmAddPlanSet;";
                strJS += "navigate();";
                ExecuteJavascript(strJS);
            }
        }
        private void ExecuteJavascript(string script)
        {
            var frame = webBrowser.Browser.GetMainFrame();
            frame.ExecuteJavaScript(script, frame.Url, 0);
        }
        #endregion

        public void SavePlan(string savePlanSetJson)
        {
            _savePlanSetJson = savePlanSetJson;
            // Closing ends the dialog after the result is stored, so SavePlanSetJson is already
            // set when the caller resumes.
            this.Close();
        }
    }
}
