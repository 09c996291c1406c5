using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class RepairToolTests
    {
        private const string Disabled = @"SOFTWARE\MicroSoft\Office\15.0\Excel\Resiliency\DisabledItems";

        private const string LoaderKey = @"Software\Wow6432Node\Microsoft\Office\Excel\AddIns\ExWinnerLoader";

        [Fact]
        public void RepairClearsDisabledItemsAndRebuildsVstoKeys()
        {
            // Seeds one disabled item and one value literally named "(默认)". Only the latter must
            // survive the repair.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Disabled))
            {
                key.SetValue("ExWinner", new byte[] { 1, 2 });
                key.SetValue("(默认)", "kept");
            }
            // A stale solution metadata key. Afterwards only the two rebuilt keys may remain.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\VSTO\SolutionMetadata\{00000000-0000-0000-0000-000000000001}"))
                key.SetValue("addInName", "stale");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LoaderKey))
                key.SetValue("LoadBehavior", 0);

            string exe = Path.Combine(Path.GetDirectoryName(typeof(RepairToolTests).Assembly.Location), "ExWinnerRepairTool.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                // The line answers the tool's closing prompt. Output is read to the end before
                // waiting, so the tool cannot stall on a full pipe.
                p.StandardInput.WriteLine();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Disabled))
                Assert.Equal(new[] { "(默认)" }, key.GetValueNames());
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\VSTO\SolutionMetadata"))
            {
                // Names are lowered and sorted, so neither letter case nor order matters.
                Assert.Equal(new[] { "{554e4f70-a9d8-4654-adc1-d06355358360}", "{de7cd91c-a3bc-4954-ac42-48169388085d}" }, key.GetSubKeyNames().Select(n => n.ToLower()).OrderBy(n => n));
                Assert.Equal("ExWinnerLoader", key.OpenSubKey("{554E4F70-A9D8-4654-ADC1-D06355358360}").GetValue("addInName"));
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\VSTO\Security\Inclusion\509fbc82-dfe6-448d-b297-8bd691cfb6d9"))
                Assert.EndsWith("/ExWinnerLoader.vsto", (string)key.GetValue("Url"));
            // WMI is not there, so the bitness is unknown and the 32-bit Office keys of a 64-bit system are written.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LoaderKey))
                Assert.Equal(3, key.GetValue("LoadBehavior"));
        }
    }
}
