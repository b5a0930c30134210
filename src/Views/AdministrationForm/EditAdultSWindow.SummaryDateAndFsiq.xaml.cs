namespace Dravitec.Views.AdministrationForm
{
    using System;
    using System.Data.SqlTypes;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Dravitec.Helpers;

    /// <summary>
    /// Interaction logic for EditAdultSWindow.xaml
    /// </summary>
    public partial class EditAdultSWindow : Window
    {
        /// <summary>
        /// Handles the GotFocus event of the SummaryAssessmentDateMonth control.
        /// It enables the summary assessment date fields.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the month box re-applies the cascade rule: days are enabled only once a
            // month is chosen, and year only once a day is chosen.
            try
            {
                this.EnableSummaryAssessmentDateFields();
            }
            catch (Exception exception)
            {
                // Focus failures are logged as warnings; the selection handlers below report
                // theirs as an invalid summary assessment date instead.
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The date is only checked when one of the three summary statements is ticked. If
                // any of these check boxes has a null IsChecked, .Value throws, and the catch
                // below reports it as an invalid date.
                if (this.SummaryStmtWAIS4.IsChecked.Value || this.SummaryStmtWISC5.IsChecked.Value || this.SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Guards the case where this handler runs before the day combo box field has
                    // been assigned.
                    if (this.SummaryAssessmentDateDays != null)
                    {
                        // The day index is kept before clearing because clearing the items drops
                        // the selection. Clearing can also raise the day box's SelectionChanged
                        // handler in between.
                        int index = this.SummaryAssessmentDateDays.SelectedIndex;

                        this.SummaryAssessmentDateDays.Items.Clear();
                        // Passed by ref, so the helper may reassign the field itself. The day
                        // items are rebuilt for the newly selected month index.
                        DateControlHelper.SetupDayDateControlItems(ref this.SummaryAssessmentDateDays, this.SummaryAssessmentDateMonth.SelectedIndex);
                        // A day that no longer fits the new list falls back to index 0, which
                        // counts as no day chosen. For example, index 31 with 30 items gives 0,
                        // while index 29 stays 29.
                        this.SummaryAssessmentDateDays.SelectedIndex = index >= this.SummaryAssessmentDateDays.Items.Count ? 0 : index;

                        // Taken together, these two clauses force Save off only when the month
                        // index is 0 or less. A missing day or year is left to
                        // RequiredFieldsFilled in the else branch.
                        if ((this.SummaryAssessmentDateYear.SelectedIndex <= 0 || this.SummaryAssessmentDateMonth.SelectedIndex <= 0 || this.SummaryAssessmentDateDays.SelectedIndex <= 0)
                            && this.SummaryAssessmentDateMonth.SelectedIndex <= 0)
                        {
                            this.SaveButton.IsEnabled = false;
                            this.SetSummaryAssessmentDateValidState(false);
                        }
                        else
                        {
                            // Save is enabled only if every required field on the form is filled,
                            // not just the date.
                            this.SaveButton.IsEnabled = this.RequiredFieldsFilled();
                        }

                        // This must follow the IsEnabled assignment, because the colour mirrors
                        // it: white when enabled, gray when disabled.
                        this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                        // This runs last so the cascade reads the day index restored above.
                        this.EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.EnableSummaryAssessmentDateFields();
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.SummaryStmtWAIS4.IsChecked.Value || this.SummaryStmtWISC5.IsChecked.Value || this.SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // The year box is enabled here for every day change. The cascade call at the
                    // end then resets it from the day index, so its final state follows the day
                    // selection.
                    this.SummaryAssessmentDateYear.IsEnabled = true;
                    // Save is forced off when either the day or the month index is 0 or less.
                    if (this.SummaryAssessmentDateDays.SelectedIndex <= 0 || this.SummaryAssessmentDateMonth.SelectedIndex <= 0 || this.SummaryAssessmentDateDays.SelectedIndex <= 0)
                    {
                        this.SaveButton.IsEnabled = false;
                        this.SetSummaryAssessmentDateValidState(false);
                    }
                    else
                    {
                        this.SaveButton.IsEnabled = this.RequiredFieldsFilled();
                    }

                    this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                    this.EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // As with the other date boxes, this does nothing when no summary statement is
                // ticked except hide the validation label.
                if (this.SummaryStmtWAIS4.IsChecked.Value || this.SummaryStmtWISC5.IsChecked.Value || this.SummaryStmtWPPSI4.IsChecked.Value)
                {
                    // Taken together, these two clauses force Save off only when the year index is
                    // 0 or less. Otherwise RequiredFieldsFilled decides.
                    if ((this.SummaryAssessmentDateYear.SelectedIndex <= 0 || this.SummaryAssessmentDateMonth.SelectedIndex <= 0 || this.SummaryAssessmentDateDays.SelectedIndex <= 0)
                        && this.SummaryAssessmentDateYear.SelectedIndex <= 0)
                    {
                        this.SaveButton.IsEnabled = false;
                        this.SetSummaryAssessmentDateValidState(false);
                    }
                    else
                    {
                        this.SaveButton.IsEnabled = this.RequiredFieldsFilled();
                    }

                    this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                    this.EnableSummaryAssessmentDateFields();
                }
                else
                {
                    // With no summary statement ticked, the date is not required, so any earlier
                    // date error is hidden. Save is not recomputed on this path.
                    this.SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date");
            }
        }

        /// <summary>
        /// Enables the summary assessment date day and year combo boxes.
        /// </summary>
        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                // Index 0 or less counts as not chosen. This covers both the first item and -1,
                // which means no selection.
                this.SummaryAssessmentDateDays.IsEnabled = this.SummaryAssessmentDateMonth.SelectedIndex > 0;
                // The year depends on the day, and the day depends on the month. Clearing the
                // month therefore disables the day box but leaves the year tied to whatever day
                // index remains.
                this.SummaryAssessmentDateYear.IsEnabled = this.SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception exception)
            {
                // A failure here is only logged as a warning, so the boxes keep their previous
                // enabled state.
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the FSIQ textbox control.
        /// It validates the FSIQ score entered by user.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs" /> instance containing the event data.</param>
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the TextChanged path passes true. The focus-loss paths use the default of
            // false, so the helper can treat text still being typed differently from a finished
            // entry.
            this.FSIQValidate(true);
        }

        /// <summary>
        /// Both this and PreviewLostKeyboardFocus call FSIQValidate, so one focus change can
        /// validate the same text twice.
        /// </summary>
        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            this.FSIQValidate();
        }

        /// <summary>
        /// This runs before keyboard focus actually moves, so a failing value is cleared while the
        /// box still has focus.
        /// </summary>
        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.FSIQValidate();
        }

        /// <summary>
        /// Handles the validate event of the FSIQ text box control.
        /// </summary>
        /// <param name="isTextChangedEvent">if set to <c>true</c> [is text changed event].</param>
        /// <returns>true if it is valid, false otherwise</returns>
        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            // This starts false, so an exception inside the try also reports the score as invalid.
            bool isValid = false;
            try
            {
                // The check box states are passed as nullable values without conversion, so null
                // handling is up to the helper. The score is checked against whichever test
                // statements are ticked.
                if (FSIQValidationHelper.ValidateFSIQ(this.FSIQText.Text, this.SummaryStmtWPPSI4.IsChecked, this.SummaryStmtWISC5.IsChecked, this.SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    this.FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isValid = true;
                }
                else
                {
                    this.FSIQValidationLabel.Visibility = Visibility.Visible;
                    // Clearing the text raises TextChanged again when the box was not already
                    // empty. That re-enters this method with isTextChangedEvent set to true, now
                    // with an empty string.
                    this.FSIQText.Text = string.Empty;
                }

                // Save is recomputed whether or not the score passed, because clearing the text
                // can leave a required field empty.
                this.SaveButton.IsEnabled = this.RequiredFieldsFilled();
                this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }

            return isValid;
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the Communication_Number_Of_Skipped_Items control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // Each character is checked as it is typed, before it reaches the text box. The
                // same check is repeated for every skipped and guessed items box below.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    // The message is shown before the input is rejected. The box keeps focus after
                    // the dialog closes.
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    // Marking the event handled stops the rejected character from being added to
                    // the text.
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the Communication_Number_Of_Guessed_Items control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same rule as the skipped items box: characters that fail
                // DataValidationHelper.IsTextAllowed are rejected with a message.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the CommunityUseNumberOfSkippedItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the CommunityUseNumberOfGuessedItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the FunctionalAcademicsNumberOfSkippedItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the FunctionalAcademicsNumberOfGuessedItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the HomeLivingNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the HomeLivingNumberOfGuessedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the HealthAndSafetyNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the HealthAndSafetyNumberOfGuesseditemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the LeisureNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the LeisureNumberOfGuessedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the SelfCareNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the SelfCareNumberOfGuessedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the SelfDirectionNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the SelfDirectionNumberOfGuessedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the SocialNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the SocialNumberOfGuessedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the WorkMotorNumberOfSkippedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the WorkMotorNumberOfGuessedItemsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // This uses the same per-character numeric rule as the communication boxes.
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    System.Windows.MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn);
            }
        }
    }
}
