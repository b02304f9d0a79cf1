using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Report.UI.WinForm.Presentation;
using AppContext = VeldeBex.AppContext;
using GoodReceiveAdvicePresentation = IXLEDEX.Report.UI.Presentation.GoodReceiveAdvicePresentation;

namespace IXLEDEX.Report.UI.WinForm
{
    public partial class GoodReceiveAdviceRegister : ViewPart
    {
        private GoodReceiveAdvicePresentation _pmodel;

        #region Constructor

        public GoodReceiveAdviceRegister(GoodReceiveAdvicePresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;

            BindToPresentationModel();
        }

        #endregion

        #region SetData

        //To bind presentation model with ui components
        private void BindToPresentationModel()
        {
            // With no model, no bindings or handlers are set up and the form stays unbound.
            if (_pmodel == null) return;
            _pmodel.PropertyChanged += _pmodel_PropertyChanged;
            SetDataBinding();
        }

        //Event handler for property change
        private void _pmodel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(e.PropertyName);
        }

        //Method to unbind presentation model with ui components
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // Bindings are cleared before the model is disposed, so no control pushes a value into
            // a disposed model.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            // After this the field is null, so a second unbind returns at once; IsDirty reads the
            // field with no null check and must not be called after closing.
            _pmodel = null;
        }

        #endregion

        #region ViewPart event handling methods

        //Method that sets data binding
        private void SetDataBinding()
        {
            // Clearing first keeps a second call from adding the same binding twice, which would
            // throw.
            WindowsHelper.ClearDataBinding(this);

            dtpFromDate.CustomFormat = AppContext.ShortDateFormat;
            dtpFromDate.DataBindings.Add("Value", _pmodel, "FromDate", true);

            dtpToDate.CustomFormat = AppContext.ShortDateFormat;
            dtpToDate.DataBindings.Add("Value", _pmodel, "ToDate", true);
            
            txtNoOfCopies.CustomFormat = AppContext.NumberFormatQuantity;
            txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);

            rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");

            rdInTransit.DataBindings.Add("Checked", _pmodel, "InTransitChecked");
            rdReceive.DataBindings.Add("Checked", _pmodel, "ReceiveChecked");

            chkViewItem.DataBindings.Add("Checked", _pmodel, "ViewItem");
            
            txtReplenishment.DataBindings.Add("Text", _pmodel, "ReplenishmentSourceName", true);

            // Enabled is bound to the presentation model, so whether the copy count can be edited
            // is decided there and not on this form.
            txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");

            // The view's DisplayName comes from the model through this binding.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        //Dispose datasource
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        //Method executed when view shows
        protected override void ViewPart_Showing()
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        protected override void Register_Regions() { /*No code required*/ }

        protected override void Unregister_Regions() { /*No code required*/ }

        //Method used to register documentactions such as save,delete,print
        protected override void Register_Actions() { /*No code required*/ }

        //Method used when keydown event occur
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape closes the view just as the Cancel button does.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }
        #endregion

        #region Control events

        /// <summary>
        /// The lookup itself is done by the model; any failure is sent to the WinFormUIPolicy,
        /// which decides whether it is rethrown.
        /// </summary>
        private void btnReplenishment_Click(object sender,EventArgs e)
        {
            try
            {
                _pmodel.LookupReplenishmentId();
                // Mono's Binding does not follow the model: the box reads the picked value again.
                txtReplenishment.DataBindings["Text"].ReadValue();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Produces the report through the model; failures follow the same WinFormUIPolicy
        /// handling.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.FireReport();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        //Cancel control click
        private void btnCancel_Click(object sender,EventArgs e)
        {
            // The view is removed from its host region by its registered name; ViewPart_Closing
            // then unbinds and disposes the model.
            HostRegion.RemoveView(RegisteredName);
        }

        //To resolve an issue occured while clicking the radion button
        private void radio_Click(object sender,EventArgs e)
        {
            // Moving focus to the previous control and back makes the pending Checked change on
            // this radio button reach its binding; both radio buttons share this handler.
            SendKeys.Send("+{TAB}");
            SendKeys.Send("{TAB}");
            // The choice is written at once and the copies box reads the model again (Mono's
            // Binding does not follow the model by itself).
            ((System.Windows.Forms.RadioButton)sender).DataBindings["Checked"].WriteValue();
            this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
        }
        #endregion
    }
}
