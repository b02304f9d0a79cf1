using IXLEDEX.SharedUI.Presentation;

namespace Common.ItemSelection.UI.WinForm
{
    /// <summary>
    /// The item selection screen under the namespace the newer stock screens use. It is the
    /// screen of IXLEDEX.SharedUI; Unity passes the constructor parameters of
    /// ItemSelectionPresentation (qtyRequired, rateRequired, ...) and populateAllAtOnce by name.
    /// </summary>
    public class ItemSelectionUI : IXLEDEX.SharedUI.ItemSelectionUI
    {
        public ItemSelectionUI(ItemSelectionPresentation pmodel, bool populateAllAtOnce)
            : base(pmodel, populateAllAtOnce)
        {
        }
    }
}
