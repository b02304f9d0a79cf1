/*
 * Holds the criteria entered for searching bills to return: barcode, bill number, amount range as
 * strings, mobile number, date range and site code.
 */
using System;

namespace IXLEDEX.POS.Invoice.Business
{
    public class ReturnBillSearchParameters
    {
        public string barCode { get; set; }
        public string billNumber { get; set; }
        public string billAmtFrom { get; set; }
        public string billAmtTo { get; set; }
        public string mobileNumber { get; set; }
        public DateTime dateFrom { get; set; }
        public DateTime dateTo { get; set; }
        public string siteCode { get; set; }

        /// <summary>
        /// Sets every property except siteCode, which stays null until a caller assigns it.
        /// </summary>
        public ReturnBillSearchParameters(string barcode, string billNo, string fromAmt, string toAmt, string mobile, DateTime fromBillDate, DateTime toBillDate)
        {
            barCode = barcode;
            billNumber = billNo;
            billAmtFrom = fromAmt;
            billAmtTo = toAmt;
            mobileNumber = mobile;
            dateFrom = fromBillDate;
            dateTo = toBillDate;
        }
    }
}
