/*
 * Marks each scoring entry with a checkmark or warning icon, saves the form, and reconciles the
 * comparison-group radio buttons with the default the report service computes. Scoring is then
 * allowed only when a confidence interval is chosen. Score checks the license and the form, runs
 * the Complete toggle, saves again, generates the score report and locks the panels. Complete
 * switches the form between a locked and an editable state based on its own caption. The handlers
 * pass results through Application.Current.Properties entries (SaveEditFormOK, CompleteEditFormOK,
 * isgacvalid, AdministrationFormID), and each handler that reads a flag resets it to false when it
 * finishes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dravitec.Helpers;
using Dravitec.Services;
using static Dravitec.Helpers.ConstantsHelper;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditAdultSWindow.xaml
    /// </summary>
    public partial class EditAdultSWindow : Window
    {
        /// <summary>
        /// Runs in one pass: icons for every domain, then a save, then the comparison-group
        /// reconciliation and the confidence-interval gate. An exception at any step skips all
        /// later steps and goes to the single catch.
        /// </summary>
        private void ValidateButton_Click(object sender, RoutedEventArgs e)
        {
            // The previous cursor is restored after the catch, so the wait cursor is removed
            // whether the try block finishes or throws.
            Cursor previousCursor = Cursor;
            Cursor = Cursors.Wait;

            try
            {
                // Every domain block applies the same three rules. The raw score gets a checkmark
                // when it parses as an Int32 and a triangle otherwise. Skipped items get a
                // triangle above 2, and guessed items above 3.
                CommunicationRawScoreImage.Visibility = Visibility.Visible;
                CommunicationNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                CommunicationNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                // tempNumber is shared by all checks and overwritten by each TryParse. On failure
                // TryParse sets it to 0, and the && short-circuit keeps that 0 from being
                // compared.
                int tempNumber;
                // Only parseability is tested here, not range: "-5" and "999" both get a
                // checkmark, while "" and "12a" get the triangle.
                bool valid = Int32.TryParse(CommunicationRawScoreTextBox.Text, out tempNumber);
                Uri iconUri;
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                // A new BitmapImage is built for each icon from a relative resource URI into the
                // Dravitec assembly, so each icon change decodes the image again.
                CommunicationRawScoreImage.Source = new BitmapImage(iconUri);

                // An empty or non-numeric skipped count is not flagged: valid is false, so the
                // else branch shows the checkmark. For example, "3" gives the triangle, while "2"
                // and "" give the checkmark.
                valid = Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunicationNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                // Guessed items allow one more than skipped items: "3" still gets the checkmark,
                // and "4" gets the triangle.
                valid = Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunicationNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Community use applies the same three rules as communication. It writes only to
                // its own three image controls, so the domains never affect each other's icons.
                CommunityUseRawScoreImage.Visibility = Visibility.Visible;
                CommunityUseNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                CommunityUseNumberOfGuessedItemsImage.Visibility = Visibility.Visible;


                valid = Int32.TryParse(CommunityUseRawScoreTextBox.Text, out tempNumber);
                
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                CommunityUseRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out tempNumber);
                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunityUseNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunityUseNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Functional academics repeats the pattern. Each threshold (2 for skipped, 3 for
                // guessed) is written out separately in every domain block, so changing one limit
                // means editing every block.
                FunctionalAcademicsRawScoreImage.Visibility = Visibility.Visible;
                FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                FunctionalAcademicsRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                FunctionalAcademicsNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                FunctionalAcademicsNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Home living follows the same rules; for example, "" in the raw box gives the
                // triangle, while "" in the skipped or guessed box gives the checkmark.
                HomeLivingRawScoreImage.Visibility = Visibility.Visible;
                HomeLivingNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                HomeLivingNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(HomeLivingRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                HomeLivingRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HomeLivingNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HomeLivingNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Health and safety follows the same rules; for example, skipped "2" and guessed
                // "3" both still show checkmarks.
                HealthAndSafetyRawScoreImage.Visibility = Visibility.Visible;
                HealthAndSafetyNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                HealthAndSafetyNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                HealthAndSafetyRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HealthAndSafetyNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HealthAndSafetyNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Leisure follows the same rules; a raw score with surrounding spaces such as " 14
                // " still parses under the default Int32 parsing and gets a checkmark.
                LeisureRawScoreImage.Visibility = Visibility.Visible;
                LeisureNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                LeisureNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(LeisureRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                LeisureRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                LeisureNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                LeisureNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Self-care follows the same rules; a negative skipped count such as "-1" parses
                // but is not above 2, so it shows a checkmark.
                SelfCareRawScoreImage.Visibility = Visibility.Visible;
                SelfCareNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                SelfCareNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(SelfCareRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                SelfCareRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfCareNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfCareNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Self-direction follows the same rules, with icons made visible first and sources
                // set afterwards, as in every block.
                SelfDirectionRawScoreImage.Visibility = Visibility.Visible;
                SelfDirectionNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                SelfDirectionNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                SelfDirectionRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfDirectionNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfDirectionNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Social is the last domain checked unconditionally; the work/motor block below
                // depends on the employment status.
                SocialRawScoreImage.Visibility = Visibility.Visible;
                SocialNumberOfSkippedItemsImage.Visibility = Visibility.Visible;
                SocialNumberOfGuessedItemsImage.Visibility = Visibility.Visible;

                valid = Int32.TryParse(SocialRawScoreTextBox.Text, out tempNumber);
                if (valid)
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                SocialRawScoreImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 2)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SocialNumberOfSkippedItemsImage.Source = new BitmapImage(iconUri);

                valid = Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out tempNumber);

                if (valid && tempNumber > 3)
                {
                    iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SocialNumberOfGuessedItemsImage.Source = new BitmapImage(iconUri);

                // Work/motor is checked only for the two job statuses, matched on the exact
                // content text of the selected ComboBoxItem, so changing that text elsewhere
                // changes which forms are checked. With nothing selected, SelectedItem is null,
                // the Content access throws, and the catch ends validation before the save.
                if (((ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() == "Part-time job" || ((ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() == "Full-time job")
                {
                    WorkMotorRawScoreImage.Visibility = Visibility.Visible;
                    WorkMotorNumberOfSkippedItemImage.Visibility = Visibility.Visible;
                    WorkMotorNumberOfGuessedItemImage.Visibility = Visibility.Visible;

                    valid = Int32.TryParse(WorkMotorRawScoreTextBox.Text, out tempNumber);
                    if (valid)
                    {
                        iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }
                    else
                    {
                        iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }

                    WorkMotorRawScoreImage.Source = new BitmapImage(iconUri);

                    valid = Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out tempNumber);

                    if (valid && tempNumber > 2)
                    {
                        iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    else
                    {
                        iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }

                    WorkMotorNumberOfSkippedItemImage.Source = new BitmapImage(iconUri);

                    valid = Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out tempNumber);

                    if (valid && tempNumber > 3)
                    {
                        iconUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    else
                    {
                        iconUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }

                    WorkMotorNumberOfGuessedItemImage.Source = new BitmapImage(iconUri);

                }
                else
                {
                    // For other statuses the icons are hidden rather than collapsed, so they keep
                    // their layout space; their text boxes are not parsed at all.
                    WorkMotorRawScoreImage.Visibility = System.Windows.Visibility.Hidden;
                    WorkMotorNumberOfSkippedItemImage.Visibility = System.Windows.Visibility.Hidden;
                    WorkMotorNumberOfGuessedItemImage.Visibility = System.Windows.Visibility.Hidden;
                }
                // isgacvalid is set before each save call in this file, including both
                // SaveFormButtonSlim calls below.
                Application.Current.Properties["isgacvalid"] = true;
                // The Save click handler is reused with SaveButton as sender and null event args.
                // Its outcome is read back through SaveEditFormOK, which is reset to false at the
                // end of this method so that a true left over from an earlier run is not reused.
                SaveFormButton_Click(SaveButton, null);
                // The (bool) unbox needs the entry to hold a bool; a missing entry is null, the
                // unbox throws, and the catch reports it.
                if ((bool)Application.Current.Properties["SaveEditFormOK"])
                {
                    ReportService rs = new ReportService();
                    // The default group is computed from the stored form ID plus the ageYear and
                    // ageMonth fields, which this handler reads but does not set.
                    ConstantsHelper.ComparisonGroup defaultComparison =  rs.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    MessageBoxResult result;
                    AdministrationFormService afs;
                    // When the service picks GAC and domain means is already checked, the user is
                    // asked. Yes switches to GAC, No keeps domain means, and any other answer
                    // leaves both buttons as they were. If domain means was not checked, GAC is
                    // set without asking.
                    if (defaultComparison == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        if (this.ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                        {
                            result = FormValidationHelper.ValidateUserChoseDomainOverAutopick();
                            if (result == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                            else if (result == MessageBoxResult.No)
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
                    else if (defaultComparison == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        // This mirrors the GAC case: a prior GAC choice triggers the prompt, Yes
                        // switches to domain means, No keeps GAC, and without a prior GAC choice
                        // domain means is set silently.
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                        {
                            result  = FormValidationHelper.ValidateUserChoseGACoverAutopick();
                            if (result == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            else if (result == MessageBoxResult.No)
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
                    // For any other default group neither branch runs and the radio buttons stay
                    // untouched. The second save comes after the buttons have their final state,
                    // and the comparison panel is then unlocked.
                    Application.Current.Properties["isgacvalid"] = true;
                    SaveFormButtonSlim(SaveButton);
                    ComparisonPanel.IsEnabled = true;
                    // Either interval moves the stored status to ReadyToScore and enables Score in
                    // white. With neither, the user is told, and Score is disabled and grey,
                    // although both saves above have already happened.
                    if (ConfidenceInterval95.IsChecked.Value || ConfidenceInterval90.IsChecked.Value)
                    {
                        afs = new AdministrationFormService();
                        afs.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReadyToScore");
                        ScoreButton.IsEnabled = true;
                        ScoreButton.Foreground = Brushes.White;

                    }
                    else
                    {
                        MessageBox.Show("Please select a Confidence Interval", "Missing Report Options", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        ScoreButton.IsEnabled = false;
                        ScoreButton.Foreground = Brushes.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the combo box cast, the saves, the report service or the status
                // update land here. They are logged at Warn level with one generic message, and
                // the remaining steps of the pass are skipped.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,"Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

			// This reset sits outside the try, so it happens after both a normal finish and a
			// caught exception.
			Application.Current.Properties["SaveEditFormOK"] = false;

            Cursor = previousCursor;
            // This notice appears after every pass, including one that ended in the catch or
            // stopped because the save flag was false.
            ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Info, "Form Validation Status", "Validation complete.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        /// <summary>
        /// Toggles on the caption: "_Complete" (the underscore marks the access key) locks the
        /// form, and any other caption unlocks it. When no exception occurs, CompleteEditFormOK
        /// ends up true on both paths; ScoreButton_Click reads it right after calling this.
        /// </summary>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();
                Application.Current.Properties["CompleteEditFormOK"] = false;
				Application.Current.Properties["CompleteEditFormOK"] = true;
                if (CompleteButton.Content.ToString() == "_Complete")
                {
                    Application.Current.Properties["CompleteEditFormOK"] = true;
                    // The locked state disables every input panel and Validate. Score is enabled
                    // but collapsed, so it cannot be clicked until the unlock path makes it
                    // visible again.
                    CompleteButton.Content = "_Uncomplete";
                    // The button stays visible with the "_Uncomplete" caption, so the next click
                    // takes the unlock path.
                    CompleteButton.Visibility = Visibility.Visible;
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    ScoreButton.Visibility = Visibility.Collapsed;
                    DemographicPanel.IsEnabled = false;
                    RawScorePanel.IsEnabled = false;
                    SignificancePanel.IsEnabled = false;
                    ComparisonPanel.IsEnabled = false;
                    ReferralPanel.IsEnabled = false;
                    SummaryStatementPanel.IsEnabled = false;

                }
                else
                {
                    // Only the unlock path writes a stored status here. The lock path leaves the
                    // status to its caller, and ScoreButton_Click writes ReportCreated after
                    // calling this handler.
                    administrationFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "Uncomplete");
                    CompleteButton.Content = "_Complete";
                    ValidateButton.IsEnabled = true;
                    ValidateButton.Foreground = Brushes.White;
                    DemographicPanel.IsEnabled = true;
                    RawScorePanel.IsEnabled = true;
                    SignificancePanel.IsEnabled = true;
                    ComparisonPanel.IsEnabled = true;
                    ReferralPanel.IsEnabled = true;
                    SummaryStatementPanel.IsEnabled = true;
                    ScoreButton.Visibility = Visibility.Visible;
                    // Unlocking collapses the Complete button and shows Score in its place, the
                    // reverse of the lock path's visibility pair.
                    CompleteButton.Visibility = Visibility.Collapsed;


                }
                // Save availability is recomputed from the new state, passing Validate's enabled
                // flag and Score's visibility exactly as just set on either path.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);

            }
        }

        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {

            Cursor previousCursor = Cursor;
            Cursor = Cursors.Wait;

            try
            {
                bool advOrPro;
                bool assessOrPro;
                // A true result alone is not enough; one of the two out flags must also be set
                // before the form checks run.
                if (LicenseHelper.HasLicenseForScore(out advOrPro, out assessOrPro))
                {
                    if (advOrPro || assessOrPro)
                    {
                        // The && chain stops at the first false, so IsSaveFormValid and isGACValid
                        // do not run when required fields are missing. If any check fails, nothing
                        // is saved and only the cursor is restored.
                        if (RequiredFieldsFilled(false) && IsSaveFormValid(true) && isGACValid())
                        {
                            // The Complete toggle acts on its own caption: with "_Complete"
                            // showing, it locks the form and sets CompleteEditFormOK, which is
                            // checked next.
                            this.CompleteButton_Click(sender, e);
                            if((bool)Application.Current.Properties["CompleteEditFormOK"])
                            {
                                // The steps run in this order: save, generate the report for the
                                // stored form ID, then set the status to ReportCreated. A failure
                                // in report generation skips the status update through the catch.
                                Application.Current.Properties["isgacvalid"] = true;
                                SaveFormButtonSlim(SaveButton);
                                ReportService rs = new ReportService();
                                rs.GenerateScoreReport(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                                AdministrationFormService afs = new AdministrationFormService();
                                afs.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReportCreated");
                                // The panels are disabled here as well, whichever path the
                                // Complete toggle took.
                                DemographicPanel.IsEnabled = false;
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
                // Failures here are logged under the Report exception class, unlike the Warn class
                // the other handlers in this file use.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Reset after every click, so a later Score click cannot act on the true set by this
            // run's Complete toggle.
            Application.Current.Properties["CompleteEditFormOK"] = false;

            Cursor = previousCursor;
        }

        /// <summary>
        /// Choosing no summary statement disables the options, hides both validation labels, clears
        /// the FSIQ entry and recomputes whether Save is allowed.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                FSIQValidationLabel.Visibility = Visibility.Hidden;
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                // Save's foreground follows its enabled state: white when enabled and grey when
                // disabled, the same pairing used for Validate and Score.
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                FSIQText.Text = String.Empty;
                FSIQValidationLabel.Visibility = Visibility.Hidden;

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);

            }
        }

        /// <summary>
        /// Choosing a WISC5 statement enables the summary options and re-evaluates Save with the
        /// options now enabled. It keeps the FSIQ text, unlike the none handler.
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
        /// Identical to the WISC5 handler; changes to one of these three handlers should be made to
        /// all of them.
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
        /// Identical to the WISC5 and WPPSI4 handlers: the options are enabled, and Save's state
        /// and colour are recomputed together.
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
    }
}
