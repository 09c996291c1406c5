/*
 * Login window around LoginUserControl2. Both constructors call MyInitComponent, which publishes
 * the app version, decides on auto-login, sets individual mode when no tenant is given and
 * initialises the control with the data layer. It then subscribes to LoginSuccess and, when both a
 * user name and a password are supplied, starts a background login. A successful login by a
 * low-role or individual account sets the management-login flag. Initialisation errors are logged
 * and reported through InsertBugInfoCollect rather than thrown, and DefWndProc forwards window
 * moves to the embedded browser host.
 */
using System;
using System.Windows.Forms;

using ScmClient.Components;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;

namespace ExcelAddIn4Scm
{
    public partial class frmLogin : BaseForm
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmLogin));
        private Velnera.Common.DataLayer2 m_DataLayer = Velnera.Common.DataLayer2.getInstance(true, "", "", "", GlobalDefines.SoftwareSubmitFrom.ExWinner, "", CommonDefine.SoftwareSubmitFromVersion);
        private string _tenantName = "";
        private string _userName = "";
        private string _password = "";
        public frmLogin()
        {
            InitializeComponent();
            // The parameterless path passes empty strings. This means individual mode is on, no
            // background login starts and auto-login depends only on ConfigCache.AutoLogin.
            MyInitComponent(_tenantName, _userName, _password);
        }

        void loginUserControl2_LoginSuccess(object sender, EventArgs e)
        {
            // For example, a role of 3 sets the flag, while a role of 5 sets it only for an
            // individual account. The flag is only ever set here, never cleared.
            if (m_DataLayer.CurrentMemberDTO.F_Role < 5 || m_DataLayer.bIsIndividual)
                ScmClient.Components.GlobalDefine.haveLogin4Manage = true;
        }

        public frmLogin(string tenantName, string userName, string password)
        {
            //先设成透明度为0.001 显示后再设成1 避免登录窗口调用前软件从屏幕最左上角显示的问题
            this.Opacity = 0.001;
            InitializeComponent();
            _tenantName = tenantName;
            _userName = userName;
            _password = password;
            MyInitComponent(_tenantName, _userName, _password);
        }
        private void MyInitComponent(string tenantName, string userName, string password)
        {
            try
            {
                // Set before loginUserControl2.Initialize so the control and data layer see the
                // current version.
                Velnera.Utils.CommonDefine.SoftwareSubmitFromVersion = ConfigCache.AppVersion;

                bool bAutoLogin = ConfigCache.AutoLogin;
                // Supplying both credentials forces auto-login. User "a" with an empty password
                // keeps ConfigCache.AutoLogin's value.
                if (!string.IsNullOrEmpty(userName) & 
                    !string.IsNullOrEmpty(password))
                    bAutoLogin = true;

                if (string.IsNullOrEmpty(tenantName))
                {
                    Velnera.Utils.GlobalDefines.Is_individual = true;
                }
                else
                {
                    Velnera.Utils.GlobalDefines.Is_individual = false;
                }
                loginUserControl2.Initialize(m_DataLayer, GlobalDefine.c_RegistryKey, bAutoLogin, "", "ExWinner",
                    "示例报价Excel插件版", ConfigCache.AppVersion, ExcelAddIn4Scm.Properties.Resources.app_64,false);
                // Attached before LoginBackground runs so a background login's success reaches the
                // handler.
                this.loginUserControl2.LoginSuccess += new System.EventHandler(this.loginUserControl2_LoginSuccess);
                if (!string.IsNullOrEmpty(userName) &
                    !string.IsNullOrEmpty(password))
                {
                    loginUserControl2.LoginBackground(tenantName, userName, password);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Failures are reported as bug records tagged with the ExWinner submit source, in
                // addition to the local log.
                m_DataLayer.m_DataLayer.InsertBugInfoCollect((int)Velnera.Utils.GlobalDefines.SoftwareSubmitFrom.ExWinner, ex.ToString());
            }
        }

        private void frmLogin_Shown(object sender, EventArgs e)
        {
            //设置透明度为1 看到登录窗口
            this.Opacity = 1;
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 确保登录窗体能获得焦点，1.7增加，但这样处理后窗体显示会不正常，有重叠
        /// </summary>
        private static int WM_MOVE = 0x0003;
        /// <summary>
        /// On WM_MOVE, the browser host is notified that a move started, with each link checked for
        /// null because the control or browser may not exist yet. Every message still reaches
        /// base.DefWndProc, so default handling is unchanged.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_MOVE)
            {
                if (this.loginUserControl2 != null)
                {
                    if (loginUserControl2.webBrowser != null)
                    {
                        if (loginUserControl2.webBrowser.Browser != null)
                        {
                            if (loginUserControl2.webBrowser.Browser.GetHost() != null)
                            {
                                loginUserControl2.webBrowser.Browser.GetHost().NotifyMoveOrResizeStarted();
                            }
                        }
                    }
                }
            }
            base.DefWndProc(ref m);
        }
    }
}
