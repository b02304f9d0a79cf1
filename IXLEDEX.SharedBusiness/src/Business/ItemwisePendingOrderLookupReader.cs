using System;
using System.Data;
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    public class ItemwisePendingOrderLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private string _customerId;

        #region Constructors

        public ItemwisePendingOrderLookupReader(string customerId) 
        {
            _DAL = new SharedDataAccess();
            _customerId = customerId;
        }
        
        #endregion

        #region ILookupReader Members

        public int LookupFormHeight
        {
            get { return 300; }
        }

        public int LookupFormWidth
        {
            get { return 400; }
        }

        public string DisplayName
        {
            get { return "POS Order Lookup"; }
        }

        /// <summary>
        /// Returns the list without a selection column.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // The customer id has its quotes doubled so it stays inside the SQL literal.
            if (!string.IsNullOrEmpty(_customerId))
                ds = _DAL.GetPOSOrders(new ColumnList("POSOrderId", "OrderNo", "OrderDate", "CustomerId", "CustomerName"),
                    new FilterCriteria("Status = 'P' and CustomerId ='" + _customerId.Replace("'", "''") + "'"),
                    new SortOrder("POSOrderId desc"));

            else
                ds = _DAL.GetPOSOrders(new ColumnList("POSOrderId", "OrderNo", "OrderDate", "CustomerId", "CustomerName"),
                    new FilterCriteria("Status in ('P', 'I')"),
                    new SortOrder("POSOrderId desc"));

            // The added Selected column is boolean and moved to position 0, ahead of the order
            // columns.
            if (withSelection)
            {
                DataColumn dc = new DataColumn("Selected", typeof(bool));
                dc.DefaultValue = 0;
                ds.Tables[0].Columns.Add(dc);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Both ids are hidden and the visible widths add up to 100 percent: 20 for number, 20
            // for date and 60 for customer.
            Utilities.AddColumnProperty(ds.Tables[0], "OrderNo", ExtendedColumnProperties.Caption, "Order no.");
            Utilities.AddColumnProperty(ds.Tables[0], "OrderDate", ExtendedColumnProperties.Caption, "Order Date");
            Utilities.AddColumnProperty(ds.Tables[0], "CustomerName", ExtendedColumnProperties.Caption, "Customer");

            Utilities.AddColumnProperty(ds.Tables[0], "POSOrderId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "CustomerId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "OrderNo", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "OrderDate", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "CustomerName", ExtendedColumnProperties.WidthInPercentage, 60);

            return ds;
        }

        #endregion
    }
}
