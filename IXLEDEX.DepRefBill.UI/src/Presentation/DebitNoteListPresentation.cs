/*
 * Lists the customer's debit notes that are not yet adjusted and assigns the chosen one to one
 * payment line of a deposit or refund bill. The constructor resolves the shared business object
 * and hooks the BindingSource selection event. The first read of List builds and formats the table
 * through PrepareList. The current grid row sets SelectedPOSBillDNId, which ReceiveDebitNote sends
 * with the MOP id to AssignDebitNote.
 */
namespace IXLEDEX.DepRefBill.UI.Presentation
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Microsoft.Practices.Unity;
    using VeldeBex;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Core;
    using IXLEDEX.SharedUI;
    using NPOS.Types.DepRefBill;

    public class DebitNoteListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Resolved from caller and bill type. It supplies the customer for the filter and performs
        /// the assignment.
        /// </summary>
        private IDepRefBillBase _depRefBillBase;

        #region DataSource

        /// <summary>
        /// Null until List is first read, which makes PrepareList run only once.
        /// </summary>
        private DepRefBillCollection.DebitNotesDataTable _debitNoteList;
        private BindingSource _debitNoteListBindingSource;

        #endregion


        /// <summary>
        /// Set from the current grid row. Zero means nothing is selected, which blocks
        /// ReceiveDebitNote.
        /// </summary>
        private int _selectedPOSBillDNId;
        private int _posBillMOPId;
        private string _caller;
        private string _billType;

        public DebitNoteListPresentation(int posBillMOPId, string caller, string billType)
        {
            _posBillMOPId = posBillMOPId;
            DisplayName = "Debit Notes";
            _caller = caller;
            _billType = billType;

            // Only the pairs B/D, B/R and P/D assign _depRefBillBase, choosing between the
            // back-office deposit, back-office refund and POS deposit interfaces.
            if (_caller == "B" && _billType == "D") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");
            
            _debitNoteListBindingSource = new BindingSource();
            // Hooked before any data source exists, so the first current row after binding is
            // captured.
            _debitNoteListBindingSource.CurrentChanged += new EventHandler(_debitNoteListBindingSource_CurrentChanged);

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
                // Built on the first access only; later reads reuse the same data without querying
                // again.
                if (_debitNoteList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _debitNoteListBindingSource;
            }
        }

        public int SelectedPOSBillDNId
        {
            get { return _selectedPOSBillDNId; }
        }

        public void ReceiveDebitNote()
        {
            // Assigns only when a row has been selected and the MOP id is positive.
            if (_selectedPOSBillDNId > 0 && _posBillMOPId > 0)
            {
                _depRefBillBase.AssignDebitNote(_posBillMOPId, _selectedPOSBillDNId);
            }
        }

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        private void _debitNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // A null Current, as with an empty list, keeps the previous id.
            DataRowView currentView = _debitNoteListBindingSource.Current as DataRowView;
            if (currentView == null) return;
            DataRow dr = currentView.Row;

            // The notification lets bound views react to the newly selected id.
            _selectedPOSBillDNId = DBValueToCLRConverter.ToInt(dr["POSBillDNId"], 0);
            OnPropertyChanged("SelectedPOSBillDNId");
        }

        private void PrepareList()
        {
            // Only notes with IsAdjusted = 0 and exactly the bill's customer are fetched; notes
            // without a customer are not included. The customer id is escaped, so O'K becomes
            // 'O''K' in the filter.
            _debitNoteList = _depRefBillBase.GetDebitNotes(new FilterCriteria("IsAdjusted = 0 and CustomerId ='" + EscapeFilterValue(_depRefBillBase.Customer.CustomerId) + "'"));
            
            #region Set up properties
            // Table-level extended properties give a read-only list in list mode with row height
            // 25.
            _debitNoteList.AddTableProperty(ExtendedTableProperties.CurrentRowPointer, false);
            _debitNoteList.AddTableProperty(ExtendedTableProperties.GridLines, "N");
            _debitNoteList.AddTableProperty(ExtendedTableProperties.ListMode, true);
            _debitNoteList.AddTableProperty(ExtendedTableProperties.FilterStyle, "D");
            _debitNoteList.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _debitNoteList.AddTableProperty(ExtendedTableProperties.RowHeight, 25);

            // Six columns are shown. Ids, the raw bill type, the adjustment fields, IsAdjusted and
            // remarks are hidden, and the type display column is shown in place of the raw type.
            _debitNoteList.DNNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _debitNoteList.DNDateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _debitNoteList.AmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _debitNoteList.DNIBillNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _debitNoteList.CustomerNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _debitNoteList.DNIBillTypeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _debitNoteList.DNIBillTypeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _debitNoteList.DNADateColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _debitNoteList.DNABillIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _debitNoteList.CustomerIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _debitNoteList.IsAdjustedColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _debitNoteList.POSBillDNIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _debitNoteList.RemarksColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);


            // The six visible columns take positions 0 to 5 in turn, ahead of the hidden ones.
            _debitNoteList.DNNoColumn.SetOrdinal(0);
            _debitNoteList.DNDateColumn.SetOrdinal(1);
            _debitNoteList.AmountColumn.SetOrdinal(2);
            _debitNoteList.DNIBillNoColumn.SetOrdinal(3);
            _debitNoteList.DNIBillTypeDisplayColumn.SetOrdinal(4);
            _debitNoteList.CustomerNameColumn.SetOrdinal(5);


            _debitNoteList.DNNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "DB Note No.");
            _debitNoteList.DNDateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Date");
            _debitNoteList.AmountColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Amount");
            _debitNoteList.DNIBillNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Ref. Bill");
            _debitNoteList.DNIBillTypeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Type");
            _debitNoteList.CustomerNameColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Customer");

            // Widths are percentages, listed in the same order as the ordinals.
            _debitNoteList.DNNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _debitNoteList.DNDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _debitNoteList.AmountColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _debitNoteList.DNIBillNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _debitNoteList.DNIBillTypeDisplayColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _debitNoteList.CustomerNameColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            #endregion

            // Bound last so the grid sees the table already formatted. This also raises
            // CurrentChanged for its first row.
            _debitNoteListBindingSource.DataSource = _debitNoteList;
        }

        /// <summary>
        /// Doubles single quotes for the quoted CustomerId literal. Convert.ToString turns null
        /// into an empty string.
        /// </summary>
        private static string EscapeFilterValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
