using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelDna.Integration;
using ExcelHost;
using Microsoft.Win32;
using Velnera.Common;
using Velnera.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// Excel with the add-in, loaded once per test run by ExcelHost (the add-in's ribbon class can be created only
    /// once in a process: it registers its page bridges by name); closed when the collection's tests are done.
    /// </summary>
    public class AddIn : IDisposable
    {
        public AddIn()
        {
            // In the test runner's application domain under Mono the app settings are gone once a SOAP
            // client exists (see ServerTests); the data layers then fall back to GlobalDefines.ServerUrl,
            // which is pointed at the server App.config names.
            GlobalDefines.ServerUrl = CommonDefine.Configuration.AppSettings.Settings["ServerURL"].Value;
            // Internet Explorer's proxy setting points at this machine, so the add-in's network check
            // (API.IsConnected) takes the network as there and pings no outside address.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
            {
                key.SetValue("ProxyEnable", 1);
                key.SetValue("ProxyServer", "127.0.0.1:8585");
            }
            // The data layers are one per process; tests run before may have pointed them elsewhere.
            ServerTests.DataLayer();
            Host = Host.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelAddIn4Scm.dna"));
        }

        public Host Host { get; }

        public void Dispose()
        {
            Host.Shutdown();
            // Later tests get an Excel of their own, without the add-in's event handlers.
            ExcelDnaUtil.Application = new Excel.Application();
            // The windows the jobs left open go while the display is there: Mono's finalizers of their drawing
            // buffers fail once the test domain is unloaded ("Finalization of domain Tests timed out").
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>The tests that run on the add-in, all on the one loaded add-in.</summary>
    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddIn>
    {
    }
}
