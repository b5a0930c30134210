using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditTDP25Window.xaml
    /// </summary>
    public partial class EditTDP25Window : Window
    {
        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Skipped = sender as TextBox;
                bool res = int.TryParse(Skipped.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(Skipped.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Skipped.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void SelfCareNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Guessed = sender as TextBox;
                bool res = int.TryParse(Guessed.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(Guessed.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Guessed.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void SelfCareRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox RawScore = sender as TextBox;
                bool res = int.TryParse(RawScore.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, Convert.ToInt32(RawScore.Text), out resultString, "Self-Care"))
                    {
                        MessageBox.Show(resultString, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RawScore.Text = string.Empty;
                    }
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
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
        private void SelfDirectionNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Skipped = sender as TextBox;
                bool res = int.TryParse(Skipped.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(Skipped.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Skipped.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void SelfDirectionNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Guessed = sender as TextBox;
                bool res = int.TryParse(Guessed.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(Guessed.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Guessed.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void SelfDirectionRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox RawScore = sender as TextBox;
                bool res = int.TryParse(RawScore.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, Convert.ToInt32(RawScore.Text), out resultString, "Self-Direction"))
                    {
                        MessageBox.Show(resultString, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RawScore.Text = string.Empty;
                    }
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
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
        private void SocialNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Skipped = sender as TextBox;
                bool res = int.TryParse(Skipped.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(Skipped.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Skipped.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void SocialNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Guessed = sender as TextBox;
                bool res = int.TryParse(Guessed.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(Guessed.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Guessed.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void SocialRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox RawScore = sender as TextBox;
                bool res = int.TryParse(RawScore.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, Convert.ToInt32(RawScore.Text), out resultString, "Social"))
                    {
                        MessageBox.Show(resultString, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RawScore.Text = string.Empty;
                    }
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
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
        private void WorkMotorNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Skipped = sender as TextBox;
                bool res = int.TryParse(Skipped.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(Skipped.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Skipped.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void WorkMotorNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox Guessed = sender as TextBox;
                bool res = int.TryParse(Guessed.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(Guessed.Text), out resultString, "none"))
                    {
                        MessageBox.Show(resultString, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Guessed.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        private void WorkMotorRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string resultString;
                int number;
                TextBox RawScore = sender as TextBox;
                bool res = int.TryParse(RawScore.Text, out number);
                if (res)
                {
                    if (!DataValidationHelper.IsRangeValid(0, WKMO_MAX, Convert.ToInt32(RawScore.Text), out resultString, WKMO_LBL))
                    {
                        MessageBox.Show(resultString, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                        RawScore.Text = string.Empty;
                    }
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
    }
}
