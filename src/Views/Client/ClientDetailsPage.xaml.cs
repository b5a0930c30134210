/*
 * Shows one client's record on a page that switches between a read-only view and an edit form, and
 * lists the client's notes with sortable columns. The constructor loads the client through
 * RefreshScreen, which fills SelectedClient, copies its fields into Application.Current.Properties
 * and sets it as the DataContext. The Edit button swaps the read-only controls for inputs, and its
 * caption changes to Save. Save runs IsSaveClientValid, then SaveClient, then reloads and returns
 * to read-only mode. The button captions ("Edit"/"Save", "Delete"/"Cancel") act as the mode state
 * that the click handlers and SetHotKeys read. Handlers that run later get the client id from
 * Application.Current.Properties["ClientID"], which the constructor stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System.Collections;
using System.Linq;
using System.Windows.Media;
using System.Windows.Data;

namespace Dravitec.Views
{
    public partial class ClientDetailsPage : Page
    {
        #region events

        /// <summary>
        /// Raised after a save, with EventArgs.Empty, through OnClientDetailsModifiedEvent. A save
        /// from the Edit button raises it from SaveClient and again from the click handler.
        /// </summary>
        public event EventHandler ClientDetailsModifiedEvent;
        /// <summary>
        /// Raised after the user confirms a delete and ClientService.DeleteClient returns.
        /// </summary>
        public event EventHandler ClientDeleteEvent;

        #endregion

        #region Public Properties

        /// <summary>
        /// The client loaded by the latest RefreshScreen. It is also the page's DataContext, and
        /// SaveClient takes its ClientID from here.
        /// </summary>
        public ClientModel SelectedClient { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Loads the client with default Edit/Delete captions and sets the page-wide help index.
        /// The ClientID property is written last, so it is only stored if every earlier step
        /// succeeds. The Cancel, print and add-note handlers read the id from that property.
        /// </summary>
        public ClientDetailsPage(int clientID)
        {
            try
            {
                InitializeComponent();
                // Tells whatever reads the shared "HelpIndex" property that this page is the
                // edit-client screen.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditClient);
                RefreshScreen(clientID, true);
                RefreshClientNotes(clientID);
                DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                // Stored application-wide so the Cancel, print, add-note and edit-note handlers
                // can reload this client without a parameter.
                Application.Current.Properties["ClientID"] = clientID;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Builds Alt-key shortcuts for the two main buttons and for the notes actions. A null
        /// argument keeps the current captions and picks keys to match them. True sets the
        /// read-only captions and false sets the edit-mode captions. For example, SetHotKeys(false)
        /// makes the buttons "_Save"/"_Cancel" and binds Alt+S and Alt+C to the same click handlers
        /// the buttons use.
        /// </summary>
        private void SetHotKeys(bool? defaultBtns = null)
        {
            try
            {
                Key setEditBtnHotKey;
                Key setDeleteBtnHotKey;

                // Null means "keep the current mode". The mode is read from the button text, so a
                // caption containing "Edit" counts as read-only mode.
                if (defaultBtns == null)
                {
                    if (ClientDetailsEditButton.Content.ToString().Contains("Edit"))
                    {
                        setEditBtnHotKey = Key.E;
                        setDeleteBtnHotKey = Key.D;
                    }
                    else
                    {
                        setEditBtnHotKey = Key.S;
                        setDeleteBtnHotKey = Key.C;
                    }
                }
                else if (defaultBtns.Value)
                {
                    setEditBtnHotKey = Key.E;
                    // The underscore makes the next letter the WPF access key, which matches the
                    // Alt+E gesture bound below.
                    ClientDetailsEditButton.Content = "_Edit";
                    ClientDetailsEditButton.ToolTip = "Shortcut key: Alt+E";

                    setDeleteBtnHotKey = Key.D;
                    ClientDetailsDeleteButton.Content = "_Delete";
                    ClientDetailsDeleteButton.ToolTip = "Shortcut key: Alt+D";
                }
                else
                {
                    setEditBtnHotKey = Key.S;
                    ClientDetailsEditButton.Content = "_Save";
                    ClientDetailsEditButton.ToolTip = "Shortcut key: Alt+S";

                    setDeleteBtnHotKey = Key.C;
                    ClientDetailsDeleteButton.Content = "_Cancel";
                    ClientDetailsDeleteButton.ToolTip = "Shortcut key: Alt+C";
                }


                // Each gesture gets its own RoutedCommand, bound on this page, so Alt+key calls
                // the handler directly with the page as sender.
                var setEditBtnHotKeyCmd = new RoutedCommand();
                setEditBtnHotKeyCmd.InputGestures.Add(new KeyGesture(setEditBtnHotKey, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(setEditBtnHotKeyCmd, ClientDetailsEditHyperlink_Click));

                var setDeleteBtnHotKeyCmd = new RoutedCommand();
                setDeleteBtnHotKeyCmd.InputGestures.Add(new KeyGesture(setDeleteBtnHotKey, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(setDeleteBtnHotKeyCmd, ClientDetailsDeleteHyperlink_Click));

                // Alt+P and Alt+O do the same thing in both modes: print all notes and add a note.
                var setPrintNotesHotKeyCmd = new RoutedCommand();
                setPrintNotesHotKeyCmd.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(setPrintNotesHotKeyCmd, PrintAllNotes_Click));

                var setAddNewNoteHotKeyCmd = new RoutedCommand();
                setAddNewNoteHotKeyCmd.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(setAddNewNoteHotKeyCmd, AddNewClientNoteHyperlink_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnClientDetailsModifiedEvent()
        {
            try
            {
                var handler = ClientDetailsModifiedEvent;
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

        protected void OnClientDeleteEvent()
        {
            try
            {
                var handler = ClientDeleteEvent;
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

        /// <summary>
        /// Builds a new ClientModel from the edit controls and sends it to
        /// ClientService.UpdateClient. SelectedClient supplies only the ClientID. The wait cursor
        /// set here is restored by the last line of the method.
        /// </summary>
        private void SaveClient()
        {
            Cursor prevCursor = this.Cursor;

            try
            {
                this.Cursor = Cursors.Wait;

                var clientModel = new ClientModel();
                clientModel.ClientID = SelectedClient.ClientID;
                clientModel.AlternateClientID = AlternateClientIDTextBox.Text;
                clientModel.FirstName = FirstNameTextBox.Text;
                clientModel.MiddleInitial = MiddleInitialTextBox.Text;
                clientModel.LastName = LastNameTextBox.Text;
                clientModel.Gender = GenderComboBox.Text;

                // Index 0 of these combo boxes is treated as "nothing chosen". In that case
                // Ethnicity or Language keeps the model's default value instead of taking the
                // placeholder text.
                if (EthnicityComboBox.SelectedIndex > 0)
                    clientModel.Ethnicity = EthnicityComboBox.Text.Trim();

                if (LanguageComboBox.SelectedIndex > 0)
                    clientModel.Language = LanguageComboBox.Text.Trim();

                clientModel.Email = ClientEmailTextBox.Text;

                // The month comes from the selected index, so index N must be month N. For
                // example, index 3 with year text "1990" and day text "7" gives 7 March 1990. This
                // call throws for a day that does not exist in the chosen month.
                clientModel.DateOfBirth = new DateTime(Convert.ToInt32(DateOfBirthYear.Text),
                                                       DateOfBirthMonth.SelectedIndex,
                                                       Convert.ToInt32(DateOfBirthDate.Text));

                // A save from this page always marks the client active, whatever was loaded.
                clientModel.IsActive = true;

                var clientService = new ClientService();

                clientService.UpdateClient(clientModel);

                // Fire the event handler for client details changed...
                OnClientDetailsModifiedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            this.Cursor = prevCursor;
        }

        /// <summary>
        /// Rebuilds the day list for the currently selected month and re-enables it. It refreshes
        /// the age only when year, month and day are all selected. With no month it shows the
        /// date-of-birth warning and resets the age text.
        /// </summary>
        private void RefreshDate()
        {
            try
            {
                // The items are cleared first so the helper's rebuilt list replaces the old one.
                // The list length can change between months, for example from 31 days to 30.
                DateOfBirthDate.Items.Clear();
                DateControlHelper.SetupDayDateControlItems(ref DateOfBirthDate, DateOfBirthMonth.SelectedIndex);
                DateOfBirthDate.IsEnabled = true;

                if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                {
                    RefreshAge(true);
                }

                if (DateOfBirthMonth.SelectedIndex > 0)
                {
                    DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                }
                else
                {
                    DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                    InvalidateAge();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }


        /// <summary>
        /// Publishes the loaded client's main fields into Application.Current.Properties under
        /// fixed "Client..." keys. Other parts of the program can then read the current client
        /// without a reference to this page.
        /// </summary>
        private void SetSelectedClientSettings(ClientModel model)
        {
            try
            {
                var properties = Application.Current.Properties;
                properties["ClientName"] = model.ClientName;
                properties["ClientAgeInYears"] = model.AgeInYears;
                properties["ClientAgeInMonths"] = model.AgeInMonths;
                properties["ClientDateOfBirth"] = model.DateOfBirth;
                properties["ClientEmail"] = model.Email;
                properties["ClientGender"] = model.Gender;
                properties["ClientEthnicity"] = model.Ethnicity;
                properties["ClientLanguage"] = model.Language;
                properties["ClientFirstName"] = model.FirstName;
                properties["ClientLastName"] = model.LastName;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Reloads the client from ClientService and resets the page to its read-only layout. The
        /// showDefaultBtns argument is passed on to SetHotKeys: true resets the captions to
        /// Edit/Delete, and null keeps the current ones. DataContext is assigned last, after the
        /// notes and date controls are filled, so the bindings see the complete model.
        /// </summary>
        private void RefreshScreen(int clientID, bool? showDefaultBtns = null)
        {
            try
            {
                var clientService = new ClientService();
                // Redisplay the Client details after the save...
                SelectedClient = clientService.GetClient(clientID);
                SetSelectedClientSettings(SelectedClient);

                // The year and month lists must be filled before the SelectedIndex and
                // SelectedItem assignments below, or those values would have nothing to match.
                DateControlHelper.SetupYearDateControlItems(ref DateOfBirthYear, false);

                DateControlHelper.SetupMonthDateControlItems(ref DateOfBirthMonth);

                // The date and gender pickers are hidden here because they only appear in edit
                // mode.
                GenderComboBoxStackPanel.Visibility = Visibility.Hidden;
                DateOfBirthMonth.Visibility = Visibility.Hidden;
                DateOfBirthDate.Visibility = Visibility.Hidden;
                DateOfBirthYear.Visibility = Visibility.Hidden;

                SetHotKeys(showDefaultBtns);

                RefreshClientNotes(clientID);

                // DateOfBirth is nullable, and .Value throws InvalidOperationException when it is
                // empty. A client must therefore have a birth date for this page to load.
                int dobMonth = SelectedClient.DateOfBirth.Value.Month;
                int dobDay = SelectedClient.DateOfBirth.Value.Day;
                int dobYear = SelectedClient.DateOfBirth.Value.Year;

                // Month selection uses the index, following the index-equals-month-number rule.
                // Day and year are matched by value and item, so they depend on the items the date
                // helpers put in those lists.
                DateOfBirthMonth.SelectedIndex = dobMonth;
                DateOfBirthDate.SelectedValue = dobDay;
                DateOfBirthYear.SelectedItem = dobYear;

                // Recomputes the age text from the picker selections just made, not from the
                // model.
                RefreshAge(true);

                this.DataContext = SelectedClient;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Replaces SelectedClient.ClientNotes with a fresh list from ClientService. SelectedClient
        /// must already be loaded, or the assignment fails.
        /// </summary>
        private void RefreshClientNotes(int clientID)
        {
            try
            {
                var clientService = new ClientService();
                SelectedClient.ClientNotes = clientService.GetClientNotes(clientID);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Hides the edit inputs and shows the read-only text controls. It is the reverse of the
        /// visibility block in the Edit branch of ClientDetailsEditHyperlink_Click, so a control
        /// added to one list needs the opposite entry in the other.
        /// </summary>
        private void ReadOnlyMode()
        {
            try
            {
                ClientEmailTextBox.Visibility = Visibility.Hidden;
                EthnicityComboBox.Visibility = Visibility.Hidden;
                LanguageComboBox.Visibility = Visibility.Hidden;
                FirstNameTextBoxStackPanel.Visibility = Visibility.Hidden;
                MiddleInitialTextBoxStackPanel.Visibility = Visibility.Hidden;
                LastNameTextBoxStackPanel.Visibility = Visibility.Hidden;
                AlternateClientIDTextBox.Visibility = Visibility.Hidden;

                ClientDateOfBirth.Visibility = Visibility.Visible;
                ClientEmail.Visibility = Visibility.Visible;
                ClientEthnicity.Visibility = Visibility.Visible;
                ClientLanguage.Visibility = Visibility.Visible;
                FirstName.Visibility = Visibility.Visible;
                LastName.Visibility = Visibility.Visible;
                ClientGenderTextBlock.Visibility = Visibility.Visible;
                AlternateClientID.Visibility = Visibility.Visible;
                GenderComboBoxStackPanel.Visibility = Visibility.Hidden;
                DateOfBirthMonth.Visibility = Visibility.Hidden;
                DateOfBirthDate.Visibility = Visibility.Hidden;
                DateOfBirthYear.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Computes the age from the three date pickers, writes it to ClientAge, and returns
        /// whether AgeCalculationHelper.validateAgeDate accepts the date. Any exception leaves the
        /// result false. It is passed to ExceptionHelper only when showMsg is true, so
        /// IsSaveClientValid can use RefreshAge(false) as a quiet check.
        /// </summary>
        private bool RefreshAge(bool showMsg = true)
        {
            bool ret = false;

            try
            {
                int month = DateOfBirthMonth.SelectedIndex;
                int year = Convert.ToInt32(DateOfBirthYear.SelectedValue.ToString());
                // The day index is used as the day number, so index 0 (unselected) gives day 0.
                // That fails the date conversion below, which makes the method return false.
                int day = DateOfBirthDate.SelectedIndex;

                // The date is built by parsing text. For example, year 1990, month 3 and day 7
                // become "1990/3/7".
                DateTime dob = Convert.ToDateTime(year.ToString() + "/" + month.ToString() + "/" + day.ToString());
                int ageInYears;
                int ageInMonths;
                int ageInDays;
                // The trailing false and the ageInDays result are passed to the helper. Only years
                // and months are shown in ClientAge.
                AgeCalculationHelper.CalculateClientAge(DateTime.Today, dob, out ageInYears, out ageInMonths, out ageInDays, false);

                ClientAge.Text = AgeCalculationHelper.GetAgeText(ageInYears, ageInMonths);

                ret = AgeCalculationHelper.validateAgeDate(dob.Day.ToString(), dob.Year.ToString(), dob.Month.ToString(), false);
            }
            catch (Exception ex)
            {
                if (showMsg)
                    ExceptionHelper.LogAndThrowException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Resets the age display when the date of birth is incomplete. It does not change any
        /// selection.
        /// </summary>
        private void InvalidateAge()
        {
            try
            {
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Checks every required field, marks the failing inputs, and builds a comma-separated list
        /// of field names for one message. For example, an empty first name plus no gender gives
        /// "First Name, Gender", and the method returns false. An invalid email does not add a name
        /// to the list. It reaches ClientHelper.ShowValidationMsg only through the emailIsValid
        /// flag.
        /// </summary>
        private bool IsSaveClientValid()
        {
            bool isValid = true;

            try
            {
                string msgs = string.Empty;
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameValidationLabel.Visibility = Visibility.Visible;
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    // Adds the separator only after the first entry, so the list never starts with
                    // ", ".
                    msgs += string.IsNullOrEmpty(msgs) ? string.Empty : ", ";
                    msgs += "First Name";
                    isValid = false;
                }

                if (string.IsNullOrEmpty(LastNameTextBox.Text.Trim()))
                {
                    LastNameValidationLabel.Visibility = Visibility.Visible;
                    LastNameTextBox.BorderBrush = Brushes.Red;
                    msgs += string.IsNullOrEmpty(msgs) ? string.Empty : ", ";
                    msgs += "Last Name";
                    isValid = false;
                }

                // Index 0 of the gender box is treated as no selection, the same rule as in the
                // ethnicity and language boxes.
                if (GenderComboBox.SelectedIndex > 0) //Gender selected
                {
                    GenderValidationLabel.Visibility = Visibility.Hidden;
                }
                else //need to select a Gender
                {
                    GenderValidationLabel.Visibility = Visibility.Visible;
                    msgs += string.IsNullOrEmpty(msgs) ? string.Empty : ", ";
                    msgs += "Gender";
                    isValid = false;
                }

                // The date counts as invalid if any picker is still on index 0. Otherwise it is
                // invalid if RefreshAge(false) rejects the date or throws. Both cases add "Date of
                // Birth" to the message.
                bool ageIsValid = true;
                if (DateOfBirthYear.SelectedIndex <= 0 ||
                    DateOfBirthMonth.SelectedIndex <= 0 ||
                    DateOfBirthDate.SelectedIndex <= 0)
                {
                    DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                    ageIsValid = false;
                    isValid = false;
                }
                else if (!RefreshAge(false))
                {
                    DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                    ageIsValid = false;
                    isValid = false;
                }
                
                if (!ageIsValid)
                {
                    msgs += string.IsNullOrEmpty(msgs) ? string.Empty : ", ";
                    msgs += "Date of Birth";
                }

                bool emailIsValid = true;
                if (!ClientHelper.IsEmailValid(ClientEmailTextBox.Text))
                {
                    emailIsValid = false;
                    isValid = false;
                }

                // The message box appears only when something failed. It gets the raw picker
                // indexes so the helper can word the date problem itself.
                if (!isValid)
                {
                    int month = DateOfBirthMonth.SelectedIndex;
                    int date = DateOfBirthDate.SelectedIndex;
                    int year = DateOfBirthYear.SelectedIndex;
                    ClientHelper.ShowValidationMsg(msgs, ageIsValid, month, date, year, emailIsValid);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return isValid;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Shows or clears the required-field marker for the first name. An input made of spaces
        /// counts as empty because of the Trim. It runs on both gaining and losing focus.
        /// </summary>
        private void FirstNameChanged()
        {
            try
            {
                if (string.IsNullOrEmpty(FirstNameTextBox.Text.Trim()))
                {
                    FirstNameValidationLabel.Visibility = Visibility.Visible;
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                }
                else
                {
                    FirstNameValidationLabel.Visibility = Visibility.Hidden;
                    FirstNameTextBox.BorderBrush = Brushes.Black;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FirstNameChanged();
        }

        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            FirstNameChanged();
        }

        /// <summary>
        /// PreviewTextInput runs before the typed text is added, so the length check sees the text
        /// as it was before this keystroke. Setting Handled drops the new character. The limit
        /// itself comes from DataValidationHelper, keyed by "Client" and the column name.
        /// </summary>
        private void FirstNameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsStringLengthValid(FirstNameTextBox.Text, "Client", "FirstName"))
                {
                    MessageBox.Show("First Name cannot be greater than 50 characters", "Data not valid for new client", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Mirrors FirstNameChanged for the last name, with the same trimming and red/black border
        /// rule.
        /// </summary>
        private void LastNameChanged()
        {
            try
            {
                if (string.IsNullOrEmpty(LastNameTextBox.Text.Trim()))
                {
                    LastNameValidationLabel.Visibility = Visibility.Visible;
                    LastNameTextBox.BorderBrush = Brushes.Red;
                }
                else
                {
                    LastNameValidationLabel.Visibility = Visibility.Hidden;
                    LastNameTextBox.BorderBrush = Brushes.Black;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void LastNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            LastNameChanged();
        }
        private void LastNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            LastNameChanged();
        }

        /// <summary>
        /// Same pre-insert length check as the first name, keyed to the LastName column.
        /// </summary>
        private void LastNameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsStringLengthValid(LastNameTextBox.Text, "Client", "LastName"))
                {
                    MessageBox.Show("Last Name cannot be greater than 50 characters", "Data not valid for new client", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same pre-insert length check, keyed to the AlternateClientID column.
        /// </summary>
        private void AlternateClientIDTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsStringLengthValid(AlternateClientIDTextBox.Text, "Client", "AlternateClientID"))
                {
                    MessageBox.Show("Alternate Client ID cannot be greater than 50 characters", "Data not valid for new client", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void DateOfBirthYear_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The null checks guard against SelectionChanged firing while InitializeComponent is still
        /// assigning the named controls. Any exception here is ignored, so a bad date selection
        /// never reaches ExceptionHelper from this handler.
        /// </summary>
        private void DateOfBirthYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (DateOfBirthDate != null && DateOfBirthMonth != null && DateOfBirthYear != null)
                {
                    // Recomputes the age only when all three parts are chosen. The following check
                    // shows or hides the warning based on the same three conditions.
                    if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                    {
                        RefreshAge(true);
                    }

                    if (DateOfBirthDate.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthYear.SelectedIndex > 0)
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                        InvalidateAge();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds the day list whenever the month changes, and keeps the chosen day if it still
        /// exists. For example, if day index 31 was chosen and the rebuilt list has only 31 items,
        /// index 31 is out of range and the selection falls back to 0. The warning then appears and
        /// the age resets.
        /// </summary>
        private void DateOfBirthMonthChanged()
        {
            try
            {
                if (DateOfBirthDate != null && DateOfBirthMonth != null && DateOfBirthYear != null)
                {
                    // The day is saved before Clear, because clearing the items resets the
                    // ComboBox selection.
                    int day = DateOfBirthDate.SelectedIndex > 0 ? DateOfBirthDate.SelectedIndex : 0;
                    DateOfBirthDate.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref DateOfBirthDate, DateOfBirthMonth.SelectedIndex);
                    DateOfBirthDate.IsEnabled = true;
                    DateOfBirthDate.SelectedIndex = day >= DateOfBirthDate.Items.Count ? 0 : day;

                    if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                    {
                        RefreshAge(true);
                    }

                    if (DateOfBirthDate.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthYear.SelectedIndex > 0)
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                        InvalidateAge();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Also runs on focus loss, so the day list and warning are rechecked even if no selection
        /// change was raised.
        /// </summary>
        private void DateOfBirthMonth_LostFocus(object sender, RoutedEventArgs e)
        {
            DateOfBirthMonthChanged();
        }

        private void DateOfBirthMonth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DateOfBirthMonthChanged();
        }

        private void DateOfBirthDate_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Choosing a day enables the year picker. The rest repeats the same age refresh and
        /// warning logic used for the year and month.
        /// </summary>
        private void DateOfBirthDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (DateOfBirthDate != null && DateOfBirthMonth != null && DateOfBirthYear != null)
                {
                    DateOfBirthYear.IsEnabled = true;

                    if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                    {
                        RefreshAge(true);
                    }

                    if (DateOfBirthDate.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthYear.SelectedIndex > 0)
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                        InvalidateAge();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Checks the gender only when the box loses focus, using the same index-0 rule as
        /// IsSaveClientValid.
        /// </summary>
        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GenderComboBox.SelectedIndex > 0) //Gender selected
                {
                    GenderValidationLabel.Visibility = Visibility.Hidden;
                }
                else
                {
                    GenderValidationLabel.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Same pre-insert length check, keyed to the Email column.
        /// </summary>
        private void ClientEmailTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!DataValidationHelper.IsStringLengthValid(ClientEmailTextBox.Text, "Client", "Email"))
                {
                    MessageBox.Show("Email cannot be greater than 100 characters", "Data not valid for new client", MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Acts as Edit or Save depending on the current caption. Edit swaps to the input controls,
        /// copies the client's values into them and switches the captions and hotkeys to
        /// Save/Cancel. Save runs only if IsSaveClientValid passes. It then persists the changes,
        /// reloads with Edit/Delete captions and returns to read-only mode. A caption with neither
        /// word does nothing.
        /// </summary>
        private void ClientDetailsEditHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ClientDetailsEditButton.Content.ToString().Contains("Edit"))
                {
                    ClientEmailTextBox.Visibility = Visibility.Visible;
                    EthnicityComboBox.Visibility = Visibility.Visible;
                    LanguageComboBox.Visibility = Visibility.Visible;
                    FirstNameTextBoxStackPanel.Visibility = Visibility.Visible;
                    MiddleInitialTextBoxStackPanel.Visibility = Visibility.Visible;
                    LastNameTextBoxStackPanel.Visibility = Visibility.Visible;
                    AlternateClientIDTextBox.Visibility = Visibility.Visible;
                    
                    ClientDateOfBirth.Visibility = Visibility.Hidden;
                    ClientEmail.Visibility = Visibility.Hidden;
                    ClientEthnicity.Visibility = Visibility.Hidden;
                    ClientLanguage.Visibility = Visibility.Hidden;
                    FirstName.Visibility = Visibility.Hidden;
                    LastName.Visibility = Visibility.Hidden;
                    ClientGenderTextBlock.Visibility = Visibility.Hidden;
                    AlternateClientID.Visibility = Visibility.Hidden;
                    GenderComboBoxStackPanel.Visibility = Visibility.Visible;
                    DateOfBirthMonth.Visibility = Visibility.Visible;
                    DateOfBirthDate.Visibility = Visibility.Visible;
                    DateOfBirthYear.Visibility = Visibility.Visible;

                    // Uses .Value, so this also requires a stored birth date.
                    int month = SelectedClient.DateOfBirth.Value.Month;
                    int day = SelectedClient.DateOfBirth.Value.Day;
                    int year = SelectedClient.DateOfBirth.Value.Year;

                    // The month is set first and RefreshDate rebuilds the day list for it. Only
                    // then is the day value selected, because RefreshDate clears the day items.
                    DateOfBirthMonth.SelectedIndex = month;
                    RefreshDate();

                    DateOfBirthDate.IsEnabled = true;
                    DateOfBirthDate.SelectedValue = day;

                    DateOfBirthYear.IsEnabled = true;
                    DateOfBirthYear.SelectedItem = year;

                    // Maps the stored gender text to a combo box position. Any other value,
                    // including null, leaves the current selection. IsSaveClientValid then reports
                    // gender as missing if that selection is 0.
                    switch (SelectedClient.Gender)
                    {
                        case "Male":
                            GenderComboBox.SelectedIndex = 1;
                            break;
                        case "Female":
                            GenderComboBox.SelectedIndex = 2;
                            break;
                    }

                    // These indexes must stay in the same order as the EthnicityComboBox items,
                    // because SaveClient reads the item text back, not the index.
                    switch (SelectedClient.Ethnicity)
                    {
                        case "American Indian/Alaska Native":
                            EthnicityComboBox.SelectedIndex = 1;
                            break;
                        case "Asian":
                            EthnicityComboBox.SelectedIndex = 2;
                            break;
                        case "Black/African American":
                            EthnicityComboBox.SelectedIndex = 3;
                            break;
                        case "Hispanic/Latino":
                            EthnicityComboBox.SelectedIndex = 4;
                            break;
                        case "Native Hawaiian/Pacific Islander":
                            EthnicityComboBox.SelectedIndex = 5;
                            break;
                        case "White":
                            EthnicityComboBox.SelectedIndex = 6;
                            break;
                        case "Other":
                            EthnicityComboBox.SelectedIndex = 7;
                            break;
                    }

                    #region Language Cases
                    // Same mapping for languages. Each number is the item's position in
                    // LanguageComboBox, with 0 as the empty choice. A language not listed here
                    // leaves the box unchanged.
                    switch (SelectedClient.Language)
                    {
                        case "Aboriginal/Torres Strait Islander":
                            LanguageComboBox.SelectedIndex = 1;
                            break;
                        case "Arabic":
                            LanguageComboBox.SelectedIndex = 2;
                            break;
                        case "Arabic Including Lebanese":
                            LanguageComboBox.SelectedIndex = 3;
                            break;
                        case "Armenian":
                            LanguageComboBox.SelectedIndex = 4;
                            break;
                        case "Asian Other":
                            LanguageComboBox.SelectedIndex = 5;
                            break;
                        case "Bengali":
                            LanguageComboBox.SelectedIndex = 6;
                            break;
                        case "Bosnian":
                            LanguageComboBox.SelectedIndex = 7;
                            break;
                        case "Cantonese":
                            LanguageComboBox.SelectedIndex = 8;
                            break;
                        case "Chinese":
                            LanguageComboBox.SelectedIndex = 9;
                            break;
                        case "Croatian":
                            LanguageComboBox.SelectedIndex = 10;
                            break;
                        case "English":
                            LanguageComboBox.SelectedIndex = 11;
                            break;
                        case "Farsi":
                            LanguageComboBox.SelectedIndex = 12;
                            break;
                        case "Filipino":
                            LanguageComboBox.SelectedIndex = 13;
                            break;
                        case "French":
                            LanguageComboBox.SelectedIndex = 14;
                            break;
                        case "Greek":
                            LanguageComboBox.SelectedIndex = 15;
                            break;
                        case "Gujarati":
                            LanguageComboBox.SelectedIndex = 16;
                            break;
                        case "Haitian (Creole)":
                            LanguageComboBox.SelectedIndex = 17;
                            break;
                        case "Hindi":
                            LanguageComboBox.SelectedIndex = 18;
                            break;
                        case "Hmong":
                            LanguageComboBox.SelectedIndex = 19;
                            break;
                        case "Italian":
                            LanguageComboBox.SelectedIndex = 20;
                            break;
                        case "Japanese":
                            LanguageComboBox.SelectedIndex = 21;
                            break;
                        case "Khmer":
                            LanguageComboBox.SelectedIndex = 22;
                            break;
                        case "Korean":
                            LanguageComboBox.SelectedIndex = 23;
                            break;
                        case "Mandarin":
                            LanguageComboBox.SelectedIndex = 24;
                            break;
                        case "Maori/Pacific Islander":
                            LanguageComboBox.SelectedIndex = 25;
                            break;
                        case "Native American":
                            LanguageComboBox.SelectedIndex = 26;
                            break;
                        case "Polish":
                            LanguageComboBox.SelectedIndex = 27;
                            break;
                        case "Portuguese":
                            LanguageComboBox.SelectedIndex = 28;
                            break;
                        case "Punjabi":
                            LanguageComboBox.SelectedIndex = 29;
                            break;
                        case "Russian":
                            LanguageComboBox.SelectedIndex = 30;
                            break;
                        case "Spanish":
                            LanguageComboBox.SelectedIndex = 31;
                            break;
                        case "Urdu":
                            LanguageComboBox.SelectedIndex = 32;
                            break;
                        case "Vietnamese":
                            LanguageComboBox.SelectedIndex = 33;
                            break;
                        case "Other":
                            LanguageComboBox.SelectedIndex = 34;
                            break;
                    }
                    #endregion

                    // Switches the captions to Save/Cancel and binds Alt+S/Alt+C. From now on the
                    // two click handlers take their save and cancel branches.
                    SetHotKeys(false);
                }
                else if (ClientDetailsEditButton.Content.ToString().Contains("Save") && IsSaveClientValid())
                {
                    SaveClient();
                    // Passing true resets the captions to Edit/Delete. ReadOnlyMode then restores
                    // the text-only layout that RefreshScreen does not fully restore.
                    RefreshScreen(SelectedClient.ClientID, true);
                    ReadOnlyMode();
                    OnClientDetailsModifiedEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// In edit mode this is Cancel: it reloads the stored client and discards unsaved input. In
        /// read-only mode it is Delete: it asks for a Yes/No confirmation, deletes through
        /// ClientService and raises ClientDeleteEvent. Errors are shown to the user here rather
        /// than rethrown.
        /// </summary>
        private void ClientDetailsDeleteHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ClientDetailsDeleteButton.Content.ToString().Contains("Cancel"))
                {
                    // The client is reloaded from the id saved by the constructor, not from
                    // SelectedClient, so the page always returns to the client it was opened for.
                    RefreshScreen(Convert.ToInt32(Application.Current.Properties["ClientID"]), true);
                    ReadOnlyMode();
                }
                else if (ClientDetailsDeleteButton.Content.ToString().Contains("Delete"))
                {
                    MessageBoxResult deleteResult = MessageBox.Show("Are you sure you want to delete this client?", "Delete Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (deleteResult == MessageBoxResult.Yes)
                    {
                        var clientService = new ClientService();
                        clientService.DeleteClient(SelectedClient.ClientID);

                        // After a delete, the captions are set to the edit-mode text. This is a
                        // direct Content change, without the access-key tooltips or hotkeys that
                        // SetHotKeys would add.
                        ClientDetailsEditButton.Content = "_Save";
                        ClientDetailsDeleteButton.Content = "_Cancel";

                        // Tell the parent page the client was deleted...
                        OnClientDeleteEvent();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Public entry point that runs the same logic as the Delete/Cancel button. Which branch it
        /// takes depends on the caption at the moment it is called.
        /// </summary>
        public void ClientDeleted(object sender, RoutedEventArgs e)
        {
            try
            {
                ClientDetailsDeleteHyperlink_Click(sender, e);

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Asks ClientService to generate the printout of all notes for the stored client id. The
        /// cursor is restored after the catch, so a failed print still clears the wait cursor.
        /// </summary>
        private void PrintAllNotes_Click(object sender, RoutedEventArgs e)
        {
            Cursor prevCursor = this.Cursor;
            this.Cursor = Cursors.Wait;

            try
            {
                var clientService = new ClientService();
                clientService.GeneratePrintAllNotes(Convert.ToInt32(Application.Current.Properties["ClientID"]));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error printing notes",
                    "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            this.Cursor = prevCursor;
        }

        /// <summary>
        /// ShowDialog blocks until the add-note window closes. RefreshScreen then reloads the
        /// client and its notes, and the null argument keeps the current button captions and
        /// matching hotkeys.
        /// </summary>
        private void AddNewClientNoteHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var detailWindow = new AddNewClientNoteWindow();
                detailWindow.ShowDialog();
                // Refresh the Client Note list after the dialog closes...
                RefreshScreen(Convert.ToInt32(Application.Current.Properties["ClientID"]));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Opening a note happens on selection change, not on double-click. The note's id and text
        /// are put into Application.Current.Properties before the edit window opens, and the client
        /// is reloaded after it closes. A change that clears the selection gives a null item and
        /// does nothing.
        /// </summary>
        private void ClientNotesListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ClientNoteModel selectedClientNote = (ClientNoteModel)(sender as ListView).SelectedItem;
                if (selectedClientNote != null)
                {
                    Application.Current.Properties["ClientNoteID"] = selectedClientNote.ClientNoteID;
                    Application.Current.Properties["ClientNote"] = selectedClientNote.Note;

                    var detailWindow = new EditClientNoteWindow(selectedClientNote);
                    detailWindow.ShowDialog();
                    RefreshScreen(Convert.ToInt32(Application.Current.Properties["ClientID"]));
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }


        #region Client Notes Sorting

        /// <summary>
        /// Remembers the last clicked header and its direction. A second click on the same column
        /// then reverses the sort, and the previous column's arrow can be cleared.
        /// </summary>
        GridViewColumnHeader _lastClientNotesHeaderClicked = null;
        ListSortDirection _lastClientNotesDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Sorts the notes by the clicked column and shows an up or down arrow template on it. A
        /// new column always starts ascending, and the same column alternates, for example
        /// Ascending, Descending, Ascending. Clicks on the padding header, the filler area after
        /// the last column, are ignored.
        /// </summary>
        private void ClientNotesListViewHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader currentHeader = e.OriginalSource as GridViewColumnHeader;
            if (currentHeader != null && currentHeader.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;

                if (!Equals(currentHeader, _lastClientNotesHeaderClicked))
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (_lastClientNotesDirection == ListSortDirection.Ascending)
                        direction = ListSortDirection.Descending;
                    else
                        direction = ListSortDirection.Ascending;
                }


                // The sort key is the property path of the column's DisplayMemberBinding, so only
                // columns defined with a plain Binding can be sorted this way.
                string sortBy = ((Binding)currentHeader.Column.DisplayMemberBinding).Path.Path;

                Sort(sortBy, direction, ClientNotesListView.ItemsSource);


                if (direction == ListSortDirection.Ascending)
                {
                    currentHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else
                {
                    currentHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }

                // Removes the arrow from the previously sorted column, so only one header shows a
                // direction at a time.
                if (_lastClientNotesHeaderClicked != null && !Equals(_lastClientNotesHeaderClicked, currentHeader))
                {
                    _lastClientNotesHeaderClicked.Column.HeaderTemplate = null;
                }

                _lastClientNotesHeaderClicked = currentHeader;
                _lastClientNotesDirection = direction;
            }
        }

        /// <summary>
        /// Sorts the default collection view of the notes list, not the list itself. Clearing first
        /// keeps a single sort key, so a new column replaces the old order instead of adding a
        /// secondary sort. Other controls bound to the same default view see the same order.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction, IEnumerable source)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(source);


            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }

        #endregion

        #endregion

    }
}
