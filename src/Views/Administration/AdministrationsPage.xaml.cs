/*
 * Shows one client's open and closed administrations in two list views and tells the hosting code
 * when the user wants to leave this page. The constructor loads both lists through
 * AdministrationService into an AdministrationsModel that becomes the DataContext. Picking a row
 * writes its AdministrationID into Application.Current.Properties before
 * AdministrationNavigationEvent is raised, so the property is already set when subscribers run.
 * The profile link loads the client and swaps the lists for a ClientPage inside
 * _administrationFrame. Column headers sort each list on its own, and each list keeps its own last
 * header and direction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Dravitec.Views;
using Dravitec.Models;
using Dravitec.Services;
using Dravitec.Helpers;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for AdministrationsPage.xaml
    /// </summary>
    public partial class AdministrationsPage : Page
    {
        #region Notification
        /// <summary>
        /// The event carries no ID; the selected row's ID is available only through the
        /// "AdministrationID" application property, which is set before a row selection raises this
        /// event.
        /// </summary>
        public event EventHandler AdministrationNavigationEvent;
        /// <summary>
        /// Raised by the profile link after the frame swap, whether or not the client lookup
        /// returned a client.
        /// </summary>
        public event EventHandler ProfileNavigationEvent;
        /// <summary>
        /// This notification event is raised to set new cursor selection to parent
        /// </summary>
        public event EventHandler NavigateToDashboardEvent;
        #endregion


        public AdministrationPage adminPage;
        public AdministrationModel SelectedAdministration { get; set; }
        /// <summary>
        /// Set from the constructor argument and used later by the profile link to look up the
        /// client; it is assigned only after RefreshScreen returns.
        /// </summary>
        public int SelectedClientID;
        public ClientModel SelectedClient { get; set; }
        /// <summary>
        /// Holds the most recent ClientPage built by the profile link; each click creates a new
        /// one.
        /// </summary>
        public ClientPage clientPage;
        #region Public constructors
        public AdministrationsPage(int clientID)
        {
            try
            {
                InitializeComponent();
                // Application.Current.Properties is shared across the whole application, so this
                // overwrites whatever help index the previous view stored.
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.EditAdmin);
                RefreshScreen(clientID);
                SelectedClientID = clientID;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #region  Helper Methods
        /// <summary>
        /// To load the Open and completed administrations
        /// </summary>
        /// <param name="clientID">Client id</param>
        private void RefreshScreen(int clientID)
        {
            try
            {
                // Two separate service calls fill the lists, told apart only by the status string,
                // with the same clientID passed to both.
                AdministrationService adminService = new AdministrationService();
                //Load the datasource for the  administrations collection
                AdministrationsModel adminModels = new AdministrationsModel();
                adminModels.OpenAdministrations = adminService.GetAdministrations("Open", clientID);
                adminModels.ClosedAdministrations = adminService.GetAdministrations("Closed", clientID);
                // DataContext is set last, so the page binds to a model with both lists already
                // filled.
                DataContext = adminModels;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region  Notify Parent
        /// <summary>
        /// This notification sends message to parent to navigate by adding admin page
        /// </summary>
        protected void OnAdministrationNavigationEvent()
        {
            try
            {
                // An event with no subscribers is null, so invoking it without this check would
                // throw NullReferenceException.
                if (AdministrationNavigationEvent != null)
                {
                    AdministrationNavigationEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Same null-checked raise as above, for ProfileNavigationEvent.
        /// </summary>
        protected void OnProfileNavigationEvent()
        {
            try
            {
                if (ProfileNavigationEvent != null)
                {
                    ProfileNavigationEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion Notify Parent
        #endregion Helper Methods
        #endregion Public constructors

        #region Form Events
        /// <summary>
        /// To navigate to admins list page
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void AdministrationsHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Raises navigation without touching "AdministrationID", so any ID an earlier
                // selection stored is still in the property.
                OnAdministrationNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// To open admin screen
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OpenAdministrationsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedItem is null when the selection is cleared, and the null check below
                // turns that into a no-op. Clicking the row that is already selected raises no
                // SelectionChanged, so it does not navigate again.
                AdministrationModel SelectedModel = (AdministrationModel)(sender as ListView).SelectedItem;
                SelectedAdministration = SelectedModel;
                if (SelectedAdministration != null)
                {
                    Application.Current.Properties["AdministrationID"] = this.SelectedAdministration.AdministrationID;
                    // Only the open list resets "AdministrationFormDeleted" to false; the
                    // completed list leaves its previous value in place.
                    Application.Current.Properties["AdministrationFormDeleted"] = false;
                    OnAdministrationNavigationEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Unable to open administration", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// To open admin screen
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CompletedAdministrationsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Same flow as the open list, reading the completed list's selected item.
                AdministrationModel SelectedModel = (AdministrationModel)(sender as ListView).SelectedItem;
                SelectedAdministration = SelectedModel;
                if (SelectedAdministration != null)
                {
                    Application.Current.Properties["AdministrationID"] = this.SelectedAdministration.AdministrationID;
                    OnAdministrationNavigationEvent();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Unable to open administration", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// To open client page
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ProfileHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ClientService ClientSvc = new ClientService();
                // GetClient receives the ID captured in the constructor; a null result skips the
                // frame swap, but ProfileNavigationEvent is still raised below.
                SelectedClient = ClientSvc.GetClient(SelectedClientID);
                if (SelectedClient != null)
                {                   
                    // NavigateToDashboardEvent is passed as its current delegate, and delegates
                    // are immutable, so handlers subscribed after this call do not reach the new
                    // ClientPage. The same delegate fills both callback arguments.
                    clientPage = new ClientPage(SelectedClient.ClientID, "ClientDetails", NavigateToDashboardEvent, NavigateToDashboardEvent);
                    _administrationFrame.Navigate(clientPage);
                    // Both list panels are hidden and the frame is shown so the client page takes
                    // their place; Hidden still reserves their layout space.
                    OpenAdministrationsStackPanel.Visibility = Visibility.Hidden;
                    ClosedAdministrationsStackPanel.Visibility = Visibility.Hidden;
                    _administrationFrame.Visibility = Visibility.Visible;
                }
                OnProfileNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Invalid, null, "Unable to open page", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Sort state for each list is the header sorted last and its direction, which decide
        /// whether a click toggles the direction or restarts at ascending.
        /// </summary>
        private GridViewColumnHeader _lastOpenHeaderClicked = null;
        private ListSortDirection _lastOpenDirection = ListSortDirection.Ascending;
        private GridViewColumnHeader _lastCompletedHeaderClicked = null;
        private ListSortDirection _lastCompletedDirection = ListSortDirection.Ascending;

        private void OpenAdministrationsListViewHeader_Click(object sender, RoutedEventArgs e)
        {
            // Clicks whose original source is not a GridViewColumnHeader are ignored.
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                // The padding header fills the space right of the last column and has no real
                // column to sort, so it is skipped.
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;
                    // A new header always starts ascending, and clicking the same header again
                    // flips the stored direction. Example: clicking Name gives Ascending, clicking
                    // Name again gives Descending, then clicking Date gives Ascending.
                    if (headerClicked != _lastOpenHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastOpenDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    // The sort property is the column's DisplayMemberBinding path, so every
                    // sortable column must use a Binding there for this cast and Path access to
                    // succeed.
                    var columnBinding = ((Binding)headerClicked.Column.DisplayMemberBinding).Path.Path;
                    Sort(columnBinding, direction, OpenAdministrationsListView.ItemsSource);

                    if (direction == ListSortDirection.Ascending)
                    {
                        // Arrow templates come from the page's Resources; a missing key yields
                        // null and the header shows its plain content.
                        headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    }
                    else
                    {
                        headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                    }

                    // Remove arrow from previously sorted header
                    if (_lastOpenHeaderClicked != null && _lastOpenHeaderClicked != headerClicked)
                    {
                        // Clearing the previous header's template keeps only one arrow visible per
                        // list.
                        _lastOpenHeaderClicked.Column.HeaderTemplate = null;
                    }
                    // Stored after sorting so the next click compares against this header and
                    // direction.
                    _lastOpenHeaderClicked = headerClicked;
                    _lastOpenDirection = direction;
                }
            }
        }

        /// <summary>
        /// Mirrors the open-list handler with the completed list's own state fields, so sorting one
        /// list never changes the other's arrow or direction.
        /// </summary>
        private void CompletedAdministrationsListViewHeader_Click(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;
                    if (headerClicked != _lastCompletedHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastCompletedDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    var columnBinding = ((Binding)headerClicked.Column.DisplayMemberBinding).Path.Path;
                    Sort(columnBinding, direction, CompletedAdministrationsListView.ItemsSource);

                    if (direction == ListSortDirection.Ascending)
                    {
                        headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    }
                    else
                    {
                        headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                    }

                    // Remove arrow from previously sorted header
                    if (_lastCompletedHeaderClicked != null && _lastCompletedHeaderClicked != headerClicked)
                    {
                        _lastCompletedHeaderClicked.Column.HeaderTemplate = null;
                    }
                    _lastCompletedHeaderClicked = headerClicked;
                    _lastCompletedDirection = direction;
                }
            }
        }

        private void Sort(string sortBy, ListSortDirection direction, IEnumerable source)
        {
            // The default view is shared by every binding to the same collection, so the sort
            // applies to that view rather than reordering the underlying list.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(source);

            // Clearing first makes the clicked column the only sort key instead of adding it as a
            // secondary one.
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }

        #endregion Form Events


    }  

}
