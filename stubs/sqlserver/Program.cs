// Stand-in for SQL Server for this project's tests: listens on 127.0.0.1 and speaks TDS 7.4 to
// System.Data.SqlClient, handing every statement to PostgreSQL (which does the real work).
// Usage: sqlserver-standin --port 14330 --pg "Host=127.0.0.1;Port=55432;Username=postgres;Database=framework" [--log]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Defaults to 14330, not SQL Server's usual 1433.
            int port = 14330;
            string pg = null;
            bool log = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--pg" && i + 1 < args.Length) pg = args[++i];
                else if (args[i] == "--log") log = true;
            }
            if (pg == null)
            {
                Console.Error.WriteLine("usage: sqlserver-standin --port <port> --pg <PostgreSQL connection string> [--log]");
                return 2;
            }

            var csb = new NpgsqlConnectionStringBuilder(pg) { SearchPath = "public,pg_catalog", Pooling = false };
            using (var conn = new NpgsqlConnection(csb.ConnectionString))
            {
                conn.Open();
                string compat = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "compat.sql"));
                using (var cmd = new NpgsqlCommand(compat, conn)) cmd.ExecuteNonQuery();
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var c = new TdsConnection(client, csb.ConnectionString, log);
                new Thread(c.Run) { IsBackground = true }.Start();
            }
        }
    }
}
