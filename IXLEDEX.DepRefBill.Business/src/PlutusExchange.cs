/*
 * Charges an amount through the Plutus COM component and turns its comma-separated reply into a
 * read-only result object. Start checks the version, converts the amount to paisa and creates the
 * COM object from its ProgID. It then calls PL_TriggerTransaction with the amount in a
 * by-reference argument, which Plutus overwrites with its reply. The reply is stripped of
 * backslashes and quotes and split on commas, and each known position is copied into a private
 * field that has only a getter. Instances come only from Start, and HasValue is set once a reply
 * with a non-empty approval code has been parsed.
 */
using System;
using System.Reflection;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;

namespace IXLEDEX.DepRefBill.Business
{
    /// <summary>
    /// Plutus Exchange Class
    /// </summary>
    public class PlutusExchange
    {

        /// <summary>
        /// Each field holds one position of the split reply: index 0 tracking id, 1 approval code,
        /// and so on through 21, then 27, 28, 31 and 32.
        /// </summary>
        private int _trackingId;
        private string _approvalCode;
        private string _hostResponse;
        private string _cardNumber;
        private string _expirationDate;
        private string _cardHolderName;
        private string _cardType;
        private long _invoiceNumber;
        private int _batchNumber;
        private string _terminalId;
        private long _loyaltyPointsAwarded;
        private string _remark;
        private string _transactionAcquirerName;
        private string _merchantId;
        private string _retrievalRefNumber;
        private int _cardEntryMode;
        private int _printCardHolderNameOnReceipt;
        private string _merchantName;
        private string _merchantAddress;
        private string _merchantCity;
        private string _plutusVersion;
        private int _acquiringBankCode;
        private string _rfU1CouponCode;
        private string _amountProcessedByPlutus;
        private string _dateOfTransaction;
        private string _timeOfTransaction;
        /// <summary>
        /// Set to true only at the end of a successful parse in Start.
        /// </summary>
        private bool _hasValue;
        /// <summary>
        /// The reply after backslashes and double quotes have been removed, kept whole as well as
        /// split into the fields.
        /// </summary>
        private string _plutusResponseString;

        /// <summary>
        /// Private, so the only way to get an instance is Start. String fields begin as null, not
        /// empty, because nothing resets them here.
        /// </summary>
        private PlutusExchange()
        {
        }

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
        /// <summary>
        /// False for an object returned early because of an unhandled version; true once Start has
        /// parsed an approved reply.
        /// </summary>
        public bool HasValue
        {
            get { return _hasValue; }
        }

        public string PlutusResponseString
        {
            get { return _plutusResponseString; }
        }

        /// <summary>
        /// Resets all the properties of the class to default values
        /// </summary>
        public void ResetValues()
        {
            // Sets every string field to empty and every number to zero. _hasValue is not changed
            // here.
            _trackingId = 0;
            _approvalCode = String.Empty;
            _hostResponse = String.Empty;
            _cardNumber = String.Empty;
            _expirationDate = String.Empty;
            _cardHolderName = String.Empty;
            _cardType = String.Empty;
            _invoiceNumber = 0;
            _batchNumber = 0;
            _terminalId = String.Empty;
            _loyaltyPointsAwarded = 0;
            _remark = String.Empty;
            _transactionAcquirerName = String.Empty;
            _merchantId = String.Empty;
            _retrievalRefNumber = String.Empty;
            _cardEntryMode = 0;
            _printCardHolderNameOnReceipt = 0;
            _merchantName = String.Empty;
            _merchantAddress = String.Empty;
            _merchantCity = String.Empty;
            _plutusVersion = String.Empty;
            _acquiringBankCode = 0;
            _rfU1CouponCode = String.Empty;
            _amountProcessedByPlutus = String.Empty;
            _dateOfTransaction = String.Empty;
            _timeOfTransaction = String.Empty;
            _plutusResponseString = string.Empty;
        }

