/*
 * Presents the parameter dialog for a pivot report layout. The user picks a date range, optional
 * item and site criteria, and whether to open the report for analysis or preview it for print. The
 * constructor resolves the models from the Unity container and reads the report type's Filter
 * setting through GetFilters to decide which criteria groups to show. The handlers keep shared
 * fields (criteria names, codes, ad hoc flags, selected criteria data sets and the criteria type)
 * in step with the radio groups, combos and the modal filter dialogs opened by
 * LoadAssortmentFilter and LoadSites. FireReport, reached from OK, validates the dates, rebuilds
 * ItemCriteriaParam and SiteParam through GetItemData and GetSiteData, loads data with the
 * overload matching the filter count, then shows or previews it. Site selection and its state
 * exist only when the parent/child detection service reports the parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VeldeBex;
using Common.Types.Analytics;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Common.PivotLayout.UI.Presenter
{
    /// <summary>
    /// Derives from PresenterBase, whose UI property holds the xctlPivotReportParameter control
    /// that every handler here reads and updates through _ui.
    /// </summary>
    public class PivotReportParameterPresenter : PresenterBase
    {
        /// <summary>
        /// Typed reference to the same control assigned to UI, so the designer controls can be
        /// reached without a cast each time.
        /// </summary>
        private xctlPivotReportParameter _ui;

        /// <summary>
        /// Resolved again from the container on every report run in FireReport, and it is the
        /// instance handed to PivotReport or to the print preview.
        /// </summary>
        private IPivotLayout _pivotLayoutModel;
        private DateTime _fromDate;
        private DateTime _toDate;
        /// <summary>
        /// Destination code: "A" opens the PivotReport view part, any other value goes to the print
        /// preview; kept in step with rbdReportParameter.
        /// </summary>
        private string _destination;
        private Form _reportViewer;
        /// <summary>
        /// Static, so they outlive this presenter: FireReport stores the chosen dates here, and the
        /// next dialog opened in the same process starts with them instead of the current date.
        /// </summary>
        private static DateTime? _lastSelectedFromDate;
        private static DateTime? _lastSelectedToDate;

        /// <summary>
        /// Name of the selected saved item criteria. The item combo handler and
        /// PopulateItemCriteria store it with single quotes doubled, ready for a DataTable.Select
        /// filter; null or empty means no saved criteria.
        /// </summary>
        private string _itemCriteria;
        private string _siteCriteria;
        /// <summary>
        /// Layout key used in the FilterCriteria passed to the pivot layout model and in the
        /// overrides handed to PivotReport.
        /// </summary>
        private int _layoutId;
        /// <summary>
        /// Id of the selected saved item criteria; zero means none, and the edit buttons then
        /// switch to ad hoc mode.
        /// </summary>
        private int _itemCriteriaCode;
        /// <summary>
        /// Id of the selected saved site criteria, with the same zero-means-none rule as
        /// _itemCriteriaCode.
        /// </summary>
        private int _siteCriteriaCode;
        /// <summary>
        /// Saved item criteria list returned by GetUserDefinedCriteria; rows are looked up by their
        /// Name column to find Id and FilterType.
        /// </summary>
        private DataTable _dtFilterCriteriaHeader = null;
        /// <summary>
        /// Saved site criteria list; created only when running at the parent, so it stays null
        /// otherwise.
        /// </summary>
        private DataTable _dtFilterSiteCriteria = null;
        private string _siteCodes = string.Empty;
        private string _sites = string.Empty;
        private string _replenishmentSource = string.Empty;
        /// <summary>
        /// FilterType text taken from the latest loaded criteria header; compared with
        /// CriteriaType.UserDefined.ToString() to set _assortmentCriteriaType.
        /// </summary>
        private string _assortmentType = "";
        private string _reportCategory;
        private string _subCategory;
        /// <summary>
        /// Registered in the container under a fixed name by the constructor; the site criteria
        /// lookups query it as well.
        /// </summary>
        private IAssortmentCreationModel _assortmentCreationModel;
        private string _replenishmentType = string.Empty;
        /// <summary>
        /// True when the item filter is built ad hoc in the dialog rather than from a saved
        /// criteria; decides whether GetItemData reloads a saved set.
        /// </summary>
        private bool _isItemAdhoc = false;
        private bool _isSiteAdhoc = false;
        /// <summary>
        /// Sites chosen in the site filter dialog, passed to and taken back from
        /// GlobalSiteFiltrationPresenter; created only at the parent.
        /// </summary>
        private GlobalSiteFiltrationDataSet.SiteDataTable _dtSelectedSites;
        /// <summary>
        /// Item criteria data set shared with GlobalAssortmentFiltrationPresenter; the code reads
        /// its CriteriaHeader table for FilterType, CriteriaName and Id.
        /// </summary>
        private DataSet _dsSelectedItemCriteriaCollection;
        /// <summary>
        /// Site counterpart of _dsSelectedItemCriteriaCollection; null when not running at the
        /// parent.
        /// </summary>
        private DataSet _dstSelectedSiteCriteriaCollection;
        private IGlobalSiteFiltrationModel _globalSiteFiltrationModel;
        private IGlobalAssortmentFiltrationModel _globalItemFiltrationModel;
        /// <summary>
        /// Filter codes for this report type as built by GetFilters. Its count (0, 1 or 2) decides
        /// which criteria groups are shown and which LoadReportData overload runs. GetFilters only
        /// appends, so callers replace the list first.
        /// </summary>
        private List<string> _lstFilters = null;
        private string _storename = "";
        /// <summary>
        /// Shared by item and site lookups: GetAssortmentByCriteria and both
        /// GetSiteAssortmentByCriteria overloads overwrite it. It is passed to both filter dialogs
        /// and, as text, to LoadReportData.
        /// </summary>
        private CriteriaType _assortmentCriteriaType;
        /// <summary>
        /// Item filter values produced by GlobalAssortmentFiltrationPresenter, either from the
        /// modal dialog or without one in GetItemData.
        /// </summary>
        private ItemCriteriaParam _itemCriteriaParam;
        /// <summary>
        /// Site filter values produced by GlobalSiteFiltrationPresenter in LoadSites or
        /// GetSiteData.
        /// </summary>
        private SiteParam _siteParam;
        /// <summary>
        /// Stays false unless IParentChildDetectionService is registered and reports the parent;
        /// the site fields and the site model are set up only when true.
        /// </summary>
        private bool _isRunningParent;

        /// <summary>
        /// Builds the control, resolves the models and lays out the criteria groups. Order matters:
        /// _pivotLayoutModel, _reportCategory and _subCategory must be set before GetFilters runs,
        /// because it queries report types with them.
        /// </summary>
        public PivotReportParameterPresenter(int layoutId, string reportCategory, string subCategory)
        {
            UI = new xctlPivotReportParameter();
            _ui = (xctlPivotReportParameter)this.UI;

            // Without a registered detection service the presenter behaves as non-parent and never
            // resolves the site model.
            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService childdetector = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = childdetector.IsRunningAtParent();
            }

            _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
            _globalItemFiltrationModel = Unity.Instance.Resolve<IGlobalAssortmentFiltrationModel>();
            if (_isRunningParent)
            {
                _globalSiteFiltrationModel = Unity.Instance.Resolve<IGlobalSiteFiltrationModel>();
            }
            _layoutId = layoutId;
            _reportCategory = reportCategory;
            _subCategory = subCategory;

            _assortmentCreationModel = Unity.Instance.Resolve<IAssortmentCreationModel>();

            // Created empty so PopulateItemCriteria and the handlers can Clear them before any
            // criteria are fetched.
            _dtFilterCriteriaHeader = new DataTable();
            _dsSelectedItemCriteriaCollection = new DataSet();

            if (_isRunningParent)
            {
                _globalSiteFiltrationModel = Unity.Instance.Resolve<IGlobalSiteFiltrationModel>();
                _dtFilterSiteCriteria = new DataTable();
                _dstSelectedSiteCriteriaCollection = new DataSet();
                _dtSelectedSites = new GlobalSiteFiltrationDataSet.SiteDataTable();

                // The site selection radio and site combo handlers are wired only at the parent,
                // where the site fields they use have just been created.
                this._ui.rdSiteSelection.EditValueChanging += new ChangingEventHandler(rdSiteSelection_EditValueChanging);
                _lstFilters = new List<string>();
                GetFilters();

                this._ui.cmbSiteCriteria.Properties.EditValueChanging += new ChangingEventHandler(cmbSiteCriteria_Properties_EditValueChanging);

                // Fills the site combo up front only when the site selection starts on "S";
                // PopulateSiteCriteria also makes the first entry the current site criteria.
                if (this._ui.rdSiteSelection.EditValue.ToString() == "S")
                {
                    PopulateSiteCriteria();
                }

                // At the parent the site group starts visible; the filter count below may hide one
                // of the groups.
                this._ui.grpSiteCriteria.Visible = true;
                this._ui.Height = this._ui.Size.Height;
                // One filter at the parent: when it is "S" the item group is hidden and the site
                // group moved up into its place, otherwise the site group is hidden. Either way
                // the control shrinks by 175 pixels. With two filters, such as a Filter value of
                // "I,S", both groups stay and the height is unchanged.
                if (_lstFilters.Count == 1)
                {
                    if (_lstFilters.Contains("S"))
                    {
                        this._ui.grpItemCriteria.Visible = false;
                        this._ui.grpSiteCriteria.Top = this._ui.grpItemCriteria.Top;
                        this._ui.Height = this._ui.Size.Height - 175;
                    }
                    else
                    {
                        this._ui.grpSiteCriteria.Visible = false;
                        this._ui.Height = this._ui.Size.Height - 175;
                    }
                }
            }
            else
            {
                // Away from the parent the site group is always hidden; one filter keeps only the
                // item group and shrinks the control by 175.
                _lstFilters = new List<string>();
                GetFilters();
                this._ui.grpSiteCriteria.Visible = false;
                if (_lstFilters.Count > 0) this._ui.Height = this._ui.Size.Height - 175;
            }
            // No filters hides both groups and shrinks the control by 320; neither earlier shrink
            // applies with an empty list, so that is the whole reduction.
            if (_lstFilters.Count == 0)
            {
                this._ui.grpSiteCriteria.Visible = false;
                this._ui.grpItemCriteria.Visible = false;
                this._ui.Height = this._ui.Size.Height - 320;
            }
            this._ui.Name = "Report Parameter";
            // Starts from the dates of the last run in this process, or today's application date
            // on the first opening.
            _fromDate = _lastSelectedFromDate.HasValue ? _lastSelectedFromDate.Value : VeldeBex.AppContext.CurrentDate;
            _toDate = _lastSelectedToDate.HasValue ? _lastSelectedToDate.Value : VeldeBex.AppContext.CurrentDate;
            this._ui.deFromDate.EditValue = _fromDate;
            this._ui.deToDate.EditValue = _toDate;
            _destination = "A";
            // Fills the item combo only if the search radio starts on "I"; the mode handlers
            // refill it when the mode changes.
            if (this._ui.rdSearchItemCriteria.EditValue.ToString() == "I")
            {
                PopulateItemCriteria();
            }
            this._ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            this._ui.btnOk.Click += new EventHandler(btnOk_Click);
            this._ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            this._ui.cmbItemCriteria.Properties.EditValueChanging += new ChangingEventHandler(cmbItemCriteria_Properties_EditValueChanging);

            this._ui.rdSearchItemCriteria.EditValueChanging += new ChangingEventHandler(rdSearchItemCriteria_EditValueChanging);
            this._ui.rbtItemCriteria.EditValueChanging += new ChangingEventHandler(rbtItemCriteria_EditValueChanging);
            this._ui.rbtSiteCriteria.EditValueChanging += new ChangingEventHandler(rbtSiteCriteria_EditValueChanging);
            this._ui.btnManageAssortments.Click += new EventHandler(btnManageAssortments_Click);
            this._ui.btnSiteManageAssortments.Click += new EventHandler(btnSiteManageAssortments_Click);
            this._ui.btnEditItemCriteria.Click += new EventHandler(btnEditItemCriteria_Click);
            this._ui.btnEditSiteCriteria.Click += new EventHandler(btnEditSiteCriteria_Click);
            this._ui.btnEditItemCriteria.ButtonPressed += new ButtonPressedEventHandler(btnEditItemCriteria_ButtonPressed);
            this._ui.rbdReportParameter.EditValueChanging += new ChangingEventHandler(rbdReportParameter_EditValueChanging);
            if (_destination == "A")
                this._ui.rbdReportParameter.EditValue = "A";
            else
                this._ui.rbdReportParameter.EditValue = "V";

            // Publishes the assortment creation model under a named registration so it can be
            // resolved by that name; the externally controlled lifetime means the container does
            // not take ownership of it.
            Unity.Instance.RegisterInstance<IAssortmentCreationModel>("CurrentItemCriteriaModelInstance", _assortmentCreationModel, new ExternallyControlledLifetimeManager());
            // Reads the report type's Filter value; like GetFilters it throws if GetReportTypes
            // returns no rows.
            EnableSubSections();

            // When the search radio starts on "A" the criteria type is all items and sites, and
            // _assortmentType holds its name.
            if (this._ui.rdSearchItemCriteria.EditValue == "A")
            {
                _assortmentCriteriaType = CriteriaType.AllItemSite;
                _assortmentType = _assortmentCriteriaType.ToString();
            }
        }

        /// <summary>
        /// Editor button on the item criteria edit, with the same flow as
        /// btnEditItemCriteria_Click. A saved code loads its criteria set first and opens the
        /// dialog in edit mode. With no code the dialog opens in ad hoc mode with no criteria name.
        /// </summary>
        private void btnEditItemCriteria_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (_itemCriteriaCode > 0)
                {
                    GetAssortmentByCriteria(_itemCriteriaCode);
                   _isItemAdhoc = false;
                }
                else
                {
                    _isItemAdhoc = true;
                    _itemCriteria = null;
                }
                LoadAssortmentFilter(false);
            }
            catch (Exception ex)
            {
                // HandleException applies the named Enterprise Library policy and returns true
                // when that policy asks for a rethrow; the bare throw keeps the original stack
                // trace.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        /// <summary>
        /// Reads the destination case-insensitively. Setting true selects "A"; setting false leaves
        /// the destination as it was, so clearing it does not switch to view.
        /// </summary>
        public bool AnalyzeChecked
        {
            get
            {
                return _destination.ToUpper() == "A";
            }
            set
            {
                _destination = value ? "A" : _destination;
            }
        }

        /// <summary>
        /// Same pattern as AnalyzeChecked for "V"; setting false does not change the destination.
        /// </summary>
        public bool ViewChecked
        {
            get
            {
                return _destination.ToUpper() == "V";
            }
            set
            {
                _destination = value ? "V" : _destination;
            }
        }

        /// <summary>
        /// Setters raise property change through PresenterBase; FireReport writes _fromDate and
        /// _toDate directly, so those updates raise no notification.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                _fromDate = value;

                this.OnPropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                _toDate = value;
                this.OnPropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Replaced as a whole by the filter dialog, GetItemData and FireReport; null until one of
        /// them assigns it.
        /// </summary>
        public ItemCriteriaParam ItemCriteriaParam
        {
            get
            {
                return _itemCriteriaParam;
            }
            set
            {
                _itemCriteriaParam = value;
                this.OnPropertyChanged("ItemCriteriaParam");
            }
        }

        /// <summary>
        /// Replaced as a whole by LoadSites, GetSiteData and FireReport; null until one of them
        /// assigns it.
        /// </summary>
        public SiteParam SiteParam
        {
            get
            {
                return _siteParam;
            }
            set
            {
                _siteParam = value;
                this.OnPropertyChanged("SiteParam");
            }
        }

        /// <summary>
        /// Runs the report: validate dates, rebuild filter parameters, load data through a freshly
        /// resolved layout model, then show it in a window ("A") or a print preview. The static
        /// last-used dates are stored before validation, so even rejected dates are offered next
        /// time.
        /// </summary>
        public void FireReport()
        {
            _lastSelectedFromDate = _ui.deFromDate.DateTime.Date;
            _lastSelectedToDate = _ui.deToDate.DateTime.Date;

            _fromDate = _ui.deFromDate.DateTime.Date;
            _toDate = _ui.deToDate.DateTime.Date;

            // GetFilters only appends, so the list is replaced before each run; when validation
            // fails the method returns with the list left empty.
            _lstFilters = new List<string>();
            if (!ValidateData(_fromDate.Date, _toDate.Date)) return;

            GetFilters();

            // Analyze branch. With item search "A" an existing ItemCriteriaParam is kept and the
            // type set to all items and sites; otherwise a new parameter is built from the saved
            // or ad hoc criteria without showing a dialog.
            if (_destination == "A")
            {
                if (_ui.rdSearchItemCriteria.EditValue.ToString() == "A")
                {
                    if (ItemCriteriaParam == null)
                    {
                        ItemCriteriaParam = new ItemCriteriaParam();
                    }
                    _assortmentCriteriaType = CriteriaType.AllItemSite;
                }
                else
                {
                    // A new parameter object is created on every run, so values from an earlier
                    // dialog are replaced by what GetItemData builds.
                    ItemCriteriaParam = new ItemCriteriaParam();
                    GetItemData();
                }

                // Site parameters follow the same rule as items, keyed on the site selection
                // radio.
                if (_isRunningParent)
                {
                    if (_ui.rdSiteSelection.EditValue.ToString() == "A")
                    {
                        if (SiteParam == null)
                        {
                            SiteParam = new SiteParam();
                        }
                    }
                    else
                    {
                        SiteParam = new SiteParam();
                        GetSiteData();
                    }

                    // Resolves the model again and loads the layout for _layoutId through a filter
                    // expression before loading its data.
                    _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
                    _pivotLayoutModel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));

                    // The filter count picks the overload. None passes only the dates. One passes
                    // the item parameters with the criteria type name when the filter is "I",
                    // otherwise the site parameters with "N". Two pass both. For example, a report
                    // type whose Filter is "S" calls the site overload.
                    if (_lstFilters.Count == 0)
                    {
                        _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue));
                    }
                    else if (_lstFilters.Count == 1)
                    {
                        if (_lstFilters.Contains("I"))
                        {
                            _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), ItemCriteriaParam, _assortmentCriteriaType.ToString());
                        }
                        else
                        {
                            _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), SiteParam, "N");
                        }
                    }
                    else if (_lstFilters.Count == 2)
                    {
                        _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), ItemCriteriaParam, SiteParam, _assortmentCriteriaType.ToString());
                    }
                }
                else
                {
                    // Away from the parent GetFilters keeps at most one filter, and a single
                    // filter is always treated as the item one.
                    _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
                    _pivotLayoutModel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));
                    if (_lstFilters.Count == 0)
                    {
                        // Uses the stored date parts rather than converting the editor values as
                        // the parent path does.
                        _pivotLayoutModel.LoadReportData(_fromDate, _toDate);
                    }
                    else if (_lstFilters.Count == 1)
                    {
                        _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), ItemCriteriaParam, _assortmentCriteriaType.ToString());
                    }
                }

                // Constructor arguments for PivotReport, matched by parameter name when Unity
                // resolves it; the dates passed are the static last-used values set at the top of
                // this method.
                ParameterOverrides poRexObject = new ParameterOverrides();
                poRexObject.Add("pivotLayoutModel", _pivotLayoutModel);
                poRexObject.Add("layoutId", _layoutId);
                poRexObject.Add("fromDate", _lastSelectedFromDate);
                poRexObject.Add("toDate", _lastSelectedToDate);
                ViewPart rex = Unity.Instance.Resolve<PivotReport>(poRexObject);
                // Wraps the view part in a new form and shows it modelessly; this dialog is not
                // closed.
                Form pivotReport = WindowsHelper.LoadViewPartInForm(rex, "TORDARIX Analytics");
                pivotReport.Show();
            }
            else
            {
                // View branch. It mirrors the analyze branch, except that choosing criteria sets
                // the type to UserDefined after GetItemData, replacing the type GetItemData
                // derived.
                if (_ui.rdSearchItemCriteria.EditValue.ToString() == "A")
                {
                    if (ItemCriteriaParam == null)
                    {
                        ItemCriteriaParam = new ItemCriteriaParam();
                    }
                    _assortmentCriteriaType = CriteriaType.AllItemSite;
                }
                else
                {
                    ItemCriteriaParam = new ItemCriteriaParam();
                    GetItemData();
                    _assortmentCriteriaType = CriteriaType.UserDefined;
                }

                if (_isRunningParent)
                {
                    if (_ui.rdSiteSelection.EditValue.ToString() == "A")
                    {
                        if (SiteParam == null)
                        {
                            SiteParam = new SiteParam();
                        }
                    }
                    else
                    {
                        SiteParam = new SiteParam();
                        GetSiteData();
                    }

                    _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
                    _pivotLayoutModel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));
                    if (_lstFilters.Count == 0)
                    {
                        _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue));
                    }
                    else if (_lstFilters.Count == 1)
                    {
                        // Here the single item filter also sets UserDefined before loading.
                        if (_lstFilters.Contains("I"))
                        {
                            _assortmentCriteriaType = CriteriaType.UserDefined;
                            _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), ItemCriteriaParam, _assortmentCriteriaType.ToString());
                        }
                        else
                        {
                            _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), SiteParam, "N");
                        }
                    }
                    else if (_lstFilters.Count == 2)
                    {
                        _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), ItemCriteriaParam, SiteParam, _assortmentCriteriaType.ToString());
                    }
                }
                else
                {
                    _pivotLayoutModel = Unity.Instance.Resolve<IPivotLayout>();
                    _pivotLayoutModel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));
                    if (_lstFilters.Count == 0)
                    {
                        _pivotLayoutModel.LoadReportData(_fromDate, _toDate);
                    }
                    else if (_lstFilters.Count == 1)
                    {
                        _pivotLayoutModel.LoadReportData(Convert.ToDateTime(_ui.deFromDate.EditValue), Convert.ToDateTime(_ui.deToDate.EditValue), ItemCriteriaParam, _assortmentCriteriaType.ToString());
                    }
                }

                // Hands the loaded model to the print preview instead of opening PivotReport.
                PivotReportPrinter.Preview(_pivotLayoutModel);
            }
            // At the parent each completed run ends by truncating GLOBAL_PIVOT_ITEM through a new
            // DataAccessBaseOracle object; an exception earlier in the method skips this step.
            if (_isRunningParent)
            {
                string sql = "Truncate table GLOBAL_PIVOT_ITEM";
                DataAccessBaseOracle dObj = new DataAccessBaseOracle();
                dObj.GetDataSet(sql);
            }
        }

        /// <summary>
        /// Closes the hosting form at once, without the discard prompt that Escape shows.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Opens the site filter in edit mode. A saved code reloads its criteria set, which also
        /// resets _assortmentCriteriaType from its FilterType. With no code the dialog opens ad hoc
        /// while _siteCriteria keeps its last value.
        /// </summary>
        private void btnEditSiteCriteria_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_siteCriteriaCode > 0)
                {
                    GetSiteAssortmentByCriteria(_siteCriteriaCode);
                    _isSiteAdhoc = false;
                }
                else
                {
                    _isSiteAdhoc = true;
                    _siteCriteriaCode = 0;
                }
                LoadSites(false);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Same flow as the item editor button handler above.
        /// </summary>
        private void btnEditItemCriteria_Click(object sender, EventArgs e)
        {
            try
            {
                if (_itemCriteriaCode > 0)
                {
                    GetAssortmentByCriteria(_itemCriteriaCode);
                    _isItemAdhoc = false;
                }
                else
                {
                    _isItemAdhoc = true;
                    _itemCriteria = null;
                }
                LoadAssortmentFilter(false);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Tracks the item combo while it changes, before the new value is committed. Only in
        /// search mode "I" does it look up the chosen name. Any other mode, or an empty name, drops
        /// back to ad hoc with no code and the edit button disabled.
        /// </summary>
        private void cmbItemCriteria_Properties_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (_ui.rdSearchItemCriteria.EditValue.ToString() == "I")
                {
                    _itemCriteria = DBValueToCLRConverter.ToString(e.NewValue, "");
                    // Doubles single quotes so the name can sit inside the Select filter; for
                    // example Dept's becomes Dept''s. The stored _itemCriteria keeps the doubled
                    // form.
                    _itemCriteria = _itemCriteria.Replace("'", "''");
                    if (!string.IsNullOrEmpty(_itemCriteria))
                    {
                        // _itemCriteriaCode still holds the previous selection here, so this
                        // reloads the old criteria set before the new row is looked up below.
                        if (_itemCriteriaCode > 0)
                        {
                            GetAssortmentByCriteria(_itemCriteriaCode);
                        }
                        // The first row whose Name matches gives the new Id and FilterType; a
                        // missing or zero Id disables the edit button.
                        DataRow[] rows = _dtFilterCriteriaHeader.Select("Name = '" + _itemCriteria + "'");
                        if (rows != null)
                        {
                            if (rows.Length > 0)
                            {
                                _itemCriteriaCode = DBValueToCLRConverter.ToInt(rows[0]["Id"], 0);
                                _assortmentType = DBValueToCLRConverter.ToString(rows[0]["FilterType"], "");
                                if (_itemCriteriaCode > 0)
                                {
                                    this._ui.btnEditItemCriteria.Enabled = true;
                                }
                                else
                                {
                                    this._ui.btnEditItemCriteria.Enabled = false;
                                }
                            }
                            else
                            {
                                this._ui.btnEditItemCriteria.Enabled = false;
                            }
                        }
                        else
                        {
                            this._ui.btnEditItemCriteria.Enabled = false;
                        }
                    }
                    else
                    {
                        _itemCriteria = null;
                        _itemCriteriaCode = 0;
                        _isItemAdhoc = true;
                        this._ui.btnEditItemCriteria.Enabled = false;

                    }
                }
                else
                {
                    _itemCriteria = null;
                    _itemCriteriaCode = 0;
                    _isItemAdhoc = true;
                    this._ui.btnEditItemCriteria.Enabled = false;

                }
            }

            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Switches item search mode; any change resets the current item parameters. Moving to "I"
        /// refills the combo, which selects its first saved criteria, and enables controls by
        /// rbtItemCriteria. With "N" only the manage button is enabled; any other value enables the
        /// combo and, for a saved code, the edit button. Any other mode clears the selection,
        /// disables all item controls and sets the type to all items and sites.
        /// </summary>
        private void rdSearchItemCriteria_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    if (ItemCriteriaParam != null)
                    {
                        ItemCriteriaParam.ResetParam();
                    }
                    if (e.NewValue.ToString() == "I")
                    {
                        _dsSelectedItemCriteriaCollection.Clear();
                        this._ui.cmbItemCriteria.Properties.ReadOnly = false;
                        this._ui.btnManageAssortments.Enabled = false;

                        this._ui.cmbItemCriteria.Properties.Items.Clear();
                        _dtFilterCriteriaHeader.Clear();

                        this._ui.cmbItemCriteria.Enabled = false;
                        if (_itemCriteriaCode > 0)
                        {
                            this._ui.btnEditItemCriteria.Enabled = true;
                        }
                        else
                        {
                            this._ui.btnEditItemCriteria.Enabled = false;
                        }
                        // PopulateItemCriteria sets _itemCriteriaCode to the first entry's Id when
                        // the list is not empty, so the checks below see that code rather than the
                        // one tested above.
                        PopulateItemCriteria();
                        this._ui.rbtItemCriteria.Enabled = true;
                        if (_ui.rbtItemCriteria.EditValue.ToString() == "N")
                        {
                            this._ui.cmbItemCriteria.Enabled = false;
                            this._ui.btnEditItemCriteria.Enabled = false;
                            this._ui.btnManageAssortments.Enabled = true;
                        }
                        else
                        {
                            this._ui.cmbItemCriteria.Enabled = true;
                            if (_itemCriteriaCode > 0)
                            {
                                this._ui.btnEditItemCriteria.Enabled = true;
                            }
                            this._ui.btnManageAssortments.Enabled = false;
                        }
                    }
                    else
                    {
                       _dsSelectedItemCriteriaCollection.Clear();
                        _dtFilterCriteriaHeader.Clear();
                        PopulateItemCriteria();
                        if (ItemCriteriaParam != null)
                        {
                            _itemCriteriaParam.ResetParam();
                        }
                        this._ui.cmbItemCriteria.Properties.ReadOnly = true;
                        this._ui.cmbItemCriteria.Enabled = false;
                        this._ui.btnManageAssortments.Enabled = false;
                        this._ui.rbtItemCriteria.Enabled = false;
                        this._ui.btnEditItemCriteria.Enabled = false;
                        _assortmentCriteriaType = CriteriaType.AllItemSite;
                        _assortmentType = _assortmentCriteriaType.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, exceptions here go back to the caller without passing
                // through the UI exception policy.
                throw ex;
            }
            finally
            {
            }

        }

        /// <summary>
        /// Toggles between a new site filter ("N") and a saved one. Both paths clear the selected
        /// site criteria and sites. The saved path reloads the list and enables the combo only when
        /// saved criteria exist.
        /// </summary>
        private void rbtSiteCriteria_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    if (e.NewValue.ToString() == "N")
                    {
                        _dstSelectedSiteCriteriaCollection.Clear();
                        _dtSelectedSites.Clear();
                        this._ui.btnSiteManageAssortments.Enabled = true;
                        this._ui.cmbSiteCriteria.Enabled = false;
                        this._ui.btnEditSiteCriteria.Enabled = false;
                    }
                    else
                    {
                        _dstSelectedSiteCriteriaCollection.Clear();
                        _dtSelectedSites.Clear();
                        // PopulateSiteCriteria below fetches the list again and replaces this
                        // table.
                        _dtFilterSiteCriteria = _globalSiteFiltrationModel.GetUserDefinedCriteria();
                        this._ui.btnSiteManageAssortments.Enabled = false;
                        PopulateSiteCriteria();
                        if (_dtFilterSiteCriteria.Rows.Count > 0)
                        {
                            this._ui.cmbSiteCriteria.Enabled = true;
                            if (_siteCriteriaCode > 0)
                            {
                                this._ui.cmbSiteCriteria.Properties.ReadOnly = false;
                                this._ui.btnEditSiteCriteria.Enabled = true;
                            }
                            // PopulateSiteCriteria has just set _siteCriteria to the first entry,
                            // so the combo is set to that entry, not to an earlier choice.
                            this._ui.cmbSiteCriteria.EditValue = _siteCriteria;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }

        }

        /// <summary>
        /// Item counterpart of rbtSiteCriteria_EditValueChanging; it also resets the existing item
        /// parameters first.
        /// </summary>
        private void rbtItemCriteria_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    if (ItemCriteriaParam != null)
                    {
                        ItemCriteriaParam.ResetParam();
                    }
                    if (e.NewValue.ToString() == "N")
                    {
                        _dsSelectedItemCriteriaCollection.Clear();
                        this._ui.btnManageAssortments.Enabled = true;
                        this._ui.cmbItemCriteria.Enabled = false;
                        this._ui.btnEditItemCriteria.Enabled = false;
                    }
                    else
                    {
                        _dsSelectedItemCriteriaCollection.Clear();
                        _dtFilterCriteriaHeader = _globalItemFiltrationModel.GetUserDefinedCriteria();
                        this._ui.btnManageAssortments.Enabled = false;
                        PopulateItemCriteria();
                        if (_dtFilterCriteriaHeader.Rows.Count > 0)
                        {
                            this._ui.cmbItemCriteria.Enabled = true;
                            if (_itemCriteriaCode > 0)
                            {
                                this._ui.btnEditItemCriteria.Enabled = true;
                            }
                            // As with sites, _itemCriteria now holds the first entry as set by
                            // PopulateItemCriteria, with quotes doubled.
                            this._ui.cmbItemCriteria.EditValue = _itemCriteria;
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }

        }

        /// <summary>
        /// Switches site selection mode, mirroring rdSearchItemCriteria_EditValueChanging. "S"
        /// refills the site combo and enables controls by rbtSiteCriteria. Any other value clears
        /// and disables them and sets the type to all items and sites.
        /// </summary>
        private void rdSiteSelection_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Exceptions thrown in this handler are caught and discarded without reaching the UI
            // exception policy.
            try
            {
                if (e.NewValue != null)
                {
                    if (e.NewValue.ToString() == "S")
                    {
                        _dstSelectedSiteCriteriaCollection.Clear();
                        this._ui.btnSiteManageAssortments.Enabled = false;
                        this._ui.cmbSiteCriteria.Properties.Items.Clear();
                        _dtFilterSiteCriteria.Clear();
                        if (_siteCriteriaCode > 0)
                        {
                            this._ui.btnEditSiteCriteria.Enabled = true;
                        }
                        else
                        {
                            this._ui.btnEditSiteCriteria.Enabled = false;
                        }
                        PopulateSiteCriteria();
                        this._ui.rbtSiteCriteria.Enabled = true;
                        if (_ui.rbtSiteCriteria.EditValue.ToString() == "N")
                        {
                            this._ui.cmbSiteCriteria.Enabled = false;
                            this._ui.btnEditSiteCriteria.Enabled = false;
                            this._ui.btnSiteManageAssortments.Enabled = true;
                        }
                        else
                        {
                            this._ui.cmbSiteCriteria.Enabled = true;
                            if (_siteCriteriaCode > 0)
                            {
                                this._ui.btnEditSiteCriteria.Enabled = true;
                            }

                            this._ui.btnSiteManageAssortments.Enabled = false;
                        }
                    }
                    else
                    {

                        _dstSelectedSiteCriteriaCollection.Clear();
                        _dtFilterSiteCriteria.Clear();
                        PopulateSiteCriteria();
                        if (SiteParam != null)
                        {
                            _siteParam.ResetParam();
                        }
                        this._ui.cmbSiteCriteria.Enabled = false;
                        this._ui.btnSiteManageAssortments.Enabled = false;
                        this._ui.rbtSiteCriteria.Enabled = false;
                        this._ui.btnEditSiteCriteria.Enabled = false;
                        _assortmentCriteriaType = CriteriaType.AllItemSite;
                        _assortmentType = _assortmentCriteriaType.ToString();
                    }
                }
            }
            catch (Exception) { }
            finally { }

        }

        /// <summary>
        /// Tracks the site combo while it changes, only in site mode "S". The name is stored as
        /// chosen, and quotes are doubled only inside the filter expression. When a saved code was
        /// already set, the criteria set for the new name is loaded first, which also updates
        /// _assortmentCriteriaType.
        /// </summary>
        private void cmbSiteCriteria_Properties_EditValueChanging(object sender, ChangingEventArgs e)
        {
            DataRow[] rows = null;
            try
            {
                if (_ui.rdSiteSelection.EditValue.ToString() == "S")
                {
                    _siteCriteria = DBValueToCLRConverter.ToString(e.NewValue, "");
                    if (!string.IsNullOrEmpty(_siteCriteria))
                    {
                        if (!string.IsNullOrEmpty(_siteCriteria))
                        {
                            if (_siteCriteriaCode > 0)
                            {
                                GetSiteAssortmentByCriteria(_siteCriteria);
                            }
                        }

                        rows = _dtFilterSiteCriteria.Select("Name = '" + _siteCriteria.Replace("'", "''") + "'");
                        if (rows != null)
                        {
                            if (rows.Length > 0)
                            {
                                // A zero Id disables both the edit button and the combo itself; a
                                // positive Id enables them and makes the combo editable.
                                _siteCriteriaCode = DBValueToCLRConverter.ToInt(rows[0]["Id"], 0);
                                if (_siteCriteriaCode > 0)
                                {
                                    this._ui.btnEditSiteCriteria.Enabled = true;
                                    this._ui.cmbSiteCriteria.Enabled = true;
                                    this._ui.cmbSiteCriteria.Properties.ReadOnly = false;
                                }
                                else
                                {
                                    this._ui.btnEditSiteCriteria.Enabled = false;
                                    this._ui.cmbSiteCriteria.Enabled = false;
                                }
                                _assortmentType = DBValueToCLRConverter.ToString(rows[0]["FilterType"], "");
                            }
                        }
                    }
                    else
                    {
                        // An empty choice, or a mode other than "S", means an ad hoc site filter
                        // with no saved criteria.
                        _siteCriteria = null;
                        _siteCriteriaCode = 0;
                        _isSiteAdhoc = true;
                    }
                }
                else
                {
                    _siteCriteria = null;
                    _siteCriteriaCode = 0;
                    _isSiteAdhoc = true;
                }
            }

            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Opens the item filter to create a new criteria, acting only when the search radio's Text
        /// is "I". Selected criteria data is cleared when it came from a saved criteria (not ad
        /// hoc, or ad hoc with a code). The name is then dropped and ad hoc forced before the
        /// dialog opens in new mode.
        /// </summary>
        private void btnManageAssortments_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._ui.rdSearchItemCriteria.Text == "I")
                {
                    if (!_isItemAdhoc)
                    {
                        _dsSelectedItemCriteriaCollection.Clear();
                    }
                    else
                    {
                        _isItemAdhoc = true;
                        if (_itemCriteriaCode > 0)
                        {
                            _dsSelectedItemCriteriaCollection.Clear();
                        }
                    }
                    _itemCriteria = null;
                    _isItemAdhoc = true;
                    LoadAssortmentFilter(true);
                    // A positive code after the dialog means a saved criteria is current, so the
                    // combo is refilled, which selects the first saved entry again.
                    if (_itemCriteriaCode > 0)
                    {
                        PopulateItemCriteria();
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Opens the site filter in new mode when site selection is "S". Selected site data is
        /// cleared when a saved criteria is in force. That means radio "S" and not ad hoc, or any
        /// other radio value with a positive code, which also marks the filter ad hoc.
        /// </summary>
        private void btnSiteManageAssortments_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._ui.rdSiteSelection.EditValue.ToString() == "S")
                {
                    if (_ui.rbtSiteCriteria.EditValue.ToString() == "S")
                    {
                        if (!_isSiteAdhoc)
                        {
                            _dstSelectedSiteCriteriaCollection.Clear();
                            _dtSelectedSites.Clear();
                        }
                    }
                    else
                    {
                        _isSiteAdhoc = true;
                        if (_siteCriteriaCode > 0)
                        {
                            _dstSelectedSiteCriteriaCollection.Clear();
                            _dtSelectedSites.Clear();
                        }
                    }
                    // On OK, LoadSites resets _siteCriteriaCode and sets it from the returned
                    // header, so the check below sees the dialog's result.
                    LoadSites(true);
                    if (_siteCriteriaCode > 0)
                    {
                        PopulateSiteCriteria();
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Runs FireReport so that any failure in loading or showing the report is passed to the UI
        /// exception policy.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                FireReport();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Escape closes the hosting form, after a Yes/No prompt only when item or site parameters
        /// hold values.
        /// </summary>
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (ConfirmDiscardChanges())
                {
                    this._ui.FindForm().Close();
                }
            }
        }

        /// <summary>
        /// Sends Shift+Tab and then Tab, moving focus back one control and forward again so the
        /// clicked control is left and re-entered.
        /// </summary>
        private void radio_Click(object sender, EventArgs e)
        {
            SendKeys.Send("+{TAB}");
            SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// Keeps _destination in step with the destination radio; any value other than "A" becomes
        /// "V".
        /// </summary>
        private void rbdReportParameter_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    if (e.NewValue.ToString() == "A")
                    {
                        _destination = "A";
                    }
                    else
                    {
                        _destination = "V";
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }

        }

        #region Private Methods
        /// <summary>
        /// Retrieves the User Defined Criterias and populates the Filter Criteria drop down
        /// </summary>
        private void PopulateItemCriteria()
        {
            // Refills the item combo from the saved criteria, adding each row with a positive Id
            // and a non-empty Name in row order. When one is added, the first becomes current: its
            // name is stored with quotes doubled, its Id looked up by name, and ad hoc turned off.
            // With none, the previous name, code and ad hoc flag stay as they were. For example,
            // rows (5, North) and (0, Test) give one entry, North, and code 5.
            int criteriaCode = 0;
            string criteriaName = "";

            this._ui.cmbItemCriteria.ResetText();
            this._ui.cmbItemCriteria.Reset();
            this._ui.cmbItemCriteria.Properties.Items.Clear();
            // Clears the old table before it is replaced, so any other reference to that same
            // table also sees it empty.
            _dtFilterCriteriaHeader.Clear();

            _dtFilterCriteriaHeader = _globalItemFiltrationModel.GetUserDefinedCriteria();

            foreach (DataRow dr in _dtFilterCriteriaHeader.Rows)
            {
                criteriaCode = DBValueToCLRConverter.ToInt(dr["Id"], 0);
                criteriaName = DBValueToCLRConverter.ToString(dr["Name"], "");
                if (criteriaCode > 0 && !string.IsNullOrEmpty(criteriaName))
                {
                    // Add it to the drop down of filtration
                    _ui.cmbItemCriteria.Properties.Items.Add(criteriaName);
                }
            }

            if (this._ui.cmbItemCriteria.Properties.Items.Count > 0)
            {
                this._ui.cmbItemCriteria.SelectedIndex = 0;
                _itemCriteria = DBValueToCLRConverter.ToString(this._ui.cmbItemCriteria.EditValue, "");
                _itemCriteria = _itemCriteria.Replace("'", "''");
                // The name is found because the combo entries came from this table; Select returns
                // rows in table order and the first match is used if names repeat.
                _itemCriteriaCode = DBValueToCLRConverter.ToInt(_dtFilterCriteriaHeader.Select("Name ='" + _itemCriteria + "'")[0]["Id"], 0);
                _isItemAdhoc = false;
            }
        }

        /// <summary>
        /// Retrieves the User Defined Criterias and populates the Filter Criteria drop down
        /// </summary>
        private void PopulateSiteCriteria()
        {
            // Site counterpart of PopulateItemCriteria; here _siteCriteria keeps the name as
            // shown, and quotes are doubled only in the Select filter.
            int criteriaCode = 0;
            string criteriaName = "";

            this._ui.cmbSiteCriteria.ResetText();
            this._ui.cmbSiteCriteria.Reset();
            this._ui.cmbSiteCriteria.Properties.Items.Clear();
            _dtFilterSiteCriteria.Clear();

            _dtFilterSiteCriteria = _globalSiteFiltrationModel.GetUserDefinedCriteria();

            foreach (DataRow dr in _dtFilterSiteCriteria.Rows)
            {
                criteriaCode = DBValueToCLRConverter.ToInt(dr["Id"], 0);
                criteriaName = DBValueToCLRConverter.ToString(dr["Name"], "");
                if (criteriaCode > 0 && !string.IsNullOrEmpty(criteriaName))
                {
                    // Add it to the drop down of filtration
                    _ui.cmbSiteCriteria.Properties.Items.Add(criteriaName);
                }
            }

            if (this._ui.cmbSiteCriteria.Properties.Items.Count > 0)
            {
                this._ui.cmbSiteCriteria.SelectedIndex = 0;
                _siteCriteria = DBValueToCLRConverter.ToString(this._ui.cmbSiteCriteria.EditValue, "");
                _siteCriteriaCode = DBValueToCLRConverter.ToInt(_dtFilterSiteCriteria.Select("Name ='" + _siteCriteria.Replace("'", "''") + "'")[0]["Id"], 0);
                _isSiteAdhoc = false;
            }
        }

        /// <summary>
        /// Queries the report types for this category and subcategory and reads the Filter column
        /// of the first row, throwing if the first table has no rows.
        /// </summary>
        private void EnableSubSections()
        {
            DataSet dtrepType;
            string strFilterTemp;
            dtrepType = _pivotLayoutModel.GetReportTypes(_reportCategory, _subCategory);
            strFilterTemp = DBValueToCLRConverter.ToString(dtrepType.Tables[0].Rows[0]["Filter"], "");
        }

        /// <summary>
        /// Appends this report type's filter codes to _lstFilters from the comma-separated Filter
        /// column of the first report type row, throwing if that row is missing. An empty value
        /// adds nothing. Tokens are not trimmed, so in "I, S" the second code is " S" and does not
        /// equal "S".
        /// </summary>
        private void GetFilters()
        {
            string[] strFilter;
            DataSet dtrepType;
            string strFilterTemp;
            dtrepType = _pivotLayoutModel.GetReportTypes(_reportCategory, _subCategory);
            strFilterTemp = DBValueToCLRConverter.ToString(dtrepType.Tables[0].Rows[0]["Filter"], "");
            if (_isRunningParent)
            {
                if (!string.IsNullOrEmpty(strFilterTemp))
                {
                    strFilter = strFilterTemp.Split(',');
                    if (strFilter.Length == 1)
                    {
                        _lstFilters.Add(strFilter[0].ToString());
                    }
                    else if (strFilter.Length > 1)
                    {
                        if (strFilter[0].Contains("I"))
                        {
                            _lstFilters.Add(strFilter[0].ToString());
                        }
                        else if (strFilter[0].Contains("S"))
                        {
                            _lstFilters.Add(strFilter[0].ToString());
                        }
                        _lstFilters.Add(strFilter[1].ToString());
                    }
                }
            }
            else
            {
                // Away from the parent only a single-token value is kept, so "I,S" gives no
                // filters and both criteria groups are hidden.
                if (!string.IsNullOrEmpty(strFilterTemp))
                {
                    strFilter = strFilterTemp.Split(',');
                    if (strFilter.Length == 1)
                    {
                        _lstFilters.Add(strFilter[0].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Shows the item filter dialog modally and takes its results. Before showing, the criteria
        /// type is set from the FilterType of the current criteria header, if any. After the
        /// dialog's load and PopulateData, the dialog's AssortmentType replaces it.
        /// ItemCriteriaParam is taken from the dialog whichever button closed it.
        /// </summary>
        private void LoadAssortmentFilter(bool isNew)
        {
            DialogResult drMsg;
            GlobalAssortmentFiltrationPresenter frm = null;
            try
            {
                // Only a non-empty data set is read, and it must then contain a CriteriaHeader
                // table.
                if (_dsSelectedItemCriteriaCollection.Tables.Count > 0)
                {
                    if (_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows.Count > 0)
                    {
                        _assortmentType = DBValueToCLRConverter.ToString(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["FilterType"], String.Empty);
                        if (_assortmentType == CriteriaType.UserDefined.ToString())
                        {
                            _assortmentCriteriaType = CriteriaType.UserDefined;
                        }
                        else
                        {
                            _assortmentCriteriaType = CriteriaType.SystemDefined;
                        }
                    }
                }

                // The dialog presenter receives the ad hoc flag, current name, code and type, and
                // isNew to choose between creating and editing.
                frm = new GlobalAssortmentFiltrationPresenter(_isItemAdhoc, _itemCriteria, _itemCriteriaCode, _assortmentCriteriaType, isNew);
                frm.CriteriaCollection = _dsSelectedItemCriteriaCollection;
                frm.load();
                frm.PopulateData(_itemCriteriaCode, _assortmentCriteriaType);
                _assortmentCriteriaType = frm.AssortmentType;
                Form assortmentFilter = WindowsHelper.LoadControlInForm(frm.UI, "Assortment Filter", true);
                assortmentFilter.MaximizeBox = false;
                assortmentFilter.MinimizeBox = false;
                assortmentFilter.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                // ShowDialog blocks until the filter form closes.
                drMsg = assortmentFilter.ShowDialog();
                ItemCriteriaParam = frm.DSDBarcodeParam;
                WindowsHelper.UnloadControlFromForm(assortmentFilter, frm.UI);
                assortmentFilter.Dispose();

                // On any result but Cancel, the dialog's criteria data becomes current. When it
                // has a header row, the combo is refilled and set to that header's name, shown in
                // regular 8-point black text, and the code and FilterType are taken from it. For a
                // saved code rbtItemCriteria is set to "I".
                if (drMsg != DialogResult.Cancel)
                {
                    _dsSelectedItemCriteriaCollection = frm.CriteriaCollection;

                    if (_dsSelectedItemCriteriaCollection.Tables.Count > 0)
                        if (_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows.Count > 0)
                        {
                            PopulateItemCriteria();
                            _itemCriteria = DBValueToCLRConverter.ToString(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["CriteriaName"], String.Empty);
                            _itemCriteriaCode = DBValueToCLRConverter.ToInt(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["Id"], 0);
                            this._ui.cmbItemCriteria.EditValue = (DBValueToCLRConverter.ToString(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["CriteriaName"], String.Empty));
                            this._ui.cmbItemCriteria.Font = new Font(this._ui.cmbItemCriteria.Font.Name, 8, FontStyle.Regular);
                            this._ui.cmbItemCriteria.ForeColor = Color.Black;
                            this._ui.cmbItemCriteria.Refresh();
                            _assortmentType = DBValueToCLRConverter.ToString(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["FilterType"], String.Empty);
                            _itemCriteriaCode = DBValueToCLRConverter.ToInt(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["Id"], 0);
                            if (_itemCriteriaCode > 0)
                            {
                                this._ui.rbtItemCriteria.EditValue = "I";
                            }
                        }
                }
                else
                {
                    // On Cancel the combo is refilled, which again selects the first saved
                    // criteria.
                    PopulateItemCriteria();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The dialog presenter is disposed and a full garbage collection forced after
                // every use.
                frm.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Shows the site filter dialog modally. SiteParam and the site criteria data set are taken
        /// from the dialog even when it is cancelled. On other results the selected sites are also
        /// taken and the site code and name strings reset. When the returned CriteriaHeader has
        /// rows, the combo and code come from its first row and rbtSiteCriteria is set to "S" for a
        /// positive code. Cancel refills the combo with saved criteria instead.
        /// </summary>
        private void LoadSites(Boolean isNew)
        {
            DialogResult drMsg;
            // The selected sites table is passed both to the constructor and through
            // SiteCollection.
            var frm = new GlobalSiteFiltrationPresenter(_dtSelectedSites, _isSiteAdhoc, _siteCriteria, _siteCriteriaCode, _assortmentCriteriaType, isNew);

            frm.SiteCollection = _dtSelectedSites;
            frm.SiteCriteriaCollection = _dstSelectedSiteCriteriaCollection;
            frm.load();

            Form assortmentFilter = WindowsHelper.LoadControlInForm(frm.UI, "Site Filter", true);
            assortmentFilter.MaximizeBox = false;
            assortmentFilter.MinimizeBox = false;
            assortmentFilter.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            drMsg = assortmentFilter.ShowDialog();
            SiteParam = frm.SiteParam;
            WindowsHelper.UnloadControlFromForm(assortmentFilter, frm.UI);
            assortmentFilter.Dispose();
            _dstSelectedSiteCriteriaCollection = frm.SiteCriteriaCollection;

            if (drMsg != DialogResult.Cancel)
            {
                _siteCodes = string.Empty;
                _sites = string.Empty;
                _siteCriteriaCode = 0;
                _dtSelectedSites = frm.SiteCollection;
                _dstSelectedSiteCriteriaCollection = frm.SiteCriteriaCollection;

                // The returned data set must contain a CriteriaHeader table here; a missing table
                // throws.
                if (_dstSelectedSiteCriteriaCollection.Tables["CriteriaHeader"].Rows.Count > 0)
                {
                    this._ui.cmbSiteCriteria.EditValue = (DBValueToCLRConverter.ToString(_dstSelectedSiteCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["CriteriaName"], String.Empty));
                    this._ui.cmbSiteCriteria.Font = new Font(this._ui.cmbSiteCriteria.Font.Name, 8, FontStyle.Regular);
                    this._ui.cmbSiteCriteria.ForeColor = Color.Black;
                    this._ui.cmbSiteCriteria.Refresh();
                    _siteCriteriaCode = DBValueToCLRConverter.ToInt(_dstSelectedSiteCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["Id"], 0);
                    if (_siteCriteriaCode > 0)
                    {
                        this._ui.rbtSiteCriteria.EditValue = "S";
                    }
                }
                _dtSelectedSites = frm.SiteCollection;
            }
            else
            {
                PopulateSiteCriteria();
            }
            frm.Dispose();
        }

        /// <summary>
        /// Splits a pipe-separated list after trimming the whole string, drops every part
        /// containing N/A in any letter case, and joins the rest with each followed by " | ". Parts
        /// are not trimmed and repeats are kept: "A|n/a|A" gives "A | A | ", and input made only of
        /// N/A parts gives an empty string.
        /// </summary>
        private string DistinctCriteria(string criteria)
        {
            string distinctSite = string.Empty;
            string[] originalSite = criteria.Trim().Split('|');
            int i = 0;
            for (i = 0; i < originalSite.Length; i++)
            {
                if (originalSite[i].ToUpper().Contains("N/A"))
                {
                    continue;
                }
                else
                    distinctSite = distinctSite + originalSite[i] + " | ";
            }
            return distinctSite;
        }

        /// <summary>
        /// Loads the item criteria set for a code, passing the current _assortmentCriteriaType,
        /// then derives the type from the header's FilterType: UserDefined when it matches that
        /// name, otherwise SystemDefined. With no header rows the previous _assortmentType decides.
        /// </summary>
        private void GetAssortmentByCriteria(int criteriaCode)
        {
            _dsSelectedItemCriteriaCollection.Clear();
            // The old set is cleared and then replaced by the model's result for this code.
            _dsSelectedItemCriteriaCollection = _globalItemFiltrationModel.GetUserDefinedCriteriaSet(criteriaCode, _assortmentCriteriaType);
            if (_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows.Count > 0)
            {
                _assortmentType = DBValueToCLRConverter.ToString(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["FilterType"], "");
            }
            if (_assortmentType == CriteriaType.UserDefined.ToString())
            {
                _assortmentCriteriaType = CriteriaType.UserDefined;
            }
            else
            {
                _assortmentCriteriaType = CriteriaType.SystemDefined;
            }
            if (_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows.Count > 0)
            {
                _assortmentType = DBValueToCLRConverter.ToString(_dsSelectedItemCriteriaCollection.Tables["CriteriaHeader"].Rows[0]["FilterType"], "");
            }
        }

        /// <summary>
        /// Site lookups go through the assortment creation model, always ask with AllItemSite and
        /// read the first table. They write the same shared _assortmentType and
        /// _assortmentCriteriaType as the item lookup. This overload, by code, is used by the site
        /// edit button.
        /// </summary>
        private void GetSiteAssortmentByCriteria(int criteriaCode)
        {
            _dstSelectedSiteCriteriaCollection.Clear();
            _dstSelectedSiteCriteriaCollection = _assortmentCreationModel.GetSiteUserDefinedCriteriaSet(criteriaCode,CriteriaType.AllItemSite);
            if (_dstSelectedSiteCriteriaCollection.Tables[0].Rows.Count > 0)
            {
                _assortmentType = DBValueToCLRConverter.ToString(_dstSelectedSiteCriteriaCollection.Tables[0].Rows[0]["FilterType"], "");
            }
            if (_assortmentType == CriteriaType.UserDefined.ToString())
            {
                _assortmentCriteriaType = CriteriaType.UserDefined;
            }
            else
            {
                _assortmentCriteriaType = CriteriaType.SystemDefined;
            }
            if (_dstSelectedSiteCriteriaCollection.Tables[0].Rows.Count > 0)
            {
                _assortmentType = DBValueToCLRConverter.ToString(_dstSelectedSiteCriteriaCollection.Tables[0].Rows[0]["FilterType"], "");
            }
        }
        /// <summary>
        /// Same as the overload above but looked up by criteria name; used by the site combo
        /// handler.
        /// </summary>
        private void GetSiteAssortmentByCriteria(string criteriaName)
        {
            _dstSelectedSiteCriteriaCollection.Clear();
            _dstSelectedSiteCriteriaCollection = _assortmentCreationModel.GetSiteUserDefinedCriteriaSet(criteriaName, CriteriaType.AllItemSite);
            if (_dstSelectedSiteCriteriaCollection.Tables[0].Rows.Count > 0)
            {
                _assortmentType = DBValueToCLRConverter.ToString(_dstSelectedSiteCriteriaCollection.Tables[0].Rows[0]["FilterType"], "");
            }
            if (_assortmentType == CriteriaType.UserDefined.ToString())
            {
                _assortmentCriteriaType = CriteriaType.UserDefined;
            }
            else
            {
                _assortmentCriteriaType = CriteriaType.SystemDefined;
            }
            if (_dstSelectedSiteCriteriaCollection.Tables[0].Rows.Count > 0)
            {
                _assortmentType = DBValueToCLRConverter.ToString(_dstSelectedSiteCriteriaCollection.Tables[0].Rows[0]["FilterType"], "");
            }
        }
        #endregion

        /// <summary>
        /// Checks every rule and shows one message per failure, so several messages can appear in a
        /// row; returns true only when none failed. Dates are compared with the current time, so
        /// any day up to today passes: a To date of today at midnight is earlier than now, while
        /// tomorrow fails.
        /// </summary>
        private bool ValidateData(DateTime fromDate, DateTime ToDate)
        {
            bool isValid = true;
            if (this._ui.deFromDate.EditValue == null)
            {
                WindowsHelper.ShowMessage("From date should not be null.", MessageBoxIcon.Hand);
                isValid = false;
            }
            if (this._ui.deToDate.EditValue == null)
            {
                WindowsHelper.ShowMessage("To date should not be null.", MessageBoxIcon.Hand);
                isValid = false;
            }
            if (ToDate < fromDate)
            {
                WindowsHelper.ShowMessage("To date should not be less than From date.", MessageBoxIcon.Hand);
                isValid = false;
            }
            if (DateTime.Now < ToDate)
            {
                WindowsHelper.ShowMessage("To date should not be greater than current date.", MessageBoxIcon.Hand);
                isValid = false;
            }
            if (DateTime.Now < fromDate)
            {
                WindowsHelper.ShowMessage("From date should not be greater than current date.", MessageBoxIcon.Hand);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Builds ItemCriteriaParam without showing a dialog. For a saved criteria the set is
        /// reloaded by code and the type derived again; for ad hoc the name is blanked and the code
        /// zeroed. A filter presenter is then given the current data set, PopulateData is run and
        /// its DSDBarcodeParam taken.
        /// </summary>
        private void GetItemData()
        {
            GlobalAssortmentFiltrationPresenter frm = null;
            try
            {
                if (!_isItemAdhoc)
                {
                    GetAssortmentByCriteria(_itemCriteriaCode);
                    if (_assortmentType == CriteriaType.UserDefined.ToString())
                    {
                        _assortmentCriteriaType = CriteriaType.UserDefined;
                    }
                    else
                    {
                        _assortmentCriteriaType = CriteriaType.SystemDefined;
                    }
                    if (ItemCriteriaParam != null)
                    {
                        ItemCriteriaParam.ResetParam();
                    }
                }
                else
                {
                    _itemCriteria = "";
                    _itemCriteriaCode = 0;
                }
                // Passing false for isNew builds parameters for the existing criteria; load is not
                // called here, only PopulateData.
                frm = new GlobalAssortmentFiltrationPresenter(_isItemAdhoc, _itemCriteria, _itemCriteriaCode, _assortmentCriteriaType, false);
                frm.CriteriaCollection = _dsSelectedItemCriteriaCollection;
                frm.PopulateData(_itemCriteriaCode, _assortmentCriteriaType);
                ItemCriteriaParam = frm.DSDBarcodeParam;

            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                // The presenter is disposed and a full garbage collection forced after the
                // parameters are read.
                frm.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Site counterpart of GetItemData. Ad hoc clears the name and code; a saved criteria only
        /// resets the existing SiteParam. The presenter then gets the selected sites and site
        /// criteria data before PopulateData by code.
        /// </summary>
        private void GetSiteData()
        {
            GlobalSiteFiltrationPresenter frm = null;
            try
            {

                if (_isSiteAdhoc)
                {
                    _siteCriteria = "";
                    _siteCriteriaCode = 0;
                }
                else
                {
                    if (SiteParam != null)
                    {
                        SiteParam.ResetParam();
                    }
                }
                frm = new GlobalSiteFiltrationPresenter(_dtSelectedSites, _isSiteAdhoc, _siteCriteria, _siteCriteriaCode, _assortmentCriteriaType, false);
                frm.SiteCriteriaCollection = _dstSelectedSiteCriteriaCollection;
                frm.PopulateData(_siteCriteriaCode);
                SiteParam = frm.SiteParam;
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                frm.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Reports whether filter values exist that are worth confirming before discard. When
        /// ItemCriteriaParam exists the method returns from inside the item checks, each of which
        /// assigns the flag in turn. SiteParam.Sites is consulted only when ItemCriteriaParam is
        /// null, and with neither present the result is false.
        /// </summary>
        private bool ConatinsParamValue()
        {
            bool isParamValue = false;
            if (ItemCriteriaParam == null)
                isParamValue = false;
            else
            {
                if (ItemCriteriaParam.Division == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Division.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Section == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Section.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Department == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Department.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Article == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Article.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Cat1 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Cat1.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Cat2 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Cat2.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Cat3 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Cat3.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Cat4 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Cat4.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Cat5 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Cat5.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Cat6 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Cat6.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Desc1 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Desc1.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Desc2 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Desc2.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Desc3 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Desc3.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Desc4 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Desc4.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Desc5 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Desc5.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                if (ItemCriteriaParam.Desc6 == null)
                    isParamValue = false;
                else
                {
                    if (ItemCriteriaParam.Desc6.Count > 0)
                        isParamValue = true;
                    else
                        isParamValue = false;
                }
                return isParamValue;
            }
            if (SiteParam == null)
                isParamValue = false;
            else
            {
                if (SiteParam.Sites.Count > 0)
                    isParamValue = true;
                else
                    isParamValue = false;
                return isParamValue;
            }
            return isParamValue;
        }

        /// <summary>
        /// Returns true at once when no parameter values exist; otherwise asks a Yes/No question
        /// using the application's resource text and returns true only for Yes.
        /// </summary>
        private bool ConfirmDiscardChanges()
        {
            if (ConatinsParamValue())
            {
                if (WindowsHelper.ShowMessage(VeldeBex.AppContext.VeldeBexResourceManager.GetString("VeldeBex_DiscardChanges"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
    }
}
