/*
 * Asks the user whether to save a view that has unsaved changes and returns their Yes, No or
 * Cancel choice.
 */
using System;
using System.Windows;

namespace Dravitec.Helpers
{
    internal class ViewHelper
    {
        /// <summary>
        /// Numbering starts at 1, so Client is 1, Administration 2 and Form 3, and
        /// default(eViewType), which is 0, matches no member.
        /// </summary>
        public enum eViewType { Client = 1, Administration, Form }
        public const string SAVE_OK = "SaveEditFormOK";
        public const string Complete_OK = "CompleteEditFormOK";
        public const string ComparisonSave_OK = "ComparisonSaveEditFormOK";

        public static MessageBoxResult GetExitOptionForUnsavedView(eViewType eType = eViewType.Form)
        {
            string viewType = null;
            switch (eType)
            {
                case eViewType.Client:
                    viewType = eViewType.Client.ToString();
                    break;
                case eViewType.Administration:
                    viewType = eViewType.Administration.ToString();
                    break;
                case eViewType.Form:
                    viewType = eViewType.Form.ToString();
                    break;
                // A value outside the three members leaves viewType null, and viewType.ToLower()
                // then throws a NullReferenceException.
                default:
                    break;
            }

            // For Form the prompt reads "Do you want to save changes to this form?" under the
            // title "Form has unsaved changes".
            MessageBoxResult result = MessageBox.Show("Do you want to save changes to this " + viewType.ToLower() + "?", viewType + " has unsaved changes",
                                    MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

            return result;
        }
    }
}
