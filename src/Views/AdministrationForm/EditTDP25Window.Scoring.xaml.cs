/*
 * Code-behind handlers for the scoring stage of the edit window. Validate marks each domain's
 * raw-score, skipped and guessed fields with a checkmark or warning image, then saves. It then
 * reconciles the comparison-group radio buttons with the report service's default and unlocks
 * scoring once a confidence interval is chosen. Complete toggles the form between a locked and an
 * editable state. Score passes a chain of license and validity gates, locks the form through
 * Complete, saves, generates the report and records its status. Handlers pass results through
 * Application.Current.Properties keys: a called method leaves "SaveEditFormOK" or
 * "CompleteEditFormOK" for the caller to read, and the caller sets it back to false afterwards.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Services;
using Dravitec.Helpers;
using static Dravitec.Helpers.ConstantsHelper;
using System.Windows.Media.Imaging;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.MessageBox;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditTDP25Window.xaml
    /// </summary>
    public partial class EditTDP25Window : Window
    {
        /// <summary>
        /// Runs the same three checks for each of the nine domains, then saves and updates the
        /// comparison and scoring controls only if the save reports success. The indicator images
        /// are always updated, even when the save later fails.
        /// </summary>
        private void ValidateButton_Click(object sender, RoutedEventArgs e)
        {

            // The previous cursor is kept so it can be restored at the end. The restore sits after
            // the catch block, so it also runs when an exception was logged.
            var cursor = Cursor;
            Cursor = Cursors.Wait;

            try
            {
                // Scratch output shared by every TryParse below. Only the skipped and guessed
                // checks read its value.
                int temp;

                #region Communication

                // The indicator is shown whatever the result, so after one validation every domain
                // shows either a checkmark or a triangle.
                CommunicationRawScoreImage.Visibility = Visibility.Visible;

                // The raw score only has to parse as an int; its range is not checked. Empty text
                // or "12a" gets the triangle, and "-5" gets the checkmark.
                if (int.TryParse(CommunicationRawScoreTextBox.Text, out temp))
                {
                    CommunicationRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    CommunicationRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                // Skipped-items check: a triangle only when the text parses and the value is above
                // 2. "3" gives a triangle, "2" a checkmark, and empty or non-numeric text also
                // gives a checkmark, which is the reverse of the raw-score rule.
                CommunicationNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    CommunicationNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    CommunicationNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                // Guessed-items check: the same shape with a threshold of 3, so "4" gives a
                // triangle and "3" a checkmark.
                CommunicationNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    CommunicationNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    CommunicationNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region FunctionalAcademics

                // Same three rules as Communication: a parseable raw score, more than 2 skipped
                // items, more than 3 guessed items.
                FunctionalAcademicsRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out temp))
                {
                    FunctionalAcademicsRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    FunctionalAcademicsRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    FunctionalAcademicsNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    FunctionalAcademicsNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    FunctionalAcademicsNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    FunctionalAcademicsNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region HomeLiving

                // Same three rules and thresholds as Communication.
                HomeLivingRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out temp))
                {
                    HomeLivingRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    HomeLivingRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                HomeLivingNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    HomeLivingNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    HomeLivingNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                HomeLivingNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    HomeLivingNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    HomeLivingNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region HealthAndSafety

                // Same three rules and thresholds as Communication.
                HealthAndSafetyRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out temp))
                {
                    HealthAndSafetyRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    HealthAndSafetyRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                HealthAndSafetyNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    HealthAndSafetyNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    HealthAndSafetyNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                HealthAndSafetyNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    HealthAndSafetyNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    HealthAndSafetyNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region Leisure

                // Same three rules and thresholds as Communication.
                LeisureRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(LeisureRawScoreTextBox.Text, out temp))
                {
                    LeisureRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    LeisureRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                LeisureNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    LeisureNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    LeisureNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                LeisureNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    LeisureNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    LeisureNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region SelfCare

                // Same three rules and thresholds as Communication.
                SelfCareRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(SelfCareRawScoreTextBox.Text, out temp))
                {
                    SelfCareRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    SelfCareRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                SelfCareNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    SelfCareNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    SelfCareNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                SelfCareNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    SelfCareNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    SelfCareNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region SelfDirection

                // Same three rules and thresholds as Communication.
                SelfDirectionRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out temp))
                {
                    SelfDirectionRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    SelfDirectionRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                SelfDirectionNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    SelfDirectionNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    SelfDirectionNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                SelfDirectionNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    SelfDirectionNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    SelfDirectionNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region Social

                // Same three rules and thresholds as Communication.
                SocialRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(SocialRawScoreTextBox.Text, out temp))
                {
                    SocialRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    SocialRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                SocialNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    SocialNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    SocialNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                SocialNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    SocialNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    SocialNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                #endregion

                #region WorkMotor

                // Same three rules and thresholds as Communication.
                WorkMotorRawScoreImage.Visibility = Visibility.Visible;

                if (int.TryParse(WorkMotorRawScoreTextBox.Text, out temp))
                {
                    WorkMotorRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                else
                {
                    WorkMotorRawScoreImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }

                WorkMotorNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out temp)) && (temp > 2))
                {
                    WorkMotorNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    WorkMotorNumberOfSkippedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }

                WorkMotorNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                if ((int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out temp)) && (temp > 3))
                {
                    WorkMotorNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative)));
                }
                else
                {
                    WorkMotorNumberOfGuessedItemsImage.Source = (new BitmapImage(new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative)));
                }
                #endregion

                // The GAC-validity flag is reset to true before each save. The save logic can then
                // change it, so a result from an earlier run does not carry over.
                Application.Current.Properties["isgacvalid"] = true; //default

                // The save handler is called directly with null event args. Its outcome comes back
                // only through the "SaveEditFormOK" property read on the next line.
                SaveFormButton_Click(SaveButton, null);

                if ((bool)Application.Current.Properties["SaveEditFormOK"])
                {
                    var reportService = new ReportService();

                    // The default comparison group is worked out from the form id held in
                    // application properties and the window's ageYear and ageMonth values.
                    var compgroup = reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);

                    // When the default is GAC and the user had picked Domain means, the user is
                    // asked. Yes switches to GAC and No keeps Domain. Any other result leaves both
                    // buttons as they were. If Domain means was not checked, GAC is forced on.
                    if (compgroup == ComparisonGroup.GAC)
                    {
                        if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                        {
                            var gac = FormValidationHelper.ValidateUserChoseDomainOverAutopick();
                            if (gac == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                            else if (gac == MessageBoxResult.No)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }
                        else
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                        }
                    }

                    else if (compgroup == ComparisonGroup.Domain)
                    {
                        // Mirror of the GAC case. When the default is Domain and GAC was checked,
                        // Yes switches to Domain and No keeps GAC. Otherwise Domain is forced on.
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                        {
                            var gac = FormValidationHelper.ValidateUserChoseGACoverAutopick();
                            if (gac == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            else if (gac == MessageBoxResult.No)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                        }
                        else
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                        }
                    }

                    // A second save stores the comparison choice that was just reconciled, with
                    // the GAC flag reset first as before.
                    Application.Current.Properties["isgacvalid"] = true; //default
                    SaveFormButtonSlim(SaveButton);

                    // Comparison options become editable only after the first save has succeeded.
                    ComparisonPanel.IsEnabled = true;

                    // Scoring is unlocked only when the 95 or 90 confidence interval is checked.
                    // In that case the stored status moves to "ReadyToScore" and the Score button
                    // turns white. Otherwise the user is told, and Score is disabled and greyed.
                    if (((bool)ConfidenceInterval95.IsChecked) || ((bool)ConfidenceInterval90.IsChecked))
                    {
                        var administrationFormService = new AdministrationFormService();

                        administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReadyToScore");

                        ScoreButton.IsEnabled = true;

                        ScoreButton.Foreground = Brushes.White;
                    }
                    else
                    {
                        MessageBox.Show("Please select a Confidence Interval", "Missing Report Options", MessageBoxButton.OK,
                         MessageBoxImage.Asterisk);

                        ScoreButton.IsEnabled = false;

                        ScoreButton.Foreground = Brushes.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Cleared on every exit path, so the next validation cannot read a success left over
            // from this one.
            Application.Current.Properties["SaveEditFormOK"] = false;

            Cursor = cursor;

            // The completion message appears every time, including after a caught exception or a
            // failed save.
            ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Info, "Form Validation Status", "Validation complete.", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
        }

        /// <summary>
        /// Toggles on the button caption. "_Complete" locks all seven panels, disables Validate and
        /// hides Score. Any other caption unlocks the panels, records the "Uncomplete" status,
        /// shows Score and hides Complete. Only the unlock branch writes a status through the
        /// service.
        /// </summary>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var administrationFormService = new AdministrationFormService();

                // The flag ends true in both branches. ScoreButton_Click reads it straight after
                // calling this method and then resets it to false.
                Application.Current.Properties["CompleteEditFormOK"] = false;

                Application.Current.Properties["CompleteEditFormOK"] = true;

                // The comparison includes the leading underscore that marks the access key, so any
                // change to the captions must keep both strings in step.
                if (CompleteButton.Content.ToString() == "_Complete")
                {

                    Application.Current.Properties["CompleteEditFormOK"] = true;

                    CompleteButton.Content = ("_Uncomplete");

                    CompleteButton.Visibility = Visibility.Visible;

                    ValidateButton.IsEnabled = false;

                    ValidateButton.Foreground = Brushes.Gray;

                    // Score is enabled but collapsed here, so it is ready for use again as soon as
                    // the unlock branch makes it visible.
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;

                    ScoreButton.Visibility = Visibility.Collapsed;

                    DemographicPanel.IsEnabled = false;

                    RaterPanel.IsEnabled = false;

                    RawScorePanel.IsEnabled = false;

                    SignificancePanel.IsEnabled = false;

                    ComparisonPanel.IsEnabled = false;

                    ReferralPanel.IsEnabled = false;

                    SummaryStatementPanel.IsEnabled = false;
                }
                else
                {
                    administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "Uncomplete");

                    CompleteButton.Content = ("_Complete");

                    ValidateButton.IsEnabled = true;

                    ValidateButton.Foreground = Brushes.White;

                    DemographicPanel.IsEnabled = true;
                    RaterPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;

                    ScoreButton.Visibility = Visibility.Visible;

                    CompleteButton.Visibility = Visibility.Collapsed;
                }

                // The Save button's state is derived from the new Validate enablement and Score
                // visibility, so it must run after both branches have set them.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Each gate must pass in order: a score license, at least one of the two bilingual license
        /// flags, the required fields, save validity, then GAC validity. A failed gate ends the
        /// handler with no message of its own here.
        /// </summary>
        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            var cursor = Cursor;
            Cursor = Cursors.Wait;

            try
            {

                bool hasBilingualScoreLicense;
                bool hasBilingualPlusSpanishScoreLicense;

                if (LicenseHelper.HasLicenseForScore(out hasBilingualScoreLicense, out hasBilingualPlusSpanishScoreLicense))
                {
                    if (hasBilingualScoreLicense || hasBilingualPlusSpanishScoreLicense)
                    {
                        if (RequiredFieldsFilled(false))
                        {
                            if (IsSaveFormValid(true))
                            {
                                if (isGACValid())
                                {
                                    // Reuses the Complete toggle to lock the form. It runs the
                                    // lock branch only when the caption currently reads
                                    // "_Complete".
                                    CompleteButton_Click(sender, e);

                                    // Proceeds only when the Complete handler set the flag, which
                                    // it does unless it threw first.
                                    if ((bool)Application.Current.Properties["CompleteEditFormOK"])
                                    {
                                        // Saves once more with the GAC flag reset, so the report
                                        // is generated from the stored form.
                                        Application.Current.Properties["isgacvalid"] = true; //default

                                        SaveFormButtonSlim(SaveButton);

                                        var reportService = new ReportService();

                                        // Report generation and the "ReportCreated" status both
                                        // use the form id from application properties, so that
                                        // property must be set before scoring.
                                        reportService.GenerateScoreReport(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                                        var administrationFormService = new AdministrationFormService();

                                        administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReportCreated");

                                        // The panels are disabled again after the report is
                                        // created, so the form stays locked even if the toggle
                                        // above took the other branch.
                                        DemographicPanel.IsEnabled = false;

                                        RaterPanel.IsEnabled = false;

                                        RawScorePanel.IsEnabled = false;

                                        SignificancePanel.IsEnabled = false;

                                        ComparisonPanel.IsEnabled = false;

                                        ReferralPanel.IsEnabled = false;

                                        SummaryStatementPanel.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // The completion flag is cleared on every exit, including failed gates and caught
            // exceptions.
            Application.Current.Properties["CompleteEditFormOK"] = false;

            Cursor = cursor;
        }

        /// <summary>
        /// Choosing no summary statement disables its options, hides both date and FSIQ validation
        /// labels and clears the FSIQ text. The Save button is then recomputed from the
        /// required-field check.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = false;

                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;

                // The foreground colour follows IsEnabled: white when enabled, grey when not.
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Choosing a summary statement enables its options and recomputes Save, since enabling the
        /// options can change which fields are required.
        /// </summary>
        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;

                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same handling as the other summary statement choices: options enabled, Save recomputed.
        /// </summary>
        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;

                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same handling as the other summary statement choices: options enabled, Save recomputed.
        /// </summary>
        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;

                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Focusing the month box enables the summary assessment date fields through the shared
        /// helper.
        /// </summary>
        private void SummaryAssessmentDateMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EnableSummaryAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Rebuilds the day list for the chosen month, but only while a summary statement option is
        /// checked. The null check skips the work when the day box does not exist yet.
        /// </summary>
        private void SummaryAssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SummaryStmtWAIS4.IsChecked.Value || SummaryStmtWISC5.IsChecked.Value || SummaryStmtWPPSI4.IsChecked.Value)
                {
                    if (SummaryAssessmentDateDays != null)
                    {
                        // The day index is captured before Clear, because clearing the items
                        // resets the selection.
                        int daysSelectedItemIndex = SummaryAssessmentDateDays.SelectedIndex;

                        SummaryAssessmentDateDays.Items.Clear();

                        DateControlHelper.SetupDayDateControlItems(ref SummaryAssessmentDateDays, SummaryAssessmentDateMonth.SelectedIndex);

                        // A kept index that no longer fits falls back to 0. For example, a saved
                        // index of 30 with 29 items rebuilt gives 30 >= 29, so index 0 is
                        // selected.
                        SummaryAssessmentDateDays.SelectedIndex = daysSelectedItemIndex >= SummaryAssessmentDateDays.Items.Count ? 0 : daysSelectedItemIndex;

                        // validDMY already requires a month index above 0, so the combined test
                        // passes exactly when the month index is above 0. Index 0 disables Save
                        // and marks the date invalid.
                        bool validDMY = SummaryAssessmentDateYear.SelectedIndex > 0 && SummaryAssessmentDateMonth.SelectedIndex > 0 && SummaryAssessmentDateDays.SelectedIndex > 0;
                        bool validM = SummaryAssessmentDateMonth.SelectedIndex > 0;

                        if (validDMY || validM)
                        {
                            // Even with a valid month, Save is enabled only if the required fields
                            // are also filled.
                            SaveButton.IsEnabled = RequiredFieldsFilled(false);
                        }
                        else
                        {
                            SaveButton.IsEnabled = false;
                            SetSummaryAssessmentDateValidState(false);
                        }

                        SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;

                        // Called on both outcomes, so the date fields stay enabled after the days
                        // are rebuilt.
                        EnableSummaryAssessmentDateFields();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged as invalid input with a date-specific message, not the
                // generic warning the other handlers use.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid Summary Assessment Date", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
