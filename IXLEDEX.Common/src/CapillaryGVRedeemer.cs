/*
 * Looks up customers and gift vouchers on a Capillary REST service and confirms redemptions.
 * GetCustomer finds a user id by mobile number, GetGiftCardInfo reads a voucher's current and
 * lifetime value, and ConfirmGiftCardRedemption posts a redemption request. Each of these reads
 * its endpoint from Capillary.config in the application folder through GetURLFromConfig, sends the
 * request with RestAPIRestClient, and writes the raw reply through Trace. It then picks single
 * fields out of the XML-like reply with regular expressions. Errors go to Logger before they are
 * rethrown, and GetCustomer falls back to the DefaultUserId config entry when the lookup fails.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Common
{
    /// <summary>
    /// Holds no state; each Capillary call rereads the config and builds a new client, so the
    /// methods need no set-up or call order.
    /// </summary>
    public static class CapillaryGVRedeemer
    {
        static CapillaryGVRedeemer()
        {
        }

        /// <summary>
        /// Get Customer no based on phoneNo capture during the bill.
        /// </summary>
        /// <param name="mobileno"></param>
        /// <param name="mobileNo"></param>
        /// <returns></returns>
        public static string GetCustomer(string mobileno, out string mobileNo)
        {
            try
            {               
                // Stays empty if the reply reports success but has no user_id element, so the
                // method can return an empty id while mobileNo holds the input.
                string userId = "";

                string getCustomerUrl = GetURLFromConfig("GetCustomer");

                // Trace request details
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("Request string to search customer mobile or Capillary UserId (Dummy): " + System.Environment.NewLine + getCustomerUrl + System.Environment.NewLine + " Mobile: " + mobileno);
                Trace("------------------------------------------------------------------------------------------------- ");

                RestAPIRestClient rc = new RestAPIRestClient(getCustomerUrl, HttpVerb.GET, "");
                // The first argument is the mobile number followed by &user_id=true; an empty
                // number still sends a request, and the reply alone decides the outcome.
                string strout = rc.MakeRequest(mobileno + "&user_id=true", "", "<api-user>", "<api-password>");

                // Trace response details
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("Response After customer request: " + strout);
                Trace("------------------------------------------------------------------------------------------------- ");


                // The lazy pattern takes the first <success> element, and its text must be exactly
                // "true" (case-sensitive), so "True" or a missing tag both lead to the default
                // user id.
                string pattern = "<success>(.*?)</success>";
                Match r = Regex.Match(strout, pattern);

                if (r.Success)
                {
                    if (r.Groups[1].Value == "true")
                    {
                        pattern = "<user_id>(.*)</user_id>";
                        Match r1 = Regex.Match(strout, pattern);
                        if (r1.Length > 0)
                            userId = Convert.ToString(r1.Groups[1].Value);

                        // On success the out value echoes the input, e.g. input 98765 with
                        // <user_id>42</user_id> returns "42" and sets mobileNo to "98765".
                        mobileNo = mobileno;

                        // TRACE
                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("Request Processed Successfully Mobile No: " + mobileNo);
                        Trace("------------------------------------------------------------------------------------------------- ");

                    }
                    else
                    {
                        // On failure the same DefaultUserId config value fills both the return
                        // value and mobileNo; if that key is missing from the config, both become
                        // an empty string.
                        string userIdFromConfig = GetURLFromConfig("DefaultUserId");
                        mobileNo = userIdFromConfig;
                        userId = userIdFromConfig;
                        

                        // TRACE
                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("Request Failed Default Capillary User Id: " + userId);
                        Trace("------------------------------------------------------------------------------------------------- ");
                    }
                }
                else
                {
                    string userIdFromConfig = GetURLFromConfig("DefaultUserId");
                    mobileNo = userIdFromConfig;
                    userId = userIdFromConfig;
                    

                    // TRACE
                    Trace("------------------------------------------------------------------------------------------------- ");
                    Trace("Request Failed Default Capillary User Id: " + userId);
                    Trace("------------------------------------------------------------------------------------------------- ");
                }
                return userId;

            }
            catch (Exception ex)
            {
                // Every failure, including network and config-file errors, is logged first and
                // then rethrown to the caller.
                Logger.LogToFile("Exception Occurred while executing the GetCustomer method in Capillary");
                Logger.LogError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get gift card balance amount 
        /// </summary>
        /// <param name="giftcardno"></param>
        /// <param name="currentValue"></param>
        /// <param name="lifetimeValue"></param>
        public static void GetGiftCardInfo(string giftcardno, out decimal currentValue, out decimal lifetimeValue)
        {
            try
            {
                // Out parameters must be assigned on every path; setting them first means a reply
                // with no <key> element returns 0 and 0 without error.
                currentValue = 0.00M;
                lifetimeValue = 0.00M;

                string getGiftCardInfoAPI = GetURLFromConfig("GetGiftCardInfo");

                RestAPIRestClient rc = new RestAPIRestClient(getGiftCardInfoAPI, HttpVerb.GET, "");
                string strout = rc.MakeRequest(giftcardno, "", "<api-user>", "<api-password>");

                // Trace response details
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("Response After GiftCard request: " + strout);
                Trace("------------------------------------------------------------------------------------------------- ");

                string pattern = "<key>(.*?)</key>";
                Match r = Regex.Match(strout, pattern);

                if (r.Success)
                {
                    if (r.Groups[1].Value == "ERR_RESPONSE_SUCCESS")
                    {
                        // A present but empty element such as <current_value></current_value>
                        // still matches with a length above zero, so Convert.ToDecimal gets "" and
                        // throws.
                        pattern = "<current_value>(.*)</current_value>";
                        Match r1 = Regex.Match(strout, pattern);
                        // Convert.ToDecimal uses the invariant culture, so a value such as "12.50"
                        // parses the same whatever the machine's decimal separator, and
                        // non-numeric text throws FormatException.
                        if (r1.Length > 0)
                            currentValue = Convert.ToDecimal(r1.Groups[1].Value, CultureInfo.InvariantCulture);

                        pattern = "<lifetime_value>(.*)</lifetime_value>";
                        Match r2 = Regex.Match(strout, pattern);
                        if (r2.Length > 0)
                            lifetimeValue = Convert.ToDecimal(r2.Groups[1].Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Any key other than ERR_RESPONSE_SUCCESS ends here with an exception
                        // naming the voucher, which the catch below logs and rethrows.
                        throw new Exception(string.Format("Voucher No: '{0}' is not valid or already redeemed.", giftcardno));
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogToFile("Exception Occurred while executing the GetGiftCardInfo method in Capillary");
                Logger.LogError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Confirm the gift card details after redeeming
        /// </summary>
        /// <param name="requestString"></param>
        public static void ConfirmGiftCardRedemption(string requestString)
        {
            try
            {
                string confirmGiftCardRedemptionAPI = GetURLFromConfig("ConfirmGiftCardRedemption");

                // POST with an empty first argument and requestString as the body, so the caller
                // must build the whole request text.
                RestAPIRestClient rc = new RestAPIRestClient(confirmGiftCardRedemptionAPI, HttpVerb.POST, "");
                string strout = rc.MakeRequest(string.Empty, requestString, "<api-user>", "<api-password>");

                // Trace response details
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("Response After ConfirmGiftCardRedemption: " + strout);
                Trace("------------------------------------------------------------------------------------------------- ");

                string pattern = "<key>(.*?)</key>";
                Match r = Regex.Match(strout, pattern);

                if (r.Success)
                {
                    // Success here is ERR_LOYALTY_SUCCESS, not the ERR_RESPONSE_SUCCESS key that
                    // GetGiftCardInfo checks; a reply without any <key> element returns normally.
                    if (Convert.ToString(r.Groups[1].Value) == "ERR_LOYALTY_SUCCESS")
                    {
                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("Operation was successful.");
                        Trace(strout);
                        Trace("------------------------------------------------------------------------------------------------- ");
                    }
                    
                    else
                    {
                        Trace("------------------------------------------------------------------------------------------------- ");
                        Trace("Operation failed.");
                        Trace(strout);
                        Trace("------------------------------------------------------------------------------------------------- ");
                        // The user sees the failure message before the exception is raised.
                        WindowsHelper.ShowMessage("Operation failed.", MessageBoxIcon.Exclamation);
                        throw new Exception("The Capillary server is not reachable. Can not proceed.");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Exception Occurred while executing the GetGiftCardInfo method in Capillary");
                Logger.LogError(ex);
                // Every exception caught here, including the one thrown just above, is replaced by
                // this one generic message with no inner exception, so callers see only this text
                // while the details go to the log.
                throw new Exception("The Capillary server is not reachable. Can not proceed.");
            }
        }

        /// <summary>
        /// Retrieve Capillary URL based on param name from Capillary.config file
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public static string GetURLFromConfig(string paramName)
        {
            string configValue = "";
            string _filePath;
            try
            {
                // The file is read in full on each call, so edits take effect on the next lookup.
                _filePath = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
                string[] lines = File.ReadAllLines(_filePath);

                foreach (string line in lines)
                {
                    // Each line is split on '|' and only the first two parts count, e.g.
                    // "DefaultUserId|12345|x" yields "12345".
                    string[] configLine = line.Split(new char[] { '|' });

                    // Names are compared exactly and case-sensitively, the last matching line
                    // wins, and an unmatched name returns an empty string. A matching line with no
                    // '|' has no second part, so the index throws and the error is logged and
                    // rethrown.
                    if (configLine[0].ToString() == paramName)
                    {
                        configValue = configLine[1].ToString();
                    }
                }               
                return configValue;
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Exception Occurred while executing the GetGiftCardInfo method in Capillary");
                Logger.LogError(ex);
                throw ex;
            }
        }

        #region Local Functions

        public static string PostRequest(string Postrstring, string filename, string storecode, string Api)
        {
            // Unlike the other calls, this one takes the endpoint directly from Api, parses
            // nothing and has no catch, so the raw reply is returned and exceptions reach the
            // caller unlogged.
            RestAPIRestClient rc = new RestAPIRestClient(Api, HttpVerb.POST);
            string strout = rc.MakeRequest(string.Empty, Postrstring, "<api-user>", "<api-password>");

            return strout;
        }

        #endregion

        /// <summary>
        /// Write trace text to file
        /// </summary>
        /// <param name="text"></param>
        public static void Trace(string text)
        {
            // Each entry gets a fixed tag and the local time, formatted with
            // AppContext.ShortDateTimeFormat, in front of the text.
            Logger.LogToFile("Capillary Voucher Redeem TRACE (Contoso)" + DateTime.Now.ToString(AppContext.ShortDateTimeFormat) + ": " + text);
        }


    }
}
