/*
 * Handles ribbon and command-bar clicks for two jobs: editing the active worksheet row through an
 * appendix/discount dialog, and sharing a link to social sites or the clipboard. The appendix
 * handler reads columns 3, 11 and 12 of the active cell's row and passes them to the dialog. After
 * OK, it writes back only the values the dialog changed. The command-bar handlers forward to the
 * ribbon handlers with a null control. The share handlers build query strings from the shared
 * fields _shareUrl, _shareTitle, _shareDesc and _shareSum, and log failures instead of throwing.
 */
using System;
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using System.Security.Cryptography;
using log4net;
using ExcelAddIn4Scm.Components;

namespace ExcelAddIn4Scm  
{
    /// <summary>
    /// //提供用户操作excel 工具栏 
    /// </summary>
    public partial class RibbonScm
    {       
        public void buttonAppendixFitt_Click(IRibbonControl ribbonControl)
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
            var target = Globals.ThisAddIn.Application.ActiveCell;
            // Only the active cell's row matters; its column 3 decides whether the dialog opens at
            // all.
            Range sourceControlTypeRange = ws.Cells[target.Row, 3];

            // A null cell becomes "", so a row with a blank column 3 does nothing.
            string sourceControlType = sourceControlTypeRange.Value == null ? "" : sourceControlTypeRange.Value.ToString();

