/*
 * Holds administration form data as plain property bags with no behavior. AdministrationFormsModel
 * groups forms into two ObservableCollections. AdministrationFormModel carries one form's header,
 * rater, summary and per-domain raw score fields. AdministrationFormScaledScoreModel carries
 * scaled and composite scores keyed by an administration form ID. Nothing here computes, validates
 * or links values, so code that fills these objects must set related properties itself.
 */
using System;
using System.Collections.ObjectModel;

namespace Dravitec.Models
{
    /// <summary>
    /// Splits forms into open and closed lists. Nothing here keeps a form in only one list or
    /// checks that its Status matches the list it sits in.
    /// </summary>
    public class AdministrationFormsModel
    {
        /// <summary>
        /// Neither collection has an initializer, so both are null until assigned.
        /// ObservableCollection raises CollectionChanged on add and remove. Assigning a new
        /// collection through the setter raises nothing, because the class does not implement
        /// INotifyPropertyChanged.
        /// </summary>
        public ObservableCollection<AdministrationFormModel> OpenAdministrationForms { get; set; }
        public ObservableCollection<AdministrationFormModel> ClosedAdministrationForms { get; set; }
    }

    public class AdministrationFormModel
    {
        /// <summary>
        /// AdministrationFormID is a plain int, so it reads 0 when unset. AdministrationID holds
        /// the same kind of value that AdministrationModel exposes under that name, but nothing
        /// here enforces a match.
        /// </summary>
        public int AdministrationFormID {get;set;}
        public int AdministrationID { get; set; }
        public string FormID { get; set; }
        public string FormName { get; set; }
        public string ShortFormName { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Each DateTime has a string partner that is stored separately, so setting AssessmentDate
        /// leaves AssessmentDateString unchanged. An unset non-nullable DateTime reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime AssessmentDate { get; set; }
        public string AssessmentDateString { get; set; }
        /// <summary>
        /// The nullable ints let an empty field be told apart from a stored 0. For example,
        /// EducationInYears of null differs from EducationInYears of 0.
        /// </summary>
        public int? EducationInYears { get; set; }
        public string Occupation { get; set; }
        public string EmploymentStatus { get; set; }
        public string EmploymentStatusDescription { get; set; }
        /// <summary>
        /// A bool? has three states (true, false and null), so code reading it must handle null as
        /// well as false.
        /// </summary>
        public bool? AnyDisablingConditions { get; set; }
        public string AnyDisablingConditionsDescription { get; set; }
        public string RaterFirstName { get; set; }
        public string RaterLastName { get; set; }
        public string RaterOccupation { get; set; }
        public string RelationshipToClient { get; set; }
        public string RelationshipToClientDescription { get; set; }
        public int? RaterAge { get; set; }
        public string NumberOfSiblingsAtHome { get; set; }
        public string Grade { get; set; }
        public string School { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public int? NumberOfYearsAsTeacher { get; set; }
        public string TeacherDurationToTheChild { get; set; }
        public string SubjectTeach { get; set; }
        public string ReasonForReferral { get; set; }
        public string AdditionalSummary { get; set; }
        public DateTime SummaryAssessmentDate { get; set; }
        public string SummaryAssessmentDateString { get; set; }
        public int? FSIQ { get; set; }
        /// <summary>
        /// Ten domains each get three nullable ints in the same order: raw score, number of skipped
        /// items and number of guessed items. Adding a domain means adding all three.
        /// </summary>
        public int? CommunicationRawScore { get; set; }
        public int? CommunicationNumberOfSkippedItems { get; set; }
        public int? CommunicationNumberOfGuessedItems { get; set; }
        public int? CommunityUseRawScore { get; set; }
        public int? CommunityUseNumberOfSkippedItems { get; set; }
        public int? CommunityUseNumberOfGuessedItems { get; set; }
        public int? FunctionalAcademicsRawScore { get; set; }
        public int? FunctionalAcademicsNumberOfSkippedItems { get; set; }
        public int? FunctionalAcademicsNumberOfGuessedItems { get; set; }
        public int? HomeLivingRawScore { get; set; }
        public int? HomeLivingNumberOfSkippedItems { get; set; }
        public int? HomeLivingNumberOfGuessedItems { get; set; }
        public int? HealthAndSafetyRawScore { get; set; }
        public int? HealthAndSafetyNumberOfSkippedItems { get; set; }
        public int? HealthAndSafetyNumberOfGuessedItems { get; set; }
        public int? LeisureRawScore { get; set; }
        public int? LeisureNumberOfSkippedItems { get; set; }
        public int? LeisureNumberOfGuessedItems { get; set; }
        public int? SelfCareRawScore { get; set; }
        public int? SelfCareNumberOfSkippedItems { get; set; }
        public int? SelfCareNumberOfGuessedItems { get; set; }
        public int? SelfDirectionRawScore { get; set; }
        public int? SelfDirectionNumberOfSkippedItems { get; set; }
        public int? SelfDirectionNumberOfGuessedItems { get; set; }
        public int? SocialRawScore { get; set; }
        public int? SocialNumberOfSkippedItems { get; set; }
        public int? SocialNumberOfGuessedItems { get; set; }
        public int? MotorRawScore { get; set; }
        public int? MotorNumberOfSkippedItems { get; set; }
        public int? MotorNumberOfGuessedItems { get; set; }
        public DateTime CompletedDate { get; set; }
        public string CompletedDateString { get; set; }
        public DateTime ProcessDate { get; set; }
        public string ProcessDateString { get; set; }
        public string Status { get; set; }
        public string ReportType { get; set; }  
        public DateTime DateCreated { get; set; }
        public string DateCreatedString { get; set; }
        public DateTime DateUpdated { get; set; }
        public string DateUpdatedString { get; set; }
        /// <summary>
        /// These are nullable decimals, so null marks a value that was never set rather than zero.
        /// </summary>
        public decimal? SignificanceLevel { get; set; }
        public decimal? ConfidenceInterval { get; set; }
        public string ComparisonGroup { get; set; }
    }

    /// <summary>
    /// Every property is nullable, including the ID, so a new instance holds all nulls. It has ten
    /// per-domain scaled scores followed by four composite scores.
    /// </summary>
    public class AdministrationFormScaledScoreModel
    {
        public int? AdministrationFormID { get; set; }
        public int? ComScaledScore { get; set; }
        public int? CUScaledScore { get; set; }
        public int? FAScaledScore { get; set; }
        public int? HLSLScaledScore { get; set; }
        public int? HSScaledScore { get; set; }
        public int? LSScaledScore { get; set; }
        public int? SCScaledScore { get; set; }
        public int? SDScaledScore { get; set; }
        public int? SocScaledScore { get; set; }
        public int? WKMOScaledScore { get; set; }
        public int? GACCompositeScore { get; set; }
        public int? ConceptualCompositeScore { get; set; }
        public int? SocialCompositeScore { get; set; }
        public int? PracticalCompositeScore { get; set; }
    }
}
