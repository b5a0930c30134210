using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// Starts stubs/SqlServer on 127.0.0.1 with a fresh database made from Database/Dravitec.sql,
    /// at the port that the tests' App.config names, and stops it after the tests.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        private readonly Process server;

        public SqlServerFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until it reaches the folder holding
            // Dravitec.sln.
            while (!File.Exists(Path.Combine(root, "Dravitec.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

            // When several builds of the stub exist, the most recently written one is used. First
            // throws if there is none.
            string dll = Directory.GetFiles(Path.Combine(root, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            string schema = Path.Combine(root, "src", "Database", "Dravitec.sql");
            // The port is the part after the comma in a "host,port" Data Source. A Data Source
            // without a comma throws here.
            string port = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["Dravitec"].ConnectionString).DataSource.Split(',')[1];

            // The paths are quoted so that folders with spaces still reach the stub as single
            // arguments.
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " \"" + schema + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            string line;
            // Blocks until the stub reports "listening". A null line means its output ended before
            // that.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening"))
            {
            }
            if (line == null)
                throw new InvalidOperationException("stubs/SqlServer did not start");
        }

        public void Dispose()
        {
            // Closing its input asks the stub to stop. If it is still running after 5 seconds, it
            // is killed.
            server.StandardInput.Close();
            if (!server.WaitForExit(5000))
                server.Kill();
        }
    }

    /// <summary>
    /// All tests in the "Database" collection share one fixture, and so one server and database.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<SqlServerFixture>
    {
    }

    /// <summary>
    /// Queries of the tests' own on the program's connection string (arguments are bound as @p0, @p1, ...),
    /// and the client and administration that many tests start from.
    /// </summary>
    internal static class TestDb
    {
        public static List<object[]> Rows(string sql, params object[] args)
        {
            return Run(sql, args, cmd =>
            {
                var rows = new List<object[]>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        // NULL columns come back as DBNull.Value, not null.
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                return rows;
            });
        }

        public static object Scalar(string sql, params object[] args)
        {
            return Run(sql, args, cmd => cmd.ExecuteScalar());
        }

        public static void Execute(string sql, params object[] args)
        {
            Run(sql, args, cmd => cmd.ExecuteNonQuery());
        }

        // a client saved as CreateClientPage saves it; its ClientID is read back by its AlternateClientID
        public static int NewClient(ClientModel client)
        {
            Assert.True(new ClientService().InsertClient(client));
            // Single fails unless exactly one client has this AlternateClientID, so each test
            // needs its own.
            return Convert.ToInt32(Assert.Single(Rows("SELECT ClientID FROM Client WHERE AlternateClientID = @p0", client.AlternateClientID))[0]);
        }

        // an open administration saved as CreateAdministrationPage saves it; the id the page then goes on with
        public static int NewAdministration(int clientId, string title, string description)
        {
            var service = new AdministrationService();
            service.InsertAdministration(new AdministrationModel { ClientID = clientId, Title = title, Status = "Open", Description = description });
            return service.GetLastCreatedAdministrationID(clientId);
        }

        // a PC whose date text SQL Server cannot read, e.g. "2026-12-12 오후 2:25:17"
        public static void UnderKoreanCulture(Action action)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            try { action(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        private static T Run<T>(string sql, object[] args, Func<SqlCommand, T> run)
        {
            using (var conn = new SqlConnection(SqlHelper.GetConnectionString()))
            using (var cmd = new SqlCommand(sql, conn))
            {
                // The arguments bind by position: args[0] to @p0, args[1] to @p1, and so on.
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                // Each query opens its own connection, which is closed when the using block ends.
                conn.Open();
                return run(cmd);
            }
        }
    }
}
