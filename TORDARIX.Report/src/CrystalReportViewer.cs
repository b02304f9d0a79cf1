/*
 * A maximized window that wraps the Crystal Reports WinForms viewer, with drill-down, the status
 * bar, the tool panel and most toolbar buttons turned off. Callers either hand it a ReportDocument
 * they have already filled, through SetReportSource, or call Preview. Preview has
 * TORDARIXReportDocument load the layout and run the data procedure before the window is shown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORDARIX.Report
{
    public class CrystalReportViewer : Form
    {
        /// <summary>
        /// Fills the whole client area. It is built once in InitializeComponent, and each report
        /// shown replaces its ReportSource.
        /// </summary>
        private CrystalDecisions.Windows.Forms.CrystalReportViewer reportViewer;

        private System.ComponentModel.IContainer components = null;
        public CrystalReportViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only swaps the source; the caller still has to show the form.
        /// </summary>
        public void SetReportSource(CrystalDecisions.CrystalReports.Engine.ReportDocument reportDoc)
        {
            this.reportViewer.ReportSource = reportDoc;
        }

        /// <summary>
        /// Always non-modal, so it returns as soon as the window is up.
        /// </summary>
        public void Preview(string reportDataSourceName, System.Collections.Generic.Dictionary<string, object> inputParams, string reportName)
        {
            Preview(reportDataSourceName, inputParams, reportName, false);
        }


        /// <summary>
        /// Each call builds a new TORDARIXReportDocument, so the layout is reloaded and the data
        /// procedure runs again. When modal is true the call blocks until the window closes;
        /// otherwise it returns at once.
        /// </summary>
        public void Preview(string reportDataSourceName, System.Collections.Generic.Dictionary<string, object> inputParams, string reportName, bool modal)
        {
            TORDARIXReportDocument rep = new TORDARIXReportDocument();
            rep.LoadReportDocument(reportDataSourceName, inputParams, reportName);
            // Any error from finding the layout or fetching the data is thrown here, before the
            // window appears.
            this.reportViewer.ReportSource = rep.ReportDoc;
            if (modal)
                ShowDialog();
            else
                Show();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.reportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // reportViewer
            // 
            this.reportViewer.ActiveViewIndex = -1;
            this.reportViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.reportViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.reportViewer.DisplayStatusBar = false;
            this.reportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer.EnableDrillDown = false;
            this.reportViewer.Location = new System.Drawing.Point(0, 0);
            this.reportViewer.Name = "reportViewer";
            this.reportViewer.SelectionFormula = "";
            this.reportViewer.ShowCopyButton = false;
            this.reportViewer.ShowGotoPageButton = false;
            this.reportViewer.ShowGroupTreeButton = false;
            this.reportViewer.ShowLogo = false;
            this.reportViewer.ShowParameterPanelButton = false;
            this.reportViewer.ShowRefreshButton = false;
            this.reportViewer.ShowTextSearchButton = false;
            this.reportViewer.ShowZoomButton = false;
            this.reportViewer.Size = new System.Drawing.Size(701, 454);
            this.reportViewer.TabIndex = 0;
            this.reportViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            this.reportViewer.ViewTimeSelectionFormula = "";
            // 
            // CrystalReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(701, 454);
            this.Controls.Add(this.reportViewer);
            this.Name = "CrystalReportViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CrystalReportViewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
