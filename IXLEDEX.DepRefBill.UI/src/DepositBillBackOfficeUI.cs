using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.DepRefBill;
using NPOS.Types.POSOrder;

namespace IXLEDEX.DepRefBill.UI
{
    /// <summary>
    /// The Back Office deposit bill screen that the deposit / refund list opens (Take Deposit and
    /// Edit of a deposit) and a POS order's Deposit in the Back Office. No part of the first commit
    /// holds it; written from its callers (DepRefBillListPresentation.ShowDepositRefundUI,
    /// POSOrderPresenter.OpenDepositBillUI) on the deposit model.
    /// </summary>
    public partial class DepositBillBackOfficeUI : DepRefBillView
    {
        private POSOrderInfo _posOrder;

        public DepositBillBackOfficeUI(UserAction action, POSOrderInfo posOrder)
            : base(VeldeBex.Unity.Instance.Resolve<IDepositBillBackOffice>(), action, "Deposit Bill", "DepositBillAdded")
        {
            _posOrder = posOrder;
            TakeDepositFor(posOrder);
        }
    }
}
