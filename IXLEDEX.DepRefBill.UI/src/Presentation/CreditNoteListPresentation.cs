/*
 * Lists credit notes that can be applied to one payment line of a deposit or refund bill, and
 * assigns the chosen one. The constructor resolves the shared business object and wires the
 * BindingSource selection handler. The table itself is built lazily on the first read of List:
 * PrepareList queries notes through GetCreditNotes with a filter string and attaches grid display
 * settings. Moving the current row updates SelectedPOSBillCNId, and ReceiveCreditNote passes that
 * id with the MOP id to AssignCreditNote.
 */
namespace IXLEDEX.DepRefBill.UI.Presentation
{
    using System;    
    using System.Windows.Forms;
    using Microsoft.Practices.Unity;
    using VeldeBex;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Core;
    using IXLEDEX.SharedUI;
    using NPOS.Types.DepRefBill;
    using System.Data;

    public class CreditNoteListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Resolved in the constructor from caller and bill type. PrepareList reads its MOP rows,
        /// DepRefType and Customer, and ReceiveCreditNote writes through it.
        /// </summary>
        private IDepRefBillBase _depRefBillBase;

        #region DataSource

        /// <summary>
        /// Null until List is first read. That null check is what limits PrepareList to a single
        /// run per instance.
        /// </summary>
        private DepRefBillCollection.CreditNotesDataTable _crediteNoteList;
        private BindingSource _crediteNoteListBindingSource;

        #endregion


        /// <summary>
        /// Zero until the binding source reports a current row. ReceiveCreditNote does nothing
        /// while it is zero.
        /// </summary>
        private int _selectedPOSBillCNId;
        private int _posBillMOPId;
        private string _caller;
        private string _billType;



