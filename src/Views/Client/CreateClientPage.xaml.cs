/*
 * Runs a WPF page for entering a new client and saving it through ClientService. Field handlers
 * flag blank or overlong input as the user moves between controls, and the date-of-birth combo
 * boxes unlock in the order month, then day, then year while a displayed age is kept in step with
 * them. Each of the three save actions, whether clicked or pressed as an Alt hot key, runs the
 * same full validation, builds a ClientModel, inserts it, and on success raises its own event.
 * Cancel only raises an event, leaving the hosting code to act on each outcome.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Services;
using Dravitec.Models;
using Dravitec.Helpers;





namespace Dravitec.Views
{
    public partial class CreateClientPage : Page
    {
        /// <summary>
        /// Raised after a successful plain save; the two save events below and the cancel event
        /// follow the same pattern of a null check, a direct invoke, and logging and rethrowing
        /// through ExceptionHelper if a subscriber throws.
        /// </summary>
        public event EventHandler ClientCreatedEvent;
        protected void OnClientCreatedEvent()
        {
            try
            {
                if (ClientCreatedEvent != null)
                {
                    ClientCreatedEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndThrowException(x);
            }
        }

        /// <summary>
        /// Raised after a successful save started by the Save and New button or Alt+N.
        /// </summary>
        public event EventHandler ClientSaveCreatedEvent;
        protected void OnClientSaveCreatedEvent()
        {
            try
            {
                if (ClientSaveCreatedEvent != null)
                {
                    ClientSaveCreatedEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndThrowException(x);
            }
        }

        /// <summary>
        /// Raised after a successful save started by the Save and Create Admission button or Alt+A.
        /// </summary>
        public event EventHandler ClientStartCreatedEvent;
        protected void OnClientStartCreatedEvent()
        {
            try
            {
                if (ClientStartCreatedEvent != null)
                {
                    ClientStartCreatedEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndThrowException(x);
            }
        }

        /// <summary>
        /// Raised by the Cancel button or Alt+C; nothing on the page is cleared or reset before it
        /// fires.
        /// </summary>
        public event EventHandler ClientCancelEvent;
        protected void OnClientCancelEvent()
        {
            try
            {
                if (ClientCancelEvent != null)
                {
                    ClientCancelEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndThrowException(x);
            }
        }

        public CreateClientPage()
        {
            try
            {
                // Must run first, because every named control used below is assigned by
                // InitializeComponent.
                InitializeComponent();
                //Help Screen
                System.Windows.Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.CreateClient);
                //Bind Dropdowns
                DateControlHelper.SetupYearDateControlItems(ref DateOfBirthYear, false);
                DateControlHelper.SetupMonthDateControlItems(ref DateOfBirthMonth);
                //Disable other dropdowns
                DateOfBirthDate.IsEnabled = false;
                // Day and year start disabled so the date is entered month first: a month change
                // enables the day box, and a day change enables the year box.
                DateOfBirthYear.IsEnabled = false;
                // Hot keys are registered last, after the controls and their handlers exist.
                SetHotKeys();
            }
            catch (Exception x)
            {
                ExceptionHelper.LogAndThrowException(x);
            }
        }

        /// <summary>
        /// Registers Alt+S, Alt+N, Alt+A and Alt+C as page-level command bindings that run the same
        /// click handlers as the buttons, so a hot key goes through the same validation and save
        /// path. A new RoutedCommand is created for each gesture, because reusing one command would
        /// route every gesture to the first binding's handler. The click handlers can be passed as
        /// Executed handlers because ExecutedRoutedEventArgs derives from RoutedEventArgs.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand routerEventHandler = new RoutedCommand();
                //Alt S : Save
                routerEventHandler.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.S, System.Windows.Input.ModifierKeys.Alt));
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(routerEventHandler, this.SaveClientButton_Click));
                //Alt N : Save and New
                routerEventHandler = new RoutedCommand();
                routerEventHandler.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.N, System.Windows.Input.ModifierKeys.Alt));
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(routerEventHandler, this.SaveCreateClientButton_Click));
                // Alt A : Save and Create Admission
                routerEventHandler = new RoutedCommand();
                routerEventHandler.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.A, System.Windows.Input.ModifierKeys.Alt));
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(routerEventHandler, this.CreateStartAdminButton_Click));
                //Alt C : Cancel
                routerEventHandler = new RoutedCommand();
                routerEventHandler.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.C, System.Windows.Input.ModifierKeys.Alt));
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(routerEventHandler, this.CancelButton_Click));        
            }
            catch (System.Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #region Validation Event Handlers 
        #region First Name
        private void FirstNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trimming means text made only of spaces counts as blank, the same rule
                // IsSaveClientValid applies at save time.
                if (FirstNameTextBox.Text.Trim() == string.Empty)
                {
                    FirstNameValidationLabel.Visibility = Visibility.Visible;
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void FirstNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                FirstNameValidationLabel.Visibility = Visibility.Hidden;
                // ClearValue drops the local red brush so the border falls back to its style or
                // default value, instead of being painted a fixed colour.
                FirstNameTextBox.ClearValue(Control.BorderBrushProperty);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// PreviewTextInput runs before the typed text is added, so the length check looks at the
        /// text as it stood before this keystroke, and setting Handled rejects the new input. The
        /// limit itself comes from DataValidationHelper for the Client table's FirstName column,
        /// not from this page; the last-name, alternate ID and email handlers work the same way
        /// with their own columns.
        /// </summary>
        private void FirstNameTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion
        #region LastName
        private void LastNameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same blank check and red-border marking as the first name, kept in line with the
                // Last Name rule in IsSaveClientValid.
                if (LastNameTextBox.Text.Trim() == string.Empty)
                {
                    LastNameValidationLabel.Visibility = Visibility.Visible;
                    LastNameTextBox.BorderBrush = Brushes.Red;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void LastNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                LastNameValidationLabel.Visibility = Visibility.Hidden;
                LastNameTextBox.ClearValue(Control.BorderBrushProperty);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void LastNameTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion 
        #region DOB
        /// <summary>
        /// Rebuilds the day list for the newly chosen month while keeping the current day where it
        /// still fits, then refreshes the age or shows the date-of-birth warning. Both month
        /// handlers call it, so losing focus and changing the selection give the same result.
        /// </summary>
        private void DateOfBirthMonthChanged()
        {
            try
            {
                // The null checks let the handler return quietly if it runs before every combo box
                // field is assigned, which can happen while InitializeComponent is still loading
                // the XAML.
                if (DateOfBirthDate != null && DateOfBirthMonth != null && DateOfBirthYear != null)
                {
                    // A negative index, meaning nothing selected, is stored as 0 so it can be
                    // restored as no day.
                    int dateIndex = DateOfBirthDate.SelectedIndex > 0 ? DateOfBirthDate.SelectedIndex : 0;
                    DateOfBirthDate.Items.Clear();
                    DateControlHelper.SetupDayDateControlItems(ref DateOfBirthDate, DateOfBirthMonth.SelectedIndex);
                    DateOfBirthDate.IsEnabled = true;
                    // The old day index survives only if it exists in the rebuilt list: with 30
                    // items, an old index of 30 or more falls back to 0. Changing SelectedIndex
                    // here normally raises DateOfBirthDate_SelectionChanged, which in turn enables
                    // the year box.
                    DateOfBirthDate.SelectedIndex = dateIndex >= DateOfBirthDate.Items.Count ? 0 : dateIndex;

                    // An age is computed only when all three parts hold a real choice, since index
                    // 0 is treated throughout as no selection.
                    if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }

                    if (DateOfBirthDate.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthYear.SelectedIndex > 0)
                    {
                        this.DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        // If any part is unset, the warning shows and the displayed age is reset
                        // so a stale value is not left on screen.
                        this.DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                        this.InvalidateAge(); //Set age to 0
                    }
                }
            }
            catch (Exception)
            {
            }
        }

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
        /// Selecting a day enables the year box, refreshes the age once year, month and day are all
        /// chosen, and shows or hides the date-of-birth warning based on the day alone.
        /// </summary>
        private void DateOfBirthDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (DateOfBirthMonth != null && DateOfBirthMonth != null && DateOfBirthYear != null)
                {
                    DateOfBirthYear.IsEnabled = true;
                    if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }

                    if (DateOfBirthDate.SelectedIndex > 0)
                    {
                        this.DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        this.DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                        this.InvalidateAge(); //Set age to 0
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void DateOfBirthYear_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the age once all three parts are chosen, then updates the warning from the
        /// year selection alone. That update is skipped while the displayed year item has empty
        /// text.
        /// </summary>
        private void DateOfBirthYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (DateOfBirthMonth != null && DateOfBirthMonth != null && DateOfBirthYear != null)
                {
                    if (DateOfBirthYear.SelectedIndex > 0 && DateOfBirthMonth.SelectedIndex > 0 && DateOfBirthDate.SelectedIndex > 0)
                    {
                        RefreshAge();
                    }

                    if (!string.IsNullOrEmpty(DateOfBirthYear.SelectionBoxItem.ToString()))
                    {
                        if (DateOfBirthYear.SelectedIndex > 0)
                        {
                            this.DateOfBirthValidationLabel.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            this.DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                            this.InvalidateAge(); //Set age to 0
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion 
        #region AlternateClientID
        /// <summary>
        /// Blocks input once the alternate ID reaches the length allowed for the Client
        /// AlternateClientID column; the message shown names 50 characters.
        /// </summary>
        private void AlternateClientIDTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion 
        #region Email 
        /// <summary>
        /// Blocks input once the email reaches the length allowed for the Client Email column. The
        /// email format is checked only at save time, in IsSaveClientValid.
        /// </summary>
        private void ClientEmailTextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion 
        #region Gender 
        /// <summary>
        /// Gender is required, and index 0 counts as unset. Unlike the name fields, this only
        /// toggles the label and leaves the border alone.
        /// </summary>
        private void GenderComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GenderComboBox.SelectedIndex > 0)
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
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                   "Error Occurred",
                   "Inputs invalid, please check and retry.",
                   MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion 
        #endregion 
        /// <summary>
        /// Checks every required field at once, marking each failing control, and returns false if
        /// any check fails. A combined message is shown only when something fails. Failing field
        /// names are collected in errorFields; the email result and the date indexes are passed to
        /// ClientHelper.ShowValidationMsg separately so it can word those cases itself.
        /// </summary>
        private bool IsSaveClientValid()
        {
            bool isValid = true;
            try
            {
                string errorFields = string.Empty;
                if (FirstNameTextBox.Text.Trim() == string.Empty)
                {
                    FirstNameValidationLabel.Visibility = Visibility.Visible;
                    FirstNameTextBox.BorderBrush = Brushes.Red;
                    // Each name is added with a comma separator except the first, so a missing
                    // first name and gender gives "First Name, Gender".
                    errorFields += (string.IsNullOrEmpty(errorFields) ? string.Empty : ", ") + "First Name";
                    isValid = false;
                }

                if (LastNameTextBox.Text.Trim() == string.Empty)
                {
                    LastNameValidationLabel.Visibility = Visibility.Visible;
                    LastNameTextBox.BorderBrush = Brushes.Red;
                    errorFields += (string.IsNullOrEmpty(errorFields) ? string.Empty : ", ") + "Last Name";
                    isValid = false;
                }
                if (GenderComboBox.SelectedIndex > 0)
                {
                    GenderValidationLabel.Visibility = Visibility.Hidden;
                }
                else
                {
                    GenderValidationLabel.Visibility = Visibility.Visible;
                    errorFields += (string.IsNullOrEmpty(errorFields) ? string.Empty : ", ") + "Gender";
                    isValid = false;
                }

                bool isDOBValid = true;
                // Any date part at 0 or -1 fails without trying to build a date; only a full
                // selection goes on to RefreshAge.
                if (DateOfBirthYear.SelectedIndex <= 0 || DateOfBirthMonth.SelectedIndex <= 0 || DateOfBirthDate.SelectedIndex <= 0)
                {
                    DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                    isDOBValid = false;
                    isValid = false;
                }
                else
                {
                    // showMsg is false here, so an unparseable date returns false instead of
                    // throwing, and the answer also depends on
                    // AgeCalculationHelper.validateAgeDate.
                    if (!RefreshAge(false))
                    {
                        DateOfBirthValidationLabel.Visibility = Visibility.Visible;
                        isDOBValid = false;
                        isValid = false;
                    }
                }

                if (!isDOBValid)
                {
                    errorFields += (string.IsNullOrEmpty(errorFields) ? string.Empty : ", ") + "Date of Birth";
                }

                bool isEmailValid = true;
                // An invalid email marks the form invalid but adds no name to errorFields; its
                // failure reaches the message only through the isEmailValid flag.
                if (!ClientHelper.IsEmailValid(ClientEmailTextBox.Text))
                {
                    isEmailValid = false;
                    isValid = false;
                }

                if (!isValid)
                {
                    int monthIndex = DateOfBirthMonth.SelectedIndex;
                    int dateIndex = DateOfBirthDate.SelectedIndex;
                    int yearIndex = DateOfBirthYear.SelectedIndex;
                    ClientHelper.ShowValidationMsg(errorFields, isDOBValid, monthIndex, dateIndex, yearIndex, isEmailValid);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return isValid;
        }

        /// <summary>
        /// Builds the date of birth from the three combo boxes, writes the computed
        /// years-and-months age into ClientAge, and returns whether AgeCalculationHelper accepts
        /// the date. With showMsg true a failure is logged and rethrown; with false it is swallowed
        /// and false is returned.
        /// </summary>
        private bool RefreshAge(bool showMsg = true)
        {
            bool isValidDate = false;
            try
            {
                int month = DateOfBirthMonth.SelectedIndex;
                // The year comes from the selected value, while month and day come from selection
                // indexes, so index 3 means the third month and day index 15 means day 15.
                int year = Convert.ToInt32(DateOfBirthYear.SelectedValue.ToString());
                int day = DateOfBirthDate.SelectedIndex;
                // The text "year/month/day" is parsed with Convert.ToDateTime under the current
                // culture; for example 1990, 3 and 15 give "1990/3/15". A combination that is not
                // a real date makes the parse throw, which lands in the catch below.
                DateTime dob = Convert.ToDateTime(year.ToString() + "/" + month.ToString() + "/" + day.ToString());
                int y, m, d;
                // The age is measured against today's date. The y and m results feed the displayed
                // text, while d is not used.
                AgeCalculationHelper.CalculateClientAge(DateTime.Today, dob, out y, out m, out d, false);
                ClientAge.Text = AgeCalculationHelper.GetAgeText(y, m);
                // The date is passed back as separate day, year and month strings, read from the
                // parsed DateTime rather than from the combo boxes.
                isValidDate = AgeCalculationHelper.validateAgeDate(dob.Day.ToString(), dob.Year.ToString(), dob.Month.ToString(), false);
            }
            catch (Exception ex)
            {
                if (showMsg)
                {
                    ExceptionHelper.LogAndThrowException(ex);
                }
            }
            return isValidDate;
        }

        private void InvalidateAge()
        {
            try
            {
                // Puts the zero age text in place of any earlier computed age whenever the date of
                // birth becomes incomplete.
                ClientAge.Text = "0 years 0 months";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #region Buttons 
        /// <summary>
        /// Only raises ClientCancelEvent; typed data stays in the controls.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OnClientCancelEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                 "Error Occurred",
                 "Inputs invalid, please check and retry.",
                 MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SaveClientButton_Click(object sender, RoutedEventArgs e)
        {
            // The cursor is saved before the try so the last line can restore it whether the save
            // succeeded, failed validation or threw.
            Cursor cur = this.Cursor;
            try
            {
                if (IsSaveClientValid())
                {
                    // The wait cursor is set only after validation passes, so a failed validation
                    // never shows it.
                    this.Cursor = Cursors.Wait;
                    // ClientCreatedEvent is raised only when the insert reports success; a false
                    // result leaves the page as it is with no message from this handler.
                    if (SaveClient())
                    {
                        OnClientCreatedEvent();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                 "Error Occurred",
                 "Inputs invalid, please check and retry.",
                 MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            this.Cursor = cur;
        }

        /// <summary>
        /// Same flow as SaveClientButton_Click, validation, wait cursor, save and cursor restore,
        /// but on success it raises ClientSaveCreatedEvent.
        /// </summary>
        private void SaveCreateClientButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor cur = this.Cursor;
            try
            {
                if (IsSaveClientValid())
                {
                    this.Cursor = Cursors.Wait;
                    if (SaveClient())
                    {
                        OnClientSaveCreatedEvent();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                 "Error Occurred",
                 "Inputs invalid, please check and retry.",
                 MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            this.Cursor = cur;
        }

        /// <summary>
        /// Same flow again, raising ClientStartCreatedEvent on success.
        /// </summary>
        private void CreateStartAdminButton_Click(object sender, RoutedEventArgs e)
        {
            Cursor cur = this.Cursor;
            try
            {
                if (IsSaveClientValid())
                {
                    this.Cursor = Cursors.Wait;
                    if (SaveClient())
                    {
                        OnClientStartCreatedEvent();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn,
                 "Error Occurred",
                 "Inputs invalid, please check and retry.",
                 MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            this.Cursor = cur;
        }
        #endregion 
        #region Save Data
        /// <summary>
        /// Copies the form into a new ClientModel and inserts it through ClientService, returning
        /// the service's result. It expects IsSaveClientValid to have passed first, because the
        /// date conversion below throws on empty or placeholder selections, and that exception is
        /// logged and rethrown to the calling button handler.
        /// </summary>
        private bool SaveClient()
        {
            bool isResult = false;
            try
            {
                ClientModel cmClient = new ClientModel();
                cmClient.AlternateClientID = AlternateClientIDTextBox.Text;
                cmClient.FirstName = FirstNameTextBox.Text;
                cmClient.MiddleInitial = MiddleInitialTextBox.Text;
                cmClient.LastName = LastNameTextBox.Text;
                cmClient.Email = ClientEmailTextBox.Text;
                // Gender is taken from the combo box text as shown, without trimming, while
                // ethnicity and language below are trimmed.
                cmClient.Gender = GenderComboBox.Text;
                // Ethnicity and language are optional: index 0 leaves the model's property
                // unassigned rather than storing the placeholder text.
                if (EthnicityComboBox.SelectedIndex > 0)
                {
                    cmClient.Ethnicity = EthnicityComboBox.Text.Trim();
                }
                if (LanguageComboBox.SelectedIndex > 0)
                {
                    cmClient.Language = LanguageComboBox.Text.Trim();
                }

                // The year and day are parsed from the displayed text while the month uses its
                // selection index, matching how RefreshAge reads the month.
                cmClient.DateOfBirth = new DateTime(Convert.ToInt32(DateOfBirthYear.Text),
                                                    DateOfBirthMonth.SelectedIndex, Convert.ToInt32(DateOfBirthDate.Text));
                // Every client created on this page starts as active.
                cmClient.IsActive = true;
                ClientService csClient = new ClientService();
                // The service's boolean result decides whether the caller raises its success
                // event.
                isResult = csClient.InsertClient(cmClient);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return isResult;
        }
        #endregion
    }
}
