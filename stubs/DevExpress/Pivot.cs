// Stand-in for DevExpress WinForms (not served): DevExpress.XtraPivotGrid (PivotGridControl on a DataGridView,
// PivotGridField, PivotGridFieldCollection, option classes, PivotArea, PivotGridAllowedAreas, PivotSummaryType,
// AllowHideFieldsType, PivotGridScrolling), DevExpress.XtraPivotGrid.Customization (CustomizationFormStyle) and
// DevExpress.XtraPivotGrid.Data (PivotGridData). The grid sums the data fields of its source rows by the row and
// column fields and shows the result as a plain table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid.Customization
{
    public enum CustomizationFormStyle { Simple, Excel2007 }
}

namespace DevExpress.XtraPivotGrid.Data
{
    /// <summary>The computed cells of a pivot grid.</summary>
    public class PivotGridData
    {
        internal PivotGridData(DataTable table)
        {
            Table = table;
        }

        public DataTable Table { get; private set; }
    }
}

namespace DevExpress.XtraPivotGrid
{
    using DevExpress.XtraPivotGrid.Customization;

    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }

    [Flags]
    public enum PivotGridAllowedAreas { None = 0, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8, All = 15 }

    public enum PivotSummaryType { Sum, Count, Average, Max, Min, StdDev, StdDevp, Var, Varp, Custom }

    public enum AllowHideFieldsType { Always, Never, WhenCustomizationFormVisible }

    public enum PivotGridScrolling { CellsArea, Control }

    public class PivotGridFieldOptions
    {
        public DefaultBoolean AllowDrag { get; set; } = DefaultBoolean.Default;

        public DefaultBoolean AllowDragInCustomizationForm { get; set; } = DefaultBoolean.Default;

        public bool ShowUnboundExpressionMenu { get; set; }

        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;

        public DefaultBoolean AllowFilter { get; set; } = DefaultBoolean.Default;

    }

    public class PivotGridFieldAppearances
    {
        public PivotGridFieldAppearances()
        {
            Cell = new AppearanceObject();
            CellGrandTotal = new AppearanceObject();
            Header = new AppearanceObject();
            Value = new AppearanceObject();
        }

        public AppearanceObject Cell { get; private set; }

        public AppearanceObject CellGrandTotal { get; private set; }

        public AppearanceObject Header { get; private set; }

        public AppearanceObject Value { get; private set; }

    }

    /// <summary>A field of a pivot grid: a source column placed in an area.</summary>
    public class PivotGridField : Component
    {
        private PivotArea _area;
        private int _areaIndex = -1;
        private bool _visible = true;

        public PivotGridField()
        {
            Options = new PivotGridFieldOptions();
            Appearance = new PivotGridFieldAppearances();
            CellFormat = new FormatInfo();
            ValueFormat = new FormatInfo();
            AllowedAreas = PivotGridAllowedAreas.All;
        }

        public PivotGridField(string fieldName, PivotArea area)
            : this()
        {
            FieldName = fieldName;
            _area = area;
        }

        public PivotGridControl PivotGrid { get; internal set; }

        public string Name { get; set; } = "";

        public string FieldName { get; set; } = "";

        public string Caption { get; set; } = "";

        public PivotArea Area
        {
            get { return _area; }
            set { _area = value; Changed(); }
        }

        public int AreaIndex
        {
            get { return _areaIndex; }
            set { _areaIndex = value; Changed(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }

        public PivotGridAllowedAreas AllowedAreas { get; set; }

        public PivotSummaryType SummaryType { get; set; }

        public UnboundColumnType UnboundType { get; set; }

        public string UnboundExpression { get; set; } = "";

        public int Width { get; set; } = 100;

        public object Tag { get; set; }

        public PivotGridFieldOptions Options { get; private set; }

        public PivotGridFieldAppearances Appearance { get; private set; }

        public FormatInfo CellFormat { get; private set; }

        public FormatInfo ValueFormat { get; private set; }

        public int Index
        {
            get { return PivotGrid != null ? PivotGrid.Fields.IndexOf(this) : -1; }
        }

        /// <summary>The header text: Caption, or FieldName when it is empty.</summary>
        public string HeaderDisplayText
        {
            get { return string.IsNullOrEmpty(Caption) ? FieldName : Caption; }
        }

        public override string ToString()
        {
            return HeaderDisplayText;
        }

        private void Changed()
        {
            if (PivotGrid != null)
            {
                PivotGrid.RefreshData();
            }
        }
    }

    public class PivotGridFieldCollection : Collection<PivotGridField>
    {
        private readonly PivotGridControl _owner;

        internal PivotGridFieldCollection(PivotGridControl owner)
        {
            _owner = owner;
        }

        public PivotGridField this[string name]
        {
            get
            {
                return this.FirstOrDefault(f => f.Name == name)
                    ?? this.FirstOrDefault(f => string.Equals(f.FieldName, name, StringComparison.OrdinalIgnoreCase));
            }
        }

        public void AddRange(PivotGridField[] fields)
        {
            foreach (PivotGridField f in fields)
            {
                f.PivotGrid = _owner;
                Items.Add(f);
            }
            _owner.RefreshData();
        }

        public PivotGridField Add(string fieldName, PivotArea area)
        {
            PivotGridField f = new PivotGridField(fieldName, area);
            Add(f);
            return f;
        }

        protected override void InsertItem(int index, PivotGridField item)
        {
            item.PivotGrid = _owner;
            base.InsertItem(index, item);
            _owner.RefreshData();
        }

        protected override void RemoveItem(int index)
        {
            this[index].PivotGrid = null;
            base.RemoveItem(index);
            _owner.RefreshData();
        }

        protected override void ClearItems()
        {
            foreach (PivotGridField f in this)
            {
                f.PivotGrid = null;
            }
            base.ClearItems();
            _owner.RefreshData();
        }
    }

    public class PivotGridOptionsView
    {
        public bool ShowColumnGrandTotalHeader { get; set; } = true;

        public bool ShowColumnGrandTotals { get; set; } = true;

        public bool ShowColumnHeaders { get; set; } = true;

        public bool ShowColumnTotals { get; set; } = true;

        public bool ShowCustomTotalsForSingleValues { get; set; }

        public bool ShowDataHeaders { get; set; } = true;

        public bool ShowFilterHeaders { get; set; } = true;

        public bool ShowFilterSeparatorBar { get; set; } = true;

        public bool ShowGrandTotalsForSingleValues { get; set; }

        public bool ShowRowGrandTotalHeader { get; set; } = true;

        public bool ShowRowGrandTotals { get; set; } = true;

        public bool ShowRowHeaders { get; set; } = true;

        public bool ShowRowTotals { get; set; } = true;

        public bool ShowTotalsForSingleValues { get; set; }

    }

    public class PivotGridOptionsCustomization
    {
        public bool AllowCustomizationForm { get; set; } = true;

        public bool AllowEdit { get; set; } = true;

        public bool AllowExpandOnDoubleClick { get; set; } = true;

        public AllowHideFieldsType AllowHideFields { get; set; }

        public bool AllowPrefilter { get; set; } = true;

        public bool AllowDrag { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public bool AllowSort { get; set; } = true;

        public CustomizationFormStyle CustomizationFormStyle { get; set; }
    }

    public class PivotGridOptionsBehavior
    {
        public PivotGridScrolling HorizontalScrolling { get; set; }

        public bool CopyToClipboardWithFieldValues { get; set; }
    }

    public class PivotGridOptionsChartDataSource
    {
        public bool ProvideColumnGrandTotals { get; set; }

        public bool ProvideDataByColumns { get; set; } = true;

        public bool ProvideRowGrandTotals { get; set; }

        public bool SelectionOnly { get; set; } = true;

        public int UpdateDelay { get; set; } = 300;
    }

    /// <summary>One value of a pivot's chart data: its series, argument and value.</summary>
    public class PivotChartPoint
    {
        public string Series { get; set; }

        public string Arguments { get; set; }

        public decimal Values { get; set; }
    }

    /// <summary>A pivot table on a DataGridView: sums of the data fields by row fields (rows) and column fields (columns).</summary>
    public class PivotGridControl : DataGridView, ISupportInitialize
    {
        private object _dataSource;
        private int _initCount;
        private readonly List<PivotChartPoint> _chartPoints = new List<PivotChartPoint>();

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            OptionsView = new PivotGridOptionsView();
            OptionsCustomization = new PivotGridOptionsCustomization();
            OptionsBehavior = new PivotGridOptionsBehavior();
            OptionsChartDataSource = new PivotGridOptionsChartDataSource();
            LookAndFeel = new UserLookAndFeel();
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            BackgroundColor = System.Drawing.SystemColors.Window;
        }

        public PivotGridFieldCollection Fields { get; private set; }

        /// <summary>
        /// Shows a dialog to edit the field's unbound expression; true when the user accepts it.
        /// </summary>
        public bool ShowUnboundExpressionEditor(PivotGridField field)
        {
            // The editor here is a plain form with a text box, a list of the other fields and an
            // OK button, and it accepts any text; the DevExpress expression editor offers function
            // and operator lists and checks the expression before it is accepted.
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                form.Text = "Expression Editor";
                form.Width = 480;
                form.Height = 300;
                System.Windows.Forms.TextBox expression = new System.Windows.Forms.TextBox { Multiline = true, Dock = System.Windows.Forms.DockStyle.Fill, Text = field.UnboundExpression };
                System.Windows.Forms.ListBox fields = new System.Windows.Forms.ListBox { Dock = System.Windows.Forms.DockStyle.Right, Width = 160 };
                foreach (PivotGridField f in Fields)
                    if (f != field)
                        fields.Items.Add("[" + f.FieldName + "]");
                fields.DoubleClick += delegate { if (fields.SelectedItem != null) expression.SelectedText = (string)fields.SelectedItem; };
                System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK, Dock = System.Windows.Forms.DockStyle.Bottom };
                form.Controls.Add(expression);
                form.Controls.Add(fields);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                field.UnboundExpression = expression.Text;
                return true;
            }
        }

        public PivotGridOptionsView OptionsView { get; private set; }

        public PivotGridOptionsCustomization OptionsCustomization { get; private set; }

        public PivotGridOptionsBehavior OptionsBehavior { get; private set; }

        public PivotGridOptionsChartDataSource OptionsChartDataSource { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>The source rows (a DataTable, DataView, DataSet's first table or a list).</summary>
        public new object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                RefreshData();
            }
        }

        /// <summary>The values for a chart: one point per shown row, column and data field.</summary>
        public IList<PivotChartPoint> ChartData
        {
            get { return _chartPoints; }
        }

        void ISupportInitialize.BeginInit()
        {
            _initCount++;
        }

        void ISupportInitialize.EndInit()
        {
            if (_initCount > 0)
            {
                _initCount--;
            }
            RefreshData();
        }

        public void BeginUpdate()
        {
            _initCount++;
        }

        public void EndUpdate()
        {
            if (_initCount > 0)
            {
                _initCount--;
            }
            RefreshData();
        }

        /// <summary>Saves the fields (name, caption, area, order, visibility, expression) as XML.</summary>
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            // The options argument is ignored and only the per-field settings listed here are
            // written, so widths, appearances and the control's option objects are not saved,
            // whereas DevExpress uses the options to choose which parts of the layout to save.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, CloseOutput = false };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartElement("PivotLayout");
                foreach (PivotGridField f in Fields)
                {
                    w.WriteStartElement("Field");
                    w.WriteAttributeString("Name", f.Name ?? "");
                    w.WriteAttributeString("FieldName", f.FieldName ?? "");
                    w.WriteAttributeString("Caption", f.Caption ?? "");
                    w.WriteAttributeString("Area", f.Area.ToString());
                    w.WriteAttributeString("AreaIndex", f.AreaIndex.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Visible", f.Visible ? "true" : "false");
                    w.WriteAttributeString("UnboundType", f.UnboundType.ToString());
                    w.WriteAttributeString("UnboundExpression", f.UnboundExpression ?? "");
                    w.WriteAttributeString("SummaryType", f.SummaryType.ToString());
                    w.WriteAttributeString("CellFormatType", f.CellFormat.FormatType.ToString());
                    w.WriteAttributeString("CellFormatString", f.CellFormat.FormatString ?? "");
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        public void SaveLayoutToStream(Stream stream)
        {
            SaveLayoutToStream(stream, OptionsLayoutBase.FullLayout);
        }

        /// <summary>Restores the fields saved by SaveLayoutToStream.</summary>
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            _initCount++;
            try
            {
                Fields.Clear();
                foreach (XmlElement e in doc.SelectNodes("/PivotLayout/Field"))
                {
                    PivotGridField f = new PivotGridField();
                    f.Name = e.GetAttribute("Name");
                    f.FieldName = e.GetAttribute("FieldName");
                    f.Caption = e.GetAttribute("Caption");
                    f.Area = ParseEnum(e.GetAttribute("Area"), PivotArea.FilterArea);
                    int index;
                    f.AreaIndex = int.TryParse(e.GetAttribute("AreaIndex"), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? index : -1;
                    f.Visible = e.GetAttribute("Visible") != "false";
                    f.UnboundType = ParseEnum(e.GetAttribute("UnboundType"), UnboundColumnType.Bound);
                    f.UnboundExpression = e.GetAttribute("UnboundExpression");
                    f.SummaryType = ParseEnum(e.GetAttribute("SummaryType"), PivotSummaryType.Sum);
                    f.CellFormat.FormatType = ParseEnum(e.GetAttribute("CellFormatType"), FormatType.None);
                    f.CellFormat.FormatString = e.GetAttribute("CellFormatString");
                    Fields.Add(f);
                }
            }
            finally
            {
                _initCount--;
            }
            RefreshData();
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            RestoreLayoutFromStream(stream, OptionsLayoutBase.FullLayout);
        }

        private static T ParseEnum<T>(string text, T fallback) where T : struct
        {
            T value;
            return Enum.TryParse(text, out value) ? value : fallback;
        }

        /// <summary>Computes the pivot table from the source rows and shows it.</summary>
        public void RefreshData()
        {
            if (_initCount > 0)
            {
                return;
            }
            _chartPoints.Clear();
            List<PivotGridField> rowFields = AreaFields(PivotArea.RowArea);
            List<PivotGridField> colFields = AreaFields(PivotArea.ColumnArea);
            List<PivotGridField> dataFields = AreaFields(PivotArea.DataArea);
            DataTable result = new DataTable("Pivot");
            foreach (PivotGridField f in rowFields)
            {
                result.Columns.Add(f.HeaderDisplayText + "\u200B" + result.Columns.Count, typeof(string)).Caption = f.HeaderDisplayText;
            }
            IList rows = SourceRows();
            if (rows.Count == 0 || dataFields.Count == 0)
            {
                base.DataSource = result;
                ApplyHeaders(result);
                return;
            }
            Dictionary<string, Dictionary<string, List<decimal>>> cells = new Dictionary<string, Dictionary<string, List<decimal>>>();
            List<string> rowKeys = new List<string>();
            List<string> colKeys = new List<string>();
            Dictionary<string, string[]> rowParts = new Dictionary<string, string[]>();
            foreach (object row in rows)
            {
                string[] rp = rowFields.Select(f => Text(row, f)).ToArray();
                string rk = string.Join("\u0001", rp);
                string ck = string.Join(" | ", colFields.Select(f => Text(row, f)));
                if (!cells.ContainsKey(rk))
                {
                    cells[rk] = new Dictionary<string, List<decimal>>();
                    rowKeys.Add(rk);
                    rowParts[rk] = rp;
                }
                foreach (PivotGridField d in dataFields)
                {
                    string key = (ck.Length > 0 ? ck + " | " : "") + d.HeaderDisplayText;
                    if (!colKeys.Contains(key))
                    {
                        colKeys.Add(key);
                    }
                    List<decimal> list;
                    if (!cells[rk].TryGetValue(key, out list))
                    {
                        list = new List<decimal>();
                        cells[rk][key] = list;
                    }
                    // Values are read only from the source column named by FieldName, so
                    // UnboundType and UnboundExpression never produce values here, unlike
                    // DevExpress, which evaluates the expression of an unbound field for each
                    // record.
                    object v = Value(row, d);
                    if (v != null && v != DBNull.Value)
                    {
                        try
                        {
                            list.Add(Convert.ToDecimal(v, CultureInfo.InvariantCulture));
                        }
                        catch (FormatException)
                        {
                            list.Add(0m);
                        }
                        catch (InvalidCastException)
                        {
                            list.Add(0m);
                        }
                    }
                }
            }
            if (colFields.Count > 0)
            {
                colKeys.Sort(StringComparer.CurrentCulture);
            }
            // Row and column keys are ordered by a culture-aware comparison of their display text,
            // so numbers sort as text ("10" before "9"), while DevExpress sorts field values by
            // their underlying values by default.
            rowKeys.Sort(StringComparer.CurrentCulture);
            foreach (string ck in colKeys)
            {
                result.Columns.Add(ck, typeof(decimal));
            }
            // A row's grand total sums one data field over the column field values (never two fields' figures).
            bool grandColumn = OptionsView.ShowRowGrandTotals && colFields.Count > 0 && dataFields.Count == 1 && colKeys.Count > 1;
            if (grandColumn)
            {
                result.Columns.Add("Grand Total", typeof(decimal));
            }
            // Only one row is produced per distinct combination of row values, with no subtotal
            // rows for the outer row fields, so ShowRowTotals and ShowColumnTotals have no effect,
            // unlike DevExpress, which shows such totals. The grand-total column appears only for
            // a single data field.
            foreach (string rk in rowKeys)
            {
                DataRow r = result.NewRow();
                for (int i = 0; i < rowFields.Count; i++)
                {
                    r[i] = rowParts[rk][i];
                }
                decimal total = 0m;
                foreach (string ck in colKeys)
                {
                    List<decimal> list;
                    if (cells[rk].TryGetValue(ck, out list) && list.Count > 0)
                    {
                        decimal v = Summarize(list, dataFields.First(d => ck.EndsWith(d.HeaderDisplayText, StringComparison.Ordinal)).SummaryType);
                        r[ck] = v;
                        total += v;
                        _chartPoints.Add(new PivotChartPoint { Series = ck, Arguments = string.Join(" | ", rowParts[rk]), Values = v });
                    }
                }
                if (grandColumn)
                {
                    r["Grand Total"] = total;
                }
                result.Rows.Add(r);
            }
            if (OptionsView.ShowColumnGrandTotals && rowKeys.Count > 1)
            {
                DataRow g = result.NewRow();
                if (rowFields.Count > 0)
                {
                    g[0] = "Grand Total";
                }
                for (int c = rowFields.Count; c < result.Columns.Count; c++)
                {
                    // The grand-total row adds up the shown cells for every summary type, so an
                    // Average or Max column's total is the sum of its cell values, whereas
                    // DevExpress applies the field's summary to all the underlying records.
                    decimal sum = 0m;
                    foreach (DataRow r in result.Rows)
                    {
                        if (r[c] != DBNull.Value)
                        {
                            sum += (decimal)r[c];
                        }
                    }
                    g[c] = sum;
                }
                result.Rows.Add(g);
            }
            base.DataSource = result;
            ApplyHeaders(result);
        }

        /// <summary>Mono's grid makes its columns only once bound: the headers and formats follow then.</summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (base.DataSource is DataTable)
            {
                ApplyHeaders((DataTable)base.DataSource);
            }
        }

        private void ApplyHeaders(DataTable result)
        {
            foreach (DataGridViewColumn c in Columns)
            {
                if (result.Columns.Contains(c.DataPropertyName))
                {
                    c.HeaderText = result.Columns[c.DataPropertyName].Caption;
                    if (result.Columns[c.DataPropertyName].DataType == typeof(decimal))
                    {
                        c.DefaultCellStyle.Format = "N2";
                        c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    }
                }
            }
        }

        private static decimal Summarize(List<decimal> values, PivotSummaryType type)
        {
            switch (type)
            {
                case PivotSummaryType.Count: return values.Count;
                case PivotSummaryType.Average: return values.Average();
                case PivotSummaryType.Max: return values.Max();
                case PivotSummaryType.Min: return values.Min();
                // StdDev, StdDevp, Var, Varp and Custom fall through to Sum here; DevExpress
                // computes the deviation and variance summaries and raises its custom summary
                // event for Custom.
                default: return values.Sum();
            }
        }

        private List<PivotGridField> AreaFields(PivotArea area)
        {
            return Fields.Where(f => f.Visible && f.Area == area).OrderBy(f => f.AreaIndex < 0 ? int.MaxValue : f.AreaIndex).ToList();
        }

        private IList SourceRows()
        {
            object source = _dataSource;
            DataSet ds = source as DataSet;
            if (ds != null)
            {
                source = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            }
            DataTable table = source as DataTable;
            if (table != null)
            {
                return table.DefaultView;
            }
            IListSource ls = source as IListSource;
            if (ls != null)
            {
                return ls.GetList();
            }
            IList list = source as IList;
            if (list != null)
            {
                return list;
            }
            ArrayList result = new ArrayList();
            if (source is IEnumerable)
            {
                foreach (object o in (IEnumerable)source)
                {
                    result.Add(o);
                }
            }
            return result;
        }

        private static object Value(object row, PivotGridField f)
        {
            if (row == null || string.IsNullOrEmpty(f.FieldName))
            {
                return null;
            }
            DataRowView drv = row as DataRowView;
            if (drv != null)
            {
                return drv.Row.Table.Columns.Contains(f.FieldName) ? drv[f.FieldName] : null;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(f.FieldName, true);
            return pd != null ? pd.GetValue(row) : null;
        }

        private static string Text(object row, PivotGridField f)
        {
            object v = Value(row, f);
            return f.ValueFormat.FormatType != FormatType.None ? f.ValueFormat.GetDisplayText(v) : Convert.ToString(v, CultureInfo.CurrentCulture);
        }
    }
}
