/*
 * Runs external programs from the application: it starts and stops the local database through a
 * hidden cmd shell, and it converts an HTML file to PDF with a converter executable named in
 * configuration. The start and stop methods share one pattern: launch cmd with input and output
 * redirected, type the configured command and then exit, and read all output so the call waits for
 * the shell to finish.
 */
using Dravitec.Views;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Dravitec.Helpers
{
    public class DosCommandHelper
    {
        /// <summary>
        /// Method to start SqlLocalDB
        /// </summary>
        public static bool StartSqlLocalDB()
        {
            // Stays false when the database file is missing, so the caller can tell that no start
            // command was sent.
            bool exists = false;
            try
            {
                string startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string folder = ConfigurationManager.AppSettings.Get("DatabaseFolder");
                string dbName = ConfigurationManager.AppSettings.Get("DatabaseName");
                // Built from the executable's folder, the configured folder and the file name, the
                // same pieces that SqlHelper.GetLocalDBConnectionString combines.
                string app_data_src = startupPath + "\\" + folder + "\\" + dbName;

                if (File.Exists(app_data_src))
                {
                    string cmdStringStart = ConfigurationManager.AppSettings.Get("SqlStartInfo");

                    Process cmd = new Process();
                    ProcessStartInfo processInfo = new ProcessStartInfo();
                    processInfo.FileName = "cmd";
                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    processInfo.CreateNoWindow = true;
                    processInfo.RedirectStandardInput = true;
                    processInfo.RedirectStandardOutput = true;
                    // UseShellExecute must be false for .NET to allow standard input and output to
                    // be redirected.
                    processInfo.UseShellExecute = false;
                    cmd.StartInfo = processInfo;
                    cmd.Start();

                    StreamReader cmdOutput = cmd.StandardOutput;
                    StreamWriter cmdInput = cmd.StandardInput;
                    cmdInput.WriteLine("@echo on");

                    cmdInput.WriteLine(cmdStringStart);
                    // Exit must be written before reading, because ReadToEnd returns only when cmd
                    // closes its output, which happens when the shell ends.
                    cmdInput.WriteLine("exit");

                    // The output is thrown away; reading it only blocks until the start command
                    // has finished.
                    cmdOutput.ReadToEnd();//gets the data after executing the commands
                    cmdInput.Close();
                    cmdOutput.Close();

                    exists = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return exists;
        }

        /// <summary>
        /// Method to stop SqlLocalDB
        /// </summary>
        public static string StopSqlLocalDB()
        {
            // Stays null if anything fails before the shell output is captured.
            string cmdResult = null;

            try
            {
                string cmdStringStop = ConfigurationManager.AppSettings.Get("SqlStopInfo");

                Process cmd = new Process();
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.FileName = "cmd";
                processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processInfo.CreateNoWindow = true;
                processInfo.RedirectStandardInput = true;
                processInfo.RedirectStandardOutput = true;
                processInfo.UseShellExecute = false;
                cmd.StartInfo = processInfo;
                cmd.Start();

                StreamReader cmdOutput = cmd.StandardOutput;
                StreamWriter cmdInput = cmd.StandardInput;
                cmdInput.WriteLine("@echo on");

                cmdInput.WriteLine(cmdStringStop);
                cmdInput.WriteLine("exit");

                // The full console transcript is handed back to the caller.
                cmdResult = cmdOutput.ReadToEnd();//gets the data after executing the commands
                cmdInput.Close();
                cmdOutput.Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return cmdResult;
        }

        public static string ConvertHtmlToPdf(string htmlFileName, string outputFolder, out String pdfFileName)
        {
            string result = null;

            // The PDF name drops the last five characters of the HTML path, which is the length of
            // ".html", and appends an underscore, a yyyyMMdd-HHmm-ssfff timestamp and ".pdf", so
            // C:\out\r.html becomes C:\out\r_<timestamp>.pdf. A path shorter than five characters
            // makes Substring throw.
            try
            {
                // Construct command line arguments.
                pdfFileName = htmlFileName.Substring(0, htmlFileName.Length - 5) + "_" + String.Format("{0:yyyyMMdd-HHmm-ssfff}", DateTime.Now) + ".pdf";

                // Construct shell command.
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = ConfigurationManager.AppSettings.Get("HtmlToPdfInfo");
                // Requests letter-size pages, a small centred footer and a right-hand page
                // counter, then passes the quoted input and output paths.
                psi.Arguments = "-s letter --footer-spacing 2 --footer-font-size 8 --footer-center \"Copyright © 2015 by Example Publishing Co., 100 Example Avenue, Springfield, Example 00000-0000\" --footer-right \"[page] of [topage]\" \"" + htmlFileName + "\" \"" + pdfFileName + "\"";
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;

                //// Execute the shell command.
                try
                {
                    using (Process process = Process.Start(psi))
                    {
                        // Blocks the caller until the conversion ends, with no timeout.
                        process.WaitForExit();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.LogAndThrowException(ex);
                    // A launch failure is handled here, so pdfFileName is cleared if the logging
                    // call returns.
                    pdfFileName = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                pdfFileName = string.Empty;
            }
            return result;
        }
    }
}
