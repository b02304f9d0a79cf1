/*
 * Presents the stock audit count list and keeps it in sync with changes made elsewhere. The `List`
 * getter loads the rows on first read, tags the columns for display and binds them to a
 * `BindingSource`. Moving the current row updates `SelectedAuditCountId`, which `Edit` and
 * `Delete` use to build their filters. The instance subscribes to broker events for added,
 * updated, closed and deleted counts. For added, updated and closed counts it re-queries that
 * single row and merges it into the loaded table; for a deletion it removes the row. Disposing
 * unregisters these handlers and disposes the domain model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;
using IXLEDEX.StockAudit.Business;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    public class AuditCountListPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Attributes
        /// <summary>
        /// Domain model that serves list queries and deletes; `UnbindFromDomainModels` disposes it
        /// and sets it to null.
        /// </summary>
        private IStockAuditCount _stockAuditCountModel;
        /// <summary>
        /// Stays null until `List` is first read; `List` and the broker handlers treat null as "not
        /// loaded yet".
        /// </summary>
        private DataSet _stockAuditCountList;
        private BindingSource _stockAuditCountListBindingSource;
        /// <summary>
        /// Set from the current grid row, or 0 when there is none; `Edit` and `Delete` treat any
        /// value &lt;= 0 as no selection.
        /// </summary>
        private int _selectedAuditCountId;
        /// <summary>
        /// Read in `BindToDomainModels`; it supplies the query columns, criteria, sort order and
        /// per-column display settings used by `PrepareList` and the broker handlers.
        /// </summary>
        private ConfiguredList listConfig;

        #endregion

        #region Events
        public event EventHandler<GlobalEventArgs> AuditCountDeleted;
        #endregion
        #region Properties

        public BindingSource List
        {
            get
            {
				// Lazy load: the first read queries the data, then raises `DataBindingChanged` so
				// the view binds to the filled source; later reads return the same
				// `BindingSource`.
				if (_stockAuditCountList == null)
                {
                    PrepareList();
                    base.OnDataBindingChanged();
                }
                return _stockAuditCountListBindingSource;
            }
        }

        public int SelectedAuditCountId
        {
            get
            {
                return _selectedAuditCountId;
            }
        }

        #endregion

        #region Actions

        public void Add()
        {
            // `AddNew` carries null criteria because no record exists yet.
            UserAction action = new UserAction(VeldeBex.UserActions.AddNew, null);

            // `ParameterOverride` passes the action to the resolved view's constructor parameter
            // named "action".
            ViewPart p = Unity.Instance.Resolve<AuditCountUI>(new ParameterOverride("action", action));
            // The view is added to the root window region under a key and then shown by that same
            // key, so the two strings must match.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(p, "AuditCountView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AuditCountView");
        }

        public void Edit()
        {
            if (_selectedAuditCountId <= 0) return;

            // For a selected id of 42 the filter is "AuditCountId= 42".
            FilterCriteria c = new FilterCriteria("AuditCountId= " + _selectedAuditCountId);
            UserAction action = new UserAction(VeldeBex.UserActions.Edit, c);

            // Editing opens the count items view, not the `AuditCountUI` used by `Add`.
            ViewPart p = Unity.Instance.Resolve<AuditCountItemsUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(p, "AuditCountItemsView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AuditCountItemsView");
        }

        public void Delete()
        {
            if (_selectedAuditCountId <= 0) return;

            // Returns without changes if the user declines the confirmation.
            if (!WindowsHelper.ConfirmDelete())
                return;

            FilterCriteria c = new FilterCriteria("AuditCountId = " + _selectedAuditCountId);
            _stockAuditCountModel.Delete(c);
            // Raised after the model delete with the deleted id; the constructor registers this
            // event as the broker publisher for `AuditCountDeleted`.
            OnAuditCountDeleted(this, new GlobalEventArgs(_selectedAuditCountId));

        }

        #endregion

        #region Constants
        public bool AddEnabled
        {
            get
            {
                // Evaluated on every read, so a change in authorization shows up without
                // rebuilding the presentation.
                return AuthorizationRules.CanCreateObject(typeof(StockAuditCountModel));
            }
        }

        public bool DeleteEnabled
        {
            get
            {
                return AuthorizationRules.CanDeleteObject(typeof(StockAuditCountModel));
            }
        }

        #endregion

        #region Constructors

        public AuditCountListPresentation(IStockAuditCount stockAuditCountModel)
        {
            _stockAuditCountModel = stockAuditCountModel;
            DisplayName = "Cycle Count";

            _stockAuditCountListBindingSource = new BindingSource();
            _stockAuditCountListBindingSource.CurrentChanged += new EventHandler(_stockAuditCountListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber(GlobalEvents.AuditCountAdded.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber(GlobalEvents.AuditCountUpdated.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber(GlobalEvents.AuditCountDeleted.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountDeleted));
            // A closed count is routed to the update handler, which re-reads the row so its
            // changed fields appear in the list.
            ApplicationEventBroker.Instance.RegisterSubscriber(GlobalEvents.AuditCountClosed.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountUpdated));
            // Registers the public `AuditCountDeleted` event, by name, as a broker publisher of
            // the global deletion event.
            ApplicationEventBroker.Instance.RegisterPublisher(GlobalEvents.AuditCountDeleted.ToString(), this, "AuditCountDeleted");
            //propagate the model
            BindToDomainModels();
        }


        #endregion

        #region Binding

        protected override void OnDispose()
        {
            // A new delegate with the same target and method counts as equal, so this removes the
            // handler added in the constructor.
            _stockAuditCountListBindingSource.CurrentChanged -= new EventHandler(_stockAuditCountListBindingSource_CurrentChanged);
            _stockAuditCountListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber(GlobalEvents.AuditCountAdded.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber(GlobalEvents.AuditCountUpdated.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber(GlobalEvents.AuditCountDeleted.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountDeleted));
            ApplicationEventBroker.Instance.UnregisterSubscriber(GlobalEvents.AuditCountClosed.ToString(), new EventHandler<GlobalEventArgs>(HandleAuditCountUpdated));
            ApplicationEventBroker.Instance.UnregisterPublisher(GlobalEvents.AuditCountDeleted.ToString(), this, "AuditCountDeleted");
            // Runs after the broker registrations are removed, so no handler can reach the model
            // once it is disposed.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        protected override void BindToDomainModels()
        {
            if (_stockAuditCountModel == null) return;

            // With a null model `listConfig` stays null, and `PrepareList` and the broker handlers
            // depend on it.
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("AuditCountList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditCountModel == null) return;

            _stockAuditCountModel.Dispose();
            _stockAuditCountModel = null;            
        }

        #endregion

        #region Events
        
        private void _stockAuditCountListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_stockAuditCountListBindingSource.Current != null)
            {
                DataRow currentRow = ((DataRowView)_stockAuditCountListBindingSource.Current).Row;
                // A DB null or missing value in `AuditCountId` yields the 0 fallback, which counts
                // as "no selection".
                _selectedAuditCountId = DBValueToCLRConverter.ToInt(currentRow["AuditCountId"], 0);
                OnPropertyChanged("SelectedAuditCountId");
            }
            else
            {
                _selectedAuditCountId = 0;
                OnPropertyChanged("SelectedAuditCountId");
            }
        }

        #endregion

        #region Global Event Handlers
        private void HandleAuditCountAdded(object sender, GlobalEventArgs e)
        {
            int newAuditCountId;
            // Event data that does not parse as an int is ignored.
            if (int.TryParse(e.EventData.ToString(), out newAuditCountId))
            {
                FilterCriteria c = new FilterCriteria("AuditCountId = " + newAuditCountId);
                // Re-queries only the one count, using the same columns as the list so the merged
                // row's schema matches.
                DataSet ds = _stockAuditCountModel.GetList(listConfig.Columns, c, null);

                // Before List is first read the table is null, and the row is picked up when the
                // list first loads.
                if (_stockAuditCountList != null)
                    _stockAuditCountList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleAuditCountUpdated(object sender, GlobalEventArgs e)
        {
            int newAuditCountId;
            if (int.TryParse(e.EventData.ToString(), out newAuditCountId))
            {
                FilterCriteria c = new FilterCriteria("AuditCountId = " + newAuditCountId);
                DataSet ds = _stockAuditCountModel.GetList(listConfig.Columns, c, null);

                // `Merge` replaces the row with the same `AuditCountId` because `PrepareList` set
                // that column as the primary key; an unknown id is appended.
                if (_stockAuditCountList != null)
                    _stockAuditCountList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleAuditCountDeleted(object sender, GlobalEventArgs e)
        {
            int newAuditCountId;
            if (int.TryParse(e.EventData.ToString(), out newAuditCountId))
            {
                if (_stockAuditCountList == null)
                    return;
                // For id 7 the filter is "AuditCountId= 7"; an id that is not loaded yields an
                // empty array and nothing changes.
                DataRow[] rows = _stockAuditCountList.Tables[0].Select("AuditCountId= " + newAuditCountId);
                if (rows.Length > 0)
                    _stockAuditCountList.Tables[0].Rows.Remove(rows[0]);
            }
        }

        #endregion

        #region Helpers
        private void OnAuditCountDeleted(object sender, GlobalEventArgs e)
        {
            if (AuditCountDeleted != null)
                AuditCountDeleted(sender, e);
        }

        private void PrepareList()
        {
            // Query columns, criteria and sort order all come from the list configuration read at
            // bind time.
            _stockAuditCountList = _stockAuditCountModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn c in _stockAuditCountList.Tables[0].Columns)
            {
                // Attaches the configured caption, format, checkbox flag and width to each
                // returned column as extended properties.
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Caption, listConfig.GetCaption(c.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Format, listConfig.GetFormat(c.ColumnName));

                if (listConfig.IsCheckboxFormat(c.ColumnName))
                    VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.ForceBoolean, true);

                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(c.ColumnName));
            }
            // Table-level properties make the list read-only and set its filter style.
            VeldeBex.Utilities.AddTableProperty(_stockAuditCountList.Tables[0], VeldeBex.ExtendedTableProperties.FilterStyle, 'D');
            VeldeBex.Utilities.AddTableProperty(_stockAuditCountList.Tables[0], VeldeBex.ExtendedTableProperties.ReadOnly, true);
            // The primary key is what allows the broker handlers to update rows with `Merge`
            // instead of duplicating them.
            VeldeBex.Utilities.SetPrimaryKey(_stockAuditCountList.Tables[0], "AuditCountId");

            // The data source is assigned last, after the table has been fully tagged for display.
            _stockAuditCountListBindingSource.DataSource = _stockAuditCountList.Tables[0];
        }
        #endregion
    }
}
