/*
 * Code-behind for the window that edits an administration form: it recomputes the client's age
 * from the assessment-date dropdowns, adjusts dependent controls, copies every control into an
 * AdministrationFormModel and saves or deletes that record through AdministrationFormService. The
 * date handlers call RefreshAge, InvalidateAge and EnableAssessmentDateFields, and set the Save
 * button from RequiredFieldsFilled(false). A save runs SaveFormButton_Click, then
 * RequiredFieldsFilled(true) and IsSaveFormValid, then SaveFormButtonSlim and finally
 * CreateModelFromView. The comparison-group radio buttons first call AssessDateOK and then start
 * that same save. The handlers share the ageYear, ageMonth, initial, isGACChecked and isDomChecked
 * fields, and they pass flags to each other through Application.Current.Properties keys such as
 * "FormCloseClick", "SaveEditFormOK", "isgacvalid" and "ShowFormInvalidAssessDateMsg".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    /// Interaction logic for EditAdultOWindow.xaml
    /// </summary>
    public partial class EditAdultOWindow : Window
    {
        /// <summary>
        /// Recomputes the age only when all three date dropdowns are past index 0, which these
        /// handlers treat as the empty choice. It writes the ageYear and ageMonth fields that
        /// AssessDateOK and the comparison-group handlers read later.
        /// </summary>
        private void RefreshAge()
        {
            try
            {
                // Requiring SelectedIndex > 0 on all three means a month, a day and a year item
                // are all selected before SelectedValue is read below.
                if (AssessmentDateMonth.SelectedIndex > 0 && AssessmentDateYear.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The month goes in as its index, not its text, so the list must hold one
                    // leading entry followed by the months in order. CreateModelFromView uses the
                    // same index as the DateTime month, e.g. index 3 is month 3.
                    string m = AssessmentDateMonth.SelectedIndex.ToString();
                    // Year and day are read from SelectedValue, while the month is read from its
                    // position.
                    string y = AssessmentDateYear.SelectedValue.ToString();
                    string d = AssessmentDateDays.SelectedValue.ToString();
                    // Because ageYear and ageMonth are out arguments, they are overwritten on
                    // every call, even when the helper returns false.
                    bool ok = AgeCalculationHelper.RefreshAge(m, y, d, out ageYear, out ageMonth, false);
                    if (ok)
                    {
                        // The date check runs only if the age calculation succeeded. Its arguments
                        // come in the order day, year, month, unlike the month, year, day order
                        // used by RefreshAge.
                        ok = AgeCalculationHelper.validateAgeDate(d, y, m,false);
                    }

                    // The age text is updated even when ok is false, so it shows whatever values
                    // the helper left in ageYear and ageMonth.
                    ClientAge.Text = AgeCalculationHelper.GetAgeText(ageYear, ageMonth);

                    // The combined result of the age calculation and the date check decides the
                    // valid state of the date controls.
                    SetAssessmentDateValidState(ok);

                    //Empty or disable if 75 years or more, or 16 years or less.
                    if (ageYear >= 75 || ageYear < 17)
                    {
                        // Only the whole years count: 16 years 11 months disables the field, 17
                        // years 0 months enables it, 74 years enables it and 75 years disables it.
                        // Resetting to index 0 clears any employment status chosen earlier.
                        EmploymentStatusComboBox.IsEnabled = false;
                        EmploymentStatusComboBox.SelectedIndex = 0;
                        // The LostFocus handler is called directly with null event args, so its
                        // follow-up logic runs after this change made in code. That handler must
                        // therefore not rely on the args.
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);
                    }
                    else
                    {
                        EmploymentStatusComboBox.IsEnabled = true;
                        // The handler also runs in the enabled branch, so it re-evaluates after an
                        // age change that makes the field available again.
                        EmploymentStatusComboBox_LostFocus(EmploymentStatusComboBox, null);

                    }

                    //Check if need to make it 'none'
                    bool summaryNone = false;
                    // The four summary-statement radio buttons go in by ref, and the helper
                    // reports through summaryNone whether the age rules out every test option.
                    FormValidationHelper.ValidateSummaryStatementTest(ageYear, ageMonth, ref SummaryStmtNone, ref SummaryStmtWPPSI4, ref SummaryStmtWISC5, ref SummaryStmtWAIS4, out summaryNone);

                    // When no test fits the age, the None click handler runs with null sender and
                    // args, just as if the user had picked None.
                    if (summaryNone) this.SummaryStmtNone_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                // Errors are not shown here. The date SelectionChanged handlers that call
                // RefreshAge each have their own catch, which shows an "Invalid age" warning.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Only the displayed age text is reset. The ageYear and ageMonth fields keep their last
        /// values, which is why AssessDateOK recomputes them instead of trusting them.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                // This is the text shown when the date is incomplete, for example after the day
                // list is reset to its first entry.
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// The body is empty, so any combo box wired to this handler has no selection-change
        /// behavior in this code.
        /// </summary>
        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }


        /// <summary>
        /// Create a model from its view.
        /// Returns null, if something is wrong.
        /// </summary>
        /// <returns>View's Model</returns>
        private AdministrationFormModel CreateModelFromView()
        {
            // A new model is built on each call, so any field whose TryParse fails below keeps the
            // model's default value rather than an earlier entry.
            AdministrationFormModel form = new AdministrationFormModel();

            // Any conversion failure below falls into the catch and turns the whole result into
            // null. Examples are an empty year text in Convert.ToInt32 (FormatException) or an
            // impossible day for the month in new DateTime (ArgumentOutOfRangeException).
            try
            {
                // The record keys come from the application-wide property bag, not from controls.
                // Convert.ToInt32 on a missing key (null) yields 0.
                form.AdministrationFormID = Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]);
                form.AdministrationID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                // FormID uses ToString on the stored object, so a missing "FormID" key throws
                // NullReferenceException and the model comes back as null.
                form.FormID = Application.Current.Properties["FormID"].ToString();
                // Free-text fields pass through DataValidationHelper.StringToNull before they are
                // stored on the model.
                form.Title = DataValidationHelper.StringToNull(TitleTextBox.Text);

                // result is shared by every TryParse below and is read only inside each success
                // branch. The assessment date and, further down, the summary date are both built
                // from year text, month index and day text: year "2020", month index 2 and day
                // "29" give 29 Feb 2020, while day "30" with month index 2 throws, so the method
                // returns null.
                int result;

                // For column AssessmentDate (assessmentDateMonth/day/Year)
                form.AssessmentDate = new DateTime(Convert.ToInt32(AssessmentDateYear.Text), AssessmentDateMonth.SelectedIndex, Convert.ToInt32(AssessmentDateDays.Text));

                // For column EducationInYears (EducationInYearsTextBox)
                if (Int32.TryParse(EducationInYearsTextBox.Text, out result))
                {
                    // Empty or non-numeric text such as "12a" fails TryParse and leaves
                    // EducationInYears unset, without any error.
                    form.EducationInYears = result;
                }

                // For column Occupation (OccupationTextBox)
                form.Occupation = DataValidationHelper.StringToNull(OccupationTextBox.Text);

                // Employment status stores the combo box Text directly, without StringToNull, so a
                // combo box with nothing selected gives an empty string rather than null.
                form.EmploymentStatus = (string)EmploymentStatusComboBox.Text;
                // For column EmploymentStatusDescription (EmploymentStatusDescribeTextBox)
                form.EmploymentStatusDescription = DataValidationHelper.StringToNull(EmploymentStatusDescribeTextBox.Text);

                // For column AnyDisablingConditions (AnyDisablingConditionsCheckBox)
                form.AnyDisablingConditions = AnyDisablingConditionsCheckBox.IsChecked;

                // For column AnyDisablingConditionsDescription (AnyDisablingConditionsDescriptionTextBox)
                form.AnyDisablingConditionsDescription = DataValidationHelper.StringToNull(AnyDisablingConditionsDescriptionTextBox.Text);

                // For column RaterFirstName (FirstNameTextBox)
                form.RaterFirstName = DataValidationHelper.StringToNull(FirstNameTextBox.Text);

                // For column RaterLastName (LastNameTextBox)
                form.RaterLastName = DataValidationHelper.StringToNull(LastNameTextBox.Text);

                // For column RaterAge (RaterAgeTextBox)
                if (Int32.TryParse(RaterAgeTextBox.Text, out result))
                {
                    // Rater age follows the same parse-or-skip rule, so a blank box is not an
                    // error.
                    form.RaterAge = result;
                }

                // For column RaterOccupation (RaterOccupationTextBox)
                form.RaterOccupation = DataValidationHelper.StringToNull(RaterOccupationTextBox.Text);

                // Like employment status, the relationship comes from the combo box Text as is.
                form.RelationshipToClient = RelationshipToTheIndividualComboBox.Text;

                // For column RelationshipToClientDescription (RelationshipToTheIndividualDescriptionTextBox)
                form.RelationshipToClientDescription = DataValidationHelper.StringToNull(RelationshipToTheIndividualDescriptionTextBox.Text);

                // For column CommunicationRawScore (CommunicationRawScoreTextBox)
                if (Int32.TryParse(CommunicationRawScoreTextBox.Text, out result))
                {
                    // Each domain below follows the same pattern of three fields: raw score,
                    // number of skipped items and number of guessed items. Each is parsed on its
                    // own, so one bad box does not block the others.
                    form.CommunicationRawScore = result;
                }

                // For column CommunicationNumberOfSkippedItems (CommunicationNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(CommunicationNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.CommunicationNumberOfSkippedItems = result;
                }

                // For column CommunicationNumberOfGuessedItems (CommunicationNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(CommunicationNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.CommunicationNumberOfGuessedItems = result;
                }

                // For column CommunityUseRawScore (CommunityUseRawScoreTextBox)
                if (Int32.TryParse(CommunityUseRawScoreTextBox.Text, out result))
                {
                    // The Community Use values come from their own three text boxes. Adding a
                    // domain means adding one block for each of its three counts.
                    form.CommunityUseRawScore = result;
                }

                // For column CommunityUseNumberOfSkippedItems (CommunityUseNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(CommunityUseNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.CommunityUseNumberOfSkippedItems = result;
                }

                // For column CommunityUseNumberOfGuessedItems (CommunityUseNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(CommunityUseNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.CommunityUseNumberOfGuessedItems = result;
                }

                // For column FunctionalAcademicsRawScore (FunctionalAcademicsRawScoreTextBox)
                if (Int32.TryParse(FunctionalAcademicsRawScoreTextBox.Text, out result))
                {
                    form.FunctionalAcademicsRawScore = result;
                }

                // For column FunctionalAcademicsNumberOfSkippedItems (FunctionalAcademicsNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(FunctionalAcademicsNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.FunctionalAcademicsNumberOfSkippedItems = result;
                }

                // For column FunctionalAcademicsNumberOfGuessedItems (FunctionalAcademicsNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(FunctionalAcademicsNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.FunctionalAcademicsNumberOfGuessedItems = result;
                }

                // For column HomeLivingRawScore (HomeLivingRawScoreTextBox)
                if (Int32.TryParse(HomeLivingRawScoreTextBox.Text, out result))
                {
                    form.HomeLivingRawScore = result;
                }

                // For column HomeLivingNumberOfSkippedItems (HomeLivingNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(HomeLivingNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.HomeLivingNumberOfSkippedItems = result;
                }

                // For column HomeLivingNumberOfGuessedItems (HomeLivingNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(HomeLivingNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.HomeLivingNumberOfGuessedItems = result;
                }

                // For column HealthAndSafetyRawScore (HealthAndSafetyRawScoreTextBox)
                if (Int32.TryParse(HealthAndSafetyRawScoreTextBox.Text, out result))
                {
                    form.HealthAndSafetyRawScore = result;
                }

                // For column HealthAndSafetyNumberOfSkippedItems (HealthAndSafetyNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(HealthAndSafetyNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.HealthAndSafetyNumberOfSkippedItems = result;
                }

                // For column HealthAndSafetyNumberOfGuessedItems (HealthAndSafetyNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(HealthAndSafetyNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.HealthAndSafetyNumberOfGuessedItems = result;
                }

                // For column LeisureRawScore (LeisureRawScoreTextBox)
                if (Int32.TryParse(LeisureRawScoreTextBox.Text, out result))
                {
                    form.LeisureRawScore = result;
                }

                // For column LeisureNumberOfSkippedItems (LeisureNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(LeisureNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.LeisureNumberOfSkippedItems = result;
                }

                // For column LeisureNumberOfGuessedItems (LeisureNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(LeisureNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.LeisureNumberOfGuessedItems = result;
                }

                // For column SelfCareRawScore (SelfCareRawScoreTextBox)
                if (Int32.TryParse(SelfCareRawScoreTextBox.Text, out result))
                {
                    form.SelfCareRawScore = result;
                }

                // For column SelfCareNumberOfSkippedItems (SelfCareNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(SelfCareNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.SelfCareNumberOfSkippedItems = result;
                }

                // For column SelfCareNumberOfGuessedItems (SelfCareNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(SelfCareNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.SelfCareNumberOfGuessedItems = result;
                }

                // For column SelfDirectionRawScore (SelfDirectionRawScoreTextBox)
                if (Int32.TryParse(SelfDirectionRawScoreTextBox.Text, out result))
                {
                    form.SelfDirectionRawScore = result;
                }

                // For column SelfDirectionNumberOfSkippedItems (SelfDirectionNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(SelfDirectionNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.SelfDirectionNumberOfSkippedItems = result;
                }

                // For column SelfDirectionNumberOfGuessedItems (SelfDirectionNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(SelfDirectionNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.SelfDirectionNumberOfGuessedItems = result;
                }

                // For column SocialRawScore (SocialRawScoreTextBox)
                if (Int32.TryParse(SocialRawScoreTextBox.Text, out result))
                {
                    form.SocialRawScore = result;
                }

                // For column SocialNumberOfSkippedItems (SocialNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(SocialNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.SocialNumberOfSkippedItems = result;
                }

                // For column SocialNumberOfGuessedItems (SocialNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(SocialNumberOfGuessedItemsTextBox.Text, out result))
                {
                    form.SocialNumberOfGuessedItems = result;
                }

                // For column MotorRawScore (WorkMotorRawScoreTextBox)
                if (Int32.TryParse(WorkMotorRawScoreTextBox.Text, out result))
                {
                    // The model's Motor fields are filled from the text boxes whose names start
                    // with WorkMotor.
                    form.MotorRawScore = result;
                }

                // For column MotorNumberOfSkippedItems (WorkMotorNumberOfSkippedItemsTextBox)
                if (Int32.TryParse(WorkMotorNumberOfSkippedItemsTextBox.Text, out result))
                {
                    form.MotorNumberOfSkippedItems = result;
                }

                // For column MotorNumberOfGuessedItems (WorkMotorNumberOfGuessedItemsTextBox)
                if (Int32.TryParse(WorkMotorNumberOfGuessedItemsTextBox.Text, out result))
                {
                    // This is the last domain count. Everything after it comes from radio buttons,
                    // check boxes and the summary section.
                    form.MotorNumberOfGuessedItems = result;
                }


                // For column ConfidenceInterval (ConfidenceInterval90)
                // For column ConfidenceInterval (ConfidenceInterval95)

                if (ConfidenceInterval90.IsChecked == true && ConfidenceInterval90.IsChecked == true)
                {
                    // The 90 button is tested first, so it wins if both are checked. If neither is
                    // checked, ConfidenceInterval keeps the model's default.
                    form.ConfidenceInterval = 90;
                }
                else if (ConfidenceInterval95.IsChecked == true && ConfidenceInterval95.IsChecked == true)
                {
                    form.ConfidenceInterval = 95;
                }

                // For column ComparisonGroup (ComparisonGroupGACMeanRadioButton)
                // For column ComparisonGroup (ComparisonGroupDomainMeansRadioButton)

                if (ComparisonGroupGACMeanRadioButton.IsChecked == true && ComparisonGroupGACMeanRadioButton.IsChecked == true)
                {
                    // The stored comparison group is the radio button's Tag, not a fixed string. A
                    // null Tag makes ToString throw NullReferenceException, and the model comes
                    // back as null.
                    form.ComparisonGroup = ComparisonGroupGACMeanRadioButton.Tag.ToString();
                }
                else if (ComparisonGroupDomainMeansRadioButton.IsChecked == true && ComparisonGroupDomainMeansRadioButton.IsChecked == true)
                {
                    // If neither comparison radio button is checked, ComparisonGroup is left at
                    // the model's default.
                    form.ComparisonGroup = ComparisonGroupDomainMeansRadioButton.Tag.ToString();
                }

                // For column ReasonForReferral (ReasonForReferralTextBox)
                form.ReasonForReferral = DataValidationHelper.StringToNull(ReasonForReferralTextBox.Text);


                // For column Date (SummaryAssessmentDateMonth/day/Year)
                form.SummaryAssessmentDate = new DateTime(Convert.ToInt32(SummaryAssessmentDateYear.Text),
                    SummaryAssessmentDateMonth.SelectedIndex, Convert.ToInt32(SummaryAssessmentDateDays.Text));


                // For column AdditionalSummary (SummaryStmtWPPSI4)
                // For column AdditionalSummary (SummaryStmtWISC5)
                // For column AdditionalSummary (SummaryStmtWAIS4)
                // For column FSIQ (FSIQText)
                if (SummaryStmtWPPSI4.IsChecked == true || SummaryStmtWISC5.IsChecked == true || SummaryStmtWAIS4.IsChecked == true)
                {
                    // Only one test name is stored: the first checked one in the order WPPSI4,
                    // WISC5, WAIS4.
                    if (SummaryStmtWPPSI4.IsChecked == true)
                    {
                        // These literal strings are the values saved to AdditionalSummary. Code
                        // that reads the column back must match them exactly.
                        form.AdditionalSummary = "WPPSI-IV";
                    }
                    else if (SummaryStmtWISC5.IsChecked == true)
                    {
                        form.AdditionalSummary = "WISC-V";
                    }
                    else if (SummaryStmtWAIS4.IsChecked == true)
                    {
                        form.AdditionalSummary = "WAIS-IV";
                    }

                    // FSIQ is read only when a test is selected, and a non-numeric entry leaves it
                    // unset.
                    if (Int32.TryParse(FSIQText.Text, out result))
                    {
                        form.FSIQ = result;
                    }
                }
                else
                {
                    // With no test selected, the string "None" is saved and FSIQ is ignored,
                    // whatever FSIQText contains.
                    form.AdditionalSummary = "None";
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and no dialog appears here. The null return is the
                // signal SaveFormButtonSlim checks.
                ExceptionHelper.LogException(ex.Message);

                // Set model to empty if something is wrong.
                form = null;
            }


            // The model is either fully built or null, never half-filled, because any exception
            // replaces it with null.
            return form;
        }

        /// <summary>
        /// This runs for the Save button and also from the comparison-group handlers, which pass
        /// SaveButton as sender and null args. Required fields are checked first and then
        /// IsSaveFormValid, and only then does the actual save in SaveFormButtonSlim run.
        /// </summary>
        private void SaveFormButton_Click(object sender, RoutedEventArgs e)
        {
            // The wait cursor is restored at the end on every path, because the catch below
            // handles all exceptions instead of letting them escape.
            Cursor origCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                // The flag is cleared before any check, so a caller that reads it afterwards sees
                // false unless SaveFormButtonSlim reaches its successful update.
                Application.Current.Properties["SaveEditFormOK"] = false;

                // A missing "FormCloseClick" key counts as false.
                bool formCloseClick = (Application.Current.Properties["FormCloseClick"] != null && Convert.ToBoolean(Application.Current.Properties["FormCloseClick"]));
                // The type test is an exact match, so a subclass of Button does not count. Calls
                // from the comparison handlers pass SaveButton and therefore count as a Save
                // click. A null sender throws here, and ShowSaveError reports it.
                bool isSaveClicked = sender.GetType() == typeof(Button) && ((Button)sender).Name == "SaveButton";
                // Validate the required fields filled before validating contains..
                bool isRequiredFieldsFilled = RequiredFieldsFilled(true);
                // RequiredFieldsFilled gets true here, while the handlers that only set the Save
                // button's enabled state pass false.
                if (isRequiredFieldsFilled)
                {
                    //Do final check here
                    if (IsSaveFormValid(formCloseClick || isSaveClicked))
                    {
                        // The same sender is passed on so that SaveFormButtonSlim can choose which
                        // message to show.
                        SaveFormButtonSlim(sender);
                    }
                }
                else
                {
                    // If a required field is missing, nothing is saved and SaveEditFormOK stays
                    // false.
                    FormValidationHelper.ShowRequiredValidationErrorMessage();

                }

            }
            catch (Exception ex) { FormValidationHelper.ShowSaveError(ex); }
            // FormCloseClick is cleared after every attempt, whether it succeeded or failed, so
            // the flag affects only the one save that follows it being set.
            Application.Current.Properties["FormCloseClick"] = false;
            // The cursor is restored here and not in a finally block. This works because the catch
            // above handles every exception.
            this.Cursor = origCursor;
        }

        /// <summary>
        /// Performs the save once validation has passed: it builds the model, writes it through the
        /// service, and then either shows a confirmation or quietly consumes the "isgacvalid" flag.
        /// </summary>
        private void SaveFormButtonSlim(object sender)
        {
            Cursor origCursor = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                // Create the model
                AdministrationFormModel form = CreateModelFromView();

                if (form == null)
                {
                    // Throwing on a null model sends this failure to the same ShowSaveError catch
                    // as a service error, and it skips the update and the success flag.
                    Exception ex = new Exception();
                    throw ex;
                }

                AdministrationFormService adminFormService = new AdministrationFormService();
                // A new service instance is made for each save, and the whole model is sent in one
                // update call.
                adminFormService.UpdateAdministrationForm(form);

                // This flag becomes true only after UpdateAdministrationForm returns without
                // throwing.
                Application.Current.Properties["SaveEditFormOK"] = true;

                // The comparison handlers set "isgacvalid" to true before calling save. Here it is
                // reset and the message is skipped. For example, choosing Domain saves silently
                // and clears the flag, and the next Save click shows the message again.
                bool isValidGAC = (Application.Current.Properties["isgacvalid"] != null && Convert.ToBoolean(Application.Current.Properties["isgacvalid"]));
                if (isValidGAC)
                {
                    Application.Current.Properties["isgacvalid"] = false;
                }
                else
                {
                    // A sender that is not exactly a Button falls back to SaveButton's name, so
                    // the helper always gets a control name.
                    string clickSource = sender.GetType() == typeof(Button) ?
                                        ((Button)sender).Name : SaveButton.Name;
                    // The helper gets the name of the clicked control, so the message can differ
                    // for each button.
                    FormValidationHelper.ShowValidateOrSaveMsg(clickSource);
                }
            }
            catch (Exception ex) { FormValidationHelper.ShowSaveError(ex); }
            // This restores the cursor captured on entry. When called from SaveFormButton_Click
            // that cursor is already Wait, and the caller restores the real original afterwards.
            this.Cursor = origCursor;
        }

        /// <summary>
        /// Deletes the current form only after a Yes answer. Any other answer does nothing. The
        /// window is not closed here.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Ask for confirmation
                MessageBoxResult confirmReset = MessageBox.Show("Are you sure you want to delete this form?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (confirmReset == MessageBoxResult.Yes)
                {
                    AdministrationFormService adminFormService = new AdministrationFormService();
                    // The record to delete comes from "AdministrationFormID" in the property bag,
                    // the same key that CreateModelFromView uses.
                    adminFormService.DeleteAdministrationForm(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]));
                    // Listeners are notified only after the service call returns without throwing.
                    OnAdministrationFormUpdatedEvent();
                }
            }
            catch (Exception ex)
            {
                // A failed delete, including a conversion error on the ID, is logged and shown as
                // a warning, and the window stays open.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes the window without saving. Unsaved edits are discarded without any
                // prompt.
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            // Opens help through the shared helper, passing 0.
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// When GAC is checked after loading, this confirms that the assessment age is in range,
        /// compares the choice with the service's default for that age, asks the user if they
        /// differ, and then saves at once.
        /// </summary>
        private void ComparisonGroupGACMeanRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The short-circuit means that while initial is true, AssessDateOK does not run at
                // all, so no range message appears and no radio buttons are moved.
                if (!initial && AssessDateOK(true))
                {
                    ReportService service = new ReportService();
                    // The default is worked out from the ageYear and ageMonth that AssessDateOK
                    // just recomputed.
                    ConstantsHelper.ComparisonGroup comparisonGroupResult = service.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    if (comparisonGroupResult == ConstantsHelper.ComparisonGroup.Domain)
                    {
                        // Yes keeps GAC and No switches to Domain. Any other result leaves both
                        // buttons and the tracking flags unchanged.
                        MessageBoxResult opt = FormValidationHelper.UserChoseGACoverAutopick();
                        if (opt == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            // This records the choice, so that AssessDateOK can later put the
                            // buttons back to it if a date is out of range.
                            isGACChecked = true;
                        }
                        else if (opt == MessageBoxResult.No)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            // This records Domain as the choice AssessDateOK will restore later.
                            isDomChecked = true;
                        }


                    }
                    // These flags are set whether or not a dialog was shown. "isgacvalid" makes
                    // SaveFormButtonSlim skip its confirmation message for this save.
                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                    // SaveButton is passed as sender, so SaveFormButton_Click treats this as a
                    // Save click when it runs IsSaveFormValid.
                    SaveFormButton_Click(SaveButton, null);

                }

            }
            catch (Exception ex)
            {
                // Errors from the range check, the service or the save are shown as a warning, and
                // the radio selection is left as it stands.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);

            }
        }

        /// <summary>
        /// Works like the GAC handler, but the prompt appears only when the service's default for
        /// this age is GAC.
        /// </summary>
        private void ComparisonGroupDomainMeansRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passing false tells AssessDateOK that the Domain button is the caller, which
                // affects whether its range message is suppressed.
                if (!initial && AssessDateOK(false))
                {
                    ReportService service = new ReportService();
                    ConstantsHelper.ComparisonGroup comparisonGroupResult = service.DefaultComparison(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), ageYear, ageMonth);
                    // No dialog appears when the default is already Domain. The save below still
                    // runs.
                    if (comparisonGroupResult == ConstantsHelper.ComparisonGroup.GAC)
                    {
                        // Yes keeps Domain and No goes back to GAC. Any other result leaves the
                        // buttons unchanged.
                        MessageBoxResult opt = FormValidationHelper.UserChoseDomainOverAutopick();
                        if (opt == MessageBoxResult.Yes)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = false;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                            // This records Domain as the choice AssessDateOK will restore later.
                            isDomChecked = true;
                        }
                        else if (opt == MessageBoxResult.No)
                        {
                            ComparisonGroupGACMeanRadioButton.IsChecked = true;
                            ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                            // This records GAC as the choice AssessDateOK will restore later.
                            isGACChecked = true;
                        }
                    }
                    // As in the GAC handler, this marks the next save as coming from a comparison
                    // change, so its message is skipped.
                    Application.Current.Properties["isgacvalid"] = true;
                    Application.Current.Properties["ComparisonSaveEditFormOK"] = true;
                    // This is the same save path as the GAC handler.
                    SaveFormButton_Click(SaveButton, null);

                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);

            }
        }


        /// <summary>
        /// Checks if the unselected comparison selected is OK, if not OK inform the user
        /// and send back to the previous radio button selection.
        /// </summary>
        /// <param name="callerIsGac">If this method is called by GAC</param>
        /// <returns>Returns true if selection is ok. False otherwise.</returns>
        private bool AssessDateOK(bool callerIsGac)
        {
            // result stays false if anything throws. For example, with no day selected,
            // SelectedValue is null and ToString throws, so the warning is shown and false is
            // returned.
            bool result = false;

            try
            {
                // The month is passed as its index, matching RefreshAge. Day and year are read
                // from SelectedValue.
                String assessmentDateMonth = AssessmentDateMonth.SelectedIndex.ToString();
                String assessmentDateDay = AssessmentDateDays.SelectedValue.ToString();
                String assessmentDateYear = AssessmentDateYear.SelectedValue.ToString();

                // This overwrites the shared ageYear and ageMonth, which the calling handler then
                // passes to DefaultComparison.
                result = AgeCalculationHelper.RefreshAge(assessmentDateMonth, assessmentDateYear,
                    assessmentDateDay, out ageYear, out ageMonth, false);
                // Only whole years are checked, with inclusive bounds: an ageYear equal to MAX_AGE
                // passes whatever its months.
                result = result && ageYear >= MIN_AGE && ageYear <= MAX_AGE;

                // On failure the buttons go back to the state held in the tracking flags.
                // isGACChecked is tested first, so it wins if both flags are true.
                if (!result)
                {
                    // Move it back to previous selected radio button
                    if (isGACChecked)
                    {
                        // Selected unselected radio button
                        ComparisonGroupGACMeanRadioButton.IsChecked = true;
                        // GAC is restored as the previous selection.
                        ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                    }
                    else if (isDomChecked)
                    {
                        // Selected unselected radio button
                        ComparisonGroupGACMeanRadioButton.IsChecked = false;
                        // Domain is restored as the previous selection.
                        ComparisonGroupDomainMeansRadioButton.IsChecked = true;
                    }
                    else
                    {
                        //No radio button is selected
                        ComparisonGroupGACMeanRadioButton.IsChecked = false;
                        // With neither flag set, both buttons are cleared.
                        ComparisonGroupDomainMeansRadioButton.IsChecked = false;
                    }

                    // Show it once per the OK clicked once
                    bool showLocal = (Application.Current.Properties["ShowFormInvalidAssessDateMsg"] != null
                                        && Convert.ToBoolean(Application.Current.Properties["ShowFormInvalidAssessDateMsg"]));

                    // The warning appears when the flag has not been set since the last date focus
                    // loss, or when the calling button matches isGACChecked. For example, after
                    // one warning, a later call with callerIsGac false while isGACChecked is true
                    // shows nothing.
                    if (!showLocal || callerIsGac == isGACChecked)
                    {
                        // If the date dropdowns are not filled, just inform if it's not changed by OK button
                        // And throw an exception and go to validation message when OK is clicked
                        ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Warn,
                            "Can't set Comparison Group",
                            "Assessment age is out of range for this form.", MessageBoxButton.OK,
                            MessageBoxImage.Exclamation, null);

                        // Setting the flag suppresses later non-matching warnings until
                        // AssessmentDate_LostFocus sets it back to false.
                        Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown as a warning, and the method then returns false.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Callers go on to the service lookup and the save only when this is true.
            return result;
        }


        /// <summary>
        /// Sets the Score button's enabled state and its text color together, white for enabled and
        /// gray for disabled.
        /// </summary>
        private void SetScoreButton(bool enabled)
        {
            try
            {
                ScoreButton.IsEnabled = enabled;

                // The color follows the enabled flag so the button looks the same as the Save
                // button in each state.
                ScoreButton.Foreground = enabled ? Brushes.White : Brushes.Gray;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Marks the form "ReviewRequired" through the service and disables Score, but only while
        /// Score is enabled. Repeated calls therefore reach the service at most once until
        /// something enables Score again.
        /// </summary>
        private void UpdateScoreButton()
        {
            try
            {
                if (ScoreButton.IsEnabled)
                {
                    AdministrationFormService service = new AdministrationFormService();
                    // The status change is written right away for the current
                    // AdministrationFormID, separate from any later Save.
                    service.UpdateAdministrationFormStatus(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), "ReviewRequired");
                    SetScoreButton(false);
                }
            }
            catch (Exception flt)
            {
                // Errors are passed on through LogAndThrowException instead of being shown here.
                ExceptionHelper.LogAndThrowException(flt);
            }
        }

        #region Dates Event Methods
        /// <summary>
        /// Focusing any date dropdown refreshes which of the three date dropdowns are enabled.
        /// </summary>
        private void AssessmentDate_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                //Only call this method to enable fields as everything else will be called before or after
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Clearing both flags when the date loses focus lets AssessDateOK show its range warning
        /// again on the next comparison change.
        /// </summary>
        private void AssessmentDate_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // "ShowFormInvalidAssessDateDobMsg" is only reset in this handler. It is not read
                // in the code here.
                Application.Current.Properties["ShowFormInvalidAssessDateDobMsg"] = false;
                Application.Current.Properties["ShowFormInvalidAssessDateMsg"] = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogException(ex.Message);
            }
        }

        /// <summary>
        /// Changing the month rebuilds the day list for that month, keeps the chosen day if it
        /// still fits, and then refreshes the age, the Save button and the enabled dropdowns.
        /// </summary>
        private void AssessmentDateMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged can fire while the window is still being built, before
                // AssessmentDateDays exists, and this check skips that case.
                if (AssessmentDateDays != null)
                {
                    // The day index is saved before the list is cleared, because clearing loses
                    // the selection.
                    int selectedDay = AssessmentDateDays.SelectedIndex;
                    // The day list is cleared before the helper fills it for the new month.
                    AssessmentDateDays.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref AssessmentDateDays, AssessmentDateMonth.SelectedIndex);
                    // An index that is not below the new item count falls back to 0. For example,
                    // an old index of 31 against a rebuilt list of 31 items resets to 0.
                    AssessmentDateDays.SelectedIndex = (selectedDay >= AssessmentDateDays.Items.Count) ? 0 : selectedDay;

                    //Enable totals on change of dropdown
                    if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0
                     && AssessmentDateDays.SelectedIndex > 0)
                    {
                        // The age is recomputed only when all three parts are chosen, which avoids
                        // reading SelectedValue from an empty dropdown.
                        RefreshAge();
                    }
                    else if (AssessmentDateMonth.SelectedIndex < 1)
                    {
                        // Only an empty month resets the age text. An empty day or year leaves the
                        // previous text in place.
                        InvalidateAge();
                    }
                    // The Save button's enabled state is re-evaluated after every month change,
                    // using the lighter false mode.
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    SaveButton.Foreground = (SaveButton.IsEnabled == true ? Brushes.White : Brushes.Gray);
                    // After a month change, Days becomes available and Year's enabled state
                    // follows the current day selection.
                    EnableAssessmentDateFields();
                }
            }
            catch (Exception ex)
            {
                // Failures here, including those from RefreshAge, are shown as an "Invalid age"
                // warning.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// The year dropdown can be used only once a day is chosen.
        /// </summary>
        private void AssessmentDateDays_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // This is done before the age refresh, so Year is enabled or disabled even if
                // RefreshAge throws.
                AssessmentDateYear.IsEnabled = (AssessmentDateDays.SelectedIndex > 0);
                //Enable totals on change of dropdown
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0
                     && AssessmentDateDays.SelectedIndex > 0 && !String.IsNullOrEmpty(AssessmentDateDays.SelectionBoxItem.ToString()))
                {
                    // The age refresh also requires the displayed day item to have non-empty text,
                    // as well as all three indexes being past 0.
                    RefreshAge();

                }
                // A day index of 0 or below, as after the list is cleared, invalidates the age and
                // disables Save without consulting RequiredFieldsFilled.
                if (AssessmentDateDays.SelectedIndex > 0)
                {
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                    // The text color follows the enabled state, white or gray.
                    SaveButton.Foreground = (SaveButton.IsEnabled == true ? Brushes.White : Brushes.Gray);
                }
                else
                {
                    InvalidateAge();
                    SaveButton.IsEnabled = false;
                    // Save is grayed out to match its disabled state.
                    SaveButton.Foreground = Brushes.Gray;
                }
                // The enabled state of the date dropdowns is refreshed after every day change.
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Enables the dropdowns in a chain: Days needs a month and Year needs a day. A day index
        /// left over from earlier keeps Year enabled even after the month is cleared.
        /// </summary>
        private void EnableAssessmentDateFields()
        {
            try
            {
                // Days is enabled only once a month past index 0 is chosen.
                AssessmentDateDays.IsEnabled = (AssessmentDateMonth.SelectedIndex > 0);
                // Year is enabled only once a day past index 0 is chosen.
                AssessmentDateYear.IsEnabled = (AssessmentDateDays.SelectedIndex > 0);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Year changes follow the same refresh-or-invalidate rule as month changes, keyed on the
        /// year index.
        /// </summary>
        private void AssessmentDateYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                //Enable totals on change of dropdown
                if (AssessmentDateYear.SelectedIndex > 0 && AssessmentDateMonth.SelectedIndex > 0
                    && AssessmentDateDays.SelectedIndex > 0)
                {
                    // The age is recomputed only when all three parts are chosen.
                    RefreshAge();
                }
                else if (AssessmentDateYear.SelectedIndex < 1)
                {
                    // Only an empty year resets the age text here.
                    InvalidateAge();
                }
                // The Save button's enabled state is re-evaluated after every year change.
                SaveButton.IsEnabled = RequiredFieldsFilled(false);
                SaveButton.Foreground = (SaveButton.IsEnabled == true ? Brushes.White : Brushes.Gray);
                // The enabled state of the date dropdowns is refreshed after the year change.
                EnableAssessmentDateFields();
            }
            catch (Exception ex)
            {
                // Failures are shown as an "Invalid age" warning, like the other date handlers.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Invalid age", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        #endregion
        #region Title Event Handlers

        /// <summary>
        /// Checking on focus loss as well as on typing keeps the red border and the Save state
        /// correct when the user tabs past an empty title.
        /// </summary>
        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {


            // Runs the same title check as TextChanged.
            TitleValidate();
        }

        /// <summary>
        /// TextBox validation for required Title field
        /// </summary>        
        private void TitleTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {


            // Every keystroke re-evaluates the title and the Save button.
            TitleValidate();
        }

        /// <summary>
        /// A blank or whitespace-only title turns the border red and disables Save. Otherwise Save
        /// depends on RequiredFieldsFilled(false). The red border is cleared only by
        /// TitleTextBox_GotFocus, not here.
        /// </summary>
        private void TitleValidate()
        {
            try
            {
                // Trim means a title made only of spaces counts as empty.
                if (string.IsNullOrEmpty(TitleTextBox.Text.Trim()))
                {
                    TitleTextBox.BorderBrush = Brushes.Red;
                    SaveButton.IsEnabled = false;
                }
                else
                {
                    // A non-empty title alone does not enable Save. The other required fields
                    // still decide.
                    SaveButton.IsEnabled = RequiredFieldsFilled(false);
                }
                // The Save text color follows its enabled state.
                SaveButton.Foreground = (SaveButton.IsEnabled == true ? Brushes.White : Brushes.Gray);
            }
            catch (Exception se)
            {
                // Errors are only logged, so typing in the title is never interrupted by a dialog.
                ExceptionHelper.LogException(se.Message + "-inputting text");
            }
        }

        /// <summary>
        /// Focusing the title resets its border to black, which clears the red border left by an
        /// earlier failed check.
        /// </summary>
        private void TitleTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The border turns black here whether or not the title was red before.
                TitleTextBox.BorderBrush = Brushes.Black;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion

    }
}
