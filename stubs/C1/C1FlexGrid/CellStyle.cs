// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): CellStyle, CellBorder and
// CellStyleCollection. A style keeps only the settings given to it; the grid applies them over
// its Normal style when it draws a cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>The lines drawn around cells of a style.</summary>
    public class CellBorder
    {
        private readonly CellStyle _owner;
        private Color? _color;

        internal CellBorder(CellStyle owner)
        {
            _owner = owner;
        }

        public Color Color
        {
            get { return _color ?? SystemColors.ControlDark; }
            set
            {
                _color = value;
                _owner.Changed();
            }
        }

        public BorderStyleEnum Style { get; set; } = BorderStyleEnum.Flat;

        public int Width { get; set; } = 1;

        public BorderDirEnum Direction { get; set; } = BorderDirEnum.Both;

        internal bool HasColor
        {
            get { return _color.HasValue; }
        }
    }

    /// <summary>Colours, font, alignment and editing list of cells.</summary>
    public class CellStyle
    {
        private Color? _backColor;
        private Color? _foreColor;
        private Font _font;
        private TextAlignEnum? _textAlign;
        private bool? _wordWrap;
        private string _comboList;
        private string _format;

        internal CellStyle(string name, C1FlexGrid grid)
        {
            Name = name;
            Grid = grid;
            Border = new CellBorder(this);
        }

        public string Name { get; private set; }

        internal C1FlexGrid Grid { get; set; }

        public Color BackColor
        {
            get { return _backColor ?? (IsNormal ? SystemColors.Window : Normal().BackColor); }
            set
            {
                _backColor = value;
                Changed();
            }
        }

        public Color ForeColor
        {
            get { return _foreColor ?? (IsNormal ? SystemColors.WindowText : Normal().ForeColor); }
            set
            {
                _foreColor = value;
                Changed();
            }
        }

        public Font Font
        {
            get { return _font ?? (IsNormal ? (Grid != null ? Grid.Font : Control.DefaultFont) : Normal().Font); }
            set
            {
                _font = value;
                Changed();
            }
        }

        public TextAlignEnum TextAlign
        {
            get { return _textAlign ?? (IsNormal ? TextAlignEnum.GeneralCenter : Normal().TextAlign); }
            set
            {
                _textAlign = value;
                Changed();
            }
        }

        public bool WordWrap
        {
            get { return _wordWrap ?? (!IsNormal && Normal().WordWrap); }
            set
            {
                _wordWrap = value;
                Changed();
            }
        }

        /// <summary>Choices offered when a cell is edited, separated by '|'.</summary>
        public string ComboList
        {
            get { return _comboList; }
            set
            {
                _comboList = value;
                Changed();
            }
        }

        /// <summary>Control that edits the cells of this style in place of the grid's text box.</summary>
        public Control Editor { get; set; }

        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                Changed();
            }
        }

        public Type DataType { get; set; }

        public CellBorder Border { get; private set; }

        internal bool HasBackColor
        {
            get { return _backColor.HasValue; }
        }

        internal bool HasForeColor
        {
            get { return _foreColor.HasValue; }
        }

        internal bool HasFont
        {
            get { return _font != null; }
        }

        internal bool HasTextAlign
        {
            get { return _textAlign.HasValue; }
        }

        internal bool HasWordWrap
        {
            get { return _wordWrap.HasValue; }
        }

        private bool IsNormal
        {
            get { return Grid == null || Name == "Normal"; }
        }

        /// <summary>
        /// Reads settings written as "Key:Value;" pairs, e.g.
        /// "BackColor:WhiteSmoke;ForeColor:ControlDarkDark;Border:Flat,1,ControlDark,Both".
        /// </summary>
        public bool ParseString(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            bool ok = true;
            foreach (string pair in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = pair.IndexOf(':');
                if (colon <= 0)
                {
                    ok = false;
                    continue;
                }
                string key = pair.Substring(0, colon).Trim();
                string value = pair.Substring(colon + 1).Trim();
                try
                {
                    ok &= Apply(key, value);
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException)
                {
                    ok = false;
                }
            }
            return ok;
        }

        internal void Changed()
        {
            if (Grid != null) Grid.OnStyleChanged(this);
        }

        private CellStyle Normal()
        {
            return Grid.Styles.Normal;
        }

        private bool Apply(string key, string value)
        {
            switch (key)
            {
                case "BackColor":
                    BackColor = ParseColor(value);
                    return true;
                case "ForeColor":
                    ForeColor = ParseColor(value);
                    return true;
                case "Font":
                    Font = (Font)new FontConverter().ConvertFromInvariantString(value);
                    return true;
                case "TextAlign":
                    TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), value, true);
                    return true;
                case "WordWrap":
                    WordWrap = bool.Parse(value);
                    return true;
                case "ComboList":
                    ComboList = value;
                    return true;
                case "Format":
                    Format = value;
                    return true;
                case "Border":
                    string[] parts = value.Split(',');
                    if (parts.Length > 0) Border.Style = (BorderStyleEnum)Enum.Parse(typeof(BorderStyleEnum), parts[0].Trim(), true);
                    if (parts.Length > 1) Border.Width = int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    if (parts.Length > 2) Border.Color = ParseColor(parts[2]);
                    if (parts.Length > 3) Border.Direction = (BorderDirEnum)Enum.Parse(typeof(BorderDirEnum), parts[3].Trim(), true);
                    return true;
                default:
                    // Margins, image and other drawing details are not drawn by the stand-in.
                    return true;
            }
        }

        private static Color ParseColor(string value)
        {
            value = value.Trim();
            Color color = Color.FromName(value);
            if (color.IsKnownColor) return color;
            return (Color)new ColorConverter().ConvertFromInvariantString(value);
        }
    }

    /// <summary>The grid's styles, built-in and named.</summary>
    public class CellStyleCollection : IEnumerable<CellStyle>
    {
        private readonly C1FlexGrid _grid;
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);
        private readonly List<CellStyle> _order = new List<CellStyle>();

        internal CellStyleCollection(C1FlexGrid grid)
        {
            _grid = grid;
            // The built-in styles made here come only from the CellStyleEnum names this stub
            // declares, so a built-in style the library has but that enum lacks, such as a
            // subtotal style, gives null through the string indexer here, where the library
            // returns its style.
            foreach (string name in Enum.GetNames(typeof(CellStyleEnum))) Add(name);
        }

        public int Count
        {
            get { return _order.Count; }
        }

        public CellStyle this[CellStyleEnum style]
        {
            get { return _styles[style.ToString()]; }
        }

        /// <summary>The style of that name, or null.</summary>
        public CellStyle this[string name]
        {
            get
            {
                CellStyle style;
                return name != null && _styles.TryGetValue(name, out style) ? style : null;
            }
        }

        public CellStyle Normal
        {
            get { return this[CellStyleEnum.Normal]; }
        }

        public CellStyle Fixed
        {
            get { return this[CellStyleEnum.Fixed]; }
        }

        public CellStyle Highlight
        {
            get { return this[CellStyleEnum.Highlight]; }
        }

        /// <summary>Adds a style of that name, or returns the one that has it.</summary>
        public CellStyle Add(string name)
        {
            CellStyle style = this[name];
            if (style != null) return style;
            style = new CellStyle(name, _grid);
            _styles.Add(name, style);
            _order.Add(style);
            return style;
        }

        /// <summary>Reads "Name{Key:Value;...}" entries separated by tabs.</summary>
        internal void ParseStyleInfo(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            foreach (string entry in text.Split(new[] { '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int open = entry.IndexOf('{');
                int close = entry.LastIndexOf('}');
                if (open <= 0 || close < open) continue;
                string name = entry.Substring(0, open).Trim();
                Add(name).ParseString(entry.Substring(open + 1, close - open - 1));
            }
        }

        public IEnumerator<CellStyle> GetEnumerator()
        {
            return _order.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
