/*
 * Validates what the user types into the raw-score, skipped-item and guessed-item text boxes of
 * the window, one handler per box per scale (Leisure, Self-Care, Self-Direction, Social,
 * Work/Motor). PreviewTextInput handlers filter each typed chunk through
 * DataValidationHelper.IsTextAllowed before it reaches the box. TextChanged handlers parse the
 * resulting text and check it against 0 and the scale's maximum constant, clearing the box with a
 * warning when the check fails. Only the raw-score handlers then call UpdateScoreButton. Every
 * handler logs any exception through ExceptionHelper instead of letting it escape the event.
 */
using Dravitec.Helpers;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dravitec.Views.AdministrationForm
{
	// 
	// Класс: EditAdultOWindow
	// Базовые классы: Window
	// Реализованные интерфейсы:
	//     System.Windows.Markup.IComponentConnector
	// Назначение: Окно ввода исходных данных
	//=========================================================================================
	public partial class EditAdultOWindow : Window
	{
		#region ASSIGN EVENT HANDLERS

		/// <summary>
		/// Checks the Leisure guessed-items count against the same 0..LEISURE_MAX range as the
		/// Leisure raw score, passing "none" as the label argument instead of a scale name.
		/// </summary>
		private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				// Empty text, and text too long to fit an int such as eleven digits, fail TryParse
				// and skip the range check, so the box is left as it is with no warning.
				var isNum = int.TryParse(txt.Text, out val);
				// The && short-circuits, so Convert.ToInt32 runs only after TryParse has succeeded
				// and cannot throw a format error here.
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					// Clearing the box raises TextChanged again; the empty text fails TryParse, so
					// the second pass shows no second message box.
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				// A sender that is not a TextBox leaves txt null and throws here, so it ends up
				// only in the log.
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Validates the Leisure raw score against 0..LEISURE_MAX with the "Leisure" label, then
		/// refreshes the score button.
		/// </summary>
		private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// maximum Raw Score = 66
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, LEISURE_MAX, Convert.ToInt32(txt.Text), out message, "Leisure")))
				{
					MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
				// Runs whether or not the value was rejected, and after any clearing, so the
				// button sees the final text; for example, if the limit is below 70 and the user
				// types 70, the box is emptied first and UpdateScoreButton sees an empty box.
				UpdateScoreButton();
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Runs before the typed text enters the Self-Care raw score box, so rejected characters
		/// never reach the TextChanged check.
		/// </summary>
		private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			try
			{
				// e.Text holds only the newly typed characters, not the whole box content.
				if (!DataValidationHelper.IsTextAllowed(e.Text))
				{
					MessageBox.Show("Raw Score must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Warning);
					// Marking the event handled discards the typed characters, so the box keeps
					// its previous text.
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Self-Care skipped-items count is bounded by SELFCARE_MAX, the same limit as the
		/// Self-Care raw score.
		/// </summary>
		private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				// A failed check clears the box, but unlike the raw-score handlers this one does
				// not call UpdateScoreButton.
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Self-Care guessed-items count follows the same pattern, bounded by SELFCARE_MAX.
		/// </summary>
		private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Self-Care raw score is checked against 0..SELFCARE_MAX with the "Self-Care" label in the
		/// message.
		/// </summary>
		private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// maximum Raw Score = 78
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(txt.Text), out message, "Self-Care")))
				{
					MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
				// Called after any clearing, so the button state reflects the text left in the
				// box.
				UpdateScoreButton();
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Blocks typed text that IsTextAllowed rejects in the Self-Direction raw score box before
		/// it is inserted.
		/// </summary>
		private void SelfDirectionRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
		/// Self-Direction skipped-items count is bounded by SELFDIR_MAX; a rejected value empties
		/// the box.
		/// </summary>
		private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Self-Direction guessed-items count uses the same SELFDIR_MAX bound and "none" label as
		/// the skipped-items handler.
		/// </summary>
		private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Self-Direction raw score is checked against 0..SELFDIR_MAX with the "Self-Direction"
		/// label.
		/// </summary>
		private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// maximum Raw Score = 75
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(txt.Text), out message, "Self-Direction")))
				{
					MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
				// Refreshes the score button after validation so a cleared box is taken into
				// account.
				UpdateScoreButton();
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Filters typed input for the Social raw score box; a rejected chunk shows a warning and
		/// is dropped.
		/// </summary>
		private void SocialRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
		/// Social skipped-items count is bounded by SOCIAL_MAX and passes "none" as the label.
		/// </summary>
		private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Social guessed-items count follows the same rules, bounded by SOCIAL_MAX.
		/// </summary>
		private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Social raw score is checked against 0..SOCIAL_MAX with the "Social" label before the
		/// button is refreshed.
		/// </summary>
		private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// maximum Raw Score = 75
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(txt.Text), out message, "Social")))
				{
					MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
				UpdateScoreButton();
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Filters typed input for the Work/Motor raw score box in the same way as the other
		/// scales.
		/// </summary>
		private void WorkMotorRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
		/// Work/Motor skipped-items count is bounded by WKMO_MAX.
		/// </summary>
		private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Work/Motor guessed-items count is bounded by WKMO_MAX.
		/// </summary>
		private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txt.Text), out message, "none")))
				{
					MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.LogException(ex.Message + "-inputting text");
			}
		}
		/// <summary>
		/// Work/Motor raw score is checked against 0..WKMO_MAX, then the score button is refreshed.
		/// </summary>
		private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// maximum Raw Score = 72
			try
			{
				string message;
				int val;
				var txt = sender as TextBox;
				var isNum = int.TryParse(txt.Text, out val);
				// This scale passes the WKMO_LBL constant as the label instead of a string literal
				// like the other raw-score handlers.
				if ((isNum) && (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(txt.Text), out message, WKMO_LBL)))
				{
					MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
					txt.Text = string.Empty;
				}
				// As in the other raw-score handlers, this runs after any clearing, so the button
				// state reflects the final box content.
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
