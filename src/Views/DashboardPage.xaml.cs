/*
 * Shows the dashboard list of administrations. When one is picked, it stores that item's client
 * and administration ids in Application.Current.Properties and raises
 * ChildFrame_DashboardNavigateToClientPageEvent for the host to react to. The ids must be set
 * before the event fires, because the event carries only EventArgs.Empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for DashboardPage.xaml
    /// </summary>
    public partial class DashboardPage : Page
    {
        #region Notification
        /// <summary>
        /// This notification event is raised to open the selected administration of its client
        /// </summary>
        public event EventHandler ChildFrame_DashboardNavigateToClientPageEvent;
        #endregion

        /// <summary>
        /// Builds the page, records the Main help index in application-wide properties and binds
        /// the page to DashboardService's merged administration status. Any failure is passed to
        /// ExceptionHelper.LogAndThrowException.
        /// </summary>
        public DashboardPage()
        {
            try
            {
                InitializeComponent();
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.Main);
                DashboardService dashboardService = new DashboardService();
                DataContext = dashboardService.getMergeAdministrationStatus();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region Notify Parent
        protected void OnDashboardNavigateToClientPageEvent()
        {
            try
            {
                // Skips raising the event when no listener is attached, since invoking a null
                // delegate would throw.
                if (ChildFrame_DashboardNavigateToClientPageEvent != null)
                {
                    ChildFrame_DashboardNavigateToClientPageEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion Notify Parent

        #region Form Events
        /// <summary>
        /// To open the administration of the selected activity
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DashboardListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null item, as when the selection is cleared, does nothing. A sender that is
                // not a ListView, or an item of another type, throws and ends in the warning
                // below.
                AdministrationFormActivityModel selectedModel = (AdministrationFormActivityModel)(sender as ListView).SelectedItem;
                if (selectedModel != null)
                {
                    // The listener gets no data in the event args, so it has to read these two
                    // properties.
                    Application.Current.Properties["ClientID"] = selectedModel.ClientID;
                    Application.Current.Properties["AdministrationID"] = selectedModel.AdministrationID;
                    OnDashboardNavigateToClientPageEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Unable to open administration", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion Form Events
    }
}
