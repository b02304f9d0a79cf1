/*
 * Wraps one item model and exposes its fields as read-only properties for a bound item screen. Get
 * loads the item by a filter, renames the screen after the item and tells bound controls to
 * reread. Disposal disposes the model and drops the reference, after which only IsDirty can still
 * be read safely.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.ItemMaster.UI.WinForm.Presentation
{
    /// <summary>
    /// The item master screen: shows one item read-only.
    /// </summary>
    public class ItemMasterPresentation : PresentationModelBase
    {
        /// <summary>
        /// Set to null by UnbindFromDomainModels; the pass-through getters below read it without a
        /// null check, so they must not be used after disposal.
        /// </summary>
        private IItemMasterModel _item;

        public ItemMasterPresentation(IItemMasterModel item)
        {
            _item = item;
            // A placeholder title until Get replaces it with the loaded item's name.
            this.DisplayName = "Item";
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public override bool IsDirty
        {
            // After disposal the model is null, so this reports false instead of throwing.
            get { return _item != null && _item.IsDirty; }
        }

        public void Get(FilterCriteria criteria)
        {
            // The load must come first so the title and the binding refresh below use the newly
            // fetched item.
            _item.Get(criteria);
            // For example, an item named Soap gives the title "Item - Soap".
            DisplayName = "Item - " + _item.Name;
            // Raised last so bound controls reread every property after both the data and the
            // title have changed.
            OnDataBindingChanged();
        }

        #region Item

        public string ItemId { get { return _item.ItemId; } }
        public string BarCode { get { return _item.BarCode; } }
        public string Name { get { return _item.Name; } }
        public string DivisionName { get { return _item.DivisionName; } }
        public string SectionName { get { return _item.SectionName; } }
        public string DepartmentName { get { return _item.DepartmentName; } }
        public string ArticleId { get { return _item.ArticleId; } }
        public string ArticleName { get { return _item.ArticleName; } }
        public string Category1 { get { return _item.Category1; } }
        public string Category2 { get { return _item.Category2; } }
        public string Category3 { get { return _item.Category3; } }
        public string Category4 { get { return _item.Category4; } }
        public string Category5 { get { return _item.Category5; } }
        public string Category6 { get { return _item.Category6; } }
        public string Category7 { get { return _item.Category7; } }
        public string Category8 { get { return _item.Category8; } }
        public decimal MRP { get { return _item.MRP; } }
        public decimal RSP { get { return _item.RSP; } }
        public decimal LRP { get { return _item.LRP; } }
        public bool AllowPriceChangeInPOS { get { return _item.AllowPriceChangeInPOS; } }
        public string TaxName { get { return _item.TaxName; } }
        public bool IsPriceIncludesTax { get { return _item.IsPriceIncludesTax; } }
        public string UOM { get { return _item.UOM; } }
        public decimal ScanUnit { get { return _item.ScanUnit; } }
        public string NegativeStockAlert { get { return _item.NegativeStockAlert; } }
        public DateTime? LastReceivedOn { get { return _item.LastReceivedOn; } }
        public DateTime? LastReturnedOn { get { return _item.LastReturnedOn; } }
        public DateTime? LastSaleOn { get { return _item.LastSaleOn; } }
        public DateTime? LastAdjustmentOn { get { return _item.LastAdjustmentOn; } }
        public DateTime LastModifiedOn { get { return _item.LastModifiedOn; } }

        /// <summary>The "non-inventory item" note shows for items kept out of stock.</summary>
        public bool NonInventoryItemVisible { get { return !_item.IsInventoryItem; } }

        #endregion

        protected override void UnbindFromDomainModels()
        {
            // This guard makes a second unbind, or an unbind with no model, do nothing.
            if (_item == null)
                return;

            _item.Dispose();
            _item = null;
        }
    }
}
