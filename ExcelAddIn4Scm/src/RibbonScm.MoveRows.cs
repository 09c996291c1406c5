/*
 * Moves one row inside a block of worksheet rows to the top, up or down by a count, or to the
 * bottom, using only Excel range operations. Each move first copies row end and inserts it at end,
 * which adds one spare row. It then shifts part of the block down by one row, cuts the chosen row
 * into the gap, and deletes the row left empty. The sheet therefore ends with the same number of
 * rows it started with. Alongside are a logger, a class holding a sheet, row and array, cabinet
 * event arguments, and helpers that turn JSON values into text.
 */
using System;
using log4net;
using Microsoft.Office.Interop.Excel;
using NetServ.Net.Json;
using ProjectTree = Velnera.Common.DTO.ProjectTreeDTO;

namespace ExcelAddIn4Scm
{
    public partial class RibbonScm
    {
        #region 变量

        /// <summary>
        /// One logger is shared by the whole partial class and is keyed to the RibbonScm type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(RibbonScm));

        public class ExUndoDataClass
        {
            public Worksheet Sheet;
            public int row;
            public object[,] Formula;
        }

        public class CabinetInfoArgs : EventArgs
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string Model { get; set; }
            public string Unit { get; set; }
            public string Size { get; set; }
            public string Style { get; set; }
            public string Remark { get; set; }
            public string Number { get; set; }
            /// <summary>
            /// The backing field defaults to true, so new arguments include the BOM unless a caller
            /// sets IncludeBom to false.
            /// </summary>
            private bool includeBom = true;
            public bool IncludeBom
            {
                get
                {
                    return includeBom;
                }

                set
                {
                    includeBom = value;
                }
            }

            public ProjectTree cabinet { get; set; }
            public double UnitPrice { get; set; }//单价
            public double TotalPrice { get; set; } //合计金额
        }

        public class Common1
        {
            /// <summary>
            /// The value writes itself into a fresh JsonWriter, and the writer's accumulated text
            /// is returned; the JsonArray overload works the same way.
            /// </summary>
            public static string PraseJsonWriter(JsonObject qf)
            {
                var json = new JsonWriter();
                qf.Write(json);
                return json.ToString();
            }

            public static string PraseJsonWriter(JsonArray qf)
            {
                var json = new JsonWriter();
                qf.Write(json);
                return json.ToString();
            }
        }
        #endregion
        #region 下移函数
        /// <summary>
        /// Trace with start 5, count 4, rowIndex 7 and end 9: rows 5–8 are pasted onto 6–9, so old
        /// row 7 sits at 8. Row 8 is then cut to 5 and the empty row 8 is deleted. The result is
        /// old 7, 5, 6, 8, with old 9 back at row 9.
        /// </summary>
        private void MoveRowTop(int rowIndex,
         Microsoft.Office.Interop.Excel.Worksheet thisWorksheet, int start,
         int end, int count)
        {
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range).Copy();
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range)
                .Insert(XlInsertShiftDirection.xlShiftDown);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[start + ":" + (start + count - 1)])
            .Copy();

            // Pasting everything except borders shifts the block down one row while leaving each
            // destination row's own borders in place.
            thisWorksheet.Cells[start + 1, 1].PasteSpecial(
                XlPasteType.xlPasteAllExceptBorders,
                XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                false,
                false);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex+1])
                .Cut(thisWorksheet.Rows[start]);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex + 1])
                .Delete();
        }
        /// <summary>
        /// The paste shifts rows from rowIndex − moveCount down by one, which frees that row for
        /// the chosen row, now at rowIndex + 1. For example, rowIndex 8 and moveCount 2 put old row
        /// 8 at row 6.
        /// </summary>
        private void MoveRowUp(int rowIndex,
          Microsoft.Office.Interop.Excel.Worksheet thisWorksheet,int start,
          int end,int count,int moveCount)
        {
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range).Copy();
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range)
                .Insert(XlInsertShiftDirection.xlShiftDown);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[(rowIndex - moveCount) + ":"
                + (start + count - 1)]).Copy(
                thisWorksheet.Cells[rowIndex - moveCount + 1, 1]);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex + 1]).Cut(
                thisWorksheet.Rows[(rowIndex - moveCount)]);
            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex + 1]).Delete();
        }
        /// <summary>
        /// With start 5, count 4, rowIndex 6 and moveCount 2, row 8 is copied to 9. Row 6 is cut to
        /// 9 and row 6 is deleted, which gives old 7, 8, 6 at rows 6–8.
        /// </summary>
        private void MoveRowDown(int rowIndex,
           Microsoft.Office.Interop.Excel.Worksheet thisWorksheet, int start,
           int end, int count, int moveCount)
        {
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range).Copy();
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range)
                .Insert(XlInsertShiftDirection.xlShiftDown);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[(rowIndex + moveCount) + ":"
                + (start + count - 1)]).Copy(
                thisWorksheet.Cells[rowIndex + moveCount + 1, 1]);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex]).Cut(
                thisWorksheet.Rows[(rowIndex + moveCount + 1)]);
            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex]).Delete();
        }
        /// <summary>
        /// No shifting paste is needed here. The chosen row is cut straight onto row start + count,
        /// and deleting its old row pulls the rows below it up by one.
        /// </summary>
        private void MoveRowBottom(int rowIndex,
          Microsoft.Office.Interop.Excel.Worksheet thisWorksheet, int start,
          int end, int count)
        {
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range).Copy();
            (thisWorksheet.Rows[end] as Microsoft.Office.Interop.Excel.Range)
                .Insert(XlInsertShiftDirection.xlShiftDown);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex]).Cut(
                thisWorksheet.Rows[(start + count)]);

            ((Microsoft.Office.Interop.Excel.Range)thisWorksheet.Rows[rowIndex]).Delete();
        }
        #endregion
    }
}
