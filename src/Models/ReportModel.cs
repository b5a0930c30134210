/*
 * A flat data holder with no logic that carries one report's data. It covers client details,
 * administration and rater details, per-skill-area scores, composite scores, domain comparisons
 * and strength-and-weakness scatter results. Nullable fields (int?, double?, DateTime?, bool?) can
 * stay null, while plain int, bool and DateTime fields read 0, false and DateTime.MinValue when
 * nothing sets them. Percentile ranks, confidence intervals, significance levels and base rates
 * are held as strings, so they carry whatever text the filling code formats.
 */
using System;
using System.Windows;

namespace Dravitec.Models
{
    public class ReportModel
    {
        /// <summary>
        /// ReportType is free text; nothing in this class limits it to a fixed set of values.
        /// </summary>
        public string ReportType { get; set; }
        /// <summary>
        /// IsAllUnscorable is not derived from the per-area Scorable flags below, so setting one
        /// never changes the other.
        /// </summary>
        public bool IsAllUnscorable { get; set; }
        #region Client Related
        /// <summary>
        /// ClientID is a plain int, so an unset client reads as 0 rather than null.
        /// </summary>
        public int ClientID { get; set; }
        public string AlternateClientID { get; set; }
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Ethnicity { get; set; }
        /// <summary>
        /// DateOfBirth, IsActive, CreatedDate and LastUpdatedDate are nullable, so a missing value
        /// shows as null.
        /// </summary>
        public DateTime? DateOfBirth { get; set; }
        public string Email { get; set; }
        public bool? IsActive { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? LastUpdatedDate { get; set; }
        /// <summary>
        /// Age is held twice: AgeAtTesting as text and clientAgeYears as an int that reads 0 when
        /// unset. Neither is computed from DateOfBirth here.
        /// </summary>
        public string AgeAtTesting { get; set; }
        public int clientAgeYears { get; set; }
        #endregion
        #region Administration Related
        public int AdministrationFormID { get; set; }
        public int AdministrationID { get; set; }
        /// <summary>
        /// FormID is a string, while AdministrationFormID and AdministrationID are ints.
        /// </summary>
        public string FormID { get; set; }
        public string FormName { get; set; }
        public string Title { get; set; }
        public string AssessmentProfessional { get; set; }
        /// <summary>
        /// AssessmentDate is not nullable, so an unset date reads DateTime.MinValue instead of
        /// null.
        /// </summary>
        public DateTime AssessmentDate { get; set; }
        #endregion
        #region Administration Rater
        /// <summary>
        /// Numeric rater and demographic answers are int? so an unanswered one can stay null, while
        /// items such as NumberOfSiblingsAtHome and Grade are strings.
        /// </summary>
        public int? EducationInYears { get; set; }
        public string Occupation { get; set; }
        public string EmploymentStatus { get; set; }
        public string EmploymentStatusDescription { get; set; }
        /// <summary>
        /// AnyDisablingConditions is bool?, so yes, no and unanswered are three distinct states.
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
        #endregion
        /// <summary>
        /// Input parmaters for calculating Critical Values
        /// </summary>
        public int ConfidenceInterval { get; set; }
        /// <summary>
        /// SignificanceLevel and ConfidenceInterval are plain ints that read 0 until set.
        /// </summary>
        public int SignificanceLevel { get; set; }
        public string ComparisonGroup { get; set; }
        #region Form scores
        /// <summary>
        /// Scores for (Communication) skill area
        /// </summary>
        public bool CommunicationScorable { get; set; }
        /// <summary>
        /// Every skill area has the same shape: a Scorable flag, a raw score, a GAC scaled score,
        /// skipped and guessed item counts, and one more scaled score. Scorable is a plain bool, so
        /// a new model treats every area as not scorable until it is set true.
        /// </summary>
        public int? CommunicationRawScore { get; set; }
        public int? CommunicationGACScaledScore { get; set; }
        public int? CommunicationNumberOfSkippedItems { get; set; }
        public int? CommunicationNumberOfGuessedItems { get; set; }
        /// <summary>
        /// The last scaled score is named ConceptualScaledScore for Communication, Functional
        /// Academics and Self-Direction. It is LeisureSocialScaledScore for Leisure and
        /// SocialScaledScore for Social. The remaining five areas use just the area name plus
        /// ScaledScore.
        /// </summary>
        public int? CommunicationConceptualScaledScore { get; set; }

        // ADAPTIVE SCORE SECTION

        /// <summary>
        /// Scores for (Community Use) skill area
        /// </summary>
        public bool CommunityUseScorable { get; set; }
        public int? CommunityUseRawScore { get; set; }
        public int? CommunityUseGACScaledScore { get; set; }
        public int? CommunityUseNumberOfSkippedItems { get; set; }
        public int? CommunityUseNumberOfGuessedItems { get; set; }
        public int? CommunityUseScaledScore { get; set; }

        /// <summary>
        /// Scores for (Functional Academics) skill area
        /// </summary>
        public bool FunctionalAcademicsScorable { get; set; }
        public int? FunctionalAcademicsRawScore { get; set; }
        public int? FunctionalAcademicsGACScaledScore { get; set; }
        public int? FunctionalAcademicsNumberOfSkippedItems { get; set; }
        public int? FunctionalAcademicsNumberOfGuessedItems { get; set; }
        public int? FunctionalAcademicsConceptualScaledScore { get; set; }

        /// <summary>
        /// Scores for (Home/School Living) skill area
        /// </summary>
        public bool HomeLivingScorable { get; set; }
        /// <summary>
        /// The score fields spell these areas HomeLiving and Motor, while the domain-comparison
        /// fields below use HomeSchoolLiving and WorkMotor, so a search by one spelling misses the
        /// other.
        /// </summary>
        public int? HomeLivingRawScore { get; set; }
        public int? HomeLivingGACScaledScore { get; set; }
        public int? HomeLivingNumberOfSkippedItems { get; set; }
        public int? HomeLivingNumberOfGuessedItems { get; set; }
        public int? HomeLivingScaledScore { get; set; }


        /// <summary>
        /// Scores for (Health & Safety) skill area
        /// </summary>
        public bool HealthAndSafetyScorable { get; set; }
        public int? HealthAndSafetyRawScore { get; set; }
        public int? HealthAndSafetyGACScaledScore { get; set; }
        public int? HealthAndSafetyNumberOfSkippedItems { get; set; }
        public int? HealthAndSafetyNumberOfGuessedItems { get; set; }
        public int? HealthAndSafetyScaledScore { get; set; }

        /// <summary>
        /// Scores for (Leisure) skill area
        /// </summary>
        public bool LeisureScorable { get; set; }
        public int? LeisureRawScore { get; set; }
        public int? LeisureGACScaledScore { get; set; }
        public int? LeisureNumberOfSkippedItems { get; set; }
        public int? LeisureNumberOfGuessedItems { get; set; }
        public int? LeisureSocialScaledScore { get; set; }

        /// <summary>
        /// Scores for (Self-Care) skill area
        /// </summary>
        public bool SelfCareScorable { get; set; }
        public int? SelfCareRawScore { get; set; }
        public int? SelfCareGACScaledScore { get; set; }
        public int? SelfCareNumberOfSkippedItems { get; set; }
        public int? SelfCareNumberOfGuessedItems { get; set; }
        public int? SelfCareScaledScore { get; set; }

        /// <summary>
        /// Scores for (Self-Direction) skill area
        /// </summary>
        public bool SelfDirectionScorable { get; set; }
        public int? SelfDirectionRawScore { get; set; }
        public int? SelfDirectionGACScaledScore { get; set; }
        public int? SelfDirectionNumberOfSkippedItems { get; set; }
        public int? SelfDirectionNumberOfGuessedItems { get; set; }
        public int? SelfDirectionConceptualScaledScore { get; set; }

        /// <summary>
        /// Scores for (Social) skill area
        /// </summary>
        public bool SocialScorable { get; set; }
        public int? SocialRawScore { get; set; }
        public int? SocialGACScaledScore { get; set; }
        public int? SocialScaledScore { get; set; }
        public int? SocialNumberOfSkippedItems { get; set; }
        public int? SocialNumberOfGuessedItems { get; set; }

        /// <summary>
        /// Scores for (Work/Motor) skill area
        /// </summary>
        public bool MotorScorable { get; set; }
        public int? MotorRawScore { get; set; }
        public int? MotorGACScaledScore { get; set; }
        public int? MotorNumberOfSkippedItems { get; set; }
        public int? MotorNumberOfGuessedItems { get; set; }
        public int? MotorScaledScore { get; set; }
        #endregion
        #region CompositeScores
        /// <summary>
        /// Sums of scaled scores per composite. They are stored here, not computed, and stay null
        /// until some code fills them.
        /// </summary>
        public int? GACScaledScoreSum { get; set; }
        public int? ConceptualScaledScoreSum { get; set; }
        public int? SocialScaledScoreSum { get; set; }
        public int? PracticalScaledScoreSum { get; set; }
        public string MissingScoreSymbol { get; set; }
        public string MissingScoreText { get; set; }
        /// <summary>
        /// Standard scores are int?, but the matching percentile ranks and confidence intervals are
        /// strings.
        /// </summary>
        public int? GACStandardScore { get; set; }
        public int? ConceptualStandardScore { get; set; }
        public int? SocialStandardScore { get; set; }
        public int? PracticalStandardScore { get; set; }
        public string GACPercentileRank { get; set; }
        public string ConceptualPercentileRank { get; set; }
        public string SocialPercentileRank { get; set; }
        public string PracticalPercentileRank { get; set; }
        public string GACConfidenceInterval { get; set; }
        public string ConceptualConfidenceInterval { get; set; }
        public string SocialConfidenceInterval { get; set; }
        public string PracticalConfidenceInterval { get; set; }
        /// <summary>
        /// These three names match the three areas whose last scaled score is named
        /// ConceptualScaledScore.
        /// </summary>
        public int? ConceptualCommunication { get; set; }
        public int? ConceptualFunctionalAcademic { get; set; }
        public int? ConceptualSelfDirection { get; set; }

        /// <summary>
        /// Confidence bounds also exist as int? values for 90 and 95 percent, apart from the string
        /// ConfidenceInterval fields above; nothing here keeps the two in step.
        /// </summary>
        public int? GACSConfidence90percent { get; set; }
        public int? GACSConfidence95percent { get; set; }
        public int? ConceptualConfidence90percent { get; set; }
        public int? ConceptualConfidence95percent { get; set; }
        public int? SocialConfidence90percent { get; set; }
        public int? SocialConfidence95percent { get; set; }
        public int? PracticalConfidence90percent { get; set; }
        public int? PracticalConfidence95percent { get; set; }

        /// <summary>
        /// The Bar fields are separate int? values, and no code in this class links them to the
        /// StandardScore fields.
        /// </summary>
        public int? GACStandardScoreBar { get; set; }
        public int? ConceptualStandardScoreBar { get; set; }
        public int? SocialStandardScoreBar { get; set; }
        public int? PracticalStandardScoreBar { get; set; }
        #endregion
        #region DomainComparisons
        /// <summary>
        /// Means are double?, so fractional values are kept. Each skill area below has its own
        /// DifferenceFromMean, CriticalValue, 05Level and two base-rate strings, ten sets in all.
        /// </summary>
        public double? MeanScaledScoreGAC { get; set; }
        public double? MeanScaledScoreConceptual { get; set; }
        public double? MeanScaledScoreSocial { get; set; }
        public double? MeanScaledScorePractical { get; set; }
        public double? CommunicationDifferenceFromMean { get; set; }
        public double? FunctionalAcademicsDifferenceFromMean { get; set; }
        public double? SelfDirectionDifferenceFromMean { get; set; }
        public double? LeisureDifferenceFromMean { get; set; }
        public double? SocialDifferenceFromMean { get; set; }
        public double? CommunityUseDifferenceFromMean { get; set; }
        public double? HomeSchoolLivingDifferenceFromMean { get; set; }
        public double? HealthAndSafetyDifferenceFromMean { get; set; }
        public double? SelfCareDifferenceFromMean { get; set; }
        public double? WorkMotorDifferenceFromMean { get; set; }
        public double? CommunicationCriticalValue { get; set; }
        public double? FunctionalAcademicsCriticalValue { get; set; }
        public double? SelfDirectionCriticalValue { get; set; }
        public double? LeisureCriticalValue { get; set; }
        public double? SocialCriticalValue { get; set; }
        public double? CommunityUseCriticalValue { get; set; }
        public double? HomeSchoolLivingCriticalValue { get; set; }
        public double? HealthAndSafetyCriticalValue { get; set; }
        public double? SelfCareCriticalValue { get; set; }
        public double? WorkMotorCriticalValue { get; set; }
        public string Communication05Level { get; set; }
        public string FunctionalAcademics05Level { get; set; }
        public string SelfDirection05Level { get; set; }
        public string Leisure05Level { get; set; }
        public string Social05Level { get; set; }
        public string CommunityUse05Level { get; set; }
        public string HomeSchoolLiving05Level { get; set; }
        public string HealthAndSafety05Level { get; set; }
        public string SelfCare05Level { get; set; }
        public string WorkMotor05Level { get; set; }
        /// <summary>
        /// Per-area base-rate names put the number first (Communication15BaseRate), while the
        /// domain-pair names below put it last (ConceptualSocialBaseRate15).
        /// </summary>
        public string Communication15BaseRate { get; set; }
        public string FunctionalAcademics15BaseRate { get; set; }
        public string SelfDirection15BaseRate { get; set; }
        public string Leisure15BaseRate { get; set; }
        public string Social15BaseRate { get; set; }
        public string CommunityUse15BaseRate { get; set; }
        public string HomeSchoolLiving15BaseRate { get; set; }
        public string HealthAndSafety15BaseRate { get; set; }
        public string SelfCare15BaseRate { get; set; }
        public string WorkMotor15BaseRate { get; set; }
        public string Communication5BaseRate { get; set; }
        public string FunctionalAcademics5BaseRate { get; set; }
        public string SelfDirection5BaseRate { get; set; }
        public string Leisure5BaseRate { get; set; }
        public string Social5BaseRate { get; set; }
        public string CommunityUse5BaseRate { get; set; }
        public string HomeSchoolLiving5BaseRate { get; set; }
        public string HealthAndSafety5BaseRate { get; set; }
        public string SelfCare5BaseRate { get; set; }
        public string WorkMotor5BaseRate { get; set; }
        /// <summary>
        /// The domain-pair fields cover Conceptual–Social, Conceptual–Practical and
        /// Social–Practical. Each pair has a critical value, a standard-score difference, a 05Level
        /// with its text, and two base rates.
        /// </summary>
        public double? ConceptualSocialDomainCriticalValue { get; set; }
        public double? ConceptualPracticalDomainCriticalValue { get; set; }
        public double? SocialPracticalDomainCriticalValue { get; set; }
        public double? ConceptualSocialStandardScoreDifference { get; set; }
        public double? ConceptualPracticalStandardScoreDifference { get; set; }
        public double? SocialPracticalStandardScoreDifference { get; set; }
        public string ConceptualSocial05Level { get; set; }
        public string ConceptualPractical05Level { get; set; }
        public string SocialPractical05Level { get; set; }
        public string ConceptualSocial05LevelText { get; set; }
        public string ConceptualPractical05LevelText { get; set; }
        public string SocialPractical05LevelText { get; set; }
        public string ConceptualSocialBaseRate5 { get; set; }
        public string ConceptualPracticalBaseRate5 { get; set; }
        public string SocialPracticalBaseRate5 { get; set; }
        public string ConceptualSocialBaseRate15 { get; set; }
        public string ConceptualPracticalBaseRate15 { get; set; }
        public string SocialPracticalBaseRate15 { get; set; }
        /// <summary>
        /// These two flags and the two AtLeast2 flags read false until set, so an unset model
        /// reports every one as off.
        /// </summary>
        public bool DomainSignificance05LevelChecked { get; set; }
        public bool DomainBaseRateChecked { get; set; }
        public bool ConceptualAtLeast2 { get; set; }
        public bool PracticalAtLeast2 { get; set; }
        #endregion
        #region StrengthAndWeakness
        /// <summary>
        /// The Practical name fields end in SkillArea without Name, and the Social and Practical
        /// score fields leave out Skill, so bindings must use these exact spellings.
        /// </summary>
        public string GACHighestSkillAreaName { get; set; }
        public string ConceptualHighestSkillAreaName { get; set; }
        public string SocialHighestSkillAreaName { get; set; }
        public string PracticalHighestSkillArea { get; set; }

        public int? GACHighestSkillScaledScore { get; set; }
        public int? ConceptualHighestSkillScaledScore { get; set; }
        public int? SocialHighestScaledScore { get; set; }
        public int? PracticalHighestScaledScore { get; set; }

        public string GACLowestSkillAreaName { get; set; }
        public string ConceptualLowestSkillAreaName { get; set; }
        public string SocialLowestSkillAreaName { get; set; }
        public string PracticalLowestSkillArea { get; set; }

        public int? GACLowestSkillScaledScore { get; set; }
        public int? ConceptualLowestSkillScaledScore { get; set; }
        public int? SocialLowestScaledScore { get; set; }
        public int? PracticalLowestScaledScore { get; set; }

        /// <summary>
        /// GAC's field begins with a lower-case d (GACdifferenceBetweenScaledScores), unlike the
        /// other three.
        /// </summary>
        public int? GACdifferenceBetweenScaledScores { get; set; }
        public int? ConceptualDifferenceBetweenScaledScores { get; set; }
        public int? SocialDifferenceBetweenScaledScores { get; set; }
        public int? PracticalDifferenceBetweenScaledScores { get; set; }

        public string GACScatter05Level { get; set; }
        public string ConceptualScatter05Level { get; set; }
        public string SocialScatter05Level { get; set; }
        public string PracticalScatter05Level { get; set; }

        /// <summary>
        /// GAC's critical value is spelled with Scatter, while the Conceptual, Social and Practical
        /// ones are spelled with Scattere.
        /// </summary>
        public double? GACScatterCriticalValue { get; set; }
        public double? ConceptualScattereCriticalValue { get; set; }
        public double? SocialScattereCriticalValue { get; set; }
        public double? PracticalScattereCriticalValue { get; set; }

        /// <summary>
        /// Scatter base rates are strings, one pair of 5 and 15 for each composite.
        /// </summary>
        public string GACScatterBaseRate5 { get; set; }
        public string GACScatterBaseRate15 { get; set; }

        public string ConceptualScatterBaseRate5 { get; set; }
        public string ConceptualScatterBaseRate15 { get; set; }

        public string SocialScatterBaseRate5 { get; set; }
        public string SocialScatterBaseRate15 { get; set; }

        public string PracticalScatterBaseRate5 { get; set; }
        public string PracticalScatterBaseRate15 { get; set; }
        #endregion

        #region Base

        /// <summary>
        /// These are non-nullable DateTimes, unlike CreatedDate and LastUpdatedDate in the client
        /// region, so an unset one reads DateTime.MinValue; Status is free text.
        /// </summary>
        public DateTime CompletedDate { get; set; }
        public DateTime ProcessDate { get; set; }
        public string Status { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateUpdated { get; set; }
        #endregion
    }
}
