// Stand-in for DevExpress WinForms (not served): DevExpress.XtraTab (XtraTabControl on TabControl, XtraTabPage on
// TabPage, XtraTabPageCollection, TabPageEventArgs, TabPageChangedEventArgs, TabPageChangingEventArgs,
// TabHeaderLocation, TabOrientation). A page with PageVisible false is kept in TabPages but taken off the control.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Left, Right, Bottom }

    public enum TabOrientation { Default, Horizontal, Vertical }

    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; private set; }

    }

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }

        public XtraTabPage Page { get; private set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
            : base(prevPage, page)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>A page of a tab control.</summary>
    public class XtraTabPage : TabPage
    {
        private bool _pageVisible = true;
        private bool _pageEnabled = true;

        public XtraTabPage()
        {
            Appearance = new AppearanceObject();
            UseVisualStyleBackColor = true;
        }

        public XtraTabControl TabControl { get; internal set; }

        /// <summary>
        /// The appearance is only stored in this stub and never drawn, while DevExpress paints the
        /// page header with it.
        /// </summary>
        public AppearanceObject Appearance { get; private set; }

        /// <summary>Whether the page's header is shown.</summary>
        public bool PageVisible
        {
            get { return _pageVisible; }
            set
            {
                _pageVisible = value;
                if (TabControl != null)
                {
                    TabControl.SyncPages();
                }
            }
        }

    }

    /// <summary>The pages of a tab control, shown or not.</summary>
    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        private readonly XtraTabControl _owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            _owner = owner;
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage p in pages)
            {
                p.TabControl = _owner;
                Items.Add(p);
            }
            _owner.SyncPages();
        }

        public XtraTabPage Add(string text)
        {
            XtraTabPage page = new XtraTabPage();
            page.Text = text;
            Add(page);
            return page;
        }

        protected override void InsertItem(int index, XtraTabPage item)
        {
            item.TabControl = _owner;
            base.InsertItem(index, item);
            _owner.SyncPages();
        }

        protected override void RemoveItem(int index)
        {
            this[index].TabControl = null;
            base.RemoveItem(index);
            _owner.SyncPages();
        }

        protected override void ClearItems()
        {
            foreach (XtraTabPage p in this)
            {
                p.TabControl = null;
            }
            base.ClearItems();
            _owner.SyncPages();
        }
    }

    /// <summary>A tab control on TabControl.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private readonly XtraTabPageCollection _pages;
        private bool _syncing;
        private XtraTabPage _lastPage;
        private TabHeaderLocation _headerLocation;

        public XtraTabControl()
        {
            _pages = new XtraTabPageCollection(this);
            LookAndFeel = new UserLookAndFeel();
        }

        public new event TabPageEventHandler Selected;

        public new event TabPageEventHandler Deselected;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public event TabPageChangingEventHandler SelectedPageChanging;

        /// <summary>
        /// This stub draws no close buttons, so the event is raised only through
        /// OnCloseButtonClick, while DevExpress raises it when the close button on a page header is
        /// clicked.
        /// </summary>
        public event EventHandler CloseButtonClick;

        public new XtraTabPageCollection TabPages
        {
            get { return _pages; }
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public TabHeaderLocation HeaderLocation
        {
            get { return _headerLocation; }
            set
            {
                _headerLocation = value;
                Alignment = value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right
                    : value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : TabAlignment.Top;
            }
        }

        /// <summary>
        /// HeaderOrientation is only stored in this stub and changes nothing on screen, while
        /// DevExpress turns the header text by it.
        /// </summary>
        public TabOrientation HeaderOrientation { get; set; }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (value != null && value.PageVisible)
                {
                    SelectedTab = value;
                }
            }
        }

        /// <summary>The index of the selected page in TabPages.</summary>
        public int SelectedTabPageIndex
        {
            get { return SelectedTabPage != null ? _pages.IndexOf(SelectedTabPage) : -1; }
            set
            {
                if (value >= 0 && value < _pages.Count)
                {
                    SelectedTabPage = _pages[value];
                }
            }
        }

        /// <summary>Puts the visible pages on the TabControl in order.</summary>
        internal void SyncPages()
        {
            XtraTabPage selected = SelectedTab as XtraTabPage;
            _syncing = true;
            try
            {
                List<TabPage> wanted = new List<TabPage>();
                foreach (XtraTabPage p in _pages)
                {
                    if (p.PageVisible)
                    {
                        wanted.Add(p);
                    }
                }
                bool same = wanted.Count == base.TabPages.Count;
                for (int i = 0; same && i < wanted.Count; i++)
                {
                    same = base.TabPages[i] == wanted[i];
                }
                if (!same)
                {
                    base.TabPages.Clear();
                    foreach (TabPage p in wanted)
                    {
                        base.TabPages.Add(p);
                    }
                }
                if (selected != null && selected.PageVisible && selected.TabControl == this)
                {
                    SelectedTab = selected;
                }
            }
            finally
            {
                _syncing = false;
            }
            Changed();
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (_syncing || SelectedPageChanging == null)
            {
                return;
            }
            TabPageChangingEventArgs ce = new TabPageChangingEventArgs(_lastPage, e.TabPage as XtraTabPage);
            SelectedPageChanging(this, ce);
            e.Cancel = ce.Cancel;
        }

        protected override void OnSelected(TabControlEventArgs e)
        {
            base.OnSelected(e);
            Selected?.Invoke(this, new TabPageEventArgs(e.TabPage as XtraTabPage));
        }

        protected override void OnDeselected(TabControlEventArgs e)
        {
            base.OnDeselected(e);
            Deselected?.Invoke(this, new TabPageEventArgs(e.TabPage as XtraTabPage));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_syncing)
            {
                Changed();
            }
        }

        private void Changed()
        {
            XtraTabPage now = SelectedTab as XtraTabPage;
            if (now != _lastPage)
            {
                XtraTabPage prev = _lastPage;
                _lastPage = now;
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, now));
            }
        }

        protected void OnCloseButtonClick()
        {
            CloseButtonClick?.Invoke(this, EventArgs.Empty);
        }
    }
}
