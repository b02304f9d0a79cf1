// Stand-in for DevExpress WinForms (not served): DevExpress.XtraTreeList (TreeList on TreeView in virtual mode,
// TreeListNode, the VirtualTree* infos, NodeEventArgs, GetSelectImageEventArgs, option classes),
// DevExpress.XtraTreeList.Columns (TreeListColumn, TreeListColumnCollection) and DevExpress.XtraTreeList.Data
// (UnboundColumnType). Nodes come from VirtualTreeGetChildNodes; the first visible column's value is the node text.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        public string Name { get; set; } = "";

        public string FieldName { get; set; } = "";

        public string Caption { get; set; } = "";

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; } = -1;

        public int Width { get; set; } = 100;

        public int MinWidth { get; set; } = 20;

        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn c in columns)
            {
                Add(c);
            }
        }

        public TreeListColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName); }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public class VirtualTreeGetChildNodesInfo
    {
        public VirtualTreeGetChildNodesInfo(object node)
        {
            Node = node;
        }

        public object Node { get; private set; }

        public IList Children { get; set; }
    }

    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);

    public class VirtualTreeGetCellValueInfo
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public object Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public object CellData { get; set; }
    }

    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class GetSelectImageEventArgs : NodeEventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node, int imageIndex, bool focusedNode)
            : base(node)
        {
            NodeImageIndex = imageIndex;
            FocusedNode = focusedNode;
        }

        public int NodeImageIndex { get; set; }

        public bool FocusedNode { get; private set; }
    }

    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

    /// <summary>A node of a tree list: its data object, values by column.</summary>
    public class TreeListNode
    {
        internal TreeListNode(TreeList owner, TreeNode node)
        {
            Owner = owner;
            TreeNode = node;
        }

        internal TreeList Owner { get; private set; }

        internal TreeNode TreeNode { get; private set; }

        /// <summary>The data object of the node.</summary>
        public object Tag
        {
            get { return TreeNode.Tag; }
        }

        public int Level
        {
            get { return TreeNode.Level; }
        }

        public bool Expanded
        {
            get { return TreeNode.IsExpanded; }
            set
            {
                if (value)
                {
                    TreeNode.Expand();
                }
                else
                {
                    TreeNode.Collapse();
                }
            }
        }

        public object GetValue(TreeListColumn column)
        {
            return Owner.GetCellValue(TreeNode.Tag, column);
        }

        public object GetValue(string fieldName)
        {
            return GetValue(Owner.Columns[fieldName]);
        }

    }

    /// <summary>
    /// Every option here is only stored, and nothing in this stub reads it, while DevExpress
    /// changes editing, searching and node sizing by them.
    /// </summary>
    public class TreeListOptionsBehavior
    {
        public bool AllowIncrementalSearch { get; set; }

        public bool AutoChangeParent { get; set; } = true;

        public bool AutoNodeHeight { get; set; } = true;

        public bool AutoSelectAllInEditor { get; set; } = true;

        public bool CloseEditorOnLostFocus { get; set; } = true;

        public bool Editable { get; set; } = true;

        public bool PopulateServiceColumns { get; set; }

        public bool ResizeNodes { get; set; } = true;

        public bool SmartMouseHover { get; set; } = true;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableFooterMenu { get; set; } = true;

    }

    public class TreeListOptionsPrint
    {
        public bool PrintHorzLines { get; set; } = true;

        public bool PrintVertLines { get; set; } = true;

        public bool UsePrintStyles { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;

        /// <summary>
        /// MultiSelect is only stored in this stub, and the TreeView keeps one selected node
        /// whatever it says, while DevExpress lets several nodes be selected when it is true.
        /// </summary>
        public bool MultiSelect { get; set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;

        public bool ShowFocusedFrame { get; set; } = true;

        public bool ShowHorzLines { get; set; } = true;

        public bool ShowIndicator { get; set; } = true;

        public bool ShowVertLines { get; set; } = true;
    }

    /// <summary>A tree on a TreeView whose nodes and values come from the virtual-tree events.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private object _dataSource;
        private bool _loading;

        public TreeList()
        {
            Columns = new TreeListColumnCollection();
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsPrint = new TreeListOptionsPrint();
            OptionsSelection = new TreeListOptionsSelection();
            OptionsView = new TreeListOptionsView();
            LookAndFeel = new UserLookAndFeel();
            HideSelection = false;
        }

        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes;

        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue;

        public event NodeEventHandler AfterFocusNode;

        public event GetSelectImageEventHandler GetSelectImage;

        public TreeListColumnCollection Columns { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListOptionsMenu OptionsMenu { get; private set; }

        public TreeListOptionsPrint OptionsPrint { get; private set; }

        public TreeListOptionsSelection OptionsSelection { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>
        /// In this stub an image list is kept only when it is a WinForms ImageList, and any other
        /// object turns into null, while DevExpress also takes its own image collections here.
        /// </summary>
        public object SelectImageList
        {
            get { return ImageList; }
            set { ImageList = value as ImageList; }
        }

        /// <summary>The root object; setting it asks VirtualTreeGetChildNodes for the top nodes.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Nodes.Clear();
                if (value != null)
                {
                    AddChildren(Nodes, value);
                }
            }
        }

        public TreeListNode FocusedNode
        {
            // This stub makes a new wrapper on each read and has no setter, while DevExpress keeps
            // one TreeListNode per node and lets the focused node be set.
            get { return SelectedNode != null ? new TreeListNode(this, SelectedNode) : null; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Opens every node, loading all levels.</summary>
        public new void ExpandAll()
        {
            foreach (TreeNode n in Nodes)
            {
                // This loading pass stops 32 levels down, while DevExpress ExpandAll opens every
                // level.
                LoadAll(n, 0);
            }
            base.ExpandAll();
        }

        internal object GetCellValue(object node, TreeListColumn column)
        {
            if (column == null)
            {
                return null;
            }
            VirtualTreeGetCellValueInfo info = new VirtualTreeGetCellValueInfo(node, column);
            VirtualTreeGetCellValue?.Invoke(this, info);
            return info.CellData;
        }

        private void LoadAll(TreeNode node, int depth)
        {
            EnsureChildren(node);
            if (depth < 32)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    LoadAll(child, depth + 1);
                }
            }
        }

        private void AddChildren(TreeNodeCollection target, object parent)
        {
            VirtualTreeGetChildNodesInfo info = new VirtualTreeGetChildNodesInfo(parent);
            VirtualTreeGetChildNodes?.Invoke(this, info);
            if (info.Children == null)
            {
                return;
            }
            TreeListColumn textColumn = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? Columns.FirstOrDefault();
            foreach (object child in info.Children)
            {
                TreeNode n = new TreeNode(Convert.ToString(GetCellValue(child, textColumn)));
                n.Tag = child;
                n.Nodes.Add(new TreeNode());
                target.Add(n);
            }
        }

        private void EnsureChildren(TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null && !_loading)
            {
                _loading = true;
                try
                {
                    node.Nodes.Clear();
                    AddChildren(node.Nodes, node.Tag);
                }
                finally
                {
                    _loading = false;
                }
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            EnsureChildren(e.Node);
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // This stub raises GetSelectImage only for a node that has just been selected, with
            // FocusedNode always true, while DevExpress asks for the image of each node it draws.
            if (GetSelectImage != null && e.Node != null)
            {
                GetSelectImageEventArgs ie = new GetSelectImageEventArgs(new TreeListNode(this, e.Node), e.Node.ImageIndex, true);
                GetSelectImage(this, ie);
                e.Node.ImageIndex = ie.NodeImageIndex;
                e.Node.SelectedImageIndex = ie.NodeImageIndex;
            }
            AfterFocusNode?.Invoke(this, new NodeEventArgs(e.Node != null ? new TreeListNode(this, e.Node) : null));
        }
    }
}
