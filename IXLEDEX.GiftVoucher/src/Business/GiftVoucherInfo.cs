/*
 * Loads one gift voucher leaf by its GVLeavesId through the IGVBillDataAccess resolved from the
 * Unity container, and copies the first matching row into read-only fields. Get is the only way to
 * build an instance. Columns missing from the returned row leave their field at zero, the empty
 * string or null rather than throwing.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.GiftVoucher;

namespace IXLEDEX.GiftVoucher.Business
{
    /// <summary>
    /// One gift voucher leaf (a row of v_GVLEAVES): its number, booklet, category, value, dates and
    /// whether it has been issued.
    /// </summary>
    [Serializable]
    public class GiftVoucherInfo : InfoObjectBase
    {
        private int _id;
        private string _category;
        private string _gvNo;
        private string _gvNoUDF;
        private string _gvBookletNo;
        private decimal _value;
        private DateTime? _expiresOn;
        private DateTime? _validUpto;
        private int _isIssued;

        /// <summary>
        /// The constructor is private, so instances come only from Get.
        /// </summary>
        private GiftVoucherInfo()
        {
        }

        /// <summary>The GVLeavesId.</summary>
        public int Id { get { return _id; } }

        public string Category { get { return _category; } }

        public string GVNo { get { return _gvNo; } }

        public string GVNoUDF { get { return _gvNoUDF; } }

        public string GVBookletNo { get { return _gvBookletNo; } }

        public decimal Value { get { return _value; } }

        public DateTime? ExpiresOn { get { return _expiresOn; } }

        public DateTime? ValidUpto { get { return _validUpto; } }

        /// <summary>1 when the voucher has been issued (sold), else 0.</summary>
        public int IsIssued { get { return _isIssued; } }

        /// <summary>
        /// Reads the leaf by its GVLeavesId; HasValue is false when there is none.
        /// </summary>
        public static GiftVoucherInfo Get(int gvLeavesId)
        {
            GiftVoucherInfo info = new GiftVoucherInfo();
            // An id of 0 returns the empty instance without querying the data layer.
            if (gvLeavesId == 0)
                return info;

            IGVBillDataAccess dataAccess = Unity.Instance.Resolve<IGVBillDataAccess>();
            // The filter text is built from the integer id. Only the first row of the first table
            // is read, even if several rows match.
            DataSet ds = dataAccess.GetGiftVouchers(null, new FilterCriteria("GVLeavesId = " + gvLeavesId), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._id = DBValueToCLRConverter.ToInt(row["GVLeavesId"], 0);
            info._category = Text(row, "GVCategoryName");
            info._gvNo = Text(row, "GVNo");
            info._gvNoUDF = Text(row, "GVNoUDF");
            info._gvBookletNo = Text(row, "GVBookletNo");
            // Each optional column is checked with Columns.Contains first. A result set without it
            // gives 0 or null instead of an exception.
            info._value = row.Table.Columns.Contains("Value") ? DBValueToCLRConverter.ToDecimal(row["Value"], 0m) : 0m;
            info._expiresOn = row.Table.Columns.Contains("ExpiresOn") ? DBValueToCLRConverter.ToNullableDateTime(row["ExpiresOn"]) : null;
            info._validUpto = row.Table.Columns.Contains("ValidUpto") ? DBValueToCLRConverter.ToNullableDateTime(row["ValidUpto"]) : null;
            // IsIssued is read as a boolean and stored as 1 or 0, so true becomes 1.
            info._isIssued = row.Table.Columns.Contains("IsIssued") ? (DBValueToCLRConverter.ToBoolean(row["IsIssued"], false) ? 1 : 0) : 0;
            // HasValue is set only here, after a row has been copied.
            info.HasValue = true;
            return info;
        }

        private static string Text(DataRow row, string column)
        {
            // An absent column gives the empty string; otherwise the converter is given
            // string.Empty as its fallback.
            return row.Table.Columns.Contains(column) ? DBValueToCLRConverter.ToString(row[column], string.Empty) : string.Empty;
        }

        protected override void Reset_Values()
        {
            // Clears every field to zero, the empty string or null.
            _id = 0;
            _category = string.Empty;
            _gvNo = string.Empty;
            _gvNoUDF = string.Empty;
            _gvBookletNo = string.Empty;
            _value = 0m;
            _expiresOn = null;
            _validUpto = null;
            _isIssued = 0;
        }
    }
}
