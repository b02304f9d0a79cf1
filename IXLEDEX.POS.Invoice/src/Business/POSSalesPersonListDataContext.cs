using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;

#pragma warning disable 1591, 649


namespace IXLEDEX.POS.Invoice.Business
{
#pragma warning restore 1591, 649

    /// <summary>
    /// Linq DataContext class.
    /// </summary>
    public class POSSalesPersonListDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// A single static AttributeMappingSource is shared by every context built without an
        /// explicit mapping source, so the attribute mapping is built once rather than for each new
        /// context. The overloads that take a mappingSource parameter bypass this shared instance
        /// and use the caller's mapping instead.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connection">Database Connection String.</param>
        public POSSalesPersonListDataContext(string connection) :
                base(connection, mappingSource)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connection">Database Connection.</param>
        public POSSalesPersonListDataContext(IDbConnection connection) :
                base(connection, mappingSource)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connection">Database Connection String.</param>
        /// <param name="mappingSource">Mapping Source.</param>
        public POSSalesPersonListDataContext(string connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connection">Database Connection.</param>
        /// <param name="mappingSource">Mapping Source.</param>
        public POSSalesPersonListDataContext(IDbConnection connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        { }
    }
}
