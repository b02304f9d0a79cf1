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
    /// The POS deposit bill screen that a POS order's Deposit opens from the till. No part of the
    /// first commit holds it; written from its caller (POSOrderPresenter) on the POS deposit model,
    /// as the Back Office's deposit screen is.
    /// </summary>
    public partial class DepositBillPOSUI : DepRefBillView
    {
        private POSOrderInfo _posOrder;

        public DepositBillPOSUI(UserAction action, POSOrderInfo posOrder)
            : base(VeldeBex.Unity.Instance.Resolve<IDepositBillPOS>(), action, "Deposit Bill", "DepositBillAdded")
        {
            _posOrder = posOrder;
            TakeDepositFor(posOrder);
        }
    }
}
