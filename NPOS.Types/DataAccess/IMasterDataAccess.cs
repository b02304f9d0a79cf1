using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.DataAccess
{
    /// <summary>
    /// Reads of the masters shared by the documents.
    /// </summary>
    public interface IMasterDataAccess
    {
        DataSet GetVendor(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
