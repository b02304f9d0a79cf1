using System;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.POSOrder;

namespace IXLEDEX.DepRefBill.UI
{
    /// <summary>
    /// The Back Office deposit bill screen that the deposit / refund list opens (Take Deposit and
    /// Edit of a deposit). No part of the first commit holds it; written from its caller
    /// (DepRefBillListPresentation.ShowDepositRefundUI).
    /// </summary>
    public partial class DepositBillBackOfficeUI : ViewPart
    {
        private UserAction _action;
        private POSOrderInfo _posOrder;

        public DepositBillBackOfficeUI(UserAction action, POSOrderInfo posOrder)
        {
            _action = action;
            _posOrder = posOrder;
        }
    }
}
