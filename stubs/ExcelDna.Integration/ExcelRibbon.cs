// Stand-in for Excel-DNA's ribbon support (ExcelDna.Integration.CustomUI): the ExcelRibbon base class the
// add-in derives from, with the COM add-in calls the host makes, and the ribbon callback interfaces.
// GetCustomUI returns the <customUI> that the add-in's .dna file holds, as Excel-DNA does.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ExcelDna.Integration.Extensibility
{
    public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1, ext_cm_External = 2, ext_cm_CommandLine = 3 }
    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1 }
}

namespace ExcelDna.Integration.CustomUI
{
    using ExcelDna.Integration.Extensibility;

    public interface IRibbonControl
    {
        string Id { get; }
        string Tag { get; }
        object Context { get; }
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
        void ActivateTab(string ControlID);
    }

    public class ExcelRibbon
    {
        /// <summary>Folder searched for the .dna file; the program's folder unless the host sets it.</summary>
        public static string DnaFolder { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The ribbon XML: the customUI element inside the CustomUI section of the .dna file.</summary>
        public virtual string GetCustomUI(string RibbonID)
        {
            foreach (string dna in Directory.GetFiles(DnaFolder, "*.dna"))
            {
                XElement customUI = XDocument.Load(dna).Descendants().Where(e => e.Name.LocalName == "CustomUI")
                    .SelectMany(e => e.Elements()).FirstOrDefault(e => e.Name.LocalName == "customUI");
                if (customUI != null)
                {
                    return customUI.ToString();
                }
            }
            return null;
        }

        public virtual void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom) { }
        public virtual void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom) { }
        public virtual void OnAddInsUpdate(ref Array custom) { }
        public virtual void OnStartupComplete(ref Array custom) { }
        public virtual void OnBeginShutdown(ref Array custom) { }
    }
}
