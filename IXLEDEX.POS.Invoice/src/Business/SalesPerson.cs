/*
 * Maps rows of the dbo.v_SalesPersonSearch view onto a LINQ to SQL entity class. Each column
 * attribute names the private field that LINQ to SQL fills directly through Storage, gives the
 * database type, and sets UpdateCheck.Never. The public properties wrap those fields with setters
 * that assign only when the value actually changes and raise no change notifications. DataVersion
 * is the one column marked as the row version, so it is the one used for concurrency and refreshed
 * from the database.
 */
namespace IXLEDEX.POS.Invoice.Business
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System;

    /// <summary>
    /// Binds the class to a view, not a base table, so a Table&lt;SalesPerson&gt; taken from a
    /// DataContext queries that view.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.v_SalesPersonSearch")]
    public class SalesPerson
    {

        /// <summary>
        /// LINQ to SQL writes query results straight into these fields because each column
        /// attribute names its field in Storage, so the property setters are not run during
        /// materialization.
        /// </summary>
        private int _SalesPersonId;

        private string _SpNo;

        private string _FName;

        private string _MName;

        private string _LName;

        private string _SalesPersonName;

        private string _Address1;

        private string _Address2;

        private string _Address3;

        /// <summary>
        /// Nullable because the CityId column allows null, so a row with no city comes back as null
        /// rather than 0.
        /// </summary>
        private System.Nullable<int> _CityId;

        private string _City;

        private string _Pin;

        private string _Phone1;

        private string _Phone2;

        private string _Email;

        private string _Mobile;

        /// <summary>
        /// Nullable to match the nullable Date column; a missing date of birth stays null.
        /// </summary>
        private System.Nullable<System.DateTime> _DOB;

        /// <summary>
        /// A nullable char matches the single-character Char(1) column, and null stands for an
        /// empty value.
        /// </summary>
        private System.Nullable<char> _Gender;

        private string _GenderDisplay;

        private int _IsExtinct;

        private System.DateTime _CreatedOn;

        private int _CreatedById;

        private string _CreatedBy;

        private System.DateTime _LastModifiedOn;

        private int _LastModifiedById;

        private string _LastModifiedBy;

        /// <summary>
        /// Holds the rowversion bytes as a Binary rather than a number.
        /// </summary>
        private System.Data.Linq.Binary _DataVersion;

        private string _SearchString;

        /// <summary>
        /// LINQ to SQL needs this public parameterless constructor to create an instance for each
        /// row it reads.
        /// </summary>
        public SalesPerson()
        {
        }

        /// <summary>
        /// Every column here uses UpdateCheck.Never, so none of these values are compared against
        /// the database during an update; concurrency rests on the DataVersion column alone.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SalesPersonId", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int SalesPersonId
        {
            get
            {
                return this._SalesPersonId;
            }
            // Assigns only on a real change and raises no events. Since the class does not signal
            // changes, the DataContext detects edits by comparing against its original copy of the
            // entity.
            set
            {
                if ((this._SalesPersonId != value))
                {
                    this._SalesPersonId = value;
                }
            }
        }

        /// <summary>
        /// Marked CanBeNull = false to match the NOT NULL column, as are FName, LName, CreatedBy,
        /// LastModifiedBy, DataVersion and SearchString.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SpNo", DbType = "VarChar(20) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string SpNo
        {
            get
            {
                return this._SpNo;
            }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // instance leaves the field as it is.
                if ((this._SpNo != value))
                {
                    this._SpNo = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FName", DbType = "VarChar(50) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string FName
        {
            get
            {
                return this._FName;
            }
            set
            {
                if ((this._FName != value))
                {
                    this._FName = value;
                }
            }
        }

        /// <summary>
        /// Unlike FName and LName, the middle-name column allows null, so this property can be null
        /// for a row read from the view.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MName", DbType = "VarChar(50)", UpdateCheck = UpdateCheck.Never)]
        public string MName
        {
            get
            {
                return this._MName;
            }
            set
            {
                if ((this._MName != value))
                {
                    this._MName = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LName", DbType = "VarChar(50) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string LName
        {
            get
            {
                return this._LName;
            }
            set
            {
                if ((this._LName != value))
                {
                    this._LName = value;
                }
            }
        }

        /// <summary>
        /// The column allows null, so a sales person can be returned with no SalesPersonName value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SalesPersonName", DbType = "VarChar(152)", UpdateCheck = UpdateCheck.Never)]
        public string SalesPersonName
        {
            get
            {
                return this._SalesPersonName;
            }
            set
            {
                if ((this._SalesPersonName != value))
                {
                    this._SalesPersonName = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Address1", DbType = "VarChar(100)", UpdateCheck = UpdateCheck.Never)]
        public string Address1
        {
            get
            {
                return this._Address1;
            }
            set
            {
                if ((this._Address1 != value))
                {
                    this._Address1 = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Address2", DbType = "VarChar(100)", UpdateCheck = UpdateCheck.Never)]
        public string Address2
        {
            get
            {
                return this._Address2;
            }
            set
            {
                if ((this._Address2 != value))
                {
                    this._Address2 = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Address3", DbType = "VarChar(100)", UpdateCheck = UpdateCheck.Never)]
        public string Address3
        {
            get
            {
                return this._Address3;
            }
            set
            {
                if ((this._Address3 != value))
                {
                    this._Address3 = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CityId", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
        public System.Nullable<int> CityId
        {
            get
            {
                return this._CityId;
            }
            set
            {
                // The lifted comparison treats two nulls as equal, so setting null over null does
                // nothing, while null versus 5 counts as a change and is assigned.
                if ((this._CityId != value))
                {
                    this._CityId = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_City", DbType = "VarChar(50)", UpdateCheck = UpdateCheck.Never)]
        public string City
        {
            get
            {
                return this._City;
            }
            set
            {
                if ((this._City != value))
                {
                    this._City = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Pin", DbType = "VarChar(10)", UpdateCheck = UpdateCheck.Never)]
        public string Pin
        {
            get
            {
                return this._Pin;
            }
            set
            {
                if ((this._Pin != value))
                {
                    this._Pin = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Phone1", DbType = "VarChar(15)", UpdateCheck = UpdateCheck.Never)]
        public string Phone1
        {
            get
            {
                return this._Phone1;
            }
            set
            {
                if ((this._Phone1 != value))
                {
                    this._Phone1 = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Phone2", DbType = "VarChar(15)", UpdateCheck = UpdateCheck.Never)]
        public string Phone2
        {
            get
            {
                return this._Phone2;
            }
            set
            {
                if ((this._Phone2 != value))
                {
                    this._Phone2 = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Email", DbType = "VarChar(100)", UpdateCheck = UpdateCheck.Never)]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if ((this._Email != value))
                {
                    this._Email = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Mobile", DbType = "VarChar(15)", UpdateCheck = UpdateCheck.Never)]
        public string Mobile
        {
            get
            {
                return this._Mobile;
            }
            set
            {
                if ((this._Mobile != value))
                {
                    this._Mobile = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DOB", DbType = "Date", UpdateCheck = UpdateCheck.Never)]
        public System.Nullable<System.DateTime> DOB
        {
            get
            {
                return this._DOB;
            }
            set
            {
                // The same lifted comparison as CityId applies to this nullable date.
                if ((this._DOB != value))
                {
                    this._DOB = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Gender", DbType = "Char(1)", UpdateCheck = UpdateCheck.Never)]
        public System.Nullable<char> Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                // A nullable char compares the same way: null to null is no change, and null to
                // 'M' is assigned.
                if ((this._Gender != value))
                {
                    this._Gender = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_GenderDisplay", DbType = "VarChar(6)", UpdateCheck = UpdateCheck.Never)]
        public string GenderDisplay
        {
            get
            {
                return this._GenderDisplay;
            }
            set
            {
                if ((this._GenderDisplay != value))
                {
                    this._GenderDisplay = value;
                }
            }
        }

        /// <summary>
        /// Stored as an int rather than a bool; this class gives no meaning to its values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsExtinct", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int IsExtinct
        {
            get
            {
                return this._IsExtinct;
            }
            set
            {
                if ((this._IsExtinct != value))
                {
                    this._IsExtinct = value;
                }
            }
        }

        /// <summary>
        /// Non-nullable because the column is NOT NULL; an instance built with new SalesPerson()
        /// holds DateTime.MinValue here until it is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatedOn", DbType = "DateTime NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public System.DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                if ((this._CreatedOn != value))
                {
                    this._CreatedOn = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatedById", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int CreatedById
        {
            get
            {
                return this._CreatedById;
            }
            set
            {
                if ((this._CreatedById != value))
                {
                    this._CreatedById = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatedBy", DbType = "VarChar(100) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                if ((this._CreatedBy != value))
                {
                    this._CreatedBy = value;
                }
            }
        }

        /// <summary>
        /// As with CreatedOn, this is DateTime.MinValue until a row is read or a value is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedOn", DbType = "DateTime NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public System.DateTime LastModifiedOn
        {
            get
            {
                return this._LastModifiedOn;
            }
            set
            {
                if ((this._LastModifiedOn != value))
                {
                    this._LastModifiedOn = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedById", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int LastModifiedById
        {
            get
            {
                return this._LastModifiedById;
            }
            set
            {
                if ((this._LastModifiedById != value))
                {
                    this._LastModifiedById = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedBy", DbType = "VarChar(100) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string LastModifiedBy
        {
            get
            {
                return this._LastModifiedBy;
            }
            set
            {
                if ((this._LastModifiedBy != value))
                {
                    this._LastModifiedBy = value;
                }
            }
        }

        /// <summary>
        /// IsVersion makes this the column LINQ to SQL checks for optimistic concurrency on update
        /// and delete. IsDbGenerated with AutoSync.Always means the database produces the value and
        /// LINQ to SQL reads it back after every insert and update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DataVersion", AutoSync = AutoSync.Always, DbType = "rowversion NOT NULL", CanBeNull = false, IsDbGenerated = true, IsVersion = true, UpdateCheck = UpdateCheck.Never)]
        public System.Data.Linq.Binary DataVersion
        {
            get
            {
                return this._DataVersion;
            }
            set
            {
                // Binary's != operator compares the byte contents, so a new Binary holding the
                // same bytes is not treated as a change.
                if ((this._DataVersion != value))
                {
                    this._DataVersion = value;
                }
            }
        }

        /// <summary>
        /// A required column on the view, read like the other strings; the class does not build
        /// this value itself.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SearchString", DbType = "VarChar(627) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string SearchString
        {
            get
            {
                return this._SearchString;
            }
            set
            {
                if ((this._SearchString != value))
                {
                    this._SearchString = value;
                }
            }
        }
    }
}
