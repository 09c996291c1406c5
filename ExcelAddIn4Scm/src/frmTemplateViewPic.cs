/*
 * Shows a picture URL inside an embedded Chromium browser that loads the local
 * Common/MainFrame.html page. The constructor passes the form and the URL to the shared JsEvent
 * object registered under "frmTemplateViewPic" in CefHelper.JsEventDic. Once MainFrame.html
 * finishes loading, a script binds the page to that event name and calls navigate(); a load error
 * calls frameLoaded() instead. The browser is disposed when the form closes.
 */
using ExcelAddIn4Scm.Common;
using log4net;
using System;
using System.Windows.Forms;
using System.IO;
using Xilium.CefGlue.WindowsForms;
using System.Runtime.InteropServices;
using Utils.cef;

namespace ExcelAddIn4Scm
{
    public partial class frmTemplateViewPic : BaseForm
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(frmTemplateViewPic));

        private CefWebBrowser webBrowser;

        private string _picUrl;

        /// <summary>
        /// Object reachable from the page's script; GetControl hands back the owning form.
        /// </summary>
        [ComVisible(true)]
        public class JsEvent : MainFrameEvent
        {
            //窗体
            public frmTemplateViewPic frmTemplateViewPic;

            public Control GetControl()
            {
                return this.frmTemplateViewPic;
            }
        }

        public frmTemplateViewPic(string picUrl)
        {
            _picUrl = picUrl;
            InitializeComponent();

            string pagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Common/MainFrame.html");

            if (webBrowser == null)
            {
                webBrowser = new CefWebBrowser();

                webBrowser.StartUrl = pagePath;
                webBrowser.Dock = DockStyle.Fill;

                this.Controls.Add(webBrowser);

                //初始化事件
                ((JsEvent)CefHelper.JsEventDic["frmTemplateViewPic"]).frmTemplateViewPic = this;
                ((JsEvent)CefHelper.JsEventDic["frmTemplateViewPic"]).form = this;
                ((JsEvent)CefHelper.JsEventDic["frmTemplateViewPic"]).Url = picUrl;

                // The dictionary entry filled just above is one shared object that must already be
                // a JsEvent, so building another viewer replaces its form and Url.
                webBrowser.LoadEnd += webBrowser_LoadEnd;
                webBrowser.LoadError += (sender, e) => {
                    ExecuteJavascript("frameLoaded();");
                };
            }
            else {
                webBrowser.Browser.GetMainFrame().LoadUrl(pagePath);
            }
            ShowInTaskbar = false;
            ShowIcon = false;
            this.Text = "系统图查看";
        }

        void webBrowser_LoadEnd(object sender, LoadEndEventArgs e)
        {
            // Only the main page triggers the script, compared case-insensitively by file name;
            // loads of other frames or files do nothing.
            if (Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                string javascript = string.Format("MainFrameEvent = {0};", "frmTemplateViewPic");

                javascript += "navigate();";

                ExecuteJavascript(javascript);
            }
        }

        private void ExecuteJavascript(string script)
        {
            var frame = webBrowser.Browser.GetMainFrame();

            frame.ExecuteJavaScript(script, frame.Url, 0);
        }

        private void frmTemplateViewPic_FormClosed(object sender, FormClosedEventArgs e)
        {
                webBrowser.Dispose();
        }
    }
}
