/*
 * Adds a free-text note for the client whose ID is held in App.Current.Properties["ClientID"], so
 * callers must set that entry before opening the window. The help index in effect at creation is
 * captured in a field, replaced with the EditClient topic while the window is open, and restored
 * when the window closes. F1 and Alt+H open help, Alt+S saves and Alt+C closes. A blank note is
 * refused with a message and the window stays open; otherwise the note is inserted with the
 * current time and the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views
{
    public partial class AddNewClientNoteWindow : Window
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the help index from
        /// before the constructor switches it to EditClient; Window_Closed puts it back.
        /// </summary>
        string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        public AddNewClientNoteWindow()
        {
            try
            {
                InitializeComponent();

                App.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditClient);
                SetHotKeys();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void SetHotKeys()
        {
            try
            {
                RoutedCommand helpCommand = new RoutedCommand();
                helpCommand.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(helpCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));

                // A second command on the same handler lets Alt+H open help as well as F1.
                helpCommand = new RoutedCommand();
                helpCommand.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(helpCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));

                RoutedCommand saveCommand = new RoutedCommand();
                saveCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(saveCommand, new ExecutedRoutedEventHandler(SaveButton_Click)));

                RoutedCommand cancelCommand = new RoutedCommand();
                cancelCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cancelCommand, new ExecutedRoutedEventHandler(CancelButton_Click)));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Only closes the window; no event is raised to any caller.
        /// </summary>
        protected void OnClientNoteUpdatedEvent()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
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

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trim makes whitespace-only text count as blank; returning early keeps the window
                // open so the user can type a note.
                if ( string.IsNullOrEmpty(this.ClientNoteTextBox.Text.Trim()) )
                {
                    ClientHelper.SaveBlankClientNoteMsg();
                    return;
                }

                ClientNoteModel clientNote = new ClientNoteModel();
                // The client comes from the application-wide properties, not from a constructor
                // argument.
                clientNote.ClientID = Convert.ToInt32(App.Current.Properties["ClientID"]);
                // The note is stored as typed, without trimming.
                clientNote.Note = this.ClientNoteTextBox.Text;
                clientNote.LastUpdatedDate = DateTime.Now;

                ClientService clientService = new ClientService();
                clientService.InsertClientNote(clientNote);
                // Reached only when the insert succeeded; if it throws, the window stays open and
                // shows the error message.
                this.Close();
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

        private void ClientNoteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Restores the captured help index on every close (save, cancel or title bar), so the
            // screen underneath gets its own help topic back.
            App.Current.Properties["HelpIndex"] = currHelpIndex;
        }
    }
}
