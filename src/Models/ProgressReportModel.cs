/*
 * Carries the values for a progress report with no logic of its own. It holds title and warning
 * text, up to four nullable form IDs, client details as preformatted strings, and an observable
 * list of ReportModel entries. The list starts null until it is assigned.
 */
using System.Collections.ObjectModel;

namespace Dravitec.Models
{
    public class ProgressReportModel
    {
        public string CUTitle { get; set; }
        public string FATitle { get; set; }
        public string HLTitle { get; set; }
        public string MOTitle { get; set; }
        public string InfantWarning { get; set; }
        public string ParentWarning { get; set; }
        /// <summary>
        /// Each of the four form IDs may be null independently, so a report can carry fewer than
        /// four forms.
        /// </summary>
        public int? FormID1 { get; set; }
        public int? FormID2 { get; set; }
        public int? FormID3 { get; set; }
        public int? FormID4 { get; set; }
        public string FormName { get; set; }
        public string AgeGroup { get; set; }
        public string ClientName { get; set; }
        public string AlternateClientID { get; set; }
        public string DateOfReport { get; set; }
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Ethnicity { get; set; }
        public string person { get; set; }
        public string persons { get; set; }
        public ObservableCollection<ReportModel> ProgressReportListModel { get; set; }
    }
}
