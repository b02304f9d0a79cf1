/*
 * Gives the invoice screen typed access to columns and row fields on nested typed DataTables and
 * rows, creating each column on demand. Every column property and row accessor goes through
 * UIColumn, which looks the column up by name and adds it with a fallback type only when the table
 * lacks it, so merely reading a property can change the table's schema. Row getters return a type
 * default (0 or the empty string) for DBNull and convert the stored value otherwise, and setters
 * write through the same column. POSBillSearch.BillDetailRow reuses the helper, so both classes
 * follow one rule for how missing columns appear.
 */
using System;
using System.Data;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// The columns and row fields of the bill tables that the invoice screen (104) reads and
    /// no other piece declares. A column is taken from the table when its data brought it, else
    /// added with the type the screen reads it as.
    /// </summary>
    public partial class POSBillItemCollection
    {
        /// <summary>
        /// Returns the table's column of that name if present, otherwise adds one of the given type
        /// and returns it. The type is used only when adding, so a column that arrived with the
        /// data keeps its own type: if CNDate was loaded as a string column, CNDateColumn returns
        /// that string column, not a DateTime one.
        /// </summary>
        internal static DataColumn UIColumn(DataTable table, string name, Type type)
        {
            // The name indexer returns null for an unknown name instead of throwing, which is what
            // lets the null check below decide whether to add.
            DataColumn column = table.Columns[name];
            // The add happens only on first use for each table instance; later calls find the
            // column and return it. Rows already in the table hold DBNull in the new column, so
            // the row getters below report defaults for them.
            return column ?? table.Columns.Add(name, type);
        }

        public partial class CreditNotesDataTable
        {
            /// <summary>
            /// Each column property is a getter with a side effect: the first read adds the column,
            /// so binding or sorting by it works even when the loaded data did not include it.
            /// Repeated reads return the same DataColumn object.
            /// </summary>
            public DataColumn AmountColumn { get { return UIColumn(this, "Amount", typeof(decimal)); } }
            public DataColumn CNDateColumn { get { return UIColumn(this, "CNDate", typeof(DateTime)); } }
            public DataColumn CNIBillTypeColumn { get { return UIColumn(this, "CNIBillType", typeof(string)); } }
            public DataColumn CNIBillTypeDisplayColumn { get { return UIColumn(this, "CNIBillTypeDisplay", typeof(string)); } }
            public DataColumn CNIPOSBillIdColumn { get { return UIColumn(this, "CNIPOSBillId", typeof(int)); } }
            public DataColumn CNIPOSBillNoColumn { get { return UIColumn(this, "CNIPOSBillNo", typeof(string)); } }
            public DataColumn CNNoColumn { get { return UIColumn(this, "CNNo", typeof(string)); } }
            public DataColumn CNRDateColumn { get { return UIColumn(this, "CNRDate", typeof(DateTime)); } }
            public DataColumn CNRPOSBillIdColumn { get { return UIColumn(this, "CNRPOSBillId", typeof(int)); } }
            public DataColumn CustomerIdColumn { get { return UIColumn(this, "CustomerId", typeof(string)); } }
            public DataColumn CustomerNameColumn { get { return UIColumn(this, "CustomerName", typeof(string)); } }
            public DataColumn IsReceivedColumn { get { return UIColumn(this, "IsReceived", typeof(bool)); } }
            public DataColumn POSBillCNIdColumn { get { return UIColumn(this, "POSBillCNId", typeof(int)); } }
            public DataColumn RemarksColumn { get { return UIColumn(this, "Remarks", typeof(string)); } }
        }

        public partial class DebitNotesDataTable
        {
            /// <summary>
            /// Shares names such as Amount and Remarks with CreditNotesDataTable, but each table
            /// gets its own column instance because UIColumn works per table.
            /// </summary>
            public DataColumn AmountColumn { get { return UIColumn(this, "Amount", typeof(decimal)); } }
            public DataColumn CustomerIdColumn { get { return UIColumn(this, "CustomerId", typeof(string)); } }
            public DataColumn CustomerNameColumn { get { return UIColumn(this, "CustomerName", typeof(string)); } }
            public DataColumn DNABillIdColumn { get { return UIColumn(this, "DNABillId", typeof(int)); } }
            public DataColumn DNABillTypeColumn { get { return UIColumn(this, "DNABillType", typeof(string)); } }
            public DataColumn DNADateColumn { get { return UIColumn(this, "DNADate", typeof(DateTime)); } }
            public DataColumn DNDateColumn { get { return UIColumn(this, "DNDate", typeof(DateTime)); } }
            public DataColumn DNIBillIdColumn { get { return UIColumn(this, "DNIBillId", typeof(int)); } }
            public DataColumn DNIBillNoColumn { get { return UIColumn(this, "DNIBillNo", typeof(string)); } }
            public DataColumn DNIBillTypeColumn { get { return UIColumn(this, "DNIBillType", typeof(string)); } }
            public DataColumn DNIBillTypeDisplayColumn { get { return UIColumn(this, "DNIBillTypeDisplay", typeof(string)); } }
            public DataColumn DNNoColumn { get { return UIColumn(this, "DNNo", typeof(string)); } }
            public DataColumn IsAdjustedColumn { get { return UIColumn(this, "IsAdjusted", typeof(bool)); } }
            public DataColumn POSBillDNIdColumn { get { return UIColumn(this, "POSBillDNId", typeof(int)); } }
            public DataColumn RemarksColumn { get { return UIColumn(this, "Remarks", typeof(string)); } }
        }

        public partial class POSBillHoldDataTable
        {
            public DataColumn CustomerNameColumn { get { return UIColumn(this, "CustomerName", typeof(string)); } }
            public DataColumn HeldBillDateColumn { get { return UIColumn(this, "HeldBillDate", typeof(DateTime)); } }
            public DataColumn HoldByColumn { get { return UIColumn(this, "HoldBy", typeof(string)); } }
            public DataColumn NetPayableColumn { get { return UIColumn(this, "NetPayable", typeof(decimal)); } }
            public DataColumn POSBillHoldIdColumn { get { return UIColumn(this, "POSBillHoldId", typeof(int)); } }
            public DataColumn TerminalNameColumn { get { return UIColumn(this, "TerminalName", typeof(string)); } }
        }

        public partial class RedemptionTokensDataTable
        {
            public DataColumn CardNoColumn { get { return UIColumn(this, "CardNo", typeof(string)); } }
            public DataColumn LPRedemptionTokenIdColumn { get { return UIColumn(this, "LPRedemptionTokenId", typeof(int)); } }
            public DataColumn RedeemOnColumn { get { return UIColumn(this, "RedeemOn", typeof(DateTime)); } }
            public DataColumn RedeemPointColumn { get { return UIColumn(this, "RedeemPoint", typeof(decimal)); } }
            public DataColumn RewardAmountColumn { get { return UIColumn(this, "RewardAmount", typeof(decimal)); } }
            public DataColumn TokenNoColumn { get { return UIColumn(this, "TokenNo", typeof(string)); } }
        }

        public partial class BillSearchListDataTable
        {
            /// <summary>
            /// BillDate and BillTime both fall back to DateTime, so an added BillTime column holds
            /// a full date and time value, not a separate time type.
            /// </summary>
            public DataColumn BillDateColumn { get { return UIColumn(this, "BillDate", typeof(DateTime)); } }
            public DataColumn BillNoColumn { get { return UIColumn(this, "BillNo", typeof(string)); } }
            public DataColumn BillTimeColumn { get { return UIColumn(this, "BillTime", typeof(DateTime)); } }
            public DataColumn NetAmtColumn { get { return UIColumn(this, "NetAmt", typeof(decimal)); } }
            public DataColumn POSBillIdColumn { get { return UIColumn(this, "POSBillId", typeof(int)); } }
            /// <summary>
            /// Selection falls back to bool so a checkbox column can appear on search results that
            /// came without one; rows already present start as DBNull, not false.
            /// </summary>
            public DataColumn SelectionColumn { get { return UIColumn(this, "Selection", typeof(bool)); } }
            /// <summary>
            /// Unlike the properties, this reads Columns directly and does not create the column,
            /// so it must already be in the table. Setting the key also needs the existing rows to
            /// hold unique, non-null values in that column, or the assignment throws.
            /// </summary>
            public void SetPrimaryKey(string columnName) { PrimaryKey = new DataColumn[] { Columns[columnName] }; }
            public DataColumn TerminalNameColumn { get { return UIColumn(this, "TerminalName", typeof(string)); } }
        }

        public partial class ReturnItemsDataTable
        {
            public DataColumn BarCodeColumn { get { return UIColumn(this, "BarCode", typeof(string)); } }
            public DataColumn ESPColumn { get { return UIColumn(this, "ESP", typeof(decimal)); } }
            public DataColumn ItemIdColumn { get { return UIColumn(this, "ItemId", typeof(string)); } }
            public DataColumn ItemNameColumn { get { return UIColumn(this, "ItemName", typeof(string)); } }
            public DataColumn POSBillItemIdColumn { get { return UIColumn(this, "POSBillItemId", typeof(int)); } }
            public DataColumn POSReturnBehaviorColumn { get { return UIColumn(this, "POSReturnBehavior", typeof(string)); } }
            public DataColumn QtyColumn { get { return UIColumn(this, "Qty", typeof(decimal)); } }
            public DataColumn RemarksColumn { get { return UIColumn(this, "Remarks", typeof(string)); } }
        }

        public partial class SalesHistoryDataTable
        {
            public DataColumn BillDateColumn { get { return UIColumn(this, "BillDate", typeof(DateTime)); } }
            public DataColumn BillNoColumn { get { return UIColumn(this, "BillNo", typeof(string)); } }
            public DataColumn CustomerIdColumn { get { return UIColumn(this, "CustomerId", typeof(string)); } }
            public DataColumn NetPayableColumn { get { return UIColumn(this, "NetPayable", typeof(decimal)); } }
            public DataColumn POSBillIdColumn { get { return UIColumn(this, "POSBillId", typeof(int)); } }
        }

        public partial class DiscountsDataTable
        {
            public DataColumn BasisDisplayColumn { get { return UIColumn(this, "BasisDisplay", typeof(string)); } }
            public DataColumn DiscountIdColumn { get { return UIColumn(this, "DiscountId", typeof(int)); } }
            public DataColumn DiscountNameColumn { get { return UIColumn(this, "DiscountName", typeof(string)); } }
            public DataColumn FactorColumn { get { return UIColumn(this, "Factor", typeof(decimal)); } }
        }

        public partial class POSBillMOPDenoDataTable
        {
            /// <summary>
            /// These three ids fall back to int; a deno row is tied to its bill, session and
            /// settlement only by these values, as no relation is set up here.
            /// </summary>
            public DataColumn POSBillIdColumn { get { return UIColumn(this, "POSBillId", typeof(int)); } }
            public DataColumn POSSessionIdColumn { get { return UIColumn(this, "POSSessionId", typeof(int)); } }
            public DataColumn POSSettlementIdColumn { get { return UIColumn(this, "POSSettlementId", typeof(int)); } }
        }

        public partial class SalespersonsDataTable
        {
            public DataColumn SalesPersonIdColumn { get { return UIColumn(this, "SalesPersonId", typeof(string)); } }
            public DataColumn SalesPersonNameColumn { get { return UIColumn(this, "SalesPersonName", typeof(string)); } }
            public DataColumn SpNoColumn { get { return UIColumn(this, "SpNo", typeof(string)); } }
        }

        public partial class POSBillMOPsDataTable
        {
            /// <summary>
            /// The wallet fields all fall back to string, so a mobile number or OTP code keeps any
            /// leading zeros when this code adds the column.
            /// </summary>
            public DataColumn WLTMobileColumn { get { return UIColumn(this, "WLTMobile", typeof(string)); } }
            public DataColumn WLTOTPCodeColumn { get { return UIColumn(this, "WLTOTPCode", typeof(string)); } }
            public DataColumn WLTResponseColumn { get { return UIColumn(this, "WLTResponse", typeof(string)); } }
            public DataColumn WalletRefNumberColumn { get { return UIColumn(this, "WalletRefNumber", typeof(string)); } }
        }

        public partial class VoidBillSearchListDataTable
        {
            /// <summary>
            /// Same as BillSearchListDataTable.SetPrimaryKey, but this table gets no column
            /// properties here, so the key column can only come from the table's own data.
            /// </summary>
            public void SetPrimaryKey(string columnName) { PrimaryKey = new DataColumn[] { Columns[columnName] }; }
        }

        public partial class POSOrderItemsRow
        {
            /// <summary>
            /// Row properties resolve the column through Table on every get and set, so the first
            /// access from any row adds the column to the whole table.
            /// </summary>
            public decimal AvailableQty
            {
                // DBNull reads as 0, so a row whose AvailableQty was never set looks the same as
                // one set to 0. Convert.ToDecimal also accepts a column that arrived as another
                // type, such as a numeric string, but throws for text that is not a number.
                get { DataColumn column = UIColumn(Table, "AvailableQty", typeof(decimal)); return IsNull(column) ? default(decimal) : Convert.ToDecimal(this[column]); }
                // Writes go through the DataRow indexer; if the column came with the data as a
                // different type, the row converts the value to it or throws when it cannot.
                set { this[UIColumn(Table, "AvailableQty", typeof(decimal))] = value; }
            }
            public string Barcode
            {
                // Text fields read as the empty string when DBNull, so to callers a missing
                // barcode and an empty one look the same.
                get { DataColumn column = UIColumn(Table, "Barcode", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[UIColumn(Table, "Barcode", typeof(string))] = value; }
            }
            public decimal PendingQty
            {
                get { DataColumn column = UIColumn(Table, "PendingQty", typeof(decimal)); return IsNull(column) ? default(decimal) : Convert.ToDecimal(this[column]); }
                set { this[UIColumn(Table, "PendingQty", typeof(decimal))] = value; }
            }
            public decimal TaggedQty
            {
                get { DataColumn column = UIColumn(Table, "TaggedQty", typeof(decimal)); return IsNull(column) ? default(decimal) : Convert.ToDecimal(this[column]); }
                set { this[UIColumn(Table, "TaggedQty", typeof(decimal))] = value; }
            }
        }

        public partial class DeliverySlipListRow
        {
            public string CustomerId
            {
                get { DataColumn column = UIColumn(Table, "CustomerId", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[UIColumn(Table, "CustomerId", typeof(string))] = value; }
            }
            public string Remarks
            {
                get { DataColumn column = UIColumn(Table, "Remarks", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[UIColumn(Table, "Remarks", typeof(string))] = value; }
            }
            /// <summary>
            /// StockPointId falls back to int and reads 0 for DBNull; if the stored column is
            /// decimal, Convert.ToInt32 rounds rather than truncates, so 3.5 reads as 4.
            /// </summary>
            public int StockPointId
            {
                get { DataColumn column = UIColumn(Table, "StockPointId", typeof(int)); return IsNull(column) ? default(int) : Convert.ToInt32(this[column]); }
                set { this[UIColumn(Table, "StockPointId", typeof(int))] = value; }
            }
            public string StockPointName
            {
                get { DataColumn column = UIColumn(Table, "StockPointName", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[UIColumn(Table, "StockPointName", typeof(string))] = value; }
            }
        }

        public partial class SalespersonsRow
        {
            /// <summary>
            /// Uses the same SpNo column as SalespersonsDataTable.SpNoColumn; whichever is touched
            /// first adds it, and the other then finds it.
            /// </summary>
            public string SpNo
            {
                get { DataColumn column = UIColumn(Table, "SpNo", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[UIColumn(Table, "SpNo", typeof(string))] = value; }
            }
        }

        public partial class POSBillDeliverySlipsRow
        {
            /// <summary>
            /// Kept as an int flag rather than bool, with DBNull reading as 0.
            /// </summary>
            public int IsDiscountChangeableAtPOS
            {
                get { DataColumn column = UIColumn(Table, "IsDiscountChangeableAtPOS", typeof(int)); return IsNull(column) ? default(int) : Convert.ToInt32(this[column]); }
                set { this[UIColumn(Table, "IsDiscountChangeableAtPOS", typeof(int))] = value; }
            }
            /// <summary>
            /// Stores DBNull, after which the getter returns 0, so a caller that must tell unset
            /// from 0 has to check the row's IsNull on the column itself.
            /// </summary>
            public void SetIsDiscountChangeableAtPOSNull() { this[UIColumn(Table, "IsDiscountChangeableAtPOS", typeof(int))] = Convert.DBNull; }
        }
    }

    public partial class POSBillSearch
    {
        public partial class BillDetailRow
        {
            /// <summary>
            /// BillDetailRow has no column helper of its own, so it calls POSBillItemCollection's
            /// internal UIColumn; every field here falls back to string, ids included.
            /// </summary>
            public string BARCODE
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "BARCODE", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "BARCODE", typeof(string))] = value; }
            }
            public string DELIVERYSLIPID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "DELIVERYSLIPID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "DELIVERYSLIPID", typeof(string))] = value; }
            }
            /// <summary>
            /// This check also adds DELIVERYSLIPID when absent, so on a table loaded without it the
            /// result is true for every row.
            /// </summary>
            public bool IsDELIVERYSLIPIDNull() { return IsNull(POSBillItemCollection.UIColumn(Table, "DELIVERYSLIPID", typeof(string))); }
            public string DELIVERYSLIPITEMID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "DELIVERYSLIPITEMID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "DELIVERYSLIPITEMID", typeof(string))] = value; }
            }
            public string ITEMNAME
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "ITEMNAME", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "ITEMNAME", typeof(string))] = value; }
            }
            public string LPDISCOUNTBENEFITID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "LPDISCOUNTBENEFITID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "LPDISCOUNTBENEFITID", typeof(string))] = value; }
            }
            public bool IsLPDISCOUNTBENEFITIDNull() { return IsNull(POSBillItemCollection.UIColumn(Table, "LPDISCOUNTBENEFITID", typeof(string))); }
            /// <summary>
            /// POSBILLID is read as text whatever its stored type; Convert.ToString turns a stored
            /// 42 into "42", and a caller needing a number must parse it.
            /// </summary>
            public string POSBILLID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "POSBILLID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "POSBILLID", typeof(string))] = value; }
            }
            public string POSORDERID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "POSORDERID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "POSORDERID", typeof(string))] = value; }
            }
            public bool IsPOSORDERIDNull() { return IsNull(POSBillItemCollection.UIColumn(Table, "POSORDERID", typeof(string))); }
            public string POSORDERITEMID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "POSORDERITEMID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "POSORDERITEMID", typeof(string))] = value; }
            }
            public string POSSESSIONID
            {
                get { DataColumn column = POSBillItemCollection.UIColumn(Table, "POSSESSIONID", typeof(string)); return IsNull(column) ? string.Empty : Convert.ToString(this[column]); }
                set { this[POSBillItemCollection.UIColumn(Table, "POSSESSIONID", typeof(string))] = value; }
            }
        }
    }
}
