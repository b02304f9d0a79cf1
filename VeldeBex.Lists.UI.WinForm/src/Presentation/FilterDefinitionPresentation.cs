/*
 * Edits the filter rows of one filter set in the current list configuration. The constructor
 * resolves the model from the Unity container by name and copies the rows whose SetId matches into
 * a private FilterSetDetailDataTable, which it binds to ListFiltersBindingsource. Adding and
 * removing rows keeps the first remaining row's LogicalOperator blank, and adding also fills blank
 * operators in later rows with OR. The operators offered for a row depend on the DataType that the
 * model's ListDetail gives for that row's field name. Edits stay in the copy until Save passes it
 * back to the model, and moving the current row raises SelectedListPrefFilterId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using C1.Win.C1FlexGrid;

using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using VeldeBex.Types.Lists;
using static VeldeBex.Types.Lists.ListsCollections;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VeldeBex.Lists.UI.WinForm.Presentation
{
    public class FilterDefinitionPresentation : PresentationModelBase
    {
        private IListConfig _listConfig;

        private BindingSource _listFiltersBindingSource;

        /// <summary>
        /// A separate table: edits made through the binding source change this copy, not the
        /// model's FilterSetDetail, until Save hands it over.
        /// </summary>
        private FilterSetDetailDataTable _filterSetDetail;

        private List<string> _stringOperators;
        private List<string> _charOperators;
        private List<string> _dateTimeOperators;
        private List<string> _numberOperators;

        private UserAction _lastAction = null;

        private string _fieldName = "";
        private string _logicalOperator = "";   // This can be AND or OR only
        /// <summary>
        /// A value of zero or less loads no rows, so the set starts empty.
        /// </summary>
        private int _setId = 0;
        private int _selectedListPrefFilterId = 0;
        /// <summary>
        /// Highest ListPrefFilterId seen so far, seeded from the loaded rows; each add raises it,
        /// so new rows get ids above all loaded ones.
        /// </summary>
        private int _maxSetDetailId = 0;



        #region Constructors


        public FilterDefinitionPresentation(int setId)
        {
            // The model is resolved by name rather than passed in, so an instance must already be
            // registered under this name before construction.
            _listConfig = Unity.Instance.Resolve<IListConfig>("CurrentListConfigModelInstance");
            _setId = setId;

            // The binding source is created and its events are hooked before BindToDomainModels
            // assigns its DataSource.
            _listFiltersBindingSource = new BindingSource();

            _listFiltersBindingSource.CurrentChanged += new EventHandler(_listFilters_CurrentChanged);
            _listFiltersBindingSource.ListChanged += new ListChangedEventHandler(_listFiltersBindingSource_ListChanged);
            DisplayName = "List Configuration";


            // create binding to domain lists.
            BindToDomainModels();

            // GetApplicableOperatorsForCurrentField returns these lists themselves, not copies, so
            // a caller that changes a returned list changes it for later calls too.
            PopulateOperators();
        }


        #endregion


        protected override void OnDispose()
        {
            _listFiltersBindingSource.CurrentChanged -= new EventHandler(_listFilters_CurrentChanged);
            // After disposal the binding source is null, so members that read its Current can no
            // longer be used.
            _listFiltersBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource ListFiltersBindingsource
        {
            get { return _listFiltersBindingSource; }
        }


        #region Public methods

        public override bool IsDirty
        {
            // Reflects only the model's flag; edits held in the private copy are not passed to the
            // model until Save.
            get { return _listConfig.IsDirty; }
            protected set { base.IsDirty = value; }
        }


        /// <summary>
        /// Returns the Max Id of List Prefs FilterId.
        /// </summary>
        public int AddFilterSetDetail()
        {
            // Counts the rows that are not deleted, so the first live row can be told apart from
            // the rest.
            int cnt = 0;
            FilterSetDetailRow rowFilterSetDetail = _filterSetDetail.NewFilterSetDetailRow();
            rowFilterSetDetail.SetId = _setId;
            // New rows always join with AND; the row's own LogicalOperator starts blank and is
            // settled by the loop below.
            rowFilterSetDetail.SetJoinOperator = "AND";
            rowFilterSetDetail.LogicalOperator = "";
            rowFilterSetDetail.Expr1 = "";
            rowFilterSetDetail.Expr2 = "";
            rowFilterSetDetail.ListId = _listConfig.Id;
            // Pre-increment: yields one more than the highest id so far, so 1 for an empty set.
            rowFilterSetDetail.ListPrefFilterId = ++_maxSetDetailId;
            rowFilterSetDetail.FieldName = "";
            // Added at the end of the table, so the loop below sees the new row last.
            _filterSetDetail.AddFilterSetDetailRow(rowFilterSetDetail);

            // Need to iterate through the rows and ensure that the logical operators are changed to blank or OR.
            foreach (DataRow r in _filterSetDetail.Rows)
            {
                // Skipping deleted rows matters because reading a field of a row marked Deleted
                // throws DeletedRowInaccessibleException.
                if (r.RowState != DataRowState.Deleted)
                {
                    cnt++;
                    if (cnt == 1)
                    {
                        // For example, with rows whose operators are "", "AND" and a newly added
                        // "", the result is "", "AND", "OR": the first stays blank, a set value is
                        // kept and the blank becomes OR.
                        r["LogicalOperator"] = "";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(r["LogicalOperator"].ToString()))
                            r["LogicalOperator"] = "OR";
                        else
                            r["LogicalOperator"] = r["LogicalOperator"].ToString();
                    }
                }
            }
            // Commits every row to Unchanged and drops for good any rows still marked Deleted by
            // an earlier RemoveFilterSetDetail.
            _filterSetDetail.AcceptChanges();

            // Returns the id that was just given to the new row.
            return _maxSetDetailId;
        }


        public void RemoveFilterSetDetail()
        {
            int cnt = 0;

            // Does nothing when no row is current.
            if (_listFiltersBindingSource.Current == null)
                return;

            FilterSetDetailRow row = (FilterSetDetailRow)((DataRowView)_listFiltersBindingSource.Current).Row;
            // Committing first makes even a just-added row Unchanged, so Delete marks it Deleted
            // and leaves it in Rows instead of removing it outright; Save then passes that
            // deletion on.
            _filterSetDetail.AcceptChanges();
            row.Delete();

            // Need to iterate through the rows and ensure that the first logical operator is blank.
            foreach (DataRow r in _filterSetDetail.Rows)
            {
                if (r.RowState != DataRowState.Deleted)
                {
                    // Deleted rows, including the one just removed, are skipped, so cnt reaches 1
                    // at the first live row.
                    cnt++;
                    if (cnt == 1)
                    {
                        // For example, removing the first of rows "", "OR", "AND" leaves "OR",
                        // "AND", and the first becomes "". Blank operators in later rows are not
                        // changed to OR here.
                        r["LogicalOperator"] = "";
                    }
                    else
                    {
                        r["LogicalOperator"] = r["LogicalOperator"].ToString();
                    }
                }
            }
        }


        /// <summary>
        /// Returns one entry per ListDetail row, in table order, including any duplicate names.
        /// </summary>
        public List<string> GetFieldList()
        {
            List<string> fieldList = new List<string>();

            foreach (ListDetailRow row in _listConfig.ListDetail.Rows)
                fieldList.Add(row.FieldName);

            return fieldList;
        }


        public string GetFieldDataType(string fieldName)
        {
            // Single quotes are doubled so that a name such as Cust'Name stays one string literal
            // in the Select filter, and a null name is treated as empty.
            ListDetailRow[] r = (ListDetailRow[])_listConfig.ListDetail.Select(@"FieldName = '" + (fieldName ?? "").Replace("'", "''") + "'");
            // Throws when no row matches; when several rows match, the first row's type is
            // returned.
            if (r.Length == 0)
                throw new BLLException(string.Format("Invalid fieldName {0} supplied.", fieldName));


            return r[0].DataType;
        }


        public void UpdateFieldDataType(string dataType)
        {
            // There is no null check here, so a current row must exist before this is called.
            FilterSetDetailRow row = (FilterSetDetailRow)((DataRowView)_listFiltersBindingSource.Current).Row;
            row.DataType = dataType;
        }


        public List<string> GetAllOperators()
        {
            // Builds a new list on each call, holding every operator that appears in any of the
            // per-type lists.
            List<string> ops = new List<string>();
            ops.Add("=");
            ops.Add("!=");
            ops.Add("<");
            ops.Add(">");
            ops.Add("Like");
            ops.Add("Not Like");
            ops.Add("Is Empty");
            ops.Add("Is Not Empty");
            ops.Add("Between");
            ops.Add("Within last n days");
            return ops;
        }


        public List<string> GetApplicableOperatorsForCurrentField()
        {
            string dataType = "";
            List<string> ops = new List<string>();
            // With no current row, an empty list is returned rather than a default set.
            if (_listFiltersBindingSource.Current == null)
                return ops;

            FilterSetDetailRow row = (FilterSetDetailRow)((DataRowView)_listFiltersBindingSource.Current).Row;
            ListDetailRow[] r = (ListDetailRow[])_listConfig.ListDetail.Select(@"FieldName = '" + (row.FieldName ?? "").Replace("'", "''") + "'");
            // An unknown field leaves dataType as "", which falls through to the string operators
            // below.
            if (r.Length != 0)
                dataType = r[0].DataType;

            // Matching ignores case through ToLower, so "DateTime" and "DATE" both pick the date
            // list, while a type such as "int" gets the string list.
            if (dataType.ToLower() == "char")
            {
                return _charOperators;
            }
            else if (dataType.ToLower() == "varchar")
            {
                return _stringOperators;
            }
            else if (dataType.ToLower() == "datetime" || dataType.ToLower() == "date")
            {
                return _dateTimeOperators;
            }
            else if (dataType.ToLower() == "number")
            {
                return _numberOperators;
            }

            // if you get here the DataType is not recognized so return the string operators.
            return _stringOperators;
        }



        public void Save()
        {
            // Rows.Count includes rows marked Deleted, so a set emptied by RemoveFilterSetDetail
            // is still sent; a copy that never had rows is not.
            if (_filterSetDetail.Rows.Count > 0)
                _listConfig.UpdateFilterSetDetail(_setId, _filterSetDetail);
        }


        #endregion


        #region Bind/Unbind models


        protected override void BindToDomainModels()
        {

            if (_listConfig == null)
                return;

            // A new table is built on each bind, so rows from earlier binds do not carry over.
            _filterSetDetail = new FilterSetDetailDataTable();

            if (_setId > 0)
            {
                // The RowFilter stays on the model table's shared DefaultView after this call, so
                // anything else reading that view sees only this set.
                _listConfig.FilterSetDetail.DefaultView.RowFilter = "SetId = " + _setId;
                // ToTable copies only the rows that pass the filter, and Merge loads that copy
                // into the empty table, which has the same schema.
                _filterSetDetail.Merge(_listConfig.FilterSetDetail.DefaultView.ToTable());
                // A null or DBNull id counts as 0, so ids 3, 7 and null leave the maximum at 7.
                foreach (DataRow r in _filterSetDetail.Rows)
                    _maxSetDetailId = Math.Max(_maxSetDetailId, DBValueToCLRConverter.ToInt(r["ListPrefFilterId"], 0));
            }

            _filterSetDetail.AddTableProperty(ExtendedTableProperties.EditOnRequestOff, true);

            // These columns hold keys and types that are set in code, so they are hidden from the
            // grid.
            _filterSetDetail.SetIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _filterSetDetail.ListIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _filterSetDetail.ListPrefFilterIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _filterSetDetail.SetJoinOperatorColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _filterSetDetail.DataTypeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _filterSetDetail.LogicalOperatorColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Logical Operator");
            _filterSetDetail.FieldNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Field Name");
            _filterSetDetail.OperatorColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Operator");
            _filterSetDetail.Expr1Column.AddColumnProperty(ExtendedColumnProperties.Caption, "Expression 1");
            _filterSetDetail.Expr2Column.AddColumnProperty(ExtendedColumnProperties.Caption, "Expression 2");

            // The five visible columns at 20 percent each add up to 100.
            _filterSetDetail.LogicalOperatorColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _filterSetDetail.FieldNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _filterSetDetail.OperatorColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _filterSetDetail.Expr1Column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _filterSetDetail.Expr2Column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            // Reorders the columns so a bound grid lists them as logical operator, field, operator
            // and the two expressions.
            _filterSetDetail.LogicalOperatorColumn.SetOrdinal(0);
            _filterSetDetail.FieldNameColumn.SetOrdinal(1);
            _filterSetDetail.OperatorColumn.SetOrdinal(2);
            _filterSetDetail.Expr1Column.SetOrdinal(3);
            _filterSetDetail.Expr2Column.SetOrdinal(4);

            // Bound last, so the grid receives a table with all of its properties and column order
            // already set.
            ListFiltersBindingsource.DataSource = _filterSetDetail;
        }


        protected override void UnbindFromDomainModels()
        {
            if (_listConfig == null)
                return;
            // Disposes the model that the constructor resolved from the container.
            _listConfig.Dispose();
            _listConfig = null;

        }


 
        #endregion



        private void _listFilters_CurrentChanged(object sender, EventArgs e)
        {

            if (_listFiltersBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_listFiltersBindingSource.Current).Row;
                // A null ListPrefFilterId becomes 0, the same value used when no row is current.
                _selectedListPrefFilterId = DBValueToCLRConverter.ToInt(row["ListPrefFilterId"], 0);
            }
            else
            {
                _selectedListPrefFilterId = 0;
            } 
            OnPropertyChanged("SelectedListPrefFilterId");
         }


        private void _listFiltersBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (_listFiltersBindingSource.Current == null)
                    return;

                FilterSetDetailRow row = (FilterSetDetailRow)((DataRowView)_listFiltersBindingSource.Current).Row;
                if (string.IsNullOrEmpty(row.FieldName))               
                {
                }
            }
        }


        private void PopulateOperators()
        {
            // Char fields get no Like operators, string fields add Like and Not Like, date fields
            // add comparisons, Between and a day range, and numbers get comparisons and Between
            // but no emptiness tests.
            _charOperators = new List<string>();
            _charOperators.Add("=");
            _charOperators.Add("!=");
            _charOperators.Add("Is Empty");
            _charOperators.Add("Is Not Empty");

            _stringOperators = new List<string>();
            _stringOperators.Add("=");
            _stringOperators.Add("!=");
            _stringOperators.Add("Like");
            _stringOperators.Add("Not Like");
            _stringOperators.Add("Is Empty");
            _stringOperators.Add("Is Not Empty");

            _dateTimeOperators = new List<string>();
            _dateTimeOperators.Add("=");
            _dateTimeOperators.Add("!=");
            _dateTimeOperators.Add("<");
            _dateTimeOperators.Add(">");
            _dateTimeOperators.Add("Between");
            _dateTimeOperators.Add("Within last n days");
            _dateTimeOperators.Add("Is Empty");
            _dateTimeOperators.Add("Is Not Empty");

            _numberOperators = new List<string>();
            _numberOperators.Add("=");
            _numberOperators.Add("!=");
            _numberOperators.Add("<");
            _numberOperators.Add(">");
            _numberOperators.Add("Between");
        }


    }




}
