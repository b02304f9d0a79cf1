/*
 * Shows in a grid the rows of one table for one data exchange event. The constructor builds a grid
 * that fills the view and a Close button, and subscribes to the presentation's binding change.
 * Showing asks the presentation to load the rows for the given event sequence and table name, and
 * each binding change rebinds the grid to the presentation's row list. Closing unsubscribes,
 * clears the bindings and disposes the presentation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Common.DataExchange.UI.Presentation;

namespace Common.DataExchange.UI
{
    /// <summary>
    /// Read-only view of one table's rows for one data exchange event.
    /// </summary>
    public class DataExchangeEventData : ViewPart
    {
        private DataExchangeEventDataPresentation _pmodel;
        private readonly int _eventSequence;
        private readonly string _tableName;
        private VeldeBexFlexGrid flexData;
        private VeldeBexC1Button btnClose;

        public DataExchangeEventData(DataExchangeEventDataPresentation pmodel, int eventSequence, string tableName)
        {
            _pmodel = pmodel;
            _eventSequence = eventSequence;
            _tableName = tableName;
            flexData = new VeldeBexFlexGrid();
            flexData.Dock = DockStyle.Fill;
            // A button with a DialogResult closes the window; the view leaves the region with it.
            btnClose = new VeldeBexC1Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            CancelButton = btnClose;
            Controls.Add(flexData);
            Controls.Add(btnClose);
            Size = new Size(640, 360);
            Name = _pmodel.DisplayName;
            // Subscribed in the constructor, before Showing, so that a binding change raised while
            // the rows load reaches the grid.
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            flexData.SetDataBinding(_pmodel.EventDataList, "");
        }

        protected override void ViewPart_Showing()
        {
            _pmodel.LoadData(_eventSequence, _tableName);
        }

        protected override void ViewPart_Closing()
        {
            // Closing twice does nothing the second time, because the first close sets the
            // presentation to null after disposing it.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
