/*
 * LINQ to SQL context giving queryable access to the Item entity through the Items property. It
 * uses the same constructor pattern as the other contexts: the parameterless form reads the
 * connection string from the project settings, and every instance shares one static attribute
 * mapping source.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace IXLEDEX.SharedBusiness.Business
{
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Release_Dev_MSOOCM_ER")]
	public class ItemsDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        public ItemsDataContext() : 
				base(global::IXLEDEX.SharedBusiness.Properties.Settings.Default.Release_Dev_GALRINIX_ERConnectionString, mappingSource)
        {
        }
        public ItemsDataContext(string connection) : 
				base(connection, mappingSource)
		{
        }
		
        public ItemsDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
        }
		
        public ItemsDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
        }
		
        public ItemsDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
        }
		
        /// <summary>
        /// GetTable returns the context's Table&lt;Item&gt;. Queries written against it are
        /// translated to SQL over the table mapped by Item's attributes and run when enumerated.
        /// </summary>
        public System.Data.Linq.Table<Item> Items
		{
			get
			{
				return this.GetTable<Item>();
			}
		}
	}

}
