/*
 * Plain data holders for the dashboard: client and administration counts, a name, and activity
 * rows that DashboardService fills from form and administration queries.
 */
using System;
using System.Collections.ObjectModel;

namespace Dravitec.Models
{
    public class DashboardModel
    {
        public int NumberOfClients { get; set; }
        public int NumberOfOpenAdministrations { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public ObservableCollection<AdministrationFormActivityModel> AdministrationFormActivities { get; set; }
    }

    public class AdministrationFormActivityModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Set to -1 on administration-level rows, which have no form.
        /// </summary>
        public int AdministrationFormID { get; set; }
        public int AdministrationID { get; set; }
        public int ClientID { get; set; }
        public string ClientName { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Shortened form name for form rows, or "Administration" for administration rows.
        /// </summary>
        public string LastActivity { get; set; }
        public string FormName { get; set; }
        public DateTime LastUpdated { get; set; }
        /// <summary>
        /// Display text from DateControlHelper, left null when the row has no date.
        /// </summary>
        public string LastUpdatedString { get; set; }
    }

    public class ExceptionLogModel
    {
        public string ExceptionLogID { get; set; }
        public string Exception { get; set; }
        public string ExceptionDate { get; set; }
    }
}
