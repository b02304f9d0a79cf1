/*
 * Lists pending transfer documents for a lookup dialog. The constructor fixes a packet date and a
 * replenishment source id and resolves the data access object from the Unity container. GetData
 * builds a grouped SQL query from those two values and runs it through that object. It then tags
 * the result columns with captions, visibility and percentage widths for display. A document is
 * listed while its items still have quantity left to pack and its due date is not before the
 * packet date.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Globalization;
using VeldeBex.Security;
using VeldeBex.Types;
using VeldeBex.Types.Lookup;
using IXLEDEX.Inventory;
using IXLEDEX.Inventory.Business;
using NPOS.Types;
using NPOS.Types.Packet;

namespace IXLEDEX.Packet.Business
{
    /// <summary>
    /// Exception that carries a caller-built map from integer keys to text; it passes no message to
    /// the base Exception.
    /// </summary>
    public class PacketPendingQtyViolationException : Exception
    {
        private Dictionary<int, string> _failedRows;
        public Dictionary<int, string> FailedTransferOrderItemRows
        {
            get
            {
                return _failedRows;
            }
        }

        public PacketPendingQtyViolationException(Dictionary<int, string> failedRows)
        {
            // Stores the caller's dictionary instance itself, so later changes by the caller show
            // through the property; null is kept as given.
            _failedRows = failedRows;
        }
    }

    public class TransferOrderLookupReader : ILookupReader
    {
        private IPacketDataAccess _DAL;
        private DateTime _packetDate;
        private string _storeReplnSourceId;

        public TransferOrderLookupReader(DateTime packetDate, string storeReplnSourceId)
        {
            // The container must already have IPacketDataAccess registered, or construction fails
            // before any query can run.
            _DAL = VeldeBex.Unity.Instance.Resolve<IPacketDataAccess>();
            _packetDate = packetDate;
            _storeReplnSourceId = storeReplnSourceId;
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
            get { return "Pending GRT advice"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Builds the query text with {0} and {1} placeholders and fills them with String.Format;
        /// the source id goes through ToSqlNumber, so only a number literal or NULL reaches the
        /// SQL.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            DataSet results = new DataSet();
            System.Text.StringBuilder queryString = new System.Text.StringBuilder();

            queryString.Append("select GRTAdviceDoc.GRTAdviceDocId, GRTAdviceDoc.DocNo, GRTAdviceDoc.DocDate, GRTAdviceDoc.DueDate from GRTAdviceDoc, GRTAdviceItem ");
            queryString.Append(" where GRTAdviceDoc.GRTAdviceDocId = GRTAdviceItem.GRTAdviceDocId ");
            queryString.Append("and StoreReplnSourceId = {0}");
            queryString.Append(" group by GRTAdviceDoc.GRTAdviceDocId, GRTAdviceDoc.DocDate, GRTAdviceDoc.DocNo, GRTAdviceDoc.DueDate ");       
            // Keeps a document only while total ordered minus total packed minus total cancelled
            // is above zero, with null quantities counted as 0. For example, 15 ordered, 11 packed
            // and 3 cancelled gives 1, so the document stays; one more cancelled unit gives 0 and
            // drops it.
            queryString.Append(" having (SUM(IsNull(GRTAdviceItem.OrderQty, 0)) - SUM(IsNull(GRTAdviceItem.PacketQty, 0)) - SUM(IsNull(GRTAdviceItem.CancelledQty, 0))) > 0 ");

            queryString.Append(" and GRTAdviceDoc.DueDate >= {1} order by GRTAdviceDoc.GRTAdviceDocId");

            results = _DAL.GetTransferDocs(String.Format(queryString.ToString(), ToSqlNumber(_storeReplnSourceId), Utilities.CreateSQLDateString(_packetDate, false)));

            // Assumes the call returns at least one table, since Tables[0] throws otherwise.
            Utilities.AddColumnProperty(results.Tables[0], "Selected", ExtendedColumnProperties.Caption, "Selected");
            Utilities.AddColumnProperty(results.Tables[0], "DocNo", ExtendedColumnProperties.Caption, "Document No.");
            Utilities.AddColumnProperty(results.Tables[0], "DocDate", ExtendedColumnProperties.Caption, "Document Date");
            Utilities.AddColumnProperty(results.Tables[0], "DueDate", ExtendedColumnProperties.Caption, "Due Date");

            Utilities.AddColumnProperty(results.Tables[0], "Selected", ExtendedColumnProperties.Visible, true);
            // The id column stays in the table for callers but is hidden from the user.
            Utilities.AddColumnProperty(results.Tables[0], "GRTAdviceDocId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(results.Tables[0], "DocNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(results.Tables[0], "DocDate", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(results.Tables[0], "DueDate", ExtendedColumnProperties.Visible, true);

            // Widths are percentages and add up to 100: 10 + 50 + 20 + 20.
            Utilities.AddColumnProperty(results.Tables[0], "Selected", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(results.Tables[0], "DocNo", ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(results.Tables[0], "DocDate", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(results.Tables[0], "DueDate", ExtendedColumnProperties.WidthInPercentage, 20);           

            return results;
        }

        /// <summary>
        /// Parses with the invariant culture and Number style, so "1,234.5" becomes "1234.5". Text
        /// that is not a number, null included, becomes the literal NULL instead of being inserted
        /// raw.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            decimal number;
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return "NULL";
        }
    }
}
