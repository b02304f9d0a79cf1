/*
 * Holds one customer record as a business object and checks it before writing it through
 * SharedDataAccess. Every property reads and writes through GetProperty/SetProperty. Callers fill
 * the fields with LoadData or the public setters. The card and city can only be set through
 * AssignCard and AssignCity, which look the value up first. The Is... checks each return a flag
 * and a message. Save_Data runs these checks in a fixed order and throws BLLException at the first
 * failure. It then flattens the city into strings, adds the store and terminal ids and passes
 * every field to SaveCustomer. Initialize must have created the data access object before any
 * method that queries or saves.
 */
namespace IXLEDEX.SharedBusiness.Business
{
    #region USING

    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Types;
    using VeldeBex.Security;
    using NPOS.Types.Customer;
    using NPOS.Types.MyStore;
    using NPOS.Types.Terminal;
    using IXLEDEX.SharedBusiness.DataAccess.SQL;
    using AppContext = VeldeBex.AppContext;

    #endregion
    /// <summary>
    /// Implements the creation and modification tracking interfaces through the six
    /// Creator/Modifier properties near the end. The data access field is created in Initialize,
    /// not in a constructor.
    /// </summary>
    public class CustomerModel : RootBusinessObjectBase, ICreationTrackingTarget, IModificationTrackingTarget
    {
        /// <summary>
        /// Null until Initialize runs. GetMyStore, GetISDList, the mobile checks, IsExtinctState
        /// and Save_Data all call through it.
        /// </summary>
        private SharedDataAccess _DAL;

		#region Properties

        /// <summary>
        /// Card associated with the customer
        /// </summary>
		public CardInfo Card
		{
			get { return GetProperty<CardInfo>("Card", this._card, null); }
			// Private setter: from outside the class, a card is attached only through AssignCard,
			// which rejects assigned, expired and unknown cards.
			private set { SetProperty<CardInfo>("Card", ref this._card, value); }
		}
        /// <summary>
        /// Id of the selected ISD entry. Save_Data refuses to save while this is null, and passes
        /// it to IsMobileNumberLengthValid to pick the allowed mobile lengths.
        /// </summary>
        public Nullable<int> ISDId
        {
            get { return GetProperty<Nullable<int>>("ISDId", this._ISDId, null); }
            set { SetProperty<Nullable<int>>("ISDId", ref this._ISDId, value); }
        }
        
        /// <summary>
        /// City associated with the customer
        /// </summary>
        public CityInfo City
		{
			get { return GetProperty<CityInfo>("City", this._city, null); }
			// Private setter: the city is set only by AssignCity. Save_Data copies its name,
			// state, country and district into plain strings.
			private set { SetProperty<CityInfo>("City", ref this._city, value); }
		}

        /// <summary>
        /// Id of the customer
        /// </summary>
        public string CustomerId
		{
			// Empty for a customer not yet saved. Save_Data replaces the backing field with the id
			// that SaveCustomer returns, and IsMobileNumberUnique compares against it to recognise
			// this customer's own row.
			get { return GetProperty<string>("CustomerId", this._customerId, ""); }
			set { SetProperty<string>("CustomerId", ref this._customerId, value); }
		}

		public string Salutation
        {
			get { return GetProperty<string>("Salutation", this._salutation, ""); }
            set { SetProperty<string>("Salutation", ref this._salutation, value); }
        }

        /// <summary>
        /// Firstname of the customer
        /// </summary>
        public string CustomerFName
        {
			get { return GetProperty<string>("CustomerFName", this._fName, ""); }
            set { SetProperty<string>("CustomerFName", ref this._fName, value); }
        }

        /// <summary>
        /// Middlename of the customer
        /// </summary>
        public string CustomerMName
        {
			get { return GetProperty<string>("CustomerMName", this._mName, ""); }
            set { SetProperty<string>("CustomerMName", ref this._mName, value); }
        }

        /// <summary>
        /// Lastname of the customer
        /// </summary>
        public string CustomerLName
        {
			get { return GetProperty<string>("CustomerLName", this._lName, ""); }
            set { SetProperty<string>("CustomerLName", ref this._lName, value); }
        }

        /// <summary>
        /// Address1 of the customer
        /// </summary>
        public string Address1
        {
			get { return GetProperty<string>("Address1", this._address1, ""); }
            set { SetProperty<string>("Address1", ref this._address1, value); }
        }

