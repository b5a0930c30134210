/*
 * Validates the fields of an assessment edit window and handles raw-score entry. Title and
 * first-name handlers call RequiredFieldsFilled, which checks every required field, marks each
 * failing one and decides whether Save is enabled. IsSaveFormValid is the stricter check done at
 * save time: it computes the age from the assessment date, checks it against MIN_AGE..MAX_AGE and
 * lists the names of all failing fields in one message. The per-domain handlers block non-numeric
 * keystrokes and clear any count or raw score outside that domain's range. Raw-score changes then
 * call UpdateScoreButton. RefreshAge writes the shared ageYear/ageMonth fields, so whichever check
 * ran last sets their values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
using Dravitec.Services;
namespace Dravitec.Views.AdministrationForm
{
    public partial class EditT521Window : Window
    {
        // For Title validation
        private void TitleValidate()
        {
            // When the title is empty, this marks the title and disables Save without checking the
            // other fields. Otherwise Save is enabled only if RequiredFieldsFilled passes, and
            // that call repaints the borders of all required fields. Exceptions are only logged,
            // so Save keeps whatever state it had before.
            try
            {
                // Trimming first makes a title of only spaces count as empty.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;

                }
                else
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }
                // The foreground is set in both branches, so a gray Save button always matches a
                // disabled one after this runs.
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
                // Focus resets the red marker to plain black while the user edits. Red comes back
                // only when TitleValidate or RequiredFieldsFilled runs again and finds the title
                // still empty.
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Starts from true and sets false for each failing check. It never returns early, so one
        /// call updates the border or label of every required field, not just the first bad one.
        /// isSaveClick is passed on to validateAgeDate. Any exception makes the result false.
        /// </summary>
        private bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            bool filled = true;
            try
            {
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    filled = false;
                }
                else
                {
                    // ClearValue restores the border from the style or default. GotFocus, by
                    // contrast, sets an explicit black brush.
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }

                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    filled = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }

                // The month is passed as its SelectedIndex in text form, while year and day use
                // SelectedValue. For example, the third entry after the first gives "3". The guard
                // below treats index 0 of each date combo as no selection.
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                // SelectedValue.ToString() runs before the SelectedIndex checks. A null
                // SelectedValue therefore throws here, and the catch below returns false.
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                bool isInvalid = false;
                // The && chain short-circuits. RefreshAge runs only once all three combos are past
                // index 0, and it overwrites the ageYear/ageMonth fields with true as its last
                // argument. validateAgeDate runs only if RefreshAge returned true.
                if (AssessmentDateYear.SelectedIndex > 0 &&
                     AssessmentDateMonth.SelectedIndex > 0 &&
                     AssessmentDateDays.SelectedIndex > 0 &&
                     AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, true) &&
                     AgeCalculationHelper.validateAgeDate(day, year, month, isSaveClick)
                )
                {
                    // The visual state of the assessment date is set by
                    // SetAssessmentDateValidState in both branches, so a date that was corrected
                    // loses its invalid marking.
                    SetAssessmentDateValidState(true);
                }
                else
                {
                    SetAssessmentDateValidState(false);
                    filled = false;
                    // isInvalid records that the main date failed. Because of it, the summary
                    // check below gets isSaveClick false whenever the main date has already
                    // failed. For example, with isSaveClick true and a bad main date,
                    // validateAgeDate gets false for the summary date.
                    isInvalid = true;
                }

                // The summary-date label is hidden first and is not shown again anywhere in this
                // method. This keeps it hidden when none of the three summary checkboxes is
                // checked.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                // The summary date and FSIQ are required only when at least one of these three
                // checkboxes is checked. With all three unchecked, only title, first name and the
                // assessment date decide the result.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Unlike the main date, the summary month here is the item's displayed Content
                    // text rather than its index. IsSaveFormValid passes SelectedIndex for this
                    // same combo.
                    month = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    year = SummaryAssessmentDateYear.SelectedValue.ToString();
                    day = SummaryAssessmentDateDays.SelectedValue.ToString();

                    // Only validateAgeDate is applied to the summary date here. No age is computed
                    // for it, so ageYear/ageMonth keep the values from the main date.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 &&
                        SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0
                        && AgeCalculationHelper.validateAgeDate(day, year, month, isSaveClick && !isInvalid)
                    )
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(false);
                        filled = false;
                    }

                    // Here FSIQ only needs to be non-empty. The value itself is checked with
                    // FSIQValidate in IsSaveFormValid.
                    if (!string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.ClearValue(Control.BorderBrushProperty);
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        filled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the checks counts as "not filled", so callers that assign
                // this result to SaveButton.IsEnabled leave Save disabled.
                ExceptionHelper.LogException(ex.Message);
                filled = false;
            }
            return filled;
        }

        /// <summary>
        /// Save-time check of the two dates, the age range and FSIQ. Title and first name are not
        /// checked here. Each failure adds a field name to invalidValue and sets a flag, so one
        /// message can describe all problems. showMsg false gives the same result silently. Any
        /// exception blocks the save.
        /// </summary>
        private bool IsSaveFormValid(bool showMsg = true)
        {
            bool isSaveApproved = true;
            try
            {
                string invalidValue = string.Empty;
                bool isAgeOutOfRange = false;
                bool isInvalidAssessmentDate = false;
                bool isInvalidSummaryAssessmentDate = false;
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                // The last argument to RefreshAge is false here, where RequiredFieldsFilled passes
                // true. The age it computes also lands in the ageYear/ageMonth fields.
                if (AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false)
              && AgeCalculationHelper.validateAgeDate(day, year, month, false))
                {
                    // Both bounds are inclusive: an ageYear equal to MIN_AGE or to MAX_AGE passes,
                    // and only MIN_AGE-1 or MAX_AGE+1 and beyond fail. ageMonth plays no part in
                    // this check.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        isAgeOutOfRange = true;
                        // Builds a comma-separated list with no leading separator. For example, a
                        // bad assessment date plus a bad FSIQ gives "Assessment Date, FSIQ".
                        invalidValue += (string.IsNullOrEmpty(invalidValue) ? string.Empty : ", ") +
                                    "Assessment Date";
                        isSaveApproved = false;
                        SetAssessmentDateValidState(false);
                    }
                    else
                    {
                        SetAssessmentDateValidState(true);
                    }
                }
                else
                {
                    // Separate flags let the message helper tell an age out of range apart from a
                    // date that failed to parse or validate. Both cases add the same "Assessment
                    // Date" entry.
                    isInvalidAssessmentDate = true;
                    SetAssessmentDateValidState(false);
                    invalidValue += (string.IsNullOrEmpty(invalidValue) ? string.Empty : ", ") +
                                "Assessment Date";
                    isSaveApproved = false;
                }
                //summary date
                string summaryMonth = null, summaryYear = null, summaryDay = null;
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summaryYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDay = SummaryAssessmentDateDays.SelectedValue.ToString();
                    // Local outputs keep the summary date from overwriting the ageYear/ageMonth
                    // fields. The summary age is only computed, never checked against
                    // MIN_AGE/MAX_AGE.
                    int ageMonthSummary = 0;
                    int ageYearSummary = 0;
                    if (!(AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDay, out ageYearSummary, out ageMonthSummary, false) && AgeCalculationHelper.validateAgeDate(summaryDay, summaryYear, summaryMonth, false)))
                    {
                        isInvalidSummaryAssessmentDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        invalidValue += (string.IsNullOrEmpty(invalidValue) ? string.Empty : ", ") +
                                        "Summary AssessmentXDate";
                        isSaveApproved = false;
                    }

                    // FSIQValidate(false) decides whether FSIQ is valid here. This is stricter
                    // than the empty-only test in RequiredFieldsFilled.
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        invalidValue += (string.IsNullOrEmpty(invalidValue) ? string.Empty : ", ") +
                                        "FSIQ";
                        isSaveApproved = false;
                    }
                }

                if (!isSaveApproved)
                {
                    if (showMsg)
                    {
                        // Reads an application-wide flag. A missing value or false means the
                        // message is shown.
                        bool isComparisonSaveFormOK = Application.Current.Properties["ComparisonSaveEditFormOK"] != null && Convert.ToBoolean(Application.Current.Properties["ComparisonSaveEditFormOK"]);
                        if (isComparisonSaveFormOK)
                        {
                            // When the flag is true, it is reset and the message is skipped for
                            // this one call only. The next failing save shows the message again,
                            // and isSaveApproved stays false either way.
                            Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                        }
                        else
                        {
                            // The helper gets the joined field names, the two date flags and the
                            // raw month/day/year texts of both dates. The month texts are combo
                            // indexes, and the summary texts are null when no summary checkbox is
                            // checked.
                            FormValidationHelper.ShowValidationMsg(
                           invalidValue,
                           isAgeOutOfRange,
                           isInvalidAssessmentDate,
                           month,
                           day,
                           year,
                           isInvalidSummaryAssessmentDate,
                           summaryMonth,
                           summaryDay,
                           summaryYear);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the save is refused without showing a message.
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                isSaveApproved = false;
            }
            return isSaveApproved;
        }

        /// <summary>
        /// Enables the description box only while the checkbox is checked. Its text is cleared on
        /// every change, so checking again starts empty and unchecking discards what was typed.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox cb = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = cb.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Runs on LostFocus, not on selection change, so the Work Motor fields update only when
        /// the combo loses focus. Options are matched by exact display text.
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox cb = sender as ComboBox;
                // With no selection, selectedItem is null and the next line throws, which reaches
                // the warning dialog in the catch.
                ComboBoxItem selectedItem = (ComboBoxItem)cb.SelectedItem;

                if (selectedItem.Content.ToString() == "Part-time job" || selectedItem.Content.ToString() == "Full-time job")
                {
                    // Only the "N/A" placeholder is removed. A real score already typed is kept
                    // when switching between the two job options.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;
                }
                else
                {
                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    // Any other status disables the Work Motor score. It puts the "N/A"
                    // placeholder in the score box and empties both item counts.
                    WorkMotorRawScoreTextBox.Text = "N/A";
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfSkippedItemsTextBox.Text = "";
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = false;
                    WorkMotorNumberOfGuessedItemsTextBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// PreviewTextInput runs before the typed text reaches the box. Setting e.Handled rejects
        /// that keystroke, so the box keeps its previous text.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same keystroke filter as for education years, applied to the rater's age.
        /// </summary>
        private void RaterAgeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Rater Age must be numeric", "Invalid Rater Age", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Validating on both LostFocus and TextChanged updates Save on every keystroke and again
        /// when the user leaves the box.
        /// </summary>
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }

        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        // For First valid name validation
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
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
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
                // As with the title, focus replaces the red marker with black until the next
                // validation.
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Enables the description box only for the "Other" relationship; any other choice disables
        /// it and clears its text. The else branch checks that the box is not null before using it.
        /// The cast assumes each item's Content is a string.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox cb = sender as ComboBox;
                string selectText = (string)((ComboBoxItem)cb.SelectedItem).Content;
                if (selectText == "Other")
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A rejected keystroke shows a warning, but exceptions here are only logged, not shown.
        /// </summary>
        private void NumberOfYearsAsTeacherTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Years you have been a teacher must be numeric", "Invalid Years", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #region Communication
        /// <summary>
        /// Each domain region below follows one pattern. PreviewTextInput blocks characters that
        /// IsTextAllowed rejects. TextChanged on skipped, guessed and raw-score boxes clears
        /// numbers outside 0..domain maximum. Only raw-score changes call UpdateScoreButton.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range check on Communication skipped items, using the COMM_MAX bound shared with the raw
        /// score.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                // Empty, non-numeric or int-overflowing text such as "99999999999" makes TryParse
                // fail, so the range check is skipped silently. Setting Text to empty below raises
                // TextChanged again, but that pass fails TryParse and stops.
                bool isNumberOfSkippedItemsNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                // Skipped and guessed boxes pass "none" as the last argument, while raw-score
                // boxes pass the domain's name or label constant.
                if (isNumberOfSkippedItemsNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check as for skipped items, on the guessed-items count with the same COMM_MAX
        /// bound.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isNumberOfGuessedItemsNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isNumberOfGuessedItemsNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The range check is followed by UpdateScoreButton, which runs for every change, including
        /// empty or non-numeric text. Because it runs after a possible clear, it sees the cleared
        /// box.
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isRawScoreNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isRawScoreNumeric && !DataValidationHelper.IsRangeValid(0, COMM_MAX, System.Convert.ToInt32(textBox.Text), out message, "Communication"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Communication

        #region Community Use
        /// <summary>
        /// Community Use repeats the Communication pattern with COMMUSE_MAX as the upper bound for
        /// all three counts.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Clears a skipped-items count that IsRangeValid rejects for 0..COMMUSE_MAX; text that
        /// fails TryParse is left as it is.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items use the same COMMUSE_MAX bound as skipped items and the raw score.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// After a possible clear, UpdateScoreButton runs so the button reflects the current
        /// Community Use raw score.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, System.Convert.ToInt32(textBox.Text), out message, "Community Use"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Community Use

        #region Functional Academics
        /// <summary>
        /// Functional Academics repeats the pattern with FA_MAX as its bound, and its raw score
        /// passes ACADEMICS_LBL as the label.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Clears a skipped-items count that IsRangeValid rejects for 0..FA_MAX.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items share the FA_MAX bound of this domain.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// ACADEMICS_LBL replaces the literal domain name used by other regions; UpdateScoreButton
        /// runs after the check.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, FA_MAX, System.Convert.ToInt32(textBox.Text), out message, ACADEMICS_LBL))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Functional Academics

        #region Home Living
        /// <summary>
        /// Home Living repeats the pattern with HLSL_MAX as the bound, and its raw score passes
        /// HLSL_LBL.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Clears a skipped-items count that IsRangeValid rejects for 0..HLSL_MAX.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items share the HLSL_MAX bound of this domain.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// After the HLSL_MAX check, UpdateScoreButton runs whether or not the text was cleared.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, System.Convert.ToInt32(textBox.Text), out message, HLSL_LBL))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Home Living

        #region Health And Safety
        /// <summary>
        /// Health and Safety repeats the pattern with HEALTH_MAX as the bound for all three boxes.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Clears a skipped-items count that IsRangeValid rejects for 0..HEALTH_MAX.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed items share the HEALTH_MAX bound of this domain.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The raw score passes the literal "Health and Safety" as its label and then refreshes the
        /// score button.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, System.Convert.ToInt32(textBox.Text), out message, "Health and Safety"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Health And Safety


        /// <summary>
        /// Leisure has only this keystroke filter here: non-numeric characters are rejected with a
        /// warning, and exceptions are only logged.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

    }
}
