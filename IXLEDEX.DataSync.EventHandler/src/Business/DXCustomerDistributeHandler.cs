/*
 * Applies a customer-distribution event to the local database: loyalty benefits, their exception
 * details, loyalty cards, card benefits and customers, each read from a named table of the event's
 * DataSet. HandleEvent runs the steps in a fixed order. Each private method converts a row's
 * columns with DBValueToCLRConverter and hands them to the data access object resolved from Unity,
 * one call per row. Two steps clear data that a later step refills, so the order must hold:
 * benefit upserts delete exception details before those details are inserted again, and card
 * benefits are deleted per card before the event's card benefits are inserted.
 */
using System;
using System.Data;
using System.Data.Common;
using Common.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXCustomerDistributeHandler : DXEventHandlerBase
    {
        #region Variables

        /// <summary>
        /// Resolved once in the constructor and used by every step; the handler issues no database
        /// commands of its own.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        public DXCustomerDistributeHandler()
        {
            // Resolution happens at construction, so the Unity container must already have
            // IDataSyncEventHandlerDataAccess registered when the handler is created.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #region Implementation

        /// <summary>
        /// Expects the event DataSet to contain the LPBENEFIT, LPBENEFITEXPDETAIL, LPCARD,
        /// LPCARDBENEFIT and Customer tables. Each table's row count is read for the log line
        /// before its step runs, so a missing table stops the event at that log line.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is raised inside try and lowered in finally, so this event's log
                // lines nest one level deeper and the level is restored even when a step throws; a
                // throwing step skips all later steps.
                Logger.IndentLevel += 1;
                var dsCustDistribute = dxEvent.Data;

                Logger.Log(5, string.Format("DXCustomerDistributeHandler: Inserting/Updating benefits and deleting " +
                                            "exception details. Records = {0}...",
                    dsCustDistribute.Tables["LPBENEFIT"].Rows.Count), true);
                // Must run before InsertBenefitExceptionDetail, because it deletes the stored
                // exception details of every benefit it upserts; running it later would remove the
                // rows just inserted.
                UpsertBenefit(dsCustDistribute.Tables["LPBENEFIT"]);

                Logger.Log(5, string.Format("DXCustomerDistributeHandler: Updating benefit exception detail. Records = {0}...",
                    dsCustDistribute.Tables["LPBENEFITEXPDETAIL"].Rows.Count), true);
                // Inserts only, relying on the preceding benefit step having cleared the details
                // of the benefits in this event.
                InsertBenefitExceptionDetail(dsCustDistribute.Tables["LPBENEFITEXPDETAIL"]);

                Logger.Log(5, string.Format("DXCustomerDistributeHandler: Updating LPCard. Records = {0}...",
                    dsCustDistribute.Tables["LPCARD"].Rows.Count), true);
                // Cards are upserted before card benefits are rebuilt; the next step reads the
                // LPCARD table again to learn which cards to clear.
                UpsertLPCard(dsCustDistribute.Tables["LPCARD"]);

                Logger.Log(5, string.Format("DXCustomerDistributeHandler: Inserting/Updating LPCard benefits. Records = {0}...",
                    dsCustDistribute.Tables["LPCARDBENEFIT"].Rows.Count), true);
                // Receives LPCARD as well so it can clear benefits for every card in the event,
                // including cards with no rows in LPCARDBENEFIT, which then end up with no
                // benefits.
                DeleteInsertLPCardBenefit(dsCustDistribute.Tables["LPCARDBENEFIT"], dsCustDistribute.Tables["LPCARD"]);

                Logger.Log(5, string.Format("DXCustomerDistributeHandler: Updating customers. Records = {0}...",
                    dsCustDistribute.Tables["Customer"].Rows.Count), true);
                // Customers go last; each upsert may also add the customer's city to the city
                // master.
                UpsertCustomer(dsCustDistribute.Tables["Customer"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Upserts each customer row and, when the row has a non-blank city that the city lookup
        /// does not find, inserts that city with the row's district, state and country. The table
        /// must not be null, since its Rows are read directly.
        /// </summary>
        private void UpsertCustomer(DataTable customer)
        {
            // Locals are declared once, and every one is reassigned from the current row before
            // the DAL call, so no value carries over from a previous row.
            var customerId = string.Empty;
            string lpCardNo = null;
            string salutation = null;
            string fName = null;
            string mName = null;
            string lName = null;
            string profession = null;
            string religion = null;
            string gender = null;
            DateTime? dob = null;
            string spouseName = null;
            DateTime? doa = null;
            string address1 = null;
            string address2 = null;
            string address3 = null;
            string pin = null;
            string phone1 = null;
            string phone2 = null;
            string mobile = null;
            string email = null;
            DateTime? memberSince = null;
            string remarks = null;
            int? receiveMessages = null;
            string prefCommMode = null;
            DateTime? createdOn = null;
            int? createdByID = null;
            string createdBy = null;
            DateTime? lastModifiedOn = null;
            int? lastModifiedByID = null;
            string lastModifiedBy = null;
            var loyaltyMembershipNo = string.Empty;
            var panNo = string.Empty;
            var allowCreditSale = 0;
            var cpGstinNo = string.Empty;
            DateTime? cpGstinDate = null;
            var cpGstinStateCode = string.Empty;
            var isEmployee = 0;
            int? mDISDID = null;
            string city = null;
            string district = null;
            string state = null;
            string country = null;

            foreach (DataRow customerRow in customer.Rows)
            {
                // String columns pass an empty string as the converter fallback, date and nullable
                // int columns use nullable conversions, and ALLOWCREDITSALE and ISEMPLOYEE fall
                // back to 0.
                customerId = DBValueToCLRConverter.ToString(customerRow["CUSTOMERID"], "");
                lpCardNo = DBValueToCLRConverter.ToString(customerRow["LPCARDNO"], "");
                salutation = DBValueToCLRConverter.ToString(customerRow["SALUTATION"], "");
                fName = DBValueToCLRConverter.ToString(customerRow["FNAME"], "");
                mName = DBValueToCLRConverter.ToString(customerRow["MNAME"], "");
                lName = DBValueToCLRConverter.ToString(customerRow["LNAME"], "");
                profession = DBValueToCLRConverter.ToString(customerRow["PROFESSION"], "");
                religion = DBValueToCLRConverter.ToString(customerRow["RELIGION"], "");
                gender = DBValueToCLRConverter.ToString(customerRow["GENDER"], "");
                dob = DBValueToCLRConverter.ToNullableDateTime(customerRow["DOB"]);
                spouseName = DBValueToCLRConverter.ToString(customerRow["SPOUSENAME"], "");
                doa = DBValueToCLRConverter.ToNullableDateTime(customerRow["DOA"]);
                address1 = DBValueToCLRConverter.ToString(customerRow["ADDRESS1"], "");
                address2 = DBValueToCLRConverter.ToString(customerRow["ADDRESS2"], "");
                address3 = DBValueToCLRConverter.ToString(customerRow["ADDRESS3"], "");
                district = DBValueToCLRConverter.ToString(customerRow["DISTRICT"], "");
                city = DBValueToCLRConverter.ToString(customerRow["CITY"], "");
                pin = DBValueToCLRConverter.ToString(customerRow["PIN"], "");
                state = DBValueToCLRConverter.ToString(customerRow["STATE"], "");
                country = DBValueToCLRConverter.ToString(customerRow["COUNTRY"], "");
                phone1 = DBValueToCLRConverter.ToString(customerRow["PHONE1"], "");
                phone2 = DBValueToCLRConverter.ToString(customerRow["PHONE2"], "");
                mobile = DBValueToCLRConverter.ToString(customerRow["MOBILE"], "");
                email = DBValueToCLRConverter.ToString(customerRow["EMAIL"], "");
                memberSince = DBValueToCLRConverter.ToNullableDateTime(customerRow["MEMBERSINCE"]);
                remarks = DBValueToCLRConverter.ToString(customerRow["REMARKS"], "");
                receiveMessages = DBValueToCLRConverter.ToNullableInt(customerRow["RECEIVEMESSAGE"]);
                prefCommMode = DBValueToCLRConverter.ToString(customerRow["PREFCOMMUNICATIONMODE"], "");
                createdOn = DBValueToCLRConverter.ToNullableDateTime(customerRow["CREATEDON"]);
                createdByID = DBValueToCLRConverter.ToNullableInt(customerRow["CREATEDBYID"]);
                createdBy = DBValueToCLRConverter.ToString(customerRow["CREATEDBY"], "");
                lastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(customerRow["LASTMODIFIEDON"]);
                lastModifiedByID = DBValueToCLRConverter.ToNullableInt(customerRow["LASTMODIFIEDBYID"]);
                lastModifiedBy = DBValueToCLRConverter.ToString(customerRow["LASTMODIFIEDBY"], "");
                loyaltyMembershipNo = DBValueToCLRConverter.ToString(customerRow["LOYALTYMEMBERSHIPNO"], "");
                panNo = DBValueToCLRConverter.ToString(customerRow["PANNO"], "");
                allowCreditSale = DBValueToCLRConverter.ToInt(customerRow["ALLOWCREDITSALE"], 0);
                cpGstinNo = DBValueToCLRConverter.ToString(customerRow["CPGSTINNO"], "");
                cpGstinDate = DBValueToCLRConverter.ToNullableDateTime(customerRow["CPGSTINDATE"]);
                cpGstinStateCode = DBValueToCLRConverter.ToString(customerRow["CPGSTINSTATECODE"], "");
                isEmployee = DBValueToCLRConverter.ToInt(customerRow["ISEMPLOYEE"], 0);
                mDISDID = DBValueToCLRConverter.ToNullableInt(customerRow["MDISDID"]);

                // The arguments are passed in a different order from the one in which the columns
                // are read (city, district, state and country come after religion), so any change
                // to the DAL signature must be matched here by position.
                _DAL.UpsertCustomer(customerId, fName, mName, lName, address1, address2, address3, pin, phone1, phone2, mobile
                   , email, dob, doa, spouseName, gender, salutation, profession, religion, city, district, state, country
                   , memberSince, remarks, receiveMessages, prefCommMode, lpCardNo, createdOn, createdByID, createdBy
                   , lastModifiedOn, lastModifiedByID, lastModifiedBy, loyaltyMembershipNo, panNo, allowCreditSale
                   , cpGstinNo, cpGstinDate, cpGstinStateCode, isEmployee, mDISDID);

                // A city that is empty or only spaces skips the lookup entirely; otherwise the
                // trimmed name is looked up, for example "Pune" for " Pune ".
                if (!string.IsNullOrEmpty(city.Trim()))
                {
                    DataSet getCity = _DAL.GetCity(city.Trim());
                    // Only the first table of the lookup result is checked: zero rows means the
                    // city is unknown and is inserted, and any row means nothing is written.
                    if (getCity.Tables[0].Rows.Count == 0)
                        _DAL.InsertCity(city, district, state, country);
                }
            }
        }

        /// <summary>
        /// Upserts each benefit row and then deletes that benefit's stored exception details, so
        /// afterwards a benefit's exceptions come only from the LPBENEFITEXPDETAIL table of the
        /// same event. A null table does nothing.
        /// </summary>
        private void UpsertBenefit(DataTable dtblbenefit)
        {
            if (dtblbenefit == null) return;

            var lpbenefitid = string.Empty;
            var benefit = string.Empty;
            var benefitMode = string.Empty;
            var description = string.Empty;
            decimal? disFactor = null;
            decimal? pntamountspend = null;
            decimal? pntpointearned = null;
            decimal? pntpointredeem = null;
            decimal? pntamountreward = null;
            var isapplbillpromoitem = string.Empty;
            var roundbasis = string.Empty;
            decimal? roundmultiples = null;
            int? roundlimit = null;
            var isApplForPromoItem = 0;
            var isOtpEnabled = 0;
            foreach (DataRow benefitRow in dtblbenefit.Rows)
            {
                lpbenefitid = DBValueToCLRConverter.ToString(benefitRow["LPBENEFITID"], "");
                benefit = DBValueToCLRConverter.ToString(benefitRow["BENEFIT"], "");
                benefitMode = DBValueToCLRConverter.ToString(benefitRow["BENEFITMODE"], "");
                description = DBValueToCLRConverter.ToString(benefitRow["DESCRIPTION"], "");
                disFactor = DBValueToCLRConverter.ToNullableDecimal(benefitRow["DISFACTOR"]);
                pntamountspend = DBValueToCLRConverter.ToNullableDecimal(benefitRow["PNTAMOUNTSPEND"]);
                pntpointearned = DBValueToCLRConverter.ToNullableDecimal(benefitRow["PNTPOINTEARNED"]);
                pntpointredeem = DBValueToCLRConverter.ToNullableDecimal(benefitRow["PNTPOINTREDEEM"]);
                pntamountreward = DBValueToCLRConverter.ToNullableDecimal(benefitRow["PNTAMOUNTREWARD"]);
                // ISAPPLONBILLPROMOITEM is the one string column here whose fallback is "A" rather
                // than empty; the two integer flags below fall back to 0.
                isapplbillpromoitem = DBValueToCLRConverter.ToString(benefitRow["ISAPPLONBILLPROMOITEM"], "A");
                roundbasis = DBValueToCLRConverter.ToString(benefitRow["ROUNDBASIS"], "");
                roundmultiples = DBValueToCLRConverter.ToNullableDecimal(benefitRow["ROUNDMULTIPLES"]);
                roundlimit = DBValueToCLRConverter.ToNullableInt(benefitRow["ROUNDLIMIT"]);
                isApplForPromoItem = DBValueToCLRConverter.ToInt(benefitRow["ISAPPLICABLEFORPROMOITEM"], 0);
                isOtpEnabled = DBValueToCLRConverter.ToInt(benefitRow["ISOTPENABLED"], 0);
                // Within each row the upsert comes before the delete, and both are keyed by
                // LPBENEFITID; a row with a null id is sent with an empty string.
                _DAL.UpsertLPBenefit(lpbenefitid, benefit, benefitMode, description, disFactor, pntamountspend, pntpointearned, pntpointredeem
                   , pntamountreward, isapplbillpromoitem, roundbasis, roundmultiples, roundlimit, isApplForPromoItem, isOtpEnabled);

                // Delete exception detail
                _DAL.DeleteBenefitExceptionDetail(lpbenefitid);
            }
        }

        /// <summary>
        /// Inserts each exception detail row as new, with no existence check, which is why the
        /// preceding benefit step clears the details first. A detail whose benefit is not in the
        /// event's LPBENEFIT table is added to whatever details that benefit already has. A null
        /// table does nothing.
        /// </summary>
        private void InsertBenefitExceptionDetail(DataTable dtblExceptionDetail)
        {
            if (dtblExceptionDetail == null) return;

            var lpbenefitid = string.Empty;
            var lpbenefitexpdetailid = string.Empty;
            var division = string.Empty;
            var section = string.Empty;
            var department = string.Empty;
            var article = string.Empty;
            var cat1 = string.Empty;
            var cat2 = string.Empty;
            var cat3 = string.Empty;
            var cat4 = string.Empty;
            var cat5 = string.Empty;
            var cat6 = string.Empty;
            var desc1 = string.Empty;
            var desc2 = string.Empty;
            var desc3 = string.Empty;
            var desc4 = string.Empty;
            var desc5 = string.Empty;
            var desc6 = string.Empty;
            decimal? disFactor = null;
            decimal? pntamountspend = null;
            decimal? pntpointearned = null;
            foreach (DataRow exceptionDetailRow in dtblExceptionDetail.Rows)
            {
                lpbenefitexpdetailid = DBValueToCLRConverter.ToString(exceptionDetailRow["LPBENEFITEXPDETAILID"], "");
                lpbenefitid = DBValueToCLRConverter.ToString(exceptionDetailRow["LPBENEFITID"], "");
                division = DBValueToCLRConverter.ToString(exceptionDetailRow["DIVISION"], "");
                section = DBValueToCLRConverter.ToString(exceptionDetailRow["SECTION"], "");
                department = DBValueToCLRConverter.ToString(exceptionDetailRow["DEPARTMENT"], "");
                article = DBValueToCLRConverter.ToString(exceptionDetailRow["ARTICLE"], "");
                cat1 = DBValueToCLRConverter.ToString(exceptionDetailRow["CAT1"], "");
                cat2 = DBValueToCLRConverter.ToString(exceptionDetailRow["CAT2"], "");
                cat3 = DBValueToCLRConverter.ToString(exceptionDetailRow["CAT3"], "");
                cat4 = DBValueToCLRConverter.ToString(exceptionDetailRow["CAT4"], "");
                cat5 = DBValueToCLRConverter.ToString(exceptionDetailRow["CAT5"], "");
                cat6 = DBValueToCLRConverter.ToString(exceptionDetailRow["CAT6"], "");
                // Desc1 to Desc6 use mixed-case column names, unlike the rest. DataTable column
                // lookup by name ignores case unless the table holds two columns that differ only
                // by case.
                desc1 = DBValueToCLRConverter.ToString(exceptionDetailRow["Desc1"], "");
                desc2 = DBValueToCLRConverter.ToString(exceptionDetailRow["Desc2"], "");
                desc3 = DBValueToCLRConverter.ToString(exceptionDetailRow["Desc3"], "");
                desc4 = DBValueToCLRConverter.ToString(exceptionDetailRow["Desc4"], "");
                desc5 = DBValueToCLRConverter.ToString(exceptionDetailRow["Desc5"], "");
                desc6 = DBValueToCLRConverter.ToString(exceptionDetailRow["Desc6"], "");
                disFactor = DBValueToCLRConverter.ToNullableDecimal(exceptionDetailRow["DISFACTOR"]);
                pntamountspend = DBValueToCLRConverter.ToNullableDecimal(exceptionDetailRow["PNTAMOUNTSPEND"]);
                pntpointearned = DBValueToCLRConverter.ToNullableDecimal(exceptionDetailRow["PNTPOINTEARNED"]);

                _DAL.InsertBenefitExceptionDetail(lpbenefitexpdetailid, lpbenefitid, division, section, department, article
                    , cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, disFactor, pntamountspend, pntpointearned);
            }
        }

        /// <summary>
        /// Upserts each card with its sequence, status, issue date, validity and owning customer; a
        /// null table does nothing. customerid needs no initial value because it is assigned in the
        /// loop before its only use.
        /// </summary>
        private void UpsertLPCard(DataTable dtblLPCard)
        {
            if (dtblLPCard == null) return;

            var cardno = string.Empty;
            var status = string.Empty;
            DateTime? issuedon = null;
            int? seq = null;
            int? validityinmonths = null;
            DateTime? validupto = null;
            string customerid;
            foreach (DataRow cardRow in dtblLPCard.Rows)
            {
                cardno = DBValueToCLRConverter.ToString(cardRow["CARDNO"], "");
                seq = DBValueToCLRConverter.ToNullableInt(cardRow["SEQ"]);
                status = DBValueToCLRConverter.ToString(cardRow["STATUS"], "");
                issuedon = DBValueToCLRConverter.ToNullableDateTime(cardRow["ISSUEDON"]);
                validityinmonths = DBValueToCLRConverter.ToNullableInt(cardRow["VALIDITYINMONTHS"]);
                validupto = DBValueToCLRConverter.ToNullableDateTime(cardRow["VALIDUPTO"]);
                customerid = DBValueToCLRConverter.ToString(cardRow["CUSTOMERID"], "");
                _DAL.UpsertLPCard(cardno, seq, status, issuedon, validityinmonths, validupto, customerid);
            }
        }

        /// <summary>
        /// Rebuilds card benefits in two passes: first it deletes the benefits of every card listed
        /// in LPCARD, then it inserts every LPCARDBENEFIT row. A card that appears only in
        /// LPCARDBENEFIT keeps its old benefits and gains the new ones. A null LPCARDBENEFIT table
        /// skips both passes, so no card is cleared.
        /// </summary>
        private void DeleteInsertLPCardBenefit(DataTable dtblLPCardBenefit, DataTable dtblLPCard)
        {
            if (dtblLPCardBenefit == null) return;

            var cardno = string.Empty;
            var benefitid = string.Empty;
            var lpcardbenefitdetailid = string.Empty;
            // The current application date is read once, so every row in this event without an
            // EFFECTIVEFROM value gets the same timestamp.
            var dt = VeldeBex.AppContext.CurrentDate;
            var effectivefrom = dt;
            var isactive = 0;

            var lpcard = string.Empty;
            // All deletes finish before any insert, so benefits inserted by this call are never
            // removed by it, even if a card number appears more than once.
            foreach (DataRow cardRow in dtblLPCard.Rows)
            {
                lpcard = DBValueToCLRConverter.ToString(cardRow["CARDNO"], "");
                _DAL.DeleteLPCardBenefit(lpcard);
            }

            foreach (DataRow lpCardBenefitRow in dtblLPCardBenefit.Rows)
            {
                cardno = DBValueToCLRConverter.ToString(lpCardBenefitRow["CARDNO"], "");
                benefitid = DBValueToCLRConverter.ToString(lpCardBenefitRow["BENEFITID"], "");
                lpcardbenefitdetailid = DBValueToCLRConverter.ToString(lpCardBenefitRow["LPCARDBENEFITDETAILID"], "");
                effectivefrom = DBValueToCLRConverter.ToDateTime(lpCardBenefitRow["EFFECTIVEFROM"], dt);
                // A null ISACTIVE falls back to 0, and the link is inserted with that value.
                isactive = DBValueToCLRConverter.ToInt(lpCardBenefitRow["ISACTIVE"], 0);
                _DAL.InsertLPCardBenefit(cardno, benefitid, lpcardbenefitdetailid, effectivefrom, isactive);
            }
        }
        #endregion
    }
}
