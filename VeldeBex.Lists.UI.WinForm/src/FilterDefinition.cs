/*
 * Lets the user edit the detail rows of a filter set in a grid, each row holding a join operator,
 * a field, an operator and one or two expression values. The constructor subscribes to the
 * presentation model's DataBindingChanged; both that event and ViewPart_Showing rebind the grid to
 * the model's ListFiltersBindingsource and refill the field and AND/OR drop-downs. Each time the
 * current cell moves, the row's operator choices, column editability and expression editors or
 * formats are recomputed from the field's data type as the model reports it. OK saves through the
 * model and closes the view; Cancel and Escape close it without saving. Closing unsubscribes from
 * and disposes the model.
 */
using C1.Win.C1FlexGrid;

using VeldeBex.EventBroker;
using VeldeBex.Lists.UI.WinForm.Presentation;
using VeldeBex.Types.Lists;
using static VeldeBex.Types.Lists.ListsCollections;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VeldeBex.Lists.UI.WinForm
{
    public partial class FilterDefinition : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        /// <summary>
        /// Supplies the binding source, field metadata and the save, add and remove operations;
        /// UnbindFromPresentationModel sets it to null when the view closes.
        /// </summary>
        private FilterDefinitionPresentation _pmodel;
        private List<string> _operators = new List<string>();
        private FilterSetDetailDataTable _filterExpression;

        public FilterDefinition(FilterDefinitionPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;
            BindToPresentationModel();
            flxListFilter.AfterRowColChange += flxListFilter_AfterRowColChange;
        }

        private void BindToPresentationModel()
        {
            // With a null model no subscription is made, so DataBindingChanged never triggers a
            // bind.
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // The handler is removed before the model is disposed, so a late DataBindingChanged
            // cannot reach a closing view; this view owns the model and disposes it.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Runs on every showing and every DataBindingChanged, so old bindings are cleared
            // first rather than stacked.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            flxListFilter.SetDataBinding(_pmodel.ListFiltersBindingsource, "");

            // Sorting is off so grid row order stays that of the binding source, which matters
            // because the first data row is treated differently in AfterRowColChange.
            flxListFilter.AllowSorting = AllowSortingEnum.None;
            flxListFilter.Cols["FieldName"].ComboList = GetFieldListInComboListFormat();
            flxListFilter.Cols["LogicalOperator"].ComboList = "AND|OR";
        }

        /// <summary>
        /// Joins the model's field names into FlexGrid ComboList format: fields A, B, C build
        /// "A|B|C|" and the trailing pipe is trimmed to "A|B|C"; an empty list yields "".
        /// </summary>
        private string GetFieldListInComboListFormat()
        {
            List<string> fieldList = _pmodel.GetFieldList();
            string fieldListInComboListFormat = "";

            foreach (string s in fieldList)
                fieldListInComboListFormat = fieldListInComboListFormat + s + "|";

            if (fieldListInComboListFormat.EndsWith("|"))
                fieldListInComboListFormat = fieldListInComboListFormat.TrimEnd('|');

            return fieldListInComboListFormat;
        }

        /// <summary>
        /// Same joining applied to GetApplicableOperatorsForCurrentField; AfterRowColChange calls
        /// it before UpdateFieldDataType runs for the new row.
        /// </summary>
        private string GetApplicableOperatorListInComboListFormat()
        {
            List<string> fieldList = _pmodel.GetApplicableOperatorsForCurrentField();
            string fieldListInComboListFormat = "";

            foreach (string s in fieldList)
                fieldListInComboListFormat = fieldListInComboListFormat + s + "|";

            if (fieldListInComboListFormat.EndsWith("|"))
                fieldListInComboListFormat = fieldListInComboListFormat.TrimEnd('|');

            return fieldListInComboListFormat;
        }

        /// <summary>
        /// The picker is set on one cell's own style through StyleNew, so other rows in the same
        /// column keep their editors.
        /// </summary>
        private void BuildDateCell(string columnName, int rowIndex)
        {
            CellRange range;
            DateTimePicker dtPicker = new System.Windows.Forms.DateTimePicker();

            dtPicker.Format = DateTimePickerFormat.Custom;
            dtPicker.CustomFormat = AppContext.ShortDateTimeFormat.Length > 0 ? AppContext.ShortDateTimeFormat : AppContext.ShortDateTimeFormat;

            range = flxListFilter.GetCellRange(rowIndex, flxListFilter.Cols[columnName].Index);

            range.StyleNew.Editor = dtPicker;
        }

        /// <summary>
        /// Type names are compared case-insensitively: any name containing "char" maps to string,
        /// bool or bit to bool, decimal to two decimals, numeric to three (1234.5678 with
        /// "########.###" shows 1234.568), int to an integer format. The loop runs once per table
        /// row, each time adding a style named "dataType" plus rowIndex and applying it to that
        /// row's Expr1 cell; an iterated row whose Operator is "Within last n days" also selects
        /// the integer format.
        /// </summary>
        private void SetExpressionFormat(string dataType, int rowIndex)
        {
            FilterSetDetailDataTable dt;

            dt = (FilterSetDetailDataTable)_pmodel.ListFiltersBindingsource.DataSource;

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                CellStyle cs = flxListFilter.Styles.Add("dataType" + rowIndex);

                if (dataType.ToLower().Equals("varchar") || dataType.ToLower().Contains("char"))
                {
                    cs.DataType = typeof(string);
                    cs.Format = "string";
                }
                else if (dataType.ToLower().Equals("bool") || dataType.ToLower().Equals("bit"))
                {
                    cs.DataType = typeof(bool);
                    cs.Format = "bool";
                }
                else if (dataType.ToLower().Equals("decimal"))
                {
                    cs.DataType = typeof(decimal);
                    cs.Format = "########.##";
                }
                else if (dataType.ToLower().Equals("numeric"))
                {
                    cs.DataType = typeof(decimal);
                    cs.Format = "########.###";
                }
                else if (dataType.ToLower().Equals("int") || dr["Operator"].ToString() == "Within last n days")
                {
                    cs.DataType = typeof(int);
                    cs.Format = "######";
                }

                CellRange range = flxListFilter.GetCellRange(rowIndex, flxListFilter.Cols["Expr1"].Index);
                range.Style = flxListFilter.Styles["dataType" + rowIndex];
            }
        }

        public override bool IsDirty
        {
            get
            {
                // Dirty state comes wholly from the model.
                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        protected override void ViewPart_Showing()
        {
            // Binding happens on each showing rather than in the constructor, so the grid reflects
            // the model's current binding source.
            SetDataBinding();
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so it closes the view under the same
            // exception policy.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                // A true result from the "WinFormUIPolicy" policy means rethrow; the bare throw
                // keeps the original stack trace.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Refills the Operator combo each time editing starts; the Operator column's editor must
        /// be a ComboBox, since cb is used without a null check.
        /// </summary>
        private void flxListFilter_SetupEditor(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

            if (flxListFilter.Cols[e.Col].Name == "Operator")
            {
                System.Windows.Forms.ComboBox cb = (System.Windows.Forms.ComboBox)(flxListFilter.Editor as System.Windows.Forms.ComboBox);
                cb.Items.Clear();

                List<string> fieldList = _pmodel.GetApplicableOperatorsForCurrentField();
                foreach (string s in fieldList)
                    cb.Items.Add(s);
            }
        }

        private void flxListFilter_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            string dataType = "";
            CellRange newRange = e.NewRange;
            CellRange oldRange = e.OldRange;
            int currentRow = newRange.r1;
            int prevCurrentRow = oldRange.r1;
            string fieldname;

            // A negative row means no current cell; fixed header rows are skipped next.
            if (currentRow < 0)
                return;

            if (currentRow < flxListFilter.Rows.Fixed)
                return;

            // AllowEditing is column-wide, so it is recomputed on every move: locked when the
            // first data row is current, unlocked for any later row.
            if (currentRow == flxListFilter.Rows.Fixed)
                flxListFilter.Cols["LogicalOperator"].AllowEditing = false;
            else
            {
                flxListFilter.Cols["LogicalOperator"].AllowEditing = true;
                flxListFilter.Cols["LogicalOperator"].Selected = true;
                flxListFilter.Cols["LogicalOperator"].UserData = "AND";
            }

            // An empty operator or one containing "empty" locks both expressions; otherwise only
            // Expr1 opens, and Expr2 opens only for a date "between" below.
            if (flxListFilter[currentRow, "Operator"].ToString().Trim().Equals("") ||
                flxListFilter[currentRow, "Operator"].ToString().ToLower().Trim().Contains("empty"))
            {
                flxListFilter.Cols["Expr1"].AllowEditing = false;
                flxListFilter.Cols["Expr2"].AllowEditing = false;
            }
            else
            {
                flxListFilter.Cols["Expr1"].AllowEditing = true;
                flxListFilter.Cols["Expr2"].AllowEditing = false;
            }

            // The operator choices are set on this row's Operator cell only, leaving other rows'
            // lists intact.
            flxListFilter.GetCellRange(currentRow, flxListFilter.Cols["Operator"].Index).StyleNew.ComboList = GetApplicableOperatorListInComboListFormat();

            fieldname = flxListFilter[currentRow, "FieldName"].ToString();

            // With no field chosen, dataType stays "" and no editor or format change is made.
            if (!string.IsNullOrEmpty(fieldname))
            {
                dataType = _pmodel.GetFieldDataType(fieldname);

                _pmodel.UpdateFieldDataType(dataType);
            }

            if (!string.IsNullOrEmpty(dataType))
            {
                // Example: a DATETIME field with "between" gets pickers on Expr1 and Expr2 and
                // Expr2 becomes editable; with ">" only Expr1 gets a picker. Operators are
                // lower-cased here, but "Within last n days" is matched case-sensitively and gets
                // a numeric format instead of a picker.
                if (dataType.ToUpper() == "DATE" || dataType.ToUpper() == "DATETIME")
                {
                    if (flxListFilter[currentRow, "Operator"].ToString().ToLower().Equals("between") ||
                        flxListFilter[currentRow, "Operator"].ToString().ToLower().Equals("=") ||
                        flxListFilter[currentRow, "Operator"].ToString().ToLower().Equals("!=") ||
                        flxListFilter[currentRow, "Operator"].ToString().ToLower().Equals(">") ||
                        flxListFilter[currentRow, "Operator"].ToString().ToLower().Equals("<"))
                    {
                        BuildDateCell("Expr1", currentRow);
                    }

                    if (flxListFilter[currentRow, "Operator"].ToString().ToLower().Equals("between"))
                    {
                        BuildDateCell("Expr2", currentRow);
                        flxListFilter.Cols["Expr2"].AllowEditing = true;
                    }

                    if (flxListFilter[currentRow, "Operator"].ToString().Equals("Within last n days"))
                    {
                        SetExpressionFormat(dataType, currentRow);
                    }
                }
                else
                    SetExpressionFormat(dataType, currentRow);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Save runs before RemoveView, so if Save throws the view stays open with the
                // edits intact.
                _pmodel.Save();
                HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
              

        private void btnAddFilterSet_Click(object sender, EventArgs e)
        {
            try
            {
                // The new detail row comes from the model; the grid shows it through the binding
                // source.
                _pmodel.AddFilterSetDetail();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnRemoveFilterSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Which detail is removed is decided by the model, not by the grid's selection
                // here.
                _pmodel.RemoveFilterSetDetail();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
    }
}
