/*
 * Handles the validate, complete and score steps of the adult edit window, along with the summary
 * statement option handlers. Validation marks each domain's raw score, skipped-item box and
 * guessed-item box with a checkmark or triangle image, then saves the form. If the save flag in
 * Application.Current.Properties is true, it aligns the comparison-group radio buttons with the
 * service's default pick and sets the form status to ReadyToScore. Scoring checks the licence and
 * required fields, runs the complete toggle and, if its flag is true, saves, generates the report
 * and sets ReportCreated. The handlers share state only through application property keys, and
 * each resets the flag it reads to false before returning.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditAdultOWindow.xaml
    /// </summary>
    public partial class EditAdultOWindow : Window
    {

        //Adult Validation events

        #region Adult Validation Events

        #region ValidateButton

        /// <summary>
        /// Validate Button Click.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void ValidateButton_Click(object sender, RoutedEventArgs e)
        {
            // The current cursor is kept so it can be put back after the try/catch. The catch
            // handles every exception, so the restore at the end runs on both the success path and
            // the error path.
            Cursor currentCursor = this.Cursor;
            this.Cursor = Cursors.Wait;

            // Any exception from parsing, the combo box cast, either save, the dialogs or the
            // services lands in the single catch below and ends validation there. Images already
            // updated stay on screen as they were set.
            try
            {
                /** Adult GAS Tab **/


                //Communication
                CommunicationRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // The three indicators are shown here on every click. Only the WorkMotor block
                // further down can hide its icons again.
                CommunicationNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                CommunicationNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // num is reused as the out target for every TryParse in this method. Its value
                // matters only inside the condition that produced it.
                int num;
                // result holds the image URI chosen by each test. It is overwritten before every
                // Source assignment, so each indicator gets its own choice.
                Uri result;
                // Raw score rule: any text that parses as an Int32 earns a checkmark, including 0
                // or a negative number. Empty text, non-numeric text or text outside the Int32
                // range, such as 99999999999, earns the triangle.
                if (int.TryParse(CommunicationRawScoreTextBox.Text, out num))
                {
                    // Relative URI naming an image resource under the component path of the
                    // Dravitec assembly; the same two images are used for every indicator.
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    // The triangle here means the raw score box did not hold a whole number.
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                // A new BitmapImage is built for each assignment rather than shared between
                // indicators.
                CommunicationRawScoreImage.Source = new BitmapImage(result);

                // The skipped rule is inverted from the raw score rule: the triangle appears only
                // when the text parses and exceeds 2. So 3 gives a triangle and 2 gives a
                // checkmark. Empty or non-numeric text also gives a checkmark, because the &&
                // fails before the comparison.
                if (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                // A skipped count of exactly 2 is the highest value that still shows the
                // checkmark.
                CommunicationNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // The guessed-item limit is one higher than the skipped limit: 4 or more is
                // flagged and 3 passes. As with skipped items, unparsable text counts as
                // acceptable.
                if (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunicationNumberOfGuessedItemsImage.Source = new BitmapImage(result);



                //CommunityUse
                CommunityUseRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // The Community Use block repeats the Communication rules with the same
                // thresholds. Changing a limit means editing every domain block in this method.
                CommunityUseNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                CommunityUseNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Example: raw score "0" parses and shows a checkmark, while "" fails and shows
                // the triangle.
                if (int.TryParse(CommunityUseRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                CommunityUseRawScoreImage.Source = new BitmapImage(result);

                // int.TryParse accepts leading and trailing white space, so skipped text " 5"
                // parses as 5 and, being above 2, shows the triangle.
                if (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunityUseNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Example: guessed text "-1" parses because a leading sign is allowed, and it is
                // not above 3, so it shows a checkmark.
                if (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                CommunityUseNumberOfGuessedItemsImage.Source = new BitmapImage(result);



                //FunctionalAcademics
                FunctionalAcademicsRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Functional Academics uses the same three tests and image controls named after
                // the domain.
                FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Example: "12" shows a checkmark, while "12.5" fails integer parsing and shows
                // the triangle.
                if (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                FunctionalAcademicsRawScoreImage.Source = new BitmapImage(result);

                // Skipped "4" is above 2 and parses, so this indicator shows the triangle.
                if (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                FunctionalAcademicsNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed "3" is not above 3, so it still shows a checkmark.
                if (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                FunctionalAcademicsNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //HomeLiving
                HomeLivingRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Home Living repeats the pattern: raw score must parse, skipped must not exceed
                // 2, guessed must not exceed 3.
                HomeLivingNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                HomeLivingNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // A raw score typed with a thousands separator, such as "1,000", fails the default
                // integer parse and shows the triangle.
                if (int.TryParse(HomeLivingRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                HomeLivingRawScoreImage.Source = new BitmapImage(result);

                // Skipped "+3" parses as 3 and is flagged.
                if (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HomeLivingNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed "abc" fails to parse, and the && makes that a checkmark rather than a
                // warning.
                if (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HomeLivingNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //HealthAndSafety
                HealthAndSafetyRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Health and Safety follows the same rules with its own controls.
                HealthAndSafetyNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                HealthAndSafetyNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Only parseability is tested here, with no range check, so a very large but valid
                // Int32 still earns a checkmark.
                if (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                HealthAndSafetyRawScoreImage.Source = new BitmapImage(result);

                // Skipped "2" is the boundary value that passes.
                if (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HealthAndSafetyNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed "10" is above 3, so it shows the triangle.
                if (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                HealthAndSafetyNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //Leisure
                LeisureRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Leisure follows the same three tests.
                LeisureNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                LeisureNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // A blank Leisure raw score shows the triangle.
                if (int.TryParse(LeisureRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                LeisureRawScoreImage.Source = new BitmapImage(result);

                // Skipped "00" parses as 0 and shows a checkmark.
                if (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                LeisureNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed "4" is the smallest value that is flagged.
                if (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                LeisureNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //SelfCare
                SelfCareRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Self Care follows the same three tests.
                SelfCareNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                SelfCareNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Raw score " 7 " with surrounding spaces parses and shows a checkmark.
                if (int.TryParse(SelfCareRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                SelfCareRawScoreImage.Source = new BitmapImage(result);

                // Skipped values 3 and above show the triangle.
                if (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfCareNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed values 4 and above show the triangle.
                if (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfCareNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //SelfDirection
                SelfDirectionRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Self Direction follows the same three tests.
                SelfDirectionNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                SelfDirectionNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Raw score "7a" does not parse and shows the triangle.
                if (int.TryParse(SelfDirectionRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                SelfDirectionRawScoreImage.Source = new BitmapImage(result);

                // Skipped "1" is within the limit.
                if (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfDirectionNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed "" is not flagged, because only parsed values above 3 are.
                if (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SelfDirectionNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //Social
                SocialRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                // Social is the last domain checked on every click. WorkMotor below is checked
                // only for some employment statuses.
                SocialNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                SocialNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Raw score "-5" parses and shows a checkmark, since no lower bound is applied.
                if (int.TryParse(SocialRawScoreTextBox.Text, out num))
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }

                SocialRawScoreImage.Source = new BitmapImage(result);

                // Skipped "3" is flagged.
                if (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SocialNumberOfSkippedItemsImage.Source = new BitmapImage(result);

                // Guessed "3" passes.
                if (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                {
                    result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                }
                else
                {
                    result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                }

                SocialNumberOfGuessedItemsImage.Source = new BitmapImage(result);


                //WorkMotor
                if (((System.Windows.Controls.ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() == "Part-time job" ||
                    (((System.Windows.Controls.ComboBoxItem)EmploymentStatusComboBox.SelectedItem).Content.ToString() == "Full-time job"))
                {
                    // This branch is reached only when the selected ComboBoxItem's content reads
                    // "Part-time job" or "Full-time job". A null SelectedItem would throw in the
                    // condition and go to the catch.
                    WorkMotorRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                    WorkMotorNumberOfSkippedItemImage.Visibility = System.Windows.Visibility.Visible;
                    WorkMotorNumberOfGuessedItemImage.Visibility = System.Windows.Visibility.Visible;

                    // Same rules as the other domains. The image controls for this domain use the
                    // singular Item in their names, while the text boxes use Items.
                    if (int.TryParse(WorkMotorRawScoreTextBox.Text, out num))
                    {
                        result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }
                    else
                    {
                        result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }

                    WorkMotorRawScoreImage.Source = new BitmapImage(result);

                    // Skipped "3" for WorkMotor is flagged, as in the other domains.
                    if (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out num) && num > 2)
                    {
                        result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    else
                    {
                        result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }

                    WorkMotorNumberOfSkippedItemImage.Source = new BitmapImage(result);

                    // Guessed "4" for WorkMotor is flagged.
                    if (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out num) && num > 3)
                    {
                        result = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                    }
                    else
                    {
                        result = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                    }

                    WorkMotorNumberOfGuessedItemImage.Source = new BitmapImage(result);
                }
                else
                {
                    // Hidden keeps the layout space, unlike Collapsed. The icons' Source values
                    // keep whatever image an earlier click set.
                    WorkMotorRawScoreImage.Visibility = System.Windows.Visibility.Hidden;
                    WorkMotorNumberOfSkippedItemImage.Visibility = System.Windows.Visibility.Hidden;
                    WorkMotorNumberOfGuessedItemImage.Visibility = System.Windows.Visibility.Hidden;
                }


                // The flag is set to true before the full save and again before the slim save
                // further down. This method sets it but never reads it.
                Application.Current.Properties["isgacvalid"] = true;
                // Calls the Save button's click handler directly with null event args. The outcome
                // is read from the SaveEditFormOK property rather than from a return value.
                SaveFormButton_Click(SaveButton, null);

                // The unboxing cast needs the property to hold a bool. A missing key gives null,
                // the cast throws, and control goes to the catch.
                if ((Boolean)Application.Current.Properties["SaveEditFormOK"])
                {
                    ReportService reportService = new ReportService();
                    // DefaultComparison receives the form ID converted with Convert.ToInt32 and
                    // the window's ageYear and ageMonth values. The radio buttons below are
                    // aligned with the group it returns.
                    ConstantsHelper.ComparisonGroup autoPick = reportService.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);


                    //if current is auto pick
                    if (autoPick == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        //if current pick is domain mean
                        if (ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                        {
                            // When the user's Domain choice conflicts with a GAC auto pick, the
                            // dialog result decides. Yes switches to GAC, No keeps Domain, and any
                            // other result leaves both radio buttons as they are.
                            MessageBoxResult result1 = FormValidationHelper.ValidateUserChoseDomainOverAutopick();

                            // MessageBoxResult is compared by its enum member name, so only Yes
                            // and No match.
                            if (result1.ToString() == "Yes")
                            {
                                // Both buttons are set explicitly so the pair never ends up both
                                // checked or both clear.
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                            else if (result1.ToString() == "No")
                            {
                                // No confirms the user's Domain choice over the GAC auto pick.
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }
                        else 
                        {
                            // There is no conflict to ask about, so GAC is set directly. This also
                            // covers the case where neither button was checked.
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                        }
                    }
                    else if (autoPick == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        //if current pick is gac mean
                        if (ComparisonGroupGACMeanRadioButton.IsChecked == true)
                        {
                            // Mirror of the GAC branch: here Yes accepts the Domain auto pick and
                            // No keeps the user's GAC choice.
                            MessageBoxResult result1 = FormValidationHelper.ValidateUserChoseGACoverAutopick();

                            if (result1.ToString() == "Yes")
                            {
                                // Yes switches the comparison to Domain, matching the auto pick.
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            else if (result1.ToString() == "No")
                            {
                                // No keeps GAC even though the default pick was Domain.
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                        }
                        else 
                        {
                            // With no GAC choice in the way, Domain is set directly, even if
                            // neither button was checked before.
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                        }
                    }

                    // Reached for every auto-pick value. If DefaultComparison returned neither GAC
                    // nor Domain, the radio buttons were not changed above. The slim save runs
                    // after any radio button change made above.
                    Application.Current.Properties["isgacvalid"] = true;
                    SaveFormButtonSlim(SaveButton);

                    //Managing status of form
                    ComparisonPanel.IsEnabled = true;

                    // One of the two confidence interval radios must be checked to reach
                    // ReadyToScore. If IsChecked were null, .Value would throw and go to the
                    // catch.
                    if (ConfidenceInterval95.IsChecked.Value || ConfidenceInterval90.IsChecked.Value)
                    {
                        // The status update uses the same AdministrationFormID property as the
                        // comparison lookup.
                        AdministrationFormService adminFormService = new AdministrationFormService(); 
                        // The status becomes ReadyToScore only when the save flag was true and a
                        // confidence interval is chosen.
                        adminFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReadyToScore");
                        // The Score button is enabled and turned white only here. The else branch
                        // disables it and turns it gray, so scoring cannot start without an
                        // interval.
                        ScoreButton.IsEnabled = true;
                        ScoreButton.Foreground = Brushes.White;
                    }
                    else
                    {
                        // The form is saved but keeps its previous status when no interval is
                        // chosen.
                        MessageBox.Show("Please select a Confidence Interval","Missing Report Options", MessageBoxButton.OK, MessageBoxImage.Information);
                        ScoreButton.IsEnabled = false;
                        ScoreButton.Foreground = Brushes.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged as a warning with a generic message, whichever step threw.
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }

            // Cleared whether the save succeeded, failed or threw, so the next validation cannot
            // act on a stale true.
            Application.Current.Properties["SaveEditFormOK"] = false;
            this.Cursor = currentCursor;

            // This notice appears after every click, including after the catch has shown a warning
            // or the save flag was false.
            ExceptionHelper.ShowException(
                ExceptionHelper.ExceptionClass.Info,
                "Form Validation Status",
                "Validation complete.",
                MessageBoxButton.OK,
                MessageBoxImage.Warning,
                null);
        }
        #endregion
        #region ScoreandComplete
        /// <summary>
        /// Complete Button Click.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Every step below is inside the try, so a failure part way through leaves whatever
            // button and panel changes were already made.
            try
            {
                // The service is created up front but used only by the Uncomplete branch.
                AdministrationFormService adminFormService = new AdministrationFormService(); 
                // The flag is cleared and then set to true before the toggle. Any run that gets
                // past creating the service therefore reports true to ScoreButton_Click, which
                // reads this flag.
                Application.Current.Properties["CompleteEditFormOK"] = false;

                //if all is good here
                Application.Current.Properties["CompleteEditFormOK"] = true;

                //Complete
                if (this.CompleteButton.Content.ToString() == "_Complete")
                {
                    //update button
                    this.CompleteButton.Content = "_Uncomplete";

                    // Complete branch, taken when the caption is "_Complete" (the underscore marks
                    // the access key). The caption flips so the next click runs the Uncomplete
                    // branch. This branch changes no form status in the service.
                    this.CompleteButton.Visibility = Visibility.Visible;

                    //Manage visibility of buttons
                    this.ValidateButton.IsEnabled = false;
                    // Validation is locked out while the form is complete.
                    this.ValidateButton.Foreground = Brushes.Gray;

                    // Score is enabled but collapsed just below, so it cannot be clicked until the
                    // Uncomplete branch makes it visible again.
                    this.ScoreButton.IsEnabled = true;
                    this.ScoreButton.Foreground = Brushes.White;

                    // Collapsed removes the Score button from the layout, unlike Hidden.
                    this.ScoreButton.Visibility = Visibility.Collapsed;

                    //Manage state of form panels
                    this.DemographicPanel.IsEnabled = false;
                    // All seven input panels are disabled so the completed data cannot be edited.
                    this.RaterPanel.IsEnabled = false;
                    this.RawScorePanel.IsEnabled = false;
                    this.SignificancePanel.IsEnabled = false;
                    this.ComparisonPanel.IsEnabled = false;
                    this.ReferralPanel.IsEnabled = false;
                    this.SummaryStatementPanel.IsEnabled = false;
                }
                else
                {
                    //update form status
                    adminFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "Uncomplete");

                    //update button
                    this.CompleteButton.Content = "_Complete";

                    //Manage visibility of buttons
                    this.ValidateButton.IsEnabled = true;
                    // Reached only after the Uncomplete status update has returned. If that call
                    // throws, the catch runs and the caption, buttons and panels stay in the
                    // completed state.
                    this.ValidateButton.Foreground = Brushes.White;

                    //Manage state of form panels
                    this.DemographicPanel.IsEnabled = true;
                    // The same seven panels are re-enabled, restoring editing.
                    this.RaterPanel.IsEnabled = true;
                    this.RawScorePanel.IsEnabled = true;
                    this.SignificancePanel.IsEnabled = true;
                    this.ComparisonPanel.IsEnabled = true;
                    this.ReferralPanel.IsEnabled = true;
                    this.SummaryStatementPanel.IsEnabled = true;

                    // Showing Score and collapsing Complete returns the window to its layout
                    // before completion. SetSaveButton, called after both branches, receives the
                    // updated Validate enabled state and Score visibility, so it must run after
                    // these changes.
                    this.ScoreButton.Visibility = Visibility.Visible;
                    this.CompleteButton.Visibility = Visibility.Collapsed;
                }

                //set save form button
                this.SetSaveButton(this.ValidateButton.IsEnabled, this.ScoreButton.Visibility);
            }
            catch (Exception ex)
            {
                // On an error the CompleteEditFormOK flag stays true, because it was set before
                // the toggle.
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Score Button Click.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            // The cursor is kept and restored after the catch, as in ValidateButton_Click.
            Cursor currentCursor = this.Cursor;
            this.Cursor = Cursors.Wait;

            try
            {
                //Generate score report
                bool hasCre, hasCms;
                // HasLicenseForScore fills hasCre and hasCms. Scoring needs the call to return
                // true and at least one of the two flags set; otherwise the click only changes the
                // cursor and resets the flag.
                if (LicenseHelper.HasLicenseForScore(out hasCre, out hasCms))
                {
                    // The required-field, IsSaveFormValid(true) and isGACValid() checks that
                    // follow run left to right and stop at the first false, so later checks are
                    // skipped when an earlier one fails.
                    if (hasCre || hasCms)
                    {
                        //validate required fields
                        if (this.RequiredFieldsFilled(false) && this.IsSaveFormValid(true) && this.isGACValid())
                        {
                            //Complete form
                            this.CompleteButton_Click(sender, e);

                            //if everything is ok
                            if ((bool)Application.Current.Properties["CompleteEditFormOK"])
                            {
                                // Runs only when all checks passed and the complete toggle left
                                // its flag true. The toggle follows the Complete button's current
                                // caption, so with "_Complete" showing, it locks the panels first.
                                Application.Current.Properties["isgacvalid"] = true;
                                // The form is saved before the report is generated.
                                SaveFormButtonSlim(this.SaveButton);

                                // A new ReportService instance is created for this click.
                                ReportService reportService = new ReportService(); 
                                // The report is generated for the form ID stored in application
                                // properties.
                                reportService.GenerateScoreReport(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                                // The status becomes ReportCreated only after GenerateScoreReport
                                // returns. A throw there skips the status update and goes to the
                                // catch.
                                AdministrationFormService adminFormService = new AdministrationFormService();
                                //update form status
                                adminFormService.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReportCreated");

                                //disable whole screen
                                this.DemographicPanel.IsEnabled = false;
                                // The panels are disabled again here, so every panel ends locked
                                // once a report exists, whichever branch the toggle took.
                                this.RaterPanel.IsEnabled = false;
                                this.RawScorePanel.IsEnabled = false;
                                this.SignificancePanel.IsEnabled = false;
                                this.ComparisonPanel.IsEnabled = false;
                                this.ReferralPanel.IsEnabled = false;
                                this.SummaryStatementPanel.IsEnabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Uses the Report exception class instead of Warn, unlike the other handlers.
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Report, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }

            // Reset on every path, so a true left by CompleteButton_Click does not carry over to
            // the next click.
            Application.Current.Properties["CompleteEditFormOK"] = false;
            this.Cursor = currentCursor;
        }
        #endregion

        #region StandardScores Tab

        #region Summary Statement
        /// <summary>
        /// Summary Statement None Checked.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            // Each summary statement handler wraps its changes in a try so a failure shows the
            // standard warning.
            try
            {
                // Choosing None disables the options group, hides both validation labels and
                // empties FSIQText.
                this.SummaryStatementOptions.IsEnabled = false;
                // The date label is hidden because no test is selected to validate against.
                this.SummaryAssessmentDateValidationLabel.Visibility = Visibility.Hidden;
                this.FSIQValidationLabel.Visibility = Visibility.Hidden;
                // Save availability is recomputed from RequiredFieldsFilled(false), and the
                // foreground follows it: white when enabled, gray when not.
                this.SaveButton.IsEnabled = this.RequiredFieldsFilled(false);
                this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                // FSIQText is emptied after the Save state above was computed.
                this.FSIQText.Text = string.Empty;
                this.FSIQValidationLabel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Summary Statement WISC-V Checked.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void SummaryStmtWISC5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The three test choices share one body: enable the options group and recompute
                // Save. Unlike None, they leave FSIQText and the labels unchanged.
                this.SummaryStatementOptions.IsEnabled = true;
                // RequiredFieldsFilled(false) decides Save availability, the same call
                // ScoreButton_Click uses before scoring.
                this.SaveButton.IsEnabled = this.RequiredFieldsFilled(false);
                this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Summary Statement WPPSI-IV Checked.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void SummaryStmtWPPSI4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the WISC-V handler.
                this.SummaryStatementOptions.IsEnabled = true;
                this.SaveButton.IsEnabled = this.RequiredFieldsFilled(false);
                this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Summary Statement WAIS-IV Checked.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void SummaryStmtWAIS4_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as the WISC-V handler.
                this.SummaryStatementOptions.IsEnabled = true;
                this.SaveButton.IsEnabled = this.RequiredFieldsFilled(false);
                this.SaveButton.Foreground = this.SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Warn, 
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
