/*
 * Applies a card information change event covering benefits, their exception rules, card rows and
 * the card's benefit links. HandleEvent runs four steps in order. First, UpdateBenefit updates
 * each LPBENEFIT row and deletes that benefit's exception rules right after.
 * InsertBenefitExceptionDetail then inserts every LPBENEFITEXPDETAIL row, and UpdateLPCard updates
 * each LPCARD row. Last, DeleteInsertLPCardBenefit deletes the first card's links and inserts
 * every LPCARDBENEFIT row.
 */
using System;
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
    /// Keeps no state between events apart from the data access object; everything HandleEvent
    /// writes comes from the event's DataSet.
    /// </summary>
    public class DXCardInfoChangeHandler : DXEventHandlerBase
    {
        #region Variables

        /// <summary>
        /// Resolved once by the constructor and shared by all four helper methods.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructors

        public DXCardInfoChangeHandler()
            : base()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion

        #region Overidden Methods

        /// <summary>
        /// The DataSet must hold LPBENEFIT, LPBENEFITEXPDETAIL, LPCARD and LPCARDBENEFIT tables.
        /// Each table's Rows is read directly here, and the DataSet indexer returns null for a
        /// missing name. Exceptions from data access calls propagate, and this method does not roll
        /// back writes already made.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Indents log lines for this event; the finally block restores the level whatever
                // happens.
                Logger.IndentLevel++;
                DataSet dsData = dxEvent.Data;

                Logger.Log(LogLevel.Info, string.Format("DXBenefitChangeHandler: Updating benefits and deleting exception details. Records = {0}...", dsData.Tables["LPBENEFIT"].Rows.Count));
                // Must run before the insert below. It deletes the stored rules of each benefit in
                // LPBENEFIT, so running it afterwards would remove the rows just inserted.
                UpdateBenefit(dsData.Tables["LPBENEFIT"]);

                Logger.Log(LogLevel.Info, string.Format("DXBenefitChangeHandler: Updating benefit exception detail. Records = {0}...", dsData.Tables["LPBENEFITEXPDETAIL"].Rows.Count));
                // Inserts without deleting, so a benefit that has detail rows here but no
                // LPBENEFIT row keeps its stored rules and gains these ones. Example: if LPBENEFIT
                // holds B1 and the details hold B1 and B3, B1's rules are replaced, while B3's new
                // rows are added next to its existing ones.
                InsertBenefitExceptionDetail(dsData.Tables["LPBENEFITEXPDETAIL"]);

                // Only the first LPCARD row's CARDNO decides which card's benefit links are
                // deleted. With no LPCARD rows, the delete receives an empty string.
                string lpCardNumber = string.Empty;
                if (dsData.Tables["LPCARD"].Rows.Count > 0)
                    lpCardNumber = DBValueToCLRConverter.ToString(dsData.Tables["LPCARD"].Rows[0]["CARDNO"]);

                Logger.Log(LogLevel.Info, string.Format("DXCardInfoChangeHandler: Updating LPCard. Records = {0}...", dsData.Tables["LPCARD"].Rows.Count));
                UpdateLPCard(dsData.Tables["LPCARD"]);

                Logger.Log(LogLevel.Info, string.Format("DXCardInfoChangeHandler: Updating LPCard benefits. Records = {0}...", dsData.Tables["LPCARDBENEFIT"].Rows.Count));
                // Its delete uses lpCardNumber, while each insert uses the CARDNO of its own row.
                DeleteInsertLPCardBenefit(dsData.Tables["LPCARDBENEFIT"], lpCardNumber);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates each LPCARD row with one UpdateLPCard call per row. The current date is read
        /// once before the loop, so every row in this call shares it. Column names here are
        /// lowercase while HandleEvent reads CARDNO; DataRow lookup by name is case-insensitive
        /// when the name is unambiguous, so both reach the same column.
        /// </summary>
        private void UpdateLPCard(DataTable dtblLPCard)
        {
            if (dtblLPCard == null)
                return;

            string cardNumber = string.Empty;
            string salutation = string.Empty;
            string firstName = string.Empty;
            string middleName = string.Empty;
            string lastName = string.Empty;
            string profession = string.Empty;
            string religion = string.Empty;
            string gender = string.Empty;
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;
            DateTime? dateOfBirth = null;
            string spouseName = string.Empty;
            DateTime? dateOfAnniversary = null;

            string address = string.Empty;
            string district = string.Empty;
            string city = string.Empty;
            string pin = string.Empty;
            string state = string.Empty;
            string country = string.Empty;

            string phone1 = string.Empty;
            string phone2 = string.Empty;
            string mobile = string.Empty;
            string email = string.Empty;

            DateTime? memberSince = null;
            int? validInMonths = null;
            DateTime? validUpto = null;

            string remarks = string.Empty;
            int receiveMessage = 0;
            string prefCommMode = string.Empty;
            int? seqNo;
            string status;
            foreach (DataRow drowData in dtblLPCard.Rows)
            {
                cardNumber = DBValueToCLRConverter.ToString(drowData["cardno"]);
                seqNo = DBValueToCLRConverter.ToNullableInt(drowData["seq"]);
                status = DBValueToCLRConverter.ToString(drowData["status"]);
                salutation = DBValueToCLRConverter.ToString(drowData["salutation"]);
                firstName = DBValueToCLRConverter.ToString(drowData["fname"]);
                middleName = DBValueToCLRConverter.ToString(drowData["mname"]);
                lastName = DBValueToCLRConverter.ToString(drowData["lname"]);
                profession = DBValueToCLRConverter.ToString(drowData["profession"]);
                religion = DBValueToCLRConverter.ToString(drowData["religion"]);
                gender = DBValueToCLRConverter.ToString(drowData["gender"]);
                // DOB is the only date read with the non-nullable converter, taking the current
                // date from before the loop as its second argument; DOA, memberSince and validupto
                // are read as nullable.
                dateOfBirth = DBValueToCLRConverter.ToDateTime(drowData["DOB"], currentDate);
                spouseName = DBValueToCLRConverter.ToString(drowData["spouseName"]);
                dateOfAnniversary = DBValueToCLRConverter.ToNullableDateTime(drowData["DOA"]);

                address = DBValueToCLRConverter.ToString(drowData["address"]);
                district = DBValueToCLRConverter.ToString(drowData["district"]);
                city = DBValueToCLRConverter.ToString(drowData["city"]);
                pin = DBValueToCLRConverter.ToString(drowData["pin"]);
                state = DBValueToCLRConverter.ToString(drowData["state"]);
                country = DBValueToCLRConverter.ToString(drowData["country"]);

                phone1 = DBValueToCLRConverter.ToString(drowData["phone1"]);
                phone2 = DBValueToCLRConverter.ToString(drowData["phone2"]);
                mobile = DBValueToCLRConverter.ToString(drowData["mobile"]);
                email = DBValueToCLRConverter.ToString(drowData["email"]);

                memberSince = DBValueToCLRConverter.ToNullableDateTime(drowData["memberSince"]);
                validInMonths = DBValueToCLRConverter.ToNullableInt(drowData["validityinmonths"]);
                validUpto = DBValueToCLRConverter.ToNullableDateTime(drowData["validupto"]);

                remarks = DBValueToCLRConverter.ToString(drowData["remarks"]);
                receiveMessage = DBValueToCLRConverter.ToInt(drowData["receiveMessage"]);
                prefCommMode = DBValueToCLRConverter.ToString(drowData["prefCommunicationMode"]);

                // Every column read above is passed here, so a new column needs both a read and a
                // matching argument in this call.
                _DAL.UpdateLPCard(cardNumber, seqNo,salutation, status, firstName, middleName, lastName, profession, religion, gender,
                                    dateOfBirth, spouseName, dateOfAnniversary, address, district, city, pin, state, country, phone1, phone2, mobile,
                                    email, memberSince, validInMonths, validUpto, remarks, receiveMessage, prefCommMode);
            }
        }

        /// <summary>
        /// Replaces a card's benefit links with one delete for lpCardNumber, then one insert per
        /// LPCARDBENEFIT row. Unlike the benefit helpers, the null check comes before the delete,
        /// so a null table leaves the existing links untouched.
        /// </summary>
        private void DeleteInsertLPCardBenefit(DataTable dtblLPCardBenefit, string lpCardNumber)
        {
            if (dtblLPCardBenefit == null) return;

            string lpCardNo = string.Empty;
            string benefitId = string.Empty;
            string lpCardBenefitDetailsId = string.Empty;
            // Read once; each row's EFFECTIVEFROM is converted with this value as its second
            // argument, so all rows in the call share it.
            DateTime currentDateTime = VeldeBex.AppContext.CurrentDate;
            DateTime effFrom = currentDateTime;
            int isActive = 0;

            // Must precede the inserts, or it would remove the links this call writes for that
            // card. Only lpCardNumber's links are deleted; rows for any other card number are
            // inserted without a delete.
            _DAL.DeleteLPCardBenefit(lpCardNumber);

            foreach (DataRow drowData in dtblLPCardBenefit.Rows)
            {
                lpCardNo = DBValueToCLRConverter.ToString(drowData["CARDNO"]);
                benefitId = DBValueToCLRConverter.ToString(drowData["BENEFITID"]);
                lpCardBenefitDetailsId = DBValueToCLRConverter.ToString(drowData["LPCARDBENEFITDETAILID"]);
                effFrom = DBValueToCLRConverter.ToDateTime(drowData["EFFECTIVEFROM"], currentDateTime);
                isActive = DBValueToCLRConverter.ToInt(drowData["ISACTIVE"]);

                _DAL.InsertLPCardBenefit(lpCardNo, benefitId, lpCardBenefitDetailsId, effFrom, isActive);
            }
        }

        /// <summary>
        /// Performs the same row-by-row benefit update as the benefit change handler. It also
        /// deletes each benefit's exception rules right after its update, so that delete happens
        /// even when the event has no detail rows for the benefit.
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
                isApplForPromoItem = DBValueToCLRConverter.ToString(drowData["ISAPPLONBILLPROMOITEM"], "A");
                roundBasis = DBValueToCLRConverter.ToString(drowData["ROUNDBASIS"]);
                roundMultiples = DBValueToCLRConverter.ToNullableDecimal(drowData["ROUNDMULTIPLES"]);
                roundLimit = DBValueToCLRConverter.ToNullableInt(drowData["ROUNDLIMIT"]);
                isApplicableForPromoItem = DBValueToCLRConverter.ToInt(drowData["ISAPPLICABLEFORPROMOITEM"]);
                isOTPEnabled = DBValueToCLRConverter.ToInt(drowData["ISOTPENABLED"]);

                _DAL.UpdateLPBenefit(benefitId, benefitName, benefitMode, description, discountFactor, spendAmount,
                                    pointsEarned, pointsHeld, redeemAmount, isApplForPromoItem, roundBasis, roundMultiples,
                                    roundLimit, isApplicableForPromoItem, isOTPEnabled);

                // Runs once per LPBENEFIT row, so a duplicate id is deleted again; every such
                // delete still happens before any insert has run.
                _DAL.DeleteBenefitExceptionDetail(benefitId);
            }
        }

        /// <summary>
        /// Inserts one exception rule per LPBENEFITEXPDETAIL row, keyed by each row's own
        /// LPBENEFITID and LPBENEFITEXPDETAILID. It deletes nothing and relies on UpdateBenefit
        /// having run first.
        /// </summary>
        private void InsertBenefitExceptionDetail(DataTable dtblExceptionDetail)
        {
            if (dtblExceptionDetail == null)
                return;

            string lpBenefitId = string.Empty;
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
                lpBenefitId = DBValueToCLRConverter.ToString(drowData["LPBENEFITID"]);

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

                _DAL.InsertBenefitExceptionDetail(lpBenefitExpDetailId, lpBenefitId, division, section, department, article, cat1, cat2, cat3, cat4,
                                                cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, discountFactor, spendAmount, pointsEarned);
            }
        }
        #endregion
    }
}
