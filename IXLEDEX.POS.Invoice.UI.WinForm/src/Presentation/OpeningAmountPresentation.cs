/*
 * Three presentation models back POS invoice dialogs: entering the terminal session's opening
 * amount, picking an unreceived credit note for a payment-mode row, and recording credit card
 * details, optionally from a Plutus card exchange. Each constructor resolves the invoice, task and
 * current-terminal services from the Unity container, sets DisplayName, then loads its starting
 * state. The view binds to the public properties and then calls the action method (SetOpeningAmt,
 * ReceiveCreditNote, Save or StartPlutusTransaction) that writes back through the invoice or
 * terminal service. Credit note and card rows are identified by the payment-mode row id given to
 * the constructor.
 */
using System;
using System.Collections.Generic;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;


namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation {
	public class OpeningAmountPresentation : PresentationModelBase {
		private IInvoice _invoice = null;
		private ITask _task = null;
		private ICurrentTerminal _terminal = null;

		/// <summary>
		/// Null means no amount is entered; it is passed on unchanged by SetOpeningAmt.
		/// </summary>
		private decimal? _openingAmt = null;

		public OpeningAmountPresentation() {
			_invoice = Unity.Instance.Resolve<IInvoice>();
			_task = Unity.Instance.Resolve<ITask>();
			_terminal = Unity.Instance.Resolve<ICurrentTerminal>();

			DisplayName = "Opening Amount";

			BindToDomainModels();
		}

		protected override void OnDispose() {
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Public properties
		/// <summary>
		/// The setter only stores the value and raises no property change, so the view must push
		/// edits here before SetOpeningAmt runs.
		/// </summary>
		public decimal? OpeningAmt {
			get { return _openingAmt; }
			set { _openingAmt = value; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Sends whatever the property holds, including null, to the terminal service.
		/// </summary>
		public void SetOpeningAmt() {
			_terminal.SetOpeningAmt(_openingAmt);
		}
		#endregion

		#region Binding Domain Model / Presentation Model
		protected override void BindToDomainModels() {
			// Starts from the session's current opening amount, then raises the binding change so
			// a view that is already listening rebinds.
			_openingAmt = _terminal.CurrentSession.OpeningAmount;
			OnDataBindingChanged();
		}

		protected override void UnbindFromDomainModels() {
		}
		#endregion
	}

	public class CreditNoteListPresentation : PresentationModelBase {

		private IInvoice _invoice = null;
		private ITask _task = null;
		private ICurrentTerminal _terminal = null;

		private POSBillItemCollection.CreditNotesDataTable _crediteNoteList = null;
		private System.Windows.Forms.BindingSource _crediteNoteListBindingSource = null;
		private int _selectedPOSBillCNId = 0;
		private int _posBillMOPId = 0;

		public CreditNoteListPresentation(int posBillMOPId) {
			_invoice = Unity.Instance.Resolve<IInvoice>();
			_task = Unity.Instance.Resolve<ITask>();
			_terminal = Unity.Instance.Resolve<ICurrentTerminal>();
			_posBillMOPId = posBillMOPId;

			DisplayName = "Credit Notes";

			_crediteNoteListBindingSource = new System.Windows.Forms.BindingSource();
			_crediteNoteListBindingSource.CurrentChanged += new EventHandler(_crediteNoteListBindingSource_CurrentChanged);

			BindToDomainModels();
		}

		protected override void OnDispose() {
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Public properties
		/// <summary>
		/// The list is built lazily on the first read. It is assigned before OnDataBindingChanged
		/// fires, so a handler that reads List again gets the same binding source without
		/// rebuilding it.
		/// </summary>
		public System.Windows.Forms.BindingSource List {
			get {
				if(_crediteNoteList == null) {
					PrepareList();
					OnDataBindingChanged();
				}
				return _crediteNoteListBindingSource;
			}
		}

		public int SelectedPOSBillCNId {
			get { return _selectedPOSBillCNId; }
		}
		#endregion

		#region Public methods
		public void ReceiveCreditNote() {
			// Both ids must be positive, so nothing is assigned when no row is current (selection
			// 0) or when the constructor got 0.
			if(_selectedPOSBillCNId > 0 && _posBillMOPId > 0) {
				_invoice.AssignCreditNote(_posBillMOPId, _selectedPOSBillCNId);
			}
		}
		#endregion

		#region Binding Domain Model / Presentation Model
		protected override void BindToDomainModels() {
		}

		protected override void UnbindFromDomainModels() {

		}
		#endregion

		#region Event Handling
		private void _crediteNoteListBindingSource_CurrentChanged(object sender, EventArgs e) {
			// Reads Current as a DataRowView; with no current row nothing is selected. This runs whenever the position changes, including
			// when the data source is first set.
			System.Data.DataRowView view = _crediteNoteListBindingSource.Current as System.Data.DataRowView;
			// A DBNull or unconvertible id falls back to 0, which ReceiveCreditNote treats as no
			// selection.
			_selectedPOSBillCNId = view == null ? 0 : DBValueToCLRConverter.ToInt(view.Row["POSBillCNId"], 0);
			OnPropertyChanged("SelectedPOSBillCNId");
		}
		#endregion
		#region private methods
		private void PrepareList() {
			// With a customer, unreceived notes that have no customer or belong to this customer
			// are listed. Without one, only unreceived notes with no customer are listed.
			if(_invoice.Customer.HasValue)
				_crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and (CustomerId is null or CustomerId ='" + ("" + _invoice.Customer.CustomerId).Replace("'", "''") + "')"));
			else
				_crediteNoteList = _invoice.GetCreditNotes(new FilterCriteria("IsReceived = 0 and CustomerId is null"));
			// Display settings are stored on the table itself for the grid that binds to it.
			Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.CurrentRowPointer, false);
			Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.GridLines, "N");
			Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.ListMode, true);
			Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.FilterStyle, "D");
			Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.ReadOnly, true);
			Utilities.AddTableProperty(_crediteNoteList, ExtendedTableProperties.RowHeight, 25);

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

			// Only the six visible columns get an ordinal, so they come first in this order; the
			// hidden columns keep their relative order after them.
			_crediteNoteList.CNNoColumn.SetOrdinal(0);
			_crediteNoteList.CNDateColumn.SetOrdinal(1);
			_crediteNoteList.AmountColumn.SetOrdinal(2);
			_crediteNoteList.CNIPOSBillNoColumn.SetOrdinal(3);
			_crediteNoteList.CNIBillTypeDisplayColumn.SetOrdinal(4);
			_crediteNoteList.CustomerNameColumn.SetOrdinal(5);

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


			// The data source is set last so the table is already configured when the binding
			// source sees it. Its CurrentChanged then sets the first row's id as the selection.
			_crediteNoteListBindingSource.DataSource = _crediteNoteList;
		}
		#endregion


	}

	public class CreditCardDetailPresentation : PresentationModelBase {
		private IInvoice _invoice = null;
		private ITask _task = null;
		private ICurrentTerminal _terminal = null;

		private int _posBillMOPId = 0;
		private int? _cardNumberDigitsToCapture = null;
		private string _cardNumber = null;
		private string _validUpto = null;
		private string _approvalCode = null;

		public CreditCardDetailPresentation(int posBillMOPId, string cardNumberDigitsToCapture) {
			_invoice = Unity.Instance.Resolve<IInvoice>();
			_task = Unity.Instance.Resolve<ITask>();
			_terminal = Unity.Instance.Resolve<ICurrentTerminal>();

			_posBillMOPId = posBillMOPId;
			// The text "NULL" means no digit count; any other text is parsed with 0 as the
			// fallback. Both null and 0 disable capture. For example, "4" gives 4, so
			// CardNumberMaxLength is 4.
			_cardNumberDigitsToCapture = cardNumberDigitsToCapture == "NULL" ? null : (int?)DBValueToCLRConverter.ToInt(cardNumberDigitsToCapture, 0);

			DisplayName = "Credit Card Detail";
			BindToDomainModels();
		}

		protected override void OnDispose() {
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Public properties
		public string CardNumber {
			get { return _cardNumber; }
			set { _cardNumber = value; OnPropertyChanged("CardNumber"); }
		}

		public string ValidUpto {
			get { return _validUpto; }
			set { _validUpto = value; OnPropertyChanged("ValidUpto"); }
		}
		#endregion

		#region Public methods
		public void Save() {
			// Writes the current field values as they are; no check is made against
			// CardNumberMaxLength or the edit mask.
			_invoice.UpdateCreditCardDetail(_posBillMOPId, _cardNumber, _validUpto);
		}


		public void StartPlutusTransaction() {
			string plutusVersion = _terminal.PlutusVersion;

			decimal amount = _invoice.GetCreditCardTenderValue(_posBillMOPId);
			try {
				// The old code is cleared first so that a failed exchange leaves no earlier
				// approval in PlutusTransactionApprovedNotification.
				_approvalCode = ""; //clean off old value, if any
				PlutusExchange plutus = PlutusExchange.Start(plutusVersion, amount);
				_approvalCode = plutus.ApprovalCode;
				// Raised before the capture check, so the approval notice appears even when card
				// capture is disabled.
				OnPropertyChanged("PlutusTransactionApprovedNotification");

				// Card number capture happens only when a non-zero digit count was configured.
				if(!_cardNumberDigitsToCapture.HasValue || _cardNumberDigitsToCapture.Value == 0) return;

				string fullCardNumber = plutus.CardNumber;
				int len = fullCardNumber.Length;
				// For counts up to 16, only the last CardNumberMaxLength characters are kept. For
				// example, with a count of 4 and a 16-character number the substring starts at
				// index 12. Larger counts keep the full number.
				if(_cardNumberDigitsToCapture <= 16) fullCardNumber = fullCardNumber.Substring(len - CardNumberMaxLength);
				// Goes through the property setter so the view is notified.
				CardNumber = fullCardNumber;
			}
			catch(Exception ex) {
				// Any failure is shown to the user and not rethrown, so callers continue as if the
				// call returned.
				WindowsHelper.ShowMessage("Plutus transaction is not successful. The following error occurs:" + Environment.NewLine + ex.Message, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		public int CardNumberMaxLength {
			// Example: null or 0 gives 16; 6 gives 6.
			get { return (!_cardNumberDigitsToCapture.HasValue || _cardNumberDigitsToCapture.Value == 0) ? 16 : _cardNumberDigitsToCapture.Value; }
		}

		public string CardValidityEditMask {
			get { return "99/99"; }
		}
		

		public bool PlutusInstalled {
			get { return _terminal.IsPlutusInstalled; }
		}

		public bool CreditCardDetailEnabled {
			get {
				// The card fields are editable only when a non-zero digit count was configured.
				if(_cardNumberDigitsToCapture == 0 || !_cardNumberDigitsToCapture.HasValue) return false;
				return true;
			}
		}

		public string PlutusTransactionApprovedNotification {
			// Empty until a transaction succeeds; it then shows the stored approval code.
			get { return string.IsNullOrEmpty(_approvalCode) ? "" : "Last transaction is successful. Approval code: " + _approvalCode; }
		}
	#endregion

		#region Binding Domain Model / Presentation Model
		protected override void BindToDomainModels() {
			// Looks up this payment-mode row among the invoice's rows. If it is missing, both
			// fields stay null.
			POSBillItemCollection.POSBillMOP[] arrRows = (POSBillItemCollection.POSBillMOP[]) _invoice.POSBillMOPs.Select("PosBillMOPId = " + _posBillMOPId);
			if(arrRows.Length == 0) return;
			// Only non-null columns are copied, through the setters, so property changes are
			// raised for them.
			if(!arrRows[0].IsCCNoNull()) CardNumber = arrRows[0].CCNo;
			if(!arrRows[0].IsCCValidUptoNull()) ValidUpto = arrRows[0].CCValidUpto;
		}

		protected override void UnbindFromDomainModels() {
		}
		#endregion
	}

}
