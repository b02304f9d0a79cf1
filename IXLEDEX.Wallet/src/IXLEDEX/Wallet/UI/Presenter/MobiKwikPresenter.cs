/*
 * Runs a Mobikwik wallet payment from a WinForms control in two steps: the user first requests a
 * one-time password, then submits it to withdraw the amount. The constructor copies endpoint URLs,
 * merchant codes and the checksum key out of the wallet config dictionary and wires the buttons.
 * BtnSendOTP_Click calls GenerateOTP and BtnWithdraw_Click calls WithdrawMoney. Each builds a
 * checksummed GET query, sends it, and pulls status fields out of the reply with regular
 * expressions, where code 0 means success. After the form closes, callers read
 * IsPaymentSuccessful, Status and DebitOutput.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.Wallet.UI.View;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using VeldeBex;
using System.Collections.Generic;
using MobiKwik;

namespace IXLEDEX.Wallet.UI.Presenter
{
    /// <summary>
    /// Owns its view: the constructor creates the xctlMobiKwik control, hands it to the base
    /// presenter, and keeps a typed reference for event wiring and field access.
    /// </summary>
    public class MobiKwikPresenter : PresenterBase
    {
        xctlMobiKwik _ui;
        private IWalletManager _walletManager;
        private decimal _amount;
        private string _mobileNo;
        private string _mopShortCode;
        private string _tokenType;
        private string _msgCodeDebit;
        private string _msgCodeOTP;
        private string _transactionTypeDebit;
        private string _transactionTypeOTP;
        private string _mId;
        private string _merchantName;
        private string _status;
        private string _orderId;
        private string _comment;
        private string _debitResponse;
        private string _refundResponse;
        private string _key;
        private string _OTPURL;
        private string _WITHDRAWURL;
        Dictionary<string, string> _walletConfig;
        string _otp;
        /// <summary>
        /// Filled only after a withdraw that returns status code 0, with the keys MOB, OTP, REFNO
        /// and RESPONSE; exposed to callers as DebitOutput.
        /// </summary>
        Dictionary<string, string> _dicWLTDebitResponse;
        private bool _isPaymentSuccessful;

        /// <summary>
        /// GUID becomes the order id that the withdraw sends and that its checksum covers, so the
        /// caller supplies the identity of this payment. walletConfig must not be null, and any
        /// missing key leaves the matching field null.
        /// </summary>
        public MobiKwikPresenter(decimal amount, string mobileNumber, string GUID, Dictionary<string, string> walletConfig)
        {
            base.UI = new xctlMobiKwik();
            _ui = (xctlMobiKwik)this.UI;

            _amount = amount;
            _mobileNo = mobileNumber;
            _walletConfig = walletConfig;
            _key = string.Empty;
            walletConfig.TryGetValue("TOKENTYPE", out _tokenType);
            walletConfig.TryGetValue("MSGCODE_DEBIT", out _msgCodeDebit);
            walletConfig.TryGetValue("MSGCODE_OTP", out _msgCodeOTP);
            walletConfig.TryGetValue("MID", out  _mId);
            walletConfig.TryGetValue("MERCHANTNAME", out _merchantName);
            walletConfig.TryGetValue("TXNTYPE_DEBIT", out _transactionTypeDebit);
            walletConfig.TryGetValue("OTPURL", out _OTPURL);
            walletConfig.TryGetValue("WITHDRAWURL", out _WITHDRAWURL);
            // TryGetValue always assigns its out argument, so if KEY is missing, this replaces the
            // string.Empty set above with null before any checksum is computed.
            walletConfig.TryGetValue("KEY", out _key);

            _status = string.Empty;
            _orderId = GUID;
            _comment = "Test";
            _debitResponse = string.Empty;
            _refundResponse = string.Empty;
            _dicWLTDebitResponse = new Dictionary<string, string>();
            _isPaymentSuccessful = false;

            // Button handlers and Enter-to-Tab key handlers are attached once here, so each click
            // runs its handler once per presenter.
            this._ui.btnSendOTP.Click += new EventHandler(BtnSendOTP_Click);
            this._ui.btnWithdraw.Click += new EventHandler(BtnWithdraw_Click);
            this._ui.btnCancel.Click += new EventHandler(BtnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            this._ui.xctlMobileNumber.KeyDown += new KeyEventHandler(XctlMobileNumber_KeyDown);
            this._ui.txtOTP.KeyDown += new KeyEventHandler(TxtOTP_KeyDown);

            // The label is filled only here, so later changes through the Amount property are not
            // shown on screen.
            this._ui.lblAmount.Text = _amount.ToString();
            this._ui.xctlMobileNumber.Text = _mobileNo;
            this._ui.xctlMobileNumber.Focus();
        }

        /// <summary>
        /// Both requests read this at send time, so a change here alters the amount that is sent
        /// and checksummed, but not the label.
        /// </summary>
        public decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// Only seeds the text box in the constructor. Both requests read xctlMobileNumber.Text, so
        /// changing this afterwards does not change what is sent.
        /// </summary>
        public string MobileNumber
        {
            get { return _mobileNo; }
            set { _mobileNo = value; }
        }

        public string TokenType
        {
            get { return _tokenType; }
            set { _tokenType = value; }
        }

        public string OTP
        {
            get { return _otp; }
            set { _otp = value; }
        }

        public string MerchantName
        {
            get { return _merchantName; }
            set { _merchantName = value; }
        }

        /// <summary>
        /// Set to Mobikwik's status description after a successful withdraw; otherwise it stays
        /// empty.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string DebitResponse
        {
            get { return _debitResponse; }
            set { _debitResponse = value; }
        }

        public string RefundResponse
        {
            get { return _refundResponse; }
            set { _refundResponse = value; }
        }

        /// <summary>
        /// Holds the MOB, OTP, REFNO and RESPONSE entries after a successful withdraw, and is empty
        /// otherwise.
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
                // The success path also closes through this handler, so the dialog result is
                // Cancel in every case, and only IsPaymentSuccessful tells the caller that money
                // moved.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Checks that both boxes hold text, then calls WithdrawMoney and treats status code 0 as
        /// success. Any other code, including the local -1000 for transport or parsing failures,
        /// shows the message and leaves the form open so the user can retry or cancel.
        /// </summary>
        private void BtnWithdraw_Click(object sender, EventArgs e)
        {
            try
            {
                int responseCode;
                string responseMessage = string.Empty;

                if(string.IsNullOrEmpty(this._ui.xctlMobileNumber.Text))
                {
                    WindowsHelper.ShowMessage("Please provide mobile number.", MessageBoxIcon.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(this._ui.txtOTP.Text))
                {
                    WindowsHelper.ShowMessage("Please provide OTP.", MessageBoxIcon.Hand);
                    return;
                }
                WithdrawMoney(out responseCode, out responseMessage);
                if (responseCode != 0)  // Transaction failed. Show the error message.
                {
                    WindowsHelper.ShowMessage("Withdraw money failed. Error message received from Mobikwik: \n\n" + responseMessage, MessageBoxIcon.Hand);
                }
                else
                {
                    IsPaymentSuccessful = true;
                    Status = responseMessage;
                    // Status is set before the form closes, so it is readable by the caller once
                    // the dialog returns.
                    this._ui.btnCancel.PerformClick();
                }
            }
            catch (Exception er)
            {
                throw new Exception(er.Message);
            }
        }

        /// <summary>
        /// Reports the OTP request result in a message box and changes no presenter state, so the
        /// user can press it again to request another password.
        /// </summary>
        private void BtnSendOTP_Click(object sender, EventArgs e)
        {
            try
            {
                int responseCode;
                string responseMessage = string.Empty;
                GenerateOTP(out responseCode, out responseMessage);
                if (responseCode != 0)  // OTP generation failed. Show the error message.
                {
                    WindowsHelper.ShowMessage(responseMessage + ".OTP generation failed.", MessageBoxIcon.Hand);
                }
                else
                {
                    WindowsHelper.ShowMessage(responseMessage, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception er)
            {
                throw new Exception(er.Message);
            }
        } 
        #endregion

        #region Wallet Relates Methods and Events
        /// <summary>
        /// Returns Mobikwik's statuscode and statusdescription through the out parameters. It uses
        /// -1000 locally when the reply status is not 200 or when any exception occurs, with the
        /// description holding a fixed text or the exception message.
        /// </summary>
        private void WithdrawMoney(out int statusCode, out string statusDescription)
        {
            try
            {
                statusDescription = string.Empty;
                string MobikwikKey = _key;
                string url = _WITHDRAWURL ;

                // The comment is written literally as Test here, while the checksum below uses
                // _comment, which the constructor also sets to Test; the two must stay equal.
                string parameters = "amount=" + _amount +
                                   "&otp=" + this._ui.txtOTP.Text +
                                   "&cell=" + this._ui.xctlMobileNumber.Text.Trim() +
                                   "&orderid=" + _orderId +
                                   "&comment=Test" +
                                   "&txntype=" + _transactionTypeDebit +
                                   "&msgcode=" + _msgCodeDebit +
                                   "&mid=" + _mId +
                                   "&merchantname=" + _merchantName;

                // Each value is wrapped in single quotes and concatenated in alphabetical order of
                // its query parameter name: amount, cell, comment, merchantname, mid, msgcode,
                // orderid, otp, txntype. For an amount of 100, the string starts '100' followed by
                // the quoted cell number, then 'Test'. Any value added to or changed in the query
                // needs the same change here.
                string forChecksum = "'" + _amount + "'" +
                                   "'" + this._ui.xctlMobileNumber.Text.Trim() + "'" +
                                   "'" + _comment + "'" +
                                   "'" + _merchantName + "'" +
                                   "'" + _mId + "'" +
                                   "'" + _msgCodeDebit + "'" +
                                   "'" + _orderId + "'" +
                                   "'" + this._ui.txtOTP.Text + "'" +
                                   "'" + _transactionTypeDebit + "'"; 

                string Checksum = MobiKwik.ChecksumCalculator.calculateChecksum(MobikwikKey, forChecksum);

                // The checksum goes first in the query, ahead of the parameters it was computed
                // from.
                string op = url + "?checksum=" + Checksum + "&" + parameters;

                string line = string.Empty;
                System.Net.HttpWebResponse wlt_response = null;
                Trace("Initiating Mobikwik wallet payment...");
                HttpWebRequest wlt_request = (HttpWebRequest)WebRequest.Create(op);
                wlt_request.Method = "GET";
                // GetResponse throws WebException for error statuses, and the catch turns that
                // into -1000; only non-error statuses other than 200 reach the else branch.
                wlt_response = (HttpWebResponse)wlt_request.GetResponse();
                if (wlt_response.StatusCode == HttpStatusCode.OK)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(wlt_response.GetResponseStream());
                    line = reader.ReadToEnd();
                    Trace("Mobikwik wallet communication done.");

                    // The reply is scanned with non-greedy patterns that take the first matching
                    // element. If there is no statuscode element, the group is empty,
                    // Convert.ToInt32 throws, and the call ends as -1000.
                    Regex regex = new Regex("<statuscode>(.*?)</statuscode>");
                    Match match = regex.Match(line);
                    int code = System.Convert.ToInt32(match.Groups[1].ToString());

                    statusCode = code;

                    Regex regex1 = new Regex("<statusdescription>(.*?)</statusdescription>");
                    Match match1 = regex1.Match(line);
                    string status = System.Convert.ToString(match1.Groups[1].ToString());

                    statusDescription = status;

                    // A missing refId gives an empty string, which is what REFNO would then hold.
                    Regex regex2 = new Regex("<refId>(.*?)</refId>");
                    Match match2 = regex2.Match(line);
                    string Refno = System.Convert.ToString(match2.Groups[1].ToString());

                    // These keys must not exist yet, because Dictionary.Add throws on a duplicate
                    // key and the catch would then report -1000.
                    if (code == 0)
                    {
                        _dicWLTDebitResponse.Add("MOB", this._ui.xctlMobileNumber.Text);
                        _dicWLTDebitResponse.Add("OTP", this._ui.txtOTP.Text);
                        _dicWLTDebitResponse.Add("REFNO", Refno);
                        _dicWLTDebitResponse.Add("RESPONSE", line);
                    }
                }
                else
                {
                    statusCode = -1000;
                    statusDescription = "Not able to reach the API";
                    Trace("------------------------------------------------------------------------------------------------- ");
                    Trace("Response string for Mobikwik wallet payment: " + Environment.NewLine + "Not able to reach the API");
                    Trace("------------------------------------------------------------------------------------------------- ");
                }
                wlt_response.Close();
            }
            catch (Exception ex)
            {
                // Any failure, from building the URL to parsing the reply, ends here.
                // BtnWithdraw_Click shows the exception message to the user.
                statusCode = -1000;
                statusDescription = ex.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("MOBIKWIK PAYMENT FAILED. REASON: " + Environment.NewLine + ex.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
            }
        }

        /// <summary>
        /// Same request pattern as WithdrawMoney, but it sends to OTPURL with the OTP message code
        /// and token type, and without order id, OTP or comment. It records nothing in DebitOutput.
        /// </summary>
        private void GenerateOTP(out int statusCode, out string statusDescription)
        {
            try
            {
                statusDescription = string.Empty;
                string MobikwikKey = _key;
                string url = _OTPURL;
                
                string parameters = "amount=" + _amount +
                                    "&cell=" + this._ui.xctlMobileNumber.Text.Trim() +
                                    "&tokentype=" + _tokenType +
                                    "&msgcode=" + _msgCodeOTP +
                                    "&mid=" + _mId +
                                    "&merchantname=" + _merchantName;

                // Alphabetical by parameter name again: amount, cell, merchantname, mid, msgcode,
                // tokentype. The values must match the query built above.
                string forChecksum = "'" + _amount + "'" +
                                   "'" + this._ui.xctlMobileNumber.Text.Trim() + "'" +
                                   "'" + _merchantName + "'" +
                                   "'" + _mId + "'" +
                                   "'" + _msgCodeOTP + "'" +
                                   "'" + _tokenType + "'"; 

                string Checksum = MobiKwik.ChecksumCalculator.calculateChecksum(MobikwikKey, forChecksum);

                string op = url + "?checksum=" + Checksum + "&" + parameters;

                Trace("Generating OTP for mobikwik.");
                string line = string.Empty;
                System.Net.HttpWebResponse wlt_response = null;
                HttpWebRequest wlt_request = (HttpWebRequest)WebRequest.Create(op);
                wlt_request.Method = "GET";
                wlt_response = (HttpWebResponse)wlt_request.GetResponse();
                if (wlt_response.StatusCode == HttpStatusCode.OK)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(wlt_response.GetResponseStream());
                    line = reader.ReadToEnd();
                    Trace("Mobikwik wallet communication done for OTP generation.");

                    Regex regex = new Regex("<statuscode>(.*?)</statuscode>");
                    Match match = regex.Match(line);
                    // A reply without a statuscode element throws here and is returned as -1000
                    // with the exception message.
                    int code = System.Convert.ToInt32(match.Groups[1].ToString());

                    statusCode = code;

                    Regex regex1 = new Regex("<statusdescription>(.*?)</statusdescription>");
                    Match match1 = regex1.Match(line);
                    string status = System.Convert.ToString(match1.Groups[1].ToString());

                    statusDescription = status;
                }
                else
                {
                    statusCode = -1000;
                    statusDescription = "Not able to reach the API";
                    Trace("------------------------------------------------------------------------------------------------- ");
                    Trace("Response string for OTP generation of Mobikwik wallet payment: " + Environment.NewLine + "Not able to reach the API");
                    Trace("------------------------------------------------------------------------------------------------- ");
                }
                wlt_response.Close();
            }
            catch (Exception ex)
            {
                statusCode = -1000;
                statusDescription = ex.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("MOBIKWIK OTP GENERATON FAILED. REASON: " + Environment.NewLine + ex.Message);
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
        /// Turns Enter into a Tab keystroke so focus moves to the next control in tab order instead
        /// of pressing a button.
        /// </summary>
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// The same Enter-to-Tab behaviour, attached directly to the OTP box.
        /// </summary>
        private void TxtOTP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }
        private void XctlMobileNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                System.Windows.Forms.SendKeys.Send("{TAB}");
        }

    }
}
