/*
 * Checks a client's optional email and shows the one warning box for failed client input.
 * ShowValidationMsg turns a comma-separated list of missing labels into a message, tags the date
 * of birth as an invalid date when month, day and year were all picked, and adds an email line
 * when the email check failed.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;

namespace Dravitec.Helpers
{
    /// <summary>
    /// validation and messages of the client screens
    /// </summary>
    static class ClientHelper
    {
        private const string DOB_LABEL = "Date of Birth";

        public static bool IsEmailValid(string email)
        {
            try
            {
                // A blank or whitespace-only email passes, so leaving the field empty never blocks
                // the form.
                if (string.IsNullOrEmpty(email) || email.Trim() == string.Empty)
                    return true;

                Regex regex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
                return regex.IsMatch(email.Trim());
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }

        public static MessageBoxResult ShowValidationMsg(string fieldList, bool isDobValid, int monthIndex, int dateIndex, int yearIndex, bool isEmailValid)
        {
            string msg = string.Empty;
            string title = "Required information missing";
            try
            {
                if (!string.IsNullOrEmpty(fieldList))
                {
                    // Labels are counted by commas: "First Name, Date of Birth" gives 2 and the
                    // plural wording.
                    int cnt = fieldList.Split(',').Length;
                    msg = (cnt > 1) ? "These fields are" : "This field is";
                    msg += " required:" + Environment.NewLine + fieldList;
                }
                else
                {
                    // With no missing labels the message can only gain the email line below.
                    title = "Data not valid for new client";
                }

                // month, day and year chosen, so the date itself is wrong
                if (!isDobValid && monthIndex > 0 && dateIndex > 0 && yearIndex > 0)
                {
                    msg = msg.Replace(DOB_LABEL, DOB_LABEL + " (invalid date)");
                }

                //just in case
                msg = msg.Replace(", ", Environment.NewLine);

                if (!isEmailValid)
                {
                    msg += (string.IsNullOrEmpty(msg) ? string.Empty : Environment.NewLine + Environment.NewLine) + "Email is not a valid email address";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }

            return MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        public static MessageBoxResult SaveBlankClientNoteMsg()
        {
            return MessageBox.Show("Note is required", "Please fill in Note", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
    }
}
