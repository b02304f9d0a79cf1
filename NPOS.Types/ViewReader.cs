using System.Data;
using VeldeBex.Core;

namespace NPOS.Types
{
    /// <summary>
    /// Reads a view of the local database for the info objects whose own data access lives in an
    /// assembly this one cannot reference.
    /// </summary>
    internal class ViewReader : DataAccessBaseSQL
    {
        /// <summary>
        /// The rows of the view that match the criteria.
        /// </summary>
        public DataSet Read(string view, FilterCriteria criteria)
        {
            return GetDataSet(view, null, criteria, null);
        }
    }
}
