/*
 * Declares two checks of whether stock counting is under way for an item: one from its full
 * hierarchy, categories and a document date, and one from the item id alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by OpenJournalAssortments.
    /// </summary>
    public interface IOpenJournalAssortments
    {
        bool IsStockCountingInProgress( string div, string sec, string dep, string art, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string itemId, DateTime docDate);
        bool IsStockCountingInProgress(string itemId);
    }
}
