/*
 * Drives a dialog for writing, checking and saving filter criteria (WHERE-clause text) for one
 * configured list, and for choosing which saved criterion is that list's default. The constructor
 * builds the view and loads the list, column and criteria tables through a model resolved from the
 * Unity container. It then wires the control events, and OnDispose detaches them again. Criteria
 * text is typed or composed in a rich-edit box, either by dragging or double-clicking column names
 * or through helper controls whose values buildSQLQuery turns into clause fragments. Saving first
 * runs the parse check and reloads every table afterwards. btnOk_Click stores the single flagged
 * criterion as the default, both in the model and in the cached list object.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using static VeldeBex.Types.Lists.ListsCollections;
using VeldeBex.UI.WinForm;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using Unity = VeldeBex.UI.WinForm.Unity;

namespace VeldeBex.Lists.UI.WinForm.Presenter
{
    /// <summary>
    /// Presenter whose view is an xctlFilterCriteriaBuilder. All of its behaviour runs from control
    /// events, and these share the fields below.
    /// </summary>
    public class FilterCriteriaBuilderPresenter : PresenterBase
    {
        /// <summary>
        /// The same object as the inherited UI property, cast once so every handler can reach the
        /// designer controls directly.
        /// </summary>
        xctlFilterCriteriaBuilder _ui;
        /// <summary>
        /// Supplies the list, column and criteria tables and runs every validate, add, update,
        /// delete and set-default call. Load rebinds the view to its tables after each change.
        /// </summary>
        IFilterCriteriaBuilder _filterCriteriaBuilderModel;
        /// <summary>
        /// Set by MouseDown only for a plain left press on a data row, and cleared at the start of
        /// every MouseDown. MouseMove starts a drag only while this is non-null.
        /// </summary>
        GridHitInfo _downHitInfo = null;
        string _listShortCode;
        /// <summary>
        /// Looked up once in the constructor from the module list row that matches _listShortCode.
        /// It is then passed to every model call that adds, updates, deletes or marks criteria.
        /// </summary>
        int _listId;
        /// <summary>
        /// Written by Parse and by btnParse_Click, read by btnAdd_Click. btnAdd_Click sets it false
        /// before triggering the parse and again in its finally block, so a stale true never lets a
        /// save through.
        /// </summary>
        bool _isParsedValid = false;
        /// <summary>
        /// Stays false until btnOk_Click marks a default. The caller reads it through
        /// IsDefaultFilterChanged after the dialog closes.
        /// </summary>
        bool _isDefaultFilterChanged;
        
        /// <summary>
        /// Order matters: Load must run before the lookup below, because bsModuleList.DataSource is
        /// only assigned inside Load.
        /// </summary>
        public FilterCriteriaBuilderPresenter(string listShortCode)
        {
            UI = new xctlFilterCriteriaBuilder();
            _ui = (xctlFilterCriteriaBuilder)UI;
            _listShortCode = listShortCode;
            _isDefaultFilterChanged = false;
            
            _filterCriteriaBuilderModel = Unity.Instance.Resolve<IFilterCriteriaBuilder>();
            Load();

            // Expects at least one module list row for the short code. With none, listRows[0]
            // throws IndexOutOfRangeException and the presenter is not built.
            ModuleListDataTable listTable = (ModuleListDataTable) _ui.bsModuleList.DataSource;
            ModuleListRow[] listRows = (ModuleListRow[])listTable.Select("ListShortCode = '" + _listShortCode + "'");
            _listId = listRows[0].ListId;

            // Registers this model under a fixed name, so other code that resolves that named
            // registration from the container receives the same instance and its loaded tables.
            Unity.Instance.RegisterInstance<IFilterCriteriaBuilder>("CurrentModuleFilterCriteriaBuilderInstance", _filterCriteriaBuilderModel);

            //Grid Properties
            _ui.gridViewColumnList.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            // Cell-level single selection on the column grid, so a press picks one field name for
            // dragging.
            _ui.gridViewColumnList.OptionsSelection.MultiSelect = false;
            _ui.gridViewColumnList.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            // Lets the column grid take part in drag-over, which grdColumnList_DragOver handles.
            _ui.grdColumnList.AllowDrop = true;
            // Starting state of the helper: text boxes visible, date editors hidden, second value
            // read-only. ResetQueryHelper restores the same layout.
            _ui.dtValue1.Visible = false;
            _ui.dtValue2.Visible = false;
            _ui.txtValue2.Properties.ReadOnly = true;

            // Prepares the editor (line numbers, highlighting, drop) before any text can be
            // inserted into it.
            ResetQueryBuilder();

            //Event Wiring
            _ui.btnOk.Click += new EventHandler(btnOk_Click);
            _ui.btnClose.Click += new EventHandler(btnClose_Click);
            _ui.btnClear.Click += new EventHandler(btnClear_Click);
            _ui.btnParse.Click += new EventHandler(btnParse_Click);
            _ui.btnAdd.Click += new EventHandler(btnAdd_Click);
            _ui.btnDelete.Click += new EventHandler(btnDelete_Click);
            _ui.recQueryBuilder.DragEnter += new DragEventHandler(recQueryBuilder_DragEnter);
            _ui.recQueryBuilder.DragDrop += new DragEventHandler(recQueryBuilder_DragDrop);
            _ui.grdColumnList.DragOver += new DragEventHandler(grdColumnList_DragOver);
            _ui.gridViewColumnList.MouseMove += new MouseEventHandler(gridViewColumnList_MouseMove);
            _ui.gridViewColumnList.MouseDown += new MouseEventHandler(gridViewColumnList_MouseDown);
            _ui.gridViewCriteriaList.RowCellClick += new RowCellClickEventHandler(gridViewCriteriaList_RowCellClick);
            _ui.gridViewCriteriaList.DoubleClick += new EventHandler(gridViewCriteriaList_DoubleClick);
            _ui.gridViewColumnList.DoubleClick += new EventHandler(gridViewColumnList_DoubleClick);
            _ui.gridViewCriteriaList.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewCriteriaList_CustomDrawCell);
            _ui.repositoryItemCheckEditCurrentFilter.CheckedChanged += new EventHandler(repositoryItemCheckEditCurrentFilter_CheckedChanged);
            _ui.lueColumns.EditValueChanged += new EventHandler(lueColumns_EditValueChanged);
            _ui.lueOperator.EditValueChanged += new EventHandler(lueOperator_EditValueChanged);
            _ui.btnQryAdd.Click += new EventHandler(btnQryAdd_Click);
            _ui.btnQryOr.Click += new EventHandler(btnQryOr_Click);
            _ui.btnReset.Click += new EventHandler(btnReset_Click);
            _ui.btnBuildCriteria.Click += new EventHandler(btnBuildCriteria_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnEditCriteria.Click += new EventHandler(btnEditCriteria_Click);
        }
        /// <summary>
        /// Detaches handlers attached in the constructor. Removal with a new delegate instance
        /// works because delegates compare equal when their target and method match.
        /// </summary>
        protected override void OnDispose()
        {
            _ui.btnOk.Click -= new EventHandler(btnOk_Click);
            _ui.btnClose.Click -= new EventHandler(btnClose_Click);
            _ui.btnClear.Click -= new EventHandler(btnClear_Click);
            _ui.btnParse.Click -= new EventHandler(btnParse_Click);
            _ui.btnAdd.Click -= new EventHandler(btnAdd_Click);
            _ui.btnDelete.Click -= new EventHandler(btnDelete_Click);
            _ui.recQueryBuilder.DragEnter -= new DragEventHandler(recQueryBuilder_DragEnter);
            _ui.recQueryBuilder.DragDrop -= new DragEventHandler(recQueryBuilder_DragDrop);
            _ui.grdColumnList.DragOver -= new DragEventHandler(grdColumnList_DragOver);
            _ui.gridViewColumnList.MouseMove -= new MouseEventHandler(gridViewColumnList_MouseMove);
            _ui.gridViewColumnList.MouseDown -= new MouseEventHandler(gridViewColumnList_MouseDown);
            _ui.gridViewCriteriaList.RowCellClick -= new RowCellClickEventHandler(gridViewCriteriaList_RowCellClick);
            _ui.gridViewColumnList.DoubleClick -= new EventHandler(gridViewColumnList_DoubleClick);
            _ui.gridViewColumnList.DoubleClick -= new EventHandler(gridViewColumnList_DoubleClick);
            _ui.gridViewCriteriaList.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridViewCriteriaList_CustomDrawCell);
            _ui.repositoryItemCheckEditCurrentFilter.CheckedChanged -= new EventHandler(repositoryItemCheckEditCurrentFilter_CheckedChanged);
            _ui.lueColumns.EditValueChanged -= new EventHandler(lueColumns_EditValueChanged);
            _ui.lueOperator.EditValueChanged -= new EventHandler(lueOperator_EditValueChanged);
            _ui.btnQryAdd.Click -= new EventHandler(btnQryAdd_Click);
            _ui.btnQryOr.Click -= new EventHandler(btnQryOr_Click);
            _ui.btnReset.Click -= new EventHandler(btnReset_Click);
            _ui.btnBuildCriteria.Click -= new EventHandler(btnBuildCriteria_Click);
            _ui.btnCancel.Click -= new EventHandler(btnCancel_Click);
        }
        /// <summary>
        /// Property: IsDefaultFilterChanged
        /// Desc: Returns the value indicating that whether default filter is changed or not. Called when criteria window is closed by use.
        /// </summary>
        public bool IsDefaultFilterChanged
        {
            get 
            {
                return _isDefaultFilterChanged;
            }
        }
        /// <summary>
        /// Method: Load
        /// Desc: Loads the required data and controls
        /// </summary>
        public void Load()
        {
            // Get fills ModuleList, ModuleListDetail and ModuleListCriteria for the list filter.
            // Rebinding the three binding sources afterwards is what refreshes the grids after a
            // save or delete.
            _filterCriteriaBuilderModel.Get(new FilterCriteria("ListShortCode = '" + _listShortCode + "'"));
            _ui.bsModuleList.DataSource = _filterCriteriaBuilderModel.ModuleList;
            _ui.bsModuleListDetail.DataSource = _filterCriteriaBuilderModel.ModuleListDetail;
            _ui.bsModuleListCriteria.DataSource = _filterCriteriaBuilderModel.ModuleListCriteria;

            // ToTable(true, ...) keeps only distinct FieldName/DisplayName/DataType combinations
            // taken from the detail view. A field that has identical detail rows therefore appears
            // only once in the dropdown.
            _ui.lueColumns.Properties.DataSource = _filterCriteriaBuilderModel.ModuleListDetail.DefaultView.ToTable(true, new string[] { "FieldName", "DisplayName", "DataType" });
            // Display and value are both FieldName. EditValue is therefore the raw field name,
            // which buildSQLQuery writes into the query and lueColumns_EditValueChanged uses for
            // its lookup.
            _ui.lueColumns.Properties.DisplayMember = "FieldName";
            _ui.lueColumns.Properties.ValueMember = "FieldName";

            // The operator strings in this table are compared literally in
            // lueOperator_EditValueChanged and buildSQLQuery, so all three places must agree.
            _ui.lueOperator.Properties.DataSource = GetOperators();
            _ui.lueOperator.Properties.DisplayMember = "Operators";
            _ui.lueOperator.Properties.ValueMember = "Operators";

            _ui.lueDatePart.Properties.DataSource = GetDateParts();
            _ui.lueDatePart.Properties.DisplayMember = "DatePart";
            _ui.lueDatePart.Properties.ValueMember = "DatePart";
        }
        /// <summary>
        /// Validates query against the list's view through the model and shows the returned rows in
        /// the results grid. Returns the model's verdict and also stores it in _isParsedValid.
        /// </summary>
        public bool Parse(string query)
        {
            DataTable resultSet = new DataTable();
            ModuleListDataTable listTable = (ModuleListDataTable)_ui.bsModuleList.DataSource;
            // Same short-code lookup as the constructor. ViewName from the first matching row is
            // the source the query runs against.
            ModuleListRow[] listRows = (ModuleListRow[])listTable.Select("ListShortCode = '" + _listShortCode + "'");

            ListDetailDataTable listDetailTable = (ListDetailDataTable)_ui.bsModuleListDetail.DataSource;
            // Every detail row with a positive ListId contributes its FieldName. Rows A, B and C
            // produce "A,B,C", and with no rows the column list stays empty.
            ListDetailRow[] listDetailRows = (ListDetailRow[])listDetailTable.Select("ListId > 0");

            string selectColumn = string.Empty;
            for (int i = 0; i < listDetailRows.Length; i++)
                selectColumn = (string.IsNullOrEmpty(selectColumn)) ? listDetailRows[i].FieldName : selectColumn + "," + listDetailRows[i].FieldName;

            // resultSet is replaced by the model's out value. The empty table created above only
            // serves as the initial value for the out argument.
            _isParsedValid = _filterCriteriaBuilderModel.IsValidQuery(listRows[0].ViewName, selectColumn, query, out resultSet);
            // The grid is bound to whatever came back, whether or not the query was valid.
            _ui.grdResults.DataSource = resultSet;

            return _isParsedValid;
        }
        public void Add(string Criteria, string Query)
        {
            // Stores a new criterion for this list. Callers check name uniqueness and run the
            // parse before calling it.
            _filterCriteriaBuilderModel.AddCriteria(_listId, Criteria, Query);
        }
        #region EventHandelers 

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // With no criteria rows at all, pressing OK does nothing: no message appears and
                // no default changes.
                if (_filterCriteriaBuilderModel.ModuleListCriteria.Rows.Count != 0)
                {
                    // A row counts as chosen when IsCurrentFilter is 1. Exactly one must be
                    // flagged; zero or several stop with a message.
                    ModuleListCriteria_Row[] criterion = (ModuleListCriteria_Row[])_filterCriteriaBuilderModel.ModuleListCriteria.Select("IsCurrentFilter = 1");
                    if (criterion.Length == 0)
                    {
                        WindowsHelper.ShowMessage("There is no default filter criteria selected, Please select one filter criteria.", MessageBoxIcon.Stop);
                        return;
                    }
                    if (criterion.Length > 1)
                    {
                        WindowsHelper.ShowMessage("Only one criterion can be marked as default.", MessageBoxIcon.Stop);
                        return;
                    }
                    else
                    {
                        // The cached list object for this short code has its criteria replaced by
                        // the single chosen query, so the in-memory list uses it without a reload.
                        // The cast expects the cache to hold a ConfiguredList under that key.
                        ConfiguredList list = (ConfiguredList)CacheManager.Instance.GetFromCache(_listShortCode);
                        list.Criteria.Clear();
                        list.Criteria.Add(criterion[0].CriteriaQuery);

                        // Persists the choice by row Id. The dialog stays open; only the flag read
                        // through IsDefaultFilterChanged records that a default was set.
                        _filterCriteriaBuilderModel.SetDefaultCriteria(_listId, criterion[0].Id);
                        WindowsHelper.ShowMessage("[" + criterion[0].CriteriaName + "] is successfully marked as default criteria for - " + _ui.lblListName.Text + ".", MessageBoxIcon.Information);
                        _isDefaultFilterChanged = true;
                    }
                }
            }
            catch (Exception exc)
            {
                // HandleException returns true when the configured policy asks for a rethrow. The
                // bare throw then keeps the original stack trace; otherwise the exception is
                // swallowed here.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing is always allowed when there are no criteria rows.
                if (_filterCriteriaBuilderModel.ModuleListCriteria.Rows.Count != 0)
                {
                    // At least one row must be flagged. When several are flagged, only the first
                    // one is compared below.
                    ModuleListCriteria_Row[] criterion = (ModuleListCriteria_Row[])_filterCriteriaBuilderModel.ModuleListCriteria.Select("IsCurrentFilter = 1");
                    if (criterion.Length == 0)
                    {
                        WindowsHelper.ShowMessage("There is no default filter criteria selected, Please select one filter criteria.", MessageBoxIcon.Stop);
                        return;
                    }
                    else
                    {
                        // Id -1 is treated as system defined (btnDelete_Click and
                        // btnEditCriteria_Click refuse it too). A flagged -1 row skips the check
                        // against the stored default.
                        if (criterion[0].Id != -1)
                        {
                            // Re-reads the stored criteria so the row flagged in the grid can be
                            // compared with the default the model holds. Names are compared
                            // trimmed and upper-cased, so " Open " matches "OPEN". A missing
                            // stored default or a different name blocks closing.
                            DataTable defaultCriterionTable = _filterCriteriaBuilderModel.LoadListCriteria(new FilterCriteria("ListShortCode = '" + _listShortCode + "'"));
                            DataRow[] dRow = defaultCriterionTable.Select("IsCurrentFilter = 1");
                            if (dRow.Length == 0 || criterion[0].CriteriaName.Trim().ToUpper() != DBValueToCLRConverter.ToString(dRow[0]["CriteriaName"], string.Empty).Trim().ToUpper())
                            {
                                WindowsHelper.ShowMessage("Default filter criteria is selected but not yet marked." + Environment.NewLine + "Please mark it as default before closing.", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }

                // FindForm returns the hosting form. Its result is set to Cancel before it closes,
                // and the caller relies on IsDefaultFilterChanged rather than on the dialog
                // result.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }
          
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                Clear();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }
        }
        private void btnParse_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the output of the previous run first, so stale messages and result
                // columns are never shown next to the new verdict.
                _ui.recQryResults.ResetText();
                _ui.grdResults.DataSource = null;
                _ui.gridViewResults.Columns.Clear();
                _ui.xtraTabResult.SelectedTabPageIndex = 0;
                // The keyword scan runs before Parse and also highlights each match in yellow.
                // When any match is found, Parse is never called and _isParsedValid is forced
                // false for btnAdd_Click.
                if (IsRestrictedKeywordPresent())
                {
                    _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + "Query failed parsed.";
                    _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + "Some restricted keywords are there in the query.";
                    _ui.recQryResults.Appearance.Text.ForeColor = Color.Red;
                    // Tab 1 is shown when the results grid has no rows and tab 0 when it has some.
                    // The same rule repeats in every branch below.
                    if (_ui.gridViewResults.RowCount == 0)
                        _ui.xtraTabResult.SelectedTabPageIndex = 1;
                    else
                        _ui.xtraTabResult.SelectedTabPageIndex = 0;
                    _isParsedValid = false;
                    return;
                }

                // The trimmed editor text is what gets validated, and it is also what btnAdd_Click
                // later saves.
                if (Parse(_ui.recQueryBuilder.Text.Trim()))
                {
                    _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + "Query is successfully parsed.";
                    _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + _ui.gridViewResults.RowCount + " row (s) selected.";
                    _ui.recQryResults.Appearance.Text.ForeColor = Color.DarkGreen;
                    if (_ui.gridViewResults.RowCount == 0)
                        _ui.xtraTabResult.SelectedTabPageIndex = 1;
                    else
                        _ui.xtraTabResult.SelectedTabPageIndex = 0;
                }
                else
                {
                    _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + "Query failed to parsed.";
                    _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + _ui.gridViewResults.RowCount + " row (s) selected.";
                    _ui.recQryResults.Appearance.Text.ForeColor = Color.Black;
                    if (_ui.gridViewResults.RowCount == 0)
                        _ui.xtraTabResult.SelectedTabPageIndex = 1;
                    else
                        _ui.xtraTabResult.SelectedTabPageIndex = 0;
                }
            }
            catch (Exception exc)
            {
                // Here the exception text is appended to the results box instead of going to the
                // policy, so errors from the model appear as parse output. btnAdd_Click has
                // already set _isParsedValid false, so a throw here also stops the save.
                _ui.recQryResults.Text = _ui.recQryResults.Text + Environment.NewLine + exc.Message;
                _ui.recQryResults.Appearance.Text.ForeColor = Color.Red;
                if (_ui.gridViewResults.RowCount == 0)
                    _ui.xtraTabResult.SelectedTabPageIndex = 1;
                else
                    _ui.xtraTabResult.SelectedTabPageIndex = 0;
            }
            finally
            { }
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // PerformClick runs btnParse_Click synchronously, so the flag it sets can be read
                // on the next line.
                _isParsedValid = false;
                _ui.btnParse.PerformClick();

                if (_isParsedValid == false)
                    return;

                // The name and query checks run only after a successful parse, so a blank query
                // gets parsed first.
                if (string.IsNullOrEmpty(_ui.txtCriteriaName.Text))
                {
                    WindowsHelper.ShowMessage("Criteria name can not be blank.", MessageBoxIcon.Stop);
                    return;
                }
                else if (string.IsNullOrEmpty(_ui.recQueryBuilder.Text))
                {
                    WindowsHelper.ShowMessage("Criteria query can not be blank.", MessageBoxIcon.Stop);
                    return;
                }

                int CriteriaId = 0;
                // txtCriteriaId is filled only by btnEditCriteria_Click; empty means a new
                // criterion with id 0. Non-numeric text makes Convert.ToInt32 throw, and the
                // policy handler below deals with it.
                if (!string.IsNullOrEmpty(_ui.txtCriteriaId.Text))
                    CriteriaId = Convert.ToInt32(_ui.txtCriteriaId.Text);

                // A positive id that exists for this list takes the update path after a Yes. Id 0,
                // a negative id, or an id not found for this list goes to the add path.
                if (CriteriaId > 0 && _filterCriteriaBuilderModel.IsCriteriaExist(CriteriaId, _listId))
                {
                    if (WindowsHelper.ShowMessage("Do you want to update the query?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Uniqueness is checked with the id being edited, its trimmed name and the
                        // list, and a failure stops before the update.
                        if (_filterCriteriaBuilderModel.IsCriteriaNameUnique(CriteriaId, _ui.txtCriteriaName.Text.Trim(), _listId) == false)
                        {
                            WindowsHelper.ShowMessage("This criteria name is already exist for same list. Please change the criteria name.", MessageBoxIcon.Stop);
                            return;
                        }

                        _filterCriteriaBuilderModel.UpdateCriteria(CriteriaId, _ui.txtCriteriaName.Text.Trim(), _ui.recQueryBuilder.Text.Trim(), _listId);
                        WindowsHelper.ShowMessage("Filter criteria updated successfully.", MessageBoxIcon.Information);
                        // Reloads all tables so the grid shows the saved row, then returns to the
                        // list tab through btnCancel_Click.
                        Load();
                        _ui.btnCancel.PerformClick();
                    }
                }
                else
                {
                    if (_filterCriteriaBuilderModel.IsCriteriaNameUnique(CriteriaId, _ui.txtCriteriaName.Text.Trim(), _listId) == false)
                    {
                        WindowsHelper.ShowMessage("This criteria name is already exist for same list. Please change the criteria name.", MessageBoxIcon.Stop);
                        return;
                    }

                    Add(_ui.txtCriteriaName.Text.Trim(), _ui.recQueryBuilder.Text.Trim());
                    WindowsHelper.ShowMessage("Filter criteria added successfully.", MessageBoxIcon.Information);
                    Load();
                    _ui.btnCancel.PerformClick();
                }
                // Reached after a save and also after answering No. It is skipped by the early
                // returns, which leave the id in place for another try.
                _ui.txtCriteriaId.Text = "";
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every path, including exceptions handled by the policy.
                _isParsedValid = false;
            }
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the focused criteria row. Null or DBNull values become 0 and an empty
                // name.
                int id = DBValueToCLRConverter.ToInt(_ui.gridViewCriteriaList.GetFocusedRowCellValue("Id"), 0);
                string criteriaName = DBValueToCLRConverter.ToString(_ui.gridViewCriteriaList.GetFocusedRowCellValue("CriteriaName"), string.Empty);
                // Id -1 rows are system defined and refused before the empty-name check.
                if (id == -1)
                {
                    WindowsHelper.ShowMessage(criteriaName + " is system defined criteria. This can not be deleted.", MessageBoxIcon.Stop);
                    return;
                }
                else if (string.IsNullOrEmpty(criteriaName))
                {
                    WindowsHelper.ShowMessage("Please select criteria to delete.", MessageBoxIcon.Stop);
                    return;
                }
                if (WindowsHelper.ShowMessage("Are you sure to delete: '" + criteriaName.Trim() + "'", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Deletes by list and id, then reloads the tables so the grid drops the row.
                    _filterCriteriaBuilderModel.DeleteCriteria(_listId, id);
                    Load();
                }
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every path, including refusals and a No answer, so the editor, name and
                // helper are always reset after a delete attempt.
                Clear();
            }
        }
        /// <summary>
        /// Only string data is inserted. It goes in at the caret, not at the drop point, and the
        /// editor is refreshed in either case.
        /// </summary>
        private void recQueryBuilder_DragDrop(object sender, DragEventArgs e)
        {
            string s = e.Data.GetData(typeof(string)) as string;
            if (s != null)
                _ui.recQueryBuilder.Document.InsertText(_ui.recQueryBuilder.Document.CaretPosition, s);
            _ui.recQueryBuilder.Refresh();
        }
        /// <summary>
        /// Offers Copy for any incoming data on enter. DragDrop then ignores anything that is not a
        /// string.
        /// </summary>
        private void recQueryBuilder_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;            
        }
        /// <summary>
        /// Records the press that may start a drag. A press with Ctrl, Shift or Alt held, a right
        /// click, or a click outside a data row leaves _downHitInfo null.
        /// </summary>
        private void gridViewColumnList_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            _downHitInfo = null;

            GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
            if (Control.ModifierKeys != Keys.None)
                return;
            if (e.Button == MouseButtons.Left && hitInfo.InRow && hitInfo.HitTest != GridHitTest.EmptyRow)
                _downHitInfo = hitInfo;
        }
        private void gridViewColumnList_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if (_downHitInfo == null)
                return;
            if (e.Button != MouseButtons.Left)
                return;
            // A square of SystemInformation.DragSize is centred on the press point. With a 4x4
            // size and a press at (100,50), the rectangle spans x 98–101 and y 48–51, so moving to
            // (102,50) starts the drag.
            Rectangle dragRect = new Rectangle(new Point(_downHitInfo.HitPoint.X - SystemInformation.DragSize.Width / 2,
                _downHitInfo.HitPoint.Y - SystemInformation.DragSize.Height / 2), SystemInformation.DragSize);

            if (!dragRect.Contains(new Point(e.X, e.Y)))
            {
                // Only a press that landed inside a cell drags. The payload is that row's
                // FieldName text, which recQueryBuilder_DragDrop inserts.
                if (_downHitInfo.InRowCell)
                    view.GridControl.DoDragDrop(view.GetRowCellDisplayText(_downHitInfo.RowHandle, "FieldName"), DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Shows the Link cursor over the column grid while string data is dragged and refuses any
        /// other data.
        /// </summary>
        void grdColumnList_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// Hit-tests the current mouse position, so double-clicks on headers or empty space insert
        /// nothing. A row hit inserts the focused row's FieldName at the caret.
        /// </summary>
        private void gridViewColumnList_DoubleClick(object sender, EventArgs e)
        {
            GridView view = (GridView)sender;
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                DataRow dataRow = (DataRow)view.GetFocusedDataRow();
                if (dataRow == null)
                    return;
                _ui.recQueryBuilder.Document.InsertText(_ui.recQueryBuilder.Document.CaretPosition, DBValueToCLRConverter.ToString(dataRow["FieldName"], string.Empty));
                _ui.recQueryBuilder.Refresh();
            }
        }
        private void gridViewCriteriaList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
        }
        /// <summary>
        /// Loads the double-clicked criterion into the editor tab. Unlike btnEditCriteria_Click, it
        /// does not set txtCriteriaId and does not check for id -1.
        /// </summary>
        private void gridViewCriteriaList_DoubleClick(object sender, EventArgs e)
        {
            GridView view = (GridView)sender;
            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                DataRow dataRow = (DataRow)view.GetFocusedDataRow();
                if (dataRow == null)
                    return;
                // Clears the name, editor, results and helper before filling them, so nothing from
                // the previous edit remains.
                _ui.btnClear.PerformClick();
                _ui.txtCriteriaName.Text = DBValueToCLRConverter.ToString(dataRow["CriteriaName"], string.Empty);
                _ui.txtCriteriaName.Refresh();
                ResetQueryBuilder();
                _ui.recQueryBuilder.Document.InsertText(_ui.recQueryBuilder.Document.CaretPosition, DBValueToCLRConverter.ToString(dataRow["CriteriaQuery"], string.Empty));
                _ui.recQueryBuilder.Refresh();
                _ui.xtraTabMain.SelectedTabPageIndex = 1;
            }
        }
        /// <summary>
        /// Rows whose IsCurrentFilter is 1 are drawn bold on WhiteSmoke and all other rows regular
        /// on White, so the default stands out. A missing value counts as 0.
        /// </summary>
        private void gridViewCriteriaList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;
            int isDefaultCriteria = DBValueToCLRConverter.ToInt(view.GetRowCellValue(e.RowHandle, view.Columns["IsCurrentFilter"]), 0);
            if (isDefaultCriteria == 1)
            {
                e.Appearance.BackColor = Color.WhiteSmoke;
                e.Appearance.ForeColor = Color.Black;
                e.Appearance.Font = new System.Drawing.Font(_ui.grdCriteriaList.Font, System.Drawing.FontStyle.Bold);
            }
            else
            {
                e.Appearance.BackColor = Color.White;
                e.Appearance.ForeColor = Color.Black;
                e.Appearance.Font = new System.Drawing.Font(_ui.grdCriteriaList.Font, System.Drawing.FontStyle.Regular);
            }
        }
        /// <summary>
        /// Makes the default checkbox behave like a radio button. The loop sets IsCurrentFilter to
        /// 0 on every row whose loop value differs from the first selected row handle, then moves
        /// focus to OK. It needs at least one selected row.
        /// </summary>
        private void repositoryItemCheckEditCurrentFilter_CheckedChanged(object sender, EventArgs e)
        {
            int[] iGetSelectedRows = _ui.gridViewCriteriaList.GetSelectedRows();
            for (int i = 0; i < _ui.gridViewCriteriaList.RowCount; i++)
                if (DBValueToCLRConverter.ToInt(iGetSelectedRows[0], 0) != i)
                    _ui.gridViewCriteriaList.GetDataRow(i)["IsCurrentFilter"] = 0;
            _ui.btnOk.Focus();
        }
        private void lueOperator_EditValueChanged(object sender, EventArgs e)
        {
            if (_ui.lueOperator.EditValue != null)
            {
                // Any operator change clears both value inputs, so a value typed for one operator
                // is not reused for another.
                _ui.txtValue1.ResetText();
                _ui.txtValue2.ResetText();
                _ui.dtValue1.EditValue = null;
                _ui.dtValue2.EditValue = null;

                string strbtnOperator = DBValueToCLRConverter.ToString(_ui.lueOperator.EditValue, string.Empty);
                if (strbtnOperator == "LAST N DAYS/MONTHS/YEARS")
                {
                    // LAST N accepts any data type whose label contains DATE, such as DATE or
                    // DATETIME. Setting the operator back to null raises this event again, and the
                    // null check above makes that second call do nothing.
                    if (_ui.lblDatatype.Text.ToUpper().Contains("DATE") == false)
                    {
                        WindowsHelper.ShowMessage("This oparetor is only used when datatype is 'Date'.", MessageBoxIcon.Stop);
                        _ui.lueOperator.EditValue = null;
                        _ui.lueOperator.Focus();
                    }
                    else
                    {
                        _ui.pnlLastN.Visible = true;
                        _ui.pnlLastN.BringToFront();
                    }
                }
                else
                {
                    _ui.pnlLastN.Visible = false;
                    // Sets which value inputs are editable. IS NULL and IS NOT NULL take no value,
                    // BETWEEN takes two, and every other operator takes only the first.
                    if (strbtnOperator == "IS NULL" || strbtnOperator == "IS NOT NULL")
                    {
                        _ui.dtValue1.Properties.ReadOnly = true;
                        _ui.dtValue2.Properties.ReadOnly = true;
                        _ui.txtValue1.Properties.ReadOnly = true;
                        _ui.txtValue2.Properties.ReadOnly = true;
                    }
                    else if (strbtnOperator == "BETWEEN")
                    {
                        _ui.dtValue1.Properties.ReadOnly = false;
                        _ui.txtValue1.Properties.ReadOnly = false;
                        _ui.dtValue2.Properties.ReadOnly = false;
                        _ui.txtValue2.Properties.ReadOnly = false;
                    }
                    else
                    {
                        _ui.dtValue1.Properties.ReadOnly = false;
                        _ui.txtValue1.Properties.ReadOnly = false;
                        _ui.dtValue2.Properties.ReadOnly = true;
                        _ui.txtValue2.Properties.ReadOnly = true;
                    }
                }
            }
        }
        private void lueColumns_EditValueChanged(object sender, EventArgs e)
        {
            if (_ui.lueColumns.EditValue != null)
            {
                // Looks up the chosen field's DataType. A row always exists because the dropdown
                // was filled from this same table.
                ListDetailRow[] listColRows = (ListDetailRow[])_filterCriteriaBuilderModel.ModuleListDetail.Select("FieldName = '" + _ui.lueColumns.EditValue + "'");
                _ui.lblDatatype.Text = DBValueToCLRConverter.ToString(listColRows[0].DataType, string.Empty);
                _ui.txtValue1.ResetText();
                _ui.txtValue2.ResetText();
                _ui.dtValue1.Reset();
                _ui.dtValue2.Reset();
                // Date editors replace the text boxes only for exactly DATE or DATETIME.
                // buildSQLQuery applies the same test when it picks how to write a value.
                if (_ui.lblDatatype.Text.ToUpper() == "DATE" || _ui.lblDatatype.Text.ToUpper() == "DATETIME")
                {
                    _ui.dtValue1.Visible = true;
                    _ui.dtValue2.Visible = true;
                    _ui.txtValue1.Visible = false;
                    _ui.txtValue2.Visible = false;
                }
                else
                {
                    _ui.dtValue1.Visible = false;
                    _ui.dtValue2.Visible = false;
                    _ui.txtValue1.Visible = true;
                    _ui.txtValue2.Visible = true;
                }
            }
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets only the helper controls and the edited id; the editor text stays.
                ResetQueryHelper();
                _ui.txtCriteriaId.Text = "";
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }
        }
        private void btnQryOr_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the next condition joined with OR. A null result (missing column,
                // operator or date part) inserts nothing.
                string strSQLQuery = buildSQLQuery("OR");
                if (string.IsNullOrEmpty(strSQLQuery))
                    return;

                // Inserted at the caret, so the condition goes wherever the cursor is rather than
                // at the end.
                _ui.recQueryBuilder.Document.InsertText(_ui.recQueryBuilder.Document.CaretPosition, strSQLQuery);
                _ui.recQueryBuilder.Refresh();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }
        }
        private void btnQryAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as btnQryOr_Click but joined with AND.
                string strSQLQuery = buildSQLQuery("AND");
                if (string.IsNullOrEmpty(strSQLQuery))
                    return;

                _ui.recQueryBuilder.Document.InsertText(_ui.recQueryBuilder.Document.CaretPosition, strSQLQuery);
                _ui.recQueryBuilder.Refresh();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Tab 0 holds the saved criteria list; btnAdd_Click also returns here after a
                // save.
                this._ui.xtraTabMain.SelectedTabPageIndex = 0;
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }

        }
        private void btnBuildCriteria_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the editor tab for a new criterion. Clearing the id makes the next save
                // take the add path.
                this._ui.xtraTabMain.SelectedTabPageIndex = 1;
                _ui.txtCriteriaId.Text = "";
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
            finally
            {

            }
        }
        private void btnEditCriteria_Click(object sender, EventArgs e)
        {
            // A null Id means no row is focused. Only a non-null id goes on to the clear and fill
            // steps.
            if (_ui.gridViewCriteriaList.GetRowCellValue(_ui.gridViewCriteriaList.FocusedRowHandle, "Id") == null)
            {
                WindowsHelper.ShowMessage("Please select criteria to edit.", MessageBoxIcon.Stop);
                return;
            }
            // Clears before filling, then stores the id that btnAdd_Click reads to choose the
            // update path.
            _ui.btnClear.PerformClick();
            _ui.txtCriteriaId.Text = _ui.gridViewCriteriaList.GetRowCellValue(_ui.gridViewCriteriaList.FocusedRowHandle, "Id").ToString();
            _ui.txtCriteriaName.Text = _ui.gridViewCriteriaList.GetRowCellValue(_ui.gridViewCriteriaList.FocusedRowHandle, "CriteriaName").ToString();
            // For a system-defined row the message is shown, but the id and name stay filled and
            // the tab does not switch.
            if (_ui.txtCriteriaId.Text == "-1")
            {
                WindowsHelper.ShowMessage(_ui.txtCriteriaName.Text + " is system defined criteria. This can not be changed.", MessageBoxIcon.Stop);
            }
            else
            {
                _ui.txtCriteriaName.Refresh();
                ResetQueryBuilder();
                _ui.recQueryBuilder.Document.InsertText(_ui.recQueryBuilder.Document.CaretPosition, _ui.gridViewCriteriaList.GetRowCellValue(_ui.gridViewCriteriaList.FocusedRowHandle, "CriteriaQuery").ToString());
                _ui.recQueryBuilder.Refresh();
                _ui.xtraTabMain.SelectedTabPageIndex = 1;
            }
        }
        #endregion
        /// <summary>
        /// Method: Clear
        /// Desc: Clears all the controls
        /// </summary>
        private void Clear()
        {
            ResetQueryBuilder();
            _ui.txtCriteriaName.ResetText();
            _ui.txtCriteriaName.Focus();
            _ui.recQryResults.ResetText();
            _ui.grdResults.DataSource = null;
            _ui.gridViewResults.Columns.Clear();
            _ui.xtraTabResult.SelectedTabPageIndex = 0;
            ResetQueryHelper();
        }
        /// <summary>
        /// Method: ResetQueryHelper
        /// Desc: Resets the Query helper tab controls
        /// </summary>
        private void ResetQueryHelper()
        {
            // Setting EditValue to null raises EditValueChanged, and both handlers skip null
            // values.
            _ui.lueColumns.EditValue = null;
            _ui.lblDatatype.ResetText();

            _ui.lueOperator.EditValue = null;
            _ui.txtValue1.ResetText();
            _ui.txtValue2.ResetText();
            _ui.dtValue1.Reset();
            _ui.dtValue2.Reset();

            // Same layout the constructor sets: text boxes visible, second value read-only, LAST N
            // panel hidden.
            _ui.dtValue1.Visible = false;
            _ui.dtValue2.Visible = false;
            _ui.txtValue1.Visible = true;
            _ui.txtValue2.Visible = true;
            _ui.txtValue2.Properties.ReadOnly = true;
            _ui.pnlLastN.Visible = false;
            _ui.lueDatePart.EditValue = null;
        }
        /// <summary>
        /// Method: IsRestrictedKeywordPresent
        /// Desc: Checks wether the Query contains the restricted keywords or not.
        /// </summary>
        /// <returns></returns>
        private bool IsRestrictedKeywordPresent()
        {
            bool isRestrictedKeywordPresent = false;
            int restrictedKeywordOccurances = 0;
            string[] restrictedKeywords = { "CREATE", "ALTER", "DROP", "TRUNCATE", "COMMENT ", "RENAME", "SHUTDOWN WITH",
                "INSERT", "UPDATE", "DELETE", "MERGE", 
                "EXPLAIN PLAN", "LOCK TABLE",
                "COMMIT", "SAVEPOINT", "ROLLBACK", "SET TRANSACTION" };
            for (int i = 0; i <= restrictedKeywords.Length - 1; i++)
            {
                DocumentRange[] ranges = _ui.recQueryBuilder.Document.FindAll(restrictedKeywords[i], SearchOptions.WholeWord);
                foreach (DocumentRange range in ranges)
                {
                    // The range's sub-document must be opened for update, and the character
                    // properties opened and closed on it, for the yellow background to be applied.
                    SubDocument doc = range.BeginUpdateDocument();
                    CharacterProperties cp = doc.BeginUpdateCharacters(range);
                    cp.BackColor = Color.Yellow;
                    doc.EndUpdateCharacters(cp);
                    range.EndUpdateDocument(doc);
                    restrictedKeywordOccurances++;
                }
            }
            if (restrictedKeywordOccurances > 0)
                isRestrictedKeywordPresent = true;
            return isRestrictedKeywordPresent;
        }
        /// <summary>
        /// Method: GetOperators
        /// Desc: Returns the list of suppported Operators
        /// </summary>
        /// <returns></returns>
        private DataTable GetOperators()
        {
            DataTable dtOperators = new DataTable();
            dtOperators.Columns.Add("Operators");

            DataRow lessThan = dtOperators.NewRow();
            DataRow lessThaneEqualTo = dtOperators.NewRow();
            DataRow greateThan = dtOperators.NewRow();
            DataRow greateThanEqualTo = dtOperators.NewRow();
            DataRow equalTo = dtOperators.NewRow();
            DataRow notEqualTo = dtOperators.NewRow();
            DataRow like = dtOperators.NewRow();
            DataRow between = dtOperators.NewRow();
            DataRow isNull = dtOperators.NewRow();
            DataRow isNotNull = dtOperators.NewRow();
            DataRow dtIn = dtOperators.NewRow();
            DataRow notIn = dtOperators.NewRow();
            DataRow lastns = dtOperators.NewRow();

            equalTo["Operators"] = "=";
            notEqualTo["Operators"] = "<>";
            greateThan["Operators"] = ">";
            greateThanEqualTo["Operators"] = ">=";
            lessThan["Operators"] = "<";
            lessThaneEqualTo["Operators"] = "<=";
            like["Operators"] = "LIKE";
            between["Operators"] = "BETWEEN";
            isNull["Operators"] = "IS NULL";
            isNotNull["Operators"] = "IS NOT NULL";
            dtIn["Operators"] = "IN";
            notIn["Operators"] = "NOT IN";
            // This exact string is matched in lueOperator_EditValueChanged and buildSQLQuery to
            // switch on the date panel and the date arithmetic.
            lastns["Operators"] = "LAST N DAYS/MONTHS/YEARS";

            dtOperators.Rows.Add(equalTo);
            dtOperators.Rows.Add(notEqualTo);
            dtOperators.Rows.Add(greateThan);
            dtOperators.Rows.Add(greateThanEqualTo);
            dtOperators.Rows.Add(lessThan);
            dtOperators.Rows.Add(lessThaneEqualTo);
            dtOperators.Rows.Add(like);
            dtOperators.Rows.Add(between);
            dtOperators.Rows.Add(isNull);
            dtOperators.Rows.Add(isNotNull);
            dtOperators.Rows.Add(dtIn);
            dtOperators.Rows.Add(notIn);
            dtOperators.Rows.Add(lastns);
            return dtOperators;
        }
        /// <summary>
        /// Method: GetDateParts
        /// Desc: Returns the list of suppported Date parts required in LastNDays/Months/Years operator.
        /// </summary>
        /// <returns></returns>
        private DataTable GetDateParts()
        {
            DataTable dtDateParts = new DataTable();
            dtDateParts.Columns.Add("DatePart");

            DataRow Day = dtDateParts.NewRow();
            DataRow Month = dtDateParts.NewRow();
            DataRow Year = dtDateParts.NewRow();

            Day["DatePart"] = "DAY(S)";
            Month["DatePart"] = "MONTH(S)";
            Year["DatePart"] = "YEARS(S)";

            dtDateParts.Rows.Add(Day);
            dtDateParts.Rows.Add(Month);
            dtDateParts.Rows.Add(Year);
            return dtDateParts;
        }
        /// <summary>
        /// Method: ResetQueryBuilder
        /// Desc: Resets the Query builder editor
        /// </summary>
        private void ResetQueryBuilder()
        {
            _ui.recQueryBuilder.ResetText();
            _ui.recQueryBuilder.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            _ui.recQueryBuilder.Views.SimpleView.AllowDisplayLineNumbers = true;
            _ui.recQueryBuilder.Views.PrintLayoutView.AllowDisplayLineNumbers = true;
            _ui.recQueryBuilder.Views.SimpleView.Padding = new Padding(50, 4, 0, 0);
            _ui.recQueryBuilder.Document.Sections[0].LineNumbering.RestartType = DevExpress.XtraRichEdit.API.Native.LineNumberingRestart.NewPage;
            _ui.recQueryBuilder.Document.Sections[0].LineNumbering.Start = 1;
            _ui.recQueryBuilder.Document.Sections[0].LineNumbering.CountBy = 1;
            _ui.recQueryBuilder.Document.Sections[0].LineNumbering.Distance = 0.1f;
            _ui.recQueryBuilder.Document.CharacterStyles["Line Number"].ForeColor = Color.MediumBlue;
            _ui.recQueryBuilder.Document.CharacterStyles["Line Number"].Bold = false;
            // Replaces the editor's syntax highlighting with CustomSyntaxHighlightService bound to
            // the current document.
            _ui.recQueryBuilder.ReplaceService<ISyntaxHighlightService>(new CustomSyntaxHighlightService(_ui.recQueryBuilder.Document));
            // Enables the DragEnter and DragDrop handlers on the editor.
            _ui.recQueryBuilder.AllowDrop = true;
        }
        /// <summary>
        /// Method: buildSQLQuery
        /// Desc: Builds the Query based on selected column, operator and value
        /// </summary>
        /// <param name="clause"></param>
        /// <returns></returns>
        private string buildSQLQuery(string clause)
        {
            if (_ui.lueColumns.EditValue == null)
                return null;
            if (_ui.lueOperator.EditValue == null)
                return null;

            string strSQLQuery = string.Empty;
            string strbtnOperator = DBValueToCLRConverter.ToString(_ui.lueOperator.EditValue, string.Empty);
            string strlblDataType = _ui.lblDatatype.Text.ToUpper();

            // The service is resolved on each call. Its answer picks between the
            // DATEADD/GETDATE/convert style and the SYSDATE/add_months/TO_DATE style below.
            IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
            bool isRunningAtParent = parentChildDetectionService.IsRunningAtParent();

            // A non-empty editor gets CR LF, a space, the clause and a space ("\r\n AND "). The
            // first condition begins directly with the column name.
            if (!string.IsNullOrEmpty(_ui.recQueryBuilder.Text))
                strSQLQuery = "\r\n " + clause + " ";

            strSQLQuery = strSQLQuery + DBValueToCLRConverter.ToString(_ui.lueColumns.EditValue, string.Empty) + " ";

            if (strbtnOperator == "IS NULL" || strbtnOperator == "IS NOT NULL")
            {
                // Example: column Status with IS NULL gives "Status IS NULL ", and the value
                // inputs are ignored.
                strSQLQuery = strSQLQuery + strbtnOperator + " ";
            }
            else if (strbtnOperator == "LAST N DAYS/MONTHS/YEARS")
            {
                if (_ui.lueDatePart.EditValue == null)
                    return null;
                if (!isRunningAtParent)
                {
                    // Example with N = 3 and DAY(S): "OrderDate  >= DATEADD({0}, -3, Getdate()) "
                    // is formatted with "dd" into "OrderDate  >= DATEADD(dd, -3, Getdate()) ". The
                    // spin text is used as typed.
                    strSQLQuery = strSQLQuery + " >= DATEADD({0}, -" + _ui.spLastNo.Text + ", Getdate()) ";
                    switch (DBValueToCLRConverter.ToString(_ui.lueDatePart.EditValue, string.Empty))
                    {
                        case "DAY(S)":
                            strSQLQuery = string.Format(strSQLQuery, "dd");
                            break;
                        case "MONTH(S)":
                            strSQLQuery = string.Format(strSQLQuery, "mm");
                            break;
                        case "YEARS(S)":
                            strSQLQuery = string.Format(strSQLQuery, "yy");
                            break;
                    }
                }
                else if (isRunningAtParent)
                {
                    switch (DBValueToCLRConverter.ToString(_ui.lueDatePart.EditValue, string.Empty))
                    {
                        case "DAY(S)":
                            // With N = 3, days give " >= SYSDATE - 3 ".
                            strSQLQuery += " >= SYSDATE - {0} ";
                            strSQLQuery = string.Format(strSQLQuery, _ui.spLastNo.Text);
                            break;
                        case "MONTH(S)":
                            strSQLQuery += " >= add_months(sysdate, -{0})";
                            // Months use the spin value as an integer, and non-numeric text
                            // becomes 0. Years multiply by 12, so N = 2 gives add_months(sysdate,
                            // -24).
                            strSQLQuery = string.Format(strSQLQuery, DBValueToCLRConverter.ToInt(_ui.spLastNo.Text, 0));
                            break;
                        case "YEARS(S)":
                            strSQLQuery += " >= add_months(sysdate, -{0})";
                            strSQLQuery = string.Format(strSQLQuery, 12 * DBValueToCLRConverter.ToInt(_ui.spLastNo.Text, 0));
                            break;
                    }
                }
            }
            else if (strbtnOperator == "BETWEEN")
            {
                strSQLQuery = strSQLQuery + strbtnOperator + " ";
                if (strlblDataType == "DATE" || strlblDataType == "DATETIME")
                {
                    if (!isRunningAtParent)
                    {
                        // Both bounds are written with the pattern dd/MMM/yyyy. MMM produces the
                        // month abbreviation of the current culture.
                        strSQLQuery = strSQLQuery + "convert(datetime,'" + _ui.dtValue1.DateTime.ToString("dd/MMM/yyyy") + "',112) AND ";
                        strSQLQuery = strSQLQuery + "convert(datetime,'" + _ui.dtValue2.DateTime.ToString("dd/MMM/yyyy") + "',112) ";
                    }
                    else if (isRunningAtParent)
                    {
                        strSQLQuery = strSQLQuery + "TO_DATE('" + _ui.dtValue1.DateTime.ToString("dd/MMM/yyyy") + "') AND ";
                        strSQLQuery = strSQLQuery + "TO_DATE('" + _ui.dtValue2.DateTime.ToString("dd/MMM/yyyy") + "')  ";
                    }
                }
                else if (strlblDataType == "NUMERIC" || strlblDataType == "INT")
                {
                    // NUMERIC and INT values are written as typed, e.g. "Amount BETWEEN 10 AND 20
                    // ".
                    strSQLQuery = strSQLQuery + _ui.txtValue1.Text.Trim() + " AND ";
                    strSQLQuery = strSQLQuery + _ui.txtValue2.Text.Trim() + " ";
                }
                else if (strlblDataType.Contains("CHAR"))
                {
                    // Character types are quoted with embedded single quotes doubled, so O'Neil
                    // becomes 'O''Neil'.
                    strSQLQuery = strSQLQuery + "'" + _ui.txtValue1.Text.Trim().Replace("'", "''") + "' AND ";
                    strSQLQuery = strSQLQuery + "'" + _ui.txtValue2.Text.Trim().Replace("'", "''") + "' ";
                }
                else
                {
                    strSQLQuery = strSQLQuery + _ui.txtValue1.Text.Trim() + " AND ";
                    strSQLQuery = strSQLQuery + _ui.txtValue2.Text.Trim() + " ";
                }
            }
            else if (strbtnOperator == "IN" || strbtnOperator == "NOT IN")
            {
                strSQLQuery = strSQLQuery + strbtnOperator + " ";
                if (strlblDataType == "DATE" || strlblDataType == "DATETIME")
                {
                    if (!isRunningAtParent)
                    {
                        // For IN and NOT IN on dates, only the first date is used, wrapped in
                        // parentheses.
                        strSQLQuery = strSQLQuery + "(convert(datetime,'" + _ui.dtValue1.DateTime.ToString("dd/MMM/yyyy") + "',112))  ";
                    }
                    else if (isRunningAtParent)
                    {
                        strSQLQuery = strSQLQuery + "TO_DATE('" + _ui.dtValue1.DateTime.ToString("dd/MMM/yyyy") + "')  ";
                    }
                }
                else if (strlblDataType == "NUMERIC" || strlblDataType == "INT")
                {
                    // Numbers go into the parentheses as typed, so "1,2,3" gives "(1,2,3) ".
                    strSQLQuery = strSQLQuery + "(" + _ui.txtValue1.Text.Trim() + ") ";
                }
                else if (strlblDataType.Contains("CHAR"))
                {
                    // Quotes are doubled first, then each comma becomes ',', so "a,b" gives
                    // ('a','b'). Spaces after commas are kept inside the values: "a, b" gives
                    // ('a',' b').
                    strSQLQuery = strSQLQuery + "('" + _ui.txtValue1.Text.Trim().Replace("'", "''").Replace(",", "','") + "') ";
                }
                else
                {
                    strSQLQuery = strSQLQuery + "(" + _ui.txtValue1.Text.Trim() + ") ";
                }
            }
            else
            {
                // All remaining operators (=, <>, >, >=, <, <=, LIKE) write the operator and then
                // the first value. LIKE wildcards must be typed by the user, so "Name LIKE 'A%' "
                // needs A% in the box.
                strSQLQuery = strSQLQuery + strbtnOperator + " ";

                if (strlblDataType == "DATE" || strlblDataType == "DATETIME")
                {
                    if (!isRunningAtParent)
                    {
                        strSQLQuery = strSQLQuery + "convert(datetime,'" + _ui.dtValue1.DateTime.ToString("dd/MMM/yyyy") + "',112)  ";
                    }
                    else if (isRunningAtParent)
                    {
                        strSQLQuery = strSQLQuery + "TO_DATE('" + _ui.dtValue1.DateTime.ToString("dd/MMM/yyyy") + "')  ";
                    }
                }
                else if (strlblDataType == "NUMERIC" || strlblDataType == "INT")
                {
                    strSQLQuery = strSQLQuery + _ui.txtValue1.Text.Trim() + " ";
                }
                else if (strlblDataType.Contains("CHAR"))
                {
                    strSQLQuery = strSQLQuery + "'" + _ui.txtValue1.Text.Trim().Replace("'", "''") + "' ";
                }
                else
                {
                    strSQLQuery = strSQLQuery + _ui.txtValue1.Text.Trim() + " ";
                }
            }
            // Every fragment ends with a trailing space.
            return strSQLQuery;
        }
    }
}
