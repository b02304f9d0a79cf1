/*
 * Writes void copies of a saved POS bill through the *VoidIns stored procedures on POSDB, then
 * calls spPOSDel for it, all inside the one partial InvoiceDataAccess method SaveAsVoidBill. The
 * bill header, any credit and debit note headers it used, each item, each payment row with its
 * denominations, and each reprint audit row are copied, with billId as the void key throughout.
 * Along the way it reverses side effects: order delivered quantities, debit note and redemption
 * token state, stock entries, tracking rows and returned-item quantities. After spPOSDel, credit
 * notes on CNR payment rows are reset and referenced orders go back to status P. Nothing here
 * catches exceptions, so any failing call propagates out.
 */
using IXLEDEX.POS.Invoice.DataAccess;
using System;
using System.Data;
using System.Data.SqlClient;
using VeldeBex.Core;
using VeldeBex;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region Provider Methods

        /// <summary>
        /// Voids bill billId. The header is read from row 0 of dstPOSBill, while the item, payment
        /// and reprint audit tables are walked row by row, so an empty one of those just skips its
        /// part. reasonId, remarks, voidOn and voidById describe the void itself. GUID, the four
        /// GSTIN values, WLTRefundRefNumber, WLTRefundResponse and CUID are bound straight into
        /// specific parameters. isEasyRewardzIntegrated decides whether RED payment tokens are
        /// updated here. Failures surface only as exceptions from the calls made.
        /// </summary>
        public void SaveAsVoidBill(int billId, DataSet dstPOSBill, DataSet dstPOSBillItem, DataSet dstPOSBillMOP
            , DataSet dstReprintBillAudit, string reasonId, string remarks, DateTime voidOn, int voidById
            , bool isEasyRewardzIntegrated, string WLTRefundRefNumber, string WLTRefundResponse, string GUID
            , string ownerGSTIN, string ownerGSTINStateCode, string customerGSTIN, string customerGSTINStateCode, string CUID)
        {
            // Only the first header row is used; an empty dstPOSBill table makes this indexer
            // throw IndexOutOfRangeException before any database call.
            System.Data.DataRow drPOSBill = dstPOSBill.Tables[0].Rows[0];
            DataSet dstPOSBillMOPDeno;
            string sqlCommand = "";
            DbCommand dbCommand;
            // DataTable.Select finds payment rows whose MOPType is CNI. When several match, only
            // the first row's POSBillCNId feeds the credit note void below; posBillCNId stays 0
            // when none match and is then never used.
            System.Data.DataRow[] drCNIs = dstPOSBillMOP.Tables[0].Select("MOPType = 'CNI'");
            bool isBillCreditNote = drCNIs.Length != 0;
            int posBillCNId;
            if (isBillCreditNote)
                posBillCNId = DBValueToCLRConverter.ToInt(drCNIs[0]["POSBillCNId"]);
            else
                posBillCNId = 0;

            // Same pattern for DNI payment rows, e.g. two DNI rows with POSBillDNId 12 and 15 give
            // isBillDebitNote true and posBillDNId 12.
            System.Data.DataRow[] drDNIs = dstPOSBillMOP.Tables[0].Select("MOPType = 'DNI'");
            bool isBillDebitNote = drDNIs.Length != 0;
            int posBillDNId;
            if (isBillDebitNote)
                posBillDNId = DBValueToCLRConverter.ToInt(drDNIs[0]["POSBillDNId"]);
            else
                posBillDNId = 0;

            /*Insert into POSBillVoid*/
            sqlCommand = "spPOSBillVoidIns";
            // The header void insert comes first, before any item, payment or note void row. Its
            // key POSBillVoidId is billId itself, and the same billId is later passed as
            // POSBillVoidId to the item, payment, denomination and reprint void inserts.
            dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
            POSDB.AddInParameter(dbCommand, "POSBillVoidId", DbType.Int32, billId);
            // Header values are passed as the raw DataRow objects, so a DBNull column reaches the
            // procedure as a database null.
            POSDB.AddInParameter(dbCommand, "VoidBillNo", DbType.String, drPOSBill["BillNo"]);
            POSDB.AddInParameter(dbCommand, "VoidBillDate", DbType.DateTime, drPOSBill["BillDate"]);
            POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, drPOSBill["POSSessionId"]);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, drPOSBill["TerminalId"]);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, drPOSBill["CustomerId"]);
            POSDB.AddInParameter(dbCommand, "StockPointId", DbType.Int32, drPOSBill["StockPointId"]);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, drPOSBill["Remarks"]);
            POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, drPOSBill["NoOfPrints"]);
            POSDB.AddInParameter(dbCommand, "MDiscountId", DbType.String, drPOSBill["MDiscountId"]);
            POSDB.AddInParameter(dbCommand, "MDiscountDesc", DbType.String, drPOSBill["MDiscountDesc"]);
            POSDB.AddInParameter(dbCommand, "MDiscountProcess", DbType.String, drPOSBill["MDiscountProcess"]);
            POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, drPOSBill["MRPAmt"]);
            POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, drPOSBill["BasicAmt"]);
            POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, drPOSBill["PromoAmt"]);
            POSDB.AddInParameter(dbCommand, "SaleAmt", DbType.Decimal, drPOSBill["SaleAmt"]);
            POSDB.AddInParameter(dbCommand, "ReturnAmt", DbType.Decimal, drPOSBill["ReturnAmt"]);
            POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, drPOSBill["GrossAmt"]);
            POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, drPOSBill["IDiscountAmt"]);
            POSDB.AddInParameter(dbCommand, "MDiscountAmt", DbType.Decimal, drPOSBill["MDiscountAmt"]);
            POSDB.AddInParameter(dbCommand, "DiscountAmt", DbType.Decimal, drPOSBill["DiscountAmt"]);
            POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, drPOSBill["NetAmt"]);
            POSDB.AddInParameter(dbCommand, "ChargeAmt", DbType.Decimal, drPOSBill["ChargeAmt"]);
            POSDB.AddInParameter(dbCommand, "NetPayable", DbType.Decimal, drPOSBill["NetPayable"]);
            POSDB.AddInParameter(dbCommand, "RoundOff", DbType.Decimal, drPOSBill["RoundOff"]);
            // Header-level promo fields are not taken from the bill. The codes and texts go in as
            // empty strings, the slab range as 0 and all four promo dates and times as the current
            // clock time, while PromoCleared below is copied from the bill.
            POSDB.AddInParameter(dbCommand, "PromoCode", DbType.String, "");
            POSDB.AddInParameter(dbCommand, "PromoNo", DbType.String, "");
            POSDB.AddInParameter(dbCommand, "PromoName", DbType.String, "");
            POSDB.AddInParameter(dbCommand, "PromoStartDate", DbType.Date, System.DateTime.Now);
            POSDB.AddInParameter(dbCommand, "PromoEndDate", DbType.Date, System.DateTime.Now);
            POSDB.AddInParameter(dbCommand, "PromoStartTime", DbType.DateTime, System.DateTime.Now);
            POSDB.AddInParameter(dbCommand, "PromoEndTime", DbType.DateTime, System.DateTime.Now);
            POSDB.AddInParameter(dbCommand, "PromoAdvtMedia", DbType.String, "");
            POSDB.AddInParameter(dbCommand, "PromoSlabRangeFrom", DbType.Decimal, 0);
            POSDB.AddInParameter(dbCommand, "PromoSlabRangeTo", DbType.Decimal, 0);
            POSDB.AddInParameter(dbCommand, "PromoBenefit", DbType.String, "");
            POSDB.AddInParameter(dbCommand, "PromoCleared", DbType.String, drPOSBill["PromoCleared"]);
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, drPOSBill["LPCardNo"]);
            POSDB.AddInParameter(dbCommand, "LPDiscountAmt", DbType.Decimal, drPOSBill["LPDiscountAmt"]);
            POSDB.AddInParameter(dbCommand, "LPPointsEarned", DbType.Decimal, drPOSBill["LPPointsEarned"]);
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefitId", DbType.String, drPOSBill["LPDiscountBenefitId"]);
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefitDetailId", DbType.String, drPOSBill["LPDiscountBenefitDetailId"]);
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefit", DbType.String, drPOSBill["LPDiscountBenefit"]);
            POSDB.AddInParameter(dbCommand, "LPPointBenefitId", DbType.String, drPOSBill["LPPointBenefitId"]);
            POSDB.AddInParameter(dbCommand, "LPPointBenefitDetailId", DbType.String, drPOSBill["LPPointBenefitDetailId"]);
            POSDB.AddInParameter(dbCommand, "LPPointBenefit", DbType.String, drPOSBill["LPPointBenefit"]);
            POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, drPOSBill["ExTaxAmt"]);
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, drPOSBill["CreatedOn"]);
            POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, drPOSBill["CreatedById"]);
            // voidOn and voidById come from the caller, whereas CreatedOn and CreatedById are
            // copied from the bill, so the void row carries both.
            POSDB.AddInParameter(dbCommand, "VoidOn", DbType.DateTime, voidOn);
            POSDB.AddInParameter(dbCommand, "VoidById", DbType.Int32, voidById);
            POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, drPOSBill["UDFString1"]);
            POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, drPOSBill["UDFString2"]);
            POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, drPOSBill["UDFString3"]);
            POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, drPOSBill["UDFString4"]);
            POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, drPOSBill["UDFString5"]);
            // Caller-supplied strings go through CLRToDBValueConverter.ConvertString, whereas bill
            // columns are passed unchanged.
            POSDB.AddInParameter(dbCommand, "VoidReasonId", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
            POSDB.AddInParameter(dbCommand, "VoidRemarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "POSMode", DbType.String, drPOSBill["POSMode"]); 
            POSDB.AddInParameter(dbCommand, "RoundBasis", DbType.String, drPOSBill["RoundBasis"]);
            POSDB.AddInParameter(dbCommand, "RoundMultiples", DbType.Decimal, drPOSBill["RoundMultiples"]);
            POSDB.AddInParameter(dbCommand, "RoundLimit", DbType.Int32, drPOSBill["RoundLimit"]);
            POSDB.AddInParameter(dbCommand, "TpCRMCustomerName", DbType.String, drPOSBill["TpCRMCustomerName"]);
            POSDB.AddInParameter(dbCommand, "TpCRMCustomerMobile", DbType.String, drPOSBill["TpCRMCustomerMobile"]);
            POSDB.AddInParameter(dbCommand, "TpCRMRefNumber", DbType.String, drPOSBill["TpCRMRefNumber"]);
            POSDB.AddInParameter(dbCommand, "TpCRMRedType", DbType.String, drPOSBill["TpCRMRedType"]);
            POSDB.AddInParameter(dbCommand, "TpCRMRedFactor", DbType.Decimal, drPOSBill["TpCRMRedFactor"]);
            POSDB.AddInParameter(dbCommand, "TpCRMDiscValidationCode", DbType.String, drPOSBill["TpCRMDiscValidationCode"]);
            POSDB.AddInParameter(dbCommand, "TpCRMCouponType", DbType.String, drPOSBill["TpCRMCouponType"]);
            POSDB.AddInParameter(dbCommand, "TpCRMCouponCode", DbType.String, drPOSBill["TpCRMCouponCode"]);
            POSDB.AddInParameter(dbCommand, "CouponOfferId", DbType.Int32, drPOSBill["CouponOfferId"]);
            POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, drPOSBill["UDFString6"]);
            POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, drPOSBill["UDFString7"]);
            POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, drPOSBill["UDFString8"]);
            POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, drPOSBill["UDFString9"]);
            POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, drPOSBill["UDFString10"]);
            POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, drPOSBill["UDFNUM01"]);
            POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, drPOSBill["UDFNUM02"]);
            POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, drPOSBill["UDFNUM03"]);
            POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, drPOSBill["UDFNUM04"]);
            POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, drPOSBill["UDFNUM05"]);
            POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, drPOSBill["UDFDATE01"]);
            POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, drPOSBill["UDFDATE02"]);
            POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, drPOSBill["UDFDATE03"]);
            POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, drPOSBill["UDFDATE04"]);
            POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, drPOSBill["UDFDATE05"]);
            POSDB.AddInParameter(dbCommand, "CustomerPANNo", DbType.String, drPOSBill["CustomerPANNo"]);
            // GUID and the four GST identity values are method arguments rather than header
            // columns; GSTDOCno and GSTDOCSeq below still come from the header row.
            POSDB.AddInParameter(dbCommand, "GUID", DbType.String, CLRToDBValueConverter.ConvertString(GUID));
            POSDB.AddInParameter(dbCommand, "TradeGroupID", DbType.String, drPOSBill["TradeGroupId"]);
            POSDB.AddInParameter(dbCommand, "OwnerGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTIN));
            POSDB.AddInParameter(dbCommand, "OwnerGSTINStateCode", DbType.String, CLRToDBValueConverter.ConvertString(ownerGSTINStateCode));
            POSDB.AddInParameter(dbCommand, "CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(customerGSTIN));
            POSDB.AddInParameter(dbCommand, "CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(customerGSTINStateCode));
            POSDB.AddInParameter(dbCommand, "GSTDOCno", DbType.String, drPOSBill["GSTDOCno"]);
            POSDB.AddInParameter(dbCommand, "GSTDOCSeq", DbType.Int64, drPOSBill["GSTDOCSeq"]);
            POSDB.AddInParameter(dbCommand, "EMRBillSubmitRef", DbType.String, drPOSBill["EMRBillSubmitRef"]);
            POSDB.AddInParameter(dbCommand, "EMRREDPointRef", DbType.String, drPOSBill["EMRREDPointRef"]);
            POSDB.AddInParameter(dbCommand, "EMRREDCouponRef", DbType.String, drPOSBill["EMRREDCouponRef"]);
            POSDB.AddInParameter(dbCommand, "AllowPointAccrual", DbType.String, drPOSBill["AllowPointAccrual"]);
            POSDB.AddInParameter(dbCommand, "TPLoyaltyProvider", DbType.String, drPOSBill["TPLoyaltyProvider"]);
            POSDB.AddInParameter(dbCommand, "EMRSubmitStatus", DbType.Int64, drPOSBill["EMRSubmitStatus"]);
            // Each stored procedure command in this method is given this._commandTimeout before it
            // runs.
            dbCommand.CommandTimeout = this._commandTimeout;
            // Runs the header insert; no return value or row count is read from it.
            POSDB.ExecuteNonQuery(dbCommand);

            /*Insert into POSBillCNVoid*/
            if (isBillCreditNote)
            {
                //fetch the returns related credit note header data
                DataSet dstCreditNote = this.GetCreditNotes(null, new FilterCriteria(string.Concat("POSBillCNId = ", posBillCNId)), null);
                // Expects the credit note found by POSBillCNId to exist: an empty result makes
                // Rows[0] throw, after the header insert above has already run.
                DataRow drCreditNote = dstCreditNote.Tables[0].Rows[0];

                // The credit note void key is that same POSBillCNId; e.g. a CNI payment with
                // POSBillCNId 40 writes void row 40. Its other values come from the fetched credit
                // note, not from the payment row.
                sqlCommand = "spPOSBillCNVoidIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "POSBillCNVoidId", DbType.Int32, posBillCNId);
                POSDB.AddInParameter(dbCommand, "CNNo", DbType.String, drCreditNote["CNNo"]);
                POSDB.AddInParameter(dbCommand, "CNDate", DbType.DateTime, drCreditNote["CNDate"]);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, drCreditNote["CustomerId"]);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, drCreditNote["Remarks"]);
                POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, drCreditNote["Amount"]);
                // The credit note's own CNIPOSBillId and CNIBillNo columns are bound to
                // CNIPOSBillVoidId and CNIVoidBillNo; the Global CN id and number are renamed the
                // same way.
                POSDB.AddInParameter(dbCommand, "CNIPOSBillVoidId", DbType.Int32, drCreditNote["CNIPOSBillId"]);
                POSDB.AddInParameter(dbCommand, "IsGlobalCN", DbType.Int32, drCreditNote["IsGlobalCN"]);
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNVoidId", DbType.String, drCreditNote["GlobalPOSBillCNId"]);
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNVoidNo", DbType.String, drCreditNote["GlobalPOSBillCNNo"]);
                POSDB.AddInParameter(dbCommand, "IsDownloaded", DbType.Int32, drCreditNote["IsDownloaded"]);
                POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, drCreditNote["CNIStoreId"]);
                POSDB.AddInParameter(dbCommand, "CNIVoidBillNo", DbType.String, drCreditNote["CNIBillNo"]);
                dbCommand.CommandTimeout = this._commandTimeout;
                POSDB.ExecuteNonQuery(dbCommand);
            }

            /*Insert into POSBillDNVoid*/
            if (isBillDebitNote)
            {
                //fetch the returns related debit note header data
                DataSet dstDebitNote = this.GetDebitNotes(null, new FilterCriteria("POSBillDNId = " + posBillDNId), null);
                // As with the credit note, the debit note must exist or Rows[0] throws.
                DataRow drDebitNote = dstDebitNote.Tables[0].Rows[0];

                sqlCommand = "spPOSBillDNVoidIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                // The void key is posBillDNId, and DNIBillId from the debit note row becomes
                // DNIBillVoidId.
                POSDB.AddInParameter(dbCommand, "POSBillDNVoidId", DbType.Int32, posBillDNId);
                POSDB.AddInParameter(dbCommand, "DNNo", DbType.String, drDebitNote["DNNo"]);
                POSDB.AddInParameter(dbCommand, "DNDate", DbType.DateTime, drDebitNote["DNDate"]);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, drDebitNote["CustomerId"]);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, drDebitNote["Remarks"]);
                POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, drDebitNote["Amount"]);
                POSDB.AddInParameter(dbCommand, "DNIBillVoidId", DbType.Int32, drDebitNote["DNIBillId"]);
                dbCommand.CommandTimeout = this._commandTimeout;
                POSDB.ExecuteNonQuery(dbCommand);
            }

            /*Insert into POSBillItemVoid*/
            foreach (DataRow drPOSBillItem in dstPOSBillItem.Tables[0].Rows)
            {
                // One item void insert per row of dstPOSBillItem, in table order; an empty item
                // table writes none and makes no order quantity updates.
                sqlCommand = "spPOSBillItemVoidIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                // The order ids are converted to nullable ints once here and reused for the
                // delivered quantity update after the insert.
                int? refPOSBillItemId = DBValueToCLRConverter.ToNullableInt(drPOSBillItem["RefPOSBillItemId"]);
                int? posOrderId = DBValueToCLRConverter.ToNullableInt(drPOSBillItem["POSOrderId"]);
                int? posOrderItemId = DBValueToCLRConverter.ToNullableInt(drPOSBillItem["POSOrderItemId"]);
                // Each item void row reuses its POSBillItemId as POSBillItemVoidId and is linked
                // to the header through billId rather than through the row's own bill id column.
                POSDB.AddInParameter(dbCommand, "POSBillItemVoidId", DbType.Int32, drPOSBillItem["POSBillItemId"]);
                POSDB.AddInParameter(dbCommand, "POSBillVoidId", DbType.Int32, billId);
                POSDB.AddInParameter(dbCommand, "SerialNo", DbType.Int32, drPOSBillItem["SerialNo"]);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, drPOSBillItem["POSSessionId"]);
                POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, drPOSBillItem["ItemId"]);
                POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, drPOSBillItem["Qty"]);
                POSDB.AddInParameter(dbCommand, "MRP", DbType.Decimal, drPOSBillItem["MRP"]);
                POSDB.AddInParameter(dbCommand, "RSP", DbType.Decimal, drPOSBillItem["RSP"]);
                POSDB.AddInParameter(dbCommand, "IPP", DbType.Decimal, drPOSBillItem["IPP"]);
                POSDB.AddInParameter(dbCommand, "IPA", DbType.Decimal, drPOSBillItem["IPA"]);
                POSDB.AddInParameter(dbCommand, "ESP", DbType.Decimal, drPOSBillItem["ESP"]);
                POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, drPOSBillItem["MRPAmt"]);
                POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, drPOSBillItem["BasicAmt"]);
                POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, drPOSBillItem["PromoAmt"]);
                POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, drPOSBillItem["GrossAmt"]);
                POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, drPOSBillItem["IDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "IGrossAmt", DbType.Decimal, drPOSBillItem["IGrossAmt"]);
                POSDB.AddInParameter(dbCommand, "MDiscountAmt", DbType.Decimal, drPOSBillItem["MDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "DiscountAmt", DbType.Decimal, drPOSBillItem["DiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, drPOSBillItem["NetAmt"]);
                POSDB.AddInParameter(dbCommand, "IsPriceIncludesTax", DbType.Int32, drPOSBillItem["IsPriceIncludesTax"]);
                POSDB.AddInParameter(dbCommand, "TaxDescription", DbType.String, drPOSBillItem["TaxDescription"]);
                POSDB.AddInParameter(dbCommand, "TaxPercent", DbType.Decimal, drPOSBillItem["TaxPercent"]);
                POSDB.AddInParameter(dbCommand, "VATId", DbType.String, drPOSBillItem["VATId"]);
                POSDB.AddInParameter(dbCommand, "TaxAmt", DbType.Decimal, drPOSBillItem["TaxAmt"]);
                POSDB.AddInParameter(dbCommand, "TaxableAmt", DbType.Decimal, drPOSBillItem["TaxableAmt"]);
                POSDB.AddInParameter(dbCommand, "IDiscountId", DbType.String, drPOSBillItem["IDiscountId"]);
                POSDB.AddInParameter(dbCommand, "IDiscountDesc", DbType.String, drPOSBillItem["IDiscountDesc"]);
                POSDB.AddInParameter(dbCommand, "IDiscountBasis", DbType.String, drPOSBillItem["IDiscountBasis"]);
                POSDB.AddInParameter(dbCommand, "IDiscountFactor", DbType.Decimal, drPOSBillItem["IDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "MDiscountBasis", DbType.String, drPOSBillItem["MDiscountBasis"]);
                POSDB.AddInParameter(dbCommand, "MDiscountFactor", DbType.Decimal, drPOSBillItem["MDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "SalesPersonId", DbType.Int32, drPOSBillItem["SalesPersonId"]);
                // Remarks is turned into a string with ToString before conversion, so a DBNull
                // value becomes an empty string first; the same Remarks column is sent again, raw,
                // as DSHeaderRemarks below.
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(drPOSBillItem["Remarks"].ToString()));
                POSDB.AddInParameter(dbCommand, "PromoCode", DbType.String, drPOSBillItem["PromoCode"]);
                POSDB.AddInParameter(dbCommand, "PromoNo", DbType.String, drPOSBillItem["PromoNo"]);
                POSDB.AddInParameter(dbCommand, "PromoName", DbType.String, drPOSBillItem["PromoName"]);
                POSDB.AddInParameter(dbCommand, "PromoStartDate", DbType.Date, drPOSBillItem["PromoStartDate"]);
                POSDB.AddInParameter(dbCommand, "PromoEndDate", DbType.Date, drPOSBillItem["PromoEndDate"]);
                POSDB.AddInParameter(dbCommand, "PromoStartTime", DbType.DateTime, drPOSBillItem["PromoStartTime"]);
                POSDB.AddInParameter(dbCommand, "PromoEndTime", DbType.DateTime, drPOSBillItem["PromoEndTime"]);
                POSDB.AddInParameter(dbCommand, "PromoAdvtMedia", DbType.String, drPOSBillItem["PromoAdvtMedia"]);
                POSDB.AddInParameter(dbCommand, "PromoSlabRangeFrom", DbType.Decimal, drPOSBillItem["PromoSlabRangeFrom"]);
                POSDB.AddInParameter(dbCommand, "PromoSlabRangeTo", DbType.Decimal, drPOSBillItem["PromoSlabRangeTo"]);
                POSDB.AddInParameter(dbCommand, "PromoBenefit", DbType.String, drPOSBillItem["PromoBenefit"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountType", DbType.String, drPOSBillItem["PromoDiscountType"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountFactor", DbType.Decimal, drPOSBillItem["PromoDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountPriceBasis", DbType.String, drPOSBillItem["PromoDiscountPriceBasis"]);
                POSDB.AddInParameter(dbCommand, "PromoBuySatisfied", DbType.Int32, drPOSBillItem["PromoBuySatisfied"]);
                POSDB.AddInParameter(dbCommand, "PromoGetSatisfied", DbType.Int32, drPOSBillItem["PromoGetSatisfied"]);
                POSDB.AddInParameter(dbCommand, "LPDiscountFactor", DbType.Decimal, drPOSBillItem["LPDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "MGrossAmt", DbType.Decimal, drPOSBillItem["MGrossAmt"]);
                POSDB.AddInParameter(dbCommand, "LPDiscountAmt", DbType.Decimal, drPOSBillItem["LPDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "LPAmountSpendFactor", DbType.Decimal, drPOSBillItem["LPAmountSpendFactor"]);
                POSDB.AddInParameter(dbCommand, "LPPointEarnedFactor", DbType.Decimal, drPOSBillItem["LPPointEarnedFactor"]);
                POSDB.AddInParameter(dbCommand, "ChargeTaxExtra", DbType.Int32, drPOSBillItem["ChargeTaxExtra"]);
                POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, drPOSBillItem["ExTaxAmt"]);
                // The delivery slip number is read from the SlipNo column and bound as
                // DeliverySlipNo.
                POSDB.AddInParameter(dbCommand, "DeliverySlipNo", DbType.String, drPOSBillItem["SlipNo"]);
                POSDB.AddInParameter(dbCommand, "DSHeaderRemarks", DbType.String, drPOSBillItem["Remarks"]);
                // Order ids that convert to 0 are sent as null, and any other value passes through
                // unchanged, e.g. POSOrderId 0 gives null and 17 gives 17. POSOrderItemId on the
                // next line follows the same rule.
                POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, DBValueToCLRConverter.ToInt(drPOSBillItem["POSOrderId"]) == 0 ? null : drPOSBillItem["POSOrderId"]);
                POSDB.AddInParameter(dbCommand, "POSOrderItemId", DbType.Int32, DBValueToCLRConverter.ToInt(drPOSBillItem["POSOrderItemId"]) == 0 ? null : drPOSBillItem["POSOrderItemId"]);
                // OrderItemId is filled from the same ItemId column as ItemId above.
                POSDB.AddInParameter(dbCommand, "OrderItemId", DbType.String, drPOSBillItem["ItemId"]);
                POSDB.AddInParameter(dbCommand, "ReturnReason", DbType.String, drPOSBillItem["ReturnReason"]);
                POSDB.AddInParameter(dbCommand, "TaxRegime", DbType.String, drPOSBillItem["TaxRegime"]);
                POSDB.AddInParameter(dbCommand, "HSNSACCode", DbType.String, drPOSBillItem["HSNSACCode"]);
                POSDB.AddInParameter(dbCommand, "IGSTRate", DbType.Decimal, drPOSBillItem["IGSTRate"]);
                POSDB.AddInParameter(dbCommand, "IGSTAmt", DbType.Decimal, drPOSBillItem["IGSTAmt"]);
                POSDB.AddInParameter(dbCommand, "CGSTRate", DbType.Decimal, drPOSBillItem["CGSTRate"]);
                POSDB.AddInParameter(dbCommand, "CGSTAmt", DbType.Decimal, drPOSBillItem["CGSTAmt"]);
                POSDB.AddInParameter(dbCommand, "SGSTRate", DbType.Decimal, drPOSBillItem["SGSTRate"]);
                POSDB.AddInParameter(dbCommand, "SGSTAmt", DbType.Decimal, drPOSBillItem["SGSTAmt"]);
                POSDB.AddInParameter(dbCommand, "CESSRate", DbType.Decimal, drPOSBillItem["CESSRate"]);
                POSDB.AddInParameter(dbCommand, "CESSAmt", DbType.Decimal, drPOSBillItem["CESSAmt"]);
                POSDB.AddInParameter(dbCommand, "ExtraChgFactor", DbType.Decimal, drPOSBillItem["ExtraChgFactor"]);
                POSDB.AddInParameter(dbCommand, "RefStoreCUID", DbType.String, drPOSBillItem["RefStoreCUID"]);
                POSDB.AddInParameter(dbCommand, "RefBillNo", DbType.String, drPOSBillItem["RefBillNo"]);
                POSDB.AddInParameter(dbCommand, "RefBillDate", DbType.DateTime, drPOSBillItem["RefBillDate"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillID", DbType.Int32, drPOSBillItem["RefPOSBillID"]);
                // The reference fields of the item (store CUID, bill number, bill date, bill id
                // and item id) are copied as they stand.
                POSDB.AddInParameter(dbCommand, "RefPOSBillItemId", DbType.Int32, drPOSBillItem["RefPOSBillItemId"]);
                dbCommand.CommandTimeout = this._commandTimeout;
                POSDB.ExecuteNonQuery(dbCommand);

                //Update order's delivered qty so that once cancelled this quantity will be deducted from the orders delivered qty.
                if (posOrderItemId.HasValue)
                {
                    // Runs for each item whose POSOrderItemId converts to a value; an item without
                    // one leaves orders untouched.
                    sqlCommand = "spPOSOrdDeliveryQtyUpd";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, posOrderId);
                    POSDB.AddInParameter(dbCommand, "POSOrderItemId", DbType.Int32, posOrderItemId);
                    // The item quantity is sent negated: Qty 3 becomes DeliverdQty -3, and a row
                    // with Qty -2 becomes 2.
                    POSDB.AddInParameter(dbCommand, "DeliverdQty", DbType.Decimal, -1 * DBValueToCLRConverter.ToDecimal(drPOSBillItem["Qty"]));
                    dbCommand.CommandTimeout = this._commandTimeout;
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }

            /*Insert into POSBillMOPVoid and POSBillMOPDenoVoid*/
            string CNGlobalCNNo = string.Empty;

            // First pass over the payment rows. Each row gets its void insert, then its
            // type-specific follow-up (DNA debit note update, RED token update), then its
            // denomination copies, all before the next row starts.
            foreach (DataRow drPOSBillMOP in dstPOSBillMOP.Tables[0].Rows)
            {
                sqlCommand = "spPOSBillMOPVoidIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                // This variable is overwritten on every payment row. The credit note reset after
                // the bill is deleted reads the value from the CNR row being reset instead.
                CNGlobalCNNo = DBValueToCLRConverter.ToString(drPOSBillMOP["GlobalPOSBillCNId"], "");
                // Each payment void row is tied to the header by billId, while VoidBillDate comes
                // from the payment row's own BillDate column.
                POSDB.AddInParameter(dbCommand, "POSBillVoidId", DbType.Int32, billId);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, drPOSBillMOP["POSSessionId"]);
                POSDB.AddInParameter(dbCommand, "VoidBillDate", DbType.DateTime, drPOSBillMOP["BillDate"]);
                // The payment void row keeps the original POSBillMOPId as its key, and the
                // denomination void inserts below reuse it as POSBillMOPVoidId.
                POSDB.AddInParameter(dbCommand, "POSBillMOPVoidId", DbType.Int32, drPOSBillMOP["POSBillMOPId"]);
                POSDB.AddInParameter(dbCommand, "MOPId", DbType.Int32, drPOSBillMOP["MOPId"]);
                POSDB.AddInParameter(dbCommand, "MOPDesc", DbType.String, drPOSBillMOP["MOPDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPStlmDesc", DbType.String, drPOSBillMOP["MOPStlmDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPShortCode", DbType.String, drPOSBillMOP["MOPShortCode"]);
                POSDB.AddInParameter(dbCommand, "MOPType", DbType.String, drPOSBillMOP["MOPType"]);
                POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, drPOSBillMOP["CurrencyId"]);
                POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, drPOSBillMOP["DisplayOrder"]);
                POSDB.AddInParameter(dbCommand, "BaseTender", DbType.Decimal, drPOSBillMOP["BaseTender"]);
                POSDB.AddInParameter(dbCommand, "BaseBalance", DbType.Decimal, drPOSBillMOP["BaseBalance"]);
                POSDB.AddInParameter(dbCommand, "BaseAmt", DbType.Decimal, drPOSBillMOP["BaseAmt"]);
                POSDB.AddInParameter(dbCommand, "ForexRate", DbType.Decimal, drPOSBillMOP["ForexRate"]);
                POSDB.AddInParameter(dbCommand, "ForexTender", DbType.Decimal, drPOSBillMOP["ForexTender"]);
                POSDB.AddInParameter(dbCommand, "ForexBalance", DbType.Decimal, drPOSBillMOP["ForexBalance"]);
                POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, drPOSBillMOP["ForexAmt"]);
                POSDB.AddInParameter(dbCommand, "AdjBaseAmt", DbType.Decimal, drPOSBillMOP["AdjBaseAmt"]);
                POSDB.AddInParameter(dbCommand, "CCNo", DbType.String, drPOSBillMOP["CCNo"]);
                POSDB.AddInParameter(dbCommand, "CCHolderName", DbType.String, drPOSBillMOP["CCHolderName"]);
                POSDB.AddInParameter(dbCommand, "CCValidUpto", DbType.String, drPOSBillMOP["CCValidUpto"]);
                POSDB.AddInParameter(dbCommand, "CCType", DbType.String, drPOSBillMOP["CCType"]);
                // Only CNI and CNR rows carry their POSBillCNId into POSBillCNVoidId; every other
                // MOPType sends null. MOPType is read with an empty-string default, so a null type
                // matches none of these checks.
                if (DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "CNI" || DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "CNR")
                    POSDB.AddInParameter(dbCommand, "POSBillCNVoidId", DbType.Int32, drPOSBillMOP["POSBillCNId"]);
                else
                    POSDB.AddInParameter(dbCommand, "POSBillCNVoidId", DbType.Int32, null);

                // Likewise, POSBillDNVoidId is filled only for DNI and DNA rows.
                if (DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "DNI" || DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "DNA")
                    POSDB.AddInParameter(dbCommand, "POSBillDNVoidId", DbType.Int32, drPOSBillMOP["POSBillDNId"]);
                else
                    POSDB.AddInParameter(dbCommand, "POSBillDNVoidId", DbType.Int32, null);
                POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, drPOSBillMOP["LPRedemptionTokenId"]);
                POSDB.AddInParameter(dbCommand, "RestrictBenefit", DbType.Int32, drPOSBillMOP["RestrictBenefit"]);
                POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, drPOSBillMOP["TpEDC"]);
                POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, drPOSBillMOP["TpEDCResponse"]);
                POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, drPOSBillMOP["TpEDCBankName"]);
                POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, drPOSBillMOP["TpEDCCardType"]);
                POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, drPOSBillMOP["TpBillRefNumber"]);
        
                //EasyWallet Refund Perameters
                if (DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "WLT")
                {
                    // The row's own WalletRefNumber and WLTResponse are stored as read. The refund
                    // reference and response come from the method arguments, so every WLT row of
                    // one bill gets the same refund values.
                    string WalletRefNumber = DBValueToCLRConverter.ToString(drPOSBillMOP["WalletRefNumber"], "");
                    string WLTResponse = DBValueToCLRConverter.ToString(drPOSBillMOP["WLTResponse"], "");

                    // The refund reference number is encrypted with SecurityProvider.Encrypt
                    // before it is bound.
                    string WLTRefundRefNo = IXLEDEX.Common.SecurityProvider.Encrypt(WLTRefundRefNumber, "");
                                     
                    string ShortCode = DBValueToCLRConverter.ToString(drPOSBillMOP["MOPShortCode"], "");
                    string refundResponse = string.Empty;

                    // For rows with this short code, carriage returns and line feeds are removed
                    // from the refund response before encryption, e.g. "a\r\nb" becomes "ab".
                    // Other WLT rows encrypt the response as given.
                    if (ShortCode == "00220")
                    {
                        string refundResponseRaw =  WLTRefundResponse.Replace("\r","").Replace("\n","");

                        refundResponse = IXLEDEX.Common.SecurityProvider.Encrypt(refundResponseRaw, "");
                    }
                    else
                    {
                        refundResponse = IXLEDEX.Common.SecurityProvider.Encrypt(WLTRefundResponse, "");
                    }

                    POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, drPOSBillMOP["WLTMobile"]);
                    POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, drPOSBillMOP["WLTOTPCode"]);
                    POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, WalletRefNumber);
                    POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, WLTResponse);
                    // Both encrypted values pass through DBValueToCLRConverter.ToString with an
                    // empty default before being bound.
                    POSDB.AddInParameter(dbCommand, "WLTRefundRefNumber", DbType.String, DBValueToCLRConverter.ToString(WLTRefundRefNo, ""));
                    POSDB.AddInParameter(dbCommand, "WLTRefundResponse", DbType.String, DBValueToCLRConverter.ToString(refundResponse, ""));
                }
                else
                {
                    // Non-WLT rows still add all six wallet parameters, as nulls, so the procedure
                    // gets the same parameter list for every payment type.
                    POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, null);
                    POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, null);
                    POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, null);
                    POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, null);
                    POSDB.AddInParameter(dbCommand, "WLTRefundRefNumber", DbType.String, null);
                    POSDB.AddInParameter(dbCommand, "WLTRefundResponse", DbType.String, null);
                }

                
                dbCommand.CommandTimeout = this._commandTimeout;
                // Writes the payment void row; the DNA, RED and denomination steps for this row
                // run only after it.
                POSDB.ExecuteNonQuery(dbCommand);

                //Update Debit Note during returns
                //Even though while returning the debit note we update the IsPaid flag immediatley, while cancelling the bill 
                //if we get the debit note settlement along with the bill then we need to update the details in the DN table.
                if (DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "DNA")
                {
                    // For a DNA row the debit note is looked up by its id to get its current
                    // DataVersion; the lookup must return a row, or Rows[0] throws.
                    int posBillDNIdCancel = DBValueToCLRConverter.ToInt(drPOSBillMOP["POSBillDNId"]);

                    DataSet dstDebitNote = this.GetDebitNotes(null, new FilterCriteria("POSBillDNId = " + posBillDNIdCancel), null);
                    long dataVersion = DBValueToCLRConverter.ToInt64(dstDebitNote.Tables[0].Rows[0]["DataVersion"]);

                    // The three nulls and the 0 are passed positionally, and the DataVersion just
                    // read goes with them, so UpdatePOSBillDN is given the row's current version.
                    UpdatePOSBillDN(posBillDNIdCancel, null, null, null, 0, dataVersion);
                }

                if (DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "RED")
                {
                    // RED rows update their redemption token here only when
                    // isEasyRewardzIntegrated is false; when it is true this method leaves the
                    // token alone.
                    if (!isEasyRewardzIntegrated)
                    {
                        int lPRedemptionTokenId = DBValueToCLRConverter.ToInt(drPOSBillMOP["LPRedemptionTokenId"]);
                        // The token row must exist, since Rows[0] throws on an empty result. Its
                        // DataVersion is read just before UpdatePOSBillRedemptionToken, which gets
                        // it along with two nulls and 0.
                        DataSet dstRedemptionToken = GetRedemptionTokenList(new FilterCriteria("LPRedemptionTokenId = " + lPRedemptionTokenId));
                        Int64 dataVersion = DBValueToCLRConverter.ToInt64(dstRedemptionToken.Tables[0].Rows[0]["DataVersion"]);

                        UpdatePOSBillRedemptionToken(lPRedemptionTokenId, null, null, 0, dataVersion);
                    }
                }

                /*Insert into POSBillMOPDenoVoid*/
                int posBillMOPId = DBValueToCLRConverter.ToInt(drPOSBillMOP["POSBillMOPId"]);
                // Denominations are not passed in by the caller; they are queried by bill and
                // payment id, e.g. billId 501 and POSBillMOPId 7 filter on "POSBillId = 501 and
                // POSBillMOPId = 7". This lookup runs before spPOSDel is called with the same
                // billId.
                dstPOSBillMOPDeno = GetPOSBillMOPDeno(null, new FilterCriteria("POSBillId = " + billId + " and POSBillMOPId = " + posBillMOPId), null);
                foreach (DataRow drPOSBillMOPDeno in dstPOSBillMOPDeno.Tables[0].Rows)
                {
                    sqlCommand = "spPOSBillMOPDenoVoidIns";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "POSBillVoidId", DbType.Int32, billId);
                    // Each denomination void keeps its POSBillMOPDenoId, and is tied to the header
                    // by billId and to its payment void row by posBillMOPId.
                    POSDB.AddInParameter(dbCommand, "POSBillMOPDenoVoidId", DbType.Int32, drPOSBillMOPDeno["POSBillMOPDenoId"]);
                    POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, drPOSBillMOPDeno["POSSessionId"]);
                    POSDB.AddInParameter(dbCommand, "POSBillMOPVoidId", DbType.Int32, posBillMOPId);
                    POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, drPOSBillMOPDeno["DenoNo"]);
                    POSDB.AddInParameter(dbCommand, "Description", DbType.String, drPOSBillMOPDeno["Description"]);
                    POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, drPOSBillMOPDeno["PerUnitValue"]);
                    POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, drPOSBillMOPDeno["NoOfUnit"]);
                    POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, drPOSBillMOPDeno["DenoAmt"]);
                    dbCommand.CommandTimeout = this._commandTimeout;
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }

            // To delete the entries from Stock Movement
            sqlCommand = "dbo.spStockDel";
            // Stock entries are removed by EntryId billId with StockType "POS", after all void
            // copies of the bill have been written.
            dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
            POSDB.AddInParameter(dbCommand, "EntryId", DbType.Int32, billId);
            POSDB.AddInParameter(dbCommand, "StockType", DbType.String, "POS");
            dbCommand.CommandTimeout = this._commandTimeout;
            POSDB.ExecuteNonQuery(dbCommand);

            //Added the code to delete record(s) from POSBillItemTrack as it may not ready in SP in some client production DB
            Logger.LogToFile("Deleting from POSBillItemTrack...");
            dbCommand.CommandTimeout = this._commandTimeout;
            // These two deletes are plain SQL text built from billId and run through POSDB
            // directly, not through a stored procedure command.
            POSDB.ExecuteNonQuery(CommandType.Text, "delete from POSBillItemTrack where POSBillId = " + billId);
            Logger.LogToFile("POSBillItemTrack deleted.");

            //Added the code to delete record(s) from POSBillMOPTrack as it may not ready in SP in some client production DB
            Logger.LogToFile("Deleting from POSBillMOPTrack...");
            dbCommand.CommandTimeout = this._commandTimeout;
            POSDB.ExecuteNonQuery(CommandType.Text, "delete from POSBillMopTrack where POSBillId = " + billId);
            Logger.LogToFile("POSBillMOPTrack deleted.");


            // Reprint audit rows come from the caller's dstReprintBillAudit. Each is copied with
            // its Id as POSReprintBillAuditVoidId and linked by billId; an empty table writes
            // none.
            foreach (DataRow drReprintBillAudit in dstReprintBillAudit.Tables[0].Rows)
            {
                /*Insert into POSReprintBillAuditVoid*/
                sqlCommand = "spPOSReprintBillAuditVoidIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "POSReprintBillAuditVoidId", DbType.Int32, drReprintBillAudit["Id"]);
                POSDB.AddInParameter(dbCommand, "POSBillVoidId", DbType.Int32, billId);
                POSDB.AddInParameter(dbCommand, "ReprintBy", DbType.Int32, drReprintBillAudit["ReprintBy"]);
                POSDB.AddInParameter(dbCommand, "ReprintOn", DbType.DateTime, drReprintBillAudit["ReprintOn"]);
                POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, drReprintBillAudit["NoOfPrints"]);
                dbCommand.CommandTimeout = this._commandTimeout;
                POSDB.ExecuteNonQuery(dbCommand);
            }

            //To Reset the return quantity of the return items
            var dstReturnItems = GetDataSet("v_POSBillItem", null, new FilterCriteria("qty < 0 AND POSBillId = " + billId), null);
            // The filter picks only lines of this bill with negative qty, so a bill without
            // returns skips the loop.
            foreach (DataRow drReturnItem in dstReturnItems.Tables[0].Rows)
            {
                // Each returned line's POSBillItemId is sent together with the caller's CUID as
                // StoreCUID.
                int returnBillItemId = DBValueToCLRConverter.ToInt(drReturnItem["POSBillItemId"]);
                sqlCommand = "spPOSBillItemReturnDel";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "RetPOSBillitemId", DbType.Int32, returnBillItemId);
                POSDB.AddInParameter(dbCommand, "StoreCUID", DbType.String, CUID);
                dbCommand.CommandTimeout = this._commandTimeout;
                POSDB.ExecuteNonQuery(dbCommand);
            }

            /*Delete POSBill*/
            sqlCommand = "spPOSDel";
            // spPOSDel is called only after the void copies, the stock delete, the track deletes
            // and the return resets. Every step above that queries by billId therefore runs before
            // it.
            dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, billId);
            dbCommand.CommandTimeout = this._commandTimeout;
            POSDB.ExecuteNonQuery(dbCommand);

            // Second pass over the same payment rows, read from the caller's DataSet rather than
            // from the database, so it does not depend on the bill still being stored. Only CNR
            // rows act here.
            foreach (DataRow drPOSBillMOP in dstPOSBillMOP.Tables[0].Rows)
            {
                //To reset the return amount in CN
                if (DBValueToCLRConverter.ToString(drPOSBillMOP["MOPType"], "") == "CNR")
                {
                    int posBillCNIdCancel = DBValueToCLRConverter.ToInt(drPOSBillMOP["POSBillCNId"]);

                    // A credit note that is not found is skipped without error, unlike the CNI,
                    // DNI, DNA and RED lookups above, which require a row.
                    DataSet dstCN = GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + posBillCNIdCancel), null);
                    Int64 dataVersion = 0;
                    int isDownloaded = 0;

                    if (dstCN.Tables[0].Rows.Count > 0)
                    {
                        dataVersion = DBValueToCLRConverter.ToInt64(dstCN.Tables[0].Rows[0]["DataVersion"]);
                        isDownloaded = DBValueToCLRConverter.ToInt(dstCN.Tables[0].Rows[0]["IsDownloaded"]);

                        // The credit note's DataVersion and IsDownloaded, this row's
                        // GlobalPOSBillCNId and billId are handed to
                        // UpdatePOSBillCNDuringVoidBill. Two CNR rows on one bill each trigger
                        // their own lookup and update.
                        UpdatePOSBillCNDuringVoidBill(posBillCNIdCancel, billId, dataVersion, DBValueToCLRConverter.ToString(drPOSBillMOP["GlobalPOSBillCNId"], ""), isDownloaded);
                    }
                }
            }

            /*Update the Order Status*/
            DataTable dtPOSOrders = dstPOSBillItem.Tables[0].DefaultView.ToTable(true, "POSOrderId");
            // DefaultView.ToTable(true, "POSOrderId") yields distinct order ids, so an order
            // referenced by several items is updated once. For example, items with order ids 5, 5
            // and 0 give rows 5 and 0, and only order 5 is updated.
            foreach (DataRow drOrder in dtPOSOrders.Rows)
            {
                int posOrderId = DBValueToCLRConverter.ToInt(drOrder["POSOrderId"]);

                // Items not linked to an order convert to 0 and are skipped.
                if (posOrderId == 0)
                    continue;

                // The order's DataVersion is read with a direct query just before the status
                // update; if no order row is found, nothing is updated for it.
                DataSet dstOrder = GetDataSet("Select DataVersion from POSOrder where Id = " + posOrderId);
                if (dstOrder.Tables[0].Rows.Count > 0)
                {
                    Int64 ordDataVersion = DBValueToCLRConverter.ToInt64(dstOrder.Tables[0].Rows[0]["DataVersion"]);
                    /*Change Status to Proceed state(P), then only order will be shown in the Order dialog*/
                    sqlCommand = "spPOSOrderStatusUpd";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, posOrderId);
                    // The status is the literal "P", sent with the DataVersion just read.
                    POSDB.AddInParameter(dbCommand, "Status", DbType.String, "P");
                    POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, ordDataVersion);
                    dbCommand.CommandTimeout = this._commandTimeout;
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }
        }


        #endregion
    }
}
