/*
 * Carries the data for an interpretive report as a flat set of settable properties with no methods
 * or validation. It covers form and scoring details, client and respondent details as text, and
 * raw, skipped and guessed counts for each skill area. It also holds the narrative text sections.
 * Whatever code fills the model decides which values are present, and every string and nullable
 * count stays null until assigned.
 */
using System;
 
namespace Dravitec.Models
{
    public class InterpretiveReportModel
    {

        /// <summary>
        /// ScoringFormName and ScoringAgeGroup are separate properties from FormName and AgeGroup
        /// below, and nothing in this class derives one pair from the other.
        /// </summary>
        public string ScoringFormName { get; set; }

        public string ScoringAgeGroup { get; set; }

        /// <summary>
        /// Nullable, so a missing birth date needs no sentinel value; DateOfBirth further down
        /// holds the date as text instead.
        /// </summary>
        public DateTime? ScoringDateOfBirth { get; set; }

        /// <summary>
        /// Age is split into three integer parts rather than one span, so 7 years, 3 months and 12
        /// days is stored as 7, 3 and 12. None of the parts is computed from AgeToday or
        /// AgeAtTesting here.
        /// </summary>
        public int ClientAgeYears { get; set; }
        public int ClientAgeMonths { get; set; }
        public int ClientAgeDays { get; set; }

        //Title
        public string CUTitle { get; set; }
        public string FATitle { get; set; }

        public string HLTitle { get; set; }

        public string MOTitle { get; set; }

        public string InfantWarning { get; set; }

        //Colors
        public string ColorCode { get; set; }
        public string ColorCodeLight { get; set; }
        
        public string FormType { get; set; }

        /// <summary>
        /// FormID is a non-nullable int, so it reads as 0 until it is set, unlike the nullable
        /// counts below.
        /// </summary>
        public int FormID { get; set; }

        public string FormName { get; set; }

        public string AgeGroup { get; set; }

        public string AlternateClientID { get; set; }

        public string HomeLanguage { get; set; }

        public string FirstName { get; set; }

        public string MiddleInitial { get; set; }

        public string ClientName { get; set; }

        public string Gender { get; set; }

        public string Ethnicity { get; set; }

        /// <summary>
        /// Dates and ages in this block are preformatted text, unlike ScoringDateOfBirth, so no
        /// parsing or range checking happens in this model.
        /// </summary>
        public string DateOfBirth { get; set; }

        public string AgeToday { get; set; }

        public string AgeAtTesting { get; set; }

        public string Grade { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string School { get; set; }

        public string DisablingCondition { get; set; }

        public string EducationInYears { get; set; }

        public string Occupation { get; set; }

        public string EmploymentStatus { get; set; }

        public string DateOfAssessment { get; set; }

        public string DateOfReport { get; set; }

        public string Respondent { get; set; }

        public string RespondentOccupation { get; set; }

        public string Relationship { get; set; }

        //Communication
        public bool displayValidityTable { get; set; }
        /// <summary>
        /// Each skill area repeats the same three nullable counts. Null means the value was not
        /// supplied, which stays distinct from a count of zero.
        /// </summary>
        public int? CommunicationRawScore { get; set; }
        public int? CommunicationSkippedItems { get; set; }
        public int? CommunicationGuessedItems { get; set; }

        //Community Use
        public int? CommunityUseRawScore { get; set; }
        public int? CommunityUseSkippedItems { get; set; }
        public int? CommunityUseGuessedItems { get; set; }

        //Functional Academics
        public int? FunctionalAcademicsRawScore { get; set; }
        public int? FunctionalAcademicsSkippedItems { get; set; }
        public int? FunctionalAcademicsGuessedItems { get; set; }

        //Home/Living
        public int? HomeLivingRawScore { get; set; }
        public int? HomeLivingSkippedItems { get; set; }
        public int? HomeLivingGuessedItems { get; set; }

        //Health & Safety
        public int? HealthAndSafetyRawScore { get; set; }
        public int? HealthAndSafetySkippedItems { get; set; }
        public int? HealthAndSafetyGuessedItems { get; set; }

        //Leisure
        public int? LeisureRawScore { get; set; }
        public int? LeisureSkippedItems { get; set; }
        public int? LeisureGuessedItems { get; set; }

        //Self-Care
        public int? SelfCareRawScore { get; set; }
        public int? SelfCareSkippedItems { get; set; }
        public int? SelfCareGuessedItems { get; set; }

        //Self-Direction
        public int? SelfDirectionRawScore { get; set; }
        public int? SelfDirectionSkippedItems { get; set; }
        public int? SelfDirectionGuessedItems { get; set; }

        //Social
        public int? SocialRawScore { get; set; }
        public int? SocialSkippedItems { get; set; }
        public int? SocialGuessedItems { get; set; }

        //Work
        public int? WorkRawScore { get; set; }
        public int? WorkSkippedItems { get; set; }
        public int? WorkGuessedItems { get; set; }

        //Reason For Referral
        public string ReasonForReferral { get; set; }

        //Additional Summary
        public string AdditionalSummary { get; set; }

        /// <summary>
        /// The remaining properties hold report sections and values as text. FSIQ is a string, so
        /// it is not restricted to a number here.
        /// </summary>
        public string SummaryAssessmentDate { get; set; }
        public string FSIQ { get; set; }
        public string IntelligenceAssessmentResults { get; set; }
        public string BackgroundInformation { get; set; }
        public string ValidityText { get; set; }
        public string AdaptiveBehaviorCompositeScores { get; set; }

        public string DiscrepancyComparison { get; set; }
        public string ScatterAdaptiveSkillAreaResults { get; set; }
        public string AdaptiveSkillAreaResults { get; set; }
        public string StrengthandWeakness { get; set; }
        public string SummaryOfResults { get; set; }
        public string SummaryOfIntelligenceAssessmentResults { get; set; }
        /// <summary>
        /// Defaults to false and is set on its own rather than derived from whether
        /// SummaryOfIntelligenceAssessmentResults has text.
        /// </summary>
        public bool IsAnySummaryOfIntelligenceAssessmentResults { get; set; }


    }
}
