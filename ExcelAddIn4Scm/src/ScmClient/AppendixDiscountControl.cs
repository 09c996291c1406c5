using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace ScmClient
{
    /// <summary>
    /// Edits a component made of a main part and its accessories ("main+acc1+acc2"): one row per
    /// part with its list price, count and discount. The component's list price is the sum of
    /// price × count, its discount the formula "=(p1*n1*d1+p2*n2*d2)/list price" that the sheet
    /// keeps in the discount column. Row 0, column 1 holds the main part's model.
    /// </summary>
    public class AppendixDiscountControl : UserControl
    {
        public double _marked_Price;
        public string _discountString;
        public string _model;

        /// <summary>Raised after each edit with "list price,discount formula".</summary>
        public event Action<string> cellValueChanged;

        public DataGridView superGridControl1 = new DataGridView
        {
            Dock = DockStyle.Fill,
            RowHeadersVisible = false,
            AllowUserToAddRows = true,
            AllowUserToDeleteRows = false,
        };

        private bool filling;

        public AppendixDiscountControl()
        {
            // The dialog shows the control on a transparent background.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            superGridControl1.Columns.Add(new DataGridViewButtonColumn { Name = "Delete", HeaderText = "", Text = "删除", UseColumnTextForButtonValue = true, Visible = false, Width = 50 });
            superGridControl1.Columns.Add("Model", "型号");
            superGridControl1.Columns.Add("Price", "单价");
            superGridControl1.Columns.Add("Number", "数量");
            superGridControl1.Columns.Add("Discount", "折扣");
            superGridControl1.CellValueChanged += (s, e) => { if (!filling && e.RowIndex >= 0) Compute(); };
            superGridControl1.CellContentClick += (s, e) =>
            {
                // The main part (row 0) stays; only accessories can be removed.
                if (e.ColumnIndex == 0 && e.RowIndex > 0 && !superGridControl1.Rows[e.RowIndex].IsNewRow)
                {
                    superGridControl1.Rows.RemoveAt(e.RowIndex);
                    Compute();
                }
            };
            Controls.Add(superGridControl1);
        }

        /// <summary>Shows the accessories' delete buttons.</summary>
        public void SetDeleteBtn()
        {
            superGridControl1.Columns["Delete"].Visible = true;
        }

        /// <summary>
        /// Splits the model on '+' and the formula "=(p*n*d+...)/x" into its terms, one row per
        /// part; a plain discount gives one row of the whole model at the list price.
        /// </summary>
        public void Init(string model, double marked_Price, string discountString)
        {
            _model = model;
            _marked_Price = marked_Price;
            _discountString = discountString;
            filling = true;
            superGridControl1.Rows.Clear();
            string formula = discountString == null ? "" : discountString.Trim();
            if (formula.StartsWith("=(") && formula.IndexOf(')') > 0)
            {
                string[] models = model.Split('+');
                string[] terms = formula.Substring(2, formula.IndexOf(')') - 2).Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Math.Max(models.Length, terms.Length); i++)
                {
                    string[] factors = i < terms.Length ? terms[i].Split('*') : new string[0];
                    superGridControl1.Rows.Add(null, i < models.Length ? models[i] : "",
                        factors.Length > 0 ? factors[0] : "0", factors.Length > 1 ? factors[1] : "1", factors.Length > 2 ? factors[2] : "1");
                }
            }
            else
            {
                double discount;
                superGridControl1.Rows.Add(null, model, marked_Price.ToString(CultureInfo.InvariantCulture), "1",
                    double.TryParse(formula, out discount) ? formula : "1");
            }
            filling = false;
        }

        /// <summary>Recomputes model, list price and discount formula from the rows and reports them.</summary>
        private void Compute()
        {
            List<string> models = new List<string>();
            List<string> terms = new List<string>();
            double marked = 0;
            foreach (DataGridViewRow row in superGridControl1.Rows)
            {
                if (row.IsNewRow) continue;
                double price = Number(row.Cells["Price"].Value, 0);
                double number = Number(row.Cells["Number"].Value, 1);
                double discount = Number(row.Cells["Discount"].Value, 1);
                string model = row.Cells["Model"].Value == null ? "" : row.Cells["Model"].Value.ToString().Trim();
                if (model != "") models.Add(model);
                terms.Add(price.ToString(CultureInfo.InvariantCulture) + "*" + number.ToString(CultureInfo.InvariantCulture) + "*" + discount.ToString(CultureInfo.InvariantCulture));
                marked += price * number;
            }
            _model = string.Join("+", models.ToArray());
            _marked_Price = marked;
            _discountString = "=(" + string.Join("+", terms.ToArray()) + ")/" + marked.ToString(CultureInfo.InvariantCulture);
            if (cellValueChanged != null)
            {
                cellValueChanged(_marked_Price.ToString(CultureInfo.InvariantCulture) + "," + _discountString);
            }
        }

        private static double Number(object value, double empty)
        {
            double number;
            return value != null && double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : empty;
        }
    }
}
