/*
 * Generates six-digit one-time codes from a cryptographic random source and sends them by SMS
 * through the configured gateway. Sending reports failure through a false result and errorReason
 * rather than by throwing.
 */
using System;
using System.Security.Cryptography;
using VeldeBex;

namespace IXLEDEX.SharedBusiness.Business
{
    public static class OTPGenerateandSend
    {
        public static int? Generate()
        {

            byte[] bytes = new byte[4];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(bytes);
            }
            // The four random bytes form an unsigned integer; modulo 899999 gives 0 to 899998, so
            // the code always lies between 100000 and 999998 and is never null.
            int? returnValue = 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 899999);

            return returnValue;

        }

        public static bool SendOTP(int? OTP, string globalPOSBillCNNo, string customerMobile, out string errorReason)
        {
            try
            {
                var url = VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").URL;
                errorReason = string.Empty;
                // An empty or missing gateway URL fails before any message is built or sent.
                if (string.IsNullOrEmpty(url))
                {
                    errorReason = "OTP configuration is not proper. Please retry using correct OTP configuration";
                    VeldeBex.Logger.LogToFile("URL is missing for sending OTP code.");
                    return false;
                }

                string message = "";

                message = string.Format("OTP : {0} for credit note {1} adjustment .", OTP, globalPOSBillCNNo);
                string recipient = customerMobile;


                VeldeBex.Logger.LogToFile(string.Format("Sending OTP for credit note '{0}' to the recipient '{1}'.", globalPOSBillCNNo, recipient));

                // Each gateway setting is read again from the application context; the country
                // prefix defaults to empty, and the timeout and ISD flag to 0.
                string outputXML = SMSSender.Send(message
                    , new string[] { recipient }
                    , url
                    , VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").UserName
                    , VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Password
                    , VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").Port,
                    DBValueToCLRConverter.ToString(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").CountryPrefix, string.Empty)
                    , DBValueToCLRConverter.ToInt(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").HTTPRequestTimeout, 0)
                    , DBValueToCLRConverter.ToInt(VeldeBex.AppContext.GetSetting<SMSGatewaySettings>("SMSGatewaySettings").IncludeISDCode, 0), 160, 10);

                VeldeBex.Logger.LogToFile("OTP sent successfully.");
                VeldeBex.Logger.LogToFile(outputXML);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a failure while reading settings, becomes a false
                // result with its message in errorReason.
                errorReason = ex.Message;
                VeldeBex.Logger.LogToFile("Could not send OTP : Reason - " + errorReason);
                return false;
            }
        }


    }
}
