/*
 * Code-behind for the window that edits one age-banded rating form: it loads a saved
 * AdministrationFormModel into the controls, works out the client's age from the assessment date
 * dropdowns and turns three score rows on or off by that age. RefreshScreen fills the two date
 * pickers first, because RefreshAge reads their selected indexes. RefreshAge then writes the age
 * text, the app-wide "YearsOld" property and the ageYear/ageMonth fields, which it shares with the
 * rest of the class. It hands the result to PPC05LessThan1ScaleCheck and returns it to
 * RefreshScreen. The saved status then decides which panels and buttons stay editable, and it is
 * written back through AdministrationFormService.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window : Window
    {
        private void RefreshScreen(AdministrationFormModel model)
        {
            // Any exception goes to ExceptionHelper; controls filled before the failing step keep
            // their new values.
            try
            {
                // populate the FormComboBox with the Parent 0 to 5 form
                FormComboBox.Items.Add("Parent 0 to 5");
                // The list holds a plain string, so SelectedValue matches the string itself.
                FormComboBox.SelectedValue = "Parent 0 to 5";

                // set the FormID to PPC05 for validation
                App.Current.Properties["FormID"] = Dravitec.Helpers.FormValidationHelper.eFormType.PPC05.ToString();
                // Each date picker is built in year, month, day order. The day list depends on the
                // month's SelectedIndex, so it can only be built after the month text has selected
                // an item.
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                AssessmentDateYear.Text = model.AssessmentDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                // "MMMM" gives the full month name, so the month is picked by matching its name
                // against the list items.
                AssessmentDateMonth.Text = model.AssessmentDate.ToString("MMMM");
                // This reads SelectedIndex right after setting Text, so it relies on the name
                // having matched an item; with no match the index stays at -1.
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = model.AssessmentDate.Day.ToString();

                // The summary assessment date is built the same way but plays no part in the age
                // calculation.
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                SummaryAssessmentDateYear.Text = model.SummaryAssessmentDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = model.SummaryAssessmentDate.ToString("MMMM");
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = model.SummaryAssessmentDate.Day.ToString();

                //select the Title
                TitleTextBox.Text = model.Title;
                TitleTextBox.Focus();

                //calculate the client age
                bool OlderThan1 = RefreshAge();
                GradeComboBox.Text = model.Grade;
                SchoolTextBox.Text = model.School;
                CityTextBox.Text = model.City;
                StateComboBox.Text = model.State;
                // AnyDisablingConditions is nullable. When it is null the checkbox keeps whatever
                // state it already had.
                if (model.AnyDisablingConditions != null)
                {
                    AnyDisablingConditionsCheckBox.IsChecked = (bool)model.AnyDisablingConditions;
                }
                AnyDisablingConditionsDescriptionTextBox.Text = model.AnyDisablingConditionsDescription;

                FirstNameTextBox.Text = model.RaterFirstName;
                LastNameTextBox.Text = model.RaterLastName;
                RaterOccupationTextBox.Text = model.RaterOccupation;
                NumberOfSiblingsAtHomeComboBox.Text = model.NumberOfSiblingsAtHome;
                RelationshipToTheIndividualComboBox.Text = model.RelationshipToClient;
                // The description box is enabled only when the selected item is a ComboBoxItem
                // whose Content is exactly "Other". The cast assumes the list items are
                // ComboBoxItem objects and not plain strings.
                RelationshipToTheIndividualDescriptionTextBox.IsEnabled = (RelationshipToTheIndividualComboBox.SelectedItem != null && ((System.Windows.Controls.ComboBoxItem)RelationshipToTheIndividualComboBox.SelectedItem).Content.ToString() == "Other");

                RelationshipToTheIndividualDescriptionTextBox.Text = model.RelationshipToClientDescription;

                CommunicationRawScoreTextBox.Text = model.CommunicationRawScore.ToString();
                CommunicationNumberOfSkippedItemsTextBox.Text = model.CommunicationNumberOfSkippedItems.ToString();
                CommunicationNumberOfGuessedItemsTextBox.Text = model.CommunicationNumberOfGuessedItems.ToString();
                // This repeats the enable/disable that RefreshAge already made through
                // PPC05LessThan1ScaleCheck, but it also loads the stored scores and handles the
                // yellow background. The background is cleared only on the raw-score boxes.
                if (OlderThan1)
                {
                    CommunityUseRawScoreTextBox.Text = model.CommunityUseRawScore.ToString();
                    CommunityUseRawScoreTextBox.IsEnabled = true;
                    CommunityUseRawScoreTextBox.ClearValue(TextBox.BackgroundProperty);
                    CommunityUseNumberOfSkippedItemsTextBox.Text = model.CommunityUseNumberOfSkippedItems.ToString();
                    CommunityUseNumberOfSkippedItemsTextBox.IsEnabled = true;
                    CommunityUseNumberOfGuessedItemsTextBox.Text = model.CommunityUseNumberOfGuessedItems.ToString();
                    CommunityUseNumberOfGuessedItemsTextBox.IsEnabled = true;
                    FunctionalAcademicsRawScoreTextBox.Text = model.FunctionalAcademicsRawScore.ToString();
                    FunctionalAcademicsRawScoreTextBox.IsEnabled = true;
                    FunctionalAcademicsRawScoreTextBox.ClearValue(TextBox.BackgroundProperty);
                    FunctionalAcademicsNumberOfSkippedItemsTextBox.Text = model.FunctionalAcademicsNumberOfSkippedItems.ToString();
                    FunctionalAcademicsNumberOfSkippedItemsTextBox.IsEnabled = true;
                    FunctionalAcademicsNumberOfGuessedItemsTextBox.Text = model.FunctionalAcademicsNumberOfGuessedItems.ToString();
                    FunctionalAcademicsNumberOfGuessedItemsTextBox.IsEnabled = true;
                    HomeLivingRawScoreTextBox.Text = model.HomeLivingRawScore.ToString();
                    HomeLivingRawScoreTextBox.IsEnabled = true;
                    HomeLivingRawScoreTextBox.ClearValue(TextBox.BackgroundProperty);
                    HomeLivingNumberOfSkippedItemsTextBox.Text = model.HomeLivingNumberOfSkippedItems.ToString();
                    HomeLivingNumberOfSkippedItemsTextBox.IsEnabled = true;
                    HomeLivingNumberOfGuessedItemsTextBox.Text = model.HomeLivingNumberOfGuessedItems.ToString();
                    HomeLivingNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                else
                {
                    // The raw-score boxes show "N/A" on yellow. The skipped and guessed boxes are
                    // emptied, so no stored counts show for these scales.
                    CommunityUseRawScoreTextBox.Text = "N/A";
                    CommunityUseRawScoreTextBox.IsEnabled = false;
                    CommunityUseRawScoreTextBox.Background = Brushes.Yellow;
                    CommunityUseNumberOfSkippedItemsTextBox.Text = "";
                    CommunityUseNumberOfSkippedItemsTextBox.IsEnabled = false;
                    CommunityUseNumberOfGuessedItemsTextBox.Text = "";
                    CommunityUseNumberOfGuessedItemsTextBox.IsEnabled = false;

                    FunctionalAcademicsRawScoreTextBox.Text = "N/A";
                    FunctionalAcademicsRawScoreTextBox.IsEnabled = false;
                    FunctionalAcademicsRawScoreTextBox.Background = Brushes.Yellow;
                    FunctionalAcademicsNumberOfSkippedItemsTextBox.Text = "";
                    FunctionalAcademicsNumberOfSkippedItemsTextBox.IsEnabled = false;
                    FunctionalAcademicsNumberOfGuessedItemsTextBox.Text = "";
                    FunctionalAcademicsNumberOfGuessedItemsTextBox.IsEnabled = false;

                    HomeLivingRawScoreTextBox.Text = "N/A";
                    HomeLivingRawScoreTextBox.IsEnabled = false;
                    HomeLivingRawScoreTextBox.Background = Brushes.Yellow;
                    HomeLivingNumberOfSkippedItemsTextBox.Text = "";
                    HomeLivingNumberOfSkippedItemsTextBox.IsEnabled = false;
                    HomeLivingNumberOfGuessedItemsTextBox.Text = "";
                    HomeLivingNumberOfGuessedItemsTextBox.IsEnabled = false;
                }
                HealthAndSafetyRawScoreTextBox.Text = model.HealthAndSafetyRawScore.ToString();
                HealthAndSafetyNumberOfSkippedItemsTextBox.Text = model.HealthAndSafetyNumberOfSkippedItems.ToString();
                HealthAndSafetyNumberOfGuessedItemsTextBox.Text = model.HealthAndSafetyNumberOfGuessedItems.ToString();

                LeisureRawScoreTextBox.Text = model.LeisureRawScore.ToString();
                LeisureNumberOfSkippedItemsTextBox.Text = model.LeisureNumberOfSkippedItems.ToString();
                LeisureNumberOfGuessedItemsTextBox.Text = model.LeisureNumberOfGuessedItems.ToString();

                SelfCareRawScoreTextBox.Text = model.SelfCareRawScore.ToString();
                SelfCareNumberOfSkippedItemsTextBox.Text = model.SelfCareNumberOfSkippedItems.ToString();
                SelfCareNumberOfGuessedItemsTextBox.Text = model.SelfCareNumberOfGuessedItems.ToString();

                SelfDirectionRawScoreTextBox.Text = model.SelfDirectionRawScore.ToString();
                SelfDirectionNumberOfSkippedItemsTextBox.Text = model.SelfDirectionNumberOfSkippedItems.ToString();
                SelfDirectionNumberOfGuessedItemsTextBox.Text = model.SelfDirectionNumberOfGuessedItems.ToString();

                SocialRawScoreTextBox.Text = model.SocialRawScore.ToString();
                SocialNumberOfSkippedItemsTextBox.Text = model.SocialNumberOfSkippedItems.ToString();
                SocialNumberOfGuessedItemsTextBox.Text = model.SocialNumberOfGuessedItems.ToString();

                // The model's Motor values are shown in the WorkMotor boxes.
                WorkMotorRawScoreTextBox.Text = model.MotorRawScore.ToString();
                WorkMotorNumberOfSkippedItemsTextBox.Text = model.MotorNumberOfSkippedItems.ToString();
                WorkMotorNumberOfGuessedItemsTextBox.Text = model.MotorNumberOfGuessedItems.ToString();
                #region Radio buttons selection

                // Only 90 and 95 check a radio button; null or any other value leaves both
                // unchecked.
                if ((model.ConfidenceInterval == 90) && (model.ConfidenceInterval != null))
                {
                    ConfidenceInterval90.IsChecked = true;
                }
                else if ((model.ConfidenceInterval == 95) && (model.ConfidenceInterval != null))
                {
                    ConfidenceInterval95.IsChecked = true;
                }
                if (model.ComparisonGroup == "GAC Mean")
                {
                    ComparisonGroupGACMeanRadioButton.IsChecked = true;
                }
                else if (model.ComparisonGroup == "Domain Means")
                {
                    ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                }
                // The panel is enabled for any non-null group, even one that matches neither radio
                // button.
                if (model.ComparisonGroup != null)
                {
                    ComparisonPanel.IsEnabled = true;
                }
                // These fields keep the radio state as loaded. The (bool) cast treats IsChecked as
                // never null.
                isGACChecked = (bool)ComparisonGroupGACMeanRadioButton.IsChecked;
                isDomChecked = (bool)ComparisonGroupDomainMeansRadioButton.IsChecked;
                #endregion

                ReasonForReferralTextBox.Text = model.ReasonForReferral;

                #region SummaryStmt

                // This runs after RefreshAge, which may already have reset the summary radios for
                // the client's age, so the stored choice is applied on top of that. Any value
                // outside the three names selects None and leaves the FSIQ box and date controls
                // as they were.
                if (model.AdditionalSummary == "WPPSI-IV" || model.AdditionalSummary == "WISC-V" || model.AdditionalSummary == "WAIS-IV")
                {
                    if (model.AdditionalSummary == "WPPSI-IV")
                    {
                        SummaryStmtWPPSI4.IsChecked = true;
                    }
                    else if (model.AdditionalSummary == "WISC-V")
                    {
                        SummaryStmtWISC5.IsChecked = true;
                    }
                    else if (model.AdditionalSummary == "WAIS-IV")
                    {
                        SummaryStmtWAIS4.IsChecked = true;
                    }
                    // A null FSIQ shows as an empty box rather than "0".
                    FSIQText.Text = model.FSIQ == null ? string.Empty : model.FSIQ.ToString();
                    SummaryStatementOptions.IsEnabled = true;
                    SummaryAssessmentDateDays.IsEnabled = true;
                    SummaryAssessmentDateYear.IsEnabled = true;
                }
                else
                {
                    SummaryStmtNone.IsChecked = true;
                }
                #endregion

                #region TestStatus

                // The status enum is compared by its name. Each of the four recognised statuses
                // writes the same status back through the service. Any other status changes no
                // buttons or panels and writes nothing.
                string TestStatus = model.Status.ToString();
                AdministrationFormService service = new AdministrationFormService();
                if (TestStatus == "ReviewRequired")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReviewRequired");
                }
                else if (TestStatus == "ReadyToScore")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReadyToScore");
                }
                else if (TestStatus == "Uncomplete")
                {
                    // An uncomplete form unlocks every input panel. This also turns on
                    // ComparisonPanel when no comparison group is stored.
                    DemographicPanel.IsEnabled = true;
                    RaterPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "Uncomplete");
                }
                else if (TestStatus == "ReportCreated")
                {
                    // A form with a created report is read-only: Validate is disabled, Complete
                    // becomes "_Uncomplete", Score is enabled but hidden, and every input panel is
                    // locked.
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
                    CompleteButton.IsEnabled = true;
                    CompleteButton.Content = "_Uncomplete";
                    CompleteButton.Visibility = Visibility.Visible;
                    CompleteButton.Foreground = Brushes.White;
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    ScoreButton.Visibility = Visibility.Hidden;
                    DemographicPanel.IsEnabled = false;
                    RaterPanel.IsEnabled = false;
                    RawScorePanel.IsEnabled = false;
                    SignificancePanel.IsEnabled = false;
                    ComparisonPanel.IsEnabled = false;
                    ReferralPanel.IsEnabled = false;
                    SummaryStatementPanel.IsEnabled = false;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReportCreated");
                }
                // This must come after the status block, because it reads the Validate button's
                // enabled state and the Score button's visibility as they stand now.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);

                #endregion TestStatus

                // This runs last so it sees every field as loaded.
                RequiredFieldsFilled(false);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Toggles the three scales that RefreshAge limits by age. When they are enabled, any value
        /// the user typed is kept and only an "N/A" placeholder becomes empty. When they are
        /// disabled, the raw score becomes "N/A" and the counts are cleared. Unlike RefreshScreen,
        /// it clears the yellow background only for Home Living and never sets it.
        /// </summary>
        public void PPC05LessThan1ScaleCheck(bool OlderThan1)
        {
            if (OlderThan1)
            {
                CommunityUseRawScoreTextBox.Text = (CommunityUseRawScoreTextBox.Text == "N/A" ? "" : CommunityUseRawScoreTextBox.Text);
                CommunityUseRawScoreTextBox.IsEnabled = true;
                CommunityUseNumberOfSkippedItemsTextBox.IsEnabled = true;
                CommunityUseNumberOfGuessedItemsTextBox.IsEnabled = true;
                FunctionalAcademicsRawScoreTextBox.Text = (FunctionalAcademicsRawScoreTextBox.Text == "N/A" ? "" : FunctionalAcademicsRawScoreTextBox.Text);
                FunctionalAcademicsRawScoreTextBox.IsEnabled = true;
                FunctionalAcademicsNumberOfSkippedItemsTextBox.IsEnabled = true;
                FunctionalAcademicsNumberOfGuessedItemsTextBox.IsEnabled = true;
                HomeLivingRawScoreTextBox.Text = (HomeLivingRawScoreTextBox.Text == "N/A" ? "" : HomeLivingRawScoreTextBox.Text);
                HomeLivingRawScoreTextBox.IsEnabled = true;
                HomeLivingRawScoreTextBox.ClearValue(TextBox.BackgroundProperty);
                HomeLivingNumberOfSkippedItemsTextBox.IsEnabled = true;
                HomeLivingNumberOfGuessedItemsTextBox.IsEnabled = true;
            }
            else
            {
                CommunityUseRawScoreTextBox.Text = "N/A";
                CommunityUseRawScoreTextBox.IsEnabled = false;
                CommunityUseNumberOfSkippedItemsTextBox.Text = "";
                CommunityUseNumberOfSkippedItemsTextBox.IsEnabled = false;
                CommunityUseNumberOfGuessedItemsTextBox.Text = "";
                CommunityUseNumberOfGuessedItemsTextBox.IsEnabled = false;

                FunctionalAcademicsRawScoreTextBox.Text = "N/A";
                FunctionalAcademicsRawScoreTextBox.IsEnabled = false;
                FunctionalAcademicsNumberOfSkippedItemsTextBox.Text = "";
                FunctionalAcademicsNumberOfSkippedItemsTextBox.IsEnabled = false;
                FunctionalAcademicsNumberOfGuessedItemsTextBox.Text = "";
                FunctionalAcademicsNumberOfGuessedItemsTextBox.IsEnabled = false;

                HomeLivingRawScoreTextBox.Text = "N/A";
                HomeLivingRawScoreTextBox.IsEnabled = false;
                HomeLivingNumberOfSkippedItemsTextBox.Text = "";
                HomeLivingNumberOfSkippedItemsTextBox.IsEnabled = false;
                HomeLivingNumberOfGuessedItemsTextBox.Text = "";
                HomeLivingNumberOfGuessedItemsTextBox.IsEnabled = false;
            }
        }

        #region EVENT HANDLERS

        /// <summary>
        /// Closes the window. Any exception from Close goes to ExceptionHelper.
        /// </summary>
        protected void OnAdministrationFormUpdatedEvent()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion EVENT HANDLERS
        #region helper functions

        /// <summary>
        /// refreshes the age field based on the assessment date dropdowns
        /// </summary>
        private bool RefreshAge()
        {
            // Stays false when any date dropdown has no real selection, so callers treat an unset
            // date like an age under one year.
            bool isDayOld = false;

            try
            {
                // SelectedIndex above 0 skips both index 0 and the -1 of an empty selection.
                if (AssessmentDateMonth.SelectedIndex > 0
                && AssessmentDateYear.SelectedIndex > 0
                && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month is passed as its list index, not its text, while year and day are
                    // passed as their selected values.
                    string strMonth = AssessmentDateMonth.SelectedIndex.ToString();
                    string strYear = AssessmentDateYear.SelectedValue.ToString();
                    string strDay = AssessmentDateDays.SelectedValue.ToString();
                    // The helper writes the class fields ageYear and ageMonth, which the rest of
                    // this method reads. Note that validateAgeDate below takes its arguments in
                    // day, year, month order.
                    bool isValidDate = AgeCalculationHelper.RefreshAge(strMonth, strYear, strDay, out ageYear, out ageMonth, false);
                    if (isValidDate)
                    {
                        isValidDate = AgeCalculationHelper.validateAgeDate(strDay, strYear, strMonth, false);
                    }
                    // The age text and the "YearsOld" property are updated even when the date
                    // fails validation; only the valid-state display reflects the check.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);
                    SetAssessmentDateValidState(isValidDate);
                    App.Current.Properties["YearsOld"] = ageYear;

                    // Only a zero-year age under 12 months counts as under one. For example, 0
                    // years 11 months gives false, 0 years 12 months gives true, and 1 year 0
                    // months gives true.
                    bool OlderThan1 = (ageYear == 0 && ageMonth < 12) ? false : true;
                    PPC05LessThan1ScaleCheck(OlderThan1);

                    // Same test as OlderThan1; this is the value the method returns.
                    isDayOld = ((ageYear == 0 && ageMonth < 12) ? false : true);

                    // check the summary statement tests against the client age and reset the summary statement to default if needed
                    bool ResetStatement = false;
                    // The helper receives the four summary radio buttons by ref and reports
                    // through ResetStatement whether the current choice must go back to None.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth,
                                                    ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out ResetStatement);
                    if (ResetStatement)
                    {
                        // The click handler is called directly with null sender and args, so it
                        // must not use either one.
                        SummaryStmtNone_Click(null, null);
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return isDayOld;
        }

        /// <summary>
        /// sets the age to a value of 0 years 0 months
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                // Only the display text changes; the ageYear/ageMonth fields, "YearsOld" and the
                // scale boxes keep their last values.
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion helper functions
        /// <summary>
        /// Selection changes in the form list have no effect; the list holds a single entry.
        /// </summary>
        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
