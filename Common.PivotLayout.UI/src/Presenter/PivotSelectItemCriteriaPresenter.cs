/*
 * Drives an item-criteria editing control: it creates the control, fills its header text boxes and
 * binds its detail grid from the IItemCriteria model passed in, and turns clicks into model calls.
 * Each lookup editor in the grid either opens a single-selection lookup dialog (the Plus button)
 * or clears the value (any other button), then redraws the focused grid row. Section, department,
 * article and barcode lookups are narrowed by names read from the focused row. The helpers share
 * _currentItemDetailRow, which each one resets to the focused row before handing it to the model.
 * OK copies the header text into the model, saves it and closes the form, and every handler passes
 * exceptions to the WinFormUIPolicy exception policy.
 */
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms.CompositeUI;
using System.ComponentModel;
using Common.Types.Analytics;
using Microsoft.Practices.Unity;
using Common.Lookups.Business;
using System.Data;
using static Common.Types.Analytics.PivotReportManagerCollection;

namespace Common.PivotLayout.UI.Presenter
{
    /// <summary>
    /// Presenter whose UI property holds the xctlPivotSelectItemCriteria control; the model is a
    /// reference passed in by the caller, so edits made here are visible through the caller's
    /// reference after the form closes.
    /// </summary>
    public class PivotSelectItemCriteriaPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        #region Section ============================ PrivateVariables 

        /// <summary>
        /// Typed reference to the control the constructor creates, kept so the handlers can reach
        /// its named controls and grid.
        /// </summary>
        private xctlPivotSelectItemCriteria _ui;
        private IPivotLayout _pivotLayoutModel;
        /// <summary>
        /// Holds the header name, description and the detail table; every edit, delete and the save
        /// go through it.
        /// </summary>
        private IItemCriteria _itemCriteriaModel;
        /// <summary>
        /// Scratch reference to the grid row being edited; every lookup and remove helper
        /// overwrites it with the focused row, so its value only lasts for one click.
        /// </summary>
        private DataRow _currentItemDetailRow = null;
        /// <summary>
        /// Name from the last chosen lookup row at each level; set only on a selection and left as
        /// it was when a dialog is cancelled.
        /// </summary>
        private string _divisionName = null;
        private string _sectionName = null;
        private string _departmentName = null;
        private string _articleName = null;
        /// <summary>
        /// Rebuilt with a single row on each OK click by LoadItemCriteraHeader.
        /// </summary>
        private PivotItemCriteriaDataTable _dtItemCriteriaHeader = null;
        private PivotItemCriteriaRow _ItemCriteriaHeaderRow = null;
        /// <summary>
        /// Only tested for null: a non-null id shows the Selected column when the control opens.
        /// </summary>
        private int? _itemCriteriaId;
        #endregion Section ============================ PrivateVariables 

        #region Section ============================ PublicVariables 

        /// <summary>
        /// Read straight from the model, so it reports whatever id the model holds, including after
        /// Save.
        /// </summary>
        public int Code { get { return _itemCriteriaModel.Id; } }

        /// <summary>
        /// Pass-through to the model; the text boxes are copied into the model on OK, so a value
        /// set here before then is replaced by the text box contents.
        /// </summary>
        public string Name
        {
            get { return _itemCriteriaModel.Name; }
            set { _itemCriteriaModel.Name = value; }
        }

        public string Description
        {
            get { return _itemCriteriaModel.Description; }
            set { _itemCriteriaModel.Description = value; }
        }        

        #endregion Section ============================ PublicVariables 
        /// <summary>
        /// Builds the control, attaches the handlers, then loads the header and detail from the
        /// model, and finally sets the Selected column's visibility from itemCriteriaId.
        /// </summary>
        public PivotSelectItemCriteriaPresenter(int? itemCriteriaId, IItemCriteria itemCriteriaModel) : base()
        {
            // UI is the base-class property; the cast below keeps a typed reference to the same
            // instance.
            UI = new xctlPivotSelectItemCriteria();
            _ui = (xctlPivotSelectItemCriteria)(UI);

            // Resolved through the Unity container held by VeldeBex.Unity.Instance rather than
            // passed in like the item criteria model.
            _pivotLayoutModel = VeldeBex.Unity.Instance.Resolve<IPivotLayout>();            
            _itemCriteriaModel = itemCriteriaModel;

            _itemCriteriaId = itemCriteriaId;

            // Escape on the control closes the form like Cancel; neither path saves.
            _ui.btnCancel.Click += new System.EventHandler(btnCancel_Click);
            _ui.btnOk.Click += new System.EventHandler(btnOk_Click);
            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);

