/*
 * Runs one card payment through a locally installed COM component registered as
 * PlutusExchange.ExchangeObj and turns its comma-separated reply into read-only properties. Start
 * is the only way to get an instance. It checks the version string, converts the amount to
 * hundredths, and calls PL_TriggerTransaction by late binding with the reply slot passed by
 * reference. It then splits the reply with SplitQuoted and copies fields by position. HasValue is
 * set only when a reply was parsed; ResetValues clears the parsed fields on an existing instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.GiftVoucher.Business
{
    /// <summary>
    /// PlutusExchange Class
    /// </summary>
    public class PlutusExchange
    {
        #region Fields
        /// <summary>
        /// Filled only by Start, from reply fields taken in order: index 0 into _trackingId onward.
        /// No property has a setter.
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
        /// True only after Start parsed a reply with a non-empty approval code; ResetValues leaves
        /// it unchanged.
        /// </summary>
        private bool _hasValue;
        /// <summary>
        /// Holds the reply with backslashes and all double quotes removed, kept whole beside the
        /// parsed fields.
        /// </summary>
        private string _plutusResponseString;
        #endregion

        #region Public Properties

        /// <summary>
        /// Comes from reply field 0 through DBValueToCLRConverter.ToInt; stays 0 when that field is
        /// empty.
        /// </summary>
        public int TrackingId
        {
            get { return _trackingId; }
        }

        public string ApprovalCode
        {
            // Comes from field 1, which Start requires to be non-empty.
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

        /// <summary>
        /// Comes from field 7, converted to long.
        /// </summary>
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

        /// <summary>
        /// Comes from field 21, converted to int.
        /// </summary>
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
            // Comes from field 28 and is kept as text, so it is not converted back from hundredths
            // here.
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
        /// False for an instance returned early for an unsupported version; that instance's string
        /// properties are null, not empty.
        /// </summary>
        public bool HasValue
        {
            get { return this._hasValue; }
        }

        public string PlutusResponseString
        {
            get { return this._plutusResponseString; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Resets all the properties to empty string or zero.
        /// </summary>
        public void ResetValues()
        {
            // Strings go to string.Empty rather than null, so after this call no string property
            // returns null. _hasValue is not touched.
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

        /// <summary>
        /// Starts plutus transaction
        /// </summary>
        /// <param name="plutusVersion">Version of Plutus Installed</param>
        /// <param name="amount">Payment amount</param>
        /// <returns></returns>
        public static PlutusExchange Start(string plutusVersion, decimal amount)
        {
            // Built through the private constructor, so every string field starts as null until
            // set below.
            PlutusExchange pe = new PlutusExchange();

            string response = string.Empty;

            // A null or empty version is an error. Any version other than 1.3.7 returns the blank
            // instance without creating the COM object.
            if (string.IsNullOrEmpty(plutusVersion))
                throw new BLLException("Please provide a valid Plutus Version");
            if (plutusVersion != "1.3.7")
                return pe;
            else
            {
                // The amount is sent as a whole number of hundredths, so 12.34 becomes 1234.
                // Convert.ToInt64 rounds half to even: 12.345 gives 1234 and 12.355 gives 1236.
                long convertedAmount = Convert.ToInt64(amount * 100.0M);
                response = DBValueToCLRConverter.ToString(convertedAmount);

                object[] args = new object[2] { "4001", response };
                // Looks up the COM class by its ProgID; null means the class is not registered on
                // this machine.
                Type type = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");
                if (type == null)
                    throw new BLLException("Plutus is not available in this terminal, either it is not installed or corrupted.");

                Logger.LogToFile("Creating plutus instance...");
                object instance = Activator.CreateInstance(type);
                if (instance == null)
                    throw new BLLException("Could not instantiate Plutus.");

                // Marks the second argument as by-reference for the COM call, so the component can
                // write its reply back into args[1]. The first argument goes by value.
                ParameterModifier modifiers = new ParameterModifier(2);
                modifiers[0] = false;
                modifiers[1] = true;
                ParameterModifier[] modifierArray = new ParameterModifier[] { modifiers };

                Logger.LogToFile("Instance created. Invoking transaction method...");

                //Invoke the Exchange Method

                /*InvokeMember Method Arguments
                  The InvokeMember method takes the following ordered arguments.
                1] (String)        name - The name of the member to invoke To create an object, specify the constructor argument (".ctor").
                2] (BindingFlags)  invokeAttr - The invocation attribute. This must be a bit flag from BindingFlags: InvokeMethod, CreateInstance, Static, GetField, SetField, GetProperty, or SetProperty.
                3] (Binder)        binder - An object that enables the binding, coercion of argument types, invocation of members, and retrieval of MemberInfo objects via reflection. If binder is set to a Null reference (Nothing in Visual Basic), the default binder is used.
                4] (Object)        target - The object on which to invoke the specified member.
                5] (Object[])      args - The list of arguments to pass to the member to invoke.
                6] (ParameterModifier[]) modifiers - An array of the same length as args with elements that represent the attributes associated with the arguments of the member to invoke. A parameter's associated attributes are stored in the member's signature. The default binder processes this parameter only when calling a COM component.
                7] (CultureInfo)   culture - The CultureInfo object that represents the culture for which the resource is to be localized. Note that if the resource is not localized for this culture, the CultureInfo.Parent member (CultureInfo.Parent method in NT 1.0) is successively called until a match is found. If this is a null reference (Nothing in Visual Basic), then the invariant culture is used.
                8] (String[])      namedParameters - An array containing the names of the parameters to which the values in the args array are bound.
                */
                Object result = type.InvokeMember("PL_TriggerTransaction", BindingFlags.InvokeMethod, null, instance, args, modifierArray, null, null);

                // The reply is read from args[1], which held the amount string before the call.
                response = args[1].ToString();
                if (string.IsNullOrEmpty(response))
                    throw new BLLException("Received invalid response. Please check if plutus software is installed and running.");

                // Backslashes and doubled quotes are removed first. quotedResponse keeps the
                // remaining single quotes so SplitQuoted can tell which commas sit inside a field;
                // response then loses all quotes for storage.
                response = response.Replace("\\", "");
                response = response.Replace("\"\"", "");
                string quotedResponse = response;
                response = response.Replace("\"", "");

                // The fields are positional. A comma inside a quoted field does not split it.
                string[] cardDetails = SplitQuoted(quotedResponse);
                Logger.LogToFile("Card Details length " + cardDetails.Length);
                // A reply with fewer than two fields, or an empty field at index 1, is rejected
                // before any property is set.
                if (cardDetails.Length < 2)
                    throw new BLLException("Not a valid plutus response.");

                if (cardDetails[1].Length == 0)
                    throw new BLLException("Transaction is not approved.");

                pe._plutusResponseString = response;

                // Each field is copied only when its position exists and is non-empty. A short
                // reply therefore leaves later properties at their defaults: null for strings and
                // 0 for numbers.
                if (!string.IsNullOrEmpty(cardDetails[0]))
                    pe._trackingId = DBValueToCLRConverter.ToInt(cardDetails[0]);

                if (!string.IsNullOrEmpty(cardDetails[1]))
                    pe._approvalCode = cardDetails[1];

                if (cardDetails.Length >= 3)
                    if (!string.IsNullOrEmpty(cardDetails[2]))
                        pe._hostResponse = cardDetails[2];

                if (cardDetails.Length >= 4)
                    if (!string.IsNullOrEmpty(cardDetails[3]))
                        pe._cardNumber = cardDetails[3];

                if (cardDetails.Length >= 5)
                    if (!string.IsNullOrEmpty(cardDetails[4]))
                        pe._expirationDate = cardDetails[4];

                if (cardDetails.Length >= 6)
                    if (!string.IsNullOrEmpty(cardDetails[5]))
                        pe._cardHolderName = cardDetails[5];

                if (cardDetails.Length >= 7)
                    if (!string.IsNullOrEmpty(cardDetails[6]))
                        pe._cardType = cardDetails[6];

                if (cardDetails.Length >= 8)
                    if (!string.IsNullOrEmpty(cardDetails[7]))
                        pe._invoiceNumber = DBValueToCLRConverter.ToInt64(cardDetails[7]);

                if (cardDetails.Length >= 9)
                    if (!string.IsNullOrEmpty(cardDetails[8]))
                        pe._batchNumber = DBValueToCLRConverter.ToInt(cardDetails[8]);

                if (cardDetails.Length >= 10)
                    if (!string.IsNullOrEmpty(cardDetails[9]))
                        pe._terminalId = cardDetails[9];

                if (cardDetails.Length >= 11)
                    if (!string.IsNullOrEmpty(cardDetails[10]))
                        pe._loyaltyPointsAwarded = DBValueToCLRConverter.ToInt64(cardDetails[10]);

                if (cardDetails.Length >= 12)
                    if (!string.IsNullOrEmpty(cardDetails[11]))
                        pe._remark = cardDetails[11];

                if (cardDetails.Length >= 13)
                    if (!string.IsNullOrEmpty(cardDetails[12]))
                        pe._transactionAcquirerName = cardDetails[12];

                if (cardDetails.Length >= 14)
                    if (!string.IsNullOrEmpty(cardDetails[13]))
                        pe._merchantId = cardDetails[13];

                if (cardDetails.Length >= 15)
                    if (!string.IsNullOrEmpty(cardDetails[14]))
                        pe._retrievalRefNumber = cardDetails[14];

                if (cardDetails.Length >= 16)
                    if (!string.IsNullOrEmpty(cardDetails[15]))
                        pe._cardEntryMode = DBValueToCLRConverter.ToInt(cardDetails[15]);

                if (cardDetails.Length >= 17)
                    if (!string.IsNullOrEmpty(cardDetails[16]))
                        pe._printCardHolderNameOnReceipt = DBValueToCLRConverter.ToInt(cardDetails[16]);

                if (cardDetails.Length >= 18)
                    if (!string.IsNullOrEmpty(cardDetails[17]))
                        pe._merchantName = cardDetails[17];

                if (cardDetails.Length >= 19)
                    if (!string.IsNullOrEmpty(cardDetails[18]))
                        pe._merchantAddress = cardDetails[18];

                if (cardDetails.Length >= 20)
                    if (!string.IsNullOrEmpty(cardDetails[19]))
                        pe._merchantCity = cardDetails[19];

                if (cardDetails.Length >= 21)
                    if (!string.IsNullOrEmpty(cardDetails[20]))
                        pe._plutusVersion = cardDetails[20];

                if (cardDetails.Length >= 22)
                    if (!string.IsNullOrEmpty(cardDetails[21]))
                        pe._acquiringBankCode = DBValueToCLRConverter.ToInt(cardDetails[21]);

                // Positions 22 to 26 are not read. Index 27 holds the coupon code and 28 the
                // processed amount.
                if (cardDetails.Length >= 28)
                    if (!string.IsNullOrEmpty(cardDetails[27]))
                        pe._rfU1CouponCode = cardDetails[27];

                if (cardDetails.Length >= 29)
                    if (!string.IsNullOrEmpty(cardDetails[28]))
                        pe._amountProcessedByPlutus = cardDetails[28];

                // Positions 29 and 30 are skipped. Date and time come from indices 31 and 32 and
                // stay as the strings the reply gave.
                if (cardDetails.Length >= 32)
                    if (!string.IsNullOrEmpty(cardDetails[31]))
                        pe._dateOfTransaction = cardDetails[31];

                if (cardDetails.Length >= 33)
                    if (!string.IsNullOrEmpty(cardDetails[32]))
                        pe._timeOfTransaction = cardDetails[32];


                // Reached only when parsing got this far without throwing, so HasValue tells a
                // parsed reply apart from the early return.
                pe._hasValue = true;
                return pe;
            }
        }
        #endregion           

        #region Private Methods and Constructor
        /// <summary>
        /// Splits on commas outside double quotes and drops the quote characters themselves. Quotes
        /// only toggle state, so an unmatched quote makes every later comma part of the field. The
        /// last field is always added, so empty text gives one empty field. Example: 1,"A,B", gives
        /// 1, A,B and an empty third field.
        /// </summary>
        private static string[] SplitQuoted(string text)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            foreach (char c in text)
            {
                if (c == '"')
                    inQuotes = !inQuotes;
                else if (c == ',' && !inQuotes)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        /// <summary>
        /// Private, so callers get instances only from Start.
        /// </summary>
        private PlutusExchange()
        {
        }
        #endregion

    }
}
