/*
 * Shows back-office pay-in/pay-out records as a bindable list, limited to rows of the active POS
 * session, and runs the add, edit, preview and export actions on the selected row. The constructor
 * resolves the back-office service, reads the list configuration and subscribes to two broker
 * events. The List getter loads data through PrepareList on first access. Selection changes set
 * _selectedPayInPayOutId and _selectedPayInPayOutSessionId, which Edit, the report methods and the
 * export read. After a dialog saves, the changed row is fetched alone and merged into the cached
 * table, either by the ResetPayInPayOutList handler or by the reload in Add and Edit.
 */
using System;
using System.Data;
using System.Windows.Forms;

using VeldeBex.Core;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Security;
using System.IO;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex;
using IXLEDEX.PayInPayOut.UI.Presenter;
using NPOS.Types.PayInPayOut;
using System.Collections.Generic;
using IXLEDEX.Report.UI;
using NPOS.Types.Terminal;
using VeldeBex.Reporting;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types;
using Microsoft.Practices.Unity;
using NPOS.Types.Reporting.BackOffice;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.Lists.Business;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;
namespace IXLEDEX.PayInPayOut.UI.Presentation
{
	public class BelroZaInOutListPresentation : PresentationModelBase
	{

		#region Variables
		/// <summary>
		/// Back-office service used for list loads, the rights check and single-row reloads;
		/// UnbindFromDomainModels disposes it and sets it to null.
		/// </summary>
		IPayInPayOutBackOffice _PayInPayOut;
		/// <summary>
		/// Cached list data; it stays null until List is first read, and that read triggers the
		/// initial load.
		/// </summary>
		private DataSet _PayInPayOutList;
		private BindingSource _PayInPayOutListBindingSource;
		/// <summary>
		/// Id of the selected row, or 0 when there is no usable selection; Edit and
		/// ShowBelroZaInOutReport return at once on 0.
		/// </summary>
		private int _selectedPayInPayOutId;
		private int _selectedPayInPayOutSessionId;
		/// <summary>
		/// Columns, captions, criteria and sort order for "BelroZaInOutList"; every load and reload
		/// passes its Columns.
		/// </summary>
		ConfiguredList listConfig;
		private bool _hasReprintRights;
		private IXLEDEX.POS.Terminal.Business.ICurrentTerminal _currentTerminal;
		private VeldeBex.Lists.UI.WinForm.Presenter.FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
		/// <summary>
		/// Session id used in the binding source filter; refreshed from the "SessionInfo" setting
		/// when that exists, otherwise it keeps its last value (0 at start).
		/// </summary>
		private int _sessionId = 0;
		#endregion

		#region Constructors

