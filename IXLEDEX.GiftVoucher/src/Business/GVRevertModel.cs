/*
 * Backs the gift voucher revert screen: it finds unissued leaves and booklets in the GVLeaves
 * table, checks that chosen vouchers can still be reverted, and hands the selected rows to
 * IGVRevertDataAccess. SQL text is built here, with string values quoted through EscapeSql, and
 * results fill typed GVRevertCollection tables via Utilities.BuildTypedDataTable. A selection flag
 * of 1 marks a row for revert. The booklet overload of RevertGVs expands chosen booklets into
 * leaves and calls the leaf overload, so both paths share its per-voucher check. Lock methods
 * report whether the revert or main gift voucher module is held elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using NPOS.Types.GVRevert;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.GiftVoucher.Business
{
    [PessimisticEditAttribute()]
    public class GVRevertModel : SavableBusinessObjectBase, IGVRevertModel
    {
        #region Members
        /// <summary>
        /// Set by Initialize; every query and revert method below reads it.
        /// </summary>
        private IGVRevertDataAccess _DAL;

        /// <summary>
        /// Module code used to look up the roles allowed to get, create and edit.
        /// </summary>
        const string ModuleShortCode = "GVRevert";
        #endregion
        #region BLL

        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IGVRevertDataAccess>();
        }
       
        /// <summary>
        /// Every non-deleted row with GVSelection 1 is checked before anything is written, so one
        /// issued or unknown voucher stops the whole batch with a BLLException. Only rows with
        /// GVSelection = 1 are passed on. If there are none, CopyToDataTable throws
        /// InvalidOperationException, because it needs at least one row.
        /// </summary>
        public void RevertGVs(GVRevertCollection.GVRevertDataTable GiftVouchers)
        {
            foreach (GVRevertCollection.GVRevertRow row in GiftVouchers.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    if (row.GVSelection == 1)
                    {
                        if (!this.CanRevertVoucher(row.GVNo)) throw new BLLException(row.GVNo + " , This is an invalid voucher , can not be reverted.");

                    }
                }
            }

            this._DAL.RevertGV(GiftVouchers.Select("GVSelection =1").CopyToDataTable<DataRow>());
        }

        /// <summary>
        /// Needs at least one non-deleted booklet with BookLetSelection 1. The ds table exists only
        /// after those merges, and ds.Tables[0] is read afterwards.
        /// </summary>
        public void RevertGVs(GVRevertCollection.GVBookletDataTable GiftVouchers)
        {
            string str = "";
            GVRevertCollection.GVRevertDataTable dt = new GVRevertCollection.GVRevertDataTable();
            DataSet ds = new DataSet();
            foreach (GVRevertCollection.GVBookletRow bkr in GiftVouchers.Rows)
            {

                if (bkr.RowState != DataRowState.Deleted)
                {
                    if (bkr.BookLetSelection == 1)
                    {
                        str = "";
                        // Leaves are matched by both category and booklet number and come back
                        // with GVSelection 1, so the leaf overload treats every one as chosen.
                        // IsIssued is not filtered here; the leaf overload checks each voucher
                        // through CanRevertVoucher.
                        str = "SELECT 1 as GVSelection , GVLeavesId, GVNo, GVNoUDF, Value,Seq, GVCategoryName, IsIssued, GVBookletNo From GVLeaves Where GVCategoryName ='" + EscapeSql(bkr.GVCategoryName) + "' AND GVBookletNo ='" + EscapeSql(bkr.GVBookletNo) + "'";                        
                        ds.Merge(_DAL.GetGVLeaves(str));
                    }
                }
            }
            Utilities.BuildTypedDataTable(dt, ds.Tables[0], true);
            this.RevertGVs(dt);
        }
        /// <summary>
        /// Refuses to search while another terminal holds the revert lock. It then validates the
        /// sequence bounds and returns unbooked, unissued leaves as unselected rows (GVSelection
        /// 0).
        /// </summary>
        public GVRevertCollection.GVRevertDataTable SearchGVLeaves(int? seqFrom, int? seqTo)
        {


            string message = string.Empty;
            if (this.IsLocked(out message))
                throw new BLLException(message);

            this.Validate(true,true,seqFrom, seqTo);

            GVRevertCollection.GVRevertDataTable dt = new GVRevertCollection.GVRevertDataTable();

            string CriteriaCondition = string.Empty;

            // The Seq range applies only when both bounds are positive; otherwise every unbooked,
            // unissued leaf matches. Example: with seqFrom 5 and seqTo 10 the condition becomes "
            // Seq >= 5 AND Seq <= 10 AND GVBookletNo is null and isnull(IsIssued,0)= 0".
            if (seqFrom > 0 && seqTo > 0)
            {
                if (seqFrom > 0)
                    CriteriaCondition += "  Seq >= " + seqFrom;
                if (seqTo > 0)
                    CriteriaCondition += " AND Seq <= " + seqTo;

                CriteriaCondition += " AND GVBookletNo is null and isnull(IsIssued,0)= 0";
            }
            else
            {
                CriteriaCondition = " GVBookletNo is null and isnull(IsIssued,0)= 0" ;
            }

            string GVSearchQuery;

            // No space follows Where, so both branches above start their condition with a space.
            GVSearchQuery = "SELECT 0 as GVSelection , GVLeavesId, GVNo, GVNoUDF, Value, Seq, GVCategoryName, IsIssued, GVBookletNo From GVLeaves Where" + CriteriaCondition;
            DataSet ds = this._DAL.GetGiftVouchers(GVSearchQuery);
            // An empty result raises a BLLException with the GVRevert_NoGVFound resource text
            // instead of returning an empty table.
            if (ds.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GVRevert_NoGVFound")));
            else
            {
                Utilities.BuildTypedDataTable(dt, ds.Tables[0], true);
            }
            return dt;
        }

        public bool IsLocked(out string message)
        {
            string documentType = LockedDocumentTypes.GiftVoucherRevert.ToString();
            bool isLocked = false;

            LockInfo lockInfo = this.GetLockState(documentType);

            message = string.Empty;

            // A lock taken from this machine's own name is ignored, so the terminal that holds the
            // lock can still search.
            if (lockInfo.IsLocked && lockInfo.Terminal != Environment.MachineName)
            {
                isLocked = true;
                message = string.Format("'{0}' is locked by user '{1}' from terminal '{2}'.", lockInfo.Signature,
                    lockInfo.User, lockInfo.Terminal);
            }
            return isLocked;
        }

        /// <summary>
        /// Returns the same leaf set as an unbounded SearchGVLeaves, but without the lock check,
        /// validation or empty-result exception.
        /// </summary>
        public GVRevertCollection.GVRevertDataTable GetAllocatedStatusGVs()
        {
            string sql;
            GVRevertCollection.GVRevertDataTable dtGV = new GVRevertCollection.GVRevertDataTable();

            // The OR is parenthesised, so the filter reads as (IsIssued = 0 OR IsIssued IS NULL)
            // AND GVBookletNo IS NULL. Leaves that belong to a booklet are not returned.
            sql = "SELECT  0 as GVSelection, GVLeavesId, GVCategoryName, GVNo, GVNoUDF, Value, Seq, IsIssued, GVBookletNo From GVLeaves Where (IsIssued = 0 or IsIssued is null)  and GVBookletNo is null";
            DataSet ds = _DAL.GetGVLeaves(sql);
            Utilities.BuildTypedDataTable(dtGV, ds.Tables[0], true);
            return dtGV;

        }
        /// <summary>
        /// Returns the unissued leaves of one booklet, all flagged GVSelection 1. Only GVBookletNo
        /// is matched, not the category.
        /// </summary>
        public GVRevertCollection.GVRevertDataTable GetGVLeaves(GVRevertCollection.GVBookletRow GVBookletRow)
        {
            string str = "";
            GVRevertCollection.GVRevertDataTable dt = new GVRevertCollection.GVRevertDataTable();
            DataSet ds = new DataSet();
  
                      
                        str = "";
                        str = "SELECT 1 as GVSelection , GVLeavesId, GVNo, GVNoUDF, Value,Seq, GVCategoryName, IsIssued, GVBookletNo From GVLeaves Where GVBookletNo ='" + EscapeSql(GVBookletRow.GVBookletNo) + "' AND (IsIssued = 0 or IsIssued is null)";
                        DataSet dsGVLeaves = _DAL.GetGVLeaves(str);

        
            Utilities.BuildTypedDataTable(dt, dsGVLeaves.Tables[0], true);
            return dt;
        }

        public GVRevertCollection.GVBookletDataTable SearchBooklet()
        {
            GVRevertCollection.GVBookletDataTable dt = new GVRevertCollection.GVBookletDataTable();
            // Lists booklets none of whose leaves has IsIssued = 1, one row per category and
            // booklet, with the summed Value and leaf count. The subquery skips null booklet
            // numbers because, in SQL, NOT IN against a list that holds NULL matches no rows.
            string str = "SELECT  0 as BookLetSelection ,gl1.GVCategoryName, Sum(Value) Value, gl1.GVBookletNo,COUNT(gl1.GVLeavesId) NoOfGV From GVLeaves  gl1 where GVBookletNo is not null and GVBookletNo not in(select GVBookletNo from GVLeaves gl2 where gl2.IsIssued = 1 and gl2.GVBookletNo is not null )Group By   gl1.GVCategoryName, gl1.GVBookletNo";
            DataSet ds = _DAL.GetBooklets(str);
            // As in SearchGVLeaves, no rows raises a BLLException, here with the
            // GVRevert_NoBookletFound text.
            if (ds.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GVRevert_NoBookletFound")));
            else
            {
                Utilities.BuildTypedDataTable(dt, ds.Tables[0], true);
            }
            return dt;
        }


        /// <summary>
        /// Takes the GVRevert lock with document number NA, the same type and number Get_LockDetail
        /// reports.
        /// </summary>
        public void LockGVRevertModule()
        {
            base.Lock(LockedDocumentTypes.GVRevert, "NA", LockedDocumentTypes.GVRevert.ToString(), LockReason.GivePosToTerminal);
        }

        public bool ISGiftVoucherModuleOpenFromOtherTerminal(out string reason)
        {
            // Unlike IsLocked, any lock on the Gift Voucher module counts here, including one held
            // from this terminal.
            string documentType = LockedDocumentTypes.GiftVoucher.ToString();
            reason = "";
          
            LockInfo lockInfo = this.GetLockState(documentType);
            if (lockInfo.IsLocked)
            {                
               reason = string.Format("'Gift Voucher' module is opened by user '{1}' from terminal '{2}'. Cannot open 'Gift Voucher Revert' module.", lockInfo.Signature,
             lockInfo.User, lockInfo.Terminal);

                return true;
            }
            return false;
          
        }


        #endregion

        #region Authentication
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Static and not an override. When run, it grants get, create and edit on GVRevertModel to
        /// the roles that the module rights reader lists for GVRevert.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader mrr = Unity.Instance.Resolve<VeldeBex.Security.IModuleRightsReader>();
            List<string> AllowedRoles_GET = mrr.GetGetAllowedRoles(ModuleShortCode);
            List<string> AllowedRoles_CREATE = mrr.GetCreateAllowedRoles(ModuleShortCode);
            List<string> AllowedRoles_EDIT = mrr.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(GVRevertModel), AllowedRoles_GET.ToArray());
            AuthorizationRules.AllowCreate(typeof(GVRevertModel), AllowedRoles_CREATE.ToArray());
            AuthorizationRules.AllowEdit(typeof(GVRevertModel), AllowedRoles_EDIT.ToArray());
        }

        #endregion


        #region unimplemented functions

        /// <summary>
        /// Loading and saving through the base class are not supported; data moves only through the
        /// explicit methods above.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {
            throw new NotSupportedException();
        }

        protected override void Save_Data()
        {
            throw new NotSupportedException();
        }

        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.GVRevert;
            documentNo = "NA";
            lockSignature = LockedDocumentTypes.GiftVoucherRevert.ToString();
            lockReason = LockReason.UserMessage;
            lockMessage = "";
        }

        #endregion
 

        #region Private

        /// <summary>
        /// Returns true when at least one GVLeaves row with this GVNo has IsIssued 0 or null; an
        /// unknown number gives false.
        /// </summary>
        public bool CanRevertVoucher(string voucherNo)
        {
            string sql = "Select * From GVLeaves Where GVNo ='" + EscapeSql(voucherNo) + "' AND (IsIssued = 0 or IsIssued is null)";

            DataSet ds = _DAL.GetGiftVouchers(sql);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Doubles each single quote so the value stays one SQL string literal, for example A'1
        /// becomes A''1. Null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region Validation
        /// <summary>
        /// Collects errors into the returned results without throwing. A null bound skips its own
        /// checks. Examples: seqFrom 0 adds the SequenceFrom error; 1000000 is also out of range;
        /// seqFrom 10 with seqTo 5 adds only the order error.
        /// </summary>
        public ValidationResults Validate(bool throwOnError, bool throwOnWarning, int? seqFrom, int? seqTo)
        {
            string message = string.Empty;
            ValidationResults results = null;

            results = new ValidationResults();

            if (seqFrom != null && (seqFrom <= 0 || seqFrom > 999999))
            {
                message = string.Format("SequenceFrom should lie between 1 To 999999.");

                results.AddResult(new ValidationResult(message, this, "",
                    "ERROR", null));              
               
            }
            if (seqTo != null && (seqTo <= 0 || seqTo > 999999))
            {
                message = string.Format("SequenceTo should lie between 1 To 999999.");

                results.AddResult(new ValidationResult(message, this, "",
                    "ERROR", null));

            }
            if (seqFrom != null && seqTo != null  )
            {
                if (seqFrom > seqTo)
                {
                    message = string.Format("SequenceTo should be greater than sequenceFrom.");

                    results.AddResult(new ValidationResult(message, this, "",
                        "ERROR", null));
                }
            }

            return results;
        }
        #endregion
    }
}
