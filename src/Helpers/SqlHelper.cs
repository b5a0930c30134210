using System;
using System.IO;
using System.Reflection;
using System.Configuration;
using System.Data.SqlClient;
using Dravitec.Models;

namespace Dravitec.Helpers
{
    /// <summary>
    /// Static for Sql methods
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// Check if a bool value is null, if not, return the value
        /// if it is null, return 'NULL' string
        /// </summary>
        /// <param name="data">value to be checked</param>
        public static string CheckBoolForNull(bool? data)
        {
            try
            {
                // The results are SQL literals: true gives "1", false gives "0", and null gives
                // the unquoted keyword NULL.
                return data != null ? (data == true ? "1" : "0") : "NULL";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Check if an int value is null, if not, return the value
        /// if it is null, return 'NULL' string
        /// </summary>
        /// <param name="data">value to be checked</param>
        public static string CheckIntForNull(int? data)
        {
            try
            {
                return data != null ? data.ToString() : "NULL";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Check if a decimal value is null, if not, return the value
        /// if it is null, return 'NULL' string
        /// </summary>
        /// <param name="data">value to be checked</param>
        public static string CheckDecimalForNull(decimal? data)
        {
            try
            {
                // ToString uses the current culture, so the decimal separator follows that
                // culture.
                return data != null ? data.ToString() : "NULL";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Check if a string value is null, 'NULL', has whitespace (even whitespace),
        /// if none of those are observed, return the value, appended with one quote at start and end
        /// </summary>
        /// <param name="data">value to be checked</param>
        public static string CheckStringForNull(string data)
        {
            try
            {
                // Null or empty input gives NULL. Whitespace-only input is trimmed to '' and is
                // not NULL. The text is trimmed before quotes are doubled, so O'Brien becomes
                // 'O''Brien'.
                return !string.IsNullOrEmpty(data) ? "'" + data.Trim().Replace("'", "''") + "'" : "NULL";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the value param and replace any single quotes with two single quotes
        /// </summary>
        /// <param name="data">input string</param>
        public static string ReplaceSingleQuote(string data)
        {
            try
            {
                // Null passes through as null, and no surrounding quotes are added.
                if (data != null)
                    data = data.Replace("'", "''");
                return data;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        public static string GetConnectionString()
        {
            try
            {
                string connString;
                // Convert.ToBoolean turns a missing setting into false, so the named "Dravitec"
                // connection string is used. Text other than "true" or "false" throws
                // FormatException.
                bool bUseLocalDB = Convert.ToBoolean(ConfigurationManager.AppSettings.Get("UseLocalDB"));

                if (bUseLocalDB)
                    connString = GetLocalDBConnectionString();
                else
                    connString = ConfigurationManager.ConnectionStrings["Dravitec"].ToString();

                return connString;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }

        public static string GetLocalDBConnectionString()
        {
            try
            {
                string startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string folder = ConfigurationManager.AppSettings.Get("DatabaseFolder");
                string dbName = ConfigurationManager.AppSettings.Get("DatabaseName");
                string dataSource = ConfigurationManager.AppSettings.Get("DataSource");

                // If DatabaseName is an absolute path, Path.Combine returns it unchanged and
                // ignores the startup folder.
                string strDataSouce = Path.Combine(startupPath, folder, dbName);

                // AttachDbFilename attaches the database file at this path under the catalog name
                // Dravitec.
                string connString = String.Format("Data Source={0};Initial Catalog=Dravitec;AttachDbFilename={1};Integrated Security=True", dataSource, strDataSouce);

                return connString;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                return string.Empty;
            }
        }
    }
}
