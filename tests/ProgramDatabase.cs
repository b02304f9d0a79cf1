using System;
using System.IO;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// Points the program's configuration at VeldeBex.config beside the tests, as Program.Main
    /// does beside NPOS.exe; the database behind it is the SQL Server stand-in that
    /// scripts/test.sh starts.
    /// </summary>
    public sealed class ProgramDatabase
    {
        public ProgramDatabase()
        {
            VeldeBex.AppConfig.Change(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VeldeBex.config"));
        }
    }

    [CollectionDefinition("Program database")]
    public sealed class ProgramDatabaseCollection : ICollectionFixture<ProgramDatabase>
    {
    }
}
