/*
 * Lets the user edit the customer name kept under the "CustomerName" key of the application's
 * appSettings. On open, the text box is filled from the cached settings and the help index is
 * swapped to the EditCustomerName topic. The previous index, captured in a field, is restored when
 * the window closes. Saving writes the value into the executable's configuration file and
 * refreshes the cached section. It then raises CustomerInfoModifiedEvent and closes the dialog
 * whether or not the write succeeded. Cancel closes without writing. F1/Alt+H, Alt+S and Alt+C are
 * bound to help, save and cancel.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Configuration;

using Dravitec.Helpers;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for CustomerInfoDialogWindow.xaml
    /// </summary>
    public partial class CustomerInfoDialogWindow : Window
    {
        /// <summary>
        /// Raised after the configuration file is saved and the appSettings section refreshed, so
        /// subscribers that read AppSettings see the new name.
        /// </summary>
        public event EventHandler CustomerInfoModifiedEvent;
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand helpCommand = new RoutedCommand();
                helpCommand.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(helpCommand, new ExecutedRoutedEventHandler(AppHelp_Click)));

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
        /// Although declared after SetHotKeys, this initializer still runs before the constructor
        /// body, so it holds the help index from before this dialog opened.
        /// </summary>
        string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        public CustomerInfoDialogWindow()
        {
            try
            {
                InitializeComponent();

                App.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditCustomerName);
                SetHotKeys();

                // Reads the value already cached by ConfigurationManager, which reflects the last
                // refresh made after a save.
                this.CustomerNameTextBox.Text = ConfigurationManager.AppSettings.Get("CustomerName");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        protected void OnCustomerInfoSavedEvent()
        {
            try
            {
                // Copying the delegate to a local keeps the null check and the call on the same
                // delegate.
                EventHandler handler = CustomerInfoModifiedEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by subscribers are shown here rather than rethrown, so the
                // save handler still goes on to close the dialog.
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
                // ConfigurationUserLevel.None opens the application-level configuration file of
                // the running executable, not a per-user file.
                Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // The key must already exist in the file; if it does not, the settings indexer
                // gives null, and the resulting exception is reported by the catch below with
                // nothing saved.
                objConfig.AppSettings.Settings["CustomerName"].Value = this.CustomerNameTextBox.Text;
                objConfig.Save(ConfigurationSaveMode.Full);

                // Without this refresh, ConfigurationManager.AppSettings in this process would
                // keep returning the old cached name.
                ConfigurationManager.RefreshSection("appSettings");
                OnCustomerInfoSavedEvent();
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
            // Outside the try, so the dialog closes even after a failed save has shown its error
            // message.
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes without touching the configuration; the help index is restored by
                // Window_Closed.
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

        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            App.Current.Properties["HelpIndex"] = currHelpIndex;
        }
    }
}
