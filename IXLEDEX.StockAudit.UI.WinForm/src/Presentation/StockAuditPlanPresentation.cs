/*
 * Wraps one stock audit plan for data binding. Binding subscribes to the plan's PropertyChanged
 * and points the assortment binding source at its Assortments table; Get reloads the plan and
 * points that source at the table again. The level names and AssortmentCriteria are worked out
 * from the assortment rows through Values on every read, with nothing cached. Disposing unbinds,
 * disposes the plan and clears the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation of one stock audit plan (shown read-only): its name, its assortment rows and,
    /// per hierarchy level and category, the distinct values the assortment covers.
    /// </summary>
    public class StockAuditPlanPresentation : PresentationModelBase
    {
        private IStockAuditPlan _plan;
        private readonly BindingSource _assortments = new BindingSource();

        public StockAuditPlanPresentation(IStockAuditPlan plan)
        {
            _plan = plan;
            DisplayName = "Stock Audit Plan";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public string StockAuditPlanName
        {
            get { return _plan.StockAuditPlanName; }
        }

        public string DivisionName { get { return Values("Division"); } }

        public string SectionName { get { return Values("Section"); } }

        public string DepartmentName { get { return Values("Department"); } }

        public string ArticleName { get { return Values("Article"); } }

        public string Cat1 { get { return Values("CAT1"); } }

        public string Cat2 { get { return Values("CAT2"); } }

        public string Cat3 { get { return Values("CAT3"); } }

        public string Cat4 { get { return Values("CAT4"); } }

        public string Cat5 { get { return Values("CAT5"); } }

        public string Cat6 { get { return Values("CAT6"); } }

        /// <summary>The levels the assortment is chosen by, e.g. "Division: A; Section: B".</summary>
        public string AssortmentCriteria
        {
            get
            {
                List<string> parts = new List<string>();
                // Columns are visited in hierarchy order and empty ones are dropped, so Division
                // "A" and Section "B, C" give "Division: A; Section: B, C".
                foreach (string column in new[] { "Division", "Section", "Department", "Article", "CAT1", "CAT2", "CAT3", "CAT4", "CAT5", "CAT6" })
                {
                    string values = Values(column);
                    if (values.Length > 0)
                        parts.Add(column + ": " + values);
                }
                return string.Join("; ", parts.ToArray());
            }
        }

        public BindingSource AssortmentsBindingSource
        {
            get { return _assortments; }
        }

        public override bool IsDirty
        {
            // The plan decides dirtiness; once the plan is disposed and nulled, this returns
            // false.
            get { return _plan != null && _plan.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public void Get(FilterCriteria criteria)
        {
            ((ISavableBusinessObject)_plan).Get(criteria);
            // The source is set again after loading so the grid binds to the table as it stands
            // after Get, and OnDataBindingChanged tells the view to rebind.
            _assortments.DataSource = _plan.Assortments;
            OnDataBindingChanged();
        }

        /// <summary>The distinct non-empty values of a column of the assortment, comma separated.</summary>
        private string Values(string columnName)
        {
            // A missing plan, table or column gives an empty string, so levels not in the table
            // read as empty.
            if (_plan == null || _plan.Assortments == null || !_plan.Assortments.Columns.Contains(columnName))
                return string.Empty;
            List<string> values = new List<string>();
            foreach (DataRow row in _plan.Assortments.Rows)
            {
                // Deleted rows are skipped because reading a field of a deleted DataRow throws.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string value = DBValueToCLRConverter.ToString(row[columnName], "");
                // Empty values (DBNull becomes "") and repeats are dropped, keeping first-seen
                // order: rows A, B, A give "A, B".
                if (value.Length > 0 && !values.Contains(value))
                    values.Add(value);
            }
            return string.Join(", ", values.ToArray());
        }

        protected override void BindToDomainModels()
        {
            if (_plan == null)
                return;
            _plan.PropertyChanged += new PropertyChangedEventHandler(_plan_PropertyChanged);
            _assortments.DataSource = _plan.Assortments;
        }

        protected override void UnbindFromDomainModels()
        {
            if (_plan == null)
                return;
            // A new delegate removes the handler because delegates to the same method and target
            // compare equal.
            _plan.PropertyChanged -= new PropertyChangedEventHandler(_plan_PropertyChanged);
            // The presentation owns the plan, and nulling the field makes a second unbind do
            // nothing.
            _plan.Dispose();
            _plan = null;
        }

        private void _plan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Plan changes are forwarded under the same property name so bindings on this
            // presentation refresh.
            OnPropertyChanged(e.PropertyName);
        }
    }
}
