/*
 * Supplies the gift voucher bill list and the actions behind GVBillList. The list loads from
 * IGVBill on the first read of List, using the "GVBillList" list configuration read at
 * construction. Rows fetched when GiftVoucherAdded or GiftVoucherUpdated events arrive are merged
 * in to keep it current. The binding source's current row sets the selected bill id that Edit and
 * ShowGVReport act on. Disposal unregisters the event subscriptions and disposes the IGVBill
 * instance.
 */
namespace IXLEDEX.GiftVoucher.UI.WinForm.Presentation
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Microsoft.Practices.Unity;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.EventBroker;
    using VeldeBex.Lists;
    using VeldeBex.Lists.Business;
    using VeldeBex.Security;
    using VeldeBex.Types.Lists;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using NPOS.Types.GiftVoucher;
    using NPOS.Types.Terminal;
    using IXLEDEX.GiftVoucher.Business;
    using IXLEDEX.Report.UI.WinForm;

    /// <summary>
    /// Summary description for GVBillListPresentation.
    /// </summary>
    public class GVBillListPresentation : PresentationModelBase
    {
        private IGVBill _gvBills;
        private System.Data.DataSet _issuedGVBillList;
        private BindingSource _GVBillListBindingSource;
        private int _selectedGVBillId;
        private TerminalInfo _currentTerminal;
        private ConfiguredList listConfig;

        #region Class Construction & Destruction

        public GVBillListPresentation(IGVBill gvBills)
        {
            _gvBills = gvBills;

            this.DisplayName = "Gift Voucher Bills";
            // This machine's terminal settings decide in ShowGVReport whether a bill is previewed
            // or printed.
            _currentTerminal = TerminalInfo.Get(Environment.MachineName);

            _GVBillListBindingSource = new BindingSource();
            _GVBillListBindingSource.CurrentChanged += new EventHandler(_GVListBindingSource_CurrentChanged);

            // OnDispose unregisters these with the same handler methods.
            ApplicationEventBroker.Instance.RegisterSubscriber("GiftVoucherAdded", HandleGiftVoucherAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("GiftVoucherUpdated", HandleGiftVoucherUpdated);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber("GiftVoucherAdded", HandleGiftVoucherAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("GiftVoucherUpdated", HandleGiftVoucherUpdated);

            _GVBillListBindingSource.CurrentChanged -= new EventHandler(_GVListBindingSource_CurrentChanged);
            _GVBillListBindingSource = null;

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The first read loads the data and raises DataBindingChanged so the view can bind. Later
        /// reads return the same BindingSource without reloading, even after rows are merged into
        /// the table.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_issuedGVBillList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }

                return _GVBillListBindingSource;
            }
        }

        public int SelectedGVId
        {
            get { return _selectedGVBillId; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// When the settlement threshold is crossed, only the status message from IGVBill is shown
        /// and no bill view opens.
        /// </summary>
        public void Add()
        {
            string statusMessage = String.Empty;

            //Stop GV issue/Re-issue if settlement threshold limit cross
            if (_gvBills.IsSettlementThresholdCrossed(out statusMessage))
            {
                WindowsHelper.ShowMessage(statusMessage, MessageBoxIcon.Error);
            }
            else
            {
                UserAction action = new UserAction(UserActions.CreateObject, null);

                // Create a new view part and give it to the Region Manager to be presented
                ViewPart _newGVBill =
                    Unity.Instance.Resolve<GVBillUI>(
                        "GVBill",
                        new ParameterOverride("action", action));

                // A GVBillUI is resolved on every call, but it is added only if no view is
                // registered as "GVBillView". Otherwise the view already there is shown and the
                // new instance goes unused.
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("GVBillView"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(_newGVBill, "GVBillView");

                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GVBillView");
            }
        }

        public void Edit()
        {
            // Zero means no row has been selected yet. For a selected id of 42, the criteria text
            // becomes "POSGVBillId= 42" and is passed to the bill view with an EditObject action.
            if (_selectedGVBillId == 0) return;
            FilterCriteria criteria = new FilterCriteria("POSGVBillId= " + _selectedGVBillId);

            UserAction action = new UserAction(UserActions.EditObject, criteria);

            // Create a new view part and give it to the Region Manager to be presented
            ViewPart _gvBill =
                Unity.Instance.Resolve<GVBillUI>(
                    "GVBill",
                    new ParameterOverride("action", action));

            // Same rule as in Add: an already registered "GVBillView" is shown in place of the
            // newly resolved one.
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("GVBillView"))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(_gvBill, "GVBillView");

            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GVBillView");
        }

        public void ShowGVReport()
        {
            if (_selectedGVBillId <= 0) return;

            // Printing mode "G" opens a preview, and any other value prints directly. In either
            // case the print count is then raised by one.
            if (_currentTerminal.GVReportSettings.PrintingMode == "G")
                TerminalPrintManager.Preview(ReportType.GVBill, _selectedGVBillId);
            else
                TerminalPrintManager.Print(ReportType.GVBill, _selectedGVBillId, true);

            _gvBills.IncrementPrintCount(_selectedGVBillId, 1);
        }
        #endregion

        #region Presentation Model Properties

        /// <summary>
        /// These getters are read by the view's bindings and check the current user's rights, or
        /// the IGVBill operation, at the moment they are read.
        /// </summary>
        public bool AddEnabled
        {
            get { return AuthorizationRules.CanCreateObject(typeof(GVBillModel)); }
        }

        public string EditButtonText
        {
            get
            {
                return AuthorizationRules.CanEditObject(typeof(GVBillModel)) ? "&Edit" : "&View";
            }
        }

        public bool ReprintEnabled
        {
            get
            {
                return _gvBills.CanExecuteOperation("Reprint");
            }
        }
        #endregion

        #region Data Binding

        protected override void BindToDomainModels()
        {
            if (_gvBills == null) return;
            // This configuration's columns, criteria, sort order, captions and formats drive
            // PrepareList and the rows fetched by the event handlers.
            listConfig = BusinessListConfigReader.GetListConfiguration("GVBillList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_gvBills == null) return;

            // The IGVBill instance is owned here and is disposed with the model.
            _gvBills.Dispose();
            _gvBills = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Takes the id from the new current row, falling back to 0, and raises SelectedGVId. When
        /// there is no current row the last id is kept, so Edit and ShowGVReport still act on it.
        /// </summary>
        void _GVListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_GVBillListBindingSource.Current != null)
            {
                DataRow dRow = ((DataRowView)_GVBillListBindingSource.Current).Row;
                _selectedGVBillId = DBValueToCLRConverter.ToInt(dRow["POSGVBillId"], 0);

                OnPropertyChanged("SelectedGVId");
            }
        }

        private void PrepareList()
        {
            _issuedGVBillList = _gvBills.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            // Each column gets its caption, visibility, format and width percentage from the list
            // configuration. Columns in checkbox format are forced to show as booleans.
            foreach (DataColumn column in _issuedGVBillList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_issuedGVBillList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_issuedGVBillList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // The primary key lets DataTable.Merge in the event handlers replace the row with the
            // same POSGVBillId instead of appending a duplicate.
            Utilities.SetPrimaryKey(_issuedGVBillList.Tables[0], "POSGVBillId");
            _GVBillListBindingSource.DataSource = _issuedGVBillList.Tables[0];
        }

        void HandleGiftVoucherAdded(object sender, GlobalEventArgs e)
        {
            int gvId;

            // Before List is first read nothing is loaded; that first read will include the new row.
            if (_issuedGVBillList == null) return;

            // Event data that does not parse as an integer is ignored.
            if (int.TryParse(e.EventData.ToString(), out gvId))
            {
                var criteria = new FilterCriteria("POSGVBillId = " + gvId);
                var newRowData = _gvBills.GetList(listConfig.Columns, criteria);

                // Merges into the loaded table.
                _issuedGVBillList.Tables[0].Merge(newRowData.Tables[0]);
            }
        }

        void HandleGiftVoucherUpdated(object sender, GlobalEventArgs e)
        {
            int gvId;

            // Merging on the primary key overwrites the matching row with the values just read, so
            // the grid shows the change without a reload.
            if (int.TryParse(e.EventData.ToString(), out gvId))
            {
                var criteria = new FilterCriteria("POSGVBillId = " + gvId);
                var newRowData = _gvBills.GetList(listConfig.Columns, criteria);

                _issuedGVBillList.Tables[0].Merge(newRowData.Tables[0]);
            }
        }

        #endregion
    }
}
