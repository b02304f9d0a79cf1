/*
 * Lists the credit notes that can be received against one payment row of the current bill and
 * applies the one the operator picks. The list is built lazily on the first read of List:
 * PrepareList queries open credit notes, leaves out any already entered on this bill, limits them
 * by customer and optionally by the global-note flag, then attaches grid display metadata. A
 * BindingSource tracks the current grid row and copies its POSBillCNId into SelectedPOSBillCNId.
 * ReceiveCreditNote then uses that id to adjust the note in full against the payment row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class CreditNoteListPresentation : PresentationModelBase
    {
        #region Variables        

        private IInvoice _invoice;

        private ITask _task;

        private ICurrentTerminal _terminal;

        /// <summary>
        /// Null until List is first read; its null state is what triggers PrepareList.
        /// </summary>
        private POSBillItemCollection.CreditNotesDataTable _crediteNoteList;

        private BindingSource _crediteNoteListBindingSource;

        /// <summary>
        /// Zero until a row becomes current; ReceiveCreditNote does nothing while it is zero.
        /// </summary>
        private int _selectedPOSBillCNId;

        private int _posBillMOPId;
        /// <summary>
        /// When true, global credit notes are offered too; when false every filter adds ISGlobalCN
        /// = 0.
        /// </summary>
        private bool _isGlobalIssueReceive;

        #endregion

        #region Constructor / Destructor

        public CreditNoteListPresentation(int posBillMOPId, bool isGlobalIssueReceive)

        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();

            _task = VeldeBex.Unity.Instance.Resolve<ITask>();

            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            _isGlobalIssueReceive = isGlobalIssueReceive;

            _posBillMOPId = posBillMOPId;

            DisplayName = "Credit Notes";

            _crediteNoteListBindingSource = new BindingSource();

            // Subscribed before any data source is set, so the first current row after binding
            // already updates the selection.
            _crediteNoteListBindingSource.CurrentChanged += new EventHandler(_crediteNoteListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion

        #region Properties

        public BindingSource List
        {
            get
            {
                // Built once per instance; later reads return the same binding source without
                // querying again.
                if (_crediteNoteList == null)
                {
                    PrepareList();

                    // Raised after PrepareList has assigned the DataSource, so bound controls pick
                    // up the new table.
                    base.OnDataBindingChanged();
                }

                return _crediteNoteListBindingSource;
            }
        }
        public int SelectedPOSBillCNId { get { return _selectedPOSBillCNId; } }


        #endregion

        #region Methods/Functions

        /// <summary>
        /// Both ids must be positive, otherwise the call does nothing, for example when the list is
        /// empty and no row was ever current.
        /// </summary>
        public void ReceiveCreditNote()
        {
            if (_selectedPOSBillCNId > 0 && _posBillMOPId > 0)
            {
                _invoice.AdjustCreditNoteInFull(_posBillMOPId, _selectedPOSBillCNId);

            }
        }

        #endregion

        #region  Domain model event handlers

        protected override void BindToDomainModels()
        {

        }

        protected override void UnbindFromDomainModels()
        {
            
        }

        /// <summary>
        /// A Current that is not a DataRowView, such as null on an empty list, leaves the previous
        /// selection unchanged.
        /// </summary>
        private void _crediteNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRowView currentRowView = _crediteNoteListBindingSource.Current as DataRowView;
            if (currentRowView == null) return;
            DataRow dr = currentRowView.Row;
            _selectedPOSBillCNId = DBValueToCLRConverter.ToInt(dr["POSBillCNId"]);

            OnPropertyChanged("SelectedPOSBillCNId");
        }

        #endregion

        #region private methods        

        private void PrepareList()
        {
            // Payment rows that already carry a credit note number; those notes are kept out of
            // the list so the same note is not offered twice on one bill.
            POSBillItemCollection.POSBillMOP[] rowsCreditNote = (POSBillItemCollection.POSBillMOP[])_invoice.POSBillMOPs.Select("CreditNoteNumber is not null");
            string strCNFilter = string.Empty;
            if (rowsCreditNote.Length != 0)
            {
                strCNFilter = "CNNo not in (";
                foreach (POSBillItemCollection.POSBillMOP rowCN in rowsCreditNote)
                {
                    // Single quotes are doubled so each number stays a valid string literal inside
                    // the DataColumn filter expression.
                    strCNFilter += "'" + Convert.ToString(rowCN.CreditNoteNumber).Replace("'", "''") + "',";
                }
                // Cuts from the last comma and closes the list. Example: numbers CN1 and O'K build
                // "CNNo not in ('CN1','O''K'," which becomes "CNNo not in ('CN1','O''K')". With no
                // such rows the filter stays empty and no exclusion is added.
                strCNFilter = strCNFilter.Remove(strCNFilter.LastIndexOf(',')) + ")";
            }

            // Eight filter variants come from three choices: a customer on the bill allows notes
            // with no customer or that customer, otherwise only notes with no customer; the
            // exclusion list is appended when non-empty; non-global mode adds ISGlobalCN = 0.
            // Every variant requires IsReceived = 0 and POSOrderId is null.
            if (_invoice.Customer.HasValue)
            {
                // Quoted the same way as the note numbers because it is embedded in the filter
                // text.
                string customerId = Convert.ToString(_invoice.Customer.CustomerId).Replace("'", "''");

                if (!string.IsNullOrEmpty(strCNFilter))
                {
                    if (!_isGlobalIssueReceive)
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + customerId + "') and " + strCNFilter));
                    else
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + customerId + "') and " + strCNFilter));
                }
                else
                {
                    if (!_isGlobalIssueReceive)
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + customerId + "')"));
                    else
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + customerId + "')"));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(strCNFilter))
                {
                    if (!_isGlobalIssueReceive)
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and POSOrderId is null and CustomerId is null and " + strCNFilter));
                    else
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and CustomerId is null and " + strCNFilter));
                }
                else
                {
                    if (!_isGlobalIssueReceive)
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and POSOrderId is null and CustomerId is null"));
                    else
                        _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and CustomerId is null"));
                }
            }

            // Table-level display settings: read-only list mode, no grid lines, no current-row
            // pointer and a row height of 25.
            Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.FilterStyle, "D");
            Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.RowHeight, 25);

            // Six columns are marked visible; the id, flag and remark columns are hidden but stay
            // in each row, so the selection handler can still read POSBillCNId.
            Utilities.AddColumnProperty(_crediteNoteList.CNNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_crediteNoteList.CNDateColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_crediteNoteList.AmountColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_crediteNoteList.CustomerNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeDisplayColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_crediteNoteList.CNRDateColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.CNRPOSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.CustomerIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.IsReceivedColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.POSBillCNIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_crediteNoteList.RemarksColumn, ExtendedColumnProperties.Visible, false);



            // Each SetOrdinal shifts the other columns, so setting positions 0 to 5 in this
            // sequence puts the visible columns first in exactly this order.
            _crediteNoteList.CNNoColumn.SetOrdinal(0);
            _crediteNoteList.CNDateColumn.SetOrdinal(1);
            _crediteNoteList.AmountColumn.SetOrdinal(2);
            _crediteNoteList.CNIPOSBillNoColumn.SetOrdinal(3);
            _crediteNoteList.CNIBillTypeDisplayColumn.SetOrdinal(4);
            _crediteNoteList.CustomerNameColumn.SetOrdinal(5);


            // Captions and percentage widths apply only to the six visible columns.
            Utilities.AddColumnProperty(_crediteNoteList.CNNoColumn, ExtendedColumnProperties.Caption, "CR Note No.");
            Utilities.AddColumnProperty(_crediteNoteList.CNDateColumn, ExtendedColumnProperties.Caption, "Date");
            Utilities.AddColumnProperty(_crediteNoteList.AmountColumn, ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillNoColumn, ExtendedColumnProperties.Caption, "Ref. Bill");
            Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeDisplayColumn, ExtendedColumnProperties.Caption, "Type");
            Utilities.AddColumnProperty(_crediteNoteList.CustomerNameColumn, ExtendedColumnProperties.Caption, "Customer");


            Utilities.AddColumnProperty(_crediteNoteList.CNNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_crediteNoteList.CNDateColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_crediteNoteList.AmountColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeDisplayColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_crediteNoteList.CustomerNameColumn, ExtendedColumnProperties.WidthInPercentage, 20);


            // Assigned last so all metadata is in place before binding; the new data source can
            // also raise CurrentChanged, which records the first row's POSBillCNId.
            _crediteNoteListBindingSource.DataSource = _crediteNoteList;
        }

        #endregion

        #region ICanConnectToBroker implementation
        #endregion
    }
}
