/*
 * Holds the save-time checks, the post-save follow-up work, the loading and the return-reason
 * updates of InvoiceModel. Check_Constraints rejects a bill whose line and payment totals do not
 * match its header before it is saved. OnAfterSave reads the save result and runs one of two
 * chains of follow-up steps: unlocking, user switch-back, held-bill cancel, gift voucher and
 * global credit note web calls and file cleanup on success, or credit note reversal and gift
 * voucher lock release on failure. Each failed step is recorded under a key in one
 * AfterSaveException, and that exception is thrown only after every step has run. Load fills the
 * header fields and child tables from datasets, and UpdatePOSBillItems writes return reasons onto
 * return lines.
 */
using NPOS.Types.Discount;
using NPOS.Types.Customer;
using TerminalInfo = IXLEDEX.POS.Terminal.Business.TerminalInfo;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Data;
using IXLEDEX.Common;
using IXLEDEX.Security.Business;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.Globalization;
using NPOS.Types.Terminal;
using NPOS.Types.GST;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    ///		A business object represents a single Invoice record in the database.
    /// </summary>
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        // Validate the data object before "Save" operation.
        protected override void Check_Constraints()
        {
            // Both checks compare exact decimal sums with no tolerance. The filter skips MOP rows
            // whose BaseAmt is null, so rows of 60.00 and 40.00 give 100.00, which must equal
            // _netPayable exactly; a payable of 100.01 fails the save.
            decimal totalBaseAmt = ToDecimal(POSBillMOPs.Compute("SUM(BaseAmt)", "BaseAmt Is Not Null"));// Makes sure MOP summary amount tallies with order amount
            // An empty filter makes Compute sum NetAmt over every item row. For example, lines of
            // 45.50 and 54.50 must add up to a header _netAmt of exactly 100.00.
            decimal totalNetAmt = ToDecimal(_posBillItems.Compute("Sum(NetAmt)", ""));// Makes sure sale amount tallies with order amount

            // Makes sure sale amount tallies with order amount
            if (totalNetAmt != _netAmt)
                throw new BLLException("Data is not valid. can not save. Sum of net amount is not same with the sum of net amount.");

            // Makes sure MOP summary amount tallies with order amount
            if (totalBaseAmt != _netPayable)
                throw new BLLException("Data is not valid. can not save. Mop base amount is not same with net payable.");
        }


        /// <summary>
        /// Overrides the default OnAfterSave() method of the base class.
        /// The POS bill should be saved before calling this method, otherwise the method will have no effect.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterSave(AfterSaveEventArgs e)
        {
            // The base class passes the save result in e.EventData. The method assumes the bill
            // save has already been attempted, and it branches entirely on that result.
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin OnAfterSave"));

            Logger.LogToFile("Check whether save is successful or not..");
            // The save result is converted to a bool. Only true runs the post-save chain; false
            // runs the reversal chain in the else branch.
            bool isSaveSuccessful = ((DBValueToCLRConverter.ToBoolean(e.EventData)));
            Logger.LogToFile(String.Format("Save Successful?: {0}", isSaveSuccessful));

            // Failures are collected rather than thrown at once, so one failing step does not stop
            // the later ones. Each step adds its error to afterSaveException.Data under its own
            // key and sets this flag. The exception is thrown at the very end only if the flag is
            // set.
            bool performingPostSaveActivityFailed = false;
            AfterSaveException afterSaveException = new AfterSaveException();

            if (isSaveSuccessful)
            {
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Unlocking locks for current module"));
                #region Unlock protected objects and Log Exception in afterSaveException data if any failure happens
                // Steps run in this fixed order, and each has its own try. Data.Add throws on a
                // duplicate key, so each key here is either added once or guarded with Contains.
                try
                {
                    Logger.LogToFile("Releasing all locks from POS module...");

                    // Unlock all locks in the cache that are tied with this current module.
                    // Simply all objects that are held under current module lock.
                    UnlockModule();

                }
                catch (Exception ex)
                {
                    // The exception object itself is stored here, while some later keys store
                    // message strings. Code that reads Data must handle both kinds of value.
                    afterSaveException.Data.Add("UNLOCK", ex);
                    performingPostSaveActivityFailed = true;
                }
                #endregion

                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Switching back to oriiginal logged in user"));
                #region Switch user back to original logged in user
                try
                {
                    // Switch user back to original logged in user
                    if (_isInSwitchUserMode)
                    {
                        // The flag is cleared only after SwitchToLoginUser returns. If the switch
                        // throws, _isInSwitchUserMode stays true and the error is filed under
                        // SWITCHUSER.
                        Logger.LogToFile("Switching back to original logged in user...");
                        SwitchToLoginUser();
                        _isInSwitchUserMode = false;
                    }
                }
                catch (Exception ex)
                {
                    afterSaveException.Data.Add("SWITCHUSER", ex);
                    performingPostSaveActivityFailed = true;
                }
                #endregion

                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Cancelling held bill"));
                #region Held bill Cancel
                try
                {

                    // Cancel the held bill if the current bill is a recalled held bill.
                    if (_posBillHoldId > 0)
                    {
                        Logger.LogToFile(String.Format("Current bill is a recalled bill. Held Bill Id: '{0}'. Cancelling the hold bill from DB.", _posBillHoldId));

                        // The database cancel runs first, then the event, then the id reset. If
                        // CancelHoldBill throws, no event is raised and _posBillHoldId keeps its
                        // value.
                        _DAL.CancelHoldBill(_posBillHoldId);

                        // Raise "Held Bill Cancelled" event notifying for other objects.
                        Logger.LogToFile("Raising held bill cancel event...");
                        OnHoldBillCancelled(this, _posBillHoldId);

                        // Resetting the id to 0 means a later call will not try to cancel the same
                        // held bill again.
                        _posBillHoldId = 0;
                    }
                }
                catch (Exception ex)
                {
                    afterSaveException.Data.Add("HELDBILLCANCEL", ex);
                    performingPostSaveActivityFailed = true;
                }
                #endregion

                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Updating GV redemption status in web"));
                #region Update GV redemption status in Web
                try
                {
                    Logger.LogToFile("Start updating redemption status of Gift Vouchers in Web...");
                    // The web call is made only when at least one gift voucher row is tagged to
                    // the bill.
                    if (GiftVouchers.Rows.Count > 0)
                    {
                        string conversionFailureReason = string.Empty;
                        // A false result from CanWebOperationBePerformed is turned into an
                        // exception that carries the returned reason. The catch below then records
                        // it under GVREDEMPTION like any other web failure.
                        if (!CanWebOperationBePerformed(out conversionFailureReason))
                            throw new Exception(conversionFailureReason);

                        Logger.LogToFile("Gift vouchers tagged to this bill. Updating in Web...");

                        // Update web with redemption status of GVs
                        _DAL.RedeemGVLeaves(GiftVouchers, 1, POSBillId, _storeInfo.CUID, BillDate);

                        // Remove all rows from the collection 
                        // As the gift vouchers are updated to the web technically they will not be in locked status
                        using (BusinessCodeContext)
                        {
                            // The rows are cleared only after RedeemGVLeaves returns. If the web
                            // update throws, the vouchers stay in the collection. The clear runs
                            // inside BusinessCodeContext, as every other internal table change in
                            // this file does.
                            GiftVouchers.Clear();
                        }
                    }
                    else
                    {
                        Logger.LogToFile("No gift vouchers tagged to this bill.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("ERROR: Gift voucher redemption failed.");
                    afterSaveException.Data.Add("GVREDEMPTION", ex);
                    performingPostSaveActivityFailed = true;
                }
                #endregion

                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Creating global credit note in web"));

                #region Global CN Adjustment In Web

                // In this region only the web insert sits inside a try. An error from the MOP
                // select, the cast or the store id conversion is not collected into
                // afterSaveException.
                Logger.LogToFile("Start uploading global POS bill CN in Web...");

                int storeId = DBValueToCLRConverter.ToInt(_storeInfo.StoreId);

                string webLevelErrorMessageForFailureOfGlobalCNAdjustment = string.Empty;
                // Only the first MOP row of type CNI is inspected. The web insert runs only when
                // _isGlobalCN is 1 and that row has no POSOrderId.
                DataRow[] CNIlist = _posBillMOPs.Select("MOPType = 'CNI'");
                if (CNIlist.Length > 0)
                {
                    POSBillItemCollection.POSBillMOP CNRow = (POSBillItemCollection.POSBillMOP)CNIlist[0];
                    if (_isGlobalCN == 1 && CNRow.IsPOSOrderIdNull())
                    {
                        try
                        {
                            string conversionFailureReason = string.Empty;
                            if (!CanWebOperationBePerformed(out conversionFailureReason))
                                throw new Exception(conversionFailureReason);

                            // Inserting record into web
                            string customerID = string.Empty;
                            if (Customer.HasValue)
                                customerID = Customer.CustomerId;

                            // The comparison uppercases only the policy value, so the match
                            // ignores case. Any other policy value clears encryptedOTP before the
                            // insert. encryptedOTP is a field, so the cleared value persists after
                            // this call.
                            string isOTPAuthenticationForCNR = VeldeBex.Security.Business.PolicySettingReader.Read("OTPAuthenticationForCNRInPOS").ToString();
                            if (isOTPAuthenticationForCNR.ToUpper() != "YES (GENERATE AT THE TIME OF ISSUE)")
                                encryptedOTP = string.Empty;

                            Logger.LogToFile("GLOBALCN TRAP : Inserting POSBILLCN at web...");
                            // A successful insert sets _isGlobalPOSBillUpdatedInWeb to true, and
                            // the check below reads that flag.
                            _DAL.InsertPOSBillCN_Web(_globalPOSBillCNId, _globalPOSBillCNNo, BillDate, Remarks,
                                                        ChangeRefund, "POSBill", _storeInfo.CUID,
                                                        POSBillId, customerID, storeId, BillNo, encryptedOTP);
                            _isGlobalPOSBillUpdatedInWeb = true;

                            Logger.LogToFile("GLOBALCN TRAP : POSBILLCN is inserted at web.");
                        }
                        catch (Exception ex)
                        {
                            // The message is kept for the user-facing text built below. TrackEvent
                            // records the CN id under CNUPLOADWEB and is not wrapped in its own
                            // try, so an error there leaves OnAfterSave.
                            webLevelErrorMessageForFailureOfGlobalCNAdjustment = ex.Message;
                            _isGlobalPOSBillUpdatedInWeb = false;

                            Logger.LogToFile("ERROR: Uploading global CN failed." +
                                "Tracking event 'CNUPLOADWEB'. ");

                            _DAL.TrackEvent("CNUPLOADWEB", _globalPOSBillCNId);
                        }
                    }

                    // The same condition is checked again, so this block runs after the insert has
                    // either succeeded or failed. It acts only when the flag shows the web insert
                    // did not happen.
                    if (_isGlobalCN == 1 && CNRow.IsPOSOrderIdNull())
                    {
                        // action to be performed if Adjustment of CN for POS Bill Fails.
                        if (_isGlobalPOSBillUpdatedInWeb == false)
                        {
                            // The fixed explanation is followed by the captured reason. If the web
                            // check failed, that reason is the one returned by
                            // CanWebOperationBePerformed.
                            string webFailureErrorMessage = string.Format(@"Global Credit note could not be synced with web database." + Environment.NewLine +
                                                              "Instant redemption of the same is not possible for the following reason:" + Environment.NewLine + Environment.NewLine +
                                                              webLevelErrorMessageForFailureOfGlobalCNAdjustment);
                            // The Contains guard avoids the ArgumentException that Data.Add would
                            // throw on a repeated key. This entry stores a string, not an
                            // exception.
                            if (!afterSaveException.Data.Contains("GLOBALCNWEBUPDATEFAILED"))
                                afterSaveException.Data.Add("GLOBALCNWEBUPDATEFAILED", webFailureErrorMessage);

                            performingPostSaveActivityFailed = true;
                        }
                    }
                }

                Logger.LogToFile("Leaving Global POSBillCN region ");
                #endregion

                #region Clear Capillary Xml Files
                // File.Exists returns false for a null or empty path, so a missing setting simply
                // skips that delete.
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Deleting capillary points"));
                try
                {
                    // Clear capillary xml files.
                    string settingPath = VeldeBex.AppContext.GetSetting<string>("CapillaryPointsXmlPath");
                    string couponPath = VeldeBex.AppContext.GetSetting<string>("CapillaryCouponXmlPath");

                    if (File.Exists(settingPath))
                        File.Delete(settingPath);

                    if (File.Exists(couponPath))
                        File.Delete(couponPath);
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Process Capillary Redemption Error: " + ex.Message);
                    // Only a generic message reaches the caller, and the real error text goes to
                    // the log file. CAPILLARYREDEMPTION is first added here without a Contains
                    // check.
                    afterSaveException.Data.Add("CAPILLARYREDEMPTION", "There was an error processing your request. Kindly get in touch with your system administrator.");

                    performingPostSaveActivityFailed = true;
                }
                #endregion

                #region Remove Capillary Xml Files For Nas Store
                // This block repeats the same two deletes. After the first block succeeds, both
                // Exists checks normally find nothing. Its catch guards the key because the first
                // block may already have added it.
                try
                {
                    // Clear capillary xml files.
                    string settingPath = VeldeBex.AppContext.GetSetting<string>("CapillaryPointsXmlPath");
                    string couponPath = VeldeBex.AppContext.GetSetting<string>("CapillaryCouponXmlPath");

                    if (File.Exists(settingPath))
                        File.Delete(settingPath);

                    if (File.Exists(couponPath))
                        File.Delete(couponPath);
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Process Capillary Redemption Error: " + ex.Message);
                    if (!afterSaveException.Data.Contains("CAPILLARYREDEMPTION"))
                        afterSaveException.Data.Add("CAPILLARYREDEMPTION", "There was an error processing your request. Kindly get in touch with your system administrator.");

                    performingPostSaveActivityFailed = true;
                }
                #endregion

                #region Capillary Post GV
                try
                {
                    // This whole step depends on Capillary.config existing in the application
                    // folder. Without that file, no redemption calls are made.
                    Logger.LogToFile("Third Call - Redeem Gift Card API call[This call is initiated after saving the POS bill " + BillNo);

                    string capillaryPath = System.IO.Path.Combine(AppContext.ApplicationPath, "Capillary.config");

                    if (System.IO.File.Exists(capillaryPath))
                    {
                        Logger.LogToFile("Capillary: Redeem Gift Card API call[This call is initiated after saving the POS bill and saving the deno information.");

                        // Each denomination row whose Description is 'Capillary' is posted
                        // separately. The try wraps the whole loop, so a failure on one row skips
                        // the rows after it.
                        DataRow[] CapValue = POSBillMOPDenos.Select("Description = 'Capillary'");

                        foreach (DataRow r in CapValue)
                        {
                            string denominationNo = "";
                            decimal denominationAmount = 0.00m;
                            decimal perUnitValue = 0.00m;

                            denominationNo = DBValueToCLRConverter.ToString(r["DenominationNo"]);
                            perUnitValue = DBValueToCLRConverter.ToDecimal(r["PerUnitValue"]);
                            denominationAmount = DBValueToCLRConverter.ToDecimal(r["DenominationAmount"]);

                            Logger.LogToFile("Capillary: Preparing the request string.");

                            // The request is built from the denomination number and amount,
                            // CreatedOn as a string, _capillaryUserId and the bill number.
                            string requestString = GetRequestStringForRedeemGiftCardAPI(denominationNo, denominationAmount, CreatedOn.ToString(), _capillaryUserId, BillNo);

                            Logger.LogToFile("Capillary: RequestString: POS is now ready to post the request string " + requestString);

                            CapillaryGVRedeemer.ConfirmGiftCardRedemption(requestString);

                            Logger.LogToFile("Capillary: GV redeemed successly. GVNO: " + denominationNo + " Amount: " + denominationAmount);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Process Capillary Redemption Error: " + ex.Message);
                    Logger.LogError(ex);
                    if (!afterSaveException.Data.Contains("CAPILLARYREDEMPTION"))
                        afterSaveException.Data.Add("CAPILLARYREDEMPTION", "There was an error processing your request. Kindly get in touch with your system administrator.");

                    performingPostSaveActivityFailed = true;
                }
                #endregion

                #region NIC GST Code

                // Removing this setting after each successful save means a later bill starts
                // without it, if it was set.
                if(AppContext.HasSettings<bool>("AllowToOverrideGST"))
                    AppContext.RemoveSetting<bool>("AllowToOverrideGST");
                #endregion

                // _itemIdwiseESP is cleared on both success and failure, once the branch's other
                // steps have run.
                _itemIdwiseESP.Clear();
            }
            else
            {
                // In the failure branch, only the global credit note reversal and the gift voucher
                // lock release run.
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Bill saving unsuccessful"));

                Logger.LogToFile("Bill saving unsuccessful.");

                // revert gcn adjustment in web
                #region Global CN Revertion In Web
                // logic to revert global credit note adjustment in web.
                if (_isGlobalPOSBillCNAdjustedInWeb)
                {
                    //Error in Commited Transaction can cause record not found in CN table.
                    try
                    {
                        // The reversal uses the stored _globalCreditNotesTable. If it fails, the
                        // code falls back to trapping the notes in the database with the terminal
                        // id. If that also fails, it appends their ids to a text file. None of
                        // these outcomes set performingPostSaveActivityFailed.
                        _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Deleting global credit note information from web"));

                        Logger.LogToFile("GLOBALCN TRAP : Bill not saved. Reverting GlobalCN Adjusted information...");
                        _DAL.RevertGlobalCNAdjustmentFromWeb(_globalCreditNotesTable);

                        _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Done"));

                        Logger.LogToFile("GLOBALCN TRAP : Bill not saved. GlobalCN Adjusted information reverted.");
                    }
                    catch (Exception)
                    {
                        // Trap the global credit note with POSBillId information
                        try
                        {
                            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Trapping global CNs"));

                            _DAL.TrapGlobalCNs(_globalCreditNotesTable, _currentTerminal.TerminalId);

                            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Done"));
                        }
                        catch (Exception reasonForTrappingFails)
                        {
                            // Going to log the failed adjustment GlobalCNId - related information in a text file
                            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Logging trapping failed global CNs to disk"));

                            // The file sits in a fixed subfolder of the machine-wide common
                            // application data folder, and the folder is created on first use.
                            string commonAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Tordarix");
                            string directoryPath = Path.Combine(commonAppDataPath, "GlobalCreditNotes");
                            if (!Directory.Exists(directoryPath))
                                Directory.CreateDirectory(directoryPath);

                            string filePath = Path.Combine(directoryPath, "WronglyAdjustedCRNotes.txt");
                            Logger.LogToFile(string.Format("GLOBALCN TRAP : trapping global credit note is failed. Going to create a text file with failure reason in '{0}'. Failure reason : '{1}'",
                               filePath, reasonForTrappingFails));

                            // Each id is appended followed by ", ", so the file grows across
                            // failures, for example "A1, A2, ". Each row has its own try, so one
                            // failed write does not stop the rest.
                            foreach (POSBillItemCollection.GlobalPOSBillCNRow gcRow in _globalCreditNotesTable)
                            {
                                try
                                {
                                    string failedGlobalCNId = gcRow.GlobalPOSBillCNId;
                                    File.AppendAllText(filePath, failedGlobalCNId + ", ");
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogToFile(string.Format("Failed Global Credit Note information cannot be written on file.\n\nReason:\n{0}", ex.Message));
                                }
                            }

                            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Done"));
                        }
                    }
                }
                #endregion

                try
                {
                    // The locks are released in the web only when vouchers are tagged. The same
                    // CanWebOperationBePerformed check as the success path applies here.
                    if (GiftVouchers.Rows.Count > 0)
                    {
                        Logger.LogToFile("Releasing Gift Voucher locks in Web...");

                        string conversionFailureReason = string.Empty;
                        if (!CanWebOperationBePerformed(out conversionFailureReason))
                            throw new Exception(conversionFailureReason);

                        _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Resetting GV locks in web"));

                        // Release gift vouchers tagged to this bill lock in web.
                        _DAL.ResetLockInfoInWeb(GiftVouchers);

                        _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Done"));
                    }
                }

                catch (Exception ex)
                {
                    _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Handling error while resetting GV locks"));

                    Logger.LogToFile("ERROR: Gift voucher reset failed.");
                    // This is the only failure in this branch that is reported to the caller
                    // through afterSaveException.
                    afterSaveException.Data.Add("GVRESETLOCK", ex);
                    performingPostSaveActivityFailed = true;

                    _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Done"));
                }
                _itemIdwiseESP.Clear();
            }

            // Both branches reach this point. Throwing only after it gives the caller every
            // recorded failure at once, each under its step key.
            Logger.LogToFile("Bill after save processing complete.");

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End OnAfterSave"));

            // Intimate bill save failure.
            if (performingPostSaveActivityFailed)
                throw afterSaveException;
        }

        // Load the data object from the specified Invoice data set.
        private void Load(DataSet invoice, DataSet posBillItems, DataSet posBillMOPs, DataSet docSchemes, DataSet deliverySlips)
        {
            // The header fields come from the first row of the first invoice table. The child
            // tables are replaced from the other datasets. MOPs must be loaded before
            // denominations, because the denomination rows are built from the loaded MOP rows.
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin Load"));

            // The current application date is the fallback for BillDate and CreatedOn when the
            // stored value is null.
            DateTime now = AppContext.CurrentDate;

            // Members for tracking creation and modification.
            DataRow invoiceInfo = invoice.Tables[0].Rows[0];

            // Returning here leaves every field and table exactly as it was.
            if (invoiceInfo == null)
            {
                return;
            }

            // A loaded bill starts as not recalled from hold, so OnAfterSave cancels no held bill
            // unless this id is set again later.
            _posBillHoldId = 0;
            _posBillId = DBValueToCLRConverter.ToInt(invoiceInfo["POSBillId"], 0);
            _billNo = DBValueToCLRConverter.ToString(invoiceInfo["BillNo"], "");
            // For fiscal invoice, to print the GSTDocNo
            _GSTDocNo = DBValueToCLRConverter.ToString(invoiceInfo["GSTDocNo"], "");

            // A new bill always takes the current application date and ignores any stored
            // BillDate. An existing bill keeps its stored date, or now if that date is null.
            if (IsNew)
                _billDate = AppContext.CurrentDate;
            else
                _billDate = DBValueToCLRConverter.ToDateTime(invoiceInfo["BillDate"], now);
            // Related objects are looked up by id. Missing ids become 0, or "1" for TradeGroupID.
            _terminal = TerminalInfo.Get(DBValueToCLRConverter.ToInt(invoiceInfo["TerminalId"], 0));
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(invoiceInfo["CustomerId"]));
            _outStockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(invoiceInfo["StockPointId"], 0));
            _invoiceDiscountInfo = DiscountInfo.Get(DBValueToCLRConverter.ToString(invoiceInfo["MDiscountId"], ""));
            _session = POSSessionInfo.Get(DBValueToCLRConverter.ToInt(invoiceInfo["POSSessionId"], 0));
            _tradeGroupInfo = TradeGroupInfo.Get(DBValueToCLRConverter.ToString(invoiceInfo["TradeGroupID"], "1"));
            _remarks = DBValueToCLRConverter.ToString(invoiceInfo["Remarks"], "");
            _noOfPrints = DBValueToCLRConverter.ToInt(invoiceInfo["NoOfPrints"], 0);
            _mDiscountProcess = DBValueToCLRConverter.ToString(invoiceInfo["MDiscountProcess"], "");
            _saleAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["SaleAmt"], 0);
            _returnAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["ReturnAmt"], 0);
            // These amounts are not read from the row; they start at zero on every load.
            _iGrossAmt = 0;
            _LPPointsEarned = _LPDiscountAmt = 0;
            _promoAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["PromoAmt"], 0);
            _grossAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["GrossAmt"], 0);
            _discountAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["DiscountAmt"], 0);
            _netAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["NetAmt"], 0);
            _netPayable = DBValueToCLRConverter.ToDecimal(invoiceInfo["NetPayable"], 0);
            _chargeAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["ChargeAmt"], 0);
            _roundOff = DBValueToCLRConverter.ToDecimal(invoiceInfo["RoundOff"], 0);
            _mDiscountAmt = DBValueToCLRConverter.ToDecimal(invoiceInfo["MDiscountAmt"], 0);
            _promotionClearMode = string.Empty;

            _promoCode = DBValueToCLRConverter.ToString(invoiceInfo["PromoCode"], "");
            _promoNo = DBValueToCLRConverter.ToString(invoiceInfo["PromoNo"], "");
            _promoName = DBValueToCLRConverter.ToString(invoiceInfo["PromoName"], "");
            // The nullable converters keep null as null instead of a default, so a promotion
            // without dates keeps them unset.
            _promoStartDate = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["PromoStartDate"]);
            _promoEndDate = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["PromoEndDate"]);
            _promoStartTime = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["PromoStartTime"]);
            _promoEndTime = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["PromoEndTime"]);
            _promoAdvtMedia = DBValueToCLRConverter.ToString(invoiceInfo["PromoAdvtMedia"], "");
            _promoSlabRangeFrom = DBValueToCLRConverter.ToNullableDecimal(invoiceInfo["PromoSlabRangeFrom"]);
            _promoSlabRangeTo = DBValueToCLRConverter.ToNullableDecimal(invoiceInfo["PromoSlabRangeTo"]);
            _promoBenefit = DBValueToCLRConverter.ToString(invoiceInfo["PromoBenefit"], "");

            //Added for xml 
            _UDF1 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING1"], "");
            _UDF2 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING2"], "");
            _UDF3 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING3"], "");
            _UDF4 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING4"], "");
            _UDF5 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING5"], "");
            _UDF6 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING6"], "");
            _UDF7 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING7"], "");
            _UDF8 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING8"], "");
            _UDF9 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING9"], "");
            _UDF10 = DBValueToCLRConverter.ToString(invoiceInfo["UDFSTRING10"], "");

            _UDFNUM01 = DBValueToCLRConverter.ToNullableInt(invoiceInfo["UDFNUM01"]);
            _UDFNUM02 = DBValueToCLRConverter.ToNullableInt(invoiceInfo["UDFNUM02"]);
            _UDFNUM03 = DBValueToCLRConverter.ToNullableInt(invoiceInfo["UDFNUM03"]);
            _UDFNUM04 = DBValueToCLRConverter.ToNullableInt(invoiceInfo["UDFNUM04"]);
            _UDFNUM05 = DBValueToCLRConverter.ToNullableInt(invoiceInfo["UDFNUM05"]);

            _UDFDATE01 = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["UDFDATE01"]);
            _UDFDATE02 = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["UDFDATE02"]);
            _UDFDATE03 = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["UDFDATE03"]);
            _UDFDATE04 = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["UDFDATE04"]);
            _UDFDATE05 = DBValueToCLRConverter.ToNullableDateTime(invoiceInfo["UDFDATE05"]);

            // DataVersion is read into _timestamp, with 0 when it is null.
            _timestamp = DBValueToCLRConverter.ToInt64(invoiceInfo["DataVersion"], 0);
            _saleNetAmt = _returnNetAmt = 0;

            // Store guid in this class
            _GUID = DBValueToCLRConverter.ToString(invoiceInfo["GUID"], "");
            // The third-party CRM fields are always reset rather than loaded, with the mobile
            // number and the factor set to null.
            _tpCRMCustomerName = String.Empty;
            _tpCRMCustomerMobile = null;
            _tpCRMRefNumber = String.Empty;
            _tpCRMRedType = String.Empty;
            _tpCRMRedFactor = null;
            _tpCRMDiscValidationCode = String.Empty;
            _tpCRMCouponType = String.Empty;
            _tpCRMCouponCode = String.Empty;

            if (IsNew)
            {
                // Creator details are read only for a new bill; an existing bill keeps its current
                // creator fields.
                _creatorId = DBValueToCLRConverter.ToInt(invoiceInfo["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(invoiceInfo["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(invoiceInfo["CreatedOn"], now);
            }

            using (BusinessCodeContext)
            {
                _posBillItems.Clear();
                // Merge with preserveChanges false and MissingSchemaAction.Ignore drops any source
                // columns that the internal table does not define.
                _posBillItems.Merge(posBillItems.Tables[0], false, MissingSchemaAction.Ignore);
            }

            using (BusinessCodeContext)
            {
                _posBillMOPs.Clear();
                // _insideLoad is set before the merged MOP table is built, and this method does
                // not reset it.
                _insideLoad = true;

                // Makes sure MOP details are loaded from the external table also
                BuildAllMOPMergedPOSBillMOPDataTable();

                // _canIssueCreditNote is true exactly when at least one loaded MOP row has the
                // type CNI.
                POSBillItemCollection.POSBillMOP[] CNIList = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'CNI'");
                if (CNIList.Length > 0)
                    _canIssueCreditNote = true;
                else
                    _canIssueCreditNote = false;
            }

            using (BusinessCodeContext)
            {
                _posBillDeliverySlips.Clear();
                _posBillDeliverySlips.Merge(deliverySlips.Tables[0], false, MissingSchemaAction.Ignore);
            }

            // Setting Denos in the Collection
            using (BusinessCodeContext)
            {
                int j;
                int SlNo = 0;
                _posBillMOPDenos.Clear();
                // Redeemed gift vouchers are cleared together with the denomination rows, so none
                // carry over from an earlier bill.
                _redeemedGvs.Clear();
                foreach (POSBillItemCollection.POSBillMOP r in _posBillMOPs)
                {
                    if (r.IsDenoApplicable == 1 && r.MOPType != "GVH")
                    {
                        // Each MOP row with IsDenoApplicable 1 whose type is not GVH gets ten
                        // blank denomination rows. SerialNo restarts at 1 to 10 for each MOP,
                        // while POSBillMOPDenoId keeps counting. For example, two such MOPs give
                        // ids 1 to 10 and 11 to 20.
                        for (j = 1; j <= 10; j++)
                        {
                            POSBillItemCollection.POSBillMOPDenoRow row = _posBillMOPDenos.NewPOSBillMOPDenoRow();
                            row.SerialNo = j;
                            row.POSBillMOPDenoId = ++SlNo;
                            row.POSBillMOPId = r.POSBillMOPId;
                            _posBillMOPDenos.AddPOSBillMOPDenoRow(row);
                        }
                    }
                }
            }

            // Both quantities and the balance status are reset here rather than read from the
            // dataset.
            SaleQty = 0;
            ReturnQty = 0;
            _billBalanceStatus = BalanceStatus.NotAvailable;

            _saveAsCreditNote = false;
            _saveAsDebitNote = false;
            // Only the first document scheme whose MenuName is 'Credit Note' is loaded into the
            // generator. With no such row, the flag stays false and no scheme is loaded.
            DataRow[] CNRows = docSchemes.Tables[0].Select("MenuName = 'Credit Note'");
            _creditNoteDocSchemeAvailable = CNRows.Count() > 0 ? true : false;
            if (_creditNoteDocSchemeAvailable)
            {
                int CNSchemeId = DBValueToCLRConverter.ToInt(CNRows[0]["DocSchemeId"]);
                _creditNoteDocNumberGenerator.LoadScheme(CNSchemeId);
            }

            // The debit note scheme is handled the same way, using the first row whose MenuName is
            // 'Debit Note'.
            DataRow[] DNRows = docSchemes.Tables[0].Select("MenuName = 'Debit Note'");
            _debitNoteDocSchemeAvailable = DNRows.Count() > 0 ? true : false;
            if (_debitNoteDocSchemeAvailable)
            {
                int DNSchemeId = DBValueToCLRConverter.ToInt(DNRows[0]["DocSchemeId"]);
                _debitNoteDocNumberGenerator.LoadScheme(DNSchemeId);
            }

            _taggedSalesPersonInfo = SalesPersonInfo.Get(-1);

            // Return mode starts on only for a non-merchandise terminal where return is allowed
            // and sale is not. Every other case starts in sale mode.
            if (_currentTerminal.POSMode == POSMode.NonMerchandise)
            {
                if (IsExecuteAllowed("AllowSale") == false && IsExecuteAllowed("AllowReturn") == true)
                    ReturnMode = true;
                else
                    ReturnMode = false;
            }
            else
            {
                ReturnMode = false;
            }

            // For ER loyalty, the redemption mode comes from the REDEMPTIONMODE config row. It
            // falls back to "MOP" when there is no row or when its value is null.
            if (ThirdPartyLoyalty == ThirdPartyLoyalty.ER)
            {
                DataSet dsLoyaltyConfigSettings = _DAL.GetLoyaltyConfigSettings("REDEMPTIONMODE");
                if (dsLoyaltyConfigSettings.Tables[0].Rows.Count > 0)
                {
                    RedemptionMode = DBValueToCLRConverter.ToString(dsLoyaltyConfigSettings.Tables[0].Rows[0]["ConfigValue"], "MOP");
                }
                else
                    RedemptionMode = "MOP";
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End Load"));
        }

        /// <summary>
        /// Sets ReturnReason on return lines, which are the item rows with negative Qty, matched by
        /// SerialNo from the passed table. It throws BLLException when the bill has no return lines
        /// at all. For example, a passed row with SerialNo 3 and "Damaged" writes "Damaged" onto
        /// the line with SerialNo 3 and Qty -1.
        /// </summary>
        public void UpdatePOSBillItems(POSBillItemCollection.POSBillItemDataTable returnReasonItems)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin UpdatePOSBillItems"));

            int serialNo = 0;
            string returnReason = "";

            DataRow[] seletedRows = _posBillItems.Select("Qty < 0");

            if (seletedRows.Length == 0) throw new BLLException("No Return item exists");

            foreach (DataRow r in returnReasonItems)
            {
                serialNo = DBValueToCLRConverter.ToInt(r["SerialNo"], 0);
                // The serial number is concatenated into the filter as an integer, for example
                // "Qty < 0 and SerialNo = 3".
                seletedRows = _posBillItems.Select("Qty < 0 and SerialNo = " + serialNo);
                // A null reason in the passed row becomes an empty string.
                returnReason = DBValueToCLRConverter.ToString(r["ReturnReason"], "");

                using (BusinessCodeContext)
                {
                    // Only the first matching return line is updated, and the write is made inside
                    // BusinessCodeContext.
                    seletedRows[0]["ReturnReason"] = returnReason;
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End UpdatePOSBillItems"));
        }

    }
}
