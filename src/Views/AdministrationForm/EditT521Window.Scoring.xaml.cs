/*
 * Handles the button and radio clicks that take a T521 administration form from data entry through
 * validation, completion and scoring. ValidateButton_Click marks each domain's raw, skipped and
 * guessed entries with a checkmark or triangle icon and saves. It then lines up the
 * comparison-group radio buttons with the service's default and enables the Score button once a
 * confidence interval is chosen. ScoreButton_Click checks the license and required fields, calls
 * CompleteButton_Click to lock the panels, then saves, generates the report and moves the form
 * status forward. The handlers share state through keys in Application.Current.Properties: the
 * flags "isgacvalid", "SaveEditFormOK" and "CompleteEditFormOK", and the stored form ID; the
 * handlers that read the save and complete flags set them back to false before they finish.
 */
using System;
using System.Linq.Expressions;
using Dravitec.Models;
using Dravitec.Helpers;
using Dravitec.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditT521Window.xaml
    /// </summary>
    public partial class EditT521Window : Window
    {
        #region events

        /// <summary>
        /// Confirms that form has been filled correctly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValidateButton_Click(object sender, RoutedEventArgs e)
        {
            // The previous cursor is kept so it can be put back after the try/catch, which happens
            // both on normal completion and after a caught exception.
            Cursor cursorBackup = Cursor;
            Cursor = Cursors.Wait;
            try
            {
                #region checkRawScore
                // The icons are made visible before any parsing, so every domain shows a result on
                // each click, even when its text boxes are empty.
                CommunicationRawScoreImage.Visibility = Visibility.Visible;
                CommunicationNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                CommunicationNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                // Every check below reuses result and resourceLocater. Each check overwrites both,
                // and TryParse sets result to 0 when parsing fails, so nothing carries over from
                // the previous field.
                int result;
                Uri resourceLocater;
                bool resultBool;

                // A raw score passes with a checkmark whenever the text parses as an Int32, with
                // no range check. "0" and "-5" pass, while "", "12.5" and "2147483648" (too large
                // for Int32) show the triangle.
                resultBool = Int32.TryParse(CommunicationRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                // A new BitmapImage is built each time from a relative pack URI that points to an
                // image resource in the application assembly, replacing whatever icon was shown
                // before.
                CommunicationRawScoreImage.Source = new BitmapImage(resourceLocater);

                // Skipped items work the other way round: the triangle appears only for a parsed
                // value above 2, and text that does not parse counts as passing. For example "3"
                // shows the triangle, "2" the checkmark, and an empty box the checkmark.
                resultBool = Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                CommunicationNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out result);
                // Guessed items use a limit of 3 instead of 2. "4" shows the triangle, "3" passes,
                // and text that does not parse passes, as with skipped items.
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                CommunicationNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Community use applies the same three rules as communication with different
                // controls. A change to a limit must therefore be made in every domain block,
                // including the work motor one.
                CommunityUseRawScoreImage.Visibility = Visibility.Visible;
                CommunityUseNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                CommunityUseNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                // Int32.TryParse with default styles accepts surrounding whitespace and a leading
                // sign, so " 7 " and "+7" both give the checkmark here.
                resultBool = Int32.TryParse(CommunityUseRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                CommunityUseRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out result);
                // A skipped count such as "2 " parses to 2 and passes. "two" does not parse and
                // also passes, because only a parsed value above 2 is flagged.
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                CommunityUseNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                CommunityUseNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Functional academics follows the same pattern. The icons only report status: the
                // save further down runs whatever mix of checkmarks and triangles is shown.
                FunctionalAcademicsRawScoreImage.Visibility = Visibility.Visible;
                FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                FunctionalAcademicsRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out result);
                // A skipped count of "-1" parses but is not above 2, so it shows the checkmark,
                // the same as a blank entry.
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                FunctionalAcademicsNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                FunctionalAcademicsNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Home living uses the same three checks. Each block writes only its own three
                // images, so the order of the domain blocks does not change any outcome.
                HomeLivingRawScoreImage.Visibility = Visibility.Visible;
                HomeLivingNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                HomeLivingNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(HomeLivingRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                HomeLivingRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                HomeLivingNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out result);
                // Overflowing input such as "99999999999" fails to parse, so it shows the
                // checkmark for guessed items, the opposite of what the same text gets as a raw
                // score.
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                HomeLivingNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Health and safety: raw score must parse, skipped must not exceed 2, and guessed
                // must not exceed 3 to show checkmarks.
                HealthAndSafetyRawScoreImage.Visibility = Visibility.Visible;
                HealthAndSafetyNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                HealthAndSafetyNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                HealthAndSafetyRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                HealthAndSafetyNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                HealthAndSafetyNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Leisure is checked with the same rules. Its images are only made visible here
                // and are not hidden again on this path.
                LeisureRawScoreImage.Visibility = Visibility.Visible;
                LeisureNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                LeisureNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(LeisureRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                LeisureRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                LeisureNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                LeisureNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Self care repeats the three checks. A value of exactly 2 skipped and 3 guessed
                // still gives two checkmarks, because both limits use a strict greater-than.
                SelfCareRawScoreImage.Visibility = Visibility.Visible;
                SelfCareNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                SelfCareNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(SelfCareRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                SelfCareRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                SelfCareNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                SelfCareNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Self direction uses the same rules and the same two image resources.
                SelfDirectionRawScoreImage.Visibility = Visibility.Visible;
                SelfDirectionNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                SelfDirectionNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                SelfDirectionRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                SelfDirectionNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                SelfDirectionNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Social is the last of the domains that are always checked. Work motor, below,
                // depends on employment status.
                SocialRawScoreImage.Visibility = Visibility.Visible;
                SocialNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                SocialNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                resultBool = Int32.TryParse(SocialRawScoreTextBox.Text, out result);
                if (resultBool == true)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                SocialRawScoreImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out result);
                if (resultBool == true && result > 2)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                SocialNumberOfSkippedItemsImage.Source = new BitmapImage(resourceLocater);

                resultBool = Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out result);
                if (resultBool == true && result > 3)
                { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                SocialNumberOfGuessedItemsImage.Source = new BitmapImage(resourceLocater);

                // Work motor entries are checked only when the selected employment text is exactly
                // "Part-time job" or "Full-time job", compared case-sensitively with the
                // ComboBoxItem content; any other selection hides the three icons. If nothing is
                // selected, SelectedItem is null and reading Content throws, which jumps to the
                // catch block before any save.
                if (((ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() == "Part-time job" || ((ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() == "Full-time job")
                {
                    WorkMotorRawScoreImage.Visibility = Visibility.Visible;
                    WorkMotorNumberOfSkippedItemImage.Visibility = Visibility.Visible;
                    WorkMotorNumberOfGuessedItemImage.Visibility = Visibility.Visible;

                    // Same raw-score rule as the other domains: any Int32 passes, and anything
                    // that does not parse shows the triangle.
                    resultBool = Int32.TryParse(WorkMotorRawScoreTextBox.Text, out result);
                    if (resultBool == true)
                    { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                    else { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                    WorkMotorRawScoreImage.Source = new BitmapImage(resourceLocater);

                    resultBool = Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out result);
                    if (resultBool == true && result > 2)
                    { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                    else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                    WorkMotorNumberOfSkippedItemImage.Source = new BitmapImage(resourceLocater);

                    resultBool = Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out result);
                    if (resultBool == true && result > 3)
                    { resourceLocater = new System.Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative); }
                    else { resourceLocater = new System.Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative); }
                    WorkMotorNumberOfGuessedItemImage.Source = new BitmapImage(resourceLocater);
                }
                else
                {
                    // Hidden rather than Collapsed keeps the icons' space in the layout, so
                    // surrounding controls do not shift when the employment status changes between
                    // clicks.
                    WorkMotorRawScoreImage.Visibility = Visibility.Hidden;
                    WorkMotorNumberOfSkippedItemImage.Visibility = Visibility.Hidden;
                    WorkMotorNumberOfGuessedItemImage.Visibility = Visibility.Hidden;
                }
                #endregion

                // The flag is set to true just before each save call in this method. The save is
                // invoked with SaveButton as sender and null event arguments, so anything it does
                // with e would see null.
                Application.Current.Properties["isgacvalid"] = true;
                SaveFormButton_Click(SaveButton, null);

                // Whether the save succeeded is read back from SaveEditFormOK. If the key was
                // never set, the unboxing cast throws and the catch below reports it. When the
                // flag is false, the comparison, status and Score button steps are all skipped.
                if ((bool)Application.Current.Properties["SaveEditFormOK"] == true)
                {
                    // Validate Comparison Group logics are legit, see messagebox
                    var reportService = new ReportService();
                    // The default comparison group comes from the service, based on the stored
                    // form ID and this window's ageYear and ageMonth. Convert.ToInt32 turns a
                    // missing (null) ID into 0 and throws FormatException for non-numeric text.
                    Helpers.ConstantsHelper.ComparisonGroup defaultComparison =
                        reportService.DefaultComparison(
                            Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    // Make comparison group align with radio fields
                    if (defaultComparison == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        // The default is GAC but the user picked domain means, so the user is
                        // asked. Yes switches to GAC, No keeps domain, and Cancel or any other
                        // result leaves both radio buttons unchanged.
                        if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                        {
                            MessageBoxResult choice = FormValidationHelper.ValidateUserChoseDomainOverAutopick();
                            if (choice == MessageBoxResult.Yes) // Use GAC
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                            else if (choice == MessageBoxResult.No) // Use Domain
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            // Cancel, lets user fix things
                        }
                        else 
                        {
                            // With no conflicting choice, GAC is selected and domain cleared, so
                            // exactly one radio button matches the default.
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                        }
                    }
                    else if (defaultComparison == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        // Mirror of the GAC case: a GAC choice against a domain default brings up
                        // the other prompt, where Yes means domain and No keeps GAC.
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                        {
                            MessageBoxResult choice = FormValidationHelper.ValidateUserChoseGACoverAutopick();
                            if (choice == MessageBoxResult.Yes) // Use Domain
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            else if (choice == MessageBoxResult.No) // Use GAC
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                        }
                        else 
                        {
                            // No conflicting choice, so domain means is selected and GAC cleared.
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                        }
                    }
                    // Reached for any default group. If the service returns something other than
                    // GAC or Domain, the radio buttons stay as the user set them. The flag is set
                    // again and the second save stores the final radio state.
                    Application.Current.Properties["isgacvalid"] = true;
                    SaveFormButtonSlim(SaveButton);

                    // Comparison options become editable only after a save has succeeded on this
                    // click.
                    ComparisonPanel.IsEnabled = true;
                    // Either confidence interval moves the form status to "ReadyToScore" and
                    // enables scoring. With neither checked, the user is prompted and the Score
                    // button is disabled and grayed. A form already marked ready keeps that
                    // status, because nothing here writes it back.
                    if ((bool)ConfidenceInterval95.IsChecked || (bool)ConfidenceInterval90.IsChecked) // make sure user sets this radio button, otherwise disable Score button!
                    {
                        var administrationFormService = new AdministrationFormService();
                        administrationFormService.UpdateAdministrationFormStatus(
                            Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReadyToScore");
                        ScoreButton.IsEnabled = true;
                        ScoreButton.Foreground = Brushes.White;
                    }
                    else
                    {
                        MessageBox.Show("Please select a Confidence Interval", "Missing Report Options",
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        ScoreButton.IsEnabled = false;
                        ScoreButton.Foreground = Brushes.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, the combo box cast, the saves, the services or the
                // prompts lands here. Execution then continues to the flag reset, cursor restore
                // and completion message below.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred",
                    "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // Off on all instances
            Application.Current.Properties["SaveEditFormOK"] = false;
            // SaveEditFormOK was reset to false on every path just above, so the next validation
            // reads only what its own save reports. The cursor is restored next, and the
            // completion message appears even after an error has been shown.
            Cursor = cursorBackup;

            // Tell user we're done
            ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Info, "Form Validation Status",
                   "Validation complete.", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        // Lets user know form is complete and can't be edited.
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var administrationFormService = new AdministrationFormService();
                // The flag ends up true on both branches and is not cleared in this method.
                // ScoreButton_Click reads it right after calling this handler and sets it back to
                // false itself.
                Application.Current.Properties["CompleteEditFormOK"] = false;
                Application.Current.Properties["CompleteEditFormOK"] = true;

                // The branch is chosen by the button's current caption, and the underscore marks
                // the access key, so the comparison must include it. When ScoreButton_Click calls
                // this handler, the form is locked only if the caption still reads "_Complete";
                // otherwise the call unlocks it.
                if (CompleteButton.Content.ToString() == "_Complete")
                {
                    // Completing changes only the controls; this branch writes no status. The
                    // Score button is enabled but collapsed, so it takes no space while the form
                    // is locked.
                    CompleteButton.Content = "_Uncomplete";
                    CompleteButton.Visibility = Visibility.Visible;
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;

                    // This is all the magic to disable input and prompt for Uncomplete
                    ScoreButton.Visibility = Visibility.Collapsed;
                    // All seven input panels are disabled together. The uncomplete branch and
                    // ScoreButton_Click list the same seven, so a new panel has to be added in all
                    // three places.
                    DemographicPanel.IsEnabled = false;
                    RaterPanel.IsEnabled = false;
                    RawScorePanel.IsEnabled = false;
                    SignificancePanel.IsEnabled = false;
                    ComparisonPanel.IsEnabled = false;
                    ReferralPanel.IsEnabled = false;
                    SummaryStatementPanel.IsEnabled = false;
                }
                // This is uncompleting on a form
                else 
                {
                    // Uncompleting is the only branch that writes a status: the stored form is
                    // marked "Uncomplete" before the controls are unlocked. If the service throws,
                    // the controls stay locked and the catch reports the error.
                    administrationFormService.UpdateAdministrationFormStatus(
                        Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "Uncomplete");

                    CompleteButton.Content = "_Complete";
                    ValidateButton.IsEnabled = true;
                    ValidateButton.Foreground = Brushes.White;

                    DemographicPanel.IsEnabled = true;
                    RaterPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;

                    // Score becomes visible again and Complete is collapsed. After an uncomplete,
                    // this handler can then be reached only through ScoreButton_Click.
                    ScoreButton.Visibility = Visibility.Visible;
                    CompleteButton.Visibility = Visibility.Collapsed;
                }

                // Runs after either branch, passing the Validate button's new enabled state and
                // the Score button's new visibility to SetSaveButton.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }


        /// <summary>
        /// Generates the score report for the T521 form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            // Same cursor handling as validation: the wait cursor is replaced after the try/catch
            // on both normal and caught-exception paths.
            Cursor cursorBackup = Cursor;
            Cursor = Cursors.Wait;

            try
            {
                bool isPrimaryLicensed = false;
                bool isSecondaryLicensed = false;

                // Scoring needs the license check to return true and at least one of its two out
                // flags to be true. If either fails, the click ends with no further action in this
                // method.
                if (LicenseHelper.HasLicenseForScore(out isPrimaryLicensed, out isSecondaryLicensed))
                {
                    if (isPrimaryLicensed || isSecondaryLicensed)
                    {
                        // The three checks run left to right with short-circuit evaluation, so
                        // IsSaveFormValid and isGACValid are not called once an earlier check
                        // fails. A failing check ends the click here.
                        if (RequiredFieldsFilled(false) && IsSaveFormValid(true) && isGACValid())
                        {
                            // Locking the form runs before the report, and the flag it leaves set
                            // decides whether scoring continues.
                            CompleteButton_Click(sender, e);

                            // Ok, we are going through the trouble of valiation and determined it was good
                            if ((bool)Application.Current.Properties["CompleteEditFormOK"] == true)
                            {
                                // The form is saved once more after the lock. The report is then
                                // generated for the stored ID, and the status moves to
                                // "ReportCreated". If report generation throws, the status change
                                // is skipped.
                                Application.Current.Properties["isgacvalid"] = true;
                                SaveFormButtonSlim(SaveButton);
                                var reportService = new ReportService();
                                reportService.GenerateScoreReport(
                                    Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                                //Advance the status
                                var administrationFormService = new AdministrationFormService();
                                administrationFormService.UpdateAdministrationFormStatus(
                                    Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReportCreated");

                                //This is all backup for disabling input
                                DemographicPanel.IsEnabled = false;
                                // Repeats the lock after the report. This matters when the toggle
                                // above took the uncomplete branch and re-enabled these panels.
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
            catch (Exception ex)
            {
                // Errors here are logged under the Report class. The flag reset and cursor restore
                // below still run.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // Release cursor, no matter what
            Application.Current.Properties["CompleteEditFormOK"] = false;
            // CompleteEditFormOK is cleared after every attempt, including failed checks and
            // exceptions, so a later score click depends on a fresh call to the toggle.
            Cursor = cursorBackup;
        }

        /// <summary>
        /// Private: Disables the summary statement options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Choosing no summary statement disables its options, hides both validation
                // labels, recomputes Save from RequiredFieldsFilled(false) and clears the FSIQ
                // entry.
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                // The Save text color follows its enabled state: white when enabled, gray when
                // disabled, as with Validate and Score elsewhere here.
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Selecting this test re-enables the summary options and recomputes Save. It does not
        /// restore any FSIQ text that was cleared when no statement was chosen.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same steps as the WISC5 handler. None of the test handlers reads sender, so they differ
        /// only in which radio button raised the click.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same steps again: the options panel is enabled and Save is enabled only if the required
        /// fields pass.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        #endregion
    }
}
