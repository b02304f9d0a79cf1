/*
 * Holds one customer record as an editable business object, loads it from a data-access object
 * taken from the Unity container, and writes it back through a single SaveCustomer call.
 * Initialize reads the third-party loyalty policy once, and that choice drives ThirdPartyLoyalty
 * and IsMembershipNumberMandatory. The base class calls New_Data or Get_Data, both of which end in
 * Load; Load fills the fields straight from the first row, and Save_Data sends them back.
 * AssignCity, AssignGSTState and AssignCard check values against lookup types before changing
 * City, GSTState or Card. The search methods build filter text, query web, API, provider or local
 * sources, and merge the results into a CustomerWebDataTable whose Location column tells where
 * each row came from.
 */
using System.Linq;
using Common.DataSync.Business;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using NPOS.Types.Customer;
using NPOS.Types.Customer.CustomerSearch;
using NPOS.Types.Terminal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net;
using System.IO;
using NPOS.Types.MyStore;
using IXLEDEX.Customer.Business.Validators;
using IXLEDEX.Globalization;
using NPOS.Types;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Customer.Business
{
    [CustomerValidator]
    [PessimisticEdit]
    public class CustomerModel :
                                 RootBusinessObjectBase,
                                  ICustomer
    {
        #region Event Declaration
        /// <summary>
        /// Raised by DownLoad after the data layer has copied a web customer locally; the event
        /// args carry the customer id that was passed to DownLoad.
        /// </summary>
        public event LoyaltyCustomerDownloadedEventHandler CustomerDownLoaded;
        #endregion

        #region Private declarations
        private string _cardNo;
        private string _customerId;
        private string _salutation;
        private string _fName;
        private string _mName;
        private string _lName;
        private string _address1;
        private string _address2;
        private string _address3;
        private string _mobile;
        /// <summary>
        /// Load sets this to the mobile number as it was read from the row. It is a plain field
        /// that no property setter touches, so it keeps the stored number while Mobile is being
        /// edited.
        /// </summary>
        public string _loadedMobile;
        private string _phone1;
        private string _phone2;
        private string _email;
        private string _pin;
        private string _profession;
        private string _religion;
        private DateTime? _memberSince;
        private DateTime? _dob;
        private DateTime? _doa;
        private DateTime? _validUpto;
        private int? _validityInMonths;
        private string _spouseName;
        private string _gender;
        /// <summary>
        /// Read from the DataVersion column in Load and passed back unchanged to SaveCustomer.
        /// </summary>
        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        private VeldeBex.Types.CityInfo _city = null;
        private string _communicationMode;
        private bool _receiveMessages;
        private string _remarks;
        private string _membershipNumber;
        /// <summary>
        /// The card currently assigned in this session. AssignCard replaces it and RemoveCard
        /// resets it.
        /// </summary>
        private CardInfo _card = null;
        /// <summary>
        /// The card the stored record had when Load ran. AssignCard and RemoveCard never change it,
        /// so it still reflects the saved record after the user changes Card.
        /// </summary>
        private CardInfo _oldCard = null;
        private int _allowCreditSale;
        private int _isEmployee;
        private decimal _balance;
        /// <summary>
        /// True only when the ThirdPartyLoyalty policy holds the first value tested in Initialize;
        /// IsMembershipNumberMandatory reads its configuration only in that case.
        /// </summary>
        private bool _isEasyRewardsIntegrated = false;
        private ICustomerDataAccess _DAL = null;
        /// <summary>
        /// Module code used by AddObjectAuthorizationRules to look up the roles that may get,
        /// create and edit customers.
        /// </summary>
        private const string ModuleShortCode = "Customer";
        private string _PAN;
        private string _GSTIN;
        private DateTime? _GSTDate;
        private GSTStateInfo _GSTState = null;
        private string _GSTStateName;
        private string _GSTStateDisplayName;
        private string _GSTStateCode;
        private string _GSTStateAbbreviation;
        /// <summary>
        /// Save_Data fills this from GSTState just before saving. It is a separate field from
        /// _GSTStateCode, which Load fills from the row.
        /// </summary>
        private string GSTStateCode;
        /// <summary>
        /// Load fills this from MDISDId. A new record with no value takes the MyStore ISD id
        /// instead.
        /// </summary>
        private int? _ISDId = null;
        private string _ISDCode = string.Empty;
        /// <summary>
        /// Cached result of GetMyStore, kept from the ISD default step in Load.
        /// </summary>
        private DataSet _myStore;
        private bool _isEMRIntegrated = false;
        private ThirdPartyLoyalty _thirdPartyLoyalty;
        #endregion

        #region Initialize Member declarations
        /// <summary>
        /// Runs before any data method, because every data call goes through _DAL. The
        /// ThirdPartyLoyalty policy is read three times. Each flag compares the setting text
        /// exactly, and the switch maps the same text to the enum; any other text, including an
        /// empty setting, gives ThirdPartyLoyalty.None with both flags false.
        /// </summary>
        protected override void Initialize()
        {
            // Every Get, Save, search and lookup method dereferences _DAL, so this resolve has to
            // happen before any of them runs.
            _DAL = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            _isEasyRewardsIntegrated = (Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct");
            _isEMRIntegrated = (Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easemyretail (EMR)");
            switch (Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")))
            {
                case "Easemyretail (EMR)":
                    _thirdPartyLoyalty = ThirdPartyLoyalty.Easemyretail;
                    break;
                case "Easy Rewardz Direct":
                    _thirdPartyLoyalty = ThirdPartyLoyalty.EasyRewardz;
                    break;
                default:
                    _thirdPartyLoyalty = ThirdPartyLoyalty.None;
                    break;
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }
        #endregion

        #region Public properties
        public CardInfo Card
        {
            get { return GetProperty("Card", _card, null); }
            set { SetProperty(ref _card, value); }
        }

        public string CustomerId
        {
            get { return GetProperty("CustomerId", _customerId, ""); }
            set { SetProperty(ref _customerId, value); }
        }

        public string Salutation
        {
            get { return GetProperty("Salutation", _salutation, ""); }
            set { SetProperty(ref _salutation, value); }
        }

        /// <summary>
        /// The validation attributes require 1 to 50 characters. A blank first name or one of 51
        /// characters fails, and the message is built from the shared resource with the tag "First
        /// Name".
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength_CustomPropertyName", Tag = "First Name")]
        public string CustomerFName
        {
            get { return GetProperty("CustomerFName", _fName, ""); }
            set { SetProperty(ref _fName, value); }
        }

        public string CustomerMName
        {
            get { return GetProperty("CustomerMName", _mName, ""); }
            set { SetProperty(ref _mName, value); }
        }

        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength_CustomPropertyName", Tag = "Last Name")]
        public string CustomerLName
        {
            get { return GetProperty("CustomerLName", _lName, ""); }
            set { SetProperty(ref _lName, value); }
        }


        public string Address1
        {
            get { return GetProperty("Address1", _address1, ""); }
            set { SetProperty(ref _address1, value); }
        }


        public string Address2
        {
            get { return GetProperty("Address2", _address2, ""); }
            set { SetProperty(ref _address2, value); }
        }

        public string Address3
        {
            get { return GetProperty("Address3", _address3, ""); }
            set { SetProperty(ref _address3, value); }
        }
        /// <summary>
        /// The setter is private. Callers change City only through AssignCity and RemoveCity, which
        /// check or reset the value and then raise the change notice.
        /// </summary>
        public VeldeBex.Types.CityInfo City
        {
            get { return GetProperty("City", _city, null); }
            private set { SetProperty("City", ref _city, value); }
        }
        public string PIN
        {
            get { return GetProperty("PIN", _pin, ""); }
            set { SetProperty(ref _pin, value); }
        }
        public string Phone1
        {
            get { return GetProperty("Phone1", _phone1, ""); }
            set { SetProperty(ref _phone1, value); }
        }
        public string Phone2
        {
            get { return GetProperty("Phone2", _phone2, ""); }
            set { SetProperty(ref _phone2, value); }
        }
        public int? ISDId
        {
            get { return GetProperty("ISDId", _ISDId, null); }
            set { SetProperty("ISDId", ref _ISDId, value); }
        }
        /// <summary>
        /// Read-only: Load sets it from the ISDCode column. SearchEMREnabledCustomers passes it to
        /// the provider search.
        /// </summary>
        public string ISDCode
        {
            get { return GetProperty<string>("ISDCode", _ISDCode, ""); }
        }

        /// <summary>
        /// Mobile must be 1 to 50 characters and match the digits-only pattern. For example,
        /// "9876543210" passes, while "+91 98765" fails because '+' and the space are not digits.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength_CustomPropertyName", Tag = "Mobile No")]
        [RegexValidator("^[0-9]+$", MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Customer_MobileNumber_Format")]
        public string Mobile
        {
            get { return GetProperty("Mobile", _mobile, ""); }
            set { SetProperty(ref _mobile, value); }
        }
        public string Email
        {
            get { return GetProperty("Email", _email, ""); }
            set { SetProperty(ref _email, value); }
        }

        public DateTime? DOB
        {
            get { return GetProperty("DOB", _dob, null); }
            set { SetProperty(ref _dob, value); }
        }

        public DateTime? DOA
        {
            get { return GetProperty("DOA", _doa, null); }
            set { SetProperty(ref _doa, value); }
        }
        public string SpouseName
        {
            get { return GetProperty("SpouseName", _spouseName, ""); }
            set { SetProperty(ref _spouseName, value); }
        }
        public string Gender
        {
            get { return GetProperty("Gender", _gender, ""); }
            set { SetProperty(ref _gender, value); }
        }
        public string Religion
        {
            get { return GetProperty("Religion", _religion, ""); }
            set { SetProperty(ref _religion, value); }
        }
        public string Profession
        {
            get { return GetProperty("Profession", _profession, ""); }
            set { SetProperty(ref _profession, value); }
        }

        public DateTime? MemberSince
        {
            get { return GetProperty("MemberSince", _memberSince, null); }
            set { SetProperty(ref _memberSince, value); }
        }

        public string CommunicationMode
        {
            get { return GetProperty("CommunicationMode", _communicationMode, ""); }
            set { SetProperty(ref _communicationMode, value); }
        }

        public bool ReceiveMessages
        {
            get { return GetProperty("ReceiveMessages", _receiveMessages, false); }
            set { SetProperty(ref _receiveMessages, value); }
        }

        public string Remarks
        {
            get { return GetProperty("Remarks", _remarks, ""); }
            set { SetProperty(ref _remarks, value); }
        }

        public DateTime? ValidUpto
        {
            get { return GetProperty("ValidUpto", _validUpto, null); }
            set { SetProperty(ref _validUpto, value); }
        }
        /// <summary>
        /// AssignCard copies this from the chosen card, and Load copies it from the loaded card. It
        /// is the month count that AssignCard uses to work out ValidUpto.
        /// </summary>
        public int? ValidityInMonths
        {
            get { return GetProperty("ValidityInMonths", _validityInMonths, null); }
            private set { SetProperty("ValidityInMonths", ref _validityInMonths, value); }
        }

        public string MembershipNumber
        {
            get { return GetProperty("MembershipNumber", _membershipNumber, ""); }
            set { SetProperty(ref _membershipNumber, value); }
        }

        /// <summary>
        /// Read-only; it returns the provider chosen in Initialize from the policy setting.
        /// </summary>
        public ThirdPartyLoyalty ThirdPartyLoyalty
        {
            get { return GetProperty("ThirdPartyLoyalty", _thirdPartyLoyalty, ThirdPartyLoyalty.None); }
        }
        public string PAN
        {
            get { return GetProperty("PAN", _PAN, ""); }
            set { SetProperty(ref _PAN, value); }
        }
        public int IsEmployee
        {
            get { return GetProperty("IsEmployee", _isEmployee, 0); }
            set { SetProperty(ref _isEmployee, value); }
        }

        public int AllowCreditSale
        {
            get { return GetProperty("AllowCreditSale", _allowCreditSale, 0); }
            set { SetProperty(ref _allowCreditSale, value); }
        }
        /// <summary>
        /// Load fills this from the OutStanding column, defaulting to 0.00. The setter is private,
        /// and no shown method assigns it after loading.
        /// </summary>
        public decimal Balance
        {
            get { return GetProperty("Balance", _balance, decimal.Zero); }
            private set { SetProperty("Balance", ref _balance, value); }
        }
        public string GSTIN
        {
            get { return GetProperty("GSTIN", _GSTIN, ""); }
            set { SetProperty(ref _GSTIN, value); }
        }
        public DateTime? GSTDate
        {
            get { return GetProperty("GSTDate", _GSTDate, null); }
            set { SetProperty(ref _GSTDate, value); }
        }
        public GSTStateInfo GSTState
        {
            get { return GetProperty("GSTState", _GSTState, null); }
            set { SetProperty(ref _GSTState, value); }
        }
        public string GSTStateName
        {
            get { return GetProperty("GSTStateName", _GSTStateName, ""); }
            set { SetProperty(ref _GSTStateName, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null or empty name is rejected by the guard before the lookup. An unknown name throws
        /// BLLException with the localized Customer_InvalidCity text formatted with the name,
        /// leaving City unchanged. The change notice is raised only after a successful assignment.
        /// </summary>
        public void AssignCity(string cityName)
        {
            VeldeBex.Guard.ArgumentNotNullOrEmptyString(cityName, "CityName");
            VeldeBex.Types.CityInfo cityInfo = null;
            cityInfo = VeldeBex.Types.CityInfo.Get(cityName);
            if (cityInfo.HasValue)
                this.City = cityInfo;
            else
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Customer_InvalidCity"), cityName));
            this.OnPropertyChanged("City");
        }
        /// <summary>
        /// Looks the code up and, on success, sets GSTStateName in the form "code - state
        /// (abbreviation)" and then GSTState. For example, code "AB" with state "North" and
        /// abbreviation "NO" gives "AB - North (NO)". An unknown code returns false and leaves both
        /// properties as they were.
        /// </summary>
        public bool AssignGSTState(string GSTStateCode)
        {
            string gstin = GSTIN;
            GSTStateInfo gstStateInfo = null;
            gstStateInfo = GSTStateInfo.Get(GSTStateCode);
            if (gstStateInfo.HasValue)
            {
                string gstStateName = gstStateInfo.State;
                string abbreviation = gstStateInfo.Abbreviation;
                this.GSTStateName = GSTStateCode + " - " + gstStateName + " (" + abbreviation + ")";
                this.GSTState = gstStateInfo;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the existing CityInfo object in place instead of replacing it, then raises the
        /// City notice so bound views refresh.
        /// </summary>
        public void RemoveCity()
        {
            this.City.Reset();
            this.OnPropertyChanged("City");
        }

        /// <summary>
        /// Does nothing when no GST state has ever been set. Otherwise it resets the state object
        /// in place and clears the display name that AssignGSTState or Load built.
        /// </summary>
        public void RemoveGSTState()
        {
            if (this.GSTState == null) return;
            this.GSTState.Reset();
            this.GSTStateName = string.Empty;
            this.OnPropertyChanged("GSTState");
        }

        /// <summary>
        /// A record that was loaded with a card cannot take a different non-empty card number; the
        /// message names the old card and the customer's full name. Otherwise the current card is
        /// cleared first. The number is then rejected if it is unknown, already used or expired, or
        /// accepted and used to set the membership dates.
        /// </summary>
        public void AssignCard(string cardNo)
        {
            if (_oldCard.HasValue && !string.IsNullOrEmpty(cardNo))
            {
                string CustomerName = this.Salutation + " " + CustomerFName + " " + CustomerMName + " " + CustomerLName;
                throw new BLLException(string.Format("Card no. '{0}' is already assigned to customer '{1}'. Can not assign another card.", _oldCard.CardNo, CustomerName));
            }

            // The reset happens before the checks. After any of the exceptions below, Card stays
            // reset rather than keeping the card assigned earlier in the session.
            this.Card.Reset();

            CardInfo cardInfo = CardInfo.Get(cardNo);
            if (cardInfo.HasValue)
            {
                if (cardInfo.CardStatus == CardStatus.Used)
                    throw new BLLException(string.Format("Card no. '{0}' is already assigned to another customer. Can not assign the card.", cardNo));
                else if (cardInfo.IsExpired)
                    throw new BLLException(string.Format("Card '{0}' is an expired card. Can not assign.", cardNo));
                else
                {
                    this.Card = cardInfo;
                    // An existing MemberSince is kept, so assigning a different card does not move
                    // the start date. Only an unset start date becomes the current date and time.
                    if (MemberSince == null)
                        MemberSince = DateTime.Now;
                    ValidityInMonths = _card.ValidityInMonths;
                    // ValidUpto is the start date plus the card's months, minus one day. For
                    // example, a start on the 1st of a month with 1 month of validity gives the
                    // last day of that same month. When the card has no month count, ValidUpto
                    // keeps its previous value.
                    if (ValidityInMonths != null)
                        ValidUpto = MemberSince.Value.Date.AddMonths(Convert.ToInt32(ValidityInMonths)).AddDays(-1);
                }
            }
            else
            {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Customer_InvalidCardNo"), cardNo));
            }
            this.OnPropertyChanged("Card");
        }

        /// <summary>
        /// Clears both membership dates along with the card. ValidityInMonths is left as it was,
        /// and _oldCard is untouched, so a loaded card still blocks AssignCard.
        /// </summary>
        public void RemoveCard()
        {
            this.Card.Reset();
            MemberSince = null;
            ValidUpto = null;
            this.OnPropertyChanged("Card");
        }

        /// <summary>
        /// Asks the data layer for the City column under the given criteria, then passes the result
        /// through InsertBlankRow before returning it.
        /// </summary>
        public DataSet GetCities(FilterCriteria criteria)
        {
            return VeldeBex.Utilities.InsertBlankRow(_DAL.GetCities(new ColumnList("City"), criteria));
        }


        public bool IsLocked(out string message)
        {
            message = string.Empty;

            return true;
        }

        /// <summary>
        /// Both benefit lookups delegate straight to the static GetNextBenefit of the LPCard info
        /// types, with the card number given.
        /// </summary>
        public LPCardDiscountInfo GetNextDiscountBenefit(string cardNo)
        {
            return LPCardDiscountInfo.GetNextBenefit(cardNo);
        }

        public LPCardPointInfo GetNextPointBenefit(string cardNo)
        {
            return LPCardPointInfo.GetNextBenefit(cardNo);
        }
        /// <summary>
        /// A name that is blank after trimming fails with the "should not be blank" text. Any of
        /// the characters ], [, % or ^ anywhere in the name fails with the character text. For
        /// example, "Ann%" returns false, while "Ann Lee" returns true with an empty message.
        /// </summary>
        public bool IsValidName(string name, string namePart, out string errorMsg)
        {
            bool result = true;
            errorMsg = string.Empty;
            string invalidComponents = "][%^";
            if (string.IsNullOrEmpty(name.Trim()))
            {
                result = false;
                errorMsg = "Customer " + namePart + " should not be blank.";
            }
            foreach (char p in invalidComponents)
            {
                if (name.Contains(p))
                {
                    result = false;
                    errorMsg = "Customer " + namePart + " should not contain characters like '[',']','%','^'";
                }
            }
            return result;
        }
        public DataSet GetISDList(int? id)
        {
            return _DAL.GetISDList(id);
        }
        /// <summary>
        /// A null id, or an id with no ISD row, throws BLLException. Otherwise outlength returns
        /// the raw AllowMobileNoDigit text from the first row. An empty list accepts any length;
        /// otherwise the check below decides.
        /// </summary>
        public bool IsMobileNumberLengthValid(int? id, string mobileno, string customerId, out string errorMsg, out string outlength)
        {
            bool result = true;
            errorMsg = "";
            string NoDigit = "";
            outlength = "";
            if (id == null)
            {
                throw new BLLException("ISD code selection mandatory.");
            }
            else
            {
                DataSet ds = _DAL.GetISDList(id);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    throw new BLLException("ISD code selection mandatory.");
                }
                else if (ds.Tables[0].Rows.Count >= 1)
                {
                    int inputLength = mobileno.Length;
                    // AllowMobileNoDigit is a comma-separated list of allowed digit counts, read
                    // as text. It is compared against the length of mobileno as given, so spaces
                    // or a leading plus sign count toward that length.
                    NoDigit = VeldeBex.DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["AllowMobileNoDigit"], "");
                    outlength = NoDigit;
                    result = false;
                    if (!string.IsNullOrEmpty(NoDigit))
                    {
                        // The number passes only when its length, written as text, is one of the
                        // lengths listed in AllowMobileNoDigit. For example, "10" with a 10-digit
                        // number passes; a 9-digit or 1-digit number fails.
                        if (!NoDigit.Split(',').Any(digits => digits.Trim() == inputLength.ToString()))
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Searches the customer store for an exact Mobile match. Single quotes are doubled so the
        /// value stays inside the quoted filter; for example, 12'3 becomes '12''3'. Any matching
        /// row makes the number not unique.
        /// </summary>
        public bool IsMobileNumberUnique(string mobileNumberToCheck, string customerId, out string errorMsg)
        {
            bool result = true;
            errorMsg = "";
            DataSet filterCustomer = _DAL.GetCustomer(null, new FilterCriteria("Mobile = '" + (mobileNumberToCheck ?? "").Replace("'", "''") + "'"), null);
            if (filterCustomer.Tables[0].Rows.Count == 0)
                result = true;
            else if (filterCustomer.Tables[0].Rows.Count >= 1)
                result = false;
            else
                result = false;
            if (!result)
            {
                // On failure, the localized Customer_MobileNoUnique text and a blank line are
                // placed in front of errorMsg, which is still empty at this point.
                string strMessage = VeldeBex.AppContext.ResourceManager.GetString("Customer_MobileNoUnique") + "\n\n";
                errorMsg = strMessage + errorMsg;
            }
            return result;
        }
        /// <summary>
        /// Returns false unless the policy flag set in Initialize is on. With the flag on, an empty
        /// configuration table also gives false; otherwise the result is the boolean ConfigValue of
        /// the row whose ConfigName is MEMBERSHIPNUMBERAPPLICABLE.
        /// </summary>
        public bool IsMembershipNumberMandatory()
        {
            bool data = false;
            if (_isEasyRewardsIntegrated)
            {
                DataSet dtAPIConfig = _DAL.GetERConfiguration(null, null, null);
                if (dtAPIConfig.Tables[0].Rows.Count == 0)
                    return false;
                DataRow[] dr = dtAPIConfig.Tables[0].Select("ConfigName = 'MEMBERSHIPNUMBERAPPLICABLE'");
                data = DBValueToCLRConverter.ToBoolean(dr[0]["ConfigValue"]);
            }
            return data;
        }
        /// <summary>
        /// The checks run in order: the session's web database check, then permission (create or
        /// edit is enough), then a non-empty web connection string, then a live connection test.
        /// Each failing check throws BLLException before any data moves. After the data layer
        /// copies the customer, the event fires and true is returned. Errors from the copy itself
        /// reach the caller unchanged.
        /// </summary>
        public bool DownLoad(string customerId, string lpCardNo)
        {
            string errormsg = string.Empty;
            if (!SessionManager.ValidateWebDBConnection(out errormsg))
                throw new BLLException(errormsg);
            if (!AuthorizationRules.CanCreateObject(typeof(CustomerModel)) && !AuthorizationRules.CanEditObject(typeof(CustomerModel)))
                throw new BLLException("User is not authorized to download any customer.");

            if (AppContext.WebConnectionString == "")
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Customer_WebDB_Configuration_Check")));

            bool status = false;
            SqlDatabase sqlDatabase = null;

            try
            {
                sqlDatabase = new SqlDatabase(AppContext.WebConnectionString);

                // The connection is opened and disposed at once only to test that the web database
                // can be reached. A failure is rewrapped with a message asking the user to check
                // the internet connection, with the original error text appended.
                using (DbConnection myConnection = sqlDatabase.CreateConnection())
                {
                    myConnection.Open();
                }
            }
            catch (Exception ex)
            {
                throw new BLLException(String.Format("Could not connect to the web database. Please check if this machine is connected to the internet.\n\nError:\n\n" + ex.Message));
            }

            // The same SqlDatabase built from the web connection string is handed to the data
            // layer for the actual copy.
            _DAL.DownloadCustomerFromWeb(sqlDatabase, customerId, lpCardNo);
            status = true;
            OnLoyaltyCustomerDownLoaded(this, customerId);
            return status;
        }
        /// <summary>
        /// Sets Location to "WEB &amp; Local" on every row inside a BusinessCodeContext scope. The
        /// table passed in is changed in place and the same instance is returned.
        /// </summary>
        public CustomerWebDataTable UpdateLocationStatus(CustomerWebDataTable dtCustomer)
        {
            using (BusinessCodeContext)
            {
                foreach (CustomerWebRow dr in dtCustomer.Rows)
                {
                    dr.Location = "WEB & Local";
                }
            }
            return dtCustomer;
        }
        /// <summary>
        /// At least one of name, mobile or card number is required. Name and mobile match any
        /// substring, and the card number must match exactly. The web results are then checked one
        /// by one against local data.
        /// </summary>
        public CustomerWebDataTable SearchCustomers(string name, string mobileNo, string cardNo)
        {
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(mobileNo) && string.IsNullOrEmpty(cardNo))
                throw new BLLException("Please specify either 'Name' or 'Mobile Number' or 'Card Number' to search for customer.");

            // Each non-empty part is trimmed, has its single quotes doubled, and is joined with
            // AND. For example, name "Ann" and mobile "98" give "CustomerName like '%Ann%' AND
            // Mobile like '%98%' AND ".
            string group = string.Empty;
            if (!string.IsNullOrEmpty(name))
                group = "CustomerName like '%" + name.Trim().Replace("'", "''") + "%' AND ";
            if (!string.IsNullOrEmpty(mobileNo))
                group = group + "Mobile like '%" + mobileNo.Trim().Replace("'", "''") + "%' AND ";
            if (!string.IsNullOrEmpty(cardNo))
                group = group + "LPCardNo = '" + cardNo.Trim().Replace("'", "''") + "'";
            group = group.Trim();
            // When the last part added was a name or mobile, the text ends in AND, which is cut
            // off at its last occurrence. In the example above this leaves "CustomerName like
            // '%Ann%' AND Mobile like '%98%' ". A card-number part adds no trailing AND.
            if (group.EndsWith("AND"))
                group = group.Remove(group.LastIndexOf("AND"));
            if (string.IsNullOrEmpty(group))
                group = null;

            CustomerWebDataTable customerDetails = new CustomerWebDataTable();
            DataSet ds = _DAL.GetCardsFromWeb(null, new FilterCriteria(group), null);
            // An empty result throws a general Exception rather than BLLException, so callers that
            // catch only BLLException will not catch it.
            if (ds.Tables[0].Rows.Count == 0)
                throw new Exception(string.Format("No matching record(s) found."));
            else
            {
                VeldeBex.Utilities.BuildTypedDataTable(customerDetails, ds.Tables[0], true);
            }
            //----------------------Duplicate Data Checker-----------------------
            string RowFilter = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataSet dscheck = new DataSet();
                foreach (CustomerWebRow dr in customerDetails.Rows)
                {
                    RowFilter = "";
                    RowFilter = "CustomerId ='" + dr.CustomerId + "'";
                    dscheck = _DAL.GetCardFromLocal(RowFilter);
                    if (dscheck.Tables[0].Rows.Count > 0)
                    {
                        dr.Location = "Web & Local";
                    }
                    dscheck.Clear();
                }
            }
            return customerDetails;
        }
        /// <summary>
        /// Builds the same filter as SearchCustomers, but the third part matches
        /// LoyaltyMembershipNo exactly. Every row found is marked "Web", and no local lookup is
        /// made.
        /// </summary>
        public CustomerWebDataTable SearchEREnabledCustomers(string name, string mobileNo, string membershipNo)
        {
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(mobileNo) && string.IsNullOrEmpty(membershipNo))
                throw new BLLException("Please specify either 'Name' or 'Mobile Number' or 'Membership Number' to search for customer.");

            string group = string.Empty;
            if (!string.IsNullOrEmpty(name))
                group = "CustomerName like '%" + name.Trim().Replace("'", "''") + "%' AND ";
            if (!string.IsNullOrEmpty(mobileNo))
                group = group + "Mobile like '%" + mobileNo.Trim().Replace("'", "''") + "%' AND ";
            if (!string.IsNullOrEmpty(membershipNo))
                group = group + "LoyaltyMembershipNo = '" + membershipNo.Trim().Replace("'", "''") + "'";
            group = group.Trim();
            if (group.EndsWith("AND"))
                group = group.Remove(group.LastIndexOf("AND"));
            if (string.IsNullOrEmpty(group))
                group = null;

            CustomerWebDataTable customerDetails = new CustomerWebDataTable();
            DataSet ds = _DAL.GetCardsFromWeb(null, new FilterCriteria(group), null);
            if (ds.Tables[0].Rows.Count == 0)
                throw new Exception(string.Format("No matching record(s) found."));
            else
            {
                VeldeBex.Utilities.BuildTypedDataTable(customerDetails, ds.Tables[0], true);
            }

            string RowFilter = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (CustomerWebRow dr in customerDetails.Rows)
                {
                    dr.Location = "Web";
                }

            }
            return customerDetails;
        }
        /// <summary>
        /// A null membership number becomes empty, so the Trim calls below do not fail on it. The
        /// required criteria and the filter text follow the same rules as SearchCustomers, with the
        /// third part matching LoyaltyMembershipNo.
        /// </summary>
        public CustomerWebDataTable SearchEMREnabledCustomers(string name, string mobile, string membershipNo)
        {
            membershipNo = membershipNo is null ? string.Empty : membershipNo;
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(mobile) && string.IsNullOrEmpty(membershipNo))
                throw new BLLException("Please specify either 'Name' or 'Mobile Number' or 'Card Number' to search for customer.");
            string group = string.Empty;
            if (!string.IsNullOrEmpty(name))
                group = "CustomerName like '%" + name.Trim().Replace("'", "''") + "%' AND ";
            if (!string.IsNullOrEmpty(mobile))
                group = group + "Mobile like '%" + mobile.Trim().Replace("'", "''") + "%' AND ";
            if (!string.IsNullOrEmpty(membershipNo))
                group = group + "LoyaltyMembershipNo = '" + membershipNo.Trim().Replace("'", "''") + "'";
            group = group.Trim();
            if (group.EndsWith("AND"))
                group = group.Remove(group.LastIndexOf("AND"));
            if (string.IsNullOrEmpty(group))
                group = null;
            CustomerWebDataTable customerDetails = new CustomerWebDataTable();
            DataSet dsWebCustomer = new DataSet();
            try
            {
                // When the app settings contain a GetCustomerURL key, the web search goes through
                // the HTTP API; otherwise it runs as a web database query using the filter text.
                if (AppContext.AppSettings.Settings.AllKeys.Contains("GetCustomerURL"))
                {
                    dsWebCustomer = GetCustomerFromAPI(name.Trim(), mobile.Trim(), membershipNo.Trim());
                }
                else
                {
                    dsWebCustomer = _DAL.GetCardsFromWeb(null, new FilterCriteria(group), null);
                }
            }
            catch(Exception ex)
            {
                // Any failure in either web source is logged to file and an empty table is added,
                // so the Tables[0] read below finds an empty table and the provider search runs.
                Logger.LogToFile(ex.Message);
                dsWebCustomer.Tables.Add();
            }
            
            DataSet dsWebCustomerFromEMR = new DataSet();
            string RowFilter = "";
            bool Success = false;

            // Provider search runs only when the web search returned no rows. EMRIntegrator is
            // resolved, its settings are loaded, and it is searched with this object's ISDCode;
            // each row it returns is mapped into customerDetails with Location "EMRWeb".
            if (dsWebCustomer.Tables[0].Rows.Count > 0)
                VeldeBex.Utilities.BuildTypedDataTable(customerDetails, dsWebCustomer.Tables[0], true);
            else
            {
                EMRIntegrator _EMRIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                _EMRIntegrator.LoadSettings();
                System.Data.DataTable dt = new System.Data.DataTable();
                string result = string.Empty;
                _EMRIntegrator.SearchCustomer(name, "", mobile, ISDCode, membershipNo, out dt, out result);
                if (dt != null)
                {
                    dsWebCustomerFromEMR.Tables.Add(dt);

                    foreach (DataRow dr in dsWebCustomerFromEMR.Tables[0].Rows)
                    {
                        DataRow row = customerDetails.NewRow();
                        // CustomerId is filled from the provider's Mobile value. The local merge
                        // below therefore marks such a row "Web & Local" only when a local
                        // CustomerId equals that mobile number.
                        row["CustomerId"] = dr["Mobile"];
                        row["CustomerName"] = DBValueToCLRConverter.ToString(dr["FName"], "") + " " + DBValueToCLRConverter.ToString(dr["LName"], "");
                        row["Mobile"] = dr["Mobile"];
                        row["LoyaltyMembershipNo"] = dr["MembershipCardNumber"];
                        string DOBCustomer = DBValueToCLRConverter.ToString(dr["DOB"],"");
                        row["Location"] = "EMRWeb";
                        customerDetails.Rows.Add(row);
                    }
                    if (dsWebCustomerFromEMR.Tables[0].Rows.Count > 0)
                        Success = true;
                }
            }

            // Local customers are read with the same filter text. Each one either upgrades the
            // matching row, by CustomerId, to "Web & Local" or is added as a new row with Location
            // "Local".
            DataSet dsLocCustomer = new DataSet();
            dsLocCustomer = _DAL.GetCardFromLocal(group);
            foreach (DataRow dr in dsLocCustomer.Tables[0].Rows)
            {
                var customerRow = (CustomerWebRow[])customerDetails.Select("CustomerId ='" + DBValueToCLRConverter.ToString(dr["CustomerId"], "") + "'");
                if (customerRow.Length != 0)
                {
                    customerRow[0].Location = "Web & Local";
                }
                else
                {
                    CustomerWebRow row = customerDetails.NewCustomerWebRow();
                    row.CustomerId = DBValueToCLRConverter.ToString(dr["CustomerId"], "");
                    row.Location = "Local";
                    row.CustomerName = DBValueToCLRConverter.ToString(dr["CustomerName"], "");
                    row.Mobile = DBValueToCLRConverter.ToString(dr["Mobile"], "");
                    row.LoyaltyMembershipNo = DBValueToCLRConverter.ToString(dr["LoyaltyMembershipNo"], "");
                    row.LPCardNo = DBValueToCLRConverter.ToString(dr["LPCardNo"], "");
                    // The nullable check comes first, so a missing date is stored as a null cell
                    // rather than the DateTime.Now fallback of ToDateTime. The same applies to
                    // LPCardValidUpto below.
                    if (DBValueToCLRConverter.ToNullableDateTime(dr["MemberSince"]) != null)
                        row.MemberSInce = DBValueToCLRConverter.ToDateTime(dr["MemberSince"], DateTime.Now);
                    else
                        row.SetMemberSInceNull();
                    if(DBValueToCLRConverter.ToNullableDateTime(dr["LPCardValidUpto"])!=null)
                        row.LPCardValidUpto = DBValueToCLRConverter.ToDateTime(dr["LPCardValidUpto"], DateTime.Now);
                    else
                        row.SetLPCardValidUptoNull();
                    customerDetails.AddCustomerWebRow(row);
                }
            }
            return customerDetails;
        }
        /// <summary>
        /// Fetches a token first, then sends a GET with that token in a Basic Authorization header.
        /// On status 200 it reads the JSON "success" flag. When the flag is false, the result holds
        /// one empty table.
        /// </summary>
        private DataSet GetCustomerFromAPI(string name, string mobile, string membershipNo)
        {
            string token = GetAuthTokenFromAPI();
            string uri = AppContext.AppSettings.Settings["GetCustomerURL"].Value;
            // The search values are joined into the query string exactly as given after trimming.
            string url = uri + "/API/SiteCustomer/GetAPICustomer?CUSTOMERNAME=" + name + "&MOBILE=" + mobile + "&LPCARDNO=" + membershipNo;
            DataSet ds = new DataSet();

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = null;

            request.Method = "GET";
            request.Headers.Add("Authorization", "Basic " + token);
            request.ContentType = "application/json";

            using (response = (HttpWebResponse)request.GetResponse())
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string responseValue;
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    responseValue = streamReader.ReadToEnd();
                System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                Dictionary<object, object> dataBlock = ser.Deserialize<Dictionary<object, object>>(responseValue);
                dataBlock.TryGetValue("success", out var success);
                if (Convert.ToBoolean(success))
                {
                    // The records are taken as the text between the first '[' and the first ']' of
                    // the raw response and wrapped in brackets again. For example,
                    // {"success":true,"data":[{"A":1},{"A":2}]} yields [{"A":1},{"A":2}], which
                    // Json.NET turns into a DataTable that ToDataTable reshapes.
                    string CustomerRecords = "[" + responseValue.Split('[', ']')[1] + "]";
                    System.Data.DataTable dt = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Data.DataTable>(CustomerRecords);
                    ds = ToDataTable(dt);
                }
                else
                    ds.Tables.Add();
            }

            return ds;
        }
        /// <summary>
        /// Reshapes API rows into a fixed 13-column table with Location "Web". LpCardNo fills both
        /// LoyaltyMembershipNo and LPCardNo, and null name parts become empty strings. Every column
        /// read here must exist in the source table, or the row indexer throws ArgumentException.
        /// </summary>
        private DataSet ToDataTable(DataTable table)
        {

            DataTable dt = new DataTable();
            dt.Columns.Add("Location", typeof(string));
            dt.Columns.Add("CustomerId", typeof(string));
            dt.Columns.Add("FName", typeof(string));
            dt.Columns.Add("LName", typeof(string));
            dt.Columns.Add("CustomerName", typeof(string));
            dt.Columns.Add("Mobile", typeof(string));
            dt.Columns.Add("EMail", typeof(string));
            dt.Columns.Add("LoyaltyMembershipNo", typeof(string));
            dt.Columns.Add("LPCardNo", typeof(string));
            dt.Columns.Add("MemberSince", typeof(DateTime));
            dt.Columns.Add("LPCardValidupto", typeof(DateTime));
            dt.Columns.Add("DOB", typeof(DateTime));
            dt.Columns.Add("AllowCreditSale", typeof(int));

            foreach (DataRow row in table.Rows)
            {
                DataRow r = dt.NewRow();
                r["Location"] = "Web";
                r["CustomerId"] = row["CustomerId"];
                r["FName"] = DBValueToCLRConverter.ToString(row["FName"], "");
                r["LName"] = DBValueToCLRConverter.ToString(row["LName"], "");
                r["CustomerName"] = DBValueToCLRConverter.ToString(row["CustomerName"], "");
                r["Mobile"] = row["Mobile"];
                r["EMail"] = row["EMail"];
                r["LoyaltyMembershipNo"] = row["LpCardNo"];
                r["LPCardNo"] = row["LpCardNo"];
                r["MemberSince"] = row["MemberSince"];
                r["LPCardValidupto"] = row["LPCardValidupto"];
                r["DOB"] = row["DOB"];
                r["AllowCreditSale"] = row["AllowCreditSale"];

                dt.Rows.Add(r);
            }
            var ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
        /// <summary>
        /// Reads the base URL and the API user name and password from the app settings and requests
        /// a token with a GET. The token is the "result" entry of the JSON reply. A missing entry
        /// or a status other than 200 gives an empty string, because Convert.ToString returns empty
        /// for a null object.
        /// </summary>
        private string GetAuthTokenFromAPI()
        {
            string uri = AppContext.AppSettings.Settings["GetCustomerURL"].Value;

            string username = AppContext.AppSettings.Settings["APIUsername"].Value;
            string password = AppContext.AppSettings.Settings["APIPassword"].Value;
            object Token;
            string result = string.Empty;

            string url = uri + "/API/Security/GetToken?userName=" + username + "&password=" + password;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = null;

            request.Method = "GET";

            using (response = (HttpWebResponse)request.GetResponse())
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string responseValue;
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    responseValue = streamReader.ReadToEnd();
                System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                Dictionary<object, object> dataBlock = ser.Deserialize<Dictionary<object, object>>(responseValue);

                dataBlock.TryGetValue("result", out Token);
                result = Convert.ToString(Token);
            }

            return result;
        }
        /// <summary>
        /// Loads the cards matching the criteria and copies them into a new typed table, keeping
        /// the first table of the data layer's result.
        /// </summary>
        public CustomerWebDataTable GetCards(FilterCriteria criteria)
        {
            CustomerWebDataTable cards = new CustomerWebDataTable();

            DataSet ds = _DAL.GetCard(null, criteria, null);
            VeldeBex.Utilities.BuildTypedDataTable(cards, ds.Tables[0], true);
            return cards;
        }
        /// <summary>
        /// Reports whether the record had a card when it was loaded. A card assigned or removed in
        /// this session does not change the answer.
        /// </summary>
        public bool IsCustomerHasCard()
        {
            return _oldCard.HasValue;
        }
        /// <summary>
        /// Passes the GSTIN to the data layer and returns its answer unchanged.
        /// </summary>
        public bool IsExtinctState(string gstin)
        {
            bool extinct = false;
            extinct = _DAL.IsExtinctState(gstin);
            return extinct;
        }
        #endregion

        #region UpdateTrackingTarget memebers
        /// <summary>
        /// These audit values go to SaveCustomer as they are. Load fills only the modifier fields,
        /// and only for existing records; the created and modified dates otherwise default to
        /// AppContext.CurrentDate.
        /// </summary>
        public int CreatorId
        {
            get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set { SetProperty<int>("CreatorId", ref _creatorId, value); }
        }

        public string CreatorName
        {
            get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty<string>("CreatorName", ref _creatorName, value); }
        }

        public DateTime CreatedOn
        {
            get { return GetProperty<DateTime>("CreatedOn", _createdOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
        }

        public int ModifierId
        {
            get { return GetProperty<int>("ModifierId", _modifierId, 0); }
            set { SetProperty<int>("ModifierId", ref _modifierId, value); }
        }

        public string ModifierName
        {
            get { return GetProperty<string>("ModifierName", _modifierName, ""); }
            set { SetProperty<string>("ModifierName", ref _modifierName, value); }
        }

        public DateTime ModifiedOn
        {
            get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, AppContext.CurrentDate); }
            set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
        }

        #endregion
        #region Authorization
        protected override void AddMemberAuthorizationRulesForType()
        {

        }
        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }
        /// <summary>
        /// Takes the get, create and edit role lists for the "Customer" module code from the rights
        /// reader and registers them for this type. The create and edit rules are the ones DownLoad
        /// tests with CanCreateObject and CanEditObject.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            var reader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> lstGetAllowedRoles = reader.GetGetAllowedRoles(ModuleShortCode);
            List<string> lstCreateAllowedRoles = reader.GetCreateAllowedRoles(ModuleShortCode);
            List<string> lstEditAllowedRoles = reader.GetEditAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowGet(typeof(CustomerModel), lstGetAllowedRoles.ToArray());
            AuthorizationRules.AllowCreate(typeof(CustomerModel), lstCreateAllowedRoles.ToArray());
            AuthorizationRules.AllowEdit(typeof(CustomerModel), lstEditAllowedRoles.ToArray());
        }
        #endregion
        #region Overriden Base Methods
        /// <summary>
        /// The filter 1 = 2 matches no row, so Get_Data receives an empty table that still has
        /// every column. Because the object is new, Get_Data then adds a blank row for Load.
        /// </summary>
        protected override void New_Data()
        {
            Get_Data(new FilterCriteria("1 = 2"));
        }

        /// <summary>
        /// For a new object, a row of all-null values is added so that Load can read Rows[0] and
        /// fall back to its defaults. For an existing record, the criteria must match at least one
        /// row, and only the first row is loaded.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            DataSet customer = _DAL.GetCustomer(null, criteria, null);
            if (IsNew)
            {
                DataRow row = customer.Tables[0].NewRow();
                customer.Tables[0].Rows.Add(row);
            }
            Load(customer);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetCustomer(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Strips the time part from the dates, takes the terminal id from this machine's name and
        /// the CUID from MyStore, and turns GSTState into a code (empty when unset). It then saves
        /// everything in one data-layer call, whose return value becomes the customer id.
        /// </summary>
        protected override void Save_Data()
        {
            int? cityId = null;
            DateTime? dob = null;
            DateTime? doa = null;
            DateTime? memberSince = null;
            // cityId is worked out here, but the save call below sends the name, state, country
            // and district from City itself, so City must not be null at this point.
            if (this.City.HasValue)
                cityId = this.City.CityId;
            // Only the date part of DOB is saved; for example, a DOB holding 14:30 is saved as
            // midnight of the same day. DOA and MemberSince are handled the same way, through
            // locals.
            if (DOB != null)
                dob = DOB.Value.Date;
            if (DOA != null)
                doa = DOA.Value.Date;
            if (MemberSince != null)
                memberSince = MemberSince.Value.Date;
            // Unlike the other dates, GSTDate is written back through its property, so the
            // object's own GSTDate also loses its time part.
            if (GSTDate != null)
                GSTDate = GSTDate.Value.Date;
            DateTime _CurrentDate = AppContext.CurrentDate.Date;
            int _TerminalID = TerminalInfo.Get(Environment.MachineName).TerminalId;
            string _CUID = MyStoreInfo.Get().CUID;
            if (GSTState == null)
                GSTStateCode = string.Empty;
            else
                GSTStateCode = GSTState.GSTStateCode;
            // The returned id is written straight to the field, bypassing the setter, so the
            // CustomerId change notice is raised explicitly right after.
            _customerId = _DAL.SaveCustomer(_CUID, _TerminalID, CustomerId, Card, Salutation, CustomerFName, CustomerMName, CustomerLName, Address1, Address2, Address3,
                City.CityName, City.State, City.Country, City.District, PIN, Phone1, Phone2, Mobile, Email, dob, doa, memberSince, MembershipNumber, SpouseName, Gender, Religion, Profession, Remarks,
                ReceiveMessages, CommunicationMode, CreatorId, CreatedOn, ModifierId, ModifiedOn, _timestamp, _PAN, AllowCreditSale, GSTIN, GSTDate, GSTStateCode, ISDId);
            OnPropertyChanged("CustomerId");
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies every column of the first row straight into the fields, bypassing SetProperty,
        /// with defaults for nulls: gender "M", AllowCreditSale 1, and balance 0.00. Each column
        /// named here must exist in the result. A few values, namely GSTStateName, GSTState,
        /// CommunicationMode and ReceiveMessages, go through their properties instead.
        /// </summary>
        private void Load(DataSet Customer)
        {
            DataRow _row;
            _row = Customer.Tables[0].Rows[0];
            _customerId = DBValueToCLRConverter.ToString(_row["CUSTOMERID"], "");
            _salutation = DBValueToCLRConverter.ToString(_row["Salutation"], "");
            _fName = DBValueToCLRConverter.ToString(_row["FName"], "");
            _mName = DBValueToCLRConverter.ToString(_row["MName"], "");
            _lName = DBValueToCLRConverter.ToString(_row["LName"], "");
            _address1 = DBValueToCLRConverter.ToString(_row["Address1"], "");
            _address2 = DBValueToCLRConverter.ToString(_row["Address2"], "");
            _address3 = DBValueToCLRConverter.ToString(_row["Address3"], "");
            _profession = DBValueToCLRConverter.ToString(_row["Profession"], "");
            _religion = DBValueToCLRConverter.ToString(_row["Religion"], "");
            _pin = DBValueToCLRConverter.ToString(_row["Pin"], "");
            _phone1 = DBValueToCLRConverter.ToString(_row["Phone1"], "");
            _phone2 = DBValueToCLRConverter.ToString(_row["Phone2"], "");
            _mobile = DBValueToCLRConverter.ToString(_row["Mobile"], "");
            _loadedMobile = _mobile;
            _email = DBValueToCLRConverter.ToString(_row["Email"], "");
            _dob = DBValueToCLRConverter.ToNullableDateTime(_row["DOB"]);
            _memberSince = DBValueToCLRConverter.ToNullableDateTime(_row["MemberSince"]);
            _membershipNumber = DBValueToCLRConverter.ToString(_row["LoyaltyMembershipNo"], "");
            _doa = DBValueToCLRConverter.ToNullableDateTime(_row["DOA"]);
            _spouseName = DBValueToCLRConverter.ToString(_row["SpouseName"], "");
            _gender = DBValueToCLRConverter.ToString(_row["Gender"], "M");
            _timestamp = DBValueToCLRConverter.ToInt64(_row["DataVersion"], 0);
            _city = VeldeBex.Types.CityInfo.Get(DBValueToCLRConverter.ToString(_row["City"], ""));
            _card = CardInfo.Get(DBValueToCLRConverter.ToString(_row["LPCardNo"], ""));
            _isEmployee = DBValueToCLRConverter.ToInt(_row["IsEmployee"], 0);
            _allowCreditSale = DBValueToCLRConverter.ToInt(_row["AllowCreditSale"], 1);
            _balance = DBValueToCLRConverter.ToDecimal(_row["OutStanding"], 0.00M);
            _GSTIN = DBValueToCLRConverter.ToString(_row["GSTIN"], "");
            _GSTDate = DBValueToCLRConverter.ToNullableDateTime(_row["GSTDate"]);
            _GSTStateCode = DBValueToCLRConverter.ToString(_row["GSTStateCode"], "");
            _GSTStateName = DBValueToCLRConverter.ToString(_row["GSTStateName"], "");
            _GSTStateAbbreviation = DBValueToCLRConverter.ToString(_row["Abbreviation"], "");
            _ISDId = DBValueToCLRConverter.ToNullableInt(_row["MDISDId"]);
            _ISDCode = DBValueToCLRConverter.ToString(_row["ISDCode"], "");
            #region - Set default ISDCode to Mystore ISDCode for newly added customer.
            // Only the ISD id is defaulted from the first MyStore row. _ISDCode keeps whatever the
            // row held, so a new customer's ISDCode can be empty while ISDId is set.
            if (_ISDId == null && this.IsNew) //Set ISDCode to MyStore for new customer
            {
                _myStore = GetMyStore();
                _ISDId = VeldeBex.DBValueToCLRConverter.ToNullableInt(_myStore.Tables[0].Rows[0]["MDISDId"]);
            }
            #endregion
            // The display name is rebuilt in the same "code - state (abbreviation)" form that
            // AssignGSTState uses, but from the row's own columns. GSTState itself comes from the
            // lookup.
            if (!string.IsNullOrEmpty(_GSTStateCode))
            {
                this.GSTStateName = _GSTStateCode + " - " + _GSTStateName + " (" + _GSTStateAbbreviation + ")";
                GSTStateInfo gstState = GSTStateInfo.Get(_GSTStateCode);
                this.GSTState = gstState;
            }
            // A second lookup of the same stored card number, kept apart from _card so that
            // AssignCard and IsCustomerHasCard can see what the saved record held.
            _oldCard = CardInfo.Get(DBValueToCLRConverter.ToString(_row["LPCardNo"], ""));
            // Validity comes from the loaded card only when it has a value. Otherwise _validUpto
            // and _validityInMonths are not touched here.
            if (_card.HasValue)
            {
                _validUpto = _card.ValidUpto;
                _validityInMonths = _card.ValidityInMonths;
            }
            // A new customer starts with communication mode "S" and messaging on. An existing one
            // keeps its stored mode, with "S" when the column is empty, and its stored
            // ReceiveMessage flag.
            if (this.IsNew)
            {
                CommunicationMode = "S";
                ReceiveMessages = true;
            }
            else
            {
                if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(_row["PrefCommunicationMode"], "")))
                    CommunicationMode = "S";
                else
                    CommunicationMode = DBValueToCLRConverter.ToString(_row["PrefCommunicationMode"], "");
                ReceiveMessages = DBValueToCLRConverter.ToBoolean(_row["ReceiveMessage"]);
            }
            _remarks = DBValueToCLRConverter.ToString(_row["Remarks"], "");
            _PAN = DBValueToCLRConverter.ToString(_row["PANNo"], "");
            // The last-modified fields are read only for existing records. A new record keeps the
            // defaults of the audit properties.
            if (!this.IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(_row["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(_row["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(_row["LastModifiedOn"], AppContext.CurrentDate);
            }
        }
        /// <summary>
        /// Returns the data layer's MyStore data with no column or filter restriction. Load reads
        /// MDISDId from its first row.
        /// </summary>
        public DataSet GetMyStore()
        {
            return _DAL.GetMyStore(null, null);
        }

        /// <summary>
        /// Copies a subset of customer fields from the first row of a local card table.
        /// ReceiveMessage is read as an integer, where 1, or the default of 1 used for a null
        /// value, means true.
        /// </summary>
        private void LoadCardInfoFromLocalData(DataTable member)
        {
            DataRow _row;
            _row = member.Rows[0];
            _cardNo = DBValueToCLRConverter.ToString(_row["LPCardNo"], "");
            _salutation = DBValueToCLRConverter.ToString(_row["Salutation"], "");
            _fName = DBValueToCLRConverter.ToString(_row["FName"], "");
            _mName = DBValueToCLRConverter.ToString(_row["MName"], "");
            _lName = DBValueToCLRConverter.ToString(_row["LName"], "");
            _profession = DBValueToCLRConverter.ToString(_row["Profession"], "");
            _religion = DBValueToCLRConverter.ToString(_row["Religion"], "");
            _pin = DBValueToCLRConverter.ToString(_row["Pin"], "");
            _phone1 = DBValueToCLRConverter.ToString(_row["Phone1"], "");
            _phone2 = DBValueToCLRConverter.ToString(_row["Phone2"], "");
            _mobile = DBValueToCLRConverter.ToString(_row["Mobile"], "");
            _email = DBValueToCLRConverter.ToString(_row["Email"], "");
            _dob = DBValueToCLRConverter.ToNullableDateTime(_row["DOB"]);
            _memberSince = DBValueToCLRConverter.ToNullableDateTime(_row["MemberSince"]);
            _doa = DBValueToCLRConverter.ToNullableDateTime(_row["DOA"]);
            _spouseName = DBValueToCLRConverter.ToString(_row["SpouseName"], "");
            _remarks = DBValueToCLRConverter.ToString(_row["Remarks"], "");
            _receiveMessages = (DBValueToCLRConverter.ToInt(_row["ReceiveMessage"], 1) == 1);
            _gender = DBValueToCLRConverter.ToString(_row["Gender"], "M");
            _city = VeldeBex.Types.CityInfo.Get(DBValueToCLRConverter.ToString(_row["City"], ""));
            _modifierId = DBValueToCLRConverter.ToInt(_row["LastModifiedById"], 0);
            _modifierName = DBValueToCLRConverter.ToString(_row["LastModifiedBy"], "");
            _modifiedOn = DBValueToCLRConverter.ToDateTime(_row["LastModifiedOn"], AppContext.CurrentDate);
        }

        /// <summary>
        /// Fills the same subset as the local variant, with these differences: salutation defaults
        /// to "Mr.", a missing MemberSince becomes the current date and time, and remarks and
        /// ReceiveMessage are not read.
        /// </summary>
        private void LoadCardInfoFromWebData(DataTable member)
        {
            DataRow _row;
            _row = member.Rows[0];
            _cardNo = DBValueToCLRConverter.ToString(_row["LPCardNo"], "");
            _salutation = DBValueToCLRConverter.ToString(_row["Salutation"], "Mr.");
            _fName = DBValueToCLRConverter.ToString(_row["FName"], "");
            _mName = DBValueToCLRConverter.ToString(_row["MName"], "");
            _lName = DBValueToCLRConverter.ToString(_row["LName"], "");
            _profession = DBValueToCLRConverter.ToString(_row["Profession"], "");
            _religion = DBValueToCLRConverter.ToString(_row["Religion"], "");
            _pin = DBValueToCLRConverter.ToString(_row["Pin"], "");
            _phone1 = DBValueToCLRConverter.ToString(_row["Phone1"], "");
            _phone2 = DBValueToCLRConverter.ToString(_row["Phone2"], "");
            _mobile = DBValueToCLRConverter.ToString(_row["Mobile"], "");
            _email = DBValueToCLRConverter.ToString(_row["Email"], "");
            _dob = DBValueToCLRConverter.ToNullableDateTime(_row["DOB"]);
            _memberSince = DBValueToCLRConverter.ToDateTime(_row["MemberSince"], DateTime.Now);
            _doa = DBValueToCLRConverter.ToNullableDateTime(_row["DOA"]);
            _spouseName = DBValueToCLRConverter.ToString(_row["SpouseName"], "");
            _gender = DBValueToCLRConverter.ToString(_row["Gender"], "M");
            _city = VeldeBex.Types.CityInfo.Get(DBValueToCLRConverter.ToString(_row["City"], ""));
            _modifierId = DBValueToCLRConverter.ToInt(_row["LastModifiedById"], 0);
            _modifierName = DBValueToCLRConverter.ToString(_row["LastModifiedBy"], "");
            _modifiedOn = DBValueToCLRConverter.ToDateTime(_row["LastModifiedOn"], AppContext.CurrentDate);
        }
        /// <summary>
        /// Raises CustomerDownLoaded only when there are subscribers. DownLoad passes this object
        /// as the sender.
        /// </summary>
        private void OnLoyaltyCustomerDownLoaded(object sender, string customerId)
        {
            if (CustomerDownLoaded != null)
                CustomerDownLoaded(sender, new LoyaltyCustomerDownloadedEventArgs(customerId));
        }
        /// <summary>
        /// The lock signature joins the document type name and the customer id. For example, id
        /// "C001" gives "Customer_C001", so two editors of the same customer produce the same
        /// signature. The document number is always "NA", and the reason is always Editing.
        /// </summary>
        protected override void Get_LockDetail(out VeldeBex.Core.LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out VeldeBex.Core.LockReason lockReason, out string lockMessage)
        {
            documentType = VeldeBex.Core.LockedDocumentTypes.Customer;
            documentNo = "NA";
            lockSignature = documentType + "_" + this.CustomerId;
            lockReason = VeldeBex.Core.LockReason.Editing;
            lockMessage = "";
        }

        #endregion
    }
}
