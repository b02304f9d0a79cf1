/*
 * Tests of NPOSUser.Login against the seeded users: the right admin password authenticates with
 * admin rights, and a wrong one throws and leaves the user unauthenticated.
 */
using System;
using IXLEDEX.Security.Business;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The login's authentication (frmLogin calls NPOSUser.Login) against the seeded users.
    /// </summary>
    [Collection("Program database")]
    public class LoginTests
    {
        public LoginTests()
        {
            // Only the types are registered; there is no login here, because logging in is what
            // the tests exercise.
            TestData.RegisterTypes();
        }

        [Fact]
        public void AdminLogsInWithTheSeededPassword()
        {
            NPOSUser user = new NPOSUser();

            user.Login("admin", "admin");

            Assert.True(user.Identity.IsAuthenticated);
            Assert.True(user.HasAdminRights());
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            NPOSUser user = new NPOSUser();

            // The exception is captured so the user's state can still be checked after the failed
            // login.
            Exception error = Record.Exception(() => user.Login("admin", "not-the-password"));

            Assert.NotNull(error);
            Assert.False(user.Identity.IsAuthenticated);
        }
    }
}
