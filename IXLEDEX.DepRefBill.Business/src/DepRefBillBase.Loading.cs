/*
 * Turns stored deposit or refund data into a live bill object, finishes web-side work after a
 * save, and edits wallet payment rows. Load fills the header fields and then calls
 * BuildAllMOPMergedPOSBillMOPDataTable, which merges the master list of payment modes with the
 * saved payment rows. Load then builds the voucher denomination rows, reads the credit and debit
 * note schemes and works out the balance or target amount from those payment rows. OnAfterSave and
 * the wallet methods later read and change the same _depRefBillMOPs and _depRefBillMOPDenos
 * tables. The _insideLoad flag is true only while the payment rows are being built.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using NPOS.Types.Customer;
using NPOS.Types.DepRefBill;
using NPOS.Types.DocNumbering;
using NPOS.Types.MyStore;
using NPOS.Types.POSOrder;
using NPOS.Types.Terminal;
using Common.DataSync.Business;
using System;
using System.Data;
namespace IXLEDEX.DepRefBill.Business
{
    #region POSDepRefBill class
    /// <summary>
    /// This class models POS deposit or refund made against a prospective sale.
    /// </summary>
    /// <remarks>
    /// A refund can be created for a prospective sale only if an earlier deposit
    /// has been made by the customer for some reason. Deposit may be made before
    /// the sale is done. In such cases the customer doesn't have enough time to
    /// see the actual goods. Deposit can be made before booking an order to enable
    /// the retailer keep hold of the goods for sometime, while the customer visits
    /// the store again to see the goods.
    /// </remarks>
    public partial class DepRefBillBase : RootBusinessObjectBase, IDepRefBillBase
    {
        #region Overridden methods

        /// <summary>
        /// Runs after a save and picks one of two paths. One path redeems gift voucher leaves and
        /// uploads the global credit note to the web database. The other path only clears the web
        /// locks on the gift voucher leaves. Each step catches its own failure so that later steps
        /// still run.
        /// </summary>
        protected override void OnAfterSave(AfterSaveEventArgs e)
        {
             // EventData is read as a boolean; a null or unconvertible value is handled however
             // DBValueToCLRConverter.ToBoolean handles it, and the result alone picks the branch.
             bool customerLoyaltyPointGainRefreshedInWeb = DBValueToCLRConverter.ToBoolean(e.EventData);
            bool exceptionThrown = false;
            // Failures are stored in this exception's Data under a fixed key for each step, and
            // the exception is thrown once at the end only if some step failed.
            AfterSaveException aseCol = new AfterSaveException();

            if (customerLoyaltyPointGainRefreshedInWeb)//if control has already crossed
            //customer loyalty point gain refreshing in web
            {
                //Gift voucher redemption
                try
                {
                    // Only gift voucher denomination rows with a positive amount are sent for
                    // redemption, so a gift voucher row left at zero is ignored.
                    DepRefBillCollection.DepRefBillMOPDenoRow[] dnrCol =
                        (DepRefBillCollection.DepRefBillMOPDenoRow[])
                        _depRefBillMOPDenos.Select("VCHType = 'GVH' And DenoAmt > 0");

                    // With no matching rows, the web connection is never checked, so a missing
                    // connection raises nothing on this path.
                    if (dnrCol.Length > 0)
                    {
                        string errMsg = string.Empty;
                        // A failed connection check is raised as an exception here so that the
                        // catch below records it under GVREDEMPTION, the same as a failure inside
                        // the redemption call.
                        if (!SessionManager.ValidateWebDBConnection(out errMsg))
                            throw new Exception(errMsg);
                        // Sends the matched rows together with this bill's id, the store CUID and
                        // the bill date.
                        _DAL.RedeemGVLeaves(dnrCol, 1, DepRefBillId, _myStore.CUID, BillDate);
                    }
                }
                catch (Exception exc)
                {
                    // After this is logged, the method continues with the credit note step, and
                    // the stored exception is only thrown at the end.
                    Logger.LogToFile("ERROR: Gift voucher redemption failed.");
                    aseCol.Data.Add("GVREDEMPTION", exc);
                    exceptionThrown = true;
                }

                //Global credit note in web database
                int storeId = DBValueToCLRConverter.ToInt(_myStore.StoreId, 0);
                string errMsgUploadingGlobalBillCN = string.Empty;

                // The web credit note is written only for a bill marked as a global credit note
                // that has no POS order attached.
                if (_isGlobalCN == 1 && !POSOrder.HasValue)//POS deposit or refund
                {
                    try
                    {
                        string errMsg = string.Empty;
                        if (!SessionManager.ValidateWebDBConnection(out errMsg))
                            throw new Exception(errMsg);

                        string customerId = string.Empty;
                        if (Customer.HasValue) customerId = Customer.CustomerId;

                        // ToUpper makes "d" and "D" both count as a deposit, which uploads
                        // BalanceAmount; every other type uploads Amount.
                        decimal cnAmount = (DepRefType.ToUpper() == "D")
                                            ? BalanceAmount : Amount;

                        // The field encryptedOTP is cleared unless the policy value, compared
                        // case-insensitively, asks for the OTP to be generated at issue. A cleared
                        // OTP is therefore uploaded as an empty string and stays empty on the
                        // object afterwards.
                        string otpAuthenticationForCNRInPOS = PolicySettingReader.Read
                                                                ("OTPAuthenticationForCNRInPOS").ToString();
                        if (otpAuthenticationForCNRInPOS.ToUpper() != "YES (GENERATE AT THE TIME OF ISSUE)")
                            encryptedOTP = string.Empty;

                        _DAL.InsertPOSBillCN_Web(_globalPOSBillCNId, _globalPOSBillCNNo, BillDate, Remarks,
                            cnAmount, "POSDepRefBill", _myStore.CUID, DepRefBillId, customerId,
                            storeId, BillNo, encryptedOTP);
                        // Set only after the insert returns without throwing; the check below
                        // relies on this flag alone to decide whether the upload failed.
                        _isGlobalPOSBillUpdatedInWeb = true;
                    }
                    catch (Exception exc)
                    {
                        // The message is kept for the readable error built below, because this
                        // catch does not add anything to aseCol itself.
                        errMsgUploadingGlobalBillCN = exc.Message;

                        _isGlobalPOSBillUpdatedInWeb = false;
                        // Records a CNUPLOADWEB event against the global credit note id so that
                        // the failed upload leaves a trace in the data layer.
                        _DAL.TrackEvent("CNUPLOADWEB", _globalPOSBillCNId);
                    }
                }


                //Global credit note in web database
                if (_isGlobalCN == 1 && !POSOrder.HasValue)
                {
                    // The condition repeats the upload block, so the flag read here is always the
                    // value just set above, never a value left over from an earlier call.
                    if (!_isGlobalPOSBillUpdatedInWeb)
                    {
                        // Builds a readable message around the saved error text; with a failed
                        // connection check, the text is the errMsg returned by
                        // ValidateWebDBConnection.
                        string errMsg = string.Format("Global Credit note could not be synced with web database."
                            + Environment.NewLine
                            + "Instant redemption of the same is not possible for the following reason:"
                            + Environment.NewLine + Environment.NewLine
                            + errMsgUploadingGlobalBillCN);

                        // Exception.Data rejects a key that is already there, so this check keeps
                        // a second Add from throwing inside the error handling.
                        if (!aseCol.Data.Contains("GLOBALCNWEBUPDATEFAILED"))
                            aseCol.Data.Add("GLOBALCNWEBUPDATEFAILED", errMsg);

                        exceptionThrown = true;
                    }
                }
            }
            else
            {
                 // On this branch the connection check comes before the row filter, so a
                 // connection failure is recorded under GVRESETLOCK even when the bill has no gift
                 // voucher rows.
                 try
                {
                    string errMsg = string.Empty;
                    if (!SessionManager.ValidateWebDBConnection(out errMsg))
                        throw new Exception(errMsg);
                    DepRefBillCollection.DepRefBillMOPDenoRow[] dnrCol =
                        (DepRefBillCollection.DepRefBillMOPDenoRow[])
                        _depRefBillMOPDenos.Select("VCHType = 'GVH' And DenoAmt > 0");

                    // Web locks are cleared only for gift voucher rows with a positive
                    // denomination amount, the same filter the redemption branch uses.
                    if (dnrCol.Length > 0)
                        _DAL.ResetLockInfoInWeb(dnrCol);
                }
                catch (Exception exc)
                {
                    Logger.LogToFile("ERROR: Gift voucher reset failed.");
                    aseCol.Data.Add("GVRESETLOCK", exc);
                    exceptionThrown = true;
                }
            }

            // Reached after every step has been tried; one throw can carry several keyed failures,
            // such as GVREDEMPTION and GLOBALCNWEBUPDATEFAILED together.
            if (exceptionThrown)
                throw aseCol;
        }

        /// <devdoc>
        ///     This method loads values of various properties of DepRefBill object
        ///     from the supplied DataSet objects.
        /// </devdoc>
        private void Load(DataSet dstDepRefBills,
                          DataSet dstDepRefBillMOPs,
                          DataSet crNoteDocSchemes, DataSet dnNoteDocSchemes)
        {
            // Loads the bill from four DataSets. Only the first row of the first table in
            // dstDepRefBills is read, so an empty header table throws. defDate is the fallback for
            // any null header date.
            DateTime defDate = VeldeBex.AppContext.CurrentDate;

            // Load header information
            DataRow dr = dstDepRefBills.Tables[0].Rows[0];

            _billId = DBValueToCLRConverter.ToInt(dr["POSDepRefBillId"], 0);
            _billNo = DBValueToCLRConverter.ToString(dr["BillNo"], "");
            _billDate = DBValueToCLRConverter.ToDateTime(dr["BillDate"], defDate);
            _remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
            _timestamp = DBValueToCLRConverter.ToInt64(dr["DataVersion"], 0);
            // A positive TerminalId loads that terminal. A missing or zero id loads the terminal
            // registered for the machine running this code instead.
            if (DBValueToCLRConverter.ToInt(dr["TerminalId"], 0) > 0)
                _terminal = TerminalInfo.Get(DBValueToCLRConverter.ToInt(dr["TerminalId"], 0));
            else
                _terminal = TerminalInfo.Get(System.Environment.MachineName);
            _sessionId = DBValueToCLRConverter.ToInt(dr["POSSessionId"], 0);
            _oldCardNo = DBValueToCLRConverter.ToString(dr["LPCardNo"], "");

            //Deferred User Defined Field (UDF)
            //used to build information during Deferred task submission, for deferred printing
            _UDF1 = DBValueToCLRConverter.ToString(dr["UDFSTRING1"], "");
            _UDF2 = DBValueToCLRConverter.ToString(dr["UDFSTRING2"], "");
            _UDF3 = DBValueToCLRConverter.ToString(dr["UDFSTRING3"], "");
            _UDF4 = DBValueToCLRConverter.ToString(dr["UDFSTRING4"], "");
            _UDF5 = DBValueToCLRConverter.ToString(dr["UDFSTRING5"], "");
            _UDF6 = DBValueToCLRConverter.ToString(dr["UDFSTRING6"], "");
            _UDF7 = DBValueToCLRConverter.ToString(dr["UDFSTRING7"], "");
            _UDF8 = DBValueToCLRConverter.ToString(dr["UDFSTRING8"], "");
            _UDF9 = DBValueToCLRConverter.ToString(dr["UDFSTRING9"], "");
            _UDF10 = DBValueToCLRConverter.ToString(dr["UDFSTRING10"], "");

            //User defined fields
            _UDFNUM01 = DBValueToCLRConverter.ToNullableInt(dr["UDFNUM01"]);
            // The numeric and date user fields keep a DB null as null instead of replacing it with
            // a default, unlike the string fields above.
            _UDFNUM02 = DBValueToCLRConverter.ToNullableInt(dr["UDFNUM02"]);
            _UDFNUM03 = DBValueToCLRConverter.ToNullableInt(dr["UDFNUM03"]);
            _UDFNUM04 = DBValueToCLRConverter.ToNullableInt(dr["UDFNUM04"]);
            _UDFNUM05 = DBValueToCLRConverter.ToNullableInt(dr["UDFNUM05"]);

            _UDFDATE01 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDATE01"]);
            _UDFDATE02 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDATE02"]);
            _UDFDATE03 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDATE03"]);
            _UDFDATE04 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDATE04"]);
            _UDFDATE05 = DBValueToCLRConverter.ToNullableDateTime(dr["UDFDATE05"]);

            // A null POSOrderId becomes 0 before the lookup; the HasValue checks later in the
            // class tell whether an order was really found.
            _posOrder = POSOrderInfo.Get(DBValueToCLRConverter.ToInt(dr["POSOrderId"], 0));
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(dr["CustomerId"], ""));
            // The settled state is fetched again on every load, using the id just read from the
            // row.
            _isSettledBill = IsSettledBill(_billId);
            // For a new bill these columns are not read, so _depRefType keeps whatever value it
            // already had; the balance and target calculation at the end of Load depends on that
            // value.
            if (!IsNew)
            {
                _depRefType = DBValueToCLRConverter.ToString(dr["DepRefType"], "");
                _creatorId = DBValueToCLRConverter.ToInt(dr["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(dr["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(dr["CreatedOn"], defDate);
            }


            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], defDate);
            }

            // Both flags are reset on every load, so a reloaded bill never keeps an earlier
            // request to save a credit or debit note.
            _saveAsCreditNote = false;
            _saveAsDebitNote = false;

            using (BusinessCodeContext)
            {
                // Load MOP information.
                _depRefBillMOPs.Clear();
                // The flag stays true while the payment rows are built, and it is handed to
                // GeneratePseudoPOSBillMOPIds. BuildAllMOPMergedPOSBillMOPDataTable clears it in
                // its finally block, so it is false again once that call returns or throws.
                _insideLoad = true;
                BuildAllMOPMergedPOSBillMOPDataTable(dstDepRefBillMOPs.Tables[0]);
                // These filters need the merged payment table from the line above; one CNI row is
                // enough to allow a credit note, and one DNI row is enough to allow a debit note.
                DepRefBillCollection.DepRefBillMOPsRow[] crNotePaymentDrCol =
                       (DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillMOPs.Select("MOPType = 'CNI'");
                _canIssueCreditNote = (crNotePaymentDrCol.Length > 0);

                DepRefBillCollection.DepRefBillMOPsRow[] dbNotePaymentDrCol =
                       (DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillMOPs.Select("MOPType = 'DNI'");
                _canIssueDebitNote = (dbNotePaymentDrCol.Length > 0);
            }
            using (BusinessCodeContext)
            {
                //Load MOP Denomination table and other stuffs
                int ctrVCH = 0;
                // A new bill starts with no denomination rows. Each denomination-enabled payment
                // mode other than a gift voucher mode then gets rows from AddMOPDenoVouchers, with
                // 10 passed as its second argument.
                if (IsNew)
                {
                    _depRefBillMOPDenos.Clear();

                    foreach (DepRefBillCollection.DepRefBillMOPsRow dr1 in _depRefBillMOPs.Rows)
                    {
                        if (dr1.IsDenoApplicable == 1 && dr1.MOPType != "GVH")
                        {
                            AddMOPDenoVouchers(dr1, 10);
                        }
                    }
                }
                else
                {
                    ////Loading saved voucher and gift leaves
                    DataView dv = new DataView
                                  (_DAL.GetMOPDenominationForBill(null,
                                   new FilterCriteria("POSDepRefBillId = " + this.DepRefBillId), null).Tables[0]);
                    // The saved denomination rows of this bill are copied into the typed table;
                    // the DataView only wraps the fetched table, and its Table property is what
                    // gets passed on.
                    Utilities.BuildTypedDataTable(_depRefBillMOPDenos, dv.Table, true);

                    // Takes the highest saved denomination id for this bill, or 0 when none are
                    // saved; the renumbering below counts on from this value.
                    int ctrGVH = DBValueToCLRConverter.ToInt(_depRefBillMOPDenos.Compute
                                            ("Max(POSBillMOPDenoId)",
                                            "POSDepRefBillId = " + this.DepRefBillId), 0);
                    // In edit mode, only VCH modes that use denominations get extra rows. The
                    // count passed shrinks with the rows already loaded: 3 saved rows give 10 - 3
                    // = 7.
                    foreach (DepRefBillCollection.DepRefBillMOPsRow dr1 in _depRefBillMOPs.Rows)
                    {
                        if (dr1.MOPType == "VCH" && dr1.IsDenoApplicable == 1)
                        {
                            AddMOPDenoVouchers(dr1, 10 - _depRefBillMOPDenos.Rows.Count);
                        }
                    }
                    //Numbering the rows of voucher
                    int ctr = 0;
                    // Every row, saved or newly added, is renumbered. With a saved maximum id of
                    // 42 and 3 rows, SerialNo becomes 1, 2, 3 and POSBillMOPDenoId becomes 43, 44,
                    // 45.
                    ctrVCH = ctrGVH;

                    foreach (DepRefBillCollection.DepRefBillMOPDenoRow posBillMOPDenoRow in _depRefBillMOPDenos.Rows)
                    {
                        posBillMOPDenoRow.SerialNo = ++ctr;
                        posBillMOPDenoRow.POSBillMOPDenoId = ++ctrVCH;

                        // A row's type is taken from GVLeavesId: a row with a leaf id is a gift
                        // voucher row, and every other row is a plain voucher row.
                        if (!posBillMOPDenoRow.IsGVLeavesIdNull())
                            posBillMOPDenoRow.VCHType = "GVH";
                        else
                            posBillMOPDenoRow.VCHType = "VCH";
                    }
                }
                // A scheme counts as available when its table has at least one row; only the
                // DocSchemeId of the first row is loaded into the number generator.
                _creditNoteDocSchemeAvailable = (crNoteDocSchemes.Tables[0].Rows.Count > 0);
                _debitNoteDocSchemeAvailable = (dnNoteDocSchemes.Tables[0].Rows.Count > 0);

                if (_creditNoteDocSchemeAvailable)
                {
                    int cnDocSchemeId = DBValueToCLRConverter.ToInt(
                                        crNoteDocSchemes.Tables[0].Rows[0]["DocSchemeId"], 0);
                    _creditNoteDocNumberGenerator.LoadScheme(cnDocSchemeId);
                }

                if (_debitNoteDocSchemeAvailable)
                {
                    int dnDocSchemeId = DBValueToCLRConverter.ToInt(
                                        dnNoteDocSchemes.Tables[0].Rows[0]["DocSchemeId"], 0);
                    _debitNoteDocNumberGenerator.LoadScheme(dnDocSchemeId);
                }

                //Assign POSOrder
                if (_posOrder.HasValue)
                    AssignPOSOrder(_posOrder);

                //TotalAmount - Sum of BaseTender

                object totalAmount = _depRefBillMOPs.Compute("SUM(BaseTender)",
                                                             "BaseTender > 0 AND " +
                                                             "MOPType <> 'DNI' AND " +
                                                             "MOPType <> 'CNI' OR " +
                                                             "(MOPType = 'VCH' AND " +
                                                             "AllowNegativeTender = 1)");
                // In the sum above, AND binds tighter than OR. It adds positive tenders of any
                // mode except DNI and CNI, plus every VCH tender whose mode allows negative
                // tenders, whether positive or not. This second sum adds only the negative DNA
                // tenders.
                object dbTenderAmount = _depRefBillMOPs.Compute("SUM(BaseTender)",
                                                                "BaseTender < 0 AND MOPType = 'DNA'");

                // A sum over no rows gives DBNull, and the converter turns that into 0. A deposit
                // with a total of 1000 and a DNA sum of -200 gets a balance of 800. A refund keeps
                // the total as its target, and any other type sets neither value.
                if (DepRefType.ToUpper() == "D")
                {
                    _balance = DBValueToCLRConverter.ToDecimal(totalAmount, 0m) +
                                 DBValueToCLRConverter.ToDecimal(dbTenderAmount, 0m);
                }
                else if (DepRefType.ToUpper() == "R")
                {
                    _targetAmount = DBValueToCLRConverter.ToDecimal(totalAmount, 0m);
                }

                //Compute MOP
                if (!IsNew)
                    ComputeMOP();
            }
        }

        #endregion

        #region Wallet essential methods
        /// <summary>
        /// When triggered from POS.
        /// </summary>
        public DataTable GetPOSSMSTasks(string EventShortName)
        {
            {
                // Goes straight to the data layer; the event short name picks which SMS tasks are
                // returned.
                return _DAL.GetPOSSMSTasks(EventShortName);
            }

        }

        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            // Passes the query text to the data layer unchanged, with no checks made here.
            return _DAL.GetPOSSMSTextAndRecipients(query);
        }

        /// <summary>
        /// When triggered from CTL.
        /// </summary>
        public void UpdateWalletDetail(int posBillMOPId, string details)
        {
            // Uses the first row whose POSBillMOPId matches. The row must exist, be a wallet mode
            // and have a non-zero tender, and each failed rule throws a BLLException before
            // anything changes.
            DepRefBillCollection.DepRefBillMOPsRow[] drs =
            (DepRefBillCollection.DepRefBillMOPsRow[])
            _depRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (drs.Length == 0)
                throw new BLLException(
                    string.Format("Invalid POSBillMOPId {0} supplied.",
                                    posBillMOPId));

            if (drs[0].MOPType != "WLT")
                throw new BLLException(
                    string.Format(
                    "This MOP is not of Wallet type. Cannot update."));

            if (drs[0].Tender == 0)
                throw new BLLException(
                    string.Format(
                    "No amount has been tendered in this MOP. Cannot update."));

            // The scope ends right after the single write, so only this Detail assignment runs
            // inside it.
            using (base.BypassAuthorizationChecks)
            {
                drs[0].Detail = details;
            }
        }

        /// <summary>
        /// When triggered from POS the while voiding order.
        /// </summary>
        public void RevertWalletPayment(int posBillMOPId)
        {
            // Uses the same lookup and the same wallet-type check as UpdateWalletDetail, but a row
            // that already has zero tender is accepted. Calling this twice therefore does no harm,
            // but afterwards UpdateWalletDetail will reject the row.
            DepRefBillCollection.DepRefBillMOPsRow[] drs =
            (DepRefBillCollection.DepRefBillMOPsRow[])
            _depRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (drs.Length == 0)
                throw new BLLException(
                    string.Format("Invalid POSBillMOPId {0} supplied.",
                                    posBillMOPId));

            if (drs[0].MOPType != "WLT")
                throw new BLLException(
                  string.Format("This MOP is not of Wallet type. Cannot update."));
            using (base.BypassAuthorizationChecks)
            {
                drs[0].Tender = 0.0M;
            }
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// This method returns CSH Net Bill amount of a bill based on its a hd.
        /// </summary>
        /// <param name="customerId">Primary key identifying customer whose bill is to be searched.</param>
        /// <param name="date">Value specifying date for which CSH Net Bill will be returned.</param>
        /// <returns>Summation of BasenetSale field of HdSale table based on date and customerId parameter.</returns>
        /// <remarks>
        /// This method fetches total of baseNetSale field of HdSale table for particular date and customer Id.
        /// This is used for checking redemption of CSH point and Dep.
        /// </remarks>
        private decimal GetPosBillCSH(string customerId, DateTime date)
        {
            // Delegates to the data layer without changing the parameters or the result.
            return _DAL.GetPosBillCSH(customerId, date);
        }

        /// <summary>
        /// This method returns CSH Net Bill amount of a bill except currently edited one for a customer.
        /// </summary>
        /// <param name="customerId">Primary key identifying customer whose bill is to be searched.</param>
        /// <param name="date">Value specifying date for which CSH Net Bill will be returned.</param>
        /// <param name="posBillId">Value specifying which bill to be ignored in case of edit</param>
        /// <returns>CSH Net Bill amount of a bill except currently edited one.</returns>
        /// <remarks>This method fetches total of baseNetSale field of HdSale table for particular date and customer Id except for currently edited bill.</remarks>
        private decimal GetPosBillModificationCSH(string customerId, DateTime date, int posBillId)
        {
            // Delegates to the data layer with the bill id to skip, without changing the result.
            return _DAL.GetPosBillModificationCSH(customerId, date, posBillId);
        }

        /// <summary>
        /// Adds one row for each master payment mode returned for this bill, then copies into it
        /// the saved row from the passed table that has the same MOPShortCode. Each further saved
        /// row of that code gets a new master row named with " (Copy)". A master mode with no saved
        /// row stays as a blank master row.
        /// </summary>
        private void BuildAllMOPMergedPOSBillMOPDataTable
            (System.Data.DataTable depRefBillMOPs)
        {
            try
            {
                DataSet dsMOPInfo = null;

                dsMOPInfo = _DAL.GetMOPInfo(DepRefBillId);
                using (BusinessCodeContext)
                {
                    foreach (DataRow dr in dsMOPInfo.Tables[0].Rows)
                    {
                        string MOPType = DBValueToCLRConverter.ToString(dr["Type"], "");

                        DepRefBillCollection.DepRefBillMOPsRow bmoprow = AddMOPFromMaster(dr);
                        // The saved rows are sorted by POSBillMOPId. With saved ids 7 and 9, id 7
                        // fills the first master row and id 9 fills the " (Copy)" row.
                        DataRow[] drcol = depRefBillMOPs.Select
                                          ("MOPShortCode = '" +
                                           bmoprow.MOPShortCode + "'", "POSBillMOPId");

                        if (drcol.Length > 0)
                        {
                            int i = 0;
                            foreach (DataRow dr2 in drcol)
                            {
                                i = i + 1;
                                if (i > 1)
                                {
                                    bmoprow = AddMOPFromMaster(dr);
                                    bmoprow.MOPName = bmoprow.MOPName + " (Copy)";
                                }

                                //Set values
                                bmoprow.POSDepRefBillId =
                                    DBValueToCLRConverter.ToInt(dr2["POSDepRefBillId"], 0);
                                bmoprow.POSBillMOPId =
                                    DBValueToCLRConverter.ToInt(dr2["POSBillMOPId"], 0);
                                bmoprow.POSSessionId =
                                    DBValueToCLRConverter.ToInt(dr2["POSSessionId"], 0);
                                bmoprow.POSStlmId =
                                    DBValueToCLRConverter.ToInt(dr2["POSStlmId"], 0);

                                bmoprow.AdjBaseAmt =
                                    DBValueToCLRConverter.ToDecimal(dr2["AdjBaseAmt"], 0.00M);
                                bmoprow.BaseAmt =
                                    DBValueToCLRConverter.ToDecimal(dr2["BaseAmt"], 0.00M);
                                bmoprow.BaseBalance =
                                    DBValueToCLRConverter.ToDecimal(dr2["BaseBalance"], 0.00M);
                                bmoprow.BaseTender =
                                    DBValueToCLRConverter.ToDecimal(dr2["BaseTender"], 0.00M);
                                // For card payments the holder name and card type are blanked, and
                                // the detail text shows the card number, plus the validity when
                                // CCValidUpto is not null.
                                if (bmoprow.MOPType == "EDC")
                                {
                                    bmoprow.CCHolderName = "";
                                    bmoprow.CCNo =
                                        DBValueToCLRConverter.ToString(dr2["CCNo"], "");
                                    bmoprow.CCType = "";
                                    bmoprow.CCValidUpto =
                                        DBValueToCLRConverter.ToString(dr2["CCValidUpto"], "");
                                    if (!bmoprow.IsCCValidUptoNull())
                                        bmoprow.Detail =
                                            "Card no.: " + bmoprow.CCNo + ", Valid upto: " +
                                            bmoprow.CCValidUpto;
                                    else
                                        bmoprow.Detail = "Card no.: " + bmoprow.CCNo;
                                }
                                bmoprow.ForexAmt =
                                    DBValueToCLRConverter.ToDecimal(dr2["ForexAmt"], 0.00M);
                                bmoprow.ForexBalance =
                                    DBValueToCLRConverter.ToDecimal(dr2["ForexBalance"], 0.00M);
                                bmoprow.ForexRate =
                                    DBValueToCLRConverter.ToDecimal(dr2["ForexRate"], 0.00M);
                                bmoprow.ForexTender =
                                    DBValueToCLRConverter.ToDecimal(dr2["ForexTender"], 0.00M);
                                bmoprow.MOPStlmDesc =
                                    DBValueToCLRConverter.ToString(dr2["MOPStlmDesc"], "");

                                bmoprow.GlobalPOSBillCNId =
                                    DBValueToCLRConverter.ToString(dr2["GlobalPOSBillCNId"], "");
                                bmoprow.GlobalPOSBillCNNo =
                                    DBValueToCLRConverter.ToString(dr2["GlobalPOSBillCNNo"], "");
                                bmoprow.IsDenoApplicable =
                                    DBValueToCLRConverter.ToInt(dr2["IsDenoApplicable"], 0);

                                // A reference id of zero or null is stored as a null column, never
                                // as 0.
                                if (DBValueToCLRConverter.ToInt(dr2["RefPOSBillId"], 0) > 0)
                                    bmoprow.RefPOSBillId =
                                    DBValueToCLRConverter.ToInt(dr2["RefPOSBillId"], 0);
                                else
                                    bmoprow.SetRefPOSBillIdNull();

                                if (DBValueToCLRConverter.ToInt(dr2["RefPOSBillMOPId"], 0) > 0)
                                    bmoprow.RefPOSBillMOPId =
                                    DBValueToCLRConverter.ToInt(dr2["RefPOSBillMOPId"], 0);
                                else
                                    bmoprow.SetRefPOSBillMOPIdNull();

                                // A positive forex tender is shown as the tender, and every other
                                // row shows its base tender.
                                if (bmoprow.ForexTender > 0)
                                    bmoprow.Tender = bmoprow.ForexTender;
                                else
                                    bmoprow.Tender = bmoprow.BaseTender;

                                //CRNoteID
                                if (DBValueToCLRConverter.ToInt(dr2["POSBillCNId"], 0) > 0)
                                {
                                    // Extra fields are filled from the credit note only when its
                                    // record is found. The detail shows the global number when one
                                    // exists and the local number otherwise, and a null CNDate
                                    // becomes the current time.
                                    bmoprow.POSBillCNId =
                                        DBValueToCLRConverter.ToInt(dr2["POSBillCNId"], 0);
                                    DataSet dsCreditNote = _DAL.GetCreditNoteDetails(null,
                                                           new FilterCriteria(
                                                           "POSBillCNId = " + bmoprow.POSBillCNId)
                                                           , null);
                                    if (dsCreditNote.Tables[0].Rows.Count > 0)
                                    {
                                        bmoprow.CreditNoteNumber =
                                            DBValueToCLRConverter.ToString
                                            (dsCreditNote.Tables[0].Rows[0]["CNNO"], "");
                                        bmoprow.GlobalPOSBillCNId =
                                            DBValueToCLRConverter.ToString
                                            (dsCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");
                                        bmoprow.GlobalPOSBillCNNo =
                                            DBValueToCLRConverter.ToString
                                            (dsCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"], "");
                                        bmoprow.CNDate =
                                            DBValueToCLRConverter.ToDateTime
                                            (dsCreditNote.Tables[0].Rows[0]["CNDate"], DateTime.Now);
                                        bmoprow.POSBillCNDataVersion =
                                            DBValueToCLRConverter.ToInt64
                                            (dsCreditNote.Tables[0].Rows[0]["DataVersion"], 0);

                                        if (string.IsNullOrEmpty(bmoprow.GlobalPOSBillCNNo))
                                            bmoprow.Detail = "CR Note: " + bmoprow.CreditNoteNumber
                                                             + ", Date: " + bmoprow.CNDate;
                                        else
                                            bmoprow.Detail = "CR Note: " + bmoprow.GlobalPOSBillCNNo
                                                            + ", Date: " + bmoprow.CNDate;

                                        // Set only when the credit note record was found; a
                                        // POSBillCNId whose record is missing leaves the flag
                                        // unchanged.
                                        _isCreditNoteTagged = true;
                                    }
                                }

                                //DB note ID
                                if (DBValueToCLRConverter.ToInt(dr2["POSBillDNId"], 0) > 0)
                                {
                                    // Works like the credit note branch: the debit note fields,
                                    // the detail text and _isDebitNoteTagged are set only when the
                                    // record is found.
                                    bmoprow.POSBillDNId =
                                        DBValueToCLRConverter.ToInt(dr2["POSBillDNId"], 0);
                                    DataSet dsDebitNote = _DAL.GetDebitNotes(null,
                                                          new FilterCriteria(
                                                          "POSBillDNId = " + bmoprow.POSBillDNId)
                                                          , null);
                                    if (dsDebitNote.Tables[0].Rows.Count > 0)
                                    {
                                        bmoprow.DebitNoteNumber =
                                            DBValueToCLRConverter.ToString
                                            (dsDebitNote.Tables[0].Rows[0]["DNNO"], "");
                                        bmoprow.DNDate =
                                            DBValueToCLRConverter.ToDateTime
                                            (dsDebitNote.Tables[0].Rows[0]["DNDate"], DateTime.Now);
                                        bmoprow.POSBillDNDataVersion =
                                            DBValueToCLRConverter.ToInt64
                                            (dsDebitNote.Tables[0].Rows[0]["DataVersion"], 0);
                                        bmoprow.Detail = "DB Note: " + bmoprow.DebitNoteNumber
                                                        + ", Date: " + bmoprow.DNDate;
                                        _isDebitNoteTagged = true;
                                    }
                                }

                                //LP Redemption
                                if (DBValueToCLRConverter.ToInt(dr2["LPRedemptionTokenId"], 0) > 0)
                                {
                                    // The token id is kept even when no token record comes back;
                                    // only the number, points, card, version and detail depend on
                                    // finding one.
                                    bmoprow.LPRedemptionTokenId =
                                        DBValueToCLRConverter.ToInt(dr2["LPRedemptionTokenId"], 0);

                                    DataSet dsLPRedemptionToken = _DAL.GetTokenDetails(
                                                                  DepRefBillId,
                                                                  bmoprow.LPRedemptionTokenId);
                                    if (dsLPRedemptionToken.Tables[0].Rows.Count > 0)
                                    {
                                        bmoprow.LPRedemptionTokenNo =
                                            DBValueToCLRConverter.ToString
                                            (dsLPRedemptionToken.Tables[0].Rows[0]["TokenNo"], "");
                                        bmoprow.RedeemOn =
                                            DBValueToCLRConverter.ToDateTime
                                            (dsLPRedemptionToken.Tables[0].Rows[0]["RedeemOn"], DateTime.Now);
                                        bmoprow.RedeemPoint =
                                            DBValueToCLRConverter.ToDecimal
                                            (dsLPRedemptionToken.Tables[0].Rows[0]["RedeemPoint"], 0);
                                        bmoprow.LPRedemptionTokenMemberCardNo =
                                            DBValueToCLRConverter.ToString
                                            (dsLPRedemptionToken.Tables[0].Rows[0]["CardNo"], "");
                                        bmoprow.POSBillRedemptionTokenDataVersion =
                                            DBValueToCLRConverter.ToInt64
                                            (dsLPRedemptionToken.Tables[0].Rows[0]["DataVersion"], 0);
                                        bmoprow.Detail = "Token no.: " + bmoprow.LPRedemptionTokenNo;
                                    }
                                }
                                // The wallet fields are copied for every saved row, whatever its
                                // payment mode.
                                bmoprow.WalletRefNumber = DBValueToCLRConverter.ToString(dr2["WalletRefNumber"], "");
                                bmoprow.WLTMobile = DBValueToCLRConverter.ToString(dr2["WLTMobile"], "");
                                bmoprow.WLTOTPCode = DBValueToCLRConverter.ToString(dr2["WLTOTPCode"], "");
                                bmoprow.WLTResponse = DBValueToCLRConverter.ToString(dr2["WLTResponse"], "");
                            }
                        }
                    }
                }
                // Only a new bill gets pseudo ids for its payment rows, and _insideLoad is still
                // true at this point when the call comes from Load.
                if (IsNew)
                    GeneratePseudoPOSBillMOPIds(_insideLoad);
            }
            finally
            {
                // Runs even when a step above throws, so Load never continues with the flag left
                // on.
                _insideLoad = false;
            }
        }
        #endregion
    }
    #endregion
}
