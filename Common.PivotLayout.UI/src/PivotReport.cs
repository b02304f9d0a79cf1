/*
 * A report view that builds its own PivotReportPresentation from the layout model, the layout id
 * and the date range. It docks the model's pivot grid to fill, and the chart at the bottom when
 * ShowGraph is true at construction, under a header label and above a command row. After each
 * command completes without an exception, ShowState refreshes the header text and the Save and
 * Configure enabled states. Closing detaches the grid and chart from this control before disposing
 * the model.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using Common.Types.Analytics;
using Common.PivotLayout.UI.Presentation;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Pivot report viewer: the report's headers, its pivot grid and, when the layout shows one,
    /// its chart, with save, save as, preview and configure commands.
    /// </summary>
    public class PivotReport : ViewPart
    {
        /// <summary>
        /// Created in the constructor, so this view owns it and disposes it on close.
        /// </summary>
        private PivotReportPresentation _pmodel;
        private Label lblHeader;
        private FlowLayoutPanel pnlCommands;
        private Button btnSave;
        private Button btnConfigure;

        public PivotReport(IPivotLayout pivotLayoutModel, int layoutId, DateTime fromDate, DateTime toDate)
        {
            _pmodel = new PivotReportPresentation(pivotLayoutModel, layoutId, fromDate, toDate);
            Name = _pmodel.ReportDisplayName;
            DisplayName = _pmodel.ReportDisplayName;
            Size = new System.Drawing.Size(800, 560);

            // Height 54 leaves room for the three header lines built in ShowState.
            lblHeader = new Label { Dock = DockStyle.Top, Height = 54 };
            pnlCommands = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            btnSave = AddCommand("&Save", _pmodel.Save);
            AddCommand("Save &As", _pmodel.SaveAs);
            AddCommand("&Preview", _pmodel.Preview);
            btnConfigure = AddCommand("&Configure", _pmodel.Configure);

            // Docked controls lay out from the end of the collection, so the grid, added first, is
            // docked last and fills the space left by the chart, commands and header.
            _pmodel.PivotGrid.Dock = DockStyle.Fill;
            Controls.Add(_pmodel.PivotGrid);
            // ShowGraph is read only here; ShowState never adds or removes the chart afterwards.
            if (_pmodel.ShowGraph)
            {
                _pmodel.Chart.Dock = DockStyle.Bottom;
                _pmodel.Chart.Height = 250;
                Controls.Add(_pmodel.Chart);
            }
            Controls.Add(pnlCommands);
            Controls.Add(lblHeader);
            ShowState();
        }

        private void ShowState()
        {
            // Line one is the report name, line two the three headers joined by spaces, and line
            // three the range with both dates in the current culture's short date pattern.
            lblHeader.Text = String.Format("{0}\r\n{1} {2} {3}\r\n{4:d} - {5:d}", _pmodel.ReportDisplayName,
                _pmodel.ReportHeader1, _pmodel.ReportHeader2, _pmodel.ReportHeader3, _pmodel.FromDate, _pmodel.ToDate);
            btnSave.Enabled = _pmodel.SaveEnabled;
            btnConfigure.Enabled = _pmodel.ConfigureEnabled;
        }

        private Button AddCommand(string text, Action command)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += delegate
            {
                try
                {
                    command();
                    // ShowState runs only when the command returns normally; after an exception
                    // the header and buttons keep their old state.
                    ShowState();
                }
                catch (Exception exc)
                {
                    // True means rethrow; false swallows the error and the view stays open.
                    if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                        throw;
                }
            };
            pnlCommands.Controls.Add(button);
            return button;
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            // The grid and chart are removed so they are no longer children of this view; removing
            // the chart when it was never added does nothing.
            Controls.Remove(_pmodel.PivotGrid);
            Controls.Remove(_pmodel.Chart);
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
