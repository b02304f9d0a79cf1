/*
 * Declares the contract for customer and loyalty card data. Readers return DataSets or DataTables,
 * SaveCustomer returns a string, and DownLoadERCustomer hands back a customer id through an out
 * parameter.
 */
using System;
using System.Data;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace IXLEDEX.POS.Invoice.DataAccess
{
    public interface IPOSCustomerDataAccess
    {
        DataSet GetCustomers(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder);

        /// <summary>
        /// GetMyStore and GetCities take no SortOrder, so row order is up to the implementation.
        /// </summary>
        DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria);
        void Delete(int customerID);
        DataSet CheckMobileNumberUnique(ColumnList columnList, FilterCriteria criteria, SortOrder sortorder);

        DataSet GetCities(ColumnList columnList, FilterCriteria criteria);

        /// <summary>
        /// The id is nullable, so callers may pass null instead of a specific id.
        /// </summary>
        DataSet GetISDList(int? id);

        DataTable GetAvailablePointsFromWeb(string cardNo);

        DataTable GetCurrentDiscountBenefit(string cardNo);
        DataTable GetCurrentPointBenefit(string cardNo);
        DataTable GetAssignedBenefit(string cardNo);
        DataTable GetNextDiscountBenefit(string cardNo);
        DataTable GetNextPointBenefit(string cardNo);
        DataTable GetBenefitExceptions(string benefitId);
        /// <summary>
        /// The caller supplies the Enterprise Library Database to read from.
        /// </summary>
        void DownloadCustomerFromWeb(Database WebDB, string customerId, string lpCardNo);
        DataSet GetCardDiscountBenefit(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder);
        DataSet GetCardPointBenefit(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder);
        DataSet GetCards(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder);
        DataSet GetCardFromLocal(string criteria);
        DataSet SearchCustomerInWeb(string criteria);
        DataSet GetERConfiguration(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);

        DataSet GetState(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        /// <summary>
        /// Returns a string even though customerId is also an input. receiveMessages is a bool,
        /// ISDId and the dates are nullable, and dataVersion is a long.
        /// </summary>
        string SaveCustomer(string cuid, int terminalId, string customerId, CardInfo card, string salutation, string customerFName,
                            string customerMName, string customerLName, string address1, string address2, string address3, string cityName,
                            string stateName, string countryName, string districtName, string pin, string phone1, string phone2, string mobile,
                            string email, DateTime? dob, DateTime? doa, DateTime? memberSince, string membershipNo, string spouseName,
                            string gender, string religion, string profession, string remarks, bool receiveMessages, string communucationMode,
                            int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, long dataVersion,
                            string PAN, int allowCreditSale, int isEmployee, string gstin, DateTime? gstDate, string gstStateCode, int? ISDId);

        /// <summary>
        /// customerId is an out parameter, so it is assigned whenever the method returns normally.
        /// </summary>
        void DownLoadERCustomer(string CUID, int terminalId, string fname, string lname, string mobileNo, string membershipNo, string email, DateTime? DOB, out string customerId);

        bool IsExtinntState(string gstin);
    }
}
