using System;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Common.DataExchange.UI
{
    /// <summary>
    /// The events of one sent or received package and the tables of the current event; View Data
    /// opens the rows of the current table.
    /// </summary>
    public class DataExchangeDetailView : ViewPart
    {
        private DataExchangeDetailViewPresentation _pmodel;
        private readonly int _dxId;
        private readonly string _dxType;
        private VeldeBexFlexGrid flexEvents;
        private VeldeBexFlexGrid flexTables;
        private VeldeBexC1Button btnViewData;
        private VeldeBexC1Button btnClose;

        public DataExchangeDetailView(DataExchangeDetailViewPresentation pmodel, int dxId, string dxType)
        {
            _pmodel = pmodel;
            _dxId = dxId;
            _dxType = dxType;
            flexEvents = new VeldeBexFlexGrid { Name = "flexEvents", Dock = DockStyle.Left, Width = 320 };
            flexTables = new VeldeBexFlexGrid { Name = "flexTables", Dock = DockStyle.Fill };
            btnViewData = new VeldeBexC1Button { Name = "btnViewData", Text = "View Data", Dock = DockStyle.Bottom };
            btnViewData.Click += btnViewData_Click;
            flexTables.DoubleClickActionButton = btnViewData;
            // A button with a DialogResult closes the window; the view leaves the region with it.
            btnClose = new VeldeBexC1Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            CancelButton = btnClose;
            Controls.Add(flexTables);
            Controls.Add(flexEvents);
            Controls.Add(btnViewData);
            Controls.Add(btnClose);
            Size = new Size(720, 420);
            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            flexEvents.SetDataBinding(_pmodel.EventList, "");
            flexTables.SetDataBinding(_pmodel.TableList, "");
            // Mono's binding source raises no CurrentChanged when the first row comes into an empty
            // list (the model adds its rows one by one): a reset hands the presentation its current
            // event and table, which View Data opens.
            _pmodel.EventList.ResetBindings(false);
            _pmodel.TableList.ResetBindings(false);
        }

        protected override void ViewPart_Showing()
        {
            // A package that cannot be read is told in a message; the window opens empty.
            try
            {
                _pmodel.LoadDXEvents(_dxId, _dxType);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void btnViewData_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowDataExchangeEventData();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }
    }
}
