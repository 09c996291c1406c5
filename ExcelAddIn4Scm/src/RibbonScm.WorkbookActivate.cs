/*
 * Reacts to Excel workbook activation and sheet deactivation on the ribbon side, and checks
 * project text fields before a save. On activation, the handler loads SCM data for the workbook,
 * records its path, and enables menus when the login toggle no longer offers login. It then
 * refreshes button states and autocomplete for the active sheet. For sheets carrying an SCM or
 * project ID, it starts the push channel and refreshes the project tree pane. The validation
 * method compares project-sheet cells with rows of the passed DataSet and returns true after it
 * shows a warning or resyncs.
 */
using System;
using Microsoft.Office.Interop.Excel;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using Velnera.Utils;
using System.Windows.Forms;
using ExcelAddIn4Scm.Project;
using log4net.Config;
using Aga.Controls.Tree;
using Velnera.Common.DTO;
using System.Data;
using FarPoint.Win.Spread;
using System.Diagnostics;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        //检查并提示值是否包括特殊符号
        bool StringContainsSpecificSymbol(DataSet SCMDATA)
        {
            // Both DTOs are built outside the try, so a missing table or an empty Rows collection
            // throws to the caller instead of being logged.
            ProjectInfoDTO ProjectInfoDTO = new ProjectInfoDTO(SCMDATA.Tables["T_ProjectInfo"].Rows[0]);
            ProjectExDTO ProjectExDTO = new ProjectExDTO(SCMDATA.Tables["T_ProjectEx"].Rows[0]);
            try
            {
                Worksheet wsProject = CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook);
                if (wsProject != null)
                {
                    // B5, B7 and B8 hold the project name, quotation number and bidder, matching
                    // the warning texts below. A non-text value in B5 or B8 makes the cast throw,
                    // and the catch then leads to a false return.
                    var Name = (string)wsProject.Range["B5"].Value2;
                    string quotationNumber = "";
                    if (wsProject.Range["B7"].Value2 != null)
                    {
                        // string.Format turns a numeric cell into text, so a Value2 of 12345.0
                        // becomes "12345" rather than failing a string cast.
                        quotationNumber = string.Format("{0}", wsProject.Range["B7"].Value2);
                    }
                    var bidder = (string)wsProject.Range["B8"].Value2;
                    if (!string.IsNullOrEmpty(Name))
                    {
                        // Only non-empty values are checked, and they are trimmed first; each
                        // failing field shows its own warning and stops at the first failure.
                        if (!StringUtils.isValidFileName(Name.Trim()))
                        {
                            System.Windows.Forms.MessageBox.Show("操作失败！【项目信息表中】的【工程名称】输入格式有误，\n不能包含 \\ / : * ? \" < > | 中的任意字符", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return true;
                        }
                    }

                    if (!string.IsNullOrEmpty(quotationNumber))
                    {
                        if (!StringUtils.isValidFileName(quotationNumber.Trim()))
                        {
                            System.Windows.Forms.MessageBox.Show("操作失败！【项目信息表中】的【报价单号】输入格式有误，\n不能包含 \\ / : * ? \" < > | 中的任意字符", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return true;
                        }
                    }

                    if (!string.IsNullOrEmpty(bidder))
                    {
                        if (!StringUtils.isValidFileName(bidder.Trim()))
                        {
                            System.Windows.Forms.MessageBox.Show("操作失败！【项目信息表中】的【报价人】输入格式有误，\n不能包含 \\ / : * ? \" < > | 中的任意字符", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return true;
                        }
                    }

                    // The stored DataSet values are checked next. If any is invalid and the sheet
                    // values now differ from them, GetSCMDATA_Sync is called and the user is asked
                    // to save again.
                    if (StringUtils.isValidFileName(ProjectInfoDTO.F_Name.Trim()) == false || StringUtils.isValidFileName(ProjectExDTO.F_QuotationNumber.Trim()) == false || StringUtils.isValidFileName(ProjectInfoDTO.F_Factory_Bidder.Trim()) == false)
                    {
                        if (Name.Equals(ProjectInfoDTO.F_Name) == false || quotationNumber.Equals(ProjectExDTO.F_QuotationNumber) == false || bidder.Equals(ProjectInfoDTO.F_Factory_Bidder) == false)
                        {
                            GetSCMDATA_Sync();
                            // DoEvents lets pending window messages run before the modal message
                            // box appears.
                            System.Windows.Forms.Application.DoEvents();

                            System.Windows.Forms.MessageBox.Show("修改完成，请重新保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // False means no problem was found, nothing needed resyncing, or an exception was
            // logged.
            return false;
        }

        void Application_WorkbookActivate(Workbook Wb)
        {
            try
            {
                // Returning here also skips the dispose and push steps after the try while a
                // background update runs.
                if (IsUpdataBackground) return;
                ExcelAddIn4Scm.Project.SCMData SCMDATA = ExcelAddIn4Scm.Project.SCMData.GetSCMDATA(Wb);
                if (SCMDATA != null)
                {
                    CurOpenFileName = Wb.FullName;

                    // Menus are enabled only when the login toggle's label does not contain "登录".
                    if (GetButton_Label("toggleButtonLogin").IndexOf("登录") < 0)
                    {
                        SetMenuEnable(true);
                    }

                }

                // After this reset, the DisposeSomeForm check below sees true only if an exception
                // left this line unreached or a later call sets the flag again.
                isClosing = false;

                if (Globals.ThisAddIn.Application.ActiveSheet != null)
                {
                    // When the selection is not a Range, such as a selected shape, ActiveCell is
                    // used instead.
                    _buttonControl2.SetButtonEnabled(Wb.ActiveSheet, Globals.ThisAddIn.Application.Selection as Microsoft.Office.Interop.Excel.Range ?? Globals.ThisAddIn.Application.ActiveCell);

                    CommonClass.SetMenuVisible();

                    AutoCompleteHelper.Application_SheetSelectionChange(Wb.ActiveSheet, Globals.ThisAddIn.Application.ActiveCell);
                }
                else
                {
                    // With no active sheet, both the sheet and the range are passed as null.
                    _buttonControl2.SetButtonEnabled(null, null);

                    CommonClass.SetMenuVisible();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            //处理关闭窗体未释放的问题
            if (isClosing && !IsUpdataBackground) DisposeSomeForm();

            // This block runs outside the try, so it executes even after a logged exception.
            // Either ID on the active sheet is enough to start it.
            if (!string.IsNullOrEmpty(CommonClass.GetSCMID(Wb.ActiveSheet)) || !string.IsNullOrEmpty(CommonClass.GetSCMPROJECTID(Wb.ActiveSheet)))
            {
                //启动推送
                try
                {
                    _Remoting.Start();
                }
                catch (Exception ex)
                {
                    // A failed start is logged only at Debug level, and the tree refresh still
                    // runs.
                    log.Debug(ex);
                }
                //显示工程树
                ReflushTreeProject();
            }

        }

        public void ReflushTreeProject()
        {
            if (_treeProjectControl != null)
            {
                try
                {
                    // The refresh is skipped when the pane is missing or hidden; if checking the
                    // pane throws, the error is logged and the refresh still proceeds.
                    if (Globals.ThisAddIn._MyProjectTreePane == null || Globals.ThisAddIn._MyProjectTreePane.Visible == false)
                    {
                        return;
                    }
                } catch (Exception ex)
                {
                    log.Error(ex);
                }
                _treeProjectControl.Reflush();
            }
        }

        public void ClearTreeProject()
        {
            if (_treeProjectControl != null)
            {

                try
                {
                    // Same visibility rule as ReflushTreeProject: a hidden or missing pane skips
                    // the clear, and a failed check still clears.
                    if (Globals.ThisAddIn._MyProjectTreePane == null || Globals.ThisAddIn._MyProjectTreePane.Visible == false)
                     {
                         return;
                    }
                } catch (Exception ex)
                {
                    log.Error(ex);
                }

                _treeProjectControl.Clear();

            }
        }

        void Application_SheetDeactivate(object Sh)
        {
            // Reuses the selection-change handler with a null cell for the sheet being left.
            Components.AutoCompleteHelper.Application_SheetSelectionChange(Sh, null);
        }
    }
}
