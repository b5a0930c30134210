using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
namespace Dravitec.Views.AdministrationForm
{
    public partial class EditT521Window : Window
    {
        #region Leisure
        private void LeisureNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void LeisureNumberOfGuessedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }

        private void LeisureRawScoreTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, LEISURE_MAX, System.Convert.ToInt32(textBox.Text), out message, "Leisure"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Leisure

        #region Self Care
        private void SelfCareRawScoreTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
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

        private void SelfCareNumberOfSkippedItemsTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SELFCARE_MAX, System.Convert.ToInt32(textBox.Text), out message, "Self-Care"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Self Care

        #region Self Direction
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SELFDIR_MAX, System.Convert.ToInt32(textBox.Text), out message, "Self-Direction"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Self Direction

        #region Social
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, SOCIAL_MAX, System.Convert.ToInt32(textBox.Text), out message, "Social"))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Social

        #region Work Motor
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Skipped Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, System.Convert.ToInt32(textBox.Text), out message, "none"))
                {
                    MessageBox.Show(message, "Guessed Items out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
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
                string message;
                TextBox textBox = sender as TextBox;
                int staticBaseVal;
                bool isTextNumeric = Int32.TryParse(textBox.Text, out staticBaseVal);
                if (isTextNumeric && !DataValidationHelper.IsRangeValid(0, WKMO_MAX, System.Convert.ToInt32(textBox.Text), out message, WKMO_LBL))
                {
                    MessageBox.Show(message, "Raw Score out of range", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textBox.Text = string.Empty;
                }
                UpdateScoreButton();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message + "-inputting text");
            }
        }
        #endregion Work Motor

        #region Summary Assessment Date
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

        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateDays != null)
                    {
                        int previous = SummaryAssessmentDateDays.SelectedIndex;
                        SummaryAssessmentDateDays.Items.Clear();

                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
                        SummaryAssessmentDateDays.SelectedIndex = previous >= SummaryAssessmentDateDays.Items.Count ? 0 : previous;

                        if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0 ||
                            SummaryAssessmentDateMonth.SelectedIndex > 0)
                        {
                            SaveButton.IsEnabled = RequiredFieldsFilled(false);
                        }
                        else
                        {
                            SaveButton.IsEnabled = false;
                            SetSummaryAssessmentDateValidState(false);
                        }

                        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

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

        private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    SummaryAssessmentDateYear.IsEnabled = true;

                    if (SummaryAssessmentDateDays.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }

                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if ((SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0) ||
                        SummaryAssessmentDateYear.SelectedIndex > 0)
                    {
                        SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    }
                    else
                    {
                        SaveButton.IsEnabled = false;
                        SetSummaryAssessmentDateValidState(false);
                    }

                    SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                    EnableSummaryAssessmentDateFields();
                }
                else
                {
                    SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void EnableSummaryAssessmentDateFields()
        {
            try
            {
                SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
                SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion Summary Assessment Date

        #region FSIQ
        private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
        {
            FSIQValidate(true);
        }

        private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
        {
            FSIQValidate();
        }

        private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FSIQValidate();
        }

        private bool FSIQValidate(bool isTextChangedEvent = false)
        {
            bool isValid = false;
            try
            {
                if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
                {
                    FSIQValidationLabel.Visibility = Visibility.Hidden;
                    isValid = true;
                }
                else
                {
                    FSIQValidationLabel.Visibility = Visibility.Visible;
                    FSIQText.Text = string.Empty;
                }

                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return isValid;
        }
        #endregion FSIQ

        #region Number of Skipped and Guessed Items
        private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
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
        #endregion Number of Skipped and Guessed Items
    }
}
