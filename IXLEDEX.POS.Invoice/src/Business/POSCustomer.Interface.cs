/*
 * Declares the editable customer record and the lookups around it. Name, contact, date, GST and
 * membership fields have getters and setters, while City, Card, Balance and ISDCode are read-only.
 * City and card change through AssignCity, RemoveCity and AssignCard, and the GST state through
 * its setter, AssignGSTState or RemoveGSTState. The searches return the typed customer table and
 * take flags for searching the web store and for whether it is reachable. DownLoad returns a bool,
 * and the interface also declares the CustomerDownLoaded event.
 */
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.Discount;

namespace IXLEDEX.POS.Invoice.Business
{
    public interface IPOSCustomer : IRootBusinessObject, ISavableBusinessObject
    {
        string CustomerId { get; set; }
        String Salutation { get; set; }
        String CustomerFName { get; set; }
        String CustomerMName { get; set; }
        String CustomerLName { get; set; }
        String Address1 { get; set; }
        String Address2 { get; set; }
        String Address3 { get; set; }
        String Mobile { get; set; }
        String Phone1 { get; set; }
        String Phone2 { get; set; }
        String Email { get; set; }
        String PIN { get; set; }
        DateTime? DOB { get; set; }
        DateTime? DOA { get; set; }
        String SpouseName { get; set; }
        CityInfo City { get; }
        String Gender { get; set; }
        int? ISDId { get; set; }
        String Religion { get; set; }
        String Profession { get; set; }
        DateTime? MemberSince { get; set; }
        String CommunicationMode { get; set; }
        bool ReceiveMessages { get; set; }
        string Remarks { get; set; }
        string MembershipNumber { get; set; }
        string PAN { get; set; }
        string GSTIN { get; set; }
        DateTime? GSTDate { get; set; }
        GSTStateInfo GSTState { get; set; }
        string GSTStateName { get; set; }
        /// <summary>
        /// Takes the state as a string and returns a bool.
        /// </summary>
        bool AssignGSTState(string State);
        void RemoveGSTState();
        CardInfo Card { get; }
        decimal Balance { get; }
        /// <summary>
        /// AllowCreditSale and IsEmployee are ints rather than bools.
        /// </summary>
        int AllowCreditSale { get; set; }
        int IsEmployee { get; set; }
        String ISDCode { get; }


        void AssignCity(string city);
        void RemoveCity();
        void AssignCard(string cardNo);

        DataSet GetCities(FilterCriteria criteria);
        DataSet GetISDList(int? id);
        bool IsNameUnique(string currentId);
        event CustomerDownloadedEventHandler CustomerDownLoaded;
        bool DownLoad(string customerId, string name, string mobileNo, string cardNo);
        /// <summary>
        /// The three searches differ in their third key: card number for the plain search,
        /// membership number for the ER and EMR variants.
        /// </summary>
        POSBillItemCollection.CustomersDataTable SearchCustomers(string name, string mobileNo, string cardNo,bool searchInWeb,bool webDBIsaccessible);
        POSBillItemCollection.CustomersDataTable SearchEREnabledCustomers(string name, string mobileNo,string membershipNo, bool searchInWeb, bool webDBIsaccessible);
        POSBillItemCollection.CustomersDataTable SearchEMREnabledCustomers(string name, string mobileNo, string membershipNo, bool searchInWeb, bool isWebdbConnectionSuccessful);
        CustomerInfo GetCustomerDetail(string customerId);
        bool IsMembershipNumberMandatory();
        /// <summary>
        /// Reports the resulting customer id through its out parameter beside the bool; DOB is
        /// nullable.
        /// </summary>
        bool DownloadEREnabledCustomers(string fname, string lname, string mobileNo, string membershipNo, string email, Nullable<DateTime> DOB, out string customerId);
        bool IsExtinctState(string gstin);
        DataSet GetMyStore();
    }
}
