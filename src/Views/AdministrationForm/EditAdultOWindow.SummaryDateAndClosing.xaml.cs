/*
 * Drives the summary assessment date boxes, FSIQ entry, the per-domain skipped and guessed item
 * boxes, the GAC pre-check and the closing of the adult form editor window. The month, day and
 * year combo boxes unlock in order: a day needs a month index above 0, and a year needs a day
 * index above 0, so index 0 acts as "nothing chosen". Date and FSIQ changes recompute the save
 * button through RequiredFieldsFilled and colour it white when enabled and gray when disabled.
 * Window_Closing compares the window's values with the stored form and offers to save. It passes
 * the FormCloseClick and SaveEditFormOK flags to and from the save handler through
 * Application.Current.Properties. Most handlers catch exceptions and pass them to ExceptionHelper
 * with a warning message box setting.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditAdultOWindow.xaml
    /// </summary>
    public partial class EditAdultOWindow : Window
    {
        /// <summary>
        /// Entering the month box only refreshes which of the day and year boxes are enabled; the
        /// save button is left as it is.
        /// </summary>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Rebuilds the day list for the newly chosen month and then recomputes the save button.
        /// This only happens while one of the three summary statement checkboxes is ticked;
        /// otherwise month changes have no side effects here.
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // IsChecked.Value needs each checkbox to hold true or false; a null
                // (indeterminate) state throws InvalidOperationException and ends up in the catch
                // below.
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateDays != null) // null check here is for when we clear the combo box...
                    {
                        // Keep track of day selection proirto being changed, for better UI
                        int selection = SummaryAssessmentDateDays.SelectedIndex;

                        // The day list is emptied so the helper can refill it with the entries for
                        // the selected month index; the old index was saved just above, before the
                        // clear.
                        SummaryAssessmentDateDays.Items.Clear();
                        // The day combo box is passed by ref together with the month index, and
                        // the helper supplies the new items.
                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);

                        // Restores the previous day where it still fits. Example: if index 31 was
                        // selected and the rebuilt list holds 30 items, 31 >= 30, so the selection
                        // falls back to 0, the "no day" position. An index of 15 is kept
                        // unchanged.
                        SummaryAssessmentDateDays.SelectedIndex = (selection >= SummaryAssessmentDateDays.Items.Count) ? 0 : selection;

                        // The right-hand operand needs only a month, so any month index above 0
                        // leads to the RequiredFieldsFilled check. Only month index 0 takes the
                        // else branch.
                        if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0) || SummaryAssessmentDateMonth.SelectedIndex > 0)
                        {
                            // True will ensure that required fields are filled in... some edge case here when all three fields are filled in, but 3 select boxes in last row aren't filled (only user input boxes, reported and summary assessment score)
                            SaveButton.IsEnabled = RequiredFieldsFilled(false);
                        }
                        else
                        {
                            // With no month chosen, saving is blocked, and the three date boxes
                            // get red borders and the visible validation label.
                            SaveButton.IsEnabled = false;
                            SetSummaryAssessmentDateValidState(false);
                        }

                        // The foreground follows IsEnabled, the same pairing used after each
                        // save-state change above and below.
                        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                        // This call comes last so that the enabling of the day and year boxes
                        // reflects the rebuilt list and the restored day index.
                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported with the Invalid class and a date-specific message, unlike
                // the focus handlers, which use the generic Warn text.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Like the month focus handler, only refreshes the enabled state of the day and year
        /// boxes.
        /// </summary>
        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Runs on each day pick, and may also fire when the month handler clears the day list and
        /// sets its SelectedIndex again. The same checkbox gate as the month handler applies.
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // enable year, and if true, grid will display valid color for month and day combo boxes...
                    SummaryAssessmentDateYear.IsEnabled = true;

                    // The save check runs when both the day index and the month index are above 0.
                    // Otherwise saving is disabled and the date is flagged red.
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        // True will ensure that required fields are filled in... some edge case here when all three fields are filled in, but 3 select boxes in last row aren't filled (only user input boxes, reported and summary assessment score)
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }

                    // The button colour is re-synced after either branch, so enabled and gray can
                    // never show together.
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    // This can undo the unconditional year enabling above: with a day index of 0,
                    // the year box is disabled again.
                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                // Same date-specific error reporting as the month handler.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Year handler. Unlike the month and day handlers, it has an else branch that hides the
        /// validation label when no summary statement checkbox is ticked.
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The right-hand operand alone is true for any year index above 0, so only
                    // year index 0 disables saving and flags the date.
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0) || SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        // True will ensure that required fields are filled in... some edge case here when all three fields are filled in, but 3 select boxes in last row aren't filled (only user input boxes, reported and summary assessment score)
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    // Refreshes the day and year enablement after the save state has been settled.
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // Hide invalid message...
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                // Same date-specific error reporting as the other two selection handlers.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Enforces the month, then day, then year order. Example: month index 3 with day index 0
        /// enables the day box and disables the year box; month index 0 disables the day box
        /// whatever its selection.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                // Recomputed on every call, so a year box enabled earlier is disabled again as
                // soon as the day index returns to 0.
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Marks this call as coming from typing; the two focus-loss handlers use the default
        /// false.
        /// </summary>
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            FSIQValidate(true);
        }

        /// <summary>
        /// Leaving the box validates with isTextChangedEvent false, giving the helper the full text
        /// as entered.
        /// </summary>
        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate();
        }

        /// <summary>
        /// Both this handler and LostFocus call the validation, so moving focus away can run it
        /// twice; the second run sees the text left by the first.
        /// </summary>
        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate();
        }

        /// <summary>
        /// Checks the FSIQ text against the ticked test type through FSIQValidationHelper, shows or
        /// hides the FSIQ label, and returns whether the text passed.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool isValid = false;
            try
            {
                // The three checkbox states are passed as nullable bools, so an indeterminate
                // checkbox does not throw here.
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isValid = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    // An invalid entry is wiped. Changing Text raises TextChanged, so this method
                    // runs again with an empty string and isTextChangedEvent set to true.
                    FSIQText.Text = string.Empty;
                }

                // True will ensure that required fields are filled in...
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                // Save state is recomputed after both valid and invalid input, because clearing
                // the box can make a required field empty.
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // false is also returned when an exception was caught, because isValid is set to true
            // only on the success path.
            return isValid;
        }

        /// <summary>
        /// PreviewTextInput fires before typed text reaches the box. Setting Handled when
        /// IsTextAllowed rejects the text keeps those characters out of the box.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // e.Text holds only the newly entered characters, not the whole box content, so
                // each keystroke is checked on its own.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Handled is set after the message box closes, so the rejected characters are
                    // dropped only once the user has acknowledged the warning.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Guessed-items counterpart of the Communication skipped handler: same check and blocking,
        /// different message text.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Community Use skipped items: a rejected keystroke shows the numeric warning and is
        /// dropped.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Community Use guessed items: same per-keystroke filter as the skipped box.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Functional Academics skipped items: non-allowed text is blocked before it reaches the
        /// box.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Functional Academics guessed items: same filter, with the guessed-items wording.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Home Living skipped items: each typed fragment is checked on its own, as in the other
        /// domain boxes.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Home Living guessed items: rejected input is marked handled after the warning.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Health and Safety skipped items: same numeric-only filter.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Health and Safety guessed items: same numeric-only filter, with the guessed-items
        /// message.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Leisure skipped items: rejected text is kept out of the box.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Leisure guessed items: rejected text is kept out of the box.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Self Care skipped items: per-keystroke numeric check.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Self Care guessed items: per-keystroke numeric check.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Self Direction skipped items: same filter and warning as the other skipped boxes.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Self Direction guessed items: same filter and warning as the other guessed boxes.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Social skipped items: blocked input never reaches the text box.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Social guessed items: blocked input never reaches the text box.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Work/Motor skipped items: same numeric-only filter.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Work/Motor guessed items: same numeric-only filter, with the guessed-items message.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Decides whether GAC work may go on by checking the stored form's domain raw scores and
        /// its guessed and skipped counts, and asks the user where needed. It returns true to
        /// continue and false when the user backs out.
        /// </summary>
        private bool isGACValid()
        {
            try
            {
                // The form is loaded by the ID kept in Application.Current.Properties, so these
                // checks use stored values, not edits still unsaved in the window.
                var administrationFormService = new AdministrationFormService();
                var administrationForm = administrationFormService.GetAdministrationForm(
                    Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                bool guessed = false;
                MessageBoxResult shouldContinue;

                // Set only when all ten domain raw scores are null.
                bool domainRawScoreNull = false;
                if (administrationForm.CommunicationRawScore == null && administrationForm.CommunityUseRawScore == null &&
                    administrationForm.FunctionalAcademicsRawScore == null && administrationForm.HomeLivingRawScore == null &&
                    administrationForm.HealthAndSafetyRawScore == null && administrationForm.LeisureRawScore == null &&
                    administrationForm.SelfCareRawScore == null && administrationForm.SelfDirectionRawScore == null &&
                    administrationForm.SocialRawScore == null && administrationForm.MotorRawScore == null)
                {
                    domainRawScoreNull = true;
                }
                if (domainRawScoreNull)
                {
                    // With no raw scores at all, the user's answer settles the result at once: Yes
                    // continues and any other answer stops. None of the later checks run.
                    shouldContinue = FormValidationHelper.ShowMissingAllRawScoreMsg();
                    if (shouldContinue == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // A domain counts as guessed at 4 or more guessed items. Example: 4 sets guessed,
                // 3 does not. A null count compares false, so missing counts are ignored.
                if ((administrationForm.CommunicationNumberOfGuessedItems != null &&
                     administrationForm.CommunicationNumberOfGuessedItems >= 4 &&
                     administrationForm.CommunicationNumberOfGuessedItems != null)
                     || (administrationForm.CommunityUseNumberOfGuessedItems != null &&
                         administrationForm.CommunityUseNumberOfGuessedItems >= 4 &&
                         administrationForm.CommunityUseNumberOfGuessedItems != null)
                     || (administrationForm.FunctionalAcademicsNumberOfGuessedItems != null &&
                         administrationForm.FunctionalAcademicsNumberOfGuessedItems >= 4 &&
                         administrationForm.FunctionalAcademicsNumberOfGuessedItems != null)
                     || (administrationForm.HomeLivingNumberOfGuessedItems != null &&
                         administrationForm.HomeLivingNumberOfGuessedItems >= 4 &&
                         administrationForm.HomeLivingNumberOfGuessedItems != null)
                     || (administrationForm.HealthAndSafetyNumberOfGuessedItems != null &&
                         administrationForm.HealthAndSafetyNumberOfGuessedItems >= 4 &&
                         administrationForm.HealthAndSafetyNumberOfGuessedItems != null)
                     || (administrationForm.LeisureNumberOfGuessedItems != null &&
                         administrationForm.LeisureNumberOfGuessedItems >= 4 &&
                         administrationForm.LeisureNumberOfGuessedItems != null)
                     || (administrationForm.SelfCareNumberOfGuessedItems != null &&
                         administrationForm.SelfCareNumberOfGuessedItems >= 4 &&
                         administrationForm.SelfCareNumberOfGuessedItems != null)
                     || (administrationForm.SelfDirectionNumberOfGuessedItems != null &&
                         administrationForm.SelfDirectionNumberOfGuessedItems >= 4 &&
                         administrationForm.SelfDirectionNumberOfGuessedItems != null)
                     || (administrationForm.SocialNumberOfGuessedItems != null &&
                         administrationForm.SocialNumberOfGuessedItems >= 4 &&
                         administrationForm.SocialNumberOfGuessedItems != null)
                     || (administrationForm.MotorNumberOfGuessedItems != null &&
                         administrationForm.MotorNumberOfGuessedItems >= 4 &&
                         administrationForm.MotorNumberOfGuessedItems != null))
                {
                    guessed = true;
                }
                // Entered when any listed domain has 3 or more skipped items, or when any listed
                // domain raw score is null. Example: HomeLiving skipped 3, or a missing Social raw
                // score.
                if ((administrationForm.CommunicationNumberOfSkippedItems != null &&
                     administrationForm.CommunicationNumberOfSkippedItems >= 3 &&
                     administrationForm.CommunicationNumberOfSkippedItems != null)
                    || (administrationForm.CommunityUseNumberOfSkippedItems != null &&
                        administrationForm.CommunityUseNumberOfSkippedItems >= 3 &&
                        administrationForm.CommunityUseNumberOfSkippedItems != null)
                    || (administrationForm.FunctionalAcademicsNumberOfSkippedItems != null &&
                        administrationForm.FunctionalAcademicsNumberOfSkippedItems >= 3 &&
                        administrationForm.FunctionalAcademicsNumberOfSkippedItems != null)
                    || (administrationForm.HomeLivingNumberOfSkippedItems != null &&
                        administrationForm.HomeLivingNumberOfSkippedItems >= 3 &&
                        administrationForm.HomeLivingNumberOfSkippedItems != null)
                    || (administrationForm.HealthAndSafetyNumberOfSkippedItems != null &&
                        administrationForm.HealthAndSafetyNumberOfSkippedItems >= 3 &&
                        administrationForm.HealthAndSafetyNumberOfSkippedItems != null)
                    || (administrationForm.LeisureNumberOfSkippedItems != null &&
                        administrationForm.LeisureNumberOfSkippedItems >= 3 &&
                        administrationForm.LeisureNumberOfSkippedItems != null)
                    || (administrationForm.SelfCareNumberOfSkippedItems != null &&
                        administrationForm.SelfCareNumberOfSkippedItems >= 3 &&
                        administrationForm.SelfCareNumberOfSkippedItems != null)
                    || (administrationForm.SelfDirectionNumberOfSkippedItems != null &&
                        administrationForm.SelfDirectionNumberOfSkippedItems >= 3 &&
                        administrationForm.SelfDirectionNumberOfSkippedItems != null)
                    || (administrationForm.SocialNumberOfSkippedItems != null &&
                        administrationForm.SocialNumberOfSkippedItems >= 3 &&
                        administrationForm.SocialNumberOfSkippedItems != null)
                    || administrationForm.CommunicationRawScore == null
                    || administrationForm.CommunityUseRawScore == null
                    || administrationForm.FunctionalAcademicsRawScore == null
                    || administrationForm.HomeLivingRawScore == null
                    || administrationForm.HealthAndSafetyRawScore == null
                    || administrationForm.LeisureRawScore == null
                    || administrationForm.SelfCareRawScore == null
                    || administrationForm.SelfDirectionRawScore == null
                    || administrationForm.SocialRawScore == null)
                {

                    // Example: Social guessed 5 plus HomeLiving skipped 3 gives guessed true, so 2
                    // is passed. A skipped count alone gives 1.
                    int skillsNotCalculated = (guessed) ? 2 : 1;
                    var guessedItemsMessage = FormValidationHelper.IsGacValidShowSkillAreaMsg(skillsNotCalculated);

                    // Only OK continues; any other answer to the skill area message returns false.
                    if (guessedItemsMessage == MessageBoxResult.OK)
                    {
                        // An unset radio button counts as unchecked through ?? false, so the GAC
                        // mean question is asked only when that radio is explicitly checked.
                        if ((ComparisonGroupGACMeanRadioButton.IsChecked ?? false))
                        {
                            var gacChoice = FormValidationHelper.IsGacValidShowGACMeanMsg();
                            if (gacChoice == MessageBoxResult.Yes)
                            {
                                // On Yes, the comparison group moves from GAC mean to domain means
                                // before continuing.
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }
                        // Continues whether or not the user switched the comparison group.
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (guessed)
                {
                    // Guessed items with no skipped or missing scores only inform the user: the
                    // method still returns true below.
                    FormValidationHelper.ShowGuessedMsg();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The return false after this call is reached only if the helper returns instead
                // of throwing.
                ExceptionHelper.LogAndThrowException(ex);
                return false;
            }
        }

        ///<summary>
        /// Check to see if there are unsaved changes on view.
        ///</summary>
        private bool ViewDataChanged()
        {
            // Starts as true, so any failure while building or loading the models counts as
            // "changed" and the closing handler prompts instead of discarding.
            var dataChanged = true;
            try
            {
                // The model built from the window is compared with the stored form loaded by the
                // ID kept in Application.Current.Properties.
                AdministrationFormModel viewAdministrationFormModel = this.CreateModelFromView();
                AdministrationFormService administrationFormService = new AdministrationFormService();
                AdministrationFormModel administrationFormModel = administrationFormService.GetAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                // FormName and Status are cleared on the stored copy, so differences in those two
                // properties alone never count as a change.
                administrationFormModel.FormName = null;
                administrationFormModel.Status = null;

                // Any property that differs between the two models makes dataChanged true.
                dataChanged = !DataValidationHelper.InstancePropertiesEqual(viewAdministrationFormModel, administrationFormModel);
            }
            catch (Exception ex)
            {
                // Only the message is logged; dataChanged keeps its initial true.
                ExceptionHelper.LogException(ex.Message);
            }
            return dataChanged;
        }

        /// <summary>
        /// Decides whether the window may close. Deleted forms and unchanged forms close at once;
        /// otherwise the user chooses between saving, discarding and staying.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try 
            {
                // Stays true unless the save fails or the user cancels.
                bool okToClose = true;

                //
                // If something has been deleted there is nothing to save.
                //
                bool formDeleted = Application.Current.Properties["AdministrationFormDeleted"] != null &&
                   System.Convert.ToBoolean(Application.Current.Properties["AdministrationFormDeleted"]);

                //
                // If the form was deleted or there are not changes, 
                // skip the attempt to save unsaved user data. 
                //
                if (!formDeleted && this.ViewDataChanged())
                {
                    // Yes saves first, Cancel keeps the window open, and any other answer closes
                    // without saving.
                    var exitOptions = ViewHelper.GetExitOptionForUnsavedView(
                        ViewHelper.eViewType.Form);

                    if (exitOptions == MessageBoxResult.Yes)
                    {
                        // Set before the save handler runs so that handler can tell this save
                        // comes from closing. It is reset to false at the end of this method.
                        Application.Current.Properties["FormCloseClick"] = true;
                        // The save handler is called with null event args, and its result comes
                        // back through the SaveEditFormOK application property, not through a
                        // return value.
                        this.SaveFormButton_Click(this.SaveButton, null);
                        // If the save handler reports failure, okToClose becomes false and the
                        // window stays open.
                        okToClose = System.Convert.ToBoolean(
                            Application.Current.Properties["SaveEditFormOK"]);
                    }
                    else if (exitOptions == MessageBoxResult.Cancel)
                    {
                        okToClose = false;
                    }
                }

                // Close is called when closing is allowed, and the Cancel flag is set otherwise.
                if (okToClose)
                {
                    this.Close();
                }
                else
                {
                    // Cancelling the event keeps the window open with the user's edits intact.
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
            }

            // Placed after the try block, so the flag is reset even when an exception was
            // swallowed above.
            Application.Current.Properties["FormCloseClick"] = false;    
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Stores the current help index in application properties so it is kept after the
            // window is gone.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }

        ///<summary>
        /// Determine if the save button should be enabled.
        /// The save button is enabled if validation is enabled
        /// or the scores are visible; otherwise it is disabled.
        ///</summary>
        private void SetSaveButton(
            bool validateEnabled = false, Visibility scoreVisible = Visibility.Hidden)
        {
            // Example: validateEnabled false with scoreVisible Visible enables saving; both at
            // their defaults (false, Hidden) disable it.
            var enableSave = validateEnabled || scoreVisible == Visibility.Visible;

            this.SaveButton.IsEnabled = enableSave;
            this.SaveButton.Foreground = (enableSave) ? Brushes.White : Brushes.Gray;
        }

        /// <summary>
        /// Marks the main assessment date boxes as valid or invalid. The default argument false
        /// paints them red.
        /// </summary>
        private void SetAssessmentDateValidState(bool isValid = false)
        {
            if (isValid == true)
            {
                // ClearValue removes the local red brush, so the border falls back to its styled
                // or default value instead of a fixed colour.
                this.AssessmentDateMonth.ClearValue(Control.BorderBrushProperty);
                this.AssessmentDateDays.ClearValue(Control.BorderBrushProperty);
                this.AssessmentDateYear.ClearValue(Control.BorderBrushProperty);
                this.AssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                // An invalid date shows red borders on all three boxes together with the
                // validation label.
                this.AssessmentDateMonth.BorderBrush = Brushes.Red;
                this.AssessmentDateDays.BorderBrush = Brushes.Red;
                this.AssessmentDateYear.BorderBrush = Brushes.Red;
                this.AssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Summary-date counterpart of SetAssessmentDateValidState. The date handlers above call it
        /// only with false, so clearing the red state happens elsewhere.
        /// </summary>
        private void SetSummaryAssessmentDateValidState(bool isValid = false)
        {
            if (isValid == true)
            {
                // Clearing the local values restores the styled border on all three summary date
                // boxes and hides the summary label.
                this.SummaryAssessmentDateMonth.ClearValue(Control.BorderBrushProperty);
                this.SummaryAssessmentDateDays.ClearValue(Control.BorderBrushProperty);
                this.SummaryAssessmentDateYear.ClearValue(Control.BorderBrushProperty);
                this.SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                // All three summary date boxes turn red together, even when only one of them lacks
                // a selection.
                this.SummaryAssessmentDateMonth.BorderBrush = Brushes.Red;
                this.SummaryAssessmentDateDays.BorderBrush = Brushes.Red;
                this.SummaryAssessmentDateYear.BorderBrush = Brushes.Red;
                this.SummaryAssessmentDateValidationLabel.Visibility = Visibility.Visible;
            }
        }
    }
}
