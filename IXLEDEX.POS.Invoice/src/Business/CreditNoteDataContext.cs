/*
 * Declares a LINQ to SQL data context over the IXLEDEX database that exposes the CreditNote table
 * for querying and change tracking. The constructors differ only in where the connection and the
 * mapping come from.
 */
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using IXLEDEX.POS.Invoice.Properties;
using System.Transactions;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal;

using VeldeBex;
using VeldeBex.Core;

using Newtonsoft.Json;


namespace IXLEDEX.POS.Invoice.Business
{
    #region CreditNote

    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="IXLEDEX")]
	public class CreditNoteDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// Created once and shared by every context that does not pass its own mapping, so the
        /// attribute metadata on CreditNote is read one time.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Connects with the NPOSConnectionString1 application setting.
        /// </summary>
        public CreditNoteDataContext() : 
            base(Settings.Default.NPOSConnectionString1, mappingSource)
        {
        }
        
        public CreditNoteDataContext(string connection) : 
                base(connection, mappingSource)
        {
        }
        
        public CreditNoteDataContext(System.Data.IDbConnection connection) : 
                base(connection, mappingSource)
        {
        }
        
        public CreditNoteDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
        }
        
        public CreditNoteDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
        }
        
        /// <summary>
        /// Each access returns this context's CreditNote table, and queries on it run over the
        /// connection this context holds.
        /// </summary>
        public System.Data.Linq.Table<CreditNote> CreditNotes
        {
            get
            {
                return this.GetTable<CreditNote>();
            }
        }
    }


    #endregion CreditNote



}
