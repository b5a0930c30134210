/*
 * Creates a new "Open" administration record for one client and tells the hosting code whether it
 * was created or cancelled. The constructor loads the client through ClientService, shows the
 * client's age, pre-fills a dated title and binds Alt+S and Alt+C to the save and cancel handlers.
 * Saving checks that the title is not blank, inserts an AdministrationModel, stores the new
 * record's ID in App.Current.Properties["AdministrationID"] and raises AdministrationCreatedEvent.
 * Cancelling only raises AdministrationCancelEvent. The shared help index is set to the
 * create-admin topic on construction and switched to EditAdmin after any save or cancel attempt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for CreateAdministrationPage.xaml
    /// </summary>
    public partial class CreateAdministrationPage : Page
    {
        /// <summary>
        /// Entity name passed to DataValidationHelper.IsStringLengthValid together with the field
        /// name ("Title" or "Description") being checked.
        /// </summary>
        private const string ENTNAME = "Administration";
        /// <summary>
        /// Raised only after the insert and the ID lookup have both succeeded, so subscribers can
        /// read "AdministrationID" from the application properties.
        /// </summary>
        public event EventHandler AdministrationCreatedEvent;
        public event EventHandler AdministrationCancelEvent;
        /// <summary>
        /// Filled by RefreshScreen; the save handler reads ClientID from it, so it must be set
        /// before a save can work.
        /// </summary>
        public ClientModel SelectedClient { get; set; }

        public CreateAdministrationPage(int clientID)
        {
            try
            {
                InitializeComponent();

                // The help index lives in application-wide properties, so this page's topic stays
                // in effect until another screen or the save/cancel handlers replace it.
                App.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.CreateAdmin);
                RefreshScreen(clientID);
                SetHotKeys();
            }
            catch (Exception ex)
            {
                // Failures while loading the client are logged and rethrown, so whoever constructs
                // the page sees the exception and gets no half-built page.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        private void SetHotKeys()
        {
            try
            {
                // The save handler takes RoutedEventArgs but can serve as an
                // ExecutedRoutedEventHandler because ExecutedRoutedEventArgs derives from
                // RoutedEventArgs, so the button and Alt+S share one handler.
                RoutedCommand saveCommand = new RoutedCommand();
                saveCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(saveCommand, new ExecutedRoutedEventHandler(SaveNewAdministrationButton_Click)));

                RoutedCommand cancelCommand = new RoutedCommand();
                cancelCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(cancelCommand, new ExecutedRoutedEventHandler(CancelNewAdministrationButton_Click)));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        protected void OnAdministrationCreatedEvent()
        {
            try
            {
                // Copying the delegate to a local first means the null check and the call use the
                // same delegate, even if a subscriber detaches in between.
                EventHandler handler = AdministrationCreatedEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        protected void OnAdministrationCancelEvent()
        {
            try
            {
                EventHandler handler = AdministrationCancelEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        void RefreshScreen(int clientID)
        {
            try
            {
                ClientService clientservice = new ClientService();
                ClientModel client = clientservice.GetClient(clientID);
                this.SelectedClient = client;

                // For example, AgeInYears 7 and AgeInMonths 3 display as "7 year(s) 3 month(s)".
                this.ClientAge.Content = client.AgeInYears + " year(s) " + client.AgeInMonths + " month(s)";
                // Default title built from today's date in the DateControlHelper display format;
                // the user may overwrite it before saving.
                this.TitleTextBox.Text = "ABAS-3 started on " + DateControlHelper.getDateDisplayFormat(DateTime.Today);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void SaveNewAdministrationButton_Click(object sender, RoutedEventArgs e)
        {
            // The original cursor is kept so the restore after the try/catch puts it back whether
            // the save succeeds, fails validation or throws.
            Cursor myCursor = this.Cursor;

            try
            {
                // When validation fails, nothing is inserted and no event is raised, but the
                // cursor and help index are still reset below.
                if (IsSaveAdministrationValid())
                {
                    this.Cursor = Cursors.Wait;

                    AdministrationModel administration = new AdministrationModel();
                    administration.ClientID = this.SelectedClient.ClientID;
                    administration.Title = this.TitleTextBox.Text;
                    administration.Status = "Open";
                    administration.Description = this.DescriptionTextBox.Text;

                    AdministrationService administrationservice = new AdministrationService();
                    administrationservice.InsertAdministration(administration);
                    // The new ID is obtained by a second query for the client's last-created
                    // administration rather than returned by the insert, then stored
                    // application-wide.
                    App.Current.Properties["AdministrationID"] = administrationservice.GetLastCreatedAdministrationID(administration.ClientID);

                    // If the insert or the ID lookup throws, this is skipped and the catch shows
                    // "Unable to save administration" instead.
                    OnAdministrationCreatedEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Invalid,
                    null,
                    "Unable to save administration",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }

            this.Cursor = myCursor;
            // Runs on every path, including failed validation, so the help topic becomes EditAdmin
            // even if the page stays on screen.
            App.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditAdmin);
        }

        private void CancelNewAdministrationButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancelling saves nothing; it only notifies subscribers.
                OnAdministrationCancelEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Invalid,
                    null,
                    "Unable to cancel new administration",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }

            App.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditAdmin);
        }

        private void TitleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.TitleTextBox.Text.Trim() == string.Empty)
                {
                    this.TitleValidationLabel.Visibility = Visibility.Visible;
                    this.TitleTextBox.BorderBrush = Brushes.Red;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Invalid,
                    null,
                    "Error when inputting text",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void TitleTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                string fldName = "Title";
                // PreviewTextInput fires before the typed text is added, so the check sees the
                // text without the new characters; setting Handled rejects the keystroke. The
                // message reports a 50-character limit for the title.
                if (DataValidationHelper.IsStringLengthValid(this.TitleTextBox.Text, ENTNAME, fldName) == false)
                {
                    AdministrationHelper.ShowValidationMsg(fldName, 50);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Invalid,
                    null,
                    "Error when entering text.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void DescriptionTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                string fldName = "Description";
                if (DataValidationHelper.IsStringLengthValid(DescriptionTextBox.Text, ENTNAME, fldName) == false)
                {
                    // Same rule as the title, with 150 as the limit shown in the message for the
                    // description.
                    AdministrationHelper.ShowValidationMsg(fldName, 150);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Invalid,
                    null,
                    "Error when entering text.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Only the title is checked: whitespace-only counts as blank because of the Trim.
        /// Exceptions are rethrown and end up in the save handler's catch.
        /// </summary>
        private bool IsSaveAdministrationValid()
        {
            bool result = true;

            try
            {
                if (string.IsNullOrEmpty(this.TitleTextBox.Text.Trim()))
                {
                    this.TitleValidationLabel.Visibility = Visibility.Visible;
                    this.TitleTextBox.BorderBrush = Brushes.Red;
                    AdministrationHelper.ShowTitleReqdMsg();
                    result = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return result;
        }
    }
}
