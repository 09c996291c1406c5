/*
 * A user control for choosing a date range with two date pickers and a quick-range combo box. Each
 * picker's change handler bounds the other picker, so the end's minimum follows the start and the
 * start's maximum follows the end, then raises DateTimeChanged. Choosing a quick range sets both
 * pickers while those handlers are detached, then raises DateTimeChanged once. Load attaches the
 * picker handlers and starts the combo box on its last item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velnera.Utils.Components
{
    public partial class DatePickerControl : UserControl
    {
        /// <summary>
        /// Records the last assigned start; the getter never reads it and reads the picker instead.
        /// </summary>
        DateTime dtStartValue;

        // 过滤开始时间
        public DateTime DtStartValue
        {
            get
            {
                // Only the date part is returned, which drops the time of day that quick ranges
                // put into the picker.
                return DateTimeStart.Value.Date;
            }
            set
            {
                dtStartValue = value;
                // Year 1 is the year of default(DateTime), so assigning an unset date only records
                // it and leaves the picker as it was.
                if (value.Year != 1)
                {
                    DateTimeStart.Value = value;
                }
            }
        }

        // 过滤结束时间
        DateTime dtEndValue;
        public DateTime DtEndValue
        {
            get
            {
                // Follows the same rules as the start property, applied to the end picker.
                return DateTimeEnd.Value.Date;
            }
            set
            {
                dtEndValue = value;
                if (value.Year != 1)
                {
                    DateTimeEnd.Value = value;
                }
            }
        }

        /// <summary>
        /// Holds the index of the last quick-range choice. It starts at 3 and is overwritten on
        /// every selection, including -1 if the selection is cleared.
        /// </summary>
        public int comBoxExQuickValue = 3;

        /// <summary>
        /// Raised after either picker changes or a quick range is applied, with this control as
        /// sender.
        /// </summary>
        [Browsable(true)]
        [Description("加入时间更新事件。")]
        [Category("操作")]
        public event EventHandler DateTimeChanged;

        public DatePickerControl()
        {
            InitializeComponent();

            // The five items are indices 0 to 4 and map to the switch cases in the selection
            // handler: 7 days, 1 month, 3 months, 1 year, and 6 years.
            comboBoxExQuickSelect.Items.Clear();
            comboBoxExQuickSelect.Items.Add("最近一周");
            comboBoxExQuickSelect.Items.Add("最近一个月");
            comboBoxExQuickSelect.Items.Add("最近三个月");
            comboBoxExQuickSelect.Items.Add("最近一年");
            comboBoxExQuickSelect.Items.Add("全部");
        }

        private void DatePickerControl_Load(object sender, EventArgs e)
        {
            int iCount = comboBoxExQuickSelect.Items.Count;
            // Removing each handler before adding it keeps exactly one subscription, even if Load
            // runs more than once.
            this.DateTimeStart.ValueChanged -= new EventHandler(DateTimeStart_ValueChanged);
            this.DateTimeEnd.ValueChanged -= new EventHandler(DateTimeEnd_ValueChanged);
            this.DateTimeStart.ValueChanged += new EventHandler(DateTimeStart_ValueChanged);
            this.DateTimeEnd.ValueChanged += new EventHandler(DateTimeEnd_ValueChanged);
            this.comboBoxExQuickSelect.SelectedIndexChanged -= new EventHandler(comboBoxExQuickSelect_SelectedValueChanged);

            // Index 4 is the last item, so the control opens on the six-year range.
            this.comboBoxExQuickSelect.SelectedIndex = 4;
            this.comboBoxExQuickSelect.SelectedIndexChanged += new EventHandler(comboBoxExQuickSelect_SelectedValueChanged);
        }

        /// <summary>
        /// The only guard is an empty list; an index outside -1..4 makes the combo box throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetQuickSelectIndex(int Index)
        {
            if (comboBoxExQuickSelect.Items.Count > 0)
            {
                comboBoxExQuickSelect.SelectedIndex = Index;
            }
        }

        /**订单时间开始选择*/
        private void DateTimeStart_ValueChanged(object sender, EventArgs e)
        {
            if (DateTimeStart.Value.Year != 1)
            {
                // Raising the end's MinDate to the start stops the end from being picked earlier
                // than the start.
                DateTimeEnd.MinDate = DateTimeStart.Value;
            }

            if (DateTimeChanged != null)
            {
                DateTimeChanged(this, e);
            }
        }
        private void DateTimeEnd_ValueChanged(object sender, EventArgs e)
        {
            if (DateTimeEnd.Value.Year != 1)
            {
                // Lowering the start's MaxDate to the end stops the start from being picked later
                // than the end.
                DateTimeStart.MaxDate = DateTimeEnd.Value;
            }

            if (DateTimeChanged != null)
            {
                DateTimeChanged(this, e);
            }
        }

        private void DatePickerControl_Resize(object sender, EventArgs e)
        {
        }

        private void MonthCalendar_MonthChanged(object sender, EventArgs e)
        {

        }

        /**订单时间快速选择项改变*/
        private void comboBoxExQuickSelect_SelectedValueChanged(object sender, EventArgs e)
        {
            DateTime curDateTime = DateTime.Now;
            // Both handlers are detached so the two Value assignments below neither adjust each
            // other's bounds nor raise DateTimeChanged twice. They are reattached after the
            // switch, and one event follows.
            this.DateTimeStart.ValueChanged -= new EventHandler(DateTimeStart_ValueChanged);
            this.DateTimeEnd.ValueChanged -= new EventHandler(DateTimeEnd_ValueChanged);

            comBoxExQuickValue = this.comboBoxExQuickSelect.SelectedIndex;
            switch (this.comboBoxExQuickSelect.SelectedIndex)
            {
                case 0:
                    // The start's MaxDate is raised first when it lies below the new start,
                    // because DateTimePicker throws if Value is set above MaxDate.
                    if (DateTimeStart.MaxDate < curDateTime.AddDays(-7))
                    {
                        DateTimeStart.MaxDate = curDateTime.AddDays(-7);
                    }
                    // The values keep the current time of day: index 0 sets the start to now minus
                    // 7 days and the end to now.
                    DateTimeStart.Value = curDateTime.AddDays(-7);
                    DateTimeEnd.Value = curDateTime;

                    break;
                case 1:
                    if (DateTimeStart.MaxDate < curDateTime.AddMonths(-1))
                    {
                        DateTimeStart.MaxDate = curDateTime.AddMonths(-1);
                    }
                    DateTimeStart.Value = curDateTime.AddMonths(-1);
                    DateTimeEnd.Value = curDateTime;
                    break;
                case 2:
                    if (DateTimeStart.MaxDate < curDateTime.AddMonths(-3))
                    {
                        DateTimeStart.MaxDate = curDateTime.AddMonths(-3);
                    }
                    DateTimeStart.Value = curDateTime.AddMonths(-3);
                    DateTimeEnd.Value = curDateTime;
                    break;
                case 3:
                    if (DateTimeStart.MaxDate < curDateTime.AddYears(-1))
                    {
                        DateTimeStart.MaxDate = curDateTime.AddYears(-1);
                    }
                    DateTimeStart.Value = curDateTime.AddYears(-1);
                    DateTimeEnd.Value = curDateTime;
                    break;
                // Index 4, or -1 when nothing is selected, takes the six-year range.
                default:
                    if (DateTimeStart.MaxDate < curDateTime.AddYears(-6))
                    {
                        DateTimeStart.MaxDate = curDateTime.AddYears(-6);
                    }
                    DateTimeStart.Value = curDateTime.AddYears(-6);
                    DateTimeEnd.Value = curDateTime;
                    break;
            }
            this.DateTimeStart.ValueChanged += new EventHandler(DateTimeStart_ValueChanged);
            this.DateTimeEnd.ValueChanged += new EventHandler(DateTimeEnd_ValueChanged);
            if (DateTimeChanged != null)
            {
                DateTimeChanged(this, e);
            }
        }
    }
}
