/*
 * Code-behind for a WPF page where a user enters a new administration form: title, rater and
 * client details, an assessment date that drives a computed age, raw, skipped and guessed counts
 * for ten subtests, analysis options and an optional summary statement with an FSIQ value. The
 * constructor fills the date boxes with today's date and computes the age. From then on the date
 * combo-box handlers enable month, then day, then year, and recompute the age. The age in turn
 * enables or blanks three age-restricted subtests. Each edit re-runs RequiredFieldsFilled to
 * enable or grey the Save button. Saving runs RequiredFieldsFilled, then IsSaveFormValid, then
 * CreateModelFromView, then AdministrationFormService. Shared state is the ageYear/ageMonth
 * fields, which several methods overwrite through out parameters, and keys in
 * Application.Current.Properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System.Windows.Media;

namespace Dravitec.Views.Form
{
    /// <summary>
    /// Interaction logic for AddNewPPC05Page.xaml
    /// </summary>
    public partial class AddNewPPC05Page : Page
    {
        /// <summary>
        /// Raised by OnAdministrationFormCreatedEvent once a form has been inserted, and only when
        /// the save handler received a non-null RoutedEventArgs.
        /// </summary>
        public event EventHandler AdministrationFormCreatedEvent;

        #region Constants

        // MAX items
        private const int COMM_MAX = 78;
        /// <summary>
        /// Each *_MAX value is the upper bound that a subtest's raw score, skipped-items and
        /// guessed-items handlers pass, with 0, to DataValidationHelper.IsRangeValid. For example,
        /// COMMUSE_MAX bounds all three Community Use boxes, so a typed 70 is out of range there
        /// but accepted in a Communication box bounded by COMM_MAX.
        /// </summary>
        private const int COMMUSE_MAX = 66;
        private const int FA_MAX = 72;
        private const int HLSL_MAX = 75;
        private const int HEALTH_MAX = 66;
        private const int LEISURE_MAX = 72;
        private const int SELFCARE_MAX = 72;
        private const int SELFDIR_MAX = 72;
        private const int SOCIAL_MAX = 72;
        private const int WKMO_MAX = 78;

        // Age params
        private const int MIN_AGE = 0;
        private const int MAX_AGE = 5;

        // SubTest label
        private const string ACADEMICS_LBL = "Functional Pre-Academics";
        /// <summary>
        /// These labels are passed as the subtest name to IsRangeValid by the raw score handlers of
        /// Functional Academics, Motor and Home Living; the other subtests pass their names as
        /// inline literals.
        /// </summary>
        private const string WKMO_LBL = "Motor";
        private const string HLSL_LBL = "Home Living";

        #endregion

        #region Fields
        /// <summary>
        /// Years and months of age last computed. RefreshAge, RequiredFieldsFilled and
        /// IsSaveFormValid all overwrite both fields through out parameters, so their values
        /// reflect whichever of those ran most recently.
        /// </summary>
        private int ageYear;
        private int ageMonth;
        #endregion

        /// <summary>
        /// Registers three keyboard gestures as page-level command bindings, so they fire while
        /// focus is anywhere inside this page.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                // F1 and Alt+H each get their own RoutedCommand, because a KeyGesture belongs to
                // one command; both are bound to the same help handler.
                var helpCmd = new RoutedCommand();
                helpCmd.InputGestures.Add(new KeyGesture(Key.F1));
                CommandBindings.Add(new CommandBinding(helpCmd, AppHelp_Click));

                helpCmd = new RoutedCommand();
                helpCmd.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(helpCmd, AppHelp_Click));

                // The variable is reused for a third command bound to SaveFormButton_Click. When
                // Alt+S fires it, the sender is the page rather than the Save button, so that
                // handler's isSaveClicked is false while e is non-null.
                helpCmd = new RoutedCommand();
                helpCmd.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(helpCmd, SaveFormButton_Click));
            }
            catch (Exception ex)
            {
                // Any failure while building the bindings is handed to
                // ExceptionHelper.LogAndThrowException, as in the constructor below.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Builds the page and presets both the assessment date and the summary assessment date to
        /// today. It then computes the age so that the age-restricted subtests and summary options
        /// start in a state consistent with that date.
        /// </summary>
        public AddNewPPC05Page()
        {
            try
            {
                InitializeComponent();

                // Records which help topic belongs to this page in the application-wide
                // properties; help requests from elsewhere read this key.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.AddEditFormPPC05);
                SetHotKeys();
                DateControlHelper.SetupYearDateControlItems(ref AssessmentDateYear, false);
                DateTime systemDateTime = DateTime.Today;
                AssessmentDateYear.Text = systemDateTime.Year.ToString();
                DateControlHelper.SetupMonthDateControlItems(ref AssessmentDateMonth);
                AssessmentDateMonth.Text = systemDateTime.ToString("MMMM");
                // The month combo's index 0 is a title entry, so the selected index equals the
                // month number; for example, March gives index 3 and the day list for that month.
                DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                AssessmentDateDays.Text = systemDateTime.Day.ToString();

                // Days and year are forced on after prefilling, because the handlers normally
                // enable each box only once the previous one holds a selection.
                AssessmentDateDays.IsEnabled = true;
                AssessmentDateYear.IsEnabled = true;

                // The summary date is prefilled by copying the text of the main date boxes, so
                // both dates start equal; afterwards they are edited independently.
                DateControlHelper.SetupYearDateControlItems(ref SummaryAssessmentDateYear, false);
                SummaryAssessmentDateYear.Text = AssessmentDateYear.Text;
                DateControlHelper.SetupMonthDateControlItems(ref SummaryAssessmentDateMonth);
                SummaryAssessmentDateMonth.Text = AssessmentDateMonth.Text;
                DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                SummaryAssessmentDateDays.Text = AssessmentDateDays.Text;

                SummaryAssessmentDateDays.IsEnabled = true;
                SummaryAssessmentDateYear.IsEnabled = true;

                // Initial keyboard focus goes to the title, the first required field; the
                // first-name border is reset to its styled value.
                TitleTextBox.Focus();
                FirstNameTextBox.ClearValue(Control.BorderBrushProperty);

                // Runs the age computation against today's date so that ClientAge, the age-gated
                // subtests and the summary-statement choices are set before the user edits
                // anything.
                RefreshAge();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Raises AdministrationFormCreatedEvent with this page as sender. When no handler is
        /// attached the delegate is null and nothing happens.
        /// </summary>
        protected void OnAdministrationFormCreatedEvent()
        {
            try
            {
                // The null check covers a page that no one has subscribed to; without it, invoking
                // the delegate would throw.
                if (AdministrationFormCreatedEvent != null)
                {
                    AdministrationFormCreatedEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Recomputes the age from the assessment date and updates everything that depends on it:
        /// the age text, the date borders, the three age-restricted subtests and the
        /// summary-statement radio buttons. It does nothing unless month, day and year each hold a
        /// real selection.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                // Only recalculate age if values minimum values besides title are selected
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month is passed as its index, the day and year as their selected values;
                    // this matches the argument forms used in RequiredFieldsFilled and
                    // IsSaveFormValid.
                    string assessmentMonth = AssessmentDateMonth.SelectedIndex.ToString();
                    string assessmentYear = AssessmentDateYear.SelectedValue.ToString();
                    string assessmentDay = AssessmentDateDays.SelectedValue.ToString();

                    // Fills ageYear and ageMonth through out parameters and reports whether the
                    // date could be used. The age text below is written even when this returns
                    // false, using whatever the fields now hold.
                    bool validAssessDate = AgeCalculationHelper.RefreshAge(assessmentMonth, assessmentYear, assessmentDay, out ageYear, out ageMonth);

                    // The second check runs only when the first succeeded, so an invalid date from
                    // either helper leaves validAssessDate false and turns the date borders red.
                    if (validAssessDate)
                    {
                        validAssessDate = AgeCalculationHelper.validateAgeDate(assessmentDay, assessmentYear, assessmentMonth);
                    }

                    // Update the view
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);

                    // Update border colors for assessment date
                    SetAssessmentDateValidState(validAssessDate);

                    // Update UI elements within age restrictions
                    if (ageYear > 0)
                    {
                        // "N/A" is the placeholder written by the under-one-year branch below; it
                        // is removed when the subtest becomes available again, but a score the
                        // user typed is kept.
                        if (CommunityUseRawScoreTextBox.Text == "N/A")
                        {
                            CommunityUseRawScoreTextBox.Text = "";
                        }

                        // Raw, skipped and guessed boxes are re-enabled together for Community
                        // Use, then in the same pattern for Functional Academics and Home Living.
                        CommunityUseRawScoreTextBox.IsEnabled = true;
                        CommunityUseNumberOfSkippedItemsTextBox.IsEnabled = true;
                        CommunityUseNumberOfGuessedItemsTextBox.IsEnabled = true;

                        if (FunctionalAcademicsRawScoreTextBox.Text == "N/A")
                        {
                            FunctionalAcademicsRawScoreTextBox.Text = "";
                        }

                        FunctionalAcademicsRawScoreTextBox.IsEnabled = true;
                        FunctionalAcademicsNumberOfSkippedItemsTextBox.IsEnabled = true;
                        FunctionalAcademicsNumberOfGuessedItemsTextBox.IsEnabled = true;

                        if (HomeLivingRawScoreTextBox.Text == "N/A")
                        {
                            HomeLivingRawScoreTextBox.Text = "";
                        }

                        HomeLivingRawScoreTextBox.IsEnabled = true;
                        HomeLivingNumberOfSkippedItemsTextBox.IsEnabled = true;
                        HomeLivingNumberOfGuessedItemsTextBox.IsEnabled = true;
                    }
                    else
                    {
                        // With ageYear at 0 these three subtests are not scored. The raw boxes
                        // show "N/A", which fails Int32.TryParse in CreateModelFromView so no
                        // score is stored, and the count boxes are emptied and locked.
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

                    // Receives from the helper whether the current summary-statement choice must
                    // be dropped for this age.
                    bool enableClick = false;

                    // The four summary-statement radio buttons are passed by ref so the helper can
                    // change their state to match the age in ageYear and ageMonth.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out enableClick);

                    if (enableClick)
                    {
                        // Runs the None handler directly with null arguments. That disables the
                        // summary options, clears FSIQ and hides its validation labels, as if the
                        // user had picked None.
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
        /// Shows a zero age when a date part is cleared. It does not reset ageYear or ageMonth, so
        /// those keep their last computed values until the next recomputation.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                // Only the display text changes here; the subtest enabling set by the last
                // RefreshAge stays as it was.
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Copies every control value into a new AdministrationFormModel for saving. Any exception,
        /// such as a date that cannot be built, is logged and turns the result into null, which
        /// SaveFormButton_Click treats as a failure.
        /// </summary>
        public AdministrationFormModel CreateModelFromView()
        {
            AdministrationFormModel administrationForm = null;
            try
            {
                administrationForm = new AdministrationFormModel();
				// Convert.ToInt32 returns 0 when the AdministrationID property is absent. A
				// missing FormID property, by contrast, makes ToString throw, and the whole method
				// then returns null.
				administrationForm.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
				administrationForm.FormID = Application.Current.Properties["FormID"].ToString();
				
                administrationForm.Title = TitleTextBox.Text;
                // The month is taken from SelectedIndex because index 0 is the title entry; for
                // example, year "2020", index 2 and day "29" give 29 February 2020, while day "30"
                // throws and the model becomes null.
                administrationForm.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex,
                    Convert.ToInt32(AssessmentDateDays.Text));
                administrationForm.Grade = GradeComboBox.Text;
                administrationForm.School = SchoolTextBox.Text;
                administrationForm.City = CityTextBox.Text;
                administrationForm.State = StateComboBox.Text;
                // IsChecked is a nullable bool and is copied unchanged, so an indeterminate check
                // box stores null.
                administrationForm.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;
                administrationForm.AnyDisablingConditionsDescription = AnyDisablingConditionsDescriptionTextBox.Text;
                administrationForm.RaterFirstName = FirstNameTextBox.Text;
                administrationForm.RaterLastName = LastNameTextBox.Text;
                administrationForm.RaterOccupation = RaterOccupationTextBox.Text;
                administrationForm.NumberOfSiblingsAtHome = NumberOfSiblingsAtHomeComboBox.Text;
                administrationForm.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;
                administrationForm.RelationshipToClientDescription = RelationshipToTheIndividualDescriptionTextBox.Text;

                // One scratch variable serves every TryParse below. A property is assigned only
                // when its box holds a whole number, so blank or "N/A" boxes leave the model's
                // default value.
                int parsedInt;

                #region Adaptive Behavior

                // Each subtest contributes three values in the same order: raw score, then skipped
                // items, then guessed items.
                if (Int32.TryParse(CommunicationRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.CommunicationRawScore = parsedInt;
                }
                if (Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.CommunicationNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.CommunicationNumberOfGuessedItems = parsedInt;
                }
                // For a client under one year old these boxes hold "N/A" or are empty, so none of
                // the three Community Use properties is set.
                if (Int32.TryParse(CommunityUseRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.CommunityUseRawScore = parsedInt;
                }
                if (Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.CommunityUseNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.CommunityUseNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.FunctionalAcademicsRawScore = parsedInt;
                }
                if (Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.FunctionalAcademicsNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.FunctionalAcademicsNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(HomeLivingRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.HomeLivingRawScore = parsedInt;
                }
                if (Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.HomeLivingNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.HomeLivingNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.HealthAndSafetyRawScore = parsedInt;
                }
                if (Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.HealthAndSafetyNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.HealthAndSafetyNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(LeisureRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.LeisureRawScore = parsedInt;
                }
                if (Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.LeisureNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.LeisureNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(SelfCareRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.SelfCareRawScore = parsedInt;
                }
                if (Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.SelfCareNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.SelfCareNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.SelfDirectionRawScore = parsedInt;
                }
                if (Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.SelfDirectionNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.SelfDirectionNumberOfGuessedItems = parsedInt;
                }
                if (Int32.TryParse(SocialRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.SocialRawScore = parsedInt;
                }
                if (Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.SocialNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.SocialNumberOfGuessedItems = parsedInt;
                }
                // The WorkMotor boxes map to the model's Motor properties.
                if (Int32.TryParse(WorkMotorRawScoreTextBox.Text, out parsedInt))
                {
                    administrationForm.MotorRawScore = parsedInt;
                }
                if (Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.MotorNumberOfSkippedItems = parsedInt;
                }
                if (Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out parsedInt))
                {
                    administrationForm.MotorNumberOfGuessedItems = parsedInt;
                }

                #endregion

                #region Analysis Options

                // The two radio buttons give 90 or 95. If neither is checked, ConfidenceInterval
                // keeps the model's default.
                if (ConfidenceInterval90.IsChecked == true)
                {
                    administrationForm.ConfidenceInterval = 90;
                }
                else if (ConfidenceInterval95.IsChecked == true)
                {
                    administrationForm.ConfidenceInterval = 95;
                }

                // The stored comparison group is the checked radio button's Tag text, not its
                // caption; if neither is checked, the property is left unset.
                if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                {
                    administrationForm.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                }
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                {
                    administrationForm.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
                }

                #endregion

                // The referral reason is copied as typed, with no trimming and no required check.
                administrationForm.ReasonForReferral = ReasonForReferralTextBox.Text;

                #region Summary statements

                // The summary date is converted whichever summary option is chosen. If its text is
                // not numeric or forms no real date, the catch below returns null for the whole
                // model.
                administrationForm.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text), SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));

                // With none of the three test buttons checked, the summary is stored as "None" and
                // FSIQ is never read.
                if (SummaryStmtWPPSI4.IsChecked == false && SummaryStmtWISC5.IsChecked == false && SummaryStmtWAIS4.IsChecked == false)
                {
                    // if no prefix, then don't include FSIQ
                    administrationForm.AdditionalSummary = "None";
                }
                else
                {
                    // When more than one button reads checked, the first match in this order wins:
                    // WPPSI4, then WISC5, then WAIS4.
                    if (SummaryStmtWPPSI4.IsChecked == true)
                    {
                        administrationForm.AdditionalSummary = "WPPSI-IV";
                    }
                    else if (SummaryStmtWISC5.IsChecked == true)
                    {
                        administrationForm.AdditionalSummary = "WISC-V";
                    }
                    else if (SummaryStmtWAIS4.IsChecked == true)
                    {
                        administrationForm.AdditionalSummary = "WAIS-IV";
                    }

                    // FSIQ is stored only for a test-based summary and only when it parses; an
                    // empty box leaves the model default.
                    if (Int32.TryParse(FSIQText.Text, out parsedInt))
                    {
                        administrationForm.FSIQ = parsedInt;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Only the message is logged; returning null lets the caller decide how to report
                // the failure.
                ExceptionHelper.LogException(ex.Message);
                administrationForm = null;
            }

            return administrationForm;
        }

        /// <summary>
        /// Saves the form in three gates: required fields, then full validation, then model
        /// creation and insert. It is reached from the Save button and from the Alt+S binding, and
        /// other callers may pass a null e to save without raising the created event.
        /// </summary>
        public void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is shown for the whole attempt; the original cursor is restored at
            // the end whether saving succeeded, failed validation or threw.
            Cursor currentCursor = Cursor;
            Cursor = Cursors.Wait;

            try
            {
                // A FormCloseClick property that is absent or false counts as no close request; it
                // is set elsewhere and reset at the end of this method.
                bool isFormCloseClicked = Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]);
                // True only when the sender is the button named SaveButton; for the Alt+S gesture
                // the sender is the page, so this is false.
                bool isSaveClicked = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";

                // The required-field check also repaints borders and validation labels, so the
                // user sees which fields are missing before the message box appears.
                bool fillRequired = RequiredFieldsFilled();
                if(fillRequired)
                {
                    // The validation message box is shown only for a close request or a Save
                    // button click. For Alt+S alone, invalid fields are marked on the page but no
                    // box is shown.
                    bool validated = IsSaveFormValid(isFormCloseClicked || isSaveClicked);
                    if(validated)
                    {
                        var model = CreateModelFromView();
                        // A null model means CreateModelFromView already logged a conversion
                        // failure; throwing routes it to the catch below so the user gets the
                        // retry message.
                        if (model == null)
                        {
                            throw new Exception();
                        }

                        var administrationService = new AdministrationFormService();
                        // Insertion happens only after both checks passed and the model was built;
                        // any exception it throws is reported by the same catch.
                        administrationService.InsertAdministrationForm(model);
                        // Lets other parts of the application see that a new form was saved in
                        // this session.
                        Application.Current.Properties["SavedNewForm"] = true;

                        // Subscribers hear about the new form only for calls that carry event
                        // args.
                        if(e != null)
                        {
                            OnAdministrationFormCreatedEvent();
                        }
                    }
                }
                else
                {
                    // This message is shown for every trigger whenever a required field is empty
                    // or the dates are invalid, regardless of the close or button flags.
                    MessageBox.Show("Please fill in all required fields.", "Required information missing", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Every failure in the save path, including a failed insert, ends here and is
                // reported with a retry message instead of propagating.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Error occurred while saving form, please retry.");
            }

            // The close flag is cleared after every attempt, so a later plain Alt+S save does not
            // show validation messages because of an old close request.
            Application.Current.Properties["FormCloseClick"] = false;
            Cursor = currentCursor;
        }

        /// <summary>
        /// Delegates the help request to ConstantsHelper; it is bound to F1 and Alt+H in
        /// SetHotKeys.
        /// </summary>
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Entering any assessment-date box re-applies the month, then day, then year enabling
        /// order.
        /// </summary>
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

        /// <summary>
        /// Resets two application-wide flags to false each time an assessment-date box loses focus.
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
        /// Rebuilds the day list for the new month, keeps the previous day if it still exists, and
        /// then recomputes or blanks the age.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The handler can run while InitializeComponent is still building the page, before
                // AssessmentDateDays is assigned; the null check skips that early call.
                if (AssessmentDateDays != null)
                {
                    // The index is saved before the list is cleared, because clearing the items
                    // drops the selection.
                    var dayIndex = AssessmentDateDays.SelectedIndex;
                    AssessmentDateDays.Items.Clear();
                    // The day list is regenerated from the month's index, so its length follows
                    // the chosen month.
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    // If the old index is past the end of the new list, selection falls back to
                    // index 0, the unselected entry. For example, index 31 in a list of 31 items
                    // becomes 0, and the user must pick a day again.
                    AssessmentDateDays.SelectedIndex = dayIndex >= AssessmentDateDays.Items.Count ? 0 : dayIndex;

                    // The age is recomputed only when all three parts are selected; a month set
                    // back to its title entry instead shows zero age.
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                    {
                        RefreshAge();

                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        InvalidateAge();
                    }

                    // Only the button colour is refreshed here; unlike the day and year handlers,
                    // this handler does not recompute SaveButton.IsEnabled.
                    SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;

                    // Called last so that day and year are enabled according to the final
                    // selections, including a day just reset to 0.
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        /// <summary>
        /// Recomputes the age when a full date is selected, shows zero age when the day is reset,
        /// and then refreshes the Save button and the enabling of the date boxes.
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The year is opened as soon as any day event arrives; EnableAssessmentDateFields
                // at the end closes it again if the day index is 0.
                AssessmentDateYear.IsEnabled = true;

                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();
                }
                else if (AssessmentDateDays.SelectedIndex < 1)
                {   // if reset
                    // Immediately recomputed below; RequiredFieldsFilled also yields false while
                    // the day index is 0, so the button stays disabled.
                    SaveButton.IsEnabled = false;
                    InvalidateAge();
                }

                // Reassessed after every day change so that choosing a valid day can enable Save
                // without touching other fields.
                SaveButton.IsEnabled = RequiredFieldsFilled();

                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;

                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        /// <summary>
        /// Enforces the entry order: days open only once a month is chosen, and the year only once
        /// a day is chosen. For example, month index 4 with day index 0 leaves days enabled and the
        /// year disabled.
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

        /// <summary>
        /// Mirrors the day handler for year changes: it recomputes the age for a full date, shows
        /// zero age when the year is reset, and then refreshes Save and the date boxes.
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0)
                {
                    RefreshAge();

                }
                else if (AssessmentDateYear.SelectedIndex < 1)
                {
                    // Only the year being reset blanks the age here; a missing month or day with a
                    // chosen year leaves the last age text showing.
                    InvalidateAge();
                }

                // The Save state follows RequiredFieldsFilled, which also re-runs the date checks
                // and repaints the date borders.
                SaveButton.IsEnabled = RequiredFieldsFilled();

                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray; ;

                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age");
            }
        }

        /// <summary>
        /// Validation runs both on leaving the title box and on every edit, so the Save button
        /// tracks the title as it is typed.
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TitleValidate();
        }

        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TitleValidate();
        }

        /// <summary>
        /// Marks a blank title red and disables Save. For a non-blank title, Save is enabled only
        /// if every other required field also passes.
        /// </summary>
        private void TitleValidate()
        {
            try
            {
                // Trim makes a title of only spaces count as blank.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    // RequiredFieldsFilled also clears the red title border here, since it resets
                    // the border of a non-blank title.
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }

                // The foreground is repainted after every decision so that a disabled button is
                // visibly grey.
                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray; ;

            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }

        }

        /// <summary>
        /// Gives the focused title box a black border, replacing any red error border until the
        /// next validation.
        /// </summary>
        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Checks whether all required fields are filled out
        /// </summary>
        /// <returns>All required fields filled out</returns>
        public bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            // Checks title, first name, the assessment date and, when a test-based summary is
            // chosen, the summary date and FSIQ. Every failing field is marked on the page instead
            // of stopping at the first failure. The result starts true and each failed check sets
            // it false, so the method returns true only when all checks pass.
            bool result = true;

            try
            {
                // A blank title is marked red; a filled one has its local border removed so the
                // style's border shows again.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    result = false;
                }
                else
                {
                    // ClearValue removes the locally set red or black brush instead of writing a
                    // colour, so the border falls back to its styled value.
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                if(string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    result = false;
                } else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }

                // The date values are read before the index checks below; any exception while
                // reading makes the catch return false.
                string assessmentMonth = AssessmentDateMonth.SelectedIndex.ToString();
                string assessmentYear = AssessmentDateYear.SelectedValue.ToString();
                string assessmentDay = AssessmentDateDays.SelectedValue.ToString();
                bool invalidAgeDate = false;

                // check assessment date
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0
                        && AgeCalculationHelper.RefreshAge(assessmentMonth, assessmentYear, assessmentDay, out ageYear, out ageMonth, true) 
                        && AgeCalculationHelper.validateAgeDate(assessmentDay, assessmentYear, assessmentMonth, isSaveClick))
                {
                    SetAssessmentDateValidState(true);
                } else
                {
                    // Any unselected part or a date rejected by either helper marks the whole date
                    // red and fails the check. invalidAgeDate then stops the summary-date check
                    // below from using save-click mode.
                    SetAssessmentDateValidState(false);
                    result = false;
                    invalidAgeDate = true;
                }

                // The summary label is hidden first, so it stays hidden for the None option and is
                // re-shown only by a failing summary-date check.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                // The summary date and FSIQ are required only when one of the three test-based
                // summary statements is chosen.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // check summary assessment date
                    assessmentMonth = ((ComboBoxItem) SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    // For the summary date, the month is read from the selected item's content,
                    // while year and day are read from their selected values.
                    assessmentYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    assessmentDay = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // All three summary parts must be past their title entries, and the helper
                    // must accept the date; its last argument is true only for a save click while
                    // the main date is valid.
                    if (SummaryAssessmentDateYear.SelectedIndex <= 0 || SummaryAssessmentDateMonth.SelectedIndex <= 0 || SummaryAssessmentDateDays.SelectedIndex <= 0 ||
                        !AgeCalculationHelper.validateAgeDate(assessmentDay, assessmentYear, assessmentMonth, isSaveClick && !invalidAgeDate))
                    {
                        // A failing summary date turns all three summary boxes red and shows their
                        // validation label.
                        SetSummaryAssessmentDateValidState(false);
                        result = false;
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }

                    // check FSIQ
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        // An empty FSIQ shows its label and a red border; the value itself is
                        // range-checked separately in FSIQValidate.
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
                // An exception counts as an unfilled form, so Save stays disabled instead of the
                // error propagating.
                ExceptionHelper.LogException(ex.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Checks if all properties in the form are valid, to be called before saving a form.
        /// </summary>
        /// <returns>Is Save Form Valid</returns>
        public bool IsSaveFormValid(bool showMsg=true)
        {
            // Runs the checks that must hold at save time: the assessment date must be a real date
            // giving an age of 0 to 5 years, and, for a test-based summary, the summary date and
            // FSIQ must be valid. Failing field names are collected into one comma-separated list
            // for a single message, which is shown only when showMsg is true.
            bool result = true;

            try
            {
                // Invalid field names are collected here and passed to the validation message
                // below.
                string invalidFieldsNames = string.Empty;
                bool invalidAgeYears = false;
                bool invalidAgeDate = false;
                bool invalidSummAssessDate = false;

                // validate assessment date
                string assessmentMonth = AssessmentDateMonth.SelectedIndex.ToString();
                string assessmentYear = AssessmentDateYear.SelectedValue.ToString();
                string assessmentDay = AssessmentDateDays.SelectedValue.ToString();
                // Both helpers must accept the assessment date before the age range is checked; a
                // rejected date is reported as an invalid date rather than an invalid age.
                if (AgeCalculationHelper.RefreshAge(assessmentMonth, assessmentYear, assessmentDay, out ageYear, out ageMonth) &&
                    AgeCalculationHelper.validateAgeDate(assessmentDay, assessmentYear, assessmentMonth))
                { 
                    // check age
                    if (ageYear < 0 || ageYear > 5)
                    {
                        // Accepted ages run from 0 through 5 whole years. For example, ageYear 6
                        // marks the assessment date invalid even though the date itself is real.
                        invalidAgeYears = true;
                    }
                }
                else
                {
                    // A date that either helper rejects is flagged separately from an out-of-range
                    // age, so the message helper can tell the two cases apart.
                    invalidAgeDate = true;
                }

                if (invalidAgeYears || invalidAgeDate)
                {
                    // Both kinds of date failure paint the same red borders and label; only the
                    // message text differs.
                    SetAssessmentDateValidState(false);
                    // A separator is added only once the list is not empty. For example, failures
                    // in the date and in FSIQ give "Assessment Date, FSIQ".
                    invalidFieldsNames += string.IsNullOrEmpty(invalidFieldsNames) ? string.Empty : ", ";
                    invalidFieldsNames += "Assessment Date";
                    result = false;
                }

                string summaryMonth = null;
                string summaryYear = null;
                string summaryDay = null;
                // The summary inputs are checked only when a test-based summary statement is
                // selected; otherwise they are left null for the message helper.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // validate summary date
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    // The summary date is read in the same argument forms as the assessment date
                    // above, month as index and day and year as values.
                    summaryYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDay = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // This call reuses ageYear and ageMonth as its out targets, so after a
                    // test-based summary check the fields hold the age computed from the summary
                    // date.
                    if(!AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDay, out ageYear, out ageMonth) ||
                       !AgeCalculationHelper.validateAgeDate(summaryDay, summaryYear, summaryMonth))
                    {
                        // This flag and the summary parts are passed to the message helper so it
                        // can describe the summary date separately.
                        invalidSummAssessDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        invalidFieldsNames += string.IsNullOrEmpty(invalidFieldsNames) ? string.Empty : ", ";
                        invalidFieldsNames += "Summary AssessmentXDate";
                        result = false;
                    }

                    // FSIQValidate also clears an FSIQ value that fails and re-evaluates the Save
                    // button, so the page changes state while this validation runs.
                    if (!FSIQValidate())
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        invalidFieldsNames += string.IsNullOrEmpty(invalidFieldsNames) ? string.Empty : ", ";
                        invalidFieldsNames += "FSIQ";
                        result = false;
                    }
                }

                if (!result) // messagebox
                {
                    // The message box is skipped when showMsg is false, but the red borders and
                    // labels set above still show.
                    if (showMsg)
                    {
                        FormValidationHelper.ShowValidationMsg(invalidFieldsNames, invalidAgeYears, invalidAgeDate, assessmentMonth, assessmentDay, assessmentYear,
                            invalidSummAssessDate, summaryMonth, summaryDay, summaryYear);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception makes validation fail, so no save proceeds on an error during
                // checking.
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Enables the description box only while the check box is checked, and empties the
        /// description on every toggle, whether checking or unchecking.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                var cbControl = sender as CheckBox;

                // The sender is assumed to be the check box; the catch below logs any failure.
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = cbControl.IsChecked.Value;
                // Clearing the text even when the box is checked again means a description is
                // never kept from an earlier toggle.
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting disab cond");

            }

        }

        /// <summary>
        /// The first name is validated on focus loss and on every edit, in the same way as the
        /// title.
        /// </summary>
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }

        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// Marks a blank first name red and disables Save; otherwise Save depends on all required
        /// fields, including the title and the dates.
        /// </summary>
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
                    // As with the title, the full check also clears the first-name border once it
                    // is filled.
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }

                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray; ;

            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }

        }

        /// <summary>
        /// Gives the focused first-name box a black border until the next validation replaces or
        /// clears it.
        /// </summary>
        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// The description box is usable only for the "Other" relationship; any other choice
        /// disables it and empties its text.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var comboBoxControl = sender as ComboBox;

                // The selected item is read as a ComboBoxItem whose content is a string; another
                // item type throws and is only logged.
                string selectedItemText = (string)((ComboBoxItem)comboBoxControl.SelectedItem).Content;

                // The comparison is exact, so only the item whose content is exactly "Other"
                // enables the description.
                if (selectedItemText == "Other")
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;
                }
                else if (RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    // The null check covers selection events raised while InitializeComponent is
                    // still building the page, before the description box is assigned.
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
        /// Rejects typed characters that IsTextAllowed does not accept before they reach the
        /// Communication raw score box; the range check is done in its TextChanged handler.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Marking the input handled stops the characters from being inserted into the
                    // box.
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Checks each change of Communication skipped items against 0 and COMM_MAX. Text that is
        /// not a whole number is ignored here; non-numeric typing is blocked separately by the
        /// PreviewTextInput handler.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    // With COMM_MAX at 78, typing "7" passes and then typing "9" to make "79"
                    // gives the out-of-range message.
                    if (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Emptying the box raises TextChanged again with empty text, which fails
                        // TryParse and ends without a second message.
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same bound and reset behaviour as the skipped count, applied to Communication guessed
        /// items.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Communication raw score against COMM_MAX, passing the subtest name so
        /// the helper's message can name it.
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(control.Text), out errMsg, "Communication"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Community Use raw score; this box may hold "N/A" set by
        /// RefreshAge, which is assigned in code and so does not pass through this filter.
        /// </summary>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Community Use skipped items are bounded by COMMUSE_MAX, 66, the smallest limit alongside
        /// HEALTH_MAX.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    // An entry of "67" fails this check and the box is emptied; "N/A" never
                    // reaches the check because TryParse rejects it.
                    if (!DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Community Use raw score. Setting "N/A" from RefreshAge also raises this
        /// handler, but the text does not parse, so no message appears.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(control.Text), out errMsg, "Community Use"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Functional Academics raw score, one of the three boxes
        /// RefreshAge disables below one year of age.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Functional Academics skipped items are bounded by FA_MAX, 72; values above it are
        /// rejected with a message and cleared.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Functional Academics use the same FA_MAX bound as its skipped and raw
        /// score boxes.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Functional Academics raw score; the subtest name comes from
        /// ACADEMICS_LBL rather than a literal.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(control.Text), out errMsg, ACADEMICS_LBL))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Home Living raw score before it reaches the box.
        /// </summary>
        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Home Living skipped items are bounded by HLSL_MAX, 75.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    // For example, "76" exceeds HLSL_MAX, shows the skipped-items message and
                    // empties the box.
                    if (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Home Living are checked against the same HLSL_MAX bound.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Home Living raw score with HLSL_LBL as the subtest name in the message.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(control.Text), out errMsg, HLSL_LBL))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Health and Safety raw score.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Health and Safety skipped items are bounded by HEALTH_MAX, 66.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Health and Safety use HEALTH_MAX; this handler's name spells
        /// "Guesseditems", which the XAML event hookup must match exactly.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Health and Safety raw score against HEALTH_MAX, naming the subtest in
        /// the message.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(control.Text), out errMsg, "Health and Safety"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Leisure raw score.
        /// </summary>
        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Leisure skipped items are bounded by LEISURE_MAX, 72.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Leisure share the LEISURE_MAX bound.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Leisure raw score; a rejected value is cleared so the model later gets
        /// no Leisure raw score unless it is re-entered.
        /// </summary>
        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(control.Text), out errMsg, "Leisure"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Self-Care raw score.
        /// </summary>
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Self-Care skipped items are bounded by SELFCARE_MAX, 72.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Self-Care use the same SELFCARE_MAX bound.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Self-Care raw score against SELFCARE_MAX, naming the subtest in the
        /// message.
        /// </summary>
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(control.Text), out errMsg, "Self-Care"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Self-Direction raw score.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Self-Direction skipped items are bounded by SELFDIR_MAX, 72.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Self-Direction share the SELFDIR_MAX bound.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Self-Direction raw score against SELFDIR_MAX.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(control.Text), out errMsg, "Self-Direction"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the Social raw score.
        /// </summary>
        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Social skipped items are bounded by SOCIAL_MAX, 72.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for Social use the same SOCIAL_MAX bound.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Social raw score against SOCIAL_MAX.
        /// </summary>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(control.Text), out errMsg, "Social"))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Filters typed input for the WorkMotor raw score, whose value is stored as the model's
        /// Motor raw score.
        /// </summary>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// WorkMotor skipped items are bounded by WKMO_MAX, 78, the largest limit alongside
        /// COMM_MAX.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items for WorkMotor share the WKMO_MAX bound.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(control.Text), out errMsg))
                    {
                        MessageBox.Show(errMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {
                ExceptionHelper.LogException(tbexception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the WorkMotor raw score, naming it with WKMO_LBL in the message.
        /// </summary>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMsg;
                int val;
                var control = sender as TextBox;

                if (Int32.TryParse(control.Text, out val))
                {
                    if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(control.Text), out errMsg, WKMO_LBL))
                    {
                        MessageBox.Show(errMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        control.Text = string.Empty;
                    }
                }
            }
            catch (Exception tbexception)
            {

                ExceptionHelper.LogException(tbexception.Message + "-inputting text");

            }
        }

        /// <summary>
        /// Handles choosing no summary statement, and is also called directly with null arguments
        /// by RefreshAge when the age rules out the current choice. It disables the summary
        /// options, hides both summary labels, recomputes Save and empties FSIQ.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disabling the options container stops the summary date and FSIQ inputs from
                // being edited while no test is chosen.
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
                // Save is recomputed after the labels are hidden; with no test-based summary,
                // RequiredFieldsFilled no longer checks the summary date or FSIQ.
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;

                // unset FSIQ
                FSIQText.Text = string.Empty;
                // Hidden again because clearing FSIQ raises its TextChanged handler, which runs
                // FSIQValidate and can show the label.
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Choosing a test-based summary opens its options. Save is then recomputed, and now also
        /// requires a valid summary date and a non-empty FSIQ.
        /// </summary>
        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Same behaviour as the WISC5 handler for the WPPSI4 choice.
        /// </summary>
        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Same behaviour as the WISC5 handler for the WAIS4 choice.
        /// </summary>
        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Entering the summary month re-applies the summary enabling order of month, then day,
        /// then year.
        /// </summary>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Rebuilds the summary day list for the new month and refreshes Save. It does nothing
        /// while no test-based summary is selected.
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With the None option chosen, summary month changes are ignored entirely and the
                // day list is not rebuilt.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateDays != null)
                    {
                        // The day index is kept across the rebuild and reset to 0 if it no longer
                        // fits, as in the main month handler.
                        var dayIndex = SummaryAssessmentDateDays.SelectedIndex;
                        SummaryAssessmentDateDays.Items.Clear();
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                        SummaryAssessmentDateDays.SelectedIndex = dayIndex >= SummaryAssessmentDateDays.Items.Count ? 0 : dayIndex;

                        // Because && binds tighter than ||, this condition is true whenever a
                        // month is selected; only a month reset to its title entry takes the else
                        // branch.
                        if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0
                                                                        || SummaryAssessmentDateMonth.SelectedIndex > 0)
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled();
                        }
                        else
                        {
                            // With the month reset, Save is disabled and the summary boxes are
                            // marked red directly, without calling RequiredFieldsFilled.
                            SaveButton.IsEnabled = false;
                            SetSummaryAssessmentDateValidState(false);
                        }

                        SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;

                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                    "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Entering the summary day box re-applies the summary enabling order.
        /// </summary>
        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Refreshes Save after a summary day change. It recomputes Save only for a complete
        /// summary date; otherwise it disables Save and marks the date red.
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The year is opened on any day change and corrected by
                    // EnableSummaryAssessmentDateFields at the end.
                    SummaryAssessmentDateYear.IsEnabled = true;

                    // Unlike the month and year handlers, this test needs all three parts; for
                    // example, day index 0 disables Save even with month and year chosen.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }

                    SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;

                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Refreshes Save after a summary year change for a test-based summary; with None chosen it
        /// only hides the summary label.
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Because && binds tighter than ||, any selected year satisfies this test;
                    // only a year reset to its title entry disables Save here.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0 ||
                        SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }

                    SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;

                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // With no test-based summary, a leftover summary-date error is hidden, since
                    // that date is not checked.
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Applies the same month, then day, then year order to the summary date: days open after a
        /// month is chosen, and the year after a day.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// While typing, validation runs in its text-changed mode; focus loss and preview focus
        /// loss run the full check below.
        /// </summary>
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate(false);
        }

        /// <summary>
        /// Validates before keyboard focus actually leaves, so the value is checked even when focus
        /// moves in a way that may not raise LostFocus first.
        /// </summary>
        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate(false);
        }

        /// <summary>
        /// Asks FSIQValidationHelper whether the FSIQ text fits the chosen test, passing all three
        /// radio states and whether the call came from typing. On success it hides the label and
        /// returns true. On failure it shows the label and empties the text. Either way it then
        /// recomputes Save.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool result = false;
            try
            {
                // The three IsChecked values are passed as nullable bools, so the helper receives
                // the radio states exactly as they are.
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked,
                    isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    result = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    // Emptying the text raises TextChanged, which calls this method again in
                    // text-changed mode with an empty value.
                    FSIQText.Text = string.Empty;
                }

                // Save is refreshed on every call, so a cleared FSIQ disables it through
                // RequiredFieldsFilled's empty-FSIQ check.
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = (SaveButton.IsEnabled) ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
            return result;
        }

        /// <summary>
        /// Blocks characters not accepted by IsTextAllowed in the Communication skipped-items box;
        /// unlike the raw score filters, a failure here is shown to the user through
        /// LogAndShowException.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Blocks characters not accepted by IsTextAllowed in the Communication guessed-items box;
        /// the message names guessed items but keeps the raw score caption.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Community Use skipped items; the range against COMMUSE_MAX is checked
        /// afterwards in its TextChanged handler.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Community Use guessed items, paired with the COMMUSE_MAX range check on
        /// text change.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Functional Academics skipped items, paired with the FA_MAX range check.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Functional Academics guessed items, paired with the FA_MAX range check.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Home Living skipped items, paired with the HLSL_MAX range check.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Home Living guessed items, paired with the HLSL_MAX range check.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Health and Safety skipped items, paired with the HEALTH_MAX range
        /// check.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Health and Safety guessed items; its name uses the same "Guesseditems"
        /// spelling as the matching TextChanged handler.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Leisure skipped items, paired with the LEISURE_MAX range check.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Leisure guessed items, paired with the LEISURE_MAX range check.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Self-Care skipped items, paired with the SELFCARE_MAX range check.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Self-Care guessed items, paired with the SELFCARE_MAX range check.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Self-Direction skipped items, paired with the SELFDIR_MAX range check.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Self-Direction guessed items, paired with the SELFDIR_MAX range check.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Social skipped items, paired with the SOCIAL_MAX range check.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for Social guessed items, paired with the SOCIAL_MAX range check.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for WorkMotor skipped items, paired with the WKMO_MAX range check.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Input filter for WorkMotor guessed items, paired with the WKMO_MAX range check.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.");
            }
        }

        /// <summary>
        /// Marks the three assessment-date boxes and their label as one unit, either red with the
        /// label shown or reset with it hidden. The parameter defaults to false, so a call without
        /// an argument marks the date invalid.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (!isValid) {
                AssessmentDateMonth.BorderBrush = Brushes.Red;
                AssessmentDateDays.BorderBrush = Brushes.Red;
                AssessmentDateYear.BorderBrush = Brushes.Red;

                AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
            else
            {
                // TextBox.BorderBrushProperty resolves to the inherited
                // Control.BorderBrushProperty, so clearing it works on these combo boxes and
                // restores their styled border.
                AssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                AssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);

                AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Does the same for the summary date boxes and their label. It is called by
        /// RequiredFieldsFilled and by the summary date handlers when a part is reset.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (!isValid)
            {
                SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                SummaryAssessmentDateYear.BorderBrush = Brushes.Red;

                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
            else
            {
                SummaryAssessmentDateMonth.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateDays.ClearValue(TextBox.BorderBrushProperty);
                SummaryAssessmentDateYear.ClearValue(TextBox.BorderBrushProperty);

                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
        }
    }
}
