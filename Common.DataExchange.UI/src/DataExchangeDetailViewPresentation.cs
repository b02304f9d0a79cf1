/*
 * Shows two linked read-only lists from a dashboard model: data exchange events, and the tables
 * recorded for each event. The constructor wires current-row handlers on both BindingSources,
 * registers a modal "EventData" region backed by its own form, and then binds the model's Events
 * and Tables tables. Picking an event filters the table list to that event's sequence. Picking a
 * table records the table name, event name and sequence, which ShowDataExchangeEventData later
 * passes to a DataExchangeEventData view shown in the modal region.
 */
using System;
using VeldeBex.Core;
using Common.Types;
using Common.Types.DataExchangeDashboard;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Microsoft.Practices.Unity;
using System.Transactions;
using VeldeBex;
using C1.Win.C1FlexGrid.Util;
using VeldeBex.Windows.Forms.Composite;
using Common.DataExchange.UI;


namespace Common.DataExchange.UI
{
    public class DataExchangeDetailViewPresentation : PresentationModelBase
    {
        IDataExchangeDashboardModel _dataExchangeDashBoardModel;
        /// <summary>
        /// Master list bound to the model's Events table; its current row drives the filter on the
        /// table list.
        /// </summary>
        private BindingSource _dataExchangeEventListBindingSource;
        private BindingSource _dataExchangeTableListBindingSource;
        /// <summary>
        /// Selection state is filled only by the two CurrentChanged handlers and is read by
        /// ShowDataExchangeEventData.
        /// </summary>
        private String _selectedEvent;
        private String _selectedTable;
        private Int32 _selectedEventSequence;
        private Form eventData;
               
        public DataExchangeDetailViewPresentation(IDataExchangeDashboardModel DataExchangeDashBoardModel)
        {
            _dataExchangeDashBoardModel = DataExchangeDashBoardModel;
            DisplayName = "Data Exchange Detail View";
            _dataExchangeEventListBindingSource = new BindingSource();
            // The handlers are attached before BindToDomainModels runs, so row changes from
            // binding onward reach them.
            _dataExchangeEventListBindingSource.CurrentChanged += new EventHandler(_dataExchangeEventListBindingSource_CurrentChanged);
            _dataExchangeTableListBindingSource = new BindingSource();
            _dataExchangeTableListBindingSource.CurrentChanged += new EventHandler(_dataExchangeTableListBindingSource_CurrentChanged);

            eventData = new Form();
            eventData.StartPosition = FormStartPosition.CenterScreen;
            // OnDispose unregisters this region name, which ties the region to this instance's
            // lifetime.
            RegionManager.Instance.RegisterRegion("EventData", eventData);
            RegionManager.Instance.GetRegion("EventData").AddBehavior(
                    RegionBehaviorFactory.CreateWindowModalBehavior(true));

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Removing with a new delegate works because delegates compare equal on target and
            // method.
            _dataExchangeEventListBindingSource.CurrentChanged -= new EventHandler(_dataExchangeEventListBindingSource_CurrentChanged);
            _dataExchangeEventListBindingSource = null;
            _dataExchangeTableListBindingSource.CurrentChanged -= new EventHandler(_dataExchangeTableListBindingSource_CurrentChanged);
            _dataExchangeTableListBindingSource = null;

            UnbindFromDomainModels();

            RegionManager.Instance.UnregisterRegion("EventData");
            
            base.OnDispose();
        }

        #region Accessors

        public BindingSource EventList
        {
            get { return _dataExchangeEventListBindingSource; }
        }

        public BindingSource TableList
        {
            get { return _dataExchangeTableListBindingSource; }
        }

        #endregion        

        #region Presentation Model Exceptions

