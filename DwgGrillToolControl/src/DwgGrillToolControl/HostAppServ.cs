using System;
using System.IO;
using Teigha.DatabaseServices;

namespace DwgGrillToolControl
{
    /// <summary>
    /// The tool's host services for the drawing library: where the files a drawing names (plot
    /// style tables and the like) are found.
    /// </summary>
    public class HostAppServ : HostApplicationServices
    {
        /// <summary>
        /// Looks for the file as named, then in the tool's own folder. An empty string means it was
        /// found in neither.
        /// </summary>
        public override string FindFile(string fileName, Database database, FindFileHint hint)
        {
            if (File.Exists(fileName))
                return Path.GetFullPath(fileName);
            string inToolFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(fileName));
            return File.Exists(inToolFolder) ? inToolFolder : "";
        }
    }
}
