/*
 * Checks what is typed into the raw score, skipped items and guessed items boxes for three areas,
 * each against its own upper limit (SELFDIR_MAX, SOCIAL_MAX or WKMO_MAX). The PreviewTextInput
 * handlers reject characters that DataValidationHelper.IsTextAllowed refuses before they reach a
 * box. The TextChanged handlers parse the box's text and check it against the range from 0 to that
 * area's limit. When DataValidationHelper.IsRangeValid refuses a value, they show its message and
 * clear the box. The raw score handlers then call UpdateScoreButton. Exceptions are logged with an
 * "-inputting text" suffix and are not rethrown, so the window stays open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    public partial class EditAdultSWindow : Window
    {
        #region Inputting Text

        /// <summary>
        /// Checks the self-direction skipped items count against 0 to SELFDIR_MAX. Text that does
        /// not parse, including an empty box, is left as it is without a warning.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                // If the sender is not a TextBox, txtBox is null, and reading its Text throws; the
                // catch below logs that exception.
                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                // Because && short-circuits, Convert.ToInt32 runs only after TryParse has
                // succeeded on the same text, so it does not throw here on non-numeric input.
                if (isParsable && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX,
                    Convert.ToInt32(txtBox.Text), out message))
                {
                    MessageBox.Show(message, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Clearing the box raises TextChanged again. The empty string then fails
                    // TryParse, so the warning is not shown a second time.
                    txtBox.Text = string.Empty;
                }

            }   
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so a failed check leaves the box's
                // text as it was.
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Works the same way as the skipped items check, against the same SELFDIR_MAX limit; only
        /// the warning caption differs.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                if (isParsable && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX,
                    Convert.ToInt32(txtBox.Text), out message))
                {
                    MessageBox.Show(message, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }   

        /// <summary>
        /// The self-direction raw score check. Unlike the count checks, it goes on to refresh the
        /// score button after validating.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                // Passes an area label as an extra argument, which the skipped and guessed checks
                // leave out.
                if (isParsable && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX,
                    Convert.ToInt32(txtBox.Text), out message ,"Self-Direction"))
                {
                    MessageBox.Show(message, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

                // Runs whether or not the value was valid. After an out-of-range entry the box is
                // cleared, which fires this handler again, so UpdateScoreButton runs twice: once
                // from the nested empty-text event and once here.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Runs for each piece of text composition before it is inserted into the social raw score
        /// box. The check is on the typed characters, not on the resulting number; range checks
        /// happen in TextChanged.
        /// </summary>
        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                        MessageBoxButton.OK, MessageBoxImage.Warning);

                    // Marking the event handled stops the refused characters from being inserted,
                    // so the box keeps its previous text.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same check as the self-direction counts, but bounded by SOCIAL_MAX.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                if (isParsable && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX,
                    Convert.ToInt32(txtBox.Text), out message))
                {
                    MessageBox.Show(message, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Checks the social guessed items count against 0 to SOCIAL_MAX, clearing the box when
        /// IsRangeValid refuses the value.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                if (isParsable && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX,
                    Convert.ToInt32(txtBox.Text), out message))
                {
                    MessageBox.Show(message, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// The social raw score check: the range check with the "Social" label, then the score
        /// button refresh.
        /// </summary>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                if (isParsable && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX,
                    Convert.ToInt32(txtBox.Text), out message,"Social"))
                {
                    MessageBox.Show(message, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

                // Called after any clearing above, so the button state reflects the box's final
                // text.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Same character filter as the social raw score box, applied to the work/motor raw score
        /// box.
        /// </summary>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score",
                        MessageBoxButton.OK, MessageBoxImage.Warning);

                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Work/motor skipped items check, bounded by WKMO_MAX.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                if (isParsable && !DataValidationHelper.IsRangeValid(0, WKMO_MAX,
                    Convert.ToInt32(txtBox.Text), out message))
                {
                    MessageBox.Show(message, "Skipped Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Work/motor guessed items check, bounded by WKMO_MAX. Unparsable text is left in place.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                if (isParsable && !DataValidationHelper.IsRangeValid(0, WKMO_MAX,
                    Convert.ToInt32(txtBox.Text), out message))
                {
                    MessageBox.Show(message, "Guessed Items out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Work/motor raw score check, followed by the score button refresh.
        /// </summary>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                int newscore;

                TextBox txtBox = sender as TextBox;
                bool isParsable = Int32.TryParse(txtBox.Text, out newscore);
                // The label comes from the WKMO_LBL constant, where the other raw score checks
                // pass a string literal.
                if (isParsable && !DataValidationHelper.IsRangeValid(0, WKMO_MAX,
                    Convert.ToInt32(txtBox.Text), out message,WKMO_LBL))
                {
                    MessageBox.Show(message, "Raw Score out of range",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtBox.Text = string.Empty;
                }

                // As in the other raw score handlers, this runs even when the value was rejected
                // and the box cleared.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                // Logged with the same suffix as every handler here, so the log line does not
                // identify which box failed.
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #endregion
    }
}
