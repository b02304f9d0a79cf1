/*
 * Builds one trace line: local time to milliseconds in 12-hour form, the sender's text, then the
 * message.
 */
using System;

namespace IXLEDEX.Common
{
    public static class TraceFormatter
    {
        public static string Format(object sender, string message)
        {
            return string.Format("{0} {1} {2}", DateTime.Now.ToString("dd/MMM/yyyy hh:mm:ss:fff"), sender.ToString(), message);
        }
    }
}
