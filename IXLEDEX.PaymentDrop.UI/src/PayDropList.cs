/*
 * Builds a payment drop list view in code: a filter panel on top, a grid filling the middle, and a
 * button bar below, with each button running a presentation model action. The grid and the
 * buttons' enabled state and text are bound only when the model raises DataBindingChanged, which
 * the first read of its List in ViewPart_Showing triggers. Each rebind clears earlier bindings
 * first. Closing detaches the handler, clears the bindings and disposes the model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.PaymentDrop.UI.Presentation;

namespace IXLEDEX.PaymentDrop.UI
{
    /// <summary>
    /// The list of payment drops of the current session with its filter; Add and Edit open the
    /// payment drop dialog, Print previews the selected drop.
    /// </summary>
    public class PayDropList : ViewPart
    {
        /// <summary>
        /// Set to null once the view has closed.
        /// </summary>
        private PayDropListPresentation _pmodel;
        private readonly Panel pnlFilter = new Panel { Dock = DockStyle.Top, Height = 34 };
        private readonly VeldeBexFlexGrid flexList = new VeldeBexFlexGrid { Dock = DockStyle.Fill };
        private readonly VeldeBexC1Button btnAdd = new VeldeBexC1Button { Text = "&Add" };
        private readonly VeldeBexC1Button btnEdit = new VeldeBexC1Button { Text = "&Edit" };
        private readonly VeldeBexC1Button btnPrint = new VeldeBexC1Button { Text = "&Print" };
        private readonly VeldeBexC1Button btnExportReportData = new VeldeBexC1Button { Text = "E&xport Data" };
        private readonly VeldeBexC1Button btnClose = new VeldeBexC1Button { Text = "&Close" };

        public PayDropList(PayDropListPresentation pmodel)
        {
            _pmodel = pmodel;
            Size = new Size(760, 480);
            SupportsSizing = true;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.AddRange(new Control[] { btnAdd, btnEdit, btnPrint, btnExportReportData, btnClose });
            // The Fill grid is added first and the Top and Bottom panels after it. WinForms docks
            // the last-added controls first, which leaves the grid the space between the two
            // panels.
            Controls.Add(flexList);
            Controls.Add(pnlFilter);
            Controls.Add(buttons);

            btnAdd.Click += (s, e) => Run(_pmodel.Add);
            btnEdit.Click += (s, e) => Run(_pmodel.Edit);
            btnPrint.Click += (s, e) => Run(_pmodel.ShowPaymentDropReport);
            btnExportReportData.Click += (s, e) => Run(_pmodel.ExportReportDesignData);
            // Close removes this view from its host region by its registered name; Escape does the
            // same through ProcessParentKeyDownEvent.
            btnClose.Click += (s, e) => HostRegion.RemoveView(RegisteredName);
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("PayDropList", true);
            CancelButton = btnClose;

            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            _pmodel.NewFilterCriteria(pnlFilter);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            // Earlier bindings are cleared first because a repeated DataBindingChanged would
            // otherwise bind the same property twice, which WinForms rejects with an
            // ArgumentException.
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.List, "");
            btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            btnPrint.DataBindings.Add("Enabled", _pmodel, "PrintEnabled");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        /// <summary>
        /// Runs each button action. An exception goes to the WinFormUIPolicy exception policy and
        /// is rethrown only when the policy returns true; the bare throw keeps its original stack
        /// trace.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        protected override void ViewPart_Showing()
        {
            // The first read of List loads the data and raises DataBindingChanged.
            BindingSource list = _pmodel.List;
        }

        protected override void ViewPart_Closing()
        {
            // Returns at once if the view has already closed, so a second close does nothing.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape acts as a click on Close.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
