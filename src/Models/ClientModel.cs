/*
 * Holds a client's identity, demographics and dates, plus the client's notes, as plain data with
 * no logic.
 */
using System;
using System.Collections.ObjectModel;

namespace Dravitec.Models
{
    public class ClientModel
    {
        public int ClientID { get; set; }
        public string AlternateClientID { get; set; }
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string LastName { get; set; }
        public string ClientName { get; set; }
        public string Gender { get; set; }
        public string Ethnicity { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// DateOfBirth is nullable, but AgeInYears and AgeInMonths are plain ints that nothing here
        /// derives from it. They read 0 until set.
        /// </summary>
        public DateTime? DateOfBirth { get; set; }
        public string DateOfBirthString { get; set; }
        public int AgeInYears { get; set; }
        public int AgeInMonths { get; set; }
        public string Email { get; set; }
        public bool? IsActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public string DateCreatedString { get; set; }
        public DateTime? DateLastUpdated { get; set; }
        public string DateLastUpdatedString { get; set; }
        /// <summary>
        /// The notes collection is null until assigned. Each ClientNoteModel carries its own
        /// ClientID, which nothing here checks against the owning client's ID.
        /// </summary>
        public ObservableCollection<ClientNoteModel> ClientNotes { get; set; }
    }

    public class ClientNoteModel
    {
        public int ClientNoteID { get; set; }
        public int ClientID { get; set; }
        public string Note { get; set; }
        public DateTime? LastUpdatedDate { get; set; }
        public string LastUpdatedDateString { get; set; }
    }
}
