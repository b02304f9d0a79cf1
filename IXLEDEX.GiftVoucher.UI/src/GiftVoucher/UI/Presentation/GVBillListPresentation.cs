/*
 * Shows a filterable list of gift voucher bills that loads on first use, and starts add, edit,
 * print and design-data export for the selected row. The constructor subscribes to three broker
 * events and reads the list configuration, but rows are fetched only when List is first read,
 * through PrepareList, which loads them from the IGVBill model and sets column display properties.
 * Selecting a row in the BindingSource sets _selectedGVBillId, which Edit, ShowGVReport and
 * ExportReportDesignData then read. Broker events either merge one refreshed row into the loaded
 * table or reload it under a new filter. OnDispose unregisters the events and disposes the model.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.GiftVoucher;
using NPOS.Types.Reporting.BackOffice.GiftVoucher;
using IXLEDEX.Report.UI;
using NPOS.Types.Terminal;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Reporting;
using GVBillUI = IXLEDEX.GiftVoucher.UI.WinForm.GVBillUI;

namespace IXLEDEX.GiftVoucher.UI.Presentation
{
    public class GVBillListPresentation : PresentationModelBase
    {
        private IGVBill _gvBills;
        /// <summary>
        /// Null until List is first read. Its first table is the bound data source, which the event
        /// handlers merge into or replace.
        /// </summary>
        private DataSet _issuedGVBillList;
        private BindingSource _GVBillListBindingSource;
        /// <summary>
        /// Key of the current row, read from POSGVBillId. It is 0 until a row is selected, and it
        /// keeps its last value when the current row becomes null.
        /// </summary>
        private int _selectedGVBillId;
        private TerminalInfo _currentTerminal;
        /// <summary>
        /// Set by BindToDomainModels from the GVBillList configuration. It supplies the columns,
        /// default criteria, sort order and per-column display settings.
        /// </summary>
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        /// <summary>
        /// create an instance
        /// </summary>
        public GVBillListPresentation(IGVBill gvBills)
        {
            _gvBills = gvBills;
            DisplayName = "Gift Voucher Bills";
            // The terminal settings are read once here, so ShowGVReport uses the printing mode
            // that applied when the presenter was created.
            _currentTerminal = TerminalInfo.Get(Environment.MachineName);

            _GVBillListBindingSource = new BindingSource();
            // Keeps _selectedGVBillId in step with the grid's current row.
            _GVBillListBindingSource.CurrentChanged += new EventHandler(_GVListBindingSource_CurrentChanged);

            // Each of these three subscriptions is matched by an UnregisterSubscriber call in
            // OnDispose with the same event name and handler method.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("GiftVoucherAdded",
                                           new EventHandler<GlobalEventArgs>(HandleGiftVoucherAdded));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("GiftVoucherUpdated",
                                           new EventHandler<GlobalEventArgs>(HandleGiftVoucherUpdated));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged",
                                          new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            // The short code is the same one read in BindToDomainModels and tested in
            // HandleFilterCriteriaChanged.
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("GVBillList");
            // Runs last, so listConfig is set before the first read of List uses it.
            BindToDomainModels();
        }

        /// <summary>
        /// Tears down in order: the filter UI and its presenter, the broker subscriptions, the
        /// binding source handler, then the model through UnbindFromDomainModels, and finally the
        /// base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("GiftVoucherAdded",
                                           new EventHandler<GlobalEventArgs>(HandleGiftVoucherAdded));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("GiftVoucherUpdated",
                                           new EventHandler<GlobalEventArgs>(HandleGiftVoucherUpdated));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged",
                                          new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));
            // The handler is detached before the field is nulled, because the handler dereferences
            // _GVBillListBindingSource.
            _GVBillListBindingSource.CurrentChanged -= new EventHandler(_GVListBindingSource_CurrentChanged);
            _GVBillListBindingSource = null;
            UnbindFromDomainModels();

            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // Only the first read fetches rows with the configured criteria and raises a data
                // binding change. Later reads return the same binding source, whose table the
                // event handlers change in place.
                if (_issuedGVBillList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _GVBillListBindingSource;
            }
        }

        public int SelectedGVId
        {
            get
            {
                return _selectedGVBillId;
            }
        }

        public void Add()
        {
            string error = string.Empty;

            // A closed session stops the editor from opening and shows a warning instead.
            if (!_gvBills.IsSessionActive())
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return;
            }

            UserAction action = new UserAction(UserActions.Add);
            ViewPart viewPart = Unity.Instance.Resolve<GVBillUI>("GVBill", new ParameterOverride("action", action));
            // When a GVBillView already exists in the root window, the newly resolved viewPart is
            // not added, and the existing view is shown.
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("GVBillView"))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewPart, "GVBillView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GVBillView");
        }

        public void Edit()
        {
            if (_selectedGVBillId == 0)
                return;
            // Builds a criteria string such as "POSGVBillId= 42" for the selected bill and hands
            // it to the editor through the Edit action.
            FilterCriteria criteria = new FilterCriteria("POSGVBillId= " + _selectedGVBillId);
            UserAction action = new UserAction(UserActions.Edit, criteria);
            ViewPart viewPart = Unity.Instance.Resolve<GVBillUI>("GVBill", new ParameterOverride("action", action));
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("GVBillView"))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewPart, "GVBillView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GVBillView");
        }

        public void ShowGVReport()
        {
            // The same mode value, 1, goes to both the print call and the print-count update.
            int printMode = 1;
            if (_selectedGVBillId <= 0)
                return;

            // Printing mode "G" opens a preview, and any other value prints directly. The print
            // count is incremented in both cases.
            if (_currentTerminal.GVReportSettings.PrintingMode == "G")
                TerminalPrintManager.Preview(ReportType.GVBill, _selectedGVBillId);
            else
                TerminalPrintManager.Print(ReportType.GVBill, _selectedGVBillId, true, printMode);

            _gvBills.IncrementPrintCount(_selectedGVBillId, printMode);
        }

        public void NewFilterCriteria(Panel panel)
        {
            // Each call adds the same filter builder control, docked left, to the panel passed in.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        /// <summary>
        /// Copies the selected bill's report layout, and an XML dump of its report data with
        /// schema, into a GVInvoiceReportDesignData folder on the user's desktop.
        /// </summary>
        public void ExportReportDesignData()
        {
            if (_selectedGVBillId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
                return;
            }

            string reportName = "GVInvoiceReport";

            // get data
            IReportDataService repo = Unity.Instance.Resolve<IReportDataService>(reportName);
            GVBillDocumentParamBillId billReport = new GVBillDocumentParamBillId(_selectedGVBillId);
            // The data service is resolved by the report name and queried with the selected bill
            // id.
            DataSet ds = repo.GetReportData(billReport);

            // Get the layout file path
            string orgRptFileName;
            // Terminal settings are read again here, unlike ShowGVReport, which uses the instance
            // from the constructor.
            TerminalInfo ti = TerminalInfo.Get(Environment.MachineName);
            if (ti.GVReportSettings.ReportLayout.HasValue)
            {
                // The layout file name is LayoutName and ReportType joined with no separator,
                // under the report layout path.
                orgRptFileName = Path.Combine(VeldeBex.AppContext.ReportLayoutPath, ti.GVReportSettings.ReportLayout.LayoutName + ti.GVReportSettings.ReportLayout.ReportType);
            }
            else
            {
                orgRptFileName = Path.Combine(VeldeBex.AppContext.SystemReportPath, "GVDefaultInvoice.rpt");
            }

            // create folder
            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            string desktopfolder = Path.Combine(desktop, reportName + "DesignData");
            if (!Directory.Exists(desktopfolder)) Directory.CreateDirectory(desktopfolder);

            // copy the layout to the desktop folder
            string newRptFileName = Path.Combine(desktopfolder, Path.GetFileNameWithoutExtension(orgRptFileName) + Path.GetExtension(orgRptFileName));
            File.Copy(orgRptFileName, newRptFileName, true);

            // dump the xml
            string xmlFileName = Path.Combine(desktopfolder, ds.DataSetName + ".xml");
            // The XML file is named after the DataSet, and any file from an earlier export is
            // deleted before it is rewritten.
            if (File.Exists(xmlFileName))
                File.Delete(xmlFileName);
            ds.WriteXml(xmlFileName, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\GVInvoiceReportDesignData folder.", MessageBoxIcon.Information);

        }

        public bool AddEnabled
        {
            get
            {
                return VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(IXLEDEX.GiftVoucher.Business.GVBillModel));
            }
        }

        public string EditButtonText
        {
            get
            {
                // Users without edit rights see View instead of Edit. The ampersand marks the
                // access key.
                return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(IXLEDEX.GiftVoucher.Business.GVBillModel)) ? "&Edit" : "&View";
            }
        }

        public bool ReprintEnabled
        {
            get
            {
                return _gvBills.CanExecuteOperation("Reprint");
            }
        }

        #region Protected methods

        /// <summary>
        /// Reads only the list configuration, because rows are fetched later by List. Does nothing
        /// when no model was given.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_gvBills == null)
                return;

            listConfig = BusinessListConfigReader.GetListConfiguration("GVBillList");
        }

        /// <summary>
        /// The presenter disposes the model it was given. Nulling the field makes a second call do
        /// nothing.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_gvBills == null)
                return;

            _gvBills.Dispose();
            _gvBills = null;

        }

        #endregion


        #region Private methods

        private void _GVListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // A null Current leaves the previous id unchanged. A missing key is converted with 0
            // as the fallback.
            if (_GVBillListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_GVBillListBindingSource.Current).Row;
                _selectedGVBillId = DBValueToCLRConverter.ToInt(row["POSGVBillId"], 0);
                OnPropertyChanged("SelectedGVId");
            }
        }

        private void PrepareList(FilterCriteria criteria)
        {
            // A null criteria falls back to the configured criteria. Both branches fetch with the
            // configured columns and sort order.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _issuedGVBillList = _gvBills.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _issuedGVBillList = _gvBills.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Each returned column gets its caption, visibility, format, optional boolean display
            // and width from the configuration.
            foreach (DataColumn column in _issuedGVBillList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                // Force boolean columns to show true/false instead of 0/1
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_issuedGVBillList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_issuedGVBillList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The primary key on POSGVBillId lets Merge in the event handlers replace a matching
            // row instead of adding a duplicate.
            Utilities.SetPrimaryKey(_issuedGVBillList.Tables[0], "POSGVBillId");

            // Reassigning the data source makes a filter change replace the whole bound table.
            _GVBillListBindingSource.DataSource = _issuedGVBillList.Tables[0];
        }

        #endregion

        #region Event handlers

        private void HandleGiftVoucherAdded(object sender, GlobalEventArgs e)
        {
            int itemId;
            // Before List is first read nothing is loaded; that first read will include the new row.
            if (_issuedGVBillList == null) return;
            // EventData must parse as the bill id, and other data is ignored. For id 42, the
            // single fetched row is added if absent or refreshes row 42 if present.
            if (int.TryParse(e.EventData.ToString(), out itemId))
            {
                FilterCriteria criteria = new FilterCriteria("POSGVBillId = " + itemId);
                DataSet ds = _gvBills.GetList(listConfig.Columns, criteria);
                _issuedGVBillList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleGiftVoucherUpdated(object sender, GlobalEventArgs e)
        {
            int itemId;
            // Refetches the bill by id and merges it over the existing row, which the primary key
            // set in PrepareList matches.
            if (int.TryParse(e.EventData.ToString(), out itemId))
            {
                FilterCriteria criteria = new FilterCriteria("POSGVBillId = " + itemId);
                DataSet ds = _gvBills.GetList(listConfig.Columns, criteria);
                _issuedGVBillList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        /// <summary>
        /// This event will e triggered when edit is completed 
        /// or when new filter is created
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo info = (ListFilterInfo)e.EventData;
            // Only events for the GVBillList short code reload this list. The new row count is
            // written back into the event's ListFilterInfo object.
            if (info.ListShortCode == "GVBillList")
            {
                PrepareList(new FilterCriteria(info.FilterCriteria));
                info.RecordCount = _issuedGVBillList.Tables[0].Rows.Count;
            }
        }

        #endregion

    }
}
