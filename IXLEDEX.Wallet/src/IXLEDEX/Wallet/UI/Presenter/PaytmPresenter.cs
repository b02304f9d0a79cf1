/*
 * Runs a Paytm wallet withdrawal from a WinForms control, using a mobile number and a code the
 * customer types in. The constructor reads the merchant key, guid, POS id and two endpoint URLs
 * from the wallet config and wires the buttons. BtnWithdraw_Click calls WithdrawMoney, which POSTs
 * a checksummed JSON request and treats a status of SUCCESS as payment. After any withdraw
 * attempt, the status button is enabled, and CheckStatus queries the same order id so a payment
 * can still be accepted from Paytm's record. Success on either path fills DebitOutput, sets
 * IsPaymentSuccessful and closes the form.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.Wallet.UI.View;
using System.Net;
using VeldeBex;
using paytm;
using System.IO;
using System.Collections.Generic;

namespace IXLEDEX.Wallet.UI.Presenter
{
    /// <summary>
    /// Owns an xctlPaytm view, registered with the base presenter and kept as a typed reference for
    /// wiring and field access.
    /// </summary>
    public class PaytmPresenter : PresenterBase
    {
        xctlPaytm _ui;
        private IWalletManager _walletManager;
        private decimal _amount;
        private string _mobileNo;
        private string _mopShortCode;
        private string _mId;
        private string _merchantKey;
        private string _merchantguid;
        private string _POSID;
        private string _debitResponse;
        private string _merchantName;
        private string _status;
        private string _orderId;
        private string _comment;
        private string _refundResponse;
        private string _withdrawURL;
        private string _checkStatusURL;
        Dictionary<string, string> _walletConfig;
        string _otp;
        /// <summary>
        /// Filled by whichever of WithdrawMoney or CheckStatus reports success, with the keys MOB,
        /// OTP, REFNO and RESPONSE; exposed as DebitOutput.
        /// </summary>
        Dictionary<string, string> _dicWLTDebitResponse;
        private bool _isPaymentSuccessful;

        /// <summary>
        /// GUID is the merchant order id in the withdraw body and also the id CheckStatus looks up,
        /// so both requests refer to the same transaction. Missing config keys leave their fields
        /// null. There is no step that requests a code; the customer types it straight into txtOTP.
        /// </summary>
        public PaytmPresenter(decimal amount, string mobileNumber, string GUID, Dictionary<string, string> walletConfig)
        {
            base.UI = new xctlPaytm();
            _ui = (xctlPaytm)this.UI;

            _amount = amount;
            _mobileNo = mobileNumber;
            _walletConfig = walletConfig;
            walletConfig.TryGetValue("MID", out  _mId);
            walletConfig.TryGetValue("MERCHANT_KEY", out _merchantKey);
            walletConfig.TryGetValue("MERCHANT_GUID", out _merchantguid);
            walletConfig.TryGetValue("POSID", out _POSID);

            walletConfig.TryGetValue("WITHDRAWURL", out _withdrawURL);
            walletConfig.TryGetValue("CHECKSTATUSURL", out _checkStatusURL);
            
            _status = string.Empty;
            _orderId = GUID;
            _comment = "Test";
            _debitResponse = string.Empty;
            _refundResponse = string.Empty;
            _dicWLTDebitResponse = new Dictionary<string, string>();
            _isPaymentSuccessful = false;

            this._ui.btnWithdraw.Click += new EventHandler(BtnWithdraw_Click);
            this._ui.btnCancel.Click += new EventHandler(BtnCancel_Click);
            this._ui.btnChkStatus.Click += new EventHandler(BtnChkStatus_Click1);
            // Stays disabled until a withdraw is attempted, because the status lookup asks about
            // the order id that the withdraw sends.
            this._ui.btnChkStatus.Enabled = false;
            this._ui.lblAmount.Text = _amount.ToString();
            this._ui.xctlMobileNumber.Text = _mobileNo;
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            this._ui.xctlMobileNumber.Focus();
            this._ui.xctlMobileNumber.KeyDown += new KeyEventHandler(TxtMobilenumber_KeyDown);
            this._ui.txtOTP.KeyDown += new KeyEventHandler(TxtOTP_KeyDown);
        }

        public string DebitResponse
        {
            get { return _debitResponse; }
            set { _debitResponse = value; }
        }
        /// <summary>
        /// Holds MOB, OTP, REFNO and RESPONSE after a withdraw or status check reports success, and
        /// is empty otherwise.
        /// </summary>
        public Dictionary<string, string> DebitOutput
        {
            get { return _dicWLTDebitResponse; }
            set { _dicWLTDebitResponse = value; }
        }
        /// <summary>
        /// Is payment successful flag
        /// </summary>
        public bool IsPaymentSuccessful
        {
            get { return _isPaymentSuccessful; }
            set { _isPaymentSuccessful = value; }
        }

        #region Events
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The form closes as Cancel on success too, so callers must read
                // IsPaymentSuccessful rather than the dialog result.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Requires a non-empty mobile number and code, then treats status 1 from WithdrawMoney as
        /// success. Status 0 means Paytm answered without SUCCESS, and the raw reply body is shown.
        /// Status -1 means an exception, and its message is shown.
        /// </summary>
        private void BtnWithdraw_Click(object sender, EventArgs e)
        {
            try
            {
                int responseCode;
                string responseMessage = string.Empty;
                string TableOperationPK;
                if (string.IsNullOrEmpty(this._ui.xctlMobileNumber.Text))
                {
                    WindowsHelper.ShowMessage("Please provide mobile number.", MessageBoxIcon.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(this._ui.txtOTP.Text))
                {
                    WindowsHelper.ShowMessage("Please provide code.", MessageBoxIcon.Hand);
                    return;
                }
                WithdrawMoney(out responseCode, out responseMessage);
                if (responseCode != 1)  // Transaction failed. Show the error message.
                {
                    WindowsHelper.ShowMessage("Withdraw money failed. Error message received from PayTM: \n\n" + responseMessage, MessageBoxIcon.Hand);
                }
                else
                {
                    _isPaymentSuccessful = true;
                    this._ui.btnCancel.PerformClick();
                }
                // Reached on failure as well, so after any completed attempt the user can fall
                // back to the status check.
                this._ui.btnChkStatus.Enabled = true;
            }
            catch (Exception er)
            {
                throw new Exception(er.Message);
            }
        }
        #endregion

        #region Wallet Relates Methods and Events
        /// <summary>
        /// Reports 1 for a SUCCESS status, 0 when Paytm answered with anything else, and -1 on any
        /// exception; statusDescription holds the raw reply or the exception message. The JSON
        /// building runs before the try, so a failure there escapes to BtnWithdraw_Click instead of
        /// returning -1.
        /// </summary>
        private void WithdrawMoney(out int statusCode, out string statusDescription)
        {
            // Enabled before the network call, so the status check is available even if the
            // request throws.
            this._ui.btnChkStatus.Enabled = true;
            Dictionary<string, string> dictBody = new Dictionary<string, string>();
            Dictionary<string, string> dictRequest = new Dictionary<string, string>();

            statusDescription = string.Empty;
            statusCode = 0;

            // Convert.ToString formats the decimal with the current culture; for example, 100.50m
            // becomes "100.50" where the decimal separator is a point.
            dictBody.Add("totalAmount", Convert.ToString(_amount));
            dictBody.Add("currencyCode", "INR");
            dictBody.Add("merchantGuid", _merchantguid);
            dictBody.Add("merchantOrderId", _orderId);
            dictBody.Add("industryType", "Retail");
            dictBody.Add("posId", _POSID);
            dictBody.Add("comment", "Test");
            System.Web.Script.Serialization.JavaScriptSerializer serializer =
                      new System.Web.Script.Serialization.JavaScriptSerializer();
            string json1 = serializer.Serialize(dictBody);

            dictRequest.Add("request", json1);
            dictRequest.Add("platformName", "PayTM");
            dictRequest.Add("ipAddress", "0.0.0.0");
            dictRequest.Add("operationType", "WITHDRAW_MONEY");
            dictRequest.Add("channel", "POS");
            dictRequest.Add("version", "1.0");

            System.Web.Script.Serialization.JavaScriptSerializer serialize =
                     new System.Web.Script.Serialization.JavaScriptSerializer();
            string jsonRequest = serialize.Serialize(dictRequest);
            // Double serialization leaves request as an escaped string, like
            // {"request":"{\"totalAmount\":\"100\",...}","platformName":...}. Removing every
            // backslash and the quotes around the inner braces gives a nested object:
            // {"request":{"totalAmount":"100",...},"platformName":...}. The last replacement
            // covers the case where request is the final member. This relies on no value
            // containing a backslash or the matched quote-brace sequences, since every backslash
            // in the text is removed.
            jsonRequest = jsonRequest.Replace("\\", "").Replace(@":""{", @":{").Replace(@"}"",", @"},").Replace(@"}""}", @"}}");

            try
            {
                // The checksum is taken over the exact JSON text sent as the body, so it must be
                // computed after the rewriting above.
                string checksum_hash = CheckSum.generateCheckSumByJson(_merchantKey, jsonRequest);

                Trace("Initiating paytm wallet for withdraw money.");

                // Called the API.
                string endPoint = _withdrawURL;
                HttpWebRequest handshakeRequest = (HttpWebRequest)WebRequest.Create(endPoint);
                handshakeRequest.Method = "POST";
                handshakeRequest.ContentType = "application/json";
                // Phone and code travel as headers, outside the checksummed body. The mid header
                // carries the MERCHANT_GUID value.
                handshakeRequest.Headers.Add("phone", this._ui.xctlMobileNumber.Text.Trim());
                handshakeRequest.Headers.Add("otp", this._ui.txtOTP.Text.Trim());
                handshakeRequest.Headers.Add("checksumhash", checksum_hash);
                handshakeRequest.Headers.Add("mid", _merchantguid);
                // ContentLength counts characters, and StreamWriter writes UTF-8, so the byte
                // count matches only while the JSON stays ASCII.
                handshakeRequest.ContentLength = jsonRequest.Length;

                // Disposing the writer closes the request stream, which completes the body before
                // GetResponse is called.
                using (StreamWriter streamWriter = new StreamWriter(handshakeRequest.GetRequestStream()))
                {
                    streamWriter.Write(jsonRequest);
                }

                string responseLine = string.Empty;
                using (var reader = new StreamReader(handshakeRequest.GetResponse().GetResponseStream()))
                {
                    responseLine = reader.ReadToEnd();
                    // The raw reply is kept as the description so that a non-SUCCESS answer can be
                    // shown to the user verbatim.
                    statusDescription = responseLine;

                    Trace("paytm wallet communication done.");

                    System.Web.Script.Serialization.JavaScriptSerializer jsSerializer =
                        new System.Web.Script.Serialization.JavaScriptSerializer();
                    Dictionary<object, object> dictValues =
                        jsSerializer.Deserialize<Dictionary<object, object>>(responseLine);

                    object propValue = null;
                    object responseValue = null;

                    dictValues.TryGetValue("status", out propValue);

                    // Only the exact string SUCCESS counts; any other status leaves statusCode at
                    // its initial 0.
                    if (Convert.ToString(propValue) == "SUCCESS")
                    {
                        dictValues.TryGetValue("response", out responseValue);

                        // JavaScriptSerializer turns nested JSON objects into Dictionary<string,
                        // object>. If the response member is missing, this is null, the next call
                        // throws, and the catch returns -1.
                        Dictionary<string, object> dictResposne = (Dictionary<string, object>)responseValue;
                        dictResposne.TryGetValue("walletSystemTxnId", out propValue);
                        string walletSystemTxnId = Convert.ToString(propValue);

                        statusCode = 1;

                        // These keys must not exist yet, because Add throws on a duplicate key and
                        // the catch would then report -1.
                        _dicWLTDebitResponse.Add("MOB", this._ui.xctlMobileNumber.Text);
                        _dicWLTDebitResponse.Add("OTP", this._ui.txtOTP.Text);
                        _dicWLTDebitResponse.Add("REFNO", walletSystemTxnId);
                        _dicWLTDebitResponse.Add("RESPONSE", statusDescription);
                    }
                }
            }
            catch (Exception ex)
            {
                statusCode = -1;
                statusDescription = ex.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("PAYTM PAYMENT FAILED. REASON: " + Environment.NewLine + ex.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
            }
        }

        #endregion

        #region Wallet Relates Methods and Events
        /// <summary>
        /// A success from CheckStatus is accepted as payment just like a successful withdraw: the
        /// flag is set and the form closes. A failure leaves the form open so the user can check
        /// again or cancel.
        /// </summary>
        private void BtnChkStatus_Click1(object sender, EventArgs e)
        {
            try
            {
                string responseMessage = string.Empty;
                bool ischeckstatussuccess=false;
                CheckStatus(out ischeckstatussuccess, out responseMessage);
                if (!ischeckstatussuccess)  // Transaction failed. Show the error message.
                {
                    WindowsHelper.ShowMessage("The transaction was not successful." , MessageBoxIcon.Hand);
                }
                else
                {
                    WindowsHelper.ShowMessage("The transaction was successful at PayTM portal: \n\n Going to accept this transaction:" + responseMessage, MessageBoxIcon.Hand);
                    _isPaymentSuccessful = true;
                    this._ui.btnCancel.PerformClick();  
                }
            }
            catch (Exception er)
            {
                throw new Exception(er.Message);
            }
        }

        /// <summary>
        /// Asks Paytm for the withdraw transaction whose merchant order id is _orderId, and reports
        /// success when the first entry of txnList has the message SUCCESS. responseMessage holds
        /// that message text or an exception message, not the raw reply.
        /// </summary>
        private void CheckStatus(out bool isTransactionSuccessful, out string responseMessage)
        {
            Dictionary<string, string> dictBody = new Dictionary<string, string>();
            Dictionary<string, string> dictRequest = new Dictionary<string, string>();

            isTransactionSuccessful = false;
            responseMessage = string.Empty;

            dictBody.Add("requestType", "merchantTxnId");
            dictBody.Add("txnType", "withdraw");
            // The lookup key is the same GUID that WithdrawMoney sent as merchantOrderId.
            dictBody.Add("txnId", _orderId);

            System.Web.Script.Serialization.JavaScriptSerializer serializer =
                      new System.Web.Script.Serialization.JavaScriptSerializer();
            string json1 = serializer.Serialize(dictBody);

            dictRequest.Add("request", json1);
            dictRequest.Add("platformName", "PayTM");
            dictRequest.Add("ipAddress", "0.0.0.0");
            dictRequest.Add("operationType", "CHECK_TXN_STATUS");
            dictRequest.Add("channel", "POS");
            dictRequest.Add("version", "1.0");

            System.Web.Script.Serialization.JavaScriptSerializer serialize =
                     new System.Web.Script.Serialization.JavaScriptSerializer();
            string jsonRequest = serialize.Serialize(dictRequest);
            // Same string-to-object rewriting as in WithdrawMoney; the checksum below is computed
            // over the rewritten text.
            jsonRequest = jsonRequest.Replace("\\", "").Replace(@":""{", @":{").Replace(@"}"",", @"},").Replace(@"}""}", @"}}");

            try
            {
                string checksum_hash = CheckSum.generateCheckSumByJson(_merchantKey, jsonRequest);

                Trace("Initiating paytm wallet for withdraw money.");

                // Called the API.
                string endPoint = _checkStatusURL;
                HttpWebRequest handshakeRequest = (HttpWebRequest)WebRequest.Create(endPoint);
                handshakeRequest.Method = "POST";
                handshakeRequest.ContentType = "application/json";
                // No phone or code headers are sent here; the lookup is identified only by the
                // order id in the body.
                handshakeRequest.Headers.Add("checksumhash", checksum_hash);
                handshakeRequest.Headers.Add("mid", _merchantguid);
                handshakeRequest.ContentLength = jsonRequest.Length;

                using (StreamWriter streamWriter = new StreamWriter(handshakeRequest.GetRequestStream()))
                {
                    streamWriter.Write(jsonRequest);
                }

                string responseLine = string.Empty;
                using (var reader = new StreamReader(handshakeRequest.GetResponse().GetResponseStream()))
                {
                    responseLine = reader.ReadToEnd();

                    Trace("paytm wallet communication done.");

                    System.Web.Script.Serialization.JavaScriptSerializer jsSerializer =
                        new System.Web.Script.Serialization.JavaScriptSerializer();
                    Dictionary<object, object> dictValues =
                        jsSerializer.Deserialize<Dictionary<object, object>>(responseLine);

                    object txnListValue;
                    dictValues.TryGetValue("txnList", out txnListValue);

                    // A missing txnList member, or one that cannot be cast to an array, makes this
                    // line throw; an empty list throws on the index below. Either way the check
                    // ends as not successful.
                    object[] txnListObject = (object[])txnListValue;

                    object messageValue;

                    // Only the first transaction in the list is examined.
                    Dictionary<string, object> dictResponseMessage =
                       (Dictionary<string, object>)txnListObject[0] as Dictionary<string, object>;
                    dictResponseMessage.TryGetValue("message", out messageValue);

                    if (Convert.ToString(messageValue) == "SUCCESS")
                    {
                        isTransactionSuccessful = true;
                        responseMessage = Convert.ToString(messageValue);

                        object walletSystemTxnId = string.Empty;
                        dictResponseMessage.TryGetValue("txnGuid", out walletSystemTxnId);
                        // MOB and OTP come from the current text boxes, and REFNO from the
                        // transaction's txnGuid. Add throws if these keys already exist, and the
                        // catch then reports the check as unsuccessful.
                        _dicWLTDebitResponse.Add("MOB", this._ui.xctlMobileNumber.Text);
                        _dicWLTDebitResponse.Add("OTP", this._ui.txtOTP.Text);
                        _dicWLTDebitResponse.Add("REFNO", VeldeBex.DBValueToCLRConverter.ToString(walletSystemTxnId, ""));
                        _dicWLTDebitResponse.Add("RESPONSE", VeldeBex.DBValueToCLRConverter.ToString(messageValue, ""));
                    }
                    else
                    {
                        isTransactionSuccessful = false;
                        responseMessage = Convert.ToString(messageValue);

                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("PAYTM PAYMENT FAILED. REASON: " + Environment.NewLine + Convert.ToString(messageValue));
                        Trace("------------------------------------------------------------------------------------------------- ");
                    }
                }
            }
            catch (Exception ex)
            {
                // Network, parsing and cast failures all land here, and the user only sees the
                // generic "not successful" message.
                isTransactionSuccessful = false;
                responseMessage = ex.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("PAYTM PAYMENT FAILED. REASON: " + Environment.NewLine + ex.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
            }
        }
        #endregion

        /// <summary>
        /// Every trace line carries the WALLET TRACE tag and a timestamp in the application's short
        /// date-time format.
        /// </summary>
        private void Trace(string text)
        {
            Logger.LogToFile("WALLET TRACE " + DateTime.Now.ToString(VeldeBex.AppContext.ShortDateTimeFormat) + ": " + text);
        }

        /// <summary>
        /// Turns Enter into a Tab keystroke so focus moves to the next control in tab order.
        /// </summary>
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// The same Enter-to-Tab behaviour, attached directly to the mobile number box.
        /// </summary>
        private void TxtMobilenumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        private void TxtOTP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }

    }
}
