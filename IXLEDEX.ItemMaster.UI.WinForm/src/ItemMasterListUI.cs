/*
 * Shows item groups as a tree beside a grid of items and leaves all data work to an
 * ItemMasterListPresentation. The tree is built from the model's division, section and department
 * tables when the view is shown, and built again on Refresh. Selecting a node passes the node's
 * depth and stored id to the model's LoadItems. LoadItems then raises a Rebind, and this view
 * answers it by binding the grid to the model's List. Closing the view detaches both event
 * handlers and disposes the model.
 */
using System;
using System.Data;
using System.Windows.Forms;

using IXLEDEX.ItemMaster.UI.WinForm.Presentation;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Windows.Forms.Composite;

using NPOS.Types.ItemMaster;


namespace IXLEDEX.ItemMaster.UI.WinForm
{
    public partial class ItemMasterListUI : ViewPart
    {
        private ItemMasterListPresentation _pmodel;

        public ItemMasterListUI(ItemMasterListPresentation pmodel)
        {
            // InitializeComponent has to run first, because the grid and tree it creates are used
            // by the lines that follow.
            InitializeComponent();
            _pmodel = pmodel;

            this.SupportsSizing = true;

            flexItems.ShowContextMenu("ItemMasterList", true);

            BindToPresentationModel();

            ItemGroupsTree.AfterSelect += new TreeViewEventHandler(ItemGroupsTree_AfterSelect);
        }

        ~ItemMasterListUI()
        {
            System.Diagnostics.Debug.WriteLine("Destructor fired...");
        }

        private void BindToPresentationModel()
        {
            // With no model, no DataBindingChanged handler is hooked, so the grid is never bound.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Existing bindings are cleared first because every Rebind calls this again, and WinForms
        /// rejects a second binding to the same property. AllowEditing follows
        /// ItemListEditingAllowed, which the model always returns as false, so the grid stays
        /// read-only.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);

            flexItems.SetDataBinding(_pmodel.List, "");

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");

            flexItems.DataBindings.Add("AllowEditing", _pmodel, "ItemListEditingAllowed");
        }

        /// <summary>
        /// Builds three levels under one root. The root is Level 0, divisions are 1, sections 2 and
        /// departments 3, which are the same levels LoadItems filters on. Each node's Tag holds its
        /// id as a string, and ItemGroupsTree_AfterSelect reads it back. Division must be read
        /// first: it loads all three group tables while they are null, and GetChildGroups reads the
        /// section and department tables directly.
        /// </summary>
        private void LoadTree()
        {
            DataView viewSection = null;
            DataView viewDepartment = null;

            // Create a root node
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "Items";
            ItemGroupsTree.Nodes.Add(rootNode);

            // Create a child node here
            foreach (DataRow div in _pmodel.Division.Tables[0].Rows)
            {
                TreeNode divNode = new TreeNode();
                divNode.Text = div["DivisionName"].ToString();
                divNode.Tag = div["DivisionId"].ToString();
                rootNode.Nodes.Add(divNode);

                // load child nodes here now
                viewSection = _pmodel.GetChildGroups(1, Convert.ToInt32(div["DivisionId"]));

                foreach (DataRowView section in viewSection)
                {
                    TreeNode sectionNode = new TreeNode();
                    sectionNode.Text = section["SectionName"].ToString();
                    sectionNode.Tag = section["SectionId"].ToString();
                    divNode.Nodes.Add(sectionNode);


                    // begin sub child
                    viewDepartment = _pmodel.GetChildGroups(2, Convert.ToInt32(section["SectionId"]));

                    foreach (DataRowView department in viewDepartment)
                    {
                        TreeNode departmentNode = new TreeNode();
                        departmentNode.Text = department["DepartmentName"].ToString();
                        departmentNode.Tag = department["DepartmentId"].ToString();
                        sectionNode.Nodes.Add(departmentNode);
                    }
                }
            }

            if (ItemGroupsTree.Nodes.Count > 0)
            {
                ItemGroupsTree.Select();
                ItemGroupsTree.ExpandAll();
            }
        }

        /// <summary>
        /// The node depth picks the column to filter on, and the Tag gives the id. The root has no
        /// Tag, so its id falls back to 0; its Level is 0, for which LoadItems sets no filter
        /// column.
        /// </summary>
        private void ItemGroupsTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int nodeLevel = e.Node.Level;
            int nodeId = DBValueToCLRConverter.ToInt(e.Node.Tag, 0);

            ItemGroupsTree.Cursor = Cursors.WaitCursor;
            _pmodel.LoadItems(nodeLevel, nodeId);
            ItemGroupsTree.Cursor = Cursors.Arrow;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        protected override void ViewPart_Closing()
        {
            // Unbinding disposes the model and drops the reference to it, so this view cannot load
            // data again after closing.
            UnbindFromPresentationModel();
            ItemGroupsTree.AfterSelect -= new TreeViewEventHandler(ItemGroupsTree_AfterSelect);
        }

        protected override void ViewPart_Showing()
        {
            LoadTree();
        }

        protected override void Register_Regions()
        {
            // no regions to register
        }

        protected override void Unregister_Regions()
        {
            // no regions to unregister
        }

        protected override void Register_Actions()
        {
            // no actions to register
        }

        /// <summary>
        /// Unbind only clears the bindings. Rebind rebuilds them from the model's current List, and
        /// LoadItems raises it after replacing the item table.
        /// </summary>
        void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            if (e.Action == BindingChangeAction.Unbind)
            {
                WindowsHelper.ClearDataBinding(this);
            }

            if (e.Action == BindingChangeAction.Rebind)
            {
                SetDataBinding();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            _pmodel.ReloadGroups();

            if (ItemGroupsTree.Nodes.Count > 0)
            {
                // The nodes must be cleared before LoadTree, which always adds a new root; without
                // this the tree would hold two copies.
                ItemGroupsTree.Nodes.Clear();
            }

            LoadTree();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            GC.Collect();

            // ShowItemUI throws a UIException when the grid has no current row.
            _pmodel.ShowItemUI();
        }
    }
}
