/*
 * Validates the adult edit form and guards its score inputs. RequiredFieldsFilled marks the title,
 * first name and assessment date, and also the summary date and FSIQ when a summary statement is
 * checked; FirstNameValidate uses its result to enable Save. IsSaveFormValid reruns the dates with
 * an age range test, builds a comma-separated list of failed labels and shows one message unless a
 * one-shot application flag suppresses it. The score handlers block rejected keystrokes,
 * range-check each domain's counts on every text change and clear out-of-range entries. Both
 * validators write the shared ageYear and ageMonth fields through RefreshAge.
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
    public partial class EditAdultOWindow : Window
    {
        /// <summary>
        /// Check if all fields are filled all the correct way.
        /// </summary>
        private bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            // Starts true and is only ever cleared, and every check still runs after a failure, so
            // each bad field gets its red border in the same pass.
            bool returnValue = true;
            try
            {

                // Trim makes a whitespace-only title count as empty.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    returnValue = false;
                }

                else
                {
                    // ClearValue drops the local red brush, so the border falls back to its style
                    // or default rather than to a fixed colour.
                    TitleTextBox.ClearValue(BorderBrushProperty);
                }

                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    returnValue = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(BorderBrushProperty);
                }

                // The month goes to the helpers as its selected index in text form, and year and
                // day as their selected values. With nothing selected, SelectedValue is null and
                // ToString throws, which the catch turns into a false result.
                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();
                // Remembers a failed main date, so the summary date check below gets the
                // save-click flag only when the main date passed.
                bool isAssessmentValidationFail = false;
                // Index 0 of each combo box is treated as the unpicked entry. The && chain
                // short-circuits, so RefreshAge runs only when all three parts are picked and then
                // writes ageYear and ageMonth as a side effect. validateAgeDate runs only after
                // RefreshAge succeeds.
                if (AssessmentDateYear.SelectedIndex > 0 &&
                    AssessmentDateMonth.SelectedIndex > 0 &&
                    AssessmentDateDays.SelectedIndex > 0 &&
                    AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, true) &&
                    AgeCalculationHelper.validateAgeDate(day, year, month, isSaveClick))
                {
                    // The state is set on both outcomes, so a date fixed since the last pass loses
                    // its invalid look.
                    SetAssessmentDateValidState(true);
                }
                else
                {
                    SetAssessmentDateValidState(false);
                    returnValue = false;
                    isAssessmentValidationFail = true;
                }


                // Hidden up front so the summary date label stays hidden when no summary statement
                // is checked and the block below is skipped.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                // IsChecked is a nullable bool, and Value throws for a null state, which the catch
                // treats as failure. Checking any of the three summary statements makes the
                // summary date and FSIQ required.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {

                    // Here the month is the selected item's displayed content, not its index.
                    month = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    year = SummaryAssessmentDateYear.SelectedValue.ToString();
                    day = SummaryAssessmentDateDays.SelectedValue.ToString();
                    // Uses the same placeholder rule as the main date. There is no RefreshAge call
                    // here, so the summary date never touches ageYear or ageMonth.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0 &&
                        SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0 &&
                        AgeCalculationHelper.validateAgeDate(day, year, month, isSaveClick && !isAssessmentValidationFail))
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(false);
                        returnValue = false;
                    }

                    // FSIQ is required only while a summary statement is checked, and here it is
                    // tested for presence only.
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        // A missing FSIQ is marked by both the label and the red border, and the
                        // else branch resets both.
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        returnValue = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Hidden;
                        FSIQText.ClearValue(BorderBrushProperty);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an empty selection above, counts as unfilled, so callers
                // treat the form as incomplete.
                ExceptionHelper.LogException(ex.Message);
                returnValue = false;
            }

            return returnValue;
        }


        /// <summary>
        /// Check if the form is validated to be saved
        /// </summary>
        /// <param name="showMsg">if the flag is set to true, the app shows alert message to users about invalid data, default to true.</param>
        /// <returns></returns>
        private bool IsSaveFormValid(bool showMsg = true)
        {
            // Each failed check clears this, adds its label to sText and updates its field's
            // visual state. All checks run before the message decision.
            bool returnValue = true;

            try
            {
                string sText = string.Empty;

                // These flags go to FormValidationHelper.ShowValidationMsg along with sText and
                // the raw date parts.
                bool isAgeOutOfRange = false;
                bool isInvalidAssessmentDate = false;
                bool isInvalidSummaryAssessmentDate = false;

                string month = AssessmentDateMonth.SelectedIndex.ToString();
                string year = AssessmentDateYear.SelectedValue.ToString();
                string day = AssessmentDateDays.SelectedValue.ToString();

                // Unlike RequiredFieldsFilled, there is no selected-index gate here, and both
                // helper calls get false as their last argument. RefreshAge refreshes ageYear and
                // ageMonth for the range test below.
                if (AgeCalculationHelper.RefreshAge(month, year, day, out ageYear, out ageMonth, false) &&
                    AgeCalculationHelper.validateAgeDate(day, year, month, false))
                {
                    // A readable date can still fail on age. The bounds are inclusive: ageYear
                    // equal to MIN_AGE or MAX_AGE passes, and one year outside either fails,
                    // reported under the same Assessment Date label.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        isAgeOutOfRange = true;
                        // The separator goes in only when sText already has a label, so two
                        // failures read "Assessment Date, FSIQ".
                        sText += string.IsNullOrEmpty(sText) ? string.Empty : ", ";
                        sText += "Assessment Date";
                        returnValue = false;
                        // An out-of-range date gets the same invalid look as an unreadable one.
                        SetAssessmentDateValidState(false);
                    }
                    else
                    {
                        SetAssessmentDateValidState(true);
                    }
                }
                else
                {
                    // A helper rejection sets isInvalidAssessmentDate rather than isAgeOutOfRange,
                    // and both cases end up under the same label in sText.
                    isInvalidAssessmentDate = true;
                    SetAssessmentDateValidState(false);
                    sText += string.IsNullOrEmpty(sText) ? string.Empty : ", ";
                    sText += "Assessment Date";
                    returnValue = false;
                }

                // These stay null when no summary statement is checked and are then passed to the
                // message helper as null.
                string summaryMonth = null, summaryYear = null, summaryDay = null;
                int smryAge = 0, smryMonth = 0;
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Unlike the summary check in RequiredFieldsFilled, the month here is the
                    // selected index as text.
                    summaryMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    summaryYear = SummaryAssessmentDateYear.SelectedValue.ToString();
                    summaryDay = SummaryAssessmentDateDays.SelectedValue.ToString();
                    // Either helper failing flags the summary date. RefreshAge's outputs go to
                    // locals, so ageYear and ageMonth keep the main assessment date's values.
                    if (!AgeCalculationHelper.RefreshAge(summaryMonth, summaryYear, summaryDay, out smryAge, out smryMonth, false) ||
                        !AgeCalculationHelper.validateAgeDate(summaryDay, summaryYear, summaryMonth, false))
                    {
                        isInvalidSummaryAssessmentDate = true;
                        // Only the label is shown here; this method does not call
                        // SetSummaryAssessmentDateValidState.
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        sText += string.IsNullOrEmpty(sText) ? string.Empty : ", ";
                        sText += "Summary AssessmentXDate";
                        returnValue = false;
                    }

                    // Reached only with a summary statement checked, which matches the rule in
                    // RequiredFieldsFilled.
                    if (!FSIQValidate(false))
                    {
                        // The FSIQ label is shown on failure but is not hidden in this method.
                        // RequiredFieldsFilled hides it once FSIQ has text.
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        sText += string.IsNullOrEmpty(sText) ? string.Empty : ", ";
                        sText += "FSIQ";
                        returnValue = false;
                    }
                }
                if (!returnValue)
                {
                    if (showMsg)
                    {
                        // The ComparisonSaveEditFormOK application property works as a one-shot
                        // switch. When it is present and converts to true, this failure shows no
                        // message and the property is reset to false, so the next failure shows
                        // one. When the property is absent or false, the message is shown.
                        bool paraNotSet = Application.Current.Properties["ComparisonSaveEditFormOK"] != null
                            && System.Convert.ToBoolean(Application.Current.Properties["ComparisonSaveEditFormOK"]);
                        if (paraNotSet)
                        {
                            Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                        }
                        else
                        {
                            // One message covers every failed check, with labels in the order the
                            // checks ran: assessment date, then summary date, then FSIQ.
                            FormValidationHelper.ShowValidationMsg(sText, isAgeOutOfRange, isInvalidAssessmentDate, month, day, year, isInvalidSummaryAssessmentDate, summaryMonth, summaryDay, summaryYear);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception makes the form invalid, and the exception itself is only logged,
                // not shown.
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                returnValue = false;
            }


            return returnValue;
        }


        /// <summary>
        /// Any Disabling Conditions event
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                // The text is cleared on every change, so checking the box starts an empty
                // description and unchecking discards what was typed. A sender that is not a
                // CheckBox makes the cast null, and the catch shows the warning.
                CheckBox checkBox = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = checkBox.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// Enable or disable the employment description and work motor fields based on the employment status
        /// </summary>
        private void EmploymentStatusComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox comboBox = sender as ComboBox;
                EmploymentStatusDescribeTextBox.IsEnabled = comboBox.SelectedIndex > 1;
                // A null SelectedItem makes Content throw, which the catch reports as invalid
                // input.
                ComboBoxItem item = (ComboBoxItem)comboBox.SelectedItem;
                // Branches on the item's displayed text, so these strings must match the combo box
                // items exactly. Job statuses open the work motor fields and close the
                // description. Other opens only the description. Every other status closes both
                // and marks work motor N/A.
                if (item.Content.ToString() == "Part-time job" || item.Content.ToString() == "Full-time job")
                {
                    // Clears the N/A marker left by this handler's else branch, but keeps a real
                    // score that was already entered.
                    WorkMotorRawScoreTextBox.Text = WorkMotorRawScoreTextBox.Text == "N/A" ? "" : WorkMotorRawScoreTextBox.Text;
                    WorkMotorRawScoreTextBox.IsEnabled = true;
                    WorkMotorNumberOfSkippedItemsTextBox.IsEnabled = true;
                    WorkMotorNumberOfGuessedItemsTextBox.IsEnabled = true;

                    // The description is emptied as well as disabled, so no stale text is kept for
                    // a job status.
                    EmploymentStatusDescribeTextBox.IsEnabled = false;
                    EmploymentStatusDescribeTextBox.Text = "";
                }
                else
                {
                    if (item.Content.ToString() == "Other")
                    {
                        EmploymentStatusDescribeTextBox.IsEnabled = true;
                    }
                    else
                    {
                        EmploymentStatusDescribeTextBox.IsEnabled = false;
                        EmploymentStatusDescribeTextBox.Text = "";
                    }

                    WorkMotorRawScoreTextBox.IsEnabled = false;
                    // N/A rather than empty marks the raw score as not applicable, while the
                    // skipped and guessed counts are simply emptied.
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

        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox comboBox = sender as ComboBox;
                // Index 0 counts as no gender chosen and shows the validation label.
                GenderValidationLabel.Visibility = comboBox.SelectedIndex > 0 ? Visibility.Hidden : Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// only allow number to be entered in the Education in years field.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                // e.Text holds only the characters about to be inserted, not the whole box text.
                // Setting Handled cancels that insertion, so the box keeps its previous text.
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
        /// only allow number to be entered in the Rater Age field.
        /// </summary>
        private void RaterAgeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                // Uses the same per-keystroke rule as Education in Years, with its own message.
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
        /// validate the first name field every time it has a change over it, show the red boder and disable the save button,
        /// if it loses the focus and still empty.
        /// </summary>
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box revalidates, so a field tabbed through empty turns red again after
            // GotFocus set it black.
            FirstNameValidate();
        }

        /// <summary>
        /// validate the first name field every time it has a change over it, show the red boder and disable the save button,
        /// once user has entered data into the field, clear out the red border and activate the save button.
        /// this method will be called by FirstNameTextBox_LostFocus and FirstNameTextBox_TextChanged
        /// </summary>
        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs the same check on every edit, so clearing the name disables Save at once.
            FirstNameValidate();
        }

        /// <summary>
        /// validate the first name field every time it has a change over it, show the red boder and disable the save button,
        /// once user has entered data into the field, clear out the red border and activate the save button.
        /// this method will be called by FirstNameTextBox_LostFocus and FirstNameTextBox_TextChanged
        /// </summary>
        private void FirstNameValidate()
        {
            try
            {
                // An empty name disables Save directly without running the other checks, so other
                // fields' borders stay as they were.
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    // With a name present, Save depends on the full required-field pass. That pass
                    // also repaints the title, first name, date and FSIQ states as a side effect,
                    // and it runs without the save-click flag.
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }

                // The foreground follows the enabled state, so a disabled button also looks
                // inactive.
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                // Errors here are only logged, so typing never raises a dialog from this check.
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Black while editing replaces any red from a failed check, and LostFocus decides
                // the colour again.
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox comboBox = sender as ComboBox;
                // The (string) cast throws if Content is not a string, and a null SelectedItem
                // throws too. Both go to the warning in the catch.
                var sValue = ((ComboBoxItem)comboBox.SelectedItem).Content;

                if ((string)sValue == "Other")
                {
                    RelationshipToTheIndividualDescriptionTextBox.IsEnabled = true;
                }
                else if (RelationshipToTheIndividualDescriptionTextBox != null)
                {
                    // Reached only when the description box exists, because SelectionChanged can
                    // fire while the XAML is still loading, before that field is assigned. Leaving
                    // Other disables the box and empties it so no stale text remains.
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
        /// prevent user from typing in alphabetic or special characters in the raw score.
        /// </summary>
        private void CommunicationRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Per-keystroke filter for the Communication raw score. Rejected characters never
                // reach the box, so the TextChanged range check sees only text that IsTextAllowed
                // let through.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged, and Handled stays unset, so the character is
                // inserted.
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                // TryParse keeps empty or non-numeric text out of the range check. When the box is
                // cleared below, TextChanged fires again with empty text and stops here instead of
                // looping.
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Convert.ToInt32 reparses text that TryParse already accepted, so it cannot throw
                // here. Skipped and guessed counts pass "none" as the last argument, while raw
                // score handlers pass the domain name.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, COMM_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Clearing rather than clamping discards the whole entry: a value above
                    // COMM_MAX leaves the box empty.
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Guessed items share the Communication bound COMM_MAX with skipped items and the
                // raw score.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, COMM_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // The raw score uses the same COMM_MAX bound as the two Communication count
                // fields.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, COMM_MAX, System.Convert.ToInt32(tb.Text), out msg, "Communication"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
                // Runs after any clearing and also when the text is not a number, so
                // UpdateScoreButton sees every raw score edit, including an emptied box.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// prevent user from typing in alphabetic or special characters in the raw score.
        /// </summary>
        private void CommunityUseRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The same keystroke filter is used for Community Use. A rejected character shows
                // the warning and leaves the text unchanged.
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
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Community Use counts are bounded by COMMUSE_MAX, not the Communication bound.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Guessed Community Use items share COMMUSE_MAX with skipped items.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // The Community Use raw score is checked against COMMUSE_MAX, then the score
                // button state is refreshed.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, System.Convert.ToInt32(tb.Text), out msg, "Community Use"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// prevent user from typing in alphabetic or special characters in the raw score.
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
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Functional Academics skipped items are bounded by FA_MAX, which the guessed
                // count and raw score below share.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, FA_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Guessed Functional Academics items use the same FA_MAX bound and "none" label as
                // skipped items.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, FA_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // The raw score label here comes from the ACADEMICS_LBL constant rather than a
                // literal.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, FA_MAX, System.Convert.ToInt32(tb.Text), out msg, ACADEMICS_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// prevent user from typing in alphabetic or special characters in the raw score.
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
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Home Living counts and raw score share HLSL_MAX.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Guessed Home Living items reuse HLSL_MAX.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // The Home Living raw score label is the HLSL_LBL constant.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, System.Convert.ToInt32(tb.Text), out msg, HLSL_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// prevent user from typing in alphabetic or special characters in the raw score.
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
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Health and Safety counts and raw score share HEALTH_MAX.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Guessed Health and Safety items are checked against HEALTH_MAX, like the skipped
                // count.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // The Health and Safety raw score passes its domain name as a literal label.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, System.Convert.ToInt32(tb.Text), out msg, "Health and Safety"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
                // As in the other domains, the score button update runs whether or not the value
                // was cleared.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// prevent user from typing in alphabetic or special characters in the raw score.
        /// </summary>
        private void LeisureRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Keystroke filter for the Leisure raw score; its message and cancellation match
                // the other domains.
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
        /// checks the boundary of this field based on subdomain field boundary value
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;

                TextBox tb = sender as TextBox;
                bool bIsNumber = Int32.TryParse(tb.Text, out _);
                // Leisure skipped items are bounded by LEISURE_MAX, and an out-of-range number
                // empties the box after the warning.
                if (bIsNumber && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, System.Convert.ToInt32(tb.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tb.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
    }
}
