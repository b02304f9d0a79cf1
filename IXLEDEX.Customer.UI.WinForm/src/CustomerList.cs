/*
 * A user control that shows the customer grid with Add, Edit, Download and Close buttons and hands
 * every action to the CustomerListPresentation it is given. The constructor links the grid's
 * double-click to the Edit button and subscribes to the model's DataBindingChanged event. When
 * that event fires, all bindings are rebuilt. Reading the model's List in ViewPart_Showing loads
 * the data on its first read and calls the model's OnDataBindingChanged. Each click handler passes
 * exceptions to the "WinFormUIPolicy" exception policy. On closing, the control unsubscribes,
 * clears its bindings, and disposes and drops the model.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Customer.UI.WinForm.Presentation;

namespace IXLEDEX.Customer.UI.WinForm
{
    public partial class CustomerList : ViewPart
    {
        /// <summary>
        /// Set from the model's List when the view is shown.
        /// </summary>
        BindingSource _list;
        CustomerListPresentation _pmodel;

        public CustomerList(CustomerListPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;

            // Double-clicking a grid row acts like pressing Edit.
            flexList.DoubleClickActionButton = btnEdit;
           
            // pop up a menu when select right mouse botton on customer list
            flexList.ShowContextMenu("CustomerList", true);

            BindToPresentationModel();
        }

        #region Private Methods
        private void BindToPresentationModel()
        {
            // With no model, the control keeps its designer name and never binds.
            if (_pmodel == null) return;

            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // A new delegate instance still detaches the handler, because delegates compare equal
            // by target and method.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed, so no binding reads from a
            // disposed object.
            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets this run on every DataBindingChanged without adding a second
            // binding to the same property, which DataBindings.Add would reject with an exception.
            WindowsHelper.ClearDataBinding(this);

            // bind controls
            flexList.SetDataBinding(_pmodel.List, "");

            // binding buttons
            btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            // Shows "&Edit" or "&View" depending on the user's edit rights.
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");

            // bind the user control itself
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }
        #endregion

        #region Event Handlers
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Add();
            }
            catch (Exception ex)
            {
                // The policy decides whether the exception is swallowed; a bare throw keeps the
                // original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes this view from the region that hosts it, under the name it was
                // registered with.
                HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion

        #region Abstract Members Implementation
        protected override void ViewPart_Closing()
        {
            // Runs when the view closes, so the model's subscriptions and resources are released
            // with it.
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

        protected override void ViewPart_Showing()
        {
            // On the first read this loads the list and triggers the binding of the grid and
            // buttons.
            _list = _pmodel.List;
        }
        #endregion

        #region ProcessParentKeyEvent
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape takes the same path as the Close button, including its exception handling.
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(btnClose, EventArgs.Empty);
        }
        #endregion

        #region Download Information

        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the modal download view hosted by the model.
                _pmodel.Download();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #endregion
    }
}
