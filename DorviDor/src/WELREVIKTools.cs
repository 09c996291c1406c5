/*
 * Provides an import tool that asks the user for one Excel file, reads it into a DataSet through
 * ReadExcel.GetData, names the set after the file and passes it to whichever handler is attached
 * to ImportExcel. A subscriber must be attached before Excute runs, or the user only sees a
 * warning.
 */
using ICustomTool;
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace DorviDor
{
    public class WELREVIKTools:ICustomDllTool
    {
        private string _name = "旧报价文件导入工具（示例公司）";

        public WELREVIKTools()
        {
        }

        public string Name
        {
        	get
	        {
                return _name;
	        }
        }

        public event EventHandler ImportExcel;

        public void Excute()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel文件|*.xls; *.xlsx";
            dlg.Multiselect = false;
            dlg.Title = "选择示例公司Excel报价文件";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string filePath = dlg.FileName;
                ReadExcel read = new ReadExcel();
                DataSet ds = read.GetData(filePath);
                // Replace removes every occurrence of the extension text, so "quote.xls" gives
                // "quote" and "a.xls.xls" gives "a".
                ds.DataSetName = Path.GetFileName(filePath).Replace(Path.GetExtension(filePath), "");
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show("非标准文件或空文件无法导入！",
                          "警告", MessageBoxButtons.OK,
                          MessageBoxIcon.Exclamation);
                    return;
                }
                // The DataSet travels as the event's sender with null EventArgs, so a handler must
                // cast sender to DataSet to get the data.
                if (ImportExcel != null)
                    ImportExcel(ds, null);
                else
                    MessageBox.Show("请查看导入事件！",
                         "警告", MessageBoxButtons.OK,
                         MessageBoxIcon.Exclamation);
            }
        }
    }
}
