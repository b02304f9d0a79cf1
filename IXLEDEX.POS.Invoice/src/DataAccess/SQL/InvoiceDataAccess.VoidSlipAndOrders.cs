/*
 * Voids delivery slips and reads and updates the order and credit-note data that POS billing uses,
 * all through the shared POSDB database object and the inherited GetDataSet helper.
 * VoidDeliverySlip reads a slip and its items, then in one transaction copies them into void
 * records and deletes the slip and its stock entries. The order methods report pending quantities,
 * values and credit notes against orders, and set each order's status from its pending quantity.
 * The credit-note methods record adjustments and undo them when a bill is voided. Caller-supplied
 * text reaches the SQL only through EscapeSqlLiteral, ToSqlIntList or ToSqlStringList, and
 * VoidDeliverySlip is the only method here that opens its own transaction scope.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using System.Data.Common;
using System.Globalization;
using System.Transactions;

using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
	public partial class InvoiceDataAccess : DataAccessBaseSQL,IInvoiceDataAccess
	{
		/// <summary>
		/// Archives a delivery slip as void records and then removes the live slip, so its header
		/// and items survive only in the void tables. Nothing is done, and no error is raised, when
		/// either the slip or its items cannot be found.
		/// </summary>
		public void VoidDeliverySlip(int deliverySlipId, string reasonId, string remarks, DateTime voidOn, int voidById)
		{
			DataSet metaDs;
			DataSet detailsDs;

			// Both reads run before the transaction scope opens, so they are not part of the void
			// transaction.
			metaDs = GetDeliverySlips("Select * from V_DeliverySlip where DeliverySlipId = " + deliverySlipId);
			detailsDs = GetDeliverySlipItems(null, new FilterCriteria("DeliverySlipId = " + deliverySlipId), null);

			// A slip with a header but no item rows is also left untouched, because the second
			// check returns as well.
			if(metaDs.Tables[0].Rows.Count == 0)
				return;

			if(detailsDs.Tables[0].Rows.Count == 0)
				return;

			string sCommandText;
			DbCommand dbCmd;

			// The void inserts and the deletes commit together only when Complete is reached; any
			// exception before that leaves the scope uncompleted, and disposing it rolls all four
			// steps back.
			using(TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
			{
				// Void the DS meta data
				sCommandText = "spDeliverySlipVoidIns";
			
				// The void header reuses deliverySlipId as its Id, and every other header value is
				// copied from the view row read above.
				dbCmd = POSDB.GetStoredProcCommand(sCommandText);
				POSDB.AddInParameter(dbCmd,"Id",DbType.Int32,deliverySlipId);
				POSDB.AddInParameter(dbCmd,"VoidSlipNo",DbType.String,metaDs.Tables[0].Rows[0]["SlipNo"]);
				POSDB.AddInParameter(dbCmd,"VoidSlipDate",DbType.DateTime,metaDs.Tables[0].Rows[0]["SlipDate"]);
				POSDB.AddInParameter(dbCmd,"TerminalId",DbType.Int32,metaDs.Tables[0].Rows[0]["TerminalId"]);
				POSDB.AddInParameter(dbCmd,"StockPointId",DbType.Int32,metaDs.Tables[0].Rows[0]["StockPointId"]);
				POSDB.AddInParameter(dbCmd,"Remarks",DbType.String,metaDs.Tables[0].Rows[0]["Remarks"]);
				POSDB.AddInParameter(dbCmd,"NoOfPrints",DbType.Int32,metaDs.Tables[0].Rows[0]["NoOfPrints"]);
				POSDB.AddInParameter(dbCmd,"BasicAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["BasicAmt"]);
				POSDB.AddInParameter(dbCmd,"MRPAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["MRPAmt"]);
				POSDB.AddInParameter(dbCmd,"PromoAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["PromoAmt"]);
				POSDB.AddInParameter(dbCmd,"GrossAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["GrossAmt"]);
				POSDB.AddInParameter(dbCmd,"IDiscountAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["IDiscountAmt"]);
				POSDB.AddInParameter(dbCmd,"ExTaxAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["ExTaxAmt"]);
				POSDB.AddInParameter(dbCmd,"DSNetAmt",DbType.Decimal,metaDs.Tables[0].Rows[0]["DSNetAmt"]);
				POSDB.AddInParameter(dbCmd,"PromoCleared",DbType.String,metaDs.Tables[0].Rows[0]["PromoCleared"]);
				POSDB.AddInParameter(dbCmd,"CreatedOn",DbType.DateTime,metaDs.Tables[0].Rows[0]["CreatedOn"]);
				POSDB.AddInParameter(dbCmd,"CreatedBy",DbType.Int32,metaDs.Tables[0].Rows[0]["CreatedById"]);
				POSDB.AddInParameter(dbCmd,"CustomerId",DbType.String,metaDs.Tables[0].Rows[0]["CustomerId"]);
				// Only the void reason, remarks, time and user come from the caller; reason and
				// remarks go through ConvertString first.
				POSDB.AddInParameter(dbCmd,"VoidReasonId",DbType.String,VeldeBex.CLRToDBValueConverter.ConvertString(reasonId));
				POSDB.AddInParameter(dbCmd,"VoidRemarks",DbType.String,VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
				POSDB.AddInParameter(dbCmd,"VoidOn",DbType.DateTime,voidOn);
				POSDB.AddInParameter(dbCmd,"VoidBy",DbType.Int32,voidById);
				POSDB.ExecuteNonQuery(dbCmd);
			
				// Void the DS details data
				foreach(DataRow row in  detailsDs.Tables[0].Rows)
				{
					// One void item is inserted per detail row. DeliverySlipVoidId takes the row's
					// DeliverySlipId, which the filter made equal to deliverySlipId, so each item
					// points at the void header inserted above.
					sCommandText = "spDeliverySlipItemVoidIns";
			
					dbCmd = POSDB.GetStoredProcCommand(sCommandText);
					POSDB.AddInParameter(dbCmd,"Id",DbType.Int32,row["DeliverySlipItemId"]);
					POSDB.AddInParameter(dbCmd,"DeliverySlipVoidId",DbType.Int32,row["DeliverySlipId"]);
					POSDB.AddInParameter(dbCmd,"SerialNo",DbType.Int32,row["SerialNo"]);
					POSDB.AddInParameter(dbCmd,"ItemId",DbType.String,row["ItemId"]);
					POSDB.AddInParameter(dbCmd,"Qty",DbType.Decimal,row["Qty"]);
					POSDB.AddInParameter(dbCmd,"MRP",DbType.Decimal,row["MRP"]);
					POSDB.AddInParameter(dbCmd,"RSP",DbType.Decimal,row["RSP"]);
					POSDB.AddInParameter(dbCmd,"ESP",DbType.Decimal,row["ESP"]);
					POSDB.AddInParameter(dbCmd,"MRPAmt",DbType.Decimal,row["MRPAmt"]);
					POSDB.AddInParameter(dbCmd,"BasicAmt",DbType.Decimal,row["BasicAmt"]);
					POSDB.AddInParameter(dbCmd,"PromoCode",DbType.String,row["PromoCode"]);
					POSDB.AddInParameter(dbCmd,"PromoNo",DbType.String,row["PromoNo"]);
					POSDB.AddInParameter(dbCmd,"PromoName",DbType.String,row["PromoName"]);
					POSDB.AddInParameter(dbCmd,"PromoStartDate",DbType.Date,row["PromoStartDate"]);
					POSDB.AddInParameter(dbCmd,"PromoEndDate",DbType.Date,row["PromoEndDate"]);
					POSDB.AddInParameter(dbCmd,"PromoStartTime",DbType.DateTime,row["PromoStartTime"]);
					POSDB.AddInParameter(dbCmd,"PromoEndTime",DbType.DateTime,row["PromoEndTime"]);
					POSDB.AddInParameter(dbCmd,"PromoAdvtMedia",DbType.String,row["PromoAdvtMedia"]);
					POSDB.AddInParameter(dbCmd,"PromoSlabRangeFrom",DbType.Decimal,row["PromoSlabRangeFrom"]);
					POSDB.AddInParameter(dbCmd,"PromoSlabRangeTo",DbType.Decimal,row["PromoSlabRangeTo"]);
					POSDB.AddInParameter(dbCmd,"PromoBenefit",DbType.String,row["PromoBenefit"]);
					POSDB.AddInParameter(dbCmd,"PromoDiscountType",DbType.String,row["PromoDiscountType"]);
					POSDB.AddInParameter(dbCmd,"PromoDiscountFactor",DbType.Decimal,row["PromoDiscountFactor"]);
					POSDB.AddInParameter(dbCmd,"PromoDiscountPriceBasis",DbType.String,row["PromoDiscountPriceBasis"]);
					POSDB.AddInParameter(dbCmd,"PromoBuySatisfied",DbType.Int32,row["PromoBuySatisfied"]);
					POSDB.AddInParameter(dbCmd,"PromoGetSatisfied",DbType.Int32,row["PromoGetSatisfied"]);
					POSDB.AddInParameter(dbCmd,"PromoAmt",DbType.Decimal,row["PromoAmt"]);
					POSDB.AddInParameter(dbCmd,"GrossAmt",DbType.Decimal,row["GrossAmt"]);
					POSDB.AddInParameter(dbCmd,"IDiscountId",DbType.String,row["IDiscountId"]);
					POSDB.AddInParameter(dbCmd,"IDiscountDesc",DbType.String,row["IDiscountDesc"]);
					POSDB.AddInParameter(dbCmd,"IDiscountBasis",DbType.String,row["IDiscountBasis"]);
					POSDB.AddInParameter(dbCmd,"IDiscountFactor",DbType.Decimal,row["IDiscountFactor"]);
					POSDB.AddInParameter(dbCmd,"IDiscountAmt",DbType.Decimal,row["IDiscountAmt"]);
					POSDB.AddInParameter(dbCmd,"IGrossAmt",DbType.Decimal,row["IGrossAmt"]);
					POSDB.AddInParameter(dbCmd,"ExTaxAmt",DbType.Decimal,row["ExTaxAmt"]);
					POSDB.AddInParameter(dbCmd,"DSNetAmt",DbType.Decimal,row["DSNetAmt"]);
					POSDB.AddInParameter(dbCmd,"TaxableAmt",DbType.Decimal,row["TaxableAmt"]);
					POSDB.AddInParameter(dbCmd,"TaxDescription",DbType.String,row["TaxDescription"]);
					POSDB.AddInParameter(dbCmd,"VATId",DbType.String,row["VATId"]);
					POSDB.AddInParameter(dbCmd,"TaxPercent",DbType.Decimal,row["TaxPercent"]);
					POSDB.AddInParameter(dbCmd,"TaxAmt",DbType.Decimal,row["TaxAmt"]);
					POSDB.AddInParameter(dbCmd,"ChargeTaxExtra",DbType.Int32,row["ChargeTaxExtra"]);
					POSDB.AddInParameter(dbCmd,"SalesPersonId",DbType.Int32,row["SalesPersonId"]);
					// ToString turns a DBNull remark into an empty string before ConvertString
					// sees it.
					POSDB.AddInParameter(dbCmd,"Remarks",DbType.String,VeldeBex.CLRToDBValueConverter.ConvertString(row["Remarks"].ToString()));
					POSDB.AddInParameter(dbCmd,"TaxRegime",DbType.String,row["TaxRegime"]);
					POSDB.AddInParameter(dbCmd,"HSNSACCode",DbType.String,row["HSNSACCode"]);
					POSDB.AddInParameter(dbCmd,"IGSTRate",DbType.Decimal,row["IGSTRate"]);
					POSDB.AddInParameter(dbCmd,"IGSTAmt",DbType.Decimal,row["IGSTAmt"]);
					POSDB.AddInParameter(dbCmd,"CGSTRate",DbType.Decimal,row["CGSTRate"]);
					POSDB.AddInParameter(dbCmd,"CGSTAmt",DbType.Decimal,row["CGSTAmt"]);
					POSDB.AddInParameter(dbCmd,"SGSTRate",DbType.Decimal,row["SGSTRate"]);
					POSDB.AddInParameter(dbCmd,"SGSTAmt",DbType.Decimal,row["SGSTAmt"]);
					POSDB.AddInParameter(dbCmd,"CESSRate",DbType.Decimal,row["CESSRate"]);
					POSDB.AddInParameter(dbCmd,"CESSAmt",DbType.Decimal,row["CESSAmt"]);
					POSDB.AddInParameter(dbCmd,"ExtraChgFactor",DbType.Decimal,row["ExtraChgFactor"]);
					POSDB.ExecuteNonQuery(dbCmd);	
				}

				// Delete stock effects against this DS
				sCommandText = "spStockDel";
			
				// The void copies are already written, so deleting the stock rows of type "DS" for
				// this slip loses no slip data; this runs before the slip itself is deleted.
				dbCmd = POSDB.GetStoredProcCommand(sCommandText);
				POSDB.AddInParameter(dbCmd,"EntryId",DbType.Int32,deliverySlipId);
				POSDB.AddInParameter(dbCmd,"StockType",DbType.String,"DS");
				POSDB.ExecuteNonQuery(dbCmd);
			
				// Delete the DS (meta data and details data)
				sCommandText = "spDeliverySlipDel";
			
				dbCmd = POSDB.GetStoredProcCommand(sCommandText);
				POSDB.AddInParameter(dbCmd,"DeliverySlipId",DbType.Int32,deliverySlipId);
				POSDB.ExecuteNonQuery(dbCmd);
				// Reached only after the header insert, every item insert and both deletes have
				// succeeded.
				scope.Complete();
			}
		}
	
		/// <summary>
		/// Like the next two methods, hands a fixed view name to GetDataSet together with the
		/// caller's column list, filter and sort order.
		/// </summary>
		public DataSet GetSalesPersonList(ColumnList columnsToFetch, FilterCriteria criteria,
			SortOrder sortOrder)
		{
			return GetDataSet("v_SalesPersonSearch", columnsToFetch, criteria, sortOrder);
		}

		public DataSet GetAvailablePOSDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria,
			SortOrder sortOrder)
		{
			return GetDataSet("v_DocScheme", columnsToFetch, criteria, sortOrder);
		}

		public DataSet GetAvailablePOSRptLayouts(ColumnList columnsToFetch, FilterCriteria criteria,
			SortOrder sortOrder)
		{
			return GetDataSet("v_ReportLayout", columnsToFetch, criteria, sortOrder);
		}

		/// <summary>
		/// Lists the open order lines for one item and one customer, with each line's order date,
		/// as a typed order-items table.
		/// </summary>
		public POSBillItemCollection.POSOrderItemsDataTable GetAvailableOrderItems(string itemId, string customerId)
		{
			// TaggedQty and DeliverQty start at 0 and AvailableQty starts at PendingQty for every
			// row; a null PendingQty counts as 0, so such lines are left out.
			string query = "SELECT v_POSOrderItem.*,POSOrder.OrderDate, 0 as TaggedQty, v_POSOrderItem.PendingQty AS AvailableQty, 0 AS DeliverQty " +
				"FROM POSOrder INNER JOIN v_POSOrderItem ON POSOrder.Id = v_POSOrderItem.POSOrderId " +
				"WHERE v_POSOrderItem.ItemId = '" + EscapeSqlLiteral(itemId) + "' " +
				"AND v_POSOrderItem.CustomerId = '" + EscapeSqlLiteral(customerId) + "' " +
				"AND ISNULL(v_POSOrderItem.PendingQty,0) > 0";
			
			DataSet ds = GetDataSet(query);
			POSBillItemCollection.POSOrderItemsDataTable dt = new POSBillItemCollection.POSOrderItemsDataTable();
			// Copies the untyped result rows into the typed table that is returned.
			Utilities.BuildTypedDataTable(dt, ds.Tables[0]);
			return dt;
		}
		
		/**
		 * Get the available quantity for this item in this order
		 * on the basis of the order not fully delivered and not cancelled.
		 */
		public decimal GetAvailableOrderQty(int orderItemId)
		{
			string query = "SELECT PendingQty AS AvailableQty from v_POSOrderItem " +
				"where POSOrderItemId = " + orderItemId;
			
			DataSet ds = GetDataSet(query);
			// An unknown order item gives zero, and a null PendingQty also falls back to zero
			// through the converter's default.
			if(ds.Tables[0].Rows.Count == 0)
				return decimal.Zero;

			return DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["AvailableQty"], decimal.Zero);
		}

		/// <summary>
		/// Returns the pending quantity of every open order line for the listed items and one
		/// customer, with the order and salesperson details. The left join keeps lines that have no
		/// salesperson, and ToSqlStringList quotes each listed item id.
		/// </summary>
		public DataSet GetPendingOrderQuantities(string commaDelimitedItemList, string customerId)
		{
			// The name adds a space after FName and MName only when MName is present: A, null, C
			// gives "A" + " " + "C" = "A C", while A, B, C gives "A B C". Pending quantity is Qty
			// minus delivered minus cancelled with nulls as 0, so 10, 4, 1 gives 5.
			string strQry = "SELECT pi.ItemId, po.Id POSOrderId, po.OrderNo POSOrderNo, " +
				"pi.Id POSOrderItemId, pi.SalespersonId, " +
				"RTRIM(LTRIM(ISNULL(sp.FName,' ') + case when sp.MName is not null then ' ' ELSE '' end + ISNULL(sp.MName,' ') + case when sp.MName is not null then ' ' ELSE '' end + ISNULL(sp.LName,' '))) SalesPersonName, " +
				"pi.Rate, IsNUll(pi.Qty, 0) - IsNUll(pi.DeliveredQty, 0) - IsNull(pi.CancelledQty, 0) AS OrderPendingQty " +
				"FROM POSOrderItem pi inner join POSOrder po on pi.POSOrderId = po.Id " +
				"LEFT OUTER JOIN SalesPerson sp ON  pi.SalesPersonId = sp.ID " +
				"WHERE  pi.ItemId in (" + ToSqlStringList(commaDelimitedItemList) + ") " +
				"AND IsNUll(pi.Qty, 0) - IsNUll(pi.DeliveredQty, 0) - IsNull(pi.CancelledQty, 0) > 0 " +
				"AND po.CustomerId = '" + EscapeSqlLiteral(customerId) + "' ";

			return GetDataSet(strQry);
		}

		public DataSet GetPendingOrderValues(string commaDelimitedOrderList)
		{
			// The list is normalised once and used in both subqueries below.
			commaDelimitedOrderList = ToSqlIntList(commaDelimitedOrderList);
			// PendingOrderValue sums remaining quantity times rate per order; qty 5, delivered 2,
			// cancelled 0 at rate 100 gives 300. The two subqueries are joined on POSOrderId, so
			// an order without any POSBillCN row is missing from the result. BillOrderValue and
			// ProposedAdjustment are fixed zero columns.
			string strQry = "SELECT ord.POSOrderId, 0 BillOrderValue, ord.PendingOrderValue, cn.PendingCNAmt PendingDeposit, 0.00 ProposedAdjustment " +
				"FROM (SELECT POSOrderId, SUM((isnull(qty,0) - ISNULL(deliveredqty,0) - isnull(CancelledQty,0)) * Rate) PendingOrderValue " +
				"FROM   POSOrderItem " +
				"WHERE  POSOrderId IN (" + commaDelimitedOrderList + ") " +
				"GROUP BY POSOrderId ) ord, " +
				"(SELECT POSOrderId, SUM(ISNULL(amount,0) - ISNULL(CNRAdjAmount,0)) PendingCNAmt " +
				"FROM   POSBillCN " +
				"WHERE  POSOrderId IN (" + commaDelimitedOrderList + ") " +
				"GROUP BY POSOrderId ) cn " +
				"WHERE ord.POSOrderId = cn.POSOrderId ";

			return GetDataSet(strQry);
		}

		public DataSet GetPendingCreditNotesAgainstOrders(string commaDelimitedOrderList)
		{
			// Only credit notes with a positive unadjusted amount are returned, oldest CNDate
			// first and then by Id.
			string query = "SELECT POSOrderId, Id CNId, (ISNULL(Amount,0) - ISNULL(CNRAdjAmount,0)) PendingAmount " +
				"FROM   POSBillCN " +
				"WHERE  POSOrderId IN (" + ToSqlIntList(commaDelimitedOrderList) + ") " +
				"AND (ISNULL(Amount,0) - ISNULL(CNRAdjAmount,0)) > 0 " +
				"ORDER BY CNDate, Id";

			return GetDataSet(query);
		}

		/// <summary>
		/// Sets each listed order to "C" or "P" from the total pending quantity across its items,
		/// passing the order's current DataVersion to the status procedure.
		/// </summary>
		public void UpdateOrderStatus(string commaDelimitedOrderList)
		{
			string query =
				"select POSOrderId, SUM(isnull(qty,0) - ISNULL(deliveredqty,0) - isnull(CancelledQty,0)) PendingQty " +
				"from POSOrderItem  " +
				"where POSOrderId in (" + ToSqlIntList(commaDelimitedOrderList) + ") " +
				"group by POSOrderId";
			
			DataSet ds = GetDataSet(query);

			// The grouped query returns a row only for orders that have POSOrderItem rows, so a
			// listed order without items keeps its status.
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				int orderId = DBValueToCLRConverter.ToInt(row["POSOrderId"], 0);
				decimal pendingQty = DBValueToCLRConverter.ToDecimal(row["PendingQty"], decimal.Zero);
			
				long version = 0L;
				// DataVersion is re-read for each order just before its update; when the order row
				// is missing, version stays 0.
				DataSet versionDS = GetDataSet("Select DataVersion from POSOrder " +
							"where Id = " + orderId);
				if(versionDS.Tables[0].Rows.Count > 0)
					version = DBValueToCLRConverter.ToInt64(versionDS.Tables[0].Rows[0]["DataVersion"], 0L);

			
				query = "spPOSOrderStatusUpd";
				DbCommand dbCmd = POSDB.GetStoredProcCommand(query);
				POSDB.AddInParameter(dbCmd,"POSOrderId",DbType.Int32, orderId); 
				// A total of exactly zero closes the order; any other total, including a negative
				// one from over-delivery, marks it "P".
				POSDB.AddInParameter(dbCmd,"Status",DbType.String, pendingQty ==  decimal.Zero ? "C" : "P"); 
				POSDB.AddInParameter(dbCmd,"DataVersion",DbType.Decimal, version);
				POSDB.ExecuteNonQuery(dbCmd);
			}
		}

		public DataSet GetLoyaltyConfigSettings(string configName)
		{
			return GetDataSet("Select * from LoyaltyConfiguration where configName = '" + EscapeSqlLiteral(configName) + "'");
		}

		/// <summary>
		/// Records one adjustment of a credit note against a bill. The procedure gets an output
		/// parameter NewId of size 10, which is not read back here.
		/// </summary>
		public void InsertPOSBillCNAdj(int POSBillCNId, DateTime billDate, int CNRPOSBillId, string CNRBillType, decimal CNRAmount)
		{
			string sCommandText = "spPOSBillCNAdjIns";
			
			DbCommand dbCmd = POSDB.GetStoredProcCommand(sCommandText);
			POSDB.AddInParameter(dbCmd,"POSBillCNId",DbType.Int32, POSBillCNId);
			POSDB.AddInParameter(dbCmd,"CNRDate",DbType.DateTime, billDate); 
			POSDB.AddInParameter(dbCmd,"CNRPOSBillId",DbType.Int32, CNRPOSBillId); 
			POSDB.AddInParameter(dbCmd,"CNRBillType",DbType.String, CNRBillType); 
			POSDB.AddInParameter(dbCmd,"CNRAmount",DbType.Decimal, CNRAmount); 
			POSDB.AddOutParameter(dbCmd,"NewId",DbType.Int32, 10);
			POSDB.ExecuteNonQuery(dbCmd);
		}

		/// <summary>
		/// Marks an order "C" whatever its pending quantity, using the same DataVersion lookup as
		/// UpdateOrderStatus, with 0 when the order row is missing.
		/// </summary>
		private void CloseOrder(int orderId)
		{
			long version = 0L;
			DataSet versionDS = GetDataSet("Select DataVersion from POSOrder " +
				"where Id = " + orderId);
			if(versionDS.Tables[0].Rows.Count > 0)
				version = DBValueToCLRConverter.ToInt64(versionDS.Tables[0].Rows[0]["DataVersion"], 0L);

			string sCommandText = "spPOSOrderStatusUpd";
			DbCommand dbCmd = POSDB.GetStoredProcCommand(sCommandText);
			POSDB.AddInParameter(dbCmd,"POSOrderId",DbType.Int32, orderId); 
			POSDB.AddInParameter(dbCmd,"Status",DbType.String, "C"); 
			POSDB.AddInParameter(dbCmd,"DataVersion",DbType.Decimal, version);
			POSDB.ExecuteNonQuery(dbCmd);
		}
	
		// The adjustment records are deleted in any case.
		// If the associated CN is already downloaded, then it can't
		// be updated. So, the CN record itself is deleted.
		// If not downloaded, then its adjustment amount is recomputed.
		private void UpdatePOSBillCNDuringVoidBill(int POSBillCNId, int? CNRPOSBillId,
			long posBillCNDataVersion, string globalPOSBillCNId, int isDownloaded)
		{
			// Only adjustments that link this credit note to this one bill are removed;
			// adjustments against other bills stay.
			DataSet adjustedBills = GetAdjustedCreditNotes(POSBillCNId, CNRPOSBillId);

            decimal adjustedAmount = default(decimal);
			foreach(DataRow row in adjustedBills.Tables[0].Rows)
			{
				decimal CNRAmount = DBValueToCLRConverter.ToDecimal(row["CNRAmount"], decimal.Zero);

				// Delete the POSBillCNAdj record
				string sCommandText = "spPOSBillCNAdjDel";
				DbCommand dbCmd = POSDB.GetStoredProcCommand(sCommandText);
				POSDB.AddInParameter(dbCmd,"POSBillCNAdjId",DbType.Int32, row["ID"]);
				POSDB.ExecuteNonQuery(dbCmd);

				// The deleted amounts are totalled; rows of 30 and 20 give 50.
				adjustedAmount += CNRAmount;
			}

			// Only a value of exactly 1 takes the delete branch; every other value goes to the
			// update branch.
			if(isDownloaded == 1)
			{
				string sCommandText = "Delete from POSBillCN where id = " + POSBillCNId;
				DbCommand dbCmd = POSDB.GetSqlStringCommand(sCommandText);
				POSDB.ExecuteNonQuery(dbCmd);
			}
			else
			{
				// Update the CNRAdjAmount column in POSBillCN record
				string sCommandText = "spPOSBillCNUpd";
				DbCommand dbCmd = POSDB.GetStoredProcCommand(sCommandText);
				POSDB.AddInParameter(dbCmd,"POSBillCNId",DbType.Int32, POSBillCNId);
				// The total goes in negated, so the 50 above is passed as -50, together with the
				// caller's DataVersion.
				POSDB.AddInParameter(dbCmd,"CNRAdjAmount",DbType.Decimal, decimal.MinusOne * adjustedAmount);
				POSDB.AddInParameter(dbCmd,"DataVersion",DbType.Int64, posBillCNDataVersion);
				POSDB.ExecuteNonQuery(dbCmd);
			}
		}

		// Update the CNId column on POSBillMOP record pertaining to this POSBillCNId
		public void UpdatePOSBillMOP(int posBillId, string MOPId, int POSBillCNId)
		{
			// Every POSBillMOP row for this bill and MOP id gets the credit-note id, so several
			// rows can change at once.
			string query = string.Format
				("update POSBillMOP Set POSBillCNId = {0} where POSBillId = {1} and MOPId = '{2}'",
				POSBillCNId, posBillId, EscapeSqlLiteral(MOPId));

			POSDB.ExecuteNonQuery(CommandType.Text, query);
		}

		// Get the POSBillCNAdj records pertaining to the CN Id
		private DataSet GetAdjustedCreditNotes(int POSBillCNId, int? CNRPOSBillId)
		{
			// Reading Value on a null CNRPOSBillId throws InvalidOperationException, so callers
			// must supply a bill id.
			return GetDataSet("Select * from POSBillCNAdj where POSBillCNId = " +
				POSBillCNId + " and CNRPOSBillId = " + CNRPOSBillId.Value); 
		}

		// Doubles single quotes so a value can sit inside a SQL string literal
		private static string EscapeSqlLiteral(string value)
		{
			// Null comes back as null; O'Neil becomes O''Neil.
			return value == null ? null : value.Replace("'", "''");
		}

		// Rebuilds a comma-delimited list of integer ids for use in an IN clause
		private static string ToSqlIntList(string commaDelimitedList)
		{
			if(commaDelimitedList == null)
				return null;

			// Empty pieces such as the middle of "1,,2" are dropped, but a whitespace-only piece
			// survives the split, trims to "" and makes int.Parse throw FormatException. Values
			// outside the int range throw OverflowException. A null list returns null, which
			// string concatenation in the callers treats as empty.
			string[] parts = commaDelimitedList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < parts.Length; i++)
				parts[i] = int.Parse(parts[i].Trim().Trim('\''), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			return string.Join(",", parts);
		}

		// Rebuilds a comma-delimited list of values as quoted SQL string literals for use in an IN clause
		private static string ToSqlStringList(string commaDelimitedList)
		{
			if(commaDelimitedList == null)
				return null;

			string[] parts = commaDelimitedList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < parts.Length; i++)
			{
				string value = parts[i].Trim();
				// One pair of enclosing quotes is removed and the doubled quotes inside are
				// undone, so a pre-quoted value is not escaped twice; a lone "'" has length 1 and
				// is escaped as it stands.
				if(value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
					value = value.Substring(1, value.Length - 2).Replace("''", "'");
				// Worked through: "A1, 'B''2'" gives "A1" -> "'A1'" and "'B''2'" -> "B'2" ->
				// "'B''2'", so the result is "'A1','B''2'". A whitespace-only piece becomes "''".
				parts[i] = "'" + EscapeSqlLiteral(value) + "'";
			}
			return string.Join(",", parts);
		}
	}
}
