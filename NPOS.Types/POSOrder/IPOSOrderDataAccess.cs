/*
 * Declares the database calls behind a POS order. List and detail queries take a ColumnList,
 * FilterCriteria and SortOrder and return DataSets. GetPOSOrderDetails returns a typed
 * POSOrderItemCollection. Other calls look up balances and amounts, and a single Save writes the
 * header and item tables together. POSOrderInfo.Get resolves an implementation through Unity,
 * calls GetPOSOrders with only a filter, and reads the first row of the first table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.POSOrder
{
    /// <summary>
    /// Implemented by POSOrderDataAccess.
    /// </summary>
    public interface IPOSOrderDataAccess
    {
        DataSet GetPOSOrderList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        POSOrderItemCollection GetPOSOrderDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSOrderItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSOrders(ColumnList columns, FilterCriteria criteria, SortOrder orders);
        DataSet GetPOSOrders(string sqlText);
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetIssuedCreditNotes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Save takes every POSOrder header value, including all twenty UDF fields, the item and
        /// cancelled-item tables, and a long dataVersion matching the POSOrder table's DataVersion
        /// column; it returns an int.
        /// </summary>
        int Save(int POSOrderId, string POSOrderNo, DateTime orderDate, string refDocNo, DateTime? refDocDate, string customerId, string remarks, bool homeDeliveryRequired, DateTime? dueDate, POSOrderStatus status, decimal minDeposit, string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5, string UDFString6, string UDFString7, string UDFString8, string UDFString9, string UDFString10, int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05, DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05, DataTable POSOrderItem, DataTable CancelledOrderItem, DateTime CreatedOn, int CreatedById, int modifiedBy, DateTime modifiedOn, long dataVersion, int docSchemeId, int terminalId);
        decimal GetCustomerBalance(string customerId);
        DataSet GetPendingOrderValues(int posOrderId);
        decimal GetDeliveredAmount(int POSOrderId);
        DataSet IsCNIMOPExists();
        DataSet GetAvailableDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
    }
}
