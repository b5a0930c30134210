/*
 * Shows one stored administration record for the adult self-report form in an editable window and
 * sets which panels and buttons can be used, based on the record's status. The constructor loads
 * the record by id, places the window relative to the main window, and hands the record to
 * RefreshScreen. RefreshScreen fills every control and then calls RefreshAge, which reads the
 * assessment date combo boxes it has just filled. RefreshAge sets the age fields, the employment
 * controls and the summary statement choices from that date. The help index, form id and form type
 * are shared with other code through Application.Current.Properties. A closed record is shown
 * read-only without hot keys; otherwise SetHotKeys binds the keyboard shortcuts.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static Dravitec.Helpers.ConstantsHelper;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditAdultSWindow.xaml
    /// </summary>
    public partial class EditAdultSWindow : Window
    {
        /* Constant fields to hold the maximum scores for each item */
        private const int COMM_MAX = 75;
        private const int COMMUSE_MAX = 72;
        private const int FA_MAX = 72;
        private const int HLSL_MAX = 72;
        private const int HEALTH_MAX = 60;
        private const int LEISURE_MAX = 66;
        private const int SELFCARE_MAX = 78;
        private const int SELFDIR_MAX = 75;
        private const int SOCIAL_MAX = 75;
        private const int WKMO_MAX = 72;
        private const int MIN_AGE = 16;
        private const int MAX_AGE = 89;
        private const string ACADEMICS_LBL = "Functional Academics";
        private const string WKMO_LBL = "Work";
        private const string HLSL_LBL = "Home Living";
        /// <summary>
        /// Set only by RefreshAge, through the out parameters of AgeCalculationHelper.RefreshAge.
        /// They are then read for the employment age rule and for summary statement validation.
        /// They keep their old values when the date is incomplete.
        /// </summary>
        private int ageYear;
        private int ageMonth;        
        /// <summary>
        /// Record the state of the two comparison radio buttons at the end of RefreshScreen, after
        /// the stored comparison group has been applied.
        /// </summary>
        private bool isGACChecked;
        private bool isDomChecked;

        /// <summary>
        /// Each shortcut gets its own RoutedCommand with one gesture, and a CommandBinding on the
        /// window links that command to a click handler. The shortcut therefore works wherever
        /// focus sits inside the window. F1 and Alt-H both open help. The constructor calls this
        /// only for records that are not closed, so read-only windows have no shortcuts.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                // F1
                RoutedCommand fKey = new RoutedCommand();
                fKey.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(fKey, AppHelp_Click));

                // Alt-H
                fKey = new RoutedCommand();
                // A new command is made for every gesture. If one command were shared, all
                // gestures would raise the same command, and the first matching binding would
                // handle every one of them.
                fKey.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(fKey, AppHelp_Click));

                // Alt-S
                fKey = new RoutedCommand();
                fKey.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(fKey, SaveFormButton_Click));

                // Alt-V
                fKey = new RoutedCommand();
                fKey.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(fKey, ValidateButton_Click));

                // Alt-U
                fKey = new RoutedCommand();
                fKey.InputGestures.Add(new KeyGesture(Key.U, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(fKey, CompleteButton_Click));

                // Alt-C
                fKey = new RoutedCommand();
                fKey.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(fKey, ScoreButton_Click));

                // Alt-D
                fKey = new RoutedCommand();
                fKey.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(fKey, DeleteButton_Click));

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }


        #region AdministrationFormUpdatedEvent handling

        /// <summary>
        /// Stays true while the constructor fills the controls and becomes false right after
        /// RefreshScreen returns. Code that reads it can therefore tell the load pass apart from
        /// later changes.
        /// </summary>
        private bool initial = true;
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();


        /// <summary>
        /// This method will construct the EditAdultSWindow.
        /// </summary>
        /// <param name="administrationFormId" type="int">
        ///     <para>
        ///        Administration Form ID
        ///     </para>
        /// </param>
        /// <param name="isAdminClosed" type="bool">
        ///     <para>
        ///        Is Administration Record Closed
        ///     </para>
        /// </param>
        public EditAdultSWindow(int administrationFormId, bool isAdminClosed)
        {
            try
            {
                // This call is required by the designer.
                InitializeComponent();

                // Puts this form's help index into the application-wide property bag, so help
                // lookups made while this window is open use it.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormAdultS);

                // The cast requires the application's main window to be a MainWindow. Manual
                // startup location is what lets the Top and Left values below take effect. For
                // example, a main window at Left 100, Top 50 puts this window at Left 180, Top
                // 145.
                MainWindow mw = (MainWindow)Application.Current.MainWindow;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Top = mw.Top + 95;
                this.Left = mw.Left + 80;

                // Get Administration Form data by Form ID
                AdministrationFormService administrationFormService = new AdministrationFormService();
                // The full record is loaded once here. Everything shown on screen comes from this
                // single model.
                AdministrationFormModel result = administrationFormService.GetAdministrationForm(administrationFormId);

                // Stores the form id in the shared property bag for other code that works on the
                // open form.
                Application.Current.Properties["AdministrationFormID"] = administrationFormId;

                // Must run before initial is cleared. RefreshScreen also sets button colours that
                // the read-only branch below overrides.
                RefreshScreen(result);

                initial = false;

                // if the administration has been closed - reopen - admin is 'read only'
                if (isAdminClosed)
                {

                    // Disabling the grid disables every control inside it. ClearValue removes the
                    // local Foreground that RefreshScreen may have set to white, so each button
                    // falls back to its style or inherited colour. This only works because it runs
                    // after RefreshScreen.
                    FormGrid.IsEnabled = false;
                    SaveButton.ClearValue(ForegroundProperty);
                    ValidateButton.ClearValue(ForegroundProperty);
                    CompleteButton.ClearValue(ForegroundProperty);
                    ScoreButton.ClearValue(ForegroundProperty);
                    DeleteButton.ClearValue(ForegroundProperty);
                }
                else
                {
                    // Set the hot keys
                    SetHotKeys();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }



        /// <summary>
        /// This method will refresh the controls on the Adult Self form.
        /// </summary>
        /// <param name="model" type="AdministrationFormModel">
        ///     <para>
        ///        Administration Form data
        ///     </para>
        /// </param>
        private void RefreshScreen(AdministrationFormModel model)
        {
            // Runs in a fixed order. First the fixed form name and form type, then the
            // employment-dependent controls, then the dates. Next come the text fields and scores,
            // then the age (which needs the dates), comparison and summary options. Last come the
            // status-driven button and panel states and the save button colour, which depend on
            // those states.
            try
            {
                // Form 
                FormComboBox.Items.Add("Adult Self");
                FormComboBox.SelectedValue = "Adult Self";

                // Publishes the form type as the enum member's name string.
                Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.AdultS.ToString();

                if (model.EmploymentStatus == "Part-time job" || model.EmploymentStatus == "Full-time job")
                {
                    WorkMotorRawScoreTextBox.Text = string.Empty;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                // The description box is editable only when the status is exactly "Other". Every
                // other value, including null, disables it.
                if (model.EmploymentStatus == "Other")
                {
                    EmploymentStatusDescribeTextBox.IsEnabled = true;
                }
                else
                {
                    EmploymentStatusDescribeTextBox.IsEnabled = false;
                }

                // Assessment Date components
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                AssessmentDateYear.Text = model.AssessmentDate.Year.ToString();

                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                // "MMMM" gives the full month name in the current culture, so it must match the
                // month items' text for a selection to result. A March date gives "March".
                AssessmentDateMonth.Text = model.AssessmentDate.ToString("MMMM");

                // The day list is built from the month's SelectedIndex, which the line above has
                // just set. For this reason year, month and day must be set in this order.
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = model.AssessmentDate.Day.ToString();

                // Summary Date components
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                SummaryAssessmentDateYear.Text = model.SummaryAssessmentDate.Year.ToString();

                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = model.SummaryAssessmentDate.ToString("MMMM");

                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = model.SummaryAssessmentDate.Day.ToString();

                // Title
                TitleTextBox.Text = model.Title;
                TitleTextBox.Focus();

                // Education
                EducationInYearsTextBox.Text = model.EducationInYears.ToString();

                // Occupation
                OccupationTextBox.Text = model.Occupation;

                // Employment Status
                EmploymentStatusComboBox.Text = model.EmploymentStatus;

                // Describe Employment
                EmploymentStatusDescribeTextBox.Text = model.EmploymentStatusDescription;

                // Any Disabling Conditions?
                if (model.AnyDisablingConditions != null)
                {
                    // When the stored value is null the checkbox keeps its default state from the
                    // markup.
                    AnyDisablingConditionsCheckBox.IsChecked = model.AnyDisablingConditions.Value;
                }

                // Describe if there are any Disabling Conditions
                AnyDisablingConditionsDescriptionTextBox.Text = model.AnyDisablingConditionsDescription;

                // Communication Raw Score & Assoc Attributes
                CommunicationRawScoreTextBox.Text = model.CommunicationRawScore.ToString();
                CommunicationNumberOfSkippedItemsTextBox.Text = model.CommunicationNumberOfSkippedItems.ToString();
                CommunicationNumberOfGuessedItemsTextBox.Text = model.CommunicationNumberOfGuessedItems.ToString();

                // Community Use Raw Score & Assoc Attributes
                CommunityUseRawScoreTextBox.Text = model.CommunityUseRawScore.ToString();
                CommunityUseNumberOfSkippedItemsTextBox.Text = model.CommunityUseNumberOfSkippedItems.ToString();
                CommunityUseNumberOfGuessedItemsTextBox.Text = model.CommunityUseNumberOfGuessedItems.ToString();

                // Functional Academics Raw Score & Assoc Attributes
                FunctionalAcademicsRawScoreTextBox.Text = model.FunctionalAcademicsRawScore.ToString();
                FunctionalAcademicsNumberOfSkippedItemsTextBox.Text = model.FunctionalAcademicsNumberOfSkippedItems.ToString();
                FunctionalAcademicsNumberOfGuessedItemsTextBox.Text = model.FunctionalAcademicsNumberOfGuessedItems.ToString();

                // Home Living Raw Score & Assoc Attributes
                HomeLivingRawScoreTextBox.Text = model.HomeLivingRawScore.ToString();
                HomeLivingNumberOfSkippedItemsTextBox.Text = model.HomeLivingNumberOfSkippedItems.ToString();
                HomeLivingNumberOfGuessedItemsTextBox.Text = model.HomeLivingNumberOfGuessedItems.ToString();

                // Health & Safety Raw Score & Assoc Attributes
                HealthAndSafetyRawScoreTextBox.Text = model.HealthAndSafetyRawScore.ToString();
                HealthAndSafetyNumberOfSkippedItemsTextBox.Text = model.HealthAndSafetyNumberOfSkippedItems.ToString();
                HealthAndSafetyNumberOfGuessedItemsTextBox.Text = model.HealthAndSafetyNumberOfGuessedItems.ToString();

                // Leisure Raw Score & Assoc Attributes
                LeisureRawScoreTextBox.Text = model.LeisureRawScore.ToString();
                LeisureNumberOfSkippedItemsTextBox.Text = model.LeisureNumberOfSkippedItems.ToString();
                LeisureNumberOfGuessedItemsTextBox.Text = model.LeisureNumberOfGuessedItems.ToString();

                // Self-Care Raw Score & Assoc Attributes
                SelfCareRawScoreTextBox.Text = model.SelfCareRawScore.ToString();
                SelfCareNumberOfSkippedItemsTextBox.Text = model.SelfCareNumberOfSkippedItems.ToString();
                SelfCareNumberOfGuessedItemsTextBox.Text = model.SelfCareNumberOfGuessedItems.ToString();

                // Self-Direction Raw Score & Assoc Attributes
                SelfDirectionRawScoreTextBox.Text = model.SelfDirectionRawScore.ToString();
                SelfDirectionNumberOfSkippedItemsTextBox.Text = model.SelfDirectionNumberOfSkippedItems.ToString();
                SelfDirectionNumberOfGuessedItemsTextBox.Text = model.SelfDirectionNumberOfGuessedItems.ToString();

                // Social Raw Score & Assoc Attributes
                SocialRawScoreTextBox.Text = model.SocialRawScore.ToString();
                SocialNumberOfSkippedItemsTextBox.Text = model.SocialNumberOfSkippedItems.ToString();
                SocialNumberOfGuessedItemsTextBox.Text = model.SocialNumberOfGuessedItems.ToString();

                // Work Raw Score & Assoc Attributes - Work Raw Score is only set when it has a value
                if (model.MotorRawScore != null)
                {
                    WorkMotorRawScoreTextBox.Text = model.MotorRawScore.ToString();
                }

                WorkMotorNumberOfSkippedItemsTextBox.Text = model.MotorNumberOfSkippedItems.ToString();
                WorkMotorNumberOfGuessedItemsTextBox.Text = model.MotorNumberOfGuessedItems.ToString();

                // Client Age
                RefreshAge();

                // Confidence Interval
                if (model.ConfidenceInterval == 90 && model.ConfidenceInterval != null)
                {
                    ConfidenceInterval90.IsChecked = true;
                }
                else if (model.ConfidenceInterval == 95 && model.ConfidenceInterval != null)
                {
                    ConfidenceInterval95.IsChecked = true;
                }

                // Reset to false every time the screen is loaded.
                Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                if (model.ComparisonGroup == "GAC Mean")
                {
                    ComparisonGroupGACMeanRadioButton.IsChecked = true;
                }
                else if (model.ComparisonGroup == "Domain Means")
                {
                    ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                }
                // The panel is enabled whenever any comparison group is stored, including a string
                // that matched neither radio button above.
                if (model.ComparisonGroup != null)
                {
                    ComparisonPanel.IsEnabled = true;
                }
                isGACChecked = ComparisonGroupGACMeanRadioButton.IsChecked.Value;
                isDomChecked = ComparisonGroupDomainMeansRadioButton.IsChecked.Value;


                // Reason for Referral
                ReasonForReferralTextBox.Text = model.ReasonForReferral;

                // Summary Statements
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
                    FSIQText.Text = (model.FSIQ == null) ? "" : model.FSIQ.ToString();
                    SummaryStatementOptions.IsEnabled = true;
                    SummaryAssessmentDateDays.IsEnabled = true;
                    SummaryAssessmentDateYear.IsEnabled = true;
                }
                else
                {
                    SummaryStmtNone.IsChecked = true;
                }

                // Status is compared by its string form. Each matched status is written back to
                // storage with the same value through a second service instance. An unmatched
                // status changes neither the buttons nor storage.
                string status = model.Status.ToString();
                AdministrationFormService afs = new AdministrationFormService();
                if (status == "ReviewRequired")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReviewRequired");
                }
                else if (status == "ReadyToScore")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;    
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReadyToScore");
                }
                else if (status == "Uncomplete")
                {
                    DemographicPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "Uncomplete");
                }
                else if (status == "ReportCreated")
                {
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
                    CompleteButton.IsEnabled = true;
                    // The underscore marks U as the access key, so Alt-U still reaches this button
                    // after its caption changes to Uncomplete.
                    CompleteButton.Content = "_Uncomplete";
                    CompleteButton.Visibility = Visibility.Visible;
                    CompleteButton.Foreground = Brushes.White;
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    // A report-created record hides the score button and locks every data panel.
                    // The only path left is the Uncomplete button.
                    ScoreButton.Visibility = Visibility.Collapsed;
                    DemographicPanel.IsEnabled = false;
                    RawScorePanel.IsEnabled = false;
                    SignificancePanel.IsEnabled = false;
                    ComparisonPanel.IsEnabled = false;
                    ReferralPanel.IsEnabled = false;
                    SummaryStatementPanel.IsEnabled = false;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReportCreated");
                }


                // Save button color should be white if validate or score is enabled.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);

                // Indicate required field
                RequiredFieldsFilled(false);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// This method will execute when the Administration Form has been updated.
        /// </summary>
        protected void OnAdministrationFormUpdatedEvent()
        {
            try
            {
                // Closing on this event ends the window once the record has been updated.
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }



        #endregion  // End - AdministrationFormUpdatedEvent handling



        #region private methods

        /// <summary>
        /// This method will calculate the client age.
        /// </summary>
        private void RefreshAge()
        {
            // Recomputes the age from the assessment date and applies the rules that depend on
            // age. All three date combo boxes need a selection beyond their first item; otherwise
            // nothing here changes, including the age fields.
            try
            {
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month is passed as its list position, while year and day are passed as
                    // the selected item values.
                    string assessmentDateMonth = AssessmentDateMonth.SelectedIndex.ToString();
                    string assessmentDateYear = AssessmentDateYear.SelectedValue.ToString();
                    string assessmentDateDay = AssessmentDateDays.SelectedValue.ToString();

                    var ageStillAvailable = AgeCalculationHelper.RefreshAge(assessmentDateMonth, assessmentDateYear, assessmentDateDay, out ageYear,
                        out ageMonth, false);
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(this.ageYear, this.ageMonth);

                    // The date counts as valid if either the age calculation or validateAgeDate
                    // reports success. The combined flag drives the valid-state display.
                    ageStillAvailable = ageStillAvailable || AgeCalculationHelper.validateAgeDate(assessmentDateDay, assessmentDateYear, assessmentDateMonth, false);

                    SetAssessmentDateValidState(ageStillAvailable);

                    // Employment conditions
                    if (ageYear >= 75 || ageYear < 17)
                    {
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        // The LostFocus handler is called directly with null event arguments. Its
                        // logic then runs after this change made in code, even though focus never
                        // moved.
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }
                    else
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }

                    // Everytime age is calculated we need to know if summary statement test is invalid for age.
                    bool prevsummaryvalueSaved;
                    // The summary statement radio buttons are passed by reference so the helper
                    // can change them for the new age.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5,
                        ref SummaryStmtWAIS4, out prevsummaryvalueSaved);

                    if (prevsummaryvalueSaved)
                    {
                        // The None click handler runs with null sender and arguments when the
                        // helper reports that flag. Any code in that handler that uses those
                        // parameters receives null.
                        SummaryStmtNone_Click(null, null);
                    }
                }
            }
            catch (Exception caughtEx)
            {
                ExceptionHelper.LogAndThrowException(caughtEx);
            }
        }

        #endregion
    }
}
