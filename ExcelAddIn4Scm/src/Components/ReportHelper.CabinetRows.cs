/*
 * Keeps per-folder cabinet bookkeeping in the _dsCabinetRecord DataSet and replays it onto a
 * report worksheet. The Add and Update methods record row ranges to format, row ranges to delete
 * and the rows holding cabinet totals. UpdateCabinetRecord and MerageCabinetTotal shift the stored
 * total rows as rows are removed or added. CleanCabinetRows later pastes template formats onto the
 * recorded format ranges, then deletes the recorded ranges, grouping each into multi-area
 * addresses. The remaining helpers remove pictures and named custom properties from a sheet, or
 * insert an image, and ignore any failure.
 */
using System;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Windows.Forms;
using ExcelAddIn4Scm.Common;
namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted literal in a DataTable.Select
        /// filter; for example "a'b" becomes "a''b". A null value stays null, and concatenating it
        /// into the filter produces an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void CleanCabinetRows(string folderName, Worksheet sheet,  Worksheet formatSheet)
        {
            DataTable mCabinetRowTable = _dsCabinetRecord.Tables["CabinetFormatRow"];
            string sCopy = "";
            // Each pass copies the template rows for one format type to the clipboard, then pastes
            // only their formats onto every recorded range of that type for the folder.
            for (int fType = 4; fType > 0; fType--)
            {
                switch (fType)
                {
                    case 0:
                        ((Range)formatSheet.Rows["1:10", Type.Missing]).Copy(Type.Missing);
                        break;
                    case 1:
                        ((Range)formatSheet.Rows["11:13", Type.Missing]).Copy(Type.Missing);
                        break;
                    case 2:
                        ((Range)formatSheet.Rows["12:13", Type.Missing]).Copy(Type.Missing);
                        break;
                    case 3:
                         ((Range)formatSheet.Rows["18:19", Type.Missing]).Copy(Type.Missing);
                        break;
                    case 4:
                        ((Range)formatSheet.Rows["14:17", Type.Missing]).Copy(Type.Missing);
                        break;
                }


                // Matches rows by folder and format type and sorts them by start row, highest
                // first, so the address string lists the lower ranges first.
                foreach (DataRow dr in mCabinetRowTable.Select("FolderName = '" +
                    EscapeFilterValue(folderName) + "' and FormatType = " + fType, "FormatRowStart desc"))
                {
                    int startRow = Convert.ToInt32(dr["FormatRowStart"]);
                    int endRow = Convert.ToInt32(dr["FormatRowEnd"]);
                    // Pastes the ranges gathered so far before the address grows past 255
                    // characters, the length limit Excel puts on a range address string, then
                    // starts a new batch.
                    if ((sCopy + startRow.ToString() + ":" + endRow.ToString()).Length >= 255)
                    {
                        sCopy = sCopy.Trim(',');
                        sheet.get_Range(sCopy, Type.Missing).PasteSpecial(XlPasteType.xlPasteFormats,
                                  XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                  false, false);
                        sCopy = "";
                    }
                    // Builds a multi-area address; for example, ranges 20-21 and then 12-13 give
                    // "20:21,12:13," before the trailing comma is trimmed.
                    sCopy = sCopy + startRow.ToString() + ":" + endRow.ToString();
                    sCopy += ",";
                }
                sCopy = sCopy.Trim(',');
                if (!string.IsNullOrEmpty(sCopy))
                {
                    sheet.get_Range(sCopy, Type.Missing).PasteSpecial(XlPasteType.xlPasteFormats,
                                          XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                          false, false);
                    sCopy = "";
                }

            }

            // Deletion runs after formatting because the stored row numbers refer to the sheet
            // before any rows are removed, and each delete shifts the rows below it upward.
            DataTable dtDel = _dsCabinetRecord.Tables["CabinetDelRow"];
            string sDel = "";
            // Sorting by start row from highest to lowest deletes the lower batches first, so rows
            // that a later batch refers to keep their numbers.
            foreach (DataRow dr in dtDel.Select("FolderName = '" +
                EscapeFilterValue(folderName) + "'", "DelRowStart desc"))
            {
                if((sDel + dr["DelRowStart"].ToString() + ":" +
                    dr["DelRowEnd"].ToString()).Length >= 255)
                {
                    sDel = sDel.Trim(',');
                    sheet.get_Range(sDel, Type.Missing).Delete(XlDeleteShiftDirection.xlShiftUp);
                    sDel = "";
                }
                sDel = sDel + dr["DelRowStart"].ToString() + ":" +
                    dr["DelRowEnd"].ToString();
                sDel += ",";
            }
            sDel = sDel.Trim(',');
            if (!string.IsNullOrEmpty(sDel))
            {
                sheet.get_Range(sDel, Type.Missing).Delete(XlDeleteShiftDirection.xlShiftUp);
                sDel = "";
            }
            
        }

        /// <summary>
        /// Empties every table and then drops the DataSet, so later Add and Update calls return at
        /// once until a new DataSet is assigned. Any exception is swallowed.
        /// </summary>
        private void ClsCabinetRecord()
        {
            try
            {
                if (this._dsCabinetRecord == null)
                {
                    return;
                }
                foreach (DataTable dt in this._dsCabinetRecord.Tables)
                {
                    dt.Rows.Clear();
                }
                this._dsCabinetRecord = null;
            }
            catch 
            {

            }
        }
        /// <summary>
        /// Records a deleted range and moves the folder's total rows to match. Ranges whose start
        /// is not below their end are ignored.
        /// </summary>
        private void UpdateCabinetRecord(string folderName, string cabinetId,int delRowStart, int delRowEnd)
        {
            if (this._dsCabinetRecord == null || this._dsCabinetRecord.Tables.Count == 0)
            {
                return ;
            }
            if (delRowStart >= delRowEnd)
            {
                return;
            }
            AddCabinetDelRow(folderName, cabinetId, delRowStart, delRowEnd);
            DataTable mCabinetTotalTable = this._dsCabinetRecord.Tables["CabinetTotal"];
            foreach (DataRow row in mCabinetTotalTable.Select("FolderName = '" +
                EscapeFilterValue(folderName) + "'"))
            {
                int n = Convert.ToInt32(row["CabinetTotalRow"]);
                // Totals at or after the deleted start move up by the size of the range; for
                // example, deleting 10-14 removes 5 rows, so a total at row 20 becomes 15.
                if (n >= delRowStart)
                {
                    n = n - (delRowEnd - delRowStart + 1);
                    row["CabinetTotalRow"] = n;
                }
            }

        }

        /// <summary>
        /// Records the row that holds a cabinet's total. It does nothing when the DataSet is
        /// missing or has no tables.
        /// </summary>
        private void AddCabinetTotal(string folderName, string cabinetId, int totalRow)
        {
            if (this._dsCabinetRecord == null || _dsCabinetRecord.Tables.Count == 0)
            {
                return;
            }
            DataTable mCabinetTotalTable = _dsCabinetRecord.Tables["CabinetTotal"];
            DataRow newRow = mCabinetTotalTable.NewRow();
            newRow["FolderName"] = folderName;
            newRow["CabinetId"] = cabinetId;
            newRow["CabinetTotalRow"] = totalRow;
            mCabinetTotalTable.Rows.Add(newRow);
        }
        private void AddCabinetDelRow(string folderName, string cabinetId, int delRowStart, int delRowEnd)
        {
            if (this._dsCabinetRecord == null || _dsCabinetRecord.Tables.Count == 0)
            {
                return;
            }
            // A range with equal start and end, which is a single row, is not recorded.
            if (delRowStart >= delRowEnd)
            {
                return;
            }
            DataTable mCabinetDelRowTable = _dsCabinetRecord.Tables["CabinetDelRow"];
            DataRow newRow = mCabinetDelRowTable.NewRow();
            newRow["FolderName"] = folderName;
            newRow["CabinetId"] = cabinetId;
            newRow["DelRowStart"] = delRowStart;
            newRow["DelRowEnd"] = delRowEnd;
            mCabinetDelRowTable.Rows.Add(newRow);
         }
        /// <summary>
        /// formatType picks which template rows CleanCabinetRows copies, with values 1 to 4 mapped
        /// to different row blocks of the format sheet.
        /// </summary>
        private void AddCabinetFormatRow(string folderName, string cabinetId, int formatRowStart, int formatRowEnd,int formatType)
        {
            if (this._dsCabinetRecord == null || _dsCabinetRecord.Tables.Count == 0)
            {
                return;
            }
            DataTable mCabinetRowTable = _dsCabinetRecord.Tables["CabinetFormatRow"];
            DataRow newRow = mCabinetRowTable.NewRow();
            newRow["FolderName"] = folderName;
            newRow["CabinetId"] = cabinetId;
            newRow["FormatRowStart"] = formatRowStart;
            newRow["FormatRowEnd"] = formatRowEnd;
            newRow["FormatType"] = formatType;
            mCabinetRowTable.Rows.Add(newRow);
        }
        /// <summary>
        /// Adds addCount to every total row of the folder; for example, with addCount 3 a total at
        /// row 15 becomes 18, and a negative count moves totals up.
        /// </summary>
        private void MerageCabinetTotal(string folderName, int addCount)
        {
            if (this._dsCabinetRecord == null || this._dsCabinetRecord.Tables.Count == 0)
            {
                return;
            }
            DataTable mCabinetTotalTable = this._dsCabinetRecord.Tables["CabinetTotal"];
            foreach (DataRow row in mCabinetTotalTable.Select("FolderName = '" +
                EscapeFilterValue(folderName) + "'"))
            {
                int n = Convert.ToInt32(row["CabinetTotalRow"]);
                n += addCount;
                row["CabinetTotalRow"] = n;
            }

        }

        /// <summary>
        /// Inserts the picture at PrivUtilTools.userFilePath only when the path is set, the file
        /// exists and a sheet is given. Any error is swallowed.
        /// </summary>
        private void InsertPic(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                string strPic = PrivUtilTools.userFilePath;
                if (string.IsNullOrEmpty(strPic) || !System.IO.File.Exists(strPic) || sheet == null)
                {
                    return;
                }
                // The sheet is unprotected with no password before the picture is inserted.
                sheet.Unprotect(null);
                try
                {
                     // A failure to select the sheet is ignored, and the insert is still
                     // attempted.
                     sheet.Select(Type.Missing);
                }
                catch (Exception)
                {
                }
                // The target area spans rows 2 to 3 and columns 1 to 3, that is, A2:C3.
                RibbonScm.mInstance.InsertPicture(sheet.Range[sheet.Cells[2, 1], sheet.Cells[3, 3]], sheet, strPic);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the pictures (the user's logo over each cabinet) from a sheet before it goes into
        /// a report; a failure leaves them and raises no error.
        /// </summary>
        private void DeletePic(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            try
            {
                sheet.Unprotect(null);
                // Loops from the last shape down, because each delete renumbers the shapes after
                // it.
                for (int i = sheet.Shapes.Count; i >= 1; i--)
                {
                    sheet.Shapes.Item(i).Delete();
                }
            }
            catch
            {
            }
        }

        private void DelSheetProp(Worksheet sheet)
        {
            try{
                CustomProperties props = sheet.CustomProperties;
                // Loops backward so that deleting a property does not shift the index of the ones
                // still to be checked. Only the four named properties are removed.
                for (int i = props.Count; i >= 1; i--)
                {
                    CustomProperty cp = props[i];
                    if(cp.Name == "SCMPROJECTID" || cp.Name ==  "SCMZIP" || cp.Name == "SCMDATA" || cp.Name == "SCMID")
                    {
                        cp.Delete();
                    }
                }
            }
            catch
            {
            }
        }
    }
    
}
