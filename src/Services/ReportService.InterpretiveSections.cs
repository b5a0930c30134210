/*
 * Builds the narrative text of four interpretive report sections by picking text fragments from
 * getInterpretiveText according to the form name, client and rater details and score results, then
 * filling each fragment's curly-brace placeholders with values from the models. Each public method
 * clears one field of the InterpretiveReportModel it receives and then writes it: background
 * information, validity text, composite score paragraphs, or domain discrepancy comparisons. None
 * of the four reads a field another one writes, so their order among themselves does not matter.
 * Paragraphs in the score sections are joined with a tag sequence that closes one table row and
 * opens the next. Every method passes any exception to ExceptionHelper.LogAndThrowException.
 */
using System;
using Dravitec.Models;
using Dravitec.Helpers;
using System.Data.SqlClient;
using System.Data.Common;

namespace Dravitec.Services
{
    public partial class ReportService
    {


        #region getting background information (Pg 4) -- content_intro

        /// <summary>
        /// This produces the text for the BEHAVIOR BACKGROUND INFORMATION section
        /// </summary>
        /// <param name="form">the name of the form</param>
        public void getBackgroundInfo(string form, AdministrationFormModel adminForm, InterpretiveReportModel model)
        {

            // The text is built from up to six fragments in a fixed order: relationship, grade,
            // disabilities, home language, siblings, age at testing. Placeholders are filled only
            // once, after all fragments are joined, so a placeholder in any fragment gets the same
            // value.
            try
            {
                //RELATIONSHIP
                model.BackgroundInformation = "";

                // The relationship fragment depends on both the form name and model.Relationship.
                // A form name that matches none of the six branches leaves this empty, and only
                // the trailing space is added.
                string relationship = "";
                if (form == "Parent/Primary Caregiver")
                {
                    // Each rater form uses its own set of three keys: one for "[Not Specified]",
                    // one for a named relationship and one for "Other". The suffix of the key
                    // matches the form.
                    if (model.Relationship == "[Not Specified]")
                    {
                        relationship += getInterpretiveText(form, "RelOtherN_PPC05");
                    }
                    else if (model.Relationship != "Other")
                    {
                        relationship += getInterpretiveText(form, "RelParGuard_PPC05");
                    }
                    else
                    {
                        relationship += getInterpretiveText(form, "RelOtherY_PPC05");
                    }
                }

                else if (form == "Teacher/Daycare Provider")
                {
                    // For this form "Other service provider" counts as an "Other" relationship,
                    // just like "Other". Both select the RelTeachOtherY fragment.
                    if (model.Relationship == "[Not Specified]")
                    {

                        relationship += getInterpretiveText(form, "RelTeachOtherN_TDP25");
                    }
                    else if (model.Relationship != "Other" && model.Relationship != "Other service provider")
                    {
                        relationship += getInterpretiveText(form, "RelTeach_TDP25");
                    }
                    else
                    {
                        relationship += getInterpretiveText(form, "RelTeachOtherY_TDP25");
                    }

                    // A length-of-relationship fragment is appended only when the rater gave a
                    // duration. Its {timeWithChild} placeholder is filled from that same duration
                    // further down.
                    if (adminForm.TeacherDurationToTheChild != null)
                    {
                        if (model.Relationship == "[Not Specified]")
                        {
                            relationship += getInterpretiveText(form, "LengthRelUnspec");
                        }
                        else
                        {
                            // Both sides are upper-cased, so these matches ignore case. A
                            // relationship that is in none of the four groups gets no length
                            // fragment, even when a duration is present.
                            if (model.Relationship.ToUpper() == "General education kindergarten or preschool teacher".ToUpper()
                                || model.Relationship.ToUpper() == "Special education kindergarten or preschool teacher".ToUpper()
                                || model.Relationship.ToUpper() == "Private preschool teacher".ToUpper())
                            {
                                relationship += getInterpretiveText(form, "LengthRelTeacher");

                            }
                            if (model.Relationship.ToUpper() == "General education teacher's aid".ToUpper()
                                || model.Relationship.ToUpper() == "Special education teacher's aid".ToUpper())
                            {
                                relationship += getInterpretiveText(form, "LengthRelAide");

                            }
                            if (model.Relationship.ToUpper() == "Daycare center provider".ToUpper()
                                || model.Relationship.ToUpper() == "In-home child care provider".ToUpper())
                            {
                                relationship += getInterpretiveText(form, "LengthRelChildcare");
                            }
                            // An "Other service provider" relationship that has a duration
                            // therefore gets two fragments: RelTeachOtherY from the first choice
                            // and LengthRelOther here.
                            if (model.Relationship.ToUpper() == "Other service provider".ToUpper())
                            {
                                relationship += getInterpretiveText(form, "LengthRelOther");
                            }


                        }
                    }
                }

                else if (form == "Parent")
                {
                    if (model.Relationship == "[Not Specified]")
                    {
                        relationship += getInterpretiveText(form, "RelOtherN_P521");
                    }
                    else if (model.Relationship != "Other")
                    {
                        relationship += getInterpretiveText(form, "RelParGuard_P521");
                    }
                    else
                    {
                        relationship += getInterpretiveText(form, "RelOtherY_P521");
                    }
                }

                else if (form == "Teacher")
                {
                    if (model.Relationship == "[Not Specified]")
                    {
                        relationship += getInterpretiveText(form, "RelTeachOtherN_T521");
                    }
                    else if (model.Relationship != "Other")
                    {
                        relationship += getInterpretiveText(form, "RelTeach_T521");
                    }
                    else
                    {
                        relationship += getInterpretiveText(form, "RelTeachOtherY_T521");
                    }
                }

                else if (form == "Adult-Self")
                {
                   
                    // The self-report form has no relationship choice, so it always uses the
                    // completion-date fragment, which is filled through {asesDate}.
                    relationship += getInterpretiveText(form, "FormCompleteDate");
                }
                else if (form == "Adult-Other")
                {
                    // For Adult-Other, an "Other" relationship with a null or empty description
                    // falls back to the same RelOtherN_Adult fragment as "[Not Specified]". This
                    // avoids filling {relateDesc} with nothing.
                    if (model.Relationship == "[Not Specified]")
                    {
                        relationship += getInterpretiveText(form, "RelOtherN_Adult");
                    }
                    else if (model.Relationship != "Other")
                    {
                        relationship += getInterpretiveText(form, "RelParGuard_Adult");
                    }
                    else if (string.IsNullOrEmpty(adminForm.RelationshipToClientDescription))
                    {
                        relationship += getInterpretiveText(form, "RelOtherN_Adult");
                    }
                    else
                    {
                        relationship += getInterpretiveText(form, "RelOtherY_Adult");
                    }
                }

                // Each part ends with a space, so the joined text reads as consecutive sentences.
                // The siblings and age-at-testing parts get no trailing space because they come
                // last.
                relationship += " ";

                //GRADE
                string grade = "";
                // A null grade and "[Not Specified]" are treated alike. Any grade other than
                // "Pre-K" or "K", for example "3", selects PostKgrade.
                if (model.Grade == null || model.Grade == "[Not Specified]")
                {
                    grade += getInterpretiveText(form, "NoSpecGrade");
                }
                else if (model.Grade == "Pre-K")
                {
                    grade += getInterpretiveText(form, "PreKgrade");
                }
                else if (model.Grade == "K")
                {
                    grade += getInterpretiveText(form, "Kgrade");
                }
                else
                {
                    grade += getInterpretiveText(form, "PostKgrade");
                }

                grade += " ";

              
                string disabilities = ""; 
                // Any value other than true selects the no-disability fragment.
                if (adminForm.AnyDisablingConditions == true)
                {
                    disabilities += getInterpretiveText(form, "DISAB_Y");
                }
                else
                {
                    disabilities += getInterpretiveText(form, "NoDISAB_Y"); ;
                }
                disabilities += " ";


                //HOME LANGUAGE
                string homeLang = "";

                // Only a null home language selects NoSpecLang. A "[Not Specified]" value is not
                // tested here, so it goes to SpecLang.
                if (model.HomeLanguage == null)
                {
                    homeLang += getInterpretiveText(form, "NoSpecLang");
                }
                else if (model.HomeLanguage == "Other")
                {
                    homeLang += getInterpretiveText(form, "OtherLang");
                }
                else
                {
                    homeLang += getInterpretiveText(form, "SpecLang");
                }
                homeLang += " ";


                //SIBLINGS
                string siblings = "";

                // Siblings are reported only on the two parent forms. On other forms this part
                // stays empty and adds nothing to the text.
                if (form == "Parent/Primary Caregiver" || form == "Parent")
                {

                    // The sibling count is a string, so "None", "1" and "[Not Specified]" are
                    // matched literally. Any other value, such as "3", selects MoreSib.
                    if (adminForm.NumberOfSiblingsAtHome == null || adminForm.NumberOfSiblingsAtHome == "[Not Specified]")
                    {
                        siblings += getInterpretiveText(form, "NoSpecSib");
                    }
                    else if (adminForm.NumberOfSiblingsAtHome == "None")
                    {
                        siblings += getInterpretiveText(form, "NoneSib");
                    }
                    else if (adminForm.NumberOfSiblingsAtHome == "1")
                    {
                        siblings += getInterpretiveText(form, "OneSib");
                    }
                    else
                    {
                        siblings += getInterpretiveText(form, "MoreSib");
                    }
                }


                string agetesting = "";
                // Age at testing is added only on the two adult forms, and only when a value
                // exists. Without one, this part stays empty.
                if (form == "Adult-Self" || form == "Adult-Other")
                {
                    if (model.AgeAtTesting != null)
                    {
                        agetesting += getInterpretiveText(form, "AgeTesting");
                    }
                }

                //Put all the parts into 1 text, and customize it.
                string backgroundText = relationship + grade + disabilities + homeLang + siblings + agetesting;

                // Placeholders are replaced with string.Replace. When the new value is null, .NET
                // removes the placeholder, so a null Relationship, Grade or HomeLanguage leaves no
                // text where the placeholder was.
                backgroundText = backgroundText.Replace("{rRelation}", model.Relationship);

                // Unlike the other values, the relationship description and the disabling
                // condition have fixed fallback words for null, so the sentence still reads whole.
                backgroundText = backgroundText.Replace("{relateDesc}", adminForm.RelationshipToClientDescription == null ? "rater" : adminForm.RelationshipToClientDescription);

                // If the rater's first or last name is null, the concatenation still yields a
                // string, with an extra space where the missing name was.
                backgroundText = backgroundText.Replace("{rFullName}", adminForm.RaterFirstName + " " + adminForm.RaterLastName);
                backgroundText = backgroundText.Replace("{asesDate}", model.DateOfAssessment);
                backgroundText = backgroundText.Replace("{fname}", model.FirstName);

                backgroundText = backgroundText.Replace("{grade}", model.Grade);

                backgroundText = backgroundText.Replace("{ageTesting}", model.AgeAtTesting);

                backgroundText = backgroundText.Replace("{disabDesc}", model.DisablingCondition == null ? "disabilities or other limitations" : model.DisablingCondition);

                backgroundText = backgroundText.Replace("{numSib}", adminForm.NumberOfSiblingsAtHome);
                // Any gender value other than "Male", including null, produces "she" and "She".
                backgroundText = backgroundText.Replace("{heorshe}", model.Gender == "Male" ? "he" : "she");
                backgroundText = backgroundText.Replace("{capHeorShe}", model.Gender == "Male" ? "He" : "She");
                backgroundText = backgroundText.Replace("{homeLang}", model.HomeLanguage);
                backgroundText = backgroundText.Replace("{timeWithChild}", adminForm.TeacherDurationToTheChild);
                // The model field is set only after every placeholder is filled. If an exception
                // occurs, the field keeps the empty string assigned at the start.
                model.BackgroundInformation = backgroundText;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        #endregion


        /// <summary>
        /// Writes model.ValidityText. It reports scales with no raw score, scales with 3 or more
        /// skipped items and scales with 4 or more guessed items, or a single summary paragraph
        /// when every scale is affected or none is. Scale names in the lists depend on the form,
        /// and a few scales are left out on some forms.
        /// </summary>
        public void getValidityInfo(string form, AdministrationFormModel adminForm, InterpretiveReportModel model, ReportModel scoreForm)
        {
            try
            {
                model.ValidityText = "";
                // When noRawScore reports that the score form has no raw scores, only the
                // SkipAllRawScores text is written. None of the per-scale checks below run.
                if (noRawScore(scoreForm) == true)
                {
                    model.ValidityText += getInterpretiveText(form, "SkipAllRawScores");
                }
                else
                {

                    //instructions - to calculate the Response Validity

                    string skippedResponses3PlusList = "";
                    // The three lists are built as "Name, Name, " and trimmed later. The three
                    // booleans record whether each list got any entry.
                    string guessedResponse4PlusList = "";
                    string missingScores = "";
                    Boolean skip3plusapproved = false;
                    Boolean guess4plusapproved = false;
                    Boolean missnSco = false;
                    int missScores = 0;
                    // Counts the scales whose skipped-item check passed. It is compared with
                    // scaleNumber to decide whether every scale was skipped too much.
                    int ifToEndProgram = 0;

                    // Each scale follows the same pattern. If the raw score is present, the
                    // skipped and guessed checks may add the scale to their lists. If it is
                    // missing, the scale is added to the missing list and missScores goes up by
                    // one.
                    if (adminForm.CommunicationRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.CommunicationNumberOfSkippedItems) == true)
                        {
                            skippedResponses3PlusList += "Communication, ";
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.CommunicationNumberOfGuessedItems) == true)
                        {
                            guessedResponse4PlusList += "Communication, ";
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {

                        missingScores += "Communication, ";
                        missnSco = true;
                        missScores += 1;
                    }


                    // The Teacher/Daycare Provider form has no Community Use scale, so that scale
                    // is never checked or counted on it.
                    if (form != "Teacher/Daycare Provider")
                    {
                        if (adminForm.CommunityUseRawScore != null)
                        {
                            if (checkSkippededItems3orMore(adminForm.CommunityUseNumberOfSkippedItems) == true)
                            {

                                skippedResponses3PlusList += "Community Use, ";
                                skip3plusapproved = true;
                                ifToEndProgram += 1;
                            }
                            if (checkGuessedItems4orMore(adminForm.CommunityUseNumberOfGuessedItems) == true)
                            {
                                guessedResponse4PlusList += "Community Use, ";
                                guess4plusapproved = true;
                            }

                        }
                        else
                        {
                            // On the Parent/Primary Caregiver form, when ClientAgeYears is 0, a
                            // missing Community Use, Functional Academics or Home Living score is
                            // not counted as missing. This is why scaleNumber is 7 for that case.
                            if (!(form == "Parent/Primary Caregiver" && model.ClientAgeYears == 0)) //skip Comm User if Parent65,6-0
                            {
                                missingScores += "Community Use, ";
                                missnSco = true;
                                missScores += 1;
                            }
                        }
                    }

                    if (adminForm.FunctionalAcademicsRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.FunctionalAcademicsNumberOfSkippedItems) == true)
                        {
                            // The two early-childhood forms call this scale Functional
                            // Pre-Academics. All other forms call it Functional Academics, and the
                            // same naming is used in the skipped, guessed and missing lists.
                            if (form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider")
                            {
                                skippedResponses3PlusList += "Functional Pre-Academics, ";
                            }
                            else
                            {
                                skippedResponses3PlusList += "Functional Academics, ";
                            }
                            skip3plusapproved = true;
                            ifToEndProgram += 1;


                        }
                        if (checkGuessedItems4orMore(adminForm.FunctionalAcademicsNumberOfGuessedItems) == true)
                        {
                            if (form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider")
                            {
                                guessedResponse4PlusList += "Functional Pre-Academics, ";
                            }
                            else
                            {
                                guessedResponse4PlusList += "Functional Academics, ";
                            }
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        if (!(form == "Parent/Primary Caregiver" && model.ClientAgeYears == 0)) //skip Funct_Academics if Parent65,6-0
                        {
                            if (form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider")
                            {
                                missingScores += "Functional Pre-Academics, ";
                            }
                            else
                            {
                                missingScores += "Functional Academics, ";
                            }
                            missnSco = true;
                            missScores += 1;
                        }
                    }

                    if (adminForm.HomeLivingRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.HomeLivingNumberOfSkippedItems) == true)
                        {
                            // On the two teacher forms the HomeLiving fields are reported under
                            // the name School Living.
                            if (form == "Teacher/Daycare Provider" || form == "Teacher")
                            {
                                skippedResponses3PlusList += "School Living, ";
                            }
                            else
                            {
                                skippedResponses3PlusList += "Home Living, ";
                            }
                            skip3plusapproved = true;
                            ifToEndProgram += 1;

                        }
                        if (checkGuessedItems4orMore(adminForm.HomeLivingNumberOfGuessedItems) == true)
                        {
                            if (form == "Teacher/Daycare Provider" || form == "Teacher")
                            {
                                guessedResponse4PlusList += "School Living, ";
                            }
                            else
                            {
                                guessedResponse4PlusList += "Home Living, ";
                            }
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        if (!(form == "Parent/Primary Caregiver" && model.ClientAgeYears == 0)) //skip home living if Parent65,6-0
                        {
                            if (form == "Teacher/Daycare Provider" || form == "Teacher")
                            {
                                missingScores += "School Living, ";
                            }
                            else
                            {
                                missingScores += "Home Living, ";
                            }
                            missnSco = true;
                            missScores += 1;
                        }
                    }


                    if (adminForm.HealthAndSafetyRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.HealthAndSafetyNumberOfSkippedItems) == true)
                        {

                            skippedResponses3PlusList += "Health and Safety, ";
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.HealthAndSafetyNumberOfGuessedItems) == true)
                        {
                            guessedResponse4PlusList += "Health and Safety, ";
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        missingScores += "Health and Safety, ";
                        missnSco = true;
                        missScores += 1;
                    }

                    if (adminForm.LeisureRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.LeisureNumberOfSkippedItems) == true)
                        {

                            skippedResponses3PlusList += "Leisure, ";
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.LeisureNumberOfGuessedItems) == true)
                        {
                            guessedResponse4PlusList += "Leisure, ";
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        missingScores += "Leisure, ";
                        missnSco = true;
                        missScores += 1;
                    }

                    if (adminForm.SelfCareRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.SelfCareNumberOfSkippedItems) == true)
                        {

                            skippedResponses3PlusList += "Self-Care, ";
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.SelfCareNumberOfGuessedItems) == true)
                        {
                            guessedResponse4PlusList += "Self-Care, ";
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        missingScores += "Self-Care, ";
                        missnSco = true;
                        missScores += 1;
                    }

