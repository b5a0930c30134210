using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            while (!File.Exists(Path.Combine(root, "Dravitec.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

            string dll = Directory.GetFiles(Path.Combine(root, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            string schema = Path.Combine(root, "src", "Dravitec", "Database", "Dravitec.sql");
            string port = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["Dravitec"].ConnectionString).DataSource.Split(',')[1];

            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " \"" + schema + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening"))
            {
            }
            if (line == null)
                throw new InvalidOperationException("stubs/SqlServer did not start");
        }

        public void Dispose()
        {
            server.StandardInput.Close();
            if (!server.WaitForExit(5000))
                server.Kill();
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<SqlServerFixture>
    {
    }
}
