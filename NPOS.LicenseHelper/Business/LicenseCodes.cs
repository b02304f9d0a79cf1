namespace NPOS.LicenseHelper.Business
{
    /// <summary>
    /// The three-digit codes that begin every licence reply. Codes from 900 up are the client's
    /// own, for requests that never got an answer from the licence server.
    /// </summary>
    public static class LicenseCodes
    {
        /// <summary>
        /// The licence server granted the session.
        /// </summary>
        public const string SessionGranted = "100";

        /// <summary>
        /// Reply of a successful logout.
        /// </summary>
        public const string LogoutSucceeded = "SUCCESS";

        public const int SettingsNotFound = 901;
        public const int ServerNotReachable = 902;
        public const int InvalidReply = 903;

        /// <summary>
        /// Text of a code. The client knows texts only for its own codes; any other code gets a
        /// plain message that names it.
        /// </summary>
        public static string GetText(int code)
        {
            switch (code)
            {
                case SettingsNotFound:
                    return string.Format("The licence server is not configured (licence code {0:000}).", code);
                case ServerNotReachable:
                    return string.Format("The licence server could not be reached (licence code {0:000}).", code);
                case InvalidReply:
                    return string.Format("The licence server gave an invalid reply (licence code {0:000}).", code);
                default:
                    return string.Format("The licence check failed (licence code {0:000}).", code);
            }
        }
    }
}
