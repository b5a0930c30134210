/*
 * Checks the open administration form before scoring, detects unsaved edits when the window
 * closes, and sets the look of the save button and the two date pickers. Both isGACValid and
 * ViewDataChanged reload the stored form through AdministrationFormService, using the id the
 * constructor puts in Application.Current.Properties["AdministrationFormID"], so that key must be
 * set before either runs. Window_Closing calls ViewDataChanged to decide whether to prompt. When
 * the user chooses to save, it calls SaveFormButton_Click with "FormCloseClick" raised, and reads
 * the save result back from the "SaveEditFormOK" application property.
 */
using System;
using System.Windows;
using Dravitec.Models;
using Dravitec.Helpers;
using Dravitec.Services;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditTDP25Window.xaml
    /// </summary>
    public partial class EditTDP25Window : Window
    {
        /// <summary>
        /// Decides whether scoring may go ahead: true lets the caller continue and false stops it,
        /// and the user's answers to the helper dialogs steer the result. The checks run in order:
        /// no raw scores at all, then the guessed and skipped thresholds, then whether each listed
        /// raw score is present.
        /// </summary>
        private bool isGACValid()
        {
            try
            {
                var service = new AdministrationFormService();
                // Reads the stored form, not the on-screen fields, so edits that are not yet saved
                // are not seen by these checks.
                var tmp = service.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                bool bIncludesAbaSs = false;             // True if at least one skill area has too many guessed items
                bool bIncludesSkipped = false;           // True if at least one skill area has too many skipped items
                Boolean bSkillareaslRawScoresNull = false;      // True if none of the skill areas have raw scores entered

                // This branch applies only when all ten raw scores are null; a single entered
                // score moves on to the threshold checks.
                if ((tmp.CommunicationRawScore == null) && (tmp.CommunityUseRawScore == null) &&
                (tmp.FunctionalAcademicsRawScore == null) &&
                (tmp.HomeLivingRawScore == null) &&
                (tmp.HealthAndSafetyRawScore == null) &&
                (tmp.LeisureRawScore == null) &&
                (tmp.SelfCareRawScore == null) &&
                (tmp.SelfDirectionRawScore == null) &&
                (tmp.SocialRawScore == null) &&
                (tmp.MotorRawScore == null))
                {
                    bSkillareaslRawScoresNull = true;
                }

                if (bSkillareaslRawScoresNull == true)
                {
                    // With no scores entered, a Yes to the prompt still lets the caller continue,
                    // and any other answer stops it.
                    if (FormValidationHelper.ShowMissingAllRawScoreMsg() == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }

                // A guessed count of 4 or more in any one area sets the flag. For example, Social
                // at 4 with every other area at 0 gives true, while 3 in every area gives false.
                if ((tmp.CommunicationNumberOfGuessedItems >= 4) ||
                    (tmp.CommunityUseNumberOfGuessedItems >= 4) ||
                    (tmp.FunctionalAcademicsNumberOfGuessedItems >= 4) ||
                    (tmp.HomeLivingNumberOfGuessedItems >= 4) ||
                    (tmp.HealthAndSafetyNumberOfGuessedItems >= 4) ||
                    (tmp.LeisureNumberOfGuessedItems >= 4) ||
                    (tmp.SelfCareNumberOfGuessedItems >= 4) ||
                    (tmp.SelfDirectionNumberOfGuessedItems >= 4) ||
                    (tmp.SocialNumberOfGuessedItems >= 4) ||
                    (tmp.MotorNumberOfGuessedItems >= 4))
                { bIncludesAbaSs = true; }

                // The skipped threshold is lower: a count of 3 or more in any listed area sets the
                // flag.
                if ((tmp.CommunicationNumberOfSkippedItems >= 3) ||
                    (tmp.FunctionalAcademicsNumberOfSkippedItems >= 3) ||
                    (tmp.HomeLivingNumberOfSkippedItems >= 3) ||
                    (tmp.HealthAndSafetyNumberOfSkippedItems >= 3) ||
                    (tmp.LeisureNumberOfSkippedItems >= 3) ||
                    (tmp.SelfCareNumberOfSkippedItems >= 3) ||
                    (tmp.SelfDirectionNumberOfSkippedItems >= 3) ||
                    (tmp.SocialNumberOfSkippedItems >= 3) ||
                    (tmp.MotorNumberOfSkippedItems >= 3))
                { bIncludesSkipped = true; }

                // When no skipped flag is set and every listed raw score is present, the form
                // passes at once. High guess counts then only add an informational message.
                if (!bIncludesSkipped &&
                    tmp.CommunicationRawScore != null &&
                    tmp.FunctionalAcademicsRawScore != null &&
                    tmp.HomeLivingRawScore != null &&
                    tmp.HealthAndSafetyRawScore != null &&
                    tmp.LeisureRawScore != null &&
                    tmp.SelfCareRawScore != null &&
                    tmp.SelfDirectionRawScore != null &&
                    tmp.SocialRawScore != null &&
                    tmp.MotorRawScore != null)
                {
                    if (bIncludesAbaSs == true)
                    {
                        FormValidationHelper.ShowGuessedMsg();
                    }

                    return true;
                }

                // Otherwise the helper shows a skill-area message selected by code 2 when guesses
                // were high and 1 when they were not; only OK lets the check pass.
                MessageBoxResult result = FormValidationHelper.IsGacValidShowSkillAreaMsg(bIncludesAbaSs == true ? 2 : 1);
                if (result == MessageBoxResult.OK)
                {
                    // If GAC Mean is the chosen comparison, a Yes to the follow-up prompt moves
                    // the choice to Domain Means. Either answer still returns true.
                    if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                    {
                        if (FormValidationHelper.IsGacValidShowGACMeanMsg() == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                        }
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any failure is handed to the exception helper for logging.
                ExceptionHelper.LogAndThrowException(ex);
                return false;
            }
        }
 
        /// <summary>
        /// Check Model to See if anything from the view changed - for user prompt on close
        /// </summary>
        /// <returns></returns>
        private bool ViewDataChanged()
        {
            // Starts as true, so that if building or loading a model throws, the close prompt is
            // still shown rather than the edits being dropped without asking.
            var changed = true;
            try
            {
                //create model from view
                var model = CreateModelFromView();

                //pull original model from service to compare against
                var originalService = new AdministrationFormService();
                var originalAdministrationForm =
                    originalService.GetAdministrationForm(
                        Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                // These two properties are cleared on the stored copy so that the
                // property-by-property comparison ignores them.
                originalAdministrationForm.FormName = null;
                originalAdministrationForm.Status = null;

                // Changed means that at least one compared property value differs between the
                // model built from the view and the stored form.
                changed = !DataValidationHelper.InstancePropertiesEqual(model, originalAdministrationForm);
            }
            catch (Exception e)
            {
                // Only the message is logged, and changed keeps its initial true.
                ExceptionHelper.LogException(e.Message);
            }
            return changed;
        }

        /// <summary>
        /// Runs before the window closes, and setting e.Cancel keeps it open. A form flagged as
        /// deleted skips the unsaved-changes check and closes.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                bool okToClose = true;

                // A missing key counts as not deleted; the null test keeps an absent entry from
                // being converted.
                bool isDeleted = Application.Current.Properties["AdministrationFormDeleted"] != null && Convert.ToBoolean(Application.Current.Properties["AdministrationFormDeleted"]);
                if (!isDeleted)
                {
                    //Check if data were changed and not saved
                    if (ViewDataChanged())
                    {
                        // Yes saves, Cancel keeps the window open, and any other answer closes
                        // without saving.
                        MessageBoxResult exitMsgResult = ViewHelper.GetExitOptionForUnsavedView(ViewHelper.eViewType.Form);

                        if (exitMsgResult == MessageBoxResult.Yes)   // Save Changes
                        {
                            // Raised before the save so that the save handler can tell it was
                            // started by closing. It is reset to false at the end of this method
                            // whatever happens.
                            Application.Current.Properties["FormCloseClick"] = true;
                            SaveFormButton_Click(SaveButton, null);
                            // Closing goes ahead only if the save handler reported success through
                            // this property.
                            okToClose = Convert.ToBoolean(Application.Current.Properties["SaveEditFormOK"]);
                        }
                        else if (exitMsgResult == MessageBoxResult.Cancel)  //Don't save and go back to the open view
                        {
                            okToClose = false;
                        }
                    }
                }
                if (okToClose == true)
                {
                    Close();
                }
                else
                {
                    // Cancelling leaves the window open with the user's edits in place.
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                //error, just quit
            }
            // Runs after both the try and the catch, so the flag does not stay raised after this
            // handler.
            Application.Current.Properties["FormCloseClick"] = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Writes back the help index captured when the window was created, because the
            // constructor replaced it with this form's index.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }

        /// <summary>
        /// The button is enabled when validation is enabled or the score button is visible. For
        /// example, (false, Hidden) disables it and turns it grey, and (false, Visible) enables it
        /// and turns it white. The defaults disable it.
        /// </summary>
        private void SetSaveButton(bool validateEnabled = false, Visibility scoreVisible = Visibility.Hidden)
        {
            bool enableSaveButton = validateEnabled || scoreVisible == Visibility.Visible;
            SaveButton.IsEnabled = enableSaveButton;
            SaveButton.Foreground = (enableSaveButton ? Brushes.White : Brushes.Gray);
        }

        /// <summary>
        /// True clears the borders back to their style values and hides the label; false, the
        /// default, outlines all three date parts in red and shows the label.
        /// </summary>
        private void SetAssessmentDateValidState(Boolean isValid = false)
        {
            if (isValid)
            {
                AssessmentDateMonth.ClearValue(BorderBrushProperty);
                AssessmentDateDays.ClearValue(BorderBrushProperty);
                AssessmentDateYear.ClearValue(BorderBrushProperty);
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
        /// Works like SetAssessmentDateValidState, but for the three summary-statement date
        /// controls and their label.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(Boolean isValid = false)
        {
            if (isValid)
            {
                SummaryAssessmentDateMonth.ClearValue(BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(BorderBrushProperty);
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

    }
}
