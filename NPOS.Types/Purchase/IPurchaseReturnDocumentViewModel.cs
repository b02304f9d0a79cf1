/*
 * Declares a read-only view of one purchase return document. It has the same header shape as the
 * purchase document view minus a reference number, plus its item lines as a typed table and a
 * CanReadPrice flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.StockPoint;
using NPOS.Types.DataAccess;
using NPOS.Types.DataAccess.DataSets;

namespace NPOS.Types.Purchase
{
    /// <summary>
    /// Implemented by PurchaseReturnDocumentViewModel.
    /// </summary>
    public interface IPurchaseReturnDocumentViewModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        string DocNo { get; }
        VendorInfo Vendor { get; }
        string DocDate { get; }
        StockPointInfo StockPoint { get; }
        decimal Qty { get; }
        /// <summary>
        /// GrossAmt, ChargeAmt and NetAmt are nullable and may be without a value, unlike Qty.
        /// </summary>
        decimal? GrossAmt { get; }
        decimal? ChargeAmt { get; }
        decimal? NetAmt { get; }
        string Remarks { get; }
        PurchaseReturnViewData.v_PurRTDocItemDataTable PurchaseReturnItems { get; }
        bool CanReadPrice { get; }
    }
}
