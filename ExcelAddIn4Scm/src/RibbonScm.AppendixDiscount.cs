/*
 * Lets the user edit the model, marked price and discount of the active cabinet row in a dialog,
 * then rewrites that row through Excel. The row's current values seed the dialog. If the user
 * confirms a change, or the row's market price formula differs from the one rebuilt here, the
 * row's formulas are joined into tab-separated text with the new values and formula put in. That
 * text goes to the clipboard and is pasted into the row over a DDE link to Excel's System topic.
 */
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
        /// <summary>
        /// Does nothing when the model cell of the active row is empty, so rows without a model are
        /// never edited.
        /// </summary>
        public void buttonAppendixDiscount_Click(IRibbonControl ribbonControl)
        {
            Worksheet activeSheet = (Worksheet) Globals.ThisAddIn.Application.ActiveSheet;
            Range activeCell = Globals.ThisAddIn.Application.ActiveCell;
            Range modelCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.modelColumn];
            string model = (modelCell.get_Value(Missing.Value) != null) ? modelCell.get_Value(Missing.Value).ToString() : "";
            if (model != "")
            {
                Range discountCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.discountColumn];
                using (frmAppendixDiscount discount = new frmAppendixDiscount())
                {
                    Range markedPriceCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.marked_PriceColumn];
                    // Stays 0.0 when the cell is empty or its text does not parse as a number.
                    double markedPrice = 0.0;
                    if (markedPriceCell.get_Value(Missing.Value) != null)
                    {
                        double.TryParse(markedPriceCell.get_Value(Missing.Value).ToString(), out markedPrice);
                    }
                    discount.appendixDiscountControl.SetDeleteBtn();
                    string discountString = discountCell.Formula.ToString();
                    // An IF formula in the discount cell is replaced by its displayed text, so the
                    // dialog and the later comparison see a value, not the formula.
                    if (discountString.Trim().StartsWith("=IF("))
                    {
                        discountString = (string) discountCell.Text;
                    }
                    discount.Init(model, markedPrice, discountString);
                    bool isChanged = false;
                    bool shouldUpdateRow = false;
                    // Passing Excel's main window handle makes Excel the dialog's owner.
                    if (discount.ShowDialog(NativeWindow.FromHandle(new IntPtr(Globals.ThisAddIn.Application.Hwnd))) == DialogResult.OK)
                    {
                        // Any confirmed difference marks the row both changed and in need of the
                        // dialog's values; a cancelled dialog leaves both flags false.
                        if (markedPrice != discount._marked_Price)
                        {
                            isChanged = true;
                            shouldUpdateRow = true;
                        }
                        if (discount._discountString != discountString)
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
                    string nameAddress = "";
                    string modelAddress = "";
                    Range nameRefCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.nameColumn];
                    Range modelRefCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.modelColumn];
                    if ((nameRefCell != null) && (modelRefCell != null))
                    {
                        // Removing the dollar signs turns the absolute addresses into relative
                        // references such as B5.
                        nameAddress = nameRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                        modelAddress = modelRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    }
                    Range markedPriceRefCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.marked_PriceColumn];
                    Range discountRefCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.discountColumn];
                    Range quotingDiscountRefCell = (Range) activeCell.EntireRow.Cells[1, CabinetColumn.quotingDiscountColumn];
                    string newFormula = "";
                    // Setting "1" includes the discount cell in the product; any other value
                    // multiplies only marked price by quoting discount.
                    if (MyConfigCache.MarkedFormulaType == "1")
                    {
                        newFormula = markedPriceRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + quotingDiscountRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + discountRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    }
                    else
                    {
                        newFormula = markedPriceRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "") + "*" + quotingDiscountRefCell.get_AddressLocal(Missing.Value, Missing.Value, XlReferenceStyle.xlA1, Missing.Value, Missing.Value).Replace("$", "");
                    }
                    // For example, with the name in B5 and the model in C5, the result has the
                    // form =IF(AND(B5="",C5=""),"",H5*I5*J5), which shows blank while both name
                    // and model are empty.
                    newFormula = "=IF(AND(" + nameAddress + "=\"\"," + modelAddress + "=\"\"),\"\"," + newFormula + ")";

                    // Even after a cancelled dialog, a missing or different market price formula
                    // still forces the row to be rewritten with the new formula.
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

                        string rowText = "";
                        object[,] rowFormulas;
                        // Range.Formula returns a one-based two-dimensional array, so index [1, j]
                        // is column j of this row.
                        rowFormulas = (object[,]) activeSheet.get_Range(activeSheet.Cells[activeCell.Row, 1], activeSheet.Cells[activeCell.Row, CabinetColumn.discountColumn]).Formula;
                        int j;
                        // Builds the text for columns 1 to 14. The market price column always gets
                        // the new formula; the dialog's values are used only when it was confirmed
                        // with a change; any other column keeps its formula, or an empty field if
                        // blank.
                        for (j = 1; j < 15; j++)
                        {
                            if (j == CabinetColumn.modelColumn && shouldUpdateRow!=false)
                            {
                                rowText = rowText + discount._model  + "\t";
                                continue;
                            }
                            else if (j == CabinetColumn.market_PriceColumn)
                            {
                                rowText = rowText + newFormula + "\t";
                                continue;
                            }
                            else if (j == CabinetColumn.marked_PriceColumn && shouldUpdateRow != false)
                            {
                                rowText = rowText + discount._marked_Price + "\t";
                                continue;
                            }
                            else if (j == CabinetColumn.discountColumn && shouldUpdateRow != false)
                            {
                                rowText = rowText + discount._discountString + "\t";
                                continue;
                            }
                            else if (rowFormulas[1, j] == null || rowFormulas[1, j].ToString().Trim() == "")
                            {
                                rowText = rowText + "\t";
                                continue;
                            }
                            rowText = rowText + rowFormulas[1, j].ToString() + "\t";
                        }

                        // Dropping trailing tabs ends the pasted line at the last non-empty
                        // column.
                        rowText = rowText.TrimEnd(new char[] { '\t' });
                        Clipboard.Clear();
                        Clipboard.SetText(rowText);
                        DdeClient client = new DdeClient("EXCEL", "System");
                        ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                        client.Connect();
                        // Selects column 1 of the active row, pastes the clipboard text across the
                        // row, then selects column 2. The second argument of TryExecute is a
                        // timeout of 5.
                        client.TryExecute("[SELECT(\"R" + activeCell.Row + "C1\")][PASTE][SELECT(\"R" + activeCell.Row + "C2\")]", 5);
                        client.Disconnect();
                    }
                }
            }
        }
        
    }
}
