/*
 * Backs the settlement list screen. It reads the "SettlementList" list configuration, fetches
 * settlement rows through the settlement model the first time List is read, and exposes them
 * through one BindingSource whose current row sets the selected id, date and settled flag. Add and
 * Edit open the shared "SettlementView" in the root window, and ViewAuditData shows a modal dialog
 * for the selected row. Broker events keep the data current: an added or updated settlement is
 * fetched on its own and merged by primary key, and a filter change reloads the whole table.
 * OnDispose removes the subscriptions and disposes the filter presenter and the model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NPOS.Types.Settlement;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Types.Lists;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using IXLEDEX.Settlement.Business;
using IXLEDEX.Settlement.UI.Presenter;
using System.Collections.Generic;

namespace IXLEDEX.Settlement.UI.Presentation
{
    /// <summary>
    /// A presentation model listing settlements and allowing a user to open them.
    /// </summary>
    public class SettlementListPresentation : PresentationModelBase
    {
        #region Fields

        /// <summary>
        /// Set by the constructor and cleared by UnbindFromDomainModels, so it is null after
        /// disposal.
        /// </summary>
        private ISettlementModel _settlementModel;
        /// <summary>
        /// Stays null until List is first read, which is how List knows it still has to load.
        /// </summary>
        private DataSet _settlementList;
        private BindingSource _settlementListBindingSource;
        /// <summary>
        /// Zero means no row has been selected yet, and Edit does nothing while it is zero or less.
        /// </summary>
        private int _selectedPOSStlmId;
        private DateTime _selectedStlmFor;
        /// <summary>
        /// Loaded in BindToDomainModels; supplies the columns, default criteria, sort order and
        /// per-column display settings used by every fetch.
        /// </summary>
        private ConfiguredList listConfig;
        FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        /// <summary>
        /// Drives ViewAuditDataEnabled, so the audit button is only enabled for rows whose status
        /// reads as settled.
        /// </summary>
        private bool _isSelectedSettlementSettled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SettlementListPresentation"/> class.
        /// </summary>
        public SettlementListPresentation(ISettlementModel settlementModel)
        {
            _settlementModel = settlementModel;
            DisplayName = "Settlement";

            _settlementListBindingSource = new BindingSource();
            // Each move of the grid's current row refreshes the cached selection through this
            // handler.
            _settlementListBindingSource.CurrentChanged += new EventHandler(_settlementListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber("SettlementAdded",
                new EventHandler<GlobalEventArgs>(HandleSettlementAdded));

            ApplicationEventBroker.Instance.RegisterSubscriber("SettlementUpdated",
                new EventHandler<GlobalEventArgs>(HandleSettlementUpdated));

            // Filter changes arrive as broker events, and HandleFilterCriteriaChanged ignores any
            // whose list short code is not "SettlementList".
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged",
                new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("SettlementList");

            // Must run before List is read, because List and every handler depend on listConfig.
            BindToDomainModels();
        }

        #endregion

        #region Dispose

        protected override void OnDispose()
        {
            // The filter UI is disposed first because NewFilterCriteria added it to a caller's
            // panel.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            _settlementListBindingSource.CurrentChanged -= new EventHandler(_settlementListBindingSource_CurrentChanged);
            _settlementListBindingSource = null;

            // The handler is passed as a new delegate to the same method on this instance, which a
            // delegate equality check treats as equal to the one registered.
            ApplicationEventBroker.Instance.UnregisterSubscriber("SettlementAdded",
                new EventHandler<GlobalEventArgs>(HandleSettlementAdded));

            ApplicationEventBroker.Instance.UnregisterSubscriber("SettlementUpdated",
                new EventHandler<GlobalEventArgs>(HandleSettlementUpdated));

            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged",
                new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            UnbindFromDomainModels();

            base.OnDispose();
            base.OnDispose();//This should be the last statement.
        }

        #endregion
        #region Property List
        /// <summary>
        /// Retrieve all settlements.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_settlementList == null)
                {
                    // The first read loads with the configured default criteria.
                    // OnDataBindingChanged then lets bound views pick up the new data source.
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _settlementListBindingSource;
            }
        }
        #endregion

        #region Public Properties
        public int SelectedPOSStlmId
        {
            get { return _selectedPOSStlmId; }
        }

        #endregion

        #region Action methods

        public void Add()
        {
            string quitReason;
            // When adding is not allowed, the model supplies the reason, which is shown to the
            // user before stopping.
            if (!_settlementModel.CanAdd(out quitReason))
            {
                WindowsHelper.ShowMessage(quitReason, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            UserAction action = new UserAction(UserActions.Create, null);
            ViewPart vp = (ViewPart)Unity.Instance.Resolve<SettlementUI>(new ParameterOverride("action", action));
            // The view is only added when the region does not already hold "SettlementView". If it
            // does, the existing view is shown and the newly resolved one is not added.
            if (!(RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("SettlementView")))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(vp, "SettlementView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("SettlementView");
        }

        public void Edit()
        {
            if (_selectedPOSStlmId <= 0) return;

            // Builds a filter string that picks one settlement. For example, a selected id of 42
            // gives "POSStlmId = 42" in a Modify action.
            FilterCriteria criteria = new FilterCriteria(string.Format("POSStlmId = {0}", _selectedPOSStlmId));
            UserAction action = new UserAction(UserActions.Modify, criteria);
            ViewPart vp = (ViewPart)Unity.Instance.Resolve<SettlementUI>(new ParameterOverride("action", action));
            if (!(RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("SettlementView")))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(vp, "SettlementView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("SettlementView");
        }

        public void NewFilterCriteria(Panel panel)
        {
            // Loads the filter builder and docks its control on the left of the panel the caller
            // passes in.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        #endregion
    
        #region Action Settlement Audit Data
        
        public void ViewAuditData()
        {           
            // Fetches the audit rows for the current selection. An empty table stops here with a
            // message instead of opening an empty dialog.
            SettlementCollection.AuditdataDataTable settelementAuditData = _settlementModel.ViewAuditData(_selectedPOSStlmId);

            if (settelementAuditData.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage("No Audit data is found for the selected settlement.\n\nPossible Reason: The settlement was done before TORDARIX POS version 1.112.0 update.", MessageBoxIcon.Hand);
                return;
            }

            ViewAuditDataPresenter presenter = new ViewAuditDataPresenter(settelementAuditData,_selectedStlmFor);
            Form frm = WindowsHelper.LoadControlInForm(presenter.UI,"View Audit Data",true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;        
            frm.ShowDialog();
            // Detaches the presenter's control before the form is disposed, because disposing a
            // form also disposes its child controls.
            WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
            frm.Dispose();

            presenter.Dispose();
        }
        #endregion

        #region Property Add Enabled
        public bool AddEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(SettlementModel));
            }
        }
        #endregion

        #region  GetEditButtonText
        public string EditButtonText
        {
            get
            {
                // The same Edit action serves users without edit rights, so only the caption
                // changes. The ampersand sets the Alt-key mnemonic.
                return (AuthorizationRules.CanEditObject(typeof(SettlementModel)) ? "&Edit" : "&View");
            }
        }
        #endregion       
        #region Property ViewAuditData Button Enabled
        public bool ViewAuditDataEnabled
        {
            get
            {
                return _isSelectedSettlementSettled;                
            }
        }
        #endregion
        #region Helper Methods

        protected override void BindToDomainModels()
        {
            if (_settlementModel == null) return;

            // Uses the same short code as the filter presenter and the check in
            // HandleFilterCriteriaChanged, so config, filters and events all refer to one list.
            listConfig = BusinessListConfigReader.GetListConfiguration("SettlementList");
        }

        protected override void UnbindFromDomainModels()
        {
            // The guard makes a second call do nothing once the model has been disposed and
            // cleared.
            if (_settlementModel == null) return;
            _settlementModel.Dispose();
            _settlementModel = null;
        }

        #endregion

        #region Event Handlers

        private void _settlementListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // With no current row, for example after an empty load, the previous selection values
            // are kept.
            if (_settlementListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_settlementListBindingSource.Current).Row;

                // The id falls back to 0 when the cell cannot be converted, and the date falls
                // back to the current time.
                _selectedPOSStlmId = DBValueToCLRConverter.ToInt(row["POSStlmId"], 0);
                _selectedStlmFor = DBValueToCLRConverter.ToDateTime(row["StlmFor"], DateTime.Now);
                // Upper-casing makes the match case-insensitive, so "Settled" and "settled" both
                // count as settled.
                _isSelectedSettlementSettled = DBValueToCLRConverter.ToString(row["StatusDisplay"], "").ToUpper() == "SETTLED" ? true : false;
                // Raised so that bindings on the selected id and on the audit button's enabled
                // state refresh. No notification is raised for the date.
                OnPropertyChanged("SelectedPOSStlmId");
                OnPropertyChanged("ViewAuditDataEnabled");
            }
        }

        private void HandleSettlementAdded(object sender, GlobalEventArgs e)
        {
            int result;
            // The event data carries the settlement id as text. Data that does not parse as an
            // integer is ignored.
            if (Int32.TryParse(e.EventData.ToString(), out result))
            {
                FilterCriteria filterNewItem = new FilterCriteria(string.Format("POSStlmId = {0}", result));
                DataSet dsModifiedOrNewItem = _settlementModel.GetList(listConfig.Columns, filterNewItem, listConfig.SortOrder);
                // Expects List to have loaded the table already. Because PrepareList set POSStlmId
                // as the primary key, Merge updates a matching row or adds a new one instead of
                // duplicating it.
                _settlementList.Tables[0].Merge(dsModifiedOrNewItem.Tables[0]);

                int position = _settlementListBindingSource.Find("POSStlmId", result);
                // Moves the selection to the new row, which fires CurrentChanged and updates the
                // selected id.
                _settlementListBindingSource.Position = position;
            }
        }

        private void HandleSettlementUpdated(object sender, GlobalEventArgs e)
        {
            int result;
            if (Int32.TryParse(e.EventData.ToString(), out result))
            {
                FilterCriteria filterNewItem = new FilterCriteria(string.Format("POSStlmId = {0}", result));
                DataSet dsModifiedOrNewItem = _settlementModel.GetList(listConfig.Columns, filterNewItem, listConfig.SortOrder);
                // Unlike the add handler, this leaves the current position unchanged.
                _settlementList.Tables[0].Merge(dsModifiedOrNewItem.Tables[0]);
            }
        }

        private void PrepareList(FilterCriteria criteria)
        {
            // A null criteria falls back to the configuration's default criteria.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _settlementList = _settlementModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _settlementList = _settlementModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Attaches the caption, format, width and checkbox settings from the list
            // configuration to each column as extended properties. Only checkbox columns get
            // ForceBoolean.
            foreach (DataColumn col in _settlementList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName)) Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
            }
            Utilities.AddTableProperty(_settlementList.Tables[0], ExtendedTableProperties.FilterStyle, 'D'); //filter display type
            Utilities.AddTableProperty(_settlementList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The primary key is needed for the merges in the add and update handlers and for Find
            // in HandleSettlementAdded.
            Utilities.SetPrimaryKey(_settlementList.Tables[0], "POSStlmId");
            // Rebinding replaces the whole list, so the current row is reset and CurrentChanged
            // may fire.
            _settlementListBindingSource.DataSource = _settlementList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo info = (ListFilterInfo)e.EventData;
            if (info.ListShortCode == "SettlementList")
            {
                // Rebuilds the table from the new criteria, then writes the row count back into
                // the shared event data object so the publisher can read it.
                PrepareList(new FilterCriteria(info.FilterCriteria));
                //update record count
                info.RecordCount = _settlementList.Tables[0].Rows.Count;
            }
        }

        #endregion
    }
}
