namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// The SMS gateway of the store, read at start and kept in the AppContext setting
    /// "SMSGatewaySettings".
    /// </summary>
    public class SMSGatewaySettings
    {
        public string URL { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Port { get; set; }
        public int CountryPrefix { get; set; }
        public int IncludeISDCode { get; set; }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int HTTPRequestTimeout { get; set; }
    }
}
