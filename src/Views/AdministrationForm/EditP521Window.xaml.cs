/*
 * Loads one administration form by id into an edit window, fills every date, demographic, rater,
 * raw-score, significance, comparison and summary control from the model, and chooses which panels
 * and buttons are usable from the stored status. The constructor places the window relative to the
 * main window, fetches the model through AdministrationFormService, runs RefreshScreen, then
 * clears the initial flag. A closed administration gets a disabled grid and reset button colours;
 * an open one gets keyboard shortcuts instead. HelpIndex, AdministrationFormID and FormID are
 * written to Application.Current.Properties, which is shared across the application. RefreshScreen
 * also writes the status back through the service for four status values.
 */
namespace Dravitec.Views.AdministrationForm
{
    using System;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows;

    using Dravitec.Models;
    using Helpers;
    using Services;

    /// <summary>
    /// Interaction logic for EditP521Window.xaml
    /// </summary>
    public partial class EditP521Window : Window
    {
        #region Constants
        private const int COMM_MAX = 72;
        private const int COMMUSE_MAX = 69;
        private const int FA_MAX = 69;
        private const int HLSL_MAX = 75;
        private const int HEALTH_MAX = 60;
        private const int LEISURE_MAX = 60;
        private const int SELFCARE_MAX = 75;
        private const int SELFDIR_MAX = 75;
        private const int SOCIAL_MAX = 78;
        private const int WKMO_MAX = 63;
        /// <summary>
        /// The age bounds 5 and 21 match the "Parent 5 to 21" entry that RefreshScreen puts in the
        /// form combo box.
        /// </summary>
        private const int MIN_AGE = 5;
        private const int MAX_AGE = 21;

        private const String ACADEMICS_LBL = "Functional Academics";
        private const String WKMO_LBL = "Work";
        private const String HLSL_LBL = "Home Living";
        #endregion

        #region Members
        /// <summary>
        /// Starts true and is set to false only after the constructor's RefreshScreen call, so it
        /// is true for the whole initial fill of the controls.
        /// </summary>
        private bool initial = true;                
        private int ageYear;
        private int ageMonth;
        /// <summary>
        /// Snapshot of the two comparison-group radio buttons, taken near the end of RefreshScreen
        /// after the model has set them.
        /// </summary>
        private bool isGACChecked;
        private bool isDomChecked;

        /// <summary>
        /// This is a field initializer, so it runs before the constructor body stores the P521 help
        /// topic under HelpIndex.
        /// </summary>
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();
        #endregion
        #region Control Events
        // Keyboard Shortcuts
        private void SetHotKeys()
        {
            try
            {
                // Each gesture gets its own RoutedCommand and a CommandBinding on this window,
                // which routes the key press to the same handler as the matching button click.
                RoutedCommand appHelpCommand = new RoutedCommand();
                appHelpCommand.InputGestures.Add(new KeyGesture(Key.F1));
                CommandBindings.Add(new CommandBinding(appHelpCommand, AppHelp_Click));

                // The variable is reused for a second command, so F1 and Alt+H are two separate
                // commands that both run AppHelp_Click.
                appHelpCommand = new RoutedCommand();
                appHelpCommand.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(appHelpCommand, AppHelp_Click));

                RoutedCommand saveFormCommand = new RoutedCommand();
                saveFormCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(saveFormCommand, SaveFormButton_Click));

                RoutedCommand validateFormCommand = new RoutedCommand();
                validateFormCommand.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(validateFormCommand, ValidateButton_Click));

                // Alt+U matches the "_Uncomplete" caption that RefreshScreen gives this button,
                // because the underscore makes U its access key.
                RoutedCommand completeFormCommand = new RoutedCommand();
                completeFormCommand.InputGestures.Add(new KeyGesture(Key.U, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(completeFormCommand, CompleteButton_Click));

                RoutedCommand scoreFormCommand = new RoutedCommand();
                scoreFormCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(scoreFormCommand, ScoreButton_Click));

