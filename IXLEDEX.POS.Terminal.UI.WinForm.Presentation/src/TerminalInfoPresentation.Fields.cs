/*
 * Holds the invoice, task and current-terminal business objects shared by the other parts of
 * TerminalInfoPresentation.
 */
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Terminal.UI.WinForm.Presentation
{
    public partial class TerminalInfoPresentation
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
    }
}
