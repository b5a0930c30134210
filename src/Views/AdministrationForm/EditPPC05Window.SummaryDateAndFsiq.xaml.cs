/*
 * Handles input events for the summary part of an edit window: a statement checkbox, a three-part
 * assessment date (month, days and year combo boxes), the FSIQText box, and numeric-only typing
 * into skipped and guessed item counts for each raw score area. The date selection-change handlers
 * act only while one of three statement checkboxes is checked. The month handler rebuilds the day
 * list, and EnableSummaryAssessmentDateFields enables each date combo only after the one before it
 * has a selection. Nearly every handler then re-evaluates the save button through
 * RequiredFieldsFilled(false) and greys its text when it is disabled. Exceptions are logged and
 * shown through ExceptionHelper instead of propagating out of the event.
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
  /// EditPPC05Window.xaml
  /// </summary>
  public partial class EditPPC05Window : Window
  {
    #region Event-Handlers

    #region Summary Widgets

    /// <summary>
    /// Clicking this checkbox always enables the statement options, whether the click checked or
    /// unchecked it, and then recomputes the save button state.
    /// </summary>
    private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        SummaryStatementOptions.IsEnabled = true;
        SaveButton.IsEnabled = RequiredFieldsFilled(false);
        // White text for an enabled save button and gray for a disabled one; every handler below
        // repeats this so the text colour stays in step with IsEnabled.
        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
      }
      catch (Exception ex)
      {
        ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Entering the month box re-applies the month, day, year enabling chain, so the combos match
    /// the current selections before the user picks.
    /// </summary>
    private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
    {
      try
      {
        EnableSummaryAssessmentDateFields();
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred"
          , "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Rebuilds the day list for the chosen month, keeps the earlier day choice when it still fits,
    /// and re-decides the save button and the date valid state.
    /// </summary>
    private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {

        // IsChecked is a nullable bool, so .Value throws on null; any such exception ends in the
        // catch below.
        if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
        {
          // SelectionChanged can fire while the window is still being built, before the days combo
          // exists, so a null days control skips the whole update.
          if (SummaryAssessmentDateDays != null)
          {
            // The day index is saved before the list is cleared, because clearing drops the
            // current selection.
            int previous = SummaryAssessmentDateDays.SelectedIndex;
            SummaryAssessmentDateDays.Items.Clear();


            // The helper receives the combo by ref together with the selected month index, and
            // refills the emptied list for that month.
            DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);
            // An index past the end of the rebuilt list falls back to 0. For example, a previous
            // index of 31 with 30 items gives 0, while 15 is kept. A previous -1 (no selection)
            // stays -1.
            SummaryAssessmentDateDays.SelectedIndex = previous >= SummaryAssessmentDateDays.Items.Count ? 0 : previous;


            // Because of the ||, this branch is taken whenever the month index is above 0. The
            // year and day tests change nothing, since they also need the month above 0, so in
            // effect the month alone decides. Index 0 counts as no choice.
            if (SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0 ||
            SummaryAssessmentDateMonth.SelectedIndex > 0)
            {
              SaveButton.IsEnabled = RequiredFieldsFilled(false);
            }
            else
            {
              SaveButton.IsEnabled = false;
              // With no month chosen, the save button is disabled and the date is marked not
              // valid.
              SetSummaryAssessmentDateValidState(false);
            }

            SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            // Runs after the rebuild, because the restored day index decides whether the year
            // combo is enabled.
            EnableSummaryAssessmentDateFields();
          }
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Entering the days box refreshes the enabling chain, as the month handler does.
    /// </summary>
    private void SummaryAssessmentDateDays_GotFocus(object sender, RoutedEventArgs e)
    {
      try
      {
        EnableSummaryAssessmentDateFields();
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred"
          , "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Re-decides the save button and date validity when the day changes, then re-applies the
    /// enabling chain.
    /// </summary>
    private void SummaryAssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
        {
          // This unconditional enable is overridden further down by
          // EnableSummaryAssessmentDateFields, which sets the year's IsEnabled from whether a day
          // past index 0 is chosen.
          SummaryAssessmentDateYear.IsEnabled = true;

          // The day index is tested twice and the year not at all, so the test comes down to day
          // above 0 and month above 0. For example, month 4 and day 0 takes the else branch and
          // disables save.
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
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Re-decides the save button and date validity when the year changes; with no statement
    /// checkbox checked, it only hides the date validation label.
    /// </summary>
    private void SummaryAssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
        {
          // The || side makes the result depend only on the year index being above 0. The full
          // three-part test is covered by it.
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
          // With no statement checkbox checked, the date is not required, so any date error label
          // is hidden.
          SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Each date part is enabled only when the part before it has a choice past index 0. For
    /// example, month 3 with day 0 enables days and disables year. Disabling a combo leaves its
    /// selection in place.
    /// </summary>
    private void EnableSummaryAssessmentDateFields()
    {
      try
      {
        SummaryAssessmentDateDays.IsEnabled = SummaryAssessmentDateMonth.SelectedIndex > 0;
        SummaryAssessmentDateYear.IsEnabled = SummaryAssessmentDateDays.SelectedIndex > 0;
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// The true flag tells the validator the call comes from a text change and not from a focus
    /// change.
    /// </summary>
    private void FSIQText_TextChanged(object sender, TextChangedEventArgs e)
    {
      FSIQValidate(true);
    }

    /// <summary>
    /// LostFocus and PreviewLostKeyboardFocus both validate, so leaving the box runs the validation
    /// twice.
    /// </summary>
    private void FSIQText_LostFocus(object sender, RoutedEventArgs e)
    {
      FSIQValidate();
    }

    private void FSIQText_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      FSIQValidate();
    }

    /// <summary>
    /// Validates FSIQText against the checked statement type and updates the label, the box and the
    /// save button. Returns true only when the helper accepts the text, and false on rejection or
    /// on an exception.
    /// </summary>
    private bool FSIQValidate(bool isTextChangedEvent = false)
    {
      bool isValid = false;
      try
      {
        // The three checkboxes' nullable IsChecked values go to the helper as they are, so it
        // decides how to treat unchecked or null states.
        if (FSIQValidationHelper.ValidateFSIQ(FSIQText.Text, SummaryStmtWPPSI4.IsChecked, SummaryStmtWISC5.IsChecked, SummaryStmtWAIS4.IsChecked, isTextChangedEvent))
        {
          FSIQValidationLabel.Visibility = Visibility.Hidden;
          isValid = true;
        }
        else
        {
          FSIQValidationLabel.Visibility = Visibility.Visible;
          // Setting Text to empty raises TextChanged when the box held text. That runs
          // FSIQValidate(true) on the empty string before this call goes on to the save button
          // update.
          FSIQText.Text = string.Empty;
        }

        // The save button is recomputed whether the score passed or failed, since a cleared score
        // changes what RequiredFieldsFilled sees.
        SaveButton.IsEnabled = RequiredFieldsFilled(false);
        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
      // isValid stays false when an exception was caught above.
      return isValid;
    }

    #endregion


    #region Preview Inputs

    #region Communication Raw Score

    /// <summary>
    /// PreviewTextInput fires before the typed text reaches the box. Setting Handled drops that
    /// text, so the box never holds a rejected character, and the message box appears once per
    /// rejected input.
    /// </summary>
    private void CommunicationNumberOfSkippedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        // e.Text holds only the newly typed text, not the box's whole content, so this check
        // cannot see the resulting number as a whole.
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Same filter for the guessed count, with its own message so the user can tell which field
    /// refused the input.
    /// </summary>
    private void CommunicationNumberOfGuessedItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Community Use Raw Score

    /// <summary>
    /// The community use counts use the same allowed-text rule as the communication counts.
    /// </summary>
    private void CommunityUseNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Rejected input is dropped without changing the text already in the box.
    /// </summary>
    private void CommunityUseNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Functional Academics Raw Score

    /// <summary>
    /// Functional academics skipped count: numeric-only filter on typed input.
    /// </summary>
    private void FunctionalAcademicsNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Functional academics guessed count: the same filter and message pattern as the other guessed
    /// counts.
    /// </summary>
    private void FunctionalAcademicsNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Home Living Raw Score

    /// <summary>
    /// Home living skipped count: the rejected text is discarded before the box changes.
    /// </summary>
    private void HomeLivingNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Home living guessed count: a failed IsTextAllowed check both warns and cancels the input.
    /// </summary>
    private void HomeLivingNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Health And Safety Raw Score

    /// <summary>
    /// Health and safety skipped count: the same numeric-only filter.
    /// </summary>
    private void HealthAndSafetyNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// The control name differs in case from the others ("Guesseditems"); the handler name has to
    /// match the XAML wiring exactly, so renaming one side alone breaks the link.
    /// </summary>
    private void HealthAndSafetyNumberOfGuesseditemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Leisure Raw Score

    /// <summary>
    /// Leisure skipped count: non-allowed text is refused with a warning.
    /// </summary>
    private void LeisureNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Leisure guessed count: the same warning and cancel pattern.
    /// </summary>
    private void LeisureNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Self Care Raw Score

    /// <summary>
    /// Self care skipped count: input is checked before insertion, not after.
    /// </summary>
    private void SelfCareNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Self care guessed count: uses the shared DataValidationHelper rule, so changing that rule
    /// changes every count field here.
    /// </summary>
    private void SelfCareNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Self Direction Raw Score

    /// <summary>
    /// Self direction skipped count: the same numeric-only filter.
    /// </summary>
    private void SelfDirectionNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Self direction guessed count: rejected text never reaches the box.
    /// </summary>
    private void SelfDirectionNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Social Raw Score

    /// <summary>
    /// Social skipped count: warns and sets Handled on non-allowed text.
    /// </summary>
    private void SocialNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Social guessed count: the same guessed-count message as the other areas.
    /// </summary>
    private void SocialNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion


    #region Work Motor Raw Score

    /// <summary>
    /// Work motor skipped count: the same preview filter as every other raw score area.
    /// </summary>
    private void WorkMotorNumberOfSkippedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Skipped Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    /// <summary>
    /// Work motor guessed count: the last of the per-area filters. Exceptions from the check are
    /// logged as warnings and the input event still completes.
    /// </summary>
    private void WorkMotorNumberOfGuessedItemsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      try
      {
        if (!DataValidationHelper.IsTextAllowed(e.Text))
        {
          MessageBox.Show("Number of Guessed Items must be numeric", "Invalid Raw Score", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          e.Handled = true;
        }
      }
      catch (Exception exception)
      {
        ExceptionHelper.LogAndShowException(exception, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }

    #endregion

    #endregion

    #endregion
  }
}
