/*
 * Collects credit card details for one payment row of the current bill, either typed by the
 * operator or captured through a Plutus card terminal transaction. The constructor resolves the
 * invoice and terminal services and loads any stored card number and validity from the POSBillMOPs
 * row for the given id. StartPlutusTransaction fills the card and terminal-response fields, then
 * raises change notifications such as CreditCardDetailEnabled, which turns false once a
 * terminal-captured card is present. Save writes everything back through UpdateCreditCardDetail
 * and validates only manually entered numbers.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Task.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class CreditCardDetailPresentation : PresentationModelBase
    {
        #region Variables        

        private IInvoice _invoice;

        private ITask _task;

        private ICurrentTerminal _terminal;

        private int _posBillMOPId;

        /// <summary>
        /// Length of card number to keep; null when the caller passes the text "NULL". Null or 0
        /// means no card number is captured, which disables manual entry and skips both the digit
        /// check and terminal capture of the number.
        /// </summary>
        private int? _cardNumberDigitsToCapture;

        private string _cardNumber;

        private string _validUpto;

        private string _approvalCode;

        /// <summary>
        /// Stays null until a terminal transaction captures a card, then 1. While null, Save and
        /// CreditCardDetailEnabled read TpEDC from the stored payment row instead.
        /// </summary>
        private int? _tpEDC;

        private string _tpResponseString;

        private string _tpEDCBankName;

        private string _tpEDCCardType;

        private string _tpBillRefNumber;

        string _mopName;

        decimal _tenderAmt;

        #endregion

        #region Constructor / Destructor

        public CreditCardDetailPresentation(int posBillMOPId, string cardNumberDigitsToCapture, string mopName, decimal tenderAmt)
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();

            _task = VeldeBex.Unity.Instance.Resolve<ITask>();

            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            _posBillMOPId = posBillMOPId;

            _mopName = mopName;

            _tenderAmt = tenderAmt;

            _cardNumberDigitsToCapture = cardNumberDigitsToCapture == "NULL" ? (int?)null : DBValueToCLRConverter.ToInt(cardNumberDigitsToCapture);

            DisplayName = "Credit Card Detail";

            // Runs after all fields are set because it assigns CardNumber and ValidUpto, which
            // raise PropertyChanged.
            BindToDomainModels();

        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion

        #region Properties

        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                _cardNumber = value;

                OnPropertyChanged("CardNumber");
            }
        }

        public string ValidUpto
        {
            get
            {
                return _validUpto;
            }
            set
            {
                _validUpto = value;

                // A value that trims to just the separator, such as a "99/99" mask with no digits
                // typed, is stored as empty so no half-blank expiry is kept.
                if (_validUpto.Trim() == "/")
                {
                    _validUpto = "";
                }

                OnPropertyChanged("ValidUpto");
            }
        }

        public string MOPName { get { return _mopName; } }

        /// <summary>
        /// Uses the default decimal formatting of the current culture.
        /// </summary>
        public string TenderAmt { get { return _tenderAmt.ToString(); } }

        #endregion

        #region Methods/Functions

        /// <summary>
        /// Returns 1 after writing the card details to the invoice, or 0 when a manually entered
        /// number fails the digit check; nothing is written in that case.
        /// </summary>
        public int Save()
        {
            int tpEDC = 0;

            // Falls back to the stored TpEDC of the payment row when no terminal transaction ran
            // here; Select(...)[0] expects the row for _posBillMOPId to exist.
            if (_tpEDC.HasValue)
                tpEDC = _tpEDC.Value;
            else
                tpEDC = DBValueToCLRConverter.ToInt(_invoice.POSBillMOPs.Select("POSBillMOPId = " + _posBillMOPId)[0]["TpEDC"]);

            // Only manual entry (TpEDC 0 with a capture length configured) is checked. A
            // terminal-captured number is saved as received, so masked or partial numbers still pass.
            if (tpEDC == 0 && _cardNumberDigitsToCapture != null && _cardNumberDigitsToCapture.Value != 0)
            {
                // Digits only, at least one: "4111" passes, while "4111 1111", "" and "41-11"
                // fail. Length is not checked here.
                System.Text.RegularExpressions.Regex objPositivePattern = new System.Text.RegularExpressions.Regex("^\\d+$");

                if (_cardNumber == null || !objPositivePattern.IsMatch(_cardNumber))
                {
                    WindowsHelper.ShowMessage("Invalid card number. Please enter numeric values. ", MessageBoxIcon.Error);
                    return 0;
                }
                
            }

            _invoice.UpdateCreditCardDetail(_posBillMOPId, _cardNumber, _validUpto, tpEDC, _tpResponseString, _tpEDCBankName, _tpEDCCardType, _tpBillRefNumber);

            return 1;
        }

        /// <summary>
        /// Charges the bill's credit card tender value through the Plutus terminal. An exception
        /// from the exchange is logged and shown, and leaves the card fields as they were.
        /// </summary>
        public void StartPlutusTransaction()
        {
            string plutusVersion = _terminal.PlutusVersion;
            decimal amountToTransact = _invoice.GetCreditCardTenderValue(_posBillMOPId);

            try
            {
                // Cleared before the call so a failed start leaves no earlier approval code
                // behind.
                _approvalCode = "";
                Logger.LogToFile("PlutusExchange.Start. plutusVersion: " + plutusVersion);
                PlutusExchange plutusExchange = IXLEDEX.POS.Terminal.Business.PlutusExchange.Start(plutusVersion, amountToTransact);

                _approvalCode = plutusExchange.ApprovalCode;
                Logger.LogToFile("ApprovalCode: " + _approvalCode);

                this.OnPropertyChanged("PlutusTransactionApprovedNotification");

                // With no capture length configured, only the approval code is kept. TpEDC stays
                // unset, and Save then asks for no card number.
                if (_cardNumberDigitsToCapture == null || _cardNumberDigitsToCapture.Value == 0)
                {
                    return;
                }

                string cardNo = plutusExchange.CardNumber;

                int cardNoLength = cardNo.Length;

                // Keeps the last CardNumberMaxLength characters. Example: capture length 4 and
                // terminal number "1234567812345678" give "5678". Capture lengths above 16 keep
                // the number whole.
                if (_cardNumberDigitsToCapture <= 16 && cardNoLength > CardNumberMaxLength) cardNo = cardNo.Substring(cardNoLength - CardNumberMaxLength);

                this.CardNumber = cardNo;

                // Marks the card as terminal-captured, which makes CreditCardDetailEnabled false
                // and exempts the number from the digit check in Save.
                this._tpEDC = 1; // always TP

                this._tpResponseString = plutusExchange.PlutusResponseString;

                this._tpEDCBankName = plutusExchange.TransactionAcquirerName;

                this._tpEDCCardType = plutusExchange.CardType;

                // The approval code also serves as the bill reference number passed to
                // UpdateCreditCardDetail.
                this._tpBillRefNumber = plutusExchange.ApprovalCode;

                this.OnPropertyChanged("CreditCardDetailEnabled");
                this.OnPropertyChanged("PlutusTransactionApprovedNotification");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                WindowsHelper.ShowMessage("Plutus transaction is not successful. The following error occurs:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region private methods

        #endregion

        #region  Domain model event handlers

        protected override void BindToDomainModels()
        {
            // With no matching row nothing is loaded and the card fields stay null.
            POSBillItemCollection.POSBillMOP[] rows = (POSBillItemCollection.POSBillMOP[])_invoice.POSBillMOPs.Select("PosBillMOPId = " + _posBillMOPId);
            if (rows.Length == 0) return;

            if (!rows[0].IsCCNoNull()) CardNumber = rows[0].CCNo;
            if (!rows[0].IsCCValidUptoNull()) ValidUpto = rows[0].CCValidUpto;
        }

        protected override void UnbindFromDomainModels()
        {
            
        }


        #endregion

        #region ICanConnectToBroker implementation
        #endregion

        public int CardNumberMaxLength
        {
            get
            {
                // Example: capture length 6 gives 6; null or 0 gives 16.
                return (this._cardNumberDigitsToCapture != null && this._cardNumberDigitsToCapture.Value != 0) ? this._cardNumberDigitsToCapture.Value : 16;
            }
        }

        public string CardValidityEditMask
        {
            get
            {
                // MM/YY
                return "99/99";
            }
        }

        public bool PlutusInstalled
        {
            get
            {

                return _terminal.IsPlutusInstalled;
            }
        }

        /// <summary>
        /// True only for rows with a capture length set whose card was not taken from the terminal,
        /// either in this session or as stored TpEDC 1.
        /// </summary>
        public bool CreditCardDetailEnabled
        {
            get
            {
                if (_cardNumberDigitsToCapture == 0 || _cardNumberDigitsToCapture == null)
                    return false;
                else
                {

                    var tpEDC = _tpEDC == null ? 0 : _tpEDC.Value;

                    if (tpEDC == 1 || DBValueToCLRConverter.ToInt(_invoice.POSBillMOPs.Select("POSBillMOPId = " + _posBillMOPId)[0]["TpEDC"]) == 1)
                        return false;
                    else
                        return true;
                }
            }
        }

        /// <summary>
        /// Empty until a transaction returns a non-empty approval code.
        /// </summary>
        public string PlutusTransactionApprovedNotification
        {
            get
            {
                if (String.IsNullOrEmpty(_approvalCode))
                    return "";
                else
                    return "Last transaction is successful. Approval code: " + _approvalCode;

            }
        }

    }
}
