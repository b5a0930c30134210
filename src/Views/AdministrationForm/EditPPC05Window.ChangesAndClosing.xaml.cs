/*
 * Handles validation, change detection and the close prompt for the edit window, plus the visual
 * state of its Save button and date fields. isGACValid loads the stored record named by the
 * AdministrationFormID application property and takes the user through message boxes about missing
 * raw scores, guessed items and skipped items, returning whether to go on. ViewDataChanged builds
 * a model from the window and compares it with the stored record, and Window_Closing uses that
 * result to offer a save. The save is handed to SaveFormButton_Click, and its outcome comes back
 * through shared Application.Current.Properties flags: FormCloseClick is set before the save and
 * cleared afterward, and SaveEditFormOK is read once the save returns.
 */
namespace Dravitec.Views.AdministrationForm
{
    using Dravitec.Helpers;
    using Dravitec.Models;
    using Dravitec.Services;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window : Window
    {
        #region PrivateMethods

        /// <summary>
        /// Returns true when the caller may go on and false when the user declined a prompt. The
        /// checks run against the record stored in the service, not against the window's current
        /// fields.
        /// </summary>
        private Boolean isGACValid()
        {
            try
            {
                var service = new AdministrationFormService();
                var view_record = service.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                var isLessThanFourGuessed = false;

                // When all ten raw scores are null, only this prompt is shown and none of the
                // later checks run. Yes returns true; any other answer returns false.
                if (view_record.CommunicationRawScore == null
                    && view_record.CommunityUseRawScore == null
                    && view_record.FunctionalAcademicsRawScore == null
                    && view_record.HomeLivingRawScore == null
                    && view_record.HealthAndSafetyRawScore == null
                    && view_record.LeisureRawScore == null
                    && view_record.SelfCareRawScore == null
                    && view_record.SelfDirectionRawScore == null
                    && view_record.SocialRawScore == null
                    && view_record.MotorRawScore == null)
                {
                    var missingScoresMessageResult = FormValidationHelper.ShowMissingAllRawScoreMsg();
                    if (missingScoresMessageResult == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    return false;
                }

                // The flag is set when any one area has 4 or more guessed items, and null counts
                // are ignored. For example, Social with 4 guessed items sets it, but 3 in every
                // area does not.
                if ((view_record.CommunicationNumberOfGuessedItems != null && view_record.CommunicationNumberOfGuessedItems >= 4) 
                    || (view_record.CommunityUseNumberOfGuessedItems != null && view_record.CommunityUseNumberOfGuessedItems >= 4)
                    || (view_record.FunctionalAcademicsNumberOfGuessedItems != null && view_record.FunctionalAcademicsNumberOfGuessedItems >= 4)
                    || (view_record.HomeLivingNumberOfGuessedItems != null && view_record.HomeLivingNumberOfGuessedItems >= 4)
                    || (view_record.HealthAndSafetyNumberOfGuessedItems != null && view_record.HealthAndSafetyNumberOfGuessedItems >= 4)
                    || (view_record.LeisureNumberOfGuessedItems != null && view_record.LeisureNumberOfGuessedItems >= 4)
                    || (view_record.SelfCareNumberOfGuessedItems != null && view_record.SelfCareNumberOfGuessedItems >= 4)
                    || (view_record.SelfDirectionNumberOfGuessedItems != null && view_record.SelfDirectionNumberOfGuessedItems >= 4)
                    || (view_record.SocialNumberOfGuessedItems != null && view_record.SocialNumberOfGuessedItems >= 4)
                    || (view_record.MotorNumberOfGuessedItems != null && view_record.MotorNumberOfGuessedItems >= 4))
                { 
                    isLessThanFourGuessed = true;
                }

                // This branch is entered when any area has 3 or more skipped items, or when a raw
                // score is null in Communication, HealthAndSafety, Leisure, SelfCare,
                // SelfDirection, Social or Motor.
                if ((view_record.CommunicationNumberOfSkippedItems != null && view_record.CommunicationNumberOfSkippedItems >= 3)
                    || (view_record.CommunityUseNumberOfSkippedItems != null && view_record.CommunityUseNumberOfSkippedItems >= 3)
                    || (view_record.FunctionalAcademicsNumberOfSkippedItems != null && view_record.FunctionalAcademicsNumberOfSkippedItems >= 3)
                    || (view_record.HomeLivingNumberOfSkippedItems != null && view_record.HomeLivingNumberOfSkippedItems >= 3)
                    || (view_record.HealthAndSafetyNumberOfSkippedItems != null && view_record.HealthAndSafetyNumberOfSkippedItems >= 3)
                    || (view_record.LeisureNumberOfSkippedItems != null && view_record.LeisureNumberOfSkippedItems >= 3)
                    || (view_record.SelfCareNumberOfSkippedItems != null && view_record.SelfCareNumberOfSkippedItems >= 3)
                    || (view_record.SelfDirectionNumberOfSkippedItems != null && view_record.SelfDirectionNumberOfSkippedItems >= 3)
                    || (view_record.SocialNumberOfSkippedItems != null && view_record.SocialNumberOfSkippedItems >= 3)
                    || (view_record.MotorNumberOfSkippedItems != null && view_record.MotorNumberOfSkippedItems >= 3)
                    || view_record.CommunicationRawScore == null
                    || view_record.HealthAndSafetyRawScore == null
                    || view_record.LeisureRawScore == null
                    || view_record.SelfCareRawScore == null
                    || view_record.SelfDirectionRawScore == null
                    || view_record.SocialRawScore == null
                    || view_record.MotorRawScore == null)
                {
                    // Picks message variant 2 when the guessed flag is set and variant 1
                    // otherwise, so the guessed condition is reported here instead of in the
                    // separate message further down.
                    var skippedAreaMsgResult = FormValidationHelper.IsGacValidShowSkillAreaMsg(isLessThanFourGuessed ? 2 : 1);
                    if (skippedAreaMsgResult == MessageBoxResult.OK)
                    {
                        // The GAC mean follow-up is offered only when that comparison radio button
                        // is checked. Answering Yes moves the selection to domain means, and the
                        // method returns true whatever the answer.
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                        {
                            var gacMeanMsgResult = FormValidationHelper.IsGacValidShowGACMeanMsg();
                            if (gacMeanMsgResult == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }

                        return true;
                    }
                    return false;
                }

                // Reached only when no area hits the skipped threshold and all seven listed raw
                // scores are present. The guessed message is shown for information only, and its
                // result is ignored.
                if (isLessThanFourGuessed)
                {
                    FormValidationHelper.ShowGuessedMsg();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The false return is reached only if the helper returns instead of throwing.
                ExceptionHelper.LogAndThrowException(ex);
                return false;
            }
        }

        /// <summary>
        /// Assaign the current record model to the ViewModel and return if changed
        /// </summary>
        /// <returns>True if data has changed</returns>
        private Boolean ViewDataChanged()
        {
            // If unable to access DB error condition
            bool dataChanged = true;
            // The comparison uses every instance property, because the exclusion list passed below
            // is empty.
            try
            {
                // Create a model from the allowed fields in the Edit window
                AdministrationFormModel administrationFormModel = this.CreateModelFromView();

                // compare with the full data that is in the database
                AdministrationFormService service = new AdministrationFormService();
                AdministrationFormModel serviceFormModel = service.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                // these are ignored by the MVVM record, but some window views fill them, thus the difference
                serviceFormModel.FormName = null;
                serviceFormModel.Status = null;

                // true if the records are different
                dataChanged = !DataValidationHelper.InstancePropertiesEqual(administrationFormModel, serviceFormModel, new string[0]);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }

            // Stays true if anything above threw, so a failed comparison makes Window_Closing ask
            // about saving rather than close silently.
            return dataChanged;
        }

        /// <summary>
        /// Check if the closing box was clicked and we need to close. If the user has not saved the record
        /// we ask them if they want to save before closing. The user can cancel closing the window by selecting
        /// 'Cancel'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Any exception in this block is swallowed. The FormCloseClick reset at the end still
            // runs on every path.
            try
            {
                bool ok_to_exit = true;
                // When the AdministrationFormDeleted property is true, the change check and save
                // prompt are skipped and the window closes. A missing property counts as false.
                var changes_not_saved = Application.Current.Properties["AdministrationFormDeleted"] == null ? false : Convert.ToBoolean(Application.Current.Properties["AdministrationFormDeleted"]);

                if (!changes_not_saved)
                {
                    if (this.ViewDataChanged())
                    {
                        // Yes saves and closes only if the save reports success, Cancel keeps the
                        // window open, and any other answer leaves ok_to_exit true so the window
                        // closes without saving.
                        var save_option = ViewHelper.GetExitOptionForUnsavedView(ViewHelper.eViewType.Form);
                        if (save_option == MessageBoxResult.Yes)
                        {
                            // Set the FormCloseClick flag to true to indicate we are coming from form close
                            Application.Current.Properties["FormCloseClick"] = true;

                            // save the form
                            SaveFormButton_Click(this.SaveButton, null);

                            // close if save is OK.
                            ok_to_exit = Convert.ToBoolean(Application.Current.Properties["SaveEditFormOK"]);
                        }
                        else if (save_option == MessageBoxResult.Cancel)
                        {
                            // User selected 'Cancel', do not exit/close window
                            ok_to_exit = false;
                        }
                    }
                }
                // exit or not
                if (ok_to_exit)
                {
                    this.Close();
                }
                else
                {
                    // Cancelling the event keeps the window open with its edits intact.
                    e.Cancel = true;
                }

            }
            catch (Exception)
            {
            }

            // Event was processed, set FormCloseClick flag to false
            Application.Current.Properties["FormCloseClick"] = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Stores the window's help index in the shared properties when the window has closed.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }

        private void SetSaveButton(bool validateEnabled = false, Visibility scoreVisible = Visibility.Hidden)
        {
            // The button is enabled if either input allows it. For example, the defaults (false,
            // Hidden) give a disabled gray button, and (false, Visible) gives an enabled white
            // one.
            bool bEnabled = (validateEnabled || scoreVisible == Visibility.Visible) ? true : false;
            SaveButton.IsEnabled = bEnabled;
            SaveButton.Foreground = (bEnabled) ? Brushes.White : Brushes.Gray;
        }

        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid == true)
            {
                // ClearValue removes the local red brush, so the combo boxes fall back to their
                // style or default border.
                AssessmentDateMonth.ClearValue(ComboBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(ComboBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(ComboBox.BorderBrushProperty);
                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                // Marks all three date parts red and shows the label. Because isValid defaults to
                // false, a call with no argument marks the date invalid.
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;
                AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }

        }

        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid == true)
            {
                // Mirrors SetAssessmentDateValidState for the summary date fields: valid clears
                // the local border brushes and hides the label, and invalid shows red borders and
                // the label.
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
