/*
 * Declares the editable customer business object: settable customer, card and GST fields, plus the
 * operations a customer form uses. These operations validate input, look up cities, states, ISD
 * codes and benefits, search customers and download a customer. Through its base interfaces it
 * also takes on saving, creation and modification tracking, and disposal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Customer.CustomerSearch;
using NPOS.Types.Terminal;
using NPOS.Types.MyStore;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// Implemented by CustomerModel.
    /// </summary>
    public interface ICustomer : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        /// <summary>
        /// City, the GST state and Card also change through these Assign and Remove pairs. City has
        /// no setter, so AssignCity and RemoveCity are this interface's only way to change it.
        /// </summary>
        void AssignCity(string cityName);
        /// <summary>
        /// Unlike AssignCity, this returns a bool that the caller can test after passing a state
        /// code.
        /// </summary>
        bool AssignGSTState(string GSTStateCode);
        void RemoveCity();
        void RemoveGSTState();
        void AssignCard(string cardNo);
        void RemoveCard();
        DataSet GetCities(FilterCriteria criteria);
        /// <summary>
        /// The validation calls report through a bool result and return their text in out
        /// parameters, message or errorMsg; IsMobileNumberLengthValid also returns a length through
        /// outlength.
        /// </summary>
        bool IsLocked(out string message);
        LPCardDiscountInfo GetNextDiscountBenefit(string cardNo);
        LPCardPointInfo GetNextPointBenefit(string cardNo);
        bool IsValidName(string name, string namePart, out string errorMsg);
        DataSet GetISDList(int? id);
        bool IsMobileNumberLengthValid(int? id, string mobileno, string customerId, out string errorMsg, out string outlength);
        bool IsMobileNumberUnique(string mobileNumberToCheck, string customerId, out string errorMsg);
        bool IsMembershipNumberMandatory();
        bool DownLoad(string customerId, string lpCardNo);
        /// <summary>
        /// All the search methods return the typed CustomerWeb table. The second and third take a
        /// membership number where the first takes a card number.
        /// </summary>
        CustomerWebDataTable SearchCustomers(string name, string mobileNo, string cardNo);
        CustomerWebDataTable SearchEREnabledCustomers(string name, string mobileNo, string membershipNo);
        CustomerWebDataTable SearchEMREnabledCustomers(string name, string mobile, string membershipNo);
        CustomerWebDataTable GetCards(FilterCriteria criteria);
        bool IsCustomerHasCard();
        bool IsExtinctState(string gstin);
        DataSet GetMyStore();
        CardInfo Card { get; set; }
        string CustomerId { get; set; }
        string Salutation { get; set; }
        string CustomerFName { get; set; }
        string CustomerMName { get; set; }
        string CustomerLName { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string Address3 { get; set; }
        VeldeBex.Types.CityInfo City { get; }
        string PIN { get; set; }
        string Phone1 { get; set; }
        string Phone2 { get; set; }
        int? ISDId { get; set; }
        string ISDCode { get; }
        string Mobile { get; set; }
        string Email { get; set; }
        DateTime? DOB { get; set; }
        DateTime? DOA { get; set; }
        string SpouseName { get; set; }
        string Gender { get; set; }
        string Religion { get; set; }
        string Profession { get; set; }
        DateTime? MemberSince { get; set; }
        string CommunicationMode { get; set; }
        bool ReceiveMessages { get; set; }
        string Remarks { get; set; }
        DateTime? ValidUpto { get; set; }
        int? ValidityInMonths { get; }
        string MembershipNumber { get; set; }
        /// <summary>
        /// Read-only, as are ISDCode, ValidityInMonths and Balance.
        /// </summary>
        ThirdPartyLoyalty ThirdPartyLoyalty { get; }
        string PAN { get; set; }
        int IsEmployee { get; set; }
        int AllowCreditSale { get; set; }
        decimal Balance { get; }
        string GSTIN { get; set; }
        DateTime? GSTDate { get; set; }
        GSTStateInfo GSTState { get; set; }
        string GSTStateName { get; set; }
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
