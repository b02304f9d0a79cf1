/*
 * Saves a POS bill's modes of payment and its stock movements through stored procedures on POSDB,
 * as part of InvoiceDataAccess. InsertPOSBillMOPs goes through the payment rows in table order.
 * For each row it inserts the payment and writes the new database id back into the row. Depending
 * on the payment type, it then records a credit-note adjustment, marks a debit note or redemption
 * token as used, or saves denomination and gift-voucher lines under the new payment id.
 * UpdateStock writes one stock entry, with the sign reversed, for each inventory item line that
 * has a quantity. Neither method opens a transaction itself, so a failure partway leaves earlier
 * commands already executed unless the caller wraps the call in one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using Microsoft.Practices.EnterpriseLibrary.Data;
using IXLEDEX.Common;
using IXLEDEX.DocNumbering;
using NPOS.Types;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        /// <summary>
        /// posBillDate serves as both the payment's BillDate and the credit-note redemption date.
        /// isEasyRewardzIntegrated only decides whether redemption tokens are marked used. The
        /// wallet arguments apply only to rows whose MOPType is WLT.
        /// </summary>
        public void InsertPOSBillMOPs(int posBillId, DateTime posBillDate, DataTable dtbPOSBillMOPs, int POSSessionId, DataTable posBillMOPDenos, DataTable giftVouchers, bool isEasyRewardzIntegrated,
            string redemptionMode, string issuedSiteCUID, string CNRBillNo, int CNRStoreId,
            string WLTMobileNumber, string WLTOTP, string WalletRefNumber, string WLTResponse)
        {
            DbCommand dbCommand;
            string procName;

            // Each row is changed in place: POSBillId and POSBillMOPId are overwritten, so the
            // caller's table ends up holding the saved ids.
            foreach (DataRow dataRow in dtbPOSBillMOPs.Rows)
            {
                // A row whose BaseAmt is zero or null is skipped completely, with no payment
                // insert and no credit-note, denomination or voucher work.
                if (DBValueToCLRConverter.ToDecimal(dataRow["BaseAmt"], 0) == 0)
                    continue;

                string MOPType = DBValueToCLRConverter.ToString(dataRow["MOPType"], "");

                // The row's id from before the insert is kept because the denomination and
                // gift-voucher tables link to their payment by this value. For example, a row with
                // id 3 that gets NewId 1057 has its denominations with POSBillMOPId 3 saved under
                // 1057.
                int POSBillMOPId = DBValueToCLRConverter.ToInt(dataRow["POSBillMOPId"], 0);
                string GlobalPOSBillCNId = DBValueToCLRConverter.ToString(dataRow["GlobalPOSBillCNId"], "");

                procName = "spPOSBillMOPIns";
                // A new command is built for every payment row, so parameters never carry over
                // between rows.
                dbCommand = POSDB.GetStoredProcCommand(procName);

                dataRow["POSBillId"] = posBillId;
                POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                POSDB.AddInParameter(dbCommand, "BillDate", DbType.DateTime, posBillDate);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
                POSDB.AddInParameter(dbCommand, "MOPId", DbType.Int32, dataRow["MOPId"]);
                POSDB.AddInParameter(dbCommand, "MOPDesc", DbType.String, dataRow["MOPDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPStlmDesc", DbType.String, dataRow["MOPStlmDesc"]);
                POSDB.AddInParameter(dbCommand, "MOPShortCode", DbType.String, dataRow["MOPShortCode"]);
                POSDB.AddInParameter(dbCommand, "MOPType", DbType.String, MOPType);
                POSDB.AddInParameter(dbCommand, "CurrencyId", DbType.String, dataRow["CurrencyId"]);
                POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, dataRow["DisplayOrder"]);
                POSDB.AddInParameter(dbCommand, "BaseTender", DbType.Decimal, dataRow["BaseTender"]);
                POSDB.AddInParameter(dbCommand, "BaseBalance", DbType.Decimal, dataRow["BaseBalance"]);
                POSDB.AddInParameter(dbCommand, "BaseAmt", DbType.Decimal, dataRow["BaseAmt"]);
                POSDB.AddInParameter(dbCommand, "ForexRate", DbType.Decimal, dataRow["ForexRate"]);
                POSDB.AddInParameter(dbCommand, "ForexTender", DbType.Decimal, dataRow["ForexTender"]);
                POSDB.AddInParameter(dbCommand, "ForexBalance", DbType.Decimal, dataRow["ForexBalance"]);
                POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, dataRow["ForexAmt"]);
                POSDB.AddInParameter(dbCommand, "AdjBaseAmt", DbType.Decimal, dataRow["AdjBaseAmt"]);
                POSDB.AddInParameter(dbCommand, "CCNo", DbType.String, dataRow["CCNo"]);
                POSDB.AddInParameter(dbCommand, "CCHolderName", DbType.String, dataRow["CCHolderName"]);
                POSDB.AddInParameter(dbCommand, "CCValidUpto", DbType.String, dataRow["CCValidUpto"]);
                POSDB.AddInParameter(dbCommand, "CCType", DbType.String, dataRow["CCType"]);
                POSDB.AddInParameter(dbCommand, "CCCommPercent", DbType.Decimal, dataRow["CCCommPercent"]);
                POSDB.AddInParameter(dbCommand, "CCCommAmt", DbType.Decimal, dataRow["CCCommAmt"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillId", DbType.Int32, dataRow["RefPOSBillId"]);
                POSDB.AddInParameter(dbCommand, "RefPOSBillMOPId", DbType.Int32, dataRow["RefPOSBillMOPId"]);
                POSDB.AddInParameter(dbCommand, "POSBillDNId", DbType.Int32, dataRow["POSBillDNId"]);
                POSDB.AddInParameter(dbCommand, "LPRedemptionTokenId", DbType.Int32, dataRow["LPRedemptionTokenId"]);
                POSDB.AddInParameter(dbCommand, "RestrictBenefit", DbType.Int32, dataRow["RestrictBenefit"]);
                POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, dataRow["POSBillCNId"]);
                // GlobalPOSBillCNId goes through the converter after being read with an empty
                // default. The other row values are passed as they are, so DBNull reaches the
                // procedure unchanged.
                POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));
                POSDB.AddInParameter(dbCommand, "TpEDC", DbType.Int32, dataRow["TpEDC"]);
                POSDB.AddInParameter(dbCommand, "TpEDCResponse", DbType.String, dataRow["TpEDCResponse"]);
                POSDB.AddInParameter(dbCommand, "TpEDCBankName", DbType.String, dataRow["TpEDCBankName"]);
                POSDB.AddInParameter(dbCommand, "TpEDCCardType", DbType.String, dataRow["TpEDCCardType"]);
                POSDB.AddInParameter(dbCommand, "TpBillRefNumber", DbType.String, dataRow["TpBillRefNumber"]);
                POSDB.AddInParameter(dbCommand, "IsDenoApplicable", DbType.Int32, dataRow["IsDenoApplicable"]);

                // The four wallet parameters are always supplied. Non-wallet rows send empty
                // strings so the procedure gets the same parameter set every time.
                if (MOPType == "WLT")
                {
                    string mopShortCode = DBValueToCLRConverter.ToString(dataRow["MOPShortCode"], "");
                    string WLTResponseForDB = string.Empty;
                    string _WLT_Response = string.Empty;
                    // For this short code, carriage returns and line feeds are removed from the
                    // JSON response before encryption. Every other wallet code has its response
                    // encrypted unchanged.
                    if (mopShortCode == "00220")
                    {
                        //remove new line from json
                        string _Json = WLTResponse.Replace("\r", "").Replace("\n", "");
                        WLTResponseForDB = Common.SecurityProvider.Encrypt(_Json);
                    }
                    else
                        WLTResponseForDB = Common.SecurityProvider.Encrypt(WLTResponse);

                    // The reference number is encrypted like the response and overwrites the
                    // parameter variable. The mobile number and OTP are stored as passed in.
                    WalletRefNumber = Common.SecurityProvider.Encrypt(WalletRefNumber);

                    POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, CLRToDBValueConverter.ConvertString(WLTMobileNumber));
                    POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, CLRToDBValueConverter.ConvertString(WLTOTP));
                    POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, CLRToDBValueConverter.ConvertString(WalletRefNumber));
                    POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, CLRToDBValueConverter.ConvertString(WLTResponseForDB));
                }
                else
                {
                    POSDB.AddInParameter(dbCommand, "WLTMobile", DbType.String, string.Empty);
                    POSDB.AddInParameter(dbCommand, "WLTOTPCode", DbType.String, string.Empty);
                    POSDB.AddInParameter(dbCommand, "WalletRefNumber", DbType.String, string.Empty);
                    POSDB.AddInParameter(dbCommand, "WLTResponse", DbType.String, string.Empty);
                }

                // NewId returns the id of the inserted payment row and is read twice below.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCommand);

                // If NewId came back null, ToString yields an empty string and int.Parse throws,
                // ending the loop with earlier rows already saved.
                int newPOSBillMOPId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

                // Stores the database id in the row so the caller can match later data to the
                // saved payment.
                dataRow["POSBillMOPId"] = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());


                // Credit-note redemption rows take only this branch. They never reach the
                // denomination, gift-voucher or redemption-token steps in the else part.
                if (DBValueToCLRConverter.ToString(dataRow["MOPType"], "") == "CNR")
                {
                    procName = "spPOSBillCNAdjIns";
                    dbCommand = POSDB.GetStoredProcCommand(procName);
                    POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, dataRow["POSBillCNId"]);
                    POSDB.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, posBillDate);
                    POSDB.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, posBillId);
                    // The adjustment is always tagged as made against a POS bill, and uses this
                    // bill's id and date.
                    POSDB.AddInParameter(dbCommand, "CNRBillType", DbType.String, "POSBill");
                    POSDB.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, dataRow["BaseAmt"]);
                    POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, dataRow["GlobalPOSBillCNId"]);
                    POSDB.AddInParameter(dbCommand, "CUID", DbType.String, CLRToDBValueConverter.ConvertString(issuedSiteCUID));
                    POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, dataRow["CNIStoreId"]);
                    POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, dataRow["CNIBillNo"]);
                    POSDB.AddInParameter(dbCommand, "CNRStoreId", DbType.Int32, CNRStoreId);
                    POSDB.AddInParameter(dbCommand, "CNRBillNo", DbType.String, CNRBillNo);
                    POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                    POSDB.ExecuteNonQuery(dbCommand);

                    int newPOSBillCNAdjId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

                    // This id is both the lookup key for the credit note and the key for the later
                    // update.
                    int posBillCNId = DBValueToCLRConverter.ToInt(dataRow["POSBillCNId"], 0);

                    // Get the current dataVersion
                    DataSet ds = GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + posBillCNId), null);
                    // If no credit note matches the id, the adjustment row stays inserted but the
                    // note itself is not updated.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only a credit note that was not downloaded gets its adjusted amount updated here
                        int isDownloaded = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["IsDownloaded"], 0);
                        if (isDownloaded == 0)
                        {
                            procName = "spPOSBillCNUpd";
                            dbCommand = POSDB.GetStoredProcCommand(procName);
                            POSDB.AddInParameter(dbCommand, "POSBillCNId", DbType.Int32, dataRow["POSBillCNId"]);
                            POSDB.AddInParameter(dbCommand, "CNRAdjAmount", DbType.Decimal, dataRow["BaseAmt"]);
                            // Passes the DataVersion read just above so the update refers to the
                            // version of the note that was checked.
                            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"], 0));

                            POSDB.ExecuteNonQuery(dbCommand);
                        }
                    }
                }
                else
                {
                    // A debit-note payment marks its debit note against this bill, using type
                    // "POSBill", the flag 1 and the row's stored debit-note version.
                    if (DBValueToCLRConverter.ToString(dataRow["MOPType"], "") == "DNA")
                    {
                        UpdatePOSBillDN(DBValueToCLRConverter.ToInt(dataRow["POSBillDNId"], 0), posBillId, posBillDate, "POSBill", 1,
                            DBValueToCLRConverter.ToInt64(dataRow["POSBillDNDataVersion"], 0));
                    }

                    int isDenoApplicable = DBValueToCLRConverter.ToInt(dataRow["IsDenoApplicable"], 0);
                    // Denomination lines are saved only when the row flags them with exactly 1.
                    // They are taken in SerialNo order and matched by the row's id from before the
                    // insert.
                    if (isDenoApplicable == 1)
                    {
                        DataRow[] dataRows = posBillMOPDenos.Select("POSBillMOPId = " + POSBillMOPId, "SerialNo");
                        foreach (DataRow row in dataRows)
                        {
                            // Denomination lines with a zero or null amount are not stored.
                            if (DBValueToCLRConverter.ToDecimal(row["DenominationAmount"], 0) == 0)
                                continue;

                            procName = "spPOSBillMOPDenoIns";
                            dbCommand = POSDB.GetStoredProcCommand(procName);
                            POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                            POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
                            POSDB.AddInParameter(dbCommand, "POSBillMOPId", DbType.Int32, newPOSBillMOPId);
                            POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, row["DenominationNo"]);
                            POSDB.AddInParameter(dbCommand, "Description", DbType.String, row["Description"]);
                            POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, row["PerUnitValue"]);
                            POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, row["NoOfUnits"]);
                            POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, row["DenominationAmount"]);
                            // Plain denominations carry no voucher leaf id; only gift-voucher
                            // lines fill it.
                            POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.Int32, null);
                            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                            POSDB.ExecuteNonQuery(dbCommand);
                        }
                    }

                    // Save GiftVoucher Details. The implementation for Deno is put here for time-being, till we decide how to handle Deno. 
                    DataRow[] dataRows1 = giftVouchers.Select("POSBillMOPId = " + POSBillMOPId);
                    // Gift vouchers are saved through the same denomination procedure whatever
                    // IsDenoApplicable says. Each is stored as one unit whose unit value and
                    // amount both equal the voucher value.
                    foreach (DataRow row in dataRows1)
                    {
                        // Vouchers with a zero or null value are skipped.
                        if (DBValueToCLRConverter.ToDecimal(row["Value"], 0) == 0)
                            continue;

                        procName = "spPOSBillMOPDenoIns";
                        dbCommand = POSDB.GetStoredProcCommand(procName);
                        POSDB.AddInParameter(dbCommand, "POSBillId", DbType.Int32, posBillId);
                        POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
                        POSDB.AddInParameter(dbCommand, "POSBillMOPId", DbType.Int32, newPOSBillMOPId);
                        POSDB.AddInParameter(dbCommand, "DenoNo", DbType.String, row["GVNo"]);
                        // The description joins the voucher category name and booklet number with
                        // a colon.
                        POSDB.AddInParameter(dbCommand, "Description", DbType.String, CLRToDBValueConverter.ConvertString(row["GVCategoryName"].ToString()) + ":" + CLRToDBValueConverter.ConvertString(row["GVBookletNo"].ToString()));
                        POSDB.AddInParameter(dbCommand, "PerUnitValue", DbType.Decimal, row["Value"]);
                        POSDB.AddInParameter(dbCommand, "NoOfUnit", DbType.Int32, 1);
                        POSDB.AddInParameter(dbCommand, "DenoAmt", DbType.Decimal, row["Value"]);
                        POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.Int32, row["GVLeavesId"]);
                        POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                        POSDB.ExecuteNonQuery(dbCommand);
                    }

                    // This is the last step of the loop body, so with EasyRewardz integration only
                    // the redemption-token marking below is skipped.
                    if (isEasyRewardzIntegrated == true)
                        continue;

                    if (DBValueToCLRConverter.ToString(dataRow["MOPType"], "") == "RED")
                    {
                        // A token is marked used only when the row holds a positive token id. The
                        // update gets this bill's id and date, the flag 1 and the token's stored
                        // version.
                        if (DBValueToCLRConverter.ToInt(dataRow["LPRedemptionTokenId"], 0) > 0)
                        {
                            UpdatePOSBillRedemptionToken(DBValueToCLRConverter.ToInt(dataRow["LPRedemptionTokenId"], 0), posBillId, posBillDate, 1,
                                DBValueToCLRConverter.ToInt64(dataRow["POSBillRedemptionTokenDataVersion"], 0));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the Stock
        /// </summary>
        /// <param name="posBillId">The POS BillId for which the stock transaction needs to be inserted</param>
        /// <param name="billNo">The POS Bill no </param>
        /// <param name="billDate">The date on which the POSBill was created</param>
        /// <param name="stockPointId">The StockPointId to which POS is connected</param>
        /// <param name="modifiedOn">The date time of POSBill</param>
        /// <param name="dtbPOSBillItems">The Items included in the POSBill</param>
        public void UpdateStock(int posBillId, string billNo, DateTime billDate, int stockPointId, DateTime modifiedOn,
            DataTable dtbPOSBillItems)
        {
            // Stock leaves the store point on a sale, so each line's quantity is recorded with its
            // sign flipped and linked to the bill and its line id.
            DbCommand dbCommand;
            string procName;

            // Lines with zero quantity are filtered out before the loop.
            foreach (DataRow dataRow in dtbPOSBillItems.Select("Qty <> 0"))
            {
                // Update stock for only Inventory Item. Handling Service/Non-Inventory items.
                if (DBValueToCLRConverter.ToInt(dataRow["IsInventoryItem"], 0) == 0)
                    continue;

                if (DBValueToCLRConverter.ToDecimal(dataRow["Qty"], 0) != 0)
                {
                    procName = "spStockIns";
                    dbCommand = POSDB.GetStoredProcCommand(procName);
                    POSDB.AddInParameter(dbCommand, "EntryId", DbType.Int32, posBillId);
                    POSDB.AddInParameter(dbCommand, "DetailEntryId", DbType.Int32, dataRow["POSBillItemId"]);
                    // The "POS" type, together with EntryId as the bill id and DetailEntryId as
                    // the bill line id, identifies where each stock movement came from.
                    POSDB.AddInParameter(dbCommand, "StockType", DbType.String, "POS");
                    POSDB.AddInParameter(dbCommand, "EntryDocNo", DbType.String, billNo);
                    POSDB.AddInParameter(dbCommand, "EntryDocDate", DbType.DateTime, billDate);
                    POSDB.AddInParameter(dbCommand, "StockPointId", DbType.Int32, stockPointId);
                    POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, dataRow["ItemId"]);
                    // A sold quantity of 2 is stored as -2, taking stock out. A returned line with
                    // quantity -1 is stored as +1, putting it back.
                    POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, Convert.ToDecimal(dataRow["Qty"]) * -1);
                    // The rate and amount come from the line's ESP and IGrossAmt columns, and the
                    // line remarks are carried over as they are.
                    POSDB.AddInParameter(dbCommand, "Rate", DbType.Decimal, dataRow["ESP"]);
                    POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, dataRow["IGrossAmt"]);
                    POSDB.AddInParameter(dbCommand, "LRemarks", DbType.String, dataRow["Remarks"]);
                    POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
                    // The new stock entry id is declared as an output parameter, but this method
                    // does not read it.
                    POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                    POSDB.ExecuteNonQuery(dbCommand);
                }
            }
        }
    }
}
