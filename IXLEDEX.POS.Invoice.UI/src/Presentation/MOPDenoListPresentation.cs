/*
 * Shows the denomination rows of one bill payment line (the rows whose POSBillMOPId matches the
 * constructor argument) in a grid, and keeps a running total and the selected row's unit value for
 * binding. BindToDomainModels decorates the invoice's POSBillMOPDenos table with grid display
 * properties and column order, then wraps it in a DataView behind a filtered BindingSource. The
 * CurrentChanged and ListChanged handlers refresh CurrentPerUnitValue and Total, summing
 * DenominationAmount under the same filter string. The clear methods hand row keys back to the
 * invoice, and invoice property changes are re-raised from this model until it is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using VeldeBex;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;

using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class MOPDenoListPresentation: PresentationModelBase
    {
        public MOPDenoListPresentation(int posBillMOPId)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _mopDenoListBindingSource = new BindingSource();
            // The filter is set before any DataSource exists; the BindingSource keeps it and
            // applies it when BindToDomainModels assigns the DataView. Total reuses this same
            // string as the Compute filter, so with an id of 7 both the grid and the sum see only
            // rows where POSBillMOPId = 7.
            _mopDenoListBindingSource.Filter = "POSBillMOPId = " + posBillMOPId;
            _mopDenoListBindingSource.CurrentChanged += new EventHandler(_mopDenoListBindingSource_CurrentChanged);
            _mopDenoListBindingSource.ListChanged += new ListChangedEventHandler(_mopDenoListBindingSource_ListChanged);

            DisplayName = "List of MOP Denominations";
            // Called after both handlers are attached, so assigning DataSource inside it already
            // raises ListChanged and gives Total its first value.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Detaches from the invoice's PropertyChanged before base disposal, so the invoice's
            // event no longer references this model.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource MOPDenoList
        {
            get { return _mopDenoListBindingSource; }
        }

        /// <summary>
        /// Set by the list handlers from the current row; null when that row's PerUnitValue is
        /// DBNull, and it keeps its last value while no row is current.
        /// </summary>
        public decimal? CurrentPerUnitValue
        {
            get { return _currentPerUnitValue; }
            set
            {
                _currentPerUnitValue = value;
                OnPropertyChanged("CurrentPerUnitValue");
            }
        }

        /// <summary>
        /// Only the list handlers assign this, always as the filtered DenominationAmount sum
        /// rounded to two decimals.
        /// </summary>
        public decimal? Total
        {
            get { return _total; }
            private set
            {
                _total = value;
                OnPropertyChanged("Total");
            }
        }

        public void ClearCurrent()
        {
            // With no current row nothing is cleared.
            if (_mopDenoListBindingSource.Current !=  null)
            {
                POSBillItemCollection.POSBillMOPDenoRow row =
                    (POSBillItemCollection.POSBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;
                // Identifies a single denomination by its payment line id plus SerialNo.
                _invoice.ClearMOPDenomination(row.POSBillMOPId, row.SerialNo);
            }
        }

        public void ClearAll()
        {
            // The current row is needed only to learn the POSBillMOPId, so on an empty list this
            // does nothing even though the id was known at construction.
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow row =
                    (POSBillItemCollection.POSBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;
                // Passes only the payment line id, so every denomination of that line is cleared,
                // not just the selected one.
                _invoice.ClearMOPDenomination(row.POSBillMOPId);
            }
        }

        protected override void BindToDomainModels()
        {
            _invoice.PropertyChanged += _invoice_PropertyChanged;
            // These table and column properties are written onto the invoice's own table, so each
            // new instance writes them onto that table again.
            Utilities.AddTableProperty(_invoice.POSBillMOPDenos, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_invoice.POSBillMOPDenos, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(_invoice.POSBillMOPDenos, ExtendedTableProperties.GridLines, "H");
            Utilities.AddTableProperty(_invoice.POSBillMOPDenos, ExtendedTableProperties.ColumnSizing, false);
            Utilities.AddTableProperty(_invoice.POSBillMOPDenos, ExtendedTableProperties.RowHeight, 25);

            // Keys and ids stay in the table for filtering and clearing but are hidden from the
            // grid.
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSBillMOPDenoIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSSessionIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSSettlementIdColumn, ExtendedColumnProperties.Visible, false);


            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Caption, "Serial");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, ExtendedColumnProperties.Caption, "Voucher number");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Caption, "Price");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, ExtendedColumnProperties.Caption, "Quantity");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Caption, "Description");

            // Widths of the five visible columns add up to 100.
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, ExtendedColumnProperties.Format, "###");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Format, "#####.##");
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatAmount);
            // Voucher numbers are limited to 25 characters in the grid.
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, ExtendedColumnProperties.MaxLength, 25);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.TextAlign, "C");

            // Serial and Amount are read-only, while the voucher number column is explicitly left
            // editable.
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, ExtendedColumnProperties.ReadOnly, false);

            // SetOrdinal reorders the columns of the shared DataTable itself, not just this view,
            // so any other binding of POSBillMOPDenos sees this order too.
            _invoice.POSBillMOPDenos.SerialNoColumn.SetOrdinal(0);
            _invoice.POSBillMOPDenos.PerUnitValueColumn.SetOrdinal(1);
            _invoice.POSBillMOPDenos.NoOfUnitsColumn.SetOrdinal(2);
            _invoice.POSBillMOPDenos.DenominationAmountColumn.SetOrdinal(3);
            _invoice.POSBillMOPDenos.DenominationNoColumn.SetOrdinal(4);
            _invoice.POSBillMOPDenos.DescriptionColumn.SetOrdinal(5);
            Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ShowAsFixed, true);

            Utilities.AddTableProperty(_invoice.POSBillMOPDenos, ExtendedTableProperties.FilterStyle, 'D');

            // The DataView is assigned last, after all display properties are in place; the
            // BindingSource applies the stored filter to it at this point.
            _mopDenoListBindingSource.DataSource = new DataView(_invoice.POSBillMOPDenos);
        }

        protected override void UnbindFromDomainModels()
        {
            _invoice.PropertyChanged -= _invoice_PropertyChanged;
        }

        private string GetErrorMessages()
        {
            return "";
        }

        void _invoice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the invoice's notification under the same property name, so bindings to
            // this model follow invoice changes.
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// This handler recomputes Total only while some row is current. When the last row is
        /// removed, the ListChanged handler recomputes Total.
        /// </summary>
        private void _mopDenoListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow row =
                    (POSBillItemCollection.POSBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;
                CurrentPerUnitValue = row.IsPerUnitValueNull() ? (decimal?)null : row.PerUnitValue;
                // Compute sums only the filtered rows; Math.Round uses banker's rounding, so a sum
                // of 150.125 becomes 150.12.
                Total = Math.Round(DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPDenos.Compute("Sum(DenominationAmount)", _mopDenoListBindingSource.Filter), 0.00m), 2);
            }
        }

        void _mopDenoListBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow row =
                    (POSBillItemCollection.POSBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;
                CurrentPerUnitValue = row.IsPerUnitValueNull() ? (decimal?)null : row.PerUnitValue;
            }

            // Runs even when no row is current; Compute then returns DBNull, so the converter is
            // given 0.00m as its default and Total becomes 0.
            Total = Math.Round(DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPDenos.Compute("Sum(DenominationAmount)", _mopDenoListBindingSource.Filter), 0.00m), 2);
        }

        #region Fields

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        private decimal? _currentPerUnitValue;
        private decimal? _total;

        private BindingSource _mopDenoListBindingSource;

        #endregion
    }
}
