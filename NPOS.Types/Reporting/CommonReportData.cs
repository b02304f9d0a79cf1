/*
 * Builds a typed DataSet holding four named tables, GlobalSettings, v_Store, ReportHeaderFooter
 * and V_ADMCMP, with one typed table class and one typed row class for each. The DataSet
 * constructor creates each table and registers it in Tables, and the typed properties return those
 * same instances, so callers create rows with a table's New…Row method, attach them with Add…Row,
 * and read them back through the row's typed properties. Only the GlobalSettings constructor adds
 * columns; it keeps each column in a private field so row accessors reach it without a name
 * lookup, and InitVars rebinds those fields by name after deserialization or cloning. The v_Store,
 * ReportHeaderFooter and V_ADMCMP constructors set only a table name, alongside the same
 * row-creation plumbing. Each row caches its owning typed table when it is built, and every getter
 * casts the cell to the column's type, so a null cell has to be tested with the matching Is…Null
 * method before it is read.
 */
using System;
using System.Data;

namespace NPOS.Types.Reporting
{
    /// <summary>
    /// Store, header, footer and global settings common to all printed documents.
    /// </summary>
    [Serializable]
    public partial class CommonReportData : DataSet
    {
        /// <summary>
        /// Holds the GlobalSettings table created in the constructor; the GlobalSettings property
        /// returns this same object, which is also the one registered in Tables, so rows added
        /// through either route end up in one table.
        /// </summary>
        private GlobalSettingsDataTable _tableGlobalSettings;
        /// <summary>
        /// Holds the v_Store table instance that the constructor registers in Tables and the
        /// v_Store property hands out.
        /// </summary>
        private v_StoreDataTable _tablev_Store;
        /// <summary>
        /// Holds the ReportHeaderFooter table instance that the constructor registers in Tables and
        /// the ReportHeaderFooter property hands out.
        /// </summary>
        private ReportHeaderFooterDataTable _tableReportHeaderFooter;
        /// <summary>
        /// Holds the V_ADMCMP table instance that the constructor registers in Tables and the
        /// V_ADMCMP property hands out.
        /// </summary>
        private V_ADMCMPDataTable _tableV_ADMCMP;

        /// <summary>
        /// Creates each typed table and adds it to Tables straight away, so a new instance already
        /// has all four tables, each with the columns its own constructor defines and with zero
        /// rows.
        /// </summary>
        public CommonReportData()
        {
            // DataSetName is the name the DataSet reports for itself, and DataSet XML methods such
            // as WriteXml use it as the root element name, so changing it changes the shape of any
            // XML written from this object.
            DataSetName = "CommonReportData";
            _tableGlobalSettings = new GlobalSettingsDataTable();
            // Adding the table to Tables attaches it to this DataSet; Tables.Add rejects a second
            // table with a name already present, and the four table names set in the nested
            // constructors all differ, so the four adds succeed.
            Tables.Add(_tableGlobalSettings);
            _tablev_Store = new v_StoreDataTable();
            // Registered after GlobalSettings; with the order of adds here, Tables[0] is
            // GlobalSettings, Tables[1] v_Store, Tables[2] ReportHeaderFooter and Tables[3]
            // V_ADMCMP, which matters to any caller that reaches tables by index instead of
            // through the typed properties.
            Tables.Add(_tablev_Store);
            _tableReportHeaderFooter = new ReportHeaderFooterDataTable();
            Tables.Add(_tableReportHeaderFooter);
            _tableV_ADMCMP = new V_ADMCMPDataTable();
            Tables.Add(_tableV_ADMCMP);
        }

        /// <summary>
        /// Returns the field set in the constructor, not a lookup in Tables, so it stays the
        /// constructor's object even if code elsewhere replaces a table of the same name in Tables.
        /// </summary>
        public GlobalSettingsDataTable GlobalSettings { get { return _tableGlobalSettings; } }

        /// <summary>
        /// Same pattern as GlobalSettings: returns the v_Store instance created and registered by
        /// the constructor.
        /// </summary>
        public v_StoreDataTable v_Store { get { return _tablev_Store; } }

        /// <summary>
        /// Returns the ReportHeaderFooter instance created and registered by the constructor.
        /// </summary>
        public ReportHeaderFooterDataTable ReportHeaderFooter { get { return _tableReportHeaderFooter; } }

        /// <summary>
        /// Returns the V_ADMCMP instance created and registered by the constructor.
        /// </summary>
        public V_ADMCMPDataTable V_ADMCMP { get { return _tableV_ADMCMP; } }

        /// <summary>
        /// Builds the copy by running the constructor, so the result has the same four typed tables
        /// and the columns their constructors add, but no rows and none of this instance's property
        /// values; anything added to this instance after construction, such as extra columns,
        /// relations or constraints, is not carried into the copy.
        /// </summary>
        public override DataSet Clone()
        {
            return new CommonReportData();
        }

        /// <summary>The GlobalSettings table.</summary>
        [Serializable]
        public partial class GlobalSettingsDataTable : TypedTableBase<GlobalSettingsRow>
        {
            /// <summary>
            /// Cached column references used by the typed accessors of GlobalSettingsRow; the
            /// constructor fills them while adding columns, and InitVars fills them again from
            /// Columns by name whenever the table is rebuilt by deserialization or Clone.
            /// </summary>
            private DataColumn _columnCompanyParentName;
            private DataColumn _columnCompanyName;
            private DataColumn _columnCompanyAddress;
            private DataColumn _columnCompanyCity;
            private DataColumn _columnCompanyPIN;
            private DataColumn _columnCompanyOfficePhone1;
            private DataColumn _columnCompanyLSTNo;
            /// <summary>
            /// AmountFormat, like QuantityFormat, RateFormat and the date format columns further
            /// down, is stored as a plain string; nothing in this table parses or checks the value.
            /// </summary>
            private DataColumn _columnAmountFormat;
            private DataColumn _columnBaseCurrencyId;
            private DataColumn _columnBaseCurrencyName;
            private DataColumn _columnBaseCurrencyShortCode;
            private DataColumn _columnBaseCurrencySymbol;
            private DataColumn _columnCurrentDate;
            private DataColumn _columnCurrentPOSStockPointId;
            private DataColumn _columnCurrentPOSStockPointName;
            private DataColumn _columnCurrentTerminalId;
            private DataColumn _columnCurrentTerminalName;
            private DataColumn _columnCurrentUserFullName;
            private DataColumn _columnCurrentUserId;
            private DataColumn _columnCurrentUserName;
            private DataColumn _columnCurrentUserRoleName;
            private DataColumn _columnLongDateFormat;
            private DataColumn _columnLongDateTimeFormat;
            private DataColumn _columnCompanyContactPerson;
            private DataColumn _columnCompanyCountry;
            private DataColumn _columnCompanyCSTDate;
            private DataColumn _columnCompanyCSTNo;
            private DataColumn _columnCompanyCUID;
            private DataColumn _columnCompanyDistrict;
            private DataColumn _columnCompanyEmail1;
            private DataColumn _columnCompanyEmail2;
            private DataColumn _columnCompanyFax;
            private DataColumn _columnCompanyId;
            private DataColumn _columnCompanyLSTDate;
            private DataColumn _columnCompanyMobile;
            private DataColumn _columnCompanyModeOfOperation;
            private DataColumn _columnCompanyOfficePhone2;
            private DataColumn _columnCompanyOfficePhone3;
            private DataColumn _columnCompanyOperationStartDate;
            private DataColumn _columnCompanyParentCUID;
            private DataColumn _columnCompanyResidencePhone;
            private DataColumn _columnCompanyShortName;
            private DataColumn _columnCompanySiteKey;
            private DataColumn _columnCompanySQFTSize;
            private DataColumn _columnCompanyStartDate;
            private DataColumn _columnCompanyState;
            private DataColumn _columnCompanySTDCode;
            private DataColumn _columnCompanyTargetSales;
            private DataColumn _columnCompanyTaxGroup;
            private DataColumn _columnCompanyWebSite;
            private DataColumn _columnQuantityFormat;
            private DataColumn _columnRateFormat;
            private DataColumn _columnStandardDateFormat;
            private DataColumn _columnStandardDateTimeFormat;

