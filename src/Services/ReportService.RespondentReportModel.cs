/*
 * Builds the view model for a respondent's adaptive skill report from one administration form, and
 * turns composite percentile ranks into descriptive-band marks. getRespondentReportModel loads the
 * form, its client and the stored report scores. It fills in names, demographics, ages and
 * form-specific skill-area titles and wording, then renders each skill area's scaled score as an
 * HTML bar or flags the area with an asterisk as missing or skipped. It then sums the per-area
 * scaled scores into Conceptual, Social, Practical and GAC totals and looks each up through
 * getCompositeScore. For each composite the report can score, it writes the percentile and calls
 * getRespondentCompositeScoreXMark to place an X in one band; unscorable areas are zeroed first,
 * so they draw no bar and add nothing to a sum.
 */
using System;
using System.Windows;
using Dravitec.Models;
using Dravitec.Helpers;
using Microsoft.VisualBasic;

namespace Dravitec.Services
{
    public partial class ReportService
    {


        /// <summary>
        /// Returns a RespondentReportModel for the given administration form ID, built in a fixed
        /// order. Ages and the form switch set the titles and testingYears, which the bar section
        /// reads to decide whether an empty area is flagged. The bar section must finish before the
        /// warning texts are built, and the scaled-score sums must exist before the composite
        /// lookups. Any exception inside is handed to ExceptionHelper.LogAndThrowException; if that
        /// call returns, the partly filled model is returned.
        /// </summary>
        public RespondentReportModel getRespondentReportModel(int administrationFormID)
        {
            // Created before the try, so there is a model to return even when the catch handler
            // returns normally.
            RespondentReportModel myReportData = new RespondentReportModel();

            try
            {
                // The form and the client are both fetched by administrationFormID. The client
                // supplies name, birth date and gender; the form supplies assessment date, form
                // code, demographics, raw scores and skipped-item counts.
                AdministrationFormService myAdministrationFormService = new AdministrationFormService();
                AdministrationFormModel myAdminForm = myAdministrationFormService.GetAdministrationForm(administrationFormID);
                ClientModel myClient = myAdministrationFormService.GetClientFromAdministrationForm(administrationFormID);
                ReportService myReportService = new ReportService();
                // Scorable flags and scaled scores for each skill area come from this stored
                // report, while the null checks on raw scores below read the form.
                ReportModel myReport = myReportService.GetReportData(administrationFormID);
                // Scaled score s maps to graphOffset[s - 1]; for example a score of 10 gives 338,
                // so only scaled scores 1 through 19 can be drawn.
                int[] graphOffset = new int[19] { 31, 62, 96, 129, 160, 201, 245, 276, 305, 338, 375, 406, 450, 490, 523, 559, 590, 624, 652 };  //Widths of graph data bars 1-19
                // Filled by the form switch: formName feeds the norms lookups, age becomes the
                // displayed FormName and ageGroup the displayed range.
                string age = "";
                string formName = "";
                string ageGroup = "";
                string scaledScoreAgeGroup = "";

                // Default skill-area titles and descriptions; the form switch overrides some of
                // them for the PPC05, TDP25 and T521 forms, so these must be set first.
                myReportData.CUTitle = "Community Use";
                myReportData.FATitle = "Functional Academics";
                myReportData.FAText = "Basic reading, writing and arithmetic skills such as knowing letters, numbers, and shapes";
                myReportData.HLTitle = "Home Living";
                myReportData.HLText = "Cleaning up around the house, helping adults with chores, taking care of personal items";
                myReportData.MOTitle = "Work";
                myReportData.MOText = "Completing work tasks, working with supervisors, and following a schedule";
                // Stays empty unless the PPC05 case finds a child tested before age one.
                myReportData.InfantWarning = "";

                int ageCalculatedYears = 0;
                int ageCalculatedMonths = 0;
                int ageCalculatedDays = 0;

                // Convert.ToDateTime parses the client's stored birth date; a value it cannot
                // convert throws and goes to the catch.
                DateTime DOB = Convert.ToDateTime(myClient.DateOfBirth);
                int testingYears = 0;
                int testingMonths = 0;
                int testingDays = 0;

                // Age is computed twice, once against today for display and once against the
                // assessment date; testingYears from the second call drives the infant handling
                // and which empty areas get flagged.
                AgeCalculationHelper.CalculateClientAge(DateTime.Today, DOB, out ageCalculatedYears, out ageCalculatedMonths, out ageCalculatedDays, false);
                myReportData.AgeToday = AgeCalculationHelper.GetAgeText(ageCalculatedYears, ageCalculatedMonths);
                AgeCalculationHelper.CalculateClientAge(myAdminForm.AssessmentDate, DOB, out testingYears, out testingMonths, out testingDays, false);
                myReportData.AgeAtTesting = AgeCalculationHelper.GetAgeText(testingYears, testingMonths);

                // The form code selects display names, the norm age range, person nouns and any
                // title or text overrides. An unrecognized code leaves formName, age and ageGroup
                // empty and the person nouns unset.
                switch (myAdminForm.FormID)
                {
                    case "AdultO":
                        formName = "Adult-Other";
                        age = "Adult (Rated by Others)";
                        ageGroup = "16-89";
                        myReportData.person = "adult";
                        myReportData.persons = "adults";
                        myReportData.UppercasePerson = "Adult";
                        break;
                    case "AdultS":
                        formName = "Adult-Self";
                        age = "Adult (Self-Report)";
                        ageGroup = "16-89";
                        myReportData.person = "adult";
                        myReportData.persons = "adults";
                        myReportData.UppercasePerson = "Adult";
                        break;
                    case "PPC05":
                        formName = "Parent/Primary Caregiver";
                        age = "Parent/Primary Caregiver";
                        ageGroup = "0-5";
                        myReportData.FATitle = "Functional Pre-Academics";
                        myReportData.MOTitle = "Motor";
                        myReportData.FAText = "Basic pre-reading, pre-writing and pre-arithmetic skills such as knowing letters, numbers, and shapes";
                        myReportData.HLText = "Cleaning up around the house, helping adults with chores, taking care of personal items";
                        myReportData.MOText = "Sitting, pulling up to a stand, walking, throwing, kicking, and fine motor skills such as writing and using scissors";
                        myReportData.person = "child";
                        myReportData.persons = "children";
                        myReportData.UppercasePerson = "Child";
                        // With testingYears of 0, for example a child 8 months old at assessment,
                        // three titles get an asterisk and the footnote explains why those areas
                        // carry no score.
                        if (testingYears == 0)
                        {
                            myReportData.CUTitle = myReportData.CUTitle + "*";
                            myReportData.FATitle = myReportData.FATitle + "*";
                            myReportData.HLTitle = myReportData.HLTitle + "*";
                            myReportData.InfantWarning = "*For infants younger than one year, the Community Use, Functional Pre-Academics, and Home Living skill areas are not completed by the rater.";
                        }
                        break;
                    case "P521":
                        formName = "Parent";
                        age = "Parent";
                        ageGroup = "5-21";
                        myReportData.person = "individual";
                        myReportData.persons = "individuals";
                        myReportData.UppercasePerson = "Child";
                        break;
                    case "TDP25":
                        formName = "Teacher/Daycare Provider";
                        age = "Teacher/Daycare Provider";
                        ageGroup = "2-5";
                        myReportData.FATitle = "Functional Pre-Academics";
                        myReportData.HLTitle = "School Living";
                        myReportData.MOTitle = "Motor";
                        myReportData.FAText = "Basic pre-reading, pre-writing and pre-arithmetic skills such as knowing letters, numbers, and shapes";
                        myReportData.HLText = "Cleaning up around the school or daycare, helping adults with chores, taking care of personal items";
                        myReportData.MOText = "Sitting, pulling up to a stand, walking, throwing, kicking, and fine motor skills such as writing and using scissors";
                        myReportData.person = "child";
                        myReportData.persons = "children";
                        myReportData.UppercasePerson = "Child";
                        break;
                    case "T521":
                        formName = "Teacher";
                        age = "Teacher";
                        ageGroup = "5-21";
                        myReportData.HLTitle = "School Living";
                        myReportData.HLText = "Cleaning up around the school or classroom, property maintenance, and performing chores";
                        myReportData.person = "individual";
                        myReportData.persons = "individuals";
                        myReportData.UppercasePerson = "Student";
                        break;
                    default:
                        age = "";
                        break;
                }

                scaledScoreAgeGroup = getScaledScoreAgeGroup(formName, testingYears, testingMonths);
                // FormID receives the administration form's ID, while FormType keeps the form code
                // that the switch and later checks compare against.
                myReportData.FormID = myAdminForm.AdministrationFormID;
                myReportData.FormType = myAdminForm.FormID;

                myReportData.FormName = age;
                myReportData.AgeGroup = ageGroup;
                myReportData.FirstName = myClient.FirstName.ToString();
                // Only a null middle initial drops it; any other value is written followed by a
                // period, as in First M. Last.
                if (myClient.MiddleInitial == null)
                {
                    myReportData.ClientName = myClient.FirstName + " " + myClient.LastName;
                }
                else
                {
                    myReportData.ClientName = myClient.FirstName + " " + myClient.MiddleInitial + ". " + myClient.LastName;
                }

                myReportData.AlternateClientID = myClient.AlternateClientID;
                myReportData.DateOfBirth = DateControlHelper.getDateDisplayFormat(myClient.DateOfBirth);
                myReportData.Gender = myClient.Gender.ToString();
                myReportData.Ethnicity = myClient.Ethnicity;
                myReportData.EmploymentStatus = myAdminForm.EmploymentStatus;
                myReportData.EmploymentStatusDescription = myAdminForm.EmploymentStatusDescription;
                // Education years print as empty text when the nullable value has none.
                myReportData.YearsOfEducation = myAdminForm.EducationInYears.HasValue ? myAdminForm.EducationInYears.ToString() : "";
                myReportData.Occupation = myAdminForm.Occupation;
                myReportData.Grade = myAdminForm.Grade;
                myReportData.City = myAdminForm.City;
                myReportData.State = myAdminForm.State;
                myReportData.School = myAdminForm.School;
                myReportData.DisablingCondition = myAdminForm.AnyDisablingConditionsDescription;
                // The report date is the moment the model is built, not the assessment date.
                myReportData.DateOfReport = DateControlHelper.getDateDisplayFormat(DateTime.Now);

                // Only the exact string Male selects male pronouns; any other gender value gets
                // the female set.
                if (myClient.Gender == "Male")
                {
                    myReportData.himselfOrHerself = "himself";
                    myReportData.hisOrHer = "his";
                    myReportData.heOrShe = "he";
                    myReportData.himOrHer = "him";
                }
                else
                {
                    myReportData.himselfOrHerself = "herself";
                    myReportData.hisOrHer = "her";
                    myReportData.heOrShe = "she";
                    myReportData.himOrHer = "her";
                }

                // One nullable scaled score per skill area; these feed both the bars and the
                // composite sums.
                int? myCoScaledScore, myCuScaledScore, myFaScaledScore, myHlScaledScore, myLsScaledScore
                , mySoScaledScore, mySdScaledScore, mySocialScaledScore, myHsScaledScore, myMoScaledScore;

                // Each area's scaled score is forced to 0 when the report marks it not scorable,
                // so 0 means no score in every check below. A scorable area keeps the report's
                // nullable value.
                myCoScaledScore = myReport.CommunicationScorable ? myReport.CommunicationGACScaledScore : 0;
                myCuScaledScore = myReport.CommunityUseScorable ? myReport.CommunityUseGACScaledScore : 0;
                myFaScaledScore = myReport.FunctionalAcademicsScorable ? myReport.FunctionalAcademicsGACScaledScore : 0;
                myHlScaledScore = myReport.HomeLivingScorable ? myReport.HomeLivingGACScaledScore : 0;
                myLsScaledScore = myReport.LeisureScorable ? myReport.LeisureGACScaledScore : 0;
                mySoScaledScore = myReport.SelfCareScorable ? myReport.SelfCareGACScaledScore : 0;
                mySdScaledScore = myReport.SelfDirectionScorable ? myReport.SelfDirectionGACScaledScore : 0;
                mySocialScaledScore = myReport.SocialScorable ? myReport.SocialGACScaledScore : 0;
                myHsScaledScore = myReport.HealthAndSafetyScorable ? myReport.HealthAndSafetyGACScaledScore : 0;
                myMoScaledScore = myReport.MotorScorable ? myReport.MotorGACScaledScore : 0;

                // Flags and comma-separated area lists collected by the bar section and turned
                // into footnote text after it.
                bool missingScoreWarning = false;
                bool skippedScoreWarning = false;
                string missingScoreAreas = "";
                string skippedScoreAreas = "";

                // A nonzero scaled score becomes an hr bar whose width comes from graphOffset, for
                // example scaled 4 gives width="129px". A scorable area must therefore carry a
                // non-null scaled score from 1 to 19, since it is cast and used as an index.
                if (myCoScaledScore != 0)
                {
                    myReportData.ComBar = "<hr width=\"" + graphOffset[(int)myCoScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 10px;\"/>";
                }
                else
                {
                    myReportData.ComBar = "";
                    // A zero score draws no bar and marks the area with an asterisk. A null raw
                    // score lists the area as missing; a raw score that exists lists it as
                    // skipped, so the two lists decide which footnote names it.
                    if (myAdminForm.CommunicationRawScore == null)
                    {
                        myReportData.ComBarMissing = "*";
                        missingScoreWarning = true;
                        missingScoreAreas = missingScoreAreas + "Communication, ";
                    }
                    else
                    {
                        myReportData.ComBarMissing = "*";
                        skippedScoreWarning = true;
                        skippedScoreAreas = skippedScoreAreas + "Communication, ";
                    }
                }


                if (myCuScaledScore != 0)
                {
                    myReportData.CUBar = "<hr width=\"" + graphOffset[(int)myCuScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 20px;\"/>";
                }
                else
                {
                    myReportData.CUBar = "";
                    // Community Use is not flagged on the TDP25 form or for children tested before
                    // age one, so an empty bar there gets no asterisk and no warning entry.
                    if (myAdminForm.FormID != "TDP25" && testingYears > 0)
                    {
                        if (myAdminForm.CommunityUseRawScore == null)
                        {
                            myReportData.CUBarMissing = "*";
                            missingScoreWarning = true;
                            missingScoreAreas = missingScoreAreas + "Community Use, ";
                        }
                        else
                        {
                            myReportData.CUBarMissing = "*";
                            skippedScoreWarning = true;
                            skippedScoreAreas = skippedScoreAreas + "Community Use, ";
                        }
                    }

                }


                if (myFaScaledScore != 0)
                {
                    myReportData.FABar = "<hr width=\"" + graphOffset[(int)myFaScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 20px;\"/>";
                }
                else
                {
                    myReportData.FABar = "";
                    // When testingYears is 0, an empty Functional Academics score is left
                    // unflagged, in line with the infant footnote set for PPC05.
                    if (testingYears > 0)
                    {
                        if (myAdminForm.FunctionalAcademicsRawScore == null)
                        {
                            myReportData.FABarMissing = "*";
                            missingScoreWarning = true;
                            // The label follows the form: PPC05 and TDP25 use the Pre-Academics
                            // name, so the warning matches the retitled row.
                            missingScoreAreas = missingScoreAreas + (myAdminForm.FormID == "PPC05" || myAdminForm.FormID == "TDP25" ? "Functional Pre-Academics, " : "Functional Academics, ");
                        }
                        else
                        {
                            myReportData.FABarMissing = "*";
                            skippedScoreWarning = true;
                            skippedScoreAreas = skippedScoreAreas + (myAdminForm.FormID == "PPC05" || myAdminForm.FormID == "TDP25" ? "Functional Pre-Academics, " : "Functional Academics, ");
                        }
                    }
                }


                if (myHlScaledScore != 0)
                {
                    myReportData.HLBar = "<hr width=\"" + graphOffset[(int)myHlScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 10px;\"/>";
                }
                else
                {
                    myReportData.HLBar = "";
                    // As with Functional Academics, an empty Home or School Living score is not
                    // flagged when testingYears is 0.
                    if (testingYears > 0)
                    {
                        if (myAdminForm.HomeLivingRawScore == null)
                        {
                            myReportData.HLBarMissing = "*";
                            missingScoreWarning = true;
                            // T521 and TDP25 retitle this area School Living in the switch, so the
                            // warning uses the same name.
                            missingScoreAreas = missingScoreAreas + (myAdminForm.FormID == "T521" || myAdminForm.FormID == "TDP25" ? "School Living, " : "Home Living, ");
                        }
                        else
                        {
                            myReportData.HLBarMissing = "*";
                            skippedScoreWarning = true;
                            skippedScoreAreas = skippedScoreAreas + (myAdminForm.FormID == "T521" || myAdminForm.FormID == "TDP25" ? "School Living, " : "Home Living, ");
                        }
                    }
                }


                // Leisure, Self-Care, Self-Direction, Social and Health and Safety are flagged
                // whenever their score is 0, with no form or age exception.
                if (myLsScaledScore != 0)
                {
                    myReportData.LSBar = "<hr width=\"" + graphOffset[(int)myLsScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 10px;\"/>";
                }
                else
                {
                    myReportData.LSBar = "";
                    if (myAdminForm.LeisureRawScore == null)
                    {
                        myReportData.LSBarMissing = "*";
                        missingScoreWarning = true;
                        missingScoreAreas = missingScoreAreas + "Leisure, ";
                    }
                    else
                    {
                        myReportData.LSBarMissing = "*";
                        skippedScoreWarning = true;
                        skippedScoreAreas = skippedScoreAreas + "Leisure, ";
                    }
                }


                if (mySoScaledScore != 0)
                {
                    myReportData.SCBar = "<hr width=\"" + graphOffset[(int)mySoScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 0px;\"/>";
                }
                else
                {
                    myReportData.SCBar = "";
                    if (myAdminForm.SelfCareRawScore == null)
                    {
                        myReportData.SCBarMissing = "*";
                        missingScoreWarning = true;
                        missingScoreAreas = missingScoreAreas + "Self-Care, ";
                    }
                    else
                    {
                        myReportData.SCBarMissing = "*";
                        skippedScoreWarning = true;
                        skippedScoreAreas = skippedScoreAreas + "Self-Care, ";
                    }
                }

                if (mySdScaledScore != 0)
                {
                    myReportData.SDBar = "<hr width=\"" + graphOffset[(int)mySdScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 20px;\"/>";
                }
                else
                {
                    myReportData.SDBar = "";
                    if (myAdminForm.SelfDirectionRawScore == null)
                    {
                        myReportData.SDBarMissing = "*";
                        missingScoreWarning = true;
                        missingScoreAreas = missingScoreAreas + "Self-Direction, ";
                    }
                    else
                    {
                        myReportData.SDBarMissing = "*";
                        skippedScoreWarning = true;
                        skippedScoreAreas = skippedScoreAreas + "Self-Direction, ";
                    }
                }


                if (mySocialScaledScore != 0)
                {
                    myReportData.SocBar = "<hr width=\"" + graphOffset[(int)mySocialScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 20px;\"/>";
                }
                else
                {
                    myReportData.SocBar = "";
                    if (myAdminForm.SocialRawScore == null)
                    {
                        myReportData.SocBarMissing = "*";
                        missingScoreWarning = true;
                        missingScoreAreas = missingScoreAreas + "Social, ";
                    }
                    else
                    {
                        myReportData.SocBarMissing = "*";
                        skippedScoreWarning = true;
                        skippedScoreAreas = skippedScoreAreas + "Social, ";
                    }
                }


                if (myHsScaledScore != 0)
                {
                    myReportData.HSBar = "<hr width=\"" + graphOffset[(int)myHsScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 20px;\"/>";
                }
                else
                {
                    myReportData.HSBar = "";
                    if (myAdminForm.HealthAndSafetyRawScore == null)
                    {
                        myReportData.HSBarMissing = "*";
                        missingScoreWarning = true;
                        missingScoreAreas = missingScoreAreas + "Health and Safety, ";
                    }
                    else
                    {
                        myReportData.HSBarMissing = "*";
                        skippedScoreWarning = true;
                        skippedScoreAreas = skippedScoreAreas + "Health and Safety, ";
                    }
                }


                if (myMoScaledScore != 0)
                {
                    // The Motor bar sits at 20px for PPC05 and TDP25, where the row is titled
                    // Motor, and at 10px for other forms, where it is titled Work.
                    if ((myAdminForm.FormID == "TDP25") || (myAdminForm.FormID == "PPC05"))
                    {
                        myReportData.MOBar = "<hr width=\"" + graphOffset[(int)myMoScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 20px;\"/>";
                    }
                    else
                    {
                        myReportData.MOBar = "<hr width=\"" + graphOffset[(int)myMoScaledScore - 1] + "px\" class=\"scoreBar\" style=\"top: 10px;\"/>";
                    }
                }
                else
                {
                    myReportData.MOBar = "";
                    // An empty Motor score is flagged only on PPC05 and TDP25. On other forms it
                    // is left blank without a warning; adult forms instead choose the without Work
                    // composite labels below.
                    if ((myAdminForm.FormID == "PPC05") || (myAdminForm.FormID == "TDP25"))
                    {
                        if (myAdminForm.MotorRawScore == null)
                        {
                            myReportData.MOBarMissing = "*";
                            missingScoreWarning = true;
                            missingScoreAreas = missingScoreAreas + "Motor, ";
                        }
                        else
                        {
                            myReportData.MOBarMissing = "*";
                            skippedScoreWarning = true;
                            skippedScoreAreas = skippedScoreAreas + "Motor, ";
                        }
                    }

                }


                // Each area appended its name plus ", ", so the last two characters are cut; for
                // example "Leisure, Social, " becomes "Leisure, Social". An empty list is left as
                // is, since Substring with a negative length would throw.
                missingScoreAreas = missingScoreAreas != "" ? missingScoreAreas.Substring(0, missingScoreAreas.Length - 2) : missingScoreAreas;
                skippedScoreAreas = skippedScoreAreas != "" ? skippedScoreAreas.Substring(0, skippedScoreAreas.Length - 2) : skippedScoreAreas;

                // Each warning text is built only when at least one area set its flag; otherwise
                // the field is empty and no footnote text is produced.
                myReportData.MissingScoreText = missingScoreWarning ? @"<span class=""MissingSymbol"">*</span>No raw score was entered by the rater in the following adaptive skill area(s): " + missingScoreAreas + ". Skill area(s) listed and related domains cannot be scored and are not included in this report. " : "";
                myReportData.SkippedScoreText = skippedScoreWarning ? @"<span class=""MissingSymbol"">*</span>Three or more items were skipped by the rater in the following adaptive skill area(s): " + skippedScoreAreas + ". Skill area(s) listed and related domains cannot be scored and are not included in this report." : "";



                // The Conceptual total is Communication plus Functional Academics plus
                // Self-Direction, for example 8 + 10 + 9 = 27. Unscorable areas add 0, while a
                // null from a scorable area makes the whole lifted sum null.
                Nullable<int> myConceptualScaledScore = myCoScaledScore + myFaScaledScore + mySdScaledScore;
                // Sums the Leisure and Social scaled scores for the Social composite lookup.
                Nullable<int> mySocialRawScore = myLsScaledScore + mySocialScaledScore;


                //The following code determines the correct Practical and GAC values to use.
                Nullable<int> myPracticalScaledScore;
                myPracticalScaledScore = 0;

                // Adult forms count Motor, the Work area, in Practical. Other forms sum only
                // Community Use, Home Living, Health and Safety and Self-Care.
                if (myAdminForm.FormID == "AdultS" || myAdminForm.FormID == "AdultO")
                {
                    myPracticalScaledScore = myCuScaledScore + myHlScaledScore + myHsScaledScore + mySoScaledScore + myMoScaledScore;
                }
                else
                {
                    myPracticalScaledScore = myCuScaledScore + myHlScaledScore + myHsScaledScore + mySoScaledScore;
                }

                Nullable<int> myGACScaledScore;
                myGACScaledScore = -1;

                // T521 and P521 sum nine scaled scores and leave out Motor; every other form code
                // sums all ten.
                if (myAdminForm.FormID == "T521" || myAdminForm.FormID == "P521")
                {
                    myGACScaledScore = myCoScaledScore + myFaScaledScore + mySdScaledScore + myLsScaledScore + mySocialScaledScore + myCuScaledScore + myHlScaledScore + myHsScaledScore + mySoScaledScore;
                }
                else
                {
                    myGACScaledScore = myCoScaledScore + myFaScaledScore + mySdScaledScore + myLsScaledScore + mySocialScaledScore + myCuScaledScore + myHlScaledScore + myHsScaledScore + mySoScaledScore + myMoScaledScore;
                }


                // This age group, built from the form name and testing age, is the one the
                // composite lookups below receive.
                scaledScoreAgeGroup = getNormsAgeGroup(formName, testingYears, testingMonths);

                //Report Data
                string CompositeText = "General Adaptive Composite (GAC)";
                // These names are passed to getCompositeScore as the composite to look up; only
                // adult forms change them.
                string PracticalCompositeText = "Practical";



                CompositeScoreModel myRespondentCompositeConceptualScore, myRespondentCompositeSocialScore, myRespondentCompositePracticalScore, myRespondentCompositeGACScore;
                string CompConceptPerRank, CompSocialPerRank, CompPracticalPerRank, CompGACPerRank;

                if (myAdminForm.FormID == "AdultS" || myAdminForm.FormID == "AdultO")
                {
                    // Adult forms use the with Work labels only when a Motor raw score exists and
                    // fewer than 3 items were skipped, a null skip count counting as none. For
                    // example, a raw score with 2 skipped picks with Work, while 3 skipped picks
                    // without Work.
                    if (myAdminForm.MotorRawScore != null && (myAdminForm.MotorNumberOfSkippedItems == null || myAdminForm.MotorNumberOfSkippedItems < 3))
                    {
                        CompositeText = "General Adaptive Composite (GAC) with Work";
                        PracticalCompositeText = "Practical with Work";
                    }
                    else
                    {
                        CompositeText = "General Adaptive Composite (GAC) without Work";
                        PracticalCompositeText = "Practical without Work";
                    }
                }

                // All four composites are looked up whether or not they will be shown; the
                // ableToScore checks below decide which percentiles reach the report.
                myRespondentCompositeConceptualScore = getCompositeScore(formName, scaledScoreAgeGroup, "Conceptual", myConceptualScaledScore);
                myRespondentCompositeSocialScore = getCompositeScore(formName, scaledScoreAgeGroup, "Social", mySocialRawScore);
                // Practical and GAC use the labels chosen above, so an adult form without a usable
                // Work score is looked up under the without Work names.
                myRespondentCompositePracticalScore = getCompositeScore(formName, scaledScoreAgeGroup, PracticalCompositeText, myPracticalScaledScore);
                myRespondentCompositeGACScore = getCompositeScore(formName, scaledScoreAgeGroup, CompositeText, myGACScaledScore);
                CompConceptPerRank = myRespondentCompositeConceptualScore.PercentileRank;
                CompSocialPerRank = myRespondentCompositeSocialScore.PercentileRank;
                CompPracticalPerRank = myRespondentCompositePracticalScore.PercentileRank;
                CompGACPerRank = myRespondentCompositeGACScore.PercentileRank;

                // Conceptual, Practical and GAC eligibility depend on both the report and
                // testingYears, while Social depends on the report alone. A composite that cannot
                // be scored gets blank percent text and a new OverallScore whose band fields this
                // method leaves unset.
                if (ableToScoreConceptual(myReport, testingYears))
                {
                    // The percentile string gets a % appended, for example "45" becomes "45%", and
                    // the same string selects the band mark.
                    myReportData.ConPercent = myRespondentCompositeConceptualScore.PercentileRank.ToString() + "%";
                    myReportData.ConceptualOverallMark = getRespondentCompositeScoreXMark(CompConceptPerRank);
                }
                else
                {
                    myReportData.ConPercent = "";
                    myReportData.ConceptualOverallMark = new OverallScore();
                }

                if (ableToScoreSocial(myReport) == true)
                {
                    myReportData.SocPercent = myRespondentCompositeSocialScore.PercentileRank.ToString() + "%";
                    myReportData.SocialOverallMark = getRespondentCompositeScoreXMark(CompSocialPerRank);
                }
                else
                {
                    myReportData.SocPercent = "";
                    myReportData.SocialOverallMark = new OverallScore();
                }

                if (ableToScorePractical(myReport, testingYears) == true)
                {
                    myReportData.PrPercent = myRespondentCompositePracticalScore.PercentileRank.ToString() + "%";
                    myReportData.PracticalOverallMark = getRespondentCompositeScoreXMark(CompPracticalPerRank);
                }
                else
                {
                    myReportData.PrPercent = "";
                    myReportData.PracticalOverallMark = new OverallScore();
                }

                if (ableToScoreGAC(myReport, testingYears) == true)
                {
                    myReportData.GACPercent = myRespondentCompositeGACScore.PercentileRank.ToString() + "%";
                    myReportData.GACOverallMark = getRespondentCompositeScoreXMark(CompGACPerRank);
                }
                else
                {
                    myReportData.GACPercent = "";
                    myReportData.GACOverallMark = new OverallScore();
                }

            }
            catch (Exception e)
            {
                // Log the error
                ExceptionHelper.LogAndThrowException(e);
            }

            return myReportData;
        }

        /// <summary>
        /// Maps a composite's percentile-rank string to one descriptive band by setting that band's
        /// field of a new OverallScore to X and leaving the others untouched. Bands by whole
        /// percentile are: 2 or less ExLow, 3 to 8 Low, 9 to 24 BeAvg, 25 to 74 Avg, 75 to 90
        /// AbAvg, 91 to 97 High, and 98 and up VryHigh.
        /// </summary>
        public OverallScore getRespondentCompositeScoreXMark(string percentileRank)
        {

            OverallScore myRespCompScoreXMark = new OverallScore();

            int percRank = 0;

            try
            {
                if (percentileRank == null)
                {
                    // A null rank becomes -1, which falls into the lowest band.
                    percRank = -1;
                }
                else if (percentileRank == "<0.1" || percentileRank == "0.1" || percentileRank == "0.2" || percentileRank == "0.3" || percentileRank == "0.4" || percentileRank == "0.5")
                {
                    // The fractional and below-0.1 strings cannot go through Convert.ToInt32, so
                    // they are pinned to 0 and land in ExLow.
                    percRank = 0;
                }
                else if (percentileRank == ">90")
                {
                    // ">90" becomes 91, which lands in High rather than VryHigh; only a numeric
                    // string of 98 or more reaches VryHigh.
                    percRank = 91;
                }
                else
                {
                    // Any other string must be a whole number. A value such as "99.9" makes
                    // Convert.ToInt32 throw and goes to the catch before any mark is set.
                    percRank = Convert.ToInt32(percentileRank);
                }

                // The checks run from the lowest band up, so each rank lands in the first band
                // whose upper bound it does not exceed; for example 8 gives Low, 9 gives BeAvg and
                // 75 gives AbAvg.
                if (percRank <= 2)
                {
                    myRespCompScoreXMark.ExLow = "X";
                }
                else if (percRank <= 8)
                {
                    myRespCompScoreXMark.Low = "X";
                }
                else if (percRank <= 24)
                {
                    myRespCompScoreXMark.BeAvg = "X";
                }
                else if (percRank <= 74)
                {
                    myRespCompScoreXMark.Avg = "X";
                }
                else if (percRank <= 90)
                {
                    myRespCompScoreXMark.AbAvg = "X";
                }
                else if (percRank <= 97)
                {
                    myRespCompScoreXMark.High = "X";
                }
                else
                {
                    myRespCompScoreXMark.VryHigh = "X";
                }
            }
            catch (Exception e)
            {
                // Log the error
                ExceptionHelper.LogAndThrowException(e);
            }
            return myRespCompScoreXMark;
        }
    }
}
