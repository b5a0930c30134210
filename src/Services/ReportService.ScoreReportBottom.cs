/*
 * Fills the score-summary section of a report template by replacing brace-delimited tokens such as
 * {CommunicationRawScore} with values from a ReportModel, the date of birth and the client's age
 * parts. One method runs a fixed sequence of string.Replace calls on a single string. Each call
 * swaps every occurrence of its token, so the first call that matches a token decides its text and
 * later calls for it find nothing. Model scorability flags, three domain flags computed at the
 * start and ableToScoreGAC choose between numbers, missing symbols, checked attributes and blanks.
 * ComparisonGroup, form ID and age in years then choose the strengths-and-weaknesses layout and
 * its sum and mean tokens.
 */
using System;
using Dravitec.Helpers;
using Dravitec.Models;

namespace Dravitec.Services
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public partial class ReportService
    {
        /// <summary>
        /// Returns the template with every handled token replaced. Tokens this method does not
        /// name, and tokens whose branch is skipped, stay in the result as written, so graph tokens
        /// for other score values or an unmatched confidence interval keep their braces.
        /// ClientAgeYears gates several branches. At 0 years, CommunityUse, FunctionalAcademics and
        /// HomeLiving show no missing-score symbol, and PPC05 switches to its under-one sum and
        /// mean tokens.
        /// </summary>
        public string replaceScoreReportBottom(string bodyString, ReportModel model, string form, string formType, string ageGroup, DateTime dateOfBirth, int ClientAgeYears, int ClientAgeMonths, int ClientAgeDays)
        {
            // The whole fill runs inside one try, so a failure in any replacement or in one of the
            // ableToScore helpers goes to the catch at the end. bodyString then holds every
            // replacement made before the failure.
            try
            {
                // The three domain flags are computed once and reused by the composite, bar,
                // pairwise comparison, strengths-and-weaknesses and computation sections, so all
                // of them agree on which domains count. Conceptual and practical also take the age
                // in years, while social takes only the model. ableToScoreGAC is instead called
                // afresh at each place that needs it.
                bool conceptual = ableToScoreConceptual(model, ClientAgeYears);
                bool social = ableToScoreSocial(model);
                bool practical = ableToScorePractical(model, ClientAgeYears);

                // The Today tokens come from model.AssessmentDate, not from the system clock.
                // Year, month and day are written as separate unpadded numbers, so month 3 appears
                // as 3, not 03.
                bodyString = bodyString.Replace("{Footer}", getFooterText());
                bodyString = bodyString.Replace("{TodayYear}", model.AssessmentDate.Year.ToString());
                bodyString = bodyString.Replace("{TodayMonth}", model.AssessmentDate.Month.ToString());
                bodyString = bodyString.Replace("{TodayDay}", model.AssessmentDate.Day.ToString());

                // Date-of-birth parts come from the dateOfBirth argument rather than from the
                // model, and use the same unpadded format as the assessment date.
                bodyString = bodyString.Replace("{DateOfBirthYear}", dateOfBirth.Year.ToString());
                bodyString = bodyString.Replace("{DateOfBirthMonth}", dateOfBirth.Month.ToString());
                bodyString = bodyString.Replace("{DateOfBirthDay}", dateOfBirth.Day.ToString());

                // Age parts are written exactly as passed. Nothing here derives them from
                // dateOfBirth and AssessmentDate, so the caller decides how they relate to those
                // dates. ClientAgeYears is also the value tested by the age rules further down.
                bodyString = bodyString.Replace("{ClientAgeYear}", ClientAgeYears.ToString());
                bodyString = bodyString.Replace("{ClientAgeMonth}", ClientAgeMonths.ToString());
                bodyString = bodyString.Replace("{ClientAgeDay}", ClientAgeDays.ToString());

                //Assign Communication Score
                if (model.CommunicationScorable)
                {
                    // A scorable area fills its raw score and both scaled-score tokens and clears
                    // its missing-symbol token; the same four-part pattern repeats for every skill
                    // area below. Raw scores are nullable (HasValue is read in the else branch).
                    // Nullable ToString yields an empty string when there is no value, so a
                    // scorable area with no raw score still prints a blank raw cell.
                    bodyString = bodyString.Replace("{CommunicationRawScore}", model.CommunicationRawScore.ToString());
                    bodyString = bodyString.Replace("{CommunicationGACScaledScore}", model.CommunicationGACScaledScore.ToString());
                    // Communication's second scaled score goes into a token with Conceptual in its
                    // name, as do FunctionalAcademics and SelfDirection below. Leisure uses
                    // LeisureSocial, and the remaining areas use plain ScaledScore tokens. A
                    // template must use these exact spellings, because an unmatched spelling is
                    // simply left in the output.
                    bodyString = bodyString.Replace("{CommunicationConceptualScaledScore}", model.CommunicationConceptualScaledScore.ToString());
                    bodyString = bodyString.Replace("{CommunicationMissingSymbol}", "");
                }
                else
                {
                    // When the area cannot be scored, any entered raw score is still shown while
                    // both scaled scores are cleared. A partly completed area therefore keeps its
                    // raw count beside the missing-score marker.
                    if (model.CommunicationRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{CommunicationRawScore}", model.CommunicationRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{CommunicationRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{CommunicationGACScaledScore}", "");
                    bodyString = bodyString.Replace("{CommunicationConceptualScaledScore}", "");
                    // A non-scorable Communication area always shows the model's missing-score
                    // symbol, with no age or form condition. Every area that sets
                    // {MissingScoreText} uses the same model text, and only the first such call
                    // finds the token; later calls in other areas match nothing. If no area sets
                    // it, the blanking call after the Work section removes it. A null symbol or
                    // text would just delete the token, since string.Replace treats a null
                    // replacement as empty.
                    bodyString = bodyString.Replace("{CommunicationMissingSymbol}", model.MissingScoreSymbol);
                    bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                }

                //Assign Community Use Score
                if (model.CommunityUseScorable)
                {
                    // CommunityUse, like the other practical areas, uses a scaled-score token with
                    // no domain word in its name. Its GAC scaled score also feeds the CommunityUse
                    // graph and the CommunityUse skill-area row further down.
                    bodyString = bodyString.Replace("{CommunityUseRawScore}", model.CommunityUseRawScore.ToString());
                    bodyString = bodyString.Replace("{CommunityUseGACScaledScore}", model.CommunityUseGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{CommunityUseScaledScore}", model.CommunityUseScaledScore.ToString());
                    bodyString = bodyString.Replace("{CommunityUseMissingSymbol}", "");
                }
                else
                {
                    if (model.CommunityUseRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{CommunityUseRawScore}", model.CommunityUseRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{CommunityUseRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{CommunityUseGACScaledScore}", "");
                    bodyString = bodyString.Replace("{CommunityUseScaledScore}", "");
                    // CommunityUse shows its missing symbol only when the client has at least one
                    // completed year and the form is not TDP25. Example: ClientAgeYears 0 on any
                    // form, or any age on TDP25, takes the else branch. That clears the symbol
                    // token and leaves {MissingScoreText} for another area or the final blanking.
                    // ClientAgeYears 3 on PPC05 shows the symbol and sets the text.
                    if (ClientAgeYears > 0 && model.FormID != "TDP25")
                    {
                        bodyString = bodyString.Replace("{CommunityUseMissingSymbol}", model.MissingScoreSymbol);
                        bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{CommunityUseMissingSymbol}", "");
                    }
                }

                //Assign Functional Academics Score
                if (model.FunctionalAcademicsScorable)
                {
                    bodyString = bodyString.Replace("{FunctionalAcademicsRawScore}", model.FunctionalAcademicsRawScore.ToString());
                    bodyString = bodyString.Replace("{FunctionalAcademicsGACScaledScore}", model.FunctionalAcademicsGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{FunctionalAcademicsConceptualScaledScore}", model.FunctionalAcademicsConceptualScaledScore.ToString());
                    bodyString = bodyString.Replace("{FunctionalAcademicsMissingSymbol}", "");
                }
                else
                {
                    if (model.FunctionalAcademicsRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademicsRawScore}", model.FunctionalAcademicsRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademicsRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{FunctionalAcademicsGACScaledScore}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsConceptualScaledScore}", "");
                    // FunctionalAcademics uses an age-only rule: the missing symbol appears from
                    // one completed year, with no form check. On TDP25 at age 2 it still shows the
                    // symbol, while CommunityUse above would not. At ClientAgeYears 0 the symbol
                    // token is cleared, and this area does not set the missing-score text.
                    if (ClientAgeYears > 0)
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademicsMissingSymbol}", model.MissingScoreSymbol);
                        bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademicsMissingSymbol}", "");
                    }
                }


                //Assign HomeLiving Score
                if (model.HomeLivingScorable)
                {
                    // HomeLiving's GAC scaled score feeds three token families: these HomeLiving
                    // tokens, the SchoolLiving graph and the HomeSchoolLiving
                    // strengths-and-weaknesses row further down. A change to the HomeLiving fields
                    // therefore shows up in all three.
                    bodyString = bodyString.Replace("{HomeLivingRawScore}", model.HomeLivingRawScore.ToString());
                    bodyString = bodyString.Replace("{HomeLivingGACScaledScore}", model.HomeLivingGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{HomeLivingScaledScore}", model.HomeLivingScaledScore.ToString());
                    bodyString = bodyString.Replace("{HomeLivingMissingSymbol}", "");
                }
                else
                {
                    if (model.HomeLivingRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{HomeLivingRawScore}", model.HomeLivingRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{HomeLivingRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{HomeLivingGACScaledScore}", "");
                    bodyString = bodyString.Replace("{HomeLivingScaledScore}", "");
                    // HomeLiving follows the same age-only rule as FunctionalAcademics. It writes
                    // the symbol and text from one completed year and a blank symbol below it,
                    // regardless of form.
                    if (ClientAgeYears > 0)
                    {
                        bodyString = bodyString.Replace("{HomeLivingMissingSymbol}", model.MissingScoreSymbol);
                        bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{HomeLivingMissingSymbol}", "");
                    }
                }

                //Assign HealthSafety Score
                if (model.HealthAndSafetyScorable)
                {
                    bodyString = bodyString.Replace("{HealthAndSafetyRawScore}", model.HealthAndSafetyRawScore.ToString());
                    bodyString = bodyString.Replace("{HealthAndSafetyGACScaledScore}", model.HealthAndSafetyGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{HealthAndSafetyScaledScore}", model.HealthAndSafetyScaledScore.ToString());
                    bodyString = bodyString.Replace("{HealthAndSafetyMissingSymbol}", "");
                }
                else
                {
                    if (model.HealthAndSafetyRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{HealthAndSafetyRawScore}", model.HealthAndSafetyRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{HealthAndSafetyRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{HealthAndSafetyGACScaledScore}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyScaledScore}", "");
                    // HealthAndSafety, Leisure, SelfCare, SelfDirection and Social all behave like
                    // Communication when not scorable. The symbol is shown whatever the age or
                    // form, and the missing-score text is set if no earlier area has set it.
                    bodyString = bodyString.Replace("{HealthAndSafetyMissingSymbol}", model.MissingScoreSymbol);
                    bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                }

                //Assign Leisure Score
                if (model.LeisureScorable)
                {
                    bodyString = bodyString.Replace("{LeisureRawScore}", model.LeisureRawScore.ToString());
                    bodyString = bodyString.Replace("{LeisureGACScaledScore}", model.LeisureGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{LeisureSocialScaledScore}", model.LeisureSocialScaledScore.ToString());
                    // The Leisure section's missing-symbol token is spelled
                    // {LeisureSocialMissingSymbol}. A template that uses any other name for it
                    // gets neither the symbol nor a blank from this method.
                    bodyString = bodyString.Replace("{LeisureSocialMissingSymbol}", "");
                }
                else
                {
                    if (model.LeisureRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{LeisureRawScore}", model.LeisureRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{LeisureRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{LeisureGACScaledScore}", "");
                    bodyString = bodyString.Replace("{LeisureSocialScaledScore}", "");
                    bodyString = bodyString.Replace("{LeisureSocialMissingSymbol}", model.MissingScoreSymbol);
                    bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                }

                //Assign SelfCare Score
                if (model.SelfCareScorable)
                {
                    // SelfCare uses the same plain token naming as HomeLiving and HealthAndSafety.
                    // Its GAC scaled score also drives the SelfCare graph and the SelfCare row in
                    // the practical domain further down.
                    bodyString = bodyString.Replace("{SelfCareRawScore}", model.SelfCareRawScore.ToString());
                    bodyString = bodyString.Replace("{SelfCareGACScaledScore}", model.SelfCareGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{SelfCareScaledScore}", model.SelfCareScaledScore.ToString());
                    bodyString = bodyString.Replace("{SelfCareMissingSymbol}", "");
                }
                else
                {
                    if (model.SelfCareRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{SelfCareRawScore}", model.SelfCareRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{SelfCareRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{SelfCareGACScaledScore}", "");
                    bodyString = bodyString.Replace("{SelfCareScaledScore}", "");
                    bodyString = bodyString.Replace("{SelfCareMissingSymbol}", model.MissingScoreSymbol);
                    bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                }

                //Assign self-direction Score
                if (model.SelfDirectionScorable)
                {
                    // SelfDirection's scaled-score token carries Conceptual in its name. Its GAC
                    // scaled score later feeds the SelfDirection graph and the third conceptual
                    // strengths-and-weaknesses row.
                    bodyString = bodyString.Replace("{SelfDirectionRawScore}", model.SelfDirectionRawScore.ToString());
                    bodyString = bodyString.Replace("{SelfDirectionGACScaledScore}", model.SelfDirectionGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{SelfDirectionConceptualScaledScore}", model.SelfDirectionConceptualScaledScore.ToString());
                    bodyString = bodyString.Replace("{SelfDirectionMissingSymbol}", "");
                }
                else
                {
                    if (model.SelfDirectionRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{SelfDirectionRawScore}", model.SelfDirectionRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{SelfDirectionRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{SelfDirectionGACScaledScore}", "");
                    bodyString = bodyString.Replace("{SelfDirectionConceptualScaledScore}", "");
                    bodyString = bodyString.Replace("{SelfDirectionMissingSymbol}", model.MissingScoreSymbol);
                    bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                }

                //Assign Social Score
                if (model.SocialScorable)
                {
                    // These tokens belong to the Social skill area and are gated by
                    // model.SocialScorable. The Social domain composite further down uses other
                    // tokens, such as {SocialScaledScoreSum}, and the separate social flag.
                    // Because each token includes its closing brace, replacing {SocialScaledScore}
                    // here cannot alter {SocialScaledScoreSum}.
                    bodyString = bodyString.Replace("{SocialRawScore}", model.SocialRawScore.ToString());
                    bodyString = bodyString.Replace("{SocialGACScaledScore}", model.SocialGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{SocialScaledScore}", model.SocialScaledScore.ToString());
                    bodyString = bodyString.Replace("{SocialMissingSymbol}", "");
                }
                else
                {
                    if (model.SocialRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{SocialRawScore}", model.SocialRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{SocialRawScore}", "");
                    }
                    bodyString = bodyString.Replace("{SocialGACScaledScore}", "");
                    bodyString = bodyString.Replace("{SocialScaledScore}", "");
                    bodyString = bodyString.Replace("{SocialMissingSymbol}", model.MissingScoreSymbol);
                    bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                }


                //Assign Work Score
                if (model.MotorScorable)
                {
                    // The section is labelled Work but reads the model's Motor fields, and it
                    // fills both the Work and the Motor token families, so a template may use
                    // either name. {WorkScaledScore} receives MotorGACScaledScore, the same number
                    // as {WorkGACScaledScore}, while {MotorScaledScore} receives MotorScaledScore.
                    bodyString = bodyString.Replace("{WorkRawScore}", model.MotorRawScore.ToString());
                    bodyString = bodyString.Replace("{WorkGACScaledScore}", model.MotorGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{WorkScaledScore}", model.MotorGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{MotorRawScore}", model.MotorRawScore.ToString());
                    bodyString = bodyString.Replace("{MotorGACScaledScore}", model.MotorGACScaledScore.ToString());
                    bodyString = bodyString.Replace("{MotorScaledScore}", model.MotorScaledScore.ToString());
                    // Only a Work missing-symbol token is handled; no Motor missing-symbol token
                    // is replaced in this section.
                    bodyString = bodyString.Replace("{WorkMissingSymbol}", "");
                }
                else
                {
                    // As in the other areas, an entered raw score survives a non-scorable motor
                    // area. It is written to both the Work and the Motor raw tokens.
                    if (model.MotorRawScore.HasValue)
                    {
                        bodyString = bodyString.Replace("{WorkRawScore}", model.MotorRawScore.ToString());
                        bodyString = bodyString.Replace("{MotorRawScore}", model.MotorRawScore.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{WorkRawScore}", "");
                        bodyString = bodyString.Replace("{MotorRawScore}", "");
                    }

                    bodyString = bodyString.Replace("{WorkGACScaledScore}", "");
                    bodyString = bodyString.Replace("{WorkScaledScore}", "");
                    bodyString = bodyString.Replace("{MotorGACScaledScore}", "");
                    bodyString = bodyString.Replace("{MotorScaledScore}", "");


                    // The Work missing symbol depends on form and employment. TDP25 and PPC05
                    // always show it. AdultO, AdultS, P521 and T521 show it only when
                    // EmploymentStatus is exactly Part-time job, Full-time job or Other. Example:
                    // AdultS with status Other shows the symbol and may set the missing-score
                    // text, while AdultS with any other status, or any unlisted form, gets a blank
                    // symbol. The string comparison is ordinal and case-sensitive, so a status
                    // spelled differently takes the blank branch.
                    if (model.FormID == "TDP25" || model.FormID == "PPC05" || ((model.FormID == "AdultO"
                            || model.FormID == "AdultS" ||  model.FormID == "P521" || model.FormID == "T521")
                            && (model.EmploymentStatus == "Part-time job" || model.EmploymentStatus == "Full-time job" || model.EmploymentStatus == "Other")))
                    {
                        bodyString = bodyString.Replace("{WorkMissingSymbol}", model.MissingScoreSymbol);
                        bodyString = bodyString.Replace("{MissingScoreText}", model.MissingScoreText);
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{WorkMissingSymbol}", "");
                    }
                }

                // Removes {MissingScoreText} when no non-scorable area above set it, so the note
                // never shows as a raw token. The call after it builds a token from the confidence
                // interval. With ConfidenceInterval 90 it marks {CompositeIntervalCheck90} as
                // checked and leaves any other CompositeIntervalCheck token untouched.
                bodyString = bodyString.Replace("{MissingScoreText}", "");

                // ReSharper disable once StringLiteralTypo
                bodyString = bodyString.Replace("{CompositeIntervalCheck" + model.ConfidenceInterval + "}",
                    "checked=\"checked\"");

                //Assign GAC Score
                if (ableToScoreGAC(model, ClientAgeYears))
                {
                    // GAC composite tokens get numbers only when ableToScoreGAC accepts this model
                    // and age; otherwise all of them are blanked. The Conceptual, Social and
                    // Practical composites below follow the same fill-or-blank pattern, each gated
                    // by its own flag from its own helper.
                    bodyString = bodyString.Replace("{GACScaledScoreSum}", model.GACScaledScoreSum.ToString());
                    bodyString = bodyString.Replace("{GACStandardScore}", model.GACStandardScore.ToString());
                    bodyString = bodyString.Replace("{GACPercentileRank}", model.GACPercentileRank.ToString());
                    bodyString = bodyString.Replace("{GACStandardScore}", model.GACStandardScore.ToString());
                    bodyString = bodyString.Replace("{GACPercentileRank}", model.GACPercentileRank + "%");
                    bodyString = bodyString.Replace("{GACConfidenceInterval}", model.GACConfidenceInterval.ToString());
                }
                else
                {
                    // Every GAC composite token is blanked rather than skipped, so the output
                    // shows empty cells instead of raw braces when no GAC score exists.
                    bodyString = bodyString.Replace("{GACScaledScoreSum}", "");
                    bodyString = bodyString.Replace("{GACStandardScore}", "");
                    bodyString = bodyString.Replace("{GACPercentileRank}", "");
                    bodyString = bodyString.Replace("{GACStandardScore}", "");
                    bodyString = bodyString.Replace("{GACPercentileRank}", "");
                    bodyString = bodyString.Replace("{GACConfidenceInterval}", "");
                }

                //Assign Conceptual Domain Score
                if (conceptual)
                {
                    // The conceptual composite uses the flag computed at the start. It therefore
                    // agrees with the conceptual bar, the pairwise comparisons and the conceptual
                    // strengths-and-weaknesses rows further down.
                    bodyString = bodyString.Replace("{ConceptualScaledScoreSum}", model.ConceptualScaledScoreSum.ToString());
                    bodyString = bodyString.Replace("{ConceptualStandardScore}", model.ConceptualStandardScore.ToString());
                    bodyString = bodyString.Replace("{ConceptualPercentileRank}", model.ConceptualPercentileRank.ToString());
                    bodyString = bodyString.Replace("{ConceptualStandardScore}", model.ConceptualStandardScore.ToString());
                    bodyString = bodyString.Replace("{ConceptualPercentileRank}", model.ConceptualPercentileRank + "%");
                    bodyString = bodyString.Replace("{ConceptualConfidenceInterval}", model.ConceptualConfidenceInterval.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{ConceptualScaledScoreSum}", "");
                    bodyString = bodyString.Replace("{ConceptualStandardScore}", "");
                    bodyString = bodyString.Replace("{ConceptualPercentileRank}", "");
                    bodyString = bodyString.Replace("{ConceptualStandardScore}", "");
                    bodyString = bodyString.Replace("{ConceptualPercentileRank}", "");
                    bodyString = bodyString.Replace("{ConceptualConfidenceInterval}", "");
                }

                //Assign Social Domain Score
                if (social)
                {
                    // Social composite tokens such as {SocialStandardScore} are filled from the
                    // social domain flag. They do not use model.SocialScorable, which governed the
                    // Social skill-area tokens above.
                    bodyString = bodyString.Replace("{SocialScaledScoreSum}", model.SocialScaledScoreSum.ToString());
                    bodyString = bodyString.Replace("{SocialStandardScore}", model.SocialStandardScore.ToString());
                    bodyString = bodyString.Replace("{SocialPercentileRank}", model.SocialPercentileRank.ToString());
                    bodyString = bodyString.Replace("{SocialStandardScore}", model.SocialStandardScore.ToString());
                    bodyString = bodyString.Replace("{SocialPercentileRank}", model.SocialPercentileRank + "%");
                    bodyString = bodyString.Replace("{SocialConfidenceInterval}", model.SocialConfidenceInterval.ToString());

                }
                else
                {
                    bodyString = bodyString.Replace("{SocialScaledScoreSum}", "");
                    bodyString = bodyString.Replace("{SocialStandardScore}", "");
                    bodyString = bodyString.Replace("{SocialPercentileRank}", "");
                    bodyString = bodyString.Replace("{SocialStandardScore}", "");
                    bodyString = bodyString.Replace("{SocialPercentileRank}", "");
                    bodyString = bodyString.Replace("{SocialConfidenceInterval}", "");
                }

                //Assign Practical Domain Score
                if (practical)
                {
                    bodyString = bodyString.Replace("{PracticalScaledScoreSum}", model.PracticalScaledScoreSum.ToString());
                    bodyString = bodyString.Replace("{PracticalStandardScore}", model.PracticalStandardScore.ToString());
                    bodyString = bodyString.Replace("{PracticalPercentileRank}", model.PracticalPercentileRank.ToString());
                    bodyString = bodyString.Replace("{PracticalStandardScore}", model.PracticalStandardScore.ToString());
                    bodyString = bodyString.Replace("{PracticalPercentileRank}", model.PracticalPercentileRank + "%");
                    bodyString = bodyString.Replace("{PracticalConfidenceInterval}", model.PracticalConfidenceInterval.ToString());

                }
                else
                {
                    bodyString = bodyString.Replace("{PracticalScaledScoreSum}", "");
                    bodyString = bodyString.Replace("{PracticalStandardScore}", "");
                    bodyString = bodyString.Replace("{PracticalPercentileRank}", "");
                    bodyString = bodyString.Replace("{PracticalStandardScore}", "");
                    bodyString = bodyString.Replace("{PracticalPercentileRank}", "");
                    bodyString = bodyString.Replace("{PracticalConfidenceInterval}", "");
                }

                // Assign Confidence Interval
                if (model.ConfidenceInterval == 90)
                {
                    // Only 90 and 95 mark a confidence-interval radio token. Any other
                    // ConfidenceInterval leaves both {ConfidenceInterval90} and
                    // {ConfidenceInterval95} unreplaced by this method.
                    bodyString = bodyString.Replace("{ConfidenceInterval90}", "checked=\"checked\"");
                }
                else if (model.ConfidenceInterval == 95)
                {
                    bodyString = bodyString.Replace("{ConfidenceInterval95}", "checked=\"checked\"");
                }

                //Assign Communication Graph
                if (model.CommunicationScorable)
                {
                    // Each graph token embeds the area's GAC scaled score. With
                    // CommunicationGACScaledScore 12, the call replaces {Communication12checked}
                    // with the checked attribute and leaves tokens for every other score value as
                    // they are. A non-scorable area marks no point at all.
                    bodyString = bodyString.Replace("{Communication" + model.CommunicationGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign Functional Academics Graph
                if (model.FunctionalAcademicsScorable)
                {
                    bodyString = bodyString.Replace("{FunctionalAcademics" + model.FunctionalAcademicsGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign Self-Direction Graph
                if (model.SelfDirectionScorable)
                {
                    bodyString = bodyString.Replace("{SelfDirection" + model.SelfDirectionGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign Leisure Graph
                if (model.LeisureScorable)
                {
                    bodyString = bodyString.Replace("{Leisure" + model.LeisureGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign Social Graph
                if (model.SocialScorable)
                {
                    bodyString = bodyString.Replace("{Social" + model.SocialGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign CommunityUse Graph
                if (model.CommunityUseScorable)
                {
                    // CommunityUse's graph depends only on CommunityUseScorable. The age and TDP25
                    // rule that governs its missing symbol plays no part here.
                    bodyString = bodyString.Replace("{CommunityUse" + model.CommunityUseGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign HomeLiving Graph
                if (model.HomeLivingScorable)
                {
                    bodyString = bodyString.Replace("{HomeLiving" + model.HomeLivingGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign SchoolLiving Graph
                if (model.HomeLivingScorable)
                {
                    // The SchoolLiving graph is marked from the HomeLiving flag and score. With
                    // HomeLivingGACScaledScore 8, both {HomeLiving8checked} and
                    // {SchoolLiving8checked} are checked.
                    bodyString = bodyString.Replace("{SchoolLiving" + model.HomeLivingGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign HealthAndSafety Graph
                if (model.HealthAndSafetyScorable)
                {
                    bodyString = bodyString.Replace("{HealthAndSafety" + model.HealthAndSafetyGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign SelfCare Graph
                if (model.SelfCareScorable)
                {
                    bodyString = bodyString.Replace("{SelfCare" + model.SelfCareGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign Work Graph
                if (model.MotorScorable)
                {
                    // Work and Motor graphs are both marked from the Motor flag and score,
                    // matching the Work and Motor score tokens filled earlier.
                    bodyString = bodyString.Replace("{Work" + model.MotorGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign Motor Graph
                if (model.MotorScorable)
                {
                    bodyString = bodyString.Replace("{Motor" + model.MotorGACScaledScore + "checked}", "checked=\"checked\"");
                }

                //Assign GAC Bar
                if (ableToScoreGAC(model, ClientAgeYears))
                {
                    // Bars get 0 rather than an empty string when the composite cannot be scored,
                    // so the bar token always becomes a number. The bar value comes from the
                    // model's StandardScoreBar field, not from the standard score written above.
                    bodyString = bodyString.Replace("{GACbar}", model.GACStandardScoreBar.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{GACbar}", "0");
                }

                //Assign Conceptual Bar
                if (conceptual)
                {
                    bodyString = bodyString.Replace("{ConceptualBar}", model.ConceptualStandardScoreBar.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{ConceptualBar}", "0");
                }

                //Assign Social Bar
                if (social)
                {
                    bodyString = bodyString.Replace("{SocialBar}", model.SocialStandardScoreBar.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{SocialBar}", "0");
                }

                //Assign Practical Bar
                if (practical)
                {
                    bodyString = bodyString.Replace("{PracticalBar}", model.PracticalStandardScoreBar.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{PracticalBar}", "0");
                }

                //Assign Domain Comparison
                //Conceptual vs Social
                if (conceptual && social != false)
                {
                    // A pairwise comparison is filled only when both domains are scorable; the !=
                    // false test leaves the condition equal to conceptual && social. The
                    // difference, critical value and level text are read from precomputed model
                    // fields rather than worked out from the two standard scores here.
                    bodyString = bodyString.Replace("{ConceptualSocialStandardScore1}", model.ConceptualStandardScore.ToString());
                    bodyString = bodyString.Replace("{ConceptualSocialStandardScore2}", model.SocialStandardScore.ToString());
                    bodyString = bodyString.Replace("{ConceptualSocialStandardScoreDifference}", model.ConceptualSocialStandardScoreDifference.ToString());
                    bodyString = bodyString.Replace("{ConceptualSocialCriticalValue}", model.ConceptualSocialDomainCriticalValue.ToString());
                    bodyString = bodyString.Replace("{ConceptualSocial05LevelText}", model.ConceptualSocial05LevelText.ToString());

                    // Base rates are inserted only when the model's .05-level field holds exactly
                    // the checked-attribute string, which this method treats as the .05 level
                    // being reached. For any other value, the two base-rate tokens are not
                    // replaced by this method.
                    if (model.ConceptualSocial05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{ConceptualSocialBaseRate5}", model.ConceptualSocialBaseRate5.ToString());
                        bodyString = bodyString.Replace("{ConceptualSocialBaseRate15}", model.ConceptualSocialBaseRate15.ToString());
                    }
                }
                else
                {
                    bodyString = bodyString.Replace("{ConceptualSocialStandardScore1}", "");
                    bodyString = bodyString.Replace("{ConceptualSocialStandardScore2}", "");
                    bodyString = bodyString.Replace("{ConceptualSocialStandardScoreDifference}", "");
                    bodyString = bodyString.Replace("{ConceptualSocialCriticalValue}", "");
                    bodyString = bodyString.Replace("{ConceptualSocial05LevelText}", "");
                    // When the pair cannot be compared, the base-rate tokens are blanked only if
                    // the level field still equals the checked-attribute string. With any other
                    // level value they are not replaced here.
                    if (model.ConceptualSocial05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{ConceptualSocialBaseRate5}", "");
                        bodyString = bodyString.Replace("{ConceptualSocialBaseRate15}", "");
                    }
                }

                //Conceptual vs Practical
                if (conceptual && practical != false)
                {
                    // Conceptual versus Practical follows the same pattern. Example: conceptual
                    // true and practical false takes the else branch, so every
                    // Conceptual-Practical token is blanked even though the conceptual composite
                    // above shows numbers.
                    bodyString = bodyString.Replace("{ConceptualPracticalStandardScore1}", model.ConceptualStandardScore.ToString());
                    bodyString = bodyString.Replace("{ConceptualPracticalStandardScore2}", model.PracticalStandardScore.ToString());
                    bodyString = bodyString.Replace("{ConceptualPracticalStandardScoreDifference}", model.ConceptualPracticalStandardScoreDifference.ToString());
                    bodyString = bodyString.Replace("{ConceptualPracticalCriticalValue}", model.ConceptualPracticalDomainCriticalValue.ToString());
                    bodyString = bodyString.Replace("{ConceptualPractical05LevelText}", model.ConceptualPractical05LevelText.ToString());

                    if (model.ConceptualPractical05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{ConceptualPracticalBaseRate5}", model.ConceptualPracticalBaseRate5.ToString());
                        bodyString = bodyString.Replace("{ConceptualPracticalBaseRate15}", model.ConceptualPracticalBaseRate15.ToString());
                    }
                }
                else
                {
                    bodyString = bodyString.Replace("{ConceptualPracticalStandardScore1}", "");
                    bodyString = bodyString.Replace("{ConceptualPracticalStandardScore2}", "");
                    bodyString = bodyString.Replace("{ConceptualPracticalStandardScoreDifference}", "");
                    bodyString = bodyString.Replace("{ConceptualPracticalCriticalValue}", "");
                    bodyString = bodyString.Replace("{ConceptualPractical05LevelText}", "");

                    if (model.ConceptualPractical05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{ConceptualPracticalBaseRate5}", "");
                        bodyString = bodyString.Replace("{ConceptualPracticalBaseRate15}", "");
                    }

                }

                //Social vs Practical
                if (social && practical != false)
                {
                    // Social versus Practical puts SocialStandardScore in score 1 and
                    // PracticalStandardScore in score 2, so the template's column order follows
                    // the token numbers.
                    bodyString = bodyString.Replace("{SocialPracticalStandardScore1}", model.SocialStandardScore.ToString());
                    bodyString = bodyString.Replace("{SocialPracticalStandardScore2}", model.PracticalStandardScore.ToString());
                    bodyString = bodyString.Replace("{SocialPracticalStandardScoreDifference}", model.SocialPracticalStandardScoreDifference.ToString());
                    bodyString = bodyString.Replace("{SocialPracticalCriticalValue}", model.SocialPracticalDomainCriticalValue.ToString());
                    bodyString = bodyString.Replace("{SocialPractical05LevelText}", model.SocialPractical05LevelText.ToString());

                    if (model.SocialPractical05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SocialPracticalBaseRate5}", model.SocialPracticalBaseRate5.ToString());
                        bodyString = bodyString.Replace("{SocialPracticalBaseRate15}", model.SocialPracticalBaseRate15.ToString());
                    }
                }
                else
                {
                    bodyString = bodyString.Replace("{SocialPracticalStandardScore1}", "");
                    bodyString = bodyString.Replace("{SocialPracticalStandardScore2}", "");
                    bodyString = bodyString.Replace("{SocialPracticalStandardScoreDifference}", "");
                    bodyString = bodyString.Replace("{SocialPracticalCriticalValue}", "");
                    bodyString = bodyString.Replace("{SocialPractical05LevelText}", "");

                    if (model.SocialPractical05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SocialPracticalBaseRate5}", "");
                        bodyString = bodyString.Replace("{SocialPracticalBaseRate15}", "");
                    }

                }

                //Assign Strengths and Weaknesses

                //GAC Mean vs Skill Area Mean
                if (model.ComparisonGroup == "GAC Mean")
                {
                    // The GAC Mean layout marks its scatter option and fills the GAC scatter row
                    // when a GAC score exists. Any ComparisonGroup other than GAC Mean or Domain
                    // Means skips both layouts and leaves every scatter token in the string.
                    bodyString = bodyString.Replace("{ScatterGACCheck}", "checked=\"checked\"");
                    //Assign Highest
                    if (ableToScoreGAC(model, ClientAgeYears))
                    {
                        // Highest and lowest skill areas, their scaled scores, the difference and
                        // the critical value all come from the model. The critical value is
                        // written to both {GACSignificanceCriticalValue} and
                        // {GACScatterSignificanceCriticalValue}, so either spelling works in the
                        // template. The lowest name goes into {GACLowestSkillName}, which has no
                        // Area in the token.
                        bodyString = bodyString.Replace("{GACHighestSkillAreaName}", model.GACHighestSkillAreaName.ToString());
                        bodyString = bodyString.Replace("{GACHighestSkillScaledScore}", model.GACHighestSkillScaledScore.ToString());
                        bodyString = bodyString.Replace("{GACLowestSkillName}", model.GACLowestSkillAreaName.ToString());
                        bodyString = bodyString.Replace("{GACLowestSkillScaledScore}", model.GACLowestSkillScaledScore.ToString());
                        bodyString = bodyString.Replace("{GACdifferenceBetweenScaledScores}", model.GACdifferenceBetweenScaledScores.ToString());
                        bodyString = bodyString.Replace("{GACSignificanceCriticalValue}", model.GACScatterCriticalValue.ToString());
                        bodyString = bodyString.Replace("{GACScatterSignificanceCriticalValue}", model.GACScatterCriticalValue.ToString());

                        // The .05 level is shown as Y when the model field equals the
                        // checked-attribute string, and as N for anything else, including null.
                        if (model.GACScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{GACScatter05Level}", "Y");
                        }
                        else
                        {
                            bodyString = bodyString.Replace("{GACScatter05Level}", "N");
                        }

                        // Each GAC base-rate field holds the checked-attribute string when set,
                        // and that string itself is what lands in the token; any other value
                        // clears it. The domain rows further down work differently, writing
                        // base-rate values only when the .05 level is reached.
                        if (model.GACScatterBaseRate5 == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{GACScatterBaseRate5}", model.GACScatterBaseRate5);
                        }
                        else
                        {
                            bodyString = bodyString.Replace("{GACScatterBaseRate5}", "");
                        }
                        if (model.GACScatterBaseRate15 == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{GACScatterBaseRate15}", model.GACScatterBaseRate15);
                        }
                        else
                        {
                            bodyString = bodyString.Replace("{GACScatterBaseRate15}", "");
                        }

                    }
                    else  //Assign blank to GAC Highest, Lowest, etc.
                    {
                        // Without a GAC score, every GAC scatter token is blanked, and so are all
                        // eleven skill-area scaled-score tokens. Those tokens are then gone, so
                        // the skill-area steps further down have nothing to fill. On this path
                        // every per-area score stays blank, even for scorable areas.
                        bodyString = bodyString.Replace("{GACHighestSkillAreaName}", "");
                        bodyString = bodyString.Replace("{GACHighestSkillScaledScore}", "");
                        bodyString = bodyString.Replace("{GACLowestSkillName}", "");
                        bodyString = bodyString.Replace("{GACLowestSkillScaledScore}", "");
                        bodyString = bodyString.Replace("{GACdifferenceBetweenScaledScores}", "");
                        bodyString = bodyString.Replace("{GACScatterSignificanceCriticalValue}", "");
                        bodyString = bodyString.Replace("{GACSignificanceCriticalValue}", "");
                        bodyString = bodyString.Replace("{GACScatter05Level}", "");
                        bodyString = bodyString.Replace("{GACScatterBaseRate5}", "");
                        bodyString = bodyString.Replace("{GACScatterBaseRate15}", "");
                        bodyString = bodyString.Replace("{CommunicationSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{SelfDirectionSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{LeisureSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{SocialSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{CommunityUseSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetySkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{SelfCareSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{MotorSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{WorkSkillAreaScaledScore}", "");
                    }

                    //Assign blank to Strengths and Weaknesses Domain Means

                    bodyString = bodyString.Replace("{ConceptualHighestSkillAreaName}", "");
                    // The GAC Mean layout always empties the per-domain scatter rows, whichever
                    // domains are scorable. When both tables are in the template, only the GAC
                    // scatter row can carry values.
                    bodyString = bodyString.Replace("{SocialHighestSkillAreaName}", "");
                    bodyString = bodyString.Replace("{PracticalHighestSkillArea}", "");
                    bodyString = bodyString.Replace("{ConceptualHighestSkillScaledScore}", "");
                    bodyString = bodyString.Replace("{SocialHighestScaledScore}", "");
                    bodyString = bodyString.Replace("{PracticalHighestScaledScore}", "");
                    bodyString = bodyString.Replace("{ConceptualLowestSkillName}", "");
                    bodyString = bodyString.Replace("{SocialLowestScaledName}", "");
                    bodyString = bodyString.Replace("{PracticalLowestSkillName}", "");
                    bodyString = bodyString.Replace("{ConceptualLowestSkillScaledScore}", "");
                    bodyString = bodyString.Replace("{SocialLowestSkillScaleScore}", "");
                    bodyString = bodyString.Replace("{PracticalLowestSkillScaleScore}", "");
                    bodyString = bodyString.Replace("{ConceptualDifferenceBetweenScaledScores}", "");
                    bodyString = bodyString.Replace("{SocialDifferenceBetweenScaledScores}", "");
                    bodyString = bodyString.Replace("{PracticalDifferenceBetweenScaledScores}", "");
                    bodyString = bodyString.Replace("{ConceptualScatterSignificanceCriticalValue}", "");
                    bodyString = bodyString.Replace("{SocialScatterSignificanceCriticalValue}", "");
                    bodyString = bodyString.Replace("{PracticalScatterSignificanceCriticalValue}", "");
                    bodyString = bodyString.Replace("{ConceptualScatter05Level}", "");
                    bodyString = bodyString.Replace("{SocialScatter05Level}", "");
                    bodyString = bodyString.Replace("{PracticalScatter05Level}", "");
                    bodyString = bodyString.Replace("{ConceptualScatterBaseRate5Percent}", "");
                    bodyString = bodyString.Replace("{ConceptualScatterBaseRate15Percent}", "");
                    bodyString = bodyString.Replace("{SocialScatterBaseRate5Percent}", "");
                    bodyString = bodyString.Replace("{SocialScatterBaseRate15Percent}", "");
                    bodyString = bodyString.Replace("{PracticalScatterBaseRate5Percent}", "");
                    bodyString = bodyString.Replace("{PracticalScatterBaseRate15Percent}", "");

                }

                //Domain Means
                else if (model.ComparisonGroup == "Domain Means")
                {
                    // The Domain Means layout marks its scatter option and fills one scatter row
                    // per domain. The conceptual and practical rows are gated by the model's
                    // ConceptualAtLeast2 and PracticalAtLeast2 fields, while the social row uses
                    // the social domain flag.
                    bodyString = bodyString.Replace("{ScatterDomainCheck}", "checked=\"checked\"");
                    if (model.ConceptualAtLeast2)
                    {
                        // Conceptual scatter values come from model fields. The critical value is
                        // read from ConceptualScattereCriticalValue, spelled that way on the
                        // model, and the lowest area name goes into {ConceptualLowestSkillName}.
                        bodyString = bodyString.Replace("{ConceptualHighestSkillAreaName}", model.ConceptualHighestSkillAreaName.ToString());
                        bodyString = bodyString.Replace("{ConceptualHighestSkillScaledScore}", model.ConceptualHighestSkillScaledScore.ToString());
                        bodyString = bodyString.Replace("{ConceptualLowestSkillName}", model.ConceptualLowestSkillAreaName.ToString());
                        bodyString = bodyString.Replace("{ConceptualLowestSkillScaledScore}", model.ConceptualLowestSkillScaledScore.ToString());
                        bodyString = bodyString.Replace("{ConceptualDifferenceBetweenScaledScores}", model.ConceptualDifferenceBetweenScaledScores.ToString());
                        bodyString = bodyString.Replace("{ConceptualScatterSignificanceCriticalValue}", model.ConceptualScattereCriticalValue.ToString());
                        // A reached .05 level writes Y and inserts both conceptual base rates.
                        // Otherwise N is written and the two base-rate tokens are not replaced
                        // here.
                        if (model.ConceptualScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{ConceptualScatter05Level}", "Y");
                            bodyString = bodyString.Replace("{ConceptualScatterBaseRate5}", model.ConceptualScatterBaseRate5.ToString());
                            bodyString = bodyString.Replace("{ConceptualScatterBaseRate15}", model.ConceptualScatterBaseRate15.ToString());
                        }
                        else
                            bodyString = bodyString.Replace("{ConceptualScatter05Level}", "N");
                    }
                    else
                    {
                        // Without at least two conceptual areas, the row is blanked. The
                        // Communication, FunctionalAcademics and SelfDirection skill-area score
                        // tokens are cleared too, which leaves nothing for the conceptual
                        // skill-area fills further down even when an area is scorable.
                        bodyString = bodyString.Replace("{ConceptualHighestSkillAreaName}", "");
                        bodyString = bodyString.Replace("{ConceptualHighestSkillScaledScore}", "");
                        bodyString = bodyString.Replace("{ConceptualLowestSkillName}", "");
                        bodyString = bodyString.Replace("{ConceptualLowestSkillScaledScore}", "");
                        bodyString = bodyString.Replace("{ConceptualDifferenceBetweenScaledScores}", "");
                        bodyString = bodyString.Replace("{ConceptualScatterSignificanceCriticalValue}", "");
                        bodyString = bodyString.Replace("{ConceptualScatter05Level}", "");
                        if (model.ConceptualScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{ConceptualScatterBaseRate5}", "");
                            bodyString = bodyString.Replace("{ConceptualScatterBaseRate15}", "");
                        }
                        bodyString = bodyString.Replace("{CommunicationSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{SelfDirectionSkillAreaScaledScore}", "");
                    }

                    //Assign Social
                    if (social)
                    {
                        // Social scatter tokens use their own spellings, such as
                        // {SocialLowestScaledName} and {SocialLowestSkillScaleScore}. Templates
                        // must match them exactly, or the tokens stay unreplaced.
                        bodyString = bodyString.Replace("{SocialHighestSkillAreaName}", model.SocialHighestSkillAreaName.ToString());
                        bodyString = bodyString.Replace("{SocialHighestScaledScore}", model.SocialHighestScaledScore.ToString());
                        bodyString = bodyString.Replace("{SocialLowestScaledName}", model.SocialLowestSkillAreaName.ToString());
                        bodyString = bodyString.Replace("{SocialLowestSkillScaleScore}", model.SocialLowestScaledScore.ToString());
                        bodyString = bodyString.Replace("{SocialDifferenceBetweenScaledScores}", model.SocialDifferenceBetweenScaledScores.ToString());
                        bodyString = bodyString.Replace("{SocialScatterSignificanceCriticalValue}", model.SocialScattereCriticalValue.ToString());
                        if (model.SocialScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{SocialScatter05Level}", "Y");
                            bodyString = bodyString.Replace("{SocialScatterBaseRate5}", model.SocialScatterBaseRate5.ToString());
                            bodyString = bodyString.Replace("{SocialScatterBaseRate15}", model.SocialScatterBaseRate15.ToString());
                        }
                        else
                            bodyString = bodyString.Replace("{SocialScatter05Level}", "N");
                    }
                    else
                    {
                        // A non-scorable social domain blanks the social scatter row. As for
                        // conceptual, it also clears the Leisure and Social skill-area score
                        // tokens before the skill-area step can fill them.
                        bodyString = bodyString.Replace("{SocialHighestSkillAreaName}", "");
                        bodyString = bodyString.Replace("{SocialHighestScaledScore}", "");
                        bodyString = bodyString.Replace("{SocialLowestScaledName}", "");
                        bodyString = bodyString.Replace("{SocialLowestSkillScaleScore}", "");
                        bodyString = bodyString.Replace("{SocialDifferenceBetweenScaledScores}", "");
                        bodyString = bodyString.Replace("{SocialScatterSignificanceCriticalValue}", "");
                        bodyString = bodyString.Replace("{SocialScatter05Level}", "");
                        if (model.SocialScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{SocialScatterBaseRate5}", "");
                            bodyString = bodyString.Replace("{SocialScatterBaseRate15}", "");
                        }
                        bodyString = bodyString.Replace("{LeisureSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{SocialSkillAreaScaledScore}", "");
                    }

                    //Assign Practical
                    if (model.PracticalAtLeast2)
                    {
                        // The practical row reads PracticalHighestSkillArea and
                        // PracticalLowestSkillArea rather than the ...SkillAreaName fields the
                        // other domains use. It writes {PracticalLowestSkillScaleScore} from
                        // PracticalLowestScaledScore.
                        bodyString = bodyString.Replace("{PracticalHighestSkillArea}", model.PracticalHighestSkillArea.ToString());
                        bodyString = bodyString.Replace("{PracticalHighestScaledScore}", model.PracticalHighestScaledScore.ToString());
                        bodyString = bodyString.Replace("{PracticalLowestSkillName}", model.PracticalLowestSkillArea.ToString());
                        bodyString = bodyString.Replace("{PracticalLowestSkillScaleScore}", model.PracticalLowestScaledScore.ToString());
                        bodyString = bodyString.Replace("{PracticalDifferenceBetweenScaledScores}", model.PracticalDifferenceBetweenScaledScores.ToString());
                        bodyString = bodyString.Replace("{PracticalScatterSignificanceCriticalValue}", model.PracticalScattereCriticalValue.ToString());
                        if (model.PracticalScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{PracticalScatter05Level}", "Y");
                            bodyString = bodyString.Replace("{PracticalScatterBaseRate5}", model.PracticalScatterBaseRate5.ToString());
                            bodyString = bodyString.Replace("{PracticalScatterBaseRate15}", model.PracticalScatterBaseRate15.ToString());
                        }
                        else
                            bodyString = bodyString.Replace("{PracticalScatter05Level}", "N");
                    }
                    else
                    {
                        // Without at least two practical areas, the row is blanked. Six skill-area
                        // score tokens, CommunityUse through Work, are cleared ahead of the
                        // practical fills further down.
                        bodyString = bodyString.Replace("{PracticalHighestSkillArea}", "");
                        bodyString = bodyString.Replace("{PracticalHighestScaledScore}", "");
                        bodyString = bodyString.Replace("{PracticalLowestSkillName}", "");
                        bodyString = bodyString.Replace("{PracticalLowestSkillScaleScore}", "");
                        bodyString = bodyString.Replace("{PracticalDifferenceBetweenScaledScores}", "");
                        bodyString = bodyString.Replace("{PracticalScatterSignificanceCriticalValue}", "");
                        bodyString = bodyString.Replace("{PracticalScatter05Level}", "");
                        if (model.PracticalScatter05Level == "checked=\"checked\"")
                        {
                            bodyString = bodyString.Replace("{PracticalScatterBaseRate5}", "");
                            bodyString = bodyString.Replace("{PracticalScatterBaseRate15}", "");
                        }
                        bodyString = bodyString.Replace("{CommunityUseSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetySkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{SelfCareSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{MotorSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{WorkSkillAreaScaledScore}", "");
                    }

                    //Assign blank to GAC Highest
                    bodyString = bodyString.Replace("{GACHighestSkillAreaName}", "");
                    // Domain Means leaves the GAC scatter row empty, so only the per-domain rows
                    // carry values.
                    bodyString = bodyString.Replace("{GACHighestSkillScaledScore}", "");
                    bodyString = bodyString.Replace("{GACLowestSkillName}", "");
                    bodyString = bodyString.Replace("{GACLowestSkillScaledScore}", "");
                    bodyString = bodyString.Replace("{GACdifferenceBetweenScaledScores}", "");
                    bodyString = bodyString.Replace("{GACSignificanceCriticalValue}", "");
                    bodyString = bodyString.Replace("{GACScatter05Level}", "");
                    bodyString = bodyString.Replace("{GACScatterSignificanceCriticalValue}", "");
                }
                //Assign Strengths and Weaknesses
                if ((model.FormID != "AdultS" && model.FormID != "AdultO") || model.MotorScorable == false)
                {
                    // Under Domain Means, Motor and Work skill-area rows are cleared unless the
                    // form is AdultS or AdultO with a scorable Motor area. Example: FormID P521
                    // with Motor scorable still loses {MotorSkillAreaScaledScore},
                    // {WorkSkillAreaScaledScore} and the WorkMotor mean, difference, critical
                    // value, .05 and base-rate tokens here. The later Motor and Work fills and the
                    // practical computations then find no token. Under GAC Mean this block changes
                    // nothing.
                    if (model.ComparisonGroup == "Domain Means")
                    {
                        //Assign blank to Motor & Work
                        bodyString = bodyString.Replace("{MotorSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{WorkSkillAreaScaledScore}", "");
                        bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{WorkMotorCriticalValue}", "");
                        bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotorBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotorBaseRate5percentChecked}", "");
                    }
                }

                //Assign Communication Score Mean
                if (conceptual && model.CommunicationScorable)
                {
                    // Each skill-area row shows the area's GAC scaled score only when its domain
                    // and the area are both scorable and no earlier step has already removed the
                    // token. Otherwise the whole row is cleared: mean, difference, critical value,
                    // .05 mark and base rates. The comparison, computation and base-rate steps
                    // further down then find nothing to replace for that area.
                    bodyString = bodyString.Replace("{CommunicationSkillAreaScaledScore}", model.CommunicationGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{CommunicationSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{CommunicationMeanScaledScoreConceptualAbove}", "");
                    bodyString = bodyString.Replace("{CommunicationDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{CommunicationCriticalValue}", "");
                    bodyString = bodyString.Replace("{Communication05LevelChecked}", "");
                    bodyString = bodyString.Replace("{CommunicationBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{CommunicationBaseRate5percentChecked}", "");
                }

                //Assign Functional Academics Score Mean
                if (conceptual && model.FunctionalAcademicsScorable)
                {
                    bodyString = bodyString.Replace("{FunctionalAcademicsSkillAreaScaledScore}", model.FunctionalAcademicsGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{FunctionalAcademicsSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsMeanScaledScoreConceptualAbove}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsCriticalValue}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademics05LevelChecked}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate5percentChecked}", "");
                }

                //Assign Self Direction Score Mean
                if (conceptual && model.SelfDirectionScorable)
                {
                    bodyString = bodyString.Replace("{SelfDirectionSkillAreaScaledScore}", model.SelfDirectionGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{SelfDirectionSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{SelfDirectionSMeanScaledScoreConceptualAbove}", "");
                    bodyString = bodyString.Replace("{SelfDirectionDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{SelfDirectionCriticalValue}", "");
                    bodyString = bodyString.Replace("{SelfDirection05LevelChecked}", "");
                    bodyString = bodyString.Replace("{SelfDirectionBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{SelfDirectionBaseRate5percentChecked}", "");
                }

                //Assign Leisure Score Mean
                if (social && model.LeisureScorable)
                {
                    // Leisure and Social rows depend on the social domain flag together with each
                    // area's own flag.
                    bodyString = bodyString.Replace("{LeisureSkillAreaScaledScore}", model.LeisureGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{LeisureSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{LeisureMeanScaledScoreSocialAbove}", "");
                    bodyString = bodyString.Replace("{LeisureDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{LeisureCriticalValue}", "");
                    bodyString = bodyString.Replace("{Leisure05LevelChecked}", "");
                    bodyString = bodyString.Replace("{LeisureBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{LeisureBaseRate5percentChecked}", "");
                }

                //Asssign Social Score Mean
                if (social && model.SocialScorable)
                {
                    bodyString = bodyString.Replace("{SocialSkillAreaScaledScore}", model.SocialGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{SocialSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{SocialMeanScaledScoreSocialAbove}", "");
                    bodyString = bodyString.Replace("{SocialDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{SocialCriticalValue}", "");
                    bodyString = bodyString.Replace("{Social05LevelChecked}", "");
                    bodyString = bodyString.Replace("{SocialBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{SocialBaseRate5percentChecked}", "");
                }

                //Assign CommunityUse  Score Mean
                if (practical && model.CommunityUseScorable)
                {
                    // Practical rows depend on the practical flag and the area's own flag.
                    // CommunityUse's age and TDP25 rule for the missing symbol does not apply
                    // here.
                    bodyString = bodyString.Replace("{CommunityUseSkillAreaScaledScore}", model.CommunityUseGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{CommunityUseSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{CommunityUseMeanScaledScorePracticalAbove}", "");
                    bodyString = bodyString.Replace("{CommunityUseDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{CommunityUseCriticalValue}", "");
                    bodyString = bodyString.Replace("{CommunityUse05LevelChecked}", "");
                    bodyString = bodyString.Replace("{CommunityUseBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{CommunityUseBaseRate5percentChecked}", "");
                }

                //Assign HomeSchoolLiving Score Mean
                if (practical && model.HomeLivingScorable)
                {
                    // The HomeSchoolLiving row takes the HomeLiving scaled score and is cleared
                    // when HomeLiving is not scorable.
                    bodyString = bodyString.Replace("{HomeSchoolLivingSkillAreaScaledScore}", model.HomeLivingGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{HomeSchoolLivingSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingMeanScaledScorePracticalAbove}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingCriticalValue}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLiving05LevelChecked}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate5percentChecked}", "");
                }

                //Assign HealthAndSafety Score Mean
                if (practical && model.HealthAndSafetyScorable)
                {
                    bodyString = bodyString.Replace("{HealthAndSafetySkillAreaScaledScore}", model.HealthAndSafetyGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{HealthAndSafetySkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyMeanScaledScorePracticalAbove}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyCriticalValue}", "");
                    bodyString = bodyString.Replace("{HealthAndSafety05LevelChecked}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyBaseRate5percentChecked}", "");
                }

                //Assign SelfCare Score Mean
                if (practical && model.SelfCareScorable)
                {
                    bodyString = bodyString.Replace("{SelfCareSkillAreaScaledScore}", model.SelfCareGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{SelfCareSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{SelfCareMeanScaledScorePracticalAbove}", "");
                    bodyString = bodyString.Replace("{SelfCareDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{SelfCareCriticalValue}", "");
                    bodyString = bodyString.Replace("{SelfCare05LevelChecked}", "");
                    bodyString = bodyString.Replace("{SelfCareBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{SelfCareBaseRate5percentChecked}", "");
                }

                //Assign Motor Score Mean
                if (practical && model.MotorScorable)
                {
                    // Motor and Work share the WorkMotor row tokens, and both show
                    // MotorGACScaledScore. When the practical domain or the motor area is not
                    // scorable, this block clears the shared row before the Work block below runs.
                    bodyString = bodyString.Replace("{MotorSkillAreaScaledScore}", model.MotorGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{MotorSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", "");
                    bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{WorkMotorCriticalValue}", "");
                    bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "");
                    bodyString = bodyString.Replace("{WorkMotorBaseRate15percentChecked}", "");
                    bodyString = bodyString.Replace("{WorkMotorBaseRate5percentChecked}", "");
                   
                }


                //Assign Work Score Mean
                if (practical && model.MotorScorable)
                {
                    // The Work skill-area score also takes the Motor value, matching the Work
                    // graph and score tokens earlier.
                    bodyString = bodyString.Replace("{WorkSkillAreaScaledScore}", model.MotorGACScaledScore.ToString());
                }
                else
                {
                    bodyString = bodyString.Replace("{WorkSkillAreaScaledScore}", "");
                    bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", "");
                    bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{WorkMotorCriticalValue}", "");
                    bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "");
                }
                //Assign Strengths and Weaknesses on whether GAC or Domain Mean comparison
                if (model.ComparisonGroup == "GAC Mean")
                {
                    // The GAC Mean layout marks its strengths-and-weaknesses option and empties
                    // every domain sum and mean token. That includes the PracticalWithWork,
                    // PracticalWithoutWork and 1-suffixed PPC05 variants, so only GAC-level totals
                    // can appear.
                    bodyString = bodyString.Replace("{StrengthAndWeaknessGACchecked}", "checked=\"checked\"");
                    bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", "");
                    bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScoreSocial}", "");
                    bodyString = bodyString.Replace("{MeanScaledScoreSocial}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScorePractical}", "");
                    bodyString = bodyString.Replace("{MeanScaledScorePractical}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithoutWork}", "");
                    bodyString = bodyString.Replace("{MeanScaledScorePracticalWithoutWork}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithWork}", "");
                    bodyString = bodyString.Replace("{MeanScaledScorePracticalWithWork}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScoreConceptual1}", "");
                    bodyString = bodyString.Replace("{MeanScaledScoreConceptual1}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScorePractical1}", "");
                    bodyString = bodyString.Replace("{MeanScaledScorePractical1}", "");

                    //Assign GAC Sum and Mean for the form in use
                    if (ableToScoreGAC(model, ClientAgeYears))
                    {
                        // The form decides which sum and mean pair receives the GAC totals. AdultS
                        // and AdultO use the 10-area WithWork pair when Motor is scorable and the
                        // 9-area WithoutWork pair otherwise. PPC05 uses the 7skillAreas1 pair
                        // below one year of age and the 10-area pair from one year. Every other
                        // form uses the plain 9-area pair. Example: PPC05 at ClientAgeYears 0
                        // writes GACScaledScoreSum into {SumOfScaledScore7skillAreas1} and blanks
                        // the 10-area pair.
                        if (model.FormID == "AdultS" || model.FormID == "AdultO")
                        {
                            if (model.MotorScorable)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScore9skillAreasWithoutWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScore9skillAreasWithoutWork}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScore10skillAreasWithWork}", model.GACScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScore10skillAreasWithWork}", model.MeanScaledScoreGAC.ToString());
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScore9skillAreasWithoutWork}", model.GACScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScore9skillAreasWithoutWork}", model.MeanScaledScoreGAC.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScore10skillAreasWithWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScore10skillAreasWithWork}", "");
                            }
                        }
                        else if (model.FormID == "PPC05")
                        {
                            if (ClientAgeYears < 1)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScore10skillAreas}", "");
                                bodyString = bodyString.Replace("{MeanScaledScore10skillAreas}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScore7skillAreas1}", model.GACScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScore7skillAreas1}", model.MeanScaledScoreGAC.ToString());
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScore10skillAreas}", model.GACScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScore10skillAreas}", model.MeanScaledScoreGAC.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScore7skillAreas1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScore7skillAreas1}", "");
                            }
                        }
                        else
                        {
                            // Forms other than AdultS, AdultO and PPC05 use the plain 9-area pair.
                            // On this path the Adult and PPC05 pairs are not replaced.
                            bodyString = bodyString.Replace("{SumOfScaledScore9skillAreas}", model.GACScaledScoreSum.ToString());
                            bodyString = bodyString.Replace("{MeanScaledScore9skillAreas}", model.MeanScaledScoreGAC.ToString());
                        }



                        // Assign Comparison to Mean

                        bodyString = bodyString.Replace("{CommunicationMeanScaledScoreConceptualAbove}", model.MeanScaledScoreGAC.ToString());
                        // Every row's mean token receives the same overall GAC mean. Rows cleared
                        // earlier because their domain or area was not scorable keep their blanks,
                        // since their tokens no longer exist.
                        bodyString = bodyString.Replace("{FunctionalAcademicsMeanScaledScoreConceptualAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{SelfDirectionMeanScaledScoreConceptualAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{LeisureMeanScaledScoreSocialAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{SocialMeanScaledScoreSocialAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{CommunityUseMeanScaledScorePracticalAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{HomeSchoolLivingMeanScaledScorePracticalAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{HealthAndSafetyMeanScaledScorePracticalAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{SelfCareMeanScaledScorePracticalAbove}", model.MeanScaledScoreGAC.ToString());
                        bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", model.MeanScaledScoreGAC.ToString());
                    }
                    else
                    {
                        // Without a GAC score, every sum, mean and row statistic in the GAC layout
                        // is blanked, covering the Adult, PPC05 and 9-area variants. The
                        // computation and base-rate steps further down then find none of these
                        // tokens left.
                        bodyString = bodyString.Replace("{SumOfScaledScore9skillAreas}", "");
                        bodyString = bodyString.Replace("{MeanScaledScore9skillAreas}", "");
                        bodyString = bodyString.Replace("{SumOfScaledScore9skillAreasWithoutWork}", "");
                        bodyString = bodyString.Replace("{MeanScaledScore9skillAreasWithoutWork}", "");
                        bodyString = bodyString.Replace("{SumOfScaledScore10skillAreasWithWork}", "");
                        bodyString = bodyString.Replace("{MeanScaledScore10skillAreasWithWork}", "");
                        bodyString = bodyString.Replace("{SumOfScaledScore10skillAreas}", "");
                        bodyString = bodyString.Replace("{MeanScaledScore10skillAreas}", "");
                        bodyString = bodyString.Replace("{SumOfScaledScore7skillAreas1}", "");
                        bodyString = bodyString.Replace("{MeanScaledScore7skillAreas1}", "");
                        bodyString = bodyString.Replace("{CommunicationMeanScaledScoreConceptualAbove}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsMeanScaledScoreConceptualAbove}", "");
                        bodyString = bodyString.Replace("{SelfDirectionMeanScaledScoreConceptualAbove}", "");
                        bodyString = bodyString.Replace("{LeisureMeanScaledScoreSocialAbove}", "");
                        bodyString = bodyString.Replace("{SocialMeanScaledScoreSocialAbove}", "");
                        bodyString = bodyString.Replace("{CommunityUseMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{SelfCareMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{CommunicationDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{SelfDirectionDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{LeisureDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{SocialDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{CommunityUseDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{SelfCareDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", "");
                        bodyString = bodyString.Replace("{CommunicationCriticalValue}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsCriticalValue}", "");
                        bodyString = bodyString.Replace("{SelfDirectionCriticalValue}", "");
                        bodyString = bodyString.Replace("{LeisureCriticalValue}", "");
                        bodyString = bodyString.Replace("{SocialCriticalValue}", "");
                        bodyString = bodyString.Replace("{CommunityUseCriticalValue}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingCriticalValue}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingCriticalValue}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyCriticalValue}", "");
                        bodyString = bodyString.Replace("{SelfCareCriticalValue}", "");
                        bodyString = bodyString.Replace("{WorkMotorCriticalValue}", "");
                        bodyString = bodyString.Replace("{WorkMotorCriticalValue}", "");

                        bodyString = bodyString.Replace("{Communication05LevelChecked}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademics05LevelChecked}", "");
                        bodyString = bodyString.Replace("{SelfDirection05LevelChecked}", "");
                        bodyString = bodyString.Replace("{Leisure05LevelChecked}", "");
                        bodyString = bodyString.Replace("{Social05LevelChecked}", "");
                        bodyString = bodyString.Replace("{CommunityUse05LevelChecked}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLiving05LevelChecked}", "");
                        bodyString = bodyString.Replace("{HealthAndSafety05LevelChecked}", "");
                        bodyString = bodyString.Replace("{SelfCare05LevelChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "");


                        bodyString = bodyString.Replace("{CommunicationBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{CommunicationBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfDirectionBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfDirectionBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{LeisureBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{LeisureBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{SocialBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{SocialBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{CommunityUseBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{CommunityUseBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfCareBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfCareBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotorBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotorBaseRate5percentChecked}", "");
                    }
                }
                // Domain Means
                else if (model.ComparisonGroup == "Domain Means")
                {
                    // The Domain Means layout marks its option and empties all GAC-level sum and
                    // mean tokens, leaving only per-domain totals.
                    bodyString = bodyString.Replace("{StrengthAndWeaknessDomainchecked}", "checked=\"checked\"");
                    bodyString = bodyString.Replace("{SumOfScaledScore9skillAreasWithoutWork}", "");
                    bodyString = bodyString.Replace("{MeanScaledScore9skillAreasWithoutWork}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScore10skillAreasWithWork}", "");
                    bodyString = bodyString.Replace("{MeanScaledScore10skillAreasWithWork}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScore10skillAreas}", "");
                    bodyString = bodyString.Replace("{MeanScaledScore10skillAreas}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScore7skillAreas1}", "");
                    bodyString = bodyString.Replace("{MeanScaledScore7skillAreas1}", "");
                    bodyString = bodyString.Replace("{SumOfScaledScore9skillAreas}", "");
                    bodyString = bodyString.Replace("{MeanScaledScore9skillAreas}", "");

                    // The social sum and mean use the same plain tokens for every form; only the
                    // conceptual and practical totals vary by form below.
                    if (social)
                    {
                        //Assign Social Scaled Score Sum and Mean
                        bodyString = bodyString.Replace("{SumOfScaledScoreSocial}", model.SocialScaledScoreSum.ToString());
                        bodyString = bodyString.Replace("{MeanScaledScoreSocial}", model.MeanScaledScoreSocial.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{SumOfScaledScoreSocial}", "");
                        bodyString = bodyString.Replace("{MeanScaledScoreSocial}", "");
                    }

                    //Assign Conceptual and Practical Scaled Score Sum and Mean
                    if (model.FormID == "AdultS" || model.FormID == "AdultO")
                    {
                        // AdultS and AdultO write conceptual totals into the plain conceptual
                        // tokens.
                        if (conceptual)
                        {
                            bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", model.ConceptualScaledScoreSum.ToString());
                            bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", model.MeanScaledScoreConceptual.ToString());
                        }
                        else
                        {
                            bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", "");
                            bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", "");
                        }
                        // For AdultS and AdultO, the practical totals go into the WithWork pair
                        // when Motor is scorable and into the WithoutWork pair otherwise; with
                        // practical false, both pairs are blanked. Example: AdultO with Motor not
                        // scorable and practical true writes PracticalScaledScoreSum into
                        // {SumOfScaledScorePracticalWithoutWork}. The plain practical sum and mean
                        // tokens are not replaced on this path.
                        if (model.MotorScorable)
                        {
                            if (practical)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithWork}", model.PracticalScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithWork}", model.MeanScaledScorePractical.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithoutWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithoutWork}", "");
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithWork}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithoutWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithoutWork}", "");
                            }
                        }
                        else
                        {
                            if (practical)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithoutWork}", model.PracticalScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithoutWork}", model.MeanScaledScorePractical.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithWork}", "");
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithoutWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithoutWork}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScorePracticalWithWork}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePracticalWithWork}", "");
                            }
                        }
                    }
                    else if (model.FormID == "PPC05")
                    {
                        // PPC05 below one completed year uses the 1-suffixed conceptual and
                        // practical tokens and blanks the plain ones; from one year it does the
                        // reverse. Example: ClientAgeYears 0 with conceptual true fills
                        // {SumOfScaledScoreConceptual1} and clears {SumOfScaledScoreConceptual}.
                        if (ClientAgeYears < 1)
                        {
                            if (conceptual)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual1}", model.ConceptualScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual1}", model.MeanScaledScoreConceptual.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", "");
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", "");
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual1}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", "");
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", "");
                            }
                            if (practical)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical1}", model.PracticalScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScorePractical1}", model.MeanScaledScorePractical.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePractical}", "");
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePractical1}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePractical}", "");
                            }
                        }
                        else
                        {
                            if (conceptual)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", model.ConceptualScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", model.MeanScaledScoreConceptual.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual1}", "");
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", "");
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScoreConceptual1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScoreConceptual1}", "");
                            }
                            if (practical)
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical}", model.PracticalScaledScoreSum.ToString());
                                bodyString = bodyString.Replace("{MeanScaledScorePractical}", model.MeanScaledScorePractical.ToString());
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePractical1}", "");
                            }
                            else
                            {
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePractical}", "");
                                bodyString = bodyString.Replace("{SumOfScaledScorePractical1}", "");
                                bodyString = bodyString.Replace("{MeanScaledScorePractical1}", "");
                            }
                        }
                    }
                    else
                    {
                        // All other forms write conceptual and practical totals into the plain
                        // tokens. The Adult and 1-suffixed variants are not replaced on this path.
                        if (conceptual)
                        {
                            bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", model.ConceptualScaledScoreSum.ToString());
                            bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", model.MeanScaledScoreConceptual.ToString());
                        }
                        else
                        {
                            bodyString = bodyString.Replace("{SumOfScaledScoreConceptual}", "");
                            bodyString = bodyString.Replace("{MeanScaledScoreConceptual}", "");
                        }
                        if (practical)
                        {
                            //Assign Practical Scaled Score Sum and Mean
                            bodyString = bodyString.Replace("{SumOfScaledScorePractical}", model.PracticalScaledScoreSum.ToString());
                            bodyString = bodyString.Replace("{MeanScaledScorePractical}", model.MeanScaledScorePractical.ToString());
                        }
                        else
                        {
                            bodyString = bodyString.Replace("{SumOfScaledScorePractical}", "");
                            bodyString = bodyString.Replace("{MeanScaledScorePractical}", "");
                        }
                    }

                    // Each domain's rows compare against that domain's own mean, so the three
                    // conceptual rows all receive MeanScaledScoreConceptual. If the domain is not
                    // scorable, the row means and the rows' base-rate tokens are cleared, which
                    // leaves nothing for the base-rate step further down.
                    if (conceptual)
                    {
                        bodyString = bodyString.Replace("{CommunicationMeanScaledScoreConceptualAbove}", model.MeanScaledScoreConceptual.ToString());
                        bodyString = bodyString.Replace("{FunctionalAcademicsMeanScaledScoreConceptualAbove}", model.MeanScaledScoreConceptual.ToString());
                        bodyString = bodyString.Replace("{SelfDirectionMeanScaledScoreConceptualAbove}", model.MeanScaledScoreConceptual.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{CommunicationMeanScaledScoreConceptualAbove}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsMeanScaledScoreConceptualAbove}", "");
                        bodyString = bodyString.Replace("{SelfDirectionMeanScaledScoreConceptualAbove}", "");
                        bodyString = bodyString.Replace("{CommunicationBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{CommunicationBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfDirectionBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfDirectionBaseRate5percentChecked}", "");
                    }
                    // Leisure and Social rows use the social mean, where the GAC Mean layout gives
                    // the same tokens the overall GAC mean.
                    if (social)
                    {
                        //Assign Comparison to Mean
                        bodyString = bodyString.Replace("{LeisureMeanScaledScoreSocialAbove}", model.MeanScaledScoreSocial.ToString());
                        bodyString = bodyString.Replace("{SocialMeanScaledScoreSocialAbove}", model.MeanScaledScoreSocial.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{LeisureMeanScaledScoreSocialAbove}", "");
                        bodyString = bodyString.Replace("{SocialMeanScaledScoreSocialAbove}", "");
                        bodyString = bodyString.Replace("{LeisureBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{LeisureBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{SocialBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{SocialBaseRate5percentChecked}", "");
                    }
                    // All five practical rows, WorkMotor included, receive
                    // MeanScaledScorePractical. A WorkMotor row cleared earlier by the Motor steps
                    // stays blank.
                    if (practical)
                    {
                        bodyString = bodyString.Replace("{CommunityUseMeanScaledScorePracticalAbove}", model.MeanScaledScorePractical.ToString());
                        bodyString = bodyString.Replace("{HomeSchoolLivingMeanScaledScorePracticalAbove}", model.MeanScaledScorePractical.ToString());
                        bodyString = bodyString.Replace("{HealthAndSafetyMeanScaledScorePracticalAbove}", model.MeanScaledScorePractical.ToString());
                        bodyString = bodyString.Replace("{SelfCareMeanScaledScorePracticalAbove}", model.MeanScaledScorePractical.ToString());
                        bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", model.MeanScaledScorePractical.ToString());
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{CommunityUseMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{SelfCareMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{WorkMotorMeanScaledScorePracticalAbove}", "");
                        bodyString = bodyString.Replace("{CommunityUseBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{CommunityUseBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{HealthAndSafetyBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfCareBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{SelfCareBaseRate5percentChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotorBaseRate15percentChecked}", "");
                        bodyString = bodyString.Replace("{WorkMotorBaseRate5percentChecked}", "");
                    }
                }


                //Assign Computations
                if (conceptual)
                {
                    // Differences and critical values are written only for scorable domains, and
                    // only into rows that still hold their tokens. Rows cleared by the skill-area
                    // step, the Motor and Work block or the GAC-not-scorable branch stay blank.
                    // The values are read from model fields; none are computed here.
                    bodyString = bodyString.Replace("{CommunicationDifferenceFromMean}", model.CommunicationDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{FunctionalAcademicsDifferenceFromMean}", model.FunctionalAcademicsDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{SelfDirectionDifferenceFromMean}", model.SelfDirectionDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{CommunicationCriticalValue}", model.CommunicationCriticalValue.ToString());
                    bodyString = bodyString.Replace("{FunctionalAcademicsCriticalValue}", model.FunctionalAcademicsCriticalValue.ToString());
                    bodyString = bodyString.Replace("{SelfDirectionCriticalValue}", model.SelfDirectionCriticalValue.ToString());
                    // The .05 result becomes Y when the model field equals the checked-attribute
                    // string and N for anything else. Example: a null Communication05Level writes
                    // N, since comparing null to a string with == is false.
                    if (model.Communication05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{Communication05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{Communication05LevelChecked}", "N");
                    }
                    if (model.FunctionalAcademics05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademics05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademics05LevelChecked}", "N");
                    }
                    if (model.SelfDirection05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SelfDirection05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{SelfDirection05LevelChecked}", "N");
                    }
                }
                else
                {
                    bodyString = bodyString.Replace("{CommunicationDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{SelfDirectionDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{CommunicationCriticalValue}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademicsCriticalValue}", "");
                    bodyString = bodyString.Replace("{SelfDirectionCriticalValue}", "");
                    bodyString = bodyString.Replace("{Communication05LevelChecked}", "");
                    bodyString = bodyString.Replace("{FunctionalAcademics05LevelChecked}", "");
                    bodyString = bodyString.Replace("{SelfDirection05LevelChecked}", "");
                }

                // Social computations cover the Leisure and Social rows under the social domain
                // flag.
                if (social)
                {
                    bodyString = bodyString.Replace("{LeisureDifferenceFromMean}", model.LeisureDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{SocialDifferenceFromMean}", model.SocialDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{LeisureCriticalValue}", model.LeisureCriticalValue.ToString());
                    bodyString = bodyString.Replace("{SocialCriticalValue}", model.SocialCriticalValue.ToString());
                    if (model.Leisure05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{Leisure05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{Leisure05LevelChecked}", "N");
                    }
                    if (model.Social05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{Social05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{Social05LevelChecked}", "N");
                    }
                }
                else
                {
                    bodyString = bodyString.Replace("{LeisureDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{SocialDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{LeisureCriticalValue}", "");
                    bodyString = bodyString.Replace("{SocialCriticalValue}", "");
                    bodyString = bodyString.Replace("{Leisure05LevelChecked}", "");
                    bodyString = bodyString.Replace("{Social05LevelChecked}", "");
                }

                // Practical computations include the WorkMotor row alongside the four other
                // practical areas.
                if (practical)
                {
                    bodyString = bodyString.Replace("{CommunityUseDifferenceFromMean}", model.CommunityUseDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{HomeSchoolLivingDifferenceFromMean}", model.HomeSchoolLivingDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{HealthAndSafetyDifferenceFromMean}", model.HealthAndSafetyDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{SelfCareDifferenceFromMean}", model.SelfCareDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", model.WorkMotorDifferenceFromMean.ToString());
                    bodyString = bodyString.Replace("{CommunityUseCriticalValue}", model.CommunityUseCriticalValue.ToString());
                    bodyString = bodyString.Replace("{HomeSchoolLivingCriticalValue}", model.HomeSchoolLivingCriticalValue.ToString());
                    bodyString = bodyString.Replace("{HealthAndSafetyCriticalValue}", model.HealthAndSafetyCriticalValue.ToString());
                    bodyString = bodyString.Replace("{SelfCareCriticalValue}", model.SelfCareCriticalValue.ToString());
                    bodyString = bodyString.Replace("{WorkMotorCriticalValue}", model.WorkMotorCriticalValue.ToString());
                    if (model.CommunityUse05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{CommunityUse05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{CommunityUse05LevelChecked}", "N");
                    }
                    if (model.HomeSchoolLiving05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{HomeSchoolLiving05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{HomeSchoolLiving05LevelChecked}", "N");
                    }
                    if (model.HealthAndSafety05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{HealthAndSafety05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{HealthAndSafety05LevelChecked}", "N");
                    }
                    if (model.SelfCare05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SelfCare05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{SelfCare05LevelChecked}", "N");
                    }
                    // The WorkMotor .05 mark is written only if the WorkMotor token survived the
                    // earlier Motor and Work steps.
                    if (model.WorkMotor05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "Y");
                    }
                    else
                    {
                        bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "N");
                    }
                }
                else
                {
                    bodyString = bodyString.Replace("{CommunityUseDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{SelfCareDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{WorkMotorDifferenceFromMean}", "");
                    bodyString = bodyString.Replace("{CommunityUseCriticalValue}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLivingCriticalValue}", "");
                    bodyString = bodyString.Replace("{HealthAndSafetyCriticalValue}", "");
                    bodyString = bodyString.Replace("{SelfCareCriticalValue}", "");
                    bodyString = bodyString.Replace("{WorkMotorCriticalValue}", "");
                    bodyString = bodyString.Replace("{CommunityUse05LevelChecked}", "");
                    bodyString = bodyString.Replace("{HomeSchoolLiving05LevelChecked}", "");
                    bodyString = bodyString.Replace("{HealthAndSafety05LevelChecked}", "");
                    bodyString = bodyString.Replace("{SelfCare05LevelChecked}", "");
                    bodyString = bodyString.Replace("{WorkMotor05LevelChecked}", "");
                }

                //Assign Base Rates
                if (conceptual)
                {
                    // Base rates are inserted only for rows whose .05 level was reached. For other
                    // rows this step leaves the base-rate tokens alone, so they keep a blank
                    // written earlier, or stay unreplaced if none was.
                    if (model.Communication05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{CommunicationBaseRate15percentChecked}", model.Communication15BaseRate.ToString());
                        bodyString = bodyString.Replace("{CommunicationBaseRate5percentChecked}", model.Communication5BaseRate.ToString());
                    }

                    if (model.FunctionalAcademics05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate15percentChecked}", model.FunctionalAcademics15BaseRate.ToString());
                        bodyString = bodyString.Replace("{FunctionalAcademicsBaseRate5percentChecked}", model.FunctionalAcademics5BaseRate.ToString());
                    }

                    if (model.SelfDirection05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SelfDirectionBaseRate15percentChecked}", model.SelfDirection15BaseRate.ToString());
                        bodyString = bodyString.Replace("{SelfDirectionBaseRate5percentChecked}", model.SelfDirection5BaseRate.ToString());
                    }
                }

                // Leisure and Social base rates follow the same .05 rule under the social flag.
                if (social)
                {
                    if (model.Leisure05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{LeisureBaseRate15percentChecked}", model.Leisure15BaseRate.ToString());
                        bodyString = bodyString.Replace("{LeisureBaseRate5percentChecked}", model.Leisure5BaseRate.ToString());
                    }

                    if (model.Social05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SocialBaseRate15percentChecked}", model.Social15BaseRate.ToString());
                        bodyString = bodyString.Replace("{SocialBaseRate5percentChecked}", model.Social5BaseRate.ToString());
                    }
                }

                // Practical base rates follow the same rule for all five practical rows, WorkMotor
                // included.
                if (practical)
                {
                    if (model.CommunityUse05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{CommunityUseBaseRate15percentChecked}", model.CommunityUse15BaseRate.ToString());
                        bodyString = bodyString.Replace("{CommunityUseBaseRate5percentChecked}", model.CommunityUse5BaseRate.ToString());
                    }

                    if (model.HomeSchoolLiving05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate15percentChecked}", model.HomeSchoolLiving15BaseRate.ToString());
                        bodyString = bodyString.Replace("{HomeSchoolLivingBaseRate5percentChecked}", model.HomeSchoolLiving5BaseRate.ToString());
                    }

                    if (model.HealthAndSafety05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{HealthAndSafetyBaseRate15percentChecked}", model.HealthAndSafety15BaseRate.ToString());
                        bodyString = bodyString.Replace("{HealthAndSafetyBaseRate5percentChecked}", model.HealthAndSafety5BaseRate.ToString());
                    }

                    if (model.SelfCare05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{SelfCareBaseRate15percentChecked}", model.SelfCare15BaseRate.ToString());
                        bodyString = bodyString.Replace("{SelfCareBaseRate5percentChecked}", model.SelfCare5BaseRate.ToString());
                    }

                    if (model.WorkMotor05Level == "checked=\"checked\"")
                    {
                        bodyString = bodyString.Replace("{WorkMotorBaseRate15percentChecked}", model.WorkMotor15BaseRate.ToString());
                        bodyString = bodyString.Replace("{WorkMotorBaseRate5percentChecked}", model.WorkMotor5BaseRate.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is passed to
                // ExceptionHelper.LogAndThrowException.
                ExceptionHelper.LogAndThrowException(ex);
            }
            // The returned string carries every replacement made above; tokens that no branch
            // handled are returned unchanged.
            return bodyString;
        }
    }
}
