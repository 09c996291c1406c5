using System;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region 加载与关闭

        /// <summary>
        /// 功能区加载（ExcelAddIn4Scm.dna的onLoad）：按钮状态、Excel事件和右键菜单，未登录状态
        /// </summary>
        public void onLoad(IRibbonUI ribbonUI)
        {
            ExWinnerLoader = new ExWinnerLoader(ribbonUI);
            MyInitExcelEvent();
            BeforeLogin(false);
        }

        /// <summary>
        /// Excel帮助类、右键菜单、按钮状态控制，订阅Excel事件（只做一次）
        /// </summary>
        private void MyInitExcelEvent()
        {
            if (HaveLoadMyInitExcelEvent)
            {
                return;
            }
            HaveLoadMyInitExcelEvent = true;
            ConfigCache._ExcelHelper = new ExcelHelper();
            _buttonControl = new ButtonControl();
            _buttonControl2 = new ButtonControl2();
            _buttonControl2.SetButtonEnabled(null, null);

            Application application = Globals.ThisAddIn.Application;
            application.WorkbookActivate += Application_WorkbookActivate;
            application.WorkbookBeforeSave += Application_WorkbookBeforeSave;
            application.WorkbookBeforeClose += Application_WorkbookBeforeClose;
            application.SheetActivate += Application_SheetActivate;
            application.SheetDeactivate += Application_SheetDeactivate;
            application.SheetSelectionChange += Application_SheetSelectionChange;
            application.SheetBeforeDoubleClick += Application_SheetBeforeDoubleClick;
            application.SheetBeforeRightClick += _buttonControl.Application_SheetBeforeRightClick;
            application.SheetChange += SheetChangeHelper.Application_SheetChange;
        }

        /// <summary>
        /// 工作簿关闭时：删除其工程数据缓存（同一文件再打开时重新读取），下次激活时释放窗体
        /// </summary>
        private void Application_WorkbookBeforeClose(Workbook Wb, ref bool Cancel)
        {
            isClosing = true;
            _SCMDATADic.Remove(Wb.FullName);
            ExcelAddIn4Scm.Project.SCMData.SCMDATADic.Remove(Wb.FullName);
        }

        /// <summary>
        /// Excel关闭插件时
        /// </summary>
        public override void OnBeginShutdown(ref Array custom)
        {
            OnBeginShutdown();
        }

        #endregion

        #region 功能区回调（状态见ExWinnerLoader）

        public bool getEnabled(IRibbonControl control)
        {
            return GetButton_Enabled(control.Id);
        }

        public bool getVisible(IRibbonControl control)
        {
            return ExWinnerLoader.GetButton_Visible(control.Id);
        }

        public string getLabel(IRibbonControl control)
        {
            return GetButton_Label(control.Id);
        }

        public System.Drawing.Image getImage(IRibbonControl control)
        {
            return ExWinnerLoader.GetButton_Image(control.Id);
        }

        public string getSupertip(IRibbonControl control)
        {
            return ExWinnerLoader.GetButton_SuperTip(control.Id);
        }

        #endregion
    }
}
