/*
 * Models one cabinet block inside a folder's worksheet, locating its table, data and reserve areas
 * through workbook-level defined names built from the project tree ID. Row bounds are parsed from
 * each name's local reference text rather than read from the range, so they assume the reference
 * sits on the owning folder's sheet. The static helpers go from a worksheet to its Folder through
 * SCMData. One maps a row to the cabinet whose table covers it, and the other infers the pricing
 * mode from the shape of market price formulas.
 */
using ExcelAddIn4Scm.Common;
using Microsoft.Office.Interop.Excel;
using System;

namespace ExcelAddIn4Scm.Project
{
    public class Cabinet
    {
        /// <summary>
        /// Cabinet reads this folder's _workbook to resolve its names and its _worksheet name to
        /// strip references, so it must be set before any Name or row property is read.
        /// </summary>
        public Folder folder;
        private Name _tableName;
        private Name _dataName;
        private Name _reserveName;

        /// <summary>
        /// Resolved lazily from the workbook's Names. A failed lookup is swallowed and leaves null,
        /// and the lookup is retried on every later get until it succeeds. The row properties below
        /// use the result without a null check, so they throw if the name is missing.
        /// </summary>
        public Name TableName
        {
            get
            {
                if (_tableName == null)
                {
                    try
                    {
                        _tableName = folder._workbook.Names.Item(CommonClass.GetRangeName(F_ProjectTree_ID, CommonClass.RangeNameType.cabinetTable));
                    }
                    catch { }
                }
                return _tableName;
            }
            set { _tableName = value; }
        }

        /// <summary>
        /// Same lazy, failure-tolerant lookup as TableName, for the data-area name.
        /// </summary>
        public Name DataName
        {
            get
            {
                if (_dataName == null)
                {
                    try
                    {
                        _dataName = folder._workbook.Names.Item(CommonClass.GetRangeName(F_ProjectTree_ID, CommonClass.RangeNameType.cabinetData));
                    }
                    catch { }
                }
                return _dataName;
            }
            set { _dataName = value; }
        }

        /// <summary>
        /// Same lazy, failure-tolerant lookup as TableName, for the reserve-area name.
        /// </summary>
        public Name ReserveName
        {
            get
            {
                if (_reserveName == null)
                {
                    try
                    {
                        _reserveName = folder._workbook.Names.Item(CommonClass.GetRangeName(F_ProjectTree_ID, CommonClass.RangeNameType.cabinetReserve));
                    }
                    catch { }
                }
                return _reserveName;
            }
            set { _reserveName = value; }
        }

