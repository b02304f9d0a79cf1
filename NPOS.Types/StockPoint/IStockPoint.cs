using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockPoint
{
    /// <summary>
    /// Data access of the stock points.
    /// </summary>
    public interface IStockPointDataAccess
    {
        DataSet GetStockPoint(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        int Save(int id, string name, string type, bool isExtinct, int createdBy, DateTime createdOn, int modifiedBy,
            DateTime modifiedOn, long dataVersion);
        void Delete(int stockPointId);
    }

    /// <summary>
    /// A stock point (a place in the store where stock is kept).
    /// </summary>
    public interface IStockPointModel : ICreationTrackingTarget, IModificationTrackingTarget
    {
        int Id { get; }
        string Type { get; set; }
        bool IsNameUnique(string nameToCheck, int currentStockPointId);
    }
}
