/*
 * Holds shared, settable column numbers for a project's name, prices, gross profit and margin.
 */
using System.Data.SqlClient;
using System.Net.Mail;
using NPOI.SS.Format;
using System.Data.Sql;
using System.Data.SqlTypes;

namespace ExcelAddIn4Scm.Project
{
    public class ProjectColumn
    {
        /// <summary>
        /// Reads grossMarginColumn (6 by default), so reassigning that field also changes this
        /// count.
        /// </summary>
        public static int ColumnsCount { get { return grossMarginColumn; } }

        public static int nameColumn=2;
        public static int totalpriceColumn=3;
        public static int costpriceColumn=4;
        public static int grossProfitColumn=5;
        public static int grossMarginColumn=6;

    }
}
