/*
 * Validates the administration edit form and keeps its Save button and per-domain score fields
 * consistent. RequiredFieldsFilled runs on first-name edits: it checks the title, first name,
 * assessment date and, when any of the three summary statement boxes is checked, the summary
 * assessment date and FSIQ, painting failures red. IsSaveFormValid runs a stricter save-time pass
 * that also requires the age to fall within MIN_AGE..MAX_AGE, and it shows one message naming
 * every failing field. Both methods overwrite the shared ageYear and ageMonth fields through
 * RefreshAge's out parameters. Each domain (Communication, Community Use, Functional Academics,
 * Home Living, Health and Safety, Leisure, Self Care) has handlers that block non-numeric
 * keystrokes, clear counts outside zero to the domain maximum, and after raw score changes call
 * UpdateScoreButton.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;
using Dravitec.Services;
using Dravitec.Views.Report;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window
    {
        /// <summary>
        /// To check required fields are filled
        /// </summary>
        /// 
        private bool RequiredFieldsFilled(bool isSaveClick = false)
        {
            // Starts true and is only ever cleared, never reset, so every check still runs after a
            // failure and every bad field gets highlighted in one pass.
            var isRequiredFieldsFilled = true;
            try
            {
                // Records whether the main assessment date passed, so the summary date check below
                // can forward the save-click flag only in that case.
                bool ageOK = false;
                // Trim makes a whitespace-only title count as empty.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    isRequiredFieldsFilled = false;
                }
                else
                {
                    // ClearValue drops the local red brush so the border falls back to its styled
                    // value instead of a fixed colour.
                    TitleTextBox.ClearValue(BorderBrushProperty);
                }
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    isRequiredFieldsFilled = false;
                }
                else
                {
                    FirstNameTextBox.ClearValue(BorderBrushProperty);
                }

                // The month is passed as the combo's position while year and day are passed as
                // selected values. If any SelectedValue is null, ToString throws, the catch logs
                // it and the method returns false.
                var month = (AssessmentDateMonth.SelectedIndex).ToString();
                var year = (AssessmentDateYear.SelectedValue).ToString();
                var days = (AssessmentDateDays.SelectedValue).ToString();

                // Index 0 of each combo counts as "nothing chosen". Because of short-circuiting,
                // RefreshAge only runs when all three parts are picked, and only then are ageYear
                // and ageMonth overwritten. The last argument here is true, while IsSaveFormValid
                // passes false.
                if (AssessmentDateYear.SelectedIndex > 0
                    && AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0
                    && Helpers.AgeCalculationHelper.RefreshAge(month, year, days, out ageYear, out ageMonth, true)
                    && AgeCalculationHelper.validateAgeDate(days, year, month, isSaveClick))
                {
                    // Passing marks the date controls valid and lets the summary check use the
                    // save-click flag.
                    SetAssessmentDateValidState(true);
                    ageOK = true;
                }
                else
                {
                    SetAssessmentDateValidState(false);
                    isRequiredFieldsFilled = false;
                }
                // The summary-date error label is hidden on every run here; only IsSaveFormValid
                // makes it visible again.
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Collapsed;
                // The summary date and FSIQ are required only when at least one of the three
                // summary statement boxes is checked. A null IsChecked makes .Value throw, which
                // the catch turns into a false result.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Unlike the main date above, the summary month is passed as the selected
                    // item's text rather than its index.
                    month = ((ComboBoxItem)SummaryAssessmentDateMonth.SelectedItem).Content.ToString();
                    year = (SummaryAssessmentDateYear.SelectedValue).ToString();
                    days = (SummaryAssessmentDateDays.SelectedValue).ToString();

                    // The save-click flag reaches validateAgeDate only when both isSaveClick is
                    // set and the main date passed. Otherwise false is passed even on a save
                    // click.
                    if (SummaryAssessmentDateYear.SelectedIndex > 0
                    && SummaryAssessmentDateMonth.SelectedIndex > 0
                    && SummaryAssessmentDateDays.SelectedIndex > 0
                    && AgeCalculationHelper.validateAgeDate(days, year, month, (isSaveClick && (ageOK == true))))
                    {
                        SetSummaryAssessmentDateValidState(true);
                    }
                    else
                    {
                        SetSummaryAssessmentDateValidState(false);
                        isRequiredFieldsFilled = false;
                    }

                    // Only the presence of FSIQ is checked here; the save path applies
                    // FSIQValidate for its content.
                    if (string.IsNullOrEmpty(FSIQText.Text.Trim()))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        FSIQText.BorderBrush = Brushes.Red;
                        isRequiredFieldsFilled = false;
                    }
                    else
                    {
                        FSIQValidationLabel.Visibility = Visibility.Collapsed;
                        FSIQText.ClearValue(BorderBrushProperty);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as an unselected combo or a null IsChecked, is logged and
                // counts as unfilled, which keeps Save disabled in FirstNameValidate.
                ExceptionHelper.LogException(ex.Message);
                isRequiredFieldsFilled = false;
            }

            return isRequiredFieldsFilled;
        }
        /// <summary>
        /// Save-time validation builds a comma-separated list of failing field names and returns
        /// false if any check fails. For example, a bad main date plus a failed FSIQ gives
        /// "Assessment Date, FSIQ". showMsg controls whether that list is shown.
        /// </summary>
        private bool IsSaveFormValid(bool showMsg = true)
        {
            var isFormValid = true;

            try
            {
                // Collected field names, passed with the flags below so ShowValidationMsg can
                // describe the failure.
                var wrongFields = string.Empty;
                bool isAgeOutOfRange = false;
                bool isInvalidAssessmentDate = false;
                bool isInvalidSummaryAssessmentDate = false;

                // Same index-for-month and value-for-day/year convention as RequiredFieldsFilled.
                // RefreshAge overwrites the ageYear and ageMonth fields here too.
                var month = (AssessmentDateMonth.SelectedIndex).ToString();
                var year = (AssessmentDateYear.SelectedValue).ToString();
                var days = (AssessmentDateDays.SelectedValue).ToString();

                if (Helpers.AgeCalculationHelper.RefreshAge(month, year, days, out ageYear, out ageMonth, false) &&
                     Helpers.AgeCalculationHelper.validateAgeDate(days, year, month, false))
                {
                    // Only whole years are compared and the bounds are inclusive: an ageYear equal
                    // to MIN_AGE or MAX_AGE passes.
                    if (ageYear < MIN_AGE || ageYear > MAX_AGE)
                    {
                        isAgeOutOfRange = true;
                        // A separator is added only when the list already holds a name, so a
                        // single failure produces no leading comma.
                        wrongFields += string.IsNullOrEmpty(wrongFields) ? string.Empty : ", ";
                        wrongFields += "Assessment Date";
                        isFormValid = false;
                        SetAssessmentDateValidState(false);
                    }
                    else
                    {
                        SetAssessmentDateValidState(true);
                    }
                }
                else
                {
                    // A date that RefreshAge or validateAgeDate rejects is reported as invalid
                    // rather than out of range, so the two flags never both become true.
                    isInvalidAssessmentDate = true;
                    SetAssessmentDateValidState(false);
                    wrongFields += string.IsNullOrEmpty(wrongFields) ? string.Empty : ", ";
                    wrongFields += "Assessment Date";
                    isFormValid = false;
                }
                
                // These stay null when no summary statement is checked and are passed to
                // ShowValidationMsg as null in that case.
                string sMonth = null, sYear = null, sDays = null;
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Here the summary month goes in as an index, unlike RequiredFieldsFilled,
                    // which passes the item's text.
                    sMonth = SummaryAssessmentDateMonth.SelectedIndex.ToString();
                    sYear = (SummaryAssessmentDateYear.SelectedValue).ToString();
                    sDays = (SummaryAssessmentDateDays.SelectedValue).ToString();
                    // Local out targets, so the summary date's age never overwrites the main
                    // ageYear and ageMonth fields. Only the success of the two calls is used.
                    int sAgeYear = 0, sAgeMonth = 0;
                    

                    if (!Helpers.AgeCalculationHelper.RefreshAge(sMonth, sYear, sDays, out sAgeYear, out sAgeMonth, false) ||
                     !Helpers.AgeCalculationHelper.validateAgeDate(sDays, sYear, sMonth, false))
                    {
                        isInvalidSummaryAssessmentDate = true;
                        SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
                        wrongFields += string.IsNullOrEmpty(wrongFields) ? string.Empty : ", ";
                        wrongFields += "Summary AssessmentXDate";
                        isFormValid = false;
                    }

                    // FSIQ failure only shows the label and adds the name; the red border from
                    // RequiredFieldsFilled is left as is.
                    if (!FSIQValidate(false))
                    {
                        FSIQValidationLabel.Visibility = Visibility.Visible;
                        wrongFields += string.IsNullOrEmpty(wrongFields) ? string.Empty : ", ";
                        wrongFields += "FSIQ";
                        isFormValid = false;
                    }
                }

                // The message is raised only for an invalid form when the caller asked for it. The
                // false result is returned either way.
                if (!isFormValid && showMsg)
                {
                    // Reads an application-wide flag. When it is true, this one warning is
                    // suppressed and the flag is reset to false, so the next failing validation
                    // shows its message again.
                    var isComparisonEditFormSaveClick = Application.Current.Properties["ComparisonSaveEditFormOK"] != null &&
                                                    Convert.ToBoolean(Application.Current.Properties["ComparisonSaveEditFormOK"]);
                    if (isComparisonEditFormSaveClick) // Skip unnecessary form validation warning.
                        Application.Current.Properties["ComparisonSaveEditFormOK"] = false;
                    else
                    {
                        // The raw date parts and flags are passed so the helper can tell
                        // out-of-range age from an invalid date for each date.
                        FormValidationHelper.ShowValidationMsg(wrongFields, isAgeOutOfRange, isInvalidAssessmentDate, month, days, year, isInvalidSummaryAssessmentDate, sMonth, sDays, sYear);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception counts as an invalid form, and no validation message is shown for
                // it.
                ExceptionHelper.LogException(ex.Message + "-Invalid form error");
                isFormValid = false;
            }
            return isFormValid;
        }

        /// <summary>
        /// Enables the description box only while the box is checked, and empties it on every
        /// change, so checking again starts blank. If the sender is not a CheckBox, the resulting
        /// exception is shown as a warning.
        /// </summary>
        private void AnyDisablingConditionsCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            try
            {
                var chk = sender as CheckBox;
                AnyDisablingConditionsDescriptionTextBox.IsEnabled = chk.IsChecked.Value;
                AnyDisablingConditionsDescriptionTextBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// PreviewTextInput fires before the typed text is inserted. Setting Handled to true drops
        /// that text, so the box keeps its previous content.
        /// </summary>
        private void EducationInYearsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var service = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Education in Years must be numeric", "Invalid Education in years", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same keystroke filter as for education, with its own message.
        /// </summary>
        private void RaterAgeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var service = new AdministrationFormService();
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Rater Age must be numeric", "Invalid Rater Age", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Re-validates on leaving the field so the red border and Save state are refreshed.
        /// </summary>
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// Re-validates on every keystroke, so Save is enabled or disabled as the user types.
        /// </summary>
        private void FirstNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FirstNameValidate();
        }

        /// <summary>
        /// An empty first name disables Save without running the other checks. Otherwise Save
        /// follows RequiredFieldsFilled with isSaveClick false, which re-checks and repaints every
        /// required field.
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
                    SaveButton.IsEnabled = RequiredFieldsFilled();
                }
                // The text colour mirrors the enabled state: white when Save is usable, gray when
                // it is not.
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Focusing the box replaces any red border with black until LostFocus validates it again.
        /// </summary>
        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                FirstNameTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The selected item's content must be a string, since the cast throws otherwise. "Other"
        /// enables the description. Any other choice disables and empties it, skipped when the text
        /// box reference is still null.
        /// </summary>
        private void RelationshipToTheIndividualComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var senderComboBox = sender as ComboBox;
                var item = senderComboBox.SelectedItem;
                var relationship = (string)((ComboBoxItem)item).Content;
                if (relationship == "Other")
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        #region Communication Items Handlers
        /// <summary>
        /// Each Communication text box gets the same numeric-keystroke filter as the other domains.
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
        /// TryParse fails on empty or partial text, so that text is left alone. Only a parsed
        /// number that IsRangeValid rejects against 0..COMM_MAX shows a message and clears the box.
        /// Clearing raises TextChanged again with empty text, which fails to parse, so the handler
        /// does not loop.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filled by IsRangeValid and shown as the message body when the value is rejected.
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Guessed-item count uses the same 0..COMM_MAX check and clearing as the skipped count.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score uses the same range check but passes the domain label instead of "none".
        /// UpdateScoreButton runs after every change, including after a rejected value is cleared,
        /// so the button always reflects the current text.
        /// </summary>
        private void CommunicationRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, COMM_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "Communication"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Community Use Text Boxes
        /// <summary>
        /// Community Use fields follow the Communication pattern, bounded by COMMUSE_MAX.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Non-numeric or empty text is ignored; a parsed value that IsRangeValid rejects against
        /// 0..COMMUSE_MAX is reported and cleared.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check as the skipped count, for guessed items.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// After the range check, UpdateScoreButton runs on every change, including after clearing.
        /// </summary>
        private void CommunityUseRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, COMMUSE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "Community Use"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region FunctionalAcademics
        /// <summary>
        /// Functional Academics fields follow the same pattern, bounded by FA_MAX.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// A parsed value that IsRangeValid rejects against 0..FA_MAX is reported and cleared;
        /// unparsable text is left alone.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check for guessed items.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Passes ACADEMICS_LBL as the label, then refreshes the score button on every change.
        /// </summary>
        private void FunctionalAcademicsRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, FA_MAX, Convert.ToInt32(senderTextBox.Text), out msg, ACADEMICS_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Home Living
       
        /// <summary>
        /// Home Living fields use HLSL_MAX as the upper bound.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Skipped count: a parsed value that IsRangeValid rejects against 0..HLSL_MAX is reported
        /// and cleared.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check for guessed items.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Passes HLSL_LBL as the label and refreshes the score button after each change.
        /// </summary>
        private void HomeLivingRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, HLSL_MAX, Convert.ToInt32(senderTextBox.Text), out msg, HLSL_LBL))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Health And Safety
        /// <summary>
        /// Health and Safety fields use HEALTH_MAX as the upper bound.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Skipped count: a parsed value that IsRangeValid rejects against 0..HEALTH_MAX is
        /// reported and cleared.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check for guessed items.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check, then a score button refresh on every change, including after clearing.
        /// </summary>
        private void HealthAndSafetyRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, HEALTH_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "Health and Safety"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Leisure
        /// <summary>
        /// Leisure fields use LEISURE_MAX as the upper bound.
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
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Skipped count: a parsed value that IsRangeValid rejects against 0..LEISURE_MAX is
        /// reported and cleared.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check for guessed items.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Raw score check, then a score button refresh after each change.
        /// </summary>
        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "Leisure"))
                {
                    MessageBox.Show(msg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion

        #region Self Care Items Handlers
        /// <summary>
        /// Self Care raw score gets the same numeric-keystroke filter as the other domains.
        /// </summary>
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
        /// Skipped count: a parsed value that IsRangeValid rejects against 0..SELFCARE_MAX is
        /// reported and cleared. Errors are only logged, never shown.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string msg;
                int i;
                var senderTextBox = sender as TextBox;

                if (Int32.TryParse(senderTextBox.Text, out i) && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(senderTextBox.Text), out msg, "none"))
                {
                    MessageBox.Show(msg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    senderTextBox.Text = string.Empty;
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