            _ui.btnAddItemCritera.Click += new System.EventHandler(btnAddItemCritera_Click);
            _ui.btnItemDeleteCriteria.Click += new System.EventHandler(btnItemDeleteCriteria_Click);
            _ui.btnMarkAll.Click += new System.EventHandler(btnMarkAll_Click);
            _ui.btnUnMarkAll.Click += new System.EventHandler(btnUnMarkAll_Click);
            
            // Each repository button editor gets its own handler, which picks lookup or clear by
            // the kind of button pressed.
            _ui.repositoryItembtnDivisionEdit.ButtonClick += new ButtonPressedEventHandler(repositoryItembtnDivisionEdit_ButtonClick);
            _ui.repositoryItemBtnSectionName.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnSectionName_ButtonClick);
            _ui.repositoryItemBtnDepartmentEdit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnDepartmentEdit_ButtonClick);
            _ui.repositoryItemBtnArticleEdit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnArticleEdit_ButtonClick);
            _ui.repositoryItemBtnCat1Edit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnCat1Edit_ButtonClick);
            _ui.repositoryItemBtnCat2Edit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnCat2Edit_ButtonClick);
            _ui.repositoryItemBtnCat3Edit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnCat3Edit_ButtonClick);
            _ui.repositoryItemBtnCat4Edit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnCat4Edit_ButtonClick);
            _ui.repositoryItemBtnCat5Edit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnCat5Edit_ButtonClick);
            _ui.repositoryItemBtnCat6.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnCat6_ButtonClick);
            _ui.repositoryItemBtnItemIdEdit.ButtonClick += new ButtonPressedEventHandler(repositoryItemBtnItemIdEdit_ButtonClick);
            
            // Header text boxes first, then the detail grid binding; both read the model as it was
            // passed in.
            LoadCriteraHeader();
            LoadItemCriteraDetail();

            // For example, opening with an id of 7 shows the Selected column at once, while
            // opening with null hides it until Delete is clicked.
            if (_itemCriteriaId != null)
            {
                _ui.colSelected.Visible = true;
            }
            else
            {
                _ui.colSelected.Visible = false;
            }
            

        }

        #region Section ============================ Event 

        /// <summary>
        /// Closes the hosting form without saving; changes already made to detail rows remain in
        /// the model object.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The named policy handles the exception; a true result asks for a rethrow, and
                // the bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Header text reaches the model before Save so the save sees the current name and
        /// description. If Save throws, the success message and close are skipped and the form
        /// stays open.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                LoadItemCriteraHeader();
                // Rebinds the header binding source to the freshly built one-row table.
                _ui.iItemCriteriaBindingSource.DataSource = _dtItemCriteriaHeader;
                _itemCriteriaModel.Save();
                WindowsHelper.ShowSaveSuccessful();
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Only Escape is handled; other keys are left alone.
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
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
        /// Adds a detail row and rebinds the grid; see NewCritera.
        /// </summary>
        private void btnAddItemCritera_Click(object sender, System.EventArgs e)
        {
            try
            {
                NewCritera();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Deletes the detail rows marked Selected; see DeleteItemCriteriaDetail.
        /// </summary>
        private void btnItemDeleteCriteria_Click(object sender, System.EventArgs e)
        {
            try
            {
                DeleteItemCriteriaDetail();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// The lookup is narrowed by the focused row's division. If the row has none, no division
        /// narrows it.
        /// </summary>
        private void repositoryItemBtnSectionName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // Plus opens the lookup; any other button kind clears the section.
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // The division name is read before RemoveSection runs, so the focused row's
                    // current division narrows the lookup; with no focused row null is passed.
                    LookupSection(FocusedRowName("DIVISIONNAME"));
                    // RefreshRow redraws the focused row so the model's change to its DataRow
                    // shows in the grid.
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveSection();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Division is the top level, so its lookup takes no narrowing names.
        /// </summary>
        private void repositoryItembtnDivisionEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // LookupDivision clears the division before the dialog opens, so cancelling
                    // leaves the division empty.
                    LookupDivision();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveDivision();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// The department lookup is narrowed by the focused row's division and section.
        /// </summary>
        private void repositoryItemBtnDepartmentEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // Both names are read before LookupDepartment clears the department, so that
                    // clearing never changes the narrowing.
                    LookupDepartment(FocusedRowName("DIVISIONNAME"), FocusedRowName("SECTIONNAME"));
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveDepartment();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// The article lookup is narrowed by the focused row's division, section and department.
        /// </summary>
        private void repositoryItemBtnArticleEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // Article lookup does not clear first, so cancelling its dialog keeps the
                    // article already on the row.
                    LookupArticleName(FocusedRowName("DIVISIONNAME"), FocusedRowName("SECTIONNAME"), FocusedRowName("DEPARTMENTNAME"));
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveArticle();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// The category handlers follow the same Plus-or-clear pattern; no category lookup is
        /// narrowed by names from the row.
        /// </summary>
        private void repositoryItemBtnCat1Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    LookupCategory1();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveCat1();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void repositoryItemBtnCat2Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    LookupCategory2();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveCat2();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void repositoryItemBtnCat3Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    LookupCategory3();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveCat3();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void repositoryItemBtnCat4Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    LookupCategory4();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveCat4();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void repositoryItemBtnCat5Edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    LookupCategory5();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveCat5();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void repositoryItemBtnCat6_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    LookupCategory6();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveCat6();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// The barcode lookup is narrowed by the focused row's division, section, department and
        /// article; a name cleared on the row no longer narrows it.
        /// </summary>
        private void repositoryItemBtnItemIdEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // All four names are read from the focused row before LookupBarcode runs its
                    // own null check on that row.
                    LookupBarcode(FocusedRowName("DIVISIONNAME"), FocusedRowName("SECTIONNAME"), FocusedRowName("DEPARTMENTNAME"), FocusedRowName("ARTICLENAME"));
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
                else
                {
                    RemoveBarcode();
                    _ui.gvItemCriteriaDetail.RefreshRow(_ui.gvItemCriteriaDetail.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Delegates unmarking to the model; the presenter changes nothing else.
        /// </summary>
        public void btnUnMarkAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                _itemCriteriaModel.UnMarkAll();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Delegates marking to the model, the counterpart of btnUnMarkAll_Click.
        /// </summary>
        public void btnMarkAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                _itemCriteriaModel.MarkAll();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }

        }

        #endregion Section ============================ Event 


        #region Section ============================ Private

        /// <summary>
        /// Clears the focused row's division first, so a cancelled dialog leaves it empty. An empty
        /// selection array means the dialog closed without a choice; otherwise only the first row
        /// is used, as single mode returns at most one.
        /// </summary>
        private void LookupDivision()
        {
            RemoveDivision();
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.DivisionLookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];            
            // The focused row is read again after the dialog closes and handed to the model with
            // the chosen lookup row.
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _divisionName = DBValueToCLRConverter.ToString(dr["DivisionName"], "");
            _itemCriteriaModel.AssignDivision(dr, _currentItemDetailRow);
        }

        /// <summary>
        /// The focused row's name in the column, which narrows the lookups of the levels below it;
        /// null when no row has focus.
        /// </summary>
        private string FocusedRowName(string columnName)
        {
            DataRow row = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            // The DataRow indexer by name raises an ArgumentException if the row's table has no
            // column of that name.
            return row == null ? null : DBValueToCLRConverter.ToString(row[columnName], "");
        }

        /// <summary>
        /// Clears the section first, so a cancelled dialog leaves it empty; divisionName may be
        /// null when no row had focus and is passed to SectionLookupReader as given.
        /// </summary>
        private void LookupSection(string divisionName)
        {
            RemoveSection();
            SectionLookupReader LookupReader = new SectionLookupReader(divisionName);
            LookupManager mgr = new LookupManager();
            mgr.Show(LookupReader, LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _sectionName = DBValueToCLRConverter.ToString(dr["SectionName"], "");
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignSection(dr, _currentItemDetailRow);
            
        }

        private void LookupDepartment(string divisionName, string sectionName)
        {
            RemoveDepartment();
            // RemoveDepartment has just set _currentItemDetailRow to the focused row, so this
            // skips the dialog when no row has focus; the model's RemoveDepartment has already
            // been called with that row.
            if (_currentItemDetailRow == null)
                return;            
            DepartmentLookupReader LookupReader = new DepartmentLookupReader(divisionName, sectionName);
            LookupManager mgr = new LookupManager();
            mgr.Show(LookupReader, LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _departmentName = DBValueToCLRConverter.ToString(dr["DepartmentName"], "");
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();

            _itemCriteriaModel.AssignDepartment(dr, _currentItemDetailRow);
   
        }

        /// <summary>
        /// Unlike division, section and department, nothing is cleared before the dialog, so
        /// cancelling keeps the row's current article.
        /// </summary>
        private void LookupArticleName(string divisionName, string sectionName, string departmentName)
        {
            ArticleLookupReader LookupReader = new ArticleLookupReader(divisionName, sectionName, departmentName);
            LookupManager mgr = new LookupManager();
            mgr.Show(LookupReader, LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _articleName = DBValueToCLRConverter.ToString(dr["ArticleName"], "");
            // The focused row is cast to the typed detail row of the bound table; a null reference
            // passes the cast unchanged.
            _currentItemDetailRow = (PivotItemCriteriaDetailRow)_ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignArticle(dr, _currentItemDetailRow);
     
        }

        /// <summary>
        /// The chosen CAT1 value is written straight into the row's CAT1 column, then AssignCat1
        /// receives both the lookup row and that same detail row.
        /// </summary>
        private void LookupCategory1()
        {
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.Cat1LookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _currentItemDetailRow["CAT1"] = DBValueToCLRConverter.ToString(dr["CAT1"], "");
            _itemCriteriaModel.AssignCat1(dr, _currentItemDetailRow);  
        }

        /// <summary>
        /// Same flow as category 1, but every column write is left to AssignCat2.
        /// </summary>
        private void LookupCategory2()
        {                        
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.Cat2LookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];            
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignCat2(dr, _currentItemDetailRow);
        }

        /// <summary>
        /// Categories 3 to 6 and barcode set _currentItemDetailRow to the focused row first. The
        /// click does nothing when no row has focus.
        /// </summary>
        private void LookupCategory3()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            if (_currentItemDetailRow == null)
                return;
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.Cat3LookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            // The focused row is read again after the dialog, and that row, not the one checked
            // above, goes to the model.
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignCat3(dr, _currentItemDetailRow);
        }

        /// <summary>
        /// Same guard, dialog and re-read flow as category 3.
        /// </summary>
        private void LookupCategory4()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            if (_currentItemDetailRow == null)
                return;
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.Cat4LookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignCat4(dr, _currentItemDetailRow);

        }

        /// <summary>
        /// Same guard, dialog and re-read flow as category 3.
        /// </summary>
        private void LookupCategory5()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            if (_currentItemDetailRow == null)
                return;
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.Cat5LookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignCat5(dr, _currentItemDetailRow);
        }

        /// <summary>
        /// Same guard, dialog and re-read flow as category 3.
        /// </summary>
        private void LookupCategory6()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            if (_currentItemDetailRow == null)
                return;
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.Cat6LookupReader(), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignCat6(dr, _currentItemDetailRow);
        }

        /// <summary>
        /// Builds the barcode reader from the four names taken from the focused row; null or empty
        /// names are passed as given.
        /// </summary>
        private void LookupBarcode(string divisionName, string sectionName, string departmentName,string article)
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            if (_currentItemDetailRow == null)
                return;
            LookupManager mgr = new LookupManager();
            mgr.Show(new Common.Lookups.Business.BarcodeLookupReader(divisionName, sectionName, departmentName, article ), LookupSelectionModes.Single);
            if (mgr.GetSelection().Length == 0)
                return;
            DataRow dr = mgr.GetSelection()[0];
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.AssignBarcode(dr, _currentItemDetailRow);
        }

        /// <summary>
        /// Each Remove helper reads the focused row into _currentItemDetailRow and lets the model
        /// clear the matching value; with no focused row the model receives null.
        /// </summary>
        private void RemoveDivision()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveDivision(_currentItemDetailRow);
        }

        private void RemoveSection()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveSection(_currentItemDetailRow);
        }

        private void RemoveDepartment()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveDepartment(_currentItemDetailRow);
        }

        private void RemoveArticle()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveArticle(_currentItemDetailRow);
        }

        private void RemoveCat1()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveCat1(_currentItemDetailRow);
        }

        private void RemoveCat2()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveCat2(_currentItemDetailRow);
        }
        private void RemoveCat3()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveCat3(_currentItemDetailRow);
        }
        private void RemoveCat4()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveCat4(_currentItemDetailRow);
        }
        private void RemoveCat5()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveCat5(_currentItemDetailRow);
        }
        private void RemoveCat6()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveCat6(_currentItemDetailRow);
        }

        private void RemoveBarcode()
        {
            _currentItemDetailRow = _ui.gvItemCriteriaDetail.GetFocusedDataRow();
            _itemCriteriaModel.RemoveBarcode(_currentItemDetailRow);
        }
        /// <summary>
        /// Adds one detail row through the model, then rebinds the grid to the model's detail table
        /// and resizes its columns.
        /// </summary>
        private void NewCritera()
        {

            _itemCriteriaModel.AddItemCriteriaDetail();
            // Reassigning the DataSource makes the grid read the detail table as the model now
            // holds it.
            _ui.pivotItemCriteriaDetailDataTableBindingSource.DataSource = _itemCriteriaModel.ItemCriteriaDetail;

            _ui.gvItemCriteriaDetail.BestFitColumns();
            // Hiding Selected here means marks stay hidden until Delete is clicked again.
            _ui.colSelected.Visible = false;

        }
        /// <summary>
        /// Binds the grid and sizes its columns to the loaded content; called once from the
        /// constructor.
        /// </summary>
        private void LoadItemCriteraDetail()
        {
            _ui.pivotItemCriteriaDetailDataTableBindingSource.DataSource = _itemCriteriaModel.ItemCriteriaDetail;
            _ui.gvItemCriteriaDetail.BestFitColumns();
        }
        /// <summary>
        /// The click shows the Selected column and deletes whatever rows are already marked; if
        /// none are marked, the model receives an empty array.
        /// </summary>
        private void DeleteItemCriteriaDetail()
        {
            _ui.colSelected.Visible = true;
            // DataTable.Select with the filter Selected = 1 returns the marked rows of the model's
            // detail table, cast to the typed row array the model method takes.
            PivotItemCriteriaDetailRow[] items = (PivotItemCriteriaDetailRow[])_itemCriteriaModel.ItemCriteriaDetail.Select("Selected = 1");
            _itemCriteriaModel.DeleteItemCriteriaDetail(items);
        }

        /// <summary>
        /// Builds a new one-row header table from the two text boxes and copies the same text into
        /// the model; the new table replaces any built by an earlier OK click.
        /// </summary>
        private void LoadItemCriteraHeader()
        {
            _dtItemCriteriaHeader = new PivotItemCriteriaDataTable();
            _ItemCriteriaHeaderRow = _dtItemCriteriaHeader.NewPivotItemCriteriaRow();

            _ItemCriteriaHeaderRow.Name = _ui.txtCriteriaName.Text;
            _ItemCriteriaHeaderRow.Description = _ui.txtDescription.Text;

            // The row is added to its table only after its fields are set.
            _dtItemCriteriaHeader.AddPivotItemCriteriaRow(_ItemCriteriaHeaderRow);

            _itemCriteriaModel.Name = _ui.txtCriteriaName.Text;
            _itemCriteriaModel.Description = _ui.txtDescription.Text;
        }

        /// <summary>
        /// Fills the header text boxes from the model; LoadItemCriteraHeader is the reverse copy
        /// made on OK.
        /// </summary>
        private void LoadCriteraHeader()
        {
            _ui.txtCriteriaName.Text = _itemCriteriaModel.Name;
            _ui.txtDescription.Text = _itemCriteriaModel.Description;
        }
        #endregion Section ============================ Private
    }
}
