// Stand-in for DevExpress WinForms (not served): DevExpress.XtraEditors.Repository (RepositoryItem and the
// RepositoryItem*Edit/ComboBox/LookUpEdit/SpinEdit/CheckEdit/RadioGroup/ProgressBar kinds) and
// DevExpress.XtraEditors.Mask (MaskProperties, MaskType). A repository item holds an editor's settings; the
// editor it belongs to listens to PropertiesChanged and puts them on its WinForms control.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// Imitates DevExpress editor repository items as settings holders: most properties are only
    /// stored, and some of them raise PropertiesChanged for the owning editor. Parsing typed text
    /// and choosing display text are done here by a few simple rules in ParseText and
    /// GetDisplayText, not by the DevExpress mask and formatting engine.
    /// </summary>
    public enum MaskType { None, Numeric, DateTime, DateTimeAdvancingCaret, RegEx, Regular, Simple, Custom }

    /// <summary>The input mask of a text editor.</summary>
    public class MaskProperties
    {
        /// <summary>
        /// Mask settings are only stored. Nothing here restricts or guides typing as a DevExpress
        /// mask does.
        /// </summary>
        public MaskType MaskType { get; set; }

        public string EditMask { get; set; } = "";

        public bool UseMaskAsDisplayFormat { get; set; }

        public bool BeepOnError { get; set; }

        public bool SaveLiteral { get; set; } = true;

        public bool ShowPlaceHolders { get; set; } = true;

    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor, alone or inside a grid column.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool _readOnly;
        private int _initCount;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            AppearanceDisabled = new AppearanceObject();
            AppearanceReadOnly = new AppearanceObject();
            LookAndFeel = new UserLookAndFeel();
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }

        /// <summary>Raised when a setting that the owning editor shows changes.</summary>
        public event EventHandler PropertiesChanged;

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public event KeyPressEventHandler KeyPress;

        public event EventHandler Click;

        public event EventHandler DoubleClick;

        public event ConvertEditValueEventHandler ParseEditValue;

        public event ConvertEditValueEventHandler FormatEditValue;

        public string Name { get; set; }

        public bool AutoHeight { get; set; } = true;

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnPropertiesChanged(); }
        }

        public bool AllowMouseWheel { get; set; } = true;

        public string NullText { get; set; } = "";

        public AppearanceObject Appearance { get; private set; }

        public AppearanceObject AppearanceDisabled { get; private set; }

        public AppearanceObject AppearanceReadOnly { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public BorderStyles BorderStyle { get; set; }

        public FormatInfo DisplayFormat { get; private set; }

        public FormatInfo EditFormat { get; private set; }

        /// <summary>Any object the caller keeps with the item.</summary>
        public object Tag { get; set; }

        public virtual void BeginInit()
        {
            _initCount++;
        }

        public virtual void EndInit()
        {
            if (_initCount > 0)
            {
                _initCount--;
            }
            OnPropertiesChanged();
        }

        public void BeginUpdate()
        {
            BeginInit();
        }

        public void EndUpdate()
        {
            EndInit();
        }

        /// <summary>The text an editor of this item shows for a value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue == DBNull.Value)
            {
                return NullText ?? "";
            }
            ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(editValue);
            FormatEditValue?.Invoke(this, e);
            if (e.Handled)
            {
                return Convert.ToString(e.Value);
            }
            return DisplayFormat.GetDisplayText(editValue);
        }

        /// <summary>Turns typed text into an edit value.</summary>
        public virtual object ParseText(string text)
        {
            ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(text);
            ParseEditValue?.Invoke(this, e);
            return e.Value;
        }

        protected internal void OnPropertiesChanged()
        {
            if (_initCount == 0)
            {
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected internal void RaiseEditValueChanged(object sender)
        {
            EditValueChanged?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>Raises EditValueChanging; true when a handler cancelled the change.</summary>
        protected internal bool RaiseEditValueChanging(object sender, object oldValue, object newValue)
        {
            if (EditValueChanging == null)
            {
                return false;
            }
            ChangingEventArgs e = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging(sender, e);
            return e.Cancel;
        }

        protected internal void RaiseKeyDown(object sender, KeyEventArgs e)
        {
            KeyDown?.Invoke(sender, e);
        }

        protected internal void RaiseKeyUp(object sender, KeyEventArgs e)
        {
            KeyUp?.Invoke(sender, e);
        }

        protected internal void RaiseKeyPress(object sender, KeyPressEventArgs e)
        {
            KeyPress?.Invoke(sender, e);
        }

        protected internal void RaiseClick(object sender)
        {
            Click?.Invoke(sender, EventArgs.Empty);
        }

        protected internal void RaiseDoubleClick(object sender)
        {
            DoubleClick?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int _maxLength;
        private char _passwordChar;
        private string _nullValuePrompt = "";

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
        }

        public MaskProperties Mask { get; private set; }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; OnPropertiesChanged(); }
        }

        public char PasswordChar
        {
            get { return _passwordChar; }
            set { _passwordChar = value; OnPropertiesChanged(); }
        }

        public bool UseSystemPasswordChar { get; set; }

        public CharacterCasing CharacterCasing { get; set; }

        public string NullValuePrompt
        {
            get { return _nullValuePrompt; }
            set { _nullValuePrompt = value ?? ""; OnPropertiesChanged(); }
        }

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        public int EditValueChangedDelay { get; set; }

        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public bool ValidateOnEnterKey { get; set; }

        public override object ParseText(string text)
        {
            object parsed = base.ParseText(text);
            if (!(parsed is string))
            {
                return parsed;
            }
            string s = ((string)parsed).Trim();
            // Only numeric and date masks change the parsed value here. Other mask kinds, such as
            // RegEx or Simple, return the text as the parse handlers left it, without any mask
            // check.
            switch (Mask.MaskType)
            {
                case MaskType.Numeric:
                    if (s.Length == 0)
                    {
                        return null;
                    }
                    decimal d;
                    return decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? (object)d : null;
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret:
                    if (s.Length == 0)
                    {
                        return null;
                    }
                    DateTime t;
                    return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out t) ? (object)t : null;
                default:
                    return parsed;
            }
        }

        public override string GetDisplayText(object editValue)
        {
            // Only numeric masks serve as the display format here. DevExpress applies
            // UseMaskAsDisplayFormat to date-time masks as well.
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType == MaskType.Numeric && editValue is IFormattable && !string.IsNullOrEmpty(Mask.EditMask))
            {
                return ((IFormattable)editValue).ToString(Mask.EditMask, CultureInfo.CurrentCulture);
            }
            return base.GetDisplayText(editValue);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;

        public bool WordWrap { get; set; } = true;

    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles _textEditStyle;
        private bool _defaultButton;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Add(new EditorButton(DefaultButtonKind));
            _defaultButton = true;
            Buttons.CollectionChanged += Buttons_CollectionChanged;
        }

        public event ButtonPressedEventHandler ButtonClick;

        public event ButtonPressedEventHandler ButtonPressed;

        public EditorButtonCollection Buttons { get; private set; }

        public BorderStyles ButtonsStyle { get; set; }

        public TextEditStyles TextEditStyle
        {
            get { return _textEditStyle; }
            set { _textEditStyle = value; OnPropertiesChanged(); }
        }

        protected virtual ButtonPredefines DefaultButtonKind
        {
            get { return ButtonPredefines.Ellipsis; }
        }

        private void Buttons_CollectionChanged(object sender, EventArgs e)
        {
            // The designer writes the full button list: it takes the place of the default button.
            if (_defaultButton && Buttons.Count > 1)
            {
                _defaultButton = false;
                Buttons.CollectionChanged -= Buttons_CollectionChanged;
                Buttons.RemoveAt(0);
                Buttons.CollectionChanged += Buttons_CollectionChanged;
            }
            _defaultButton = false;
            OnPropertiesChanged();
        }

        /// <summary>Raises ButtonPressed and ButtonClick for a button, as a click on it does.</summary>
        public void PerformClick(object sender, EditorButton button)
        {
            if (button == null || !button.Enabled)
            {
                return;
            }
            ButtonPressedEventArgs e = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(sender, e);
            ButtonClick?.Invoke(sender, e);
        }
    }

    /// <summary>The time part of a date editor's drop-down.</summary>
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ResizeMode PopupResizeMode { get; set; }

        public Size PopupFormMinSize { get; set; }

        protected override ButtonPredefines DefaultButtonKind
        {
            get { return ButtonPredefines.Combo; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items = CreateItems();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler SelectedValueChanged;

        public ComboBoxItemCollection Items { get; private set; }

        public bool Sorted { get; set; }

        protected virtual ComboBoxItemCollection CreateItems()
        {
            return new ComboBoxItemCollection();
        }

        protected internal void RaiseSelectedIndexChanged(object sender)
        {
            SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
            SelectedValueChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items
        {
            get { return (ImageComboBoxItemCollection)base.Items; }
        }

        public object SmallImages { get; set; }

        public object LargeImages { get; set; }

        protected override ComboBoxItemCollection CreateItems()
        {
            return new ImageComboBoxItemCollection();
        }

        public override string GetDisplayText(object editValue)
        {
            ImageComboBoxItem item = Items.GetItem(editValue);
            return item != null ? item.Description : base.GetDisplayText(editValue);
        }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object _dataSource;
        private string _displayMember = "";
        private string _valueMember = "";

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value ?? ""; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value ?? ""; OnPropertiesChanged(); }
        }

        /// <summary>The rows of the data source.</summary>
        public IList GetRows()
        {
            object source = _dataSource;
            IListSource listSource = source as IListSource;
            if (listSource != null)
            {
                return listSource.GetList();
            }
            IList list = source as IList;
            if (list != null)
            {
                return list;
            }
            ArrayList result = new ArrayList();
            IEnumerable items = source as IEnumerable;
            if (items != null)
            {
                foreach (object o in items)
                {
                    result.Add(o);
                }
            }
            return result;
        }

        /// <summary>The value of a member (a column or property) of a row.</summary>
        public static object GetMemberValue(object row, string member)
        {
            if (row == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(member))
            {
                return row;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(member, true);
            return pd != null ? pd.GetValue(row) : null;
        }

        /// <summary>The row whose value member holds a value, or null.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (object row in GetRows())
            {
                if (ImageComboBoxItemCollection.ValueEquals(GetMemberValue(row, ValueMember), keyValue))
                {
                    return row;
                }
            }
            return null;
        }

        public override string GetDisplayText(object editValue)
        {
            object row = GetDataSourceRowByKeyValue(editValue);
            if (row != null)
            {
                return Convert.ToString(GetMemberValue(row, DisplayMember));
            }
            return base.GetDisplayText(editValue);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
        }

        public LookUpColumnInfoCollection Columns { get; private set; }

        public bool ShowFooter { get; set; } = true;

    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit()
        {
            VistaTimeProperties = new RepositoryItemTimeEdit();
        }

        public RepositoryItemTimeEdit VistaTimeProperties { get; private set; }

        public DefaultBoolean VistaEditTime { get; set; }

        public DateTime MinValue { get; set; } = DateTime.MinValue;

        public DateTime MaxValue { get; set; } = DateTime.MinValue;

        public override object ParseText(string text)
        {
            object parsed = base.ParseText(text);
            if (parsed is string)
            {
                DateTime t;
                string s = ((string)parsed).Trim();
                if (s.Length == 0)
                {
                    return null;
                }
                if (!string.IsNullOrEmpty(EditFormat.FormatString)
                    && DateTime.TryParseExact(s, EditFormat.FormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out t))
                {
                    return t;
                }
                return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out t) ? (object)t : null;
            }
            return parsed;
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal _minValue;
        private decimal _maxValue;

        public decimal MinValue
        {
            get { return _minValue; }
            set { _minValue = value; OnPropertiesChanged(); }
        }

        public decimal MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; OnPropertiesChanged(); }
        }

        public decimal Increment { get; set; } = 1m;

        public bool IsFloatValue { get; set; } = true;

        protected override ButtonPredefines DefaultButtonKind
        {
            get { return ButtonPredefines.SpinUp; }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public event OpenLinkEventHandler OpenLink;

        public string Caption { get; set; } = "";

        protected internal bool RaiseOpenLink(object sender, object editValue)
        {
            OpenLinkEventArgs e = new OpenLinkEventArgs(editValue);
            OpenLink?.Invoke(sender, e);
            return e.Handled;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "";

        public event EventHandler CheckedChanged;

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? ""; OnPropertiesChanged(); }
        }

        public HorzAlignment GlyphAlignment { get; set; }

        public object ValueChecked { get; set; } = true;

        public object ValueUnchecked { get; set; } = false;

        public StyleIndeterminate NullStyle { get; set; }

        /// <summary>Whether an edit value means checked.</summary>
        public bool IsChecked(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return NullStyle == StyleIndeterminate.Checked;
            }
            if (ImageComboBoxItemCollection.ValueEquals(value, ValueChecked))
            {
                return true;
            }
            if (ImageComboBoxItemCollection.ValueEquals(value, ValueUnchecked))
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            return false;
        }

        protected internal void RaiseCheckedChanged(object sender)
        {
            CheckedChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items = new RadioGroupItemCollection();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler SelectedIndexChanged;

        public RadioGroupItemCollection Items { get; private set; }

        public int Columns { get; set; }

        protected internal void RaiseSelectedIndexChanged(object sender)
        {
            SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public Color StartColor { get; set; }

        public Color EndColor { get; set; }

        public ProgressViewStyle ProgressViewStyle { get; set; }

    }

    public enum ProgressKind { Horizontal, Vertical }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        private int _minimum;
        private int _maximum = 100;
        private int _step = 10;

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; OnPropertiesChanged(); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; OnPropertiesChanged(); }
        }

        public int Step
        {
            get { return _step; }
            set { _step = value; OnPropertiesChanged(); }
        }

        public bool PercentView { get; set; } = true;

    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        private bool _stopped;
        private int _speed = 100;

        public int MarqueeAnimationSpeed
        {
            get { return _speed; }
            set { _speed = value; OnPropertiesChanged(); }
        }

        public bool Stopped
        {
            get { return _stopped; }
            set { _stopped = value; OnPropertiesChanged(); }
        }

    }

    /// <summary>The repository items of a grid.</summary>
    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem i in items)
            {
                Add(i);
            }
        }
    }

    /// <summary>A grid's holder of repository items.</summary>
    public class PersistentRepository : Component
    {
        public PersistentRepository()
        {
            Items = new RepositoryItemCollection();
        }

        public RepositoryItemCollection Items { get; private set; }
    }
}
