/*
 * Handles the save button's state, the date fields' error display, a score check run before a save
 * and the guard against closing with unsaved edits. isGACValid and ViewDataChanged both reload the
 * stored form from AdministrationFormService by the id in
 * Application.Current.Properties["AdministrationFormID"], so that key must be set before either
 * runs. Window_Closing compares the view with that stored model, may call SaveFormButton_Click,
 * and then reads the "SaveEditFormOK" application property to decide whether the window may close.
 * "FormCloseClick" is set to true around that save call and reset to false at the end of every
 * closing attempt.
 */
using System;
using System. Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dravitec.Services;
using Dravitec.Models;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm {
    /// <summary>
    /// Interaction logic for EditT521Window.xaml
    /// </summary>
    public partial class EditT521Window {
        /// <summary>
        /// Thresholds used by isGACValid: an area counts as heavily guessed at 4 or more guessed
        /// items and as incomplete at 3 or more skipped items.
        /// </summary>
        private const int MinimumGuessedItems = 4;
        private const int MinimumSkippedItems = 3;

        #region UI State

        /// <summary>
        /// Either argument alone enables the button; for example, validateEnabled false with
        /// scoreVisible Visible still gives an enabled, white button. With the defaults the button
        /// is disabled and gray.
        /// </summary>
        private void SetSaveButton(bool validateEnabled = false, Visibility scoreVisible = Visibility.Hidden) {
            var isEnabled = validateEnabled || scoreVisible == Visibility.Visible;
            
            SaveButton.IsEnabled = isEnabled;
            SaveButton.Foreground = isEnabled ? Brushes.White : Brushes.Gray;
        }

        /// <summary>
        /// With the default false, the three date parts get red borders and the label is shown.
        /// With true, ClearValue removes the local BorderBrush so the styled or default value
        /// applies again, and the label is hidden.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false) {
            if (isValid) {
                AssessmentDateMonth.ClearValue(BorderBrushProperty);
                AssessmentDateDays.ClearValue(BorderBrushProperty);
                AssessmentDateYear.ClearValue(BorderBrushProperty);

                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            } else {
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;

                AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Does the same as SetAssessmentDateValidState, but for the summary section's date boxes
        /// and label.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false) {
            if (isValid) {
                SummaryAssessmentDateMonth.ClearValue(BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(BorderBrushProperty);

                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            } else {
                SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = Brushes.Red;

                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// isGACValid
        /// checks requirements:
        /// at least 1 area must have a raw score
        /// an area having 3 or more skipped items or a missing raw score
        /// requires confirmation of a partial GAC
        /// </summary>
        /// <returns></returns>
        private bool isGACValid() {
            try {
                var es = new AdministrationFormService();
                // Reads the saved form from the service, not from the controls, so edits not yet
                // saved are not checked here. A missing id property converts to 0.
                var t = es.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                var scoreOk = false;

                // When all ten areas lack a raw score, the user's answer alone decides the result:
                // Yes returns true and any other answer returns false. The guessed and skipped
                // checks below are not reached.
                if (t.CommunicationRawScore == null &&
                        t.CommunityUseRawScore == null &&
                        t.FunctionalAcademicsRawScore == null &&
                        t.HomeLivingRawScore == null &&
                        t.HealthAndSafetyRawScore == null &&
                        t.LeisureRawScore == null &&
                        t.SelfCareRawScore == null &&
                        t.SelfDirectionRawScore == null &&
                        t.SocialRawScore == null &&
                        t.MotorRawScore == null) {
                    // at least one area should have a score
                    var actionMsg = FormValidationHelper.ShowMissingAllRawScoreMsg();
                    if (actionMsg == MessageBoxResult.Yes)
                        return true;
                    else
                        return false;
                }

                // A null count compares as false, so an area with no count never sets scoreOk. For
                // example, Leisure with 5 guessed items sets it.
                if ((t.CommunicationNumberOfGuessedItems >= MinimumGuessedItems && t.CommunicationNumberOfGuessedItems != null) ||
                        (t.CommunityUseNumberOfGuessedItems >= MinimumGuessedItems && t.CommunityUseNumberOfGuessedItems != null) ||
                        (t.FunctionalAcademicsNumberOfGuessedItems >= MinimumGuessedItems && t.FunctionalAcademicsNumberOfGuessedItems != null) ||
                        (t.HomeLivingNumberOfGuessedItems >= MinimumGuessedItems && t.HomeLivingNumberOfGuessedItems != null) ||
                        (t.HealthAndSafetyNumberOfGuessedItems >= MinimumGuessedItems && t.HealthAndSafetyNumberOfGuessedItems != null) ||
                        (t.LeisureNumberOfGuessedItems >= MinimumGuessedItems && t.LeisureNumberOfGuessedItems != null) ||
                        (t.SelfCareNumberOfGuessedItems >= MinimumGuessedItems && t.SelfCareNumberOfGuessedItems != null) ||
                        (t.SelfDirectionNumberOfGuessedItems >= MinimumGuessedItems && t.SelfDirectionNumberOfGuessedItems != null) ||
                        (t.SocialNumberOfGuessedItems >= MinimumGuessedItems && t.SocialNumberOfGuessedItems != null) ||
                        (t.MotorNumberOfGuessedItems >= MinimumGuessedItems && t.MotorNumberOfGuessedItems != null)) {
                    scoreOk = true;
                }

                // The partial-GAC condition lists nine areas. Motor is absent from both parts, so
                // Motor's skipped count or a missing Motor raw score alone does not trigger it.
                if ((t.CommunicationNumberOfSkippedItems >= MinimumSkippedItems && t.CommunicationNumberOfSkippedItems != null) ||
                        (t.CommunityUseNumberOfSkippedItems >= MinimumSkippedItems && t.CommunityUseNumberOfSkippedItems != null) ||
                        (t.FunctionalAcademicsNumberOfSkippedItems >= MinimumSkippedItems && t.FunctionalAcademicsNumberOfSkippedItems != null) ||
                        (t.HomeLivingNumberOfSkippedItems >= MinimumSkippedItems && t.HomeLivingNumberOfSkippedItems != null) ||
                        (t.HealthAndSafetyNumberOfSkippedItems >= MinimumSkippedItems && t.HealthAndSafetyNumberOfSkippedItems != null) ||
                        (t.LeisureNumberOfSkippedItems >= MinimumSkippedItems && t.LeisureNumberOfSkippedItems != null) ||
                        (t.SelfCareNumberOfSkippedItems >= MinimumSkippedItems && t.SelfCareNumberOfSkippedItems != null) ||
                        (t.SelfDirectionNumberOfSkippedItems >= MinimumSkippedItems && t.SelfDirectionNumberOfSkippedItems != null) ||
                        (t.SocialNumberOfSkippedItems >= MinimumSkippedItems && t.SocialNumberOfSkippedItems != null) ||
                        t.CommunicationRawScore == null ||
                        t.CommunityUseRawScore == null ||
                        t.FunctionalAcademicsRawScore == null ||
                        t.HomeLivingRawScore == null ||
                        t.HealthAndSafetyRawScore == null ||
                        t.LeisureRawScore == null ||
                        t.SelfCareRawScore == null ||
                        t.SelfDirectionRawScore == null ||
                        t.SocialRawScore == null) {
                    // The value passed to the message is 2 when the guessed condition also held,
                    // otherwise 1. For example, Social with 3 skipped items plus Leisure with 5
                    // guessed items gives 2.
                    var countNotGuessedOrSkippedAreas = (scoreOk) ? 2 : 1;

                    var actionMsg = FormValidationHelper.IsGacValidShowSkillAreaMsg(countNotGuessedOrSkippedAreas);
                    // OK accepts the partial GAC and returns true, after optionally switching the
                    // comparison group. Any other answer returns false, so the caller's save can
                    // stop.
                    if (actionMsg == MessageBoxResult.OK) {
                        
                        // if GACMean is selected but the requirement is a partial GAC
                        // allow the user to automatically change the comparison group selection to Area Domain
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true) {

                            var msg = FormValidationHelper.IsGacValidShowGACMeanMsg();
                            if (msg == MessageBoxResult.Yes) {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }

                        return true;
                    }

                    return false;
                }
                else {
                    // No area is incomplete here, so the guessed message is informational only and
                    // the result is true either way.
                    if (scoreOk)
                        FormValidationHelper.ShowGuessedMsg();
                    return true;
                }
            } catch (Exception ex) {
                ExceptionHelper.LogAndThrowException(ex);
                // Reached only if LogAndThrowException returns without throwing.
                return false;
            }
        }
        #endregion

        #region Save & Close

        /// <summary>
        /// ViewDataChanged
        /// tests the preset view against the model
        /// </summary>
        /// <returns></returns>
        private bool ViewDataChanged() {

            // Starts as true so that an exception while building or loading the model counts as a
            // change, and Window_Closing then prompts instead of closing silently.
            var viewChanged = true;
            try {
                
                var test = CreateModelFromView();
                var es = new AdministrationFormService();

                // get the model as it was unchanged
                var unchangedModel = es.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                // ignore properties that don't get set on the view
                unchangedModel.FormName = null;
                unchangedModel.Status = null;

                // Compares the two AdministrationFormModel instances property by property; equal
                // models mean nothing changed.
                viewChanged = !DataValidationHelper.InstancePropertiesEqual<AdministrationFormModel>(test, unchangedModel);

            } catch (Exception ex) {
                ExceptionHelper.LogException(ex.Message);
            }
            return viewChanged;
        }

        /// <summary>
        /// Window_Closing
        /// check for unsaved data before closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {

            try {

                var okToClose = true;
                // A missing flag counts as not deleted. For a deleted form the unsaved-data check
                // is skipped and the window closes.
                var formDeleted = Application.Current.Properties["AdministrationFormDeleted"] != null && Convert.ToBoolean(Application.Current.Properties["AdministrationFormDeleted"]);
                if (!formDeleted && ViewDataChanged()) {

                    // Yes saves first, Cancel keeps the window open, and any other answer closes
                    // without saving.
                    var unsavedData = ViewHelper.GetExitOptionForUnsavedView(ViewHelper.eViewType.Form);
                    if (unsavedData == MessageBoxResult.Yes) {

                        // Marks the save as started by closing. The click handler is called
                        // directly with SaveButton as sender and null event args.
                        Application.Current.Properties["FormCloseClick"] = true;
                        SaveFormButton_Click(SaveButton,null);

                        // The save's outcome is read back from application state; a missing key
                        // converts to false, which keeps the window open.
                        okToClose = Convert.ToBoolean(Application.Current.Properties["SaveEditFormOK"]);
                    }
                    else if (unsavedData == MessageBoxResult.Cancel) {
                        okToClose = false;
                    }
                }
                
                if (okToClose) {
                    this.Close();
                } else {
                    // Cancelling the event keeps the window open with its edits intact.
                    e.Cancel = true;
                }
            }
            catch (Exception) {
            }

            // Runs after every closing attempt, even when the try block throws, because the empty
            // catch swallows the exception.
            Application.Current.Properties["FormCloseClick"] = false;
        }

        private void Window_Closed(object sender, EventArgs e) {
            // Stores the window's help index in application properties once it has closed, so it
            // remains available after the window is gone.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }
        #endregion
    }
}
