using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Core;

using VeldeBex.Windows.Forms;

using VeldeBex.Types.Lists;

using VeldeBex.Lists.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms.Composite;

using static VeldeBex.Types.Lists.ListsCollections;

using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

namespace VeldeBex.Lists.UI.WinForm
{
    /// <summary>
    /// UI class for ListConfigPresentation model
    /// </summary>
    public partial class ListConfigUI : ViewPart
    {
        private List<string> _operators = new List<string>();
        private ListConfigPresentation _pmodel;
        private UserAction _action;
        private bool _isFilterSetLoaded = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListConfigUI"/> class.
        /// </summary>
        /// <param name="pmodel">The presentation model.</param>
        /// <param name="action">The action to execute.</param>
        public ListConfigUI(ListConfigPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            this._pmodel = pmodel;
            this._action = action;
            // Each row joins to the row before it, and row styles are tied to row indexes. Sorting
            // would change the meaning of the expression.
            this.flxFliterSet.AllowSorting = AllowSortingEnum.None;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (this._pmodel == null)
                return;

            this._pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (this._pmodel == null)
                return;

            // The order matters. Unsubscribe and clear the bindings before disposing, so no
            // handler or control touches a disposed model. After _pmodel is set to null, later
            // calls return early.
            this._pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);

            // This view owns the presentation model and disposes it when it closes.
            this._pmodel.Dispose();
            this._pmodel = null;
        }

        /// <summary>
        /// Sets the data binding
        /// </summary>
        private void SetDataBinding()
        {
            // The model raises DataBindingChanged on every reload, so old bindings are cleared
            // first to keep them from piling up on the same controls.
            WindowsHelper.ClearDataBinding(this);

            this.flxFliterSet.SetDataBinding(this._pmodel.FilterSetJoinsBindingsource, string.Empty);
            WindowsHelper.AddDataBinding(txtFilterExpresssion, this._pmodel, "Text", "FilterListText");

            // The combo styles can only be set after the grid is bound, because the grid rows must
            // already exist.
            GetSetJoinOperator();

            // This is set last, so row changes raised while binding are ignored.
            _isFilterSetLoaded = true;
        }


        /// <summary>
        /// Sets the combolist for selecting the join operator (AND or OR)
        /// </summary>
        private void GetSetJoinOperator()
        {
            int rowIndex = 0;
            string comboListStyle = "";

            CellRange cr;

            // The cast throws InvalidCastException unless the binding source holds a
            // FilterSetDataTable.
            FilterSetDataTable fset = (FilterSetDataTable)_pmodel.FilterSetJoinsBindingsource.DataSource;

            // Grid row 0 is the fixed header row, so the counter is raised before use and the nth
            // data row maps to grid row n. For example, the third set is grid row 3 and gets the
            // style "dropdownSetJoinOperator3".
            foreach (FilterSetRow row in fset.Select())
            {
                rowIndex = rowIndex + 1;

                cr = this.flxFliterSet.GetCellRange(rowIndex, this.flxFliterSet.Cols["LogicalOperator"].Index);

                // Each row gets its own named style so that the AND|OR combo list applies only to
                // that row's LogicalOperator cell.
                comboListStyle = "dropdownSetJoinOperator" + rowIndex;
                this.flxFliterSet.Styles.Add(comboListStyle);
                cr.Style = this.flxFliterSet.Styles[comboListStyle];
                this.flxFliterSet.Styles[comboListStyle].ComboList = "AND|OR";
            }
        }

        /// <summary>
        /// Validates if the pmodel instance values are different than the values
        /// within all associeted data objects.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return this._pmodel.IsDirty;
            }
        }

        #region ViewPart members

        /// <summary>
        /// This makes sure the default buttons does not get focus and thus allow the Escape key for closing the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel click, so it uses the same close path and the same
            // exception policy.
            if (e.KeyCode == Keys.Escape)
                this.btnCancel.PerformClick();
        }


        /// <summary>
        /// Registers actions.
        /// </summary>
        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Unregisters regions.
        /// </summary>
        protected override void Unregister_Regions()
        {
        }

        /// <summary>
        /// Registers regions.
        /// </summary>
        protected override void Register_Regions()
        {
        }


        /// <summary>
        /// Called on the way out when the host region is removing this view.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }


        /// <summary>
        /// Called after the view is added to the host region.
        /// e.g. load a grid with data.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (this._action != null)
            {
                switch (this._action.Action)
                {
                    // Open and Save both load the criteria. ActionData must be a FilterCriteria.
                    // Any other action, or a null action, loads nothing.
                    case UserActions.Open:
                        this._pmodel.Get((FilterCriteria)this._action.ActionData);
                        break;

                    case UserActions.Save:
                        this._pmodel.Get((FilterCriteria)this._action.ActionData);
                        break;
                }
            }
        }

        #endregion ViewPart members

        /// <summary>
        /// Handles the DataBindingChanged event of the presentation model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.HostRegion.RemoveView(this.RegisteredName);
            }
            catch (Exception ex)
            {
                // The policy returns true when the exception must be rethrown. "throw;" keeps the
                // original stack trace. Otherwise the error is handled and the view stays open.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnAddSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnAddSet_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.AddSet();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The view is removed only after Save succeeds. If Save throws, the dialog stays
                // open with the user's edits.
                this._pmodel.Save();
                this.HostRegion.RemoveView(this.RegisteredName);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Handles the Click event of the btnEditSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnEditSet_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.EditSet();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnRemoveSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnRemoveSet_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.RemoveSet();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }

        #region Grd Events
        
        /// <summary>
        /// Event to handle changes in the filter Set
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        private void flxFliterSet_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            try
            {
               // Clear field value - a field value will only be provided when the list is being setup
                txtFilterExpresssion.Text = "";

                // update filter string
                this._pmodel.BuildFilterString();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Event to handle changes in the filter set
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="C1.Win.C1FlexGrid.RangeEventArgs"/> instance containing the event data.</param>
        private void flxFliterSet_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // Row changes fired before SetDataBinding has finished are ignored, because the
            // LogicalOperator column and its styles may not exist yet.
            if (!_isFilterSetLoaded)
                return;

            CellRange crNew = e.NewRange;
            CellRange crOld = e.OldRange;

            int newRowIndex = crNew.r1;
            int oldRowIndex = crOld.r1;

            // Row 0 is the header and a negative row means nothing is selected. Neither case holds
            // a filter set.
            if (newRowIndex <= 0)
                return;

                // First set in the filter List has to have a nothing in the JointOperator
                if (newRowIndex == 1)
                {
                    if(this.flxFliterSet.Cols.Contains("LogicalOperator"))
                     this.flxFliterSet.Cols["LogicalOperator"].AllowEditing = false;
                 }else
                {
                    if(this.flxFliterSet.Cols.Contains("LogicalOperator"))
                    {
                        this.flxFliterSet.Cols["LogicalOperator"].AllowEditing = true;
                        this.flxFliterSet.Cols["LogicalOperator"].Selected = true;
                    }
                }


        }

        #endregion Grd Events
 
    }
}
