using System;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.POSOrder;

namespace IXLEDEX.DepRefBill.UI
{
    /// <summary>
    /// The POS deposit bill screen that a POS order's Deposit opens from the till. No part of the
    /// first commit holds it; written from its caller (POSOrderPresenter).
    /// </summary>
    public partial class DepositBillPOSUI : ViewPart
    {
        private UserAction _action;
        private POSOrderInfo _posOrder;

        public DepositBillPOSUI(UserAction action, POSOrderInfo posOrder)
        {
            _action = action;
            _posOrder = posOrder;
        }
    }
}
