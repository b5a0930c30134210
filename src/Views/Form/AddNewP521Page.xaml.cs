using System;
using System.Windows;
using System.Windows.Controls;
using Dravitec.Models;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Services;
using Dravitec.Helpers;


namespace Dravitec.Views.Form
{
    /// <summary>
    /// Interaction logic for AddNewP521Page.xaml
    /// </summary>
    public partial class AddNewP521Page : Page
    {
        #region Class Constants

        /// <summary>
        /// Upper bounds handed to IsRangeValid for each section's three boxes: COMM_MAX serves the
        /// Communication raw, skipped and guessed boxes, COMMUSE_MAX the Community Use ones, and so
        /// on down to WKMO_MAX for Work Motor. Changing one value moves the bound for all three
        /// boxes of that section at once, and the lower bound passed is always 0.
        /// </summary>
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
        /// Whole-year bounds checked only by IsSaveFormValid. Months are ignored, so 21 years 11
        /// months passes, while 22 years 0 months or 4 years 11 months fails.
        /// </summary>
        private const int MIN_AGE = 5;
        private const int MAX_AGE = 21;
        /// <summary>
        /// Section names passed to IsRangeValid by three of the raw-score handlers; the other
        /// raw-score handlers pass their names as literals, and the skipped and guessed handlers
        /// all pass "none".
        /// </summary>
        private const String ACADEMICS_LBL = "Functional Academics";
        private const String WKMO_LBL = "Work";
        private const String HLSL_LBL = "Home Living";
        #endregion

        /// <summary>
        /// Age in whole years and leftover months, written through out parameters by
        /// AgeCalculationHelper.RefreshAge in RefreshAge, RequiredFieldsFilled and IsSaveFormValid.
        /// Whichever of those ran last owns the pair. IsSaveFormValid's summary-date check replaces
        /// it with the age derived from the summary date, and it stays that way until the main date
        /// is recalculated.
        /// </summary>
        private int ageYear;
        private int ageMonth;

        /// <summary>
        /// Raised through OnAdministrationFormCreatedEvent after InsertAdministrationForm returns,
        /// so subscribers only hear about forms that reached the service.
        /// </summary>
        public event EventHandler AdministrationFormCreatedEvent;

