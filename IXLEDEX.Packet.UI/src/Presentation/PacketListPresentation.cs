/*
 * Backs the packet list screen: packets are fetched through the injected IPacket model into a
 * DataSet whose first table feeds a BindingSource, and the current row's id and number drive the
 * Edit, Delete, Void, Print and Export actions. The list loads lazily on the first read of List,
 * using the "PacketList" configuration read in BindToDomainModels, and is rebuilt when a
 * FilterCriteriaChanged event names that list. Broker events PacketAdded, PacketUpdated and
 * PacketDeleted patch the loaded table one row at a time instead of reloading it. The constructor
 * registers these subscriptions and the PacketDeleted publisher, and OnDispose removes them before
 * disposing the domain model.
 */
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Types.Lists;
using IXLEDEX.Report.UI;
using NPOS.Types.Reporting.BackOffice.Packet;
using NPOS.Types.Terminal;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Security;
using IXLEDEX.Inventory.UI;
using NPOS.Types.Packet;
using IXLEDEX.Packet.Business;
using NPOS.LicenseHelper;
using VeldeBex.Reporting;
using VeldeBex.EventBroker;
using System.IO;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Packet.UI.Presentation
{
    /// <summary>
    /// Presentation model for Paket List UI
    /// </summary>
    public partial class PacketListPresentation : PresentationModelBase
    {
        #region Declaration Section

        /// <summary>
        /// Reference to the inject Packet domain model
        /// </summary>
        private IPacket _packetModel;
        /// <summary>
        /// Packet dataset which holds the data which is wrapped in binding source
        /// </summary>
        private DataSet _packetList;
        /// <summary>
        /// Holds the list of Packet which is used for displaying in the list
        /// </summary>
        private BindingSource _packetListBindingSource;
        /// <summary>
        /// Holds the selected Packet Id
        /// </summary>
        private int _selectedPacketId;
        /// <summary>
        /// Holds the selected Packet No
        /// </summary>
        private string _selectedpacketNo;
        /// <summary>
        /// Refelects the list configuration object
        /// </summary>
        ConfiguredList listConfig;
        /// <summary>
        /// Reference to the List Filter Criteria Manager Presenter class
        /// </summary>
        FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        /// <summary>
        /// Holds the failure
        /// </summary>
        string failure;
        #endregion

        #region Events

        /// <summary>
        /// Packet Deleted event notifies the subscribed modules whenever 
        /// a Packet is deleted.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PacketDeleted;
        /// <summary>
        /// Raises PacketDeleted only when a handler is attached; the null check avoids a
        /// NullReferenceException when nothing has subscribed.
        /// </summary>
        private void OnPacketDeleted(object sender, GlobalEventArgs e)
        {
            if (PacketDeleted != null)
                PacketDeleted(sender, e);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the Presentation model
        /// </summary>
        public PacketListPresentation(IPacket packetModel)
            : base()
        {
            _packetModel = packetModel;
            DisplayName = "Packets";
            _packetListBindingSource = new BindingSource();
            // Keeps _selectedPacketId and _selectedpacketNo in step with the grid's current row,
            // so the action methods need no row argument.
            _packetListBindingSource.CurrentChanged += new EventHandler(_PacketListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("PacketAdded", HandlePacketAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("PacketUpdated", HandlePacketUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber("PacketDeleted", HandlePacketDeleted);
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", this.HandleFilterCriteriaChanged);
            // The short code "PacketList" must match the one HandleFilterCriteriaChanged compares
            // against, or filters built in this presenter are ignored.
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("PacketList");
            // The PacketDeleted event declared above is registered as the publisher of the same
            // topic this class subscribes to in the constructor.
            ApplicationEventBroker.Instance.RegisterPublisher(
                    "PacketDeleted", this, "PacketDeleted");
            // Runs last because it returns early when _packetModel is null; listConfig is then
            // left null, and reading List would throw.
            BindToDomainModels();
        }

        #endregion

        #region Public Methods

        protected override void OnDispose()
        {
            // The filter UI was added to a caller's panel in NewFilterCriteria, so it is disposed
            // here before its presenter.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            _packetListBindingSource.CurrentChanged -= new EventHandler(_PacketListBindingSource_CurrentChanged);
            _packetListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("PacketAdded", HandlePacketAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("PacketUpdated", HandlePacketUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber("PacketDeleted", HandlePacketDeleted);
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", this.HandleFilterCriteriaChanged);
            ApplicationEventBroker.Instance.UnregisterPublisher(
                                "PacketDeleted", this, "PacketDeleted");
            // The domain model is disposed only after every broker subscription is removed, so no
            // handler runs against a disposed or null model.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        /// <summary>
        /// Retrieves the List From the Model
        /// </summary>
        public BindingSource List
        {
            get
            {
                // First access loads the data; later reads return the same binding source, which
                // the broker handlers and filter changes keep up to date.
                if (_packetList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _packetListBindingSource;
            }
        }
        /// <summary>
        /// Holds the selectedPacket Id
        /// </summary>
        public int SelectedPacketId
        {
            get { return _selectedPacketId; }
        }
        /// <summary>
        /// Holds the selectedPacket No
        /// </summary>
        public string SelectedPacketNo
        {
            get { return _selectedpacketNo; }
        }
        /// <summary>
        /// Adds a Packet and Fires an event.
        /// </summary>
        public void Add()
        {
            if (_packetModel.IsPacketDateSettled())
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Generic_DocDate_SettledDateNotAllowed"), MessageBoxIcon.Error);
                return;
            }
            UserAction action = new UserAction(UserActions.New);
            ViewPart viewPart = (ViewPart)Unity.Instance.Resolve<PacketUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewPart, GetViewPartName());
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView(GetViewPartName());
        }
        /// <summary>
        /// Edit the Selected Packet
        /// </summary>
        public void Edit()
        {
            // An id of 0 means no row is current (see the CurrentChanged handler), so Edit
            // silently does nothing.
            if (_selectedPacketId > 0)
            {
                // For id 42 the edit form receives the criteria text "PacketId= 42".
                FilterCriteria criteria = new FilterCriteria("PacketId= " + _selectedPacketId);
                UserAction action = new UserAction(UserActions.Edit, criteria);
                ViewPart viewPart = (ViewPart)Unity.Instance.Resolve<PacketUI>(new ParameterOverride("action", action));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewPart, GetViewPartName());
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView(GetViewPartName());
            }
        }
        /// <summary>
        /// Deletes the selected Packet unless it is locked
        /// </summary>
        public void Delete()
        {
            if (_selectedPacketId <= 0)
            {
                return;
            }
            string LockedBy = string.Empty;
            // The lock key joins the enum member name and the id; for id 42 it is "Packet_42".
            string documentID = LockedDocumentTypes.Packet.ToString() + "_" + _selectedPacketId;
            // When the packet is locked, LockedBy returns the text shown to the user, and the
            // delete stops before any confirmation prompt.
            if (_packetModel.IsLocked(documentID, out LockedBy))
            {
                WindowsHelper.ShowMessage(LockedBy, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            if (!WindowsHelper.ConfirmDelete())
            {
                return;
            }
            FilterCriteria criteria = new FilterCriteria("PacketId = " + _selectedPacketId);
            // The deleted id travels as the event data; HandlePacketDeleted parses it back with
            // int.TryParse on its ToString text.
            _packetModel.Delete(criteria);
            OnPacketDeleted(this, new GlobalEventArgs(_selectedPacketId));
        }

        public void ShowPacketReport()
        {
            string errormessage = "";
            // The error message returned by CanPrint is shown as is, and the preview is skipped.
            if (!_packetModel.CanPrint(out errormessage))
            {
                WindowsHelper.ShowMessage(errormessage, MessageBoxIcon.Error);
                return;
            }
            Report.UI.TerminalPrintManager.Preview(ReportType.Packet, _selectedPacketId);
        }

        public void NewFilterCriteria(Panel panel)
        {
            // Load runs before the UI is docked and added, so the panel receives a control that is
            // already populated.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public bool AddEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(PacketModel));
            }

        }

        public string EditButtonText
        {
            get
            {
                // The ampersand marks the Alt-key mnemonic; users without edit rights see "View",
                // but the button still calls Edit.
                return AuthorizationRules.CanEditObject(typeof(PacketModel)) ? "&Edit" : "&View";
            }
        }

        public bool DeleteEnabled
        {
            get { return AuthorizationRules.CanDeleteObject(typeof(PacketModel)); }
        }

        public bool PrintEnabled
        {
            // CanPrint's message is stored in the failure field and discarded; only the boolean
            // result is used.
            get { return _packetModel.CanPrint(out failure); }
        }

        public bool VoidEnabled
        {
            get { return _packetModel.CanVoid(); }
        }

        public void VoidPacket()
        {
            if (WindowsHelper.ShowMessage("Do you really want to void the selected packet?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) ==
                         DialogResult.No)
                return; 
            System.Data.DataTable errorItems;
            System.Data.DataTable nonInventoryItems;

            // On failure the model fills errorItems and nonInventoryItems, which are handed to the
            // inventory post summary view along with the model's PacketNo.
            bool isSuccess = _packetModel.VoidPacket(_selectedPacketId, out errorItems, out nonInventoryItems);
            if (!isSuccess)
            {
                ViewPart viewPart = (ViewPart)Unity.Instance.Resolve<InventoryPostSummaryUI>(new ParameterOverride("errorItems", errorItems), new ParameterOverride("nonInventoryItems", nonInventoryItems), new ParameterOverride("docNumber", _packetModel.PacketNo));
                // The summary view is added to its region only once; later failures show the view
                // already registered under that name.
                if (!RegionManager.Instance.GetRegion(SystemRegionsInventory.InventoryPostSummary).ContainsView(SystemRegionsInventory.InventoryPostSummaryView))
                    RegionManager.Instance.GetRegion(SystemRegionsInventory.InventoryPostSummary).AddView(viewPart, SystemRegionsInventory.InventoryPostSummaryView);
                RegionManager.Instance.GetRegion(SystemRegionsInventory.InventoryPostSummary).ShowView(SystemRegionsInventory.InventoryPostSummaryView);

                return;
            }
            // The message uses the packet number taken from the current row, not the model's
            // PacketNo.
            WindowsHelper.ShowMessage(string.Format("Packet '{0}' is made void successfully.", SelectedPacketNo), MessageBoxIcon.Information);
        }   

        public void ExportReportDesignData()
        {
            if (this.SelectedPacketId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
                return;
            }

            string reportName = "PacketReport";

            // Resolves the IReportDataService registered in Unity under the name "PacketReport",
            // which also names the export folder.
            IReportDataService reportDataService = Unity.Instance.Resolve<IReportDataService>(reportName);
            PacketDocumentParamId reportParam = new PacketDocumentParamId(this.SelectedPacketId);
            DataSet ds = reportDataService.GetReportData(reportParam);
           
            string reportLayoutPath;
            
            TerminalInfo terminalInfo = TerminalInfo.Get(Environment.MachineName);
            
            // With no ReportLayout value on this machine's terminal settings, the system default
            // layout is copied; otherwise the custom Packet.rpt from the report layout path is
            // used.
            if (!terminalInfo.PacketReportSettings.ReportLayout.HasValue)
                reportLayoutPath = Path.Combine(AppContext.SystemReportPath, "PacketDocumentDefault.rpt");
            else
                reportLayoutPath = Path.Combine(AppContext.ReportLayoutPath, "Packet.rpt");

            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            // The folder is named after the report, for example Desktop\PacketReportDesignData,
            // and is created if missing.
            string exportFolder = desktop + "\\" + reportName + "DesignData";
            if (!Directory.Exists(exportFolder))
                Directory.CreateDirectory(exportFolder);

            // The copied layout keeps its base name, for example PacketDocumentDefault.rpt, and
            // overwrites any earlier export.
            string reportFile = exportFolder + "\\" + Path.GetFileNameWithoutExtension(reportLayoutPath) + ".rpt";
            File.Copy(reportLayoutPath, reportFile, true);

            string dataFile = Path.Combine(exportFolder, ds.DataSetName + ".xml");
            // A previous export of the same DataSet name is deleted first, so the write starts
            // from an empty file.
            if (File.Exists(dataFile))
                File.Delete(dataFile);

            // WriteSchema embeds the column types with the rows, so a report designer can read the
            // XML back with the same structure.
            ds.WriteXml(dataFile, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\PacketReportDesignData folder.", MessageBoxIcon.Information);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Bind Presentation Model to Domain Model
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_packetModel == null)
                return;
            // listConfig supplies the columns, default criteria, sort order, captions, formats and
            // widths that PrepareList applies.
            listConfig = BusinessListConfigReader.GetListConfiguration("PacketList");
        }
        /// <summary>
        /// Unbind Presentation Model from Domain Model
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_packetModel == null)
                return;
            // This presentation owns the injected model; after Dispose, _packetModel is null and
            // must not be used again.
            _packetModel.Dispose();
            _packetModel = null;
        }
        /// <summary>
        /// Updates the selected Packet when the current row changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _PacketListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty or unbound; the selection then resets to id 0
            // and an empty number.
            DataRowView current = _packetListBindingSource.Current as DataRowView;
            if (current == null)
            {
                _selectedPacketId = 0;
                _selectedpacketNo = "";
                OnPropertyChanged("SelectedPacketId");
                return;
            }
            DataRow drList = current.Row;
            // DBNull or unconvertible values fall back to the defaults given, 0 and "".
            _selectedPacketId = DBValueToCLRConverter.ToInt(drList["PacketId"], 0);
            _selectedpacketNo = DBValueToCLRConverter.ToString(drList["PacketNo"], "");
            // Only SelectedPacketId is announced; bindings on SelectedPacketNo get no separate
            // notification, although it changes together with the id.
            OnPropertyChanged("SelectedPacketId");
        }
        private void HandlePacketAdded(object sender, GlobalEventArgs e)
        {
            int packetID;
            // Event data whose text is not an integer id is ignored.
            if (_packetList != null && int.TryParse(e.EventData.ToString(), out packetID))
            {
                FilterCriteria criteria = new FilterCriteria("PacketId = " + packetID);
                // Fetches just that packet with the list's configured columns and no sort order,
                // so the merged row has the same shape as the table.
                DataSet addedData = _packetModel.GetList(listConfig.Columns, criteria, null);
                // Merge matches rows on the primary key set in PrepareList, so an existing row is
                // updated in place instead of duplicated. An event before the List property has
                // loaded the list is ignored, since that load reads current data.
                _packetList.Tables[0].Merge(addedData.Tables[0]);
            }            
        }
        /// <summary>
        /// Same as HandlePacketAdded: the edited row is re-read and merged over the existing one by
        /// its PacketId key.
        /// </summary>
        private void HandlePacketUpdated(object sender, GlobalEventArgs e)
        {
            int packetID;
            if (_packetList != null && int.TryParse(e.EventData.ToString(), out packetID))
            {
                FilterCriteria criteria = new FilterCriteria("PacketId = " + packetID);
                DataSet addedData = _packetModel.GetList(listConfig.Columns, criteria, null);
                _packetList.Tables[0].Merge(addedData.Tables[0]);
            }
        }
        private void HandlePacketDeleted(object sender, GlobalEventArgs e)
        {
            int packetID;
            if (_packetList != null && int.TryParse(e.EventData.ToString(), out packetID))
            {
                // Because PacketId is the table's primary key, Select returns at most one row;
                // when no row matches, the table is left unchanged.
                DataRow[] rows = _packetList.Tables[0].Select("PacketId = " + packetID);
                if (rows.Length != 0)
                    _packetList.Tables[0].Rows.Remove(rows[0]);
            }
        }
        private void PrepareList(FilterCriteria criteria)
        {
            // A null criteria falls back to the configured default, so the List getter and filter
            // changes share one load path.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _packetList = _packetModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _packetList = _packetModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Captions, formats, checkbox rendering and percentage widths from the list
            // configuration are attached to each column as extended properties for the grid.
            foreach (DataColumn dc in _packetList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));

                if (listConfig.IsCheckboxFormat(dc.ColumnName))
                    Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }

            Utilities.AddTableProperty(_packetList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_packetList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The primary key is set on every rebuild; the Merge calls in the add and update
            // handlers depend on it to replace rows rather than append them.
            Utilities.SetPrimaryKey(_packetList.Tables[0], "PacketId");
            // Pointing the binding source at the new table replaces the rows the grid shows,
            // without replacing the BindingSource object callers hold.
            _packetListBindingSource.DataSource = _packetList.Tables[0];
        }
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The cast throws InvalidCastException if EventData is not a ListFilterInfo; events
            // for other lists pass through untouched.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            if (filterInfo.ListShortCode == "PacketList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The row count is written back into the shared event data, where the publisher of
                // the filter change can read it.
                filterInfo.RecordCount = _packetList.Tables[0].Rows.Count;
            }
        }
        #endregion
    }
}
