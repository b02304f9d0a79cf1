/*
 * Runs the database-driven type registration for the application name NPOS, then checks that the
 * Unity container resolves the server clock as the SQL data access class. It also checks that an
 * empty application name is refused with a BLLException.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The type registrations that Program.Main loads from the database before anything resolves.
    /// </summary>
    [Collection("Program database")]
    public class StartupTests
    {
        [Fact]
        public void RegistrationsFromTheDatabaseResolveTheServerClock()
        {
            TypeRegistrar.RegisterTypesFromDatabase("NPOS");

            IServerDateTimeProvider clock = Unity.Instance.Resolve<IServerDateTimeProvider>();

            Assert.IsType<DataAccessBaseSQL>(clock);
            // The server's time must fall within five minutes of the local clock on either side.
            Assert.InRange(clock.GetServerDateTime(), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        [Fact]
        public void RegistrationWithoutAnApplicationNameIsRefused()
        {
            BLLException error = Assert.Throws<BLLException>(() => TypeRegistrar.RegisterTypesFromDatabase(""));

            Assert.Equal("Application name not supplied.", error.Message);
        }
    }
}
