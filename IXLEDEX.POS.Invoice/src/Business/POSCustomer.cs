/*
 * Business object for one POS customer. Its profile, card, city, ISD and GST fields sit behind
 * GetProperty/SetProperty, and every load, save and search uses the data-access object and current
 * terminal resolved in Initialize. New_Data and Get_Data fetch a row (a blank one for a new
 * customer) and hand it to Load, which fills the fields and applies defaults; Save_Data sends all
 * values to SaveCustomer and takes back the customer id. AssignCity, AssignGSTState and AssignCard
 * look a value up and set it only when it passes their checks. The three search methods build one
 * filter string, gather web rows from the customer API or the web database, then merge local rows
 * by CustomerId and label each row's Location; two of them first fall back to a loyalty
 * integrator. DownLoad and DownloadEREnabledCustomers copy a customer into the local database and
 * then raise CustomerDownLoaded.
 */
using Types = NPOS.Types;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.Globalization;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.Discount;
using NPOS.Types.MyStore;
using NPOS.Types.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Both attributes act on the whole object. Editing is guarded by a lock whose details come
    /// from Get_LockDetail at the end of the class, keyed on CustomerId, and the validator
    /// attribute applies alongside the per-property validators below.
    /// </summary>
    [POSCustomerValidator()]
    [PessimisticEdit()]
    public class POSCustomer : RootBusinessObjectBase, IPOSCustomer
    {
        /// <summary>
        /// Holds the customer key. Load reads it from the CUSTOMERID column, and Save_Data
        /// overwrites it with the id that SaveCustomer returns, so a new customer gets its key only
        /// after its first save.
        /// </summary>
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
        /// Copy of the mobile number as Load read it. The Mobile setter leaves it untouched, so
        /// callers can compare it with Mobile to tell whether the number changed since loading.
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
        private string _spouseName;
        private string _gender;
        /// <summary>
        /// Filled from the DataVersion column in Load and passed back unchanged to SaveCustomer;
        /// nothing in this class alters it in between.
        /// </summary>
        private Int64 _timestamp;
        private Int32 _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private Int32 _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;

        /// <summary>
        /// City held as a CityInfo lookup result. Only AssignCity, RemoveCity and Load change it,
        /// and Save_Data sends its name, state, country and district rather than the object.
        /// </summary>
        private CityInfo _city;
        private string _communicationMode;
        private bool _receiveMessages;
        private string _remarks;
        private string _membershipNumber;
        private string _countryName;
        /// <summary>
        /// Raised through OnLoyaltyCustomerDownLoaded after DownLoad or DownloadEREnabledCustomers
        /// has copied a customer into the local database.
        /// </summary>
        public event CustomerDownloadedEventHandler CustomerDownLoaded;
        /// <summary>
        /// The card the customer had when Load ran. AssignCard reads it to refuse a second card to
        /// a customer who already held one at loading.
        /// </summary>
        private CardInfo _oldCard;
        private CardInfo _card;
        /// <summary>
        /// Resolved from the Unity container in Initialize together with _currentTerminal. Every
        /// search, load and save path reads one or both, so Initialize must have run before any of
        /// them.
        /// </summary>
        private IPOSCustomerDataAccess _DAL;
        private CurrentTerminalModel _currentTerminal;
        private const string ModuleShortCode = "Customer";
        private string _PAN;
        /// <summary>
        /// Outstanding amount read from the OutStanding column. The Balance setter is private and
        /// nothing but Load assigns this field, so the value always reflects the loaded row.
        /// </summary>
        private decimal _balance;
        private int _allowCreditSale;
        private int _isEmployee;
        private string _GSTIN;
        private DateTime? _GSTDate;
        private GSTStateInfo _GSTState;
        private string _GSTStateName;

        /// <summary>
        /// Resolves the two dependencies the rest of the class calls into. A method that reaches
        /// _DAL or _currentTerminal before this runs has nothing to call.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IPOSCustomerDataAccess>();
            _currentTerminal = VeldeBex.Unity.Instance.Resolve<CurrentTerminalModel>();
        }

        /// <summary>
        /// Exposes the assigned loyalty card. The private setter means outside code changes it only
        /// through AssignCard, which checks status and expiry before storing it.
        /// </summary>
        public CardInfo Card
        {
            get
            {
                // GetProperty receives the property name, the backing field and a fallback value
                // (null here), the pattern every property below follows; SetProperty writes the
                // field by reference under the same name.
                return GetProperty<CardInfo>("Card", _card, null);   
            }
            private set
            {
                SetProperty<CardInfo>("Card", ref _card, value);
            }
        }

        public string CustomerId
        {
            get
            {
                return GetProperty<string>("CustomerId", _customerId, "");
            }
            set
            {
                SetProperty<string>("CustomerId", ref _customerId, value);
            }
        }

        /// <summary>
        /// ISD dialing entry for the mobile number. ISDId is the stored key and is passed to
        /// SaveCustomer; ISDCode is only display text, built in Load.
        /// </summary>
        private int? _ISDId = null;
        private string _ISDCode = null;


        public int? ISDId
        {
            get
            {
                return GetProperty<int?>("ISDId", _ISDId, null);
            }
            set
            {
                SetProperty<int?>("ISDId", ref _ISDId, value);
            }
        }

        /// <summary>
        /// Read-only. It changes only inside Load, which formats it as "country (+code)", and
        /// SearchEMREnabledCustomers passes this formatted text to its integrator search.
        /// </summary>
        public string ISDCode
        {
            get
            {
                return GetProperty<string>("ISDCode", _ISDCode, "");
            }
        }

        /// <summary>
        /// Requires a first name of 1 to 50 characters, and the Tag supplies the field name shown
        /// in the resource message. IsNameUnique skips its duplicate check when the first name is
        /// empty.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceName = "Generic_RequiredStringLength_CustomPropertyName", MessageTemplateResourceType = typeof (Contents), Tag = "First Name")]
        public string CustomerFName
        {
            get
            {
                return GetProperty<string>("CustomerFName", _fName, "");
            }
            set
            {
                SetProperty<string>("CustomerFName", ref _fName, value);
            }
        }

        public string Salutation
        {
            get
            {
                return GetProperty<string>("Salutation", _salutation, "");   
            }
            set
            {
                SetProperty<string>("Salutation", ref _salutation, value);
            }
        }

        public string CustomerMName
        {
            get
            {
                return GetProperty<string>("CustomerMName", _mName, "");
            }
            set
            {
                SetProperty<string>("CustomerMName", ref _mName, value);
            }
        }
        /// <summary>
        /// Same 1 to 50 character rule as the first name, reported under the "Last Name" tag.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceName = "Generic_RequiredStringLength_CustomPropertyName", MessageTemplateResourceType = typeof(Contents), Tag = "Last Name")]
        public string CustomerLName
        {
            get
            {
                return GetProperty<string>("CustomerLName", _lName, "");
            }
            set
            {
                SetProperty<string>("CustomerLName", ref _lName, value);
            }
        }

        public string Address1
        {
            get
            {
                return GetProperty<string>("Address1", _address1, "");   
            }
            set
            {
                SetProperty<string>("Address1", ref _address1, value);
            }
        }

        public string Address2
        {
            get
            {
                return GetProperty<string>("Address2", _address2, "");   
            }
            set
            {
                SetProperty<string>("Address2", ref _address2, value);
            }
        }

        public string Address3
        {
            get
            {
                return GetProperty<string>("Address3", _address3, "");       
            }
            set
            {
                SetProperty<string>("Address3", ref _address3, value);
            }
        }

        /// <summary>
        /// Private setter, so City changes only through AssignCity and Load; RemoveCity resets the
        /// existing object instead of assigning a new one.
        /// </summary>
        public CityInfo City
        {
            get
            {
                return GetProperty<CityInfo>("City", _city, null);   
            }
            private set
            {
                SetProperty<CityInfo>("City", ref _city, value);
            }
        }

        public string PIN
        {
            get
            {
                return GetProperty<string>("PIN", _pin, "");   
            }
            set
            {
                SetProperty<string>("PIN", ref _pin, value);
            }
        }

        public string Phone1
        {
            get
            {
                return GetProperty<string>("Phone1", _phone1, "");   
            }
            set
            {
                SetProperty<string>("Phone1", ref _phone1, value);
            }
        }

        public string Phone2
        {
            get
            {
                return GetProperty<string>("Phone2", _phone2, "");   
            }
            set
            {
                SetProperty<string>("Phone2", ref _phone2, value);
            }
        }

        /// <summary>
        /// Mobile must be 1 to 50 characters and match ^[0-9]+$, so only digits pass: "9876543210"
        /// is accepted while "+91 98765" fails on the plus sign and the space. Length per country
        /// is checked separately by IsMobileNumberLengthValid.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceName = "Generic_RequiredStringLength_CustomPropertyName", MessageTemplateResourceType = typeof(Contents), Tag = "Mobile No")]
        [RegexValidator(@"^[0-9]+$", MessageTemplateResourceName="Customer_MobileNumber_Format", MessageTemplateResourceType=typeof(Contents))]
        public string Mobile
        {
            get
            {
                return GetProperty<string>("Mobile", _mobile, "");   
            }
            set
            {
                SetProperty<string>("Mobile", ref _mobile, value);
            }
        }

        public string Email
        {
            get
            {
                return GetProperty<string>("Email", _email, "");
            }
            set
            {
                SetProperty<string>("Email", ref _email, value);
            }
        }

        /// <summary>
        /// Save_Data sends only the date part of this value, so any time of day set here is dropped
        /// on save.
        /// </summary>
        public DateTime? DOB
        {
            get
            {
                return GetProperty<DateTime?>("DOB", _dob, null);   
            }
            set
            {
                SetProperty<DateTime?>("DOB", ref _dob, value);
            }
        }

        public DateTime? DOA
        {
            get
            {
                return GetProperty<DateTime?>("DOA", _doa, null);   
            }
            set
            {
                SetProperty<DateTime?>("DOA", ref _doa, value);
            }
        }

        public string SpouseName
        {
            get
            {
                return GetProperty<string>("SpouseName", _spouseName, "");   
            }
            set
            {
                SetProperty<string>("SpouseName", ref _spouseName, value);
            }
        }

        public string Gender
        {
            get
            {
                return GetProperty<string>("Gender", _gender, "");   
            }
            set
            {
                SetProperty<string>("Gender", ref _gender, value);
            }
        }

        public string Religion
        {
            get
            {
                return GetProperty<string>("Religion", _religion, "");   
            }
            set
            {
                SetProperty<string>("Religion", ref _religion, value);
            }
        }

        public string Profession
        {
            get
            {
                return GetProperty<string>("Profession", _profession, "");   
            }
            set
            {
                SetProperty<string>("Profession", ref _profession, value);
            }
        }

        public DateTime? MemberSince
        {
            get
            {
                return GetProperty<DateTime?>("MemberSince", _memberSince, null);   
            }
            set
            {
                SetProperty<DateTime?>("MemberSince", ref _memberSince, value);
            }
        }

        /// <summary>
        /// Loaded from the LoyaltyMembershipNo column; the search methods match this column exactly
        /// when a membership number is given.
        /// </summary>
        public string MembershipNumber
        {
            get
            {
                return GetProperty<string>("MembershipNumber", _membershipNumber, "");
            }
            set
            {
                SetProperty<string>("MembershipNumber", ref _membershipNumber, value);
            }
        }

        /// <summary>
        /// Load sets this to "S" for a new customer, and also for an existing one whose stored
        /// preference is blank.
        /// </summary>
        public string CommunicationMode
        {
            get
            {
                return GetProperty<string>("CommunicationMode", _communicationMode, "");
            }
            set
            {
                SetProperty<string>("CommunicationMode", ref _communicationMode, value);
            }
        }

        /// <summary>
        /// Load sets this to true for a new customer and reads the ReceiveMessage column for an
        /// existing one.
        /// </summary>
        public bool ReceiveMessages
        {
            get
            {
                return GetProperty<bool>("ReceiveMessages", _receiveMessages, false);   
            }
            set
            {
                SetProperty<bool>("ReceiveMessages", ref _receiveMessages, value);
            }
        }

        public string Remarks
        {
            get
            {
                return GetProperty<string>("Remarks",_remarks,"");
            }
            set
            {
                SetProperty<string>("Remarks", ref _remarks, value);
            }
        }

        public string PAN
        {
            get
            {
                return GetProperty<string>("PAN",_PAN,"");
            }
            set
            {
                SetProperty<string>("PAN", ref _PAN, value);
            }
        }
        /// <summary>
        /// Only Load assigns this field, and the setter is private.
        /// </summary>
        public Decimal Balance
        {
            get
            {
                return GetProperty<Decimal>("Balance", _balance, 0);
            }
            private set
            {
                SetProperty<Decimal>("Balance", ref _balance, value);
            }
        }

        /// <summary>
        /// The getter passes 1 as its fallback, and Load also reads a missing AllowCreditSale
        /// column value as 1.
        /// </summary>
        public int AllowCreditSale
        {
            get
            {
                return GetProperty<int>("AllowCreditSale", _allowCreditSale, 1);
            }
            set
            {
                SetProperty<int>("AllowCreditSale", ref _allowCreditSale, value);
            }
        }
        /// <summary>
        /// The getter passes 1 as its fallback, while Load reads a missing IsEmployee column value
        /// as 0.
        /// </summary>
        public int IsEmployee
        {
            get
            {
                return GetProperty<int>("IsEmployee", _isEmployee, 1);
            }
            set
            {
                SetProperty<int>("IsEmployee", ref _isEmployee, value);
            }
        }

        public string GSTIN
        {
            get
            {
                return GetProperty<string>("GSTIN", _GSTIN, "");
            }
            set
            {
                SetProperty<string>("GSTIN", ref _GSTIN, value);
            }
        }

        /// <summary>
        /// Save_Data replaces this value with its own date part before saving, so the property
        /// itself loses any time of day after a save.
        /// </summary>
        public DateTime? GSTDate
        {
            get
            {
                return GetProperty<DateTime?>("GSTDate", _GSTDate, null);
            }
            set
            {
                SetProperty<DateTime?>("GSTDate", ref _GSTDate, value);
            }
        }

        /// <summary>
        /// Set by AssignGSTState or by Load from the stored state code. Save_Data sends only its
        /// GSTStateCode, or an empty code when this is null.
        /// </summary>
        public GSTStateInfo GSTState
        {
            get
            {
                return GetProperty<GSTStateInfo>("GSTState", _GSTState, null);
            }
            set
            {
                SetProperty<GSTStateInfo>("GSTState", ref _GSTState, value);
            }
        }


        /// <summary>
        /// Display text in the form "code - state (abbreviation)", built in the same way by
        /// AssignGSTState and by Load.
        /// </summary>
        public string GSTStateName
        {
            get
            {
                return GetProperty<string>("GSTStateName", _GSTStateName, "");
            }
            set
            {
                SetProperty<string>("GSTStateName", ref _GSTStateName, value);
            }
        }

        private string _GSTStateDisplayName;
        /// <summary>
        /// _GSTStateCode and _GSTStateAbbreviation are filled in Load from the customer row and
        /// used there alone, to rebuild GSTStateName and to look GSTState up.
        /// </summary>
        private string _GSTStateCode;
        private string _GSTStateAbbreviation;
        /// <summary>
        /// Separate from _GSTStateCode: Save_Data sets this from GSTState just before calling
        /// SaveCustomer. Inside AssignGSTState the parameter of the same name hides it.
        /// </summary>
        private string GSTStateCode;

        /// <summary>
        /// Looks a city up by name and stores it only when the lookup has a value. The Guard call
        /// rejects a null or empty name before any lookup, and an unknown name throws a
        /// BLLException whose resource message has the name filled in.
        /// </summary>
        public void AssignCity(string cityName)
        {
            Guard.ArgumentNotNullOrEmptyString(cityName, "CityName");

            CityInfo info = null;
            info = CityInfo.Get(cityName);
            if (info.HasValue)
                City = info;
            else
                throw new VeldeBex.Core.BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Customer_InvalidCity"), cityName));

            // Raised explicitly after the assignment; when the lookup fails the throw above means
            // this line is never reached.
            OnPropertyChanged("City");
        }

        /// <summary>
        /// Clears the current CityInfo in place with Reset instead of setting City to null, so
        /// Save_Data can still read the City members it passes to SaveCustomer.
        /// </summary>
        public void RemoveCity()
        {
            City.Reset();
            OnPropertyChanged("City");
        }

        /// <summary>
        /// Looks a GST state up by its code. An unknown code returns false and changes nothing; a
        /// known code sets the display name and GSTState and returns true.
        /// </summary>
        public bool AssignGSTState(string GSTStateCode)
        {            
            // GSTIN is read before GSTState is assigned and written back afterwards, so GSTIN
            // holds the same value on return as on entry, whatever the assignment triggers.
            string gstin = GSTIN;
            GSTStateInfo GSTStateInfo = null;
            GSTStateInfo = GSTStateInfo.Get(GSTStateCode);
            if (GSTStateInfo.HasValue)
            {
                // These locals hide the fields of the same names, so the values Load stored there
                // stay as they were. With code "07", state "Delhi" and abbreviation "DL", the name
                // becomes "07 - Delhi (DL)".
                string _GSTStateName = GSTStateInfo.State;
                string _GSTStateAbbreviation = GSTStateInfo.Abbreviation;
                GSTStateName = GSTStateCode + " - " + _GSTStateName + " (" + _GSTStateAbbreviation + ")";                
                GSTState = GSTStateInfo;
                GSTIN = gstin;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Does nothing when no state is set. Otherwise it resets the existing GSTStateInfo in
        /// place and blanks the display name; GSTState stays non-null, so Save_Data reads its code
        /// from the reset object.
        /// </summary>
        public void RemoveGSTState()
        {
            if (GSTState == null) return;
            GSTState.Reset();
            GSTStateName = string.Empty;
            OnPropertyChanged("GSTState");
        }

        /// <summary>
        /// Assigns a loyalty card by number with several checks. A customer who held a card at
        /// loading cannot take another non-empty number, and a card already in Issued status is
        /// refused, as is an expired one. An unknown number throws the resource message with the
        /// number filled in.
        /// </summary>
        public void AssignCard(string cardNo)
        {
            if (_oldCard.HasValue && !string.IsNullOrEmpty(cardNo))
            {
                string customerName = Salutation + " " + CustomerFName + " " + CustomerMName + " " + CustomerLName;
                throw new VeldeBex.Core.BLLException(string.Format("Card no. '{0}' is already assigned to customer '{1}'. Can not assign another card.", _oldCard.CardNo, customerName));
            }

            // Reset runs before the new number is checked, so it has already taken effect when any
            // of the throws below fire.
            Card.Reset();
            CardInfo info = CardInfo.Get(cardNo);
            if (info.HasValue)
            {
                if (info.CardStatus == CardStatus.Issued)
                    throw new VeldeBex.Core.BLLException(string.Format("Card no. '{0}' is already assigned to another customer. Can not assign the card.", cardNo));
                else if (info.IsExpired)
                    throw new VeldeBex.Core.BLLException(string.Format("Card '{0}' is an expired card. Can not assign.", cardNo));
                else
                    Card = info;
            }
            else
            {
                throw new VeldeBex.Core.BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Customer_InvalidCardNo"), cardNo));
            }
            OnPropertyChanged("Card");            
        }

        /// <summary>
        /// Finds customers by any mix of name, mobile and card number. With searchInWeb set, it
        /// gathers web rows first (through the customer API when GetCustomerURL is configured, else
        /// from the web database when webDBIsaccessible) and then merges local rows into the same
        /// table. Without it, only local rows are returned. Each row's Location shows its source.
        /// </summary>
        public POSBillItemCollection.CustomersDataTable SearchCustomers(string name, string mobileNo, string cardNo, bool searchInWeb, bool webDBIsaccessible)
        {
            // At least one criterion is required; passing all three as null or empty throws before
            // any query runs.
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(mobileNo) && string.IsNullOrEmpty(cardNo))
                throw new VeldeBex.Core.BLLException("Please specify either 'Name' or 'Mobile Number' or 'Card Number' to search for customer.");

            // Each clause is appended with a trailing " AND " that is cut off below. Name "ann"
            // and mobile "98" give "CustomerName like '%ann%' AND Mobile like '%98%' AND ", which
            // after Trim and Remove becomes "CustomerName like '%ann%' AND Mobile like '%98%' ".
            // Name and mobile match anywhere in the value; the card number must match exactly.
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(name)) filter = "CustomerName like '%" + EscapeSqlValue(name.Trim()) + "%' AND ";
            if (!string.IsNullOrEmpty(mobileNo)) filter += "Mobile like '%" + EscapeSqlValue(mobileNo.Trim()) + "%' AND ";
            if (!string.IsNullOrEmpty(cardNo)) filter += "LPCardNo = '" + EscapeSqlValue(cardNo.Trim()) + "'";

            filter = filter.Trim();
            // The trimmed string ends with the trailing AND, so LastIndexOf finds that one and not
            // an "AND" inside a searched value; everything before it is kept.
            if (filter.EndsWith("AND")) filter = filter.Remove(filter.LastIndexOf("AND"));
            if (string.IsNullOrEmpty(filter)) filter = null;

            var customerDataTable = new POSBillItemCollection.CustomersDataTable();
            if (searchInWeb)
            {
                DataSet webSearchResult = new DataSet();
                DataSet localSearchResult;

                // The API path takes the trimmed raw values rather than the filter string, and
                // Trim is called on all three, so each must be non-null on this path.
                if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("GetCustomerURL"))
                {
                    webSearchResult = GetCustomerFromAPI(name.Trim(), mobileNo.Trim(), cardNo.Trim());
                }
                else
                {
                    if (webDBIsaccessible)
                        webSearchResult = _DAL.SearchCustomerInWeb(filter);
                }

                // If the web database cannot be reached and no URL is set, webSearchResult is
                // still an empty DataSet with no tables, so Tables[0] is read only when it exists.
                if (webSearchResult.Tables.Count > 0 && webSearchResult.Tables[0].Rows.Count > 0)
                    Utilities.BuildTypedDataTable(customerDataTable, webSearchResult.Tables[0], true);

                localSearchResult = new DataSet();
                // Local rows are merged by CustomerId. A local row whose id is already among the
                // web rows only relabels that row "Web & Local", so each customer appears once;
                // any other local row is added as a new row labelled "Local". GetCardFromLocal
                // must return at least one table, since Tables[0] is read.
                localSearchResult = _DAL.GetCardFromLocal(filter);

                foreach (DataRow dr in localSearchResult.Tables[0].Rows)
                {
                    POSBillItemCollection.CustomersRow[] existingResult = (POSBillItemCollection.CustomersRow[])customerDataTable.Select("CustomerId ='" + DBValueToCLRConverter.ToString(dr["CustomerId"], "") + "'");
                    if (existingResult.Length > 0)
                        existingResult[0].Location = "Web & Local";
                    else
                    {
                        var row = customerDataTable.NewCustomersRow();
                        row.CustomerId = DBValueToCLRConverter.ToString(dr["CustomerId"], "");
                        row.Location = "Local";
                        row.FName = DBValueToCLRConverter.ToString(dr["FName"], "");
                        row.LName = DBValueToCLRConverter.ToString(dr["LName"], "");
                        row.CustomerName = DBValueToCLRConverter.ToString(dr["CustomerName"], "");
                        row.Mobile = DBValueToCLRConverter.ToString(dr["Mobile"], "");
                        row.EMail = DBValueToCLRConverter.ToString(dr["EMail"], "");
                        row.LoyaltyMembershipNo = DBValueToCLRConverter.ToString(dr["LoyaltyMembershipNo"], "");
                        row.LPCardNo = DBValueToCLRConverter.ToString(dr["LPCardNo"], "");
                        // Each date column is checked with ToNullableDateTime first. When it holds
                        // no date, the typed row's Set...Null method marks the column null instead
                        // of storing a date.
                        if (DBValueToCLRConverter.ToNullableDateTime(dr["MemberSince"]).HasValue)
                            row.MemberSince = DBValueToCLRConverter.ToDateTime(dr["MemberSince"], DateTime.Now);
                        else
                            row.SetMemberSinceNull();

                        if (DBValueToCLRConverter.ToNullableDateTime(dr["LPCardValidUpto"]).HasValue)
                            row.LPCardValidupto = DBValueToCLRConverter.ToDateTime(dr["LPCardValidUpto"], DateTime.Now);
                        else
                            row.SetLPCardValiduptoNull();

                        if (DBValueToCLRConverter.ToNullableDateTime(dr["DOB"]).HasValue)
                            row.DOB = DBValueToCLRConverter.ToDateTime(dr["DOB"], DateTime.Now);
                        else
                            row.SetDOBNull();

                        // A missing AllowCreditSale on a local row defaults to 1 here, the same
                        // default Load uses.
                        row.AllowCreditSale = DBValueToCLRConverter.ToInt(dr["AllowCreditSale"], 1);
                        customerDataTable.AddCustomersRow(row);
                    }
                }
            }
            else
            {
                // Local-only search. An empty result returns the empty typed table at once;
                // otherwise BuildTypedDataTable copies the rows and each row is labelled "Local".
                DataSet dataSet = _DAL.GetCardFromLocal(filter);
                if (dataSet.Tables[0].Rows.Count == 0) return customerDataTable;
                Utilities.BuildTypedDataTable(customerDataTable, dataSet.Tables[0], true);
                foreach (POSBillItemCollection.CustomersRow row in customerDataTable.Rows)
                {
                    row.Location = "Local";
                }
            }
            return customerDataTable;
        }

        /// <summary>
        /// Follows the same flow as SearchCustomers, but the third criterion is the loyalty
        /// membership number, matched against LoyaltyMembershipNo. When the web step yields no
        /// rows, it asks a loyalty integrator resolved from the container before local rows are
        /// merged.
        /// </summary>
        public POSBillItemCollection.CustomersDataTable SearchEREnabledCustomers(string name, string mobileNo, string membershipNo, bool searchInWeb, bool webDBIsaccessible)
        {
            // A null membership number becomes empty, so the IsNullOrEmpty checks and the Trim on
            // the API path both work on it.
            membershipNo = membershipNo == null ? string.Empty : membershipNo;
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(mobileNo) && string.IsNullOrEmpty(membershipNo))
                throw new VeldeBex.Core.BLLException("Please specify either 'Name' or 'Mobile Number' or 'Card Number' to search for customer.");

            string filter = string.Empty;
            if (!string.IsNullOrEmpty(name)) filter = "CustomerName like '%" + EscapeSqlValue(name.Trim()) + "%' AND ";
            if (!string.IsNullOrEmpty(mobileNo)) filter += "Mobile like '%" + EscapeSqlValue(mobileNo.Trim()) + "%' AND ";
            if (!string.IsNullOrEmpty(membershipNo)) filter += "LoyaltyMembershipNo = '" + EscapeSqlValue(membershipNo.Trim()) + "'";

            filter = filter.Trim();
            if (filter.EndsWith("AND")) filter = filter.Remove(filter.LastIndexOf("AND"));
            if (string.IsNullOrEmpty(filter)) filter = null;

            var customerDataTable = new POSBillItemCollection.CustomersDataTable();

            if (searchInWeb)
            {
                DataSet webSearchResult = new DataSet();
                if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("GetCustomerURL"))
                {
                    webSearchResult = GetCustomerFromAPI(name.Trim(), mobileNo.Trim(), membershipNo.Trim());
                }
                else
                {
                    if (webDBIsaccessible)
                        webSearchResult = _DAL.SearchCustomerInWeb(filter);
                }

                DataSet localSearchResult = new DataSet();
                if (webSearchResult.Tables.Count > 0 && webSearchResult.Tables[0].Rows.Count > 0)
                    Utilities.BuildTypedDataTable(customerDataTable, webSearchResult.Tables[0], true);
                else
                {
                    // Fallback for when the web returned no table or no rows. The integrator loads
                    // its settings and then searches by name, mobile and membership number,
                    // handing back its reply text in returnData.
                    var _easyRewardIntegratorETS = VeldeBex.Unity.Instance.Resolve<EasyRewardIntegrator>();
                    _easyRewardIntegratorETS.LoadSettings();
                    string returnData = string.Empty;
                    _easyRewardIntegratorETS.SearchCustomer(name, string.Empty, mobileNo, membershipNo, out returnData);
                    if (!string.IsNullOrEmpty(returnData))
                    {
                        // The reply's ReturnCode element is read with a regex. The text must hold
                        // that element with an integer value, because Convert.ToInt32 is applied
                        // to the captured group, and only a code of 0 lets the reply be parsed as
                        // XML into rows.
                        Regex yourRegEx = new Regex("<ReturnCode>(.*?)</ReturnCode>");
                        Match match = yourRegEx.Match(returnData);
                        int returnCode = Convert.ToInt32(match.Groups[1].ToString());
                        if (returnCode == 0)
                        {
                            using (StringReader sr = new StringReader(returnData))
                            {
                                // ReadXml builds tables from the reply, and the first table is
                                // taken as the customer list. Its FirstName, LastName,
                                // MembershipCardNumber and DateOfBirth fields are mapped onto the
                                // customer columns.
                                localSearchResult.ReadXml(sr);
                            }
                            foreach (DataRow dr in localSearchResult.Tables[0].Rows)
                            {
                                DataRow row = customerDataTable.NewRow();
                                row["FName"] = DBValueToCLRConverter.ToString(dr["FirstName"], "");
                                row["LName"] = DBValueToCLRConverter.ToString(dr["LastName"], "");
                                // CustomerName joins first and last name with one space, so "Ann"
                                // and "Lee" give "Ann Lee"; an empty last name leaves a trailing
                                // space.
                                row["CustomerName"] = DBValueToCLRConverter.ToString(dr["FirstName"], "") + " " + DBValueToCLRConverter.ToString(dr["LastName"], "");
                                row["Mobile"] = dr["Mobile"];
                                row["EMail"] = dr["EMail"];
                                row["LoyaltyMembershipNo"] = dr["MembershipCardNumber"];
                                string dob = DBValueToCLRConverter.ToString(dr["DateOfBirth"], "");
                                DateTime _DOB;
                                // DateOfBirth arrives as text. A value that DateTime.TryParse
                                // cannot read becomes DBNull rather than failing the search.
                                if (DateTime.TryParse(dob, out _DOB))
                                    row["DOB"] = _DOB;
                                else
                                    row["DOB"] = System.DBNull.Value;
                                // These rows are labelled "ERWeb" and always get AllowCreditSale
                                // 0. No CustomerId is set on them, so the local merge below
                                // matches them by id only if the table supplies one.
                                row["Location"] = "ERWeb";
                                row["AllowCreditSale"] = 0;

                                customerDataTable.Rows.Add(row);
                            }
                        }
                    }
                }

                // Local rows are merged in the same way as in SearchCustomers, except that a
                // missing AllowCreditSale defaults to 0 here.
                localSearchResult = new DataSet();
                localSearchResult = _DAL.GetCardFromLocal(filter);

                foreach (DataRow dr in localSearchResult.Tables[0].Rows)
                {
                    POSBillItemCollection.CustomersRow[] existingResult = (POSBillItemCollection.CustomersRow[])customerDataTable.Select("CustomerId ='" + DBValueToCLRConverter.ToString(dr["CustomerId"], "") + "'");
                    if (existingResult.Length > 0)
                        existingResult[0].Location = "Web & Local";
                    else
                    {
                        var row = customerDataTable.NewCustomersRow();
                        row.CustomerId = DBValueToCLRConverter.ToString(dr["CustomerId"], "");
                        row.Location = "Local";
                        row.FName = DBValueToCLRConverter.ToString(dr["FName"], "");
                        row.LName = DBValueToCLRConverter.ToString(dr["LName"], "");
                        row.CustomerName = DBValueToCLRConverter.ToString(dr["CustomerName"], "");
                        row.Mobile = DBValueToCLRConverter.ToString(dr["Mobile"], "");
                        row.EMail = DBValueToCLRConverter.ToString(dr["EMail"], "");
                        row.LoyaltyMembershipNo = DBValueToCLRConverter.ToString(dr["LoyaltyMembershipNo"], "");
                        row.LPCardNo = DBValueToCLRConverter.ToString(dr["LPCardNo"], "");
                        if (DBValueToCLRConverter.ToNullableDateTime(dr["MemberSince"]).HasValue)
                            row.MemberSince = DBValueToCLRConverter.ToDateTime(dr["MemberSince"], DateTime.Now);
                        else
                            row.SetMemberSinceNull();

                        if (DBValueToCLRConverter.ToNullableDateTime(dr["LPCardValidUpto"]).HasValue)
                            row.LPCardValidupto = DBValueToCLRConverter.ToDateTime(dr["LPCardValidUpto"], DateTime.Now);
                        else
                            row.SetLPCardValiduptoNull();

                        if (DBValueToCLRConverter.ToNullableDateTime(dr["DOB"]).HasValue)
                            row.DOB = DBValueToCLRConverter.ToDateTime(dr["DOB"], DateTime.Now);
                        else
                            row.SetDOBNull();

                        row.AllowCreditSale = DBValueToCLRConverter.ToInt(dr["AllowCreditSale"], 0);
                        customerDataTable.AddCustomersRow(row);
                    }
                }
            }
            else
            {
                // Local-only path, the same as in SearchCustomers.
                var dataSet = _DAL.GetCardFromLocal(filter);
                if (dataSet.Tables[0].Rows.Count == 0) return customerDataTable;
                Utilities.BuildTypedDataTable(customerDataTable, dataSet.Tables[0], true);
                foreach (POSBillItemCollection.CustomersRow row in customerDataTable.Rows)
                {
                    row.Location = "Local";
                }
            }
            return customerDataTable;
        }

        /// <summary>
        /// Same shape as SearchEREnabledCustomers, with two differences. Failures in the web step
        /// are logged and swallowed so the search carries on, and the fallback asks a different
        /// integrator, which also receives this customer's formatted ISDCode and returns a
        /// DataTable directly.
        /// </summary>
        public POSBillItemCollection.CustomersDataTable SearchEMREnabledCustomers(string name, string mobileNo, string membershipNo, bool searchInWeb, bool webDBIsaccessible)
        {
            membershipNo = membershipNo == null ? string.Empty : membershipNo;
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(mobileNo) && string.IsNullOrEmpty(membershipNo))
                throw new VeldeBex.Core.BLLException("Please specify either 'Name' or 'Mobile Number' or 'Card Number' to search for customer.");

            string filter = string.Empty;
            if (!string.IsNullOrEmpty(name)) filter = "CustomerName like '%" + EscapeSqlValue(name.Trim()) + "%' AND ";
            if (!string.IsNullOrEmpty(mobileNo)) filter += "Mobile like '%" + EscapeSqlValue(mobileNo.Trim()) + "%' AND ";
            if (!string.IsNullOrEmpty(membershipNo)) filter += "LoyaltyMembershipNo = '" + EscapeSqlValue(membershipNo.Trim()) + "'";            
            filter = filter.Trim();
            if (filter.EndsWith("AND")) filter = filter.Remove(filter.LastIndexOf("AND"));
            if (string.IsNullOrEmpty(filter)) filter = null;

            var customerDataTable = new POSBillItemCollection.CustomersDataTable();

            if (searchInWeb)
            {
                DataSet webSearchResult = new DataSet();
                
                // Any exception from the API call or the web database is written to the log file
                // and a blank table is added, so the row check below finds no rows and control
                // moves to the integrator fallback.
                try
                {
                    // Search from CUCUSTOMER table
                    if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("GetCustomerURL"))
                    {
                        webSearchResult = GetCustomerFromAPI(name.Trim(), mobileNo.Trim(), membershipNo.Trim());
                    }
                    else
                    {
                        if (webDBIsaccessible)
                            webSearchResult = _DAL.SearchCustomerInWeb(filter);
                    }
                }
                catch (Exception ex)
                {
                    VeldeBex.Logger.LogToFile(ex.Message);
                    webSearchResult.Tables.Add();
                }

                DataSet localSearchResult = new DataSet();
                if (webSearchResult.Tables.Count > 0 && webSearchResult.Tables[0].Rows.Count > 0)
                    Utilities.BuildTypedDataTable(customerDataTable, webSearchResult.Tables[0], true);
                else
                {
                    // Search in web for EMR Customers
                    var _EMRIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                    _EMRIntegrator.LoadSettings();
                    DataTable dataTable = new DataTable();
                    string returnData = string.Empty;
                    // The integrator fills both dataTable and returnData, but only dataTable is
                    // used. A null dataTable skips the mapping, so only local rows follow.
                    _EMRIntegrator.SearchCustomer(name, string.Empty, mobileNo, ISDCode, membershipNo, out dataTable, out returnData);
                    if (dataTable != null)
                    {
                        localSearchResult.Tables.Add(dataTable);
                        foreach (DataRow dr in localSearchResult.Tables[0].Rows)
                        {
                            DataRow row = customerDataTable.NewRow();
                            row["FName"] = DBValueToCLRConverter.ToString(dr["FName"], "");
                            row["LName"] = DBValueToCLRConverter.ToString(dr["LName"], "");
                            row["CustomerName"] = DBValueToCLRConverter.ToString(dr["FName"], "") + " " + DBValueToCLRConverter.ToString(dr["LName"], "");
                            row["Mobile"] = dr["Mobile"];
                            row["EMail"] = dr["EMail"];
                            // Besides the name fields, these rows carry ISDCode and CountryName
                            // from the reply. They are labelled "EMRWeb" and always get
                            // AllowCreditSale 0.
                            row["LoyaltyMembershipNo"] = dr["MembershipCardNumber"];
                            row["ISDCode"] = dr["ISDCode"];
                            row["CountryName"] = dr["CountryName"];
                            // DOB arrives as text here too; text that TryParse cannot read is
                            // stored as DBNull.
                            string dob = DBValueToCLRConverter.ToString(dr["DOB"], "");
                            DateTime _DOB;
                            if (DateTime.TryParse(dob, out _DOB))
                                row["DOB"] = _DOB;
                            else
                                row["DOB"] = System.DBNull.Value;
                            row["Location"] = "EMRWeb";
                            row["AllowCreditSale"] = 0;
                            customerDataTable.Rows.Add(row);
                        }
                    }
                }

                // Local rows are merged in the same way as in the other search methods, with
                // AllowCreditSale defaulting to 0.
                localSearchResult = new DataSet();
                localSearchResult = _DAL.GetCardFromLocal(filter);

                foreach (DataRow dr in localSearchResult.Tables[0].Rows)
                {
                    POSBillItemCollection.CustomersRow[] existingResult = (POSBillItemCollection.CustomersRow[])customerDataTable.Select("CustomerId ='" + DBValueToCLRConverter.ToString(dr["CustomerId"], "") + "'");
                    if (existingResult.Length > 0)
                        existingResult[0].Location = "Web & Local";
                    else
                    {
                        var row = customerDataTable.NewCustomersRow();
                        row.CustomerId = DBValueToCLRConverter.ToString(dr["CustomerId"], "");
                        row.Location = "Local";
                        row.FName = DBValueToCLRConverter.ToString(dr["FName"], "");
                        row.LName = DBValueToCLRConverter.ToString(dr["LName"], "");
                        row.CustomerName = DBValueToCLRConverter.ToString(dr["CustomerName"], "");
                        row.Mobile = DBValueToCLRConverter.ToString(dr["Mobile"], "");
                        row.EMail = DBValueToCLRConverter.ToString(dr["EMail"], "");
                        row.LoyaltyMembershipNo = DBValueToCLRConverter.ToString(dr["LoyaltyMembershipNo"], "");
                        row.LPCardNo = DBValueToCLRConverter.ToString(dr["LPCardNo"], "");
                        if (DBValueToCLRConverter.ToNullableDateTime(dr["MemberSince"]).HasValue)
                            row.MemberSince = DBValueToCLRConverter.ToDateTime(dr["MemberSince"], DateTime.Now);
                        else
                            row.SetMemberSinceNull();

                        if (DBValueToCLRConverter.ToNullableDateTime(dr["LPCardValidUpto"]).HasValue)
                            row.LPCardValidupto = DBValueToCLRConverter.ToDateTime(dr["LPCardValidUpto"], DateTime.Now);
                        else
                            row.SetLPCardValiduptoNull();

                        if (DBValueToCLRConverter.ToNullableDateTime(dr["DOB"]).HasValue)
                            row.DOB = DBValueToCLRConverter.ToDateTime(dr["DOB"], DateTime.Now);
                        else
                            row.SetDOBNull();

                        row.AllowCreditSale = DBValueToCLRConverter.ToInt(dr["AllowCreditSale"], 0);
                        customerDataTable.AddCustomersRow(row);
                    }
                }
            }
            else
            {
                // Local-only path, the same as in SearchCustomers.
                var dataSet = _DAL.GetCardFromLocal(filter);
                if (dataSet.Tables[0].Rows.Count == 0) return customerDataTable;
                Utilities.BuildTypedDataTable(customerDataTable, dataSet.Tables[0], true);
                foreach (POSBillItemCollection.CustomersRow row in customerDataTable.Rows)
                {
                    row.Location = "Local";
                }
            }
            return customerDataTable;
        }

        /// <summary>
        /// Calls the customer API with a Basic authorization token taken from GetAuthTokenFromAPI.
        /// Query values are put into the URL as is, without URL encoding. A non-OK status returns a
        /// DataSet with no tables; a false "success" flag, one empty table.
        /// </summary>
        public DataSet GetCustomerFromAPI(string name, string mobile, string cardNo)
        {
            // The token is fetched with a separate request before every customer call, and both
            // requests use the base address from the GetCustomerURL setting.
            string token_APIPass = GetAuthTokenFromAPI();
            string src_path = VeldeBex.AppContext.AppSettings.Settings["GetCustomerURL"].Value;
            string requestUriString = src_path + "/API/SiteCustomer/GetAPICustomer?CUSTOMERNAME=" + name + "&MOBILE=" + mobile + "&LPCARDNO=" + cardNo;

            DataSet resultDtSet = new DataSet();
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUriString);
            HttpWebResponse httpResponse = null;
            httpWebRequest.Method = "GET";
            httpWebRequest.Headers.Add("Authorization", "Basic " + token_APIPass);
            httpWebRequest.ContentType = "application/json";
            // The using statement takes the following if block as its body, so the response is
            // disposed once its body has been read and parsed. GetResponse itself throws a
            // WebException for error statuses, and this method does not catch it.
            using (httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())

            //Reading using StreamReader
            if (httpResponse.StatusCode == HttpStatusCode.OK) //Success
            {
                string result_str;
                using (StreamReader reader = new StreamReader(httpResponse.GetResponseStream()))
                    result_str = reader.ReadToEnd();

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // The body is deserialized loosely only to read its "success" flag. A missing flag
                // leaves result null, and Convert.ToBoolean(null) is false, so the reply is
                // treated as unsuccessful.
                var json_response = serializer.Deserialize<Dictionary<object, object>>(result_str);

                object result;
                json_response.TryGetValue("success", out result);
                if (Convert.ToBoolean(result))
                {
                    // Splitting on both bracket characters and taking index 1 keeps the text
                    // between the first '[' and the next bracket, and the brackets are then put
                    // back. For {"success":true,"data":[{"CustomerId":"C1"}]} this gives
                    // [{"CustomerId":"C1"}]. The array must be the first bracketed part of the
                    // reply, and its objects must hold no brackets.
                    string tmp_string = "[" + result_str.Split(new char[] {'[' , ']'})[1] + "]";
                    DataTable dataTable = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(tmp_string);
                    // Json.NET turns the array into a DataTable whose columns follow the JSON
                    // property names, and ToDataTable reshapes that table into the customer column
                    // layout.
                    resultDtSet = ToDataTable(dataTable);
                }
                else
                    resultDtSet.Tables.Add();
            }
            return resultDtSet;

        }

        /// <summary>
        /// Requests a token from the same service, sending the APIUsername and APIPassword settings
        /// as query values. The reply's "result" member is returned as text; a non-OK status, or a
        /// reply without that member, gives an empty string.
        /// </summary>
        public string GetAuthTokenFromAPI()
        {                        
            string src_path = VeldeBex.AppContext.AppSettings.Settings["GetCustomerURL"].Value;
            string username = VeldeBex.AppContext.AppSettings.Settings["APIUsername"].Value;
            string password = VeldeBex.AppContext.AppSettings.Settings["APIPassword"].Value;
            object result;
            string tokenString = string.Empty;
            string requestUriString = src_path + "/API/Security/GetToken?userName=" + username + "&password=" + password;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUriString);
            HttpWebResponse httpResponse = null;
            httpWebRequest.Method = "GET";            
            
            using (httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())

            //Reading using StreamReader
            if (httpResponse.StatusCode == HttpStatusCode.OK) //Success
            {
                string result_str;
                using (StreamReader reader = new StreamReader(httpResponse.GetResponseStream()))
                    result_str = reader.ReadToEnd();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var json_response = serializer.Deserialize<Dictionary<object, object>>(result_str);
                
                json_response.TryGetValue("result", out result);
                tokenString = Convert.ToString(result);
            }
            return tokenString;
        }

        /// <summary>
        /// Returns a DataSet holding one new table with the thirteen customer columns the search
        /// tables use, so BuildTypedDataTable can copy it into the typed customer table.
        /// </summary>
        public DataSet ToDataTable(DataTable table)
        {
            DataTable dtbl = new DataTable();
            dtbl.Columns.Add("Location", typeof(string));
            dtbl.Columns.Add("CustomerId", typeof(string));
            dtbl.Columns.Add("FName", typeof(string));
            dtbl.Columns.Add("LName", typeof(string));
            dtbl.Columns.Add("CustomerName", typeof(string));
            dtbl.Columns.Add("Mobile", typeof(string));
            dtbl.Columns.Add("EMail", typeof(string));
            dtbl.Columns.Add("LoyaltyMembershipNo", typeof(string));
            dtbl.Columns.Add("LPCardNo", typeof(string));
            dtbl.Columns.Add("MemberSince", typeof(DateTime));
            dtbl.Columns.Add("LPCardValidupto", typeof(DateTime));
            dtbl.Columns.Add("DOB", typeof(DateTime));
            dtbl.Columns.Add("AllowCreditSale", typeof(int));
            // Every row is labelled "Web". The source table must contain every column read here,
            // including LpCardNo, which feeds both LoyaltyMembershipNo and LPCardNo. Name fields
            // go through the converter, so nulls become empty strings; the other values are copied
            // as they are.
            foreach (DataRow dr in table.Rows)
            {
                var row = dtbl.NewRow();
                row["Location"] = "Web";
                row["CustomerId"] = dr["CustomerId"];
                row["FName"] = DBValueToCLRConverter.ToString(dr["FName"], "");
                row["LName"] = DBValueToCLRConverter.ToString(dr["LName"], "");
                row["CustomerName"] = DBValueToCLRConverter.ToString(dr["CustomerName"], "");
                row["Mobile"] = dr["Mobile"];
                row["EMail"] = dr["EMail"];
                row["LoyaltyMembershipNo"] = dr["LpCardNo"];
                row["LPCardNo"] = dr["LpCardNo"];
                row["MemberSince"] = dr["MemberSince"];
                row["LPCardValidupto"] = dr["LPCardValidupto"];
                row["DOB"] = dr["DOB"];
                row["AllowCreditSale"] = dr["AllowCreditSale"];
                dtbl.Rows.Add(row);
            }
            var ds = new DataSet();
            ds.Tables.Add(dtbl);
            return ds;
        }

        /// <summary>
        /// Reads the store record through the data layer with no column list or filter. Load takes
        /// the ISD fields from its first row when a new customer has none.
        /// </summary>
        public DataSet GetMyStore()
        {
            return _DAL.GetMyStore(null, null);
        }

        /// <summary>
        /// Returns false when any customer row already has exactly this mobile number, and errorMsg
        /// then holds the resource message followed by two line breaks. When no row has the number,
        /// it returns true and errorMsg is empty.
        /// </summary>
        public bool IsMobileNumberUnique(string mobileNumberToCheck, string customerId, out string errorMsg)
        {
            bool retVal = true;
            errorMsg = "";
            // EscapeSqlValue doubles any single quote in the number before it is placed inside the
            // quoted filter literal.
            var filterCriteria = new FilterCriteria("Mobile = '" + EscapeSqlValue(mobileNumberToCheck) + "'");
            var dataSet = _DAL.CheckMobileNumberUnique(null, filterCriteria, null);
            if (dataSet.Tables[0].Rows.Count == 0)
                retVal = true;
            else
            {
                if (dataSet.Tables[0].Rows.Count < 1)
                    retVal = true;
                else if (dataSet.Tables[0].Rows.Count > 0)
                    retVal = false;

            }
            if (!retVal)
            {
                string tmpErrorMsg = VeldeBex.AppContext.ResourceManager.GetString("Customer_MobileNoUnique") + "\n\n";
                errorMsg = tmpErrorMsg + errorMsg;
            }
            return retVal;
        }

        /// <summary>
        /// Checks a mobile number's length against the allowed digit counts stored for an ISD
        /// entry. A null id, or an id with no ISD row, throws "ISD code selection mandatory.".
        /// Otherwise outlength returns the allowed-digits text from the first row, for callers to
        /// show in a message.
        /// </summary>
        public bool IsMobileNumberLengthValid(int? id, string mobileno, string customerId, out string errorMsg, out string outlength)
        {
            bool retVal = true;
            errorMsg = "";
            outlength = "";
            if (!id.HasValue)
            {
                throw new VeldeBex.Core.BLLException("ISD code selection mandatory.");
            }

            var dataSet = _DAL.GetISDList(id);
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                throw new VeldeBex.Core.BLLException("ISD code selection mandatory.");
            }
            else
            {
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    // mobileno must be non-null because its Length is read. That length is
                    // compared, as text, with each comma-separated allowed entry.
                    int MobileLength = mobileno.Length;
                    string AllowMobileDigit = DBValueToCLRConverter.ToString(dataSet.Tables[0].Rows[0]["AllowMobileNoDigit"], "");
                    outlength = AllowMobileDigit;
                    retVal = false;
                    if (!string.IsNullOrEmpty(AllowMobileDigit))
                    {
                        // Valid only when the length is one of the allowed lengths. For example,
                        // allowed "10" accepts a 10-digit number, and allowed "10,12" accepts 10
                        // and 12. An empty allowed text accepts any length.
                        if (!AllowMobileDigit.Split(',').Any(digits => digits.Trim() == MobileLength.ToString()))
                        {
                            retVal = false;
                        }
                        else
                        {
                            retVal = true;
                        }
                    }
                    else
                        retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Decides whether another customer already has the same first, middle and last name. An
        /// empty first name skips the check and returns true. A missing middle or last name is
        /// matched with "is null" rather than with an empty string.
        /// </summary>
        public bool IsNameUnique(string currentId)
        {

            bool retVal = true;
            string filter = "";

            if (string.IsNullOrEmpty(_fName))
            {
                return true;
            }
            else
            {
                // When AppIsCaseSensitive is true, both sides are upper-cased, so "ann" and "ANN"
                // match. Otherwise the names are compared with plain equality after the characters
                // ']', '[', '%' and '^' have been refused.
                if (VeldeBex.AppContext.AppIsCaseSensitive)
                {
                    if (!string.IsNullOrEmpty(_mName))
                        filter = "Upper(FName) = Upper('" + EscapeSqlValue(CustomerFName) + "') and Upper(MName) = Upper('" + EscapeSqlValue(_mName) + "')";
                    else
                        filter = "Upper(FName) = Upper('" + EscapeSqlValue(CustomerFName) + "') and MName is null";

                    if (!string.IsNullOrEmpty(_lName))
                        filter = filter + " and Upper(LName)=Upper('" + EscapeSqlValue(_lName) + "')";
                    else
                        filter = filter + " and LName is null";
                }
                else
                {
                    if (!string.IsNullOrEmpty(_mName))
                    {
                        // In this branch, a first or middle name holding any of these four
                        // characters throws before any query runs; the last name gets the same
                        // check further down.
                        string badChars = "][%^";
                        foreach (char ch in badChars)
                        {
                            if (_fName.Contains(ch))
                            {
                                retVal = false;
                                throw new VeldeBex.Core.BLLException("Customer name should not contain characters like '[',']','%','^'.");
                            }
                            if (_mName.Contains(ch))
                            {
                                retVal = false;
                                throw new VeldeBex.Core.BLLException("Customer name should not contain characters like '[',']','%','^'.");
                            }
                        }
                        filter = "FName = '" + EscapeSqlValue(CustomerFName) + "' and MName ='" + EscapeSqlValue(_mName) + "'";
                    }
                    else
                    {
                        string badChars = "][%^";
                        foreach (char ch in badChars)
                        {
                            if (_fName.Contains(ch))
                                throw new VeldeBex.Core.BLLException("Customer name should not contain characters like '[',']','%','^'.");
                        }
                        filter = "FName = '" + EscapeSqlValue(CustomerFName) + "' and MName is null";
                    }

                    if (!string.IsNullOrEmpty(_lName))
                    {
                        string badChars = "][%^";
                        foreach (char ch in badChars)
                        {
                            if (_lName.Contains(ch))
                                throw new VeldeBex.Core.BLLException("Customer name should not contain characters like '[',']','%','^'.");
                        }
                        filter = filter + " and LName='" + EscapeSqlValue(_lName) + "'";
                    }
                    else
                        filter = filter + " and LName is null";
                }

                var filterCriteria = new FilterCriteria(filter);
                var dataSet = _DAL.GetCustomers(null, filterCriteria, null);

                // The match count decides the result. No match means the name is unique, and more
                // than one means it is not. Exactly one match counts as unique only when it is the
                // customer being edited: with currentId "C7", a single match "C7" returns true and
                // a single match "C9" returns false.
                if (dataSet.Tables[0].Rows.Count == 0)
                    retVal = true;
                else if (dataSet.Tables[0].Rows.Count > 1)
                    retVal = false;
                else if (dataSet.Tables[0].Rows.Count == 1)
                    if (currentId != DBValueToCLRConverter.ToString(dataSet.Tables[0].Rows[0]["CustomerId"], ""))
                        retVal = false;
                    else
                        retVal = true;
                else
                    retVal = false;
                return retVal;
            }
        }

        public DataSet GetCities(FilterCriteria criteria)
        {
            // Requests only the City column, and the result passes through
            // Utilities.InsertBlankRow before it is returned.
            return Utilities.InsertBlankRow(_DAL.GetCities(new ColumnList("City"), criteria));
        }

        public DataSet GetISDList(int? id)
        {
            return _DAL.GetISDList(id);
        }

        /// <summary>
        /// Copies one customer from the web store into the local database. It needs a web
        /// connection string, a passing session check and a web connection that opens. It then
        /// looks the customer up, downloads it with its card number and raises CustomerDownLoaded
        /// with the id and the web mobile number. It returns true or throws.
        /// </summary>
        public bool DownLoad(string customerId, string name, string mobileNo, string cardNo)
        {
            if (VeldeBex.AppContext.WebConnectionString == "")
                throw new VeldeBex.Core.BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Loyalty_WebDB_Configuration_Check")));

            string errorMessage = string.Empty;
            if (!global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out errorMessage))
                throw new VeldeBex.Core.BLLException(errorMessage);

            bool retVal = false;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase _webConnection = null;
            // Opening a connection here turns an unreachable web database into a BLLException
            // carrying the driver's message before any lookup runs. The same SqlDatabase object is
            // later handed to DownloadCustomerFromWeb.
            try 
	        {	        
		        _webConnection = new  Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                System.Data.Common.DbConnection _dbConnection = _webConnection.CreateConnection();
                _dbConnection.Open();
	        }
	        catch (Exception ex)
	        {
                throw new VeldeBex.Core.BLLException(string.Format("Could not connect to the web database. Please check if this machine is connected to the internet.\n\nError:\n\n" + ex.Message));
	        }


            string filter = "CustomerId ='" + EscapeSqlValue(customerId) + "'";
            DataSet dataSetWeb = new DataSet();

            // With GetCustomerURL configured, the lookup goes through the API using name, mobile
            // and card number, and customerId plays no part in it; otherwise the web database is
            // filtered by customerId alone.
            if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("GetCustomerURL"))
            {
                dataSetWeb = GetCustomerFromAPI(name.Trim(), mobileNo.Trim(), cardNo.Trim());
            }
            else
            {
                dataSetWeb = _DAL.SearchCustomerInWeb(filter);
            }
            
            // The first table must exist and hold a row. Only its first row supplies the card
            // number and the mobile number passed on.
            if (dataSetWeb.Tables[0].Rows.Count == 0)
                throw new VeldeBex.Core.BLLException(string.Format("Customer '{0}' is not found in web.", customerId));

            string cardNumber = DBValueToCLRConverter.ToString(dataSetWeb.Tables[0].Rows[0]["LPCardNo"],"");
            string mobileNumber = DBValueToCLRConverter.ToString(dataSetWeb.Tables[0].Rows[0]["Mobile"],"");

            _DAL.DownloadCustomerFromWeb(_webConnection,customerId, cardNumber);
            retVal = true;
            OnLoyaltyCustomerDownLoaded(this,customerId, mobileNumber);
            return retVal;
        }

        /// <summary>
        /// Downloads a loyalty customer from the given details, refusing when a local customer
        /// already has the same mobile number. The data layer receives the store's CUID and the
        /// current terminal id and returns the new local id through customerId. The event is then
        /// raised with an empty id and the mobile number.
        /// </summary>
        public bool DownloadEREnabledCustomers(string fname, string lname, string mobileNo, string membershipNo, string email, DateTime? DOB, out string customerId)
        {
            bool retVal = false;
            var dataFilter = new VeldeBex.Core.FilterCriteria("Mobile = '" + EscapeSqlValue(mobileNo) + "'");
            var dataSet = _DAL.GetCustomers(null, dataFilter, null);
            if (dataSet.Tables[0].Rows.Count > 0)
                throw new VeldeBex.Core.BLLException("The specified customer already exists in local database.");

            _DAL.DownLoadERCustomer(Types.MyStore.MyStoreInfo.Get().CUID, _currentTerminal.TerminalId, fname, lname, mobileNo, membershipNo, email, DOB, out customerId);
            retVal = true;
            OnLoyaltyCustomerDownLoaded(this, string.Empty, mobileNo);
            return retVal;
        }

        public CustomerInfo GetCustomerDetail(string customerId)
        {
            CustomerInfo customerInfo = CustomerInfo.Get(customerId);
            return customerInfo;
        }

        /// <summary>
        /// Returns true only when the ThirdPartyLoyalty policy holds one specific provider value
        /// and the loyalty configuration has a MEMBERSHIPNUMBERAPPLICABLE row whose ConfigValue
        /// converts to true. An empty configuration, or no such row, gives false.
        /// </summary>
        public bool IsMembershipNumberMandatory()
        {
            bool result = false;        
            if (Convert.ToString(VeldeBex.Security.Business.PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct")
            {
                DataSet configFromWeb = _DAL.GetERConfiguration(null,null,null);
                if (configFromWeb.Tables[0].Rows.Count == 0)
                    return false;

                DataRow[] rows = configFromWeb.Tables[0].Select("ConfigName = 'MEMBERSHIPNUMBERAPPLICABLE'");
                if (rows.Length > 0)
                    result = DBValueToCLRConverter.ToBoolean(rows[0]["ConfigValue"]);
            }
            return result;
        }


        /// <summary>
        /// Forwards the GSTIN to the data layer and returns its answer unchanged.
        /// </summary>
        public bool IsExtinctState(string gstin)
        {
            bool retVal = false;
            retVal = _DAL.IsExtinntState(gstin);
            return retVal;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted filter literal: it's becomes
        /// it''s, and the filter then reads Name = 'it''s'. A null value comes back as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region IReferenceInformation Members

        public int CreatorId
        {
            get
            {
                return GetProperty<int>("CreatorId", _creatorId, 0);
            }
            set
            {
                SetProperty<int>("CreatorId", ref _creatorId, value);
            }
        }

        public string CreatorName
        {
            get
            {
                return GetProperty<string>("CreatorName", _creatorName, "");
            }
            set
            {
                SetProperty<string>("CreatorName", ref _creatorName, value);
            }
        }

        /// <summary>
        /// Falls back to AppContext.CurrentDate. Load never sets the creator fields, so they keep
        /// whatever other code assigns.
        /// </summary>
        public DateTime CreatedOn
        {
            get
            {
                return GetProperty<DateTime>("CreatedOn", _createdOn, VeldeBex.AppContext.CurrentDate);
            }
            set
            {
                SetProperty<DateTime>("CreatedOn", ref _createdOn, value);
            }
        }

        public int ModifierId
        {
            get
            {
                return GetProperty<int>("ModifierId", _modifierId, 0);
            }
            set
            {
                SetProperty<int>("ModifierId", ref _modifierId, value);
            }
        }

        public string ModifierName
        {
            get
            {
                return GetProperty<string>("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty<string>("ModifierName", ref _modifierName, value);
            }
        }
        /// <summary>
        /// Uses the same CurrentDate fallback. Load fills the three modifier fields only for
        /// customers that already exist.
        /// </summary>
        public DateTime ModifiedOn
        {
            get
            {
                return GetProperty<DateTime>("ModifiedOn", _modifiedOn, VeldeBex.AppContext.CurrentDate);
            }
            set
            {
                SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value);
            }
        }
        #endregion

        #region Authorization Rules

        /// <summary>
        /// Empty: no member-level rules apply for the type.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {

        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
            // no rules defined
        }

        /// <summary>
        /// Add object-level authorization rules here
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Create, get and edit are granted to the roles the rights reader returns for POS.
            // Delete is granted only to DummyRole.RoleName, and Delete_Data throws
            // NotSupportedException in any case.
            var rightsReader = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();

            var posAllowedRoles = rightsReader.GetPOSAllowedRoles();

            VeldeBex.Security.AuthorizationRules.AllowCreate(typeof(POSCustomer), posAllowedRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(POSCustomer), posAllowedRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(POSCustomer), posAllowedRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(POSCustomer), DummyRole.RoleName);
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Called when a new object is being created.
        /// </summary>
        protected override void New_Data()
        {
            // Queries with CustomerId = '-1'. Because the object is new, Get_Data then adds a
            // blank row, so Load always has a row to read defaults from.
            Get_Data(new FilterCriteria(Customers.Fields.CustomerId + " = '-1'"));
        }

        /// <summary>
        /// Called when an existing object is being loaded.
        /// </summary>
        /// <param name="criteria">Read criteria</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            // Load reads Rows[0], so for an existing customer the criteria must match at least one
            // row; only the first matching row is used.
            var customer = _DAL.GetCustomers(null, criteria, null);

            // Create empty dataset and add it when a new object is created.
            // The DataRow is created in dataset because BLL models the underlying table.
            if (IsNew)
            {
                // The blank row takes the column layout of the query result, so Load can read
                // every column and gets DBNull values, which the converters map to their defaults.
                System.Data.DataRow drCategory = customer.Tables[0].NewRow();
                customer.Tables[0].Rows.Add(drCategory);
            }
            Load(customer);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet customers = _DAL.GetCustomers(columns, criteria, sortOrder);
            return customers;
        }

        protected override void Delete_Data(FilterCriteria criteria)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Called when an object is being saved
        /// </summary>
        protected override void Save_Data()
        {
            // Dates are cut to their date part before saving. DOB, DOA and MemberSince go through
            // locals, while GSTDate is overwritten on the property itself. City must be non-null,
            // because its name, state, country and district are read for the call below.
            int? city = null;
            DateTime? dob = null ;
            DateTime? doa = null;
            DateTime? memberSince = null;
            if (City.HasValue)
                city = City.CityId;
            if (DOB.HasValue)
                dob = DOB.Value.Date;
            if (DOA.HasValue)
                doa = DOA.Value.Date;
            if (MemberSince.HasValue)
                memberSince = MemberSince.Value.Date;
            if (GSTDate.HasValue)
                GSTDate = GSTDate.Value.Date;

            Int32 terminalId = _currentTerminal.TerminalId;
            string storeUId = Types.MyStore.MyStoreInfo.Get().CUID;
            // Resolves the state code sent to SaveCustomer: empty when no state is set, otherwise
            // the state's own code.
            if (GSTState == null)
                GSTStateCode = string.Empty;
            else
                GSTStateCode = GSTState.GSTStateCode;
            // SaveCustomer receives every field together with the store CUID, the terminal id and
            // the DataVersion value read at load. It returns the customer id, which replaces
            // _customerId, so a new customer has its key after the first save.
            _customerId = _DAL.SaveCustomer(storeUId, terminalId, CustomerId, Card, Salutation, CustomerFName, CustomerMName, CustomerLName,
                Address1, Address2, Address3, City.CityName, City.State, City.Country, City.District, PIN, Phone1, Phone2, Mobile, Email, dob, doa, memberSince,
                MembershipNumber, SpouseName, Gender, Religion, Profession, Remarks, ReceiveMessages, CommunicationMode, CreatorId, CreatedOn, ModifierId, ModifiedOn,
            _timestamp, _PAN, AllowCreditSale, IsEmployee, GSTIN, GSTDate, GSTStateCode, ISDId);

            // Raised because _customerId was written directly, bypassing the CustomerId setter.
            OnPropertyChanged("CustomerId");
        }

        /// <summary>
        /// Store data kept by Load when a new customer needs the store's ISD defaults.
        /// </summary>
        DataSet _myStore;
        /// <summary>
        /// Copies the first row into the backing fields, mostly bypassing the setters, and then
        /// applies defaults: the store's ISD for a new customer, the GST state from its code, and
        /// the communication settings. Null columns become empty strings, null dates stay null, and
        /// Gender defaults to "M".
        /// </summary>
        private void Load(DataSet Customer)
        {
            DataRow dr = Customer.Tables[0].Rows[0];
            _customerId = DBValueToCLRConverter.ToString(dr["CUSTOMERID"], "");
            _salutation = DBValueToCLRConverter.ToString(dr["Salutation"], "");
            _fName = DBValueToCLRConverter.ToString(dr["FName"], "");
            _mName = DBValueToCLRConverter.ToString(dr["MName"], "");
            _lName = DBValueToCLRConverter.ToString(dr["LName"], "");
            _address1 = DBValueToCLRConverter.ToString(dr["Address1"], "");
            _address2 = DBValueToCLRConverter.ToString(dr["Address2"], "");
            _address3 = DBValueToCLRConverter.ToString(dr["Address3"], "");
            _profession = DBValueToCLRConverter.ToString(dr["Profession"], "");
            _religion = DBValueToCLRConverter.ToString(dr["Religion"], "");
            _pin = DBValueToCLRConverter.ToString(dr["Pin"], "");
            _phone1 = DBValueToCLRConverter.ToString(dr["Phone1"], "");
            _phone2 = DBValueToCLRConverter.ToString(dr["Phone2"], "");
            _mobile = DBValueToCLRConverter.ToString(dr["Mobile"], "");
            _loadedMobile = _mobile;
            _email = DBValueToCLRConverter.ToString(dr["Email"], "");
            _dob = DBValueToCLRConverter.ToNullableDateTime(dr["DOB"]);
            _memberSince = DBValueToCLRConverter.ToNullableDateTime(dr["MemberSince"]);
            _membershipNumber = DBValueToCLRConverter.ToString(dr["LoyaltyMembershipNo"], "");
            _doa = DBValueToCLRConverter.ToNullableDateTime(dr["DOA"]);
            _spouseName = DBValueToCLRConverter.ToString(dr["SpouseName"], "");
            _gender = DBValueToCLRConverter.ToString(dr["Gender"], "M");
            _timestamp = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0);

            // City and card are looked up again by the stored name and number, so each holds a
            // full lookup result rather than only the stored text.
            _city = CityInfo.Get(DBValueToCLRConverter.ToString(dr["City"], ""));

            _card = CardInfo.Get(DBValueToCLRConverter.ToString(dr["LPCardNo"], ""));
            // Keeps the card present at load for the check in AssignCard.
            _oldCard = _card;
            _balance = DBValueToCLRConverter.ToDecimal(dr["OutStanding"], 0);
            _allowCreditSale = DBValueToCLRConverter.ToInt(dr["AllowCreditSale"], 1);
            _isEmployee = DBValueToCLRConverter.ToInt(dr["IsEmployee"], 0);
            _GSTIN = DBValueToCLRConverter.ToString(dr["GSTIN"], "");
            _GSTDate = DBValueToCLRConverter.ToNullableDateTime(dr["GSTDate"]);
            _GSTStateCode = DBValueToCLRConverter.ToString(dr["GSTStateCode"],"");
            _GSTStateName = DBValueToCLRConverter.ToString(dr["GSTStateName"],"");
            _GSTStateAbbreviation = DBValueToCLRConverter.ToString(dr["Abbreviation"],"");
            _ISDId = DBValueToCLRConverter.ToNullableInt(dr["MDISDId"]);
            _ISDCode = DBValueToCLRConverter.ToString(dr["ISDCode"], "");
            _countryName = DBValueToCLRConverter.ToString(dr["CountryName"], "");
            // The ISD text is shown as "country (+code)": country "Nepal" with code "977" gives
            // "Nepal (+977)". An empty code leaves ISDCode empty.
            if (!string.IsNullOrEmpty(_ISDCode))
            {
                _ISDCode = _countryName + " (+" + _ISDCode + ")";
            }
            // A new customer with no ISD takes the store's ISD from the first store row, set
            // through the ISDId property. The display text is built in the same way, using the
            // country name already read from the customer row.
            if (!_ISDId.HasValue && IsNew)
            {
                
                _myStore = GetMyStore();
                ISDId = DBValueToCLRConverter.ToNullableInt(_myStore.Tables[0].Rows[0]["MDISDId"]);
                _ISDCode = DBValueToCLRConverter.ToString(_myStore.Tables[0].Rows[0]["ISDCode"], "");
                if (!string.IsNullOrEmpty(_ISDCode))
                {
                    _ISDCode = _countryName + " (+" + _ISDCode + ")";
                }
            }

            // When a GST state code was stored, the display name is rebuilt from the stored name
            // and abbreviation and GSTState is looked up by that code; otherwise both stay as they
            // were.
            if (!string.IsNullOrEmpty(_GSTStateCode))
            {
                GSTStateName = _GSTStateCode + " - " + _GSTStateName + " (" + _GSTStateAbbreviation + ")";
                GSTStateInfo gstState = GSTStateInfo.Get(_GSTStateCode);
                GSTState = gstState;
            }

            // New customers default to mode "S" with messages on. Existing ones use the stored
            // preference, falling back to "S" when it is blank.
            if (IsNew)
            {
                CommunicationMode = "S";
                ReceiveMessages = true;
            }
            else
            {
                if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(dr["PrefCommunicationMode"], "")))
                    CommunicationMode = "S";
                else
                    CommunicationMode = DBValueToCLRConverter.ToString(dr["PrefCommunicationMode"], "");
                ReceiveMessages = DBValueToCLRConverter.ToBoolean(dr["ReceiveMessage"]);
            }
            _remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
            _PAN = DBValueToCLRConverter.ToString(dr["PANNo"], "");
            // Modifier details exist only for saved customers, so a new one keeps the CurrentDate
            // fallback of the ModifiedOn getter.
            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], VeldeBex.AppContext.CurrentDate);
            }
        }

        /// <summary>
        /// Raises the event only when something has subscribed, passing the id and the mobile
        /// number in the event arguments.
        /// </summary>
        private void OnLoyaltyCustomerDownLoaded(object sender,string customerId,string mobile)
        {
            if (CustomerDownLoaded != null)
                CustomerDownLoaded(sender, new CustomerDownloadedEventArgs(customerId,mobile));
        }
        /// <summary>
        /// Called when the BO requires lock information. This information is used for pessimistic data
        /// and UI-level global locking.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            // The lock signature is "POSCustomer_" followed by the id, for example
            // "POSCustomer_C7", so each customer is locked separately; the document number is
            // always "NA".
            documentType = LockedDocumentTypes.POSCustomer;
            documentNo = "NA";
            lockSignature = LockedDocumentTypes.POSCustomer + "_" + CustomerId;
            lockReason = LockReason.Editing;
            lockMessage = "";
        }

        #endregion
    }
}
