/*
 * Shows a read-only grid of POS bills and opens the selected bill for editing. The constructor
 * reads the list configuration and wires up a BindingSource, but no data loads until List is first
 * read. That first read builds the DataSet, adds caption, format and width settings to its columns
 * from the configuration, keys the table by POSBillId and binds it. Moving the current row updates
 * SelectedId, which Edit uses to open a bill view filtered to that id. A global "BillUpdated"
 * event refetches just that one bill and merges it into the loaded table, so the grid updates
 * without a full reload.
 */
using System;
using System.Collections.Generic;

using NPOS.Types.POSBillModification;
using System.Data;
using System.Windows.Forms;
using IXLEDEX.POSBillModification.UI.WinForm.Presentation;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex;

namespace IXLEDEX.POSBillModification.UI.WinForm.Presentation
{
    public class POSBillMoficationListPresentation : VeldeBex.Core.PresentationModelBase
    {
        private IPOSBillModificationModel _posBillModificationModel;
        private DataSet _posBillList;
        private BindingSource _posBillListBindingSource;
        private int _selectedId;
        private ConfiguredList listConfig;
        public POSBillMoficationListPresentation(IPOSBillModificationModel posBillModificationModel)
        {
            _posBillModificationModel = posBillModificationModel;
            DisplayName = "Bill Modification";

            // The subscription is made before any data exists; HandleBillUpdated ignores events
            // until List has loaded the table.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("BillUpdated", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleBillUpdated));
            _posBillListBindingSource = new BindingSource();
            _posBillListBindingSource.CurrentChanged += new EventHandler(_posBillListBindingSource_CurrentChanged);
            // Fills listConfig, which both PrepareList and HandleBillUpdated read.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // The handler and the broker subscription are removed before the model is disposed, so
            // events arriving during teardown no longer reach this presenter.
            _posBillListBindingSource.CurrentChanged -= new EventHandler(_posBillListBindingSource_CurrentChanged);
            _posBillListBindingSource = null;
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("BillUpdated", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleBillUpdated));
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // On the first read this queries the model and raises OnDataBindingChanged so
                // bound views pick up the source; later reads return the same BindingSource.
                if (_posBillList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }

                return _posBillListBindingSource;
            }
        }

        public int SelectedId
        {
            get {
                return _selectedId;
            }
        }

        public void Edit()
        {
            // A value of zero or less means no row has been made current yet, or the row's
            // POSBillId fell back to the converter default of 0.
            if (_selectedId <= 0)
                return;

            VeldeBex.Core.FilterCriteria filter = new VeldeBex.Core.FilterCriteria("POSBillId = " + _selectedId);
            VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Edit, filter);
            // Resolves the bill view from the container, overriding its action parameter with an
            // Edit action filtered to the selected bill, then adds and shows it in the root window
            // region as POSBillView.
            VeldeBex.Windows.Forms.Composite.ViewPart view = VeldeBex.Unity.Instance.Resolve<UnsettledPOSBillUI>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(view, "POSBillView");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("POSBillView");
        }

        public string EditButtonText
        {
            get
            {
                // The ampersand marks the WinForms access key; users without edit rights on the
                // model type see View instead.
                return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(IXLEDEX.POSBillModification.Business.POSBillModificationModel)) == true ? "&Edit" : "&View";
            }
        }

        protected override void BindToDomainModels()
        {
            if (_posBillModificationModel == null)
                return;
            listConfig = BusinessListConfigReader.GetListConfiguration("POSBillList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_posBillModificationModel == null)
                return;

            // The presenter owns the model and disposes it; once the field is null, both binding
            // methods return early.
            _posBillModificationModel.Dispose();
            _posBillModificationModel = null;
        }

        #region Event Handlers

        private void _posBillListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; SelectedId then keeps its previous value.
            if (_posBillListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_posBillListBindingSource.Current).Row;
                _selectedId = VeldeBex.DBValueToCLRConverter.ToInt(row["POSBillId"], 0);
                OnPropertyChanged("SelectedId");
            }
        }

        private void HandleBillUpdated(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            int billId;

            // The event data must parse as an int, for example "42" refetches bill 42; events
            // before the first load are dropped, since that load reads current data anyway.
            if (_posBillList != null && int.TryParse(e.EventData.ToString(), out billId) == true)
            {
                VeldeBex.Core.FilterCriteria filterByBillId = new VeldeBex.Core.FilterCriteria("POSBillId = " + billId);
                DataSet newDataTable = _posBillModificationModel.GetList(listConfig.Columns, filterByBillId, null);

                // PrepareList set POSBillId as the primary key, so Merge updates the row with the
                // matching id instead of adding a duplicate; an id not yet in the table is
                // appended.
                _posBillList.Tables[0].Merge(newDataTable.Tables[0]);
            }
        }

        private void PrepareList()
        {
            // Only the first table of the returned DataSet is used here and in the merge.
            _posBillList = _posBillModificationModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn column in _posBillList.Tables[0].Columns)
            {
                VeldeBex.Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName) == true)
                    VeldeBex.Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                VeldeBex.Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            VeldeBex.Utilities.AddTableProperty(_posBillList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            VeldeBex.Utilities.AddTableProperty(_posBillList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The key must exist before any BillUpdated merge so that rows are matched by id.
            VeldeBex.Utilities.SetPrimaryKey(_posBillList.Tables[0], "POSBillId");

            // DataSource is assigned last, so CurrentChanged first fires against a table that is
            // already configured and keyed.
            _posBillListBindingSource.DataSource = _posBillList.Tables[0];
        }
        #endregion
    }
}
