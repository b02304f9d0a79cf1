namespace IXLEDEX.PTCBill.UI.WinForm.Presentation
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Common.Types.ReportLayout;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.EventBroker;
    using VeldeBex.Lists;
    using VeldeBex.Lists.Business;
    using VeldeBex.Security;
    using VeldeBex.Types;
    using VeldeBex.Types.Lists;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using Microsoft.Practices.Unity;
    using IXLEDEX.PTCBill.Business;
    using IXLEDEX.Report.UI.WinForm;
    using NPOS.Types.PettyCash;
    using NPOS.Types.Terminal;

    /// <summary>
    /// This is the presentation model for the <see cref="PTCBillListUI"/> form.
    /// </summary>
    public class PTCBillListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Event to notify any petty cash bill is made void.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PTCBillVoid;

        private IPTCBillModel _ptcBillModel;
        private DataSet _ptcBillList;
        private BindingSource _ptcBillListBindingSource;
        private int _selectedPTCBillId;
        private ConfiguredList listConfig;
        private TerminalInfo _currentTerminal;

        private bool _HOAssignedDepositLayoutAvailable;
        private bool _HOAssignedRefundLayoutAvailable;

        /// <summary>
        /// Create a new presentation model for the <see cref="PTCBillListUI"/> presentation model.
        /// </summary>
        /// <param name="ptcBillModel">The domain model that is used to access required data.</param>
        public PTCBillListPresentation(IPTCBillModel ptcBillModel)
        {
            _ptcBillModel = ptcBillModel;
            DisplayName = "Petty Cash Bills";
            
            _ptcBillListBindingSource = new BindingSource();
            _ptcBillListBindingSource.CurrentChanged += 
                new EventHandler(_ptcBillListBindingSource_CurrentChanged);

            // subscribe to any new petty cash bill is made
            ApplicationEventBroker.Instance.RegisterSubscriber(
                "PTCBillAdded", new EventHandler<GlobalEventArgs>(HandlePTCBillAdded));

            // subscribe to any petty cash bill is made void
            ApplicationEventBroker.Instance.RegisterSubscriber(
                "PTCBillVoid", new EventHandler<GlobalEventArgs>(HandlePTCBillVoid));

            // register event to notify any petty cash bill is made void
            ApplicationEventBroker.Instance.RegisterPublisher(
                "PTCBillVoid", this, "PTCBillVoid");

            // Terminal settings are looked up by this machine's name, and ViewReport reads the
            // printing mode from them.
            _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);

            IReportLayoutDataAccess layoutManager
                = VeldeBex.Unity.Instance.Resolve<IReportLayoutDataAccess>();

            // Only non-extinct layouts in the PTCBill category count. The filter compares an
            // upper-cased value with a mixed-case literal, and the result is stored in the deposit
            // flag while the refund flag is never set here.
            DataSet ptcBillLayout = layoutManager.GetLayout(null,
                new FilterCriteria("UPPER(Category) = 'PTCBill' AND Extinct = 0"), null);
            _HOAssignedDepositLayoutAvailable = ptcBillLayout.Tables[0].Rows.Count > 0;

            // BindToDomainModels loads the list configuration that PrepareList and
            // HandlePTCBillAdded both depend on, so it must run before List is first read.
            BindToDomainModels();
        }
        #region Overriden methods
        protected override void OnDispose()
        {
            // The handler is detached before the binding source is dropped so that it stops firing
            // once the model is disposed.
            _ptcBillListBindingSource.CurrentChanged -=
                new EventHandler(_ptcBillListBindingSource_CurrentChanged);
            _ptcBillListBindingSource = null;

            // Unregistering with the same event name and handler method as the constructor removes
            // these subscriptions, so a disposed presentation model no longer receives broker
            // events.
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "PTCBillAdded", new EventHandler<GlobalEventArgs>(HandlePTCBillAdded));

            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "PTCBillVoid", new EventHandler<GlobalEventArgs>(HandlePTCBillVoid));

            ApplicationEventBroker.Instance.UnregisterPublisher(
                "PTCBillVoid", this, "PTCBillVoid");

            // Unbinding disposes the domain model, so it comes after every handler that uses
            // _ptcBillModel has been detached.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion
        #region Public members

        /// <summary>
        /// This property returns a <see cref="BindingSource"/> that contains a list of all Petty Cash Bills in the
        /// database.
        /// </summary>
        public BindingSource List
        {
            get
            {
                // The list is loaded lazily on first access, so the database is not queried until
                // the form binds to it; after that, changes arrive only through the broker events.
                if (_ptcBillList == null)
                {
                    this.PrepareList();
                    OnDataBindingChanged();
                }
                return _ptcBillListBindingSource;
            }
        }

        /// <summary>
        /// Retrieves the id of the selected Petty Cash Bill record.
        /// </summary>
        public int SelectedPTCBillId
        {
            get
            {
                return _selectedPTCBillId;
            }
        }

        /// <summary>
        /// Launches the Petty Cash Bill <see cref="PTCBillUI"/> user interface to
        /// create a new Petty Cash Bill.
        /// </summary>
        public void Add()
        {
            string message = string.Empty;

            bool canCreate = _ptcBillModel.CanCreatePTCBill(out message);

            if (canCreate == false)
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
            }
            else
            {
                UserAction action = new UserAction(UserActions.AddNew, null);

                ViewPart entryView = VeldeBex.Unity.Instance.Resolve<PTCBillUI>(
                    new ParameterOverride("action", action));

                // The bill view is added to the root window only once under the name
                // "PTCBillView"; if it is already present, the newly resolved entryView is not
                // added and the existing view is shown.
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("PTCBillView"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(entryView, "PTCBillView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PTCBillView");
            }
        }

        /// <summary>
        /// Launches the Petty Cash Bill <see cref="PTCBillUI"/> user interface to
        /// edit the Petty Cash Bill highlighted in the <see cref="PTCBillListUI"/> form.
        /// </summary>
        public void Edit()
        {
            if (_ptcBillListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No petty cash bill found for modification.", MessageBoxIcon.Error);
            }
            else
            {

                // The bill is opened by the id that was stored the last time the current row
                // changed.
                FilterCriteria criteria = new FilterCriteria("PTCBillId= " + _selectedPTCBillId);
                UserAction action = new UserAction(UserActions.Open, criteria);

                ViewPart entryView = VeldeBex.Unity.Instance.Resolve<PTCBillUI>(
                    new ParameterOverride("action", action));

                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("PTCBillView"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(entryView, "PTCBillView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PTCBillView");
            }
        }


        /// <summary>
        /// Voids a Petty Cash Bill.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When a bill has been made void the <see cref="PTCBillListUI"/> is
        /// updated as well the <see cref="PTCBillModel"/>.
        /// </para>
        /// </remarks>
        public void VoidPTCBill()
        {
            if (_ptcBillListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("Please select a petty cash bill to make it void. Cannot proceed.", MessageBoxIcon.Error);
            }
            else
            {
                if (WindowsHelper.ShowMessage("Do you really want to void the selected bill?",
                                                MessageBoxIcon.Question,
                                                MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                DataRow currentRow = ((DataRowView)_ptcBillListBindingSource.Current).Row;
                // The id is read from the current row again rather than from _selectedPTCBillId; a
                // null or unreadable value falls back to 0.
                int id = DBValueToCLRConverter.ToInt(currentRow["PTCBillId"], 0);
                _ptcBillModel.VoidBill(id);
                // Raising PTCBillVoid goes through the event broker registered in the constructor,
                // so this list, as a subscriber to the same event, removes the voided row in
                // HandlePTCBillVoid rather than reloading the whole list.
                OnPTCBillVoid(this, new GlobalEventArgs(id));

                WindowsHelper.ShowMessage("Selected bill is made void successfully.", MessageBoxIcon.Information);
            }
        }

        public void ViewReport()
        {
            // This checks whether the list has any rows at all, not whether a row is selected;
            // with rows present, SelectedPTCBillId is whatever row was last current, or 0 if the
            // selection never changed.
            if (_ptcBillList.Tables[0].Rows.Count == 0)
            {
                WindowsHelper.ShowMessage("No Petty Cash bill selected.", MessageBoxIcon.Error);
            }
            else
            {
                // Printing mode "G" opens a preview; every other value, including an empty one,
                // prints directly.
                if (_currentTerminal.PTCBillReportSettings.PrintingMode == "G")
                    TerminalPrintManager.Preview(ReportType.PTCBill, this.SelectedPTCBillId);
                else
                    TerminalPrintManager.Print(ReportType.PTCBill, this.SelectedPTCBillId, true);

                // The print count is increased by one whether the bill was previewed or printed.
                _ptcBillModel.IncrementPrintCount(this.SelectedPTCBillId, 1);
            }
        }


        #endregion
        #region Public properties
        
        public bool PTCBillListEditingAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// This property indicates whether the entry form can be enabled at the current
        /// moment. It returns false if the current user's role does not provide Create
        /// permission for the entry form.
        /// </summary>
        public bool AddEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(PTCBillModel));
            }
        }

        /// <summary>
        /// This property indicates what caption to show against the Edit button on
        /// the form.
        /// </summary>
        public string EditButtonText
        {
            get
            {
                return AuthorizationRules.CanEditObject(typeof(PTCBillModel)) ? "&Edit" : "&View";
            }
        }

        /// <summary>
        /// Gets a boolean value to indicate whether the VoidPTCBill operation
        /// should be enabled for the currently selected bill.
        /// </summary>
        public bool VoidEnabled
        {
            get
            {
                return _ptcBillModel.CanExecuteOperation("Void");
            }
        }

        /// <summary>
        /// Gets a boolean value to indicate whether the Reprint operation
        /// should be enabled for the currently selected bill.
        /// </summary>
        public bool ReprintEnabled
        {
            get
            {
                return _ptcBillModel.CanExecuteOperation("Reprint");
            }
        }

        #endregion
        #region Overridden methods.

        /// <inheritdoc/>
        /// <remarks>
        /// This method is invoked automatically when the constructor is called.
        /// </remarks>
        protected override void BindToDomainModels()
        {
            // With no domain model there is nothing to configure, and listConfig stays null.
            if (_ptcBillModel == null)
                return;

            listConfig = BusinessListConfigReader.GetListConfiguration("PTCBillList");

        }

        /// <inheritdoc/>
        /// <remarks>
        /// This method is invoked when the <see cref="IPresentationModel.Dispose"/> method
        /// is called.
        /// </remarks>
        protected override void UnbindFromDomainModels()
        {
            if (_ptcBillModel == null)
                return;

            _ptcBillModel.Dispose();
            _ptcBillModel = null;
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Responds to changes in the current row in the <see cref="BindingSource"/> object
        /// containing the list of Petty Cash Bill records.
        /// </summary>
        private void _ptcBillListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty, and the previous selection is kept in that
            // case.
            if (_ptcBillListBindingSource.Current != null)
            {
                DataRow currentRow = ((DataRowView)_ptcBillListBindingSource.Current).Row;
                _selectedPTCBillId = DBValueToCLRConverter.ToInt(currentRow["PTCBillId"], 0);
                OnPropertyChanged("SelectedPTCBillId");
            }
        }

        /// <summary>
        /// Respond to the "PTCBillAdded" event.
        /// </summary>
        private void HandlePTCBillAdded(
            object sender,
            GlobalEventArgs e
            )
        {
            int ptcBillId;
            // EventData is turned into text and parsed, so a publisher may send either an int or
            // its string form; anything that does not parse is ignored without a message.
            bool parseSuccess = int.TryParse(e.EventData.ToString(), out ptcBillId);

            if (parseSuccess)
            {
                FilterCriteria filter = new FilterCriteria("PTCBillId = " + ptcBillId);
                DataSet tempDataset = _ptcBillModel.GetList(listConfig.Columns, filter, null);

                // Merge relies on the primary key set in PrepareList; if the bill is not yet in
                // the list it is appended, otherwise the matching row is refreshed. This handler
                // assumes List has already been read, since _ptcBillList is only filled there.
                _ptcBillList.Tables[0].Merge(tempDataset.Tables[0]);
            }
        }

        /// <summary>
        /// Respond to the "PTCBillVoid" event.
        /// </summary>
        private void HandlePTCBillVoid(
            object sender,
            GlobalEventArgs e
            )
        {
            int ptcBillId;
            bool parseSuccess = int.TryParse(e.EventData.ToString(), out ptcBillId);

            if (parseSuccess)
            {
                // Select returns an empty array when the bill is not in the list, for example when
                // it was filtered out by the list criteria; in that case nothing is removed.
                DataRow[] foundRows = _ptcBillList.Tables[0].Select("PTCBillId = " + ptcBillId);

                if (foundRows.Length > 0)
                    _ptcBillList.Tables[0].Rows.Remove(foundRows[0]);
            }
        }

        /// <summary>
        /// This method prepares the <see cref="_ptcBillList"/> dataset and binds it to the list.
        /// </summary>
        private void PrepareList()
        {
            _ptcBillList = _ptcBillModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn col in _ptcBillList.Tables[0].Columns)
            {
                col.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                col.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    col.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);
                col.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
                col.AddColumnProperty(ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(col.ColumnName));
            }
            // The filter style 'D' and the column properties above are read by the list control
            // when it renders the table.
            _ptcBillList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            // Setting the primary key lets Merge in HandlePTCBillAdded update an existing row with
            // the same PTCBillId instead of appending a duplicate, and must happen before the
            // table is bound.
            _ptcBillList.Tables[0].SetPrimaryKey("PTCBillId");

            _ptcBillListBindingSource.DataSource = _ptcBillList.Tables[0];
        }

        private void OnPTCBillVoid(object sender, GlobalEventArgs e)
        {
            if (this.PTCBillVoid != null)
            {
                this.PTCBillVoid(sender, e);
            }
        }

        #endregion
    }
}
