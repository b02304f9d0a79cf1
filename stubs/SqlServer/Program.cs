// Stand-in for SQL Server: a TDS 7.4 listener on 127.0.0.1 that hands each batch and
// stored-procedure call of the program to PostgreSQL through Npgsql.
//
// Settings (argument, else environment variable, else default):
//   --port N        NPOS_TDS_PORT     14330        TCP port on 127.0.0.1
//   --pg CONN       NPOS_PG           Host=127.0.0.1;Port=54329;Username=postgres;Include Error Detail=true
//                   (the database is the login's Initial Catalog, lower-cased)
//   --names DIR     NPOS_DB_SCRIPTS   (none)       folder of the schema scripts; the letter case of
//                   the names written there is given back in result column names
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>The PostgreSQL connection settings (without a database), for pg_dump and pg_restore.</summary>
        public static string PgSettings { get; private set; }

        public static int Main(string[] args)
        {
            int port = int.Parse(Setting(args, "--port", "NPOS_TDS_PORT", "14330"));
            string pg = Setting(args, "--pg", "NPOS_PG", "Host=127.0.0.1;Port=54329;Username=postgres;Include Error Detail=true");
            PgSettings = pg;
            string names = Setting(args, "--names", "NPOS_DB_SCRIPTS", null);
            if (!string.IsNullOrEmpty(names))
                NameCase.LoadFolder(names);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", PostgreSQL: " + pg);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var thread = new Thread(() => new TdsSession(client, pg).Run());
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static string Setting(string[] args, string name, string env, string fallback)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                    return args[i + 1];
            }
            string value = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
