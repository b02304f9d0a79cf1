/*
 * Collects a date range, a terminal, a cashier, an item-detail flag and a view-or-print
 * destination for a bill register report, and hands all the work to a presentation model. The
 * constructor builds the controls, hooks the model's PropertyChanged and binds each control to a
 * model property. Closing the view clears those bindings and disposes the model. OK asks the model
 * to fire the report, and the two lookup buttons ask it to pick a terminal or cashier before the
 * disabled text boxes are refreshed. Handler errors go to the "WinFormUIPolicy" exception policy
 * and are rethrown only when it says so.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Report.UI.WinForm.Presentation;
using C1.Win.C1Input.Localization;
using IXLEDEX.Report;
using VeldeBex.CrystalReports.Infrastructure;
using VeldeBex.Reporting;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm
{
    /// <summary>
    /// ViewPart PartialClass BillRegister
    /// </summary>
    public partial class BillRegister : ViewPart
    {
        /// <summary>
        /// Set once in the constructor and nulled when the view closes. IsDirty and the click
        /// handlers use it without a null check, so they expect the view to still be open.
        /// </summary>
        private BillRegisterPresentation _pmodel;

        #region Constructors
        /// <summary>
        /// ViewPart PartialMethod Constructors
        /// </summary>
        public BillRegister(BillRegisterPresentation pmodel)
        {
            // Must run before binding, because SetDataBinding adds bindings to the controls that
            // InitializeComponent creates.
            InitializeComponent();
            _pmodel = pmodel;
            BindToPresentationModel();
        }
        #endregion

        #region PresentationModel
        /// <summary>
        /// ViewPart PartialMethod BindToPresentationModel
        /// </summary>
        private void BindToPresentationModel()
        {
            // With no model, no handler is hooked and every control stays unbound.
            if (_pmodel == null)
                return;

            // The handler body is empty. Model changes reach the controls only through the
            // bindings and the explicit ReadValue calls in the click handlers.
            _pmodel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_pmodel_PropertyChanged);

            SetDataBinding();
        }

        private void _pmodel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
        }

        private void UnbindFromPresentationModel()
        {
            // After the first call _pmodel is null, so a second close returns here and the model
            // is disposed only once.
            if (_pmodel == null)
                return;

            // Bindings are removed before the model is disposed and the field is cleared.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            //Clear binding first...otherwise, binding will be multiplied each time the View is opened...
            WindowsHelper.ClearDataBinding(this);

            dtpFromDate.CustomFormat = AppContext.ShortDateFormat;
            // Passing true turns on formatting, so Value is converted between the model's type and
            // the control. The Checked bindings below leave it off.
            dtpFromDate.DataBindings.Add("Value",
                                        _pmodel,
                                        "FromDate",
                                        true);

            dtpToDate.CustomFormat = AppContext.ShortDateFormat;
            dtpToDate.DataBindings.Add("Value",
                                        _pmodel,
                                        "ToDate",
                                        true);


            txtNoOfCopies.CustomFormat = AppContext.NumberFormatQuantity;
            txtNoOfCopies.DataBindings.Add("Value",
                                        _pmodel,
                                        "NoOfCopies",
                                        true);

            // View and Print bind to separate model properties, ViewChecked and PrintChecked.
            // Keeping them exclusive is left to the radio group and the model.
            rbtnView.DataBindings.Add("Checked",
                                        _pmodel,
                                        "ViewChecked");

            rbtnPrint.DataBindings.Add("Checked",
                                        _pmodel,
                                        "PrintChecked");

            chkViewItem.DataBindings.Add("Checked",
                                        _pmodel,
                                        "ViewItem");

            txtTerminal.DataBindings.Add("Text",
                                         _pmodel,
                                         "TerminalName",
                                         true);

            txtCahier.DataBindings.Add("Text",
                                        _pmodel,
                                        "CashierName",
                                        true);

            // Enabled follows NoOfCopiesEnabled. radio_Click reads this binding again after each
            // destination change.
            txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");

            // The view's DisplayName comes from the model.
            this.DataBindings.Add("DisplayName",
                                    _pmodel,
                                    "DisplayName");
        }
        #endregion

        #region ViewPart PartialMethod
        public override bool IsDirty { get { return _pmodel.IsDirty; } }


        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy wants the exception rethrown. A
                // bare throw keeps the original stack trace.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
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



        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape behaves like the Cancel button and removes the view from its host region.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.FireReport();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The view is removed from the region that hosts it, found by the name it was
            // registered under.
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void radio_Click(object sender, EventArgs e)
        {
            // Queues a Shift+Tab and then a Tab, moving focus backward and then forward again.
            SendKeys.Send("+{TAB}");
            SendKeys.Send("{TAB}");
            // The choice is written at once and the copies box reads the model again (Mono's
            // Binding does not follow the model by itself).
            ((System.Windows.Forms.RadioButton)sender).DataBindings["Checked"].WriteValue();
            this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
        }

        private void btnCashier_Click(object sender, EventArgs e)
        {
            try
            {
                // The model picks the cashier and updates CashierName. A failure skips the refresh
                // below.
                _pmodel.LookupCashierId();
                // Mono's Binding does not follow the model: the box reads the picked value again.
                txtCahier.DataBindings["Text"].ReadValue();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnTerminal_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow as the cashier lookup, but for TerminalName.
                _pmodel.LookupTerminalId();
                // Mono's Binding does not follow the model: the box reads the picked value again.
                txtTerminal.DataBindings["Text"].ReadValue();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
    }
}
