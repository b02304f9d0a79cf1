/*
 * The view creates its amount label, mobile number and code boxes and three buttons, then hands
 * them all to WalletViewLayout.Lay, which places them top to bottom and sizes the control. Lay is
 * shared with the JioMoney view, which passes null for the number caption and box so that row is
 * left out. The fields keep the controls that Lay positions and captions.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLEDEX.Wallet.UI.View
{
    /// <summary>
    /// The Paytm wallet dialog's view that PaytmPresenter drives: the amount, the customer's mobile
    /// number and the code, Withdraw, Check Status and Cancel.
    /// </summary>
    public class xctlPaytm : XtraUserControl
    {
        /// <summary>
        /// Being protected internal, these controls can be reached from code in the same assembly
        /// and from subclasses.
        /// </summary>
        protected internal LabelControl lblAmount = new LabelControl();
        protected internal TextEdit xctlMobileNumber = new TextEdit();
        protected internal TextEdit txtOTP = new TextEdit();
        protected internal SimpleButton btnWithdraw = new SimpleButton();
        protected internal SimpleButton btnChkStatus = new SimpleButton();
        protected internal SimpleButton btnCancel = new SimpleButton();

        public xctlPaytm()
        {
            WalletViewLayout.Lay(this, lblAmount, "Mobile No.", xctlMobileNumber, txtOTP, btnWithdraw, btnChkStatus, btnCancel);
        }
    }

    public static class WalletViewLayout
    {
        /// <summary>
        /// Moves y down by row: 12 for Amount, then 30 per text row, then 40 before the buttons;
        /// labels sit 3 pixels lower than their boxes so the text lines up.
        /// </summary>
        public static void Lay(UserControl view, LabelControl amount, string numberCaption, TextEdit number,
            TextEdit code, SimpleButton withdraw, SimpleButton checkStatus, SimpleButton cancel)
        {
            var y = 12;
            view.Controls.Add(new Label { Text = "Amount", Location = new Point(12, y + 3), AutoSize = true });
            amount.Location = new Point(110, y + 3);
            view.Controls.Add(amount);
            y += 30;
            // A null number skips the row, so the code row starts at 42 instead of 72, and
            // everything below it moves up by 30.
            if (number != null)
            {
                view.Controls.Add(new Label { Text = numberCaption, Location = new Point(12, y + 3), AutoSize = true });
                number.Location = new Point(110, y);
                number.Size = new Size(220, 20);
                view.Controls.Add(number);
                y += 30;
            }
            view.Controls.Add(new Label { Text = "OTP / Code", Location = new Point(12, y + 3), AutoSize = true });
            code.Location = new Point(110, y);
            code.Size = new Size(220, 20);
            view.Controls.Add(code);
            y += 40;
            withdraw.Text = "&Withdraw";
            checkStatus.Text = "Check &Status";
            cancel.Text = "&Cancel";
            // Each button is 80 wide with a 6 pixel gap, so they start at 90, 176 and 262; the
            // last ends at 342, inside the 363 width.
            var x = 90;
            foreach (var button in new[] { withdraw, checkStatus, cancel })
            {
                button.Location = new Point(x, y);
                button.Size = new Size(80, 25);
                view.Controls.Add(button);
                x += 86;
            }
            // Height is the button row's top plus 40: with the number row the buttons sit at 112,
            // giving 152, and without it 122.
            view.Size = new Size(363, y + 40);
        }
    }
}
