/*
 * Declares the promotion business object's lookups. Each method returns a DataSet or typed table
 * keyed by a promotion, assortment or barcode id, and ItemPromotions exposes a typed
 * item-promotion table alongside them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;
using NPOS.Types.Promotion.Assortments;

namespace NPOS.Types.Promotion
{
    /// <summary>
    /// Implemented by PromotionModel.
    /// </summary>
    public interface IPromotion : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        DataSet GetAllPromoLineBenefits();
        AssortedItemListDataTable GetItemsInIncludedAssortments(string assortmentId);
        AssortedItemListDataTable GetItemsInExcludedAssortments(string assortmentId);
        AssortedItemListDataTable GetPromoItems(string promoApplicableId);
        /// <summary>
        /// Besides the table, hands back the item's name for the barcode through itemName.
        /// </summary>
        ItemPromotionsDataTable GetItemPromotions(string barcode, ColumnList columns, out string itemName);
        DataSet GetPromotion(string promoApplicableId);
        DataSet GetIncludeAssortments(string assortmentId);
        DataSet GetExcludeAssortments(string assortmentId);
        ItemPromotionsDataTable ItemPromotions { get; }
    }
}
