/*
 * Edits one security role through a presentation model. ViewPart_Showing asks the model for a new
 * role or an existing one, depending on the user action. Each DataBindingChanged event from the
 * model then rebinds the controls and rebuilds the menu tree grid. Ticking a menu row enables or
 * disables the rows below it, assigns or removes that menu in the model, and turns the operations
 * grid and mark buttons on or off. Most handlers wrap their model calls in the "WinFormUIPolicy"
 * exception policy, and closing the view unbinds and disposes the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Security.UI.WinForm.Presentation;
using VeldeBex.EventBroker;
using PresentationLib = VeldeBex.Security.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Core;
using VeldeBex;
using C1.Win.C1FlexGrid;
using VeldeBex.Windows.Forms;
using CoreLib = VeldeBex;
using System.Data;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Security.UI.WinForm
{
    public partial class SecurityRole : ViewPart
    {

        #region Member variables
        /// <summary>
        /// Set in the constructor and set to null by UnbindFromPresentationModel, after it has been
        /// disposed, when the view closes.
        /// </summary>
        SecurityRolePresentation _pmodel = null;
        /// <summary>
        /// Chooses between New and Get in ViewPart_Showing, and in btnSave_Click decides whether
        /// the view closes or stays open for another entry.
        /// </summary>
        UserAction _action = null;
        /// <summary>
        /// Named FlexGrid style strings, read only in the constructor to create the matching
        /// flxMenu styles.
        /// </summary>
        Dictionary<string, string> flexGridStyles = new Dictionary<string, string>();
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the view that edits a security role.
        /// </summary>
        /// <param name="pmodel"></param>
        /// <param name="action"></param>
        public SecurityRole(SecurityRolePresentation pmodel, UserAction action)
        {
			
            // Must run first, because the style and binding code below uses the controls it
            // creates.
            InitializeComponent();

            // Member variables
            _pmodel = pmodel;
            _action = action;

            // Flexgrid styles
            flexGridStyles.Add("DisabledRowStyle", "BackColor:WhiteSmoke;ForeColor:ControlDarkDark;Border:Flat,1,ControlDark,Both");
            flexGridStyles.Add("EnabledRowStyle", "BackColor:Window;ForeColor:WindowText;Border:Flat,1,Control,Both");

            // SetRowAvailability looks these styles up by name, so the two names here and there
            // must stay in step.
            flxMenu.Styles.Add("DisabledRowStyle").ParseString(flexGridStyles["DisabledRowStyle"]);
            flxMenu.Styles.Add("EnabledRowStyle").ParseString(flexGridStyles["EnabledRowStyle"]);

            // Set data binding and layout
            BindToPresentationModel();
        }
        #endregion

        /// <summary>
        /// Only subscribes here; the bindings and grid layout are built each time the model raises
        /// DataBindingChanged.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (this._pmodel == null) return;
            this._pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Unsubscribes before disposing, so no binding event raised during disposal reaches this
        /// view.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (this._pmodel == null) return;
            this._pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            this._pmodel.Dispose();
            this._pmodel = null;
        }

        /// <summary>
        /// Clears the old bindings first, because this runs on every DataBindingChanged and adding
        /// a second binding to the same control property fails.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            txtDescription.DataBindings.Add("Text", _pmodel, "Description");
            chkExtinct.DataBindings.Add("Checked", _pmodel, "ExtinctChecked");
            chkExtinct.DataBindings.Add("Enabled", _pmodel, "ExtinctEnabled");
            txtID.DataBindings.Add("Text", _pmodel, "Id");
            txtName.DataBindings.Add("Text", _pmodel, "Name");
            // Binds through the nested path, so the text follows whichever Policy object the model
            // holds.
            txtPolicyName.DataBindings.Add("Text", _pmodel, "Policy.PolicyName");
            // The operations grid stays bound to the model's list; flxMenu, by contrast, is filled
            // by hand in SetMenuListLayout.
            flxOperations.SetDataBinding(_pmodel.RoleMenuOperation, "");
            btnOK.DataBindings.Add("Enabled", _pmodel, "SaveEnabled");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        /// <summary>
        /// Returns only the direct children, walking from the first child along its siblings; a
        /// leaf node gives an empty list.
        /// </summary>
        private List<Row> GetChildren(Node currentNode)
        {
            List<Row> children = new List<Row>();
            Node node = currentNode;

            if (node.Children == 0)
                return children;
            else
            {
                for (Node child = node.GetNode(NodeTypeEnum.FirstChild); child != null; child = child.GetNode(NodeTypeEnum.NextSibling))
                {
                    children.Add(child.Row);
                }

                return children;
            }   
        }

        /// <summary>
        /// Recurses down the tree. Each child gets the given availability, and a child with
        /// children of its own passes down its own Selected value. Example: unticking a parent
        /// disables a child and clears its tick, so that child passes false and its own children
        /// are disabled too.
        /// </summary>
        private void SetChildrenAvailability(Node currentNode, bool available)
        {
            List<Row> children = GetChildren(currentNode);

            foreach (Row child in children)
            {
                if (child.Node.Children > 0)
                {
                    SetRowAvailability(child, available);
                    SetChildrenAvailability(child.Node, (bool)child["Selected"]);
                }
                else
                {
                    SetRowAvailability(child, available);
                }
            }
        }

        /// <summary>
        /// Disabling also clears the Selected cell. Enabling restores editing and style only, so a
        /// row that is enabled again stays unticked.
        /// </summary>
        private void SetRowAvailability(Row c1Row, bool available)
        {
            if (available)
            {
                c1Row.AllowEditing = true;
                c1Row.Style = flxMenu.Styles["EnabledRowStyle"];
            }
            else
            {
                c1Row.AllowEditing = false;
                c1Row["Selected"] = 0;
                c1Row.Style = flxMenu.Styles["DisabledRowStyle"];
            }
        }
       
        /// <summary>
        /// Rebuilds both grids from the model; it runs after every rebind.
        /// </summary>
        private void SetLayout()
        {
            // Layout data grid
            SetMenuListLayout();
            SetOperationListLayout();
        }

        /// <summary>
        /// Column 0 is the fixed indicator column, 1 holds the Selected tick, 2 holds the hidden
        /// MenuId and 3 holds the MenuName tree.
        /// </summary>
        private void SetMenuListLayout()
        {
            // The layout is set programmatically as we are using the unbound mode.
            flxMenu.Cols.Count = 4;
            flxMenu.Cols.Fixed = 1;
            flxMenu.Cols[1].Name = "Selected";
            flxMenu.Cols[2].Name = "MenuId";
            flxMenu.Cols[3].Name = "MenuName";

            flxMenu.Cols["MenuId"].Visible = false;

            flxMenu.Cols["Selected"].Width = 50;
            flxMenu.Cols["Selected"].DataType = typeof(bool);
            flxMenu.Cols[0].Width = 13;
            
            // Rows
            flxMenu.Rows.Count = 1;
            flxMenu.Rows.Fixed = 1;

            // Allow merging
            flxMenu.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;

            flxMenu.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            flxMenu.AllowFreezing = C1.Win.C1FlexGrid.AllowFreezingEnum.None;
            flxMenu.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            flxMenu.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            flxMenu.AllowEditing = true;
            flxMenu.ExtendLastCol = true;


            flxMenu.Tree.Column = flxMenu.Cols["MenuName"].Index;
            // Shows both the expand/collapse symbols and the connecting lines.
            flxMenu.Tree.Style = (C1.Win.C1FlexGrid.TreeStyleFlags)((int)TreeStyleFlags.Symbols + (int)TreeStyleFlags.Lines);

            flxMenu.VisualStyle = flxOperations.VisualStyle;
            flxMenu.ShowCursor = true;
          
            flxMenu.DrawMode = DrawModeEnum.OwnerDraw;
            flxMenu.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(flxMenu_OwnerDrawCell);

            flxMenu[0, "Selected"] = "Available";
            flxMenu[0, "MenuName"] = "Menu Name";

            int rowIndex = 0;
            int menuId;
            string menuName;
            bool selected;

            // Adds one node per RoleMenu row at that row's IndentLevel, so the list must put each
            // parent before its children. Example: levels 0, 1, 1 give one root with two children.
            foreach (DataRowView row in _pmodel.RoleMenu.List)
            {
                // Database nulls become 0 or an empty name.
                menuId = DBValueToCLRConverter.ToInt(row["MenuID"], 0);
                menuName = DBValueToCLRConverter.ToString(row["MenuName"], "");
                selected = DBValueToCLRConverter.ToBoolean(row["Selected"]);

                rowIndex++;

                Node node = flxMenu.Rows.InsertNode(rowIndex, DBValueToCLRConverter.ToInt(row["IndentLevel"], 0));
                flxMenu[rowIndex, "Selected"] = selected;
                flxMenu[rowIndex, "MenuId"] = menuId;
                flxMenu[rowIndex, "MenuName"] = menuName;

                // Enable/Disable row based on the parent node value; 
                // only enable if the parent is true else disable.
                Node parentNode = node.GetNode(NodeTypeEnum.Parent);
                // Root rows keep their default editable state; every other row is enabled only
                // when its parent is ticked.
                if (parentNode != null)  SetRowAvailability(node.Row, DBValueToCLRConverter.ToBoolean(parentNode.Row["Selected"]));
            }

            // Only the Selected column can be edited; MenuId and MenuName stay read-only.
            foreach (Column col in flxMenu.Cols)
            {
                if (col.Name == "Selected")
                    col.AllowEditing = true;
                else
                    col.AllowEditing = false;
            }

            // Expands the tree down to outline level 2.
            flxMenu.Tree.Show(2);
        }

        void flxMenu_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            
        }

        private void SetOperationListLayout()
        {
            flxOperations.Cols.Fixed = 0;
        }


        /// <summary>
        /// Greys out and disables the operations grid and both mark buttons when the current menu
        /// is not ticked; otherwise it restores the normal colours.
        /// </summary>
        private void SetOperationsState(bool menuAvailable)
        {
            if (!menuAvailable)
            {
                flxOperations.Enabled = false;
                flxOperations.BackColor = Color.WhiteSmoke;
                flxOperations.ForeColor = SystemColors.ControlDarkDark;
                flxOperations.Styles[0].Border.Color = SystemColors.ControlDark;

                btnMarkAll.Enabled = false;
                btnUnmarkAll.Enabled = false;
            }
            else
            {
                flxOperations.Enabled = true;
                flxOperations.BackColor = SystemColors.Window;
                flxOperations.ForeColor = SystemColors.WindowText;
                flxOperations.Styles[0].Border.Color = SystemColors.ControlDark;

                btnMarkAll.Enabled = true;
                btnUnmarkAll.Enabled = true;
            }
        }

        #region Overridable members
        
        /// <summary>
        /// Passes the model's dirty state straight through to the host.
        /// </summary>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }
        
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }
        #endregion

       
        /// <summary>
        /// Add creates a new role. Edit and ViewDetail both load one, using the FilterCriteria
        /// carried in ActionData. Any other action, or a null _action, loads nothing.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case CoreLib.UserActions.Add:
                        _pmodel.New();
                        break;
                    
                    case CoreLib.UserActions.Edit:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;

                    case CoreLib.UserActions.ViewDetail:
                         _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
        }

        /// <summary>
        /// Since Esc key is bubbled from the top level parent (VeldeBexMDIFrame),
        /// we need to choose an appropriate action to simulate cancel button's click.
        /// </summary>
        /// <param name="e"></param>
        public override void ProcessParentKeyDownEvent(object sender,KeyEventArgs e)
        {
            // Escape is treated as a click on Cancel.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }


        #region Regular button event handlers

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }
        #endregion

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // If Save throws, the view stays open and the exception goes to the policy
                // handler.
                this._pmodel.Save();

                // Close current tab or start inserting another item.
                if (_action.Action == UserActions.Edit || _action.Action == UserActions.ViewDetail) HostRegion.RemoveView(RegisteredName);

                // After an add, the view stays open on the first tab with the cursor in the name
                // box, ready for the next role.
                if (_action.Action == UserActions.Add)
                {
                    c1DockingTab1.SelectedIndex = 0;
                    txtName.Focus();
                }

            }
            catch (Exception ex)
            {
                // Exception policy
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                // A bare throw keeps the original stack trace.
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Binding comes before layout because SetLayout reads the model's RoleMenu data to rebuild
        /// the grid.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
            SetLayout();
        }

        private void btnPolicyLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPolicy();
            }
            catch (Exception ex)
            {
                // Exception policy
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void flxMenu_AfterRowColChange(object sender, RangeEventArgs e)
        {
            try
            {
                // Ignores the header row and rows without a menu name, so the casts below only see
                // data rows.
                if (flxMenu.Rows.Count <= 0) return;
                if (flxMenu.Row <= 0) return;
                if (flxMenu[flxMenu.Row, "MenuName"] == null) return;

                // Passes the current menu id to the model. The casts expect MenuId to hold an int
                // and Selected a bool.
                _pmodel.SelectedMenuId = (int)flxMenu[flxMenu.RowSel, "MenuId"];

                bool menuAvailable = (bool)flxMenu[flxMenu.RowSel, "Selected"];
                SetOperationsState(menuAvailable);
                
            }
            catch (Exception ex)
            {
                // Exception policy
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void flxMenu_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Column 1 is the Selected column.
                if (flxMenu[flxMenu.Row, 1] == null) return;
             
                bool available = (bool)flxMenu[flxMenu.RowSel, "Selected"];
                // The availability change cascades through the tree before the model is updated.
                SetChildrenAvailability(flxMenu.Rows[e.Row].Node, available);
                      
                // Ticking calls AssignMenu with no id, while unticking removes the menu by this
                // row's MenuId.
                if (available)
                    _pmodel.AssignMenu();
                else
                    _pmodel.RemoveMenu((int)flxMenu.Rows[e.Row]["MenuId"]);

                SetOperationsState(available);
            }
            catch (Exception ex)
            {
                // Exception policy
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnRemovePolicy_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the policy is left to the model; txtPolicyName follows it through its
                // binding.
                _pmodel.RemovePolicy();
            }
            catch (Exception ex)
            {
                //	Exception policy
                bool rethrow	=	ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)	throw;

            }
        }

        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
               // The model marks every operation, and the bound flxOperations grid shows the
               // change.
               _pmodel.SelectAllOperations();
            }
            catch (Exception ex)
            {
                //	Exception policy
                bool rethrow	=	ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)	throw;
            }
        }

        private void btnUnmarkAll_Click(object sender, EventArgs e)
        {
             try
            {
                // The model clears every operation, and flxOperations shows it through its
                // binding.
                _pmodel.RemoveAllOperations();
            }
             catch (Exception ex)
             {
                 //	Exception policy
                 bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                 if (rethrow) throw;
             }
        }
    }
}
