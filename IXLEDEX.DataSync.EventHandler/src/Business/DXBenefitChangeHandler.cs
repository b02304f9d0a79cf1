/*
 * Applies a benefit change event to the database through the data access layer. HandleEvent reads
 * the event's DataSet and updates every LPBENEFIT row through UpdateBenefit. It then clears the
 * stored exception rules of each distinct benefit id found in the LPBENEFIT and LPBENEFITEXPDETAIL
 * tables. Finally, DeleteInsertBenefitExceptionDetail clears the first benefit's rules and inserts
 * every exception detail row. All deletes run before any insert, so rows written by this event are
 * not removed by a later delete in the same call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NPOS.Types.DataSync;
using Common.Types.DataSync;
using Common.DataSync;
using Common.DataSync.Business;
using VeldeBex;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Applies a benefit change event: updates each benefit row, then replaces the exception rules
    /// of every benefit in the event.
    /// </summary>
    public class DXBenefitChangeHandler : DXEventHandlerBase
    {
        #region Variables

        /// <summary>
        /// Resolved once by the constructor and used for every update, delete and insert this
        /// handler issues.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructors

        public DXBenefitChangeHandler()
            : base()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion

        #region Overidden Methods

        /// <summary>
        /// Handles the whole event in one pass: benefit updates, then exception rule deletes, then
        /// inserts. An exception from a data access call propagates once the finally block restores
        /// the log indent, and nothing in this method undoes writes already made.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Indents log output for this event; the finally block undoes it even when a table
                // lookup or data access call throws.
                Logger.IndentLevel++;

                // The DataSet must hold LPBENEFIT and LPBENEFITEXPDETAIL tables. Their Rows are
                // read directly below, and the DataSet indexer returns null for a missing table
                // name.
                DataSet dsData = dxEvent.Data;
                string benefitId = string.Empty;


                // The first benefit row supplies the id passed to the helper's delete; the rules of
                // the other benefits are cleared below. With no benefit rows it stays empty, and the
                // delete gets an empty id.
                if (dsData.Tables["LPBENEFIT"].Rows.Count > 0)
                    benefitId = DBValueToCLRConverter.ToString(dsData.Tables["LPBENEFIT"].Rows[0]["LPBENEFITID"]);

                Logger.Log(LogLevel.Info, string.Format("DXBenefitChangeHandler: Updating benefits. Records = {0}...", dsData.Tables["LPBENEFIT"].Rows.Count));
                UpdateBenefit(dsData.Tables["LPBENEFIT"]);
                
                Logger.Log(LogLevel.Info, string.Format("DXBenefitChangeHandler: Updating benefit exception detail. Records = {0}...", dsData.Tables["LPBENEFITEXPDETAIL"].Rows.Count));
                // The set is seeded with the first benefit's id, so both loops skip it, because
                // DeleteInsertBenefitExceptionDetail deletes that id itself. HashSet.Add returns
                // false for an id already present, so each id is deleted at most once. Example:
                // LPBENEFIT ids B1, B2 and detail ids B2, B3 start the set as {B1}; the loops
                // delete B2, then B3, and the helper then deletes B1 before inserting.
                HashSet<string> clearedIds = new HashSet<string> { benefitId };
                foreach (DataRow drowBenefit in dsData.Tables["LPBENEFIT"].Rows)
                {
                    string otherId = DBValueToCLRConverter.ToString(drowBenefit["LPBENEFITID"]);
                    if (clearedIds.Add(otherId))
                        _DAL.DeleteBenefitExceptionDetail(otherId);
                }
                // Also clears benefits that appear only in detail rows, so that the inserts
                // replace their stored rules instead of adding to them.
                foreach (DataRow drowDetail in dsData.Tables["LPBENEFITEXPDETAIL"].Rows)
                {
                    string otherId = DBValueToCLRConverter.ToString(drowDetail["LPBENEFITID"]);
                    if (clearedIds.Add(otherId))
                        _DAL.DeleteBenefitExceptionDetail(otherId);
                }
                // Must come after both loops, because a delete issued after the inserts would
                // remove rows this call has just written.
                DeleteInsertBenefitExceptionDetail(dsData.Tables["LPBENEFITEXPDETAIL"], benefitId);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Writes each LPBENEFIT row with one UpdateLPBenefit call per row, in table order; a null
        /// table does nothing. The locals are overwritten on every row, so no value carries over
        /// from one row to the next.
        /// </summary>
        private void UpdateBenefit(DataTable dtblbenefit)
        {
            if (dtblbenefit == null)
                return;

            string benefitId = string.Empty;
            string benefitName = string.Empty;
            string benefitMode = string.Empty;
            string description = string.Empty;
            decimal? discountFactor = null;
            decimal? spendAmount = null;
            decimal? pointsEarned = null;
            decimal? pointsHeld = null;
            decimal? redeemAmount = null;
            string isApplForPromoItem = string.Empty;
            string roundBasis = string.Empty;
            decimal? roundMultiples = null;
            int? roundLimit = null;
            int isApplicableForPromoItem = 0;
            int isOTPEnabled = 0;

            foreach (DataRow drowData in dtblbenefit.Rows)
            {
                benefitId = DBValueToCLRConverter.ToString(drowData["LPBENEFITID"]);
                benefitName = DBValueToCLRConverter.ToString(drowData["BENEFIT"]);
                benefitMode = DBValueToCLRConverter.ToString(drowData["BENEFITMODE"]);
                description = DBValueToCLRConverter.ToString(drowData["DESCRIPTION"]);
                discountFactor = DBValueToCLRConverter.ToNullableDecimal(drowData["DISFACTOR"]);
                spendAmount = DBValueToCLRConverter.ToNullableDecimal(drowData["PNTAMOUNTSPEND"]);
                pointsEarned = DBValueToCLRConverter.ToNullableDecimal(drowData["PNTPOINTEARNED"]);
                pointsHeld = DBValueToCLRConverter.ToNullableDecimal(drowData["PNTPOINTREDEEM"]);
                redeemAmount = DBValueToCLRConverter.ToNullableDecimal(drowData["PNTAMOUNTREWARD"]);
                // This is the only string column read with a second argument, "A", passed to the
                // converter alongside the cell.
                isApplForPromoItem = DBValueToCLRConverter.ToString(drowData["ISAPPLONBILLPROMOITEM"], "A");
                roundBasis = DBValueToCLRConverter.ToString(drowData["ROUNDBASIS"]);
                roundMultiples = DBValueToCLRConverter.ToNullableDecimal(drowData["ROUNDMULTIPLES"]);
                roundLimit = DBValueToCLRConverter.ToNullableInt(drowData["ROUNDLIMIT"]);
                isApplicableForPromoItem = DBValueToCLRConverter.ToInt(drowData["ISAPPLICABLEFORPROMOITEM"]);
                isOTPEnabled = DBValueToCLRConverter.ToInt(drowData["ISOTPENABLED"]);

                _DAL.UpdateLPBenefit(benefitId, benefitName, benefitMode, description, discountFactor, spendAmount,
                                    pointsEarned, pointsHeld, redeemAmount, isApplForPromoItem, roundBasis, roundMultiples,
                                    roundLimit, isApplicableForPromoItem, isOTPEnabled);
            }
        }

        /// <summary>
        /// Deletes the stored rules of the given benefit id, then inserts one exception rule per
        /// detail row. The delete runs even when the table is null. Inside the loop the benefitId
        /// parameter is reassigned from each row, so every insert uses its own row's LPBENEFITID
        /// rather than the id that was deleted.
        /// </summary>
        private void DeleteInsertBenefitExceptionDetail(DataTable dtblExceptionDetail, string benefitId)
        {
            _DAL.DeleteBenefitExceptionDetail(benefitId);

            if (dtblExceptionDetail == null)
                return;

            string lpBenefitExpDetailId = string.Empty;

            string division = string.Empty;
            string section = string.Empty;
            string department = string.Empty;
            string article = string.Empty;
            string cat1 = string.Empty;
            string cat2 = string.Empty;
            string cat3 = string.Empty;
            string cat4 = string.Empty;
            string cat5 = string.Empty;
            string cat6 = string.Empty;
            string desc1 = string.Empty;
            string desc2 = string.Empty;
            string desc3 = string.Empty;
            string desc4 = string.Empty;
            string desc5 = string.Empty;
            string desc6 = string.Empty;
            decimal? discountFactor = null;
            decimal? spendAmount = null;
            decimal? pointsEarned = null;


            foreach (DataRow drowData in dtblExceptionDetail.Rows)
            {
                lpBenefitExpDetailId = DBValueToCLRConverter.ToString(drowData["LPBENEFITEXPDETAILID"]);
                benefitId = DBValueToCLRConverter.ToString(drowData["LPBENEFITID"]);

                division = DBValueToCLRConverter.ToString(drowData["DIVISION"]);
                section = DBValueToCLRConverter.ToString(drowData["SECTION"]);
                department = DBValueToCLRConverter.ToString(drowData["DEPARTMENT"]);
                article = DBValueToCLRConverter.ToString(drowData["ARTICLE"]);
                cat1 = DBValueToCLRConverter.ToString(drowData["CAT1"]);
                cat2 = DBValueToCLRConverter.ToString(drowData["CAT2"]);
                cat3 = DBValueToCLRConverter.ToString(drowData["CAT3"]);
                cat4 = DBValueToCLRConverter.ToString(drowData["CAT4"]);
                cat5 = DBValueToCLRConverter.ToString(drowData["CAT5"]);
                cat6 = DBValueToCLRConverter.ToString(drowData["CAT6"]);
                desc1 = DBValueToCLRConverter.ToString(drowData["Desc1"]);
                desc2 = DBValueToCLRConverter.ToString(drowData["Desc2"]);
                desc3 = DBValueToCLRConverter.ToString(drowData["Desc3"]);
                desc4 = DBValueToCLRConverter.ToString(drowData["Desc4"]);
                desc5 = DBValueToCLRConverter.ToString(drowData["Desc5"]);
                desc6 = DBValueToCLRConverter.ToString(drowData["Desc6"]);
                discountFactor = DBValueToCLRConverter.ToNullableDecimal(drowData["DISFACTOR"]);
                spendAmount = DBValueToCLRConverter.ToNullableDecimal(drowData["PNTAMOUNTSPEND"]);
                pointsEarned = DBValueToCLRConverter.ToNullableDecimal(drowData["PNTPOINTEARNED"]);

                // Nothing is checked for an existing rule before inserting, so the result depends
                // on the deletes done earlier in HandleEvent.
                _DAL.InsertBenefitExceptionDetail(lpBenefitExpDetailId, benefitId, division, section, department, article, cat1, cat2, cat3, cat4,
                                                cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, discountFactor, spendAmount, pointsEarned);
            }
        }
        #endregion
    }
}
