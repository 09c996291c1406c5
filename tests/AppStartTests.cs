using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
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
            string app = Path.Combine(root, "app"), feed = Path.Combine(root, "feed");
            Directory.CreateDirectory(app);
            Directory.CreateDirectory(feed);
            foreach (string file in new[] { "AppStart.exe", "FSLib.App.SimpleUpdater.dll", "Velnera.dll", "ExWinner.dll", "ExWinner.dll.config" })
                File.Copy(Path.Combine(bin, file), Path.Combine(app, file));
            // Excel: the host under Excel's name, beside the add-in it loads.
            string excel = Path.Combine(bin, "Excel.exe");
            File.Copy(Path.Combine(bin, "ExcelHost.exe"), excel, true);
            File.Copy(Path.Combine(bin, "ExcelHost.exe.config"), excel + ".config", true);

            // Connected through a proxy on this machine (no ping), and Excel where the Office keys say.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
            {
                key.SetValue("ProxyEnable", 1);
                key.SetValue("ProxyServer", "127.0.0.1:8585");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallRoot))
                key.SetValue("Path", bin + Path.DirectorySeparatorChar);
            try
            {
                // The published version is the installed one: Excel is started, nothing installed.
                RunLauncher(app);
                Assert.True(ExcelRunsAddIn(excel), "Excel was not started with the add-in");

                // A newer version: its package is unpacked over the add-in folder, then Excel is started.
                Directory.CreateDirectory(Path.Combine(root, "package"));
                File.WriteAllText(Path.Combine(root, "package", "ExWinner.txt"), "99.0.0.0");
                ZipFile.CreateFromDirectory(Path.Combine(root, "package"), Path.Combine(feed, "ExWinner-99.0.0.0.zip"));
                File.WriteAllText(Path.Combine(feed, "update.xml"), "<UpdateInfo><AppVersion>99.0.0.0</AppVersion><Package>ExWinner-99.0.0.0.zip</Package></UpdateInfo>");
                File.WriteAllText(Path.Combine(app, "ExWinner.dll.config"), "<configuration><appSettings><add key=\"UpdateUrl\" value=\"" + new Uri(Path.Combine(feed, "update.xml")).AbsoluteUri + "\" /></appSettings></configuration>");
                RunLauncher(app);
                Assert.Equal("99.0.0.0", File.ReadAllText(Path.Combine(app, "ExWinner.txt")));
                Assert.True(ExcelRunsAddIn(excel), "Excel was not started after the update");

                // A description that can't be read: Excel is started all the same, as when offline.
                File.Delete(Path.Combine(feed, "update.xml"));
                RunLauncher(app);
                Assert.True(ExcelRunsAddIn(excel), "Excel was not started without an update description");
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallRoot))
                    key.DeleteValue("Path", false);
                File.Delete(excel);
                File.Delete(excel + ".config");
                Directory.Delete(root, true);
            }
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

        /// <summary>
        /// Whether the Excel at excel is running with the add-in (ExWinner.dll loaded) within 30 s; every Excel
        /// run from there is ended after.
        /// </summary>
        private static bool ExcelRunsAddIn(string excel)
        {
            bool loaded = false;
            for (int i = 0; i < 300 && !loaded; i++, Thread.Sleep(100))
                loaded = Processes(excel).Any(p => ReadProc(p, "maps").Contains("/ExWinner.dll"));
            foreach (string p in Processes(excel))
                try { Process.GetProcessById(int.Parse(p)).Kill(); } catch (Exception) { }
            return loaded;
        }

        /// <summary>The ids of the processes whose command line names the program.</summary>
        private static string[] Processes(string program)
        {
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit) && ReadProc(p, "cmdline").Contains(program)).ToArray();
        }

        private static string ReadProc(string id, string file)
        {
            try { return File.ReadAllText("/proc/" + id + "/" + file); } catch (Exception) { return ""; }
        }
    }
}
