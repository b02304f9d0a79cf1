// Stand-in for Crystal Reports (CrystalDecisions.Windows.Forms): CrystalReportViewer and
// ToolPanelViewType. The viewer shows its report's text in a read-only text box under a tool
// strip with Export, Print and Refresh buttons.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None,
        GroupTree,
        ParameterPanel
    }

    /// <summary>Shows a ReportDocument as text.</summary>
    public class CrystalReportViewer : Control
    {
        private readonly ToolStrip _toolStrip;
        private readonly ToolStripButton _exportButton;
        private readonly ToolStripButton _printButton;
        private readonly ToolStripButton _refreshButton;
        private readonly TextBox _text;
        private object _reportSource;

        public CrystalReportViewer()
        {
            _text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = System.Windows.Forms.ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                BackColor = SystemColors.Window
            };
            _exportButton = new ToolStripButton("Export") { Name = "Export" };
            _printButton = new ToolStripButton("Print") { Name = "Print" };
            _refreshButton = new ToolStripButton("Refresh") { Name = "Refresh" };
            _exportButton.Click += ExportButton_Click;
            _printButton.Click += PrintButton_Click;
            _refreshButton.Click += (s, e) => RefreshReport();
            _toolStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            _toolStrip.Items.AddRange(new ToolStripItem[] { _exportButton, _printButton, _refreshButton });
            Controls.Add(_text);
            Controls.Add(_toolStrip);
        }

        /// <summary>The report shown: a ReportDocument, or the path of a layout file.</summary>
        [DefaultValue(null)]
        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                string path = value as string;
                if (path != null)
                {
                    ReportDocument document = new ReportDocument();
                    document.Load(path);
                    value = document;
                }
                _reportSource = value;
                RefreshReport();
            }
        }

        public int ActiveViewIndex { get; set; } = -1;

        public BorderStyle BorderStyle
        {
            get { return _text.BorderStyle; }
            set { _text.BorderStyle = value; }
        }

        /// <summary>
        /// This property and EnableDrillDown, both selection formulas, ToolPanelView and the copy,
        /// go-to-page, group-tree, logo, parameter-panel, search and zoom switches are only stored
        /// in this stub, which shows none of those parts and filters nothing, unlike Crystal
        /// Reports.
        /// </summary>
        public bool DisplayStatusBar { get; set; } = true;

        public bool DisplayToolbar
        {
            get { return _toolStrip.Visible; }
            set { _toolStrip.Visible = value; }
        }

        public bool EnableDrillDown { get; set; }

        public string SelectionFormula { get; set; } = string.Empty;

        public string ViewTimeSelectionFormula { get; set; } = string.Empty;

        public bool ShowCopyButton { get; set; }

        public bool ShowGotoPageButton { get; set; }

        public bool ShowGroupTreeButton { get; set; }

        public bool ShowLogo { get; set; }

        public bool ShowParameterPanelButton { get; set; }

        public bool ShowTextSearchButton { get; set; }

        public bool ShowZoomButton { get; set; }

        public bool ShowPrintButton
        {
            get { return _printButton.Visible; }
            set { _printButton.Visible = value; }
        }

        public bool ShowRefreshButton
        {
            get { return _refreshButton.Visible; }
            set { _refreshButton.Visible = value; }
        }

        public bool ShowExportButton
        {
            get { return _exportButton.Visible; }
            set { _exportButton.Visible = value; }
        }

        public ToolPanelViewType ToolPanelView { get; set; }

        /// <summary>Shows the report's text again.</summary>
        public void RefreshReport()
        {
            ReportDocument document = _reportSource as ReportDocument;
            _text.Text = document == null ? string.Empty : document.RenderText(0);
        }

        /// <summary>Prints the report on its printer.</summary>
        public void PrintReport()
        {
            // Prints one copy straight away with no print dialog, where the Crystal Reports viewer
            // shows one first.
            ReportDocument document = _reportSource as ReportDocument;
            if (document != null) document.PrintToPrinter(1, false, 0, 0);
        }

        /// <summary>Asks for a file and writes the report's text to it.</summary>
        public void ExportReport()
        {
            ReportDocument document = _reportSource as ReportDocument;
            if (document == null) return;
            // Offers only a text file, where the Crystal Reports export dialog lets the user pick
            // a format such as PDF.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*", FileName = document.Name + ".txt" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) document.ExportToDisk(ExportFormatType.Text, dialog.FileName);
            }
        }

        private void ExportButton_Click(object sender, EventArgs e)
        {
            ExportReport();
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            PrintReport();
        }
    }
}
