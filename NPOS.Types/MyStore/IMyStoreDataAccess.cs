/*
 * Declares the store reads. Four take optional columns, filter and sort, and GetFirstSyncData
 * takes none. MyStoreInfo.Get uses GetMyStore and GetFirstSyncData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.MyStore
{
    /// <summary>
    /// Implemented by MyStoreDataAccess.
    /// </summary>
    public interface IMyStoreDataAccess
    {
        DataSet GetReplenishmentSources(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// MyStoreInfo reads any row in the first table of this result as proof that the first sync
        /// has happened.
        /// </summary>
        DataSet GetFirstSyncData();
        DataSet GetPriceList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPriceListAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
