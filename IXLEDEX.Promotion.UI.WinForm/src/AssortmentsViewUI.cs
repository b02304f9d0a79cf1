/*
 * A view part that shows a promotion's included and excluded assortments in two grids bound to an
 * AssortmentsViewPresentation. The constructor only subscribes to the model's DataBindingChanged
 * event. The real grid binding happens in SetDataBinding, which runs when the view is shown and
 * again whenever the model raises that event. Closing detaches the handler, clears the bindings
 * and disposes the model. Each "View Items" button asks the model to show items for its list, and
 * Escape goes through the Cancel button, which removes the view from its host region.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

using NPOS.Types;
using IXLEDEX.Promotion.UI.WinForm.Presentation;

namespace IXLEDEX.Promotion.UI.WinForm
{
    public partial class AssortmentsViewUI : ViewPart
    {
        AssortmentsViewPresentation _pmodel;
        public static int refcount = 0; 
        /// <summary>
        /// The grids stay unbound here; data appears only once ViewPart_Showing or a
        /// DataBindingChanged event calls SetDataBinding.
        /// </summary>
        public AssortmentsViewUI(AssortmentsViewPresentation pmodel, int promoApplicableId)
        {
            InitializeComponent();
            _pmodel = pmodel;
            this.DisplayName = "Assortments";
                    
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // The handler is detached before the model is disposed, so a late event cannot rebind
            // to a disposed model.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            // Clearing the field makes a second call return at the null guard instead of disposing
            // twice.
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // This runs on every show and every DataBindingChanged, and WinForms rejects a second
            // binding to the same control property, so old bindings must go first.
            WindowsHelper.ClearDataBinding(this);

            flexAssortmentsIncluded.SetDataBinding(_pmodel.AssortmentIncludedList, "");
            flexAssortmentsExcluded.SetDataBinding(_pmodel.AssortmentExcludedList, "");

            // Both grids share one model flag, so editing is allowed or refused for the two lists
            // together.
            flexAssortmentsIncluded.DataBindings.Add("AllowEditing", _pmodel, "AssortmentListEditingAllowed");
            flexAssortmentsExcluded.DataBindings.Add("AllowEditing", _pmodel, "AssortmentListEditingAllowed");

            // The model's DisplayName then replaces the "Assortments" title set in the
            // constructor.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #region "Override Methods"

        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            SetDataBinding();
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

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape takes the same path as the Cancel button, which ends in cmdClose_Click.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }
        #endregion
        #region "Event Handlers"

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName, true); 
        }


        #region PresentationModel Event Handlers
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion
        #endregion

        private void btnViewIncludedAssortedItems_Click(object sender, EventArgs e)
        {
            try
            {
                // The string tells the model which list the request comes from; the Excluded
                // button passes "Exclude".
                _pmodel.ViewItems("Include");
            }
            catch (Exception exp)
            {
                // The "WinFormUIPolicy" exception policy decides the outcome, and a bare throw
                // rethrows with the original stack trace only when the policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnViewExcludedAssortedItems_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewItems("Exclude");
            }
            catch (Exception exp)
            {
                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
    }
}
