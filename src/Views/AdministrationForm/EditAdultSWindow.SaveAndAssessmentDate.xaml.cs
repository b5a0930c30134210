/*
 * Gathers the edit window's assessment data into an AdministrationFormModel and saves it through
 * AdministrationFormService, while keeping the Save button, the assessment-date pickers and the
 * comparison-group radio buttons consistent with each other. Save requests from the Save button
 * and from comparison-group changes both go through SaveFormButton_Click, which checks
 * RequiredFieldsFilled and IsSaveFormValid before SaveFormButtonSlim builds the model with
 * CreateModelFromView and writes it. The steps coordinate through Application.Current.Properties
 * flags such as SaveEditFormOK, FormCloseClick, isgacvalid and ShowFormInvalidAssessDateMsg, and
 * through the window fields ageYear, ageMonth, isGACChecked, isDomChecked and initial. The date
 * handlers impose an order of entry: choosing a month enables the day list, and choosing a day
 * enables the year list. The client age is recomputed only once all three have a selection past
 * the placeholder at index 0.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace Dravitec.Views.AdministrationForm
{
    public partial class EditAdultSWindow : Window
    {
        #region Private methods

        /// <summary>
        /// Resets the displayed client age to zero whenever the assessment date becomes incomplete.
        /// Errors are passed to ExceptionHelper.LogAndThrowException instead of being swallowed
        /// here, so the calling selection handler's catch sees them.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                ClientAge.Text = "0 years 0 months";
            }
            catch(Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
        }

        private void FormComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Reads every tab of the window into a new model. If any step throws, such as a
        /// non-numeric year, a missing property entry or an impossible date, the exception is
        /// logged and null is returned instead. SaveFormButtonSlim treats that null as a save
        /// failure, so one bad field discards the whole model and not just that value.
        /// </summary>
        private AdministrationFormModel CreateModelFromView()
        {
            var model = new AdministrationFormModel();

            try
            {
            #region Administration Tab

            // Administration
            model.AdministrationFormID = Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]);
            // The record keys come from application-wide properties, not from controls.
            // Convert.ToInt32 turns a missing entry into 0, but a missing FormID entry makes
            // ToString throw, which lands in the catch and yields a null model.
            model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
            model.FormID = Application.Current.Properties["FormID"].ToString();

            // Basic Information
            model.Title = DataValidationHelper.StringToNull(TitleTextBox.Text);

            // The month is the combo's SelectedIndex, so index 0 is the placeholder and index 1
            // means the first month. A February index with day 30 makes the DateTime constructor
            // throw, and the catch below then nulls the model.
            model.AssessmentDate = new System.DateTime(Convert.ToInt32(AssessmentDateYear.Text), (int)(AssessmentDateMonth.SelectedIndex), Convert.ToInt32(AssessmentDateDays.Text));
            // Optional numbers are assigned only when the text parses. A blank or non-numeric
            // entry leaves the property at whatever the new model holds, rather than failing the
            // save.
            if (int.TryParse(EducationInYearsTextBox.Text, out int iEducationInYearsTextBox))
            {
                model.EducationInYears = iEducationInYearsTextBox;
            }
            model.Occupation = DataValidationHelper.StringToNull(OccupationTextBox.Text);
            // EmploymentStatus takes the combo's Text as it is. The text boxes around it go
            // through StringToNull instead.
            model.EmploymentStatus = EmploymentStatusComboBox.Text;
            model.EmploymentStatusDescription = DataValidationHelper.StringToNull(EmploymentStatusDescribeTextBox.Text);
            // IsChecked is a nullable bool and is copied without conversion, so an indeterminate
            // check box stays null in the model.
            model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
            model.AnyDisablingConditionsDescription = DataValidationHelper.StringToNull(AnyDisablingConditionsDescriptionTextBox.Text);
            #endregion

            #region Results Tab
            // Number Box values
            if (int.TryParse(CommunicationRawScoreTextBox.Text, out int iCommunicationRawScoreTextBox))
            {
                // Each adaptive domain below contributes three independently parsed values: the
                // raw score, the skipped-item count and the guessed-item count. A failed parse for
                // one value does not affect the others.
                model.CommunicationRawScore = iCommunicationRawScoreTextBox;
            }
            if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out int iCommunicationNumberOfSkippedItemsTextBox))
            {
                model.CommunicationNumberOfSkippedItems = iCommunicationNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out int iCommunicationNumberOfGuessedItemsTextBox))
            {
                model.CommunicationNumberOfGuessedItems = iCommunicationNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(CommunityUseRawScoreTextBox.Text, out int iCommunityUseRawScoreTextBox))
            {
                model.CommunityUseRawScore = iCommunityUseRawScoreTextBox;
            }
            if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out int iCommunityUseNumberOfSkippedItemsTextBox))
            {
                model.CommunityUseNumberOfSkippedItems = iCommunityUseNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out int iCommunityUseNumberOfGuessedItemsTextBox))
            {
                model.CommunityUseNumberOfGuessedItems = iCommunityUseNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out int iFunctionalAcademicsRawScoreTextBox))
            {
                model.FunctionalAcademicsRawScore = iFunctionalAcademicsRawScoreTextBox;
            }
            if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out int iFunctionalAcademicsNumberOfSkippedItemsTextBox))
            {
                model.FunctionalAcademicsNumberOfSkippedItems = iFunctionalAcademicsNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out int iFunctionalAcademicsNumberOfGuessedItemsTextBox))
            {
                model.FunctionalAcademicsNumberOfGuessedItems = iFunctionalAcademicsNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(HomeLivingRawScoreTextBox.Text, out int iHomeLivingRawScoreTextBox))
            {
                model.HomeLivingRawScore = iHomeLivingRawScoreTextBox;
            }
            if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out int iHomeLivingNumberOfSkippedItemsTextBox))
            {
                model.HomeLivingNumberOfSkippedItems = iHomeLivingNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out int iHomeLivingNumberOfGuessedItemsTextBox))
            {
                model.HomeLivingNumberOfGuessedItems = iHomeLivingNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out int iHealthAndSafetyRawScoreTextBox))
            {
                model.HealthAndSafetyRawScore = iHealthAndSafetyRawScoreTextBox;
            }
            if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out int iHealthAndSafetyNumberOfSkippedItemsTextBox))
            {
                model.HealthAndSafetyNumberOfSkippedItems = iHealthAndSafetyNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out int iHealthAndSafetyNumberOfGuessedItemsTextBox))
            {
                model.HealthAndSafetyNumberOfGuessedItems = iHealthAndSafetyNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(LeisureRawScoreTextBox.Text, out int iLeisureRawScoreTextBox))
            {
                model.LeisureRawScore = iLeisureRawScoreTextBox;
            }
            if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out int iLeisureNumberOfSkippedItemsTextBox))
            {
                model.LeisureNumberOfSkippedItems = iLeisureNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out int iLeisureNumberOfGuessedItemsTextBox))
            {
                model.LeisureNumberOfGuessedItems = iLeisureNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(SelfCareRawScoreTextBox.Text, out int iSelfCareRawScoreTextBox))
            {
                model.SelfCareRawScore = iSelfCareRawScoreTextBox;
            }
            if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out int iSelfCareNumberOfSkippedItemsTextBox))
            {
                model.SelfCareNumberOfSkippedItems = iSelfCareNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out int iSelfCareNumberOfGuessedItemsTextBox))
            {
                model.SelfCareNumberOfGuessedItems = iSelfCareNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out int iSelfDirectionRawScoreTextBox))
            {
                model.SelfDirectionRawScore = iSelfDirectionRawScoreTextBox;
            }
            if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out int iSelfDirectionNumberOfSkippedItemsTextBox))
            {
                model.SelfDirectionNumberOfSkippedItems = iSelfDirectionNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out int iSelfDirectionNumberOfGuessedItemsTextBox))
            {
                model.SelfDirectionNumberOfGuessedItems = iSelfDirectionNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(SocialRawScoreTextBox.Text, out int iSocialRawScoreTextBox))
            {
                model.SocialRawScore = iSocialRawScoreTextBox;
            }
            if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out int iSocialNumberOfSkippedItemsTextBox))
            {
                model.SocialNumberOfSkippedItems = iSocialNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out int iSocialNumberOfGuessedItemsTextBox))
            {
                model.SocialNumberOfGuessedItems = iSocialNumberOfGuessedItemsTextBox;
            }
            if (int.TryParse(WorkMotorRawScoreTextBox.Text, out int iWorkMotorRawScoreTextBox))
            {
                // The WorkMotor text boxes feed the model's Motor properties.
                model.MotorRawScore = iWorkMotorRawScoreTextBox;
            }
            if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out int iWorkMotorNumberOfSkippedItemsTextBox))
            {
                model.MotorNumberOfSkippedItems = iWorkMotorNumberOfSkippedItemsTextBox;
            }
            if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out int iWorkMotorNumberOfGuessedItemsTextBox))
            {
                model.MotorNumberOfGuessedItems = iWorkMotorNumberOfGuessedItemsTextBox;
            }
            // If both buttons were checked, 90 would win because it is tested first. If neither is
            // checked, ConfidenceInterval is left as the new model holds it.
            if (ConfidenceInterval90.IsChecked == true && ConfidenceInterval90.IsChecked != null)
            {
                model.ConfidenceInterval = 90m;
            }
            else if (ConfidenceInterval95.IsChecked == true && ConfidenceInterval95.IsChecked != null)
            {
                model.ConfidenceInterval = 95m;
            }

            if (ComparisonGroupGACMeanRadioButton.IsChecked == true && ComparisonGroupGACMeanRadioButton.IsChecked != null)
            {
                // The stored comparison group is the radio button's Tag text, so it depends on the
                // Tag set on that control. A null Tag would throw here and null the whole model.
                model.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
            }
            else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true && ComparisonGroupDomainMeansRadioButton.IsChecked != null)
            {
                model.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
            }
            // End Number Box values
            #endregion

            #region Summary Tab
            // Basic Information
            model.ReasonForReferral = DataValidationHelper.StringToNull(ReasonForReferralTextBox.Text);

            // Built the same way as AssessmentDate, with the month taken from SelectedIndex.
            // RequiredFieldsFilled, by contrast, validates this month from the selected item's
            // displayed content.
            model.SummaryAssessmentDate = new System.DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));
            // Tested in the order WPPSI-IV, WISC-V, WAIS-IV, and the first checked one wins.
            // "None" is stored when no summary statement is selected.
            if (SummaryStmtWPPSI4.IsChecked == true && SummaryStmtWPPSI4.IsChecked != null)
            {
                model.AdditionalSummary = "WPPSI-IV";
            }
            else if (SummaryStmtWISC5.IsChecked == true && SummaryStmtWISC5.IsChecked != null)
            {
                model.AdditionalSummary = "WISC-V";
            }
            else if (SummaryStmtWAIS4.IsChecked == true && SummaryStmtWAIS4.IsChecked != null)
            {
                model.AdditionalSummary = "WAIS-IV";
            }
            else
            {
                model.AdditionalSummary = "None";
            }

            // FSIQ is kept only alongside a selected summary statement. A number typed while the
            // statement is "None" is dropped, which matches RequiredFieldsFilled requiring FSIQ
            // only in that case.
            if(model.AdditionalSummary != "None" && int.TryParse(FSIQText.Text, out int iFSIQText))
            {
                model.FSIQ = iFSIQText;
            }
            #endregion
            }
            catch (Exception ex)
            {
                // Only the message is logged. The null return is what signals the failure to the
                // caller.
                ExceptionHelper.LogException(ex.Message);
                model = null;
            }
            return model;
        }

        #endregion

        #region Events

        /// <summary>
        /// Entry point for saving, used both by the Save button and by the comparison-group
        /// handlers, which pass SaveButton as sender and null event args. SaveEditFormOK is cleared
        /// first and set true only by SaveFormButtonSlim after the service call returns, so other
        /// code can read it afterwards to learn whether this save succeeded.
        /// </summary>
        private void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            var originalCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                Application.Current.Properties["SaveEditFormOK"] = false;
                // FormCloseClick counts only when present and true. It is reset to false at the
                // end of this method whatever the outcome, so each close request affects a single
                // save.
                var formCloseClick = Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);

                // The sender must be exactly a Button (a subclass would not match) named
                // "SaveButton". Because the comparison-group handlers pass SaveButton, their
                // automatic saves count as explicit saves too.
                var isSaveclicked = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";

                // Passing true runs the checks in save mode: isSaveClick is forwarded to
                // validateAgeDate. The call also repaints field borders and labels as a side
                // effect.
                var requiredFilled = RequiredFieldsFilled(true);

                if (requiredFilled)
                {
                    // IsSaveFormValid receives true when the save comes from a close request or an
                    // explicit Save. The model is built and written only if both checks pass.
                    if (IsSaveFormValid(formCloseClick || isSaveclicked))
                    {
                        SaveFormButtonSlim(sender);
                    }
                }
                else
                {
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
                }
            }
            catch (Exception ex)
            {
                FormValidationHelper.ShowSaveError(ex);
            }

            // These two steps sit after the try/catch, so the close flag is cleared and the cursor
            // restored even when validation or saving threw.
            Application.Current.Properties["FormCloseClick"] = false;
            this.Cursor = originalCursor;
        }

        /// <summary>
        /// Builds the model, writes it with UpdateAdministrationForm and marks the save successful.
        /// A null model is turned into a plain exception so that it reaches the same ShowSaveError
        /// path as a failing service call.
        /// </summary>
        private void SaveFormButtonSlim(object sender)
        {
            var originalCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                var administrationFormModel = CreateModelFromView();

                if (administrationFormModel == null)
                {
                    var ex = new Exception();
                    throw ex;
                }

                var administrationFormService = new AdministrationFormService();

                administrationFormService.UpdateAdministrationForm(administrationFormModel);

                // Set only after UpdateAdministrationForm returns. An exception from the service
                // skips this line and leaves the flag false, as SaveFormButton_Click set it.
                Application.Current.Properties["SaveEditFormOK"] = true;

                // isgacvalid is set true by the comparison-group handlers just before they trigger
                // a save. When it is set, the usual confirmation message is suppressed and the
                // flag is cleared, so the next ordinary save shows its message again.
                var isgacvalid = Application.Current.Properties["isgacvalid"] != null && Convert.ToBoolean(Application.Current.Properties["isgacvalid"]);
                if (isgacvalid)
                {
                    Application.Current.Properties["isgacvalid"] = false; // Reset
                }
                else
                {
                    // The message shown depends on the button name. A sender that is not a Button
                    // falls back to SaveButton's name.
                    String btnName = sender.GetType() == typeof(Button) ? ((Button)sender).Name : (String)SaveButton.Name;
                    FormValidationHelper.ShowValidateOrSaveMsg(btnName);
                }
            }
            catch (Exception caughtex)
            {
                FormValidationHelper.ShowSaveError(caughtex);
            }

            this.Cursor = originalCursor;
        }

        /// <summary>
        /// Deletes the current form after a Yes/No confirmation, then raises
        /// OnAdministrationFormUpdatedEvent. Answering No changes nothing. This handler does not
        /// close the window itself, and any failure is reported as a warning message box.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var result = MessageBox.Show("Are you sure you want to delete this form?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                
                if (result == MessageBoxResult.Yes)
                {
                    AdministrationFormService administrationFormService = new AdministrationFormService();
                    administrationFormService.DeleteAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                    OnAdministrationFormUpdatedEvent();
                }
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Closing can run other window handlers; anything they throw is reported here as a warning
        /// instead of escaping.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Does nothing while the initial flag is set or while the assessment age is out of range.
        /// Otherwise it asks ReportService for the default comparison group at the freshly computed
        /// age. If that default is Domain, the user confirms the override: Yes keeps GAC and No
        /// switches to Domain. Either way it saves at once through SaveFormButton_Click, marking
        /// isgacvalid so that save shows no confirmation message.
        /// </summary>
        private void ComparisonGroupGACMeanRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial && AssessDateOK(true))
                {
                    var serv = new ReportService();

                    // ageYear and ageMonth were just refreshed by AssessDateOK, so the default is
                    // looked up for the date currently in the pickers.
                    var c = serv.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    if (c == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        var result = FormValidationHelper.UserChoseGACoverAutopick();
                        if (result == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;

                            // isGACChecked and isDomChecked record the user's confirmed choice.
                            // AssessDateOK uses them to put the buttons back when a later change
                            // is rejected.
                            isGACChecked = true;
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            // Setting the Domain button to checked raises its own Checked handler.
                            // That handler runs its date check, its default lookup and its save
                            // before this method continues.
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;

                            isDomChecked = true;
                        }
                    }

                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;

                    SaveFormButton_Click(SaveButton, null); // Save Since COmparison Group Updated
                }
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Mirror of the GAC handler. It prompts only when the default comparison for this age is
        /// GAC, then sets the same flags and saves immediately.
        /// </summary>
        private void ComparisonGroupDomainMeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial && AssessDateOK(false))
                {
                    var serv = new ReportService();

                    var c = serv.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    if (c == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        var result = FormValidationHelper.UserChoseDomainOverAutopick();
                        if (result == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;

                            isDomChecked = true;
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            // Checking the GAC button here raises its Checked handler, which
                            // performs its own checks and save before this handler continues.
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;

                            isGACChecked = true;
                        }
                    }

                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;

                    SaveFormButton_Click(SaveButton, null); // Save Since COmparison Group Updated
                }
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Recomputes ageYear and ageMonth from the assessment-date pickers. It returns true only
        /// when AgeCalculationHelper accepts the date and ageYear lies between MIN_AGE and MAX_AGE
        /// inclusive. On rejection it restores the radio buttons to the last confirmed choice, or
        /// clears both if none was confirmed, and may show an out-of-range warning. Any exception
        /// is shown and yields false.
        /// </summary>
        private bool AssessDateOK(bool callerIsGac)
        {
            var rtn = false;

            try
            {
                // The month is sent as its index string, while the year and day are sent as their
                // selected values. A null SelectedValue throws here and the method returns false.
                var month = AssessmentDateMonth.SelectedIndex.ToString();
                var year = AssessmentDateYear.SelectedValue.ToString();
                var date = AssessmentDateDays.SelectedValue.ToString();
                // The out parameters overwrite the window's ageYear and ageMonth whenever
                // RefreshAge returns, even when it reports the date as invalid.
                rtn = AgeCalculationHelper.RefreshAge(month, year, date, out ageYear, out ageMonth, false);
                // The range check is inclusive at both ends. For example, an age of MAX_AGE + 1
                // years gives false even though RefreshAge succeeded.
                rtn = rtn && ageYear >= MIN_AGE && ageYear <= MAX_AGE;
                if (!rtn)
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

                    // The warning is shown when it has not been shown since the date fields last
                    // lost focus, or when the calling button matches the confirmed choice. For
                    // example, once the message has been shown with isGACChecked false, a call
                    // from the GAC handler (callerIsGac true) compares true with false and stays
                    // silent.
                    bool displayed = Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null && Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]);
                    if (!displayed || callerIsGac == isGACChecked)
                    {
                        ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, "Can't set Comparison Group", "Assessment age is out of range for this form.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }

            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            return rtn;
        }

        /// <summary>
        /// Enables or disables the Score button and greys its text to match.
        /// </summary>
        private void SetScoreButton(bool enabled)
        {
            try
            {
                ScoreButton.IsEnabled = enabled;
                ScoreButton.Foreground = enabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// When the Score button is enabled, sets this form's status to "ReviewRequired" through
        /// the service and disables the button. Further calls then skip the status update until the
        /// button is enabled again. Errors are handed to LogAndThrowException, so the caller's
        /// handler sees them.
        /// </summary>
        private void UpdateScoreButton()
        {
            try
            {
                if (ScoreButton.IsEnabled)
                {
                    AdministrationFormService administrationFormService = new AdministrationFormService();
                    administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32( Application.Current.Properties["AdministrationFormID"]), "ReviewRequired");
                    SetScoreButton(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);               
            }
        }
        #endregion

        #region Assessment Date Month EventHandler    
        /// <summary>
        /// Re-applies the month-then-day-then-year enabling rule whenever a date picker gains
        /// focus.
        /// </summary>
        private void AssessmentDate_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                EnableAssessmentDateFields();
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Clearing both message flags when a date picker loses focus lets the next out-of-range
        /// attempt warn again, instead of staying silent after the first warning.
        /// </summary>
        private void AssessmentDate_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogException(caughtex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the day list for the chosen month, keeps the earlier day when it still exists,
        /// then refreshes the age, the Save button and the date-picker enabling. AssessmentDateDays
        /// can be null if this fires before that control has been created, and the whole body is
        /// skipped then.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            try
            {
                //Get selected index from DateDays before clearing it
                if (AssessmentDateDays != null)
                {
                    // The old index is captured before Items.Clear, because clearing the list
                    // discards the current selection.
                    int prevSelectedIndex = AssessmentDateDays.SelectedIndex;
                    
                    // Clear DateDays 
                    AssessmentDateDays.Items.Clear();
                    
                    // Populate DateDays based on selected Year and Month
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);

                    // If the old index no longer fits the new list, for example when a late day
                    // was chosen and the new month's list is shorter, the selection drops to index
                    // 0, the placeholder, and the date counts as incomplete.
                    AssessmentDateDays.SelectedIndex = (prevSelectedIndex >= AssessmentDateDays.Items.Count) ? 0 : prevSelectedIndex;

                    // The age is recomputed only when all three parts are past the placeholder.
                    // Clearing the month resets the displayed age, while other incomplete states
                    // leave the previous age shown.
                    if (AssessmentDateYear.SelectedIndex>0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if(AssessmentDateMonth.SelectedIndex <1)
                    {
                        InvalidateAge();
                    }

                    // The Save button follows RequiredFieldsFilled after every month change, with
                    // grey text whenever it is disabled.
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    
                    EnableAssessmentDateFields();
                }                
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Enables the year list only once a day is chosen, and refreshes the age when the date is
        /// complete and the shown day text is not empty. Going back to the day placeholder resets
        /// the age and disables Save outright, without consulting RequiredFieldsFilled.
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;

                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0 && !string.IsNullOrEmpty(AssessmentDateDays.SelectionBoxItem.ToString()) )
                {
                    RefreshAge();
                }
                if (AssessmentDateDays.SelectedIndex >0)
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled();                                       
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
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Enforces the entry order: the day list is usable only once a month is chosen, and the
        /// year list only once a day is chosen.
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                AssessmentDateDays.IsEnabled = (AssessmentDateMonth.SelectedIndex > 0) ? true : false;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        #endregion

        #region Assessment Date Year EventHandler

        /// <summary>
        /// Refreshes the age when all three parts are chosen, and resets it when the year returns
        /// to the placeholder. Save is then re-evaluated and the date-picker enabling re-applied.
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateYear.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }
                
                                  
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    
                    EnableAssessmentDateFields();
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        #endregion

        #region Validations
        /// <summary>
        /// The title is validated on focus loss as well as on every text change.
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        /// A title that is empty after trimming, such as "   ", gets a red border and disables
        /// Save. Otherwise RequiredFieldsFilled decides, and it also clears the title border when
        /// the title is present. Errors are only logged, leaving the button as it was.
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
                {                    
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
               
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogException(caughtex.Message + "-" + "inputting text");
            }
        }

        /// <summary>
        /// A black border while the title is being edited replaces any red one until the next
        /// validation.
        /// </summary>
        private void TitleTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
              TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception caughtex)
            {
                ExceptionHelper.LogAndShowException(caughtex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Checks the title and the assessment date, and, when any summary statement is selected,
        /// the summary date and FSIQ. It paints each field's valid or invalid state as it goes and
        /// returns false if any check fails. The checks run in full even after a failure, so every
        /// invalid field is marked. Any exception, such as a combo with no selected value, is
        /// logged and counted as not filled.
        /// </summary>
        private Boolean RequiredFieldsFilled(bool isSaveClick = false)
        {
            var requiredFilled = true;

            try
            {

                #region Administration Tab ,Basic Information
                if (String.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    requiredFilled = false;
                }
                else
                {
                    TitleTextBox.ClearValue(BorderBrushProperty);
                }
                #endregion

               
                #region Administration Tab, Basic Information Tab
                //Assessment Date   
                var month = AssessmentDateMonth.SelectedIndex.ToString();
                // A null SelectedValue makes ToString throw, which sends control to the catch and
                // returns false.
                var year = AssessmentDateYear.SelectedValue.ToString();
                var date = AssessmentDateDays.SelectedValue.ToString();
                var invalid = false;
                // The || chain short-circuits, so RefreshAge runs only when all three parts are
                // past the placeholder. When it runs, it updates ageYear and ageMonth, and
                // validateAgeDate is reached only if RefreshAge succeeded.
                if (AssessmentDateYear.SelectedIndex <= 0 || AssessmentDateMonth.SelectedIndex <= 0 ||
                   AssessmentDateDays.SelectedIndex <= 0 || !AgeCalculationHelper.RefreshAge(month, year, date, out ageYear, out ageMonth, true) || !AgeCalculationHelper.validateAgeDate(date, year, month, isSaveClick))
                {
                    SetAssessmentDateValidState(false);
                    requiredFilled = false;
                    // Remembered so that the summary date below is validated with isSaveClick
                    // passed as false when the main date already failed.
                    invalid = true;
                }
                else
                {
                    SetAssessmentDateValidState(true);
                }
                #endregion

                //--------------Summary tab ,>>Basic Information

                SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;

                // Casting the nullable IsChecked to bool throws if any of these is null, which
                // ends in the catch with a false result.
                if ((bool)SummaryStmtWAIS4.IsChecked || (bool)SummaryStmtWISC5.IsChecked || (bool)SummaryStmtWPPSI4.IsChecked)
                {
                    //Assessment Date   
                    month = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    year = SummaryAssessmentDateYear.SelectedValue.ToString();
                    date = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // Here the month was taken from the selected item's displayed content, whereas
                    // the main date passes its index. RefreshAge is not called, so ageYear and
                    // ageMonth keep the values from the main date.
                    if (SummaryAssessmentDateYear.SelectedIndex <= 0 || SummaryAssessmentDateMonth.SelectedIndex <= 0 ||
                        SummaryAssessmentDateDays.SelectedIndex <= 0 || !AgeCalculationHelper.validateAgeDate(date, year, month, isSaveClick && !invalid))
                    {
                        SetSummaryAssessmentDateValidState(false);
                        requiredFilled = false;
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }


                    // FSIQ is required only when a summary statement is selected, and
                    // whitespace-only text counts as empty.
                    if (String.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = System.Windows.Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        requiredFilled = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                        FSIQText.ClearValue(BorderBrushProperty);
                    }
                }
            }
            catch (Exception caughtex)
            {
                // Only the message is logged. Returning false keeps Save disabled and makes
                // SaveFormButton_Click show the required-fields error.
                ExceptionHelper.LogException(caughtex.Message);
                requiredFilled = false;
            }
            return requiredFilled;
        }

        #endregion

    }
}