            /// <summary>
            /// Adds every GlobalSettings column in a fixed order and records each one in its field.
            /// No DefaultValue or AllowDBNull is set, so each column keeps the DataColumn defaults:
            /// nulls are allowed and a new row starts with DBNull in every cell.
            /// </summary>
            public GlobalSettingsDataTable()
            {
                // The table name is the key for Tables["GlobalSettings"] and for the table's
                // element name in DataSet XML, so it has to stay in step with any caller or report
                // that finds this table by name.
                TableName = "GlobalSettings";
                // Column names given here are the exact strings InitVars looks up later; if one is
                // renamed here but not there, Columns[...] in InitVars returns null for it and
                // every row property using that column then fails once a deserialized or cloned
                // table is used.
                _columnCompanyParentName = new DataColumn("CompanyParentName", typeof(string));
                Columns.Add(_columnCompanyParentName);
                _columnCompanyName = new DataColumn("CompanyName", typeof(string));
                Columns.Add(_columnCompanyName);
                _columnCompanyAddress = new DataColumn("CompanyAddress", typeof(string));
                Columns.Add(_columnCompanyAddress);
                _columnCompanyCity = new DataColumn("CompanyCity", typeof(string));
                Columns.Add(_columnCompanyCity);
                _columnCompanyPIN = new DataColumn("CompanyPIN", typeof(string));
                Columns.Add(_columnCompanyPIN);
                _columnCompanyOfficePhone1 = new DataColumn("CompanyOfficePhone1", typeof(string));
                Columns.Add(_columnCompanyOfficePhone1);
                _columnCompanyLSTNo = new DataColumn("CompanyLSTNo", typeof(string));
                Columns.Add(_columnCompanyLSTNo);
                _columnAmountFormat = new DataColumn("AmountFormat", typeof(string));
                Columns.Add(_columnAmountFormat);
                // Stored as int, so the BaseCurrencyId row property unboxes it directly; a value
                // of another numeric type assigned through the untyped indexer is converted by the
                // column, and one it cannot convert is rejected.
                _columnBaseCurrencyId = new DataColumn("BaseCurrencyId", typeof(int));
                Columns.Add(_columnBaseCurrencyId);
                _columnBaseCurrencyName = new DataColumn("BaseCurrencyName", typeof(string));
                Columns.Add(_columnBaseCurrencyName);
                _columnBaseCurrencyShortCode = new DataColumn("BaseCurrencyShortCode", typeof(string));
                Columns.Add(_columnBaseCurrencyShortCode);
                _columnBaseCurrencySymbol = new DataColumn("BaseCurrencySymbol", typeof(string));
                Columns.Add(_columnBaseCurrencySymbol);
                // A DateTime column; the value is stored as given, with no time-of-day trimming
                // done in this table.
                _columnCurrentDate = new DataColumn("CurrentDate", typeof(DateTime));
                Columns.Add(_columnCurrentDate);
                _columnCurrentPOSStockPointId = new DataColumn("CurrentPOSStockPointId", typeof(int));
                Columns.Add(_columnCurrentPOSStockPointId);
                _columnCurrentPOSStockPointName = new DataColumn("CurrentPOSStockPointName", typeof(string));
                Columns.Add(_columnCurrentPOSStockPointName);
                _columnCurrentTerminalId = new DataColumn("CurrentTerminalId", typeof(int));
                Columns.Add(_columnCurrentTerminalId);
                _columnCurrentTerminalName = new DataColumn("CurrentTerminalName", typeof(string));
                Columns.Add(_columnCurrentTerminalName);
                _columnCurrentUserFullName = new DataColumn("CurrentUserFullName", typeof(string));
                Columns.Add(_columnCurrentUserFullName);
                _columnCurrentUserId = new DataColumn("CurrentUserId", typeof(int));
                Columns.Add(_columnCurrentUserId);
                _columnCurrentUserName = new DataColumn("CurrentUserName", typeof(string));
                Columns.Add(_columnCurrentUserName);
                _columnCurrentUserRoleName = new DataColumn("CurrentUserRoleName", typeof(string));
                Columns.Add(_columnCurrentUserRoleName);
                _columnLongDateFormat = new DataColumn("LongDateFormat", typeof(string));
                Columns.Add(_columnLongDateFormat);
                _columnLongDateTimeFormat = new DataColumn("LongDateTimeFormat", typeof(string));
                Columns.Add(_columnLongDateTimeFormat);
                _columnCompanyContactPerson = new DataColumn("CompanyContactPerson", typeof(string));
                Columns.Add(_columnCompanyContactPerson);
                _columnCompanyCountry = new DataColumn("CompanyCountry", typeof(string));
                Columns.Add(_columnCompanyCountry);
                _columnCompanyCSTDate = new DataColumn("CompanyCSTDate", typeof(DateTime));
                Columns.Add(_columnCompanyCSTDate);
                _columnCompanyCSTNo = new DataColumn("CompanyCSTNo", typeof(string));
                Columns.Add(_columnCompanyCSTNo);
                _columnCompanyCUID = new DataColumn("CompanyCUID", typeof(string));
                Columns.Add(_columnCompanyCUID);
                _columnCompanyDistrict = new DataColumn("CompanyDistrict", typeof(string));
                Columns.Add(_columnCompanyDistrict);
                _columnCompanyEmail1 = new DataColumn("CompanyEmail1", typeof(string));
                Columns.Add(_columnCompanyEmail1);
                _columnCompanyEmail2 = new DataColumn("CompanyEmail2", typeof(string));
                Columns.Add(_columnCompanyEmail2);
                _columnCompanyFax = new DataColumn("CompanyFax", typeof(string));
                Columns.Add(_columnCompanyFax);
                // CompanyId is a string column, unlike BaseCurrencyId, CurrentPOSStockPointId,
                // CurrentTerminalId and CurrentUserId, which are int; a caller that treats it as a
                // number has to convert it itself.
                _columnCompanyId = new DataColumn("CompanyId", typeof(string));
                Columns.Add(_columnCompanyId);
                _columnCompanyLSTDate = new DataColumn("CompanyLSTDate", typeof(DateTime));
                Columns.Add(_columnCompanyLSTDate);
                _columnCompanyMobile = new DataColumn("CompanyMobile", typeof(string));
                Columns.Add(_columnCompanyMobile);
                _columnCompanyModeOfOperation = new DataColumn("CompanyModeOfOperation", typeof(string));
                Columns.Add(_columnCompanyModeOfOperation);
                _columnCompanyOfficePhone2 = new DataColumn("CompanyOfficePhone2", typeof(string));
                Columns.Add(_columnCompanyOfficePhone2);
                _columnCompanyOfficePhone3 = new DataColumn("CompanyOfficePhone3", typeof(string));
                Columns.Add(_columnCompanyOfficePhone3);
                _columnCompanyOperationStartDate = new DataColumn("CompanyOperationStartDate", typeof(DateTime));
                Columns.Add(_columnCompanyOperationStartDate);
                _columnCompanyParentCUID = new DataColumn("CompanyParentCUID", typeof(string));
                Columns.Add(_columnCompanyParentCUID);
                _columnCompanyResidencePhone = new DataColumn("CompanyResidencePhone", typeof(string));
                Columns.Add(_columnCompanyResidencePhone);
                _columnCompanyShortName = new DataColumn("CompanyShortName", typeof(string));
                Columns.Add(_columnCompanyShortName);
                _columnCompanySiteKey = new DataColumn("CompanySiteKey", typeof(string));
                Columns.Add(_columnCompanySiteKey);
                // CompanySQFTSize is a long column; it is the only Int64 column in the table, so
                // its row property casts with (long) and an int boxed through another path would
                // not unbox there.
                _columnCompanySQFTSize = new DataColumn("CompanySQFTSize", typeof(long));
                Columns.Add(_columnCompanySQFTSize);
                _columnCompanyStartDate = new DataColumn("CompanyStartDate", typeof(DateTime));
                Columns.Add(_columnCompanyStartDate);
                _columnCompanyState = new DataColumn("CompanyState", typeof(string));
                Columns.Add(_columnCompanyState);
                _columnCompanySTDCode = new DataColumn("CompanySTDCode", typeof(string));
                Columns.Add(_columnCompanySTDCode);
                // CompanyTargetSales is the only decimal column, so its row property unboxes a
                // decimal and the value keeps decimal precision when read.
                _columnCompanyTargetSales = new DataColumn("CompanyTargetSales", typeof(decimal));
                Columns.Add(_columnCompanyTargetSales);
                _columnCompanyTaxGroup = new DataColumn("CompanyTaxGroup", typeof(string));
                Columns.Add(_columnCompanyTaxGroup);
                _columnCompanyWebSite = new DataColumn("CompanyWebSite", typeof(string));
                Columns.Add(_columnCompanyWebSite);
                _columnQuantityFormat = new DataColumn("QuantityFormat", typeof(string));
                Columns.Add(_columnQuantityFormat);
                _columnRateFormat = new DataColumn("RateFormat", typeof(string));
                Columns.Add(_columnRateFormat);
                _columnStandardDateFormat = new DataColumn("StandardDateFormat", typeof(string));
                Columns.Add(_columnStandardDateFormat);
                _columnStandardDateTimeFormat = new DataColumn("StandardDateTimeFormat", typeof(string));
                Columns.Add(_columnStandardDateTimeFormat);
            }

