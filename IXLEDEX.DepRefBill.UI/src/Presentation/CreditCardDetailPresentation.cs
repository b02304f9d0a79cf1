/*
 * Backs a credit card detail screen for one payment line (MOP row) of a bill. The card can be
 * entered by hand, or taken from a Plutus card transaction. The constructor resolves the shared
 * deposit or refund business object from the Unity container by caller and bill type, then loads
 * any stored card number and validity from that object's DepRefBillMOPs table.
 * StartPlutusTransaction fills the card and EDC fields from the exchange result.
 * CreditCardDetailEnabled and Save then read those fields to decide whether manual entry is
 * allowed and checked, and Save writes everything back through UpdateCreditCardDetail.
 */
namespace IXLEDEX.DepRefBill.UI.Presentation {
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Microsoft.Practices.Unity;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Windows.Forms;
    using IXLEDEX.DepRefBill.Business;
    using NPOS.Types.DepRefBill;
    using IXLEDEX.SharedUI;
    using VeldeBex.Types;
    using NPOS.Types.Terminal;

    public class CreditCardDetailPresentation : PresentationModelBase {
        /// <summary>
        /// Business object shared with the calling bill screen. Every other member reads MOP rows
        /// or writes updates through it.
        /// </summary>
        private IDepRefBillBase _depRefBillBase;
        
        private int _posBillMOPId;
        /// <summary>
        /// Null or 0 means no card digits are captured: manual entry is disabled, Save skips
        /// validation, and a Plutus transaction records only its approval code. Any other value is
        /// the count of trailing digits kept.
        /// </summary>
        private int? _cardNumberDigitsToCapture;

        private string _cardNumber;
        private string _validUpto;
        private string _approvalCode;

        private string _caller;
        private string _billType;

        /// <summary>
        /// Set to 1 only after a Plutus transaction captured card data. The _tp fields below hold
        /// that transaction's details and are passed on by Save.
        /// </summary>
        private int? _tpEDC;
        private string _tpResponseString;
        private string _tpEDCBankName;
        private string _tpEDCCardType;
        private string _tpBillRefNumber;

        private string _mopName;
        private decimal _tenderAmt;


        public CreditCardDetailPresentation(int posBillMOPId, string cardNumberDigitsToCapture, string caller, string billType, string mopName, decimal tenderAmt) {
            _posBillMOPId = posBillMOPId;
            // The literal string "NULL" becomes null. Any other value goes through
            // DBValueToCLRConverter.ToInt with 0 as its second argument.
            _cardNumberDigitsToCapture = (cardNumberDigitsToCapture == "NULL" ? (int?)null : DBValueToCLRConverter.ToInt(cardNumberDigitsToCapture, 0));
            _caller = caller;
            _billType = billType;
            _mopName = mopName;
            _tenderAmt = tenderAmt;

            // Only the pairs B/D, B/R and P/D assign _depRefBillBase. The first two resolve the
            // back-office deposit and refund interfaces, and P/D resolves the POS deposit
            // interface.
            if (_caller == "B" && _billType == "D") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D") _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

            DisplayName = "Credit Card Detail";
            // Runs after _depRefBillBase is resolved, because loading reads its MOP rows.
            BindToDomainModels();
        }

