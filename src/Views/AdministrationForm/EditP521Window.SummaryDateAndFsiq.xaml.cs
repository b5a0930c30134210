/*
 * Drives part of the P521 edit window: the month, day and year pickers for the summary assessment
 * date, the FSIQ text box, and digit-only filtering of the skipped and guessed item counts in each
 * adaptive area. The date pickers unlock in a chain, with month enabling day and day enabling
 * year, where selected index 0 counts as no choice. The date and FSIQ handlers only act when one
 * of the WAIS4, WISC5 or WPPSI4 summary statement boxes is checked. Each change then recomputes
 * the Save button's enabled state from RequiredFieldsFilled and paints it white when enabled and
 * gray when disabled. Exceptions are logged and shown through ExceptionHelper and are not rethrown
 * to WPF.
 */
using Dravitec.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditP521Window.xaml
    /// </summary>
    public partial class EditP521Window : Window
    {

        #region Summary Event Handlers


        /// <summary>
        /// Focusing the month picker re-applies the month to day to year enabling rule, so the
        /// pickers reflect the current selections before the user picks; a failure is reported as a
        /// warning only.
        /// </summary>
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
        /// Rebuilds the day list for the newly chosen month, keeps the earlier day where it still
        /// fits, and then re-evaluates Save and the enabling chain. Nothing happens unless a
        /// summary statement box is checked.
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // IsChecked is a nullable bool, so .Value throws for an indeterminate box; that
                // exception lands in the catch below and is reported as an invalid summary date.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The day picker may still be null if a month selection change is raised
                    // before that field is assigned, so the rebuild is skipped in that case.
                    if (SummaryAssessmentDateDays != null)
                    {
                        // The day index is read before Clear, because clearing the items changes
                        // the day picker's selection and the old choice would otherwise be lost.
                        var selectedDayIndex = SummaryAssessmentDateDays.SelectedIndex;
                        SummaryAssessmentDateDays.Items.Clear();

                        // DateControlHelper refills the day items using the month index; the combo
                        // box is passed by ref, so the helper works directly on this field.
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays,
                            SummaryAssessmentDateMonth.SelectedIndex);

                        // Restores the earlier day unless its index is larger than the new item
                        // count, in which case it falls back to 0. For example, index 5 with 3
                        // items gives 0, and index 2 with 3 items stays 2.
                        SummaryAssessmentDateDays.SelectedIndex = (selectedDayIndex > SummaryAssessmentDateDays.Items.Count
                            ? 0
                            : selectedDayIndex);

                        // The second alternative alone makes this true whenever the month index is
                        // above 0, so a chosen month sends Save to RequiredFieldsFilled regardless
                        // of day or year.
                        if ((SummaryAssessmentDateYear.SelectedIndex > 0 &&
                             SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                             SummaryAssessmentDateDays.SelectedIndex > 0) ||
                            (SummaryAssessmentDateMonth.SelectedIndex > 0))
                        {
                            // RequiredFieldsFilled is the single gate for Save here, so a chosen
                            // month alone never enables Save if other required fields are empty.
                            SaveButton.IsEnabled = RequiredFieldsFilled();
                        }
                        else
                        {
                            SaveButton.IsEnabled = false;
                            // With no month chosen, Save is forced off and the date is flagged as
                            // not valid through SetSummaryAssessmentDateValidState.
                            SetSummaryAssessmentDateValidState(false);
                        }

                        // The colour is derived after IsEnabled is set, so the text always matches
                        // the enabled state chosen by either branch above.
                        SaveButton.Foreground =
                            SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                        // Re-run after the rebuild because the restored day index decides whether
                        // the year picker stays enabled.
                        EnableSummaryAssessmentDateFields();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure while rebuilding the day list is shown with the Invalid class and
                // the caption "Invalid Summary Assessment Date".
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Same focus refresh as the month picker: it re-derives which pickers are enabled before
        /// the user changes the day.
        /// </summary>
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

        /// <summary>
        /// Re-evaluates Save after a day change. Both the day and the month must be chosen (index
        /// above 0); otherwise Save is disabled and the date is marked not valid.
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // This unconditional enable is overwritten by
                    // EnableSummaryAssessmentDateFields below, which leaves the year enabled only
                    // when a day index above 0 is selected.
                    SummaryAssessmentDateYear.IsEnabled = true;

                    // The day index is tested twice and the year index is not tested, so this
                    // branch depends only on the day and month.
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 &&
                        SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        // RequiredFieldsFilled still has the final say, so a complete day and
                        // month does not enable Save by itself.
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }

                    // The colour follows IsEnabled as set by either branch, and the enabling chain
                    // is then refreshed for the new day.
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Re-evaluates Save when the year changes. When no summary statement box is checked, the
        /// date validation label is hidden instead, since the date is then not in use.
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The trailing alternative makes the whole test equal to the year index being
                    // above 0; month and day are not required for this branch.
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 &&
                        SummaryAssessmentDateDays.SelectedIndex > 0)
                        || SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else if (SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        // With no year chosen, Save is forced off and the date is marked not
                        // valid.
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // Hides the date error when none of the three statement boxes is checked, so a
                    // stale message does not remain after the statement is cleared.
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Enforces the month to day to year order by enabling each picker only when its
        /// predecessor has a selection above index 0. All the date handlers call it after they
        /// update Save.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                // Example: month index 0 disables the day picker, while month index 3 enables it.
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                // The year depends on the day and not directly on the month, so a rebuilt day list
                // that falls back to index 0 disables the year again.
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Validates on every edit with the text-changed flag set, so the helper can treat partial
        /// input differently from a finished entry.
        /// </summary>
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            FSIQValidate(true);
        }

        /// <summary>
        /// Validation runs again as a final check when focus leaves the box, with the text-changed
        /// flag off.
        /// </summary>
        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate(false);
        }

        /// <summary>
        /// This fires on the same departure as LostFocus, so leaving the box can run the final
        /// validation twice.
        /// </summary>
        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate(false);
        }


        /// <summary>
        /// Returns true only when FSIQValidationHelper accepts the text and no exception occurs. On
        /// rejection it shows the label and clears the box. In every case that does not throw, it
        /// recomputes Save.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            var returnValue = false;

            try
            {
                // The three nullable check states are passed through as they are; ValidateFSIQ
                // decides which test's score rules apply.
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked,
                    SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    returnValue = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    // Setting the text to empty raises TextChanged, which calls this method again
                    // with the flag true for the empty string, before the outer call continues to
                    // the Save update below.
                    FSIQText.Text = String.Empty;
                }
                // Save is refreshed on both the pass and the fail path, because clearing a
                // rejected score can change what RequiredFieldsFilled reports.
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }

            // The return value reflects validity only; on an exception it stays false and the
            // label and Save are left as they were.
            return returnValue;
        }
        #endregion

        #region Number of Skipped Items(s) and Guessed Items(s)
        /// <summary>
        /// Runs before typed text reaches the communication skipped-items box. When
        /// DataValidationHelper.IsTextAllowed rejects the input, it shows a warning and marks the
        /// event handled, so WPF does not insert the characters.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    // Setting Handled here is what blocks the input; the message box alone would
                    // not stop the character.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Same filter as the skipped box for the communication guessed-items count, with its own
        /// message text.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Community use skipped items: non-allowed typed text is refused and explained with a
        /// warning box.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Community use guessed items follow the same typed-input rule.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Functional academics skipped items: rejected input is swallowed by marking the event
        /// handled.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Functional academics guessed items reuse the same IsTextAllowed test and warning
        /// caption.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Home living skipped items: each typed fragment is checked separately, so one rejected
        /// keystroke does not affect text already entered.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Home living guessed items apply the same per-keystroke filtering.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Health and safety skipped items: rejected input raises a modal warning before the event
        /// is marked handled.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Health and safety guessed items use the same filter; the handler name's casing must
        /// match the XAML wiring exactly as written.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Leisure skipped items: typed input that is not allowed is blocked the same way.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Leisure guessed items follow the same rule, with the guessed-items message.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Self care skipped items: a failure inside the check is logged as a warning and the
        /// keystroke is allowed through.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Self care guessed items use the same filter and the same exception handling.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Self direction skipped items: input is rejected when IsTextAllowed returns false.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Self direction guessed items apply the same typed-input check.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Social skipped items: rejected text is shown as a warning and marked handled.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Social guessed items follow the same pattern.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Work motor skipped items: typed input is filtered before it reaches the box.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Work motor guessed items, the last of the paired count filters, follow the same rule.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn);
            }
        }
        #endregion
    }
}
