/*
 * Tests of how the EasyRewardz integrator reports failures, using the message it hands back.
 * LoadSettings reads the ERConfigDetails setting, so each test removes or adds that setting before
 * calling it. One test runs with no host address. The other runs against a local HttpListener that
 * answers a single request with a refusal and records the path and query it was called with.
 * Dispose removes the setting after every test so it does not reach the rest of the collection.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IXLEDEX.Common;
using Microsoft.Practices.Unity;
using VeldeBex;
using Xunit;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// The EasyRewardz calls of the invoice screen as its presenters make them: an empty
    /// message is taken for the service's yes, so a call the service did not answer with yes must
    /// hand back a reason, whether no service address is set or the service refuses.
    /// </summary>
    [Collection("Program database")]
    public class EasyRewardzTests : IDisposable
    {
        public void Dispose()
        {
            AppContext.RemoveSetting<Dictionary<string, string>>("ERConfigDetails");
        }

        [Fact]
        public void WithoutServiceAddressNoOTPIsConfirmed()
        {
            // The setting is removed again at the start, so this test does not depend on what
            // another test left in AppContext.
            AppContext.RemoveSetting<Dictionary<string, string>>("ERConfigDetails");
            EasyRewardIntegrator integrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
            integrator.LoadSettings();

            // Format "N" gives 32 hex digits with no hyphens, so each run sends a new id.
            integrator.ConfirmOTP(Guid.NewGuid().ToString("N"), "15 Dec 2026", "9876543210", "1234", out string message);
            string reason;
            bool available = integrator.TestService(out reason);

            // A non-empty message means the OTP was not confirmed.
            Assert.NotEqual(string.Empty, message);
            Assert.False(available);
        }

        [Fact]
        public void RefusedCouponOTPGivesTheServiceReason()
        {
            // Port 0 lets the system choose a free port. Its number is read and the listener is
            // stopped so that HttpListener can bind to it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string host = "http://127.0.0.1:" + port;
            using (HttpListener service = new HttpListener())
            {
                service.Prefixes.Add(host + "/");
                service.Start();
                // The background task serves exactly one request. It returns that request's path
                // and query so the test can check which call was made.
                Task<string> asked = Task.Run(() =>
                {
                    HttpListenerContext call = service.GetContext();
                    // The reply carries ReturnCode 1 with ReturnMessage Invalid OTP, and the test
                    // expects that text to come back as the message.
                    byte[] answer = Encoding.UTF8.GetBytes("<Response><ReturnCode>1</ReturnCode><ReturnMessage>Invalid OTP</ReturnMessage></Response>");
                    call.Response.OutputStream.Write(answer, 0, answer.Length);
                    call.Response.Close();
                    return call.Request.Url.PathAndQuery;
                });
                // The host is added before LoadSettings, which is where the integrator reads it.
                AppContext.AddSetting("ERConfigDetails", new Dictionary<string, string> { { "HOSTADDRESS", host } });
                EasyRewardIntegrator integrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
                integrator.LoadSettings();

                integrator.ValidateCouponOTP("R-17", "4321", out string message);

                Assert.Equal("Invalid OTP", message);
                // Result waits for the served request; the expected path shows that requestId and
                // otp are sent as query parameters.
                Assert.Equal("/ValidateCouponOTP?requestId=R-17&otp=4321", asked.Result);
            }
        }
    }
}
