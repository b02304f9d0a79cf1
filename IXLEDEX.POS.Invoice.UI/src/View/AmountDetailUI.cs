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
    /// The view part of the invoice screen's amount popup, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class AmountDetailUI : ViewPart
    {
        private Infragistics.Win.Misc.UltraPopupControlContainer _container;

        public AmountDetailUI(Infragistics.Win.Misc.UltraPopupControlContainer _container)
        {
            Name = "AmountDetailUI";
            this._container = _container;
        }
    }
}
