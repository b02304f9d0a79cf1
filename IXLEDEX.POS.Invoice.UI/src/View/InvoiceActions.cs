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
    /// The view part of the invoice screen's bill action panel, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it.
    /// </summary>
    public class InvoiceActions : ViewPart
    {
        private InvoicePresentation _pmodel;
        private Invoice _invoiceUI;

        public InvoiceActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            _pmodel = pmodel;
            Name = "InvoiceActions";
            _invoiceUI = invoiceUI;
        }
    }
}
