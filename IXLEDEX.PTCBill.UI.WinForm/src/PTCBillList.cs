/*
 * A list view that shows bills from a PTCBillListPresentation in a grid and hands its Add, Edit,
 * Void and Print buttons to that presentation model. The constructor subscribes to the model's
 * DataBindingChanged event. Each time that event fires, the grid and button bindings are rebuilt
 * from the model. Closing the view unsubscribes, clears the bindings and disposes the model.
 * Exceptions from the button actions go through the "WinFormUIPolicy" exception handling policy,
 * which decides whether they propagate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.PTCBill.UI.WinForm.Presentation;
using C1.Win.C1Input;
using IXLEDEX.Report.UI.WinForm;


namespace IXLEDEX.PTCBill.UI.WinForm
{
    public partial class PTCBillList : ViewPart
    {
        public PTCBillList(PTCBillListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            flexList.ShowContextMenu("PTCBillList", true);
            // The designer leaves DoubleClickActionButton null, so it is set here after
            // InitializeComponent to point the grid's double-click action at the Edit button.
            this.flexList.DoubleClickActionButton = btnView;
            // Only subscribes and sets the name here; the actual control bindings are applied
            // later, when the model raises DataBindingChanged.
            BindToPresentationModel();
        }

        #region ViewPart Functions
        protected override void ViewPart_Closing()
        {
            // After this _pmodel is null, so a later call to BindToPresentationModel or
            // UnbindFromPresentationModel returns early.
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
            _list = _pmodel.List;
        }
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape closes the view through the same path as the Close button.
            if (e.KeyCode == Keys.Escape)
                this.btnClose_Click(this.btnClose, EventArgs.Empty);
        }
        #endregion
        #region Form Navigation

        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;

            this.Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // Unsubscribed before the model is disposed, so the disposed model can no longer call
            // SetDataBinding on this view.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }
        private void SetDataBinding()
        {
            // Existing bindings are cleared first, so repeated DataBindingChanged events do not
            // stack duplicate bindings on the same control properties.
            WindowsHelper.ClearDataBinding(this);

            this.flexList.SetDataBinding(_pmodel.List, "");

            WindowsHelper.AddDataBinding(btnAdd, _pmodel, "Enabled", "AddEnabled");
            // The Edit button's caption comes from the model, so its label follows the model's
            // state instead of the designer's "&Edit".
            WindowsHelper.AddDataBinding(btnView, _pmodel, "Text", "EditButtonText");
            WindowsHelper.AddDataBinding(btnVoid, _pmodel, "Enabled", "VoidEnabled");
            WindowsHelper.AddDataBinding(btnPrint, _pmodel, "Enabled", "ReprintEnabled");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #endregion

        #region Form Event Handlers
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Add();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy says the exception should
                // propagate; the bare throw then rethrows it with its original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnView_Click(object sender, EventArgs e)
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
        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region by the name it was registered under.
            HostRegion.RemoveView(RegisteredName);

        }
        private void btnVoid_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.VoidPTCBill();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewReport();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion

        #region PRIVATE FIELDS
        private Presentation.PTCBillListPresentation _pmodel;
        private BindingSource _list;
        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
