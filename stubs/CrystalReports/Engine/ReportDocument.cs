// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine): ReportDocument,
// ReportClass, Database, Tables, Table, Subreports, PrintOptions, ReportDefinition, Sections,
// Section and the engine's exceptions. A report keeps the layout file it was loaded from and
// the data it was given, and renders that data as a plain text report: every export format
// writes that text, printing prints it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>Base of the engine's errors.</summary>
    public class EngineException : Exception
    {
        /// <summary>
        /// Imitates the report engine's documents, data tables and print settings, but renders only
        /// the data: each table becomes a header line of column names and one padded line per row,
        /// with cells cut to 40 characters. Every export and print path goes through RenderText, so
        /// the chosen format and the layout file make no difference to the output. Tables are made
        /// the first time they are looked up by name, and SetDataSource fills them.
        /// </summary>
        public EngineException(string message) : base(message)
        {
        }

        public EngineException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>Raised when a report layout cannot be loaded.</summary>
    public class LoadSaveReportException : EngineException
    {
        public LoadSaveReportException(string message) : base(message)
        {
        }
    }

    /// <summary>Raised when a report cannot be exported or printed.</summary>
    public class InternalException : EngineException
    {
        public InternalException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A report: a layout file (Load), its data (SetDataSource, Database.Tables) and its print
    /// settings; it renders as a text report of its data.
    /// </summary>
    public class ReportDocument : Component
    {
        private readonly Database _database;
        private readonly Subreports _subreports = new Subreports();
        private readonly PrintOptions _printOptions = new PrintOptions();
        private string _fileName = string.Empty;
        private bool _loaded;

        public ReportDocument()
        {
            _database = new Database();
        }

        /// <summary>The layout file loaded, or an empty string.</summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value ?? string.Empty; }
        }

        public bool IsLoaded
        {
            get { return _loaded; }
        }

        /// <summary>The name shown at the top of the text report.</summary>
        public virtual string Name
        {
            get { return string.IsNullOrEmpty(_fileName) ? GetType().Name : Path.GetFileNameWithoutExtension(_fileName); }
        }

        public Database Database
        {
            get { return _database; }
        }

        public Subreports Subreports
        {
            get { return _subreports; }
        }

        public PrintOptions PrintOptions
        {
            get { return _printOptions; }
        }

        /// <summary>Loads the layout file; it must exist.</summary>
        public virtual void Load(string filename)
        {
            if (string.IsNullOrEmpty(filename)) throw new LoadSaveReportException("No report file name was given.");
            // Only checks that the file exists and stores its name; unlike Crystal Reports, the
            // file is never read, so any existing file loads without error.
            if (!File.Exists(filename)) throw new LoadSaveReportException("Load report failed: file '" + filename + "' was not found.");
            _fileName = filename;
            _loaded = true;
        }

        /// <summary>Uses every table of the data set as the report's data.</summary>
        public void SetDataSource(DataSet dataSet)
        {
            if (dataSet == null) throw new ArgumentNullException("dataSet");
            foreach (DataTable table in dataSet.Tables) _database.Tables[table.TableName].SetDataSource(table);
        }

        /// <summary>Uses the table as the report's data.</summary>
        public void SetDataSource(DataTable dataTable)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");
            _database.Tables[TableName(dataTable.TableName)].SetDataSource(dataTable);
        }

        /// <summary>Uses the reader's rows as the report's data.</summary>
        public void SetDataSource(IDataReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            DataTable table = new DataTable("Table");
            table.Load(reader);
            SetDataSource(table);
        }

        /// <summary>Uses the items' public properties as the report's data.</summary>
        public void SetDataSource(IEnumerable enumerable)
        {
            if (enumerable == null) throw new ArgumentNullException("enumerable");
            SetDataSource(Table.ToDataTable(enumerable, "Table"));
        }

        /// <summary>Writes the text report to a file; every format writes the same text.</summary>
        public virtual void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentException("No export file name was given.", "fileName");
            // The format is ignored and the same plain text is written for every type, whereas
            // Crystal Reports writes a real PDF, Word, Excel or other file of that format.
            WriteText(fileName, 0);
        }

        /// <summary>The text report as a stream, UTF-8 encoded.</summary>
        public virtual Stream ExportToStream(ExportFormatType formatType)
        {
            // The format is ignored here as well, and the stream holds UTF-8 text rather than the
            // requested format.
            return new MemoryStream(Encoding.UTF8.GetBytes(RenderText(0)));
        }

        /// <summary>Exports as the options say; only a disk file destination is written.</summary>
        public virtual void Export(ExportOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");
            DiskFileDestinationOptions disk = options.ExportDestinationOptions as DiskFileDestinationOptions;
            if (options.ExportDestinationType != ExportDestinationType.DiskFile || disk == null || string.IsNullOrEmpty(disk.DiskFileName))
                throw new InternalException("Only export to a disk file is supported.", null);
            TextFormatOptions text = options.ExportFormatOptions as TextFormatOptions;
            WriteText(disk.DiskFileName, text != null ? text.LinesPerPage : 0);
        }

        /// <summary>Prints the text report on PrintOptions.PrinterName (or the default printer).</summary>
        public virtual void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            // The printout is the plain text report in a monospaced font, not the designed layout
            // that Crystal Reports would print.
            List<string> lines = RenderText(0).Replace("\r\n", "\n").Split('\n').ToList();
            using (PrintDocument document = new PrintDocument())
            using (Font font = new Font(FontFamily.GenericMonospace, 8f))
            {
                if (!string.IsNullOrEmpty(_printOptions.PrinterName)) document.PrinterSettings.PrinterName = _printOptions.PrinterName;
                document.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
                document.PrinterSettings.Collate = collated;
                document.DocumentName = Name;
                if (_printOptions.PaperOrientation != PaperOrientation.DefaultPaperOrientation)
                    document.DefaultPageSettings.Landscape = _printOptions.PaperOrientation == PaperOrientation.Landscape;
                foreach (System.Drawing.Printing.PaperSize size in document.PrinterSettings.PaperSizes)
                    if (_printOptions.PaperSize != Shared.PaperSize.DefaultPaperSize && size.RawKind == (int)_printOptions.PaperSize)
                        document.DefaultPageSettings.PaperSize = size;
                int next = 0;
                int page = 1;
                document.PrintPage += (sender, e) =>
                {
                    float lineHeight = font.GetHeight(e.Graphics);
                    float y = e.MarginBounds.Top;
                    while (next < lines.Count && y + lineHeight <= e.MarginBounds.Bottom)
                    {
                        if (startPageN <= 0 || (page >= startPageN && (endPageN <= 0 || page <= endPageN)))
                            e.Graphics.DrawString(lines[next], font, Brushes.Black, e.MarginBounds.Left, y);
                        y += lineHeight;
                        next++;
                    }
                    page++;
                    e.HasMorePages = next < lines.Count && (endPageN <= 0 || page <= endPageN);
                };
                document.Print();
            }
        }

        /// <summary>Forgets the layout and data.</summary>
        public virtual void Close()
        {
            _loaded = false;
            _database.Tables.Clear();
        }

        /// <summary>
        /// The text report: the report name, then each table with a header line of column names
        /// and one line per row; with linesPerPage above 0 a form feed separates the pages.
        /// </summary>
        public string RenderText(int linesPerPage)
        {
            List<string> lines = new List<string>();
            lines.Add(Name);
            lines.Add(new string('=', Math.Max(10, Name.Length)));
            foreach (Table table in _database.Tables)
            {
                lines.Add(string.Empty);
                table.Render(lines);
            }
            // The stub offers no way to add to Subreports, so this loop renders nothing, whereas
            // Crystal Reports fills subreports from the loaded layout.
            foreach (ReportDocument sub in _subreports)
            {
                lines.Add(string.Empty);
                lines.AddRange(sub.RenderText(0).Replace("\r\n", "\n").Split('\n'));
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < lines.Count; i++)
            {
                if (linesPerPage > 0 && i > 0 && i % linesPerPage == 0) text.Append('\f');
                text.Append(lines[i]).Append(Environment.NewLine);
            }
            return text.ToString();
        }

        private void WriteText(string fileName, int linesPerPage)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            File.WriteAllText(fileName, RenderText(linesPerPage), Encoding.UTF8);
        }

        private static string TableName(string name)
        {
            return string.IsNullOrEmpty(name) ? "Table" : name;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    /// <summary>A report compiled into a class; its layout is named by FullResourceName.</summary>
    public class ReportClass : ReportDocument
    {
        private readonly ReportDefinition _definition = new ReportDefinition();

        public virtual string ResourceName { get; set; }

        public virtual bool NewGenerator { get; set; }

        public virtual string FullResourceName { get; set; }

        public ReportDefinition ReportDefinition
        {
            get { return _definition; }
        }

        public override string Name
        {
            get { return string.IsNullOrEmpty(FileName) && !string.IsNullOrEmpty(ResourceName) ? Path.GetFileNameWithoutExtension(ResourceName) : base.Name; }
        }
    }

    /// <summary>The parts of a report's layout.</summary>
    public class ReportDefinition
    {
        private readonly Sections _sections = new Sections();

        public Sections Sections
        {
            get { return _sections; }
        }
    }

    /// <summary>The sections of a layout, by position; a section is made on first use.</summary>
    public class Sections : IEnumerable<Section>
    {
        private readonly List<Section> _sections = new List<Section>();

        public int Count
        {
            get { return _sections.Count; }
        }

        public Section this[int index]
        {
            get
            {
                if (index < 0) throw new ArgumentOutOfRangeException("index");
                while (_sections.Count <= index) _sections.Add(new Section("Section" + (_sections.Count + 1)));
                return _sections[index];
            }
        }

        public IEnumerator<Section> GetEnumerator()
        {
            return _sections.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A band of a layout.</summary>
    public class Section
    {
        internal Section(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>The data of a report.</summary>
    public class Database
    {
        private readonly Tables _tables = new Tables();

        public Tables Tables
        {
            get { return _tables; }
        }
    }

    /// <summary>The tables of a report's data, by position or by name; a named table is made on first use.</summary>
    public class Tables : IEnumerable<Table>
    {
        private readonly List<Table> _tables = new List<Table>();

        public int Count
        {
            get { return _tables.Count; }
        }

        public Table this[int index]
        {
            get { return _tables[index]; }
        }

        public Table this[string name]
        {
            get
            {
                Table table = _tables.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
                if (table == null)
                {
                    table = new Table(name);
                    _tables.Add(table);
                }
                return table;
            }
        }

        internal void Clear()
        {
            _tables.Clear();
        }

        public IEnumerator<Table> GetEnumerator()
        {
            return _tables.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A table of a report's data.</summary>
    public class Table
    {
        private const int MaxColumnWidth = 40;
        private DataTable _data;

        internal Table(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Location
        {
            get { return Name; }
        }

        /// <summary>The rows given to the table, or null.</summary>
        public DataTable Data
        {
            get { return _data; }
        }

        /// <summary>The fields of the table: the columns of its data (none before data is given).</summary>
        public List<FieldDefinition> Fields
        {
            // A new list of new definitions is built on each read, taken from the data's columns
            // rather than from the layout.
            get { return _data == null ? new List<FieldDefinition>() : _data.Columns.Cast<DataColumn>().Select(c => new FieldDefinition(c.ColumnName, c.DataType)).ToList(); }
        }

        public void SetDataSource(DataTable dataTable)
        {
            _data = dataTable;
        }

        public void SetDataSource(DataSet dataSet)
        {
            if (dataSet == null) throw new ArgumentNullException("dataSet");
            _data = dataSet.Tables.Contains(Name) ? dataSet.Tables[Name] : dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
        }

        public void SetDataSource(IEnumerable enumerable)
        {
            _data = ToDataTable(enumerable, Name);
        }

        internal void Render(List<string> lines)
        {
            lines.Add(Name);
            if (_data == null)
            {
                lines.Add("(no data)");
                return;
            }
            int columns = _data.Columns.Count;
            string[][] cells = new string[_data.Rows.Count][];
            int[] widths = new int[columns];
            for (int c = 0; c < columns; c++) widths[c] = Math.Min(MaxColumnWidth, _data.Columns[c].ColumnName.Length);
            for (int r = 0; r < _data.Rows.Count; r++)
            {
                cells[r] = new string[columns];
                for (int c = 0; c < columns; c++)
                {
                    string text = Format(_data.Rows[r].RowState == DataRowState.Deleted ? null : _data.Rows[r][c]);
                    cells[r][c] = text;
                    widths[c] = Math.Min(MaxColumnWidth, Math.Max(widths[c], text.Length));
                }
            }
            lines.Add(Line(_data.Columns.Cast<DataColumn>().Select(col => col.ColumnName).ToArray(), widths));
            lines.Add(string.Join("-+-", widths.Select(w => new string('-', w))));
            foreach (string[] row in cells) lines.Add(Line(row, widths));
            lines.Add("(" + _data.Rows.Count.ToString(CultureInfo.InvariantCulture) + " rows)");
        }

        internal static DataTable ToDataTable(IEnumerable items, string name)
        {
            DataTable table = new DataTable(name);
            PropertyDescriptorCollection properties = null;
            foreach (object item in items)
            {
                if (item == null) continue;
                if (properties == null)
                {
                    properties = TypeDescriptor.GetProperties(item);
                    foreach (PropertyDescriptor property in properties)
                        table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
                }
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor property in properties) row[property.Name] = property.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        private static string Line(string[] values, int[] widths)
        {
            StringBuilder line = new StringBuilder();
            for (int c = 0; c < widths.Length; c++)
            {
                if (c > 0) line.Append(" | ");
                string value = values[c] ?? string.Empty;
                if (value.Length > widths[c]) value = value.Substring(0, widths[c]);
                line.Append(value.PadRight(widths[c]));
            }
            return line.ToString().TrimEnd();
        }

        private static string Format(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (value is DateTime) return ((DateTime)value).ToString("g", CultureInfo.CurrentCulture);
            if (value is byte[]) return "(" + ((byte[])value).Length.ToString(CultureInfo.InvariantCulture) + " bytes)";
            return Convert.ToString(value, CultureInfo.CurrentCulture).Replace("\r", " ").Replace("\n", " ");
        }
    }

    /// <summary>The subreports of a report.</summary>
    public class Subreports : IEnumerable<ReportDocument>
    {
        private readonly List<ReportDocument> _reports = new List<ReportDocument>();

        public int Count
        {
            get { return _reports.Count; }
        }

        public ReportDocument this[int index]
        {
            get { return _reports[index]; }
        }

        public ReportDocument this[string name]
        {
            get { return _reports.FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator<ReportDocument> GetEnumerator()
        {
            return _reports.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Printer and paper settings of a report.</summary>
    public class PrintOptions
    {
        public string PrinterName { get; set; } = string.Empty;

        public Shared.PaperSize PaperSize { get; set; }

        public PaperOrientation PaperOrientation { get; set; }

        public Shared.PaperSource PaperSource { get; set; } = Shared.PaperSource.Auto;
    }
}
