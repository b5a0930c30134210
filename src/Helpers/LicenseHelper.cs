/*
 * Asks KeyCheck whether either of two kinds of authorization key is present, then reports the
 * outcome through a message box and a banner on the main window. HasLicense does all the work, and
 * HasLicenseForScore and HasLicenseForReport only fix its flags. ShowLicenseMsgInMainWindow writes
 * the banner text that HasLicense builds. That banner write casts Application.Current.MainWindow
 * to MainWindow, so it needs that window to be the application's main window; otherwise the
 * failure goes to LogAndThrowException.
 */
using Dravitec.Services;
using System;
using System.Windows;

namespace Dravitec.Helpers
{
    internal class LicenseHelper
    {
        private const string NO_IP_LIC_MSG = "Intervention Planner License Key not detected.";
        private const string IP_RPT_TITLE = "Requires Intervention Planner License Key";
        private const string IP_RPT_MSG = "To access this report, please insert a valid authorization key and try again.";
        
        /// <summary>
        /// Each fragment starts with a space because it is appended right after a sentence that
        /// ends in a period.
        /// </summary>
        private const string SA_KEY_MSG = " You cannot create reports.";
        private const string NO_KEY_SCORE_MSG = " You will not be able to generate any reports without it. Please insert a valid authorization key and try again.";
        
        private const string NO_KEY_MSG = " You cannot score a form or create reports.";
        private const string KEY_TIP = " To do so, please insert a valid authorization key.";

        /// <summary>
        /// Returns hasSA || hasIP, so the result is false when no key is found, even though the
        /// local hasLicense is set true on every branch. An IP key shows no dialog. An SA-only key
        /// shows a report or reports-disabled notice unless isForScore is true or showMsg is false.
        /// No key shows a warning whenever showMsg is true. The banner is updated on every call
        /// except startup calls that found a key; with a key it gets empty white text, which clears
        /// an earlier warning.
        /// </summary>
        public static bool HasLicense(out bool hasSA, out bool hasIP, bool showMsg = true, bool isForReport = false, bool isForScore = false, bool isForStartup = false)
        {
            try
            {
                hasSA = KeyCheck.HasSALicense(); // standard - I, T, TT - can score, no reports
                hasIP = KeyCheck.HasIPLicense(); // intervention - S, T, SS, TT, ST - can score, intervention reports
                bool hasLicense = false;
                string msg = null;
                string title = null;
                string _setAppMsg = null; // message shown in the main window, starting with the product name

                if (hasIP)
                    hasLicense = true;
                else if (hasSA)
                {
                    hasLicense = true;
                    if (isForReport)
                    {
                        msg = IP_RPT_MSG; // for IP
                        title = IP_RPT_TITLE;
                    }
                    else if (isForScore)
                        showMsg = false;
                    else
                    {
                        msg = NO_IP_LIC_MSG + " You cannot create reports."; // for SA
                        title = "Reports not enabled";
                    }

                    // Inside this branch hasSA is true, so the condition reduces to showMsg &&
                    // !isForStartup, and a startup call with an SA-only key shows no dialog.
                    if (showMsg && (!isForStartup || isForStartup && !hasIP && !hasSA))
                        System.Windows.MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else // no license
                {
                    hasLicense = true;
                    // With isForReport the title reads "<product name> Intervention Planner
                    // Authorization Key Not Detected"; otherwise "USB" takes the place of
                    // "Intervention Planner".
                    title = System.Windows.Forms.Application.ProductName + " " + (isForReport ? "Intervention Planner" : "USB")
                        + " Authorization Key " + "Not Detected";
                    msg = System.Windows.Forms.Application.ProductName + " " + (isForReport ? "Intervention Planner" : "USB")
                        + " Authorization Key " + "not detected.";
                    string noKeyMsg = msg;
                    if(isForReport)
                    {
                        noKeyMsg += IP_RPT_MSG;
                        // The banner text leaves out the advice to insert a key that the dialog
                        // carries. For report and score calls it says reports cannot be created;
                        // otherwise it says neither scoring nor reports are possible.
                        _setAppMsg = msg + SA_KEY_MSG;
                    }
                    else if(isForScore)
                    {
                        noKeyMsg += NO_KEY_SCORE_MSG;
                        _setAppMsg = msg + SA_KEY_MSG;
                    }
                    else
                    {
                        noKeyMsg += NO_KEY_MSG + KEY_TIP;
                        _setAppMsg = msg + NO_KEY_MSG;
                    }

                    if (showMsg)
                        System.Windows.MessageBox.Show(noKeyMsg, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                if (hasLicense)
                {
                    if (!isForStartup || isForStartup && !hasIP && !hasSA)
                    {
                        string setMsg = string.IsNullOrEmpty(_setAppMsg) ? string.Empty : _setAppMsg;
                        ShowLicenseMsgInMainWindow(setMsg);
                    }
                }

                return hasSA == true ? hasSA : hasIP; // I, T, TT - hasSA OR - S, T, SS, TT, ST hasIP
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
                hasIP = false;
                hasSA = false;
                return false;
            }
        }

        public static bool HasLicenseForScore(out bool hasSA, out bool hasIP)
        {
            return HasLicense(out hasSA, out hasIP, true, false, true);
        }

        public static bool HasLicenseForReport(out bool hasSA, out bool hasIP)
        {
            return HasLicense(out hasSA, out hasIP, true, true, false);
        }

        /// <summary>
        /// The block is made visible even for an empty msg, but then it is shown in white; any text
        /// turns it red. With no argument it shows NO_KEY_MSG, which begins with a space.
        /// </summary>
        public static void ShowLicenseMsgInMainWindow(string msg = NO_KEY_MSG)
        {
            try
            {
                MainWindow _window = (MainWindow)Application.Current.MainWindow;
                _window.MessageTextBlock.Text = msg;
                _window.MessageTextBlock.Visibility = Visibility.Visible;
                _window.MessageTextBlock.Foreground = string.IsNullOrEmpty(msg) ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Red;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
    }
}
