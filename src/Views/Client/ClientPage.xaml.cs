/*
 * Hosts a client's screens in two frames: _clientFrame for client-level pages (details,
 * administrations list, progress reports) and _administrationFrame for a single administration or
 * its respondent report. Each navigation shows one frame and collapses the other. The selected
 * client and administration travel through Application.Current.Properties under "ClientID" and
 * "AdministrationID". The constructor writes ClientID, while AdministrationID must already be set
 * by whoever triggers an administration navigation. Child pages raise events that this page
 * handles by building a fresh page, wiring its events back here, navigating, swapping frames and
 * restyling the tabs. It then re-raises its own events so the host can follow along.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dravitec.Helpers;
using Dravitec.Views.Report;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for ClientPage.xaml
    /// </summary>
    public partial class ClientPage : Page
    {
        /// <summary>
        /// Raised through OnClientModifiedEvent when a ClientDetailsPage created by
        /// ProfileHyperlink_Click reports a change. The constructor's "ClientDetails" case instead
        /// subscribes the caller's handler directly and does not pass through this event.
        /// </summary>
        public event EventHandler                 ClientModifiedEvent;
        public event EventHandler                 ClientDeletedEvent;
        /// <summary>
        /// The navigation events below only notify the host that this page has already switched
        /// views; raising them changes nothing here.
        /// </summary>
        public event EventHandler                 ProfileNavigationEvent;
        public event EventHandler                 ReportNavigationEvent;
        public event EventHandler                 AdministrationNavigationEvent;
        /// <summary>
        /// Holds the most recently created list page; every navigation to the list replaces it with
        /// a new instance.
        /// </summary>
        public         AdministrationsPage        administrationsPage;
        public         ClientDetailsPage          clientDetailsPage;
        public         Report.ProgressReportPage progressReportPage;
        /// <summary>
        /// Keeps the constructor's ClientDeletedEventParam so AdministrationsPage instances created
        /// later can wire NavigateToDashboardEvent to the same handler. It stays null with the
        /// parameterless constructor, and adding a null handler to an event is a no-op.
        /// </summary>
        private        EventHandler               navigateToDashboardHandler;

        /// <summary>
        /// pageName picks the initial view: "ClientDetails", "Administrations" or "Administration".
        /// Any other value navigates nowhere but still applies the default frame visibility and the
        /// license-based tab layout.
        /// </summary>
        public ClientPage(int clientID, string pageName, EventHandler ClientDeletedEventParam, EventHandler ClientModifiedEventParam)
        {
            // The caller's cursor is saved so it can be put back after the wait cursor set below.
            var c = this.Cursor;
            try
            { 
                InitializeComponent();

                SetHotKeys();
                // ClientID must be stored before any child page or handler reads
                // Properties["ClientID"].
                SetSelectedClientSettings(clientID);
                navigateToDashboardHandler = ClientDeletedEventParam;

                //Set container panel visibility
                ClientFrame.Visibility         = Visibility.Visible;
                AdministrationFrame.Visibility = Visibility.Collapsed;

                //Cursor
                this.Cursor = Cursors.Wait;

                //Select the reports tab if the user has a license
                var bIsTrial          = false;
                var bHasReportLicense = false;
                // The report tab is shown only when HasLicense succeeds and reports a report
                // license. The home tab background then takes one of two fixed widths depending on
                // whether the report tab is visible.
                if (LicenseHelper.HasLicense(out bIsTrial, out bHasReportLicense, false, false, false, false) && bHasReportLicense)
                {                
                    ReportTabBack.Visibility = Visibility.Visible;
                    ClientHomeBack.Width     = 380.00;
                }
                else
                {
                    ReportTabBack.Visibility = Visibility.Collapsed;
                    ClientHomeBack.Width     = 470.00;
                }

                //Navigate to the selected page
                switch (pageName)
                {
                    case "ClientDetails":
                        clientDetailsPage                      = new ClientDetailsPage(clientID);
                        // Invoke is bound as a method group on the delegate instance passed in, so
                        // the caller's handler list at this moment is what gets called.
                        clientDetailsPage.ClientDetailsModifiedEvent += ClientModifiedEventParam.Invoke;
                        clientDetailsPage.ClientDeleteEvent          += ClientDeletedEventParam.Invoke;
                        _clientFrame.Navigate(clientDetailsPage);
                        break;
                    case "Administrations":
                        // The list page's AdministrationNavigationEvent opens the selected
                        // administration in the administration frame. Its NavigateToDashboardEvent
                        // goes straight to the caller's handler.
                        administrationsPage = new AdministrationsPage(clientID);
                        administrationsPage.AdministrationNavigationEvent += ChildFrame_NavigateToAdministrationPageEvent;
                        administrationsPage.NavigateToDashboardEvent      += ClientDeletedEventParam.Invoke;                        
                        _clientFrame.Navigate(administrationsPage);
                        break;
                    case "Administration":
                        //Administrations Page
                        administrationsPage                    = new AdministrationsPage(clientID);
                        administrationsPage.AdministrationNavigationEvent += ChildFrame_NavigateToAdministrationPageEvent;
                        administrationsPage.NavigateToDashboardEvent      += ClientDeletedEventParam.Invoke;
                       
                        //Administration Page
                        var selectedAdministration = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                        var administrationPage = new AdministrationPage(selectedAdministration);
                        // Deleting the administration returns to a freshly built list in the
                        // client frame.
                        administrationPage.AdministrationDeletedEvent += ChildFrame_NavigateToAdministrationsPageEvent;
                        _administrationFrame.Navigate(administrationPage);

                        //Visibility
                        ClientFrame.Visibility         = Visibility.Collapsed;
                        AdministrationFrame.Visibility = Visibility.Visible;

                        //Progress Reports Link
                        OnReportNavigationEvent();
                        break;
                }
                //Set page Header
                SetHeader(pageName);
            }
            catch (Exception ex)
            {
                // Every handler in this page funnels failures to
                // ExceptionHelper.LogAndThrowException. The cursor restore after the catch runs
                // only if that call returns.
                ExceptionHelper.LogAndThrowException(ex);
            }
            //Cursor
            this.Cursor = c;
        }

        /// <summary>
        /// Each shortcut gets its own RoutedCommand, bound through this page's CommandBindings. The
        /// gestures therefore work only while focus is inside the page. The click handlers fit
        /// CommandBinding's executed signature because ExecutedRoutedEventArgs derives from
        /// RoutedEventArgs.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
            //Administrations Link                  
            var RoutedCommand  = new RoutedCommand();
            // Alt+A runs the same code as clicking the Administrations tab.
            RoutedCommand.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Alt));
            CommandBindings.Add(new CommandBinding(RoutedCommand, AdministrationsHyperlink_Click));

            //Report Link                  
            RoutedCommand  = new RoutedCommand();
            // Alt+R opens progress reports through ReportHyperlink_Click.
            RoutedCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Alt));
            CommandBindings.Add(new CommandBinding(RoutedCommand, ReportHyperlink_Click));

            //Profile Link                  
            RoutedCommand = new RoutedCommand();
            // Alt+P opens the client profile through ProfileHyperlink_Click.
            RoutedCommand.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Alt));
            CommandBindings.Add(new CommandBinding(RoutedCommand, ProfileHyperlink_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Sets no hotkeys, no ClientID and no dashboard handler; the frames start as defined in
        /// XAML.
        /// </summary>
        public ClientPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the title of the client page
        /// </summary>
        /// <param name="headerName"></param>
        private void SetHeader(string headerName)
        {
            // The active tab gets white border and background with gray link text, and the other
            // two get the reverse. For example, "ProgressReports" whitens the report tab and grays
            // the administrations and profile tabs. A name with no case, such as "Administration",
            // leaves every tab as it was.
            try
            {
                switch (headerName)
                {
                    case "Administrations":
                        AdministrationTabCorner.BorderBrush           = Brushes.White;
                        AdministrationsTextBlock.Background           = Brushes.White;
                        AdministrationsHyperlink.Foreground           = Brushes.Gray;

                        ReportTabCorner.BorderBrush                   = Brushes.Gray;
                        ReportTextBlock.Background                    = Brushes.Gray;
                        ReportHyperlink.Foreground                    = Brushes.White;

                        ProfileTabCorner.BorderBrush                  = Brushes.Gray;
                        ProfileTextBlock.Background                   = Brushes.Gray;
                        ProfileHyperlink.Foreground                   = Brushes.White;
                        break;
                    case "ClientDetails":
                        AdministrationTabCorner.BorderBrush           = Brushes.Gray;
                        AdministrationsTextBlock.Background           = Brushes.Gray;
                        AdministrationsHyperlink.Foreground           = Brushes.White;

                        ReportTabCorner.BorderBrush                   = Brushes.Gray;
                        ReportTextBlock.Background                    = Brushes.Gray;
                        ReportHyperlink.Foreground                    = Brushes.White;

                        ProfileTabCorner.BorderBrush                  = Brushes.White;
                        ProfileTextBlock.Background                   = Brushes.White;
                        ProfileHyperlink.Foreground                   = Brushes.Gray;
                        break;
                    case "ProgressReports":
                        AdministrationTabCorner.BorderBrush           = Brushes.Gray;
                        AdministrationsTextBlock.Background           = Brushes.Gray;
                        AdministrationsHyperlink.Foreground           = Brushes.White;

                        ReportTabCorner.BorderBrush = Brushes.White;
                        ReportTextBlock.Background = Brushes.White;
                        ReportHyperlink.Foreground = Brushes.Gray;

                        ProfileTabCorner.BorderBrush = Brushes.Gray;
                        ProfileTextBlock.Background = Brushes.Gray;
                        ProfileHyperlink.Foreground = Brushes.White;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void SetSelectedClientSettings(int clientID)
        {
            // This value is application-wide and is read back by the handlers below whenever they
            // rebuild a client-level page.
            Application.Current.Properties["ClientID"] = clientID;
        }

        #region Client Pages Events

        protected void ChildPage_ClientDetailsPageNavigationEvent(Object sender, EventArgs e)
        {
            // Wired to ClientDetailsModifiedEvent in ProfileHyperlink_Click; it re-raises the
            // change with this page as sender.
            OnClientModifiedEvent();
        }

        protected void ChildPage_ClientDeletePageNavigationEvent(Object sender, EventArgs e)
        {
            // Re-raises a child's delete notification as this page's ClientDeletedEvent, replacing
            // the sender with this page.
            OnClientDeletedEvent();
        }
        #endregion

        #region Administraion(Child) Pages Events         
        /// <summary>
        /// Navigate to the Administration page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ChildFrame_NavigateToAdministrationPageEvent(Object sender, EventArgs e)
        {
            try
            { 
            // The list page is expected to store AdministrationID before raising
            // AdministrationNavigationEvent; this handler only reads it.
            var selectedAdministration = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
            var adminPage              = new AdministrationPage(selectedAdministration);
            // Each call subscribes a new page, so earlier AdministrationPage instances keep their
            // own subscriptions to this page.
            adminPage.AdministrationDeletedEvent += ChildFrame_NavigateToAdministrationsPageEvent;
            _administrationFrame.Navigate(adminPage);

            //Visibility
            ClientFrame.Visibility         = Visibility.Collapsed;
            AdministrationFrame.Visibility = Visibility.Visible;

            //Progress Reports Link
            OnReportNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Navigate to the Report Page for an Administration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ChildFrame_NavigateToAdministrationReportPageEvent(Object sender, EventArgs e)
        {
            try
            {
                // Opens the respondent report for the administration chosen on the progress report
                // page. That page is expected to have set AdministrationID first.
                var selectedAdministration = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
                var adminPage = new RespondentReportPage(selectedAdministration);
                // Leaving the report returns to the administrations list in the client frame.
                adminPage.ChildFrame_NavigateToAdministrationsPageEvent += ChildFrame_NavigateToAdministrationsPageEvent;
                _administrationFrame.Navigate(adminPage);

                //Visibility
                ClientFrame.Visibility = Visibility.Collapsed;
                AdministrationFrame.Visibility = Visibility.Visible;

                //Progress Reports Link
                OnReportNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        protected void ChildFrame_NavigateToAdministrationsPageEvent(Object sender, EventArgs e)
        {
            try
            { 
            // The list is rebuilt from the stored ClientID instead of reusing the
            // administrationsPage field.
            administrationsPage = new AdministrationsPage(Convert.ToInt32(Application.Current.Properties["ClientID"]));
            administrationsPage.AdministrationNavigationEvent += ChildFrame_NavigateToAdministrationPageEvent;
            // Uses the stored dashboard handler because the constructor's parameter is no longer
            // in scope.
            administrationsPage.NavigateToDashboardEvent      += navigateToDashboardHandler;
            _clientFrame.Navigate(administrationsPage);

            //Client Visibility
            ClientFrame.Visibility         = Visibility.Visible;
            AdministrationFrame.Visibility = Visibility.Collapsed;

            //Set the title
            SetHeader("Administrations");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion

        #region Report(Child)Pages Events        
        protected void ChildFrame_NavigateToProgressReportPageEvent(Object sender, EventArgs e)
        {
            //Administration Page
            try
            { 
            var selectedAdministration = Convert.ToInt32(Application.Current.Properties["AdministrationID"]);
            // The local variable shadows the administrationsPage field, so the field still refers
            // to the last list page. This path attaches no handler to the new page and raises no
            // host event.
            var administrationsPage    = new AdministrationPage(selectedAdministration);
            _administrationFrame.Navigate(administrationsPage);
                       
            //Visibility
            ClientFrame.Visibility         = Visibility.Collapsed;
            AdministrationFrame.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Client Modified Event
        /// </summary>
        protected void OnClientModifiedEvent()
        {
            // Each On… method raises its event with this page as sender and EventArgs.Empty; with
            // no subscribers nothing happens.
            if (ClientModifiedEvent != null)
                ClientModifiedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Client Deleted Event
        /// </summary>
        protected void OnClientDeletedEvent()
        {
            if (ClientDeletedEvent != null)
                ClientDeletedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Navigate to Profile Event
        /// </summary>
        protected void OnProfileNavigationEvent()
        {
            if (ProfileNavigationEvent != null)
                ProfileNavigationEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Navigate to Report Event
        /// </summary>
        protected void OnReportNavigationEvent()
        {
            // Raised whenever the administration frame is shown, as well as from the report tab,
            // so the host can refresh its report link.
            if (ReportNavigationEvent != null)
                ReportNavigationEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Navigate to Administration Event
        /// </summary>
        protected void OnAdministrationNavigationEvent()
        {
            if (AdministrationNavigationEvent != null)
                AdministrationNavigationEvent(this, EventArgs.Empty);
        }

        #region Client Navigation Bar

        /// <summary>
        /// Navigate to the administrations page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdministrationsHyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //Cursor
            var c = this.Cursor;
            try
            { 
            // Wait cursor while the list page loads; the saved cursor is restored after the catch.
            this.Cursor = Cursors.Wait;
                                         
            //Select the reports tab if the user has a license
            var bIsTrial          = false;
            var bHasReportLicense = false;
            // The license is rechecked on every tab click, so report tab visibility follows the
            // license state at that moment.
            if (LicenseHelper.HasLicense(out bIsTrial, out bHasReportLicense, false, false, false, false) && bHasReportLicense)
            {                
                ReportTabBack.Visibility = Visibility.Visible;
                ClientHomeBack.Width     = 380.00;
            }
            else
            {
                ReportTabBack.Visibility = Visibility.Collapsed;
                ClientHomeBack.Width     = 470.00;
            }
                               
            administrationsPage = new AdministrationsPage(Convert.ToInt32(Application.Current.Properties["ClientID"]));
            administrationsPage.AdministrationNavigationEvent += ChildFrame_NavigateToAdministrationPageEvent;
            // The dashboard handler is reattached to each new list page.
            administrationsPage.NavigateToDashboardEvent      += navigateToDashboardHandler;
            _clientFrame.Navigate(administrationsPage);

            //Client Visibility
            ClientFrame.Visibility         = Visibility.Visible;
            AdministrationFrame.Visibility = Visibility.Collapsed;
                        
            //Set the title
            SetHeader("Administrations");
            // This is the only place AdministrationNavigationEvent is raised.
            OnAdministrationNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            //Cursor
            this.Cursor = c;
        }

        /// <summary>
        /// Navigate to the client profile page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProfileHyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //Cursor
            var c = this.Cursor;
            try
            { 
            this.Cursor = Cursors.Wait;
                                      
            //Select the reports tab if the user has a license
            var bIsTrial          = false;
            var bHasReportLicense = false;
            if (LicenseHelper.HasLicense(out bIsTrial, out bHasReportLicense, false, false, false, false) && bHasReportLicense)
            {                
                ReportTabBack.Visibility = Visibility.Visible;
                ClientHomeBack.Width     = 380.00;
            }
            else
            {
                ReportTabBack.Visibility = Visibility.Collapsed;
                ClientHomeBack.Width     = 470.00;
            }
                 
            // The profile page is rebuilt from the stored ClientID each time.
            clientDetailsPage                      = new ClientDetailsPage(Convert.ToInt32(Application.Current.Properties["ClientID"]));
            // Unlike the constructor's "ClientDetails" case, modifications are routed through this
            // page's ClientModifiedEvent.
            clientDetailsPage.ClientDetailsModifiedEvent += ChildPage_ClientDetailsPageNavigationEvent;
            // Invoke is taken from ClientDeletedEvent's current delegate, so handlers added to
            // ClientDeletedEvent after this click will not be called by this profile page.
            clientDetailsPage.ClientDeleteEvent          += ClientDeletedEvent.Invoke;
            _clientFrame.Navigate(clientDetailsPage);
            
            //Set the title
            SetHeader("ClientDetails");

            //Set Visibility
            ClientFrame.Visibility         = Visibility.Visible;
            AdministrationFrame.Visibility = Visibility.Collapsed;
            // The host hears about the profile view only after the frame and tabs have already
            // changed.
            OnProfileNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            //Cursor
            this.Cursor = c;
        }

        private void ReportHyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            { 
            // Unlike the other tab handlers, this one changes no cursor and does no license check.
            progressReportPage = new ProgressReportPage(Convert.ToInt32(Application.Current.Properties["ClientID"]));
            // Choosing an administration in the report opens its RespondentReportPage in the
            // administration frame.
            progressReportPage.AdministrationReportNavigationEvent += ChildFrame_NavigateToAdministrationReportPageEvent;
            _clientFrame.Navigate(progressReportPage);

            //Set the title
            SetHeader("ProgressReports");

            //Set Visibility
            ClientFrame.Visibility         = Visibility.Visible;
            AdministrationFrame.Visibility = Visibility.Collapsed;
                        
            //Set Report Event
            OnReportNavigationEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        #endregion
    }
}
