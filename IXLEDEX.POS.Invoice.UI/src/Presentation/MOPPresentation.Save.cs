/*
 * Validates, saves and then finalizes the current POS bill held in _invoice, and returns whether
 * the bill ended up saved. Save first passes a series of gates: a license session check, return
 * reasons required by policy, a non-empty bill, an optional document scheme dialog and removal of
 * delivery slips that have no items. Any gate can stop it with false, and one session result ends
 * the process. It then calls one of three _invoice save methods and sorts the outcome by exception
 * type. Only when isSaved is true does it run the post-save chain: terminal last bill number, cash
 * drawer, printing, VFD display, SMS, third-party loyalty, the NOVACRMIntegrated and
 * CapillaryCRMIntegrated hooks, OTP cleanup, starting a new bill, raising events, trimming the
 * task pad and the cash drawer limit check, with loyalty data handed in through AppContext entries
 * that the loyalty blocks remove after their calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using NPOS.LicenseHelper;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.Report.UI;
using IXLEDEX.SharedUI;
using IXLEDEX.POS.Terminal;
using NPOS.Types;
using NPOS.Types.EMRIntegrator;

using IXLEDEX.GiftVoucher.UI;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class MOPPresentation : PresentationModelBase
    {
        /// <summary>
        /// Saves using concrete type.
        /// </summary>
        public bool Save(bool issueNote)
        {
            // Trace events go to _performanceTrace at Verbose level with event id 0. The paired
            // begin and "Done" messages throughout Save bracket each step, so a trace listener can
            // see which step was running when time passed or an error occurred.
            _performanceTrace.TraceEvent(
                TraceEventType.Verbose,
                0,
                "{0}",
                TraceFormatter.Format(this, "Begin Save"));
            // Each connection value starts as an empty string and is replaced only when AppContext
            // has a setting under the matching key. A missing key therefore passes an empty string
            // to CheckSession rather than leaving the argument out.
            string TokenForCheckSession = string.Empty;
            string servername = string.Empty;
            string serverport = string.Empty;
            string domain = string.Empty;
            string domainUser = string.Empty;
            string domainPwd = string.Empty;
            if (VeldeBex.AppContext.HasSettings<string>("TOKEN"))
                TokenForCheckSession = VeldeBex.AppContext.GetSetting<string>("TOKEN");
            if (VeldeBex.AppContext.HasSettings<string>("SERVERMACHINENAME"))
                servername = VeldeBex.AppContext.GetSetting<string>("SERVERMACHINENAME");
            if (VeldeBex.AppContext.HasSettings<string>("SERVERPORT"))
                serverport = VeldeBex.AppContext.GetSetting<string>("SERVERPORT");
            if (VeldeBex.AppContext.HasSettings<string>("DOMAIN"))
                domain = VeldeBex.AppContext.GetSetting<string>("DOMAIN");
            if (VeldeBex.AppContext.HasSettings<string>("DOMAINUSERNAME"))
                domainUser = VeldeBex.AppContext.GetSetting<string>("DOMAINUSERNAME");
            if (VeldeBex.AppContext.HasSettings<string>("DOMAINPASSWORD"))
                domainPwd = VeldeBex.AppContext.GetSetting<string>("DOMAINPASSWORD");

            #region Check Session

            VeldeBex.Logger.LogToFile("Checking license settings...");
            string CheckSessionreturnstring = "";

            // CheckSession receives the token and the server and domain values read above. Only
            // the first three characters of the string it returns decide what happens next.
            CheckSessionreturnstring = POSLicenseHelper.Instance.CheckSession
                (
                    TokenForCheckSession,
                    servername,
                    serverport,
                    domain,
                    domainUser,
                    domainPwd
                );

            // The raw return string is logged before it is interpreted, so the log keeps the full
            // CheckSession result even when Save returns or ends the process below.
            VeldeBex.Logger.LogToFile("Return string from Check session: " + CheckSessionreturnstring);

            // Only a return string that begins with "100" lets Save continue past the session
            // check. Any other prefix is converted to an int and passed to GetErrorDetails for the
            // message text. For example, "100..." continues, "010..." ends the application, and
            // any other prefix such as "200..." shows the message and returns false with nothing
            // saved.
            if (CheckSessionreturnstring.Substring(0, 3) != "100")
            {

                // The "010" prefix is the one case handled by ending the process instead of
                // returning to the caller. Convert.ToInt32 turns "010" into 10 for the error
                // lookup.
                if (CheckSessionreturnstring.Substring(0, 3) == "010")
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage
                        (POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(CheckSessionreturnstring.Substring(0, 3))), MessageBoxIcon.Error);
     
                    // Environment.Exit(0) ends the whole process after the user dismisses the
                    // message box, so nothing after this line runs and no bill is saved.
                    Environment.Exit(0);
                   
                }
                else
                {
                    // For every other prefix that is not "100", the error is shown and Save
                    // returns false. The bill data in _invoice is not touched, so the user can try
                    // again.
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(POSLicenseHelper.Instance.GetErrorDetails(Convert.ToInt32(CheckSessionreturnstring.Substring(0, 3))), MessageBoxIcon.Error);
                          
                    return false;
                }
            }

            #endregion  

            IsBusy = true;
            // isSaved starts false and becomes true only when a save call returns normally or in
            // the AfterSaveException handler. It decides both whether the post-save chain runs and
            // what the method returns.
            bool isSaved = false;

            
            // returnReasonMandatory stays 0 unless the bill has return lines, so the policy is
            // read only when it can affect the result.
            int returnReasonMandatory = 0;

            POSBillItemCollection.POSBillItemDataTable PosBillTemp = _invoice.POSBillItems;
            // Return lines are the rows with a negative Qty, selected with a DataTable.Select
            // filter over the bill item table. A bill with items of Qty 2 and -1 yields one row
            // here, which triggers the policy read. Select returns an empty array when no row
            // matches.
            DataRow[] _tempDrs = PosBillTemp.Select("Qty < 0");
            if (_tempDrs.Length != 0)
            {
               
                // The policy value is converted with DBValueToCLRConverter.ToInt. Only the value 1
                // makes return reasons mandatory; any other value skips the check.
                returnReasonMandatory = VeldeBex.DBValueToCLRConverter.ToInt(VeldeBex.Security.Business.PolicySettingReader.Read("POSReturnReasonEntryRequired"));
                if (returnReasonMandatory == 1)
                {
                    // Every return row is checked. The first one whose ReturnReason converts to a
                    // null or empty string stops Save with a warning and false, so the bill is
                    // saved only when all return rows carry a reason. This check runs before the
                    // empty-bill check below.
                    foreach (DataRow _dr in _tempDrs)
                    {
                        if (string.IsNullOrEmpty(VeldeBex.DBValueToCLRConverter.ToString(_dr["ReturnReason"])))
                        {
                            WindowsHelper.ShowMessage("Return reason is mandatory as per your current policy setting" +
                                " but it is not specified for all return item(s). " +
                                "Please specify return reason from F7 (Return) menu. ", MessageBoxIcon.Warning);
                            return false;

                        }
                    }

                }
            }


            // An empty item table stops Save here with a warning. For such a bill no document
            // scheme dialog, delivery slip check or save call happens.
            if (_invoice.POSBillItems.Count == 0)
            {
                WindowsHelper.ShowMessage("No items found in POSBill. Nothing to save.", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return false;
            }

            string allTaskInfo = string.Empty;
            // When the terminal's PopupDocScheme flag is set, the user picks a document scheme for
            // this bill before saving. When the flag is off, no scheme is set here.
            if (_terminal.PopupDocScheme)
            {
                DocSchemeSelectionPresenter presenter = new DocSchemeSelectionPresenter();
                presenter.Load();
                Form newForm = WindowsHelper.LoadControlInForm(presenter.UI, "Select Document scheme", true);
                newForm.MaximizeBox = false;
                newForm.MinimizeBox = false;
                newForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DialogResult dialogResult = newForm.ShowDialog();
                // Disposing a WinForms form also disposes the controls it contains, so the
                // presenter's UI control is unloaded from the form before newForm.Dispose runs.
                WindowsHelper.UnloadControlFromForm(newForm, presenter.UI);
                newForm.Dispose();
                // Only an OK result with a non-empty SelectedDocSchemeId changes the bill's
                // scheme, after the id string is converted with DBValueToCLRConverter.ToInt. OK
                // with no selection continues without changing the scheme.
                if (dialogResult == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(presenter.SelectedDocSchemeId))
                        _invoice.SetDocumentSchemeForCurrentBill(VeldeBex.DBValueToCLRConverter.ToInt(presenter.SelectedDocSchemeId));
                }
                presenter.Dispose();
                // The dialog result is checked again after the presenter is disposed. Cancel
                // aborts Save with false, while OK and any other result let saving continue.
                if (dialogResult == DialogResult.Cancel)
                    return false;
            }
            // These locals receive the saved bill's id, number, net payable and online printing
            // state right after a successful save, so the post-save steps all read one fixed set
            // of values. billId and issueOnlineBill feed printing and SMS, billNo feeds the
            // loyalty calls, and billNo with netPayable feeds the NOVACRMIntegrated prompt.
            int billId = 0;
            bool issueOnlineBill = false;
            string billNo = string.Empty;
            decimal netPayable = 0;

            // lastPOSBillItems stays null unless the save succeeds. It then holds a copy of the
            // item table, and only the print step reads it.
            POSBillItemCollection.POSBillItemDataTable lastPOSBillItems = null;
            //Set operation mode
            _invoice.SetOperationMode(IXLEDEX.POS.Invoice.Business.OperationModes.Delete);

            //Remove extra delivery slip that don't have any items in bill.
            Dictionary<int, string> deliverySlipsToBeRemoved = new Dictionary<int, string>();
            // IsExtraDeliverySlipTagged reports slips that have no items in the bill, with int
            // keys later passed to RemoveDeliverySlip and string values shown to the user. Because
            // it is an out argument, the dictionary created on the line above is replaced by
            // whatever the call assigns.
            if (_invoice.IsExtraDeliverySlipTagged(out deliverySlipsToBeRemoved))
            {
                string deliverySlipNumber = string.Empty;
                foreach (KeyValuePair<int, string> kvp in deliverySlipsToBeRemoved)
                    deliverySlipNumber += (kvp.Value + ",");

                // Each slip number is appended with a trailing comma, so the last comma is cut off
                // here. For values "A" and "B" the text becomes "A,B," and then "A,B" in the
                // message.
                if (deliverySlipNumber.EndsWith(","))
                    deliverySlipNumber = deliverySlipNumber.Remove(deliverySlipNumber.LastIndexOf(","));

                // Yes removes each listed slip from the bill through its int key and continues
                // with the save. No aborts Save with false, so the user can remove the slips
                // manually.
                if (WindowsHelper.ShowMessage(string.Format("These delivery slips have no items in bill.\n\nDelivery slips: {0}.\n\nPress 'Yes' if you want system to remove these extra delivery slips or Press 'No' if you want to manually remove them.\nGo to F4-> Remove Delivery slip option for manual removal.", deliverySlipNumber), MessageBoxIcon.Error, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (KeyValuePair<int, string> kvp in deliverySlipsToBeRemoved)
                        _invoice.RemoveDeliverySlip(kvp.Key);
                }
                else
                {
                    return false;
                }
            }

            _performanceTrace.TraceEvent(
                TraceEventType.Verbose,
                0,
                "{0}",
                TraceFormatter.Format(this, "Saving invoice"));

            // The try picks one of three save calls, and isSaved is set only if that call returns
            // without throwing. C# requires the more specific BeforeSaveException and
            // AfterSaveException clauses to come before the general Exception clause, which
            // catches everything else.
            try
            {
                if (issueNote)
                {
                    // With issueNote set, a positive DueAmount together with _canIssueDebitNote
                    // chooses SaveWithDebitNote. A due amount of zero or less, or a false flag,
                    // chooses SaveWithCreditNote. Without issueNote the plain Save is used
                    // whatever the due amount. For example, DueAmount 50 with the flag on gives a
                    // debit note, and DueAmount -50 gives a credit note.
                    if (_invoice.DueAmount > 0 && _canIssueDebitNote)
                        _invoice.SaveWithDebitNote();
                    else
                        _invoice.SaveWithCreditNote();
                }
                else
                    _invoice.Save();

                isSaved = true;
            }
            catch (BeforeSaveException bex)
            {
                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Saving invoice was not successful"));
                isSaved = false;
                // A BeforeSaveException leaves isSaved false. Its message is logged and shown, the
                // post-save chain is skipped and Save returns false.
                string ErrorMsg = bex.Message ;
                VeldeBex.Logger.LogToFile(ErrorMsg);
                WindowsHelper.ShowMessage(ErrorMsg, MessageBoxIcon.Error);
            }
            catch (AfterSaveException afterSaveException)
            {
                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Saving invoice was successful."));

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin AfterSaveException handling"));

                // An AfterSaveException still counts as saved: the post-save chain runs unless the
                // GVRESETLOCK entry below turns isSaved back to false. Each known key in the
                // exception's Data dictionary adds one section to ErrorMsg.
                isSaved = true;
                string ErrorMsg = string.Empty;
                if (afterSaveException.Data != null)
                {
                    // The UNLOCK, SWITCHUSER, HELDBILLCANCEL, GVREDEMPTION and GVRESETLOCK entries
                    // are each logged as a new Exception built from their value. Each is then
                    // appended as a heading, the value and a suggested solution. Several keys can
                    // be present at once, and their sections are joined in the order they are
                    // checked here.
                    if (afterSaveException.Data.Contains("UNLOCK"))
                    {
                        VeldeBex.Logger.LogError(new Exception(afterSaveException.Data["UNLOCK"].ToString()));
                        ErrorMsg = ErrorMsg + string.Format("Module Unlock Error:" + Environment.NewLine + "{0}." + Environment.NewLine + Environment.NewLine + "{1}"
                           + Environment.NewLine + Environment.NewLine, afterSaveException.Data["UNLOCK"], "Solution: Please restart the application.");
                    }
                    if (afterSaveException.Data.Contains("SWITCHUSER"))
                    {
                        VeldeBex.Logger.LogError(new Exception(afterSaveException.Data["SWITCHUSER"].ToString()));
                        ErrorMsg = ErrorMsg + string.Format("Switch User Error: " + Environment.NewLine + "{0}." + Environment.NewLine + Environment.NewLine + "{1}"
                            + Environment.NewLine + Environment.NewLine, afterSaveException.Data["SWITCHUSER"], "Solution: Please restart the application.");
                    }
                    // The held-bill section includes the hold id from _invoice.GetPOSBillHoldId(),
                    // which the user needs to cancel that held bill through the recall menu.
                    if (afterSaveException.Data.Contains("HELDBILLCANCEL"))
                    {
                        VeldeBex.Logger.LogError(new Exception(afterSaveException.Data["HELDBILLCANCEL"].ToString()));
                        ErrorMsg = ErrorMsg + string.Format("Cancel held bill Error: " + Environment.NewLine + "{0}." + Environment.NewLine + Environment.NewLine + "{1}"
                             + Environment.NewLine + Environment.NewLine, afterSaveException.Data["HELDBILLCANCEL"], "Solution: Go to F4-> Recall Held Bill-> Cancel Bill option to cancel the hold bill id " + _invoice.GetPOSBillHoldId());
                    }
                    // The gift voucher sections include _invoice.POSBillId, which identifies the
                    // saved bill whose vouchers need resetting.
                    if (afterSaveException.Data.Contains("GVREDEMPTION"))
                    {
                        VeldeBex.Logger.LogError(new Exception(afterSaveException.Data["GVREDEMPTION"].ToString()));
                        ErrorMsg = ErrorMsg + string.Format("Gift Voucher Redemption Error: " + Environment.NewLine + "{0}." + Environment.NewLine + Environment.NewLine + "{1}"
                             + Environment.NewLine + Environment.NewLine, afterSaveException.Data["GVREDEMPTION"], string.Format("Solution: Redemption information of some of the gift vouchers of bill id {0} could not be updated in web. Please call TORDARIX support to reset the respective gift vouchers in web.", _invoice.POSBillId));
                    }
                    // GVRESETLOCK is the only key that sets isSaved back to false. That changes
                    // the heading below, skips the post-save chain and makes Save return false.
                    if (afterSaveException.Data.Contains("GVRESETLOCK"))
                    {
                        isSaved = false;
                        VeldeBex.Logger.LogError(new Exception(afterSaveException.Data["GVRESETLOCK"].ToString()));
                        ErrorMsg = ErrorMsg + string.Format("GV Reset Lock Error: " + Environment.NewLine + "{0}." + Environment.NewLine + Environment.NewLine + "{1}"
                             + Environment.NewLine + Environment.NewLine, afterSaveException.Data["GVRESETLOCK"], string.Format("Solution: Lock information of some of the gift vouchers of bill id {0} could not be updated in web. Please call TORDARIX support to reset respective gift vouchers in web.", _invoice.POSBillId));
                    }
                    // The GLOBALCNWEBUPDATEFAILED value is logged and then appended as-is, with no
                    // heading or solution text.
                    if (afterSaveException.Data.Contains("GLOBALCNWEBUPDATEFAILED"))
                    {
                        VeldeBex.Logger.LogError(new Exception(afterSaveException.Data["GLOBALCNWEBUPDATEFAILED"].ToString()));
                        ErrorMsg = ErrorMsg + afterSaveException.Data["GLOBALCNWEBUPDATEFAILED"].ToString() ;
                    }

                    // CAPILLARYREDEMPTION is appended to the message without its own log entry.
                    // The combined text is still written to the log file below.
                    if (afterSaveException.Data.Contains("CAPILLARYREDEMPTION"))
                    {
                        ErrorMsg = ErrorMsg + afterSaveException.Data["CAPILLARYREDEMPTION"].ToString() ;
                    }

                    // The heading is chosen from isSaved after all keys have been examined. It
                    // reads saved-with-errors in most cases and not-saved only when GVRESETLOCK
                    // was present.
                    string errorHeading = string.Empty;
                    if (isSaved)
                        errorHeading = "Bill is saved but with following error(s).";
                    else
                        errorHeading = "Bill is not saved. Resetting gift voucher information is also unsuccessful.";
                    // AfterSaveError is shown modally with the heading, a blank line, and "Reason:
                    // " followed by all collected sections. If no known key was present, the
                    // reason is empty. This dialog and the log entry appear only when the
                    // exception's Data is not null.
                    AfterSaveError _iAfterSaveError = new AfterSaveError(errorHeading + Environment.NewLine + Environment.NewLine + "Reason: " + ErrorMsg);
                    _iAfterSaveError.ShowDialog();
                    VeldeBex.Logger.LogToFile(errorHeading + Environment.NewLine + Environment.NewLine + "Reason: " + ErrorMsg);
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "End AfterSaveException handling"));
                }

            }
            catch (Exception ex)
            {
                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Saving invoice was successful."));
                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin Exception handling"));
                // Any other exception from the save call is logged and reported. isSaved stays
                // false, so Save returns false and the bill remains in _invoice for another
                // attempt.
                VeldeBex.Logger.LogError(ex);
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage
                            (
                                "Bill could not be saved." + Environment.NewLine + Environment.NewLine + "Reason: " + ex.Message,
                                MessageBoxIcon.Error
                            );

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "End Exception handling"));
            }

            // Everything from here to the final return runs only for a saved bill, and nothing
            // below assigns isSaved again. Most steps catch their own exceptions and show or log
            // them. The bill events and OnDataBindingChanged further down are not wrapped, so an
            // exception from them leaves Save by throwing.
            if (isSaved)
            {
                // Copy takes a snapshot of the saved bill's item rows, and the cast returns it to
                // the typed table. The print step reads this snapshot to choose between the return
                // and sale copy counts.
                lastPOSBillItems = (POSBillItemCollection.POSBillItemDataTable)_invoice.POSBillItems.Copy();
                VeldeBex.Logger.LogToFile("Loading last generated bill id and number...");
                // The saved bill's id, number, net payable and online printing state are read once
                // here into the locals declared earlier.
                billId = _invoice.POSBillId;
                billNo = _invoice.BillNo;
                netPayable = _invoice.NetPayable;
                issueOnlineBill = _invoice.OnlinePrintingState;
                string errorToShow = "";

                #region Last Bill No
                try
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Updating last bill no in current terminal"));

                    VeldeBex.Logger.LogToFile("Updating last bill no in current terminal...");
                    _terminal.UpdateLastBillNoInCurrentTerminal(_invoice.POSBillId, _invoice.BillNo);

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }
                catch (Exception ex)
                {
                    // A failure to record the last bill number on the terminal only produces a
                    // warning, and the remaining steps still run. errorToShow is reused as message
                    // text by several later catch blocks and carries nothing from one to the next.
                    errorToShow = "This invoice has been saved successfully but there was an error while updating the last bill number in terminal due the following error. You are requested to logout and login once more to prevent further occurence of this error.\n\n" + ex.Message;
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                errorToShow,
                                                MessageBoxIcon.Warning
                                            );
                }
                #endregion

                #region Cash Drawer Integration
                try
                {


                    #region OPen Logic

                    // The cash drawer step runs only when the terminal's CashDrawerIntegration
                    // setting is non-empty. A false result from OpenCashDrawer is not shown to the
                    // user and only the additionalInfo it returns is logged. An exception produces
                    // a warning dialog.
                    if (!string.IsNullOrEmpty(_terminal.CashDrawerIntegration))
                    {
                        _performanceTrace.TraceEvent(
                            TraceEventType.Verbose,
                            0,
                            "{0}",
                            TraceFormatter.Format(this, "Opening cash drawer"));

                        string additionalInfo = string.Empty;
                        bool opened = OpenCashDrawer(out additionalInfo);
                        if (!opened)
                            VeldeBex.Logger.LogToFile(additionalInfo);
                    }
                    #endregion


                }
                catch (Exception ex)
                {

                    errorToShow = "This invoice has been saved successfully but there was an error while opening cash drawer due to the following error. You are requested to logout and login once more to prevent further occurence of this error.\n\n" + ex.Message;
                    VeldeBex.Logger.LogToFile("Error Occured :" + errorToShow);
                    VeldeBex.Logger.LogError(ex);
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                errorToShow,
                                                MessageBoxIcon.Warning
                                            );

                }

                #endregion

                #region Print Invoice
                try
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Printing invoice"));

                    // The copy count comes from a policy chosen by bill type. A bill with at least
                    // one negative Qty line uses NoOfReturnBillCopiesToPrint; any other bill uses
                    // NoOfSaleBillCopiesToPrint. A mixed bill with lines of Qty 3 and -1 counts as
                    // a return bill here.
                    int noOfBillPrintCopies = 0;
                    if (lastPOSBillItems.Select("Qty < 0").Length != 0) //if return
                        noOfBillPrintCopies = Convert.ToInt32(VeldeBex.Security.Business.PolicySettingReader.Read("NoOfReturnBillCopiesToPrint"));
                    else
                        noOfBillPrintCopies = Convert.ToInt32(VeldeBex.Security.Business.PolicySettingReader.Read("NoOfSaleBillCopiesToPrint"));

                    // _generatePDF and _isSMSConfigured are fields reassigned on every save that
                    // reaches this point. A PDF is requested when SMS notification is configured
                    // for "POSInvoiceReport" or bill mail is enabled. The SMS step below reads
                    // _isSMSConfigured again, so it depends on this step having run first.
                    _generatePDF = false;
                    _isSMSConfigured = POSNotify.IsSMSConfigured("POSInvoiceReport");
                    if (_isSMSConfigured)
                        _generatePDF = true;
                    if (IsBillMailEnabled())
                        _generatePDF = true;

                    // Printing and the print-count update happen only for a positive copy count.
                    // With zero or fewer copies nothing is printed, IncrementPrintCount is not
                    // called and this step produces no PDF, but the SMS step below still runs.
                    if (noOfBillPrintCopies > 0)
                    {
                        // The Print overload that takes the _generatePDF argument is used only
                        // when a PDF is wanted for SMS or mail. Otherwise the shorter overload is
                        // called.
                        if (_generatePDF)
                            TerminalPrintManager.Print(ReportType.PosInvoiceReport, billId, issueOnlineBill, noOfBillPrintCopies, _generatePDF);
                        else
                            TerminalPrintManager.Print(ReportType.PosInvoiceReport, billId, issueOnlineBill, noOfBillPrintCopies);
                        _performanceTrace.TraceEvent(
                            TraceEventType.Verbose,
                            0,
                            "{0}",
                            TraceFormatter.Format(this, "Done"));

                        _performanceTrace.TraceEvent(
                            TraceEventType.Verbose,
                            0,
                            "{0}",
                            TraceFormatter.Format(this, "Incrementing print count"));

                        // The print count grows by the number of copies requested, for example by
                        // 2 for two copies. It is updated only after Print returns without
                        // throwing.
                        _invoice.IncrementPrintCount(billId, noOfBillPrintCopies);

                        _performanceTrace.TraceEvent(
                            TraceEventType.Verbose,
                            0,
                            "{0}",
                            TraceFormatter.Format(this, "Done"));
                    }
                    else
                    {
                        VeldeBex.Logger.LogToFile("No of copies variable is zero or less than zero. No bill will be printed. We will proceed to send SMS. ");
                    }

                }
                catch (Exception ex)
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        TraceFormatter.Format(this, "Handle error while printing invoice: {0}"),
                        ex.Message);
                    
                    VeldeBex.Logger.LogToFile("Error while printing invoice - MOPPresentation.Save()...");
                    VeldeBex.Logger.LogError(ex);
                    // A print failure shows the exception type name and message and points to the
                    // log for details. The bill stays saved and the remaining steps continue.
                    string error = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;

                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(error, MessageBoxIcon.Error);

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }
                #endregion

                #region VFD Code
                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin VFD integration calls"));

                try
                {
                    // Two lines of text from the invoice are written to the customer display only
                    // when the terminal has a VFDPort configured. Failures are logged and traced
                    // without any message to the user.
                    if (!string.IsNullOrEmpty(_terminal.VFDPort))
                        VFDWriter.TwoLineWriter.WriteString(_invoice.VFDLine1, _invoice.VFDLine2);
                    _performanceTrace.TraceEvent(
                       TraceEventType.Verbose,
                       0,
                       "{0}",
                       TraceFormatter.Format(this, "Done"));
                }
                catch (Exception ex)
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        TraceFormatter.Format(this, "Handle error while VFD integration calls: {0}"),
                        ex.Message);
                    VeldeBex.Logger.LogError(ex);

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }
                #endregion
                #region PDF for mail and SMS
                string pdfPath = null;
                // The loop body runs exactly once, because it ends in an unconditional break
                // whether or not the try threw.
                while (true)
                {
                    try
                    {
                        VeldeBex.Logger.LogToFile("Bill saved successfully.");
                        // The notification path is POSInvoice_<bill id>.pdf in the current user's
                        // temp folder, for example POSInvoice_1520.pdf for bill id 1520. It is
                        // passed to POSNotify.Notify.
                        pdfPath = Path.Combine(Path.GetTempPath(), "POSInvoice_" + _invoice.POSBillId + ".pdf");
                        // Notification needs both _isSMSConfigured from the print step and a
                        // tagged customer. A success message appears only when Notify returns
                        // true; a false result passes without a message.
                        if (_isSMSConfigured && _invoice.Customer.HasValue)
                        {

                            if (POSNotify.Notify(billId, "POSInvoiceReport", pdfPath))
                            {
                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                                        "SMS notifications sent successfully.",
                                                                        MessageBoxIcon.Information
                                                                    );
                            }

                        }
                        else
                        {
                            VeldeBex.Logger.LogToFile("SMS Not Sent, Probable reasons \r\n1.No task is available. \r\n2.Customer is not tagged in the bill");
                        }
                    }
                    catch (Exception ex)
                    {
                        _performanceTrace.TraceEvent(
                                TraceEventType.Verbose,
                                0,
                                TraceFormatter.Format(this, "Handling error while sending SMS: {0}"),
                                ex.Message);
                        
                        VeldeBex.Logger.LogToFile("Error Occured while executing SMS sending..:");
                        VeldeBex.Logger.LogError(ex);

                        _performanceTrace.TraceEvent(
                                TraceEventType.Verbose,
                                0,
                                "{0}",
                                TraceFormatter.Format(this, "Done"));
                    }
                    break;
                }
                #endregion

                #region EMR Integration

                // At most one third-party loyalty branch runs, chosen by
                // _invoice.ThirdPartyLoyalty: EMR, ER, or neither, in which case only a log line
                // is written.
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                {
                    try
                    {
                        //Build JSON
                        string errorString = string.Empty;

                        // GenerateBillDetailJSON returns the bill detail payload and sets an error
                        // string through its out parameter. An empty payload skips the accrual
                        // call and only logs that reason.
                        string jsonString = this.GenerateBillDetailJSON(out errorString);

                        string errorMessage = string.Empty;

                        APITransactionLogInfo apiTransactionLogInfo = new APITransactionLogInfo();

                        decimal accruedPoints = 0;

                        if (string.IsNullOrEmpty(jsonString))
                        {
                            VeldeBex.Logger.LogToFile("EMR Accrual Transaction cannot be initiated. Reason: " + errorString);
                        }
                        else
                        {
                            // The EMRIntegrator is resolved from the Unity container, and
                            // LoadSettings is called on it before AccruePoints. AccruePoints
                            // receives the bill and customer fields as strings plus the JSON
                            // payload, returns the accrued points and sets errorMessage. It also
                            // receives apiTransactionLogInfo, which is then stored.
                            EMRIntegrator emrIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                            emrIntegrator.LoadSettings();
                            accruedPoints = emrIntegrator.AccruePoints(_invoice.GUID, _invoice.POSBillId.ToString(), _invoice.BillNo, _invoice.BillDate.ToString(), _invoice.NetPayable.ToString(), _invoice.DiscountAmt.ToString(), _invoice.Customer.CustomerName, _invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.EMail, _invoice.Customer.IsEmployee, jsonString, apiTransactionLogInfo, out errorMessage);

                            // The API transaction log is inserted right after the accrual call,
                            // whether or not errorMessage reports a failure.
                            _invoice.InsertEMRAPITransactionLog(apiTransactionLogInfo);

                            string referenceNo = string.Empty;
                            string couponCode = string.Empty;
                            string couponReferenceNo = string.Empty;
                            // The three nullable status values start at 1 and accrualStatus at 0.
                            // accrualStatus becomes 1 only when AccruePoints leaves errorMessage
                            // empty.
                            int? tranAccrualValue = 1;
                            int? couponAccrualValue = 1;
                            int? tranRedemptionStatus = 1;
                            int accrualStatus = 0;
                            

                            if (string.IsNullOrEmpty(errorMessage))
                            {
                                VeldeBex.Logger.LogToFile(string.Format("Point accumulation is successful."));
                                accrualStatus = 1;
                            }
                            else
                            {
                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage
                                    (
                                        "Tordarix POS - Error\nPoint accrual failed. \r\nReason: \n"
                                        + errorMessage,
                                        MessageBoxIcon.Error
                                    );

                                VeldeBex.Logger.LogToFile(string.Format("Point accumulation is not successful." + Environment.NewLine + "Reason : " + errorMessage));
                            }
                            // The reference number and coupon details come from the AppContext
                            // entries EMRPointResponseData and EMRCoupon. When an entry is
                            // missing, the values it would supply keep their defaults: empty
                            // strings, or 1 for the accrual flags.
                            if (VeldeBex.AppContext.HasSettings<string>("EMRPointResponseData"))
                            {
                                referenceNo = VeldeBex.AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").ReferenceNo;
                            }

                            if (VeldeBex.AppContext.HasSettings<string>("EMRCoupon"))
                            {
                                couponReferenceNo = VeldeBex.AppContext.GetSetting<EMRCoupon>("EMRCoupon").ReferenceNo;
                                couponCode = VeldeBex.AppContext.GetSetting<EMRCoupon>("EMRCoupon").CouponCode;
                                couponAccrualValue = VeldeBex.AppContext.GetSetting<EMRCoupon>("EMRCoupon").AllowAccrual;
                            }

                            if (VeldeBex.AppContext.HasSettings<string>("EMRPointResponseData"))
                            {
                                tranAccrualValue = VeldeBex.AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").AllowAccrual;
                            }

                            // tranRedemptionStatus drops to 0 when either accrual flag equals 0. A
                            // coupon AllowAccrual of 0 with a transaction AllowAccrual of 1 gives
                            // 0. Both at 1, or a missing coupon entry that leaves the default of
                            // 1, gives 1. A null flag is not equal to 0, so it leaves the status
                            // at 1.
                            if (couponAccrualValue == 0 || tranAccrualValue == 0)
                            {
                                tranRedemptionStatus = 0;
                            }
                            // The ThirdPartyLoyalty policy value, converted with Convert.ToString,
                            // is stored on the saved bill together with the points, references,
                            // coupon code and both statuses.
                            _invoice.UpdateEMRInfoInPOSBill(accruedPoints, referenceNo, couponReferenceNo, couponCode, tranRedemptionStatus, Convert.ToString(VeldeBex.Security.Business.PolicySettingReader.Read("ThirdPartyLoyalty")), accrualStatus);

                        }

                        // Both AppContext entries are removed after the EMR step, including when
                        // the payload was empty, so the next bill cannot read this bill's response
                        // or coupon. An exception earlier in this try skips the removal.
                        if (VeldeBex.AppContext.HasSettings<string>("EMRPointResponseData"))
                        {
                            VeldeBex.AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                        }

                        if (VeldeBex.AppContext.HasSettings<string>("EMRCoupon"))
                        {
                            VeldeBex.AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                        }

                    }
                    catch (Exception ex)
                    {
                        errorToShow = "Tordarix POS - Error\n\nInvoice saved successfully but with an error from loyalty integration. You need to logout from POS and login again to prevent this error.  You are requested to logout and login once more to prevent further occurence of this error.\n\n" + ex.Message;
                        VeldeBex.Logger.LogToFile("Error Occured :" + errorToShow);
                        VeldeBex.Logger.LogError(ex);
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                 errorToShow,
                                                 MessageBoxIcon.Error
                                             );
                    }
                }
                #endregion
                #region EasyRewardz Integration

                else if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.ER)
                {
                    try
                    {
                        VeldeBex.Logger.LogToFile("Bill saved successfully. Going to check if EasyRewardz is integrated and customer is tagged...");
                        // The ER calls run only for a bill with a tagged customer. Without one,
                        // the else branch only logs the skip, and the ERCoupon and
                        // EasyRewardzSettings entries are not removed.
                        if (_invoice.Customer.HasValue)
                        {
                            #region _invoice.Customer.HasValue
                            _performanceTrace.TraceEvent(
                                TraceEventType.Verbose,
                                0,
                                "{0}",
                                TraceFormatter.Format(this, "Begin EasyRewardz integration calls"));

                            VeldeBex.Logger.LogToFile("System is EasyRewardz integrated and Customer is tagged.");

                            EasyRewardIntegrator loyaltyGateway = VeldeBex.Unity.Instance.Resolve<EasyRewardIntegrator>();
                            VeldeBex.Logger.LogToFile("Loading EasyRewardz settings...");
                            loyaltyGateway.LoadSettings();
                            VeldeBex.Logger.LogToFile("EasyRewardz settings are loaded...");

                            // coupon and redemption stay null unless their AppContext entries
                            // exist, and isOpen and isSettingsOpen record which ones were found.
                            // Every later use of coupon is inside an isOpen block, and every later
                            // use of redemption is behind an isSettingsOpen test.
                            EasyRewardzCoupon coupon = null;
                            EasyRewardzSettings redemption = null;

                            string openErrorMessage;
                            bool isOpen = VeldeBex.AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon");
                            if (isOpen)
                                coupon = VeldeBex.AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");

                            // redeemBenefitAmount is the sum of LPDiscountAmt over rows where it
                            // is not null, for example 50 for rows of 30 and 20. If the converter
                            // yields null, the lifted > 0 comparison below is false.
                            decimal? redeemBenefitAmount =
                                    VeldeBex.DBValueToCLRConverter.ToNullableDecimal(_invoice.POSBillItems.Compute
                                    ("Sum(LPDiscountAmt)", "LPDiscountAmt IS NOT NULL"));

                            bool isSettingsOpen = VeldeBex.AppContext.HasSettings<EasyRewardzSettings>("EasyRewardzSettings");
                            if (isSettingsOpen)
                                redemption = VeldeBex.AppContext.GetSetting<EasyRewardzSettings>("EasyRewardzSettings");

                            // Redeemed points are released when the settings entry exists, a
                            // benefit above zero was applied and net payable is negative. This
                            // block and the block below test opposite signs of NetPayable, so a
                            // bill takes at most one of them. For example, NetPayable -10 with a
                            // benefit of 50 releases points and skips all coupon and accrual
                            // calls.
                            if (isSettingsOpen && redeemBenefitAmount > 0 && _invoice.NetPayable < 0)
                            {
                                VeldeBex.Logger.LogToFile
                                               (string.Format("Loyalty benefit discount amount is greater than 0 but net payable is less than or equals to 0. Releasing redeemed points.{1}Benefit discount amount : {0} and net payable {2}",
                                               redemption.BenefitDiscountAmount, Environment.NewLine, _invoice.NetPayable));

                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Loyalty benefit discount amount is greater than 0 but net payable is less than or equals to 0. Releasing redeemed points.{1}Benefit discount amount : {0} and net payable {2}",
                                                redemption.BenefitDiscountAmount, Environment.NewLine, _invoice.NetPayable), MessageBoxIcon.Information);

                                // The outcome of the release is read from openErrorMessage. A
                                // non-empty value is logged and shown with the bill number; an
                                // empty value logs success.
                                loyaltyGateway.ReleaseRedemptionPoints(redemption.PseudoNumber, _invoice.BillDate.ToString("dd MMM yyyy"), _invoice.Customer.Mobile, out openErrorMessage);

                                string message = "";
                                if (!string.IsNullOrEmpty(openErrorMessage))
                                {
                                    message =
                                        string.Format("EasyRewardz process failed. Redeemed points could not be released successfully (Benefit Redeemed but Net Payable <= 0).\nPlease contact EasyRewardz with the current bill number {0}.\n\nReason: {1}", _invoice.BillNo, openErrorMessage);
                                    VeldeBex.Logger.LogToFile(message);
                                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    VeldeBex.Logger.LogToFile(string.Format("Redeemed points released successfully for Bill No. {0}.", _invoice.BillNo));
                                }
                            }

                            // Coupon redemption, point accrual and point redemption run only when
                            // net payable is zero or more. Each call reports its error through its
                            // own message variable, checked right after the call.
                            if (_invoice.NetPayable >= 0)
                            {
                                VeldeBex.Logger.LogToFile(string.Format("Net payable is more than 0. Net payable {0}.", _invoice.NetPayable));
                                string openErrorMessageCoupon = string.Empty;
                                string openErrorMessageAccrual = string.Empty;
                                string openErrorMessageRedemption = string.Empty;

                                decimal _outQ;
                                _outQ = 0;

                                // _windingAmountCN stays 0 unless credit note received amounts are
                                // found below. With 0, the later deduction from withoutPromoAmt
                                // takes nothing away.
                                decimal? _windingAmountCN = 0;

                                try
                                {
                                    //Segregate NetAmount of Item with promo / discount and item without promo / discount. 
                                    //Easy rewardz is going to accept only the net amount of the item without promo / discount.
                                    decimal withPromoAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(
                                                                                                    _invoice.POSBillItems.Compute
                                                                                                    (
                                                                                                        "Sum(NetAmt)",
                                                                                                        "(PromoAmt + IDiscountAmt + MDiscountAmt) <> 0"
                                                                                                    )
                                                                                                );
                                    // withoutPromoAmt sums NetAmt for items whose PromoAmt,
                                    // IDiscountAmt and MDiscountAmt add up to zero, and
                                    // withPromoAmt above sums all other items. For example, an
                                    // item of 600 with no discounts and an item of 400 with a 50
                                    // promo give 600 and 400.
                                    decimal withoutPromoAmt = VeldeBex.DBValueToCLRConverter.ToDecimal(
                                                                                                        _invoice.POSBillItems.Compute
                                                                                                        (
                                                                                                            "Sum(NetAmt)",
                                                                                                            "(PromoAmt + IDiscountAmt + MDiscountAmt) = 0"
                                                                                                        )
                                                                                                    );
                                    //Get if setting is ON to restrict the cn amount from accrual
                                    decimal netpayableForAccrual = _invoice.NetAmt;
                                    // netpayableForAccrual starts at _invoice.NetAmt. When the
                                    // gateway's RestrictBenefitforCreditNoteReceived flag is on
                                    // and the bill has MOP rows of type 'CNR', the summed BaseAmt
                                    // of those rows becomes _windingAmountCN and is subtracted.
                                    // For NetAmt 1000 with a CNR payment of 200, accrual starts
                                    // from 800.
                                    if (loyaltyGateway.RestrictBenefitforCreditNoteReceived && _invoice.POSBillMOPs.Select("MOPType = 'CNR'").Length != 0)
                                    {
                                        if (_invoice.POSBillMOPs.Select("MOPType = 'CNR'").Length != 0)
                                        {
                                            _windingAmountCN = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(
                                                                                                              _invoice.POSBillMOPs.Compute
                                                                                                              (
                                                                                                                  "Sum(BaseAmt)",
                                                                                                                  "MOPType = 'CNR'"
                                                                                                              )
                                                                                                          );
                                            if (_windingAmountCN.HasValue)
                                                netpayableForAccrual -= _windingAmountCN.Value;
                                        }

                                    }
                                    // Redemption payments, MOP rows of type 'RED', are subtracted
                                    // from the accrual base whatever the flag above. A RED of 100
                                    // turns the example's 800 into 700, and a negative result is
                                    // clamped to 0 just after.
                                    decimal RedemptionValue = 0;
                                    if (_invoice.POSBillMOPs.Select("MOPType = 'RED'").Length != 0)
                                        RedemptionValue = VeldeBex.DBValueToCLRConverter.ToDecimal(_invoice.POSBillMOPs.Compute("Sum(BaseAmt)", "MOPType = 'RED'"));

                                    netpayableForAccrual = netpayableForAccrual - RedemptionValue;
                                    netpayableForAccrual = netpayableForAccrual >= 0 ? netpayableForAccrual : 0;
                                    //Deduct WindingAmt from withoutPromoAmt first.
                                    if (_windingAmountCN > withoutPromoAmt)
                                    {
                                        // Worked example: with withoutPromoAmt 600 and
                                        // withPromoAmt 400, a CNR of 200 leaves 400 and 400. With
                                        // withoutPromoAmt 150, the same 200 zeroes it and takes
                                        // the remaining 50 from withPromoAmt, leaving 350.
                                        withPromoAmt = withPromoAmt - ((decimal)_windingAmountCN - withoutPromoAmt);
                                        withoutPromoAmt = 0;
                                    }
                                    else
                                        withoutPromoAmt = withoutPromoAmt - (decimal)_windingAmountCN;

                                    // The redemption amount is split the same way, starting from
                                    // what the credit note left. Continuing the 0 and 350 case
                                    // with a RED of 100, withoutPromoAmt stays 0 and withPromoAmt
                                    // drops to 250.
                                    if (RedemptionValue > withoutPromoAmt)
                                    {
                                        withPromoAmt = withPromoAmt - (RedemptionValue - withoutPromoAmt);
                                        withoutPromoAmt = 0;
                                    }
                                    else
                                        withoutPromoAmt = withoutPromoAmt - RedemptionValue;



                                    // Both totals are clamped at zero before they are sent, so an
                                    // over-deduction such as withPromoAmt -30 is reported as 0.
                                    withPromoAmt = withPromoAmt > 0 ? withPromoAmt : 0;
                                    withoutPromoAmt = withoutPromoAmt > 0 ? withoutPromoAmt : 0;
                                    // coupon != null indicates, we have coupon details available.
                                    if (isOpen)
                                    {
                                        #region coupon != null

                                        //Allow Earn And Burn
                                        if (coupon.AllowAccrual == 1 && coupon.AllowRedemption == 1 && !isSettingsOpen)
                                        {
                                            #region Redeem Coupon
                                            // A coupon that allows both accrual and redemption,
                                            // with no points settings entry, is redeemed and then
                                            // points accrue on the adjusted totals. The six coupon
                                            // blocks test AllowAccrual and AllowRedemption only
                                            // against 0 and 1 and do not overlap, so at most one
                                            // block runs. A flag value outside 0 and 1 matches
                                            // none of them.
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem coupon(Use coupon)."));

                                            string openErrorMessageRedeem = string.Empty;
                                            string openErrorMessageAccrue = string.Empty;
                                            string openErrorMessageAccrued = string.Empty;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER RedeemCoupon for couponcode {0}, billno {1}"),
                                                coupon.CouponCode, billNo);

                                            // RedeemCoupon receives the request id, coupon code,
                                            // saved bill number, applied discount, OTP and net
                                            // payable. Its first out parameter carries the
                                            // redemption error checked below.
                                            loyaltyGateway.RedeemCoupon(coupon.RequestId, coupon.CouponCode, billNo, coupon.CouponDiscountActualAppliedValue, coupon.OTP, _invoice.NetPayable,  out openErrorMessageRedeem, out openErrorMessageAccrued);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageRedeem))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is not successful."));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz coupon redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessageRedeem, MessageBoxIcon.Error);
                                            }

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER AccruePoints for billno {0}"),
                                                billNo);

                                            // AccruePoints sends netpayableForAccrual and the
                                            // split promo and non-promo totals, with the bill date
                                            // formatted as "dd MMM yyyy". Its error text decides
                                            // between a success log line and an error dialog.
                                            loyaltyGateway.AccruePoints(billNo, _invoice.BillDate.ToString("dd MMM yyyy"), _invoice.Remarks, netpayableForAccrual, _invoice.Customer.Mobile, withPromoAmt, withoutPromoAmt, out _outQ, out openErrorMessageAccrue);

                                            _performanceTrace.TraceEvent(
                                                    TraceEventType.Verbose,
                                                    0,
                                                    "{0}",
                                                    TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageAccrue))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point accumulation is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point accumulation is not successful." + Environment.NewLine + "Reason : " + openErrorMessageAccrue));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz point accumulation is not successful." + Environment.NewLine + "Reason : " + openErrorMessageAccrue, MessageBoxIcon.Error);
                                            }
                                            #endregion
                                        }
                                        // When points settings are also present, the coupon is
                                        // redeemed and the pending points redemption is confirmed
                                        // instead of accruing, so this combination makes no
                                        // AccruePoints call.
                                        if (coupon.AllowAccrual == 1 && coupon.AllowRedemption == 1 && isSettingsOpen)
                                        {
                                            #region Redeem Coupon
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem coupon(Use coupon)."));
                                            string openErrorMessageRedeem = string.Empty;
                                            string openErrorMessageAccrue = string.Empty;
                                            string openErrorMessageAccrued = string.Empty;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER RedeemCoupon for RequestId {0}, couponCode {1}"),
                                                coupon.RequestId, coupon.CouponCode);

                                            loyaltyGateway.RedeemCoupon(coupon.RequestId, coupon.CouponCode, billNo, coupon.CouponDiscountActualAppliedValue, coupon.OTP, _invoice.NetPayable, out openErrorMessageRedeem, out openErrorMessageAccrue);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageRedeem))
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is successful."));
                                            }
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is not successful."));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz coupon redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessageRedeem, MessageBoxIcon.Error);
                                            }
                                            #endregion

                                            #region Redeem points
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem points with OTP: {0}...", redemption.OTP));

                                            bool pbOpen = false;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER ConfirmEasyPointsRedemption for PseudoNumber {0}, Customer.Mobile {1}"),
                                                redemption.PseudoNumber, _invoice.Customer.Mobile);

                                            // ConfirmEasyPointsRedemption gets
                                            // redemption.PseudoNumber in both the first and the
                                            // fifth position, along with the OTP, customer mobile,
                                            // bill number and the same accrual base and split
                                            // totals. A non-empty openErrorMessage shows a dialog
                                            // with the bill number and the customer's mobile.
                                            loyaltyGateway.ConfirmEasyPointsRedemption(redemption.PseudoNumber, redemption.OTP, _invoice.Customer.Mobile, _invoice.BillDate.ToString("dd MMM yyyy"), redemption.PseudoNumber, billNo, netpayableForAccrual, withPromoAmt, withoutPromoAmt, null, out openErrorMessage, out pbOpen);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessage))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Bill is saved but redemption failed at LPaaS server. Please contact Easyrewardz store operations team on +91 847-000-3279 immediately.{0}Bill No.: '{1}'. Customer's Mobile Number : {2}", Environment.NewLine, _invoice.BillNo, _invoice.Customer.Mobile), MessageBoxIcon.Error);
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessage));
                                            }
                                            #endregion
                                        }


                                        // A coupon that allows accrual but not redemption is
                                        // redeemed and points are accrued. This block does not
                                        // test isSettingsOpen, so no pending points redemption is
                                        // confirmed for such a coupon.
                                        if (coupon.AllowAccrual == 1 && coupon.AllowRedemption == 0)
                                        {
                                            #region Redeem Coupon
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem coupon(Use coupon)."));
                                            string openErrorMessageR = string.Empty;
                                            string openErrorMessageA = string.Empty;
                                            string openErrorMessageAc = string.Empty;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER RedeemCoupon for RequestId {0}, couponCode {1}"),
                                                coupon.RequestId, coupon.CouponCode);

                                            loyaltyGateway.RedeemCoupon(coupon.RequestId, coupon.CouponCode, billNo, coupon.CouponDiscountActualAppliedValue, coupon.OTP, _invoice.NetPayable, out openErrorMessageR, out openErrorMessageAc);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageR))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is not successful."));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz coupon redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessageR, MessageBoxIcon.Error);
                                            }
                                            #endregion

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER AccruePoints for billno {0}"),
                                                billNo);

                                            loyaltyGateway.AccruePoints(billNo, _invoice.BillDate.ToString("dd MMM yyyy"), _invoice.Remarks, netpayableForAccrual, _invoice.Customer.Mobile, withPromoAmt, withoutPromoAmt, out _outQ, out openErrorMessageAccrual);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageAccrual))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point accumulation is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point accumulation is not successful." + Environment.NewLine + "Reason : " + openErrorMessageAccrual));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz point accumulation is not successful." + Environment.NewLine + "Reason : " + openErrorMessageAccrual, MessageBoxIcon.Error);
                                            }
                                        }

                                        // A coupon that allows redemption but not accrual, with no
                                        // points settings entry, is redeemed and no other ER call
                                        // is made.
                                        if (coupon.AllowAccrual == 0 && coupon.AllowRedemption == 1 && !isSettingsOpen)
                                        {
                                            #region Redeem Coupon
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem coupon(Use coupon)."));
                                            string openErrorMessageRd = string.Empty;
                                            string openErrorMessageA = string.Empty;
                                            string openErrorMessageAc = string.Empty;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER RedeemCoupon for RequestId {0}, couponCode {1}"),
                                                coupon.RequestId, coupon.CouponCode);

                                            loyaltyGateway.RedeemCoupon(coupon.RequestId, coupon.CouponCode, billNo, coupon.CouponDiscountActualAppliedValue, coupon.OTP, _invoice.NetPayable, out openErrorMessageRd, out openErrorMessageA);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageRd))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is not successful."));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz coupon redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessageRd, MessageBoxIcon.Error);
                                            }
                                            #endregion
                                        }
                                        // A coupon that allows redemption but not accrual, with
                                        // points settings present, is redeemed and the points
                                        // redemption is confirmed, without any accrual.
                                        if (coupon.AllowAccrual == 0 && coupon.AllowRedemption == 1 && isSettingsOpen)
                                        {
                                            #region Redeem Coupon
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem coupon(Use coupon)."));
                                            string openErrorR = string.Empty;
                                            string openErrorA = string.Empty;
                                            string openErrorMA = string.Empty;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER RedeemCoupon for RequestId {0}, couponCode {1}"),
                                                coupon.RequestId, coupon.CouponCode);

                                            loyaltyGateway.RedeemCoupon(coupon.RequestId, coupon.CouponCode, billNo, coupon.CouponDiscountActualAppliedValue, coupon.OTP, _invoice.NetPayable, out openErrorR, out openErrorA);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorR))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is not successful."));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Easy rewardz coupon redemption is not successful." + Environment.NewLine + "Reason : " + openErrorR, MessageBoxIcon.Error);
                                            }

                                            #endregion

                                            #region Redeem points
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem points with OTP: {0}...", redemption.OTP));

                                            bool pbOpen = false;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER ConfirmEasyPointsRedemption for PseudoNumber {0}, Customer.Mobile {1}"),
                                                redemption.PseudoNumber, _invoice.Customer.Mobile);

                                            loyaltyGateway.ConfirmEasyPointsRedemption(redemption.PseudoNumber, redemption.OTP, _invoice.Customer.Mobile, _invoice.BillDate.ToString("dd MMM yyyy"), redemption.PseudoNumber, billNo, netpayableForAccrual, withPromoAmt, withoutPromoAmt, null, out openErrorMessage, out pbOpen);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessage))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Bill is saved but redemption failed at LPaaS server. Please contact Easyrewardz store operations team on +91 847-000-3279 immediately.{0}Bill No.: '{1}'. Customer's Mobile Number : {2}", Environment.NewLine, _invoice.BillNo, _invoice.Customer.Mobile), MessageBoxIcon.Error);
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessage));
                                            }
                                            #endregion

                                        }

                                        // A coupon that allows neither is still redeemed. On
                                        // failure this block shows the server-redemption dialog
                                        // with the bill number and mobile instead of the coupon
                                        // error text.
                                        if (coupon.AllowAccrual == 0 && coupon.AllowRedemption == 0)
                                        {
                                            #region Redeem Coupon
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem coupon(Use coupon)."));
                                            string openErrorMessageRR = string.Empty;
                                            string openErrorMessageAA = string.Empty;
                                            string openErrorMessageAAA = string.Empty;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER RedeemCoupon for RequestId {0}, couponCode {1}"),
                                                coupon.RequestId, coupon.CouponCode);

                                            loyaltyGateway.RedeemCoupon(coupon.RequestId, coupon.CouponCode, billNo, coupon.CouponDiscountActualAppliedValue, coupon.OTP, _invoice.NetPayable, out openErrorMessageRR, out openErrorMessageAA);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageRR))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz coupon redemption is not successful."));
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Bill is saved but redemption failed at LPaaS server. Please contact Easyrewardz store operations team on +91 847-000-3279 immediately.{0}Bill No.: '{1}'. Customer's Mobile Number : {2}", Environment.NewLine, _invoice.BillNo, _invoice.Customer.Mobile), MessageBoxIcon.Error);
                                            }
                                            #endregion
                                        }

                                        #endregion
                                    }
                                    else
                                    {
                                        #region Else Redeem Coupon
                                        // Without a coupon, a points settings entry leads to
                                        // confirming the points redemption with no accrual.
                                        // Otherwise points are accrued on the adjusted totals.
                                        if (isSettingsOpen)
                                        {
                                            #region if EasyRewardzSettings
                                            VeldeBex.Logger.LogToFile(string.Format("Going to redeem points with OTP: {0}...", redemption.OTP));

                                            bool pbOpen = false;

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                TraceFormatter.Format(this, "Calling ER ConfirmEasyPointsRedemption for PseudoNumber {0}, Customer.Mobile {1}"),
                                                redemption.PseudoNumber, _invoice.Customer.Mobile);

                                            loyaltyGateway.ConfirmEasyPointsRedemption(redemption.PseudoNumber, redemption.OTP, _invoice.Customer.Mobile, _invoice.BillDate.ToString("dd MMM yyyy"), redemption.PseudoNumber, billNo, netpayableForAccrual, withPromoAmt, withoutPromoAmt, null, out openErrorMessage, out pbOpen);

                                            _performanceTrace.TraceEvent(
                                                TraceEventType.Verbose,
                                                0,
                                                "{0}",
                                                TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessage))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point redemption is successful."));
                                            else
                                            {
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Bill is saved but redemption failed at LPaaS server. Please contact Easyrewardz store operations team on +91 847-000-3279 immediately.{0}Bill No.: '{1}'. Customer's Mobile Number : {2}", Environment.NewLine, _invoice.BillNo, _invoice.Customer.Mobile), MessageBoxIcon.Error);
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point redemption is not successful." + Environment.NewLine + "Reason : " + openErrorMessage));
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            #region Increment points
                                            _performanceTrace.TraceEvent(
                                                        TraceEventType.Verbose,
                                                        0,
                                                        TraceFormatter.Format(this, "Calling ER AccruePoints for billno {0}"),
                                                        billNo);

                                            loyaltyGateway.AccruePoints(billNo, _invoice.BillDate.ToString("dd MMM yyyy"), _invoice.Remarks, netpayableForAccrual, _invoice.Customer.Mobile, withPromoAmt, withoutPromoAmt, out _outQ, out openErrorMessageAccrual);

                                            _performanceTrace.TraceEvent(
                                                        TraceEventType.Verbose,
                                                        0,
                                                        "{0}",
                                                        TraceFormatter.Format(this, "Done"));

                                            if (string.IsNullOrEmpty(openErrorMessageAccrual))
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point accumulation is successful."));
                                            else
                                            {
                                                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Easy rewardz point accumulation is not successful." + Environment.NewLine + "Reason : " + openErrorMessageAccrual), MessageBoxIcon.Error);
                                                VeldeBex.Logger.LogToFile(string.Format("Easy rewardz point accumulation is not successful." + Environment.NewLine + "Reason : " + openErrorMessageAccrual));

                                            }
                                            #endregion
                                        }

                                        #endregion
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // An exception in any coupon or points call stops the
                                    // remaining calls for this bill and is logged and shown as
                                    // information. It does not reach the outer ER catch, so the
                                    // AppContext cleanup below still runs.
                                    _performanceTrace.TraceEvent(
                                        TraceEventType.Verbose,
                                        0,
                                        TraceFormatter.Format(this, "Handle error while calling ER integration for billNo {0}, error: {1}"),
                                        billNo, ex.Message);
                                    VeldeBex.Logger.LogError(ex);

                                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Bill saved successfully but there is some error in 'Easy Rewardz' point accumulation/redemption process. Reason :{0}{1}", Environment.NewLine, ex.Message), MessageBoxIcon.Information, MessageBoxButtons.OK);

                                    openErrorMessageCoupon = ex.Message;

                                    _performanceTrace.TraceEvent(
                                        TraceEventType.Verbose,
                                        0,
                                        "{0}",
                                        TraceFormatter.Format(this, "Done"));
                                }
                            }
                            // The EasyRewardzSettings and ERCoupon entries are removed after the
                            // ER calls, so they do not carry over to the next bill. This cleanup
                            // is reached only for a tagged customer.
                            if (VeldeBex.AppContext.HasSettings<string>("EasyRewardzSettings"))
                                VeldeBex.AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");

                            if (VeldeBex.AppContext.HasSettings<string>("ERCoupon"))
                                VeldeBex.AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");

                            #endregion
                        }
                        else
                        {
                            // Logs which condition caused the ER calls to be skipped.
                            if (_invoice.ThirdPartyLoyalty != ThirdPartyLoyalty.ER)
                                VeldeBex.Logger.LogToFile("System is not EasyRewardz integrated. Skipping EasyRewardz CRM.");
                            else if (!_invoice.Customer.HasValue)
                                VeldeBex.Logger.LogToFile("System is EasyRewardz integrated but Customer is not tagged. Skipping EasyRewardz CRM.");

                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions outside the inner try, such as from resolving the integrator
                        // or loading its settings, end up here as a warning. The bill stays saved.
                        errorToShow = "This invoice has been saved successfully but there was an error for EASYREWARDZ Integration due to the following error. You are requested to logout and login once more to prevent further occurence of this error.\n\n" + ex.Message;
                        VeldeBex.Logger.LogToFile("Error Occured :" + errorToShow);
                        VeldeBex.Logger.LogError(ex);
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                 errorToShow,
                                                 MessageBoxIcon.Warning
                                             );


                    }

                }
                else
                {
                    VeldeBex.Logger.LogToFile("Third party loyalty is not integrated.");
                }

                #endregion

                #region Nova CRM Integration

                try
                {
                    _performanceTrace.TraceEvent(
                         TraceEventType.Verbose,
                         0,
                         "{0}",
                         TraceFormatter.Format(this, "Begin Nova integration calls"));
                    #region Nova CRM Integration
                    // The NOVACRMIntegrated setting is read as a bool. When it is true, the user
                    // is asked with No as the default button, and only Yes starts the transaction
                    // with the bill number and net payable captured after the save. Errors here
                    // are logged and traced without a dialog.
                    if (VeldeBex.AppContext.GetSetting<bool>("NOVACRMIntegrated"))
                    {
                        if (WindowsHelper.ShowMessage
                                (
                                    "About to create NOVA Commnunication. Do you want to continue?",
                                    MessageBoxIcon.Question,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxDefaultButton.Button2
                                ) == DialogResult.Yes
                            )
                            _terminal.StartNovaTransaction(billNo, netPayable);
                    }
                    #endregion

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }
                catch (Exception ex)
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        TraceFormatter.Format(this, "Handle error while Nova integration calls: {0}"),
                        ex.Message);
                    VeldeBex.Logger.LogError(ex);

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }
                #endregion
                #region CapillaryIntegration

                // This hook runs only when CapillaryCRMIntegrated is true and no debugger is
                // attached. It writes the bill as XML to the path in CapillaryXmlPath and then
                // runs the executable at CapillaryExeFilePath.
                if (VeldeBex.AppContext.GetSetting<bool>("CapillaryCRMIntegrated"))
                {
                    // Skip for debug purpose
                    if (!Debugger.IsAttached)
                    {
                        _performanceTrace.TraceEvent(
                            TraceEventType.Verbose,
                            0,
                            "{0}",
                            TraceFormatter.Format(this, "Begin capillary integration calls"));

                        try
                        {
                            VeldeBex.Logger.LogToFile("Getting capillary integration files.");
                            string _capxmlpath = VeldeBex.AppContext.GetSetting<string>("CapillaryXmlPath");
                            string _capexepath = VeldeBex.AppContext.GetSetting<string>("CapillaryExeFilePath");

                            //Cleanup
                            if (File.Exists(_capxmlpath))
                                File.Delete(_capxmlpath);

                            VeldeBex.Logger.LogToFile("Building capillary integration XML...");
                            // The XML is built from the saved bill id. A result that is empty
                            // after trimming is only logged, and the executable is not started.
                            String _billXML = this.BuildCapillaryXML(_invoice.POSBillId);

                            if (string.IsNullOrEmpty(_billXML.Trim()))
                            {
                                VeldeBex.Logger.LogToFile("Capillary integration XML not build properly");
                            }
                            else
                            {
                                VeldeBex.Logger.LogToFile("Saving capillary integration XML file - '" + _capxmlpath + "'...");

                                // WriteAllText creates or overwrites the file at _capxmlpath, so
                                // the file is complete before the executable starts.
                                File.WriteAllText(_capxmlpath, _billXML);

                                VeldeBex.Logger.LogToFile("Calling capillary integration exe - '" + _capexepath + "'...");
                                //For Running Executable        
                                ProcessStartInfo _processinfo = new ProcessStartInfo();
                                // With UseShellExecute false, Process.Start runs FileName directly
                                // as a program, so the trimmed setting must point to an executable
                                // file.
                                _processinfo.CreateNoWindow = false;
                                _processinfo.UseShellExecute = false;
                                _processinfo.FileName = @_capexepath.Trim();
                                _processinfo.WindowStyle = ProcessWindowStyle.Hidden;

                                using (Process processobj = Process.Start(_processinfo))
                                {
                                    // WaitForExit holds Save here until the executable exits. The
                                    // using block then disposes the Process object.
                                    processobj.WaitForExit();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            VeldeBex.Logger.LogError(ex);
                        }
                        finally
                        {
                            // The completion line is logged whether or not an error occurred,
                            // because it sits in the finally block.
                            VeldeBex.Logger.LogToFile("Capillary integration process completed.");
                        }

                        _performanceTrace.TraceEvent(
                            TraceEventType.Verbose,
                            0,
                            "{0}",
                            TraceFormatter.Format(this, "Done"));
                    }
                }
                #endregion

                try
                {
                    // The OTP code and authorizing code fields are passed to
                    // ClearOTPValidationDetails once the integrations for the saved bill are done.
                    // A failure shows a warning.
                    _invoice.ClearOTPValidationDetails(_OTPCode, _OTPAuthorizedByCode);
                }
                catch (Exception ex)
                {
                    errorToShow = "This invoice has been saved successfully but there was an error while OTPClear due to the following error. You are requested to logout and login once more to prevent further occurence of this error.\n\n" + ex.Message;
                    VeldeBex.Logger.LogToFile("Error Occured :" + errorToShow);
                    VeldeBex.Logger.LogError(ex);
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                errorToShow,
                                                MessageBoxIcon.Warning
                                            );
                }

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin new invoice"));
              
                try
                {
                    // The presentation is unbound from the domain model before _invoice.New()
                    // starts the next bill and rebound after it, so the bindings attach to the new
                    // bill's data. A failure here is only logged, and the events below are raised
                    // anyway.
                    this.UnbindFromDomainModels();
                    
                    _invoice.New();

                    this.BindToDomainModels();
                }
                catch (Exception ex)
                {
                    VeldeBex.Logger.LogToFile("MOPPresentation.Save() - Error while performing repetative add...");
                    VeldeBex.Logger.LogError(ex);
                }

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Done"));

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin OndeliverySlipRemoved"));

                // OnDeliverySlipRemoved, OnBillCleared and OnDataBindingChanged are raised outside
                // any try, in this order. An exception from one of them propagates out of Save.
                OnDeliverySlipRemoved(this, new GlobalEventArgs(EventArgs.Empty));

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Done"));

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin OnBillCleared"));

                OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Done"));

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Begin OnDataBindingChanged"));

                base.OnDataBindingChanged();

                _performanceTrace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "{0}",
                    TraceFormatter.Format(this, "Done"));

                #region Region Code
                try
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Begin remove viewparts from Taskpad"));

                    // Every view in the TaskPad region is removed except those registered as
                    // "TaskPad", "TaskPadForDS" and "TaskPadForCC", which stay for the next bill.
                    List<ViewPart> allViews = RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).GetAllViews();
                    foreach (ViewPart _viewPart in allViews)
                    {
                        if (_viewPart.RegisteredName != "TaskPad" && _viewPart.RegisteredName != "TaskPadForDS" && _viewPart.RegisteredName != "TaskPadForCC")
                            RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).RemoveView(_viewPart.RegisteredName);
                    }

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }
                catch (Exception ex)
                {
                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Handle error while removing viewparts from Taskpad"));
                    VeldeBex.Logger.LogToFile("MOPPresentation.Save() - Error while removing region...");
                    VeldeBex.Logger.LogError(ex);

                    _performanceTrace.TraceEvent(
                        TraceEventType.Verbose,
                        0,
                        "{0}",
                        TraceFormatter.Format(this, "Done"));
                }

                #endregion
                try
                {
                    // The cash drawer limit check runs only when the CashDrawerLimitPOSBill policy
                    // returns a non-null value. That value is read again, converted to a nullable
                    // decimal and passed to cashBalanceLimitCrossed.
                    if (VeldeBex.Security.Business.PolicySettingReader.Read("CashDrawerLimitPOSBill") != null)
                    {
                        decimal? CashDrawerLimitPOSBillPolicy = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(VeldeBex.Security.Business.PolicySettingReader.Read("CashDrawerLimitPOSBill"));
                        if (_invoice.cashBalanceLimitCrossed(CashDrawerLimitPOSBillPolicy))
                        {
                            // When the limit is crossed, the user may start a payment drop now.
                            // Yes opens it only if CanCreatePayDrop allows it, and otherwise shows
                            // the error text it returns. No continues without a payment drop.
                            if (WindowsHelper.ShowMessage
                                        ("Cash balance in your drawer is exceeding the limit specified as per the policy setting. You need to do payment drop in order to proceed. " + Environment.NewLine + "Do you want to do payment drop transaction now?", MessageBoxIcon.Question, MessageBoxButtons.YesNo)
                                        == DialogResult.Yes)
                            {

                                string ErrorString = string.Empty;
                                if (_invoice.CanCreatePayDrop(out ErrorString))
                                {
                                   
                                    OpenPayDrop();
                                }
                                else
                                {
                                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ErrorString, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                    errorToShow = "This invoice has been saved successfully but there was an error while calculationg cash balance due the following error. You are requested to logout and login once more to prevent further occurence of this error.\n\n" + ex.Message;
                    VeldeBex.Logger.LogToFile("Error Occured :" + errorToShow);
                    VeldeBex.Logger.LogError(ex);
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(
                                                errorToShow,
                                                MessageBoxIcon.Warning
                                            );
                }
            }

            // Returns true for a saved bill even when post-save steps reported errors. Returns
            // false when a gate stopped Save, the save call threw anything other than an
            // AfterSaveException, or the AfterSaveException carried GVRESETLOCK.
            return isSaved;
        }
    }
}
