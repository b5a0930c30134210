/*
 * Loads one administration form record by its id and presents it for editing in a WPF window, then
 * sets which panels and buttons can be used from the record's status. The constructor positions
 * the window beside the main window, fetches the model through AdministrationFormService, records
 * the form id in Application.Current.Properties, and calls RefreshScreen to fill every control.
 * Only after that does it clear the initial flag, then either locks the whole grid for a closed
 * administration or registers keyboard shortcuts. RefreshScreen also writes "FormID" into the
 * shared application properties and sends the matched status name back to the service. Every
 * method hands any exception to ExceptionHelper.LogAndThrowException.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using Dravitec.Models;
using Dravitec.Services;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Dravitec.Helpers;
using static Dravitec.Helpers.ConstantsHelper;

namespace Dravitec.Views.AdministrationForm
{
    public partial class EditAdultOWindow : Window
    {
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

        private int ageYear, ageMonth;

        /// <summary>
        /// Stays true while the constructor fills the controls from the record and becomes false
        /// right after RefreshScreen returns, so it marks the population phase rather than user
        /// editing.
        /// </summary>
        private bool initial = true;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures what
        /// GetCurrHelpIndex returns before the constructor overwrites the "HelpIndex" property with
        /// this form's value.
        /// </summary>
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        /// <summary>
        /// Snapshot of the two comparison-group radio buttons, taken once RefreshScreen has applied
        /// the stored ComparisonGroup.
        /// </summary>
        private bool isGACChecked, isDomChecked;

        /// <summary>
        /// Builds the window for the form with the given id; when isAdminClosed is true the form is
        /// shown read-only and no hot keys are bound.
        /// </summary>
        public EditAdultOWindow(int administrationFormId, bool isAdminClosed)
        {
            try
            {
                InitializeComponent();
                // Set Application Properties to Help Index 
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(HelpIndex.AddEditFormAdultO);
                // The cast requires the application's main window to be a MainWindow; any other
                // type throws, and the exception goes to the catch block below.
                MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
                // Manual startup placement is needed for Top and Left to take effect; the window
                // opens 80 units right of and 95 units below the main window's corner, so a main
                // window at Left 100, Top 50 puts this one at Left 180, Top 145.
                WindowStartupLocation = WindowStartupLocation.Manual;
                Top = mainWindow.Top + 95;
                Left = mainWindow.Left + 80;

                AdministrationFormService service = new AdministrationFormService();
                AdministrationFormModel model = service.GetAdministrationForm(administrationFormId);

                // Shared through application properties so other code in the application can find
                // which form is being edited without a reference to this window.
                Application.Current.Properties["AdministrationFormID"] = administrationFormId;

                // The initial flag is still true during this call and is cleared only afterwards,
                // so anything reacting to control changes while the record is loaded sees the
                // population phase.
                RefreshScreen(model);
                initial = false;
                // For a closed administration the entire FormGrid is disabled instead of
                // individual panels.
                if (isAdminClosed)
                {
                    FormGrid.IsEnabled = false;
                    // ClearValue removes locally set foregrounds, including the White that
                    // RefreshScreen may have assigned, so each button falls back to its style or
                    // inherited colour.
                    SaveButton.ClearValue(Control.ForegroundProperty);
                    ValidateButton.ClearValue(Control.ForegroundProperty);
                    CompleteButton.ClearValue(Control.ForegroundProperty);
                    ScoreButton.ClearValue(Control.ForegroundProperty);
                    DeleteButton.ClearValue(Control.ForegroundProperty);
                }
                else
                {
                    // Shortcuts are registered only for an open administration, so a closed one
                    // gets no keyboard route to the save, validate, complete, score or delete
                    // handlers.
                    SetHotKeys();
                }
            }
            catch (Exception ex)
            { ExceptionHelper.LogAndThrowException(ex); }
        }

        /// <summary>
        /// Binds window-level shortcuts by creating a separate RoutedCommand per gesture and adding
        /// a CommandBinding that routes it to the matching click handler; F1 and Alt+H both open
        /// help.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.F1));
                CommandBindings.Add(new CommandBinding(hlpCmd, AppHelp_Click));

                // Reassigning the variable creates a fresh command each time, so every gesture is
                // bound independently; the earlier commands stay alive through their bindings.
                hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(hlpCmd, AppHelp_Click));

                hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(hlpCmd, SaveFormButton_Click));

                hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(hlpCmd, ValidateButton_Click));

                hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.U, ModifierKeys.Alt));
                // Alt+U matches the "_Uncomplete" access key that RefreshScreen gives the Complete
                // button when a report has been created.
                CommandBindings.Add(new CommandBinding(hlpCmd, CompleteButton_Click));

                hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(hlpCmd, ScoreButton_Click));

                hlpCmd = new RoutedCommand();
                hlpCmd.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(hlpCmd, DeleteButton_Click));
            }
            catch (Exception ex)
            { ExceptionHelper.LogAndThrowException(ex); }
        }

        // Set all controls to the associated field in the model record
        private void RefreshScreen(AdministrationFormModel model)
        {
            try
            {
                // FormID is stored as the enum member name "AdultO" for other code that reads the
                // application properties.
                FormComboBox.Items.Add("Adult O");
                FormComboBox.SelectedValue = "Adult Other";                                
                Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.AdultO.ToString();

                // For a part-time or full-time job the work/motor fields are enabled and the raw
                // score is cleared first; a later step refills it only when MotorRawScore is not
                // null, so a full-time record with no motor score shows an empty box. Other
                // statuses leave these fields in their XAML state.
                if (model.EmploymentStatus == "Part-time job" || model.EmploymentStatus == "Full-time job")
                {
                    WorkMotorRawScoreTextBox.Text = string.Empty;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                // The free-text description is editable only when the employment status is exactly
                // "Other".
                if (model.EmploymentStatus == "Other")
                {
                    EmploymentStatusDescribeTextBox.IsEnabled = true;
                }
                else
                {
                    EmploymentStatusDescribeTextBox.IsEnabled = false;
                }

                // Each date is three combo boxes; the day list is built from the month's
                // SelectedIndex, so the month text must be set before the day setup runs. The
                // month name comes from the current culture's "MMMM" format and has to match the
                // month items to be selected.
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                AssessmentDateYear.Text = model.AssessmentDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = model.AssessmentDate.ToString("MMMM");
                DateControlHelper.SetupDayDateControlItems(
                    ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = model.AssessmentDate.Day.ToString();
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                SummaryAssessmentDateYear.Text = model.SummaryAssessmentDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = model.SummaryAssessmentDate.ToString("MMMM");
                DateControlHelper.SetupDayDateControlItems(
                    ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = model.SummaryAssessmentDate.Day.ToString();

                TitleTextBox.Text = model.Title;
                // Focus goes to the title box when the window opens.
                TitleTextBox.Focus();

                EducationInYearsTextBox.Text = model.EducationInYears.ToString();
                OccupationTextBox.Text = model.Occupation;
                EmploymentStatusComboBox.Text = model.EmploymentStatus;
                EmploymentStatusDescribeTextBox.Text = model.EmploymentStatusDescription;
                // The checkbox is set only when a value is stored; a null leaves it at its XAML
                // default.
                if (model.AnyDisablingConditions != null)
                    AnyDisablingConditionsCheckBox.IsChecked = model.AnyDisablingConditions.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = model.AnyDisablingConditionsDescription;

                FirstNameTextBox.Text = model.RaterFirstName;
                LastNameTextBox.Text = model.RaterLastName;
                RaterAgeTextBox.Text = model.RaterAge.ToString();
                RaterOccupationTextBox.Text = model.RaterOccupation;
                RelationshipToTheIndividualComboBox.Text = model.RelationshipToClient;

                // The ?. chain yields null when nothing is selected, and null never equals
                // "Other", so the description box is then disabled; it is enabled only when the
                // selected item's content is "Other".
                RelationshipToTheIndividualDescriptionTextBox.IsEnabled =
                  ((ComboBoxItem)RelationshipToTheIndividualComboBox.SelectedItem)
                  ?.Content?.ToString() == "Other";

                RelationshipToTheIndividualDescriptionTextBox.Text = model.RelationshipToClientDescription;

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
                // A null motor score leaves the box as the employment-status step left it, empty
                // when cleared there.
                if (model.MotorRawScore != null)
                    WorkMotorRawScoreTextBox.Text = model.MotorRawScore.ToString();
                WorkMotorNumberOfSkippedItemsTextBox.Text = model.MotorNumberOfSkippedItems.ToString();
                WorkMotorNumberOfGuessedItemsTextBox.Text = model.MotorNumberOfGuessedItems.ToString();

                RefreshAge();

                // Only 90 or 95 checks a confidence-interval button; any other value, including
                // null, leaves both buttons unchanged.
                if (model.ConfidenceInterval == 90 && model.ConfidenceInterval != null)
                { ConfidenceInterval90.IsChecked = true; }
                else if (model.ConfidenceInterval == 95 && model.ConfidenceInterval != null)
                { ConfidenceInterval95.IsChecked = true; }

                if (model.ComparisonGroup == "GAC Mean")
                {
                    ComparisonGroupGACMeanRadioButton.IsChecked = true;
                }
                else if (model.ComparisonGroup == "Domain Means")
                {
                    ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                }

                // The comparison panel is enabled for any stored group, even a value that matched
                // neither radio button above.
                if (model.ComparisonGroup != null)
                {
                    ComparisonPanel.IsEnabled = true;
                }

                // IsChecked is a nullable bool; .Value reads the state the lines above produced.
                isGACChecked = ComparisonGroupGACMeanRadioButton.IsChecked.Value;
                isDomChecked = ComparisonGroupDomainMeansRadioButton.IsChecked.Value;

                ReasonForReferralTextBox.Text = model.ReasonForReferral;

                // The summary options, FSIQ and summary date controls are turned on only for the
                // three listed values; anything else, including null, selects the None option
                // instead.
                if (model.AdditionalSummary == "WPPSI-IV" ||
                    model.AdditionalSummary == "WISC-V" ||
                    model.AdditionalSummary == "WAIS-IV")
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

                    // A null FSIQ is shown as an empty box rather than a number.
                    FSIQText.Text = model.FSIQ == null ? string.Empty : model.FSIQ.ToString();
                    SummaryStatementOptions.IsEnabled = true;
                    SummaryAssessmentDateDays.IsEnabled = true;
                    SummaryAssessmentDateYear.IsEnabled = true;
                }
                else
                {
                    SummaryStmtNone.IsChecked = true;
                }

                // The status is compared by its string name; a status outside these four branches
                // changes no controls and makes no service call.
                var status = model.Status.ToString();
                var service = new AdministrationFormService();
                // Each branch passes back to the service the same status name it just matched.
                if (status == "ReviewRequired")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReviewRequired");
                }
                else if (status == "ReadyToScore")
                {
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReadyToScore");
                }
                else if (status == "Uncomplete")
                {
                    // An uncompleted form reopens every section panel for editing.
                    DemographicPanel.IsEnabled = true;
                    RaterPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "Uncomplete");
                }
                else if (status == "ReportCreated")
                {
                    // Once a report exists, all section panels are locked, validation is disabled
                    // and greyed, Score is collapsed, and the Complete button becomes
                    // "_Uncomplete" so the form can be reopened.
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
                    service.UpdateAdministrationFormStatus(model.AdministrationFormID, "ReportCreated");
                }

                // Must run after the status branches, because it receives the validate button's
                // enabled state and the score button's visibility as those branches left them.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);
                RequiredFieldsFilled(false);
            }
            catch (Exception ex)
            { ExceptionHelper.LogAndThrowException(ex); }
        }

        /// <summary>
        /// Closes this window when invoked; an exception raised by Close goes through the same
        /// log-and-rethrow helper as the other methods.
        /// </summary>
        protected void OnAdministrationFormUpdatedEvent()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            { ExceptionHelper.LogAndThrowException(ex); }
        }
    }
}
