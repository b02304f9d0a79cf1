/*
 * Applies one event type's gathered DataSet to the web-side data through the data access layer,
 * then passes the event type and code cap to DeleteWebEvent_Local. Update picks a handler by
 * WebEvent. Each handler reads tables by name, writes through DAL calls inside a TransactionScope,
 * and sets isSuccessful only after Complete. The delete call is made only when a handler reports
 * success, and only after its scope is disposed. If a DAL call throws, the exception leaves Update
 * and no delete is made.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace Common.DataSync.Business
{
    public class WebEventUpdater : IWebEventUpdater
    {
        IDataSyncDataAccess _DAL;
        ILogger _logger;

        /// <summary>
        /// Resolves data access and logger from the Unity container, which must have both
        /// registered first.
        /// </summary>
        public WebEventUpdater()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncDataAccess>();
            _logger = Unity.Instance.Resolve<ILogger>();
        }

        string name = string.Empty;
        /// <summary>
        /// The add and change variants of benefits, gift vouchers and customers go to the same
        /// handler, so a change is processed exactly like an add. maxCode is passed unchanged to
        /// DeleteWebEvent. A type with no case falls to default: nothing is written and
        /// DeleteWebEvent_Local is not called.
        /// </summary>
        public void Update(WebEvent eventType, int maxCode, DataSet dstEventData)
        {
            bool isSuccessful;
            switch (eventType)
            {
                case WebEvent.BENEFITADDWEB:
                    UpsertBenefit(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.BENEFITCHANGEWEB:
                    UpsertBenefit(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                // UpdateLPCardPoint writes without a TransactionScope, unlike the other handlers
                // here.
                case WebEvent.CARDPOINTCHANGEWEB:
                    UpdateLPCardPoint(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.GVISSUEWEB:
                    UpsertGVLeaves(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.GVCHANGEWEB:
                    UpsertGVLeaves(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.CUSTOMERADDWEB:
                    UpsertCustomer(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.CUSTOMERCHANGEWEB:
                    UpsertCustomer(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.CNUPLOADWEB:
                    UploadCNDetails(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.CNUPDATEWEB:
                    UpdateCNDetails(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                case WebEvent.CNVOIDWEB:
                    DeleteGlobalCreditNote_Web(dstEventData, out isSuccessful);
                    if (isSuccessful)
                        DeleteWebEvent(eventType, maxCode);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Replaces benefits and their exception details in one transaction. The first loop upserts
        /// each LPBenefit row and deletes that benefit's existing exception details. Only then does
        /// the second loop insert every LPBenefitExpDetail row, so all deletes run before any
        /// insert and none removes a detail added in this batch. If any DAL call throws, the scope
        /// is disposed without Complete and everything rolls back.
        /// </summary>
        private void UpsertBenefit(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating benefits...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                string lpBenefitId = string.Empty;

                foreach (DataRow r in dstEventData.Tables["LPBenefit"].Rows)
                {
                    lpBenefitId = DBValueToCLRConverter.ToString(r["LPBENEFITID"], "");
                    string benefit = DBValueToCLRConverter.ToString(r["BENEFIT"], "");
                    string benefitMode = DBValueToCLRConverter.ToString(r["BENEFITMODE"], "");
                    string des = DBValueToCLRConverter.ToString(r["DESCRIPTION"], "");
                    decimal disFactor = DBValueToCLRConverter.ToDecimal(r["DISFACTOR"], 0.00M);

                    decimal disAmtSpend = DBValueToCLRConverter.ToDecimal(r["PNTAMOUNTSPEND"], 0.00M);

                    decimal disAmtEarned = DBValueToCLRConverter.ToDecimal(r["PNTPOINTEARNED"], 0.00M);

                    decimal disAmtRedeem = DBValueToCLRConverter.ToDecimal(r["PNTPOINTREDEEM"], 0.00M);

                    decimal disAmtReward = DBValueToCLRConverter.ToDecimal(r["PNTAMOUNTREWARD"], 0.00M);

                    // A null ISAPPLONBILLPROMOITEM becomes "A". Null ROUNDMULTIPLES and ROUNDLIMIT
                    // stay null, while the other numeric columns fall back to 0.
                    string isAddOnBillPromoItem = DBValueToCLRConverter.ToString(r["ISAPPLONBILLPROMOITEM"], "A");
                    int isExtinct = DBValueToCLRConverter.ToInt(r["ISExtinct"], 0);
                    string roundBasis = DBValueToCLRConverter.ToString(r["ROUNDBASIS"], "");
                    decimal? roundMultiples = DBValueToCLRConverter.ToNullableDecimal(r["ROUNDMULTIPLES"]);
                    int? roundLimit = DBValueToCLRConverter.ToNullableInt(r["ROUNDLIMIT"]);
                    int IsApplicableForPromoItem = DBValueToCLRConverter.ToInt(r["ISAPPLICABLEFORPROMOITEM"], 0);
                    int IsOTPEnabled = DBValueToCLRConverter.ToInt(r["ISOTPENABLED"], 0);
                    _DAL.UpsertBenefit_Web(lpBenefitId, benefit, benefitMode, des, disFactor, disAmtSpend, disAmtEarned, disAmtRedeem, disAmtReward,
                        isAddOnBillPromoItem, isExtinct, roundBasis, roundMultiples, roundLimit, IsApplicableForPromoItem, IsOTPEnabled);

                    _DAL.DeleteBenefitExceptionDetail_Web(lpBenefitId);
                }

                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Deleting and inserting benefit exceptions...", true);

                // Details are inserted whichever benefits came in the batch. A detail whose
                // LPBENEFITID had no LPBenefit row here gets no delete beforehand.
                foreach (DataRow r in dstEventData.Tables["LPBenefitExpDetail"].Rows)
                {
                    string lpBenefitExpDetailId = DBValueToCLRConverter.ToString(r["LPBENEFITEXPDETAILID"], "");
                    string lpBenefitID = DBValueToCLRConverter.ToString(r["LPBENEFITID"], "");
                    string division = DBValueToCLRConverter.ToString(r["DIVISION"], "");
                    string section = DBValueToCLRConverter.ToString(r["SECTION"], "");
                    string department = DBValueToCLRConverter.ToString(r["DEPARTMENT"], "");
                    string article = DBValueToCLRConverter.ToString(r["ARTICLE"], "");
                    string cat1 = DBValueToCLRConverter.ToString(r["CAT1"], "");
                    string cat2 = DBValueToCLRConverter.ToString(r["CAT2"], "");
                    string cat3 = DBValueToCLRConverter.ToString(r["CAT3"], "");
                    string cat4 = DBValueToCLRConverter.ToString(r["CAT4"], "");
                    string cat5 = DBValueToCLRConverter.ToString(r["CAT5"], "");
                    string cat6 = DBValueToCLRConverter.ToString(r["CAT6"], "");
                    decimal disFactor = DBValueToCLRConverter.ToDecimal(r["DISFACTOR"], 0.0M);
                    decimal disAmtSpend = DBValueToCLRConverter.ToDecimal(r["PNTAMOUNTSPEND"], 0.0M);
                    decimal disAmtEarned = DBValueToCLRConverter.ToDecimal(r["PNTPOINTEARNED"], 0.0M);

                    _DAL.insertBenefitExceptionDetail_Web(lpBenefitExpDetailId, lpBenefitID, division, section, department, article, cat1, cat2, cat3, cat4, cat5, cat6, disFactor, disAmtSpend, disAmtEarned);
                }
                // Complete is reached only if every call above returned; the commit itself happens
                // when the using block disposes the scope.
                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }
        /// <summary>
        /// Sends the whole LPCard table to a single DAL call inside a transaction.
        /// </summary>
        private void UpsertLPCard(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCard...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _DAL.UpsertLPCard_Web(dstEventData.Tables["LPCard"]);
                ts.Complete();
                updated = true;
            }

            isSuccessful = updated;
        }

        /// <summary>
        /// Same single-call pattern as UpsertLPCard, for the LPCardBenefitDiscount table.
        /// </summary>
        private void UpsertCardBenefitDiscount(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardbenefitDiscount...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardBenefitDiscount...", true);
                _DAL.UpsertLPCardBenefitDiscount_Web(dstEventData.Tables["LPCardBenefitDiscount"]);

                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }

        /// <summary>
        /// Same single-call pattern, for the LPCardBenefitPoint table.
        /// </summary>
        private void UpsertCardBenefitPoint(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardPoint...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardBenefitPoint...", true);
                _DAL.UpsertLPCardBenefitPoint_Web(dstEventData.Tables["LPCardBenefitPoint"]);

                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }

        /// <summary>
        /// Inserts GVLeaves row by row. Null SEQ and VALUE stay null, and a null GVLEAVESID becomes
        /// 0.
        /// </summary>
        private void InsertGVLeaves(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting GV Leaves...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting GVLeaves...", true);
                foreach (DataRow r in dstEventData.Tables["GVLeaves"].Rows)
                {
                    int gvLeavesID = DBValueToCLRConverter.ToInt(r["GVLEAVESID"], 0);
                    string gvCategoryName = DBValueToCLRConverter.ToString(r["GVCATEGORYNAME"], "");
                    string gvNo = DBValueToCLRConverter.ToString(r["GVNO"], "");
                    int? seq = DBValueToCLRConverter.ToNullableInt(r["SEQ"]);
                    string gvNoUDF = DBValueToCLRConverter.ToString(r["GVNOUDF"], "");
                    string gvBookletNo = DBValueToCLRConverter.ToString(r["GVBOOKLETNO"], "");
                    int? gvValue = DBValueToCLRConverter.ToNullableInt(r["VALUE"]);
                    DateTime? validUpto = DBValueToCLRConverter.ToNullableDateTime(r["VALIDUPTO"]);
                    DateTime? expireOn = DBValueToCLRConverter.ToNullableDateTime(r["EXPIRESON"]);
                    _DAL.InsertGVLeaves_Web(gvLeavesID, gvCategoryName, gvNo, seq, gvNoUDF, gvBookletNo,
                        gvValue, validUpto, expireOn);
                }
                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }
        /// <summary>
        /// For each GVLeaves row, matched by GVLEAVESID, writes only the booklet number and the two
        /// dates.
        /// </summary>
        private void UpdateGVLeaves(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Updating GVLeaves...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Updating GVLeaves...", true);
                foreach (DataRow r in dstEventData.Tables["GVLeaves"].Rows)
                {
                    int gvLeavesID = DBValueToCLRConverter.ToInt(r["GVLEAVESID"], 0);
                    string gvBookletNo = DBValueToCLRConverter.ToString(r["GVBOOKLETNO"], "");
                    DateTime? validUpto = DBValueToCLRConverter.ToNullableDateTime(r["ValidUpto"]);
                    DateTime? expireOn = DBValueToCLRConverter.ToNullableDateTime(r["EXPIRESON"]);
                    _DAL.UpdateGVLeaves_Web(gvLeavesID, gvBookletNo, expireOn, validUpto);
                }
                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }
        /// <summary>
        /// Sends the whole GVLeaves table to one upsert call; Update uses this for both GV issue
        /// and GV change.
        /// </summary>
        private void UpsertGVLeaves(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating GVLeaves...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _DAL.UpsertGVLeaves_Web(dstEventData.Tables["GVLeaves"]);
                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }
        /// <summary>
        /// Writes a customer and its card records in one transaction: Customer, LPCard,
        /// LPCardBenefitPoint, LPCardPoint and LPCardBenefitDiscount, in that order. Each table is
        /// found by name, so the customer events' metadata must produce tables with these names; a
        /// missing name hands a null table to the DAL call. Either all five writes commit or none
        /// do.
        /// </summary>
        private void UpsertCustomer(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating Customers...", true);
                _DAL.UpsertCustomer_Web(dstEventData.Tables["Customer"]);

                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCard...", true);
                _DAL.UpsertLPCard_Web(dstEventData.Tables["LPCard"]);

                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardBenefitPoint...", true);
                _DAL.UpsertLPCardBenefitPoint_Web(dstEventData.Tables["LPCardBenefitPoint"]);

                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardPoint...", true);
                _DAL.UpdateLPCardPoint_Web(dstEventData.Tables["LPCardPoint"]);

                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardBenefitDiscount...", true);
                _DAL.UpsertLPCardBenefitDiscount_Web(dstEventData.Tables["LPCardBenefitDiscount"]);

                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }

        /// <summary>
        /// Inserts credit notes into the web store, skipping any already present. When the first
        /// gathered table is empty, it returns false before Complete, so nothing commits and Update
        /// makes no delete call.
        /// </summary>
        private void UploadCNDetails(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                // This checks Tables[0] while the loop reads "GlobalPOSBillCN" by name; they are
                // the same table only when that source comes first in the metadata.
                if (dstEventData.Tables[0].Rows.Count == 0)
                {
                    isSuccessful = false;
                    return;
                }
                _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting CN details...", true);

                foreach (DataRow r in dstEventData.Tables["GlobalPOSBillCN"].Rows)
                {
                    string globalPOSBillCNId = DBValueToCLRConverter.ToString(r["GlobalPOSBillCNId"], "");
                    string globalPOSBillCNNo = DBValueToCLRConverter.ToString(r["GLOBALPOSBILLCNNO"], "");
                    DateTime? date = DBValueToCLRConverter.ToNullableDateTime(r["CNDate"]);
                    string remarks = DBValueToCLRConverter.ToString(r["Remarks"], "");
                    decimal amount = DBValueToCLRConverter.ToDecimal(r["AMOUNT"], 0M);
                    string cniBillType = DBValueToCLRConverter.ToString(r["CNIBILLTYPE"], "");
                    string customerId = DBValueToCLRConverter.ToString(r["CUSTOMERID"], "");
                    int cniBillId = DBValueToCLRConverter.ToInt(r["CNIPOSBILLID"], 0);
                    string cniCUID = DBValueToCLRConverter.ToString(r["CNICUID"], "");
                    int cniStoreId = DBValueToCLRConverter.ToInt(r["CNISTOREID"], 0);
                    string cniBillNo = DBValueToCLRConverter.ToString(r["CNIBILLNO"], "");
                    string otpCode = DBValueToCLRConverter.ToString(r["OTPCODE"], "");

                    // The insert happens only when the count returned for this id is 0, so
                    // replaying the same events leaves an existing credit note untouched. Rows[0]
                    // relies on the count query always returning a row.
                    DataSet dstHqCnCount = _DAL.GetPOSBillCN_Web(globalPOSBillCNId);
                    int hqCnCount = DBValueToCLRConverter.ToInt(dstHqCnCount.Tables[0].Rows[0]["count"], 0);
                    if (hqCnCount == 0)
                        _DAL.InsertCN_Web(globalPOSBillCNId, globalPOSBillCNNo, date, remarks, amount, cniBillType, cniCUID, cniBillId, customerId, cniStoreId, cniBillNo, otpCode);
                }

                ts.Complete();
                updated = true;
            }

            isSuccessful = updated;
        }
        /// <summary>
        /// Rebuilds credit-note adjustments and totals. Ref codes for CNUPDATEWEB are read before
        /// the transaction opens. With no gathered rows, each ref code has its adjustments deleted
        /// and its total set to 0. Otherwise the batch's adjustments replace those on the web side,
        /// and each credit note's total becomes the sum of its adjustments.
        /// </summary>
        private void UpdateCNDetails(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            DataSet dsRefCode = _DAL.GetEventRefCode_Local($"CNUPDATEWEB");
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                // An empty RefCode returns false without Complete, rolling back the resets already
                // made for earlier ref codes. With no ref codes at all, the loop is skipped and
                // the method still reports success.
                if (dstEventData.Tables[0].Rows.Count == 0)
                {
                    foreach (DataRow dr in dsRefCode.Tables[0].Rows)
                    {
                        string RefCode = DBValueToCLRConverter.ToString(dr["RefCode"], "");
                        if (!string.IsNullOrEmpty(RefCode))
                        {
                            _DAL.DeleteCNAdjDetail_Web(RefCode);
                            _DAL.UpdateGlobalPOSBillCN_Web(RefCode, 0m);
                            updated = true;
                        }
                        else
                        {
                            isSuccessful = false;
                            return;
                        }
                    }
                }
                else
                {
                    _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Updating CN details...", true);
                    Dictionary<string, decimal> cnAdjTotals = new Dictionary<string, decimal>();
                    // A credit note with several queued events gathers its adjustments once per
                    // event; each adjustment is counted and inserted once.
                    HashSet<string> cnAdjIds = new HashSet<string>();
                    List<DataRow> cnAdjRows = new List<DataRow>();
                    // Each credit note id gets its delete on first sighting, before any insert.
                    // Example: rows for note A with adjustment X (10), Y (15) and Y again (15)
                    // give one delete for A, two kept rows and a total of 25. Rows whose
                    // adjustment id is null all map to "", and only the first of them is kept.
                    foreach (DataRow r in dstEventData.Tables["GlobalPOSBillCNAdj"].Rows)
                    {
                        if (!cnAdjIds.Add(DBValueToCLRConverter.ToString(r["GlobalPOSBillCNAdjId"], "")))
                            continue;
                        cnAdjRows.Add(r);
                        string cnId = DBValueToCLRConverter.ToString(r["GlobalPOSBillCNId"], "");
                        if (!cnAdjTotals.ContainsKey(cnId))
                        {
                            _DAL.DeleteCNAdjDetail_Web(cnId);
                            cnAdjTotals[cnId] = 0m;
                        }
                        cnAdjTotals[cnId] += DBValueToCLRConverter.ToDecimal(r["CNRAmount"], 0m);
                    }
                    foreach (DataRow r in cnAdjRows)
                    {
                        string globalPOSBillCNId = DBValueToCLRConverter.ToString(r["GlobalPOSBillCNId"], "");
                        string globalPOSBillCNAdjId = DBValueToCLRConverter.ToString(r["GlobalPOSBillCNAdjId"], "");
                        // A null CNRDate becomes the current local time.
                        DateTime date = DBValueToCLRConverter.ToDateTime(r["CNRDate"], System.DateTime.Now);
                        string cnrCU = DBValueToCLRConverter.ToString(r["CNRCUID"], "");
                        int BillId = DBValueToCLRConverter.ToInt(r["CNRPOSBILLID"], 0);
                        string billType = DBValueToCLRConverter.ToString(r["CNRBillType"], "");
                        decimal amount = DBValueToCLRConverter.ToDecimal(r["CNRAmount"], 0m);
                        int cniStoreId = DBValueToCLRConverter.ToInt(r["CNISTOREID"], 0);
                        string cniBillNo = DBValueToCLRConverter.ToString(r["CNIBILLNO"], "");
                        int cnrStoreId = DBValueToCLRConverter.ToInt(r["CNRSTOREID"], 0);
                        string cnrBillNo = DBValueToCLRConverter.ToString(r["CNRBILLNO"], "");
                        // Existing adjustments were deleted once per credit note id above, so
                        // every row in the batch is kept.
                        _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting POSBillCNAdj details...", true);
                        _DAL.InsertPOSBillCNAdj_Web(globalPOSBillCNId, globalPOSBillCNAdjId, date, cnrCU, cnrStoreId, cnrBillNo, BillId, billType, amount, cniStoreId, cniBillNo);
                        // The total was fully summed in the first pass, so every call for the same
                        // credit note writes the same final value, such as 25 for both of A's
                        // rows.
                        _DAL.UpdateGlobalPOSBillCN_Web(globalPOSBillCNId, cnAdjTotals[globalPOSBillCNId]);
                    }
                }
                ts.Complete();
                updated = true;
            }

            isSuccessful = updated;
        }
        /// <summary>
        /// Deletes one global credit note per row of the first gathered table, by its GlobalCNId.
        /// </summary>
        private void DeleteGlobalCreditNote_Web(DataSet dstEventData, out bool isSuccessful)
        {
            bool updated = false;
            DateTime effectiveDate = AppContext.CurrentDate;
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Deleting Global CNs...", true);

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                foreach (DataRow r in dstEventData.Tables[0].Rows)
                {
                    string globalCNId = DBValueToCLRConverter.ToString(r["GlobalCNId"], "");
                    _DAL.DeleteGlobalCN_Web(globalCNId);
                }
                ts.Complete();

                updated = true;
            }

            isSuccessful = updated;
        }

        /// <summary>
        /// Called only after a handler reports success. It passes the enum's name, which matches
        /// the EventType strings Retrieve parsed, together with maxCode.
        /// </summary>
        private void DeleteWebEvent(WebEvent eventType, int maxCode)
        {
            string eventName = eventType.ToString();
            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Deleting event: {eventName}...", true);
            _DAL.DeleteWebEvent_Local(eventName, maxCode);
        }

        /// <summary>
        /// Opens no TransactionScope. isSuccessful becomes true only if the DAL call returns
        /// without throwing; a throw leaves Update with no delete call.
        /// </summary>
        private void UpdateLPCardPoint(DataSet dstEventData, out bool isSuccessful)
        {
            isSuccessful = false;

            _logger.Log(LogLevel.VERBOSE, $"WebEventUpdater: Inserting/Updating LPCardPoint...", true);
            _DAL.UpdateLPCardPoint_Web(dstEventData.Tables["LPCardPoint"]);
            isSuccessful = true;
        }
    }
}
