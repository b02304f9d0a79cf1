/*
 * Supplies a lookup reader for cards. It fetches cards whose Status is 'A' from the customer data
 * access layer, sorted by SEQ. It then tags each column with a caption, a visibility flag and a
 * width for display. GetData() without arguments calls GetData(false), while passing true adds a
 * leading Selected check column. The data access object is resolved once in the constructor and
 * reused for every call.
 */
using System;
using System.Data;
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;

using NPOS.Types.Customer;
using Microsoft.Practices.Unity;

namespace IXLEDEX.Customer.Business
{
    public class CardLookupReader : ILookupReader
    {
        private ICustomerDataAccess _DAL;

        public CardLookupReader()
        {
            // Resolved from the Unity container at construction, so an ICustomerDataAccess
            // registration must exist before this reader is created.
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

            // Everything below works on Tables[0], so this call must return at least one table
            // holding these four columns.
            l_DS = _DAL.GetCard(new ColumnList("IssuedOn", "CARDNO", "STATUSDISPLAY", "SEQ"), new FilterCriteria("Status = 'A'"), new SortOrder("SEQ"));

            if (withSelection)
            {
                DataColumn l_objColumn = new DataColumn("Selected", typeof(System.Boolean));
                l_objColumn.DefaultValue = 0;
                l_DS.Tables[0].Columns.Add(l_objColumn);
                // Moving Selected to ordinal 0 makes the check column the first one and shifts the
                // fetched columns one place right.
                l_DS.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(l_DS.Tables[0], "CARDNO", ExtendedColumnProperties.Caption, "Card No.");
            Utilities.AddColumnProperty(l_DS.Tables[0], "STATUSDISPLAY", ExtendedColumnProperties.Caption, "Status");
            Utilities.AddColumnProperty(l_DS.Tables[0], "SEQ", ExtendedColumnProperties.Caption, "Sequence");
            Utilities.AddColumnProperty(l_DS.Tables[0], "IssuedOn", ExtendedColumnProperties.Caption, "Issued On");

            Utilities.AddColumnProperty(l_DS.Tables[0], "CARDNO", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_DS.Tables[0], "STATUSDISPLAY", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_DS.Tables[0], "SEQ", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(l_DS.Tables[0], "IssuedOn", ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(l_DS.Tables[0], "CARDNO", ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(l_DS.Tables[0], "STATUSDISPLAY", ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(l_DS.Tables[0], "SEQ", ExtendedColumnProperties.WidthInPercentage, 20);
            // The visible columns add up to 40 + 40 + 20 = 100 percent, and the 10 given to the
            // hidden IssuedOn column sits outside that total.
            Utilities.AddColumnProperty(l_DS.Tables[0], "IssuedOn", ExtendedColumnProperties.WidthInPercentage, 10);

            return l_DS;
        }
    }
}
