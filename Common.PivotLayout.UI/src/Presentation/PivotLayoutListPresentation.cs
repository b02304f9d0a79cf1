/*
 * Shows the pivot report layouts of one category as a bindable list and runs the preview, delete
 * and extract commands on the selected layout. The list is loaded lazily on the first read of
 * List, using the "PivotLayoutList" list configuration whose criteria BindToDomainModels restricts
 * to the category. A change of selection in the binding source sets SelectedPivotLayoutId, and
 * each command returns early when that id is not positive. Broker events for imported, updated and
 * deleted layouts keep the loaded table current by merging or removing single rows; Delete
 * publishes PivotLayoutDeleted itself, so its own removal comes back through the same handler.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Security;
using VeldeBex.Lists.Business;


using Common.Types;
using Common.Types.Analytics;
using Common.Types.Lookups;
using Common.PivotLayout.UI.Presentation;
using Common.PivotLayout.UI.Presenter;


namespace Common.PivotLayout.UI.Presentation
{
	public class PivotLayoutListPresentation : PresentationModelBase
	{
		/// <summary>
		/// The event data is the id of the layout that was just deleted.
		/// </summary>
		public event EventHandler<GlobalEventArgs> PivotLayoutDeleted;

		private void OnPivotLayoutDeleted(object sender, GlobalEventArgs e)
		{
			if (PivotLayoutDeleted != null) PivotLayoutDeleted(sender, e);
		}

		#region Private Instance Data

		private IPivotLayout _pivotLayout;
		private DataSet _pivotLayoutList;
		private BindingSource _pivotLayoutListBindingSource;
		/// <summary>
		/// Zero means that no row is selected.
		/// </summary>
		private int _selectedPivotLayoutId;
		/// <summary>
		/// Supplies the columns, criteria, sort order and column display settings for the list.
		/// </summary>
		private ConfiguredList listConfig;

		private Form layoutImporter;
		private Form reportViewer;

        private string _category;
        private string _subCategory;

        /// <summary>
        /// True only when a parent-child detection service is registered and reports that the
        /// client runs at the parent; otherwise it stays false.
        /// </summary>
        private bool _isRunningParent;

		#endregion Private Instance Data


		public PivotLayoutListPresentation(IPivotLayout pivotLayoutModel, string category)
		{
			// Keep a reference for the domain model(s).
			_pivotLayout = pivotLayoutModel;

            // Set the presentation model's properties.
			DisplayName = "Analytics Report Layouts";
            // Used for the list criteria, for the filters that refresh single rows, and as the
            // report category passed to the parameter form.
            _category = category;

			// Set up the list binding source.
			_pivotLayoutListBindingSource = new BindingSource();
			_pivotLayoutListBindingSource.CurrentChanged += new EventHandler(_pivotLayoutListBindingSource_CurrentChanged);

            // Register for events to subscribe to
			ApplicationEventBroker.Instance.RegisterSubscriber("PivotLayoutImported", new EventHandler<GlobalEventArgs>(HandlePivotLayoutImported));
            // The model also subscribes to PivotLayoutDeleted, which it publishes itself, so its
            // own deletions are handled the same way as deletions made elsewhere.
            ApplicationEventBroker.Instance.RegisterSubscriber("PivotLayoutUpdated", new EventHandler<GlobalEventArgs>(HandlePivotLayoutUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("PivotLayoutDeleted", new EventHandler<GlobalEventArgs>(HandlePivotLayoutDeleted));

            // Register Events to be published
            ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutDeleted", this, "PivotLayoutDeleted");

            // Bind the presentationmodel to its domain model.
			BindToDomainModels();

            // Check if the client is running in parent machine.
            if (VeldeBex.Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = VeldeBex.Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }
        }

		protected override void OnDispose()
		{
			// Removing a newly created delegate works because delegates compare equal when they
			// have the same target and method; the same holds for the broker calls below, if the
			// broker compares handlers that way.
			_pivotLayoutListBindingSource.CurrentChanged -= new EventHandler(_pivotLayoutListBindingSource_CurrentChanged);
			_pivotLayoutListBindingSource = null;
			
			ApplicationEventBroker.Instance.UnregisterSubscriber("PivotLayoutImported", new EventHandler<GlobalEventArgs>(HandlePivotLayoutImported));
            ApplicationEventBroker.Instance.UnregisterSubscriber("PivotLayoutUpdated", new EventHandler<GlobalEventArgs>(HandlePivotLayoutUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber("PivotLayoutDeleted", new EventHandler<GlobalEventArgs>(HandlePivotLayoutDeleted));
            ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutDeleted", this, "PivotLayoutDeleted");

			// Runs last because it disposes the domain model and sets it to null.
			UnbindFromDomainModels();
            base.OnDispose();
		}


		#region Data Properties

		/// <summary>
		/// The first read loads the table, binds it and raises OnDataBindingChanged. Because
		/// _pivotLayoutList then stays non-null, later reads return the same binding source without
		/// reloading.
		/// </summary>
		public BindingSource List
		{
			get
			{
				if (_pivotLayoutList == null)
				{
					PrepareList();
					OnDataBindingChanged();
				}
				return _pivotLayoutListBindingSource;
			}
        }

		public int SelectedPivotLayoutId
		{
			get { return _selectedPivotLayoutId; }
			// Raises PropertyChanged on every assignment, even when the value is unchanged.
			set
			{
				_selectedPivotLayoutId = value;
				OnPropertyChanged("SelectedPivotLayoutId");
			}
        }
		#endregion Data Properties


		#region Command Methods

        /// <summary>
        /// Looks up the layout's SubCategory by id, resolves a PivotReportParameter view from the
        /// container with the category, subcategory and id as constructor overrides, then adds it
        /// to the root window region and shows it.
        /// </summary>
        public void Preview1()
        {
            if (_selectedPivotLayoutId <= 0)
                return;

            // The id is an int, so concatenating it into the filter text yields a plain numeric
            // comparison, for example "PivotReportLayoutId = 12".
            DataSet ds = _pivotLayout.GetList(null, new FilterCriteria("PivotReportLayoutId = " + _selectedPivotLayoutId), null);
            _subCategory = ds.Tables[0].Rows[0]["SubCategory"].ToString();

            // Show parameter form
            var overrides = new ParameterOverrides();
            overrides.Add("reportCategory", _category);
            overrides.Add("reportSubCategory", _subCategory);
            overrides.Add("layoutId", _selectedPivotLayoutId);
            PivotReportParameter pivotReportParameter = VeldeBex.Unity.Instance.Resolve<PivotReportParameter>(overrides.ToArray());

            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(pivotReportParameter, "PivotLayoutParameter");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("PivotLayoutParameter");

        }

        /// <summary>
        /// Shows the parameter view in a fixed-size modal dialog. The finally block disposes the
        /// presenter whether the dialog closes normally or an exception is thrown.
        /// </summary>
        public void Preview()
        {
            PivotReportParameterPresenter presenter = null;
            if (_selectedPivotLayoutId <= 0)
                return;

            try
            {
                DataSet ds = _pivotLayout.GetList(null, new FilterCriteria("PivotReportLayoutId = " + _selectedPivotLayoutId), null);
                _subCategory = ds.Tables[0].Rows[0]["SubCategory"].ToString();

                presenter = new Presenter.PivotReportParameterPresenter( _selectedPivotLayoutId, _category, _subCategory);

                // Show dialog form
                Form layoutDialog = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(presenter.UI, "Parameter", true);
                layoutDialog.MaximizeBox = false;
                layoutDialog.MinimizeBox = false;
                layoutDialog.FormBorderStyle = FormBorderStyle.FixedSingle;
                layoutDialog.Text = presenter.UI.Name;
                // ShowDialog blocks until the user closes the dialog, so the unload and dispose
                // steps below run only afterwards.
                layoutDialog.ShowDialog();
                WindowsHelper.UnloadControlFromForm(layoutDialog, presenter.UI);
                layoutDialog.Dispose();
            }
            catch(Exception ex)
            {
                // The exception is rethrown as a plain Exception that carries only the original
                // message.
                throw new Exception(ex.Message);
            }
            finally
            {
                if (presenter != null)
                    presenter.Dispose();
            }

        }

        /// <summary>
        /// After the user confirms, the layout is deleted by id and PivotLayoutDeleted is
        /// published; this model's own handler then removes the row from the loaded table.
        /// </summary>
        public void Delete()
        {
            if (_selectedPivotLayoutId <= 0)
                return;

            // Ask for confirmation.
            if (!VeldeBex.Windows.Forms.WindowsHelper.ConfirmDelete())
                return;

			// Prepare criteria.
			FilterCriteria criteria = new FilterCriteria("PivotReportLayoutId = " + SelectedPivotLayoutId);
            _pivotLayout.Delete(criteria);

            OnPivotLayoutDeleted(this, new GlobalEventArgs(_selectedPivotLayoutId));
        }

        /// <summary>
        /// Resolves an ExtractLayout view from the container with the selected id as an override,
        /// then adds it to the root window region and shows it.
        /// </summary>
        public void ExtractLayout()
        {
            if (_selectedPivotLayoutId <= 0)
                return;

            var overrides = new ParameterOverrides();
            overrides.Add("layoutId", SelectedPivotLayoutId);
            ExtractLayout extractLayout = VeldeBex.Unity.Instance.Resolve<ExtractLayout>(overrides.ToArray());

            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(extractLayout, "ExtractLayout");
            VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("ExtractLayout");
        }

        /// <summary>
        /// Mirrors _isRunningParent.
        /// </summary>
        public bool ExtractEnabled
        {
            get
            {
                if (_isRunningParent == true)
                    return true;
                else
                    return false;
            }
        }

        #endregion Command Methods


        #region Sealed Methods

        /// <summary>
        /// Loads the named list configuration and replaces its criteria with a single category
        /// filter. When there is no domain model it returns early and listConfig stays null.
        /// </summary>
        protected override void BindToDomainModels()
        {
			// Nothing to do if the domain model was not passed in.
			if (_pivotLayout == null)
				return;

			// Load up the list's predefined list configuration.
			listConfig = BusinessListConfigReader.GetListConfiguration("PivotLayoutList");

            // Load the working criteria to hold the basic criteria for the list.
            listConfig.Criteria.Clear();
            // The category is escaped so that a quote inside it cannot end the SQL literal early.
            listConfig.Criteria.Add(string.Format("Category = '{0}'", EscapeSqlLiteral(_category)));

        }

        /// <summary>
        /// Disposes the domain model and clears the reference; the commands and event handlers use
        /// it, so they must not run after disposal.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
			// Nothing to do if the domain model was not passed in.
			if (_pivotLayout == null)
				return;

			// Release the Domain Model.
			_pivotLayout.Dispose();
			_pivotLayout = null;
        }

        #endregion Sealed Methods


        #region Private Methods

        /// <summary>
        /// Doubles each single quote, so Sales 'A' becomes Sales ''A''. A null value stays null,
        /// and string.Format renders null as an empty string, which gives Category = ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Current is a DataRowView because the binding source's DataSource is a DataTable.
        /// </summary>
        private void _pivotLayoutListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_pivotLayoutListBindingSource.Current != null)
            {
                DataRow drvList = ((DataRowView)_pivotLayoutListBindingSource.Current).Row;

                _selectedPivotLayoutId = drvList["PivotReportLayoutId"].ToInt();                
                // Assigning the property as well as the field raises SelectedPivotLayoutId's
                // PropertyChanged. When Current is null the id is reset to 0, which disables the
                // commands.
                SelectedPivotLayoutId = _selectedPivotLayoutId;
            }
            else
            {
                SelectedPivotLayoutId = 0;
            }
        }

        /// <summary>
        /// Event data that does not parse as an int is ignored. The filter also checks the
        /// category, so a layout imported into another category is not added to this list.
        /// </summary>
        private void HandlePivotLayoutImported(object sender, GlobalEventArgs e)
        {
            int layoutId;
            if (int.TryParse(e.EventData.ToString(), out layoutId))
            {
                // New entry, get just 1 entry
                FilterCriteria criteria = new FilterCriteria(string.Format("PivotReportLayoutId = {0} AND Category = '{1}'", layoutId, EscapeSqlLiteral(_category)));
                DataSet dsLayoutList = _pivotLayout.GetList(listConfig.Columns, criteria, null);

                // Merge result to "_pivotLayoutList" source
                _pivotLayoutList.Tables[0].Merge(dsLayoutList.Tables[0]);
            }
        }

        /// <summary>
        /// Works the same way as the import handler: the changed row is fetched by id and category,
        /// and Merge overwrites the existing row that has the same key.
        /// </summary>
        private void HandlePivotLayoutUpdated(object sender, GlobalEventArgs e)
        {
            int layoutId;
            if (int.TryParse(e.EventData.ToString(), out layoutId))
            {
                // Updated entry, get just 1 entry
                FilterCriteria criteria = new FilterCriteria(string.Format("PivotReportLayoutId = {0} AND Category = '{1}'", layoutId, EscapeSqlLiteral(_category)));
                DataSet dsLayoutList = _pivotLayout.GetList(listConfig.Columns, criteria, null);

                // Merge result to "_pivotLayoutList" source
                _pivotLayoutList.Tables[0].Merge(dsLayoutList.Tables[0]);
            }
        }

        private void HandlePivotLayoutDeleted(object sender, GlobalEventArgs e)
        { 
            int layoutId;
            if (int.TryParse(e.EventData.ToString(), out layoutId))
            {
                // Rows.Remove takes the row out of the table outright, so nothing is left marked
                // as deleted. When no row matches, the table is left as it was.
                DataRow[] selectedRow = _pivotLayoutList.Tables[0].Select("PivotReportLayoutId = " + layoutId);
                if (selectedRow.Length > 0)
                    _pivotLayoutList.Tables[0].Rows.Remove(selectedRow[0]);
            }
        }

		/// <summary>
		/// Loads the rows, decorates each column with the configured caption, format, checkbox flag
		/// and width, and sets the key before binding. The primary key is what lets the event
		/// handlers merge single rows by id.
		/// </summary>
		private void PrepareList()
		{
			// Load up the list.
			_pivotLayoutList = _pivotLayout.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

			// Update column properties.
			foreach (DataColumn dc in _pivotLayoutList.Tables[0].Columns)
			{
				dc.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
				dc.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
				if (listConfig.IsCheckboxFormat(dc.ColumnName))
					dc.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);
				dc.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
			}

			// Update table properties.
			_pivotLayoutList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');

			// Set the primary key.
			_pivotLayoutList.Tables[0].SetPrimaryKey("PivotReportLayoutId");

			// Bind the DataTable to the BindingSource.
			_pivotLayoutListBindingSource.DataSource = _pivotLayoutList.Tables[0];
		}

        #endregion Private Methods

    }
}
