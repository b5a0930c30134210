using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;

namespace Dravitec.Views.Form
{
    public partial class AddNewT521Page : Page
    {
        /// <summary>
        /// Upper bounds passed with a lower bound of 0 to IsRangeValid. Each one covers the raw
        /// score, skipped items and guessed items of one domain.
        /// </summary>
        private const int COMM_MAX = 66;
        private const int COMMUSE_MAX = 45;
        private const int FA_MAX = 66;
        private const int HLSL_MAX = 66;
        private const int HEALTH_MAX = 45;
        private const int LEISURE_MAX = 48;
        private const int SELFCARE_MAX = 57;
        private const int SELFDIR_MAX = 63;
        private const int SOCIAL_MAX = 66;
        private const int WKMO_MAX = 57;
        /// <summary>
        /// Allowed age range in whole years on the assessment date, inclusive at both ends; checked
        /// only in IsSaveFormValid.
        /// </summary>
        private const int MIN_AGE = 5;
        private const int MAX_AGE = 21;
        /// <summary>
        /// Domain labels passed to IsRangeValid for the raw score messages; the other domains pass
        /// their label as a literal.
        /// </summary>
        private const string ACADEMICS_LBL = "Functional Academics";
        private const string WKMO_LBL = "Work";
        private const string HLSL_LBL = "School Living";

        #region Hotkeys

        /// <summary>
        /// Each gesture gets its own RoutedCommand bound on this page, so the keys work only while
        /// focus is inside the page. F1 and Alt+H both open help. Alt+S runs the same handler as
        /// the Save button, but with the page as sender.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                // Create the command
                var helpCommand = new RoutedCommand();
                // Specify the key gesture (ex. F1)
                helpCommand.InputGestures.Add(new KeyGesture(Key.F1));
                // Create the command binding from command and event handler
                CommandBindings.Add(new CommandBinding(helpCommand, AppHelp_Click));

                // Create the command
                var helpCommandAlt = new RoutedCommand();
                // Specify the key gesture (ex. Alt+H)
                helpCommandAlt.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                // Create the command binding from command and event handler
                CommandBindings.Add(new CommandBinding(helpCommandAlt, AppHelp_Click));

