// Stand-in for the application update library (FSLib.App.SimpleUpdater): a small working updater.
//
// CheckUpdateSimple(url) downloads, on a background thread, the update description at url (http://,
// https:// or file://), a small XML file:
//
//   <UpdateInfo>
//     <AppVersion>1.2.3.4</AppVersion>        the version on offer
//     <Package>ExWinner-1.2.3.4.zip</Package> the update package: a zip, its URL relative to the description
//   </UpdateInfo>
//
// When AppVersion is not newer than Context.CurrentVersion it raises NoUpdatesFound. When it is
// newer it downloads the package, closes the processes running from the application folder (if
// Context.AutoKillProcesses), unpacks the package over that folder and raises UpdateFinished. Any
// failure (download, XML, version, package) raises Error. There is no prompt and no external
// updater program, so UpdateCancelled and ExternalUpdateStarted are never raised.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Xml;

namespace FSLib.App.SimpleUpdater
{
    public class UpdateContext
    {
        /// <summary>Close the processes running from the application folder before updating it.</summary>
        public bool AutoKillProcesses { get; set; }

        /// <summary>The version of the installed application.</summary>
        public Version CurrentVersion { get; set; }
    }

    public class Updater
    {
        private static readonly Updater _instance = new Updater();

        public static Updater Instance
        {
            get { return _instance; }
        }

        public UpdateContext Context { get; } = new UpdateContext();

        public event EventHandler Error;
        public event EventHandler NoUpdatesFound;
        public event EventHandler UpdateFinished;
        public event EventHandler UpdateCancelled;
        public event EventHandler ExternalUpdateStarted;

        /// <summary>Checks the update description at url on a background thread and raises the event that fits.</summary>
        public static void CheckUpdateSimple(string url)
        {
            new Thread(() => Instance.CheckUpdate(url)) { IsBackground = true }.Start();
        }

        private void CheckUpdate(string url)
        {
            EventHandler result;
            try
            {
                XmlDocument doc = new XmlDocument();
                using (WebClient client = new WebClient())
                    doc.LoadXml(client.DownloadString(url));
                Version version = new Version(doc.SelectSingleNode("/UpdateInfo/AppVersion").InnerText.Trim());
                if (version > Context.CurrentVersion)
                {
                    string package = doc.SelectSingleNode("/UpdateInfo/Package").InnerText.Trim();
                    Install(new Uri(new Uri(url), package));
                    result = UpdateFinished;
                }
                else
                    result = NoUpdatesFound;
            }
            catch (Exception)
            {
                result = Error;
            }
            if (result != null)
                result(this, EventArgs.Empty);
        }

        private void Install(Uri package)
        {
            string appFolder = AppDomain.CurrentDomain.BaseDirectory;
            string zipFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(package.LocalPath));
            using (WebClient client = new WebClient())
                client.DownloadFile(package, zipFile);
            if (Context.AutoKillProcesses)
                KillProcessesIn(appFolder);
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(appFolder, entry.FullName);
                    if (entry.Name == "")
                        Directory.CreateDirectory(target);
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
            }
            File.Delete(zipFile);
        }

        private static void KillProcessesIn(string folder)
        {
            int self = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    if (process.Id != self && process.MainModule.FileName.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                        process.Kill();
                }
                catch (Exception)
                {
                    // Processes of other users or already ended cannot be read; they are left alone.
                }
            }
        }
    }
}
