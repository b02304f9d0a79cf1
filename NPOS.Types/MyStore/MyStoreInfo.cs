/*
 * Loads this store's profile into a read-only object through one static call. Get resolves
 * IMyStoreDataAccess from the Unity container, reads GetMyStore with no columns, filter or sort,
 * and copies the first row into the fields. Each column passes through Value, so a column the
 * result lacks does not throw. Get then checks whether GetFirstSyncData returned any row, and sets
 * HasValue last. The constructor is private, so Get is the only way to build the object.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.MyStore
{
    /// <summary>
    /// Read-only profile of this store, loaded from v_Store through IMyStoreDataAccess.
    /// </summary>
    public class MyStoreInfo : InfoObjectBase
    {
        #region Private variables

        /// <summary>
        /// When Get finds no store row it returns before filling these fields, so check HasValue
        /// before trusting them.
        /// </summary>
        string _storeId;
        string _storeName;
        string _shortName;
        string _cuid;
        string _parentCUID;
        string _parentName;
        string _modeOfOperation;
        string _address;
        string _city;
        string _district;
        string _state;
        string _country;
        string _std;
        string _pin;
        string _officePhone1;
        string _officePhone2;
        string _officePhone3;
        string _residencePhone;
        string _mobile;
        string _fax;
        string _email1;
        string _email2;
        string _webSite;
        string _contactPerson;
        string _lstNo;
        /// <summary>
        /// Stays null when the cell is empty, unlike StartDate, which always gets a value.
        /// </summary>
        DateTime? _lstDate;
        string _cstNo;
        DateTime? _cstDate;
        decimal _targetSales;
        long _sqftSize;
        DateTime _startDate;
        /// <summary>
        /// Gets StartDate's value as its fallback, so it is never earlier-defaulted than the start
        /// date.
        /// </summary>
        DateTime _operationStartDate;
        DateTime? _settlementDate;
        string _taxGroup;
        string _priceTypeDisplay;
        /// <summary>
        /// Kept nullable here; the PriceFactor property turns a missing value into 0.
        /// </summary>
        decimal? _priceFactor;
        int _isGlobalPOSReturnAllowed;
        string _siteKey;
        string _siteDocIN;
        string _timeZone;
        string _gstin;
        string _gstStateCode;
        string _billingGSTIN;
        string _billingGSTStateCode;
        /// <summary>
        /// Set from the second read only, not from the store row.
        /// </summary>
        bool _isFirstSyncDone;

        #endregion

        #region Public properties

        public string StoreId { get { return _storeId; } }
        /// <summary>The store's code in global credit note numbers (the SDICode column).</summary>
        public string SDICode { get; private set; }
        public string StoreName { get { return _storeName; } }
        public string ShortName { get { return _shortName; } }
        public string CUID { get { return _cuid; } }
        public string ParentCUID { get { return _parentCUID; } }
        public string ParentName { get { return _parentName; } }
        /// <summary>
        /// ModeOfOperation is the only property with a public setter. The change lives only in this
        /// instance, since nothing here writes it back.
        /// </summary>
        public string ModeOfOperation { get { return _modeOfOperation; } set { _modeOfOperation = value; } }
        public string Address { get { return _address; } }
        public string City { get { return _city; } }
        public string District { get { return _district; } }
        public string State { get { return _state; } }
        public string Country { get { return _country; } }
        public string STD { get { return _std; } }
        public string Pin { get { return _pin; } }
        public string OfficePhone1 { get { return _officePhone1; } }
        public string OfficePhone2 { get { return _officePhone2; } }
        public string OfficePhone3 { get { return _officePhone3; } }
        public string ResidencePhone { get { return _residencePhone; } }
        public string Mobile { get { return _mobile; } }
        public string Fax { get { return _fax; } }
        public string Email1 { get { return _email1; } }
        public string Email2 { get { return _email2; } }
        public string WebSite { get { return _webSite; } }
        public string ContactPerson { get { return _contactPerson; } }
        public string LSTNo { get { return _lstNo; } }
        public DateTime? LSTDate { get { return _lstDate; } }
        public string CSTNo { get { return _cstNo; } }
        public DateTime? CSTDate { get { return _cstDate; } }
        public decimal TargetSales { get { return _targetSales; } }
        public long SQFTSize { get { return _sqftSize; } }
        public DateTime StartDate { get { return _startDate; } }
        /// <summary>Date the store began trading; documents may not be dated before it.</summary>
        public DateTime OperationStartDate { get { return _operationStartDate; } }
        /// <summary>Date of the last settlement, null when none.</summary>
        public DateTime? SettlementDate { get { return _settlementDate; } }
        public string TaxGroup { get { return _taxGroup; } }
        public string PriceTypeDisplay { get { return _priceTypeDisplay; } }
        /// <summary>
        /// Reports 0 when no factor was read, so a missing factor and a factor of 0 look the same
        /// to callers.
        /// </summary>
        public decimal PriceFactor { get { return _priceFactor.GetValueOrDefault(); } }
        public int IsGlobalPOSReturnAllowed { get { return _isGlobalPOSReturnAllowed; } }
        public string SiteKey { get { return _siteKey; } }
        public string SiteDocIN { get { return _siteDocIN; } }
        /// <summary>Time zone id set by the head office; empty skips the time zone check.</summary>
        public string TimeZone { get { return _timeZone; } }
        public string GSTIN { get { return _gstin; } }
        public string GSTStateCode { get { return _gstStateCode; } }
        public string BillingGSTIN { get { return _billingGSTIN; } }
        public string BillingGSTStateCode { get { return _billingGSTStateCode; } }
        /// <summary>True once the first data exchange has received data.</summary>
        public bool IsFirstSyncDone { get { return _isFirstSyncDone; } }

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the first row of v_Store. HasValue stays false when the store is not created yet.
        /// </summary>
        public static MyStoreInfo Get()
        {
            // Built before the read so the early return still hands back an object, with HasValue
            // false.
            MyStoreInfo info = new MyStoreInfo();
            // Resolved on every call, and Get caches nothing, so each call makes fresh reads.
            IMyStoreDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IMyStoreDataAccess>();

            // Passes no columns, filter or sort, so the data access decides which rows come back
            // and in what order.
            DataSet ds = dataAccess.GetMyStore(null, null, null);
            // GetFirstSyncData is not called on this path, so IsFirstSyncDone keeps its default.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            // Only the first row is used; any further rows are ignored.
            DataRow dr = ds.Tables[0].Rows[0];
            // The second argument of each converter call is the fallback it is given. String
            // fields are given an empty string.
            info._storeId = DBValueToCLRConverter.ToString(Value(dr, "StoreId"), string.Empty);
            info._storeName = DBValueToCLRConverter.ToString(Value(dr, "StoreName"), string.Empty);
            info._shortName = DBValueToCLRConverter.ToString(Value(dr, "ShortName"), string.Empty);
            info._cuid = DBValueToCLRConverter.ToString(Value(dr, "CUID"), string.Empty);
            info._parentCUID = DBValueToCLRConverter.ToString(Value(dr, "ParentCUID"), string.Empty);
            info._parentName = DBValueToCLRConverter.ToString(Value(dr, "ParentName"), string.Empty);
            info._modeOfOperation = DBValueToCLRConverter.ToString(Value(dr, "ModeOfOperation"), string.Empty);
            info._address = DBValueToCLRConverter.ToString(Value(dr, "Address"), string.Empty);
            info._city = DBValueToCLRConverter.ToString(Value(dr, "City"), string.Empty);
            info._district = DBValueToCLRConverter.ToString(Value(dr, "District"), string.Empty);
            info._state = DBValueToCLRConverter.ToString(Value(dr, "State"), string.Empty);
            info._country = DBValueToCLRConverter.ToString(Value(dr, "Country"), string.Empty);
            info._std = DBValueToCLRConverter.ToString(Value(dr, "STD"), string.Empty);
            info._pin = DBValueToCLRConverter.ToString(Value(dr, "Pin"), string.Empty);
            info._officePhone1 = DBValueToCLRConverter.ToString(Value(dr, "OfficePhone1"), string.Empty);
            info._officePhone2 = DBValueToCLRConverter.ToString(Value(dr, "OfficePhone2"), string.Empty);
            info._officePhone3 = DBValueToCLRConverter.ToString(Value(dr, "OfficePhone3"), string.Empty);
            info._residencePhone = DBValueToCLRConverter.ToString(Value(dr, "ResidencePhone"), string.Empty);
            info._mobile = DBValueToCLRConverter.ToString(Value(dr, "Mobile"), string.Empty);
            info._fax = DBValueToCLRConverter.ToString(Value(dr, "Fax"), string.Empty);
            info._email1 = DBValueToCLRConverter.ToString(Value(dr, "Email1"), string.Empty);
            info._email2 = DBValueToCLRConverter.ToString(Value(dr, "Email2"), string.Empty);
            info._webSite = DBValueToCLRConverter.ToString(Value(dr, "Website"), string.Empty);
            info._contactPerson = DBValueToCLRConverter.ToString(Value(dr, "ContactPerson"), string.Empty);
            info._lstNo = DBValueToCLRConverter.ToString(Value(dr, "LSTNo"), string.Empty);
            // Nullable dates use the converter with no fallback.
            info._lstDate = DBValueToCLRConverter.ToNullableDateTime(Value(dr, "LSTDate"));
            info._cstNo = DBValueToCLRConverter.ToString(Value(dr, "CSTNo"), string.Empty);
            info._cstDate = DBValueToCLRConverter.ToNullableDateTime(Value(dr, "CSTDate"));
            info._targetSales = DBValueToCLRConverter.ToDecimal(Value(dr, "TargetSales"), 0);
            // Read as a nullable Int64, and ?? turns a missing value into 0.
            info._sqftSize = DBValueToCLRConverter.ToNullableBigInt64(Value(dr, "SQFTSize")) ?? 0;
            // Falls back to DateTime.Today, so for a store with no start date the value depends on
            // the day Get runs.
            info._startDate = DBValueToCLRConverter.ToDateTime(Value(dr, "StartDate"), DateTime.Today);
            // Must stay after the StartDate line, because it uses the start date just read as its
            // fallback. Example: with StartDate set and OperationStartDate empty, both hold the
            // start date. With both empty, both hold today. Moved above, the fallback would be
            // DateTime.MinValue.
            info._operationStartDate = DBValueToCLRConverter.ToDateTime(Value(dr, "OperationStartDate"), info._startDate);
            info._settlementDate = DBValueToCLRConverter.ToNullableDateTime(Value(dr, "SettlementDate"));
            info._taxGroup = DBValueToCLRConverter.ToString(Value(dr, "TaxGroup"), string.Empty);
            info._priceTypeDisplay = DBValueToCLRConverter.ToString(Value(dr, "PriceTypeDisplay"), string.Empty);
            // No fallback is given, so this can stay null until the PriceFactor property reads it.
            info._priceFactor = DBValueToCLRConverter.ToNullableDecimal(Value(dr, "PriceFactor"));
            info._isGlobalPOSReturnAllowed = DBValueToCLRConverter.ToInt(Value(dr, "IsGlobalPOSReturnAllowed"), 0);
            info._siteKey = DBValueToCLRConverter.ToString(Value(dr, "SiteKey"), string.Empty);
            info._siteDocIN = DBValueToCLRConverter.ToString(Value(dr, "SiteDocIN"), string.Empty);
            info._timeZone = DBValueToCLRConverter.ToString(Value(dr, "TimeZone"), string.Empty);
            info._gstin = DBValueToCLRConverter.ToString(Value(dr, "GSTIN"), string.Empty);
            info._gstStateCode = DBValueToCLRConverter.ToString(Value(dr, "GSTStateCode"), string.Empty);
            info._billingGSTIN = DBValueToCLRConverter.ToString(Value(dr, "BillingGSTIN"), string.Empty);
            info._billingGSTStateCode = DBValueToCLRConverter.ToString(Value(dr, "BillingGSTStateCode"), string.Empty);
            // Set through the auto-property's private setter.
            info.SDICode = DBValueToCLRConverter.ToString(Value(dr, "SDICode"), string.Empty);

            // A second round trip. Only whether its first table has any row matters here.
            DataSet dsSync = dataAccess.GetFirstSyncData();
            // Count is checked before Tables[0] is indexed, so a result with no tables gives false
            // instead of throwing. One row in the first table gives true; an empty table gives
            // false.
            info._isFirstSyncDone = dsSync.Tables.Count > 0 && dsSync.Tables[0].Rows.Count > 0;

            // Set only after every field is filled, so HasValue true means the whole profile was
            // read.
            info.HasValue = true;
            return info;
        }

        /// <summary>
        /// Private, so instances come only from Get.
        /// </summary>
        private MyStoreInfo()
        { }

        /// <summary>
        /// The column's value, or DBNull when the view has no such column.
        /// </summary>
        private static object Value(DataRow row, string column)
        {
            // Testing Contains first avoids the ArgumentException that row[column] throws for a
            // column name the table does not have.
            return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
        }

        #endregion

        #region ResetValues

        /// <summary>
        /// Clears only the store id, name and CUID to empty and the sync flag to false; every other
        /// field keeps its value.
        /// </summary>
        protected override void Reset_Values()
        {
            _storeId = string.Empty;
            _storeName = string.Empty;
            _cuid = string.Empty;
            _isFirstSyncDone = false;
        }

        #endregion
    }
}
