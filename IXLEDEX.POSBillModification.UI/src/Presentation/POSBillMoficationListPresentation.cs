/*
 * Shows a read-only, filterable list of POS bills and lets the user open the selected bill for
 * editing or export its invoice report data to the desktop. The constructor subscribes to two
 * broker events, reads the list configuration and wires the binding source. The rows are fetched
 * lazily on the first read of List, which also raises DataBindingChanged. Selection flows from the
 * binding source's CurrentChanged into _selectedId, and Edit and ExportReportDesignData both
 * require it to be positive. A filter change rebuilds the whole table through PrepareList, while
 * BillUpdated merges only the changed bill into the existing table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.AppSettings;
using VeldeBex.Lists.UI.WinForm.Presenter;
using Microsoft.Practices.Unity;
using IXLEDEX.POSBillModification.Business;
using IXLEDEX.POSBillModification.UI.Views;
using NPOS.Types.POSBillModification;
using NPOS.Types.Reporting.POS;
using NPOS.Types.Terminal;

namespace IXLEDEX.POSBillModification.UI.Presentation
{
    /// <summary>
    /// List Presenter for presenting a read-only list of POS bill.
    /// </summary>
    public class POSBillMoficationListPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Private/Protected Variables

        /// <summary>
        /// Supplies the list rows. It is set to null in UnbindFromDomainModels after being
        /// disposed.
        /// </summary>
        private IPOSBillModificationModel _posBillModificationModel;

        /// <summary>
        /// Null until List is first read; PrepareList replaces it on every filter change, and its
        /// first table holds the rows.
        /// </summary>
        private DataSet _posBillList;

        private BindingSource _posBillListBindingSource;
        /// <summary>
        /// POSBillId of the current row. It stays 0 until a row becomes current, and is also 0 when
        /// the row's value does not convert.
        /// </summary>
        private int _selectedId;

        /// <summary>
        /// Loaded in BindToDomainModels; provides the columns, default criteria, sort order and
        /// per-column caption, format and width.
        /// </summary>
        ConfiguredList listConfig;
        FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        #endregion

        #region Constructor Methods

        /// <summary>
        /// Parameterised constructor which accepts POS bill list model.
        /// </summary>
        /// <param name="posBillModificationModel"></param>
        public POSBillMoficationListPresentation(IPOSBillModificationModel posBillModificationModel)
        {
            _posBillModificationModel = posBillModificationModel;
            DisplayName = "Bill Modification";

            // Both subscriptions are removed again in OnDispose.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("BillUpdated", HandleBillUpdated);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged",
                HandleFilterCriteriaChanged);
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("POSBillList");
            _posBillListBindingSource = new BindingSource();
            _posBillListBindingSource.CurrentChanged += new EventHandler(_posBillListBindingSource_CurrentChanged);
            // Must follow the model assignment, because BindToDomainModels returns early on a null
            // model and listConfig then stays null.
            BindToDomainModels();
        }
        #endregion

        #region Presentation model event handlers

        protected override void OnDispose()
        {
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            _posBillListBindingSource.CurrentChanged -= new EventHandler(_posBillListBindingSource_CurrentChanged);
            _posBillListBindingSource = null;
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("BillUpdated", HandleBillUpdated);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged",
                HandleFilterCriteriaChanged);
            // Runs after the broker unsubscriptions, so HandleBillUpdated cannot fire once the
            // model has been disposed and nulled.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Presenter properties

        public BindingSource List
        {
            get
            {
                // Only the first read fetches data; later reads return the same binding source,
                // whose DataSource PrepareList reassigns on filter changes.
                if (_posBillList == null)
                {
                    // Passing the configured criteria here takes the same path as passing null,
                    // since PrepareList falls back to listConfig.Criteria.
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }

                return _posBillListBindingSource;
            }
        }

        public int SelectedId
        {
            get { return _selectedId; }
        }

        public void Edit()
        {
            // No row selected, or the row's id did not convert, so nothing is opened.
            if (_selectedId <= 0)
                return;

            // For example, a selected id of 42 gives the filter "POSBillId = 42".
            FilterCriteria criteria = new FilterCriteria("POSBillId = " + _selectedId);
            UserAction action = new UserAction(UserActions.Edit, criteria);
            // The override fills the constructor parameter named "action" with the edit action and
            // its single-bill filter.
            ViewPart view = Unity.Instance.Resolve<UnsettledPOSBillUI>(new Microsoft.Practices.Unity.ParameterOverride("action", action));

            // The view is added under the fixed name "POSBillView" and then shown by that name.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "POSBillView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("POSBillView");
        }

        public void NewFilterCriteria(Panel panel)
        {
            // The filter builder UI is loaded before it is docked left and placed into the given
            // panel.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public void ExportReportDesignData()
        {
            if (_selectedId <= 0)
                return;

            string reportName = "POSInvoiceReport";
            // Resolves the report data service registered under the name "POSInvoiceReport".
            VeldeBex.Reporting.IReportDataService reportDataService = Unity.Instance.Resolve<VeldeBex.Reporting.IReportDataService>(reportName);
            POSBillDocumentParamId _documentParam = new POSBillDocumentParamId(_selectedId);
            DataSet dataSet = reportDataService.GetReportData(_documentParam);

            //get system report
            string reportFullPath;
            TerminalInfo localTerminal = TerminalInfo.Get(System.Environment.MachineName);
            // The local terminal is looked up by machine name. Without a layout it uses
            // POSDefaultInvoice.rpt from the system report path; otherwise it uses LayoutName plus
            // "." plus ReportType from the layout path, e.g. "Invoice" and "rpt" give Invoice.rpt.
            if (!localTerminal.POSReportSettings.ReportLayout.HasValue)
                reportFullPath = System.IO.Path.Combine(VeldeBex.AppContext.SystemReportPath, "POSDefaultInvoice.rpt");
            else
                reportFullPath = System.IO.Path.Combine(VeldeBex.AppContext.ReportLayoutPath, localTerminal.POSReportSettings.ReportLayout.LayoutName + "." + localTerminal.POSReportSettings.ReportLayout.ReportType);


            //create folder on desktop
            string specialDesktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // For example, this yields <Desktop>\POSInvoiceReportDesignData, created on first
            // export and reused afterwards.
            string dataPath = specialDesktopFolder + "\\" + reportName + "DesignData";
            if (!System.IO.Directory.Exists(dataPath))
                System.IO.Directory.CreateDirectory(dataPath);

            //copy the report to folder
            string reportDesignPath = dataPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(reportFullPath) + System.IO.Path.GetExtension(reportFullPath);
            // The third argument true overwrites a report copied by an earlier export.
            System.IO.File.Copy(reportFullPath, reportDesignPath, true);

            //export data and copy
            string reportXmlPath = System.IO.Path.Combine(dataPath, dataSet.DataSetName + ".xml");
            // The XML file is named after the DataSet's name. Any old file is deleted first, and
            // WriteSchema stores the schema alongside the rows.
            if (System.IO.File.Exists(reportXmlPath))
                System.IO.File.Delete(reportXmlPath);
            dataSet.WriteXml(reportXmlPath, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\POSInvoiceReportDesignData folder.", MessageBoxIcon.Asterisk);
        }

        public string EditButtonText
        {
            get
            {
                // The "&" marks the access key. The label switches between Edit and View by the
                // user's edit rights on POSBillModificationModel.
                return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(POSBillModificationModel)) ? "&Edit" : "&View";
            }
        }
        #endregion

        #region Abstract methods implementation

        /// <summary>
        /// List specific autheorising roles
        /// </summary>
        protected override void BindToDomainModels()
        {
            // With no model, the configuration is not read and listConfig stays null.
            if (_posBillModificationModel == null) return;

            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("POSBillList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_posBillModificationModel == null) return;

            ((IDisposable)_posBillModificationModel).Dispose();

            // Nulling the field makes any further call return at the guard above.
            _posBillModificationModel = null;
        }
        #endregion

        #region POS bill list event handlers

        private void _posBillListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; _selectedId then keeps its previous value.
            if (_posBillListBindingSource.Current != null)
            {
                DataRow current = ((DataRowView)_posBillListBindingSource.Current).Row;
                // The second argument is the fallback, so a DBNull or non-numeric id gives 0.
                _selectedId = DBValueToCLRConverter.ToInt(current["POSBillId"], 0);
                OnPropertyChanged("SelectedId");
            }
        }

        private void HandleBillUpdated(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            int POSBillId;
            // Ignored until the list has been loaded, or when the event data does not parse as an
            // integer.
            if (_posBillList != null && int.TryParse(e.EventData.ToString(), out POSBillId))
            {
                FilterCriteria criteria = new FilterCriteria("POSBillId = " + POSBillId);
                DataSet posBill = _posBillModificationModel.GetList(listConfig.Columns, criteria, null);
                // Because PrepareList set POSBillId as the primary key, Merge updates a matching
                // existing row instead of appending a duplicate.
                _posBillList.Tables[0].Merge(posBill.Tables[0]);
            }
        }


        /// <summary>
        /// A null criteria falls back to the configured default; any other criteria is used with
        /// the configured columns and sort order.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _posBillList = _posBillModificationModel.GetList(listConfig.Columns, listConfig.Criteria,
                    listConfig.SortOrder);
            }
            else
                _posBillList = _posBillModificationModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Each column carries its configured caption, format and width as extended properties.
            foreach (DataColumn column in _posBillList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption,
                    listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format,
                    listConfig.GetFormat(column.ColumnName));
                // Only columns configured as checkboxes get ForceBoolean.
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage,
                    listConfig.GetWidth(column.ColumnName));
            }

            // These extended properties mark the whole table as read-only and set its filter
            // style.
            Utilities.AddTableProperty(_posBillList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_posBillList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // GRef: http://msdn.microsoft.com/en-us/library/system.data.dataview.rowfilter.aspx
            // If the DataView contains rows with a state of DataViewRowState.Deleted
            //(such as if the DataViewRowState.CurrentRows or DataViewRowState.OriginalRows masks are being used),
            //no primary key column are specified.
            try
            {
                // A failure here is shown as a warning, and the table is still bound below.
                Utilities.SetPrimaryKey(_posBillList.Tables[0], "POSBillId");
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
            }

            _posBillListBindingSource.DataSource = _posBillList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            // The cast assumes every FilterCriteriaChanged event carries a ListFilterInfo.
            ListFilterInfo listFilterInfo = (ListFilterInfo)e.EventData;
            // Filter events for other lists are ignored.
            if (listFilterInfo.ListShortCode == "POSBillList")
            {
                PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));
                // The row count is written back onto the shared event data object.
                listFilterInfo.RecordCount = _posBillList.Tables[0].Rows.Count;
            }
        }
        #endregion
    }
}
