/*
 * Saves each row of a bill-item DataTable through the spPOSBillItemIns procedure on POSDB and
 * writes the id it returns back into the row. For each row it may then run up to two more
 * commands. If the row points to an order item, it adds the row's quantity to that order item's
 * delivered quantity. If the row refers back to a bill of the same store, it records a return
 * entry with spPOSBillItemReturnIns. Rows are handled one at a time in table order, and each row's
 * commands run one after another.
 */
using System;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using System.Data;


namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
		/// <summary>
		/// Changes the caller's table, because every row gets its POSBillItemId set. The table must
		/// have every column read below, since the DataRow indexer throws for an unknown column
		/// name. An empty table runs no commands. The same posBillId and POSSessionId go onto every
		/// row, while billNo, billDate and storeCUID are used only for return entries.
		/// </summary>
		public void InsertPOSBillItems(int posBillId, DataTable dtbPOSBillItems, int POSSessionId, string storeCUID, string billNo, DateTime billDate)
		{
			
			string strSQL;
			// Holds up to three different commands for each row, and each assignment replaces the
			// one before it.
			System.Data.Common.DbCommand cmd;

            foreach (DataRow dtr in dtbPOSBillItems.Rows)
			{
				#region  Save each row in POSBillItem table
				strSQL = "spPOSBillItemIns";

				// A fresh command for each row, so parameters added for the previous row never
				// carry over.
				cmd = POSDB.GetStoredProcCommand(strSQL);
                POSDB.AddInParameter(cmd, "POSBillId", DbType.Int32, posBillId);
                POSDB.AddInParameter(cmd, "SerialNo", DbType.Int32, dtr["SerialNo"]);
				POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, POSSessionId);
				// Row values are passed as they are, so a DBNull in the row reaches the procedure
				// as a database NULL.
				POSDB.AddInParameter(cmd, "RefPOSBillItemId", DbType.Int32, dtr["RefPOSBillItemId"] );
				POSDB.AddInParameter(cmd, "ItemId", DbType.String, dtr["ItemId"]);
				POSDB.AddInParameter(cmd, "Qty", DbType.Decimal, dtr["Qty"]);
                POSDB.AddInParameter(cmd, "RtQty", DbType.Decimal, dtr["RtQty"]);
					
				POSDB.AddInParameter(cmd, "MRP", DbType.Decimal, dtr["MRP"]);
				POSDB.AddInParameter(cmd, "RSP", DbType.Decimal, dtr["RSP"]);
				POSDB.AddInParameter(cmd, "IPP", DbType.Decimal, dtr["IPP"]);
				POSDB.AddInParameter(cmd, "IPA", DbType.Decimal, dtr["IPA"]);
				
				POSDB.AddInParameter(cmd, "ESP", DbType.Decimal, dtr["ESP"]);
				POSDB.AddInParameter(cmd, "MRPAmt", DbType.Decimal, dtr["MRPAmt"]);
				POSDB.AddInParameter(cmd, "BasicAmt", DbType.Decimal, dtr["BasicAmt"]);
					
				POSDB.AddInParameter(cmd, "PromoAmt", DbType.Decimal, dtr["PromoAmt"]);
				POSDB.AddInParameter(cmd, "GrossAmt", DbType.Decimal, dtr["GrossAmt"]);
				POSDB.AddInParameter(cmd, "IDiscountAmt", DbType.Decimal, dtr["IDiscountAmt"]);
				POSDB.AddInParameter(cmd, "IGrossAmt", DbType.Decimal, dtr["IGrossAmt"]);
				
				POSDB.AddInParameter(cmd, "MDiscountAmt", DbType.Decimal, dtr["MDiscountAmt"]);
				POSDB.AddInParameter(cmd, "DiscountAmt", DbType.Decimal, dtr["DiscountAmt"]);

				POSDB.AddInParameter(cmd, "NetAmt", DbType.Decimal, dtr["NetAmt"]);

				POSDB.AddInParameter(cmd, "IsPriceIncludesTax", DbType.Int32, dtr["IsPriceIncludesTax"]);
				POSDB.AddInParameter(cmd, "TaxDescription", DbType.String, dtr["TaxDescription"]);
				POSDB.AddInParameter(cmd, "TaxPercent", DbType.Decimal,dtr["TaxPercent"]);
				POSDB.AddInParameter(cmd, "TaxAmt", DbType.Decimal, dtr["TaxAmt"]);
				 
				POSDB.AddInParameter(cmd, "VATId", DbType.String, dtr["VATId"]);
				POSDB.AddInParameter(cmd, "TaxableAmt",DbType.Decimal, dtr["TaxableAmt"]);

				// These text columns go through ToString first, so a DBNull becomes an empty
				// string before the converter picks the value that is sent.
				POSDB.AddInParameter(cmd, "IDiscountId" ,DbType.String, CLRToDBValueConverter.ConvertString(dtr["IDiscountId"].ToString()));
				POSDB.AddInParameter(cmd, "IDiscountDesc", DbType.String, CLRToDBValueConverter.ConvertString(dtr["IDiscountDesc"].ToString()));
				POSDB.AddInParameter(cmd, "IDiscountBasis", DbType.String, CLRToDBValueConverter.ConvertString(dtr["IDiscountBasis"].ToString()));
				POSDB.AddInParameter(cmd, "IDiscountFactor", DbType.Decimal, dtr["IDiscountFactor"]);
				
				POSDB.AddInParameter(cmd, "MDiscountBasis", DbType.String, CLRToDBValueConverter.ConvertString(dtr["MDiscountBasis"].ToString()));
				POSDB.AddInParameter(cmd, "MDiscountFactor",DbType.Decimal, dtr["MDiscountFactor"]);

				POSDB.AddInParameter(cmd, "SalesPersonId", DbType.Int32, dtr["SalesPersonId"]);
				POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(dtr["Remarks"].ToString()));
				
				POSDB.AddInParameter(cmd, "PromoCode", DbType.String, dtr["PromoCode"]);
				POSDB.AddInParameter(cmd, "PromoNo", DbType.String, dtr["PromoNo"]);
				POSDB.AddInParameter(cmd, "PromoName", DbType.String, dtr["PromoName"]);
				POSDB.AddInParameter(cmd, "PromoStartDate", DbType.Date, dtr["PromoStartDate"]);
				POSDB.AddInParameter(cmd, "PromoEndDate", DbType.Date, dtr["PromoEndDate"]);
				POSDB.AddInParameter(cmd, "PromoStartTime", DbType.DateTime, dtr["PromoStartTime"]);
				POSDB.AddInParameter(cmd, "PromoEndTime", DbType.DateTime, dtr["PromoEndTime"]);
				POSDB.AddInParameter(cmd, "PromoAdvtMedia", DbType.String, dtr["PromoAdvtMedia"]);
				
				POSDB.AddInParameter(cmd, "PromoSlabRangeFrom", DbType.Decimal, dtr["PromoSlabRangeFrom"]);
				POSDB.AddInParameter(cmd, "PromoSlabRangeTo",DbType.Decimal, dtr["PromoSlabRangeTo"]);
				POSDB.AddInParameter(cmd, "PromoBenefit", DbType.String, dtr["PromoBenefit"]);
				POSDB.AddInParameter(cmd, "PromoDiscountType", DbType.String, dtr["PromoDiscountType"]);
				POSDB.AddInParameter(cmd, "PromoDiscountFactor", DbType.Decimal, dtr["PromoDiscountFactor"]);
				POSDB.AddInParameter(cmd, "PromoDiscountPriceBasis", DbType.String, dtr["PromoDiscountPriceBasis"]);
				POSDB.AddInParameter(cmd, "PromoBuySatisfied", DbType.Int32, dtr["PromoBuySatisfied"]);
				POSDB.AddInParameter(cmd, "PromoGetSatisfied", DbType.Int32, dtr["PromoGetSatisfied"]);

				POSDB.AddInParameter(cmd, "LPDiscountFactor", DbType.Decimal, dtr["LPDiscountFactor"]);
				POSDB.AddInParameter(cmd, "MGrossAmt", DbType.Decimal, dtr["MGrossAmt"]);
				POSDB.AddInParameter(cmd, "LPDiscountAmt", DbType.Decimal, dtr["LPDiscountAmt"]);
				POSDB.AddInParameter(cmd, "LPAmountSpendFactor", DbType.Decimal, dtr["LPAmountSpendFactor"]);
				POSDB.AddInParameter(cmd, "LPPointEarnedFactor", DbType.Decimal, dtr["LPPointEarnedFactor"]);
				
				POSDB.AddInParameter(cmd, "ChargeTaxExtra", DbType.Int32, dtr["ChargeTaxExtra"]);
				POSDB.AddInParameter(cmd, "ExTaxAmt", DbType.Decimal, dtr["ExTaxAmt"]);

				POSDB.AddInParameter(cmd, "DeliverySlipId", DbType.Int32, dtr["DeliverySlipId"]);
				POSDB.AddInParameter(cmd, "DeliverySlipItemId", DbType.Int32, dtr["DeliverySlipItemId"]);
                POSDB.AddInParameter(cmd, "DSHeaderRemarks", DbType.String, dtr["DSHeaderRemarks"]);
				
                // A zero or missing order link is sent as null rather than as its raw row value.
                // For example, POSOrderId 0 sends null and 57 sends 57; the same rule holds for
                // POSOrderItemId on the next line.
                POSDB.AddInParameter(cmd, "POSOrderId", DbType.Int32, DBValueToCLRConverter.ToInt(dtr["POSOrderId"], 0) == 0 ? null : dtr["POSOrderId"]);
                POSDB.AddInParameter(cmd, "POSOrderItemId", DbType.Int32, DBValueToCLRConverter.ToInt(dtr["POSOrderItemId"], 0) == 0 ? null : dtr["POSOrderItemId"]);
                POSDB.AddInParameter(cmd, "OrderItemId", DbType.String, dtr["OrderItemId"]);
                
                POSDB.AddInParameter(cmd, "ItemPromoSatisfied", DbType.Int32, dtr["ItemPromoSatisfied"]);
                POSDB.AddInParameter(cmd, "BillPromoSatisfied", DbType.Int32, dtr["BillPromoSatisfied"]);
                POSDB.AddInParameter(cmd, "LoyaltySatisfied", DbType.Int32, dtr["LoyaltySatisfied"]);
                POSDB.AddInParameter(cmd, "ReturnReason", DbType.String, dtr["ReturnReason"]);

				#region GST Fields

				POSDB.AddInParameter(cmd, "TaxRegime", DbType.String, dtr["TaxRegime"]);
				POSDB.AddInParameter(cmd, "HSNSACCode", DbType.String, dtr["HSNSACCode"]);
				POSDB.AddInParameter(cmd, "IGSTRate", DbType.Decimal, dtr["IGSTRate"]);
				POSDB.AddInParameter(cmd, "IGSTAmt", DbType.Decimal, dtr["IGSTAmt"]);
				POSDB.AddInParameter(cmd, "CGSTRate", DbType.Decimal, dtr["CGSTRate"]);
				POSDB.AddInParameter(cmd, "CGSTAmt", DbType.Decimal, dtr["CGSTAmt"]);
				POSDB.AddInParameter(cmd, "SGSTRate", DbType.Decimal, dtr["SGSTRate"]);
				POSDB.AddInParameter(cmd, "SGSTAmt", DbType.Decimal, dtr["SGSTAmt"]);
				POSDB.AddInParameter(cmd, "CESSRate", DbType.Decimal, dtr["CESSRate"]);
				POSDB.AddInParameter(cmd, "CESSAmt", DbType.Decimal, dtr["CESSAmt"]);
				POSDB.AddInParameter(cmd, "ExtraChgFactor", DbType.Decimal, dtr["ExtraChgFactor"]);

				#endregion

				// For Returns

				POSDB.AddInParameter(cmd, "RefStoreCUID", DbType.String, dtr["RefStoreCUID"]);
				POSDB.AddInParameter(cmd, "RefBillNo", DbType.String, dtr["RefBillNo"]);
				POSDB.AddInParameter(cmd, "RefBillDate", DbType.DateTime, dtr["RefBillDate"]);
				POSDB.AddInParameter(cmd, "RefPOSBillID", DbType.Int32, dtr["RefPOSBillID"]);

				// Filled by the procedure with the key of the inserted row, and read only after
				// ExecuteNonQuery.
				POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);

				POSDB.ExecuteNonQuery(cmd);
				// The value is round-tripped through a string. If the procedure leaves NewId NULL,
				// the string is empty and int.Parse throws FormatException, which ends the loop
				// after the earlier rows have been saved.
				int newId = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
				
				#endregion

				// Gives the caller the database key for each row. It also feeds the order update
				// and the return entry below.
				dtr["POSBillItemId"] = newId;

                // Update Table POSOrderItem for Qty info if the row is following on Order Line
                if (DBValueToCLRConverter.ToInt(newId, 0) != 0 && DBValueToCLRConverter.ToInt(dtr["POSOrderItemId"], 0) != 0)
                {
					String strSQLStmt = string.Empty;
                    // ISNULL treats an item with nothing delivered yet as 0. For example, NULL
                    // plus Qty 2 gives 2, and a later bill with Qty 3 makes it 5. A negative Qty
                    // lowers the total.
                    strSQLStmt = "Update POSOrderItem set DeliveredQty = ISNULL(DeliveredQty,0) + @Qty where Id = @Id";
                    cmd = POSDB.GetSqlStringCommand(strSQLStmt);
                    // A missing Qty converts to 0, so the update then leaves DeliveredQty
                    // unchanged.
                    POSDB.AddInParameter(cmd, "Qty", DbType.Decimal, DBValueToCLRConverter.ToDecimal(dtr["Qty"], 0));
                    POSDB.AddInParameter(cmd, "Id", DbType.Int32, DBValueToCLRConverter.ToInt(dtr["POSOrderItemId"], 0));
                    POSDB.ExecuteNonQuery(cmd);
                }

				// Update SRNInventory  if it is a sales return
				string RefStoreCUID = DBValueToCLRConverter.ToString(dtr["RefStoreCUID"], "");
				
				// Only rows whose reference store exactly matches storeCUID, using a
				// case-sensitive ordinal compare, get a return entry. A missing RefStoreCUID is
				// read as an empty string, and any row whose reference store differs is skipped.
				if (RefStoreCUID == storeCUID)
				{
				// Links the original bill and item, taken from the row's Ref fields, to the new
				// bill and item. The new side uses the method's own billNo, billDate, posBillId
				// and the newId just returned.
				strSQL = "spPOSBillItemReturnIns";
				cmd = POSDB.GetStoredProcCommand(strSQL);
				POSDB.AddInParameter(cmd, "POSBillId", DbType.Int32, dtr["RefPOSBillID"]);
				POSDB.AddInParameter(cmd, "POSBillItemId", DbType.Int32, dtr["RefPOSBillItemId"]);
				POSDB.AddInParameter(cmd, "RetStoreCUID", DbType.String, storeCUID);
				POSDB.AddInParameter(cmd, "RetPOSBillId", DbType.Int32, posBillId);
				POSDB.AddInParameter(cmd, "RetBillNo", DbType.String, billNo);
				POSDB.AddInParameter(cmd, "RetBillDate", DbType.Date, billDate);
				POSDB.AddInParameter(cmd, "RetPOSBillitemId", DbType.Int32, newId);
				// Math.Abs makes the returned quantity positive, so a return row with Qty -2
				// records RetQty 2. Convert.ToDecimal throws on DBNull, so return rows must carry
				// a quantity.
				POSDB.AddInParameter(cmd, "RetQty", DbType.Decimal, Math.Abs(Convert.ToDecimal(dtr["Qty"])));
				POSDB.ExecuteNonQuery(cmd);
				}
			}
		}
    }
}
