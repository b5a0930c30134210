/*
 * Validates, tracks changes to and closes the window that edits an administration form. isGACValid
 * checks the saved form's raw scores and its guessed and skipped item counts, and asks the user
 * how to continue. ViewDataChanged finds unsaved edits by comparing a model built from the
 * controls with the stored record. Both methods reload the form from AdministrationFormService,
 * using the ID kept in Application.Current.Properties. Window_Closing works with the save handler
 * through the shared FormCloseClick and SaveEditFormOK properties. The remaining helpers switch
 * the save button and the two assessment date groups between their normal and highlighted states.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    ///<summary>
    /// All methods needed for the view will occur here.
    ///</summary>
    public partial class EditP521Window : Window
    {
        /// <summary>
        /// Returns whether processing may go on for the stored form, asking the user when its data
        /// is incomplete. If all ten domain raw scores are empty, the user's Yes or No decides. If
        /// a skip or missing-score rule fires, only an OK answer gives true. If only guessed counts
        /// are high, an information message is shown and the method returns true. With no issues at
        /// all, it returns true silently.
        /// </summary>
        private bool isGACValid()
        {
            try
            {
                // Reads the saved form rather than the on-screen values, so edits made since the
                // last save are not considered here. Convert.ToInt32 turns a null ID entry into 0.
                var administrationFormService = new AdministrationFormService();
                var administrationForm = administrationFormService.GetAdministrationForm(
                    Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                bool guessed = false;
                MessageBoxResult shouldContinue;

                // Set only when every one of the ten domain raw scores is null; a single filled
                // score leaves it false.
                bool domainRawScoreNull = false;
                if (administrationForm.CommunicationRawScore == null && administrationForm.CommunityUseRawScore == null &&
                    administrationForm.FunctionalAcademicsRawScore == null && administrationForm.HomeLivingRawScore == null &&
                    administrationForm.HealthAndSafetyRawScore == null && administrationForm.LeisureRawScore == null &&
                    administrationForm.SelfCareRawScore == null && administrationForm.SelfDirectionRawScore == null &&
                    administrationForm.SocialRawScore == null && administrationForm.MotorRawScore == null)
                {
                    domainRawScoreNull = true;
                }
                // With nothing scored there is nothing more to check, so the user's answer is
                // returned directly and the per-domain checks below are skipped.
                if (domainRawScoreNull)
                {
                    shouldContinue = FormValidationHelper.ShowMissingAllRawScoreMsg();
                    if (shouldContinue == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // A domain counts as guessed at four or more guessed items, and a null count
                // counts as not guessed. For example, Leisure at 4 sets the flag, while Leisure at
                // 3 with all other counts null does not.
                if ((administrationForm.CommunicationNumberOfGuessedItems != null &&
                     administrationForm.CommunicationNumberOfGuessedItems >= 4 &&
                     administrationForm.CommunicationNumberOfGuessedItems != null)
                     || (administrationForm.CommunityUseNumberOfGuessedItems != null &&
                         administrationForm.CommunityUseNumberOfGuessedItems >= 4 &&
                         administrationForm.CommunityUseNumberOfGuessedItems != null)
                     || (administrationForm.FunctionalAcademicsNumberOfGuessedItems != null &&
                         administrationForm.FunctionalAcademicsNumberOfGuessedItems >= 4 &&
                         administrationForm.FunctionalAcademicsNumberOfGuessedItems != null)
                     || (administrationForm.HomeLivingNumberOfGuessedItems != null &&
                         administrationForm.HomeLivingNumberOfGuessedItems >= 4 &&
                         administrationForm.HomeLivingNumberOfGuessedItems != null)
                     || (administrationForm.HealthAndSafetyNumberOfGuessedItems != null &&
                         administrationForm.HealthAndSafetyNumberOfGuessedItems >= 4 &&
                         administrationForm.HealthAndSafetyNumberOfGuessedItems != null)
                     || (administrationForm.LeisureNumberOfGuessedItems != null &&
                         administrationForm.LeisureNumberOfGuessedItems >= 4 &&
                         administrationForm.LeisureNumberOfGuessedItems != null)
                     || (administrationForm.SelfCareNumberOfGuessedItems != null &&
                         administrationForm.SelfCareNumberOfGuessedItems >= 4 &&
                         administrationForm.SelfCareNumberOfGuessedItems != null)
                     || (administrationForm.SelfDirectionNumberOfGuessedItems != null &&
                         administrationForm.SelfDirectionNumberOfGuessedItems >= 4 &&
                         administrationForm.SelfDirectionNumberOfGuessedItems != null)
                     || (administrationForm.SocialNumberOfGuessedItems != null &&
                         administrationForm.SocialNumberOfGuessedItems >= 4 &&
                         administrationForm.SocialNumberOfGuessedItems != null)
                     || (administrationForm.MotorNumberOfGuessedItems != null &&
                         administrationForm.MotorNumberOfGuessedItems >= 4 &&
                         administrationForm.MotorNumberOfGuessedItems != null))
                {
                    guessed = true;
                }
                // This branch is taken when any listed domain has three or more skipped items or
                // lacks a raw score. The null-score tests here can only be true for some of the
                // domains, because the all-null case already returned above.
                if ((administrationForm.CommunicationNumberOfSkippedItems != null &&
                     administrationForm.CommunicationNumberOfSkippedItems >= 3 &&
                     administrationForm.CommunicationNumberOfSkippedItems != null)
                    || (administrationForm.CommunityUseNumberOfSkippedItems != null &&
                        administrationForm.CommunityUseNumberOfSkippedItems >= 3 &&
                        administrationForm.CommunityUseNumberOfSkippedItems != null)
                    || (administrationForm.FunctionalAcademicsNumberOfSkippedItems != null &&
                        administrationForm.FunctionalAcademicsNumberOfSkippedItems >= 3 &&
                        administrationForm.FunctionalAcademicsNumberOfSkippedItems != null)
                    || (administrationForm.HomeLivingNumberOfSkippedItems != null &&
                        administrationForm.HomeLivingNumberOfSkippedItems >= 3 &&
                        administrationForm.HomeLivingNumberOfSkippedItems != null)
                    || (administrationForm.HealthAndSafetyNumberOfSkippedItems != null &&
                        administrationForm.HealthAndSafetyNumberOfSkippedItems >= 3 &&
                        administrationForm.HealthAndSafetyNumberOfSkippedItems != null)
                    || (administrationForm.LeisureNumberOfSkippedItems != null &&
                        administrationForm.LeisureNumberOfSkippedItems >= 3 &&
                        administrationForm.LeisureNumberOfSkippedItems != null)
                    || (administrationForm.SelfCareNumberOfSkippedItems != null &&
                        administrationForm.SelfCareNumberOfSkippedItems >= 3 &&
                        administrationForm.SelfCareNumberOfSkippedItems != null)
                    || (administrationForm.SelfDirectionNumberOfSkippedItems != null &&
                        administrationForm.SelfDirectionNumberOfSkippedItems >= 3 &&
                        administrationForm.SelfDirectionNumberOfSkippedItems != null)
                    || (administrationForm.SocialNumberOfSkippedItems != null &&
                        administrationForm.SocialNumberOfSkippedItems >= 3 &&
                        administrationForm.SocialNumberOfSkippedItems != null)
                    || administrationForm.CommunicationRawScore == null
                    || administrationForm.CommunityUseRawScore == null
                    || administrationForm.FunctionalAcademicsRawScore == null
                    || administrationForm.HomeLivingRawScore == null
                    || administrationForm.HealthAndSafetyRawScore == null
                    || administrationForm.LeisureRawScore == null
                    || administrationForm.SelfCareRawScore == null
                    || administrationForm.SelfDirectionRawScore == null
                    || administrationForm.SocialRawScore == null)
                {

                    // The helper receives 2 when guessed items also passed their limit and 1 when
                    // only skipped items or missing scores caused the message, so it can tell the
                    // two situations apart.
                    int skillsNotCalculated = (guessed) ? 2 : 1;
                    var guessedItemsMessage = FormValidationHelper.IsGacValidShowSkillAreaMsg(skillsNotCalculated);

                    if (guessedItemsMessage == MessageBoxResult.OK)
                    {
                        // A null IsChecked counts as unchecked. The user is offered the switch
                        // only when GAC mean is the selected comparison group.
                        if ((ComparisonGroupGACMeanRadioButton.IsChecked ?? false))
                        {
                            var gacChoice = FormValidationHelper.IsGacValidShowGACMeanMsg();
                            if (gacChoice == MessageBoxResult.Yes)
                            {
                                // Both radio buttons are set explicitly. The method still returns
                                // true whatever the answer to this second question.
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (guessed)
                {
                    // Reached only when no listed domain was skipped too often and every checked
                    // raw score is present. The message is informational and its result is
                    // ignored, so the method returns true.
                    FormValidationHelper.ShowGuessedMsg();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is handed to the helper for logging; the false after it applies
                // only if that helper returns normally.
                ExceptionHelper.LogAndThrowException(ex);
                return false;
            }
        }

        ///<summary>
        /// Check to see if there are unsaved changes on view.
        ///</summary>
        private bool ViewDataChanged()
        {
            // Starts as true so that an exception while building or loading a model counts as
            // unsaved changes, which makes closing prompt the user instead of dropping edits.
            var dataChanged = true;
            try
            {
                // Builds a model from the current control values to compare against the saved
                // record.
                AdministrationFormModel viewAdministrationFormModel = this.CreateModelFromView();
                AdministrationFormService administrationFormService = new AdministrationFormService();
                AdministrationFormModel administrationFormModel = administrationFormService.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                // FormName and Status are nulled on the loaded copy before comparing, so they can
                // only differ when the view model holds non-null values for them.
                administrationFormModel.FormName = null;
                administrationFormModel.Status = null;

                // Any property that differs between the two instances counts as a change; equal
                // instances yield false.
                dataChanged = !DataValidationHelper.InstancePropertiesEqual(viewAdministrationFormModel, administrationFormModel);
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown, so dataChanged keeps its
                // true default.
                ExceptionHelper.LogException(ex.Message);
            }
            return dataChanged;
        }

        /// <summary>
        /// Runs when the window is about to close. A deleted form or unchanged data lets it close
        /// at once. Otherwise the unsaved-changes prompt decides: Yes saves and closes only if the
        /// save succeeded, Cancel keeps the window open, and any other answer closes without
        /// saving.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try 
            {
                bool okToClose = true;

                //
                // If something has been deleted there is nothing to save.
                //
                bool formDeleted = Application.Current.Properties["AdministrationFormDeleted"] != null &&
                   System.Convert.ToBoolean(Application.Current.Properties["AdministrationFormDeleted"]);

                //
                // If the form was deleted or there are not changes, 
                // skip the attempt to save unsaved user data. 
                //
                if (!formDeleted && this.ViewDataChanged())
                {
                    var exitOptions = ViewHelper.GetExitOptionForUnsavedView(
                        ViewHelper.eViewType.Form);

                    if (exitOptions == MessageBoxResult.Yes)
                    {
                        // FormCloseClick is set before the save handler runs so that it can tell
                        // this save comes from closing. The flag is reset to false at the end of
                        // this method on every path.
                        Application.Current.Properties["FormCloseClick"] = true;
                        this.SaveFormButton_Click(this.SaveButton, null);
                        // The save handler reports its outcome through SaveEditFormOK. A null
                        // entry converts to false, which keeps the window open.
                        okToClose = System.Convert.ToBoolean(
                            Application.Current.Properties["SaveEditFormOK"]);
                    }
                    else if (exitOptions == MessageBoxResult.Cancel)
                    {
                        okToClose = false;
                    }
                }

                if (okToClose)
                {
                    this.Close();
                }
                else
                {
                    // Setting Cancel stops the close that raised this event, leaving the window
                    // and its edits in place.
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
            }

            // Placed after the try so the flag is cleared on every path, including when the catch
            // block ran.
            Application.Current.Properties["FormCloseClick"] = false;    
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Copies currHelpIndex into application properties once the window has closed, so the
            // value outlives this instance.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }

        ///<summary>
        /// Determine if the save button should be enabled.
        /// The save button is enabled if validation is enabled
        /// or the scores are visible; otherwise it is disabled.
        ///</summary>
        private void SetSaveButton(
            bool validateEnabled = false, Visibility scoreVisible = Visibility.Hidden)
        {
            // For example, SetSaveButton() with its defaults disables the button, while
            // SetSaveButton(false, Visibility.Visible) enables it.
            var enableSave = validateEnabled || scoreVisible == Visibility.Visible;

            this.SaveButton.IsEnabled = enableSave;
            // The text colour follows the enabled state, white when enabled and gray when
            // disabled.
            this.SaveButton.Foreground = (enableSave) ? Brushes.White : Brushes.Gray;
        }

        /// <summary>
        /// Marks the three assessment date boxes and their label as valid or invalid. Because the
        /// default argument is false, a call with no argument shows the error state.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid == true)
            {
                // ClearValue removes the locally set red brush, so the border falls back to its
                // style or default value instead of getting a fixed colour.
                this.AssessmentDateMonth.ClearValue(Control.BorderBrushProperty);
                this.AssessmentDateDays.ClearValue(Control.BorderBrushProperty);
                this.AssessmentDateYear.ClearValue(Control.BorderBrushProperty);
                this.AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                this.AssessmentDateMonth.BorderBrush = Brushes.Red;
                this.AssessmentDateDays.BorderBrush = Brushes.Red;
                this.AssessmentDateYear.BorderBrush = Brushes.Red;
                this.AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Uses the same pattern as the assessment date method, applied to the summary date boxes
        /// and their label; with no argument it also shows the error state.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid == true)
            {
                this.SummaryAssessmentDateMonth.ClearValue(Control.BorderBrushProperty);
                this.SummaryAssessmentDateDays.ClearValue(Control.BorderBrushProperty);
                this.SummaryAssessmentDateYear.ClearValue(Control.BorderBrushProperty);
                this.SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                this.SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                this.SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                this.SummaryAssessmentDateYear.BorderBrush = Brushes.Red;
                this.SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
    }
}
