/*
 * Adds two columns to the tender-line table and row: the store id and bill number of an issued
 * credit note. The columns are created by the table's constructor before any other column, and
 * each access finds them by name rather than through a cached field, so InitVars has nothing to
 * re-bind for them.
 */
using System;
using System.Data;

namespace NPOS.Types.GiftVoucher
{
    public partial class GiftVoucherCollection
    {
        public partial class GVBillMOPsDataTable
        {
            /// <summary>Adds the columns of the credit note a tender line redeems: its issuing store and bill.</summary>
            private void AddCreditNoteIssueColumns()
            {
                Columns.Add(new DataColumn("CNIStoreId", typeof(int)));
                Columns.Add(new DataColumn("CNIBillNo", typeof(string)));
            }

            public DataColumn CNIStoreIdColumn { get { return Columns["CNIStoreId"]; } }
            public DataColumn CNIBillNoColumn { get { return Columns["CNIBillNo"]; } }
        }

        public partial class GVBillMOPsRow
        {
            public int CNIStoreId
            {
                // The unboxing cast throws InvalidCastException while CNIStoreId still holds
                // DBNull, which is the value every new row starts with.
                get { return (int)this["CNIStoreId"]; }
                set { this["CNIStoreId"] = value; }
            }

            public string CNIBillNo
            {
                // A cast from DBNull to string also throws rather than giving null, so an unset
                // CNIBillNo fails to read in the same way.
                get { return (string)this["CNIBillNo"]; }
                set { this["CNIBillNo"] = value; }
            }
        }
    }
}
