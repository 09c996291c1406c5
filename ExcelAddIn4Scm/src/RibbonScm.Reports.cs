/*
 * Handles the add-in's ribbon and context-menu actions: report generation, the component-selection
 * task pane, login and logout, and folder commands, plus a few worksheet helpers. The report
 * handlers share one sequence. Each checks that a workbook is open, shows a status-bar message and
 * raises the isPasteBOM and IsUpdataBackground flags. It then passes the active workbook to a new
 * ReportHelper, clears the flags and calls SetExcelStatusBarText to restore the saved status text.
 * Login outcomes go through AfterLogin or BeforeLogin(false), and OneWorkbook records which
 * workbook the task pane was last built for.
 */
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Velnera.Utils;
using NDde.Client;
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Common;
using log4net;
using ScmClient;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        /// <summary>
        /// Places the picture file at PicturePath so its top-left corner sits at the top-left of
        /// rng. Any failure is logged and swallowed, so the caller gets no signal that nothing was
        /// inserted.
        /// </summary>
        public void InsertPicture(Range rng, _Worksheet sheet, string PicturePath)
        {
            try
            {
                // For Office versions below 15 the target range is selected first, as the existing
                // comment explains; version 15 and later skip the selection.
                if ((int)Globals.ThisAddIn.OfficeVersion < 15)
                {
                    rng.Select(); //解决非Excel2013插入图片到指定位置Bug
                }
                // Range positions come back as COM objects, so they are converted to float to
                // match the AddPicture parameters.
                float left = Convert.ToSingle(rng.Left);
                float top = Convert.ToSingle(rng.Top);
                float width = Convert.ToSingle(rng.Width);
                float height = Convert.ToSingle(rng.Height);
                //将产品图片插入到表格里面的现有单元格里
                sheet.Shapes.AddPicture(PicturePath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, left, top, -1, -1);
            }
            catch (Exception ex)
            {
                // log is the shared logger of the partial class; errors here never reach the user.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Clears embedded shapes inside one cabinet's table block, hides that cabinet's header
        /// rows and writes the cabinet's price and cost price into the row of range.
        /// </summary>
        public void HiddenCabinetInforamtion(ProjectTreeDTO cabinetDTO, Project.Cabinet cabinet, Worksheet sheet, Range range)
        {
            //删除以前内嵌的元器件
            if (sheet.Shapes.Count > 0)
            {
                // Walks the 1-based Shapes collection from the end, because deleting an item
                // shifts the later indices down. A forward loop would skip the shape that moves
                // into a deleted slot.
                for (int i = sheet.Shapes.Count; i >= 1; i--)
                {
                    Shape shp = sheet.Shapes.Item(i);
                    // The bounds are inclusive. For example, with Table_Start 10 and Table_End 20,
                    // shapes anchored at rows 10 and 20 are deleted, while a shape at row 21
                    // stays.
                    if (shp.TopLeftCell.Row >= cabinet.Table_Start && shp.TopLeftCell.Row <= cabinet.Table_End)
                    {
                        shp.Delete();
                    }
                }
            }

            // The whole rows under the cabinet's named range are hidden, not just the cells of the
            // name.
            cabinet.TableName.RefersToRange.EntireRow.Hidden = true;//隐藏柜体表头信息
            // F_Price goes to priceColumn and CostPrice to price2Column, both on the first row of
            // range.
            sheet.Cells[range.Row, Project.FolderColumn.priceColumn].Value = cabinetDTO.F_Price;
            sheet.Cells[range.Row, Project.FolderColumn.price2Column].Value = cabinetDTO.CostPrice;
        }
        public bool IsValidRange(Worksheet worksheet, Range range)
        {
            return true;
        }
        /// <summary>
        /// Builds the report without cost figures. Unlike the two report handlers below it, this
        /// one fetches no DataSet and passes nothing to ReportHelper.
        /// </summary>
        public void buttonReportHidePrice_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // Records the user action under the report's label before any check, so it is logged
            // even when no workbook is open.
            Velnera.Common.UserActionLog.InsertUserActionLog("无成本报表", 1);

            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {

                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            Globals.ThisAddIn.Application.StatusBar = "正在准备生成...";
            // isPasteBOM and IsUpdataBackground stay raised only while the report runs. They are
            // cleared at the end of this method, after the ReportHelper call returns.
            isPasteBOM = true;
            // Leaves cell entry mode before the report reads the sheet, so an unfinished cell edit
            // does not interfere.
            ConfigCache._ExcelHelper.ResetEntryMode();
            IsUpdataBackground = true;//自动更新背景色
            ReportHelper reportHelper = new ReportHelper(Globals.ThisAddIn.Application.ActiveWorkbook);
            reportHelper.buttonReportHidePrice_Click();//报表生成，放在最后调用，如果在生成报表前调用，存在bug，报表生成失去列宽
            IsUpdataBackground = false;//自动更新背景色
            isPasteBOM = false;
            SetExcelStatusBarText();
        }

        /// <summary>
        /// Builds the internal review report from data fetched synchronously by GetSCMDATA_Sync.
        /// </summary>
        public void buttonReport_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            Velnera.Common.UserActionLog.InsertUserActionLog("内部审核报表", 1);

            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }

            isPasteBOM = true;
            ConfigCache._ExcelHelper.ResetEntryMode();
            IsUpdataBackground = true;//自动更新背景色
            Globals.ThisAddIn.Application.StatusBar = "正在准备生成...";
            // The DataSet is fetched before the ReportHelper is created and is passed straight
            // into report generation.
            DataSet set = GetSCMDATA_Sync();
            ReportHelper reportHelper = new ReportHelper(Globals.ThisAddIn.Application.ActiveWorkbook);
            reportHelper.buttonReport_Click(set);
            IsUpdataBackground = false;//自动更新背景色
            isPasteBOM = false;
            SetExcelStatusBarText();

        }

        /// <summary>
        /// Builds the client-facing report. Its flow matches buttonReport_Click except for the
        /// label logged and the ReportHelper method called.
        /// </summary>
        public void btnCustomReport_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            Velnera.Common.UserActionLog.InsertUserActionLog("甲方客户报表", 1);

            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }

            isPasteBOM = true;
            ConfigCache._ExcelHelper.ResetEntryMode();
            IsUpdataBackground = true;//自动更新背景色
            Globals.ThisAddIn.Application.StatusBar = "正在准备生成...";
            DataSet set = GetSCMDATA_Sync();
            ReportHelper reportHelper = new ReportHelper(Globals.ThisAddIn.Application.ActiveWorkbook);
            reportHelper.btnCustomReport_Click(set);
            IsUpdataBackground = false;//自动更新背景色
            isPasteBOM = false;
            SetExcelStatusBarText();
        }

        /// <summary>
        /// Builds the manufacturer report inside try/finally, so the status bar is restored on
        /// every exit path. That includes the early return when a cell is still being edited.
        /// </summary>
        public void btnManufacturerReport_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                Velnera.Utils.MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            Globals.ThisAddIn.Application.StatusBar = "正在准备生成...";
            try
            {
                ConfigCache._ExcelHelper.ResetEntryMode();

                // If Excel is still in edit mode after ResetEntryMode, the user is asked to commit
                // the model-spec cell by hand and the report is not built.
                if (ConfigCache._ExcelHelper.IsEdit())
                {
                    PrivUtilTools.MessageBoxShowWarning(this, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                    return;
                }
                ReportHelper reportHelper = new ReportHelper(Globals.ThisAddIn.Application.ActiveWorkbook);
                IsUpdataBackground = true;//自动更新背景色
                reportHelper.btnManufacturerReport_Click(ribbonControl);//报表生成，放在最后调用，如果在生成报表前调用，存在bug，报表生成失去列宽
                IsUpdataBackground = false;//自动更新背景色

                // ismodelSum and IsHideNoCabinet are reset only after a successful generation; the
                // catch path leaves them as they were.
                ismodelSum = false;
                IsHideNoCabinet = false;

            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Exceptions whose message equals this exact DateTime parse text are logged but
                // not shown. Every other exception also shows the edit-mode warning.
                if (!ex.Message.Equals("该字符串未被识别为有效的 DateTime。"))
                {

                    PrivUtilTools.MessageBoxShowWarning(this, "亲,请双击【型号规格】单元格，然后点击任意单元格保存后，再来试。此问题我们正在努力优化中...");
                }
                return;
            }
            finally
            {
                SetExcelStatusBarText();
            }

        }

        /// <summary>
        /// Closes the adjust-BOM form, but only when it exists and is visible. Cancel is never
        /// changed, so the close that raised this handler goes ahead.
        /// </summary>
        private void _frmAdjustBomByDistr_BeforeClose(ref bool Cancel)
        {
            if (_frmAdjustBomByDistr != null && _frmAdjustBomByDistr.Visible == true)
            {
                _frmAdjustBomByDistr.Close();
            }
        }

        #region 公共方法
        /// <summary>
        /// Closes the progress form held in ConfigCache and restores strStatusBarText. Any
        /// exception is swallowed, so this cleanup can be called on any path.
        /// </summary>
        public void SetExcelStatusBarText()
        {
            try
            {
                if (ConfigCache._ExcelHelper._progressBarForm2 != null)
                {
                    ConfigCache._ExcelHelper._progressBarForm2.Close();
                    // The reference is nulled after Close so a second call does not close the same
                    // form again.
                    ConfigCache._ExcelHelper._progressBarForm2 = null;
                }
                Globals.ThisAddIn.Application.StatusBar = strStatusBarText;
            }
            catch { }

        }

        /// <summary>
        /// Turns a 1-based column number into letters, producing one or two letters. For example,
        /// 27 gives firstNum (26/26)=1, i.e. 'A', and 27%26=1, i.e. 'A', so the result is "AA". 52
        /// gives 'A' and 52%26=0, which is remapped to 26, i.e. 'Z', so the result is "AZ". 26
        /// gives firstNum 0, so only 'Z' is returned.
        /// </summary>
        private string GetCharByNum(int number)
        {
            var result = "";
            var firstNum = (number - 1) / 26;
            var secondNum = number;
            if (firstNum > 0 && number != 26)
            {
                // Adding 64 maps 1..26 onto the ASCII codes of 'A'..'Z'.
                firstNum = firstNum + 64;
                char firstc = (char)firstNum;
                result = firstc.ToString();
                secondNum = number % 26;
                if (secondNum == 0)
                {
                    secondNum = 26;
                }
            }
            secondNum = secondNum + 64;
            char c = (char)secondNum;
            result = result + c;
            return result;
        }
        #endregion

        /// <summary>
        /// Rebuilds the selection task pane when the active workbook differs from OneWorkbook and
        /// Office is version 15 or later. Otherwise it only toggles the existing pane through
        /// _toggleDq123ProductControl.
        /// </summary>
        public void toggleDq123Product_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            Velnera.Common.UserActionLog.InsertUserActionLog("天下选型", 1);
            if (Globals.ThisAddIn.Application.ActiveWorkbook != OneWorkbook && (int)Globals.ThisAddIn.OfficeVersion >= 15)
            {
                try
                {
                    PrivUtilTools.SetApplicationCursorWait(true);
                    if (Globals.ThisAddIn._MyCustomTaskPane != null)
                    {
                        try
                        {
                            // The old pane is hidden before being replaced; a failure here is
                            // ignored so the rebuild can continue.
                            Globals.ThisAddIn._MyCustomTaskPane.Visible = false;
                        }
                        catch { }
                    }

                    // References to the previous child controls are dropped on both the tab
                    // control and its owner before a new UserTabControl replaces them.
                    if (_toggleDq123ProductControl.UserTabContol != null)
                    {
                        if (_toggleDq123ProductControl.UserTabContol.myProductControl1 != null)
                        {
                            _toggleDq123ProductControl.UserTabContol.myProductControl1 = null;
                            _toggleDq123ProductControl.MyProductControl = null;
                        }
                        if (_toggleDq123ProductControl.UserTabContol.cabinetControl1 != null)
                        {
                            _toggleDq123ProductControl.UserTabContol.cabinetControl1 = null;
                            _toggleDq123ProductControl.CabinetControl = null;
                        }
                        if (_toggleDq123ProductControl.UserTabContol.busControl1 != null)
                        {
                            _toggleDq123ProductControl.UserTabContol.busControl1 = null;
                            _toggleDq123ProductControl.BusControl = null;
                        }
                    }
                    Globals.ThisAddIn.HiddenPane("1");
                    // The new tab control is built from the current member's tenant, login,
                    // password and member ID; the remaining arguments are fixed literals.
                    _toggleDq123ProductControl.UserTabContol = new ScmClient.UserTabControl(m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID, m_DataLayer.CurrentMemberDTO.F_Login_ID, m_DataLayer.CurrentMemberDTO.F_Password, m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString(), 0, "", "", "");
                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.onFirstLoad -= new EventHandler(_toggleDq123ProductControl.dq123ProductControl1_onFirstLoad);
                    // Each handler is removed before it is added, so at most one subscription per
                    // handler exists on the control.
                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.onFirstLoad += new EventHandler(_toggleDq123ProductControl.dq123ProductControl1_onFirstLoad);
                    Globals.ThisAddIn._MyCustomTaskPane = ExcelDna.Integration.CustomUI.CustomTaskPaneFactory.CreateCustomTaskPane(_toggleDq123ProductControl.UserTabContol, "元件选型");
                    // The dock position is locked, and the pane opens 450 wide.
                    Globals.ThisAddIn._MyCustomTaskPane.DockPositionRestrict = ExcelDna.Integration.CustomUI.MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoChange;
                    Globals.ThisAddIn._MyCustomTaskPane.Width = 450;//默认宽度设置为450
                    Globals.ThisAddIn._MyCustomTaskPane.Visible = true;
                    _toggleDq123ProductControl.UserTabContol.Add += new EventHandler(_toggleDq123ProductControl.userTabContol_Add);
                    _toggleDq123ProductControl.UserTabContol.Replace += new EventHandler(_toggleDq123ProductControl.userTabContol_Replace);
                    _toggleDq123ProductControl.UserTabContol.NewMethod += new EventHandler(_toggleDq123ProductControl.myProductControl1_NewMethod);
                    _toggleDq123ProductControl.UserTabContol.EditMethod += new EventHandler(_toggleDq123ProductControl.myProductControl1_EditMethod);

                    _toggleDq123ProductControl._Dq123ProductControl = _toggleDq123ProductControl.UserTabContol.dq123ProductControl1;
                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.InsertExWinnerClick -= new EventHandler(_toggleDq123ProductControl._Dq123ProductControl_GridAddClick);
                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.InsertExWinnerClick += new EventHandler(_toggleDq123ProductControl._Dq123ProductControl_GridAddClick);
                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.ReplaceExWinnerClick -= new EventHandler(_toggleDq123ProductControl._Dq123ProductControl_GridReplaceClick);
                    _toggleDq123ProductControl.UserTabContol.dq123ProductControl1.ReplaceExWinnerClick += new EventHandler(_toggleDq123ProductControl._Dq123ProductControl_GridReplaceClick);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                finally
                {
                    PrivUtilTools.SetApplicationCursorWait(false);
                    // OneWorkbook is set in finally, even after a failed build. The next click in
                    // the same workbook therefore takes the toggle branch instead of rebuilding.
                    OneWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                }
            }
            else
            {
                _toggleDq123ProductControl.toggleDq123Product_Click();
            }
        }

        /// <summary>
        /// With autoLogin, this reads the stored tenant, user and password from the current user's
        /// registry key and attempts a login. Without it, the button either opens the login dialog
        /// or logs out, depending on its label.
        /// </summary>
        public void toggleButtonLogin_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl, bool autoLogin)
        {
            try
            {
                if (autoLogin)
                {
                    PrivUtilTools.SetApplicationCursorWait(true);

                    string tenantName = "";
                    string user = "";
                    string pwd = "";

                    try
                    {
                        RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ScmClient.Components.GlobalDefine.c_RegistryKey);
                        if (regKey != null)
                        {
                            tenantName = (string)regKey.GetValue("TenantName");
                            user = (string)regKey.GetValue("UserName");
                            pwd = (string)regKey.GetValue("Password");
                            regKey.Close();
                            // The stored password is decoded with DataProtection.DESDeCode only
                            // when present; an empty value is passed through as is.
                            if (!string.IsNullOrEmpty(pwd))
                            {
                                pwd = DataProtection.DESDeCode(pwd);
                            }
                        }
                    }
                    catch { }

                    // Auto-login runs only when a stored user name was found. With no registry key
                    // or no UserName value, the method goes straight to cursor reset and the Excel
                    // activation below.
                    if (user != "")
                    {

                        using (var form = new frmLogin(tenantName, user, pwd))
                        {
                            // The form's DialogResult is checked straight after construction,
                            // without ShowDialog. OK leads to AfterLogin.
                            if (DialogResult.OK == form.DialogResult)
                                AfterLogin();
                            else
                            {
                                //先停止自动登录
                                try
                                {
                                    RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ScmClient.Components.GlobalDefine.c_RegistryKey);
                                    if (regKey != null)
                                    {
                                        // On a failed auto-login the AutoLogin value is removed,
                                        // so the next start does not retry; false means a missing
                                        // value raises no error.
                                        regKey.DeleteValue("AutoLogin", false);
                                        regKey.Close();
                                    }
                                }
                                catch { }

                                BeforeLogin(false);

                            }
                        }
                    }
                    PrivUtilTools.SetApplicationCursorWait(false);
                    System.GC.Collect();

                    //调用DDE函数来处理登陆框前置问题.
                    DdeClient client = new DdeClient("EXCEL", "System");
                    // SetIgnoreRemoteRequests is called before the DDE connection to Excel's
                    // System topic. Executing [APP.Activate] then brings Excel back to the front
                    // after the login form.
                    ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                    client.Connect();
                    client.TryExecute("[APP.Activate]", 5);
                    client.Disconnect();
                }
                else
                {
                    // The button label decides the action: a label containing "登录" opens the login
                    // dialog, anything else is treated as logout.
                    if (GetButton_Label("toggleButtonLogin").IndexOf("登录") > -1)
                    {
                        using (frmLogin _frmLogin = new frmLogin())
                        {
                            // The outcome is handled in FormClosed: OK calls AfterLogin, and any
                            // other result calls BeforeLogin(false).
                            _frmLogin.FormClosed +=
                                new FormClosedEventHandler(delegate(Object sender, FormClosedEventArgs e)
                                {
                                    if (DialogResult.OK == _frmLogin.DialogResult)
                                        AfterLogin();
                                    else BeforeLogin(false);
                                });

                            _frmLogin.ShowDialog();
                        }

                        return;
                    }

                    // Logout happens only when the user answers Yes to the confirmation.
                    if (MyMessageBox.MessageBoxShowQuestion(true, "您确定要退出吗？") == System.Windows.Forms.DialogResult.Yes)
                        BeforeLogin(false);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Besides logging, the exception text is recorded through InsertBugInfoCollect
                // with code 15, and the wait cursor is cleared in case it was left on.
                m_DataLayer.m_DataLayer.InsertBugInfoCollect(15, ex.ToString());
                PrivUtilTools.SetApplicationCursorWait(false);
            }


        }

        #region 右键菜单
        /// <summary>
        /// 增加文件夹
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnAddFolder_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Context-menu entries forward to the ribbon handlers with a null control. The
            // add-folder call also passes true.
            buttonAddFolder_Click(null,true);
        }
        /// <summary>
        /// 编辑文件夹
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnEditFolder_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            buttonEditFolder_Click(null);
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        public void commandBarbtnDeleteFolder_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            buttonDelFolder_Click(null);
        }
        #endregion
    }

}
