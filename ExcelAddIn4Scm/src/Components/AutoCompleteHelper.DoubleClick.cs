/*
 * Handles a worksheet double-click by swapping Excel's in-cell editing for a floating text-box
 * form laid over the clicked cell. It returns early during a background update, on sheets carrying
 * neither ID, on multi-cell targets, and on cells outside the data rows or the designated column.
 * Cabinet sheets also need a non-empty suggestion list. The form, the chosen cell and the
 * suggestion list are static fields reused across calls. The form is positioned, sized and given a
 * font from the cell's geometry at 100% zoom.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using System.Data;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using ExcelDna.Integration;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace ExcelAddIn4Scm.Components
{
    public partial class AutoCompleteHelper
    {
        public static void Application_SheetBeforeDoubleClick(object Sh, Microsoft.Office.Interop.Excel.Range Target, ref bool Cancel)
        {
            if (RibbonScm.mInstance.IsUpdataBackground)
            {
                return;
            }
            // Cleared before any early return, so a rejected double-click leaves no stale target
            // cell behind.
            _lastRange = null;
            if (Target == null)
            {
                return;
            }
            string sCID = CommonClass.GetSCMID(Sh);
            string sPID = CommonClass.GetSCMPROJECTID(Sh);
            // If both IDs are set, both checks below run, and the form setup prefers the cabinet
            // branch.
            if (string.IsNullOrEmpty(sCID) && string.IsNullOrEmpty(sPID))
            {
                return;
            }
            if (Target.Rows.Count != 1 || Target.Columns.Count != 1)
            {
                return;
            }

            if (!string.IsNullOrEmpty(sCID))
            {
                // The cabinet is stored in a static field, so it stays set even when a later check
                // rejects the click.
                _cabinet = Cabinet.GetByRowIndex((Worksheet)Sh, Target.Row);
                if (_cabinet == null || Target.Row < _cabinet.Data_Start || Target.Row > _cabinet.Data_End)
                {//不在内容区域
                    return;
                }
                if (Target.Column != CabinetColumn.modelColumn)//如果不在对应列直接退出
                {
                    return;
                }
                if (_AutoCompleteStringCollection.Count == 0)//过滤到的内容为空则不处理
                {
                    return;
                }
            }
            DataSet dataSet = CommonClass.GetSCMDATA2();
            SCMData scmdata;
            if (!string.IsNullOrEmpty(sPID))
            {
                // The project sheet is synced before SCMData is read, so Data_Start and Data_End
                // match the current sheet.
                CommonClass.SyncProjectSheet(Globals.ThisAddIn.Application.ActiveSheet, dataSet);
                scmdata = SCMData.GetSCMDATA();
                if (Target.Row < scmdata.Data_Start || Target.Row > scmdata.Data_End)
                {//不在内容区域
                    return;
                }
                if (Target.Column != ProjectColumn.nameColumn)//如果不在对应列直接退出
                {
                    return;
                }
            }

            Cancel = true;//不进入编辑模式
            Microsoft.Office.Interop.Excel.Range rngEffect = Target.Cells[1, 1];
            _lastRange = rngEffect;//lastRange，就是真正发生了更改的range，也用于捕获按下回车时候的值，以这个值为依据
            ((Microsoft.Office.Interop.Excel.Worksheet)Sh).Application.ActiveWindow.Zoom = 100;//先100%显示
            double firstX = (double)(72d / _dpi_x * (100d / ((Microsoft.Office.Interop.Excel.Worksheet)Sh).Application.ActiveWindow.Zoom));
            double firstY = (double)(72d / _dpi_y * (100d / ((Microsoft.Office.Interop.Excel.Worksheet)Sh).Application.ActiveWindow.Zoom));

            if (_autoCompleteForm == null)
            {
                _autoCompleteForm = new AutoCompleteForm();
                _autoCompleteForm.textBox1.AutoCompleteCustomSource = _AutoCompleteStringCollection;

                _autoCompleteForm.textBox1.AutoCompleteSource = AutoCompleteSource.CustomSource;
                // This handler is attached only when the form is created, so it never stacks.
                // Enter and Escape both just hide the form.
                _autoCompleteForm.textBox1.KeyDown += new KeyEventHandler((sender, e) =>
                   {
                       if (e.KeyCode == Keys.Return)
                       {
                           _autoCompleteForm.Hide();
                       }
                       else if (e.KeyCode == Keys.Escape)
                       {
                           _autoCompleteForm.Hide();
                       }
                   });
                // Removing both handlers before adding one leaves exactly one attached. Removing a
                // delegate that is not attached does nothing, and delegates to the same static
                // method compare equal.
                _autoCompleteForm.textBox1.LostFocus -= new EventHandler(textBox1_LostFocus);
                _autoCompleteForm.textBox1.LostFocus -= new EventHandler(textBox1_LostFocus2);
                if (!string.IsNullOrEmpty(sCID))
                {
                    _autoCompleteForm.textBox1.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    _autoCompleteForm.textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
                }
                else if (!string.IsNullOrEmpty(sPID))
                {
                    _autoCompleteForm.textBox1.AutoCompleteMode = AutoCompleteMode.None;
                    _autoCompleteForm.textBox1.LostFocus += new EventHandler(textBox1_LostFocus2);
                }
                _autoCompleteForm.Show();
            }
            else
            {
                // On reuse, the suggestion source and the handler are set again, because this
                // click may come from the other kind of sheet.
                _autoCompleteForm.textBox1.AutoCompleteCustomSource = _AutoCompleteStringCollection;
                _autoCompleteForm.textBox1.LostFocus -= new EventHandler(textBox1_LostFocus);
                _autoCompleteForm.textBox1.LostFocus -= new EventHandler(textBox1_LostFocus2);
                if (!string.IsNullOrEmpty(sCID))
                {
                    _autoCompleteForm.textBox1.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    _autoCompleteForm.textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
                }
                else if (!string.IsNullOrEmpty(sPID))
                {
                    _autoCompleteForm.textBox1.AutoCompleteMode = AutoCompleteMode.None;
                    _autoCompleteForm.textBox1.LostFocus += new EventHandler(textBox1_LostFocus2);
                }
            }

            // Screen position is the window's pixel origin, plus the cell's offset converted to
            // pixels, plus a 3-pixel inset.
            int c4 = (int)((Microsoft.Office.Interop.Excel.Worksheet)Sh).Application.ActiveWindow.PointsToScreenPixelsX(0) + (int)(rngEffect.Left / firstX) + 3;
            int c5 = (int)((Microsoft.Office.Interop.Excel.Worksheet)Sh).Application.ActiveWindow.PointsToScreenPixelsY(0) + (int)(rngEffect.Top / firstY) + 3;
            _autoCompleteForm.Location = new System.Drawing.Point(c4, c5);//设定窗口位置
            // The box is cleared first, and AppendText then leaves the caret after the loaded
            // value.
            _autoCompleteForm.textBox1.Text = "";
            if (_lastRange.Value2 != null)
            {//加载单元格之前的值
                _autoCompleteForm.textBox1.AppendText(_lastRange.Value2.ToString());
            }
            int myWidth = 0;//自动计算textBox1的宽度
            rngEffect = _lastRange;
            if (!string.IsNullOrEmpty(sCID))
            {
                // Cell widths are summed to the right until they reach at least 300 pixels. With
                // 120-pixel cells this gives 120, 240, then 360, so the box becomes 354.
                while (myWidth < 300)
                {
                    myWidth += (int)(rngEffect.Width / firstX);
                    rngEffect = ((Microsoft.Office.Interop.Excel.Worksheet)Sh).Cells[(object)rngEffect.Row, (object)(rngEffect.Column + 1)];
                }
            }
            else if (!string.IsNullOrEmpty(sPID))
            {
                // Project sheets use only the clicked cell's own width.
                myWidth += (int)(rngEffect.Width / firstX);
            }
            // Subtracting 6 offsets the 3-pixel inset on both sides.
            _autoCompleteForm.textBox1.Width = myWidth - 6;
            _autoCompleteForm.Width = myWidth - 6;

            if (_lastRange.Font != null)
            {//textbox的字体做成一样的
                // The size is scaled by zoom, which was just forced to 100, so the factor here is
                // 1.
                _autoCompleteForm.textBox1.Font = new System.Drawing.Font((string)_lastRange.Font.Name, (float)(_lastRange.Font.Size * (Globals.ThisAddIn.Application.ActiveWindow.Zoom / 100d)));
            }

            // The form's height matches the text box's, so no form border area shows below the
            // box.
            _autoCompleteForm.Height = _autoCompleteForm.textBox1.Height;
            // Show runs even when the form was just created and shown, and focus moves to the box
            // so typing goes straight into it.
            _autoCompleteForm.Show();
            _autoCompleteForm.textBox1.Focus();//获取焦点
        }
    }
}
