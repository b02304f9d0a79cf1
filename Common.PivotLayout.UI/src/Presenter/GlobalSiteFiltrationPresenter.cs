/*
 * Drives a site-selection dialog. It loads sites into a grid where rows can be marked, lets the
 * user mark them, and turns the marked rows into a two-table criteria DataSet that the model saves
 * and returns as a stored set. The constructor resolves both models from the Unity container,
 * fills the site grid through Load and the saved-criteria grid through SetCriteriaList, then wires
 * the handlers and switches the layout between ad hoc and saved-criteria modes. On OK, LoadData
 * copies rows with Selected = 1 into the buffer table, and BuildSelectedCriteriaCollection builds
 * the header and value tables from that buffer. Focusing a saved criterion reloads the buffer from
 * the model through PopulateData, and the results are exposed through SiteCriteriaCollection,
 * SiteCollection and SiteParam.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms;
using VeldeBex;
using System.Windows.Forms;
using Common.Types.Analytics;
using VeldeBex.Core;
using DevExpress.XtraGrid.FilterEditor;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using static Common.Types.Analytics.GlobalSiteFiltrationDataSet;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.Unity;

namespace Common.PivotLayout.UI.Presenter
{
    internal class GlobalSiteFiltrationPresenter : PresenterBase
{
    xctlGlobalSiteFiltration _ui;
    IGlobalSiteFiltrationModel _globalSiteFiltrationModel;
    /// <summary>
    /// Site table returned by the model and bound to the site grid; its Selected column is what the
    /// mark buttons write and what LoadData filters on.
    /// </summary>
    SiteDataTable _dtSites;
    /// <summary>
    /// Working set of sites: Load sends it to the model as the query input, LoadData refills it
    /// with marked rows, and PopulateData refills it from a stored criterion. In non-ad hoc mode
    /// PopulateData replaces this reference with a new table, so from then on it is no longer the
    /// table passed to the constructor; SiteCollection returns whichever table is current.
    /// </summary>
    SiteDataTable _dtBufferSites;
    /// <summary>
    /// Saved criteria from GetUserDefinedCriteria, bound to the criteria grid and searched by Id
    /// when the focused row changes.
    /// </summary>
    FilterCriteriaInfoDataTable _dtSavedCriteria;
    /// <summary>
    /// _dstSiteCriteriaCollection holds the header table at index 0 and the value rows at index 1,
    /// the layout BuildSelectedCriteriaCollection produces and PopulateData reads back.
    /// </summary>
    DataSet _dtSiteCriteria, _dstSiteCriteriaCollection;
    private string _criteriaString = string.Empty;
    /// <summary>
    /// Id written into the header row; the OK handlers reset it to 0 in ad hoc mode, and a save
    /// replaces it with the Id that SaveCriteria returns.
    /// </summary>
    private int _criteriaId = 0;
    private bool _isSiteAdhoc = false;
    private string _criteriaName = "";
    /// <summary>
    /// Rebuilt as a new SiteParam by BuildSelectedCriteriaCollection and PopulateData, then filled
    /// with the distinct site codes of the buffer.
    /// </summary>
    private SiteParam _objDSDSiteParam = null;
    private bool _isNew = false;
    CriteriaType _assortmentType;
    IAssortmentCreationModel _globalAssortmentFiltrationModel = null;
    /// <summary>
    /// Load and SetCriteriaList run before the mode flag, the criteria id and
    /// _dstSiteCriteriaCollection are assigned, so they see the field defaults; neither of them
    /// reads those fields.
    /// </summary>
    public GlobalSiteFiltrationPresenter(SiteDataTable Sites, bool isAdhoc, string criteriaName, int criteriaId, CriteriaType assortmentType, bool isNew)
    {
        // base.UI has to be set first, because _ui is read back from the UI property by the cast.
        base.UI = new xctlGlobalSiteFiltration();
        _ui = (xctlGlobalSiteFiltration)this.UI;

        _globalAssortmentFiltrationModel = Unity.Instance.Resolve<IAssortmentCreationModel>();
        _globalSiteFiltrationModel = Unity.Instance.Resolve<IGlobalSiteFiltrationModel>();

        _dtBufferSites = Sites;
        _dtSavedCriteria = new FilterCriteriaInfoDataTable();
        _dtSiteCriteria = new DataSet();
        Load();
        SetCriteriaList();

        _isSiteAdhoc = isAdhoc;
        _criteriaId = criteriaId;
        this._assortmentType = assortmentType;
        _dstSiteCriteriaCollection = new DataSet();
        _isNew = isNew;
        _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
        _ui.btnReset.Click += new EventHandler(btnReset_Click);
        _ui.btnOk.Click += new EventHandler(btnOk_Click);
        _ui.btnOkSave.Click += new EventHandler(btnOkSave_Click);
        _ui.chkEditMark.CheckedChanged += new EventHandler(chkEditMark_CheckedChanged);

        _ui.gridViewSiteList.ColumnFilterChanged += new EventHandler(gridViewSiteList_ColumnFilterChanged);
        _ui.gridViewCriteriaList.FocusedRowChanged += new FocusedRowChangedEventHandler(gridViewCriteriaList_FocusedRowChanged);
        _ui.btnMarkAll.Click += new EventHandler(btnMarkAll_Click);
        _ui.btnUnmarkAll.Click += new EventHandler(btnUnmarkAll_Click);
        _ui.btnRemove.Click += new EventHandler(btnRemove_Click);
        // Ad hoc mode hides the saved-criteria panel and Remove, and shows Save-as and Reset with
        // an editable name. The other mode locks the name box and works from the saved list.
        if (_isSiteAdhoc)
        {
            _ui.pnlLeft.Visible = false;
            _ui.btnRemove.Visible = false;
            _ui.btnOkSave.Visible = true;
            _ui.btnOkSave.Enabled = true;
            _ui.txtCriteriaNm.Enabled = true;
            _ui.btnReset.Visible = true;
        }
        else
        {
            _ui.pnlLeft.Visible = true;
            _ui.btnRemove.Visible = true;
            _ui.btnOkSave.Visible = false;
            _ui.txtCriteriaNm.Enabled = false;
            _ui.btnReset.Visible = false;
            _ui.btnOkSave.Enabled = false;
            _ui.btnOk.Enabled = true;
        }
        // A non-empty criteriaName only relabels the OK button; the name itself is not stored
        // here, and _criteriaName stays "" until a criterion is focused or populated.
        if ((criteriaName != null))
        {
            if (!string.IsNullOrEmpty(criteriaName))
            {
                _ui.btnOk.Text = "&Save";
            }
        }

        _ui.txtCriteriaNm.Focus();
    }

    /// <summary>
    /// Disposes the control and then forces a garbage collection.
    /// </summary>
    protected override void OnDispose()
    {
        _ui.Dispose();
        GC.Collect();
    }
    #region Properties
    public SiteDataTable SiteCollection
    {
        get { return _dtBufferSites; }
        set { _dtBufferSites = value; }
    }

    public DataSet SiteCriteriaCollection
    {
        get { return _dstSiteCriteriaCollection; }
        set { _dstSiteCriteriaCollection = value; }
    }

    public SiteParam SiteParam
    {
        get { return _objDSDSiteParam; }
        set { _objDSDSiteParam = value; }
    }

    #endregion

    /// <summary>
    /// Passes the buffer sites to the model as criteria, then binds the model's Sites table through
    /// bsSiteList to the grid. Callers refill the buffer first and call this afterwards to rebind;
    /// PopulateData and Reset both follow that order.
    /// </summary>
    public void Load()
    {
        _globalSiteFiltrationModel.Get(new GlobalSiteFiltrationCriteria(_dtBufferSites));
        _dtSites = _globalSiteFiltrationModel.Sites;
        _ui.bsSiteList.DataSource = _dtSites;
        _ui.xtraGrdSiteList.DataSource = _ui.bsSiteList;
    }

    void btnClearFilter_Click(object sender, EventArgs e)
    {
        try
        {
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    /// <summary>
    /// Unmark All clears Selected through DeselectAll. As in the other handlers, errors go to the
    /// WinFormUIPolicy exception policy and are rethrown only when that policy asks for it.
    /// </summary>
    void btnUnmarkAll_Click(object sender, EventArgs e)
    {
        try
        {
            DeselectAll();
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    void btnMarkAll_Click(object sender, EventArgs e)
    {
        try
        {
            SelectAll();
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    void btnApplyFilter_Click(object sender, EventArgs e)
    {
        try
        {
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    void gridViewSiteList_ColumnFilterChanged(object sender, EventArgs e)
    {
        try
        {
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    /// <summary>
    /// Save-as path. It validates the name, builds the collection from the marked sites, saves it
    /// as CriteriaType.SITE, and reloads the stored set as SITEREFERENCE before closing with OK.
    /// </summary>
    void btnOkSave_Click(object sender, EventArgs e)
    {
        try
        {
            // In ad hoc mode the id and name are reset so that the header row goes to SaveCriteria
            // with Id 0.
            if (_isSiteAdhoc)
            {
                _criteriaId = 0;
                _criteriaName = "";
            }
            if (!_isSiteAdhoc)
            {
                // Both branches apply the same two checks: the trimmed name must be non-empty and
                // unknown to IsCriteriaNameExist.
                if (string.IsNullOrEmpty(_ui.txtCriteriaNm.Text.Trim()))
                {
                    WindowsHelper.ShowMessage("Please give a valid criteria name.", MessageBoxIcon.Warning);
                    _ui.txtCriteriaNm.Focus();
                    return;
                }
                else if (_globalSiteFiltrationModel.IsCriteriaNameExist(_ui.txtCriteriaNm.Text.Trim()))
                {
                    WindowsHelper.ShowMessage("Criteria name already exist.", MessageBoxIcon.Warning);
                    return;
                }

            }
            else
            {
                if (string.IsNullOrEmpty(_ui.txtCriteriaNm.Text.Trim()))
                {
                    WindowsHelper.ShowMessage("Please give a valid criteria name.", MessageBoxIcon.Warning);
                    _ui.txtCriteriaNm.Focus();
                    return;
                }
                else if (_globalSiteFiltrationModel.IsCriteriaNameExist(_ui.txtCriteriaNm.Text.Trim()))
                {
                    WindowsHelper.ShowMessage("Criteria name already exists.", MessageBoxIcon.Warning);
                    return;
                }

            }

            LoadData();
            BuildSelectedCriteriaCollection();
            // BuildSelectedCriteriaCollection adds no tables when no site is marked, so zero
            // tables means nothing was selected.
            if (SiteCriteriaCollection.Tables.Count == 0)
            {
                WindowsHelper.ShowMessage("No criteria is selected.", MessageBoxIcon.Warning);
                return;
            }

            _criteriaId = _globalSiteFiltrationModel.SaveCriteria(_dstSiteCriteriaCollection, CriteriaType.SITE);

            // Clear empties the rows of the tables built above; Merge then brings in the stored
            // set returned for the new id.
            _dstSiteCriteriaCollection.Clear();

            _dstSiteCriteriaCollection.Merge(_globalSiteFiltrationModel.GetUserDefinedCriteriaSet(_criteriaId, CriteriaType.SITEREFERENCE));

            WindowsHelper.ShowSaveSuccessful();

            _ui.FindForm().DialogResult = DialogResult.OK;
            _ui.FindForm().Close();
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    /// <summary>
    /// In saved mode it saves under the constructor's assortment type and reloads the set as SITE.
    /// In ad hoc mode nothing is saved, and the built collection stays in SiteCriteriaCollection.
    /// </summary>
    void btnOk_Click(object sender, EventArgs e)
    {
        try
        {
            if (_isSiteAdhoc)
            {
                _criteriaId = 0;
                _criteriaName = "";
            }
            LoadData();
            BuildSelectedCriteriaCollection();
            if (!_isSiteAdhoc)
            {
                if (SiteCriteriaCollection.Tables.Count == 0)
                {
                    WindowsHelper.ShowMessage("No criteria is selected.", MessageBoxIcon.Warning);
                    return;
                }
                // Here _criteriaId is the focused criterion's Id, so the header row passed to the
                // save carries that Id.
                _criteriaId = _globalSiteFiltrationModel.SaveCriteria(_dstSiteCriteriaCollection, _assortmentType);
                _dstSiteCriteriaCollection.Clear();
                _dstSiteCriteriaCollection.Merge(_globalSiteFiltrationModel.GetUserDefinedCriteriaSet(_criteriaId, CriteriaType.SITE));
                WindowsHelper.ShowSaveSuccessful();
            }
            else
            {
                if (SiteCriteriaCollection.Tables.Count == 0)
                {
                    WindowsHelper.ShowMessage("No criteria is selected.", MessageBoxIcon.Warning);
                    return;
                }
            }
            _ui.FindForm().DialogResult = DialogResult.OK;
            _ui.FindForm().Close();
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    /// <summary>
    /// Acts only in ad hoc mode. It clears the parameter, the criteria rows, the buffer and the
    /// name, then reloads the site grid and the saved list.
    /// </summary>
    void btnReset_Click(object sender, EventArgs e)
    {
        try
        {
            if (_isSiteAdhoc)
            {
                if (SiteParam != null)
                {
                    SiteParam.ResetParam();
                }
                _dstSiteCriteriaCollection.Clear();
                // With the buffer cleared, Load sends the model an empty site input.
                _dtBufferSites.Clear();
                _ui.txtCriteriaNm.Text = "";
                Load();
                SetCriteriaList();
            }
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }



    void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            _ui.FindForm().DialogResult = DialogResult.Cancel;
            _ui.FindForm().Close();
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }

    /// <summary>
    /// The check box mirrors Mark All and Unmark All, but without the exception policy wrapper the
    /// buttons use.
    /// </summary>
    void chkEditMark_CheckedChanged(object sender, EventArgs e)
    {
        if (_ui.chkEditMark.Checked)
            SelectAll();
        else
            DeselectAll();
    }

    void InitCustomFilterControl()
    {
        ViewFilterColumnCollection columnCollection = new ViewFilterColumnCollection(_ui.gridViewSiteList);
        CustomizationFilterColumnCollection(columnCollection);
    }

    void CustomizationFilterColumnCollection(ViewFilterColumnCollection columnCollection)
    {
        columnCollection.RemoveAt(0);

        GridFilterColumn Col_Select = columnCollection["SELECT"] as GridFilterColumn;
        GridFilterColumn Col_SiteCode = columnCollection["SITECODE"] as GridFilterColumn;
        columnCollection.Remove(Col_SiteCode);

        GridFilterColumn Col_SiteName = columnCollection["SITENAME"] as GridFilterColumn;
        GridFilterColumn Col_ALIAS = columnCollection["ALIAS"] as GridFilterColumn;
        GridFilterColumn Col_City = columnCollection["CITY"] as GridFilterColumn;
        GridFilterColumn Col_State = columnCollection["STATE"] as GridFilterColumn;
        GridFilterColumn Col_Zone = columnCollection["ZONE"] as GridFilterColumn;
        GridFilterColumn Col_Country = columnCollection["COUNTRY"] as GridFilterColumn;
        GridFilterColumn Col_SiteType = columnCollection["SITETYPE"] as GridFilterColumn;
        GridFilterColumn Col_StoreSize = columnCollection["STORESIZE"] as GridFilterColumn;
    }

    /// <summary>
    /// A negative PrevFocusedRowHandle means no row was focused before, as on the first focus after
    /// binding. In that case it loads the criterion whose id came from the constructor, selects
    /// every list row with the same Name and shows that criterion's query. Otherwise it takes Name,
    /// Id and QueryString from the newly focused row and repopulates from that Id.
    /// </summary>
    void gridViewCriteriaList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
        DataRow row = null;
        string queryString = "";
        try
        {
            if (e.PrevFocusedRowHandle < 0)
            {
                PopulateData(_criteriaId);

                FilterCriteriaInfoRow criteria = _dtSavedCriteria.FindById(_criteriaId);
                if (criteria != null)
                {

                    for (int i = 0; i < _ui.gridViewCriteriaList.RowCount; i++)
                    {
                        DataRow criteriaListRow = _ui.gridViewCriteriaList.GetDataRow(i);
                        if (object.Equals(criteriaListRow["Name"], criteria["Name"]))
                        {
                            _ui.gridViewCriteriaList.SelectRow(i);
                        }
                    }
                    // DBValueToCLRConverter falls back to "" for the query when the column holds
                    // no usable value.
                    queryString = DBValueToCLRConverter.ToString(criteria["QueryString"], "");
                }

                // The focused row is selected too, even when no row matched by name.
                _ui.gridViewCriteriaList.SelectRow(_ui.gridViewCriteriaList.FocusedRowHandle);
            }
            else
            {
                GridView gv = (GridView)sender;
                row = gv.GetFocusedDataRow();
                if (row == null) return;
                _criteriaName = DBValueToCLRConverter.ToString(row["Name"], "");
                _criteriaId = DBValueToCLRConverter.ToInt(row["Id"], 0);
                queryString = DBValueToCLRConverter.ToString(row["QueryString"], "");
                // Rows of the previous criterion are dropped before PopulateData reloads the
                // collection.
                _dstSiteCriteriaCollection.Clear();

                if (_dtSavedCriteria.Rows.Count > 0)
                {
                    // The filter is built from the integer Id; for example, Id 42 gives "Id = 42".
                    DataRow[] dr = _dtSavedCriteria.Select("Id = " + DBValueToCLRConverter.ToInt(row["Id"], 0));
                    if (dr.Length != 0)
                    {
                        _ui.txtCriteriaNm.Text = DBValueToCLRConverter.ToString(dr[0]["Name"], string.Empty);
                        PopulateData(_criteriaId);
                    }
                }
            }
            // Both branches end here, and the query box is emptied when no criterion matched.
            _ui.mtxtQuery.Text = queryString;
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
    }


    /// <summary>
    /// Writes through the grid view rather than _dtSites, over the view's RowCount rows; LoadData
    /// later reads the same Selected column back with "Selected = 1".
    /// </summary>
    void SelectAll()
    {
        for (int count = 0; count < _ui.gridViewSiteList.RowCount; count++)
        {
            _ui.gridViewSiteList.GetDataRow(count)["Selected"] = 1;
        }
    }
    void DeselectAll()
    {
        for (int count = 0; count < _ui.gridViewSiteList.RowCount; count++)
        {
            _ui.gridViewSiteList.GetDataRow(count)["Selected"] = 0;
        }
    }

    /// <summary>
    /// The grid is unbound first and rebound only when saved criteria exist, so an empty list
    /// leaves it with no data source.
    /// </summary>
    void SetCriteriaList()
    {
        _ui.grdCriteriaList.DataSource = null;
        _dtSavedCriteria = _globalSiteFiltrationModel.GetUserDefinedCriteria();

        if (_dtSavedCriteria.Rows.Count > 0)
        {
            _ui.filterCriteriaInfoDataTableBindingSource.DataSource = _dtSavedCriteria;
            _ui.grdCriteriaList.DataSource = _ui.filterCriteriaInfoDataTableBindingSource;
        }
    }
    /// <summary>
    /// Shows the saved list and hides Save-as in non-ad hoc mode (the reverse in ad hoc mode). When
    /// the stored collection has header rows, it rebuilds the buffer by merging GetSites for each
    /// site id in Tables[1], takes the name from the header whose Id equals _criteriaId, and
    /// rebinds the grid.
    /// </summary>
    public void load()
    {
        DataRow[] dr = null;
        DataRow row = null;

        if (!_isSiteAdhoc)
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

        if (_dstSiteCriteriaCollection.Tables.Count > 0)
            if (_dstSiteCriteriaCollection.Tables[0].Rows.Count > 0 && _dstSiteCriteriaCollection.Tables[0].Rows.Count > 0)
            {
                int siteId = 0;
                _dtBufferSites = new SiteDataTable();
                _dtBufferSites.Clear();

                foreach (DataRow siteRow in _dstSiteCriteriaCollection.Tables[1].Rows)
                {
                    siteId = DBValueToCLRConverter.ToInt(siteRow["Value"], 0);
                    _dtBufferSites.Merge(_globalSiteFiltrationModel.GetSites(siteId));
                }

                dr = _dstSiteCriteriaCollection.Tables[0].Select("Id = " + _criteriaId);
                if (dr[0] != null)
                {
                    row = dr[0];
                    _criteriaName = DBValueToCLRConverter.ToString(row["CriteriaName"], "");
                }
                _ui.txtCriteriaNm.Text = _criteriaName;
                Load();
            }
    }

    /// <summary>
    /// Rebuilds the buffer for one criterion. In non-ad hoc mode the stored set is fetched through
    /// the assortment model as SITEREFERENCE; in ad hoc mode the current collection is used. Each
    /// Value in Tables[1] is read as a site id, and a value that can't be read becomes 0. GetSites
    /// for that id is merged into the buffer, then the first header row supplies the name before
    /// the grid is rebound.
    /// </summary>
    public void PopulateData(int criteriaId)
    {
        DataRow[] dr = null;
        DataRow row = null;
        
        int siteId = 0;
        if (_dtBufferSites != null)
        {
            _dtBufferSites.Clear();
        }
        else
        {
            _dtBufferSites = new SiteDataTable();
        }

        // A fresh SiteParam per call keeps the codes of an earlier criterion from carrying over.
        _objDSDSiteParam = new SiteParam();
        
        if(!_isSiteAdhoc)
        {
            _dtBufferSites = new SiteDataTable();
            _dtBufferSites.Clear();
            _dstSiteCriteriaCollection = _globalAssortmentFiltrationModel.GetSiteUserDefinedCriteriaSet(criteriaId, CriteriaType.SITEREFERENCE);
        }

        if (_dstSiteCriteriaCollection.Tables.Count > 0)
        {
            foreach (DataRow siteRow in _dstSiteCriteriaCollection.Tables[1].Rows)
            {
                siteId = DBValueToCLRConverter.ToInt(siteRow["Value"], 0);
                _dtBufferSites.Merge(_globalSiteFiltrationModel.GetSites(siteId));
            }
            dr = _dstSiteCriteriaCollection.Tables[0].Select();
            if (dr != null)
            {
                if (dr.Length != 0)
                {
                    row = dr[0];
                    _criteriaName = DBValueToCLRConverter.ToString(row["CriteriaName"], "");
                }
            }
            _ui.txtCriteriaNm.Text = _criteriaName;
            Load();

            if (_dtBufferSites != null)
            {
                if (_dtBufferSites.Rows.Count > 0)
                    _objDSDSiteParam.Sites.Merge(_dtBufferSites.DefaultView.ToTable(true, "SiteCode"));
            }
        }
    }

    /// <summary>
    /// Replaces the buffer contents with the rows of _dtSites marked Selected = 1. OverwriteChanges
    /// loads them as unchanged values.
    /// </summary>
    private void LoadData()
    {
        _dtBufferSites.Clear();
        SiteRow[] r = (SiteRow[])_dtSites.Select("Selected = 1");
        r.CopyToDataTable<SiteRow>(_dtBufferSites, LoadOption.OverwriteChanges);
        // CopyToDataTable without a target throws on an empty sequence, which is why this is
        // guarded; the overload above that takes a target table accepts zero rows.
        if (r.Length != 0)
        {
            Utilities.BuildTypedDataTable(r.CopyToDataTable<SiteRow>(), _dtSavedCriteria, true);
        }
    }

    /// <summary>
    /// Produces CriteriaHeader (one row) and CriteriaCollection (SELECTED, VALUE, CriteriaType).
    /// The key on CriteriaType plus VALUE lets Merge match rows rather than duplicate them. Columns
    /// of the merged table that dt lacks are dropped by MissingSchemaAction.Ignore.
    /// </summary>
    private void BuildSelectedCriteriaCollection()
    {
        _dstSiteCriteriaCollection.Tables.Clear();
        _objDSDSiteParam = new SiteParam();

        DataTable dtInner = new DataTable("CriteriaHeader");
        DataTable dt = new DataTable("CriteriaCollection");
        dt.Columns.Add("SELECTED", typeof(int));
        dt.Columns.Add("VALUE", typeof(string));
        dt.Columns.Add("CriteriaType", typeof(string));
        dt.PrimaryKey = new DataColumn[2] { dt.Columns["CriteriaType"], dt.Columns["VALUE"] };
        dt.AcceptChanges();
        // The row-count check matters, because PrepareDataToMerge cannot handle an empty table.
        if (_dtBufferSites != null && _dtBufferSites.Rows.Count > 0)
            dt.Merge(PrepareDataToMerge(_dtBufferSites, "Site", new[] { "SELECTED", "SITECODE" }), false, MissingSchemaAction.Ignore);

        dt.AcceptChanges();

        // Returning here leaves the DataSet with no tables, and the OK handlers treat that as
        // nothing selected.
        if (dt.Rows.Count == 0)
            return;

        dtInner.Columns.Add("Id", typeof(int));
        dtInner.Columns.Add("CriteriaName", typeof(string));
        dtInner.Columns.Add("FilterType", typeof(string));
        dtInner.Columns.Add("AssrtComponent", typeof(string));
        dtInner.Columns.Add("ItemPriceType", typeof(string));
        dtInner.Columns.Add("Condition", typeof(string));
        dtInner.Columns.Add("AmountFrom", typeof(string));
        dtInner.Columns.Add("AmountTo", typeof(string));
        dtInner.Columns.Add("CriteriaString", typeof(string));
        DataRow dr = dtInner.NewRow();

        dr["CriteriaName"] = _ui.txtCriteriaNm.Text;
        _criteriaString = CreatCriteriaString();
        // The Id is 0 in ad hoc mode and the focused criterion's Id otherwise.
        dr["Id"] = _criteriaId;
        dr["CriteriaString"] = _criteriaString;
        // DataRow looks up column names case-insensitively when there is no exact match, so
        // "filterType" fills FilterType.
        dr["filterType"] = CriteriaType.COMPONENT;
        dtInner.Rows.Add(dr);

        if (_dtBufferSites != null)
        {
            if(_dtBufferSites.Rows.Count > 0)
                _objDSDSiteParam.Sites.Merge(_dtBufferSites.DefaultView.ToTable(true, "SiteCode"));
        }

        // The order is significant: PopulateData and load read Tables[0] as the header and
        // Tables[1] as the values.
        _dstSiteCriteriaCollection.Tables.Add(dtInner);
        _dstSiteCriteriaCollection.Tables.Add(dt);
    }


    /// <summary>
    /// Groups rows by the pair of columns given, after ordering by the second, and keeps the first
    /// row of each group; for example, rows with SITECODE S2, S1, S1 and equal SELECTED give two
    /// rows, S1 then S2. The first two columns of the result are renamed by position, and a
    /// CRITERIATYPE column defaulting to valueType is added and keyed with VALUE.
    /// </summary>
    private DataTable PrepareDataToMerge(DataTable table, string valueType, string[] column)
    {
        DataTable arrangeTable = new DataTable();
        arrangeTable = new DataTable();

        var sorted = (from row in table.AsEnumerable()
                      orderby row[column[1]]
                      group row by new { Display = row[column[0]], Value = row[column[1]] } into grp
                      select grp.First());

        // CopyToDataTable throws on an empty sequence, so callers must pass at least one row.
        DataTable sortedTable = sorted.CopyToDataTable();
        arrangeTable = sortedTable;
        arrangeTable.Columns[0].ColumnName = column[0];
        arrangeTable.Columns[1].ColumnName = "VALUE";
        DataColumn valueTypeColumn = new DataColumn("CRITERIATYPE", typeof(string));
        valueTypeColumn.DefaultValue = valueType;
        arrangeTable.Columns.Add(valueTypeColumn);
        arrangeTable.PrimaryKey = new DataColumn[2] { arrangeTable.Columns["CRITERIATYPE"], arrangeTable.Columns["VALUE"] };
        arrangeTable.AcceptChanges();

        return arrangeTable;
    }
    /// <summary>
    /// Deletes the focused criterion when its Id is positive. RowCount is read before
    /// SetCriteriaList refreshes the list, so a count of 1 means the deleted row was the last; the
    /// buffer is then cleared and OK disabled before both grids reload.
    /// </summary>
    void btnRemove_Click(object sender, EventArgs e)
    {
        int criteriaID = 0;
        try
        {
            DataRow row = _ui.gridViewCriteriaList.GetFocusedDataRow();
            if (row == null) return;
            criteriaID = DBValueToCLRConverter.ToInt(row["Id"], 0);

            if (criteriaID > 0)
            {
                _globalSiteFiltrationModel.DeleteCriteria(criteriaID);
                _ui.mtxtQuery.ResetText();
                WindowsHelper.ShowMessage("Record deleted successfully.", MessageBoxIcon.Information);

                if (_ui.gridViewCriteriaList.RowCount == 1)
                {
                    _dtBufferSites.Clear();
                    _ui.btnOk.Enabled = false;
                }
                else
                {
                    _ui.btnOk.Enabled = true;
                }
                SetCriteriaList();
                Load();
            }
            else
            {
                WindowsHelper.ShowMessage("Please select a criteria.", MessageBoxIcon.Error);
                return;
            }
        }
        catch (Exception ex)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
            if (rethrow)
                throw;
        }
        finally
        {

        }
    }

    private string CreatCriteriaString()
    {
        string strcriteriaStringValue = string.Empty;

        string strSiteCriteriaString = string.Empty;

        // The summary names the site only when exactly one row is marked; e.g. three rows give
        // "Site Name = Multiple" and none give "Site Name = N/A". It counts only the marked sites
        // copied into the buffer by LoadData.
        if (_dtBufferSites.Rows.Count > 1)
            strSiteCriteriaString = "Site Name = Multiple";
        else if (_dtBufferSites.Rows.Count == 1)
            strSiteCriteriaString = "Site Name = " + _dtBufferSites.Rows[0]["SiteName"];
        else
            strSiteCriteriaString = "Site Name = N/A";

        // The accumulator is still empty here, so the result is the site part alone, such as "Site
        // Name = Multiple".
        strcriteriaStringValue = strcriteriaStringValue.Trim().Length > 0 ? strcriteriaStringValue + " | " + strSiteCriteriaString : strSiteCriteriaString;

        return strcriteriaStringValue;
    }

}
}
