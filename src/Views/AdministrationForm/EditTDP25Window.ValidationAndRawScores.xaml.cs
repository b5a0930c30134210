/*
 * Checks the edit window's form input, marks failing controls with a red border or a visible
 * label, and turns the save button on or off. RequiredFieldsFilled runs the required-field checks
 * as the user types, and FirstNameValidate uses its result to set SaveButton. IsSaveFormValid
 * repeats the date checks with the MIN_AGE to MAX_AGE limit and gathers the failing field names
 * into one message. Both methods read the assessment date combo boxes and overwrite the shared
 * ageYear and ageMonth fields through AgeCalculationHelper.RefreshAge. Each raw-score area pairs a
 * PreviewTextInput handler that blocks non-numeric keystrokes with TextChanged handlers that
 * range-check parsed values, clear the box when a value is out of range and, for raw scores,
 * refresh the score button.
 */
using Dravitec.Helpers;
using Dravitec.Services;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditTDP25Window.xaml
    /// </summary>
    public partial class EditTDP25Window : Window
    {
        /// <summary>
        /// Returns true only when every required field passes. The checks do not stop at the first
        /// failure, so each failing control is marked and the user sees all problems at once.
        /// isSaveClick is only forwarded to AgeCalculationHelper.validateAgeDate. Any exception,
        /// for example ToString on a combo box whose SelectedValue is null, is logged and makes the
        /// result false.
        /// </summary>
        private Boolean RequiredFieldsFilled(Boolean isSaveClick = false)
        {
            // Starts true and is only ever set to false, so a single failing field is enough to
            // return false.
            Boolean isValid = true;
            try
            {
                //Check Letter of Introduction required fields
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    // A red border marks the empty title. The border stays red until a later run
                    // finds text and clears it.
                    TitleTextBox.BorderBrush = Brushes.Red;
                    isValid = false;
                }
                else
                {
                    // ClearValue removes the local red brush, so the border goes back to its style
                    // or template value instead of being forced to a new color.
                    TitleTextBox.ClearValue(Control.BorderBrushProperty);
                }
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    // An empty or whitespace-only first name fails, because Trim runs before the
                    // emptiness test.
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    isValid = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
                }
                //Check Assessment Date required fields
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                // The month is passed as the selected index turned to text, while the year and day
                // are the selected values. The order of the month items therefore decides what
                // month value RefreshAge receives.
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                // Records that the main assessment date failed. The summary date check below then
                // receives false as its last argument instead of isSaveClick.
                Boolean isDOBInputInvalid = false;
                // Index 0 in each combo box counts as no selection. When all three indexes are
                // above 0, RefreshAge must succeed, which also refreshes ageYear and ageMonth, and
                // validateAgeDate must accept the date. The && chain short-circuits, so RefreshAge
                // is not called while any index is 0.
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateDays.SelectedIndex > 0
                    && AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, true) && AgeCalculationHelper.validateAgeDate(day, year, month, isSaveClick))
                {
                    SetAssessmentDateValidState(true);
                }
                else
                {
                    // Both the index-0 case and a helper rejection end here and mark the whole
                    // date group invalid.
                    SetAssessmentDateValidState(false);
                    isValid = false;
                    isDOBInputInvalid = true;
                }

                // The summary date label is hidden on every run, and only IsSaveFormValid shows it
                // again. Calling this method after IsSaveFormValid therefore hides that label.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;

                //Check Summary score required fields when WPPSI-4 or WISC-5 or WAIS-4 selected
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Here the summary month is the selected item's Content text, not its index,
                    // which differs from the main date above. A null SelectedItem throws here and
                    // goes to the catch.
                    month = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    year = SummaryAssessmentDateYear.SelectedValue.ToString();
                    day = SummaryAssessmentDateDays.SelectedValue.ToString();
                    // The summary date uses the same index-0 rule but has no RefreshAge call.
                    // validateAgeDate gets isSaveClick only when the main date passed. For
                    // example, with isSaveClick true and an invalid main date, it receives false.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0
                    && AgeCalculationHelper.validateAgeDate(day, year, month, (isSaveClick && !isDOBInputInvalid)))
                    {
                        // A valid summary date sets its controls to the valid state.
                        // SetSummaryAssessmentDateValidState decides what that looks like.
                        SetSummaryAssessmentDateValidState(true);
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(false);
                        isValid = false;
                    }

                    // FSIQ is required only while one of the three summary checkboxes is ticked.
                    // When none is ticked, its label and border keep whatever state they had
                    // before.
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        // Shows both the label and the red border, so the FSIQ error stays visible
                        // even when the border is restyled.
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        isValid = false;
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
                // Only the exception message is logged. The method then reports the form as
                // incomplete instead of letting the exception reach the calling event handler.
                ExceptionHelper.LogException(ex.Message);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Final check before saving. It re-validates the assessment date, including the MIN_AGE to
        /// MAX_AGE limit on ageYear, then the summary date and FSIQ when a summary checkbox is
        /// ticked, and collects failing field names into one message. With showMsg false, no dialog
        /// is shown and the method only reports the result. It returns false on any failure or
        /// exception.
        /// </summary>
        private Boolean IsSaveFormValid(Boolean showMsg = true)
        {
            Boolean isValid = true;
            try
            {
                // Field names are appended with a comma before every name after the first. For
                // example, a bad assessment date plus a failing FSIQ gives "Assessment Date,
                // FSIQ".
                string message = string.Empty;
                // These flags let ShowValidationMsg tell an out-of-range age apart from a rejected
                // date, because both add the same "Assessment Date" text.
                Boolean isInvalidSummaryAssessmentDate = false;
                Boolean isAgeOutOfRange = false;
                Boolean isInvalidAssessmentDate = false;


                // The main date is read the same way as in RequiredFieldsFilled, with the month as
                // index text.
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                // Both helpers receive false as their last argument, unlike in
                // RequiredFieldsFilled. There is no separate index-0 test here, so the helpers
                // alone decide whether an unselected part fails. RefreshAge overwrites ageYear and
                // ageMonth before the age test below.
                if (AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false) && AgeCalculationHelper.validateAgeDate(day, year, month, false))
                {
                    // The bounds are inclusive, so an ageYear equal to MIN_AGE or MAX_AGE passes.
                    // ageMonth plays no part in this test.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        // Marks an age limit failure, as opposed to a date the helpers rejected,
                        // so the dialog can tell the two apart.
                        isAgeOutOfRange = true;
                        message += string.IsNullOrEmpty(message) ? string.Empty : ", ";
                        message += "Assessment Date";
                        isValid = false;
                        SetAssessmentDateValidState(false);
                    }
                    else
                    {
                        SetAssessmentDateValidState(true);
                    }
                }
                else
                {
                    // A date the helpers reject sets a different flag than an age outside the
                    // limits, but adds the same field name.
                    isInvalidAssessmentDate = true;
                    SetAssessmentDateValidState(false);
                    message += string.IsNullOrEmpty(message) ? string.Empty : ", ";
                    message += "Assessment Date";
                    isValid = false;
                }

                // These stay null when no summary checkbox is ticked and are passed to
                // ShowValidationMsg as null.
                string summaryMonth = null;
                string summaryYear = null;
                string summaryDays = null;
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Here the summary month is the index text, matching the main date, not the
                    // Content text that RequiredFieldsFilled uses.
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summaryYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDays = SummaryAssessmentDateDays.SelectedValue.ToString();
                    // These only serve as out targets for RefreshAge. The summary age itself is
                    // not compared with any limit.
                    int ageSummaryAssessmentDateYear = 0;
                    int ageSummaryAssessmentDateMonth = 0;
                    // Fails when either helper rejects the summary date. RefreshAge runs first,
                    // and validateAgeDate is skipped once RefreshAge has already failed.
                    if (!AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDays, out ageSummaryAssessmentDateYear, out ageSummaryAssessmentDateMonth, false) || 
                        !AgeCalculationHelper.validateAgeDate(summaryDays, summaryYear, summaryMonth, false))
                    {
                        isInvalidSummaryAssessmentDate = true;
                        // On failure only the label is made visible here. This method does not
                        // restyle the summary date controls.
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        message += string.IsNullOrEmpty(message) ? string.Empty : ", ";
                        message += "Summary AssessmentXDate";
                        isValid = false;
                    }

                    // FSIQValidate is called with false. On failure only the label is shown, with
                    // no border change in this method.
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        message += string.IsNullOrEmpty(message) ? string.Empty : ", ";
                        message += "FSIQ";
                        isValid = false;
                    }
                }

                // The outcome is handled once, after all checks, so every failing field appears in
                // a single dialog.
                if (!isValid) 
                {
                    // When showMsg is true and the application-wide ComparisonSaveEditFormOK flag
                    // is true, one failure is absorbed: the flag is reset and no dialog appears.
                    // The next failing call shows the message. Convert.ToBoolean of a missing
                    // property, which is null, gives false.
                    if (showMsg && Convert.ToBoolean(Application.Current.Properties["ComparisonSaveEditFormOK"]))
                    {
                        Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                    }
                    else if (showMsg)
                    {
                      // Along with the field list, it receives the out-of-range and invalid-date
                      // flags and the raw month, day and year strings of both dates.
                      FormValidationHelper.ShowValidationMsg(message, isAgeOutOfRange, isInvalidAssessmentDate, month, day, year, isInvalidSummaryAssessmentDate, summaryMonth, summaryDays, summaryYear);
                    }
                }
            }
            catch (Exception ex)
            {
                // The suffix sets this log entry apart from other validation log entries. The form
                // is then treated as invalid.
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Enables the description box only while the checkbox is ticked and clears its text on
        /// every change, so turning it off and on again starts with an empty box. Casting IsChecked
        /// to Boolean throws when it is null, and that case goes to the catch.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(Object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox checkbox = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = (Boolean)checkbox.IsChecked;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }
        /// <summary>
        /// Runs before typed text reaches the box. When DataValidationHelper.IsTextAllowed returns
        /// false, a warning appears and setting e.Handled to true drops that input, so the rejected
        /// character never shows in the box.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {

            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Without this the character would still be inserted after the warning closes.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /**
		 * Event handler method to verify whether the contents of the Rater's Age are numeric
		 */
        private void RaterAgeTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Rater Age must be numeric", "Invalid Rater Age", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Marking the event handled keeps the rejected character out of the box. The
                    // warning alone would not stop it.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        #region Validation
        /// <summary>
        /// Validation runs on focus loss as well as on each text change, so the save button also
        /// reflects a box the user tabs away from.
        /// </summary>
        private void FirstNameTextBox_LostFocus(Object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// Runs on every keystroke, so the save button state follows the first name as it is typed
        /// or deleted.
        /// </summary>
        private void FirstNameTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// An empty or whitespace-only first name disables save at once, without the full
        /// RequiredFieldsFilled pass. Otherwise the full pass decides, and it also repaints the
        /// other required fields. The foreground is set after either branch: white when enabled,
        /// gray when disabled.
        /// </summary>
        private void FirstNameValidate()
        {
            try
            {
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    // The red border is set here directly because the full pass is skipped in this
                    // branch.
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    // isSaveClick is false, so the date helpers are called as for a live check,
                    // not a save.
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }
                // Reading IsEnabled back keeps the text color matched to whichever branch ran.
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Focus forces a black border and hides any red mark until the next validation, on text
        /// change or focus loss, repaints it.
        /// </summary>
        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Only the item text "Other service provider" enables the description box. Any other
        /// choice disables it and erases its text. The null check skips that reset while the
        /// description control is not yet assigned. A null SelectedItem throws on Content and lands
        /// in the catch.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var v = (sender as ComboBox);
                string selectedValue = (string)((ComboBoxItem)v.SelectedItem).Content;
                // The comparison is exact and case-sensitive against the item's Content.
                if (selectedValue == "Other service provider")
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;
                }
                else
                 if (RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = false;
                    RelationshipToTheIndividualDescriptionTextBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }
        /// <summary>
        /// Uses the same keystroke filter as the other numeric fields, but exceptions here are only
        /// logged, not shown.
        /// </summary>
        private void NumberOfYearsAsTeacherTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {

            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Years you have been a teacher or daycare provider must be numeric", "Invalid Years", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        /// <summary>
        /// Keystroke filter for the communication raw score. The range check happens in the
        /// TextChanged handler once the whole text parses.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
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
        /// Range-checks the skipped-item count against 0 and COMM_MAX once the whole text parses as
        /// an Int32. Empty text, or a number too large for Int32, fails TryParse and is left
        /// unchecked. Clearing the box on failure raises TextChanged again with empty text, and
        /// that second pass fails TryParse and stops.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    // Convert.ToInt32 parses the same text again. After a successful TryParse it
                    // cannot fail and gives the same value.
                    if (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Clearing the text is how an out-of-range value is rejected. No earlier
                        // valid value is restored.
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Works the same as the skipped-items handler for this area and uses the same COMM_MAX
        /// limit; only the dialog caption differs.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Works like the item-count handlers but passes an area name to IsRangeValid and calls
        /// UpdateScoreButton on every change. For example, a value above COMM_MAX shows the warning
        /// and clears the box. UpdateScoreButton then runs once for the nested empty-text event and
        /// once more for this event.
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    // Among these handlers, only the raw-score checks pass an area name, here
                    // "Communication", to IsRangeValid.
                    if (!DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(s.Text), out errorMessage, "Communication"))
                    {
                        MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
                // This call sits outside the parse check, so the score button also updates when
                // the box becomes empty or holds non-numeric text.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Keystroke filter for the community use raw score, with the same rule and warning as the
        /// other raw-score boxes.
        /// </summary>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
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
        /// The community use counts are checked against the literal 72 instead of a named constant.
        /// Otherwise this matches the other skipped-item handlers, including clearing the box when
        /// the value is out of range.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, 72, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks guessed items with the same literal limit as the skipped items for community use.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, 72, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check for community use. It uses the literal limit 72 with the area name
        /// "Community Use", then refreshes the score button.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, 72, Convert.ToInt32(s.Text), out errorMessage, "Community Use"))
                    {
                        MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
                // Runs whether or not the text parsed, so clearing or emptying the box also
                // updates the score button.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        /// <summary>
        /// Keystroke filter for the functional academics raw score. Numeric checks on the full
        /// value happen in TextChanged.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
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
        /// Skipped items for functional academics are checked against FA_MAX, the same limit its
        /// raw score uses.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks guessed items for functional academics against FA_MAX. A rejected value clears
        /// the box, and the nested empty-text event is ignored.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check for functional academics. The area name comes from ACADEMICS_LBL instead
        /// of a literal, and the score button is refreshed afterwards.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(s.Text), out errorMessage, ACADEMICS_LBL))
                    {
                        MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
                // The score button is updated after any change to this box, including the nested
                // event raised when the box is cleared.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        /// <summary>
        /// Keystroke filter for the home living raw score. It blocks input only when IsTextAllowed
        /// rejects it.
        /// </summary>
        private void HomeLivingRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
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
        /// Home living skipped items are limited by HLSL_MAX, which this area's guessed-items and
        /// raw-score checks also use.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks guessed items for home living against HLSL_MAX and shows its own caption on
        /// failure.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check for home living. The area name comes from HLSL_LBL, and the score button
        /// is refreshed afterwards.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(s.Text), out errorMessage, HLSL_LBL))
                    {
                        MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
                // Keeps the score button in step with this box whether the value passed, failed or
                // did not parse.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        /// <summary>
        /// Keystroke filter for the health and safety raw score, with the same rule and warning as
        /// the other areas.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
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
        /// Health and safety skipped items are limited by HEALTH_MAX, the same limit used for
        /// guessed items and the raw score.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks guessed items for health and safety against HEALTH_MAX. The handler name's casing
        /// differs from the other areas, so any event binding must use this exact spelling.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check for health and safety, with the literal area name "Health and Safety",
        /// followed by a score button refresh.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(s.Text), out errorMessage, "Health and Safety"))
                    {
                        MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
                // Also runs for the nested event raised when the box is cleared, so the button
                // reflects the empty box.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        /* Leisure */
        private void LeisureRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {

            // Keystroke filter for the leisure raw score, blocking characters that IsTextAllowed
            // rejects.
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
        /// Leisure skipped items are limited by LEISURE_MAX. An out-of-range value is cleared.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks guessed items for leisure against LEISURE_MAX, with the guessed-items caption.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(s.Text), out errorMessage))
                    {
                        MessageBox.Show(errorMessage, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check for leisure, with the literal area name "Leisure", followed by a score
        /// button refresh.
        /// </summary>
        private void LeisureRawScoreTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {

            try
            {

                string errorMessage;
                TextBox s = sender as TextBox;
                int val;
                bool result = Int32.TryParse(s.Text, out val);
                if (result)
                {
                    if (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(s.Text), out errorMessage, "Leisure"))
                    {
                        MessageBox.Show(errorMessage, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        s.Text = string.Empty;
                    }
                }
                // Placed after the parse check, so a score button refresh happens on every leisure
                // raw-score change.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        /* End Leisure */
        private void SelfCareRawScoreTextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        { 

            // Keystroke filter for the self-care raw score, with the same rule and warning as the
            // other raw-score boxes. Exceptions are only logged.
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
        #endregion
    }

}
