/*
 * A read-only view that shows one stock audit plan by binding its text boxes and grid to a
 * presentation model. The constructor stores the model and the user action and subscribes to the
 * model's DataBindingChanged event. When the view is shown, the action's data is passed to the
 * model's Get. Each time the model raises DataBindingChanged, the controls are rebound. Closing
 * unsubscribes, clears the bindings and disposes the model; Escape or Cancel removes the view from
 * its host region.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    public partial class StockAuditPlanUI : ViewPart
    {
        #region Private variables ----------

        /// <summary>
        /// Shared by every member; set to null once the view closes.
        /// </summary>
        private StockAuditPlanPresentation _pmodel;
        /// <summary>
        /// Decides what ViewPart_Showing loads; when null, nothing is loaded.
        /// </summary>
        private UserAction _action = null;

        #endregion

        #region Constructors ---------------

        public StockAuditPlanUI(StockAuditPlanPresentation pmodel, UserAction action)
        {
            // Must run first so the controls exist before any binding refers to them.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            // Only subscribes; the controls are not bound until the model raises the event.
            BindToPresentationModel();
        }

        #endregion

        #region Private methods ------------

        private void BindToPresentationModel()
        {
            // With no model, nothing is subscribed, so the view never binds.
            if (_pmodel == null) return;

            this._pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // Removing a new delegate works because delegates compare equal by target and method.
            this._pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed, so no control still points at a
            // disposed source.
            WindowsHelper.ClearDataBinding(this);

            this._pmodel.Dispose();
            this._pmodel = null;
        }

        /// <summary>
        /// Called on every DataBindingChanged, so it first clears earlier bindings; binding the
        /// same control property twice makes WinForms throw.
        /// </summary>
        private void SetDataBinding()
        {
            //-- Set binding for the form

            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(this.txtAuditPlanName, this._pmodel, "Text", "StockAuditPlanName", true);
            WindowsHelper.AddDataBinding(this.txtDivision, this._pmodel, "Text", "DivisionName", true);
            WindowsHelper.AddDataBinding(this.txtSection, this._pmodel, "Text", "SectionName", true);
            WindowsHelper.AddDataBinding(this.txtDepartment, this._pmodel, "Text", "DepartmentName", true);
            WindowsHelper.AddDataBinding(this.txtArticleName, this._pmodel, "Text", "ArticleName", true);
            WindowsHelper.AddDataBinding(this.txtAssortmentCriteria, this._pmodel, "Text", "AssortmentCriteria", true);
            WindowsHelper.AddDataBinding(this.txtCat1, this._pmodel, "Text", "Cat1", true);
            WindowsHelper.AddDataBinding(this.txtCat2, this._pmodel, "Text", "Cat2", true);
            WindowsHelper.AddDataBinding(this.txtCat3, this._pmodel, "Text", "Cat3", true);
            WindowsHelper.AddDataBinding(this.txtCat4, this._pmodel, "Text", "Cat4", true);
            WindowsHelper.AddDataBinding(this.txtCat5, this._pmodel, "Text", "Cat5", true);
            WindowsHelper.AddDataBinding(this.txtCat6, this._pmodel, "Text", "Cat6", true);

            //-- Set flex data binding

            flexList.SetDataBinding(_pmodel.AssortmentsBindingSource, "");

            // Bound on the view itself rather than a child control, so the view's DisplayName
            // follows the model's.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #endregion

        #region Overrides ------------------

        public override bool IsDirty
        {
            // The view keeps no dirty state of its own and reports the model's.
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                // These actions load the same way. ActionData must be a FilterCriteria or the cast
                // throws. Any other action leaves the model unloaded.
                switch (this._action.Action)
                {
                    case UserActions.View:
                    case UserActions.ShowCreateView:
                        this._pmodel.Get((FilterCriteria)this._action.ActionData);
                        break;
                    case UserActions.ShowView:
                        this._pmodel.Get((FilterCriteria)this._action.ActionData);
                        break;
                }
            }
        }

        protected override void ViewPart_Closing()
        {
            // Closing is where the model's subscription, bindings and lifetime end.
            this.UnbindFromPresentationModel();
        }

        /// <summary>
        /// The view registers no regions or actions, so these overrides stay empty.
        /// </summary>
        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the button so it closes the view the same way a Cancel click
            // does.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }

        #endregion

        #region Events ---------------------

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            // Each notification rebuilds all bindings against the model's current data.
            SetDataBinding();
        }    

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close the view.
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        #endregion

    }
}
