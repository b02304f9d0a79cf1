/*
 * Runs one card payment through a locally registered Plutus COM component and turns its
 * comma-separated reply into a read-only result object. Start is the only way to get an instance.
 * It checks the version, scales the amount to whole hundredths and late-binds to the component by
 * ProgID. It then invokes PL_TriggerTransaction, strips backslashes and quotes from the returned
 * text and copies each positional field into a private field. HasValue turns true only once a
 * reply has been fully parsed, and ResetValues blanks the parsed data on an existing instance.
 */
using System;
using VeldeBex;
using NPOS;
using VeldeBex.Core;
using System.Reflection;
using NPOS.Types;

namespace IXLEDEX.POS.Terminal.Business
{
    /// <summary>
    /// Holds the outcome of one triggered transaction; its fields are written only inside Start and
    /// ResetValues.
    /// </summary>
    public class PlutusExchange
    {
        #region Private Variables

        /// <summary>
        /// The private constructor sets nothing, so each parsed field keeps its type default (null
        /// for strings, zero for numbers) unless Start finds a non-empty value at its position in
        /// the reply.
        /// </summary>
        int _trackingId;
        string _approvalCode;
        string _hostResponse;
        string _cardNumber;
        string _expirationDate;
        string _cardHolderName;
        string _cardType;
        long _invoiceNumber = 0;
        int _batchNumber;
        string _terminalId;
        long _loyaltyPointsAwarded = 0;
        string _remark;
        string _transactionAcquirerName;
        string _merchantId;
        string _retrievalRefNumber;
        int _cardEntryMode;
        int _printCardHolderNameOnReceipt;
        string _merchantName;
        string _merchantAddress;
        string _merchantCity;
        string _plutusVersion;
        int _acquiringBankCode;
        string _rfU1CouponCode;
        string _amountProcessedByPlutus;
        string _dateOfTransaction;
        string _timeOfTransaction;

        /// <summary>
        /// Set true only as the last step of a successful parse in Start; a version other than
        /// 1.3.7 returns an instance where it stays false.
        /// </summary>
        bool _hasValue = false;

        /// <summary>
        /// Stored before any field is parsed, so it holds the whole cleaned reply, including
        /// positions that have no property of their own.
        /// </summary>
        string _plutusResponseString;

        #endregion

        #region Public properties

        public int TrackingId
        {
            get { return _trackingId; }
        }

        public string ApprovalCode
        {
            get { return _approvalCode; }
        }

        public string HostResponse
        {
            get { return _hostResponse; }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
        }

        public string ExpirationDate
        {
            get { return _expirationDate; }
        }

        public string CardHolderName
        {
            get { return _cardHolderName; }
        }

        public string CardType
        {
            get { return _cardType; }
        }

        public long InvoiceNumber
        {
            get { return _invoiceNumber; }
        }

        public int BatchNumber
        {
            get { return _batchNumber; }
        }

        public string TerminalId
        {
            get { return _terminalId; }
        }

        public long LoyaltyPointsAwarded
        {
            get { return _loyaltyPointsAwarded; }
        }

        public string Remark
        {
            get { return _remark; }
        }

        public string TransactionAcquirerName
        {
            get { return _transactionAcquirerName; }
        }

        public string MerchantId
        {
            get { return _merchantId; }
        }

        public string RetrievalRefNumber
        {
            get { return _retrievalRefNumber; }
        }

        public int CardEntryMode
        {
            get { return _cardEntryMode; }
        }

        public int PrintCardHolderNameOnReceipt
        {
            get { return _printCardHolderNameOnReceipt; }
        }

        public string MerchantName
        {
            get { return _merchantName; }
        }

        public string MerchantAddress
        {
            get { return _merchantAddress; }
        }

        public string MerchantCity
        {
            get { return _merchantCity; }
        }

        public string PlutusVersion
        {
            get { return _plutusVersion; }
        }

        public int AcquiringBankCode
        {
            get { return _acquiringBankCode; }
        }

        public string RFU1CouponCode
        {
            get { return _rfU1CouponCode; }
        }

        /// <summary>
        /// Kept as the raw reply text at index 28, with no numeric conversion, unlike the amount
        /// sent in.
        /// </summary>
        public string AmountProcessedByPlutus
        {
            get { return _amountProcessedByPlutus; }
        }

        public string DateOfTransaction
        {
            get { return _dateOfTransaction; }
        }

        public string TimeOfTransaction
        {
            get { return _timeOfTransaction; }
        }

        public bool HasValue
        {
            get { return _hasValue; }
        }