            /// <summary>
            /// Runs when a serialized table is restored. The base constructor rebuilds Columns from
            /// the stream but the public constructor does not run, so without InitVars every column
            /// field would stay null and each row property would fail.
            /// </summary>
            protected GlobalSettingsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Rebinds the column fields to the columns the base constructor just restored.
                InitVars();
            }

            /// <summary>
            /// Looks each column up by its exact name in the current Columns collection and stores
            /// the result in its field. It is called after deserialization and after Clone, the two
            /// paths where the columns in Columns may not be the objects the public constructor
            /// created; a name with no match leaves that field null.
            /// </summary>
            internal void InitVars()
            {
                // Each lookup uses the same string passed to the DataColumn constructor above; the
                // two lists have to stay matched name for name.
                _columnCompanyParentName = Columns["CompanyParentName"];
                _columnCompanyName = Columns["CompanyName"];
                _columnCompanyAddress = Columns["CompanyAddress"];
                _columnCompanyCity = Columns["CompanyCity"];
                _columnCompanyPIN = Columns["CompanyPIN"];
                _columnCompanyOfficePhone1 = Columns["CompanyOfficePhone1"];
                _columnCompanyLSTNo = Columns["CompanyLSTNo"];
                _columnAmountFormat = Columns["AmountFormat"];
                _columnBaseCurrencyId = Columns["BaseCurrencyId"];
                _columnBaseCurrencyName = Columns["BaseCurrencyName"];
                _columnBaseCurrencyShortCode = Columns["BaseCurrencyShortCode"];
                _columnBaseCurrencySymbol = Columns["BaseCurrencySymbol"];
                _columnCurrentDate = Columns["CurrentDate"];
                _columnCurrentPOSStockPointId = Columns["CurrentPOSStockPointId"];
                _columnCurrentPOSStockPointName = Columns["CurrentPOSStockPointName"];
                _columnCurrentTerminalId = Columns["CurrentTerminalId"];
                _columnCurrentTerminalName = Columns["CurrentTerminalName"];
                _columnCurrentUserFullName = Columns["CurrentUserFullName"];
                _columnCurrentUserId = Columns["CurrentUserId"];
                _columnCurrentUserName = Columns["CurrentUserName"];
                _columnCurrentUserRoleName = Columns["CurrentUserRoleName"];
                _columnLongDateFormat = Columns["LongDateFormat"];
                _columnLongDateTimeFormat = Columns["LongDateTimeFormat"];
                _columnCompanyContactPerson = Columns["CompanyContactPerson"];
                _columnCompanyCountry = Columns["CompanyCountry"];
                _columnCompanyCSTDate = Columns["CompanyCSTDate"];
                _columnCompanyCSTNo = Columns["CompanyCSTNo"];
                _columnCompanyCUID = Columns["CompanyCUID"];
                _columnCompanyDistrict = Columns["CompanyDistrict"];
                _columnCompanyEmail1 = Columns["CompanyEmail1"];
                _columnCompanyEmail2 = Columns["CompanyEmail2"];
                _columnCompanyFax = Columns["CompanyFax"];
                _columnCompanyId = Columns["CompanyId"];
                _columnCompanyLSTDate = Columns["CompanyLSTDate"];
                _columnCompanyMobile = Columns["CompanyMobile"];
                _columnCompanyModeOfOperation = Columns["CompanyModeOfOperation"];
                _columnCompanyOfficePhone2 = Columns["CompanyOfficePhone2"];
                _columnCompanyOfficePhone3 = Columns["CompanyOfficePhone3"];
                _columnCompanyOperationStartDate = Columns["CompanyOperationStartDate"];
                _columnCompanyParentCUID = Columns["CompanyParentCUID"];
                _columnCompanyResidencePhone = Columns["CompanyResidencePhone"];
                _columnCompanyShortName = Columns["CompanyShortName"];
                _columnCompanySiteKey = Columns["CompanySiteKey"];
                _columnCompanySQFTSize = Columns["CompanySQFTSize"];
                _columnCompanyStartDate = Columns["CompanyStartDate"];
                _columnCompanyState = Columns["CompanyState"];
                _columnCompanySTDCode = Columns["CompanySTDCode"];
                _columnCompanyTargetSales = Columns["CompanyTargetSales"];
                _columnCompanyTaxGroup = Columns["CompanyTaxGroup"];
                _columnCompanyWebSite = Columns["CompanyWebSite"];
                _columnQuantityFormat = Columns["QuantityFormat"];
                _columnRateFormat = Columns["RateFormat"];
                _columnStandardDateFormat = Columns["StandardDateFormat"];
                _columnStandardDateTimeFormat = Columns["StandardDateTimeFormat"];
            }