        /// <summary>
        /// Registers three keyboard gestures on this page: F1 and Alt+H both run AppHelp_Click, and
        /// Alt+S runs SaveFormButton_Click. Each gesture gets its own RoutedCommand and
        /// CommandBinding, so removing one leaves the others working.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand routedCommand = new RoutedCommand();
                routedCommand.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(routedCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));
                routedCommand = new RoutedCommand();
                routedCommand.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(routedCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));
                routedCommand = new RoutedCommand();
                routedCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                // For Alt+S the handler's sender is this page, not the Save button, so
                // SaveFormButton_Click treats it as a non-button save and shows IsSaveFormValid's
                // messages only when FormCloseClick is set.
                this.CommandBindings.Add(new CommandBinding(routedCommand, new ExecutedRoutedEventHandler(SaveFormButton_Click)));
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndThrowException(exception);
            }
        }

        #region Constructor
        public AddNewP521Page()
        {
            try
            {
                InitializeComponent();
                // Stores this page's help topic under the application-wide HelpIndex key; any page
                // constructed later overwrites the same key.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormP521);
                SetHotKeys();
                // The year list is built and then set to today's year by its text, so the combo
                // box selects the matching entry.
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                DateTime assessDate = DateTime.Today;
                AssessmentDateYear.Text = assessDate.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = assessDate.ToString("MMMM");
                // The day list is sized from the month's SelectedIndex, which is why the month
                // text is assigned on the line before; building the days first would size them for
                // whatever month had been selected before.
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = assessDate.Day.ToString();
                // The date starts complete, so day and year are opened here directly; later edits
                // leave their enabled state to EnableAssessmentDateFields.
                AssessmentDateDays.IsEnabled = true;
                AssessmentDateYear.IsEnabled = true;
                // The summary statement date starts as a copy of the main date, taken from the
                // main boxes' text, with its own day list built after its month is set, for the
                // same reason as above.
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                SummaryAssessmentDateYear.Text = AssessmentDateYear.Text;
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = AssessmentDateMonth.Text;
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = AssessmentDateDays.Text;
                SummaryAssessmentDateDays.IsEnabled = true;
                SummaryAssessmentDateYear.IsEnabled = true;
                TitleTextBox.Focus();
                // Removes any local border brush from the first-name box, so it shows its style
                // default until validation paints it red.
                FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                // Runs last, once all three date boxes hold values, so the age label, the
                // employment state and the summary test options match today's date from the start.
                RefreshAge();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndThrowException(exception);
            }
        }

        /// <summary>
        /// Raises AdministrationFormCreatedEvent with empty EventArgs. The null check makes this a
        /// no-op when nothing has subscribed.
        /// </summary>
        protected void OnAdministrationFormCreatedEvent()
        {
            try
            {
                if (AdministrationFormCreatedEvent != null)
                {
                    AdministrationFormCreatedEvent(this, new EventArgs());
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndThrowException(exception);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Recomputes the age from the main assessment date and updates everything that depends on
        /// it. It does nothing unless month, year and day are all past index 0, the position this
        /// page treats as not chosen. The month is passed as its index (index 3 for the third
        /// month), while year and day come from SelectedValue.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                if ((AssessmentDateMonth.SelectedIndex> 0) && (AssessmentDateYear.SelectedIndex > 0) && (AssessmentDateDays.SelectedIndex > 0))
                {
                    string calc_mm = AssessmentDateMonth.SelectedIndex.ToString();
                    string calc_yy = AssessmentDateYear.SelectedValue.ToString();
                    string calc_dd = AssessmentDateDays.SelectedValue.ToString();
                    // Two checks must both pass: RefreshAge fills ageYear and ageMonth and reports
                    // whether the date is accepted, and validateAgeDate runs only if it was. The
                    // age text is shown even when the date fails, using whatever values the out
                    // parameters received.
                    bool AssessDateValid = AgeCalculationHelper.RefreshAge(calc_mm, calc_yy, calc_dd, out ageYear,
                                out ageMonth, false);
                    if (AssessDateValid)
                        AssessDateValid =  AgeCalculationHelper.validateAgeDate(calc_dd, calc_yy, calc_mm, false);
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);
                    SetAssessmentDateValidState(AssessDateValid);
                    //Checks for employment status.  Disables when client is not old enough to hold a job.
                    if (ageYear >= 17)
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                    }
                    else
                    {
                        // Below 17 years the employment combo is reset to its first entry, and the
                        // Work Motor boxes are disabled and emptied. The raw score shows N/A, so
                        // CreateModelFromView's TryParse leaves the motor score unset. At 17 or
                        // over only the combo is re-enabled; the Work Motor boxes wait for
                        // EmploymentStatusComboBox_LostFocus.
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        WorkMotorRawScoreTextBox.IsEnabled = false;
                        WorkMotorRawScoreTextBox.Text = "N/A";
                        WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                        WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                    }

                    // Determine if Summary Statement test options are valid for the given Client age. If not, default to 'None'
                    bool testNoneChecked = false;
                    // The helper takes the four summary radio buttons by ref and reports through
                    // testNoneChecked whether it chose None. SummaryStmtNone_Click is then called
                    // by hand with null sender and args, which it never reads, to close the
                    // options panel and clear FSIQ.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone,
                        ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out testNoneChecked);
                    if (testNoneChecked)
                        SummaryStmtNone_Click(null, null);
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndThrowException(exception);
            }
        }

        /// <summary>
        /// Resets only the displayed age. ageYear and ageMonth keep their last values until one of
        /// the age calculations runs again.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndThrowException(exception);
            }
        }
        /// <summary>
        /// Copies every input into a new AdministrationFormModel for insertion. Any exception
        /// inside, such as year text that does not parse or a month index of 0 reaching the
        /// DateTime constructor, is logged and makes the result null, so callers must test for null
        /// before using it.
        /// </summary>
        public AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel model = null;
            try
            {
                model = new AdministrationFormModel();
                // AdministrationID and FormID come from the application property bag, not from
                // this page. Convert.ToInt32 turns a missing ID into 0, but a missing FormID makes
                // ToString throw, and the whole model becomes null.
                model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                model.FormID = Application.Current.Properties["FormID"].ToString();
                model.Title = TitleTextBox.Text;
                // The month argument is the combo's SelectedIndex, so list position doubles as
                // month number. Year text 2024, index 2 and day text 29 give 29 February 2024.
                // Index 0, or a day past the end of the month, makes DateTime throw.
                model.AssessmentDate =new DateTime(Convert.ToInt32(AssessmentDateYear.Text),
                                                    AssessmentDateMonth.SelectedIndex,Convert.ToInt32(AssessmentDateDays.Text));
                // Combo boxes are read through Text, so the model stores the displayed entry, not
                // its position.
                model.Grade = GradeComboBox.Text;
                model.School = SchoolTextBox.Text;
                model.City = CityTextBox.Text;
                model.State = StateComboBox.Text;
                model.EmploymentStatus = EmploymentStatusComboBox.Text;
                // IsChecked is a nullable bool and is stored as it is, including a null state.
                model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                model.AnyDisablingConditionsDescription = AnyDisablingConditionsDescriptionTextBox.Text;
                model.RaterFirstName = FirstNameTextBox.Text;
                model.RaterLastName = LastNameTextBox.Text;
                model.RaterOccupation = RaterOccupationTextBox.Text;
                model.NumberOfSiblingsAtHome = NumberOfSiblingsAtHomeComboBox.Text;
                model.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                model.RelationshipToClientDescription = RelationshipToTheIndividualDescriptionTextBox.Text;

                // Each count is copied only when its text parses. Blank boxes and the N/A
                // placeholder leave that model property at its default. num is overwritten by
                // every TryParse, including failed ones, so it is only read inside a branch where
                // the parse succeeded.
                int num;
                if (Int32.TryParse(CommunicationRawScoreTextBox.Text, out num))
                    model.CommunicationRawScore = num;
                if (Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out num))
                    model.CommunicationNumberOfSkippedItems = num;
                if (Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out num))
                    model.CommunicationNumberOfGuessedItems = num;
                if (Int32.TryParse(CommunityUseRawScoreTextBox.Text, out num))
                    model.CommunityUseRawScore = num;
                if (Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out num))
                    model.CommunityUseNumberOfSkippedItems = num;
                if (Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out num))
                    model.CommunityUseNumberOfGuessedItems = num;
                if (Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out num))
                    model.FunctionalAcademicsRawScore = num;
                if (Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out num))
                    model.FunctionalAcademicsNumberOfSkippedItems = num;
                if (Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out num))
                    model.FunctionalAcademicsNumberOfGuessedItems = num;
                if (Int32.TryParse(HomeLivingRawScoreTextBox.Text, out num))
                    model.HomeLivingRawScore = num;
                if (Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out num))
                    model.HomeLivingNumberOfSkippedItems = num;
                if (Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out num))
                    model.HomeLivingNumberOfGuessedItems = num;
                if (Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out num))
                    model.HealthAndSafetyRawScore = num;
                if (Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out num))
                    model.HealthAndSafetyNumberOfSkippedItems = num;
                if (Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out num))
                    model.HealthAndSafetyNumberOfGuessedItems = num;
                if (Int32.TryParse(LeisureRawScoreTextBox.Text, out num))
                    model.LeisureRawScore = num;
                if (Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out num))
                    model.LeisureNumberOfSkippedItems = num;
                if (Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out num))
                    model.LeisureNumberOfGuessedItems = num;
                if (Int32.TryParse(SelfCareRawScoreTextBox.Text, out num))
                    model.SelfCareRawScore = num;
                if (Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out num))
                    model.SelfCareNumberOfSkippedItems = num;
                if (Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out num))
                    model.SelfCareNumberOfGuessedItems = num;
                if (Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out num))
                    model.SelfDirectionRawScore = num;
                if (Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out num))
                    model.SelfDirectionNumberOfSkippedItems = num;
                if (Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out num))
                    model.SelfDirectionNumberOfGuessedItems = num;
                if (Int32.TryParse(SocialRawScoreTextBox.Text, out num))
                    model.SocialRawScore = num;
                if (Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out num))
                    model.SocialNumberOfSkippedItems = num;
                if (Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out num))
                    model.SocialNumberOfGuessedItems = num;
                // The Work Motor boxes feed the model's Motor properties; while they hold N/A or
                // are empty, those properties are left unset.
                if (Int32.TryParse(WorkMotorRawScoreTextBox.Text, out num))
                    model.MotorRawScore = num;
                if (Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out num))
                    model.MotorNumberOfSkippedItems = num;
                if (Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out num))
                    model.MotorNumberOfGuessedItems = num;


                // Only the two checked states are mapped. If neither radio button is checked,
                // ConfidenceInterval keeps its default.
                if (ConfidenceInterval90.IsChecked == true)
                      model.ConfidenceInterval = 90;
                else if (ConfidenceInterval95.IsChecked == true)
                      model.ConfidenceInterval = 95;

                // The comparison group is stored from the checked radio button's Tag, not its
                // caption. A button whose Tag is null would throw on ToString and null the whole
                // model.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                    model.ComparisonGroup = (ComparisonGroupGACMeanRadioButton.Tag).ToString();
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                    model.ComparisonGroup = (ComparisonGroupDomainMeansRadioButton.Tag).ToString();

                model.ReasonForReferral = ReasonForReferralTextBox.Text;
                // Built the same way as AssessmentDate even when the summary statement is None, so
                // a bad summary date triple still makes the model null.
                model.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text),
                                    SummaryAssessmentDateMonth.SelectedIndex,Convert.ToInt32(SummaryAssessmentDateDays.Text));
                // The outer test passes unless all three test buttons are exactly false. Inside,
                // WPPSI4 is tried before WISC5 and WISC5 before WAIS4. FSIQ is read only on this
                // path, so choosing None leaves it unset even if text remains in the box.
                if (!(SummaryStmtWPPSI4.IsChecked == false && SummaryStmtWISC5.IsChecked == false && SummaryStmtWAIS4.IsChecked == false))
                {
                    if (SummaryStmtWPPSI4.IsChecked == true)
                        model.AdditionalSummary = "WPPSI-IV";
                    else if (SummaryStmtWISC5.IsChecked == true)
                        model.AdditionalSummary = "WISC-V";
                    else if (SummaryStmtWAIS4.IsChecked == true)
                        model.AdditionalSummary = "WAIS-IV";
                    
                    if (Int32.TryParse(FSIQText.Text, out num) == true)
                        model.FSIQ = num;
                }
                else
                {
                    model.AdditionalSummary = "None";
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here; the null return is how the failure reaches
                // SaveFormButton_Click.
                ExceptionHelper.LogException(ex.Message);
                model = null;
            }
            return model;
        }

        /// <summary>
        /// SaveFormButton_Click - save the form first before printing or closing
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        public void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is set before any work and restored after the catch, so it comes
            // back even when saving fails.
            Cursor savecursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                // FormCloseClick is an application-wide flag, and a missing entry counts as false.
                // It is reset to false at the end of every run of this handler, whatever the
                // outcome.
                bool formCloseClicked = (Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]));
                // Only a Button named SaveButton counts as a save click. A null sender fails on
                // GetType and lands in the catch with the retry message.
                bool clickIsSave = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";
                // Order matters: when RequiredFieldsFilled fails, only the general required-fields
                // message is shown and IsSaveFormValid never runs. IsSaveFormValid shows its
                // detailed message only for a Save-button click or a pending close.
                bool requiredFieldsFilled = RequiredFieldsFilled();
                if (requiredFieldsFilled)
                {
                    if (IsSaveFormValid(formCloseClicked || clickIsSave))
                    {
                        // A null model means CreateModelFromView has already logged a failure.
                        // Throwing sends control to the catch, so the user still sees the retry
                        // message.
                        AdministrationFormModel model = CreateModelFromView();
                        if (model == null)
                        {
                            throw new Exception();
                        }
                        // A new service instance is created for each save; exceptions from
                        // InsertAdministrationForm go to the same catch, and in that case
                        // SavedNewForm is not set.
                        AdministrationFormService afService = new AdministrationFormService();                    
                        afService.InsertAdministrationForm(model);
                        // keep track of model saved for options to be enabled
                        Application.Current.Properties["SavedNewForm"] = true;
                        // e is null only when a caller invokes this method directly without event
                        // args. The record is then saved and SavedNewForm set, but no created
                        // event is raised.
                        if (e != null)
                        {
                            OnAdministrationFormCreatedEvent();
                        }
                    }
                }
                else
                {
                    FormValidationHelper.ShowRequiredValidationErrorMessage();
                }
            }
            catch (Exception exception)
            {
                // Every failure on the save path ends here with the same retry message, whether it
                // came from the model, the service or a null sender.
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, 
                                "Error occurred while saving form, please retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // Cleared even after a failed or rejected save, so a later save only shows detailed
            // messages if FormCloseClick is set again.
            Application.Current.Properties["FormCloseClick"] = false;
            this.Cursor = savecursor;
        }
        #endregion

        #region Event Handlers
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            // Passes 0 to ConstantsHelper.AppHelpClicked for both F1 and Alt+H; the page's own
            // topic was stored in HelpIndex by the constructor.
            ConstantsHelper.AppHelpClicked(0);
        }

        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works out again which of day and year may be edited whenever a main date box
                // gains focus.
                EnableAssessmentDateFields();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                 null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both flags are switched off whenever a main date box loses focus. They are
                // application-wide, so anything else that reads them sees the change.
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message);
            }
        }
        /// <summary>
        /// Rebuilds the day list for the newly chosen month, keeps the old day position when it
        /// still exists, and then refreshes or clears the age.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The null check lets this handler return quietly if it fires before the day box
                // exists.
                if (AssessmentDateDays != null)
                {
                    int dateIndex = AssessmentDateDays.SelectedIndex;
                    // Items are cleared before SetupDayDateControlItems, so the list is rebuilt
                    // rather than added to. The old index survives only if it is below the new
                    // item count. For example, index 31 falls back to 0 when the rebuilt list has
                    // fewer than 32 items, which leaves the day unchosen.
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    AssessmentDateDays.SelectedIndex = dateIndex >= AssessmentDateDays.Items.Count ? 0 : dateIndex;

                    // A complete date recomputes the age, and a month reset to index 0 clears the
                    // age text. A missing day or year on its own leaves the age label as it was.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 &&
                               AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }
                    // This handler repaints the Save button from its current IsEnabled without
                    // recomputing it, unlike the day and year handlers.
                    SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                   null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Year is opened first, and EnableAssessmentDateFields sets it again at the end
                // from the day selection, so its final state follows the day.
                AssessmentDateYear.IsEnabled = true;
                
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 &&
                           AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateDays.SelectedIndex < 1)
                {
                    // RequiredFieldsFilled sets Save again two lines later; it also fails when the
                    // day is unchosen, so the button stays disabled in this case.
                    SaveButton.IsEnabled = false;
                    InvalidateAge();
                }

                // Save is recalculated from every required field, not just the date, so another
                // missing field keeps it disabled even after a valid date.
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                EnableAssessmentDateFields();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                   null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Enforces the order month, then day, then year: days open only once a month is chosen,
        /// and years only once a day is chosen. Resetting the month locks the days but leaves the
        /// year to follow the day's index.
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                AssessmentDateDays.IsEnabled = AssessmentDateMonth.SelectedIndex > 0;
                AssessmentDateYear.IsEnabled = AssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                   null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Same three-way test as the other date handlers: a complete date refreshes the
                // age, a year reset to index 0 clears the age text, and anything else leaves it
                // alone.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 &&
                               AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateYear.SelectedIndex < 1)
                {
                    InvalidateAge();
                }

                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                EnableAssessmentDateFields();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                   null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        //--- Title/First/Last name event handlers; required fields
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Validating on both LostFocus and TextChanged keeps the border and Save state current
            // while typing and when the user leaves the box.
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        /// A blank or whitespace-only title paints the box red and disables Save directly.
        /// Otherwise RequiredFieldsFilled decides, which clears the title's red border and checks
        /// first name, dates and the summary section again.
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
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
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
                // GotFocus sets an explicit black border, which stays until TitleValidate paints
                // it red or RequiredFieldsFilled clears it.
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks title, first name, the main date and, when a test is selected, the summary date
        /// and FSIQ, painting red borders and labels as it goes. It continues after a failed field,
        /// so every missing field is marked in one pass, and any exception makes the result false.
        /// Every call on this page uses the default isSaveClick of false.
        /// </summary>
        public bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            bool result = true;
            try
            {
                if (String.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    result = false;
                }
                else
                {
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                // Same rule as the title: whitespace-only text counts as empty.
                if (String.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    result = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }

                //Demographic 
                string calc_mm = AssessmentDateMonth.SelectedIndex.ToString();
                // SelectedValue is read before the index checks below, so a box with no selected
                // value throws here, and the catch returns false.
                string calc_yy = AssessmentDateYear.SelectedValue.ToString();
                string calc_dd = AssessmentDateDays.SelectedValue.ToString();
                bool invalidAgeDob = false;
                // The && chain short-circuits: the age helpers run only for a fully chosen date,
                // and validateAgeDate only if RefreshAge accepted it. Here RefreshAge gets true as
                // its last argument, unlike the false passed in RefreshAge and IsSaveFormValid. On
                // success ageYear and ageMonth are updated as a side effect.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 &&
                           AssessmentDateDays.SelectedIndex > 0 &&
                           AgeCalculationHelper.RefreshAge(calc_mm, calc_yy, calc_dd, out ageYear, out ageMonth, true) &&
                           AgeCalculationHelper.validateAgeDate(calc_dd, calc_yy, calc_mm, isSaveClick))
                {
                    SetAssessmentDateValidState(true);
                }
                else
                {
                    SetAssessmentDateValidState();
                    result = false;
                    // invalidAgeDob records a main-date failure, so the summary date check below
                    // gets false for its save-click argument in that case.
                    invalidAgeDob = true;
                }

                //---- Summary Statement -- depending on the Summary Statement button, some fields are validated at this step
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                // The summary label is hidden first and shown again only through
                // SetSummaryAssessmentDateValidState when a test is selected and its date fails.
                // With None selected the summary block is skipped. .Value throws for a null
                // IsChecked, which the catch turns into false.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value ||
                          SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The summary month goes to validateAgeDate as its displayed text, while
                    // IsSaveFormValid passes the same month as its index. The cast requires the
                    // selected item to be a ComboBoxItem.
                    calc_mm = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    calc_yy = SummaryAssessmentDateYear.SelectedValue.ToString();
                    calc_dd = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // Unlike the main date, the summary date is not run through RefreshAge here,
                    // so ageYear and ageMonth are left alone.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                               SummaryAssessmentDateDays.SelectedIndex > 0 &&
                               AgeCalculationHelper.validateAgeDate(calc_dd, calc_yy, calc_mm, isSaveClick && !invalidAgeDob))
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState();
                        result = false;
                    }
                    // FSIQ only has to be non-blank here; whether its value is acceptable is
                    // judged by FSIQValidate through FSIQValidationHelper.
                    if (String.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        result = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.ClearValue(Control.BorderBrushProperty);                        
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Second save gate after RequiredFieldsFilled. It checks that the main date gives an age
        /// between MIN_AGE and MAX_AGE years and, when a test is selected, that the summary date
        /// and FSIQ pass. Failing field names are collected into a comma-separated list for one
        /// message, shown only when showMsg is true. Exceptions are logged and return false.
        /// </summary>
        public bool IsSaveFormValid(bool showMsg = true)
        {
            bool result = true;
            try
            {
                string invalidFields = string.Empty;
                bool invalidAge = false;
                bool invalidAssessmentDate = false;
                bool invalidSummaryAssessmentDate = false;

                string calc_mm = AssessmentDateMonth.SelectedIndex.ToString();
                string calc_yy = AssessmentDateYear.SelectedValue.ToString();
                string calc_dd = AssessmentDateDays.SelectedValue.ToString();

                // An accepted date with ageYear 4 or 22 sets invalidAge, and a rejected date sets
                // invalidAssessmentDate instead. Both add the same Assessment Date entry to the
                // list; the flags are kept apart for the message helper.
                if (AgeCalculationHelper.RefreshAge(calc_mm, calc_yy, calc_dd, out ageYear, out ageMonth, false) &&
                    AgeCalculationHelper.validateAgeDate(calc_dd, calc_yy, calc_mm, false))
                {
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        invalidAge = true;
                    }
                }
                else
                {
                    invalidAssessmentDate = true;
                }

                if (invalidAge || invalidAssessmentDate)
                {
                    SetAssessmentDateValidState();
                    // A separator is added only when the list already has an entry, so a main-date
                    // failure plus an FSIQ failure reads "Assessment Date, FSIQ".
                    invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                    invalidFields += "Assessment Date";
                    result = false;
                }

                // These stay null when no test is selected and are passed to the message helper as
                // null.
                string sumCalc_mm = null;
                string sumCalc_yy = null;
                string sumCalc_dd = null;

                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value ||
                    SummaryStmtWPPSI4.IsChecked.Value)
                {
                    sumCalc_mm =
                     SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    sumCalc_yy = SummaryAssessmentDateYear.SelectedValue.ToString();
                    sumCalc_dd = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // This call overwrites ageYear and ageMonth with values derived from the
                    // summary date. RefreshAge replaces them the next time the main date is
                    // recalculated.
                    if (AgeCalculationHelper.RefreshAge(sumCalc_mm, sumCalc_yy, sumCalc_dd, out ageYear,
                                out ageMonth, false) && 
                        AgeCalculationHelper.validateAgeDate(sumCalc_dd, sumCalc_yy, sumCalc_mm, false))
                    {
                        //valid
                    }
                    else
                    {
                        invalidSummaryAssessmentDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                        invalidFields += "Summary AssessmentXDate";
                        result = false;
                    }


                    // FSIQValidate(false) also sets the FSIQ label, may blank the FSIQ text and
                    // recalculates the Save button as side effects.
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                        invalidFields += "FSIQ";
                        result = false;
                    }
                }

                // With showMsg false, as for Alt+S without a pending close, the form is rejected
                // without any message beyond the red borders already painted.
                if (!result && showMsg)
                {
                    FormValidationHelper.ShowValidationMsg(invalidFields, invalidAge, invalidAssessmentDate, calc_mm, calc_dd, calc_yy,
                        invalidSummaryAssessmentDate, sumCalc_mm, sumCalc_dd, sumCalc_yy);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                result = false;
            }            
            return result;
        }
        /// <summary>
        /// Handles both check and uncheck. The description box is enabled only while the box is
        /// checked, and its text is cleared on every change, so checking again starts empty. A null
        /// IsChecked would throw on .Value and be logged.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox cb = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = cb.IsChecked.Value ? true : false;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception Ex)
            {
                ExceptionHelper.LogException(Ex.Message + "-inputting disab cond");
            }
        }

        /// <summary>
        /// Runs when the combo loses focus, not when the selection changes, so the Work Motor boxes
        /// follow the choice once the user moves on. Only the two job entries, matched by exact
        /// content text, open the boxes; any other entry brings back the N/A placeholder. With
        /// nothing selected the cast gives null, and reading Content throws into the log.
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox cb = sender as ComboBox;
                ComboBoxItem cbi = (ComboBoxItem)cb.SelectedItem;
                if (cbi.Content.ToString() == "Part-time job" || cbi.Content.ToString() == "Full-time job")
                {
                    // An N/A placeholder is replaced with empty text so typing starts clean, while
                    // a real score already entered is kept.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                else
                {
                    // Disabling the boxes also empties the skipped and guessed counts and restores
                    // N/A, so CreateModelFromView leaves all three Motor properties unset.
                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    WorkMotorRawScoreTextBox.Text = "N/A";
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                }
            }
            catch (Exception Ex)
            {
                ExceptionHelper.LogException(Ex + "-selecting employment");
            }
        }

        //--- First/Last name event handlers; required fields
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same pairing as the title: validation runs on LostFocus and on every text change.
            FirstNameValidate();
        }
        
        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// A blank first name paints red and disables Save directly; otherwise RequiredFieldsFilled
        /// decides and clears the red border when the name is present.
        /// </summary>
        private void FirstNameValidate()
        {
            try
            {
                if (String.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        
        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // An explicit black border on focus, replaced once FirstNameValidate or
                // RequiredFieldsFilled runs.
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Only the entry whose content is exactly the string Other opens the description box; any
        /// other choice disables it and clears its text. The null check in the else branch covers
        /// the case where the description box does not exist yet when the handler fires. A
        /// non-string Content would fail the cast and be logged.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox cb = sender as ComboBox;
                String selection = (String)((ComboBoxItem)cb.SelectedItem).Content;
                  
                if (selection == "Other")
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;
                }
                else if (RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = false;
                    RelationshipToTheIndividualDescriptionTextBox.Text = "";
                }
            }
            catch (Exception Ex)
            {
                ExceptionHelper.LogException(Ex.Message + "-selecting relationship");
            }
        }
        
        /// <summary>
        /// PreviewTextInput sees each typed chunk before it reaches the box. Setting Handled
        /// rejects that chunk, so the typed text never contains characters that IsTextAllowed
        /// refuses. A message box appears for each rejected keystroke.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks the whole box after every change. Text that does not parse, including empty text,
        /// is ignored, so only numbers reach IsRangeValid with 0 and COMM_MAX. A rejected value is
        /// reported and the box emptied. Emptying fires this handler again, which then does nothing
        /// because empty text does not parse.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Convert.ToInt32 repeats a parse that TryParse has just shown will succeed, so it
                // cannot throw here.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Guessed items share COMM_MAX with the other two Communication boxes; nothing
                // here compares the guessed count with the skipped count or the raw score.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {       
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Because this runs on every keystroke, typing 80 is checked first as 8 and then
                // as 80 against COMM_MAX 72. The raw-score check passes the section name where the
                // skipped and guessed checks pass "none".
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Communication")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same numeric keystroke filter as the Communication raw score, applied to
                // Community Use.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
            
        }

        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Community Use skipped items are checked against 0 and COMMUSE_MAX (69), with the
                // same empty-on-reject behaviour as the Communication handlers.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Community Use guessed items use the same 69 bound; an empty or non-numeric box
                // is never checked.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // The Community Use raw score is tested on each change against COMMUSE_MAX with
                // the "Community Use" label; a rejected value is cleared, and that triggers a
                // harmless second pass on empty text.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Community Use")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Functional Academics raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Functional Academics skipped items are checked against 0 and FA_MAX (69).
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Functional Academics guessed items share the FA_MAX bound with the skipped and
                // raw boxes.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
         }

        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Passes ACADEMICS_LBL instead of a literal; otherwise the same per-keystroke
                // range check and reset as the other raw scores.
                if (goodnumber &&  (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(txtBx.Text), out errMsg, ACADEMICS_LBL)))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Home Living raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Home Living skipped items are checked against 0 and HLSL_MAX (75).
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Home Living guessed items use the same HLSL_MAX bound.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // The Home Living raw score uses HLSL_LBL as its section name; typing 76 is
                // checked as 7 and then as 76 against 75.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(txtBx.Text), out errMsg, HLSL_LBL)))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Health and Safety raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Health and Safety skipped items are checked against 0 and HEALTH_MAX (60).
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Health and Safety guessed items use HEALTH_MAX too; this handler name is spelled
                // with lower-case "items", which the XAML wiring has to match.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // The Health and Safety raw score passes its label as a literal string, against
                // HEALTH_MAX.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Health and Safety")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
                try
                {
                    // Numeric keystroke filter for the Leisure raw score.
                    if (!DataValidationHelper.IsTextAllowed(e.Text))
                    {
                        MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        e.Handled = true;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Leisure skipped items are checked against 0 and LEISURE_MAX (60).
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Leisure guessed items use the same LEISURE_MAX bound.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Leisure raw score, labelled "Leisure"; a rejected value is cleared and the
                // second pass on empty text does nothing.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Leisure")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Self-Care raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Self-Care skipped items are checked against 0 and SELFCARE_MAX (75).
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Self-Care guessed items use the same SELFCARE_MAX bound.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Self-Care raw score, labelled "Self-Care", against SELFCARE_MAX.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Self-Care")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Self-Direction raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Self-Direction skipped items are checked against 0 and SELFDIR_MAX (75).
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Self-Direction guessed items use the same SELFDIR_MAX bound.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Self-Direction raw score, labelled "Self-Direction", against SELFDIR_MAX.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Self-Direction")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Social raw score.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox; 
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Social skipped items are checked against 0 and SOCIAL_MAX (78), the highest
                // bound on this page.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Social guessed items use the same SOCIAL_MAX bound.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Social raw score, labelled "Social", against SOCIAL_MAX.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "Social")))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Numeric keystroke filter for the Work Motor raw score. It applies only to typed
                // input, so the N/A text set in code is not affected.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);
                // Work Motor skipped items are checked against 0 and WKMO_MAX (63); the empty text
                // set when the boxes are disabled fails TryParse and is skipped.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Work Motor guessed items use the same WKMO_MAX bound.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txtBx.Text), out errMsg, "none")))
                {
                    MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                TextBox txtBx = sender as TextBox;
                int number;
                bool goodnumber = Int32.TryParse(txtBx.Text, out number);

                // Setting N/A in code also fires this handler. It fails TryParse and is left
                // alone, which is how the placeholder gets past the range check.
                if (goodnumber && (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txtBx.Text), out errMsg, WKMO_LBL)))
                {
                    MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBx.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
       
        /// <summary>
        /// Turns the summary statement off: closes the options panel, hides both summary labels,
        /// recalculates Save and empties FSIQ. RefreshAge also calls it directly with null
        /// arguments when the age rules out every test.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                // Clearing FSIQ raises FSIQText_TextChanged when the box held text, so
                // FSIQValidate runs nested and may show its label and reset Save. The next line
                // hides the label again afterwards.
                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Choosing a test opens the options panel. RequiredFieldsFilled then also requires
                // a valid summary date and a non-blank FSIQ, so Save is usually disabled until
                // those are filled.
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the other test choices; FSIQ text kept from an earlier choice stays and
                // is judged by RequiredFieldsFilled as non-blank.
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the other test choices: the panel opens and the Save state is
                // recalculated with the summary fields now required.
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Works out again which summary day and year boxes may be edited when the month
                // box gains focus.
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Acts only while a test is selected; with None chosen the summary date boxes are ignored.
        /// Like the main month handler it rebuilds the day list and keeps the old day position when
        /// it still fits in the new list.
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The null check lets the handler return quietly if it fires before the
                    // summary day box exists.
                    if (SummaryAssessmentDateDays != null)
                    {
                        int dateIndex = SummaryAssessmentDateDays.SelectedIndex;
                        SummaryAssessmentDateDays.Items.Clear();
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                        SummaryAssessmentDateDays.SelectedIndex =
                            dateIndex >= SummaryAssessmentDateDays.Items.Count ? 0 : dateIndex;

                        // Any chosen month, with or without day and year, hands the Save decision
                        // to RequiredFieldsFilled. Only the index-0 month forces Save off and
                        // marks the summary date red.
                        if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                            SummaryAssessmentDateDays.SelectedIndex > 0)
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled();
                        }
                        else if (SummaryAssessmentDateMonth.SelectedIndex > 0)
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled();
                        }
                        else
                        {
                            SaveButton.IsEnabled = false;
                            SetSummaryAssessmentDateValidState();
                        }
                        SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                      null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Acts only while a test is selected. Year is opened first and then set again by
        /// EnableSummaryAssessmentDateFields from the day selection.
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    SummaryAssessmentDateYear.IsEnabled = true;
                    // Only the day and month indexes gate this branch; the year is left to
                    // RequiredFieldsFilled, which does check it.
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState();
                    }
                    SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                     null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Acts only while a test is selected. Every branch that reaches a chosen year calls
        /// SetSummaryAssessmentDateValidState with no argument, which marks the date red, and the
        /// order with RequiredFieldsFilled decides what remains.
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        // Here the red marking comes first and RequiredFieldsFilled can clear it
                        // again, so a complete valid date ends up unmarked. In the year-only
                        // branch below the marking comes after, so the date stays red.
                        SetSummaryAssessmentDateValidState();
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else if (SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                        SetSummaryAssessmentDateValidState();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                    }
                    SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // With None selected the summary label is simply hidden.
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, 
                                    null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same month-then-day-then-year order as EnableAssessmentDateFields, applied to the
        /// summary statement date.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Passes true so FSIQValidationHelper knows the check comes from typing; the focus
            // handlers pass false.
            FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            // Both focus-leaving handlers validate with isTextChangedEvent false.
            FSIQValidate();
        }

        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate();
        }

        /// <summary>
        /// Validates FSIQ through FSIQValidationHelper with the three test selections and the
        /// caller's event flag. It shows or hides the label and blanks rejected text. Save is
        /// recalculated on every call, so the call from IsSaveFormValid also updates the button.
        /// Exceptions show a warning and leave the result false.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool valid = false;
            try
            {
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked,
                        SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    valid = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    // Blanking the text raises FSIQText_TextChanged, so FSIQValidate(true) runs
                    // again on the empty text before this call continues.
                    FSIQText.Text = string.Empty;
                }
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            return valid;
        }
        #endregion

        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same keystroke filter for a skipped-items box. Unlike the raw-score filters, a
                // failure here goes to LogAndShowException, not to the log alone.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Communication guessed items; rejected characters are
                // dropped through Handled.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Community Use skipped items, paired with the range check in
                // its TextChanged handler.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Community Use guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Functional Academics skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Functional Academics guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Home Living skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Home Living guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Health and Safety skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Health and Safety guessed items, with the same lower-case
                // "items" spelling as its TextChanged handler.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Leisure skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Leisure guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Self-Care skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Self-Care guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                     MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                      e.Handled = true;
                 }
            }
             catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Self-Direction skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Self-Direction guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Social skipped items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Social guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Work Motor skipped items; it applies only while the box is
                // enabled and can take input.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for Work Motor guessed items.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                                                                                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        #region Private Methods
        /// <summary>
        /// The default of false marks the date invalid: red borders on all three boxes and the
        /// label shown. True removes the local border, so each box goes back to its style, and
        /// hides the label. TextBox.BorderBrushProperty is the inherited
        /// Control.BorderBrushProperty, so clearing it works on the combo boxes too.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                AssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;
                AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Same red-or-cleared marking as SetAssessmentDateValidState, applied to the summary
        /// statement date boxes and their label. Callers that pass no argument always mark the
        /// summary date invalid.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid)
            {
                SummaryAssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = Brushes.Red;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
        #endregion

    }
}