       public override Boolean IsDirty
        {
            get
            {
                // The view is read-only and never reports unsaved changes; the setter still stores
                // the value in the base, but this getter ignores it.
                return false;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #endregion

        public void LoadDXEvents(Int32 dxId, String dxType)
        {
            _dataExchangeDashBoardModel.LoadDXEvents(dxId,dxType);
            // Tells bound views to refresh after the model has reloaded its events for the given
            // exchange.
            OnDataBindingChanged();
        }

        public void ShowDataExchangeEventData()
        {
            DataExchangeEventData eventDataView;
            // Both fields start null, so nothing opens until a table row has been current; picking
            // an event alone sets no table.
            if (String.IsNullOrEmpty(_selectedTable) || String.IsNullOrEmpty(_selectedEvent))
                return;
            else
            {
                // The event sequence and table name are supplied as constructor parameters of the
                // resolved view.
                eventDataView = Unity.Instance.Resolve<DataExchangeEventData>(new ParameterOverride("eventSequence", _selectedEventSequence), new ParameterOverride("tableName", _selectedTable));
                // The view is added under the name EventDataView only if the region does not
                // already hold one.
                if (!RegionManager.Instance.GetRegion("EventData").ContainsView("EventDataView"))
                {
                    RegionManager.Instance.GetRegion("EventData").AddView(eventDataView, "EventDataView");
                }
                RegionManager.Instance.GetRegion("EventData").ShowView("EventDataView");
            }
        }

        protected override void BindToDomainModels()
        {
            // With no model the binding sources keep no data source and both lists stay empty.
            if (_dataExchangeDashBoardModel == null)
                return;

            // Extended properties are stored on the tables themselves so grids bound to them can
            // read display settings.
            Utilities.AddTableProperty(_dataExchangeDashBoardModel.Events, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_dataExchangeDashBoardModel.Events, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_dataExchangeDashBoardModel.Tables, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_dataExchangeDashBoardModel.Tables, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_dataExchangeDashBoardModel.Events, ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_dataExchangeDashBoardModel.Tables, ExtendedTableProperties.FilterStyle, 'D');
            // Hides the XML file name columns and the table list's event name, but keeps the event
            // sequence visible there.
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Events.XMLFileNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Tables.EventNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Tables.XMLFileNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Tables.EventSequenceColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Events.EventNameColumn, ExtendedColumnProperties.Caption, "Event name");
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Events.EventSequenceColumn, ExtendedColumnProperties.Caption, "Event sequence");
            Utilities.AddColumnProperty(_dataExchangeDashBoardModel.Tables.TableNameColumn, ExtendedColumnProperties.Caption, "Table name");


            // Events feeds the master list and Tables the filtered detail list.
            _dataExchangeEventListBindingSource.DataSource = _dataExchangeDashBoardModel.Events;
            _dataExchangeTableListBindingSource.DataSource = _dataExchangeDashBoardModel.Tables;

            // Other components can resolve this model by that name; the external lifetime manager
            // leaves disposal to this presentation.
            Unity.Instance.RegisterInstance<IDataExchangeDashboardModel>("CurrentDataExchangeDashboardModelForDetailView",_dataExchangeDashBoardModel,new ExternallyControlledLifetimeManager());   
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void _dataExchangeEventListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, so there is no row to read.
            if (_dataExchangeEventListBindingSource.Current == null)
                return;

            DataRow DxRow;
            DxRow = ((DataRowView)_dataExchangeEventListBindingSource.Current).Row;
            // DBNull-safe reads fall back to an empty string and 0.
            _selectedEvent = DBValueToCLRConverter.ToString(DxRow["EventName"], String.Empty);
            _selectedEventSequence = DBValueToCLRConverter.ToInt(DxRow["EventSequence"], 0);
            // For event sequence 7 the filter becomes EventSequence ='7', leaving only that
            // event's tables.
            _dataExchangeTableListBindingSource.Filter = "EventSequence ='" + _selectedEventSequence + "'";
        }

        private void _dataExchangeTableListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_dataExchangeTableListBindingSource.Current == null)
                return;

            DataRow DxRow;
            DxRow = ((DataRowView)_dataExchangeTableListBindingSource.Current).Row;
            _selectedTable = DBValueToCLRConverter.ToString(DxRow["TableName"], String.Empty);
            // Event name and sequence are taken again from the table row, so the shown data
            // follows the chosen table.
            _selectedEvent = DBValueToCLRConverter.ToString(DxRow["EventName"], String.Empty);
            _selectedEventSequence = DBValueToCLRConverter.ToInt(DxRow["EventSequence"], 0);
        }

    }
}
