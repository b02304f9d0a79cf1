/*
 * Gives the form the keys before its focused control sees them. After the base class raises the
 * form's own event, each key goes to the visible active view of every region placed in this form.
 * Load goes to every view in those regions, whether shown or not. Closing also reaches every view,
 * before base.OnFormClosing, so a view can set Cancel before the form's own handlers see it.
 */
using System;
using System.Windows.Forms;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>
    /// The main window of a composite application: it previews the keys and passes them, with
    /// its load and closing, to the views shown in the regions it holds.
    /// </summary>
    public class CompositeUIFormBase : Form
    {
        public CompositeUIFormBase()
        {
            // Without KeyPreview, keys typed into a child control would never reach OnKeyDown and
            // the other key handlers below.
            KeyPreview = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            foreach (Region region in RegionManager.Instance.GetRegionsIn(this))
            {
                ViewPart view = region.GetActiveView();
                // Views that are hidden, or not active in their region, receive no keys.
                if (view != null && view.Visible) view.ProcessParentKeyDownEvent(this, e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            foreach (Region region in RegionManager.Instance.GetRegionsIn(this))
            {
                ViewPart view = region.GetActiveView();
                if (view != null && view.Visible) view.ProcessParentKeyUpEvent(this, e);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            foreach (Region region in RegionManager.Instance.GetRegionsIn(this))
            {
                ViewPart view = region.GetActiveView();
                if (view != null && view.Visible) view.ProcessParentKeyPressEvent(this, e);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (Region region in RegionManager.Instance.GetRegionsIn(this))
            {
                foreach (ViewPart view in region.GetAllViews()) view.ProcessParentFormLoad(this, e);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Views are told before the base call raises FormClosing, so their Cancel decision is
            // already set when other handlers run.
            foreach (Region region in RegionManager.Instance.GetRegionsIn(this))
            {
                foreach (ViewPart view in region.GetAllViews()) view.ProcessParentFormClosingEvent(this, e);
            }
            base.OnFormClosing(e);
        }
    }
}
