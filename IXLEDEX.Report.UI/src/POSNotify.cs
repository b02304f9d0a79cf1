/*
 * Sends an SMS notification for a point-of-sale bill after a report is produced. The static
 * constructor loads the tasks for event 'PBSAVE' once and records whether any exist. Notify maps
 * the report module to an event and checks that flag, then SendNotificationSMS regenerates the
 * bill PDF and GenerateSMS runs each task's query to get message text and recipients. Text
 * containing '#attachment#' goes through SendSMSViaEmail2SMS, which mails the PDF to number@domain
 * addresses; other text goes through SendSMSViaAPI to the SMS gateway. State lives in static
 * fields that each Notify call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.IO;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;

using NPOS.Types;
using NPOS.Types.Terminal;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using IXLEDEX.SharedBusiness.Business;
using VeldeBex.Windows.Forms;
using IXLEDEX.Common;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI
{
    public static class POSNotify
    {
        /// <summary>
        /// Task rows loaded once by the static constructor; the SmsQuery column of each row is the
        /// query that GenerateSMS runs.
        /// </summary>
        private static DataTable _dtPOSTasks = null;
        private static SharedDataAccess _DAL = null;
        /// <summary>
        /// Per-call values set by Notify and read by the send methods; SendNotificationSMS
        /// overwrites _pdfPath with the path that Export hands back.
        /// </summary>
        private static string _pdfPath = "";
        private static int _posBillId = 0;
        private static string _eventName = "";
        private static TerminalInfo _currentTerminal = null;
        private static string _moduleName = "";
        /// <summary>
        /// Maps a report module name to whether SMS tasks exist; only 'POSInvoiceReport' is ever
        /// added, so every other name reads as not configured.
        /// </summary>
        private static Dictionary<string, bool> _smsConfigurations = new Dictionary<string, bool>();
        /// <summary>
        /// Result returned by Notify; reset at the start of each call and set to true by either
        /// send path once a message goes out.
        /// </summary>
        private static bool _isSuccessful = false;

        /// <summary>
        /// Runs once, before the class is first used, so the task list and the configured flag
        /// reflect the database at that moment; tasks added later are not picked up while the
        /// process keeps running.
        /// </summary>
        static POSNotify()
        {
            _DAL = new SharedDataAccess();
            _currentTerminal = (TerminalInfo)TerminalInfo.Get(Environment.MachineName);

            _smsConfigurations = new Dictionary<string, bool>();

            Logger.LogToFile("Check if any SMS POS task available against event - 'PBSAVE'...");
            _dtPOSTasks = new DataTable();
            _dtPOSTasks = _DAL.GetPOSSMSTasks("PBSAVE");

            // True when at least one PBSAVE task row was returned.
            _smsConfigurations.Add("POSInvoiceReport", _dtPOSTasks.Rows.Count > 0);
            Logger.LogToFile(string.Format("{0} nos. of task(s) found against event - 'PBSAVE'", _dtPOSTasks.Rows.Count));
        }
        public static bool IsSMSConfigured(string reportModuleName)
        {
            // Example: 'POSOrderReport' has no key, so this returns false and Notify logs that SMS
            // is not configured.
            if (!_smsConfigurations.Keys.Contains(reportModuleName))
                return false;
            else
                return _smsConfigurations[reportModuleName];
        }
        /// <summary>
        /// id is the POS bill id used in the task queries and in the PDF name; exceptions raised
        /// here are logged rather than rethrown, and the caller only gets the success flag.
        /// </summary>
        public static bool Notify(int id, string reportModuleName, string pdfPath = "")
        {
            try
            {
                _isSuccessful = false;
                _pdfPath = pdfPath;
                _posBillId = id;
                _moduleName = reportModuleName;

                // Only these two module names map to an event.
                if (reportModuleName == "POSInvoiceReport")
                    _eventName = "PBSAVE";
                else if (reportModuleName == "POSOrderReport")
                    _eventName = "XXXXXXX";

                if (string.IsNullOrEmpty(_eventName))
                    throw new BLLException(string.Format("No event has been mapped against the module {0}", reportModuleName));

                if (IsSMSConfigured(reportModuleName))
                {
                    Logger.LogToFile(string.Format("SMS is configured for {0}, start sending message...", reportModuleName));
                    SendNotificationSMS();
                }
                else
                {
                    Logger.LogToFile("SMS is not configured. Can not proceed to send SMS.");
                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile(ex.Message);
            }

            return _isSuccessful;
        }
        private static void SendNotificationMail()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                Logger.LogToFile(ex.Message);
            }
        }
        private static void SendNotificationSMS()
        {
            // Errors during export or sending are caught and logged here and never reach Notify,
            // which then returns whatever _isSuccessful holds.
            try
            {
                //Delete previews generated attachment
                if (File.Exists(_pdfPath))
                {
                    File.Delete(_pdfPath);
                }

                // Because any existing file was just deleted, this condition holds on every call,
                // so Export always produces a fresh PDF and writes its path back into _pdfPath.
                if (string.IsNullOrEmpty(_pdfPath) || !File.Exists(_pdfPath))
                {
                    Logger.LogToFile("PDF attachment not found. Generating attachment...");

                    TerminalPrintManager.Export(_posBillId,
                        _currentTerminal,
                        true,
                        out _pdfPath,
                        _moduleName);

                    Logger.LogToFile(string.Format("Attachment generated at {0}.", _pdfPath));
                }

                GenerateSMS();
            }
            catch (System.Exception ex)
            {
                Logger.LogToFile(ex.Message);
            }
        }

        private static void GenerateSMS()
        {
            DataTable dtSMSTextAndRecipient = new DataTable();
            string query = string.Empty;
            string text = string.Empty;
            string mobileNos = string.Empty;
            string emailto = string.Empty;

            // Every loaded task is run in turn, so one bill can produce several messages; tasks
            // with an empty SmsQuery are skipped.
            foreach (DataRow dr in _dtPOSTasks.Rows)
            {
                query = DBValueToCLRConverter.ToString(dr["SmsQuery"], string.Empty);

                if (!string.IsNullOrEmpty(query))
                {
                    dtSMSTextAndRecipient.Clear();

                    // Example: a query ending 'WHERE BillId=<POSBILLID>' with bill 42 becomes
                    // 'WHERE BillId= 42 '; the padding spaces keep the number apart from
                    // neighbouring text.
                    if (_moduleName == "POSInvoiceReport")
                    {
                        //To pass the param PosBillId in the SqlQuery(SmsQuery) from 'event POS_TASK' table
                        query = query.Replace("<POSBILLID>", " " + _posBillId.ToString() + " ");
                    }

                    Logger.LogToFile("Executing query for SMS Text and Recipients information...");

                    dtSMSTextAndRecipient = _DAL.GetPOSSMSTextAndRecipients(query);

                    // Only the first returned row is used; its Recipients value is a
                    // comma-separated list of numbers.
                    if (dtSMSTextAndRecipient.Rows.Count > 0)
                    {
                        //SMSTEXT
                        text = DBValueToCLRConverter.ToString(dtSMSTextAndRecipient.Rows[0]["SMSTEXT"], string.Empty);

                        //RECIPIENTS
                        mobileNos = DBValueToCLRConverter.ToString(dtSMSTextAndRecipient.Rows[0]["Recipients"], string.Empty).Trim();

                        // The '#attachment#' marker in the text selects the email route that
                        // carries the PDF; any other text goes to the gateway API.
                        if (text.Contains("#attachment#"))
                        {
                            SendSMSViaEmail2SMS(mobileNos, text);
                        }
                        else
                        {
                            SendSMSViaAPI(mobileNos, text);
                        }
                    }
                    else
                    {
                        Logger.LogToFile("No SMS Text or Recipients found. Please contact with the administrator.");
                        Logger.LogToFile("Query fired to retrieve SMS Text & Recipients: " + query);
                    }
                }
            }
        }

        /// <summary>
        /// Each guard returns without setting _isSuccessful, so a skipped send leaves Notify
        /// returning false.
        /// </summary>
        private static void SendSMSViaAPI(string mobileNumbers, string text)
        {
            string logText = string.Empty;

            if (string.IsNullOrEmpty(mobileNumbers))
            {
                Logger.LogToFile("SMSAPI NOT SENT: Recipient is not defined. Can not proceed.");
                return;
            }

            if (string.IsNullOrEmpty(text))
            {
                Logger.LogToFile("SMSAPI NOT SENT: Message body is not defined. Can not proceed.");
                return;
            }

            if (!AppContext.HasSettings<SMSGatewaySettings>("SMSGatewaySettings"))
            {
                Logger.LogToFile("SMSAPI NOT SENT: SMS gateway is not configured here. Can not proceed.");
                return;
            }

            foreach (string mobileNo in mobileNumbers.Split(new char[] { ',' }))
            {
                if (mobileNo.Contains("-"))
                {

                }
                else
                {
                    if (mobileNo.Trim().Length < 10)
                    {
                        Logger.LogToFile(string.Format("SMSAPI NOT SENT: {0} mobileno is not valid . Can not Proceed.", mobileNo));
                        continue;
                    }
                }
            }

            Logger.LogToFile(string.Format("Sending SMS '{0}' to the recipients '{1}'.", text, mobileNumbers));

            // The whole comma-split recipient list is passed along with the SMSGatewaySettings
            // values, and the text returned by Send is logged at the end.
            logText = SMSSender.Send(text,
                mobileNumbers.Split(','),
                AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").URL,
                AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").UserName,
                AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Password,
                AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Port,
                DBValueToCLRConverter.ToString(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty),
                DBValueToCLRConverter.ToInt(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, 0),
                DBValueToCLRConverter.ToInt(AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode, 0),
                160,
                10);

            
            // Set as soon as Send returns without throwing.
            _isSuccessful = true;

            Logger.LogToFile("SMS sent successfully.");

            // Removes the bill PDF saved in the temp folder under the fixed name
            // POSInvoice_<billId>.pdf, for example POSInvoice_42.pdf.
            string pdfAttch = Path.Combine(Path.GetTempPath(), "POSInvoice_" + _posBillId + ".pdf");
            if(File.Exists(pdfAttch))
            {
                File.Delete(pdfAttch);
                Logger.LogToFile("PDF file has been deleted successfully.");
            }

            Logger.LogToFile(logText);
        }

        /// <summary>
        /// Mails the bill PDF to each recipient number at the configured Email2SMS domain;
        /// _isSuccessful becomes true if at least one mail is sent.
        /// </summary>
        private static void SendSMSViaEmail2SMS(string mobileNumbers, string text)
        {
            if (string.IsNullOrEmpty(mobileNumbers))
            {
                Logger.LogToFile("EMAIL2SMS NOT SENT: Recipient is not defined. Can not proceed.");
                return;
            }

            if (string.IsNullOrEmpty(text))
            {
                Logger.LogToFile("EMAIL2SMS NOT SENT: Message body is not defined. Can not proceed.");
                return;
            }

            // Missing mail settings are shown to the user in a message box as well as written to
            // the log.
            if (!AppContext.HasSettings<SMTPMailerSetttings>("SMTPMailerSetttings"))
            {
                Logger.LogToFile("EMAIL2SMS NOT SENT: Mail server is not configured. SMS can not be sent.");
                WindowsHelper.ShowMessage("Mail server is not configured. SMS can not be sent.", MessageBoxIcon.Error);
                return;
            }

            string[] splitMobileNumbers = mobileNumbers.Split(new char[] { ',' });
            List<string> validMobNos = new List<string>();
            string mobNo = "";

            // Each comma-separated entry is normalised into a recipient; empty entries, such as
            // the one after a trailing comma, are skipped.
            foreach (string mobileNo in splitMobileNumbers)
            {
                mobNo = "";

                if (string.IsNullOrEmpty(mobileNo))
                {
                    Logger.LogToFile("EMAIL2SMS NOT SENT: Recipient is not defined. Can not proceed.");
                    continue;
                }

                if (mobileNo.Contains("-"))//if mobie formate is +91-9999999999 in above case split num will be '+91-9999999999'
                {
                    // Numbers with a dash are accepted without further checks: '+91-9999999999'
                    // becomes '+919999999999' and keeps its prefix.
                    mobNo = mobileNo.Replace("-", "").Trim();
                    validMobNos.Add(mobNo);
                    continue;
                }
                else//if mobie formate is 9999999999 in above case split num will be '9999999999'
                {
                    // Entries shorter than 10 characters after trimming are rejected, and the user
                    // is told which one.
                    if (mobileNo.Trim().Length < 10)
                    {
                        Logger.LogToFile(string.Format("EMAIL2SMS NOT SENT: {0} mobileno is not valid or it is not defined. Can not Proceed.", mobileNo));
                        WindowsHelper.ShowMessage(string.Format("{0} mobileno is not valid . Can not Proceed.", mobileNo), MessageBoxIcon.Error);
                        continue;
                    }
                }

                //if substring value is +919999999999 it will take '9999999999' and also Sometimes the username would not contain the mobile number from start index..
                mobNo = mobileNo.Trim().Substring(mobileNo.Trim().Length - 10);

                //check again if extracted mobile no is 10 digits or not
                if (mobNo.Trim().Length != 10)
                {
                    Logger.LogToFile("EMAIL2SMS NOT SENT: {0} mobile no is invalid. It should be exactly 10 digits. Can not proceed.");
                    continue;
                }

                validMobNos.Add(mobNo);
            }

            if (validMobNos.Count == 0)
            {
                Logger.LogToFile("EMAIL2SMS NOT SENT: No valid recipients found. Can not proceed.");
                return;
            }

            string emailToDomain = Convert.ToString(PolicySettingReader.Read("Email2SMSDomain"));

            if (string.IsNullOrEmpty(emailToDomain))
            {
                Logger.LogToFile(string.Format("EmailToSMSDomain policy is not defined. SMS can not be sent.", MessageBoxIcon.Error));
                WindowsHelper.ShowMessage(string.Format("EmailToSMSDomain policy is not defined. SMS can not be sent.", MessageBoxIcon.Error), MessageBoxIcon.Error);
                return;
            }

            emailToDomain = "@" + emailToDomain;

            // The attachment is looked up under the temp-folder name POSInvoice_<billId>.pdf, not
            // through _pdfPath.
            string pdfAttch = Path.Combine(Path.GetTempPath(), "POSInvoice_" + _posBillId + ".pdf");

            if(!File.Exists(pdfAttch))
            {
                Logger.LogToFile("EMAIL2SMS NOT SENT: No PDF attachment found. Can not proceed.");
                return;
            }

            string emailAdd = "";
           
            foreach (string mobNoNew in validMobNos)
            {
                emailAdd = mobNoNew + emailToDomain;
                // Each recipient gets a separate mail; a failed send is logged and shown, and the
                // loop moves on to the next number.
                bool isMailSent = POSMailer.SendSMS("", text, pdfAttch, emailAdd);//Send Attachment
                if (isMailSent)
                {
                    Logger.LogToFile(string.Format("Email2SMS attachment sent to {0} successfully!", mobNoNew));
                    _isSuccessful = true;
                }
                else
                {
                    Logger.LogToFile(string.Format("Email2SMS attachment could not be sent to {0}", mobNoNew));
                    WindowsHelper.ShowMessage(string.Format("Email2SMS attachment could not be sent to {0}", mobNoNew), MessageBoxIcon.Error);
                }
            }
        }
    }
}
