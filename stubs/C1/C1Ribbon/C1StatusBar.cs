// Stand-in for ComponentOne C1Ribbon (C1.Win.C1Ribbon): C1StatusBar, RibbonItem, RibbonLabel and
// RibbonSeparator, built on StatusStrip and its ToolStrip items.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>A status bar whose left pane shows ribbon items.</summary>
    public class C1StatusBar : StatusStrip, ISupportInitialize
    {
        public C1StatusBar()
        {
            Dock = DockStyle.Bottom;
            LeftPaneItems = new RibbonItemCollection(this);
        }

        public RibbonItemCollection LeftPaneItems { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Items of a status bar pane; each added item shows in the strip.</summary>
    public class RibbonItemCollection : Collection<RibbonItem>
    {
        private readonly ToolStrip _strip;

        internal RibbonItemCollection(ToolStrip strip)
        {
            _strip = strip;
        }

        protected override void InsertItem(int index, RibbonItem item)
        {
            base.InsertItem(index, item);
            _strip.Items.Insert(index, item.ToolStripItem);
        }

        protected override void RemoveItem(int index)
        {
            _strip.Items.Remove(this[index].ToolStripItem);
            base.RemoveItem(index);
        }
    }

    /// <summary>An item of a ribbon or status bar.</summary>
    [ToolboxItem(false)]
    public abstract class RibbonItem : Component
    {
        internal abstract ToolStripItem ToolStripItem { get; }

        public string Name
        {
            get { return ToolStripItem.Name; }
            set { ToolStripItem.Name = value; }
        }

        public bool Visible
        {
            get { return ToolStripItem.Available; }
            set { ToolStripItem.Available = value; }
        }
    }

    /// <summary>A text item.</summary>
    public class RibbonLabel : RibbonItem
    {
        private readonly ToolStripStatusLabel _label = new ToolStripStatusLabel();

        internal override ToolStripItem ToolStripItem
        {
            get { return _label; }
        }

        public string Text
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }
    }

    /// <summary>A separator line between items.</summary>
    public class RibbonSeparator : RibbonItem
    {
        private readonly ToolStripSeparator _separator = new ToolStripSeparator();

        internal override ToolStripItem ToolStripItem
        {
            get { return _separator; }
        }
    }
}
