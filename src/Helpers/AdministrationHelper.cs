/*
 * Shows warning boxes for administration data entry, a length-limit notice and a missing-title
 * notice, and returns the button the user pressed.
 */
using System.Windows;

namespace Dravitec.Helpers
{
    /// <summary>
    /// provided most for consistency and future functionality
    /// </summary>
    class AdministrationHelper
    {
        public const string VALIDATION_ERR_MSG = "Error when entering text.";

        public static MessageBoxResult ShowValidationMsg(string field, int len)
        {
            // With field "Title" and len 50 the text reads "Title cannot be greater than 50
            // characters".
            return MessageBox.Show(field + " cannot be greater than " + len.ToString() + " characters",
                            "Data not valid for new administration", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static MessageBoxResult ShowTitleReqdMsg()
        {
            return MessageBox.Show("Title is required", "Please fill in Title", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
    }
}
