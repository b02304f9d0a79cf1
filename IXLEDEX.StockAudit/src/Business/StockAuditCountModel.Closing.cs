using VeldeBex.Security;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business
{
    public partial class StockAuditCountModel
    {
        /// <summary>
        /// Writes the count's status ("C" closed, "O" open) with the current user and time.
        /// </summary>
        private void UpdateStatus(string status)
        {
            BusinessUserBase user = AppContext.User as BusinessUserBase;
            int userId = user == null ? 0 : user.UserId.GetValueOrDefault();
            _DAL.Close(this.Id, status, userId, AppContext.CurrentDate);
        }

        /// <summary>
        /// Closes the count: marks it closed and saves it, which writes status "C".
        /// </summary>
        public void Close()
        {
            UpdateCountStatus(true);
            Save();
        }
    }
}
