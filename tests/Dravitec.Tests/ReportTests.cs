/*
 * Builds each report through the steps the program's report methods take once ages are known. A
 * model is filled by hand, and an HTML builder fills a template, writes it into the program folder
 * and returns its file name. Each test reads that file back, looks for values in their table cells
 * and uses Tokens to check that no placeholder in braces was left unfilled. ToPdf then runs the
 * converter, moves the HTML to temp and the PDF to reports, and checks the PDF header. Database
 * rows, norm and text rows included, are each test's own, and alternate IDs carry a GUID fragment
 * so file names do not clash.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dravitec.Helpers;
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The report jobs: the steps of each report that run without WPF, on norm and text rows of the test's own,
    /// through the program's HTML builders and its HTML-to-PDF call (wkhtmltopdf), as the report methods join them.
    /// The report methods themselves and their models stop at AgeCalculationHelper.CalculateClientAge.
    /// </summary>
    [Collection("Database")]
    public class ReportTests
    {
        // the program's folders: <exe dir>\ and <exe dir>\temp\, <exe dir>\reports\ (MONO_IOMAP=all maps the backslashes)
        // the area, composite and domain-comparison tokens of the ScoringReport<Form>Bottom.html tables
        private const string ScoreTokens = @"^\{((Communication|CommunityUse|FunctionalAcademics|HomeLiving|SchoolLiving|HealthAndSafety|Leisure|SelfCare|SelfDirection|Social|Work|Motor)"
            + @"(RawScore|GACScaledScore|ConceptualScaledScore|SocialScaledScore|ScaledScore|MissingSymbol|ConceptualMissingSymbol|SocialMissingSymbol)"
            + @"|(GAC|Conceptual|Social|Practical)(ScaledScoreSum|StandardScore|PercentileRank|ConfidenceInterval)"
            + @"|(ConceptualSocial|ConceptualPractical|SocialPractical)(StandardScore1|StandardScore2|StandardScoreDifference|CriticalValue|05LevelText))\}$";
        /// <summary>
        /// The program folder, found from the assembly that holds ReportService: builders write
        /// their HTML here, templates sit under Content\Templates, and temp and reports lie below
        /// it.
        /// </summary>
        private static readonly string ExeDir = Path.GetDirectoryName(typeof(ReportService).Assembly.Location);
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets a fresh ReportService.
        /// </summary>
        private readonly ReportService service = new ReportService();

        [Fact]
        public void PrintingAllOfAClientsNotesMakesAPdfOfThemInTheReportsFolder()
        {
            // A short GUID fragment makes the alternate ID, and so the file name built from it,
            // unique to this run.
            string alt = "N" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var clients = new ClientService();
            int clientId = TestDb.NewClient(new ClientModel { AlternateClientID = alt, FirstName = "Noor", LastName = "Haddad", Gender = "Female", DateOfBirth = new DateTime(2009, 6, 2), IsActive = true });
            // The first note spans two lines, so the test can see how a line break is written into
            // the HTML.
            clients.InsertClientNote(new ClientNoteModel { ClientID = clientId, Note = "Met the mother." + Environment.NewLine + "Rating forms handed out." });
            clients.InsertClientNote(new ClientNoteModel { ClientID = clientId, Note = "Forms returned complete." });

            // GeneratePrintAllNotes: GetClient (it calls CalculateClientAge, so the client is filled here as it would fill it), GetClientNotes
            var client = new ClientModel { ClientID = clientId, AlternateClientID = alt, ClientName = "Noor Haddad", Gender = "Female", DateOfBirth = new DateTime(2009, 6, 2) };
            // Two notes go in and two come back.
            client.ClientNotes = clients.GetClientNotes(clientId);
            Assert.Equal(2, client.ClientNotes.Count);

            // true selects the all-notes report; the return value is a file name relative to the
            // program folder, not a full path.
            string html = clients.GeneratePrintAllNotesHtml(client, true);

            // For all notes, the name is clientNotes_ plus the alternate ID.
            Assert.Equal("clientNotes_" + alt + ".html", html);
            string text = File.ReadAllText(Path.Combine(ExeDir, html));
            Assert.Contains("<td>" + alt + "</td>", text);
            Assert.Contains("<td>Noor Haddad</td>", text);
            // The date is formatted through DateControlHelper, so the assertion follows whatever
            // display format the program uses.
            Assert.Contains("<td>" + DateControlHelper.getDateDisplayFormat(new DateTime(2009, 6, 2)) + "</td>", text);
            // The line break inside the first note is written as <br />.
            Assert.Contains("Met the mother.<br />Rating forms handed out.", text);
            Assert.Contains("<div class=\"noteTextDiv\">Forms returned complete.</div>", text);
            // No placeholder is left unfilled.
            Assert.Empty(Tokens(text));

            string pdf = ToPdf(html);
            Assert.True(File.Exists(Path.Combine(ExeDir, "temp", html)));
            // The PDF name starts with the HTML name's stem and an underscore, followed by further
            // text.
            Assert.StartsWith("clientNotes_" + alt + "_", pdf);
        }

        [Fact]
        public void PrintingOneNoteNamesTheFileAfterTheNoteAndHoldsOnlyThatNote()
        {
            string alt = "N" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var clients = new ClientService();
            int clientId = TestDb.NewClient(new ClientModel { AlternateClientID = alt, FirstName = "Ivo", LastName = "Brandt", Gender = "Male", DateOfBirth = new DateTime(1980, 1, 20), IsActive = true });
            clients.InsertClientNote(new ClientNoteModel { ClientID = clientId, Note = "First visit." });
            clients.InsertClientNote(new ClientNoteModel { ClientID = clientId, Note = "Second visit." });
            // The note ID is looked up by its text within this client.
            int noteId = Convert.ToInt32(TestDb.Scalar("SELECT ClientNoteID FROM ClientNote WHERE ClientID = " + clientId + " AND Note = 'Second visit.'"));

            // GeneratePrintNote: GetClient (CalculateClientAge), then the one note from GetClientNote
            var client = new ClientModel { ClientID = clientId, AlternateClientID = alt, ClientName = "Ivo Brandt", Gender = "Male", DateOfBirth = new DateTime(1980, 1, 20) };
            // The single-note report gets a collection holding only that note.
            client.ClientNotes = new ObservableCollection<ClientNoteModel> { clients.GetClientNote(noteId) };
            // false selects the single-note report, whose file name adds the note ID: clientNote_,
            // the alternate ID, an underscore, the note ID.
            string html = clients.GeneratePrintAllNotesHtml(client, false);

            Assert.Equal("clientNote_" + alt + "_" + noteId + ".html", html);
            string text = File.ReadAllText(Path.Combine(ExeDir, html));
            Assert.Contains("Second visit.", text);
            // The client's other note stays out.
            Assert.DoesNotContain("First visit.", text);
            Assert.Empty(Tokens(text));
        }

        [Fact]
        public void ScoringAFormLooksUpItsNormsStoresTheScoresAndFillsTheScoreTables()
        {
            // a Parent form (P521) for a child of 10 years 3 months; Leisure has three skipped items
            string alt = "S" + Guid.NewGuid().ToString("N").Substring(0, 12);
            int clientId = TestDb.NewClient(new ClientModel { AlternateClientID = alt, FirstName = "Ben", LastName = "Okafor", Gender = "Male", DateOfBirth = new DateTime(2010, 1, 10), IsActive = true });
            int administrationId = TestDb.NewAdministration(clientId, "ABAS-3 started", null);
            // InsertAdministrationForm names Application.Current, so the form is stored with an INSERT of the test's own
            TestDb.Execute("INSERT INTO AdministrationForm (AdministrationID, FormID, AssessmentDate, CommunicationScore, CommunicationSkippedItems, "
                + "LeisureScore, LeisureSkippedItems, ConfidenceInterval) VALUES (" + administrationId + ", 'P521', '2020-04-15', 50, 0, 30, 3, 90)");
            // The new administration has only the one form just stored, with Leisure's 3 skipped
            // items; this scalar is its ID.
            int formId = Convert.ToInt32(TestDb.Scalar("SELECT AdministrationFormID FROM AdministrationForm WHERE AdministrationID = " + administrationId));
            // Scale codes, raw scores and scaled scores are parallel arrays, so index i belongs to
            // one skill area; for example, HLSL has raw 42 and scaled 8.
            string[] scales = { "Com", "CU", "FA", "HLSL", "HS", "LS", "SC", "SD", "Soc" };
            int[] raws = { 50, 40, 45, 42, 38, 30, 55, 44, 47 };
            int[] scaled = { 10, 9, 11, 8, 12, 7, 10, 9, 13 };
            for (int i = 0; i < scales.Length; i++)
                TestDb.Execute("INSERT INTO DRAVITEC_ScaledScore (Form, AgeGroup, Scale, RawScore, ScaledScore) VALUES ('Parent', '10y0m-10y3m', '" + scales[i] + "', " + raws[i] + ", " + scaled[i] + ")");
            // Composite rows keyed by sum: Conceptual 30 is Com 10 + FA 11 + SD 9, and Practical
            // 39 is CU 9 + HLSL 8 + HS 12 + SC 10.
            TestDb.Execute("INSERT INTO DRAVITEC_NORMS (Form, AgeGroup, GACDomainName, SumOfScaleScore, StandardScore, Percentile, CI90Description, CI95Description) VALUES "
                + "('Parent', '10y', 'Conceptual', 30, 100, '50', '94-106', '92-108'), ('Parent', '10y', 'Practical', 39, 97, '42', '91-103', '89-105')");

            // GetReportData's lookups, after CalculateClientAge has given 10 years 3 months
            string scaledGroup = service.getScaledScoreAgeGroup("Parent", 10, 3);
            string normsGroup = service.getNormsAgeGroup("Parent", 10, 3);
            Assert.Equal("10y0m-10y3m", scaledGroup);
            // The same age gives a four-month band for scaled scores and a one-year label for
            // norms.
            Assert.Equal("10y", normsGroup);
            // Each scale's own raw score is picked by index; -1 skipped items does not block the
            // look-up.
            int?[] found = scales.Select((s, i) => service.getScaledScores("Parent", scaledGroup, s, raws[i], -1)).ToArray();
            Assert.Equal(scaled.Cast<int?>(), found);
            Assert.Equal(0, service.getScaledScores("Parent", scaledGroup, "WkMo", null, -1));   // no raw score, no scale
            Assert.Equal(0, service.getScaledScores("Parent", scaledGroup, "WkMo", 20, 3));      // Work with 3 skipped items

            // The sums are written out as the scaled scores of each domain's areas.
            var conceptual = service.getCompositeScore("Parent", normsGroup, "Conceptual", 10 + 11 + 9);
            var practical = service.getCompositeScore("Parent", normsGroup, "Practical", 9 + 8 + 12 + 10);
            Assert.Equal(new[] { "100", "50", "94-106", "92-108" }, new[] { conceptual.StandardScore, conceptual.PercentileRank, conceptual.ConfidenceInterval90, conceptual.ConfidenceInterval95 });
            Assert.Equal("97", practical.StandardScore);

            // The model as GetReportData would leave it: scaled scores copied per area and domain,
            // Leisure marked unscorable although its score of 7 is set, and Motor unscorable with
            // no raw score.
            var model = new ReportModel
            {
                FormID = "P521", AdministrationFormID = formId, AssessmentDate = new DateTime(2020, 4, 15), ConfidenceInterval = 90,
                MissingScoreSymbol = "*",
                MissingScoreText = "<span class=\"missingScoreSymbol\">*</span>Adaptive skill areas cannot be scored if no raw score was entered or 3 or more items have been skipped.",
                CommunicationScorable = true, CommunicationRawScore = 50, CommunicationNumberOfSkippedItems = 0, CommunicationGACScaledScore = 10, CommunicationConceptualScaledScore = 10,
                CommunityUseScorable = true, CommunityUseRawScore = 40, CommunityUseNumberOfSkippedItems = 1, CommunityUseGACScaledScore = 9, CommunityUseScaledScore = 9,
                FunctionalAcademicsScorable = true, FunctionalAcademicsRawScore = 45, FunctionalAcademicsNumberOfSkippedItems = 0, FunctionalAcademicsGACScaledScore = 11, FunctionalAcademicsConceptualScaledScore = 11,
                HomeLivingScorable = true, HomeLivingRawScore = 42, HomeLivingNumberOfSkippedItems = 0, HomeLivingGACScaledScore = 8, HomeLivingScaledScore = 8,
                HealthAndSafetyScorable = true, HealthAndSafetyRawScore = 38, HealthAndSafetyNumberOfSkippedItems = 2, HealthAndSafetyGACScaledScore = 12, HealthAndSafetyScaledScore = 12,
                LeisureScorable = false, LeisureRawScore = 30, LeisureNumberOfSkippedItems = 3, LeisureGACScaledScore = 7, LeisureSocialScaledScore = 7,
                SelfCareScorable = true, SelfCareRawScore = 55, SelfCareNumberOfSkippedItems = 0, SelfCareGACScaledScore = 10, SelfCareScaledScore = 10,
                SelfDirectionScorable = true, SelfDirectionRawScore = 44, SelfDirectionNumberOfSkippedItems = 0, SelfDirectionGACScaledScore = 9, SelfDirectionConceptualScaledScore = 9,
                SocialScorable = true, SocialRawScore = 47, SocialNumberOfSkippedItems = 0, SocialGACScaledScore = 13, SocialScaledScore = 13,
                MotorScorable = false, MotorNumberOfSkippedItems = -1,
                ConceptualScaledScoreSum = 30, ConceptualStandardScore = 100, ConceptualPercentileRank = "50", ConceptualConfidenceInterval = "94-106",
                PracticalScaledScoreSum = 39, PracticalStandardScore = 97, PracticalPercentileRank = "42", PracticalConfidenceInterval = "91-103",
            };

            Blank(model);

            // which composites GetReportData stores: Leisure stops the Social domain and the GAC
            Assert.True(service.ableToScoreConceptual(model, 10));
            Assert.True(service.ableToScorePractical(model, 10));
            Assert.False(service.ableToScoreSocial(model));
            Assert.False(service.ableToScoreGAC(model, 10));
            // Only the scorable scores are set; the rest stay unset and are stored as NULL, as the
            // count below checks.
            new AdministrationFormService().UpdateAdministrationFormScaledScore(new AdministrationFormScaledScoreModel
            {
                AdministrationFormID = formId, ComScaledScore = 10, CUScaledScore = 9, FAScaledScore = 11, HLSLScaledScore = 8, HSScaledScore = 12,
                SCScaledScore = 10, SDScaledScore = 9, SocScaledScore = 13, ConceptualCompositeScore = 100, PracticalCompositeScore = 97
            });
            // One COUNT over all the columns: 1 means every value and every NULL matched at once.
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM AdministrationForm WHERE AdministrationFormID = " + formId
                + " AND ComScaledScore = 10 AND CUScaledScore = 9 AND FAScaledScore = 11 AND HLSLScaledScore = 8 AND HSScaledScore = 12 AND LSScaledScore IS NULL"
                + " AND SCScaledScore = 10 AND SDScaledScore = 9 AND SocScaledScore = 13 AND WKMOScaledScore IS NULL AND GACCompositeScore IS NULL"
                + " AND ConceptualCompositeScore = 100 AND SocialCompositeScore IS NULL AND PracticalCompositeScore = 97")));

            // GenerateScoreReportHtml's last step, on the form's bottom template
            string text = service.replaceScoreReportBottom(File.ReadAllText(Path.Combine(ExeDir, "Content", "Templates", "ScoringReportP521Bottom.html")),
                model, "P521", "Parent", "5-16 yrs", new DateTime(2010, 1, 10), 10, 3, 5);

            // Raw scores print even for Leisure, which cannot be scored.
            Assert.Contains("<td>Communication Raw Score</td><td>50</td>", text);
            Assert.Contains("<td>Leisure Raw Score</td><td>30</td>", text);
            // Leisure's scaled-score cell stays empty although the model holds 7, because
            // LeisureScorable is false; the next line shows the missing symbol * in its place.
            Assert.Contains("<td>Leisure GACScaled Score</td><td></td>", text);
            Assert.Contains("<td>Leisure Social Missing Symbol</td><td>*</td>", text);
            // The missing-score note text appears as well.
            Assert.Contains("Adaptive skill areas cannot be scored if no raw score was entered or 3 or more items have been skipped.", text);
            Assert.Contains("<td>Conceptual Standard Score</td><td>100</td>", text);
            Assert.Contains("<td>Conceptual Percentile Rank</td><td>50</td>", text);
            Assert.Contains("<td>Conceptual Confidence Interval</td><td>94-106</td>", text);
            // Social and GAC standard scores were never set, so their cells are empty.
            Assert.Contains("<td>Social Standard Score</td><td></td>", text);
            Assert.Contains("<td>GACStandard Score</td><td></td>", text);
            // ConfidenceInterval 90 checks the 90% box.
            Assert.Contains("<input type=\"checkbox\" checked=\"checked\" /> 90%", text);
            // In the graph row, a scaled score of 10 checks its own box and leaves the
            // neighbouring {Communication11checked} placeholder unfilled; Tokens ignores such
            // placeholders.
            Assert.Contains("<input type=\"checkbox\" checked=\"checked\" /></td><td><input type=\"checkbox\" {Communication11checked}", text);
            // every score, mark and domain comparison is filled in (the strength/weakness and scatter tables depend on the comparison group, left out here)
            Assert.Equal("", string.Join(" ", Tokens(text).Where(t => Regex.IsMatch(t, ScoreTokens))));
        }

        /// <summary>
        /// Six forms times two comparison groups gives twelve cases.
        /// </summary>
        public static IEnumerable<object[]> FormsAndComparisonGroups =>
            from form in new[] { "AdultS", "AdultO", "PPC05", "P521", "T521", "TDP25" }
            from comparison in new[] { "GAC Mean", "Domain Means" }
            select new object[] { form, comparison };

        [Theory]
        [MemberData(nameof(FormsAndComparisonGroups))]
        public void EachFormsScoreTablesLeaveNoTokenInTheTextUnderEitherComparisonGroup(string form, string comparison)
        {
            // every skill area scored, with the sums, means, strengths, weaknesses and scatter of the comparison group
            var model = new ReportModel
            {
                FormID = form, ComparisonGroup = comparison, AssessmentDate = new DateTime(2020, 4, 15), ConfidenceInterval = 90, MissingScoreSymbol = "*",
                GACScaledScoreSum = 100, MeanScaledScoreGAC = 10, ConceptualScaledScoreSum = 30, MeanScaledScoreConceptual = 10,
                SocialScaledScoreSum = 20, MeanScaledScoreSocial = 10, PracticalScaledScoreSum = 40, MeanScaledScorePractical = 10,
                GACHighestSkillAreaName = "Social", GACLowestSkillAreaName = "Leisure", ConceptualAtLeast2 = true, ConceptualHighestSkillAreaName = "Communication",
                ConceptualLowestSkillAreaName = "Self-Direction", SocialHighestSkillAreaName = "Social", SocialLowestSkillAreaName = "Leisure",
                PracticalAtLeast2 = true, PracticalHighestSkillArea = "Self-Care", PracticalLowestSkillArea = "Community Use"
            };
            // The four per-area properties are set by name through reflection; each name must
            // exist on ReportModel, or GetProperty returns null and SetValue throws.
            foreach (string area in new[] { "Communication", "CommunityUse", "FunctionalAcademics", "HomeLiving", "HealthAndSafety", "Leisure", "SelfCare", "SelfDirection", "Social", "Motor" })
            {
                typeof(ReportModel).GetProperty(area + "Scorable").SetValue(model, true);
                typeof(ReportModel).GetProperty(area + "RawScore").SetValue(model, 40);
                typeof(ReportModel).GetProperty(area + "NumberOfSkippedItems").SetValue(model, 0);
                typeof(ReportModel).GetProperty(area + "GACScaledScore").SetValue(model, 10);
            }
            // Blank runs after the areas are set, so only texts still null are emptied.
            Blank(model);
            // An age each form covers: 30 for the adult forms, 10 for the two 5-21 forms and 3 for
            // the two young-child forms; the birth date is moved back by that many years.
            int age = form.StartsWith("Adult") ? 30 : form == "P521" || form == "T521" ? 10 : 3;

            string text = service.replaceScoreReportBottom(File.ReadAllText(Path.Combine(ExeDir, "Content", "Templates", "ScoringReport" + form + "Bottom.html")),
                model, form, "", "", new DateTime(2020 - age, 1, 10), age, 3, 5);

            // Tags are stripped first, so only placeholders in visible text count; one inside a
            // tag's attributes is removed with the tag.
            Assert.Equal("", string.Join(" ", Tokens(Regex.Replace(text, "<[^>]*>", ""))));
        }

        [Fact]
        public void AnInterpretiveReportFillsItsTextsAndTheScoreTablesAndBecomesAPdf()
        {
            string alt = "I" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // Text rows are keyed by form and key; {fname} in a text is replaced by the client's
            // first name.
            TestDb.Execute("INSERT INTO DRAVITEC_InterpretiveReport (Form, [Key], Value) VALUES ('Adult-Other', 'NoRefReason', 'No reason for referring {fname} was given.'), "
                + "('Adult-Other', 'NoIQTest', 'No intelligence test was reported.')");
            var model = new InterpretiveReportModel
            {
                FormType = "AdultO", FormID = 4711, FormName = "Adult Form (Rated by Others)", AgeGroup = "16-89", ColorCode = "C6E5D6", ColorCodeLight = "EAF5EF",
                FirstName = "Mara", ClientName = "Mara Lind", AlternateClientID = alt, DateOfBirth = "3/4/1990", AgeToday = "35 years", AgeAtTesting = "30 years and 1 month",
                Gender = "Female", City = "Springfield", State = "Example", School = "", Grade = "", DisablingCondition = "None", EducationInYears = "14", Occupation = "Clerk",
                DateOfAssessment = "4/20/2020", DateOfReport = "1/2/2026", Respondent = "Jon Lind", RespondentOccupation = "Engineer",
                CommunicationRawScore = 61, CommunicationSkippedItems = 0, CommunicationGuessedItems = 1, WorkRawScore = -1, WorkSkippedItems = -1, WorkGuessedItems = -1,
                ValidityText = "The ratings are valid.", AdaptiveBehaviorCompositeScores = "GAC in the Average range.",
                ScoringDateOfBirth = new DateTime(1990, 3, 4), ClientAgeYears = 30, ClientAgeMonths = 1, ClientAgeDays = 16
            };
            // the texts getInterpretiveReportModel takes from DRAVITEC_InterpretiveReport
            service.getReasonForReferral("Adult-Other", model);
            // With an empty form model, the NoIQTest text is taken.
            service.getIQTestResults("Adult-Other", new AdministrationFormModel(), model);
            // Both texts are stored on the model with a trailing space.
            Assert.Equal("No reason for referring Mara was given. ", model.ReasonForReferral);
            Assert.Equal("No intelligence test was reported. ", model.IntelligenceAssessmentResults);

            var scoreForm = new ReportModel
            {
                FormID = "AdultO", AssessmentDate = new DateTime(2020, 4, 20), ConfidenceInterval = 95, EmploymentStatus = "Other", EmploymentStatusDescription = "Volunteer",
                RelationshipToClient = "Spouse", MissingScoreSymbol = "*", MissingScoreText = "Cannot be scored.",
                CommunicationScorable = true, CommunicationRawScore = 61, CommunicationNumberOfSkippedItems = 0, CommunicationGACScaledScore = 9, CommunicationConceptualScaledScore = 9
            };
            Blank(scoreForm);
            // The file name is interpretive_report_ plus FormType and FormID; the score model
            // fills the tables of the AdultO bottom template, as the assertions below show.
            string html = service.GenerateInterpretiveReportHtml(model, scoreForm);

            Assert.Equal("interpretive_report_AdultO_4711.html", html);
            string text = File.ReadAllText(Path.Combine(ExeDir, html));
            // ColorCode goes into a background-color style.
            Assert.Contains("background-color:#C6E5D6", text);
            Assert.Contains("<td>Client Name</td><td>Mara Lind</td>", text);
            // For AdultO, the examinee is called individual.
            Assert.Contains("<td>Examinee</td><td>individual</td>", text);
            // Employment status Other shows the typed description instead.
            Assert.Contains("<td>Employment Status</td><td>Volunteer</td>", text);
            Assert.Contains("<td>Respondent Occupation</td><td>Engineer</td>", text);
            Assert.Contains("No reason for referring Mara was given.", text);
            Assert.Contains("The ratings are valid.", text);
            Assert.Contains("<td>Communication Raw Score</td><td>61</td>", text);    // from the score tables of ScoringReportAdultOBottom.html
            Assert.Contains("<td>Communication GACScaled Score</td><td>9</td>", text);
            // Leisure was never marked scorable, so it shows the missing symbol.
            Assert.Contains("<td>Leisure Social Missing Symbol</td><td>*</td>", text);
            // Tokens found in the report's own three templates. Together with ScoreTokens, these
            // are the placeholders that must be gone; other tokens in the text are not checked
            // here.
            var own = new[] { "InterpretiveReport.html", "ExamineeSection.html", "AssessmentInfoSection.html" }
                .SelectMany(t => Tokens(File.ReadAllText(Path.Combine(ExeDir, "Content", "Templates", t))));
            Assert.Equal("", string.Join(" ", Tokens(text).Where(t => own.Contains(t) || Regex.IsMatch(t, ScoreTokens))));

            ToPdf(html);
        }

        [Fact]
        public void ARespondentReportMarksTheLevelOfEachScoredDomainAndStarsMissingAreas()
        {
            string alt = "R" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // An empty OverallScore leaves every level cell of a domain blank.
            var none = new OverallScore();
            var model = new RespondentReportModel
            {
                FormType = "TDP25", FormID = 4712, FormName = "Teacher/Daycare Provider", AgeGroup = "2-5", FirstName = "Lea", ClientName = "Lea Maas", AlternateClientID = alt,
                DateOfReport = "1/2/2026", DateOfBirth = "5/6/2016", AgeToday = "9 years and 7 months", AgeAtTesting = "3 years and 11 months", Gender = "Female",
                YearsOfEducation = "", Occupation = "", Grade = "Preschool", City = "Springfield", State = "[Not Specified]", School = "Little Oaks", DisablingCondition = "",
                EmploymentStatus = "[Not Specified]",
                CUTitle = "Community Use", FATitle = "Functional Pre-Academics", FAText = "Basic pre-reading skills", HLTitle = "School Living", HLText = "Cleaning up",
                MOTitle = "Motor", MOText = "Sitting and walking", InfantWarning = "",
                himselfOrHerself = "herself", hisOrHer = "her", himOrHer = "her", heOrShe = "she", person = "child", persons = "children", UppercasePerson = "Child",
                ComBar = "<hr width=\"245px\" class=\"scoreBar\" style=\"top: 10px;\"/>", LSBar = "", LSBarMissing = "*",
                MissingScoreText = "Leisure was not scored.", SkippedScoreText = "",
                ConPercent = "50%", SocPercent = "", PrPercent = "9%", GACPercent = "",
                ConceptualOverallMark = service.getRespondentCompositeScoreXMark("50"), SocialOverallMark = none,
                PracticalOverallMark = service.getRespondentCompositeScoreXMark("9"), GACOverallMark = none
            };

            // The file name is rater_report_ plus FormType and FormID.
            string html = service.GenerateRespondentReportHtml(model);

            Assert.Equal("rater_report_TDP25_4712.html", html);
            string text = File.ReadAllText(Path.Combine(ExeDir, html));
            Assert.Contains("<p>Teacher/Daycare Provider (2-5)</p>", text);
            Assert.Contains("<h2>Child Information</h2>", text);
            Assert.Contains("<td>School/Daycare</td><td>Little Oaks</td>", text);
            // [Not Specified] prints as an empty cell.
            Assert.Contains("<td>State</td><td></td>", text);
            // getRespondentCompositeScoreXMark turns a percentile into an X in one of eight level
            // cells: 50 marks the fourth, and 9 (next line) marks the third.
            Assert.Contains("<tr><td>Conceptual</td><td>50%</td><td></td><td></td><td></td><td>X</td><td></td><td></td><td></td></tr>", text);
            Assert.Contains("<tr><td>Practical</td><td>9%</td><td></td><td></td><td>X</td><td></td><td></td><td></td><td></td></tr>", text);
            // Social, with an empty percent and the empty mark, has every cell blank.
            Assert.Contains("<tr><td>Social</td><td></td><td></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>", text);
            // An empty LSBar with LSBarMissing * gives the Leisure row a star instead of a bar.
            Assert.Contains("<tr><td>Leisure</td><td></td><td>*</td></tr>", text);
            Assert.Contains("<tr style=\"display:none\"><td>Community Use</td>", text);   // no Community Use on the TDP25
            // The pronoun and first-name fields are filled into the row that is shown.
            Assert.Contains("<tr style=\"display:table-row\"><td>The respondent rated how often Lea performs each skill by herself", text);
            Assert.Empty(Tokens(text));

            ToPdf(html);
        }

        [Fact]
        public void AProgressReportListsEachFormsScoresAndStarsTheFormsWhoseDomainsCannotBeScored()
        {
            // In the earlier form, Leisure has 3 skipped items and there is no Motor score, which
            // shows as Work.
            var earlier = new ReportModel
            {
                FormID = "AdultS", AssessmentDate = new DateTime(2019, 3, 1), AgeAtTesting = "40 years", clientAgeYears = 40,
                CommunicationRawScore = 50, CommunicationNumberOfSkippedItems = 0, CommunicationGACScaledScore = 8,
                CommunityUseRawScore = 40, CommunityUseNumberOfSkippedItems = 0, CommunityUseGACScaledScore = 9,
                FunctionalAcademicsRawScore = 41, FunctionalAcademicsNumberOfSkippedItems = 0, FunctionalAcademicsGACScaledScore = 10,
                HomeLivingRawScore = 42, HomeLivingNumberOfSkippedItems = 0, HomeLivingGACScaledScore = 11,
                HealthAndSafetyRawScore = 43, HealthAndSafetyNumberOfSkippedItems = 0, HealthAndSafetyGACScaledScore = 12,
                LeisureRawScore = 44, LeisureNumberOfSkippedItems = 3, LeisureGACScaledScore = 13,
                SelfCareRawScore = 45, SelfCareNumberOfSkippedItems = 0, SelfCareGACScaledScore = 14,
                SelfDirectionRawScore = 46, SelfDirectionNumberOfSkippedItems = 0, SelfDirectionGACScaledScore = 15,
                SocialRawScore = 47, SocialNumberOfSkippedItems = 0, SocialGACScaledScore = 16,
                ConceptualStandardScore = 91, SocialStandardScore = 88, PracticalStandardScore = 95, GACStandardScore = 90
            };
            // In the later form, every area is scored, Work included.
            var later = new ReportModel
            {
                FormID = "AdultS", AssessmentDate = new DateTime(2021, 3, 1), AgeAtTesting = "42 years", clientAgeYears = 42,
                CommunicationRawScore = 60, CommunicationNumberOfSkippedItems = 0, CommunicationGACScaledScore = 11,
                CommunityUseRawScore = 61, CommunityUseNumberOfSkippedItems = 0, CommunityUseGACScaledScore = 11,
                FunctionalAcademicsRawScore = 62, FunctionalAcademicsNumberOfSkippedItems = 0, FunctionalAcademicsGACScaledScore = 11,
                HomeLivingRawScore = 63, HomeLivingNumberOfSkippedItems = 0, HomeLivingGACScaledScore = 11,
                HealthAndSafetyRawScore = 64, HealthAndSafetyNumberOfSkippedItems = 0, HealthAndSafetyGACScaledScore = 11,
                LeisureRawScore = 65, LeisureNumberOfSkippedItems = 0, LeisureGACScaledScore = 11,
                SelfCareRawScore = 66, SelfCareNumberOfSkippedItems = 0, SelfCareGACScaledScore = 11,
                SelfDirectionRawScore = 67, SelfDirectionNumberOfSkippedItems = 0, SelfDirectionGACScaledScore = 11,
                SocialRawScore = 68, SocialNumberOfSkippedItems = 0, SocialGACScaledScore = 11,
                MotorRawScore = 69, MotorNumberOfSkippedItems = 0, MotorGACScaledScore = 12,
                ConceptualStandardScore = 105, SocialStandardScore = 104, PracticalStandardScore = 106, GACStandardScore = 107
            };
            // Only two of the four form IDs are used; the zeros still go into the file name.
            var model = new ProgressReportModel
            {
                FormID1 = 11, FormID2 = 12, FormID3 = 0, FormID4 = 0, FormName = "Adult Form (Self-Report)", AgeGroup = "16-89", ClientName = "Tom Berg", AlternateClientID = "P-77",
                DateOfReport = "1/2/2026", DateOfBirth = "2/2/1979", Gender = "Male", CUTitle = "Community Use", FATitle = "Functional Academics", HLTitle = "Home Living",
                MOTitle = "Work", InfantWarning = "", person = "individual", persons = "individuals",
                ProgressReportListModel = new ObservableCollection<ReportModel> { earlier, later }
            };

            string html = service.GenerateProgressReportHtml(model);

            Assert.Equal("progress_report_11_12_0_0.html", html);
            string text = File.ReadAllText(Path.Combine(ExeDir, html));
            // There is one column per form in list order, and the other two columns are empty.
            Assert.Contains("<td>Test Date</td><td>" + DateControlHelper.getDateDisplayFormat(new DateTime(2019, 3, 1)) + "</td><td>" + DateControlHelper.getDateDisplayFormat(new DateTime(2021, 3, 1)) + "</td><td></td><td></td>", text);
            // The self-report form shows Self as the relationship.
            Assert.Contains("<td>Relationship</td><td>Self</td><td>Self</td><td></td><td></td>", text);
            // Only the earlier form gets the missing-score star.
            Assert.Contains("<td>Missing Scores</td><td>*</td><td></td><td></td><td></td>", text);
            Assert.Contains("<td>Leisure</td><td></td><td>65</td><td></td><td></td>", text);               // raw scores; 3 skipped items leave it out
            Assert.Contains("<td>Leisure</td><td></td><td>11</td><td></td><td></td>", text);               // scaled scores
            Assert.Contains("<td>Work</td><td></td><td>69</td><td></td><td></td>", text);
            // Conceptual has no unscorable area in either form, so both standard scores show, each
            // followed by a hyphen.
            Assert.Contains("<td>Conceptual</td><td>91-</td><td>105-</td><td></td><td></td>", text);
            // Social and GAC are blank for the earlier form even though its model holds 88 and 90,
            // since its Leisure had 3 skipped items.
            Assert.Contains("<td>Social</td><td></td><td>104-</td><td></td><td></td>", text);
            Assert.Contains("<td>GAC</td><td></td><td>107-</td><td></td><td></td>", text);
            // The note about domain scores left out of the report appears in the text.
            Assert.Contains("the domain standard score is &nbsp&nbsp&nbspnot included in this report.", text);
            Assert.Empty(Tokens(text));

            ToPdf(html);
        }

        [Fact]
        public void TheInterventionTipsOfASectionAreListedAndTheChosenOnesCollectedWithTheirSectionHeader()
        {
            // A GUID fragment in the item text picks out this test's tips from any others in the
            // table.
            string item = "Tip item " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Teacher rows go in out of ItemNo order, plus one Parent row that the T521 look-up
            // must not return.
            TestDb.Execute("INSERT INTO DRAVITEC_InterventionTips (Form, Scale, Section, ItemNo, ItemText, InterventionTip) VALUES "
                + "('Teacher', 'LS', 'Leisure', 3, '" + item + " three', 'Play a board game.'), ('Teacher', 'LS', 'Leisure', 1, '" + item + " one', 'Join a club.'), "
                + "('Teacher', 'Soc', 'Social', 2, '" + item + " social', 'Greet a classmate.'), ('Parent', 'LS', 'Leisure', 1, '" + item + " parent', 'Not for teachers.')");
            TestDb.Execute("INSERT INTO DRAVITEC_TipHeader (Form, Section, TipHeader) VALUES ('Teacher', 'Leisure', 'Leisure skills at school.')");

            // InterventionTipsWindow: the section list, then the tips of the chosen section for the form (FormID T521)
            var sections = service.getSectionList().sections.Select(s => s.sectionID).ToList();
            Assert.Equal(new[] { "Communication", "CommunityUse", "FunctionalAcademics", "HomeLiving", "HealthAndSafety", "Leisure", "SelfCare", "SelfDirection", "Social", "Work" }, sections);
            // T521 reads the Teacher rows, which come back sorted by ItemNo: 1, then 3.
            var leisure = service.getInterventionTipsBySection("T521", "Leisure").Where(t => t.interventionTipItemName.StartsWith(item)).ToList();
            Assert.Equal(new int?[] { 1, 3 }, leisure.Select(t => t.itemNo));
            Assert.Equal("Join a club.", leisure[0].interventionTipActivity);
            var social = service.getInterventionTipsBySection("T521", "Social").Where(t => t.interventionTipItemName.StartsWith(item)).ToList();

            // GenerateInterventionTips: the chosen tips are read again in the order of the skill areas, then each section's header
            var chosen = service.getInterventionTipsList("T521", new ObservableCollection<SingleInterventionTip> { social[0], leisure[1], leisure[0] });
            Assert.Equal(new[] { "Leisure 1", "Leisure 3", "Social 2" }, chosen.InterventionTipsList.Select(t => t.section + " " + t.itemNo));
            // The section name passed with a trailing space still finds the Leisure header.
            Assert.Equal("Leisure skills at school.", service.getInterventionTipsSectionHeader("Teacher", "Leisure "));
            // With no header row, the result is an empty string, not null.
            Assert.Equal("", service.getInterventionTipsSectionHeader("Teacher", "Social"));
        }

        // GetReportData fills every text of its model (strengths, scatter, comparisons); those a test does not look at are left empty
        private static void Blank(ReportModel model)
        {
            // Only string properties that are still null are set, so values a test filled in are
            // kept.
            foreach (var property in typeof(ReportModel).GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetValue(model) == null))
                property.SetValue(model, "");
        }

        // tokens left in a report, other than the graph and interval boxes that the code fills only for the value it has
        private static string[] Tokens(string html)
        {
            // Placeholders are braces around letters, digits and hyphens. Graph and interval marks
            // such as {Communication11checked} or {ConfidenceInterval95} are dropped, and each
            // remaining token is listed once.
            return Regex.Matches(html, @"\{[A-Za-z0-9\-]+\}").Cast<Match>().Select(m => m.Value)
                .Where(t => !Regex.IsMatch(t, @"^\{([A-Za-z]+\d+checked|CompositeIntervalCheck\d+|ConfidenceInterval\d+)\}$")).Distinct().ToArray();
        }

        // the end of every report method: DosCommandHelper.ConvertHtmlToPdf in the exe folder, then the HTML to temp\ and the PDF to reports\
        private static string ToPdf(string html)
        {
            // Paths are built by concatenation, so the folder keeps its trailing backslash.
            string outputFolder = ExeDir + @"\";
            // The converter runs in the program folder, so the working directory is set there
            // first.
            Environment.CurrentDirectory = ExeDir;
            string pdf;
            // The converter names the PDF and hands that name back through pdf.
            DosCommandHelper.ConvertHtmlToPdf(html, outputFolder, out pdf);
            // The HTML goes to temp and the PDF to reports, as in the report methods.
            FileHelper.MoveFile(outputFolder + html, outputFolder + @"temp\", html);
            FileHelper.MoveFile(outputFolder + pdf, outputFolder + @"reports\", pdf);

            string path = Path.Combine(ExeDir, "reports", pdf);
            Assert.True(File.Exists(path));
            using (var reader = new StreamReader(path))
                Assert.Equal("%PDF", new string(new char[4].Select(_ => (char)reader.Read()).ToArray()));
            return pdf;
        }
    }
}
