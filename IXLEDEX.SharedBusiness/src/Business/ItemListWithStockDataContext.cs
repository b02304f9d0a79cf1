/*
 * LINQ to SQL context that exposes one database function as a composable query source. Every
 * constructor shares one static attribute mapping source. The parameterless constructor reads its
 * connection string from the project settings; the others take a connection string or an open
 * IDbConnection.
 */
using System.Data;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Reflection;

namespace IXLEDEX.SharedBusiness.Business
{
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Release_Dev_MSOOCM_ER")]
	public class ItemListWithStockDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// Static, so every instance shares one mapping built from the attributes on the context
		/// and the result types.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        public ItemListWithStockDataContext() : 
				base(global::IXLEDEX.SharedBusiness.Properties.Settings.Default.Release_Dev_GALRINIX_ERConnectionString, mappingSource)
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

        #region Function Attributes

        /// <summary>
        /// With IsComposable set, CreateMethodCallQuery builds an expression that calls
        /// dbo.sfStockpointWiseItemStock rather than running it at once. Where or Select applied to
        /// the result are translated into SQL around the function call, and nothing runs until the
        /// query is enumerated. A null stockPointId is passed to the function as SQL NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.sfStockpointWiseItemStock", IsComposable = true)]
        public IQueryable<sfStockpointWiseItemStockResult> sfStockpointWiseItemStock([global::System.Data.Linq.Mapping.ParameterAttribute(Name = "StockPointId", DbType = "Int")] int? stockPointId)
        {
            return this.CreateMethodCallQuery<sfStockpointWiseItemStockResult>(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), stockPointId);
        }

        #endregion
    }
}
