using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of InvoicePresentation's held bill list, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class HeldBillList : ViewPart
    {
        private HeldBilListPresentation _pmodel;

        public HeldBillList(HeldBilListPresentation pmodel)
        {
            _pmodel = pmodel;
            Name = "HeldBillList";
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
