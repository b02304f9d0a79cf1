/*
 * Builds the settlement summary options view in code and binds its controls to
 * SettlementReportPresentation. The constructor lays out the controls, wires the buttons, stores
 * the model and then binds. Bindings are rebuilt whenever the model raises DataBindingChanged. OK
 * runs the report through the model, while Cancel or Escape removes the view from its host region.
 * On closing, the view unbinds, disposes the model and drops the reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Report.UI.WinForm.Presentation;

namespace IXLEDEX.Report.UI.WinForm
{
    /// <summary>
    /// Options screen of the settlement summary (Report menu): the day, view or print, copies.
    /// </summary>
    public class SettlementReport : ViewPart
    {
        private SettlementReportPresentation _pmodel;
        private readonly VeldeBexDateTimeEdit dtpSettlementFor = new VeldeBexDateTimeEdit { Location = new Point(110, 18), Size = new Size(150, 20) };
        private readonly RadioButton rbtnView = new RadioButton { Text = "View", Location = new Point(18, 24), AutoSize = true };
        private readonly RadioButton rbtnPrint = new RadioButton { Text = "Print", Location = new Point(18, 50), AutoSize = true };
        private readonly VeldeBexNumericEdit txtNoOfCopies = new VeldeBexNumericEdit { Location = new Point(107, 76), Size = new Size(100, 20) };
        private readonly VeldeBexC1Button btnOK = new VeldeBexC1Button { Text = "&OK", Location = new Point(104, 200), Size = new Size(75, 25) };
        private readonly VeldeBexC1Button btnCancel = new VeldeBexC1Button { Text = "&Cancel", Location = new Point(185, 200), Size = new Size(75, 25) };

        public SettlementReport(SettlementReportPresentation pmodel)
        {
            Size = new Size(280, 240);
            Controls.Add(new Label { Text = "Settlement For:", Location = new Point(18, 21), AutoSize = true });
            Controls.Add(dtpSettlementFor);
            GroupBox destination = new GroupBox { Text = "Destination", Location = new Point(18, 56), Size = new Size(242, 110) };
            destination.Controls.Add(rbtnView);
            destination.Controls.Add(rbtnPrint);
            destination.Controls.Add(new Label { Text = "No. of copies:", Location = new Point(28, 79), AutoSize = true });
            destination.Controls.Add(txtNoOfCopies);
            Controls.Add(destination);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            CancelButton = btnCancel;

            // The model must be stored before binding; a null model leaves every control unbound.
            _pmodel = pmodel;
            BindToPresentationModel();
        }

        public override bool IsDirty
        {
            // The dirty state comes from the model, whose SettlementFor setter calls MarkDirty.
            get { return _pmodel.IsDirty; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.FireReport();
            }
            catch (Exception exc)
            {
                // HandleException returns true when WinFormUIPolicy asks for a rethrow; otherwise
                // the policy has handled the error and the view stays open.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so both ways of leaving run the same handler.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            SetDataBinding();
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // Detaching first stops a later DataBindingChanged from rebinding controls to a
            // disposed model.
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            // With the reference cleared, later bind or unbind calls return at the null check, so
            // the model is not disposed twice.
            _pmodel = null;
        }

        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void SetDataBinding()
        {
            // The old bindings must go first, because adding a second binding for the same control
            // property throws.
            WindowsHelper.ClearDataBinding(this);

            dtpSettlementFor.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            // Passing true enables formatting, so the binding converts between the control's value
            // and the model's DateTime or int.
            dtpSettlementFor.DataBindings.Add("Value", _pmodel, "SettlementFor", true);
            txtNoOfCopies.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
            txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);
            // The model's setters ignore false, so only the button that becomes checked changes
            // the destination, and the pair acts as one choice.
            rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");
            // The copies box is editable only while the destination is print.
            txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");

            // The view's DisplayName comes from the model, so the host shows the model's title.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
    }
}
