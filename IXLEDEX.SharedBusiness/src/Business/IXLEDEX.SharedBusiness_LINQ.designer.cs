#pragma warning disable 1591

namespace IXLEDEX.SharedBusiness.Business
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Item")]
	public class Item : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _ItemId;
		
		private string _Barcode;
		
		private string _Name;
		
		private string _ShortName;
		
		private string _ArticleId;
		
		private string _Cat1;
		
		private string _Cat2;
		
		private string _Cat3;
		
		private string _Cat4;
		
		private string _Cat5;
		
		private string _Cat6;
		
		private string _Cat7;
		
		private string _Cat8;
		
		private int _IsInventoryItem;
		
		private int _AllowPriceChangeInPOS;
		
		private string _UOM;
		
		private System.Nullable<decimal> _SaleFactor;
		
		private int _AutoQtyPopup;
		
		private string _VatCode;
		
		private System.Nullable<decimal> _MRP;
		
		private System.Nullable<decimal> _RSP;
		
		private System.Nullable<char> _BlockSale;
		
		private System.Nullable<System.DateTime> _BlockSaleBefore;
		
		private System.Nullable<System.DateTime> _BlockSaleAfter;
		
		private string _BlockSaleReason;
		
		private string _NegativeStockAlert;
		
		private int _IsPriceIncludesTax;
		
		private System.Nullable<char> _MultiPriceActionInPOS;
		
		private int _IsCycleCountInProgress;
		
		private int _IsMetal;
		
		private System.Nullable<char> _PriceTerm;
		
		private System.Nullable<char> _PriceBasis;
		
		private string _MetalId;
		
		private System.Nullable<decimal> _NetWeight;
		
		private System.Nullable<decimal> _GrossWeight;
		
		private System.Nullable<char> _JobCostBasis;
		
		private System.Nullable<decimal> _JobCostAmt;
		
		private System.Nullable<decimal> _PartQty;
		
		private string _CertificateNo;
		
		private System.Nullable<decimal> _DCount;
		
		private string _DSize;
		
		private System.Nullable<decimal> _DWeight;
		
		private System.Nullable<decimal> _DValue;
		
		private string _DDesc;
		
		private System.Nullable<decimal> _CCount;
		
		private System.Nullable<decimal> _CWeight;
		
		private System.Nullable<decimal> _CValue;
		
		private string _CDesc;
		
		private System.Nullable<decimal> _OCount;
		
		private System.Nullable<decimal> _OWeight;
		
		private System.Nullable<decimal> _OValue;
		
		private string _ODesc;
		
		private System.Nullable<decimal> _OtherCharge;
		
		private System.DateTime _LastModifiedOn;
		
		private string _Desc1;
		
		private string _Desc2;
		
		private string _Desc3;
		
		private string _Desc4;
		
		private string _Desc5;
		
		private string _Desc6;
		
		private System.Nullable<decimal> _Num1;
		
		private System.Nullable<decimal> _Num2;
		
		private System.Nullable<decimal> _Num3;
		
		private System.Nullable<System.DateTime> _Generated;
		
		private char _POSReturnBehavior;
		
		private System.Nullable<decimal> _PriceChangeLimit;
		
		public Item()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemId", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ItemId
		{
			get
			{
				return this._ItemId;
			}
			set
			{
				if ((this._ItemId != value))
				{
					this.SendPropertyChanging();
					this._ItemId = value;
					this.SendPropertyChanged("ItemId");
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
					this.SendPropertyChanging();
					this._Barcode = value;
					this.SendPropertyChanged("Barcode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(500) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShortName", DbType="VarChar(50)")]
		public string ShortName
		{
			get
			{
				return this._ShortName;
			}
			set
			{
				if ((this._ShortName != value))
				{
					this.SendPropertyChanging();
					this._ShortName = value;
					this.SendPropertyChanged("ShortName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ArticleId", DbType="VarChar(50)")]
		public string ArticleId
		{
			get
			{
				return this._ArticleId;
			}
			set
			{
				if ((this._ArticleId != value))
				{
					this.SendPropertyChanging();
					this._ArticleId = value;
					this.SendPropertyChanged("ArticleId");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._Cat1 = value;
					this.SendPropertyChanged("Cat1");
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
					this.SendPropertyChanging();
					this._Cat2 = value;
					this.SendPropertyChanged("Cat2");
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
					this.SendPropertyChanging();
					this._Cat3 = value;
					this.SendPropertyChanged("Cat3");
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
					this.SendPropertyChanging();
					this._Cat4 = value;
					this.SendPropertyChanged("Cat4");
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
					this.SendPropertyChanging();
					this._Cat5 = value;
					this.SendPropertyChanged("Cat5");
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
					this.SendPropertyChanging();
					this._Cat6 = value;
					this.SendPropertyChanged("Cat6");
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
					this.SendPropertyChanging();
					this._Cat7 = value;
					this.SendPropertyChanged("Cat7");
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
					this.SendPropertyChanging();
					this._Cat8 = value;
					this.SendPropertyChanged("Cat8");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._IsInventoryItem = value;
					this.SendPropertyChanged("IsInventoryItem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllowPriceChangeInPOS", DbType="Int NOT NULL")]
		public int AllowPriceChangeInPOS
		{
			get
			{
				return this._AllowPriceChangeInPOS;
			}
			set
			{
				if ((this._AllowPriceChangeInPOS != value))
				{
					this.SendPropertyChanging();
					this._AllowPriceChangeInPOS = value;
					this.SendPropertyChanged("AllowPriceChangeInPOS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UOM", DbType="VarChar(100)")]
		public string UOM
		{
			get
			{
				return this._UOM;
			}
			set
			{
				if ((this._UOM != value))
				{
					this.SendPropertyChanging();
					this._UOM = value;
					this.SendPropertyChanged("UOM");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._SaleFactor = value;
					this.SendPropertyChanged("SaleFactor");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._AutoQtyPopup = value;
					this.SendPropertyChanged("AutoQtyPopup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VatCode", DbType="VarChar(50)")]
		public string VatCode
		{
			get
			{
				return this._VatCode;
			}
			set
			{
				if ((this._VatCode != value))
				{
					this.SendPropertyChanging();
					this._VatCode = value;
					this.SendPropertyChanged("VatCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MRP", DbType="Decimal(20,3)")]
		public System.Nullable<decimal> MRP
		{
			get
			{
				return this._MRP;
			}
			set
			{
				if ((this._MRP != value))
				{
					this.SendPropertyChanging();
					this._MRP = value;
					this.SendPropertyChanged("MRP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RSP", DbType="Decimal(20,3)")]
		public System.Nullable<decimal> RSP
		{
			get
			{
				return this._RSP;
			}
			set
			{
				if ((this._RSP != value))
				{
					this.SendPropertyChanging();
					this._RSP = value;
					this.SendPropertyChanged("RSP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlockSale", DbType="Char(1)")]
		public System.Nullable<char> BlockSale
		{
			get
			{
				return this._BlockSale;
			}
			set
			{
				if ((this._BlockSale != value))
				{
					this.SendPropertyChanging();
					this._BlockSale = value;
					this.SendPropertyChanged("BlockSale");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlockSaleBefore", DbType="Date")]
		public System.Nullable<System.DateTime> BlockSaleBefore
		{
			get
			{
				return this._BlockSaleBefore;
			}
			set
			{
				if ((this._BlockSaleBefore != value))
				{
					this.SendPropertyChanging();
					this._BlockSaleBefore = value;
					this.SendPropertyChanged("BlockSaleBefore");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlockSaleAfter", DbType="Date")]
		public System.Nullable<System.DateTime> BlockSaleAfter
		{
			get
			{
				return this._BlockSaleAfter;
			}
			set
			{
				if ((this._BlockSaleAfter != value))
				{
					this.SendPropertyChanging();
					this._BlockSaleAfter = value;
					this.SendPropertyChanged("BlockSaleAfter");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlockSaleReason", DbType="VarChar(200)")]
		public string BlockSaleReason
		{
			get
			{
				return this._BlockSaleReason;
			}
			set
			{
				if ((this._BlockSaleReason != value))
				{
					this.SendPropertyChanging();
					this._BlockSaleReason = value;
					this.SendPropertyChanged("BlockSaleReason");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._NegativeStockAlert = value;
					this.SendPropertyChanged("NegativeStockAlert");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPriceIncludesTax", DbType="Int NOT NULL")]
		public int IsPriceIncludesTax
		{
			get
			{
				return this._IsPriceIncludesTax;
			}
			set
			{
				if ((this._IsPriceIncludesTax != value))
				{
					this.SendPropertyChanging();
					this._IsPriceIncludesTax = value;
					this.SendPropertyChanged("IsPriceIncludesTax");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._MultiPriceActionInPOS = value;
					this.SendPropertyChanged("MultiPriceActionInPOS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsCycleCountInProgress", DbType="Int NOT NULL")]
		public int IsCycleCountInProgress
		{
			get
			{
				return this._IsCycleCountInProgress;
			}
			set
			{
				if ((this._IsCycleCountInProgress != value))
				{
					this.SendPropertyChanging();
					this._IsCycleCountInProgress = value;
					this.SendPropertyChanged("IsCycleCountInProgress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsMetal", DbType="Int NOT NULL")]
		public int IsMetal
		{
			get
			{
				return this._IsMetal;
			}
			set
			{
				if ((this._IsMetal != value))
				{
					this.SendPropertyChanging();
					this._IsMetal = value;
					this.SendPropertyChanged("IsMetal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PriceTerm", DbType="Char(1)")]
		public System.Nullable<char> PriceTerm
		{
			get
			{
				return this._PriceTerm;
			}
			set
			{
				if ((this._PriceTerm != value))
				{
					this.SendPropertyChanging();
					this._PriceTerm = value;
					this.SendPropertyChanged("PriceTerm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PriceBasis", DbType="Char(1)")]
		public System.Nullable<char> PriceBasis
		{
			get
			{
				return this._PriceBasis;
			}
			set
			{
				if ((this._PriceBasis != value))
				{
					this.SendPropertyChanging();
					this._PriceBasis = value;
					this.SendPropertyChanged("PriceBasis");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetalId", DbType="VarChar(50)")]
		public string MetalId
		{
			get
			{
				return this._MetalId;
			}
			set
			{
				if ((this._MetalId != value))
				{
					this.SendPropertyChanging();
					this._MetalId = value;
					this.SendPropertyChanged("MetalId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NetWeight", DbType="Decimal(20,5)")]
		public System.Nullable<decimal> NetWeight
		{
			get
			{
				return this._NetWeight;
			}
			set
			{
				if ((this._NetWeight != value))
				{
					this.SendPropertyChanging();
					this._NetWeight = value;
					this.SendPropertyChanged("NetWeight");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GrossWeight", DbType="Decimal(20,5)")]
		public System.Nullable<decimal> GrossWeight
		{
			get
			{
				return this._GrossWeight;
			}
			set
			{
				if ((this._GrossWeight != value))
				{
					this.SendPropertyChanging();
					this._GrossWeight = value;
					this.SendPropertyChanged("GrossWeight");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobCostBasis", DbType="Char(1)")]
		public System.Nullable<char> JobCostBasis
		{
			get
			{
				return this._JobCostBasis;
			}
			set
			{
				if ((this._JobCostBasis != value))
				{
					this.SendPropertyChanging();
					this._JobCostBasis = value;
					this.SendPropertyChanged("JobCostBasis");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobCostAmt", DbType="Decimal(20,2)")]
		public System.Nullable<decimal> JobCostAmt
		{
			get
			{
				return this._JobCostAmt;
			}
			set
			{
				if ((this._JobCostAmt != value))
				{
					this.SendPropertyChanging();
					this._JobCostAmt = value;
					this.SendPropertyChanged("JobCostAmt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PartQty", DbType="Decimal(10,3)")]
		public System.Nullable<decimal> PartQty
		{
			get
			{
				return this._PartQty;
			}
			set
			{
				if ((this._PartQty != value))
				{
					this.SendPropertyChanging();
					this._PartQty = value;
					this.SendPropertyChanged("PartQty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CertificateNo", DbType="VarChar(100)")]
		public string CertificateNo
		{
			get
			{
				return this._CertificateNo;
			}
			set
			{
				if ((this._CertificateNo != value))
				{
					this.SendPropertyChanging();
					this._CertificateNo = value;
					this.SendPropertyChanged("CertificateNo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DCount", DbType="Decimal(12,0)")]
		public System.Nullable<decimal> DCount
		{
			get
			{
				return this._DCount;
			}
			set
			{
				if ((this._DCount != value))
				{
					this.SendPropertyChanging();
					this._DCount = value;
					this.SendPropertyChanged("DCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DSize", DbType="VarChar(100)")]
		public string DSize
		{
			get
			{
				return this._DSize;
			}
			set
			{
				if ((this._DSize != value))
				{
					this.SendPropertyChanging();
					this._DSize = value;
					this.SendPropertyChanged("DSize");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DWeight", DbType="Decimal(20,5)")]
		public System.Nullable<decimal> DWeight
		{
			get
			{
				return this._DWeight;
			}
			set
			{
				if ((this._DWeight != value))
				{
					this.SendPropertyChanging();
					this._DWeight = value;
					this.SendPropertyChanged("DWeight");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DValue", DbType="Decimal(20,2)")]
		public System.Nullable<decimal> DValue
		{
			get
			{
				return this._DValue;
			}
			set
			{
				if ((this._DValue != value))
				{
					this.SendPropertyChanging();
					this._DValue = value;
					this.SendPropertyChanged("DValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DDesc", DbType="VarChar(500)")]
		public string DDesc
		{
			get
			{
				return this._DDesc;
			}
			set
			{
				if ((this._DDesc != value))
				{
					this.SendPropertyChanging();
					this._DDesc = value;
					this.SendPropertyChanged("DDesc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CCount", DbType="Decimal(12,0)")]
		public System.Nullable<decimal> CCount
		{
			get
			{
				return this._CCount;
			}
			set
			{
				if ((this._CCount != value))
				{
					this.SendPropertyChanging();
					this._CCount = value;
					this.SendPropertyChanged("CCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CWeight", DbType="Decimal(20,5)")]
		public System.Nullable<decimal> CWeight
		{
			get
			{
				return this._CWeight;
			}
			set
			{
				if ((this._CWeight != value))
				{
					this.SendPropertyChanging();
					this._CWeight = value;
					this.SendPropertyChanged("CWeight");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CValue", DbType="Decimal(20,2)")]
		public System.Nullable<decimal> CValue
		{
			get
			{
				return this._CValue;
			}
			set
			{
				if ((this._CValue != value))
				{
					this.SendPropertyChanging();
					this._CValue = value;
					this.SendPropertyChanged("CValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CDesc", DbType="VarChar(500)")]
		public string CDesc
		{
			get
			{
				return this._CDesc;
			}
			set
			{
				if ((this._CDesc != value))
				{
					this.SendPropertyChanging();
					this._CDesc = value;
					this.SendPropertyChanged("CDesc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OCount", DbType="Decimal(12,0)")]
		public System.Nullable<decimal> OCount
		{
			get
			{
				return this._OCount;
			}
			set
			{
				if ((this._OCount != value))
				{
					this.SendPropertyChanging();
					this._OCount = value;
					this.SendPropertyChanged("OCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OWeight", DbType="Decimal(20,5)")]
		public System.Nullable<decimal> OWeight
		{
			get
			{
				return this._OWeight;
			}
			set
			{
				if ((this._OWeight != value))
				{
					this.SendPropertyChanging();
					this._OWeight = value;
					this.SendPropertyChanged("OWeight");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OValue", DbType="Decimal(20,2)")]
		public System.Nullable<decimal> OValue
		{
			get
			{
				return this._OValue;
			}
			set
			{
				if ((this._OValue != value))
				{
					this.SendPropertyChanging();
					this._OValue = value;
					this.SendPropertyChanged("OValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ODesc", DbType="VarChar(500)")]
		public string ODesc
		{
			get
			{
				return this._ODesc;
			}
			set
			{
				if ((this._ODesc != value))
				{
					this.SendPropertyChanging();
					this._ODesc = value;
					this.SendPropertyChanged("ODesc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OtherCharge", DbType="Decimal(20,2)")]
		public System.Nullable<decimal> OtherCharge
		{
			get
			{
				return this._OtherCharge;
			}
			set
			{
				if ((this._OtherCharge != value))
				{
					this.SendPropertyChanging();
					this._OtherCharge = value;
					this.SendPropertyChanged("OtherCharge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModifiedOn", DbType="DateTime NOT NULL")]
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
					this.SendPropertyChanging();
					this._LastModifiedOn = value;
					this.SendPropertyChanged("LastModifiedOn");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._Desc1 = value;
					this.SendPropertyChanged("Desc1");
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
					this.SendPropertyChanging();
					this._Desc2 = value;
					this.SendPropertyChanged("Desc2");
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
					this.SendPropertyChanging();
					this._Desc3 = value;
					this.SendPropertyChanged("Desc3");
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
					this.SendPropertyChanging();
					this._Desc4 = value;
					this.SendPropertyChanged("Desc4");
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
					this.SendPropertyChanging();
					this._Desc5 = value;
					this.SendPropertyChanged("Desc5");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._Desc6 = value;
					this.SendPropertyChanged("Desc6");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Num1", DbType="Decimal(20,3)")]
		public System.Nullable<decimal> Num1
		{
			get
			{
				return this._Num1;
			}
			set
			{
				if ((this._Num1 != value))
				{
					this.SendPropertyChanging();
					this._Num1 = value;
					this.SendPropertyChanged("Num1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Num2", DbType="Decimal(20,3)")]
		public System.Nullable<decimal> Num2
		{
			get
			{
				return this._Num2;
			}
			set
			{
				if ((this._Num2 != value))
				{
					this.SendPropertyChanging();
					this._Num2 = value;
					this.SendPropertyChanged("Num2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Num3", DbType="Decimal(20,3)")]
		public System.Nullable<decimal> Num3
		{
			get
			{
				return this._Num3;
			}
			set
			{
				if ((this._Num3 != value))
				{
					this.SendPropertyChanging();
					this._Num3 = value;
					this.SendPropertyChanged("Num3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Generated", DbType="DateTime")]
		public System.Nullable<System.DateTime> Generated
		{
			get
			{
				return this._Generated;
			}
			set
			{
				if ((this._Generated != value))
				{
					this.SendPropertyChanging();
					this._Generated = value;
					this.SendPropertyChanged("Generated");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._POSReturnBehavior = value;
					this.SendPropertyChanged("POSReturnBehavior");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PriceChangeLimit", DbType="Decimal(5,2)")]
		public System.Nullable<decimal> PriceChangeLimit
		{
			get
			{
				return this._PriceChangeLimit;
			}
			set
			{
				if ((this._PriceChangeLimit != value))
				{
					this.SendPropertyChanging();
					this._PriceChangeLimit = value;
					this.SendPropertyChanged("PriceChangeLimit");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
