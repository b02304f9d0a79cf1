// Stand-in for the outside assembly LicenseManager: the licence server. It holds no licence, so
// it refuses every request; no key, setting or date changes that.
using System.ServiceModel;

namespace LicenseManager.Types
{
    /// <summary>
    /// Licence server that refuses: no session is ever granted, no feature is ever licensed.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class POSLicenseService : IPOSLService
    {
        /// <summary>
        /// Code of every refused session check: no licence is installed on this server.
        /// </summary>
        public const string NoLicenceCode = "020";

        /// <summary>
        /// Code of a logout for a session this server never granted.
        /// </summary>
        public const string NoSessionCode = "030";

        public string CheckSession(string token, string clientMachineName)
        {
            return NoLicenceCode + " No licence is installed on the licence server.";
        }

        public string Logout(int userId, string token, string clientMachineName)
        {
            return NoSessionCode + " No licence session is open for this user.";
        }

        public string GetFeatures(string clientMachineName)
        {
            return NoLicenceCode;
        }
    }
}
