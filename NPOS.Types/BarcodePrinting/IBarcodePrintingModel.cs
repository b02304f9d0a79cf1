/*
 * Declares the barcode-printing model. It keeps two item tables: SearchedItems and
 * SearchedItemsByDocument. Items are loaded by scan, from a barcode table or by document and date
 * range, with prices taken as on an optional date. Its base interfaces make it loadable, savable
 * and disposable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.DataAccess;
using NPOS.Types.DataAccess.DataSets;
using NPOS.Types.ItemMaster;

namespace NPOS.Types.BarcodePrinting
{
    /// <summary>
    /// Implemented by BarcodePrintingModel.
    /// </summary>
    public interface IBarcodePrintingModel : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        void LoadScannedItem(string barCode, decimal quantity, DateTime? pricesAsOnDate);
        void LoadItems(DataTable dtblBarCodes, bool isMultiPriceMode, bool doRefresh,DateTime? effectiveMultiPriceDate);
        /// <summary>
        /// Checks the items in SearchedItems and hands back the error text through the out
        /// parameter.
        /// </summary>
        bool CheckItemsSearchedByProperties(out string error);
        bool CheckItemsSearchedByDocument(out string error);
        /// <summary>
        /// Besides the price table, gives the single applicable RSP and MRP through nullable out
        /// values.
        /// </summary>
        DataTable GetApplicablePrices(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate);
        DataTable GetApplicablePricesList(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate);
        void LoadItemsByBarcode(string documentType, string docNumber, DateTime dtFrom, DateTime dtTo, DateTime? pricesAsOnDate, bool doRefresh);
        BarcodePrintingData.SearchedItemRow FindBarcodePrintingItem(string barcode);
        void UpdateQuantity(string barCode, decimal quantity);
        /// <summary>
        /// The methods come in pairs, one acting on SearchedItems and the other on
        /// SearchedItemsByDocument.
        /// </summary>
        void ClearSearchedItem();
        void ClearSearchedItemByDocument();
        void RemoveFromSearchedItem(string barcode);
        void RemoveFromSearchedItemByDocument(string barcode);
        /// <summary>
        /// Takes an int quantity, whereas UpdateQuantity takes a decimal.
        /// </summary>
        void UpdateQtyInSearchedItems(int quanty);
        void UpdateQtyInSearchedItemsByDocument(int quanty);
        string ParseSQL(string sqlString);
        bool CanReadPrice { get; }
        BarcodePrintingData.SearchedItemDataTable SearchedItems { get; }
        BarcodePrintingData.SearchedItemsByDocumentDataTable SearchedItemsByDocument { get; }
    }
}
