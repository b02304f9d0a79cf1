using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using IXLEDEX.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Types;
using AppContext = VeldeBex.AppContext;

namespace NPOS.Tests
{
    /// <summary>
    /// What a test needs before it drives a screen: the program's registrations and admin logged
    /// in, and rows that come from the head office (read-only masters), written as the data sync
    /// would write them.
    /// </summary>
    public static class TestData
    {
        public static void LogInAsAdmin()
        {
            RegisterTypes();
            NPOSUser user = new NPOSUser();
            user.Login("admin", "admin");
            AppContext.User = user;
        }

        /// <summary>
        /// The program's registrations, as its start makes them once a run. The registrar keeps
        /// the rows it read in a static table that each call adds to: each test's call starts from
        /// an empty table, else it registers the rows of every earlier call again (and the suite
        /// ran slower test by test).
        /// </summary>
        public static void RegisterTypes()
        {
            ((DataSet)typeof(TypeRegistrar).GetField("typesDatabase", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            TypeRegistrar.RegisterTypesFromDatabase("NPOS");
        }

        /// <summary>A name no other test run has used.</summary>
        public static string UniqueName(string prefix)
        {
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Runs the SQL with the parameters given as name, value, name, value...</summary>
        public static void Execute(string sql, params object[] parameters)
        {
            Database db = DatabaseFactory.CreateDatabase("POSLiteSQL");
            db.ExecuteNonQuery(Command(db, sql, parameters));
        }

        public static object Read(string sql, params object[] parameters)
        {
            Database db = DatabaseFactory.CreateDatabase("POSLiteSQL");
            return db.ExecuteScalar(Command(db, sql, parameters));
        }

        private static DbCommand Command(Database db, string sql, object[] parameters)
        {
            DbCommand command = db.GetSqlStringCommand(sql);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                object value = parameters[i + 1];
                DbType type = value is int ? DbType.Int32 : value is decimal ? DbType.Decimal : DbType.String;
                db.AddInParameter(command, (string)parameters[i], type, value);
            }
            return command;
        }
    }
}
