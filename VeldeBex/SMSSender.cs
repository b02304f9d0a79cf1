using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace VeldeBex
{
    /// <summary>
    /// Sends text messages through an HTTP gateway. The gateway URL is a template whose
    /// placeholders #USER#, #PASSWORD#, #PORT#, #MOBILE# (comma-separated numbers) and #MESSAGE#
    /// are replaced (URL-encoded) for each request.
    /// </summary>
    public static class SMSSender
    {
        /// <summary>
        /// Sends the message (cut into parts of at most <paramref name="maxMessageLength"/>
        /// characters) to the recipients, at most <paramref name="recipientsPerRequest"/> numbers
        /// a request. With <paramref name="includeISDCode"/> = 1 the country prefix is put before
        /// each number that lacks it. Returns the gateway's responses, one a line.
        /// </summary>
        public static string Send(string message, string[] recipients, string url, string userName, string password, string port,
            string countryPrefix, int timeoutSeconds, int includeISDCode, int maxMessageLength, int recipientsPerRequest)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentException("The SMS gateway URL is not configured.", "url");
            if (string.IsNullOrEmpty(message) || recipients == null)
                return string.Empty;

            List<string> numbers = new List<string>();
            foreach (string recipient in recipients)
            {
                string number = (recipient ?? string.Empty).Trim();
                if (number.Length == 0)
                    continue;
                if (includeISDCode == 1 && !string.IsNullOrEmpty(countryPrefix) && !number.StartsWith(countryPrefix, StringComparison.Ordinal))
                    number = countryPrefix + number;
                numbers.Add(number);
            }

            List<string> parts = new List<string>();
            int partLength = maxMessageLength > 0 ? maxMessageLength : message.Length;
            for (int start = 0; start < message.Length; start += partLength)
                parts.Add(message.Substring(start, Math.Min(partLength, message.Length - start)));

            int batchSize = recipientsPerRequest > 0 ? recipientsPerRequest : Math.Max(numbers.Count, 1);
            StringBuilder responses = new StringBuilder();
            for (int first = 0; first < numbers.Count; first += batchSize)
            {
                string mobiles = string.Join(",", numbers.GetRange(first, Math.Min(batchSize, numbers.Count - first)).ToArray());
                foreach (string part in parts)
                {
                    string requestUrl = url.Replace("#USER#", Uri.EscapeDataString(userName ?? string.Empty))
                        .Replace("#PASSWORD#", Uri.EscapeDataString(password ?? string.Empty))
                        .Replace("#PORT#", Uri.EscapeDataString(port ?? string.Empty))
                        .Replace("#MOBILE#", Uri.EscapeDataString(mobiles))
                        .Replace("#MESSAGE#", Uri.EscapeDataString(part));
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
                    if (timeoutSeconds > 0)
                        request.Timeout = timeoutSeconds * 1000;
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        responses.AppendLine(reader.ReadToEnd());
                }
            }
            return responses.ToString().TrimEnd();
        }
    }
}