                    if (adminForm.SelfDirectionRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.SelfDirectionNumberOfSkippedItems) == true)
                        {

                            skippedResponses3PlusList += "Self-Direction, ";
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.SelfDirectionNumberOfGuessedItems) == true)
                        {
                            guessedResponse4PlusList += "Self-Direction, ";
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        missingScores += "Self-Direction, ";
                        missnSco = true;
                        missScores += 1;
                    }

                    if (adminForm.SocialRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.SocialNumberOfSkippedItems) == true)
                        {

                            skippedResponses3PlusList += "Social, ";
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.SocialNumberOfGuessedItems) == true)
                        {
                            guessedResponse4PlusList += "Social, ";
                            guess4plusapproved = true;
                        }

                    }
                    else
                    {
                        missingScores += "Social, ";
                        missnSco = true;
                        missScores += 1;
                    }


                    // The Motor fields are named Motor on the two early-childhood forms and Work
                    // on the others.
                    if (adminForm.MotorRawScore != null)
                    {

                        if (checkSkippededItems3orMore(adminForm.MotorNumberOfSkippedItems) == true)
                        {
                            if (form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider")
                            {
                                skippedResponses3PlusList += "Motor, ";
                            }
                            else
                            {
                                skippedResponses3PlusList += "Work, ";
                            }
                            skip3plusapproved = true;
                            ifToEndProgram += 1;
                        }
                        if (checkGuessedItems4orMore(adminForm.MotorNumberOfGuessedItems) == true)
                        {
                            if (form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider")
                            {
                                guessedResponse4PlusList += "Motor, ";
                            }
                            else
                            {
                                guessedResponse4PlusList += "Work, ";
                            }
                            guess4plusapproved = true;
                        }
                    }
                    else
                    {
                        // A missing Work score counts as missing only when the client has a
                        // part-time or full-time job. For an unemployed client it is silently left
                        // out, which is why scaleNumber drops to 9 in that case.
                        if (form == "Parent" || form == "Teacher" || form == "Adult-Self" || form == "Adult-Other")
                        {
                            //check if client is employed (full/part-time)
                            if (model.EmploymentStatus == "Part-time job" || model.EmploymentStatus == "Full-time job")
                            {
                                missingScores += "Work, ";
                                missnSco = true;
                                missScores += 1;
                            }

                        }
                        else if (form == "Parent/Primary Caregiver" || form == "Teacher/Daycare Provider")
                        {

                            // A missing Motor score is always counted on the two early-childhood
                            // forms. A form name outside all listed ones adds nothing here.
                            missingScores += "Motor, ";
                            missnSco = true;
                            missScores += 1;

                        }

                    }
                    // Removes the final ", " from each non-empty list. For example,
                    // "Communication, Leisure, " becomes "Communication, Leisure". An empty list
                    // stays empty, which avoids a negative Substring length.
                    skippedResponses3PlusList = skippedResponses3PlusList != ""
                            ? skippedResponses3PlusList.Substring(0, skippedResponses3PlusList.Length - 2) : skippedResponses3PlusList;
                    guessedResponse4PlusList = guessedResponse4PlusList != ""
                            ? guessedResponse4PlusList.Substring(0, guessedResponse4PlusList.Length - 2) : guessedResponse4PlusList;
                    missingScores = missingScores != ""
                            ? missingScores.Substring(0, missingScores.Length - 2) : missingScores;

                    String respValidText = "";
                    string skipItemText = "";
                    string guessedText = "";
                    int scaleNumber = 0;

                    // scaleNumber is the largest value missScores can reach for this form and
                    // client, traced from the branches above. All 10 scales is the base.
                    // Teacher/Daycare Provider loses Community Use (9). Parent/Primary Caregiver
                    // at age 0 loses three (7). The Parent, Teacher and Adult forms lose Work
                    // unless the client is employed (9).
                    if (form == "Parent/Primary Caregiver" && model.ClientAgeYears == 0)
                    {
                        scaleNumber = 7;
                    }
                    else if (form == "Teacher/Daycare Provider")
                    {
                        scaleNumber = 9;
                    }
                    else if (form == "Parent" || form == "Teacher" || form == "Adult-Self" || form == "Adult-Other")
                    {
                        if (model.EmploymentStatus == "Part-time job" || model.EmploymentStatus == "Full-time job")
                        {
                            scaleNumber = 10;
                        }
                        else
                        {
                            scaleNumber = 9;
                        }
                    }
                    else
                    {
                        // Reached by the Parent/Primary Caregiver form when ClientAgeYears is not
                        // 0, and by any unrecognised form name. Both use all 10 scales.
                        scaleNumber = 10;
                    }

                    // If every countable scale is missing, or every scale failed the skipped
                    // check, one SkipAllRawScores paragraph replaces all the lists. For example, a
                    // Teacher/Daycare Provider form with all 9 raw scores absent gives missScores
                    // 9.
                    if (missScores == scaleNumber || ifToEndProgram == scaleNumber)
                    {
                        skipItemText += getInterpretiveText(form, "SkipAllRawScores") + "</p></td></tr><tr><td><p>";
                    }
                    else if (skip3plusapproved == false && guess4plusapproved == false && missnSco == false)
                    {
                        // With no missing, heavily skipped or heavily guessed scale, a single
                        // NoSkipOrGuessItems paragraph is written. Only {fname} is filled in it.
                        skipItemText += getInterpretiveText(form, "NoSkipOrGuessItems") + "</p></td></tr><tr><td><p>";
                        skipItemText = skipItemText.Replace("{fname}", model.FirstName);
                    }
                    else
                    {

                        // In the mixed case, up to three paragraphs are built independently, each
                        // with its own list in {skipScaleList}. They are joined in the order
                        // missing, skipped, guessed.
                        if (missnSco == true)
                        {
                            respValidText += getInterpretiveText(form, "MissingRawScore") + "</p></td></tr><tr><td><p>";
                            respValidText = respValidText.Replace("{skipScaleList}", missingScores);

                        }
                        if (skip3plusapproved == true)
                        {
                            skipItemText += getInterpretiveText(form, "Skip3OrMore") + "</p></td></tr><tr><td><p>";
                            skipItemText = skipItemText.Replace("{skipScaleList}", skippedResponses3PlusList);
                        }

                        if (guess4plusapproved == true)
                        {
                            guessedText += getInterpretiveText(form, "Guess4OrMore") + "</p></td></tr><tr><td><p>";
                            guessedText = guessedText.Replace("{skipScaleList}", guessedResponse4PlusList);
                        }
                    }

                    // Every paragraph here ends with the row separator. Unlike the composite
                    // section, the trailing separator is kept on the last paragraph.
                    model.ValidityText = respValidText + skipItemText + guessedText;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }


        /// <summary>
        /// Displays the Adaptive Behavior Composite Scores
        /// </summary>
        /// <param name="form">the name of the form</param>
        public void getAdaptiveBehaviorStandardScore(string form, ReportModel scoreForm,
                    InterpretiveReportModel model)
        {
            // Writes four paragraphs to model.AdaptiveBehaviorCompositeScores, one each for the
            // General Adaptive, Conceptual, Social and Practical composites. Each paragraph is the
            // scorable version with filled scores or the unscorable version, and each ends with
            // the 25-character row separator.
            try
            {
                //GAC_standardScore = General Adaptive Composite
                model.AdaptiveBehaviorCompositeScores = "";
                string gacScorable = "";

                string CON_Scorable = "";
                string SO_Scorable = "";
                string PR_Scorable = "";

                // The scorable branch reads GACStandardScore.Value, so it relies on ableToScoreGAC
                // returning true only when that nullable score has a value. Otherwise .Value
                // throws InvalidOperationException.
                if (ableToScoreGAC(scoreForm, model.ClientAgeYears) == true)
                {
                    gacScorable += getInterpretiveText(form, "GAC_scorable") + "</p></td></tr><tr><td><p>";
                    gacScorable = gacScorable.Replace("{fname}", model.FirstName);
                    gacScorable = gacScorable.Replace("{cs_gac}", scoreForm.GACStandardScore.ToString());
                    gacScorable = gacScorable.Replace("{capHisorHer}", model.Gender == "Male" ? "His" : "Her");
                    gacScorable = gacScorable.Replace("{cs_gaccibound}", scoreForm.GACConfidenceInterval.ToString());
                    // The confidence level is shown as a percent, so a ConfidenceInterval of 90
                    // becomes "90%".
                    gacScorable = gacScorable.Replace("{confIntv}", scoreForm.ConfidenceInterval.ToString() + "%");
                    // The level word comes from getCompositeScoreLevel applied to the standard
                    // score. The percentile text comes from getPercentText applied to the
                    // percentile rank.
                    gacScorable = gacScorable.Replace("{GAC_level}", getCompositeScoreLevel(scoreForm.GACStandardScore.Value));
                    gacScorable = gacScorable.Replace("{cs_gacprc}", getPercentText(scoreForm.GACPercentileRank));

                }
                else
                {
                    gacScorable += getInterpretiveText(form, "GAC_unscorable") + "</p></td></tr><tr><td><p>";
                }

                // On the Parent/Primary Caregiver form, a client with ClientAgeYears 0 gets the
                // LT1_ fragments for both the scorable and unscorable cases. Every other form and
                // age uses the plain CON_ keys.
                if (ableToScoreConceptual(scoreForm, model.ClientAgeYears) == true)
                {
                    if (form == "Parent/Primary Caregiver")
                    {
                        if (model.ClientAgeYears == 0)
                        {

                            CON_Scorable += getInterpretiveText(form, "LT1_CON_scorable") + "</p></td></tr><tr><td><p>";

                        }
                        else
                        {
                            CON_Scorable += getInterpretiveText(form, "CON_scorable") + "</p></td></tr><tr><td><p>";
                        }
                    }
                    else
                    {
                        CON_Scorable += getInterpretiveText(form, "CON_scorable") + "</p></td></tr><tr><td><p>";
                    }
                    // The same placeholders are filled whichever fragment was chosen. A
                    // placeholder that a fragment does not contain is simply not found and not
                    // changed.
                    CON_Scorable = CON_Scorable.Replace("{fname}", model.FirstName);
                    CON_Scorable = CON_Scorable.Replace("{cs_con}", scoreForm.ConceptualStandardScore.ToString());
                    CON_Scorable = CON_Scorable.Replace("{confIntv}", scoreForm.ConfidenceInterval.ToString() + "%");
                    CON_Scorable = CON_Scorable.Replace("{cs_concibound}", scoreForm.ConceptualConfidenceInterval);

                    CON_Scorable = CON_Scorable.Replace("{Con_level}", getCompositeScoreLevel(scoreForm.ConceptualStandardScore.Value));

                    CON_Scorable = CON_Scorable.Replace("{cs_conprc}", getPercentText(scoreForm.ConceptualPercentileRank));

                }
                else
                {
                    if (form == "Parent/Primary Caregiver")
                    {
                        if (model.ClientAgeYears == 0)
                        {
                            CON_Scorable += getInterpretiveText(form, "LT1_CON_unscorable") + "</p></td></tr><tr><td><p>";
                        }
                        else
                        {
                            CON_Scorable += getInterpretiveText(form, "CON_unscorable") + "</p></td></tr><tr><td><p>";
                        }
                    }
                    else
                    {
                        CON_Scorable += getInterpretiveText(form, "CON_unscorable") + "</p></td></tr><tr><td><p>";
                    }
                }

                // ableToScoreSocial takes no age, and the social paragraph has no age-0 variant,
                // unlike the conceptual and practical paragraphs.
                if (ableToScoreSocial(scoreForm) == true)
                {

                    SO_Scorable += getInterpretiveText(form, "SO_scorable") + "</p></td></tr><tr><td><p>";
                    SO_Scorable = SO_Scorable.Replace("{fname}", model.FirstName);
                    SO_Scorable = SO_Scorable.Replace("{cs_soc}", scoreForm.SocialStandardScore.ToString());
                    SO_Scorable = SO_Scorable.Replace("{confIntv}", scoreForm.ConfidenceInterval.ToString() + "%");
                    SO_Scorable = SO_Scorable.Replace("{cs_soccibound}", scoreForm.SocialConfidenceInterval);

                    SO_Scorable = SO_Scorable.Replace("{So_level}", getCompositeScoreLevel(scoreForm.SocialStandardScore.Value));

                    SO_Scorable = SO_Scorable.Replace("{cs_socprc}", getPercentText(scoreForm.SocialPercentileRank));

                }
                else
                {
                    SO_Scorable += getInterpretiveText(form, "SO_unscorable") + "</p></td></tr><tr><td><p>";
                }

                // The practical paragraph follows the same age-0 choice as the conceptual one. On
                // Parent/Primary Caregiver with ClientAgeYears 0 it uses the LT1_PR keys.
                if (ableToScorePractical(scoreForm, model.ClientAgeYears) == true)
                {
                    if (form == "Parent/Primary Caregiver")
                    {
                        if (model.ClientAgeYears == 0)
                        {
                            PR_Scorable += getInterpretiveText(form, "LT1_PR_scorable") + "</p></td></tr><tr><td><p>";

                        }
                        else
                        {
                            PR_Scorable += getInterpretiveText(form, "PR_scorable") + "</p></td></tr><tr><td><p>";
                        }
                    }
                    else
                    {
                        PR_Scorable += getInterpretiveText(form, "PR_scorable") + "</p></td></tr><tr><td><p>";
                    }

                    PR_Scorable = PR_Scorable.Replace("{fname}", model.FirstName);
                    PR_Scorable = PR_Scorable.Replace("{cs_pr}", scoreForm.PracticalStandardScore.ToString());
                    PR_Scorable = PR_Scorable.Replace("{confIntv}", scoreForm.ConfidenceInterval.ToString() + "%");
                    PR_Scorable = PR_Scorable.Replace("{cs_prcibound}", scoreForm.PracticalConfidenceInterval);

                    PR_Scorable = PR_Scorable.Replace("{Pr_level}", getCompositeScoreLevel(scoreForm.PracticalStandardScore.Value));

                    PR_Scorable = PR_Scorable.Replace("{cs_prprc}", getPercentText(scoreForm.PracticalPercentileRank));


                }

                else
                {
                    if (form == "Parent/Primary Caregiver")
                    {
                        if (model.ClientAgeYears == 0)
                        {
                            PR_Scorable += getInterpretiveText(form, "LT1_PR_unscorable") + "</p></td></tr><tr><td><p>";
                        }
                        else
                        {
                            PR_Scorable += getInterpretiveText(form, "PR_unscorable") + "</p></td></tr><tr><td><p>";
                        }
                    }
                    else
                    {
                        PR_Scorable += getInterpretiveText(form, "PR_unscorable") + "</p></td></tr><tr><td><p>";
                    }
                }

                // The order is fixed: General Adaptive, Conceptual, Social, Practical.
                model.AdaptiveBehaviorCompositeScores = gacScorable + CON_Scorable + SO_Scorable + PR_Scorable;

                // Removes the last 25 characters, which are exactly the
                // "</p></td></tr><tr><td><p>" separator appended after the practical paragraph.
                // The section therefore does not end by opening an empty row. Every branch appends
                // that separator, so the string is always long enough.
                model.AdaptiveBehaviorCompositeScores = model.AdaptiveBehaviorCompositeScores.Substring(
                    0, model.AdaptiveBehaviorCompositeScores.Length - 25);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

        }

        /// <summary>
        /// Displays the Adaptive Domain Comparisons(Pg 12)
        /// </summary>
        public void getAdaptiveDomainComparisons(string form, ReportModel scoreForm,
                    InterpretiveReportModel model)
        {

            try
            {
                model.DiscrepancyComparison = "";
                // Critical values for the three domain pairs depend on the form and on the
                // client's age in years and months. Each pair's score difference is measured
                // against its own value.
                DomainComparisonCriticalValue domainCD = getDomainComparisonCriticalValue(form, model.ClientAgeYears, model.ClientAgeMonths);

                //scorable or unscorable are based off the primary raw score and the clientVolume: The primary raw scores are 
                //conceptual, social, and/or practical.
                Boolean scorCON = ableToScoreConceptual(scoreForm, model.ClientAgeYears);//check if conceptual is scorable or unscorable
                Boolean scorSO = ableToScoreSocial(scoreForm);//check if social is scorable or unscorable
                Boolean scorPR = ableToScorePractical(scoreForm, model.ClientAgeYears);//check if practical is scorable or unscorable
                // A comparison needs at least two scorable domains. With fewer, the NoComp_Compare
                // text is written instead, and only the shared placeholders are filled.
                if ((scorCON == true && scorSO == true) || (scorSO == true && scorPR == true) || (scorCON == true && scorPR == true))
                {

                    // cdparagraph is kept separately so the final all-not-significant case can
                    // rebuild the text from just this introduction.
                    string cdparagraph = getInterpretiveText(form, "Comp_intro") + " ";
                    model.DiscrepancyComparison += cdparagraph;



                    //which comparison is signigifcantly different
                    int sigdifcount = 0;
                    // sigdifcount counts the pairs whose comparison result was 0, 1 or 2. comptype
                    // holds the base-rate result of the most recent such pair, and comptypemul
                    // records whether the Conceptual–Practical pair was joined with "Moreover".
                    // The connector words below depend on all three.
                    int comptype = -1;
                    Boolean comptypemul = false;
                    // Each pair's comparison result stays -1 when that pair is not compared. The
                    // all-zero test at the end therefore needs all three pairs to have been
                    // compared.
                    int csocdifval = -1;
                    int scorCrSig = -1;


                    //Discrepancy Comparison for Conceptual and Social
                    if (scorCON == true)
                    {
                        if (scorSO == true)
                        {

                            // Per the existing branch comments, a result of 1 is a positive
                            // difference, 2 a negative one and 0 none. A 1 from getScatterSigBR
                            // selects the "base rate 5" wording; any other value selects the
                            // SigYesBrNo wording.
                            csocdifval = getDiscrepancyComparison(scoreForm.ConceptualSocialStandardScoreDifference, domainCD.CO_SOCriticalValue);
                            scorCrSig = getScatterSigBR(scoreForm.ConceptualSocial05Level,
                                                 scoreForm.ConceptualSocialBaseRate5, scoreForm.ConceptualSocialBaseRate15);


                            if (csocdifval == 1)
                            {//pos

                                comptype = scorCrSig;
                                sigdifcount = sigdifcount + 1;

                                if (scorCrSig == 1)
                                {//base rate 5 pos 
                                    model.DiscrepancyComparison += getInterpretiveText(form, "conso_Ypos");
                                }
                                else
                                {
                                    model.DiscrepancyComparison += getInterpretiveText(form, "conso_SigYesBrNo");
                                }
                            }

                            else if (csocdifval == 2)
                            {//neg

                                comptype = scorCrSig;
                                sigdifcount = sigdifcount + 1;


                                if (scorCrSig == 1)
                                {
                                    //base rate 5 neg

                                    model.DiscrepancyComparison += getInterpretiveText(form, "conso_Yneg");
                                }
                                else
                                {


                                    model.DiscrepancyComparison += getInterpretiveText(form, "conso_SigYesBrNo");
                                }


                            }

                            else if (csocdifval == 0)
                            {//N

                                // A comparison result of 0 still raises sigdifcount and sets
                                // comptype. Later connectors therefore treat it like a reported
                                // comparison.
                                comptype = scorCrSig;
                                sigdifcount = sigdifcount + 1;

                                model.DiscrepancyComparison += getInterpretiveText(form, "conso_sigdif_N");

                            }
                            // When practical cannot be scored, Conceptual–Social is the only pair
                            // compared, so a closing _only fragment is appended.
                            if (scorPR != true)
                            {

                                model.DiscrepancyComparison += getInterpretiveText(form, "conso_sigdif_N_only");
                            }

                            // At this point only Conceptual–Social text exists. It opens the
                            // comparisons, so its {intro_word} is capitalised.
                            model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{intro_word}", "Although");
                        }
                    }
                    //Discrepancy Comparison for Conceptual and Practical
                    int conprdifval = -1;
                    int conprCrSig = -1;

                    if (scorCON == true)
                    {
                        if (scorPR == true)
                        {

                            conprdifval = getDiscrepancyComparison(
                                scoreForm.ConceptualPracticalStandardScoreDifference, domainCD.CO_PRCriticalValue);
                            conprCrSig = getScatterSigBR(scoreForm.ConceptualPractical05Level,
                                                         scoreForm.ConceptualPracticalBaseRate5, scoreForm.ConceptualPracticalBaseRate15);


                            // A connector is added only when the Conceptual–Social pair was
                            // already reported. The choice depends on this pair's comparison
                            // result and on the base-rate result stored in comptype from the
                            // earlier pair.
                            if (sigdifcount > 0)
                            {
                                // For example, with Conceptual–Social positive and base-rate
                                // result 1, and Conceptual–Practical positive and base-rate result
                                // 1, the text gets "Moreover, " and comptypemul becomes true. A
                                // base-rate result of 2 here would give "However, ".
                                if (conprdifval > 0 && comptype > 0)
                                {

                                    if (conprCrSig == comptype)
                                    {

                                        model.DiscrepancyComparison += "Moreover, ";
                                        comptypemul = true;
                                    }

                                    else
                                    {
                                        model.DiscrepancyComparison += "However, ";
                                        comptypemul = false;
                                    }
                                }

                                else if (conprdifval == 0 && comptype == 0)
                                {
                                    // This test compares the base-rate results, not the comparison
                                    // results. With comptype 0, "Moreover, " follows only when
                                    // this pair's base-rate result is also 0.
                                    if (conprCrSig == comptype)
                                    {

                                        model.DiscrepancyComparison += "Moreover, ";
                                        comptypemul = true;
                                    }
                                    else
                                    {

                                        model.DiscrepancyComparison += "However, ";
                                        comptypemul = false;
                                    }
                                }

                                else
                                {

                                    // Every other combination, including this pair's result being
                                    // -1 or a value not handled below, gets "However, ".
                                    model.DiscrepancyComparison += "However, ";
                                    comptypemul = false;
                                }



                            }

                            // From here comptype holds this pair's base-rate result, so the
                            // Social–Practical connector compares against the Conceptual–Practical
                            // pair, not the first one.
                            if (conprdifval == 1)
                            {

                                sigdifcount = sigdifcount + 1;

                                comptype = conprCrSig;
                                if (conprCrSig == 1)
                                {
                                    //base rate 5 pos

                                    model.DiscrepancyComparison += getInterpretiveText(form, "conpr_Ypos");
                                }
                                else
                                {

                                    model.DiscrepancyComparison += getInterpretiveText(form, "conpr_SigYesBrNo");
                                }
                            }


                            else if (conprdifval == 2)
                            {
                                sigdifcount = sigdifcount + 1;

                                comptype = conprCrSig;

                                if (conprCrSig == 1)
                                {
                                    //base rate 5 neg

                                    model.DiscrepancyComparison += getInterpretiveText(form, "conpr_Yneg");
                                }
                                else
                                {

                                    model.DiscrepancyComparison += getInterpretiveText(form, "conpr_SigYesBrNo");
                                }
                            }

                            else if (conprdifval == 0)
                            {
                                sigdifcount = sigdifcount + 1;

                                comptype = conprCrSig;

                                model.DiscrepancyComparison += getInterpretiveText(form, "conpr_sigdif_N");
                            }
                            // When social cannot be scored, Conceptual–Practical is the only pair
                            // compared, so its _only fragment closes the text.
                            if (scorSO != true)
                            {

                                model.DiscrepancyComparison += getInterpretiveText(form, "conpr_sigdif_N_only");
                            }

                            // Placeholders from the Conceptual–Social text were already replaced,
                            // so only this pair's {intro_word} remains. It is lower-case when two
                            // pairs have been counted, because this text then follows a connector.
                            if (sigdifcount > 1)
                            {
                                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{intro_word}", "although");
                            }
                            else
                            {
                                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{intro_word}", "Although");
                            }


                        }
                    }
                    //Discrepancy Comparison for Social and Practical 
                    int soprdifval = -1;
                    int soprCrSig = -1;

                    if (scorSO == true)
                    {
                        if (scorPR == true)
                        {
                            soprdifval = getDiscrepancyComparison(
                                scoreForm.SocialPracticalStandardScoreDifference, domainCD.SO_PRCriticalValue);
                            soprCrSig = getScatterSigBR(scoreForm.SocialPractical05Level,
                                                 scoreForm.SocialPracticalBaseRate5, scoreForm.SocialPracticalBaseRate15);



                            // This block does not raise sigdifcount, so the value here counts only
                            // the two earlier pairs. It selects the connector set: one earlier
                            // pair gives "Moreover"/"However", two give
                            // "Additionally"/"However"/"Finally".
                            if (sigdifcount > 0)
                            {
                                // comptype here is the base-rate result of whichever earlier pair
                                // was counted.
                                if (sigdifcount == 1)
                                {
                                    if (soprdifval > 0 && comptype > 0)
                                    {
                                        if (soprCrSig == comptype)
                                        {

                                            model.DiscrepancyComparison += "Moreover, ";
                                        }

                                        else
                                        {
                                            model.DiscrepancyComparison += "However, ";
                                        }


                                    }
                                    else if (soprdifval == 0 && comptype == 0)
                                    {
                                        if (soprCrSig == comptype)
                                        {

                                            model.DiscrepancyComparison += "Moreover, ";
                                            comptypemul = true;
                                        }
                                        else
                                        {

                                            model.DiscrepancyComparison += "However, ";
                                            comptypemul = false;
                                        }

                                    }
                                    else
                                    {
                                        model.DiscrepancyComparison += "However, ";
                                        comptypemul = false;
                                    }

                                }
                                else if (sigdifcount == 2)
                                {
                                    // With both earlier pairs counted, for example both positive
                                    // with base-rate result 1 (so "Moreover" was used and
                                    // comptypemul is true), a Social–Practical result of 1 with
                                    // base-rate result 1 adds "Additionally, ". A base-rate result
                                    // of 2 would add "However, ".
                                    if (soprdifval > 0 && comptype > 0)
                                    {
                                        // If the earlier pairs were joined with "However", a
                                        // matching base-rate result still gives "Additionally, ",
                                        // but a differing one gives "Finally, " rather than
                                        // "However, ".
                                        if (comptypemul == true)
                                        {

                                            if (soprCrSig == comptype)
                                            {

                                                model.DiscrepancyComparison += "Additionally, ";
                                            }

                                            else
                                            {
                                                model.DiscrepancyComparison += "However, ";
                                            }

                                        }
                                        else if (soprCrSig == comptype)
                                        {
                                            model.DiscrepancyComparison += "Additionally, ";
                                        }
                                        else
                                        {
                                            model.DiscrepancyComparison += "Finally, ";
                                        }
                                    }
                                    else if (soprdifval == 0 && comptype == 0)
                                    {

                                        // With this pair and the stored base-rate result both 0,
                                        // "Additionally, " is used without comparing the base-rate
                                        // results.
                                        model.DiscrepancyComparison += "Additionally, ";
                                    }

                                    else
                                    {

                                        model.DiscrepancyComparison += "Finally, ";
                                    }
                                }
                            }

                            // The Social–Practical fragments follow the same key scheme as the two
                            // other pairs. This pair does not update comptype or sigdifcount,
                            // because no pair follows it.
                            if (soprdifval == 1)
                            {
                                if (soprCrSig == 1)
                                {
                                    //base rate 5 pos

                                    model.DiscrepancyComparison += getInterpretiveText(form, "sopr_Ypos");
                                }

                                else
                                {

                                    model.DiscrepancyComparison += getInterpretiveText(form, "sopr_SigYesBrNo");
                                }

                            }
                            else if (soprdifval == 2)
                            {
                                if (soprCrSig == 1)
                                {
                                    //base rate 5 neg

                                    model.DiscrepancyComparison += getInterpretiveText(form, "sopr_Yneg");
                                }
                                else
                                {

                                    model.DiscrepancyComparison += getInterpretiveText(form, "sopr_SigYesBrNo");
                                }
                            }
                            else if (soprdifval == 0)
                            {

                                model.DiscrepancyComparison += getInterpretiveText(form, "sopr_sigdif_N");
                            }
                            // When conceptual cannot be scored, Social–Practical is the only pair
                            // compared, so its _only fragment is appended.
                            if (scorCON != true)
                            {

                                model.DiscrepancyComparison += getInterpretiveText(form, "sopr_sigdif_N_only");
                            }

                            // sigdifcount still counts only the two earlier pairs here. The
                            // lower-case word is used only when both of them were counted.
                            if (sigdifcount > 1)
                            {
                                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{intro_word}", "although");
                            }
                            else
                            {
                                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{intro_word}", "Although");
                            }
                        }
                    }


                    // All three results are 0 only when all three domains were scorable and none
                    // of the differences was significant. The per-pair sentences and connectors
                    // are then thrown away and replaced by the introduction plus one combined
                    // sentence.
                    if (csocdifval == 0 && conprdifval == 0 && soprdifval == 0)
                    {
                        model.DiscrepancyComparison = cdparagraph;
                        model.DiscrepancyComparison += getInterpretiveText(form, "conso_conpr_sopr_N");
                    }
                }
                else
                {
                    // With fewer than two scorable domains, the text is only this fragment. The
                    // replacements below still run on it.
                    model.DiscrepancyComparison += getInterpretiveText(form, "NoComp_Compare");
                }

                // The shared placeholders are filled last, over the whole joined text, so they
                // apply to every fragment chosen above.
                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{fname}", model.FirstName);
                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{hisorher}", model.Gender == "Male" ? "his" : "her");

                // Both list placeholders are chosen only by ClientAgeYears. An age of 0 gives the
                // shorter lists, which leave out pre-academics and community and home living.
                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace(
                    "{ppc05_list}", model.ClientAgeYears == 0 ? "communication and self-direction" : "communication, pre-academics, and self-direction");

                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace(
                    "{ppc05_list2}", model.ClientAgeYears == 0 ? "health and safety, and self-care" : "community and home living, health and safety, and self-care");
                // Each pair's base-rate placeholder is filled from getDomainComBR, using that
                // pair's 5 and 15 base rates, even when the pair was not compared.
                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{consobas}", getDomainComBR(scoreForm.ConceptualSocialBaseRate5, scoreForm.ConceptualSocialBaseRate15));

                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{conprbas}", getDomainComBR(scoreForm.ConceptualPracticalBaseRate5, scoreForm.ConceptualPracticalBaseRate15));

                model.DiscrepancyComparison = model.DiscrepancyComparison.Replace("{soprbas}", getDomainComBR(scoreForm.SocialPracticalBaseRate5, scoreForm.SocialPracticalBaseRate15));

            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
    }
}
