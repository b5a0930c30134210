/*
 * Checks the raw-score inputs of an administration-form editing window, switches the form between
 * completed and editable, produces the score report, and reacts to the summary-statement choice.
 * Validate marks each domain's raw, skipped and guessed inputs with a checkmark or triangle image,
 * saves through SaveFormButton_Click, then matches the comparison radio buttons to
 * ReportService.DefaultComparison and sets the form status. Score passes license and validity
 * checks, calls CompleteButton_Click, reads the flag it sets, saves, and generates the report. The
 * handlers pass results through Application.Current.Properties: SaveEditFormOK and
 * CompleteEditFormOK are read right after the save or complete call and reset to false at the end
 * of the handler.
 */
using Dravitec.Helpers;
using Dravitec.Services;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window : Window
    {
        /// <summary>
        /// Validate handler: sets the status image of each input, then saves and, only when the
        /// save reports success, matches the comparison group to the default pick and enables or
        /// disables Score depending on whether a confidence interval is chosen.
        /// </summary>
        private void ValidateButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.Cursor previousCursor;
            //Show the wait cursor
            previousCursor = Cursor;
            // The previous cursor is restored after the catch block, not in a finally, so it comes
            // back after handled exceptions as well as after normal runs.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                // Convert.ToInt32 on an object turns a missing (null) YearsOld entry into 0, which
                // gives false, and only a value above zero gives true: 0 gives false, 4 gives
                // true. A non-numeric string throws FormatException, which the catch below
                // reports.
                bool preSchool = (System.Convert.ToInt32(System.Windows.Application.Current.Properties["YearsOld"]) > 0);

                // Communication's three images are shown at every age. Only CommunityUse,
                // FunctionalAcademics and HomeLiving depend on preSchool.
                CommunicationRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                CommunicationNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                CommunicationNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // i and resourceUri are reused by every check below. rawCommunication is likewise
                // reused as the result flag for every domain, not only Communication.
                int i;
                Uri resourceUri;
                // Raw-score rule: any text that int.TryParse accepts gets a checkmark, including
                // surrounding whitespace or a sign such as "-5". Empty text or "12a" gets a
                // triangle.
                bool rawCommunication = (int.TryParse(CommunicationRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                // Each assignment builds a new BitmapImage from the relative pack URI of the
                // chosen image.
                CommunicationRawScoreImage.Source = new BitmapImage(resourceUri);

                // Skipped-items rule, inverted from the raw rule: the triangle appears only for a
                // parsed value above 2. "3" gives a triangle, "2" gives a checkmark, and empty or
                // non-numeric text gives a checkmark because the && fails.
                rawCommunication = (int.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out i) && ( i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                CommunicationNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                // Guessed-items rule uses a higher threshold than skipped items: "4" gives a
                // triangle, while "3", empty or non-numeric text gives a checkmark.
                rawCommunication = (int.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                CommunicationNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                // Outside preschool these images are set to Hidden, which keeps their layout
                // space, unlike Collapsed. Their sources are still computed below, so they match
                // the current text if shown later.
                if (preSchool)
                {
                    CommunityUseRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                    CommunityUseNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                    CommunityUseNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    CommunityUseRawScoreImage.Visibility = System.Windows.Visibility.Hidden;
                    CommunityUseNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Hidden;
                    CommunityUseNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Hidden;
                }

                // Same three rules as Communication: raw must parse, skipped above 2 warns,
                // guessed above 3 warns.
                rawCommunication = (int.TryParse(CommunityUseRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                CommunityUseRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                CommunityUseNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                CommunityUseNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                // FunctionalAcademics follows the same age gate as CommunityUse: visible only when
                // YearsOld is above zero.
                if (preSchool)
                {
                    FunctionalAcademicsRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                    FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                    FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    FunctionalAcademicsRawScoreImage.Visibility = System.Windows.Visibility.Hidden;
                    FunctionalAcademicsNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Hidden;
                    FunctionalAcademicsNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Hidden;
                }

                // Raw score for FunctionalAcademics: a checkmark when the text parses as an
                // integer, otherwise a triangle.
                rawCommunication = (int.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                FunctionalAcademicsRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                FunctionalAcademicsNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                FunctionalAcademicsNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                // HomeLiving is the last age-gated domain; every domain after it is shown at every
                // age.
                if (preSchool)
                {
                    HomeLivingRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                    HomeLivingNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                    HomeLivingNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    HomeLivingRawScoreImage.Visibility = System.Windows.Visibility.Hidden;
                    HomeLivingNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Hidden;
                    HomeLivingNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Hidden;
                }

                // HomeLiving raw, skipped and guessed checks use the same parse rules and
                // thresholds (above 2, above 3) as the other domains.
                rawCommunication = (int.TryParse(HomeLivingRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                HomeLivingRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                HomeLivingNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                HomeLivingNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                //health and safety is valid regardless of age since it considers both preschool and kindergarten through grade 12
                HealthAndSafetyRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                HealthAndSafetyNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                HealthAndSafetyNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // From here each remaining domain repeats the Communication pattern unchanged:
                // show all three images, then apply the parse, above-2 and above-3 rules.
                rawCommunication = (int.TryParse(HealthAndSafetyRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                HealthAndSafetyRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                HealthAndSafetyNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                HealthAndSafetyNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                //leisure is valid regardless of age since it considers both preschool and kindergarten through grade 12
                LeisureRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                LeisureNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                LeisureNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Leisure raw score: a checkmark only when the text parses as an integer.
                rawCommunication = (int.TryParse(LeisureRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                LeisureRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                LeisureNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                LeisureNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                //self care is valid regardless of age since it considers both preschool and kindergarten through grade 12
                SelfCareRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                SelfCareNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                SelfCareNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // SelfCare checks: same thresholds, same image for each outcome.
                rawCommunication = (int.TryParse(SelfCareRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                SelfCareRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                SelfCareNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                SelfCareNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                //self direction is valid regardless of age since it considers both preschool and kindergarten through grade 12
                SelfDirectionRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                SelfDirectionNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                SelfDirectionNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // SelfDirection checks: same thresholds, same image for each outcome.
                rawCommunication = (int.TryParse(SelfDirectionRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                SelfDirectionRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                SelfDirectionNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                SelfDirectionNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                //social is valid regardless of age since it considers both preschool and kindergarten through grade 12
                SocialRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                SocialNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                SocialNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // Social checks: same thresholds, same image for each outcome.
                rawCommunication = (int.TryParse(SocialRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                SocialRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                SocialNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                SocialNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                //work is valid regardless of age since it considers both preschool and kindergarten through grade 12
                WorkMotorRawScoreImage.Visibility = System.Windows.Visibility.Visible;
                WorkMotorNumberOfSkippedItemsImage.Visibility = System.Windows.Visibility.Visible;
                WorkMotorNumberOfGuessedItemsImage.Visibility = System.Windows.Visibility.Visible;

                // The work domain's controls carry the WorkMotor prefix; its checks match the
                // other domains.
                rawCommunication = (int.TryParse(WorkMotorRawScoreTextBox.Text, out i));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);

                WorkMotorRawScoreImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out i) && (i > 2));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                WorkMotorNumberOfSkippedItemsImage.Source = new BitmapImage(resourceUri);

                rawCommunication = (int.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out i) && (i > 3));
                if (rawCommunication)
                    resourceUri = new Uri("/Dravitec;component/Images/trianglesign.png", UriKind.Relative);
                else
                    resourceUri = new Uri("/Dravitec;component/Images/checkmark.png", UriKind.Relative);

                WorkMotorNumberOfGuessedItemsImage.Source = new BitmapImage(resourceUri);

                // The flag is stored before SaveFormButton_Click runs, so it is already true for
                // any code that reads it during that save.
                Application.Current.Properties["isgacvalid"] = true;


                // The save handler is called directly with SaveButton as sender and null event
                // args, so it must not rely on its RoutedEventArgs.
                SaveFormButton_Click(SaveButton, null);

                // The unboxing cast needs SaveEditFormOK to hold a bool; a missing key throws and
                // ends in the catch block. Everything inside runs only when the save set it to
                // true.
                if ((bool)Application.Current.Properties["SaveEditFormOK"] == true)
                {
                    ReportService reportService = new ReportService();
                    // The default comparison group is worked out from the stored form ID and this
                    // window's ageYear and ageMonth fields.
                    ConstantsHelper.ComparisonGroup comparisonGroup = reportService.DefaultComparison(
                        System.Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);

                    // Matching for a GAC default: if the user had Domain checked, they are asked;
                    // otherwise GAC is forced. Example: default GAC, Domain checked, answer Yes
                    // gives GAC; answer No keeps Domain.
                    if (comparisonGroup == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        if (ComparisonGroupDomainMeansRadioButton.IsChecked.GetValueOrDefault() && ComparisonGroupDomainMeansRadioButton.IsChecked.HasValue)
                        {
                            // Yes switches to GAC and No keeps Domain. Any other result leaves
                            // both radio buttons as they were.
                            MessageBoxResult answer = FormValidationHelper.ValidateUserChoseDomainOverAutopick();
                            if (answer == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                            else if (answer == MessageBoxResult.No)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                        }
                        else
                        {
                            // The user had not chosen Domain, so the automatic GAC pick is applied
                            // without asking.
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                        }
                    }
                    else if (comparisonGroup == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        // Mirror of the GAC case: a Domain default with GAC checked asks the user,
                        // and any other state forces Domain.
                        if (ComparisonGroupGACMeanRadioButton.IsChecked.GetValueOrDefault() && ComparisonGroupGACMeanRadioButton.IsChecked.HasValue)
                        {
                            // Yes switches to Domain and No keeps GAC. Any other result leaves the
                            // radio buttons unchanged.
                            MessageBoxResult answer = FormValidationHelper.ValidateUserChoseGACoverAutopick();
                            if (answer == MessageBoxResult.Yes)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = false;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            }
                            else if (answer == MessageBoxResult.No)
                            {
                                ComparisonGroupGACMeanRadioButton.IsChecked = true;
                                ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            }
                        }
                        else
                        {
                            // GAC was not chosen, so the automatic Domain pick is applied
                            // silently.
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                        }
                    }
                    // Reached whatever DefaultComparison returned. A group that is neither GAC nor
                    // Domain leaves the radio buttons untouched.
                    Application.Current.Properties["isgacvalid"] = true;

                    //we do this because we are successful here and we need to save the complete checked regardless of validation
                    SaveFormButtonSlim(SaveButton);

                    // The comparison panel is enabled only on this path, that is, after a save
                    // reported success.
                    ComparisonPanel.IsEnabled = true;

                    // One checked interval, 95 or 90, is enough to store the "ReadyToScore" status
                    // for this form ID and enable Score.
                    if ((bool)ConfidenceInterval95.IsChecked == true || (bool)ConfidenceInterval90.IsChecked == true)
                    {
                        AdministrationFormService administrationFormService = new AdministrationFormService();
                        administrationFormService.UpdateAdministrationFormStatus(System.Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReadyToScore");
                        ScoreButton.IsEnabled = true;
                        ScoreButton.Foreground = Brushes.White;
                    }
                    else
                    {
                        // With no interval chosen the status is not written, and Score is disabled
                        // and grayed until a later Validate finds one.
                        System.Windows.MessageBox.Show("Please select a Confidence Interval", "Missing Report Options", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        ScoreButton.IsEnabled = false;
                        ScoreButton.Foreground = Brushes.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Reset on every run, successful or not, so the next Validate acts only on a success
            // flag set by its own save call.
            Application.Current.Properties["SaveEditFormOK"] = false;

            // The cursor is restored here rather than in a finally block.
            this.Cursor = previousCursor;

            // This message appears on every run, including after the error box from the catch or
            // when the save did not succeed.
            ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Info, "Form Validation Status", "Validation complete.", MessageBoxButton.OK,
                MessageBoxImage.Exclamation, null);
        }

        /// <summary>
        /// Toggles the form between completed and editable, using the Complete button's caption as
        /// the only record of the current state.
        /// </summary>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AdministrationFormService administrationFormService = new AdministrationFormService();

                // The flag is written false and then at once true, so it is true from here on,
                // even when a later step throws. ScoreButton_Click reads it and then resets it.
                Application.Current.Properties["CompleteEditFormOK"] = false;

                // If it is not completed, complete the form and disable the inputs
                Application.Current.Properties["CompleteEditFormOK"] = true;

                // The caption must match "_Complete" exactly; the underscore marks the access key.
                // Changing the caption text elsewhere would send every click into the uncomplete
                // branch.
                if (CompleteButton.Content.ToString() == "_Complete")
                {
                    // Completing writes no status; only the uncomplete branch below stores one.
                    CompleteButton.Content = "_Uncomplete";
                    CompleteButton.Visibility = System.Windows.Visibility.Visible;
                    ValidateButton.IsEnabled = false;
                    ValidateButton.Foreground = Brushes.Gray;
                    // Score is enabled but collapsed, so it is ready without being shown while the
                    // form is locked.
                    ScoreButton.IsEnabled = true;
                    ScoreButton.Foreground = Brushes.White;
                    ScoreButton.Visibility = System.Windows.Visibility.Collapsed;
                    // The same seven panels are re-enabled in the uncomplete branch and disabled
                    // again by ScoreButton_Click.
                    DemographicPanel.IsEnabled = false;
                    RaterPanel.IsEnabled = false;
                    RawScorePanel.IsEnabled = false;
                    SignificancePanel.IsEnabled = false;
                    ComparisonPanel.IsEnabled = false;
                    ReferralPanel.IsEnabled = false;
                    SummaryStatementPanel.IsEnabled = false;
                }
                // If it is completed, uncomplete the form and enable the inputs
                // enable the disabled controls
                else
                {
                    // The "Uncomplete" status is stored before any control changes, so if this
                    // call throws the form stays locked and the caption still reads _Uncomplete.
                    administrationFormService.UpdateAdministrationFormStatus(System.Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "Uncomplete");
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
                    // After uncompleting, Score is shown and the Complete button is collapsed.
                    ScoreButton.Visibility = System.Windows.Visibility.Visible;
                    CompleteButton.Visibility = System.Windows.Visibility.Collapsed;
                }
                // SetSaveButton receives the final Validate enabled state and Score visibility
                // from whichever branch ran.
                SetSaveButton(ValidateButton.IsEnabled, ScoreButton.Visibility);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Score handler: needs a license, then required fields, save validity and the GAC check.
        /// It then completes the form, saves, generates the report and stores the "ReportCreated"
        /// status.
        /// </summary>
        private void ScoreButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Input.Cursor previousCursor;
            //Show the wait cursor
            previousCursor = Cursor;
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                bool hasFullLicense = false;
                bool hasScoreOnlyLicense = false;

                // Two conditions must hold: the method must return true and at least one of its
                // two out flags must be set. Otherwise nothing happens and no message is shown
                // here.
                if (LicenseHelper.HasLicenseForScore(out hasFullLicense, out hasScoreOnlyLicense))
                {
                    if (hasFullLicense || hasScoreOnlyLicense)
                    {
                        // The checks short-circuit left to right: if RequiredFieldsFilled(false)
                        // fails, IsSaveFormValid and isGACValid are not called.
                        if (RequiredFieldsFilled(false) && IsSaveFormValid(true) && isGACValid())
                        {
                            // CompleteButton_Click toggles by its caption, so it locks the form
                            // only when the caption reads _Complete. The flag it sets is true
                            // either way.
                            CompleteButton_Click(sender, e);

                            // Any normal return from CompleteButton_Click leaves this flag true.
                            // If that handler caught an exception, its own catch has already
                            // reported it.
                            if ((bool)Application.Current.Properties["CompleteEditFormOK"] == true)
                            {
                                Application.Current.Properties["isgacvalid"] = true;
                                // The GAC flag is set to true before SaveFormButtonSlim, in the
                                // same order Validate uses.
                                SaveFormButtonSlim(SaveButton);

                                ReportService reportService = new ReportService();
                                reportService.GenerateScoreReport(System.Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));

                                //after making the scored report we update the AdminForm to say that the report has been made
                                AdministrationFormService administrationFormService = new AdministrationFormService();
                                // The status is written only after GenerateScoreReport returns. If
                                // report generation throws, the stored status is left unchanged.
                                administrationFormService.UpdateAdministrationFormStatus(System.Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]),
                                    "ReportCreated");

                                // This locks the same panels as the Complete branch, so they end
                                // disabled even when the toggle above took the uncomplete branch.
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
            catch (Exception ex)
            {
                // Failures here are logged under the Report exception class, unlike the Warn class
                // used by the other handlers.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error Occurred", "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // Reset after every attempt, so a later Score click cannot act on a stale completion
            // flag.
            Application.Current.Properties["CompleteEditFormOK"] = false;

            this.Cursor = previousCursor;
        }

        /// <summary>
        /// The "None" summary choice disables the statement options, hides their validation labels,
        /// clears FSIQ, and recomputes the Save button.
        /// </summary>
        private void SummaryStmtNone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SummaryStatementOptions.IsEnabled = false;
                SummaryAssessmentDateValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                // Save is enabled only when RequiredFieldsFilled(false) passes, and its foreground
                // follows: white when enabled, gray when disabled.
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = SaveButton.IsEnabled ? Brushes.White : Brushes.Gray;
                // Clearing FSIQ removes any value entered under an earlier summary choice.
                FSIQText.Text = string.Empty;
                // Hiding the label again after clearing FSIQText leaves it hidden even if a change
                // handler on that box shows it.
                FSIQValidationLabel.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Selecting this summary choice enables the statement options and recomputes Save from the
        /// required fields. FSIQ and the labels are left as they were.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same steps as the WISC5 choice: enable the options and recompute Save's enabled state
        /// and color.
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
