/*
 * Runs a wizard window where the user picks a section of an assessment form, ticks intervention
 * tips from that section's list, moves them into a selected list, and then generates a tip report
 * for the administration form. The constructor saves the form ID and administration-form ID in
 * Application.Current.Properties. It also loads the form and client, and fills the section combo
 * box with renames and removals that depend on the form ID, the client's age and employment
 * status. Choosing a section replaces the available list, while the selected list persists, so
 * tips from several sections can build up. Move, select-all and check handlers edit the two shared
 * collections and then rebind the DataContext to a fresh InterventionTipsWindowModel; generating
 * sends the whole selected list, and closing restores the help index captured when the window was
 * created.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Documents;

namespace Dravitec.Views.Report
{
    /// <summary>
    /// Interaction logic for InterventionTipsWindow.xaml
    /// </summary>
    public partial class InterventionTipsWindow : Window
    {
        /// <summary>
        /// Tips offered for the section currently chosen; each section change replaces this with a
        /// new collection from ReportService, so ticks made on the previous section's list are
        /// dropped.
        /// </summary>
        private ObservableCollection<SingleInterventionTip> globalUnselectedInterventionTips;
        /// <summary>
        /// Tips chosen so far, kept for the whole life of the window across section changes. It may
        /// hold tips from different sections with the same itemNo, which is why duplicates are
        /// judged on itemNo and section together.
        /// </summary>
        private ObservableCollection<SingleInterventionTip> globalSelectedInterventionTips;
        private ObservableCollection<AdministrationFormModel> comboboxAdministrationForms = new ObservableCollection<AdministrationFormModel>();
        private ObservableCollection<SectionModel> comboboxSection = new ObservableCollection<SectionModel>();
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the help index in
        /// force before the constructor sets this window's own index; Window_Closed puts it back.
        /// </summary>
        private string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        /// <summary>
        /// Builds the window for one form type and one administration form. Failures here go to
        /// LogAndThrowException rather than the LogAndShowException used by the event handlers.
        /// </summary>
        public InterventionTipsWindow(String formID, int administrationFormId)
        {
            try
            {
                this.InitializeComponent();
                // This window's help index replaces the application-wide one until Window_Closed
                // restores currHelpIndex.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.TipReportWizard);
                this.SetHotKeys();
                // These application-wide properties are how the handlers later get the form ID
                // (for loading tips) and the administration-form ID (for generating). Any other
                // code writing the same keys while this window is open changes what it reads.
                Application.Current.Properties["FormID"] = formID;
                Application.Current.Properties["AdministrationFormID"] = administrationFormId;

                // Both lists start empty. The plain string placeholder added next sits at index 0,
                // so later code treats SelectedIndex > 0 as a real section and only then casts the
                // selected item to ComboBoxItem.
                globalSelectedInterventionTips = new ObservableCollection<SingleInterventionTip>();
                globalUnselectedInterventionTips = new ObservableCollection<SingleInterventionTip>();

                // Create Blank Section Entry
                SectionComboBox.Items.Add("[Select One]");

                int adminID = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);

                AdministrationFormService afs = new AdministrationFormService();
                // The form supplies the display name, assessment date and employment status; the
                // client supplies the age and date of birth that the section rules below test.
                AdministrationFormModel tempAdminForm = afs.GetAdministrationForm(administrationFormId);
                ClientModel client = afs.GetClientFromAdministrationForm(administrationFormId);

              
           
                String displayFormName = tempAdminForm.FormName;
                // String.Replace is case-sensitive and replaces every occurrence, including inside
                // longer words, so any lower-case "age" in the name becomes "Age".
                displayFormName = displayFormName.Replace("age", "Age");
                displayFormName = displayFormName.Replace("DayCare", "Daycare");
       
                FormName.Text = displayFormName;

                SectionsModel sectionListObj = new SectionsModel();
                ReportService reportService = new ReportService();
                // The empty SectionsModel created above is replaced by the service result;
                // sections are added in the order the service returns them.
                sectionListObj = reportService.getSectionList();

                foreach (SectionModel eachSectItem in sectionListObj.sections)
                {
                    Boolean isValidSection = true;
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = eachSectItem.sectionName;
                    // Tag carries the section ID, which is what SectionComboBox_SelectionChanged
                    // passes to ReportService. Only Content is renamed below, so a renamed section
                    // still loads the tips of its original ID.
                    item.Tag = eachSectItem.sectionID;

                    // change section names
                    if (formID == "PPC05" || formID == "TDP25")
                    {
                        // For PPC05 and TDP25, two sections get new display names; TDP25 also
                        // renames Home Living in the next check.
                        if (eachSectItem.sectionName == "Functional Academics") { item.Content = "Functional Pre-Academics"; }
                        if (eachSectItem.sectionName == "Work") { item.Content = "Motor"; }
                        if (formID == "TDP25" && eachSectItem.sectionName == "Home Living") { item.Content = "School Living"; }

                    }
                    // T521 gets the same Home Living rename as TDP25, outside the PPC05/TDP25
                    // block.
                    if (formID == "T521"  && eachSectItem.sectionName == "Home Living") { item.Content = "School Living"; }

                    // Community Use is left out entirely for TDP25.
                    if (formID == "TDP25" && eachSectItem.sectionName == "Community Use") { isValidSection = false; }

                    // remove selected sections
                    if (formID == "PPC05" && client.AgeInYears == 0)
                    {
                        // For PPC05 with a client whose AgeInYears is 0, these three sections are
                        // left out.
                        if (eachSectItem.sectionName == "Community Use"
                         || eachSectItem.sectionName == "Home Living"
                         || eachSectItem.sectionName == "Functional Academics"
                            )
                        {
                            isValidSection = false;
                        }
                    }
                        
                    if (formID == "AdultO"
                        || formID == "AdultS"
                        || formID == "T521" || formID == "P521")
                    {
                        // Only the Work section is subject to the age and employment checks, so
                        // the age is worked out only for that section.
                        if (eachSectItem.sectionName == "Work")
                        {
                            int yearsOld = 0;
                            int monthsOld = 0;
                            int daysOld = 0;

                            // The age is measured at the form's assessment date, not today.
                            // DateOfBirth.Value throws InvalidOperationException when the nullable
                            // date has no value, and that exception reaches the constructor's
                            // catch block.
                            AgeCalculationHelper.CalculateClientAge(tempAdminForm.AssessmentDate, client.DateOfBirth.Value, out yearsOld, out monthsOld, out daysOld, false);

                            // Work is dropped when any of three tests holds. For example, an
                            // AdultS client aged 80 is dropped by age, and a T521 client aged 16
                            // with "Full-time job" is dropped for being under 17. A P521 client
                            // aged 20 with "Part-time job" is kept. An AdultO client aged 40 with
                            // any other status, including null, is dropped. The status strings are
                            // compared exactly, including case.
                            if (((formID == "AdultO"
                                 || formID == "AdultS")
                                    && yearsOld >= 75) ||
                                ((formID == "T521"
                                || formID == "P521")
                                    && yearsOld < 17) ||
                                ((formID == "AdultO"
                                 || formID == "AdultS"
                                 || formID == "T521"
                                 || formID == "P521") && (tempAdminForm.EmploymentStatus != "Part-time job" && tempAdminForm.EmploymentStatus != "Full-time job")))
                            {
                                isValidSection = false;
                            }
                        }                      
                    }

                    // Items that any rule above marked invalid are never added, so they cannot be
                    // chosen.
                    if (isValidSection)
                    {
                        SectionComboBox.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Each shortcut gets its own RoutedCommand bound to the window: F1 and Alt+H open help,
        /// and Alt+R and Alt+L move tips to and from the selected list. Alt+G generates and Alt+C
        /// cancels. The click handlers fit the Executed delegate because ExecutedRoutedEventArgs
        /// derives from RoutedEventArgs.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                RoutedCommand howToRoutedCommand = new RoutedCommand();
                howToRoutedCommand.InputGestures.Add(new KeyGesture(Key.F1));
                this.CommandBindings.Add(new CommandBinding(howToRoutedCommand, this.AppHelp_Click));

                howToRoutedCommand = new RoutedCommand();
                howToRoutedCommand.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(howToRoutedCommand, this.AppHelp_Click));

                howToRoutedCommand = new RoutedCommand();
                howToRoutedCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(howToRoutedCommand, this.UnselectedToSelected_Button_Click));

                howToRoutedCommand = new RoutedCommand();
                howToRoutedCommand.InputGestures.Add(new KeyGesture(Key.L, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(howToRoutedCommand, this.SelectedToUnselected_Button_Click));

                howToRoutedCommand = new RoutedCommand();
                howToRoutedCommand.InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(howToRoutedCommand, this.SaveInterventionTipButton_Click));

                howToRoutedCommand = new RoutedCommand();
                howToRoutedCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(howToRoutedCommand, this.CancelInterventionTipButton_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
            
        private void TermsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void FormComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Loads the available tips whenever the section changes, and shows an empty available list
        /// when the placeholder is chosen. In both branches the selected list is carried into the
        /// new model unchanged.
        /// </summary>
        private void SectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SectionComboBox.SelectedIndex > 0)
                {
                    // The select-all and deselect-all boxes describe the old list, so they are
                    // cleared before the new one is shown.
                    UnselectedSelectAllCheckbox.IsChecked = false;
                    UnselectedDeSelectAllCheckbox.IsChecked = false;
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    ReportService reportService = new ReportService();

                    String formID = Convert.ToString(Application.Current.Properties["FormID"]);
                    ComboBoxItem item = (ComboBoxItem)SectionComboBox.SelectedItem;
                    // The Tag set in the constructor is a section ID, passed here as a string
                    // together with the form ID.
                    String targetSection = item.Tag.ToString();

                    window.UnselectedItemsList = reportService.getInterventionTipsBySection(formID, targetSection);
                    // The handlers below work on this field, so it must point at the same
                    // collection the new model shows.
                    globalUnselectedInterventionTips = window.UnselectedItemsList;

                    // Clearing DataContext first and then assigning the new model makes every
                    // binding read both lists again.
                    this.DataContext = null;
                    this.DataContext = window;
                }
                else
                {
                    // SelectedIndex 0 is the placeholder string; it is not cast to ComboBoxItem
                    // here because it is not one.
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = new ObservableCollection<SingleInterventionTip>();
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = window;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

        }

        /// <summary>
        /// Generates the report for the stored administration form from every selected tip,
        /// whichever section each came from. Nothing is generated, and no message appears, unless
        /// both license flags come back true.
        /// </summary>
        private void SaveInterventionTipButton_Click(object sender, RoutedEventArgs e)
        {
            // Saved so the cursor can be put back after the wait cursor set before generation.
            Cursor prevCursor = this.Cursor;

            try
            {
                bool hasFeature;
                bool featureAccess;
                hasFeature = LicenseHelper.HasLicenseForReport(out hasFeature, out featureAccess);
                if (hasFeature)
                {
                    if (featureAccess)
                    {
                        // Index 0 is the placeholder, and -1 means nothing is chosen; both count
                        // as no section.
                        if (SectionComboBox.SelectedIndex <= 0)
                        {
                            MessageBox.Show("Please select a Section", "Section not selected.", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            if (globalSelectedInterventionTips.Count > 0)
                            {
                                ComboBoxItem item = (ComboBoxItem)SectionComboBox.SelectedItem;
                                ReportService reportService = new ReportService();
                                this.Cursor = Cursors.Wait;
                                // The administration-form ID comes from the application property
                                // set in the constructor, not from the combo box.
                                reportService.GenerateInterventionTips(Convert.ToInt32(Application.Current.Properties["AdministrationFormID"]), globalSelectedInterventionTips);
                            }
                            else
                            {
                                MessageBox.Show("Please select at least one tip.", "No tips selected", MessageBoxButton.OK, MessageBoxImage.Information);

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Report, "Error creating report", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // This runs after the try/catch, so the cursor is restored both after generation and
            // after a failure reported in the catch block.
            this.Cursor = prevCursor;
        }

        /// <summary>
        /// Closing raises Closed, and Window_Closed then restores the previous help index.
        /// </summary>
        private void CancelInterventionTipButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }


        /// <summary>
        /// Copies every ticked available tip into the selected list unless a tip with the same
        /// itemNo and section is already there. The copied tips stay in the available list and keep
        /// their ticks.
        /// </summary>
        private void UnselectedToSelected_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All four master check boxes are cleared because both lists change after this
                // move.
                UnselectedSelectAllCheckbox.IsChecked = false;
                UnselectedDeSelectAllCheckbox.IsChecked = false;
                SelectedSelectAllCheckbox.IsChecked = false;
                SelectedDeSelectAllCheckbox.IsChecked = false;
                foreach (SingleInterventionTip tip in globalUnselectedInterventionTips)
                {
                    if (tip.isChecked == true)
                    {
                        // Despite its name, this flag stays true only when no selected tip matches
                        // on itemNo and section, and true means the tip is added. For example, tip
                        // 4 of section A is skipped if section A's tip 4 is already selected, but
                        // tip 4 of section B is still added.
                        Boolean itemExistInSelectedList = true;
                        foreach (SingleInterventionTip selectedTip in globalSelectedInterventionTips)
                        {
                            if (selectedTip.itemNo == tip.itemNo && selectedTip.section == tip.section)
                            {
                                itemExistInSelectedList = false;
                            }
                        }

                        if (itemExistInSelectedList == true)
                        {
                            // A new object is added rather than the same tip, so ticking in one
                            // list does not change the other. isChecked is copied as true, so
                            // moved tips arrive ticked in the selected list.
                            SingleInterventionTip newTip = new SingleInterventionTip();
                            newTip.isChecked = tip.isChecked;
                            newTip.itemNo = tip.itemNo;
                            newTip.section = tip.section;
                            newTip.interventionTipActivity = tip.interventionTipActivity;
                            newTip.interventionTipItemName = tip.interventionTipItemName;
                            globalSelectedInterventionTips.Add(newTip);
                        }
                    }
                }
                {
                    // Rebinding makes both lists show the added tips and any changed ticks.
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = globalUnselectedInterventionTips;
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = null;
                    this.DataContext = window;
                }
                
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Removes every ticked tip from the selected list and clears the tick on the matching tip
        /// in the current available list, so a later Alt+R does not move it straight back.
        /// </summary>
        private void SelectedToUnselected_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UnselectedSelectAllCheckbox.IsChecked = false;
                UnselectedDeSelectAllCheckbox.IsChecked = false;
                SelectedSelectAllCheckbox.IsChecked = false;
                SelectedDeSelectAllCheckbox.IsChecked = false;
                ObservableCollection<SingleInterventionTip> deleteList = new ObservableCollection<SingleInterventionTip>();

                foreach (SingleInterventionTip tip in globalSelectedInterventionTips)
                {
                    if (tip.isChecked == true)
                    {
                        // A tip taken from another section has no match in the current available
                        // list, so the lookup is guarded by Any before First.
                        if (globalUnselectedInterventionTips.Any(x => x.itemNo == tip.itemNo && x.section == tip.section))
                        {
                            globalUnselectedInterventionTips.First(x => x.itemNo == tip.itemNo && x.section == tip.section).isChecked = false;
                        }

                        // Removals are collected and done after the loop, because removing from an
                        // ObservableCollection while enumerating it throws
                        // InvalidOperationException.
                        deleteList.Add(tip);
                    }
                }

                foreach (SingleInterventionTip deleteTip in deleteList)
                {
                    globalSelectedInterventionTips.Remove(deleteTip);
                }

                {
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = globalUnselectedInterventionTips;
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = null;
                    this.DataContext = window;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The check box Tag holds the tip's itemNo. The lookup matches on itemNo alone in the
        /// available list, which comes from one section. First throws when no tip has that number,
        /// and the catch block reports it.
        /// </summary>
        private void Unselected_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // A single manual tick means the list is no longer in an all-ticked or none-ticked
                // state.
                UnselectedSelectAllCheckbox.IsChecked = false;
                UnselectedDeSelectAllCheckbox.IsChecked = false;
                CheckBox checkbox = (CheckBox)sender;
                int itemNo = Convert.ToInt32(checkbox.Tag);
                globalUnselectedInterventionTips.First(x => x.itemNo == itemNo).isChecked = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// This mirrors Unselected_CheckBox_Checked, clearing the tick on the first available tip
        /// with the Tag's itemNo.
        /// </summary>
        private void Unselected_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                UnselectedSelectAllCheckbox.IsChecked = false;
                UnselectedDeSelectAllCheckbox.IsChecked = false;
                CheckBox checkbox = (CheckBox)sender;
                int itemNo = Convert.ToInt32(checkbox.Tag);
                globalUnselectedInterventionTips.First(x => x.itemNo == itemNo).isChecked = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Ticks every available tip, clears the opposite master box and rebinds so that each row's
        /// check box shows the new value.
        /// </summary>
        private void UnselectedSelectAllCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (SingleInterventionTip tip in globalUnselectedInterventionTips)
                {
                    tip.isChecked = true;
                }
                UnselectedDeSelectAllCheckbox.IsChecked = false;
                {
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = globalUnselectedInterventionTips;
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = null;
                    this.DataContext = window;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Clears every tick in the available list, clears the select-all box and rebinds the
        /// lists.
        /// </summary>
        private void UnselectedDeSelectAllCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (SingleInterventionTip tip in globalUnselectedInterventionTips)
                {
                    tip.isChecked = false;
                }
                UnselectedSelectAllCheckbox.IsChecked = false;
                {
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = globalUnselectedInterventionTips;
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = null;
                    this.DataContext = window;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The row's own tip from DataContext is preferred, because the selected list can hold the
        /// same itemNo from two sections. The itemNo lookup is only a fallback and takes the first
        /// match.
        /// </summary>
        private void Selected_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectedSelectAllCheckbox.IsChecked = false;
                SelectedDeSelectAllCheckbox.IsChecked = false;
                CheckBox checkbox = (CheckBox)sender;
                int itemNo = Convert.ToInt32(checkbox.Tag);
                ((checkbox.DataContext as SingleInterventionTip) ?? globalSelectedInterventionTips.First(x => x.itemNo == itemNo)).isChecked = true;
                

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// This mirrors Selected_CheckBox_Checked: the row's own tip is used first and the first
        /// itemNo match is the fallback.
        /// </summary>
        private void Selected_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectedSelectAllCheckbox.IsChecked = false;
                SelectedDeSelectAllCheckbox.IsChecked = false;
                CheckBox checkbox = (CheckBox)sender;
                int itemNo = Convert.ToInt32(checkbox.Tag);
                ((checkbox.DataContext as SingleInterventionTip) ?? globalSelectedInterventionTips.First(x => x.itemNo == itemNo)).isChecked = false;

              

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Ticks every selected tip, clears the opposite master box and rebinds the lists.
        /// </summary>
        private void SelectedSelectAllCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (SingleInterventionTip tip in globalSelectedInterventionTips)
                {
                    tip.isChecked = true;
                }
                SelectedDeSelectAllCheckbox.IsChecked = false;
                {
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = globalUnselectedInterventionTips;
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = null;
                    this.DataContext = window;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Clears every tick in the selected list, clears the select-all box and rebinds the lists.
        /// </summary>
        private void SelectedDeSelectAllCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (SingleInterventionTip tip in globalSelectedInterventionTips)
                {
                    tip.isChecked = false;
                }
                SelectedSelectAllCheckbox.IsChecked = false;
                {
                    InterventionTipsWindowModel window = new InterventionTipsWindowModel();
                    window.UnselectedItemsList = globalUnselectedInterventionTips;
                    window.SelectedItemsList = globalSelectedInterventionTips;
                    this.DataContext = null;
                    this.DataContext = window;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Only clears the available list's master boxes; the tip's own state is set by the Checked
        /// and Unchecked handlers.
        /// </summary>
        private void UnselectedCheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UnselectedSelectAllCheckbox.IsChecked = false;
                UnselectedDeSelectAllCheckbox.IsChecked = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Only clears the selected list's master boxes after a row is clicked.
        /// </summary>
        private void SelectedCheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectedSelectAllCheckbox.IsChecked = false;
                SelectedDeSelectAllCheckbox.IsChecked = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        } 
        /// <summary>
        /// Reached from the F1 and Alt+H bindings set in SetHotKeys; it passes 0 to
        /// ConstantsHelper.AppHelpClicked.
        /// </summary>
        private void AppHelp_Click(object sender, RoutedEventArgs e)
        {
            ConstantsHelper.AppHelpClicked(0);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // This puts back the value captured in currHelpIndex before the constructor replaced
            // it.
            Application.Current.Properties["HelpIndex"] = currHelpIndex;
        }
    }
}
