// Example host for the plug-ins (no program of the project loads them): loads every plug-in from
// the Plugin folder beside ICustomTool.dll, prints their names, runs the one named on the command
// line and prints the tables it hands back through ImportExcel.
using System;
using System.Data;
using ICustomTool;

namespace PluginHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            PluginLoader.LoadAllPlugins();
            foreach (ICustomDllTool plugin in PluginLoader.plugins)
            {
                Console.WriteLine(plugin.Name);
            }
            if (args.Length == 0)
            {
                return 0;
            }
            ICustomDllTool tool = PluginLoader.plugins.Find(p => p.Name == args[0]);
            if (tool == null)
            {
                Console.Error.WriteLine("No plug-in named " + args[0]);
                return 1;
            }
            tool.ImportExcel += (sender, e) => Print((DataSet)sender);
            tool.Excute();
            return 0;
        }

        private static void Print(DataSet ds)
        {
            Console.WriteLine(ds.DataSetName);
            foreach (DataTable table in ds.Tables)
            {
                Console.WriteLine("[" + table.TableName + "] " + table.Rows.Count + " rows");
                foreach (DataRow row in table.Rows)
                {
                    Console.WriteLine(string.Join(" | ", row.ItemArray));
                }
            }
        }
    }
}
