using VeldeBex.Security;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.Business
{
    public partial class StockAuditJournalModel
    {
        /// <summary>
        /// Writes the journal's status with the current user and time, and its stock posting flag.
        /// </summary>
        private void UpdateJournalStatus(string status)
        {
            BusinessUserBase user = AppContext.User as BusinessUserBase;
            int userId = user == null ? 0 : user.UserId.GetValueOrDefault();
            _DAL.UpdateAuditJournalStatus(this.Id, status, userId, AppContext.CurrentDate, PostStock ? 1 : 0);
        }

        /// <summary>
        /// Closes the journal (status C) once CanPost allows it; the refusal is its reason.
        /// </summary>
        public void Post()
        {
            string reason;
            if (!CanPost(out reason))
                throw new VeldeBex.Core.BLLException(reason);

            UpdateJournalStatus("C");
            Status = "C";
            IsClosed = true;
        }
    }
}
