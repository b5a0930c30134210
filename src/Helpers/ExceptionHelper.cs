/*
 * Centralizes error reporting. Messages are cut to 250 characters and written to the exception log
 * through ExceptionLogService. They are shown to the user in message boxes whose icon, title and
 * text depend on a severity class. LogAndShowException logs first and then shows, while
 * LogAndThrowException logs and rethrows so the caller's own handling still runs. The startup
 * methods show fixed stop messages without logging.
 */
using Dravitec.Services;
using System;
using System.Windows;

namespace Dravitec.Helpers
{
    class ExceptionHelper
    {
        #region Enums

        /// <summary>
        /// Numbering starts at 1, so default(ExceptionClass), which is zero, names no member and
        /// falls to the default case in ShowException.
        /// </summary>
        public enum ExceptionClass
        {
            Info = 1,
            Invalid,
            Warn,
            Stop,
            Report
        }
        #endregion Enums

        #region Constants
        public const string DEFAULT_ERROR_TITLE = "Error Occurred";
        public const string DEFAULT_INFO_MSG = "<some info here>"; 
        
        public const string DEFAULT_INVALID_MSG = "Inputs invalid, please check and retry.";

        public const string DEFAULT_WARN_MSG = "Inputs invalid, please check and retry.";

        public const string DEFAULT_RPT_TITLE = "Error Creating Report";
        public const string DEFAULT_RPT_MSG = "An error occurred while creating the report.\r\n";

        public const string DEFAULT_STOP_MSG = "Operation failed, please contact DRADATO";

        #endregion Constants

        #region public external calls
        public static MessageBoxResult ShowException(ExceptionClass exClass = ExceptionClass.Warn,
                                                    string title = DEFAULT_ERROR_TITLE,
                                                    string msg = DEFAULT_INVALID_MSG,
                                                    MessageBoxButton btns = MessageBoxButton.OK,
                                                    MessageBoxImage img = MessageBoxImage.Exclamation,
                                                    string errMsg = null)
        {
            ExceptionClass cls = exClass;
            // Report replaces the message and title only when the caller left them at their
            // defaults, detected by string equality, so custom text passes through. Info and Stop
            // override whatever icon was passed, while Invalid and Warn keep it.
            switch (cls)
            {
                case ExceptionClass.Info:
                    {
                        img = MessageBoxImage.Asterisk;//green 'i'
                    }
                    break;

                case ExceptionClass.Report:
                    {
                        if (msg == DEFAULT_INVALID_MSG)
                        {
                            // For example errMsg "timeout" yields the report message, a line
                            // break, then "Details: timeout".
                            msg = DEFAULT_RPT_MSG + "Details: " + errMsg;
                        }
                        if (title == DEFAULT_ERROR_TITLE)
                        {
                            title = DEFAULT_RPT_TITLE;
                        }
                    }
                    break;

                case ExceptionClass.Stop:
                    {
                        img = MessageBoxImage.Hand;//stop sign
                    }
                    break;

                default:
                    {
                    }
                    break;
            }

            return MessageBox.Show(msg, title, btns, img);
        }

        public static void LogException(string msg)
        {
            ExceptionLogService exceptionLogService = new ExceptionLogService();
            // A 300-character message is logged as its first 250 characters, and shorter ones are
            // kept whole; a null msg throws here.
            int allowedLen = (msg.Length >= 250) ? 250 : msg.Length; // hardcode for now
            exceptionLogService.InsertExceptionLog(msg.Substring(0, allowedLen));
        }

        public static void LogAndShowException(Exception ex, ExceptionClass exClass = ExceptionClass.Warn, string title = DEFAULT_ERROR_TITLE, string msg = DEFAULT_INVALID_MSG, MessageBoxButton btns = MessageBoxButton.OK, MessageBoxImage img = MessageBoxImage.Exclamation)
        {
            LogException(ex.Message);
            
            // ex.Message goes in as errMsg, which only the Report class puts on screen.
            ShowException(exClass, title, msg, btns, img, ex.Message);
        }

        public static void LogAndThrowException(Exception ex)
        {
            // Logging happens before the throw, so the record exists even if no caller catches the
            // rethrown exception.
            LogException(ex.Message);

            throw ex;
        }
        #endregion public external calls

        #region startup calls
        /// <summary>
        /// Shows a stop box without logging, unlike the public helpers above.
        /// </summary>
        public static void ShowStartupInstanceCheckNullException()
        {
            MessageBox.Show("An unexpected error occurred while starting," + Environment.NewLine + 
                                        "please try again.", 
                            "ABAS-3: Null Error (instance)", MessageBoxButton.OK, MessageBoxImage.Stop);
        }

        public static void ShowStartupInstanceCheckException(Exception ex)
        {
            string moreErrMsgForDebugging = string.Empty;
            MessageBox.Show("An unexpected error occurred while starting," + Environment.NewLine + "please try again." + moreErrMsgForDebugging,
                                        "ABAS-3: Unexpected error (instance)", MessageBoxButton.OK, MessageBoxImage.Stop);
        }
        #endregion startup calls
    }
}
