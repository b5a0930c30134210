/*
 * Builds two kinds of report, an intervention planning report and a progress report, from SQL
 * Server tables, and turns each into a PDF that is then opened for viewing. For intervention tips,
 * getInterventionTipsBySection lists the tips for one form and skill area, getInterventionTipsList
 * reloads the selected tips sorted by section, and GenerateInterventionTipHtml fills the
 * InterventionTipsReport.html template, calling getInterventionTipsSectionHeader once per section
 * block. GenerateInterventionTips and GenerateProgressReport follow the same sequence: build the
 * HTML in outputFolder, convert it with DosCommandHelper, move the HTML to tempFolder and the PDF
 * to viewFolder, then start the PDF. getProgressReportModel merges up to four administration forms
 * sorted by assessment date, and getSectionList supplies the skill areas in display order. Every
 * query opens its own connection from SqlHelper, and every public method passes failures to
 * ExceptionHelper.LogAndThrowException.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Dravitec.Services
{
    /// <summary>
    /// Service that prepares and produces reports from the admininstration form
    /// </summary>
    public partial class ReportService
    {
        /// <summary>
        /// Returns a list of SingleInterventionTip's for the selected section and form
        /// </summary>
        /// <param name="formID">the form ID</param>
        /// <param name="sectionID">the section ID</param>
        /// <returns>the list</returns>
        public ObservableCollection<SingleInterventionTip> getInterventionTipsBySection(string formID, string sectionID)
        {
            ObservableCollection<SingleInterventionTip> all = new ObservableCollection<SingleInterventionTip>();
            string form = "";

            #region form

            // Maps the form ID to the value held in the Form column of the tips table. Both adult
            // variants, AdultO and AdultS, share the "Adult" tips. An ID not listed here leaves
            // form empty, and the query below still runs with that value.
            switch (formID)
            {
                case "AdultO":
                    form = "Adult";
                    break;

                case "AdultS":
                    form = "Adult";
                    break;

                case "PPC05":
                    form = "Parent/Primary Caregiver";
                    break;

                case "P521":
                    form = "Parent";
                    break;

                case "TDP25":
                    form = "Teacher/Daycare Provider";
                    break;

                case "T521":
                    form = "Teacher";
                    break;
            }

            #endregion form

            string section = "";

            #region section

            // Maps the section ID to the short code held in the Scale column. For example,
            // "HomeLiving" becomes "HLSL" and "Work" becomes "WKMO". The rows read back carry the
            // full section name from the Section column, not this code. These IDs are the same ten
            // that getSectionList orders.
            switch (sectionID)
            {
                case "Communication":
                    section = "Com";
                    break;

                case "CommunityUse":
                    section = "CU";
                    break;

                case "FunctionalAcademics":
                    section = "FA";
                    break;

                case "HealthAndSafety":
                    section = "HS";
                    break;

                case "HomeLiving":

                    section = "HLSL";
                    break;

                case "Leisure":

                    section = "LS";
                    break;

                case "SelfCare":
                    section = "SC";
                    break;

                case "SelfDirection":
                    section = "SD";
                    break;

                case "Social":
                    section = "Soc";
                    break;

                case "Work":
                    section = "WKMO";
                    break;
            }

            #endregion section

            try
            {
                string SQL1 = "SELECT * FROM DRAVITEC_InterventionTips ";
                // The mapped values are joined into the WHERE text. For formID "P521" and
                // sectionID "Social", the clause reads WHERE Form = 'Parent' AND Scale = 'Soc'.
                string SQL2 = " WHERE Form = '" + form + "' AND Scale = '" + section + "' ";
                string SQL3 = " ORDER BY ItemNo ASC";

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand comm = new SqlCommand(SQL1 + SQL2 + SQL3, conn))
                {
                    comm.CommandType = System.Data.CommandType.Text;
                    conn.Open();
                    // Rows arrive ordered by ItemNo. A NULL column leaves the matching property at
                    // its default, and the tip is still added to the list.
                    SqlDataReader reader = comm.ExecuteReader();
                    while (reader.Read())
                    {
                        SingleInterventionTip x = new SingleInterventionTip();
                        if (reader["ItemNo"] != DBNull.Value)
                            x.itemNo = Convert.ToInt32(reader["ItemNo"]);
                        if (reader["ItemText"] != DBNull.Value)
                            x.interventionTipItemName = reader["ItemText"].ToString();
                        if (reader["Section"] != DBNull.Value)
                            x.section = reader["Section"].ToString();
                        if (reader["InterventionTip"] != DBNull.Value)
                            x.interventionTipActivity = reader["InterventionTip"].ToString();

                        all.Add(x);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in building or running the query is handed to
                // ExceptionHelper.LogAndThrowException.
                ExceptionHelper.LogAndThrowException(ex);
            }

            return all;
        }

        /// <summary>
        /// Gets the list of intervention tips
        /// </summary>
        /// <param name="formID">the form</param>
        /// <param name="tipsList">the selected tips</param>
        /// <returns>the list</returns>
        public InterventionTipsModel getInterventionTipsList(string formID,
            ObservableCollection<SingleInterventionTip> tipsList)
        {
            // The returned model is what GenerateInterventionTipHtml consumes. That method groups
            // the tips by section in exactly the order produced here.
            InterventionTipsModel model = new InterventionTipsModel();
            model.InterventionTipsList = new ObservableCollection<SingleInterventionTip>();

            #region form

            string form = "";
            // Uses the same form mapping as getInterventionTipsBySection. The resulting name is
            // written into every OR clause built below.
            switch (formID)
            {
                case "AdultO":
                    form = "Adult";
                    break;

                case "AdultS":
                    form = "Adult";
                    break;

                case "PPC05":
                    form = "Parent/Primary Caregiver";
                    break;

                case "P521":
                    form = "Parent";
                    break;

                case "TDP25":
                    form = "Teacher/Daycare Provider";
                    break;

                case "T521":
                    form = "Teacher";
                    break;
            }

            #endregion form

            try
            {
                string SQL1 = "SELECT * FROM DRAVITEC_InterventionTips ";
                // Rows whose Form is 'Blank' are part of the result for any tipsList. When
                // tipsList is empty, they are the only rows requested.
                string SQL2 = " WHERE Form = 'Blank' ";
                List<SqlParameter> parameters = new List<SqlParameter>();
                int index = 0;
                // Each selected tip adds one OR clause with its own numbered parameters, so the
                // names never collide. For two Parent tips the clause grows to WHERE Form =
                // 'Blank' OR (Form = 'Parent' AND Section = @section0 AND ItemNo = @itemNo0) OR
                // (Form = 'Parent' AND Section = @section1 AND ItemNo = @itemNo1).
                foreach (SingleInterventionTip tip in tipsList)
                {
                    SQL2 += " OR (Form = '" + form + "' AND Section = @section" + index + " AND ItemNo = @itemNo" + index + ") ";
                    // A null section is sent as an empty string rather than as a null parameter
                    // value.
                    parameters.Add(new SqlParameter("@section" + index, tip.section ?? ""));
                    parameters.Add(new SqlParameter("@itemNo" + index, (object)tip.itemNo ?? DBNull.Value));
                    index++;
                }
                // Orders rows by a fixed rank of full section names, from Communication = 1
                // through Motor = 13, then by ItemNo. A section name outside this list gets a NULL
                // rank, which SQL Server sorts ahead of ranked values. GenerateInterventionTipHtml
                // relies on the rows of one section being adjacent.
                string SQL3 = " ORDER BY CASE Section " +
                    " WHEN 'Communication' THEN 1" +
                    " WHEN 'Community Use' THEN 2" +
                    " WHEN 'Functional Pre-Academics' THEN 3" +
                    " WHEN 'Functional Academics' THEN 4" +
                    " WHEN 'Home Living' THEN 5" +
                    " WHEN 'School Living' THEN 6" +
                    " WHEN 'Health and Safety' THEN 7" +
                    " WHEN 'Leisure' THEN 8" +
                    " WHEN 'Self-Care' THEN 9" +
                    " WHEN 'Self-Direction' THEN 10" +
                    " WHEN 'Social' THEN 11" +
                    " WHEN 'Work' THEN 12" +
                    " WHEN 'Motor' THEN 13 END, ItemNo ";

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand comm = new SqlCommand(SQL1 + SQL2 + SQL3, conn))
                {
                    comm.CommandType = System.Data.CommandType.Text;
                    // The command text refers to every @sectionN and @itemNoN name made in the
                    // loop, so the parameters must be attached before the reader runs.
                    comm.Parameters.AddRange(parameters.ToArray());
                    conn.Open();
                    SqlDataReader reader = comm.ExecuteReader();
                    while (reader.Read())
                    {
                        SingleInterventionTip x = new SingleInterventionTip();
                        if (reader["ItemNo"] != DBNull.Value)
                            x.itemNo = Convert.ToInt32(reader["ItemNo"]);
                        if (reader["Section"] != DBNull.Value)
                            x.section = reader["Section"].ToString();
                        if (reader["ItemText"] != DBNull.Value)
                            x.interventionTipItemName = reader["ItemText"].ToString();
                        if (reader["InterventionTip"] != DBNull.Value)
                            x.interventionTipActivity = reader["InterventionTip"].ToString();

                        model.InterventionTipsList.Add(x);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return model;
        }

        /// <summary>
        /// Returns the section header based on a section and a form
        /// </summary>
        /// <param name="form">the form</param>
        /// <param name="section">the section</param>
        public String getInterventionTipsSectionHeader(String form, string section)
        {
            // Stays empty when no row matches or when the matching TipHeader is NULL. In that case
            // the report prints an empty header paragraph.
            string tipHeader = "";
            try
            {
                string SQL1 = "SELECT * FROM DRAVITEC_TipHeader ";
                string SQL2 = " WHERE Form = @form AND Section = @section ";

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand comm = new SqlCommand(SQL1 + SQL2, conn))
                {
                    comm.CommandType = System.Data.CommandType.Text;
                    // A null form is sent as an empty string. The section is trimmed before use,
                    // so a null section raises a NullReferenceException here, inside the try.
                    comm.Parameters.AddWithValue("@form", form ?? "");
                    comm.Parameters.AddWithValue("@section", section.Trim());
                    conn.Open();
                    SqlDataReader reader = comm.ExecuteReader();
                    // If several rows match, each non-NULL TipHeader overwrites the one before it,
                    // so the last row read supplies the result.
                    while (reader.Read())
                    {
                        if (reader["TipHeader"] != DBNull.Value)
                            tipHeader = Convert.ToString(reader["TipHeader"]);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return tipHeader;
        }

        /// <summary>
        /// Generate Intervention tips for an administrationFormID and a list
        /// </summary>
        /// <param name="administrationFormID">the administration form id</param>
        /// <param name="tipsList">the selected tips</param>
        public void GenerateInterventionTips(int administrationFormID, ObservableCollection<SingleInterventionTip> tipsList)
        {
            // setup variables
            try
            {
                // The steps depend on each other in this order. The form is loaded first because
                // its FormID selects the tips, and the client and form feed the HTML. The HTML
                // file must exist in outputFolder before the conversion runs.
                AdministrationFormService afs = new AdministrationFormService();
                AdministrationFormModel adminForm = afs.GetAdministrationForm(administrationFormID);
                ClientModel client = afs.GetClientFromAdministrationForm(administrationFormID);
                InterventionTipsModel model = getInterventionTipsList(adminForm.FormID, tipsList);
                string htmlFilename = GenerateInterventionTipHtml(client, adminForm, model);
                string pdfFilename = "";

                // The converter reports the PDF name through the out parameter. Both names are
                // bare file names, so outputFolder, tempFolder and viewFolder are joined to them
                // directly and need a trailing path separator.
                DosCommandHelper.ConvertHtmlToPdf(htmlFilename, outputFolder, out pdfFilename);

                // The HTML is moved to tempFolder, and the PDF is moved to viewFolder, from where
                // it is opened.
                FileHelper.MoveFile(outputFolder + htmlFilename, tempFolder, htmlFilename);
                FileHelper.MoveFile(outputFolder + pdfFilename, viewFolder, pdfFilename);

                // Process.Start with a file path opens the PDF in whatever application is
                // registered for that file type.
                System.Diagnostics.Process.Start(viewFolder + pdfFilename);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Creates the InterventionTip Report in html
        /// </summary>
        /// <param name="client">>the client</param>
        /// <param name="formModel">>the form</param>
        /// <param name="model">>the GenerateInterventionModel</param>
        /// <returns>returns the name of the score html file created</returns>
        public string GenerateInterventionTipHtml(ClientModel client, AdministrationFormModel formModel, InterventionTipsModel model)
        {
            // Only the file name is returned. The file itself is written to outputFolder, where
            // GenerateInterventionTips looks for it.
            string filename = "";
            try
            {
                // Example: FormID "T521" with AdministrationFormID 42 gives
                // intervention_planning_report_T521_42.html. Regenerating the report for the same
                // form replaces that file.
                filename = "intervention_planning_report_"
                    + formModel.FormID
                    + "_" + formModel.AdministrationFormID + ".html";
                // Source file
                string htmlFilename = templateFolder + "InterventionTipsReport.html";

                //Load form and replaces contents of the report table.
                string strText = System.IO.File.ReadAllText(htmlFilename);
                // GetExamineeHtml returns the examinee block and sets examineeText through its out
                // parameter. For non-adult forms that text is lower-cased for {examinee}, so it
                // must not be null there.
                string examineeText = null;
                strText = strText.Replace("{examinee-section}", this.GetExamineeHtml(formModel.FormID, out examineeText));
                strText = strText.Replace("{assessment-info-section}", this.GetAssessmentInfoHtml());
                strText = strText.Replace("{examinee}",
                    (formModel.FormID == "AdultS" || formModel.FormID == "AdultO") ? "individual" : examineeText.ToLower());
                string form = "";
                string tipForm = "";
                string ageGroup = "";
                string colorCode = "";
                string backColorCode = "";
                string person = "";
                // Each form ID sets the printed form label, the age range, the header and light
                // background colour codes, and the word used for the person. The three display
                // placeholders take CSS display values, so only the matching occupation block
                // shows as a table. tipForm is the form name later passed to
                // getInterventionTipsSectionHeader. An ID outside these six leaves every value
                // empty and the display placeholders unreplaced.
                switch (formModel.FormID)
                {
                    case "AdultO":
                        form = "Adult-Other";
                        tipForm = "Adult";
                        ageGroup = "16-89";
                        colorCode = "C6E5D6";
                        backColorCode = "EAF5EF";
                        person = "individual";
                        strText = strText.Replace("{displayRaterOccupation}", "table");
                        strText = strText.Replace("{displayRespondentOccupation}", "none");
                        strText = strText.Replace("{displayTeacherOccupation}", "none");
                        break;

                    case "AdultS":
                        form = "Adult-Self";
                        tipForm = "Adult";
                        ageGroup = "16-89";
                        colorCode = "C6E5D6";
                        backColorCode = "EAF5EF";
                        person = "individual";
                        strText = strText.Replace("{displayRaterOccupation}", "table");
                        strText = strText.Replace("{displayRespondentOccupation}", "none");
                        strText = strText.Replace("{displayTeacherOccupation}", "none");
                        break;

                    case "PPC05":
                        form = "Parent/Primary Caregiver";
                        tipForm = "Parent/Primary Caregiver";
                        ageGroup = "0-5";
                        colorCode = "FEDABA";
                        backColorCode = "FFF1E4";
                        person = "child";
                        strText = strText.Replace("{displayRaterOccupation}", "none");
                        strText = strText.Replace("{displayRespondentOccupation}", "table");
                        strText = strText.Replace("{displayTeacherOccupation}", "none");
                        break;

                    case "P521":
                        form = "Parent";
                        tipForm = "Parent";
                        ageGroup = "5-21";
                        colorCode = "F4CACF";
                        backColorCode = "FBEBEC";
                        person = "individual";
                        strText = strText.Replace("{displayRaterOccupation}", "none");
                        strText = strText.Replace("{displayRespondentOccupation}", "table");
                        strText = strText.Replace("{displayTeacherOccupation}", "none");
                        break;

                    case "TDP25":
                        form = "Teacher/Daycare Provider";
                        tipForm = "Teacher/Daycare Provider";
                        colorCode = "CDEBF3";
                        ageGroup = "2-5";
                        backColorCode = "ECF7FA";
                        person = "child";
                        strText = strText.Replace("{displayRaterOccupation}", "none");
                        strText = strText.Replace("{displayRespondentOccupation}", "none");
                        strText = strText.Replace("{displayTeacherOccupation}", "table");
                        break;

                    case "T521":
                        form = "Teacher";
                        tipForm = "Teacher";
                        ageGroup = "5-21";
                        colorCode = "D6D2E9";
                        backColorCode = "EFEDF6";
                        person = "individual";
                        strText = strText.Replace("{displayRaterOccupation}", "none");
                        strText = strText.Replace("{displayRespondentOccupation}", "none");
                        strText = strText.Replace("{displayTeacherOccupation}", "table");
                        break;
                }
                strText = strText.Replace("{Footer}", this.getFooterText());
                // Adult forms get descriptive names, and the rest append " Form". For example,
                // "Parent" becomes "Parent Form", while an unmatched ID yields " Form".
                string formName = "";
                if (form == "Adult-Self")
                    formName = "Adult Form (Self-Report)";
                else if (form == "Adult-Other")
                    formName = "Adult Form (Rated by Others)";
                else
                    formName = form + " Form";
                strText = strText.Replace("{FormName}", formName);
                strText = strText.Replace("{AgeGroup}", ageGroup);
                strText = strText.Replace("{ColorCode}", colorCode);
                strText = strText.Replace("{ColorCodeLight}", backColorCode);
                strText = strText.Replace("{person}", person);

                // Two ages come from the same birth date: one as of today for {TodayAge}, and one
                // as of the assessment date for {AgeAtTesting}. Both texts are built from years
                // and months only; the day counts are not used.
                DateTime birthday = Convert.ToDateTime(client.DateOfBirth);
                int year = 0, month = 0, day = 0;
                AgeCalculationHelper.CalculateClientAge(System.DateTime.Today, birthday, out year, out month, out day, false);
                string DOBText = AgeCalculationHelper.GetAgeText(year, month);

                int rYear = 0, rMonth = 0, rDay = 0;
                AgeCalculationHelper.CalculateClientAge(formModel.AssessmentDate, birthday, out rYear, out rMonth, out rDay, false);
                string strReferralAge = AgeCalculationHelper.GetAgeText(rYear, rMonth);

                // Reads the first tip by index, so the model must hold at least one tip. With an
                // empty list an exception is raised here.
                string strSection = getInterventionTipsSectionHeader(tipForm, model.InterventionTipsList[0].section.ToString());

                // Derive client employement status
                string clientEmpStat = formModel.EmploymentStatus;
                // Example: "[Not Specified]" prints nothing, and "Other" with the description
                // "Volunteer" prints "Volunteer". "Other" with an empty description, like any
                // other status, prints as stored.
                if (clientEmpStat == "[Not Specified]")
                {
                    clientEmpStat = "";
                }
                else
                {
                    if (clientEmpStat == "Other" && formModel.EmploymentStatusDescription != "")
                        clientEmpStat = formModel.EmploymentStatusDescription;
                }

                // With a middle initial, the name prints as "First M. Last", with a period added
                // after the initial. Without one, it prints as "First Last".
                strText = strText.Replace("{ClientName}", client.MiddleInitial == null
                                                    ? client.FirstName + " " + client.LastName
                                                    : client.FirstName + " " + client.MiddleInitial + ". " + client.LastName);
                strText = strText.Replace("{AltClientId}", client.AlternateClientID);
                strText = strText.Replace("{Gender}", client.Gender);
                strText = strText.Replace("{Ethnicity}", client.Ethnicity == null ? "" : client.Ethnicity);
                strText = strText.Replace("{DateOfBirth}", DateControlHelper.getDateDisplayFormat(client.DateOfBirth));
                strText = strText.Replace("{TodayAge}", DOBText);
                strText = strText.Replace("{AgeAtTesting}", strReferralAge);
                strText = strText.Replace("{EmploymentStatus}", clientEmpStat);
                strText = strText.Replace("{YearsOfEducation}", formModel.EducationInYears == null ? "" : formModel.EducationInYears.ToString());
                strText = strText.Replace("{Occupation}", formModel.Occupation);
                // The "[Not Specified]" choice prints as an empty string for grade and state, the
                // same way it does for employment status.
                strText = strText.Replace("{Grade}", formModel.Grade == "[Not Specified]" ? "" : formModel.Grade);
                strText = strText.Replace("{City}", formModel.City);
                strText = strText.Replace("{State}", formModel.State == "[Not Specified]" ? "" : formModel.State);
                strText = strText.Replace("{School}", formModel.School);
                strText = strText.Replace("{DisablingCondition}", formModel.AnyDisablingConditionsDescription);
                strText = strText.Replace("{DateOfAssessment}", DateControlHelper.getDateDisplayFormat(formModel.AssessmentDate));
                strText = strText.Replace("{DateOfReport}", DateControlHelper.getDateDisplayFormat(System.DateTime.Now));

                // Respondent occupation only for non-self-report forms
                if (formModel.FormID == "AdultS")
                {
                    // The self-report form has no separate rater, so the respondent name,
                    // occupation and relationship are all blanked.
                    strText = strText.Replace("{Respondent}", "");
                    strText = strText.Replace("{RespondentOccupation}", "");
                    strText = strText.Replace("{Relationship}", "");
                }
                else
                {
                    // Other forms print the rater's first and last names joined by a space, along
                    // with the rater's stated occupation.
                    strText = strText.Replace("{Respondent}", formModel.RaterFirstName + " " + formModel.RaterLastName);
                    strText = strText.Replace("{RespondentOccupation}", formModel.RaterOccupation);

                    string clientRelToClient = formModel.RelationshipToClient;
                    // Relationship follows the employment-status rule. "[Not Specified]" is
                    // blanked, and "Other" or "Other service provider" is replaced by its
                    // description whenever that description is not null.
                    if (formModel.RelationshipToClient == "[Not Specified]")
                    {
                        clientRelToClient = "";
                    }
                    if (formModel.RelationshipToClient == "Other" || formModel.RelationshipToClient == "Other service provider")
                    {
                        if (formModel.RelationshipToClientDescription != null)
                            clientRelToClient = formModel.RelationshipToClientDescription;
                    }
                    strText = strText.Replace("{Relationship}", clientRelToClient);
                }

                // Builds the tip tables in one pass, starting a new block whenever the section
                // changes. This assumes the tips of one section are adjacent, which the ordering
                // in getInterventionTipsList provides.
                string tipsRow = "";
                string lastSection = model.InterventionTipsList[0].section.ToString();
                // Counts the tips written so far. Zero marks the first tip, which opens a block
                // even though its section equals lastSection.
                int oneTime = 0;

                foreach (SingleInterventionTip sitem in model.InterventionTipsList)
                {
                    // Example with sections A, A, B: the first A opens block A with its row, the
                    // second A only adds a row, and B closes A's table, inserts a page break and
                    // opens block B.
                    if (sitem.section != lastSection || oneTime == 0)
                    {
                        // Fetches this section's header text from the database once per block,
                        // using the tipForm chosen in the switch above.
                        strSection = getInterventionTipsSectionHeader(tipForm, sitem.section);

                        if (oneTime > 0)
                        {
                            // Closes the previous section's intervention table and forces a page
                            // break before the next section's title.
                            tipsRow += "</tbody></table><p style=\"page-break-after:always;\"></p> ";
                        }
                        tipsRow += "<p class=\"sectionTitle\">" + sitem.section + " Adaptive Skill Area</p>";
                        tipsRow += "<table width=\"100%\" cellspacing=\"0\" cellpadding=\"5\" class=\"sectionTextTable\">" +
                               "<tbody><tr><td>" +
                               "<p class=\"respondentText\">" + strSection + "</p>" +
                                "</td></tr></tbody></table>";
                        // Community Use gets an extra page break between its header text and its
                        // tip table.
                        if (sitem.section == "Community Use")
                        {
                            tipsRow += "<p style=\"page-break-after:always;\"></p> ";
                        }

                        // Opens the intervention table with its three-column heading and the
                        // block's first tip row. The tbody is left open so that later tips of the
                        // same section can append rows.
                        tipsRow += "<div class=\"sectionTipTitle\">" +
                                sitem.section +
                            "</div>" +
                            "<table cellpadding=\"5\" cellspacing=\"0\" width=\"100%\" class=\"interventionTable\">" +
                            "<thead><tr><th style=\"width: 10%; border-right: 2px solid white;\">ABAS-3<br />Item<br />Number</th>" +
                            "<th style=\"width: 20%; border-right: 2px solid white;\">ABAS-3 Item</th><th style=\"width: 70%;\">Intervention Activity</th>" +
                            "</tr></thead>" +
                            "<tbody><tr>" +
                            "<td class=\"itemno\">" + sitem.itemNo + "</td><td class=\"item\">" + sitem.interventionTipItemName + "</td><td class=\"activity\">" + sitem.interventionTipActivity + "</td>" +
                            "</tr>";
                        // Remembering the section sends the following tips of the same section to
                        // the plain-row branch.
                        lastSection = sitem.section;
                    }
                    else
                        tipsRow += "<tr>" +
                               "<td class=\"itemno\">" + sitem.itemNo + "</td><td class=\"item\">" + sitem.interventionTipItemName + "</td><td class=\"activity\">" + sitem.interventionTipActivity + "</td>" +
                               "</tr>";
                    oneTime++;
                }
                // Closes the table left open by the last block.
                tipsRow += "</tbody></table>";

                strText = strText.Replace("{newRow}", tipsRow);

                //finally write to html page

                string file = outputFolder + filename;
                // Any earlier file with this name is deleted first. FileMode.Create would truncate
                // it in any case.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                using (FileStream fs = new FileStream(file, FileMode.Create))
                {
                    // Encoding.UTF8 writes a byte-order mark at the start of the file, ahead of
                    // the template text.
                    using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                    {
                        w.WriteLine(strText);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return filename;
        }

        /// <summary>
        /// Reads every row of the Section table into SectionModel items, with the ten SectionIDs
        /// ordered from Communication through Work. These are the same IDs that
        /// getInterventionTipsBySection maps to scale codes.
        /// </summary>
        public SectionsModel getSectionList()
        {
            SectionsModel model = new SectionsModel();
            try
            {
                model.sections = new ObservableCollection<SectionModel>();

                try
                {
                    string SQL1 = "SELECT * FROM Section ";
                    // A SectionID outside the ten listed gets a NULL rank, which SQL Server places
                    // before the ranked rows.
                    string SQL2 = " ORDER BY CASE SectionID " +
                    " WHEN 'Communication' THEN 1" +
                    " WHEN 'CommunityUse' THEN 2" +
                    " WHEN 'FunctionalAcademics' THEN 3" +
                    " WHEN 'HomeLiving' THEN 4" +
                    " WHEN 'HealthAndSafety' THEN 5" +
                    " WHEN 'Leisure' THEN 6" +
                    " WHEN 'SelfCare' THEN 7" +
                    " WHEN 'SelfDirection' THEN 8" +
                    " WHEN 'Social' THEN 9" +
                    " WHEN 'Work' THEN 10 END ";

                    using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString()))
                    using (SqlCommand comm = new SqlCommand(SQL1 + SQL2, conn))
                    {
                        comm.CommandType = System.Data.CommandType.Text;
                        conn.Open();
                        SqlDataReader reader = comm.ExecuteReader();
                        while (reader.Read())
                        {
                            SectionModel x = new SectionModel();
                            if (reader["SectionID"] != DBNull.Value)
                                x.sectionID = reader["SectionID"].ToString();
                            if (reader["SectionName"] != DBNull.Value)
                                x.sectionName = reader["SectionName"].ToString();

                            model.sections.Add(x);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The inner handler records the message through ExceptionLogService and
                    // rethrows. The outer catch then passes the same exception on to
                    // ExceptionHelper.LogAndThrowException.
                    ExceptionLogService els = new ExceptionLogService();
                    els.InsertExceptionLog(ex.Message);
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return model;
        }

        /// <summary>
        /// Creates a PDF for Generated Progress reports
        /// </summary>
        /// <param name="administrationFormID1">the id of the first administration form</param>
        /// <param name="administrationFormID2">the id of the second administration form</param>
        /// <param name="administrationFormID3">the id of the third administration form, 0 if none</param>
        /// <param name="administrationFormID4">the id of the fourth administration form, 0 if none</param>
        public void GenerateProgressReport(int administrationFormID1, int administrationFormID2, int administrationFormID3 = 0, int administrationFormID4 = 0)
        {
            try
            {
                // The last two IDs default to 0, which means no form. After the model is built,
                // the steps match GenerateInterventionTips: HTML written to outputFolder, PDF
                // conversion, both files moved, and the PDF opened.
                ProgressReportModel reportModel = getProgressReportModel(administrationFormID1, administrationFormID2, administrationFormID3, administrationFormID4);

                string htmlFilename = GenerateProgressReportHtml(reportModel);
                string pdfFilename = "";

                DosCommandHelper.ConvertHtmlToPdf(htmlFilename, outputFolder, out pdfFilename);

                FileHelper.MoveFile(outputFolder + htmlFilename, tempFolder, htmlFilename);
                FileHelper.MoveFile(outputFolder + pdfFilename, viewFolder, pdfFilename);

                Process.Start(viewFolder + pdfFilename);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// gets the Progress Report Model for a list of the administration forms ordered by assessment date
        /// </summary>
        /// <param name="administrationFormID1">the id of the first administration form</param>
        /// <param name="administrationFormID2">the id of the second administration form</param>
        /// <param name="administrationFormID3">the id of the third administration form, 0 if none</param>
        /// <param name="administrationFormID4">the id of the fourth administration form, 0 if none</param>
        /// <returns>ProgressReportModel</returns>
        public ProgressReportModel getProgressReportModel(int administrationFormID1, int administrationFormID2, int administrationFormID3, int administrationFormID4)
        {
            ProgressReportModel model = new ProgressReportModel();
            try
            {
                AdministrationFormService afs = new AdministrationFormService();

                // The IDs are stored in the order given, while the report rows below are sorted by
                // date.
                model.FormID1 = administrationFormID1;
                model.FormID2 = administrationFormID2;
                model.FormID3 = administrationFormID3;
                model.FormID4 = administrationFormID4;
                List<ReportModel> ordermodel = new List<ReportModel>();
                model.ProgressReportListModel = new ObservableCollection<ReportModel>();
                // Zero IDs are skipped. Each nonzero ID contributes one ReportModel loaded through
                // getProgressReportData.
                if (administrationFormID1 != 0) ordermodel.Add(getProgressReportData(administrationFormID1));
                if (administrationFormID2 != 0) ordermodel.Add(getProgressReportData(administrationFormID2));
                if (administrationFormID3 != 0) ordermodel.Add(getProgressReportData(administrationFormID3));
                if (administrationFormID4 != 0) ordermodel.Add(getProgressReportData(administrationFormID4));
                // Sorting by AssessmentDate puts the earliest administration first. OrderBy is
                // stable, so forms with equal dates keep the order of the arguments.
                ordermodel = ordermodel.OrderBy(a => a.AssessmentDate).ToList();
                model.ProgressReportListModel = new ObservableCollection<ReportModel>();
                foreach (ReportModel item in ordermodel)
                {
                    model.ProgressReportListModel.Add(item);
                }

                // derive these only from the first form
                ClientModel client = afs.GetClientFromAdministrationForm(model.ProgressReportListModel[0].AdministrationFormID);

                // The client, form name, titles and warnings all come from the earliest form
                // alone. The list is indexed at 0, so at least one nonzero ID is required.
                string form = "";
                string ageGroup = "";
                // These defaults apply to any form the switch does not change. For example, PPC05
                // turns the academics title into "Functional Pre-Academics*" and appends * to
                // Community Use and Home Living, which ties them to the InfantWarning text.
                model.CUTitle = "Community Use";
                model.FATitle = "Functional Academics";
                model.HLTitle = "Home Living";
                model.MOTitle = "Work";
                model.InfantWarning = "";
                model.person = "individual";
                model.persons = "individuals";
                switch (model.ProgressReportListModel[0].FormID)
                {
                    case "AdultO":
                        form = "Adult-Other";
                        ageGroup = "16-89";
                        break;

                    case "AdultS":
                        form = "Adult-Self";
                        ageGroup = "16-89";
                        break;

                    case "PPC05":
                        form = "Parent/Primary Caregiver";
                        ageGroup = "0-5";
                        model.FATitle = "Functional Pre-Academics*";
                        model.MOTitle = "Motor";
                        model.CUTitle += "*";
                        model.HLTitle += "*";
                        model.InfantWarning = "*For infants younger than one year, the Community Use, Functional Pre-Academics, and Home Living skill areas are not completed by the rater.";
                        model.person = "child";
                        model.persons = "children";
                        break;

                    case "P521":
                        form = "Parent";
                        ageGroup = "5-21";
                        // ParentWarning is set only for P521 and T521. Other forms keep whatever
                        // value the new model holds.
                        model.ParentWarning = "Note: Work is not included in the GAC or adaptive domains.";
                        break;

                    case "TDP25":
                        form = "Teacher/Daycare Provider";
                        ageGroup = "2-5";
                        model.FATitle = "Functional Pre-Academics";
                        model.HLTitle = "School Living";
                        model.MOTitle = "Motor";
                        model.person = "child";
                        model.persons = "children";
                        break;

                    case "T521":
                        form = "Teacher";
                        ageGroup = "5-21";
                        model.HLTitle = "School Living";
                        model.ParentWarning = "Note: Work is not included in the GAC or adaptive domains.";
                        break;
                }
                // Uses the same naming rule as the intervention report: the adult variants get
                // descriptive names, and the others append " Form".
                if (form == "Adult-Self")
                    model.FormName = "Adult Form (Self-Report)";
                else if (form == "Adult-Other")
                    model.FormName = "Adult Form (Rated by Others)";
                else
                    model.FormName = form + " Form";
                model.AgeGroup = ageGroup;
                //fill in client info
                model.ClientName = client.MiddleInitial == null ? client.FirstName + " " + client.LastName : client.FirstName + " " + client.MiddleInitial + ". " + client.LastName;
                // A null alternate ID becomes an empty string, while Ethnicity is copied as it is.
                // Gender is converted with ToString, so it must not be null.
                model.AlternateClientID = client.AlternateClientID == null ? "" : client.AlternateClientID;
                model.DateOfReport = DateControlHelper.getDateDisplayFormat(System.DateTime.Now);
                model.DateOfBirth = DateControlHelper.getDateDisplayFormat(client.DateOfBirth);
                model.Gender = client.Gender.ToString();
                model.Ethnicity = client.Ethnicity;
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            return model;
        }
    }
}
