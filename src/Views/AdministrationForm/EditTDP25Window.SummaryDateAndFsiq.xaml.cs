/*
 * Handles input for the summary-statement assessment date, the FSIQ box and the skipped- and
 * guessed-item count boxes of several sections of the edit window. The date combo boxes unlock in
 * order: month, then day, then year. Each date or FSIQ change recomputes SaveButton.IsEnabled
 * through RequiredFieldsFilled and paints the button white or grey to match. Date checks run only
 * while one of the three summary-statement test check boxes is ticked, and FSIQ text goes to
 * FSIQValidationHelper with those same check box states. Errors are caught inside the methods and
 * reported through ExceptionHelper rather than escaping to WPF.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditTDP25Window.xaml
    /// </summary>
    public partial class EditTDP25Window : Window
    {
        #region Summary Statement
        /// <summary>
        /// Runs the unlock rule as soon as the day box takes focus, so the day and year boxes match
        /// the current month and day picks before the user chooses.
        /// </summary>
        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                // A failure here is logged at Warn level with a generic message, and the focus
                // change itself still proceeds.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Re-evaluates the date after a day pick. Nothing happens unless the WAIS4, WISC5 or
        /// WPPSI4 summary box is ticked. IsChecked.Value throws if a box is in the indeterminate
        /// null state, and that exception lands in the catch below.
        /// </summary>
        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The year box is enabled outright here, but EnableSummaryAssessmentDateFields
                    // at the end resets it from the day selection. It therefore stays enabled only
                    // when a day past index 0 is chosen.
                    SummaryAssessmentDateYear.IsEnabled = true;
                    // SelectedIndex > 0 treats index 0 as no choice and also rejects -1 (nothing
                    // selected). For example, day index 3 with month index 0 takes the else branch
                    // and disables Save. The year box is not tested here.
                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        // Even with day and month chosen, Save is enabled only if
                        // RequiredFieldsFilled agrees, so other required fields still gate it.
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        // SetSummaryAssessmentDateValidState runs only on this incomplete-date
                        // path, right after Save is forced off.
                        SetSummaryAssessmentDateValidState();
                    }
                    // Foreground follows IsEnabled so that a disabled Save reads grey; any other
                    // code that toggles Save should keep this pairing.
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                // Reported in the Invalid class with a date-specific message and a null caption.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid Summary Assessment Date", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Follows the same flow as the day handler, but keyed on the year box. When no summary
        /// test is ticked, it hides the date validation label instead.
        /// </summary>
        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The second operand alone decides the result: any year index above 0 passes
                    // whatever the month and day hold, while year index 0 or -1 disables Save.
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                        || (SummaryAssessmentDateYear.SelectedIndex > 0))
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled();
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState();
                    }
                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    // Re-applies the month, day, year unlock order after the Save state is set.
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // With no summary test ticked, any leftover date error label is hidden.
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null,
                 "Invalid Summary Assessment Date", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Enforces the chain month, then day, then year: each box is enabled only when the box
        /// before it has a selection past index 0. For example, month index 2 with day index 0
        /// enables the day box and disables the year box. The month box is never disabled here.
        /// Clearing the month disables the day box, but the year box still follows the day's own
        /// selection.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }
        #endregion Summary Statement

        #region FSIQ
        /// <summary>
        /// Validates on every keystroke, passing true to tell the helper the call came from a text
        /// change. After a failed check the text is cleared, which raises TextChanged again, so
        /// this handler re-runs on an empty string.
        /// </summary>
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            FSIQValidate(true);
        }

        /// <summary>
        /// Validates again when the box loses focus, with isTextChangedEvent left false.
        /// </summary>
        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate();
        }

        /// <summary>
        /// PreviewLostKeyboardFocus fires before LostFocus, so leaving the box runs validation
        /// twice in a row, and the second run sees any text the first one cleared.
        /// </summary>
        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate();
        }

        /// <summary>
        /// Returns true only when the helper accepted the text and no exception occurred; the
        /// handlers shown ignore the result. Save is re-evaluated on either outcome.
        /// </summary>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool isValidFSIQ = false;
            try
            {

                // The three nullable check box states are passed through unchanged, so the helper
                // decides how each ticked test affects acceptance.
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isValidFSIQ = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    // A rejected value is wiped rather than kept for correction, so
                    // RequiredFieldsFilled below sees an empty FSIQ box.
                    FSIQText.Text = string.Empty;
                }
                // Runs after both branches so that Save tracks the latest FSIQ result.
                SaveButton.IsEnabled = RequiredFieldsFilled();
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
            // Stays false if ValidateFSIQ threw before the assignment.
            return isValidFSIQ;
        }
        #endregion FSIQ

        #region Number of SKipped and guessed Items + FSIQ fields
        /// <summary>
        /// Filters typed characters for the communication skipped-items box. Setting e.Handled
        /// keeps the rejected text out of the box, and the warning appears once per rejected input.
        /// </summary>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    // The dialog is modal, so the character is dropped only after the user
                    // dismisses it.
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                // If IsTextAllowed throws, e.Handled is never set, so the character reaches the
                // box after the error is shown.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same filter for the communication guessed-items box; only the message body differs from
        /// the skipped-items handler.
        /// </summary>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Receives only the newly typed text in e.Text, not the box's full contents.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter, wired to the community-use skipped-items box.
        /// </summary>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the community-use guessed-items box.
        /// </summary>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the functional-academics skipped-items box; a rejected character
        /// never reaches the box.
        /// </summary>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the functional-academics guessed-items box.
        /// </summary>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the home-living skipped-items box.
        /// </summary>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the home-living guessed-items box.
        /// </summary>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the health-and-safety skipped-items box.
        /// </summary>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the health-and-safety guessed-items box; the handler name's
        /// lowercase "items" must match the XAML wiring.
        /// </summary>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the leisure skipped-items box.
        /// </summary>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the leisure guessed-items box.
        /// </summary>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the self-care skipped-items box.
        /// </summary>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the self-care guessed-items box.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the self-direction skipped-items box.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the self-direction guessed-items box.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the social skipped-items box.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the social guessed-items box.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }


        /// <summary>
        /// Same numeric filter for the work-motor skipped-items box.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Skipped Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Same numeric filter for the work-motor guessed-items box, the last of the count boxes.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Number of Guessed Items must be numeric",
                        "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK);
            }
        }
        #endregion
    }
}
