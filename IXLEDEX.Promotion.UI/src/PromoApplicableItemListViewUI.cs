using IXLEDEX.Promotion.UI.Presentation;

namespace IXLEDEX.Promotion.UI
{
    /// <summary>
    /// The items a promotion applies to (its assortments' included items less the excluded ones), in a modal window.
    /// </summary>
    public class PromoApplicableItemListViewUI : ItemListViewUI
    {
        public PromoApplicableItemListViewUI(PromoApplicableItemsListViewPresentation pmodel)
            : base(pmodel, () => pmodel.ItemList)
        {
        }
    }
}
