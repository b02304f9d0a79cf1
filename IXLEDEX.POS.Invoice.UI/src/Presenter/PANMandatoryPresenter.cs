/*
 * Asks for the tagged customer's PAN, prefilling name, mobile and e-mail from the invoice, and
 * adds a PAN of the right format to the invoice. OK returns DialogResult.OK. Cancel returns
 * DialogResult.Cancel, and Escape just closes the form.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;

using IXLEDEX.Common;
using IXLEDEX.SharedBusiness;

using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class PANMandatoryPresenter : PresenterBase
    {

        // Private objects
        xctlPANMandatory _ui = null;
        IInvoice _invoice = null;

        // ctor
        public PANMandatoryPresenter()
        {
            base.UI = new xctlPANMandatory();
            _ui = (xctlPANMandatory)base.UI;

            _ui.btnCancel.Click += btnCancel_Click;
            _ui.KeyDown += _ui_KeyDown;
            _ui.btnOK.Click += btnOK_Click;
            _ui.txtPAN.KeyDown += txtPAN_KeyDown;

            _invoice = Unity.Instance.Resolve<IInvoice>();

            // The fields are read from _invoice.Customer when the presenter is built, so the
            // invoice already needs its customer at that point.
            _ui.txtCustomerName.Text = _invoice.Customer.CustomerName;
            _ui.txtMobile.Text = _invoice.Customer.Mobile;
            _ui.txtEMail.Text = _invoice.Customer.EMail;
        }

        public string SelectedReasonId { get; private set; }
        public string SelectedReason { get; private set; }
        public string Remarks { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The PAN must be exactly five uppercase letters, four digits and one uppercase
                // letter, such as ABCDE1234F; lowercase or padded input is rejected.
                if (!System.Text.RegularExpressions.Regex.Match(_ui.txtPAN.Text, "^[A-Z]{5}\\d{4}[A-Z]{1}$").Success)
                {
                    WindowsHelper.ShowMessage("PAN format is invalid. Please provide PAN No. in the [XXXXX0000X] format.", MessageBoxIcon.Error);
                    return;
                }

                _invoice.AddCustomerPAN(_ui.txtPAN.Text);

                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception exception)
            {
                // When the policy asks for a rethrow, the error becomes a BeforeSaveException that
                // carries the original message, so the save is blocked.
                bool isException = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (isException)
                    throw new BeforeSaveException("Bill cannot be updated. As per the current policy setting, customer (with PAN No.) should be selected in the bill to proceed.\n\nReason:\n\n" + exception.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception exception)
            {
                bool reThrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        private void txtPAN_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the PAN box runs the same validation as clicking OK.
            if (e.KeyCode == Keys.Enter)
                _ui.btnOK.PerformClick();
        }
    }
}
