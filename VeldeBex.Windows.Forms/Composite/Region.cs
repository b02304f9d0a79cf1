using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VeldeBex.EventBroker;

namespace VeldeBex.Windows.Forms.Composite
{
    /// <summary>
    /// A named place on screen that shows views: a form, a tab control (one page per view) or any
    /// other container (the views fill it, the shown one in front).
    /// </summary>
    public interface IRegion
    {
        string Name { get; }
        int ViewCount { get; }
        void AddView(ViewPart view, string viewName);
        void ShowView(string viewName);
        void RemoveView(string viewName);
        void RemoveView(string viewName, bool force);
        bool ContainsView(string viewName);
        ViewPart GetActiveView();
        List<ViewPart> GetAllViews();
        void AddBehavior(IRegionBehavior behavior);
        bool HasBehavior(string behaviorName);
    }

    /// <summary>
    /// The region implementation the <see cref="RegionManager"/> hands out.
    /// </summary>
    public class Region : IRegion
    {
        private readonly Dictionary<string, ViewPart> _views = new Dictionary<string, ViewPart>();
        // The views in the order they were added or last shown; the last is on top.
        private readonly List<ViewPart> _order = new List<ViewPart>();
        private readonly List<IRegionBehavior> _behaviors = new List<IRegionBehavior>();
        private readonly Dictionary<ViewPart, Form> _viewForms = new Dictionary<ViewPart, Form>();
        private readonly Dictionary<ViewPart, TabPage> _viewPages = new Dictionary<ViewPart, TabPage>();
        private ViewPart _activeView;

        // Mono keeps here, in the form, the controls whose validation a click on a control that causes
        // none (Cancel) put off, and validates them when the form next selects a control.
        private static readonly FieldInfo MonoPendingValidation = typeof(ContainerControl).GetField("pending_validation_chain", BindingFlags.Instance | BindingFlags.NonPublic);

        public Region(string name, Control host)
        {
            if (host == null) throw new ArgumentNullException("host");
            Name = name;
            Host = host;
        }

        public string Name { get; private set; }

        /// <summary>Raised after a view has been removed; the event data is the view.</summary>
        public event EventHandler<GlobalEventArgs> ViewRemoved;

        /// <summary>The control the views are placed in.</summary>
        public Control Host { get; private set; }

        public int ViewCount
        {
            get { return _views.Count; }
        }

        private WindowModalBehavior ModalBehavior
        {
            get { return _behaviors.OfType<WindowModalBehavior>().FirstOrDefault(); }
        }

        public void AddBehavior(IRegionBehavior behavior)
        {
            if (behavior == null) throw new ArgumentNullException("behavior");
            _behaviors.Add(behavior);
        }

        public bool HasBehavior(string behaviorName)
        {
            return _behaviors.Any(b => b.Provides(behaviorName));
        }

        public bool ContainsView(string viewName)
        {
            return viewName != null && _views.ContainsKey(viewName);
        }

        public List<ViewPart> GetAllViews()
        {
            return new List<ViewPart>(_order);
        }

        /// <summary>The view on the selected tab, else the view shown last that is still in the region, or null.</summary>
        public ViewPart GetActiveView()
        {
            TabControl tabs = Host as TabControl;
            if (tabs != null && tabs.SelectedTab != null)
            {
                foreach (KeyValuePair<ViewPart, TabPage> pair in _viewPages)
                {
                    if (pair.Value == tabs.SelectedTab) return pair.Key;
                }
            }
            return _activeView;
        }

        /// <summary>Adds the view under its control name.</summary>
        public void AddView(ViewPart view)
        {
            if (view == null) throw new ArgumentNullException("view");
            AddView(view, view.Name);
        }

        /// <summary>
        /// Adds the view under the name and registers its regions and actions; it is not shown
        /// until <see cref="ShowView"/>.
        /// </summary>
        public void AddView(ViewPart view, string viewName)
        {
            if (view == null) throw new ArgumentNullException("view");
            if (string.IsNullOrEmpty(viewName)) throw new ArgumentNullException("viewName");
            if (_views.ContainsKey(viewName))
                throw new ArgumentException(string.Format("The region '{0}' already holds a view named '{1}'.", Name, viewName));

            _views.Add(viewName, view);
            _order.Add(view);
            view.OnAdded(this, viewName);
        }

