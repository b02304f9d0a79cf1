using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// Implemented by CustomerDataAccess.
    /// </summary>
    public interface ICustomerDataAccess
    {
        DataSet GetCustomer(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetCard(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCardFromLocal(string criteria);
        DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria);
        DataSet GetCardsFromWeb(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataTable GetCurrentDiscountBenefit(string cardNo);
        DataTable GetCurrentPointBenefit(string cardNo);
        DataTable GetNextDiscountBenefit(string cardNo);
        DataTable GetNextPointBenefit(string cardNo);
        DataTable GetBenefitExceptions(string benefitId);
        DataSet GetCities(ColumnList columnsToFetch, FilterCriteria criteria);
        System.Data.DataSet GetISDList(int? id);
        int GetSiteCode();
        DataTable GetAvailablePointsFromWeb(string cardNo);
        DataSet GetLPBenefit(string benefitId);
        DataSet GetCustomers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void DownloadCustomerFromWeb(Microsoft.Practices.EnterpriseLibrary.Data.Database webDB, string customerId, string lpCardNo);
        DataSet GetERConfiguration(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        string SaveCustomer(string cuid, int terminalId ,string customerId, CardInfo card, string salutation, string customerFName, string customerMName, string customerLName, string address1, string address2, string address3, string cityName, string stateName, string countryName, string districtName, string pin, string phone1, string phone2, string mobile, string email, DateTime? dob, DateTime? doa, DateTime? memberSince, string membershipNo, string spouseName, string gender, string religion, string profession, string remarks, bool receiveMessages, string communucationMode, int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, long dataVersion, string _PAN, int _allowCreditSale , string gstin , DateTime? gstDate, string gstStateCode, int? ISDId );
        void InsertLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit , int isApplForItemPromo, int OTPEnabled);
        void InsertLPCard(string cardNo, DateTime? issuedOn, int? Validityinmonths, DateTime? validUpto, string customerid, int? Seq);
        void UpdateLPCard(string cardNo, DateTime? issuedOn, int? Validityinmonths, DateTime? validUpto, string customerid, int? Seq);
        void UpdateLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplForItemPromo, int OTPEnabled);
        void DeleteBenefitExceptionDetail(string benefitId);
        void InsertBenefitExceptionDetail(string benefitExpDetailId, string benefitId, string division, string section, string department, string article, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned);
        void UpdateLPCard(string cardNo, int? sequence, string salutation, string status, string FName, string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1, string phone2, string mobile , string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks, int receiveMessage, string prefCommunicationMode);
        void InsertLPCardBenefit(string cardNo, string LPBenefitId, string LPBenefitDetailId, DateTime effectiveFrom, DateTime? validUpto , int IsActive);
        void UpdateCustomer(string customerId, string LPCardNo, string salutation, string fname, string mname, string lname, string profession, string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address1, string address2, string address3, string district, string city, string pin, string state, string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, string membershipNo, string remarks, int receiveMessage, string prefCommunicationMode, DateTime? modifiedOn, int modifiedById, string modifiedBy, long dataVersion, string PAN, int allowCreditSale , string GSTIN, DateTime? GSTDate, string GSTStateCode, int isemployee , int? ISDId);
        DataSet GetState(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetState(string filter);
        bool IsExtinctState(string gstin);
    }
}
