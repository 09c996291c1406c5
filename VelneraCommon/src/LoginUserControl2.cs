/*
 * Runs a login screen hosted inside a parent form. Initialize wires the buttons and links of the
 * embedded UniformLoginUserControl, fills it from values saved under a registry key and picks
 * company or personal mode. Pressing OK checks the fields and starts a BackgroundWorker that calls
 * DataLayer2.NewLogin off the UI thread, leaving the outcome in a shared field. The completion
 * handler then either saves the remembered values, raises LoginSuccess and closes the form with
 * OK, or reports the failure. LoginBackground drives the same path with a hidden window, so
 * Initialize must run first: it creates the worker and needs ParentForm.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velnera.Utils;
using System.Reflection;
using Microsoft.Win32;
using System.Resources;

namespace Velnera.Common
{
    public partial class LoginUserControl2 : UserControl
    {
        /// <summary>
        /// Logger for this class; registry and login exceptions are written here and otherwise
        /// swallowed, so the UI keeps running.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Looks up localized text in the Velnera.Common.Localize resources of the assembly that
        /// holds DataLayer; here it is used only for the prompt about blank fields.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("Velnera.Common.Localize", Assembly.GetAssembly(typeof(Velnera.Common.DataLayer)));

        /// <summary>
        /// Only builds the designer controls; no handler is attached until Initialize calls myInit.
        /// </summary>
        public LoginUserControl2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with a null sender and null arguments just before the parent form closes with OK
        /// on the OK-button path; the third-party path in OtherLogin closes the form without
        /// raising it.
        /// </summary>
        public event EventHandler LoginSuccess;
        /// <summary>
        /// Supplied by Initialize; used by the worker for NewLogin and by the failure path to
        /// switch to the backup server.
        /// </summary>
        private DataLayer2 m_DataLayer;
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER where the tenant name, user name, encoded password and
        /// IsSSO flag are read and written.
        /// </summary>
        private string c_RegistryKey;
        private bool _autoLogin = false;
        /// <summary>
        /// Backup server address; when empty, a background connection failure offers no switch.
        /// </summary>
        private string _availableServerURL = "";
        /// <summary>
        /// When true, ErrorOnlyUseSoft is handled as a successful login.
        /// </summary>
        private bool _allowOnlyUseSoftError = false;
        /// <summary>
        /// Stays null until myInit creates it, so btnOK_Click and LoginBackground depend on
        /// Initialize having run.
        /// </summary>
        private BackgroundWorker myBbackgroundWorker;
        /// <summary>
        /// Written by DoWork on the worker thread and read by the completion handler; it is not
        /// reset between attempts.
        /// </summary>
        private DataLayerResult dlResult;
        /// <summary>
        /// True selects company mode, where a tenant name is required and sent; the mode links and
        /// the demo link change it, and DoWork reads it.
        /// </summary>
        private bool _isCompanyUser = true;
        /// <summary>
        /// Set only by LoginBackground and never cleared; it makes success skip the registry save
        /// and failure show modal errors and close the form.
        /// </summary>
        private bool _isRunBackground = false;
        /// <summary>
        /// Needs the control to sit on a form already, since ParentForm is dereferenced at once;
        /// the order is wiring, header text, registry read, then mode choice.
        /// </summary>
        public void Initialize(DataLayer2 dataLayer, string registryKey, bool autoLogin, string availableServerURL,
            string application_ExeName, string application_Name, string productVersion, Image image, bool allowOnlyUseSoftError)
        {
            // A name equal to "superproduct" in any letter case is blanked, so the green line of
            // the header shows only the version.
            if (application_ExeName.ToLower().Equals("superproduct"))
            {
                application_ExeName = "";
            }
            // Makes the form report Cancel if it closes before a login succeeds; a success later
            // sets OK.
            this.ParentForm.DialogResult = DialogResult.Cancel;
            _allowOnlyUseSoftError = allowOnlyUseSoftError;
            // Must come before anything that clicks OK, because it creates the worker that
            // btnOK_Click checks.
            myInit();
            // The label gets markup text: {0} becomes the application name, centered in bold
            // black, and {1} the version, shown as "V" plus the number after the green executable
            // name, right-aligned.
            uniformLoginUserControl1.lblAppName.Text = string.Format("<div align='center'><b><font color='Black' size='14'>{0}</font></b><br/></div><div align='right' valign='bottom'><font color='green' size='14' face='Arial Black'><b><i>" + application_ExeName+"</i></b></font><font color='green' size='10'> V{1}&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</font></div>",
                application_Name, productVersion);
            uniformLoginUserControl1.pictureBox1.Image = image;
            m_DataLayer = dataLayer;
            c_RegistryKey = registryKey;
            _autoLogin = autoLogin;
            _availableServerURL = availableServerURL;
            string tenantName = string.Empty;
            string u = string.Empty;
            string p = string.Empty;
            string isSSO = string.Empty;
            try
            {
                // Values come back as objects and are cast to string; a read failure leaves every
                // value empty and is only logged.
                RegistryKey registryKey1 = Registry.CurrentUser.OpenSubKey(c_RegistryKey);
                if (registryKey1 != null)
                {
                    tenantName = (string)registryKey1.GetValue("TenantName");
                    u = (string)registryKey1.GetValue("UserName");
                    if (!String.IsNullOrEmpty((string)registryKey1.GetValue("Password")))
                    {
                        // The password is stored encoded and decoded here with DataProtection; an
                        // absent or empty value leaves p empty.
                        p = DataProtection.DESDeCode((string)registryKey1.GetValue("Password"));
                    }
                    isSSO = (string)registryKey1.GetValue("IsSSO");
                    registryKey1.Close();
                }
            }
            catch (Exception ex)
            {
                log.Error(null, ex);
            }
            // The fields are filled only when a user name was read; "remember" is ticked only if a
            // password was stored with it.
            if (u != String.Empty)
            {
                uniformLoginUserControl1.txtTenantName.Text = tenantName;
                uniformLoginUserControl1.txtUserName.Text = u;
                uniformLoginUserControl1.txtPassword.Text = p;
                uniformLoginUserControl1.cbRemember.Checked = String.IsNullOrEmpty(p) ? false : true;
            }
            uniformLoginUserControl1.txtUserName.Focus();
            // An empty tenant name means personal mode; otherwise IsSSO decides, where "0"
            // (written by a company login) gives company mode and any other value, such as "1"
            // from a third-party login, gives personal mode.
            if (tenantName == "")
            {
                
                // The mode handlers ignore their arguments, so calling them with null only sets
                // colors, panels and _isCompanyUser.
                linkLabelPersion_LinkClicked(null, null);
            }
            else
            {
                if (isSSO == "0")
                {
                    linkLabelCompany_LinkClicked(null, null);
                }
                else
                {
                    linkLabelPersion_LinkClicked(null, null);
                }
            }
        }
        /// <summary>
        /// Logs in without user interaction, using the current mode: the window is stripped of its
        /// border, minimized, hidden from the taskbar and sized to zero, then the OK handler runs
        /// directly.
        /// </summary>
        public void LoginBackground(string tenantName, string userName, string password)
        {
            _isRunBackground = true;
            uniformLoginUserControl1.txtTenantName.Text = tenantName;
            uniformLoginUserControl1.txtUserName.Text = userName;
            uniformLoginUserControl1.txtPassword.Text = password;
            ParentForm.FormBorderStyle = FormBorderStyle.None;
            ParentForm.WindowState = FormWindowState.Minimized;
            ParentForm.ShowInTaskbar = false;
            this.Size = new Size();
            // Runs the same checks as a click; a blank field shows a toast and starts no worker.
            btnOK_Click(null, null);
        }
        /// <summary>
        /// Enter triggers OK and Escape the cancel link; every control handler is attached here and
        /// the worker is built last.
        /// </summary>
        private void myInit()
        {
            this.ParentForm.AcceptButton = uniformLoginUserControl1.btnOK;
            this.ParentForm.CancelButton = uniformLoginUserControl1.linkLabelCancel;
            uniformLoginUserControl1.btnOK.Click += new EventHandler(btnOK_Click);
            uniformLoginUserControl1.linkLabelCancel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelCancel_LinkClicked);
            uniformLoginUserControl1.linkLabelCompany.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelCompany_LinkClicked);
            uniformLoginUserControl1.linkLabelPersion.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelPersion_LinkClicked);
            uniformLoginUserControl1.linkLabelForgettPassWord.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelForgettPassWord_LinkClicked);
            uniformLoginUserControl1.linkLabelRegister.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelRegister_LinkClicked);
            uniformLoginUserControl1.linkLabel4DemoLogin.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel4DemoLogin_LinkClicked);
            uniformLoginUserControl1.linkLbNetSet.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLbNetSet_LinkClicked);

            uniformLoginUserControl1.picQQlogin.Click += new EventHandler(picQQlogin_Click);
            uniformLoginUserControl1.picWeiboLogin.Click += new EventHandler(picWeiboLogin_Click);

            InitializeComponentBackgroundWorker();
        }
        
        /// <summary>
        /// Switches to personal mode and submits fixed demo credentials by clicking OK, without
        /// changing the mode links or panels; the completion handler does not save a personal login
        /// named "demo".
        /// </summary>
        private void linkLabel4DemoLogin_LinkClicked(object sender, EventArgs e)
        {
            _isCompanyUser = false;
            uniformLoginUserControl1.txtUserName.Text = "demo";
            uniformLoginUserControl1.txtTenantName.Text = "";
            uniformLoginUserControl1.txtPassword.Text = "demo11";
            uniformLoginUserControl1.btnOK.PerformClick();
            
            
        }


        /// <summary>
        /// Opens the network settings dialog modally; its result is not used here.
        /// </summary>
        private void linkLbNetSet_LinkClicked(object sender, EventArgs e)
        {
            frmNetSet f = new frmNetSet();
            f.ShowDialog();
        }

        /// <summary>
        /// Shows the third-party login dialog for the given type; only when it reports success does
        /// the user become individual, IsSSO "1" get saved and the form close with OK.
        /// </summary>
        private void OtherLogin (GlobalDefines.OtherLoginType loginType)
        {

            frmOtherLogin f = new frmOtherLogin(loginType, m_DataLayer);
            f.ShowDialog();
            if (f.LoginSuccess)
            {
                GlobalDefines.Is_individual = true;
                // CreateSubKey opens the key or creates it if missing; the using block closes it.
                using (Microsoft.Win32.RegistryKey registryKey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(c_RegistryKey))
                {
                    registryKey1.SetValue("IsSSO", "1");
                }

                this.ParentForm.DialogResult = DialogResult.OK;
                this.ParentForm.Close();
            }
        }

        private void picQQlogin_Click(object sender, EventArgs e)
        {
            OtherLogin(GlobalDefines.OtherLoginType.QQ);
        }

        private void picWeiboLogin_Click(object sender, EventArgs e)
        {
            OtherLogin(GlobalDefines.OtherLoginType.Weibo);
        }


        /// <summary>
        /// Acts as Login when no worker is running and as Cancel while one is; the button text
        /// doubles as state, because the completion handler accepts a result only while the text is
        /// "取消".
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Keeps a modally shown parent form open while the login runs.
            this.ParentForm.DialogResult = DialogResult.None;
            uniformLoginUserControl1.btnOK.Text = "取消";
            uniformLoginUserControl1.btnOK.Enabled = false;

            try
            {
                // From here the button reads "登录" and is enabled, unless a login starts below.
                uniformLoginUserControl1.btnOK.Text = "登录";
                uniformLoginUserControl1.btnOK.Enabled = true;
                if (!myBbackgroundWorker.IsBusy)
                {
                    // In company mode a blank tenant stops the attempt; in personal mode the
                    // tenant field is not checked.
                    if (_isCompanyUser && uniformLoginUserControl1.txtTenantName.Text.Trim() == string.Empty)
                    {
                        MyMessageBox.ShowToastNotification(this, "请输入公司账户！");
                        return;
                    }
                    if (uniformLoginUserControl1.txtUserName.Text.Trim() != string.Empty
                        && uniformLoginUserControl1.txtPassword.Text.Trim() != string.Empty)
                    {
                        // This text is the marker the completion handler looks for before it uses
                        // the result.
                        uniformLoginUserControl1.btnOK.Text = "取消";
                        
                        this.Cursor = Cursors.WaitCursor;
                        uniformLoginUserControl1.btnOK.Cursor = Cursors.Arrow;
                        uniformLoginUserControl1.circularProgress1.IsRunning = true;
                        uniformLoginUserControl1.circularProgress1.Visible = true;
                        // The worker receives tenant, user and password in that order, as indexes
                        // 0, 1 and 2 of the array.
                        myBbackgroundWorker.RunWorkerAsync(new string[] { uniformLoginUserControl1.txtTenantName.Text,
                            uniformLoginUserControl1.txtUserName.Text, uniformLoginUserControl1.txtPassword.Text });
                    }
                    else
                    {
                        MyMessageBox.ShowToastNotification(this, m_ResourceManager.GetString("Please_retype_your_information"));
                    }
                }
                else
                {
                    if (myBbackgroundWorker.WorkerSupportsCancellation)
                    {
                        // DoWork checks CancellationPending only before calling NewLogin, so a
                        // call already under way runs to its end.
                        myBbackgroundWorker.CancelAsync();
                        // Pumps messages until the worker stops; since the text is "登录" by then,
                        // the completion handler, run during these pumps, discards the result.
                        do
                        {
                            Application.DoEvents();
                            uniformLoginUserControl1.btnOK.Text = "登录";
                            uniformLoginUserControl1.btnOK.Enabled = false;
                            this.Cursor = Cursors.Arrow;
                            uniformLoginUserControl1.circularProgress1.IsRunning = false;
                            uniformLoginUserControl1.circularProgress1.Visible = false;
                        } while (myBbackgroundWorker.IsBusy);
                        // Re-enabled only after the worker has stopped, so no second login can
                        // start during the wait.
                        uniformLoginUserControl1.btnOK.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(null, ex);

            }
        }
      

        /// <summary>
        /// Closes the form, keeping whatever DialogResult is currently set.
        /// </summary>
        private void linkLabelCancel_LinkClicked(object sender, EventArgs e)
        {
            this.ParentForm.Close();
        }

        private void linkLabelRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OtherUtils.OpenRegister(_isCompanyUser);
        }
        
        private void linkLabelForgettPassWord_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OtherUtils.OpenFindPassword();
        }

        /// <summary>
        /// Cancellation is enabled for the OK button's cancel path; progress reporting is on, but
        /// its handler does nothing.
        /// </summary>
        private void InitializeComponentBackgroundWorker()
        {
            this.myBbackgroundWorker = new System.ComponentModel.BackgroundWorker();
            // 
            // myBbackgroundWorker
            // 
            this.myBbackgroundWorker.WorkerReportsProgress = true;
            this.myBbackgroundWorker.WorkerSupportsCancellation = true;
            this.myBbackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.myBbackgroundWorker_DoWork);
            this.myBbackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.myBbackgroundWorker_RunWorkerCompleted);
            this.myBbackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.myBbackgroundWorker_ProgressChanged);
        }

        /// <summary>
        /// Runs on a thread-pool thread and talks to no control; the outcome reaches the UI only
        /// through dlResult.
        /// </summary>
        private void myBbackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (!worker.CancellationPending)
            {
                string[] loginArgs = (string[])e.Argument;
                string tenantName = "";
                // In personal mode an empty tenant name is sent, whatever the tenant box holds.
                if (_isCompanyUser)
                {
                    tenantName = loginArgs[0];
                }
                dlResult = m_DataLayer.NewLogin(tenantName, loginArgs[1],
                    loginArgs[2]);
            }

        }

        private void myBbackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        { }

        /// <summary>
        /// An exception from DoWork becomes ErrorService, so it is reported like a service failure.
        /// </summary>
        private void myBbackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                log.Error(null, e.Error);
                dlResult = DataLayerResult.ErrorService;
            }
            // Runs the rest on the control's own thread.
            this.Invoke(new EventHandler(delegate
            {
                // A text other than "取消" means the attempt was cancelled, so the result is
                // ignored.
                if (uniformLoginUserControl1.btnOK.Text != "取消")
                {
                    return;
                }
                uniformLoginUserControl1.circularProgress1.IsRunning = false;
                uniformLoginUserControl1.circularProgress1.Visible = false;
                this.Cursor = Cursors.Arrow;
                // && binds tighter than ||, so ErrorOnlyUseSoft succeeds only when
                // _allowOnlyUseSoftError is true.
                if (dlResult == DataLayerResult.Successful
                    || _allowOnlyUseSoftError && dlResult == DataLayerResult.ErrorOnlyUseSoft)//唯一特例，单独对待
                {
                    #region 登录成功
                    if (!_isRunBackground)
                    {
                        try
                        {
                            // Every login except a personal one named "demo" (compared in lower
                            // case) is remembered.
                            if (_isCompanyUser || uniformLoginUserControl1.txtUserName.Text.ToLower() != "demo")
                            {
                                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(c_RegistryKey);
                                if (_isCompanyUser)
                                {
                                    regKey.SetValue("TenantName", uniformLoginUserControl1.txtTenantName.Text);
                                    regKey.SetValue("IsSSO", "0");
                                }
                                else
                                {
                                    // A personal login clears the tenant name and leaves IsSSO as
                                    // it was.
                                    regKey.SetValue("TenantName", "");
                                }
                                regKey.SetValue("UserName", uniformLoginUserControl1.txtUserName.Text);
                                if (uniformLoginUserControl1.cbRemember.Checked)
                                {
                                    regKey.SetValue("Password", DataProtection.DESEnCode(uniformLoginUserControl1.txtPassword.Text));
                                }
                                else
                                {
                                    // Passing false makes deleting an absent Password value a
                                    // no-op instead of an error.
                                    regKey.DeleteValue("Password", false);
                                }
                                regKey.Close();
                            }

                            // This global flag records whether the session is personal; it is set
                            // only on non-background logins.
                            if (!_isCompanyUser)
                            {
                                GlobalDefines.Is_individual = true;
                            }
                            else
                            {
                                GlobalDefines.Is_individual = false;
                            }

                        }
                        catch (Exception ex)
                        {
                            log.Error(null, ex);
                        }
                    }
                    if (LoginSuccess != null)
                        LoginSuccess(null, null);
                    this.ParentForm.DialogResult = DialogResult.OK;
                    this.ParentForm.Close();
                    #endregion

                }
                else
                {
                    // On every failure the user name box gets focus, then the message depends on
                    // whether the login was started by LoginBackground.
                    uniformLoginUserControl1.txtUserName.Focus();
                    if (_isRunBackground)
                    {
                        #region 登录失败
                        switch (dlResult)
                        {
                            case DataLayerResult.ErrorService:
                                MyMessageBox.MessageBoxShowError(CommonDefine.ServiceFailure);
                                break;
                            case DataLayerResult.ErrorConnection:
                                MyMessageBox.MessageBoxShowError(CommonDefine.ConnectionFailure);
                                // With a backup address set, the user may switch servers; the
                                // retry clicks OK again and returns, so the form stays open and
                                // the button text is not reset.
                                if (!String.IsNullOrEmpty(_availableServerURL))
                                {
                                    if (MyMessageBox.MessageBoxShowQuestion(true, "是否使用其他备用服务器登录？") ==
                                        DialogResult.Yes)
                                    {
                                        m_DataLayer.ResetServerURL(_availableServerURL);
                                        uniformLoginUserControl1.btnOK.PerformClick();
                                        return;
                                    }
                                }
                                break;
                            case DataLayerResult.ErrorAuthentication:
                                MyMessageBox.MessageBoxShowError(CommonDefine.AuthenticationFailure);
                                break;
                            case DataLayerResult.ErrorExpiryDate:
                                MyMessageBox.MessageBoxShowError(CommonDefine.ExpiryDateFailure);
                                break;
                            case DataLayerResult.ErrorMaxLoginNumber:
                                MyMessageBox.MessageBoxShowError(CommonDefine.MaxLgoinNumberFailure);
                                break;
                            case DataLayerResult.ErrorUserLocked:
                                MyMessageBox.MessageBoxShowError(CommonDefine.UserLocked);
                                break;
                            case DataLayerResult.ErrorOnlyUseSoft:
                                MyMessageBox.MessageBoxShowError(CommonDefine.OnlyUseSoft);
                                break;
                            case DataLayerResult.ErrorIncorrectDog:
                                MyMessageBox.MessageBoxShowError(CommonDefine.IncorrectDog);
                                break;
                            case DataLayerResult.ErrorNoAuthorization:
                                MyMessageBox.MessageBoxShowError(CommonDefine.NoAuthorization);
                                break;
                            case DataLayerResult.ErrorNoDog:
                                MyMessageBox.MessageBoxShowError(CommonDefine.NoDog);
                                break;
                            default:
                                if (API.IsConnected())
                                {
                                    MyMessageBox.MessageBoxShowError(CommonDefine.DefaultError);
                                }
                                else
                                {
                                    MyMessageBox.MessageBoxShowError(CommonDefine.IsNotConnected);
                                }
                                break;
                        }
                        // A failed background login closes the form with Cancel once the message
                        // has been shown.
                        this.ParentForm.DialogResult = DialogResult.Cancel;
                        this.ParentForm.Close();
                        #endregion
                    }
                    else
                    {
                        #region 登录失败
                        // An interactive failure only shows a toast, and the form stays open for
                        // another try.
                        switch (dlResult)
                        {
                            case DataLayerResult.ErrorService:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.ServiceFailure);
                                break;
                            case DataLayerResult.ErrorAuthentication:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.AuthenticationFailure);
                                break;
                            case DataLayerResult.ErrorExpiryDate:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.ExpiryDateFailure);
                                break;
                            case DataLayerResult.ErrorMaxLoginNumber:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.MaxLgoinNumberFailure);
                                break;
                            case DataLayerResult.ErrorUserLocked:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.UserLocked);
                                break;
                            case DataLayerResult.ErrorOnlyUseSoft:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.OnlyUseSoft);
                                break;
                            case DataLayerResult.ErrorIncorrectDog:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.IncorrectDog);
                                break;
                            case DataLayerResult.ErrorNoAuthorization:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.NoAuthorization);
                                break;
                            case DataLayerResult.ErrorNoDog:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.NoDog);
                                break;
                            case DataLayerResult.ErrorConnection:
                                MyMessageBox.ShowToastNotification(this, CommonDefine.ConnectionFailure);
                                break;
                            default:
                                if (API.IsConnected())
                                {
                                    MyMessageBox.ShowToastNotification(this, CommonDefine.DefaultError);
                                }
                                else
                                {
                                    MyMessageBox.ShowToastNotification(this, CommonDefine.IsNotConnected);
                                }
                                break;
                        }
                        #endregion
                    }
                }
                // Resets the button to Login for the next attempt, after a failure or after the
                // form was told to close.
                uniformLoginUserControl1.btnOK.Text = "登录";
            }));
        }

        /// <summary>
        /// Company mode: the company link turns black, the tenant panel shows and the third-party
        /// panel hides.
        /// </summary>
        private void linkLabelCompany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            uniformLoginUserControl1.linkLabelCompany.LinkColor = Color.Black;
            uniformLoginUserControl1.linkLabelPersion.LinkColor = Color.Gray;

            uniformLoginUserControl1.panelOtherLogin.Visible = false;
            uniformLoginUserControl1.panelTenantName.Visible = true;

            _isCompanyUser = true;
        }

        /// <summary>
        /// Personal mode: the reverse of company mode, with the tenant panel hidden and the
        /// third-party panel shown.
        /// </summary>
        private void linkLabelPersion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            uniformLoginUserControl1.linkLabelCompany.LinkColor = Color.Gray;
            uniformLoginUserControl1.linkLabelPersion.LinkColor = Color.Black;

            uniformLoginUserControl1.panelTenantName.Visible = false;
            uniformLoginUserControl1.panelOtherLogin.Visible = true;

            _isCompanyUser = false;
        }
        
    }
}
