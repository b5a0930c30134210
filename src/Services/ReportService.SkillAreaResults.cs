/*
 * Turns a scored ReportModel into three HTML text passages of an interpretive report and writes
 * them onto the InterpretiveReportModel: scatter among adaptive skill areas, which skill areas
 * could be scored, and which areas pass the strength and weakness tests. Each method clears its
 * own output property, pulls template passages with getInterpretiveText(form, key), and fills
 * placeholders such as {list_domains1} or {fname} with area names or client details. Lists of area
 * names are built as comma-separated strings, and the trailing ", " is cut off before they are
 * substituted. Passages are joined with the row markup "</p></td></tr><tr><td><p>", so the results
 * are meant to sit inside a paragraph of a table cell. Every method hands any exception to
 * ExceptionHelper.LogAndThrowException.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using System;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Fills ScatterAdaptiveSkillAreaResults with the scatter paragraph, and the comparison
        /// group decides how the passages are chosen. Against the GAC mean, one verdict covers the
        /// whole profile. Against domain means, each assessed domain is classed on its own, and the
        /// mix of classes picks the passage. For any other ComparisonGroup value the property stays
        /// an empty string.
        /// </summary>
        public void getScatterAdaptiveSkillAreaScaledScores(string form, ReportModel scoreForm, InterpretiveReportModel model)
        {
            try
            {
                // check to see that each area can be scored
                bool gac = ableToScoreGAC(scoreForm, model.ClientAgeYears);
                bool con = ableToScoreConceptual(scoreForm, model.ClientAgeYears);
                bool soc = ableToScoreSocial(scoreForm);
                bool prac = ableToScorePractical(scoreForm, model.ClientAgeYears);

                // Reset first so that a repeated call never appends to an earlier result. This
                // empty string is also the final value when neither comparison group matches.
                model.ScatterAdaptiveSkillAreaResults = "";
                if (scoreForm.ComparisonGroup == "GAC Mean")
                {
                    // With no scorable GAC, the intro is skipped and only the NoScatter passage is
                    // written.
                    if (gac)
                    {
                        // Assigned rather than appended, so the intro always starts the text. The
                        // row markup after it closes the intro paragraph and opens a new one for
                        // the verdict.
                        model.ScatterAdaptiveSkillAreaResults = getInterpretiveText(form, "scatter_intro");
                        model.ScatterAdaptiveSkillAreaResults += "</p></td></tr>";
                        model.ScatterAdaptiveSkillAreaResults += "<tr><td><p>";

                        // The form flags hold the checkbox attribute text itself. A box counts as
                        // ticked only when the string is exactly checked="checked"; null, empty or
                        // any other text counts as unticked.
                        if (scoreForm.GACScatter05Level == "checked=\"checked\"")
                        {
                            // A significant result is then split by base rate: a tick in either
                            // the 5% or the 15% base-rate box selects the yes-yes passage, and no
                            // tick selects yes-no. When the result is not significant, the
                            // base-rate boxes are never looked at.
                            if (scoreForm.GACScatterBaseRate5 == "checked=\"checked\"" ||
                                scoreForm.GACScatterBaseRate15 == "checked=\"checked\"")
                            {
                                //Yes-Yes
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "GAC_SigYesBRYes");
                            }
                            else
                            {
                                //Yes-No
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "GAC_SigYesBRNo");
                            }
                        }
                        else
                        {
                            //No-?
                            // not significant
                            model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "GAC_SigNo");
                        }
                    }
                    else
                    {
                        model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "NoScatter");
                    }
                }
                else if (scoreForm.ComparisonGroup == "Domain Means")
                {
                    // Each domain's class starts at -1, meaning the domain was not assessed. The
                    // tests below let -1 match every case, so an unassessed domain never changes
                    // which passage is chosen.
                    int con_Scatt = -1;
                    int soc_Scatt = -1;
                    int prac_Scatt = -1;
                    // These hold the comma-separated names of the domains in each class:
                    // significant with base rate, significant without base rate, and not
                    // significant.
                    string dom_SigBR = "";
                    string dom_Sig = "";
                    string dom_No = "";

                    // Conceptual and Practical are gated by the AtLeast2 flags on the score form,
                    // and Social by the soc check computed above.
                    if (scoreForm.ConceptualAtLeast2)
                    {
                        // get significance and base rate for Conceptual
                        con_Scatt = getScatterSigBR(scoreForm.ConceptualScatter05Level,
                            scoreForm.ConceptualScatterBaseRate5, scoreForm.ConceptualScatterBaseRate15);
                        // The result of getScatterSigBR is read as 0 for not significant and 1 for
                        // significant with base rate. Any other value lands in the
                        // significant-without-base-rate list.
                        if (con_Scatt == 0)
                        {
                            // no
                            dom_No += "Conceptual, ";
                        }
                        else if (con_Scatt == 1)
                        {
                            //yes - sig - BR
                            dom_SigBR += "Conceptual, ";
                        }
                        else
                        {
                            //yes - sig - no BR
                            dom_Sig += "Conceptual, ";
                        }
                    }

                    // Social uses the same classification as Conceptual. The order of these three
                    // blocks fixes the order of names in every list: Conceptual, then Social, then
                    // Practical.
                    if (soc)
                    {
                        // get significance and base rate for Social
                        soc_Scatt = getScatterSigBR(scoreForm.SocialScatter05Level,
                            scoreForm.SocialScatterBaseRate5, scoreForm.SocialScatterBaseRate15);
                        if (soc_Scatt == 0)
                        {
                            // no
                            dom_No += "Social, ";
                        }
                        else if (soc_Scatt == 1)
                        {
                            //yes - sig - BR
                            dom_SigBR += "Social, ";
                        }
                        else
                        {
                            //yes - sig - no BR
                            dom_Sig += "Social, ";
                        }
                    }

                    if (scoreForm.PracticalAtLeast2)
                    {
                        // get significance and base rate for Practical
                        prac_Scatt = getScatterSigBR(scoreForm.PracticalScatter05Level,
                            scoreForm.PracticalScatterBaseRate5, scoreForm.PracticalScatterBaseRate15);
                        if (prac_Scatt == 0)
                        {
                            // no
                            dom_No += "Practical, ";
                        }
                        else if (prac_Scatt == 1)
                        {
                            //yes - sig - BR
                            dom_SigBR += "Practical, ";
                        }
                        else
                        {
                            //yes - sig - no BR
                            dom_Sig += "Practical, ";
                        }
                    }
                    // Drop the trailing ", " from each non-empty list; for example, "Conceptual,
                    // Practical, " becomes "Conceptual, Practical". Empty lists stay empty, so
                    // Substring is never given a negative length.
                    dom_No = dom_No != "" ? dom_No.Substring(0, dom_No.Length - 2) : dom_No;
                    dom_Sig = dom_Sig != "" ? dom_Sig.Substring(0, dom_Sig.Length - 2) : dom_Sig;
                    dom_SigBR = dom_SigBR != "" ? dom_SigBR.Substring(0, dom_SigBR.Length - 2) : dom_SigBR;
                    // At least one domain must have been classed. If all three are still -1, the
                    // NoScatter passage is appended to the empty text instead.
                    if (con_Scatt != -1 || soc_Scatt != -1 || prac_Scatt != -1)
                    {
                        // The intro and a row break replace whatever the property held, and then
                        // one verdict passage is appended below.
                        model.ScatterAdaptiveSkillAreaResults = getInterpretiveText(form, "scatter_intro") + "</p></td></tr><tr><td><p>";
                        // The chain below picks one of six passages. For example, con 1, soc -1,
                        // prac 1 passes this first test because the unassessed Social matches
                        // anything, so the all-significant-with-base-rate passage is used.
                        // Likewise, con 0, soc 0, prac -1 takes the all-not-significant passage
                        // next.
                        if ((con_Scatt == -1 || con_Scatt == 1) && (soc_Scatt == -1 || soc_Scatt == 1) && (prac_Scatt == -1 || prac_Scatt == 1))
                        {
                            //for each that have value (not -1) check values (0, 1, or 2), option one: all yes sig and BR
                            model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_allYes_SigBR");
                        }
                        else if ((con_Scatt == -1 || con_Scatt == 0) && (soc_Scatt == -1 || soc_Scatt == 0) && (prac_Scatt == -1 || prac_Scatt == 0))
                        {
                            //check values for each that have value (not -1) for values counted (0, 1, or 2), option two: all no
                            model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_allNo_Sig");
                        }
                        else if ((con_Scatt == -1 || con_Scatt == 0 || con_Scatt == 2) && (soc_Scatt == -1 || soc_Scatt == 0 || soc_Scatt == 2) && (prac_Scatt == -1 || prac_Scatt == 0 || prac_Scatt == 2))
                        {
                            //check values for each that have value (not -1) for "values counted" (0, 1, or 2), option three: all sig relevant to BR
                            if ((con_Scatt == -1 || con_Scatt == 2) && (soc_Scatt == -1 || soc_Scatt == 2) && (prac_Scatt == -1 || prac_Scatt == 2))
                            {
                                // Here every assessed domain is 2, for example con 2, soc 2, prac
                                // -1. A mix of 0 and 2, such as con 0, soc 2, drops to the mixed
                                // passage in the else.
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_allYesSigNoBR");
                            }
                            else
                            {
                                //option four: otherwise (mixture, some sig and some BR or some not sig or some not sig and sig and BR, etc)
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_NoSig_YesSigNoBR");
                            }
                            // Both passages of this branch share placeholders: {list_domains1}
                            // takes the not-significant names and {list_domains2} the
                            // significant-without-base-rate names. For con 0, soc 2, prac -1 they
                            // become "Conceptual" and "Social".
                            model.ScatterAdaptiveSkillAreaResults = model.ScatterAdaptiveSkillAreaResults.Replace("{list_domains1}", dom_No);
                            model.ScatterAdaptiveSkillAreaResults = model.ScatterAdaptiveSkillAreaResults.Replace("{list_domains2}", dom_Sig);
                        }
                        else
                        {
                            // This branch is reached when some assessed domain is 1 but the
                            // classes are mixed. If every assessed value is -1, 0 or 1 (for
                            // example con 1, soc 0, prac -1), one passage is used. Any domain
                            // outside those values (for example con 1, soc 2) selects the other
                            // mixture passage.
                            if ((con_Scatt == -1 || con_Scatt == 0 || con_Scatt == 1) && (soc_Scatt == -1 || soc_Scatt == 0 || soc_Scatt == 1) && (prac_Scatt == -1 || prac_Scatt == 0 || prac_Scatt == 1))
                            {
                                //option five: some not sig and some sig and BR
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_yesSigYesBR_NoBR");

                            }
                            else
                            {
                                //option six: other mixture option
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_yesSigYesBR1_YesSigNoBR");
                            }

                            // When any assessed domain is not significant, an extra passage names
                            // those domains through {list_domains}. That list is rebuilt here from
                            // the class values in the same Conceptual, Social, Practical order,
                            // and its trailing ", " is trimmed as before.
                            if ((con_Scatt == 0) || (soc_Scatt == 0) || (prac_Scatt == 0))
                            {
                                model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_yesSigYesBR2_someNoSig");

                                string dom = "";
                                if (con_Scatt == 0) { dom += "Conceptual, "; }
                                if (soc_Scatt == 0) { dom += "Social, "; }
                                if (prac_Scatt == 0) { dom += "Practical, "; }
                                dom = dom != "" ? dom.Substring(0, dom.Length - 2) : dom;
                                model.ScatterAdaptiveSkillAreaResults = model.ScatterAdaptiveSkillAreaResults.Replace("{list_domains}", dom);
                            }

                            // In this branch {list_domains1} takes the significant-with-base-rate
                            // names, not the not-significant names it takes in the branch above.
                            // The same placeholder therefore means a different list depending on
                            // the path taken.
                            model.ScatterAdaptiveSkillAreaResults = model.ScatterAdaptiveSkillAreaResults.Replace("{list_domains1}", dom_SigBR);
                            model.ScatterAdaptiveSkillAreaResults = model.ScatterAdaptiveSkillAreaResults.Replace("{list_domains2}", dom_Sig);
                            // The ending is appended after all substitutions, so any placeholder
                            // inside it stays as written.
                            model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "Dom_yesSigYesBR3_ending");
                        }
                    }
                    else
                    {
                        model.ScatterAdaptiveSkillAreaResults += getInterpretiveText(form, "NoScatter");
                    }
                }


            }
            catch (Exception ex)
            {
                // By the time an exception arrives here, ScatterAdaptiveSkillAreaResults may
                // already hold partly built text, because it is written step by step.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Fills AdaptiveSkillAreaResults with one paragraph for each adaptive domain that has any
        /// scorable scale, plus a passage for each scorable skill area within it. The
        /// Parent/Primary Caregiver form at age 0 uses its own LT1_ passages and a smaller set of
        /// skill areas; every other case uses the full set.
        /// </summary>
        public void getAdaptiveSkillAreaResults(string form, ReportModel scoreForm, InterpretiveReportModel model)
        {
            try
            {
                // Cleared so that a repeated call, or one that fails partway, does not leave
                // earlier text in place.
                model.AdaptiveSkillAreaResults = "";

                // These three flags decide which domain paragraphs appear at all. The skill-area
                // tests inside each paragraph are checked separately.
                bool conAny = anyConceptualScoreScale(scoreForm, model.ClientAgeYears);
                bool socAny = anySocialScoreScale(scoreForm);
                bool pracAny = anyPracticalScoreScale(scoreForm, model.ClientAgeYears);

                string ADText = String.Empty;

                // At age 0 on the caregiver form, Functional Academics, Community Use and Home
                // Living get no passage. Their scaled-score placeholders are still replaced
                // further down.
                if (form == "Parent/Primary Caregiver" && model.ClientAgeYears == 0)
                {
                    if (conAny)
                    {
                        ADText += getInterpretiveText(form, "LT1_Any_Con_Scale");

                        // A skill area counts as scorable when its raw score is not the -1 marker
                        // and fewer than 3 items were skipped. For example, 2 skipped items still
                        // pass, while 3 do not.
                        if (model.CommunicationRawScore != -1 && model.CommunicationSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LT1_ComScorable");
                        }

                        if (model.SelfDirectionRawScore != -1 && model.SelfDirectionSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LT1_SDScorable");
                        }

                        // Every domain paragraph ends with this 25-character row markup, so a
                        // non-empty ADText always ends with it.
                        ADText += "</p></td></tr><tr><td><p>";
                    }

                    if (socAny)
                    {
                        ADText += getInterpretiveText(form, "LT1_Any_So_Scale");

                        if (model.LeisureRawScore != -1 && model.LeisureSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LT1_LSScorable");
                        }

                        if (model.SocialRawScore != -1 && model.SocialSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LT1_SocScorable");
                        }

                        ADText += "</p></td></tr><tr><td><p>";
                    }

                    if (pracAny)
                    {
                        ADText += getInterpretiveText(form, "LT1_Any_Pr_Scale");

                        if (model.HealthAndSafetyRawScore != -1 && model.HealthAndSafetySkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LT1_HSScorable");
                        }

                        if (model.SelfCareRawScore != -1 && model.SelfCareSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LT1_SCScorable");
                        }

                        if (model.WorkRawScore != -1 && model.WorkSkippedItems < 3)
                        {
                            // The Motor passage opens its own row inside the Practical paragraph
                            // instead of running on after Self-Care.
                            ADText += "</p></td></tr><tr><td><p>" + getInterpretiveText(form, "LT1_MOScorable");
                        }

                        ADText += "</p></td></tr><tr><td><p>";
                    }

                    // Cut exactly the length of "</p></td></tr><tr><td><p>" (4 + 5 + 5 + 4 + 4 + 3
                    // = 25 characters), so no empty row follows the last paragraph. An empty text
                    // is left alone, which avoids a negative Substring length.
                    ADText = ADText != string.Empty ? ADText.Substring(0, ADText.Length - 25) : string.Empty; //take off the row markup that got appended

                    // When no domain has any scorable scale, the fallback passage is used instead.
                    // It still goes through all the replacements below.
                    if (ADText == string.Empty)
                    {
                        ADText += getInterpretiveText(form, "NoAdaptiveScaleResult");
                    }

                    model.AdaptiveSkillAreaResults = ADText;

                    // Pronoun placeholders follow Gender: only the exact string "Male" gives the
                    // male forms. Any other value, including null or empty, gives the female
                    // forms.
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{fname}", model.FirstName);
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{heorshe}", model.Gender == "Male" ? "he" : "she");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{self}", model.Gender == "Male" ? "himself" : "herself");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{capHeorShe}", model.Gender == "Male" ? "He" : "She");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{capHisorHer}", model.Gender == "Male" ? "His" : "Her");

                    // Every scaled-score placeholder is replaced whether or not its passage was
                    // included. Replace leaves the text unchanged when a placeholder is absent, so
                    // unused entries cost nothing.
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{ComScaledScoreLevel}", getScaledScoreLevel(scoreForm.CommunicationGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{FAScaledScoreLevel}", getScaledScoreLevel(scoreForm.FunctionalAcademicsGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{SDScaledScoreLevel}", getScaledScoreLevel(scoreForm.SelfDirectionGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{LSScaledScoreLevel}", getScaledScoreLevel(scoreForm.LeisureGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{SocScaledScoreLevel}", getScaledScoreLevel(scoreForm.SocialGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{CUScaledScoreLevel}", getScaledScoreLevel(scoreForm.CommunityUseGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{HLSLScaledScoreLevel}", getScaledScoreLevel(scoreForm.HomeLivingGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{HSScaledScoreLevel}", getScaledScoreLevel(scoreForm.HealthAndSafetyGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{SCScaledScoreLevel}", getScaledScoreLevel(scoreForm.SelfCareGACScaledScore.Value));
                    // The Motor level is filled in only when a Motor scaled score exists;
                    // otherwise {WkMoScaledScoreLevel} and {sScaledScoreLevel} stay in the text.
                    // When it does exist, both placeholders receive the same Motor level.
                    if (scoreForm.MotorGACScaledScore != null)
                    { model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{WkMoScaledScoreLevel}", getScaledScoreLevel(scoreForm.MotorGACScaledScore.Value)); }
                    if (scoreForm.MotorGACScaledScore != null)
                    { model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{sScaledScoreLevel}", getScaledScoreLevel(scoreForm.MotorGACScaledScore.Value)); }



                }
                else
                {

                    // Compared with the age-0 branch, Conceptual adds Functional Academics, and
                    // Practical adds Community Use and Home Living. This branch uses passage keys
                    // without the LT1_ prefix.
                    if (conAny)
                    {
                        ADText += getInterpretiveText(form, "Any_Con_Scale");
                        if (model.CommunicationRawScore != -1 && model.CommunicationSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "ComScorable");
                        }

                        if (model.FunctionalAcademicsRawScore != -1 && model.FunctionalAcademicsSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "FAScorable");
                        }

                        if (model.SelfDirectionRawScore != -1 && model.SelfDirectionSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "SDScorable");
                        }
                        ADText += "</p></td></tr><tr><td><p>";
                    }

                    if (socAny)
                    {
                        ADText += getInterpretiveText(form, "Any_So_Scale");
                        if (model.LeisureRawScore != -1 && model.LeisureSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "LSScorable");
                        }
                        if (model.SocialRawScore != -1 && model.SocialSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "SocScorable");
                        }
                        ADText += "</p></td></tr><tr><td><p>";
                    }

                    if (pracAny)
                    {
                        ADText += getInterpretiveText(form, "Any_Pr_Scale");
                        if (model.CommunityUseRawScore != -1 && model.CommunityUseSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "CUScorable");
                        }

                        if (model.HomeLivingRawScore != -1 && model.HomeLivingSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "HLScorable");
                        }

                        if (model.HealthAndSafetyRawScore != -1 && model.HealthAndSafetySkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "HSScorable");
                        }

                        if (model.SelfCareRawScore != -1 && model.SelfCareSkippedItems < 3)
                        {
                            ADText += getInterpretiveText(form, "SCScorable");
                        }

                        if (model.WorkRawScore != -1 && model.WorkSkippedItems < 3)
                        {
                            // As in the age-0 branch, Work/Motor starts a new row within the
                            // Practical paragraph.
                            ADText += "</p></td></tr><tr><td><p>" + getInterpretiveText(form, "WkMoScorable");
                        }

                        ADText += "</p></td></tr><tr><td><p>";
                    }

                    // This is the same 25-character trim as above; comparing with "" is equivalent
                    // to the string.Empty test used there.
                    ADText = ADText != "" ? ADText.Substring(0, ADText.Length - 25) : ADText; //take off the row markup that got appended

                    if (ADText == "")
                    {
                        ADText += getInterpretiveText(form, "NoAdaptiveScaleResult");
                    }

                    model.AdaptiveSkillAreaResults = ADText;


                    // From here on, the substitutions are the same as in the age-0 branch.
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{fname}", model.FirstName);
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{heorshe}", model.Gender == "Male" ? "he" : "she");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{self}", model.Gender == "Male" ? "himself" : "herself");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{capHeorShe}", model.Gender == "Male" ? "He" : "She");
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{capHisorHer}", model.Gender == "Male" ? "His" : "Her");

                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{ComScaledScoreLevel}", getScaledScoreLevel(scoreForm.CommunicationGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{FAScaledScoreLevel}", getScaledScoreLevel(scoreForm.FunctionalAcademicsGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{SDScaledScoreLevel}", getScaledScoreLevel(scoreForm.SelfDirectionGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{LSScaledScoreLevel}", getScaledScoreLevel(scoreForm.LeisureGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{SocScaledScoreLevel}", getScaledScoreLevel(scoreForm.SocialGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{CUScaledScoreLevel}", getScaledScoreLevel(scoreForm.CommunityUseGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{HLSLScaledScoreLevel}", getScaledScoreLevel(scoreForm.HomeLivingGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{HSScaledScoreLevel}", getScaledScoreLevel(scoreForm.HealthAndSafetyGACScaledScore.Value));
                    model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{SCScaledScoreLevel}", getScaledScoreLevel(scoreForm.SelfCareGACScaledScore.Value));
                    if (scoreForm.MotorGACScaledScore != null)
                    { model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{WkMoScaledScoreLevel}", getScaledScoreLevel(scoreForm.MotorGACScaledScore.Value)); }
                    if (scoreForm.MotorGACScaledScore != null)
                    { model.AdaptiveSkillAreaResults = model.AdaptiveSkillAreaResults.Replace("{sScaledScoreLevel}", getScaledScoreLevel(scoreForm.MotorGACScaledScore.Value)); }

                }
            }
            catch (Exception ex)
            {
                // As with the scatter text, AdaptiveSkillAreaResults may keep whatever was written
                // before the failure.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Fills StrengthandWeakness by running each scored skill area through the four predicates
        /// is_GAC_S_hiBR, is_GAC_S_loBR, is_GAC_W_hiBR and is_GAC_W_loBR. Area names are collected
        /// separately for each predicate, and one passage is written for each list that is not
        /// empty.
        /// </summary>
        public void getAdaptiveSkillAreaStrengthWeaknes(string form, ReportModel scoreForm, InterpretiveReportModel model, string ageGroup)
        {
            try
            {
                // Cleared so that the text is rebuilt from scratch on every call.
                model.StrengthandWeakness = "";

                // The comparison type is worked out once, from the comparison group and the Motor
                // raw score and skipped-item count, and then shared by every predicate call in the
                // loop.
                string comparisonUsed = getComparisonType(form, scoreForm.ComparisonGroup, scoreForm.MotorRawScore, scoreForm.MotorNumberOfSkippedItems);
                // The five arrays are parallel: index i means the same skill area in each, from
                // Communication at 0 to Work/Motor at 9, so reordering one array means reordering
                // all of them. Community Use, Functional Academics, Home Living and Motor take
                // their display titles from the model; the rest are fixed names.
                string[] areas = { "Communication", model.CUTitle, model.FATitle, model.HLTitle, "Health and Safety", "Leisure", "Self-Care", "Self-Direction", "Social", model.MOTitle };
                string[] scales = { "COM", "CU", "FA", "HLSL", "HS", "LS", "SC", "SD", "Soc", "WkMo" };
                double?[] diffMeans = { scoreForm.CommunicationDifferenceFromMean, scoreForm.CommunityUseDifferenceFromMean, scoreForm.FunctionalAcademicsDifferenceFromMean,
                    scoreForm.HomeSchoolLivingDifferenceFromMean, scoreForm.HealthAndSafetyDifferenceFromMean, scoreForm.LeisureDifferenceFromMean,
                    scoreForm.SelfCareDifferenceFromMean, scoreForm.SelfDirectionDifferenceFromMean, scoreForm.SocialDifferenceFromMean, scoreForm.WorkMotorDifferenceFromMean };
                string[] baseRates15 = { scoreForm.Communication15BaseRate, scoreForm.CommunityUse15BaseRate, scoreForm.FunctionalAcademics15BaseRate,
                    scoreForm.HomeSchoolLiving15BaseRate, scoreForm.HealthAndSafety15BaseRate, scoreForm.Leisure15BaseRate,
                    scoreForm.SelfCare15BaseRate, scoreForm.SelfDirection15BaseRate, scoreForm.Social15BaseRate, scoreForm.WorkMotor15BaseRate };
                string[] baseRates5 = { scoreForm.Communication5BaseRate, scoreForm.CommunityUse5BaseRate, scoreForm.FunctionalAcademics5BaseRate,
                    scoreForm.HomeSchoolLiving5BaseRate, scoreForm.HealthAndSafety5BaseRate, scoreForm.Leisure5BaseRate,
                    scoreForm.SelfCare5BaseRate, scoreForm.SelfDirection5BaseRate, scoreForm.Social5BaseRate, scoreForm.WorkMotor5BaseRate };

                // There is one comma-separated list per predicate. Because the four tests are
                // independent, an area is added to every list whose predicate it passes.
                string s_hiBR = "";
                string s_loBR = "";
                string w_hiBR = "";
                string w_loBR = "";

                // Areas are visited in array order, which becomes the order of names in each list.
                for (int i = 0; i < scales.Length; i++)
                {
                    // an area that was not scored has no difference from the mean
                    if (diffMeans[i] == null)
                        continue;

                    if (is_GAC_S_hiBR(form, ageGroup, diffMeans[i], baseRates15[i], baseRates5[i], scales[i], comparisonUsed)) { s_hiBR += areas[i] + ", "; }
                    if (is_GAC_S_loBR(form, ageGroup, diffMeans[i], baseRates15[i], baseRates5[i], scales[i], comparisonUsed)) { s_loBR += areas[i] + ", "; }
                    if (is_GAC_W_hiBR(form, ageGroup, diffMeans[i], baseRates15[i], baseRates5[i], scales[i], comparisonUsed)) { w_hiBR += areas[i] + ", "; }
                    if (is_GAC_W_loBR(form, ageGroup, diffMeans[i], baseRates15[i], baseRates5[i], scales[i], comparisonUsed)) { w_loBR += areas[i] + ", "; }
                }

                // When all four lists are empty, the SW_none passage is the only text written.
                if (s_hiBR == "" && s_loBR == "" && w_hiBR == "" && w_loBR == "")
                {
                    model.StrengthandWeakness += getInterpretiveText(form, "SW_none");
                }
                else
                {
                    // Passages are appended in the fixed order S_hiBR, S_loBR, W_hiBR, W_loBR.
                    // Each list loses its trailing ", " before filling {list_areas}; for example,
                    // "Leisure, Social, " becomes "Leisure, Social".
                    if (s_hiBR != "") { model.StrengthandWeakness += getInterpretiveText(form, "S_hiBR").Replace("{list_areas}", s_hiBR.Substring(0, s_hiBR.Length - 2)); }
                    if (s_loBR != "") { model.StrengthandWeakness += getInterpretiveText(form, "S_loBR").Replace("{list_areas}", s_loBR.Substring(0, s_loBR.Length - 2)); }
                    if (w_hiBR != "") { model.StrengthandWeakness += getInterpretiveText(form, "W_hiBR").Replace("{list_areas}", w_hiBR.Substring(0, w_hiBR.Length - 2)); }
                    if (w_loBR != "") { model.StrengthandWeakness += getInterpretiveText(form, "W_loBR").Replace("{list_areas}", w_loBR.Substring(0, w_loBR.Length - 2)); }
                }
            }
            catch (Exception ex)
            {
                // StrengthandWeakness may already contain some of the passages appended before the
                // failure.
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
    }
}
