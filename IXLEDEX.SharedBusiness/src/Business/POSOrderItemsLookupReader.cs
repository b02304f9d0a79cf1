/*
 * Supplies the pending order items of one customer as a lookup list, optionally with a leading
 * boolean Selected column, and sets captions, a hidden id and widths for display.
 */
using System.Data;
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    public class POSOrderItemsLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private string _customerId;

        #region Constructors

        public POSOrderItemsLookupReader(string customerId) 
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
            get { return "POS Order Items Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // The customer id is passed to the data layer as given, and the empty DataSet above is
            // replaced by the result.
            ds = _DAL.GetPendingOrderItems(_customerId);                    

            // With withSelection, a boolean Selected column is added and moved to position 0,
            // ahead of the item columns.
            if (withSelection)
            {
                DataColumn dc = new DataColumn("Selected", typeof(bool));
                dc.DefaultValue = 0;
                ds.Tables[0].Columns.Add(dc);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Item");
            // ItemId is hidden, and the barcode and item name columns split the width 40 to 60
            // percent.
            Utilities.AddColumnProperty(ds.Tables[0], "ItemId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 60);

            return ds;
        }

        #endregion
    }
}
