/*
 * Presents the settlement list to a WinForms view: it loads rows from the settlement model using
 * the "SettlementList" list configuration, exposes them through a BindingSource, and tracks the
 * POSStlmId of the current row. The list configuration is read in the constructor, but rows are
 * fetched only the first time List is read. Broker events for added or updated settlements
 * re-query that one settlement and merge it into the loaded table by primary key. Add and Edit
 * resolve a SettlementUI view part and show it under one shared view name in the root window
 * region.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using NPOS.Types;
using IXLEDEX.Common;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;

namespace IXLEDEX.Settlement.UI.WinForm.Presentation
{
    public class SettlementListPresentation : PresentationModelBase
    {
        #region Private Members

        private NPOS.Types.Settlement.ISettlementModel _settlementModel;
        /// <summary>
        /// Stays null until List is first read; both broker handlers check it, so events that
        /// arrive before then are ignored.
        /// </summary>
        private DataSet _settlementList;
        private BindingSource _settlementListBindingSource;
        /// <summary>
        /// Stays 0 until a row becomes current; Edit treats any value of 0 or less as no selection.
        /// </summary>
        private int _selectedPOSStlmId;
        /// <summary>
        /// Read once by BindToDomainModels in the constructor; PrepareList and both broker handlers
        /// take their columns, criteria and sort order from it.
        /// </summary>
        private ConfiguredList listConfig;
        #endregion

        #region Constructor

        #region Constructor
        public SettlementListPresentation(NPOS.Types.Settlement.ISettlementModel settlementModel)
        {
            _settlementModel = settlementModel;
            DisplayName = "Settlement";
            _settlementListBindingSource = new BindingSource();
            // The handler is attached before any data source is set, so the first row that becomes
            // current already updates the selected id.
            _settlementListBindingSource.CurrentChanged += new EventHandler(_settlementListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("SettlementAdded", HandleSettlementAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("SettlementUpdated", HandleSettlementUpdated);
            // This has to run last, because it fills listConfig, which the List getter needs
            // later.
            BindToDomainModels();
        }
        #endregion
        #endregion

        #region Overrides

        #region OnDispose()
        protected override void OnDispose()
        {
            // Broker subscriptions are removed before the model is disposed and set to null,
            // because the handlers call into the model.
            _settlementListBindingSource.CurrentChanged -= new EventHandler(_settlementListBindingSource_CurrentChanged);
            _settlementListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("SettlementAdded", HandleSettlementAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("SettlementUpdated", HandleSettlementUpdated);
            UnbindFromDomainModels();
            base.OnDispose();
            base.OnDispose();
        }
        #endregion

        #endregion

        #region Public Methods

        #region List
        public BindingSource List
        {
            get
            {
                // The first read runs the query and raises the binding-changed notification; every
                // later read returns the same BindingSource, now filled, with no new query.
                if (_settlementList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _settlementListBindingSource;
            }
        }
        #endregion

        #region SelectedPOSStlmId
        public int SelectedPOSStlmId
        {
            get
            {
                return _selectedPOSStlmId;
            }
        }
        #endregion

        #region Add
        public void Add()
        {
            // check business rule authorization
            string message = "";
            // The business rule gives both the decision and the text shown to the user when the
            // answer is no.
            bool authorized = _settlementModel.CanAdd(out message);

            // notify the user that he/she is not authorized
            if (!authorized)
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            // create the specific action for this view part
            UserAction action = new UserAction(UserActions.Add, null);
            // resolve the view part
            ViewPart vp =
              Unity.Instance.Resolve<SettlementUI>(new ParameterOverride("action", action));

            // see if this view already exists
            // if so, just select it, otherwise add it
            if (!VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("SettlementView"))
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(vp, "SettlementView");

            // If a SettlementView is already in the region, the view part resolved above is not
            // added; the existing one is shown instead.
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("SettlementView");
        }
        #endregion

        #region Edit
        public void Edit()
        {
            // make sure that something is selected
            if (_selectedPOSStlmId <= 0)
                return;
            // create new filtercriteria item
            FilterCriteria fc = new FilterCriteria("POSStlmId = " + _selectedPOSStlmId);

            // create the specific action for this view part
            UserAction action = new UserAction(UserActions.Edit, fc);
            // resolve the view part
            ViewPart vp =
              Unity.Instance.Resolve<SettlementUI>(new ParameterOverride("action", action));

            // see if this view already exists
            // if so, just select it, otherwise add it
            if (!VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("SettlementView"))
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(vp, "SettlementView");

            // As in Add, an open SettlementView is reused, so the newly resolved view part with
            // this filter is only used when no such view exists yet.
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("SettlementView");
        }
        #endregion

        #region AddEnabled
        public bool AddEnabled
        {
            get
            {
                // Checks create rights on the business model type itself, not on the injected
                // model instance.
                return
                    AuthorizationRules.CanCreateObject(typeof(IXLEDEX.Settlement.Business.SettlementModel));
            }
        }
        #endregion

        #region EditButtonText
        public String EditButtonText
        {
            get
            {
                // The ampersand marks the access key, so the button answers Alt+E when editing is
                // allowed and Alt+V otherwise.
                return
                  AuthorizationRules.CanEditObject(typeof(IXLEDEX.Settlement.Business.SettlementModel)) ? "&Edit" : "&View";
            }
        }
        #endregion

        #endregion

        #region Protected Methods

        #region BindToDomainModels()
        protected override void BindToDomainModels()
        {
            // With no model there is nothing to query, so listConfig is left unset.
            if (_settlementModel == null)
                return;
            // get configured list
            listConfig = BusinessListConfigReader.GetListConfiguration("SettlementList");
        }
        #endregion

        #region UnbindFromDomainModels()
        protected override void UnbindFromDomainModels()
        {
            if (_settlementModel == null)
                return;
            // The presenter owns the model and disposes it; setting the field to null stops a
            // second dispose.
            _settlementModel.Dispose();
            _settlementModel = null;
        }
        #endregion

        #endregion

        #region Private Event Handlers

        #region _settlementListBindingSource_CurrentChanged()
        private void _settlementListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, and then the previous selection is kept.
            if (_settlementListBindingSource.Current != null)
            {
                // create a datarow from the current row
                DataRow dr = ((DataRowView)_settlementListBindingSource.Current).Row;

                // use the row to set the selected Settlement
                _selectedPOSStlmId = DBValueToCLRConverter.ToInt(dr["POSStlmId"], 0);
                // Raised on every current-row change, even when the id stays the same, so bound
                // controls always refresh.
                OnPropertyChanged("SelectedPOSStlmId");
            }
        }
        #endregion

        #region HandleSettlementAdded()
        private void HandleSettlementAdded(object sender, GlobalEventArgs e)
        {
            int id;
            // EventData is parsed from its string form; a value that is not an integer is ignored.
            if (_settlementList != null && int.TryParse(e.EventData.ToString(), out id))
            {
                // create filtercriteria
                FilterCriteria fc = new FilterCriteria("POSStlmId = " + id);
                DataSet ds = _settlementModel.GetList(listConfig.Columns,
                                          fc,
                                          listConfig.SortOrder);
                // Merge relies on the primary key set in PrepareList, so a settlement already in
                // the list is updated in place. Nothing is merged until the list has been loaded.
                _settlementList.Tables[0].Merge(ds.Tables[0]);
                // Moves the grid to the added or updated row so the user sees it after the view
                // that saved it closes.
                int pos = _settlementListBindingSource.Find("POSStlmId", id);
                _settlementListBindingSource.Position = pos;
            }
        }
        #endregion

        #region HandleSettlementUpdated()
        private void HandleSettlementUpdated(object sender, GlobalEventArgs e)
        {
            int id;
            if (_settlementList != null && int.TryParse(e.EventData.ToString(), out id))
            {
                // create filtercriteria
                FilterCriteria fc = new FilterCriteria("POSStlmId = " + id);
                DataSet ds = _settlementModel.GetList(listConfig.Columns,
                                          fc,
                                          listConfig.SortOrder);
                // Updates the matching row in place through the key set in PrepareList; unlike the
                // added case, the current position is left where it was.
                _settlementList.Tables[0].Merge(ds.Tables[0]);
            }
        }
        #endregion

        #endregion

        #region Private Methods

        #region PrepareList()
        private void PrepareList()
        {
            // Runs with the configured criteria, so the list holds only the rows that the
            // "SettlementList" configuration selects.
            _settlementList = _settlementModel.GetList(listConfig.Columns,
                                      listConfig.Criteria,
                                      listConfig.SortOrder);

            // Each column gets its caption, format and width from the list configuration as
            // extended properties that the bound grid can read.
            foreach (DataColumn dc in _settlementList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                // Only columns set up as checkbox format are forced to boolean; the rest keep
                // their data type.
                if (listConfig.IsCheckboxFormat(dc.ColumnName))
                    Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }
            Utilities.AddTableProperty(_settlementList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The table is marked read-only for display, and changes are made through the
            // SettlementUI view instead.
            Utilities.AddTableProperty(_settlementList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The key is needed by both broker handlers, whose Merge calls match incoming rows to
            // existing ones by POSStlmId.
            Utilities.SetPrimaryKey(_settlementList.Tables[0], "POSStlmId");
            // The data source is bound only after the table is fully set up, so the view never
            // sees a table without its properties.
            _settlementListBindingSource.DataSource = _settlementList.Tables[0];
        }
        #endregion

        #endregion
    }
}
