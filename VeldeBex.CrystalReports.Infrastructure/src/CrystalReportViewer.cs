/*
 * Maximized window with a Crystal viewer that fills it, without a refresh button, status bar or
 * tool panel. Callers create it, pass a loaded ReportDocument to SetReportSource, then show it.
 */
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace VeldeBex.CrystalReports.Infrastructure
{
    /// <summary>
    /// Window that shows one Crystal report, with the viewer's own toolbar.
    /// </summary>
    public class CrystalReportViewer : Form
    {
        private CrystalDecisions.Windows.Forms.CrystalReportViewer reportViewer;

        public CrystalReportViewer()
        {
            InitializeComponent();
        }

        public void SetReportSource(ReportDocument reportDoc)
        {
            this.reportViewer.ReportSource = reportDoc;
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
            this.reportViewer.ShowRefreshButton = false;
            this.reportViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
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
