using System;
using System.Drawing;
using System.Windows.Forms;
using Velnera.Utils;

namespace Velnera.Common
{
    /// <summary>
    /// Sign-in with a QQ or Weibo account: shows the third-party sign-in service's page for that
    /// provider (GlobalDefines.OtherLoginWsURL's site, page OtherLogin.aspx?type=QQ|Weibo). When
    /// the page has signed the user in, it goes on to a page whose address carries the personal
    /// account's LoginId and Password; the form then signs in with them (DataLayer2.NewLogin).
    /// </summary>
    public class frmOtherLogin : Form
    {
        private readonly DataLayer2 m_DataLayer;
        private readonly WebBrowser webBrowser1;

        /// <summary>Whether the user is signed in when the form closes.</summary>
        public bool LoginSuccess { get; private set; }

        public frmOtherLogin(GlobalDefines.OtherLoginType loginType, DataLayer2 dataLayer)
        {
            m_DataLayer = dataLayer;
            Text = loginType == GlobalDefines.OtherLoginType.QQ ? "QQ登录" : "微博登录";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 480);
            webBrowser1 = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            webBrowser1.Navigated += webBrowser1_Navigated;
            Controls.Add(webBrowser1);
            webBrowser1.Navigate(new Uri(new Uri(GlobalDefines.OtherLoginWsURL), "OtherLogin.aspx?type=" + loginType));
        }

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            System.Collections.Specialized.NameValueCollection query = System.Web.HttpUtility.ParseQueryString(e.Url.Query);
            string loginId = query["LoginId"];
            string password = query["Password"];
            if (string.IsNullOrEmpty(loginId) || string.IsNullOrEmpty(password))
            {
                return;
            }
            DataLayerResult result = m_DataLayer.NewLogin("", loginId, password);
            LoginSuccess = result == DataLayerResult.Successful;
            if (!LoginSuccess)
            {
                MyMessageBox.MessageBoxShowError(CommonDefine.AuthenticationFailure);
            }
            Close();
        }
    }
}
