using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using VeldeBex;

namespace IXLEDEX.Common
{
    /// <summary>
    /// Client of the EasyRewardz loyalty service, as the POS customer search calls it: the
    /// service's address comes from the application setting "ERConfigDetails" (HOSTADDRESS); a
    /// search asks it for the customers matching a name, mobile or membership number and hands
    /// back its XML answer. Without the setting a search answers nothing. The coupon, points and
    /// customer calls go the same way ("&lt;HOSTADDRESS&gt;/&lt;call&gt;?name=value&amp;..."); an answer
    /// whose ReturnCode is not 0 is a failure, its ReturnMessage the reason handed back.
    /// </summary>
    public class EasyRewardIntegrator
    {
        private string _hostAddress = string.Empty;
        private bool _restrictBenefitforCreditNoteReceived;

        /// <summary>
        /// True when the setting "ERConfigDetails" has RESTRICTBENEFITFORCREDITNOTERECEIVED "True":
        /// the credit notes received on a bill earn no points.
        /// </summary>
        public bool RestrictBenefitforCreditNoteReceived
        {
            get { return _restrictBenefitforCreditNoteReceived; }
        }

        public void LoadSettings()
        {
            if (AppContext.HasSettings<Dictionary<string, string>>("ERConfigDetails"))
            {
                Dictionary<string, string> configData = AppContext.GetSetting<Dictionary<string, string>>("ERConfigDetails");
                configData.TryGetValue("HOSTADDRESS", out _hostAddress);
                configData.TryGetValue("RESTRICTBENEFITFORCREDITNOTERECEIVED", out string restrictBenefit);
                bool.TryParse(restrictBenefit, out _restrictBenefitforCreditNoteReceived);
            }
        }

        public void SearchCustomer(string customerFirstName, string customerLastName, string mobile, string membershipNumber, out string returnString)
        {
            returnString = string.Empty;
            if (string.IsNullOrEmpty(_hostAddress))
                return;
            string url = _hostAddress + "/SearchCustomer?firstName=" + WebUtility.UrlEncode(customerFirstName)
                + "&lastName=" + WebUtility.UrlEncode(customerLastName) + "&mobile=" + WebUtility.UrlEncode(mobile)
                + "&membershipNo=" + WebUtility.UrlEncode(membershipNumber);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                returnString = reader.ReadToEnd();
        }