        public int Table_Start
        {
            get
            {
                // Strips the leading "=", the sheet name and "!" (plus two quotes when the sheet
                // name is quoted), then splits on '$' and ':'. For "=Sheet1!$A$5:$K$20" the
                // remainder "$A$5:$K$20" splits into A, 5, K, 20, so index 1 is the first row (5)
                // and index 3 the last (20). The reference must have column letters and both
                // corners.
                string r = TableName.RefersToLocal;
                if (r.StartsWith("='"))
                {
                    r = r.Substring(4 + folder._worksheet.Name.Length);
                }
                else
                {
                    r = r.Substring(2 + folder._worksheet.Name.Length);
                }
                return int.Parse(r.Split(new[] { '$', ':' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            }
        }
        public int Table_End
        {
            get
            {
                string r = TableName.RefersToLocal;
                if (r.StartsWith("='"))
                {
                    r = r.Substring(4 + folder._worksheet.Name.Length);
                }
                else
                {
                    r = r.Substring(2 + folder._worksheet.Name.Length);
                }
                return int.Parse(r.Split(new[] { '$', ':' }, StringSplitOptions.RemoveEmptyEntries)[3]);
            }
        }
        public int Data_Start
        {
            get
            {
                string r = DataName.RefersToLocal;
                if (r.StartsWith("='"))
                {
                    r = r.Substring(4 + folder._worksheet.Name.Length);
                }
                else
                {
                    r = r.Substring(2 + folder._worksheet.Name.Length);
                }
                // The data name's first and last rows are excluded: a name covering rows 10 to 15
                // gives Data_Start 11 and Data_End 14.
                return int.Parse(r.Split(new[] { '$', ':' }, StringSplitOptions.RemoveEmptyEntries)[1]) + 1;
            }
        }
        public int Data_End
        {
            get
            {
                string r = DataName.RefersToLocal;
                if (r.StartsWith("='"))
                {
                    r = r.Substring(4 + folder._worksheet.Name.Length);
                }
                else
                {
                    r = r.Substring(2 + folder._worksheet.Name.Length);
                }
                return int.Parse(r.Split(new[] { '$', ':' }, StringSplitOptions.RemoveEmptyEntries)[3]) - 1;
            }
        }
        public int Reserve_Start
        {
            get
            {
                string r = ReserveName.RefersToLocal;
                if (r.StartsWith("='"))
                {
                    r = r.Substring(4 + folder._worksheet.Name.Length);
                }
                else
                {
                    r = r.Substring(2 + folder._worksheet.Name.Length);
                }
                // Reserve bounds are returned as written, with no row trimmed, unlike the data
                // bounds.
                return int.Parse(r.Split(new[] { '$', ':' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            }
        }
        public int Reserve_End
        {
            get
            {
                string r = ReserveName.RefersToLocal;
                if (r.StartsWith("='"))
                {
                    r = r.Substring(4 + folder._worksheet.Name.Length);
                }
                else
                {
                    r = r.Substring(2 + folder._worksheet.Name.Length);
                }
                return int.Parse(r.Split(new[] { '$', ':' }, StringSplitOptions.RemoveEmptyEntries)[3]);
            }
        }

        //@ 项目树ID
        public String F_ProjectTree_ID = "";


        public Cabinet(Folder f, String ID)
        {
            folder = f;
            F_ProjectTree_ID = ID;
        }

        /// <summary>
        /// 根据索引获取橱柜
        /// </summary>
        public static Cabinet GetByRowIndex(Worksheet sheet, int index)
        {
            // Returns null when the sheet has no SCM ID, no SCMData is found, or no folder is
            // registered under that ID. Otherwise it returns the first cabinet in the folder's
            // list order whose table rows contain index, with both ends inclusive.
            string SCMID = CommonClass.GetSCMID(sheet);
            if (!String.IsNullOrEmpty(SCMID))
            {
                SCMData scmdata = SCMData.GetSCMDATA(sheet.Parent);
                if (scmdata != null && scmdata.Folders.ContainsKey(SCMID))
                {
                    Folder f = scmdata.Folders[SCMID];
                    foreach (Cabinet c in f.Cabinets)
                    {
                        if (index >= c.Table_Start && index <= c.Table_End)
                        {
                            return c;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取系数优化的选项-整柜配比方式；1：按橱柜方式配比；2：按配件方式选择
        /// </summary>
        public static int GetPriceType(Workbook workbook)
        {
            SCMData scmdata = SCMData.GetSCMDATA(workbook);
            foreach (Worksheet s in workbook.Worksheets)
            {
                string SCMID = CommonClass.GetSCMID(s);
                if (!String.IsNullOrEmpty(SCMID) && scmdata != null && scmdata.Folders.ContainsKey(SCMID))
                {
                    foreach (Cabinet c in scmdata.Folders[SCMID].Cabinets)
                    {
                        // The formula array of a multi-cell range is 1-based. The loop starts at
                        // row 2 and stops before the upper bound, so it skips the first and last
                        // rows of the data range, matching the Data_Start/Data_End trimming.
                        object[,] _table = c.DataName.RefersToRange.Formula;
                        for (int j = 2; j < _table.GetUpperBound(0); j++)
                        {
                            if (_table[j, CabinetColumn.market_PriceColumn] != null && _table[j, CabinetColumn.market_PriceColumn].ToString().Trim().StartsWith("="))
                            {
                                // The first price formula with a recognised shape decides:
                                // "=A5*B5*C5" splits on '*' into three parts and yields 1, and
                                // "=A5*B5" splits into two and yields 2. Formulas with any other
                                // part count are skipped and the scan continues.
                                int __l = _table[j, CabinetColumn.market_PriceColumn].ToString().Trim().Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries).Length;
                                if (__l == 3)
                                {
                                    return 1;
                                }
                                else if (__l == 2)
                                {
                                    return 2;
                                }
                            }
                        }
                    }
                }
            }
            // When no sheet decides, the cached configuration value chooses, and anything other
            // than "1" gives 2.
            if (MyConfigCache.MarkedFormulaType == "1") {
                return 1;
            }
            return 2;
        }


    }

}
