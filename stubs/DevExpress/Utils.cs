// Stand-in for DevExpress WinForms (not served): DevExpress.Utils (AppearanceObject, SerializableAppearanceObject,
// TextOptions, AppearanceOptions, FormatInfo, KeyShortcut, DXMouseEventArgs, OptionsLayoutBase and the enums
// DefaultBoolean, FormatType, HorzAlignment, VertAlignment, HKeyPrefix, WordWrap, Trimming, EditorShowMode)
// and DevExpress.LookAndFeel (UserLookAndFeel, LookAndFeelStyle).
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum HKeyPrefix { Default, None, Show, Hide }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    /// <summary>Which parts of an appearance are in use.</summary>
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Text alignment and wrapping of an appearance.</summary>
    public class TextOptions
    {
        private readonly AppearanceObject _owner;
        private HorzAlignment _hAlignment;
        private VertAlignment _vAlignment;
        private WordWrap _wordWrap;

        public TextOptions(AppearanceObject owner)
        {
            _owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return _hAlignment; }
            set { _hAlignment = value; _owner.OnChanged(); }
        }

        public VertAlignment VAlignment
        {
            get { return _vAlignment; }
            set { _vAlignment = value; _owner.OnChanged(); }
        }

        public WordWrap WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; _owner.OnChanged(); }
        }

        public Trimming Trimming { get; set; }

        public HKeyPrefix HotkeyPrefix { get; set; }

        /// <summary>The alignment as a WinForms content alignment.</summary>
        public ContentAlignment ToContentAlignment(ContentAlignment fallback)
        {
            int row = VAlignment == VertAlignment.Top ? 0 : VAlignment == VertAlignment.Bottom ? 2
                : VAlignment == VertAlignment.Center ? 1 : RowOf(fallback);
            int col = HAlignment == HorzAlignment.Near ? 0 : HAlignment == HorzAlignment.Far ? 2
                : HAlignment == HorzAlignment.Center ? 1 : ColOf(fallback);
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        private static int RowOf(ContentAlignment a)
        {
            int v = (int)a;
            return v >= 0x100 ? 2 : v >= 0x10 ? 1 : 0;
        }

        private static int ColOf(ContentAlignment a)
        {
            int v = (int)a;
            while (v >= 0x10)
            {
                v >>= 4;
            }
            return v == 4 ? 2 : v == 2 ? 1 : 0;
        }
    }

    /// <summary>Colours, font and text options of a control part.</summary>
    public class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(this);
        }

        /// <summary>Raised when a colour, the font or the alignment changes.</summary>
        public event EventHandler Changed;

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Options.UseBackColor = true; OnChanged(); }
        }

        public Color BackColor2 { get; set; }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Options.UseForeColor = true; OnChanged(); }
        }

        public Color BorderColor { get; set; }

        public Font Font
        {
            get { return _font; }
            set { _font = value; Options.UseFont = value != null; OnChanged(); }
        }

        public Image Image { get; set; }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Puts the set colours and font on a control.</summary>
        public void ApplyTo(Control control)
        {
            if (control == null)
            {
                return;
            }
            // A text box can't take a see-through colour (WinForms refuses it); it keeps its own.
            if (!_backColor.IsEmpty && !(_backColor.A < 255 && control is TextBoxBase))
            {
                control.BackColor = _backColor;
            }
            if (!_foreColor.IsEmpty)
            {
                control.ForeColor = _foreColor;
            }
            if (_font != null)
            {
                control.Font = _font;
            }
        }

        /// <summary>Puts the set colours, font and alignment on a grid cell style.</summary>
        public void ApplyTo(DataGridViewCellStyle style)
        {
            if (!_backColor.IsEmpty)
            {
                style.BackColor = _backColor;
            }
            if (!_foreColor.IsEmpty)
            {
                style.ForeColor = _foreColor;
            }
            if (_font != null)
            {
                style.Font = _font;
            }
            if (TextOptions.HAlignment != HorzAlignment.Default || TextOptions.VAlignment != VertAlignment.Default)
            {
                style.Alignment = (DataGridViewContentAlignment)TextOptions.ToContentAlignment((ContentAlignment)style.Alignment == 0
                    ? ContentAlignment.MiddleLeft : (ContentAlignment)style.Alignment);
            }
            if (TextOptions.WordWrap == WordWrap.Wrap)
            {
                style.WrapMode = DataGridViewTriState.True;
            }
        }
    }

    /// <summary>An appearance that the designer stores with its owner.</summary>
    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    /// <summary>How a value is shown as text.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; } = "";

        /// <summary>The value as text in this format.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (FormatString.Contains("{0"))
            {
                return string.Format(CultureInfo.CurrentCulture, FormatString, value);
            }
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(FormatString, CultureInfo.CurrentCulture) : value.ToString();
        }
    }

    /// <summary>A keyboard shortcut of an editor button.</summary>
    public class KeyShortcut
    {
        public KeyShortcut()
            : this(Keys.None)
        {
        }

        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }

        public bool IsExist
        {
            get { return Key != Keys.None; }
        }

        public static KeyShortcut Empty
        {
            get { return new KeyShortcut(Keys.None); }
        }
    }

    /// <summary>Mouse event arguments that a handler can mark handled.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        public bool Handled { get; set; }

        /// <summary>The arguments as DXMouseEventArgs (the same object when they are already).</summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }

    /// <summary>Which parts of a layout are saved and restored.</summary>
    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout
        {
            get { return new OptionsLayoutBase(); }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    /// <summary>The look of a control (kept, the stand-in draws the plain WinForms look).</summary>
    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        public bool UseDefaultLookAndFeel { get; set; } = true;

        public bool UseWindowsXPTheme { get; set; }

        public string SkinName { get; set; } = "";

    }
}
