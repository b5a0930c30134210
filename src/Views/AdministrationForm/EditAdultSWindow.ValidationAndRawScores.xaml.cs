/*
 * Validates the adult edit form before a save and checks each per-domain score box as the user
 * types. IsSaveFormValid checks the assessment date and, when any summary statement box is ticked,
 * also the summary date and FSIQ. It gathers the names of failing fields into one comma-separated
 * message for FormValidationHelper.ShowValidationMsg, and it stores the computed age in the
 * window's ageYear and ageMonth fields. Handlers for employment status, disabling conditions and
 * gender enable, clear or reveal dependent controls. For each domain, a PreviewTextInput handler
 * drops rejected keystrokes, and TextChanged handlers range-check counts from 0 up to that
 * domain's maximum constant, clearing text that is out of range.
 */
namespace Dravitec.Views.AdministrationForm
{
    using Dravitec.Helpers;
    using Dravitec.Services;
    using Dravitec.Views.AdministrationForm;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class EditAdultSWindow : Window
    {
        /// <summary>
        /// Returns true only when every check passes. With showMsg false, the validation labels and
        /// date state are still updated but no dialog appears. Any exception thrown while reading
        /// controls, such as a date combo box with no selected value, is logged and makes the
        /// result false.
        /// </summary>
        private bool IsSaveFormValid(bool showMsg = true)
        {
            // Starts true and is only ever lowered. Each check runs whatever the earlier ones
            // found, so one pass flags every bad field and sets every matching indicator.
            bool result = true;
            try
            {
                // Collects the names of failing fields: a bad assessment date plus a failing FSIQ
                // gives "Assessment Date, FSIQ".
                string errorMsg = string.Empty;
                bool isAgeOutOfRange = false;
                bool isInvalidAssessmentDate = false;
                bool isInvalidSummaryAssessmentDate = false;
                // The month is taken as its list position (SelectedIndex), while year and day use
                // SelectedValue. A null SelectedValue makes ToString throw, and the catch below
                // turns that into a false result.
                string assessmentMonth = AssessmentDateMonth.SelectedIndex.ToString();
                string assessmentYear = AssessmentDateYear.SelectedValue.ToString();
                string assessmentDay = AssessmentDateDays.SelectedValue.ToString();
                // Both helper checks must succeed. RefreshAge writes the window's ageYear and
                // ageMonth fields through its out parameters, so those fields are refreshed even
                // when validateAgeDate then rejects the date. The two calls take day, month and
                // year in different argument orders.
                if (AgeCalculationHelper.RefreshAge(assessmentMonth, assessmentYear, assessmentDay, out ageYear, out ageMonth, false)
                    && AgeCalculationHelper.validateAgeDate(assessmentDay, assessmentYear, assessmentMonth, false))
                {
                    // The bounds are inclusive: an age equal to MIN_AGE or MAX_AGE passes. An
                    // out-of-range age sets its own flag rather than isInvalidAssessmentDate, and
                    // both flags go to the message helper.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        isAgeOutOfRange = true;
                        // The first name goes in with no separator; each later one is preceded by
                        // ", ".
                        errorMsg += string.IsNullOrEmpty(errorMsg) ? string.Empty : ", ";
                        errorMsg = errorMsg + "Assessment Date";
                        result = false;
                        // Called with false here and with true in the else branch, so a date that
                        // passes resets the state left by an earlier failed check.
                        SetAssessmentDateValidState(false);
                    }
                    else SetAssessmentDateValidState(true);
                }
                else
                {
                    // Reached when either helper rejects the date. This counts as an invalid date
                    // rather than an out-of-range age, so isAgeOutOfRange stays false.
                    isInvalidAssessmentDate = true;
                    SetAssessmentDateValidState(false);
                    errorMsg += string.IsNullOrEmpty(errorMsg) ? string.Empty : ", ";
                    errorMsg = errorMsg + "Assessment Date";
                    result = false;
                }
                // These stay null when no summary statement is ticked, and they are passed to
                // ShowValidationMsg in that state.
                string summaryMonth = null;
                string summaryYear = null;
                string summaryDay = null;
                // IsChecked is a nullable bool, so reading .Value on a box in the indeterminate
                // (null) state throws, ending in the catch with a false result. The summary date
                // and FSIQ are only checked when at least one of the three boxes is ticked.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    // Uses the same SelectedIndex and SelectedValue split as the assessment date,
                    // so an empty combo box throws here too.
                    summaryYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDay = SummaryAssessmentDateDays.SelectedValue.ToString();
                    // Locals keep the summary date's computed age from overwriting the ageYear and
                    // ageMonth fields set from the assessment date.
                    int _ageYear = 0, _ageMonth = 0;
                    if (!AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDay, out _ageYear, out _ageMonth, false)
                    || !AgeCalculationHelper.validateAgeDate(summaryDay, summaryYear, summaryMonth, false))
                    {
                        isInvalidSummaryAssessmentDate = true;
                        // The label is only ever made visible here; this method never hides it
                        // again when the summary date later passes.
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        errorMsg += string.IsNullOrEmpty(errorMsg) ? string.Empty : ", ";
                        errorMsg = errorMsg + "Summary AssessmentXDate";
                        result = false;
                    }
                    // FSIQ is required only alongside a summary statement. On failure its own
                    // label is shown here, and "FSIQ" joins the message.
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        errorMsg += string.IsNullOrEmpty(errorMsg) ? string.Empty : ", ";
                        errorMsg = errorMsg + "FSIQ";
                        result = false;
                    }
                }

                // No dialog appears when every check passed or when the caller passed showMsg as
                // false.
                if (!result)
                {
                    if (showMsg)
                    {
                        // Reads an application-wide flag. When it is present and true, it
                        // suppresses the dialog for this one failure and is then reset to false,
                        // so the next failed validation shows the message again. A missing entry
                        // counts as false.
                        bool ComparisonSaveEditFormOK = Application.Current.Properties["ComparisonSaveEditFormOK"] != null && Convert.ToBoolean(Application.Current.Properties["ComparisonSaveEditFormOK"]);
                        if (ComparisonSaveEditFormOK)
                            Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                        else
                            FormValidationHelper.ShowValidationMsg(errorMsg, isAgeOutOfRange, isInvalidAssessmentDate, assessmentMonth, assessmentDay, assessmentYear, isInvalidSummaryAssessmentDate, summaryMonth, summaryDay, summaryYear);
                    }
                }
            }
            catch (Exception exp)
            {
                // Only logged: no dialog appears even with showMsg true, and any labels set before
                // the exception stay as they are.
                ExceptionHelper.LogException(exp.Message + "-Invalid form error");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Ties the description box to the checkbox. The text is cleared on every change, checking
        /// as well as unchecking, so re-checking always starts with an empty description.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a CheckBox gives null here; the exception that follows is
                // logged and shown as a warning dialog.
                var checkBox = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = checkBox.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Runs when focus leaves the combo box rather than on each selection change, so the
        /// dependent controls update only after the user moves on.
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var comboBox = sender as ComboBox;
                // Each branch below sets IsEnabled again, so this value remains only if reading
                // the selected item throws, for example when nothing is selected.
                EmploymentStatusDescribeTextBox.IsEnabled = comboBox.SelectedIndex > 1;
                // Assumes every item is a ComboBoxItem. Any other item type, or a null selection,
                // throws and ends in the warning dialog.
                var employmentStatusSelectedComboBoxItem = (ComboBoxItem)comboBox.SelectedItem;
                // Matching is on the item's displayed Content, so these literals must stay in step
                // with the text of the combo box items.
                if (employmentStatusSelectedComboBoxItem.Content.ToString() == "Part-time job"
                    || employmentStatusSelectedComboBoxItem.Content.ToString() == "Full-time job")
                {
                    // Only the "N/A" placeholder is removed, so a score already entered is kept
                    // when switching between the two job options.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                    // In both job cases the description box is locked and emptied.
                    EmploymentStatusDescribeTextBox.IsEnabled = false;
                    EmploymentStatusDescribeTextBox.Text = "";
                }
                else
                {
                    // "Other" enables the description box but keeps whatever text it already
                    // holds.
                    if (employmentStatusSelectedComboBoxItem.Content.ToString() == "Other")
                    {
                        EmploymentStatusDescribeTextBox.IsEnabled = true;
                    }
                    else
                    {
                        EmploymentStatusDescribeTextBox.IsEnabled = false;
                        EmploymentStatusDescribeTextBox.Text = "";
                    }
                    // Any status other than a job locks the three work motor boxes. The raw score
                    // shows "N/A" and the skipped and guessed counts are emptied, discarding
                    // earlier entries.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The label's visibility follows EmploymentStatusComboBox, not the box that lost focus. It
        /// is hidden when that index is above 0 and visible at index 0 or with no selection (-1).
        /// </summary>
        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                GenderValidationLabel.Visibility = EmploymentStatusComboBox.SelectedIndex > 0 ? Visibility.Hidden : Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// PreviewTextInput fires before typed text reaches the box. Setting e.Handled rejects the
        /// input, so the box keeps its previous text.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var formSvc = new AdministrationFormService();
                // IsTextAllowed sees only the newly typed characters, not the box's full content.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Set after the message box is closed, so the rejected character never appears
                    // in the box.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Failures in these two demographic handlers show a warning dialog, while the
                // score handlers further down only log.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Applies the same numeric-only keystroke rule as the education field, with its own
        /// message and title.
        /// </summary>
        private void RaterAgeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var formSvc = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Rater Age must be numeric", "Invalid Rater Age",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// This numeric guard is repeated for each domain's raw score box. Unlike the two handlers
        /// above, it logs exceptions without showing a dialog.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks the skipped count against 0..COMM_MAX on every edit. Keystrokes are checked one
        /// at a time: typing "1" then "5" tests 1 and then 15, and if 15 exceeds COMM_MAX the whole
        /// box is emptied, not just the last digit.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                // TryParse guards the conversion below. Empty, non-numeric or beyond-Int32 text
                // skips the range check and shows no message.
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // "none" is passed as the label argument here, where the raw score handlers pass
                // the domain's name. IsRangeValid fills _message with the text the dialog shows.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Emptying the box raises TextChanged again, but the empty text fails
                    // TryParse, so no second dialog appears.
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Uses the same COMM_MAX bound and flow as the skipped count; only the dialog title
        /// differs.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The raw score shares the 0..COMM_MAX bound with the skipped and guessed counts, but
        /// passes "Communication" as the label for the range message.
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(textBox.Text), out _message, "Communication"))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

                // Called after every edit, including non-numeric text and the clear that follows a
                // rejected value, so it runs once the box holds its final text for the edit.
                UpdateScoreButton();
            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the community use raw score, with the same messages and
        /// log-only error handling as the communication guard.
        /// </summary>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Community use counts are bounded by COMMUSE_MAX instead of COMM_MAX. Otherwise the
        /// parse, check, dialog and clear steps match the communication handlers.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The guessed count shares COMMUSE_MAX with the skipped count and the raw score of this
        /// domain.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // Passes "Community Use" as the label that IsRangeValid works into its message.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(textBox.Text), out _message, "Community Use"))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

                // Runs even when the text was just cleared, so a rejected score still updates the
                // button for the now empty box.
                UpdateScoreButton();
            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the functional academics raw score.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {

                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Functional academics counts are bounded by FA_MAX, and the same bound applies to all
        /// three boxes of this domain.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same FA_MAX bound and flow as the skipped count; only the dialog title differs.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // The label comes from the ACADEMICS_LBL constant rather than from a literal, as
                // most other domains use.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(textBox.Text), out _message, ACADEMICS_LBL))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

                // Called after every edit here too, whether or not the range check cleared the
                // box.
                UpdateScoreButton();
            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the home living raw score.
        /// </summary>
        private void HomeLivingRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Home living counts are bounded by HLSL_MAX and otherwise follow the shared parse, check
        /// and clear steps.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Shares HLSL_MAX with the skipped count and the raw score.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // The label comes from the HLSL_LBL constant, and the bound is the HLSL_MAX used
                // by the other home living boxes.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(textBox.Text), out _message, HLSL_LBL))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

                // Runs after the range check, so a rejected value has already been cleared when
                // the button is updated.
                UpdateScoreButton();
            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the health and safety raw score.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Health and safety counts are bounded by HEALTH_MAX.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Shares HEALTH_MAX with the skipped count and the raw score.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // Passes "Health and Safety" as the label for the range message.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(textBox.Text), out _message, "Health and Safety"))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

                // Called after every edit, including when the range check emptied the box.
                UpdateScoreButton();
            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the leisure raw score.
        /// </summary>
        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Leisure counts are bounded by LEISURE_MAX.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Shares LEISURE_MAX with the skipped count and the raw score.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // Passes "Leisure" as the label for the range message.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(textBox.Text), out _message, "Leisure"))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;
                }

                // Called after every edit, including when the range check emptied the box.
                UpdateScoreButton();
            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the self-care raw score.
        /// </summary>
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Self-care counts are bounded by SELFCARE_MAX.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Shares SELFCARE_MAX with the skipped count and the raw score.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(textBox.Text), out _message, "none"))
                {
                    MessageBox.Show(_message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                var textBox = sender as TextBox;
                int result;
                bool isNumeric = Int32.TryParse(textBox.Text, out result);

                string _message = string.Empty;

                // Passes "Self-Care" as the label for the range message.
                if (isNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(textBox.Text), out _message, "Self-Care"))
                {
                    MessageBox.Show(_message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = string.Empty;

                }

                // Called after every edit, including when the range check emptied the box.
                UpdateScoreButton();

            }
            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Numeric keystroke guard for the self-direction raw score, with the same messages and
        /// log-only error handling as the other domain guards.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }

            catch (Exception exp)
            {
                ExceptionHelper.LogException(exp.Message + "-inputting text");
            }
        }
    }
}