        /// <summary>
        /// Address2 of the customer (optional)
        /// </summary>
        public string Address2
        {
			get { return GetProperty<string>("Address2", this._address2, ""); }
            set { SetProperty<string>("Address2", ref this._address2, value); }
        }

        /// <summary>
        /// Address3 of the customer (optional)
        /// </summary>
        public string Address3
        {
			get { return GetProperty<string>("Address3", this._address3, ""); }
            set { SetProperty<string>("Address3", ref this._address3, value); }
        }

        /// <summary>
        /// State associated with the customer
        /// </summary>
        public string State
        {
			// State, Country and District have private setters and pass null rather than an empty
			// string as the GetProperty default. Save_Data sends the values from City instead of
			// these.
			get { return GetProperty<string>("State", this._state, null); }
			private set { SetProperty<string>("State", ref this._state, value); }
        }

        /// <summary>
        /// Country associated with the customer
        /// </summary>
        public string Country
        {
			get { return GetProperty<string>("Country", this._country, null); }
			private set { SetProperty<string>("Country", ref this._country, value); }
        }

        /// <summary>
        /// District associated with the customer
        /// </summary>
        public string District
        {
			get { return GetProperty<string>("District", this._district, null); }
			private set { SetProperty<string>("District", ref this._district, value); }
        }

        /// <summary>
        /// PIN of the customer (optional)
        /// </summary>
        public string PIN
        {
			get { return GetProperty<string>("PIN", this._pin, ""); }
            set { SetProperty<string>("PIN", ref this._pin, value); }
        }

        /// <summary>
        /// Phone number1 of the customer (optional)
        /// </summary>
        public string Phone1
        {
			get { return GetProperty<string>("Phone1", this._phone1, ""); }
            set { SetProperty<string>("Phone1", ref this._phone1, value); }
        }

        /// <summary>
        /// Phone number2 of the customer (optional)
        /// </summary>
        public string Phone2
        {
			get { return GetProperty<string>("Phone2", this._phone2, ""); }
            set { SetProperty<string>("Phone2", ref this._phone2, value); }
        }

        /// <summary>
        /// Mandatory: Save_Data requires it to be non-blank, digits only, unique among other
        /// customers and of a length allowed for ISDId.
        /// </summary>
        public string Mobile
        {
			get { return GetProperty<string>("Mobile", this._mobile, ""); }
            set { SetProperty<string>("Mobile", ref this._mobile, value); }
        }

        /// <summary>
        /// Email of the customer (optional)
        /// </summary>
        public string Email
        {
			get { return GetProperty<string>("Email", this._email, ""); }
            set { SetProperty<string>("Email", ref this._email, value); }
        }

        /// <summary>
        /// Membership number of the customer applicable in MLM module
        /// </summary>
        public string MembershipNo
        {
			get { return GetProperty<string>("MembershipNo", this._membershipNo, ""); }
            set { SetProperty<string>("MembershipNo", ref this._membershipNo, value); }
        }

        /// <summary>
        /// DOB of the customer (optional)
        /// </summary>
        public Nullable<DateTime> DOB
        {
            get { return GetProperty<Nullable<DateTime>>("DOB", this._dob, null); }
            set { SetProperty<Nullable<DateTime>>("DOB", ref this._dob, value); }
        }

        /// <summary>
        /// Anniversary date of the customer (optional)
        /// </summary>
        public Nullable<DateTime> DOA
        {
            get { return GetProperty<Nullable<DateTime>>("DOA", this._doa, null); }
            set { SetProperty<Nullable<DateTime>>("DOA", ref this._doa, value); }
        }

        /// <summary>
        /// Spouse name of the customer (optional)
        /// </summary>
        public string SpouseName
        {
			get { return GetProperty<string>("SpouseName", this._spouseName, ""); }
            set { SetProperty<string>("SpouseName", ref this._spouseName, value); }
        }

        /// <summary>
        /// Gender of the customer (optional)
        /// </summary>
        public string Gender
        {
			get { return GetProperty<string>("Gender", this._gender, ""); }
            set { SetProperty<string>("Gender", ref this._gender, value); }
        }

        /// <summary>
        /// Religion of the customer (optional)
        /// </summary>
        public string Religion
        {
			get { return GetProperty<string>("Religion", this._religion, ""); }
            set { SetProperty<string>("Religion", ref this._religion, value); }
        }

