/*
 * Serves as the presentation model behind the POS order list. The constructor subscribes to broker
 * events and reads the "POSOrderList" list configuration. The data itself is fetched the first
 * time List is read. The table is rebuilt whenever a matching filter event arrives. After the add
 * and edit dialogs close, and on order broker events, a single order is refetched and merged into
 * the table. Buttons take their state from authorization rules and a reprint right. Report preview
 * and design-data export act on the order whose id is taken from the binding source's current row.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using NPOS.Types.POSOrder;
using NPOS.Types.Terminal;
using IXLEDEX.Report.UI;
using IXLEDEX.SharedUI;
using IXLEDEX.POSOrder;
using IXLEDEX.POSOrder.Business;
using IXLEDEX.POSOrder.UI.Presenter;
using NPOS.Types.Reporting.POS;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Security;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using VeldeBex.Reporting;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POSOrder.UI.Presentation
{
	public class POSOrderListPresentation : PresentationModelBase {
		#region private 

		/// <summary>
		/// Business object used for list queries and the reprint rights check;
		/// UnbindFromDomainModels disposes it and sets it to null.
		/// </summary>
		private IPOSOrderBackOffice _POSOrder;
		
		/// <summary>
		/// Stays null until List is first read or a filter event arrives; Tables[0] is the bound
		/// table.
		/// </summary>
		private DataSet _POSOrderList;
		private BindingSource _POSOrderListBindingSource;
		/// <summary>
		/// Taken from the current row; it is 0 when the row's value is null, and it keeps its last
		/// value when the list has no current row.
		/// </summary>
		private int _selectedPOSOrderId;
		/// <summary>
		/// Supplies columns, default criteria, sort order and per-column display settings; it is
		/// loaded by BindToDomainModels during construction.
		/// </summary>
		private ConfiguredList listConfig;
		/// <summary>
		/// Read once in the constructor, so a change in rights shows only in a new instance.
		/// </summary>
		private bool	_hasReprintRights;

		private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

		#endregion

		/// <summary>
		/// The binding source and subscriptions are set up before BindToDomainModels loads
		/// listConfig; no list data is fetched here.
		/// </summary>
		public POSOrderListPresentation(IPOSOrderBackOffice POSOrderModel) {
			_POSOrder = POSOrderModel;

			DisplayName = "POS Orders";

			_POSOrderListBindingSource = new BindingSource();
			_POSOrderListBindingSource.CurrentChanged += new EventHandler(_POSOrderListBindingSource_CurrentChanged);
			ApplicationEventBroker.Instance.RegisterSubscriber("POSOrderUpdated", new EventHandler<GlobalEventArgs>(HandlePOSOrderUpdated));
			ApplicationEventBroker.Instance.RegisterSubscriber("POSOrderAdded", new EventHandler<GlobalEventArgs>(HandlePOSOrderAdded));

			//Subscribe to FilterCriteriaChanged event
			ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

			_listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("POSOrderList");

			_hasReprintRights = _POSOrder.CanExecuteOperation("Reprint");

			BindToDomainModels();
		}		
	
		/// <summary>
		/// Reverses the constructor's setup, and disposes the business object only after the
		/// handlers that query it have been unregistered.
		/// </summary>
		protected override void OnDispose() {
			_listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
			_listFilterCriteriaBuilderManagerPresenter.Dispose();

			_POSOrderListBindingSource.CurrentChanged -= new EventHandler(_POSOrderListBindingSource_CurrentChanged);
			_POSOrderListBindingSource = null;

			ApplicationEventBroker.Instance.UnregisterSubscriber("POSOrderUpdated", new EventHandler<GlobalEventArgs>(HandlePOSOrderUpdated));
			ApplicationEventBroker.Instance.UnregisterSubscriber("POSOrderAdded", new EventHandler<GlobalEventArgs>(HandlePOSOrderAdded));

			ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

			UnbindFromDomainModels();

			base.OnDispose();
		}

		#region Properties

		/// <summary>
		/// On the first read, the data is fetched with the configured default criteria and
		/// OnDataBindingChanged is raised; later reads return the same binding source, whose
		/// DataSource PrepareList may have replaced.
		/// </summary>
		public BindingSource List {
			get {
				if (_POSOrderList == null) {
					PrepareList(listConfig.Criteria);
					OnDataBindingChanged();
				}
				return _POSOrderListBindingSource;
			}
		}

		public int SelectedPOSOrderId {
			get { return _selectedPOSOrderId; }
		}

		#endregion
		
		#region Actions

		/// <summary>
		/// The merge after the dialog refetches the order with id _selectedPOSOrderId, which
		/// HandlePOSOrderAdded moves to the new order when a POSOrderAdded event arrives.
		/// </summary>
		public void Add() {
			POSOrderPresenter viewPresenter = new POSOrderPresenter(CallerModuleType.POSOrder);
			if (!viewPresenter.CanOpenPOSOrder(null))
				return;
			viewPresenter.AddNew();
			
			Form frm = WindowsHelper.LoadControlInForm(viewPresenter.UI, "POS Order", true);
			frm.MaximizeBox = false;
			frm.MinimizeBox = false;
			frm.FormBorderStyle = FormBorderStyle.FixedSingle;
			frm.ShowDialog();
			WindowsHelper.UnloadControlFromForm(frm, viewPresenter.UI);
			frm.Dispose();
			
			// The table has POSOrderId as its primary key, so Merge replaces a matching row
			// instead of appending it; an empty result leaves the table unchanged.
			FilterCriteria criteria = new FilterCriteria("POSOrderId = " + _selectedPOSOrderId);
			DataSet posOrder = _POSOrder.GetList(listConfig.Columns, criteria, null);
			_POSOrderList.Tables[0].Merge(posOrder.Tables[0]);
			
			viewPresenter.Dispose();

			viewPresenter = null;
		
			GC.Collect();
		}

		/// <summary>
		/// Follows the same flow as Add, for the selected order; CanOpenPOSOrder can refuse before
		/// any dialog is shown.
		/// </summary>
		public void Edit() {
			POSOrderPresenter viewPresenter = new POSOrderPresenter(CallerModuleType.POSOrder);
			if (!viewPresenter.CanOpenPOSOrder(_selectedPOSOrderId))
				return;
			
			viewPresenter.Edit(_selectedPOSOrderId);
			
			Form frm = WindowsHelper.LoadControlInForm(viewPresenter.UI, "POS Order", true);
			frm.MaximizeBox = false;
			frm.MinimizeBox = false;
			frm.FormBorderStyle = FormBorderStyle.FixedSingle;
			frm.ShowDialog();
			WindowsHelper.UnloadControlFromForm(frm, viewPresenter.UI);
			frm.Dispose();

			FilterCriteria criteria = new FilterCriteria("POSOrderId = " + _selectedPOSOrderId);
			DataSet posOrder = _POSOrder.GetList(listConfig.Columns, criteria, null);
			_POSOrderList.Tables[0].Merge(posOrder.Tables[0]);
			
			viewPresenter.Dispose();
			viewPresenter = null;	
		
			GC.Collect();

		}
		#region "Preview"
		public void ShowPOSOrderReport()
		{
			// Returns silently when no order is selected; a missing reprint right gets an error
			// message instead.
			if(_selectedPOSOrderId<=0)
				return;

			if(!this._hasReprintRights)
			{
				WindowsHelper.ShowMessage("You does not have enough rights to do the operation.",  MessageBoxIcon.Error);
				return;
			}			
			
			TerminalPrintManager.Preview(ReportType.POSOrder, _selectedPOSOrderId);
		}
		#endregion

		/// <summary>
		/// The filter builder UI is hosted in the caller's panel, and OnDispose disposes it.
		/// </summary>
		public void NewFilterCriteria(Panel panel)
		{
			_listFilterCriteriaBuilderManagerPresenter.Load();
			_listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
			panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
		}

		/// <summary>
		/// Writes the report data, with its schema, as XML next to a copy of the layout file this
		/// terminal uses, so that the layout can be designed against real data.
		/// </summary>
		public void ExportReportDesignData()
		{
			if (_selectedPOSOrderId<=0)
			{
				WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
				return;
			}

			const string reporttype="POSOrder";
			// The data service is resolved by the registration name "POSOrder".
			IReportDataService reportDataService = VeldeBex.Unity.Instance.Resolve<IReportDataService>(reporttype);
			POSOrderDocumentParamId reportParams = new POSOrderDocumentParamId(this._selectedPOSOrderId);
			DataSet ds = reportDataService.GetReportData(reportParams);

			string reportFile; 
			// Settings are looked up by machine name; without a layout the system default report
			// is used, otherwise the file name is LayoutName followed directly by ReportType.
			var terminal = TerminalInfo.Get(System.Environment.MachineName);
			if (!terminal.POSOrderReportSettings.ReportLayout.HasValue)
				reportFile=Path.Combine(VeldeBex.AppContext.SystemReportPath, "POSDefaultOrder.rpt");
			else
				reportFile=Path.Combine(VeldeBex.AppContext.ReportLayoutPath, terminal.POSOrderReportSettings.ReportLayout.LayoutName+terminal.POSOrderReportSettings.ReportLayout.ReportType);

			string documentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + reporttype + "DesignData";
			if (!Directory.Exists(documentsFolder))
			{
				Directory.CreateDirectory(documentsFolder);
			}
			// Keeps the source file name, and any earlier copy is overwritten.
			string copiedFilePath = documentsFolder + @"\" + Path.GetFileNameWithoutExtension(reportFile) + Path.GetExtension(reportFile);
			File.Copy(reportFile, copiedFilePath, true);

			// The XML file is named after the DataSet, and any earlier export is deleted before
			// writing.
			string xmlFilePath = Path.Combine(documentsFolder, ds.DataSetName + ".xml");
			if (File.Exists(xmlFilePath))
				File.Delete(xmlFilePath);
			ds.WriteXml(xmlFilePath, XmlWriteMode.WriteSchema);
			WindowsHelper.ShowMessage("Data exported successfully to Desktop\\POSOrderDesignData folder.",  MessageBoxIcon.Information);
		}
		
		#endregion


		#region ButtonStatus


		/// <summary>
		/// Creating an order requires create rights on the POSOrderBackOffice type.
		/// </summary>
		public bool AddEnabled {
			get { return AuthorizationRules.CanCreateObject(typeof(POSOrderBackOffice)); }
		}
		
		public  string EditButtonText{
			// Without edit rights the button reads View, but it still calls Edit().
			get { return AuthorizationRules.CanEditObject(typeof(POSOrderBackOffice)) ? "&Edit" : "&View"; }
		}

		public bool PrintEnabled {
			get { return this._hasReprintRights; }
		}
		
		#endregion

		#region Member Methods
		/// <summary>
		/// Only the configuration is read here; data loading is left to the List getter.
		/// </summary>
		protected override void BindToDomainModels() {
			if (_POSOrder == null)
				return;
			//Obtain list configuration
			listConfig = BusinessListConfigReader.GetListConfiguration("POSOrderList");
		}

		protected override void UnbindFromDomainModels() {
			if (_POSOrder == null)
				return;
			_POSOrder.Dispose();
			_POSOrder = null;
		}
		#endregion
		
		#region Event Handlers

		private void _POSOrderListBindingSource_CurrentChanged(object sender, EventArgs e) {
			// An empty list has no Current, so the previous selection is kept.
			if (_POSOrderListBindingSource.Current != null) {
				DataRow currentRow = ((DataRowView)_POSOrderListBindingSource.Current).Row;
				_selectedPOSOrderId = DBValueToCLRConverter.ToInt(currentRow["PosOrderId"], 0);
				OnPropertyChanged("SelectedPOSOrderId");
			}
		}

		private void HandlePOSOrderUpdated(object sender, GlobalEventArgs e) {
			// Event data that doesn't parse as an integer is ignored; otherwise only that order is
			// refetched and merged.
			if (Int32.TryParse(e.EventData.ToString(), out int OrderId)) {
				FilterCriteria _criteria = new FilterCriteria("POSOrderId = " + OrderId);
				DataSet ds = _POSOrder.GetList(listConfig.Columns, _criteria, null);
				_POSOrderList.Tables[0].Merge(ds.Tables[0]);
			}
		}

		private void HandlePOSOrderAdded(object sender, GlobalEventArgs e) {
			if (Int32.TryParse(e.EventData.ToString(), out int OrderId)) {
				FilterCriteria _criteria = new FilterCriteria("POSOrderId = " + OrderId);
				DataSet ds = _POSOrder.GetList(listConfig.Columns, _criteria, null);
				_POSOrderList.Tables[0].Merge(ds.Tables[0]);
				// The binding source's current row moves to the new order, which then becomes
				// the selection.
				int position = _POSOrderListBindingSource.Find("POSOrderId", OrderId);
				// Find returns -1 when the row is absent; setting Position raises CurrentChanged,
				// which also updates the selection.
				if (position >= 0) {
					_POSOrderListBindingSource.Position = position;
					_selectedPOSOrderId = OrderId;
				}
			}
		}

		/// <summary>
		/// Each call fetches a new DataSet and rebinds it, so the current row resets; null criteria
		/// fall back to the configured defaults.
		/// </summary>
		private void PrepareList(FilterCriteria criteria) {
			if (criteria == null) {
				criteria = listConfig.Criteria;
				_POSOrderList = _POSOrder.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
			}
			else
				_POSOrderList = _POSOrder.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
			//Apply business list configuration on datatable	
			foreach (DataColumn dc in _POSOrderList.Tables[0].Columns) {
				// Per-column display settings are stored as extended properties taken from the
				// list configuration.
				Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption,listConfig.GetCaption(dc.ColumnName));
				Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
				if (listConfig.IsCheckboxFormat(dc.ColumnName))
					Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
				Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
			}
			Utilities.AddTableProperty(_POSOrderList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
			
			//Applying readonly property on table disallows user from modifying data in DataTable, 
			//even through Code. This should only be used if list data is not really required to be modified
			//and just required for listing purpose, to improve performance.
			Utilities.AddTableProperty(_POSOrderList.Tables[0], ExtendedTableProperties.ReadOnly, true);
			// Merge matches rows and Find locates them through this key.
			Utilities.SetPrimaryKey(_POSOrderList.Tables[0], "POSOrderId");
			_POSOrderListBindingSource.DataSource = _POSOrderList.Tables[0];
		}
		
		private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e) {
			// This event is shared by many lists, so only the "POSOrderList" code is handled, and
			// the resulting row count is written back into the event data.
			ListFilterInfo listFilterInfo = (ListFilterInfo)e.EventData;
			if (listFilterInfo.ListShortCode == "POSOrderList")
			{
				PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));
				listFilterInfo.RecordCount = _POSOrderList.Tables[0].Rows.Count;
			}
		}

		#endregion
	}
}