        /// <summary>
        /// Brings the view forward. In a region with the window-modal behaviour the view opens in
        /// a modal window and the call returns when the window closes.
        /// </summary>
        public void ShowView(string viewName)
        {
            ViewPart view;
            if (viewName == null || !_views.TryGetValue(viewName, out view))
                throw new ArgumentException(string.Format("The region '{0}' holds no view named '{1}'.", Name, viewName));

            _activeView = view;
            _order.Remove(view);
            _order.Add(view);
            RegionManager.Instance.SetActiveRegion(Name);

            WindowModalBehavior modal = ModalBehavior;
            if (modal != null)
            {
                ShowInWindow(view, modal, true);
                return;
            }

            if (Host is Form)
            {
                ShowInWindow(view, null, false);
                return;
            }

            TabControl tabs = Host as TabControl;
            if (tabs != null)
            {
                TabPage page;
                if (!_viewPages.TryGetValue(view, out page))
                {
                    page = new TabPage(CaptionOf(view));
                    view.Dock = DockStyle.Fill;
                    page.Controls.Add(view);
                    view.DisplayNameChanged += View_DisplayNameChanged;
                    _viewPages.Add(view, page);
                    view.OnShowing();
                    tabs.TabPages.Add(page);
                }
                tabs.SelectedTab = page;
                view.OnShown();
                return;
            }

            if (view.Parent != Host)
            {
                view.Dock = DockStyle.Fill;
                view.Visible = false;
                Host.Controls.Add(view);
            }
            view.OnShowing();
            foreach (ViewPart other in _views.Values)
            {
                if (other != view && other.Parent == Host) other.Visible = false;
            }
            view.Visible = true;
            view.BringToFront();
            view.OnShown();
        }

        public void RemoveView(string viewName)
        {
            RemoveView(viewName, false);
        }

