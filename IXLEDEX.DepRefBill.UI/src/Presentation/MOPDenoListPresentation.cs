/*
 * Builds the presentation model behind a grid of voucher denominations for one method-of-payment
 * line of a deposit or refund bill. The constructor picks the bill object from the Unity container
 * by caller and bill type, wires the BindingSource events, and then BindToDomainModels sets column
 * display metadata on the bill's shared denomination table and wraps that table in a filtered
 * DataView. Row moves and list edits copy the current row's price and description into notifying
 * properties. ClearCurrent and ClearAll pass the current row's keys back to the bill, and
 * OnDispose detaches the bill's PropertyChanged relay.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types;

namespace IXLEDEX.DepRefBill.UI.Presentation
{
    public class MOPDenoListPresentation : PresentationModelBase
    {
        
        /// <summary>
        /// Price of the selected denomination row; null when there is no value or the row's
        /// PerUnitValue is DBNull.
        /// </summary>
        private decimal? _currentPerUnitValue;

        /// <summary>
        /// Bill object resolved in the constructor; every other member reads it, so it must be set
        /// before BindToDomainModels runs.
        /// </summary>
        private NPOS.Types.DepRefBill.IDepRefBillBase _depRefBillBase;
        private BindingSource _mopDenoListBindingSource;
        private string _description;
 
        /// <summary>
        /// Only the constructor reads _caller and _billType, to choose which bill instance to
        /// resolve.
        /// </summary>
        private string _caller;
        private string _billType;


        public MOPDenoListPresentation(int posBillMOPId, string caller, string billType)
        {
            _caller = caller;
            _billType = billType;

            // Only the pairs B/D, B/R and P/D resolve a bill; any other pair leaves
            // _depRefBillBase null and BindToDomainModels throws on its first access.
            if(_caller == "B" && _billType == "D")
                _depRefBillBase = Unity.Instance.Resolve<NPOS.Types.DepRefBill.IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if(_caller == "B" && _billType == "R")
                _depRefBillBase = Unity.Instance.Resolve<NPOS.Types.DepRefBill.IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D")
                _depRefBillBase = Unity.Instance.Resolve<NPOS.Types.DepRefBill.IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

            _mopDenoListBindingSource = new BindingSource();
            // Handlers are attached before BindToDomainModels assigns the DataSource, so that
            // assignment already raises them and fills CurrentPerUnitValue and Description from
            // the first filtered row.
            _mopDenoListBindingSource.CurrentChanged += _mopDenoListBindingSource_CurrentChanged;
            //Apply filter so that it contains only Voucher records of this MOP
            _mopDenoListBindingSource.Filter = "VCHType = 'VCH' and POSBillMOPId = " + posBillMOPId;

            // Add ListChanged event handler
            this._mopDenoListBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this._mopDenoListBindingSource_ListChanged);            

            DisplayName = "List of MOP Denominations";
 
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Runs before base.OnDispose so the bill no longer calls back into a disposed model.
            UnbindFromDomainModels();
            base.OnDispose();
        }
 
        public BindingSource MOPDenoList
        {
            get { return _mopDenoListBindingSource; }
        }

        public decimal? CurrentPerUnitValue
        {
            get { return _currentPerUnitValue; }
            set
            {
                _currentPerUnitValue = value;
                OnPropertyChanged("CurrentPerUnitValue");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Clears one denomination, identified by the selected row's POSBillMOPId and SerialNo;
        /// with no selected row, for example when the filter leaves the list empty, nothing
        /// happens.
        /// </summary>
        public void ClearCurrent()
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow = 
                    (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;
                _depRefBillBase.ClearMOPDenomination(mopDenoRow.POSBillMOPId, mopDenoRow.SerialNo);
            }
        }

        /// <summary>
        /// Clears every denomination of the selected row's POSBillMOPId; the MOP id comes from the
        /// current row, so an empty list means no call is made.
        /// </summary>
        public void ClearAll()
        {
            if (_mopDenoListBindingSource.Current != null)
            {
                NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow =
                    (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;
                _depRefBillBase.ClearMOPDenomination(mopDenoRow.POSBillMOPId);
            }
        }

        /// <summary>
        /// Entry is allowed only while the bill reports IsNew.
        /// </summary>
        public bool DenominationEntryPossible
        {
            get
            {
                if (_depRefBillBase.IsNew) return true; else return false;
            }
        }

        /// <summary>
        /// The metadata is attached to the bill's own DepRefBillMOPDenos table, not to a copy, so
        /// the column order and captions set here are seen by every other view over that table.
        /// </summary>
        protected override void BindToDomainModels()
        {
            // Subscribe to PropertyChanged events
            _depRefBillBase.PropertyChanged += new PropertyChangedEventHandler(_gvBill_PropertyChanged);
            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.GridLines, "H");
            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.ColumnSizing, false);
            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.RowHeight, 25);

            // Only DenoNo, PerUnitValue, NoOfUnit and DenoAmt are marked visible; every other
            // column is hidden.
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSDepRefBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSBillMOPDenoIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.POSSettlementIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.VCHTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVLeavesIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.IsRedeemedColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.ValidUptoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.ExpiresOnColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.Caption, "Serial");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.Caption, "Voucher number");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Caption, "Price");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Caption, "Quantity");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DescriptionColumn, ExtendedColumnProperties.Caption, "Description");

            // The width percentages of the visible columns and Serial add up to 10 + 40 + 15 + 15
            // + 20 = 100.
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            
            // A quantity shows with no decimals and a price with at most two, while the amount
            // uses the application-wide amount format.
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn, ExtendedColumnProperties.Format, "###");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn, ExtendedColumnProperties.Format, "#####.##");
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatAmount);

            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, ExtendedColumnProperties.MaxLength, 25);

            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.TextAlign, "C");

            // Serial and Amount are read-only.
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, ExtendedColumnProperties.ReadOnly, true);

            // SetOrdinal changes the column order of the DataTable itself, giving Serial, Price,
            // Quantity, Amount, Voucher number, Description, unlike the order of the properties
            // above.
            _depRefBillBase.DepRefBillMOPDenos.SerialNoColumn.SetOrdinal(0);
            _depRefBillBase.DepRefBillMOPDenos.PerUnitValueColumn.SetOrdinal(1);
            _depRefBillBase.DepRefBillMOPDenos.NoOfUnitColumn.SetOrdinal(2);
            _depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn.SetOrdinal(3);
            _depRefBillBase.DepRefBillMOPDenos.DenoNoColumn.SetOrdinal(4);
            _depRefBillBase.DepRefBillMOPDenos.DescriptionColumn.SetOrdinal(5);

            Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.SerialNoColumn, ExtendedColumnProperties.ShowAsFixed, true);

            Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, ExtendedTableProperties.FilterStyle, 'D');

            // Assigning the DataSource last means the grid sees the table only after all metadata
            // and column order are in place, and it applies the filter set in the constructor.
            _mopDenoListBindingSource.DataSource = new System.Data.DataView(_depRefBillBase.DepRefBillMOPDenos);
        }

        /// <summary>
        /// Removing a fresh delegate works because delegates compare equal by target and method, so
        /// this detaches the handler added in BindToDomainModels.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            // Unsubscribe from PropertyChanged events
            _depRefBillBase.PropertyChanged -= new PropertyChangedEventHandler(_gvBill_PropertyChanged);
        }

        private string GetErrorMessages()
        {
            return "";
        }
        // EVENTS
        private void _gvBill_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays each bill property change under the same name, so bindings on this model are
            // refreshed when the bill changes.
            OnPropertyChanged(e.PropertyName);
        }

        private void _mopDenoListBindingSource_CurrentChanged(object sender, EventArgs e)
        {

            // Current is null when the filtered list is empty; the two properties then keep their
            // previous values.
            if (_mopDenoListBindingSource.Current != null)
            {
                NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow = 
                    (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;

                // The IsXNull checks come first because the typed row accessors cannot return a
                // DBNull value, so a missing price or description becomes null here.
                CurrentPerUnitValue = mopDenoRow.IsPerUnitValueNull() ? null : (decimal?)mopDenoRow.PerUnitValue;
                Description = mopDenoRow.IsDescriptionNull() ? null : mopDenoRow.Description;
            }

        }

        /// <summary>
        /// Fires on edits inside the list as well as on row moves, so a price typed into the
        /// selected row reaches CurrentPerUnitValue; Description is refreshed only by
        /// CurrentChanged.
        /// </summary>
        private void _mopDenoListBindingSource_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {

            if (_mopDenoListBindingSource.Current != null)
            {
                NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow mopDenoRow =
                    (NPOS.Types.DepRefBill.DepRefBillCollection.DepRefBillMOPDenoRow)((System.Data.DataRowView)_mopDenoListBindingSource.Current).Row;

                CurrentPerUnitValue = mopDenoRow.IsPerUnitValueNull() ? null : (decimal?)mopDenoRow.PerUnitValue;
            }
        }

    }
}
