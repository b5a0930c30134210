/*
 * Builds the edit window for one "Teacher 2 to 5" administration form. The constructor loads the
 * form from AdministrationFormService, records its id in Application.Current.Properties for later
 * reloads, and fills every control through RefreshScreen. It then either locks the grid or binds
 * the keyboard shortcuts. RefreshScreen copies the model into the date, demographic, rater,
 * raw-score, significance, comparison and summary-statement controls, then enables panels and
 * buttons according to the stored status. RefreshAge recomputes the shown age from the three
 * assessment-date combo boxes and can reset the summary-statement choice when the helper reports
 * that the age changed it.
 */
namespace Dravitec.Views.AdministrationForm
{
	using Dravitec.Helpers;
	using Dravitec.Models;
	using Dravitec.Services;
	using System;
	using System.Media;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Media3D;

	public partial class EditTDP25Window : Window
    {
        private const int COMM_MAX = 78;
        private const int COMMUSE_MAX= 72;
        private const int FA_MAX = 75;
        private const int HLSL_MAX = 72;
        private const int HEALTH_MAX = 60;
        private const int LEISURE_MAX = 69;
        private const int SELFCARE_MAX = 75;
        private const int SELFDIR_MAX = 69;
        private const int SOCIAL_MAX = 72;
        private const int WKMO_MAX = 78;
        private const int MIN_AGE = 2;
        private const int MAX_AGE = 5;
        private const string ACADEMICS_LBL = "Functional Pre-Academics";
        private const string WKMO_LBL = "Motor";
        private const string HLSL_LBL = "School Living";

        /// <summary>
        /// Filled by AgeCalculationHelper.RefreshAge through out parameters, then used for the age
        /// text and the summary-statement check.
        /// </summary>
        private int ageYear = 0;
        private int ageMonth = 0;
        /// <summary>
        /// Snapshot of the two comparison radio buttons, taken once the model has been applied in
        /// RefreshScreen.
        /// </summary>
        private bool isGACChecked = false;
        private bool isDomChecked = false;

        /// <summary>
        /// Each gesture gets its own RoutedCommand bound on this window, so the shortcut works
        /// wherever focus is inside it. F1 and Alt+H open help, Alt+S saves, Alt+V validates, Alt+U
        /// completes, Alt+C scores and Alt+D deletes.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(cmd, this.AppHelp_Click));

                cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cmd, this.AppHelp_Click));

                cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cmd, new ExecutedRoutedEventHandler(this.SaveFormButton_Click)));

                cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cmd, new ExecutedRoutedEventHandler(this.ValidateButton_Click)));

                cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.U, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cmd, new ExecutedRoutedEventHandler(this.CompleteButton_Click)));

                cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cmd, new ExecutedRoutedEventHandler(this.ScoreButton_Click)));

                cmd = new RoutedCommand();
                cmd.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cmd, new ExecutedRoutedEventHandler(this.DeleteButton_Click)));
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

        }

        /// <summary>
        /// True while the constructor fills the controls, and cleared as soon as RefreshScreen
        /// returns.
        /// </summary>
        private bool initial = true;
        /// <summary>
        /// Field initialisers run before the constructor body, so this value is taken before
        /// HelpIndex is replaced with this form's entry; Window_Closed writes it back.
        /// </summary>
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        /// <summary>
        /// When isAdminClosed is true, the grid is disabled and no shortcuts are bound, so the form
        /// can be viewed but not edited or acted on.
        /// </summary>
        public EditTDP25Window(int administrationFormId, bool isAdminClosed)
        {
            try
            {
                this.InitializeComponent();

                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormTDP25);

                WindowStartupLocation = WindowStartupLocation.Manual;
                // Manual startup location is required for Top and Left to take effect. The window
                // opens 95 units below and 80 units right of the main window's top-left corner.
                Top = ((MainWindow)Application.Current.MainWindow).Top + 95;
                Left = ((MainWindow)Application.Current.MainWindow).Left + 80;

                AdministrationFormService service = new AdministrationFormService();
                AdministrationFormModel administrationForm = service.GetAdministrationForm(administrationFormId);
                // Stored so that isGACValid and ViewDataChanged can reload this same form by id.
                Application.Current.Properties["AdministrationFormID"] = administrationFormId;
                RefreshScreen(administrationForm);
                initial = false;
                if (isAdminClosed)
                {
                    // Disabling the grid disables every control inside it. Clearing Foreground
                    // returns the buttons to their style or default values instead of the colours
                    // RefreshScreen set.
                    FormGrid.IsEnabled = false;
                    SaveButton.ClearValue(ForegroundProperty);
                    ValidateButton.ClearValue(ForegroundProperty);
                    CompleteButton.ClearValue(ForegroundProperty);
                    ScoreButton.ClearValue(ForegroundProperty);
                    DeleteButton.ClearValue(ForegroundProperty);
                }
                else
                {
                    // Shortcuts are bound only for editable forms, so none of them fire on a
                    // closed administration.
                    this.SetHotKeys();
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);

            }

        }

        /// <summary>
        /// Fills the controls from the model, then sets which panels and buttons are usable based
        /// on the status. Date pickers are filled first because the age and the summary-statement
        /// check depend on them.
        /// </summary>
        private void RefreshScreen(AdministrationFormModel model)
        {
            try
            {
                // The combo box gets this form's name and selects it, and the FormID property
                // records the enum name TDP25.
                this.FormComboBox.Items.Add("Teacher 2 to 5");
                this.FormComboBox.SelectedValue = "Teacher 2 to 5";
                Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.TDP25.ToString();
                // Assessment Date
                DateControlHelper.SetupYearDateControlItems(ref this.AssessmentDateYear, false);
                this.AssessmentDateYear.Text = model.AssessmentDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref this.AssessmentDateMonth);
                this.AssessmentDateMonth.Text = model.AssessmentDate.ToString("MMMM");
                // The day list depends on the selected month, so the month is set before the days
                // are built and filled.
                DateControlHelper.SetupDayDateControlItems(ref this.AssessmentDateDays, this.AssessmentDateMonth.SelectedIndex);
                this.AssessmentDateDays.Text = model.AssessmentDate.Day.ToString();

                DateControlHelper.SetupYearDateControlItems(ref this.SummaryAssessmentDateYear, false);
                this.SummaryAssessmentDateYear.Text = model.SummaryAssessmentDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref this.SummaryAssessmentDateMonth);
                this.SummaryAssessmentDateMonth.Text = model.SummaryAssessmentDate.ToString("MMMM");
                DateControlHelper.SetupDayDateControlItems(ref this.SummaryAssessmentDateDays, this.SummaryAssessmentDateMonth.SelectedIndex);
                this.SummaryAssessmentDateDays.Text = model.SummaryAssessmentDate.Day.ToString();


                // Demographic
                TitleTextBox.Text = model.Title;
                TitleTextBox.Focus();
                // Must follow the date pickers, because the age is read from their selections.
                RefreshAge();
                this.GradeComboBox.Text = model.Grade;
                this.SchoolTextBox.Text = model.School;
                this.CityTextBox.Text = model.City;
                this.StateComboBox.Text = model.State;
                // A null value leaves the checkbox as it was instead of forcing a state.
                if (model.AnyDisablingConditions != null)
                {
                    this.AnyDisablingConditionsCheckBox.IsChecked = model.AnyDisablingConditions;
                }
                this.AnyDisablingConditionsDescriptionTextBox.Text = model.AnyDisablingConditionsDescription;

                // Raters
                this.FirstNameTextBox.Text = model.RaterFirstName;
                this.LastNameTextBox.Text = model.RaterLastName;
                if (model.NumberOfYearsAsTeacher != null)
                {
                    this.NumberOfYearsAsTeacherTextBox.Text = model.NumberOfYearsAsTeacher.ToString();
                }

                this.DurationAsChildsTeacherTextBox.Text = model.TeacherDurationToTheChild;
                this.RelationshipToTheIndividualComboBox.Text = model.RelationshipToClient;
                // The description box is enabled only for "Other service provider". The null check
                // covers relationship text that matches no item.
                this.RelationshipToTheIndividualDescriptionTextBox.IsEnabled = this.RelationshipToTheIndividualComboBox.SelectedItem != null && ((ComboBoxItem)this.RelationshipToTheIndividualComboBox.SelectedItem).Content.ToString() == "Other service provider";
                this.RelationshipToTheIndividualDescriptionTextBox.Text = model.RelationshipToClientDescription;

                //Raw Scores
                this.CommunicationRawScoreTextBox.Text = model.CommunicationRawScore.ToString();
                this.CommunicationNumberOfSkippedItemsTextBox.Text = model.CommunicationNumberOfSkippedItems.ToString();
                this.CommunicationNumberOfGuessedItemsTextBox.Text = model.CommunicationNumberOfGuessedItems.ToString();

                this.CommunityUseRawScoreTextBox.Text = model.CommunityUseRawScore.ToString();
                this.CommunityUseNumberOfSkippedItemsTextBox.Text = model.CommunityUseNumberOfSkippedItems.ToString();
                this.CommunityUseNumberOfGuessedItemsTextBox.Text = model.CommunityUseNumberOfGuessedItems.ToString();

                this.FunctionalAcademicsRawScoreTextBox.Text = model.FunctionalAcademicsRawScore.ToString();
                this.FunctionalAcademicsNumberOfSkippedItemsTextBox.Text = model.FunctionalAcademicsNumberOfSkippedItems.ToString();
                this.FunctionalAcademicsNumberOfGuessedItemsTextBox.Text = model.FunctionalAcademicsNumberOfGuessedItems.ToString();

                this.HomeLivingRawScoreTextBox.Text = model.HomeLivingRawScore.ToString();
                this.HomeLivingNumberOfSkippedItemsTextBox.Text = model.HomeLivingNumberOfSkippedItems.ToString();
                this.HomeLivingNumberOfGuessedItemsTextBox.Text = model.HomeLivingNumberOfGuessedItems.ToString();

                this.HealthAndSafetyRawScoreTextBox.Text = model.HealthAndSafetyRawScore.ToString();
                this.HealthAndSafetyNumberOfSkippedItemsTextBox.Text = model.HealthAndSafetyNumberOfSkippedItems.ToString();
                this.HealthAndSafetyNumberOfGuessedItemsTextBox.Text = model.HealthAndSafetyNumberOfGuessedItems.ToString();

                this.LeisureRawScoreTextBox.Text = model.LeisureRawScore.ToString();
                this.LeisureNumberOfSkippedItemsTextBox.Text = model.LeisureNumberOfSkippedItems.ToString();
                this.LeisureNumberOfGuessedItemsTextBox.Text = model.LeisureNumberOfGuessedItems.ToString();

                this.SelfCareRawScoreTextBox.Text = model.SelfCareRawScore.ToString();
                this.SelfCareNumberOfSkippedItemsTextBox.Text = model.SelfCareNumberOfSkippedItems.ToString();
                this.SelfCareNumberOfGuessedItemsTextBox.Text = model.SelfCareNumberOfGuessedItems.ToString();

                this.SelfDirectionRawScoreTextBox.Text = model.SelfDirectionRawScore.ToString();
                this.SelfDirectionNumberOfSkippedItemsTextBox.Text = model.SelfDirectionNumberOfSkippedItems.ToString();
                this.SelfDirectionNumberOfGuessedItemsTextBox.Text = model.SelfDirectionNumberOfGuessedItems.ToString();

                this.SocialRawScoreTextBox.Text = model.SocialRawScore.ToString();
                this.SocialNumberOfSkippedItemsTextBox.Text = model.SocialNumberOfSkippedItems.ToString();
                this.SocialNumberOfGuessedItemsTextBox.Text = model.SocialNumberOfGuessedItems.ToString();

                // The model's Motor fields feed the controls named WorkMotor.
                this.WorkMotorRawScoreTextBox.Text = model.MotorRawScore.ToString();
                this.WorkMotorNumberOfSkippedItemsTextBox.Text = model.MotorNumberOfSkippedItems.ToString();
                this.WorkMotorNumberOfGuessedItemsTextBox.Text = model.MotorNumberOfGuessedItems.ToString();
                
                //Significance
                if (model.ConfidenceInterval == 90 && model.ConfidenceInterval != null)
                {
                    this.ConfidenceInterval90.IsChecked = true;
                }
                else if(model.ConfidenceInterval == 95 && model.ConfidenceInterval != null)
                {
                    this.ConfidenceInterval95.IsChecked = true;
                }
                                
                //Comparison
                if (model.ComparisonGroup == "GAC Mean")
                {
                    this.ComparisonGroupGACMeanRadioButton.IsChecked = true;
                }
                else if (model.ComparisonGroup == "Domain Means")
                {
                    this.ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                }
                // Any stored comparison group enables the panel, even one that matches neither
                // button.
                if (model.ComparisonGroup != null)
                    this.ComparisonPanel.IsEnabled = true;
                isGACChecked = (bool)this.ComparisonGroupGACMeanRadioButton.IsChecked;
                isDomChecked = (bool)this.ComparisonGroupDomainMeansRadioButton.IsChecked;

                // Summary Statement
                this.ReasonForReferralTextBox.Text = model.ReasonForReferral;
                // Only these three stored names select a test and enable the FSIQ and summary-date
                // controls; any other value, including null, selects None.
                if (model.AdditionalSummary == "WPPSI-IV" || model.AdditionalSummary == "WISC-V" || model.AdditionalSummary == "WAIS-IV")
                {
                    if (model.AdditionalSummary == "WPPSI-IV")
                        this.SummaryStmtWPPSI4.IsChecked = true;
                    else if (model.AdditionalSummary == "WISC-V")
                        this.SummaryStmtWISC5.IsChecked = true;
                    else if (model.AdditionalSummary == "WAIS-IV")
                        this.SummaryStmtWAIS4.IsChecked = true;

                    // A null FSIQ shows as an empty box.
                    this.FSIQText.Text = model.FSIQ == null ? string.Empty : model.FSIQ.ToString();
                    this.SummaryStatementOptions.IsEnabled = true;
                    this.SummaryAssessmentDateDays.IsEnabled = true;
                    this.SummaryAssessmentDateYear.IsEnabled = true;
                }
                else
                {
                    this.SummaryStmtNone.IsChecked = true;
                }


                //Button Visibility
                string status = model.Status.ToString();
                AdministrationFormService afs = new AdministrationFormService();

                if (status == "ReviewRequired")
                {
                    this.ScoreButton.IsEnabled = true;
                    this.ScoreButton.Foreground = Brushes.White;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReviewRequired");
                }
                else if (status == "ReadyToScore")
                {
                    this.ScoreButton.IsEnabled = true;
                    this.ScoreButton.Foreground = Brushes.White;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReadyToScore");
                }
                else if (status == "Uncomplete")
                {
                    // Uncomplete reopens every input panel.
                    this.DemographicPanel.IsEnabled = true;
                    this.RaterPanel.IsEnabled = true;
                    this.RawScorePanel.IsEnabled = true;
                    this.SignificancePanel.IsEnabled = true;
                    this.ComparisonPanel.IsEnabled = true;
                    this.ReferralPanel.IsEnabled = true;
                    this.SummaryStatementPanel.IsEnabled = true;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "Uncomplete");
                }
                else if (status == "ReportCreated")
                {
                    // ReportCreated locks every input panel and turns the complete button into an
                    // Uncomplete action. It also hides the score button while leaving it enabled.
                    this.ValidateButton.IsEnabled = false;
                    this.ValidateButton.Foreground = Brushes.Gray;
                    this.CompleteButton.IsEnabled = true;
                    this.CompleteButton.Content = "_Uncomplete";
                    this.CompleteButton.Visibility = Visibility.Visible;
                    this.CompleteButton.Foreground = Brushes.White;
                    this.ScoreButton.IsEnabled = true;
                    this.ScoreButton.Foreground = Brushes.White;
                    this.ScoreButton.Visibility = Visibility.Hidden;
                    this.DemographicPanel.IsEnabled = false;
                    this.RaterPanel.IsEnabled = false;
                    this.RawScorePanel.IsEnabled = false;
                    this.SignificancePanel.IsEnabled = false;
                    this.ComparisonPanel.IsEnabled = false;
                    this.ReferralPanel.IsEnabled = false;
                    this.SummaryStatementPanel.IsEnabled = false;
                    afs.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReportCreated");
                }
                // With ReportCreated this passes (false, Hidden), so save is disabled and grey.
                // For other statuses the result follows the buttons' current state.
                SetSaveButton(this.ValidateButton.IsEnabled, this.ScoreButton.Visibility);
                // Runs once every control holds its loaded value.
                RequiredFieldsFilled(false);
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        protected void OnAdministrationFormUpdatedEvent()
        {
            try
            {
                // Closes the window once the form has been updated; failures go to the exception
                // helper.
                Close();
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }
        }

        /// <summary>
        /// Recomputes the age only when all three date parts have a selection past index 0.
        /// Otherwise the shown age and the date validity marking are left unchanged.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month is passed as its selected index, while year and day are passed as
                    // their selected item values.
                    string month = AssessmentDateMonth.SelectedIndex.ToString();
                    string year = AssessmentDateYear.SelectedValue.ToString();
                    string days = AssessmentDateDays.SelectedValue.ToString();

                    // The date is validated only if the age calculation succeeds, and the combined
                    // result decides whether the date parts are marked red.
                    bool isCheckAgeValidation = AgeCalculationHelper.RefreshAge(month, year, days, out ageYear, out ageMonth, false);
                    if (isCheckAgeValidation)
                    {
                        isCheckAgeValidation = AgeCalculationHelper.validateAgeDate(days, year, month, false);
                    }

                    // The age text is updated even when the date is invalid, from whatever the
                    // helper wrote to the out values.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);
                    SetAssessmentDateValidState(isCheckAgeValidation);

                    bool hasAgeChanged = false;
                    // The helper receives the four summary-statement radio buttons by reference so
                    // it can adjust them for the new age. If it reports a change, the None handler
                    // runs as if that button were clicked.
                    Dravitec.Helpers.FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth,
                        ref this.SummaryStmtNone, ref this.SummaryStmtWPPSI4, ref this.SummaryStmtWISC5, ref this.SummaryStmtWAIS4,
                        out hasAgeChanged);
                    if (hasAgeChanged)
                    {
                        SummaryStmtNone_Click(null, null);
                    }

                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

        }

        private void InvalidateAge()
        {
            try
            {
                // Shows a zero age without changing ageYear or ageMonth.
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception exc)
            {
                ExceptionHelper.LogAndThrowException(exc);
            }

        }

        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

    }
}
