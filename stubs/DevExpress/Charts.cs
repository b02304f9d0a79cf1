// Stand-in for DevExpress WinForms (not served): DevExpress.XtraCharts (ChartControl on Control, Series,
// SeriesBase, SeriesPoint, SeriesViewBase and its kinds, ViewType, ScaleType, ValueDataMemberCollection) and
// DevExpress.XtraCharts.Printing (PrintSizeMode, ChartOptionsPrint). The chart draws its points plainly: bars,
// or a line for line/area kinds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraPivotGrid;

namespace DevExpress.XtraCharts.Printing
{
    public enum PrintSizeMode { None, Stretch, Zoom }

    public class ChartOptionsPrint
    {
        public PrintSizeMode SizeMode { get; set; }
    }
}

namespace DevExpress.XtraCharts
{
    using DevExpress.XtraCharts.Printing;

    public enum ScaleType { Qualitative, Numerical, DateTime, Auto }

    public enum ViewType { Bar, StackedBar, FullStackedBar, SideBySideStackedBar, SideBySideFullStackedBar, Pie, Doughnut, Funnel, Point, Bubble, Line, StepLine, Spline, ScatterLine, SwiftPlot, Area, SplineArea, StackedArea, StackedSplineArea, FullStackedArea, FullStackedSplineArea, Stock, CandleStick, SideBySideRangeBar, RangeBar, SideBySideGantt, Gantt, PolarPoint, PolarLine, PolarArea, RadarPoint, RadarLine, RadarArea, Bar3D, StackedBar3D, FullStackedBar3D, ManhattanBar, SideBySideStackedBar3D, SideBySideFullStackedBar3D, Pie3D, Doughnut3D, Funnel3D, Line3D, StepLine3D, Area3D, StackedArea3D, FullStackedArea3D, Spline3D, SplineArea3D, StackedSplineArea3D, FullStackedSplineArea3D }

    /// <summary>How a series is drawn.</summary>
    public class SeriesViewBase
    {
        /// <summary>Whether the stand-in draws the series as a line.</summary>
        internal bool DrawsLine
        {
            // Exists only in this stub. It matches the view's ToString name, so every Line, Area
            // and Spline kind and SwiftPlot draws as an unfilled line. That includes stacked, 3D,
            // polar and radar ones. Every other kind draws as bars, including pie, doughnut,
            // funnel, point, bubble, stock and Gantt. DevExpress draws each kind in its own shape.
            get
            {
                string name = ToString();
                return name.Contains("Line") || name.Contains("Area") || name.Contains("Spline") || name == "SwiftPlot";
            }
        }
    }

