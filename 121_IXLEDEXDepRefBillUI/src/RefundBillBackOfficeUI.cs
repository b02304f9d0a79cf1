using System;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;

namespace IXLEDEX.DepRefBill.UI
{
    /// <summary>
    /// The Back Office refund bill screen that the deposit / refund list opens (Give Refund and
    /// Edit of a refund). No part of the first commit holds it; written from its caller
    /// (DepRefBillListPresentation.ShowDepositRefundUI).
    /// </summary>
    public partial class RefundBillBackOfficeUI : ViewPart
    {
        private UserAction _action;

        public RefundBillBackOfficeUI(UserAction action)
        {
            _action = action;
        }
    }
}
