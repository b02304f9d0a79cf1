using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.DepRefBill;

namespace IXLEDEX.DepRefBill.UI
{
    /// <summary>
    /// The Back Office refund bill screen that the deposit / refund list opens (Give Refund and
    /// Edit of a refund). No part of the first commit holds it; written from its caller
    /// (DepRefBillListPresentation.ShowDepositRefundUI) on the refund model.
    /// </summary>
    public partial class RefundBillBackOfficeUI : DepRefBillView
    {
        public RefundBillBackOfficeUI(UserAction action)
            : base(VeldeBex.Unity.Instance.Resolve<IRefundBillBackOffice>(), action, "Refund Bill", "RefundBillAdded")
        {
        }
    }
}
