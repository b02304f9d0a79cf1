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
    /// The view part of MOPPresentation's point redemption, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class PointRedemptionUI : ViewPart
    {
        private PointRedemptionPresentation _pmodel;
        private string _cardNo;
        private int _posBillMOPId;

        public PointRedemptionUI(PointRedemptionPresentation pmodel, string cardNo, int posBillMOPId)
        {
            _pmodel = pmodel;
            Name = "PointRedemptionUI";
            _cardNo = cardNo;
            _posBillMOPId = posBillMOPId;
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
