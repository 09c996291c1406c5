/*
 * Connects a product-search window to the active Excel worksheet. QueryProductByKey opens or
 * reuses a single search form, and the form's add and replace events write the chosen product at
 * the active cell. Each handler picks its source from the form's cbDq123 checkbox. When it is
 * checked, the product, its appendices, its discounts and its factory ID are loaded from the data
 * layer by a GUID taken from the first grid; otherwise they are built from the cells of the
 * selected row in the second grid. Both paths finish in AddOrReplaceDq123ProductToExcel2, and
 * Replace keeps the row's existing quantity, read from a number column that SetNumCol resolves
 * once and caches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velnera.Common.DTO;
using Velnera.Utils;
using log4net;
using Microsoft.Office.Tools.Ribbon;
using NPOI.SS.Formula.Functions;
using ScmClient;
using ScmClient.Components;
using ScmClient.Components.ProductSelect;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelAddIn4Scm.Components
{
    public partial class QueryProduct
    {
        /// <summary>
        /// The logger is keyed to toggleDq123ProductControl rather than to this class, so entries
        /// written here appear under that name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof (toggleDq123ProductControl));

        /// <summary>
        /// The owning ribbon supplies the data layer, the SCM sheet lookups, the range check and
        /// the IsUpdataBackground flag that the handlers raise while writing.
        /// </summary>
        private readonly RibbonScm _ribbonScm;

        /// <summary>
        /// Column index of the quantity cell in a BOM row. -1 means not yet resolved. Once
        /// SetNumCol sets it, the same value is reused for every later row and worksheet handled by
        /// this instance.
        /// </summary>
        private int _numCol = -1;

        /// <summary>
        /// The one search form shared by all queries. It is null until the first QueryProductByKey
        /// call and is replaced by a new instance whenever it is not visible.
        /// </summary>
        public frmQueryProduct frmQueryPro;


        /// <summary>
        /// 搜索元件
        /// </summary>
        /// <param name="ribbonScm"></param>
        public QueryProduct(RibbonScm ribbonScm)
        {
            _ribbonScm = ribbonScm;
        }

        /// <summary>
        /// Resolves the quantity column from the project tree entry at the given row of an
        /// SCM-tagged sheet. It falls back to column 6 when the sheet has no SCM ID, no entry is
        /// found, or the entry gives a negative column.
        /// </summary>
        private void SetNumCol(Microsoft.Office.Interop.Excel.Worksheet worksheet, int index)
        {
            // After the first resolution this returns at once, so the lookup below runs at most
            // once while _numCol stays non-negative.
            if (_numCol > -1)
            {
                return;
            }
            string strSCMID = _ribbonScm.GetSCMID(worksheet);
            if (!string.IsNullOrEmpty(strSCMID))
            {
                DataSet dsSCMData = _ribbonScm.GetSCMDATA();
                ExcelAddIn4Scm.Project.ProjectTreeExDTO projectTreeExDTO = ExcelAddIn4Scm.Project.ProjectTreeExSrv.GetByRowIndex(index, dsSCMData, strSCMID);
                if (projectTreeExDTO != null)
                {
                    _numCol = projectTreeExDTO.CabinetColumn.numbersColumn;
                }
            }
            // Example: a sheet without an SCM ID leaves _numCol at -1, so quantities are read from
            // column 6.
            if (_numCol < 0)
            {
                _numCol = 6;
            }
        }

        /// <summary>
        /// Shows search results for the key, either in the open form or in a newly created one,
        /// with Excel's wait cursor on for the duration.
        /// </summary>
        public void QueryProductByKey(string key)
        {
            try
            {
                ExcelAddIn4Scm.Common.PrivUtilTools.SetApplicationCursorWait(true);
                // A visible form is re-queried in place and brought back from minimized, so
                // repeated searches don't stack windows.
                if (frmQueryPro != null && frmQueryPro.Visible)
                {
                    frmQueryPro.QueryProductByKey(key);
                    frmQueryPro.WindowState = FormWindowState.Normal;
                    frmQueryPro.Activate();
                }
                else
                {
                    // A new form is created with the current member's tenant login, login and
                    // password. The handlers are detached before being attached, so each one is
                    // subscribed exactly once on this instance.
                    frmQueryPro = frmQueryProduct.CreateForm(_ribbonScm.m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID,
                        _ribbonScm.m_DataLayer.CurrentMemberDTO.F_Login_ID,
                        _ribbonScm.m_DataLayer.CurrentMemberDTO.F_Password, 0, "");
                    frmQueryPro.GridAddClick -= frmQueryPro_GridAddClick;
                    frmQueryPro.GridAddClick += frmQueryPro_GridAddClick;
                    frmQueryPro.GridReplaceClick -= frmQueryPro_GridReplaceClick;
                    frmQueryPro.GridReplaceClick += frmQueryPro_GridReplaceClick;
                    frmQueryPro.FormClosed -= frmQueryPro_FormClosed;
                    frmQueryPro.FormClosed += frmQueryPro_FormClosed;
                    frmQueryPro.QueryProductByKey(key);
                    // Excel's main window handle is wrapped as the owner, so the non-modal form is
                    // tied to Excel's window.
                    frmQueryPro.Show(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd)));
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the caller gets no exception and no form may be shown.
                log.Error(e);
            }
            finally
            {
                // The cursor is reset in finally, so an exception cannot leave Excel stuck on the
                // wait cursor.
                ExcelAddIn4Scm.Common.PrivUtilTools.SetApplicationCursorWait(false);
            }
        }

        /// <summary>
        /// Unchecks the ribbon's input-BOM toggle so its state follows the form's closing.
        /// </summary>
        private void frmQueryPro_FormClosed(object sender, FormClosedEventArgs e)
        {
            _ribbonScm.buttonInputBOM.Checked = false;
        }

        /// <summary>
        /// Inserts the selected product as a new BOM entry at the active cell. The dq123 branch
        /// loads full data from the server, while the other branch copies grid cell values.
        /// </summary>
        private void frmQueryPro_GridAddClick(object sender, EventArgs e)
        {
            if (frmQueryPro.cbDq123.Checked)
            {
                _ribbonScm.IsUpdataBackground = true;
                T_Product currentT_Product;
                T_Class T_Class;
                Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                string currentSupplier;
                double purchaseDiscount;
                double quotingDiscount;
                double numbers;
                string F_Other_ID;
                // When the fetch returns false, nothing is written and only the background flag is
                // reset.
                if (Bydq123ProductControlGridAddReplace(out currentT_Product, out T_Class, out productAppendixDictionary, out currentSupplier, out purchaseDiscount, out quotingDiscount, out numbers, out F_Other_ID))
                {
                    Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                    Microsoft.Office.Interop.Excel.Range activeRange = Globals.ThisAddIn.Application.ActiveCell;
                    // An added entry always starts with a quantity of 1, whatever the fetch
                    // produced.
                    numbers = 1;
                    if (_ribbonScm.IsValidRange(worksheet, activeRange))
                    {
                        AddOrReplaceDq123ProductToExcel2(worksheet, activeRange, currentT_Product, T_Class, productAppendixDictionary, currentSupplier, purchaseDiscount, quotingDiscount, 1, numbers, F_Other_ID, DataType.Asset, DataSourcesType.dq123, RibbonScm.AddType.Add);
                    }
                    else
                    {
                        _ribbonScm.IsUpdataBackground = false;
                        MyMessageBox.MessageBoxShowWarning("请选择有效区域加入元件");
                    }
                }
                // Runs whether or not the write happened, so the flag ends lowered on every
                // non-throwing path of this branch.
                _ribbonScm.IsUpdataBackground = false;
            }
            else
            {
                // The row count only guards against an empty grid; the values themselves come from
                // the first selected row.
                if (frmQueryPro.dataGridViewX2.Rows.Count > 0)
                {
                    _ribbonScm.IsUpdataBackground = true;
                    string F_Other_ID;
                    string F_Product_ID;
                    DataType F_DataType;
                    T_Product currentT_Product;
                    T_Class T_Class;
                    Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                    string currentSupplier;
                    double purchaseDiscount;
                    double quotingDiscount;
                    double numbers;
                    ByProductControlGridAddReplace(out F_Other_ID, out F_Product_ID, out F_DataType, out currentT_Product, out T_Class, out productAppendixDictionary, out currentSupplier, out purchaseDiscount, out quotingDiscount, out numbers);
                    // The grid reader returns the product ID separately and leaves it off the
                    // product object, so it is copied onto the product here before the write.
                    currentT_Product.F_Product_ID = F_Product_ID;
                    Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                    Microsoft.Office.Interop.Excel.Range activeRange = Globals.ThisAddIn.Application.ActiveCell;

                    // This path tags the data as kunluan and passes the data type derived from the
                    // grid row, unlike the dq123 path's fixed Asset type.
                    AddOrReplaceDq123ProductToExcel2(worksheet, activeRange, currentT_Product, T_Class, productAppendixDictionary, currentSupplier, purchaseDiscount, purchaseDiscount, quotingDiscount, numbers, F_Other_ID, F_DataType, DataSourcesType.kunluan, RibbonScm.AddType.Add);
                    _ribbonScm.IsUpdataBackground = false;
                }
                else
                {
                    ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning(_ribbonScm, "无法添加！");
                }
            }
        }

        /// <summary>
        /// Builds the product, its class and its appendices purely from the selected row of the
        /// second grid; no data-layer call is made. Discounts are parsed from the row, the supplier
        /// is blank, and the quantity is 1.
        /// </summary>
        private void ByProductControlGridAddReplace(out string F_Other_ID, out string F_Product_ID, out DataType F_DataType, out T_Product currentT_Product, out T_Class T_Class, out Dictionary<string, T_ProductAppendix> productAppendixDictionary, out string currentSupplier, out double purchaseDiscount, out double quotingDiscount, out double numbers)
        {
            string F_Name = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Name"].Value.ToString();
            string F_Model = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Model"].Value.ToString();
            string F_Manufacturer_ID = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Manufacturer_Name"].Value.ToString();
            string F_Unit = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Unit"].Value.ToString();
            string F_Price = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Price"].Value.ToString();
            F_Other_ID = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Other_ID"].Value.ToString();
            F_Product_ID = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Product_ID"].Value.ToString();
            string F_DataSourcesType = frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_DataSourcesType"].Value.ToString();
            currentT_Product = new T_Product();
            T_Class = new T_Class();
            productAppendixDictionary = new Dictionary<string, T_ProductAppendix>();
            string F_ProductAppendix =
                frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_ProductAppendix"].Value.ToString();
            // A blank or whitespace-only appendix cell yields an empty dictionary.
            if (F_ProductAppendix.Trim() != "")
            {
                // Example: "A+B" gives two appendices keyed "A" and "B", each with price 0 and the
                // product's unit. Parts are not trimmed, so "A + B" gives keys "A " and " B".
                string[] F_ProductAppendixArray = F_ProductAppendix.Split('+');
                foreach (string appendixName in F_ProductAppendixArray)
                {
                    T_ProductAppendix productAppendix = new T_ProductAppendix();
                    // Dictionary.Add throws ArgumentException on a repeated name, so "A+A" aborts
                    // the whole read.
                    productAppendixDictionary.Add(appendixName, productAppendix);
                    productAppendix.F_Model = appendixName;
                    productAppendix.F_Price = 0;
                    productAppendix.F_Unit =
                        frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Unit"].Value.ToString();
                }
            }
            currentT_Product.F_Name = F_Name;
            currentT_Product.F_Model = F_Model;
            currentT_Product.F_Price = (F_Price == "") ? (double?)null : Convert.ToDouble(F_Price);
            currentT_Product.F_Unit = F_Unit;
            // Grid rows carry no class name, so it is left empty, and the manufacturer comes from
            // the F_Manufacturer_Name column.
            T_Class.F_Name = "";
            T_Class._manufacturerName = F_Manufacturer_ID;
            currentSupplier = "";
            // double.Parse throws on an empty cell, including a DBNull value, whose ToString is
            // empty. Both discount columns must therefore hold numbers.
            purchaseDiscount =
                double.Parse(
                    frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Purchase_Discount"].Value.ToString());
            quotingDiscount =
                double.Parse(
                    frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_Quoting_Discount"].Value.ToString());
            var dataSourcesType =
                frmQueryPro.dataGridViewX2.SelectedRows[0].Cells["F_DataSourcesType"].Value.ToString();
            numbers = 1;
            // Source type "4" marks a package row. Any other value lets BomDTO derive the data
            // type from the product name.
            if (dataSourcesType == "4")
            {
                F_DataType = DataType.PackageAdd;
            }
            else
            {
                F_DataType = BomDTO.GetBOMDataTypeFromString(F_Name);
            }
        }



        /// <summary>
        /// Replaces the entry at the active cell with the selected product and keeps the quantity
        /// already stored in that row's number column.
        /// </summary>
        private void frmQueryPro_GridReplaceClick(object sender, EventArgs e)
        {
            if (frmQueryPro.cbDq123.Checked)
            {
                _ribbonScm.IsUpdataBackground = true;
                T_Product currentT_Product;
                T_Class T_Class;
                Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                string currentSupplier;
                double purchaseDiscount;
                double quotingDiscount;
                double numbers;
                string F_Other_ID;
                if (Bydq123ProductControlGridAddReplace(out currentT_Product, out T_Class, out productAppendixDictionary, out currentSupplier, out purchaseDiscount, out quotingDiscount, out numbers, out F_Other_ID))
                {
                    Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                    Microsoft.Office.Interop.Excel.Range activeRange = Globals.ThisAddIn.Application.ActiveCell;
                    numbers = 1;
                    if (_ribbonScm.IsValidRange(worksheet, activeRange))
                    {
                        // The quantity comes from the active row, using the column resolved by
                        // SetNumCol.
                        int bom_row = activeRange.Row;
                        SetNumCol(worksheet, bom_row);
                        object objValue = worksheet.Cells[bom_row, _numCol].Value;
                        // Example: a cell holding "3" gives numbers = 3, and an empty or blank
                        // cell keeps 1. Non-numeric text makes double.Parse throw.
                        if (!(objValue == null || objValue.ToString().Trim() == ""))
                        {
                            numbers = double.Parse(objValue.ToString().Trim());
                        }
                        // The quantity read from the sheet is passed with AddType.Replace so the
                        // write overwrites the existing entry instead of inserting.
                        AddOrReplaceDq123ProductToExcel2(worksheet, activeRange, currentT_Product, T_Class, productAppendixDictionary, currentSupplier, purchaseDiscount, quotingDiscount, 1, numbers, F_Other_ID, DataType.Asset, DataSourcesType.dq123, RibbonScm.AddType.Replace);
                    }
                    else
                    {
                        // Nothing is written when the active cell lies outside a valid BOM range.
                        ExcelAddIn4Scm.Common.PrivUtilTools.MessageBoxShowWarning(_ribbonScm, "请选择有效区域加入元件");
                    }
                }
                _ribbonScm.IsUpdataBackground = false;
            }
            else
            {
                if (frmQueryPro.dataGridViewX2.Rows.Count > 0)
                {
                    _ribbonScm.IsUpdataBackground = true;
                    string F_Other_ID;
                    string F_Product_ID;
                    DataType F_DataType;
                    T_Product currentT_Product;
                    T_Class T_Class;
                    Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                    string currentSupplier;
                    double purchaseDiscount;
                    double quotingDiscount;
                    double numbers;
                    ByProductControlGridAddReplace(out F_Other_ID, out F_Product_ID, out F_DataType, out currentT_Product, out T_Class, out productAppendixDictionary, out currentSupplier, out purchaseDiscount, out quotingDiscount, out numbers);
                    currentT_Product.F_Product_ID = F_Product_ID;
                    Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                    Microsoft.Office.Interop.Excel.Range activeRange = Globals.ThisAddIn.Application.ActiveCell;
                    // The kunluan replace path reads the row quantity the same way, with no range
                    // check before it.
                    int bom_row = activeRange.Row;
                    SetNumCol(worksheet, bom_row);
                    object objValue = worksheet.Cells[bom_row, _numCol].Value;
                    if (!(objValue == null || objValue.ToString().Trim() == ""))
                    {
                        numbers = double.Parse(objValue.ToString().Trim());
                    }
                    AddOrReplaceDq123ProductToExcel2(worksheet, activeRange, currentT_Product, T_Class, productAppendixDictionary, currentSupplier, purchaseDiscount, purchaseDiscount, quotingDiscount, numbers, F_Other_ID, F_DataType, DataSourcesType.kunluan, RibbonScm.AddType.Replace);
                    _ribbonScm.IsUpdataBackground = false;
                }
                else
                {
                    // The warning here uses MyMessageBox directly, while the add handler's
                    // matching branch uses the PrivUtilTools helper.
                    _ribbonScm.IsUpdataBackground = false;
                    MyMessageBox.MessageBoxShowWarning("无法添加！");
                }
            }
        }

        /// <summary>
        /// Loads full product data for the row selected in the first grid. It returns false only
        /// when the data-layer call fails or yields no dataset. currentDiscount and
        /// Discount4Appendix come from the first class-discount row.
        /// </summary>
        private Boolean Bydq123ProductControlGridAddReplace(out T_Product currentT_Product, out T_Class T_Class, out Dictionary<string, T_ProductAppendix> productAppendixDictionary, out string currentSupplier, out double currentDiscount, out double Discount4Appendix, out double numbers, out string F_Other_ID)
        {
            bool f = false;
            DataTable dtProduct = null;
            DataTable dtProductAppendix = null;
            DataTable dtFactoryProduct = null;
            currentT_Product = new T_Product();
            T_Class = new T_Class();
            productAppendixDictionary = new Dictionary<string, T_ProductAppendix>();
            currentSupplier = "";
            // Defaults used when a table is empty: no supplier, discounts of 1, quantity 1, no
            // factory ID.
            currentDiscount = 1;
            Discount4Appendix = 1;
            numbers = 1;
            F_Other_ID = null;
            // Cell index 7 must hold a GUID string; new Guid throws FormatException otherwise, and
            // an empty selection throws before that.
            string F_Product_ID = frmQueryPro.dataGridViewX1.SelectedRows[0].Cells[7].Value.ToString();
            DataLayerResult result =
                _ribbonScm.m_DataLayer.GetProductAndAppendix(new Guid(F_Product_ID));
            if (result == DataLayerResult.Success)
            {
                // The data layer's DsProductAndAppendix holds the result of the
                // GetProductAndAppendix call above, so it must be read right after that call.
                DataSet dsProductAndAppendix = _ribbonScm.m_DataLayer.DsProductAndAppendix;
                if (dsProductAndAppendix != null)
                {
                    dtProduct = dsProductAndAppendix.Tables["T_Product"];
                    dtProductAppendix = dsProductAndAppendix.Tables["T_ProductAppendix"];
                    dtFactoryProduct = dsProductAndAppendix.Tables["T_Factory_Product"];
                    // Only the first discount row is used. Its F_Discount and F_Discount4Appendix
                    // end up as the callers' purchase and quoting discounts.
                    if (dsProductAndAppendix.Tables["T_ClassDiscount"].Rows.Count > 0)
                    {
                        currentSupplier =
                            dsProductAndAppendix.Tables["T_ClassDiscount"].Rows[0]["F_Name"].ToString();
                        currentDiscount =
                            double.Parse(
                                dsProductAndAppendix.Tables["T_ClassDiscount"].Rows[0]["F_Discount"]
                                    .ToString());
                        Discount4Appendix =
                            double.Parse(
                                dsProductAndAppendix.Tables["T_ClassDiscount"].Rows[0]["F_Discount4Appendix"]
                                    .ToString());
                    }
                    // With no product row, the product and class stay blank and no appendices are
                    // loaded, yet the method still returns true.
                    if (dtProduct.Rows.Count > 0)
                    {
                        DataRow productRow = dtProduct.Rows[0];
                        currentT_Product.F_Name = productRow["F_Product_Name"].ToString();
                        currentT_Product.F_Model = productRow["F_Model"].ToString();
                        currentT_Product.F_Price = (productRow["F_Price"].ToString() == "") ? (double?)null : Convert.ToDouble(productRow["F_Price"].ToString());
                        currentT_Product.F_Unit = productRow["F_Unit"].ToString();
                        currentT_Product.F_Product_ID = productRow["F_Product_ID"].ToString();
                        currentT_Product.F_Class_ID = productRow["F_Class_ID"].ToString();
                        currentT_Product.F_OrderNO = productRow["F_OrderNO"].ToString();
                        currentT_Product.F_Manufacturer_ID =
                            productRow["F_Manufacturer_ID"].ToString();
                        currentT_Product.F_Category_ID = productRow["F_Category_ID"].ToString();
                        T_Class.F_Name = productRow["F_Class_Name"].ToString();
                        T_Class._manufacturerName = productRow["F_Manufacturer_Name"].ToString();
                        for (int j = 0; j < dtProductAppendix.Rows.Count; j++)
                        {
                            DataRow appendixRow = dtProductAppendix.Rows[j];
                            T_ProductAppendix productAppendix = new T_ProductAppendix();
                            productAppendix.F_Appendix_ID = appendixRow["F_Appendix_ID"].ToString();
                            productAppendix.F_Model = appendixRow["F_Model"].ToString();
                            productAppendix.F_Price = (appendixRow["F_Price"].ToString() == "") ? (double?)null : Convert.ToDouble(appendixRow["F_Price"].ToString());
                            productAppendix.F_Unit = appendixRow["F_Unit"].ToString();
                            // Appendices are keyed by model, so two appendix rows with the same
                            // model make Add throw.
                            productAppendixDictionary.Add(productAppendix.F_Model, productAppendix);
                        }
                    }
                    // F_Other_ID stays null when the product has no factory row.
                    if (dtFactoryProduct.Rows.Count > 0)
                    {
                        F_Other_ID =
                            dtFactoryProduct.Rows[0]["F_Other_ID"].ToString();
                    }
                    // Success here means only that a dataset came back, not that a product row was
                    // found.
                    f = true;
                }
            }
            return f;
        }
    }
}
