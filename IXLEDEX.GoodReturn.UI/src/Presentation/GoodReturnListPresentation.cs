#region Namespaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NPOS.Types.GoodReturn;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using NPOS.Types;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Security;
using IXLEDEX.GoodReturn.Business;
using VeldeBex.Windows.Forms;
using VeldeBex;
using NPOS.Types.Terminal;
using IXLEDEX.Report.UI;
using VeldeBex.Reporting;
using NPOS.Types.Reporting.BackOffice.GRT;
using Microsoft.Practices.Unity;

#endregion

namespace IXLEDEX.GoodReturn.UI.Presentation
{
    /// <summary>
    /// Presenter class to provide appropriate service calls to view
    /// </summary>
    public class GoodReturnListPresentation : PresentationModelBase
    {
        #region Private Variables

        IGoodReturn _goodReturnModel = null;
        private DataSet _goodReturnList;
        private BindingSource _goodReturnListBindingSource;
        private int _selectedGoodReturnId;
        ConfiguredList listConfig;
        private TerminalInfo _currentTerminal;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        #endregion

        #region Public Events

        public event EventHandler<GlobalEventArgs> GoodReturnDeleted;
        private void OnGoodReturnDeleted(object sender, GlobalEventArgs e)
        {
            if (GoodReturnDeleted != null)
                GoodReturnDeleted(sender, e);
        }

        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the GoodReturnListPresentation class.
        /// </summary>
        /// <param name="goodReturnModel">Domain model instance for Goods Return</param>
        public GoodReturnListPresentation(IGoodReturn goodReturnModel)
        {
            _goodReturnModel = goodReturnModel;
            DisplayName = "Goods Return";
            _goodReturnListBindingSource = new BindingSource();
            _goodReturnListBindingSource.CurrentChanged += new EventHandler(_goodReturnListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReturnAdded", new EventHandler<GlobalEventArgs>(HandleGoodReturnAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReturnUpdated", new EventHandler<GlobalEventArgs>(HandleGoodReturnUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReturnDeleted", new EventHandler<GlobalEventArgs>(HandleGoodReturnDeleted));
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("GoodsReturnList");

            ApplicationEventBroker.Instance.RegisterPublisher("GoodReturnDeleted", this, "GoodReturnDeleted");

            BindToDomainModels();
        }

        #endregion

        #region Overriden Methods

        protected override void OnDispose()
        {
            // The filter builder's control is disposed as well as the presenter, because
            // NewFilterCriteria added it to a panel owned by the view.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            _goodReturnListBindingSource.CurrentChanged -= new EventHandler(_goodReturnListBindingSource_CurrentChanged);
            _goodReturnListBindingSource = null;

            // Each broker subscription is undone with the same handlers and event names as in the
            // constructor, so a disposed presenter no longer receives list updates.
            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReturnAdded", new EventHandler<GlobalEventArgs>(HandleGoodReturnAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReturnUpdated", new EventHandler<GlobalEventArgs>(HandleGoodReturnUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReturnDeleted", new EventHandler<GlobalEventArgs>(HandleGoodReturnDeleted));
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));

            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReturnDeleted", this, "GoodReturnDeleted");

            // Unbinding disposes the model, so the model must not be used after this point.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Public Properties

        public BindingSource List
        {
            get
            {
                // The list is built lazily on first read, using the configured default criteria;
                // later filter changes rebuild it through HandleFilterCriteriaChanged rather than
                // here.
                if (_goodReturnList == null)
                {
                    // Prepare the list using the default criteria
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _goodReturnListBindingSource;
            }
        }

        public int SelectedGoodReturnId
        {
            get { return _selectedGoodReturnId; }
        }


        #endregion

        #region Public Methods

        public void Add()
        {
            string message = "";
            // The model decides whether a new document may be created and supplies the message
            // explaining a refusal.
            if (!_goodReturnModel.CanAdd(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                return;
            }
            else
            {
                UserAction action = new UserAction(UserActions.Create, null);
                // The "action" override passes the create or edit intent to the GoodReturnUI
                // constructor resolved by Unity.
                ViewPart goodReturnUI = Unity.Instance.Resolve<GoodReturnUI>(new ParameterOverride("action", action));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(goodReturnUI, "GRTView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GRTView");
            }
        }

        public void Edit()
        {
            // Nothing happens when no row is selected; the id is 0 in that case.
            if (_selectedGoodReturnId > 0)
            {
                // Construct a filter criteria object
                FilterCriteria filter = new FilterCriteria(string.Concat("GRTDocId= ", _selectedGoodReturnId));

                // Construct a user action object to invoke the edit
                UserAction action = new UserAction(UserActions.Edit, filter);

                // Create the user interface asking the view to display contents for this action
                ViewPart goodReturnUI = Unity.Instance.Resolve<GoodReturnUI>(new ParameterOverride("action", action));

                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(goodReturnUI, "GRTView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GRTView");
            }
        }

        public void Delete()
        {
            if (_selectedGoodReturnId > 0)
            {
                string reason = string.Empty;
                //Check if the record is locked
                string lockCode = string.Concat(LockedDocumentTypes.GoodReturnPrint, "_", _selectedGoodReturnId);
                // A document locked under the print lock code cannot be deleted. The reason text
                // from the model is shown, and nothing is removed.
                if (_goodReturnModel.IsLocked(lockCode, out reason))
                {
                    WindowsHelper.ShowMessage(reason, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                    return;
                }
                // Confirm with the user that the operation is to be performed
                if (WindowsHelper.ConfirmDelete())
                {
                    // Construct a filter criteria object
                    FilterCriteria filter = new FilterCriteria(string.Concat("GRTDocId = ", _selectedGoodReturnId));

                    // Internally deletes from model and broadcasts the delete event
                    _goodReturnModel.Delete(filter);
                    // The list is updated by raising GoodReturnDeleted, which is published through
                    // the broker registered in the constructor. This presenter also subscribes to
                    // that event, so its own row is removed by HandleGoodReturnDeleted.
                    OnGoodReturnDeleted(this, new GlobalEventArgs(_selectedGoodReturnId));
                }
            }
        }

        public void ShowGRTReport()
        {
            if (_selectedGoodReturnId > 0)
            {
                TerminalPrintManager.Preview(ReportType.GRT, _selectedGoodReturnId);
            }
        }

        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;

            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public void ExportReportDesignData()
        {
            if (_selectedGoodReturnId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
                return;
            }
            //call service
            string reportName = "GRTReport";
            IReportDataService service = Unity.Instance.Resolve<IReportDataService>(reportName);
            GRTDocumentParamId criteria = new GRTDocumentParamId(_selectedGoodReturnId);
            DataSet ds = service.GetReportData(criteria);

            string sourceFile;

            // The terminal settings are read again here, so the latest report layout for this
            // machine is used rather than the copy taken at bind time.
            TerminalInfo _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);
            // With no layout configured for the terminal, the system default GRT document layout
            // is used.
            if (!_currentTerminal.GRTReportSettings.ReportLayout.HasValue)
                sourceFile = Path.Combine(VeldeBex.AppContext.SystemReportPath, "GRTDefaultDocument.rpt");
            else
                sourceFile = Path.Combine(VeldeBex.AppContext.ReportLayoutPath, _currentTerminal.GRTReportSettings.ReportLayout.LayoutName + _currentTerminal.GRTReportSettings.ReportLayout.ReportType);

            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            // Output goes to a fixed "GRTReportDesignData" folder on the current user's desktop,
            // matching the success message below.
            string reportFolder = folderPath + @"\" + reportName + "DesignData";
            if (!Directory.Exists(reportFolder))
                Directory.CreateDirectory(reportFolder);

            string reportLayoutFile = reportFolder + @"\" + Path.GetFileNameWithoutExtension(sourceFile) + Path.GetExtension(sourceFile);
            // Overwrite is enabled, so repeated exports replace the earlier layout copy.
            File.Copy(sourceFile, reportLayoutFile, true);

            string xmlFile = Path.Combine(reportFolder, ds.DataSetName + ".xml");
            // Any earlier export is removed first, so the file holds only this document's data.
            if (File.Exists(xmlFile))
                File.Delete(xmlFile);

            // The schema is written alongside the data so report design tools can build fields
            // from the XML alone.
            ds.WriteXml(xmlFile, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\GRTReportDesignData folder.", MessageBoxIcon.Information);
        }

        #endregion

        #region Security Rules

        /// <summary>
        /// Gets a boolean property that returns whether the user is allowed to create a new Goods Return
        /// </summary>
        public bool AddEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(GoodReturnModel));
            }
        }

        /// <summary>
        /// Gets a string value that represents 'Edit' to show the appropriate text on the UI
        /// depending on whether the user has write access or not
        /// </summary>
        public string EditButtonText
        {
            get
            {
                // Users without edit rights get the same action labelled "View"; the "&" marks the
                // keyboard accelerator.
                return AuthorizationRules.CanEditObject(typeof(GoodReturnModel)) ? "&Edit" : "&View";
            }

        }

        /// <summary>
        /// Gets a boolean property that returns whether the user is allowed to delete a Goods Return
        /// </summary>
        public bool DeleteEnabled
        {
            get
            {
                return AuthorizationRules.CanDeleteObject(typeof(GoodReturnModel));
            }
        }

        /// <summary>
        /// Gets a boolean property that returns whether the user is allowed to print a Goods Return
        /// </summary>
        public bool PrintEnabled
        {
            get
            {
                return AuthorizationRules.CanGetObject(typeof(GoodReturnModel));
            }
        }

        #endregion Security Rules

        #region Protected Methods

        protected override void BindToDomainModels()
        {
            // Without a model, the list configuration and terminal are never loaded, so List and
            // the event handlers depend on a non-null model.
            if (_goodReturnModel == null)
                return;

            listConfig = BusinessListConfigReader.GetListConfiguration("GoodsReturnList");
            _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);
        }

        protected override void UnbindFromDomainModels()
        {
            if (_goodReturnModel == null)
                return;

            // Call Dispose on the model to release the resources held by it...
            _goodReturnModel.Dispose();
            _goodReturnModel = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the CurrentChanged event for the inner _goodReturnListBindingSource
        /// to ensure that any time the Current object changes the _selectedGoodReturnId
        /// variable is updated to the latest value and the PropertyChanged event for
        /// SelectedGoodReturnId is fired.
        /// </summary>
        /// <param name="sender">
        /// Object {_goodReturnListBindingSource} that fired the event [PresentationModel]
        /// </param>
        /// <param name="e">
        /// Instance of the standard EventArgs class containing the event data.
        /// </param>
        private void _goodReturnListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRowView rowView = _goodReturnListBindingSource.Current as DataRowView;
            if (rowView == null)
            {
                // With no current row (empty list or cleared data source) the selection resets to
                // 0 so that actions guarded by "id > 0" do nothing.
                _selectedGoodReturnId = 0;
                OnPropertyChanged("SelectedGoodReturnId");
                return;
            }
            DataRow drv = rowView.Row;

            // A null or DBNull GRTDocId yields 0, which Edit, Delete, ShowGRTReport and
            // ExportReportDesignData treat as "nothing selected" because they require an id
            // greater than zero.
            _selectedGoodReturnId = DBValueToCLRConverter.ToInt(drv["GRTDocId"], 0);
            OnPropertyChanged("SelectedGoodReturnId");
        }

        private void HandleGoodReturnAdded(object sender, GlobalEventArgs e)
        {
            int _goodReturnId;
            // Event data is parsed as text, so a payload that does not parse as an integer is
            // ignored.
            if (Int32.TryParse(e.EventData.ToString(), out _goodReturnId))
            {
                FilterCriteria filter = new FilterCriteria(string.Concat("GRTDocId = ", _goodReturnId));
                DataSet ds = _goodReturnModel.GetList(listConfig.Columns, filter);

                //merge with the displayed data set
                _goodReturnList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleGoodReturnUpdated(object sender, GlobalEventArgs e)
        {
            int _goodReturnId;
            if (Int32.TryParse(e.EventData.ToString(), out _goodReturnId))
            {
                FilterCriteria filter = new FilterCriteria(string.Concat("GRTDocId = ", _goodReturnId));
                DataSet ds = _goodReturnModel.GetList(listConfig.Columns, filter);

                //merge with the displayed data set
                _goodReturnList.Tables[0].Merge(ds.Tables[0]);
            }
        }

        private void HandleGoodReturnDeleted(object sender, GlobalEventArgs e)
        {
            int _goodReturnId;
            if (Int32.TryParse(e.EventData.ToString(), out _goodReturnId))
            {
                //refresh the list
                DataRow[] rows = _goodReturnList.Tables[0].Select("GRTDocId= " + _goodReturnId);

                //delete from the dataset
                if (rows.Length > 0)
                    _goodReturnList.Tables[0].Rows.Remove(rows[0]);
            }
        }

        /// <summary>
        /// Prepares the UI List using the specified filter criteria
        /// </summary>
        /// <param name="criteria">
        /// Criteria used to filter records in the list
        /// </param>
        private void PrepareList(FilterCriteria criteria)
        {
            // Build list
            if (criteria == null)
            {
                // A null criteria falls back to the list configuration's default filter.
                criteria = listConfig.Criteria;
                _goodReturnList = _goodReturnModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _goodReturnList = _goodReturnModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Loop through the columns and set the properties for display on UI
            foreach (DataColumn col in _goodReturnList.Tables[0].Columns)
            {
                // Set the caption
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));

                // Set the format
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));

                // Set the Yes/No display format for boolean fields
                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);

                // Set the width as percentage
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
                // The net amount column is shown only when the model allows reading rates and
                // amounts. The name match ignores case and surrounding spaces.
                if (col.ColumnName.Trim().ToUpper() == "NETAMT")
                    Utilities.AddColumnProperty(col, ExtendedColumnProperties.Visible, _goodReturnModel.CanReadRateAndAmount);
            }

            // Set Table as Read-only to make it as a List.
            Utilities.AddTableProperty(_goodReturnList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // 'D' is passed through unchanged as the table's filter style.
            Utilities.AddTableProperty(_goodReturnList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            //Set Primary Key for the Table. This would help identifying a record.
            Utilities.SetPrimaryKey(_goodReturnList.Tables[0], "GRTDocId");

            // Set the datasource for the list
            _goodReturnListBindingSource.DataSource = _goodReturnList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo listInfo = (ListFilterInfo)e.EventData;

            // The filter event is broadcast to every list, so only filters meant for
            // "GoodsReturnList" rebuild this list.
            if (listInfo.ListShortCode == "GoodsReturnList")
            {
                PrepareList(new FilterCriteria(listInfo.FilterCriteria));
                // The row count is written back into the event's ListFilterInfo so the publisher
                // can read how many records match.
                listInfo.RecordCount = _goodReturnList.Tables[0].Rows.Count;
            }
        }

        #endregion

    }
}
