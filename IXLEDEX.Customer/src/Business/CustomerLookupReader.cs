/*
 * Supplies a lookup reader for customers. It fetches every customer, unfiltered and sorted by
 * CustomerName, with id, name, mobile and card columns. It then tags those columns with captions,
 * visibility, widths and a date format for display. GetData() without arguments calls
 * GetData(false), while passing true adds a leading Selected check column. The data access object
 * is resolved once in the constructor and shared by all calls.
 */
using System;
using System.Data;
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;

using NPOS.Types.Customer;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Customer.Business
{
    public class CustomerLookupReader : ILookupReader
    {
        private ICustomerDataAccess _DAL;

        public CustomerLookupReader()
        {
            // An ICustomerDataAccess registration must exist in the Unity container before this
            // reader is constructed.
            _DAL = (ICustomerDataAccess)Unity.Instance.Resolve<ICustomerDataAccess>();
        }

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
            get { return "Customer Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet l_DS = new DataSet();

            // A null filter asks for all customers rather than a subset. The code below assumes
            // Tables[0] exists and holds the five listed columns.
            l_DS = _DAL.GetCustomer(new ColumnList("CustomerId", "CustomerName", "Mobile", "LPCardNo", "LPCardValidUpto"), null, new SortOrder("CustomerName"));

            if (withSelection)
            {
                DataColumn l_objColumn = new DataColumn("Selected", typeof(System.Boolean));
                l_objColumn.DefaultValue = 0;
                l_DS.Tables[0].Columns.Add(l_objColumn);
                // Placing Selected at ordinal 0 makes it the first column, ahead of CustomerId.
                l_DS.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(l_DS.Tables[0], "CustomerId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(l_DS.Tables[0], "CustomerName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(l_DS.Tables[0], "Mobile", ExtendedColumnProperties.Caption, "Mobile");
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardNo", ExtendedColumnProperties.Caption, "Card No.");
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardValidUpto", ExtendedColumnProperties.Caption, "Valid Upto");

            // CustomerId stays in the table but is hidden, and it gets no width below.
            Utilities.AddColumnProperty(l_DS.Tables[0], "CustomerId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(l_DS.Tables[0], "CustomerName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_DS.Tables[0], "Mobile", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardValidUpto", ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(l_DS.Tables[0], "CustomerName", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(l_DS.Tables[0], "Mobile", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardNo", ExtendedColumnProperties.WidthInPercentage, 20);
            // The visible widths total 30 + 20 + 20 + 30 = 100 percent.
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardValidUpto", ExtendedColumnProperties.WidthInPercentage, 30);

            // The card validity date uses the application's short date format from AppContext,
            // which is read each time GetData runs.
            Utilities.AddColumnProperty(l_DS.Tables[0], "LPCardValidUpto", ExtendedColumnProperties.Format, AppContext.ShortDateFormat);
            return l_DS;
        }
    }
}