            /// <summary>
            /// Exposes the cached column so callers can pass it to DataRow indexers or build
            /// expressions without a name lookup; the row properties of GlobalSettingsRow read
            /// through these getters on every access.
            /// </summary>
            public DataColumn CompanyParentNameColumn { get { return _columnCompanyParentName; } }
            public DataColumn CompanyNameColumn { get { return _columnCompanyName; } }
            public DataColumn CompanyAddressColumn { get { return _columnCompanyAddress; } }
            public DataColumn CompanyCityColumn { get { return _columnCompanyCity; } }
            public DataColumn CompanyPINColumn { get { return _columnCompanyPIN; } }
            public DataColumn CompanyOfficePhone1Column { get { return _columnCompanyOfficePhone1; } }
            public DataColumn CompanyLSTNoColumn { get { return _columnCompanyLSTNo; } }
            public DataColumn AmountFormatColumn { get { return _columnAmountFormat; } }
            public DataColumn BaseCurrencyIdColumn { get { return _columnBaseCurrencyId; } }
            public DataColumn BaseCurrencyNameColumn { get { return _columnBaseCurrencyName; } }
            public DataColumn BaseCurrencyShortCodeColumn { get { return _columnBaseCurrencyShortCode; } }
            public DataColumn BaseCurrencySymbolColumn { get { return _columnBaseCurrencySymbol; } }
            /// <summary>
            /// CurrentDate is a DateTime column, not a string; the format columns in this table do
            /// not govern how it is stored.
            /// </summary>
            public DataColumn CurrentDateColumn { get { return _columnCurrentDate; } }
            public DataColumn CurrentPOSStockPointIdColumn { get { return _columnCurrentPOSStockPointId; } }
            public DataColumn CurrentPOSStockPointNameColumn { get { return _columnCurrentPOSStockPointName; } }
            public DataColumn CurrentTerminalIdColumn { get { return _columnCurrentTerminalId; } }
            public DataColumn CurrentTerminalNameColumn { get { return _columnCurrentTerminalName; } }
            public DataColumn CurrentUserFullNameColumn { get { return _columnCurrentUserFullName; } }
            public DataColumn CurrentUserIdColumn { get { return _columnCurrentUserId; } }
            public DataColumn CurrentUserNameColumn { get { return _columnCurrentUserName; } }
            public DataColumn CurrentUserRoleNameColumn { get { return _columnCurrentUserRoleName; } }
            public DataColumn LongDateFormatColumn { get { return _columnLongDateFormat; } }
            public DataColumn LongDateTimeFormatColumn { get { return _columnLongDateTimeFormat; } }
            public DataColumn CompanyContactPersonColumn { get { return _columnCompanyContactPerson; } }
            public DataColumn CompanyCountryColumn { get { return _columnCompanyCountry; } }
            public DataColumn CompanyCSTDateColumn { get { return _columnCompanyCSTDate; } }
            public DataColumn CompanyCSTNoColumn { get { return _columnCompanyCSTNo; } }
            public DataColumn CompanyCUIDColumn { get { return _columnCompanyCUID; } }
            public DataColumn CompanyDistrictColumn { get { return _columnCompanyDistrict; } }
            public DataColumn CompanyEmail1Column { get { return _columnCompanyEmail1; } }
            public DataColumn CompanyEmail2Column { get { return _columnCompanyEmail2; } }
            public DataColumn CompanyFaxColumn { get { return _columnCompanyFax; } }
            public DataColumn CompanyIdColumn { get { return _columnCompanyId; } }
            public DataColumn CompanyLSTDateColumn { get { return _columnCompanyLSTDate; } }
            public DataColumn CompanyMobileColumn { get { return _columnCompanyMobile; } }
            public DataColumn CompanyModeOfOperationColumn { get { return _columnCompanyModeOfOperation; } }
            public DataColumn CompanyOfficePhone2Column { get { return _columnCompanyOfficePhone2; } }
            public DataColumn CompanyOfficePhone3Column { get { return _columnCompanyOfficePhone3; } }
            public DataColumn CompanyOperationStartDateColumn { get { return _columnCompanyOperationStartDate; } }
            public DataColumn CompanyParentCUIDColumn { get { return _columnCompanyParentCUID; } }
            public DataColumn CompanyResidencePhoneColumn { get { return _columnCompanyResidencePhone; } }
            public DataColumn CompanyShortNameColumn { get { return _columnCompanyShortName; } }
            public DataColumn CompanySiteKeyColumn { get { return _columnCompanySiteKey; } }
            public DataColumn CompanySQFTSizeColumn { get { return _columnCompanySQFTSize; } }
            public DataColumn CompanyStartDateColumn { get { return _columnCompanyStartDate; } }
            public DataColumn CompanyStateColumn { get { return _columnCompanyState; } }
            public DataColumn CompanySTDCodeColumn { get { return _columnCompanySTDCode; } }
            public DataColumn CompanyTargetSalesColumn { get { return _columnCompanyTargetSales; } }
            public DataColumn CompanyTaxGroupColumn { get { return _columnCompanyTaxGroup; } }
            public DataColumn CompanyWebSiteColumn { get { return _columnCompanyWebSite; } }
            public DataColumn QuantityFormatColumn { get { return _columnQuantityFormat; } }
            public DataColumn RateFormatColumn { get { return _columnRateFormat; } }
            public DataColumn StandardDateFormatColumn { get { return _columnStandardDateFormat; } }
            public DataColumn StandardDateTimeFormatColumn { get { return _columnStandardDateTimeFormat; } }

            /// <summary>
            /// Number of rows currently in Rows, including rows whose state is Deleted but not yet
            /// accepted; 0 for a new table.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Returns the row at a zero-based position cast to GlobalSettingsRow; positions
            /// outside 0 to Count-1 make Rows[index] throw IndexOutOfRangeException. For example,
            /// with one row added, this[0] returns it and this[1] throws.
            /// </summary>
            public GlobalSettingsRow this[int index] { get { return (GlobalSettingsRow)Rows[index]; } }

            /// <summary>
            /// DataTable.NewRow builds the row through NewRowFromBuilder below, so the cast to
            /// GlobalSettingsRow always holds. The row is detached until AddGlobalSettingsRow is
            /// called, and every cell starts as DBNull because no column here has a default value.
            /// </summary>
            public GlobalSettingsRow NewGlobalSettingsRow() { return (GlobalSettingsRow)NewRow(); }

