/*
 * Builds a page where the user picks up to four administrations of one client, then one
 * report-ready form from each, and asks ReportService to generate a progress report comparing
 * them. The constructor fills each of the four administration pickers with a placeholder plus
 * every administration whose form query returns rows, storing the AdministrationID in each item's
 * Tag. Choosing an administration rebuilds the matching form picker with that administration's
 * forms whose status is ReportCreated, each item's Tag holding the AdministrationFormModel. Submit
 * reads those Tags, requires at least two selections sharing one FormID, and passes four
 * AdministrationFormIDs with zero for empty slots. A separate list handler stores the chosen
 * AdministrationID in application properties and raises AdministrationReportNavigationEvent, and
 * header clicks sort that list's view by the clicked column.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
using Dravitec.Services;
using Dravitec.Models;

namespace Dravitec.Views.Report
{
    /// <summary>
    /// Interaction logic for ProgressReportPage.xaml
    /// </summary>
    public partial class ProgressReportPage : Page
    {
        #region Variables

        /// <summary>
        /// Raised through OnAdministrationReportNavigationEvent after the chosen AdministrationID
        /// is stored in application properties; subscribers receive the original sender and
        /// selection-changed arguments.
        /// </summary>
        public event EventHandler AdministrationReportNavigationEvent;
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();
        /// <summary>
        /// Open administrations followed by closed ones for the client, as loaded in the
        /// constructor; the pickers show only the ones that pass the form query.
        /// </summary>
        private ObservableCollection<AdministrationModel> administrations;
        /// <summary>
        /// Form service created in the constructor and used to test each administration for forms;
        /// the picker handlers create their own instances instead of using this one.
        /// </summary>
        private AdministrationFormService adminFormSvc;

        /// <summary>
        /// Selects which validation message showInputErrMsg shows: MinForm when fewer than two
        /// forms are chosen, SameType when the chosen forms have different FormIDs.
        /// </summary>
        private enum eErrorType
        {
            MinForm,
            SameType
        };
        #endregion

        /// <summary>
        /// Runs every load step inside one try, so a failure in licensing, service calls or picker
        /// filling is logged and shown as a warning, and the page keeps whatever items were added
        /// before the failure.
        /// </summary>
        public ProgressReportPage(int clientId)
        {
            try
            {
                InitializeComponent();

                //-Help Page finding: Create a Constant or Enum for each page in abas and use it to set application properties "HelpIndex"
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.ProgressReport);
                // SetHotKeys logs and rethrows its own errors, which then land in this
                // constructor's catch.
                SetHotKeys();

                bool isRestricted = false;
                bool isStudent = false;

                // When no license is found and the user is flagged as a student, all four
                // administration pickers are disabled, so their form pickers can never be enabled
                // either.
                if (LicenseHelper.HasLicense(out isRestricted, out isStudent, false, false, false, false) == false)
                {
                    if (isStudent == true)
                    {
                        this.AdministrationComboBox1.IsEnabled = false;
                        this.AdministrationComboBox2.IsEnabled = false;
                        this.AdministrationComboBox3.IsEnabled = false;
                        this.AdministrationComboBox4.IsEnabled = false;
                    }
                }

                // Each picker needs its own ComboBoxItem because a WPF element can belong to only
                // one parent ItemsControl; the same holds for the four items built per
                // administration below.
                ComboBoxItem comboBoxItem1 = new ComboBoxItem();
                ComboBoxItem comboBoxItem2 = new ComboBoxItem();
                ComboBoxItem comboBoxItem3 = new ComboBoxItem();
                ComboBoxItem comboBoxItem4 = new ComboBoxItem();

                comboBoxItem1.Content = "[Select One]";
                comboBoxItem2.Content = "[Select One]";
                comboBoxItem3.Content = "[Select One]";
                comboBoxItem4.Content = "[Select One]";

                this.AdministrationComboBox1.Items.Add(comboBoxItem1);
                this.AdministrationComboBox2.Items.Add(comboBoxItem2);
                this.AdministrationComboBox3.Items.Add(comboBoxItem3);
                this.AdministrationComboBox4.Items.Add(comboBoxItem4);
                // Index 0 is always the placeholder, which is why every selection handler treats
                // only an index above zero as a real choice.
                this.AdministrationComboBox1.SelectedIndex = 0;
                this.AdministrationComboBox2.SelectedIndex = 0;
                this.AdministrationComboBox3.SelectedIndex = 0;
                this.AdministrationComboBox4.SelectedIndex = 0;

                this.administrations = new ObservableCollection<AdministrationModel>();
                AdministrationService administrationSvc = new AdministrationService();
                this.adminFormSvc = new AdministrationFormService();

                // Replaces the empty collection created above with the open administrations, then
                // appends the closed ones, so open ones come first in every picker.
                administrations = administrationSvc.GetAdministrations("Open", clientId);
                foreach (AdministrationModel closedAdmin in administrationSvc.GetAdministrations("Closed", clientId))
                {
                    administrations.Add(closedAdmin);
                }

                AdministrationsModel administrationsModel = new AdministrationsModel();
                administrationsModel.OpenAdministrations = new ObservableCollection<AdministrationModel>();
                foreach (AdministrationModel admin in administrations)
                {
                    // Only administrations for which this form query returns at least one row are
                    // listed, both in the bound model and in all four pickers, in the same order.
                    if (this.adminFormSvc.GetAdministrationForms("'ReportCreated')", admin.AdministrationID).Count() > 0)
                    {
                        administrationsModel.OpenAdministrations.Add(admin);

                        ComboBoxItem comboBoxItem5 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem6 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem7 = new ComboBoxItem();
                        ComboBoxItem comboBoxItem8 = new ComboBoxItem();

                        comboBoxItem5.Content = admin.Title;
                        comboBoxItem6.Content = admin.Title;
                        comboBoxItem7.Content = admin.Title;
                        comboBoxItem8.Content = admin.Title;

                        // Tag carries the int AdministrationID; the SelectionChanged handlers
                        // unbox it with an (int) cast to load that administration's forms.
                        comboBoxItem5.Tag = admin.AdministrationID;
                        comboBoxItem6.Tag = admin.AdministrationID;
                        comboBoxItem7.Tag = admin.AdministrationID;
                        comboBoxItem8.Tag = admin.AdministrationID;

                        this.AdministrationComboBox1.Items.Add(comboBoxItem5);
                        this.AdministrationComboBox2.Items.Add(comboBoxItem6);
                        this.AdministrationComboBox3.Items.Add(comboBoxItem7);
                        this.AdministrationComboBox4.Items.Add(comboBoxItem8);
                    }
                }

                // The page's data bindings resolve against this model; its OpenAdministrations
                // holds the filtered administrations, closed ones included.
                this.DataContext = administrationsModel;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, 
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred", 
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }

        }        

        #region Methods

        /// <summary>
        /// Registers three keyboard shortcuts as page command bindings: F1 and Alt+H both run
        /// AppHelp_Click, and Alt+S runs SubmitButton_Click, so the shortcut goes through the same
        /// validation as the button. Errors are logged and rethrown to the caller.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand HelpF1Command = new RoutedCommand();
                HelpF1Command.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(HelpF1Command, AppHelp_Click));

                RoutedCommand HelpCommand = new RoutedCommand();
                HelpCommand.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(HelpCommand, AppHelp_Click));

                RoutedCommand SubmitButtonCommand = new RoutedCommand();
                SubmitButtonCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(SubmitButtonCommand, SubmitButton_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Forwards a selection change to AdministrationReportNavigationEvent subscribers; the null
        /// check skips raising when nobody has subscribed. Errors are logged and rethrown to the
        /// calling handler, whose catch shows them.
        /// </summary>
        void OnAdministrationReportNavigationEvent(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (AdministrationReportNavigationEvent != null)
                {
                    AdministrationReportNavigationEvent(sender, e);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Rebuilds FormComboBox1 from the forms of the chosen administration; going back to the
        /// placeholder empties and disables it so Submit sees no selection for this slot.
        /// </summary>
        private void AdministrationComboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // Index above zero excludes both the placeholder at 0 and -1 when nothing is
                // selected.
                if (this.AdministrationComboBox1.SelectedIndex > 0)
                {
                    // Clearing first drops any form chosen for a previous administration, so a
                    // stale form can't be submitted alongside the new administration.
                    this.FormComboBox1.Items.Clear();
                    this.FormComboBox1.IsEnabled = true;

                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = "[Select One]";
                    this.FormComboBox1.Items.Add(comboBoxItem);
                    // Starting on the placeholder puts this slot at index 0, which Submit treats
                    // as nothing chosen until the user picks a form.
                    this.FormComboBox1.SelectedIndex = 0;

                    ComboBoxItem selectedAdministration = (ComboBoxItem)this.AdministrationComboBox1.SelectedItem;

                    AdministrationFormService administrationFormSvc = new AdministrationFormService();

                    // Tag holds the AdministrationID stored by the constructor; the placeholder
                    // never reaches here because its index is 0.
                    ObservableCollection<AdministrationFormModel> TempAdministrationForms = administrationFormSvc.GetAdministrationFormsWithoutStatus((int)selectedAdministration.Tag);

                    foreach (AdministrationFormModel af in TempAdministrationForms)
                    {
                        ComboBoxItem newComboBoxItem = new ComboBoxItem();
                        newComboBoxItem.Content = af.Title;
                        // Tag carries the whole form model so Submit can read both
                        // AdministrationFormID and FormID from the selected item.
                        newComboBoxItem.Tag = af;

                        if (af.Status != "ReportCreated")
                        {
                            newComboBoxItem.Background = Brushes.Silver;
                            newComboBoxItem.Foreground = Brushes.White;
                            newComboBoxItem.BorderThickness = new Thickness(.5);
                            newComboBoxItem.BorderBrush = Brushes.Gray;
                            newComboBoxItem.IsEnabled = false;
                        }
                        else
                        {
                            // Only forms whose status is exactly ReportCreated become items in
                            // this picker.
                            this.FormComboBox1.Items.Add(newComboBoxItem);
                        }
                    }
                }
                else
                {
                    // Clearing leaves SelectedIndex at -1, which Submit's greater-than-zero test
                    // also treats as no selection.
                    this.FormComboBox1.Items.Clear();
                    this.FormComboBox1.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same rebuild as the first slot, applied to AdministrationComboBox2 and FormComboBox2.
        /// </summary>
        private void AdministrationComboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                if (this.AdministrationComboBox2.SelectedIndex > 0)
                {
                    this.FormComboBox2.Items.Clear();
                    this.FormComboBox2.IsEnabled = true;

                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = "[Select One]";
                    this.FormComboBox2.Items.Add(comboBoxItem);
                    this.FormComboBox2.SelectedIndex = 0;

                    ComboBoxItem selectedAdministration = (ComboBoxItem)this.AdministrationComboBox2.SelectedItem;

                    AdministrationFormService administrationFormSvc = new AdministrationFormService();

                    ObservableCollection<AdministrationFormModel> TempAdministrationForms = administrationFormSvc.GetAdministrationFormsWithoutStatus((int)selectedAdministration.Tag);

                    foreach (AdministrationFormModel af in TempAdministrationForms)
                    {
                        ComboBoxItem newComboBoxItem = new ComboBoxItem();
                        newComboBoxItem.Content = af.Title;
                        newComboBoxItem.Tag = af;

                        if (af.Status != "ReportCreated")
                        {
                            newComboBoxItem.Background = Brushes.Silver;
                            newComboBoxItem.Foreground = Brushes.White;
                            newComboBoxItem.BorderThickness = new Thickness(.5);
                            newComboBoxItem.BorderBrush = Brushes.Gray;
                            newComboBoxItem.IsEnabled = false;
                        }
                        else
                        {
                            this.FormComboBox2.Items.Add(newComboBoxItem);
                        }
                    }
                }
                else
                {
                    this.FormComboBox2.Items.Clear();
                    this.FormComboBox2.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same rebuild as the first slot, applied to AdministrationComboBox3 and FormComboBox3.
        /// </summary>
        private void AdministrationComboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.AdministrationComboBox3.SelectedIndex > 0)
                {
                    this.FormComboBox3.Items.Clear();
                    this.FormComboBox3.IsEnabled = true;

                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = "[Select One]";
                    this.FormComboBox3.Items.Add(comboBoxItem);
                    this.FormComboBox3.SelectedIndex = 0;

                    ComboBoxItem selectedAdministration = (ComboBoxItem)this.AdministrationComboBox3.SelectedItem;

                    AdministrationFormService administrationFormSvc = new AdministrationFormService();

                    ObservableCollection<AdministrationFormModel> TempAdministrationForms = administrationFormSvc.GetAdministrationFormsWithoutStatus((int)selectedAdministration.Tag);

                    foreach (AdministrationFormModel af in TempAdministrationForms)
                    {
                        ComboBoxItem newComboBoxItem = new ComboBoxItem();
                        newComboBoxItem.Content = af.Title;
                        newComboBoxItem.Tag = af;

                        if (af.Status != "ReportCreated")
                        {
                            newComboBoxItem.Background = Brushes.Silver;
                            newComboBoxItem.Foreground = Brushes.White;
                            newComboBoxItem.BorderThickness = new Thickness(.5);
                            newComboBoxItem.BorderBrush = Brushes.Gray;
                            newComboBoxItem.IsEnabled = false;
                        }
                        else
                        {
                            this.FormComboBox3.Items.Add(newComboBoxItem);
                        }
                    }
                }
                else
                {
                    this.FormComboBox3.Items.Clear();
                    this.FormComboBox3.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same rebuild as the first slot, applied to AdministrationComboBox4 and FormComboBox4,
        /// the last of the four slots Submit reads.
        /// </summary>
        private void AdministrationComboBox4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                if (this.AdministrationComboBox4.SelectedIndex > 0)
                {
                    this.FormComboBox4.Items.Clear();
                    this.FormComboBox4.IsEnabled = true;

                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = "[Select One]";
                    this.FormComboBox4.Items.Add(comboBoxItem);
                    this.FormComboBox4.SelectedIndex = 0;

                    ComboBoxItem selectedAdministration = (ComboBoxItem)this.AdministrationComboBox4.SelectedItem;

                    AdministrationFormService administrationFormSvc = new AdministrationFormService();

                    ObservableCollection<AdministrationFormModel> TempAdministrationForms = administrationFormSvc.GetAdministrationFormsWithoutStatus((int)selectedAdministration.Tag);

                    foreach (AdministrationFormModel af in TempAdministrationForms)
                    {
                        ComboBoxItem newComboBoxItem = new ComboBoxItem();
                        newComboBoxItem.Content = af.Title;
                        newComboBoxItem.Tag = af;

                        if (af.Status != "ReportCreated")
                        {
                            newComboBoxItem.Background = Brushes.Silver;
                            newComboBoxItem.Foreground = Brushes.White;
                            newComboBoxItem.BorderThickness = new Thickness(.5);
                            newComboBoxItem.BorderBrush = Brushes.Gray;
                            newComboBoxItem.IsEnabled = false;
                        }
                        else
                        {
                            this.FormComboBox4.Items.Add(newComboBoxItem);
                        }
                    }
                }
                else
                {
                    this.FormComboBox4.Items.Clear();
                    this.FormComboBox4.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void FormComboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                int comboBox1SelectedItem = this.FormComboBox1.SelectedIndex;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void FormComboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                int comboBox2SelectedItem = this.FormComboBox2.SelectedIndex;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void FormComboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                int comboBox3SelectedItem = this.FormComboBox3.SelectedIndex;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Collects the chosen forms from the four form pickers and generates one progress report
        /// from them, after checking that at least two were chosen and that all share the first
        /// chosen FormID.
        /// </summary>
        private void SubmitButton_Click(object sender, RoutedEventArgs e)
        {
            // Kept so the cursor can be put back after the wait cursor set during report
            // generation.
            Cursor currentCursor = this.Cursor;
            try
            {
                bool isLimited = false;
                bool isStudent = false;

                if (LicenseHelper.HasLicenseForReport(out isLimited, out isStudent) == false)
                {
                    return;
                }
                else
                {
                    if (isStudent == false)
                    {
                        return;
                    }
                }

                ReportService reportSvc = new ReportService();
                AdministrationFormModel administrationForm1 = new AdministrationFormModel();
                AdministrationFormModel administrationForm2 = new AdministrationFormModel();
                AdministrationFormModel administrationForm3 = new AdministrationFormModel();
                AdministrationFormModel administrationForm4 = new AdministrationFormModel();

                // Zero marks an empty slot; GenerateProgressReport always gets all four ids, with
                // zero for slots left on the placeholder.
                int adminForm1 = 0;
                int adminForm2 = 0;
                int adminForm3 = 0;
                int adminForm4 = 0;

                // FormID of the first selected form in picker order; every later selection must
                // match it.
                string formId = "";
                bool isValid = true;
                int formCount = 0;

                // Example: slot 1 holds a form with FormID A and slot 3 one with FormID A, slots 2
                // and 4 unset; formCount becomes 2, isValid stays true, and the report gets (id1,
                // 0, id3, 0).
                if (this.FormComboBox1.SelectedIndex > 0)
                {
                    administrationForm1 = (AdministrationFormModel)((ComboBoxItem)this.FormComboBox1.SelectedItem).Tag;
                    adminForm1 = administrationForm1.AdministrationFormID;
                    if (formId == string.Empty) { formId = administrationForm1.FormID; }
                    formCount++;
                }
                // Once a mismatch is found the remaining slots are skipped, so formCount stops
                // rising; the mismatched form itself is still counted.
                if (this.FormComboBox2.SelectedIndex > 0)
                {
                    if (isValid)
                    {
                        administrationForm2 = (AdministrationFormModel)((ComboBoxItem)this.FormComboBox2.SelectedItem).Tag;
                        adminForm2 = administrationForm2.AdministrationFormID;
                        // When slot 1 was left empty, the first selected later form sets formId
                        // here, so its own comparison two lines down always passes.
                        if (formId == string.Empty) { formId = administrationForm2.FormID; }
                        formCount++;
                        // Example: slot 1 has FormID A and slot 2 FormID B; isValid turns false
                        // here, slots 3 and 4 are skipped, formCount is 2, and the SameType
                        // message is shown instead of a report.
                        if (formId != administrationForm2.FormID) { isValid = false; }
                    }
                }
                if (this.FormComboBox3.SelectedIndex > 0)
                {
                    if (isValid)
                    {
                        administrationForm3 = (AdministrationFormModel)((ComboBoxItem)this.FormComboBox3.SelectedItem).Tag;
                        adminForm3 = administrationForm3.AdministrationFormID;
                        if (formId == string.Empty) { formId = administrationForm3.FormID; }
                        formCount++;
                        if (formId != administrationForm3.FormID) { isValid = false; }
                    }
                }
                if (this.FormComboBox4.SelectedIndex > 0)
                {
                    if (isValid)
                    {
                        administrationForm4 = (AdministrationFormModel)((ComboBoxItem)this.FormComboBox4.SelectedItem).Tag;
                        adminForm4 = administrationForm4.AdministrationFormID;
                        if (formId == string.Empty) { formId = administrationForm4.FormID; }
                        formCount++;
                        if (formId != administrationForm4.FormID) { isValid = false; }
                    }
                }

                // The count check comes first, so a single selection reports MinForm even though
                // nothing could mismatch; a mismatch among two or more forms reports SameType.
                if (formCount >= 2)
                {
                    if (isValid)
                    {
                        // The wait cursor shows only while the report is generated; it is restored
                        // after the try, also when generation throws.
                        this.Cursor = Cursors.Wait;
                        reportSvc.GenerateProgressReport(adminForm1, adminForm2, adminForm3, adminForm4);
                    }
                    else
                    {
                        showInputErrMsg(eErrorType.SameType);
                    }
                }
                else
                {
                    showInputErrMsg(eErrorType.MinForm);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Report,
                    "Error creating report",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            // Runs after the catch, so the cursor is restored whether generation succeeded or
            // failed; the early returns above exit before the cursor is changed, so nothing needs
            // restoring on those paths.
            this.Cursor = currentCursor;
        }

        /// <summary>
        /// Shows one modal message for the given validation error; the caller then returns without
        /// generating a report.
        /// </summary>
        private void showInputErrMsg(eErrorType errorType)
        {
            if (errorType == eErrorType.MinForm)
            {
                MessageBox.Show("You must select at least two forms.", "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else if (errorType == eErrorType.SameType)
            {
                MessageBox.Show("All forms must be the same type.", "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Handles selection in the administration list: stores the selected AdministrationID in
        /// application properties and then raises the navigation event. The finally restores the
        /// cursor on every exit path, including the early returns.
        /// </summary>
        private void AdministrationComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Cursor currentCursor = this.Cursor;
            try
            {

                this.Cursor = Cursors.Wait;

                bool isLimited = false;
                bool isStudent = false;

                if (LicenseHelper.HasLicenseForReport(out isLimited, out isStudent) == false)
                {
                    return;
                }
                else
                {
                    if (isStudent == false)
                    {
                        return;
                    }
                }

                // A cleared selection yields null, in which case nothing is stored and no event is
                // raised.
                AdministrationModel administration = (AdministrationModel)(sender as ListView).SelectedItem;
                if (administration != null)
                {
                    // Written before the event is raised, since subscribers receive only sender
                    // and arguments and read the id from application properties.
                    Application.Current.Properties["AdministrationID"] = administration.AdministrationID;
                    OnAdministrationReportNavigationEvent(sender, e);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Invalid,
                    msg: "Unable to open administration");
            }
            finally
            {
                this.Cursor = currentCursor;
            }
        }

        /// <summary>
        /// The header last used for sorting and its direction; together they decide whether the
        /// next click toggles the direction or restarts at ascending.
        /// </summary>
        private GridViewColumnHeader _lastAdministrationComboHeaderClicked = null;
        private ListSortDirection _lastAdministrationComboDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Sorts the administration list by the column whose header was clicked. Example: a first
        /// click on a column sorts ascending, a second click on it sorts descending, a third
        /// ascending again; clicking another column starts it ascending and removes the arrow from
        /// the old one.
        /// </summary>
        private void AdministrationComboBoxHeader_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                GridViewColumnHeader currentAdministrationComboHeaderClicked = e.OriginalSource as GridViewColumnHeader;
                // Padding headers fill the space past the last column and have no column of their
                // own, so clicks on them are ignored.
                if (currentAdministrationComboHeaderClicked != null && currentAdministrationComboHeaderClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;
                    if (currentAdministrationComboHeaderClicked != _lastAdministrationComboHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastAdministrationComboDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    // The sort key is the property path of the column's DisplayMemberBinding; a
                    // column without a plain Binding throws here and the error is shown through
                    // the catch.
                    string sortBy = ((Binding)currentAdministrationComboHeaderClicked.Column.DisplayMemberBinding).Path.Path;

                    // Sorting the default view of the ItemsSource leaves the underlying collection
                    // unchanged and affects every control showing that same default view.
                    Sort(sortBy, direction, AdministrationComboBox.ItemsSource);

                    if (direction == ListSortDirection.Ascending)
                    {
                        currentAdministrationComboHeaderClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    }
                    else
                    {
                        currentAdministrationComboHeaderClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                    }

                    // Remove arrow from previously sorted header
                    if (_lastAdministrationComboHeaderClicked != null && _lastAdministrationComboHeaderClicked != currentAdministrationComboHeaderClicked)
                    {
                        // Only the previous header loses its arrow; the current one keeps the
                        // template just set above.
                        _lastAdministrationComboHeaderClicked.Column.HeaderTemplate = null;
                    }


                    _lastAdministrationComboHeaderClicked = currentAdministrationComboHeaderClicked;
                    _lastAdministrationComboDirection = direction;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(
                    ex, 
                    ExceptionHelper.ExceptionClass.Invalid,
                    msg: "Unable to navigate to administration");
            }
        }

        /// <summary>
        /// Applies a single sort to the default collection view of source: earlier sort
        /// descriptions are cleared so only the newest column orders the items, then Refresh
        /// reorders the view at once.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction, System.Collections.IEnumerable source)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(source);

            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }

        /// <summary>
        /// Shared target of the F1 and Alt+H bindings from SetHotKeys; showing the help itself is
        /// left to ConstantsHelper.
        /// </summary>
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked();
        }
        #endregion
    }
}
