/*
 * Lists the current customer's unadjusted debit notes for a grid, tracks which one is selected,
 * and assigns it to the payment entry whose id was passed to the constructor. The constructor
 * resolves the invoice, task and terminal services and subscribes to selection changes before any
 * data exists. The first read of List builds and configures the table through PrepareList, then
 * raises OnDataBindingChanged. Each change of the current row copies its POSBillDNId into
 * SelectedPOSBillDNId, which AdjustDebitNote later sends to the invoice together with the stored
 * payment id.
 */
using System;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using IXLEDEX.POS.Invoice;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal;
using IXLEDEX.POS.Task;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;


using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class DebitNoteListPresentation : PresentationModelBase
    {
        #region Private Data Members

        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;
        
        /// <summary>
        /// Stays null until PrepareList finds a customer, so it doubles as the flag that tells the
        /// List getter whether the table is built.
        /// </summary>
        POSBillItemCollection.DebitNotesDataTable _debitNoteList;
        BindingSource _debitNoteListBindingSource;
        /// <summary>
        /// Zero means nothing is selected, and AdjustDebitNote does nothing while it is zero.
        /// </summary>
        int _selectedPOSBillDNId = 0;
        /// <summary>
        /// Set only by the constructor; a value of zero or less blocks AdjustDebitNote for the life
        /// of this object.
        /// </summary>
        private int _posBillMOPId;

        #endregion

        #region Construction / Destruction 
        /// <summary>
        /// Base Constructor
        /// </summary>
        public DebitNoteListPresentation(int posBillMOPId)
            : base()
        {
            // Resolve the references


            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _posBillMOPId = posBillMOPId;
            DisplayName = "Debit Notes";
            _debitNoteListBindingSource = new BindingSource();
            // Subscribed before PrepareList assigns the data source, so selection changes from the
            // first binding onward reach the handler.
            _debitNoteListBindingSource.CurrentChanged += new EventHandler(_debitNoteListBindingSource_CurrentChanged);
            BindToDomainModels();
        }

        /// <summary>
        /// This method is called before the object is disposed
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            // Removing a new delegate instance works because delegates compare equal when target
            // and method match.
            _debitNoteListBindingSource.CurrentChanged -= new EventHandler(_debitNoteListBindingSource_CurrentChanged);
            base.OnDispose();
        }

        #endregion

        #region Properties

        #region Data Properties

        public BindingSource List
        {
            get
            {
                // With no customer the table stays null, so every read runs PrepareList and raises
                // OnDataBindingChanged again, and returns a binding source that has no data
                // source.
                if (_debitNoteList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _debitNoteListBindingSource;
            }
        }

        public int SelectedPOSBillDNId { get { return _selectedPOSBillDNId; } }

        #endregion

        #endregion

        #region Functions

        public void AdjustDebitNote()
        {
            // Both ids must be positive; for example, with no row chosen the selected id is 0 and
            // the call is skipped without any message.
            if (_selectedPOSBillDNId > 0 && _posBillMOPId >0)
            {
                _invoice.AssignDebitNote(_posBillMOPId, _selectedPOSBillDNId);
            }
        }

        #endregion

        #region Domain Model bind / unbind

        /// <summary>
        /// Add methods of domain model events to method handlers
        /// </summary>
        protected override void BindToDomainModels()
        {
            //Add methods of domain model events to method handlers
        }

        /// <summary>
        /// Remove methods of domain model events from method handlers
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            //Remove methods of domain model events from method handlers
        }

        #endregion

        #region Domain Model event methods

        #endregion

        #region Control event methods

        void _debitNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty or has no data source; the handler then
            // returns and keeps the previous selected id.
            DataRowView currentRow = _debitNoteListBindingSource.Current as DataRowView;
            if (currentRow == null)
                return;

            DataRow dr = currentRow.Row;

            // The 0 passed as the fallback leaves AdjustDebitNote a no-op for this row, and the
            // property change lets bound views refresh.
            _selectedPOSBillDNId = DBValueToCLRConverter.ToInt(dr["POSBillDNId"], 0);
            OnPropertyChanged("SelectedPOSBillDNId");
        }

        #endregion

        #region Private functions

        private void PrepareList()
        {
            // Keeps only unadjusted notes of the current customer; single quotes in the id are
            // doubled, so an id such as A'1 becomes A''1 and stays inside the string literal.
            if (_invoice.Customer.HasValue)
                _debitNoteList = _invoice.GetDebitNotes(new FilterCriteria("IsAdjusted = 0 and CustomerId ='" + Convert.ToString(_invoice.Customer.CustomerId).Replace("'", "''") + "'"));

            // Without a customer nothing is configured and the binding source keeps no data
            // source.
            if (_debitNoteList == null)
                return;

            // Set grid extended properties
            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.CurrentRowPointer, false);
            // These table-level hints are stored on the DataTable itself, so the grid that binds
            // the list reads them from there.
            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.FilterStyle, "D");
            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.RowHeight, 25);

            // Set grid extended column properites
            Utilities.AddColumnProperty(_debitNoteList.DNNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_debitNoteList.AmountColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.DNIBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn, ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(_debitNoteList.DNADateColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.DNABillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.CustomerIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.IsAdjustedColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.POSBillDNIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.RemarksColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_debitNoteList.DNABillTypeColumn, ExtendedColumnProperties.Visible, false);

            // Each SetOrdinal moves a column and shifts the rest; going in ascending order keeps
            // every earlier placement at its index.
            _debitNoteList.DNNoColumn.SetOrdinal(0);
            _debitNoteList.DNDateColumn.SetOrdinal(1);
            _debitNoteList.AmountColumn.SetOrdinal(2);
            _debitNoteList.DNIBillNoColumn.SetOrdinal(3);
            _debitNoteList.DNIBillTypeDisplayColumn.SetOrdinal(4);
            _debitNoteList.CustomerNameColumn.SetOrdinal(5);

            Utilities.AddColumnProperty(_debitNoteList.DNNoColumn, ExtendedColumnProperties.Caption, "Debit Note No.");
            Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, ExtendedColumnProperties.Caption, "Date");
            Utilities.AddColumnProperty(_debitNoteList.AmountColumn, ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn, ExtendedColumnProperties.Caption, "Ref. Bill");
            Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn, ExtendedColumnProperties.Caption, "Type");
            Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn, ExtendedColumnProperties.Caption, "Customer");

            // The five visible columns add up to 20 + 15 + 20 + 20 + 20 = 95 percent; the 20 given
            // to the hidden customer column is not counted.
            Utilities.AddColumnProperty(_debitNoteList.DNNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(_debitNoteList.AmountColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            // Dates follow the application's short date format rather than the machine's.
            Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, ExtendedColumnProperties.Format, AppContext.ShortDateFormat);

            // Assigned last, so the grid receives a table that already carries every extended
            // property and the final column order.
            _debitNoteListBindingSource.DataSource = _debitNoteList;
        }
        #endregion
    }
}
