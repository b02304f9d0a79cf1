using System;
using System.Data;
using System.Net;
using System.ServiceModel;
using LicenseManager.Types;
using NPOS.LicenseHelper.Business;
using VeldeBex;

namespace NPOS.LicenseHelper
{
    /// <summary>
    /// Client of the licence server (IPOSLService over net.tcp on the machine and port of the
    /// licence settings). Every reply begins with a three-digit code; only "100" grants a
    /// session. A request that gets no valid answer is refused with one of the client's own codes.
    /// </summary>
    public class POSLicenseHelper
    {
        private const string DefaultPort = "9000";
        private static readonly POSLicenseHelper _instance = new POSLicenseHelper();

        private POSLicenseHelper()
        {
        }

        public static POSLicenseHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Asks the licence server to open or confirm the session held under the token.
        /// </summary>
        public string CheckSession(string token, string serverMachineName, string serverPort,
            string domain, string domainUserName, string domainPassword)
        {
            return Call(serverMachineName, serverPort, domain, domainUserName, domainPassword,
                service => service.CheckSession(token ?? string.Empty, Environment.MachineName));
        }

        /// <summary>
        /// Releases the user's session: "SUCCESS", or a reply that begins with the error code.
        /// </summary>
        public string Logout(int userId, string token, string serverMachineName, string serverPort,
            string domain, string domainUserName, string domainPassword)
        {
            return Call(serverMachineName, serverPort, domain, domainUserName, domainPassword,
                service => service.Logout(userId, token ?? string.Empty, Environment.MachineName));
        }

        /// <summary>
        /// The licensed features as "#code|date|hash#" items; a bare code when none is licensed.
        /// </summary>
        public string GetFeatures(string serverMachineName, string serverPort,
            string domain, string domainUserName, string domainPassword)
        {
            return Call(serverMachineName, serverPort, domain, domainUserName, domainPassword,
                service => service.GetFeatures(Environment.MachineName));
        }

        public string GetErrorDetails(int errorCode)
        {
            return LicenseCodes.GetText(errorCode);
        }

        /// <summary>
        /// The licence server settings of the POS database (MACHINENAME, PORT, DOMAIN,
        /// DOMAINUSERNAME, DOMAINPASSWORD). When they cannot be read, the error is logged and the
        /// table comes back without rows, as for no settings.
        /// </summary>
        public DataSet GetLICSSettings()
        {
            try
            {
                return new LICSSettingsDataAccess().GetLICSSettings();
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Licence settings could not be read.");
                Logger.LogError(ex);

                DataSet empty = new DataSet();
                DataTable table = empty.Tables.Add("LICSSettings");
                foreach (string column in new[] { "MACHINENAME", "PORT", "DOMAIN", "DOMAINUSERNAME", "DOMAINPASSWORD" })
                    table.Columns.Add(column, typeof(string));
                return empty;
            }
        }

        private static string Call(string serverMachineName, string serverPort, string domain,
            string domainUserName, string domainPassword, Func<IPOSLService, string> operation)
        {
            if (string.IsNullOrEmpty(serverMachineName))
                return Refusal(LicenseCodes.SettingsNotFound, "no licence server machine name");

            if (string.IsNullOrEmpty(serverPort))
                serverPort = DefaultPort;

            string address = "net.tcp://" + serverMachineName + ":" + serverPort + "/POSLicenseManagerWCF";
            ChannelFactory<IPOSLService> factory = null;
            IPOSLService service = null;
            try
            {
                factory = new ChannelFactory<IPOSLService>(new NetTcpBinding(), new EndpointAddress(address));
                if (!string.IsNullOrEmpty(domainUserName))
                    factory.Credentials.Windows.ClientCredential = new NetworkCredential(domainUserName, domainPassword, domain);

                service = factory.CreateChannel();
                string reply = operation(service);
                ((IClientChannel)service).Close();
                factory.Close();

                if (reply == LicenseCodes.LogoutSucceeded || HasCode(reply))
                    return reply;

                return Refusal(LicenseCodes.InvalidReply, "reply '" + reply + "'");
            }
            catch (Exception ex)
            {
                if (service != null)
                    ((IClientChannel)service).Abort();
                if (factory != null)
                    factory.Abort();

                Logger.LogToFile("Licence server " + address + " not reachable: " + ex.Message);
                return Refusal(LicenseCodes.ServerNotReachable, ex.Message);
            }
        }

        private static bool HasCode(string reply)
        {
            return reply != null && reply.Length >= 3
                && char.IsDigit(reply[0]) && char.IsDigit(reply[1]) && char.IsDigit(reply[2]);
        }

        private static string Refusal(int code, string reason)
        {
            return code.ToString("000") + " " + reason;
        }
    }
}
