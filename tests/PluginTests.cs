using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICustomTool;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        /// <summary>An old quotation sheet: a cabinet summary, then one block of parts for "1#,2#柜".</summary>
        private static string MakeQuotation()
        {
            // HSSF writes the older .xls format that the importer is given.
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet sheet = wb.CreateSheet("报价");
            string[][] rows =
            {
                new[] { "用户名称", "示例用户" },
                new[] { "1", "1#,2#柜", "GGD", "台", "3" },
                new[] { "总计" },
                new[] { "产品名称柜号", "", "1#,2#柜", "", "GGD" },
                new[] { "1", "断路器", "NM1-63", "个", "4", "120", "480", "正泰" },
                new[] { "2", "", "空名称被跳过" },
                new[] { "3", "接触器", "CJX2", "个", "2", "80", "160", "德力西" },
                new[] { "报价人" },
            };
            for (int i = 0; i < rows.Length; i++)
            {
                IRow row = sheet.CreateRow(i);
                for (int j = 0; j < rows[i].Length; j++)
                    row.CreateCell(j).SetCellValue(rows[i][j]);
            }
            string path = Path.Combine(Path.GetTempPath(), "quotation-" + Guid.NewGuid().ToString("N") + ".xls");
            using (FileStream fs = File.Create(path))
                wb.Write(fs);
            return path;
        }

        /// <summary>Answers the plug-in's open-file dialog with the given path.</summary>
        private static void AnswerFileDialog(string path)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps running inside the modal
            // dialog's message loop. It checks every 200 ms until a modal form is open.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                // The editable combo box is the file name box. Combo boxes in DropDownList style
                // are passed over.
                Control box = FindAll(dialog).First(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList);
                box.Text = path;
                ((IButtonControl)FindAll(dialog).First(c => c is Button b && b.Text.Contains("Open"))).PerformClick();
            };
            timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<Control> FindAll(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in FindAll(c))
                    yield return child;
            }
        }

        [Fact]
        public void DorviDorImportsOldQuotationThroughPluginLoader()
        {
            string path = MakeQuotation();
            PluginLoader.LoadAllPlugins();
            // Single throws if the plug-in is missing or loaded twice.
            ICustomDllTool tool = PluginLoader.plugins.Single(p => p.Name == "旧报价文件导入工具（示例公司）");
            DataSet imported = null;
            // The plug-in hands over the imported data set as the event's sender.
            tool.ImportExcel += (sender, e) => imported = (DataSet)sender;
            // Has to be armed before Excute, which blocks until the dialog is answered.
            AnswerFileDialog(path);
            tool.Excute();

            Assert.NotNull(imported);
            Assert.Equal(Path.GetFileNameWithoutExtension(path), imported.DataSetName);
            DataTable tree = imported.Tables["T_ProjectTree"];
            Assert.Equal(new[] { "报价", "1#柜", "2#柜" }, tree.Rows.Cast<DataRow>().Select(r => r["F_Name"].ToString()));
            Assert.Equal("3", tree.Rows[1]["F_Number"]);
            DataTable bom = imported.Tables["T_BOM"];
            // Two named parts for each of the two cabinets gives 4 rows.
            Assert.Equal(4, bom.Rows.Count);
            Assert.Equal(new[] { "断路器", "接触器" }, bom.Select("F_ProjectTree_ID='" + tree.Rows[2]["F_ProjectTree_ID"] + "'").Select(r => r["F_Name"].ToString()));
        }
    }
}
