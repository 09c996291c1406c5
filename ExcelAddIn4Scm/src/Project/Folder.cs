/*
 * Represents one folder sheet of an SCM workbook and the ordered cabinets beneath it. Its table,
 * data and reserve areas are found through defined names built from the project tree ID, and row
 * bounds are read from each name's resolved range. Child cabinets are kept in three parallel
 * collections here plus the shared cabinet dictionary on SCMData. AddCabinet, InsertCabinet and
 * DeleteCabinet update all four together, and SortCabinet reorders them by sheet position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;

namespace ExcelAddIn4Scm.Project
{
    public class Folder
    {
        /// <summary>
        /// Derived from the sheet in the constructor. Child cabinets resolve their names through
        /// this workbook and parse references against _worksheet's name.
        /// </summary>
        public Workbook _workbook;
        public Worksheet _worksheet;

        private Name _tableName;
        private Name _dataName;
        private Name _reserveName;

        /// <summary>
        /// Shared registry: the cabinet mutators below also write into its _cabinetsDic.
        /// </summary>
        public SCMData scmdata;



        /// <summary>
        /// Resolved lazily and failure-tolerant: a missing name leaves null and is looked up again
        /// on the next get.
        /// </summary>
        public Name TableName
        {
            get
            {
                if (_tableName == null)
                {
                    try
                    {
                        _tableName = _workbook.Names.Item(CommonClass.GetRangeName(F_ProjectTree_ID, CommonClass.RangeNameType.folderTable));
                    }
                    catch { }
                }
                return _tableName;
            }
            set { _tableName = value; }
        }

        public Name DataName
        {
            get
            {
                if (_dataName == null)
                {
                    try
                    {
                        _dataName = _workbook.Names.Item(CommonClass.GetRangeName(F_ProjectTree_ID, CommonClass.RangeNameType.folderData));
                    }
                    catch { }
                }
                return _dataName;
            }
            set { _dataName = value; }
        }

        public Name ReserveName
        {
            get
            {
                if (_reserveName == null)
                {
                    try
                    {
                        _reserveName = _workbook.Names.Item(CommonClass.GetRangeName(F_ProjectTree_ID, CommonClass.RangeNameType.folderReserve));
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
                return TableName.RefersToRange.Row;
            }
        }
        public int Table_End
        {
            get
            {
                // Last row of the table range: a name covering rows 10 to 15 has Row 10 and
                // Rows.Count 6, giving 15.
                return TableName.RefersToRange.Row + TableName.RefersToRange.Rows.Count - 1;
            }
        }
        public int Data_Start
        {
            get
            {
                // Data and reserve bounds drop the range's first and last rows. For rows 10 to 15,
                // the start is 11 and the end is 10 + 6 - 2 = 14.
                return DataName.RefersToRange.Row + 1;
            }
        }
        public int Data_End
        {
            get
            {
                return DataName.RefersToRange.Row + DataName.RefersToRange.Rows.Count - 2;
            }
        }
        public int Reserve_Start
        {
            get
            {
                return ReserveName.RefersToRange.Row+1;
            }
        }
        public int Reserve_End
        {
            get
            {
                return ReserveName.RefersToRange.Row + ReserveName.RefersToRange.Rows.Count-2;
            }
        }

        //@ 项目树ID
        public String F_ProjectTree_ID = "";


        //@ 此文件夹的下一级子橱柜
        private List<Cabinet> _cabinets = new List<Cabinet>();  //橱柜完整信息
        /// <summary>
        /// Kept in the same order as _cabinets; SortCabinet rebuilds it.
        /// </summary>
        private List<String> _cabinetsIDList = new List<String>(); //橱柜ID有序集合
        /// <summary>
        /// Unordered set of the same IDs, for fast membership tests.
        /// </summary>
        private HashSet<String> _cabinetsIDHash = new HashSet<String>(); //橱柜ID集合


        public Folder(Worksheet sheet, String ID, SCMData data)
        {
            _worksheet = sheet;
            _workbook = _worksheet.Parent;
            F_ProjectTree_ID = ID;
            scmdata = data;
        }



        #region 此文件夹的下一级子橱柜 
        /// <summary>
        /// 橱柜完整信息
        /// </summary>
        public List<Cabinet> Cabinets
        {
            get { return _cabinets; }
        }

        /// <summary>
        /// 橱柜ID有序集合
        /// </summary>
        public List<String> CabinetsIDList
        {
            get { return _cabinetsIDList; }
        }

        /// <summary>
        /// 橱柜ID集合
        /// </summary>
        public HashSet<String> CabinetsIDHash
        {
            get { return _cabinetsIDHash; }
        }

        /// <summary>
        /// 添加橱柜
        /// </summary>
        public void AddCabinet(Cabinet cabinet)
        {
            // IDs must be unique across the SCMData, because Dictionary.Add throws on a repeated
            // ID.
            _cabinets.Add(cabinet);
            _cabinetsIDList.Add(cabinet.F_ProjectTree_ID);
            _cabinetsIDHash.Add(cabinet.F_ProjectTree_ID);
            scmdata._cabinetsDic.Add(cabinet.F_ProjectTree_ID, cabinet);
        }

        /// <summary>
        /// 对此文件夹的下一级子橱柜根据其Table_Start值排序
        /// </summary>
        public void SortCabinet()
        {
            // Each comparison reparses both cabinets' table references, so every cabinet's
            // TableName must resolve. The hash set needs no change because membership is
            // unchanged.
            this._cabinets.Sort(delegate(Cabinet x, Cabinet y)
            {
                return x.Table_Start.CompareTo(y.Table_Start);
            });

            this._cabinetsIDList.Clear();
            foreach (Cabinet c in this._cabinets)
            {
                this._cabinetsIDList.Add(c.F_ProjectTree_ID);
            }
        }

        /// <summary>
        /// 插入橱柜
        /// </summary>
        public void InsertCabinet(int index, Cabinet cabinet)
        {
            // index must lie between 0 and the current count, or List.Insert throws. The ID goes
            // in at the same position so both lists stay parallel.
            this._cabinets.Insert(index, cabinet);
            this._cabinetsIDList.Insert(index, cabinet.F_ProjectTree_ID);
            this._cabinetsIDHash.Add(cabinet.F_ProjectTree_ID);
            scmdata._cabinetsDic.Add(cabinet.F_ProjectTree_ID, cabinet);
        }

        /// <summary>
        /// 删除橱柜
        /// </summary>
        public void DeleteCabinet(Cabinet cabinet)
        {
            // Removing an absent cabinet or ID leaves that collection unchanged without throwing.
            this._cabinets.Remove(cabinet);
            this._cabinetsIDList.Remove(cabinet.F_ProjectTree_ID);
            this._cabinetsIDHash.Remove(cabinet.F_ProjectTree_ID);
            scmdata._cabinetsDic.Remove(cabinet.F_ProjectTree_ID);
        }
        #endregion


        /// <summary>
        /// 根据OrderID判断此橱柜是否显示
        /// </summary>
        public Boolean GetCabinetIsShow(int OrderID)
        {
            // OrderID is an offset from the first data row: with Data_Start 11, OrderID 0 reads
            // row 11 in the price column. The cabinet counts as shown only when that cell holds a
            // formula, so an empty cell or a plain value returns false.
            Object value = this._worksheet.Cells[this.Data_Start + OrderID, FolderColumn.priceColumn].Formula;
            if (value == null || (value != null && !value.ToString().Trim().StartsWith("=")))
            {
                return false;
            }
            return true;
        }
    }
}
