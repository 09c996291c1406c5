/*
 * Opens Excel report templates and holds the collections a report is built from: materials grouped
 * by brand name, busbars, accessories and cabinets keyed by cabinet name. Each Open method
 * resolves a template name to a file path, stops with an exception if the file is missing, then
 * opens it in the add-in's Excel application and returns the new workbook.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Data.OleDb;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

using Aga.Controls.Tree;
using Velnera.Common.DTO;
using log4net;
using ExcelAddIn4Scm.Common;

namespace ExcelAddIn4Scm.Components
{
    public partial class ReportHelper
    {
        /// <summary>
        /// Set only by the constructor; the Open methods return new workbooks and do not use this
        /// one.
        /// </summary>
        private Excel.Workbook _Wb;
        List<CabinetDTO> _cabinetList = new List<CabinetDTO>();
        private System.Data.DataSet _dsCabinetRecord;

        /// <summary>
        /// 主材Dict 品牌名称为key
        /// </summary>
        public Dictionary<string, List<BomDTO>> _manufacturerDict = new Dictionary<string, List<BomDTO>>();
        /// <summary>
        /// 供应商Dict 品牌名称为key
        /// </summary>
        public Dictionary<string, List<BomDTO>> _supplierDict = new Dictionary<string, List<BomDTO>>();
        /// <summary>
        /// 母排
        /// </summary>
        public List<BomDTO> _busList = new List<BomDTO>();

        /// <summary>
        /// 辅材
        /// </summary>
        public List<BomDTO> _accessoriesProduct = new List<BomDTO>();

        /// <summary>
        /// 配电柜Dict 柜名为key
        /// </summary>
        public Dictionary<string, List<BomDTO>> _cabinetDict = new Dictionary<string, List<BomDTO>>();


        /// <summary>
        /// The workbook is stored as given, with no null check.
        /// </summary>
        public ReportHelper(Excel.Workbook Wb)
        {
            _Wb = Wb;
        }
        public Excel.Workbook OpenReportTemplate()
        {
            // The returned string is used as a file path: it is checked with File.Exists and
            // passed to Workbooks.Open.
            string _fileName = PrivUtilTools.GetManifestResourceStream("内部审核报表.xlsx");
            // A missing template raises a plain Exception naming the path, before Excel opens
            // anything.
            if (!File.Exists(_fileName)) throw new Exception("模板文件:" + _fileName + "不存在！");
            //打开模板
            Excel.Workbook curWb = Globals.ThisAddIn.Application.Workbooks.Open(_fileName);
            // The caller owns the returned workbook and must close it.
            return curWb;
        }
        public Excel.Workbook OpenCustomReportTemplate()
        {
            // Same steps as the method above, for the client report template.
            string _fileName = PrivUtilTools.GetManifestResourceStream("甲方客户报表.xlsx");
            if (!File.Exists(_fileName)) throw new Exception("模板文件:" + _fileName + "不存在！");
            //打开模板
            Excel.Workbook curWb = Globals.ThisAddIn.Application.Workbooks.Open(_fileName);
            return curWb;
        }


        public Excel.Workbook OpenManufacturerReportTemplate()
        {
            // Same steps again, for the manufacturer summary template.
            string _fileName = PrivUtilTools.GetManifestResourceStream("厂家汇总表.xlsx");
            if (!File.Exists(_fileName)) throw new Exception("模板文件:" + _fileName + "不存在！");
            //打开模板
            Excel.Workbook curWb = Globals.ThisAddIn.Application.Workbooks.Open(_fileName);
            return curWb;
        }


    }

}
