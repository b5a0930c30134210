/*
 * Checks the entered domain scores, saves the form, settles which comparison group it uses, and
 * moves it through its states: ready to score, completed, and report created. ValidateButton_Click
 * shows a checkmark or triangle image beside each score field, then calls SaveFormButton_Click. It
 * matches the comparison-group radio buttons to the group returned by
 * ReportService.DefaultComparison, saves again, and enables the Score button only when a
 * confidence interval is selected. The steps pass results through Application.Current.Properties
 * keys: "isgacvalid", "SaveEditFormOK", "CompleteEditFormOK" and "AdministrationFormID".
 * ScoreButton_Click runs the license and field checks, then calls CompleteButton_Click to lock the
 * panels before it generates the report. The summary-statement handlers switch the options panel
 * on or off and recompute whether Save is enabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Models;
using Dravitec.Helpers;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using Dravitec.Services;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditP521Window.xaml
    /// </summary>
    public partial class EditP521Window : Window
    {
        #region Form Validations
        
        /// <summary>
        /// Runs when the Validate button is pressed. It first marks every score field with an
        /// image, then saves, then reconciles the comparison group. Each later step depends on the
        /// save having succeeded, as reported through the "SaveEditFormOK" property.
        /// </summary>
        private void ValidateButton_Click(object sender, RoutedEventArgs e)
        {
            // The previous cursor is kept in a local so it can be restored after the catch block.
            // A failure anywhere in the try therefore still returns the window to its normal
            // cursor.
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.Wait;

            try
            {
                // One integer is the out target for every TryParse below. Its parsed value is used
                // only in the threshold test that follows each parse, and it is overwritten by the
                // next one.
                int i;
                Uri _resourceUri = null;

                #region P521 GAC validation

                #region COMMUNICATION
                // All three indicator images of a domain are made visible before their sources are
                // set, so each validation run shows a result for every field whatever was
                // displayed before.
                CommunicationRawScoreImage.Visibility = Visibility.Visible;
                CommunicationNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                CommunicationNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                // The raw score only has to parse as an Int32 to earn a checkmark, so "0", "57"
                // and "-4" all pass. An empty box, "12a" or a value beyond the Int32 range gets
                // the triangle.
                if (Int32.TryParse(CommunicationRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                // A new BitmapImage is built from the relative pack URI chosen above. The image
                // source is replaced on every run rather than reused.
                CommunicationRawScoreImage.Source = new BitmapImage(_resourceUri);

                // This test is the reverse of the raw-score test: only a parsable count greater
                // than 2 gets the triangle. For example, "3" shows a triangle, while "2", an empty
                // box or "abc" all show a checkmark, because a failed parse makes the whole
                // condition false.
                if (Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                CommunicationNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                // Guessed items use a higher limit than skipped items: "4" shows a triangle and
                // "3" shows a checkmark. As with skipped items, unparsable text falls to the
                // checkmark branch.
                if (Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                CommunicationNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region COMMUNITY USE
                // The same three checks repeat for this domain: raw score must parse, skipped
                // items above 2 warn, guessed items above 3 warn. Changing a limit means editing
                // every domain block, because the numbers are written inline in each one.
                CommunityUseRawScoreImage.Visibility = Visibility.Visible;
                CommunityUseNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                CommunityUseNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(CommunityUseRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                CommunityUseRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                CommunityUseNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                CommunityUseNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region FUNCTIONAL ACADEMICS
                // Same raw, skipped and guessed checks as the blocks above, applied to the
                // FunctionalAcademics controls.
                FunctionalAcademicsRawScoreImage.Visibility = Visibility.Visible;
                FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                FunctionalAcademicsRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                FunctionalAcademicsNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                FunctionalAcademicsNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region HOME AND SCHOOL
                // The controls checked under this region carry the HomeLiving prefix, so the
                // region title and the control names differ; only the HomeLiving fields are
                // examined here.
                HomeLivingRawScoreImage.Visibility = Visibility.Visible;
                HomeLivingNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                HomeLivingNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(HomeLivingRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                HomeLivingRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                HomeLivingNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                HomeLivingNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region HEALTH AND SAFETY
                // Same three checks for the HealthAndSafety controls, with the skipped limit of 2
                // and the guessed limit of 3.
                HealthAndSafetyRawScoreImage.Visibility = Visibility.Visible;
                HealthAndSafetyNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                HealthAndSafetyNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                HealthAndSafetyRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                HealthAndSafetyNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                HealthAndSafetyNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region LEISURE
                // Same three checks for the Leisure controls.
                LeisureRawScoreImage.Visibility = Visibility.Visible;
                LeisureNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                LeisureNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(LeisureRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                LeisureRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                LeisureNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                LeisureNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region SELF-CARE
                // Same three checks for the SelfCare controls.
                SelfCareRawScoreImage.Visibility = Visibility.Visible;
                SelfCareNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                SelfCareNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(SelfCareRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                SelfCareRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                SelfCareNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                SelfCareNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region SELF-DIRECTION
                // Same three checks for the SelfDirection controls.
                SelfDirectionRawScoreImage.Visibility = Visibility.Visible;
                SelfDirectionNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                SelfDirectionNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                SelfDirectionRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                SelfDirectionNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                SelfDirectionNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region SOCIAL
                // Same three checks for the Social controls. This is the last domain that is
                // always checked; the work domain below depends on the employment selection.
                SocialRawScoreImage.Visibility = Visibility.Visible;
                SocialNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                SocialNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                if (Int32.TryParse(SocialRawScoreTextBox.Text, out i))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                SocialRawScoreImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                SocialNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                if (Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                SocialNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                #endregion

                #region WORK
                // The work fields are checked only when the selected ComboBoxItem's content text
                // is exactly "Part-time job" or "Full-time job". The comparison is ordinal and
                // case-sensitive, so any other wording, including a change in the XAML item text,
                // sends control to the branch that hides the images.
                if ((EmploymentStatusComboBox.SelectedItem as ComboBoxItem).Content.ToString() == "Part-time job" || (EmploymentStatusComboBox.SelectedItem as ComboBoxItem).Content.ToString() == "Full-time job")
                {

                    WorkMotorRawScoreImage.Visibility = Visibility.Visible;
                    WorkMotorNumberOfGuessedItemsImage.Visibility = Visibility.Visible;
                    WorkMotorNumberOfSkippedItemsImage.Visibility = Visibility.Visible;

                    if (Int32.TryParse(WorkMotorRawScoreTextBox.Text, out i))
                    {
                        _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }
                    else
                    {
                        _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    WorkMotorRawScoreImage.Source = new BitmapImage(_resourceUri);

                    if (Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out i) && (i > 2))
                    {
                        _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    else
                    {
                        _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }
                    WorkMotorNumberOfSkippedItemsImage.Source = new BitmapImage(_resourceUri);

                    if (Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out i) && (i > 3))
                    {
                        _resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    else
                    {
                        _resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }
                    WorkMotorNumberOfGuessedItemsImage.Source = new BitmapImage(_resourceUri);
                }
                else
                {
                    // Visibility.Hidden keeps the space of the three work images in the layout, so
                    // the surrounding controls do not shift when the work domain does not apply.
                    WorkMotorRawScoreImage.Visibility = Visibility.Hidden;
                    WorkMotorNumberOfSkippedItemsImage.Visibility = Visibility.Hidden;
                    WorkMotorNumberOfGuessedItemsImage.Visibility = Visibility.Hidden;
                }
                #endregion

                // This flag is set to true whatever images were shown above. Triangles are
                // advisory only and do not stop the save that follows.
                Application.Current.Properties["isgacvalid"] = true;

                // The save handler is invoked directly, passing SaveButton as sender and null
                // event args. It reports its result only through the "SaveEditFormOK" property
                // read next, not through a return value.
                SaveFormButton_Click(SaveButton, null);

                // The cast requires "SaveEditFormOK" to hold a boxed bool at this point.
                // Comparison-group handling and score enabling run only when the save reported
                // success.
                if (((bool)Application.Current.Properties["SaveEditFormOK"]))
                {
                    /*Validate comparison group*/
                    ReportService srv = new ReportService();
                    // The default group is computed from the stored form ID and the class fields
                    // ageYear and ageMonth. The form ID is converted with Convert.ToInt32, so the
                    // property must hold a value convertible to int.
                    ConstantsHelper.ComparisonGroup selectedGroup = srv.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);

                    MessageBoxResult response;


                    // When the default is GAC and the user has the domain-means option checked,
                    // the user is asked whether to take the default. Yes switches to GAC and No
                    // keeps domain means; any other response leaves both buttons unchanged. When
                    // domain means is not checked, GAC is set without asking.
                    if (selectedGroup == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        if (ComparisonGroupDomainMeansRadioButton.IsChecked == true && ComparisonGroupDomainMeansRadioButton.IsChecked.HasValue)
                        {
                            response = FormValidationHelper.ValidateUserChoseDomainOverAutopick();
                            if (response == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                            else if (response == MessageBoxResult.No)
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
                    else if (selectedGroup == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        // This is the mirror case for a Domain default: a checked GAC option
                        // prompts the user, Yes moves to domain means, and No keeps GAC. An
                        // unchecked GAC option is replaced by domain means silently. If
                        // DefaultComparison returns any other group, neither branch runs and the
                        // radio buttons keep the user's choice.
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true && ComparisonGroupGACMeanRadioButton.IsChecked.HasValue)
                        {
                            response = FormValidationHelper.ValidateUserChoseGACoverAutopick();
                            if (response == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            else if (response == MessageBoxResult.No)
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
                    // The flag is set again before the second save, so that save sees it as true
                    // regardless of anything that happened during the prompts above.
                    Application.Current.Properties["isgacvalid"] = true;

                    // This second save stores the radio-button choice just reconciled. The full
                    // save earlier ran before the comparison group was settled.
                    SaveFormButtonSlim(SaveButton);
                    /*End of Validate comparison group*/


                    ComparisonPanel.IsEnabled = true;

                    // IsChecked is a nullable bool, and .Value reads it directly. Either the 95 or
                    // the 90 option being checked is enough to mark the form ready to score.
                    if (ConfidenceInterval95.IsChecked.Value || ConfidenceInterval90.IsChecked.Value)
                    {
                        AdministrationFormService _administrationFormService = new AdministrationFormService();
                        // The form's stored status changes to "ReadyToScore" before the Score
                        // button is enabled, so the database status and the button state change
                        // together in this branch.
                        _administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReadyToScore");

                        ScoreButton.IsEnabled = true;
                        ScoreButton.Foreground = Brushes.White;
                    }
                    else
                    {
                        // Without a confidence interval, the form stays saved but the Score button
                        // is disabled and greyed, and the user is told which option is missing.
                        MessageBox.Show("Please select a Confidence Interval", "Missing Report Options", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        ScoreButton.IsEnabled = false;
                        ScoreButton.Foreground = Brushes.Gray;
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Any exception from parsing, saving, the service calls or the prompts ends up
                // here. Execution then continues with the reset and the completion message below.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // "SaveEditFormOK" is cleared after every run, including failed ones, so a later
            // reader does not see a true value left over from this validation.
            Application.Current.Properties["SaveEditFormOK"] = false;
            this.Cursor = cursor;

            // This message appears after every run, including after the error message from the
            // catch block. It reports that validation finished, not that it passed.
            ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Info, "Form Validation Status", "Validation complete.", MessageBoxButton.OK, MessageBoxImage.Exclamation);

        }

        /// <summary>
        /// Toggles the form between completed and editable, choosing the direction from the
        /// button's current caption; the underscore in the caption marks the WPF access key.
        /// ScoreButton_Click also calls this method and relies on the flag it sets.
        /// </summary>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AdministrationFormService _administrationFormService = new AdministrationFormService();
                // The flag ends up true before either branch runs. Only an exception thrown before
                // this point would leave the "CompleteEditFormOK" value that ScoreButton_Click
                // reads unchanged.
                Application.Current.Properties["CompleteEditFormOK"] = false;
                Application.Current.Properties["CompleteEditFormOK"] = true;
                // Completing writes no status to the service; it only relabels the button and
                // disables validation and every input panel. The Score button is enabled but
                // collapsed, so it stays hidden while the form is completed.
                if (CompleteButton.Content.ToString() == "_Complete")
                {
                    CompleteButton.Content = "_Uncomplete";
                    CompleteButton.Visibility = Visibility.Visible;
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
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
                    // Uncompleting writes the "Uncomplete" status before any UI change. If that
                    // call throws, the catch block runs and the panels stay locked.
                    _administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "Uncomplete");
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
                    // After uncompleting, the Score button is shown again and the Complete button
                    // is collapsed. Completing again then has to go through the Score path, which
                    // calls this method.
                    ScoreButton.Visibility = Visibility.Visible;
                    CompleteButton.Visibility = Visibility.Collapsed;
                }
                // The Save button state is recomputed from the final Validate enabled state and
                // the Score button's visibility, after whichever branch ran.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Generates the score report. It requires a license, passing field checks and a successful
        /// completion, and each step stops the method silently if it fails.
        /// </summary>
        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                bool hasValidLicenseForActiveAbas = false;
                bool hasValidLicenseForUsedAbas = false;

                // The helper returns a bool and fills two license flags. Both the return value and
                // at least one flag must be true; otherwise this method does nothing and shows no
                // message.
                if (LicenseHelper.HasLicenseForScore(out hasValidLicenseForActiveAbas, out hasValidLicenseForUsedAbas))
                {
                    if (hasValidLicenseForActiveAbas || hasValidLicenseForUsedAbas)
                    {
                        // The && chain runs left to right and stops at the first false result.
                        // IsSaveFormValid and isGACValid are not called when
                        // RequiredFieldsFilled(false) fails, and isGACValid is skipped when
                        // IsSaveFormValid(true) fails.
                        if (RequiredFieldsFilled(false) && IsSaveFormValid(true) && isGACValid())
                        {
                            // The same sender and args are passed to CompleteButton_Click. With
                            // the caption "_Complete" this locks the form and sets the completion
                            // flag. With the caption "_Uncomplete" it would instead take the
                            // uncomplete branch and write the "Uncomplete" status.
                            CompleteButton_Click(sender, e);
                            // This reads the flag CompleteButton_Click just set. The report is
                            // generated only when that call reached its flag assignment.
                            if (((bool)Application.Current.Properties["CompleteEditFormOK"]))
                            {
                                Application.Current.Properties["isgacvalid"] = true;
                                // The form is saved before the report is generated and before the
                                // status moves to "ReportCreated", so those calls run against the
                                // saved data.
                                SaveFormButtonSlim(SaveButton);
                                ReportService _reportService = new ReportService();
                                _reportService.GenerateScoreReport(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                                AdministrationFormService _administrationFormService = new AdministrationFormService();
                                // The status update follows report generation. If
                                // GenerateScoreReport throws, the form keeps its earlier status
                                // and the catch block reports the error.
                                _administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReportCreated");

                                //adjust the components of the Window
                                DemographicPanel.IsEnabled = false;
                                // These panels are disabled here as well as in
                                // CompleteButton_Click, so after a report is created they stay
                                // locked whichever branch the completion call took.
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
                // Errors here are logged under the Report exception class, unlike the Warn class
                // used by the other handlers in this file.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // "CompleteEditFormOK" is cleared after every scoring attempt, whether or not the
            // report was produced, so its value does not carry over to the next click.
            Application.Current.Properties["CompleteEditFormOK"] = false;
            this.Cursor = cursor;

        }


        #endregion

        #region Summary Statement
        /// <summary>
        /// Choosing no summary statement disables the statement options, hides the assessment-date
        /// and FSIQ validation labels, and clears the FSIQ text. That way no leftover value or
        /// warning remains from an earlier choice.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;

                // RequiredFieldsFilled(false) decides whether Save is enabled, and the text color
                // follows: white when enabled, gray when not.
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);

                // FSIQText is emptied after Save has been recomputed, so the Save state above was
                // computed while the old FSIQ text was still present.
                FSIQText.Text = string.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

        }

        /// <summary>
        /// Choosing this statement re-enables the options panel and recomputes Save. FSIQ text and
        /// validation labels are left as they were.
        /// </summary>
        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same steps as the other statement choices: enable the options panel, then recompute
        /// whether Save is enabled.
        /// </summary>
        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }


        }

        /// <summary>
        /// Same steps as the other statement choices that enable the options panel. The three
        /// handlers differ only in which radio button raises them.
        /// </summary>
        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = true;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (SaveButton.IsEnabled ? Brushes.White : Brushes.Gray);

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        #endregion
    }
}