        /// <summary>
        /// Takes the view out of the region and disposes it. Unless <paramref name="force"/> is
        /// true, a view with unsaved changes is removed only when the user agrees to lose them.
        /// </summary>
        public void RemoveView(string viewName, bool force)
        {
            ViewPart view;
            if (viewName == null || !_views.TryGetValue(viewName, out view)) return;

            if (!force && view.IsDirty)
            {
                DialogResult answer = WindowsHelper.ShowMessage(
                    "The changes you made have not been saved. Do you want to close without saving?",
                    MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                if (answer != DialogResult.Yes) return;
            }

            _views.Remove(viewName);
            _order.Remove(view);
            if (_activeView == view)
                _activeView = _order.LastOrDefault();

            view.OnRemoved();
            view.DisplayNameChanged -= View_DisplayNameChanged;

            Form form;
            if (_viewForms.TryGetValue(view, out form))
            {
                _viewForms.Remove(view);
                form.Controls.Remove(view);
                // The window forgets them with the view (the next view shown in it ran the closed
                // one's checks: the user window's unique name check failed in Lists' Edit).
                if (MonoPendingValidation != null) MonoPendingValidation.SetValue(form, null);
                // A modal window ends its ShowDialog only by Close() (Mono leaves its owner disabled otherwise).
                if (form.Modal)
                {
                    form.Close();
                }
                else if (form == Host)
                {
                    form.Hide();
                }
                else
                {
                    form.Hide();
                    form.Dispose();
                }
            }

            TabPage page;
            if (_viewPages.TryGetValue(view, out page))
            {
                _viewPages.Remove(view);
                page.Controls.Remove(view);
                if (page.Parent != null) page.Parent.Controls.Remove(page);
                page.Dispose();
            }

            if (view.Parent != null) view.Parent.Controls.Remove(view);

            if (_activeView != null && _activeView.Parent == Host && !(Host is Form))
            {
                _activeView.Visible = true;
                _activeView.BringToFront();
            }

            if (ViewRemoved != null) ViewRemoved(this, new GlobalEventArgs(view));
            if (!view.IsDisposed) view.Dispose();
        }

        #region Windows
        /// <summary>
        /// Shows the view in the region's form, or in a new form like it when that one is already
        /// showing another view.
        /// </summary>
        private void ShowInWindow(ViewPart view, WindowModalBehavior modal, bool asDialog)
        {
            Form form;
            if (!_viewForms.TryGetValue(view, out form))
            {
                Form hostForm = Host as Form;
                if (hostForm != null && !hostForm.Visible && !_viewForms.ContainsValue(hostForm))
                    form = hostForm;
                else
                    form = CreateWindowLike(hostForm);

                view.Dock = DockStyle.None;
                if (modal == null || modal.AutoSize)
                    form.ClientSize = view.Size;
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.KeyPreview = true;
                if (view.SupportsSizing)
                {
                    form.FormBorderStyle = FormBorderStyle.Sizable;
                    form.MaximizeBox = true;
                }
                if (view.CancelButton != null) form.CancelButton = view.CancelButton;
                _viewForms.Add(view, form);

                if (modal == null || modal.UpdateCaption)
                {
                    form.Text = CaptionOf(view);
                    view.DisplayNameChanged += View_DisplayNameChanged;
                }

                WindowEvents.Attach(form, this);
            }

            view.OnShowing();
            if (form.Visible)
            {
                form.Activate();
                view.OnShown();
                return;
            }

            if (!asDialog)
            {
                form.Show();
                return;
            }
            form.ShowDialog();
            // A button with a DialogResult closes the window without removing the view; the view
            // leaves the region with its window.
            string name = view.RegisteredName;
            if (!form.Visible && view.HostRegion == this && ContainsView(name) && _views[name] == view)
                RemoveView(name, true);
            if (form != Host && !form.IsDisposed) form.Dispose();
        }

        private static Form CreateWindowLike(Form template)
        {
            Form form = new Form();
            if (template != null)
            {
                form.StartPosition = template.StartPosition;
                form.FormBorderStyle = template.FormBorderStyle;
                form.MaximizeBox = template.MaximizeBox;
                form.MinimizeBox = template.MinimizeBox;
                form.ControlBox = template.ControlBox;
                form.ShowInTaskbar = template.ShowInTaskbar;
                form.WindowState = template.WindowState;
                form.Icon = template.Icon;
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterScreen;
            }
            return form;
        }

        internal ViewPart ViewInWindow(Form form)
        {
            foreach (KeyValuePair<ViewPart, Form> pair in _viewForms)
            {
                if (pair.Value == form) return pair.Key;
            }
            return null;
        }

        private static string CaptionOf(ViewPart view)
        {
            return string.IsNullOrEmpty(view.DisplayName) ? view.Name : view.DisplayName;
        }

        private void View_DisplayNameChanged(object sender, EventArgs e)
        {
            ViewPart view = (ViewPart)sender;
            Form form;
            if (_viewForms.TryGetValue(view, out form)) form.Text = CaptionOf(view);
            TabPage page;
            if (_viewPages.TryGetValue(view, out page)) page.Text = CaptionOf(view);
        }

        /// <summary>
        /// Forwards a window's keys, load and closing to the view it shows; closing the window
        /// by its close box removes the view from the region.
        /// </summary>
        private static class WindowEvents
        {
            private static readonly Dictionary<Form, Region> Owners = new Dictionary<Form, Region>();

            public static void Attach(Form form, Region region)
            {
                bool hooked = Owners.ContainsKey(form);
                Owners[form] = region;
                if (hooked) return;

                form.KeyDown += (s, e) => { ViewPart v = ViewOf(form); if (v != null) v.ProcessParentKeyDownEvent(s, e); };
                form.KeyUp += (s, e) => { ViewPart v = ViewOf(form); if (v != null) v.ProcessParentKeyUpEvent(s, e); };
                form.KeyPress += (s, e) => { ViewPart v = ViewOf(form); if (v != null) v.ProcessParentKeyPressEvent(s, e); };
                form.Load += (s, e) => { ViewPart v = ViewOf(form); if (v != null) v.ProcessParentFormLoad(s, e); };
                // Shown comes only once per form; the region's form is shown again for later views.
                form.VisibleChanged += (s, e) =>
                {
                    if (!form.Visible || !form.IsHandleCreated) return;
                    form.BeginInvoke((MethodInvoker)(() => { ViewPart v = ViewOf(form); if (v != null && !v.IsDisposed) v.OnShown(); }));
                };
                form.FormClosing += (s, e) =>
                {
                    ViewPart v = ViewOf(form);
                    if (v == null) return;
                    v.ProcessParentFormClosingEvent(s, e);
                    // A button with a DialogResult closes the window first (Mono); the view leaves with it.
                    if (e.Cancel || e.CloseReason != CloseReason.UserClosing || form.DialogResult != DialogResult.None) return;
                    // The window stays; removing the view hides it, unless the user keeps
                    // unsaved changes.
                    e.Cancel = true;
                    if (v.HostRegion != null) v.HostRegion.RemoveView(v.RegisteredName);
                };
                form.Disposed += (s, e) => Owners.Remove(form);
            }

            private static ViewPart ViewOf(Form form)
            {
                Region region;
                return Owners.TryGetValue(form, out region) ? region.ViewInWindow(form) : null;
            }
        }
        #endregion
    }
}
