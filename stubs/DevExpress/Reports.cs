// Stand-in for DevExpress WinForms (not served): DevExpress.XtraReports.UI (XtraReport, ReportPrintTool) and
// DevExpress.XtraPrinting (PrintingSystem, PageHeaderArea, PageHeaderFooter, BrickAlignment, links) and
// DevExpress.XtraPrintingLinks (CompositeLink). A report keeps its layout file and data source; its document is
// the data as plain text, which it previews in a text box, prints line by line, and exports as text or a plain PDF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public enum BrickAlignment { None, Near, Center, Far }

    public enum PaperKindSource { Default }

    /// <summary>Lines of text laid out on pages; prints, previews and exports them.</summary>
    public class PrintingSystem : Component
    {
        private readonly List<string> _lines = new List<string>();

        public PrintingSystem()
        {
            PageSettings = new XtraPageSettings();
        }

        public XtraPageSettings PageSettings { get; private set; }

        public string PrinterName { get; set; } = "";

        /// <summary>The document's text lines.</summary>
        public IList<string> Lines
        {
            get { return _lines; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (_lines.Count + LinesPerPage - 1) / LinesPerPage); }
        }

        internal const int LinesPerPage = 60;

        internal void SetText(string text)
        {
            _lines.Clear();
            _lines.AddRange((text ?? "").Replace("\r\n", "\n").Split('\n'));
        }

        public string GetText()
        {
            return string.Join(Environment.NewLine, _lines);
        }

        public void ExportToText(string filePath)
        {
            File.WriteAllText(filePath, GetText(), Encoding.UTF8);
        }

        public void ExportToText(Stream stream)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(GetText());
            stream.Write(bytes, 0, bytes.Length);
        }

        public void ExportToPdf(string filePath)
        {
            using (FileStream fs = File.Create(filePath))
            {
                ExportToPdf(fs);
            }
        }

        /// <summary>Writes the lines as a plain PDF (Courier, A4, 60 lines a page).</summary>
        public void ExportToPdf(Stream stream)
        {
            List<string> objects = new List<string>();
            int pages = PageCount;
            // 1 catalog, 2 pages, 3 font, then a page and its content per page.
            StringBuilder kids = new StringBuilder();
            for (int p = 0; p < pages; p++)
            {
                kids.Append(4 + p * 2).Append(" 0 R ");
            }
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>");
            for (int p = 0; p < pages; p++)
            {
                StringBuilder content = new StringBuilder("BT /F1 9 Tf 36 806 Td 12 TL\n");
                for (int i = p * LinesPerPage; i < Math.Min(_lines.Count, (p + 1) * LinesPerPage); i++)
                {
                    content.Append('(').Append(PdfEscape(_lines[i])).Append(") '\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + p * 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }
            MemoryStream ms = new MemoryStream();
            List<long> offsets = new List<long>();
            Write(ms, "%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Length);
                Write(ms, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = ms.Length;
            StringBuilder tail = new StringBuilder();
            tail.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long o in offsets)
            {
                tail.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            tail.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            Write(ms, tail.ToString());
            ms.WriteTo(stream);
        }

        private static void Write(Stream s, string text)
        {
            byte[] b = Encoding.GetEncoding(28591).GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        private static string PdfEscape(string line)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in line)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    sb.Append('\\');
                }
                sb.Append(c < 32 || c > 255 ? '?' : c);
            }
            return sb.ToString();
        }

        /// <summary>Prints the lines on a printer (the default one when no name is given).</summary>
        public void Print(string printerName)
        {
            int next = 0;
            using (PrintDocument doc = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName))
                {
                    doc.PrinterSettings.PrinterName = printerName;
                }
                doc.DefaultPageSettings.Landscape = PageSettings.Landscape;
                doc.PrintPage += (s, e) =>
                {
                    using (Font font = new Font(FontFamily.GenericMonospace, 9f))
                    {
                        float y = e.MarginBounds.Top;
                        while (next < _lines.Count && y + font.GetHeight(e.Graphics) <= e.MarginBounds.Bottom)
                        {
                            e.Graphics.DrawString(_lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                            y += font.GetHeight(e.Graphics);
                        }
                    }
                    e.HasMorePages = next < _lines.Count;
                };
                doc.Print();
            }
        }

        /// <summary>Shows the lines in a window with a Print button.</summary>
        public void ShowPreviewDialog(IWin32Window owner)
        {
            using (Form form = new Form())
            {
                form.Text = "Print Preview";
                form.Size = new Size(800, 600);
                form.StartPosition = FormStartPosition.CenterParent;
                TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), Text = GetText() };
                Button print = new Button { Text = "Print", Dock = DockStyle.Top };
                print.Click += (s, e) => Print(PrinterName);
                form.Controls.Add(text);
                form.Controls.Add(print);
                form.ShowDialog(owner);
            }
        }
    }

    /// <summary>The page settings of a printing system.</summary>
    public class XtraPageSettings
    {
        public XtraPageSettings()
        {
            PageSettings = new System.Drawing.Printing.PageSettings();
        }

        public System.Drawing.Printing.PageSettings PageSettings { get; private set; }

        public bool Landscape
        {
            get { return PageSettings.Landscape; }
            set { PageSettings.Landscape = value; }
        }

        /// <summary>
        /// The paper kind is stored but not applied when printing, and the PDF export always writes
        /// A4 pages, while DevExpress sizes its pages by this setting.
        /// </summary>
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
    }

    /// <summary>Header or footer text of printed pages.</summary>
    public class PageHeaderArea
    {
        public PageHeaderArea()
        {
            Content = new System.Collections.Specialized.StringCollection();
        }

        public System.Collections.Specialized.StringCollection Content { get; private set; }

        public Font Font { get; set; }

        public BrickAlignment LineAlignment { get; set; }
    }

    public class PageFooterArea : PageHeaderArea
    {
    }

    public class PageHeaderFooter
    {
        public PageHeaderFooter()
            : this(new PageHeaderArea(), new PageFooterArea())
        {
        }

        public PageHeaderFooter(PageHeaderArea header, PageHeaderArea footer)
        {
            Header = header ?? new PageHeaderArea();
            Footer = footer ?? new PageFooterArea();
        }

        public PageHeaderArea Header { get; private set; }

        public PageHeaderArea Footer { get; private set; }
    }

    /// <summary>A printable piece of a document.</summary>
    public class LinkBase : Component
    {
        public LinkBase()
            : this(new PrintingSystem())
        {
        }

        public LinkBase(PrintingSystem ps)
        {
            PrintingSystem = ps ?? new PrintingSystem();
        }

        public PrintingSystem PrintingSystem { get; set; }

        public object PageHeaderFooter { get; set; }

        public bool Landscape
        {
            get { return PrintingSystem.PageSettings.Landscape; }
            set { PrintingSystem.PageSettings.Landscape = value; }
        }

        public PaperKind PaperKind
        {
            get { return PrintingSystem.PageSettings.PaperKind; }
            set { PrintingSystem.PageSettings.PaperKind = value; }
        }

        /// <summary>
        /// These margins are stored but printing and export here never use them, unlike DevExpress,
        /// which lays out the link's pages with them.
        /// </summary>
        public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins(50, 50, 50, 50);

        /// <summary>The link's text.</summary>
        protected internal virtual string GetText()
        {
            StringBuilder sb = new StringBuilder();
            PageHeaderFooter hf = PageHeaderFooter as PageHeaderFooter;
            if (hf != null)
            {
                // Only the header's lines are emitted, once at the top of the text, and the footer
                // is never read; DevExpress prints page headers and footers on every page.
                foreach (string line in hf.Header.Content)
                {
                    sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }

        public void CreateDocument()
        {
            PrintingSystem.SetText(GetText());
        }

        public void ShowPreview()
        {
            CreateDocument();
            PrintingSystem.ShowPreviewDialog(null);
        }

    }

    public class Link : LinkBase
    {
        public Link()
        {
        }

        public Link(PrintingSystem ps)
            : base(ps)
        {
        }
    }

    /// <summary>Prints a control: a grid's rows as text, another control's text.</summary>
    public class PrintableComponentLink : Link
    {
        public PrintableComponentLink()
        {
        }

        public PrintableComponentLink(PrintingSystem ps)
            : base(ps)
        {
        }

        public object Component { get; set; }

        protected internal override string GetText()
        {
            StringBuilder sb = new StringBuilder(base.GetText());
            sb.Append(TextOf(Component));
            return sb.ToString();
        }

        /// <summary>A control's content as text lines (a DataGridView's cells, tab separated).</summary>
        internal static string TextOf(object component)
        {
            StringBuilder sb = new StringBuilder();
            DataGridView grid = component as DataGridView;
            if (grid != null)
            {
                // A grid never put on a form has no binding context, and so no rows.
                if (grid.BindingContext == null) grid.BindingContext = new BindingContext();
                List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
                foreach (DataGridViewColumn c in grid.Columns)
                {
                    if (c.Visible)
                    {
                        cols.Add(c);
                    }
                }
                cols.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
                sb.AppendLine(string.Join("\t", cols.ConvertAll(c => c.HeaderText)));
                foreach (DataGridViewRow r in grid.Rows)
                {
                    sb.AppendLine(string.Join("\t", cols.ConvertAll(c => Convert.ToString(r.Cells[c.Index].FormattedValue))));
                }
                return sb.ToString();
            }
            Control control = component as Control;
            if (control != null)
            {
                sb.AppendLine(control.Text);
            }
            return sb.ToString();
        }
    }

    public class LinkCollection : System.Collections.ObjectModel.Collection<LinkBase>
    {
    }
}

namespace DevExpress.XtraPrintingLinks
{
    using DevExpress.XtraPrinting;

    /// <summary>Several links printed one after another.</summary>
    public class CompositeLink : LinkBase
    {
        public CompositeLink()
        {
            Links = new LinkCollection();
        }

        public CompositeLink(PrintingSystem ps)
            : base(ps)
        {
            Links = new LinkCollection();
        }

        public LinkCollection Links { get; private set; }

        protected internal override string GetText()
        {
            StringBuilder sb = new StringBuilder(base.GetText());
            foreach (LinkBase l in Links)
            {
                sb.Append(l.GetText());
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    using DevExpress.XtraPrinting;

    /// <summary>A report: its layout file and data source; its document is the data as text.</summary>
    public class XtraReport : Component
    {
        public XtraReport()
        {
            PrintingSystem = new PrintingSystem();
        }

        public object DataSource { get; set; }

        public string DataMember { get; set; } = "";

        public string Name { get; set; } = "";

        public string DisplayName { get; set; } = "";

        public string PrinterName
        {
            get { return PrintingSystem.PrinterName; }
            set { PrintingSystem.PrinterName = value ?? ""; }
        }

        /// <summary>
        /// This flag is stored but nothing here reads it, while DevExpress uses it to decide
        /// whether to warn when the margins fall outside the printable area.
        /// </summary>
        public bool ShowPrintMarginsWarning { get; set; } = true;

        public PaperKind PaperKind
        {
            get { return PrintingSystem.PageSettings.PaperKind; }
            set { PrintingSystem.PageSettings.PaperKind = value; }
        }

        public bool Landscape
        {
            get { return PrintingSystem.PageSettings.Landscape; }
            set { PrintingSystem.PageSettings.Landscape = value; }
        }

        public PrintingSystem PrintingSystem { get; private set; }

        public void LoadLayout(string fileName)
        {
            // This only checks that the file exists and takes the report name from the file name,
            // whereas DevExpress reads the saved report layout from the file.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("The report layout file was not found.", fileName);
            }
            Name = Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// The stream is ignored and nothing is read here, unlike DevExpress, whose LoadLayout
        /// restores the report's layout from the stream.
        /// </summary>
        public void LoadLayout(Stream stream)
        {
        }

        /// <summary>Builds the document: every table of the data source as text.</summary>
        public void CreateDocument()
        {
            // The document here is the data source written out as tab-separated text lines, not
            // pages rendered from the report's bands and controls as DevExpress builds them.
            PrintingSystem.SetText(DataText());
        }

        public void CreateDocument(bool buildPagesInBackground)
        {
            // The argument is ignored and the document is always built at once, whereas DevExpress
            // builds the pages in the background when it is true.
            CreateDocument();
        }

        /// <summary>Builds the document and shows it in a preview window.</summary>
        public void ShowPreview()
        {
            CreateDocument();
            PrintingSystem.ShowPreviewDialog(null);
        }

        public void ExportToPdf(string path)
        {
            CreateDocument();
            PrintingSystem.ExportToPdf(path);
        }

        public void ExportToPdf(Stream stream)
        {
            CreateDocument();
            PrintingSystem.ExportToPdf(stream);
        }

        public void ExportToText(string path)
        {
            CreateDocument();
            PrintingSystem.ExportToText(path);
        }

        private string DataText()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(Name))
            {
                sb.AppendLine(Name);
                sb.AppendLine();
            }
            DataSet ds = DataSource as DataSet;
            DataTable single = DataSource as DataTable;
            if (ds != null)
            {
                foreach (DataTable t in ds.Tables)
                {
                    if (string.IsNullOrEmpty(DataMember) || t.TableName == DataMember || ds.Tables.Count > 1)
                    {
                        AppendTable(sb, t);
                    }
                }
            }
            else if (single != null)
            {
                AppendTable(sb, single);
            }
            else if (DataSource is IEnumerable)
            {
                foreach (object o in (IEnumerable)DataSource)
                {
                    sb.AppendLine(Convert.ToString(o));
                }
            }
            return sb.ToString();
        }

        private static void AppendTable(StringBuilder sb, DataTable t)
        {
            sb.AppendLine("[" + t.TableName + "]");
            List<string> names = new List<string>();
            foreach (DataColumn c in t.Columns)
            {
                names.Add(c.ColumnName);
            }
            sb.AppendLine(string.Join("\t", names));
            foreach (DataRow r in t.Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                List<string> values = new List<string>();
                foreach (DataColumn c in t.Columns)
                {
                    values.Add(Convert.ToString(r[c], CultureInfo.CurrentCulture));
                }
                sb.AppendLine(string.Join("\t", values));
            }
            sb.AppendLine();
        }
    }

    /// <summary>Previews and prints a report.</summary>
    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(XtraReport report)
        {
            Report = report;
        }

        public XtraReport Report { get; private set; }

        public PrintingSystem PrintingSystem
        {
            get { return Report.PrintingSystem; }
        }

        public void ShowPreview()
        {
            if (PrintingSystem.Lines.Count == 0)
            {
                Report.CreateDocument();
            }
            PrintingSystem.ShowPreviewDialog(null);
        }

        public void Print()
        {
            Print(Report.PrinterName);
        }

        public void Print(string printerName)
        {
            if (PrintingSystem.Lines.Count == 0)
            {
                Report.CreateDocument();
            }
            PrintingSystem.Print(printerName);
        }

        public void Dispose()
        {
        }
    }
}