        /// <summary>
        /// Profession of the customer (optional)
        /// </summary>
        public string Profession
        {
			get { return GetProperty<string>("Profession", this._profession, ""); }
            set { SetProperty<string>("Profession", ref this._profession, value); }
        }

        /// <summary>
        /// Customer memberhip date
        /// </summary>
        public Nullable<DateTime> MemberSince
        {
			get { return GetProperty<Nullable<DateTime>>("MemberSince", this._memberSince, null); }
            set { SetProperty<Nullable<DateTime>>("MemberSince", ref this._memberSince, value); }
        }

		public string CommunicationMode
		{
			get { return GetProperty<string>("CommunicationMode", this._communicationMode, ""); }
			set { SetProperty<string>("CommunicationMode", ref this._communicationMode, value); }
		}

		/// <summary>
		/// LoadData fills this from canSendMessage. The GetProperty default is false.
		/// </summary>
		public bool ReceiveMessages
		{
			get { return GetProperty<bool>("ReceiveMessages", this._receiveMessages, false); }
			set { SetProperty<bool>("ReceiveMessages", ref this._receiveMessages, value); }
		}

        public string Remarks
        {
			get { return GetProperty<string>("Remarks", this._remarks, ""); }
            set { SetProperty<string>("Remarks", ref this._remarks, value); }
        }

        /// <summary>
        /// PAN no of the customer (optional)
        /// </summary>
        public string PAN
		{
			get { return GetProperty<string>("PAN", this._PAN, ""); }
            set { SetProperty<string>("PAN", ref this._PAN, value); }
        }

        /// <summary>
        /// An int, not a bool. Its GetProperty default is 1, and the value goes to SaveCustomer
        /// without any check.
        /// </summary>
        public int AllowCreditSale
        {
            get { return GetProperty<int>("AllowCreditSale", this._allowCreditSale, 1); }
            set { SetProperty<int>("AllowCreditSale", ref this._allowCreditSale, value); }
        }
        /// <summary>
        /// GSTIN of the customer (optional)
        /// </summary>
        public string GSTIN
		{
			// Its first two characters are read as the GST state code, both by IsGSTINNotValid and
			// by Save_Data.
			get { return GetProperty<string>("GSTIN", this._GSTIN, ""); }
            set { SetProperty<string>("GSTIN", ref this._GSTIN, value); }
        }
        
        /// <summary>
        /// GST date of the customer (optional)
        /// </summary>
        public Nullable<DateTime> GSTDate
		{
			// Save_Data allows this only together with a GSTIN, and then not before validDate.
			get { return GetProperty<Nullable<DateTime>>("GSTDate", this._GSTDate, null); }
            set { SetProperty<Nullable<DateTime>>("GSTDate", ref this._GSTDate, value); }
        }

        /// <summary>
        /// GST State of the customer (optional)
        /// </summary>
        public GSTStateInfo GSTState
		{
			get { return GetProperty<GSTStateInfo>("GSTState", this._GSTState, null); }
			// Unlike Card and City, this setter is public, so a caller can set a state without
			// AssignGSTState. Save_Data still requires the state's code to match the GSTIN prefix.
			set { SetProperty<GSTStateInfo>("GSTState", ref this._GSTState, value); }
        }

