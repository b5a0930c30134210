/*
 * Guards the raw score boxes of the Leisure, Self-Care, Self-Direction, Social and Work Motor
 * areas, and the skipped-items and guessed-items boxes of the last four. Preview handlers block
 * keystrokes that DataValidationHelper.IsTextAllowed rejects before they reach a box. TextChanged
 * handlers then parse the whole text and, when the helper finds it outside zero to the area's
 * maximum, warn the user and empty the box. Skipped and guessed counts are bounded by the same
 * maximum as their area's raw score, and only the raw score handlers call UpdateScoreButton. Every
 * handler logs exceptions from its try block instead of letting them escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Models;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditP521Window.xaml
    /// </summary>
    public partial class EditP521Window : Window
    {
        /// <summary>
        /// Validate text entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The catch below logs the exception and does not rethrow it, so a failure in this
            // block ends the handler quietly and the box keeps whatever text it had.
            try
            {
                string valMsg;
                int dumInt;
                // If the sender is not a TextBox, textBox is null, and reading Text throws a
                // NullReferenceException that lands in the catch below.
                var textBox = sender as TextBox;

                // Empty text, or digits too large for an Int32 such as 99999999999, make parsed
                // false and skip the range check, so such text stays in the box as it is.
                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Convert.ToInt32 parses the same text a second time; because TryParse already
                // succeeded under the same culture rules, it gives the same value as dumInt. The
                // bounds handed to the helper are 0 and LEISURE_MAX, with "Leisure" as the label
                // for its message.
                if (parsed && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(textBox.Text), out valMsg, "Leisure"))
                {
                    // The message box is modal, so the text is cleared only after the user
                    // dismisses it.
                    MessageBox.Show(valMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Setting Text raises TextChanged again and re-enters this handler; the empty
                    // string fails TryParse, so the second pass skips the range check and cannot
                    // loop. For example, with a maximum of 40, typing 4 then 5 gives "45", which
                    // fails and is emptied, while "40" would be kept.
                    textBox.Text = String.Empty;
                }

                // Runs on every change, including the re-entry caused by clearing, so the button
                // state is refreshed for both the rejected value and the emptied box.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with "-inputting text" appended to mark
                // the source; the stack trace is not passed on.
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry text input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // e.Text holds only the newly typed text, not the whole box, so this check works
                // one keystroke at a time and cannot catch a range problem.
                if (DataValidationHelper.IsTextAllowed(e.Text) == false)
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Marking the event handled stops the character from being inserted, so
                    // TextChanged never runs for the rejected input.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate items skipped entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // "none" is passed as the label instead of an area name, and the bound is
                // SELFCARE_MAX, the same one used for the Self-Care raw score.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // No UpdateScoreButton call follows in this handler, so editing or clearing
                    // the skipped count leaves the score button as it was.
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate items guessed entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Guessed items get the same 0 to SELFCARE_MAX bound and "none" label as skipped
                // items; each count is checked by itself, so the two are never compared with each
                // other or summed here.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Same flow as the Leisure raw score handler, bounded by SELFCARE_MAX and labelled
                // "Self-Care" for the helper's message.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(textBox.Text), out valMsg, "Self-Care"))
                {
                    MessageBox.Show(valMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

                // The clearing above re-enters this handler, so UpdateScoreButton runs once for
                // the rejected text and once more for the empty box.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry text input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same per-keystroke filter as the Self-Care raw score box; text that this check
                // passes is range checked later by the TextChanged handler.
                if (DataValidationHelper.IsTextAllowed(e.Text) == false)
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Handled set to true drops the keystroke before it changes Text.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate items skipped entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Self-Direction skipped items are capped by SELFDIR_MAX, shared with the
                // Self-Direction raw score and guessed count.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate items guessed entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Parses as zero or more only within Int32, then the helper checks it against 0
                // and SELFDIR_MAX; a rejected value is replaced by an empty box rather than
                // clamped to the limit.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Bounded by SELFDIR_MAX and labelled "Self-Direction"; text that does not parse,
                // such as an empty box, goes straight on to UpdateScoreButton.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(textBox.Text), out valMsg, "Self-Direction"))
                {
                    MessageBox.Show(valMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

                // Called whether or not the range check failed, so the button follows every raw
                // score edit in this area.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry text input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same per-keystroke filter for the Social raw score box; the warning and the
                // blocked input happen before the box text changes.
                if (DataValidationHelper.IsTextAllowed(e.Text) == false)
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
        /// Validate items skipped entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Social skipped items are capped by SOCIAL_MAX with the "none" label; clearing
                // here re-enters this handler with empty text, which fails TryParse and ends the
                // pass.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate items guessed entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Same 0 to SOCIAL_MAX bound as the skipped count; this handler does not touch the
                // score button.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Bounded by SOCIAL_MAX and labelled "Social"; for example, if SOCIAL_MAX were 30,
                // "30" stays while "31" shows the warning and is cleared.
                if (parsed && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(textBox.Text), out valMsg, "Social"))
                {
                    MessageBox.Show(valMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

                // Refreshes the score button after each Social raw score change, including the
                // empty text left by clearing.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry text input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Same per-keystroke filter for the Work Motor raw score box.
                if (DataValidationHelper.IsTextAllowed(e.Text) == false)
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
        /// Validate items skipped entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Work Motor counts are capped by WKMO_MAX, shared by the raw score, skipped and
                // guessed boxes of this area.
                if (parsed && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate items guessed entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // Same WKMO_MAX bound and "none" label as the skipped count; a rejected value is
                // emptied, not corrected.
                if (parsed && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(textBox.Text), out valMsg, "none"))
                {
                    MessageBox.Show(valMsg, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Validate text entry fields range
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string valMsg;
                int dumInt;
                var textBox = sender as TextBox;

                bool parsed = int.TryParse(textBox.Text, out dumInt);
                // The label comes from the WKMO_LBL constant rather than a string literal, so the
                // helper's message uses whatever text that constant holds.
                if (parsed && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(textBox.Text), out valMsg, WKMO_LBL))
                {
                    MessageBox.Show(valMsg, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    textBox.Text = String.Empty;
                }

                // Runs after any clearing, so the score button sees the final text of the Work
                // Motor raw score box.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
    }
}
