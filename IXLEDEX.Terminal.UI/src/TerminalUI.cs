/*
 * Holds the view part's shared state: the presentation model that every binding, lookup and save
 * goes through, and the requested user action.
 */
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;

using IXLEDEX.Terminal.UI.Presentation;
using NPOS.Types.Terminal;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types.Security;

namespace IXLEDEX.Terminal.UI
{
    /// <summary>
    /// Terminal view part
    /// </summary>
    public partial class TerminalUI : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        
            //Fields
        private TerminalPresentation _pmodel;
        /// <summary>
        /// Read on showing to choose New or Get, and after a save to close the view only for
        /// Update.
        /// </summary>
        private VeldeBex.Core.UserAction _action;
    }
}
