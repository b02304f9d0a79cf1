/*
 * Maps rows of the v_ItemSearch view onto plain Item objects for LINQ to SQL. Each Column
 * attribute names its backing field through Storage, so LINQ to SQL writes query results straight
 * into the private fields. Code that assigns the public properties instead goes through setters
 * that write only when the value differs. The class raises no change events and holds no logic, so
 * each Item simply carries identity, barcode, category, description, price and stock-flag columns
 * for whatever code searches items.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.POS.Invoice.Business
{
	/// <summary>
	/// LINQ to SQL reads rows from the view named here. No member is marked IsPrimaryKey, so the
	/// mapping gives these entities no key for identity tracking or updates.
	/// </summary>
	[Table(Name="v_ItemSearch")]
	public class Item
	{		
		/// <summary>
		/// These backing fields are filled directly by LINQ to SQL through the Storage names below,
		/// so the property setters do not run when rows are materialised.
		/// </summary>
		private string _ItemId;
		
		private string _Barcode;
		
		private string _ItemName;
		
		private string _Cat1;
		
		private string _Cat2;
		
		private string _Cat3;
		
		private string _Cat4;
		
		private string _Cat5;
		
		private string _Cat6;
		
		/// <summary>
		/// Nullable because the Decimal(20,3) column may be NULL. Callers must handle a missing
		/// price rather than read it as zero.
		/// </summary>
		private System.Nullable<decimal> _RSP;
		
		/// <summary>
		/// Nullable single character matching the Char(1) column; it holds null when the view
		/// returns NULL.
		/// </summary>
		private System.Nullable<char> _MultiPriceActionInPOS;
		
		private string _SearchString;
		
		/// <summary>
		/// Plain value types with no nullable wrapper: a NULL in the matching view column cannot be
		/// stored in them. The same holds for _MRP, _SaleFactor and _IsInventoryItem, so the view
		/// must supply a value for each of these.
		/// </summary>
		private int _AutoQtyPopUp;
		
		private decimal _MRP;
		
		private decimal _SaleFactor;
		
		private string _NegativeStockAlert;
		
		private int _IsInventoryItem;
		
		private string _Desc1;
		
		private string _Desc2;
		
		private string _Desc3;
		
		private string _Desc4;
		
		private string _Desc5;
		
		private string _Desc6;

		/// <summary>
		/// LINQ to SQL needs a public parameterless constructor so it can create each row object
		/// before filling its fields.
		/// </summary>
		public Item()
		{
		
		
		}		

		/// <summary>
		/// Declared VarChar(50) NOT NULL with CanBeNull=false, as are Barcode and ItemName. The
		/// mapping assumes the view never returns NULL for these three columns.
		/// </summary>
		[Column(Storage="_ItemId", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ItemId
		{
			get
			{
				return this._ItemId;
			}
			set
			{
				// String != compares contents, so assigning an equal string leaves the field as it
				// is. No event is raised either way, so the check only skips a redundant write.
				if ((this._ItemId != value))
				{
					this._ItemId = value;
				}
			}
		}
		
		[Column(Storage="_Barcode", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[Column(Storage="_ItemName", DbType="VarChar(500) NOT NULL", CanBeNull=false)]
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
		
		[Column(Storage="_Cat1", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Cat2", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Cat3", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Cat4", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Cat5", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Cat6", DbType="VarChar(100)")]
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
		
		[Column(Storage="_RSP", DbType="Decimal(20,3)")]
		public System.Nullable<decimal> RSP
		{
			get
			{
				return this._RSP;
			}
			set
			{
				// Lifted comparison on the nullable value: null against null counts as equal,
				// while null against a number counts as different. Setting the property to or from
				// null is therefore always written.
				if ((this._RSP != value))
				{
					this._RSP = value;
				}
			}
		}
		
		[Column(Storage="_MultiPriceActionInPOS", DbType="Char(1)")]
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
					this._MultiPriceActionInPOS = value;
				}
			}
		}
		
		/// <summary>
		/// Mapped as VarChar(838), far wider than the other text columns. Code writing values here
		/// should stay within that length.
		/// </summary>
		[Column(Storage="_SearchString", DbType="VarChar(838)")]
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
		
		[Column(Storage="_AutoQtyPopUp")]
		public int AutoQtyPopUp
		{
			get
			{
				return this._AutoQtyPopUp;
			}
			set
			{
				if ((this._AutoQtyPopUp != value))
				{
					this._AutoQtyPopUp = value;
				}
			}
		}
		
		[Column(Storage="_MRP")]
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
		
		[Column(Storage="_SaleFactor")]
		public decimal SaleFactor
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
		/// CanBeNull=false with no DbType: the column is assumed never NULL, and its SQL type is
		/// inferred from the string property.
		/// </summary>
		[Column(Storage="_NegativeStockAlert", CanBeNull=false)]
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
		
		[Column(Storage="_IsInventoryItem")]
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
		
		[Column(Storage="_Desc1", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Desc2", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Desc3", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Desc4", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Desc5", DbType="VarChar(100)")]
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
		
		[Column(Storage="_Desc6", DbType="VarChar(100)")]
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
