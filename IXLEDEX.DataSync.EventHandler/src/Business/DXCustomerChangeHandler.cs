/*
 * Applies a customer-change event's dataset in five ordered steps: loyalty benefits, their
 * exception details, loyalty cards, the cards' benefit links, and finally the customer records,
 * each read from a named table of the event's DataSet. Benefit and card rows go through single
 * upsert calls on the data-access object. Card benefit links are replaced as a whole for every
 * card listed in the LPCARD table before the event's link rows are inserted. Customer rows are
 * updated in place, and a customer's city is added to the city list when a lookup does not find
 * it. Step order matters because benefit upserts clear exception details and the link deletion
 * must come before the link insertion.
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
    /// Event handler derived from DXEventHandlerBase. Like DXCardSendHandler, it keeps only the
    /// data-access object as state.
    /// </summary>
    public class DXCustomerChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Used by all five steps for every read and write.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        public DXCustomerChangeHandler()
        {
            // Resolved from the Unity container when the handler is built, so the data-access
            // registration must exist before construction.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The first four tables are optional, and their steps return at once when the table is
        /// absent. The Customer table is read with no null check, both in the log call and in
        /// UpdateCustomer, so the final step needs it to be present.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The finally block restores the indent even when a step throws, keeping later log
                // output level.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                var ds = dxEvent.Data;

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCustomerChangeHandler: Inserting/Updating benefits and deleting exception details. Records = {0}...", ds.Tables["LPBENEFIT"] == null ? 0 : ds.Tables["LPBENEFIT"].Rows.Count), true);
                // Must come before InsertBenefitExceptionDetail, because each benefit's exception
                // details are deleted inside this step.
                UpsertBenefit(ds.Tables["LPBENEFIT"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCustomerChangeHandler: Updating benefit exception detail. Records = {0}...", ds.Tables["LPBENEFITEXPDETAIL"] == null ? 0 : ds.Tables["LPBENEFITEXPDETAIL"].Rows.Count), true);
                InsertBenefitExceptionDetail(ds.Tables["LPBENEFITEXPDETAIL"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCustomerChangeHandler: Updating LPCard. Records = {0}...", ds.Tables["LPCARD"] == null ? 0 : ds.Tables["LPCARD"].Rows.Count), true);
                UpsertLPCard(ds.Tables["LPCARD"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCustomerChangeHandler: Inserting/Updating LPCard benefits. Records = {0}...", ds.Tables["LPCARDBENEFIT"] == null ? 0 : ds.Tables["LPCARDBENEFIT"].Rows.Count), true);
                // Both tables are passed because the delete pass walks the LPCARD rows and the
                // insert pass walks the LPCARDBENEFIT rows. When LPCARDBENEFIT is absent, no links
                // are deleted, even for cards listed in LPCARD.
                DeleteInsertLPCardBenefit(ds.Tables["LPCARDBENEFIT"], ds.Tables["LPCARD"]);

                Logger.Log(LoggerLevel.VERBOSE, string.Format("DXCustomerChangeHandler: Updating customers. Records = {0}...", ds.Tables["Customer"].Rows.Count), true);
                // Runs after all benefit and card writes; an exception here leaves those earlier
                // writes as already made.
                UpdateCustomer(ds.Tables["Customer"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Calls UpdateCustomer once per Customer row, with no lookup and no insert branch for
        /// customers here. After each update it checks the row's city against the city list.
        /// </summary>
        private void UpdateCustomer(DataTable customer)
        {
            // Most of these start as null rather than empty, but each one is assigned from the row
            // before it is used, so these starting values never reach the data access.
            string customerId = string.Empty, lpCardNo = null, salutation = null, fName = null, mName = null, lName = null, profession = null,
                   religion = null, gender = null, spouseName = null, address1 = null, address2 = null, address3 = null,
                   district = null, city = null, pin = null, state = null, country = null, phone1 = null,
                   phone2 = null, mobile = null, email = null, remarks = null, prefCommunicationMode = null,
                   lastModifiedBy = null, loyaltyMembershipNo = null, panNo = null,
                   cpGSTINNo = null, cpGSTINStateCode = null;
            DateTime? dob = null, doa = null, memberSince = null, lastModifiedOn = null;
            DateTime? cpGSTINDate = null;
            int? receiveMessage = null, lastModifiedById = null, allowCreditSale = null;
            int isEmployee = 0;
            int? mdisdid = null;

            foreach (DataRow dRow in customer.Rows)
            {
                customerId = DBValueToCLRConverter.ToString(dRow["CUSTOMERID"]);
                lpCardNo = DBValueToCLRConverter.ToString(dRow["LPCARDNO"]);
                salutation = DBValueToCLRConverter.ToString(dRow["SALUTATION"]);
                fName = DBValueToCLRConverter.ToString(dRow["FNAME"]);
                mName = DBValueToCLRConverter.ToString(dRow["MNAME"]);
                lName = DBValueToCLRConverter.ToString(dRow["LNAME"]);
                profession = DBValueToCLRConverter.ToString(dRow["PROFESSION"]);
                religion = DBValueToCLRConverter.ToString(dRow["RELIGION"]);
                gender = DBValueToCLRConverter.ToString(dRow["GENDER"]);
                dob = DBValueToCLRConverter.ToNullableDateTime(dRow["DOB"]);
                spouseName = DBValueToCLRConverter.ToString(dRow["SPOUSENAME"]);
                doa = DBValueToCLRConverter.ToNullableDateTime(dRow["DOA"]);
                address1 = DBValueToCLRConverter.ToString(dRow["ADDRESS1"]);
                address2 = DBValueToCLRConverter.ToString(dRow["ADDRESS2"]);
                address3 = DBValueToCLRConverter.ToString(dRow["ADDRESS3"]);
                district = DBValueToCLRConverter.ToString(dRow["DISTRICT"]);
                city = DBValueToCLRConverter.ToString(dRow["CITY"]);
                pin = DBValueToCLRConverter.ToString(dRow["PIN"]);
                state = DBValueToCLRConverter.ToString(dRow["STATE"]);
                country = DBValueToCLRConverter.ToString(dRow["COUNTRY"]);
                phone1 = DBValueToCLRConverter.ToString(dRow["PHONE1"]);
                phone2 = DBValueToCLRConverter.ToString(dRow["PHONE2"]);
                mobile = DBValueToCLRConverter.ToString(dRow["MOBILE"]);
                email = DBValueToCLRConverter.ToString(dRow["EMAIL"]);
                memberSince = DBValueToCLRConverter.ToNullableDateTime(dRow["MEMBERSINCE"]);
                remarks = DBValueToCLRConverter.ToString(dRow["REMARKS"]);
                receiveMessage = DBValueToCLRConverter.ToNullableInt(dRow["RECEIVEMESSAGE"]);
                prefCommunicationMode = DBValueToCLRConverter.ToString(dRow["PREFCOMMUNICATIONMODE"]);
                lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(dRow["LASTMODIFIEDON"]);
                lastModifiedById = DBValueToCLRConverter.ToNullableInt(dRow["LASTMODIFIEDBYID"]);
                lastModifiedBy = DBValueToCLRConverter.ToString(dRow["LASTMODIFIEDBY"]);
                loyaltyMembershipNo = DBValueToCLRConverter.ToString(dRow["LOYALTYMEMBERSHIPNO"]);
                panNo = DBValueToCLRConverter.ToString(dRow["PANNO"]);
                // ToInt yields a non-nullable int, so the (int) cast in the update call below
                // never meets a null value.
                allowCreditSale = DBValueToCLRConverter.ToInt(dRow["ALLOWCREDITSALE"]);
                cpGSTINNo = DBValueToCLRConverter.ToString(dRow["CPGSTINNO"]);
                cpGSTINDate = DBValueToCLRConverter.ToNullableDateTime(dRow["CPGSTINDATE"]);
                cpGSTINStateCode = DBValueToCLRConverter.ToString(dRow["CPGSTINSTATECODE"]);
                isEmployee = DBValueToCLRConverter.ToInt(dRow["ISEMPLOYEE"]);
                mdisdid = DBValueToCLRConverter.ToNullableInt(dRow["MDISDID"]);

                // The argument order differs from the order in which the columns are read above;
                // for example, lpCardNo comes after prefCommunicationMode. When adding fields,
                // match the DAL signature rather than the reading order.
                _DAL.UpdateCustomer(customerId, fName, mName, lName, address1, address2, address3, pin, phone1, phone2,
                    mobile, email, dob, doa, spouseName, gender, salutation, profession, religion, city,
                    district, state, country, memberSince, remarks, receiveMessage, prefCommunicationMode,
                    lpCardNo, lastModifiedOn, lastModifiedById, lastModifiedBy, loyaltyMembershipNo,
                    panNo, (int)allowCreditSale, cpGSTINNo, cpGSTINDate, cpGSTINStateCode, isEmployee, mdisdid);

                // Only a non-blank city triggers the lookup. Example: " Leeds " is looked up as
                // "Leeds"; if GetCity returns no rows, InsertCity receives the untrimmed " Leeds "
                // together with the row's district, state and country.
                if (!string.IsNullOrEmpty(city.Trim()))
                {
                    DataSet cityDS = _DAL.GetCity(city.Trim());
                    if (cityDS.Tables[0].Rows.Count == 0)
                        _DAL.InsertCity(city, district, state, country);
                }
            }
        }

        /// <summary>
        /// Unlike in DXCardSendHandler, the choice between insert and update is left to a single
        /// _DAL.UpsertLPBenefit call. Each benefit's exception details are then deleted, so
        /// InsertBenefitExceptionDetail must run after this method.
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
                // Read with the literal "A" as the converter's second argument, unlike the other
                // string columns in this loop.
                isAppliOnbillPromoItem = DBValueToCLRConverter.ToString(drow["ISAPPLONBILLPROMOITEM"], "A");
                rndgBasis = DBValueToCLRConverter.ToString(drow["ROUNDBASIS"]);
                rndgMultiples = DBValueToCLRConverter.ToNullableDecimal(drow["ROUNDMULTIPLES"]);
                rndgLimit = DBValueToCLRConverter.ToNullableInt(drow["ROUNDLIMIT"]);
                isApplicableForPromoitem = DBValueToCLRConverter.ToInt(drow["ISAPPLICABLEFORPROMOITEM"]);
                isOTPEnabled = DBValueToCLRConverter.ToInt(drow["ISOTPENABLED"]);


                _DAL.UpsertLPBenefit(benefitId, benefit, benefitMode, desc, disfactor, pntAmtSpend, pntPntEarned, pntPntRedeem, pntAmtReward, isAppliOnbillPromoItem, rndgBasis, rndgMultiples, rndgLimit, isApplicableForPromoitem, isOTPEnabled);

                // Runs after the upsert for every benefit row, whether the DAL inserted the
                // benefit or updated it.
                _DAL.DeleteBenefitExceptionDetail(benefitId);
            }
        }

        /// <summary>
        /// Inserts every LPBENEFITEXPDETAIL row as given; replacement relies entirely on the
        /// deletes made in UpsertBenefit.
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

        /// <summary>
        /// Upserts each LPCARD row with only the card number, sequence, status, issue date,
        /// validity and owning customer id. Names, addresses and contact fields are read from the
        /// Customer table in UpdateCustomer. No benefit links are deleted here; that happens in
        /// DeleteInsertLPCardBenefit.
        /// </summary>
        private void UpsertLPCard(DataTable dtblLPCard)
        {
            if (dtblLPCard == null) return;

            string cardNo = string.Empty, status = string.Empty, customerId = string.Empty;
            int? seq = null, validityinmonths = null;
            DateTime? issuedOn = null, validupto = null;
            foreach (DataRow drow in dtblLPCard.Rows)
            {
                cardNo = DBValueToCLRConverter.ToString(drow["CARDNO"]);
                seq = DBValueToCLRConverter.ToNullableInt(drow["SEQ"]);
                status = DBValueToCLRConverter.ToString(drow["STATUS"]);
                issuedOn = DBValueToCLRConverter.ToNullableDateTime(drow["ISSUEDON"]);
                validityinmonths = DBValueToCLRConverter.ToNullableInt(drow["VALIDITYINMONTHS"]);
                validupto = DBValueToCLRConverter.ToNullableDateTime(drow["VALIDUPTO"]);
                customerId = DBValueToCLRConverter.ToString(drow["CUSTOMERID"]);
                _DAL.UpsertLPCard(cardNo, seq, status, issuedOn, validityinmonths, validupto, customerId);
            }
        }

        /// <summary>
        /// Replaces card benefit links in two passes: first it deletes the links of every card
        /// number in dtblLPCard, then it inserts every row of dtblLPCardBenefit. Example: LPCARD
        /// lists C1 and C2 and LPCARDBENEFIT has two rows for C1; afterwards C1 has exactly those
        /// two links and C2 has none. The first pass reads dtblLPCard with no null check, so a
        /// present link table needs the card table too.
        /// </summary>
        private void DeleteInsertLPCardBenefit(DataTable dtblLPCardBenefit, DataTable dtblLPCard)
        {
            if (dtblLPCardBenefit == null) return;
            
            string cardNo = string.Empty, benefitId = string.Empty, cardBenefitId = string.Empty;
            // currentDate is fixed for the whole call and is passed as the second argument to the
            // EFFECTIVEFROM conversion.
            DateTime effectiveFrom = VeldeBex.AppContext.CurrentDate, currentDate = VeldeBex.AppContext.CurrentDate;            
            int isActive = 0;

            // Finishing every delete before any insert means an inserted link is never removed by
            // a later card's delete, whatever order the rows arrive in.
            foreach (DataRow row in dtblLPCard.Rows)
            {
                string crdNo = DBValueToCLRConverter.ToString(row["CARDNO"]);
                _DAL.DeleteLPCardBenefit(crdNo);
            }

            foreach (DataRow drow in dtblLPCardBenefit.Rows)
            {
                cardNo = DBValueToCLRConverter.ToString(drow["CARDNO"]);
                benefitId = DBValueToCLRConverter.ToString(drow["BENEFITID"]);
                cardBenefitId = DBValueToCLRConverter.ToString(drow["LPCARDBENEFITDETAILID"]);
                effectiveFrom = DBValueToCLRConverter.ToDateTime(drow["EFFECTIVEFROM"], currentDate);
                isActive = DBValueToCLRConverter.ToInt(drow["ISACTIVE"]);

                // Inserts without an existence check; for cards not listed in LPCARD, the new
                // links are added to any links already stored.
                _DAL.InsertLPCardBenefit(cardNo, benefitId, cardBenefitId, effectiveFrom, isActive);
            }
        }
    }
}