        /// <summary>True when the service answers; otherwise errorMessage says why not.</summary>
        public bool TestService(out string errorMessage)
        {
            try
            {
                CallService("TestService", out errorMessage);
            }
            catch (WebException ex)
            {
                errorMessage = ex.Message;
            }
            return string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Checks the customer's coupon with the service and hands back its terms: the activity id
        /// the later coupon calls go by, the discount type (0 percent, 1 or 2 amount) and value,
        /// the store's offer code (promoCode) and the discount's cap.
        /// </summary>
        public void ValidateCoupon(string mobile, string transactionDate, decimal transactionAmount, string couponCode, out string errorMessage,
            out string activityId, out int discountType, out decimal benefitDiscountValue, out int minRedemptionValue,
            out int allowAggregateRedemption, out int allowRedemption, out string promoCode, out decimal maxDiscountCapping)
        {
            string answer = CallService("ValidateCoupon", out errorMessage, "mobile", mobile, "transactionDate", transactionDate,
                "transactionAmount", ToText(transactionAmount), "couponCode", couponCode);
            activityId = ReadValue(answer, "ActivityId");
            discountType = (int)ToDecimal(ReadValue(answer, "DiscountType"));
            benefitDiscountValue = ToDecimal(ReadValue(answer, "BenefitDiscountValue"));
            minRedemptionValue = (int)ToDecimal(ReadValue(answer, "MinRedemptionValue"));
            allowAggregateRedemption = (int)ToDecimal(ReadValue(answer, "AllowAggregateRedemption"));
            allowRedemption = (int)ToDecimal(ReadValue(answer, "AllowRedemption"));
            promoCode = ReadValue(answer, "PromoCode");
            maxDiscountCapping = ToDecimal(ReadValue(answer, "MaxDiscountCapping"));
        }

        /// <summary>Checks the OTP the customer got for the coupon of the request; an empty errorMessage means it passed.</summary>
        public void ValidateCouponOTP(string requestId, string otp, out string errorMessage)
        {
            CallService("ValidateCouponOTP", out errorMessage, "requestId", requestId, "otp", otp);
        }

        /// <summary>Releases the coupon the request blocked, so the customer can use it again.</summary>
        public void UnblockCoupon(string requestId, string couponCode, out string errorMessage, out string response)
        {
            response = CallService("UnblockCoupon", out errorMessage, "requestId", requestId, "couponCode", couponCode);
        }

        /// <summary>Uses up the coupon on the saved bill, with the discount the bill gave for it.</summary>
        public void RedeemCoupon(string requestId, string couponCode, string billNo, decimal redeemedValue, string otp, decimal netPayable,
            out string errorMessage, out string response)
        {
            response = CallService("RedeemCoupon", out errorMessage, "requestId", requestId, "couponCode", couponCode, "billNo", billNo,
                "redeemedValue", ToText(redeemedValue), "otp", otp, "netPayable", ToText(netPayable));
        }

        /// <summary>Earns the customer points on the saved bill; accruedPoints is what the service granted.</summary>
        public void AccruePoints(string billNo, string billDate, string remarks, decimal netAmount, string mobile, decimal amountWithPromo,
            decimal amountWithoutPromo, out decimal accruedPoints, out string errorMessage)
        {
            string answer = CallService("AccruePoints", out errorMessage, "billNo", billNo, "billDate", billDate, "remarks", remarks,
                "netAmount", ToText(netAmount), "mobile", mobile, "amountWithPromo", ToText(amountWithPromo),
                "amountWithoutPromo", ToText(amountWithoutPromo));
            accruedPoints = ToDecimal(ReadValue(answer, "AccruedPoints"));
        }

        /// <summary>
        /// Asks the service to hold the points to redeem on the bill being made and to send the
        /// customer an OTP; benefitAmount is the discount the service grants for them.
        /// </summary>
        public void CheckForEasyPointsRedemption(string pseudoNumber, string transactionDate, string remarks, decimal netPayable, string mobile,
            string redemptionDate, decimal pointsToRedeem, out decimal benefitAmount, out string errorMessage)
        {
            string answer = CallService("CheckForEasyPointsRedemption", out errorMessage, "pseudoNumber", pseudoNumber,
                "transactionDate", transactionDate, "remarks", remarks, "netPayable", ToText(netPayable), "mobile", mobile,
                "redemptionDate", redemptionDate, "pointsToRedeem", ToText(pointsToRedeem));
            benefitAmount = ToDecimal(ReadValue(answer, "BenefitAmount"));
        }

        /// <summary>Sends the customer a new OTP for the points held under the pseudo number.</summary>
        public void ResendOTP(string pseudoNumber, string transactionDate, out string errorMessage)
        {
            CallService("ResendOTP", out errorMessage, "pseudoNumber", pseudoNumber, "transactionDate", transactionDate);
        }

        /// <summary>Checks the customer's OTP for the points held under the pseudo number; an empty errorMessage means it passed.</summary>
        public void ConfirmOTP(string pseudoNumber, string transactionDate, string mobile, string otp, out string errorMessage)
        {
            CallService("ConfirmOTP", out errorMessage, "pseudoNumber", pseudoNumber, "transactionDate", transactionDate, "mobile", mobile, "otp", otp);
        }

        /// <summary>Hands back to the customer the points held under the pseudo number.</summary>
        public void ReleaseRedemptionPoints(string pseudoNumber, string transactionDate, string mobile, out string errorMessage)
        {
            CallService("ReleaseRedemptionPoints", out errorMessage, "pseudoNumber", pseudoNumber, "transactionDate", transactionDate, "mobile", mobile);
        }

        /// <summary>Redeems the held points on the saved bill; isSuccessful is true when the service took it.</summary>
        public void ConfirmEasyPointsRedemption(string pseudoNumber, string otp, string mobile, string transactionDate, string referenceNumber,
            string billNo, decimal netAmount, decimal amountWithPromo, decimal amountWithoutPromo, string remarks,
            out string errorMessage, out bool isSuccessful)
        {
            CallService("ConfirmEasyPointsRedemption", out errorMessage, "pseudoNumber", pseudoNumber, "otp", otp, "mobile", mobile,
                "transactionDate", transactionDate, "referenceNumber", referenceNumber, "billNo", billNo, "netAmount", ToText(netAmount),
                "amountWithPromo", ToText(amountWithPromo), "amountWithoutPromo", ToText(amountWithoutPromo), "remarks", remarks);
            isSuccessful = string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>The points the customer may redeem now.</summary>
        public void CheckAvailablePointsToRedeem(string mobile, out decimal availablePoints, out string errorMessage)
        {
            string answer = CallService("CheckAvailablePointsToRedeem", out errorMessage, "mobile", mobile);
            availablePoints = ToDecimal(ReadValue(answer, "AvailablePoints"));
        }

        /// <summary>Enrols the customer with EasyRewardz; dateOfBirth is day, month, year without separators ("05031990").</summary>
        public void RegisterCustomerAccount(string customerFirstName, string customerLastName, string dateOfBirth, string PIN, string email,
            string mobile, string gender, string membershipNumber, out string errorMessage)
        {
            CallService("RegisterCustomerAccount", out errorMessage, "firstName", customerFirstName, "lastName", customerLastName,
                "dateOfBirth", dateOfBirth, "pin", PIN, "email", email, "mobile", mobile, "gender", gender, "membershipNo", membershipNumber);
        }

        /// <summary>
        /// One call to the service, as SearchCustomer makes it (GET, the values URL-encoded), its
        /// XML answer handed back. Without the host address nothing is sent and errorMessage says so.
        /// </summary>
        private string CallService(string call, out string errorMessage, params string[] namesAndValues)
        {
            errorMessage = string.Empty;
            if (string.IsNullOrEmpty(_hostAddress))
            {
                errorMessage = "EasyRewardz service address (ERConfigDetails HOSTADDRESS) is not set.";
                return string.Empty;
            }
            StringBuilder url = new StringBuilder(_hostAddress + "/" + call);
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                url.Append(i == 0 ? "?" : "&").Append(namesAndValues[i]).Append("=").Append(WebUtility.UrlEncode(namesAndValues[i + 1] ?? string.Empty));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.ToString());
            request.Method = "GET";
            string answer;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                answer = reader.ReadToEnd();
            string returnCode = ReadValue(answer, "ReturnCode");
            if (returnCode != "0")
            {
                errorMessage = ReadValue(answer, "ReturnMessage");
                if (string.IsNullOrEmpty(errorMessage))
                    errorMessage = "EasyRewardz answered " + call + " with return code '" + returnCode + "'.";
            }
            return answer;
        }

        private static string ReadValue(string answer, string element)
        {
            Match match = Regex.Match(answer, "<" + element + ">(.*?)</" + element + ">", RegexOptions.Singleline);
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value.Trim()) : string.Empty;
        }

        private static decimal ToDecimal(string text)
        {
            decimal value;
            decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private static string ToText(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
