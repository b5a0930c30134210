using System.Collections.ObjectModel;

namespace Dravitec.Models
{
    /// <summary>
    /// Contains the properties to be used in transfering data between the application and db
    /// </summary>
    public class AbasModel
    {
        /// <summary>
        /// Contains the data in the Client table
        /// </summary>
        public ObservableCollection<ClientModel> myClients { get; set; }

        /// <summary>
        /// Contains the data of a single Client
        /// </summary>
        public ClientModel SelectedClient { get; set; }

        /// <summary>
        /// Contains data for dashboard
        /// </summary>
        public DashboardModel dashboard { get; set; }
    }
}
