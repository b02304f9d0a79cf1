/*
 * A LINQ to SQL data context exposing one queryable table of Item rows, with its mapping read from
 * attributes on Item. Each constructor passes the connection to DataContext and then calls the
 * OnCreated hook.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;

namespace IXLEDEX.POS.Invoice.Business
{
       public partial class POSItemListDataContext : DataContext
	{
		/// <summary>
		/// Static, so attribute mapping is shared across instances. The constructors that take a
		/// MappingSource use the one passed in.
		/// </summary>
		private static MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// Partial method: if no part implements it, the compiler removes these calls.
		/// </summary>
		partial void OnCreated();

        public POSItemListDataContext(string connection) : 
			base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public POSItemListDataContext(IDbConnection connection) : 
			base(connection, mappingSource)
		{
			OnCreated();
		}

		public POSItemListDataContext(string connection, MappingSource mappingSource) : 
			base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public POSItemListDataContext(IDbConnection connection, MappingSource mappingSource) : 
			base(connection, mappingSource)
		{
			OnCreated();
		}

		/// <summary>
		/// Queries on this table become SQL, run on the context's connection when enumerated.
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
