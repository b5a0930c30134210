/*
 * Tests ExportService.ExportData end to end. Each test creates a client and an administration
 * through TestDb, inserts AdministrationForm rows with raw SQL, exports to a temporary file and
 * checks the lines read back. The Export helper asserts the success flag and the record count
 * before returning the lines, and deletes the file whether or not an assertion fails. The export
 * selects on form type and assessment date only, so each test places its forms in a date range no
 * other test uses. Fields are found by their position after the line is split on the delimiter.
 */
using System;
using System.IO;
using System.Linq;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The export of assessment data to a delimited file (ExportService.ExportData). The export
    /// dialog is missing from src, so the options are set here as that dialog would set them.
    /// Each test uses its own assessment dates, since the export selects on form type and date only.
    /// </summary>
    [Collection("Database")]
    public class ExportTests
    {
        /// <summary>
        /// The expected rows format this date with DateControlHelper.getDateDisplayFormat, so the
        /// check follows the display format instead of a fixed one.
        /// </summary>
        private static readonly DateTime Birth = new DateTime(1995, 3, 14);

        [Fact]
        public void ExportWritesTheHeaderAndOneRowPerFormInDateOrderWithTheChosenDelimiter()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
            int clientId;
            int adminId = NewClientAndAdministration(tag, out clientId);
            // The later form is inserted first, so the row order in the file shows the export
            // sorts by assessment date and not by insertion order.
            int later = InsertForm(adminId, "P521", new DateTime(2003, 5, 20));
            int earlier = InsertForm(adminId, "P521", new DateTime(2003, 5, 10));

            string[] lines = Export(eExportFieldDelimiter.Semicolon, eExportDataOptions.InputData, true,
                FormValidationHelper.eFormType.P521, new DateTime(2003, 5, 1), new DateTime(2003, 5, 31), 2);

            // One header line plus one line for each matching form.
            Assert.Equal(3, lines.Length);
            string[] header = lines[0].Split(';');
            // Every header title, the last one included, is followed by the delimiter, so
            // splitting gives 73 titles and an empty 74th field.
            Assert.Equal(74, header.Length);
            Assert.Equal("", header[73]);
            Assert.Equal(new[] { "\"Client Record ID\"", "\"Client ID\"", "\"First Name\"", "\"Middle Initial\"", "\"Last Name\"",
                "\"Gender\"", "\"Child's Date of Birth\"", "\"Home Language\"", "\"Race/Ethnicity\"", "\"Disabling Condition\"",
                "\"Disabling Condition Description\"", "\"Assessment ID\"", "\"Form Type\"", "\"Admin Date\"" }, header.Take(14));
            Assert.Equal("\"Parent's Occupation\"", header[24]);
            Assert.Equal("\"Number of Siblings\"", header[25]);
            Assert.Equal("\"Work Raw Score\"", header[56]);
            Assert.Equal("\"Practical Composite Score\"", header[72]);

            // Text values are quoted. The client ID, alternate ID, the Yes for the disabling
            // condition, the sibling count and the thirty domain counts are not. The thirty
            // numbers are InsertForm's ten score, skipped and guessed triples in column order, and
            // the delimiter after the last one makes an input-data row 60 fields long. {0} and {1}
            // are filled below with each form's ID and display-formatted date.
            string expected = string.Join(";", clientId, tag, "\"Ann\"", "\"B\"", "\"Lee" + tag + "\"", "\"Female\"",
                "\"" + DateControlHelper.getDateDisplayFormat(Birth) + "\"", "\"English\"", "\"Asian\"", "Yes", "\"Asthma\"",
                "{0}", "\"Parent (Ages 5-21)\"", "\"{1}\"", "\"Student\"", "", "", "", "\"3\"", "\"Elm School\"", "\"Austin\"", "\"TX\"",
                "\"Rita\"", "\"Lee\"", "\"Nurse\"", "2", "", "\"Mother\"", "\"Birth mother\"",
                "101;1;2;102;3;4;103;5;6;104;7;8;105;9;10;106;11;12;107;13;14;108;15;16;109;17;18;110;19;20") + ";";
            // The earlier form comes first, matching the assessment-date order.
            Assert.Equal(string.Format(expected, earlier, DateControlHelper.getDateDisplayFormat(new DateTime(2003, 5, 10))), lines[1]);
            Assert.Equal(string.Format(expected, later, DateControlHelper.getDateDisplayFormat(new DateTime(2003, 5, 20))), lines[2]);
        }

        [Fact]
        public void ScoresAreExportedOnlyWhenChosenAndTheNameIsLeftOutWhenNotWanted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
            int clientId;
            // One form gets scaled scores 11 to 20 for the ten domains and composites 91 to 94,
            // written through the service's scaled-score update.
            int formId = InsertForm(NewClientAndAdministration(tag, out clientId), "P521", new DateTime(2004, 6, 15));
            new AdministrationFormService().UpdateAdministrationFormScaledScore(new AdministrationFormScaledScoreModel
            {
                AdministrationFormID = formId, ComScaledScore = 11, CUScaledScore = 12, FAScaledScore = 13, HLSLScaledScore = 14,
                HSScaledScore = 15, LSScaledScore = 16, SCScaledScore = 17, SDScaledScore = 18, SocScaledScore = 19,
                WKMOScaledScore = 20, GACCompositeScore = 91, ConceptualCompositeScore = 92, SocialCompositeScore = 93,
                PracticalCompositeScore = 94
            });
            DateTime from = new DateTime(2004, 6, 1), to = new DateTime(2004, 6, 30);

            // Tab delimiter, scores included, name left out.
            string[] row = Export(eExportFieldDelimiter.Tab, eExportDataOptions.InputDataAndScores, false,
                FormValidationHelper.eFormType.P521, from, to, 1)[1].Split('\t');
            // With scores included, a row is as wide as the header: 73 fields plus the empty one
            // after the trailing tab.
            Assert.Equal(74, row.Length);
            // Without the name, the first name, middle initial and last name are empty fields that
            // keep their positions, so the gender is still at index 5.
            Assert.Equal(new[] { clientId.ToString(), tag, "", "", "", "\"Female\"" }, row.Take(6));
            // The fourteen score columns start at index 59, right after the thirty input counts,
            // and are followed by the empty trailing field.
            Assert.Equal(new[] { "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "91", "92", "93", "94", "" }, row.Skip(59));

            row = Export(eExportFieldDelimiter.Comma, eExportDataOptions.InputData, true,
                FormValidationHelper.eFormType.P521, from, to, 1)[1].Split(',');
            // With input data only, the row stops after the counts: 59 fields plus the trailing
            // empty one makes 60, although the header keeps all 73 titles.
            Assert.Equal(60, row.Length);
            Assert.Equal("\"Ann\"", row[2]);
            // The last triple's skipped and guessed counts end the row.
            Assert.Equal(new[] { "19", "20", "" }, row.Skip(57));
        }

        [Fact]
        public void OnlyFormsOfTheChosenTypeAssessedWithinTheDateRangeAreExported()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
            int clientId;
            int adminId = NewClientAndAdministration(tag, out clientId);
            // Forms one day before and one day after the range surround the two on its bounds,
            // which shows both bounds are inclusive and that nothing outside them is taken.
            InsertForm(adminId, "P521", new DateTime(2005, 2, 28));
            int onFrom = InsertForm(adminId, "P521", new DateTime(2005, 3, 1));
            int onTo = InsertForm(adminId, "P521", new DateTime(2005, 3, 31));
            InsertForm(adminId, "P521", new DateTime(2005, 4, 1));
            // A teacher form inside the range must not appear in the parent export.
            int teacher = InsertForm(adminId, "T521", new DateTime(2005, 3, 15));
            DateTime from = new DateTime(2005, 3, 1), to = new DateTime(2005, 3, 31);

            string[] lines = Export(eExportFieldDelimiter.Comma, eExportDataOptions.InputData, true,
                FormValidationHelper.eFormType.P521, from, to, 2);
            // Index 11 holds the form's ID, so the exported forms are identified by it.
            Assert.Equal(new[] { onFrom.ToString(), onTo.ToString() }, lines.Skip(1).Select(l => l.Split(',')[11]));

            lines = Export(eExportFieldDelimiter.Comma, eExportDataOptions.InputData, true,
                FormValidationHelper.eFormType.T521, from, to, 1);
            string[] header = lines[0].Split(','), row = lines[1].Split(',');
            // The teacher form renames the birth-date column and puts teaching experience and
            // subjects at indexes 24 to 26, where the parent form has occupation and siblings.
            Assert.Equal("\"Student's Date of Birth\"", header[6]);
            Assert.Equal(new[] { "\"Number of Years as Teacher\"", "\"Length of Time as Teacher to Student\"", "\"Subjects Taught\"" },
                header.Skip(24).Take(3));
            Assert.Equal(teacher.ToString(), row[11]);
            Assert.Equal("\"Teacher (Ages 5-21)\"", row[12]);
            // These come from NumberOfYearsAsTeacher, TeacherDurationToTheChild and SubjectTeach
            // in InsertForm; the duration is stored as text yet exported unquoted.
            Assert.Equal(new[] { "7", "8", "\"Math\"" }, row.Skip(24).Take(3));
            // Score titles also depend on the form type: index 38 is School Living for the teacher
            // form.
            Assert.Equal("\"School Living Raw Score\"", header[38]);
        }

        [Fact]
        public void AnExportWithoutMatchingFormsLeavesAnEmptyFileAndReportsNoRecords()
        {
            string file = Path.GetTempFileName();
            try
            {
                int numRecs;
                // A year with no forms: ExportData returns false, reports zero records and leaves
                // the temporary file empty, with no header written.
                bool found = new ExportService().ExportData(new ExportDataOptionsModel
                {
                    FilePathAndName = file, FieldDelimiter = eExportFieldDelimiter.Comma,
                    DataOptions = eExportDataOptions.InputDataAndScores, IncludeExamineeName = true,
                    FormType = FormValidationHelper.eFormType.AdultS,
                    FormFromDate = new DateTime(1901, 1, 1), FormToDate = new DateTime(1901, 12, 31)
                }, out numRecs);

                Assert.False(found);
                Assert.Equal(0, numRecs);
                Assert.Equal(0, new FileInfo(file).Length);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Runs one export into a fresh temporary file, asserts the returned flag and the expected
        /// record count, and returns the file's lines.
        /// </summary>
        private static string[] Export(eExportFieldDelimiter delimiter, eExportDataOptions data, bool withName,
            FormValidationHelper.eFormType formType, DateTime from, DateTime to, int expectedRecs)
        {
            string file = Path.GetTempFileName();
            try
            {
                int numRecs;
                Assert.True(new ExportService().ExportData(new ExportDataOptionsModel
                {
                    FilePathAndName = file, FieldDelimiter = delimiter, DataOptions = data, IncludeExamineeName = withName,
                    FormType = formType, FormFromDate = from, FormToDate = to
                }, out numRecs));
                Assert.Equal(expectedRecs, numRecs);
                return File.ReadAllLines(file);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A client and an administration as CreateClientPage and CreateAdministrationPage save them.
        private static int NewClientAndAdministration(string tag, out int clientId)
        {
            clientId = TestDb.NewClient(new ClientModel
            {
                AlternateClientID = tag, FirstName = "Ann", MiddleInitial = "B", LastName = "Lee" + tag, Email = "",
                Gender = "Female", Ethnicity = "Asian", Language = "English", DateOfBirth = Birth, IsActive = true
            });
            // The title carries the tag and the description is empty.
            return TestDb.NewAdministration(clientId, "ABAS-3 " + tag, "");
        }

        // AdministrationFormService.InsertAdministrationForm names Application.Current, so the form goes in here.
        private static int InsertForm(int adminId, string formType, DateTime assessed)
        {
            // Inserts one form of the given type and assessment date with fixed rater, school and
            // score values. Each domain is a triple of score, skipped items and guessed items,
            // with scores 101 to 110 and counts 1 to 20. It then returns the highest
            // AdministrationFormID under the administration.
            const string sql = "INSERT INTO AdministrationForm (AdministrationID, FormID, Title, AssessmentDate, EducationInYears, Occupation, "
                + "EmploymentStatus, DisablingCondition, DisablingConditionDescription, Grade, School, City, [State], "
                + "RaterFirstName, RaterLastName, RaterAge, NumberOfSiblingsAtHome, RaterOccupation, NumberOfYearsAsTeacher, "
                + "TeacherDurationToTheChild, SubjectTeach, RaterRelationshipToClient, RaterRelationshipToClientDescription, "
                + "CommunicationScore, CommunicationSkippedItems, CommunicationGuessedItems, CommunityUseScore, CommunityUseSkippedItems, "
                + "CommunityUseGuessedItems, FunctionalAcademicsScore, FunctionalAcademicsSkippedItems, FunctionalAcademicsGuessedItems, "
                + "HomeLivingScore, HomeLivingSkippedItems, HomeLivingGuessedItems, HealthAndSafetyScore, HealthAndSafetySkippedItems, "
                + "HealthAndSafetyGuessedItems, LeisureScore, LeisureSkippedItems, LeisureGuessedItems, SelfCareScore, SelfCareSkippedItems, "
                + "SelfCareGuessedItems, SelfDirectionScore, SelfDirectionSkippedItems, SelfDirectionGuessedItems, SocialScore, "
                + "SocialSkippedItems, SocialGuessedItems, MotorScore, MotorSkippedItems, MotorGuessedItems) VALUES "
                + "(@p0, @p1, 'Form', @p2, 12, 'Clerk', 'Student', 1, 'Asthma', '3', 'Elm School', 'Austin', 'TX', "
                + "'Rita', 'Lee', 44, '2', 'Nurse', 7, '8', 'Math', 'Mother', 'Birth mother', "
                + "101, 1, 2, 102, 3, 4, 103, 5, 6, 104, 7, 8, 105, 9, 10, 106, 11, 12, 107, 13, 14, 108, 15, 16, 109, 17, 18, 110, 19, 20); "
                + "SELECT MAX(AdministrationFormID) FROM AdministrationForm WHERE AdministrationID = @p0";
            // The arguments bind in order to @p0, @p1 and @p2.
            return Convert.ToInt32(TestDb.Scalar(sql, adminId, formType, assessed));
        }
    }
}
