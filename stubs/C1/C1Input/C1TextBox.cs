// Stand-in for ComponentOne C1Input (C1.Win.C1Input): C1TextBox, C1DateEdit, C1NumericEdit,
// DropDownCalendar and DropDownCalculator, built on TextBox, MonthCalendar and plain parsing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    /// <summary>
    /// A text box with a typed Value: the text is parsed into DataType and a set Value is shown
    /// in the format given by FormatType and CustomFormat.
    /// </summary>
    public class C1TextBox : TextBox, ISupportInitialize
    {
        private object _value = DBNull.Value;
        private Type _dataType = typeof(string);
        private string _customFormat = string.Empty;
        private bool _showingValue;

        public C1TextBox()
        {
            // DisplayFormat, EditFormat, ErrorInfo and PostValidation are only stored in this
            // stub: text is formatted and parsed by FormatType and CustomFormat alone, with no
            // error message and no validation, whereas C1Input applies these settings.
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            ErrorInfo = new ErrorInfo();
            PostValidation = new PostValidation();
        }

        /// <summary>Raised when Value changes, by code or by typing.</summary>
        public event EventHandler ValueChanged;

        /// <summary>The type that Value holds.</summary>
        [DefaultValue(typeof(string))]
        public Type DataType
        {
            get { return _dataType; }
            set
            {
                _dataType = value ?? typeof(string);
                _value = ConvertValue(_value);
                ShowValue();
            }
        }

        /// <summary>The typed value; DBNull.Value when empty and EmptyAsNull is set.</summary>
        [Bindable(true)]
        public object Value
        {
            get { return _value; }
            set
            {
                object converted = ConvertValue(value);
                bool changed = !Equals(converted, _value);
                _value = converted;
                ShowValue();
                if (changed) OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>Whether Value holds no value.</summary>
        [Browsable(false)]
        public bool ValueIsDbNull
        {
            get { return _value == null || _value is DBNull; }
        }

        public FormatTypeEnum FormatType { get; set; } = FormatTypeEnum.DefaultFormat;

        public string CustomFormat
        {
            get { return _customFormat; }
            set
            {
                _customFormat = value ?? string.Empty;
                ShowValue();
            }
        }

        public FormatInfo DisplayFormat { get; private set; }

        public FormatInfo EditFormat { get; private set; }

        public ErrorInfo ErrorInfo { get; private set; }

        public PostValidation PostValidation { get; private set; }

        /// <summary>When set, empty text gives DBNull.Value.</summary>
        public bool EmptyAsNull { get; set; }

        public string NullText { get; set; } = string.Empty;

        public bool AcceptsEscape { get; set; } = true;

        /// <summary>
        /// VerticalAlign, VisualStyle and BorderColor are stored but never drawn in this stub,
        /// whereas C1Input paints the text alignment, style and border from them.
        /// </summary>
        public VerticalAlignEnum VerticalAlign { get; set; } = VerticalAlignEnum.Top;

        /// <summary>
        /// This stub draws no buttons for these flags; C1DateEdit and C1NumericEdit only read them
        /// to decide on a double-click or the Up and Down keys, whereas C1Input shows real
        /// drop-down and spin buttons.
        /// </summary>
        public virtual DropDownControlButtonFlags VisibleButtons { get; set; }

        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;

        public Color BorderColor { get; set; } = SystemColors.WindowFrame;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowValue();
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_showingValue) return;
            object parsed;
            if (TryParse(Text, out parsed) && !Equals(parsed, _value))
            {
                _value = parsed;
                OnValueChanged(EventArgs.Empty);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            ShowValue();
            base.OnLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && AcceptsEscape)
                ShowValue();
            base.OnKeyDown(e);
        }

        /// <summary>Text of a value in this box's format.</summary>
        protected virtual string FormatValue(object value)
        {
            if (value == null || value is DBNull) return NullText ?? string.Empty;
            string format = FormatString();
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(format))
            {
                try
                {
                    return formattable.ToString(format, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>The .NET format string for FormatType and CustomFormat.</summary>
        protected virtual string FormatString()
        {
            switch (FormatType)
            {
                case FormatTypeEnum.ShortDate: return "d";
                case FormatTypeEnum.LongDate: return "D";
                case FormatTypeEnum.ShortTime: return "t";
                case FormatTypeEnum.LongTime: return "T";
                case FormatTypeEnum.GeneralDate: return "g";
                case FormatTypeEnum.LongDateShortTime: return "f";
                case FormatTypeEnum.LongDateLongTime: return "F";
                case FormatTypeEnum.ShortDateShortTime: return "g";
                case FormatTypeEnum.Currency: return "C";
                case FormatTypeEnum.FixedPoint: return "F2";
                case FormatTypeEnum.StandardNumber: return "N";
                case FormatTypeEnum.Percent: return "P";
                case FormatTypeEnum.Integer: return "0";
                default: return CustomFormat;
            }
        }

        /// <summary>Parses text into DataType; empty text gives DBNull.Value or the type's default.</summary>
        protected virtual bool TryParse(string text, out object value)
        {
            value = null;
            string trimmed = (text ?? string.Empty).Trim();
            if (trimmed.Length == 0 || trimmed == NullText)
            {
                if (EmptyAsNull || _dataType != typeof(string))
                {
                    value = EmptyAsNull || !_dataType.IsValueType ? (object)DBNull.Value : Activator.CreateInstance(_dataType);
                    return true;
                }
                value = string.Empty;
                return true;
            }
            if (_dataType == typeof(string))
            {
                value = text;
                return true;
            }
            try
            {
                if (_dataType == typeof(DateTime))
                {
                    DateTime date;
                    string format = FormatString();
                    if (!string.IsNullOrEmpty(format) && format.Length > 1 &&
                        DateTime.TryParseExact(trimmed, format, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                    {
                        value = date;
                        return true;
                    }
                    if (DateTime.TryParse(trimmed, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                    {
                        value = date;
                        return true;
                    }
                    return false;
                }
                decimal number;
                if (IsNumeric(_dataType) &&
                    decimal.TryParse(trimmed, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    value = Convert.ChangeType(number, _dataType, CultureInfo.CurrentCulture);
                    return true;
                }
                value = Convert.ChangeType(trimmed, _dataType, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }

        /// <summary>Shows Value as text in this box's format.</summary>
        protected void ShowValue()
        {
            _showingValue = true;
            try
            {
                Text = FormatValue(_value);
            }
            finally
            {
                _showingValue = false;
            }
        }

        private object ConvertValue(object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (_dataType == typeof(object) || _dataType.IsInstanceOfType(value)) return value;
            string text = value as string;
            if (text != null)
            {
                object parsed;
                return TryParse(text, out parsed) ? parsed : DBNull.Value;
            }
            try
            {
                return Convert.ChangeType(value, _dataType, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return value;
            }
        }

        private static bool IsNumeric(Type type)
        {
            return type == typeof(decimal) || type == typeof(double) || type == typeof(float) ||
                   type == typeof(int) || type == typeof(long) || type == typeof(short) ||
                   type == typeof(byte) || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort);
        }
    }

    /// <summary>A date box: a C1TextBox holding a DateTime, with a drop-down month calendar.</summary>
    public class C1DateEdit : C1TextBox
    {
        private readonly DropDownCalendar _calendar;
        private ToolStripDropDown _dropDown;

        public C1DateEdit()
        {
            _calendar = new DropDownCalendar();
            _calendar.MonthCalendar.DateSelected += Calendar_DateSelected;
            DataType = typeof(DateTime);
            FormatType = FormatTypeEnum.ShortDate;
            Value = DateTime.Today;
        }

        /// <summary>The drop-down calendar.</summary>
        public DropDownCalendar Calendar
        {
            get { return _calendar; }
        }

        /// <summary>Opens the drop-down calendar under the box.</summary>
        public void OpenDropDown()
        {
            if (ReadOnly || !Enabled) return;
            if (Value is DateTime)
            {
                DateTime date = (DateTime)Value;
                if (date >= _calendar.MonthCalendar.MinDate && date <= _calendar.MonthCalendar.MaxDate)
                    _calendar.MonthCalendar.SetDate(date);
            }
            if (_dropDown == null)
            {
                _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                _dropDown.Items.Add(new ToolStripControlHost(_calendar) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false, Size = _calendar.Size });
            }
            _dropDown.Show(this, new Point(0, Height));
            // Shown, the month calendar takes the drop-down's font, and a larger size with it.
            _calendar.Size = _dropDown.Items[0].Size = _calendar.MonthCalendar.Size;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                OpenDropDown();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if ((VisibleButtons & DropDownControlButtonFlags.DropDown) != 0) OpenDropDown();
        }

        private void Calendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // The time of day of the old value is kept.
            TimeSpan time = Value is DateTime ? ((DateTime)Value).TimeOfDay : TimeSpan.Zero;
            Value = e.Start.Date + time;
            if (_dropDown != null) _dropDown.Close();
            Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_dropDown != null) _dropDown.Dispose();
                _calendar.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The calendar that drops down under a C1DateEdit.</summary>
    public class DropDownCalendar : ContainerControl
    {
        public DropDownCalendar()
        {
            MonthCalendar = new MonthCalendar { MaxSelectionCount = 1, Location = Point.Empty };
            Controls.Add(MonthCalendar);
            Size = MonthCalendar.Size;
        }

        /// <summary>The month calendar shown.</summary>
        [Browsable(false)]
        public MonthCalendar MonthCalendar { get; private set; }

        /// <summary>Letters shown of each day name.</summary>
        public int DayNameLength { get; set; }

        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;
    }

    /// <summary>Settings of the calculator that drops down under a C1NumericEdit.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DropDownCalculator
    {
        public Color BackColor { get; set; } = SystemColors.Control;

        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBaseStyle { get; set; } = VisualStyle.Custom;
    }

    /// <summary>A number box: a C1TextBox holding a decimal; Up and Down step it when UpDown buttons show.</summary>
    public class C1NumericEdit : C1TextBox
    {
        public C1NumericEdit()
        {
            // The calculator settings are kept, but no calculator ever drops down in this stub,
            // whereas C1Input's C1NumericEdit opens one.
            Calculator = new DropDownCalculator();
            DataType = typeof(decimal);
            TextAlign = HorizontalAlignment.Right;
            Value = 0m;
        }

        public DropDownCalculator Calculator { get; private set; }

        public NumericInputKeyFlags NumericInputKeys { get; set; } = NumericInputKeyFlags.Default;

        /// <summary>The step used by the Up and Down keys.</summary>
        public decimal Increment { get; set; } = 1m;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((VisibleButtons & DropDownControlButtonFlags.UpDown) != 0 && !ReadOnly &&
                (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                decimal current = ValueIsDbNull ? 0m : Convert.ToDecimal(Value, CultureInfo.CurrentCulture);
                Value = e.KeyCode == Keys.Up ? current + Increment : current - Increment;
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Digits, the culture's separators, a sign and control keys are accepted.
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string key = e.KeyChar.ToString();
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) &&
                key != nfi.NumberDecimalSeparator && key != nfi.NumberGroupSeparator &&
                key != nfi.NegativeSign && key != nfi.PositiveSign)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
