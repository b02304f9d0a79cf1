/*
 * Presents a filterable list of report layouts for a WinForms view, plus modal windows for adding,
 * editing and exporting layouts. The constructor reads the "ReportLayoutList" list configuration,
 * subscribes to three application-wide broker events, and registers a modal "ReportLayout" region
 * that hosts the add and edit screens. The DataSet is loaded lazily on the first read of List,
 * which calls PrepareList and raises the data-binding notification. Later filter changes reload
 * the whole table through PrepareList, while add and update events merge single rows, fetched by
 * LayoutId, into the existing table. Moving to another row updates SelectedReportLayoutId, which
 * Edit uses to build its filter, and OnDispose undoes the subscriptions and the region and
 * disposes the domain model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Windows.Forms.Composite;
using Common.Types.ReportLayout;
using Common.ReportLayout.UI.Presenter;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm;
using VeldeBex.EventBroker;

namespace Common.ReportLayout.UI.Presentation
{
	public class ReportLayoutListPresentation : PresentationModelBase
	{
		#region Fields
		/// <summary>
		/// Domain model that supplies the list data; it is set to null when unbound, after which
		/// BindToDomainModels and UnbindFromDomainModels do nothing.
		/// </summary>
		private IReportLayout _reportLayout;
		
		// DataSet of Visible view list
		private DataSet _reportLayoutList;
		
		// DataSet BindingSource
		private BindingSource _reportLayoutListBindingSource;
		/// <summary>
		/// Taken from the current row's LayoutId; it stays 0 until a row becomes current, and Edit
		/// does nothing while it is 0 or less.
		/// </summary>
		private int _selectedReportLayoutId;
		/// <summary>
		/// Columns, captions, formats, widths, default criteria and sort order for
		/// "ReportLayoutList"; loaded in BindToDomainModels, so it stays null if the constructor
		/// got a null model.
		/// </summary>
		private ConfiguredList listConfig;
		/// <summary>
		/// Host form of the "ReportLayout" region, centred on screen; Add and Edit put their view
		/// into it.
		/// </summary>
		private Form ReportLayout;
        /// <summary>
        /// True only when a parent-child detection service is registered and reports running at the
        /// parent; it drives StateEnabled and EditButtonText.
        /// </summary>
        private bool _isRunningParent;
        /// <summary>
        /// Filter builder for the same list code; its changes come back through the
        /// "FilterCriteriaChanged" broker event.
        /// </summary>
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
		#endregion

		#region Constructors
		public ReportLayoutListPresentation(IReportLayout reportLayoutModel)
		{
			_reportLayout = reportLayoutModel;
			DisplayName = "Report Layouts";
			_reportLayoutListBindingSource = new BindingSource();
			_reportLayoutListBindingSource.CurrentChanged+=new EventHandler(_reportLayoutListBindingSource_CurrentChanged);

            // The broker singleton holds these handlers, so OnDispose must unregister each of the
            // three or the broker keeps calling this instance.
            ApplicationEventBroker.Instance.RegisterSubscriber("ReportLayoutAdded", new EventHandler<GlobalEventArgs>(HandleReportLayoutAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("ReportLayoutUpdated", new EventHandler<GlobalEventArgs>(HandleReportLayoutUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("ReportLayoutList");
			// Must run before List is first read, because the List getter uses listConfig.
			BindToDomainModels();

            // Without a registered service _isRunningParent stays false, so Add is disabled and
            // the edit button reads "&View".
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }

            ReportLayout = new System.Windows.Forms.Form();
            ReportLayout.StartPosition = FormStartPosition.CenterScreen;
            RegionManager.Instance.RegisterRegion("ReportLayout", ReportLayout);
            // Views added to this region are shown in the ReportLayout form through a window-modal
            // behaviour.
            RegionManager.Instance.GetRegion("ReportLayout").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
		}

		#endregion	

		#region Exposed Public Properties
		public BindingSource List
		{
			get
			{
				// On the first read, data is fetched with the configured default criteria and the
				// view is told to rebind; later reads return the same binding source, whose
				// DataSource PrepareList may have replaced since.
				if ( _reportLayoutList == null ) 
				{					
					PrepareList(listConfig.Criteria);
					OnDataBindingChanged();
				}

				return _reportLayoutListBindingSource;
			}
		}

		public int SelectedReportLayoutId
		{
			get{return _selectedReportLayoutId;}
			set
			{
				_selectedReportLayoutId = value;
				// Raised even when the value is unchanged, so a row change always notifies bound
				// controls.
				OnPropertyChanged("SelectedReportLayoutId");
			}
		}
		#endregion


		#region Exposed Public methods
		public void Add()
		{
            Form MainForm = new System.Windows.Forms.Form();
			UserAction action;
			action = new UserAction(UserActions.Add, null);
            // ParameterOverride supplies the "action" constructor argument when the container
            // builds ReportLayoutUI; an Add action carries no filter.
            ViewPart view = Unity.Instance.Resolve<ReportLayoutUI>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
            ReportLayout.ControlBox = true;
            ReportLayout.MaximizeBox = true;
            // Any earlier ReportLayoutUI view is removed first, so the region never holds two
            // views under that name.
            if (RegionManager.Instance.GetRegion("ReportLayout").ContainsView("ReportLayoutUI"))
                RegionManager.Instance.GetRegion("ReportLayout").RemoveView("ReportLayoutUI");
            RegionManager.Instance.GetRegion("ReportLayout").AddView(view, "ReportLayoutUI");
            RegionManager.Instance.GetRegion("ReportLayout").ShowView("ReportLayoutUI");
		}

		public void Edit()
		{
            Form MainForm = new System.Windows.Forms.Form();
			// With no row selected there is nothing to edit.
			if( SelectedReportLayoutId <= 0 )
				return;

            // For example, SelectedReportLayoutId 42 gives the filter text "LayoutId = 42".
            FilterCriteria filter = new VeldeBex.Core.FilterCriteria(String.Concat("LayoutId = ", SelectedReportLayoutId));
			UserAction action = new UserAction(UserActions.Edit, filter);
            ViewPart view = Unity.Instance.Resolve<ReportLayoutUI>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
            ReportLayout.ControlBox = true;
            ReportLayout.MaximizeBox = true;
            if (RegionManager.Instance.GetRegion("ReportLayout").ContainsView("ReportLayoutUI"))
                RegionManager.Instance.GetRegion("ReportLayout").RemoveView("ReportLayoutUI");
            RegionManager.Instance.GetRegion("ReportLayout").AddView(view, "ReportLayoutUI");
            RegionManager.Instance.GetRegion("ReportLayout").ShowView("ReportLayoutUI");
		}

        public void NewFilterCriteria(Panel panel)
        {
            // The view calls this from its constructor, passing the panel above its grid.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public void ExportLayout()
        {
            ExportLayoutPresenter exportPresenter = new ExportLayoutPresenter();

            // Shows the export UI in a fixed-size modal dialog; after ShowDialog returns, the
            // control is detached from the form before the form and the presenter are disposed.
            Form Wform = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(exportPresenter.UI, "Extract Reports", true);
            Wform.MaximizeBox = false;
            Wform.MinimizeBox = false;
            Wform.FormBorderStyle = FormBorderStyle.FixedSingle;
            Wform.Text = "Extract Reports";
            Wform.ShowDialog();

            VeldeBex.Windows.Forms.WindowsHelper.UnloadControlFromForm(Wform, exportPresenter.UI);
            Wform.Dispose();
            exportPresenter.Dispose();
        }

        public bool StateEnabled
        {
            get
            {
                return _isRunningParent;
            }
        }

        public string EditButtonText
        {
            get
            {
                // The ampersand marks the access key; away from the parent the same button only
                // opens the layout for viewing.
                return _isRunningParent ? "&Edit" : "&View";
            }
        }

		#endregion
		#region Abstract Methods
		protected override void BindToDomainModels()
		{
			if ( _reportLayout == null )
				return;			

			// Only the configuration is read here; no rows are fetched until List is first read.
			listConfig		=	BusinessListConfigReader.GetListConfiguration("ReportLayoutList");
		}

		protected override void UnbindFromDomainModels()
		{
			if ( _reportLayout == null )
				return;			

			_reportLayout.Dispose() ; 
            _reportLayout = null;
		}

        protected override void OnDispose()
        {
            // Teardown order: filter builder, binding-source handler, the three broker
            // subscriptions, the domain model, then the region.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            // A new delegate for the same method removes the original, because delegate equality
            // compares target and method.
            _reportLayoutListBindingSource.CurrentChanged -= new EventHandler(_reportLayoutListBindingSource_CurrentChanged);
            _reportLayoutListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));
            ApplicationEventBroker.Instance.UnregisterSubscriber("ReportLayoutAdded", new EventHandler<GlobalEventArgs>(HandleReportLayoutAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("ReportLayoutUpdated", new EventHandler<GlobalEventArgs>(HandleReportLayoutUpdated));
            UnbindFromDomainModels();

            if (RegionManager.Instance.GetRegion("ReportLayout").ContainsView("ReportLayout"))
                RegionManager.Instance.GetRegion("ReportLayout").RemoveView("ReportLayout");

            RegionManager.Instance.UnregisterRegion("ReportLayout");

            base.OnDispose();
        }
		#endregion

		#region Event Handlers

		private void _reportLayoutListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// Current is null when the list is empty, and the selected id then keeps its previous
			// value.
			if ( _reportLayoutListBindingSource.Current != null )
			{
				DataRow row = ((DataRowView)_reportLayoutListBindingSource.Current).Row;
				_selectedReportLayoutId = DBValueToCLRConverter.ToInt(row["LayoutId"],0);
				SelectedReportLayoutId = _selectedReportLayoutId;
			}

		}

        private void HandleReportLayoutAdded(object sender, GlobalEventArgs e)
        {
            int layoutId;
            // EventData must print as a layout id; any other value is ignored.
            if (Int32.TryParse(e.EventData.ToString(), out layoutId))
            {
                // Only a layout that is not extinct is fetched: id 7 gives "LayoutId = 7 AND
                // Extinct = 0". Because LayoutId is the table's primary key, Merge adds the row or
                // overwrites a matching one.
                FilterCriteria c = new FilterCriteria(String.Format("LayoutId = {0} AND Extinct = {1}", layoutId, 0));
                DataSet ds = _reportLayout.GetList(listConfig.Columns, c, null);

                _reportLayoutList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleReportLayoutUpdated(object sender, GlobalEventArgs e)
        {
            int layoutId;
            if (Int32.TryParse(e.EventData.ToString(), out layoutId))
            {
                // No Extinct condition here, so a layout that was marked extinct is still merged
                // and stays in the list with its new values.
                FilterCriteria c = new FilterCriteria(String.Format("LayoutId = {0}", layoutId));
                DataSet ds = _reportLayout.GetList(listConfig.Columns, c, null);

                _reportLayoutList.Tables[0].Merge(ds.Tables[0]);
            }
        }

		private void PrepareList(FilterCriteria criteria)
		{			
			// A null criteria falls back to the configured default; either way, the configured
			// columns and sort order are used.
			if(criteria == null)
			{
				criteria = listConfig.Criteria;
                _reportLayoutList = _reportLayout.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);	
			} 
			else
				_reportLayoutList = _reportLayout.GetList(listConfig.Columns, criteria, listConfig.SortOrder);			
			
			// Each column returned is tagged with the caption, format, width and optional boolean
			// display from the list configuration, for the grid to read.
			foreach ( DataColumn col in _reportLayoutList.Tables[0].Columns )
			{
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.ForceBoolean, true);
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
			}

            VeldeBex.Utilities.AddTableProperty(_reportLayoutList.Tables[0], VeldeBex.ExtendedTableProperties.FilterStyle, 'D');
            // The key on LayoutId lets the Merge calls in the add and update handlers match
            // existing rows instead of appending duplicates.
            VeldeBex.Utilities.SetPrimaryKey(_reportLayoutList.Tables[0], "LayoutId");

			// Only the DataSource changes, so controls bound to List see the new table without
			// rebinding.
			_reportLayoutListBindingSource.DataSource	= _reportLayoutList.Tables[0];			
		}

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The event is shared by every list, so only events for this list's code are acted on;
            // the new row count is written back into the event data for the sender.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            if (filterInfo.ListShortCode == "ReportLayoutList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                filterInfo.RecordCount = _reportLayoutList.Tables[0].Rows.Count;
            }
        }
		#endregion
	}
}
