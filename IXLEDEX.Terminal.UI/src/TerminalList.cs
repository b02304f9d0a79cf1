/*
 * Shows the list of tills and hands every command to a TerminalListPresentation that the view
 * owns. The constructor subscribes to the model's DataBindingChanged event. Each time that event
 * fires, SetDataBinding clears all bindings and binds four things to the model: the grid, the Add
 * button's Enabled, the Edit button's Text and the view's DisplayName. Add and Edit call the
 * model, and Close removes the view from its host region. Closing unsubscribes, clears the
 * bindings and disposes the model.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Terminal.UI.Presentation;

namespace IXLEDEX.Terminal.UI
{
    /// <summary>
    /// The list of tills (Administration, Terminals); all data and commands come from the
    /// presentation model, which this view disposes when it closes.
    /// </summary>
    public partial class TerminalList : ViewPart
    {
        BindingSource _list;
        /// <summary>
        /// Null only when the constructor received null, in which case binding and unbinding do
        /// nothing, or after closing, once the model has been disposed.
        /// </summary>
        TerminalListPresentation _pmodel;

        public TerminalList(TerminalListPresentation pmodel)
        {
            // InitializeComponent creates flexList and btnEdit, so it must run before they are
            // used below.
            InitializeComponent();

            _pmodel = pmodel;

            // Double-clicking a row acts as a click on the Edit button.
            flexList.DoubleClickActionButton = btnEdit;

            // The subscription has to exist before ViewPart_Showing reads List; otherwise the
            // first DataBindingChanged would pass unseen and nothing would be bound.
            BindToPresentationModel();
        }

        #region Private Methods
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // Unsubscribing before Dispose keeps a notice raised during disposal from rebinding
            // the view to the model being released.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // DataBindingChanged can fire more than once, and adding a second binding for the same
            // property throws, so the old bindings are removed first.
            WindowsHelper.ClearDataBinding(this);

            flexList.SetDataBinding(_pmodel.List, "");

            btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");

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
                // HandleException returns true when the WinFormUIPolicy policy wants the exception
                // passed on; the bare throw keeps the original stack trace.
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
            // Reading List loads the data on first show and raises DataBindingChanged.
            _list = _pmodel.List;
        }
        #endregion

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape takes the same path as the Close button, exception policy included.
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(btnClose, EventArgs.Empty);
        }
    }
}