        protected override void OnDispose() {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public string CardNumber {
            get { return _cardNumber; }
            set {
                _cardNumber = value;
                OnPropertyChanged("CardNumber");
            }
        }

        public string ValidUpto {
            get { return _validUpto; }
            set {
                _validUpto = value;
                OnPropertyChanged("ValidUpto");
            }
        }

        public string MOPName {
            get { return _mopName; }
        }

        public string TenderAmt {
            get { return _tenderAmt.ToString(); }
        }

        /// <summary>
        /// Returns 0 when the card number is rejected and nothing is written, and 1 after the
        /// details are sent to the business object.
        /// </summary>
        public int Save() {
            int edc = _tpEDC.HasValue ? _tpEDC.Value : 0;
            
            // A hand-entered number is checked only when all of these hold: no Plutus data was
            // captured in this session, digits are required, and the stored MOP row for
            // _posBillMOPId, which must be present, is not marked TpEDC.
            if (edc == 0 && _cardNumberDigitsToCapture.HasValue && _cardNumberDigitsToCapture.Value != 0 && DBValueToCLRConverter.ToInt(_depRefBillBase.DepRefBillMOPs.Select("POSBillMOPId = " + _posBillMOPId)[0]["TpEDC"], 0)==0) {
                // Validate the card number
                System.Text.RegularExpressions.Regex regexCardNumberValidation = new System.Text.RegularExpressions.Regex(@"^\d+$");
                // A null or empty number fails, as does any non-digit character; for example
                // "1234-5678" is rejected.
                if (_cardNumber == null || !regexCardNumberValidation.IsMatch(_cardNumber)) {
                    WindowsHelper.ShowMessage("Invalid card number. Please enter numeric values. ", MessageBoxIcon.Error);
                    return 0;
                }
            }

            // edc stays 0 unless StartPlutusTransaction succeeded with digits to capture, in which
            // case the Plutus fields go along with it.
            _depRefBillBase.UpdateCreditCardDetail(_posBillMOPId, _cardNumber, _validUpto, edc, _tpResponseString,_tpEDCBankName, _tpEDCCardType, _tpBillRefNumber);
            return 1;
        }

        public void StartPlutusTransaction() {
            string plutusVersion = TerminalInfo.Get(System.Environment.MachineName).PlutusVersion;
            decimal tenderValue = _depRefBillBase.GetCreditCardTenderValue(_posBillMOPId);

            try {
                // Cleared first, so an exchange that throws leaves no stale approval message.
                _approvalCode = "";
                PlutusExchange ex = PlutusExchange.Start(plutusVersion, tenderValue); 
                
                _approvalCode = ex.ApprovalCode;
                // The approval is announced even when no digits are captured and the method
                // returns below.
                OnPropertyChanged("PlutusTransactionApprovedNotification");

                if (!_cardNumberDigitsToCapture.HasValue || _cardNumberDigitsToCapture.Value == 0)
                    return;

                string cardNumber = ex.CardNumber;
                int cnLength = cardNumber.Length;
                // Keeps the last CardNumberMaxLength characters. For example, 4 digits to capture
                // on a 16-character number gives Substring(12), the final 4. Above 16, the full
                // number is kept.
                if (_cardNumberDigitsToCapture <= 16)
                    cardNumber = cardNumber.Substring(cnLength - CardNumberMaxLength);

                this.CardNumber = cardNumber;
                // Setting EDC to 1 disables manual entry through CreditCardDetailEnabled and skips
                // the card check in Save.
                _tpEDC = 1;
                _tpResponseString = ex.PlutusResponseString;
                _tpEDCBankName = ex.TransactionAcquirerName;
                _tpEDCCardType = ex.CardType;
                _tpBillRefNumber = ex.ApprovalCode;
                OnPropertyChanged("CreditCardDetailEnabled");
                OnPropertyChanged("PlutusTransactionApprovedNotification");

            } catch (Exception ex) {
                WindowsHelper.ShowMessage("Plutus transaction is not successful. The following error occurs:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }

        public int CardNumberMaxLength {
            // Null or 0 falls back to 16; otherwise the configured count is used, so 6 gives 6.
            get { return !_cardNumberDigitsToCapture.HasValue || _cardNumberDigitsToCapture.Value == 0 ? 16 : _cardNumberDigitsToCapture.Value; }
        }

        public string CardValidityEditMask {
            get { return "99/99"; }
        }

        public bool PlutusInstalled {
            get {
                string plutusVersion = string.Empty;
                // The version returned through the out parameter is discarded; only the flag is
                // used.
                return _depRefBillBase.IsPlutusIntegrated(out plutusVersion);
            }
        }

        public bool CreditCardDetailEnabled {
            get {
                // Comparing null with 0 yields false, so the HasValue test is what catches null.
                if (_cardNumberDigitsToCapture == 0 || !_cardNumberDigitsToCapture.HasValue) return false;

                int tpEDC = _tpEDC.HasValue ? _tpEDC.Value : 0;
                // Disabled once Plutus data exists, either from this session or already stored on
                // the MOP row.
                if (tpEDC == 1
                    || DBValueToCLRConverter.ToInt(_depRefBillBase.DepRefBillMOPs.Select("POSBillMOPId = " + _posBillMOPId)[0]["TpEDC"], 0) == 1) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        public string PlutusTransactionApprovedNotification {
            get {
                return string.IsNullOrEmpty(_approvalCode) ? "" : "Last transaction is successful. Approval code: " + _approvalCode;
            }
        }

        protected override void BindToDomainModels() {
            // Stored values go through the property setters so bound controls receive change
            // notifications. If no row is found, both fields stay null.
            DepRefBillCollection.DepRefBillMOPsRow[] rows = (DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillBase.DepRefBillMOPs.Select("PosBillMOPId = " + _posBillMOPId);

            if (rows.Length == 0) return;

            if (!rows[0].IsCCNoNull()) CardNumber = rows[0].CCNo;
            if (!rows[0].IsCCValidUptoNull()) ValidUpto = rows[0].CCValidUpto;
        }

        protected override void UnbindFromDomainModels() {
        }
    }
}
