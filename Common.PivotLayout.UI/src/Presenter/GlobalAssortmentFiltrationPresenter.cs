/*
 * Drives a dialog where the user builds an item filter, either from a product hierarchy (division,
 * section, department, article, six categories, six descriptions, or a DSD assortment map) or from
 * a list of scanned barcodes, and can save it as a named criterion. Each hierarchy level keeps its
 * picks in its own buffer table, filled through a modal multi-select lookup that is seeded with
 * the earlier picks. On OK, BuildSelectedCriteriaCollection flattens the buffers or the barcode
 * list into a header table and a keyed value table, and rebuilds an ItemCriteriaParam.
 * PopulateData and ParsePreviousSelection reverse that flattening when a saved criterion is
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.Lookup.Presenter;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Common.Types.Analytics;

namespace Common.PivotLayout.UI.Presenter
{
    /// <summary>
    /// An instance owns one xctlGlobalAssortmentFiltration view, created in the constructor and
    /// disposed in OnDispose. The isAdhoc flag picks the mode. Ad hoc mode hides the saved-criteria
    /// list and builds a criterion in memory, saving only through the OkSave button. The other mode
    /// shows the list from the model, reloads a criterion whenever its row gains focus, and saves
    /// through OK. Callers construct it, call load, host the view in a form, and read
    /// CriteriaCollection and DSDBarcodeParam once the form closes with OK.
    /// </summary>
    public class GlobalAssortmentFiltrationPresenter : PresenterBase
    {
        #region InstanceVariables
        /// <summary>
        /// Saved criteria shown in the criteria grid. SetCriteriaList replaces it from the model,
        /// and the focus handler looks rows up in it by Id before reloading one.
        /// </summary>
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable _dtUserDefinedCriteria;
        /// <summary>
        /// Holds the criterion being edited as two tables. "CriteriaHeader" has one row with Id,
        /// name, filter type and display string. "CriteriaCollection" has one row per selected
        /// value, keyed by CriteriaType plus VALUE. ResetForm removes its tables, and a
        /// Tables.Count of zero is what the OK handlers read as nothing selected.
        /// </summary>
        private DataSet _dsSelectedCriteriaCollection;
        private xctlGlobalAssortmentFiltration _ui;
        /// <summary>
        /// Resolved from the Unity container in the constructor; every fetch, save and delete in
        /// this presenter goes through it.
        /// </summary>
        private IGlobalAssortmentFiltrationModel _globalAssortmentFiltrationModel;
        /// <summary>
        /// Current DSD assortment map picks. When the lookup reopens, these rows are matched to the
        /// freshly fetched map rows by CODE.
        /// </summary>
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable _dtBufferDSDAssrtMap;
        /// <summary>
        /// Each buffer table from here down holds the rows the user last confirmed in that level's
        /// lookup, with a SELECTED flag and the level's key column. The buffers are the one source
        /// for the button captions, for the collection rows written on OK, and for the ID lists
        /// copied into _objDSDBarcodeParam. The section, department and article lookups pass the
        /// buffers above them to the model, so these buffers also narrow the options offered at
        /// lower levels.
        /// </summary>
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DivisionDataTable _dtBufferDivision;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.SectionDataTable _dtBufferSection;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DepartmentDataTable _dtBufferDepartment;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.ArticleDataTable _dtBufferArticle;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category1DataTable _dtBufferCategory1;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category2DataTable _dtBufferCategory2;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category3DataTable _dtBufferCategory3;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category4DataTable _dtBufferCategory4;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category5DataTable _dtBufferCategory5;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category6DataTable _dtBufferCategory6;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description1DataTable _dtBufferDescription1;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description2DataTable _dtBufferDescription2;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description3DataTable _dtBufferDescription3;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description4DataTable _dtBufferDescription4;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description5DataTable _dtBufferDescription5;
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description6DataTable _dtBufferDescription6;
        /// <summary>
        /// Rows shown in the barcode grid. Rows removed through the grid can stay in the Deleted
        /// state, which BuildSelectedCriteriaCollection tests before reading a row.
        /// </summary>
        private Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.BarcodeListDataTable _dtBarcodeList = null;
        /// <summary>
        /// Chooses the branch taken by BuildSelectedCriteriaCollection and ParsePreviousSelection.
        /// It is set from the constructor, the radio group handler and the focused criteria row,
        /// and is kept separately from the AssortmentType property.
        /// </summary>
        private Common.Types.Analytics.CriteriaType _assortmentType;
        /// <summary>
        /// Result object for callers. PopulateData and BuildSelectedCriteriaCollection each replace
        /// it with a new ItemCriteriaParam, so a reference taken before either call keeps the older
        /// ID lists.
        /// </summary>
        private Common.Types.Analytics.ItemCriteriaParam _objDSDBarcodeParam = null;
        /// <summary>
        /// Written into the header row's Id. The ad hoc OK and OkSave paths reset it to 0, and
        /// SaveCriteria replaces it with the id returned by the model.
        /// </summary>
        private int _criteriaId = 0;//(from user defined Criteria List)
        private bool _isRunningParent;
        /// <summary>
        /// Display string produced by CreatCriteriaString during the last
        /// BuildSelectedCriteriaCollection that reached the header step. OkSave passes it to the
        /// naming dialog.
        /// </summary>
        private string _QueryString = "";
        #endregion

        #region Constructors

        /// <summary>
        /// Set once in the constructor and read wherever the two modes differ: the constructor
        /// itself, load, PopulateData, SetCriteriaList and the OK handler.
        /// </summary>
        private bool _isAdhoc = false;
        /// <summary>
        /// Name written into the header row. It is filled from a loaded criterion, from the focused
        /// grid row or from the naming dialog, never from the constructor's criteriaName argument.
        /// </summary>
        private string _criteriaName = "";
        private bool _isNew = false;
        /// <summary>
        /// Builds the view, sets visibility for the chosen mode, resolves the model, creates empty
        /// buffers and wires the view's events, then picks the starting panel. The criteria id and
        /// type are only stored here; their data is loaded later by the grid focus handler or
        /// PopulateData.
        /// </summary>
        public GlobalAssortmentFiltrationPresenter(bool isAdhoc, string criteriaName, int criteriaId, CriteriaType assortmentType, bool isNew)
        {
            _ui = new xctlGlobalAssortmentFiltration();
            base.UI = _ui;

            _isAdhoc = isAdhoc;
            _assortmentType = assortmentType;
            _isNew = isNew;

            _criteriaId = criteriaId;


            // The parent/child check is optional. When no IParentChildDetectionService is
            // registered, _isRunningParent keeps its default of false.
            if (VeldeBex.Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                var pService = VeldeBex.Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = pService.IsRunningAtParent();
            }

            // Ad hoc mode hides the left panel, offers the OkSave and Reset buttons and lets the
            // user change the criterion type. Saved-list mode does the reverse and locks the type
            // radio group.
            if (_isAdhoc)
            {
                _ui.pnlAssortLeft.Visible = false;
                _ui.btnOkSave.Visible = true;
                _ui.btnCriteriaReset.Visible = true;
                _ui.rdbCriteriaType.Enabled = true;
            }
            else
            {
                _ui.pnlAssortLeft.Visible = true;
                _ui.btnOkSave.Visible = false;
                _ui.btnCriteriaReset.Visible = false;
                _ui.btnCriteriaReset.Visible = false;
                _ui.rdbCriteriaType.Enabled = false;
            }

            // A non-empty criteriaName only changes the OK caption to Save, and the ampersand
            // gives it an Alt+S mnemonic. With no name, the type radio group is enabled again,
            // even in saved-list mode where the branch above disabled it.
            if (!string.IsNullOrEmpty(criteriaName))
            {
                _ui.btnOk.Text = "&Save";
            }
            else
            {
                _ui.rdbCriteriaType.Enabled = true;
            }
            _globalAssortmentFiltrationModel = VeldeBex.Unity.Instance.Resolve<IGlobalAssortmentFiltrationModel>();
            // The dataset starts with no tables, which the OK handlers treat as nothing selected
            // until BuildSelectedCriteriaCollection fills it.
            _dsSelectedCriteriaCollection = new DataSet();
            _dtUserDefinedCriteria = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable();

            // Every buffer starts as an empty typed table rather than null. The Rows.Count checks
            // elsewhere therefore decide whether a level takes part in a criterion.
            _dtBufferDSDAssrtMap = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable();
            _dtBufferDivision = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DivisionDataTable();
            _dtBufferSection = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.SectionDataTable();
            _dtBufferDepartment = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DepartmentDataTable();
            _dtBufferArticle = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.ArticleDataTable();
            _dtBufferCategory1 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Category1DataTable();
            _dtBufferCategory2 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Category2DataTable();
            _dtBufferCategory3 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Category3DataTable();
            _dtBufferCategory4 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Category4DataTable();
            _dtBufferCategory5 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Category5DataTable();
            _dtBufferCategory6 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Category6DataTable();
            _dtBufferDescription1 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Description1DataTable();
            _dtBufferDescription2 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Description2DataTable();
            _dtBufferDescription3 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Description3DataTable();
            _dtBufferDescription4 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Description4DataTable();
            _dtBufferDescription5 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Description5DataTable();
            _dtBufferDescription6 = new Types.Analytics.GlobalAssortmentFiltrationDataSet.Description6DataTable();
            _dtBarcodeList = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.BarcodeListDataTable();


            // Each hierarchy button gets one ButtonClick handler. That handler uses e.Button.Kind
            // to tell the clear (Delete) button from the lookup button.
            this._ui.btnEditDivision.ButtonClick += new ButtonPressedEventHandler(this.btnEditDivision_ButtonClick);
            this._ui.btnCriteriaReset.Click += new EventHandler(this.btnCriteriaReset_Click);
            this._ui.btnEditSection.ButtonClick += new ButtonPressedEventHandler(this.btnEditSection_ButtonClick);
            this._ui.btnEditDepartment.ButtonClick += new ButtonPressedEventHandler(this.btnEditDepartment_ButtonClick);
            this._ui.btnEditArticle.ButtonClick += new ButtonPressedEventHandler(this.btnEditArticle_ButtonClick);
            this._ui.btnEditCategory1.ButtonClick += new ButtonPressedEventHandler(this.btnEditCategory1_ButtonClick);
            this._ui.btnEditCategory2.ButtonClick += new ButtonPressedEventHandler(this.btnEditCategory2_ButtonClick);
            this._ui.btnEditCategory3.ButtonClick += new ButtonPressedEventHandler(this.btnEditCategory3_ButtonClick);
            this._ui.btnEditCategory4.ButtonClick += new ButtonPressedEventHandler(this.btnEditCategory4_ButtonClick);
            this._ui.btnEditCategory5.ButtonClick += new ButtonPressedEventHandler(this.btnEditCategory5_ButtonClick);
            this._ui.btnEditCategory6.ButtonClick += new ButtonPressedEventHandler(this.btnEditCategory6_ButtonClick);

            this._ui.rehlBarcodeRemove.Click += new EventHandler(this.rehlBarcodeRemove_Click);
            this._ui.btnOk.Click += new EventHandler(btnOk_Click);
            this._ui.btnOkSave.Click += new EventHandler(btnOkSave_Click);
            this._ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            this._ui.btnRemove.Click += new EventHandler(btnRemove_Click);
            // EditValueChanging swaps the visible panel as the radio value changes and keeps
            // _assortmentType in step with it.
            this._ui.rdbCriteriaType.EditValueChanging += new ChangingEventHandler(rdbCriteriaType_EditValueChanging);
            // Focus changes in the saved-criteria grid drive reloading. Each change resets the
            // form and repopulates it from the focused criterion.
            this._ui.gridViewCriteriaList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridViewCriteriaList_FocusedRowChanged);
            this._ui.txtBarcode.Enter += new EventHandler(txtBarcode_Enter);
            this._ui.txtBarcode.KeyDown += new KeyEventHandler(txtBarcode_KeyDown);
            this._ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);

            // The radio values "D" and "B" stand for DSD and barcode criteria. The same letters
            // are tested in the OK handlers and in CreatCriteriaString.
            if (assortmentType == CriteriaType.DSD)
            {
                _ui.rdbCriteriaType.EditValue = "D";
                this._ui.pnlBarcodeAssortment.Visible = false;
                this._ui.pnlDSDAssortment.Visible = true;
            }
            else
            {
                _ui.rdbCriteriaType.EditValue = "B";
                this._ui.pnlDSDAssortment.Visible = false;
                this._ui.pnlBarcodeAssortment.Visible = true;
            }
        }

        /// <summary>
        /// Unhooks the division handler, disposes the view and then forces a full garbage
        /// collection.
        /// </summary>
        protected override void OnDispose()
        {
            _ui.btnEditDivision.ButtonClick -= this.btnEditDivision_ButtonClick;
            _ui.Dispose();

            System.GC.Collect();
        }
        #endregion

        #region Public Propertis
        /// <summary>
        /// The two tables built on OK live here. In ad hoc mode a caller can also set this before
        /// loading, and PopulateData then reads the set as given instead of fetching it.
        /// </summary>
        public DataSet CriteriaCollection
        {
            get { return _dsSelectedCriteriaCollection; }
            set { _dsSelectedCriteriaCollection = value; }
        }

        public string CriteriaName { get; set; }

        /// <summary>
        /// The radio group handler sets this together with the private field; the presenter's own
        /// logic reads _assortmentType, not this property.
        /// </summary>
        public CriteriaType AssortmentType { get; set; }

        /// <summary>
        /// Holds the distinct IDs for each hierarchy level, or the distinct ItemIds for barcode
        /// criteria. It stays null until PopulateData or BuildSelectedCriteriaCollection has run,
        /// and btnCriteriaReset_Click calls ResetParam on it.
        /// </summary>
        public ItemCriteriaParam DSDBarcodeParam
        {
            get
            {
                return this._objDSDBarcodeParam;
            }
            set { this._objDSDBarcodeParam = value; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// In saved-list mode, loads the criteria list into the grid and shows it; in ad hoc mode,
        /// only hides the grid. Exceptions go back to the caller rather than through the UI
        /// exception policy that the event handlers use.
        /// </summary>
        public void load()
        {
            try
            {
                if (!_isAdhoc)
                {
                    SetCriteriaList();
                    _ui.grdCriteriaList.Visible = true;
                    _ui.btnOkSave.Visible = false;
                }
                else
                {
                    _ui.grdCriteriaList.Visible = false;
                    _ui.btnOkSave.Visible = true;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }


        }


        /// <summary>
        /// Opens the DSD assortment map lookup with the earlier picks already ticked. The map is
        /// fetched fresh on every call, so the buffered SELECT flags have to be copied onto the new
        /// rows before the lookup is shown.
        /// </summary>
        public void LookupDSDAssrt()
        {
            DataRow[] drColl = null;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable dtDSDAssortmentMap = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable();
            dtDSDAssortmentMap = this._globalAssortmentFiltrationModel.GetDSDAssortmentMap();

            if (this._dtBufferDSDAssrtMap != null && this._dtBufferDSDAssrtMap.Rows.Count > 0)
            {

                // The join pairs each fresh row with the buffered row of the same CODE. The
                // anonymous object keeps a reference to the fresh row, so the ForEach writes the
                // buffered flag into dtDSDAssortmentMap itself. For example, if CODE A was ticked
                // before, the fresh A row arrives ticked, and every other row keeps the flag the
                // model gave it.
                var joinDSDAssrtMap = from d1 in dtDSDAssortmentMap.AsEnumerable()
                                      join d2 in this._dtBufferDSDAssrtMap.AsEnumerable() on d1.CODE equals d2.CODE
                                      select new
                                      {
                                          d1,
                                          d2.SELECT,
                                      };
                joinDSDAssrtMap.ToList().ForEach(d => d.d1.SELECT = d.SELECT);
            }
            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtDSDAssortmentMap, "SELECT");
            drColl = OpenLookup(lkp, "DSD-Assortment Map");
            // A cancelled or empty lookup keeps the previous buffer; only a non-empty selection
            // replaces it.
            if (drColl != null && drColl.Length > 0)
            {
                this._dtBufferDSDAssrtMap.Clear();
                VeldeBex.Utilities.BuildTypedDataTable(this._dtBufferDSDAssrtMap, drColl.CopyToDataTable());
            }

            // Once any map row is chosen, the division hierarchy picks are cleared and the DSD
            // group is collapsed with its expand button hidden. The one-row and many-row branches
            // do the same thing, and RemoveDSDAssrt undoes the collapse.
            if (this._dtBufferDSDAssrtMap != null)
            {
                if (this._dtBufferDSDAssrtMap.Rows.Count > 1)
                {
                    RemoveDivision();
                    _ui.lygDSD.Expanded = false;
                    _ui.lygDSD.ExpandButtonVisible = false;
                }
                else if (this._dtBufferDSDAssrtMap.Rows.Count == 1)
                {

                    RemoveDivision();
                    _ui.lygDSD.Expanded = false;
                    _ui.lygDSD.ExpandButtonVisible = false;
                }
            }


        }

        /// <summary>
        /// Reverses the collapse done by LookupDSDAssrt after clearing the map picks.
        /// </summary>
        public void RemoveDSDAssrt()
        {
            this._dtBufferDSDAssrtMap.Clear();

            _ui.lygDSD.Expanded = true;
            _ui.lygDSD.ExpandButtonVisible = true;
        }

        /// <summary>
        /// Shows every division from the model with the current picks merged in. The merge brings
        /// in only the distinct SELECTED and DivisionId pairs, and MissingSchemaAction.Ignore stops
        /// it from adding any column the fresh table lacks. A confirmed non-empty selection
        /// replaces the buffer. Cancelling leaves the buffer, the caption and the lower levels as
        /// they were.
        /// </summary>
        public void LookupDivision()
        {
            DataRow[] drColl = null;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DivisionDataTable dtDivision = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DivisionDataTable();
            dtDivision = this._globalAssortmentFiltrationModel.GetDivision();

            if (this._dtBufferDivision != null && this._dtBufferDivision.Rows.Count > 0)
                dtDivision.Merge(this._dtBufferDivision.DefaultView.ToTable(true, "SELECTED", "DivisionId"), false, MissingSchemaAction.Ignore);
            // The lookup allows several rows and uses SELECTED as its tick column, so the rows it
            // returns carry the flag that ends up in the buffer.
            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtDivision, "SELECTED");
            drColl = OpenLookup(lkp, "Division");
            if (drColl != null && drColl.Length > 0)
            {
                this._dtBufferDivision.Clear();
                // CopyToDataTable throws on an empty array, which the length check above rules
                // out. BuildTypedDataTable then loads the copied rows into the typed buffer.
                VeldeBex.Utilities.BuildTypedDataTable(this._dtBufferDivision, drColl.CopyToDataTable());
            }

            // Caption rule shared by every lookup: more than one row shows "Multiple..", exactly
            // one row shows that row's name column, and zero rows leave the caption unchanged. For
            // example, picking divisions 3 and 7 shows "Multiple..", while picking only division 3
            // shows its DIVISION text.
            if (this._dtBufferDivision != null)
            {
                if (this._dtBufferDivision.Rows.Count > 1)
                    this._ui.btnEditDivision.Text = "Multiple..";
                else if (this._dtBufferDivision.Rows.Count == 1)
                    this._ui.btnEditDivision.Text = DBValueToCLRConverter.ToString(this._dtBufferDivision.Rows[0]["DIVISION"], string.Empty);
            }

        }

        /// <summary>
        /// Clearing a division also clears section, department and article, because each of those
        /// lookups is fetched using the division buffer.
        /// </summary>
        public void RemoveDivision()
        {
            this._dtBufferDivision.Clear();
            this._ui.btnEditDivision.Text = string.Empty;

            this._dtBufferSection.Clear();
            this._ui.btnEditSection.Text = string.Empty;

            this._dtBufferDepartment.Clear();
            this._ui.btnEditDepartment.Text = string.Empty;

            this._dtBufferArticle.Clear();
            this._ui.btnEditArticle.Text = string.Empty;

        }

        /// <summary>
        /// Follows the pattern of LookupDivision, but the model call receives the division buffer,
        /// so the section options depend on the division picks. With no division chosen, the model
        /// gets an empty table.
        /// </summary>
        public void LookupSection()
        {
            DataRow[] drColl = null;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.SectionDataTable dtSection = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.SectionDataTable();
            dtSection = this._globalAssortmentFiltrationModel.GetSection(this._dtBufferDivision);
            if (this._dtBufferSection != null && this._dtBufferSection.Rows.Count > 0)
                dtSection.Merge(this._dtBufferSection.DefaultView.ToTable(true, "SELECTED", "SectionId"), false, MissingSchemaAction.Ignore);
            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtSection, "SELECTED");
            drColl = OpenLookup(lkp, "Section");
            if (drColl != null && drColl.Length > 0)
            {
                this._dtBufferSection.Clear();
                VeldeBex.Utilities.BuildTypedDataTable(this._dtBufferSection, drColl.CopyToDataTable());
            }

            if (this._dtBufferSection != null)
            {
                if (this._dtBufferSection.Rows.Count > 1)
                    this._ui.btnEditSection.Text = "Multiple..";
                else if (this._dtBufferSection.Rows.Count == 1)
                    this._ui.btnEditSection.Text = DBValueToCLRConverter.ToString(this._dtBufferSection.Rows[0]["SECTION"], string.Empty);
            }

        }

        /// <summary>
        /// Clears section and the two levels fetched using it; division stays untouched.
        /// </summary>
        public void RemoveSection()
        {
            this._dtBufferSection.Clear();
            this._ui.btnEditSection.Text = string.Empty;

            this._dtBufferDepartment.Clear();
            this._ui.btnEditDepartment.Text = string.Empty;

            this._dtBufferArticle.Clear();
            this._ui.btnEditArticle.Text = string.Empty;

        }

        /// <summary>
        /// Department options are fetched using both the division and section buffers.
        /// </summary>
        public void LookupDepartment()
        {
            DataRow[] drColl = null;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DepartmentDataTable dtDepartment = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.DepartmentDataTable();
            dtDepartment = this._globalAssortmentFiltrationModel.GetDepartment(this._dtBufferDivision, this._dtBufferSection);
            if (this._dtBufferDepartment != null && this._dtBufferDepartment.Rows.Count > 0)
                dtDepartment.Merge(this._dtBufferDepartment.DefaultView.ToTable(true, "SELECTED", "DepartmentId"), false, MissingSchemaAction.Ignore);
            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtDepartment, "SELECTED");
            drColl = OpenLookup(lkp, "Department");
            if (drColl != null && drColl.Length > 0)
            {
                this._dtBufferDepartment.Clear();
                VeldeBex.Utilities.BuildTypedDataTable(this._dtBufferDepartment, drColl.CopyToDataTable());
            }

            if (this._dtBufferDepartment != null)
            {
                if (this._dtBufferDepartment.Rows.Count > 1)
                    this._ui.btnEditDepartment.Text = "Multiple..";
                else if (this._dtBufferDepartment.Rows.Count == 1)
                    this._ui.btnEditDepartment.Text = DBValueToCLRConverter.ToString(this._dtBufferDepartment.Rows[0]["DEPARTMENT"], string.Empty);
            }

        }

        /// <summary>
        /// Clears department and article; the division and section picks remain.
        /// </summary>
        public void RemoveDepartment()
        {
            this._dtBufferDepartment.Clear();
            this._ui.btnEditDepartment.Text = string.Empty;

            this._dtBufferArticle.Clear();
            this._ui.btnEditArticle.Text = string.Empty;

        }

        /// <summary>
        /// Article options are fetched using the division, section and department buffers, which is
        /// the deepest filter in the hierarchy.
        /// </summary>
        public void LookupArticle()
        {
            DataRow[] drColl = null;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.ArticleDataTable dtArticle = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.ArticleDataTable();
            dtArticle = this._globalAssortmentFiltrationModel.GetArticle(this._dtBufferDivision, this._dtBufferSection, this._dtBufferDepartment);
            if (this._dtBufferArticle != null && this._dtBufferArticle.Rows.Count > 0)
                dtArticle.Merge(this._dtBufferArticle.DefaultView.ToTable(true, "SELECTED", "ArticleId"), false, MissingSchemaAction.Ignore);
            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtArticle, "SELECTED");
            drColl = OpenLookup(lkp, "Article");
            if (drColl != null && drColl.Length > 0)
            {
                this._dtBufferArticle.Clear();
                VeldeBex.Utilities.BuildTypedDataTable(this._dtBufferArticle, drColl.CopyToDataTable());
            }

            if (this._dtBufferArticle != null)
            {
                if (this._dtBufferArticle.Rows.Count > 1)
                    this._ui.btnEditArticle.Text = "Multiple..";
                else if (this._dtBufferArticle.Rows.Count == 1)
                    this._ui.btnEditArticle.Text = DBValueToCLRConverter.ToString(this._dtBufferArticle.Rows[0]["ARTICLE"], string.Empty);
            }


        }

        /// <summary>
        /// Article is the lowest level, so only its own buffer and caption are cleared.
        /// </summary>
        public void RemoveArticle()
        {
            this._dtBufferArticle.Clear();
            this._ui.btnEditArticle.Text = string.Empty;
        }

        /// <summary>
        /// Shared lookup for the six category levels. categoryType ("CAT1" to "CAT6") picks the
        /// model call, the lookup caption and the column used for the button caption, and
        /// bufferTable must be that level's buffer. The fetched table is copied into dtSource so
        /// that one lookup call serves all six typed tables. An unknown categoryType matches no
        /// case and leaves dtSource as an empty table with no columns.
        /// </summary>
        public void LookupCategory(string categoryType, DataTable bufferTable, ButtonEdit lookupButtonEdit)
        {
            string lookupCaptions = string.Empty;
            string columnRemoved = string.Empty;
            DataRow[] drColl = null;
            DataTable dtSource = new DataTable();
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category1DataTable dtCategory1;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category2DataTable dtCategory2;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category3DataTable dtCategory3;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category4DataTable dtCategory4;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category5DataTable dtCategory5;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category6DataTable dtCategory6;

            switch (categoryType)
            {
                case "CAT1":
                    dtCategory1 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category1DataTable();
                    dtCategory1 = this._globalAssortmentFiltrationModel.GetCategory1();
                    // The buffer's distinct SELECTED and key pairs are merged into the fresh list
                    // so the earlier picks come along. Each case repeats this step with its own
                    // key column.
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtCategory1.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "CATEGORY1"), false, MissingSchemaAction.Ignore);
                    dtSource = dtCategory1.Copy();
                    lookupCaptions = "Category-1";
                    columnRemoved = "CATEGORY1";
                    break;
                case "CAT2":
                    dtCategory2 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category2DataTable();
                    dtCategory2 = this._globalAssortmentFiltrationModel.GetCategory2();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtCategory2.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "CATEGORY2"), false, MissingSchemaAction.Ignore);
                    dtSource = dtCategory2.Copy();
                    lookupCaptions = "Category-2";
                    columnRemoved = "CATEGORY2";
                    break;
                case "CAT3":
                    dtCategory3 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category3DataTable();
                    dtCategory3 = this._globalAssortmentFiltrationModel.GetCategory3();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtCategory3.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "CATEGORY3"), false, MissingSchemaAction.Ignore);
                    dtSource = dtCategory3.Copy();
                    lookupCaptions = "Category-3";
                    columnRemoved = "CATEGORY3";
                    break;
                case "CAT4":
                    dtCategory4 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category4DataTable();
                    dtCategory4 = this._globalAssortmentFiltrationModel.GetCategory4();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtCategory4.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "CATEGORY4"), false, MissingSchemaAction.Ignore);
                    dtSource = dtCategory4.Copy();
                    lookupCaptions = "Category-4";
                    columnRemoved = "CATEGORY4";
                    break;
                case "CAT5":
                    dtCategory5 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category5DataTable();
                    dtCategory5 = this._globalAssortmentFiltrationModel.GetCategory5();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtCategory5.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "CATEGORY5"), false, MissingSchemaAction.Ignore);
                    dtSource = dtCategory5.Copy();
                    lookupCaptions = "Category-5";
                    columnRemoved = "CATEGORY5";
                    break;
                case "CAT6":
                    dtCategory6 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Category6DataTable();
                    dtCategory6 = this._globalAssortmentFiltrationModel.GetCategory6();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtCategory6.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "CATEGORY6"), false, MissingSchemaAction.Ignore);
                    dtSource = dtCategory6.Copy();
                    lookupCaptions = "Category-6";
                    columnRemoved = "CATEGORY6";
                    break;
            }


            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtSource, "SELECTED");
            drColl = OpenLookup(lkp, lookupCaptions);

            // Unlike the hierarchy lookups, both branches clear the buffer here. The buffer then
            // holds exactly what the lookup returned, so cancelling empties the level, and the
            // caption keeps its old text when nothing comes back.
            if (drColl != null && drColl.Length > 0)
            {
                bufferTable.Clear();
                VeldeBex.Utilities.BuildTypedDataTable(bufferTable, drColl.CopyToDataTable());
            }
            else
                bufferTable.Clear();

            if (bufferTable != null)
            {
                if (bufferTable.Rows.Count > 1)
                    lookupButtonEdit.Text = "Multiple..";
                else if (bufferTable.Rows.Count == 1)
                    lookupButtonEdit.Text = DBValueToCLRConverter.ToString(bufferTable.Rows[0][columnRemoved], string.Empty);
            }

        }

        /// <summary>
        /// Category levels do not filter one another, so only this buffer and its button are
        /// cleared.
        /// </summary>
        public void RemoveCategory(DataTable bufferTable, ButtonEdit lookupButtonEdit)
        {
            bufferTable.Clear();
            lookupButtonEdit.Text = string.Empty;
        }

        /// <summary>
        /// Same flow as LookupCategory for the six description levels. It is selected by "DES1" to
        /// "DES6", captions from the DESCRIPTION1 to DESCRIPTION6 columns, and also empties the
        /// buffer when the lookup returns nothing.
        /// </summary>
        public void LookupDescription(string categoryType, DataTable bufferTable, ButtonEdit lookupButtonEdit)
        {
            string lookupCaptions = string.Empty;
            string columnRemoved = string.Empty;
            DataRow[] drColl = null;
            DataTable dtSource = new DataTable();
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description1DataTable dtDescription1;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description2DataTable dtDescription2;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description3DataTable dtDescription3;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description4DataTable dtDescription4;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description5DataTable dtDescription5;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description6DataTable dtDescription6;

            switch (categoryType)
            {
                case "DES1":
                    dtDescription1 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description1DataTable();
                    dtDescription1 = this._globalAssortmentFiltrationModel.GetDescription1();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtDescription1.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "DESCRIPTION1"), false, MissingSchemaAction.Ignore);
                    dtSource = dtDescription1.Copy();
                    lookupCaptions = "Description-1";
                    columnRemoved = "DESCRIPTION1";
                    break;
                case "DES2":
                    dtDescription2 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description2DataTable();
                    dtDescription2 = this._globalAssortmentFiltrationModel.GetDescription2();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtDescription2.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "DESCRIPTION2"), false, MissingSchemaAction.Ignore);
                    dtSource = dtDescription2.Copy();
                    lookupCaptions = "Description-2";
                    columnRemoved = "DESCRIPTION2";
                    break;
                case "DES3":
                    dtDescription3 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description3DataTable();
                    dtDescription3 = this._globalAssortmentFiltrationModel.GetDescription3();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtDescription3.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "DESCRIPTION3"), false, MissingSchemaAction.Ignore);
                    dtSource = dtDescription3.Copy();
                    lookupCaptions = "Description-3";
                    columnRemoved = "DESCRIPTION3";
                    break;
                case "DES4":
                    dtDescription4 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description4DataTable();
                    dtDescription4 = this._globalAssortmentFiltrationModel.GetDescription4();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtDescription4.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "DESCRIPTION4"), false, MissingSchemaAction.Ignore);
                    dtSource = dtDescription4.Copy();
                    lookupCaptions = "Description-4";
                    columnRemoved = "DESCRIPTION4";
                    break;
                case "DES5":
                    dtDescription5 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description5DataTable();
                    dtDescription5 = this._globalAssortmentFiltrationModel.GetDescription5();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtDescription5.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "DESCRIPTION5"), false, MissingSchemaAction.Ignore);
                    dtSource = dtDescription5.Copy();
                    lookupCaptions = "Description-5";
                    columnRemoved = "DESCRIPTION5";
                    break;
                case "DES6":
                    dtDescription6 = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.Description6DataTable();
                    dtDescription6 = this._globalAssortmentFiltrationModel.GetDescription6();
                    if (bufferTable != null && bufferTable.Rows.Count > 0)
                        dtDescription6.Merge(bufferTable.DefaultView.ToTable(true, "SELECTED", "DESCRIPTION6"), false, MissingSchemaAction.Ignore);
                    dtSource = dtDescription6.Copy();
                    lookupCaptions = "Description-6";
                    columnRemoved = "DESCRIPTION6";
                    break;
            }


            LookupPresenter lkp = new LookupPresenter(LookupSelectionModes.MultipleSelection);
            lkp.Load(dtSource, "SELECTED");
            drColl = OpenLookup(lkp, lookupCaptions);

            if (drColl != null && drColl.Length > 0)
            {
                bufferTable.Clear();
                VeldeBex.Utilities.BuildTypedDataTable(bufferTable, drColl.CopyToDataTable());
            }
            else
                bufferTable.Clear();

            if (bufferTable != null)
            {
                if (bufferTable.Rows.Count > 1)
                    lookupButtonEdit.Text = "Multiple..";
                else if (bufferTable.Rows.Count == 1)
                    lookupButtonEdit.Text = DBValueToCLRConverter.ToString(bufferTable.Rows[0][columnRemoved], string.Empty);
            }

        }

        /// <summary>
        /// Same as RemoveCategory, applied to a description buffer and its button.
        /// </summary>
        public void RemoveDescription(DataTable bufferTable, ButtonEdit lookupButtonEdit)
        {
            bufferTable.Clear();
            lookupButtonEdit.Text = string.Empty;
        }


        /// <summary>
        /// Hosts the lookup view in a modal tool window without maximize or minimize boxes. The
        /// selection is read after ShowDialog returns, however the window was closed, and the view
        /// is unloaded before the form is disposed. The hierarchy and DSD callers treat a null and
        /// an empty result alike and keep their buffers in both cases.
        /// </summary>
        public DataRow[] OpenLookup(LookupPresenter lookupPresenter, string lookupName)
        {
            DataRow[] drResult = null;

            Form frm = WindowsHelper.LoadControlInForm(lookupPresenter.UI, lookupName, true);
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frm.ShowDialog();
            drResult = lookupPresenter.GetSelection();
            WindowsHelper.UnloadControlFromForm(frm, lookupPresenter.UI);
            frm.Dispose();

            return drResult;
        }

        /// <summary>
        /// Loads a criterion into the buffers and into a new _objDSDBarcodeParam. In saved-list
        /// mode the set is fetched from the model by id and type; in ad hoc mode the set already
        /// held in CriteriaCollection is used. Barcode criteria turn each stored value into barcode
        /// rows. DSD criteria are sliced back into the buffers, and their IDs are copied into the
        /// parameter object. The radio value is set to match the type.
        /// </summary>
        public void PopulateData(int criteriaId, CriteriaType criteriaType)
        {
            DataRow[] drColl = null;
            DataRow dr = null;
            string strValue = "";
            if (!_isAdhoc)
            {
                _dsSelectedCriteriaCollection.Clear();
                _dsSelectedCriteriaCollection = this._globalAssortmentFiltrationModel.GetUserDefinedCriteriaSet(criteriaId, criteriaType);
                // In saved-list mode the barcode list is emptied, so the values of the new
                // criterion are not added on top of the previous one's.
                _dtBarcodeList.Clear();
            }

            // A fresh parameter object for each load, so IDs from a previously shown criterion do
            // not carry over.
            _objDSDBarcodeParam = new ItemCriteriaParam();

            if (criteriaType == CriteriaType.Barcode)
            {
                _ui.rdbCriteriaType.EditValue = "B";
                if (_dsSelectedCriteriaCollection != null)
                {
                    // Each collection row's Value is passed to GetBarcodeList, and the returned
                    // rows are merged into the grid's table. BuildSelectedCriteriaCollection
                    // stores ItemIds in that column for barcode criteria, so each lookup here is
                    // given an ItemId.
                    foreach (DataRow dtRow in _dsSelectedCriteriaCollection.Tables["CriteriaCollection"].Rows)
                    {
                        strValue = VeldeBex.DBValueToCLRConverter.ToString(dtRow["Value"], "");
                        _dtBarcodeList.Merge(this._globalAssortmentFiltrationModel.GetBarcodeList(strValue));

                    }
                    // The header's first row supplies the criterion name. A set with no header
                    // rows leaves _criteriaName as it was.
                    drColl = _dsSelectedCriteriaCollection.Tables["CriteriaHeader"].Select();
                    if (drColl != null)
                    {
                        if (drColl.Length > 0)
                        {
                            dr = drColl[0];
                            this._criteriaName = DBValueToCLRConverter.ToString(dr["CriteriaName"], "");
                        }
                    }

                }

                // Nulling the data source first makes the following assignment a real change,
                // since the same table object is assigned again.
                _ui.xtraGridBarcode.DataSource = null;
                _ui.xtraGridBarcode.DataSource = this._dtBarcodeList;

                // Barcodes receives the distinct ItemIds, so two barcodes of one item count once.
                this._objDSDBarcodeParam.Barcodes.Merge(_dtBarcodeList.DefaultView.ToTable(true, "ItemId"));

            }

            else
            {

                // Parsing is skipped unless both the header and the collection have rows. A set
                // with no stored values therefore leaves the buffers unchanged.
                if (this._dsSelectedCriteriaCollection != null)
                {
                    if (this._dsSelectedCriteriaCollection.Tables.Count > 0)
                        if (this._dsSelectedCriteriaCollection.Tables["CriteriaHeader"].Rows.Count > 0 && this._dsSelectedCriteriaCollection.Tables["CriteriaCollection"].Rows.Count > 0)
                            this.ParsePreviousSelection();
                }

                // After parsing, each non-empty buffer adds its distinct key values to the
                // matching list of the new parameter object. This mirrors the DSD branch of
                // BuildSelectedCriteriaCollection.
                if (this._dtBufferDivision != null && this._dtBufferDivision.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Division.Merge(this._dtBufferDivision.DefaultView.ToTable(true, "DivisionId"), true);
                }
                if (this._dtBufferSection != null && this._dtBufferSection.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Section.Merge(this._dtBufferSection.DefaultView.ToTable(true, "SectionId"), true);
                }
                if (this._dtBufferDepartment != null && this._dtBufferDepartment.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Department.Merge(this._dtBufferDepartment.DefaultView.ToTable(true, "DepartmentId"), true);
                }
                if (this._dtBufferArticle != null && this._dtBufferArticle.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Article.Merge(this._dtBufferArticle.DefaultView.ToTable(true, "ArticleId"), true);
                }
                if (this._dtBufferCategory1 != null && this._dtBufferCategory1.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Cat1.Merge(this._dtBufferCategory1.DefaultView.ToTable(true, "Category1"), true);
                }
                if (this._dtBufferCategory2 != null && this._dtBufferCategory2.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Cat2.Merge(this._dtBufferCategory2.DefaultView.ToTable(true, "Category2"), true);
                }
                if (this._dtBufferCategory3 != null && this._dtBufferCategory3.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Cat3.Merge(this._dtBufferCategory3.DefaultView.ToTable(true, "Category3"), true);
                }
                if (this._dtBufferCategory4 != null && this._dtBufferCategory4.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Cat4.Merge(this._dtBufferCategory4.DefaultView.ToTable(true, "Category4"), true);
                }
                if (this._dtBufferCategory5 != null && this._dtBufferCategory5.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Cat5.Merge(this._dtBufferCategory5.DefaultView.ToTable(true, "Category5"), true);
                }
                if (this._dtBufferCategory6 != null && this._dtBufferCategory6.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Cat6.Merge(this._dtBufferCategory6.DefaultView.ToTable(true, "Category6"), true);
                }

                if (this._dtBufferDescription1 != null && this._dtBufferDescription1.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Desc1.Merge(this._dtBufferDescription1.DefaultView.ToTable(true, "DESCRIPTION1"), true);
                }
                if (this._dtBufferDescription2 != null && this._dtBufferDescription2.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Desc2.Merge(this._dtBufferDescription2.DefaultView.ToTable(true, "DESCRIPTION2"), true);
                }
                if (this._dtBufferDescription3 != null && this._dtBufferDescription3.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Desc3.Merge(this._dtBufferDescription3.DefaultView.ToTable(true, "DESCRIPTION3"), true);
                }
                if (this._dtBufferDescription4 != null && this._dtBufferDescription4.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Desc4.Merge(this._dtBufferDescription4.DefaultView.ToTable(true, "DESCRIPTION4"), true);
                }
                if (this._dtBufferDescription5 != null && this._dtBufferDescription5.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Desc5.Merge(this._dtBufferDescription5.DefaultView.ToTable(true, "DESCRIPTION5"), true);
                }
                if (this._dtBufferDescription6 != null && this._dtBufferDescription6.Rows.Count > 0)
                {
                    this._objDSDBarcodeParam.Desc6.Merge(this._dtBufferDescription6.DefaultView.ToTable(true, "DESCRIPTION6"), true);
                }
                this._ui.rdbCriteriaType.EditValue = "D";
            }
        }
        #endregion

        #region private methods
        //Tabe Assortment
        private void btnEditAssrtDSDMap_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveDSDAssrt();
                else
                    LookupDSDAssrt();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Clears every selection and the barcode list, then resets the parameter object, which is
        /// null until PopulateData or BuildSelectedCriteriaCollection has run.
        /// </summary>
        private void btnCriteriaReset_Click(object sender, EventArgs e)
        {
            try
            {
                ResetForm();
                DSDBarcodeParam.ResetParam();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }


        }

        /// <summary>
        /// Each hierarchy button handler follows this shape. The Delete-kind button clears that
        /// level and any other button opens its lookup. Exceptions go to the "WinFormUIPolicy"
        /// handling policy, and are rethrown only when the policy returns true.
        /// </summary>
        private void btnEditDivision_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveDivision();
                else
                    LookupDivision();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditSection_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveSection();
                else
                    LookupSection();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditArticle_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveArticle();
                else
                    LookupArticle();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDepartment_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveDepartment();
                else
                    LookupDepartment();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Each category handler passes its own buffer and button, and its "CAT" code must match
        /// the level that LookupCategory switches on.
        /// </summary>
        private void btnEditCategory6_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveCategory(_dtBufferCategory6, _ui.btnEditCategory6);
                else
                    LookupCategory("CAT6", _dtBufferCategory6, _ui.btnEditCategory6);
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditCategory5_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveCategory(_dtBufferCategory5, _ui.btnEditCategory5);
                else
                    LookupCategory("CAT5", _dtBufferCategory5, _ui.btnEditCategory5);
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditCategory4_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveCategory(_dtBufferCategory4, _ui.btnEditCategory4);
                else
                    LookupCategory("CAT4", _dtBufferCategory4, _ui.btnEditCategory4);
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditCategory3_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveCategory(_dtBufferCategory3, _ui.btnEditCategory3);
                else
                    LookupCategory("CAT3", _dtBufferCategory3, _ui.btnEditCategory3);
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditCategory2_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveCategory(_dtBufferCategory2, _ui.btnEditCategory2);
                else
                    LookupCategory("CAT2", _dtBufferCategory2, _ui.btnEditCategory2);
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditCategory1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {
                if (e.Button.Kind == ButtonPredefines.Delete)
                    RemoveCategory(_dtBufferCategory1, _ui.btnEditCategory1);
                else
                    LookupCategory("CAT1", _dtBufferCategory1, _ui.btnEditCategory1);
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDescription6_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDescription5_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDescription4_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDescription3_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDescription2_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void btnEditDescription1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            try
            {

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Fires while the radio value is changing, so the panels switch before the new value is
        /// committed. Any value other than "D" counts as barcode. Switching to barcode empties the
        /// barcode list, while the DSD buffers are kept for a later switch back.
        /// </summary>
        private void rdbCriteriaType_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                // A null new value leaves the panels and the type unchanged.
                if (e.NewValue != null)
                {
                    if (e.NewValue.ToString() == "D")
                    {
                        this._ui.pnlDSDAssortment.Visible = true;
                        this._ui.pnlBarcodeAssortment.Visible = false;


                        _ui.pnlBarcodeAssortment.Visible = false;
                        _ui.pnlDSDAssortment.Visible = true;

                        this.AssortmentType = CriteriaType.DSD;
                        this._assortmentType = CriteriaType.DSD;
                    }
                    else
                    {
                        this._ui.pnlDSDAssortment.Visible = false;
                        this._ui.pnlBarcodeAssortment.Visible = true;

                        this.AssortmentType = CriteriaType.Barcode;
                        this._assortmentType = CriteriaType.Barcode;
                        this._dtBarcodeList.Clear();
                    }
                }
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }

        private void lueAmountTyp_EditValueChanged(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Sets Cancel on the hosting form and closes it, the same result the Escape handler
        /// produces.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// In saved-list mode, OK builds the criterion, stops with a warning when nothing is
        /// selected, and saves it under the current id and name. In ad hoc mode it builds an
        /// unsaved criterion with id 0 and no name. In both modes the hosting form then closes with
        /// OK, and the caller reads the built tables and the parameter object.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_isAdhoc)
                {
                    this.BuildSelectedCriteriaCollection();
                    // Right after a build, Tables.Count is zero only when a DSD criterion had no
                    // values and the build returned early. Barcode criteria always get both
                    // tables, even when the list is empty.
                    if (this._dsSelectedCriteriaCollection.Tables.Count == 0)
                    {
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No criteria is selected.", MessageBoxIcon.Warning);
                        return;
                    }
                    // The save type comes from comparing the radio group's Text with "D" and "B",
                    // not from _assortmentType.
                    if (this._ui.rdbCriteriaType.Text == "D" && !_isAdhoc)
                    {
                        SaveCriteria(CriteriaType.DSD);
                    }
                    else if (this._ui.rdbCriteriaType.Text == "B" && !_isAdhoc)
                    {
                        SaveCriteria(CriteriaType.Barcode);
                    }
                }
                else
                {
                    // Ad hoc results carry id 0 and an empty name in their header row, because
                    // BuildSelectedCriteriaCollection writes these fields into it.
                    _criteriaId = 0;
                    _criteriaName = "";
                    this.BuildSelectedCriteriaCollection();
                }
                // If SaveCriteria throws, control goes to the catch below before these lines, and
                // the form stays open.
                this._ui.FindForm().DialogResult = DialogResult.OK;
                this._ui.FindForm().Close();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }

        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                ResetForm();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }

        }

        /// <summary>
        /// Saves an ad hoc criterion as new: the id is reset to 0, the tables are built, and the
        /// naming dialog is shown. The name is checked before the selection, so a DSD criterion
        /// with nothing selected still shows the naming dialog before its warning. The save type
        /// follows the radio text, and the form closes with OK after a successful save.
        /// </summary>
        private void btnOkSave_Click(object sender, EventArgs e)
        {
            try
            {



                _criteriaId = 0;
                this.BuildSelectedCriteriaCollection();
                // _QueryString comes from the build just above. For a DSD criterion with no values
                // the build returns early, and the previous string is passed instead.
                XtraCriteriaSave ui = new XtraCriteriaSave(CriteriaType.DSD, _QueryString);
                ui.ShowDialog();
                this._criteriaName = ui.CriteriaName;
                if (string.IsNullOrEmpty(this._criteriaName))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Criteria is required.", MessageBoxIcon.Warning);
                    return;
                }
                if (this._dsSelectedCriteriaCollection.Tables.Count == 0)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No criteria is selected.", MessageBoxIcon.Warning);
                    return;
                }

                if (this._ui.rdbCriteriaType.Text == "D")
                {
                    SaveCriteria(CriteriaType.DSD);
                }
                else
                {
                    SaveCriteria(CriteriaType.Barcode);
                }
                this._ui.FindForm().DialogResult = DialogResult.OK;
                this._ui.FindForm().Close();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }

        }

        private void btnSaveDB_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this._criteriaName))
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Criteria is required.", MessageBoxIcon.Warning);
                    return;
                }
                if (this._dsSelectedCriteriaCollection.Tables.Count == 0)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No criteria is selected.", MessageBoxIcon.Warning);
                    return;
                }

                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Criteria saved successful" + Environment.NewLine + "Do you want to build another criteria?" + Environment.NewLine + "Press 'Yes' to continue or 'No' to filter with this critria", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ResetForm();
                    this.SetCriteriaList();
                }
                else
                {
                    this._ui.FindForm().DialogResult = DialogResult.OK;
                    this._ui.FindForm().Close();
                }

            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }

        }

        private void btnCancelDB_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.lygDSD.Expanded = true;
                this._ui.lygCategory.Expanded = false;
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }

        }

        #region main grid views operation
        /// <summary>
        /// Deletes the focused saved criterion by its Id, clears the query preview and reloads the
        /// list. A row whose Id is 0 or less, or cannot be converted, gets a selection message
        /// instead.
        /// </summary>
        void btnRemove_Click(object sender, EventArgs e)
        {
            int intVal = 0;
            try
            {
                DataRow dr = this._ui.gridViewCriteriaList.GetFocusedDataRow();
                if (dr == null)
                    return;
                intVal = DBValueToCLRConverter.ToInt(dr["Id"], 0);
                if (intVal > 0)
                {
                    this._globalAssortmentFiltrationModel.DeleteCriteria(intVal);
                    _ui.mtxtQuery.ResetText();
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Record deleted successfully.", MessageBoxIcon.Information);
                    // RowCount is read before the reload, so a count of 1 means the list is about
                    // to become empty, and OK is disabled.
                    if (_ui.gridViewCriteriaList.RowCount == 1)
                    {
                        _ui.btnOk.Enabled = false;
                    }
                    else
                    {
                        _ui.btnOk.Enabled = true;
                    }
                    SetCriteriaList();
                }
                else
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Please select a criteria.", MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Every focus change first clears the dataset, the barcode list and all buffers, so the
        /// new criterion never mixes with the old one. A negative PrevFocusedRowHandle marks the
        /// first focus: the criterion given to the constructor is loaded and its row selected.
        /// Later changes load the criterion of the focused row.
        /// </summary>
        void gridViewCriteriaList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow drDrilled = null;
            string strSelectionQuery = "";
            try
            {

                _dsSelectedCriteriaCollection.Clear();
                _dtBarcodeList.Clear();
                ResetForm();
                if (e.PrevFocusedRowHandle < 0)
                {
                    PopulateData(_criteriaId, _assortmentType);

                    // Looks the constructor's id up in the saved list. An id of 0, or one not in
                    // the list, returns null and leaves the preview blank.
                    var filterCriteriaInfoRow = this._dtUserDefinedCriteria.FindById(_criteriaId);
                    if (filterCriteriaInfoRow != null)
                    {
                        for (int cnt = 0; cnt < _ui.gridViewCriteriaList.RowCount; cnt++)
                        {
                            DataRow dr = this._ui.gridViewCriteriaList.GetDataRow(cnt);
                            if (dr["Name"] == filterCriteriaInfoRow["Name"])
                            {
                                this._ui.gridViewCriteriaList.SelectRow(cnt);
                            }
                        }
                        strSelectionQuery = DBValueToCLRConverter.ToString(filterCriteriaInfoRow["QueryString"], "");
                    }
                }
                else
                {
                    GridView view = (GridView)sender;
                    drDrilled = view.GetFocusedDataRow();
                    if (drDrilled != null)
                    {
                        this._criteriaName = DBValueToCLRConverter.ToString(drDrilled["Name"], "");
                        this._criteriaId = DBValueToCLRConverter.ToInt(drDrilled["Id"], 0);
                        var filterType = DBValueToCLRConverter.ToString(drDrilled["FilterType"], "");
                        strSelectionQuery = DBValueToCLRConverter.ToString(drDrilled["QueryString"], "");
                        // FilterType is compared with the enum name, so any stored type other than
                        // "DSD", including an empty one, is treated as barcode.
                        if (filterType == CriteriaType.DSD.ToString())
                        {
                            this._assortmentType = CriteriaType.DSD;

                        }
                        else
                        {
                            this._assortmentType = CriteriaType.Barcode;
                        }
                        // The criterion is loaded only when its Id is in the list fetched by
                        // SetCriteriaList; otherwise the form stays cleared.
                        if (this._dtUserDefinedCriteria.Rows.Count > 0)
                        {
                            DataRow[] drCriteria = this._dtUserDefinedCriteria.Select("Id = " + DBValueToCLRConverter.ToInt(drDrilled["Id"], 0));
                            if (drCriteria.Length > 0)
                            {
                                PopulateData(_criteriaId, _assortmentType);
                            }
                        }

                    }
                }
                // Runs after either branch, so the preview shows the QueryString of whichever
                // criterion was found, or nothing.
                _ui.mtxtQuery.Text = strSelectionQuery;
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
            }
        }
        #endregion

        #region BarcodeGrid Operations

        private void txtBarcode_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Deletes the focused barcode row through the grid view and refreshes it. Rows that stay
        /// in the Deleted state are skipped when the criterion is built. DataTable.Select in the
        /// duplicate check also ignores them, so a removed barcode can be added again.
        /// </summary>
        private void rehlBarcodeRemove_Click(object sender, EventArgs e)
        {
            try
            {
                this._ui.gvBarcode.DeleteRow(this._ui.gvBarcode.FocusedRowHandle);
                this._ui.gvBarcode.RefreshData();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// On Return, validates and adds the typed barcode. It is rejected when empty, when the
        /// model returns no rows for it, or when it already matches a Barcode or an ItemId in the
        /// list; otherwise the model's rows for it are merged in. A valid new barcode therefore
        /// queries the model twice, once in IsInvalidBarcode and once in PopulateBarcodeList.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Comparing the hash codes of two Keys values compares their underlying numbers,
                // so this is the same test as KeyCode == Keys.Return.
                if (e.KeyCode.GetHashCode() == Keys.Return.GetHashCode())
                {
                    // Selecting the text lets the next scanned or typed value replace it.
                    this._ui.txtBarcode.SelectAll();
                    if (string.IsNullOrEmpty(_ui.txtBarcode.Text))
                    {
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Please enter barcode .", MessageBoxIcon.Error);
                        return;
                    }
                    // Validity is decided by the model alone: any text for which GetBarcodeList
                    // returns rows is accepted.
                    if (IsInvalidBarcode())
                    {
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Please enter a valid barcode .", MessageBoxIcon.Error);
                        return;
                    }

                    // Single quotes are doubled for the DataTable.Select filter syntax. For
                    // example, input 12'34 becomes the literal '12''34' and matches a stored 12'34
                    // instead of breaking the expression.
                    string escapedBarcode = this._ui.txtBarcode.Text.Replace("'", "''");
                    if (this._dtBarcodeList.Select("Barcode = '" + escapedBarcode + "'").Length == 0 &&
                        this._dtBarcodeList.Select("ItemId = '" + escapedBarcode + "'").Length == 0)
                    {
                        PopulateBarcodeList();
                    }
                    else
                    {
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("This barcode has already been added..", MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        #endregion

        #endregion

        #region Helper Methods
        /// <summary>
        /// Empties every source the criterion can be built from. The dataset's tables are removed
        /// rather than just emptied, the barcode list is cleared, the hierarchy is cleared through
        /// the Remove methods, and each category button is reset. Description buffers are emptied
        /// directly, so their button captions are not touched here.
        /// </summary>
        private void ResetForm()
        {
            _dsSelectedCriteriaCollection.Tables.Clear();
            _dtBarcodeList.Clear();

            // RemoveDivision already clears section, department and article, so the three calls
            // after it change nothing further.
            this.RemoveDivision();
            this.RemoveDepartment();
            this.RemoveSection();
            this.RemoveArticle();

            this.RemoveCategory(this._dtBufferCategory1, this._ui.btnEditCategory1);
            this.RemoveCategory(this._dtBufferCategory2, this._ui.btnEditCategory2);
            this.RemoveCategory(this._dtBufferCategory3, this._ui.btnEditCategory3);
            this.RemoveCategory(this._dtBufferCategory4, this._ui.btnEditCategory4);
            this.RemoveCategory(this._dtBufferCategory5, this._ui.btnEditCategory5);
            this.RemoveCategory(this._dtBufferCategory6, this._ui.btnEditCategory6);

            this._dtBufferDescription1.Clear();
            this._dtBufferDescription2.Clear();
            this._dtBufferDescription3.Clear();
            this._dtBufferDescription4.Clear();
            this._dtBufferDescription5.Clear();
            this._dtBufferDescription6.Clear();

        }
        /// <summary>
        /// Flattens the current selections into the two tables of _dsSelectedCriteriaCollection and
        /// a new _objDSDBarcodeParam, branching on _assortmentType. The DSD branch merges each
        /// non-empty buffer as rows of SELECTED, VALUE and a four-letter CriteriaType code. The
        /// barcode branch writes one "ITEM" row per distinct ItemId. Both branches add a single
        /// header row with the current id, name, display string and filter type. The header is
        /// merged first, so Tables[0] is the header and Tables[1] the collection, which
        /// ParsePreviousSelection and SaveCriteria index by position.
        /// </summary>
        private void BuildSelectedCriteriaCollection()
        {
            this._dsSelectedCriteriaCollection.Tables.Clear();
            DataTable dtCriteriaHeader = new DataTable("CriteriaHeader");
            DataTable dtCriteriaCollection = new DataTable("CriteriaCollection");

            // A new parameter object for each build, so IDs removed from the buffers since the
            // last build drop out of it.
            this._objDSDBarcodeParam = new ItemCriteriaParam();
            if (this._assortmentType == CriteriaType.DSD)
            {
                //*******************************start of critreria collection creation*****************************//

                dtCriteriaCollection.Columns.Add("SELECTED", typeof(int));
                dtCriteriaCollection.Columns.Add("VALUE", typeof(string));
                dtCriteriaCollection.Columns.Add("CriteriaType", typeof(string));
                // The key on CriteriaType plus VALUE makes the merges below collapse a value that
                // appears twice within one level. The same value can still appear in different
                // levels, for example "7" under both DIVI and SECT.
                dtCriteriaCollection.PrimaryKey = new DataColumn[]
                            {
                                dtCriteriaCollection.Columns["CriteriaType"],
                                dtCriteriaCollection.Columns["VALUE"]
                            };
                dtCriteriaCollection.AcceptChanges();

                if (this._dtBufferDivision != null && this._dtBufferDivision.Rows.Count > 0)
                {
                    // PrepareDataToMerge renames the key column to VALUE and adds the level code.
                    // MissingSchemaAction.Ignore drops the buffer's other columns, such as the
                    // display name, so only SELECTED, VALUE and CriteriaType reach the collection.
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDivision, "DIVI", new string[] { "SELECTED", "DivisionId" }), false, MissingSchemaAction.Ignore);
                    // The parameter object receives the distinct division IDs alone. Each level
                    // below repeats this pair of steps with its own code and key column.
                    this._objDSDBarcodeParam.Division.Merge(this._dtBufferDivision.DefaultView.ToTable(true, "DivisionId"), true);
                }
                if (this._dtBufferSection != null && this._dtBufferSection.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferSection, "SECT", new string[] { "SELECTED", "SectionId" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Section.Merge(this._dtBufferSection.DefaultView.ToTable(true, "SectionId"), true);
                }
                if (this._dtBufferDepartment != null && this._dtBufferDepartment.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDepartment, "DEPT", new string[] { "SELECTED", "DepartmentId" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Department.Merge(this._dtBufferDepartment.DefaultView.ToTable(true, "DepartmentId"), true);
                }
                if (this._dtBufferArticle != null && this._dtBufferArticle.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferArticle, "ARTL", new string[] { "SELECTED", "ArticleId" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Article.Merge(this._dtBufferArticle.DefaultView.ToTable(true, "ArticleId"), true);
                }
                if (this._dtBufferCategory1 != null && this._dtBufferCategory1.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferCategory1, "CAT1", new string[] { "SELECTED", "Category1" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Cat1.Merge(this._dtBufferCategory1.DefaultView.ToTable(true, "Category1"), true);
                }
                if (this._dtBufferCategory2 != null && this._dtBufferCategory2.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferCategory2, "CAT2", new string[] { "SELECTED", "Category2" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Cat2.Merge(this._dtBufferCategory2.DefaultView.ToTable(true, "Category2"), true);
                }
                if (this._dtBufferCategory3 != null && this._dtBufferCategory3.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferCategory3, "CAT3", new string[] { "SELECTED", "Category3" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Cat3.Merge(this._dtBufferCategory3.DefaultView.ToTable(true, "Category3"), true);
                }
                if (this._dtBufferCategory4 != null && this._dtBufferCategory4.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferCategory4, "CAT4", new string[] { "SELECTED", "Category4" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Cat4.Merge(this._dtBufferCategory4.DefaultView.ToTable(true, "Category4"), true);
                }
                if (this._dtBufferCategory5 != null && this._dtBufferCategory5.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferCategory5, "CAT5", new string[] { "SELECTED", "Category5" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Cat5.Merge(this._dtBufferCategory5.DefaultView.ToTable(true, "Category5"), true);
                }
                if (this._dtBufferCategory6 != null && this._dtBufferCategory6.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferCategory6, "CAT6", new string[] { "SELECTED", "Category6" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Cat6.Merge(this._dtBufferCategory6.DefaultView.ToTable(true, "Category6"), true);
                }
                if (this._dtBufferDescription1 != null && this._dtBufferDescription1.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDescription1, "DES1", new string[] { "SELECTED", "DESCRIPTION1" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Desc1.Merge(this._dtBufferDescription1.DefaultView.ToTable(true, "DESCRIPTION1"), true);
                }
                if (this._dtBufferDescription2 != null && this._dtBufferDescription2.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDescription2, "DES2", new string[] { "SELECTED", "DESCRIPTION2" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Desc2.Merge(this._dtBufferDescription2.DefaultView.ToTable(true, "DESCRIPTION2"), true);
                }
                if (this._dtBufferDescription3 != null && this._dtBufferDescription3.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDescription3, "DES3", new string[] { "SELECTED", "DESCRIPTION3" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Desc3.Merge(this._dtBufferDescription3.DefaultView.ToTable(true, "DESCRIPTION3"), true);
                }
                if (this._dtBufferDescription4 != null && this._dtBufferDescription4.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDescription4, "DES4", new string[] { "SELECTED", "DESCRIPTION4" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Desc4.Merge(this._dtBufferDescription4.DefaultView.ToTable(true, "DESCRIPTION4"), true);
                }
                if (this._dtBufferDescription5 != null && this._dtBufferDescription5.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDescription5, "DES5", new string[] { "SELECTED", "DESCRIPTION5" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Desc5.Merge(this._dtBufferDescription5.DefaultView.ToTable(true, "DESCRIPTION5"), true);
                }
                if (this._dtBufferDescription6 != null && this._dtBufferDescription6.Rows.Count > 0)
                {
                    dtCriteriaCollection.Merge(this.PrepareDataToMerge(this._dtBufferDescription6, "DES6", new string[] { "SELECTED", "DESCRIPTION6" }), false, MissingSchemaAction.Ignore);
                    this._objDSDBarcodeParam.Desc6.Merge(this._dtBufferDescription6.DefaultView.ToTable(true, "DESCRIPTION6"), true);
                }

                // If no buffer had rows, the method returns just after this, before any header is
                // built or any table added. The dataset is left with no tables, which the OK
                // handlers read as nothing selected, and _QueryString is left unchanged.
                dtCriteriaCollection.AcceptChanges();
                //**************************end of critreria collection creation***************************************//
                if (dtCriteriaCollection.Rows.Count == 0)
                    return;
                dtCriteriaHeader.Columns.Add("Id", typeof(int));
                dtCriteriaHeader.Columns.Add("CriteriaName", typeof(string));
                dtCriteriaHeader.Columns.Add("FilterType", typeof(string));
                dtCriteriaHeader.Columns.Add("AssrtComponent", typeof(string));
                dtCriteriaHeader.Columns.Add("ItemPriceType", typeof(string));
                dtCriteriaHeader.Columns.Add("Condition", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountFrom", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountTo", typeof(string));
                dtCriteriaHeader.Columns.Add("CriteriaString", typeof(string));

                // The header row leaves AssrtComponent, ItemPriceType, Condition and the amount
                // columns empty. "filterType" reaches the FilterType column because a DataTable
                // column lookup by name falls back to a case-insensitive match.
                DataRow drCriteria = dtCriteriaHeader.NewRow();
                drCriteria["CriteriaName"] = this._criteriaName;
                this._QueryString = CreatCriteriaString();
                drCriteria["Id"] = this._criteriaId;
                drCriteria["CriteriaString"] = this._QueryString;
                drCriteria["filterType"] = CriteriaType.DSD;
                dtCriteriaHeader.Rows.Add(drCriteria);

            }
            else
            {
                // The barcode collection has an empty "Remove" column in first place instead of
                // SELECTED, with the same composite key.
                dtCriteriaCollection.Columns.Add("Remove", typeof(string));
                dtCriteriaCollection.Columns.Add("VALUE", typeof(string));
                dtCriteriaCollection.Columns.Add("CriteriaType", typeof(string));

                dtCriteriaCollection.PrimaryKey = new DataColumn[]
                            {
                                dtCriteriaCollection.Columns["CriteriaType"],
                                dtCriteriaCollection.Columns["VALUE"]
                            };
                dtCriteriaCollection.AcceptChanges();

                // Stored barcodes become ITEM rows keyed by ItemId. The Deleted-state test comes
                // first because reading a column of a deleted row throws. The Contains test
                // against the key then skips an ItemId that is already present.
                foreach (DataRow dr in this._dtBarcodeList.Rows)
                {
                    if (dr.RowState != DataRowState.Deleted && !dtCriteriaCollection.Rows.Contains(new object[] { "ITEM", dr["ItemId"] }))
                    {
                        DataRow drCollection = dtCriteriaCollection.NewRow();
                        // Barcode criteria store the ItemId with type "ITEM". Two scanned barcodes
                        // of the same item are added once under the (CriteriaType, VALUE) key.
                        drCollection["CriteriaType"] = "ITEM";
                        drCollection["VALUE"] = dr["ItemId"];
                        dtCriteriaCollection.Rows.Add(drCollection);
                    }
                }
                //*******************************start of critreria header creation*****************************//

                dtCriteriaHeader.Columns.Add("Id", typeof(int));
                dtCriteriaHeader.Columns.Add("CriteriaName", typeof(string));
                dtCriteriaHeader.Columns.Add("FilterType", typeof(string));
                dtCriteriaHeader.Columns.Add("AssrtComponent", typeof(string));
                dtCriteriaHeader.Columns.Add("ItemPriceType", typeof(string));
                dtCriteriaHeader.Columns.Add("Condition", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountFrom", typeof(string));
                dtCriteriaHeader.Columns.Add("AmountTo", typeof(string));
                dtCriteriaHeader.Columns.Add("CriteriaString", typeof(string));

                DataRow drHeader = dtCriteriaHeader.NewRow();
                drHeader["CriteriaName"] = this._criteriaName;
                this._QueryString = CreatCriteriaString();
                drHeader["Id"] = this._criteriaId;
                drHeader["CriteriaString"] = this._QueryString;
                drHeader["filterType"] = CriteriaType.Barcode;
                dtCriteriaHeader.Rows.Add(drHeader);

                //**************************end of critreria header creation***************************************//

            }

            // Barcodes gets the distinct ItemIds of the list; the table's DefaultView leaves out
            // deleted rows.
            if (this._assortmentType != CriteriaType.DSD && this._dtBarcodeList != null && this._dtBarcodeList.Rows.Count > 0)
                this._objDSDBarcodeParam.Barcodes.Merge(this._dtBarcodeList.DefaultView.ToTable(true, "ItemId"));

            this._dsSelectedCriteriaCollection.Merge(dtCriteriaHeader);
            this._dsSelectedCriteriaCollection.Merge(dtCriteriaCollection);
        }

        /// <summary>
        /// Turns one buffer into rows for the criteria collection. Rows are grouped on the two
        /// named columns and the first row of each group is kept, ordered by the key, so duplicates
        /// drop out. CopyToDataTable keeps the buffer's schema, and the renames act by position, so
        /// the buffer's first two columns must be the flag and the key, in that order. Example: a
        /// division buffer with rows (1, 7), (1, 7) and (1, 3) gives two rows, VALUE 3 then 7, both
        /// typed "DIVI".
        /// </summary>
        private DataTable PrepareDataToMerge(DataTable table, string valueType, string[] column)
        {
            DataTable dtDistinct = new DataTable();


            // Anything other than exactly two column names returns an empty table, which adds no
            // rows when merged into the collection.
            if (column.Length != 2)
                return dtDistinct;

            dtDistinct = new DataTable();

            var query = from row in table.AsEnumerable()
                        orderby row[column[1]]
                        group row by new { customer1 = row[column[0]], customer2 = row[column[1]] } into grp
                        select grp.First();

            // CopyToDataTable throws on an empty sequence; every caller passes only buffers that
            // have rows.
            dtDistinct = query.CopyToDataTable();
            dtDistinct.Columns[0].ColumnName = column[0];
            dtDistinct.Columns[1].ColumnName = "VALUE";
            DataColumn dt = new DataColumn("CriteriaType", typeof(string));
            // Adding a column with a DefaultValue fills the rows already in the table, so every
            // copied row gets valueType.
            dt.DefaultValue = valueType;
            dtDistinct.Columns.Add(dt);
            // The key matches the collection's key, so the merge lines rows up by level code and
            // value. Grouping also uses the flag, so a key value that appears with two different
            // SELECTED values would make this key assignment throw.
            dtDistinct.PrimaryKey = new DataColumn[]
                            {
                                dtDistinct.Columns["CriteriaType"],
                                dtDistinct.Columns["VALUE"]
                            };
            dtDistinct.AcceptChanges();
            return dtDistinct;
        }

        /// <summary>
        /// Builds the readable summary that is stored as the header's CriteriaString and shown in
        /// the query preview. In DSD mode it joins one "Name = caption" part per hierarchy and
        /// category button with " | ", writing N/A for an empty caption; description levels are not
        /// included. Example: one division captioned North and two sections give "Division = North
        /// | Section = Multiple.. | Department = N/A | ..." through Category6. The part names must
        /// match the switch labels in ParsePreviousSelection, which reads this string back.
        /// </summary>
        private string CreatCriteriaString()
        {
            string strCriteria = string.Empty;
            string strSubCriteria = string.Empty;
            if (this._ui.rdbCriteriaType.Text == "D")
            {

                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;
                if (!string.IsNullOrEmpty(this._ui.btnEditDivision.Text.ToString()))
                    strSubCriteria = "Division" + " = " + this._ui.btnEditDivision.Text;
                else
                    strSubCriteria = "Division = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditSection.Text.ToString()))
                    strSubCriteria = "Section" + " = " + this._ui.btnEditSection.Text;
                else
                    strSubCriteria = "Section = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditDepartment.Text.ToString()))
                    strSubCriteria = "Department" + " = " + this._ui.btnEditDepartment.Text;
                else
                    strSubCriteria = "Department = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditArticle.Text.ToString()))
                    strSubCriteria = "Article" + " = " + this._ui.btnEditArticle.Text;
                else
                    strSubCriteria = "Article = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditCategory1.Text.ToString()))
                    strSubCriteria = "Category1" + " = " + this._ui.btnEditCategory1.Text;
                else
                    strSubCriteria = "Category1 = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditCategory2.Text.ToString()))
                    strSubCriteria = "Category2" + " = " + this._ui.btnEditCategory2.Text;
                else
                    strSubCriteria = "Category2 = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditCategory3.Text.ToString()))
                    strSubCriteria = "Category3" + " = " + this._ui.btnEditCategory3.Text;
                else
                    strSubCriteria = "Category3 = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditCategory4.Text.ToString()))
                    strSubCriteria = "Category4" + " = " + this._ui.btnEditCategory4.Text;
                else
                    strSubCriteria = "Category4 = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditCategory5.Text.ToString()))
                    strSubCriteria = "Category5" + " = " + this._ui.btnEditCategory5.Text;
                else
                    strSubCriteria = "Category5 = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                if (!string.IsNullOrEmpty(this._ui.btnEditCategory6.Text.ToString()))
                    strSubCriteria = "Category6" + " = " + this._ui.btnEditCategory6.Text;
                else
                    strSubCriteria = "Category6 = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;

                // Appends the Category6 part a second time, so a DSD string ends with two copies
                // of it. ParsePreviousSelection stops before the last part and still reads the
                // first copy.
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;
            }
            else
            {
                // Barcode mode sums up the whole list in one part: "Multiple" for several rows,
                // the single row's Barcode value for one row, or N/A for an empty list.
                if (this._dtBarcodeList.Rows.Count > 1)
                    strSubCriteria = "Barcode" + " = " + "Multiple";
                else if (this._dtBarcodeList.Rows.Count == 1)
                    strSubCriteria = "Barcode" + " = " + this._dtBarcodeList.Rows[0]["Barcode"];
                else
                    strSubCriteria = "Barcode = " + "N/A";
                strCriteria = strCriteria.Trim().Length > 0 ? strCriteria + " | " + strSubCriteria : strSubCriteria;
            }
            return strCriteria;
        }

        /// <summary>
        /// Reverses BuildSelectedCriteriaCollection for a loaded set. For DSD it refills each
        /// buffer from the collection rows carrying its level code. It then restores the button
        /// captions from the header's CriteriaString, because the collection holds only IDs and no
        /// display names. For barcode criteria it rebuilds the barcode list from the collection
        /// values and selects the "B" radio value.
        /// </summary>
        private void ParsePreviousSelection()
        {
            if (this._assortmentType == CriteriaType.DSD)
            {
                // The code and key column passed for each buffer must match those used in
                // BuildSelectedCriteriaCollection, or that level's rows are not found.
                SliceRespectedData(this._dtBufferDivision, "DIVI", "DivisionId", new string[] { "SELECTED", "DivisionId" });
                SliceRespectedData(this._dtBufferSection, "SECT", "SectionId", new string[] { "SELECTED", "SectionId" });
                SliceRespectedData(this._dtBufferDepartment, "DEPT", "DepartmentId", new string[] { "SELECTED", "DepartmentId" });
                SliceRespectedData(this._dtBufferArticle, "ARTL", "ArticleId", new string[] { "SELECTED", "ArticleId" });
                SliceRespectedData(this._dtBufferCategory1, "CAT1", "Category1", new string[] { "SELECTED", "Category1" });
                SliceRespectedData(this._dtBufferCategory2, "CAT2", "Category2", new string[] { "SELECTED", "Category2" });
                SliceRespectedData(this._dtBufferCategory3, "CAT3", "Category3", new string[] { "SELECTED", "Category3" });
                SliceRespectedData(this._dtBufferCategory4, "CAT4", "Category4", new string[] { "SELECTED", "Category4" });
                SliceRespectedData(this._dtBufferCategory5, "CAT5", "Category5", new string[] { "SELECTED", "Category5" });
                SliceRespectedData(this._dtBufferCategory6, "CAT6", "Category6", new string[] { "SELECTED", "Category6" });
                SliceRespectedData(this._dtBufferDescription1, "DES1", "DESCRIPTION1", new string[] { "SELECTED", "DESCRIPTION1" });
                SliceRespectedData(this._dtBufferDescription2, "DES2", "DESCRIPTION2", new string[] { "SELECTED", "DESCRIPTION2" });
                SliceRespectedData(this._dtBufferDescription3, "DES3", "DESCRIPTION3", new string[] { "SELECTED", "DESCRIPTION3" });
                SliceRespectedData(this._dtBufferDescription4, "DES4", "DESCRIPTION4", new string[] { "SELECTED", "DESCRIPTION4" });
                SliceRespectedData(this._dtBufferDescription5, "DES5", "DESCRIPTION5", new string[] { "SELECTED", "DESCRIPTION5" });
                SliceRespectedData(this._dtBufferDescription6, "DES6", "DESCRIPTION6", new string[] { "SELECTED", "DESCRIPTION6" });

                // Tables[0] is taken as the header by position, and only the first row with a
                // non-null CriteriaString is read.
                DataRow[] drHeader = this._dsSelectedCriteriaCollection.Tables[0].Select("CriteriaString is not null");
                if (drHeader.Length > 0)
                {
                    // Splitting on '|' gives parts such as " Section = Multiple.. ". The loop
                    // stops before the last part, and any part containing N/A is skipped, so its
                    // button keeps the empty caption left by the reset.
                    string[] strCriteriaString = DBValueToCLRConverter.ToString(drHeader[0]["CriteriaString"], string.Empty).Split(new char[] { '|' });
                    for (int i = 0; i < strCriteriaString.Length - 1; i++)
                    {
                        if (strCriteriaString[i] == null)
                            return;
                        if (strCriteriaString[i] != null && strCriteriaString[i].ToUpper().Contains("N/A"))
                        {
                            //do nothing
                        }
                        else
                        {
                            // Each part is split on '='. The name is the text before the first '='
                            // and the value the text after it, both trimmed. A part without '='
                            // would make index 1 throw, and any text after a second '=' is
                            // dropped. Example: " Division = North " sets the division caption to
                            // North.
                            string Criteria = strCriteriaString[i].Split(new char[] { '=' })[0].Trim();
                            string CriteriaValue = strCriteriaString[i].Split(new char[] { '=' })[1].Trim();
                            switch (Criteria)
                            {
                                case "Division":
                                    this._ui.btnEditDivision.Text = CriteriaValue;
                                    break;
                                case "Section":
                                    this._ui.btnEditSection.Text = CriteriaValue;
                                    break;
                                case "Department":
                                    this._ui.btnEditDepartment.Text = CriteriaValue;
                                    break;
                                case "Article":
                                    this._ui.btnEditArticle.Text = CriteriaValue;
                                    break;
                                case "Category1":
                                    this._ui.btnEditCategory1.Text = CriteriaValue;
                                    break;
                                case "Category2":
                                    this._ui.btnEditCategory2.Text = CriteriaValue;
                                    break;
                                case "Category3":
                                    this._ui.btnEditCategory3.Text = CriteriaValue;
                                    break;
                                case "Category4":
                                    this._ui.btnEditCategory4.Text = CriteriaValue;
                                    break;
                                case "Category5":
                                    this._ui.btnEditCategory5.Text = CriteriaValue;
                                    break;
                                case "Category6":
                                    this._ui.btnEditCategory6.Text = CriteriaValue;
                                    break;
                            }

                        }
                    }
                }
            }
            else
            {
                // Barcode criteria are rebuilt from Tables[1], the collection, by passing each
                // stored value to GetBarcodeList. The list is then bound through the view's
                // binding source.
                string strValue = "";
                this._dtBarcodeList.Clear();
                foreach (DataRow dtRow in _dsSelectedCriteriaCollection.Tables[1].Rows)
                {
                    strValue = VeldeBex.DBValueToCLRConverter.ToString(dtRow["Value"], "");
                    this._dtBarcodeList.Merge(this._globalAssortmentFiltrationModel.GetBarcodeList(strValue));
                }
                _ui.barcodeListDataTableBindingSource.DataSource = this._dtBarcodeList;
                _ui.rdbCriteriaType.EditValue = "B";
            }
        }

        /// <summary>
        /// Copies the collection rows of one level code into that level's buffer. The copy keeps
        /// the collection's column order, so renaming column 1 assumes VALUE sits second, as in the
        /// collection built by BuildSelectedCriteriaCollection. After CriteriaType is removed,
        /// SELECTED and the key remain, and the key becomes the primary key before
        /// BuildTypedDataTable loads the rows. A code with no rows leaves the buffer unchanged.
        /// </summary>
        private void SliceRespectedData(DataTable bufferTable, string type, string valueColumn, string[] respectedColumn)
        {
            DataTable respectedDataTable;
            DataRow[] drRetrievedCriteria = this._dsSelectedCriteriaCollection.Tables["CriteriaCollection"].Select("CriteriaType = '" + type + "'");
            if (drRetrievedCriteria.Length > 0)
            {
                respectedDataTable = new DataTable();
                respectedDataTable = drRetrievedCriteria.CopyToDataTable();
                respectedDataTable.Columns[1].ColumnName = valueColumn;
                respectedDataTable.Columns.Remove("CriteriaType");
                respectedDataTable.PrimaryKey = new DataColumn[]
                            {
                                respectedDataTable.Columns[valueColumn]
                            };
                VeldeBex.Utilities.BuildTypedDataTable(bufferTable, respectedDataTable, true);
            }
        }

        private void AmountTypeBehaviour(string symbol)
        {
            string strSymbole = symbol;
        }

        private DataTable GetAmountTypeList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Description");
            dt.Columns.Add("Symbol");
            DataRow dr1 = dt.NewRow();
            DataRow dr2 = dt.NewRow();
            DataRow dr3 = dt.NewRow();
            DataRow dr4 = dt.NewRow();
            DataRow dr5 = dt.NewRow();
            DataRow dr6 = dt.NewRow();
            dr1["Description"] = "Is Equals";
            dr1["Symbol"] = "=";
            dr2["Description"] = "Is Grater Than";
            dr2["Symbol"] = ">";
            dr3["Description"] = "Is Less Than";
            dr3["Symbol"] = "<";
            dr4["Description"] = "Is Grater Than Equals";
            dr4["Symbol"] = ">=";
            dr5["Description"] = "Is Grater Less Equals";
            dr5["Symbol"] = "<=";
            dr6["Description"] = "Is Between";
            dr6["Symbol"] = "BETWEEN";
            dt.Rows.Add(dr1);
            dt.Rows.Add(dr2);
            dt.Rows.Add(dr3);
            dt.Rows.Add(dr4);
            dt.Rows.Add(dr5);
            dt.Rows.Add(dr6);
            return dt;
        }

        /// <summary>
        /// In saved-list mode, fetches the saved criteria and binds them to the grid. A null result
        /// becomes an empty typed table, so the grid, FindById and Select in the focus handler
        /// always have a table to work with. Ad hoc mode does nothing here, and exceptions go back
        /// to the caller.
        /// </summary>
        private void SetCriteriaList()
        {
            try
            {
                if (!_isAdhoc)
                {
                    this._dtUserDefinedCriteria = this._globalAssortmentFiltrationModel.GetUserDefinedCriteria();
                    if (this._dtUserDefinedCriteria == null)
                    {
                        this._dtUserDefinedCriteria = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable();
                    }
                    if (this._dtUserDefinedCriteria.Rows.Count > 0)
                    {
                        // When rows exist the grid is rebound through null first; the assignment
                        // after this block binds the table in every case, including an empty list.
                        _ui.grdCriteriaList.DataSource = null;
                        _ui.grdCriteriaList.DataSource = this._dtUserDefinedCriteria;
                    }



                    _ui.grdCriteriaList.DataSource = this._dtUserDefinedCriteria;

                }

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Saves the dataset built by BuildSelectedCriteriaCollection, which must run first because
        /// the name is written into Tables[0].Rows[0], the header row. The model returns the
        /// criterion id, which becomes _criteriaId. The stored set is then fetched again, so the
        /// dataset matches what was saved before the success message shows.
        /// </summary>
        private void SaveCriteria(CriteriaType assortmentType)
        {
            try
            {
                this._dsSelectedCriteriaCollection.Tables[0].Rows[0]["CriteriaName"] = this._criteriaName;
                _criteriaId = this._globalAssortmentFiltrationModel.SaveCriteria(this._dsSelectedCriteriaCollection, assortmentType);
                this._dsSelectedCriteriaCollection.Clear();
                this._dsSelectedCriteriaCollection.Merge(this._globalAssortmentFiltrationModel.GetUserDefinedCriteriaSet(_criteriaId, this._assortmentType));
                VeldeBex.Windows.Forms.WindowsHelper.ShowSaveSuccessful();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion

        #region BarcodeGrid private methods
        /// <summary>
        /// Adds the model's rows for the typed text to the list and binds the grid to it; the key
        /// handler has already filtered out duplicates and unknown barcodes.
        /// </summary>
        private void PopulateBarcodeList()
        {
            this._dtBarcodeList.Merge(this._globalAssortmentFiltrationModel.GetBarcodeList(this._ui.txtBarcode.Text));
            _ui.xtraGridBarcode.DataSource = this._dtBarcodeList;
        }

        /// <summary>
        /// A barcode counts as invalid when the model returns no rows for it. The rows are thrown
        /// away here, and PopulateBarcodeList fetches them again.
        /// </summary>
        private bool IsInvalidBarcode()
        {
            bool blnResult = false;
            Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.BarcodeListDataTable dtbarcodeList = new Common.Types.Analytics.GlobalAssortmentFiltrationDataSet.BarcodeListDataTable();
            dtbarcodeList = this._globalAssortmentFiltrationModel.GetBarcodeList(this._ui.txtBarcode.Text);
            if (dtbarcodeList.Rows.Count == 0)
            {
                blnResult = true;
            }
            return blnResult;
        }
        #endregion

        /// <summary>
        /// Escape on the view closes the hosting form with Cancel, as the Cancel button does.
        /// </summary>
        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this._ui.FindForm().DialogResult = DialogResult.Cancel;
                    this._ui.FindForm().Close();
                }
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }
    }
}
