/*
 * Runs the main window of a WPF desk application that lists clients and hosts client,
 * administration and dashboard pages in one frame. The constructor starts a local SQL Server
 * instance, applies pending SQL lines from a script file, trims old exception rows, deletes temp
 * HTML files, checks the licence and loads the client list. Navigation handlers build each page,
 * wire its events back to handlers here, and then navigate _mainFrame. Those handlers share
 * SelectedClient, myClients (also the DataContext), and Application.Current.Properties keys such
 * as ClientID and ClientSelected. setActiveImage keeps the sidebar highlight in step with each
 * move.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dravitec
{
    using Dravitec.Helpers;
    using Dravitec.Models;
    using Dravitec.Services;
    using Dravitec.Views;

    using System.Windows.Navigation;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set only after the local database starts. Window_Closed reads it to decide whether to
        /// stop the database, and the constructor's finally block reads it to decide whether to
        /// show the licence message.
        /// </summary>
        private bool appStarted = false;
        /// <summary>
        /// Starts as an empty model rather than null, so the null checks in later handlers pass
        /// before any client is picked. ChildFrame_NavigateToDashboardEvent therefore also tests
        /// for ClientID 0.
        /// </summary>
        public ClientModel SelectedClient = new ClientModel();

        /// <summary>
        /// Startup runs in a fixed order: database start, script update, log cleanup, temp cleanup,
        /// licence check, then UI setup. If the database fails to start, the window closes the
        /// application and returns at once. The later maintenance steps each catch and log their
        /// own errors, so one failure does not stop startup.
        /// </summary>
        public MainWindow()
        {
            // Application.Current.Properties is the application-wide bag this class uses for
            // shared values. Here it gets the year, this window, help index, feature flag and
            // selection flag.
            Application.Current.Properties["AppYear"] = 2015;
            // The current cursor is kept so it can be restored at the end. The early return paths
            // skip that restore.
            Cursor cur = this.Cursor;
            this.Cursor = Cursors.AppStarting;
            // Stays false unless the licence check finds a valid licence. The finally block uses
            // it to decide whether to show the warning text.
            bool hasLIC = false;
            // White is the brush used if an exception stops startup before the licence check. Red
            // replaces it only when the check runs and finds no valid licence.
            Brush licMessageBrush = Brushes.White;
            Application.Current.Properties["MainWindow"] = this;
            try
            {
                this.InitializeComponent();
                Application.Current.Properties["HelpIndex"] = ConstantsHelper.GetHelpEnumValue(ConstantsHelper.HelpIndex.Main);
                this.SetHotKeys();
                SplashScreen splashScreen = new SplashScreen("Images/Intro Screen.jpg");
                // Passing false turns off auto-close, so the splash stays up until the explicit
                // Close near the end of the try block.
                splashScreen.Show(false);
                try
                {
                    // A false result is turned into a thrown exception so that it goes through the
                    // same log, show and close path as a real startup error.
                    if (DosCommandHelper.StartSqlLocalDB())
                    {
                        appStarted = true;
                    }
                    else
                    {
                        Exception ex = new Exception();
                        ex.Source = "can't start local db";
                        throw ex;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Stop, "ABAS-3: Error starting database", "An unexpected error occurred while starting," + Environment.NewLine + "please try again.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Shuts the application down, stopping the database first only when appStarted
                    // is true. The return still runs the finally block, but appStarted is false on
                    // this path, so no licence message is shown.
                    this.Window_Closed(null, null);
                    return;
                }

                // perform scripts to update db from most current dev
                string connectionString = SqlHelper.GetConnectionString();
                try
                {
                    // Stays 0 when DBInfo has no rows or its DBVersion is NULL. In that case any
                    // parsed script version greater than 0 counts as newer.
                    Decimal dbVersion = 0m;
                    String cmdText = "SELECT TOP 1 * FROM DBInfo";
                    using (SqlConnection cnn = new SqlConnection(connectionString))
                    {
                        using (SqlCommand cmd = new SqlCommand(cmdText, cnn))
                        {
                            cmd.CommandType = CommandType.Text;
                            cnn.Open();
                            SqlDataReader rs = cmd.ExecuteReader();
                            // Only the first row matters: both branches break after the first
                            // Read. A NULL leaves dbVersion at 0.
                            while (rs.Read())
                            {
                                if (System.DBNull.Value == rs["DBVersion"])
                                {
                                    break;
                                }
                                dbVersion = Convert.ToDecimal(rs["DBVersion"]);
                                break;
                            }
                        }
                    }

                    // build the script file name
                    string dbScriptFilename = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\content\\list.txt";
                    if (File.Exists(dbScriptFilename))
                    {
                        // Holds the version from the most recent "ver|" line. A failed TryParse
                        // resets it to 0.
                        Decimal newDBVersion = 0m;
                        bool newDBScriptExists = false;
                        // Each "ver|" line resets this flag, so every marker controls the "cm|"
                        // lines below it until the next marker.
                        bool runNewDBScript = false;
                        using (StreamReader sreader = new StreamReader(dbScriptFilename))
                        {
                            String line;
                            bool bSqlValid = true;
                            // Template that wraps a command in PARSEONLY so it is checked for
                            // syntax without being run. The command is put into it with
                            // string.Format.
                            String validSqlTest = "SET PARSEONLY ON;exec ('{0}');SET PARSEONLY OFF;";
                            while ((line = sreader.ReadLine()) != null)
                            {
                                // A marker line must be exactly 8 characters long, and the 4
                                // characters after "ver|" are parsed as a decimal. For example,
                                // "ver|1.05" parses to 1.05. With a stored version of 1.04, 1.05 >
                                // 1.04, so the following commands run.
                                if (line.Length == 8 && line.Substring(0, 4).ToLower() == "ver|")
                                {
                                    if (Decimal.TryParse(line.Substring(4, 4), out newDBVersion))
                                    {
                                        runNewDBScript = newDBVersion > dbVersion;
                                    }
                                    // Set even if parsing fails. Any marker line therefore causes
                                    // the version update and the file delete below.
                                    newDBScriptExists = true;
                                    continue;
                                }

                                // if the file has a new db version, update db
                                if (runNewDBScript && line.Length >= 3 && line.Substring(0, 3).ToLower() == "cm|")
                                {
                                    // cmdText is reused here. From this point it holds the SQL
                                    // taken from the current script line.
                                    cmdText = line.Trim().Substring(3);
                                    bSqlValid = true;
                                    using (SqlConnection cnn = new SqlConnection(connectionString))
                                    {
                                        // Any exception while building the wrapped text or opening
                                        // the connection clears bSqlValid, and the line is
                                        // skipped. For example, braces in the command make
                                        // string.Format throw.
                                        try
                                        {
                                            using (SqlCommand cmd = new SqlCommand(string.Format(validSqlTest, cmdText), cnn))
                                            {
                                                cmd.CommandType = CommandType.Text;
                                                cnn.Open();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            bSqlValid = false;
                                        }
                                    }
                                    if (bSqlValid)
                                    {
                                        // A fresh connection is opened per command, so a failing
                                        // command cannot leave a shared connection in a bad state
                                        // for the next line.
                                        using (SqlConnection cnn = new SqlConnection(connectionString))
                                        {
                                            try
                                            {
                                                using (SqlCommand cmd = new SqlCommand(cmdText, cnn))
                                                {
                                                    cmd.CommandType = CommandType.Text;
                                                    cnn.Open();
                                                    cmd.ExecuteNonQuery();
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                /*
                                                 * ignore because it could be failure cos table, index or proc already 
                                                 * exists so will get fail with "already an object named..."
                                                 */
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Writes the last marker's version to every DBInfo row, then deletes the
                        // script so the same lines are not applied on the next start. This happens
                        // even when that version was not newer, or when no command ran.
                        if (newDBScriptExists)
                        {
                            cmdText = "UPDATE DBInfo SET DBVersion = @DBVersion";
                            using (SqlConnection cnn = new SqlConnection(connectionString))
                            {
                                using (SqlCommand cmd = new SqlCommand(cmdText, cnn))
                                {
                                    cmd.CommandType = CommandType.Text;
                                    cmd.Parameters.AddWithValue("@DBVersion", newDBVersion);
                                    cnn.Open();
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            File.Delete(dbScriptFilename);
                            dbVersion = newDBVersion;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An update failure is only logged. Startup goes on with the database as it
                    // stands, and the script file stays in place if the failure came before the
                    // delete.
                    ExceptionHelper.LogException(ex.Message + " Error updating db from script.");
                }

                // cleanup db by removing old exceptions
                try
                {
                    // Removes exception rows dated before midnight seven days ago. For example, on
                    // a day D, rows before D minus 7 at 00:00 are deleted, and rows from that day
                    // onward are kept.
                    string strSql = "DELETE FROM ExceptionLog WHERE [ExceptionDate] < @ExceptionDate";
                    using (SqlConnection cnn = new SqlConnection(connectionString))
                    {
                        using (SqlCommand cmd = new SqlCommand(strSql, cnn))
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.Parameters.AddWithValue("@ExceptionDate", DateTime.Today.AddDays(-7));
                            cnn.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.LogException(ex.Message + " Error cleanup db.");
                }

                // delete previous html temp files for pdfs
                string tempfilename = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "temp" + "\\";
                try
                {
                    // Directory.GetFiles throws if the temp folder does not exist. The empty catch
                    // also covers that case, as well as files that are locked.
                    Array.ForEach(Directory.GetFiles(tempfilename, "*.html"), File.Delete);
                }
                catch (Exception)
                {
                    // it doesn't hurt if they are not deleted
                }

                // Defaults to false so a failed or invalid licence check leaves features off. It
                // becomes true only when hasValidLic is returned.
                Application.Current.Properties["AllFeaturesOn"] = false;
                bool hasRetiredLic = false;
                bool hasValidLic = false;
                // The boolean arguments are passed to LicenseHelper as they stand. Only
                // hasValidLic is used afterwards.
                LicenseHelper.HasLicense(out hasRetiredLic, out hasValidLic, true, false, false, true);
                if (hasValidLic)
                {
                    Application.Current.Properties["AllFeaturesOn"] = true;
                    hasLIC = true;
                }
                else
                {
                    licMessageBrush = Brushes.Red;
                }

                // SHOW THE OVERRIDE FOR OVERLAY, EDIT AND PERFORM SCREENS WHEN CLIENT IS ACTIVE
                Application.Current.Properties["ClientSelected"] = false;
                ClientNameDockPanel.Visibility = Visibility.Hidden;
                // With no client chosen, the client list takes rows 0 to 2 of the grid, covering
                // the hidden name panel. Navigation handlers later move it to row 1 when a client
                // is shown.
                MyClientsStackPanel.SetValue(Grid.RowProperty, 0);
                MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 3);

                // SET THE MAIN CONTENT FRAME TO THE DASHBOARD PAGE ON APPLICATION LOAD
                DashboardPage dashboardPage = new DashboardPage();
                // The dashboard raises this event when a client is opened from it. The handler
                // reads the chosen ID from the ClientID application property.
                dashboardPage.ChildFrame_DashboardNavigateToClientPageEvent += this.ChildFrame_DashboardNavigateToClientPageEvent;
                _mainFrame.Navigate(dashboardPage);

                // POPULATE OUR CLIENT LIST
                ClientService clientService = new ClientService();
                // The same collection becomes the window's DataContext, so bindings under the
                // window, such as the client list, show it.
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // CLOSE SPLASH SCREEN
                splashScreen.Close(TimeSpan.FromSeconds(0));
            }
            catch (Exception ex)
            {
                // Any other startup failure also closes the application. The finally block still
                // runs, so if the database had started, the licence message may also be set.
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Stop, "ABAS-3: Error during startup", "An unexpected error occurred while starting," + Environment.NewLine + "please try again.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                this.Window_Closed(null, null);
                return;
            }
            finally
            {
                // Runs on every exit from the try, including the returns in the catch blocks. The
                // message appears only when the database started and no valid licence was
                // confirmed.
                if (appStarted)
                {
                    if (!hasLIC)
                    {
                        MessageTextBlock.Visibility = Visibility.Visible;
                        // Uses the product name from the WinForms Application class, which reads
                        // the assembly's product attribute.
                        MessageTextBlock.Text = System.Windows.Forms.Application.ProductName + " USB Authorization Key has not been detected.  You will not be able to score an administration.";
                        MessageTextBlock.Foreground = licMessageBrush;
                    }
                }
            }
            // Reached only on a normal finish; the early returns skip this restore.
            this.Cursor = cur;
        }
        void OnWindowsLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Also called directly from the constructor's failure paths with null arguments. The local
        /// database is stopped only if this window started it.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                if (appStarted)
                {
                    // Errors while stopping the database are ignored so that Shutdown still runs.
                    DosCommandHelper.StopSqlLocalDB();
                }
            }
            catch (Exception)
            {
                // ignore any exception because we are trying to exit
            }
            Application.Current.Shutdown();
            this.Cursor = Cursors.Arrow;
        }

        #region // NAVIGATION EVENTS
        /// <summary>
        /// The ClientID property is read before the refresh because this handler takes the ID from
        /// the dashboard's choice, not from SelectedClient. A missing property converts to 0.
        /// </summary>
        private void ChildFrame_DashboardNavigateToClientPageEvent(object sender, EventArgs e)
        {
            try
            {
                setActiveImage("view client info");

                // get current client id before redoing client info because dashboard has an invalid client id
                int nClientId = Convert.ToInt32(Application.Current.Properties["ClientID"]);

                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // POSITION THE CLIENT LIST
                int nLoop = 0;
                // Walks the list view's DataContext and counts the index until an ID matches. If
                // no client matches, SelectedIndex is left unchanged. If the DataContext is not an
                // ObservableCollection<ClientModel>, the as-cast yields null and foreach throws,
                // which is logged and rethrown.
                foreach (ClientModel cli in ClientListView.DataContext as ObservableCollection<ClientModel>)
                {
                    if (cli.ClientID == nClientId)
                    {
                        ClientListView.SelectedIndex = nLoop;
                        break;
                    }
                    nLoop++;
                }

                // SELECT THE CLIENT
                SelectedClient = ClientListView.SelectedItem as ClientModel;
                this.NavigateToClient(SelectedClient, "Administration");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Keeps the current client across a list refresh. It finds that client's ID in the new
        /// list, reselects it, and then shows the client details page.
        /// </summary>
        private void ChildFrame_NavigateToClientPageEvent(object sender, EventArgs e)
        {
            try
            {
                setActiveImage("view client info");

                // save the selected client
                ClientModel model = SelectedClient;

                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // POSITION THE CLIENT LIST
                int nLoop = 0;
                foreach (ClientModel cli in ClientListView.DataContext as ObservableCollection<ClientModel>)
                {
                    if (cli.ClientID == model.ClientID)
                    {
                        ClientListView.SelectedIndex = nLoop;
                        break;
                    }
                    nLoop++;
                }

                // NAVIGATE FRAME TO CLIENT PAGE
                this.NavigateToClient(SelectedClient, "ClientDetails");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Opens a new create-client page. Its save event is wired back to this same handler, so
        /// each save reloads the list and opens a fresh create page.
        /// </summary>
        private void ChildFrame_NavigateToNewClientPageEvent(object sender, EventArgs e)
        {
            try
            {
                setActiveImage("new client");

                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // SELECT THE CLIENT
                SelectedClient = myClients[0];
                ClientListView.SelectedIndex = 0;

                // NAVIGATE FRAME TO NEW CLIENT PAGE
                CreateClientPage ccp = new CreateClientPage();
                ccp.ClientCreatedEvent += this.ChildFrame_NewClientCreatedEvent;
                ccp.ClientSaveCreatedEvent += this.ChildFrame_NavigateToNewClientPageEvent;
                ccp.ClientStartCreatedEvent += this.ChildFrame_NewClientStartAdministrationCreatedEvent;
                // Cancelling the new client returns to the dashboard. That handler also decides
                // whether the client panel should stay visible.
                ccp.ClientCancelEvent += this.ChildFrame_NavigateToDashboardEvent;
                _mainFrame.Navigate(ccp);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Navigates to a new dashboard page, then reloads the clients. The name panel stays open
        /// only if a real client is still selected, so a cancelled new client leaves it hidden.
        /// </summary>
        private void ChildFrame_NavigateToDashboardEvent(object sender, EventArgs e)
        {
            try
            {
                setActiveImage("dashboard");

                // NAVIGATE FRAME TO DASHBOARD PAGE
                DashboardPage dp = new DashboardPage();
                dp.ChildFrame_DashboardNavigateToClientPageEvent += this.ChildFrame_DashboardNavigateToClientPageEvent;
                _mainFrame.Navigate(dp);

                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // CLOSE CLIENT PANEL BECAUSE YOU COULD CANCEL OPERATION TO A NEW CLIENT AND THUS HAVE NO CURRENT CLIENT
                if (SelectedClient == null || SelectedClient.ClientID == 0)
                {
                    ClientNameDockPanel.Visibility = Visibility.Hidden;
                    MyClientsStackPanel.SetValue(Grid.RowProperty, 0);
                    MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 3);
                }
                else
                {
                    ClientNameDockPanel.Visibility = Visibility.Visible;
                    MyClientsStackPanel.SetValue(Grid.RowProperty, 1);
                    MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 3);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void ChildFrame_AdministrationNavigationEvent(object sender, EventArgs e)
        {
            try
            {
                // NAVIGATE TO ADMINISTRATION PAGE
                AdministrationsPage administrationPage = new AdministrationsPage(SelectedClient.ClientID);
                _mainFrame.Navigate(administrationPage);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// After a new administration is saved, this returns to the client's "Administration" page.
        /// Passing an empty string to setActiveImage greys every sidebar item.
        /// </summary>
        private void ChildFrame_AdministrationCreatedEvent(object sender, EventArgs e)
        {
            try
            {
                if (SelectedClient != null)
                {
                    ClientModel model = SelectedClient;
                    this.NavigateToClient(model, "Administration");
                    setActiveImage("");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Returns to the client page with "Administrations" as the page name.
        /// ChildFrame_AdministrationTab_Click calls it, and it also serves as the cancel path from
        /// the create-administration page.
        /// </summary>
        private void ChildFrame_AdministrationCreatedCancelEvent(object sender, EventArgs e)
        {
            try
            {
                if (SelectedClient != null)
                {
                    ClientModel model = SelectedClient;
                    this.NavigateToClient(model, "Administrations");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Reloads the list after a client is created, then selects the first entry and shows its
        /// details. An empty list throws at the index, and the error is rethrown.
        /// </summary>
        private void ChildFrame_NewClientCreatedEvent(object sender, EventArgs e)
        {
            try
            {
                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // SELECT THE CLIENT
                SelectedClient = myClients[0];
                ClientListView.SelectedIndex = 0;

                // Still false for a list whose first entry is null. In that case no page or panel
                // changes.
                if (SelectedClient != null)
                {
                    // SHOW CLIENT DETAIL PAGE
                    ClientModel model = SelectedClient;
                    this.NavigateToClient(model, "ClientDetails");

                    // OPEN THE CLIENT PANEL BECAUSE NAVIGATED TO NEW SELECTED CLIENT
                    ClientNameDockPanel.Visibility = Visibility.Visible;

                    // SET CURRENT ACTIVE AREA IMAGE
                    setActiveImage("view client info");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Selects the first client and shows its details, then at once moves the frame on to a
        /// create-administration page. The frame ends on that page.
        /// </summary>
        private void ChildFrame_NewClientStartAdministrationCreatedEvent(object sender, EventArgs e)
        {
            try
            {
                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.GetClients();
                this.DataContext = myClients;

                // SELECT THE CLIENT
                SelectedClient = myClients[0];
                ClientListView.SelectedIndex = 0;

                if (SelectedClient != null)
                {
                    // SHOW CLIENT DETAIL PAGE
                    ClientModel model = SelectedClient;
                    this.NavigateToClient(model, "ClientDetails");

                    // NAVIGATE FRAME TO ADMINISTRATION PAGE
                    CreateAdministrationPage cap = new CreateAdministrationPage(SelectedClient.ClientID);
                    cap.AdministrationCreatedEvent += this.ChildFrame_AdministrationCreatedEvent;
                    // Cancelling the new administration goes through the administration-tab
                    // handler. That handler highlights the administrations item and opens the
                    // client's "Administrations" page.
                    cap.AdministrationCancelEvent += this.ChildFrame_AdministrationTab_Click;
                    _mainFrame.Navigate(cap);

                    // OPEN THE CLIENT PANEL BECAUSE NAVIGATED TO NEW SELECTED CLIENT
                    ClientNameDockPanel.Visibility = Visibility.Visible;

                    // SET CURRENT ACTIVE AREA IMAGE
                    setActiveImage("new administration");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Wrappers like this one connect to ClientPage events through NavigateToClient. Each
        /// catches errors so that a failing tab click shows a warning instead of reaching the page.
        /// </summary>
        protected void ChildFrame_ProfileTab_Click(object sender, EventArgs e)
        {
            try
            {
                ProfileTab_Click();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        private void ProfileTab_Click()
        {
            try
            {
                // set current active area image
                setActiveImage("view client info");

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        protected void ChildFrame_ReportTab_Click(object sender, EventArgs e)
        {
            try
            {
                ReportTab_Click();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Passing an empty string to setActiveImage matches none of its names, so every sidebar
        /// item turns grey.
        /// </summary>
        private void ReportTab_Click()
        {
            try
            {
                // set current active area image
                setActiveImage("");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Sets the highlight first and then navigates. The client page opened by NavigateToClient
        /// is therefore shown with the administrations item already active.
        /// </summary>
        protected void ChildFrame_AdministrationTab_Click(object sender, EventArgs e)
        {
            try
            {
                AdministrationTab_Click();
                this.ChildFrame_AdministrationCreatedCancelEvent(sender, e);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        private void AdministrationTab_Click()
        {
            try
            {
                // set current active area image
                setActiveImage("view administration");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        #endregion

        /// <summary>
        /// Every caller in this class passes SelectedClient as model, so the name shown and the
        /// ClientID given to ClientPage come from the same client. When model is null, no page is
        /// built, but the client panel is still opened.
        /// </summary>
        private void NavigateToClient(ClientModel model, string pageName)
        {
            try
            {
                // NAVIGATE TO CLIENT PAGE
                if (model != null)
                {
                    // A null MiddleInitial gives "First Last". Otherwise a period follows the
                    // initial: FirstName "Ann", MiddleInitial "B" and LastName "Lee" give "Ann B.
                    // Lee".
                    ClientNameTextBlock.Text =
                        ((model.MiddleInitial == null) ?
                        (model.FirstName + " " + model.LastName) :
                        (model.FirstName + " " + model.MiddleInitial + ". " + model.LastName));
                    // The new page gets the dashboard and client-page handlers as constructor
                    // arguments, and its events are also wired to handlers here. Delete, modify
                    // and tab events therefore come back to this window.
                    ClientPage cp = new ClientPage(SelectedClient.ClientID, pageName,
                                                     new EventHandler(ChildFrame_NavigateToDashboardEvent),
                                                     new EventHandler(ChildFrame_NavigateToClientPageEvent));
                    cp.ClientDeletedEvent += this.ChildFrame_NavigateToDashboardEvent;
                    cp.ClientModifiedEvent += this.ChildFrame_NavigateToClientPageEvent;
                    cp.ProfileNavigationEvent += this.ChildFrame_ProfileTab_Click;
                    cp.ReportNavigationEvent += this.ChildFrame_ReportTab_Click;
                    cp.AdministrationNavigationEvent += this.ChildFrame_AdministrationTab_Click;
                    _mainFrame.Navigate(cp);
                }

                // OPEN THE CLIENT PANEL BECAUSE NAVIGATED TO NEW SELECTED CLIENT
                ClientNameDockPanel.Visibility = Visibility.Visible;
                // Moves the client list down one row so the now-visible name panel in row 0 is not
                // covered.
                MyClientsStackPanel.SetValue(Grid.RowProperty, 1);
                MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 3);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Binds keyboard shortcuts at window level, each through its own RoutedCommand. Alt+H and
        /// F1 open help, and Alt+X, Alt+U, Alt+L, Alt+M, Alt+W, Alt+N and Alt+B map to export,
        /// about, client info, administrations, new administration, new client and dashboard. The
        /// click handlers take RoutedEventArgs, which the execute delegate accepts because
        /// ExecutedRoutedEventArgs derives from it.
        /// </summary>
        private void SetHotKeys()
        {
            try
            {
                System.Windows.Input.RoutedCommand command;
                // application help
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.H, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, AppHelp_Click));
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.F1));
                this.CommandBindings.Add(new CommandBinding(command, AppHelp_Click));
                // application export
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.X, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, AppExport_Click));
                // application about
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.U, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, AppAbout_Click));
                // navigate to view client details
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.L, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, ViewClientInformation_Click));
                // navigate to view administrations
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.M, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, ViewAdministrations_Click));
                // navigate to create new administration
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.W, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, NewAdministration_Click));
                // navigate to create new client
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.N, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, NewClient_Click));
                // navigate to view dashboards
                command = new RoutedCommand();
                command.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.B, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(command, Dashboard_Click));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region // CONTROL EVENTS
        private void AppHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Always opens the main help index, whichever page is in the frame. There is no try
            // block here, so any error goes to the command system.
            ConstantsHelper.AppHelpClicked((int)ConstantsHelper.HelpIndex.Main);
        }

        private void AppAbout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AboutDialogWindow app = new AboutDialogWindow();
                // Setting Owner makes the dialog centre on and stay above this window. ShowDialog
                // blocks until it is closed.
                app.Owner = this;
                app.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void AppExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ExportDialogWindow app = new ExportDialogWindow();
                app.Owner = this;
                app.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Each new selection in the client list opens that client's details page. A cleared
        /// selection passes null through to NavigateToClient, which then only opens the client
        /// panel.
        /// </summary>
        private void ClientListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                setActiveImage("view client info");
                // delay if the m_ClientSelected is false because the list is populating
                if (!Convert.ToBoolean(Application.Current.Properties["ClientSelected"]))
                {
                    System.Threading.Thread.Sleep(100);
                    Application.Current.Properties["ClientSelected"] = true;
                }
                ClientModel clientModel = (ClientModel)((ListView)sender).SelectedItem;
                SelectedClient = clientModel;
                this.NavigateToClient(clientModel, "ClientDetails");
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// UnselectAll comes first. If it raises SelectionChanged into
        /// ClientListView_SelectionChanged, that handler opens the client panel, and the lines
        /// below then hide it again before the dashboard is shown.
        /// </summary>
        private void Dashboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ClientListView.UnselectAll();
                setActiveImage("dashboard");

                // NAVIGATE FRAME TO DASHOARD PAGE
                ClientNameDockPanel.Visibility = Visibility.Hidden;
                MyClientsStackPanel.SetValue(Grid.RowProperty, 0);
                MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 3);
                DashboardPage dp = new DashboardPage();
                dp.ChildFrame_DashboardNavigateToClientPageEvent += this.ChildFrame_DashboardNavigateToClientPageEvent;
                _mainFrame.Navigate(dp);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                setActiveImage("");
                // Hands the link's full URI to the shell, which opens it in the default handler.
                // Handled stops the Hyperlink from trying to navigate inside the WPF frame.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The highlight changes even when SelectedClient is null and no page opens. Because
        /// SelectedClient starts as an empty model, this can open the page with that model's
        /// ClientID before any client is picked.
        /// </summary>
        private void NewAdministration_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // set current active area image
                setActiveImage("new administration");

                // navigate frame to new administration page
                if (SelectedClient != null)
                {
                    CreateAdministrationPage cap = new CreateAdministrationPage(SelectedClient.ClientID);
                    cap.AdministrationCreatedEvent += this.ChildFrame_AdministrationCreatedEvent;
                    cap.AdministrationCancelEvent += this.ChildFrame_AdministrationTab_Click;
                    _mainFrame.Navigate(cap);

                    // open the client panel because navigated to new selected client
                    ClientNameDockPanel.Visibility = Visibility.Visible;

                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void NewClient_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // set current active area image
                setActiveImage("new client");

                // NAVIGATE FRAME TO NEW CLIENT PAGE
                MyClientsStackPanel.SetValue(Grid.RowProperty, 0);
                MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 3);
                CreateClientPage ccp = new CreateClientPage();
                ccp.ClientCreatedEvent += this.ChildFrame_NewClientCreatedEvent;
                ccp.ClientSaveCreatedEvent += this.ChildFrame_NavigateToNewClientPageEvent;
                ccp.ClientStartCreatedEvent += this.ChildFrame_NewClientStartAdministrationCreatedEvent;
                ccp.ClientCancelEvent += this.ChildFrame_NavigateToDashboardEvent;
                _mainFrame.Navigate(ccp);

                // CLOSE THE CLIENT PANEL
                ClientNameDockPanel.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Unlike NavigateToClient, this uses a row span of 2 and shows the name without the middle
        /// initial. It also wires only the modify and delete events of the new ClientPage.
        /// </summary>
        private void ViewClientInformation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                setActiveImage("view client info");

                MyClientsStackPanel.SetValue(Grid.RowProperty, 1);
                MyClientsStackPanel.SetValue(Grid.RowSpanProperty, 2);

                // NAVIGATE FRAME TO CLIENT PAGE
                if (SelectedClient != null)
                {
                    ClientNameTextBlock.Text = SelectedClient.FirstName + " " + SelectedClient.LastName;
                    ClientPage cp = new ClientPage(SelectedClient.ClientID, "ClientDetails",
                                                     new EventHandler(ChildFrame_NavigateToDashboardEvent),
                                                     new EventHandler(ChildFrame_NavigateToClientPageEvent));
                    cp.ClientModifiedEvent += this.ChildFrame_NavigateToClientPageEvent;
                    cp.ClientDeletedEvent += this.ChildFrame_NavigateToDashboardEvent;
                    _mainFrame.Navigate(cp);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Reuses NavigateToClient with "Administrations", so the client panel layout is the same
        /// as after other client navigation.
        /// </summary>
        private void ViewAdministrations_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                setActiveImage("view administration");

                // NAVIGATE FRAME TO CLIENT PAGE
                if (SelectedClient != null)
                {
                    ClientModel model = SelectedClient;
                    this.NavigateToClient(model, "Administrations");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Runs a new search on every text change and replaces the DataContext with the result. A
        /// sort set through the headers sits on the old collection's view, so the new list appears
        /// in the order SearchClients returns.
        /// </summary>
        private void ClientSearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // REFRESH OUR CLIENT LIST
                ClientService clientService = new ClientService();
                myClients = clientService.SearchClients(ClientSearchTextBox.Text);
                this.DataContext = myClients;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex, ExceptionHelper.ExceptionClass.Warn, "Error Occurred", "Inputs invalid, please check and retry.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        #endregion

        /// <summary>
        /// Updates five sidebar items. The one whose name equals link gets its active image and
        /// teal text; every other item gets its normal image and grey text. Valid names are "new
        /// client", "dashboard", "view client info", "view administration" and "new
        /// administration"; any other value, including "", greys them all.
        /// </summary>
        private void setActiveImage(String link)
        {
            try
            {
                // NEW CLIENT
                if (link == "new client")
                {
                    // BeginInit and EndInit bracket the source change so the Image control applies
                    // it as one update. The relative pack URI loads the PNG from this assembly's
                    // resources.
                    newClientImage.BeginInit();
                    newClientImage.Source = new BitmapImage(new Uri("/Dravitec;component/Images/new_case_active.png", UriKind.RelativeOrAbsolute));
                    newClientText.Foreground = Brushes.Teal;
                    newClientImage.EndInit();
                }
                else
                {
                    newClientImage.BeginInit();
                    newClientImage.Source = new BitmapImage(new Uri("/Dravitec;component/Images/new_case.png", UriKind.RelativeOrAbsolute));
                    newClientText.Foreground = Brushes.Gray;
                    newClientImage.EndInit();
                }

                // DASHBOARD OVERVIEW
                if (link == "dashboard")
                {
                    dashboardImage.BeginInit();
                    dashboardImage.Source = new BitmapImage(new Uri("/Dravitec;component/Images/all_cases_active.png", UriKind.RelativeOrAbsolute));
                    dashboardText.Foreground = Brushes.Teal;
                    dashboardImage.EndInit();
                }
                else
                {
                    dashboardImage.BeginInit();
                    dashboardImage.Source = new BitmapImage(new Uri("/Dravitec;component/Images/all_cases.png", UriKind.RelativeOrAbsolute));
                    dashboardText.Foreground = Brushes.Gray;
                    dashboardImage.EndInit();
                }

                // VIEW CLIENT INFORMATION
                if (link == "view client info")
                {
                    viewClientInfoImg.BeginInit();
                    viewClientInfoImg.Source = new BitmapImage(new Uri("/Dravitec;component/Images/all_administrations_active.png", UriKind.RelativeOrAbsolute));
                    viewClientInformationText.Foreground = Brushes.Teal;
                    viewClientInfoImg.EndInit();
                }
                else
                {
                    viewClientInfoImg.BeginInit();
                    viewClientInfoImg.Source = new BitmapImage(new Uri("/Dravitec;component/Images/all_administrations.png", UriKind.RelativeOrAbsolute));
                    viewClientInformationText.Foreground = Brushes.Gray;
                    viewClientInfoImg.EndInit();
                }

                // VIEW ADMINISTRATIONS
                if (link == "view administration")
                {
                    viewAdministrationImg.BeginInit();
                    viewAdministrationImg.Source = new BitmapImage(new Uri("/Dravitec;component/Images/view_administrations_active.png", UriKind.RelativeOrAbsolute));
                    viewAdministrationText.Foreground = Brushes.Teal;
                    viewAdministrationImg.EndInit();
                }
                else
                {
                    viewAdministrationImg.BeginInit();
                    viewAdministrationImg.Source = new BitmapImage(new Uri("/Dravitec;component/Images/view_administrations.png", UriKind.RelativeOrAbsolute));
                    viewAdministrationText.Foreground = Brushes.Gray;
                    viewAdministrationImg.EndInit();
                }

                // NEW ADMINISTRATION
                if (link == "new administration")
                {
                    newAdministrationImg.BeginInit();
                    newAdministrationImg.Source = new BitmapImage(new Uri("/Dravitec;component/Images/new_administration_active.png", UriKind.RelativeOrAbsolute));
                    newAdministrationText.Foreground = Brushes.Teal;
                    newAdministrationImg.EndInit();
                }
                else
                {
                    newAdministrationImg.BeginInit();
                    newAdministrationImg.Source = new BitmapImage(new Uri("/Dravitec;component/Images/new_administration.png", UriKind.RelativeOrAbsolute));
                    newAdministrationText.Foreground = Brushes.Gray;
                    newAdministrationImg.EndInit();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #region Sort

        /// <summary>
        /// Holds the client collection last loaded. Each refresh replaces it and assigns it to
        /// DataContext again, which is how the list view picks up the new data.
        /// </summary>
        public ObservableCollection<ClientModel> myClients { get; private set; }

        /// <summary>
        /// Remembers the last sorted header and direction, so a second click on the same header
        /// flips the order and a click on another header starts ascending.
        /// </summary>
        private GridViewColumnHeader _lastClientHeaderClicked = null;
        private ListSortDirection _lastClientDirection = ListSortDirection.Ascending;
        /// <summary>
        /// Sorts the client list by the clicked column and puts the arrow on that header. For
        /// example, clicking a name header three times gives ascending, then descending, then
        /// ascending. Clicks on the padding header after the last column are ignored.
        /// </summary>
        private void ClientListViewHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked =
                  e.OriginalSource as GridViewColumnHeader;
            ListSortDirection direction;

            if (headerClicked != null &&
                headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                if (headerClicked != _lastClientHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (_lastClientDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // The sort key is the column's DisplayMemberBinding path. A column without that
                // binding makes the as-cast yield null, and this line throws.
                string header = (headerClicked.Column.DisplayMemberBinding as Binding).Path.Path;
                Sort(header, direction, ClientListView.ItemsSource);

                if (direction == ListSortDirection.Ascending)
                {
                    // The arrow templates come from this window's resources. A missing key leaves
                    // the header template null, so no arrow is drawn.
                    headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else
                {
                    headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }

                // Remove arrow from previously sorted header
                if (_lastClientHeaderClicked != null && _lastClientHeaderClicked != headerClicked)
                {
                    _lastClientHeaderClicked.Column.HeaderTemplate = null;
                }


                _lastClientHeaderClicked = headerClicked;
                _lastClientDirection = direction;
            }
        }

        /// <summary>
        /// The sort is applied to the default collection view of source, which the list view
        /// shares, so the items are reordered without changing the underlying collection. Clearing
        /// first keeps only one active sort key at a time.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction, System.Collections.IEnumerable source)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(source);

            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }

        #endregion
    }
}
