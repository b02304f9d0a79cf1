/*
 * Lists the open credit notes for the invoice's tagged customer as a read-only grid and passes a
 * chosen note to AdjustCreditNoteInFull together with the bill entry id given to the constructor.
 * The constructor resolves the invoice, task and terminal services from the Unity container and
 * hooks the binding source's CurrentChanged handler. The List getter builds and configures the
 * table on its first read, so nothing is fetched until a view binds. Row changes flow through
 * CurrentChanged into SelectedPOSBillCNId. ReceiveCreditNote takes its id from the note passed in,
 * not from that selection.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	public class CreditNoteListPresentationDevX : PresentationModelBase
	{
		private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
		private POSBillItemCollection.CreditNotesDataTable _crediteNoteList;
		private BindingSource _crediteNoteListBindingSource;
		/// <summary>
		/// Id of the credit note in the binding source's current row; 0 until a row becomes
		/// current, and it keeps its last value when the current row goes null.
		/// </summary>
		private int _selectedPOSBillCNId;
		/// <summary>
		/// Bill entry id from the constructor; ReceiveCreditNote does nothing unless it is
		/// positive.
		/// </summary>
		private int _posBillMOPId;

		public CreditNoteListPresentationDevX(int posBillMOPId)
		{
			_invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();			
			_posBillMOPId = posBillMOPId;

			DisplayName = "Credit Notes";
			_crediteNoteListBindingSource = new BindingSource();
			// Hooked before any data source is set, so a current-row change raised when
			// PrepareList assigns DataSource is already handled.
			_crediteNoteListBindingSource.CurrentChanged += new EventHandler(_crediteNoteListBindingSource_CurrentChanged);
			BindToDomainModels(); 
		}

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Properties

        public BindingSource List
        {
            get
            {
                // A null table means the list has not been built yet, so PrepareList and the
                // OnDataBindingChanged notice run on the first read.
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
			get{ return _selectedPOSBillCNId; }
		}

        public string TaggedCustomerId
        {
            get
            {
                // Returns an empty string instead of reading CustomerId when no customer is
                // tagged.
                if (_invoice.Customer.HasValue)
                    return _invoice.Customer.CustomerId;
                else
                    return string.Empty;
            }
        }
		#endregion
        
		#region Public Methods

        /// <summary>
        /// Receiving CreditNote 
        /// </summary>
        public void ReceiveCreditNote(CreditNote creditNote)
        {
            // Both ids must be positive; otherwise the call does nothing. For example, a note with
            // POSBillCNId 0 changes nothing.
            if(creditNote.POSBillCNId>0 && _posBillMOPId>0)
            {
                _invoice.AdjustCreditNoteInFull(_posBillMOPId, creditNote.POSBillCNId);
            }
        }
        /// <summary>
        /// Check whether Credit Note list can be shown
        /// </summary>
        public bool CanSearchCreditNoteFromList()
        {
            return _invoice.CanSearchCreditNoteFromList();
        }

        #endregion
        
		#region Data Binding and Preparation

		/// <summary>
		/// Both overrides are empty but are still called from the constructor and OnDispose, so a
		/// subscription added in one belongs with a removal in the other.
		/// </summary>
		protected override void BindToDomainModels()
		{
			
		}
		protected override void UnbindFromDomainModels()
		{
			
		}

		private void _crediteNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			// Current is null when there is no current row, such as with an empty list; the
			// previous selection is kept.
			if (_crediteNoteListBindingSource.Current == null)
				return;
			System.Data.DataRow row = ((System.Data.DataRowView)_crediteNoteListBindingSource.Current).Row;
			// 0 is passed to the converter as its fallback value.
			_selectedPOSBillCNId = DBValueToCLRConverter.ToInt(row["POSBillCNId"], 0);
			OnPropertyChanged("SelectedPOSBillCNId");
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted filter literal, e.g. AB'C
		/// becomes AB''C; null stays null.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void PrepareList()
		{
			// With a customer tagged, the filter keeps notes that are not received, have no
			// POSOrderId and either have no customer or belong to that customer. Without a tagged
			// customer, it keeps only notes that have no customer.
			if(_invoice.Customer.HasValue)
				_crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and (CustomerId is null or CustomerId ='" + EscapeFilterValue(_invoice.Customer.CustomerId) + "')"));
            else
                _crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and POSOrderId is null and CustomerId is null"));

			// Table-level hints are set before DataSource is assigned at the end, so they are in
			// place when the grid binds.
			Utilities.AddTableProperty(_crediteNoteList,ExtendedTableProperties.CurrentRowPointer, false);
			Utilities.AddTableProperty(_crediteNoteList,ExtendedTableProperties.GridLines,"N");
			Utilities.AddTableProperty(_crediteNoteList,ExtendedTableProperties.ListMode, true);
			Utilities.AddTableProperty(_crediteNoteList,ExtendedTableProperties.FilterStyle, "D");
			Utilities.AddTableProperty(_crediteNoteList,ExtendedTableProperties.ReadOnly, true);
			Utilities.AddTableProperty(_crediteNoteList,ExtendedTableProperties.RowHeight, 25);
            
			Utilities.AddColumnProperty(_crediteNoteList.CNNoColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_crediteNoteList.CNDateColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_crediteNoteList.AmountColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillNoColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_crediteNoteList.CustomerNameColumn,ExtendedColumnProperties.Visible, true);

			Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillIdColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeColumn,ExtendedColumnProperties.Visible, false);
			// The display form of the bill type is shown, while the raw bill type column stays
			// hidden.
			Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeDisplayColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_crediteNoteList.CNRDateColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_crediteNoteList.CNRPOSBillIdColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_crediteNoteList.CustomerIdColumn,ExtendedColumnProperties.Visible, false);

			Utilities.AddColumnProperty(_crediteNoteList.IsReceivedColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_crediteNoteList.POSBillCNIdColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_crediteNoteList.RemarksColumn,ExtendedColumnProperties.Visible, false);

			// Moves the six shown columns to positions 0 to 5 in display order, and the rest
			// follow after them.
			_crediteNoteList.CNNoColumn.SetOrdinal(0);
			_crediteNoteList.CNDateColumn.SetOrdinal(1);
			_crediteNoteList.AmountColumn.SetOrdinal(2);
			_crediteNoteList.CNIPOSBillNoColumn.SetOrdinal(3);
			_crediteNoteList.CNIBillTypeDisplayColumn.SetOrdinal(4);
			_crediteNoteList.CustomerNameColumn.SetOrdinal(5);

			Utilities.AddColumnProperty(_crediteNoteList.CNNoColumn,ExtendedColumnProperties.Caption, "CR Note No.");
			Utilities.AddColumnProperty(_crediteNoteList.CNDateColumn,ExtendedColumnProperties.Caption, "Date");
			Utilities.AddColumnProperty(_crediteNoteList.AmountColumn,ExtendedColumnProperties.Caption, "Amount");
			Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillNoColumn,ExtendedColumnProperties.Caption, "Ref. Bill");
			Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeDisplayColumn,ExtendedColumnProperties.Caption, "Type");
			Utilities.AddColumnProperty(_crediteNoteList.CustomerNameColumn,ExtendedColumnProperties.Caption, "Customer");

			Utilities.AddColumnProperty(_crediteNoteList.CNNoColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_crediteNoteList.CNDateColumn,ExtendedColumnProperties.WidthInPercentage, 15);
			Utilities.AddColumnProperty(_crediteNoteList.AmountColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_crediteNoteList.CNIPOSBillNoColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_crediteNoteList.CNIBillTypeDisplayColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_crediteNoteList.CustomerNameColumn,ExtendedColumnProperties.WidthInPercentage, 20);

			// Assigned last, so the binding source sees a fully configured table. This assignment
			// can raise CurrentChanged and set the selection from the first row.
			_crediteNoteListBindingSource.DataSource =  _crediteNoteList;
		}

		#endregion
	}
}
