// Stand-in for ComponentOne C1Command (C1.Win.C1Command): C1DockingTab and C1DockingTabPage on
// TabControl and TabPage, C1CommandDock on Panel.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>
    /// A tab control. With AutoHiding on, SlideHidePage shrinks it to a strip at its edge and
    /// SlideShowPage brings back its full width with the given page selected.
    /// </summary>
    public class C1DockingTab : TabControl, ISupportInitialize
    {
        private const int CollapsedWidth = 22;
        private int _expandedWidth;
        private bool _slidHidden;
        private TabAlignment _expandedAlignment;

        public bool AutoHiding { get; set; }

        public bool CanAutoHide { get; set; }

        public bool CanCloseTabs { get; set; }

        public bool ShowTabList { get; set; }

        public bool TabsCanFocus { get; set; } = true;

        public int TabsSpacing { get; set; }

        public BorderStyle BorderStyle { get; set; }

        public Color TabAreaBackColor { get; set; } = SystemColors.Control;

        public TabSizeModeEnum TabSizeMode { get; set; }

        public TabStyleEnum TabStyle { get; set; }

        public VisualStyle VisualStyle { get; set; } = VisualStyle.Custom;

        public VisualStyle VisualStyleBase { get; set; } = VisualStyle.Custom;

        /// <summary>Whether the pages are slid out of view.</summary>
        [Browsable(false)]
        public bool IsSlidHidden
        {
            get { return _slidHidden; }
        }

        /// <summary>Selects the page at that index (when there is one) and slides the pages into view.</summary>
        public void SlideShowPage(int index)
        {
            if (index >= 0 && index < TabCount) SelectedIndex = index;
            if (_slidHidden)
            {
                _slidHidden = false;
                Alignment = _expandedAlignment;
                SetWidth(_expandedWidth);
            }
            foreach (TabPage page in TabPages) page.Visible = true;
        }

        /// <summary>Slides the pages out of view when auto-hiding is on, leaving a strip to click.</summary>
        public void SlideHidePage()
        {
            if (!AutoHiding || _slidHidden) return;
            _expandedWidth = Width;
            _slidHidden = true;
            // The strip shows the tabs' captions down its edge, to click.
            _expandedAlignment = Alignment;
            Alignment = TabAlignment.Left;
            SetWidth(CollapsedWidth);
        }

        /// <summary>The dock that holds the tab takes its width (as C1's does), so the form's other areas take the room.</summary>
        private void SetWidth(int width)
        {
            Width = width;
            if (Parent is C1CommandDock) Parent.Width = width;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A page of a C1DockingTab.</summary>
    public class C1DockingTabPage : TabPage
    {
        public Color TabBackColor { get; set; } = SystemColors.Control;

        public Color TabBackColorSelected { get; set; } = SystemColors.Window;

        public Color TabForeColorSelected { get; set; } = SystemColors.ControlText;

        public bool CaptionVisible { get; set; } = true;

        /// <summary>
        /// Kept by the page, not given to its TabPage: Mono's layout moves a control anchored to no
        /// edge up and left by half the padding at each pass (List Configuration's Add / Edit /
        /// Remove Set buttons went under its expression box); no padded page docks a control.
        /// </summary>
        public new Padding Padding { get; set; }

        private bool _tabVisible = true;
        private TabControl _hiddenFrom;
        private int _hiddenIndex;
        private TabControl _holder;

        /// <summary>
        /// Whether the page shows among its tab control's pages. A hidden page is taken out, into a
        /// hidden holder beside the tab control, so that (as in C1) it stays in its view's controls
        /// and walks over them (clearing data bindings) still reach it.
        /// </summary>
        public bool TabVisible
        {
            get { return _tabVisible; }
            set
            {
                if (_tabVisible == value) return;
                _tabVisible = value;
                if (!value)
                {
                    _hiddenFrom = Parent as TabControl;
                    if (_hiddenFrom == null) return;
                    _hiddenIndex = _hiddenFrom.TabPages.IndexOf(this);
                    _hiddenFrom.TabPages.Remove(this);
                    if (_hiddenFrom.Parent != null)
                    {
                        _holder = new TabControl { Visible = false };
                        _hiddenFrom.Parent.Controls.Add(_holder);
                        _holder.TabPages.Add(this);
                    }
                }
                else if (_hiddenFrom != null)
                {
                    _hiddenFrom.TabPages.Insert(System.Math.Min(_hiddenIndex, _hiddenFrom.TabPages.Count), this);
                    _hiddenFrom = null;
                    if (_holder != null)
                    {
                        _holder.Dispose();
                        _holder = null;
                    }
                }
            }
        }
    }

    /// <summary>A docked container of command controls such as a C1DockingTab.</summary>
    public class C1CommandDock : Panel, ISupportInitialize
    {
        public int Id { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
