/*
 * Hosts an embedded Chromium browser that first loads a shared shell page and then, once that page
 * finishes loading, tells its script to navigate to this form's own HTML page. The form registers
 * itself and that page's path in a shared script-event table so the page's script can reach it.
 * The constructor also resolves the user settings file path and copies configuration values into
 * public fields.
 */
namespace ExcelAddIn4Scm
{
    using ExcelAddIn4Scm.Common;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class frmProjectFeeFormula : BaseForm
    {
        public static double LabPrice2;
        public static double Lab_CostPrice;
        public static string Lab_ProjectName;

        private IContainer components = null;
        public string Element;
        public string Fee;
        public string FactoryBus;
        public string AccessoriesProduct;
        public string Cabinet;
        public bool Formula;
        public string Sum_ProjectPrice = "";
        public string FilePath = "";
        private Xilium.CefGlue.WindowsForms.CefWebBrowser webBrowser;
        private string _url;

        /// <summary>
        /// ຟອມ 
        /// </summary>
        public frmProjectFeeFormula()
        {
            this.InitializeComponent();
            // The form's page is not loaded directly; this path is handed to the event object so
            // the shell page can navigate to it.
            _url = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages/frmProjectFeeFormula.html");
            string mainFrameUrl = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common/MainFrame.html");
            // A new browser starts at the shell page; if one already exists, its main frame is
            // pointed back to the shell page instead.
            if (webBrowser == null)
            {
                webBrowser = new Xilium.CefGlue.WindowsForms.CefWebBrowser();
                webBrowser.StartUrl = mainFrameUrl;
                webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
                this.Controls.Add(webBrowser);
                //把html產生的鍵值賦值
                ((JsEvent)Utils.cef.CefHelper.JsEventDic["frmProjectFeeFormula"]).frmProjectFeeFormula = this;
                ((JsEvent)Utils.cef.CefHelper.JsEventDic["frmProjectFeeFormula"]).form = this;
                ((JsEvent)Utils.cef.CefHelper.JsEventDic["frmProjectFeeFormula"]).Url = _url;
                // Subscribing after the entry is filled means it already holds this form and the
                // page path when the shell page's load ends.
                webBrowser.LoadEnd += webBrowser_LoadEnd;
            }
            else
            {
                webBrowser.Browser.GetMainFrame().LoadUrl(mainFrameUrl);
            }

            //設定上次保存的文件路径
            PrivUtilTools.userFilePath = "";
            //調用函數查找常用菜單設置文檔的路径
            PrivUtilTools.GetWinnerFileAndType(RibbonScm.mInstance.m_DataLayer, "MySetting.ini", "MySetting");
            if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))//没有找到
            {
                PrivUtilTools.userFilePath = PrivUtilTools.settingFile;//设为默認路径

            }

            // The cache must be refreshed before the copies below, which are snapshots taken at
            // construction.
            MyConfigCache.GetMyConfigCache();
            Element = MyConfigCache.Element;
            Fee = MyConfigCache.Fee;
            FactoryBus = MyConfigCache.FactoryBus;
            AccessoriesProduct = MyConfigCache.AccessoriesProduct;
            Cabinet = MyConfigCache.Cabinet;
            Formula = MyConfigCache.Formula;
        }

        void webBrowser_LoadEnd(object sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
        {
            // The file name is lower-cased before comparing, so any casing of the shell page's
            // name matches; loads of other pages, including the form page itself, run no script
            // here.
            if (System.IO.Path.GetFileName(e.Frame.Url).ToLower() == "mainframe.html")
            {
                string js = "MainFrameEvent = frmProjectFeeFormula;";
                js += "navigate();";
                ExecuteJavascript(js);
            }
        }
        private void ExecuteJavascript(string script)
        {
            var frame = webBrowser.Browser.GetMainFrame();
            // The frame's current URL is passed as the script's source, with line number 0.
            frame.ExecuteJavaScript(script, frame.Url, 0);
        }

    }
}
