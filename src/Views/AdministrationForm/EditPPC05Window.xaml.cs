/*
 * Opens a view/edit window for one administration form. The constructor loads the form by id
 * through AdministrationFormService, publishes the help index and form id in
 * Application.Current.Properties, and hands the model to RefreshScreen to fill the screen. For a
 * closed administration the whole form grid is disabled. Otherwise keyboard shortcuts are bound to
 * the button handlers. Any exception is logged and rethrown.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;

#endregion

namespace Dravitec.Views.AdministrationForm
{
    /// <summary>
    ///     Interaction logic for EditPPC05Window.xaml
    /// </summary>
    public partial class EditPPC05Window : Window
    {
        /// <summary>
        /// Fixed per-area upper bounds shared across the class; changing one changes that bound
        /// everywhere in the class that reads it.
        /// </summary>
        private const int COMM_MAX = 78;
        private const int COMMUSE_MAX = 66;
        private const int FA_MAX = 72;
        private const int HLSL_MAX = 75;
        private const int HEALTH_MAX = 66;
        private const int LEISURE_MAX = 72;
        private const int SELFCARE_MAX = 72;
        private const int SELFDIR_MAX = 72;
        private const int SOCIAL_MAX = 72;
        private const int WKMO_MAX = 78;

        /// <summary>
        /// Age range bounds, 0 through 5.
        /// </summary>
        private const int MIN_AGE = 0;
        private const int MAX_AGE = 5;

        private const string ACADEMICS_LBL = "Functional Pre-Academics";
        private const string WKMO_LBL = "Motor";
        private const string HLSL_LBL = "Home Living";
        /// <summary>
        /// Stays true while the constructor fills the screen and is cleared only after
        /// RefreshScreen returns, so code reading it can tell initial loading from later changes.
        /// </summary>
        private bool initial = true;
        private int ageYear;
        private int ageMonth;
        private bool isGACChecked = false;
        private bool isDomChecked = false;
        /// <summary>
        /// Read once, when the window is constructed.
        /// </summary>
        private readonly string currHelpIndex = ConstantsHelper.GetCurrHelpIndex();

        /// <summary>
        ///     Constructor
        /// </summary>
        public EditPPC05Window(int administrationFormId, bool isAdminClosed)
        {
            // Failures go through ExceptionHelper.LogAndThrowException, which logs them and then
            // rethrows, so the caller still sees the error.
            try
            {
                InitializeComponent();
                // The help index is set before loading, so help requests made from this window
                // resolve to this form's topic.
                Application.Current.Properties["HelpIndex"] =
                    ConstantsHelper.GetHelpEnumValue(
                        ConstantsHelper.HelpIndex.AddEditFormPPC05);

                // The cast throws if the main window is not a MainWindow. Manual placement makes
                // WPF use Top/Left; an owner at Top 100, Left 200 puts this window at 195, 280.
                var owner = (MainWindow) Application.Current.MainWindow;
                WindowStartupLocation = WindowStartupLocation.Manual;
                Top = owner.Top + 95;
                Left = owner.Left + 80;

                var service = new AdministrationFormService();
                AdministrationFormModel administrationForm;

                // retrieve administration form for view/edit
                administrationForm = service.GetAdministrationForm(administrationFormId);

                // Other code can read the current form id from this application-wide property.
                Application.Current.Properties["AdministrationFormID"] = administrationFormId;

                RefreshScreen(administrationForm);

                initial = false;
                // For a closed administration no shortcuts are bound, so hotkeys cannot reach
                // Save, Validate, Complete, Score or Delete. Clearing Foreground drops any locally
                // set button colour.
                if (isAdminClosed)
                {
                    FormGrid.IsEnabled = false;
                    SaveButton.ClearValue(ForegroundProperty);
                    ValidateButton.ClearValue(ForegroundProperty);
                    CompleteButton.ClearValue(ForegroundProperty);
                    ScoreButton.ClearValue(ForegroundProperty);
                    DeleteButton.ClearValue(ForegroundProperty);
                }
                else
                {
                    SetHotKeys();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Each shortcut gets its own RoutedCommand with one gesture, bound to a click handler; F1
        /// and Alt+H both open help. This method is only called from the constructor, and a second
        /// call would add duplicate bindings.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                var key_f1_wpf = new RoutedCommand();
                key_f1_wpf.InputGestures.Add(new KeyGesture(Key.F1));
                CommandBindings.Add(new CommandBinding(key_f1_wpf, AppHelp_Click));

                var key_alt_h = new RoutedCommand();
                key_alt_h.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(key_alt_h, AppHelp_Click));

                var key_alt_s = new RoutedCommand();
                key_alt_s.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(key_alt_s, SaveFormButton_Click));

                var key_alt_v = new RoutedCommand();
                key_alt_v.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(key_alt_v, ValidateButton_Click));

                var key_alt_u = new RoutedCommand();
                key_alt_u.InputGestures.Add(new KeyGesture(Key.U, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(key_alt_u, CompleteButton_Click));

                var key_alt_c = new RoutedCommand();
                key_alt_c.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(key_alt_c, ScoreButton_Click));

                var key_alt_d = new RoutedCommand();
                key_alt_d.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(key_alt_d, DeleteButton_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
    }
}
