/*
 * Validates the raw-score, skipped-item and guessed-item text boxes of this partial window class
 * for the Self-Care, Self-Direction, Social and Work Motor domains as the user types.
 * PreviewTextInput handlers reject non-numeric keystrokes before they reach a raw-score box, and
 * TextChanged handlers range-check whatever text results against the domain's upper bound constant
 * (SELFCARE_MAX, SELFDIR_MAX, SOCIAL_MAX, WKMO_MAX). On an out-of-range number the handler shows a
 * warning and clears the box. The raw-score handlers then call UpdateScoreButton so the score
 * button tracks the current entries. Every handler logs and swallows exceptions so a bad keystroke
 * cannot bring down the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Dravitec.Helpers;
using System.Windows.Threading;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window : Window
    {
        #region TextChanged events for Beginning/Raw Score Section

        /// <summary>
        /// Range-checks the Self-Care guessed-item count against 0..SELFCARE_MAX. It does not call
        /// UpdateScoreButton, so only raw-score edits change the button.
        /// </summary>
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        	try
			{
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;

				// If the event came from something other than a TextBox, currTextBox is null and
				// the resulting exception is caught and logged below.
				TextBox currTextBox = sender as TextBox;

				// Empty or non-numeric text fails TryParse and skips the range check entirely, so
				// clearing a box never triggers a warning.
				if (int.TryParse(currTextBox.Text, out n))
				{
					// Item-count boxes pass "none" as the label argument, while raw-score boxes
					// pass the domain name. The helper's message text comes back through
					// errorText. For example, "-3" parses to -3, which is below the lower bound 0,
					// so the box is cleared.
					if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						// Setting Text raises TextChanged again. The empty string then fails
						// TryParse, so the re-entrant call does nothing more and does not loop.
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged with a suffix and then swallowed, so the edit stays in
				// whatever state it reached.
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Same range check as the count boxes, but for the Self-Care raw score, followed by a
        /// refresh of the score button.
        /// </summary>
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;
				
				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					// The label "Self-Care" is passed, so the helper can name the domain in its
					// message.
					if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "Self-Care"))
					{
						MessageBox.Show(errorText, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}

                // This runs after any clearing, so the button state reflects the final text,
                // including an emptied box. It also runs when the text is not a number.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Fires for each typed text composition before it is inserted into the Self-Direction
        /// raw-score box.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Only allow numeric inputs for raw score field
                if (!DataValidationHelper.IsTextAllowed(e.Text))
                {
                    MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Marking the event handled keeps the rejected characters out of the box, so
                    // its TextChanged handler never sees them.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Range-checks the Self-Direction skipped-item count against 0..SELFDIR_MAX.
        /// </summary>
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        	try
			{
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;

				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					// Skipped items share the domain's raw-score upper bound rather than having a
					// separate limit.
					if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Range-checks the Self-Direction guessed-item count against the same 0..SELFDIR_MAX range
        /// as skipped items.
        /// </summary>
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
			try
			{
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;

				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Range-checks the Self-Direction raw score, labelled "Self-Direction", then refreshes the
        /// score button.
        /// </summary>
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;
				
				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "Self-Direction"))
					{
						MessageBox.Show(errorText, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}

                // Runs after validation so an out-of-range entry that was just cleared is seen as
                // empty.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

		/// <summary>
		/// Blocks non-numeric typed input for the Social raw-score box, in the same way as the
		/// Self-Direction handler.
		/// </summary>
		private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Only allow numeric inputs for raw score field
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
        /// Range-checks the Social skipped-item count against 0..SOCIAL_MAX.
        /// </summary>
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        	try
			{
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;

				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Range-checks the Social guessed-item count against 0..SOCIAL_MAX.
        /// </summary>
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
			try
			{
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;

				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Range-checks the Social raw score, labelled "Social", then refreshes the score button.
        /// </summary>
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
				// Only allow to type in a number between 0 and 72.
				String errorText;
				int n;
				
				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "Social"))
					{
						MessageBox.Show(errorText, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}

                // Called on every text change, valid or not, after any clearing.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #endregion

        #region Work Motor events

        /// <summary>
        /// Blocks non-numeric typed input for the Work Motor raw-score box before insertion.
        /// </summary>
        private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Only allow numeric inputs for raw score field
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
        /// Range-checks the Work Motor skipped-item count against 0..WKMO_MAX.
        /// </summary>
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
			try
			{
				// Only allow to type in a number between 0 and 78.
				String errorText;
				int n;

				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					// A value that parses, such as "007" (which becomes 7), is checked by its
					// numeric value, not its text length.
					if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Range-checks the Work Motor guessed-item count against 0..WKMO_MAX.
        /// </summary>
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
			try
			{
				// Only allow to type in a number between 0 and 78.
				String errorText;
				int n;

				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(currTextBox.Text), out errorText, "none"))
					{
						MessageBox.Show(errorText, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
        }

        /// <summary>
        /// Range-checks the Work Motor raw score, then refreshes the score button.
        /// </summary>
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
				// Only allow to type in a number between 0 and 78.
				String errorText;
				int n;
				
				TextBox currTextBox = sender as TextBox;

				if (int.TryParse(currTextBox.Text, out n))
				{
					// Unlike the other domains, the label comes from the WKMO_LBL constant rather
					// than a string literal.
					if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(currTextBox.Text), out errorText, WKMO_LBL))
					{
						MessageBox.Show(errorText, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
						currTextBox.Text = String.Empty;
					}
				}

                // Keeps the score button in step with the Work Motor raw score after any clearing
                // above.
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        #endregion
    }
}
