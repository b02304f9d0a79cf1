// Stand-in for DevExpress WinForms (not served): DevExpress.XtraEditors.Controls (EditorButton and its collection,
// ButtonPressedEventArgs, ChangingEventArgs, ConvertEditValueEventArgs, BaseContainerValidateEditorEventArgs,
// OpenLinkEventArgs, LookUpColumnInfo, ImageComboBoxItem, RadioGroupItem, ComboBoxItemCollection and the enums
// BorderStyles, ButtonPredefines, TextEditStyles, EditValueChangedFiringMode, ProgressViewStyle, ResizeMode,
// StyleIndeterminate) and the enums ImageLocation, LabelAutoSizeMode, WaitAnimationOptions of DevExpress.XtraEditors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public enum WaitAnimationOptions { Default, Indicator, Panel }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum ButtonPredefines { Glyph, Ellipsis, Combo, Delete, Plus, Minus, OK, Close, Left, Right, Up, Down, SpinUp, SpinDown, SpinLeft, SpinRight, Undo, Redo, Search, Clear, DropDown }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum EditValueChangedFiringMode { Default, Buffered, Delayed }

    public enum ProgressViewStyle { Broken, Solid }

    public enum ResizeMode { Default, FrameResize, LiveResize, NoResize }

    public enum StyleIndeterminate { Grayed, Checked, Unchecked, Inactive }

    /// <summary>A button of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
            : this(kind, "", -1, true, true, false, ImageLocation.MiddleCenter, null, new KeyShortcut(), new SerializableAppearanceObject(), "", null, null, true)
        {
        }

        /// <summary>
        /// This stub does not store superTip or enableImageTransparency, while DevExpress's
        /// EditorButton keeps them in its SuperTip and EnableImageTransparency properties.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, bool enableImageTransparency)
        {
            Kind = kind;
            Caption = caption ?? "";
            Width = width;
            Enabled = enabled;
            Visible = visible;
            IsLeft = isLeft;
            ImageLocation = imageLocation;
            Image = image;
            Shortcut = shortcut ?? new KeyShortcut();
            Appearance = appearance ?? new AppearanceObject();
            ToolTip = toolTip ?? "";
            Tag = tag;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, string toolTipAnchor, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency)
        {
        }

        public ButtonPredefines Kind { get; set; }

        public string Caption { get; set; }

        public int Width { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public bool IsLeft { get; set; }

        public ImageLocation ImageLocation { get; set; }

        public Image Image { get; set; }

        public KeyShortcut Shortcut { get; set; }

        public AppearanceObject Appearance { get; private set; }

        public string ToolTip { get; set; }

        public object Tag { get; set; }

        /// <summary>The position of the button in its collection.</summary>
        public int Index { get; internal set; } = -1;

        /// <summary>The text the stand-in shows on the button.</summary>
        internal string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption))
                {
                    return Caption;
                }
                // This stub shows these text marks where DevExpress paints a glyph image for each
                // predefined kind, and kinds not listed here show no text at all.
                switch (Kind)
                {
                    case ButtonPredefines.Ellipsis: return "...";
                    case ButtonPredefines.Combo:
                    case ButtonPredefines.DropDown:
                    case ButtonPredefines.Down: return "v";
                    case ButtonPredefines.Delete:
                    case ButtonPredefines.Close:
                    case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Search: return "?";
                    case ButtonPredefines.Left: return "<";
                    case ButtonPredefines.Right: return ">";
                    case ButtonPredefines.Up: return "^";
                    default: return "";
                }
            }
        }
    }

    /// <summary>The buttons of a button editor.</summary>
    public class EditorButtonCollection : Collection<EditorButton>
    {
        /// <summary>Raised when a button is added or removed.</summary>
        public event EventHandler CollectionChanged;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton b in buttons)
            {
                Items.Add(b);
            }
            Changed();
        }

        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void SetItem(int index, EditorButton item)
        {
            base.SetItem(index, item);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Index = i;
            }
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
            Valid = true;
            ErrorText = "";
        }

        public object Value { get; set; }

        public bool Valid { get; set; }

        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        public object EditValue { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>A column of a lookup editor's drop-down list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo()
            : this("", "", 20)
        {
        }

        public LookUpColumnInfo(string fieldName)
            : this(fieldName, fieldName, 20)
        {
        }

        public LookUpColumnInfo(string fieldName, string caption)
            : this(fieldName, caption, 20)
        {
        }

        public LookUpColumnInfo(string fieldName, int width)
            : this(fieldName, fieldName, width)
        {
        }

        public LookUpColumnInfo(string fieldName, string caption, int width)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
            Visible = true;
        }

        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width)
        {
            FormatType = formatType;
            FormatString = formatString;
            Visible = visible;
            Alignment = alignment;
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public int Width { get; set; }

        public bool Visible { get; set; }

        public FormatType FormatType { get; set; }

        public string FormatString { get; set; }

        public HorzAlignment Alignment { get; set; }
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns)
        {
            foreach (LookUpColumnInfo c in columns)
            {
                Add(c);
            }
        }

        public LookUpColumnInfo this[string fieldName]
        {
            get
            {
                foreach (LookUpColumnInfo c in this)
                {
                    if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>An item of an image combo box: a value, its text and an image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem()
            : this("", null, -1)
        {
        }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public ImageComboBoxItem(string description, object value)
            : this(description, value, -1)
        {
        }

        public ImageComboBoxItem(object value)
            : this(Convert.ToString(value), value, -1)
        {
        }

        public string Description { get; set; }

        public object Value { get; set; }

        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>An item of a radio group: a value and its text.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem()
            : this(null, "")
        {
        }

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
            Enabled = true;
        }

        public RadioGroupItem(object value, string description, bool enabled)
            : this(value, description)
        {
            Enabled = enabled;
        }

        public object Value { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>The items of a combo box editor; tells its owner when they change.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        private int _updating;

        /// <summary>Raised when an item is added or removed.</summary>
        public event EventHandler CollectionChanged;

        public void AddRange(object[] items)
        {
            BeginUpdate();
            foreach (object o in items)
            {
                Add(o);
            }
            EndUpdate();
        }

        public void AddRange(ICollection items)
        {
            BeginUpdate();
            foreach (object o in items)
            {
                Add(o);
            }
            EndUpdate();
        }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (--_updating <= 0)
            {
                _updating = 0;
                Changed();
            }
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (_updating == 0)
            {
                CollectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public void AddRange(ImageComboBoxItem[] items)
        {
            AddRange((object[])items);
        }

        public new ImageComboBoxItem this[int index]
        {
            get { return (ImageComboBoxItem)base[index]; }
        }

        /// <summary>The item holding a value, or null.</summary>
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (object o in this)
            {
                ImageComboBoxItem item = o as ImageComboBoxItem;
                if (item != null && ValueEquals(item.Value, value))
                {
                    return item;
                }
            }
            return null;
        }

        internal static bool ValueEquals(object a, object b)
        {
            if (a == null || a == DBNull.Value)
            {
                return b == null || b == DBNull.Value;
            }
            if (b == null || b == DBNull.Value)
            {
                return false;
            }
            return a.Equals(b) || string.Equals(Convert.ToString(a), Convert.ToString(b));
        }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        /// <summary>Raised when an item is added or removed.</summary>
        public event EventHandler CollectionChanged;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem i in items)
            {
                Items.Add(i);
            }
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, RadioGroupItem item)
        {
            base.InsertItem(index, item);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The index of the item holding a value, or -1.</summary>
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (ImageComboBoxItemCollection.ValueEquals(this[i].Value, value))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
