/*
 * Dialog that edits one client note: it shows the note text passed in, then saves, deletes or
 * prints it through ClientService. The note and client IDs used for those actions come from the
 * "ClientNoteID" and "ClientID" application properties, not from the model passed to the
 * constructor, so those properties must hold the right IDs before the dialog opens. A textChanged
 * flag, cleared after the initial text loads and updated on each edit, decides whether Save writes
 * anything. Keyboard shortcuts route to the same click handlers, and the help index in effect
 * before the dialog is restored when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;


namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for EditClientNoteWindow.xaml
    /// </summary>
    public partial class EditClientNoteWindow : Window
    {
        /// <summary>
        /// True when the last edit left non-empty text; it does not compare the text with the
        /// original note.
        /// </summary>
        private bool textChanged;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the help index in
        /// effect before the constructor replaces it; Window_Closed writes it back.
        /// </summary>
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        #region Public Constructors
        public EditClientNoteWindow(ClientNoteModel model)
        {
            try
            {
                InitializeComponent();
                // Only the model's Note is used here; the IDs for saving come from application
                // properties instead.
                this.ClientNoteTextBox.Text = model.Note;
                // Assigning Text can raise TextChanged and set the flag for a non-empty note, so
                // it is reset here to mean user edits only.
                textChanged = false;
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditClient);
                SetHotKeys();

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion Public Constructors

        private void SetHotKeys()
        {
            try
            {
                // Each gesture gets its own RoutedCommand bound at window level: F1 and Alt+H open
                // help, Alt+S saves, Alt+D deletes, Alt+C cancels and Alt+P prints. The handlers
                // take RoutedEventArgs, a base of ExecutedRoutedEventArgs, so the same methods
                // serve both buttons and keys.
                RoutedCommand command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(command, AppHelp_Click));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, AppHelp_Click));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, SaveButton_Click));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, DeleteButton_Click));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, CancelButton_Click));

                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, PrintButton_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #region  Notify to Parent
        /// <summary>
        /// Only closes the window; no event is raised to any parent.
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
        #endregion

        #region Form Events
        /// <summary>
        /// Delete client note
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Confirm Delete
                MessageBoxResult deleteResult = MessageBox.Show("Are you sure you want to delete this Client Note?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Answering No leaves both the note and the dialog as they are.
                if (deleteResult == MessageBoxResult.Yes)
                {
                    ClientService ClientSvc = new ClientService();
                    // Convert.ToInt32 turns a missing property (null) into 0, and that 0 is what
                    // reaches the service.
                    ClientSvc.DeleteClientNote(Convert.ToInt32(Application.Current.Properties["ClientNoteID"]));
                    OnClientNoteUpdatedEvent();
                    Close();                        //Close this dialog
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// Print Note
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            // The cursor is restored after the try/catch, so it returns to normal whether printing
            // succeeds or an exception is shown.
            var oldMouse = this.Cursor;
            this.Cursor = Cursors.Wait;
            try
            {
                ClientService ClientSvc = new ClientService();
                ClientSvc.GeneratePrintNote(Convert.ToInt32(Application.Current.Properties["ClientID"]), Convert.ToInt32(Application.Current.Properties["ClientNoteID"]));
                               
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error printing notes", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            this.Cursor = oldMouse;
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        /// <summary>
        /// Save Button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trim makes whitespace-only text count as blank, but the untrimmed text is what
                // gets saved.
                if (String.IsNullOrEmpty(ClientNoteTextBox.Text.Trim()))
                {
                    ClientHelper.SaveBlankClientNoteMsg();
                }
                else if (textChanged)
                {
                    // The flag tracks non-empty edits rather than real differences. Example: for
                    // the note "abc", typing "d" and then backspace leaves "abc" again, but
                    // textChanged is true and the update still runs.
                    ClientNoteModel cnModel = new ClientNoteModel();
                    cnModel.ClientID = Convert.ToInt32(Application.Current.Properties["ClientID"]);
                    cnModel.ClientNoteID = Convert.ToInt32(Application.Current.Properties["ClientNoteID"]);
                    cnModel.Note = this.ClientNoteTextBox.Text;
                    // The timestamp is local time from DateTime.Now.
                    cnModel.LastUpdatedDate = DateTime.Now;

                    ClientService ClientSvc = new ClientService();
                    ClientSvc.UpdateClientNote(cnModel);

                    // The dialog closes only after a successful update; a service exception leaves
                    // it open and shows a warning.
                    Close();
                }
                else
                {
                    ExceptionHelper.ShowException(ExceptionHelper.ExceptionClass.Info, "Nothing changed", "Notes unchanged, Nothing to do.", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void ClientNoteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Emptying the box sets the flag to false, a case Save's blank check already
                // blocks.
                textChanged = (ClientNoteTextBox.Text.Length > 0) ? true : false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion Form Events

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Restores the help index captured at construction, so the value in effect before the
            // dialog returns once it closes.
            Application.Current.Properties["HelpIndex"] = this.currHelpIndex;
        }
    }
}
