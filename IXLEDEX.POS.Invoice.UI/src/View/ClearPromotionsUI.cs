using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of MOPPresentation's clear promotions, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class ClearPromotionsUI : ViewPart
    {
        private ClearPromotionPresentation _pmodel;

        public ClearPromotionsUI(ClearPromotionPresentation pmodel)
        {
            _pmodel = pmodel;
            Name = "ClearPromotionsUI";
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