                RoutedCommand deleteFormCommand = new RoutedCommand();
                deleteFormCommand.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(deleteFormCommand, DeleteButton_Click));
            }
            catch (Exception ex)
            {
                // Any exception raised while registering the bindings is passed to
                // ExceptionHelper.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion


        /// <summary>
        /// When isAdminClosed is true, the window shows the form read-only. Otherwise it is
        /// editable and gets keyboard shortcuts.
        /// </summary>
        public EditP521Window(int administrationFormId, bool isAdminClosed)
        {          
            try
            {
                InitializeComponent();
                // Records the P521 add/edit help topic under the application-wide HelpIndex key.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormP521);
              
                // The cast throws if the main window is not a MainWindow, and the catch below
                // hands that to ExceptionHelper.
                MainWindow m = (MainWindow)Application.Current.MainWindow;
                // Manual startup makes WPF honour Top and Left. For example, a main window at Top
                // 50, Left 100 places this one at Top 145, Left 180.
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Top = (m.Top + 95);
                this.Left = (m.Left + 80);
                AdministrationFormService service = new AdministrationFormService();
                AdministrationFormModel model = service.GetAdministrationForm(administrationFormId);
                Application.Current.Properties["AdministrationFormID"] = administrationFormId;
                // Must follow InitializeComponent, because RefreshScreen writes to the named
                // controls that call creates.
                RefreshScreen(model);
                initial = false;


                // Disabling FormGrid disables every control inside it. ClearValue removes the
                // locally set foregrounds, such as the White that RefreshScreen gives Score and
                // Complete, so the buttons fall back to their style values. No shortcuts are bound
                // on this path.
                if (isAdminClosed==true)
                {
                    FormGrid.IsEnabled = false;
                    SaveButton.ClearValue(Button.ForegroundProperty);
                    ValidateButton.ClearValue(Button.ForegroundProperty);
                    CompleteButton.ClearValue(Button.ForegroundProperty);
                    ScoreButton.ClearValue(Button.ForegroundProperty);
                    DeleteButton.ClearValue(Button.ForegroundProperty);
                }
                else
                {
                    SetHotKeys(); // Set hotkeys using RoutedCommand and CommandBinding
                }
               

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        /// <summary>
        /// Runs once from the constructor. It copies the model into the controls and then sets
        /// panel and button states from the model's status.
        /// </summary>
        private void RefreshScreen(AdministrationFormModel model)
        {
            try
            {
                // Each call appends another item, so the combo box holds one entry per call.
                FormComboBox.Items.Add("Parent 5 to 21");
                FormComboBox.SelectedValue = "Parent 5 to 21";
                // An enum's ToString gives its member name, so FormID holds "P521".
                Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.P521.ToString();

                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                AssessmentDateYear.Text = model.AssessmentDate.Year.ToString();

                // The month text must be set before the day items are built, because the day setup
                // reads the month's SelectedIndex. "MMMM" gives the full month name in the current
                // culture, so a March date yields "March".
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = model.AssessmentDate.ToString("MMMM");

                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = model.AssessmentDate.Day.ToString();

                // Summary Assessment Date
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                // Enables only the summary day and year controls here; the summary month control's
                // enabled state is left as the XAML sets it.
                SummaryAssessmentDateDays.IsEnabled = true;
                SummaryAssessmentDateYear.IsEnabled = true;
                SummaryAssessmentDateYear.Text = model.SummaryAssessmentDate.Year.ToString();

                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = model.SummaryAssessmentDate.ToString("MMMM");

                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = model.SummaryAssessmentDate.Day.ToString();


                // Demographic Information
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                TitleTextBox.Text = model.Title;

                // Puts the cursor in the title box so editing starts at the first demographic
                // field.
                TitleTextBox.Focus();

                GradeComboBox.Text = model.Grade;

                SchoolTextBox.Text = model.School;

                CityTextBox.Text = model.City;

                StateComboBox.Text = model.State;

                EmploymentStatusComboBox.Text = model.EmploymentStatus;

                // A null value leaves the check box in its XAML default state instead of forcing
                // it unchecked.
                if (model.AnyDisablingConditions != null) AnyDisablingConditionsCheckBox.IsChecked = model.AnyDisablingConditions.Value;

                AnyDisablingConditionsDescriptionTextBox.Text = model.AnyDisablingConditionsDescription;

                FirstNameTextBox.Text = model.RaterFirstName;

                LastNameTextBox.Text = model.RaterLastName;

                RaterOccupationTextBox.Text = model.RaterOccupation;

                NumberOfSiblingsAtHomeComboBox.Text = model.NumberOfSiblingsAtHome;

                RelationshipToTheIndividualComboBox.Text = model.RelationshipToClient;

                // Depends on the Text set on the line above selecting a matching ComboBoxItem.
                // With no match, SelectedItem is null and the description box stays disabled.
                // Otherwise it is enabled only when the item's content is "Other".
                RelationshipToTheIndividualDescriptionTextBox.IsEnabled = RelationshipToTheIndividualComboBox.SelectedItem != null && ((ComboBoxItem)RelationshipToTheIndividualComboBox.SelectedItem).Content.ToString() == "Other";

                RelationshipToTheIndividualDescriptionTextBox.Text = model.RelationshipToClientDescription;

                // Each skill area fills three boxes from the model in the same pattern: raw score,
                // number of skipped items and number of guessed items.
                CommunicationRawScoreTextBox.Text = model.CommunicationRawScore.ToString();

                CommunicationNumberOfSkippedItemsTextBox.Text = model.CommunicationNumberOfSkippedItems.ToString();

                CommunicationNumberOfGuessedItemsTextBox.Text = model.CommunicationNumberOfGuessedItems.ToString();

                CommunityUseRawScoreTextBox.Text = model.CommunityUseRawScore.ToString();

                CommunityUseNumberOfSkippedItemsTextBox.Text = model.CommunityUseNumberOfSkippedItems.ToString();

                CommunityUseNumberOfGuessedItemsTextBox.Text = model.CommunityUseNumberOfGuessedItems.ToString();

                FunctionalAcademicsRawScoreTextBox.Text = model.FunctionalAcademicsRawScore.ToString();

                FunctionalAcademicsNumberOfSkippedItemsTextBox.Text = model.FunctionalAcademicsNumberOfSkippedItems.ToString();

                FunctionalAcademicsNumberOfGuessedItemsTextBox.Text = model.FunctionalAcademicsNumberOfGuessedItems.ToString();

                HomeLivingRawScoreTextBox.Text = model.HomeLivingRawScore.ToString();

                HomeLivingNumberOfSkippedItemsTextBox.Text = model.HomeLivingNumberOfSkippedItems.ToString();

                HomeLivingNumberOfGuessedItemsTextBox.Text = model.HomeLivingNumberOfGuessedItems.ToString();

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

               
                // Only these two employment values enable the work-motor boxes and blank the raw
                // score first. Any other value leaves their enabled state as the XAML sets it,
                // although they are still filled below.
                if (model.EmploymentStatus == "Part-time job" || model.EmploymentStatus == "Full-time job")
                {
                 
                    this.WorkMotorRawScoreTextBox.Text = string.Empty;
                    this.WorkMotorRawScoreTextBox.IsEnabled = true;
                    this.WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    this.WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                  
                }

                // A null raw score leaves the box blank. The skipped and guessed counts below are
                // written whatever the employment status.
                if (model.MotorRawScore != null)
                {
                    WorkMotorRawScoreTextBox.Text = model.MotorRawScore.ToString();
                }
                               

                WorkMotorNumberOfSkippedItemsTextBox.Text = model.MotorNumberOfSkippedItems.ToString();

                WorkMotorNumberOfGuessedItemsTextBox.Text = model.MotorNumberOfGuessedItems.ToString();

                RefreshAge();

                // Only an exact 90.00 or 95.00 checks a radio button. Any other value, or null,
                // leaves both unchecked.
                if (model.ConfidenceInterval == 90.00m && model.ConfidenceInterval != null)
                {
                    ConfidenceInterval90.IsChecked = true;
                }
                else if (model.ConfidenceInterval == 95.00m && model.ConfidenceInterval != null)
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
                // Any non-null comparison group enables the panel, including a value that matched
                // neither radio button above.
                if (model.ComparisonGroup != null)
                {
                    ComparisonPanel.IsEnabled = true;
                }
                // Reads .Value, which throws if IsChecked is null. A RadioButton defaults to
                // false, not null.
                isGACChecked = ComparisonGroupGACMeanRadioButton.IsChecked.Value;
                isDomChecked = ComparisonGroupDomainMeansRadioButton.IsChecked.Value;

                ReasonForReferralTextBox.Text = model.ReasonForReferral;

                // Only these three tests check a summary radio button, fill FSIQ (blank when it
                // has no value) and enable the options and the summary date controls. Any other
                // value, null included, checks None and leaves FSIQ untouched.
                if (model.AdditionalSummary == "WPPSI-IV" || model.AdditionalSummary == "WISC-V" || model.AdditionalSummary == "WAIS-IV")
                {
                    if (model.AdditionalSummary == "WPPSI-IV")
                    {
                        this.SummaryStmtWPPSI4.IsChecked = true;
                    }
                    else if (model.AdditionalSummary == "WISC-V")
                    {
                        this.SummaryStmtWISC5.IsChecked = true;
                    }
                    else if (model.AdditionalSummary == "WAIS-IV")
                    {
                        this.SummaryStmtWAIS4.IsChecked = true;
                    }
               
                    FSIQText.Text = ( !model.FSIQ.HasValue )? "" : model.FSIQ.ToString();
                    SummaryStatementOptions.IsEnabled = true;
                    SummaryAssessmentDateDays.IsEnabled = true;
                    SummaryAssessmentDateYear.IsEnabled = true;
                }
                else
                {
                    SummaryStmtNone.IsChecked = true;

                }

                // The status is compared by its string name.
                string status = model.Status.ToString();

                AdministrationFormService services = new AdministrationFormService();

                // For each of the four recognized statuses, the status just read is written back
                // unchanged through the service. Any other status skips both the write and the
                // button and panel changes.
                if (status == "ReviewRequired")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;

                    services.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReviewRequired");
                }
                else if (status == "ReadyToScore")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;

                    services.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReadyToScore");
                }
                else if (status == "Uncomplete")
                {
                    // Uncomplete enables all seven input panels, so every section can be edited.
                    DemographicPanel.IsEnabled = true;
                    RaterPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;

                    services.UpdateAdministrationFormStatus(model.AdministrationFormID, "Uncomplete");
                }
                else if (status == "ReportCreated")
                {
                    // ReportCreated locks all seven panels and disables Validate. Complete becomes
                    // an "_Uncomplete" button, and Score is enabled but collapsed, so it is
                    // hidden.
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
                    CompleteButton.IsEnabled = true;
                    CompleteButton.Content = "_Uncomplete";
                    CompleteButton.Visibility = Visibility.Visible;
                    CompleteButton.Foreground = Brushes.White;
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    ScoreButton.Visibility = Visibility.Collapsed;
                    DemographicPanel.IsEnabled = false;
                    RaterPanel.IsEnabled = false;
                    RawScorePanel.IsEnabled = false;
                    SignificancePanel.IsEnabled = false;
                    ComparisonPanel.IsEnabled = false;
                    ReferralPanel.IsEnabled = false;
                    SummaryStatementPanel.IsEnabled = false;

                    services.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReportCreated");
                }
                // Runs after the status branches, so it receives their final Validate and Score
                // states. After ReportCreated, for example, it gets false and Collapsed.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);
                // Called last, after every control has been filled from the model.
                RequiredFieldsFilled(false);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region EventPublisher
        #region OnFormUpdatedEvent
        /// <summary>
        /// Its only effect is closing the window; any exception from Close goes to ExceptionHelper.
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
        #endregion 
        #endregion
    }
}
