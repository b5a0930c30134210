/*
 * Describes administrations as plain data. AdministrationsModel splits AdministrationModel entries
 * into open and closed ObservableCollections, both null until assigned. Each AdministrationModel
 * carries its IDs, text, Status and paired DateTime and string dates, which nothing here keeps in
 * sync.
 */
using System;
using System.Collections.ObjectModel;

namespace Dravitec.Models
{
    public class AdministrationsModel
    {
        public ObservableCollection<AdministrationModel> OpenAdministrations { get; set; }
        public ObservableCollection<AdministrationModel> ClosedAdministrations { get; set; }


    }

    public class AdministrationModel
    {
        public int ClientID { get; set; }
        public int AdministrationID { get; set; }
        public string AdministrationOccasdionID { get; set; }
        public string CaseID { get; set; }
        public string TestID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public DateTime DateCreated { get; set; }
        public string DateCreatedString { get; set; }
        public DateTime DateUpdated { get; set; }
        public string DateUpdatedString { get; set; }
    }
}
