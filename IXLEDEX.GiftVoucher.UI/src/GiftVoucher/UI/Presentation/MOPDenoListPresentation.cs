/*
 * Shows the denomination rows of one MOP entry from the current gift voucher bill model as a
 * filtered grid, and tracks the per-unit value and description of the selected row. The
 * constructor resolves the IGVBill registered as CurrentGVBillModelInstance and filters a
 * BindingSource to the given POSBillMOPId. BindToDomainModels then writes display settings onto
 * the model's GVBillMOPDenos table and binds a DataView over it. Selection and list changes copy
 * values from the current row into notifying properties, and model property changes are relayed.
 * ClearCurrent and ClearAll pass the current row's keys to the model's ClearMOPDenomination.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using NPOS.Types.GiftVoucher;

namespace IXLEDEX.GiftVoucher.UI.Presentation
{
    public class MOPDenoListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Mirrors the current row's PerUnitValue, and is null when that column is null.
        /// </summary>
        private decimal? _currentPerUnitValue;
        /// <summary>
        /// Resolved from the container. UnbindFromDomainModels only detaches the handler and does
        /// not dispose it.
        /// </summary>
        private IGVBill _gvBill;
        private BindingSource _mopDenoListBindingSource;
        private string _description;
        private int _posBillMOPId;

        /// <summary>
        /// create an instance
        /// </summary>
        public MOPDenoListPresentation(int posBillMOPId)
        {
            _gvBill = Unity.Instance.Resolve<IGVBill>("CurrentGVBillModelInstance");
            _mopDenoListBindingSource = new BindingSource();
            _mopDenoListBindingSource.CurrentChanged += new EventHandler(_mopDenoListBindingSource_CurrentChanged);
            // Keeps only rows whose POSBillMOPId equals the constructor argument, for example
            // "POSBillMOPId = 7". It is set before BindToDomainModels assigns the DataSource.
            _mopDenoListBindingSource.Filter = "POSBillMOPId = " + posBillMOPId;
            _mopDenoListBindingSource.ListChanged += new ListChangedEventHandler(_mopDenoListBindingSource_ListChanged);
            DisplayName = "List of MOP Denominations";
            BindToDomainModels();
        }

        /// <summary>
        /// Detaches the model's PropertyChanged relay before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource MOPDenoList
        {
            get
            {
                return _mopDenoListBindingSource;
            }
        }

        public decimal? CurrentPerUnitValue
        {
            get
            {
                return _currentPerUnitValue;
            }
            set
            {
                _currentPerUnitValue = value;
                OnPropertyChanged("CurrentPerUnitValue");
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public void ClearCurrent()
        {
            // With no current row nothing is cleared. Otherwise both the MOP id and the serial
            // number of that row are passed, identifying a single denomination line.
            if (_mopDenoListBindingSource.Current != null)
            {
                GiftVoucherCollection.GVBillMOPDenoRow row =
                            (GiftVoucherCollection.GVBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                _gvBill.ClearMOPDenomination(row.POSBillMOPId, row.SerialNo);
            }
        }

        public void ClearAll()
        {
            // Passes only the MOP id, without a serial number. The current row is needed just to
            // read that id, so nothing is cleared while no row is current, even if rows exist.
            if (_mopDenoListBindingSource.Current != null)
            {
                GiftVoucherCollection.GVBillMOPDenoRow row =
                            (GiftVoucherCollection.GVBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                _gvBill.ClearMOPDenomination(row.POSBillMOPId);
            }
        }

        public bool DenominationEntryPossible
        {
            get
            {
                // True only while the model reports IsNew.
                if (_gvBill.IsNew)
                    return true;

                return false;
            }
        }
        #region Protected methods

        /// <summary>
        /// Subscribes to model changes, then writes grid settings as extended properties of the
        /// GVBillMOPDenos table before binding a DataView over it.
        /// </summary>
        protected override void BindToDomainModels()
        {
            _gvBill.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_gvBill_PropertyChanged);

            // Table-level grid settings: no current-row pointer, editing not gated by a request,
            // horizontal grid lines, fixed column sizes and rows 25 units high.
            Utilities.AddTableProperty(_gvBill.GVBillMOPDenos, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_gvBill.GVBillMOPDenos, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(_gvBill.GVBillMOPDenos, ExtendedTableProperties.GridLines, "H");
            Utilities.AddTableProperty(_gvBill.GVBillMOPDenos, ExtendedTableProperties.ColumnSizing, false);
            Utilities.AddTableProperty(_gvBill.GVBillMOPDenos, ExtendedTableProperties.RowHeight, 25);

            #region Column Properties

            // set visibility
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Visible, false);
            // Only the voucher number, price, quantity and amount columns are shown. Serial,
            // description and the id columns stay hidden.
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.POSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.POSBillMOPDenoIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.POSSettlementIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.VCHTypeColumn, ExtendedColumnProperties.Visible, false);

            // set captions
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Caption, "Serial");
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Caption, "Voucher number");
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Caption, "Price");
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Caption, "Quantity");
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Caption, "Description");

            // set percent widths
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            // The widths add up to 100: 10 for serial, 40 for voucher number, 15 each for price
            // and quantity, and 20 for amount. The visible columns take 90 of that.
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            // set formats
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Format, "###");
            // Quantity uses "###" and price "#####.##", while amount follows the application-wide
            // amount format.
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Format, "#####.##");
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatAmount);

            // Voucher numbers are limited to 25 characters, and the serial is centred.
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.MaxLength, 25);
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.TextAlign, "C");

            // set the readonly settings
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ReadOnly, true);
            // Serial and amount cannot be edited in the grid.
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.ReadOnly, true);

            // set column positions  
            _gvBill.GVBillMOPDenos.SerialNoColumn.SetOrdinal(0);
            // SetOrdinal changes the table's own column order to serial, price, quantity, amount,
            // voucher number, description. The visible grid order is therefore price, quantity,
            // amount, voucher number.
            _gvBill.GVBillMOPDenos.PerUnitValueColumn.SetOrdinal(1);
            _gvBill.GVBillMOPDenos.NoOfUnitColumn.SetOrdinal(2);
            _gvBill.GVBillMOPDenos.DenoAmtColumn.SetOrdinal(3);
            _gvBill.GVBillMOPDenos.DenoNoColumn.SetOrdinal(4);
            _gvBill.GVBillMOPDenos.DescriptionColumn.SetOrdinal(5);

            // set custom ones
            Utilities.AddColumnProperty(_gvBill.GVBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ShowAsFixed, true);

            #endregion

            // Uses filter style 'D', the same value the bill list uses.
            Utilities.AddTableProperty(_gvBill.GVBillMOPDenos, ExtendedTableProperties.FilterStyle, 'D');

            // A separate DataView over the table lets the binding source's POSBillMOPId filter
            // apply without changing the table's DefaultView.
            _mopDenoListBindingSource.DataSource = new DataView(_gvBill.GVBillMOPDenos);
        }

        protected override void UnbindFromDomainModels()
        {
            _gvBill.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_gvBill_PropertyChanged);
        }

        #endregion

        #region Private methods

        private string GetErrorMessages()
        {
            return "";
        }

        #endregion


        #region Event handlers

        /// <summary>
        /// Re-raises each model property change under the same name, so views bound to this
        /// presenter see it.
        /// </summary>
        private void _gvBill_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void _mopDenoListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Copies the price and description of the newly current row. A null Current leaves the
            // previous values.
            if (_mopDenoListBindingSource.Current != null)
            {
                GiftVoucherCollection.GVBillMOPDenoRow row =
                            (GiftVoucherCollection.GVBillMOPDenoRow) ((DataRowView)_mopDenoListBindingSource.Current).Row;
                CurrentPerUnitValue = row.IsPerUnitValueNull() ? (decimal?)null : row.PerUnitValue;
                Description = row.IsDescriptionNull() ? null : row.Description;
            }
        }

        private void _mopDenoListBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Updates only the price after any list change, such as an edit to the current row.
            // Description is updated only when the current row moves.
            if (_mopDenoListBindingSource.Current != null)
            {
                GiftVoucherCollection.GVBillMOPDenoRow row =
                            (GiftVoucherCollection.GVBillMOPDenoRow)((DataRowView)_mopDenoListBindingSource.Current).Row;
                CurrentPerUnitValue = row.IsPerUnitValueNull() ? (decimal?)null : row.PerUnitValue;
            }
        }
        #endregion
    }
}
