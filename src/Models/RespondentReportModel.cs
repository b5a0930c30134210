/*
 * Holds the values a respondent report needs as settable properties with no logic. These are
 * titles and text, client details as strings, and pronoun and person words. It also has bar and
 * missing-bar strings for each area, percentages as text and four OverallScore objects.
 * OverallScore is a second container of seven independent strings, one for each band from ExLow to
 * VryHigh.
 */
namespace Dravitec.Models
{
    public class RespondentReportModel
    {
        public string CUTitle { get; set; }
        public string FATitle { get; set; }
        public string FAText { get; set; }
        public string HLTitle { get; set; }
        public string HLText { get; set; }
        public string MOTitle { get; set; }
        public string MOText { get; set; }
        public string InfantWarning { get; set; }
        public string FormType { get; set; }
        /// <summary>
        /// FormID is an int and reads as 0 until it is assigned.
        /// </summary>
        public int FormID { get; set; }
        public string FormName { get; set; }
        public string AgeGroup { get; set; }
        public string AlternateClientID { get; set; }
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string ClientName { get; set; }
        public string Gender { get; set; }
        public string Ethnicity { get; set; }
        public string EmploymentStatus { get; set; }
        public string EmploymentStatusDescription { get; set; }
        public string DateOfBirth { get; set; }
        public string AgeToday { get; set; }
        public string AgeAtTesting { get; set; }
        public string Grade { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string School { get; set; }
        public string DisablingCondition { get; set; }
        public string DateOfReport { get; set; }
        public string YearsOfEducation { get; set; }
        public string Occupation { get; set; }
        /// <summary>
        /// Each grammatical form of the pronoun is its own string. UppercasePerson is stored apart
        /// from person rather than derived from it.
        /// </summary>
        public string himselfOrHerself { get; set; }
        public string hisOrHer { get; set; }
        public string himOrHer { get; set; }
        public string heOrShe { get; set; }
        public string person { get; set; }
        public string persons { get; set; }
        public string UppercasePerson { get; set; }
        /// <summary>
        /// Ten bar strings, one for each area, each paired with a matching Missing string below.
        /// The pairs are independent properties, and nothing links one to the other.
        /// </summary>
        public string ComBar { get; set; }
        public string FABar { get; set; }
        public string SDBar { get; set; }
        public string LSBar { get; set; }
        public string SocBar { get; set; }
        public string CUBar { get; set; }
        public string HLBar { get; set; }
        public string HSBar { get; set; }
        public string SCBar { get; set; }
        public string MOBar { get; set; }
        public string ComBarMissing { get; set; }
        public string FABarMissing { get; set; }
        public string SDBarMissing { get; set; }
        public string LSBarMissing { get; set; }
        public string SocBarMissing { get; set; }
        public string CUBarMissing { get; set; }
        public string HLBarMissing { get; set; }
        public string HSBarMissing { get; set; }
        public string SCBarMissing { get; set; }
        public string MOBarMissing { get; set; }
        /// <summary>
        /// Percentages are kept as strings, so they hold text and are not checked as numbers here.
        /// </summary>
        public string MissingScoreText { get; set; }
        public string SkippedScoreText { get; set; }
        public string ConPercent { get; set; }
        public string SocPercent { get; set; }
        public string PrPercent { get; set; }
        public string GACPercent { get; set; }
        /// <summary>
        /// These four OverallScore references start null, so each one must be created before its
        /// band strings can be set.
        /// </summary>
        public OverallScore ConceptualOverallMark { get; set; }
        public OverallScore SocialOverallMark { get; set; }
        public OverallScore PracticalOverallMark { get; set; }
        public OverallScore GACOverallMark { get; set; }
    }

    /// <summary>
    /// The seven band strings are independent and null until set, and nothing limits how many of
    /// them are filled at once.
    /// </summary>
    public class OverallScore
    {
        public string ExLow { get; set; }
        public string Low { get; set; }
        public string BeAvg { get; set; }
        public string Avg { get; set; }
        public string AbAvg { get; set; }
        public string High { get; set; }
        public string VryHigh { get; set; }
    }
}
