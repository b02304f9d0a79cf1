using DevExpress.XtraEditors;
using IXLEDEX.Wallet.UI.View;

namespace IXLEDEX.Wallet.UI
{
    /// <summary>
    /// The JioMoney wallet dialog's view that JioMoneyPresenter drives: the amount, the scanned or
    /// typed code, Withdraw, Check Status and Cancel.
    /// </summary>
    public class xctlJioMoney : XtraUserControl
    {
        protected internal LabelControl lblAmount = new LabelControl();
        protected internal TextEdit txtOTP = new TextEdit();
        protected internal SimpleButton btnWithdraw = new SimpleButton();
        protected internal SimpleButton btnChkStatus = new SimpleButton();
        protected internal SimpleButton btnCancel = new SimpleButton();

        public xctlJioMoney()
        {
            WalletViewLayout.Lay(this, lblAmount, null, null, txtOTP, btnWithdraw, btnChkStatus, btnCancel);
        }
    }
}
