/*
 * Builds narrative summary text for an interpretive report from a score form, and decides whether
 * adaptive-behavior scale differences from a mean reach a critical value. The two summary builders
 * write their text into the InterpretiveReportModel. They pick interpretive-text keys from fixed
 * standard-score bands and then fill name and pronoun placeholders. The strength-and-weakness
 * helpers all work the same way: getComparisonType turns the comparison group into a lookup key,
 * getStrengthAndWeakness supplies a critical value, and isGAC_SW_0 or isGAC_SW compares the
 * absolute difference against it. The all_* methods count how many scales fall below their
 * critical value. Every method passes caught exceptions to ExceptionHelper.LogAndThrowException.
 */
using System;
using Dravitec.Helpers;
using Dravitec.Models;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Writes model.SummaryOfResults as four concatenated sections in a fixed order: GAC,
        /// Conceptual, Social, then Practical. Each section is either one banded text, the matching
        /// "_unscorable" text, or empty. It is empty when the score is judged scorable but
        /// GAC/Conceptual/Social/Practical standard score has no value, because every band test
        /// also requires HasValue.
        /// </summary>
        public void getSummaryResults(string form, ReportModel scoreForm, InterpretiveReportModel model)
        {
            try
            {
                // Cleared first so that a failure part-way through leaves an empty summary rather
                // than text from an earlier call.
                model.SummaryOfResults = "";
                string SummaryGAC_String = "";
                string SummaryCon_String = "";
                string SummarySoc_String = "";
                string SummaryPr_String = "";

                // set gac summary strings
                if (ableToScoreGAC(scoreForm, model.ClientAgeYears)) {
                    // The seven bands are ≤70, 71–79, 80–89, 90–109, 110–119, 120–129 and ≥130.
                    // They are contiguous for whole-number scores, so exactly one key is chosen
                    // when a value exists. For example, a score of 84 selects "GAC_BA" and 130
                    // selects "GAC_VH". Comparisons on a null int? are false, so a missing score
                    // matches no band.
                    if (scoreForm.GACStandardScore <= 70 && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_EL");
                    }
                    else if (scoreForm.GACStandardScore >= 71 && scoreForm.GACStandardScore <= 79 && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_LO");
                    }
                    else if (scoreForm.GACStandardScore >= 80 && scoreForm.GACStandardScore <= 89 && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_BA");
                    }
                    else if (scoreForm.GACStandardScore >= 90 && scoreForm.GACStandardScore <= 109 && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_AV");
                    }
                    else if (scoreForm.GACStandardScore >= 110 && scoreForm.GACStandardScore <= 119  && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_AA");
                    }
                    else if (scoreForm.GACStandardScore >= 120 && scoreForm.GACStandardScore <= 129 && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_HI"); 
                    }
                    else if (scoreForm.GACStandardScore >= 130 && scoreForm.GACStandardScore.HasValue)
                    {
                        SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "GAC_VH");
                    }
                }
                else
                {
                    // ableToScoreGAC decides from both the score form and the client's age in
                    // years; when it returns false, the unscorable text replaces the banded text.
                    SummaryGAC_String = SummaryGAC_String + getInterpretiveText(form, "SummaryGAC_unscorable");
                }

                // Placeholders are filled per section before concatenation, so each text only
                // needs to contain the tokens it uses; tokens not listed here stay in the output
                // unchanged.
                SummaryGAC_String = SummaryGAC_String.Replace("{fname}", model.FirstName);
                // Any Gender value other than exactly "Male", including null or different casing,
                // yields the "her" form.
                SummaryGAC_String = SummaryGAC_String.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                // "{HisorHer}" is replaced with the all-capital words "HIS" or "HER", not with a
                // capitalized first letter.
                SummaryGAC_String = SummaryGAC_String.Replace("{HisorHer}", model.Gender == "Male" ? "his".ToUpper() : "her".ToUpper());

                // set summary conceptual strings
                if (ableToScoreConceptual(scoreForm, model.ClientAgeYears))
                {
                    // Same seven bands and the same HasValue guard as the GAC section, applied to
                    // ConceptualStandardScore with "Con_" keys; for example, 112 selects "Con_AA".
                    if (scoreForm.ConceptualStandardScore <= 70 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_EL");
                    }
                    else if (scoreForm.ConceptualStandardScore >= 71 && scoreForm.ConceptualStandardScore <= 79 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_LO");
                    }
                    else if (scoreForm.ConceptualStandardScore >= 80 && scoreForm.ConceptualStandardScore <= 89 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_BA");
                    }
                    else if (scoreForm.ConceptualStandardScore >= 90 && scoreForm.ConceptualStandardScore <= 109 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_AV");
                    }
                    else if (scoreForm.ConceptualStandardScore >= 110 && scoreForm.ConceptualStandardScore <= 119 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_AA");
                    }
                    else if (scoreForm.ConceptualStandardScore >= 120 && scoreForm.ConceptualStandardScore <= 129 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_HI");
                    }
                    else if (scoreForm.ConceptualStandardScore >= 130 && scoreForm.ConceptualStandardScore.HasValue)
                    {
                        SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "Con_VH");
                    }
                }
                else
                {
                    // Unlike the GAC and Practical checks, the scorability checks here and for
                    // Practical also take the client's age; the Social check below takes only the
                    // score form.
                    SummaryCon_String = SummaryCon_String + getInterpretiveText(form, "SummaryCon_unscorable");
                }

                // The same three placeholders are substituted here as in the GAC section.
                SummaryCon_String = SummaryCon_String.Replace("{fname}", model.FirstName);
                SummaryCon_String = SummaryCon_String.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                SummaryCon_String = SummaryCon_String.Replace("{HisorHer}", model.Gender == "Male" ? "his".ToUpper() : "her".ToUpper());

                // set summary social strings
                if (ableToScoreSocial(scoreForm))
                {
                    // Social banding uses "So_" keys with the same ranges; for example, a score of
                    // 70 falls in the ≤70 band and selects "So_EL".
                    if (scoreForm.SocialStandardScore <= 70 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_EL");
                    }
                    else if (scoreForm.SocialStandardScore >= 71 && scoreForm.SocialStandardScore <= 79 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_LO");
                    }
                    else if (scoreForm.SocialStandardScore >= 80 && scoreForm.SocialStandardScore <= 89 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_BA");
                    }
                    else if (scoreForm.SocialStandardScore >= 90 && scoreForm.SocialStandardScore <= 109 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_AV");
                    }
                    else if (scoreForm.SocialStandardScore >= 110 && scoreForm.SocialStandardScore <= 119 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_AA");
                    }
                    else if (scoreForm.SocialStandardScore >= 120 && scoreForm.SocialStandardScore <= 129 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_HI");
                    }
                    else if (scoreForm.SocialStandardScore >= 130 && scoreForm.SocialStandardScore.HasValue)
                    {
                        SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "So_VH");
                    }
                }
                else
                {
                    SummarySoc_String = SummarySoc_String + getInterpretiveText(form, "SummarySoc_unscorable");
                }

                SummarySoc_String = SummarySoc_String.Replace("{fname}", model.FirstName);
                SummarySoc_String = SummarySoc_String.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                SummarySoc_String = SummarySoc_String.Replace("{HisorHer}", model.Gender == "Male" ? "his".ToUpper() : "her".ToUpper());

                // set summary practical strings
                if (ableToScorePractical(scoreForm, model.ClientAgeYears))
                {
                    // Practical banding uses "Pr_" keys with the same ranges; for example, 95
                    // selects "Pr_AV".
                    if (scoreForm.PracticalStandardScore <= 70 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_EL");
                    }
                    else if (scoreForm.PracticalStandardScore >= 71 && scoreForm.PracticalStandardScore <= 79 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_LO");
                    }
                    else if (scoreForm.PracticalStandardScore >= 80 && scoreForm.PracticalStandardScore <= 89 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_BA");
                    }
                    else if (scoreForm.PracticalStandardScore >= 90 && scoreForm.PracticalStandardScore <= 109 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_AV");
                    }
                    else if (scoreForm.PracticalStandardScore >= 110 && scoreForm.PracticalStandardScore <= 119 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_AA");
                    }
                    else if (scoreForm.PracticalStandardScore >= 120 && scoreForm.PracticalStandardScore <= 129 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_HI");
                    }
                    else if (scoreForm.PracticalStandardScore >= 130 && scoreForm.PracticalStandardScore.HasValue)
                    {
                        SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "Pr_VH");
                    }
                }
                else
                {
                    SummaryPr_String = SummaryPr_String + getInterpretiveText(form, "SummaryPr_unscorable");
                }

                SummaryPr_String = SummaryPr_String.Replace("{fname}", model.FirstName);
                SummaryPr_String = SummaryPr_String.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                SummaryPr_String = SummaryPr_String.Replace("{HisorHer}", model.Gender == "Male" ? "his".ToUpper() : "her".ToUpper());

                // No separator is inserted between sections, so any spacing between them has to
                // come from the interpretive texts themselves.
                model.SummaryOfResults = SummaryGAC_String + SummaryCon_String + SummarySoc_String + SummaryPr_String;
            }
            catch(Exception e)
            {
                // If LogAndThrowException returns instead of throwing, SummaryOfResults keeps
                // whatever was assigned before the failure, which is the empty string unless the
                // final concatenation succeeded.
                ExceptionHelper.LogAndThrowException(e);
            }
        }

        /// <summary>
        /// Writes a single paragraph comparing the full-scale IQ with the GAC standard score,
        /// chosen from a 4×4 grid of "GAC_FSIQ_matrix_n" texts. When no qualifying IQ test is named
        /// or the IQ cannot be used, it writes a fallback text instead.
        /// </summary>
        public void getSummaryIntelligenceResults (string form, ReportModel scoreForm, InterpretiveReportModel model)
        {
            try
            {
                // The flag is set to true on every call, whichever text ends up being written.
                model.IsAnySummaryOfIntelligenceAssessmentResults = true;
                model.SummaryOfIntelligenceAssessmentResults = "";
                // Stays 0 when the IQ test name does not match, so the "{IQTest}" substitution
                // below only ever runs with a parsed value.
                int IQTest = 0;

                // Only the three exact test names qualify. A null FSIQ still passes the != ""
                // check, and Convert.ToInt32 on a null string returns 0. That case then goes to
                // the "No_IQSummaryResults" branch through the IQTest > 0 test.
                if ((model.AdditionalSummary == "WPPSI-IV" || model.AdditionalSummary == "WISC-V" || model.AdditionalSummary == "WAIS-IV") && model.FSIQ != "")
                {
                    // A non-numeric FSIQ such as "N/A" makes Convert.ToInt32 throw
                    // FormatException, which is handled by the catch block below.
                    IQTest = Convert.ToInt32(model.FSIQ);

                    // Both conditions must hold: the GAC must be scorable for this age and the IQ
                    // must be positive. Otherwise the generic no-results text is used even when an
                    // IQ value exists.
                    if (ableToScoreGAC(scoreForm, model.ClientAgeYears) && IQTest > 0)
                    {
                        // The IQ bands are ≤69, 70–79, 80–89 and ≥90. The GAC bands are ≤70,
                        // 71–79, 80–89 and ≥90. The key number is (IQ band − 1) × 4 + GAC band.
                        // For example, FSIQ "85" with GAC 72 is IQ band 3 and GAC band 2, giving
                        // matrix_10.
                        if (IQTest <= 69)
                        {
                            // These are separate ifs rather than else-ifs, but the GAC ranges do
                            // not overlap, so at most one text is appended; a null GAC score
                            // appends nothing.
                            if (scoreForm.GACStandardScore <= 70 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_1");
                            }
                            if (scoreForm.GACStandardScore >= 71 && scoreForm.GACStandardScore <= 79 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_2");
                            }
                            if (scoreForm.GACStandardScore >= 80 && scoreForm.GACStandardScore <= 89 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_3");
                            }
                            if (scoreForm.GACStandardScore >= 90 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_4");
                            }
                        }
                        else if (IQTest >= 70 && IQTest <= 79)
                        {
                            if (scoreForm.GACStandardScore <= 70 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_5");
                            }
                            if (scoreForm.GACStandardScore >= 71 && scoreForm.GACStandardScore <= 79 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_6");
                            }
                            if (scoreForm.GACStandardScore >= 80 && scoreForm.GACStandardScore <= 89 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_7");
                            }
                            if (scoreForm.GACStandardScore >= 90 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_8");
                            }
                        }
                        else if (IQTest >= 80 && IQTest <= 89)
                        {
                            if (scoreForm.GACStandardScore <= 70 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_9");
                            }
                            if (scoreForm.GACStandardScore >= 71 && scoreForm.GACStandardScore <= 79 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_10");
                            }
                            if (scoreForm.GACStandardScore >= 80 && scoreForm.GACStandardScore <= 89 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_11");
                            }
                            if (scoreForm.GACStandardScore >= 90 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_12");
                            }
                        }
                        else if (IQTest >= 90)
                        {
                            if (scoreForm.GACStandardScore <= 70 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_13");
                            }
                            if (scoreForm.GACStandardScore >= 71 && scoreForm.GACStandardScore <= 79 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_14");
                            }
                            if (scoreForm.GACStandardScore >= 80 && scoreForm.GACStandardScore <= 89 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_15");
                            }
                            if (scoreForm.GACStandardScore >= 90 && scoreForm.GACStandardScore.HasValue)
                            {
                                model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "GAC_FSIQ_matrix_16");
                            }
                        }

                        // Placeholder substitution runs on the whole accumulated string, after the
                        // matrix text has been chosen.
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{fname}", model.FirstName);
                        // Only the matrix texts receive the parsed IQ value; the two fallback
                        // branches do not substitute "{IQTest}".
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{IQTest}", IQTest.ToString());
                        // Besides "{hisorher}", this branch fills "{heorshe}", "{capHeorShe}" and
                        // "{capHisorHer}". The fallback branches below fill only "{fname}" and
                        // "{hisorher}".
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{heorshe}", model.Gender == "Male" ? "he" : "she");
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{capHeorShe}", model.Gender == "Male" ? "He" : "She");
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{capHisorHer}", model.Gender == "Male" ? "His" : "Her");
                    }
                    else
                    {
                        // Reached when the GAC is not scorable for this age, or when FSIQ parsed
                        // to 0 or a negative number, including the null-FSIQ case.
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "No_IQSummaryResults");

                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{fname}", model.FirstName);
                        model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                    }
                }
                else
                {
                    // Reached when AdditionalSummary names none of the three tests, or when FSIQ
                    // is the empty string.
                    model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults + getInterpretiveText(form, "Has_IQ_none");

                    model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{fname}", model.FirstName);
                    model.SummaryOfIntelligenceAssessmentResults = model.SummaryOfIntelligenceAssessmentResults.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
        }

        /// <summary>
        /// Turns a percentile-rank string into a phrase. "&lt;0.1" and "&gt;90" get fixed wording;
        /// any other value is embedded with a percent sign. For example, "45" gives "as high as or
        /// higher than 45%".
        /// </summary>
        public string getPercentText(string percentileRank)
        {
            string result = percentileRank;
            try {
                // The special cases are plain ordinal string comparisons, so variants such as "<
                // 0.1" or ">90.0" fall through to the general phrase.
                if(percentileRank == "<0.1")
                {
                    result = "and within the lowest 0.1% of scores";
                }
                else if(percentileRank == ">90")
                {
                    result = "and higher than the scores of over 90%";
                } else
                {
                    // A null rank concatenates as empty text, giving "as high as or higher than
                    // %".
                    result = "as high as or higher than " + percentileRank + "%";
                }
            } catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }

            return result;
        }

        /// <summary>
        /// Maps a comparison group label to a lookup key for getStrengthAndWeakness. It yields
        /// "GAC" or "Domain", with a "-w" suffix for the two adult forms when the work score is
        /// usable. Any other comparison group label yields "".
        /// </summary>
        public string getComparisonType(string form, string comparisonGroup, int? workRawScore, int? workSkippedScore)
        {
            string comparisonUsed = "";

            try {

                if (form == "Adult-Self" || form == "Adult-Other")
                {
                    // All three conditions must hold: the raw score must have a value, the raw
                    // score must not be -1, and fewer than 3 items may be skipped. A null skipped
                    // count makes the lifted < comparison false, so it falls to the plain keys.
                    // For example, raw 40 with 2 skipped gives "GAC-w", while 3 skipped gives
                    // "GAC".
                    if (workRawScore.HasValue && workRawScore != -1 && workSkippedScore <3)
                    {
                        if(comparisonGroup == "GAC Mean")
                        {
                            comparisonUsed = "GAC-w";
                        } else if (comparisonGroup == "Domain Means")
                        {
                            comparisonUsed = "Domain-w";
                        }
                    } else {
                        if (comparisonGroup == "GAC Mean")
                        {
                            comparisonUsed = "GAC";
                        }
                        else if (comparisonGroup == "Domain Means")
                        {
                            comparisonUsed = "Domain";
                        }
                    }
                } else
                {
                    // Non-adult forms never get the "-w" suffix, whatever work scores are
                    // supplied.
                    if (comparisonGroup == "GAC Mean")
                    {
                        comparisonUsed = "GAC";
                    }
                    else if (comparisonGroup == "Domain Means")
                    {
                        comparisonUsed = "Domain";
                    }
                }

            } catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }

            // Returns "" both for an unrecognized comparison group and when an exception is logged
            // without being rethrown.
            return comparisonUsed;
        }
        
        /// <summary>
        /// Returns true only when the absolute difference from the mean is strictly below the
        /// critical value, meaning the difference is not significant. For example, a difference of
        /// -2.5 against a critical value of 3.1 gives a gap of -0.6, so the result is true. A
        /// difference exactly equal to the critical value returns false.
        /// </summary>
        public bool isGAC_SW_0(string form, string ageGroup, double? difference, string scale, string comparisonUsed)
        {
            try
            {
                // The critical value depends on form, age group, scale code and the key from
                // getComparisonType, so all five arguments must match the lookup's expectations.
                StrengthAndWeakness work = getStrengthAndWeakness(form, ageGroup, scale, comparisonUsed);
                // A null difference makes .Value throw InvalidOperationException, which is passed
                // to the catch block; callers in all_GAC_SW_0 check HasValue first.
                double fDifference = difference.Value;
                double criticalValue = Convert.ToDouble(work.CriticalValue);

                // The sign of the difference is dropped here, so the same threshold applies to
                // scores above and below the mean.
                double gap = Math.Abs(fDifference) - criticalValue;

                if (gap < 0.0)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
            // Reached both when the gap is zero or positive and when an exception was logged
            // without being rethrown, so false does not by itself mean the difference is
            // significant.
            return false;
        }

        /// <summary>
        /// True when every Conceptual-domain scale checked (COM, FA, SD) has a difference below its
        /// critical value.
        /// </summary>
        public bool all_Dom_Con_0(string form, int ageInYears, string ageGroup, ReportModel scoreForm)
        {
            try
            {
                int count = 0;
                // Counts the scales that must all pass. It starts at 3 for COM, FA and SD and
                // drops to 2 when FA is skipped.
                int checkType = 3;
                // The Motor raw score and skipped count decide whether the adult comparison key
                // gets the "-w" suffix; the same pattern is used in all the all_* methods.
                string comparisonUsed = getComparisonType(form, scoreForm.ComparisonGroup, scoreForm.MotorRawScore, scoreForm.MotorNumberOfSkippedItems);

                // Check COM
                if (isGAC_SW_0(form, ageGroup, scoreForm.CommunicationDifferenceFromMean, "COM", comparisonUsed))
                {
                    count++;
                }

                // Check FA
                if (form == "Parent/Primary Caregiver" && ageInYears == 0)
                {
                    // For a Parent/Primary Caregiver form with age 0, FA is not evaluated, so only
                    // COM and SD must pass: count 2 equals checkType 2.
                    checkType = 2;
                }
                else
                {
                    if (isGAC_SW_0(form, ageGroup, scoreForm.FunctionalAcademicsDifferenceFromMean, "FA", comparisonUsed)) 
                    {
                        count++;
                    }
                }

                // Check SD
                if (isGAC_SW_0(form, ageGroup, scoreForm.SelfDirectionDifferenceFromMean, "SD", comparisonUsed))
                {
                    count++;
                }

                // Exact equality with checkType means a single significant scale makes the result
                // false; for example, COM and SD passing with FA failing gives 2 ≠ 3.
                if (count == checkType)
                {
                    return true;
                }

            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
            return false;
        }

        /// <summary>
        /// True only when both the LS and Soc differences are below their critical values; the
        /// required count is fixed at 2.
        /// </summary>
        public bool all_Dom_So_0(string form, string ageGroup, ReportModel scoreForm)
        {
            try
            {
                int count = 0;
                // The comparison key is derived from the Motor scores, the same way as for the
                // other domains.
                string comparisonUsed = getComparisonType(form, scoreForm.ComparisonGroup, scoreForm.MotorRawScore, scoreForm.MotorNumberOfSkippedItems);

                // Check LS
                if (isGAC_SW_0(form, ageGroup, scoreForm.LeisureDifferenceFromMean, "LS", comparisonUsed))
                {
                    count++;
                }

                // Check Soc
                if (isGAC_SW_0(form, ageGroup, scoreForm.SocialDifferenceFromMean, "Soc", comparisonUsed))
                {
                    count++;
                }

                // If isGAC_SW_0 hits a null difference it returns false, so that scale is not
                // counted and the result is false.
                if (count == 2)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
            return false;
        }

        /// <summary>
        /// Checks the Practical-domain scales (HS, SC, HLSL, CU, Wk). The number required grows
        /// with each scale that applies to this form, age and motor scorability. The result is true
        /// only if every applicable scale has a difference below its critical value.
        /// </summary>
        public bool all_Dom_Pr_0(string form, int ageInYears, string ageGroup, ReportModel scoreForm)
        {
            try
            {
                int count = 0;
                // HS and SC are always evaluated, so the count required starts at 2.
                int checkType = 2;
                string comparisonUsed = getComparisonType(form, scoreForm.ComparisonGroup, scoreForm.MotorRawScore, scoreForm.MotorNumberOfSkippedItems);

                // Check HS
                if (isGAC_SW_0(form, ageGroup, scoreForm.HealthAndSafetyDifferenceFromMean, "HS", comparisonUsed))
                {
                    count++;
                }

                // Check SC
                if (isGAC_SW_0(form, ageGroup, scoreForm.SelfCareDifferenceFromMean, "SC", comparisonUsed))
                {
                    count++;
                }

                // Check HLSL
                if (form == "Parent/Primary Caregiver" && ageInYears == 0)
                {
                    // Leaves the count required at 2, so only HS and SC count for a Parent/Primary
                    // Caregiver form at age 0.
                    checkType = 2;
                }
                else
                {
                    // The increment happens before the check, so HLSL must pass whenever it
                    // applies.
                    checkType++;
                    if (isGAC_SW_0(form, ageGroup, scoreForm.HomeSchoolLivingDifferenceFromMean, "HLSL", comparisonUsed)) 
                    {
                        count++;
                    }
                }



                // CU is excluded for the Teacher/Daycare Provider form and for the Parent/Primary
                // Caregiver form at age 0. For example, a Teacher/Daycare Provider form requires 3
                // passes: HS, SC and HLSL.
                if (form != "Teacher/Daycare Provider")
                {
                    if (!(form == "Parent/Primary Caregiver" && ageInYears == 0))
                    {
                        checkType++;
                        // Check CU if not 1 year old
                        if (isGAC_SW_0(form, ageGroup, scoreForm.CommunityUseDifferenceFromMean, "CU", comparisonUsed))
                        {
                            count++;
                        }
                    }
                }

                // Check Wk if not 12 or 13 year old
                if (form == "Adult-Self" || form == "Adult-Other")
                {
                    // Wk is added only for the two adult forms with a scorable Motor result. An
                    // Adult-Self form with Motor scorable requires 5 passes: HS, SC, HLSL, CU and
                    // Wk.
                    if (scoreForm.MotorScorable)
                    {
                        checkType++;
                        if (isGAC_SW_0(form, ageGroup, scoreForm.WorkMotorDifferenceFromMean, "Wk", comparisonUsed))
                        {
                            count++;
                        }
                    }
                }

                // The number of scales that passed is compared with the number that applied to
                // this form and age.
                if (count == checkType)
                {
                    return true;
                }

            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
            return false;
        }

        /// <summary>
        /// True when every one of the ten scale differences that applies has a value and falls
        /// below its critical value. The number required is 10 minus the rows removed for the form.
        /// </summary>
        public bool all_GAC_SW_0 (string form, string ageGroup, ReportModel scoreForm, int ageInYears)
        {
            try
            {
                int count = 0;
                int rowToRemove = 0;
                int checkType = 0;

                // Only the Parent/Primary Caregiver form at age 0 removes 3 rows, so 7 scales are
                // required; at any other age all 10 are required.
                if (form == "Parent/Primary Caregiver")
                {
                    if (ageInYears == 0)
                    {
                        // Three rows are removed here, in line with the FA, HLSL and CU checks
                        // that all_Dom_Con_0 and all_Dom_Pr_0 skip for this form at age 0.
                        rowToRemove = 3;
                    }
                    else
                    {
                        rowToRemove = 0;
                    }
                }
                else if (form == "Teacher/Daycare Provider" || form == "Parent" || form == "Teacher")
                {
                    // These forms remove one row, so 9 scales are required.
                    rowToRemove = 1;
                }
                else if (form == "Adult-Self" || form == "Adult-Other")
                {
                    // Adult forms require 10 scales when Motor is scorable and 9 when it is not.
                    // Any form not matched above keeps 10.
                    if (!scoreForm.MotorScorable)
                    {
                        rowToRemove = 1;
                    }
                }

                // A scale whose difference has no value is never counted. With exact equality
                // below, the result is true only if the present values number at least checkType
                // and exactly checkType of them pass.
                checkType = 10 - rowToRemove;
                // The comparison key is built once and reused for all ten lookups.
                string comparisonUsed = getComparisonType(form, scoreForm.ComparisonGroup, scoreForm.MotorRawScore, scoreForm.MotorNumberOfSkippedItems);

                // Check COM
                {
                    // HasValue is tested before isGAC_SW_0, so a missing difference skips the
                    // scale instead of raising InvalidOperationException inside it.
                    if (scoreForm.CommunicationDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.CommunicationDifferenceFromMean, "COM", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check CU
                {
                    if (scoreForm.CommunityUseDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.CommunityUseDifferenceFromMean, "CU", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check FA
                {
                    if (scoreForm.FunctionalAcademicsDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.FunctionalAcademicsDifferenceFromMean, "FA", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check HLSL
                {
                    if (scoreForm.HomeSchoolLivingDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.HomeSchoolLivingDifferenceFromMean, "HLSL", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check HS
                {
                    if (scoreForm.HealthAndSafetyDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.HealthAndSafetyDifferenceFromMean, "HS", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check LS
                {
                    if (scoreForm.LeisureDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.LeisureDifferenceFromMean, "LS", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check SC
                {
                    if (scoreForm.SelfCareDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.SelfCareDifferenceFromMean, "SC", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check SD
                {
                    if (scoreForm.SelfDirectionDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.SelfDirectionDifferenceFromMean, "SD", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check Soc
                {
                    if (scoreForm.SocialDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.SocialDifferenceFromMean, "Soc", comparisonUsed))
                    {
                        count++;
                    }
                }

                // Check Wk
                {
                    // The scale code passed to the critical-value lookup for this check is "WkMo".
                    if (scoreForm.WorkMotorDifferenceFromMean.HasValue && isGAC_SW_0(form, ageGroup, scoreForm.WorkMotorDifferenceFromMean, "WkMo", comparisonUsed))
                    {
                        count++;
                    }
                }

                // For example, an Adult-Other form with Motor not scorable needs exactly 9. Nine
                // passing scales give true; ten passing scales also fail the equality and give
                // false.
                if (count == checkType)
                {
                    return true;
                }
                
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
            return false;
        }

        /// <summary>
        /// Classifies a significant difference: 1 when above the mean, 2 when below it, and 0 when
        /// the absolute difference is under the critical value. It uses the same gap calculation as
        /// isGAC_SW_0, so its non-zero cases are exactly where isGAC_SW_0 returns false.
        /// </summary>
        public int isGAC_SW(string form, string ageGroup, double? difference, string scale, string comparisonUsed)
        {
            try
            {
                // The critical value comes from the same lookup and keys as isGAC_SW_0, so both
                // methods agree on the threshold for a given scale.
                StrengthAndWeakness work = getStrengthAndWeakness(form, ageGroup, scale, comparisonUsed);
                double fDifference = difference.Value;
                double criticalValue = Convert.ToDouble(work.CriticalValue);

                double gap = Math.Abs(fDifference) - criticalValue;

                // A gap of exactly zero counts as significant here. For example, a difference of
                // 3.1 against a critical value of 3.1 returns 1.
                if(gap >= 0.0)
                {
                    if(fDifference > 0.0)
                    {
                        return 1;
                    }
                    else if(fDifference < 0.0)
                    {
                        return 2;
                    }
                    else {
                        // A zero difference can only reach this point when the critical value is
                        // zero or negative.
                        return 3;
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
            // Also returned after a logged exception that was not rethrown, such as a null
            // difference, so 0 can mean either no significant difference or a failed lookup.
            return 0;
        }
    }
}