		/// <summary>
		/// Order matters: the service must be resolved before the rights check and before
		/// BindToDomainModels, which returns early on a null service and then leaves listConfig
		/// unset.
		/// </summary>
		public BelroZaInOutListPresentation()
			: base()
		{
			_PayInPayOut = Unity.Instance.Resolve<IPayInPayOutBackOffice>();
			DisplayName = "Pay In / Out";
			_PayInPayOutListBindingSource = new BindingSource();
			// Subscribed before any data source is set, so the first PrepareList already drives
			// the selection handler.
			_PayInPayOutListBindingSource.CurrentChanged += new EventHandler(_PayInPayOutListBindingSource_CurrentChanged);
			ApplicationEventBroker.Instance.RegisterSubscriber("ResetPayInPayOutList", HandleResetPayInPayOutList);
			ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
			_listFilterCriteriaBuilderManagerPresenter = new VeldeBex.Lists.UI.WinForm.Presenter.FilterCriteriaBuilderManagerPresenter("BelroZaInOutList");

			// Reprint rights are read once here; PrintEnabled and both report methods use this
			// cached value.
			_hasReprintRights = _PayInPayOut.CanExecuteOperation("Reprint");
			BindToDomainModels();
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// The filter UI is disposed before its presenter, and UnbindFromDomainModels runs near the
		/// end because it nulls the service.
		/// </summary>
		protected override void OnDispose()
		{
			_listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
			_listFilterCriteriaBuilderManagerPresenter.Dispose();
			// Removing a fresh delegate works because delegates compare equal by target and
			// method.
			_PayInPayOutListBindingSource.CurrentChanged -= new EventHandler(_PayInPayOutListBindingSource_CurrentChanged);
			_PayInPayOutListBindingSource = null;

			ApplicationEventBroker.Instance.UnregisterSubscriber("ResetPayInPayOutList", HandleResetPayInPayOutList);
			ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
			UnbindFromDomainModels();
			base.OnDispose();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The first read loads rows with the configured default criteria and raises the binding
		/// change; later reads return the same binding source, whose data source PrepareList may
		/// have replaced since.
		/// </summary>
		public BindingSource List
		{
			get
			{
				if (_PayInPayOutList == null)
				{
					PrepareList(listConfig.Criteria);

					OnDataBindingChanged();
				}
				return _PayInPayOutListBindingSource;
			}
		}

		public int SelectedPayInPayOutId
		{
			get
			{
				return _selectedPayInPayOutId;
			}
		}

		public int SelectedPayInPayOutSessionId
		{
			get
			{
				return _selectedPayInPayOutSessionId;
			}
		}

		#endregion

		/// <summary>
		/// Returns without a message when nothing is selected; unlike ShowBelroZaInOutReport, it
		/// does not check that the row belongs to the active session.
		/// </summary>
		public void ShowPayInPayOutReport()
		{
			if (_selectedPayInPayOutId <= 0) return;

			if (_hasReprintRights == false)
			{
				WindowsHelper.ShowMessage("You do not have enough rights to do the operation.", MessageBoxIcon.Error);
				return;
			}

			TerminalPrintManager.Preview(ReportType.BelroZaInOut, this._selectedPayInPayOutId);
		}

		/// <summary>
		/// Loads the filter builder and docks it in the caller's panel; the criteria it produces
		/// come back through the FilterCriteriaChanged event.
		/// </summary>
		public void NewFilterCriteria(Panel panel)
		{
			_listFilterCriteriaBuilderManagerPresenter.Load();
			_listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
			panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
		}

		public void ExportReportDesignData()
		{
			if (_selectedPayInPayOutId <= 0)
			{
				WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
				return;
			}

			// The same short code selects the named report data service and the export folder
			// name.
			string ListShortCode = "BelroZaInOutReport";
			IReportDataService reportDataService = Unity.Instance.Resolve<IReportDataService>(ListShortCode);
			BelroZaInOutDocumentParamId documentParam = new BelroZaInOutDocumentParamId(_selectedPayInPayOutId);
			DataSet reportData = reportDataService.GetReportData(documentParam);

			string strReportName;
			TerminalInfo terminalinfo = TerminalInfo.Get(Environment.MachineName);
			// Without a terminal layout, the system default layout file is used; otherwise the
			// file name is the layout name followed directly by its ReportType text, under
			// ReportLayoutPath.
			if (!terminalinfo.BelroZaInOutReportSettings.ReportLayout.HasValue)
				strReportName = Path.Combine(VeldeBex.AppContext.SystemReportPath, "PayInOutDefault.rpt");
			else
				strReportName = Path.Combine(VeldeBex.AppContext.ReportLayoutPath, terminalinfo.BelroZaInOutReportSettings.ReportLayout.LayoutName + terminalinfo.BelroZaInOutReportSettings.ReportLayout.ReportType);

			string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			// Exports go to a fixed folder on the desktop, e.g.
			// Desktop\BelroZaInOutReportDesignData, which is created if needed.
			string destinationFolderPath = desktopFolder + "\\" + ListShortCode + "DesignData";

			if (!(Directory.Exists(destinationFolderPath))) Directory.CreateDirectory(destinationFolderPath);
			// Keeps the layout's file name and extension inside the export folder; the copy
			// overwrites an earlier export.
			string reportFilePath = destinationFolderPath + "\\" + Path.GetFileNameWithoutExtension(strReportName) + Path.GetExtension(strReportName);
			File.Copy(strReportName, reportFilePath, true);

			// The XML is named after the DataSet and is written with its schema so the column
			// types travel with the data; an earlier file is deleted first.
			string reportDataFilePath = Path.Combine(destinationFolderPath, reportData.DataSetName + ".xml");
			if (File.Exists(reportDataFilePath)) File.Delete(reportDataFilePath);
			reportData.WriteXml(reportDataFilePath, XmlWriteMode.WriteSchema);

			WindowsHelper.ShowMessage("Data exported successfully to Desktop\\BelroZaInOutReportDesignData folder.", MessageBoxIcon.Information);
		}

		#region Control Properties

		public bool AddEnabled
		{
			get
			{
				return AuthorizationRules.CanCreateObject(typeof(IXLEDEX.PayInPayOut.Business.PayInPayOutBackOffice));
			}
		}

		public string EditButtonText
		{
			get
			{
				// Users without edit rights get a View caption; the ampersand marks the keyboard
				// access key.
				return AuthorizationRules.CanEditObject(typeof(IXLEDEX.PayInPayOut.Business.PayInPayOutBackOffice)) ? "&Edit" : "&View";
			}
		}

		public bool PrintEnabled
		{
			get
			{
				return _hasReprintRights;
			}
		}
		#endregion

		#region Protected Methods

		protected override void BindToDomainModels()
		{
			if (_PayInPayOut == null) return;
			// Reading the configuration here, during construction, makes listConfig available
			// before the first List read.
			listConfig = BusinessListConfigReader.GetListConfiguration("BelroZaInOutList");

		}

		protected override void UnbindFromDomainModels()
		{
			if (_PayInPayOut == null) return;
			_PayInPayOut.Dispose();
			_PayInPayOut = null;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// A null current item is ignored, so the previous selection stays in place.
		/// </summary>
		private void _PayInPayOutListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (_PayInPayOutListBindingSource.Current != null)
			{
				if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
				{
					// Starts with the active session's id; when the table has rows for _sessionId,
					// the selected row's own value replaces it.
					_selectedPayInPayOutSessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
					// If no row has POSSessionId equal to _sessionId, the selection is cleared
					// even though a current item exists; for example, with _sessionId 5 and no row
					// in session 5, the selected id becomes 0.
					if (_PayInPayOutList.Tables[0].Select("POSSessionId = " + _sessionId).Length == 0)
						{
							_selectedPayInPayOutId = 0;
						}
						else
						{
							DataRow dataRow = ((DataRowView)_PayInPayOutListBindingSource.Current).Row;
							_selectedPayInPayOutId = DBValueToCLRConverter.ToInt(dataRow["BelroZaInOutId"]);
							_selectedPayInPayOutSessionId = DBValueToCLRConverter.ToInt(dataRow["POSSessionId"]);
						}
				}
				else
				{
					// Without session info, both ids reset to 0, which makes Edit and the reports
					// do nothing.
					_selectedPayInPayOutSessionId = 0;
					_selectedPayInPayOutId = 0;
				}

				// Only SelectedPayInPayOutId is announced, even though the session id may change
				// as well.
				OnPropertyChanged("SelectedPayInPayOutId");
			}
		}
		/// <summary>
		/// Handles the broker event raised after a save; the event data holds the saved id, and
		/// text that is not an integer is ignored.
		/// </summary>
		private void HandleResetPayInPayOutList(object sender, GlobalEventArgs e)
		{
			int payinpayoutId;
			if (!Int32.TryParse(e.EventData.ToString(), out payinpayoutId)) return;

			FilterCriteria filter = new FilterCriteria("BelroZaInOutId = " + payinpayoutId);
			// Fetches only that row; because PrepareList set BelroZaInOutId as the primary key,
			// Merge updates a matching row in place or appends a new one.
			DataSet reloadedPayInPayOut = _PayInPayOut.GetList(listConfig.Columns, filter);

				_PayInPayOutList.Tables[0].Merge(reloadedPayInPayOut.Tables[0]);

				if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
				{
					_sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
				}
				// Reapplying the session filter keeps only this session's rows visible, including
				// the merged one.
				_PayInPayOutListBindingSource.Filter = "POSSessionId = " + _sessionId;
		}

		/// <summary>
		/// Null criteria means the configured default; the table gets display properties and a
		/// BelroZaInOutId primary key, which Merge needs to update rows in place rather than add
		/// copies.
		/// </summary>
		private void PrepareList(FilterCriteria criteria)
		{
			if (criteria == null)
			{
				criteria = listConfig.Criteria;
				_PayInPayOutList = _PayInPayOut.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
			}
			else
				_PayInPayOutList = _PayInPayOut.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

			// Copies the display settings for each column from the configuration; ForceBoolean is
			// added only to checkbox-format columns.
			foreach (DataColumn column in _PayInPayOutList.Tables[0].Columns)
			{
				Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
				Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
				if (listConfig.IsCheckboxFormat(column.ColumnName))
					Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

				Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
				Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(column.ColumnName));
			}

			Utilities.AddTableProperty(_PayInPayOutList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
			Utilities.AddTableProperty(_PayInPayOutList.Tables[0], ExtendedTableProperties.ReadOnly, true);
			Utilities.SetPrimaryKey(_PayInPayOutList.Tables[0], "BelroZaInOutId");
			// Replacing the data source resets the current item, so the selection handler can run
			// before the session filter below is applied.
			_PayInPayOutListBindingSource.DataSource = _PayInPayOutList.Tables[0];

			if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
			{
				_sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
			}
			// Applied on every load, so only rows of the active session, or of the last known
			// session id, stay visible.
			_PayInPayOutListBindingSource.Filter = "POSSessionId = " + _sessionId;
		}
		/// <summary>
		/// Reacts only to filter changes for this list; it reloads with the new criteria and
		/// returns the table's total row count, which is not reduced by the session filter.
		/// </summary>
		private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
		{
			ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
			if (filterInfo.ListShortCode == "BelroZaInOutList")
			{
				PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
				filterInfo.RecordCount = _PayInPayOutList.Tables[0].Rows.Count;
			}
		}

		/// <summary>
		/// Mode "I" opens a Pay In dialog and any other non-empty value opens Pay Out; returns
		/// without a dialog when the presenter finds no active session.
		/// </summary>
		public void Add(string mode)
		{
			var presenter = new PayInPayOutPresenter(CallerModuleType.BackOffice, mode);
			if (!presenter.CanOpenPayInOut(null)) return;
			presenter.AddNew();
			var form = WindowsHelper.LoadControlInForm(presenter.UI, presenter.PaymentMode, true);
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.ShowDialog();
			WindowsHelper.UnloadControlFromForm(form, presenter.UI);
			form.Dispose();
			// Runs after the modal dialog closes and reloads the row with the currently selected
			// id; rows saved in the dialog are merged by HandleResetPayInPayOutList when the
			// presenter raises that event.
			FilterCriteria filter = new FilterCriteria("BelroZaInOutId = " + _selectedPayInPayOutId);
			DataSet reloadedPayInPayOut = _PayInPayOut.GetList(listConfig.Columns, filter);
			_PayInPayOutList.Tables[0].Merge(reloadedPayInPayOut.Tables[0]);
			presenter.Dispose();
			// Forces a full collection after the dialog, its controls and the presenter have been
			// released.
			GC.Collect();
		}

		public void Edit()
		{
			if (_selectedPayInPayOutId == 0) return;

			if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
			{
				_sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
			}
			else
				_sessionId = 0;

			// With no session info, _sessionId is 0, so a row from any real session is refused
			// with a warning instead of being opened.
			if (_sessionId != _selectedPayInPayOutSessionId)
			{
				WindowsHelper.ShowMessage("Last Session is already closed. Data cannot be modified.", MessageBoxIcon.Warning);
			}
			else
			{
				var presenter = new PayInPayOutPresenter(CallerModuleType.BackOffice, null);
				// The record is loaded before the form is built so the control shows its values;
				// the presenter disables OK for read-only records.
				presenter.Edit(_selectedPayInPayOutId);
				var form = WindowsHelper.LoadControlInForm(presenter.UI, presenter.PaymentMode, true);
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.FormBorderStyle = FormBorderStyle.FixedSingle;
				form.ShowDialog();
				WindowsHelper.UnloadControlFromForm(form, presenter.UI);
				form.Dispose();
				FilterCriteria filter = new FilterCriteria("BelroZaInOutId = " + _selectedPayInPayOutId);
				DataSet reloadedPayInPayOut = _PayInPayOut.GetList(listConfig.Columns, filter);
				// Merges the reloaded row so the grid shows the saved changes, with no wait for
				// the broker event.
				_PayInPayOutList.Tables[0].Merge(reloadedPayInPayOut.Tables[0]);

			}
		}

		/// <summary>
		/// Same preview as ShowPayInPayOutReport, but it first refuses rows outside the active
		/// session, then checks reprint rights.
		/// </summary>
		public void ShowBelroZaInOutReport()
		{
			if (_selectedPayInPayOutId == 0) return;
			if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
			{
				_sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
			}
			else
				_sessionId = 0;

			if (_sessionId != _selectedPayInPayOutSessionId)
			{
				WindowsHelper.ShowMessage("Last Session is already closed. Operation cannot be done.", MessageBoxIcon.Warning);
			}

			else if (this._hasReprintRights == false)
			{
				WindowsHelper.ShowMessage("You does not have enough rights to do the operation.", MessageBoxIcon.Error);
				return;
			}
			else
				TerminalPrintManager.Preview(ReportType.BelroZaInOut, this._selectedPayInPayOutId);
		}
		#endregion
	}
}
