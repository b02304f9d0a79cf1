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
    public interface IStockPointModel : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        /// <summary>Loads the object matching the criteria (one Get for both base interfaces).</summary>
        new void Get(FilterCriteria criteria);

        int Id { get; }
        string Name { get; set; }
        string Type { get; set; }
        bool IsExtinct { get; set; }
        bool IsNameUnique(string nameToCheck, int currentStockPointId);
    }
}
