/*
 * Routes wallet payments and refunds for a point-of-sale client by mode-of-payment short code.
 * WithdrawMoney reads server and domain settings from AppContext, fetches a licence feature string
 * through POSLicenseHelper, and stops unless that string holds an unexpired entry for the code. It
 * then loads the code's "<code>WalletConfig" dictionary and opens a modal form around a wallet
 * presenter, copying the presenter's results into the out parameters after the dialog closes.
 * RefundMoney skips the licence check and calls a helper that talks HTTP itself: a checksummed
 * GET, a checksummed JSON POST, or an AES-encrypted POST. Progress is written to the log through
 * Trace.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using MobiKwik;
using IXLEDEX.Wallet.UI;
using IXLEDEX.Wallet.UI.Presenter;
using NPOS.LicenseHelper;
using paytm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Security.Cryptography;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Wallet
{
	/// <summary>
	/// Holds no state: each call reads its settings from AppContext, so methods can be called in
	/// any order.
	/// </summary>
	public class WalletManager : IWalletManager
	{
		#region Properties

		#endregion Properties

		#region Constructor

		#endregion Constructor

		#region Methods

		/// <summary>
		/// All out values start at empty, null and false, so every early return (licence failure,
		/// missing config, an unhandled short code) reports an unpaid result. Only "00220", "00210"
		/// and "00230" reach a wallet helper.
		/// </summary>
		public void WithdrawMoney(string mobileNumber, decimal amount, string mopShortCode, string GUID, out string returnMessage, out Dictionary<string, string> debitResponse, out bool isPaymentSuccessful)
		{
			var forceLicense = false;
			returnMessage = string.Empty;
			debitResponse = null;
			isPaymentSuccessful = false;
			Dictionary<string, string> walletConfig = null;
			var ServerMachineName = string.Empty;
			var ServerPort = string.Empty;
			var Domain = string.Empty;
			var DomainUserName = string.Empty;
			var DomainPassword = string.Empty;
			// A setting that is absent leaves its value as an empty string, and that empty value
			// is still passed on to GetFeatures.
			if (AppContext.HasSettings<string>("SERVERMACHINENAME"))
				ServerMachineName = AppContext.GetSetting<string>("SERVERMACHINENAME");
			if (AppContext.HasSettings<string>("SERVERPORT"))
				ServerPort = AppContext.GetSetting<string>("SERVERPORT");
			if (AppContext.HasSettings<string>("DOMAIN"))
				Domain = AppContext.GetSetting<string>("DOMAIN");
			if (AppContext.HasSettings<string>("DOMAINUSERNAME"))
				DomainUserName = AppContext.GetSetting<string>("DOMAINUSERNAME");
			if (AppContext.HasSettings<string>("DOMAINPASSWORD"))
				DomainPassword = AppContext.GetSetting<string>("DOMAINPASSWORD");
			var licData = POSLicenseHelper.Instance.GetFeatures(ServerMachineName, ServerPort, Domain, DomainUserName , DomainPassword);
			var hasLicense = false;

			try
			{
				string inputData = licData;
				// The balancing group "final" captures the text between each pair of '#'
				// characters. For example, "#A|0|h1##B|0|h2#" yields "A|0|h1" and "B|0|h2". The
				// non-greedy ".*?" keeps neighbouring entries from merging into one.
				Regex regexObj = new Regex(@"(?<open>\#).*?(?<final-open>\#)");
				List<string> deserializedItems = regexObj.Matches(inputData)
														 .Cast<Match>()
														 .Select(m => m.Groups["final"].Value)
														 .ToList();

				// Each entry must have at least three '|' parts: code, expiry and a third field.
				// Fewer parts throws IndexOutOfRangeException, which the catch below turns into a
				// silent return.
				foreach (var item in deserializedItems)
				{
					var splitItems = item.Split('|');
					var vMOPCode = splitItems[0];
					var vDate = splitItems[1];
					var vHash = splitItems[2];

					// Every entry for the code is checked in turn, so when a code appears more
					// than once, the last matching entry decides the result.
					if (vMOPCode == mopShortCode)
					{
						// An expiry of "0" means the entry never expires. Any other value must
						// parse as yyyyMMdd, or the method leaves through the catch.
						if (vDate == "0")
							hasLicense = true;
						else
						{
							// The comparison is strictly greater-than on dates alone, so an entry
							// is still valid on its expiry day and fails from the next day.
							if (System.DateTime.Now.Date > DateTime.ParseExact(vDate, "yyyyMMdd", CultureInfo.InvariantCulture))
							{
								hasLicense = false;
							}
							else
								hasLicense = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any parsing failure, including a null licence string, ends the withdrawal here
				// without showing a message. Only the log records it.
				Logger.LogToFile("License check failed." + Environment.NewLine + "Reason: " + ex.Message);
				return;
			}

			// hasLicense stays false when no entry matches mopShortCode, so an unknown code is
			// rejected here before the switch.
			if (!hasLicense)
			{
				WindowsHelper.ShowMessage("This wallet payment is not licensed. Please contact your head office.", MessageBoxIcon.Error);
				return;
			}
			
			// Each active case needs its own "<code>WalletConfig" setting. Without it the user
			// sees a message and the out values keep their unpaid defaults.
			switch (mopShortCode)
			{
				case "00220":
					if (AppContext.HasSettings<Dictionary<string, string>>(mopShortCode + "WalletConfig"))
					{
						walletConfig = AppContext.GetSetting<Dictionary<string, string>>(mopShortCode + "WalletConfig");
						callMobiKwikWithdraw(amount, mobileNumber, GUID, walletConfig, out returnMessage, out debitResponse,out isPaymentSuccessful);
					}
					else
						WindowsHelper.ShowMessage("Wallet configuration details is missing. Please contact your Head Office.", MessageBoxIcon.Error);
					break;
				case "00210":
					if (AppContext.HasSettings<Dictionary<string, string>>(mopShortCode + "WalletConfig"))
					{
						walletConfig = AppContext.GetSetting<Dictionary<string, string>>(mopShortCode + "WalletConfig");
						callPaytmWithdraw(amount, mobileNumber, GUID, walletConfig, out returnMessage, out debitResponse, out isPaymentSuccessful);
					}
					else
						WindowsHelper.ShowMessage("Wallet configuration details is missing. Please contact your Head Office.", MessageBoxIcon.Error);
					break;
				// These two codes pass the licence check but do nothing, so they return the
				// default unpaid result.
				case "300":
					break;
				case "400":
					break;
				case "00230":
					if (AppContext.HasSettings<Dictionary<string, string>>(mopShortCode + "WalletConfig"))
					{
						walletConfig = AppContext.GetSetting<Dictionary<string, string>>(mopShortCode + "WalletConfig");
						callJioMoneyWithdraw(amount, mobileNumber, GUID, walletConfig, out returnMessage, out debitResponse, out isPaymentSuccessful);
					}
					else
						WindowsHelper.ShowMessage("Wallet configuration details is missing. Please contact your Head Office.", MessageBoxIcon.Error);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// None of the wallets here takes the customer's GUID: the withdrawal goes as without it.
		/// </summary>
		public void WithdrawMoney(string mobileNumber, decimal amount, string mopShortCode, string GUID, string customerGUID, out string returnMessage, out Dictionary<string, string> debitResponse, out bool isPaymentSuccessful)
		{
			WithdrawMoney(mobileNumber, amount, mopShortCode, GUID, out returnMessage, out debitResponse, out isPaymentSuccessful);
		}

		/// <summary>
		/// Dispatches on the same codes as WithdrawMoney but performs no licence check. If the
		/// config setting is absent, walletConfig is passed on as null. The MobiKwik and Paytm
		/// helpers let exceptions escape to the caller, while the JioMoney helper catches them and
		/// reports them through returnMessage.
		/// </summary>
		public void RefundMoney(string mobileNumber, decimal amount, string GUID, string withdrawRefNumber, string mopShortCode, out string returnMessage, out string refundRefId, out bool isSuccessful)
		{
			isSuccessful = false;
			returnMessage = string.Empty;
			refundRefId = string.Empty;
			Dictionary<string, string> walletConfig = null;

			switch (mopShortCode)
			{
				case "00220":
					// GUID here is the order id that was used for the withdrawal. The MobiKwik
					// refund sends it as txid and ignores withdrawRefNumber and mobileNumber.
					if (AppContext.HasSettings<Dictionary<string, string>>(mopShortCode + "WalletConfig"))
						walletConfig = AppContext.GetSetting<Dictionary<string, string>>(mopShortCode + "WalletConfig");
					callMobiKwikRefund(GUID, amount, walletConfig, out returnMessage, out refundRefId, out isSuccessful);
					break;
				case "00210":
					if (AppContext.HasSettings<Dictionary<string, string>>(mopShortCode + "WalletConfig"))
						walletConfig = AppContext.GetSetting<Dictionary<string, string>>(mopShortCode + "WalletConfig");
					callPaytmRefund(GUID, withdrawRefNumber, mobileNumber, amount, walletConfig, out returnMessage, out refundRefId, out isSuccessful);
					break;
				case "300":
					break;
				case "400":
					break;
				case "00230":
					if (AppContext.HasSettings<Dictionary<string, string>>(mopShortCode + "WalletConfig"))
						walletConfig = AppContext.GetSetting<Dictionary<string, string>>(mopShortCode + "WalletConfig");
					callJioMoneyRefund(GUID, withdrawRefNumber, mobileNumber, amount, walletConfig, out returnMessage, out refundRefId, out isSuccessful);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Shows the presenter's UI in a fixed-size modal form. ShowDialog blocks until the
		/// presenter's UI closes the form, and the result is read from the presenter only after
		/// that.
		/// </summary>
		private void callMobiKwikWithdraw(decimal amount, string mobileNumber, string GUID, Dictionary<string, string> walletConfig, out string returnMessage, out Dictionary<string, string> debitResponse, out bool ispaymentSuccessful)
		{
			Trace("------------------------------------------------------------------------------------------------- ");
			Trace("Initiating Mobikwik wallet payment...");
			Trace("------------------------------------------------------------------------------------------------- ");
			IUIPresenter presenter = new MobiKwikPresenter(amount, mobileNumber, GUID, walletConfig);
			ispaymentSuccessful = false;
			Form form = WindowsHelper.LoadControlInForm(presenter.UI, "MobiKwik Wallet Payment", true);
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.Focus();

			DialogResult dr = form.ShowDialog();
			// Status, DebitOutput and IsPaymentSuccessful are read before the control is unloaded
			// and the form disposed, while the presenter still holds them. The DialogResult itself
			// is not used to decide success.
			returnMessage = ((MobiKwikPresenter)presenter).Status;
			debitResponse = ((MobiKwikPresenter)presenter).DebitOutput;
			ispaymentSuccessful = ((MobiKwikPresenter)presenter).IsPaymentSuccessful;
			WindowsHelper.UnloadControlFromForm(form, presenter.UI);
			form.Dispose();
		}

		/// <summary>
		/// Sends a GET whose query carries mid, txid and amount plus a checksum of those three
		/// values. It then pulls statuscode, statusdescription and refId out of the XML-like reply
		/// with regular expressions.
		/// </summary>
		private void callMobiKwikRefund(string orderId, decimal amount, Dictionary<string, string> walletConfig, out string returnMessage, out string refundRefId, out bool isSuccessful)
		{
			try
			{
				var MID = string.Empty;
				var KEY = string.Empty;
				var URL = string.Empty;
				var debitTxnId = orderId;
				var amountForRefund = amount;
				refundRefId = string.Empty;
				returnMessage = string.Empty;
				var msg = string.Empty;
				var success = string.Empty;
				isSuccessful = false;

				walletConfig.TryGetValue("MID", out MID);
				walletConfig.TryGetValue("KEY", out KEY);
				walletConfig.TryGetValue("REFUNDURL", out URL);

				var vKey = KEY;

				// The amount uses decimal's default ToString in the current culture, so 10.50m
				// becomes "10.50". The same text must appear in both the query and the hash string
				// for the checksum to match.
				var paramStringChecksum = "mid=" + MID + "&" +
				"txid=" + orderId + "&" +
				"amount=" + amount;

				// Each value is wrapped in single quotes and the results are joined. For MID "M1",
				// order "O9" and amount 10.50 this gives "'M1''O9''10.50'".
				var hashString = "'" + MID + "'" +
						  "'" + orderId + "'" +
						  "'" + amount + "'";
				var checksum = ChecksumCalculator.calculateChecksum(vKey, hashString);

				// The checksum goes first, and the unhashed parameters are appended after it. For
				// example: REFUNDURL?checksum=X&mid=M1&txid=O9&amount=10.50.
				var requestUrl = URL + "?checksum=" + checksum + "&" + paramStringChecksum;

				Trace("Requesting for Mobikwik wallet refund");
				string responseFromServer = string.Empty;
				HttpWebResponse response = null;

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
				request.Method = "GET";
				response = (HttpWebResponse)request.GetResponse();

				int statusCode = 0;
				if (response.StatusCode == HttpStatusCode.OK)
				{
					StreamReader objReaderPost = new StreamReader(response.GetResponseStream());
					responseFromServer = objReaderPost.ReadToEnd();
					Trace("Mobikwik wallet communication done for refund money.");
					returnMessage = responseFromServer;

					// If the reply has no statuscode tag, the captured group is empty and
					// Convert.ToInt32 throws FormatException. The catch below rethrows that error
					// as a new Exception.
					Regex regex = new Regex("<statuscode>(.*?)</statuscode>");
					Match match = regex.Match(responseFromServer);
					var statusParse = Convert.ToInt32(match.Groups[1].ToString());
					statusCode = statusParse;
					// Only a status code of exactly 0 counts as success. returnMessage holds the
					// whole raw reply whether or not the refund succeeded.
					if (statusCode == 0)
						isSuccessful = true;

					Regex regex1 = new Regex("<statusdescription>(.*?)</statusdescription>");
					Match match1 = regex1.Match(responseFromServer);
					msg = Convert.ToString(match1.Groups[1].ToString());

					Regex regex2 = new Regex("<refId>(.*?)</refId>");
					Match match2 = regex2.Match(responseFromServer);
					refundRefId = Convert.ToString(match2.Groups[1].ToString());
				}
				else
				{
					// In this branch the out values keep their defaults: empty message, empty
					// refId, not successful.
					statusCode = -1000;
					msg = "Not able to reach the API";
				}
				response.Close();
			}
			catch (Exception ex)
			{
				// The rethrown exception keeps only the original message. Because it is thrown,
				// the out parameters never reach the caller.
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Works like callMobiKwikWithdraw, except that returnMessage is always empty and only
		/// DebitOutput and IsPaymentSuccessful come from the presenter.
		/// </summary>
		private void callPaytmWithdraw(decimal amount, string mobileNumber, string GUID, Dictionary<string, string> walletConfig, out string returnMessage, out Dictionary<string, string> debitResponse, out bool ispaymentSuccessful)
		{
			Trace("------------------------------------------------------------------------------------------------- ");
			Trace("Initiating Paytm wallet payment...");
			Trace("------------------------------------------------------------------------------------------------- ");
			IUIPresenter presenter = new PaytmPresenter(amount, mobileNumber, GUID, walletConfig);
			ispaymentSuccessful = false;
			Form form = WindowsHelper.LoadControlInForm(presenter.UI, "Paytm Wallet Payment", true);
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			DialogResult dr = form.ShowDialog();
			returnMessage = string.Empty;
			debitResponse = ((PaytmPresenter)presenter).DebitOutput;
			ispaymentSuccessful = ((PaytmPresenter)presenter).IsPaymentSuccessful;
			WindowsHelper.UnloadControlFromForm(form, presenter.UI);
			form.Dispose();
		}

		/// <summary>
		/// Sends a JSON POST with phone, mid and checksumhash headers. The refund counts as
		/// successful only when the reply's statusCode is "SUCCESS", and refundTxnGuid is then
		/// taken from its "response" object.
		/// </summary>
		private void callPaytmRefund(string GUID, string orderId, string mobileNumber, decimal amount, Dictionary<string, string> walletConfig, out string returnMessage, out string refundRefId, out bool isSuccessful)
		{	
			var txnRequestParams = new Dictionary<string, string>();
			var request = new Dictionary<string, string>();
			refundRefId = string.Empty;
			returnMessage = string.Empty;
			isSuccessful = false;
			var MERCHANT_GUID = string.Empty;
			var MERCHANT_KEY = string.Empty;
			var REFUNDURL = string.Empty;

			walletConfig.TryGetValue("MERCHANT_GUID", out MERCHANT_GUID);
			walletConfig.TryGetValue("MERCHANT_KEY", out MERCHANT_KEY);
			walletConfig.TryGetValue("REFUNDURL", out REFUNDURL);

			// Here orderId is the withdraw reference used as txnGuid, and GUID is sent as
			// merchantOrderId.
			txnRequestParams.Add("txnGuid", orderId);
			txnRequestParams.Add("amount", amount.ToString());
			txnRequestParams.Add("currencyCode", "INR");
			txnRequestParams.Add("merchantGuid", MERCHANT_GUID);
			txnRequestParams.Add("merchantOrderId", GUID);

			var serializer = new JavaScriptSerializer();
			string txnRequest = serializer.Serialize(txnRequestParams);

			// The inner parameters are serialized first and stored as a string value, so the outer
			// serializer escapes them into a quoted string.
			request.Add("request", txnRequest);
			request.Add("ipAddress", "0.0.0.0");
			request.Add("platformName", "PayTM");
			request.Add("operationType", "REFUND_MONEY");
			request.Add("channel", "POS");
			request.Add("version", "1.0");

			string jsonRequest = new JavaScriptSerializer().Serialize(request);
			// Turns the quoted inner JSON back into a nested object. For example,
			// {"request":"{\"txnGuid\":\"T1\"}","ipAddress":...} becomes
			// {"request":{"txnGuid":"T1"},"ipAddress":...}. The "}\"}" replacement covers the case
			// where the nested value is the last key. Every backslash in the body is removed.
			jsonRequest = jsonRequest.Replace("\\", "").Replace(":\"{", ":{").Replace("}\",", "},").Replace("}\"}", "}}");

			try
			{
				// The checksum is computed over the exact body that is sent, so any change to
				// jsonRequest after this line would make the two disagree.
				var checksumHash = CheckSum.generateCheckSumByJson(MERCHANT_KEY, jsonRequest);

				Trace("Requesting for Paytm wallet refund");
				var urlCallDebit = REFUNDURL;

				var httpWebRequestDebit = (HttpWebRequest)WebRequest.Create(urlCallDebit);
				httpWebRequestDebit.Method = "POST";
				httpWebRequestDebit.ContentType = "application/json";
				httpWebRequestDebit.Headers.Add("phone", mobileNumber);
				httpWebRequestDebit.Headers.Add("mid", MERCHANT_GUID);
				httpWebRequestDebit.Headers.Add("checksumhash", checksumHash);
				// ContentLength is the character count. It matches the bytes that StreamWriter's
				// UTF-8 output writes only while the JSON is plain ASCII.
				httpWebRequestDebit.ContentLength = jsonRequest.Length;

				using (var streamWriter = new StreamWriter(httpWebRequestDebit.GetRequestStream()))
				{
					streamWriter.Write(jsonRequest);
				}

				string txnResponse = string.Empty;
				using (var streamReader = new StreamReader(httpWebRequestDebit.GetResponse().GetResponseStream()))
				{
					txnResponse = streamReader.ReadToEnd();
					returnMessage = txnResponse;
					Trace("Paytm wallet communication done for refund money.");

					var serializerOutput = new JavaScriptSerializer();
					var deserializedJson = serializerOutput.Deserialize<Dictionary<object, object>>(txnResponse);
					object statusCode;
					object refundTxnGuid = null;
					deserializedJson.TryGetValue("statusCode", out statusCode);
					// For any status other than "SUCCESS", refundRefId stays empty and
					// isSuccessful stays false, while returnMessage still carries the raw reply.
					if (Convert.ToString(statusCode) == "SUCCESS")
					{
						object response;
						deserializedJson.TryGetValue("response", out response);
						var responseData = (Dictionary<string, object>)response;
						responseData.TryGetValue("refundTxnGuid", out refundTxnGuid);
						var resDesc = Convert.ToString(refundTxnGuid);
						refundRefId = resDesc;
						isSuccessful = true;
					}
				}
			}
			catch (Exception exception)
			{
				// As in the MobiKwik refund, only the message survives, and the caller of
				// RefundMoney receives the exception.
				throw new Exception(exception.Message);
			}
		}

		/// <summary>
		/// Same pattern as the other withdraw helpers, but the form has no control box. The user
		/// can only leave through the presenter's own UI.
		/// </summary>
		private void callJioMoneyWithdraw(decimal amount, string mobileNumber, string GUID, Dictionary<string, string> walletConfig, out string returnMessage, out Dictionary<string, string> debitResponse, out bool ispaymentSuccessful)
		{
			Trace("------------------------------------------------------------------------------------------------- ");
			Trace("Initiating JioMoney wallet payment...");
			Trace("------------------------------------------------------------------------------------------------- ");
			IUIPresenter presenter = new JioMoneyPresenter(amount, mobileNumber, GUID, walletConfig);
			ispaymentSuccessful = false;
			Form form = WindowsHelper.LoadControlInForm(presenter.UI, "JioMoney Wallet Payment", true);
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ControlBox = false;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			DialogResult dr = form.ShowDialog();
			returnMessage = string.Empty;
			debitResponse = ((JioMoneyPresenter)presenter).DebitOutput;
			ispaymentSuccessful = ((JioMoneyPresenter)presenter).IsPaymentSuccessful;
			WindowsHelper.UnloadControlFromForm(form, presenter.UI);
			form.Dispose();
		}

		/// <summary>
		/// Builds a key=value request string, encrypts it with EnCrypt using ACTIVATIONCODE as the
		/// key, and POSTs it together with mid and tid. The JSON reply's result[0].responseCode
		/// must equal "0000" for success. Errors are logged and returned in returnMessage rather
		/// than thrown.
		/// </summary>
		private void callJioMoneyRefund(string GUID, string orderId, string mobileNumber, decimal amount, Dictionary<string, string> walletConfig, out string returnMessage, out string refundRefId, out bool isSuccessful)
		{
			// The request type is fixed in code. The REQUESTTYPEFORREFUND value read below does
			// not replace it.
			var RequestType = "1002";
			refundRefId = string.Empty;
			returnMessage = string.Empty;
			isSuccessful = false;

			try
			{
				var RequestTypeForRefund = string.Empty;
				var RefundReq = string.Empty;
				var MID = string.Empty;
				var TID = string.Empty;
				var IMEI = string.Empty;
				var Username = string.Empty;
				var OTP = string.Empty;
				var Version = string.Empty;
				var DealerID = string.Empty;
				var DealerSubId = string.Empty;
				var Url = string.Empty;
				var activationCode = string.Empty;

				walletConfig.TryGetValue("MID", out MID);
				walletConfig.TryGetValue("TID", out TID);
				walletConfig.TryGetValue("IMEI", out IMEI);
				walletConfig.TryGetValue("USERNAME", out Username);
				walletConfig.TryGetValue("ISSUEREFUND", out OTP);
				walletConfig.TryGetValue("VERSION", out Version);
				walletConfig.TryGetValue("DEALERID", out DealerID);
				walletConfig.TryGetValue("DEALERSUBID", out DealerSubId);
				walletConfig.TryGetValue("REQUESTTYPEFORREFUND", out RequestTypeForRefund);
				walletConfig.TryGetValue("URL", out Url);
				walletConfig.TryGetValue("ACTIVATIONCODE", out activationCode);

				// orderId (the withdraw reference) is sent as rrno. The amount text follows
				// decimal's default formatting in the current culture.
				string reqHashString = "requestType=" + RequestType + "&"
									   + "mid=" + MID + "&"
									   + "amount=" + amount + "&"
									   + "tid=" + TID + "&"
									   + "rrno=" + orderId + "&"
									   + "imei=" + "111111111111111&"
									   + "issueRefund=Y" + "&"
									   + "username=" + Username + "&"
									   + "mobileid=" + mobileNumber + "&"
									   + "version=" + Version + "&"
									   + "dealerid=" + DealerID + "&"
									   + "dealerSubId=" + DealerSubId;
				// RefundReq collects the request and then the reply, each followed by '|'.
				RefundReq = reqHashString.ToString().Trim() + "|";
				// Only the request string is encrypted. mid and tid travel in clear text beside it
				// so the reply can be routed.
				var encrRequestString = EnCrypt(reqHashString, activationCode);
				string urlParams = "method=requestFromMPOSSDK&data=" + encrRequestString + "&" + "mid=" + MID + "&" + "tid=" + TID;

				var requestUrl = Url;

				WebRequest webRequest = null;
				WebResponse webresponse = null;
				Stream stream = null;
				Stream postStream = null;
				StreamReader reader = null;

				webRequest = WebRequest.Create(requestUrl);
				webRequest.Method = "POST";
				byte[] byteArray = Encoding.UTF8.GetBytes(urlParams);
				webRequest.ContentType = "application/json";
				// This inner try handles only SocketException. Every other failure, such as
				// WebException, a JSON error or a cast error, falls through to the outer catch,
				// which sets returnMessage the same way.
				try
				{
					webRequest.Proxy = WebRequest.DefaultWebProxy;
					webRequest.Credentials = CredentialCache.DefaultCredentials;
					webRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
					webRequest.ContentLength = byteArray.Length;

					postStream = webRequest.GetRequestStream();
					postStream.Write(byteArray, 0, byteArray.Length);

					webresponse = webRequest.GetResponse();
					stream = webresponse.GetResponseStream();
					var strDebugResp = stream.ToString();
					reader = new StreamReader(stream);
					string strResult = reader.ReadToEnd();
					string Result = string.Empty;

					//Do not need to decrypt the result since it is not encrypted at JioMoney server side in case of refund.
					if (strResult != "")
					{
						// The reply is used as it is, with no decryption. If the reply is empty,
						// Result stays "" and is deserialized as empty input.
						Result = strResult;
						RefundReq = RefundReq + strResult.ToString() + "|";
					}

					stream.Close();
					reader.Close();

					var serializerOutput = new JavaScriptSerializer();
					var deserializedJson = serializerOutput.Deserialize<Dictionary<object, object>>(Result);
					object statusCode;
					object responsedata = null;
					deserializedJson.TryGetValue("StatusCode", out statusCode);
					deserializedJson.TryGetValue("result", out responsedata);
					// Assumes "result" is a JSON array whose first element is an object. A missing
					// key or a different shape throws here and ends up in the outer catch.
					var responseData = (Dictionary<string, object>)((object[])responsedata)[0];
					object responseCode;
					responseData.TryGetValue("responseCode", out responseCode);
					// On success, transactionId becomes the refund reference and message becomes
					// returnMessage. On failure, only the message is returned and traced.
					if (Convert.ToString(responseCode) == "0000")
					{
						object transactionId = null;
						responseData.TryGetValue("transactionId", out transactionId);
						object message = null;
						responseData.TryGetValue("message", out message);
						refundRefId = transactionId.ToString();
						isSuccessful = true;
						returnMessage = message.ToString();
					}
					else
					{
						object message = null;
						responseData.TryGetValue("message", out message);
						returnMessage = message.ToString();
						responseData.TryGetValue("message", out message);
						Trace("------------------------------------------------------------------------------------------------- ");
						Trace("JioMoney REFUND FAILED. REASON: " + Environment.NewLine + message.ToString());
						Trace("------------------------------------------------------------------------------------------------- ");
					}
				}
				catch (SocketException excep)
				{
					// Network socket errors leave refundRefId empty and isSuccessful false, and
					// return the socket error text.
					returnMessage = excep.Message;
					Trace("------------------------------------------------------------------------------------------------- ");
					Trace("JioMoney REFUND FAILED. REASON: " + Environment.NewLine + excep.Message);
					Trace("------------------------------------------------------------------------------------------------- ");
				}
			}
			catch (Exception ex)
			{
				// Catches every other error from config lookup, encryption, the request or
				// parsing, so this helper never throws to RefundMoney.
				returnMessage = ex.Message;
				Trace("------------------------------------------------------------------------------------------------- ");
				Trace("JioMoney REFUND FAILED. REASON: " + Environment.NewLine + ex.Message);
				Trace("------------------------------------------------------------------------------------------------- ");
			}
			finally
			{

			}
		}

		/// <summary>
		/// Encrypts text with Rijndael using a 128-bit block, which is AES, in ECB mode with PKCS7
		/// padding, and returns the result as Base64. Padding rounds the output up to the next
		/// multiple of 16 bytes. A 20-byte text gives 32 bytes of ciphertext, and an exact 16-byte
		/// text also gives 32.
		/// </summary>
		public string EnCrypt(string text, string token)
		{
			var cryptoProviderRijndael = new RijndaelManaged();
			cryptoProviderRijndael.BlockSize = 128;
			cryptoProviderRijndael.KeySize = 128;
			cryptoProviderRijndael.Padding = PaddingMode.PKCS7;
			cryptoProviderRijndael.Mode = CipherMode.ECB;
			// Setting Key resets KeySize to the key's length. The token's UTF-8 bytes must
			// therefore be 16, 24 or 32 long, or this assignment throws CryptographicException.
			cryptoProviderRijndael.Key = Encoding.UTF8.GetBytes(token);

			var ict = cryptoProviderRijndael.CreateEncryptor();
			var memStr = new MemoryStream();
			var cryptStr = new CryptoStream(memStr, ict, CryptoStreamMode.Write);

			var utf8EncodedString = Encoding.UTF8.GetBytes(text);

			cryptStr.Write(utf8EncodedString, 0, utf8EncodedString.Length);
			// FlushFinalBlock writes the last padded block. Without it, memStr would be missing
			// the final 16 bytes.
			cryptStr.FlushFinalBlock();

			var cipherData = memStr.ToArray();
			Console.WriteLine("byte :" + cipherData[0]);

			return Convert.ToBase64String(cipherData);
		}

		/// <summary>
		/// Each log line starts with "WALLET TRACE" and the current time in
		/// AppContext.ShortDateTimeFormat, so wallet steps can be picked out of the shared log
		/// file.
		/// </summary>
		private void Trace(string text)
		{
			Logger.LogToFile("WALLET TRACE " + DateTime.Now.ToString(AppContext.ShortDateTimeFormat) + ": " + text);
		}
		#endregion Methods
	}
}
