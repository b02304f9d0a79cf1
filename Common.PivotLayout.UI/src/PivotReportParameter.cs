/*
 * Collects a from/to date range and an Analyze or View destination for a pivot report, and calls
 * the presentation model's FireReport when OK is pressed. Bindings are built each time the view is
 * shown: both date editors get the application's short date format and bind to FromDate and
 * ToDate, and each radio button binds to its own flag on the model. Cancel and Escape remove the
 * view from its host region, and closing unsubscribes, clears bindings and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Common.PivotLayout.UI
{
    public partial class PivotReportParameter : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        private Common.PivotLayout.UI.Presentation.PivotReportParameterPresentation _pmodel;

        public PivotReportParameter(Common.PivotLayout.UI.Presentation.PivotReportParameterPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;

            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            // The subscribed handler is empty; bindings come from ViewPart_Showing, not from this
            // event.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // The new delegate matches the subscribed one by method and target, so this removes
            // it; the model is then disposed and nulled, making a repeat call return at the guard.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets the view be shown again without binding one property twice,
            // which Windows Forms rejects with an exception.
            this.ClearDataBinding();

            // The format must be set here because the designer puts both editors in CustomFormat
            // mode.
            dtpFromDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            // The final true turns on formatting and type conversion between the model property
            // and the editor's Value.
            dtpFromDate.DataBindings.Add("Value", _pmodel, "FromDate", true);

            dtpToDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            dtpToDate.DataBindings.Add("Value", _pmodel, "ToDate", true);

            // Each radio button binds to a separate model flag, so the model receives each
            // button's Checked state independently.
            rbtnAnalyze.DataBindings.Add("Checked", _pmodel, "AnalyzeChecked", true);
            rbtnViewOther.DataBindings.Add("Checked", _pmodel, "ViewChecked", true);

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            // Dirty state is not tracked by the view; it is read from the model on every call.
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception ex)
            {
                // A binding failure goes through the same WinFormUIPolicy decision as the OK
                // button, and the bare throw keeps the stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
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

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // PerformClick runs the Cancel handler, so Escape removes the view just as Cancel
            // does; other keys are ignored.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();

        }

        #region Event Handler

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.FireReport();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
        }

        private void radio_Click(object sender, EventArgs e)
        {
            //this ensure the focus goes back to the selected radio button
            SendKeys.Send("+{TAB}");
            // Shift+Tab moves focus to the previous control and Tab moves it forward again, which
            // is why the two are sent in this order.
            SendKeys.Send("{TAB}");
        }
           

        #endregion

    }

}
