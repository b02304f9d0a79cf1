/*
 * Row type returned by the dbo.sfStockpointWiseItemStock function through
 * ItemListWithStockDataContext, describing one item with its stock, prices, category levels and
 * descriptions. LINQ to SQL maps the function's result columns by the Column attributes and writes
 * straight into the private fields named by Storage. Setters assign only when the value changes
 * and raise no events. Warning 1591, for missing XML docs, is disabled for the file and restored
 * at its end.
 */
#pragma warning disable 1591

namespace IXLEDEX.POS.Invoice.Business
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	
	/// <summary>
	/// No Name is set on the Column attributes, so each property binds to the result column of the
	/// same name, and renaming a property breaks the mapping.
	/// </summary>
	public class sfStockpointWiseItemStockResult
	{
		
		/// <summary>
		/// Each field is the Storage target of one Column attribute and is written directly during
		/// materialization.
		/// </summary>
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
		
		private System.Nullable<char> _MultiPriceActionInPOS;
		
		private string _SearchString;
		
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
		/// LINQ to SQL needs this public parameterless constructor to create result rows.
		/// </summary>
		public sfStockpointWiseItemStockResult()
		{
		}
		
		/// <summary>
		/// ItemId, Barcode and ItemName are declared NOT NULL with CanBeNull = false, so every
		/// returned row should carry them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemId", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ItemId
		{
			get
			{
				return this._ItemId;
			}
			set
			{
				// String != compares text, so assigning equal text skips the write; no change
				// tracking follows.
				if ((this._ItemId != value))
				{
					this._ItemId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Barcode", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemName", DbType="VarChar(800) NOT NULL", CanBeNull=false)]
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
		/// Decimal(20,3) gives three fractional digits, so a stock of 1.250 keeps its precision.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Stock", DbType="Decimal(20,3) NOT NULL")]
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
		/// Division, Section, Department and Article are NOT NULL text, while Cat1 to Cat8 below
		/// allow NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Division", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Section", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Department", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Article", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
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
		/// Cat1 to Cat8 map nullable VarChar(100) columns and may be null for items without that
		/// category level.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat1", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat2", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat3", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat4", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat5", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat6", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat7", DbType="VarChar(100)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cat8", DbType="VarChar(100)")]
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
		/// RSP and MRP are non-nullable decimals with three fractional digits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RSP", DbType="Decimal(20,3) NOT NULL")]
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
		
		/// <summary>
		/// A Char(1) column that allows NULL maps to Nullable&lt;char&gt;, which is null when the
		/// function supplies no value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultiPriceActionInPOS", DbType="Char(1)")]
		public System.Nullable<char> MultiPriceActionInPOS
		{
			get
			{
				return this._MultiPriceActionInPOS;
			}
			set
			{
				if ((this._MultiPriceActionInPOS != value))
				{
					// The lifted != treats two nulls as equal, so setting null over null skips the
					// write.
					this._MultiPriceActionInPOS = value;
				}
			}
		}
		
		/// <summary>
		/// Holds up to 5050 characters of search text per item, produced by the function.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SearchString", DbType="VarChar(5050) NOT NULL", CanBeNull=false)]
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
		/// Decimal(7,3) holds at most 9999.999, and the value is null when the item has no factor.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SaleFactor", DbType="Decimal(7,3)")]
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
		/// An int column, not a bool, so callers compare it as a number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoQtyPopup", DbType="Int NOT NULL")]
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
		
		/// <summary>
		/// Same Decimal(20,3) NOT NULL type as RSP, so the two can be compared without conversion.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MRP", DbType="Decimal(20,3) NOT NULL")]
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
		/// Stored as text of up to 10 characters rather than as a flag, and may be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NegativeStockAlert", DbType="VarChar(10)")]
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
		/// Also an int column used as a number, declared NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsInventoryItem", DbType="Int NOT NULL")]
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
		/// Char(1) NOT NULL maps to a plain char, so a NULL from the function would fail when the
		/// row is built.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_POSReturnBehavior", DbType="Char(1) NOT NULL")]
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
		/// Desc1 to Desc6 are nullable VarChar(500) description columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desc1", DbType="VarChar(500)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desc2", DbType="VarChar(500)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desc3", DbType="VarChar(500)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desc4", DbType="VarChar(500)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desc5", DbType="VarChar(500)")]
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
		
		/// <summary>
		/// Last of the six description columns; like the others, it may be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desc6", DbType="VarChar(500)")]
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
#pragma warning restore 1591
