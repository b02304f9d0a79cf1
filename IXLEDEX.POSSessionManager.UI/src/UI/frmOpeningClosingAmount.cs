/*
 * Modal dialog for entering an opening or a closing amount for the session. The constructor flag
 * picks the mode; the Load handler relabels the dialog for closing and pre-fills any given amount.
 * OK rejects empty text, saves through the model's opening or closing setter, stores the parsed
 * value in Amount and closes. Cancel and Escape close without touching Amount, so a caller reading
 * Amount afterwards gets the pre-filled value. Pressing Enter in the text box runs the same path
 * as OK.
 */
using System;
using VeldeBex;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.POSSessionManager.Business;

namespace IXLEDEX.POSSessionManager.UI
{
    public partial class frmOpeningClosingAmount : System.Windows.Forms.Form
    {
        POSSessionManagerModel _POSSessionManagerModel;
        /// <summary>
        /// Amount is both the value to pre-fill and the result the caller reads after the dialog
        /// closes.
        /// </summary>
        public decimal? Amount { get; set; }
        bool isOpeningAmount = false;

        public frmOpeningClosingAmount(bool isOpeningAmount, decimal? amount)
        {
            this.isOpeningAmount = isOpeningAmount;
            this.Amount = amount;
            _POSSessionManagerModel = Unity.Instance.Resolve<POSSessionManagerModel>();
            InitializeComponent();
            txtAmt.Focus();
        }

        private void OpeningClosingAmount_Load(object sender, EventArgs e)
        {   
            if (!isOpeningAmount)
            {
                lblOpeningAmt.Text = "Closing Amount";
                Text = "Enter Closing Amount";
            }
            // Selecting all of the pre-filled text lets the first keystroke replace it.
            if (Amount != null)
            {
                txtAmt.Text = Amount.ToString();
                txtAmt.SelectAll();
            }
            else
                txtAmt.Text = "";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty text is refused before any save, so the model is never given a blank
                // amount.
                if (string.IsNullOrEmpty(txtAmt.Text))
                {
                    WindowsHelper.ShowMessage("Please provide an opening amount.", System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                if (isOpeningAmount)
                    _POSSessionManagerModel.SetOpeningAmt(txtAmt.Text.ToNullableDecimal());
                else
                    _POSSessionManagerModel.SetClosingAmt(txtAmt.Text.ToNullableDecimal());

                // Set only after the model call succeeds; if the call throws, the policy handles
                // it and the dialog stays open with Amount unchanged.
                Amount = txtAmt.Text.ToNullableDecimal();

                Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void txtAmt_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Enter takes the same validation and save path as the OK button; the handler does
                // not use its sender or event arguments.
                btnOK_Click(null, null);
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Close();
            }
        }
    }
}
