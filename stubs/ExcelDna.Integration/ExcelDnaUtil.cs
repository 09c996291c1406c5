// Stand-in for Excel-DNA's ExcelDnaUtil: hands the add-in the Excel application object. The host that
// loads the add-in sets Application (Excel-DNA takes it from the running Excel).
namespace ExcelDna.Integration
{
    public static class ExcelDnaUtil
    {
        public static object Application { get; set; }
    }
}