            /// <summary>
            /// Attaches a row made by NewGlobalSettingsRow; Rows.Add throws ArgumentException if
            /// the row is already in this table or belongs to another one, and a typed property set
            /// before adding is kept.
            /// </summary>
            public void AddGlobalSettingsRow(GlobalSettingsRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out of the collection at once instead of marking it
            /// Deleted, so a later AcceptChanges or RejectChanges does not bring it back or record
            /// its removal.
            /// </summary>
            public void RemoveGlobalSettingsRow(GlobalSettingsRow row) { Rows.Remove(row); }

            /// <summary>
            /// base.Clone copies the structure through CreateInstance, and InitVars then points the
            /// copy's column fields at the copy's own Columns collection so the copy's row
            /// properties read the copy's columns rather than this table's.
            /// </summary>
            public override DataTable Clone()
            {
                // The cast succeeds because CreateInstance returns a GlobalSettingsDataTable,
                // which is the object base.Clone fills and returns.
                GlobalSettingsDataTable clone = (GlobalSettingsDataTable)base.Clone();
                // Must run before the clone is used; it is what keeps the copy's cached column
                // fields tied to the copy.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Called by the DataTable base when it needs a fresh instance, as in Clone; returning
            /// the typed class here is what lets Clone cast its result to GlobalSettingsDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new GlobalSettingsDataTable(); }

            /// <summary>
            /// The hook DataTable.NewRow and the base loading paths use to build rows, so each row
            /// in this table is a GlobalSettingsRow and the casts in the indexer and
            /// NewGlobalSettingsRow hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GlobalSettingsRow(builder); }

            /// <summary>
            /// Tells the DataTable base which row class this table creates, for places where it
            /// needs the row type itself, such as typed row arrays.
            /// </summary>
            protected override Type GetRowType() { return typeof(GlobalSettingsRow); }
        }

        /// <summary>A row of the GlobalSettings table.</summary>
        public partial class GlobalSettingsRow : DataRow
        {
            /// <summary>
            /// The owning table, cached once so each typed property can reach its column field
            /// without casting Table every time.
            /// </summary>
            private readonly GlobalSettingsDataTable _table;

            /// <summary>
            /// Only NewRowFromBuilder above builds these rows, through the builder the DataTable
            /// base passes in; internal keeps other assemblies from constructing one.
            /// </summary>
            internal GlobalSettingsRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is set by the base DataRow constructor from the builder, and rows of this
                // class come only from a GlobalSettingsDataTable, so the cast holds.
                _table = (GlobalSettingsDataTable)Table;
            }

            /// <summary>
            /// Reads and writes the CompanyParentName cell through the cached column. Trace: after
            /// setting "A", the getter returns "A"; after SetCompanyParentNameNull,
            /// IsCompanyParentNameNull returns true and the getter throws InvalidCastException,
            /// because the cell holds DBNull and (string) cannot cast it.
            /// </summary>
            public string CompanyParentName
            {
                // The cast is direct, with no null check or fallback, so any DBNull cell,
                // including a cell never set on a new row, makes this getter throw.
                get { return (string)this[_table.CompanyParentNameColumn]; }
                // Writing through the DataRow indexer checks the value against the column type and
                // raises the row's change events; on a row already in the table the row state
                // moves to Modified.
                set { this[_table.CompanyParentNameColumn] = value; }
            }

            /// <summary>
            /// Returns true while the cell holds DBNull; the getter is only usable when this
            /// returns false.
            /// </summary>
            public bool IsCompanyParentNameNull() { return IsNull(_table.CompanyParentNameColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, so afterwards IsCompanyParentNameNull returns true
            /// until a value is written again.
            /// </summary>
            public void SetCompanyParentNameNull() { this[_table.CompanyParentNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Same read, write and null pattern as CompanyParentName: the string getter throws on
            /// a DBNull cell, so check IsCompanyNameNull first.
            /// </summary>
            public string CompanyName
            {
                get { return (string)this[_table.CompanyNameColumn]; }
                set { this[_table.CompanyNameColumn] = value; }
            }

            public bool IsCompanyNameNull() { return IsNull(_table.CompanyNameColumn); }

            public void SetCompanyNameNull() { this[_table.CompanyNameColumn] = Convert.DBNull; }

            public string CompanyAddress
            {
                get { return (string)this[_table.CompanyAddressColumn]; }
                set { this[_table.CompanyAddressColumn] = value; }
            }

            public bool IsCompanyAddressNull() { return IsNull(_table.CompanyAddressColumn); }

            public void SetCompanyAddressNull() { this[_table.CompanyAddressColumn] = Convert.DBNull; }

            /// <summary>
            /// Same pattern as the other string properties; a new row holds DBNull here until a
            /// value is set.
            /// </summary>
            public string CompanyCity
            {
                get { return (string)this[_table.CompanyCityColumn]; }
                set { this[_table.CompanyCityColumn] = value; }
            }

            public bool IsCompanyCityNull() { return IsNull(_table.CompanyCityColumn); }

            public void SetCompanyCityNull() { this[_table.CompanyCityColumn] = Convert.DBNull; }

            public string CompanyPIN
            {
                get { return (string)this[_table.CompanyPINColumn]; }
                set { this[_table.CompanyPINColumn] = value; }
            }

            public bool IsCompanyPINNull() { return IsNull(_table.CompanyPINColumn); }

            public void SetCompanyPINNull() { this[_table.CompanyPINColumn] = Convert.DBNull; }

            public string CompanyOfficePhone1
            {
                get { return (string)this[_table.CompanyOfficePhone1Column]; }
                set { this[_table.CompanyOfficePhone1Column] = value; }
            }

            public bool IsCompanyOfficePhone1Null() { return IsNull(_table.CompanyOfficePhone1Column); }

            public void SetCompanyOfficePhone1Null() { this[_table.CompanyOfficePhone1Column] = Convert.DBNull; }

            public string CompanyLSTNo
            {
                get { return (string)this[_table.CompanyLSTNoColumn]; }
                set { this[_table.CompanyLSTNoColumn] = value; }
            }

            public bool IsCompanyLSTNoNull() { return IsNull(_table.CompanyLSTNoColumn); }

            public void SetCompanyLSTNoNull() { this[_table.CompanyLSTNoColumn] = Convert.DBNull; }

            /// <summary>
            /// The stored format string is returned as is; this row does not apply it to any
            /// number.
            /// </summary>
            public string AmountFormat
            {
                get { return (string)this[_table.AmountFormatColumn]; }
                set { this[_table.AmountFormatColumn] = value; }
            }

            public bool IsAmountFormatNull() { return IsNull(_table.AmountFormatColumn); }

            public void SetAmountFormatNull() { this[_table.AmountFormatColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes the cell as int. Trace: set to 3, read back 3; on a new row the cell is
            /// DBNull and (int) throws InvalidCastException, so IsBaseCurrencyIdNull must be
            /// checked first.
            /// </summary>
            public int BaseCurrencyId
            {
                get { return (int)this[_table.BaseCurrencyIdColumn]; }
                // The int is boxed into the cell; the column type is Int32, so it is stored
                // without conversion.
                set { this[_table.BaseCurrencyIdColumn] = value; }
            }

            public bool IsBaseCurrencyIdNull() { return IsNull(_table.BaseCurrencyIdColumn); }

            /// <summary>
            /// Puts BaseCurrencyId back to DBNull, the only way to clear a value-type column
            /// through this class since int itself cannot be null.
            /// </summary>
            public void SetBaseCurrencyIdNull() { this[_table.BaseCurrencyIdColumn] = Convert.DBNull; }

            public string BaseCurrencyName
            {
                get { return (string)this[_table.BaseCurrencyNameColumn]; }
                set { this[_table.BaseCurrencyNameColumn] = value; }
            }

            public bool IsBaseCurrencyNameNull() { return IsNull(_table.BaseCurrencyNameColumn); }

            public void SetBaseCurrencyNameNull() { this[_table.BaseCurrencyNameColumn] = Convert.DBNull; }

            public string BaseCurrencyShortCode
            {
                get { return (string)this[_table.BaseCurrencyShortCodeColumn]; }
                set { this[_table.BaseCurrencyShortCodeColumn] = value; }
            }

            public bool IsBaseCurrencyShortCodeNull() { return IsNull(_table.BaseCurrencyShortCodeColumn); }

            public void SetBaseCurrencyShortCodeNull() { this[_table.BaseCurrencyShortCodeColumn] = Convert.DBNull; }

            public string BaseCurrencySymbol
            {
                get { return (string)this[_table.BaseCurrencySymbolColumn]; }
                set { this[_table.BaseCurrencySymbolColumn] = value; }
            }

            public bool IsBaseCurrencySymbolNull() { return IsNull(_table.BaseCurrencySymbolColumn); }

            public void SetBaseCurrencySymbolNull() { this[_table.BaseCurrencySymbolColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes the cell as DateTime; a DBNull cell throws InvalidCastException, so
            /// IsCurrentDateNull has to be false before reading.
            /// </summary>
            public DateTime CurrentDate
            {
                get { return (DateTime)this[_table.CurrentDateColumn]; }
                set { this[_table.CurrentDateColumn] = value; }
            }

            /// <summary>
            /// DateTime has no null value, so this check is the only way to tell an unset
            /// CurrentDate from a real one.
            /// </summary>
            public bool IsCurrentDateNull() { return IsNull(_table.CurrentDateColumn); }

            public void SetCurrentDateNull() { this[_table.CurrentDateColumn] = Convert.DBNull; }

            /// <summary>
            /// Int column read by unboxing; like BaseCurrencyId, it throws on DBNull and must be
            /// guarded with IsCurrentPOSStockPointIdNull.
            /// </summary>
            public int CurrentPOSStockPointId
            {
                get { return (int)this[_table.CurrentPOSStockPointIdColumn]; }
                set { this[_table.CurrentPOSStockPointIdColumn] = value; }
            }

            public bool IsCurrentPOSStockPointIdNull() { return IsNull(_table.CurrentPOSStockPointIdColumn); }

            public void SetCurrentPOSStockPointIdNull() { this[_table.CurrentPOSStockPointIdColumn] = Convert.DBNull; }

            public string CurrentPOSStockPointName
            {
                get { return (string)this[_table.CurrentPOSStockPointNameColumn]; }
                set { this[_table.CurrentPOSStockPointNameColumn] = value; }
            }

            public bool IsCurrentPOSStockPointNameNull() { return IsNull(_table.CurrentPOSStockPointNameColumn); }

            public void SetCurrentPOSStockPointNameNull() { this[_table.CurrentPOSStockPointNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Same int unboxing pattern: read only after IsCurrentTerminalIdNull returns false.
            /// </summary>
            public int CurrentTerminalId
            {
                get { return (int)this[_table.CurrentTerminalIdColumn]; }
                set { this[_table.CurrentTerminalIdColumn] = value; }
            }

            public bool IsCurrentTerminalIdNull() { return IsNull(_table.CurrentTerminalIdColumn); }

            public void SetCurrentTerminalIdNull() { this[_table.CurrentTerminalIdColumn] = Convert.DBNull; }

            public string CurrentTerminalName
            {
                get { return (string)this[_table.CurrentTerminalNameColumn]; }
                set { this[_table.CurrentTerminalNameColumn] = value; }
            }

            public bool IsCurrentTerminalNameNull() { return IsNull(_table.CurrentTerminalNameColumn); }

            public void SetCurrentTerminalNameNull() { this[_table.CurrentTerminalNameColumn] = Convert.DBNull; }

            public string CurrentUserFullName
            {
                get { return (string)this[_table.CurrentUserFullNameColumn]; }
                set { this[_table.CurrentUserFullNameColumn] = value; }
            }

            public bool IsCurrentUserFullNameNull() { return IsNull(_table.CurrentUserFullNameColumn); }

            public void SetCurrentUserFullNameNull() { this[_table.CurrentUserFullNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Same int unboxing pattern as the other Id properties: reading a DBNull cell throws
            /// InvalidCastException.
            /// </summary>
            public int CurrentUserId
            {
                get { return (int)this[_table.CurrentUserIdColumn]; }
                set { this[_table.CurrentUserIdColumn] = value; }
            }

            public bool IsCurrentUserIdNull() { return IsNull(_table.CurrentUserIdColumn); }

            public void SetCurrentUserIdNull() { this[_table.CurrentUserIdColumn] = Convert.DBNull; }

            public string CurrentUserName
            {
                get { return (string)this[_table.CurrentUserNameColumn]; }
                set { this[_table.CurrentUserNameColumn] = value; }
            }

            public bool IsCurrentUserNameNull() { return IsNull(_table.CurrentUserNameColumn); }

            public void SetCurrentUserNameNull() { this[_table.CurrentUserNameColumn] = Convert.DBNull; }

            public string CurrentUserRoleName
            {
                get { return (string)this[_table.CurrentUserRoleNameColumn]; }
                set { this[_table.CurrentUserRoleNameColumn] = value; }
            }

            public bool IsCurrentUserRoleNameNull() { return IsNull(_table.CurrentUserRoleNameColumn); }

            public void SetCurrentUserRoleNameNull() { this[_table.CurrentUserRoleNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Returns the stored format string unchanged; applying it to a date is left to the
            /// caller.
            /// </summary>
            public string LongDateFormat
            {
                get { return (string)this[_table.LongDateFormatColumn]; }
                set { this[_table.LongDateFormatColumn] = value; }
            }

            public bool IsLongDateFormatNull() { return IsNull(_table.LongDateFormatColumn); }

            public void SetLongDateFormatNull() { this[_table.LongDateFormatColumn] = Convert.DBNull; }

            public string LongDateTimeFormat
            {
                get { return (string)this[_table.LongDateTimeFormatColumn]; }
                set { this[_table.LongDateTimeFormatColumn] = value; }
            }

            public bool IsLongDateTimeFormatNull() { return IsNull(_table.LongDateTimeFormatColumn); }

            public void SetLongDateTimeFormatNull() { this[_table.LongDateTimeFormatColumn] = Convert.DBNull; }

            public string CompanyContactPerson
            {
                get { return (string)this[_table.CompanyContactPersonColumn]; }
                set { this[_table.CompanyContactPersonColumn] = value; }
            }

            public bool IsCompanyContactPersonNull() { return IsNull(_table.CompanyContactPersonColumn); }

            public void SetCompanyContactPersonNull() { this[_table.CompanyContactPersonColumn] = Convert.DBNull; }

            public string CompanyCountry
            {
                get { return (string)this[_table.CompanyCountryColumn]; }
                set { this[_table.CompanyCountryColumn] = value; }
            }

            public bool IsCompanyCountryNull() { return IsNull(_table.CompanyCountryColumn); }

            public void SetCompanyCountryNull() { this[_table.CompanyCountryColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime column read by unboxing, so an unset CompanyCSTDate has to be detected with
            /// IsCompanyCSTDateNull rather than by comparing with a sentinel date.
            /// </summary>
            public DateTime CompanyCSTDate
            {
                get { return (DateTime)this[_table.CompanyCSTDateColumn]; }
                set { this[_table.CompanyCSTDateColumn] = value; }
            }

            public bool IsCompanyCSTDateNull() { return IsNull(_table.CompanyCSTDateColumn); }

            public void SetCompanyCSTDateNull() { this[_table.CompanyCSTDateColumn] = Convert.DBNull; }

            public string CompanyCSTNo
            {
                get { return (string)this[_table.CompanyCSTNoColumn]; }
                set { this[_table.CompanyCSTNoColumn] = value; }
            }

            public bool IsCompanyCSTNoNull() { return IsNull(_table.CompanyCSTNoColumn); }

            public void SetCompanyCSTNoNull() { this[_table.CompanyCSTNoColumn] = Convert.DBNull; }

            public string CompanyCUID
            {
                get { return (string)this[_table.CompanyCUIDColumn]; }
                set { this[_table.CompanyCUIDColumn] = value; }
            }

            public bool IsCompanyCUIDNull() { return IsNull(_table.CompanyCUIDColumn); }

            public void SetCompanyCUIDNull() { this[_table.CompanyCUIDColumn] = Convert.DBNull; }

            public string CompanyDistrict
            {
                get { return (string)this[_table.CompanyDistrictColumn]; }
                set { this[_table.CompanyDistrictColumn] = value; }
            }

            public bool IsCompanyDistrictNull() { return IsNull(_table.CompanyDistrictColumn); }

            public void SetCompanyDistrictNull() { this[_table.CompanyDistrictColumn] = Convert.DBNull; }

            public string CompanyEmail1
            {
                get { return (string)this[_table.CompanyEmail1Column]; }
                set { this[_table.CompanyEmail1Column] = value; }
            }

            public bool IsCompanyEmail1Null() { return IsNull(_table.CompanyEmail1Column); }

            public void SetCompanyEmail1Null() { this[_table.CompanyEmail1Column] = Convert.DBNull; }

            public string CompanyEmail2
            {
                get { return (string)this[_table.CompanyEmail2Column]; }
                set { this[_table.CompanyEmail2Column] = value; }
            }

            public bool IsCompanyEmail2Null() { return IsNull(_table.CompanyEmail2Column); }

            public void SetCompanyEmail2Null() { this[_table.CompanyEmail2Column] = Convert.DBNull; }

            public string CompanyFax
            {
                get { return (string)this[_table.CompanyFaxColumn]; }
                set { this[_table.CompanyFaxColumn] = value; }
            }

            public bool IsCompanyFaxNull() { return IsNull(_table.CompanyFaxColumn); }

            public void SetCompanyFaxNull() { this[_table.CompanyFaxColumn] = Convert.DBNull; }

            /// <summary>
            /// CompanyId reads as a string because its column is typed string, so a numeric-looking
            /// value such as "12" comes back as text and needs conversion by the caller.
            /// </summary>
            public string CompanyId
            {
                get { return (string)this[_table.CompanyIdColumn]; }
                set { this[_table.CompanyIdColumn] = value; }
            }

            public bool IsCompanyIdNull() { return IsNull(_table.CompanyIdColumn); }

            public void SetCompanyIdNull() { this[_table.CompanyIdColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime column with the same unboxing rule: DBNull throws, so IsCompanyLSTDateNull
            /// must be tested first.
            /// </summary>
            public DateTime CompanyLSTDate
            {
                get { return (DateTime)this[_table.CompanyLSTDateColumn]; }
                set { this[_table.CompanyLSTDateColumn] = value; }
            }

            public bool IsCompanyLSTDateNull() { return IsNull(_table.CompanyLSTDateColumn); }

            public void SetCompanyLSTDateNull() { this[_table.CompanyLSTDateColumn] = Convert.DBNull; }

            public string CompanyMobile
            {
                get { return (string)this[_table.CompanyMobileColumn]; }
                set { this[_table.CompanyMobileColumn] = value; }
            }

            public bool IsCompanyMobileNull() { return IsNull(_table.CompanyMobileColumn); }

            public void SetCompanyMobileNull() { this[_table.CompanyMobileColumn] = Convert.DBNull; }

            public string CompanyModeOfOperation
            {
                get { return (string)this[_table.CompanyModeOfOperationColumn]; }
                set { this[_table.CompanyModeOfOperationColumn] = value; }
            }

            public bool IsCompanyModeOfOperationNull() { return IsNull(_table.CompanyModeOfOperationColumn); }

            public void SetCompanyModeOfOperationNull() { this[_table.CompanyModeOfOperationColumn] = Convert.DBNull; }

            public string CompanyOfficePhone2
            {
                get { return (string)this[_table.CompanyOfficePhone2Column]; }
                set { this[_table.CompanyOfficePhone2Column] = value; }
            }

            public bool IsCompanyOfficePhone2Null() { return IsNull(_table.CompanyOfficePhone2Column); }

            public void SetCompanyOfficePhone2Null() { this[_table.CompanyOfficePhone2Column] = Convert.DBNull; }

            public string CompanyOfficePhone3
            {
                get { return (string)this[_table.CompanyOfficePhone3Column]; }
                set { this[_table.CompanyOfficePhone3Column] = value; }
            }

            public bool IsCompanyOfficePhone3Null() { return IsNull(_table.CompanyOfficePhone3Column); }

            public void SetCompanyOfficePhone3Null() { this[_table.CompanyOfficePhone3Column] = Convert.DBNull; }

            /// <summary>
            /// DateTime unboxing getter; a row where this date was never set throws here instead of
            /// returning DateTime.MinValue.
            /// </summary>
            public DateTime CompanyOperationStartDate
            {
                get { return (DateTime)this[_table.CompanyOperationStartDateColumn]; }
                set { this[_table.CompanyOperationStartDateColumn] = value; }
            }

            public bool IsCompanyOperationStartDateNull() { return IsNull(_table.CompanyOperationStartDateColumn); }

            public void SetCompanyOperationStartDateNull() { this[_table.CompanyOperationStartDateColumn] = Convert.DBNull; }

            public string CompanyParentCUID
            {
                get { return (string)this[_table.CompanyParentCUIDColumn]; }
                set { this[_table.CompanyParentCUIDColumn] = value; }
            }

            public bool IsCompanyParentCUIDNull() { return IsNull(_table.CompanyParentCUIDColumn); }

            public void SetCompanyParentCUIDNull() { this[_table.CompanyParentCUIDColumn] = Convert.DBNull; }

            public string CompanyResidencePhone
            {
                get { return (string)this[_table.CompanyResidencePhoneColumn]; }
                set { this[_table.CompanyResidencePhoneColumn] = value; }
            }

            public bool IsCompanyResidencePhoneNull() { return IsNull(_table.CompanyResidencePhoneColumn); }

            public void SetCompanyResidencePhoneNull() { this[_table.CompanyResidencePhoneColumn] = Convert.DBNull; }

            public string CompanyShortName
            {
                get { return (string)this[_table.CompanyShortNameColumn]; }
                set { this[_table.CompanyShortNameColumn] = value; }
            }

            public bool IsCompanyShortNameNull() { return IsNull(_table.CompanyShortNameColumn); }

            public void SetCompanyShortNameNull() { this[_table.CompanyShortNameColumn] = Convert.DBNull; }

            public string CompanySiteKey
            {
                get { return (string)this[_table.CompanySiteKeyColumn]; }
                set { this[_table.CompanySiteKeyColumn] = value; }
            }

            public bool IsCompanySiteKeyNull() { return IsNull(_table.CompanySiteKeyColumn); }

            public void SetCompanySiteKeyNull() { this[_table.CompanySiteKeyColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes as long to match the Int64 column; setting 1200 stores and returns 1200L,
            /// while a DBNull cell throws InvalidCastException.
            /// </summary>
            public long CompanySQFTSize
            {
                get { return (long)this[_table.CompanySQFTSizeColumn]; }
                set { this[_table.CompanySQFTSizeColumn] = value; }
            }

            public bool IsCompanySQFTSizeNull() { return IsNull(_table.CompanySQFTSizeColumn); }

            public void SetCompanySQFTSizeNull() { this[_table.CompanySQFTSizeColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime unboxing getter guarded by IsCompanyStartDateNull, same as the other date
            /// properties.
            /// </summary>
            public DateTime CompanyStartDate
            {
                get { return (DateTime)this[_table.CompanyStartDateColumn]; }
                set { this[_table.CompanyStartDateColumn] = value; }
            }

            public bool IsCompanyStartDateNull() { return IsNull(_table.CompanyStartDateColumn); }

            public void SetCompanyStartDateNull() { this[_table.CompanyStartDateColumn] = Convert.DBNull; }

            public string CompanyState
            {
                get { return (string)this[_table.CompanyStateColumn]; }
                set { this[_table.CompanyStateColumn] = value; }
            }

            public bool IsCompanyStateNull() { return IsNull(_table.CompanyStateColumn); }

            public void SetCompanyStateNull() { this[_table.CompanyStateColumn] = Convert.DBNull; }

            public string CompanySTDCode
            {
                get { return (string)this[_table.CompanySTDCodeColumn]; }
                set { this[_table.CompanySTDCodeColumn] = value; }
            }

            public bool IsCompanySTDCodeNull() { return IsNull(_table.CompanySTDCodeColumn); }

            public void SetCompanySTDCodeNull() { this[_table.CompanySTDCodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes as decimal to match the Decimal column; setting 1500.50m returns 1500.50m
            /// with its scale kept, and a DBNull cell throws.
            /// </summary>
            public decimal CompanyTargetSales
            {
                get { return (decimal)this[_table.CompanyTargetSalesColumn]; }
                set { this[_table.CompanyTargetSalesColumn] = value; }
            }

            public bool IsCompanyTargetSalesNull() { return IsNull(_table.CompanyTargetSalesColumn); }

            public void SetCompanyTargetSalesNull() { this[_table.CompanyTargetSalesColumn] = Convert.DBNull; }

            public string CompanyTaxGroup
            {
                get { return (string)this[_table.CompanyTaxGroupColumn]; }
                set { this[_table.CompanyTaxGroupColumn] = value; }
            }

            public bool IsCompanyTaxGroupNull() { return IsNull(_table.CompanyTaxGroupColumn); }

            public void SetCompanyTaxGroupNull() { this[_table.CompanyTaxGroupColumn] = Convert.DBNull; }

            public string CompanyWebSite
            {
                get { return (string)this[_table.CompanyWebSiteColumn]; }
                set { this[_table.CompanyWebSiteColumn] = value; }
            }

            public bool IsCompanyWebSiteNull() { return IsNull(_table.CompanyWebSiteColumn); }

            public void SetCompanyWebSiteNull() { this[_table.CompanyWebSiteColumn] = Convert.DBNull; }

            /// <summary>
            /// String format value returned unchanged, with the same DBNull rule as the other
            /// string properties.
            /// </summary>
            public string QuantityFormat
            {
                get { return (string)this[_table.QuantityFormatColumn]; }
                set { this[_table.QuantityFormatColumn] = value; }
            }

            public bool IsQuantityFormatNull() { return IsNull(_table.QuantityFormatColumn); }

            public void SetQuantityFormatNull() { this[_table.QuantityFormatColumn] = Convert.DBNull; }

            public string RateFormat
            {
                get { return (string)this[_table.RateFormatColumn]; }
                set { this[_table.RateFormatColumn] = value; }
            }

            public bool IsRateFormatNull() { return IsNull(_table.RateFormatColumn); }

            public void SetRateFormatNull() { this[_table.RateFormatColumn] = Convert.DBNull; }

            public string StandardDateFormat
            {
                get { return (string)this[_table.StandardDateFormatColumn]; }
                set { this[_table.StandardDateFormatColumn] = value; }
            }

            public bool IsStandardDateFormatNull() { return IsNull(_table.StandardDateFormatColumn); }

            public void SetStandardDateFormatNull() { this[_table.StandardDateFormatColumn] = Convert.DBNull; }

            /// <summary>
            /// The last GlobalSettings property; like every getter in this row it throws on a
            /// DBNull cell, so IsStandardDateTimeFormatNull must be checked first.
            /// </summary>
            public string StandardDateTimeFormat
            {
                get { return (string)this[_table.StandardDateTimeFormatColumn]; }
                set { this[_table.StandardDateTimeFormatColumn] = value; }
            }

            public bool IsStandardDateTimeFormatNull() { return IsNull(_table.StandardDateTimeFormatColumn); }

            public void SetStandardDateTimeFormatNull() { this[_table.StandardDateTimeFormatColumn] = Convert.DBNull; }
        }

        /// <summary>The v_Store table.</summary>
        [Serializable]
        public partial class v_StoreDataTable : TypedTableBase<v_StoreRow>
        {

            /// <summary>
            /// Sets only the table name; no columns are added here, so a new v_StoreDataTable has
            /// an empty Columns collection and its rows have no cells.
            /// </summary>
            public v_StoreDataTable()
            {
                // The name used by Tables["v_Store"] and in DataSet XML; it has to stay distinct
                // from the other three names for the DataSet constructor's Tables.Add calls to
                // succeed.
                TableName = "v_Store";
            }

            /// <summary>
            /// Restores a serialized v_Store table through the base constructor and then calls
            /// InitVars, matching the GlobalSettings table's restore path.
            /// </summary>
            protected v_StoreDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // InitVars here has no fields to rebind, so this call changes nothing for this
                // class.
                InitVars();
            }

            /// <summary>
            /// Empty because this class keeps no cached column fields; it stays so Clone and the
            /// serialization constructor follow the same sequence as GlobalSettingsDataTable.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Number of rows in Rows, counting rows marked Deleted until changes are accepted; 0
            /// on a new table.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Zero-based typed access to Rows; an index at or past Count throws
            /// IndexOutOfRangeException.
            /// </summary>
            public v_StoreRow this[int index] { get { return (v_StoreRow)Rows[index]; } }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the result is a detached v_StoreRow that
            /// joins the table only when Addv_StoreRow is called.
            /// </summary>
            public v_StoreRow Newv_StoreRow() { return (v_StoreRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row that already belongs to this or another table with
            /// ArgumentException.
            /// </summary>
            public void Addv_StoreRow(v_StoreRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row from the collection outright rather than marking it Deleted.
            /// </summary>
            public void Removev_StoreRow(v_StoreRow row) { Rows.Remove(row); }

            /// <summary>
            /// Copies structure through CreateInstance and then runs InitVars on the copy, the same
            /// steps GlobalSettingsDataTable.Clone takes.
            /// </summary>
            public override DataTable Clone()
            {
                // The cast holds because CreateInstance returns a v_StoreDataTable.
                v_StoreDataTable clone = (v_StoreDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets the DataTable base make an empty v_StoreDataTable, which Clone relies on for
            /// its cast.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_StoreDataTable(); }

            /// <summary>
            /// Ensures every row created for this table is a v_StoreRow, which the indexer and
            /// Newv_StoreRow cast to.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_StoreRow(builder); }

            /// <summary>
            /// Reports v_StoreRow as the row class to the DataTable base.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_StoreRow); }
        }

        /// <summary>A row of the v_Store table.</summary>
        public partial class v_StoreRow : DataRow
        {
            /// <summary>
            /// The owning typed table, cached when the row is built.
            /// </summary>
            private readonly v_StoreDataTable _table;

            /// <summary>
            /// Built only through v_StoreDataTable.NewRowFromBuilder, from the builder the
            /// DataTable base supplies.
            /// </summary>
            internal v_StoreRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because v_StoreRow instances come only from a v_StoreDataTable.
                _table = (v_StoreDataTable)Table;
            }
        }

        /// <summary>The ReportHeaderFooter table.</summary>
        [Serializable]
        public partial class ReportHeaderFooterDataTable : TypedTableBase<ReportHeaderFooterRow>
        {

            /// <summary>
            /// Sets only the table name; as with v_Store, no columns are added in this constructor,
            /// so a new table starts with an empty Columns collection.
            /// </summary>
            public ReportHeaderFooterDataTable()
            {
                // The key for Tables["ReportHeaderFooter"] and the element name used in DataSet
                // XML.
                TableName = "ReportHeaderFooter";
            }

            /// <summary>
            /// Deserialization path: the base constructor restores the table, then InitVars runs.
            /// </summary>
            protected ReportHeaderFooterDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // No column fields exist in this class, so InitVars has nothing to rebind.
                InitVars();
            }

            /// <summary>
            /// Empty counterpart of GlobalSettingsDataTable.InitVars, kept so Clone and the
            /// serialization constructor run the same steps.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Rows in the table, Deleted rows included until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed zero-based access; out-of-range indexes throw IndexOutOfRangeException from
            /// Rows.
            /// </summary>
            public ReportHeaderFooterRow this[int index] { get { return (ReportHeaderFooterRow)Rows[index]; } }

            /// <summary>
            /// Returns a detached ReportHeaderFooterRow built through NewRowFromBuilder; it must be
            /// passed to AddReportHeaderFooterRow to join the table.
            /// </summary>
            public ReportHeaderFooterRow NewReportHeaderFooterRow() { return (ReportHeaderFooterRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException if the row already belongs to a table.
            /// </summary>
            public void AddReportHeaderFooterRow(ReportHeaderFooterRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out of Rows immediately instead of marking it Deleted.
            /// </summary>
            public void RemoveReportHeaderFooterRow(ReportHeaderFooterRow row) { Rows.Remove(row); }

            /// <summary>
            /// Base structure copy via CreateInstance, followed by InitVars on the copy.
            /// </summary>
            public override DataTable Clone()
            {
                // Cast is valid because CreateInstance returns a ReportHeaderFooterDataTable.
                ReportHeaderFooterDataTable clone = (ReportHeaderFooterDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Supplies the typed empty instance that base.Clone fills.
            /// </summary>
            protected override DataTable CreateInstance() { return new ReportHeaderFooterDataTable(); }

            /// <summary>
            /// Makes every row of this table a ReportHeaderFooterRow so the typed casts above
            /// succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReportHeaderFooterRow(builder); }

            /// <summary>
            /// Reports ReportHeaderFooterRow as the row class to the DataTable base.
            /// </summary>
            protected override Type GetRowType() { return typeof(ReportHeaderFooterRow); }
        }

        /// <summary>A row of the ReportHeaderFooter table.</summary>
        public partial class ReportHeaderFooterRow : DataRow
        {
            /// <summary>
            /// Owning typed table, cached at construction.
            /// </summary>
            private readonly ReportHeaderFooterDataTable _table;

            /// <summary>
            /// Constructed only by ReportHeaderFooterDataTable.NewRowFromBuilder.
            /// </summary>
            internal ReportHeaderFooterRow(DataRowBuilder builder)
                : base(builder)
            {
                // Safe cast in practice: rows of this class are built only by a
                // ReportHeaderFooterDataTable.
                _table = (ReportHeaderFooterDataTable)Table;
            }
        }

        /// <summary>The V_ADMCMP table.</summary>
        [Serializable]
        public partial class V_ADMCMPDataTable : TypedTableBase<V_ADMCMPRow>
        {

            /// <summary>
            /// Sets only the table name; no columns are added in this constructor.
            /// </summary>
            public V_ADMCMPDataTable()
            {
                // The key for Tables["V_ADMCMP"] and the table's XML element name; it must differ
                // from the other three table names.
                TableName = "V_ADMCMP";
            }

            /// <summary>
            /// Restore path for a serialized V_ADMCMP table, ending with InitVars like the other
            /// tables.
            /// </summary>
            protected V_ADMCMPDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Has no effect here because InitVars is empty for this class.
                InitVars();
            }

            /// <summary>
            /// Empty because the class caches no column fields; present so the Clone and restore
            /// steps match the other tables.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Row count including rows marked Deleted until changes are accepted; 0 on a new
            /// table.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Typed zero-based access to Rows; an index outside 0 to Count-1 throws
            /// IndexOutOfRangeException.
            /// </summary>
            public V_ADMCMPRow this[int index] { get { return (V_ADMCMPRow)Rows[index]; } }

            /// <summary>
            /// Detached V_ADMCMPRow built through NewRowFromBuilder; it joins the table only
            /// through AddV_ADMCMPRow.
            /// </summary>
            public V_ADMCMPRow NewV_ADMCMPRow() { return (V_ADMCMPRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException for a row already attached to a table.
            /// </summary>
            public void AddV_ADMCMPRow(V_ADMCMPRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row from the collection at once rather than marking it Deleted.
            /// </summary>
            public void RemoveV_ADMCMPRow(V_ADMCMPRow row) { Rows.Remove(row); }

            /// <summary>
            /// Copies structure through CreateInstance, then runs InitVars on the copy.
            /// </summary>
            public override DataTable Clone()
            {
                // Cast is valid because CreateInstance returns a V_ADMCMPDataTable.
                V_ADMCMPDataTable clone = (V_ADMCMPDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Gives the DataTable base a typed empty instance so Clone's cast holds.
            /// </summary>
            protected override DataTable CreateInstance() { return new V_ADMCMPDataTable(); }

            /// <summary>
            /// Ensures each row created for this table is a V_ADMCMPRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new V_ADMCMPRow(builder); }

            /// <summary>
            /// Reports V_ADMCMPRow as the row class to the DataTable base.
            /// </summary>
            protected override Type GetRowType() { return typeof(V_ADMCMPRow); }
        }

        /// <summary>A row of the V_ADMCMP table.</summary>
        public partial class V_ADMCMPRow : DataRow
        {
            /// <summary>
            /// Owning typed table, cached when the row is constructed.
            /// </summary>
            private readonly V_ADMCMPDataTable _table;

            /// <summary>
            /// Only V_ADMCMPDataTable.NewRowFromBuilder creates these rows.
            /// </summary>
            internal V_ADMCMPRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because V_ADMCMPRow instances come only from a V_ADMCMPDataTable.
                _table = (V_ADMCMPDataTable)Table;
            }
        }
    }
}
