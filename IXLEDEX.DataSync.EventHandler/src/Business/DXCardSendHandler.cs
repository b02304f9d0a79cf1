/*
 * Applies a card-send event's dataset to local storage in four ordered steps: loyalty benefits,
 * their exception details, loyalty cards, and the cards' benefit links. Each step reads one named
 * table from the event's DataSet and returns at once when that table is absent. Otherwise it
 * converts each row with DBValueToCLRConverter and writes it through the data-access object
 * resolved in the constructor. The order matters because earlier steps clear rows that later steps
 * refill: upserting a benefit deletes its exception details, and updating an existing card deletes
 * its card benefits, before those rows are inserted again.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Event handler derived from DXEventHandlerBase. Its only field is the data-access object, and
    /// every other value lives in method locals, so nothing carries over from one event to the
    /// next.
    /// </summary>
    public class DXCardSendHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Shared by all four steps; every lookup, insert, update and delete in this class goes
        /// through it.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        public DXCardSendHandler()
        {
            // Resolved from the Unity container at construction, so an implementation of
            // IDataSyncEventHandlerDataAccess must be registered before any handler is created. A
            // resolution failure surfaces from this constructor rather than from HandleEvent.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Runs the four steps in a fixed order on dxEvent.Data. An exception from any step stops
        /// the steps after it and propagates to the caller once the log indent has been restored.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Indents this handler's log lines by one level. The finally block undoes this
                // even when a step throws, so the logger's indent stays balanced for later events.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var ds = dxEvent.Data;

                // The Records count is read directly from the table before the null check in
                // UpsertBenefit runs. If the table is missing, zero is logged and the step is
                // skipped.
                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCardSendHandler: Updating benefits and deleting exception details. Records = {0}...", ds.Tables["LPBENEFIT"] == null ? 0 : ds.Tables["LPBENEFIT"].Rows.Count), true);
                // Must run before the exception-detail insert below. UpsertBenefit deletes each
                // benefit's exception details, so swapping the two calls would erase the detail
                // rows just inserted.
                UpsertBenefit(ds.Tables["LPBENEFIT"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCardSendHandler: Updating benefit exception detail. Records = {0}...", ds.Tables["LPBENEFITEXPDETAIL"] == null ? 0 : ds.Tables["LPBENEFITEXPDETAIL"].Rows.Count), true);
                // Refills the details cleared by UpsertBenefit. Detail rows for benefits that are
                // not in the LPBENEFIT table are inserted with no prior delete.
                InsertBenefitExceptionDetail(ds.Tables["LPBENEFITEXPDETAIL"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCardSendHandler: Updating LPCard and deleting CardBenefits. Records = {0}...", ds.Tables["LPCARD"] == null ? 0 : ds.Tables["LPCARD"].Rows.Count), true);
                // Must come before InsertLPCardBenefit, since updating an existing card clears its
                // card benefits. Example: card C1 exists with three benefit links and the event
                // carries two LPCARDBENEFIT rows for it; UpsertLPCard deletes the three and
                // InsertLPCardBenefit adds the two, leaving two.
                UpsertLPCard(ds.Tables["LPCARD"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCardSendHandler: Inserting card benefits. Records = {0}...", ds.Tables["LPCARDBENEFIT"] == null ? 0 : ds.Tables["LPCARDBENEFIT"].Rows.Count), true);
                InsertLPCardBenefit(ds.Tables["LPCARDBENEFIT"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Inserts each LPCARD row as a new card or updates the stored one, choosing by a lookup on
        /// cardNo. The locals are declared once outside the loop, but every one is reassigned for
        /// each row, so no value leaks from a previous row.
        /// </summary>
        private void UpsertLPCard(DataTable dtblLPCard)
        {
            if (dtblLPCard == null) return;

            string cardNo = string.Empty, status = string.Empty, salutation = string.Empty,
                fName = string.Empty, mName = string.Empty, lName = string.Empty, profession = string.Empty,
                religion = string.Empty, gender = string.Empty, spouseName = string.Empty, address = string.Empty,
                district = string.Empty, city = string.Empty, pin = string.Empty, state = string.Empty,
                country = string.Empty, phone1 = string.Empty, phone2 = string.Empty, mobile = string.Empty,
                email = string.Empty, remarks = string.Empty, prefCommunicationMode = string.Empty;
            int? seq = null, validityinmonths = null, receiveMessage = null;
            DateTime? dob = null, doa = null, memberSince = null, validupto = null;

            foreach (DataRow drow in dtblLPCard.Rows)
            {
                cardNo = DBValueToCLRConverter.ToString(drow["cardno"]);
                seq = DBValueToCLRConverter.ToNullableInt(drow["seq"]);
                status = DBValueToCLRConverter.ToString(drow["status"]);

                salutation = DBValueToCLRConverter.ToString(drow["salutation"]);
                fName = DBValueToCLRConverter.ToString(drow["fname"]);
                mName = DBValueToCLRConverter.ToString(drow["mname"]);
                lName = DBValueToCLRConverter.ToString(drow["lname"]);
                profession = DBValueToCLRConverter.ToString(drow["profession"]);
                religion = DBValueToCLRConverter.ToString(drow["religion"]);
                gender = DBValueToCLRConverter.ToString(drow["gender"]);
                dob = DBValueToCLRConverter.ToNullableDateTime(drow["DOB"]);
                spouseName = DBValueToCLRConverter.ToString(drow["spouseName"]);
                doa = DBValueToCLRConverter.ToNullableDateTime(drow["DOA"]);
                address = DBValueToCLRConverter.ToString(drow["address"]);
                district = DBValueToCLRConverter.ToString(drow["district"]);
                city = DBValueToCLRConverter.ToString(drow["city"]);
                pin = DBValueToCLRConverter.ToString(drow["pin"]);
                state = DBValueToCLRConverter.ToString(drow["state"]);
                country = DBValueToCLRConverter.ToString(drow["country"]);
                phone1 = DBValueToCLRConverter.ToString(drow["phone1"]);
                phone2 = DBValueToCLRConverter.ToString(drow["phone2"]);
                mobile = DBValueToCLRConverter.ToString(drow["mobile"]);
                email = DBValueToCLRConverter.ToString(drow["email"]);
                memberSince = DBValueToCLRConverter.ToNullableDateTime(drow["memberSince"]);
                validityinmonths = DBValueToCLRConverter.ToNullableInt(drow["validityinmonths"]);
                validupto = DBValueToCLRConverter.ToNullableDateTime(drow["validupto"]);
                remarks = DBValueToCLRConverter.ToString(drow["remarks"]);
                // Read with ToInt rather than ToNullableInt, so receiveMessage always holds a
                // value here even though the variable is nullable.
                receiveMessage = DBValueToCLRConverter.ToInt(drow["receiveMessage"]);
                prefCommunicationMode = DBValueToCLRConverter.ToString(drow["prefCommunicationMode"]);

                // A card counts as new when GetLPCards returns no rows in its first table. A new
                // card has no stored card benefits yet, so only the update branch deletes them.
                if (_DAL.GetLPCards(cardNo).Tables[0].Rows.Count == 0)
                    _DAL.InsertLPCard(cardNo, seq, salutation, status, fName, mName, lName,
                    profession, religion, gender, dob, spouseName, doa, address, district, city, pin,
                    state, country, phone1, phone2, mobile, email, memberSince, validityinmonths, validupto,
                    remarks, receiveMessage, prefCommunicationMode);
                else
                {
                    // Removing the card's benefit links before the update leaves the card with
                    // none until InsertLPCardBenefit adds back the links carried by this event.
                    _DAL.DeleteLPCardBenefit(cardNo);
                    _DAL.UpdateLPCard(cardNo, seq, salutation, status, fName, mName, lName,
                    profession, religion, gender, dob, spouseName, doa, address, district, city, pin,
                    state, country, phone1, phone2, mobile, email, memberSince, validityinmonths, validupto,
                    remarks, receiveMessage, prefCommunicationMode);
                }
            }
        }

        /// <summary>
        /// Inserts every LPCARDBENEFIT row without an existence check. It relies on UpsertLPCard
        /// having already cleared the links of existing cards. Rows for a card number absent from
        /// the LPCARD table are added on top of whatever links that card already has.
        /// </summary>
        private void InsertLPCardBenefit(DataTable dtblLPCardBenefit)
        {
            if (dtblLPCardBenefit == null) return;

            string cardNo = string.Empty, benefitId = string.Empty, cardBenefitId = string.Empty;
            // currentDate stays fixed for the whole loop and is passed as the second argument to
            // the EFFECTIVEFROM conversion, so every row yields a non-nullable date.
            DateTime effectiveFrom = VeldeBex.AppContext.CurrentDate, currentDate = VeldeBex.AppContext.CurrentDate;
            int isActive = 0;

            foreach (DataRow drow in dtblLPCardBenefit.Rows)
            {
                cardNo = DBValueToCLRConverter.ToString(drow["CARDNO"]);
                benefitId = DBValueToCLRConverter.ToString(drow["BENEFITID"]);
                cardBenefitId = DBValueToCLRConverter.ToString(drow["LPCARDBENEFITDETAILID"]);
                effectiveFrom = DBValueToCLRConverter.ToDateTime(drow["EFFECTIVEFROM"], currentDate);
                isActive = DBValueToCLRConverter.ToInt(drow["ISACTIVE"]);

                _DAL.InsertLPCardBenefit(cardNo, benefitId, cardBenefitId, effectiveFrom, isActive);
            }
        }

        /// <summary>
        /// Inserts or updates each LPBENEFIT row, depending on whether GetLPBenefit finds the
        /// benefit id. In both cases it then deletes that benefit's exception details, which turns
        /// the later detail insert into a replacement rather than an append for the benefits in
        /// this event.
        /// </summary>
        private void UpsertBenefit(DataTable dtblbenefit)
        {
            if (dtblbenefit == null) return;

            string benefitId = string.Empty, benefit = string.Empty, benefitMode = string.Empty, desc = string.Empty,
                isAppliOnbillPromoItem = string.Empty, rndgBasis = string.Empty;
            decimal? disfactor = null, pntAmtSpend = null, pntPntEarned = null, pntPntRedeem = null, pntAmtReward = null,
                rndgMultiples = null;
            int? rndgLimit = null;
            int isApplicableForPromoitem = 0, isOTPEnabled = 0;

            foreach (DataRow drow in dtblbenefit.Rows)
            {
                benefitId = DBValueToCLRConverter.ToString(drow["LPBENEFITID"]);
                benefit = DBValueToCLRConverter.ToString(drow["BENEFIT"]);
                benefitMode = DBValueToCLRConverter.ToString(drow["BENEFITMODE"]);
                desc = DBValueToCLRConverter.ToString(drow["DESCRIPTION"]);
                disfactor = DBValueToCLRConverter.ToNullableDecimal(drow["DISFACTOR"]);
                pntAmtSpend = DBValueToCLRConverter.ToNullableDecimal(drow["PNTAMOUNTSPEND"]);
                pntPntEarned = DBValueToCLRConverter.ToNullableDecimal(drow["PNTPOINTEARNED"]);
                pntPntRedeem = DBValueToCLRConverter.ToNullableDecimal(drow["PNTPOINTREDEEM"]);
                pntAmtReward = DBValueToCLRConverter.ToNullableDecimal(drow["PNTAMOUNTREWARD"]);
                // This is the only string column here read with a second argument to the
                // converter, the literal "A".
                isAppliOnbillPromoItem = DBValueToCLRConverter.ToString(drow["ISAPPLONBILLPROMOITEM"], "A");
                rndgBasis = DBValueToCLRConverter.ToString(drow["ROUNDBASIS"]);
                rndgMultiples = DBValueToCLRConverter.ToNullableDecimal(drow["ROUNDMULTIPLES"]);
                rndgLimit = DBValueToCLRConverter.ToNullableInt(drow["ROUNDLIMIT"]);
                // Flag columns are read with ToInt into plain ints, while the discount and points
                // amounts and the rounding settings stay nullable.
                isApplicableForPromoitem = DBValueToCLRConverter.ToInt(drow["ISAPPLICABLEFORPROMOITEM"]);
                isOTPEnabled = DBValueToCLRConverter.ToInt(drow["ISOTPENABLED"]);

                if (_DAL.GetLPBenefit(benefitId).Tables[0].Rows.Count == 0)
                    _DAL.InsertLPBenefit(benefitId, benefit, benefitMode, desc, disfactor, pntAmtSpend, pntPntEarned, pntPntRedeem, pntAmtReward, isAppliOnbillPromoItem, rndgBasis, rndgMultiples, rndgLimit, isApplicableForPromoitem, isOTPEnabled);
                else
                    _DAL.UpdateLPBenefit(benefitId, benefit, benefitMode, desc, disfactor, pntAmtSpend, pntPntEarned, pntPntRedeem, pntAmtReward, isAppliOnbillPromoItem, rndgBasis, rndgMultiples, rndgLimit, isApplicableForPromoitem, isOTPEnabled);

                // Runs after both the insert and the update branch, so it also runs for a benefit
                // that was inserted a moment ago.
                _DAL.DeleteBenefitExceptionDetail(benefitId);
            }
        }

        /// <summary>
        /// Inserts every LPBENEFITEXPDETAIL row as given, keyed by its own detail id and carrying
        /// its benefit id. It does no lookup and no delete of its own.
        /// </summary>
        private void InsertBenefitExceptionDetail(DataTable dtblExceptionDetail)
        {
            if (dtblExceptionDetail == null) return;

            string id = string.Empty, benefitId = string.Empty, division = string.Empty, section = string.Empty,
                department = string.Empty, article = string.Empty, cat1 = string.Empty, cat2 = string.Empty,
                cat3 = string.Empty, cat4 = string.Empty, cat5 = string.Empty, cat6 = string.Empty,
                desc1 = string.Empty, desc2 = string.Empty, desc3 = string.Empty, desc4 = string.Empty,
                desc5 = string.Empty, desc6 = string.Empty;
            decimal? disfactor = null, pntAmtSpend = null, pntPntEarned = null;

            foreach (DataRow row in dtblExceptionDetail.Rows)
            {
                id = DBValueToCLRConverter.ToString(row["LPBENEFITEXPDETAILID"]);
                benefitId = DBValueToCLRConverter.ToString(row["LPBENEFITID"]);
                division = DBValueToCLRConverter.ToString(row["DIVISION"]);
                section = DBValueToCLRConverter.ToString(row["SECTION"]);
                department = DBValueToCLRConverter.ToString(row["DEPARTMENT"]);
                article = DBValueToCLRConverter.ToString(row["ARTICLE"]);
                cat1 = DBValueToCLRConverter.ToString(row["CAT1"]);
                cat2 = DBValueToCLRConverter.ToString(row["CAT2"]);
                cat3 = DBValueToCLRConverter.ToString(row["CAT3"]);
                cat4 = DBValueToCLRConverter.ToString(row["CAT4"]);
                cat5 = DBValueToCLRConverter.ToString(row["CAT5"]);
                cat6 = DBValueToCLRConverter.ToString(row["CAT6"]);
                desc1 = DBValueToCLRConverter.ToString(row["Desc1"]);
                desc2 = DBValueToCLRConverter.ToString(row["Desc2"]);
                desc3 = DBValueToCLRConverter.ToString(row["Desc3"]);
                desc4 = DBValueToCLRConverter.ToString(row["Desc4"]);
                desc5 = DBValueToCLRConverter.ToString(row["Desc5"]);
                desc6 = DBValueToCLRConverter.ToString(row["Desc6"]);
                disfactor = DBValueToCLRConverter.ToNullableDecimal(row["DISFACTOR"]);
                pntAmtSpend = DBValueToCLRConverter.ToNullableDecimal(row["PNTAMOUNTSPEND"]);
                pntPntEarned = DBValueToCLRConverter.ToNullableDecimal(row["PNTPOINTEARNED"]);

                _DAL.InsertBenefitExceptionDetail(id, benefitId, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, disfactor, pntAmtSpend, pntPntEarned);
            }
        }
    }
}
