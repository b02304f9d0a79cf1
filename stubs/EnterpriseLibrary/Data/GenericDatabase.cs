// Stand-in for Microsoft Enterprise Library Data Access Application Block: GenericDatabase.
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>A Database on any ADO.NET provider factory.</summary>
    public class GenericDatabase : Database
    {
        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory)
        {
        }
    }
}
