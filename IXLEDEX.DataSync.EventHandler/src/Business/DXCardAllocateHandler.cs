/*
 * Applies a loyalty card allocation event in four ordered steps. First, benefits are upserted;
 * then each upserted benefit's exception details are cleared and the incoming details inserted;
 * then cards are upserted; finally, the card's benefit links are replaced. Because the
 * exception-detail delete happens inside the benefit loop and the inserts run afterwards, a
 * benefit's old details are cleared before its new ones are added. The card number used for the
 * benefit-link delete is read from the first LPCARD row before the cards are written, and that
 * single delete precedes the inserts of all LPCARDBENEFIT rows.
 */
using System;
using System.Data;
using System.Linq;
using Common.DataSync.Business;
using Microsoft.Practices.Unity;
using VeldeBex;
using Common.Types.DataSync;
using NPOS.Types.DataSync;



namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXCardAllocateHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved from the Unity container once at construction; every write in the four steps
        /// uses it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        public DXCardAllocateHandler()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Raised in try and restored in finally, so a failed step does not leave the log
                // indentation shifted.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var data = dxEvent.Data;
                Logger.Log(LogLevel.Normal, string.Format("DXCardAllocateHandler: Inserting/Updating benefits and deleting exception details. Records = {0}...", data.Tables["LPBENEFIT"].Rows.Count), true);
                // Must run before InsertBenefitExceptionDetail, because it deletes each benefit's
                // exception details; running it afterwards would wipe the rows just inserted.
                UpsertBenefit(data.Tables["LPBENEFIT"]);
                Logger.Log(LogLevel.Normal, string.Format("DXCardAllocateHandler: Updating benefit exception detail. Records = {0}...", data.Tables["LPBENEFITEXPDETAIL"].Rows.Count), true);
                InsertBenefitExceptionDetail(data.Tables["LPBENEFITEXPDETAIL"]);
                string lpCardNumber = "";//To be used for deleting lp card benefit
                // With no LPCARD rows, the number keeps its initial value; with several rows, only
                // the first row's number is used for the benefit-link delete.
                if (data.Tables["LPCARD"].Rows.Count > 0)
                    lpCardNumber = DBValueToCLRConverter.ToString(data.Tables["LPCARD"].Rows[0]["CARDNO"], "");
                Logger.Log(LogLevel.Normal, string.Format("DXCardAllocateHandler: Updating LPCard. Records = {0}...", data.Tables["LPCARD"].Rows.Count), true);
                UpsertLPCard(data.Tables["LPCARD"]);
                Logger.Log(LogLevel.Normal, string.Format("DXCardAllocateHandler: Inserting/Updating LPCard benefits. Records = {0}...", data.Tables["LPCARDBENEFIT"].Rows.Count), true);
                // Runs after UpsertLPCard, so the card rows are written before their benefit links
                // are replaced.
                this.DeleteInsertLPCardBenefit(data.Tables["LPCARDBENEFIT"], lpCardNumber);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// For each benefit row, upserts the benefit and then deletes its exception details, so the
        /// details step that follows rebuilds them.
        /// </summary>
        private void UpsertBenefit(DataTable dtblbenefit)
        {
            if (dtblbenefit == null)
                return;
            string LPBENEFITID = string.Empty;
            string BENEFIT = string.Empty;
            string BENEFITMODE = string.Empty;
            string DESCRIPTION = string.Empty;
            decimal? DISFACTOR = null;
            decimal? PNTAMOUNTSPEND = null;
            decimal? PNTPOINTEARNED = null;
            decimal? PNTPOINTREDEEM = null;
            decimal? PNTAMOUNTREWARD = null;
            string ISAPPLONBILLPROMOITEM = string.Empty;
            string ROUNDBASIS = string.Empty;
            decimal? ROUNDMULTIPLES = null;
            int? ROUNDLIMIT = null;
            // These two flags get a 0 fallback, while the amount and rounding fields are read as
            // nullable and passed on as read.
            var ISAPPLICABLEFORPROMOITEM = 0;
            var ISOTPENABLED = 0;
            foreach (DataRow r in dtblbenefit.Rows)
            {
                LPBENEFITID = DBValueToCLRConverter.ToString(r["LPBENEFITID"], "");
                BENEFIT = DBValueToCLRConverter.ToString(r["BENEFIT"], "");
                BENEFITMODE = DBValueToCLRConverter.ToString(r["BENEFITMODE"], "");
                DESCRIPTION = DBValueToCLRConverter.ToString(r["DESCRIPTION"], "");
                DISFACTOR = DBValueToCLRConverter.ToNullableDecimal(r["DISFACTOR"]);
                PNTAMOUNTSPEND = DBValueToCLRConverter.ToNullableDecimal(r["PNTAMOUNTSPEND"]);
                PNTPOINTEARNED = DBValueToCLRConverter.ToNullableDecimal(r["PNTPOINTEARNED"]);
                PNTPOINTREDEEM = DBValueToCLRConverter.ToNullableDecimal(r["PNTPOINTREDEEM"]);
                PNTAMOUNTREWARD = DBValueToCLRConverter.ToNullableDecimal(r["PNTAMOUNTREWARD"]);
                // The fallback for this column is "A", not an empty string like the other text
                // columns.
                ISAPPLONBILLPROMOITEM = DBValueToCLRConverter.ToString(r["ISAPPLONBILLPROMOITEM"], "A");
                ROUNDBASIS = DBValueToCLRConverter.ToString(r["ROUNDBASIS"], "");
                ROUNDMULTIPLES = DBValueToCLRConverter.ToNullableDecimal(r["ROUNDMULTIPLES"]);
                ROUNDLIMIT = DBValueToCLRConverter.ToNullableInt(r["ROUNDLIMIT"]);
                ISAPPLICABLEFORPROMOITEM = DBValueToCLRConverter.ToInt(r["ISAPPLICABLEFORPROMOITEM"], 0);
                ISOTPENABLED = DBValueToCLRConverter.ToInt(r["ISOTPENABLED"], 0);
                _DAL.UpsertLPBenefit(LPBENEFITID, BENEFIT, BENEFITMODE, DESCRIPTION, 
                    DISFACTOR, PNTAMOUNTSPEND, PNTPOINTEARNED, PNTPOINTREDEEM,
                    PNTAMOUNTREWARD, ISAPPLONBILLPROMOITEM, ROUNDBASIS, ROUNDMULTIPLES,
                    ROUNDLIMIT, ISAPPLICABLEFORPROMOITEM, ISOTPENABLED);
                // Keyed by the benefit id just upserted; a detail row whose benefit is not in this
                // event's benefit table is inserted without any prior delete.
                _DAL.DeleteBenefitExceptionDetail(LPBENEFITID);
            }
        }

        /// <summary>
        /// One insert per detail row; the CAT1 to CAT6 columns and the Desc1 to Desc6 columns are
        /// passed side by side in that order.
        /// </summary>
        private void InsertBenefitExceptionDetail(DataTable dtblExceptionDetail)
        {
            if (dtblExceptionDetail == null)
                return;
            string LPBENEFITID = string.Empty;
            string LPBENEFITEXPDETAILID = string.Empty;
            string DIVISION = string.Empty;
            string SECTION = string.Empty;
            string DEPARTMENT = string.Empty;
            string ARTICLE = string.Empty;
            string CAT1 = string.Empty;
            string CAT2 = string.Empty;
            string CAT3 = string.Empty;
            string CAT4 = string.Empty;
            string CAT5 = string.Empty;
            string CAT6 = string.Empty;

            string Desc1 = string.Empty;
            string Desc2 = string.Empty;
            string Desc3 = string.Empty;
            string Desc4 = string.Empty;
            string Desc5 = string.Empty;
            string Desc6 = string.Empty;
            decimal? DISFACTOR = null;
            decimal? PNTAMOUNTSPEND = null;
            decimal? PNTPOINTEARNED = null;

            foreach (DataRow r in dtblExceptionDetail.Rows)
            {
                LPBENEFITEXPDETAILID = DBValueToCLRConverter.ToString(r["LPBENEFITEXPDETAILID"], "");
                LPBENEFITID = DBValueToCLRConverter.ToString(r["LPBENEFITID"], "");
                DIVISION = DBValueToCLRConverter.ToString(r["DIVISION"], "");
                SECTION = DBValueToCLRConverter.ToString(r["SECTION"], "");
                DEPARTMENT = DBValueToCLRConverter.ToString(r["DEPARTMENT"], "");
                ARTICLE = DBValueToCLRConverter.ToString(r["ARTICLE"], "");
                CAT1 = DBValueToCLRConverter.ToString(r["CAT1"], "");
                CAT2 = DBValueToCLRConverter.ToString(r["CAT2"], "");
                CAT3 = DBValueToCLRConverter.ToString(r["CAT3"], "");
                CAT4 = DBValueToCLRConverter.ToString(r["CAT4"], "");
                CAT5 = DBValueToCLRConverter.ToString(r["CAT5"], "");
                CAT6 = DBValueToCLRConverter.ToString(r["CAT6"], "");

                Desc1 = DBValueToCLRConverter.ToString(r["Desc1"], "");
                Desc2 = DBValueToCLRConverter.ToString(r["Desc2"], "");
                Desc3 = DBValueToCLRConverter.ToString(r["Desc3"], "");
                Desc4 = DBValueToCLRConverter.ToString(r["Desc4"], "");
                Desc5 = DBValueToCLRConverter.ToString(r["Desc5"], "");
                Desc6 = DBValueToCLRConverter.ToString(r["Desc6"], "");

                DISFACTOR = DBValueToCLRConverter.ToNullableDecimal(r["DISFACTOR"]);
                PNTAMOUNTSPEND = DBValueToCLRConverter.ToNullableDecimal(r["PNTAMOUNTSPEND"]);
                PNTPOINTEARNED = DBValueToCLRConverter.ToNullableDecimal(r["PNTPOINTEARNED"]);
                _DAL.InsertBenefitExceptionDetail(LPBENEFITEXPDETAILID, LPBENEFITID, 
                        DIVISION, SECTION, DEPARTMENT, ARTICLE, CAT1, CAT2, CAT3, CAT4, CAT5,
                        CAT6,Desc1,Desc2,Desc3,Desc4,Desc5,Desc6, DISFACTOR, PNTAMOUNTSPEND, PNTPOINTEARNED);
            }
        }

        /// <summary>
        /// One upsert per card row; the sequence, validity and date fields are read as nullable and
        /// passed through as converted.
        /// </summary>
        private void UpsertLPCard(DataTable dtblLPCard)
        {
            if (dtblLPCard == null)
                return;
            string CARDNO = string.Empty;
            string STATUS = string.Empty;
            int? SEQ = null;
            DateTime? ISSUEDON = null;
            int? VALIDITYINMONTHS = null;
            DateTime? VALIDUPTO = null;
            string CUSTOMERID = string.Empty;
            foreach (DataRow r in dtblLPCard.Rows)
            {
                CARDNO = DBValueToCLRConverter.ToString(r["CARDNO"], "");
                SEQ = DBValueToCLRConverter.ToNullableInt(r["SEQ"]);
                STATUS = DBValueToCLRConverter.ToString(r["STATUS"], "");
                ISSUEDON = DBValueToCLRConverter.ToNullableDateTime(r["ISSUEDON"]);
                VALIDITYINMONTHS = DBValueToCLRConverter.ToNullableInt(r["VALIDITYINMONTHS"]);
                VALIDUPTO = DBValueToCLRConverter.ToNullableDateTime(r["VALIDUPTO"]);
                CUSTOMERID = DBValueToCLRConverter.ToString(r["CUSTOMERID"], "");
                _DAL.UpsertLPCard(CARDNO, SEQ, STATUS, ISSUEDON, VALIDITYINMONTHS, VALIDUPTO, CUSTOMERID);
            }
        }

        /// <summary>
        /// A null table skips the delete as well, but an empty table still runs it, so an event
        /// with no card-benefit rows clears that card's links.
        /// </summary>
        private void DeleteInsertLPCardBenefit(DataTable dtblLPCardBenefit, string lpCardNumber)
        {
            if (dtblLPCardBenefit == null)
                return;
            string CARDNO = string.Empty;
            string BENEFITID = string.Empty;
            string LPCARDBENEFITDETAILID = string.Empty;
            // Read once before the loop, so every row that takes the EFFECTIVEFROM fallback gets
            // the same date.
            DateTime CURRENTDATE = VeldeBex.AppContext.CurrentDate;
            DateTime EFFECTIVEFROM = CURRENTDATE;
            int ISACTIVE = 0;
            // A single delete by card number runs before the loop; rows for any other CARDNO are
            // inserted without their old links being cleared.
            _DAL.DeleteLPCardBenefit(lpCardNumber);
            foreach (DataRow r in dtblLPCardBenefit.Rows)
            {
                CARDNO = DBValueToCLRConverter.ToString(r["CARDNO"], "");
                BENEFITID = DBValueToCLRConverter.ToString(r["BENEFITID"], "");
                LPCARDBENEFITDETAILID = DBValueToCLRConverter.ToString(r["LPCARDBENEFITDETAILID"],"");
                EFFECTIVEFROM = DBValueToCLRConverter.ToDateTime(r["EFFECTIVEFROM"], CURRENTDATE);
                ISACTIVE = DBValueToCLRConverter.ToInt(r["ISACTIVE"], 0);
                // Each link is written with the row's own CARDNO, not with the number used for the
                // delete.
                _DAL.InsertLPCardBenefit(CARDNO, BENEFITID, LPCARDBENEFITDETAILID,EFFECTIVEFROM, ISACTIVE);
            }
        }
    }
}
