/*
 * LINQ to SQL data context for the NPOS database that exposes the stock-point item stock function
 * as a queryable method. The parameterless constructor takes its connection string from
 * application settings; the other constructors accept a connection and an optional mapping source.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System;

namespace IXLEDEX.POS.Invoice.Business
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="NPOS")]
	public class ItemListWithStockDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One attribute-based mapping source, shared by every instance built without an explicit
		/// mapping source.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        public ItemListWithStockDataContext() : 
				base(global::IXLEDEX.POS.Invoice.Properties.Settings.Default.NPOSConnectionString, mappingSource)
		{
        }
		
		public ItemListWithStockDataContext(string connection) : 
				base(connection, mappingSource)
		{
        }
		
		public ItemListWithStockDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
        }
		
		public ItemListWithStockDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
        }
		
		public ItemListWithStockDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
        }
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sfStockpointWiseItemStock", IsComposable=true)]
		public IQueryable<sfStockpointWiseItemStockResult> sfStockpointWiseItemStock([global::System.Data.Linq.Mapping.ParameterAttribute(Name="StockPointId", DbType="Int")] System.Nullable<int> stockPointId)
		{
			// The current method's MethodInfo carries the Function and Parameter attributes that
			// name the SQL function, so this call must stay in this method; IsComposable lets
			// further LINQ operators join the same SQL query.
			return this.CreateMethodCallQuery<sfStockpointWiseItemStockResult>(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), stockPointId);
		}
	}
}
#pragma warning restore 1591
