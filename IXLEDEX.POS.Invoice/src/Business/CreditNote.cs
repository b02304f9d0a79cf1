/*
 * Maps rows of the database view dbo.v_BillCNSearch onto a plain LINQ to SQL entity, so credit
 * note search results can be queried and read as objects. Each public property carries a Column
 * attribute whose Storage names its private field, and LINQ to SQL fills those fields directly
 * when it builds an instance from a row. The setters assign only when the new value differs and
 * raise no change events, so the class does no change tracking of its own. Column types and
 * nullability follow the view: ids and dates that allow NULL are nullable value types, and two
 * text columns are flagged CanBeNull = false.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// LINQ to SQL uses this name when it translates queries against this type, so it must match
    /// the view name in the database.
    /// </summary>
    [Table(Name = "dbo.v_BillCNSearch")]
    public class CreditNote
    {
        /// <summary>
        /// Each backing field is the target named by a Column Storage setting, so renaming one
        /// without changing its Storage string breaks materialization.
        /// </summary>
        private int _POSBillCNId;
        private string _CNNo;
        private System.DateTime _CNDate;
        private string _CustomerId;
        private string _CustomerName;
        private string _Remarks;
        private decimal _Amount;
        private System.Nullable<int> _CNIPOSBillId;
        private string _CNIBillType;
        private string _CNIPOSBillNo;
        /// <summary>
        /// IsReceived is kept as an int rather than a bool, so callers compare it with numbers.
        /// </summary>
        private int _IsReceived;
        private System.Nullable<System.DateTime> _CNRDate;
        private System.Nullable<int> _CNRPOSBillId;
        private string _CNRBillType;
        private string _SearchString;

        /// <summary>
        /// LINQ to SQL needs a public parameterless constructor to create instances before it fills
        /// the storage fields.
        /// </summary>
        public CreditNote()
        {
        }

        [Column(Storage = "_POSBillCNId", DbType = "Int NOT NULL")]
        public int POSBillCNId
        {
            get
            {
                return this._POSBillCNId;
            }
            set
            {
                // The inequality check only skips a redundant assignment; there is no notification
                // or dirty flag behind it.
                if ((this._POSBillCNId != value))
                {
                    this._POSBillCNId = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull = false tells LINQ to SQL this column never holds NULL; for strings the !=
        /// operator compares text, so an equal string is not reassigned.
        /// </summary>
        [Column(Storage = "_CNNo", DbType = "VarChar(25) NOT NULL", CanBeNull = false)]
        public string CNNo
        {
            get
            {
                return this._CNNo;
            }
            set
            {
                if ((this._CNNo != value))
                {
                    this._CNNo = value;
                }
            }
        }

        [Column(Storage = "_CNDate", DbType = "DateTime NOT NULL")]
        public System.DateTime CNDate
        {
            get
            {
                return this._CNDate;
            }
            set
            {
                if ((this._CNDate != value))
                {
                    this._CNDate = value;
                }
            }
        }

        [Column(Storage = "_CustomerId", DbType = "VarChar(50)")]
        public string CustomerId
        {
            get
            {
                return this._CustomerId;
            }
            set
            {
                if ((this._CustomerId != value))
                {
                    this._CustomerId = value;
                }
            }
        }

        [Column(Storage = "_CustomerName", DbType = "VarChar(152)")]
        public string CustomerName
        {
            get
            {
                return this._CustomerName;
            }
            set
            {
                if ((this._CustomerName != value))
                {
                    this._CustomerName = value;
                }
            }
        }

        [Column(Storage = "_Remarks", DbType = "VarChar(500)")]
        public string Remarks
        {
            get
            {
                return this._Remarks;
            }
            set
            {
                if ((this._Remarks != value))
                {
                    this._Remarks = value;
                }
            }
        }

        /// <summary>
        /// Decimal(20,2) keeps two fractional digits, so an amount such as 150.75 comes back
        /// exactly.
        /// </summary>
        [Column(Storage = "_Amount", DbType = "Decimal(20,2) NOT NULL")]
        public decimal Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                if ((this._Amount != value))
                {
                    this._Amount = value;
                }
            }
        }

        /// <summary>
        /// Nullable because the view column allows NULL; HasValue is false when the row has no such
        /// bill id.
        /// </summary>
        [Column(Storage = "_CNIPOSBillId", DbType = "Int")]
        public System.Nullable<int> CNIPOSBillId
        {
            get
            {
                return this._CNIPOSBillId;
            }
            set
            {
                if ((this._CNIPOSBillId != value))
                {
                    this._CNIPOSBillId = value;
                }
            }
        }

        [Column(Storage = "_CNIBillType", DbType = "VarChar(14)")]
        public string CNIBillType
        {
            get
            {
                return this._CNIBillType;
            }
            set
            {
                if ((this._CNIBillType != value))
                {
                    this._CNIBillType = value;
                }
            }
        }

        /// <summary>
        /// Declared NOT NULL even though the matching CNIPOSBillId is nullable, so this text is
        /// expected on every row.
        /// </summary>
        [Column(Storage = "_CNIPOSBillNo", DbType = "VarChar(25) NOT NULL", CanBeNull = false)]
        public string CNIPOSBillNo
        {
            get
            {
                return this._CNIPOSBillNo;
            }
            set
            {
                if ((this._CNIPOSBillNo != value))
                {
                    this._CNIPOSBillNo = value;
                }
            }
        }

        [Column(Storage = "_IsReceived", DbType = "Int NOT NULL")]
        public int IsReceived
        {
            get
            {
                return this._IsReceived;
            }
            set
            {
                if ((this._IsReceived != value))
                {
                    this._IsReceived = value;
                }
            }
        }

        /// <summary>
        /// CNRDate and the CNR fields below are nullable and stay null on rows where the view
        /// supplies no value.
        /// </summary>
        [Column(Storage = "_CNRDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> CNRDate
        {
            get
            {
                return this._CNRDate;
            }
            set
            {
                if ((this._CNRDate != value))
                {
                    this._CNRDate = value;
                }
            }
        }

        [Column(Storage = "_CNRPOSBillId", DbType = "Int")]
        public System.Nullable<int> CNRPOSBillId
        {
            get
            {
                return this._CNRPOSBillId;
            }
            set
            {
                if ((this._CNRPOSBillId != value))
                {
                    this._CNRPOSBillId = value;
                }
            }
        }

        [Column(Storage = "_CNRBillType", DbType = "VarChar(25)")]
        public string CNRBillType
        {
            get
            {
                return this._CNRBillType;
            }
            set
            {
                if ((this._CNRBillType != value))
                {
                    this._CNRBillType = value;
                }
            }
        }

        /// <summary>
        /// Text column of up to 280 characters carried with each row; its content comes from the
        /// view, not from this class.
        /// </summary>
        [Column(Storage = "_SearchString", DbType = "VarChar(280)")]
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
