/*
 * Reads point-of-sale order data and writes orders, items and cancellations to the POSDB database.
 * Most read methods pass a view name with the caller's column list, filter and sort order to the
 * inherited GetDataSet helper and return the resulting DataSet. GetPOSOrderDetails runs four such
 * reads and merges them into one typed POSOrderItemCollection. Save writes the order header first
 * and takes its id from that step, then writes each item row; for an existing order it also
 * records pending cancellations, adds their quantities to the items and updates the status.
 * GetCustomerBalance, GetPendingOrderValues, GetDeliveredAmount and IsCNIMOPExists run their own
 * SQL text rather than going through a view.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.POSOrder;

namespace IXLEDEX.POSOrder.DataAccess.SQL
{
	/// <summary>
	/// Implementation of the POSOrder data access methods.
	/// </summary>
	public class POSOrderDataAccess : DataAccessBaseSQL, IPOSOrderDataAccess
	{
		/// <summary>
		/// Method to fetch a List of POSOrder's. Filters are applied to all columns specified in ColumnList collection.
		/// </summary>
		/// <param name="columnsToFetch">POSOrder columns to be fetched</param>
		/// <param name="criteria">FilterCriteria indicating filters to be applied</param>
		/// <param name="sortOrder">SortOrder indicating the sortOrder to be applied (have to be correspondingly - multiple or single)</param>
		/// <returns>DataSet containing a List of POSOrder.</returns>
		public DataSet GetPOSOrderList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			// Returns every table GetDataSet produces for v_POSOrder. GetPOSOrders(ColumnList,
			// FilterCriteria, SortOrder) reads the same view with the same arguments, so both give
			// the same result for the same input.
			return GetDataSet("v_POSOrder",
										   columnsToFetch,
										   criteria,
										   sortOrder);

		}

        /// <summary>
        /// The same columnsToFetch, criteria and sortOrder are applied to all four views. Any
        /// column named in them must therefore be accepted by v_POSOrder, v_POSOrderItem,
        /// v_POSOrderCancel and v_BillCN alike.
        /// </summary>
        public POSOrderItemCollection GetPOSOrderDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Only the first table of each result is used. The four reads run one after another as
            // separate queries.
            DataTable orderDT = GetDataSet("v_POSOrder",
                                           columnsToFetch,
                                           criteria,
                                           sortOrder).Tables[0];

            DataTable orderItemDT = GetDataSet("v_POSOrderItem ",
                                                columnsToFetch,
                                                criteria,
                                                sortOrder).Tables[0];

            DataTable cancelItemDT = GetDataSet("v_POSOrderCancel",
                                                columnsToFetch,
                                                criteria,
                                                sortOrder).Tables[0];

            DataTable issuedCNDT = GetDataSet("v_BillCN",
                                               columnsToFetch,
                                               criteria,
                                               sortOrder).Tables[0];

            // A fresh collection is created on every call, so its typed tables start empty before
            // the merges below fill them.
            POSOrderItemCollection allItems = new POSOrderItemCollection();

            // Merge copies the view rows into the typed table. MissingSchemaAction.Ignore drops
            // any view column the typed table does not define, so the typed schema stays as
            // declared. A typed column the view lacks is simply left unfilled.
            allItems.POSOrder.Merge(orderDT, false, MissingSchemaAction.Ignore);
            allItems.POSOrderItem.Merge(orderItemDT, false, MissingSchemaAction.Ignore);
            allItems.CancelledOrderItem.Merge(cancelItemDT, false, MissingSchemaAction.Ignore);
            allItems.IssuedCreditNoteList.Merge(issuedCNDT, false, MissingSchemaAction.Ignore);
            
            return allItems;

        }

        public DataSet GetPOSOrderItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Plain read of order lines. GetPOSOrderItemsWithNetOrderValue reads the same view but
            // also adds a computed net value column.
            return GetDataSet("v_POSOrderItem",
                                           columnsToFetch,
                                           criteria,
                                           sortOrder);
        }

        public DataSet GetPOSOrders(ColumnList columns, FilterCriteria criteria, SortOrder orders)
        {
            return GetDataSet("v_POSOrder",
                              columns,
                              criteria,
                              orders);
        }

        /// <summary>
        /// Sends the caller's SQL text as is to the GetDataSet overload that takes a query string.
        /// No view name, filter or sort order is added.
        /// </summary>
        public DataSet GetPOSOrders(string sqlText)
        {
            return GetDataSet(sqlText);
        }

        public POSOrderItemCollection.POSOrderItemDataTable GetPOSOrderItemsWithNetOrderValue(ColumnList columns, FilterCriteria criteria, SortOrder orders)
        {
            // A new typed table is filled on each call. The computed column lives only in this
            // table, not in the database.
            POSOrderItemCollection.POSOrderItemDataTable orderItemDT
                                    = new POSOrderItemCollection.POSOrderItemDataTable();

            //Set the Expression for NetOrderValue Coulmn and build typed Datatable
            orderItemDT.NetOrderValueColumn.Expression = "(Qty-DeliveredQty-CancelledQty) * Rate";
            // The expression is set before the rows are loaded, so every loaded row gets
            // NetOrderValue computed from its own values. For example, Qty 10, DeliveredQty 3,
            // CancelledQty 2 and Rate 5 give (10-3-2)*5 = 25.
            Utilities.BuildTypedDataTable(orderItemDT,
                                          GetDataSet("v_POSOrderItem",
                                                    columns,
                                                    criteria,
                                                    orders).Tables[0], true);

            return orderItemDT;
        }

        public DataSet GetCanceledPOSOrderItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Cancellation records come from v_POSOrderCancel. GetPOSOrderDetails loads the same
            // view into its CancelledOrderItem table.
            return GetDataSet("v_POSOrderCancel",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }

        public DataSet GetIssuedCreditNotesSummary(ColumnList columnsToFetch,
                                                   FilterCriteria criteria,
                                                   SortOrder sortOrder)
        {
            // Queries v_BillCN exactly as GetIssuedCreditNotes does, so the two methods return the
            // same data for the same arguments.
            return GetDataSet("v_BillCN",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }

        public DataSet GetTerminalInfo(ColumnList columnsToFetch,
                                       FilterCriteria criteria,
                                       SortOrder sortOrder)
        {
            // Terminal rows from v_Terminal, filtered and sorted as the caller specifies.
            return GetDataSet("v_Terminal",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }

        public DataSet GetIssuedCreditNotes(ColumnList columnsToFetch,
                                            FilterCriteria criteria,
                                            SortOrder sortOrder)
        {
            // Same view and arguments as GetIssuedCreditNotesSummary.
            return GetDataSet("v_BillCN",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }

        public DataSet GetSettlementData(ColumnList columnsToFetch,
                                         FilterCriteria criteria,
                                         SortOrder sortOrder)
        {
            // Settlement rows are read from v_POSStlm.
            return GetDataSet("v_POSStlm",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }

        /// <summary>
        /// Method to saves a POSOrder.
        /// </summary>
        /// <returns>Id of the saved POSOrder.</returns>
        public int Save(int POSOrderId,
            string POSOrderNo,
            DateTime orderDate,
            string refDocNo,
            DateTime? refDocDate,
            string customerId,
            string remarks,
            bool homeDeliveryRequired,
            DateTime? dueDate,
            POSOrderStatus status,
            decimal minDeposit,
            string UDFString1,
            string UDFString2,
            string UDFString3,
            string UDFString4,
            string UDFString5,
            string UDFString6,
            string UDFString7,
            string UDFString8,
            string UDFString9,
            string UDFString10,
            int? UDFNUM01,
            int? UDFNUM02,
            int? UDFNUM03,
            int? UDFNUM04,
            int? UDFNUM05,
            DateTime? UDFDATE01,
            DateTime? UDFDATE02,
            DateTime? UDFDATE03,
            DateTime? UDFDATE04,
            DateTime? UDFDATE05,
            DataTable POSOrderItem,
            DataTable CancelledOrderItem,
            DateTime CreatedOn,
            int CreatedById,
            int modifiedBy,
            DateTime modifiedOn,
            long dataVersion,
            int docSchemeId,
            int terminalId)
        {
            #region - Save POS Order Master -

            // The status code stays an empty string for any POSOrderStatus other than the four
            // values mapped below.
            string strStatus = string.Empty;
            int newPOSOrderId = 0;
            string sqlCommand;
            DbCommand dbCommand;

            // Maps the enum to the single-letter code stored in the database: New is N, Cancelled
            // is C, Closed is P and Inactive is I. The insert procedure and the status update
            // further down both send this code.
            if (status == POSOrderStatus.New)
                strStatus = "N";
            else if (status == POSOrderStatus.Cancelled)
                strStatus = "C";
            else if (status == POSOrderStatus.Closed)
                strStatus = "P";
            else if (status == POSOrderStatus.Inactive)
                strStatus = "I";

            //If the order is a newly created one add the creator details

            if (POSOrderId > 0)
            {
                // A positive POSOrderId selects the update path through spPOSOrderUpd. This path
                // sends only the editable header fields, the UDF values, the caller's DataVersion
                // and the modifier details. Order number, order date, customer, status, minimum
                // deposit, terminal and doc scheme are not sent here.
                sqlCommand = "spPOSOrderUpd";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "PosOrderId", DbType.Int32, POSOrderId);
                POSDB.AddInParameter(dbCommand, "RefDocNo", DbType.String, refDocNo);
                POSDB.AddInParameter(dbCommand, "RefDocDt", DbType.Date, refDocDate);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
                // The bool is sent as 1 or 0 in an Int32 parameter. The insert path does the same.
                POSDB.AddInParameter(dbCommand, "HomeDeliveryRequired", DbType.Int32, homeDeliveryRequired ? 1 : 0);
                POSDB.AddInParameter(dbCommand, "DueDate", DbType.Date, dueDate);              
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
                POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(dbCommand, "LastModifiedBy", DbType.Int32, modifiedBy);
                // UDF strings go through CLRToDBValueConverter.ConvertString before binding, while
                // the nullable UDF numbers and dates below are passed unchanged.
                POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString1));
                POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString2));
                POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString3));
                POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString4));
                POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString5));
                POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString6));
                POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString7));
                POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString8));
                POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString9));
                POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString10));
                POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, UDFNUM01);
                POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, UDFNUM02);
                POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, UDFNUM03);
                POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, UDFNUM04);
                POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, UDFNUM05);
                POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, UDFDATE01);
                POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, UDFDATE02);
                POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, UDFDATE03);
                POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, UDFDATE04);
                POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, UDFDATE05);
            }
            else
            {
                // A zero or negative POSOrderId selects the insert path through spPOSOrderIns.
                // This path sends the full header, including the mapped status code, creator
                // details, minimum deposit, terminal and doc scheme.
                sqlCommand = "spPOSOrderIns";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "OrderNo", DbType.String, POSOrderNo);
                POSDB.AddInParameter(dbCommand, "OrderDate", DbType.Date, orderDate);
                POSDB.AddInParameter(dbCommand, "RefDocNo", DbType.String, refDocNo);
                POSDB.AddInParameter(dbCommand, "RefDocDt", DbType.Date, refDocDate);
                POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, customerId);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
                POSDB.AddInParameter(dbCommand, "HomeDeliveryRequired", DbType.Int32, homeDeliveryRequired ? 1 : 0);
                POSDB.AddInParameter(dbCommand, "DueDate", DbType.Date, dueDate);
                POSDB.AddInParameter(dbCommand, "Status", DbType.String, strStatus);
                POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, CreatedOn);
                POSDB.AddInParameter(dbCommand, "CreatedBy", DbType.Int32, CreatedById);
                POSDB.AddInParameter(dbCommand, "MinDeposit", DbType.Decimal, minDeposit);
                POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString1));
                POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString2));
                POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString3));
                POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString4));
                POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString5));
                POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString6));
                POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString7));
                POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString8));
                POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString9));
                POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(UDFString10));
                POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, UDFNUM01);
                POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, UDFNUM02);
                POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, UDFNUM03);
                POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, UDFNUM04);
                POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, UDFNUM05);
                POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, UDFDATE01);
                POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, UDFDATE02);
                POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, UDFDATE03);
                POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, UDFDATE04);
                POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, UDFDATE05);
                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
                // docSchemeId is an int but is bound with DbType.String.
                POSDB.AddInParameter(dbCommand, "DocSchemeId", DbType.String, docSchemeId);
            

                // The NewId output parameter carries the id assigned by the procedure. After
                // execution it is read with Int32.Parse on its string form, so a null output value
                // would make that parse throw a FormatException.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            }

           
            //execute the save or update operation for orders
            POSDB.ExecuteNonQuery(dbCommand);


            //Get the PosOrderId
            if (POSOrderId > 0)
                newPOSOrderId = POSOrderId;
            else
                newPOSOrderId = Int32.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

                #endregion

            #region - Save Order Items -


            // Every row of POSOrderItem is sent, whatever its RowState. The choice between update
            // and insert follows the header id, not the row. On an existing order each row
            // therefore goes to spPOSOrderItemUpd and must carry a valid POSOrderItemId.
            foreach (DataRow row in POSOrderItem.Rows)
            {
                if (POSOrderId > 0)
                {
                    sqlCommand = "spPOSOrderItemUpd";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    // The update changes only salesperson, remarks and due date. Quantity, rate
                    // and item are not sent on this path.
                    POSDB.AddInParameter(dbCommand, "POSOrderItemId", DbType.Int32, row["POSOrderItemId"]);
                    POSDB.AddInParameter(dbCommand, "SalespersonId", DbType.Int32, row["SalespersonId"]);
                    // The row's Remarks column is bound to the procedure parameter named
                    // ItemRemarks.
                    POSDB.AddInParameter(dbCommand, "ItemRemarks", DbType.String, row["Remarks"]);
                    POSDB.AddInParameter(dbCommand, "DueDate", DbType.DateTime, row["DueDate"]);
                }
                else
                {
                    sqlCommand = "spPOSOrderItemIns";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    // New lines are attached to the header id obtained from NewId above, which is
                    // why the header must be written before the items.
                    POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, newPOSOrderId);
                    POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, row["ItemId"]);
                    POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, row["Qty"]);
                    POSDB.AddInParameter(dbCommand, "Rate", DbType.Decimal, row["Rate"]);
                    POSDB.AddInParameter(dbCommand, "DueDate", DbType.DateTime, row["DueDate"]);
                    POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, row["Remarks"]);
                    POSDB.AddInParameter(dbCommand, "SalespersonId", DbType.Int32, row["SalespersonId"]);

                    POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 11);
                }

                // Each item is executed as its own command, one call per row.
                POSDB.ExecuteNonQuery(dbCommand);
            }

            #endregion

            #region - Save Canceled Pos Order Items -

            // Cancellations, quantity adjustments and the status update run only when an existing
            // order is saved. For a new order CancelledOrderItem is not read, and the status is
            // the one passed to spPOSOrderIns.
            if (POSOrderId > 0)
            {
                // The date is read once, so every cancellation written in this call gets the same
                // CancelledOn value.
                DateTime currentDate = VeldeBex.AppContext.CurrentDate;

                // Only rows whose Saved column equals 0 are written, and the table must have a
                // Saved column for Select to work. Nothing in this method changes Saved, so the
                // caller's flags decide which rows count as already written.
                foreach (DataRow row in CancelledOrderItem.Select("Saved = 0"))
                {
                    sqlCommand = "spPOSOrderCancelIns";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, newPOSOrderId);
                    POSDB.AddInParameter(dbCommand, "POSOrderItemId", DbType.Int32, row["POSOrderItemId"]);
                    POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, row["ItemId"]);
                    POSDB.AddInParameter(dbCommand, "CancelQty", DbType.Decimal, row["CancelQty"]);
                    POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, row["Remarks"]);
                    // The user recorded as having cancelled is the modifiedBy argument.
                    POSDB.AddInParameter(dbCommand, "CancelledBy", DbType.Int32, modifiedBy);
                    POSDB.AddInParameter(dbCommand, "CancelledOn", DbType.DateTime, currentDate);
                    POSDB.AddInParameter(dbCommand, "Reason", DbType.String, row["Reason"]);

                    POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 11);

                    POSDB.ExecuteNonQuery(dbCommand);

                    // Both values are converted with a default of 0 when the cell is null or
                    // DBNull, then bound to the direct UPDATE below.
                    decimal canceledQty = VeldeBex.DBValueToCLRConverter.ToDecimal(row["CancelQty"], 0.00m);

                    int POSOrderItemid = VeldeBex.DBValueToCLRConverter.ToInt(row["POSOrderItemId"], 0);

                    // isnull treats a missing cancelled quantity as 0 before adding. For example,
                    // null plus 2 stores 2, and 3 plus 2 stores 5. Running this again for the same
                    // row adds the quantity a second time.
                    sqlCommand = "UPDATE POSOrderItem SET Cancelledqty = isnull(Cancelledqty,0) + @CancelQty WHERE Id = @POSOrderItemId";
                    dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "CancelQty", DbType.Decimal, canceledQty);
                    POSDB.AddInParameter(dbCommand, "POSOrderItemId", DbType.Int32, POSOrderItemid);

                    //Execute
                    POSDB.ExecuteNonQuery(dbCommand);

                }

                // Reads the order's current DataVersion from v_POSOrder after the writes above,
                // with the filter built by concatenating the id. If a row is found, its value
                // replaces the caller's dataVersion. If none is found, the caller's value is kept.
                DataSet orderRowVersion = GetPOSOrders(new ColumnList(new string[] { "DataVersion" }),
                                                       new FilterCriteria("POSOrderId = " + newPOSOrderId), null);
                //Update data version
                if (orderRowVersion.Tables[0].Rows.Count > 0)
                    dataVersion = VeldeBex.DBValueToCLRConverter.ToInt64(orderRowVersion.Tables[0].Rows[0]["DataVersion"], 0);

                // Status is written last, as a separate call after the header and item changes,
                // with the mapped code. An unmapped status sends an empty string.
                sqlCommand = "spPOSOrderStatusUpd";
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "POSOrderId", DbType.Int32, newPOSOrderId);
                POSDB.AddInParameter(dbCommand, "Status", DbType.String, strStatus);
                // DataVersion is bound as Decimal here, whereas the header update binds it as
                // Int64.
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Decimal, dataVersion);
                POSDB.ExecuteNonQuery(dbCommand);
            }

            #endregion

            // Returns the caller's id when an existing order was updated, or the NewId from
            // spPOSOrderIns when a new order was inserted.
            return newPOSOrderId;
        }

        public void CancelOrder(int orderId)
        {
        }

        /// <summary>
        /// Computes a customer's outstanding balance as unadjusted debit notes minus credit notes
        /// net of their CNR adjustments. For example, debit notes of 500 and credit notes of 300
        /// with 100 adjusted give 500 - (300 - 100) = 300.
        /// </summary>
        public decimal GetCustomerBalance(string customerId)
        {
            decimal ret = 0;
            // Both derived tables are aggregates without GROUP BY, so each always yields exactly
            // one row and the cross join yields one row. isnull turns an empty SUM into 0, so a
            // customer with no documents gets 0.
            string sqlCommand = "select isnull(d.DNAmount - c.CNAmount, 0) UnadjustedAmount " +
                                "from " +
                                    "(select isnull(SUM(Amount),0)DNAmount from POSBillDN where IsAdjusted = 0 and CustomerId = @CustomerId) d," +
                                    "(select (isnull(SUM(Amount),0) - isnull(SUM(CNRAdjAmount),0)) CNAmount from POSBillCN where  CustomerId = @CustomerId) c";

            // The query uses @CustomerId twice and binds it once; both uses take the same value.
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, customerId);

            DataSet customerBalance = POSDB.ExecuteDataSet(dbCommand);

            // Rows[0] is read without a row check, which relies on the single-row result described
            // above. A database null converts to 0.
            if (customerBalance.Tables.Count > 0)
                ret = VeldeBex.DBValueToCLRConverter.ToDecimal(customerBalance.Tables[0].Rows[0]["UnadjustedAmount"], 0.00m);

            return ret;
        }

        /// <summary>
        /// Returns, for one order, the quantity still pending, its value and the credit note
        /// deposit not yet adjusted. For example, an item with Qty 10, delivered 4, cancelled 1 and
        /// Rate 20 gives a pending quantity of 5 and a value of 100.
        /// </summary>
        public DataSet GetPendingOrderValues(int posOrderId)
        {
            string sqlCommand = string.Empty;

            // The order id is concatenated into the SQL text. The LEFT OUTER JOIN plus IsNull
            // gives a PendingDeposit of 0 when the order has no credit notes. Because the item
            // subquery uses GROUP BY, an order with no item rows returns no row at all.
            sqlCommand = @"SELECT ord.POSOrderId,
                              ord.PendingOrdQty,
                              ord.PendingOrderValue,
                              IsNull(cn.PendingCNAmt, 0) PendingDeposit
                       FROM (SELECT POSOrderId,
                                    SUM(isnull(qty,0) - ISNULL(deliveredqty,0) - isnull(CancelledQty,0)) PendingOrdQty,
                                    SUM((isnull(qty,0) - ISNULL(deliveredqty,0) - isnull(CancelledQty,0)) * Rate) PendingOrderValue
                             FROM   POSOrderItem
                             WHERE  POSOrderId = " + posOrderId + @"
                             GROUP BY POSOrderId     
                            ) ord LEFT OUTER JOIN 
                            (SELECT POSOrderId,
                                    SUM(ISNULL(amount,0) - ISNULL(CNRAdjAmount,0)) PendingCNAmt
                             FROM   POSBillCN
                             WHERE  POSOrderId = " + posOrderId + @"
                             GROUP BY POSOrderId) cn ON ord.POSOrderId = cn.POSOrderId     
                       ";

            // Uses the GetDataSet overload that runs raw SQL text, the same one used by
            // GetPOSOrders(string).
            return GetDataSet(sqlCommand);

        }

        /// <summary>
        /// Sums delivered quantity times rate over the order's items, treating null quantity or
        /// rate as 0. For example, 4 delivered at 20 plus 1 delivered at 50 gives 130.
        /// </summary>
        public decimal GetDeliveredAmount(int POSOrderId)
        {
            decimal ret = 0;
            string sqlCommand = "select sum(IsNull(deliveredqty, 0) * IsNull(Rate,0)) as DeliveredAmt" +
                                " from POSOrderItem where POSOrderId = " + POSOrderId;


            // An aggregate without GROUP BY always returns one row. When the order has no items,
            // SUM is NULL and the converter below turns it into 0.
            DataSet dsDeliveredAmt = GetDataSet(sqlCommand);

            if (dsDeliveredAmt.Tables.Count > 0)
                ret = VeldeBex.DBValueToCLRConverter.ToDecimal(dsDeliveredAmt.Tables[0].Rows[0]["DeliveredAmt"], 0.00m);

            return ret;

        }


        /// <summary>
        /// Returns every column of each MOP row whose Type is CNI and whose IsExtinct is 0. An
        /// empty table means no such row exists.
        /// </summary>
        public DataSet IsCNIMOPExists()
        {
            string sqlCommand = "select * from MOP where Type = 'CNI' and IsExtinct = 0";

            return GetDataSet(sqlCommand);
        }




        public DataSet GetAvailableDocSchemes(ColumnList columnsToFetch,
            FilterCriteria criteria,
            SortOrder sortOrder)
        {
            // Document scheme rows from v_DocScheme. Save binds the chosen scheme id as
            // DocSchemeId when inserting an order.
            return GetDataSet("v_DocScheme",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }


        public DataSet GetUDFInfo(ColumnList columnsToFetch,
                                  FilterCriteria criteria,
                                  SortOrder sortOrder)
        {
            // UDF configuration rows from v_UDFConfigDetail. These use the same generic view read
            // as the other list methods.
            return GetDataSet("v_UDFConfigDetail",
                              columnsToFetch,
                              criteria,
                              sortOrder);
        }
    }
}
