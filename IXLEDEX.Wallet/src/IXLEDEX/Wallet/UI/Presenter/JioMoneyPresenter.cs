/*
 * Runs a wallet payment dialog for one amount and order id: the constructor copies settings from
 * the config dictionary and wires the buttons and keys. Withdraw checks that a code was entered,
 * then WithdrawMoney builds a key=value request, AES-encrypts it with the activation code, posts
 * it to the configured URL and parses the JSON reply. Check Status, enabled after the first
 * withdraw attempt, sends a shorter request for the same order id. On success either path fills
 * DebitOutput, sets IsPaymentSuccessful and clicks Cancel to close the form, so callers read those
 * two properties afterwards.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using NPOS.LicenseHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;


namespace IXLEDEX.Wallet.UI.Presenter
{
    /// <summary>
    /// This is JioMoney presenter. All the logic goes here.
    /// </summary>
    internal class JioMoneyPresenter : PresenterBase
    {
        #region Variables

        /// <summary>
        /// The hosted control; its txtOTP text is read at send time and copied into DebitOutput on
        /// success.
        /// </summary>
        xctlJioMoney _ui;
        /// <summary>
        /// Settings copied from the wallet config; _requesttype is overwritten by each request
        /// method, and _orderId holds the constructor's GUID.
        /// </summary>
        string _requesttype, _mid, _tid, _imei, _scanData, _transactionType, _mobileid, _merchantName,
        _tipPermission, _merchantBusinessName, _tipPercent, _version, _originatedTransactionId, _withdrawURL,
        _orderId, _debitResponse, _activationCode;

        /// <summary>
        /// Sent as the amount field using decimal ToString in the current culture, which keeps the
        /// decimal's scale, e.g. 150.50m gives "150.50".
        /// </summary>
        decimal _amount;
        string _mobileNumber;
        Dictionary<string, string> _walletConfig;
        /// <summary>
        /// Debit details filled on success with the keys MOB, OTP, REFNO and RESPONSE, exposed
        /// through DebitOutput.
        /// </summary>
        Dictionary<string, string> _dicWLTDebitResponse;
        bool _isPaymentSuccessful;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to create a new instance of the class.
        /// </summary>
        /// <param name="amount">Amount to withdraw.</param>
        /// <param name="mobileNumber">JioMoney account number.</param>
        public JioMoneyPresenter(decimal amount, string mobileNumber, string GUID,
            Dictionary<string, string> walletConfig)
        {
            //To instantiate control and assign it to UI.
            this.UI = new xctlJioMoney();
            // Typed reference to the same control, so its buttons and text box can be reached
            // without casting each time.
            this._ui = (xctlJioMoney)this.UI;
            this._ui.txtOTP.Focus();
            
            //To store parameters in variables.
            this._amount = amount;
            this._mobileNumber = mobileNumber;
            this._walletConfig = walletConfig;
            

            //To get wallet configurations.
            walletConfig.TryGetValue("REQUESTTYPE", out this._requesttype);
            // TryGetValue leaves a field null when its key is missing; a null URL or activation
            // code later makes WithdrawMoney and CheckStatus fail inside their catch blocks, which
            // report the exception message.
            walletConfig.TryGetValue("MID", out this._mid);
            walletConfig.TryGetValue("TID", out this._tid);
            walletConfig.TryGetValue("IMEI", out this._imei);
            walletConfig.TryGetValue("TRANSACTIONTYPE", out this._transactionType);
            walletConfig.TryGetValue("MOBILEID", out this._mobileid);
            walletConfig.TryGetValue("MERCHANTNAME", out this._merchantName);
            walletConfig.TryGetValue("TIPPERMISSION", out this._tipPermission);
            walletConfig.TryGetValue("MERCHANTBUSINESSNAME", out this._merchantBusinessName);
            walletConfig.TryGetValue("TIPPERCENT", out this._tipPercent);
            walletConfig.TryGetValue("VERSION", out this._version);
            walletConfig.TryGetValue("ORIGINATEDTRANSACTIONID", out this._originatedTransactionId);
            walletConfig.TryGetValue("URL", out this._withdrawURL);
            walletConfig.TryGetValue("ACTIVATIONCODE", out this._activationCode);
            this._debitResponse = string.Empty;
            // DebitOutput starts empty so the success paths can Add into it, while DebitResponse
            // stays empty unless a caller sets it.
            this._dicWLTDebitResponse = new Dictionary<string, string>();

            //To wire-up events.
            this._ui.btnWithdraw.Click += new EventHandler(this.BtnWithdraw_Click);
            this._ui.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this._ui.btnChkStatus.Click += new EventHandler(this.BtnChkStatus_Click);
            this._ui.lblAmount.Text = _amount.ToString();
            // Any KeyDown on the control itself also runs the withdraw handler, since KeyEventArgs
            // is an EventArgs and the method group converts; it runs before _ui_KeyDown, which is
            // added later.
            this._ui.KeyDown += new KeyEventHandler(BtnWithdraw_Click);
            // Status checking stays off until the first withdraw click, which enables it even when
            // the code box is empty.
            this._ui.btnChkStatus.Enabled = false;

            this._ui.KeyDown += new KeyEventHandler(this._ui_KeyDown);
            this._ui.txtOTP.KeyDown += new KeyEventHandler(this.TxtOTP_KeyDown);

            // Captured once at construction; WithdrawMoney reads txtOTP.Text at send time instead
            // of this field.
            _scanData = _ui.txtOTP.Text;
            // Both requests send the GUID as originatedTransactionId, which ties a later status
            // check to the withdraw.
            _orderId = GUID;
            this._ui.txtOTP.Focus();

        }

        #endregion

        #region Properties

        /// <summary>
        /// Getter/setter for DebitResponse property.
        /// </summary>
        public string DebitResponse
        {
            // The backing string is set to empty in the constructor and is changed only through
            // this setter.
            get { return this._debitResponse; }
            set { this._debitResponse = value; }
        }

        /// <summary>
        /// Getter/setter for debit output.
        /// </summary>
        public Dictionary<string, string> DebitOutput
        {
            // Filled by WithdrawMoney or CheckStatus on success; replacing the dictionary makes
            // later Adds go into the new one.
            get { return this._dicWLTDebitResponse; }
            set { this._dicWLTDebitResponse = value; }
        }

        /// <summary>
        /// Set true just before the form is closed through Cancel; because that close sets
        /// DialogResult.Cancel in every case, callers must check this flag rather than the dialog
        /// result to detect a payment.
        /// </summary>
        public bool IsPaymentSuccessful
        {
            get { return this._isPaymentSuccessful; }
            set { this._isPaymentSuccessful = value; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for Cancel button click event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">EventArgs</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // FindForm returns null when the control is not on a form, and the resulting
                // exception falls into the catch below.
                this._ui.FindForm().DialogResult = DialogResult.Cancel;
                this._ui.FindForm().Close();
            }
            catch (Exception)
            {
                //The Cancel button is also clicked from code once a payment succeeds, so the form
                //may already be closing when this runs. Any exception raised here is ignored so
                //that no error is shown to the user.
            }
        }

        

        /// <summary>
        /// Event handler for Get Money button click event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">EventArgs</param>
        private void BtnWithdraw_Click(object sender, EventArgs e)
        {
            try
            {
                int resultCode;
                string responseMessage = string.Empty;
                string transactionStatus = string.Empty;

                this._ui.btnChkStatus.Enabled = true;

                // An empty code stops here with a message, and no request is sent.
                if (string.IsNullOrEmpty(_ui.txtOTP.Text))
                {
                    WindowsHelper.ShowMessage("Please provide code.", MessageBoxIcon.Hand);
                    return;
                }
                else
                {
                    // resultCode is 1 only when the reply's responseCode is "0000"; 0 means any
                    // other code and -1 an exception, with responseMessage holding the server text
                    // or the exception text.
                    WithdrawMoney(out resultCode, out responseMessage);
                    if (!(resultCode == 1))
                    {
                        WindowsHelper.ShowMessage(
                            "Withdraw money failed. "
                            + "Error message received from JioMoney: \n\n"
                            + responseMessage, MessageBoxIcon.Hand);

                        return;
                    }
                    else
                    {
                        this._isPaymentSuccessful = true;
                        // The success flag is already true when this click closes the form through
                        // BtnCancel_Click.
                        this._ui.btnCancel.PerformClick();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is rethrown, so the original exception type and stack do
                // not reach the caller.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sends one withdraw request and reports the outcome through the out values; every
        /// exception inside is caught and turned into responseCode -1.
        /// </summary>
        private void WithdrawMoney(out int responseCode, out string responseMessage)
        {
            // Replaces any configured REQUESTTYPE; CheckStatus sets its own value, so each request
            // method sets this shared field before using it.
            _requesttype = "1004";
            string encryptdata = string.Empty;
            string returnValues = string.Empty;

            responseMessage = string.Empty;
            responseCode = 0;

            System.Net.WebRequest request = null;
            System.Net.WebResponse response = null;
            Stream dataStream = null;
            Stream newStream = null;
            StreamReader strReader = null;
            try
            {
                // Plain request in key=value form: the code box text goes into scanData and the
                // order GUID into originatedTransactionId, while imei, mobileid, merchantName,
                // merchantBusinessName and tipPercent are fixed text here rather than the config
                // fields.
                string plaindecryptdata = "requestType=" + _requesttype + "&mid=" + _mid + "&tid=" + _tid + "&imei=111111111111111&scanData=" + _ui.txtOTP.Text + "&longitude=&latitude=&transactionType=sale&amount=" + _amount + "&mobileid=1111111111111111111111&merchantName=test&merchantMobileNumber=&tipPermission=&merchantBusinessName=test&tipPercent=1&version=" + _version + "&merchantInstitutionId=MERCHANT_INSTITUTION_ID&merchantAddress=&merchantCity=&merchantState=&merchantPincode=&merchantCategory=&originatedTransactionId=" + _orderId + "&dealerId=&dealerSubId=&dealerName=";
                string originaldata = plaindecryptdata.ToString().Trim() + "|";

                // Encrypted with the activation code as the AES key (see EnCrypt); the Base64
                // result is placed as-is in the data field, and mid and tid are sent in clear next
                // to it.
                encryptdata = EnCrypt(plaindecryptdata, _activationCode);
                string jsonStr = "method=requestFromMPOSSDK" + "&data=" + encryptdata + "&mid=" + _mid + "&tid=" + _tid;

                string url = _withdrawURL;
                // WebRequest.Create throws on a null or malformed URL; the outer catch handles it
                // and yields -1.
                request = WebRequest.Create(url);
                request.Method = "POST";
                Byte[] _byteArray = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                request.ContentType = "application/json";


            try
			{
                    request.Proxy = WebRequest.DefaultWebProxy;
                    request.Credentials = CredentialCache.DefaultCredentials;
                    // If DefaultWebProxy is null, setting Proxy.Credentials throws
                    // NullReferenceException, which the outer catch reports as a failure.
                    request.Proxy.Credentials = CredentialCache.DefaultCredentials;

                // ContentLength must be set before GetRequestStream and equals the UTF-8 byte
                // count of the body, not its character count.
                request.ContentLength = _byteArray.Length;
                newStream = request.GetRequestStream();
                newStream.Write(_byteArray, 0, _byteArray.Length);

                // GetResponse raises HTTP error statuses as WebException, which the outer catch
                // handles rather than the SocketException one.
                response = request.GetResponse();
                dataStream = response.GetResponseStream();

                string respStatus = dataStream.ToString();

                strReader = new StreamReader(dataStream);
                
                string responseData = strReader.ReadToEnd();

                string jsonData = string.Empty;
                if (responseData != "")
                {
                    jsonData = responseData;
                    originaldata = originaldata + responseData.ToString() + "|";
                }

                // Resets the process-wide certificate callback to null, so later HTTPS requests in
                // the process use default validation.
                ServicePointManager.ServerCertificateValidationCallback = null;
                
                dataStream.Dispose();
                strReader.Dispose();

                JavaScriptSerializer js = new JavaScriptSerializer();
                // Expects a JSON object whose result array has a first element holding
                // responseCode, message and, on success, rrefNo; a missing result leaves values
                // null, so the cast and index below throw and the outer catch reports -1.
                Dictionary<object, object> dict = js.Deserialize<Dictionary<object, object>>(jsonData);
                object statusCode = null;
                dict.TryGetValue("StatusCode", out statusCode);

                object values;
                dict.TryGetValue("result", out values);

                Dictionary<string, object> dictValue = (Dictionary<string, object>)((object[])values)[0];
                object messageCode;
                dictValue.TryGetValue("responseCode", out messageCode);

                    // Only the exact string "0000" counts as success; Convert.ToString turns a
                    // missing code into an empty string, which takes the failure branch.
                    if (Convert.ToString(messageCode) == "0000")
                    {
                        object RefNo = null;
                        dictValue.TryGetValue("rrefNo", out RefNo);
                        object strMessages = null;
                        dictValue.TryGetValue("message", out strMessages);

                        // responseCode is set before the Adds; if rrefNo or message is missing,
                        // ToString throws and the outer catch resets the code to -1.
                        responseCode = 1;
                    // Add throws ArgumentException when a key already exists, so a second success
                    // on the same presenter ends in the outer catch with -1.
                    _dicWLTDebitResponse.Add("MOB", null);
                    _dicWLTDebitResponse.Add("OTP", _ui.txtOTP.Text);
                    _dicWLTDebitResponse.Add("REFNO", RefNo.ToString());
                    _dicWLTDebitResponse.Add("RESPONSE", strMessages.ToString());

                }
                else
                    {
                        object strMessages = null;
                        dictValue.TryGetValue("message", out strMessages);

                        // A missing message makes ToString throw, so the result becomes -1 with
                        // the exception text instead of the server message.
                        responseMessage = strMessages.ToString();
                        dictValue.TryGetValue("message", out strMessages);
                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("JioMoney PAYMENT FAILED. REASON: " + Environment.NewLine + strMessages.ToString());
                        Trace("------------------------------------------------------------------------------------------------- ");
                    }
                    
			}
			catch (System.Net.Sockets.SocketException socketException)
			{
                // Same outcome as the outer catch: -1 with the exception message and a trace
                // entry.
                responseCode = -1;
                responseMessage = socketException.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("JioMoney PAYMENT FAILED. REASON: " + Environment.NewLine + socketException.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
			}
            }
            catch (Exception ex)
            {
                responseCode = -1;
                responseMessage = ex.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("JioMoney PAYMENT FAILED. REASON: " + Environment.NewLine + ex.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
            }
            finally
            {

            }
        }

       
      

        /// <summary>
        /// Uses AES with 128-bit blocks in ECB mode and PKCS7 padding. The key is the UTF-8 bytes
        /// of token, so token must encode to 16, 24 or 32 bytes or the Key setter throws, and
        /// setting Key resizes KeySize to match. ECB needs no IV, so Decrypt with the same token
        /// reverses the result. Example: a 40-byte plaintext pads to 48 bytes and gives 64 Base64
        /// characters.
        /// </summary>
        public string EnCrypt(string text, string token)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.Padding = PaddingMode.PKCS7;
            aes.Mode = CipherMode.ECB;
            aes.Key = System.Text.Encoding.UTF8.GetBytes(token);
            ICryptoTransform crypt = aes.CreateEncryptor();
            MemoryStream ms = new MemoryStream();
            CryptoStream cs;
            cs = new CryptoStream(ms, crypt, CryptoStreamMode.Write);
            byte[] xBuff = null;
            xBuff = System.Text.Encoding.UTF8.GetBytes(text);
            cs.Write(xBuff, 0, xBuff.Length);
            // Writes the last, padded block into ms before ToArray reads the buffer.
            cs.FlushFinalBlock();
            byte[] xXml = ms.ToArray();
            Console.WriteLine("byte :" + xXml[0]);
            return Convert.ToBase64String(xXml);
        }

        /// <summary>
        /// Reverses EnCrypt with the same settings and token; cryptText must be Base64 of whole
        /// 16-byte blocks. The output buffer has the ciphertext's length, which is at least the
        /// plaintext length once padding is stripped, so unfilled bytes stay zero and come back as
        /// trailing '\0' characters; e.g. 48 ciphertext bytes holding 40 plaintext bytes yield 8
        /// trailing NULs.
        /// </summary>
        public string Decrypt(string cryptText, string token)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.Padding = PaddingMode.PKCS7;
            aes.Mode = CipherMode.ECB;
            aes.Key = System.Text.Encoding.UTF8.GetBytes(token);
            MemoryStream ms;
            CryptoStream cs;
            ICryptoTransform crypt = aes.CreateDecryptor();
            byte[] xBuff = Convert.FromBase64String(cryptText);
            byte[] xXml = new byte[xBuff.Length];
            MemoryStream msDecrypt = new MemoryStream(xBuff);
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, crypt, CryptoStreamMode.Read);
            csDecrypt.Read(xXml, 0, xXml.Length);

            return System.Text.Encoding.UTF8.GetString(xXml);

        }


        /// <summary>
        /// Pulls tokens out of raw response text by fixed offsets rather than by parsing JSON. A
        /// position is used only when it is greater than 0, so a name found at index 0 or not found
        /// (-1) is skipped. The result is "decrypted|current", "|current", the decrypted text
        /// alone, or empty.
        /// </summary>
        public string Gettoken(string responseData, string secretkey)
        {
            int wallet_token_pos = 0;
            int current_token_pos = 0;
            string currentToken = string.Empty;

            wallet_token_pos = responseData.IndexOf("newToken");
            current_token_pos = responseData.IndexOf("currentToken");
            if (wallet_token_pos > 0)
            {
                int pos_separator = responseData.IndexOf("\\", wallet_token_pos + 10);
                // Takes 44 Base64 characters starting 11 past the name; 44 characters ending in
                // one '=' decode to 32 bytes, two AES blocks. Example: "newToken" at index 20
                // gives the characters 31 to 74, and Substring throws ArgumentOutOfRangeException
                // when the text is shorter than that.
                string encoded_first_token = responseData.Substring(wallet_token_pos + 11, 44);
                if (encoded_first_token != null)
                {
                    currentToken = Decrypt(encoded_first_token, secretkey);
                }
            }
            if (current_token_pos > 0)
            {
                int pos_separator = responseData.IndexOf("\\", current_token_pos + 10);
                // Takes the 16 characters starting 15 past "currentToken", with no decryption.
                string currenttoken = responseData.Substring(current_token_pos + 15, 16);
                // Trim removes whitespace but not the NUL characters Decrypt may leave, so those
                // stay before the '|'.
                currentToken = currentToken.ToString().Trim() + "|" + currenttoken;
            }
            return currentToken;
        }


        /// <summary>
        /// Event handler for Check Statui button click event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">EventArgs</param>
        private void BtnChkStatus_Click(object sender, EventArgs e)
        {
            try
            {
                string responseMessage = string.Empty;
                bool isTransactionSuccessful = false;

                // CheckStatus catches its own exceptions, so a failed call comes back as false
                // with the reason in responseMessage.
                CheckStatus(out isTransactionSuccessful, out responseMessage);
                if (!isTransactionSuccessful)
                {
                    WindowsHelper.ShowMessage("The transaction was not successful for transaction id : " + _orderId + "\n\n"
                            + responseMessage, MessageBoxIcon.Hand);
                    return;
                }
                else
                {
                    // responseMessage is empty here because CheckStatus sets it only on failure.
                    WindowsHelper.ShowMessage("The transaction was successful at Jio Money portal: \n\n" +
                        " Going to accept this transaction:" + responseMessage, MessageBoxIcon.Hand);

                    // Same close path as a successful withdraw: flag first, then Cancel.
                    this._isPaymentSuccessful = true;
                    this._ui.btnCancel.PerformClick();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Asks the server about the order id that WithdrawMoney sent, using the same encryption,
        /// URL and transport; every exception inside is caught and reported through the out values.
        /// </summary>
        private void CheckStatus(out bool isTransactionSuccessful, out string responseMessage)
        {
            responseMessage = string.Empty;
            isTransactionSuccessful = false;

            string encryptdata = string.Empty;
            string returnValues = string.Empty;

            System.Net.WebRequest request = null;
            System.Net.WebResponse response = null;
            Stream dataStream = null;
            Stream newStream = null;
            StreamReader strReader = null;
            try
            {

                _requesttype = "1003";
                // Only requestType, mid, tid, version and the order GUID are sent; the code box is
                // not part of this request.
                string plaindecryptdata = "requestType=" + _requesttype + "&mid=" + _mid + "&tid=" + _tid + "&version=" + _version + "&originatedTransactionId=" + _orderId;
                string originaldata = plaindecryptdata.ToString().Trim() + "|";
               

                encryptdata = EnCrypt(plaindecryptdata, _activationCode);
                
                string jsonStr = "method=requestFromMPOSSDK" + "&data=" + encryptdata + "&mid=" + _mid + "&tid=" + _tid;

                string url = _withdrawURL;
                request = WebRequest.Create(url);
                request.Method = "POST";
                Byte[] _byteArray = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                request.ContentType = "application/json";


            try
			{
                    request.Proxy = WebRequest.DefaultWebProxy;
                    request.Credentials = CredentialCache.DefaultCredentials;
                    request.Proxy.Credentials = CredentialCache.DefaultCredentials;

                request.ContentLength = _byteArray.Length;
                newStream = request.GetRequestStream();
                newStream.Write(_byteArray, 0, _byteArray.Length);

                response = request.GetResponse();
                dataStream = response.GetResponseStream();

                string respStatus = dataStream.ToString();

                strReader = new StreamReader(dataStream);
                
                string responseData = strReader.ReadToEnd();

                string jsonData = string.Empty;
                if (responseData != "")
                {
                    jsonData = responseData;
                    originaldata = originaldata + responseData.ToString() + "|";
                }

                ServicePointManager.ServerCertificateValidationCallback = null;
                
                dataStream.Dispose();
                strReader.Dispose();

                JavaScriptSerializer js = new JavaScriptSerializer();
                Dictionary<object, object> dict = js.Deserialize<Dictionary<object, object>>(jsonData);
                object statusCode = null;
                dict.TryGetValue("StatusCode", out statusCode);

                object values;
                dict.TryGetValue("result", out values);

                // The first result element is read here, but the success branch also reads the
                // third, so a success reply needs at least three elements or the index throws and
                // the outer catch reports false.
                Dictionary<string, object> dictValue = (Dictionary<string, object>)((object[])values)[0];
                object messageCode;
                dictValue.TryGetValue("messageCode", out messageCode);

                    // Success is decided by messageCode rather than by responseCode as in
                    // WithdrawMoney, and the value must equal this fixed string exactly.
                    if (Convert.ToString(messageCode) == "RPSL_NAVI_BUS_RETURNED_ALL_001")
                    {
                        
                        // rrefNo comes from the third result element, while message comes from the
                        // first.
                        Dictionary<string, object> dictValue1 = (Dictionary<string, object>)((object[])values)[2];
                        object RefNo = null;
                        dictValue1.TryGetValue("rrefNo", out RefNo);
                        object strMessages = null;
                        dictValue.TryGetValue("message", out strMessages);
                        isTransactionSuccessful = true;

                        // Fills DebitOutput with the same four keys as WithdrawMoney; if they are
                        // already present, Add throws and the outer catch turns the result back to
                        // false.
                        _dicWLTDebitResponse.Add("MOB", null);
                        _dicWLTDebitResponse.Add("OTP", _ui.txtOTP.Text);
                        _dicWLTDebitResponse.Add("REFNO", RefNo.ToString());
                        _dicWLTDebitResponse.Add("RESPONSE", strMessages.ToString());

                    }
                    else
                    {
                        object strMessages = null;
                        isTransactionSuccessful = false;
                        dictValue.TryGetValue("message", out strMessages);
                        responseMessage = strMessages.ToString();
                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("JioMoney PAYMENT FAILED. REASON: " + Environment.NewLine + strMessages.ToString());
                        Trace("------------------------------------------------------------------------------------------------- ");
                    }
                    
			}
			catch (System.Net.Sockets.SocketException socketException)
			{
                // Socket failures report false with the exception text, as the outer catch does.
                responseMessage = socketException.Message;
                isTransactionSuccessful = false;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("JioMoney PAYMENT FAILED. REASON: " + Environment.NewLine + socketException.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
			}
            }
            catch (Exception ex)
            {
                isTransactionSuccessful = false;
                responseMessage = ex.Message;
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("JioMoney PAYMENT FAILED. REASON: " + Environment.NewLine + ex.Message);
                Trace("------------------------------------------------------------------------------------------------- ");
            }
            finally
            {

            }
        }

        /// <summary>
        /// Writes each line to the log file, prefixed with a timestamp in the application's short
        /// date-time format; the failure paths above call it for their separators and reasons.
        /// </summary>
        private void Trace(string text)
        {
            Logger.LogToFile("WALLET TRACE " + DateTime.Now.ToString(VeldeBex.AppContext.ShortDateTimeFormat) + ": " + text);
        }
        #endregion

        #region Control events

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus to the next control in tab order; the withdraw handler added
            // earlier has already run for the same key.
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{TAB}");
        }

        private void TxtOTP_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the code box sends a Tab, moving focus to the next control instead of
            // submitting.
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{TAB}");
        }

        #endregion

    }
}
