/*
 * Drives a WPF page for one administration: its title, description, start date, the client's age
 * at that start, and two lists of its forms split by status. The constructor loads the
 * administration and its client through service classes, stores the administration ID in
 * Application.Current.Properties, then calls RefreshScreen, which reads that ID back to fill both
 * lists and set the DataContext. Edit, Save and Cancel switch the detail area between editable and
 * display modes, with Cancel restoring the text captured by Edit. Form windows open modally and
 * the lists reload after each one closes, while delete, complete and uncomplete report outward
 * through AdministrationDeletedEvent. Header clicks sort each list separately, each list keeping
 * its own last header and direction.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Navigation;
using System.Windows.Controls;

using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

#endregion

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for AdministrationPage.xaml
    /// </summary>
    public partial class AdministrationPage : Page
    {
        #region Private Members

        /// <summary>
        /// Entity name passed, together with a control name ("Title" or "Description"), to
        /// DataValidationHelper.IsStringLengthValid in the two PreviewTextInput handlers.
        /// </summary>
        private const string ENTNAME = "Administration";

        /// <summary>
        /// The constructor replaces this instance with the loaded administration. Save writes the
        /// edited title and description into it before handing it to UpdateAdministration, and
        /// Delete takes its AdministrationID.
        /// </summary>
        private AdministrationModel admin = new AdministrationModel();
        /// <summary>
        /// Copy of the constructor argument. Complete and Uncomplete pass it to
        /// UpdateAdministrationStatus.
        /// </summary>
        private Int32 adminId;
        /// <summary>
        /// Starts as the loaded Status. The constructor compares it with "Closed" to choose the
        /// buttons, Complete and Uncomplete overwrite it with "Closed" or "Open", and the list
        /// selection handler opens forms with their completed flag true only when it equals
        /// "Closed".
        /// </summary>
        private String status;

        /// <summary>
        /// Title and description as they were when Edit was clicked. Cancel copies them back into
        /// the text boxes and then sets both to null.
        /// </summary>
        private String currTitle;
        private String currDesc;

        #endregion

        #region Events

        /// <summary>
        /// Raised after a delete, a complete and an uncomplete, and its handler list is also
        /// attached to the report page's navigation event. Every raise passes this page and
        /// EventArgs.Empty, so a subscriber cannot tell the cases apart from the arguments.
        /// </summary>
        public event EventHandler AdministrationDeletedEvent;

        #endregion

        #region Constructors

        public AdministrationPage(Int32 AdministrationID)
        {
            // Saved so the cursor can be reset after the try/catch. It is reset both when the body
            // finishes and when its exception is caught and shown.
            Cursor dfltCursor = this.Cursor;

            try
            {
                this.Cursor = Cursors.Wait;
                InitializeComponent();

                // Stores the EditAdmin help enum value under "HelpIndex" in the application-wide
                // property bag.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditAdmin);

                // if license is not active then display the screen based on Report Functionality
                Boolean licenseExpired = false;
                // Shows the report tab only when HasLicense returns true and hasReportAccess comes
                // back true. In both other cases the tab is collapsed and AdministrationHomeBack
                // gets width 610 instead of 525.
                Boolean hasReportAccess = false;
                if(LicenseHelper.HasLicense(out licenseExpired, out hasReportAccess))
                {
                    // if no report access, then do not display the Report tab
                    if (hasReportAccess == false)
                    {
                        this.AdministrationReportTabBack.Visibility = Visibility.Collapsed;
                        this.AdministrationHomeBack.Width = 610;
                    }
                    else
                    {
                        this.AdministrationReportTabBack.Visibility = Visibility.Visible;
                        this.AdministrationHomeBack.Width = 525;
                    }
                }
                else
                {
                    this.AdministrationReportTabBack.Visibility = Visibility.Collapsed;
                    this.AdministrationHomeBack.Width = 610;
                }

                // The loaded model's Status, Title, Description, DateCreated and ClientID feed
                // everything below.
                AdministrationService adminService = new AdministrationService();
                admin = adminService.GetAdministration(AdministrationID);
                adminId = AdministrationID;
                status = admin.Status;
                // A closed administration hides Add Form, Complete and Delete, shows Uncomplete,
                // disables EditTextBlock and sets the EditAdministration foreground to white. For
                // any other status this code leaves those controls as they are.
                if(status == "Closed")
                {
                    this.AddFormButton.Visibility = System.Windows.Visibility.Collapsed;
                    this.CompleteAdministrationButton.Visibility = System.Windows.Visibility.Collapsed;
                    this.DeleteAdministrationButton.Visibility = System.Windows.Visibility.Collapsed;
                    this.UncompleteAdministrationButton.Visibility = System.Windows.Visibility.Visible;
                    this.EditTextBlock.IsEnabled = false;
                    this.EditAdministration.Foreground = Brushes.White;
                }

                ClientService clientService = new ClientService();
                ClientModel client = clientService.GetClient(admin.ClientID);
                // These three out variables are filled twice: first with today's age, then
                // overwritten with the age at DateCreated.
                Int32 yearsAtAdminStart = 0;
                Int32 monthsAtAdminStart = 0;
                Int32 daysAtAdminStart = 0;
                String administrationClientAgeString = String.Empty;

                // get current age for client
                AgeCalculationHelper.CalculateClientAge(DateTime.Today, Convert.ToDateTime(client.DateOfBirth), out yearsAtAdminStart, out monthsAtAdminStart, out daysAtAdminStart, false);
                // Only years and months reach GetAgeText, so the days value does not change the
                // text.
                administrationClientAgeString = AgeCalculationHelper.GetAgeText(yearsAtAdminStart, monthsAtAdminStart);
                // Today's age text goes to the "ClientAgeText" application property. The second
                // calculation below does not touch it.
                Application.Current.Properties["ClientAgeText"] = administrationClientAgeString;

                // get age for client at administration start
                AgeCalculationHelper.CalculateClientAge(Convert.ToDateTime(admin.DateCreated), Convert.ToDateTime(client.DateOfBirth), out yearsAtAdminStart, out monthsAtAdminStart, out daysAtAdminStart, false);
                // Age at the administration's DateCreated, shown in
                // AgeAtAdministrationStartDateTextBox instead of today's age.
                administrationClientAgeString = AgeCalculationHelper.GetAgeText(yearsAtAdminStart, monthsAtAdminStart);

                // Display Administration Information
                this.TitleTextBox.Text = admin.Title;
                this.DescriptionTextBox.Text = admin.Description;
                // DateCreated is formatted through DateControlHelper rather than shown raw.
                this.StartDateTextBox.Text = DateControlHelper.getDateDisplayFormat(admin.DateCreated);
                this.AgeAtAdministrationStartDateTextBox.Text = administrationClientAgeString;

                // Must be set before RefreshScreen, which reads the ID from this property rather
                // than from adminId. The report link reads it from here too.
                Application.Current.Properties["AdministrationID"] = AdministrationID;
                RefreshScreen();

                #region Hot Keys

                // Bound once per page instance, after InitializeComponent has created the controls
                // that the handlers touch.
                SetHotKeys();

                #endregion

            }
            catch (Exception ex)
            {
                // Any failure in the loading steps above ends up here and shows one generic
                // warning. Controls filled before the failure keep their values.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, 
                                       "Error Occurred", 
                                       "Inputs invalid, please check and retry.", 
                                        MessageBoxButton.OK, 
                                        MessageBoxImage.Warning);
            }

            this.Cursor = dfltCursor;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Binds eight Alt+letter shortcuts to this page's click handlers: F forms link, R report
        /// link, E edit, S save, C cancel, A add form, P complete, D delete. Each RoutedCommand is
        /// new and bound only in this page's CommandBindings, so the gestures take effect while
        /// keyboard focus is inside the page.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand nagivateFormsCommand = new RoutedCommand();
                nagivateFormsCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Alt));
                // The handlers take RoutedEventArgs, and ExecutedRoutedEventArgs derives from it,
                // so these method groups convert to ExecutedRoutedEventHandler.
                this.CommandBindings.Add(new CommandBinding(nagivateFormsCommand, AdministrationFormsHyperlink_Click));

                RoutedCommand navigateReportCommand = new RoutedCommand();
                navigateReportCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(navigateReportCommand, AdministrationReportHyperlink_Click));

                RoutedCommand editAdminCommand = new RoutedCommand();
                editAdminCommand.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(editAdminCommand, EditAdministration_Click));

                RoutedCommand saveAdminCommand = new RoutedCommand();
                saveAdminCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(saveAdminCommand, SaveAdministrationButton_Click));

                RoutedCommand cancelAdminCommand = new RoutedCommand();
                cancelAdminCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cancelAdminCommand, CancelButton_Click));

                RoutedCommand addFormCommand = new RoutedCommand();
                addFormCommand.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(addFormCommand, AddFormButton_Click));

                RoutedCommand completeAdminCommand = new RoutedCommand();
                completeAdminCommand.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(completeAdminCommand, CompleteAdministrationButton_Click));

                RoutedCommand deleteAdminCommand = new RoutedCommand();
                deleteAdminCommand.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(deleteAdminCommand, DeleteAdministrationButton_Click));

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Reloads both form lists through RefreshScreen when a form-updated notification arrives.
        /// </summary>
        private void ChildFrame_AdministrationFormUpdatedEvent(object sender, EventArgs e)
        {
            try
            {
                RefreshScreen();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// With no handler attached this does nothing. Otherwise every attached handler runs with
        /// this page as sender.
        /// </summary>
        protected void OnAdministrationDeletedEvent()
        {
            try
            {
                if (AdministrationDeletedEvent != null)
                {
                    AdministrationDeletedEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Returns the detail area to display mode, the reverse of EditAdministration_Click. The
        /// title is disabled and borderless, the description is read-only on a grey background, and
        /// start date, age and the edit link are shown. The validation label, Save, Cancel and the
        /// button panel are set to Hidden rather than Collapsed, which keeps their layout space, so
        /// the page does not shift between the two modes.
        /// </summary>
        private void ReadOnlyView()
        {
            try
            {
                this.TitleTextBox.IsEnabled = false;
                this.TitleTextBox.BorderThickness = new Thickness(0);

                BrushConverter converter = new BrushConverter();

                this.DescriptionTextBox.IsReadOnly = true;
                this.DescriptionTextBox.Foreground = Brushes.Gray;
                // BrushConverter parses the ARGB hex string. The cast is needed because
                // ConvertFrom returns object.
                this.DescriptionTextBox.Background = (Brush)converter.ConvertFrom("#FFEEEEEE");
                this.DescriptionTextBox.BorderThickness = new Thickness(0);

                this.StartDateTextBlock.Visibility = System.Windows.Visibility.Visible;
                this.StartDateTextBox.Visibility = System.Windows.Visibility.Visible;
                this.AgeAtAdministrationStartDateTextBox.Visibility = Visibility.Visible;
                this.AgeAtStartDateTextBlock.Visibility = System.Windows.Visibility.Visible;
                this.EditTextBlock.Visibility = System.Windows.Visibility.Visible;

                this.TitleValidationLabel.Visibility = System.Windows.Visibility.Hidden;
                this.SaveAdministrationButton.Visibility = System.Windows.Visibility.Hidden;
                this.CancelButton.Visibility = System.Windows.Visibility.Hidden;
                this.AdministrationDetailButtonsStackPanel.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the model behind the page. It makes two queries, one per status group, for the
        /// stored administration ID, fills in short names, and assigns the new model as DataContext
        /// so bindings see both lists. It runs from the constructor, after every form dialog and on
        /// the form-updated notification.
        /// </summary>
        private void RefreshScreen()
        {
            try
            {
                AdministrationFormsModel forms = new AdministrationFormsModel();
                AdministrationFormService AFService = new AdministrationFormService();

                // Each filter is text naming status values joined by "OR Status =".
                // GetAdministrationForms receives it as text together with the administration ID.
                string openStates = "'Initialted' OR Status = 'Scheduled' OR Status = 'InProgress' OR Status = 'ReviewRequired' OR Status = 'ReadyToScore' OR Status = 'CannotScore' OR Status = 'Invalidated' OR Status = 'Uncomplete') ";
                string closedStates = "'Sent' OR Status = 'Complete' OR Status = 'ReportCreated') ";
                // Convert.ToInt32 turns a missing entry (null) into 0, so the constructor must
                // store the ID first.
                int admInd = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);

                forms.OpenAdministrationForms = AFService.GetAdministrationForms(openStates, admInd);
                foreach(AdministrationFormModel form in forms.OpenAdministrationForms)
                {
                    // Short names are set here, not by the service. Names outside
                    // getShortFormName's mapping get null.
                    form.ShortFormName = this.getShortFormName(form.FormName);
                }
                forms.ClosedAdministrationForms = AFService.GetAdministrationForms(closedStates, admInd);
                foreach (AdministrationFormModel form in forms.ClosedAdministrationForms)
                {
                    form.ShortFormName = this.getShortFormName(form.FormName);
                }

                // A new model object on every call, so bound views get fresh collections rather
                // than edited ones.
                this.DataContext = forms;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Maps six full form names to shorter labels; for example, "Teacher/Daycare Provider (Ages
        /// 2-5)" becomes "Teacher (2-5)". Matching is exact and case-sensitive. Any other name,
        /// including null, leaves shortName null, because a C# switch on a null string matches no
        /// case.
        /// </summary>
        private String getShortFormName(String formName)
        {
            String shortName = null;
            try
            {
                switch (formName)
                {
                    case "Adult-Other (Ages 16-89)":
                        shortName = "Adult-Other (16-89)";
                        break;
                    case "Adult-Self (Ages 16-89)":
                        shortName = "Adult-Self (16-89)";
                        break;
                    case "Parent (Ages 5-21)":
                        shortName = "Parent (5-21)";
                        break;
                    case "Parent/Primary Caregiver (Ages 0-5)":
                        shortName = "Parents (0-5)";
                        break;
                    case "Teacher (Ages 5-21)":
                        shortName = "Teacher (5-21)";
                        break;
                    case "Teacher/Daycare Provider (Ages 2-5)":
                        shortName = "Teacher (2-5)";
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return shortName;
        }

        #endregion

        #region Event Handlers

        private void AdministrationFormsHyperlink_Click(object sender, RoutedEventArgs e)
        {
        }

        #region DeleteAdministrationButton_Click

        /// <summary>
        /// Deletes only after the user answers Yes. The ID comes from the loaded model admin, and
        /// the event is raised only after DeleteAdministration returns. A failure in the service or
        /// in an event handler shows "Unable to delete administration."
        /// </summary>
        private void DeleteAdministrationButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult msgboxResult = MessageBox.Show("Are you sure you want to delete this administration?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (msgboxResult == MessageBoxResult.Yes)
                {
                    AdministrationService adminService = new AdministrationService();
                    adminService.DeleteAdministration(admin.AdministrationID);
                    OnAdministrationDeletedEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to delete administration.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        #endregion

        /// <summary>
        /// Marks the administration "Closed" through AdministrationFormService, then raises
        /// AdministrationDeletedEvent. The page's own buttons are not changed here. The status
        /// field is assigned before the call, so it reads "Closed" even if the update throws.
        /// </summary>
        private void CompleteAdministrationButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AdministrationFormService adminFormService = new AdministrationFormService();
                status = "Closed";
                adminFormService.UpdateAdministrationStatus(this.adminId, this.status);
                this.OnAdministrationDeletedEvent();
            }
            catch(Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to complete administration",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Reverse of Complete: writes "Open" through the same service call and raises the same
        /// event. As there, the field changes before the call and keeps "Open" even if the call
        /// fails.
        /// </summary>
        private void UncompleteAdministrationButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AdministrationFormService adminFormService = new AdministrationFormService();
                status = "Open";
                adminFormService.UpdateAdministrationStatus(this.adminId, this.status);
                this.OnAdministrationDeletedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to uncomplete administration",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        #region AddFormButton_Click

        /// <summary>
        /// Sequence: reset the saved flag, show the add dialog modally, check the flag, open the
        /// matching edit window for the newly created form, then reload the lists.
        /// </summary>
        private void AddFormButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reset before the dialog so that a true left over from an earlier add is not read
                // as a save in this one.
                Application.Current.Properties["SavedNewForm"] = false;                
                Form.AddNewFormWindow addNewFormWin = new Form.AddNewFormWindow();
                string windowName = "MainWindow";
                addNewFormWin.Owner = (MainWindow)Application.Current.Properties[windowName];
                // ShowDialog blocks until the dialog closes, so the flag read below reflects only
                // this dialog.
                addNewFormWin.ShowDialog();
                Application.Current.Properties["AdministrationFormInserted"] = false;

                Boolean savedNewForm = Convert.ToBoolean(Application.Current.Properties["SavedNewForm"]);

                if (savedNewForm == true)
                {
                    AdministrationFormService adminFormSer = new AdministrationFormService();
                    // The new form's ID is taken from the service as the last administration form,
                    // not from the dialog.
                    Int32 admFormID = adminFormSer.getLastAdministrationForm();

                    // Picks the edit window by the "FormID" application property. A missing entry
                    // makes ToString throw, which the catch below reports as "Unable to add new
                    // form", and an ID matching no case opens no window. Each window gets false as
                    // its second argument, the place where the list handler passes its completed
                    // flag.
                    switch (Application.Current.Properties["FormID"].ToString())
                    {
                        case "AdultO":
                            AdministrationForm.EditAdultOWindow editAdultO = new AdministrationForm.EditAdultOWindow(admFormID, false);
                            editAdultO.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editAdultO.ShowDialog();
                            break;

                        case "AdultS":
                            AdministrationForm.EditAdultSWindow editAdultS = new AdministrationForm.EditAdultSWindow(admFormID, false);
                            editAdultS.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editAdultS.ShowDialog();
                            break;

                        case "PPC05":
                            AdministrationForm.EditPPC05Window editPPC05 = new AdministrationForm.EditPPC05Window(admFormID, false);
                            editPPC05.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editPPC05.ShowDialog();
                            break;

                        case "P521":
                            AdministrationForm.EditP521Window editP521 = new AdministrationForm.EditP521Window(admFormID, false);
                            editP521.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editP521.ShowDialog();
                            break;

                        case "TDP25":
                            AdministrationForm.EditTDP25Window editTDP25 = new AdministrationForm.EditTDP25Window(admFormID, false);
                            editTDP25.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editTDP25.ShowDialog();
                            break;

                        case "T521":
                            AdministrationForm.EditT521Window editT521 = new AdministrationForm.EditT521Window(admFormID, false);
                            editT521.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editT521.ShowDialog();
                            break;
                    }
                }

                // Runs whether or not a form was saved, so cancelling the dialog also reloads both
                // lists.
                this.RefreshScreen();

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to add new form",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        #endregion

        #region EditAdministration_Click

        /// <summary>
        /// Switches to edit mode. The snapshot is taken before the try so that Cancel can restore
        /// it. Invoking Edit again while already editing, for example with Alt+E, replaces the
        /// snapshot with the text as edited so far, and a later Cancel restores that text instead.
        /// </summary>
        private void EditAdministration_Click(object sender, RoutedEventArgs e)
        {
            this.currTitle = this.TitleTextBox.Text;
            this.currDesc = this.DescriptionTextBox.Text;

            try
            {
                this.TitleTextBox.IsEnabled = true;
                this.TitleTextBox.BorderThickness = new Thickness(1);

                this.DescriptionTextBox.IsReadOnly = false;
                this.DescriptionTextBox.Foreground = Brushes.Black;
                this.DescriptionTextBox.Background = Brushes.White;
                this.DescriptionTextBox.BorderThickness = new Thickness(1);

                this.StartDateTextBlock.Visibility = System.Windows.Visibility.Hidden;
                this.StartDateTextBox.Visibility = System.Windows.Visibility.Hidden;
                this.AgeAtAdministrationStartDateTextBox.Visibility = System.Windows.Visibility.Hidden;
                this.AgeAtStartDateTextBlock.Visibility = System.Windows.Visibility.Hidden;
                this.EditTextBlock.Visibility = System.Windows.Visibility.Hidden;

                this.SaveAdministrationButton.Visibility = System.Windows.Visibility.Visible;
                this.CancelButton.Visibility = System.Windows.Visibility.Visible;
                this.AdministrationDetailButtonsStackPanel.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to edit administration",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }
        #endregion

        #region Is Valid Validation

        /// <summary>
        /// Only the title is required, and the check trims first, so "   " counts as empty. On
        /// failure it shows the label, turns the border red, shows the required message and returns
        /// false. The description is not checked here.
        /// </summary>
        private Boolean IsSaveAdministrationValid()
        {
            Boolean isValid = true;
            try
            {
                if(String.IsNullOrEmpty(this.TitleTextBox.Text.Trim()))
                {
                    this.TitleValidationLabel.Visibility = Visibility.Visible;
                    this.TitleTextBox.BorderBrush = Brushes.Red;
                    AdministrationHelper.ShowTitleReqdMsg();
                    isValid = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return isValid;
        }

        #endregion

        #region SaveAdministrationButton_Click

        /// <summary>
        /// Saves only when IsSaveAdministrationValid passes, and the wait cursor is set only in
        /// that case. The text is stored as typed, not trimmed. The model is changed before
        /// UpdateAdministration, so if that call throws, admin keeps the new values while the page
        /// stays in edit mode.
        /// </summary>
        private void SaveAdministrationButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor dfltCursor = this.Cursor;

            try
            {
                if (IsSaveAdministrationValid())
                {
                    this.Cursor = Cursors.Wait;
                    admin.Title = TitleTextBox.Text;
                    admin.Description = DescriptionTextBox.Text;
                    AdministrationService adminService = new AdministrationService();
                    adminService.UpdateAdministration(admin);
                    ReadOnlyView();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to save administration",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }

            // Reached after success, after a failed validation, and after a caught exception.
            this.Cursor = dfltCursor;
        }

        #endregion

        #region CancelButton_Click

        /// <summary>
        /// Discards edits without calling any service. It copies back the snapshot taken by Edit
        /// and returns to display mode.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TitleTextBox.Text = this.currTitle;
                this.DescriptionTextBox.Text = this.currDesc;
                ReadOnlyView();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to cancel administration",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }

            // Cleared after the try/catch, so the snapshot is dropped even when restoring fails.
            this.currTitle = null;
            this.currDesc = null;
        }

        #endregion

        #region AdministrationFormsListViewSelectionChanged Event

        /// <summary>
        /// Opens the selected administration form
        /// </summary>
        private void AdministrationFormsListViewSelectionChanged(ListView list)
        {
            try
            {
                // The flag passed to each edit window is true only when this page's status is
                // "Closed", and that status changes when Complete or Uncomplete is clicked.
                Boolean isFormComplete = false;

                if (this.status == "Closed")
                {
                    isFormComplete = true;
                }
                else
                {
                    isFormComplete = false;
                }

                // SelectedItem is null when the selection is cleared, and then nothing happens. If
                // list itself is null because the sender was not a ListView, this access throws
                // and the catch shows "Unable to open form".
                AdministrationFormModel afm = (AdministrationFormModel)list.SelectedItem;
                if (afm != null)
                {
                    // These properties are set before the window is created, so they are already
                    // in place while it opens.
                    Application.Current.Properties["AdministrationFormID"] = afm.AdministrationFormID;

                    AdministrationService adminService = new AdministrationService();
                    // Loads the form's administration again only to get the ClientID needed for
                    // the client's date of birth.
                    AdministrationModel model = adminService.GetAdministration(afm.AdministrationID);

                    ClientService clientService = new ClientService();
                    ClientModel clientModel = clientService.GetClient(model.ClientID);
                    Application.Current.Properties["ClientDateOfBirth"] = clientModel.DateOfBirth;
                    Application.Current.Properties["FormID"] = afm.FormID;
                    string windowName = "MainWindow";
                    // The same six form IDs as in AddFormButton_Click. An unknown ID opens
                    // nothing, but the lists are still refreshed.
                    switch (afm.FormID)
                    {
                        case "AdultO":
                            AdministrationForm.EditAdultOWindow editAdultO = new AdministrationForm.EditAdultOWindow(afm.AdministrationFormID, isFormComplete);
                            editAdultO.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editAdultO.ShowDialog();
                            break;

                        case "AdultS":
                            AdministrationForm.EditAdultSWindow editAdultS = new AdministrationForm.EditAdultSWindow(afm.AdministrationFormID, isFormComplete);
                            editAdultS.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editAdultS.ShowDialog();
                            break;

                        case "PPC05":
                            AdministrationForm.EditPPC05Window editPPC05 = new AdministrationForm.EditPPC05Window(afm.AdministrationFormID, isFormComplete);
                            editPPC05.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editPPC05.ShowDialog();
                            break;

                        case "P521":
                            AdministrationForm.EditP521Window editP521 = new AdministrationForm.EditP521Window(afm.AdministrationFormID, isFormComplete);
                            editP521.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editP521.ShowDialog();
                            break;

                        case "TDP25":
                            AdministrationForm.EditTDP25Window editTDP25 = new AdministrationForm.EditTDP25Window(afm.AdministrationFormID, isFormComplete);
                            editTDP25.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editTDP25.ShowDialog();
                            break;

                        case "T521":
                            AdministrationForm.EditT521Window editT521 = new AdministrationForm.EditT521Window(afm.AdministrationFormID, isFormComplete);
                            editT521.Owner = (MainWindow)Application.Current.Properties[windowName];
                            editT521.ShowDialog();
                            break;
                    }

                    // Runs after the modal window closes. "AdministrationFormDeleted" is then
                    // reset to false.
                    this.RefreshScreen();
                    Application.Current.Properties["AdministrationFormDeleted"] = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to open form",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Both lists share one handler. The "as" cast gives null for a sender that is not a
        /// ListView.
        /// </summary>
        private void OpenAdministrationFormsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AdministrationFormsListViewSelectionChanged(sender as ListView);
        }

        private void ClosedAdministrationFormsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AdministrationFormsListViewSelectionChanged(sender as ListView);
        }

        #endregion

        /// <summary>
        /// Fires before the typed characters are inserted, so the helper checks the current text
        /// without them. When the helper reports the length invalid, the message is shown with 50
        /// and Handled cancels the input.
        /// </summary>
        private void TitleTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                string objCtrl = "Title";

                if (DataValidationHelper.IsStringLengthValid(this.TitleTextBox.Text, ENTNAME, objCtrl) == false)
                {
                    AdministrationHelper.ShowValidationMsg(objCtrl, 50);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Error when entering text.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Same pattern as the title box, with "Description" as the control name and 150 passed to
        /// the message.
        /// </summary>
        private void DescriptionTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                string objCtrl = "Description";

                if (DataValidationHelper.IsStringLengthValid(this.DescriptionTextBox.Text, ENTNAME, objCtrl) == false)
                {
                    AdministrationHelper.ShowValidationMsg(objCtrl, 150);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Error when entering text.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Handles TabControl transition to RespondentReport
        /// </summary>
        private void AdministrationReportHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The report page gets the ID from the application property rather than from
                // adminId.
                Report.RespondentReportPage nextPage = new Report.RespondentReportPage(Convert.ToInt32(Application.Current.Properties["AdministrationID"]));
                // Using += with the event copies its current handler list into the report page's
                // event. Handlers added to this page afterwards are not included, and an empty
                // list adds nothing.
                nextPage.ChildFrame_NavigateToAdministrationsPageEvent += this.AdministrationDeletedEvent;
                // NavigationService is null when the page has no navigation host. The exception
                // that follows is caught and reported as a tab-switch failure.
                NavigationService.Navigate(nextPage);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid,
                               null,
                               "Unable to switch tabs, please retry.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        #region Sort ListView Functionality

        /// <summary>
        /// Colours the two tab headers. "administration" makes the forms tab white with a grey link
        /// and the report tab grey, "report" does the reverse, and "intervention" makes both grey.
        /// Any other name changes nothing.
        /// </summary>
        private void SetHeader(string tabName)
        {
            try
            {
                switch (tabName)
                {
                    case "administration":
                        this.AdministrationFormTabCorner.BorderBrush = Brushes.White;
                        this.AdministrationTextBlock.Background = Brushes.White;
                        this.AdministrationFormsHyperlink.Foreground = Brushes.Gray;

                        this.AdministrationReportTabCorner.BorderBrush = Brushes.Gray;
                        this.AdministrationReportTextBlock.Background = Brushes.Gray;
                        this.AdministrationReportHyperlink.Foreground = Brushes.White;

                        break;

                    case "intervention":
                        this.AdministrationFormTabCorner.BorderBrush = Brushes.Gray;
                        this.AdministrationTextBlock.Background = Brushes.Gray;
                        this.AdministrationFormsHyperlink.Foreground = Brushes.White;

                        this.AdministrationReportTabCorner.BorderBrush = Brushes.Gray;
                        this.AdministrationReportTextBlock.Background = Brushes.Gray;
                        this.AdministrationReportHyperlink.Foreground = Brushes.White;
                        break;

                    case "report":
                        this.AdministrationFormTabCorner.BorderBrush = Brushes.Gray;
                        this.AdministrationTextBlock.Background = Brushes.Gray;
                        this.AdministrationFormsHyperlink.Foreground = Brushes.White;

                        this.AdministrationReportTabCorner.BorderBrush = Brushes.White;
                        this.AdministrationReportTextBlock.Background = Brushes.White;
                        this.AdministrationReportHyperlink.Foreground = Brushes.Gray;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region OpenAdministrationsFormsListView Events

        /// <summary>
        /// Last header clicked in the open-forms list, and its direction. The click handler uses
        /// them to toggle direction and to clear the old arrow. The submitted list keeps its own
        /// pair, so sorting one list never affects the other.
        /// </summary>
        private GridViewColumnHeader _lastOpenHeaderClicked = null;

        private ListSortDirection _lastOpenDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Handles sorting by the clicked column header
        /// </summary>
        private void OpenAdministrationFormsListView_Click(object sender, RoutedEventArgs e)
        {
            // The handler also receives clicks whose OriginalSource is not a column header, and
            // those are ignored.
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;

            if (headerClicked != null)
            {
                // The padding header fills the space to the right of the last column and has no
                // Column, so it is skipped.
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;

                    // A new header always starts ascending, and the same header toggles. For
                    // example, clicking Name gives ascending, clicking it again gives descending,
                    // a third click gives ascending, and then clicking another column gives
                    // ascending on that column.
                    if (headerClicked != _lastOpenHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastOpenDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    // The sort key is the property path of the column's DisplayMemberBinding, so
                    // each sortable column needs one that is a Binding.
                    string sortBy = ((Binding)headerClicked.Column.DisplayMemberBinding).Path.Path;
                    Sort(sortBy, direction, OpenAdministrationFormsListView.ItemsSource);

                    if (direction == ListSortDirection.Ascending)
                    {
                        headerClicked.Column.HeaderTemplate =
                          Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    }
                    else
                    {
                        headerClicked.Column.HeaderTemplate =
                          Resources["HeaderTemplateArrowDown"] as DataTemplate;
                    }

                    // Remove arrow from previously sorted header
                    if (_lastOpenHeaderClicked != null && _lastOpenHeaderClicked != headerClicked)
                    {
                        // Only one header per list shows an arrow: the previous one loses its
                        // template when another column is sorted.
                        _lastOpenHeaderClicked.Column.HeaderTemplate = null;
                    }

                    _lastOpenHeaderClicked = headerClicked;
                    _lastOpenDirection = direction;
                }
            }
        }

        #endregion

        #region SubmittedAdministrationsFormsListView Events

        /// <summary>
        /// Same role as the open-list pair, for SubmittedAdministrationFormsListView.
        /// </summary>
        private GridViewColumnHeader _lastSubmittedHeaderClicked = null;

        private ListSortDirection _lastSubmittedDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Handles sorting by the clicked column header
        /// </summary>
        private void SubmittedAdministrationFormsListView_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;

            if (headerClicked != null)
            {
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;

                    if (headerClicked != _lastSubmittedHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastSubmittedDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    // Same precondition as the open list: the column must have a Binding as its
                    // DisplayMemberBinding.
                    string sortBy = ((Binding)headerClicked.Column.DisplayMemberBinding).Path.Path;
                    Sort(sortBy, direction, this.SubmittedAdministrationFormsListView.ItemsSource);

                    if (direction == ListSortDirection.Ascending)
                    {
                        headerClicked.Column.HeaderTemplate =
                          Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    }
                    else
                    {
                        headerClicked.Column.HeaderTemplate =
                          Resources["HeaderTemplateArrowDown"] as DataTemplate;
                    }

                    // Remove arrow from previously sorted header
                    if (_lastSubmittedHeaderClicked != null && _lastSubmittedHeaderClicked != headerClicked)
                    {
                        _lastSubmittedHeaderClicked.Column.HeaderTemplate = null;
                    }

                    _lastSubmittedHeaderClicked = headerClicked;
                    _lastSubmittedDirection = direction;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sorts the default collection view of the source, which is the view a list bound directly
        /// to that collection displays, so the list reorders without its items being copied or
        /// changed.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction, System.Collections.IEnumerable source)
        {
            ICollectionView dataView =
              CollectionViewSource.GetDefaultView(source);

            // Cleared first so that only one sort key is active; otherwise earlier clicks would
            // stack as secondary keys.
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            // Refresh reapplies the view so the new order shows at once.
            dataView.Refresh();
        }

        #endregion
        #endregion
    }
}
