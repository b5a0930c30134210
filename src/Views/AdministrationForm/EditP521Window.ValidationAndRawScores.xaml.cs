/*
 * Validates the P521 edit form and checks its score inputs as the user types. RequiredFieldsFilled
 * and IsSaveFormValid both read the assessment date combo boxes and call
 * AgeCalculationHelper.RefreshAge, which writes the window's shared ageYear and ageMonth fields.
 * RequiredFieldsFilled paints red borders and decides whether Save is enabled. IsSaveFormValid
 * gathers the names of failing fields into one message for a save attempt. The summary date and
 * FSIQ are checked only while one of the three summary statement boxes is ticked, and score boxes
 * reject non-numeric keystrokes and clear numbers outside 0 to their domain's maximum.
 */
using Dravitec.Helpers;
using Dravitec.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    public partial class EditP521Window : Window
    {
        #region Helper Methods

        /// <summary>
        /// Decides whether the required inputs are complete and marks each failing control. Title
        /// and first name need at least one non-space character. The assessment date needs a year,
        /// month and day picked and must pass both AgeCalculationHelper checks. The summary date
        /// and FSIQ are added only when a summary statement box is ticked. isSaveClick is passed on
        /// to validateAgeDate.
        /// </summary>
        private bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            // Starts true and is only ever lowered, so the result is the AND of every check below.
            // The checks keep running after one fails, so every bad field is highlighted in a
            // single pass.
            bool isFilled = true;
            try
            {
                // 3. Reports -Title and First Name. At least 1 character each.
                if (string.IsNullOrEmpty(this.TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    isFilled = false;
                }
                else
                {
                    // ClearValue removes the local red brush, so the border falls back to whatever
                    // the style or template supplies instead of a fixed colour.
                    this.TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }
                if (string.IsNullOrEmpty(this.FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    isFilled = false;
                }
                else
                {
                    this.FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }

                // Assessment Date
                string assessmentMonth = AssessmentDateMonth.SelectedIndex.ToString();
                // Year and day go through SelectedValue before the index tests below. With nothing
                // selected, SelectedValue is null and ToString throws, so the catch returns false.
                // The month is passed as its index in string form; for example, index 3 is passed
                // as "3".
                string assessmentYear = this.AssessmentDateYear.SelectedValue.ToString();
                string assessmentDay = this.AssessmentDateDays.SelectedValue.ToString();
                bool isAssessmentDateChanged = false;
                // Index 0 counts as no choice, and -1 (no selection) also fails the <= 0 test. The
                // || chain short-circuits: if any index fails, RefreshAge is never called and
                // ageYear/ageMonth keep their previous values. RefreshAge runs before
                // validateAgeDate and receives true as its last argument.
                if (AssessmentDateYear.SelectedIndex <= 0 ||
                    AssessmentDateMonth.SelectedIndex <= 0 ||
                    AssessmentDateDays.SelectedIndex <= 0 ||
                    !AgeCalculationHelper.RefreshAge(assessmentMonth,
                                                             assessmentYear,
                                                             assessmentDay,
                                                             out ageYear,
                                                             out ageMonth,
                                                             true) ||
                    !AgeCalculationHelper.validateAgeDate(assessmentDay,
                                                             assessmentYear,
                                                             assessmentMonth, isSaveClick))
                {
                    this.SetAssessmentDateValidState(false);
                    // Records that the main date already failed, so the summary date check below
                    // receives false for its save-click flag. For example, on a save click with a
                    // bad main date, the summary check is called with false rather than true.
                    isAssessmentDateChanged = true;
                    isFilled = false;
                }
                else
                {
                    this.SetAssessmentDateValidState(true);
                }

                // 3. Reports - Summary Score
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                // IsChecked is a bool?, and .Value throws if a box is in the null (indeterminate)
                // state. That exception ends in the catch, and the method returns false.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Summary Score Date
                    assessmentMonth = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    assessmentYear = this.SummaryAssessmentDateYear.SelectedValue.ToString();
                    assessmentDay = this.SummaryAssessmentDateDays.SelectedValue.ToString();
                    // Uses the same index <= 0 test as the main date, but only validateAgeDate
                    // runs here, with no RefreshAge call, so the shared age fields are not
                    // touched.
                    if (SummaryAssessmentDateYear.SelectedIndex <= 0 ||
                        SummaryAssessmentDateMonth.SelectedIndex <= 0 ||
                        SummaryAssessmentDateDays.SelectedIndex <= 0 ||
                        !AgeCalculationHelper.validateAgeDate(
                            assessmentDay,
                            assessmentYear,
                            assessmentMonth,
                            isSaveClick && !isAssessmentDateChanged))
                    {
                        this.SetSummaryAssessmentDateValidState(false);
                        isFilled = false;
                    }
                    else
                    {
                        this.SetSummaryAssessmentDateValidState(true);
                    }

                    // Total FSIQ score
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        // Only emptiness is tested here. The FSIQ value itself is checked by
                        // FSIQValidate in IsSaveFormValid.
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        isFilled = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.ClearValue(Control.BorderBrushProperty);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception, such as a null combo selection, is logged by message only and
                // reported as not filled. Callers therefore see a false result instead of an
                // exception.
                ExceptionHelper.LogException(exception.Message);
                isFilled = false;
            }
            return isFilled;
        }

        /// <summary>
        /// Save-time validation. It rechecks the assessment date and enforces the age range, then
        /// rechecks the summary date and FSIQ when a summary box is ticked. Failing field names are
        /// collected into a comma-separated list. When showMsg is true and something failed, the
        /// list goes to FormValidationHelper.ShowValidationMsg together with the date error kind
        /// and the raw date parts, unless the comparison flag below suppresses it.
        /// </summary>
        private bool IsSaveFormValid(bool showMsg = true)
        {
            bool IsValid = true;
            try
            {
                //Scoring
                string invalidFields = string.Empty;

                //Scoring - Date
                bool isInvalidAssessmentDate = false;
                // These flags separate a date that fails the helper checks from a valid date whose
                // age falls outside the range, so the message helper is told which case occurred.
                bool isInvalidSummaryAssessmentDate = false;
                bool isAgeOutOfRange = false;
                string assessmentMonth = AssessmentDateMonth.SelectedIndex.ToString();
                string assessmentYear = this.AssessmentDateYear.SelectedValue.ToString();
                string assessmentDay = this.AssessmentDateDays.SelectedValue.ToString();
                // Here RefreshAge gets false as its last argument and validateAgeDate uses its
                // default third argument, unlike the true and isSaveClick passed in
                // RequiredFieldsFilled. On success, ageYear holds the value the range test reads
                // next.
                if (AgeCalculationHelper.RefreshAge(assessmentMonth, assessmentYear, assessmentDay, out ageYear, out ageMonth, false) &&
                    AgeCalculationHelper.validateAgeDate(assessmentDay, assessmentYear, assessmentMonth))
                {
                    // Both bounds are inclusive: an ageYear equal to MIN_AGE or MAX_AGE passes.
                    // ageMonth plays no part in this test.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        // Rater date is not valid, add to error message to be shown if show message is true
                        isAgeOutOfRange = true;
                        // A comma is added only when something is already listed. With two
                        // failures the text reads "Assessment Date, FSIQ", and it never starts
                        // with a comma.
                        invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                        invalidFields += "Assessment Date";
                        IsValid = false;
                        this.SetAssessmentDateValidState(false);
                    }
                    else
                    {
                        this.SetAssessmentDateValidState(true);
                    }
                }
                else
                {
                    // Rater date is not valid, add to error message to be shown if show message is true
                    isInvalidAssessmentDate = true;
                    this.SetAssessmentDateValidState(false);
                    invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                    invalidFields += "Assessment Date";
                    IsValid = false;
                }

                // These stay null when no summary box is ticked, and ShowValidationMsg still
                // receives them as null.
                string summaryMonth = null;
                string summaryYear = null;
                string summaryDay = null;
                //Report
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summaryYear = this.SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDay = this.SummaryAssessmentDateDays.SelectedValue.ToString();

                    // The summary age goes into these locals and is then discarded, so the
                    // window's ageYear and ageMonth keep the result for the main assessment date.
                    int year = 0, month = 0;
                    if (!AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDay, out year, out month, false)
                        || !AgeCalculationHelper.validateAgeDate(summaryDay, summaryYear, summaryMonth))
                    {
                        isInvalidSummaryAssessmentDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                        invalidFields += "Summary AssessmentXDate";
                        IsValid = false;
                    }

                    // FSIQ validity comes from FSIQValidate, called with false. On failure this
                    // method only makes the label visible and adds "FSIQ" to the list.
                    if (!this.FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        invalidFields += string.IsNullOrEmpty(invalidFields) ? string.Empty : ", ";
                        invalidFields += "FSIQ";
                        IsValid = false;
                    }
                }

                if (!IsValid)
                {
                    //Check weather validate is triggered from SaveEditForm's Comparison function
                    if (showMsg)
                    {
                        // An application-wide property acts as a one-shot suppression flag. When
                        // it is true, this call skips the dialog and resets it to false, so the
                        // next failed validation shows its message again. A missing property
                        // counts as false. A value that Convert.ToBoolean cannot convert throws
                        // and ends in the catch.
                        bool ComparisonSaveEditFormOK = Application.Current.Properties["ComparisonSaveEditFormOK"] != null && Convert.ToBoolean(Application.Current.Properties["ComparisonSaveEditFormOK"]);
                        if (ComparisonSaveEditFormOK)
                        {
                            Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                        }
                        else
                        {
                            FormValidationHelper.ShowValidationMsg(invalidFields, isAgeOutOfRange, isInvalidAssessmentDate, assessmentMonth, assessmentDay, assessmentYear, isInvalidSummaryAssessmentDate,
                                summaryMonth, summaryDay, summaryYear);
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // The suffix marks log entries from this method, and an exception counts as an
                // invalid form.
                ExceptionHelper.LogException(exception.Message + "-Invalid form error");
                IsValid = false;
            }
            return IsValid;
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Ties the description box to the checkbox: ticking enables it and unticking disables it.
        /// The text is cleared on every change, so an earlier description is lost even when the box
        /// is ticked again. A sender that is not a CheckBox gives null, and the resulting exception
        /// is shown as the generic warning.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                var checkbox = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = checkbox.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", string.Format("Inputs invalid, please check and retry."), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Runs on LostFocus, not on selection change, so the work motor fields update only once
        /// focus leaves the combo. The status is matched on exact item text, so only "Part-time
        /// job" or "Full-time job" enables the three fields.
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var combo = sender as ComboBox;
                ComboBoxItem comboBoxItem = (ComboBoxItem)combo.SelectedItem;
                // A null SelectedItem makes the Content access throw, which is caught and shown as
                // the generic warning.
                if (comboBoxItem.Content.ToString() == "Part-time job" || comboBoxItem.Content.ToString() == "Full-time job")
                {
                    // Re-enabling replaces the "N/A" placeholder with empty text but keeps any
                    // real score already typed. For example, "N/A" becomes "" while "14" stays.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                else
                {
                    // Any other status disables all three fields, puts "N/A" in the raw score and
                    // empties the skipped and guessed counts.
                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    WorkMotorRawScoreTextBox.Text = "N/A";
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", string.Format("Inputs invalid, please check and retry."), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Setting e.Handled stops a keystroke that IsTextAllowed rejects before it reaches the
        /// TextBox, and a dialog explains why it was refused.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var administrationFormService = new AdministrationFormService();

                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", string.Format("Inputs invalid, please check and retry."), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Uses the same keystroke filter as the education box, with its own message wording.
        /// </summary>
        private void RaterAgeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var administrationFormService = new AdministrationFormService();

                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Rater Age must be numeric", "Invalid Rater Age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", string.Format("Inputs invalid, please check and retry."), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Validation runs both on leaving the box and on every edit, so Save reflects the first
        /// name at once.
        /// </summary>
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.FirstNameValidate();
        }

        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.FirstNameValidate();
        }

        /// <summary>
        /// Enables Save only when the first name is non-blank and RequiredFieldsFilled, called
        /// without the save-click flag, passes for the whole form. That call also repaints every
        /// required field's border. A blank name skips the full check entirely. The Save text turns
        /// white when Save is enabled and gray when it is not.
        /// </summary>
        private void FirstNameValidate()
        {
            try
            {
                if (string.IsNullOrEmpty(this.FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    this.SaveButton.IsEnabled = false;
                }
                else
                {
                    this.SaveButton.IsEnabled = this.RequiredFieldsFilled();
                }
                this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows a black border while the box has focus. The next TextChanged or LostFocus
                // validation replaces it with red if the name is blank, or with the style's
                // default otherwise.
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", string.Format("Inputs invalid, please check and retry."), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Only the item text "Other" enables the description box; any other choice disables and
        /// empties it. Content is cast directly to string, so non-string content throws into the
        /// catch.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var combo = sender as ComboBox;
                string del = (string)((ComboBoxItem)combo.SelectedItem).Content;
                if (del == "Other")
                {
                    this.RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;

                }
                else if (this.RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    this.RelationshipToTheIndividualDescriptionTextBox.IsEnabled = false;
                    this.RelationshipToTheIndividualDescriptionTextBox.Text = "";
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", string.Format("Inputs invalid, please check and retry."), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        #region Communication

        /// <summary>
        /// Only text allowed by IsTextAllowed reaches the Communication raw score. A rejected
        /// keystroke is dropped and explained in a dialog, and exceptions here are only logged,
        /// with no dialog.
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
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// TryParse runs first, so empty, non-numeric or int-overflowing text such as "99999999999"
        /// skips the range check and stays as typed. A signed entry like "-3" does parse and goes
        /// on to IsRangeValid with the bounds 0 and COMM_MAX.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblSkippedItem = sender as TextBox;
                bool num = int.TryParse(lblSkippedItem.Text, out temp);
                // Convert.ToInt32 parses the same text a second time. It cannot fail here because
                // TryParse already succeeded, and temp holds the same number.
                if (num && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(lblSkippedItem.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // The whole entry is cleared, not just the last digit. For example, if "5"
                    // becomes "50" and 50 is out of range, the box ends up empty. Clearing raises
                    // TextChanged again, but empty text fails to parse, so the handler stops
                    // there.
                    lblSkippedItem.Text = string.Empty;
                }

            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items use the same ceiling, COMM_MAX, as skipped items and the Communication raw
        /// score.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblGuessItems = sender as TextBox;
                bool num = int.TryParse(lblGuessItems.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(lblGuessItems.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblGuessItems.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }
        
        // MAX SCORE: 72
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The raw-score version passes "Communication" as an extra argument to IsRangeValid.
            // UpdateScoreButton then runs whether the value was kept, cleared or never parsed, so
            // the score button tracks every edit. When the box is cleared, UpdateScoreButton runs
            // twice: once in the re-raised event and once here.
            string errMessage;
            int temp = 0;
            try
            {
                var commRawScoreTextBox = sender as TextBox;
                bool num = int.TryParse(commRawScoreTextBox.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(commRawScoreTextBox.Text), out errMessage, "Communication"))
                {
                    MessageBox.Show(errMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    commRawScoreTextBox.Text = string.Empty;
                }
                this.UpdateScoreButton();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }


        #endregion
        #region Community Use

        /// <summary>
        /// Applies the same numeric keystroke filter to the Community Use raw score.
        /// </summary>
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
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Skipped Community Use items are bounded by COMMUSE_MAX, the same ceiling as that
        /// domain's raw score. Unparseable text is left alone.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblSkippedItem = sender as TextBox;
                bool num = int.TryParse(lblSkippedItem.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(lblSkippedItem.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblSkippedItem.Text = string.Empty;
                }

            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Community Use items share COMMUSE_MAX. An out-of-range number is reported and
        /// the box emptied.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblGuessItems = sender as TextBox;
                bool num = int.TryParse(lblGuessItems.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(lblGuessItems.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblGuessItems.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The locals are declared inside the try here, but the flow is the same as the other
        /// raw-score handlers: range 0 to COMMUSE_MAX with the "Community Use" text, then
        /// UpdateScoreButton.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string errMessage;
                int temp = 0;
                var commUseRawScoreTextBox = sender as TextBox;
                bool num = int.TryParse(commUseRawScoreTextBox.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(commUseRawScoreTextBox.Text), out errMessage, "Community Use"))
                {
                    MessageBox.Show(errMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    commUseRawScoreTextBox.Text = string.Empty;
                }
                this.UpdateScoreButton();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }
        #endregion
        #region Functional Academics

        /// <summary>
        /// Numeric keystroke filter for the Functional Academics raw score.
        /// </summary>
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
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Functional Academics skipped items are checked against 0 to FA_MAX once the text parses
        /// as an int.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblSkippedItem = sender as TextBox;
                bool num = int.TryParse(lblSkippedItem.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(lblSkippedItem.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblSkippedItem.Text = string.Empty;
                }

            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items use the same FA_MAX ceiling. Clearing the box re-raises TextChanged
        /// harmlessly, because empty text does not parse.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblGuessItems = sender as TextBox;
                bool num = int.TryParse(lblGuessItems.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(lblGuessItems.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblGuessItems.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Passes the ACADEMICS_LBL constant rather than a literal as the extra IsRangeValid
        /// argument, then refreshes the score button after every edit.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var feaRawScoreTextBox = sender as TextBox;
                bool num = int.TryParse(feaRawScoreTextBox.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(feaRawScoreTextBox.Text), out errMessage, ACADEMICS_LBL))
                {
                    MessageBox.Show(errMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    feaRawScoreTextBox.Text = string.Empty;
                }
                this.UpdateScoreButton();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }
        #endregion
        #region Home Living

        /// <summary>
        /// Numeric keystroke filter for the Home Living raw score.
        /// </summary>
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
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Home Living skipped items are bounded by HLSL_MAX, the same ceiling used for that
        /// domain's guessed items and raw score.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblSkippedItem = sender as TextBox;
                bool num = int.TryParse(lblSkippedItem.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(lblSkippedItem.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblSkippedItem.Text = string.Empty;
                }

            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Home Living items use HLSL_MAX, and an out-of-range number is replaced with
        /// empty text.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblGuessItems = sender as TextBox;
                bool num = int.TryParse(lblGuessItems.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(lblGuessItems.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblGuessItems.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks against 0 to HLSL_MAX with the HLSL_LBL text passed to IsRangeValid, then calls
        /// UpdateScoreButton.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var hllRawScoreTextBox = sender as TextBox;
                bool num = int.TryParse(hllRawScoreTextBox.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(hllRawScoreTextBox.Text), out errMessage, HLSL_LBL))
                {
                    MessageBox.Show(errMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    hllRawScoreTextBox.Text = string.Empty;
                }
                this.UpdateScoreButton();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }


        #endregion
        #region Health and Safety

        /// <summary>
        /// Numeric keystroke filter for the Health and Safety raw score.
        /// </summary>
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
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Health and Safety skipped items are bounded by HEALTH_MAX once the text parses as an
        /// int.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblSkippedItem = sender as TextBox;
                bool num = int.TryParse(lblSkippedItem.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(lblSkippedItem.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblSkippedItem.Text = string.Empty;
                }

            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Health and Safety items share HEALTH_MAX, and an out-of-range value clears the
        /// box.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblGuessItems = sender as TextBox;
                bool num = int.TryParse(lblGuessItems.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(lblGuessItems.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblGuessItems.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks against 0 to HEALTH_MAX, passing "Health and Safety" to IsRangeValid, then calls
        /// UpdateScoreButton.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var psRawScoreTextBox = sender as TextBox;
                bool num = int.TryParse(psRawScoreTextBox.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(psRawScoreTextBox.Text), out errMessage, "Health and Safety"))
                {
                    MessageBox.Show(errMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    psRawScoreTextBox.Text = string.Empty;
                }
                this.UpdateScoreButton();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }



        #endregion
        #region Leisure

        /// <summary>
        /// Numeric keystroke filter for the Leisure raw score.
        /// </summary>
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
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Leisure skipped items are checked against 0 to LEISURE_MAX, and text that does not parse
        /// is left as typed.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblSkippedItem = sender as TextBox;
                bool num = int.TryParse(lblSkippedItem.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(lblSkippedItem.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblSkippedItem.Text = string.Empty;
                }

            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed Leisure items share the LEISURE_MAX ceiling, and an out-of-range value is
        /// reported and cleared.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string errMessage;
            int temp = 0;
            try
            {
                var lblGuessItems = sender as TextBox;
                bool num = int.TryParse(lblGuessItems.Text, out temp);
                if (num && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(lblGuessItems.Text), out errMessage))
                {
                    MessageBox.Show(errMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    lblGuessItems.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogException(exception.Message + "-inputting text");
            }
        }

        #endregion

        #endregion
    }
}
