using System.Collections.Generic;
using System.IO;
using System.Net;
using VeldeBex;

namespace IXLEDEX.Common
{
    /// <summary>
    /// Client of the EasyRewardz loyalty service, as the POS customer search calls it: the
    /// service's address comes from the application setting "ERConfigDetails" (HOSTADDRESS); a
    /// search asks it for the customers matching a name, mobile or membership number and hands
    /// back its XML answer. Without the setting a search answers nothing.
    /// </summary>
    public class EasyRewardIntegrator
    {
        private string _hostAddress = string.Empty;

        public void LoadSettings()
        {
            if (AppContext.HasSettings<Dictionary<string, string>>("ERConfigDetails"))
                AppContext.GetSetting<Dictionary<string, string>>("ERConfigDetails").TryGetValue("HOSTADDRESS", out _hostAddress);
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
    }
}
