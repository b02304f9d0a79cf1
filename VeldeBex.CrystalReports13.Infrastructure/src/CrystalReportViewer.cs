/*
 * Shows a Crystal report in a maximized form that hides the viewer's own print and refresh buttons
 * and puts a custom Print button first on each toolbar. Its clicks go to CustomPrintMethod when
 * one is set, and otherwise to the viewer's PrintReport.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace VeldeBex.CrystalReports13.Infrastructure
{
    /// <summary>
    /// Window that shows one Crystal report. Its Print button runs CustomPrintMethod when one is
    /// set, else prints the report on the default printer.
    /// </summary>
    public class CrystalReportViewer : Form
    {
        private CrystalDecisions.Windows.Forms.CrystalReportViewer reportViewer;

        public CrystalReportViewer(ReportDocument reportDoc)
        {
            // This must run first, because reportViewer stays null until InitializeComponent
            // creates it.
            InitializeComponent();
            SetReportSource(reportDoc);
        }

        /// <summary>
        /// Called through DynamicInvoke with no arguments when the Print button is clicked.
        /// </summary>
        public Delegate CustomPrintMethod { get; set; }

        public void SetReportSource(ReportDocument reportDoc)
        {
            this.reportViewer.ReportSource = reportDoc;
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            // DynamicInvoke passes no arguments, and it wraps any exception the delegate throws in
            // a TargetInvocationException.
            if (CustomPrintMethod != null)
                CustomPrintMethod.DynamicInvoke();
            else
                reportViewer.PrintReport();
        }

        private void InitializeComponent()
        {
            this.reportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            this.reportViewer.ActiveViewIndex = -1;
            this.reportViewer.BorderStyle = BorderStyle.FixedSingle;
            this.reportViewer.DisplayStatusBar = false;
            this.reportViewer.Dock = DockStyle.Fill;
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.ShowPrintButton = false;
            this.reportViewer.ShowRefreshButton = false;
            this.reportViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            foreach (Control control in this.reportViewer.Controls)
            {
                ToolStrip toolStrip = control as ToolStrip;
                if (toolStrip != null)
                {
                    ToolStripButton printButton = new ToolStripButton("Print");
                    printButton.Click += new EventHandler(PrintButton_Click);
                    toolStrip.Items.Insert(0, printButton);
                }
            }
            this.ClientSize = new System.Drawing.Size(790, 504);
            this.Controls.Add(this.reportViewer);
            this.Name = "CrystalReportViewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = AppContext.ApplicationName;
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
}
