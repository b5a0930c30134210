/*
 * Opens a dialog where the user picks a rating form for the current client and fills it in on a
 * page shown in an inner frame. Client details and the selected form's key are passed through
 * Application.Current.Properties. SharedNewFormTasks fills the combo box and greys out forms
 * outside the client's age range. Picking a form creates that form's page and subscribes to its
 * created event, which closes the window. On closing, ViewDataReady compares the page's entries
 * with a baseline record, and the user may save, discard or stay. The help index in force before
 * the window opened is put back once it has closed.
 */
using Dravitec.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Dravitec.Services;
using Dravitec.Models;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Microsoft.VisualBasic;
using System.Windows.Threading;

namespace Dravitec.Views.Form
{
    public partial class AddNewFormWindow
    {
        /// <summary>
        /// Placeholder added as a plain string at index 0 of FormComboBox, so every check of
        /// SelectedIndex &gt; 0 means a real form is chosen.
        /// </summary>
        private const string NOT_SELECTED = "[Select One]";

        private List<FormModel> mFormTypes;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the help index in
        /// force before SharedNewFormTasks overwrites it; Window_Closed puts it back.
        /// </summary>
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        /// <summary>
        /// One field per form type holds the most recently created page of that type. Only the one
        /// matching the current "FormID" property is the page on screen, and the later switches
        /// pick the field by that key.
        /// </summary>
        private AddNewAdultOPage addNewAdultOPage;
        private AddNewAdultSPage addNewAdultSPage;
        private AddNewP521Page addNewP521page;
        private AddNewPPC05Page addNewPPC05Page;
        private AddNewT521Page addNewT521page;
        private AddNewTDP25Page addNewTDP25page;



