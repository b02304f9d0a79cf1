using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.Reason.UI.WinForm.Presentation
{
    public partial class ReasonPresentation
    {
        /// <summary>
        /// Starts a new reason; the view binds again through DataBindingChanged.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.Add, null);
            _reason.New();
            OnDataBindingChanged();
        }

        /// <summary>
        /// Saves the reason. After a new reason is saved the screen starts the next new one.
        /// </summary>
        public void Save()
        {
            _reason.Save();
            if (_lastAction != null && _lastAction.Action == UserActions.Add)
                New();
        }
    }
}
