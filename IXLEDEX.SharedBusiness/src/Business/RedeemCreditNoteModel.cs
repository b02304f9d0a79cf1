using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Finds the credit notes a bill of the given type may redeem: local notes from this store's
    /// database, global notes from the web database.
    /// </summary>
    public class RedeemCreditNoteModel
    {
        private SharedDataAccess _DAL;
        private SourceBillType _billType;

        public RedeemCreditNoteModel(SourceBillType billType)
        {
            _DAL = new SharedDataAccess();
            _billType = billType;
        }

        /// <summary>
        /// The store's mode of operation ("O" or "C").
        /// </summary>
        public string GetModeOfOperation()
        {
            return _DAL.GetModeOfOperation();
        }

        /// <summary>
        /// The local, not yet received credit notes with the given number.
        /// </summary>
        public DataSet GetCreditNotes_Local(string creditNoteNo)
        {
            bool isConnectionSuccessful;
            DataSet ds = _DAL.GetCreditNote_Local(creditNoteNo ?? "", out isConnectionSuccessful);
            if (!isConnectionSuccessful)
                throw new BLLException("The credit notes could not be read from the database.");
            return ds;
        }

        /// <summary>
        /// The local credit note with the given number, or null when the customer or bill type may
        /// not redeem it.
        /// </summary>
        public CreditNoteInfo GetCreditNoteForRedeem_Local(string creditNoteNo, string customerId, SourceBillType billType)
        {
            return CheckForRedeem(CreditNoteInfo.Get(creditNoteNo, billType), customerId, billType);
        }

        /// <summary>
        /// The local credit note with the given id, or null when the customer or bill type may not
        /// redeem it.
        /// </summary>
        public CreditNoteInfo GetCreditNoteForRedeem_Local(int posBillCNId, string customerId, SourceBillType billType)
        {
            return CheckForRedeem(CreditNoteInfo.Get(posBillCNId, billType), customerId, billType);
        }

        /// <summary>
        /// The global credit note with the given number from the web database. When it can't be
        /// read or may not be redeemed, errorMessage says why and null is returned; an unknown
        /// number gives an empty set.
        /// </summary>
        public DataSet GetCreditNoteForRedeem_Web(string creditNoteNo, string customerId, ref string errorMessage)
        {
            bool isConnectionSuccessful;
            DataSet ds = _DAL.GetCreditNote_Web(creditNoteNo ?? "", out isConnectionSuccessful);
            if (!isConnectionSuccessful || ds == null)
            {
                errorMessage = "The web database could not be reached.";
                return null;
            }
            if (ds.Tables[0].Rows.Count == 0)
                return ds;

            DataRow row = ds.Tables[0].Rows[0];
            string reason = GetGlobalCreditNoteError(DBValueToCLRConverter.ToDateTime(row["CNDate"], DateTime.Now),
                DBValueToCLRConverter.ToNullableDecimal(row["CNRAdjAmount"]),
                DBValueToCLRConverter.ToString(row["CustomerId"], ""), customerId,
                DBValueToCLRConverter.ToBoolean(row["IsVoid"]), DBValueToCLRConverter.ToBoolean(row["IsLocked"]),
                DBValueToCLRConverter.ToString(row["LockedBy"], ""));
            if (reason != null)
            {
                errorMessage = reason;
                return null;
            }
            return ds;
        }

        /// <summary>
        /// True when the global credit note is not void, not yet adjusted, not expired, not locked
        /// by another user, and untagged or tagged to the bill's customer.
        /// </summary>
        public bool IsGlobalCreditNoteValid(string creditNoteNo, DateTime creditNoteDate, decimal? adjustedAmount, string customerId,
            string customerIdFilter, string issueBillType, bool isVoid, bool isLocked, string lockedBy, DateTime lockedOn)
        {
            return GetGlobalCreditNoteError(creditNoteDate, adjustedAmount, customerId, customerIdFilter, isVoid, isLocked, lockedBy) == null;
        }

        private string GetGlobalCreditNoteError(DateTime creditNoteDate, decimal? adjustedAmount, string customerId,
            string customerIdFilter, bool isVoid, bool isLocked, string lockedBy)
        {
            if (isVoid)
                return "The credit note is void.";
            if (adjustedAmount.HasValue && adjustedAmount.Value != 0)
                return "The credit note is already redeemed.";
            if (IsExpired(creditNoteDate, _billType))
                return "The credit note has expired.";
            if (!string.IsNullOrEmpty(customerId) && !string.Equals(customerId, customerIdFilter, StringComparison.OrdinalIgnoreCase))
                return "The credit note belongs to another customer.";
            string userName = VeldeBex.AppContext.User == null ? "" : VeldeBex.AppContext.User.Identity.Name;
            if (isLocked && !string.Equals(lockedBy, userName, StringComparison.OrdinalIgnoreCase))
                return "The credit note is locked by " + lockedBy + ".";
            return null;
        }

        /// <summary>
        /// Null when the note is unknown, received, expired, tagged to another customer, or tied to
        /// an order while the bill is not a refund.
        /// </summary>
        private CreditNoteInfo CheckForRedeem(CreditNoteInfo creditNote, string customerId, SourceBillType billType)
        {
            if (creditNote == null || !creditNote.HasValue || creditNote.IsReceived)
                return null;
            if (IsExpired(creditNote.CNDate, billType))
                return null;
            if (!string.IsNullOrEmpty(creditNote.CustomerId) && !string.Equals(creditNote.CustomerId, customerId, StringComparison.OrdinalIgnoreCase))
                return null;
            if (billType != SourceBillType.Refund && creditNote.POSOrder != null && creditNote.POSOrder.HasValue)
                return null;
            return creditNote;
        }

        private static bool IsExpired(DateTime creditNoteDate, SourceBillType billType)
        {
            string settingCode = billType == SourceBillType.POS ? "CreditNoteExpiryDays" : "CreditNoteExpiryDaysOthers";
            int expiryDays = DBValueToCLRConverter.ToInt(PolicySettingReader.Read(settingCode), 0);
            return expiryDays > 0 && (DateTime.Now.Date - creditNoteDate.Date).TotalDays > expiryDays;
        }
    }
}
