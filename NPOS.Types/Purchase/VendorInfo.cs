/*
 * Looks up one vendor by id and holds its id and name. Get is the only way to obtain an instance,
 * and it sets HasValue only after a matching row is found.
 */
using System.Data;
using Microsoft.Practices.Unity;
using NPOS.Types.DataAccess;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Purchase
{
    /// <summary>
    /// Id and name of one vendor, read from v_Vendor through IMasterDataAccess.
    /// </summary>
    public class VendorInfo : InfoObjectBase
    {
        string _vendorId;
        string _vendorName;

        public string VendorId { get { return _vendorId; } }

        public string Vendorname { get { return _vendorName; } }

        /// <summary>
        /// The vendor with the id. HasValue is false for an empty or unknown id.
        /// </summary>
        public static VendorInfo Get(string vendorId)
        {
            VendorInfo info = new VendorInfo();
            if (string.IsNullOrEmpty(vendorId))
                return info;

            IMasterDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IMasterDataAccess>();
            // Single quotes in the id are doubled before it goes into the filter text, so an id
            // like O'B becomes the literal 'O''B'.
            DataSet ds = dataAccess.GetVendor(null, new FilterCriteria("VendorId = '" + vendorId.Replace("'", "''") + "'"), null);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            // Only the first returned row is read; any further matching rows are ignored.
            DataRow row = ds.Tables[0].Rows[0];
            info._vendorId = DBValueToCLRConverter.ToString(row["VendorId"], string.Empty);
            info._vendorName = DBValueToCLRConverter.ToString(row["VendorName"], string.Empty);
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// Private so callers must go through Get.
        /// </summary>
        private VendorInfo()
        { }

        /// <summary>
        /// Sets both fields back to empty strings.
        /// </summary>
        protected override void Reset_Values()
        {
            _vendorId = string.Empty;
            _vendorName = string.Empty;
        }
    }
}
