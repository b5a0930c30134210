/*
 * Handles the assessment-date, comparison-group, title, save and delete interactions of the window
 * that edits one administration form. It shares state through Application.Current.Properties,
 * which holds the record IDs and one-shot flags such as FormCloseClick, isgacvalid and
 * ShowFormInvalidAssessDateMsg, and through the ageYear and ageMonth fields. The month, day and
 * year boxes are unlocked in that order, and any change to them recomputes the client's age and
 * updates the age-dependent controls. Saving runs from SaveFormButton_Click through
 * RequiredFieldsFilled and IsSaveFormValid to SaveFormButtonSlim, which builds the model with
 * CreateModelFromView and passes it to AdministrationFormService.UpdateAdministrationForm.
 * Checking either comparison-group radio button first validates the assessment age, may ask the
 * user to confirm overriding the service's default group, and then runs that same save path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;

namespace Dravitec.Views.AdministrationForm
{
    public partial class EditP521Window : Window
    {
        #region ValidateForm

        /// <summary>
        /// Recomputes the age from the three assessment-date boxes and applies the age-dependent
        /// rules. It does nothing unless month, year and day all have an index above 0, so index 0
        /// serves as the "nothing chosen" entry in each box. The month is passed as its
        /// SelectedIndex (index 3 becomes "3"), while year and day use their selected values.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    string month = AssessmentDateMonth.SelectedIndex.ToString();
                    string year = AssessmentDateYear.SelectedValue.ToString();
                    string day = AssessmentDateDays.SelectedValue.ToString();
                    // ageYear and ageMonth are fields, so this call also updates the age that
                    // AssessDateOK, the comparison handlers and the block below read. The date
                    // counts as valid only when both RefreshAge and validateAgeDate accept it, and
                    // the second check is skipped when the first one fails.
                    bool validAssessmentDate = (AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false));
                    if (validAssessmentDate)
                        validAssessmentDate = AgeCalculationHelper.validateAgeDate( day,  year, month, false);

                    // The age text is written even when the date failed validation;
                    // SetAssessmentDateValidState then shows whether the date is valid.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);
                    SetAssessmentDateValidState(validAssessmentDate);
                    // At 17 years or more, employment status can be chosen. For example, 16 years
                    // 11 months falls into the else branch, which resets employment to its first
                    // entry and locks the three work/motor boxes. "N/A" is not an integer, so
                    // CreateModelFromView's TryParse leaves MotorRawScore unset for such a client.
                    if(ageYear >= 17){
                        EmploymentStatusComboBox.IsEnabled = true;
                    }else {
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        WorkMotorRawScoreTextBox.IsEnabled = false;
                        WorkMotorRawScoreTextBox.Text = "N/A";
                        WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                        WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                    }
                    bool shouldDefaultToNone = false;
                    // The helper gets the four summary-statement buttons by ref and reports
                    // through shouldDefaultToNone whether the selection must fall back to "None".
                    // That fallback is applied by running the None button's click handler directly
                    // with null arguments.
                    FormValidationHelper.ValidateSummaryStatementTest(
                        ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out shouldDefaultToNone);
                    if (shouldDefaultToNone)
                    {
                        SummaryStmtNone_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to ExceptionHelper.LogAndThrowException rather than a message box; the
                // date selection handlers that call this method wrap it in their own catch, which
                // shows an "Invalid age" message.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Resets only the displayed age when a date part is cleared; ageYear and ageMonth keep
        /// their last computed values.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion
        /// <summary>
        /// Event capturing selection change
        /// </summary>
        /// <param name="sender">comboBox</param>
        /// <param name="e">comboboxSelectionChanged info</param>
        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Create the AdminitrationFormModel from the set properties
        /// </summary>
        /// <returns>The form model</returns>
        private AdministrationFormModel CreateModelFromView()
        {
            // The model starts fresh, so any property not assigned below keeps the model's default
            // value. This covers a score whose text does not parse, or the confidence interval
            // when neither of its radio buttons is checked.
            AdministrationFormModel model = new AdministrationFormModel();

            try
            {
                // The record identifiers come from application-wide properties. Convert.ToInt32
                // turns a missing (null) entry into 0, while a missing FormID makes ToString throw
                // and sends control to the catch below.
                model.AdministrationFormID = Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]);
                model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                model.FormID = Application.Current.Properties["FormID"].ToString();

                model.Title = DataValidationHelper.StringToNull(TitleTextBox.Text);
                // The month comes from SelectedIndex, so index n becomes month n (index 3 gives
                // month 3). Year and day are parsed from the boxes' Text. If either is empty or
                // the combination is not a real calendar date, Convert or the DateTime constructor
                // throws and the method returns null.
                model.AssessmentDate = new DateTime(
                                                Convert.ToInt32(AssessmentDateYear.Text),
                                                AssessmentDateMonth.SelectedIndex,
                                                Convert.ToInt32(AssessmentDateDays.Text));
                model.Grade = GradeComboBox.Text;
                model.School = DataValidationHelper.StringToNull(SchoolTextBox.Text);
                model.City = DataValidationHelper.StringToNull(CityTextBox.Text);
                model.State = StateComboBox.Text;
                model.EmploymentStatus = DataValidationHelper.StringToNull(EmploymentStatusComboBox.Text);
                model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                model.AnyDisablingConditionsDescription = DataValidationHelper.StringToNull(AnyDisablingConditionsDescriptionTextBox.Text);

                model.RaterFirstName = DataValidationHelper.StringToNull(FirstNameTextBox.Text);
                model.RaterLastName = DataValidationHelper.StringToNull(LastNameTextBox.Text);
                model.RaterOccupation = DataValidationHelper.StringToNull(RaterOccupationTextBox.Text);
                model.NumberOfSiblingsAtHome = DataValidationHelper.StringToNull(NumberOfSiblingsAtHomeComboBox.Text);
                model.RelationshipToClient = DataValidationHelper.StringToNull(RelationshipToTheIndividualComboBox.Text);
                model.RelationshipToClientDescription = DataValidationHelper.StringToNull(RelationshipToTheIndividualDescriptionTextBox.Text);

                // intValue is reused for every field below. Each assignment happens only when
                // TryParse succeeds, so a blank or non-numeric box such as "N/A" leaves that score
                // at the model default rather than writing 0.
                int intValue;
                // Save score information
                if (int.TryParse(CommunicationRawScoreTextBox.Text, out intValue))
                    model.CommunicationRawScore = intValue;
                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.CommunicationNumberOfSkippedItems = intValue;
                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.CommunicationNumberOfGuessedItems = intValue;

                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out intValue))
                    model.CommunityUseRawScore = intValue;
                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.CommunityUseNumberOfSkippedItems = intValue;
                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.CommunityUseNumberOfGuessedItems = intValue;

                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out intValue))
                    model.FunctionalAcademicsRawScore = intValue;
                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.FunctionalAcademicsNumberOfSkippedItems = intValue;
                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.FunctionalAcademicsNumberOfGuessedItems = intValue;

                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out intValue))
                    model.HomeLivingRawScore = intValue;
                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.HomeLivingNumberOfSkippedItems = intValue;
                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.HomeLivingNumberOfGuessedItems = intValue;

                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out intValue))
                    model.HealthAndSafetyRawScore = intValue;
                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.HealthAndSafetyNumberOfSkippedItems = intValue;
                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.HealthAndSafetyNumberOfGuessedItems = intValue;

                if (int.TryParse(LeisureRawScoreTextBox.Text, out intValue))
                    model.LeisureRawScore = intValue;
                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.LeisureNumberOfSkippedItems = intValue;
                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.LeisureNumberOfGuessedItems = intValue;

                if (int.TryParse(SelfCareRawScoreTextBox.Text, out intValue))
                    model.SelfCareRawScore = intValue;
                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.SelfCareNumberOfSkippedItems = intValue;
                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.SelfCareNumberOfGuessedItems = intValue;

                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out intValue))
                    model.SelfDirectionRawScore = intValue;
                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.SelfDirectionNumberOfSkippedItems = intValue;
                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.SelfDirectionNumberOfGuessedItems = intValue;

                if (int.TryParse(SocialRawScoreTextBox.Text, out intValue))
                    model.SocialRawScore = intValue;
                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.SocialNumberOfSkippedItems = intValue;
                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.SocialNumberOfGuessedItems = intValue;

                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out intValue))
                    model.MotorRawScore = intValue;
                if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out intValue))
                    model.MotorNumberOfSkippedItems = intValue;
                if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out intValue))
                    model.MotorNumberOfGuessedItems = intValue;

                // If both confidence radio buttons report checked, 90 wins; if neither is checked,
                // ConfidenceInterval is not assigned.
                if (ConfidenceInterval90.IsChecked == true)
                    model.ConfidenceInterval = 90;
                else if (ConfidenceInterval95.IsChecked == true)
                    model.ConfidenceInterval = 95;

                // The stored comparison group is the radio button's Tag text, not its label; a
                // null Tag would throw here and make the whole method return null.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                    model.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                    model.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
                model.ReasonForReferral = DataValidationHelper.StringToNull(ReasonForReferralTextBox.Text);
                // The summary date follows the same SelectedIndex-as-month rule as the assessment
                // date and fails the same way when its year or day box is empty.
                model.SummaryAssessmentDate = new DateTime(
                                                Convert.ToInt32(SummaryAssessmentDateYear.Text),
                                                SummaryAssessmentDateMonth.SelectedIndex,
                                                Convert.ToInt32(SummaryAssessmentDateDays.Text));

                // The tests are checked in a fixed order, so if more than one button reported
                // checked, the first of WPPSI-IV, WISC-V and WAIS-IV decides. FSIQ is parsed only
                // in this branch.
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true || SummaryStmtWAIS4.IsChecked == true)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                        model.AdditionalSummary = "WPPSI-IV";
                    else if (SummaryStmtWISC5.IsChecked == true)
                        model.AdditionalSummary = "WISC-V";
                    else if (SummaryStmtWAIS4.IsChecked == true)
                        model.AdditionalSummary = "WAIS-IV";

                    if (int.TryParse(FSIQText.Text, out intValue))
                        model.FSIQ = intValue;
                }
                else
                {
                    model.AdditionalSummary = "None";
                    // FSIQ is left as is, so the original score is still shown when editing, even if 'none' is selected.
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged by its message only and reported to the caller as a null
                // model, which SaveFormButtonSlim turns into a save error.
                ExceptionHelper.LogException(ex.Message);
                model = null;
            }
            return model;
        }

        /// <summary>
        /// Set save settings for the program
        /// </summary>
        /// <param name="sender">save button</param>
        /// <param name="e">change of event info</param>
        private void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays up for the whole check-and-save sequence, and the previous
            // cursor is restored at the end whether or not an exception was caught.
            Cursor saveCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                // SaveEditFormOK starts as false on every attempt and becomes true only in
                // SaveFormButtonSlim after the service update returns, so a reader of that
                // property learns whether this attempt actually saved.
                Application.Current.Properties["SaveEditFormOK"] = false;
                // A save counts as explicit when the FormCloseClick property is true or the sender
                // is a Button named "SaveButton". The comparison-group handlers pass SaveButton
                // itself, so their auto-saves count as explicit, and this combined result is the
                // argument given to IsSaveFormValid.
                bool closeClicked = Application.Current.Properties["FormCloseClick"] != null &&
                                    Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);
                bool saveClicked = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";

                // Here RequiredFieldsFilled gets true, while the selection handlers call it with
                // false only to enable or disable SaveButton. When it fails, the required-field
                // message is shown and IsSaveFormValid is never reached.
                bool requiredFieldsFilled = RequiredFieldsFilled(true);

                // This just checks to make sure the form is filled out and is valid before validating it, or saving it, from a save button or closing.
                if (requiredFieldsFilled)
                {
                    if (IsSaveFormValid(closeClicked || saveClicked))
                        SaveFormButtonSlim(sender);
                }
                else
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
            }
            catch (Exception ex)
            {
                FormValidationHelper.ShowSaveError(ex);
            }
            // FormCloseClick is cleared after every attempt, whether it succeeded or failed, so a
            // later save does not inherit the closing state.
            Application.Current.Properties["FormCloseClick"] = false;
            this.Cursor = saveCursor;
        }

        /// <summary>
        /// Save the form if it's okay from the scoring model
        /// </summary>
        /// <param name="sender">saveButton</param>
        private void SaveFormButtonSlim(object sender)
        {
            // SaveFormButton_Click calls this only after the required-field and IsSaveFormValid
            // checks pass. It builds the model, updates the stored form and then decides whether
            // to show a confirmation.
            Cursor saveCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                AdministrationFormModel model = CreateModelFromView();

                // A null model means CreateModelFromView has already logged a failure; throwing an
                // empty exception sends it to the same ShowSaveError path as a failed service
                // call.
                if (model == null)
                {
                    Exception ex = new Exception();
                    throw ex;
                }

                AdministrationFormService service = new AdministrationFormService();
                service.UpdateAdministrationForm(model);
                Application.Current.Properties["SaveEditFormOK"] = true;

                // The comparison-group handlers set isgacvalid just before they auto-save. When it
                // is set, the flag is cleared and no message appears, so the auto-save stays
                // silent. Otherwise the message is chosen by the clicked button's name, or by
                // SaveButton's name when the sender is not a Button.
                bool isGacValid = Application.Current.Properties["isgacvalid"] != null &&
                                    Convert.ToBoolean(Application.Current.Properties["isgacvalid"]);

                if (isGacValid) // Reset it since this function gets called twice. Don't do 2 save messages
                    Application.Current.Properties["isgacvalid"] = false;
                else
                {
                    // This just makes sure that GAC saves right
                    string btn = sender.GetType() == typeof(Button) ? (sender as Button).Name : SaveButton.Name;

                    FormValidationHelper.ShowValidateOrSaveMsg(btn);
                }
            }
            catch (Exception ex)
            {
                FormValidationHelper.ShowSaveError(ex);
            }
            this.Cursor = saveCursor;
        }

        /// <summary>
        /// Prompt the user before deleting the record
        /// </summary>
        /// <param name="sender">deleteButton</param>
        /// <param name="e"></param>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Answering No leaves everything untouched. After a Yes, the form is deleted by
                // the AdministrationFormID property (0 if that property is missing),
                // OnAdministrationFormUpdatedEvent is raised, and the window itself is not closed
                // here.
                MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this form?", "Delete Confirmation",
                    MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    AdministrationFormService administrationFormService = new AdministrationFormService();
                    administrationFormService.DeleteAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                    OnAdministrationFormUpdatedEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Close the window
        /// </summary>
        /// <param name="sender">cancleButton</param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes without building a model or calling the service, so edits not yet saved
                // are not written by this handler.
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void AppHelp_Click(object sender,RoutedEventArgs e)
        {
           ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Validation - When GAC is selected the score button should be enabled so all comparison groups can be calculated.
        /// If the current assessment is not in normative period GAC cannot be selected.
        /// If GAC was not the auto selection, the user has to select OK to select GAC or resume the current selection.
        /// </summary>
        /// <param name="sender">Domain Means Selection</param>
        /// <param name="e"></param>
        private void ComparisonGroupGACMeanRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the initial field is true, the handler does nothing, so no prompt or save
                // happens. AssessDateOK also refreshes ageYear and ageMonth, which
                // DefaultComparison uses just below.
                if (!initial && AssessDateOK(true))
                {
                    // DefaultComparison returns the group the service would choose for this form
                    // and age, and the user is asked only when that group is Domain. Yes keeps GAC
                    // checked and No moves the check to Domain. The isGACChecked or isDomChecked
                    // field records the choice, and AssessDateOK restores it later.
                    ReportService reportService = new ReportService();
                    // GAC is not available for this assessment - automatic selection is Domain Selection. 
                    if (reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth) == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        // User has to acknowledge that GAC is listed as an option even though GAC is not available for this assessment.
                        MessageBoxResult result = FormValidationHelper.UserChoseGACoverAutopick();                                                  
                        if (result == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            isGACChecked = true;
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            isDomChecked = true;
                        }                        
                    }
                    // Auto save - all validations during save are checked and messages obtained before this auto save. 
                    Application.Current.Properties["isgacvalid"] = true;
                    // isgacvalid makes SaveFormButtonSlim skip its save message for this
                    // auto-save. Passing SaveButton as the sender makes SaveFormButton_Click treat
                    // the save as explicit.
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                    SaveFormButton_Click(SaveButton, null);
                    
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Validation - No GAC - automatically select domain and auto save.
        /// </summary>
        /// <param name="sender">GAC Mean Selection</param>
        /// <param name="e"></param>
        private void ComparisonGroupDomainMeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works like the GAC handler. Passing false to AssessDateOK marks the call as
                // coming from the Domain button, which decides whether the out-of-range warning
                // repeats.
                if (!initial && AssessDateOK(false))
                {
                    // The prompt appears when DefaultComparison returns the enum's default value.
                    // Yes keeps Domain checked, and No moves the check back to GAC; either way the
                    // choice is recorded in isDomChecked or isGACChecked.
                    ReportService reportService = new ReportService();
                    // The automatic selection is the default comparison group, not Domain Selection.
                    if (reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth) == default(ConstantsHelper.ComparisonGroup))                        
                    {
                        // User has to confirm choosing Domain Selection over the automatic selection.
                        MessageBoxResult result = FormValidationHelper.UserChoseDomainOverAutopick();                        
                        
                        if (result == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            isDomChecked = true;
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            isGACChecked = true;
                        }
                    }
                    // Autosave - all validations during save are checked and messages obtained before this. 
                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;                    
                    SaveFormButton_Click(SaveButton, null);
                    
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// private function to check if assessment date is valid.
        /// </summary>
        /// <param name="callerIsGac">Is this a call from GAC auto selection?</param>
        /// <returns></returns>
        private bool AssessDateOK(bool callerIsGac)
        {
            // Recomputes ageYear and ageMonth from the date boxes and accepts the date only when
            // RefreshAge succeeds and MIN_AGE <= ageYear <= MAX_AGE, with both ends inclusive. For
            // example, ageYear equal to MAX_AGE passes and MAX_AGE + 1 fails. Any exception, for
            // example from a null SelectedValue, is shown as a warning, and the method returns
            // false.
            bool ret = false;
            try
            {
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();
                ret = AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false);
                ret = ret && ageYear >= MIN_AGE && !(ageYear > MAX_AGE);
                // On failure, the radio buttons go back to the last confirmed choice. That is GAC
                // if isGACChecked is set (even when isDomChecked is set too), otherwise Domain if
                // isDomChecked is set, otherwise neither.
                if (!ret)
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
                    // only let this message box be seen once when AssessmentDate is out of range
                    bool alreadyShownMsg = Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null &&
                                    Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]);

                    // The warning appears when ShowFormInvalidAssessDateMsg is not yet set, or
                    // when callerIsGac equals isGACChecked. Example: with the flag already true
                    // and isGACChecked true, a call from the GAC handler (true == true) shows it
                    // again, while a call from the Domain handler (false != true) stays silent.
                    // AssessmentDate_LostFocus clears the flag.
                    if (!alreadyShownMsg || callerIsGac == isGACChecked)
                    {
                        ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, "Can't set Comparison Group", 
                            "Assessment age is out of range for this form.", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
            return ret;
        }

        /// <summary>
        /// Enable or disable the Score button.
        /// </summary>
        /// <param name="enabled"></param>
        private void SetScoreButton(bool enabled)
        {
            try
            {
                // The foreground follows the same flag, so the button's text is white when it can
                // be used and gray when it cannot.
                ScoreButton.IsEnabled = enabled;
                ScoreButton.Foreground = enabled ? Brushes.White : Brushes.Gray;
            }
             catch (Exception ex)
            {
                    ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void UpdateScoreButton()
        {
            try
            {
                // Only an enabled Score button leads to any work. The form's stored status becomes
                // "ReviewRequired" and the button is disabled, so later calls make no service call
                // until something enables the button again.
                if (ScoreButton.IsEnabled)
                {
                    AdministrationFormService administrationFormService = new AdministrationFormService();
                    administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReviewRequired");
                    SetScoreButton(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing a date box reapplies the month, day, year unlocking order without
                // recomputing the age.
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing ShowFormInvalidAssessDateMsg when a date box loses focus lets
                // AssessDateOK show its out-of-range warning again after the next edit; the Dob
                // variant of the flag is cleared the same way.
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception ex)
            {
                // Failures here are only logged, never shown.
                ExceptionHelper.LogException(ex.Message);
            }
        }

        /// <summary>
        /// When selection changes, refresh which days are available for the month and possibly
        /// update the age
        /// </summary>
        /// <param name="sender">Assessment DAte Month</param>
        /// <param name="e"></param>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // AssessmentDateDays can be null if this fires before the days box field has been
                // assigned; the whole update is then skipped.
                if (AssessmentDateDays != null)
                {
                    // The day list is rebuilt for the new month, and the old day index is kept
                    // when it still exists. If it is at or past the new item count, for example
                    // index 30 in a rebuilt list of 30 items (indexes 0 to 29), it drops to 0,
                    // which every check here treats as no day. Items.Clear also removes the
                    // current selection, which raises the day box's SelectionChanged event with
                    // index -1 before the old index is restored.
                    int selectedIndex = AssessmentDateDays.SelectedIndex;
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    AssessmentDateDays.SelectedIndex = (selectedIndex >= AssessmentDateDays.Items.Count) ? 0 : selectedIndex;

                    // With all three parts chosen, the age is recomputed. If the month itself was
                    // cleared, the age display resets. Any other partial state, such as a day that
                    // just dropped to 0, leaves the age text as it was.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0 )
                    {
                            RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }
                    // Save stays enabled only while RequiredFieldsFilled(false) passes, and its
                    // text colour follows that state; the same pair of lines recurs in each date
                    // and title handler.
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                // A failure in any of these steps, including one from RefreshAge, ends in an
                // "Invalid age" message rather than leaving the handler.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        
        /// <summary>
        /// When selection changes, update the age
        /// </summary>
        /// <param name="sender">Assessment DAte Day</param>
        /// <param name="e"></param>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The year box opens as soon as a day is chosen, the same rule
                // EnableAssessmentDateFields applies.
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;

                // Only refresh the age if it's valid since this fires whenever the instruction changes.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0 &&
                    !string.IsNullOrEmpty(AssessmentDateDays.SelectionBoxItem.ToString())) 
                {
                    RefreshAge();
                }

                // A day index of 0, or -1 while the list is being cleared, counts as no day. The
                // age display resets and Save is forced off without consulting
                // RequiredFieldsFilled.
                if (AssessmentDateDays.SelectedIndex > 0)
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                }
                else
                {
                    InvalidateAge();
                    SaveButton.IsEnabled = false;
                    SaveButton.Foreground = Brushes.Gray;
                }

                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Keeps the entry order month, day, year: days open only after a month is picked, and the
        /// year only after a day. For example, setting the month back to index 0 while the day
        /// index is 5 disables the days box but leaves the year enabled.
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                AssessmentDateDays.IsEnabled = AssessmentDateMonth.SelectedIndex > 0;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Update the age when selection changes
        /// </summary>
        /// <param name="sender">Assessment Date Year</param>
        /// <param name="e"></param>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Uses the same three-way logic as the month handler, except that the age display
                // resets only when the year itself is cleared.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                        RefreshAge();
                }
                else if (AssessmentDateYear.SelectedIndex < 1)
                {
                    InvalidateAge();
                }
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        /// A blank or whitespace-only title turns the border red and disables Save whatever the
        /// other fields hold, while a non-blank title defers to RequiredFieldsFilled(false). The
        /// red border is not reset here when the title becomes valid; it turns black again only
        /// when the box gets focus.
        /// </summary>
        private void TitleValidate()
        {
            try
            {
                if (String.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                { 
                    TitleTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);

                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
             catch (Exception ex)
            {
                // Errors are only logged, tagged with "-inputting text", so typing is never
                // interrupted by a message box.
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing the title box sets its border to black, which clears any red border
                // left by TitleValidate.
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }
    }
}
