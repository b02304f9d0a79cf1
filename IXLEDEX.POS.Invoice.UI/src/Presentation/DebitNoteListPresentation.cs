/*
 * Lists the tagged customer's unadjusted debit notes as a read-only grid and assigns the selected
 * one to the bill entry whose id was passed in. Services are resolved from the Unity container in
 * the constructor. The List getter builds and configures the table on its first read, and
 * CurrentChanged copies the current row's POSBillDNId into SelectedPOSBillDNId. AdjustDebitNote
 * works from that stored selection, so a row must have been current before it is called. With no
 * customer tagged, the list is an empty table rather than a query result.
 */
using IXLEDEX.POS.Invoice.Business;
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;


namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	public class DebitNoteListPresentation : PresentationModelBase
	{
		private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
		private POSBillItemCollection.DebitNotesDataTable _debitNoteList;
		private BindingSource _debitNoteListBindingSource;
		/// <summary>
		/// Starts at 0, which AdjustDebitNote treats as no selection. A null current row leaves the
		/// last value in place.
		/// </summary>
		private int _selectedPOSBillDNId;
		private int _posBillMOPId;

		public DebitNoteListPresentation(int posBillMOPId)
		{
			_invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();			
			_posBillMOPId = posBillMOPId;

			DisplayName = "Debit Notes";
			_debitNoteListBindingSource = new BindingSource();
			// Removed again in OnDispose. Removing with a new delegate works because delegates for
			// the same method on the same instance compare equal.
			_debitNoteListBindingSource.CurrentChanged += new EventHandler(_debitNoteListBindingSource_CurrentChanged);
			BindToDomainModels(); 
		}

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			_debitNoteListBindingSource.CurrentChanged -= new EventHandler(_debitNoteListBindingSource_CurrentChanged);
			base.OnDispose();
		}
		#region Properties

        public BindingSource List
        {
            get
            {
                // Built once on first read; PrepareList always assigns the table, including the
                // empty one when no customer is tagged.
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
			get{ return _selectedPOSBillDNId; }
		}
	
		#endregion

		#region Public Methods

		/// <summary>
		/// Adjusting DebitNote from Bill
		/// </summary>
		public void AdjustDebitNote()
		{
			// Both ids must be positive or nothing is assigned. For example, before any row has
			// been current the selection is 0, so the call does nothing.
			if(_selectedPOSBillDNId>0 && _posBillMOPId>0)
			{
				_invoice.AssignDebitNote(_posBillMOPId, _selectedPOSBillDNId);
			}
		}

		#endregion
        
		#region Data Binding and Preparation

		protected override void BindToDomainModels()
		{
			
		}
		protected override void UnbindFromDomainModels()
		{
			
		}

		private void _debitNoteListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			if (_debitNoteListBindingSource.Current == null)
				return;
			System.Data.DataRow row = ((System.Data.DataRowView)_debitNoteListBindingSource.Current).Row;
			// 0 is passed to the converter as its fallback value.
			_selectedPOSBillDNId = DBValueToCLRConverter.ToInt(row["POSBillDNId"], 0);
			OnPropertyChanged("SelectedPOSBillDNId");
		}

		private static string EscapeFilterValue(string value)
		{
			// Doubles single quotes for the quoted CustomerId literal, e.g. AB'C becomes AB''C;
			// null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		private void PrepareList()
		{
            // Only notes of the tagged customer with IsAdjusted = 0 are fetched, so notes without
            // a customer never appear here. With no customer tagged, a new empty typed table is
            // used so the column setup below still has columns to work on.
            if (_invoice.Customer.HasValue)
                _debitNoteList = _invoice.GetDebitNotes(new FilterCriteria("IsAdjusted = 0 and CustomerId ='" + EscapeFilterValue(_invoice.Customer.CustomerId) + "'"));
            else
                _debitNoteList = new POSBillItemCollection.DebitNotesDataTable();

            Utilities.AddTableProperty(_debitNoteList, ExtendedTableProperties.CurrentRowPointer, false);
			Utilities.AddTableProperty(_debitNoteList,ExtendedTableProperties.GridLines,"N");
			Utilities.AddTableProperty(_debitNoteList,ExtendedTableProperties.ListMode, true);
			Utilities.AddTableProperty(_debitNoteList,ExtendedTableProperties.FilterStyle, "D");
			Utilities.AddTableProperty(_debitNoteList,ExtendedTableProperties.ReadOnly, true);
			Utilities.AddTableProperty(_debitNoteList,ExtendedTableProperties.RowHeight, 25);

			Utilities.AddColumnProperty(_debitNoteList.DNNoColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_debitNoteList.DNDateColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_debitNoteList.AmountColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn,ExtendedColumnProperties.Visible, true);
			// Customer name is hidden because the filter gives every row the tagged customer, yet
			// it is still ordered, captioned and sized below.
			Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn,ExtendedColumnProperties.Visible, false);

			Utilities.AddColumnProperty(_debitNoteList.DNIBillIdColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn,ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(_debitNoteList.DNADateColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.DNABillIdColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.CustomerIdColumn,ExtendedColumnProperties.Visible, false);

			Utilities.AddColumnProperty(_debitNoteList.IsAdjustedColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.POSBillDNIdColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.RemarksColumn,ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(_debitNoteList.DNABillTypeColumn,ExtendedColumnProperties.Visible, false);


			// Moves the five shown columns and the hidden customer name into positions 0 to 5, and
			// the rest follow.
			_debitNoteList.DNNoColumn.SetOrdinal(0);
			_debitNoteList.DNDateColumn.SetOrdinal(1);
			_debitNoteList.AmountColumn.SetOrdinal(2);
			_debitNoteList.DNIBillNoColumn.SetOrdinal(3);
			_debitNoteList.DNIBillTypeDisplayColumn.SetOrdinal(4);
			_debitNoteList.CustomerNameColumn.SetOrdinal(5);

			Utilities.AddColumnProperty(_debitNoteList.DNNoColumn,ExtendedColumnProperties.Caption, "Debit Note No.");
			Utilities.AddColumnProperty(_debitNoteList.DNDateColumn,ExtendedColumnProperties.Caption, "Date");
			Utilities.AddColumnProperty(_debitNoteList.AmountColumn,ExtendedColumnProperties.Caption, "Amount");
			Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn,ExtendedColumnProperties.Caption, "Ref. Bill");
			Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn,ExtendedColumnProperties.Caption, "Type");
			Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn,ExtendedColumnProperties.Caption, "Customer");

			
			Utilities.AddColumnProperty(_debitNoteList.DNNoColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_debitNoteList.DNDateColumn,ExtendedColumnProperties.WidthInPercentage, 15);
			Utilities.AddColumnProperty(_debitNoteList.AmountColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_debitNoteList.DNIBillNoColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_debitNoteList.DNIBillTypeDisplayColumn,ExtendedColumnProperties.WidthInPercentage, 20);
			Utilities.AddColumnProperty(_debitNoteList.CustomerNameColumn,ExtendedColumnProperties.WidthInPercentage, 20);

			
            // The date column gets an explicit format, taken from the application's short date
            // format.
            Utilities.AddColumnProperty(_debitNoteList.DNDateColumn, ExtendedColumnProperties.Format, VeldeBex.AppContext.ShortDateFormat);
			// Assigned last, so the grid binds to a fully configured table. This assignment can
			// raise CurrentChanged and set the selection from the first row.
			_debitNoteListBindingSource.DataSource =  _debitNoteList;
		}

		#endregion
	}
}
