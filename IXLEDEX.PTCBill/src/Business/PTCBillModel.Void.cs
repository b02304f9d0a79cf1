using VeldeBex.Core;
using VeldeBex.Security;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.PTCBill.Business
{
    public partial class PTCBillModel
    {
        /// <summary>
        /// Voids the bill with the id: it and its payment lines are archived as void with the
        /// current user and time, then removed. Needs the "Void" right.
        /// </summary>
        public void VoidBill(int ptcBillId)
        {
            if (!CanExecuteOperation("Void"))
                throw new BLLException("You are not allowed to void a petty cash bill.");

            BusinessUserBase user = AppContext.User as BusinessUserBase;
            int userId = user == null ? 0 : user.UserId.GetValueOrDefault();
            _DAL.SaveAsVoidBill(ptcBillId, AppContext.CurrentDate, userId);
        }
    }
}
