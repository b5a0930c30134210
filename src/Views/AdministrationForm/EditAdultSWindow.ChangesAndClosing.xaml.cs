/*
 * Decides whether the edit window may go on to scoring and handles what happens when it closes.
 * isGACValid reloads the saved form using the ID kept in Application.Current.Properties, checks
 * its skill area raw scores and guessed and skipped item counts, and shows FormValidationHelper
 * prompts to get the answer. Window_Closing uses ViewDataChanged, which compares a model built
 * from the controls against the stored record, to decide whether to offer a save. It then calls
 * the save handler directly and reads its outcome back from shared application properties. The
 * remaining helpers switch the Save button and the red error state of the two assessment date
 * pickers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Dravitec.Services;
using System.Windows.Media;

using Dravitec.Models;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditAdultSWindow.xaml
    /// </summary>
    public partial class EditAdultSWindow : Window
    {
        #region Private Methods

        /// <summary>
        /// Returns true when the caller may go on and false when the user backs out. The result
        /// always comes from the stored record, not the values currently in the controls.
        /// </summary>
        private bool isGACValid()
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                // Convert.ToInt32 turns a missing AdministrationFormID property into 0, so the
                // service is then asked for form 0.
                AdministrationFormModel administrationFormModel = administrationFormService.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                #region Validate Current Skill Area Raw Scores

                bool isSARawScoreGuessedItemsNumberExisted = false;
                bool isSARawScoreMissing = false;
                // Only when all ten raw scores, Motor included, are null; one entered score
                // anywhere skips this prompt.
                if (administrationFormModel.CommunicationRawScore == null
                    && administrationFormModel.CommunityUseRawScore == null
                    && administrationFormModel.FunctionalAcademicsRawScore == null
                    && administrationFormModel.HomeLivingRawScore == null
                    && administrationFormModel.HealthAndSafetyRawScore == null
                    && administrationFormModel.LeisureRawScore == null
                    && administrationFormModel.SelfCareRawScore == null
                    && administrationFormModel.SelfDirectionRawScore == null
                    && administrationFormModel.SocialRawScore == null
                    && administrationFormModel.MotorRawScore == null)
                {
                    isSARawScoreMissing = true;
                }
                if (isSARawScoreMissing)
                {
                    // Returning here skips every later guess and skip check; answering Yes lets
                    // the caller continue even with no scores entered.
                    var res = FormValidationHelper.ShowMissingAllRawScoreMsg();
                    return (res == MessageBoxResult.Yes);
                }

                #endregion

                #region Validate Current Skill Area 4 or more guesses

                // Covers all ten areas, Motor included. Reaching 4 guesses does not block anything
                // by itself; it only changes the prompt below or shows a notice.
                if ((administrationFormModel.CommunicationNumberOfGuessedItems != null && administrationFormModel.CommunicationNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.CommunityUseNumberOfGuessedItems != null && administrationFormModel.CommunityUseNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.FunctionalAcademicsNumberOfGuessedItems != null && administrationFormModel.FunctionalAcademicsNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.HomeLivingNumberOfGuessedItems != null && administrationFormModel.HomeLivingNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.HealthAndSafetyNumberOfGuessedItems != null && administrationFormModel.HealthAndSafetyNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.LeisureNumberOfGuessedItems != null && administrationFormModel.LeisureNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.SelfCareNumberOfGuessedItems != null && administrationFormModel.SelfCareNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.SelfDirectionNumberOfGuessedItems != null && administrationFormModel.SelfDirectionNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.SocialNumberOfGuessedItems != null && administrationFormModel.SocialNumberOfGuessedItems >= 4 ) ||
                    (administrationFormModel.MotorNumberOfGuessedItems != null && administrationFormModel.MotorNumberOfGuessedItems >= 4 ))
                {
                    isSARawScoreGuessedItemsNumberExisted = true;
                }

                #endregion

                #region Get Number of Skipped Items

                // Threshold is 3 here, and Motor is not checked. Because && binds tighter than ||,
                // each area's null test and comparison are grouped together without extra
                // parentheses.
                bool isSARawScoreSkippedItemsNumberExisted = false;
                // Validate Current Skill Area Skipped 3 or more guesses
                if (administrationFormModel.CommunicationNumberOfSkippedItems != null && administrationFormModel.CommunicationNumberOfSkippedItems >= 3 ||
                    administrationFormModel.CommunityUseNumberOfSkippedItems != null && administrationFormModel.CommunityUseNumberOfSkippedItems >= 3 ||
                    administrationFormModel.FunctionalAcademicsNumberOfSkippedItems != null && administrationFormModel.FunctionalAcademicsNumberOfSkippedItems >= 3 ||
                    administrationFormModel.HomeLivingNumberOfSkippedItems != null && administrationFormModel.HomeLivingNumberOfSkippedItems >= 3 ||
                    administrationFormModel.HealthAndSafetyNumberOfSkippedItems != null && administrationFormModel.HealthAndSafetyNumberOfSkippedItems >= 3 ||
                    administrationFormModel.LeisureNumberOfSkippedItems != null && administrationFormModel.LeisureNumberOfSkippedItems >= 3 ||
                    administrationFormModel.SelfCareNumberOfSkippedItems != null && administrationFormModel.SelfCareNumberOfSkippedItems >= 3 ||
                    administrationFormModel.SelfDirectionNumberOfSkippedItems != null && administrationFormModel.SelfDirectionNumberOfSkippedItems >= 3 ||
                    administrationFormModel.SocialNumberOfSkippedItems != null && administrationFormModel.SocialNumberOfSkippedItems >= 3)
                {
                    isSARawScoreSkippedItemsNumberExisted = true;
                }

                // complete all 9 non-motor skill areas
                bool isAllSkillAreasComplete = false;
                // Motor is not required, so nine entered scores count as complete even when Motor
                // is null.
                if (administrationFormModel.CommunicationRawScore != null &&
                    administrationFormModel.CommunityUseRawScore != null &&
                    administrationFormModel.FunctionalAcademicsRawScore != null &&
                    administrationFormModel.HomeLivingRawScore != null &&
                    administrationFormModel.HealthAndSafetyRawScore != null &&
                    administrationFormModel.LeisureRawScore != null &&
                    administrationFormModel.SelfCareRawScore != null &&
                    administrationFormModel.SelfDirectionRawScore != null &&
                    administrationFormModel.SocialRawScore != null)
                {
                    isAllSkillAreasComplete = true;
                }

                #endregion

                #region Validate Guessed or Skipped Numbers

                // Example: Communication has 3 skipped items and no area has 4 guesses, so the
                // prompt gets 1. If some area also has 4 or more guesses, it gets 2. OK returns
                // true and any other answer returns false.
                if (isSARawScoreSkippedItemsNumberExisted || !isAllSkillAreasComplete)
                {
                    int numOfSAToDisplay = isSARawScoreGuessedItemsNumberExisted ? 2 : 1;
                    switch (FormValidationHelper.IsGacValidShowSkillAreaMsg(numOfSAToDisplay))
                    {
                        case MessageBoxResult.OK:
                            // The inner if has no braces of its own and belongs to this check. If
                            // the user answers anything but Yes, the GAC mean choice stays
                            // selected and the method still returns true.
                            if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                                if (FormValidationHelper.IsGacValidShowGACMeanMsg() == MessageBoxResult.Yes)
                                {
                                    ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                    ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                                }
                            return true;
                    }
                    return false;
                }
                // Reached only when no non-Motor area has 3 or more skips and all nine are
                // complete. The guessed notice is informational and its result is ignored.
                if (isSARawScoreGuessedItemsNumberExisted)
                {
                    FormValidationHelper.ShowGuessedMsg();
                }
                return true;

                #endregion
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Reached only if the logging helper returns instead of throwing.
            return false;
        }

        private bool ViewDataChanged()
        {
            // Starts as true so that a failure to build or load either model is treated as unsaved
            // changes, which leads to a save prompt rather than a silent close.
            bool isDataChanged = true;
            try
            {
                //Get the current model data
                AdministrationFormModel administrationFormModel = CreateModelFromView();

                //Get the dbData from the database
                AdministrationFormService administrationFormService = new AdministrationFormService();
                // Loads the stored record for the same ID that isGACValid uses, as the baseline
                // for the comparison.
                AdministrationFormModel administrationFormModelDBData = administrationFormService.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                //Ignore these properties
                administrationFormModelDBData.FormName = null;
                // FormName and Status are blanked on the stored copy before the comparison. The
                // empty name array passed next excludes no other properties, so every other
                // difference counts as a change.
                administrationFormModelDBData.Status = null;

                //If the two objects are not equal then we know data has been entered on this form
                isDataChanged = !DataValidationHelper.InstancePropertiesEqual<AdministrationFormModel>(administrationFormModel, administrationFormModelDBData, new string[0]);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }

            return isDataChanged;
        }

        /// <summary>
        /// Runs before the window closes. Setting e.Cancel keeps the window open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Stays true when the user picks No or there is nothing to ask, so the window
                // closes without saving.
                bool isSaveOK = true;

                // Determine if the current form was deleted
                bool isFormDeleted = (Application.Current.Properties["AdministrationFormDeleted"] != null
                                   && Convert.ToBoolean(Application.Current.Properties["AdministrationFormDeleted"]));

                // if the user has made any changes to the view, then we want to check to see if they want to save these changes
                if (!isFormDeleted && ViewDataChanged())
                {
                    //Determine what the user wants to do
                    MessageBoxResult res = ViewHelper.GetExitOptionForUnsavedView(ViewHelper.eViewType.Form);

                    switch (res)
                    {
                        // FormCloseClick tells the save handler it was started from closing.
                        // SaveEditFormOK is then read back, so the handler is expected to set it
                        // before returning.
                        case MessageBoxResult.Yes:
                            Application.Current.Properties["FormCloseClick"] = true;
                            SaveFormButton_Click(SaveButton, null);
                            isSaveOK = Convert.ToBoolean(Application.Current.Properties["SaveEditFormOK"]);
                            break;
                        // Cancel keeps the window open through e.Cancel. A false SaveEditFormOK
                        // after Yes has the same effect.
                        case MessageBoxResult.Cancel:
                            isSaveOK = false;
                            break;
                    }
                }

                //If Save Verification = OK (note: this is not is the save was successful or not) then close the window
                if (isSaveOK) Close();
                else e.Cancel = true;
            }
            catch (Exception)
            {
            }
            // Runs on every path, including after a swallowed exception, so a later save clicked
            // from the button does not see the closing flag.
            Application.Current.Properties["FormCloseClick"] = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Saves the current help position in shared properties after the window has closed.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }

        private void SetSaveButton(bool validateEnabled = false, Visibility scoreVisible = Visibility.Hidden)
        {
            // Either condition enables Save. With both defaults the button is disabled and gray;
            // for example, SetSaveButton(false, Visibility.Visible) enables it and turns the text
            // white.
            bool enableSave = (validateEnabled || scoreVisible == Visibility.Visible);

            SaveButton.IsEnabled = enableSave;
            SaveButton.Foreground = enableSave ? Brushes.White : Brushes.Gray;
        }

        /// <summary>
        /// The default of false marks the date as invalid, so calling this with no argument shows
        /// the error state.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                // ClearValue removes the locally set red brush so the style or default border
                // applies again, instead of setting a fixed color.
                AssessmentDateMonth.ClearValue(ComboBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(ComboBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(ComboBox.BorderBrushProperty);
                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;
                AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Does the same for the summary date pickers and their own label, separately from the main
        /// assessment date.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                SummaryAssessmentDateMonth.ClearValue(ComboBox.BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(ComboBox.BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(ComboBox.BorderBrushProperty);
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = Brushes.Red;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
