// Stand-in for the outside assembly LicenseManager: the service contract of the licence server
// that IXLEDEX.LicenseService hosts over net.tcp and NPOS.LicenseHelper calls.
using System.ServiceModel;

namespace LicenseManager.Types
{
    /// <summary>
    /// Licence server operations. Every reply starts with a three-digit code; "100" grants a
    /// session, "SUCCESS" is the reply to a successful logout.
    /// </summary>
    [ServiceContract(Namespace = "urn:LicenseManager.Types")]
    public interface IPOSLService
    {
        /// <summary>
        /// Opens or confirms the licence session identified by the token of the client machine.
        /// </summary>
        [OperationContract]
        string CheckSession(string token, string clientMachineName);

        /// <summary>
        /// Releases the session of the user held under the token.
        /// </summary>
        [OperationContract]
        string Logout(int userId, string token, string clientMachineName);

        /// <summary>
        /// The licensed features, each as "#code|yyyyMMdd or 0|hash#"; a code alone when refused.
        /// </summary>
        [OperationContract]
        string GetFeatures(string clientMachineName);
    }
}
