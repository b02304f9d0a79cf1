/*
 * Presents the filterable list of stock audit counts and keeps it in step with edits made in other
 * views. Rows come from the model's GetList using the "AuditCountList" configuration. They are
 * loaded lazily on the first read of List and reach the grid through a BindingSource, whose
 * current row sets the selected id. Add, Edit and Delete use that id to open views or to delete
 * through the model. Broker events for added, updated, closed and deleted counts merge or remove
 * single rows in the cached DataSet, and OnDispose undoes the constructor's subscriptions.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using IXLEDEX.StockAudit.Business;


namespace IXLEDEX.StockAudit.UI.Presentation
{
	public class AuditCountListPresentation : PresentationModelBase
	{
		// Constructors
		public AuditCountListPresentation(NPOS.Types.StockAudit.IStockAuditCount stockAuditCountModel)
		{
			_stockAuditCountModel = stockAuditCountModel;
			DisplayName = "Cycle Count";

			_stockAuditCountListBindingSource = new BindingSource();
			// The handler keeps _selectedAuditCountId in step with the grid's current row, so Edit
			// and Delete act on whichever row the user last moved to.
			_stockAuditCountListBindingSource.CurrentChanged += new EventHandler(_stockAuditCountListBindingSource_CurrentChanged);

			ApplicationEventBroker.Instance.RegisterSubscriber("AuditCountAdded", new EventHandler<GlobalEventArgs>(this.HandleAuditCountAdded));
			ApplicationEventBroker.Instance.RegisterSubscriber("AuditCountUpdated", new EventHandler<GlobalEventArgs>(this.HandleAuditCountUpdated));
			ApplicationEventBroker.Instance.RegisterSubscriber("AuditCountDeleted", new EventHandler<GlobalEventArgs>(this.HandleAuditCountDeleted));
			// A closed count is refreshed through the same handler as an update, which re-reads
			// its row so its columns change in place.
			ApplicationEventBroker.Instance.RegisterSubscriber("AuditCountClosed", new EventHandler<GlobalEventArgs>(this.HandleAuditCountUpdated));
			// This handler only sets a flag; Add reads it after its view returns to decide whether
			// to open the items view for the new count.
			ApplicationEventBroker.Instance.RegisterSubscriber("AuditStartCycleCounting", new EventHandler<GlobalEventArgs>(this.HandleAuditStartCycleCount));
			ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));

			_listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("AuditCountList");

			// This instance publishes its own AuditCountDeleted event under the same broker name
			// it subscribes to above.
			ApplicationEventBroker.Instance.RegisterPublisher("AuditCountDeleted", this, "AuditCountDeleted");
			
			// Only the list configuration is read here; the data itself is not fetched until List
			// is first read.
			BindToDomainModels();
		}

		// Disposer
		protected override void OnDispose()
		{
			// The filter UI is disposed before the presenter that created it.
			_listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
			_listFilterCriteriaBuilderManagerPresenter.Dispose();

			// A new delegate to the same method and target compares equal, so this removes the
			// handler added in the constructor.
			_stockAuditCountListBindingSource.CurrentChanged -= new EventHandler(_stockAuditCountListBindingSource_CurrentChanged);
			_stockAuditCountListBindingSource = null;

			ApplicationEventBroker.Instance.UnregisterSubscriber("AuditCountAdded", new EventHandler<GlobalEventArgs>(this.HandleAuditCountAdded));
			ApplicationEventBroker.Instance.UnregisterSubscriber("AuditCountUpdated", new EventHandler<GlobalEventArgs>(this.HandleAuditCountUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("AuditCountDeleted", new EventHandler<GlobalEventArgs>(this.HandleAuditCountDeleted));
			ApplicationEventBroker.Instance.UnregisterSubscriber("AuditCountClosed", new EventHandler<GlobalEventArgs>(this.HandleAuditCountUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("AuditStartCycleCounting", new EventHandler<GlobalEventArgs>(this.HandleAuditStartCycleCount));
			ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));

			ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountDeleted", this, "AuditCountDeleted");
			
			// The model is disposed and nulled here, so no handler may call into it after this
			// point.
			UnbindFromDomainModels();
			base.OnDispose();
		}

		public event EventHandler<GlobalEventArgs> AuditCountDeleted;

		// Properties

		public BindingSource List
		{
			get 
			{
				// The first read loads rows with the configured default criteria and raises a
				// binding change so views rebind to the filled source. Later reads return the same
				// source, which filters and broker events keep refreshed.
				if (_stockAuditCountList == null)
				{
					PrepareList(listConfig.Criteria);
					OnDataBindingChanged();
				}
				return _stockAuditCountListBindingSource; 
			}
		}

		public int SelectedAuditCountId
		{
			get { return _selectedAuditCountId; }
		}

		/// <summary>
		/// Add sets this to zero, and HandleAuditCountAdded sets it when a count is saved while the
		/// add view is open.
		/// </summary>
		public int CurrentlyAddedCycleCountId{
			get;
			set;
		}

		// Public Methods

		public void Add()
		{
			// Both values are reset before the view opens so that an earlier add cannot trigger
			// counting. They are set again only if the broker delivers AuditCountAdded and then
			// AuditStartCycleCounting to this instance before ShowView returns here.
			CurrentlyAddedCycleCountId = 0;
			_invokeCounting = false;
			UserAction action = new UserAction(UserActions.Add, null);
			ViewPart addAuditCountView = Unity.Instance.Resolve<AuditCountUI>(new ParameterOverride("action", action));

			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(addAuditCountView, "AuditCountView");
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AuditCountView");

			if(CurrentlyAddedCycleCountId != 0 && _invokeCounting){
				//Find the position of the new audit count in the result set
				int pos = _stockAuditCountListBindingSource.Find("AuditCountId", CurrentlyAddedCycleCountId);
				if (pos >= 0){
					//Move the pointer to the new audit count in the list
					_stockAuditCountListBindingSource.Position = pos;
					_selectedAuditCountId = CurrentlyAddedCycleCountId;
					this.Edit();
				}
			}
		}

		public void Edit()
		{
			// Zero means no row is current (see the CurrentChanged handler), so there is nothing
			// to open.
			if (_selectedAuditCountId <= 0)
				return;

			// For id 42 the filter reads "AuditCountId= 42", and the items view receives it
			// through the View action.
			FilterCriteria selection = new FilterCriteria("AuditCountId= " + _selectedAuditCountId);
			UserAction action = new UserAction(UserActions.View, selection);
			ViewPart auditCountItemsView = Unity.Instance.Resolve<AuditCountItemsUI>(new ParameterOverride("action", action));

			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(auditCountItemsView, "AuditCountItemsView");
			RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AuditCountItemsView");
		}

		public void Delete()
		{
			if (_selectedAuditCountId <= 0)
				return;

			string message = string.Empty;

			// Deletion stops here if the user declines the confirmation.
			if (!WindowsHelper.ConfirmDelete())
				return;

			FilterCriteria criteria = new FilterCriteria("AuditCountId = " + _selectedAuditCountId);
			_stockAuditCountModel.Delete(criteria);
			// The grid row is not removed directly; instead this raises AuditCountDeleted with the
			// deleted id as its data.
			OnAuditCountDeleted(this, new GlobalEventArgs(_selectedAuditCountId));
		}

		public void NewFilterCriteria(Panel panel)
		{
			// Each call loads the presenter and adds its UI, docked left, to the given panel.
			_listFilterCriteriaBuilderManagerPresenter.Load();
			_listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
			panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
		}	
	
		// Public properties

		public bool AddEnabled
		{
			get { return AuthorizationRules.CanCreateObject(typeof(StockAuditCountModel)); }
		}

		public bool DeleteEnabled
		{
			get { return AuthorizationRules.CanDeleteObject(typeof(StockAuditCountModel)); }
		}
		
		// Protected methods

		protected override void BindToDomainModels()
		{
			if (_stockAuditCountModel == null)
				return;

			// The same "AuditCountList" short code names the filter presenter and is matched in
			// HandleFilterCriteriaChanged.
			listConfig = BusinessListConfigReader.GetListConfiguration("AuditCountList");
		}

		protected override void UnbindFromDomainModels()
		{
			if (_stockAuditCountModel == null)
				return;

			_stockAuditCountModel.Dispose();
			_stockAuditCountModel = null;
		}

		// Private methods

		private void _stockAuditCountListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// Current is null when the list is empty. In that case the selection id is reset to
			// zero.
			if (_stockAuditCountListBindingSource.Current != null)
			{
				DataRow row = ((DataRowView)_stockAuditCountListBindingSource.Current).Row;
				// The id comes from the row's AuditCountId column, with 0 as the fallback value;
				// Edit and Delete ignore a zero id.
				_selectedAuditCountId = DBValueToCLRConverter.ToInt(row["AuditCountId"], 0);

				OnPropertyChanged("SelectedAuditCountId");
			}
			else
			{
				_selectedAuditCountId = 0;
				OnPropertyChanged("SelectedAuditCountId");
			}
		}

		private void HandleAuditCountAdded(object sender, GlobalEventArgs e)
		{
			int id;
			// The event carries the id as its data, and data that does not parse as an integer is
			// ignored.
			if (int.TryParse(e.EventData.ToString(), out id))
			{
				FilterCriteria filterCriteria = new FilterCriteria("AuditCountId = " + id);
				// Only the one matching row is fetched, using the list's configured columns and no
				// sort order.
				DataSet ds = _stockAuditCountModel.GetList(listConfig.Columns, filterCriteria, null);
				// If List was never read, _stockAuditCountList is null here and the row is
				// picked up when the list first loads.
				if (_stockAuditCountList != null)
					_stockAuditCountList.Tables[0].Merge(ds.Tables[0]);

				// The id is recorded even when the list is not loaded, so Add can still tell which
				// count was just created.
				CurrentlyAddedCycleCountId = id;
			}
		}

		private void HandleAuditCountUpdated(object sender, GlobalEventArgs e)
		{
			int id;
			if (int.TryParse(e.EventData.ToString(), out id))
			{
				FilterCriteria filterCriteria = new FilterCriteria("AuditCountId = " + id);
				DataSet ds = _stockAuditCountModel.GetList(listConfig.Columns, filterCriteria, null);
				// As in HandleAuditCountAdded, the merge matches on AuditCountId and overwrites
				// the existing row's values.
				if (_stockAuditCountList != null)
					_stockAuditCountList.Tables[0].Merge(ds.Tables[0]);
			}
		}

		private void HandleAuditCountDeleted(object sender, GlobalEventArgs e)
		{
			int id;
			if (int.TryParse(e.EventData.ToString(), out id))
			{
				DataRow[] rows;
				if (_stockAuditCountList == null)
					return;
				// Only the first matching row is removed, and an id not present in the list leaves
				// the table unchanged.
				rows = _stockAuditCountList.Tables[0].Select("AuditCountId= " + id);
				if (rows.Length > 0)
					_stockAuditCountList.Tables[0].Rows.Remove(rows[0]);
			}
		}

		private void HandleAuditStartCycleCount(object sender, GlobalEventArgs e)
		{
			_invokeCounting = true;
		}

		private void OnAuditCountDeleted(object sender, GlobalEventArgs e)
		{
			if (AuditCountDeleted != null)
				AuditCountDeleted(sender, e);
		}

		private void PrepareList(FilterCriteria criteria)
		{
			// A null criteria falls back to the configured default, which is also what the first
			// read of List passes in.
			if (criteria == null)
			{
				criteria = listConfig.Criteria;
				_stockAuditCountList = _stockAuditCountModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
			}
			else
				_stockAuditCountList = _stockAuditCountModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

			// Each column gets a caption, format and width from the list configuration, and
			// checkbox columns also get a forced boolean flag, all for the grid to read.
			foreach (DataColumn col in _stockAuditCountList.Tables[0].Columns)
			{
				Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
				Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
				
				if (listConfig.IsCheckboxFormat(col.ColumnName))
					Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);

				Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
			}

			Utilities.AddTableProperty(_stockAuditCountList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
			Utilities.AddTableProperty(_stockAuditCountList.Tables[0], ExtendedTableProperties.ReadOnly, true);
			// The AuditCountId key lets the add and update handlers replace rows by id through
			// Merge instead of appending duplicates.
			Utilities.SetPrimaryKey(_stockAuditCountList.Tables[0], "AuditCountId");

			// Setting DataSource swaps in the whole new table, so any rows merged earlier are
			// dropped and only the new query's rows remain.
			_stockAuditCountListBindingSource.DataSource = _stockAuditCountList.Tables[0];
		}

		private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
		{
			ListFilterInfo info = (ListFilterInfo)e.EventData;
			// Filter changes for every list arrive under the same broker name, so only events
			// carrying this list's short code are handled.
			if (info.ListShortCode == "AuditCountList")
			{
				PrepareList(new FilterCriteria(info.FilterCriteria));
				// The row count is written back onto the event data object, so the publisher can
				// read how many rows the filter returned.
				info.RecordCount = _stockAuditCountList.Tables[0].Rows.Count;
			}
		}

		// Private attributes
		private NPOS.Types.StockAudit.IStockAuditCount _stockAuditCountModel;
		private DataSet _stockAuditCountList;
		private BindingSource _stockAuditCountListBindingSource;
		private int _selectedAuditCountId;
		private ConfiguredList listConfig;
		private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
		/// <summary>
		/// HandleAuditStartCycleCount sets this flag, and Add clears it before opening the add
		/// view.
		/// </summary>
		private bool _invokeCounting;
	}
}
