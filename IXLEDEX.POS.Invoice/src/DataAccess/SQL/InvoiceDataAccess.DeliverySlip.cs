/*
 * Saves delivery slips to the POS database and links them to bills or held bills.
 * SaveAsDeliverySlip first runs spDeliverySlipIns for the header and reads the generated id from
 * the NewId output parameter. It then runs spDeliverySlipItemIns once per row of the item table,
 * passing that id so each item points at its header, and writes each new item id back into the
 * row. The update methods run plain-text UPDATE statements that attach a slip to a bill or to a
 * held bill, or detach a bill's items from their slips. Every command goes through the shared
 * POSDB database object.
 */
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;
using VeldeBex;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        /// <summary>
        /// Returns the header id produced by the database and changes dsItems in place. Every row
        /// must have each column read in the loop, since the DataRow indexer throws on an unknown
        /// column name. With no rows, only the header is inserted and its id is still returned.
        /// </summary>
        public int SaveAsDeliverySlip(string BillNo, DateTime BillDate, int TerminalId, int StockPointId, string Remarks, int NoOfPrints, decimal MRPAmt, decimal BasicAmt, decimal PromoAmt, decimal GrossAmt, decimal IDiscountAmt, decimal DSNetAmt, string PromotionClearMode, decimal exTaxAmt, int createdById, DateTime createdOn, DataTable dsItems, int docSchemeId, string customerId)
        {
            int ret = 0;
            string sSPName = "spDeliverySlipIns";

            DbCommand dbCmd = POSDB.GetStoredProcCommand(sSPName);
            POSDB.AddInParameter(dbCmd, "SlipNo", DbType.String, BillNo);
            POSDB.AddInParameter(dbCmd, "SlipDate", DbType.DateTime, BillDate);
            POSDB.AddInParameter(dbCmd, "TerminalId", DbType.Int32, TerminalId);
            POSDB.AddInParameter(dbCmd, "StockPointId", DbType.Int32, StockPointId);
            POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(Remarks));
            POSDB.AddInParameter(dbCmd, "NoOfPrints", DbType.Int32, NoOfPrints);
            POSDB.AddInParameter(dbCmd, "MRPAmt", DbType.Decimal, MRPAmt);
            POSDB.AddInParameter(dbCmd, "BasicAmt", DbType.Decimal, BasicAmt);
            POSDB.AddInParameter(dbCmd, "PromoAmt", DbType.Decimal, PromoAmt);
            POSDB.AddInParameter(dbCmd, "GrossAmt", DbType.Decimal, GrossAmt);
            POSDB.AddInParameter(dbCmd, "IDiscountAmt", DbType.Decimal, IDiscountAmt);
            POSDB.AddInParameter(dbCmd, "ExTaxAmt", DbType.Decimal, exTaxAmt);
            POSDB.AddInParameter(dbCmd, "DSNetAmt", DbType.Decimal, DSNetAmt);
            POSDB.AddInParameter(dbCmd, "PromoCleared", DbType.String, CLRToDBValueConverter.ConvertString(PromotionClearMode));
            POSDB.AddInParameter(dbCmd, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(dbCmd, "CreatedBy", DbType.Int32, createdById);
            POSDB.AddInParameter(dbCmd, "DocSchemeId", DbType.String, docSchemeId);
            POSDB.AddInParameter(dbCmd, "CustomerId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            // The output parameter is declared with size 10 and read only after the command has
            // run.
            POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCmd);

            // If the procedure left NewId as DBNull, ToString gives an empty string and int.Parse
            // throws a FormatException, before any item is inserted.
            ret = int.Parse(POSDB.GetParameterValue(dbCmd, "NewId").ToString());

            // Items are inserted in the table's row order, and each row gets a fresh command
            // carrying the header id as DeliverySlipId. No transaction is opened here, so an
            // exception on a later row leaves the header and the earlier rows already written.
            foreach (DataRow dr in dsItems.Rows)
            {
                sSPName = "spDeliverySlipItemIns";
                dbCmd = POSDB.GetStoredProcCommand(sSPName);
                POSDB.AddInParameter(dbCmd, "DeliverySlipId", DbType.Int32, ret);
                POSDB.AddInParameter(dbCmd, "SerialNo", DbType.Int32, dr["SerialNo"]);
                POSDB.AddInParameter(dbCmd, "ItemId", DbType.String, dr["ItemId"]);
                POSDB.AddInParameter(dbCmd, "Qty", DbType.Decimal, dr["Qty"]);
                POSDB.AddInParameter(dbCmd, "MRP", DbType.Decimal, dr["MRP"]);
                POSDB.AddInParameter(dbCmd, "RSP", DbType.Decimal, dr["RSP"]);
                POSDB.AddInParameter(dbCmd, "ESP", DbType.Decimal, dr["ESP"]);
                POSDB.AddInParameter(dbCmd, "MRPAmt", DbType.Decimal, dr["MRPAmt"]);
                POSDB.AddInParameter(dbCmd, "BasicAmt", DbType.Decimal, dr["BasicAmt"]);
                POSDB.AddInParameter(dbCmd, "PromoCode", DbType.String, dr["PromoCode"]);
                POSDB.AddInParameter(dbCmd, "PromoNo", DbType.String, dr["PromoNo"]);
                POSDB.AddInParameter(dbCmd, "PromoName", DbType.String, dr["PromoName"]);
                POSDB.AddInParameter(dbCmd, "PromoStartDate", DbType.Date, dr["PromoStartDate"]);
                POSDB.AddInParameter(dbCmd, "PromoEndDate", DbType.Date, dr["PromoEndDate"]);
                POSDB.AddInParameter(dbCmd, "PromoStartTime", DbType.DateTime, dr["PromoStartTime"]);
                POSDB.AddInParameter(dbCmd, "PromoEndTime", DbType.DateTime, dr["PromoEndTime"]);
                POSDB.AddInParameter(dbCmd, "PromoAdvtMedia", DbType.String, dr["PromoAdvtMedia"]);
                POSDB.AddInParameter(dbCmd, "PromoSlabRangeFrom", DbType.Decimal, dr["PromoSlabRangeFrom"]);
                POSDB.AddInParameter(dbCmd, "PromoSlabRangeTo", DbType.Decimal, dr["PromoSlabRangeTo"]);
                POSDB.AddInParameter(dbCmd, "PromoBenefit", DbType.String, dr["PromoBenefit"]);
                POSDB.AddInParameter(dbCmd, "PromoDiscountType", DbType.String, dr["PromoDiscountType"]);
                POSDB.AddInParameter(dbCmd, "PromoDiscountFactor", DbType.Decimal, dr["PromoDiscountFactor"]);
                POSDB.AddInParameter(dbCmd, "PromoDiscountPriceBasis", DbType.String, dr["PromoDiscountPriceBasis"]);
                POSDB.AddInParameter(dbCmd, "PromoBuySatisfied", DbType.Int32, dr["PromoBuySatisfied"]);
                POSDB.AddInParameter(dbCmd, "PromoGetSatisfied", DbType.Int32, dr["PromoGetSatisfied"]);
                POSDB.AddInParameter(dbCmd, "PromoAmt", DbType.Decimal, dr["PromoAmt"]);
                POSDB.AddInParameter(dbCmd, "GrossAmt", DbType.Decimal, dr["GrossAmt"]);
                // The value is turned into a string before conversion, so a DBNull becomes an
                // empty string here. The other columns pass the raw cell object, DBNull included.
                POSDB.AddInParameter(dbCmd, "IDiscountId", DbType.String, CLRToDBValueConverter.ConvertString(dr["IDiscountId"].ToString()));
                POSDB.AddInParameter(dbCmd, "IDiscountDesc", DbType.String, dr["IDiscountDesc"]);
                POSDB.AddInParameter(dbCmd, "IDiscountBasis", DbType.String, dr["IDiscountBasis"]);
                POSDB.AddInParameter(dbCmd, "IDiscountFactor", DbType.Decimal, dr["IDiscountFactor"]);
                POSDB.AddInParameter(dbCmd, "IDiscountAmt", DbType.Decimal, dr["IDiscountAmt"]);
                POSDB.AddInParameter(dbCmd, "IGrossAmt", DbType.Decimal, dr["IGrossAmt"]);
                POSDB.AddInParameter(dbCmd, "ExTaxAmt", DbType.Decimal, dr["ExTaxAmt"]);
                // The procedure's DSNetAmt parameter is fed from the row's NetAmt column, not a
                // column named DSNetAmt.
                POSDB.AddInParameter(dbCmd, "DSNetAmt", DbType.Decimal, dr["NetAmt"]);
                POSDB.AddInParameter(dbCmd, "TaxableAmt", DbType.Decimal, dr["TaxableAmt"]);
                POSDB.AddInParameter(dbCmd, "TaxDescription", DbType.String, dr["TaxDescription"]);
                POSDB.AddInParameter(dbCmd, "VATId", DbType.String, dr["VATId"]);
                POSDB.AddInParameter(dbCmd, "TaxPercent", DbType.Decimal, dr["TaxPercent"]);
                POSDB.AddInParameter(dbCmd, "TaxAmt", DbType.Decimal, dr["TaxAmt"]);
                POSDB.AddInParameter(dbCmd, "ChargeTaxExtra", DbType.Int32, dr["ChargeTaxExtra"]);
                POSDB.AddInParameter(dbCmd, "SalesPersonId", DbType.Int32, dr["SalesPersonId"]);
                // Like IDiscountId, the row's Remarks goes through ToString first, so DBNull
                // arrives as an empty string.
                POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(dr["Remarks"].ToString()));
                POSDB.AddInParameter(dbCmd, "TaxRegime", DbType.String, dr["TaxRegime"]);
                POSDB.AddInParameter(dbCmd, "HSNSACCode", DbType.String, dr["HSNSACCode"]);
                POSDB.AddInParameter(dbCmd, "IGSTRate", DbType.Decimal, dr["IGSTRate"]);
                POSDB.AddInParameter(dbCmd, "IGSTAmt", DbType.Decimal, dr["IGSTAmt"]);
                POSDB.AddInParameter(dbCmd, "CGSTRate", DbType.Decimal, dr["CGSTRate"]);
                POSDB.AddInParameter(dbCmd, "CGSTAmt", DbType.Decimal, dr["CGSTAmt"]);
                POSDB.AddInParameter(dbCmd, "SGSTRate", DbType.Decimal, dr["SGSTRate"]);
                POSDB.AddInParameter(dbCmd, "SGSTAmt", DbType.Decimal, dr["SGSTAmt"]);
                POSDB.AddInParameter(dbCmd, "CESSRate", DbType.Decimal, dr["CESSRate"]);
                POSDB.AddInParameter(dbCmd, "CESSAmt", DbType.Decimal, dr["CESSAmt"]);
                POSDB.AddInParameter(dbCmd, "ExtraChgFactor", DbType.Decimal, dr["ExtraChgFactor"]);
                POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCmd);

                // The item procedure must set NewId as well, or this parse throws as the header
                // parse does.
                int itemId = int.Parse(POSDB.GetParameterValue(dbCmd, "NewId").ToString());
                // The new delivery slip item id is stored in the row's POSBillItemId column, so
                // after return the caller's table carries the database ids. The column must exist
                // and accept an int.
                dr["POSBillItemId"] = itemId;
            }

            return ret;
        }

        /// <summary>
        /// Links a slip to a bill and clears its held-bill link in one statement. If no
        /// DeliverySlip row has this Id, nothing changes and no error is raised.
        /// </summary>
        public void UpdateDeliverySlip(int deliverySlipId, int posBillId)
        {
            // Both values are ints, so the formatted text holds only digits and a sign. For
            // example, deliverySlipId 12 and posBillId 345 give "update DeliverySlip Set posbillId
            // = 345 , POSBillHoldId = null where Id = 12".
            string sqlStatement = string.Format("update DeliverySlip Set posbillId = {0} , POSBillHoldId = null where Id = {1}", posBillId, deliverySlipId);

            POSDB.ExecuteNonQuery(CommandType.Text, sqlStatement);
        }

        /// <summary>
        /// Detaches every item of the given bill from its delivery slip and slip item. A bill with
        /// no items matches no rows and is a no-op.
        /// </summary>
        public void UpdatePOSBillItem(int posBillId)
        {

            // All POSBillItem rows with this POSBillId are touched, not just the ones that came
            // from a slip. Rows that already hold nulls are simply rewritten with nulls.
            string sqlStatement = string.Format("update POSBillItem Set DeliveryslipId = null , DeliverySlipItemId = null where POSBillId = {0}", posBillId);

            POSDB.ExecuteNonQuery(CommandType.Text, sqlStatement);
        }

        /// <summary>
        /// Sets only POSBillHoldId and leaves posbillId as it was. UpdateDeliverySlip later clears
        /// POSBillHoldId when the slip is attached to a final bill.
        /// </summary>
        public void UpdateDeliverySlipWithHoldBillInformation(int deliverySlipId, int posHoldBillId)
        {
            // For example, posHoldBillId 7 and deliverySlipId 12 give "update DeliverySlip Set
            // POSBillHoldId = 7 where Id = 12".
            string sqlStatement = string.Format("update DeliverySlip Set POSBillHoldId = {0} where Id = {1}", posHoldBillId, deliverySlipId);

            POSDB.ExecuteNonQuery(CommandType.Text, sqlStatement);
        }
    }
}
