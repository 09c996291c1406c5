/*
 * Exposes the reverse price-adjustment form's values and actions through the COM-visible JsEvent
 * object, and does the form's work on the active Excel workbook. JsEvent returns stored values and
 * forwards the OK and save actions to the form instance it holds. On OK, the saved workbook file
 * is first copied to a numbered backup beside it, then UpdateFeeFormula adjusts the prices and the
 * new total is shown, with the Excel application settings put back in a finally block. On save,
 * the five share boxes and the formula flag are written into a per-tenant, per-member
 * MySetting.ini, which is created from a template in the add-in folder on first use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using ExcelDna.Integration;
using ExcelAddIn4Scm.Common;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Components.OtherUserControl;
using AdjustPriceControl;
using DevComponents.DotNetBar;
using Utils;
using log4net;
using System.Reflection;
using System.Collections.Concurrent;
using ExcelAddIn4Scm.Components;
using Xilium.CefGlue;

namespace ExcelAddIn4Scm
{
    public partial class frmProjectFeeFormula : BaseForm
    {
        /// <summary>
        /// One static logger shared by all instances and named after the declaring form class; the
        /// backup and adjustment errors are written to it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        [System.Runtime.InteropServices.ComVisible(true)]
        public class JsEvent : Utils.cef.MainFrameEvent
        {
            /// <summary>
            /// Must be assigned before any forwarding call, since the click methods and the Fee,
            /// Element, FactoryBus, AccessoriesProduct, Cabinet and Formula getters dereference it.
            /// </summary>
            public frmProjectFeeFormula frmProjectFeeFormula;
            public Control GetControl()
            {
                return frmProjectFeeFormula;
            }
            /// <summary>
            /// Lab_ProjectName, LabPrice2 and Lab_CostPrice are read without an instance, so they
            /// are static members of the form, shared by all its instances; these three getters
            /// work even when the form field is unset.
            /// </summary>
            public string GetLab_ProjectName()
            {
                return Lab_ProjectName;
            }
            public double GetLabPrice2()
            {
                return LabPrice2;
            }
            public double GetLab_CostPrice()
            {
                return Lab_CostPrice;
            }
            public void ButOK_Click(string F_Price,string TxtBox1,string TxtBox2,string TxtBox3,string TxtBox4,string TxtBox5, bool ChxBoxFormula, string M_Price)
            {
                frmProjectFeeFormula.ButOK_Click( F_Price, TxtBox1, TxtBox2, TxtBox3, TxtBox4, TxtBox5, ChxBoxFormula, M_Price);
            }
            /// <summary>
            /// TxtBox5 (费用) comes first here, matching the order of the form's SaveSeting_Click;
            /// keep both signatures in step when editing either.
            /// </summary>
            public void SaveSeting_Click(string TxtBox5, string TxtBox1, string TxtBox2, string TxtBox3, string TxtBox4,bool ChxBoxFormula)
            {
                frmProjectFeeFormula.SaveSeting_Click(TxtBox5, TxtBox1, TxtBox2, TxtBox3, TxtBox4, ChxBoxFormula);
            }
            public string GetFee()
            {
                return frmProjectFeeFormula.Fee;
            }
            public string GetElement()
            {
                return frmProjectFeeFormula.Element;
            }
            public string GetFactoryBus()
            {
                return frmProjectFeeFormula.FactoryBus;
            }
            public string GetAccessoriesProduct()
            {
                return frmProjectFeeFormula.AccessoriesProduct;
            }
            public string GetCabinet()
            {
                return frmProjectFeeFormula.Cabinet;
            }
            public bool GetFormula()
            {
                return frmProjectFeeFormula.Formula;
            }
        }
        /// <summary>
        /// Copies the workbook file once, to a free numbered name beside it, if any sheet carries
        /// an SCM project ID. Returns the backup's full path, "" when no sheet qualifies, or null
        /// when the copy failed.
        /// </summary>
        public string BackupBeforeAdjust_Price(Excel.Workbook workbook)
        {
            string sRet = "";
            if (workbook.Worksheets.Count > 0)
            {
                foreach (Excel.Worksheet workSheet in workbook.Worksheets)
                {
                    // Only the first sheet with a non-empty project ID triggers a copy; the break
                    // after the try ends the loop in either outcome, so at most one backup is made
                    // per call.
                    string sProjectID = CommonClass.GetSCMPROJECTID(workSheet);
                    if (!string.IsNullOrEmpty(sProjectID))
                    {
                        int PriceCount = 1;
                        string YFileName = "";
                        // The copy is taken from the file on disk at workbook.FullName, so it
                        // holds the last saved state and not unsaved edits still in Excel.
                        FileInfo info = new FileInfo(workbook.FullName);
                        YFileName = info.Name;//只取文件名不带路径
                        string sNewFile = SelectFileName(info, PriceCount, YFileName);
                        sRet = System.IO.Path.Combine(info.DirectoryName, sNewFile);
                        FileStream fs = null; FileStream newFileStream = null;
                        try
                        {
                            // FileShare.ReadWrite lets the file be read while Excel keeps it open.
                            fs = new FileStream(workbook.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                            BinaryReader br = new BinaryReader(fs);
                            br.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                            // The whole file is read into memory at once, and its length is cast
                            // to int, so the file must be smaller than 2 GB.
                            byte[] readBytes = br.ReadBytes((int)br.BaseStream.Length);
                            // 创建文件流对象
                            newFileStream = new FileStream(sRet, System.IO.FileMode.Create);
                            // 写入二进制数据
                            newFileStream.Write(readBytes, 0, readBytes.Length);

                        }
                        catch (Exception e)
                        {
                            // On failure the error is logged and null is returned, since no
                            // backup exists ("" still means no project sheet).
                            log.Error(null, e);
                            sRet = null;
                            break;
                        }
                        finally
                        {
                            // Both streams are closed whether or not the copy succeeded; closing
                            // newFileStream also flushes the bytes written to the backup.
                            if (fs != null)
                            {
                                fs.Close();
                            }
                            if (newFileStream != null)
                            {
                                newFileStream.Close();
                            }
                        }
                        break;
                    }
                }
            }
            return sRet;
        }
        string SelectFileName(FileInfo info,int PriceCount,string YFileName)
        {
            // Builds name + 出价 + n + extension, e.g. Quote.xlsx gives Quote出价1.xlsx, or
            // Quote出价2.xlsx when that file already exists; each hit recurses with n+1 until a free
            // name is found, and only the file name is returned, not its directory.
            string NewFileName =info.Name.Replace(info.Extension, "") + "出价" + PriceCount + info.Extension;
            string fileName = System.IO.Path.Combine(info.DirectoryName, NewFileName);
            if (System.IO.File.Exists(fileName) == true)
            {
                PriceCount++;
                NewFileName = SelectFileName(info, PriceCount, YFileName);
            }
            return NewFileName; 
        }
        /// <summary>
        /// 逆调价: backs the saved workbook up beside it ("…出价n"), then spreads the gap between the
        /// target price F_Price and the present total M_Price over the categories whose share box
        /// (TxtBox1 元件, 2 母排, 3 辅料, 4 箱体, 5 费用) is filled in, and shows the new total.
        /// </summary>
        public void ButOK_Click(string F_Price, string TxtBox1, string TxtBox2, string TxtBox3, string TxtBox4, string TxtBox5, bool ChxBoxFormula, string M_Price)
        {
            Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            // Captured before any change, so that finally restores the user's own taskbar setting
            // rather than a fixed value.
            bool showWindowsInTaskbar = Globals.ThisAddIn.Application.ShowWindowsInTaskbar;
            try
            {
                PrivUtilTools.SetApplicationCursorWait(true);
                FilePath = BackupBeforeAdjust_Price(workbook);
                // An empty string means no sheet has a project ID, so nothing is adjusted; null
                // (backup failed) still lets the adjustment go on, and the failure is reported in
                // the final message.
                if (FilePath == "")
                {
                    PrivUtilTools.MessageBoxShowWarning(this, "请打开报价工程");
                    return;
                }
                // Each category takes part only when its box is non-empty; the box text itself is
                // passed as that category's share, together with the target price and the current
                // total.
                if (UpdateFeeFormula(workbook, !string.IsNullOrEmpty(TxtBox1), !string.IsNullOrEmpty(TxtBox2), !string.IsNullOrEmpty(TxtBox3),
                    !string.IsNullOrEmpty(TxtBox4), !string.IsNullOrEmpty(TxtBox5), TxtBox1, TxtBox2, TxtBox3, TxtBox4, TxtBox5, F_Price, M_Price))
                {
                    // The total shown is Sum_ProjectPrice as it stands after UpdateFeeFormula
                    // returns; the form closes only on success, so a false result leaves it open
                    // for new input.
                    PrivUtilTools.MessageBoxShowInformation(this, "调价完成，工程总价：" + Sum_ProjectPrice + (FilePath == null ? "\r\n调价前的文件备份失败" : "\r\n调价前的文件已备份为：" + FilePath));
                    this.Close();
                }
                else
                {
                    PrivUtilTools.MessageBoxShowWarning(this, "所选类别没有可调整的价格");
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and shown to the user, and the finally block still
                // restores the application state.
                log.Error(null, e);
                PrivUtilTools.MessageBoxShowError(this, e.Message);
            }
            finally
            {
                // UpdateFeeFormula turns these off for its writes.
                Globals.ThisAddIn.Application.EnableEvents = true;
                Globals.ThisAddIn.Application.ScreenUpdating = true;
                Globals.ThisAddIn.Application.ShowWindowsInTaskbar = showWindowsInTaskbar;
                PrivUtilTools.SetApplicationCursorWait(false);
            }
        }

        public void SaveSeting_Click( string TxtBox5, string TxtBox1, string TxtBox2, string TxtBox3, string TxtBox4,bool ChxBoxFormula)
        {
            #region 保存配置信息
            //保存部分维护信息
            string Tenant_ID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_ID.ToString();
            // Tenant and member IDs of the logged-in member select the folder, so settings are
            // kept apart per tenant and per user under userInfoPath\Tenant\Member\MySetting.
            string Member_ID = RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString();
            #region MySetting用户信息
            //MySetting用户信息
            string userTenantMemberInfoPath = "";

            if (!System.IO.Directory.Exists(PrivUtilTools.userInfoPath))
            {
                System.IO.Directory.CreateDirectory(PrivUtilTools.userInfoPath);

            }
            string tenantPath = System.IO.Path.Combine(PrivUtilTools.userInfoPath, Tenant_ID);
            if (!System.IO.Directory.Exists(tenantPath))
            {
                System.IO.Directory.CreateDirectory(tenantPath);

            }


            string memberIDPath = System.IO.Path.Combine(tenantPath, Member_ID);
            if (!System.IO.Directory.Exists(memberIDPath))
            {
                System.IO.Directory.CreateDirectory(memberIDPath);


            }
            userTenantMemberInfoPath = System.IO.Path.Combine(memberIDPath, "MySetting");
            if (!System.IO.Directory.Exists(userTenantMemberInfoPath))
            {
                System.IO.Directory.CreateDirectory(userTenantMemberInfoPath);


            }
            string fileName = "MySetting.ini";
            string filePath = System.IO.Path.Combine(userTenantMemberInfoPath, fileName);
            //判断MySetting用户文件是否存在，不存在则在cabinet目录下生成，用于初次登录再次覆盖，存在则不覆盖，保留用户之前操作
            if (!System.IO.File.Exists(filePath))
            {
                // The template MySetting.ini from the add-in's application folder is copied only
                // when this user has none yet, so values saved earlier survive later saves.
                System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, fileName), System.IO.Path.Combine(userTenantMemberInfoPath, fileName), true);
            }
            // userFilePath is a static shared on PrivUtilTools; it is pointed at this user's file
            // before any of the WritePerConfigure calls below.
            PrivUtilTools.userFilePath = System.IO.Path.Combine(userTenantMemberInfoPath, fileName);

            #endregion
            // An empty box writes an empty value rather than skipping the key, so clearing a box
            // also clears the value saved earlier.
            if (!string.IsNullOrEmpty(TxtBox1))
            { PrivUtilTools.WritePerConfigure("MySection", "Element", TxtBox1); }
            else { PrivUtilTools.WritePerConfigure("MySection", "Element",""); }

            if (!string.IsNullOrEmpty(TxtBox5))
            { PrivUtilTools.WritePerConfigure("MySection", "Fee", TxtBox5); }
            else { PrivUtilTools.WritePerConfigure("MySection", "Fee", ""); }
        
            if (!string.IsNullOrEmpty(TxtBox2))
            { PrivUtilTools.WritePerConfigure("MySection", "FactoryBus", TxtBox2); }
            else { PrivUtilTools.WritePerConfigure("MySection", "FactoryBus", ""); }

            if (!string.IsNullOrEmpty(TxtBox3))
            { PrivUtilTools.WritePerConfigure("MySection", "AccessoriesProduct", TxtBox3); }
            else { PrivUtilTools.WritePerConfigure("MySection", "AccessoriesProduct", ""); }

            if (!string.IsNullOrEmpty(TxtBox4))
            { PrivUtilTools.WritePerConfigure("MySection", "Cabinet", TxtBox4); }
            else { PrivUtilTools.WritePerConfigure("MySection", "Cabinet", ""); }
            // The flag is stored as the text True or False, in the same section as the five share
            // values.
            PrivUtilTools.WritePerConfigure("MySection", "Formula", ChxBoxFormula ? "True" : "False");
            PrivUtilTools.MessageBoxShowInformation("保存成功");
            #endregion

        }

        private class CabSatarAndEnd
        {
            /// <summary>
            /// 展开后的工作表的柜子名称
            /// </summary>
            public string CabName;
            /// <summary>
            /// 柜子ID
            /// </summary>
            public string CabID;
            /// <summary>
            /// 展开后的工作表的柜子开始行
            /// </summary>
            public int CabStart;
            /// <summary>
            /// 展开后的工作表的柜子结束行
            /// </summary>
            public int CabEnd;
            public int CabCount;
        }
        /// <summary>
        /// Releases the designer components container only when disposing, then lets BaseForm
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Sets up only the form shell: a 556 by 449 double-buffered borderless window with no icon
        /// or maximize box, titled 逆调价.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(556, 449);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "frmProjectFeeFormula2";
            this.ShowIcon = false;
            this.Text = "逆调价";
            this.ResumeLayout(false);

        }
    }
}