        /// <summary>
        /// Display text built by AssignGSTState from the code, state and abbreviation. It is not
        /// passed to SaveCustomer.
        /// </summary>
        public string GSTStateName
		{
			get { return GetProperty<string>("GSTStateName", this._GSTStateName, ""); }
			set { SetProperty<string>("GSTStateName", ref this._GSTStateName, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks the name up with CityInfo.Get. When the lookup has no value it throws BLLException
        /// with the name appended to the message, and the previous city is kept.
        /// </summary>
        public void AssignCity(string cityName)
		{
			CityInfo city = CityInfo.Get(cityName);

			if (city.HasValue)
			{
				this.City = city;
			}
			else
			{
				throw new BLLException(string.Format("Invalid city{0}", cityName));
			}

			OnPropertyChanged("Card");
		}

        /// <summary>
        /// Grabs store info from DAL
        /// </summary>
        /// <returns>Store info</returns>
        public DataSet GetMyStore()
        {
            // Passes null for both arguments and returns the DataSet straight from the data layer.
            return _DAL.GetMyStore(null, null);
        }

        /// <summary>
        /// Checks run in this order: an unknown card (message from the Customer_InvalidCardNo
        /// resource with the number inserted), then a card already assigned to a customer, then an
        /// expired card. Only a card that passes all three is stored.
        /// </summary>
        public void AssignCard(string cardNo)
        {
            CardInfo card = CardInfo.Get(cardNo);

            if (card.HasValue)
            {
                if (card.CardStatus == CardStatus.ASSIGNED_TO_CUSTOMER) throw new BLLException(String.Format("Card no. '{0}' is already assigned to another customer. Can not assign the card.", cardNo));

                if (card.IsExpired) throw new BLLException(String.Format("Card '{0}' is an expired card. Can not assign.", cardNo));

                this.Card = card;
            }
            else
            {
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Customer_InvalidCardNo"), cardNo));
            }

            OnPropertyChanged("Card");
        }
        /// <summary>
        /// When the code has no match, returns false and leaves GSTState and GSTStateName
        /// unchanged. ErrorMsg is always returned empty. On a match, for code 27, GSTStateName
        /// becomes "27 - " followed by the state name and the abbreviation in brackets.
        /// </summary>
        public bool AssignGSTState(string GSTStateCode, out string ErrorMsg)
        {
            ErrorMsg = string.Empty;
            GSTStateInfo gstState = null;

            gstState = GSTStateInfo.Get(GSTStateCode);

            if (gstState.HasValue)
            {
                this.GSTStateName = GSTStateCode + " - " + gstState.State + " (" + gstState.Abbreviation + ")";
                this.GSTState = gstState;
                return true;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// Copies the arguments into the properties in one call. It sets the private GSTStateCode
        /// field directly rather than calling AssignGSTState, so GSTState and GSTStateName keep
        /// their previous values. Save_Data later derives GSTStateCode from GSTState again.
        /// </summary>
        public void LoadData(string customerId, string salutation, string customerFName, string customerMName, string customerLName, string address1, string address2,
                            string address3, string cityName, string stateName, string countryName,  string districtName, string pin, string phone1, string phone2, string mobile, string email,
                            Nullable<DateTime> dob, Nullable<DateTime> doa,
                            string spouseName, string gender,
                            string religion, string profession, string remarks, bool canSendMessage, string prefCommunicationMode, string PAN, 
                            int allowCreditSale,  string GSTIN, Nullable<DateTime> GSTDate, string GSTStateCode, Nullable<int> ISDId)
        {
            this.CustomerId = customerId;
            this.Salutation = salutation;
            this.CustomerFName = customerFName;
            this.CustomerMName = customerMName;
            this.CustomerLName = customerLName;
            this.Address1 = address1;
            this.Address2 = address2;
            this.Address3 = address3;
            this.PIN = pin;
            this.Phone1 = phone1;
            this.Phone2 = phone2;
            this.Mobile = mobile;
            this.Email = email;
            this.DOB = dob;
            this.DOA = doa;
            this.SpouseName = spouseName;
            this.Gender = gender;
            this.Religion = religion;            
            this.Profession = profession;
            this.Remarks = remarks;
            this.ReceiveMessages = canSendMessage;
            this.CommunicationMode = prefCommunicationMode;
            this.PAN = PAN;
            this.AllowCreditSale = allowCreditSale;
            this.GSTIN = GSTIN;
            this.GSTDate = GSTDate;
            this.GSTStateCode = GSTStateCode;
            this.GSTIN = GSTIN;
            this.ISDId = ISDId;


        }

       
        /// <summary>
        /// Returns the ISD rows for id straight from the data layer. IsMobileNumberLengthValid
        /// reads the AllowMobileNoDigit column of the first row of this same query.
        /// </summary>
        public DataSet GetISDList(Nullable<int> id)
        {
            return _DAL.GetISDList(id);
        }

        /// <summary>
        /// The name is trimmed before the blank check, so a whitespace-only name fails. A null name
        /// makes Trim throw.
        /// </summary>
        public Boolean IsCustomerFirstNameProvided(string fName, out string failureMessage)
        {
            failureMessage = string.Empty;

            if (string.IsNullOrEmpty(fName.Trim()))
            {
                failureMessage = "Customer first name is mandatory.";
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Throws BLLException when id is null or matches no ISD row. Otherwise the first row's
        /// AllowMobileNoDigit holds a comma-separated list of allowed lengths, which is returned
        /// unchanged in outlength. With "10,12", a 10-digit number passes and an 11-digit one
        /// fails, and Save_Data then shows "10 or 12". An empty list accepts any length.
        /// </summary>
        public Boolean IsMobileNumberLengthValid(Nullable<int> id, string mobileno, string customerId, out string errorMsg, out string outlength)
        {
            bool result = true;
            errorMsg = "";
            string customerCode = "";
            outlength = "";

            if (id == null)
                throw new BLLException("ISD code selection mandatory.");

            DataSet dsIsd = _DAL.GetISDList(id);

            if (dsIsd.Tables[0].Rows.Count == 0)
            {
                throw new BLLException("ISD code selection mandatory.");
            }
            else if (!(dsIsd.Tables[0].Rows.Count < 1))
            {
                int mobilelength = mobileno.Length;
                customerCode = VeldeBex.DBValueToCLRConverter.ToString(dsIsd.Tables[0].Rows[0]["AllowMobileNoDigit"],"");
                outlength = customerCode;
                result = false;
                if (!string.IsNullOrEmpty(customerCode))
                {
                    // Each entry is trimmed before the string compare, so "10, 12" matches the
                    // same lengths as "10,12".
                    if (!customerCode.Split(',').Any(digits => digits.Trim() == mobilelength.ToString()))
                    {
                        result = false;
                    }
                    else
                    {
                       
                        result = true;
                        
                    }

                }
                else
                    result = true;

            }
            else
            {
                result = false;
            }
            return result;

        }
        

        /// <summary>
        /// Same trim-then-blank rule as the first-name check.
        /// </summary>
        public Boolean IsCustomerLastNameProvided(string lName, out string failureMessage)
        {
            failureMessage = string.Empty;

            if (string.IsNullOrEmpty(lName.Trim()))
            {
                failureMessage = "Customer last name is mandatory.";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// A whitespace-only number fails here. The digit and length rules are checked separately
        /// by the later Save_Data steps.
        /// </summary>
        public Boolean IsCustomerMobileNoProvided(string mobile, out string failureMessage)
        {
           
            failureMessage = string.Empty;

            if (string.IsNullOrEmpty(mobile.Trim()))
            {
                failureMessage = "Customer mobile number is mandatory.";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true on failure, meaning the birth date is after today. Only the date parts are
        /// compared against AppContext.CurrentDate, so a birth date of today passes. A null date
        /// always passes.
        /// </summary>
        public Boolean IsCurrentDateLesserThanDOB(Nullable<DateTime> DOB, out string failureMessage)
        {
            failureMessage = string.Empty;

            if (DOB != null)
            {
                if (DateTime.Compare(AppContext.CurrentDate.Date, DOB.Value.Date) < 0)
                {
                    failureMessage = "Birth date should not be greater than the current date.";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same rule as IsCurrentDateLesserThanDOB, applied to the anniversary date.
        /// </summary>
        public Boolean IsCurrentDateLesserThanDOA(Nullable<DateTime> DOA, out string failureMessage)
        {
            failureMessage = string.Empty;

            if (DOA != null)
            {
                if (DateTime.Compare(AppContext.CurrentDate.Date, DOA.Value.Date) < 0)
                {
                    failureMessage = "Anniversary date should not be greater than the current date.";
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// The pattern accepts only one or more ASCII digits, so a leading plus sign, spaces,
        /// dashes and an empty string all fail.
        /// </summary>
        public Boolean IsCustomerMobileNoValid(string mobileNo, out string failurereason)
        {
            failurereason = string.Empty;
            string pattern = @"^[0-9]+$";

            if (!Regex.Match(mobileNo,pattern).Success)
            {
                failurereason = "Invalid mobile no. format.";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Queries customers whose Mobile equals the number, doubling single quotes before
        /// embedding it in the filter text. It fails if any returned row has a different
        /// CustomerId. For a number stored only on customer C1, editing C1 passes, while a new
        /// customer with an empty CustomerId fails. A null number is searched as an empty string.
        /// </summary>
        public Boolean IsMobileNumberUnique(string mobileNumberToCheck, out string errorMsg)
        {
            
            bool result = true;
            errorMsg = "";

            DataSet ds = _DAL.GetCustomer(null, new FilterCriteria("Mobile = '" + (mobileNumberToCheck ?? "").Replace("'", "''") + "'"), null);

            result = !ds.Tables[0].Rows.Cast<DataRow>().Any(row => VeldeBex.DBValueToCLRConverter.ToString(row["CustomerId"], "") != this.CustomerId);

            if (!result)
            {
                // The message comes from the Customer_MobileNoUnique resource with two line breaks
                // appended.
                string failureMessage = AppContext.ResourceManager.GetString("Customer_MobileNoUnique") +"\n\n";

                errorMsg = failureMessage;
            }
                
            return result;
        }
    
        /// <summary>
        /// Returns true on failure, and a null or empty value is accepted. Otherwise it stores the
        /// value in GSTIN and, through AssignGSTState, sets GSTState and GSTStateName from the
        /// first two characters before any check. These therefore change even when the value is
        /// later rejected. The state code is checked before the 15-character length. A value
        /// shorter than two characters makes Substring throw.
        /// </summary>
        public Boolean IsGSTINNotValid(string gstin, out string failureMessage)
        {
            failureMessage = string.Empty;
            string ErrorMsg = string.Empty;

            if (string.IsNullOrEmpty(gstin))
            {
                return false;
            }
            else
            {
                string stateCode = gstin.Substring(0, 2);
                
                failureMessage = string.Empty;

                this.GSTIN = gstin;

                // The message copied here is the one AssignGSTState returns, which is empty.
                if (AssignGSTState(stateCode, out ErrorMsg) == false)
                {
                    failureMessage = ErrorMsg;
                    return true;
                }
                else if (gstin.Length != 15)
                {
                    failureMessage = "GST Identification No. should be of exact 15 digits.";
                    return true;
                }
                

                return false;
            }
        }

        /// <summary>
        /// Only forwards the GSTIN to the data layer's extinct-state query. Save_Data checks
        /// GSTState.IsExtinct instead.
        /// </summary>
        public Boolean IsExtinctState(string gstin)
        {
            bool result = false;
                       
            result = _DAL.IsExtinntState(gstin);

            return result;
        }


        /// <summary>
        /// Checks only that a non-empty PAN has exactly 10 characters, returning true on failure.
        /// The letter and digit layout is checked later in Save_Data.
        /// </summary>
        public Boolean IsPANNotValid(string PAN, out string failureMessage)
        {
            failureMessage = string.Empty;

            if (!string.IsNullOrEmpty(PAN) && PAN.Length != 10)
            {
                failureMessage = AppContext.ResourceManager.GetString("Customer_PAN_Format");
                return true;
            }

            return false;
        }
        public Boolean IsEmailNotValid(string Email, out string failureMessage)
        {
            failureMessage = string.Empty;
            string expression = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";

            Regex reg = new Regex(expression, RegexOptions.IgnoreCase);

            // if email address is provided.. check for its validity
            if (!string.IsNullOrEmpty(Email))
            {
                if (!reg.IsMatch(Email))
                {
                    failureMessage = "Email address not in proper format.";
                    return true;
                }
            }

            return false;
        }
        #endregion
		#region IExtendedModificationTrackingTarget Members

		/// <summary>
		/// These six properties implement the creation and modification tracking interfaces. They
		/// are passed to SaveCustomer as they stand.
		/// </summary>
		public int CreatorId
		{
			get { return GetProperty<int>("CreatorId", this._creatorId, 0); }
			set { SetProperty<int>("CreatorId", ref this._creatorId, value); }
		}

		public string CreatorName
		{
			get { return GetProperty<string>("CreatorName", this._creatorName, ""); }
			set { SetProperty<string>("CreatorName", ref this._creatorName, value); }
		}

		public System.DateTime CreatedOn
		{
			// The GetProperty default is AppContext.CurrentDate, evaluated at each get. ModifiedOn
			// below works the same way.
			get { return GetProperty<DateTime>("CreatedOn", this._createdOn, AppContext.CurrentDate); }
			set { SetProperty<DateTime>("CreatedOn", ref this._createdOn, value); }
		}

		public int ModifierId
		{
			get { return GetProperty<int>("ModifierId", this._modifierId, 0); }
			set { SetProperty<int>("ModifierId", ref this._modifierId, value); }
		}

		public string ModifierName
		{
			get { return GetProperty<string>("ModifierName", this._modifierName, ""); }
			set { SetProperty<string>("ModifierName", ref this._modifierName, value); }
		}

		public System.DateTime ModifiedOn
		{
			get { return GetProperty<DateTime>("ModifiedOn", this._modifiedOn, AppContext.CurrentDate); }
			set { SetProperty<DateTime>("ModifiedOn", ref this._modifiedOn, value); }
		}

		#endregion

		#region AUTHORIZATION RULES

		protected override void AddMemberAuthorizationRulesForType()
		{

		}

		protected override void AddMemberAuthorizationRulesForInstance()
		{

		}

		/// <summary>
		/// Both rules name the role DummyRole.RoleName. The two member-level overrides above add no
		/// rules.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
			AuthorizationRules.DenyCreate(typeof(CustomerModel), DummyRole.RoleName);
			AuthorizationRules.DenyGet(typeof(CustomerModel), DummyRole.RoleName);
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Creates the data access object that every query and save in this class goes through.
		/// </summary>
		protected override void Initialize()
		{
            _DAL = new SharedDataAccess();
		}

		/// <summary>
		/// Validation order: first and last name, then mobile presence, digits and uniqueness. Next
		/// come the birth and anniversary dates, PAN length, anniversary after birth, email, ISD
		/// selection, mobile length for the ISD, the GST rules and the PAN layout. Only after all
		/// pass does it collect the store and terminal ids and save.
		/// </summary>
		protected override void Save_Data()
		{
			string failureMessage = string.Empty;
            string outlength = "";

            if (!IsCustomerFirstNameProvided(this.CustomerFName,out failureMessage))
                throw new BLLException(failureMessage);
            
            if (!IsCustomerLastNameProvided(this.CustomerLName, out failureMessage))
                throw new BLLException(failureMessage);
            
            if (!IsCustomerMobileNoProvided(this.Mobile, out failureMessage))
                throw new BLLException(failureMessage);

            if (!IsCustomerMobileNoValid(this.Mobile, out failureMessage))
                throw new BLLException(failureMessage);
            
            // Uniqueness is checked against every other stored customer; this customer's own
            // row is not counted.
            if (!IsMobileNumberUnique(this.Mobile, out failureMessage))
                throw new BLLException(failureMessage);

            if (IsCurrentDateLesserThanDOB(DOB, out failureMessage))
                throw new BLLException(failureMessage);

            if (IsCurrentDateLesserThanDOA(DOA, out failureMessage))
                throw new BLLException(failureMessage);

            if (IsPANNotValid(this.PAN, out failureMessage))
                throw new BLLException(failureMessage);

            // Applies only when both dates are present. Equal dates pass, while an anniversary one
            // day before the birth date is rejected.
            if (DOA != null && DOB != null) {
                if (DateTime.Compare(DOA.Value.Date, DOB.Value.Date) < 0)
                    throw new BLLException("Anniversary date should be greater than the date of birth ");
            }
            

            if (IsEmailNotValid(Email, out failureMessage))
                throw new BLLException(failureMessage);

            
            if (ISDId == null)
            {
                throw new BLLException("ISD code selection is mandatory.");
            }
           
            // outlength is the raw comma list from the ISD row. Replacing the commas gives, for
            // example, "10 or 12" in the message.
            if (!IsMobileNumberLengthValid(this.ISDId, this.Mobile, this.CustomerId, out failureMessage,out outlength))
            {  
                string olength = outlength.Replace(",", " or ");
                throw new BLLException("Mobile no length is not valid as per ISD code. Length should be = " + olength);
            }

            // Without a GSTIN, no GSTDate is allowed. With one, the date may not precede
            // validDate, and GSTState must exist, carry the same code as the first two GSTIN
            // characters and not be extinct.
            if (String.IsNullOrEmpty(GSTIN))
            {
                if (GSTDate != null)
                {
                    failureMessage = String.Format("GST date is invalid when GST Identification number is not provided.");
                    throw new BLLException(failureMessage);
                }
            }
            else
            {
                if (GSTDate != null)
                {
                    if (GSTDate < validDate)
                    {
                        failureMessage = String.Format("GST date should not be before {0}.", validDate.ToString("dd-MMM-yyyy"));
                        throw new BLLException(failureMessage);
                    }
                }

                // step-1: check whether state code populated in GSTIN and state are same.
                string stateCodeFromGSTIN = GSTIN.Substring(0, 2); // first 2 digits .. state code
                // A null GSTState means no state was resolved for the GSTIN, so the save stops
                // here. This also keeps the IsExtinct check below from reading a null.
                if (GSTState != null)
                {
                    if (stateCodeFromGSTIN != GSTState.GSTStateCode)
                    {
                        failureMessage = String.Format("GST Identification No. should match with the state populated/selected in GST State.");
                        throw new BLLException(failureMessage);
                    }
                }
                else
                {
                    failureMessage = String.Format("Unable to determine State as per the input GST Identification Number. State Code is invalid.");
                    throw new BLLException(failureMessage);
                }

                if (GSTState.IsExtinct == true)
                {
                    failureMessage = String.Format("Unable to determine State as per the input GST Identification Number. State Code is invalid.");
                    throw new BLLException(failureMessage);
                }

            }


            // The CUID of the current store and the id of the terminal found by this machine's
            // name are sent with the customer. Both lookups run on every save.
            string customerId = MyStoreInfo.Get().CUID;
            int termId = TerminalInfo.Get(Environment.MachineName).TerminalId;

            // When City is null, empty strings are saved for all four place fields.
            string cityName = string.Empty, state = string.Empty, country = string.Empty, district = string.Empty;

            if (City != null)
            {
                cityName = City.CityName;
                state = City.State;
                country = City.Country;
                district = City.District;
            }

            // Completes the PAN check begun by IsPANNotValid. The 10 characters must be five
            // capital letters, four digits and one capital letter, as in "ABCDE1234F". Lowercase
            // letters fail.
            if (!String.IsNullOrEmpty(PAN))
            {
                if (PAN.Length == 10)
                {
                    Regex reg = new Regex(@"^[A-Z]{5}\d{4}[A-Z]{1}$");

                    if (!reg.Match(PAN).Success) throw new BLLException(AppContext.ResourceManager.GetString("Customer_PAN_Format"));
                }
                else
                {
                    throw new BLLException(AppContext.ResourceManager.GetString("Customer_PAN_Format"));
                }
            }
            // Re-derived from GSTState so that the saved code matches the state just checked. It
            // is null when no GST state is set.
            GSTStateCode = GSTState == null ? null : GSTState.GSTStateCode;

            // Assigns the backing field rather than CustomerId, so the returned id is stored
            // without going through SetProperty.
            _customerId = _DAL.SaveCustomer(customerId, termId, CustomerId, Card, Salutation,
                                            CustomerFName, CustomerMName, CustomerLName, Address1, Address2, Address3,
                                            cityName, state, country, district, PIN, Phone1, Phone2, Mobile, Email, 
                                            MembershipNo, DOB, DOA, SpouseName, Gender, Religion, Profession, Remarks, ReceiveMessages, 
                                            CommunicationMode, CreatorId, CreatedOn, ModifierId, ModifiedOn, 10, PAN, AllowCreditSale,
                                            GSTIN, GSTDate, GSTStateCode, ISDId);
		}

        #endregion
        /// <summary>
        /// Earliest GST date that Save_Data accepts. It is also formatted into the error message as
        /// dd-MMM-yyyy.
        /// </summary>
        DateTime validDate = new DateTime(1900, 1, 1);

        #region FIELDS
        GSTStateInfo gstState = null;
        
        #endregion

        #region member variables

        private System.Data.DataSet _myStore;

        private string _mobile;
        private Nullable<int> _ISDId = null;
        private string _phone1;
        private string _phone2;
        private string _email;
        private string _pin;

		#region  MLM
		
		private string _profession;
        private string _religion;
        private Nullable<DateTime> _memberSince;
        private String _membershipNo;

		#endregion


		#region CLIENT
        CardInfo _card;
        CityInfo _city;
        
        private Nullable<DateTime> _dob;
        private Nullable<DateTime> _doa;
        private string _spouseName;
        private string _gender;

        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
		#endregion

		#region EXTEND
		private string _communicationMode;
		private bool _receiveMessages;
		#endregion

		#region CORE
		private string _customerId;
		private string _state;
		private string _country;
		private string _district;
		private string _salutation;
		private string _fName;
		private string _mName;
		private string _lName;
		private string _address1;
		private string _address2;
		private string _address3;
		private string _remarks;
        private string _PAN;
        private int _allowCreditSale;
        private string _GSTIN;
        private Nullable<DateTime> _GSTDate;
        private GSTStateInfo _GSTState;
        /// <summary>
        /// A plain field, not a property. LoadData sets it, and Save_Data overwrites it from
        /// GSTState before calling SaveCustomer.
        /// </summary>
        private string GSTStateCode;
        private string _GSTStateName;


        
		#endregion
		#endregion
	}
}
