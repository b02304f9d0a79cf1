/*
 * Presents the card number and validity of one credit-card payment line of a deposit or refund
 * bill, and writes them back to the bill. The constructor resolves the bill from the container by
 * caller and bill type. BindToDomainModels then preloads the two fields from the matching payment
 * row. The view edits them through the notifying properties, and Save hands them to the bill only
 * while the bill is new. The digit count passed in sets both the card number length and whether
 * card entry is enabled.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;

using VeldeBex.Lists;
using VeldeBex.Windows.Forms;

using IXLEDEX.Common;
using NPOS.Types.DepRefBill;
using System.Windows.Forms;
using Microsoft.Practices.Unity;

namespace IXLEDEX.DepRefBill.UI.WinForm.Presentation
{
	public class CreditCardDetailPresentation : PresentationModelBase
	{
		/// <summary>
		/// Constructor to initialize the presentation model
		/// </summary>
		public CreditCardDetailPresentation(int posBillMOPId, string cardNumberDigitsToCapture, string caller, string billType)
		{
			_posBillMOPId = posBillMOPId;
			// The literal "NULL" means no digit count. Any other text goes through the converter
			// with 0 as its default, so "12" gives 12.
			_cardNumberDigitsToCapture = cardNumberDigitsToCapture == "NULL" ? null : (int?)VeldeBex.DBValueToCLRConverter.ToInt(cardNumberDigitsToCapture, 0);
			_caller = caller;
			_billType = billType;
			// Only the pairs B/D, B/R and P/D resolve a bill, each looked up by registration name.
			if (_caller == "B" && _billType == "D")
				_depRefBillBase = Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
			else if (_caller == "B" && _billType == "R")
				_depRefBillBase = Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
			else if (_caller == "P" && _billType == "D")
				_depRefBillBase = Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

			//Set a title for the form
			this.DisplayName = "Credit Card Detail";

			// bind presentation model to base domain object and other domain models
			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#region Public Members

		public string CardNumber
		{
			get { return _cardNumber; }
			set { _cardNumber = value; OnPropertyChanged("CardNumber"); }
		}


		public string ValidUpto
		{
			get { return _validUpto; }
			set { _validUpto = value; OnPropertyChanged("ValidUpto"); }
		}

		public void Save()
		{
			// Card details reach the bill only for a new bill; an existing bill gets an error
			// message and keeps its stored values.
			if (_depRefBillBase.IsNew)
				_depRefBillBase.UpdateCreditCardDetail(_posBillMOPId, _cardNumber, _validUpto);
			else
			{
				WindowsHelper.ShowMessage("Cannot accept payments in credit card in edit mode.", MessageBoxIcon.Error);
			}
		}
		public void StartPlutusTransaction()
		{

		}

		public int CardNumberMaxLength
		{
			// A null or 0 digit count falls back to 16; a "12" given to the constructor gives 12
			// here.
			get { return (_cardNumberDigitsToCapture != null && _cardNumberDigitsToCapture != 0) ? (int)_cardNumberDigitsToCapture : 16; }
		}

		public string CardValidityEditMask
		{
			get
			{
				return "99/99";
			}
		}

		public bool PlutusInstalled
		{
			get
			{
				string errorMessages = string.Empty;
				// Any error messages returned by the check are discarded; only the flag is
				// exposed.
				return this._depRefBillBase.IsPlutusIntegrated(out errorMessages);
			}
		}

		public bool CreditCardDetailEnabled
		{
			get
			{
				// Card entry is disabled when no digit count was given or it was 0.
				if (_cardNumberDigitsToCapture == 0 || _cardNumberDigitsToCapture == null) return false;
				return true;
			}
		}

		public string PlutusTransactionApprovedNotification
		{
			get
			{
				// Empty text unless an approval code is held.
				return (string.IsNullOrEmpty(_approvalCode)) ? "" : "Last transaction is successful. Approval code: " + _approvalCode;
			}
		}
		#endregion

		#region Protected Members

		protected override void BindToDomainModels()
		{
			// Prevent error when no row found
			DepRefBillCollection.DepRefBillMOPsRow[] mopRows =
				(DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillBase.DepRefBillMOPs.Select("PosBillMOPId = " + _posBillMOPId);
			// The payment row is found with a DataTable filter expression on its id; with no
			// match, both fields stay null.
			if (mopRows.Length == 0) return;

			// DB-null columns are skipped because typed row accessors throw on them, so the
			// properties stay null instead.
			if (!mopRows[0].IsCCNoNull())
				this.CardNumber = mopRows[0].CCNo;
			if (!mopRows[0].IsCCValidUptoNull())
				this.ValidUpto = mopRows[0].CCValidUpto;
		}

		protected override void UnbindFromDomainModels()
		{
		}

		#endregion


		#region Private & Protected Members

		private IDepRefBillBase _depRefBillBase;
		private int _posBillMOPId;
		private int? _cardNumberDigitsToCapture;
		private string _cardNumber;
		private string _validUpto;
		private string _approvalCode;
		private string _caller;
		private string _billType;
		#endregion
	}
}
