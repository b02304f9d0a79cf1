using System;
using System.Linq;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>A behaviour a region is given to change how it shows its views.</summary>
    public interface IRegionBehavior
    {
        /// <summary>True when the behaviour provides the named one (see <see cref="RegionBehaviorNames"/>).</summary>
        bool Provides(string behaviorName);
    }

    /// <summary>Names for <see cref="Region.HasBehavior"/>.</summary>
    public static class RegionBehaviorNames
    {
        public const string WindowModal = "WindowModal";
        public const string WindowModalBehavior = WindowModal;
        public const string CaptionUpdater = "CaptionUpdater";
    }

    /// <summary>
    /// Shows each view of the region in a modal window: the region's form, or a form like it
    /// when that one is busy.
    /// </summary>
    public class WindowModalBehavior : IRegionBehavior
    {
        public WindowModalBehavior(bool updateCaption)
        {
            UpdateCaption = updateCaption;
            AutoSize = true;
        }

        /// <summary>The window's caption follows the view's DisplayName.</summary>
        public bool UpdateCaption { get; private set; }

        /// <summary>The window is sized to the view.</summary>
        public bool AutoSize { get; set; }

        public bool Provides(string behaviorName)
        {
            return behaviorName == RegionBehaviorNames.WindowModal
                || (UpdateCaption && behaviorName == RegionBehaviorNames.CaptionUpdater);
        }
    }

    public static class RegionBehaviorFactory
    {
        /// <summary>A window-modal behaviour; with <paramref name="updateCaption"/> the window shows the view's DisplayName.</summary>
        public static IRegionBehavior CreateWindowModalBehavior(bool updateCaption)
        {
            return new WindowModalBehavior(updateCaption);
        }
    }
}
