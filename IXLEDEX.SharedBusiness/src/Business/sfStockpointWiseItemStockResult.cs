/*
 * Row type that LINQ to SQL fills from the results of the stock-point-wise item stock function.
 * Each ColumnAttribute names a private field through Storage, and materialization writes to that
 * field directly instead of going through the setter. The DbType strings record each column's SQL
 * type and nullability. Setters compare before they assign and raise no change events.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace IXLEDEX.SharedBusiness.Business
{
	/// <summary>
	/// One instance holds one row returned by sfStockpointWiseItemStock on the data context.
	/// </summary>
	public class sfStockpointWiseItemStockResult
	{
		private string _ItemId;
		
		private string _Barcode;
		
		private string _ItemName;
		
		private decimal _Stock;
		
		private string _Division;
		
		private string _Section;
		
		private string _Department;
		
		private string _Article;
		
		private string _Cat1;
		
		private string _Cat2;
		
		private string _Cat3;
		
		private string _Cat4;
		
		private string _Cat5;
		
		private string _Cat6;
		
		private string _Cat7;
		
		private string _Cat8;
		
		private decimal _RSP;
		
		/// <summary>
		/// Nullable because its Char(1) column allows NULL, unlike _POSReturnBehavior, which is a
		/// plain char for a NOT NULL Char(1) column.
		/// </summary>
		private System.Nullable<char> _MultiPriceActionInPOS;
		
		private string _SearchString;
		
		/// <summary>
		/// Nullable decimal matching a nullable Decimal(7,3) column, which allows up to four
		/// integer digits and three decimals, such as 1234.567.
		/// </summary>
		private System.Nullable<decimal> _SaleFactor;
		
		private int _AutoQtyPopup;
		
		private decimal _MRP;
		
		private string _NegativeStockAlert;
		
		private int _IsInventoryItem;
		
		private char _POSReturnBehavior;
		
		private string _Desc1;
		
		private string _Desc2;
		
		private string _Desc3;
		
		private string _Desc4;
		
		private string _Desc5;
		
		private string _Desc6;
		
		/// <summary>
		/// LINQ to SQL needs a public parameterless constructor to create an instance for each
		/// result row.
		/// </summary>
		public sfStockpointWiseItemStockResult()
		{
		}

        /// <summary>
        /// VarChar(50) NOT NULL; CanBeNull false tells the mapping that this string column never
        /// holds NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ItemId", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
		public string ItemId
		{
			get
			{
				return this._ItemId;
			}
			set
			{
				// String != compares by value, so assigning equal text from a different string
				// instance is skipped. With no change notification, the check only avoids a
				// redundant write, and every property below follows the same pattern.
				if ((this._ItemId != value))
				{
					this._ItemId = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Barcode", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
		public string Barcode
		{
			get
			{
				return this._Barcode;
			}
			set
			{
				if ((this._Barcode != value))
				{
					this._Barcode = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ItemName", DbType = "VarChar(500) NOT NULL", CanBeNull = false)]
		public string ItemName
		{
			get
			{
				return this._ItemName;
			}
			set
			{
				if ((this._ItemName != value))
				{
					this._ItemName = value;
				}
			}
		}
		
        /// <summary>
        /// Decimal(20,3) holds up to seventeen integer digits and three decimals, for example
        /// 12.500; because the column is NOT NULL, it maps to a non-nullable decimal.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Stock", DbType = "Decimal(20,3) NOT NULL")]
		public decimal Stock
		{
			get
			{
				return this._Stock;
			}
			set
			{
				if ((this._Stock != value))
				{
					this._Stock = value;
				}
			}
		}
		
        /// <summary>
        /// Division, Section, Department and Article are all VarChar(100) NOT NULL and marked
        /// CanBeNull false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Division", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
		public string Division
		{
			get
			{
				return this._Division;
			}
			set
			{
				if ((this._Division != value))
				{
					this._Division = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Section", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
		public string Section
		{
			get
			{
				return this._Section;
			}
			set
			{
				if ((this._Section != value))
				{
					this._Section = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Department", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
		public string Department
		{
			get
			{
				return this._Department;
			}
			set
			{
				if ((this._Department != value))
				{
					this._Department = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Article", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
		public string Article
		{
			get
			{
				return this._Article;
			}
			set
			{
				if ((this._Article != value))
				{
					this._Article = value;
				}
			}
		}
		
        /// <summary>
        /// No NOT NULL and no CanBeNull false, so Cat1 may be null; Cat2 through Cat8 below are
        /// mapped the same way.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat1", DbType = "VarChar(100)")]
		public string Cat1
		{
			get
			{
				return this._Cat1;
			}
			set
			{
				if ((this._Cat1 != value))
				{
					this._Cat1 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat2", DbType = "VarChar(100)")]
		public string Cat2
		{
			get
			{
				return this._Cat2;
			}
			set
			{
				if ((this._Cat2 != value))
				{
					this._Cat2 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat3", DbType = "VarChar(100)")]
		public string Cat3
		{
			get
			{
				return this._Cat3;
			}
			set
			{
				if ((this._Cat3 != value))
				{
					this._Cat3 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat4", DbType = "VarChar(100)")]
		public string Cat4
		{
			get
			{
				return this._Cat4;
			}
			set
			{
				if ((this._Cat4 != value))
				{
					this._Cat4 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat5", DbType = "VarChar(100)")]
		public string Cat5
		{
			get
			{
				return this._Cat5;
			}
			set
			{
				if ((this._Cat5 != value))
				{
					this._Cat5 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat6", DbType = "VarChar(100)")]
		public string Cat6
		{
			get
			{
				return this._Cat6;
			}
			set
			{
				if ((this._Cat6 != value))
				{
					this._Cat6 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat7", DbType = "VarChar(100)")]
		public string Cat7
		{
			get
			{
				return this._Cat7;
			}
			set
			{
				if ((this._Cat7 != value))
				{
					this._Cat7 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cat8", DbType = "VarChar(100)")]
		public string Cat8
		{
			get
			{
				return this._Cat8;
			}
			set
			{
				if ((this._Cat8 != value))
				{
					this._Cat8 = value;
				}
			}
		}
		
        /// <summary>
        /// RSP uses the same Decimal(20,3) NOT NULL type as Stock and MRP, so all three have three
        /// decimal places.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RSP", DbType = "Decimal(20,3) NOT NULL")]
		public decimal RSP
		{
			get
			{
				return this._RSP;
			}
			set
			{
				if ((this._RSP != value))
				{
					this._RSP = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MultiPriceActionInPOS", DbType = "Char(1)")]
		public System.Nullable<char> MultiPriceActionInPOS
		{
			get
			{
				return this._MultiPriceActionInPOS;
			}
			set
			{
				// The != on Nullable<char> is lifted: null against a value compares unequal and
				// triggers the assignment, while null against null compares equal and skips it.
				if ((this._MultiPriceActionInPOS != value))
				{
					this._MultiPriceActionInPOS = value;
				}
			}
		}
		
        /// <summary>
        /// The widest column here at VarChar(4750) NOT NULL; it is a string that the mapping treats
        /// as never null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SearchString", DbType = "VarChar(4750) NOT NULL", CanBeNull = false)]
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
		
        /// <summary>
        /// Nullable&lt;decimal&gt; comparison works like the char case: null and a number differ,
        /// while two nulls count as equal.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SaleFactor", DbType = "Decimal(7,3)")]
		public System.Nullable<decimal> SaleFactor
		{
			get
			{
				return this._SaleFactor;
			}
			set
			{
				if ((this._SaleFactor != value))
				{
					this._SaleFactor = value;
				}
			}
		}
		
        /// <summary>
        /// Int NOT NULL maps to a plain int, so a row can never leave this property without a
        /// value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AutoQtyPopup", DbType = "Int NOT NULL")]
		public int AutoQtyPopup
		{
			get
			{
				return this._AutoQtyPopup;
			}
			set
			{
				if ((this._AutoQtyPopup != value))
				{
					this._AutoQtyPopup = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MRP", DbType = "Decimal(20,3) NOT NULL")]
		public decimal MRP
		{
			get
			{
				return this._MRP;
			}
			set
			{
				if ((this._MRP != value))
				{
					this._MRP = value;
				}
			}
		}
		
        /// <summary>
        /// Stored as VarChar(10) and nullable, so the value is free text rather than a flag type.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NegativeStockAlert", DbType = "VarChar(10)")]
		public string NegativeStockAlert
		{
			get
			{
				return this._NegativeStockAlert;
			}
			set
			{
				if ((this._NegativeStockAlert != value))
				{
					this._NegativeStockAlert = value;
				}
			}
		}
		
        /// <summary>
        /// Mapped as int rather than bool, so callers compare it against numbers such as 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsInventoryItem", DbType = "Int NOT NULL")]
		public int IsInventoryItem
		{
			get
			{
				return this._IsInventoryItem;
			}
			set
			{
				if ((this._IsInventoryItem != value))
				{
					this._IsInventoryItem = value;
				}
			}
		}
		
        /// <summary>
        /// Char(1) NOT NULL maps to a plain char, so the default character is used only if no row
        /// value is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_POSReturnBehavior", DbType = "Char(1) NOT NULL")]
		public char POSReturnBehavior
		{
			get
			{
				return this._POSReturnBehavior;
			}
			set
			{
				if ((this._POSReturnBehavior != value))
				{
					this._POSReturnBehavior = value;
				}
			}
		}
		
        /// <summary>
        /// Desc1 through Desc6 are all nullable VarChar(500) columns mapped to plain strings.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Desc1", DbType = "VarChar(500)")]
		public string Desc1
		{
			get
			{
				return this._Desc1;
			}
			set
			{
				if ((this._Desc1 != value))
				{
					this._Desc1 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Desc2", DbType = "VarChar(500)")]
		public string Desc2
		{
			get
			{
				return this._Desc2;
			}
			set
			{
				if ((this._Desc2 != value))
				{
					this._Desc2 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Desc3", DbType = "VarChar(500)")]
		public string Desc3
		{
			get
			{
				return this._Desc3;
			}
			set
			{
				if ((this._Desc3 != value))
				{
					this._Desc3 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Desc4", DbType = "VarChar(500)")]
		public string Desc4
		{
			get
			{
				return this._Desc4;
			}
			set
			{
				if ((this._Desc4 != value))
				{
					this._Desc4 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Desc5", DbType = "VarChar(500)")]
		public string Desc5
		{
			get
			{
				return this._Desc5;
			}
			set
			{
				if ((this._Desc5 != value))
				{
					this._Desc5 = value;
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Desc6", DbType = "VarChar(500)")]
		public string Desc6
		{
			get
			{
				return this._Desc6;
			}
			set
			{
				if ((this._Desc6 != value))
				{
					this._Desc6 = value;
				}
			}
		}
	}
}
