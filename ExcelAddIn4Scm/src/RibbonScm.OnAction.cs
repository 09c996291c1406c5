/*
 * Handles the add-in's ribbon: one callback routes each button click to its handler, and the rest
 * of the code keeps the shared ribbon and Excel state behind those handlers. Records of copied
 * BOM, cabinet and folder areas are held in three fields, and setting any one of them clears the
 * other two. IsUpdataBackground is a switch used around long operations: turning it on suspends
 * screen updating and automatic calculation, and turning it off refreshes the project tree,
 * restores calculation, re-marks pasted areas and restores the display. BeforeLogin and
 * Dispose4Loginout reset the ribbon, cached product controls and open forms when the user logs in
 * again. UpdateFormula marks which pricing button is active, and checkMyPictureFile finds the
 * member's picture file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using ExcelAddIn4Scm.Components;

using AdjustPriceControl;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Adjust;
using ExcelAddIn4Scm.Project;
using log4net;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {

        #region Set_Control
        /// <summary>
        /// Forwards to ExWinnerLoader through dynamic dispatch, so the target method is resolved at
        /// run time; if that object has no matching member, a RuntimeBinderException is thrown at
        /// the call instead of a compile error.
        /// </summary>
        public void SetButton_Label(string ControlID, string text)
        {
            ((dynamic)ExWinnerLoader).SetButton_Label(ControlID, text);
        }
        /// <summary>
        /// Same runtime-bound forwarding as SetButton_Label; isInitialize is passed through
        /// unchanged, and callers here pass false.
        /// </summary>
        public void SetButton_Image(string ControlID, System.Drawing.Image image, bool isInitialize)
        {
            ((dynamic)ExWinnerLoader).SetButton_Image(ControlID, image, isInitialize);
        }
        /// <summary>
        /// Runtime-bound forwarding for tooltip text; newlines in the text are passed as they are.
        /// </summary>
        public void SetButton_SuperTip(string ControlID, string text)
        {
            ((dynamic)ExWinnerLoader).SetButton_SuperTip(ControlID, text);
        }
        #endregion

        #region tabCommand 和group处理
        /// <summary>
        /// Single ribbon callback for these controls; it dispatches on ribbonControl.Id, and an Id
        /// matching no case does nothing apart from setting and clearing the wait cursor.
        /// </summary>
        public void onAction(IRibbonControl ribbonControl)
        {
            try
            {
                // The wait cursor is set before any handler runs, and the finally block clears it
                // even when a handler throws.
                PrivUtilTools.SetApplicationCursorWait(true);
                switch (ribbonControl.Id)
                {
                    // This Id has a double underscore; "menu_State_btn" further down has a single
                    // underscore and goes to bt_qq_Click instead.
                    case "menu_State__btn":
                        menu_State_Click(ribbonControl);
                        break;
                    #region 最近产品型号 3个
                    // Each of the three recent-item buttons has its own handler.
                    case "bt_user3":
                        bt_user3_Click(ribbonControl);
                        break;
                    case "bt_user2":
                        bt_user2_Click(ribbonControl);
                        break;
                    case "bt_user1":
                        bt_user1_Click(ribbonControl);
                        break;
                    #endregion
                    case "bt_browse":
                        bt_browse_Click(ribbonControl);
                        break;
                    case "toggleButtonLogin":
                        // The login toggle passes false as the handler's second argument.
                        toggleButtonLogin_Click(ribbonControl, false);
                        break;
                    case "buttonOpenFile":
                        buttonOpenFile_Click(ribbonControl);
                        break;
                    case "buttonMyFiles":
                        buttonMyFiles_Click(ribbonControl);
                        break;
                    case "buttonNewWizard":
                        buttonNewWizard_Click(ribbonControl);
                        break;
                    // The folder menu's main button and the add-folder item both call the same
                    // handler with true.
                    case "buttonMenuFolder__btn":
                        buttonAddFolder_Click(ribbonControl, true);
                        break;
                    case "buttonAddFolder":
                        buttonAddFolder_Click(ribbonControl, true);
                        break;
                    case "buttonEditFolder":
                        buttonEditFolder_Click(ribbonControl);
                        break;
                    case "buttonCopyFolder":
                        buttonCopyFolder_Click(ribbonControl);
                        break;
                    case "buttonPasteFolder":
                        buttonPasteFolder_Click(ribbonControl);
                        break;
                    case "buttonDelFolder":
                        buttonDelFolder_Click(ribbonControl);
                        break;
                    // The cabinet menu's main button runs the same action as the add-cabinet item.
                    case "buttonMenuCabinet__btn":
                        buttonAddCabinet_Click(ribbonControl);
                        break;
                    case "buttonAddCabinet":
                        buttonAddCabinet_Click(ribbonControl);
                        break;
                    case "buttonEditCabinet":
                        buttonEditCabinet_Click(ribbonControl);
                        break;
                    case "buttonCutCabinet":
                        buttonCutCabinet_Click(ribbonControl);
                        break;
                    case "buttonCopyCabinet":
                        buttonCopyCabinet_Click(ribbonControl);
                        break;
                    case "buttonPasteCabinet":
                        buttonPasteCabinet_Click(ribbonControl);
                        break;
                    case "buttonDelCabinet":
                        buttonDelCabinet_Click(ribbonControl);
                        break;
                    // The main button and its sub variant share one handler.
                    case "toggleDq123Product__btn":
                    case "toggleDq123Product__btn_sub":
                        toggleDq123Product_Click(ribbonControl);
                        break;
                    #region 产品选型
                    case "btnUpdateAll2MyProduct":
                        btnUpdateAll2MyProduct_Click(ribbonControl);
                        break;
                    #endregion
                    #region 智能报价

                    case "bt_modelSum":
                        bt_modelSum_Click(ribbonControl);
                        break;

                    #region  成本测算按钮点击事件
                    case "btnBomDistribution":
                        btnBomDistribution_Click(ribbonControl);// 成本测算按钮
                        break;
                    case "button3":
                        button3_Click(ribbonControl);//成本定价按钮
                        break;
                    case "btnFormula":
                        btnFormula_Click(ribbonControl);//公式法定价
                        break;
                    // Control "button4" goes to the project-fee handler; UpdateFormula puts the
                    // key image on either this button or "btnFormula" to show which pricing mode
                    // is in use.
                    case "button4":
                        BtnAddProjectFee_Click(ribbonControl);
                        break;
                    case "ButFeeFormula":
                        ButFeeFormula_Click(ribbonControl);
                        break;
                    case "buttonUndoAdjustFee":
                        buttonUndoAdjustFee_Click(ribbonControl);
                        break;
                    #endregion

                    #region 构建BOM按钮
                    case "btnCustomReport":
                        btnCustomReport_Click(ribbonControl);
                        break;
                    case "buttonReportHidePrice":
                        buttonReportHidePrice_Click(ribbonControl);
                        break;
                    case "buttonReport":
                        buttonReport_Click(ribbonControl);
                        break;
                    // All four report Ids go to one handler, which receives the control, so the
                    // clicked Id is still available to it.
                    case "SummaryBomByManufacturer":
                        btnManufacturerReport_Click(ribbonControl);
                        break;
                    case "SummaryBomByName":
                        btnManufacturerReport_Click(ribbonControl);
                        break;
                    case "SummaryBomByNumber":
                        btnManufacturerReport_Click(ribbonControl);
                        break;
                    case "CabinetConfigList":
                        btnManufacturerReport_Click(ribbonControl);
                        break;
                    #endregion
                    #endregion
                    // Both variants of the drawing tool button share one handler.
                    case "buttonDwgGrillTool__btn":
                    case "buttonDwgGrillTool__btn__sub":
                        buttonDwgGrillTool_Click(ribbonControl);
                        break;
                    case "btnBatuData":
                        btnBatuData_Click(ribbonControl);
                        break;
                    case "bt_MyTemplateNew":
                        bt_MyTemplateNew_Click(ribbonControl);
                        break;
                    case "buttonTreeProject":
                        buttonTreeProject_Click(ribbonControl);
                        break;
                    case "buttonRepair":
                        buttonRepair_Click(ribbonControl);
                        break;
                    case "buttonQQ":
                        buttonQQ_Click(ribbonControl);
                        break;
                    case "buttonHelp":
                        buttonHelp_Click(ribbonControl);
                        break;
                    case "buttonURL":
                        buttonURL_Click(ribbonControl);
                        break;
                    case "buttonMySet":
                        buttonMySet_Click(ribbonControl);
                        break;
                    case "bt_sina_weibo":
                        bt_sina_weibo_Click(ribbonControl);
                        break;
                    case "bt_qq_weibo":
                        bt_qq_weibo_Click(ribbonControl);
                        break;
                    case "bt_qq_kongjian":
                        bt_qq_kongjian_Click(ribbonControl);
                        break;
                    case "menu_State_btn":
                        bt_qq_Click(ribbonControl);
                        break;
                    case "bt_qq":
                        bt_qq_Click(ribbonControl);
                        break;
                    case "bt_rr":
                        bt_rr_Click(ribbonControl);
                        break;
                    case "bt_share":
                        bt_share_Click(ribbonControl);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any handler are logged and not rethrown, so they never reach
                // Excel's ribbon callback.
                log.Error(ex);
            }
            finally
            {
                PrivUtilTools.SetApplicationCursorWait(false);
            }
        }

        #endregion
        /// <summary> 重置复制区域记录 </summary>
        private void resetCopiedAreas()
        {
            // All three records are cleared together, so at most one kind of copied area is
            // remembered.
            this._copiedBOMs = null;
            this._copiedCabinets = null;
            this._copiedFolders = null;
        }
        /// <summary> 记录复制的BOM区域Areas </summary>
        public Microsoft.Office.Interop.Excel.Areas CopiedBOMs
        {
            get { return this._copiedBOMs; }
            set
            {
                // Assigning any of the three Copied properties first clears all of them; after
                // CopiedBOMs = x, CopiedCabinets and CopiedFolders are null.
                resetCopiedAreas();
                this._copiedBOMs = value;
            }
        }
        /// <summary> 记录复制的机柜区域Areas </summary>
        public Microsoft.Office.Interop.Excel.Areas CopiedCabinets
        {
            get { return this._copiedCabinets; }
            set
            {
                resetCopiedAreas();
                this._copiedCabinets = value;
            }
        }
        /// <summary> 记录复制的报价文件夹区域Areas </summary>
        public Microsoft.Office.Interop.Excel.Areas CopiedFolders
        {
            get { return this._copiedFolders; }
            set
            {
                resetCopiedAreas();
                this._copiedFolders = value;
            }
        }
        /// <summary>
        /// 是否在后台执行插件中的方法，ActiveSheet的SelectionChange事件判断该属性，以防将SelectionChange下的方法也进行后台更新
        /// </summary>
        public bool IsUpdataBackground
        {
            get
            {
                return _isUpdataBackground;
            }
            set
            {
                // Setting the current value again returns early, so the Excel toggles, tree
                // refresh and paste bookkeeping run only on a real change.
                if (_isUpdataBackground == value)
                {
                    return;
                }
                _isUpdataBackground = value;
                if (_isUpdataBackground == true)
                {
                    try
                    {
                        /////////////////关闭屏幕刷新，加快运行//////////
                        Globals.ThisAddIn.Application.ScreenUpdating = false;
                        // Manual calculation stops recalculation while cells are written; it is
                        // set back to automatic when the flag goes false.
                        Globals.ThisAddIn.Application.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                    finally
                    {
                        // In finally, so the taskbar change and wait cursor still apply when
                        // setting ScreenUpdating or Calculation threw.
                        Globals.ThisAddIn.Application.ShowWindowsInTaskbar = false;
                        PrivUtilTools.SetApplicationCursorWait(true);
                    }

                }
                else
                {
                    try
                    {
                        // If the active sheet is not a Worksheet the cast throws; that is logged
                        // here, and the later restore steps still run because each step has its
                        // own try block.
                        Microsoft.Office.Interop.Excel.Worksheet activeSheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
                        // The tree is refreshed only when the active sheet has an SCM id or an SCM
                        // project id.
                        if (!string.IsNullOrEmpty(CommonClass.GetSCMID(activeSheet)) || !string.IsNullOrEmpty(CommonClass.GetSCMPROJECTID(activeSheet)))
                        {
                            ReflushTreeProject();
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                    // Calculation is restored in its own try block, so a tree refresh failure
                    // cannot leave Excel in manual mode.
                    try
                    {
                        Globals.ThisAddIn.Application.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                    try
                    {
                        // Copied-area records survive only a cabinet or folder paste. Example:
                        // PasteCabinetOpration true and PasteFolderOpration false keeps the
                        // records, calls SetAreasCppied(CopiedCabinets), then sets both flags back
                        // to false.
                        if (!PasteCabinetOpration && !PasteFolderOpration)
                        {
                            resetCopiedAreas();
                        }
                        if (PasteCabinetOpration)
                        {
                            SetAreasCppied(CopiedCabinets);
                        }
                        // Resetting the flags means the next end of background mode clears the
                        // records unless a new paste sets a flag again.
                        PasteCabinetOpration = false;
                        if (PasteFolderOpration)
                        {
                            SetAreasCppied(CopiedFolders);
                        }
                        PasteFolderOpration = false;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                    finally
                    {
                        // Screen updating, taskbar windows and the normal cursor are restored in
                        // finally, so the display comes back even after a failed paste step.
                        try
                        {
                            Globals.ThisAddIn.Application.ScreenUpdating = true;
                            Globals.ThisAddIn.Application.ShowWindowsInTaskbar = true;
                            PrivUtilTools.SetApplicationCursorWait(false);
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);
                        }
                    }
                }
            }
        }






        /// <summary>
        /// 从外购件类型中选择型号用到
        /// </summary>
        public ExcelAddIn4Scm.Components.toggleDq123ProductControl _toggleDq123ProductControl
        {
            get
            {
                // Key -1 is used when the Office version is below 15 or there is no active window;
                // all those cases share one control instance.
                int hwnd = -1;
                if ((int)Globals.ThisAddIn.OfficeVersion >= 15&&Globals.ThisAddIn.Application.ActiveWindow!=null)
                {
                    // From version 15 onward the key is the active window handle, so each window
                    // gets its own control.
                    hwnd = Globals.ThisAddIn.Application.ActiveWindow.Hwnd;
                }
                // The control is created on first access and cached, so this getter never returns
                // null.
                if (_toggleDq123ProductControlDic.ContainsKey(hwnd))
                {
                    return _toggleDq123ProductControlDic[hwnd];
                }
                toggleDq123ProductControl _toggleDq123ProductControl = new toggleDq123ProductControl();
                _toggleDq123ProductControlDic.Add(hwnd, _toggleDq123ProductControl);
                return _toggleDq123ProductControl;
            }
        }
        /// <summary>
        /// 登录前，准登录
        /// </summary>
        /// <param name="isFirst"></param>
        private void BeforeLogin(bool isFirst)
        {
            try
            {
                // The background worker is unloaded on every call, whether or not this is the
                // first login.
                UnloadMyBackgroundWorker();
                // 非第一次
                if (!isFirst)
                {
                    //工程明细左边树，使之重置
                    ConfigCache._ExcelHelper.ResetEntryMode();
                    //更新型号下拉菜单
                    AutoCompleteHelper.DsFactoryProduct = null;
                    // Both cached product-model data sets are set to null, so data from the
                    // previous session is not kept.
                    m_DataLayer.DsFactoryProductAllModel = null;
                    //设置一些按钮灰显不可用
                    CommonClass.SetTabButtonsDisabled();
                    //隐藏任务窗格
                    Globals.ThisAddIn.HiddenPane("2");//左边树
                    //设置菜单可显示
                    CommonClass.SetMenuVisible();
                    //释放脏东西
                    Dispose4Loginout();

                    // After the product data is cleared, the autocomplete handler runs again for
                    // the current sheet with a null range.
                    if (Globals.ThisAddIn.Application.ActiveSheet != null)
                    {
                        AutoCompleteHelper.Application_SheetSelectionChange(Globals.ThisAddIn.Application.ActiveSheet, null);
                    }
                    //正在中页签，改变图标
                    SetMenuEnable(false);

                    // The status text is reset to "ready" first and then written to Excel's status
                    // bar.
                    strStatusBarText = "就绪";
                    SetExcelStatusBarText();
                    #region 已登录图标
                    // The state button shows the offline label, and both tooltips ask the user to
                    // log in.
                    SetButton_Label("menu_State__btn", "离线\n");
                    SetButton_SuperTip("toggleButtonLogin", "登录ExWinner，\n开始报价之旅！");
                    SetButton_SuperTip("menu_State__btn", "登录ExWinner，\n开始报价之旅！");
                    // The picture path is cleared so the previous user's avatar path does not
                    // persist; checkMyPictureFile sets it again when a file is found.
                    PrivUtilTools.userFilePath = "";

                    // These calls pass false for isInitialize and hide the three recent-item
                    // buttons and the browse button.
                    SetButton_Image("menu_State__btn", ExcelAddIn4Scm.Properties.Resources.app_outline_64, false);
                    SetButton_Visible("bt_user1", false);
                    SetButton_Visible("bt_user2", false);
                    SetButton_Visible("bt_user3", false);
                    SetButton_Visible("bt_browse", false);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; the reset steps after the failing one are skipped.
                log.Error(ex);
            }
        }


        /// <summary>
        /// 更新公式选中状态
        /// </summary>
        private void UpdateFormula()
        {
            #region
            // Both flags hold 0 or 1. When IsFormLoad ends at 1, the key image goes on btnFormula;
            // when it stays at 0, the key goes on button4.
            int IsAddFlag = 0;
            int IsFormLoad = 0;
            List<FormulaGroup> _lstFormulaGroup = AdjustPriceControl.ProjectFeeHelper.GetFormulaGroupList();
            List<FormulaGroup> _lstFormulaGroup_AddX = AdjustPriceControl.ProjectFeeHelper.GetFormulaGroupList_AddX();
            // Groups with an empty or null IsFormula are set to "0" until the first group that has
            // a value, which sets IsAddFlag and stops the loop; groups before it have already been
            // changed.
            foreach (FormulaGroup _fg in _lstFormulaGroup)
            {
                if (_fg.IsFormula == "" || _fg.IsFormula == null)
                {
                    _fg.IsFormula = "0";
                    if (_fg.IsDefault == "1")
                    {
                        // Example: default group A has null IsFormula, so it becomes "0" and
                        // IsFormLoad becomes 1.
                        IsFormLoad = 1;
                    }
                }
                else
                {
                    IsAddFlag = 1;
                    break;
                }
            }
            // No group had an IsFormula value, so copies of the AddX groups whose IsFormula is "1"
            // are appended and the list is saved. Example: A and B become "0", and C from AddX is
            // added with "1".
            if (IsAddFlag == 0)
            {
                foreach (FormulaGroup _fgAdd in _lstFormulaGroup_AddX)
                {
                    if (_fgAdd.IsFormula == "1")
                    {
                        FormulaGroup _fgUpdate = new FormulaGroup()
                        {
                            DisplayOrder = _fgAdd.DisplayOrder,
                            Guid = _fgAdd.Guid,
                            IsDefault = _fgAdd.IsDefault,
                            Name = _fgAdd.Name,
                            IsFormula = _fgAdd.IsFormula,
                        };
                        _lstFormulaGroup.Add(_fgUpdate);
                    }
                }
                AdjustPriceControl.ProjectFeeHelper.SaveFormulaGroupList(_lstFormulaGroup);
            }
            else
            {
                // The default group is looked up in the list fetched again; if no group is
                // default, IsFormLoad keeps the value the loop gave it, which can already be 1.
                FormulaGroup _fgNow = AdjustPriceControl.ProjectFeeHelper.GetFormulaGroupList().Find(x => x.IsDefault == "1");
                if (_fgNow != null)
                {
                    if (_fgNow.IsFormula == "0")
                    {
                        IsFormLoad = 1;
                    }
                }
            }

            if (IsFormLoad == 0)//未使用公式定价
            {
                // Only one of the two buttons shows the key image; the other is cleared with null.
                SetButton_Image("button4", ExcelAddIn4Scm.Properties.Resources.key, false);
                SetButton_Image("btnFormula", null, false);
            }
            else//使用公式定价
            {
                SetButton_Image("btnFormula", ExcelAddIn4Scm.Properties.Resources.key, false);
                SetButton_Image("button4", null, false);
            }
            #endregion
        }
        /// <summary>
        /// 清理自定义窗体，用于重新登录
        /// </summary>
        private void Dispose4Loginout()
        {
            //清字典
            Globals.ThisAddIn._MyCustomTaskPaneDic.Clear();
            // Both task-pane dictionaries are emptied along with the product-control cache.
            Globals.ThisAddIn._MyProjectTreePaneDic.Clear();
            // Controls whose UserTabContol is null are skipped here but still removed by the Clear
            // call below.
            foreach (KeyValuePair<int, toggleDq123ProductControl> kvp in _toggleDq123ProductControlDic)
            {
                if (kvp.Value.UserTabContol != null)
                {
                    // The product control is disposed and its child references are dropped, so
                    // nothing keeps the old session's controls.
                    kvp.Value.Dq123ProductControl.Dispose();
                    kvp.Value.MyProductControl = null;
                    kvp.Value.UserTabContol = null;
                    kvp.Value.CabinetControl = null;
                    kvp.Value.BusControl = null;
                }
            }
            _toggleDq123ProductControlDic.Clear();
            //清理其他右侧任务窗口
            DisposeSomeForm();

            // IsOnline is set to false last, after all cached controls and forms are released.
            IsOnline = false;
        }

        private void DisposeSomeForm()
        {
            // Each form is closed, then disposed, then its field is set to null, so the next use
            // finds no old instance.
            if (_frmAdjustBomByDistr != null)
            {
                _frmAdjustBomByDistr.Close();
                _frmAdjustBomByDistr.Dispose();
                _frmAdjustBomByDistr = null;
            }
            //此处必须先close，否则在Dispose上处理会导致ItemCheckChanged里的事件报对象已销毁
            if (_frmMyFilesContainer != null)
            {
                _frmMyFilesContainer.Close();
                _frmMyFilesContainer.Dispose();
                _frmMyFilesContainer = null;
            }
            if (_frmAdjustBomOption != null)
            {
                _frmAdjustBomOption.Close();
                _frmAdjustBomOption.Dispose();
                _frmAdjustBomOption = null;
            }
            if (_frmAdjustBomProjectClass != null)
            {
                _frmAdjustBomProjectClass.Close();
                _frmAdjustBomProjectClass.Dispose();
                _frmAdjustBomProjectClass = null;
            }
            if (_frmMyTemplateNew != null)
            {
                // Only Dispose is called for this form.
                _frmMyTemplateNew.Dispose();
            }
        }

        /// <summary>
        /// 按文件名排序
        /// </summary>
        /// <param name="arrFi"></param>
        private void SortAsFileName(ref System.IO.FileInfo[] arrFi)
        {
            // An array with zero or one element is already in order.
            if (arrFi.Length <= 1)
            {
                return;
            }
            // string.CompareTo uses the current culture's comparison, so the order follows culture
            // rules and not raw character codes.
            Array.Sort(arrFi, delegate(FileInfo x, FileInfo y) { return x.Name.CompareTo(y.Name); });
        }
        private bool checkMyPictureFile()
        {
            // CurrentMemberDTO must be set, because the tenant and member ids build the path
            // userInfoPath/tenant/member/picture.
            string Tenant_ID = m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            string Member_ID = m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
            string fileNamePath = "";
            string fileNamePathTenant = Path.Combine(PrivUtilTools.userInfoPath, Tenant_ID);
            string fileNamePathMember = Path.Combine(fileNamePathTenant, Member_ID);
            string picturePath = Path.Combine(fileNamePathMember, "picture");
            fileNamePath = picturePath;
            if (Directory.Exists(fileNamePath))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(fileNamePath);
                // Only files whose name starts with "Person." are matched, whatever their
                // extension.
                FileInfo[] arrFi = dirInfo.GetFiles("Person.*");
                SortAsFileName(ref arrFi);
                // The loop returns on its first pass, so the first name in sort order wins; with
                // Person.jpg and Person.png, Person.jpg becomes userFilePath.
                for (int i = 0; i < arrFi.Length; i++)
                {
                    PrivUtilTools.userFilePath = arrFi[i].FullName;
                    return true;
                }
            }
            // Returns false when the folder is missing or holds no match, and leaves userFilePath
            // unchanged in that case.
            return false;
        }
    }
}
