/*
 * Wraps a single v_Customer row fetched through the resolved ICustomerDataAccess and exposes its
 * columns as read-only typed properties, plus the CardInfo for the row's LPCardNo. Get is the only
 * way to build one: it queries by id, keeps the first row and loads the card. After that, every
 * property reads lazily from the stored row through Value, Text and Date. A missing row, or a
 * column the result set lacks, gives empty text, a null date or the stated numeric default rather
 * than an exception.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Customer
{
    /// <summary>
    /// One customer, read from v_Customer through ICustomerDataAccess, with the loyalty card the
    /// customer holds.
    /// </summary>
    [Serializable]
    public class CustomerInfo : InfoObjectBase
    {
        /// <summary>
        /// The first row of the customer query. It stays null until Get finds a match, and
        /// Reset_Values sets it back to null, which makes every property return its empty value.
        /// </summary>
        DataRow _row;
        CardInfo _card;

        public string CustomerId { get { return Text("CustomerId"); } }
        public string CustomerName { get { return Text("CustomerName"); } }
        public string Salutation { get { return Text("Salutation"); } }
        public string FName { get { return Text("FName"); } }
        public string MName { get { return Text("MName"); } }
        public string LName { get { return Text("LName"); } }
        /// <summary>
        /// CustomerFName, CustomerMName and CustomerLName read the same columns as FName, MName and
        /// LName; likewise Pincode reads the same column as PIN, and EMail the same as Email.
        /// </summary>
        public string CustomerFName { get { return Text("FName"); } }
        public string CustomerMName { get { return Text("MName"); } }
        public string CustomerLName { get { return Text("LName"); } }
        public string Address1 { get { return Text("Address1"); } }
        public string Address2 { get { return Text("Address2"); } }
        public string Address3 { get { return Text("Address3"); } }
        public string City { get { return Text("City"); } }
        public string PIN { get { return Text("PIN"); } }
        public string Pincode { get { return Text("PIN"); } }
        public string Phone1 { get { return Text("Phone1"); } }
        public string Phone2 { get { return Text("Phone2"); } }
        public string Mobile { get { return Text("Mobile"); } }
        public string Email { get { return Text("Email"); } }
        public string EMail { get { return Text("Email"); } }
        public DateTime? DOB { get { return Date("DOB"); } }
        public DateTime? DOA { get { return Date("DOA"); } }
        public DateTime? MemberSince { get { return Date("MemberSince"); } }
        public string MembershipNumber { get { return Text("LoyaltyMembershipNo"); } }
        public string SpouseName { get { return Text("SpouseName"); } }
        public string Gender { get { return Text("Gender"); } }
        public string Profession { get { return Text("Profession"); } }
        public string Remarks { get { return Text("Remarks"); } }
        /// <summary>
        /// Reads the column ReceiveMessage (singular); a missing or null value gives false.
        /// </summary>
        public bool ReceiveMessages { get { return DBValueToCLRConverter.ToBoolean(Value("ReceiveMessage"), false); } }
        public string CommunicationMode { get { return Text("PrefCommunicationMode"); } }
        public string PAN { get { return Text("PANNo"); } }
        /// <summary>1 when the customer may buy on credit, else 0.</summary>
        public int AllowCreditSale { get { return DBValueToCLRConverter.ToInt(Value("AllowCreditSale"), 0); } }
        public string GSTIN { get { return Text("GSTIN"); } }
        public DateTime? GSTDate { get { return Date("GSTDate"); } }
        public string GSTStateCode { get { return Text("GSTStateCode"); } }
        public string GSTStateName { get { return Text("GSTStateName"); } }
        /// <summary>1 when the customer is an employee of the store, else 0.</summary>
        public int IsEmployee { get { return DBValueToCLRConverter.ToInt(Value("IsEmployee"), 0); } }
        /// <summary>
        /// Backed by the column MDISDId; null when that column is absent or null.
        /// </summary>
        public int? ISDId { get { return DBValueToCLRConverter.ToNullableInt(Value("MDISDId")); } }
        public string ISDCode { get { return Text("ISDCode"); } }
        /// <summary>The customer's GUID, which the wallet debits by; empty where the customer's row has none.</summary>
        public string CustomerGUID { get { return Text("CustomerGUID"); } }

        /// <summary>The customer's loyalty card; HasValue is false when the customer holds none.</summary>
        public CardInfo Card { get { return _card; } }

        /// <summary>The customer's text from the loyalty service, shown on the billing screen.</summary>
        public string EMRCustomerInfoDisplay { get; set; }

        /// <summary>
        /// The customer with the id. HasValue is false for an empty id or an unknown customer.
        /// </summary>
        public static CustomerInfo Get(string customerId)
        {
            CustomerInfo info = new CustomerInfo();
            if (string.IsNullOrEmpty(customerId))
                return info;

            ICustomerDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<ICustomerDataAccess>();
            // Single quotes in the id are doubled so they stay inside the quoted literal: an id
            // A'1 becomes the filter CustomerId = 'A''1'.
            DataSet ds = dataAccess.GetCustomer(null, new FilterCriteria("CustomerId = '" + customerId.Replace("'", "''") + "'"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            // Only the first matching row is kept; any further rows are ignored.
            info._row = ds.Tables[0].Rows[0];
            // An absent or null LPCardNo becomes empty text, so CardInfo.Get returns a card with
            // HasValue false without querying, and Card is still not null.
            info._card = CardInfo.Get(info.Text("LPCardNo"));
            info.HasValue = true;
            return info;
        }

        private CustomerInfo()
        {
        }

        private object Value(string column)
        {
            // Checking the column first lets the class work with result sets that omit some
            // columns. The converters below turn the DBNull sentinel into their defaults.
            if (_row == null || !_row.Table.Columns.Contains(column))
                return DBNull.Value;
            return _row[column];
        }

        private string Text(string column)
        {
            return DBValueToCLRConverter.ToString(Value(column), string.Empty);
        }

        private DateTime? Date(string column)
        {
            return DBValueToCLRConverter.ToNullableDateTime(Value(column));
        }

        protected override void Reset_Values()
        {
            _row = null;
            // CardInfo.Get(null) returns an empty card without touching the data access, so Card
            // stays non-null after a reset.
            _card = CardInfo.Get(null);
            EMRCustomerInfoDisplay = null;
        }
    }
}
