using System;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.Terminal.Business;
using IXLEDEX.Terminal.UI.Presentation;

namespace IXLEDEX.Terminal.UI
{
    /// <summary>
    /// POS Setting (Back Office, POS Control): the terminal screen for this machine's till, opened
    /// for edit as the till opens it (isBackoffice false), so the menu resolves it by name alone.
    /// </summary>
    public class POSSettingView : TerminalUI
    {
        public POSSettingView(ITerminalModel terminalModel)
            : base(new TerminalPresentation(terminalModel, false),
                   new UserAction(UserActions.Edit, new FilterCriteria("TerminalId = " + NPOS.Types.Terminal.TerminalInfo.Get(Environment.MachineName).TerminalId)),
                   false)
        {
        }
    }
}
