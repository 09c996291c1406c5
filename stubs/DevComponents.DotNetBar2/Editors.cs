// Stand-in for the DevComponents editor controls (namespaces DevComponents.Editors,
// .Editors.DateTimeAdv and DevComponents.Instrumentation): number, date and knob inputs built on
// NumericUpDown and DateTimePicker; calendar style members are plain properties.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    public enum eDateTimePickerFormat { Long, Short, Time, Custom }

    public class InputButtonSettings
    {
        public eShortcut Shortcut { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>An item of a combo box; shows its Text.</summary>
    public class ComboItem
    {
        public string Text { get; set; }
        public override string ToString() => Text;
    }

    /// <summary>A number input: a NumericUpDown with a double Value and no narrow default range.</summary>
    public class DoubleInput : NumericUpDown
    {
        private string _displayFormat;

        public DoubleInput()
        {
            Minimum = -1000000000000m;
            Maximum = 1000000000000m;
            DecimalPlaces = 2;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();
        public bool AllowEmptyState { get; set; }
        /// <summary>
        /// ShowUpDown and AllowEmptyState only store a value in this stub. The up-down buttons
        /// always show and the input is never empty, unlike DotNetBar, where these properties hide
        /// the buttons and allow an empty value.
        /// </summary>
        public bool ShowUpDown { get; set; }

        public new double Value
        {
            get { return (double)base.Value; }
            set { base.Value = Math.Min(Maximum, Math.Max(Minimum, (decimal)value)); }
        }

        public object ValueObject { set { Value = value == null || value is DBNull ? 0 : Convert.ToDouble(value); } }
        public double MinValue { get { return (double)Minimum; } set { Minimum = (decimal)value; } }
        public new double Increment { get { return (double)base.Increment; } set { base.Increment = (decimal)value; } }

        /// <summary>A format such as "0.000" sets the number of decimals shown.</summary>
        public string DisplayFormat
        {
            get { return _displayFormat; }
            set { _displayFormat = value; int dot = (value ?? "").IndexOf('.'); DecimalPlaces = dot < 0 ? 0 : value.Length - dot - 1; }
        }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    public class TodayButtonItem
    {
        public string Text { get; set; }
    }

    /// <summary>The calendar of a DateTimeInput; its members style the drop-down.</summary>
    public class MonthCalendarItem
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();
        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();
        public DateTime[] AnnuallyMarkedDates { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
        public Size CalendarDimensions { get; set; }
        public DateTime DisplayMonth { get; set; }
        public bool TodayButtonVisible { get; set; }
        public TodayButtonItem TodayButton { get; } = new TodayButtonItem();
        /// <summary>
        /// This stub never raises MonthChanged. The real calendar raises it when the shown month
        /// changes.
        /// </summary>
        public event EventHandler MonthChanged;
    }

    /// <summary>A date input on a DateTimePicker; DateTime.MinValue is the empty value and shows blank.</summary>
    public class DateTimeInput : DateTimePicker, ISupportInitialize
    {
        private DateTime _value = DateTime.MinValue, _min = DateTime.MinValue, _max = DateTime.MaxValue;
        private eDateTimePickerFormat _format = eDateTimePickerFormat.Short;
        private bool _showing;

        public DateTimeInput() { ShowValue(); }

        public MonthCalendarItem MonthCalendar { get; } = new MonthCalendarItem();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public bool IsPopupCalendarOpen { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public new DateTime Value
        {
            get { return _value; }
            set { if (_value == value) return; _value = value; ShowValue(); base.OnValueChanged(EventArgs.Empty); }
        }

        public new DateTime MinDate { get { return _min; } set { _min = value; ShowValue(); } }
        public new DateTime MaxDate { get { return _max; } set { _max = value; ShowValue(); } }
        public new eDateTimePickerFormat Format { get { return _format; } set { _format = value; ShowValue(); } }

        private static DateTime Clamp(DateTime d) => d < MinimumDateTime ? MinimumDateTime : d > MaximumDateTime ? MaximumDateTime : d;

        private void ShowValue()
        {
            _showing = true;
            try
            {
                DateTime min = Clamp(_min), max = Clamp(_max);
                if (max < min) max = min;
                base.MinDate = MinimumDateTime;
                base.MaxDate = max;
                base.MinDate = min;
                if (_value == DateTime.MinValue) { base.Format = DateTimePickerFormat.Custom; CustomFormat = " "; return; }
                base.Format = _format == eDateTimePickerFormat.Long ? DateTimePickerFormat.Long : _format == eDateTimePickerFormat.Time ? DateTimePickerFormat.Time
                    : _format == eDateTimePickerFormat.Custom ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short;
                base.Value = _value < min ? min : _value > max ? max : _value;
            }
            finally { _showing = false; }
        }

        /// <summary>A date picked by the user becomes the value.</summary>
        protected override void OnValueChanged(EventArgs e)
        {
            if (_showing) return;
            _value = base.Value;
            ShowValue();
            base.OnValueChanged(e);
        }
    }
}

namespace DevComponents.Instrumentation
{
    public enum eKnobStyle { Style1, Style2, Style3, Style4 }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(decimal oldValue, decimal newValue) { OldValue = oldValue; NewValue = newValue; }
        public decimal OldValue { get; }
        public decimal NewValue { get; }
    }

    /// <summary>A knob for a decimal value between MinValue and MaxValue, turned through an up-down box.</summary>
    public class KnobControl : Control
    {
        private readonly NumericUpDown _box = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 2 };
        private decimal _old;

        public KnobControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(_box);
            _box.ValueChanged += (s, e) => { var old = _old; _old = _box.Value; ValueChanged?.Invoke(this, new ValueChangedEventArgs(old, _old)); };
            _box.Click += (s, e) => OnClick(e);
        }

        public decimal Value { get { return _box.Value; } set { _box.Value = Math.Min(_box.Maximum, Math.Max(_box.Minimum, value)); } }
        public decimal MinValue { get { return _box.Minimum; } set { _box.Minimum = value; } }
        public decimal MaxValue { get { return _box.Maximum; } set { _box.Maximum = value; } }
        /// <summary>
        /// In this stub MajorTickAmount and KnobStyle only store a value. The real knob draws its
        /// ticks and its look from them.
        /// </summary>
        public decimal MajorTickAmount { get; set; }
        public decimal MinorTickAmount { get { return _box.Increment; } set { _box.Increment = value; } }
        public eKnobStyle KnobStyle { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public event EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
