/*
 * Runs the export dialog. The constructor fills the form-type and delimiter lists, sets a default
 * one-year date range, registers keyboard shortcuts and points the application's help index at the
 * export topic. The export button, or Alt+E, reads the chosen options into an
 * ExportDataOptionsModel, asks for a target file whose extension matches the delimiter, and passes
 * the model to ExportService, then reports the record count it returns. The help index found when
 * the window was built is kept in a field and written back when the window closes, so the caller's
 * help context returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for ExportDialogWindow.xaml
    /// </summary>
    public partial class ExportDialogWindow : Window
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the help index from
        /// before the constructor switched it to the export topic; Window_Closed writes it back.
        /// </summary>
        string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        /// <summary>
        /// Binds four shortcuts through window-level CommandBindings: F1 and Alt+H open help, Alt+E
        /// runs the export and Alt+C cancels. The click handlers take RoutedEventArgs, and
        /// ExecutedRoutedEventArgs derives from it, so they convert to ExecutedRoutedEventHandler
        /// and a shortcut runs the same code as its button.
        /// </summary>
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

                RoutedCommand exportCommand = new RoutedCommand();
                exportCommand.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(exportCommand, new ExecutedRoutedEventHandler(ExportButton_Click)));

                RoutedCommand cancelCommand = new RoutedCommand();
                cancelCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(cancelCommand, new ExecutedRoutedEventHandler(CancelButton_Click)));
            }
            catch (Exception ex)
            {
                // Logs the failure and throws it on, so it reaches the constructor's own handler
                // instead of being swallowed here.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        public ExportDialogWindow()
        {
            try
            {
                InitializeComponent();

                // Makes the export help topic current while the dialog is open; the earlier value
                // is already saved in currHelpIndex.
                App.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.Export);
                SetHotKeys();

                // Each item shows the form's display name and carries its eFormType in Tag, which
                // ExportButton_Click casts back; selecting index 0 afterwards means a form type is
                // chosen from the start.
                this.AddFormTypeItem(FormValidationHelper.PPC05, FormValidationHelper.eFormType.PPC05);
                this.AddFormTypeItem(FormValidationHelper.TDP25, FormValidationHelper.eFormType.TDP25);
                this.AddFormTypeItem(FormValidationHelper.P521, FormValidationHelper.eFormType.P521);
                this.AddFormTypeItem(FormValidationHelper.T521, FormValidationHelper.eFormType.T521);
                this.AddFormTypeItem(FormValidationHelper.ADULTO, FormValidationHelper.eFormType.AdultO);
                this.AddFormTypeItem(FormValidationHelper.ADULTS, FormValidationHelper.eFormType.AdultS);
                this.FormTypeComboBox.SelectedIndex = 0;

                // The delimiter list holds the enum values themselves, so SelectedItem unboxes
                // straight to eExportFieldDelimiter.
                this.DelimiterComboBox.Items.Add(eExportFieldDelimiter.Comma);
                this.DelimiterComboBox.Items.Add(eExportFieldDelimiter.Semicolon);
                this.DelimiterComboBox.Items.Add(eExportFieldDelimiter.Tab);
                this.DelimiterComboBox.SelectedIndex = 0;

                // The range defaults to the same day one year earlier through today.
                this.FromDatePicker.SelectedDate = DateTime.Today.AddYears(-1);
                this.ToDatePicker.SelectedDate = DateTime.Today;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Content is only what the user sees; Tag is the value the export reads back.
        /// </summary>
        private void AddFormTypeItem(string formName, FormValidationHelper.eFormType formType)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Content = formName;
            item.Tag = formType;
            this.FormTypeComboBox.Items.Add(item);
        }

        /// <summary>
        /// Shared by the Export button and the Alt+E shortcut. Empty dates stop with a message, and
        /// a cancelled save dialog returns without exporting. Otherwise the wait cursor shows while
        /// ExportService writes the file, and the count from its out parameter is reported, so an
        /// export that matched nothing reports 0 records.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Kept so the cursor can be put back both after a successful export and after a
            // failure caught below.
            Cursor currentCursor = this.Cursor;
            try
            {
                // SelectedDate is nullable and the user can clear it, so both ends are checked
                // before .Value is read below.
                if (this.FromDatePicker.SelectedDate == null || this.ToDatePicker.SelectedDate == null)
                {
                    MessageBox.Show("Please select a from date and a to date.", "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                ExportDataOptionsModel model = new ExportDataOptionsModel();
                model.FormType = (FormValidationHelper.eFormType)((ComboBoxItem)this.FormTypeComboBox.SelectedItem).Tag;
                model.FormFromDate = this.FromDatePicker.SelectedDate.Value;
                model.FormToDate = this.ToDatePicker.SelectedDate.Value;
                // IsChecked is a nullable bool; comparing it with true treats an indeterminate
                // state like unchecked, which selects input data only.
                model.DataOptions = (this.InputDataAndScoresRadioButton.IsChecked == true) ? eExportDataOptions.InputDataAndScores : eExportDataOptions.InputData;
                model.IncludeExamineeName = (this.IncludeExamineeNameCheckBox.IsChecked == true);
                model.FieldDelimiter = (eExportFieldDelimiter)this.DelimiterComboBox.SelectedItem;

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // The suggested name uses the enum member name, for example export_P521 for the
                // P521 form type.
                saveFileDialog.FileName = "export_" + model.FormType.ToString();
                // Tab-delimited output is offered as .txt, and comma or semicolon output as .csv;
                // All files stays available either way.
                if (model.FieldDelimiter == eExportFieldDelimiter.Tab)
                {
                    saveFileDialog.DefaultExt = ".txt";
                    saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                }
                else
                {
                    saveFileDialog.DefaultExt = ".csv";
                    saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                }

                // ShowDialog returns a nullable bool, so any result but true ends the export with
                // nothing written.
                if (saveFileDialog.ShowDialog(this) != true)
                {
                    return;
                }
                model.FilePathAndName = saveFileDialog.FileName;

                // The export runs synchronously on the UI thread, so the wait cursor is the only
                // feedback until it returns.
                this.Cursor = Cursors.Wait;
                int numRecs = 0;
                ExportService exportSvc = new ExportService();
                exportSvc.ExportData(model, out numRecs);
                this.Cursor = currentCursor;

                MessageBox.Show(numRecs.ToString() + " record(s) exported to " + model.FilePathAndName, "Export Data", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // A failure while building the options or inside ExportService ends here as a
                // warning box; the cursor reset after this block still runs.
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Unable to export data, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            // Reached after both the success path and the catch, so an exception in ExportData
            // cannot leave the wait cursor showing.
            this.Cursor = currentCursor;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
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

        /// <summary>
        /// Puts back the help index saved when the window was built, undoing the switch made in the
        /// constructor.
        /// </summary>
        private void Window_Closed(object sender, System.EventArgs e)
        {
            App.Current.Properties["HelpIndex"] = currHelpIndex;
        }
    }
}
