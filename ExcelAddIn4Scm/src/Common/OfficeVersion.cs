using Globals;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// The Office versions the ribbon code compares the running version (ThisAddIn.OfficeVersion) with,
    /// under the names it uses for them.
    /// </summary>
    public static class OfficeVersion
    {
        public const ThisAddIn.OfficeVer Office2013 = ThisAddIn.OfficeVer.v2013;
        public const ThisAddIn.OfficeVer Office_2013 = Office2013;
        public const ThisAddIn.OfficeVer O2013 = Office2013;
    }
}
