/*
 * Declares barcode-printing reads: item details built from previous and current barcode selections
 * with multi-price options, item details from a SQL string, and a SQL parser.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.DataAccess
{
    /// <summary>
    /// Implemented by BarcodePrintingDataAccess.
    /// </summary>
    public interface IBarcodePrintingDataAccess
    {
        DataTable GetItemDetails(DataTable dtblPrevSelectedBarcodes, DataTable dtblCurSelectedBarcodes, bool isMultiPriceMode, bool doRefresh, DateTime? effectiveMultiPriceDate);
        DataTable GetItemDetails(string sqlString);
        string ParseSQL(string sqlString);
    }
}