        public CreditNoteListPresentation(int posBillMOPId, string caller, string billType)
        {
            _posBillMOPId = posBillMOPId;
            _caller = caller;
            _billType = billType;

            // Only the pairs B/D, B/R and P/D assign _depRefBillBase, choosing between the
            // back-office deposit, back-office refund and POS deposit interfaces.
            if (_caller == "B" && _billType == "D") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");
        


            DisplayName = "Credit Notes";            
            _crediteNoteListBindingSource = new BindingSource();
            // Subscribed before any data source is set, so the first current row after binding is
            // picked up as well.
            _crediteNoteListBindingSource.CurrentChanged += new EventHandler(_crediteNoteListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // The first access builds the table and raises OnDataBindingChanged. Later reads
                // return the same BindingSource without querying again, so the list is not
                // refreshed for the life of this instance.
                if (_crediteNoteList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _crediteNoteListBindingSource;
            }
        }

        public int SelectedPOSBillCNId
        {
            get { return _selectedPOSBillCNId; }
        }

        public void ReceiveCreditNote()
        {
            // Both ids must be positive. With no row selected, or a non-positive MOP id, nothing
            // is assigned.
            if (_selectedPOSBillCNId > 0 && _posBillMOPId > 0){
                _depRefBillBase.AssignCreditNote(_posBillMOPId, _selectedPOSBillCNId);
            }
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void _crediteNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is a DataRowView when bound to the DataTable. A null Current, as with an
            // empty list, leaves the previous selection unchanged.
            DataRowView currentView = _crediteNoteListBindingSource.Current as DataRowView;
            if (currentView == null) return;
            DataRow dr = currentView.Row;

            _selectedPOSBillCNId = DBValueToCLRConverter.ToInt(dr["POSBillCNId"], 0);
            // The notification lets bound views react to the newly selected id.
            OnPropertyChanged("SelectedPOSBillCNId");
        }

        private void PrepareList()
        {
            // Collects the credit note numbers already placed on any MOP row of this bill, so
            // those notes are not offered again.
            DepRefBillCollection.DepRefBillMOPsRow[] rows = (DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillBase.DepRefBillMOPs.Select("CreditNoteNumber is not null");
            string cns = string.Empty;

            // With no such rows, cns stays empty and each filter below is built without the
            // exclusion clause.
            if (rows.Length > 0)
            {
                cns = "CNNo not in (";
                foreach (DepRefBillCollection.DepRefBillMOPsRow row in rows)
                {
                    cns = cns + "'" + EscapeFilterValue(row.CreditNoteNumber) + "',";
                }
                // Removing everything from the last comma onward and closing the bracket turns the
                // numbers CN1 and O'K into CNNo not in ('CN1','O''K').
                cns = cns.Remove(cns.LastIndexOf(',')) + ")";
            }

            // Both types require IsReceived = 0. Type D also requires POSOrderId is null, while
            // type R omits that condition.
            if (_depRefBillBase.DepRefType == "D")
            {
                // With a customer on the bill, notes without a customer or belonging to that
                // customer qualify; without one, only notes with no customer are listed. The R
                // branch below applies the same customer rule.
                if (_depRefBillBase.Customer.HasValue)
                {
                    if (!string.IsNullOrEmpty(cns))
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + EscapeFilterValue(_depRefBillBase.Customer.CustomerId) + "') and " + cns));
                    else
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + EscapeFilterValue(_depRefBillBase.Customer.CustomerId) + "')"));
                }
                else
                {
                    if (!string.IsNullOrEmpty(cns))
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and CustomerId is null and " + cns));
                    else
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and CustomerId is null"));
                }
            }
            else if (_depRefBillBase.DepRefType == "R")
            {
                if (_depRefBillBase.Customer.HasValue)
                {
                    if (!string.IsNullOrEmpty(cns))
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and (CustomerId is null or CustomerId ='" + EscapeFilterValue(_depRefBillBase.Customer.CustomerId) + "') and " + cns));
                    else
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and (CustomerId is null or CustomerId ='" + EscapeFilterValue(_depRefBillBase.Customer.CustomerId) + "')"));
                }
                else
                {
                    if (!string.IsNullOrEmpty(cns))
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and CustomerId is null and " + cns));
                    else
                        _crediteNoteList = _depRefBillBase.GetCreditNotes(new FilterCriteria("IsReceived = 0 and CustomerId is null"));
                }
            }

            #region Set up properties
            // Extended properties on the table and its columns carry the grid layout: read-only
            // list mode with row height 25, plus the visibility, order, captions and widths set
            // below.
            _crediteNoteList.AddTableProperty(ExtendedTableProperties.CurrentRowPointer, false);
            _crediteNoteList.AddTableProperty(ExtendedTableProperties.GridLines, "N");
            _crediteNoteList.AddTableProperty(ExtendedTableProperties.ListMode, true);
            _crediteNoteList.AddTableProperty(ExtendedTableProperties.FilterStyle, "D");
            _crediteNoteList.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _crediteNoteList.AddTableProperty(ExtendedTableProperties.RowHeight, 25);

            // Eight columns are shown. Ids, the raw bill type, the receipt fields, remarks, the
            // POS order id and the adjustment amount are hidden, and the type display column is
            // shown in place of the raw type.
            _crediteNoteList.CNNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.CNDateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.AmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.CNIPOSBillNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.CustomerNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.CNIPOSBillIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.CNIBillTypeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.CNIBillTypeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.CNRDateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.CNRPOSBillIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.CustomerIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.IsReceivedColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.POSBillCNIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.RemarksColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.POSOrderIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.OrderNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _crediteNoteList.CNRAdjAmtColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _crediteNoteList.PendingAmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            
            // Moves the eight visible columns to positions 0 to 7 in turn, so the hidden columns
            // end up after them.
            _crediteNoteList.CNNoColumn.SetOrdinal(0);
            _crediteNoteList.CNDateColumn.SetOrdinal(1);
            _crediteNoteList.AmountColumn.SetOrdinal(2);
            _crediteNoteList.CNIPOSBillNoColumn.SetOrdinal(3);
            _crediteNoteList.CNIBillTypeDisplayColumn.SetOrdinal(4);
            _crediteNoteList.CustomerNameColumn.SetOrdinal(5);
            _crediteNoteList.OrderNoColumn.SetOrdinal(6);
            _crediteNoteList.PendingAmountColumn.SetOrdinal(7);

            _crediteNoteList.CNNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "CR Note No.");
            _crediteNoteList.CNDateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Date");
            _crediteNoteList.AmountColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Amount");
            _crediteNoteList.CNIPOSBillNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Ref. Bill");
            _crediteNoteList.CNIBillTypeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Type");
            _crediteNoteList.CustomerNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Customer");
            _crediteNoteList.OrderNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "POS Order No.");
            _crediteNoteList.PendingAmountColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Pending Value");

            // Widths are percentages set per column, listed in the same order as the ordinals.
            _crediteNoteList.CNNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _crediteNoteList.CNDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _crediteNoteList.AmountColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _crediteNoteList.CNIPOSBillNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _crediteNoteList.CNIBillTypeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _crediteNoteList.CustomerNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _crediteNoteList.OrderNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _crediteNoteList.PendingAmountColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
           
            #endregion

            // Bound last so the grid first sees the table with every property already set. This
            // also raises CurrentChanged for the first row.
            _crediteNoteListBindingSource.DataSource = _crediteNoteList;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted literal of the filter strings
        /// built above. Convert.ToString turns null into an empty string.
        /// </summary>
        private static string EscapeFilterValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
