using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The launcher (AppStart.exe) run from its own copy of the add-in folder, against the update
    /// description the server publishes (tests/App.config's server on 8585) and one of a newer version.
    /// </summary>
    public class AppStartTests
    {
        private const string InstallRoot = @"SOFTWARE\Wow6432Node\Microsoft\Office\15.0\Excel\InstallRoot";

        [Fact]
        public void LauncherStartsExcelOrUpdatesFirst()
        {
            string bin = Path.GetDirectoryName(typeof(AppStartTests).Assembly.Location);
            string root = Path.Combine(Path.GetTempPath(), "AppStartTests-" + Guid.NewGuid().ToString("N"));
            string app = Path.Combine(root, "app"), office = Path.Combine(root, "office"), feed = Path.Combine(root, "feed");
            Directory.CreateDirectory(app);
            Directory.CreateDirectory(office);
            Directory.CreateDirectory(feed);
            foreach (string file in new[] { "AppStart.exe", "FSLib.App.SimpleUpdater.dll", "Velnera.dll", "ExWinner.dll", "ExWinner.dll.config" })
                File.Copy(Path.Combine(bin, file), Path.Combine(app, file));
            // Until the Excel host is built here: an Excel.exe that notes it was started.
            Compile(Path.Combine(office, "Excel.exe"), true, "class Excel { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"started.txt\", \"\"); } }");
            string started = Path.Combine(office, "started.txt");

            // Connected through a proxy on this machine (no ping), and Excel where the Office keys say.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
            {
                key.SetValue("ProxyEnable", 1);
                key.SetValue("ProxyServer", "127.0.0.1:8585");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallRoot))
                key.SetValue("Path", office + Path.DirectorySeparatorChar);
            try
            {
                // The published version is the installed one: Excel is started, nothing installed.
                RunLauncher(app);
                Assert.True(WaitFor(started), "Excel was not started");

                // A newer version: its package is unpacked over the add-in folder, then Excel is started.
                File.Delete(started);
                Directory.CreateDirectory(Path.Combine(root, "package"));
                File.WriteAllText(Path.Combine(root, "package", "ExWinner.txt"), "99.0.0.0");
                ZipFile.CreateFromDirectory(Path.Combine(root, "package"), Path.Combine(feed, "ExWinner-99.0.0.0.zip"));
                File.WriteAllText(Path.Combine(feed, "update.xml"), "<UpdateInfo><AppVersion>99.0.0.0</AppVersion><Package>ExWinner-99.0.0.0.zip</Package></UpdateInfo>");
                File.WriteAllText(Path.Combine(app, "ExWinner.dll.config"), "<configuration><appSettings><add key=\"UpdateUrl\" value=\"" + new Uri(Path.Combine(feed, "update.xml")).AbsoluteUri + "\" /></appSettings></configuration>");
                RunLauncher(app);
                Assert.Equal("99.0.0.0", File.ReadAllText(Path.Combine(app, "ExWinner.txt")));
                Assert.True(WaitFor(started), "Excel was not started after the update");
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallRoot))
                    key.DeleteValue("Path", false);
                Directory.Delete(root, true);
            }
        }

        private static void Compile(string output, bool exe, string source)
        {
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = output, GenerateExecutable = exe }, source);
            Assert.Empty(results.Errors);
        }

        /// <summary>Runs AppStart.exe in the add-in folder; it ends once it has handed over to Excel.</summary>
        private static void RunLauncher(string app)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "AppStart.exe") { UseShellExecute = false, WorkingDirectory = app };
            using (Process p = Process.Start(info))
            {
                if (!p.WaitForExit(60000))
                {
                    p.Kill();
                    Assert.Fail("the launcher did not end");
                }
            }
        }

        private static bool WaitFor(string file)
        {
            for (int i = 0; i < 300 && !File.Exists(file); i++)
                Thread.Sleep(100);
            return File.Exists(file);
        }
    }
}
