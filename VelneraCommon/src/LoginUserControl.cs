/*
 * Hosts a login form control that wraps UniformLoginUserControl, fills in credentials saved under
 * the current user's registry key, and runs DataLayer.Login on a BackgroundWorker so the form
 * stays responsive. Initialize must be called after the control sits on a form, because it touches
 * ParentForm and creates the worker that btnOK_Click depends on. Each attempt goes from
 * btnOK_Click (throttle, trimming, validation) to DoWork, which stores the outcome in dlResult,
 * and then to RunWorkerCompleted. That handler raises LoginSuccess or LoginFailure, saves
 * credentials on a foreground success, reports errors and closes the parent form with a
 * DialogResult. The OK button's caption doubles as state: it reads "取消" while an attempt runs, and
 * the completion handler ignores results whenever it does not.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velnera.Utils;
using Velnera.Common.SCAuthWS;
using Velnera.DataCenter.Core.DTO;
using log4net;
using Microsoft.Win32;
using DevComponents.DotNetBar;

namespace Velnera.Common
{
    public class LoginUserControl : UserControl
    {
        /// <summary>
        /// Logger for registry read and write failures; both catch blocks log and carry on, so a
        /// registry problem does not stop the login flow.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(LoginUserControl));
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Resolves localized strings from the Velnera.Common.Localize resources in the assembly
        /// that defines DataLayer; only the empty-credentials message in btnOK_Click reads from it.
        /// </summary>
        System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("Velnera.Common.Localize", System.Reflection.Assembly.GetAssembly(typeof(Velnera.Common.DataLayer)));

        /// <summary>
        /// The inner control that owns every visible field, button, link and progress indicator;
        /// this class only wires and drives it.
        /// </summary>
        public UniformLoginUserControl uniformLoginUserControl1;

        /// <summary>
        /// Set by Initialize; it supplies Login, ResetServerURL and CurrentMemberDTO, so Initialize
        /// must run before any login attempt.
        /// </summary>
        private DataLayer m_DataLayer;

        /// <summary>
        /// Subkey under HKEY_CURRENT_USER: tenant name, user name and the encrypted password are
        /// read from it in Initialize and written to it after a successful foreground login.
        /// </summary>
        private string c_RegistryKey;

        //是否自动登录
        private bool _autoLogin = false;

        /// <summary>
        /// Fallback server address; when it is empty, a connection failure on the visible form only
        /// shows a toast and offers no server switch.
        /// </summary>
        private string _availableServerURL = "";
        /// <summary>
        /// Counts completed attempts for the three-attempt throttle in btnOK_Click;
        /// RunWorkerCompleted increments it at its end unless a retry returns early.
        /// </summary>
        private int loginCount = 0;
        /// <summary>
        /// DateTime.MinValue means no lock is running; otherwise it holds the moment of the first
        /// refused click.
        /// </summary>
        private DateTime loginLockTime = DateTime.MinValue;

        //企业租户登录为单位平台
        private bool _isCompanyUser = true;

        /// <summary>
        /// Set by LoginBackground and not cleared in the shown code; it switches errors from toasts
        /// to message boxes, skips the registry write and makes every failure close the form with
        /// Cancel.
        /// </summary>
        private bool _isRunBackground = false;

        public LoginUserControl()
        {
            // Only the layout is built here; handlers and the worker are attached later by
            // Initialize through myInit.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the single child control, docked to fill a 640 by 450 surface; AutoScaleMode None
        /// keeps that fixed size from being rescaled.
        /// </summary>
        private void InitializeComponent()
        {
            this.uniformLoginUserControl1 = new UniformLoginUserControl();
            this.SuspendLayout();

            this.uniformLoginUserControl1.BackColor = Color.White;
            this.uniformLoginUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uniformLoginUserControl1.Font = new System.Drawing.Font("宋体", 9F);
            this.uniformLoginUserControl1.Location = new System.Drawing.Point(0, 0);
            this.uniformLoginUserControl1.Margin = new System.Windows.Forms.Padding(4);
            this.uniformLoginUserControl1.Name = "uniformLoginUserControl1";
            this.uniformLoginUserControl1.Padding = new System.Windows.Forms.Padding(3);

            this.uniformLoginUserControl1.Size = new System.Drawing.Size(640, 450);
            this.uniformLoginUserControl1.TabIndex = 0;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.uniformLoginUserControl1);
            this.Name = "LoginUserControl";
            this.Size = new System.Drawing.Size(640, 450);
            this.ResumeLayout(false);
        }

        #region 初始化
        /// <summary>
        /// 初始化登录界面。
        /// </summary>
        /// <param name="dataLayer">数据访问层。</param>
        /// <param name="registryKey">本地存储账户信息的键。</param>
        /// <param name="autoLogin">是否自动登录。</param>
        /// <param name="availableServerURL">备用服务器地址。</param>
        /// <param name="application_ExeName">当前登录应用程序。</param>
        /// <param name="application_Name">当前登录应用程序。</param>
        /// <param name="productVersion">当前登录应用程序版本。</param>
        /// <param name="image">显示图片。</param>
        public void Initialize(DataLayer dataLayer, string registryKey,bool autoLogin, string availableServerURL, string application_ExeName, string application_Name, string productVersion, Image image, bool isCanExit)
        {
            // With isCanExit the cancel link reads "返回". Until an attempt passes validation,
            // clicking it raises ExitBtnClick instead of cancelling the dialog.
            if (isCanExit)
            {
                uniformLoginUserControl1.linkLabelCancel.Text = "返回";
            }

            // myInit needs ParentForm, so the control must already be on a form. It also
            // subscribes the handlers and creates the worker, so calling Initialize again would
            // attach them a second time.
            myInit();
            //设置应用程序页面
            this.uniformLoginUserControl1.lblAppName.Text = string.Format("<div align='center'><b><font color='Black' size='14'>{0}</font></b><br/></div><div align='right' valign='bottom'><font color='green' size='14' face='Arial Black'><b><i>" + application_ExeName + "</i></b></font><font color='green' size='10'> V{1}&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</font></div>", application_Name, productVersion);

            //设置应用程序页面头图片
            this.uniformLoginUserControl1.pictureBox1.Image = image;

            // Stored before any PerformClick below runs, so an automatic login already sees the
            // data layer and the backup URL.
            m_DataLayer = dataLayer;
            c_RegistryKey = registryKey;
            _autoLogin = autoLogin;
            _availableServerURL = availableServerURL; //备用服务器地址。

            // Empty defaults mean a missing key, or an exception while reading, leaves the form
            // blank.
            String centertenantName = string.Empty;
            String centeruserName = string.Empty;
            string centerpassword = string.Empty;

            //程序启动读取注册表信息
            try
            {
                // OpenSubKey returns null when the key does not exist yet, for example on the
                // first run, and the fields then stay empty.
                RegistryKey myKey = Registry.CurrentUser.OpenSubKey(c_RegistryKey);
                if (myKey != null)
                {
                    centertenantName = (string)myKey.GetValue("CenterTenantName");

                    centeruserName = (string)myKey.GetValue("CenterUserName");
                    // A password is stored only when "remember" was ticked on the last successful
                    // login, because RunWorkerCompleted deletes it otherwise; it is decrypted with
                    // DataProtection.DESDeCode before being shown.
                    if (!string.IsNullOrEmpty((string)myKey.GetValue("CenterPassword")))
                    {
                        centerpassword = DataProtection.DESDeCode((string)myKey.GetValue("CenterPassword"));
                    }
                    myKey.Close();
                }
            }
            catch (Exception ex)
            {
                // A read failure is logged and the form simply opens without saved values.
                log.Error(null, ex);
            }

            //如果注册表中存在数据，设置在登录界面
            if (centeruserName != string.Empty)
            {
                // Fields are filled only when a user name was saved; the remember box is ticked
                // only if a password was also recovered.
                this.uniformLoginUserControl1.txtTenantName.Text = centertenantName;
                this.uniformLoginUserControl1.txtUserName.Text = centeruserName;
                if (centerpassword != string.Empty)
                {
                    this.uniformLoginUserControl1.txtPassword.Text = centerpassword;
                    this.uniformLoginUserControl1.cbRemember.Checked = true;
                }

                // Auto login needs both the autoLogin argument and a saved user name. PerformClick
                // sends the filled-in values through btnOK_Click, so the usual throttle and
                // empty-field checks still apply.
                if (_autoLogin)
                {
                    this.uniformLoginUserControl1.cbAutoLogin.Checked = true;
                    //登录
                    this.uniformLoginUserControl1.btnOK.PerformClick();
                }
                else
                {
                    this.uniformLoginUserControl1.cbAutoLogin.Checked = false;
                }
            }
            //组件获取焦点
            this.uniformLoginUserControl1.txtUserName.Focus();



        }

        /// <summary>
        /// 后台登录
        /// </summary>
        /// <param name="tenantName">租户名称。</param>
        /// <param name="userName">用户名。</param>
        /// <param name="password">密码。</param>
        public void LoginBackground(string tenantName, string userName, string password)
        {
            // Set before the click so that the completion handler reports with message boxes and
            // closes the form on failure.
            _isRunBackground = true;
            this.uniformLoginUserControl1.txtTenantName.Text = tenantName;
            this.uniformLoginUserControl1.txtUserName.Text = userName;
            this.uniformLoginUserControl1.txtPassword.Text = password;
            // Hides the host form by making it borderless, minimized and absent from the taskbar,
            // and shrinks the control to zero size, so the login runs with no visible UI.
            ParentForm.FormBorderStyle = FormBorderStyle.None;
            ParentForm.WindowState = FormWindowState.Minimized;
            ParentForm.ShowInTaskbar = false;
            Size = new Size();

            // Calls the handler directly with null arguments, taking the same throttle, validation
            // and worker path as a user click; Initialize must have run first because that path
            // uses myBbackgroundWorker.
            btnOK_Click(null, null);
        }

        private void myInit()
        {
            // Pressing Enter on the form triggers the login button.
            this.ParentForm.AcceptButton = this.uniformLoginUserControl1.btnOK;
            // Hides these entries, including the trial link, although its click handler is still
            // wired below.
            this.uniformLoginUserControl1.line3.Visible=false;
            this.uniformLoginUserControl1.linkLabelPersion.Visible = false;
            this.uniformLoginUserControl1.linkLabel4DemoLogin.Visible = false;//试用账户
            this.uniformLoginUserControl1.linkLabelCompany.LinkColor = System.Drawing.Color.Black;

            // These subscriptions are added on each myInit call; a second call would make each
            // click run its handler twice.
            this.uniformLoginUserControl1.btnOK.Click += new EventHandler(btnOK_Click);//登录按钮事件
            this.uniformLoginUserControl1.linkLabelCancel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelCancel_LinkClicked);//退出按钮事件
            this.uniformLoginUserControl1.linkLabelForgettPassWord.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelForgettPassWord_LinkClicked);//忘记密码
            this.uniformLoginUserControl1.linkLabelRegister.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelRegister_LinkClicked);//企业注册
            this.uniformLoginUserControl1.linkLabel4DemoLogin.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel4DemoLogin_LinkClicked);

            // The worker is created only here, so btnOK_Click cannot run before Initialize.
            InitializeComponentBackgroundWorker();
        }


        #endregion

        #region 登录按钮事件
        //登录按钮事件
        private void btnOK_Click(object sender, EventArgs e)
        {
            //关闭弹出提示框
            ToastNotification.Close(this);
            // After three completed attempts, the next click starts a five-minute lock. Example:
            // three failures leave loginCount at 3. A click at minute 0 stamps loginLockTime and
            // is refused, and clicks before minute 5 are refused too. The first click after that
            // clears both values and proceeds.
            if (loginCount >= 3)
            {
                if (loginLockTime == DateTime.MinValue) loginLockTime = DateTime.Now;
                if (DateTime.Now - loginLockTime < new TimeSpan(0, 5, 0))
                {
                    Velnera.Utils.MyMessageBox.ShowToastNotificationAddIcon(this, "您频繁操作登录，请五分钟后再次登录！");
                    return;
                }
                loginCount = 0;
                loginLockTime = DateTime.MinValue;
            }

            // Fields are trimmed in place, so surrounding spaces are dropped from what is sent and
            // from what is later stored in the registry.
            this.uniformLoginUserControl1.txtTenantName.Text = this.uniformLoginUserControl1.txtTenantName.Text.Trim();
            this.uniformLoginUserControl1.txtUserName.Text = this.uniformLoginUserControl1.txtUserName.Text.Trim();
            this.uniformLoginUserControl1.txtPassword.Text = this.uniformLoginUserControl1.txtPassword.Text.Trim();

            //验证网络
            if (!API.IsConnected())
            {
                // Connectivity is checked before the empty-field check, so with no network the
                // user sees the connection error even on a blank form.
                MyMessageBox.MessageBoxShowError(this, CommonDefine.ConnectionFailure);
                return;
            }

            //如果租户名称、用户名和密码为空返回
            if (this.uniformLoginUserControl1.txtTenantName.Text == string.Empty || this.uniformLoginUserControl1.txtUserName.Text == string.Empty || this.uniformLoginUserControl1.txtPassword.Text == string.Empty)
            {
                // Empty submissions return before the worker starts, so they never reach the
                // loginCount increment.
                Velnera.Utils.MyMessageBox.ShowToastNotificationAddIcon(this, "请输入登录信息！");
                return;
            }

            //关闭登录画面时显示关闭图标
            uniformLoginUserControl1.linkLabelCancel.Text = "关闭";

            // The current member is replaced with a fresh MemberDTO before the busy check, so a
            // click that only cancels also resets it.
            m_DataLayer.CurrentMemberDTO = new MemberDTO();
            // Cleared so the host dialog keeps no result from an earlier pass while this attempt
            // runs.
            this.ParentForm.DialogResult = DialogResult.None;

            //第二次登录
            if (myBbackgroundWorker.IsBusy)
            {
                // A click while the worker is busy acts as cancel. Because the worker supports
                // cancellation, CancelAsync is requested and the UI thread pumps messages until
                // the worker stops.
                if (myBbackgroundWorker.WorkerSupportsCancellation == true)
                {
                    myBbackgroundWorker.CancelAsync();
                    // DoWork checks CancellationPending only before calling Login, so this loop
                    // lasts until Login returns. The caption is set back to "登录" inside the loop,
                    // so RunWorkerCompleted, which runs during DoEvents, hits its caption guard
                    // and discards the result; a cancelled attempt neither logs in nor counts
                    // toward loginCount.
                    do
                    {
                       Application.DoEvents();
                       this.uniformLoginUserControl1.btnOK.Text = "登录";
                       this.uniformLoginUserControl1.btnOK.Enabled = false;
                       this.Cursor = Cursors.Arrow;
                       this.uniformLoginUserControl1.circularProgress1.IsRunning = false;
                       this.uniformLoginUserControl1.circularProgress1.Visible = false;
                    }
                    while (myBbackgroundWorker.IsBusy);
                    // Re-enabled only once the worker is no longer busy, so a new attempt cannot
                    // overlap the one being cancelled.
                    this.uniformLoginUserControl1.btnOK.Enabled = true;
                }
                // The cancel click ends here; the user must click again to start a new attempt.
                return;
            }

            //非第二次登录
            this.uniformLoginUserControl1.btnOK.Text = "取消";
            // The control shows a wait cursor, but the button keeps the arrow because it now
            // serves as the cancel button.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor; //设置全局鼠标状态
            uniformLoginUserControl1.btnOK.Cursor = System.Windows.Forms.Cursors.Arrow;//设置按钮的鼠标状态为“箭头”。
            if (this.uniformLoginUserControl1.txtUserName.Text.Trim() != string.Empty && this.uniformLoginUserControl1.txtPassword.Text.Trim() != string.Empty)
            {
                // The progress indicator runs until RunWorkerCompleted or a cancel stops it. The
                // three values are copied into an array for the worker, so DoWork never reads the
                // text boxes from its background thread.
                this.uniformLoginUserControl1.circularProgress1.IsRunning = true;
                this.uniformLoginUserControl1.circularProgress1.Visible = true;
                //开始线程
                myBbackgroundWorker.RunWorkerAsync(new string[] { this.uniformLoginUserControl1.txtTenantName.Text, this.uniformLoginUserControl1.txtUserName.Text, this.uniformLoginUserControl1.txtPassword.Text });
            }
            else
            {
                MyMessageBox.MessageBoxShowError(m_ResourceManager.GetString("Please_retype_your_information") + "\r\n\r\n" + m_ResourceManager.GetString("Please_re-type_your_information"));
            }
        }
        #endregion

        #region 退出按钮事件
        /// <summary>
        /// “退出”按钮事件。
        /// </summary>
        [Category("操作"), Browsable(true), Description("返回。")]
        public event EventHandler ExitBtnClick;

        //退出按钮事件
        private void linkLabelCancel_LinkClicked(object sender, EventArgs e)
        {
            // The form is closed before DialogResult is set. The "关闭" caption, set once an attempt
            // passes validation, marks the dialog as cancelled; any other caption raises
            // ExitBtnClick with null sender and arguments.
            this.ParentForm.Close();
            if (uniformLoginUserControl1.linkLabelCancel.Text == "关闭")
            {
                this.ParentForm.DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (ExitBtnClick != null) ExitBtnClick(null, null);
            }
        }
        #endregion

        #region 试用登录点击
        //试用登录点击,登录标示设置为个人使用
        private void linkLabel4DemoLogin_LinkClicked(object sender, EventArgs e)
        {
            // Clears the company flag, which is not set back in the shown code. From then on
            // DoWork substitutes an empty tenant, the register link passes false, and a successful
            // foreground login sets GlobalDefines.Is_individual.
            _isCompanyUser = false;
            this.uniformLoginUserControl1.txtUserName.Text = "demo";
            this.uniformLoginUserControl1.txtTenantName.Text = "";
            this.uniformLoginUserControl1.txtPassword.Text = "demo11";
            this.uniformLoginUserControl1.btnOK.PerformClick();//点击登录按钮
        }
        #endregion

        #region 注册点击
        //注册点击
        private void linkLabelRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the current company flag, which the trial link may have cleared.
            OtherUtils.OpenRegister(_isCompanyUser);
        }
        #endregion

        #region 忘记面面
        //忘记面面
        private void linkLabelForgettPassWord_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Handled entirely by OtherUtils; no state of this control changes.
            OtherUtils.OpenFindPassword();
        }
        #endregion

        //线程开始
        #region 线程开始

        private void InitializeComponentBackgroundWorker()
        {
            this.myBbackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.myBbackgroundWorker.WorkerReportsProgress = true;
            // Cancellation support is what lets the second-click path in btnOK_Click request
            // CancelAsync.
            this.myBbackgroundWorker.WorkerSupportsCancellation = true;
            // DoWork runs on a pool thread, while RunWorkerCompleted is raised back on the UI
            // thread, which is why the completion handler can touch controls and the form
            // directly.
            this.myBbackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.myBbackgroundWorker_DoWork);
            this.myBbackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.myBbackgroundWorker_RunWorkerCompleted);
            this.myBbackgroundWorker.ProgressChanged +=new ProgressChangedEventHandler(myBbackgroundWorker_ProgressChanged);
        }

        /// <summary>
        /// 登录。
        /// </summary>
        private BackgroundWorker myBbackgroundWorker;
        /// <summary>
        /// Written by DoWork on the worker thread and read by RunWorkerCompleted after the worker
        /// finishes; the outcome travels through this field rather than e.Result.
        /// </summary>
        private DataLayerResult dlResult;
        private void myBbackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any exception, whether from the argument cast or from inside Login, becomes
            // ServiceFailure, so the completion handler always has an outcome to switch on.
            try
            {
                BackgroundWorker myWorker = (BackgroundWorker)sender;
                // If cancellation is already pending, Login is skipped and dlResult keeps the
                // previous attempt's value, which the caption guard then discards.
                if (myWorker.CancellationPending != true)
                {
                    string[] loginArgs = (string[])e.Argument;
                    string tenantName;
                    // Individual users log in without a tenant, even if one is typed.
                    if (_isCompanyUser)
                    {
                        tenantName = loginArgs[0];
                    }
                    else
                        tenantName = "";

                    //登录时只传了租户名称、用户名和密码
                    dlResult = m_DataLayer.Login(tenantName, loginArgs[1], loginArgs[2]);
                }
            }
            catch { dlResult = DataLayerResult.ServiceFailure; }
        }

        private void myBbackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// 登录结果成功后发生。
        /// </summary>
        public event EventHandler LoginSuccess;

        /// <summary>
        /// 登录结果失败后发生，授权过期的情况下不会执行。
        /// </summary>
        public event EventHandler LoginFailure;

        /// <summary>
        /// The caption guard returns early for cancelled attempts, because the cancel path resets
        /// the caption to "登录" before this handler runs.
        /// </summary>
        private void myBbackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //验证线程是否为第二次登录情况
            if (this.uniformLoginUserControl1.btnOK.Text != "取消") return;

            this.uniformLoginUserControl1.circularProgress1.IsRunning = false;
            this.uniformLoginUserControl1.circularProgress1.Visible = false;
            this.Cursor = System.Windows.Forms.Cursors.Arrow; //全局鼠标状态
            // On success, loginCount is reset to 0, but the increment at the end still runs and
            // leaves it at 1 while the form closes.
            if (dlResult == DataLayerResult.Successed)
            {
                if (!_isRunBackground)
                {
                    //注册表写入租户名称、用户名和密码
                    try
                    {
                        // CreateSubKey opens the key, or creates it on the first successful login.
                        RegistryKey myKey = Registry.CurrentUser.CreateSubKey(c_RegistryKey);

                        myKey.SetValue("CenterTenantName", this.uniformLoginUserControl1.txtTenantName.Text);
                        myKey.SetValue("CenterUserName", this.uniformLoginUserControl1.txtUserName.Text);

                        if (this.uniformLoginUserControl1.cbRemember.Checked)
                        {
                            myKey.SetValue("CenterPassword", DataProtection.DESEnCode(this.uniformLoginUserControl1.txtPassword.Text));
                        }
                        else
                        {
                            // With remember unticked, any stored password is removed; passing
                            // false means no exception when none exists.
                            myKey.DeleteValue("CenterPassword", false);
                        }
                        myKey.Close();

                        //登陆成功进入具体的应用系统后，设置登录用户企业版和个人版标识
                        if (!_isCompanyUser)
                        {
                            // Set inside the try after the registry write, so it is skipped when a
                            // background login succeeds or when the write throws.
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

                if (LoginSuccess != null) LoginSuccess(null, null);
                loginCount = 0;
                // Setting DialogResult ends a ShowDialog call with OK, and Close also covers a
                // form shown without ShowDialog.
                this.ParentForm.DialogResult = DialogResult.OK;
                this.ParentForm.Close();
            }
            else
            {
                // Raised for every non-success result, before any message, with null sender and
                // arguments.
                if (LoginFailure != null) LoginFailure(null, null);
                this.uniformLoginUserControl1.txtUserName.Focus();
                // Background mode uses blocking message boxes because the form is hidden, then
                // closes the form with Cancel.
                if (_isRunBackground)
                {
                    //显示后台登录种种错误
                    switch (dlResult)
                    {
                        case DataLayerResult.ServiceFailure:
                            MyMessageBox.MessageBoxShowError(CommonDefine.ServiceFailure);
                            break;
                        case DataLayerResult.ConnectionFailure:
                            MyMessageBox.MessageBoxShowError(CommonDefine.ConnectionFailure);
                            // A Yes reruns btnOK_Click at once; the return skips the loginCount
                            // increment and the caption reset, so the retry is not counted and the
                            // new attempt sets the caption itself.
                            DialogResult dre = MyMessageBox.MessageBoxShowQuestion(true, "是否尝试再次登录？");
                            if (dre == DialogResult.Yes)
                            {
                                this.uniformLoginUserControl1.btnOK.PerformClick();
                                return;
                            }
                            break;
                        case DataLayerResult.AuthenticationFailure:
                            MyMessageBox.MessageBoxShowError(CommonDefine.AuthenticationFailure);
                            break;
                        case DataLayerResult.ExpiryDateFailure:
                            MyMessageBox.MessageBoxShowError(CommonDefine.ExpiryDateFailure);
                            break;
                        case DataLayerResult.MaxLgoinNumberFailure:
                            MyMessageBox.MessageBoxShowError(CommonDefine.MaxLgoinNumberFailure);
                            break;
                        case DataLayerResult.UserLocked:
                            MyMessageBox.MessageBoxShowError(CommonDefine.UserLocked);
                            break;
                        case DataLayerResult.OnlyUseSoft:
                            MyMessageBox.MessageBoxShowError(CommonDefine.OnlyUseSoft);
                            break;
                        case DataLayerResult.IncorrectDog:
                            MyMessageBox.MessageBoxShowError(CommonDefine.IncorrectDog);
                            break;
                        case DataLayerResult.NoAuthorization:
                            MyMessageBox.MessageBoxShowError(CommonDefine.NoAuthorization);
                            break;
                        case DataLayerResult.NoDog:
                            MyMessageBox.MessageBoxShowError(CommonDefine.NoDog);
                            break;
                        default:
                            // Unmapped results are split by a fresh connectivity check into a
                            // general error or a not-connected message.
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
                    // Every background failure, except an accepted retry, closes the form with
                    // Cancel.
                    this.ParentForm.DialogResult = DialogResult.Cancel;
                    this.ParentForm.Close();
                }
                else
                {
                    //显示在登录界面种种错误
                    switch (dlResult)
                    {
                        case DataLayerResult.ServiceFailure:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.ServiceFailure);
                            break;
                        case DataLayerResult.ConnectionFailure:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.ConnectionFailure);
                            // A backup server is offered only when one was passed to Initialize;
                            // accepting points the data layer at it and retries immediately.
                            if (!string.IsNullOrEmpty(_availableServerURL))
                            {
                                if (MyMessageBox.MessageBoxShowQuestion(true, "是否使用其他备用服务器登录？") == DialogResult.Yes)
                                {
                                    m_DataLayer.ResetServerURL(_availableServerURL);
                                    this.uniformLoginUserControl1.btnOK.PerformClick();
                                    return;
                                }
                            }
                            break;
                        case DataLayerResult.AuthenticationFailure:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.AuthenticationFailure);
                            break;
                        case DataLayerResult.ExpiryDateFailure:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.ExpiryDateFailure);
                            break;
                        case DataLayerResult.MaxLgoinNumberFailure:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.MaxLgoinNumberFailure);
                            break;
                        case DataLayerResult.UserLocked:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.UserLocked);
                            break;
                        case DataLayerResult.OnlyUseSoft:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.OnlyUseSoft);
                            break;
                        case DataLayerResult.IncorrectDog:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.IncorrectDog);
                            break;
                        case DataLayerResult.NoAuthorization:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.NoAuthorization);
                            break;
                        case DataLayerResult.NoDog:
                            MyMessageBox.ShowToastNotification(this, CommonDefine.NoDog);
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
                }
            }
            // Runs after both success and failure, unless a retry returned early, so each
            // completed attempt counts once toward the throttle.
            loginCount++;

            //设置登录按钮名称为登录
            this.uniformLoginUserControl1.btnOK.Text = "登录";
            // Resetting the caption and stopping the indicator restores the idle state; on success
            // the form is already closing.
            this.uniformLoginUserControl1.circularProgress1.IsRunning = false;
            this.uniformLoginUserControl1.circularProgress1.Visible = false;
        }
        #endregion
    }
}
