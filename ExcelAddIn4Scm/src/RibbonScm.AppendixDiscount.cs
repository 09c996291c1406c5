namespace ExcelAddIn4Scm
{
    using Aga.Controls;
    using ExcelAddIn4Scm.Components;
    using ExcelAddIn4Scm.Project;
    using ExcelDna.Integration;
    using ExcelDna.Integration.CustomUI;
    using Microsoft.Office.Interop.Excel;
    using NDde.Client;
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class RibbonScm
    {
        public void buttonAppendixDiscount_Click(IRibbonControl ribbonControl)
        {
            Worksheet activeSheet = (Worksheet) Globals.ThisAddIn.Application.ActiveSheet;
            Range activeCell = Globals.ThisAddIn.Application.ActiveCell;
            Range range2 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.modelColumn];
            string model = (range2.get_Value(Missing.Value) != null) ? range2.get_Value(Missing.Value).ToString() : "";
            // Rows with no model are ignored.
            if (model != "")
            {
                Range range3 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.discountColumn];
                using (frmAppendixDiscount discount = new frmAppendixDiscount())
                {
                    Range range4 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.marked_PriceColumn];
                    double nowDiscount = 0.0;
                    if (range4.get_Value(Missing.Value) != null)
                    {
                        // Text that cannot be parsed leaves the marked price at 0.
                        double.TryParse(range4.get_Value(Missing.Value).ToString(), out nowDiscount);
                    }
                    discount.appendixDiscountControl.SetDeleteBtn();
                    string cabinetPriceString = range3.Formula.ToString();
                    // A formula starting with IF is computed, so the dialog is given the displayed
                    // text instead of the formula.
                    if (cabinetPriceString.Trim().StartsWith("=IF("))
                    {
                        cabinetPriceString = (string) range3.Text;
                    }
                    discount.Init(model, nowDiscount, cabinetPriceString);
                    // isChanged decides whether the row is pasted; shouldUpdateRow decides whether
                    // the dialog values go into it.
                    bool isChanged = false;
                    bool shouldUpdateRow = false;
                    if (discount.ShowDialog(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd))) == DialogResult.OK)
                    {
                        // Any difference in marked price, discount formula or model counts as a
                        // user edit.
                        if (nowDiscount != discount._marked_Price)
                        {
                            isChanged = true;
                            shouldUpdateRow = true;
                        }
                        if (discount._discountString != cabinetPriceString)
                        {
                            isChanged = true;
                            shouldUpdateRow = true;
                        }
                        if (model != discount._model)
                        {
                            isChanged = true;
                            shouldUpdateRow = true;
                        }
                    }
                    string areaName = "";
                    string modelName = "";
                    Range range8 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.nameColumn];
                    Range range9 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.modelColumn];
                    if ((range8 != null) && (range9 != null))
                    {
                        // The dollar signs are removed so that the formula uses relative
                        // references.
                        areaName = range8.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                        modelName = range9.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    }
                    Range range10 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.marked_PriceColumn];
                    Range range11 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.discountColumn];
                    Range range12 = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.quotingDiscountColumn];
                    string newFormula = "";
                    if (MyConfigCache.MarkedFormulaType == "1")
                    {
                        // Type "1" multiplies marked price, quoting discount and discount, for
                        // example D5*F5*E5; other types leave out the discount cell.
                        newFormula = range10.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + range12.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + range11.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    }
                    else
                    {
                        newFormula = range10.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + range12.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    }
                    // The price stays blank while both the name and the model cells are empty; for
                    // row 5 the result reads like =IF(AND(B5="",C5=""),"",...).
                    newFormula = "=IF(AND(" + areaName + "=\"\"," + modelName + "=\"\"),\"\"," + newFormula + ")";

                    // A missing or different price formula forces a rewrite even when the dialog
                    // was cancelled, so older rows get the current formula.
                    if (((Range) activeCell.EntireRow.Cells[1, CabinetColumn.market_PriceColumn]).Formula != null) {
                        if (((Range) activeCell.EntireRow.Cells[1, CabinetColumn.market_PriceColumn]).Formula.ToString() != (newFormula))
                        {
                            isChanged = true;
                        }
                    }
                    else{
                        isChanged = true;
                    }
                    if (isChanged)
                    {

                        string arr = "";
                        object[,] objArray3;
                        // Reads formulas rather than values so that untouched cells keep their own
                        // formulas when the row is pasted back as text.
                        objArray3 = (object[,]) activeSheet.get_Range(activeSheet.Cells[activeCell.Row, 1], activeSheet.Cells[activeCell.Row, CabinetColumn.discountColumn]).Formula;
                        int j;
                        // Builds one tab-separated line for columns 1 to 14; the dialog values
                        // replace model, marked price and discount only when the user confirmed a
                        // change.
                        for (j = 1; j < 15; j++)
                        {
                            if (j == CabinetColumn.modelColumn && shouldUpdateRow!=false)
                            {
                                arr = arr + discount._model  + "\t";
                                continue;
                            }
                            else if (j == CabinetColumn.market_PriceColumn)
                            {
                                arr = arr + newFormula + "\t";
                                continue;
                            }
                            else if (j == CabinetColumn.marked_PriceColumn && shouldUpdateRow != false)
                            {
                                arr = arr + discount._marked_Price + "\t";
                                continue;
                            }
                            else if (j == CabinetColumn.discountColumn && shouldUpdateRow != false)
                            {
                                arr = arr + discount._discountString + "\t";
                                continue;
                            }
                            else if (objArray3[1, j] == null || objArray3[1, j].ToString().Trim() == "")
                            {
                                arr = arr + "\t";
                                continue;
                            }
                            arr = arr + objArray3[1, j].ToString() + "\t";
                        }

                        // Trailing tabs are trimmed so that the paste leaves the empty cells at
                        // the end of the row untouched.
                        arr = arr.TrimEnd(new char[] { '\t' });
                        // The row goes through the clipboard, so the previous clipboard text is
                        // replaced.
                        Clipboard.Clear();
                        Clipboard.SetText(arr);
                        DdeClient client = new DdeClient("EXCEL", "System");
                        // Called before connecting so that Excel answers the DDE "System" topic
                        // used by the paste below.
                        ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                        client.Connect();
                        // Selects column 1 of the active row, pastes the tab-separated text across
                        // the row, then selects column 2; the second argument is the DDE timeout
                        // in milliseconds.
                        client.TryExecute("[SELECT(\"R" + activeCell.Row + "C1\")][PASTE][SELECT(\"R" + activeCell.Row + "C2\")]", 5);
                        client.Disconnect();
                    }
                }
            }
        }
        
    }
}