        public string PlutusResponseString
        {
            get { return _plutusResponseString; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets every parsed field and the raw reply back to an empty string or zero; _hasValue is
        /// not touched, so HasValue keeps whatever Start set.
        /// </summary>
        public void ResetValues()
        {
            _trackingId = 0;
            _approvalCode = string.Empty;
            _hostResponse = string.Empty;
            _cardNumber = string.Empty;
            _expirationDate = string.Empty;
            _cardHolderName = string.Empty;
            _cardType = string.Empty;
            _invoiceNumber = 0;
            _batchNumber = 0;
            _terminalId = string.Empty;
            _loyaltyPointsAwarded = 0;
            _remark = string.Empty;
            _transactionAcquirerName = string.Empty;
            _merchantId = string.Empty;
            _retrievalRefNumber = string.Empty;
            _cardEntryMode = 0;
            _printCardHolderNameOnReceipt = 0;
            _merchantName = string.Empty;
            _merchantAddress = string.Empty;
            _merchantCity = string.Empty;
            _plutusVersion = string.Empty;
            _acquiringBankCode = 0;
            _rfU1CouponCode = string.Empty;
            _amountProcessedByPlutus = string.Empty;
            _dateOfTransaction = string.Empty;
            _timeOfTransaction = string.Empty;

            _plutusResponseString = string.Empty;
        }

        #endregion

        #region Constructor

        private PlutusExchange()
        {
        }
        
        /// <summary>
        /// Any failure before parsing finishes throws instead of returning a partial result, mostly
        /// as BLLException; Convert.ToInt64 throws OverflowException if amount times 100 is out of
        /// long range.
        /// </summary>
        public static PlutusExchange Start(string plutusVersion, decimal amount)
        {
            PlutusExchange info = new PlutusExchange();

            string amt_Str = string.Empty;

            if (string.IsNullOrEmpty(plutusVersion))
                throw new BLLException("Please provide a valid Plutus Version");

            // Only 1.3.7 has a code path; any other non-empty version returns the empty instance
            // with HasValue false, and the component is never called.
            if (plutusVersion == "1.3.7")
            {
                // The amount is sent as whole hundredths, so 125.50 becomes 12550; Convert.ToInt64
                // rounds a third decimal to the nearest value with halves going to even, so 10.005
                // gives 1000.
                long longAmt = Convert.ToInt64(amount * 100);
                amt_Str = DBValueToCLRConverter.ToString(longAmt, "");
                // The first argument is the fixed text 4001 and the second carries the amount in;
                // the same second slot is later read back for the reply.
                object[] paramList = new object[] { "4001", amt_Str };

                // GetTypeFromProgID returns null when the ProgID is not registered on this
                // machine, which is reported as the not-installed error.
                Type class_type = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");
                if (class_type == null)
                    throw new BLLException("Plutus is not available in this terminal, either it is not installed or corrupted.");

                Logger.LogToFile("Creating plutus instance...");
                object terminal_instance = System.Activator.CreateInstance(class_type);
                if (terminal_instance == null)
                    throw new BLLException("Could not instantiate Plutus.");

                // Marks the first argument as by-value and the second as by-reference so the
                // component can write back into the array.
                ParameterModifier p = new ParameterModifier(2);
                p[0] = false;
                p[1] = true;
                ParameterModifier[] pms = { p };

                Logger.LogToFile("Instance created. Invoking transaction method...");

                // Invoke the PL_TriggerTransaction method, its output is received in paramList[1].
                object res = class_type.InvokeMember("PL_TriggerTransaction",
                                                      BindingFlags.InvokeMethod,
                                                      null,
                                                      terminal_instance,
                                                      paramList, pms, null, null);

                // From here on amt_Str holds the reply, not the amount text it held before.
                amt_Str = paramList[1].ToString();

                Logger.LogToFile(string.Format("Argument length {0}. Plutus response length {1}",
                                 paramList[0].ToString(), amt_Str.Length));

                if (string.IsNullOrEmpty(amt_Str))
                    throw new BLLException("Received invalid response. Please check if plutus software is installed and running.");

                // Removes backslashes, then doubled quotes, then any remaining quotes, so no quote
                // character is left before splitting; the reply "123","AB12","APPROVED" becomes
                // 123,AB12,APPROVED.
                amt_Str = amt_Str.Replace(@"\", "");
                amt_Str = amt_Str.Replace(@"""""", "");
                amt_Str = amt_Str.Replace(@"""", "");
                // Fields are taken purely by position after a plain comma split, so a value
                // containing a comma moves every later field along by one.
                string[] items = amt_Str.Split(',');

                Logger.LogToFile("Card Details length " + items.Length);

                if (items.Length < 2)
                    throw new BLLException("Not a valid plutus response.");

                // An empty second field is treated as a declined transaction even when other
                // fields are present.
                if (items[1].Length == 0)
                    throw new BLLException("Transaction is not approved.");

                info._plutusResponseString = amt_Str;

                // Each field is assigned only when present and non-empty, and numeric fields go
                // through DBValueToCLRConverter with 0 as the fallback. Tracing 123,AB12,APPROVED
                // gives three items: TrackingId 123, ApprovalCode AB12, HostResponse APPROVED, and
                // every later field keeps its default.
                if (!string.IsNullOrEmpty(items[0])) info._trackingId = DBValueToCLRConverter.ToInt(items[0], 0);
                if (!string.IsNullOrEmpty(items[1])) info._approvalCode = items[1];

                // Each length check guards the index it reads: index i is read only when there are
                // at least i+1 items.
                if (items.Length >= 3) { 
                    if (!string.IsNullOrEmpty(items[2])) info._hostResponse = items[2];
                }

                if (items.Length >= 4) {
                    if (!string.IsNullOrEmpty(items[3])) info._cardNumber = items[3]; 
                }

                if (items.Length >= 5) {
                    if (!string.IsNullOrEmpty(items[4])) info._expirationDate = items[4];
                }

                if (items.Length >= 6) {
                    if (!string.IsNullOrEmpty(items[5])) info._cardHolderName = items[5];
                }

                if (items.Length >= 7) {
                    if (!string.IsNullOrEmpty(items[6])) info._cardType = items[6];
                }

                if (items.Length >= 8) {
                    if (!string.IsNullOrEmpty(items[7])) info._invoiceNumber = DBValueToCLRConverter.ToInt64(items[7], 0);
                }

                if (items.Length >= 9) {
                    if (!string.IsNullOrEmpty(items[8])) info._batchNumber = DBValueToCLRConverter.ToInt(items[8], 0);
                }

                if (items.Length >= 10) {
                    if (!string.IsNullOrEmpty(items[9])) info._terminalId = items[9];
                }

                if (items.Length >= 11) {
                    if (!string.IsNullOrEmpty(items[10])) info._loyaltyPointsAwarded = DBValueToCLRConverter.ToInt64(items[10], 0);
                }

                if (items.Length >= 12) {
                    if (!string.IsNullOrEmpty(items[11])) info._remark = items[11];
                }

                if (items.Length >= 13) {
                    if (!string.IsNullOrEmpty(items[12])) info._transactionAcquirerName = items[12];
                }

                if (items.Length >= 14) {
                    if (!string.IsNullOrEmpty(items[13])) info._merchantId = items[13];
                }

                if (items.Length >= 15) {
                    if (!string.IsNullOrEmpty(items[14])) info._retrievalRefNumber = items[14];
                }

                if (items.Length >= 16) {
                    if (!string.IsNullOrEmpty(items[15])) info._cardEntryMode = DBValueToCLRConverter.ToInt(items[15], 0);
                }

                if (items.Length >= 17) {
                    if (!string.IsNullOrEmpty(items[16])) info._printCardHolderNameOnReceipt = DBValueToCLRConverter.ToInt(items[16], 0);
                }

                if (items.Length >= 18) {
                    if (!string.IsNullOrEmpty(items[17])) info._merchantName = items[17];
                }

                if (items.Length >= 19) {
                    if (!string.IsNullOrEmpty(items[18])) info._merchantAddress = items[18];
                }

                if (items.Length >= 20) {
                    if (!string.IsNullOrEmpty(items[19])) info._merchantCity = items[19];
                }

                if (items.Length >= 21) {
                    if (!string.IsNullOrEmpty(items[20])) info._plutusVersion = items[20];
                }

                if (items.Length >= 22) {
                    if (!string.IsNullOrEmpty(items[21])) info._acquiringBankCode = DBValueToCLRConverter.ToInt(items[21], 0);
                }

                // Indices 22 to 26 are not read, so a reply needs at least 28 items before
                // RFU1CouponCode is filled.
                if (items.Length >= 28) {
                    if (!string.IsNullOrEmpty(items[27])) info._rfU1CouponCode = items[27];
                }

                if (items.Length >= 29) {
                    if (!string.IsNullOrEmpty(items[28])) info._amountProcessedByPlutus = items[28];
                }

                // Indices 29 and 30 are skipped as well; date and time are kept as the received
                // text.
                if (items.Length >= 32) {
                    if (!string.IsNullOrEmpty(items[31])) info._dateOfTransaction = items[31];
                }

                if (items.Length >= 33) {
                    if (!string.IsNullOrEmpty(items[32])) info._timeOfTransaction = items[32];
                }

                // Reached only after every guard has passed, so HasValue true implies a non-empty
                // approval code.
                info._hasValue = true;
            }

            return info;
        }

        #endregion
    }
}
