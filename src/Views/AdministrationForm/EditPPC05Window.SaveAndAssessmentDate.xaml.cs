/*
 * Reads the window's controls into an AdministrationFormModel and sends it to
 * AdministrationFormService, and handles delete, cancel and help, the assessment date combo boxes,
 * the comparison group radio buttons and the enabling of the Save button. A save runs from
 * SaveFormButton_Click, which checks required fields and IsSaveFormValid, to SaveFormButtonSlim,
 * which builds the model with CreateModelFromView and updates it. The comparison-group handlers
 * first check the assessment age through AssessDateOK, may ask the user to confirm a choice
 * against the default group from ReportService, then trigger the same save. State is shared
 * through Application.Current.Properties keys such as AdministrationFormID, isgacvalid,
 * SaveEditFormOK, FormCloseClick and ShowFormInvalidAssessDateMsg, and through the fields ageYear,
 * ageMonth, isGACChecked and isDomChecked. AssessDateOK fills ageYear and ageMonth before the
 * radio handlers read them. The date combos unlock in the order month, day, year.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window : Window
    {
        #region Core methods

        /// <summary>
        /// Builds an AdministrationFormModel from the current control values plus the IDs held in
        /// Application.Current.Properties. Any exception along the way ends the build: a missing
        /// property, non-numeric year or day text, a month index of 0, or a null radio Tag. The
        /// exception is logged and the method returns null instead of a partial model, and
        /// SaveFormButtonSlim turns that null into a save error.
        /// </summary>
        private AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel form = new AdministrationFormModel();

            try
            {
                // The three IDs come from application-wide properties, not from controls. A
                // missing FormID makes ToString throw, and the whole model is discarded.
                form.AdministrationFormID = Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]);
                form.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                form.FormID = Application.Current.Properties["FormID"].ToString();

                form.Title = DataValidationHelper.StringToNull(TitleTextBox.Text);
                // The month is the combo's SelectedIndex used directly as the month number, so
                // index 1 is January and index 0 makes the DateTime constructor throw. Example:
                // year text "2015", month index 3 and day text "7" give 7 March 2015. A day past
                // the end of the month also throws.
                form.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));
                // Grade, State, the siblings count and the relationship take the combo text as it
                // stands, without the StringToNull call applied to the free-text boxes.
                form.Grade = GradeComboBox.Text;
                form.School = DataValidationHelper.StringToNull(SchoolTextBox.Text);
                form.City = DataValidationHelper.StringToNull(CityTextBox.Text);
                form.State = StateComboBox.Text;
                form.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                form.AnyDisablingConditionsDescription = DataValidationHelper.StringToNull(AnyDisablingConditionsDescriptionTextBox.Text);

                form.RaterFirstName = DataValidationHelper.StringToNull(FirstNameTextBox.Text);
                form.RaterLastName = DataValidationHelper.StringToNull(LastNameTextBox.Text);
                form.RaterOccupation = DataValidationHelper.StringToNull(RaterOccupationTextBox.Text);

                form.NumberOfSiblingsAtHome = NumberOfSiblingsAtHomeComboBox.Text;
                form.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                form.RelationshipToClientDescription = DataValidationHelper.StringToNull(RelationshipToTheIndividualDescriptionTextBox.Text);

                // Each score box is parsed with TryParse. On failure, such as empty or non-numeric
                // text, the property is not assigned and keeps the model's default. Example: "12"
                // sets the score to 12, while "" or "12a" leaves it untouched. itemValue is reused
                // and is read only after a successful parse.
                int itemValue;
                if (int.TryParse(CommunicationRawScoreTextBox.Text, out itemValue))
                {
                    form.CommunicationRawScore = itemValue;
                }
                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.CommunicationNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.CommunicationNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out itemValue))
                {
                    form.CommunityUseRawScore = itemValue;
                }
                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.CommunityUseNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.CommunityUseNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out itemValue))
                {
                    form.FunctionalAcademicsRawScore = itemValue;
                }
                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.FunctionalAcademicsNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.FunctionalAcademicsNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out itemValue))
                {
                    form.HomeLivingRawScore = itemValue;
                }
                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.HomeLivingNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.HomeLivingNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out itemValue))
                {
                    form.HealthAndSafetyRawScore = itemValue;
                }
                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.HealthAndSafetyNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.HealthAndSafetyNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(LeisureRawScoreTextBox.Text, out itemValue))
                {
                    form.LeisureRawScore = itemValue;
                }
                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.LeisureNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.LeisureNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(SelfCareRawScoreTextBox.Text, out itemValue))
                {
                    form.SelfCareRawScore = itemValue;
                }
                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.SelfCareNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.SelfCareNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out itemValue))
                {
                    form.SelfDirectionRawScore = itemValue;
                }
                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.SelfDirectionNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.SelfDirectionNumberOfGuessedItems = itemValue;
                }
                if (int.TryParse(SocialRawScoreTextBox.Text, out itemValue))
                {
                    form.SocialRawScore = itemValue;
                }
                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.SocialNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.SocialNumberOfGuessedItems = itemValue;
                }
                // The WorkMotor text boxes feed the Motor properties of the model.
                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out itemValue))
                {
                    form.MotorRawScore = itemValue;
                }
                if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out itemValue))
                {
                    form.MotorNumberOfSkippedItems = itemValue;
                }
                if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out itemValue))
                {
                    form.MotorNumberOfGuessedItems = itemValue;
                }

                // 90 wins if both are checked; with neither checked, ConfidenceInterval is left
                // unset.
                if (ConfidenceInterval90.IsChecked == true)
                {
                    form.ConfidenceInterval = 90;
                }
                else if (ConfidenceInterval95.IsChecked == true)
                {
                    form.ConfidenceInterval = 95;
                }
                // The stored comparison group is the radio button's Tag converted to text, not its
                // label. With neither button checked, the property stays unset.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                {
                    form.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                }
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                {
                    form.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
                }

                form.ReasonForReferral = DataValidationHelper.StringToNull(ReasonForReferralTextBox.Text);
                // Built the same way as the assessment date, so the same month-index and parse
                // rules apply and any failure nulls the whole model.
                form.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));
                // The first checked of the three summary options decides AdditionalSummary, in the
                // order tested here. FSIQ is read only when one of them is checked. Otherwise the
                // summary is "None" and FSIQ stays unset, even if its box has text.
                if (SummaryStmtWPPSI4.IsChecked==true || SummaryStmtWISC5.IsChecked==true || SummaryStmtWAIS4.IsChecked==true)
                {
                    if (SummaryStmtWPPSI4.IsChecked==true)
                    {
                        form.AdditionalSummary = "WPPSI-IV";
                    }
                    else if (SummaryStmtWISC5.IsChecked==true)
                    {
                        form.AdditionalSummary = "WISC-V";
                    }
                    else if (SummaryStmtWAIS4.IsChecked==true)
                    {
                        form.AdditionalSummary = "WAIS-IV";
                    }
                    if (int.TryParse(FSIQText.Text, out itemValue))
                    {
                        form.FSIQ = itemValue;
                    }
                }
                else
                {
                    form.AdditionalSummary = "None";
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; no dialog is shown from here.
                ExceptionHelper.LogException(ex.Message);
                form = null;
            }

            return form;
        }
        #endregion
        #region Events
        /// <summary>
        /// Handles the Save button and is also called directly by the comparison-group handlers,
        /// with SaveButton as sender and null event args, which this method never reads. It shows a
        /// wait cursor and clears SaveEditFormOK. It then reports missing required fields, or
        /// passes to SaveFormButtonSlim when IsSaveFormValid agrees.
        /// </summary>
        private void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor savedCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                // Cleared first so that SaveEditFormOK ends up true only when SaveFormButtonSlim
                // finishes the update.
                Application.Current.Properties["SaveEditFormOK"] = false;
                // A missing FormCloseClick property counts as false.
                bool closeFlag = (Application.Current.Properties["FormCloseClick"] != null &&
                                  Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]));
                // True only when the sender's exact runtime type is Button and its name matches
                // SaveButton's; a subclass of Button would not match.
                bool performSave = sender.GetType() == typeof(Button) && ((Button)sender).Name == SaveButton.Name;
                bool requiredFieldsFilled = RequiredFieldsFilled(true);
                if (requiredFieldsFilled)
                {
                    if (IsSaveFormValid(closeFlag || performSave))
                        SaveFormButtonSlim(sender);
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
            // These lines run after both the normal and the error path. Any save attempt therefore
            // consumes a pending close request and restores the cursor.
            Application.Current.Properties["FormCloseClick"] = false;
            this.Cursor = savedCursor;
        }

        /// <summary>
        /// Performs the actual update. The cursor saved here is usually the wait cursor already set
        /// by SaveFormButton_Click, so restoring it keeps the wait cursor until the caller restores
        /// the original.
        /// </summary>
        private void SaveFormButtonSlim(object sender)
        {
            Cursor savedCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                AdministrationFormModel model = CreateModelFromView();
                // A null model means CreateModelFromView has already logged its failure. Throwing
                // sends control to the catch below so the user still sees a save error.
                if (model == null)
                    throw new Exception();
                AdministrationFormService administrationFormService = new AdministrationFormService();
                administrationFormService.UpdateAdministrationForm(model);
                // Set only after UpdateAdministrationForm returns without throwing.
                Application.Current.Properties["SaveEditFormOK"] = true;
                // isgacvalid is a one-shot flag set by the comparison-group handlers. When true,
                // it is cleared here and the validate-or-save message is skipped. Otherwise the
                // message is shown for the clicked button's name, or for SaveButton's name when
                // the sender isn't a Button.
                bool isValid = (Application.Current.Properties["isgacvalid"] != null &&
                                Convert.ToBoolean(Application.Current.Properties["isgacvalid"]));
                if (isValid)
                {
                    Application.Current.Properties["isgacvalid"] = false;
                }
                else
                {
                    string buttonName = sender.GetType()==typeof(Button)?((Button)sender).Name:SaveButton.Name;
                    FormValidationHelper.ShowValidateOrSaveMsg(buttonName);
                }
            }
            catch (Exception ex)
            {
                FormValidationHelper.ShowSaveError(ex);
            }
            this.Cursor = savedCursor;
        }

        /// <summary>
        /// Asks for confirmation. Only Yes deletes the form identified by AdministrationFormID and
        /// then raises OnAdministrationFormUpdatedEvent; No leaves everything as it is. Any
        /// failure, including one from the service, is logged and shown.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this form?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    AdministrationFormService administrationFormService = new AdministrationFormService();
                    administrationFormService.DeleteAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                    OnAdministrationFormUpdatedEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Runs when the GAC mean option becomes checked, and does nothing while initial is set or
        /// when AssessDateOK rejects the assessment age. AssessDateOK also fills ageYear and
        /// ageMonth, which DefaultComparison needs, so it must run first. If the default for this
        /// form and age is Domain, the user is asked to confirm: Yes keeps GAC, No switches to
        /// Domain, and any other answer leaves the buttons alone. A save follows in each case.
        /// </summary>
        private void ComparisonGroupGACMeanRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial && AssessDateOK(true))
                {
                    ReportService reportService = new ReportService();
                    ConstantsHelper.ComparisonGroup defComparison = reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    if (defComparison == ConstantsHelper.ComparisonGroup.Domain)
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
                            // Setting the Domain button's IsChecked to true raises its Checked
                            // event. ComparisonGroupDomainMeansRadioButton_Checked therefore runs,
                            // including its own save, before this handler continues.
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            isDomChecked = true;
                        }
                    }
                    // Marks the save that follows as coming from a comparison-group change, so
                    // SaveFormButtonSlim skips its validate-or-save message and clears this flag.
                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                    // Passing SaveButton as sender makes performSave true inside
                    // SaveFormButton_Click.
                    SaveFormButton_Click(SaveButton, null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        /// <summary>
        /// Mirror image of the GAC handler. AssessDateOK(false) gates it, and the prompt appears
        /// only when the default group is GAC. Yes keeps Domain and No switches back to GAC, which
        /// raises the GAC handler in turn.
        /// </summary>
        private void ComparisonGroupDomainMeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!initial && AssessDateOK(false))
                {
                    ReportService reportService = new ReportService();
                    ConstantsHelper.ComparisonGroup defComparison = reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    if (defComparison == ConstantsHelper.ComparisonGroup.GAC)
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
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        /// <summary>
        /// Recomputes ageYear and ageMonth from the assessment date combos. Returns true only when
        /// AgeCalculationHelper.RefreshAge succeeds and ageYear lies within MIN_AGE to MAX_AGE,
        /// both ends included. A null SelectedValue on the year or day combo throws; that exception
        /// is shown and the result is false.
        /// </summary>
        private bool AssessDateOK(bool callerIsGac)
        {
            bool assessDateOK = false;
            try
            {
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                assessDateOK = AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false);
                assessDateOK = assessDateOK && ageYear >= MIN_AGE && ageYear <= MAX_AGE;

                // On rejection, the radio buttons go back to the last choice recorded in
                // isGACChecked or isDomChecked, GAC first if both are set, or both are cleared
                // when neither is. Setting a button to checked here can raise its Checked handler
                // again.
                if (!assessDateOK)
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

                    // The warning shows if it hasn't been shown since the flag was last reset, or
                    // when the calling button matches isGACChecked. Example: with isGACChecked
                    // false and an out-of-range age, a first GAC click warns and sets the flag. A
                    // second GAC click stays silent because true differs from false. A Domain
                    // click warns again because false equals false.
                    bool msgDisplayed = (Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null &&
                                         Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]));
                    if (!msgDisplayed || callerIsGac == isGACChecked)
                    {
                        ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn, "Can't set Comparison Group", "Assessment age is out of range for this form.");
                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
            return assessDateOK;
        }

        /// <summary>
        /// Enables or disables ScoreButton, with white text when enabled and gray when disabled.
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
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        /// <summary>
        /// When ScoreButton is enabled, sets the form's status to "ReviewRequired" through the
        /// service and disables the button. Repeat calls then do nothing until something enables it
        /// again. Errors go to LogAndThrowException, not the show variant used by the other
        /// handlers.
        /// </summary>
        private void UpdateScoreButton()
        {
            try
            {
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

        /// <summary>
        /// Entering any date field reapplies the month, day, year unlock order.
        /// </summary>
        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        /// <summary>
        /// Resets both invalid-date message flags, so the next rejected age check after leaving a
        /// date field warns again.
        /// </summary>
        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch(Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the day list for the newly chosen month. It keeps the previous day index when
        /// that index still exists in the new list and falls back to 0 otherwise, then refreshes
        /// the age, Save and the date-field enablement.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try { 
                // Guards against the day combo box not existing yet when this event fires.
                if(AssessmentDateDays!=null)
                {
                    int tmpIndex = AssessmentDateDays.SelectedIndex;
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    // Example: a previous index of 31 with a rebuilt list of 31 items (indices 0
                    // to 30) resets to 0, while index 15 is kept.
                    AssessmentDateDays.SelectedIndex = tmpIndex >= AssessmentDateDays.Items.Count ? 0 : tmpIndex;

                    // The age is recomputed only when year, month and day all have a real choice,
                    // meaning an index above 0. A placeholder month invalidates the age. A valid
                    // month with a placeholder day or year leaves the age as it was.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = (!SaveButton.IsEnabled) ? Brushes.Gray : Brushes.White;
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        /// <summary>
        /// The year box unlocks only after a day is chosen. When the day falls back to the
        /// placeholder, the age is invalidated and Save is disabled regardless of the other
        /// required fields.
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
                // Besides all three indexes being above 0, the displayed day text must be
                // non-empty before the age is recomputed.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0 &&
                    !string.IsNullOrEmpty(AssessmentDateDays.SelectionBoxItem.ToString()))
                {
                    RefreshAge();
                }
                if (AssessmentDateDays.SelectedIndex > 0) 
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = (!SaveButton.IsEnabled) ? Brushes.Gray : Brushes.White;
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        /// <summary>
        /// Enforces the entry order month, day, year. Days are usable only once a month is chosen,
        /// and the year only once a day is chosen, judged by the day index alone.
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
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        /// <summary>
        /// Follows the month handler's pattern: recompute when all three parts are chosen,
        /// invalidate when the year is the placeholder, then refresh Save and the date-field
        /// enablement.
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if(AssessmentDateYear.SelectedIndex<1)
                {
                    InvalidateAge();
                }
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (!SaveButton.IsEnabled) ? Brushes.Gray : Brushes.White;
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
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
        /// Shared by TextChanged and LostFocus. A title that is empty or only whitespace turns the
        /// border red and disables Save; otherwise Save follows RequiredFieldsFilled(false). The
        /// red border is cleared only by TitleTextBox_GotFocus, not here. Exceptions are logged
        /// with a suffix and no dialog is shown.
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
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }
                SaveButton.Foreground = (!SaveButton.IsEnabled) ? Brushes.Gray : Brushes.White;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex);
            }
        }

        #endregion
    }
}
