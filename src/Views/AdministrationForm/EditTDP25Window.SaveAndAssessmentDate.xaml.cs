/*
 * Saves, deletes and edits an administration form in this window, and keeps the assessment date
 * pickers and the Title check in step with the Save button. CreateModelFromView reads the controls
 * and the IDs held in Application.Current.Properties into an AdministrationFormModel.
 * SaveFormButtonSlim hands that model to AdministrationFormService, but only after
 * SaveFormButton_Click has passed the required-field and validity checks. The comparison-group
 * radio handlers first check the assessment age and may ask the user to confirm a choice that
 * differs from ReportService's default. They then set the shared isgacvalid flag and run the same
 * save path, which consumes the flag and shows no save message. Application properties such as
 * SaveEditFormOK, FormCloseClick and ShowFormInvalidAssessDateMsg carry state from one handler to
 * the next.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Dravitec.Services;
using Dravitec.Models;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditTDP25Window.xaml
    /// </summary>
    public partial class EditTDP25Window : Window
    {
        /// <summary>
        /// Builds the model from the current control values and returns null instead of throwing
        /// when any conversion fails, so callers must check for null.
        /// </summary>
        private AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel model = new AdministrationFormModel();
            try
            {
                // The IDs come from application-wide properties rather than controls.
                // Convert.ToInt32 turns a missing (null) entry into 0, while a missing FormID
                // makes ToString throw and the method return null.
                model.AdministrationFormID = Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]);
                model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                model.FormID = Application.Current.Properties["FormID"].ToString();
                model.Title = DataValidationHelper.StringToNull(TitleTextBox.Text);
                // The month combo's SelectedIndex is used directly as the month number, so index 1
                // gives January and index 12 gives December. An index of 0, or year or day text
                // that is not numeric, makes Convert or the DateTime constructor throw, which ends
                // in the catch with a null model.
                model.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex,
                    Convert.ToInt32(AssessmentDateDays.Text));
                model.Grade = GradeComboBox.Text;
                model.School = DataValidationHelper.StringToNull(SchoolTextBox.Text);
                model.City = DataValidationHelper.StringToNull(CityTextBox.Text);
                model.State = StateComboBox.Text;
                model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                model.AnyDisablingConditionsDescription =
                    DataValidationHelper.StringToNull(AnyDisablingConditionsDescriptionTextBox.Text);
                model.RaterFirstName = DataValidationHelper.StringToNull(FirstNameTextBox.Text);
                model.RaterLastName = DataValidationHelper.StringToNull(LastNameTextBox.Text);
                // One scratch variable is reused for every numeric box. When TryParse fails on
                // empty or non-numeric text such as "abc", the assignment is skipped and that
                // model property keeps the model's default; text "12" sets it to 12.
                int intValue = 0;
                if (Int32.TryParse(NumberOfYearsAsTeacherTextBox.Text, out intValue))
                    model.NumberOfYearsAsTeacher = intValue;
                model.TeacherDurationToTheChild =
                    DataValidationHelper.StringToNull(DurationAsChildsTeacherTextBox.Text);
                model.RelationshipToClient = DataValidationHelper.StringToNull(RelationshipToTheIndividualComboBox.Text);
                model.RelationshipToClientDescription =
                    DataValidationHelper.StringToNull(RelationshipToTheIndividualDescriptionTextBox.Text);
                // Each domain gives three values (raw score, skipped items, guessed items), and
                // each is parsed on its own, so one bad box does not stop the others from being
                // read.
                if (Int32.TryParse(CommunicationRawScoreTextBox.Text, out intValue))
                    model.CommunicationRawScore = intValue;
                if (Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.CommunicationNumberOfSkippedItems = intValue;
                if (Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.CommunicationNumberOfGuessedItems = intValue;


                if (Int32.TryParse(CommunityUseRawScoreTextBox.Text, out intValue))
                    model.CommunityUseRawScore = intValue;
                if (Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.CommunityUseNumberOfSkippedItems = intValue;
                if (Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.CommunityUseNumberOfGuessedItems = intValue;

                if (Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out intValue))
                    model.FunctionalAcademicsRawScore = intValue;
                if (Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.FunctionalAcademicsNumberOfSkippedItems = intValue;
                if (Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.FunctionalAcademicsNumberOfGuessedItems = intValue;

                if (Int32.TryParse(HomeLivingRawScoreTextBox.Text, out intValue))
                    model.HomeLivingRawScore = intValue;
                if (Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.HomeLivingNumberOfSkippedItems = intValue;
                if (Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.HomeLivingNumberOfGuessedItems = intValue;

                if (Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out intValue))
                    model.HealthAndSafetyRawScore = intValue;
                if (Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.HealthAndSafetyNumberOfSkippedItems = intValue;
                if (Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.HealthAndSafetyNumberOfGuessedItems = intValue;

                if (Int32.TryParse(LeisureRawScoreTextBox.Text, out intValue))
                    model.LeisureRawScore = intValue;
                if (Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.LeisureNumberOfSkippedItems = intValue;
                if (Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.LeisureNumberOfGuessedItems = intValue;

                if (Int32.TryParse(SelfCareRawScoreTextBox.Text, out intValue))
                    model.SelfCareRawScore = intValue;
                if (Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.SelfCareNumberOfSkippedItems = intValue;
                if (Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.SelfCareNumberOfGuessedItems = intValue;

                if (Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out intValue))
                    model.SelfDirectionRawScore = intValue;
                if (Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.SelfDirectionNumberOfSkippedItems = intValue;
                if (Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.SelfDirectionNumberOfGuessedItems = intValue;

                if (Int32.TryParse(SocialRawScoreTextBox.Text, out intValue))
                    model.SocialRawScore = intValue;
                if (Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.SocialNumberOfSkippedItems = intValue;
                if (Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.SocialNumberOfGuessedItems = intValue;

                // The WorkMotor text boxes fill the model's Motor properties.
                if (Int32.TryParse(WorkMotorRawScoreTextBox.Text, out intValue))
                    model.MotorRawScore = intValue;
                if (Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.MotorNumberOfSkippedItems = intValue;
                if (Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.MotorNumberOfGuessedItems = intValue;

                // If neither confidence radio button is checked, ConfidenceInterval is not
                // assigned and keeps the model's default.
                if (this.ConfidenceInterval90.IsChecked == true)
                    model.ConfidenceInterval = 90.00M;
                else if (this.ConfidenceInterval95.IsChecked == true)
                    model.ConfidenceInterval = 95.00M;

                // The stored comparison group is the checked radio button's Tag, not its caption;
                // with neither button checked the property is left unset.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                    model.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                    model.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();

                model.ReasonForReferral = DataValidationHelper.StringToNull(ReasonForReferralTextBox.Text);
                // Built the same way as AssessmentDate, with the same index-as-month rule and the
                // same failure path.
                model.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex,
                    Convert.ToInt32(SummaryAssessmentDateDays.Text));


                // The three checkboxes are tested in a fixed order, so if more than one is checked
                // the first of WPPSI-IV, WISC-V and WAIS-IV wins. FSIQ is read only in this
                // branch; with none checked the summary is "None" and FSIQ is left unset even if
                // its box holds text.
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true ||
                    SummaryStmtWAIS4.IsChecked == true)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                        model.AdditionalSummary = "WPPSI-IV";
                    else if (SummaryStmtWISC5.IsChecked == true)
                        model.AdditionalSummary = "WISC-V";
                    else if (SummaryStmtWAIS4.IsChecked == true)
                        model.AdditionalSummary = "WAIS-IV";

                    if (Int32.TryParse(FSIQText.Text, out intValue))
                        model.FSIQ = intValue;
                }
                else
                    model.AdditionalSummary = "None";
            }
            catch (Exception x)
            {
                // Only the message is logged and no dialog appears here, because
                // SaveFormButtonSlim turns the null result into its own error.
                ExceptionHelper.LogException(x.Message);
                model = null;
            }

            return model;
        }

        /// <summary>
        /// Handles the Save button and is also called directly by the comparison-group handlers,
        /// with SaveButton as sender and null event args. It checks the required fields, then
        /// IsSaveFormValid, and saves only when both pass.
        /// </summary>
        private void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            var currCursor = Cursor;
            Cursor = Cursors.Wait;
            
            try
            {
                // Cleared first, so the flag is true afterwards only if SaveFormButtonSlim reaches
                // a successful update.
                Application.Current.Properties["SaveEditFormOK"] = false;
                bool formCloseClick = Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);
                // True for the real Save button and for the comparison handlers, which pass
                // SaveButton itself as sender; any other sender gives false.
                bool saveButtonClick = (sender.GetType() == typeof(Button)) && ((Button)sender).Name == SaveButton.Name;
                var allRequiredFieldsFilled = RequiredFieldsFilled(true);

                if (allRequiredFieldsFilled)
                {
                    // The validity check receives true when the save came from a form-close
                    // request or from the Save button.
                    if (IsSaveFormValid(formCloseClick || saveButtonClick))
                        SaveFormButtonSlim(sender);
                }
                else
                {
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
                }
            }
            catch (Exception x)
            {
                FormValidationHelper.ShowSaveError(x);
            }

            // Reset on every path, including failed checks and caught errors, so a close request
            // affects only this one save attempt.
            Application.Current.Properties["FormCloseClick"] = false;
            // Restores the cursor captured on entry; SaveFormButtonSlim does the same with its own
            // nested wait cursor.
            Cursor = currCursor;
        }


        /// <summary>
        /// Writes the form without checking it again; it is reached only from SaveFormButton_Click
        /// after both checks pass.
        /// </summary>
        private void SaveFormButtonSlim(object sender)
        {
            var currCursor = Cursor;
            Cursor = Cursors.Wait;
            try
            {
                AdministrationFormModel model = CreateModelFromView();
                // A null model means CreateModelFromView already logged a conversion failure.
                // Throwing sends it to the same save-error dialog as a service failure.
                if (model == null)
                    throw new Exception();

                AdministrationFormService _service = new AdministrationFormService();
                _service.UpdateAdministrationForm(model);

                // Set only after UpdateAdministrationForm returns without throwing.
                Application.Current.Properties["SaveEditFormOK"] = true;
                // The comparison-group handlers set isgacvalid to true just before calling the
                // save. Here it is consumed and cleared so those automatic saves show no message,
                // while ordinary saves fall through to the validate-or-save message.
                bool validOk2Save = Application.Current.Properties["isgacvalid"] != null && Convert.ToBoolean(Application.Current.Properties["isgacvalid"]);
                if (validOk2Save)
                    Application.Current.Properties["isgacvalid"] = false;
                else
                {
                    // The message depends on which control started the save; a sender that is not
                    // a Button is reported as the Save button.
                    string saveCaller = (sender.GetType() == typeof(Button)) ? ((Button)sender).Name : SaveButton.Name;
                    FormValidationHelper.ShowValidateOrSaveMsg(saveCaller);
                }
            }
            catch (Exception x)
            {
                FormValidationHelper.ShowSaveError(x);
            }

            Cursor = currCursor;
        }

        /// <summary>
        /// Asks for confirmation, then deletes the form whose ID is held in
        /// Application.Current.Properties; choosing No does nothing. The form-updated event is
        /// raised only after a delete that did not throw. Any error shows a warning dialog, and the
        /// event is not raised.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult dlgResult =
                    MessageBox.Show("Are you sure you want to delete this form?",
                        "Delete Confirmation",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);

                if (dlgResult == MessageBoxResult.Yes)
                {
                    AdministrationFormService _service = new AdministrationFormService();
                    _service.DeleteAdministrationForm(
                        Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                    OnAdministrationFormUpdatedEvent();
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes the window without going through the save path.
                Close();
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Runs when the GAC mean button becomes checked and does nothing while initial is true or
        /// the assessment age is out of range; in that case AssessDateOK resets the buttons and may
        /// warn. Otherwise the pick is compared with ReportService's default for this form and age,
        /// and the form is then saved.
        /// </summary>
        private void ComparisonGroupGACMeanRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial && AssessDateOK(true))
                {
                    var _reportService = new ReportService();
                    // Check user's GAC over the autopick value...
                    ConstantsHelper.ComparisonGroup autopick = _reportService.DefaultComparison(
                        Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    // A dialog appears only when the default disagrees with the user's pick; when
                    // the default is also GAC the save goes ahead without asking.
                    if (autopick == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        MessageBoxResult choice = FormValidationHelper.UserChoseGACoverAutopick();
                        // ... the user confirms, roll with user's Gac choice
                        if (choice == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            //  indicator to bypass msgbox
                            isGACChecked = true;
                        }
                        // ... the user cancels(No), revert to the autopick value
                        else if (choice == MessageBoxResult.No)
                        {
                            // Checking the Domain button here raises its own Checked handler if it
                            // was not already checked, so that handler's age check and save run
                            // before this one continues.
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            //  indicator to bypass msgbox
                            isDomChecked = true;
                        }
                    }
                    // Marks the coming save as one started by a comparison change;
                    // SaveFormButtonSlim clears the mark and skips its message. The save runs
                    // after either answer, and for any result other than Yes or No the buttons are
                    // left as they are.
                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                    // Passing SaveButton as sender means IsSaveFormValid is called with true.
                    SaveFormButton_Click(SaveButton, null);
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Mirrors the GAC handler with the roles swapped: it asks only when the default group is
        /// GAC, and a No answer goes back to GAC.
        /// </summary>
        private void ComparisonGroupDomainMeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial && AssessDateOK(false))
                {
                    var _reportService = new ReportService();
                    // Check user's Dom over the autopick value...
                    ConstantsHelper.ComparisonGroup autopick = _reportService.DefaultComparison(
                        Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    if (autopick == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        MessageBoxResult choice = FormValidationHelper.UserChoseDomainOverAutopick();
                        // ... the user confirms, roll with user's Dom choice
                        if (choice == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            //  indicator to bypass msgbox
                            isDomChecked = true;
                        }
                        // ... the user cancels, revert to the autopick value
                        else if (choice == MessageBoxResult.No)
                        {
                            // Same re-entry as in the GAC handler: checking the GAC button here
                            // can run that handler's age check and save first.
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            //  indicator to bypass msgbox
                            isGACChecked = true;
                        }
                    }
                    // Same silent-save marking as in the GAC handler.
                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                    SaveFormButton_Click(SaveButton, null);
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Recomputes ageYear and ageMonth from the assessment date pickers. It returns true only
        /// if the helper succeeds and the age in years lies from MIN_AGE to MAX_AGE inclusive. The
        /// out arguments write straight into the window's fields, which the comparison handlers
        /// then pass to DefaultComparison. Any exception is shown as a warning, and the result
        /// stays false.
        /// </summary>
        private bool AssessDateOK(bool callerIsGac)
        {
            var result = false;

            try
            {
                string monthIdx = AssessmentDateMonth.SelectedIndex.ToString();
                // An unselected picker has a null SelectedValue, so ToString throws and the method
                // lands in the catch with a false result.
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                result = AgeCalculationHelper.RefreshAge(monthIdx, year, day, out ageYear, out ageMonth, false);
                // An age of exactly MIN_AGE or MAX_AGE years still passes.
                result = result && ageYear >= MIN_AGE
                                && ageYear <= MAX_AGE;
                // On failure the radio buttons are restored from the isGACChecked and isDomChecked
                // flags, with GAC taking precedence if both are set. With neither flag set, both
                // buttons are cleared.
                if (!result)
                {
                    if (isGACChecked)
                    {
                        ComparisonGroupGACMeanRadioButton.IsChecked = true;
                        ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                    }
                    else if (isDomChecked)
                    {
                        ComparisonGroupGACMeanRadioButton.IsChecked = false;
                        ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                    }
                    else
                    {
                        ComparisonGroupGACMeanRadioButton.IsChecked = false;
                        ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                    }
                    // ShowFormInvalidAssessDateMsg limits repeat warnings. After one warning the
                    // flag is set, and further warnings appear only when callerIsGac equals
                    // isGACChecked, until AssessmentDate_LostFocus clears the flag. Example: with
                    // the flag true and isGACChecked false, a call from the Domain handler
                    // (callerIsGac false) warns again, while a call from the GAC handler is
                    // silent.
                    var showAssessDateMsg = Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null
                                            && Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]);
                    if (!showAssessDateMsg || callerIsGac == isGACChecked)
                    {
                        ExceptionHelper.ShowException(
                            ExceptionHelper.ExceptionClass.Warn, "Can't set Comparison Group",
                            "Assessment age is out of range for this form.",
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return result;
        }

        /// <summary>
        /// Enables or disables the Score button and sets its text colour to match: white when
        /// enabled, gray when disabled.
        /// </summary>
        private void SetScoreButton(bool enabled)
        {
            try
            {
                ScoreButton.IsEnabled = enabled;
                ScoreButton.Foreground = (enabled) ? (Brushes.White) : (Brushes.Gray);
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #region Score button
        /// <summary>
        /// Marks the form as requiring review and disables the Score button.
        /// </summary>
        private void UpdateScoreButton()
        {
            try
            {
                // The status is written only while the button is still enabled, so later edits do
                // not call the service again once it has been disabled.
                if (ScoreButton.IsEnabled)
                {
                    AdministrationFormService _service = new AdministrationFormService();
                    _service.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]),
                            "ReviewRequired");
                    SetScoreButton(false);
                }
            }
            catch (Exception x)
            {
                // Unlike the other handlers here, errors go to
                // ExceptionHelper.LogAndThrowException rather than to a dialog.
                ExceptionHelper.LogAndThrowException(x);
            }
        }
        #endregion

        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Re-applies the month, then day, then year enabling whenever a date picker gets
                // focus.
                EnableAssessmentDateFields();
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing both message flags when a date picker loses focus lets the next
                // out-of-range check warn again.
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception x)
            {
                ExceptionHelper.LogException(x.Message);
            }
        }

        /// <summary>
        /// Rebuilds the day list for the newly selected month and keeps the previous day position
        /// unless it exceeds the new item count, in which case it resets to index 0. It then
        /// recomputes or clears the age and updates Save and the picker enabling.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The handler can fire before AssessmentDateDays exists, for example while the
                // window's controls are still being created, and does nothing in that case.
                if (AssessmentDateDays != null)
                {
                    int selectedDayIdx = AssessmentDateDays.SelectedIndex;
                    // Emptied first so the helper fills the list from nothing for the new month.
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    AssessmentDateDays.SelectedIndex =
                        ((selectedDayIdx) > AssessmentDateDays.Items.Count) ? (0) : (selectedDayIdx);

                    // Index 0 counts as no selection in all of these date handlers, so the age is
                    // recomputed only when month, day and year all hold a real entry. A month
                    // reset to index 0 clears the age, while a missing day or year on its own
                    // leaves the previous age in place here.
                    if (AssessmentDateYear.SelectedIndex > 0 && 
                        AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = (SaveButton.IsEnabled) ? (Brushes.White) : (Brushes.Gray);
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Choosing a day enables the year picker. Clearing the day to index 0 invalidates
                // the age and forces Save off, whatever the other fields hold.
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
                // Besides the three indexes, the displayed day text must also be non-empty before
                // the age is recomputed.
                if (AssessmentDateYear.SelectedIndex > 0 && 
                    AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0 && 
                    !string.IsNullOrEmpty(AssessmentDateDays.SelectionBoxItem.ToString()))
                {
                    RefreshAge();
                }

                if (AssessmentDateDays.SelectedIndex > 0)
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = (SaveButton.IsEnabled) ? (Brushes.White) : (Brushes.Gray);
                }
                else
                {
                    InvalidateAge();
                    SaveButton.IsEnabled = false;
                    SaveButton.Foreground = Brushes.Gray;
                }
                EnableAssessmentDateFields();
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void EnableAssessmentDateFields()
        {
            try
            {
                // Enables the pickers in a cascade: days only after a month is picked, and year
                // only while the day picker's index is above 0. Example: month at index 0 disables
                // the day picker, but the year picker still follows the day picker's own index.
                AssessmentDateDays.IsEnabled = AssessmentDateMonth.SelectedIndex > 0;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Follows the month handler's pattern without rebuilding the days: a full date
                // recomputes the age, and a year reset to index 0 clears it.
                if (AssessmentDateYear.SelectedIndex > 0 && 
                    AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateYear.SelectedIndex < 1)
                {
                    InvalidateAge();
                }
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (SaveButton.IsEnabled) ? (Brushes.White) : (Brushes.Gray);
                EnableAssessmentDateFields();
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The title is checked both on leaving the box and while typing, so Save follows the
            // title as it changes.
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        ///  A Title is required - validate it.
        /// </summary>
        private void TitleValidate()
        {
            try
            {
                // A title of only spaces counts as empty: the box turns red and Save is disabled
                // without calling RequiredFieldsFilled; otherwise Save follows the other required
                // fields. The red border is not cleared here, because TitleTextBox_GotFocus resets
                // it to black.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }
                SaveButton.Foreground = (SaveButton.IsEnabled) ? (Brushes.White) : (Brushes.Gray);
            }
            catch (Exception x)
            {
                // Errors here are only logged, so typing is never interrupted by a dialog.
                ExceptionHelper.LogException(x.Message + "-inputting text");
            }
        }

        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resets the border to black on focus, undoing the red border set by
                // TitleValidate.
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndShowException(
                    x, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

    }
}
