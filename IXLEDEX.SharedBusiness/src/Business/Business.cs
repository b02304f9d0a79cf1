/*
 * Supplies point-of-sale order and order-item data to a lookup form, and holds API settings in a
 * simple settings object. Each reader's constructor stores its filter value and creates its own
 * SharedDataAccess. The parameterless GetData delegates to GetData(false). GetData builds a column
 * list, a filter and a sort order, fetches a DataSet, and then tags columns in its first table
 * with caption, visibility and width properties through Utilities.AddColumnProperty. The form
 * reads its size and title from the reader's properties.
 */
using System;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex;
using VeldeBex.Core;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.EnterpriseLibrary.Data;
using SortOrder = VeldeBex.Core.SortOrder;
namespace IXLEDEX.SharedBusiness.Business
{
    public class POSOrderLookupReader : ILookupReader
    {
        /// <summary>
        /// Each reader creates its own data access instance in the constructor.
        /// </summary>
        private SharedDataAccess _DAL;
        /// <summary>
        /// A null or empty value disables the customer filter in GetData, so orders for all
        /// customers are listed.
        /// </summary>
        private string _customerId;
        public POSOrderLookupReader(string customerId)
        {
            _DAL = new SharedDataAccess();
            _customerId = customerId;
        }

        #region ILookupReader Members

        public int LookupFormHeight
        {
            get { return 330; }
        }

        public int LookupFormWidth
        {
            get { return 350; }

        }

        public string DisplayName
        {
            get { return "POS Order Lookup"; }
        }

        /// <summary>
        /// Delegates to GetData(false), so no Selected column is added.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Lists orders whose Status is P or I, with the highest POSOrderId first.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();
            // Single quotes in the id are doubled so the id stays inside the SQL string literal;
            // for example, O'Hara becomes O''Hara.
            if (!string.IsNullOrEmpty(_customerId))
                ds = _DAL.GetPOSOrders(
                new ColumnList("POSOrderId", "OrderNo", "OrderDate", "CustomerId", "CustomerName"),
                new FilterCriteria("Status in ('P', 'I') and CustomerId ='" + _customerId.Replace("'", "''") + "'"),
                new SortOrder("POSOrderId desc"));

            else
                ds = _DAL.GetPOSOrders(
                new ColumnList("POSOrderId", "OrderNo", "OrderDate", "CustomerId", "CustomerName"),
                new FilterCriteria("Status in ('P', 'I')"),
                new SortOrder("POSOrderId desc"));

            // The Selected column lets the form mark rows; new rows default to false.
            if (withSelection)
            {
                //Create new column Selected of type bool
                DataColumn dcSelected =
                    new DataColumn("Selected", System.Type.GetType("System.Boolean"));
                dcSelected.DefaultValue = false;
                ds.Tables[0].Columns.Add(dcSelected);
                // Moving the column to ordinal 0 makes it the first column shown.
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);	// to put the column in position 0;
            }

            // Only the first table of the DataSet is decorated, so GetPOSOrders is expected to
            // return the orders in table 0.
            Utilities.AddColumnProperty(ds.Tables[0], "OrderNo", ExtendedColumnProperties.Caption, "Order no.");
            Utilities.AddColumnProperty(ds.Tables[0], "OrderDate", ExtendedColumnProperties.Caption, "Order Date");
            Utilities.AddColumnProperty(ds.Tables[0], "CustomerName", ExtendedColumnProperties.Caption, "Customer");

            // The id columns stay in the table so callers can read the chosen row's keys, but the
            // form hides them.
            Utilities.AddColumnProperty(ds.Tables[0], "POSOrderId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "CustomerId", ExtendedColumnProperties.Visible, false);

            // The three visible columns take 20, 20 and 60 percent, which adds up to 100.
            Utilities.AddColumnProperty(ds.Tables[0], "OrderNo", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "OrderDate", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "CustomerName", ExtendedColumnProperties.WidthInPercentage, 60);
            return ds;
        }
        #endregion
    }

    public class POSOrderItemLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        /// <summary>
        /// Keeps the order id whose items are listed.
        /// </summary>
        private int orderId;
        public POSOrderItemLookupReader(int POSOrderId)
        {
            _DAL = new SharedDataAccess();
            orderId = POSOrderId;
        }

        #region ILookupReader Members

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 550; }

        }

        public string DisplayName
        {
            get { return "Order Item Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Returns every item of one order, sorted by item name.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // orderId is an int, so it is formatted straight into the filter; for example, 42
            // gives "POSOrderId = 42".
            ds = _DAL.GetPOSOrderItems(
                new ColumnList("POSOrderItemId", "POSOrderId", "ItemId", "Barcode", "ItemName", "Qty", "DeliveredQty", "CancelledQty", "Remarks"),
                new FilterCriteria("POSOrderId = " + orderId),
                new SortOrder("ItemName"));

            Utilities.AddColumnProperty(ds.Tables[0], "ItemId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ds.Tables[0], "CancelledQty", ExtendedColumnProperties.Caption, "CancelledQty");

            Utilities.AddColumnProperty(ds.Tables[0], "POSOrderItemId", ExtendedColumnProperties.Visible, false);
            // Both keys are hidden from the form but remain available to the caller.
            Utilities.AddColumnProperty(ds.Tables[0], "POSOrderId", ExtendedColumnProperties.Visible, false);

            // Visibility is set explicitly for the displayed columns. Qty and DeliveredQty get no
            // properties here.
            Utilities.AddColumnProperty(ds.Tables[0], "ItemId", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "CancelledQty", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "Remarks", ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(ds.Tables[0], "ItemId", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(ds.Tables[0], "CancelledQty", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "Remarks", ExtendedColumnProperties.WidthInPercentage, 30);
            return ds;
        }
        #endregion
    }

    /// <summary>
    /// Holds an API URL, key and start date with no validation. EffectiveFrom is DateTime.MinValue
    /// until it is set.
    /// </summary>
    public class APIConfigSettings
    {
        private string _URL;
        private DateTime _effectiveFrom;
        private string _APIKey;

        public APIConfigSettings() { }

        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }

        public string APIKey
        {
            get { return _APIKey; }
            set { _APIKey = value; }
        }

        public DateTime EffectiveFrom
        {
            get { return _effectiveFrom; }
            set { _effectiveFrom = value; }
        }  
    }
}
