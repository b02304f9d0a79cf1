/*
 * Presents the invoice's POSBillMOPDenos rows for one POSBillMOPId as a filtered BindingSource
 * that a grid can bind to. The constructor sets the row filter and attaches the current-row and
 * list-change handlers before BindToDomainModels does its work. BindToDomainModels writes grid
 * display metadata onto the invoice's table and then assigns that table as the data source. Both
 * binding-source handlers copy the current row's PerUnitValue into CurrentPerUnitValue, which
 * raises a change notification, and invoice property changes are re-raised under the same name.
 * ClearCurrent and ClearAll pass keys from the current row to the invoice to clear denominations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using System.Windows.Forms;
using System.Data;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class MOPDenoListPresentation : PresentationModelBase
    {
        IInvoice _invoice = null;
        ITask _task = null;
        ICurrentTerminal _terminal = null;
        /// <summary>
        /// Last PerUnitValue read from the current row. It is null when that row's value is DBNull,
        /// or before any row has been current.
        /// </summary>
        decimal? _currentPerUnitValue = null;
        /// <summary>
        /// Created in the constructor and exposed through MOPDenoList. Its filter limits the
        /// invoice's shared table to one POSBillMOPId.
        /// </summary>
        BindingSource _mopDenoListBindingSource = null; 

        public MOPDenoListPresentation(int posBillMOPId):base()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            _mopDenoListBindingSource = new BindingSource();
            // DataView row filter: a posBillMOPId of 7 gives "POSBillMOPId = 7", so only that id's
            // rows are listed, selected and cleared.
            _mopDenoListBindingSource.Filter = "POSBillMOPId = " + posBillMOPId;
            // Handlers are attached before BindToDomainModels assigns the data source, so events
            // raised when the data source is assigned reach them.
            _mopDenoListBindingSource.CurrentChanged += new EventHandler(_mopDenoListBindingSource_CurrentChanged);
            _mopDenoListBindingSource.ListChanged += new ListChangedEventHandler(_mopDenoListBindingSource_ListChanged);
            this.DisplayName = "List of MOP Denominations";
            // Called last so the filter and both handlers are in place when rows first arrive.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Detaches only the invoice PropertyChanged handler. The binding-source handlers and
            // the extended table properties set in BindToDomainModels stay in place.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource MOPDenoList
        {
            get { return _mopDenoListBindingSource; }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged, so bound controls
        /// refresh each time the current row or the list changes.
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

        public void ClearCurrent()
        {
            // With no current row, for example when the filter matches nothing, the call does
            // nothing.
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow dr = (POSBillItemCollection.POSBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                // The serial number together with POSBillMOPId picks out the single denomination
                // row to clear.
                _invoice.ClearMOPDenomination(dr.POSBillMOPId, dr.SerialNo);
            }
        }

        public void ClearAll()
        {
            // The POSBillMOPId is read from the current row rather than taken from the constructor
            // argument, so an empty list means nothing is cleared.
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow dr = (POSBillItemCollection.POSBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                _invoice.ClearMOPDenomination(dr.POSBillMOPId);
            }
        }

        #region Protected members

        /// <summary>
        /// Subscribes to invoice changes, sets the extended table and column properties that the
        /// VeldeBex grid reads for layout, and finally binds the table. These properties are stored
        /// on the invoice's table and columns themselves, not on this model.
        /// </summary>
        protected override void BindToDomainModels()
        {
            ((IBusinessObject)_invoice).PropertyChanged += new PropertyChangedEventHandler(_invoice_PropertyChanged);

            //set table properties
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPDenos, VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPDenos, VeldeBex.ExtendedTableProperties.EditOnRequestOff, true);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPDenos, VeldeBex.ExtendedTableProperties.GridLines, "H");
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPDenos, VeldeBex.ExtendedTableProperties.ColumnSizing, false);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPDenos, VeldeBex.ExtendedTableProperties.RowHeight, 25);

            //set column properties
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, VeldeBex.ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DescriptionColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSBillIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSBillMOPDenoIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSBillMOPIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSSessionIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.POSSettlementIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);


            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Serial");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Voucher number");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, VeldeBex.ExtendedColumnProperties.Caption, "Price");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, VeldeBex.ExtendedColumnProperties.Caption, "Quantity");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, VeldeBex.ExtendedColumnProperties.Caption, "Amount");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DescriptionColumn, VeldeBex.ExtendedColumnProperties.Caption, "Description");

            // The width percentages of the five listed columns add up to 100 (10+40+15+15+20).
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 40);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 15);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);

            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.NoOfUnitsColumn, VeldeBex.ExtendedColumnProperties.Format, "###");
            // Shows at most two decimals with no padding, so 12.5 displays as 12.5 rather than
            // 12.50. The amount column uses the application-wide amount format instead.
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.PerUnitValueColumn, VeldeBex.ExtendedColumnProperties.Format, "#####.##");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, VeldeBex.ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatAmount);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationNoColumn, VeldeBex.ExtendedColumnProperties.MaxLength, 25);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, VeldeBex.ExtendedColumnProperties.TextAlign, "C");

            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, VeldeBex.ExtendedColumnProperties.ReadOnly, true);
            // Among the visible columns only the amount is read-only, so price, quantity and
            // voucher number remain editable in the grid.
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.DenominationAmountColumn, VeldeBex.ExtendedColumnProperties.ReadOnly, true);
   
            // SetOrdinal reorders the DataTable's own columns to Serial, Price, Quantity, Amount,
            // Voucher number, Description, with the key columns pushed after them. Anything else
            // that uses this table sees the same order.
            _invoice.POSBillMOPDenos.SerialNoColumn.SetOrdinal(0);
            _invoice.POSBillMOPDenos.PerUnitValueColumn.SetOrdinal(1);
            _invoice.POSBillMOPDenos.NoOfUnitsColumn.SetOrdinal(2);
            _invoice.POSBillMOPDenos.DenominationAmountColumn.SetOrdinal(3);
            _invoice.POSBillMOPDenos.DenominationNoColumn.SetOrdinal(4);
            _invoice.POSBillMOPDenos.DescriptionColumn.SetOrdinal(5);

            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPDenos.SerialNoColumn, VeldeBex.ExtendedColumnProperties.ShowAsFixed, true);
            
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPDenos, VeldeBex.ExtendedTableProperties.FilterStyle, 'D');

            // Assigned last so the grid first sees the table with all its display properties and
            // column order already set.
            _mopDenoListBindingSource.DataSource = _invoice.POSBillMOPDenos;
        }

        protected override void UnbindFromDomainModels()
        {
            ((IBusinessObject)_invoice).PropertyChanged -= new PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        #endregion


        #region Private members

        private string GetErrorMessages()
        {
            return "";
        }

       
        #endregion


        #region Event handlers


        /// <summary>
        /// Re-raises each invoice property change under the same name, so views bound to this model
        /// also see invoice changes.
        /// </summary>
        private void _invoice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Runs when the selection moves. With no current row, the previous CurrentPerUnitValue is
        /// left as it was.
        /// </summary>
        private void _mopDenoListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow dr = (POSBillItemCollection.POSBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                // A DBNull PerUnitValue becomes null here instead of throwing from the typed row
                // accessor.
                CurrentPerUnitValue = dr.IsPerUnitValueNull() ? null : (decimal?)dr.PerUnitValue;
            }
        }

        /// <summary>
        /// Same read as the CurrentChanged handler. It is needed because editing the current row's
        /// price raises ListChanged without moving Current.
        /// </summary>
        void _mopDenoListBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                POSBillItemCollection.POSBillMOPDenoRow dr = (POSBillItemCollection.POSBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                CurrentPerUnitValue = dr.IsPerUnitValueNull() ? null : (decimal?)dr.PerUnitValue;
            }
        }



        #endregion


    }
}
