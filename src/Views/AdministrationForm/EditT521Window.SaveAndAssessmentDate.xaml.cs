/*
 * Code-behind for the window that edits one administration form. It keeps the three
 * assessment-date combo boxes, the displayed client age and the age-dependent controls in step,
 * builds an AdministrationFormModel from the controls and sends it to AdministrationFormService to
 * update or delete the record. The date handlers enable the day box and then the year box in
 * order, call RefreshAge once all three have a selection, and re-evaluate SaveButton. Saving goes
 * from SaveFormButton_Click, which checks required fields and validity, to SaveFormButtonSlim,
 * which builds the model and calls the service. The comparison-group handlers check the age range
 * through AssessDateOK, may ask the user, then set the shared isgacvalid flag and call the save
 * path, which consumes that flag; other state is shared through Application.Current.Properties
 * keys and the ageYear and ageMonth fields.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditT521Window.xaml
    /// </summary>
    public partial class EditT521Window : Window
    {   
        /// <summary>
        /// Recomputes the age only when month, year and day each have a selected index above 0,
        /// since index 0 is treated as no choice. It writes the ageYear and ageMonth fields that
        /// AssessDateOK and the comparison handlers also read, then updates the age text, the
        /// validity display, the employment controls and the summary-statement options.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month is passed as the combo box's index, so index 1 is the first month.
                    // Year and day are passed as their selected values, not their indexes.
                    string month = (AssessmentDateMonth.SelectedIndex).ToString();
                    string year = AssessmentDateYear.SelectedValue.ToString();
                    string day = AssessmentDateDays.SelectedValue.ToString();

                    // The date counts as valid only if both helper checks pass. validateAgeDate
                    // runs only when RefreshAge succeeded, so a failure in the first check is
                    // never overwritten by the second.
                    bool ok = AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false);
                    if (ok)
                        ok = AgeCalculationHelper.validateAgeDate(day, year, month, false);

                    // The age text is written from the out values whether or not the checks
                    // passed. SetAssessmentDateValidState then receives the combined result.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);

                    SetAssessmentDateValidState(ok);

                    // At 17 years or older only the employment status box is enabled here. Below
                    // 17 the status is reset to index 0 and the work/motor boxes are disabled. The
                    // raw score is set to "N/A", which fails int.TryParse in CreateModelFromView,
                    // so the employment-status branch there decides the motor raw score.
                    if (ageYear >= 17)
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                    }
                    else
                    {
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        WorkMotorRawScoreTextBox.IsEnabled = false;
                        WorkMotorRawScoreTextBox.Text = "N/A";
                        WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                        WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                    }

                    // The helper receives the age and the summary-statement radio buttons by ref
                    // and reports through isLowAge. When it is true, the options are disabled, the
                    // validation labels are hidden and the FSIQ text is cleared. Because of that,
                    // CreateModelFromView's TryParse leaves the model's FSIQ unset.
                    bool isLowAge = false;
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth,
                        ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out isLowAge);
                    if (isLowAge == true)
                    {
                        SummaryStatementOptions.IsEnabled = false;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.Text = string.Empty;
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the combo boxes or updating controls is passed to
                // ExceptionHelper.LogAndThrowException.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Changes only the displayed text. The ageYear and ageMonth fields keep their last
        /// computed values.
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

        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Builds a new model from the current control values, with the form IDs taken from
        /// application properties. Any exception is logged, and null is returned instead of a
        /// partial model. SaveFormButtonSlim turns that null into a save error. For example, empty
        /// year text makes Convert.ToInt32 throw FormatException. Year 2021, month index 2 and day
        /// 30 make the DateTime constructor throw ArgumentOutOfRangeException. Either case returns
        /// null.
        /// </summary>
        private AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel model = new AdministrationFormModel();
            try
            {
                // Convert.ToInt32 turns a missing (null) property into 0. A missing FormID makes
                // ToString throw, so the whole build returns null.
                model.AdministrationFormID = Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]);
                model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                model.FormID = Application.Current.Properties["FormID"].ToString();
                // Free-text fields go through DataValidationHelper.StringToNull. Combo box fields
                // such as Grade and State store their Text directly.
                model.Title = DataValidationHelper.StringToNull(TitleTextBox.Text);
                // The combo box index is used as the month number. An index of 0 is rejected by
                // DateTime, so an unselected month makes the model build return null.
                model.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));
                model.Grade = GradeComboBox.Text;
                model.School = DataValidationHelper.StringToNull(SchoolTextBox.Text);
                model.City = DataValidationHelper.StringToNull(CityTextBox.Text);
                model.State = StateComboBox.Text;
                model.EmploymentStatus = EmploymentStatusComboBox.Text;
                model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                model.AnyDisablingConditionsDescription = DataValidationHelper.StringToNull(AnyDisablingConditionsDescriptionTextBox.Text);
                model.RaterFirstName = DataValidationHelper.StringToNull(FirstNameTextBox.Text);
                model.RaterLastName = DataValidationHelper.StringToNull(LastNameTextBox.Text);

                // Each numeric field is assigned only when its text parses as an int. Empty or
                // non-numeric text leaves the model's property as the constructor left it. The
                // variable tempNum is reused for every parse.
                int tempNum;
                if (int.TryParse(NumberOfYearsAsTeacherTextBox.Text, out tempNum))
                    model.NumberOfYearsAsTeacher = tempNum;

                model.SubjectTeach = DataValidationHelper.StringToNull(TeachingSubjectTextBox.Text);
                model.TeacherDurationToTheChild = DataValidationHelper.StringToNull(DurationAsChildsTeacherTextBox.Text);
                model.SubjectTeach = DataValidationHelper.StringToNull(TeachingSubjectTextBox.Text);


                model.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                model.RelationshipToClientDescription = DataValidationHelper.StringToNull(RelationshipToTheIndividualDescriptionTextBox.Text);

                if (int.TryParse(CommunicationRawScoreTextBox.Text, out tempNum))
                    model.CommunicationRawScore = tempNum;
                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.CommunicationNumberOfSkippedItems = tempNum;
                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.CommunicationNumberOfGuessedItems = tempNum;

                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out tempNum))
                    model.CommunityUseRawScore = tempNum;
                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.CommunityUseNumberOfSkippedItems = tempNum;
                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.CommunityUseNumberOfGuessedItems = tempNum;

                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out tempNum))
                    model.FunctionalAcademicsRawScore = tempNum;
                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.FunctionalAcademicsNumberOfSkippedItems = tempNum;
                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.FunctionalAcademicsNumberOfGuessedItems = tempNum;

                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out tempNum))
                    model.HomeLivingRawScore = tempNum;
                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.HomeLivingNumberOfSkippedItems = tempNum;
                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.HomeLivingNumberOfGuessedItems = tempNum;

                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out tempNum))
                    model.HealthAndSafetyRawScore = tempNum;
                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.HealthAndSafetyNumberOfSkippedItems = tempNum;
                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.HealthAndSafetyNumberOfGuessedItems = tempNum;

                if (int.TryParse(LeisureRawScoreTextBox.Text, out tempNum))
                    model.LeisureRawScore = tempNum;
                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.LeisureNumberOfSkippedItems = tempNum;
                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.LeisureNumberOfGuessedItems = tempNum;

                if (int.TryParse(SelfCareRawScoreTextBox.Text, out tempNum))
                    model.SelfCareRawScore = tempNum;
                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.SelfCareNumberOfSkippedItems = tempNum;
                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.SelfCareNumberOfGuessedItems = tempNum;

                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out tempNum))
                    model.SelfDirectionRawScore = tempNum;
                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.SelfDirectionNumberOfSkippedItems = tempNum;
                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.SelfDirectionNumberOfGuessedItems = tempNum;

                if (int.TryParse(SocialRawScoreTextBox.Text, out tempNum))
                    model.SocialRawScore = tempNum;
                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.SocialNumberOfSkippedItems = tempNum;
                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.SocialNumberOfGuessedItems = tempNum;

                // A numeric motor raw score is stored as is. Otherwise it is set to null unless
                // the selected employment item reads "Part-time job" or "Full-time job", in which
                // case it keeps its default. If no employment item is selected, the cast
                // dereferences null and the model build returns null.
                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out tempNum))
                    model.MotorRawScore = tempNum;
                else if (((ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() != "Part-time job" &&
                         ((ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() != "Full-time job")
                    model.MotorRawScore = null;

                if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out tempNum))
                    model.MotorNumberOfSkippedItems = tempNum;
                if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out tempNum))
                    model.MotorNumberOfGuessedItems = tempNum;


                // If neither confidence-interval radio button is checked, ConfidenceInterval keeps
                // its default. The comparison group is stored as the checked radio button's Tag
                // string, not its visible label.
                if (ConfidenceInterval90.IsChecked == true)
                    model.ConfidenceInterval = 90;
                else if (ConfidenceInterval95.IsChecked == true)
                    model.ConfidenceInterval = 95;

                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                    model.ComparisonGroup = ((RadioButton)ComparisonGroupGACMeanRadioButton).Tag.ToString();
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                    model.ComparisonGroup = ((RadioButton)ComparisonGroupDomainMeansRadioButton).Tag.ToString();

                // The summary assessment date is built the same way as the assessment date, from
                // its own three controls, and fails the same way on an unselected month or an
                // impossible day.
                model.ReasonForReferral = DataValidationHelper.StringToNull(ReasonForReferralTextBox.Text);
                model.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));

                // The first checked test button, in the order shown, sets AdditionalSummary, and
                // FSIQ is stored only in this branch and only if its text is numeric. With none
                // checked, AdditionalSummary becomes "None" and FSIQ is not touched.
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true || SummaryStmtWAIS4.IsChecked == true)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                        model.AdditionalSummary = "WPPSI-IV";
                    else if (SummaryStmtWISC5.IsChecked == true)
                        model.AdditionalSummary = "WISC-V";
                    else if (SummaryStmtWAIS4.IsChecked == true)
                        model.AdditionalSummary = "WAIS-IV";

                    if (int.TryParse(FSIQText.Text, out tempNum))
                        model.FSIQ = tempNum;
                }
                else
                    model.AdditionalSummary = "None";

            }
            catch (Exception ex)
            {
                // Only the exception message is logged. Callers must check for a null return
                // rather than catch an exception.
                ExceptionHelper.LogException(ex.Message);
                model = null;
            }
            return model;
        }

        /// <summary>
        /// Called for the Save button and also directly by both comparison-group handlers, which
        /// pass SaveButton as the sender and null event args. SaveEditFormOK is cleared first, so
        /// it ends true only if SaveFormButtonSlim finishes the service update. The wait cursor is
        /// shown for the duration.
        /// </summary>
        private void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor cur = Cursor;
            Cursor = Cursors.Wait;
            try
            {
                Application.Current.Properties["SaveEditFormOK"] = false;
                // True only when the property exists and converts to true. The property is reset
                // to false at the end of every call, so a close request affects one save only.
                bool formCloseClick = Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);

                // True for a Button named SaveButton, which includes the comparison handlers'
                // calls. This flag or formCloseClick is passed to IsSaveFormValid.
                bool saveClick = (sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton");

                // When required fields are missing, only the required-field message is shown, and
                // validation and saving are skipped.
                bool filled = RequiredFieldsFilled(true);

                if (filled)
                {
                    if (IsSaveFormValid(formCloseClick || saveClick))
                    {
                        SaveFormButtonSlim(sender);
                    }
                }
                else
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
            }
            catch (Exception saveEx)
            {
                // Because this catch takes every exception, the flag reset and cursor restore
                // below run after both success and failure.
                FormValidationHelper.ShowSaveError(saveEx);
            }

            Application.Current.Properties["FormCloseClick"] = false;
            Cursor = cur;
        }

        /// <summary>
        /// Builds the model, updates it through the service, and sets SaveEditFormOK to true only
        /// after the update returns. A null model is turned into a plain exception so that it
        /// reaches the same ShowSaveError path as a service failure.
        /// </summary>
        private void SaveFormButtonSlim(object sender)
        {
            Cursor cur = Cursor;
            Cursor = Cursors.Wait;
            try
            {
                AdministrationFormModel model = CreateModelFromView();
                if (model == null) { var ex = new Exception(); throw ex; };

                AdministrationFormService service = new AdministrationFormService();
                service.UpdateAdministrationForm(model);

                Application.Current.Properties["SaveEditFormOK"] = true;

                // The isgacvalid flag is set by the comparison handlers just before they save.
                // Here it is consumed and reset, so that save shows no message. Any other save
                // shows a message keyed to the sender's name, falling back to SaveButton's name
                // when the sender is not a Button.
                bool isComparisonValid = (Application.Current.Properties["isgacvalid"] != null
                    && Convert.ToBoolean(Application.Current.Properties["isgacvalid"]));

                if (isComparisonValid)
                    Application.Current.Properties["isgacvalid"] = false;
                else
                {
                    string senderName = sender.GetType() == typeof(Button) ? ((Button)sender).Name : SaveButton.Name;
                    FormValidationHelper.ShowValidateOrSaveMsg(senderName);
                }
            }
            catch (Exception saveEx)
            {
                FormValidationHelper.ShowSaveError(saveEx);
            }
            Cursor = cur;
        }

        /// <summary>
        /// Deletes the form identified by the AdministrationFormID property only after the user
        /// answers Yes, then raises OnAdministrationFormUpdatedEvent. Answering No does nothing.
        /// Any failure shows a generic warning.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this form?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    AdministrationFormService service = new AdministrationFormService();
                    service.DeleteAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                    OnAdministrationFormUpdatedEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Closes the window without saving anything.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Does nothing while the initial field is true, and nothing if AssessDateOK rejects the
        /// age. Otherwise it asks ReportService for the default comparison for this form and age.
        /// Only when that default is Domain is the user asked: Yes keeps GAC and sets isGACChecked,
        /// No switches to Domain and sets isDomChecked, and any other answer changes nothing. The
        /// choice is then saved at once with isgacvalid set, so the save stays silent.
        /// </summary>
        private void ComparisonGroupGACMeanRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial)
                {
                    if (AssessDateOK(true))
                    {
                        ReportService reportService = new ReportService();
                        ConstantsHelper.ComparisonGroup defaultComparison = reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);

                        if (defaultComparison == ConstantsHelper.ComparisonGroup.Domain)
                        {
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
                                // Setting this button's IsChecked to true, when it was not already
                                // checked, raises its Checked event.
                                // ComparisonGroupDomainMeansRadioButton_Checked therefore runs
                                // inside this call before the save below.
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                                isDomChecked = true;
                            }
                        }
                        Application.Current.Properties["isgacvalid"] = true;
                        Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                        SaveFormButton_Click(SaveButton, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// Mirrors the GAC handler with the roles swapped. The user is asked only when the default
        /// comparison is GAC: Yes keeps Domain and sets isDomChecked, No switches to GAC and sets
        /// isGACChecked. The choice is then saved silently through isgacvalid.
        /// </summary>
        private void ComparisonGroupDomainMeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial)
                {
                    if (AssessDateOK(false))
                    {
                        ReportService reportService = new ReportService();
                        ConstantsHelper.ComparisonGroup defaultComparison = reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);

                        if (defaultComparison == ConstantsHelper.ComparisonGroup.GAC)
                        {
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
                        Application.Current.Properties["isgacvalid"] = true;
                        Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                        SaveFormButton_Click(SaveButton, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Recomputes ageYear and ageMonth from the date boxes and accepts an age from MIN_AGE to
        /// MAX_AGE inclusive. On rejection it restores the radio buttons to the remembered choice,
        /// checking isGACChecked before isDomChecked, or clears both, and may warn. If a date box's
        /// SelectedValue is null, ToString throws, and the catch warns and returns false without
        /// touching the radio buttons.
        /// </summary>
        private bool AssessDateOK(bool callerIsGac)
        {
            bool ok = false;
            try
            {
                string month = (AssessmentDateMonth.SelectedIndex).ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                ok = AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false);
                // Both bounds apply to whole years only. An ageYear equal to MAX_AGE passes
                // regardless of ageMonth, and only a larger value fails.
                ok = ok && ageYear >= MIN_AGE && !(ageYear > MAX_AGE);

                if (!ok)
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

                    // The warning is shown when no earlier warning is flagged, and afterwards only
                    // when callerIsGac equals isGACChecked. For example, with the flag set and
                    // isGACChecked true, a call from the Domain handler (callerIsGac false) stays
                    // silent. AssessmentDate_LostFocus clears the flag.
                    bool showFormInvalidAssessDateMsg = (Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null
                        && Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]));

                    if (!showFormInvalidAssessDateMsg || callerIsGac == isGACChecked)
                    {
                        ExceptionHelper.ShowException(
                            ExceptionHelper.ExceptionClass.Warn, "Can't set Comparison Group", 
                            "Assessment age is out of range for this form.", 
                            MessageBoxButton.OK, MessageBoxImage.Warning);

                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return ok;
        }

        /// <summary>
        /// Keeps the Score button's text colour in step with its enabled state, white when enabled
        /// and gray when disabled.
        /// </summary>
        private void SetScoreButton(bool enabled)
        {
            try
            {
                ScoreButton.IsEnabled = enabled;
                ScoreButton.Foreground = enabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// The status is updated before the button is disabled. If the service call throws, the
        /// button stays enabled and the exception goes to LogAndThrowException.
        /// </summary>
        private void UpdateScoreButton()
        {
            try
            {
                // If the button is enabled and is pushed then it means the the form is to calculate scores, so update the form status to  ReviewRequired
                if (ScoreButton.IsEnabled)
                {
                    AdministrationFormService service = new AdministrationFormService();
                    service.UpdateAdministrationFormStatus(
                        Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]),
                        "ReviewRequired");
                    SetScoreButton(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Re-applies the month, then day, then year enabling order whenever a date box gains
        /// focus.
        /// </summary>
        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Clearing both message flags lets the next out-of-range assessment date warning appear
        /// again after the user leaves a date box.
        /// </summary>
        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
        }

        /// <summary>
        /// AssessmentDateDays can still be null if this event fires while the window's XAML
        /// elements are being created, and the check skips that call. The day list is rebuilt for
        /// the new month. The old day index is kept only if it still exists, so index 31 with a
        /// rebuilt list of 30 items becomes 0.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AssessmentDateDays != null)
                {
                    int dayIndex = AssessmentDateDays.SelectedIndex;
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref this.AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    AssessmentDateDays.SelectedIndex = dayIndex >= AssessmentDateDays.Items.Count ? 0 : dayIndex;

                    // The age is recomputed only when all three boxes have a selection. Clearing
                    // the month zeroes the age text, while a missing day or year alone leaves the
                    // text unchanged.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }

                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// The year box is usable only once a day is chosen. The age is recomputed only when all
        /// three indexes are above 0 and the day box shows a non-empty item.
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;

                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0 && !string.IsNullOrEmpty(AssessmentDateDays.SelectionBoxItem.ToString()))
                {
                    RefreshAge();
                }

                // With no day chosen, the age text is zeroed and Save is disabled without calling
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Enforces the entry order month, then day, then year. The day box is enabled only when a
        /// month is chosen, and the year box only when a day is chosen.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same pattern as the month handler. The age is recomputed once all three boxes are set,
        /// and clearing the year zeroes the age text. Save and the date-box enabling are then
        /// re-evaluated.
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// The title is validated both here and on every text change, so the result reflects the
        /// final text when focus leaves the box.
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }
    }
}
