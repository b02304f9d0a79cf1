/*
 * Runs the small cancellation dialog for transfer order quantities. The constructor fills the
 * quantity and remarks boxes and, in "ALL" mode, locks the quantity box. OK validates the entry,
 * then sets the hosting form's DialogResult to OK and closes it. Cancel or Escape close the form
 * without OK. The caller reads CancelQty and Remarks only after the dialog returns OK.
 */
using System;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using System.Windows.Forms;
using VeldeBex.Core;

namespace IXLEDEX.TransferOrder.UI.Presenter
{
    public class CancelTransferQtyPresenter : PresenterBase
    {
        private xctlCancelTrasferredQty _ui;
        /// <summary>
        /// The ordered and already packed quantities bound a selective cancel: at most order minus
        /// packet.
        /// </summary>
        private decimal _orderQty;
        private decimal _packetQty;
        private decimal _transferQty;
        private decimal _cancelQty;
        private string _remarks;
        /// <summary>
        /// Either "ALL", where only remarks are checked, or any other value, which is treated as a
        /// selective cancel with quantity checks.
        /// </summary>
        private string _cancelMode;

        #region Constructor
        public CancelTransferQtyPresenter(string cancelMode, decimal orderQty, decimal packetQty,decimal transferQty, decimal cancelledQty, string remarks)
        {
            this.UI = new xctlCancelTrasferredQty();
            _ui = (xctlCancelTrasferredQty)UI;
            _cancelMode = cancelMode;
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnOk.Click += new EventHandler(btnOk_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            if (_cancelMode == "ALL")
                _ui.txtQty.Enabled = false; 
            _cancelQty = cancelledQty;
            _orderQty = orderQty;
            _packetQty = packetQty;
            _transferQty = transferQty;
            _ui.txtQty.Value = _cancelQty;
            _remarks = remarks;
            _ui.txtRemarks.Text = _remarks;
        }
        #endregion
        private void btnOk_Click(object sender, EventArgs e)
        {
            _remarks = _ui.txtRemarks.Text;
            // Read from the box's text with 0 as the fallback, so empty text counts as zero and
            // fails the selective check below.
            _cancelQty = DBValueToCLRConverter.ToDecimal(_ui.txtQty.Text, 0);
            if (_cancelMode == "ALL")
            {
                if (string.IsNullOrEmpty(_remarks))
                {
                    WindowsHelper.ShowMessage("Remarks is mandatory.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {
                // Checks run in the order quantity, remarks, upper bound; the first failure shows
                // a message, focuses the offending box and leaves the dialog open.
                if (_cancelQty == 0 || _cancelQty < 0)
                {
                    WindowsHelper.ShowMessage("Cancel quantity can not be 0 or negative.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                    _ui.txtQty.Focus();
                    return;
                }
                if (_cancelQty > 0 && string.IsNullOrEmpty(_remarks))
                {
                    WindowsHelper.ShowMessage("Remarks is mandatory.", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);                    
                    _ui.txtRemarks.Focus();
                    return;
                }
                // Example: order 10 and packet 4 allow up to 6; entering 7 is rejected, while 6
                // passes.
                if (_cancelQty > (_orderQty - _packetQty))
                {
                    WindowsHelper.ShowMessage("Cancelled qty should be less than (orderQty - packetQty).", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                    _ui.txtQty.Focus();
                    return;
                }
            }
            // Setting DialogResult before Close is what lets the caller tell a confirmed entry
            // from a dismissal.
            _ui.FindForm().DialogResult = DialogResult.OK;
            _ui.FindForm().Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Closing a modal form without a result leaves DialogResult as Cancel, so Escape
            // behaves like the Cancel button.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }


        /// <summary>
        /// Overwritten on every OK press, before validation, so the value is meaningful only when
        /// the dialog returned OK.
        /// </summary>
        public decimal CancelQty { get { return _cancelQty; } }

        public string Remarks { get { return _remarks; } }
    }
}
