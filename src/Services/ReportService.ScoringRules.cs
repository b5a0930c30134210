/*
 * Classifies per-scale score differences, reads base-rate and significance flags, maps scores to
 * descriptive level labels, and decides whether a report has enough usable scales to score a
 * composite or a domain. A scale counts as usable when its raw score is present and its
 * skipped-item count is non-null and below 3. The significance helpers share two conventions: a
 * flag counts as set only when its string equals the literal checked="checked", and an isGAC_SW
 * result of 1 or 2 marks a hit. Every method wraps its body in try/catch and passes any exception
 * to ExceptionHelper.LogAndThrowException, followed by a fallback return.
 */
using Dravitec.Models;
using System;
using Dravitec.Helpers;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        #region [GAC Evalutation]
        /// <summary>
        /// Returns true as soon as any of the ten scales gives isGAC_SW a result of 1 or 2, and
        /// false only after all ten give something else. The checks run in the order written and
        /// stop at the first hit, so scales after it are never evaluated for that call.
        /// </summary>
        public bool anyGAC_SW(string form, string ageGroup, ReportModel adminForm)
        {
            try
            {
                // The comparison type is computed once and shared by all ten scale checks below,
                // so every scale is judged against the same comparison basis.
                string comType = getComparisonType(form, adminForm.ComparisonGroup, adminForm.MotorRawScore, adminForm.MotorNumberOfSkippedItems);
                int comSig = isGAC_SW(form, ageGroup, adminForm.CommunicationDifferenceFromMean, "COM", comType);
                // Both 1 and 2 count as a hit here, whereas the is_GAC_* methods below tell them
                // apart, with 1 feeding the S variants and 2 the W variants.
                if (comSig == 1 || comSig == 2) return true;

                int cuSig = isGAC_SW(form, ageGroup, adminForm.CommunityUseDifferenceFromMean, "CU", comType);
                if (cuSig == 1 || cuSig == 2) return true;

                int faSig = isGAC_SW(form, ageGroup, adminForm.FunctionalAcademicsDifferenceFromMean, "FA", comType);
                if (faSig == 1 || faSig == 2) return true;

                int hlsSig = isGAC_SW(form, ageGroup, adminForm.HomeSchoolLivingDifferenceFromMean, "HLSL", comType);
                if (hlsSig == 1 || hlsSig == 2) return true;

                int hsSig = isGAC_SW(form, ageGroup, adminForm.HealthAndSafetyDifferenceFromMean, "HS", comType);
                if (hsSig == 1 || hsSig == 2) return true;

                int leisureSig = isGAC_SW(form, ageGroup, adminForm.LeisureDifferenceFromMean, "LS", comType);
                if (leisureSig == 1 || leisureSig == 2) return true;

                int selfCareSig = isGAC_SW(form, ageGroup, adminForm.SelfCareDifferenceFromMean, "SC", comType);
                if (selfCareSig == 1 || selfCareSig == 2) return true;

                int selfDrirectSig = isGAC_SW(form, ageGroup, adminForm.SelfDirectionDifferenceFromMean, "SD", comType);
                if (selfDrirectSig == 1 || selfDrirectSig == 2) return true;

                int socialSig = isGAC_SW(form, ageGroup, adminForm.SocialDifferenceFromMean, "Soc", comType);
                if (socialSig == 1 || socialSig == 2) return true;

                int workMotorSig = isGAC_SW(form, ageGroup, adminForm.WorkMotorDifferenceFromMean, "WkMo", comType);
                if (workMotorSig == 1 || workMotorSig == 2) return true;

            }
            catch (Exception ex)
            {
                // The fallback return after the catch is reached only if the helper returns rather
                // than throws.
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Reached only when none of the ten scales returned 1 or 2.
            return false;
        }
        /// <summary>
        /// True only when isGAC_SW returns 1 and neither base-rate flag is set. Example: diff 1
        /// with both flags empty gives true, and diff 1 with baseRate5 set gives false. Any other
        /// diff value gives false regardless of the flags.
        /// </summary>
        public bool is_GAC_S_hiBR(string form, string ageGroup, double? diffMean, string baseRate15, string baseRate5, string scale, string comparisonUsed)
        {
            bool retVal = false;
            try
            {
                int diff = isGAC_SW(form, ageGroup, diffMean, scale, comparisonUsed);
                if (diff == 1)
                {
                    // Any value other than the exact literal, including null or an empty string,
                    // counts as unchecked, so both flags must be unset for this branch.
                    if ((baseRate15 != "checked=\"checked\"") && (baseRate5 != "checked=\"checked\""))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Counterpart of is_GAC_S_hiBR. It is true when isGAC_SW returns 1 and at least one of the
        /// two base-rate flags is set. For a diff of 1, exactly one of the two methods returns
        /// true.
        /// </summary>
        public bool is_GAC_S_loBR(string form, string ageGroup, double? diffMean, string baseRate15, string baseRate5, string scale, string comparisonUsed)
        {
            bool retVal = false;
            try
            {
                int diff = isGAC_SW(form, ageGroup, diffMean, scale, comparisonUsed);
                if (diff == 1)
                {
                    // Either flag alone is enough. Setting both gives the same result as setting
                    // one.
                    if ((baseRate15 == "checked=\"checked\"") || (baseRate5 == "checked=\"checked\""))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Same test as is_GAC_S_hiBR, but it matches an isGAC_SW result of 2 instead of 1.
        /// </summary>
        public bool is_GAC_W_hiBR(string form, string ageGroup, double? diffMean, string baseRate15, string baseRate5, string scale, string comparisonUsed)
        {
            bool retVal = false;
            try
            {
                int diff = isGAC_SW(form, ageGroup, diffMean, scale, comparisonUsed);
                if (diff == 2)
                {
                    if ((baseRate15 != "checked=\"checked\"") && (baseRate5 != "checked=\"checked\""))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Same test as is_GAC_S_loBR, but it matches an isGAC_SW result of 2 instead of 1.
        /// Together the four is_GAC_* methods split results 1 and 2 by whether a base-rate flag is
        /// set.
        /// </summary>
        public bool is_GAC_W_loBR(string form, string ageGroup, double? diffMean, string baseRate15, string baseRate5, string scale, string comparisonUsed)
        {
            bool retVal = false;
            try
            {
                int diff = isGAC_SW(form, ageGroup, diffMean, scale, comparisonUsed);
                if (diff == 2)
                {
                    if ((baseRate15 == "checked=\"checked\"") || (baseRate5 == "checked=\"checked\""))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Turns the two base-rate flags into a label. Note the parameter order here is (baseRate5,
        /// baseRate15), the reverse of the is_GAC_* methods.
        /// </summary>
        private string getDomainComBR(string baseRate5, string baseRate15)
        {
            try
            {
                // The 5% flag is tested first, so when both are set the tighter "5% or less" label
                // wins. When neither is set the result is "Unknown %".
                if (baseRate5 == "checked=\"checked\"")
                    return "5% or less";
                else if (baseRate15 == "checked=\"checked\"")
                    return "15% or less";
                else
                    return "Unknown %";

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Reached only if the helper returns after logging, in which case callers get an empty
            // label.
            return "";
        }
        /// <summary>
        /// Returns 0 when significance is not set, and otherwise 1 or 2 depending on whether a
        /// base-rate flag is set. Example: significance set with baseRate15 set gives 1, and
        /// significance set with no base-rate flag gives 2.
        /// </summary>
        public int getScatterSigBR(string significance, string baseRate5, string baseRate15)
        {
            try
            {
                if (significance == "checked=\"checked\"")
                {
                    // The base-rate flags matter only once significance is set. Without it they
                    // are ignored and the result is 0.
                    if ((baseRate5 == "checked=\"checked\"") || (baseRate15 == "checked=\"checked\""))
                        return 1;//Significant with low base rate
                    else
                        return 2;//Significant with high base rate
                }
                else
                {
                    return 0;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return 0;
        }
        /// <summary>
        /// Compares the size of a difference with a critical value and reports its direction.
        /// Result codes: 0 not significant, 1 positive, 2 negative, 3 zero difference that still
        /// meets the threshold, and -1 when either input is null.
        /// </summary>
        public int getDiscrepancyComparison(double? difference, double? critValue)
        {
            try
            {
                // If either input is null this block is skipped and the method falls through to
                // the -1 return at the end.
                if ((difference != null) && (critValue != null))
                {
                    double differenceAbs = Math.Abs(difference.Value);
                    // The test is |difference| >= critValue, so meeting the threshold exactly
                    // counts as significant. Example: difference -7.5 with critValue 6 gives 7.5 -
                    // 6 = 1.5 >= 0, and since the difference is negative the result is 2.
                    // Difference 4 with critValue 6 gives -2, so the result is 0.
                    if ((differenceAbs - critValue) >= 0)
                    {
                        // Code 3 can only occur when the difference is exactly 0 and critValue is
                        // 0 or below, because otherwise 0 - critValue is negative.
                        if (difference > 0)
                            return 1;//significant positive discrepancy
                        else if (difference < 0)
                            return 2;//significant negative discrepancy
                        else
                            return 3;//significant no discrepancy
                    }
                    else
                        return 0;//not significant
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Returned for null inputs, and also if the exception helper returns without throwing.
            return -1;//error
        }
        /// <summary>
        /// Maps a composite standard score to a band label. The bands are contiguous integer
        /// ranges, so every int gets a label: anything at or below 70, including negatives, is
        /// "Extremely Low", and 130 or above falls through to "Very High". Example: 85 is "Below
        /// Average" and 110 is "Above Average".
        /// </summary>
        private string getCompositeScoreLevel(int standardScore)
        {
            string level = "";

            try
            {
                // The explicit lower bound on each later branch repeats what the earlier branches
                // already exclude, so to change a boundary, edit both neighbouring branches.
                if (standardScore <= 70)
                    level = "Extremely Low";
                else if (standardScore >= 71 && standardScore <= 79)
                    level = "Low";
                else if (standardScore >= 80 && standardScore <= 89)
                    level = "Below Average";
                else if (standardScore >= 90 && standardScore <= 109)
                    level = "Average";
                else if (standardScore >= 110 && standardScore <= 119)
                    level = "Above Average";
                else if (standardScore >= 120 && standardScore <= 129)
                    level = "High";
                else
                    level = "Very High";


            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return level;
        }
        /// <summary>
        /// Maps a scaled score to a band label. Example: 8 through 12 give "Average" and 6 gives
        /// "Below Average". Any value of 15 or more is "High".
        /// </summary>
        private string getScaledScoreLevel(int scaleScore)
        {
            string level = "";

            try
            {

                // No branch covers negative scores, so a negative input leaves level at its
                // initial empty value.
                if (scaleScore >= 0 && scaleScore <= 3)
                    level = "Extremely Low";
                else if (scaleScore >= 4 && scaleScore <= 5)
                    level = "Low";
                else if (scaleScore >= 6 && scaleScore <= 7)
                    level = "Below Average";
                else if (scaleScore >= 8 && scaleScore <= 12)
                    level = "Average";
                else if (scaleScore >= 13 && scaleScore <= 14)
                    level = "Above Average";
                else if (scaleScore >= 15)
                    level = "High";
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return level;
        }
        #endregion

        #region [Validation]
        /// <summary>
        /// True only for a non-null count of 4 or more, since the test is &gt; 3. Null and 0
        /// through 3 give false.
        /// </summary>
        private bool checkGuessedItems4orMore(int? guessedItem)
        {
            try
            {
                if (guessedItem != null)
                {
                    if (guessedItem > 3)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// True only for a non-null count of 3 or more, which is the exact complement of the "&lt;
        /// 3" usable-scale test repeated inline in the methods below.
        /// </summary>
        private bool checkSkippededItems3orMore(int? skippedItem)
        {
            try
            {
                if (skippedItem != null)
                {
                    if (skippedItem > 2)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// Decides whether every scale needed for the overall composite is usable. Which scales are
        /// needed depends on FormID, and for PPC05 also on age. Each scale needs a raw score plus a
        /// non-null skipped count below 3.
        /// </summary>
        public bool ableToScoreGAC(ReportModel model, int clientAgeYears)
        {
            try
            {
                // TDP25 needs eight scales plus Motor, with CommunityUse not required. The branch
                // order matters because a FormID is matched by the first branch that fits.
                if (model.FormID == "TDP25")
                {
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3) &&
                        (model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3) &&
                        (model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3) &&
                        (model.MotorRawScore != null) && (model.MotorNumberOfSkippedItems != null) && (model.MotorNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
                else if ((model.FormID == "PPC05" && clientAgeYears < 1))
                {
                    // PPC05 applies to clients under one year: seven scales including Motor,
                    // without CommunityUse, FunctionalAcademics or HomeLiving. A PPC05 client aged
                    // 1 or older skips this branch and falls to the final else, which requires all
                    // ten scales.
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3) &&
                        (model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3) &&
                        (model.MotorRawScore != null) && (model.MotorNumberOfSkippedItems != null) && (model.MotorNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
                else if (model.FormID == "P521" || model.FormID == "T521")
                {
                    // P521 and T521 require the nine scales other than Motor. Motor scores on
                    // these forms do not affect the result.
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.CommunityUseRawScore != null) && (model.CommunityUseNumberOfSkippedItems != null) && (model.CommunityUseNumberOfSkippedItems < 3) &&
                        (model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3) &&
                        (model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3) &&
                        (model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;

                }
                else if (model.FormID == "AdultO" || model.FormID == "AdultS")
                {
                    // AdultO and AdultS use the same nine-scale rule as P521 and T521, without
                    // Motor.
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.CommunityUseRawScore != null) && (model.CommunityUseNumberOfSkippedItems != null) && (model.CommunityUseNumberOfSkippedItems < 3) &&
                        (model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3) &&
                        (model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3) &&
                        (model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;

                }
                else
                {
                    // Any FormID not matched above, including PPC05 at age 1 or more, must have
                    // all ten scales usable.
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.CommunityUseRawScore != null) && (model.CommunityUseNumberOfSkippedItems != null) && (model.CommunityUseNumberOfSkippedItems < 3) &&
                        (model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3) &&
                        (model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3) &&
                        (model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3) &&
                        (model.MotorRawScore != null) && (model.MotorNumberOfSkippedItems != null) && (model.MotorNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            // Reached only if the exception helper returns, in which case the composite is treated
            // as not scorable.
            return false;
        }
        /// <summary>
        /// All listed scales must be usable. Clients under one year on PPC05 need Communication and
        /// SelfDirection, and everyone else also needs FunctionalAcademics.
        /// </summary>
        public bool ableToScoreConceptual(ReportModel model, int clientAgeYears)
        {
            try
            {
                if (model.FormID == "PPC05" && clientAgeYears < 1)
                {
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
                else
                {
                    // This branch covers every form other than infant PPC05, including TDP25, so
                    // FunctionalAcademics is always required there.
                    if ((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3) &&
                        (model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3) &&
                        (model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// Needs both Leisure and Social usable. Unlike the other ableToScore methods, FormID and
        /// age do not change the rule.
        /// </summary>
        public bool ableToScoreSocial(ReportModel model)
        {
            try
            {
                if ((model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3) &&
                    (model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// All listed scales must be usable, and the set depends on form and age: infant PPC05
        /// needs HealthAndSafety and SelfCare, TDP25 adds HomeLiving, and all other forms also
        /// require CommunityUse.
        /// </summary>
        public bool ableToScorePractical(ReportModel model, int clientAgeYears)
        {
            try
            {
                // Tested before TDP25, though the two FormIDs never overlap so the order does not
                // change the outcome.
                if (model.FormID == "PPC05" && clientAgeYears < 1)
                {
                    if ((model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
                else if (model.FormID == "TDP25")
                {
                    if ((model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
                else
                {
                    // Default rule for every remaining form, including PPC05 at age 1 or more:
                    // four scales, with CommunityUse among them.
                    if ((model.CommunityUseRawScore != null) && (model.CommunityUseNumberOfSkippedItems != null) && (model.CommunityUseNumberOfSkippedItems < 3) &&
                        (model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3) &&
                        (model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3) &&
                        (model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// True if at least one conceptual scale is usable, whereas ableToScoreConceptual needs all
        /// of them. Example: an infant PPC05 report with only FunctionalAcademics usable gives
        /// false, but the same data on another form gives true.
        /// </summary>
        public bool anyConceptualScoreScale(ReportModel model, int clientAgeYears)
        {
            try
            {
                // Communication and SelfDirection count on every form, so they are tested before
                // the infant PPC05 exclusion applies.
                if (((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems != null) && (model.CommunicationNumberOfSkippedItems < 3)) ||
                    ((model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems != null) && (model.SelfDirectionNumberOfSkippedItems < 3)))
                    return true;
                else if (model.FormID == "PPC05" && clientAgeYears < 1)
                    return false;
                else
                    return (model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// True if Leisure or Social is usable. It is the any-scale counterpart of
        /// ableToScoreSocial, with no form or age rule.
        /// </summary>
        public bool anySocialScoreScale(ReportModel model)
        {
            try
            {
                if (((model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems != null) && (model.LeisureNumberOfSkippedItems < 3)) ||
                    ((model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems != null) && (model.SocialNumberOfSkippedItems < 3)))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// True if at least one practical scale is usable. HealthAndSafety and SelfCare count on
        /// every form, while CommunityUse and HomeLiving count only outside infant PPC05. TDP25
        /// gets no special case here, so CommunityUse still counts for it.
        /// </summary>
        public bool anyPracticalScoreScale(ReportModel model, int clientAgeYears)
        {
            try
            {
                // Example: an infant PPC05 report with only HomeLiving usable reaches the second
                // branch and returns false.
                if (((model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3)) ||
                    ((model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems != null) && (model.SelfCareNumberOfSkippedItems < 3)))
                    return true;
                else if (model.FormID == "PPC05" && clientAgeYears < 1)
                    return false;
                else
                    return ((model.CommunityUseRawScore != null) && (model.CommunityUseNumberOfSkippedItems != null) && (model.CommunityUseNumberOfSkippedItems < 3)) ||
                        ((model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems != null) && (model.HomeLivingNumberOfSkippedItems < 3));
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return false;
        }
        /// <summary>
        /// Returns true when none of the ten scales is usable and false as soon as any one is. The
        /// skipped count has no explicit null check here, but in C# a null int? compared with &lt;
        /// 3 is false, so a raw score with a null skipped count still does not count as usable.
        /// </summary>
        public bool noRawScore(ReportModel model)
        {
            try
            {
                // The scales are combined with ||, so evaluation stops at the first usable scale
                // and the method returns false.
                if (((model.CommunicationRawScore != null) && (model.CommunicationNumberOfSkippedItems < 3)) ||
                    ((model.CommunityUseRawScore != null) && (model.CommunityUseNumberOfSkippedItems < 3)) ||
                    ((model.FunctionalAcademicsRawScore != null) && (model.FunctionalAcademicsNumberOfSkippedItems < 3)) ||
                    ((model.HomeLivingRawScore != null) && (model.HomeLivingNumberOfSkippedItems < 3)) ||
                    ((model.HealthAndSafetyRawScore != null) && (model.HealthAndSafetyNumberOfSkippedItems < 3)) ||
                    ((model.LeisureRawScore != null) && (model.LeisureNumberOfSkippedItems < 3)) ||
                    ((model.SelfCareRawScore != null) && (model.SelfCareNumberOfSkippedItems < 3)) ||
                    ((model.SelfDirectionRawScore != null) && (model.SelfDirectionNumberOfSkippedItems < 3)) ||
                    ((model.SocialRawScore != null) && (model.SocialNumberOfSkippedItems < 3)) ||
                    ((model.MotorRawScore != null) && (model.MotorNumberOfSkippedItems < 3)))
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            // Reached only if the exception helper returns. In that case the report is treated as
            // having no usable raw scores.
            return true;
        }
        #endregion
    }
}
