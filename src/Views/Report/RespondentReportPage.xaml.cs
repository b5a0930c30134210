/*
 * Lists the forms of one administration and turns the selected form into an interpretive report, a
 * respondent report or a modal intervention-tips window. The constructor loads the list through
 * AdministrationFormService for the administration id it receives, then binds F1 and the Alt+H, I,
 * R, T and B hotkeys to the page's click handlers. Both report handlers check the report license
 * first, then need a selected form, and pass its AdministrationFormID to ReportService while a
 * wait cursor is shown. Back does not navigate by itself: it raises
 * ChildFrame_NavigateToAdministrationsPageEvent for the host page to act on. Handler errors are
 * logged and shown through ExceptionHelper rather than passed on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;
using Dravitec.Services;
using Dravitec.Models;

namespace Dravitec.Views.Report
{
    /// <summary>
    /// Interaction logic for RespondentReportPage.xaml
    /// </summary>
    public partial class RespondentReportPage : Page
    {
        #region Variables

        /// <summary>
        /// Raised by Back (Alt+B or its click handler); a host must subscribe, because this page
        /// has no navigation of its own.
        /// </summary>
        public event EventHandler ChildFrame_NavigateToAdministrationsPageEvent;
        /// <summary>
        /// Copied from the constructor argument and used only to load the form list.
        /// </summary>
        private int administrationId;
        #endregion

        public RespondentReportPage(int administrationId)
        {
            try
            {
                // Must come first: it creates AdministrationFormsListView and the other XAML
                // elements that the later steps use.
                InitializeComponent();

                // Application.Current.Properties is shared application-wide state, so this
                // replaces whatever help topic the previous page stored.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.FormReport);
                SetHotKeys();

                this.administrationId = administrationId;

                AdministrationFormService adminFormSvc = new AdministrationFormService();
                // The list starts with no selection, so every action below has to check for a
                // selected form before using it.
                this.AdministrationFormsListView.ItemsSource = adminFormSvc.GetAdministrationForms("'ReportCreated')", this.administrationId);
            }
            catch (Exception ex)
            {
                // A failure here still leaves the page constructed, with only a warning box and no
                // items bound if the load failed.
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
        /// Each gesture gets its own RoutedCommand bound on this page, so the keys work only while
        /// focus is inside the page. F1 and Alt+H share the help handler.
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

                RoutedCommand InterpretiveReportCommand = new RoutedCommand();
                InterpretiveReportCommand.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(InterpretiveReportCommand, InterpretiveReportButton_Click));

                RoutedCommand RespondentReportCommand = new RoutedCommand();
                RespondentReportCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(RespondentReportCommand, RespondentReportButton_Click));

                RoutedCommand InterventionTipsCommand = new RoutedCommand();
                InterventionTipsCommand.InputGestures.Add(new KeyGesture(Key.T, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(InterventionTipsCommand, InterventionTipsButton_Click));

                RoutedCommand BackCommand = new RoutedCommand();
                BackCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(BackCommand, BackButton_Click));
            }
            catch (Exception ex)
            {
                // Errors here go to ExceptionHelper.LogAndThrowException. If that rethrows, the
                // constructor's catch shows the warning.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// On no selection it shows the message and returns null. Callers simply skip their action
        /// on null, so this message is the user's only feedback.
        /// </summary>
        private AdministrationFormModel GetSelectedAdministrationForm()
        {
            AdministrationFormModel administrationForm = (AdministrationFormModel)this.AdministrationFormsListView.SelectedItem;
            if (administrationForm == null)
            {
                MessageBox.Show("You must select a form.", "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            return administrationForm;
        }

        /// <summary>
        /// The result needs both a true return from LicenseHelper.HasLicenseForReport and its hasIP
        /// flag. For example, a true return with hasIP false still gives false, and the report
        /// handlers then return silently.
        /// </summary>
        private bool HasReportLicense()
        {
            bool hasSA = false;
            bool hasIP = false;

            if (LicenseHelper.HasLicenseForReport(out hasSA, out hasIP) == false)
            {
                return false;
            }
            return hasIP;
        }

        void OnChildFrame_NavigateToAdministrationsPageEvent()
        {
            try
            {
                // With no subscriber the event is null, and Back does nothing.
                if (ChildFrame_NavigateToAdministrationsPageEvent != null)
                {
                    ChildFrame_NavigateToAdministrationsPageEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion

        #region Event handlers

        private void InterpretiveReportButton_Click(object sender, RoutedEventArgs e)
        {
            // The restore sits after the catch, so it also runs after a failed report. The early
            // license return leaves before the cursor changes, so nothing needs restoring there.
            Cursor currentCursor = this.Cursor;
            try
            {
                if (HasReportLicense() == false)
                {
                    return;
                }

                AdministrationFormModel administrationForm = GetSelectedAdministrationForm();
                if (administrationForm != null)
                {
                    // The report runs synchronously on the UI thread, so the wait cursor stays
                    // until GenerateInterpretiveReport returns or throws.
                    this.Cursor = Cursors.Wait;
                    ReportService reportSvc = new ReportService();
                    reportSvc.GenerateInterpretiveReport(administrationForm.AdministrationFormID);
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
            this.Cursor = currentCursor;
        }

        /// <summary>
        /// Same flow as the interpretive report, but it calls GenerateRespondentReport.
        /// </summary>
        private void RespondentReportButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor currentCursor = this.Cursor;
            try
            {
                if (HasReportLicense() == false)
                {
                    return;
                }

                AdministrationFormModel administrationForm = GetSelectedAdministrationForm();
                if (administrationForm != null)
                {
                    this.Cursor = Cursors.Wait;
                    ReportService reportSvc = new ReportService();
                    reportSvc.GenerateRespondentReport(administrationForm.AdministrationFormID);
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
            this.Cursor = currentCursor;
        }

        private void InterventionTipsButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AdministrationFormModel administrationForm = GetSelectedAdministrationForm();
                if (administrationForm != null)
                {
                    // The window gets both the form's FormID and its AdministrationFormID.
                    InterventionTipsWindow interventionTipsWin = new InterventionTipsWindow(administrationForm.FormID, administrationForm.AdministrationFormID);
                    string windowName = "MainWindow";
                    // The owner is whatever is stored under "MainWindow" in the application
                    // properties. A missing entry casts to a null owner, and a different type
                    // throws into the catch. ShowDialog blocks until the tips window closes.
                    interventionTipsWin.Owner = (MainWindow)Application.Current.Properties[windowName];
                    interventionTipsWin.ShowDialog();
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
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OnChildFrame_NavigateToAdministrationsPageEvent();
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the subscriber's handler come back through
                // OnChildFrame_NavigateToAdministrationsPageEvent and are shown here.
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Invalid,
                    msg: "Unable to navigate to administration");
            }
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked();
        }
        #endregion
    }
}
