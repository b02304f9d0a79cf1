using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;

namespace IXLEDEX.Reason.UI.WinForm.Presentation
{
    public partial class ReasonListPresentation
    {
        /// <summary>
        /// Opens the reason screen for a new reason, under the same view name as Edit.
        /// </summary>
        public void Add()
        {
            UserAction action = new UserAction(UserActions.Add, null);
            ViewPart view = Unity.Instance.Resolve<ReasonUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "ReasonView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ReasonView");
        }
    }
}
