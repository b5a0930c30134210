/*
 * Exports assessment records for one form type and date range to a delimited text file, returns
 * whether any record was written, and passes the count out. ExportData first builds a header line
 * whose labels change with the form type. It then queries the joined administration, form and
 * client tables and writes one line per row, keeping the header's column layout and leaving fields
 * empty where a form type has no value. Every field, header or data, goes through
 * ExportFieldHelper, which formats nulls, dates and bits, quotes strings on request and appends
 * the delimiter. That delimiter lives in an instance field set at the start of each ExportData
 * call, so the helper relies on ExportData setting it first, and calls on one instance share it.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Dravitec.Models;
using Dravitec.Helpers;
using System.IO;
using System.Data.SqlClient;

namespace Dravitec.Services
{
    /// <summary>
    /// The service that handle data exporting
    /// </summary>
    public class ExportService
    {
        /// <summary>
        /// Separator appended after every field by ExportFieldHelper; it is assigned only inside
        /// ExportData, from the model's delimiter option, and keeps its value between calls on the
        /// same instance.
        /// </summary>
        private string FieldDelimiter;

        /// <summary>
        /// Writes the header and data rows to model.FilePathAndName and returns true only when at
        /// least one row was read; numRecs carries the number of data rows written, excluding the
        /// header.
        /// </summary>
        public bool ExportData(ExportDataOptionsModel model, out int numRecs)
        {
            // The out parameter is assigned before anything can throw, so it holds 0 if the export
            // fails before the first row.
            numRecs = 0;
            // Constructing the writer from a path creates the file or truncates an existing one,
            // so a query that returns no rows still leaves an empty file behind; the finally block
            // disposes the writer.
            StreamWriter sw = new StreamWriter(model.FilePathAndName);

            try
            {
                StringBuilder sb = new StringBuilder();
                string hdrStr, lblType, livingLblType, workLblType;
                SqlConnection conn;
                string cmdStr;
                SqlCommand opCommand;
                SqlDataReader rdr;

                // Get field delimiter
                switch (model.FieldDelimiter)
                {
                    // Only these three options assign the separator; any other value leaves
                    // FieldDelimiter as it was, which is null on a fresh instance, and appending
                    // null adds nothing, so fields would then run together.
                    case eExportFieldDelimiter.Comma:
                        FieldDelimiter = ",";
                        break;

                    case eExportFieldDelimiter.Semicolon:
                        FieldDelimiter = ";";
                        break;

                    case eExportFieldDelimiter.Tab:
                        FieldDelimiter = "\t";
                        break;
                }

                // Build CSV header
                sb.Append(ExportFieldHelper("Client Record ID", true));
                // Header labels are passed with isStr true, so each is quoted and followed by the
                // separator, e.g. with Semicolon this yields "Client ID"; on the line.
                sb.Append(ExportFieldHelper("Client ID", true));
                sb.Append(ExportFieldHelper("First Name", true));
                sb.Append(ExportFieldHelper("Middle Initial", true));
                sb.Append(ExportFieldHelper("Last Name", true));
                sb.Append(ExportFieldHelper("Gender", true));
                // Only the wording of the date-of-birth label depends on the form type; each
                // listed type gets exactly one column here, and the data row always fills it from
                // DateOfBirth.
                switch (model.FormType)
                {
                    case FormValidationHelper.eFormType.P521:
                    case FormValidationHelper.eFormType.PPC05:
                    case FormValidationHelper.eFormType.TDP25:
                        sb.Append(ExportFieldHelper("Child's Date of Birth", true));
                        break;
                    case FormValidationHelper.eFormType.T521:
                        sb.Append(ExportFieldHelper("Student's Date of Birth", true));
                        break;
                    case FormValidationHelper.eFormType.AdultO:
                    case FormValidationHelper.eFormType.AdultS:
                        sb.Append(ExportFieldHelper("Client's Date of Birth", true));
                        break;
                }
                
                // From here on each header column must sit at the same position as its value in
                // the data row below; adding, removing or reordering a label here requires the
                // same change in the row-building code.
                sb.Append(ExportFieldHelper("Home Language", true));
                sb.Append(ExportFieldHelper("Race/Ethnicity", true));
                sb.Append(ExportFieldHelper("Disabling Condition", true));
                sb.Append(ExportFieldHelper("Disabling Condition Description", true));
                sb.Append(ExportFieldHelper("Assessment ID", true));
                sb.Append(ExportFieldHelper("Form Type", true));
                sb.Append(ExportFieldHelper("Admin Date", true));


                // Employment Status & Education
                switch (model.FormType)
                {
                    // The "n/a" labels are placeholders that keep the column count fixed at four
                    // for every form type; the matching data fields are written as empty values.
                    case FormValidationHelper.eFormType.PPC05:
                    case FormValidationHelper.eFormType.TDP25:
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        break;
                    case FormValidationHelper.eFormType.T521:
                    case FormValidationHelper.eFormType.P521:
                        sb.Append(ExportFieldHelper("Employment Status", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        break;
                    case FormValidationHelper.eFormType.AdultO:
                    case FormValidationHelper.eFormType.AdultS:
                        // Only the adult forms get all four employment and education columns; the
                        // row code reads EmploymentStatus, EmploymentStatusDescription,
                        // EducationInYears and Occupation in this order.
                        sb.Append(ExportFieldHelper("Employment Status", true));
                        sb.Append(ExportFieldHelper("Employment Status Description", true));
                        sb.Append(ExportFieldHelper("Client's Education in Years", true));
                        sb.Append(ExportFieldHelper("Client's Occupation", true));
                        break;
                }

                // Grade & School Information
                if (model.FormType == FormValidationHelper.eFormType.AdultO ||
                    model.FormType == FormValidationHelper.eFormType.AdultS)
                {
                    // All N/A for Adult form
                    sb.Append(ExportFieldHelper("n/a", true));
                    sb.Append(ExportFieldHelper("n/a", true));
                    sb.Append(ExportFieldHelper("n/a", true));
                    sb.Append(ExportFieldHelper("n/a", true));
                }
                else
                {
                    // Non-adult forms report grade and school location; these map to the Grade,
                    // School, City and State columns of the query.
                    sb.Append(ExportFieldHelper("Grade", true));
                    sb.Append(ExportFieldHelper("School Name", true));
                    sb.Append(ExportFieldHelper("School City", true));
                    sb.Append(ExportFieldHelper("School State", true));
                }

                // Relationship
                switch (model.FormType)
                {
                    // All form types use seven columns here, filled from the same rater fields:
                    // first and last name come from RaterFirstName and RaterLastName whether
                    // labelled parent, teacher or rater.
                    case FormValidationHelper.eFormType.P521:
                    case FormValidationHelper.eFormType.PPC05:
                        sb.Append(ExportFieldHelper("Parent's First Name", true));
                        sb.Append(ExportFieldHelper("Parent's Last Name", true));
                        sb.Append(ExportFieldHelper("Parent's Occupation", true));
                        sb.Append(ExportFieldHelper("Number of Siblings", true));
                        // This fifth slot holds SubjectTeach for T521 only, so every other form
                        // type shows "n/a" here and gets an empty value in the row.
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("Relationship to Child", true));
                        sb.Append(ExportFieldHelper("Relationship to Child Description", true));
                        break;
                    case FormValidationHelper.eFormType.TDP25:
                        sb.Append(ExportFieldHelper("Teacher's First Name", true));
                        sb.Append(ExportFieldHelper("Teacher's Last Name", true));
                        // For the teacher forms the third column comes from NumberOfYearsAsTeacher
                        // and the fourth from TeacherDurationToTheChild, while parent forms use
                        // RaterOccupation and NumberOfSiblingsAtHome.
                        sb.Append(ExportFieldHelper("Number of Years as Teacher", true));
                        sb.Append(ExportFieldHelper("Length of Time as Teacher to Child", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("Relationship to Child", true));
                        sb.Append(ExportFieldHelper("Relationship to Child Description", true));
                        break;
                    case FormValidationHelper.eFormType.T521:
                        sb.Append(ExportFieldHelper("Teacher's First Name", true));
                        sb.Append(ExportFieldHelper("Teacher's Last Name", true));
                        sb.Append(ExportFieldHelper("Number of Years as Teacher", true));
                        sb.Append(ExportFieldHelper("Length of Time as Teacher to Student", true));
                        sb.Append(ExportFieldHelper("Subjects Taught", true));
                        sb.Append(ExportFieldHelper("Relationship to Student", true));
                        sb.Append(ExportFieldHelper("Relationship to Student Description", true));
                        break;
                    case FormValidationHelper.eFormType.AdultO:
                    case FormValidationHelper.eFormType.AdultS:
                        sb.Append(ExportFieldHelper("Rater's First Name", true));
                        sb.Append(ExportFieldHelper("Rater's Last Name", true));
                        sb.Append(ExportFieldHelper("Rater's Occupation", true));
                        sb.Append(ExportFieldHelper("Rater's Age", true));
                        sb.Append(ExportFieldHelper("n/a", true));
                        sb.Append(ExportFieldHelper("Relationship to Client", true));
                        sb.Append(ExportFieldHelper("Relationship to Client Description", true));
                        break;
                }

                // Scale Score
                sb.Append(ExportFieldHelper("Communication Raw Score", true));
                sb.Append(ExportFieldHelper("Communication Skipped", true));
                sb.Append(ExportFieldHelper("Communication Guessed", true));

                // TDP25 has no community use scale, so its three raw columns and its scaled column
                // later become placeholders with empty data.
                if (model.FormType == FormValidationHelper.eFormType.TDP25)
                {
                    sb.Append(ExportFieldHelper("n/a", true));
                    sb.Append(ExportFieldHelper("n/a", true));
                    sb.Append(ExportFieldHelper("n/a", true));
                }
                else
                {
                    sb.Append(ExportFieldHelper("Community Use Raw Score", true));
                    sb.Append(ExportFieldHelper("Community Use Skipped", true));
                    sb.Append(ExportFieldHelper("Community Use Guessed", true));
                }

                // The label chosen here is reused for the scaled-score header, but the data always
                // come from the FunctionalAcademics columns whatever the wording.
                lblType = "Academics";
                if (model.FormType == FormValidationHelper.eFormType.PPC05 ||
                    model.FormType == FormValidationHelper.eFormType.TDP25)
                {
                    lblType = "Pre-Academics";
                }
                sb.Append(ExportFieldHelper("Functional " + lblType + " Raw Score", true));
                sb.Append(ExportFieldHelper("Functional " + lblType + " Skipped", true));
                sb.Append(ExportFieldHelper("Functional " + lblType + " Guessed", true));


                // T521 and TDP25 call this scale School Living; both labels are filled from the
                // HomeLiving columns and from HLSLScaledScore.
                livingLblType = "Home";
                if (model.FormType == FormValidationHelper.eFormType.T521 ||
                    model.FormType == FormValidationHelper.eFormType.TDP25)
                {
                    livingLblType = "School";
                }
                sb.Append(ExportFieldHelper(livingLblType + " Living Raw Score", true));
                sb.Append(ExportFieldHelper(livingLblType + " Living Skipped", true));
                sb.Append(ExportFieldHelper(livingLblType + " Living Guessed", true));

                sb.Append(ExportFieldHelper("Health & Safety Raw Score", true));
                sb.Append(ExportFieldHelper("Health & Safety Skipped", true));
                sb.Append(ExportFieldHelper("Health & Safety Guessed", true));
                sb.Append(ExportFieldHelper("Leisure Raw Score", true));
                sb.Append(ExportFieldHelper("Leisure Skipped", true));
                sb.Append(ExportFieldHelper("Leisure Guessed", true));
                sb.Append(ExportFieldHelper("Self-Care Raw Score", true));
                sb.Append(ExportFieldHelper("Self-Care Skipped", true));
                sb.Append(ExportFieldHelper("Self-Care Guessed", true));
                sb.Append(ExportFieldHelper("Self-Direction Raw Score", true));
                sb.Append(ExportFieldHelper("Self-Direction Skipped", true));
                sb.Append(ExportFieldHelper("Self-Direction Guessed", true));
                sb.Append(ExportFieldHelper("Social Raw Score", true));
                sb.Append(ExportFieldHelper("Social Skipped", true));
                sb.Append(ExportFieldHelper("Social Guessed", true));

                // PPC05 and TDP25 call the last scale Motor, the others Work; the row always reads
                // the Motor columns and WKMOScaledScore for either label.
                workLblType = "Work";
                if (model.FormType == FormValidationHelper.eFormType.PPC05 ||
                    model.FormType == FormValidationHelper.eFormType.TDP25)
                {
                    workLblType = "Motor";
                }
                
                sb.Append(ExportFieldHelper(workLblType + " Raw Score", true));
                sb.Append(ExportFieldHelper(workLblType + " Skipped", true));
                sb.Append(ExportFieldHelper(workLblType + " Guessed", true));

                // Scaled Score
                sb.Append(ExportFieldHelper("Communication Scaled Score", true));

                // The placeholder keeps the ten scaled-score columns aligned with the row, where
                // TDP25 writes an empty value instead of CUScaledScore.
                if (model.FormType == FormValidationHelper.eFormType.TDP25)
                {
                    sb.Append(ExportFieldHelper("n/a", true));
                }
                else
                {
                    sb.Append(ExportFieldHelper("Community Use Scaled Score", true));
                }
                
                sb.Append(ExportFieldHelper("Functional " + lblType + " Scaled Score", true));
                sb.Append(ExportFieldHelper(livingLblType + " Living Scaled Score", true));
                sb.Append(ExportFieldHelper("Health & Safety Scaled Score", true));
                sb.Append(ExportFieldHelper("Leisure Scaled Score", true));
                sb.Append(ExportFieldHelper("Self-Care Scaled Score", true));
                sb.Append(ExportFieldHelper("Self-Direction Scaled Score", true));
                sb.Append(ExportFieldHelper("Social Scaled Score", true));
                sb.Append(ExportFieldHelper(workLblType + " Scaled Score", true));

                // Composite
                sb.Append(ExportFieldHelper("GAC Composite Score", true));
                sb.Append(ExportFieldHelper("Conceptual Composite Score", true));
                sb.Append(ExportFieldHelper("Social Composite Score", true));
                sb.Append(ExportFieldHelper("Practical Composite Score", true));
                // The last label already ends with a separator, so the line finishes with a
                // trailing delimiter before the newline, and data rows do the same.
                sb.Append(Environment.NewLine);

                // Keep header, it is written with the first record
                hdrStr = sb.ToString();
 
                // Write data to CSV
                conn = new SqlConnection(SqlHelper.GetConnectionString());
                // Disposing the connection at the end of this block closes it together with the
                // reader opened on it.
                using (conn)
                {
                    sb = new StringBuilder();
                    // Columns are read by name below, so their order in this list does not matter,
                    // but each name used in the row code must appear here.
                    sb.Append("SELECT C.ClientId, AlternateClientID, ");
                    sb.Append("FirstName, MiddleInitial, LastName,");
                    sb.Append("Gender, DateOfBirth, Language, Ethnicity,");
                    sb.Append("DisablingCondition, DisablingConditionDescription, AF.AdministrationFormID, F.FormName, AssessmentDate, ");
                    sb.Append("Grade, School, City, State, ");
                    sb.Append("EmploymentStatus, EmploymentStatusDescription, EducationInYears, Occupation, ");
                    sb.Append("RaterOccupation, ");
                    sb.Append("NumberOfYearsAsTeacher, ");
                    sb.Append("NumberOfSiblingsAtHome, ");
                    sb.Append("TeacherDurationToTheChild, ");
                    sb.Append("RaterAge, ");
                    sb.Append("SubjectTeach, ");
                    sb.Append("RaterFirstName, RaterLastName, ");
                    sb.Append("RaterRelationshipToClient, RaterRelationshipToClientDescription, ");
                    sb.Append("CommunicationScore, CommunicationSkippedItems, CommunicationGuessedItems, ");
                    sb.Append("CommunityUseScore, CommunityUseSkippedItems, CommunityUseGuessedItems, ");
                    sb.Append("FunctionalAcademicsScore, FunctionalAcademicsSkippedItems, FunctionalAcademicsGuessedItems, ");
                    sb.Append("HomeLivingScore, HomeLivingSkippedItems, HomeLivingGuessedItems, ");
                    sb.Append("HealthAndSafetyScore, HealthAndSafetySkippedItems, HealthAndSafetyGuessedItems, ");
                    sb.Append("LeisureScore, LeisureSkippedItems, LeisureGuessedItems, ");
                    sb.Append("SelfCareScore, SelfCareSkippedItems, SelfCareGuessedItems, ");
                    sb.Append("SelfDirectionScore, SelfDirectionSkippedItems, SelfDirectionGuessedItems, ");
                    sb.Append("SocialScore, SocialSkippedItems, SocialGuessedItems, ");
                    sb.Append("MotorScore, MotorSkippedItems, MotorGuessedItems, ");
                    sb.Append("ComScaledScore, CUScaledScore, ");
                    sb.Append("FAScaledScore, HLSLScaledScore, HSScaledScore, LSScaledScore, SCScaledScore, SDScaledScore, SocScaledScore, WKMOScaledScore, ");
                    sb.Append("GACCompositeScore, ConceptualCompositeScore, SocialCompositeScore, PracticalCompositeScore ");
                    sb.Append("FROM AdministrationForm AF ");
                    sb.Append("INNER JOIN Form F ON AF.FormID = F.FormID ");
                    sb.Append("INNER JOIN Administration A ON AF.AdministrationID = A.AdministrationID ");
                    sb.Append("INNER JOIN Client C ON A.ClientID = C.ClientID ");
                    // One form type and a half-open date range are selected, and ordering by
                    // AssessmentDate makes the output run from oldest to newest assessment.
                    sb.Append("WHERE AF.FormID = @FormID ");
                    sb.Append("AND AssessmentDate >= @FromDate AND AssessmentDate < @ToDate ");
                    sb.Append("ORDER BY AssessmentDate");
                    cmdStr = sb.ToString();

                    opCommand = new SqlCommand(cmdStr, conn);
                    using (opCommand)
                    {
                        opCommand.CommandType = CommandType.Text;
                        // The form ID is matched against the enum member's name, such as the text
                        // P521, not its numeric value.
                        opCommand.Parameters.AddWithValue("@FormID", model.FormType.ToString());
                        opCommand.Parameters.AddWithValue("@FromDate", model.FormFromDate);
                        // Adding one day to the upper bound and comparing with < includes the
                        // whole last day: with a midnight ToDate of day D the bound becomes
                        // midnight of D+1, so an assessment at any time on D qualifies.
                        opCommand.Parameters.AddWithValue("@ToDate", model.FormToDate.AddDays(1));
                        // The connection opens only after the command and its parameters are
                        // ready, and stays open while the reader is consumed.
                        conn.Open();

                        rdr = opCommand.ExecuteReader();
                        while (rdr.Read())
                        {
                            // numRecs is still 0 only on the first row read, which makes this the
                            // single point where the header is written.
                            if (numRecs == 0)
                            {
                                sw.Write(hdrStr);
                            }

                            // Build CSV row
                            sb = new StringBuilder();
                            // The two identifiers are written unquoted; ClientId fills the Client
                            // Record ID column and AlternateClientID fills Client ID.
                            sb.Append(ExportFieldHelper(rdr["ClientId"]));
                            sb.Append(ExportFieldHelper(rdr["AlternateClientID"]));
                            // When names are excluded, three empty unquoted fields keep the
                            // columns aligned with the header's name labels.
                            if (model.IncludeExamineeName)
                            {
                                sb.Append(ExportFieldHelper(rdr["FirstName"], true)); // String
                                sb.Append(ExportFieldHelper(rdr["MiddleInitial"], true)); // String
                                sb.Append(ExportFieldHelper(rdr["LastName"], true)); // String
                            }
                            else
                            {
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                sb.Append(ExportFieldHelper(DBNull.Value));
                            }

                            sb.Append(ExportFieldHelper(rdr["Gender"], true)); // String
                            // Dates go through the display formatter; a null date falls through to
                            // the empty-string branch and, since isStr is true, becomes two quote
                            // marks.
                            sb.Append(ExportFieldHelper(rdr["DateOfBirth"], true, true)); // Date
                            sb.Append(ExportFieldHelper(rdr["Language"], true)); // String
                            sb.Append(ExportFieldHelper(rdr["Ethnicity"], true)); // String
                            // The bit column becomes Yes or No, with a null value reported as No.
                            sb.Append(ExportFieldHelper(rdr["DisablingCondition"], false, false, true)); // bit
                            sb.Append(ExportFieldHelper(rdr["DisablingConditionDescription"], true)); // String
                            sb.Append(ExportFieldHelper(rdr["AdministrationFormID"])); // Int
                            sb.Append(ExportFieldHelper(rdr["FormName"], true)); // String
                            sb.Append(ExportFieldHelper(rdr["AssessmentDate"], true, true)); // Date

                            // Employment Status & Education
                            switch (model.FormType)
                            {
                                // These empty fields line up with the four "n/a" employment labels
                                // written for PPC05 and TDP25.
                                case FormValidationHelper.eFormType.PPC05:
                                case FormValidationHelper.eFormType.TDP25:
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    break;
                                case FormValidationHelper.eFormType.T521:
                                case FormValidationHelper.eFormType.P521:
                                    // For T521 and P521 only the status column carries data; the
                                    // other three positions stay empty to match the header
                                    // placeholders.
                                    sb.Append(ExportFieldHelper(rdr["EmploymentStatus"], true)); // String
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                    break;
                                case FormValidationHelper.eFormType.AdultO:
                                case FormValidationHelper.eFormType.AdultS:
                                    sb.Append(ExportFieldHelper(rdr["EmploymentStatus"], true)); // String
                                    sb.Append(ExportFieldHelper(rdr["EmploymentStatusDescription"], true)); // String
                                    sb.Append(ExportFieldHelper(rdr["EducationInYears"])); // Int
                                    sb.Append(ExportFieldHelper(rdr["Occupation"], true)); // String
                                    break;
                            }

                            // Grade & School Information
                            if (model.FormType == FormValidationHelper.eFormType.AdultO ||
                                model.FormType == FormValidationHelper.eFormType.AdultS)
                            {
                                // All N/A for Adult form
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                // Adult rows leave the four grade and school positions empty,
                                // matching the "n/a" labels of the header.
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                sb.Append(ExportFieldHelper(DBNull.Value));
                            }
                            else
                            {
                                sb.Append(ExportFieldHelper(rdr["Grade"], true)); // String
                                sb.Append(ExportFieldHelper(rdr["School"], true)); // String
                                sb.Append(ExportFieldHelper(rdr["City"], true)); // String
                                sb.Append(ExportFieldHelper(rdr["State"], true)); // String
                            }

                            // These two fields sit under the parent, teacher or rater name labels
                            // depending on the form type.
                            sb.Append(ExportFieldHelper(rdr["RaterFirstName"], true)); // String
                            sb.Append(ExportFieldHelper(rdr["RaterLastName"], true)); // String

                            // Rater Occupation
                            switch (model.FormType)
                            {
                                // The third relationship column holds an occupation for adult and
                                // parent forms and a years-as-teacher count for the two teacher
                                // forms, matching the header's switch.
                                case FormValidationHelper.eFormType.AdultO:
                                case FormValidationHelper.eFormType.AdultS:
                                case FormValidationHelper.eFormType.P521:
                                case FormValidationHelper.eFormType.PPC05:
                                    sb.Append(ExportFieldHelper(rdr["RaterOccupation"], true)); // String
                                    break;
                                case FormValidationHelper.eFormType.T521:
                                case FormValidationHelper.eFormType.TDP25:
                                    sb.Append(ExportFieldHelper(rdr["NumberOfYearsAsTeacher"])); // Int
                                    break;
                            }

                            // Duration to child
                            switch (model.FormType)
                            {
                                // The fourth column is the sibling count for parent forms, the
                                // time with the child or student for teacher forms, and the
                                // rater's age for adult forms.
                                case FormValidationHelper.eFormType.P521:
                                case FormValidationHelper.eFormType.PPC05:
                                    sb.Append(ExportFieldHelper(rdr["NumberOfSiblingsAtHome"])); // Int
                                    break;
                                case FormValidationHelper.eFormType.T521:
                                case FormValidationHelper.eFormType.TDP25:
                                    sb.Append(ExportFieldHelper(rdr["TeacherDurationToTheChild"])); // Int
                                    break;
                                case FormValidationHelper.eFormType.AdultO:
                                case FormValidationHelper.eFormType.AdultS:
                                    sb.Append(ExportFieldHelper(rdr["RaterAge"])); // Int
                                    break;
                            }

                            // Subjects Taught
                            if (model.FormType == FormValidationHelper.eFormType.T521)
                            {
                                sb.Append(ExportFieldHelper(rdr["SubjectTeach"], true)); // String
                            }
                            else
                            {
                                // Every form other than T521 writes an empty field here, filling
                                // the "n/a" slot of the relationship block.
                                sb.Append(ExportFieldHelper(DBNull.Value));
                            }
                            
                            sb.Append(ExportFieldHelper(rdr["RaterRelationshipToClient"], true)); // String
                            sb.Append(ExportFieldHelper(rdr["RaterRelationshipToClientDescription"], true)); // String

                            // Scale Score
                            sb.Append(ExportFieldHelper(rdr["CommunicationScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["CommunicationSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["CommunicationGuessedItems"])); // Int

                            // TDP25 writes three empty fields instead of the community use scores,
                            // mirroring its header placeholders.
                            if (model.FormType == FormValidationHelper.eFormType.TDP25)
                            {
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                sb.Append(ExportFieldHelper(DBNull.Value));
                                sb.Append(ExportFieldHelper(DBNull.Value));
                            }
                            else
                            {
                                sb.Append(ExportFieldHelper(rdr["CommunityUseScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["CommunityUseSkippedItems"])); // Int
                                sb.Append(ExportFieldHelper(rdr["CommunityUseGuessedItems"])); // Int
                            }

                            // The remaining raw-score triples follow the header order: functional
                            // academics, living, health and safety, leisure, self-care,
                            // self-direction, social, then motor or work.
                            sb.Append(ExportFieldHelper(rdr["FunctionalAcademicsScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["FunctionalAcademicsSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["FunctionalAcademicsGuessedItems"])); // Int

                            // The HomeLiving columns fill both the Home Living and School Living
                            // labels.
                            sb.Append(ExportFieldHelper(rdr["HomeLivingScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["HomeLivingSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["HomeLivingGuessedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["HealthAndSafetyScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["HealthAndSafetySkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["HealthAndSafetyGuessedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["LeisureScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["LeisureSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["LeisureGuessedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SelfCareScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SelfCareSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SelfCareGuessedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SelfDirectionScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SelfDirectionSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SelfDirectionGuessedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SocialScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SocialSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["SocialGuessedItems"])); // Int
                            // The Motor columns fill both the Motor and Work labels.
                            sb.Append(ExportFieldHelper(rdr["MotorScore"])); // Int
                            sb.Append(ExportFieldHelper(rdr["MotorSkippedItems"])); // Int
                            sb.Append(ExportFieldHelper(rdr["MotorGuessedItems"])); // Int

                            // Only export scores when user chooses InputDataAndScores
                            if (model.DataOptions == eExportDataOptions.InputDataAndScores)
                            {
                                // Scaled Score
                                sb.Append(ExportFieldHelper(rdr["ComScaledScore"])); // Int

                                // When scores are excluded, this whole block is skipped and rows
                                // end after the raw scores while the header still lists the scaled
                                // and composite columns.
                                if (model.FormType == FormValidationHelper.eFormType.TDP25)
                                {
                                    sb.Append(ExportFieldHelper(DBNull.Value));
                                }
                                else
                                {
                                    sb.Append(ExportFieldHelper(rdr["CUScaledScore"])); // Int
                                }
                                sb.Append(ExportFieldHelper(rdr["FAScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["HLSLScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["HSScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["LSScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["SCScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["SDScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["SocScaledScore"])); // Int
                                sb.Append(ExportFieldHelper(rdr["WKMOScaledScore"])); // Int

                            
                                // Composite
                                sb.Append(ExportFieldHelper(rdr["GACCompositeScore"])); // Double
                                // The composite scores are written through ToString like the
                                // integers, without quoting.
                                sb.Append(ExportFieldHelper(rdr["ConceptualCompositeScore"])); // Double
                                sb.Append(ExportFieldHelper(rdr["SocialCompositeScore"])); // Double
                                sb.Append(ExportFieldHelper(rdr["PracticalCompositeScore"])); // Double
                            }

                            // The newline follows the trailing separator of the last field, as in
                            // the header line.
                            sb.Append(Environment.NewLine);
                            // Each row is written as soon as it is read, so memory use does not
                            // grow with the number of records.
                            sw.Write(sb.ToString());

                            // The counter advances only after a row is written, so it equals the
                            // data lines in the file and drives both the header check and the
                            // return value.
                            numRecs++;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Log and throw exception
                ExceptionHelper.LogAndThrowException(ex);
            }

            finally
            {
                // Disposing in finally flushes and closes the file on every path, so rows already
                // written remain even if a later row throws.
                sw.Dispose();
            }

            // An export with zero matching rows reports false while leaving an empty file at the
            // target path.
            return numRecs > 0;
        }

        // Helper function for building CSV field
        private string ExportFieldHelper(object dbField, bool isStr=false, bool isDate=false, bool isBit=false)
        {
            // Formats one field and appends the separator; isDate takes precedence over isBit, and
            // any exception raised while formatting is passed to the logging helper.
            string outStr = null;

            try
            {
                // DBNull.Value is a single shared instance, so the reference comparison reliably
                // detects a database null; null dates skip this branch and become empty strings.
                if (isDate && dbField != DBNull.Value)
                {
                    DateTime dt;
                    // Parsing goes through ToString, so a DateTime value round-trips through its
                    // text form under the current culture before reaching the display formatter.
                    if (DateTime.TryParse(dbField.ToString(), out dt))
                    {
                        outStr = DateControlHelper.getDateDisplayFormat(dt);
                    }
                    else
                    {
                        // A non-null value that fails to parse is written as the literal text
                        // error rather than stopping the export.
                        outStr = "error";
                    }
                }
                else if (isBit)
                {
                    // A non-null value must be a boolean for the cast to succeed; a null gives No,
                    // false gives No and true gives Yes.
                    outStr = (dbField == DBNull.Value || (bool)dbField == false) ? "No" : "Yes";
                }
                else
                {
                    // Every other value uses its ToString result, and null becomes an empty
                    // string, e.g. an integer 42 yields 42 and DBNull yields nothing.
                    outStr = (dbField == DBNull.Value) ? "" : dbField.ToString();
                }

                // Quoting wraps the formatted text, including an empty one, so a null string field
                // becomes "" while a null numeric field stays empty.
                outStr = (isStr) ? "\"" + outStr + "\"" : outStr;
                // Every field, including the last of a line, ends with the separator, e.g. with
                // Comma an unquoted 42 becomes 42, and a DBNull becomes a lone comma.
                outStr += FieldDelimiter;
            }

            catch (Exception ex)
            {
                // Log and throw exception
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Returns the formatted field, or null when formatting threw and the logging helper
            // returned without rethrowing.
            return outStr;
        }
    }
}
