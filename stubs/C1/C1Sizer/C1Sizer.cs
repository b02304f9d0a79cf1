// Stand-in for ComponentOne C1Sizer (C1.Win.C1Sizer): C1Sizer, Grid, Band, BandCollection,
// Border, Corners, Gradient and GradientMode, built on Panel. The sizer lays its child controls
// out on a grid of rows and columns, as its GridDefinition describes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace C1.Win.C1Sizer
{
    /// <summary>
    /// Lays out a Panel's child controls on a grid of row and column bands read from a
    /// tab-separated GridDefinition of percentages, which EnsureGrid turns into pixels against the
    /// sizer's height and width on first use. Then each undocked child that has no cell yet gets
    /// the bands it reaches more than a quarter into, and its place in them as fractions. OnLayout
    /// reruns Place, which spreads any change in length over the non-fixed bands by their size, and
    /// then sets each control's bounds. Changing bands requests a new layout. BeginInit and EndInit
    /// do nothing, and painting adds an optional linear gradient and a border as wide as its
    /// thickest side.
    /// </summary>
    public enum GradientMode
    {
        None,
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal
    }

    /// <summary>Corner radii of a border.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public struct Corners
    {
        public Corners(int leftTop, int rightTop, int leftBottom, int rightBottom)
        {
            LeftTop = leftTop;
            RightTop = rightTop;
            LeftBottom = leftBottom;
            RightBottom = rightBottom;
        }

        public int LeftTop { get; set; }

        public int RightTop { get; set; }

        public int LeftBottom { get; set; }

        public int RightBottom { get; set; }
    }

    /// <summary>The border drawn around a sizer.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Border
    {
        public Color Color { get; set; } = SystemColors.ControlDark;

        public Corners Corners { get; set; }

        /// <summary>The width of each side of the border.</summary>
        public Padding Thickness { get; set; }
    }

    /// <summary>The gradient that fills a sizer's background.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Gradient
    {
        public Color BackColor2 { get; set; } = Color.Empty;

        public Blend Blend { get; set; }

        public GradientMode Mode { get; set; }
    }

    /// <summary>A row or column of a sizer's grid; Size is in pixels.</summary>
    public class Band
    {
        private readonly BandCollection _owner;
        private int _size;
        private bool _visible = true;

        internal Band(BandCollection owner, int size, bool isFixed)
        {
            _owner = owner;
            _size = size;
            IsFixed = isFixed;
        }

        /// <summary>Share of the sizer's width or height, in percent, until the first layout turns it into pixels.</summary>
        internal double Percent { get; set; } = -1;

        public int Size
        {
            get
            {
                _owner.Sizer.EnsureGrid();
                return _size;
            }
            set
            {
                _size = Math.Max(0, value);
                Percent = -1;
                _owner.Sizer.PerformLayout();
            }
        }

        internal int RawSize
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>A fixed band keeps its size when the sizer is resized.</summary>
        public bool IsFixed { get; set; }

        internal bool RawVisible
        {
            set { _visible = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                _owner.Sizer.PerformLayout();
            }
        }
    }

    /// <summary>The rows or the columns of a sizer's grid.</summary>
    public class BandCollection
    {
        private readonly List<Band> _bands = new List<Band>();

        internal BandCollection(C1Sizer sizer, bool rows)
        {
            Sizer = sizer;
            IsRows = rows;
        }

        internal C1Sizer Sizer { get; private set; }

        internal bool IsRows { get; private set; }

        internal List<Band> List
        {
            get { return _bands; }
        }

        public int Count
        {
            get { return _bands.Count; }
        }

        public Band this[int index]
        {
            get { return _bands[index]; }
        }

        /// <summary>Inserts a fixed band of the default size at that index.</summary>
        public Band Insert(int index)
        {
            Sizer.EnsureGrid();
            Band band = new Band(this, 20, true);
            _bands.Insert(index, band);
            Sizer.ShiftCells(IsRows, index, 1);
            Sizer.PerformLayout();
            return band;
        }

        /// <summary>Removes the band at that index.</summary>
        public void Remove(int index)
        {
            Sizer.EnsureGrid();
            _bands.RemoveAt(index);
            Sizer.ShiftCells(IsRows, index + 1, -1);
            Sizer.PerformLayout();
        }
    }

    /// <summary>The rows and columns of a sizer.</summary>
    public class Grid
    {
        internal Grid(C1Sizer sizer)
        {
            Rows = new BandCollection(sizer, true);
            Columns = new BandCollection(sizer, false);
        }

        public BandCollection Rows { get; private set; }

        public BandCollection Columns { get; private set; }
    }

    /// <summary>
    /// A panel that places its child controls on a grid of rows and columns. Each control keeps
    /// the cells it covered at the first layout and its place within them (in proportion to the
    /// cells' size); fixed bands keep their size on resize and the others share the rest in
    /// proportion to their sizes.
    /// </summary>
    public class C1Sizer : Panel, ISupportInitialize
    {
        private const int Spacing = 4;
        private readonly Dictionary<Control, Rectangle> _cells = new Dictionary<Control, Rectangle>();
        private readonly Dictionary<Control, RectangleF> _places = new Dictionary<Control, RectangleF>();
        private string _gridDefinition = string.Empty;
        private bool _gridReady;
        private int _rowSlack;
        private int _columnSlack;
        private bool _inLayout;

        public C1Sizer()
        {
            Border = new Border();
            Gradient = new Gradient();
            Grid = new Grid(this);
            Padding = new Padding(4);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Border Border { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Gradient Gradient { get; private set; }

        [Browsable(false)]
        public Grid Grid { get; private set; }

        /// <summary>
        /// The grid as text: rows, a tab, then columns; each band is "percent:hidden:fixed;" with
        /// the percent of the sizer's height or width.
        /// </summary>
        public string GridDefinition
        {
            get { return _gridReady ? BuildDefinition() : _gridDefinition; }
            set
            {
                _gridDefinition = value ?? string.Empty;
                ParseDefinition(_gridDefinition);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Places a control on the grid at that cell, spanning the given rows and columns.</summary>
        public void AddControl(Control control, int row, int col, int rowSpan, int colSpan)
        {
            EnsureGrid();
            _cells[control] = new Rectangle(col, row, Math.Max(1, colSpan), Math.Max(1, rowSpan));
            _places.Remove(control);
            if (!Controls.Contains(control)) Controls.Add(control);
            PerformLayout();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            _cells.Remove(e.Control);
            _places.Remove(e.Control);
            base.OnControlRemoved(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle area = ClientRectangle;
            if (area.Width <= 0 || area.Height <= 0) return;
            if (Gradient.Mode != GradientMode.None && !Gradient.BackColor2.IsEmpty)
            {
                LinearGradientMode mode = Gradient.Mode == GradientMode.Horizontal ? LinearGradientMode.Horizontal
                    : Gradient.Mode == GradientMode.Vertical ? LinearGradientMode.Vertical
                    : Gradient.Mode == GradientMode.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal
                    : LinearGradientMode.BackwardDiagonal;
                using (LinearGradientBrush brush = new LinearGradientBrush(area, BackColor, Gradient.BackColor2, mode))
                {
                    if (Gradient.Blend != null) brush.Blend = Gradient.Blend;
                    e.Graphics.FillRectangle(brush, area);
                }
            }
            int thickness = Math.Max(Math.Max(Border.Thickness.Left, Border.Thickness.Right), Math.Max(Border.Thickness.Top, Border.Thickness.Bottom));
            if (thickness > 0)
            {
                using (Pen pen = new Pen(Border.Color, thickness))
                {
                    pen.Alignment = PenAlignment.Inset;
                    e.Graphics.DrawRectangle(pen, new Rectangle(area.X, area.Y, area.Width - 1, area.Height - 1));
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_inLayout || (Grid.Rows.Count == 0 && Grid.Columns.Count == 0)) return;
            _inLayout = true;
            try
            {
                EnsureGrid();
                Rectangle inner = InnerArea();
                int[] rowStarts = Place(Grid.Rows.List, inner.Top, inner.Height, _rowSlack);
                int[] colStarts = Place(Grid.Columns.List, inner.Left, inner.Width, _columnSlack);
                foreach (KeyValuePair<Control, Rectangle> cell in _cells)
                {
                    Control control = cell.Key;
                    if (control.Dock != DockStyle.None || control.Parent != this) continue;
                    Rectangle bounds = CellBounds(cell.Value, rowStarts, colStarts);
                    RectangleF place;
                    if (_places.TryGetValue(control, out place))
                        bounds = Rectangle.FromLTRB(bounds.Left + (int)Math.Round(place.Left * bounds.Width), bounds.Top + (int)Math.Round(place.Top * bounds.Height),
                            bounds.Left + (int)Math.Round(place.Right * bounds.Width), bounds.Top + (int)Math.Round(place.Bottom * bounds.Height));
                    if (bounds.Width > 0 && bounds.Height > 0) control.Bounds = bounds;
                }
            }
            finally
            {
                _inLayout = false;
            }
        }

        /// <summary>Turns the percentages into pixels and assigns each child control to the cells it covers.</summary>
        internal void EnsureGrid()
        {
            if (_gridReady) return;
            if (Grid.Rows.Count == 0 && Grid.Columns.Count == 0) return;
            _gridReady = true;
            if (Grid.Rows.Count == 0) Grid.Rows.List.Add(new Band(Grid.Rows, 0, false) { Percent = 100 });
            if (Grid.Columns.Count == 0) Grid.Columns.List.Add(new Band(Grid.Columns, 0, false) { Percent = 100 });
            ToPixels(Grid.Rows.List, Height);
            ToPixels(Grid.Columns.List, Width);
            Rectangle inner = InnerArea();
            _rowSlack = inner.Height - Total(Grid.Rows.List);
            _columnSlack = inner.Width - Total(Grid.Columns.List);
            int[] rowStarts = Place(Grid.Rows.List, inner.Top, inner.Height, _rowSlack);
            int[] colStarts = Place(Grid.Columns.List, inner.Left, inner.Width, _columnSlack);
            foreach (Control control in Controls)
            {
                if (control.Dock != DockStyle.None || _cells.ContainsKey(control)) continue;
                int top, bottom, left, right;
                Cover(rowStarts, Grid.Rows.List, control.Top, control.Bottom, out top, out bottom);
                Cover(colStarts, Grid.Columns.List, control.Left, control.Right, out left, out right);
                _cells[control] = new Rectangle(left, top, right - left + 1, bottom - top + 1);
                Rectangle cells = CellBounds(_cells[control], rowStarts, colStarts);
                if (cells.Width > 0 && cells.Height > 0)
                    _places[control] = RectangleF.FromLTRB((float)(control.Left - cells.Left) / cells.Width, (float)(control.Top - cells.Top) / cells.Height,
                        (float)(control.Right - cells.Left) / cells.Width, (float)(control.Bottom - cells.Top) / cells.Height);
            }
        }

        internal void ShiftCells(bool rows, int from, int delta)
        {
            List<Control> controls = new List<Control>(_cells.Keys);
            foreach (Control control in controls)
            {
                Rectangle cell = _cells[control];
                int start = rows ? cell.Y : cell.X;
                if (start >= from)
                {
                    if (rows) cell.Y += delta;
                    else cell.X += delta;
                }
                _cells[control] = cell;
            }
        }

        private Rectangle InnerArea()
        {
            Rectangle area = ClientRectangle;
            Padding border = Border.Thickness;
            return new Rectangle(area.Left + Padding.Left + border.Left, area.Top + Padding.Top + border.Top,
                Math.Max(0, area.Width - Padding.Horizontal - border.Horizontal),
                Math.Max(0, area.Height - Padding.Vertical - border.Vertical));
        }

        private static void ToPixels(List<Band> bands, int length)
        {
            foreach (Band band in bands)
            {
                if (band.Percent < 0) continue;
                band.RawSize = (int)Math.Round(band.Percent * length / 100.0);
                band.Percent = -1;
            }
        }

        /// <summary>Sum of the visible band sizes and the spacing between them.</summary>
        private static int Total(List<Band> bands)
        {
            int total = 0;
            int visible = 0;
            foreach (Band band in bands)
            {
                if (!band.Visible) continue;
                total += band.RawSize;
                visible++;
            }
            return total + Math.Max(0, visible - 1) * Spacing;
        }

        /// <summary>
        /// Sizes the non-fixed bands so that the bands fill the length (less the slack found at the
        /// first layout) and returns the start of each band, one past the end last.
        /// </summary>
        private static int[] Place(List<Band> bands, int origin, int length, int slack)
        {
            int diff = length - slack - Total(bands);
            int flexible = 0;
            foreach (Band band in bands)
                if (band.Visible && !band.IsFixed) flexible += band.RawSize;
            if (diff != 0 && flexible > 0)
            {
                int given = 0;
                Band last = null;
                foreach (Band band in bands)
                {
                    if (!band.Visible || band.IsFixed) continue;
                    int share = (int)Math.Round((double)diff * band.RawSize / flexible);
                    band.RawSize = Math.Max(0, band.RawSize + share);
                    given += share;
                    last = band;
                }
                if (last != null) last.RawSize = Math.Max(0, last.RawSize + diff - given);
            }
            int[] starts = new int[bands.Count + 1];
            int position = origin;
            for (int i = 0; i < bands.Count; i++)
            {
                starts[i] = position;
                if (bands[i].Visible) position += bands[i].RawSize + Spacing;
            }
            starts[bands.Count] = position;
            return starts;
        }

        /// <summary>
        /// The first and last bands that a span from start to end covers: a band counts when the
        /// span reaches more than a quarter into it (a control a few pixels into the next band
        /// stays in its own).
        /// </summary>
        private static void Cover(int[] starts, List<Band> bands, int start, int end, out int first, out int last)
        {
            first = 0;
            last = bands.Count - 1;
            for (int i = 0; i < bands.Count; i++)
            {
                int bandEnd = starts[i] + bands[i].RawSize;
                if (start < bandEnd - Math.Max(1, bands[i].RawSize / 4))
                {
                    first = i;
                    break;
                }
            }
            for (int i = bands.Count - 1; i >= first; i--)
            {
                if (end > starts[i] + Math.Max(1, bands[i].RawSize / 4))
                {
                    last = i;
                    break;
                }
            }
            if (last < first) last = first;
        }

        private Rectangle CellBounds(Rectangle cell, int[] rowStarts, int[] colStarts)
        {
            int rowCount = Grid.Rows.Count;
            int colCount = Grid.Columns.Count;
            if (cell.Y < 0 || cell.X < 0 || cell.Y >= rowCount || cell.X >= colCount) return Rectangle.Empty;
            int lastRow = Math.Min(rowCount - 1, cell.Bottom - 1);
            int lastCol = Math.Min(colCount - 1, cell.Right - 1);
            int top = rowStarts[cell.Y];
            int left = colStarts[cell.X];
            int bottom = rowStarts[lastRow] + Grid.Rows[lastRow].RawSize;
            int right = colStarts[lastCol] + Grid.Columns[lastCol].RawSize;
            return new Rectangle(left, top, right - left, bottom - top);
        }

        private void ParseDefinition(string definition)
        {
            Grid.Rows.List.Clear();
            Grid.Columns.List.Clear();
            _cells.Clear();
            _places.Clear();
            _gridReady = false;
            string[] parts = definition.Split('\t');
            ParseBands(Grid.Rows, parts.Length > 0 ? parts[0] : string.Empty);
            ParseBands(Grid.Columns, parts.Length > 1 ? parts[1] : string.Empty);
        }

        private static void ParseBands(BandCollection bands, string text)
        {
            foreach (string entry in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(':');
                double percent;
                if (!double.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out percent)) continue;
                bool isFixed = fields.Length > 2 && string.Equals(fields[2], "True", StringComparison.OrdinalIgnoreCase);
                bool hidden = fields.Length > 1 && string.Equals(fields[1], "True", StringComparison.OrdinalIgnoreCase);
                Band band = new Band(bands, 0, isFixed) { Percent = percent };
                band.RawVisible = !hidden;
                bands.List.Add(band);
            }
        }

        private string BuildDefinition()
        {
            StringBuilder text = new StringBuilder();
            AppendBands(text, Grid.Rows.List, Height);
            text.Append('\t');
            AppendBands(text, Grid.Columns.List, Width);
            return text.ToString();
        }

        private static void AppendBands(StringBuilder text, List<Band> bands, int length)
        {
            foreach (Band band in bands)
            {
                double percent = length > 0 ? band.RawSize * 100.0 / length : 0;
                text.Append(percent.ToString(CultureInfo.InvariantCulture)).Append(':')
                    .Append(band.Visible ? "False" : "True").Append(':')
                    .Append(band.IsFixed ? "True" : "False").Append(';');
            }
        }
    }
}