            if (sourceControlType != "")
            {
                Range manufacturerRange = ws.Cells[target.Row, 12];

                using (frmAppendixDiscount appendix_discount = new frmAppendixDiscount())
                {
                    Range _seriesDescCell = ws.Cells[target.Row, 11];
                    double _seriesDesc = 0;
                    if (_seriesDescCell.Value != null)
                    {
                        // TryParse leaves 0 on failure, so "12.5" gives 12.5 while "abc" or an
                        // empty cell gives 0.
                        double.TryParse(_seriesDescCell.Value.ToString(), out _seriesDesc);
                    }

                    appendix_discount.appendixDiscountControl.SetDeleteBtn();
                    // The formula is used so the dialog sees the cell's formula rather than only
                    // its computed value.
                    string _marked_price_string = manufacturerRange.Formula.ToString();

                    // For an =IF( formula, the displayed text is passed instead. For example, a
                    // cell showing 0.8 from =IF(A1>0,"0.8","0.9") sends "0.8".
                    if (manufacturerRange.Formula.ToString().Trim().StartsWith("=IF("))
                    {
                        _marked_price_string = manufacturerRange.Text;
                    }

                    appendix_discount.Init(sourceControlType, _seriesDesc, _marked_price_string);
                    // The dialog is owned by Excel's main window through its Hwnd, so it stays
                    // modal over Excel.
                    DialogResult result = appendix_discount.ShowDialog(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));

                    if (result == DialogResult.OK)
                    {
                        // Column 11 is written only on a change. A blank cell parsed as 0 is left
                        // blank if the dialog also returns 0.
                        if (_seriesDesc != appendix_discount._marked_Price)
                        {
                            ws.Cells[target.Row, 11].Value = appendix_discount._marked_Price;
                        }

                        // The comparison is against the string sent to the dialog. In the =IF case
                        // an unchanged result keeps the formula, while a changed one replaces it
                        // with a plain value.
                        if (manufacturerRange.Formula != null && _marked_price_string != appendix_discount._discountString)
                        {
                            ws.Cells[target.Row, 12].Value = appendix_discount._discountString;
                        }

                        // The model from the dialog replaces column 3 only when it differs from
                        // what was read.
                        if (sourceControlType != appendix_discount._model)
                        {
                            ws.Cells[target.Row, 3].Value = appendix_discount._model;
                        }
       
                    }
                }                
            }
        }

        public void commandBarbtnAppendixDiscount_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            buttonAppendixDiscount_Click(null);
        }

        public void commandBarbtnAppendixFitt_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // buttonAppendixFitt_Click never reads its parameter, so passing null is harmless
            // there.
            buttonAppendixFitt_Click(null);
        }

        public bool GetBomsCount()
        {
            // Reports whether the autocomplete collection has any entries, with false for an empty
            // one.
            if (AutoCompleteHelper.AutoCompleteStringCollection.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 新浪微博
        /// </summary>
        public void bt_sina_weibo_Click(IRibbonControl ribbonControl)
        {
            // This fixed text is sent as the share title instead of _shareTitle.
            string description = "我正在用“ExWinner”做报价，如何快速搞定成套报价？分享给你…";

            try
            {
                // Each value is URL-encoded so spaces, & or non-ASCII text cannot break the query
                // string. Any exception is logged and the click otherwise does nothing.
                Velnera.Utils.OtherUtils.OpenWebSite("http://service.weibo.com/share/share.php?url=" + System.Web.HttpUtility.UrlEncode(this._shareUrl) + "&title=" + System.Web.HttpUtility.UrlEncode(description) + "&pic=http://www.quotetool.example/skin/default/download_pic/exwinner/2016113001.jpg");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 腾讯微博
        /// </summary>
        public void bt_qq_weibo_Click(IRibbonControl ribbonControl)
        {
            try
            {
                // Same pattern as the previous handler, but the title comes from _shareTitle.
                Velnera.Utils.OtherUtils.OpenWebSite("http://share.v.t.qq.com/index.php?c=share&a=index&url=" + System.Web.HttpUtility.UrlEncode(this._shareUrl) + "&title=" + System.Web.HttpUtility.UrlEncode(this._shareTitle) + "&pic=http://www.quotetool.example/file/upload/201311/13/13-46-32-43-240077.jpg");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// QQ空间
        /// </summary>
        public void bt_qq_kongjian_Click(IRibbonControl ribbonControl)
        {
            try
            {
                // This URL also carries _shareDesc and _shareSum, plus an empty site parameter.
                Velnera.Utils.OtherUtils.OpenWebSite("http://sns.qzone.qq.com/cgi-bin/qzshare/cgi_qzshare_onekey?desc=" + System.Web.HttpUtility.UrlEncode(this._shareDesc) + "&summary=" + System.Web.HttpUtility.UrlEncode(this._shareSum) + "&site=&url=" + System.Web.HttpUtility.UrlEncode(this._shareUrl) + "&title=" + System.Web.HttpUtility.UrlEncode(this._shareTitle) + "&pics=http://www.quotetool.example/skin/default/download_pic/exwinner/2016113001.jpg");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// QQ好友
        /// </summary>
        public void bt_qq_Click(IRibbonControl ribbonControl)
        {
            try
            {
                // It uses the same four shared fields as the previous handler, with a different
                // parameter order and page.
                Velnera.Utils.OtherUtils.OpenWebSite("http://connect.qq.com/widget/shareqq/index.html?desc=" + System.Web.HttpUtility.UrlEncode(this._shareDesc) + "&url=" + System.Web.HttpUtility.UrlEncode(this._shareUrl) + "&title=" + System.Web.HttpUtility.UrlEncode(this._shareTitle) + "&summary=" + System.Web.HttpUtility.UrlEncode(this._shareSum) + "&pics=http://www.quotetool.example/skin/default/download_pic/exwinner/2016113001.jpg");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 人人网
        /// </summary>
        public void bt_rr_Click(IRibbonControl ribbonControl)
        {
            try
            {
                // Only the description, URL and title are sent here; _shareSum is not used.
                Velnera.Utils.OtherUtils.OpenWebSite("http://widget.renren.com/dialog/share?&description=" + System.Web.HttpUtility.UrlEncode(this._shareDesc) + "&url=" + System.Web.HttpUtility.UrlEncode(this._shareUrl) + "&title=" + System.Web.HttpUtility.UrlEncode(this._shareTitle) + "&pic=http://www.quotetool.example/file/upload/201311/13/13-46-32-43-240077.jpg");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 复制 
        /// </summary>
        public void bt_share_Click(IRibbonControl ribbonControl)        
        {
            string description = "我正在用“ExWinner”做报价，如何快速搞定成套报价？分享给你…\n";
            description += "点击下载：http://www.quotetool.example/download/exwinner.php";
            // Copies the fixed text and download link. Unlike the other share handlers this has no
            // try/catch, so the confirmation appears only if SetText returns without throwing.
            Clipboard.SetText(description);
            MessageBox.Show("复制成功，快分享给你的朋友们吧！");
        }

    }
}