    public class AreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Area";
        }
    }

    public class Area3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Area3D";
        }
    }

    public class BubbleSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Bubble";
        }
    }

    public class CandleStickSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "CandleStick";
        }
    }

    public class DoughnutSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Doughnut";
        }
    }

    public class Doughnut3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Doughnut3D";
        }
    }

    public class FullStackedAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "FullStackedArea";
        }
    }

    public class FullStackedArea3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "FullStackedArea3D";
        }
    }

    public class FullStackedBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "FullStackedBar";
        }
    }

    public class FullStackedBar3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "FullStackedBar3D";
        }
    }

    public class FullStackedSplineAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "FullStackedSplineArea";
        }
    }

    public class FullStackedSplineArea3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "FullStackedSplineArea3D";
        }
    }

    public class FunnelSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Funnel";
        }
    }

    public class Funnel3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Funnel3D";
        }
    }

    public class LineSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Line";
        }
    }

    public class Line3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Line3D";
        }
    }

    public class ManhattanBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "ManhattanBar";
        }
    }

    public class PieSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Pie";
        }
    }

    public class Pie3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Pie3D";
        }
    }

    public class PointSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Point";
        }
    }

    public class PolarAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "PolarArea";
        }
    }

    public class PolarLineSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "PolarLine";
        }
    }

    public class PolarPointSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "PolarPoint";
        }
    }

    public class RadarAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "RadarArea";
        }
    }

    public class RadarLineSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "RadarLine";
        }
    }

    public class RadarPointSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "RadarPoint";
        }
    }

    public class ScatterLineSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "ScatterLine";
        }
    }

    public class SideBySideBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideBar";
        }
    }

    public class SideBySideBar3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideBar3D";
        }
    }

    public class SideBySideFullStackedBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideFullStackedBar";
        }
    }

    public class SideBySideFullStackedBar3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideFullStackedBar3D";
        }
    }

    public class SideBySideGanttSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideGantt";
        }
    }

    public class SideBySideRangeBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideRangeBar";
        }
    }

    public class SideBySideStackedBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideStackedBar";
        }
    }

    public class SideBySideStackedBar3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SideBySideStackedBar3D";
        }
    }

    public class SplineSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Spline";
        }
    }

    public class Spline3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Spline3D";
        }
    }

    public class SplineAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SplineArea";
        }
    }

    public class SplineArea3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SplineArea3D";
        }
    }

    public class StackedAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StackedArea";
        }
    }

    public class StackedArea3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StackedArea3D";
        }
    }

    public class StackedBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StackedBar";
        }
    }

    public class StackedBar3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StackedBar3D";
        }
    }

    public class StackedSplineAreaSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StackedSplineArea";
        }
    }

    public class StackedSplineArea3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StackedSplineArea3D";
        }
    }

    public class StepLineSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StepLine";
        }
    }

    public class StepLine3DSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "StepLine3D";
        }
    }

    public class SwiftPlotSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "SwiftPlot";
        }
    }

    public class StockSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Stock";
        }
    }

    public class GanttSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "Gantt";
        }
    }

    public class RangeBarSeriesView : SeriesViewBase
    {
        public override string ToString()
        {
            return "RangeBar";
        }
    }

    public class ValueDataMemberCollection : Collection<string>
    {
        public void AddRange(string[] members)
        {
            foreach (string m in members)
            {
                Add(m);
            }
        }
    }

    /// <summary>A point of a series: an argument and its values.</summary>
    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values)
        {
            Argument = Convert.ToString(argument, CultureInfo.CurrentCulture);
            Values = values;
        }

        public string Argument { get; private set; }

        public double[] Values { get; private set; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint>
    {
        public void AddRange(SeriesPoint[] points)
        {
            foreach (SeriesPoint p in points)
            {
                Add(p);
            }
        }
    }

    /// <summary>The settings shared by series: data members, scale and view.</summary>
    public class SeriesBase
    {
        public SeriesBase()
        {
            ValueDataMembers = new ValueDataMemberCollection();
            View = new SideBySideBarSeriesView();
        }

        public string ArgumentDataMember { get; set; } = "";

        public ValueDataMemberCollection ValueDataMembers { get; private set; }

        /// <summary>
        /// Only stored. The stub treats every argument as text, laid out in order of first
        /// appearance. DevExpress places numerical and date-time arguments on a scale.
        /// </summary>
        public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;

        public SeriesViewBase View { get; set; }

        public void ChangeView(ViewType viewType)
        {
            Type t = typeof(SeriesViewBase).Assembly.GetType("DevExpress.XtraCharts." + viewType + "SeriesView")
                ?? typeof(SeriesViewBase).Assembly.GetType("DevExpress.XtraCharts.SideBySide" + viewType + "SeriesView");
            View = t != null ? (SeriesViewBase)Activator.CreateInstance(t) : new SideBySideBarSeriesView();
        }
    }

    public class Series : SeriesBase
    {
        public Series()
            : this("", ViewType.Bar)
        {
        }

        public Series(string name, ViewType viewType)
        {
            Name = name;
            Points = new SeriesPointCollection();
            ChangeView(viewType);
        }

        public string Name { get; set; }

        public SeriesPointCollection Points { get; private set; }
    }

    public class SeriesCollection : Collection<Series>
    {
        public void AddRange(Series[] series)
        {
            foreach (Series s in series)
            {
                Add(s);
            }
        }
    }

    /// <summary>A chart: its series (given, or made from DataSource by SeriesDataMember and SeriesTemplate), drawn plainly.</summary>
    public class ChartControl : Control
    {
        private object _dataSource;

        public ChartControl()
        {
            Series = new SeriesCollection();
            SeriesTemplate = new SeriesBase();
            OptionsPrint = new ChartOptionsPrint();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public SeriesCollection Series { get; private set; }

        public SeriesBase SeriesTemplate { get; private set; }

        public string SeriesDataMember { get; set; } = "";

        /// <summary>
        /// Only stored and saved. The stub paints from a fixed palette, where DevExpress applies
        /// the named appearance.
        /// </summary>
        public string AppearanceName { get; set; } = "";

        public ChartOptionsPrint OptionsPrint { get; private set; }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Invalidate();
            }
        }

        public void RefreshData()
        {
            Invalidate();
        }

        /// <summary>Saves the chart's settings (view kind, data members, appearance) as XML.</summary>
        public void SaveToStream(Stream stream)
        {
            // Writes one Chart element with five attributes in a layout of its own, not the full
            // chart layout that DevExpress saves. LoadFromStream reads only this layout.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, CloseOutput = false };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartElement("Chart");
                w.WriteAttributeString("View", SeriesTemplate.View != null ? SeriesTemplate.View.GetType().Name : "");
                w.WriteAttributeString("AppearanceName", AppearanceName ?? "");
                w.WriteAttributeString("SeriesDataMember", SeriesDataMember ?? "");
                w.WriteAttributeString("ArgumentDataMember", SeriesTemplate.ArgumentDataMember ?? "");
                w.WriteAttributeString("ValueDataMembers", string.Join(";", SeriesTemplate.ValueDataMembers));
                w.WriteEndElement();
            }
        }

        /// <summary>Restores settings saved by SaveToStream.</summary>
        public void LoadFromStream(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            XmlElement e = doc.DocumentElement;
            if (e == null)
            {
                return;
            }
            // A missing attribute reads as empty. The view is then kept, and the other settings,
            // data members included, are cleared.
            Type t = typeof(ChartControl).Assembly.GetType("DevExpress.XtraCharts." + e.GetAttribute("View"));
            if (t != null && typeof(SeriesViewBase).IsAssignableFrom(t))
            {
                SeriesTemplate.View = (SeriesViewBase)Activator.CreateInstance(t);
            }
            AppearanceName = e.GetAttribute("AppearanceName");
            SeriesDataMember = e.GetAttribute("SeriesDataMember");
            SeriesTemplate.ArgumentDataMember = e.GetAttribute("ArgumentDataMember");
            SeriesTemplate.ValueDataMembers.Clear();
            foreach (string m in e.GetAttribute("ValueDataMembers").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                SeriesTemplate.ValueDataMembers.Add(m);
            }
            Invalidate();
        }

        /// <summary>The series to draw: the given ones, else those made from the data source.</summary>
        private List<Series> SeriesToDraw()
        {
            // Series are rebuilt from the data source at each paint. Only a DataTable, a
            // DataView's table or a PivotGridControl is read, and only the first value member is
            // used. DevExpress binds to any list source.
            if (Series.Count > 0)
            {
                return Series.ToList();
            }
            Dictionary<string, Series> made = new Dictionary<string, Series>();
            List<Series> order = new List<Series>();
            PivotGridControl pivot = _dataSource as PivotGridControl;
            if (pivot != null)
            {
                foreach (PivotChartPoint p in pivot.ChartData)
                {
                    Add(made, order, p.Series, p.Arguments, (double)p.Values);
                }
                return order;
            }
            DataTable table = _dataSource as DataTable;
            if (table == null && _dataSource is DataView)
            {
                table = ((DataView)_dataSource).Table;
            }
            string valueMember = SeriesTemplate.ValueDataMembers.Count > 0 ? SeriesTemplate.ValueDataMembers[0] : "";
            if (table != null && table.Columns.Contains(SeriesTemplate.ArgumentDataMember) && table.Columns.Contains(valueMember))
            {
                foreach (DataRow r in table.Rows)
                {
                    string series = table.Columns.Contains(SeriesDataMember) ? Convert.ToString(r[SeriesDataMember]) : "";
                    double v;
                    double.TryParse(Convert.ToString(r[valueMember], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out v);
                    Add(made, order, series, Convert.ToString(r[SeriesTemplate.ArgumentDataMember]), v);
                }
            }
            return order;
        }

        private void Add(Dictionary<string, Series> made, List<Series> order, string series, string argument, double value)
        {
            Series s;
            if (!made.TryGetValue(series ?? "", out s))
            {
                s = new Series(series, ViewType.Bar);
                s.View = SeriesTemplate.View;
                made[series ?? ""] = s;
                order.Add(s);
            }
            s.Points.Add(new SeriesPoint(argument, value));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints a fixed-margin plot with both axes, bars or lines, and argument labels only.
            // There is no legend, title or value label, unlike DevExpress. Only the first value of
            // each point is used.
            base.OnPaint(e);
            Graphics g = e.Graphics;
            List<Series> series = SeriesToDraw();
            List<string> arguments = series.SelectMany(s => s.Points.Select(p => p.Argument)).Distinct().ToList();
            double max = series.SelectMany(s => s.Points).Select(p => p.Values.Length > 0 ? p.Values[0] : 0d).DefaultIfEmpty(0d).Max();
            double min = Math.Min(0d, series.SelectMany(s => s.Points).Select(p => p.Values.Length > 0 ? p.Values[0] : 0d).DefaultIfEmpty(0d).Min());
            Rectangle area = new Rectangle(40, 10, Math.Max(10, Width - 60), Math.Max(10, Height - 50));
            g.DrawLine(Pens.Black, area.Left, area.Bottom, area.Right, area.Bottom);
            g.DrawLine(Pens.Black, area.Left, area.Top, area.Left, area.Bottom);
            if (arguments.Count == 0 || max - min <= 0d)
            {
                return;
            }
            Color[] palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.DarkOrange, Color.CadetBlue };
            float slot = area.Width / (float)arguments.Count;
            // The bars of an argument share 80% of its slot, split by series count. For example, a
            // 300-pixel plot with 3 arguments and 2 series gives 100-pixel slots and 40-pixel
            // bars. They stand side by side even for stacked bar kinds, which DevExpress stacks.
            float barWidth = Math.Max(1f, slot * 0.8f / series.Count);
            Func<double, float> y = v => area.Bottom - (float)((v - min) / (max - min) * area.Height);
            for (int si = 0; si < series.Count; si++)
            {
                Series s = series[si];
                Color color = palette[si % palette.Length];
                PointF? last = null;
                foreach (SeriesPoint p in s.Points)
                {
                    int ai = arguments.IndexOf(p.Argument);
                    double v = p.Values.Length > 0 ? p.Values[0] : 0d;
                    if (s.View != null && s.View.DrawsLine)
                    {
                        PointF pt = new PointF(area.Left + slot * (ai + 0.5f), y(v));
                        using (Pen pen = new Pen(color, 2f))
                        {
                            if (last.HasValue)
                            {
                                g.DrawLine(pen, last.Value, pt);
                            }
                        }
                        last = pt;
                    }
                    else
                    {
                        float x = area.Left + slot * ai + slot * 0.1f + barWidth * si;
                        float top = Math.Min(y(v), y(0d));
                        using (Brush b = new SolidBrush(color))
                        {
                            g.FillRectangle(b, x, top, barWidth, Math.Abs(y(v) - y(0d)));
                        }
                    }
                }
            }
            using (Font font = new Font(Font.FontFamily, 7f))
            {
                for (int ai = 0; ai < arguments.Count; ai++)
                {
                    g.DrawString(arguments[ai], font, Brushes.Black, new RectangleF(area.Left + slot * ai, area.Bottom + 2, slot, 30));
                }
            }
        }
    }
}
