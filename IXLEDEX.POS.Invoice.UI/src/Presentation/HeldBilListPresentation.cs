/*
 * Lists bills placed on hold so the cashier can recall, cancel or reprint one. Binding subscribes
 * to the invoice's hold-cancelled event and loads the held invoices once. PrepareList then formats
 * that same table for the grid and filters it to this terminal or shows all terminals. Moving the
 * grid's current row updates the selected hold id, which Recall and CancelHoldBill use. Recall
 * checks with the invoice and raises POSHoldBillSelected, which the constructor registers with the
 * application event broker. A cancel removes the current row when the invoice reports it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;

using System.Windows.Forms;

using Microsoft.Practices.Unity;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class HeldBilListPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Private field

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        private POSBillItemCollection.POSBillHoldDataTable _holdBillList;
        private BindingSource _holdBillListBindingSource;
        /// <summary>
        /// Id of the hold bill under the grid's current row; it stays 0 until a row becomes current
        /// and keeps its last value when no row is current.
        /// </summary>
        private int _selectedPOSHoldBillId;
        private int _selectedItemSerial;
        #endregion Private field

        #region Events

        public event EventHandler<GlobalEventArgs> POSHoldBillSelected;
        /// <summary>
        /// Raises POSHoldBillSelected only when it has listeners; the constructor links the broker
        /// topic of the same name to this event.
        /// </summary>
        private void OnPOSHeldBillSelected(object sender, GlobalEventArgs e)
        {
            if (POSHoldBillSelected != null)
                POSHoldBillSelected(sender, e);
        }

        #endregion Events

        #region Constructor

        public HeldBilListPresentation()
        {
            _invoice = Unity.Instance.Resolve<IXLEDEX.POS.Invoice.Business.IInvoice>();
            _task = Unity.Instance.Resolve<IXLEDEX.POS.Task.Business.ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            DisplayName = "Recall Hold Bill";

            _holdBillListBindingSource = new BindingSource();
            // Subscribed before binding, so the row that becomes current when the data source is
            // first set already updates the selected id.
            _holdBillListBindingSource.CurrentChanged += new EventHandler(_holdBillListBindingSource_CurrentChanged);

            // Offers POSHoldBillSelected on the application broker under the same topic name and
            // listens for ItemSelectionChanged; both are undone in OnDispose.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("POSHoldBillSelected", this, "POSHoldBillSelected");
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", this.HandleItemSelectionChanged);

            BindToDomainModels();
        }

        #endregion Constructor

        #region DisposeManaged

        protected override void OnDispose()
        {
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("POSHoldBillSelected", this, "POSHoldBillSelected");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", this.HandleItemSelectionChanged);

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion DisposeManaged

        #region Properties

        public BindingSource List
        {
            get { return _holdBillListBindingSource; }
        }

        public int SelectedPOSHoldBillId
        {
            get { return _selectedPOSHoldBillId; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns true only after the invoice allows recalling the selected hold and the selection
        /// event has been raised; otherwise it shows the reason and returns false.
        /// </summary>
        public bool Recall()
        {
            string errMsg = string.Empty;

            // An empty or filtered-out grid has no current row, so the cashier is warned instead
            // of recalling with the id stored earlier.
            if (_holdBillListBindingSource.Current == null)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_NoHoldBillSelectedForRecall")), MessageBoxIcon.Exclamation);
                return false;
            }
            else if (!_invoice.CanRecallHeldBill(this.SelectedPOSHoldBillId, out errMsg))
            {
                // The message shown is the reason given by the invoice's check.
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(errMsg, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                // The hold id travels as the event data for whoever handles the selection.
                OnPOSHeldBillSelected(this, new GlobalEventArgs(this.SelectedPOSHoldBillId));
                return true;
            }
        }

        /// <summary>
        /// Cancels hold bill transaction: Fires a delete operation for the Current Item
        /// </summary>
        public void CancelHoldBill()
        {
            string errMsg = string.Empty;

            // The permission check runs before the confirmation and before the current-row check,
            // using the last selected id.
            if (!_invoice.CanCancelHoldBill(SelectedPOSHoldBillId, out errMsg))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(errMsg, MessageBoxIcon.Error);
            }
            else
            {
                // Declining the confirmation leaves the hold untouched and shows nothing further.
                if (!VeldeBex.Windows.Forms.WindowsHelper.ConfirmDelete())
                    return;

                if (_holdBillListBindingSource.Current != null)
                {
                    // The row is not removed here; when the invoice raises HoldBillCancelled, its
                    // handler removes the current row.
                    _invoice.CancelOnHold(SelectedPOSHoldBillId);
                }
                else
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_NoHoldBillSelected")), MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Re-runs the grid formatting and filter over the table loaded at binding; the held bills
        /// are not fetched again.
        /// </summary>
        public void ShowHeldBillsByFilter(bool allTerminals)
        {
            PrepareList(allTerminals);
        }
        #endregion Methods

        #region Domain Model Dependent Properties

        public bool HeldBillListEditingAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Depends on the terminal's mode: POSEOD checks the POSHoldBillCancel right, TerminalEOD
        /// checks HoldBillCancel, and any other mode allows cancelling.
        /// </summary>
        public bool HoldBillCancellationAllowed
        {
            get
            {
                if (_terminal.POSMode == NPOS.Types.Terminal.POSMode.POSEOD)
                    return _invoice.IsExecuteAllowed("POSHoldBillCancel");
                else if (_terminal.POSMode == NPOS.Types.Terminal.POSMode.TerminalEOD)
                    return _invoice.IsExecuteAllowed("HoldBillCancel");
                else
                    return true;
            }
        }

        #endregion Domain Model Dependent Properties

        #region Methods External Events Handler

        protected override void BindToDomainModels()
        {
            // Subscribed here and removed in UnbindFromDomainModels, which OnDispose calls.
            _invoice.HoldBillCancelled += new CancelHoldBillEventHandler(_invoice_HoldBillCancelled);

            // Loaded once per instance; later filtering works on this snapshot, starting with this
            // terminal's bills.
            _holdBillList = _invoice.GetHeldInvoices();
            PrepareList(false);
        }

        protected override void UnbindFromDomainModels()
        {
            _invoice.HoldBillCancelled -= new CancelHoldBillEventHandler(_invoice_HoldBillCancelled);
        }

        private void _holdBillListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_holdBillListBindingSource.Current != null)
            {
                // Each current item is a DataRowView because the source is a DataTable.
                DataRow l_currentRow = ((DataRowView)_holdBillListBindingSource.Current).Row;
                _selectedPOSHoldBillId = VeldeBex.DBValueToCLRConverter.ToInt(l_currentRow["POSBillHoldId"], 0);
                OnPropertyChanged("POSBillHoldId");

            }
        }

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // Expects the event data's text to be an integer; int.Parse throws for anything else,
            // such as an empty string.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }
        #endregion Methods External Events Handler

        #region Utility Methods

        /// <summary>
        /// Removes the grid row of the cancelled hold, taken to be the current row; nothing happens
        /// when no row is current.
        /// </summary>
        void _invoice_HoldBillCancelled(object sender, CancelHoldBillEventArgs e)
        {
            if (_holdBillListBindingSource.Current != null)
                _holdBillListBindingSource.RemoveCurrent();
        }

        /// <summary>
        /// Applies grid metadata to the held-bill table, shows six columns in a fixed order and
        /// width, binds the table and sets the terminal filter.
        /// </summary>
        private void PrepareList(bool showHeldbillFromAllTerminals)
        {
            Utilities.AddTableProperty(_holdBillList, VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_holdBillList, VeldeBex.ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(_holdBillList, VeldeBex.ExtendedTableProperties.ListMode, true);

            // Any column other than the six listed is hidden from the grid.
            foreach (DataColumn col_loop in _holdBillList.Columns)
            {
                if (col_loop != _holdBillList.POSBillHoldIdColumn && col_loop != _holdBillList.HeldBillDateColumn && col_loop != _holdBillList.TerminalNameColumn && (col_loop != _holdBillList.HoldByColumn) && (col_loop != _holdBillList.NetPayableColumn) && (col_loop != _holdBillList.CustomerNameColumn))
                {
                    Utilities.AddColumnProperty(col_loop, VeldeBex.ExtendedColumnProperties.Visible, false);
                }
            }

            Utilities.AddTableProperty(_holdBillList, VeldeBex.ExtendedTableProperties.RowHeight, 25);
            Utilities.AddTableProperty(_holdBillList, VeldeBex.ExtendedTableProperties.FilterStyle, 'D');

            //Setting caption
            Utilities.AddColumnProperty(_holdBillList.POSBillHoldIdColumn, VeldeBex.ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(_holdBillList.HeldBillDateColumn, VeldeBex.ExtendedColumnProperties.Caption, "Date");
            Utilities.AddColumnProperty(_holdBillList.TerminalNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "Terminal");
            Utilities.AddColumnProperty(_holdBillList.HoldByColumn, VeldeBex.ExtendedColumnProperties.Caption, "Hold By");
            Utilities.AddColumnProperty(_holdBillList.NetPayableColumn, VeldeBex.ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(_holdBillList.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "Customer");
            // SetOrdinal places each displayed column in turn, so they appear as Id, Date,
            // Terminal, Hold By, Amount, Customer.
            _holdBillList.POSBillHoldIdColumn.SetOrdinal(0);
            _holdBillList.HeldBillDateColumn.SetOrdinal(1);
            _holdBillList.TerminalNameColumn.SetOrdinal(2);
            _holdBillList.HoldByColumn.SetOrdinal(3);
            _holdBillList.NetPayableColumn.SetOrdinal(4);
            _holdBillList.CustomerNameColumn.SetOrdinal(5);

            // Setting width according to the position
            Utilities.AddColumnProperty(_holdBillList.POSBillHoldIdColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(_holdBillList.HeldBillDateColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 22);
            Utilities.AddColumnProperty(_holdBillList.TerminalNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_holdBillList.HoldByColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 18);
            Utilities.AddColumnProperty(_holdBillList.NetPayableColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_holdBillList.CustomerNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 50);

            _holdBillListBindingSource.DataSource = _holdBillList;

            //apply filter
            if (!showHeldbillFromAllTerminals)
                _holdBillListBindingSource.Filter = "TerminalId = " + _terminal.TerminalId.ToString();
            else
                _holdBillListBindingSource.RemoveFilter();

        }

        /// <summary>
        /// Reprints one copy of the held bill in holdBillRow only when some row is current, the id
        /// is positive, the terminal is not Offline and the invoice's online printing state is on.
        /// In Offline mode, or with an id of 0 or below, nothing happens and no message is shown.
        /// </summary>
        public void ReprintHoldBill(DataRow holdBillRow)
        {
            int l_numberOfCopy = 1;
            int l_holdBillId = 0;

            if (_holdBillListBindingSource.Current == null)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("No held bill is selected. Can not proceed.", MessageBoxIcon.Exclamation);
                return;
            }
            else
            {
                // The id comes from the row passed in, not from the grid's current row checked
                // above.
                l_holdBillId = VeldeBex.DBValueToCLRConverter.ToInt(holdBillRow["POSBillHoldId"], 0);
                if (l_holdBillId > 0)
                {
                    if (this._terminal.POSMode != NPOS.Types.Terminal.POSMode.Offline)
                    {
                        if (_invoice.OnlinePrintingState)
                        {
                            IXLEDEX.Report.UI.TerminalPrintManager.ReprintHoldBill(l_holdBillId, _invoice.OnlinePrintingState, l_numberOfCopy);
                        }
                        else
                        {
                            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Offline printing mode is not supported for hold bill printing", MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
        }
        #endregion Utility Methods

    }

}