                // Create the command
                var saveCommand = new RoutedCommand();
                // Specify the key gesture (ex. Alt+S)
                saveCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                // Create the command binding from command and event handler
                CommandBindings.Add(new CommandBinding(saveCommand, SaveFormButton_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion

        #region constructor

        public AddNewT521Page()
        {
            try
            {
                InitializeComponent();
                // The help index is an application-wide property, so this page's value holds from
                // construction on and AppHelp_Click can read it.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormT521);
                SetHotKeys();

                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear);
                
                DateTime now = DateTime.Today;

                // Set the Year before the Month so that the days dropdown will get set correctly
                AssessmentDateYear.Text = now.Year.ToString(CultureInfo.InvariantCulture);

                // The month names are set up after the year text so the existing comment's
                // ordering holds. The next line uses the current culture's month name, which must
                // match an item's text for a month to be selected.
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = now.ToString("MMMM");

                // The day list is built for the month index selected by the previous line. Setting
                // the day before the month would build the list for the wrong month.
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = now.Day.ToString(CultureInfo.InvariantCulture);
                // Both are enabled after the values are in place, so the page opens with the day
                // and year usable before EnableAssessmentDateFields applies its month→day→year
                // cascade.
                AssessmentDateDays.IsEnabled = true;
                AssessmentDateYear.IsEnabled = true;


                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear);
                // The summary date starts as a copy of the main assessment date. Each summary
                // field is copied after its list is set up, in the same year, month, day order.
                SummaryAssessmentDateYear.Text = AssessmentDateYear.Text;

                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = AssessmentDateMonth.Text;

                // Uses the summary month's own index, which was set by the previous line, so its
                // day list matches.
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = AssessmentDateDays.Text;
                SummaryAssessmentDateDays.IsEnabled = true;
                SummaryAssessmentDateYear.IsEnabled = true;

                //Giving focus to title textbox once the page is loaded
                TitleTextBox.Focus();

                //Clearing the border red color set in the design
                FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                // Today's date is selected at this point, so the age is computed on construction
                // and the employment and summary controls start in a state that matches it.
                RefreshAge();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion

        #region Events

        public event EventHandler AdministrationFormCreatedEvent;

        protected void OnAdministrationFormCreatedEvent()
        {
            try
            {
                // Copying the delegate first means a handler removed between the null check and
                // the call cannot cause a NullReferenceException.
                EventHandler handler = AdministrationFormCreatedEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion Events

        #region Child age calculation and display

        /// <summary>
        /// These fields are written through out parameters by RefreshAge, RequiredFieldsFilled and
        /// IsSaveFormValid. When a summary test is checked, IsSaveFormValid writes them again with
        /// the age on the summary date. Their value is only meaningful right after the call that
        /// last set them.
        /// </summary>
        int ageYear; int ageMonth; // Used by required fields validation

        private void RefreshAge()
        {
            try
            {
                // Nothing happens until month, year and day all have a real selection. ClientAge
                // keeps its previous text and the employment and summary controls stay as they
                // were.
                if (AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateYear.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month goes to the helper as its index string, for example "3" for March.
                    // Year and day use the selected values.
                    string month = AssessmentDateMonth.SelectedIndex.ToString();
                    string year = AssessmentDateYear.SelectedValue.ToString();
                    string day = AssessmentDateDays.SelectedValue.ToString();

                    bool valid = AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth);

                    // Only do the next part if the above part was successful

                    // Validate that the Assessment date is not greater than the current date
                    if (valid)
                    {
                        valid = AgeCalculationHelper.validateAgeDate(day, year, month);
                    }

                    // The age text is written even when the date failed validation, showing
                    // whatever the helper put in ageYear and ageMonth.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);
                    SetAssessmentDateValidState(valid);

                    // Employment status opens only from age 17. At 16 or younger it resets to its
                    // first entry and the Work/Motor boxes go back to "N/A" and disabled.
                    if (ageYear >= 17)
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                    }
                    else
                    {
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        //This clears out the work/motor object and re-disables the input fields if a child
                        //was changed to under 17 years old after entries were made in those fields
                        WorkMotorRawScoreTextBox.IsEnabled = false;
                        // "N/A" is not a number, so CreateModelFromView leaves MotorRawScore
                        // unset. The Work raw score TextChanged handler does not range-check it
                        // either.
                        WorkMotorRawScoreTextBox.Text = "N/A";
                        WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                        WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                        WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                    }

                    // Validate Summary Statement Options

                    bool invalidateWPPSI = false;
                    // The summary test choices depend on the age just computed. The helper may
                    // change the radio buttons passed by ref, and it reports through
                    // invalidateWPPSI whether the current choice has to be cleared.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4,
                        ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out invalidateWPPSI);

                    if (invalidateWPPSI)
                    {
                        // Clear the WPPSI-IV
                        SummaryStmtNone_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Only the displayed text is reset. ageYear and ageMonth keep their last values.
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
        /// Copies every field into a new model and never saves it. Returns null if anything throws.
        /// </summary>
        public AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel model = null;
            try
            {
                model = new AdministrationFormModel();
                // Convert.ToInt32 gives 0 when the property is absent. FormID has no such default:
                // a missing FormID throws on ToString and the model comes back null.
                model.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                model.FormID = Application.Current.Properties["FormID"].ToString();
                model.Title = TitleTextBox.Text;
                // DateTime's constructor takes the month number straight from
                // AssessmentDateMonth.SelectedIndex, so index 0 must be the placeholder and index
                // 1 January. Example: March at index 3 with year "2020" and day "15" gives 15
                // March 2020. An index of 0, a day past the month's end, or empty year/day text
                // throws here, and the catch below turns that into a null model.
                model.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));
                model.Grade = GradeComboBox.Text;
                model.School = SchoolTextBox.Text;
                model.City = CityTextBox.Text;
                model.State = StateComboBox.Text;
                model.EmploymentStatus = EmploymentStatusComboBox.Text;
                model.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                model.AnyDisablingConditionsDescription = AnyDisablingConditionsDescriptionTextBox.Text;
                model.RaterFirstName = FirstNameTextBox.Text;
                model.RaterLastName = LastNameTextBox.Text;
                int number;
                if (int.TryParse(NumberOfYearsAsTeacherTextBox.Text, out number))
                    model.NumberOfYearsAsTeacher = number;
                model.TeacherDurationToTheChild = DurationAsChildsTeacherTextBox.Text;
                model.SubjectTeach = TeachingSubjectTextBox.Text;
                model.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                model.RelationshipToClientDescription = RelationshipToTheIndividualDescriptionTextBox.Text;

                // Each TryParse that fails leaves its model property at its default. Empty boxes,
                // "N/A" and values too large for int are all skipped this way.
                if (int.TryParse(CommunicationRawScoreTextBox.Text, out number))
                    model.CommunicationRawScore = number;
                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out number))
                    model.CommunicationNumberOfSkippedItems = number;
                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out number))
                    model.CommunicationNumberOfGuessedItems = number;
                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out number))
                    model.CommunityUseRawScore = number;
                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out number))
                    model.CommunityUseNumberOfSkippedItems = number;
                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out number))
                    model.CommunityUseNumberOfGuessedItems = number;
                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out number))
                    model.FunctionalAcademicsRawScore = number;
                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out number))
                    model.FunctionalAcademicsNumberOfSkippedItems = number;
                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out number))
                    model.FunctionalAcademicsNumberOfGuessedItems = number;
                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out number))
                    model.HomeLivingRawScore = number;
                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out number))
                    model.HomeLivingNumberOfSkippedItems = number;
                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out number))
                    model.HomeLivingNumberOfGuessedItems = number;
                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out number))
                    model.HealthAndSafetyRawScore = number;
                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out number))
                    model.HealthAndSafetyNumberOfSkippedItems = number;
                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out number))
                    model.HealthAndSafetyNumberOfGuessedItems = number;
                if (int.TryParse(LeisureRawScoreTextBox.Text, out number))
                    model.LeisureRawScore = number;
                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out number))
                    model.LeisureNumberOfSkippedItems = number;
                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out number))
                    model.LeisureNumberOfGuessedItems = number;
                if (int.TryParse(SelfCareRawScoreTextBox.Text, out number))
                    model.SelfCareRawScore = number;
                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out number))
                    model.SelfCareNumberOfSkippedItems = number;
                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out number))
                    model.SelfCareNumberOfGuessedItems = number;
                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out number))
                    model.SelfDirectionRawScore = number;
                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out number))
                    model.SelfDirectionNumberOfSkippedItems = number;
                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out number))
                    model.SelfDirectionNumberOfGuessedItems = number;
                if (int.TryParse(SocialRawScoreTextBox.Text, out number))
                    model.SocialRawScore = number;
                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out number))
                    model.SocialNumberOfSkippedItems = number;
                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out number))
                    model.SocialNumberOfGuessedItems = number;
                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out number))
                    model.MotorRawScore = number;
                if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out number))
                    model.MotorNumberOfSkippedItems = number;
                if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out number))
                    model.MotorNumberOfGuessedItems = number;
                // The 90 button wins if both are checked. With neither checked, ConfidenceInterval
                // is left unset.
                if (ConfidenceInterval90.IsChecked == true && ConfidenceInterval90.IsChecked.HasValue)
                    model.ConfidenceInterval = 90;
                else if (ConfidenceInterval95.IsChecked == true && ConfidenceInterval95.IsChecked.HasValue)
                    model.ConfidenceInterval = 95;

                if (ComparisonGroupGACMeanRadioButton.IsChecked == true && ComparisonGroupGACMeanRadioButton.IsChecked.HasValue)
                    model.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true && ComparisonGroupDomainMeansRadioButton.IsChecked.HasValue)
                    model.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();

                model.ReasonForReferral = ReasonForReferralTextBox.Text;              
                // Same conversion as the main assessment date. A placeholder month or day here
                // makes the whole model null.
                model.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex
                    , Convert.ToInt32(SummaryAssessmentDateDays.Text));

                // The test names are checked in the order WPPSI-IV, WISC-V, WAIS-IV and the first
                // checked one wins. FSIQ is stored only when some test is checked; otherwise
                // AdditionalSummary is "None" and FSIQ stays unset.
                if (SummaryStmtWPPSI4.IsChecked == true && SummaryStmtWPPSI4.IsChecked.HasValue
                    || SummaryStmtWISC5.IsChecked == true && SummaryStmtWISC5.IsChecked.HasValue
                    || SummaryStmtWAIS4.IsChecked == true && SummaryStmtWAIS4.IsChecked.HasValue)
                {
                    if (SummaryStmtWPPSI4.IsChecked == true && SummaryStmtWPPSI4.IsChecked.HasValue)
                        model.AdditionalSummary = "WPPSI-IV";
                    else if (SummaryStmtWISC5.IsChecked == true && SummaryStmtWISC5.IsChecked.HasValue)
                        model.AdditionalSummary = "WISC-V";
                    else if (SummaryStmtWAIS4.IsChecked == true && SummaryStmtWAIS4.IsChecked.HasValue)
                        model.AdditionalSummary = "WAIS-IV";
                    if (int.TryParse(FSIQText.Text, out number))
                        model.FSIQ = number;
                }
                else
                {
                    model.AdditionalSummary = "None";
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. The caller sees a null model instead of the
                // exception.
                ExceptionHelper.LogException(ex.Message);
                model = null;
            }
            return model;
        }

        public void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor savedCursor = Cursor;
            Cursor = Cursors.Wait;
            try
            {
                bool isFormCloseClick = Application.Current.Properties["FormCloseClick"] != null &&
                                        Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);
                // Only a Button whose exact type is Button and whose name is SaveButton counts as
                // a save click. The Alt+S binding set up in SetHotKeys passes the page as sender,
                // so a keyboard save passes false here.
                bool isSaveClick = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";
                // RequiredFieldsFilled runs first and repaints the required-field borders.
                // IsSaveFormValid, with its age-range and FSIQ checks, runs only once every
                // required field is filled.
                bool required = RequiredFieldsFilled();
                if (required)
                {
                    // The flag decides whether IsSaveFormValid shows its dialog. A save started by
                    // the Save button or by a close request reports what is invalid. A keyboard
                    // save that fails validation returns silently.
                    if (IsSaveFormValid(isSaveClick || isFormCloseClick))
                    {
                        AdministrationFormModel model = CreateModelFromView();
                        if (model == null)
                        {
                            // A null model means CreateModelFromView has already caught and logged
                            // an exception. Throwing sends control to the catch below, so nothing
                            // is inserted and the user sees the retry message.
                            throw new Exception();
                        }

                        var service = new AdministrationFormService();
                        service.InsertAdministrationForm(model);
                        // SavedNewForm is set only after InsertAdministrationForm returns without
                        // throwing. A failed insert leaves it as it was.
                        Application.Current.Properties["SavedNewForm"] = true;

                        // The click and the Alt+S command both supply event args. A caller that
                        // passes a null e still inserts the form and sets SavedNewForm, but
                        // listeners of AdministrationFormCreatedEvent are not told.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Error occurred while saving form, please retry.");
            }
            // FormCloseClick is reset after every attempt, whether it saved, failed validation or
            // threw. A close request therefore affects only the one save it triggered.
            Application.Current.Properties["FormCloseClick"] = false;
            Cursor = savedCursor;
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked();
        }

        #region Administration Date

        private void AssessmentDate_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        private void AssessmentDate_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set the prompt to display if DOB is valid
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;

                // Set the prompt to display if Assessment Date is invalid
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
        }

        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged can fire while InitializeComponent is still building the page,
                // before AssessmentDateDays exists. The null check skips that early call.
                if (AssessmentDateDays != null)
                {
                    int daysSelectedIndex = AssessmentDateDays.SelectedIndex;

                    // The list is emptied first so the day items come only from the newly selected
                    // month.
                    AssessmentDateDays.Items.Clear();

                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);

                    // The control populates the days in the month, which may be different (Feb) than the 
                    // previously selected month --> reset the selected index if it is greater than item count
                    AssessmentDateDays.SelectedIndex = (daysSelectedIndex >= AssessmentDateDays.Items.Count) ? 0 : daysSelectedIndex;

                    if (AssessmentDateYear.SelectedIndex > 0
                        && AssessmentDateMonth.SelectedIndex > 0
                        && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        // Only a cleared month resets the age text. A month chosen while the day
                        // or year is still the placeholder leaves the earlier text in place.
                        InvalidateAge();
                    }

                    // Unlike the day and year handlers, this one does not recompute
                    // SaveButton.IsEnabled. It only recolors the button for whatever state it
                    // already has.
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The year is enabled on every day change, then EnableAssessmentDateFields below
                // disables it again when the day is back on the placeholder.
                AssessmentDateYear.IsEnabled = true;
                if (AssessmentDateYear.SelectedIndex > 0
                    && AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateDays.SelectedIndex < 1)
                {
                    SaveButton.IsEnabled = false;
                    InvalidateAge();
                }
                // Whatever the branches above did, the Save button ends up matching
                // RequiredFieldsFilled.
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        /// <summary>
        /// Enforces the entry order month → day → year. The day needs a chosen month, and the year
        /// needs a chosen day.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AssessmentDateYear.SelectedIndex > 0
                    && AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0)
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
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        #endregion Administration Date

        #region Test Information        

        /// <summary>
        /// This event handles the title check
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleValidate()
        {
            try
            {
                // An empty or whitespace-only title disables Save without running the full check.
                // Otherwise RequiredFieldsFilled runs on every keystroke and repaints all required
                // fields.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The explicit black border overrides the style while editing.
                // RequiredFieldsFilled later sets red or clears the value to return to the style's
                // brush.
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #endregion Test Information

        /// <summary>
        /// Returns false when any required field is missing or a date fails, and paints each
        /// failing field red. Every call in this page uses the default false for isSaveClick. Any
        /// exception is logged and counted as an incomplete form.
        /// </summary>
        public bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            bool isFormComplete = true;

            try
            {
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    isFormComplete = false;
                }
                else
                {
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    isFormComplete = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }

                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                bool invalidateFSIQ = false;
                // All three indexes must be above 0, meaning a real selection rather than the
                // placeholder. The && chain skips both helper calls otherwise, so ageYear and
                // ageMonth keep their earlier values in that case.
                if (AssessmentDateYear.SelectedIndex > 0
                    && AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0
                    && AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, true)
                    && AgeCalculationHelper.validateAgeDate(day, year, month, isSaveClick))
                {
                    SetAssessmentDateValidState(true);
                }
                else
                {
                    SetAssessmentDateValidState(false);
                    isFormComplete = false;

                    // Hide summary assessment date validation label
                    // if basic assessment date is invalid
                    invalidateFSIQ = true;
                }

                // Hidden before the summary check so it stays hidden when no summary test is
                // checked. SetSummaryAssessmentDateValidState shows it again if the summary date
                // fails.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;

                // Ensure form is valid for summary statement
                if (SummaryStmtWAIS4.IsChecked.Value ||
                    SummaryStmtWISC5.IsChecked.Value ||
                    SummaryStmtWPPSI4.IsChecked.Value)
                {
                    //Get the age on the assessment date entered
                    month = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    year = SummaryAssessmentDateYear.SelectedValue.ToString();
                    day = SummaryAssessmentDateDays.SelectedValue.ToString();

                    if (SummaryAssessmentDateYear.SelectedIndex <= 0 ||
                        SummaryAssessmentDateMonth.SelectedIndex <= 0 ||
                        SummaryAssessmentDateDays.SelectedIndex <= 0 ||
                        !AgeCalculationHelper.validateAgeDate(day, year, month, (isSaveClick && !invalidateFSIQ)))
                    {
                        SetSummaryAssessmentDateValidState(false);
                        isFormComplete = false;
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }

                    // Only checks that FSIQ is non-empty. The range check belongs to FSIQValidate.
                    if (String.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        isFormComplete = false;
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
                isFormComplete = false;
            }
            return isFormComplete;
        }

        #region Save Form Validate

        /// <summary>
        /// Evaluate validity of new form
        /// </summary>
        /// <param name="showMsg">display error dialog</param>
        /// <returns>valid/invalid new form</returns>
        public bool IsSaveFormValid(bool showMsg = true)
        {
            bool isValid = true;

            try
            {
                // Stores the invalid inputs
                string invalidTextBoxes = string.Empty;

                bool invalidAssessmentDate = false;
                bool invalidAssessmentDateDoB = false;

                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                if (AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth)
                   && AgeCalculationHelper.validateAgeDate(day, year, month))
                {
                    // Both limits are inclusive. With MIN_AGE 5 and MAX_AGE 21, ages 5 and 21 pass
                    // while 4 and 22 mark the date invalid. This check runs only when the date
                    // itself parsed and passed validateAgeDate.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        invalidAssessmentDateDoB = true;
                    }
                }
                else
                {
                    // Two flags are kept apart so ShowValidationMsg can tell an unusable or
                    // rejected date from an age outside the allowed range. Either one adds
                    // "Assessment Date" to the list.
                    invalidAssessmentDate = true;
                }

                if (invalidAssessmentDateDoB || invalidAssessmentDate)
                {
                    SetAssessmentDateValidState(false);
                    // Builds a comma-separated list with no leading separator. Example: an invalid
                    // date and an invalid FSIQ give "Assessment Date, FSIQ".
                    invalidTextBoxes += string.IsNullOrEmpty(invalidTextBoxes) ? string.Empty : ", ";
                    invalidTextBoxes += "Assessment Date";
                    isValid = false;
                }

                //Assessment and FSIQ validation
                bool invalidateSummaryAssessmentDate = false;
                // They start as null and are filled only when a summary test is checked.
                string summaryMonth = null;
                string summaryYear = null;
                string summaryDay = null;

                if (SummaryStmtWAIS4.IsChecked.Value ||
                    SummaryStmtWISC5.IsChecked.Value ||
                    SummaryStmtWPPSI4.IsChecked.Value)
                {
                    //Get the age on the assessment date entered                   
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summaryYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDay = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // Reuses ageYear and ageMonth for the age on the summary date. After this call
                    // they no longer hold the age on the main assessment date.
                    if (!AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDay, out ageYear, out ageMonth)
                        || !AgeCalculationHelper.validateAgeDate(summaryDay, summaryYear, summaryMonth))
                    {
                        invalidateSummaryAssessmentDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;

                        invalidTextBoxes += string.IsNullOrEmpty(invalidTextBoxes) ? string.Empty : ", ";
                        invalidTextBoxes += "Summary AssessmentXDate";
                        isValid = false;
                    }

                    //FSIQ Validation
                    if (!FSIQValidate())
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        invalidTextBoxes += string.IsNullOrEmpty(invalidTextBoxes) ? string.Empty : ", ";
                        invalidTextBoxes += "FSIQ";
                        isValid = false;
                    }
                }

                // The summary date strings are still null here when no summary test is checked,
                // and ShowValidationMsg receives them as they are.
                if (!isValid && showMsg)
                {
                    FormValidationHelper.ShowValidationMsg(invalidTextBoxes, invalidAssessmentDateDoB, invalidAssessmentDate, AssessmentDateMonth.SelectedIndex.ToString(), AssessmentDateDays.SelectedValue.ToString(), AssessmentDateYear.SelectedValue.ToString(), invalidateSummaryAssessmentDate, summaryMonth, summaryDay, summaryYear);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                isValid = false;
            }
            return isValid;
        }

        #endregion Save Form Validate

        #region Test Taker

        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                var cb = sender as CheckBox;
                // The description box follows the check box, and its text is cleared on both check
                // and uncheck. A non-CheckBox sender or an indeterminate state throws and is only
                // logged.
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = cb.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting disab cond");
            }
        }

        /// <summary>
        /// This event handles the Employment Status data change
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var cb = sender as ComboBox;
                var selectedItem = (ComboBoxItem)cb.SelectedItem;                
                // These strings must match the item content exactly. This runs on LostFocus, so
                // the Work/Motor boxes update only when focus leaves the combo box.
                if (selectedItem.Content.ToString() == "Part-time job" || selectedItem.Content.ToString() == "Full-time job")
                {
                    // When re-enabling, only the "N/A" placeholder is removed and any number
                    // already typed is kept.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                else
                {
                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    WorkMotorRawScoreTextBox.Text = "N/A";
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting employment");
            }
        }

        /// <summary>
        /// This event handles the gender data change
        /// </summary>
        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                GenderValidationLabel.Visibility = EmploymentStatusComboBox.SelectedIndex > 0 ? Visibility.Hidden : Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting gender");
            }
        }

        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// This event handles the first name textbox check
        /// </summary>
        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        private void FirstNameValidate()
        {
            try
            {
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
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
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var cb = sender as ComboBox;
                // The item content must be a string for this cast. A missing selection or other
                // content type throws and is only logged, leaving the description box unchanged.
                var selection = (string)((ComboBoxItem)cb.SelectedItem).Content;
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-selecting relationship");
            }
        }

        /// <summary>
        /// This event handles the years textbox PreviewTextInput
        /// </summary>
        /// <param name="sender">years</param>
        /// <param name="e">preview input</param>
        private void NumberOfYearsAsTeacherTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Setting Handled discards the typed text before it reaches the box, so a rejected
                // character never appears.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Years you have been a teacher must be numeric", "Invalid Years", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #endregion Test Taker

        #region Scores

        #region Numeric Fields validation

        /// <summary>
        /// This event handles the Communication Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">Communication Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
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
        /// This event handles the Communication Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Communication Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // An out-of-range value is erased, which raises TextChanged again with empty text.
                // Empty text fails TryParse, so the check does not loop. Text too large for int
                // also fails TryParse, so it gets no range message here.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Communication Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Communication Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Communication Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">Communication Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // Raw score checks pass a domain label for the message. The skipped and guessed
                // boxes of the same domain share COMM_MAX without a label.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Communication"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Community Use Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">Community Use Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the Community Use Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Community Use Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Community Use Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Community Use Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Community Use Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">Community Use Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // COMMUSE_MAX bounds the raw, skipped and guessed boxes of this domain alike.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Community Use"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Functional Academics Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">Functional Academics Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the Functional Academics Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Functional Academics Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Functional Academics Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Functional Academics Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Functional Academics Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">Functional Academics Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // FA_MAX bounds all three Functional Academics boxes, and ACADEMICS_LBL names the
                // domain in the message.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(tb.Text), out errorMessage, ACADEMICS_LBL))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the School Living Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">School Living Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the School Living Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">School Living Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the School Living Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">School Living Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the School Living Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">School Living Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // The Home Living boxes are bounded by HLSL_MAX and labelled with HLSL_LBL.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(tb.Text), out errorMessage, HLSL_LBL))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Health) Health and Safety Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">(Health) Health and Safety Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the (Health) Health and Safety Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Health) Health and Safety Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Health) Health and Safety Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Health) Health and Safety Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Health) Health and Safety Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Health) Health and Safety Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // HEALTH_MAX bounds the raw, skipped and guessed boxes of this domain alike.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Health and Safety"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Leisure Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">Leisure Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the Leisure Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Leisure Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Leisure Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">Leisure Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the Leisure Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">Leisure Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // LEISURE_MAX bounds the raw, skipped and guessed boxes of this domain alike.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Leisure"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Self) Self-Care Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">(Self) Self-Care Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the (Self) Self-Care Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Self) Self-Care Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Self) Self-Care Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Self) Self-Care Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Self) Self-Care Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Self) Self-Care Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // SELFCARE_MAX bounds the raw, skipped and guessed boxes of this domain alike.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Self-Care"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Self) Self-Direction Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">(Self) Self-Direction Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the (Self) Self-Direction Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Self) Self-Direction Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Self) Self-Direction Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Self) Self-Direction Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Self) Self-Direction Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Self) Self-Direction Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // SELFDIR_MAX bounds the raw, skipped and guessed boxes of this domain alike.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Self-Direction"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Social) Social Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">(Social) Social Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the (Social) Social Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Social) Social Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Social) Social Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Social) Social Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Social) Social Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Social) Social Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // SOCIAL_MAX bounds the raw, skipped and guessed boxes of this domain alike.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(tb.Text), out errorMessage, "Social"))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Work) Work and Motor Skills Raw Score TextBox PreviewTextInput
        /// </summary>
        /// <param name="sender">(Work) Work and Motor Skills Raw Score TextBox</param>
        /// <param name="e">preview text input</param>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        /// This event handles the (Work) Work and Motor Skills Number of Skipped Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Work) Work and Motor Skills Number of Skipped Items TextBox</param>
        /// <param name="e">input text</param>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Work) Work and Motor Skills Number of Guessed Items TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Work) Work and Motor Skills Number of Guessed Items TextBox</param>
        /// <param name="e">input text</param>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(tb.Text), out errorMessage))
                {
                    MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// This event handles the (Work) Work and Motor Skills Raw Score TextBox TextChanged
        /// </summary>
        /// <param name="sender">(Work) Work and Motor Skills Raw Score TextBox</param>
        /// <param name="e">input text</param>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errorMessage;
                var tb = sender as TextBox;
                int num;
                var isNumeric = int.TryParse(tb.Text, out num);
                // WKMO_MAX bounds the Work/Motor boxes, labelled with WKMO_LBL. The "N/A"
                // placeholder is not numeric, so it passes through without a message.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(tb.Text), out errorMessage, WKMO_LBL))
                {
                    MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #endregion Numeric Fields validation

        #endregion Scores

        #region Summary Statement

        #region Summary Statement Radio Button Changed

        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disabling SummaryStatementOptions takes the FSIQ and summary date inputs out of
                // use while no test is selected.
                SummaryStatementOptions.IsEnabled = false;

                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
               
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                // Clearing FSIQText raises FSIQText_TextChanged, which runs FSIQValidate with
                // empty text and can make FSIQValidationLabel visible again. Hiding the label on
                // the next line leaves it hidden either way.
                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Choosing any test turns the summary options back on. RequiredFieldsFilled then
                // adds the summary date and FSIQ to the required set, so Save can become disabled
                // here.
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);

            }
        }

        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        #endregion Summary Statement Radio Button Changed

        #region Summary Assessment Date changed
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Sets up the days for the summary statement assessment date when the month changes,
        /// resetting the day selection if it no longer fits the month
        /// (for example changing from March to February when day 30 was selected),
        /// and refreshes the save button state.
        /// </summary>
        /// <param name="sender">combobox for month</param>
        /// <param name="e">selection changed event args</param>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // All summary date handlers do nothing while no summary test is checked, so date
                // changes made then leave the Save button alone.
                if (SummaryStmtWAIS4.IsChecked.Value ||
                    SummaryStmtWISC5.IsChecked.Value ||
                    SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Same early-SelectionChanged guard and day-list rebuild as the main
                    // assessment month.
                    if (SummaryAssessmentDateDays != null)
                    {
                        int daysSelectedIndex = SummaryAssessmentDateDays.SelectedIndex;

                        SummaryAssessmentDateDays.Items.Clear();
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);

                        // The control populates the days in the month, which may be different (Feb) than the 
                        // previously selected month --> reset the selected index if it is greater than item count
                        SummaryAssessmentDateDays.SelectedIndex = (daysSelectedIndex >= SummaryAssessmentDateDays.Items.Count) ? 0 : daysSelectedIndex;

                        if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0 ||
                            SummaryAssessmentDateMonth.SelectedIndex > 0)
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled();
                        }
                        else
                        {
                            SaveButton.IsEnabled = false;
                            // Called with no argument it takes the default false, which marks the
                            // summary date invalid.
                            SetSummaryAssessmentDateValidState();                        
                        }

                        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                        EnableSummaryAssessmentDateFields();                    
                    }
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }
       
        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value ||
                    SummaryStmtWISC5.IsChecked.Value ||
                    SummaryStmtWPPSI4.IsChecked.Value)
                {
                    SummaryAssessmentDateYear.IsEnabled = true;

                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState();
                    }

                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }
      
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value ||
                    SummaryStmtWISC5.IsChecked.Value ||
                    SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;                        
                        SetSummaryAssessmentDateValidState();                        
                    }
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // With no summary test checked, the summary date is not required, so its
                    // warning is hidden.
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Same month → day → year entry order as the main assessment date.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                //Enable year field if month and day fields are valid
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);             }
        }

        #endregion Summary Assessment Date changed

        #region FSIQ Validation
       
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate();
        }

        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate();
        }

        /// <summary>
        /// Runs on every keystroke, on PreviewLostKeyboardFocus and on LostFocus, so leaving the
        /// box validates twice. isTextChangedEvent is true only for the keystroke path and is
        /// passed through to ValidateFSIQ. Invalid input is erased rather than left for correction,
        /// and the Save button is recomputed on every path.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool isValid = false;
            try
            {
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked,
                                                        SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isValid = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    // Emptying the text raises FSIQText_TextChanged, so this method runs once
                    // more, nested, with empty text before returning.
                    FSIQText.Text = string.Empty;
                }

                // RequiredFieldsFilled also repaints every required-field border and rewrites
                // ageYear and ageMonth. IsSaveFormValid reaches this line through FSIQValidate, so
                // its validation has the same side effects.
                SaveButton.IsEnabled = RequiredFieldsFilled(); ;
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);             }
            return isValid;
        }

        #endregion

        #region Numeric Onlu Summary Test Fields

        /// <summary>
        /// This event handles the Communication Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Communication Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same rule as the raw score boxes: a non-numeric keystroke is refused before it
                // reaches the box.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Communication Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Communication Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Community Use Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Community Use Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Community Use Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Community Use Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Functional Academics Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Functional Academics Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Functional Academics Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Functional Academics Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Home Living Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Home Living Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Home Living Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Home Living Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Health and Safety Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Health and Safety Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Health and Safety Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Health and Safety Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Leisure Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Leisure Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Leisure Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Leisure Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the SelfCare Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">SelfCare Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Self-Care Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Self-Care Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Self-Direction Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Self-Direction Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Self-Direction Number of Guesses Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Self-Direction Number of Guesses Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Social Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Social Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Social Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Social Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Work Motor Number of Skipped Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Work Motor Number of Skipped Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        /// <summary>
        /// This event handles the Work Motor Number of Guessed Items Preview Text Input
        /// and allows only numeric characters
        /// </summary>
        /// <param name="sender">Work Motor Number of Guessed Items Text Box</param>
        /// <param name="e">text composition event args indicating the text that has been keyed in</param>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);            }
        }

        #endregion Numeric Onlu Summary Test Fields
        #endregion Summary Statement

        #region Utilities
        /// <summary>
        /// The default is false, so a call without an argument marks the date invalid.
        /// TextBox.BorderBrushProperty is the same dependency property as
        /// Control.BorderBrushProperty, so ClearValue returns the combo boxes to their style's
        /// border.
        /// </summary>
        void SetAssessmentDateValidState(bool isValid = false)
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
        /// Same as SetAssessmentDateValidState for the summary date. A call without an argument
        /// shows the summary warning.
        /// </summary>
        void SetSummaryAssessmentDateValidState(bool isValid = false)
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

        #endregion Utilities
    }
}
