/*
 * Declares the item price model. Items are loaded one at a time into Items, and their price rows
 * sit in ItemPrices. The Apply and Remove methods change which of those prices are marked for
 * billing, either across every loaded price list or for one item.
 */
using System;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;
using NPOS.Types.ItemPriceMgmt.ItemMainCollections;
using NPOS.Types.ItemPriceMgmt.ItemPriceCollection;

namespace NPOS.Types.ItemPriceMgmt
{
    /// <summary>
    /// Implemented by ItemPriceMgmtModel (part 108): which of the loaded items' prices the till
    /// may bill at.
    /// </summary>
    public interface IItemPriceMgmtModel : IRootBusinessObject, IModificationTrackingTarget
    {
        ItemMainDataTable Items { get; }
        ItemPricesDataTable ItemPrices { get; }
        int LoadItem(ItemInfo item, out string message);
        void RemoveItem(string itemId);
        void ApplyAllPricesForBillingInLoadedPriceLists();
        void RemoveAllPricesForBillingFromLoadedPriceLists();
        void ApplyAllPricesForBillingForItem(string itemid);
        void RemoveAllPricesForBillingForItem(string itemid);
        /// <summary>
        /// The count is nullable, so a caller may pass no value at all.
        /// </summary>
        void ApplyLastNPriceForBillingInLoadedPriceLists(int? lastN);
    }
}
