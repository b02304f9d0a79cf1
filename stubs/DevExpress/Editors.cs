// Stand-in for DevExpress WinForms (not served): the editors of DevExpress.XtraEditors, each on a plain WinForms
// control: TextEdit, ButtonEdit, MemoEdit, HyperLinkEdit (TextBox), ComboBoxEdit, ImageComboBoxEdit, LookUpEdit
// (ComboBox), DateEdit (DateTimePicker), CheckEdit (CheckBox), SpinEdit (NumericUpDown), RadioGroup (Panel of
// RadioButtons), ProgressBarControl, MarqueeProgressBarControl (ProgressBar).
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Shared tool tip and error marks of the stand-in controls.</summary>
    internal static class EditorHelper
    {
        private static ToolTip _toolTip;
        private static ErrorProvider _errors;

        public static void SetToolTip(Control control, string text)
        {
            if (_toolTip == null)
            {
                _toolTip = new ToolTip();
            }
            _toolTip.SetToolTip(control, text ?? "");
        }

        public static void SetError(Control control, string text)
        {
            if (_errors == null)
            {
                _errors = new ErrorProvider();
                _errors.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            }
            // Editors' ErrorText appears as a mark beside the control from one ErrorProvider
            // shared by all editors, not as the error icon DevExpress draws inside the editor's
            // own box.
            _errors.SetError(control, text ?? "");
        }

        public static bool SameValue(object a, object b)
        {
            return ImageComboBoxItemCollection.ValueEquals(a, b) && (a == null) == (b == null);
        }

        public static HorizontalAlignment ToHorizontal(HorzAlignment a, HorizontalAlignment fallback)
        {
            switch (a)
            {
                case HorzAlignment.Near: return HorizontalAlignment.Left;
                case HorzAlignment.Center: return HorizontalAlignment.Center;
                case HorzAlignment.Far: return HorizontalAlignment.Right;
                default: return fallback;
            }
        }
    }

    /// <summary>A text editor on a TextBox. EditValue holds the value; Text shows it.</summary>
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit _properties;
        private object _editValue;
        private bool _internalText;
        private string _errorText = "";
        private string _toolTip = "";

        public TextEdit()
            : this(null)
        {
        }

        /// <summary>An editor that shares a repository item (a grid's in-place editor).</summary>
        protected internal TextEdit(RepositoryItemTextEdit properties)
        {
            _properties = properties ?? CreateRepositoryItem();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            // The editors take a transparent back colour (layouts set it on hyperlink labels).
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTextEdit Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return _editValue; }
            set
            {
                if (EditorHelper.SameValue(_editValue, value))
                {
                    return;
                }
                _editValue = value;
                ShowValue();
                _properties.RaiseEditValueChanged(this);
            }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value ?? ""; EditorHelper.SetError(this, _errorText); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }

        /// <summary>The text shown for the edit value.</summary>
        public virtual string DisplayText
        {
            get { return _properties.GetDisplayText(_editValue); }
        }

        protected virtual RepositoryItemTextEdit CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        /// <summary>Validates the editor, as leaving it does; false when a handler refuses.</summary>
        public bool DoValidate()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            if (!e.Cancel)
            {
                OnValidated(EventArgs.Empty);
            }
            return !e.Cancel;
        }

        public void SelectAll(bool dummy)
        {
            SelectAll();
        }

        protected void ShowValue()
        {
            _internalText = true;
            try
            {
                base.Text = Focused && !string.IsNullOrEmpty(_properties.EditFormat.FormatString)
                    ? _properties.EditFormat.GetDisplayText(_editValue)
                    : _properties.GetDisplayText(_editValue);
            }
            finally
            {
                _internalText = false;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!_internalText && _properties != null)
            {
                object newValue = _properties.ParseText(base.Text);
                if (!EditorHelper.SameValue(_editValue, newValue))
                {
                    if (_properties.RaiseEditValueChanging(this, _editValue, newValue))
                    {
                        ShowValue();
                        return;
                    }
                    _editValue = newValue;
                    base.OnTextChanged(e);
                    _properties.RaiseEditValueChanged(this);
                    return;
                }
            }
            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (_editValue != null && !(_editValue is string))
            {
                ShowValue();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _properties.RaiseKeyDown(this, e);
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            _properties.RaiseKeyUp(this, e);
            if (!e.Handled)
            {
                base.OnKeyUp(e);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            _properties.RaiseKeyPress(this, e);
            // The Numeric mask here only blocks characters other than digits, '-', '.' and ',';
            // DevExpress masks also enforce the number's format, sign position and decimal places,
            // so text such as 1-2,.3 is accepted here but not there.
            if (!e.Handled && _properties.Mask.MaskType == Mask.MaskType.Numeric && !char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar) && "-.,".IndexOf(e.KeyChar) < 0)
            {
                e.Handled = true;
            }
            if (!e.Handled)
            {
                base.OnKeyPress(e);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            _properties.RaiseDoubleClick(this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _properties.RaiseClick(this);
        }

        /// <summary>Puts the repository item's settings on the TextBox.</summary>
        protected virtual void OnPropertiesChanged()
        {
            ReadOnly = _properties.ReadOnly;
            MaxLength = _properties.MaxLength > 0 ? _properties.MaxLength : 32767;
            PasswordChar = _properties.PasswordChar;
            if (_properties.CharacterCasing != CharacterCasing.Normal)
            {
                CharacterCasing = _properties.CharacterCasing;
            }
            _properties.Appearance.ApplyTo(this);
            TextAlign = EditorHelper.ToHorizontal(_properties.Appearance.TextOptions.HAlignment, TextAlign);
            if (_editValue != null)
            {
                ShowValue();
            }
        }
    }

    /// <summary>A text editor with buttons (child Buttons docked inside the TextBox).</summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit()
            : this(null)
        {
        }

        /// <summary>An editor that shares a repository item (a grid's in-place editor).</summary>
        protected internal ButtonEdit(RepositoryItemButtonEdit properties)
            : base(properties)
        {
            BuildButtons();
        }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        public event ButtonPressedEventHandler ButtonPressed
        {
            add { Properties.ButtonPressed += value; }
            remove { Properties.ButtonPressed -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        protected override RepositoryItemTextEdit CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        /// <summary>Clicks a button of the editor in code.</summary>
        public void PerformClick(EditorButton button)
        {
            Properties.PerformClick(this, button);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (Properties.TextEditStyle != TextEditStyles.Standard)
            {
                ReadOnly = true;
            }
            BuildButtons();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            foreach (EditorButton b in Properties.Buttons)
            {
                if (b.Visible && b.Shortcut != null && b.Shortcut.IsExist && b.Shortcut.Key == e.KeyData)
                {
                    PerformClick(b);
                    e.Handled = true;
                    return;
                }
            }
            base.OnKeyDown(e);
        }

        private void BuildButtons()
        {
            if (Properties == null)
            {
                return;
            }
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i].Tag is EditorButton)
                {
                    Control old = Controls[i];
                    Controls.RemoveAt(i);
                    old.Dispose();
                }
            }
            for (int i = Properties.Buttons.Count - 1; i >= 0; i--)
            {
                EditorButton eb = Properties.Buttons[i];
                if (!eb.Visible)
                {
                    continue;
                }
                // A button shows only its caption text or image; the glyph DevExpress draws for a
                // button's kind, such as an ellipsis or drop-down arrow, is not drawn, so a button
                // with neither text nor image shows empty.
                Label b = new Label();
                b.Tag = eb;
                b.Text = eb.DisplayText;
                b.Image = eb.Image;
                b.Enabled = eb.Enabled;
                b.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                b.TextAlign = ContentAlignment.MiddleCenter;
                b.UseMnemonic = false;
                b.Padding = Padding.Empty;
                b.Margin = Padding.Empty;
                b.BackColor = SystemColors.Control;
                b.ForeColor = SystemColors.ControlText;
                b.Font = new Font(FontFamily.GenericSansSerif, 7f);
                b.Cursor = Cursors.Default;
                b.Width = eb.Width > 0 ? eb.Width : (b.Text.Length > 1 ? 10 + 7 * b.Text.Length : 22);
                b.Dock = eb.IsLeft ? DockStyle.Left : DockStyle.Right;
                if (!string.IsNullOrEmpty(eb.ToolTip))
                {
                    EditorHelper.SetToolTip(b, eb.ToolTip);
                }
                b.Click += (s, e) => PerformClick((EditorButton)((Control)s).Tag);
                Controls.Add(b);
            }
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            AcceptsReturn = true;
            ScrollBars = ScrollBars.Vertical;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }

        protected override RepositoryItemTextEdit CreateRepositoryItem()
        {
            return new RepositoryItemMemoEdit();
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            ScrollBars = Properties.ScrollBars;
            WordWrap = Properties.WordWrap;
        }
    }

    /// <summary>A text editor shown as a link; a click raises OpenLink.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit()
        {
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
            ReadOnly = true;
            BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        public event OpenLinkEventHandler OpenLink
        {
            add { Properties.OpenLink += value; }
            remove { Properties.OpenLink -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties
        {
            get { return (RepositoryItemHyperLinkEdit)base.Properties; }
        }

        protected override RepositoryItemTextEdit CreateRepositoryItem()
        {
            RepositoryItemHyperLinkEdit item = new RepositoryItemHyperLinkEdit();
            item.Buttons.Clear();
            return item;
        }

        /// <summary>Raises OpenLink; when no handler takes it, the link is started.</summary>
        public void ShowBrowser()
        {
            object link = EditValue ?? Text;
            if (!Properties.RaiseOpenLink(this, link))
            {
                string target = Convert.ToString(link);
                if (!string.IsNullOrEmpty(target))
                {
                    try
                    {
                        Process.Start(target);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowBrowser();
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            ReadOnly = true;
            if (Properties.BorderStyle == BorderStyles.NoBorder)
            {
                BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            if (!Properties.Appearance.ForeColor.IsEmpty)
            {
                ForeColor = Properties.Appearance.ForeColor;
            }
        }
    }

    /// <summary>A combo box editor on a ComboBox; EditValue is the chosen item or the typed text.</summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox _properties;
        private object _editValue;
        private bool _internal;
        private string _errorText = "";
        private string _toolTip = "";

        public ComboBoxEdit()
        {
            _properties = CreateRepositoryItem();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { _properties.ButtonClick += value; }
            remove { _properties.ButtonClick -= value; }
        }

        public event ButtonPressedEventHandler ButtonPressed
        {
            add { _properties.ButtonPressed += value; }
            remove { _properties.ButtonPressed -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemComboBox Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return _editValue; }
            set
            {
                if (EditorHelper.SameValue(_editValue, value))
                {
                    return;
                }
                _editValue = value;
                ShowValue();
                _properties.RaiseEditValueChanged(this);
            }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value ?? ""; EditorHelper.SetError(this, _errorText); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }

        /// <summary>Clears the editor's value.</summary>
        public void Reset()
        {
            EditValue = null;
        }

        protected virtual RepositoryItemComboBox CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        /// <summary>The list item that shows an edit value.</summary>
        protected virtual int IndexOfValue(object value)
        {
            for (int i = 0; i < _properties.Items.Count; i++)
            {
                if (EditorHelper.SameValue(_properties.Items[i], value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The edit value of a list item.</summary>
        protected virtual object ValueOfItem(object item)
        {
            return item;
        }

        private void ShowValue()
        {
            _internal = true;
            try
            {
                int index = IndexOfValue(_editValue);
                if (index >= 0 && index < Items.Count)
                {
                    SelectedIndex = index;
                }
                else
                {
                    SelectedIndex = -1;
                    if (DropDownStyle != ComboBoxStyle.DropDownList)
                    {
                        Text = _editValue == null ? "" : _properties.GetDisplayText(_editValue);
                    }
                }
            }
            finally
            {
                _internal = false;
            }
        }

        private void UserChanged(object newValue)
        {
            if (EditorHelper.SameValue(_editValue, newValue))
            {
                return;
            }
            if (_properties.RaiseEditValueChanging(this, _editValue, newValue))
            {
                ShowValue();
                return;
            }
            _editValue = newValue;
            _properties.RaiseEditValueChanged(this);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_properties == null)
            {
                base.OnSelectedIndexChanged(e);
                return;
            }
            if (!_internal && SelectedIndex >= 0)
            {
                UserChanged(ValueOfItem(_properties.Items[SelectedIndex]));
            }
            base.OnSelectedIndexChanged(e);
            if (!_internal)
            {
                _properties.RaiseSelectedIndexChanged(this);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_properties != null && !_internal && DropDownStyle != ComboBoxStyle.DropDownList && SelectedIndex < 0)
            {
                UserChanged(Text);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _properties.RaiseKeyDown(this, e);
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            _properties.RaiseKeyPress(this, e);
            if (!e.Handled)
            {
                base.OnKeyPress(e);
            }
        }

        protected virtual void OnPropertiesChanged()
        {
            _internal = true;
            try
            {
                DropDownStyle = _properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                Items.Clear();
                foreach (object o in _properties.Items)
                {
                    Items.Add(o);
                }
                Enabled = Enabled;
                _properties.Appearance.ApplyTo(this);
            }
            finally
            {
                _internal = false;
            }
            ShowValue();
        }
    }

    /// <summary>A combo box of value/description items.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        /// <summary>
        /// Only each item's text is listed by the ComboBox; the image DevExpress draws beside the
        /// description is never shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties
        {
            get { return (RepositoryItemImageComboBox)base.Properties; }
        }

        protected override RepositoryItemComboBox CreateRepositoryItem()
        {
            RepositoryItemImageComboBox item = new RepositoryItemImageComboBox();
            item.TextEditStyle = TextEditStyles.DisableTextEditor;
            return item;
        }

        protected override int IndexOfValue(object value)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                if (EditorHelper.SameValue(Properties.Items[i].Value, value))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override object ValueOfItem(object item)
        {
            ImageComboBoxItem i = item as ImageComboBoxItem;
            return i != null ? i.Value : item;
        }
    }

    /// <summary>A lookup editor on a ComboBox: shows DisplayMember of the rows of DataSource, EditValue is ValueMember.</summary>
    public class LookUpEdit : ComboBox
    {
        private readonly RepositoryItemLookUpEdit _properties;
        private object _editValue;
        private bool _internal;
        private string _errorText = "";
        private string _toolTip = "";

        public LookUpEdit()
        {
            _properties = new RepositoryItemLookUpEdit();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { _properties.ButtonClick += value; }
            remove { _properties.ButtonClick -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemLookUpEdit Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return _editValue; }
            set
            {
                if (EditorHelper.SameValue(_editValue, value))
                {
                    return;
                }
                _editValue = value;
                ShowValue();
                _properties.RaiseEditValueChanged(this);
            }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value ?? ""; EditorHelper.SetError(this, _errorText); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }

        /// <summary>The data source row of the edit value (a DataRowView for a table), or null.</summary>
        public object GetSelectedDataRow()
        {
            return SelectedIndex >= 0 ? ((LookUpItem)Items[SelectedIndex]).Row : null;
        }

        private void ShowValue()
        {
            _internal = true;
            try
            {
                int index = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (EditorHelper.SameValue(((LookUpItem)Items[i]).Value, _editValue))
                    {
                        index = i;
                        break;
                    }
                }
                SelectedIndex = index;
            }
            finally
            {
                _internal = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_properties != null && !_internal && SelectedIndex >= 0)
            {
                object newValue = ((LookUpItem)Items[SelectedIndex]).Value;
                if (!EditorHelper.SameValue(_editValue, newValue))
                {
                    if (_properties.RaiseEditValueChanging(this, _editValue, newValue))
                    {
                        ShowValue();
                        return;
                    }
                    _editValue = newValue;
                    base.OnSelectedIndexChanged(e);
                    _properties.RaiseEditValueChanged(this);
                    return;
                }
            }
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _properties.RaiseKeyDown(this, e);
            if (!e.Handled && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && _properties.AllowNullInput == DefaultBoolean.True)
            {
                EditValue = null;
                e.Handled = true;
            }
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        private void OnPropertiesChanged()
        {
            _internal = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                foreach (object row in _properties.GetRows())
                {
                    // Each list entry shows only the DisplayMember text; the popup with columns
                    // and headers that DevExpress shows for a lookup is not built.
                    Items.Add(new LookUpItem(row,
                        RepositoryItemLookUpEditBase.GetMemberValue(row, _properties.ValueMember),
                        Convert.ToString(RepositoryItemLookUpEditBase.GetMemberValue(row, _properties.DisplayMember))));
                }
                EndUpdate();
                Enabled = Enabled;
                _properties.Appearance.ApplyTo(this);
            }
            finally
            {
                _internal = false;
            }
            ShowValue();
        }

        /// <summary>A row of the data source as a list item.</summary>
        private sealed class LookUpItem
        {
            public LookUpItem(object row, object value, string text)
            {
                Row = row;
                Value = value;
                Text = text;
            }

            public object Row { get; private set; }

            public object Value { get; private set; }

            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }

    /// <summary>A date editor on a DateTimePicker; EditValue is a DateTime or null (shown blank).</summary>
    public class DateEdit : DateTimePicker
    {
        private readonly RepositoryItemDateEdit _properties;
        private object _editValue;
        private bool _internal;
        private string _errorText = "";
        private string _toolTip = "";

        public DateEdit()
        {
            // Mono's drop-down calendar draws no days in the default font here; a smaller one fits its cells.
            CalendarFont = new Font(Font.FontFamily, 6f);
            _properties = new RepositoryItemDateEdit();
            _properties.PropertiesChanged += (s, e) => ShowValue();
            ShowValue();
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemDateEdit Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return _editValue; }
            set
            {
                object v = value;
                if (v is string)
                {
                    v = _properties.ParseText((string)v);
                }
                if (v == DBNull.Value)
                {
                    v = null;
                }
                if (EditorHelper.SameValue(_editValue, v))
                {
                    return;
                }
                _editValue = v;
                ShowValue();
                _properties.RaiseEditValueChanged(this);
            }
        }

        /// <summary>The date of the edit value (DateTime.MinValue when none).</summary>
        public DateTime DateTime
        {
            get { return _editValue is DateTime ? (DateTime)_editValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value ?? ""; EditorHelper.SetError(this, _errorText); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }

        /// <summary>Clears the edit value.</summary>
        public void Reset()
        {
            EditValue = null;
        }

        public override string Text
        {
            get { return _editValue == null ? "" : base.Text; }
            set { EditValue = value; }
        }

        private void ShowValue()
        {
            _internal = true;
            try
            {
                string format = !string.IsNullOrEmpty(_properties.DisplayFormat.FormatString) ? _properties.DisplayFormat.FormatString
                    : !string.IsNullOrEmpty(_properties.Mask.EditMask) ? _properties.Mask.EditMask
                    : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                if (format.Length == 1)
                {
                    // Only d and g are mapped: any other one-letter standard format, such as D or
                    // f, falls back to the short date pattern, whereas DevExpress formats with it
                    // as .NET does, giving a long date or a date with time.
                    format = format == "d" ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                        : format == "g" ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern
                        : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }
                Format = DateTimePickerFormat.Custom;
                if (_editValue is DateTime)
                {
                    DateTime d = (DateTime)_editValue;
                    // The picker cannot hold a date outside MinDate to MaxDate, so such a date is
                    // shown clamped while EditValue keeps the date as given; DevExpress shows the
                    // date itself.
                    if (d < MinDate)
                    {
                        d = MinDate;
                    }
                    if (d > MaxDate)
                    {
                        d = MaxDate;
                    }
                    Value = d;
                    CustomFormat = format;
                }
                else
                {
                    // A DateTimePicker always holds some date, so a missing value is shown by a
                    // blank custom format; the NullText that DevExpress shows for a null value is
                    // not used here.
                    CustomFormat = " ";
                }
                Enabled = Enabled;
            }
            finally
            {
                _internal = false;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            if (_properties != null && !_internal && !_properties.ReadOnly)
            {
                object newValue = Value;
                if (!EditorHelper.SameValue(_editValue, newValue))
                {
                    if (_properties.RaiseEditValueChanging(this, _editValue, newValue))
                    {
                        ShowValue();
                        return;
                    }
                    _editValue = newValue;
                    ShowValue();
                    base.OnValueChanged(eventargs);
                    _properties.RaiseEditValueChanged(this);
                    return;
                }
            }
            base.OnValueChanged(eventargs);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _properties.RaiseKeyDown(this, e);
            if (!e.Handled && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && _properties.AllowNullInput != DefaultBoolean.False && !_properties.ReadOnly)
            {
                EditValue = null;
                e.Handled = true;
            }
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }
    }

    /// <summary>A check editor on a CheckBox; EditValue is ValueChecked or ValueUnchecked.</summary>
    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit _properties;
        private bool _internal;
        private string _toolTip = "";

        public CheckEdit()
        {
            _properties = new RepositoryItemCheckEdit();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCheckEdit Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return Checked ? _properties.ValueChecked : _properties.ValueUnchecked; }
            // Only two states exist here: any value for which IsChecked is false, null included,
            // shows unchecked, whereas DevExpress can show such a value as grayed when AllowGrayed
            // is on.
            set { Checked = _properties.IsChecked(value); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value ?? ""; EditorHelper.SetToolTip(this, _toolTip); }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (_properties != null && _properties.Caption != (value ?? ""))
                {
                    _properties.Caption = value;
                }
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (_properties == null)
            {
                base.OnCheckedChanged(e);
                return;
            }
            if (!_internal)
            {
                object oldValue = Checked ? _properties.ValueUnchecked : _properties.ValueChecked;
                if (_properties.RaiseEditValueChanging(this, oldValue, EditValue))
                {
                    _internal = true;
                    Checked = !Checked;
                    _internal = false;
                    return;
                }
            }
            base.OnCheckedChanged(e);
            _properties.RaiseCheckedChanged(this);
            _properties.RaiseEditValueChanged(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _properties.RaiseKeyDown(this, e);
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (_properties.ReadOnly)
            {
                return;
            }
            base.OnClick(e);
        }

        private void OnPropertiesChanged()
        {
            if (base.Text != _properties.Caption)
            {
                base.Text = _properties.Caption;
            }
            AutoCheck = !_properties.ReadOnly;
            _properties.Appearance.ApplyTo(this);
        }
    }

    /// <summary>A numeric editor on a NumericUpDown.</summary>
    public class SpinEdit : NumericUpDown
    {
        private readonly RepositoryItemSpinEdit _properties;
        private bool _internal;

        public SpinEdit()
        {
            _properties = new RepositoryItemSpinEdit();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            OnPropertiesChanged();
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemSpinEdit Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return Value; }
            set
            {
                decimal d = value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                d = Math.Max(Minimum, Math.Min(Maximum, d));
                if (d != Value)
                {
                    _internal = true;
                    Value = d;
                    _internal = false;
                    _properties.RaiseEditValueChanged(this);
                }
            }
        }

        private decimal _lastValue;

        protected override void OnValueChanged(EventArgs e)
        {
            if (_properties == null)
            {
                base.OnValueChanged(e);
                return;
            }
            if (!_internal && _properties.RaiseEditValueChanging(this, _lastValue, Value))
            {
                _internal = true;
                Value = _lastValue;
                _internal = false;
                return;
            }
            _lastValue = Value;
            base.OnValueChanged(e);
            if (!_internal)
            {
                _properties.RaiseEditValueChanged(this);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _properties.RaiseKeyDown(this, e);
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        private void OnPropertiesChanged()
        {
            _internal = true;
            try
            {
                bool noLimits = _properties.MinValue == 0m && _properties.MaxValue == 0m;
                // Both limits at zero stand for no limits, which DevExpress treats as the full
                // decimal range; here they become ±999999999999, so larger values are clamped.
                Minimum = noLimits ? -999999999999m : _properties.MinValue;
                Maximum = noLimits ? 999999999999m : Math.Max(_properties.MinValue, _properties.MaxValue);
                Increment = _properties.Increment;
                ReadOnly = _properties.ReadOnly;
                string mask = _properties.Mask.EditMask ?? "";
                int places = 0;
                // A letter with a count, such as n2, gives 2 places (at most 10); a pattern such
                // as 0.000 gives the digits after its point, 3; a bare letter such as n gives 0,
                // although .NET and DevExpress read it as the culture's default number of places.
                if (mask.Length > 1 && char.IsLetter(mask[0]) && int.TryParse(mask.Substring(1), out places))
                {
                    DecimalPlaces = Math.Min(places, 10);
                }
                else if (mask.Contains("."))
                {
                    DecimalPlaces = mask.Length - mask.IndexOf('.') - 1;
                }
                else if (mask.Length > 0 || !_properties.IsFloatValue)
                {
                    DecimalPlaces = 0;
                }
            }
            finally
            {
                _internal = false;
            }
        }
    }

    /// <summary>A radio group on a Panel of RadioButtons; EditValue is the chosen item's value.</summary>
    public class RadioGroup : Panel
    {
        private readonly RepositoryItemRadioGroup _properties;
        private int _selectedIndex = -1;
        private bool _internal;
        private object _pendingValue;

        public RadioGroup()
        {
            _properties = new RepositoryItemRadioGroup();
            _properties.PropertiesChanged += (s, e) => BuildItems();
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public event EventHandler EditValueChanged
        {
            add { _properties.EditValueChanged += value; }
            remove { _properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { _properties.EditValueChanging += value; }
            remove { _properties.EditValueChanging -= value; }
        }

        public event EventHandler SelectedIndexChanged
        {
            add { _properties.SelectedIndexChanged += value; }
            remove { _properties.SelectedIndexChanged -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemRadioGroup Properties
        {
            get { return _properties; }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { Select(value, false); }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return _selectedIndex >= 0 && _selectedIndex < _properties.Items.Count ? _properties.Items[_selectedIndex].Value : _pendingValue; }
            set
            {
                _pendingValue = value;
                Select(_properties.Items.GetItemIndexByValue(value), false);
            }
        }

        private void Select(int index, bool byUser)
        {
            if (index < -1 || index >= _properties.Items.Count)
            {
                index = -1;
            }
            if (index == _selectedIndex)
            {
                return;
            }
            object oldValue = EditValue;
            object newValue = index >= 0 ? _properties.Items[index].Value : null;
            if (byUser && _properties.RaiseEditValueChanging(this, oldValue, newValue))
            {
                ShowSelection();
                return;
            }
            _selectedIndex = index;
            if (index >= 0)
            {
                _pendingValue = null;
            }
            ShowSelection();
            _properties.RaiseSelectedIndexChanged(this);
            _properties.RaiseEditValueChanged(this);
        }

        private void ShowSelection()
        {
            _internal = true;
            try
            {
                foreach (Control c in Controls)
                {
                    RadioButton rb = c as RadioButton;
                    if (rb != null)
                    {
                        rb.Checked = (int)rb.Tag == _selectedIndex;
                    }
                }
            }
            finally
            {
                _internal = false;
            }
        }

        private void BuildItems()
        {
            SuspendLayout();
            Controls.Clear();
            int count = _properties.Items.Count;
            if (count > 0)
            {
                // Columns only chooses one row or one column: any value above 1 puts every item in
                // a single row, and 0 picks a row when the panel is at least twice as wide as tall
                // (200 by 90 gives a row, 200 by 120 a column), whereas DevExpress lays the items
                // out in that number of columns.
                bool horizontal = _properties.Columns == 0 ? Width >= Height * 2 : _properties.Columns > 1;
                for (int i = 0; i < count; i++)
                {
                    RadioGroupItem item = _properties.Items[i];
                    RadioButton rb = new RadioButton();
                    rb.Text = item.Description;
                    rb.Tag = i;
                    rb.Enabled = item.Enabled;
                    rb.AutoCheck = false;
                    if (horizontal)
                    {
                        int w = Math.Max(1, (ClientSize.Width - 4) / count);
                        rb.SetBounds(2 + i * w, 2, w, Math.Max(18, ClientSize.Height - 4));
                        rb.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    }
                    else
                    {
                        int h = Math.Max(18, (ClientSize.Height - 4) / count);
                        rb.SetBounds(2, 2 + i * h, Math.Max(1, ClientSize.Width - 4), h);
                    }
                    rb.Click += (s, e) =>
                    {
                        if (!_internal && !_properties.ReadOnly && Enabled)
                        {
                            Select((int)((Control)s).Tag, true);
                        }
                    };
                    Controls.Add(rb);
                }
            }
            ResumeLayout();
            if (_selectedIndex >= count)
            {
                _selectedIndex = -1;
            }
            if (_pendingValue != null && _selectedIndex < 0)
            {
                int index = _properties.Items.GetItemIndexByValue(_pendingValue);
                if (index >= 0)
                {
                    _selectedIndex = index;
                    _pendingValue = null;
                }
            }
            ShowSelection();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (_properties != null && _properties.Items.Count > 0)
            {
                BuildItems();
            }
        }
    }

    /// <summary>A progress bar on a ProgressBar; Position is the value.</summary>
    public class ProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemProgressBar _properties;

        public ProgressBarControl()
        {
            _properties = new RepositoryItemProgressBar();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            OnPropertiesChanged();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemProgressBar Properties
        {
            get { return _properties; }
        }

        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        [Bindable(true)]
        public object EditValue
        {
            get { return Position; }
            set { Position = value == null || value == DBNull.Value ? Minimum : Convert.ToInt32(value, CultureInfo.InvariantCulture); }
        }

        private void OnPropertiesChanged()
        {
            Minimum = Math.Min(_properties.Minimum, _properties.Maximum);
            Maximum = Math.Max(_properties.Minimum, _properties.Maximum);
            Step = _properties.Step;
        }
    }

    /// <summary>A moving progress bar on a ProgressBar in marquee style.</summary>
    public class MarqueeProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemMarqueeProgressBar _properties;

        public MarqueeProgressBarControl()
        {
            _properties = new RepositoryItemMarqueeProgressBar();
            _properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            OnPropertiesChanged();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemMarqueeProgressBar Properties
        {
            get { return _properties; }
        }

        private void OnPropertiesChanged()
        {
            Style = _properties.Stopped ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
            MarqueeAnimationSpeed = _properties.MarqueeAnimationSpeed;
        }
    }
}
