/*
 * Backs the discount edit view, forwarding most properties to the domain model and turning its
 * single-letter codes into pairs and triples of checkbox flags. Flag setters act only on true, so
 * a radio button that is being unchecked writes nothing. Changing the basis or the level raises
 * change notifications for every caption, format and visibility property derived from it. Get
 * loads a record and raises DataBindingChanged, after which the view rebuilds all its bindings.
 * The domain model's own PropertyChanged events are passed on under the same name.
 */
using System;
using System.ComponentModel;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Discount;

namespace IXLEDEX.Discount.UI.Presentation
{
    /// <summary>
    /// Presentation model of one discount for DiscountUI: basis (percentage or amount), factor,
    /// where it applies (item, memo or both), the document it applies to, its limits and the items
    /// it is blocked for.
    /// </summary>
    public class DiscountPresentation : PresentationModelBase
    {
        private IDiscountModel _discount;
        private DataTable _appliesToList;
        /// <summary>
        /// Starts empty so that ApplyCriteria never works on null.
        /// </summary>
        private string _criteria = string.Empty;

        public DiscountPresentation(IDiscountModel discount)
        {
            _discount = discount;
            DisplayName = "Discount";
            // Built once per model; the combo box always offers the same single entry.
            _appliesToList = BuildAppliesToList();
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public int Id
        {
            // Read-only; the view only displays it.
            get { return _discount.Id; }
        }

        public string Name
        {
            get { return _discount.Name; }
            set { _discount.Name = value; }
        }

        public decimal Factor
        {
            get { return _discount.Factor; }
            set { _discount.Factor = value; }
        }

        /// <summary>Percentages show two decimals and a percent sign, amounts two decimals.</summary>
        public string FactorFormat
        {
            get { return PercentageChecked ? "0.00'%'" : "0.00"; }
        }

        public string FactorCaption
        {
            get { return PercentageChecked ? "Percentage:" : "Amount:"; }
        }

        public bool PercentageChecked
        {
            get { return _discount.Basis == "P"; }
            // Choosing Amount sets AmountChecked to true, which sets the basis to "A"; the false
            // that reaches PercentageChecked is ignored, so the basis is not changed back.
            set { if (value) SetBasis("P"); }
        }

        public bool AmountChecked
        {
            get { return _discount.Basis == "A"; }
            set { if (value) SetBasis("A"); }
        }

        public bool ChangeableAtPOSChecked
        {
            get { return _discount.IsChangeableAtPos; }
            set { _discount.IsChangeableAtPos = value; }
        }

        public string ChangeableAtPOSCaption
        {
            get { return PercentageChecked ? "Allow to change the percentage at Point Of Sale" : "Allow to change the amount at Point Of Sale"; }
        }

        /// <summary>ApplicableAt: I item level, M memo (bill) level, B both.</summary>
        public bool ApplicableAtItemLevelChecked
        {
            get { return _discount.ApplicableAt == "I"; }
            set { if (value) SetApplicableAt("I"); }
        }

        public bool ApplicableAtMemoLevelChecked
        {
            get { return _discount.ApplicableAt == "M"; }
            set { if (value) SetApplicableAt("M"); }
        }

        public bool ApplicableAtBothChecked
        {
            get { return _discount.ApplicableAt == "B"; }
            set { if (value) SetApplicableAt("B"); }
        }

        public DataTable AppliesToList
        {
            get { return _appliesToList; }
        }

        public string AppliesToModule
        {
            get { return _discount.AppliesToModule; }
            set { _discount.AppliesToModule = value; }
        }

        public bool ExtinctChecked
        {
            get { return _discount.IsExtinct; }
            set { _discount.IsExtinct = value; }
        }

        public bool ExtinctEnabled
        {
            // Only a record that is not new can be marked extinct.
            get { return !_discount.IsNew; }
        }

        /// <summary>A percentage discount has a largest amount and a smallest bill value.</summary>
        public bool ShowMaxDiscountPanel
        {
            get { return PercentageChecked; }
        }

        public string MaximumDiscountAmount
        {
            // Shown with two decimals, 12.5 as "12.50"; a null amount shows as an empty field.
            get { return ToText(_discount.MaxDiscAmt); }
            // Empty or unparsable text stores null, so "abc" clears the amount.
            set { _discount.MaxDiscAmt = ToAmount(value); }
        }

        public string MinimumBillValue
        {
            get { return ToText(_discount.MinBillValue); }
            set { _discount.MinBillValue = ToAmount(value); }
        }

        /// <summary>The items the discount is blocked for; shown where it applies at item level.</summary>
        public DiscountCollection.AssortmentListDataTable BlockList
        {
            get { return _discount.BlockList; }
        }

        public bool BlockListVisible
        {
            get { return _discount.ApplicableAt == "I" || _discount.ApplicableAt == "B"; }
        }

        /// <summary>
        /// Text that narrows the block list shown to the rows that contain it in any column.
        /// </summary>
        public string Criteria
        {
            get { return _criteria; }
            set
            {
                // A null value is stored as empty, so the filter is cleared.
                _criteria = value ?? string.Empty;
                // The filter is applied before the change notification, so listeners already see
                // the narrowed rows.
                ApplyCriteria();
                OnPropertyChanged("Criteria");
            }
        }

        public override bool IsDirty
        {
            // Read from the domain model; the value the setter gives the base class is not used
            // here.
            get { return _discount.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public void Get(FilterCriteria criteria)
        {
            _discount.Get(criteria);
            // Raised after the load so the view binds to the new record's values.
            OnDataBindingChanged();
        }

        private void SetBasis(string basis)
        {
            _discount.Basis = basis;
            // These properties are computed from the basis, so without these notifications the
            // bound controls would keep their old captions, format and visibility.
            OnPropertyChanged("FactorFormat");
            OnPropertyChanged("FactorCaption");
            OnPropertyChanged("ChangeableAtPOSCaption");
            OnPropertyChanged("ShowMaxDiscountPanel");
        }

        private void SetApplicableAt(string applicableAt)
        {
            _discount.ApplicableAt = applicableAt;
            // The block list tab is visible at item level or both, so each level change must
            // refresh it.
            OnPropertyChanged("BlockListVisible");
        }

        private void ApplyCriteria()
        {
            DataTable table = _discount.BlockList;
            // The brackets are escaped before '%' and '*', because doing it the other way round
            // would escape the brackets those two get. The text "50%" becomes "50[%]".
            string text = _criteria.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            string filter = string.Empty;
            // Empty text leaves the filter empty, which shows all rows again.
            if (text.Length > 0)
            {
                foreach (DataColumn column in table.Columns)
                {
                    // Only string columns take part, because LIKE is built here as a text
                    // comparison.
                    if (column.DataType != typeof(string))
                        continue;
                    // With string columns X and Y, the text "50[%]" gives "[X] LIKE '%50[%]%' OR
                    // [Y] LIKE '%50[%]%'".
                    filter += (filter.Length == 0 ? "" : " OR ") + "[" + column.ColumnName + "] LIKE '%" + text + "%'";
                }
            }
            // The filter is set on the default view, so the rows in the table are unchanged.
            table.DefaultView.RowFilter = filter;
        }

        private static DataTable BuildAppliesToList()
        {
            DataTable table = new DataTable();
            table.Columns.Add("AppliesToModule");
            table.Columns.Add("AppliesToModuleDisplay");
            table.Rows.Add("POSBILL", "POS Bill");
            return table;
        }

        private static string ToText(decimal? value)
        {
            // Uses the current culture, as does ToAmount, so the text shown can be parsed back.
            return value.HasValue ? value.Value.ToString("0.00") : string.Empty;
        }

        private static decimal? ToAmount(string text)
        {
            decimal value;
            if (string.IsNullOrWhiteSpace(text) || !decimal.TryParse(text, out value))
                return null;
            return value;
        }

        protected override void BindToDomainModels()
        {
            if (_discount == null)
                return;

            _discount.PropertyChanged += new PropertyChangedEventHandler(_discount_PropertyChanged);
            // The model is registered under a name so it can be resolved by that name, and an
            // externally controlled lifetime leaves disposing it to this class.
            Unity.Instance.RegisterInstance<IDiscountModel>("CurrentDiscountModelInstance", _discount, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_discount == null)
                return;

            _discount.PropertyChanged -= new PropertyChangedEventHandler(_discount_PropertyChanged);
            _discount.Dispose();
            _discount = null;
        }

        private void _discount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is passed on unchanged, so only properties named the same here refresh
            // their bindings.
            OnPropertyChanged(e.PropertyName);
        }
    }
}
