/*
 * Holds the Excel add-in's ribbon object as one static instance and wires its startup and
 * shutdown. The constructor shows a loading note in the status bar and hooks a domain-wide
 * exception handler. It then registers one JavaScript event object per browser-hosted form with
 * CefHelper, initialises the browser, registers the comma-separated hotkeys and reads the insert
 * mode; an exception stops the remaining steps and is shown in a message box. OnBeginShutdown
 * releases the background worker, forms, browser, Excel helper and remoting in that order. ExUndo
 * replays state saved in undoType, ExUndoData, ExUndoSelectRange and the product control's fields,
 * and the button methods forward to a dynamic loader object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelAddIn4Scm.Adjust;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Properties;
using ExcelAddIn4Scm.Wizard;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Velnera.Common;
using Velnera.Common.DTO;
using Velnera.Utils;
using Utils.cef;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using ExcelRange = Microsoft.Office.Interop.Excel.Range;
using SCM.Core.DTO;

namespace ExcelAddIn4Scm
{
    [ComVisible(true)]
    public partial class RibbonScm
    {
        /// <summary>
        /// Set by the constructor and used by OnBeginShutdown and ExUndo in place of this, so a
        /// second construction would replace the instance they act on.
        /// </summary>
        public static RibbonScm mInstance;

        public RibbonScm()
        {
            // Every step below shares one try, so an exception in any of them skips all later
            // steps (a failing CefHelper.Init leaves the hotkeys unregistered) and only its
            // message is shown.
            try
            {
                //执行前Excel底部会提示加载ExWinner
                strStatusBarText = @"ExWinner努力加载中......";
                // strStatusBarText is assigned first because SetExcelStatusBarText takes no
                // argument.
                SetExcelStatusBarText();

                // Reports exceptions that escape any thread; as with every UnhandledException
                // handler, it does not stop the process from terminating.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                // Must run before any Windows Forms control is created for the visual styles to
                // apply to it.
                System.Windows.Forms.Application.EnableVisualStyles();
                mInstance = this;

                //1.添加JS与C#的交互事件对象
                // The sign-in control (LoginUserControl2) is made of controls and shows no page.
                CefHelper.JsEventDic.Add("LoginUserControl2", new MainFrameEvent());
                // Each entry maps a form name to its JsEvent object; all are added ahead of
                // CefHelper.Init, so the handlers are in place when the browser is initialised.
                CefHelper.JsEventDic.Add("Dq123ProductControl", new ScmClient.Components.OtherUserControl.Dq123ProductControl.JsEvent());
                CefHelper.JsEventDic.Add("frmMyTemplateNew", new frmMyTemplateNew.JsEvent());
                CefHelper.JsEventDic.Add("frmTemplateViewPic", new frmTemplateViewPic.JsEvent());
                CefHelper.JsEventDic.Add("frmProjectFeeFormula", new frmProjectFeeFormula.JsEvent());
                CefHelper.JsEventDic.Add("frmNewWizard", new frmNewWizard2.JsEvent());
                CefHelper.JsEventDic.Add("frmCabinetInfo", new ExcelAddIn4Scm.frmCabinetInfo2.JsEvent());
                CefHelper.JsEventDic.Add("frmAdjustBomProjectClass", new frmAdjustBomProjectClass.JsEvent());
                CefHelper.JsEventDic.Add("frmAdjustBomByDistr", new frmAdjustBomByDistr.JsEvent());
                CefHelper.JsEventDic.Add("frmProjectCabinet", new frmProjectCabinet.JsEvent());
                CefHelper.JsEventDic.Add("frmAddPlanSet", new frmAddPlanSet.JsEvent());
                CefHelper.JsEventDic.Add("index", new index.JsEvent());

                //2.初始化浏览器控件
                CefHelper.Init();

                //3.热键设置
                myHotKey.RemoveAllKeys();
                // Existing keys are cleared and the handler attached before keys are added, so
                // each start begins from an empty key set.
                myHotKey.HotKeyPressed += myHotKey_HotKeyPressed;
                var hotkeys = PrivUtilTools.HotKeyList;
                if (hotkeys != "")
                {
                    // RemoveEmptyEntries drops blank items, so a list such as "a,,b," registers
                    // two keys.
                    var lisHotkeys = hotkeys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in lisHotkeys)
                    {
                        myHotKey.AddHotKey(item);
                    }
                }

                //4.设置插入模式
                UserActionLog.GetInsertDisjunctorState();
            }
            catch (Exception err)
            {
                MyMessageBox.MessageBoxShowError("错误：" + err.Message);
            }
        }

        /// <summary>
        /// The empty catch keeps a failure while showing or logging the error from raising a second
        /// exception inside the handler.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var err = e.ExceptionObject as Exception;
                MyMessageBox.MessageBoxShowError("错误：" + err.Message);
                log.Error(err);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The background worker is cancelled first, then forms are disposed, the browser is shut
        /// down and the shared Excel helper is disposed if set. Remoting stops last in its own try,
        /// so its error is logged on its own, while an error in an earlier step skips it.
        /// </summary>
        public void OnBeginShutdown()
        {
            try
            {
                UnloadMyBackgroundWorker();
                DisposeSomeForm();
                CefHelper.Shutdown();
                if (ConfigCache._ExcelHelper != null)
                    ConfigCache._ExcelHelper.Dispose();

                try
                {
                    //关闭远程调用
                    mInstance.StopRemoting();
                }
                catch (Exception err) { log.Error(err); }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        private object oMissing = Type.Missing;
        /// <summary>
        /// Field initialisers run before the constructor body, so m_DataLayer, _Remoting and
        /// myHotKey already exist when the constructor uses myHotKey.
        /// </summary>
        public DataLayer2 m_DataLayer = DataLayer2.getInstance(true, "", "", "", GlobalDefines.SoftwareSubmitFrom.Excel, "", ConfigCache.AppVersion);
        private Remoting _Remoting = new Remoting();
        private SmartHotKey.HotKey myHotKey = new SmartHotKey.HotKey();
        /// <summary>
        /// Declared dynamic, so calls on it are bound at run time and member names are not checked
        /// at compile time.
        /// </summary>
        private dynamic ExWinnerLoader;

        public List<CopyFolderClass> CopyFolderList = new List<CopyFolderClass>();
        private Dictionary<int, toggleDq123ProductControl> _toggleDq123ProductControlDic = new Dictionary<int, toggleDq123ProductControl>();
        public string Str4Is_individual = "";
        private string CurOpenFileName = "";
        private Dictionary<string, DataSet> _SCMDATADic = new Dictionary<string, DataSet>();
        public string addName = "";
        public string addSCMIDTMP = "";
        public List<BomDTO> bomSummaryList = new List<BomDTO>();
        private List<string> _ddeCommand = new List<string>();
        private bool IsExecute = true;
        private string _shareUrl = "http://www.software-download.example/download/exwinner.php";
        private string _shareTitle = "ExWinner报价软件-专为成套电气盘柜厂用户报价而生…";
        private string _shareDesc = "我正在用“示例ExWinner”做报价，如何快速搞定成套报价？分享给你…";
        private string _shareSum = "云端元件、典型方案拼接式报价，CAD扒图、调价，一切就这么简单…";
        private List<ProjectTemplateTreeDTO> _cabinetList = new List<ProjectTemplateTreeDTO>();

        private System.Data.DataTable dtManufacturer;
        private System.Data.DataTable dtSeries;
        private bool _isUpdataBackground;
        public ButtonControl _buttonControl;
        public ButtonControl2 _buttonControl2;
        public bool IsExWinnerFile;
        public bool IsOnline;
        private index _index;
        private bool HaveLoadMyInitExcelEvent;
        private Workbook globaltemplate;
        public frmAdjustBomByDistr _frmAdjustBomByDistr;
        public Workbook OneWorkbook;
        private bool IsCut;
        private System.ComponentModel.BackgroundWorker _bw;
        public frmProjectFeeFormula _frmProjectFeeFormula;
        public Workbook projectFeeFormulaWorkbook;
        private frmProjectFee _frmProjectFee;
        public Workbook projectFeeWorkbook;
        private frmAdjustBomByFormula _frmAdjustBomByFormula;
        public Workbook formulaWorkbook;
        private frmMyFilesContainer _frmMyFilesContainer;
        public frmAdjustBomProjectClass _frmAdjustBomProjectClass;
        private frmAdjustBomOption _frmAdjustBomOption;
        public Workbook AdjustBombook;
        public bool isPasteBOM;
        public bool IsDeleteElement;
        public frmProjectCabinet _frmProjectCabinet;
        public Workbook projectCabinetWorkbook;
        private Microsoft.Office.Interop.Excel.Range curRange;
        public bool IsBomCut;
        public int NeedScreenUpdating;
        public TreeProjectControl _treeProjectControl;
        public Workbook myTreeWorkbook;
        public frmDwgTool _frmDwgTool;
        public frmMyTemplateNew _frmMyTemplateNew;
        public ProjectTemplateTreeDTO _proTmpTreeDto;

        #region 处理后台线程加载我的企业方案、产品

        private System.ComponentModel.BackgroundWorker myBackgroundWorker;
        private bool isLoadMyProducts;

        /// <summary>
        /// Does nothing unless isLoadMyProducts is set. CancelAsync only requests cancellation and
        /// throws InvalidOperationException when the worker does not support it, which lands in the
        /// catch. The reference is dropped whether or not the worker was busy.
        /// </summary>
        private void UnloadMyBackgroundWorker()
        {
            try
            {
                if (isLoadMyProducts)
                {
                    if (myBackgroundWorker != null && myBackgroundWorker.IsBusy)
                    {
                        myBackgroundWorker.CancelAsync();
                    }
                    myBackgroundWorker = null;
                }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        #endregion

        #region ExUndo相关的代码

        /// <summary>
        /// 1：只有一个cell的内容
        /// 2.有多个cell的内容，复制粘贴以及填充之类的代码
        /// </summary>
        public int undoType;
        public bool PasteCabinetOpration;
        public bool PasteFolderOpration;
        public bool ismodelSum;
        public bool IsAppendixSet;
        public bool IsHideNoCabinet;

        // 获取复制的对象
        private Areas _copiedBOMs;

        public Areas _copiedCabinets;

        public Areas _copiedFolders;

        /// <summary>
        /// Consumed by undo type 2; each entry gives a sheet, a first row and a formula array
        /// written back from column 1.
        /// </summary>
        public List<ExUndoDataClass> ExUndoData;

        /// <summary>
        /// Reselected after a type 2 undo and has its entire rows deleted for type 3, so it must be
        /// set before ExUndo runs with either type.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range ExUndoSelectRange;

        private bool isClosing;
        private string strStatusBarText;

        public
            void ExUndo()
        {
            // Type 1 restores one BOM row on the active sheet from values saved on
            // _toggleDq123ProductControl and then clears them, so a repeated call does nothing;
            // any undoType other than 1, 2 or 3 does nothing.
            if (undoType == 1)
            {
                var formula = _toggleDq123ProductControl.curBomformula;
                var comment = _toggleDq123ProductControl.curBomRowcomment;

                if (formula != null)
                {
                    var _worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                    mInstance.IsUpdataBackground = true;
                    int row = _toggleDq123ProductControl.curBomRowIndex;
                    // Writes the saved array over columns 1 to 21 of the saved row, with
                    // IsUpdataBackground set true before the write and false after it.
                    _worksheet.Range[_worksheet.Cells[row, 1], _worksheet.Cells[row, 21]].Value2 = formula;

                    // The note is added only when column 14 of the saved row splits on '≌' into
                    // more than 10 parts and a comment text was saved; 11 parts with a non-empty
                    // comment adds it, 10 parts does not.
                    if (formula[1, 14] != null && formula[1, 14].ToString().Split('≌').Length > 10 && comment != "")
                    {
                        comment = "该元件价格不统一，有以下几种价格：\n" + StringUtils.ConvertShortStr(comment, 40);
                        _worksheet.Cells[row, 1].AddComment(comment);
                        // The comment box is sized to 170 by 100 points, and columns 2 to 21 of
                        // the row are coloured red, which ToOle converts to 255.
                        _worksheet.Cells[row, 1].Comment.Shape.Width = 170;
                        _worksheet.Cells[row, 1].Comment.Shape.Height = 100;
                        _worksheet.Range[_worksheet.Cells[row, 2], _worksheet.Cells[row, 21]].Font.Color =
                            ColorTranslator.ToOle(Color.Red);
                    }

                    _toggleDq123ProductControl.curBomformula = null;
                    _toggleDq123ProductControl.curBomRowcomment = "";
                    mInstance.IsUpdataBackground = false;
                }
            }
            else if (undoType == 2)
            {
                // Each saved block is written back after selecting its sheet, then the saved
                // selection is restored; the finally resets IsUpdataBackground even when a write
                // fails.
                try
                {
                    mInstance.IsUpdataBackground = true;
                    foreach (var aa in ExUndoData)
                    {
                        ((_Worksheet)aa.Sheet).Select(Missing.Value);
                        // For a 1-based array as Excel returns from Range.Formula,
                        // GetUpperBound(0) is the row count, so 3 rows saved at row 10 cover rows
                        // 10 to 12, and columns run from 1 to GetUpperBound(1).
                        aa.Sheet.Range[aa.Sheet.Cells[aa.row, 1],
                            aa.Sheet.Cells[aa.row + aa.Formula.GetUpperBound(0) - 1,
                            aa.Formula.GetUpperBound(1)]].Formula = aa.Formula;
                    }
                    ExUndoSelectRange.Select();
                }
                catch (Exception err)
                {
                    log.Error(err);
                }
                finally
                {
                    mInstance.IsUpdataBackground = false;
                }
            }
            else if (undoType == 3)
            {
                // Type 3 deletes every whole row that ExUndoSelectRange touches.
                mInstance.IsUpdataBackground = true;
                ExUndoSelectRange.EntireRow.Delete(Missing.Value);
                mInstance.IsUpdataBackground = false;
            }
        }

        #endregion

        #region Ribbon功能代码和Ribbon自动调用代码

        /// <summary>
        /// These four members only forward to ExWinnerLoader by control ID, so their results and
        /// effects depend wholly on that object.
        /// </summary>
        public bool GetButton_Enabled(string ControlID)
        {
            return ExWinnerLoader.GetButton_Enabled(ControlID);
        }

        public void SetButton_Enabled(string ControlID, bool enabled)
        {
            ExWinnerLoader.SetButton_Enabled(ControlID, enabled);
        }

        public void SetButton_Visible(string ControlID, bool visible)
        {
            ExWinnerLoader.SetButton_Visible(ControlID, visible);
        }

        public string GetButton_Label(string ControlID)
        {
            return ExWinnerLoader.GetButton_Label(ControlID);
        }

        #endregion
    }
}
