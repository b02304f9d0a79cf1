/*
 * A report-parameter view that binds its date, session, copies and View/Print controls to a
 * DrawerSummaryPresentation model and asks that model to produce the report when OK is pressed.
 * The constructor builds the controls, stores the model and then binds them, so the model must be
 * set before SetDataBinding runs. Clicks on the lookup button and on the radio buttons call into
 * the model and then push or pull single bindings by hand. Closing detaches the event, clears the
 * bindings and disposes the model, while Cancel and Escape remove the view from its host region.
 */
using System;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Report.UI.WinForm.Presentation;

namespace IXLEDEX.Report.UI.WinForm
{
    public partial class DrawerSummary : ViewPart
    {
        #region Data Members

        // Private Data Member(s) 
        private DrawerSummaryPresentation _pmodel;

        #endregion

        #region Constructor(s)

        public DrawerSummary(DrawerSummaryPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;
            // Binding must come after InitializeComponent and the _pmodel assignment because it
            // needs both the controls and the model; a null model leaves every control unbound.
            BindToPresentationModel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Dirty state lives only in the presentation model; the view keeps none of its own.
        /// </summary>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        #endregion

        #region Methods

        #region Event Handlers

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.FireReport();
            }
            catch (Exception exc)
            {
                // The Enterprise Library policy named WinFormUIPolicy decides the outcome: the
                // exception is rethrown only when HandleException returns true, otherwise it stops
                // here.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
        }

        #endregion

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            try
            {
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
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

        public override void ProcessParentKeyDownEvent(object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so both paths close the view the same way.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                this.btnCancel.PerformClick();
        }

        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The view is removed from its host region by the name it was registered under.
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        #region Private Methods

        private void BindToPresentationModel()
        {
            if (this._pmodel == null)
                return;

            // Add event delegates
            this._pmodel.DataBindingChanged +=
                new EventHandler<VeldeBex.DataBindingChangedEventArgs>(
                    _pmodel_DataBindingChanged);

            // Add Data bindings
            SetDataBinding();
        }

        private void UnbindFromPresentationModel()
        {
            if (this._pmodel == null)
                return;

            //Remove event delegates
            this._pmodel.DataBindingChanged -=
                new EventHandler<VeldeBex.DataBindingChangedEventArgs>(
                    _pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed, so no control stays bound to a
            // disposed object, and _pmodel is then nulled so a second call returns early.
            WindowsHelper.ClearDataBinding(this);
            this._pmodel.Dispose();
            this._pmodel = null;
        }

        private void SetDataBinding()
        {
            // Existing bindings are cleared first because adding a second binding for the same
            // control property throws, which lets this method run more than once.
            WindowsHelper.ClearDataBinding(this);

            this.dtpFromDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            this.dtpFromDate.DataBindings.Add("Value", this._pmodel, "FromDate", true);
            this.dtpToDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            this.dtpToDate.DataBindings.Add("Value", this._pmodel, "ToDate", true);
            this.txtSession.DataBindings.Add("Text", this._pmodel, "SessionId", true);

            this.txtNoOfCopies.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
            this.txtNoOfCopies.DataBindings.Add("Value", this._pmodel, "NoOfCopies", true);

            // These Checked and Enabled bindings are added without formatting, unlike the value
            // bindings above, which pass true to turn it on.
            this.rbtnView.DataBindings.Add("Checked", this._pmodel, "ViewChecked");
            this.rbtnPrint.DataBindings.Add("Checked", this._pmodel, "PrintChecked");
            this.txtNoOfCopies.DataBindings.Add("Enabled", this._pmodel, "NoOfCopiesEnabled");
            this.txtSession.DataBindings.Add("Enabled", this._pmodel, "SessionEnabled");

            // The view's own DisplayName property follows the model's DisplayName.
            this.DataBindings.Add("DisplayName", this._pmodel, "DisplayName");
        }

        #endregion

        /// <summary>
        /// The "..." button beside the session box is wired to this handler in the designer.
        /// </summary>
        private void btnSession_Click(object sender, EventArgs e)
        {
            this._pmodel.LookupSession();
            // Mono's Binding does not follow the model: the box reads the picked value again.
            txtSession.DataBindings["Text"].ReadValue();
        }

        private void radio_Click(object sender, EventArgs e)
        {
            // Shift+Tab then Tab are queued as keystrokes, moving focus off the clicked radio
            // button and back.
            System.Windows.Forms.SendKeys.Send("+{TAB}");
            System.Windows.Forms.SendKeys.Send("{TAB}");
            // The choice is written at once and the copies box reads the model again (Mono's
            // Binding does not follow the model by itself).
            ((System.Windows.Forms.RadioButton)sender).DataBindings["Checked"].WriteValue();
            this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
        }
    }
}
