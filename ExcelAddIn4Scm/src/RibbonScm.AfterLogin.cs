using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ExcelAddIn4Scm.Adjust;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Velnera.Common;
using Velnera.Utils;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region 工程数据（SCMDATA）

        /// <summary>
        /// 各工作簿的工程数据，按工作簿全路径缓存（CommonClass.GetSCMDATA2）
        /// </summary>
        public Dictionary<string, DataSet> SCMDATADic
        {
            get { return _SCMDATADic; }
        }

        /// <summary>
        /// 删除已关闭工作簿的工程数据缓存
        /// </summary>
        public void SCMDATADicClean()
        {
            // The cache is keyed by workbook FullName. The keys are copied first because entries
            // are removed while looping.
            List<string> workbooksName = new List<string>();
            foreach (Workbook workbook in Globals.ThisAddIn.Application.Workbooks)
            {
                workbooksName.Add(workbook.FullName);
            }
            foreach (string key in new List<string>(_SCMDATADic.Keys))
            {
                if (!workbooksName.Contains(key))
                {
                    _SCMDATADic.Remove(key);
                }
            }
        }

        public DataSet GetSCMDATA()
        {
            return CommonClass.GetSCMDATA2();
        }

        public DataSet GetSCMDATA(Workbook Wb)
        {
            return CommonClass.GetSCMDATA2(Wb);
        }

        public string GetSCMID(object Sh)
        {
            return CommonClass.GetSCMID(Sh);
        }

        public string GetSCMPROJECTID(object Sh)
        {
            return CommonClass.GetSCMPROJECTID(Sh);
        }

        public Worksheet GetProjectSheet(Workbook Wb)
        {
            return CommonClass.GetProjectSheet(Wb);
        }

        /// <summary>
        /// 保存前：同步项目信息表到工程数据，检查文件名中不允许的字符，把工程数据写回项目信息表的SCMDATA属性
        /// </summary>
        public void Application_WorkbookBeforeSave(Workbook Wb, bool SaveAsUI, ref bool Cancel)
        {
            Application_WorkbookBeforeSave(Wb, SaveAsUI, ref Cancel, null);
        }

        /// <summary>
        /// 同上；给出newPath时由插件把工作簿另存到该文件（Excel本身不再保存）
        /// </summary>
        public void Application_WorkbookBeforeSave(Workbook Wb, bool SaveAsUI, ref bool Cancel, string newPath)
        {
            // The add-in's own saves (CommonClass.OtherSaveWinnerFile) come back through here.
            if (!MyConfigCache.OtherSaveWinnerFile)
            {
                return;
            }
            // Nothing below runs when the flag is false.
            DataSet SCMDATA = GetSCMDATA_Sync(Wb);
            if (SCMDATA != null)
            {
                // A symbol not allowed in the name cancels the save.
                if (StringContainsSpecificSymbol(SCMDATA))
                {
                    Cancel = true;
                    return;
                }
                Worksheet projectSheet = CommonClass.GetProjectSheet(Wb);
                if (projectSheet != null)
                {
                    // The version is stamped before the XML is taken.
                    DataSetHelper.SetVersion(SCMDATA);
                    // Kept in the form it was found in: zipped when the sheet has SCMZIP.
                    bool zip = false;
                    CustomProperty data = null;
                    foreach (CustomProperty p in projectSheet.CustomProperties)
                    {
                        if (p.Name == "SCMZIP")
                        {
                            zip = true;
                        }
                        else if (p.Name == "SCMDATA")
                        {
                            data = p;
                        }
                    }
                    if (data != null)
                    {
                        // Only an existing SCMDATA property is updated; none is created here.
                        data.Value = zip ? ZipUtils.Compress(SCMDATA.GetXml()) : SCMDATA.GetXml();
                    }
                }
            }
            // This runs even when no project data was found. Excel's own save is cancelled, and
            // the add-in writes the workbook to newPath.
            if (!string.IsNullOrEmpty(newPath))
            {
                Cancel = true;
                CommonClass.OtherSaveWinnerFile(Wb, newPath, false);
            }
        }

        #endregion

        #region 登录后

        /// <summary>
        /// 登录成功后：可用的按钮、已登录图标和头像、公式定价标记、后台加载我的产品（智能输入）
        /// </summary>
        private void AfterLogin()
        {
            try
            {
                IsOnline = true;
                SetButton_Enabled("buttonNewWizard", true);
                SetButton_Enabled("buttonOpenFile", true);
                SetButton_Enabled("buttonMyFiles", true);
                SetButton_Enabled("buttonMySet", true);
                SetButton_Label("toggleButtonLogin", "退出\n");
                SetButton_SuperTip("toggleButtonLogin", "退出ExWinner");

                #region 已登录图标
                // The nickname is shown when it is set, otherwise the login ID.
                string name = string.IsNullOrEmpty(m_DataLayer.CurrentMemberDTO.F_NickName) ? m_DataLayer.CurrentMemberDTO.F_Login_ID : m_DataLayer.CurrentMemberDTO.F_NickName;
                SetButton_Label("menu_State__btn", name + "\n");
                SetButton_SuperTip("menu_State__btn", m_DataLayer.CurrentMemberDTO.F_Tenant_Name + "\n" + name);
                // userFilePath is cleared before a lookup and checked after it; empty means no
                // file was found.
                PrivUtilTools.userFilePath = "";
                if (!checkMyPictureFile())
                {
                    PrivUtilTools.GetWinnerFileAndType(m_DataLayer, null, "picture");
                }
                if (!string.IsNullOrEmpty(PrivUtilTools.userFilePath) && File.Exists(PrivUtilTools.userFilePath))
                {
                    // The image is read from a copy of the bytes, so the file is not left open by
                    // Image.
                    SetButton_Image("menu_State__btn", Image.FromStream(new MemoryStream(File.ReadAllBytes(PrivUtilTools.userFilePath))), false);
                }
                else
                {
                    SetButton_Image("menu_State__btn", ExcelAddIn4Scm.Properties.Resources.app_64, false);
                }
                // 我的设置：本地的，或云端备份的 MySetting.ini，都没有时用插件旁的
                PrivUtilTools.userFilePath = "";
                PrivUtilTools.GetWinnerFileAndType(m_DataLayer, "MySetting.ini", "MySetting");
                if (string.IsNullOrEmpty(PrivUtilTools.userFilePath))
                {
                    // Falls back to the settings file next to the add-in.
                    PrivUtilTools.userFilePath = PrivUtilTools.settingFile;
                }
                MyConfigCache.GetMyConfigCache();
                // 我的企业设置（工厂配置）：本地的，或云端备份的 MyFacSetting.ini
                PrivUtilTools.GetWinnerFileAndType(m_DataLayer, "MyFacSetting.ini", "MySetting");
                MyConfigCache.GetMyFacConfigCache();
                PrivUtilTools.userFilePath = "";
                SetButton_Visible("bt_user1", true);
                SetButton_Visible("bt_user2", true);
                SetButton_Visible("bt_user3", true);
                SetButton_Visible("bt_browse", true);
                #endregion

                UpdateFormula();
                LoadMyProducts();

                // Project buttons are enabled only when a project is open.
                if (SCMData.GetSCMDATA() != null)
                {
                    SetMenuEnable(true);
                }
                CommonClass.SetMenuVisible();
                strStatusBarText = "就绪";
                SetExcelStatusBarText();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 后台加载我的产品型号，作为智能输入的候选
        /// </summary>
        private void LoadMyProducts()
        {
            // Any earlier worker is unloaded first, and only the current worker clears
            // isLoadMyProducts when it finishes.
            UnloadMyBackgroundWorker();
            isLoadMyProducts = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += delegate (object sender, DoWorkEventArgs e)
            {
                e.Result = m_DataLayer.GetFactoryProductAllModelAndProducer();
                e.Cancel = worker.CancellationPending;
            };
            worker.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs e)
            {
                // Error and Cancelled are tested before e.Result is read, because reading Result
                // of a faulted or cancelled run throws.
                if (e.Error != null)
                {
                    log.Error(e.Error);
                }
                else if (!e.Cancelled && (DataLayerResult)e.Result == DataLayerResult.Success && m_DataLayer.DsFactoryProductAllModel.Tables.Count > 0)
                {
                    AutoCompleteHelper.DsFactoryProduct = m_DataLayer.DsFactoryProductAllModel;
                }
                if (myBackgroundWorker == worker)
                {
                    isLoadMyProducts = false;
                }
            };
            // The worker is recorded before it starts, so the completion check can tell it apart
            // from an older one.
            myBackgroundWorker = worker;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 需要登录并打开报价工程才能使用的按钮
        /// </summary>
        private static readonly string[] ProjectButtons = new string[]
        {
            "buttonReportHidePrice", "buttonReport", "btnCustomReport", "splitButton1",
            "toggleDq123Product", "btnUpdateAll2MyProduct",
            "bt_modelSum", "btnBomDistribution", "button3", "btnFormula", "button4", "ButFeeFormula",
            "buttonDwgGrillTool", "btnBatuData", "bt_MyTemplateNew", "buttonTreeProject", "buttonRepair"
        };

        /// <summary>
        /// 设置报价工程相关按钮是否可用（分类、箱柜按钮随选中单元格由ButtonControl2设置）
        /// </summary>
        public void SetMenuEnable(bool enable)
        {
            foreach (string id in ProjectButtons)
            {
                SetButton_Enabled(id, enable);
            }
        }

        /// <summary>
        /// 切换到插件的功能区页签
        /// </summary>
        public void SetRibbonActiveTab()
        {
            ExWinnerLoader.SetRibbonActiveTab();
        }

        /// <summary>
        /// 关闭远程调用（CAD扒图等）
        /// </summary>
        public void StopRemoting()
        {
            _Remoting.Stop();
        }

        #endregion

        #region 热键

        /// <summary>
        /// 热键对应的操作在配置文件的[HotKey]节中，如：Ctrl+Alt+N=新建工程
        /// </summary>
        private void myHotKey_HotKeyPressed(object sender, SmartHotKey.HotKeyEventArgs e)
        {
            // The [HotKey] value is parsed as an enum name; a missing or unknown name does
            // nothing. A number also parses, and one with no case below does nothing.
            HotKeyOperation operation;
            if (!Enum.TryParse(PrivUtilTools.getConfigFileValue("HotKey", e.HotKey), out operation))
            {
                return;
            }
            try
            {
                switch (operation)
                {
                    case HotKeyOperation.新建工程:
                        buttonNewWizard_Click(null);
                        break;
                    case HotKeyOperation.新建分类:
                        buttonAddFolder_Click(null, true);
                        break;
                    case HotKeyOperation.新建箱柜:
                        buttonAddCabinet_Click(null);
                        break;
                    case HotKeyOperation.录入元件:
                        toggleDq123Product_Click(null);
                        break;
                    case HotKeyOperation.编辑分类:
                        buttonEditFolder_Click(null);
                        break;
                    case HotKeyOperation.编辑箱柜:
                        buttonEditCabinet_Click(null);
                        break;
                    case HotKeyOperation.剪切元件:
                        buttonCutBOM_Click(null);
                        break;
                    case HotKeyOperation.复制元件:
                        buttonCopyBOM_Click(null);
                        break;
                    case HotKeyOperation.插入复制的元件:
                        buttonPasteBOM_Click(null);
                        break;
                    case HotKeyOperation.删除分类:
                        buttonDelFolder_Click(null);
                        break;
                    case HotKeyOperation.删除箱柜:
                        buttonDelCabinet_Click(null);
                        break;
                    case HotKeyOperation.删除元件:
                        buttonDeleteBOM_Click(null);
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// 测试工作表能否在后台线程中读取：在后台线程读取活动表单元格100次，成功的次数记入
        /// ConfigCache.WorksheetUseInThread（全部成功才使用多线程，见CanWorksheetUseInThread）
        /// </summary>
        public void TestWorksheetUseInThread()
        {
            // The count is written by the thread; a run that has not ended within 5 seconds counts
            // as 0. A failure on the 37th read leaves 36, and no active worksheet leaves 0.
            Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            int count = 0;
            if (sheet != null)
            {
                Thread thread = new Thread(delegate ()
                {
                    try
                    {
                        for (int i = 0; i < 100; i++)
                        {
                            object value = ((Range)sheet.Cells[i + 1, 1]).Value2;
                            count++;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Debug(ex);
                    }
                });
                thread.Start();
                if (!thread.Join(5000))
                {
                    count = 0;
                }
            }
            ConfigCache.WorksheetUseInThread = count;
        }

        #region 元件汇总调价、元件分布调价

        /// <summary>
        /// 元件汇总调价
        /// </summary>
        public void bt_modelSum_Click(IRibbonControl ribbonControl)
        {
            // BeforeClose is removed before it is added, so the workbook keeps a single handler
            // when the window is opened again.
            UserActionLog.InsertUserActionLog("元件汇总调价", 1);
            Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            if (workbook == null || SCMData.GetSCMDATA(workbook) == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            ConfigCache._ExcelHelper.ResetEntryMode();
            // One window per project workbook: a window of another workbook is closed first.
            if (_frmAdjustBomProjectClass != null && !_frmAdjustBomProjectClass.IsDisposed && _frmAdjustBomProjectClass.Visible)
            {
                if (_frmAdjustBomProjectClass._projectWorkbook == workbook)
                {
                    _frmAdjustBomProjectClass.WindowState = FormWindowState.Normal;
                    _frmAdjustBomProjectClass.Activate();
                    return;
                }
                _frmAdjustBomProjectClass.Close();
            }
            _frmAdjustBomProjectClass = new frmAdjustBomProjectClass(true);
            _frmAdjustBomProjectClass._projectWorkbook = workbook;
            workbook.BeforeClose -= _projectWorkbook_BeforeClose;
            workbook.BeforeClose += _projectWorkbook_BeforeClose;
            _frmAdjustBomProjectClass.StartPosition = FormStartPosition.CenterScreen;
            // The window is owned by Excel's main window, so it stays above Excel.
            _frmAdjustBomProjectClass.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
        }

        /// <summary>
        /// 元件分布调价
        /// </summary>
        public void btnBomDistribution_Click(IRibbonControl ribbonControl)
        {
            UserActionLog.InsertUserActionLog("元件分布调价", 1);
            Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            if (workbook == null || SCMData.GetSCMDATA(workbook) == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            ConfigCache._ExcelHelper.ResetEntryMode();
            // This window is reused whichever workbook is active, unlike the summary window.
            if (_frmAdjustBomByDistr != null && !_frmAdjustBomByDistr.IsDisposed && _frmAdjustBomByDistr.Visible)
            {
                _frmAdjustBomByDistr.WindowState = FormWindowState.Normal;
                _frmAdjustBomByDistr.Activate();
                return;
            }
            _frmAdjustBomByDistr = new frmAdjustBomByDistr();
            workbook.BeforeClose -= _frmAdjustBomByDistr_BeforeClose;
            workbook.BeforeClose += _frmAdjustBomByDistr_BeforeClose;
            _frmAdjustBomByDistr.StartPosition = FormStartPosition.CenterScreen;
            _frmAdjustBomByDistr.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
        }

        #endregion
    }
}
