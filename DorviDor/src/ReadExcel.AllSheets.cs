/*
 * Reads every worksheet of an Excel workbook into a DataSet, with one DataTable per sheet named
 * after that sheet. The file name picks the NPOI reader. The whole workbook is loaded and the file
 * closed, and then each sheet is walked the same way: row 0 supplies the column names, and every
 * later row that exists becomes one DataRow. Cells are placed by their column index and converted
 * by type, so date-formatted numbers come out as DateTime values and other numbers as text. The
 * two reader branches repeat the same sheet-walking code.
 */
using System;
using System.IO;
using System.Data;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DorviDor
{
    public partial class ReadExcel
    {
        /// <summary>
        /// Tables are added in sheet order, starting from sheet 0. The file must exist and be
        /// readable, because the FileStream constructor throws otherwise and nothing here catches
        /// it.
        /// </summary>
        public DataSet GetAllSheetData(string filename)
        {
            DataSet data = new DataSet();
            // A ".xlsx" in any letter case found after the first character picks the XSSF reader;
            // every other name is opened as a binary .xls workbook.
            if(filename.IndexOf(".xlsx", StringComparison.OrdinalIgnoreCase)>0)
            {
                XSSFWorkbook hssfworkbook;
                // The stream is needed only while the constructor parses the package. Once the
                // using block disposes it, the loop reads from the workbook object already built.
                using(FileStream file=new FileStream(filename,FileMode.Open,FileAccess.Read))
                {
                    hssfworkbook=new XSSFWorkbook(file);
                }
                // Sheet indexes run from 0 to NumberOfSheets - 1, so a workbook with three sheets
                // gives tables for indexes 0, 1 and 2, in that order.
                for (int numSheets = 0; numSheets < hssfworkbook.NumberOfSheets; numSheets++)
                {
                    ISheet sheet = hssfworkbook.GetSheetAt(numSheets);
                    if(sheet!=null)
                    {
                        DataTable dt=new DataTable();
                        dt.TableName=sheet.SheetName;
                        // Without a row 0 the table gets no columns at all. Every cell below then
                        // fails the column-index check, and each data row is added with no fields.
                        IRow rowData = sheet.GetRow(0);
                        if(rowData!=null)
                        {
                            // Header cells are read by column index, as data below is placed, so
                            // a gap in the header row still gets a column. An empty or repeated
                            // name gets a default column name.
                            for (int j = 0; j < rowData.LastCellNum; j++)
                            {
                                // LastCellNum is one past the last used cell index, so a header
                                // whose last cell sits in column C (index 2) gives LastCellNum 3
                                // and columns 0, 1 and 2.
                                ICell c = rowData.GetCell(j);
                                string name = c == null ? "" : c.ToString();
                                if (dt.Columns.Contains(name))
                                    name = "";
                                // A column added by name alone has the DataColumn default type of
                                // string.
                                dt.Columns.Add(name);
                            }
                        }
                        // Row 0 is the header, so data starts at index 1, and LastRowNum is the
                        // index of the last row, hence the inclusive bound. GetRow returns null
                        // for a row that was never written, and such a row is dropped rather than
                        // added empty, so a table can have fewer rows than the sheet.
                        for (int i = 1; i <= sheet.LastRowNum; i++)
                        {
                            IRow row = sheet.GetRow(i);
                            if (row != null)
                            {
                                // row.Cells lists only the cells that exist in the file, so any
                                // column with no cell in this row keeps its DBNull default in
                                // newRow.
                                DataRow newRow = dt.NewRow();
                                // A cell to the right of the last header column has no column to
                                // go into and is skipped.
                                foreach (var c in row.Cells)
                                {
                                    if (c.ColumnIndex >= dt.Columns.Count)
                                        continue;
                                    switch (c.CellType)
                                    {
                                        // Blank, error and unknown cells leave the field DBNull;
                                        // a formula cell gives its cached result.
                                        case CellType.Blank:
                                            //空值
                                            break;
                                        case CellType.Boolean:
                                            newRow[c.ColumnIndex] = c.BooleanCellValue;
                                            break;
                                        case CellType.Error:
                                            //错误值
                                            break;
                                        // Cached error or blank results fall through all three
                                        // tests and leave the field DBNull. A numeric result is
                                        // handled just like a Numeric cell below.
                                        case CellType.Formula:
                                            //公式
                                            if (c.CachedFormulaResultType == CellType.Numeric)
                                                newRow[c.ColumnIndex] = DateUtil.IsCellDateFormatted(c) ? (object)c.DateCellValue : c.NumericCellValue.ToString();
                                            else if (c.CachedFormulaResultType == CellType.String)
                                                newRow[c.ColumnIndex] = c.StringCellValue;
                                            else if (c.CachedFormulaResultType == CellType.Boolean)
                                                newRow[c.ColumnIndex] = c.BooleanCellValue;
                                            break;
                                        // IsCellDateFormatted looks at the cell's number format,
                                        // so a serial such as 45000 shown with a date format
                                        // becomes a DateTime, while the same number in a General
                                        // cell is stored as the text "45000". double.ToString()
                                        // uses the current culture, so a value such as 1.5 may be
                                        // written with a comma.
                                        case CellType.Numeric:
                                            if (DateUtil.IsCellDateFormatted(c))
                                                newRow[c.ColumnIndex] = c.DateCellValue;
                                            else
                                                newRow[c.ColumnIndex] = c.NumericCellValue.ToString();
                                            break;
                                        case CellType.String:
                                            newRow[c.ColumnIndex] = c.StringCellValue;
                                            break;
                                        case CellType.Unknown:
                                            //未知
                                            break;
                                    }
                                }
                                // A row that exists is added even when all its cells were blank,
                                // so such a row shows up as an all-DBNull row.
                                dt.Rows.Add(newRow);
                            }
                        }
                        data.Tables.Add(dt);
                    }
                }
            }
            else
            {
                // Any name without ".xlsx" past the first character lands here, including
                // non-Excel files. HSSFWorkbook throws for content that is not a binary workbook,
                // and that exception is not caught here.
                HSSFWorkbook hssfworkbook;
                using(FileStream file=new FileStream(filename,FileMode.Open,FileAccess.Read))
                {
                    hssfworkbook=new HSSFWorkbook(file);
                }
                for(int numSheets=0;numSheets<hssfworkbook.NumberOfSheets;numSheets++)
                {
                    ISheet sheet=hssfworkbook.GetSheetAt(numSheets);
                    if (sheet != null)
                    {
                        DataTable dt = new DataTable();
                        dt.TableName = sheet.SheetName;
                        IRow rowData = sheet.GetRow(0);
                        if(rowData!=null)
                        {
                            for (int j = 0; j < rowData.LastCellNum; j++)
                            {
                                ICell c = rowData.GetCell(j);
                                string name = c == null ? "" : c.ToString();
                                if (dt.Columns.Contains(name))
                                    name = "";
                                dt.Columns.Add(name);
                            }
                        }
                        for(int i=1;i<=sheet.LastRowNum;i++)
                        {
                            IRow row = sheet.GetRow(i);
                            if(row!=null)
                            {
                                DataRow newRow = dt.NewRow();
                                foreach(var c in row.Cells)
                                {
                                    if (c.ColumnIndex >= dt.Columns.Count)
                                        continue;
                                    switch(c.CellType)
                                    {
                                        case CellType.Blank:
                                            //空值
                                            break;
                                        case CellType.Boolean:
                                            newRow[c.ColumnIndex] = c.BooleanCellValue;
                                            break;
                                        case CellType.Error:
                                            //错误值
                                            break;
                                        case CellType.Formula:
                                            //公式
                                            if (c.CachedFormulaResultType == CellType.Numeric)
                                                newRow[c.ColumnIndex] = DateUtil.IsCellDateFormatted(c) ? (object)c.DateCellValue : c.NumericCellValue.ToString();
                                            else if (c.CachedFormulaResultType == CellType.String)
                                                newRow[c.ColumnIndex] = c.StringCellValue;
                                            else if (c.CachedFormulaResultType == CellType.Boolean)
                                                newRow[c.ColumnIndex] = c.BooleanCellValue;
                                            break;
                                        case CellType.Numeric:
                                            if (DateUtil.IsCellDateFormatted(c))
                                                newRow[c.ColumnIndex] = c.DateCellValue;
                                            else
                                                newRow[c.ColumnIndex] = c.NumericCellValue.ToString();
                                            break;
                                        case CellType.String:
                                            newRow[c.ColumnIndex] = c.StringCellValue;                                           
                                            break;
                                        case CellType.Unknown:
                                            //未知
                                            break;
                                    }
                                }
                                dt.Rows.Add(newRow);
                            }
                        }
                        data.Tables.Add(dt);
                    }
                }
            }
            // On success the set holds one table per sheet that GetSheetAt returned. An exception
            // from opening or parsing the file reaches the caller instead.
            return data;
        }
    }
}
