/*
 * Date-range picker: a start picker, an end picker and a quick-select combo whose five presets are
 * the last week, last month, last three months, last year and all. Choosing a preset sets both
 * pickers relative to the current time. Editing a picker by hand limits the other one: the end's
 * MinDate follows the start and the start's MaxDate follows the end. Both paths finish by raising
 * DateTimeChanged for the host. The preset handler detaches the picker handlers while it rewrites
 * bounds and values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velnera.Utils.Components
{
    public partial class DatePickerControl : UserControl
    {
        /// <summary>
        /// Written by the property setters; the getters read the pickers instead.
        /// </summary>
        private DateTime dtStartValue;
        private DateTime dtEndValue;

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime DtStartValue
        {
            get
            {
                // Returns only the date part of the picker, so 14:30 on a given day comes back as
                // midnight of that day.
                return DateTimeStart.Value.Date; ;
            }
            set
            {
                dtStartValue = value;
                // Year 1 is default(DateTime). DateTimePicker rejects values below its
                // MinimumDateTime in 1753, so an unset date is stored but not pushed to the
                // picker.
                if (value.Year != 1)
                {
                    DateTimeStart.Value = value;
                }
            }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime DtEndValue
        {
            get
            {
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
        /// Holds the last selected preset index, written by the combo handler; it is 3 until a
        /// selection happens.
        /// </summary>
        public int comBoxExQuickValue = 3;


        /// <summary>
        /// 初始化
        /// </summary>
        public DatePickerControl()
        {
            InitializeComponent();

            // Item order must match the switch in comboBoxExQuickSelect_SelectedValueChanged,
            // which maps indexes 0 to 4 onto the presets.
            comboBoxExQuickSelect.Items.Clear();
            comboBoxExQuickSelect.Items.Add("最近一周");
            comboBoxExQuickSelect.Items.Add("最近一个月");
            comboBoxExQuickSelect.Items.Add("最近三个月");
            comboBoxExQuickSelect.Items.Add("最近一年");
            comboBoxExQuickSelect.Items.Add("全部");
        }


        private void DatePickerControl_Load(object sender, EventArgs e)
        {
            int quickCount = comboBoxExQuickSelect.Items.Count;

            // Removing the handlers before adding them keeps exactly one subscription each, even
            // if Load runs again.
            DateTimeStart.ValueChanged -= new EventHandler(DateTimeStart_ValueChanged);
            DateTimeEnd.ValueChanged -= new EventHandler(DateTimeEnd_ValueChanged);

            DateTimeStart.ValueChanged += new EventHandler(DateTimeStart_ValueChanged);
            DateTimeEnd.ValueChanged += new EventHandler(DateTimeEnd_ValueChanged);

            this.comboBoxExQuickSelect.SelectedIndexChanged -= new EventHandler(comboBoxExQuickSelect_SelectedValueChanged);
            // Index 4 is the all preset, which starts the range at the picker minimum and ends it
            // now.
            this.comboBoxExQuickSelect.SelectedIndex = 4; //当前全部
            this.comboBoxExQuickSelect.SelectedIndexChanged += new EventHandler(this.comboBoxExQuickSelect_SelectedValueChanged);
        }



        /// <summary>
        /// 快速选择
        /// </summary>
        /// <param name="Index"></param>
        public void SetQuickSelectIndex(int Index)
        {
            // Guards an empty combo. An index past the items throws. An index of -1 clears the
            // selection and falls into the handler's default case.
            if (comboBoxExQuickSelect.Items.Count > 0)
                comboBoxExQuickSelect.SelectedIndex = Index;

        }


        /// <summary>
        /// 开始时间发生变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateTimeStart_ValueChanged(object sender, EventArgs e)
        {
            if (DateTimeStart.Value.Year != 1)
            {
                // Lifting the end's MinDate to the start value stops the user from picking an end
                // date earlier than the start.
                DateTimeEnd.MinDate = DateTimeStart.Value;
            }
            if (DateTimeChanged != null)
                DateTimeChanged(this, e);
        }

        /// <summary>
        /// 结束时间发生变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateTimeEnd_ValueChanged(object sender, EventArgs e)
        {
            if (DateTimeEnd.Value.Year != 1)
            {
                DateTimeStart.MaxDate = DateTimeEnd.Value;
            }
            if (DateTimeChanged != null)
                DateTimeChanged(this, e);
        }

        private void DatePickerControl_Resize(object sender, EventArgs e)
        {

        }


        [Category("操作")]
        [Browsable(true)]
        [Description("加入时间更新事件。")]
        public event System.EventHandler DateTimeChanged;

        private void MonthCalendar_MonthChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxExQuickSelect_SelectedValueChanged(object sender, EventArgs e)
        {
            DateTime time = DateTime.Now;
            // Detaching here stops the cross-limit handlers from tightening MinDate and MaxDate
            // halfway through the update and from raising DateTimeChanged once per picker.
            this.DateTimeStart.ValueChanged -= new EventHandler(DateTimeStart_ValueChanged);
            this.DateTimeEnd.ValueChanged -= new EventHandler(DateTimeEnd_ValueChanged);

            this.comBoxExQuickValue = comboBoxExQuickSelect.SelectedIndex;
            // Bounds are widened first because a manual edit may have left them narrow. For
            // example, if the end was set two months back, the start's MaxDate sits there too, and
            // assigning now minus 7 days to the start would throw.
            DateTimeStart.MaxDate = DateTimePicker.MaximumDateTime;
            DateTimeEnd.MinDate = DateTimePicker.MinimumDateTime;
            // AddMonths clamps to the last valid day, so on 31 March the one-month preset starts
            // on the last day of February.
            switch (comboBoxExQuickSelect.SelectedIndex)
            {
                case 0:
                    DateTimeStart.Value = time.AddDays(-7);
                    DateTimeEnd.Value = time;
                    break;
                case 1:
                    DateTimeStart.Value = time.AddMonths(-1);
                    DateTimeEnd.Value = time;
                    break;
                case 2:
                    DateTimeStart.Value = time.AddMonths(-3);
                    DateTimeEnd.Value = time;
                    break;
                case 3:
                    DateTimeStart.Value = time.AddYears(-1);
                    DateTimeEnd.Value = time;
                    break;
                // Index 4 and -1 both land here.
                default:
                    DateTimeStart.Value = DateTimePicker.MinimumDateTime;
                    DateTimeEnd.Value = time;
                    break;
            }
            // Because no cross-limit handler ran during the update, MinDate and MaxDate stay at
            // the picker extremes until the user edits a picker.
            this.DateTimeStart.ValueChanged += new EventHandler(DateTimeStart_ValueChanged);
            this.DateTimeEnd.ValueChanged += new EventHandler(DateTimeEnd_ValueChanged);

            // Raised once per preset change, after both pickers hold their new values.
            if (DateTimeChanged != null)
                DateTimeChanged(this, e);
        }



    }
}