        /// <summary>
        /// Binds F1 to the help handler at window level, so the key works wherever focus sits
        /// inside this window.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand newHomePageCommand = new RoutedCommand();
                newHomePageCommand.InputGestures.Add(new KeyGesture(Key.F1));
                CommandBindings.Add(new CommandBinding(newHomePageCommand, AppHelp_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Both constructors depend on this setup, and it must run first because
        /// InitializeComponent creates FormComboBox, the text blocks and the frame used after it.
        /// </summary>
        private void SharedNewFormTasks()
        {
            try
            {
                InitializeComponent();
                // Switches the application-wide help topic to form creation while this window is
                // open; Window_Closed restores the previous topic.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.CreateForm);

                SetHotKeys();
                // Positions this window at a fixed offset from the main window, which must be of
                // type MainWindow for the cast to succeed.
                MainWindow mw = (MainWindow)Application.Current.MainWindow;
                this.Top = mw.Top + 95;
                this.Left = mw.Left + 80;

                if (Application.Current.Properties["ClientName"] != null)
                {
                    this.ClientNameTextBlock.Text = "Client: " + Application.Current.Properties["ClientName"].ToString();
                }
                else
                {
                    this.ClientNameTextBlock.Text = "";
                }
                this.FormClientAgeTextBlock.Text = Application.Current.Properties["ClientAgeText"].ToString();
                FormService fs = new FormService();
                ObservableCollection<FormModel> forms = fs.GetForms();
                // Convert.ToInt32 turns a null property into 0, so a client with no stored age
                // only qualifies for the 0-5 caregiver form.
                int clientAge = Convert.ToInt32(Application.Current.Properties["ClientAgeInYears"]);

                // The placeholder goes in first so it sits at index 0; the forms follow in the
                // order the service returns them.
                FormComboBox.Items.Add(NOT_SELECTED);
                foreach (FormModel model in forms)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = model.FormName;
                    // Forms whose age range excludes the client stay in the list but are disabled
                    // and greyed, so they are visible and cannot be picked. For example, a
                    // 22-year-old sees only the two adult forms enabled.
                    if (!CheckFormValidForClientAge(clientAge, model.FormName))
                    {
                        item.Background = Brushes.Silver;
                        item.Foreground = Brushes.White;
                        item.BorderThickness = new Thickness(0.5);
                        item.BorderBrush = Brushes.Gray;
                        item.IsEnabled = false;
                    }

                    FormComboBox.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        public AddNewFormWindow()
        {
            try
            {
                SharedNewFormTasks();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Opens the window with the Adult-Other form already chosen and its page loaded. The model
        /// argument is not read here.
        /// </summary>
        public AddNewFormWindow(AdministrationFormModel model)
        {
            try
            {
                string formName = FormValidationHelper.eFormType.AdultO.ToString();
                SharedNewFormTasks();
                // Matches on the displayed text, so this string must stay identical to the form
                // name from the service and to the case labels below; if nothing matches, the
                // selection becomes null.
                FormComboBox.SelectedItem = FormComboBox.Items.OfType<ComboBoxItem>().FirstOrDefault(item => Convert.ToString(item.Content) == "Adult-Other (Ages 16-89)");
                Application.Current.Properties["FormID"] = formName;

                // Assigning the page field and subscribing here lets ViewDataReady and
                // Window_Closing reach this page through the "AdultO" key.
                addNewAdultOPage = new AddNewAdultOPage();
                addNewAdultOPage.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                _formFrame.Navigate(addNewAdultOPage);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Raised by a child page once its administration form has been created. Close then runs
        /// Window_Closing, which skips the unsaved-data prompt only if "AdministrationFormInserted"
        /// is true.
        /// </summary>
        private void ChildFrame_AdministrationFormCreatedEvent(object sender, EventArgs e)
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

        #region EventHandlers

        /// <summary>
        /// Returns true only when formType is one of the six known display names and clientAge lies
        /// inside its range, both ends inclusive; any other name gives false. For example, age 5
        /// passes the Parent 5-21, caregiver 0-5 and daycare 2-5 forms, and age 16 passes both
        /// adult forms and both 5-21 forms.
        /// </summary>
        private bool CheckFormValidForClientAge(int clientAge, string formType)
        {
            bool isValid = false;
            try
            {
                switch (formType)
                {
                    case "Adult-Other (Ages 16-89)":
                    case "Adult-Self (Ages 16-89)":
                        {
                            isValid = clientAge >= 16 && clientAge <= 89;
                            break;
                        }
                    case "Parent (Ages 5-21)":
                    case "Teacher (Ages 5-21)":
                        {
                            isValid = clientAge >= 5 && clientAge <= 21;
                            break;
                        }
                    case "Parent/Primary Caregiver (Ages 0-5)":
                        {
                            isValid = clientAge >= 0 && clientAge <= 5;
                            break;
                        }
                    case "Teacher/Daycare Provider (Ages 2-5)":
                        {
                            isValid = clientAge >= 2 && clientAge <= 5;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return isValid;
        }

        /** Event Handlers **/
        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reset before anything else, so any earlier save no longer counts once the user picks
            // a form again.
            Application.Current.Properties["AdministrationFormInserted"] = false;
            try
            {
                // The placeholder is a plain string, while real entries are ComboBoxItem objects
                // whose ToString never equals the placeholder. The comparison therefore decides
                // whether the cast to ComboBoxItem is needed.
                string selectedFormType = FormComboBox.SelectedItem.ToString() == NOT_SELECTED ? NOT_SELECTED : ((ComboBoxItem)FormComboBox.SelectedItem).Content.ToString();
                // Each form case hides the help button, sets the entry title, and stores the form
                // key later read by ViewDataReady and Window_Closing. It then creates a new page,
                // subscribes to its created event and shows it in the frame. Reselecting a form
                // discards the earlier page and its entries.
                switch (selectedFormType)
                {
                    case "Adult-Other (Ages 16-89)":
                        {
                            AddFormHelpButton.Visibility = Visibility.Collapsed;
                            Title = "Administrative Information and Raw Score Entry";
                            Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.AdultO.ToString();
                            addNewAdultOPage = new AddNewAdultOPage();
                            addNewAdultOPage.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                            this._formFrame.Navigate(addNewAdultOPage);
                            break;
                        }
                    case "Adult-Self (Ages 16-89)":
                        {
                            AddFormHelpButton.Visibility = Visibility.Collapsed;
                            Title = "Administrative Information and Raw Score Entry";
                            Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.AdultS.ToString();
                            addNewAdultSPage = new AddNewAdultSPage();
                            addNewAdultSPage.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                            this._formFrame.Navigate(addNewAdultSPage);
                            break;
                        }
                    case "Parent (Ages 5-21)":
                        {
                            AddFormHelpButton.Visibility = Visibility.Collapsed;
                            Title = "Administrative Information and Raw Score Entry";
                            Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.P521.ToString();
                            addNewP521page = new AddNewP521Page();
                            addNewP521page.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                            this._formFrame.Navigate(addNewP521page);
                            break;
                        }
                    case "Parent/Primary Caregiver (Ages 0-5)":
                        {
                            AddFormHelpButton.Visibility = Visibility.Collapsed;
                            Title = "Administrative Information and Raw Score Entry";
                            Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.PPC05.ToString();
                            addNewPPC05Page = new AddNewPPC05Page();
                            addNewPPC05Page.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                            this._formFrame.Navigate(addNewPPC05Page);
                            break;
                        }
                    case "Teacher (Ages 5-21)":
                        {
                            AddFormHelpButton.Visibility = Visibility.Collapsed;
                            Title = "Administrative Information and Raw Score Entry";
                            Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.T521.ToString();
                            addNewT521page = new AddNewT521Page();
                            addNewT521page.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                            this._formFrame.Navigate(addNewT521page);
                            break;
                        }
                    case "Teacher/Daycare Provider (Ages 2-5)":
                        {
                            AddFormHelpButton.Visibility = Visibility.Collapsed;
                            Title = "Administrative Information and Raw Score Entry";
                            Application.Current.Properties["FormID"] = FormValidationHelper.eFormType.TDP25.ToString();
                            addNewTDP25page = new AddNewTDP25Page();
                            addNewTDP25page.AdministrationFormCreatedEvent += ChildFrame_AdministrationFormCreatedEvent;
                            this._formFrame.Navigate(addNewTDP25page);
                            break;
                        }
                    // Reached for the placeholder or any unrecognised name: the help button comes
                    // back and the frame is emptied.
                    default:
                        {
                            AddFormHelpButton.Visibility = Visibility.Visible;
                            Title = "Select Form";
                            // Emptying the frame stops a page for the previous choice from
                            // remaining visible while no form is selected.
                            this._formFrame.Content = null;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Sets changed to true when the current page holds entries that differ from a baseline
        /// record. It returns false only when there are changes and the page's required-field or
        /// save checks fail, or its model is null; in every other case it returns true.
        /// </summary>
        private bool ViewDataReady(out bool changed)
        {
            bool rv = true;
            changed = false;
            try
            {
                // With the placeholder or nothing selected, this does nothing: changed stays false
                // and the result stays true.
                if (FormComboBox.SelectedIndex > 0)
                {
                    AdministrationFormService afservice = new AdministrationFormService();
                    // Record 0 from the service is the baseline the page's entries are compared
                    // with.
                    AdministrationFormModel modelOld = afservice.GetAdministrationForm(0);
                    AdministrationFormModel model = null;
                    AdministrationFormModel defaultModel = null;
                    // The form key set on selection chooses which page builds the model; an
                    // unknown key leaves model null.
                    string currForm = Convert.ToString(Application.Current.Properties["FormID"]);
                    switch (currForm)
                    {
                        case "AdultO":
                            {
                                model = addNewAdultOPage.CreateModelFromView();
                                break;
                            }
                        case "AdultS":
                            {
                                model = addNewAdultSPage.CreateModelFromView();
                                break;
                            }
                        case "P521":
                            {
                                model = addNewP521page.CreateModelFromView();
                                break;
                            }
                        case "PPC05":
                            {
                                model = addNewPPC05Page.CreateModelFromView();
                                break;
                            }
                        case "T521":
                            {
                                model = addNewT521page.CreateModelFromView();
                                break;
                            }
                        case "TDP25":
                            {
                                model = addNewTDP25page.CreateModelFromView();
                                break;
                            }
                    }

                    defaultModel = new AdministrationFormModel();
                    // defaultModel ends up pointing at the same object as model, so the later
                    // defaultModel != null test is a null test on the page's model.
                    defaultModel = model;
                    if (model == null)
                    {
                        // With no model to compare, the data is treated as changed. The second
                        // switch then returns false because defaultModel is null.
                        changed = true;
                    }
                    else /** Eliminate the bound default values **/
                    {
                        // The bound defaults are turned into null so that a page nobody touched
                        // matches the baseline. "None", "[Not Specified]", a false
                        // disabling-conditions flag and a 95 confidence interval all count as
                        // unset.
                        model.AdditionalSummary = DataValidationHelper.StringToNull(model.AdditionalSummary == "None" ? null : model.AdditionalSummary);
                        model.AdministrationID = 0;   /** Clear out the administration id ... this is not bound but is error prone without this **/

                        // GetValueOrDefault is false for both null and false, so only true
                        // survives; false becomes null.
                        model.AnyDisablingConditions = model.AnyDisablingConditions.GetValueOrDefault() ? model.AnyDisablingConditions : default(bool?);
                        model.AnyDisablingConditionsDescription = DataValidationHelper.StringToNull(model.AnyDisablingConditionsDescription);
                        model.City = DataValidationHelper.StringToNull(model.City);
                        // Example: a confidence interval of 95 becomes null, while 90 stays 90 and
                        // takes part in the comparison.
                        model.ConfidenceInterval = (model.ConfidenceInterval == 95m ? default(decimal?) : model.ConfidenceInterval);
                        model.EmploymentStatus = DataValidationHelper.StringToNull(model.EmploymentStatus == "[Not Specified]" ? null : model.EmploymentStatus);
                        model.EmploymentStatusDescription = DataValidationHelper.StringToNull(model.EmploymentStatusDescription);
                        model.FormID = null; /** This is set when saving to and retrieving from database **/
                        model.Grade = DataValidationHelper.StringToNull(model.Grade == "[Not Specified]" ? null : model.Grade);
                        model.NumberOfSiblingsAtHome = DataValidationHelper.StringToNull(model.NumberOfSiblingsAtHome == "[Not Specified]" ? null : model.NumberOfSiblingsAtHome);
                        model.Occupation = DataValidationHelper.StringToNull(model.Occupation);
                        model.RaterFirstName = DataValidationHelper.StringToNull(model.RaterFirstName);
                        model.RaterLastName = DataValidationHelper.StringToNull(model.RaterLastName);
                        model.RaterOccupation = DataValidationHelper.StringToNull(model.RaterOccupation);
                        model.ReasonForReferral = DataValidationHelper.StringToNull(model.ReasonForReferral);
                        model.RelationshipToClient = DataValidationHelper.StringToNull(model.RelationshipToClient == "[Not Specified]" ? null : model.RelationshipToClient);
                        model.RelationshipToClientDescription = DataValidationHelper.StringToNull(model.RelationshipToClientDescription);
                        model.School = DataValidationHelper.StringToNull(model.School);
                        model.SubjectTeach = DataValidationHelper.StringToNull(model.SubjectTeach);
                        model.State = DataValidationHelper.StringToNull(model.State == "[Not Specified]" ? null : model.State);
                        model.TeacherDurationToTheChild = DataValidationHelper.StringToNull(model.TeacherDurationToTheChild);
                        model.Title = DataValidationHelper.StringToNull(model.Title);

                        // Giving the baseline today's dates means a page whose dates are today
                        // does not count as changed on that account alone.
                        modelOld.SummaryAssessmentDate = DateTime.Today;
                        modelOld.AssessmentDate = DateTime.Today;
                        // The empty array means no property is excluded, so any remaining
                        // difference, including fields with no default, sets changed.
                        changed = !DataValidationHelper.InstancePropertiesEqual(model, modelOld, new string[] { });
                    }

                    // Only changed data is validated. The required-field check runs first, and
                    // IsSaveFormValid is called only if it passes, so a page with missing fields
                    // never reaches the save validation.
                    if (changed) /** Fields have been filled or modified and user wants to exit, make sure form is ok at least **/
                    {
                        switch (currForm)
                        {
                            case "AdultO":
                                {
                                    rv = (defaultModel != null) ? (addNewAdultOPage.RequiredFieldsFilled(false) ? addNewAdultOPage.IsSaveFormValid(false) : false) : false;
                                    break;
                                }
                            case "AdultS":
                                {
                                    rv = (defaultModel != null) ? (addNewAdultSPage.RequiredFieldsFilled(false) ? addNewAdultSPage.IsSaveFormValid(false) : false) : false;
                                    break;
                                }
                            case "P521":
                                {
                                    rv = (defaultModel != null) ? (addNewP521page.RequiredFieldsFilled(false) ? addNewP521page.IsSaveFormValid(false) : false) : false;
                                    break;
                                }
                            case "PPC05":
                                {
                                    rv = (defaultModel != null) ? (addNewPPC05Page.RequiredFieldsFilled(false) ? addNewPPC05Page.IsSaveFormValid(false) : false) : false;
                                    break;
                                }
                            case "T521":
                                {
                                    rv = (defaultModel != null) ? (addNewT521page.RequiredFieldsFilled(false) ? addNewT521page.IsSaveFormValid(false) : false) : false;
                                    break;
                                }
                            case "TDP25":
                                {
                                    rv = (defaultModel != null) ? (addNewTDP25page.RequiredFieldsFilled(false) ? addNewTDP25page.IsSaveFormValid(false) : false) : false;
                                    break;
                                }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged here. The method still returns, with rv true unless
                // already set, and changed holds whatever it had reached.
                ExceptionHelper.LogException(ex.Message);
            }
            return rv;
        }



        /// <summary>
        /// Asks about unsaved data only when no form was inserted and a real form is selected. The
        /// return value of ViewDataReady is ignored here; only its changed output decides whether
        /// to prompt.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // A missing flag counts as not inserted, so a window that never saved will check
                // for changes.
                bool insert = Application.Current.Properties["AdministrationFormInserted"] != null ? Convert.ToBoolean(Application.Current.Properties["AdministrationFormInserted"]) : false;
                if((!insert) && (FormComboBox.SelectedIndex > 0))
                {
                    bool isDirty = false;
                    ViewDataReady(out isDirty);
                    if(isDirty)
                    {
                        // On Yes the matching page's save handler runs. Cancel keeps the window
                        // open. Any other answer lets it close and drops the entries.
                        MessageBoxResult result = ViewHelper.GetExitOptionForUnsavedView(ViewHelper.eViewType.Form);
                        if (result == MessageBoxResult.Yes)
                        {
                            // Set before the save call so the page's save handler can read it from
                            // the shared properties.
                            Application.Current.Properties["FormCloseClick"] = true;
                            switch (Application.Current.Properties["FormID"].ToString())
                            {
                                case "AdultO":
                                    {
                                        // Calls the page's save handler directly, with its save
                                        // button as sender and no event arguments.
                                        addNewAdultOPage.SaveFormButton_Click(addNewAdultOPage.SaveButton, null);
                                        break;
                                    }
                                case "AdultS":
                                    {
                                        addNewAdultSPage.SaveFormButton_Click(addNewAdultSPage.SaveButton, null);
                                        break;
                                    }
                                case "P521":
                                    {
                                        addNewP521page.SaveFormButton_Click(addNewP521page.SaveButton, null);
                                        break;
                                    }
                                case "PPC05":
                                    {
                                        addNewPPC05Page.SaveFormButton_Click(addNewPPC05Page.SaveButton, null);
                                        break;
                                    }
                                case "T521":
                                    {
                                        addNewT521page.SaveFormButton_Click(addNewT521page.SaveButton, null);
                                        break;
                                    }
                                case "TDP25":
                                    {
                                        addNewTDP25page.SaveFormButton_Click(addNewTDP25page.SaveButton, null);
                                        break;
                                    }
                            }
                            // The close goes ahead only if the save left "SavedNewForm" true; a
                            // missing value converts to false, which keeps the window open.
                            e.Cancel = !Convert.ToBoolean(Application.Current.Properties["SavedNewForm"]);
                        }
                        else if (result == MessageBoxResult.Cancel)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }
        #endregion

        /// <summary>
        /// Reached through the F1 binding from SetHotKeys; always passes 0 to the shared help
        /// routine.
        /// </summary>
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        /// <summary>
        /// Runs after the window has closed, restoring the help index captured when the window was
        /// created.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }
    }
}