        /// <summary>
        /// Start Plutus exchange. Invokes Plutus with NPOS Stuff.
        /// </summary>
        /// <param name="plutusVersion">Version of Plutus. Should be 1.3.7</param>
        /// <param name="amount">The amount to collect</param>
        public static PlutusExchange Start(string plutusVersion,
            decimal amount)
        {
            // Created before any check so the version-mismatch path below can return it unfilled.
            PlutusExchange plutusExchange = new PlutusExchange();

            var str = "";

            // A null or empty version is an error; a different but non-empty version is not.
            if (string.IsNullOrEmpty(plutusVersion))
                throw new BLLException("Please provide a valid Plutus Version");


            // Any version other than "1.3.7" returns the unfilled object without contacting
            // Plutus, so HasValue stays false and the string fields stay null.
            if (plutusVersion != "1.3.7")
                return plutusExchange;

            // Rupees to paisa, for example 125.50 gives 12550. Convert.ToInt64 rounds to the
            // nearest whole number with ties to even, so 10.005 gives 1000.5 and then 1000.
            long amountInt64 = Convert.ToInt64(amount * 100); //Convert into paisa
            str = DBValueToCLRConverter.ToString(amountInt64,"");
            
            // First argument is the command code and second is the amount as text. The second slot
            // is also where Plutus writes its reply.
            var args = new object[]
            {
                "4001", //hardcoded command
                str 
            };


            // Returns null when the ProgID is not registered on this machine, which is reported as
            // Plutus being unavailable.
            Type type = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");
            if (type == null)
                throw new BLLException("Plutus is not available in this terminal, either it is not installed or corrupted.");


            Logger.LogToFile("Creating plutus instance...");
            // Creates the COM object from the registered type.
            object obj = Activator.CreateInstance(type); //Activates and creates a object of type Plutus. a COM Instance

            if (obj == null)
                throw new BLLException("Could not instantiate Plutus.");


            // Marks the second argument as by-reference, so the value Plutus writes into it is
            // copied back into args[1].
            ParameterModifier oPm = new ParameterModifier(2);
            oPm[0] = false; //Const
            oPm[1] = true; //Pass by Ref

            ParameterModifier[] oPms = new ParameterModifier[] { oPm };

            Logger.LogToFile("Instance created. Invoking transaction method...");

            //Call plutus dll function
            object returnValue = type.InvokeMember("PL_TriggerTransaction",
                BindingFlags.InvokeMethod,
                null,
                obj,
                args,
                oPms,
                null,
                null);


            // The reply is read from the by-reference argument, not from the method's return
            // value.
            str = args[1].ToString();
            // An empty reply means Plutus wrote nothing back into the argument.
            if (string.IsNullOrEmpty(str))
                throw new BLLException("Received invalid response. Please check if plutus software is installed and running.");


            //Remove unwanted charaters in the string
            str = str.Replace("\\", "");
            // Doubled and then single double-quote characters are removed, so a reply like
            // "12","AB34" becomes 12,AB34 before splitting.
            str = str.Replace("\"\"", "");
            str = str.Replace("\"", "");

            // Fields are found by position only, so every index below depends on the comma count
            // of the reply.
            string[] cardDetails = str.Split(',');
            Logger.LogToFile("Card Details length " + cardDetails.Length);

            // At least the tracking id and approval code positions must be present.
            if (cardDetails.Length < 2)
                throw new BLLException("Not a valid plutus response.");

            // An empty approval code at index 1 means the transaction was declined. For example
            // 42,,00 throws here.
            if (cardDetails[1].Length == 0)
                throw new BLLException("Transaction is not approved.");

            // Stored only after both checks pass, so a rejected reply never reaches the object.
            plutusExchange._plutusResponseString = str;

            // The tracking id is converted with 0 passed as the default.
            if (!String.IsNullOrEmpty(cardDetails[0]))
                plutusExchange._trackingId = DBValueToCLRConverter.ToInt(cardDetails[0], 0);
            if (!String.IsNullOrEmpty(cardDetails[1]))
                plutusExchange._approvalCode = cardDetails[1];

            // Each later field is copied only if the reply reaches that index and the part is
            // non-empty; otherwise the field keeps its constructor default. A reply of 5 parts
            // fills indices 0 to 4 and nothing more.
            if (cardDetails.Length >= 3)
            {
                if (!String.IsNullOrEmpty(cardDetails[2]))
                    plutusExchange._hostResponse = cardDetails[2];
            }

            if (cardDetails.Length >= 4)
            {
                if (!String.IsNullOrEmpty(cardDetails[3]))
                    plutusExchange._cardNumber = cardDetails[3];
            }

            if (cardDetails.Length >= 5)
            {
                if (!String.IsNullOrEmpty(cardDetails[4]))
                    plutusExchange._expirationDate = cardDetails[4];
            }

            if (cardDetails.Length >= 6)
            {
                if (!String.IsNullOrEmpty(cardDetails[5]))
                    plutusExchange._cardHolderName = cardDetails[5];
            }

            if (cardDetails.Length >= 7)
            {
                if (!string.IsNullOrEmpty(cardDetails[6]))
                    plutusExchange._cardType = cardDetails[6];
            }

            // Invoice number and loyalty points are read as 64-bit values; batch number, card
            // entry mode, print flag and bank code as 32-bit values, each with default 0.
            if (cardDetails.Length >= 8)
            {
                if (!string.IsNullOrEmpty(cardDetails[7]))
                    plutusExchange._invoiceNumber = DBValueToCLRConverter.ToInt64(cardDetails[7], 0);
            }

            if (cardDetails.Length >= 9)
            {
                if (!string.IsNullOrEmpty(cardDetails[8]))
                    plutusExchange._batchNumber = DBValueToCLRConverter.ToInt(cardDetails[8], 0);
            }
            if (cardDetails.Length >= 10)
            {
                if (!string.IsNullOrEmpty(cardDetails[9]))
                    plutusExchange._terminalId = cardDetails[9];
            }
            if (cardDetails.Length >= 11)
            {
                if (!string.IsNullOrEmpty(cardDetails[10]))
                    plutusExchange._loyaltyPointsAwarded = DBValueToCLRConverter.ToInt64(cardDetails[10], 0);
            }
            if (cardDetails.Length >= 12)
            {
                if (!string.IsNullOrEmpty(cardDetails[11]))
                    plutusExchange._remark = cardDetails[11];
            }
            if (cardDetails.Length >= 13)
            {
                if (!string.IsNullOrEmpty(cardDetails[12]))
                    plutusExchange._transactionAcquirerName = cardDetails[12];
            }
            if (cardDetails.Length >= 14)
            {
                if (!string.IsNullOrEmpty(cardDetails[13]))
                    plutusExchange._merchantId = cardDetails[13];
            }
            if (cardDetails.Length >= 15)
            {
                if (!string.IsNullOrEmpty(cardDetails[14]))
                    plutusExchange._retrievalRefNumber = cardDetails[14];
            }
            if (cardDetails.Length >= 16)
            {
                if (!string.IsNullOrEmpty(cardDetails[15]))
                    plutusExchange._cardEntryMode = DBValueToCLRConverter.ToInt(cardDetails[15], 0);
            }
            if (cardDetails.Length >= 17)
            {
                if (!string.IsNullOrEmpty(cardDetails[16]))
                    plutusExchange._printCardHolderNameOnReceipt = DBValueToCLRConverter.ToInt(cardDetails[16], 0);
            }
            if (cardDetails.Length >= 18)
            {
                if (!string.IsNullOrEmpty(cardDetails[17]))
                    plutusExchange._merchantName = cardDetails[17];
            }
            if (cardDetails.Length >= 19)
            {
                if (!string.IsNullOrEmpty(cardDetails[18]))
                    plutusExchange._merchantAddress = cardDetails[18];
            }
            if (cardDetails.Length >= 20)
            {
                if (!string.IsNullOrEmpty(cardDetails[19]))
                    plutusExchange._merchantCity = cardDetails[19];
            }
            if (cardDetails.Length >= 21)
            {
                if (!string.IsNullOrEmpty(cardDetails[20]))
                    plutusExchange._plutusVersion = cardDetails[20];
            }
            if (cardDetails.Length >= 22)
            {
                if (!string.IsNullOrEmpty(cardDetails[21]))
                    plutusExchange._acquiringBankCode = DBValueToCLRConverter.ToInt(cardDetails[21], 0);
            }
            // Indices 22 to 26 are not read; the coupon code is at index 27 and needs at least 28
            // parts.
            if (cardDetails.Length >= 28)
            {
                if (!String.IsNullOrEmpty(cardDetails[27]))
                    plutusExchange._rfU1CouponCode = cardDetails[27];
            }
            if (cardDetails.Length >= 29)
            {
                if (!String.IsNullOrEmpty(cardDetails[28]))
                    plutusExchange._amountProcessedByPlutus = cardDetails[28];
            }
            // Indices 29 and 30 are not read; the date is at 31 and the time at 32.
            if (cardDetails.Length >= 32)
            {
                if (!String.IsNullOrEmpty(cardDetails[31]))
                    plutusExchange._dateOfTransaction = cardDetails[31];
            }
            if (cardDetails.Length >= 33)
            {
                if (!String.IsNullOrEmpty(cardDetails[32]))
                    plutusExchange._timeOfTransaction = cardDetails[32];
            }
            // Reached only after the version, reply and approval checks have all passed.
            plutusExchange._hasValue = true;
            return plutusExchange;
        }
    }
}
